using System;
using System.Collections;

using OMErrors = com.prideren.omne.om.OMErrors;
using OMField = com.prideren.omne.om.OMField;
using OMNM = com.prideren.omne.om.OMNM;
using OMPrimal = com.prideren.omne.om.OMPrimal;	

namespace com.prideren.omne.ose
{

	/// <summary>	The WatchFinder is used to find watches that match a given
	/// message.  A WatchFinder is unique to a single RqInfo, but that RqInfo
	/// can contain many messages of different types.
	/// For edgers, the MC receives messages coming from all over, the MC's local
	/// servers, remote symbol servers and remote symbol sever applications.
	/// We don't know exactly what fields they possess in advance so we don't
	/// try to predict that, but let them tell us.  In this way they can tell
	/// us from the outset which fields are worth watching.  
	/// </summary>
	/// <version>	2002-10-28
	/// </version>
	/// <seealso cref="RqInfo">
	/// 
	/// </seealso>
	/// <seealso cref="OmneStreamEngine">
	/// 
	/// </seealso>
	/// <seealso cref="WatchInfo">
	/// 
	/// </seealso>
	/// <seealso cref="FilterInfo">
	/// 
	/// </seealso>
	/// <seealso cref="OMSubscription">
	/// 
	/// </seealso>
	public class  WatchFinder : OMPrimal
	{
		private int PRI_iType;                // image (1), updates (2) or both (3)
		private RqInfo PRI_oInfo;           // request that owns this finder
		private IList PRI_oMsgList;        // default matching message list (AND match)
		private IList PRI_oMarkList;       // a list used to hit mark all matching watches
		private long PRI_lQueries;           // statisitical tracking of query count
		private long PRI_lWatchesFound;      // statistical tracking of found watches count

		public override string ToString()
		{
		  System.Text.StringBuilder sBuf = new System.Text.StringBuilder();
			sBuf.Append("  <WatchFinder> (" + this.GetHashCode() + ")\n\n");

			if (PRI_iType == 1)
				sBuf.Append("Type : image\n");
			else if (PRI_iType == 2)
				sBuf.Append("Type : updates\n");
			else if (PRI_iType == 3)
				sBuf.Append("Type : image and updates\n");
			else
				sBuf.Append("Type : unknown\n");
			
			if (PRI_oInfo != null)
			{
				sBuf.Append("\n <Request Info>\n\n");
				PRI_oInfo.OMdump(sBuf);
			}

			sBuf.Append("\n <Match Criteria>\n\n");
			for (int x = 0; x < PRI_oMsgList.Count; x++) 
			{
				((OMNM) PRI_oMsgList[x]).OMdump(sBuf);
			}
			sBuf.Append("\n");

			sBuf.Append("Queries : " + PRI_lQueries + "\n");
			sBuf.Append("  Found : " + PRI_lWatchesFound + "\n");

			return sBuf.ToString();
		}
		
		protected internal WatchFinder(int iType, RqInfo oInfo)
		{
			PRI_iType = iType;
			PRI_oInfo = oInfo;
			PRI_oMsgList = new ArrayList();
			PRI_oMarkList = new ArrayList();
		}
		
		public void  addSubscription(int[] aiFlds, string[] asData)
		{
			if (aiFlds == null || asData == null)
				throw OMErrors.OMcreate(11, this, "addSubscription");

			if (aiFlds.Length != asData.Length)
				throw OMErrors.OMcreate(6, this, "addSubscription");

			for (int x=0; x<aiFlds.Length; x++)
			{
				if (aiFlds[x] < 0 || aiFlds[x] > RqInfo.MAX_FIELDS)
					throw OMErrors.OMcreate(6, this, "addSubscription");
				if (aiFlds[x] >= RqInfo.MNM_RSVD_MIN && aiFlds[x] <= RqInfo.MNM_RSVD_MAX)
					throw OMErrors.OMcreate(6, this, "addSubscription");

				for (int y=0; y<RqInfo.PRO_aiRsvd.Length; y++)
				{
					if (aiFlds[x] == RqInfo.PRO_aiRsvd[y])
						throw OMErrors.OMcreate(6, this, "addSubscription");
				}
			}

			OMNM oMsg = new OMNM();
			for (int x=0; x<asData.Length; x++)
			{
				if (asData[x] != null)
					oMsg.OMaddData(aiFlds[x], asData[x]);
				else
					oMsg.OMaddField(aiFlds[x]);
			}

			PRI_oMsgList.Add(oMsg);
		}

		public IList findWatches(OmneStreamEngine oSe)
		{
			IList oList = new ArrayList();

			PRI_oMarkList.Clear();

			// lock the engine so we get an atomic "view" of the database
			lock (oSe)
			{
				if (PRI_oMsgList.Count > 0)
				{
					try
					{
						for (int x = 0, xs = PRI_oMsgList.Count; x < xs; x++)
							markWatches(oSe, (OMNM) PRI_oMsgList[x]);
					}
					catch (System.Exception)
					{
						// cleanup the mess we made for next time
						clearMarked(oSe);
					}
					addMarked(oSe, oList);
					clearMarked(oSe);
				}
				else
				{
					for (int x = 0, xs = oSe.PRO_oWatches.Count; x < xs; x++)
					{
						WatchInfo oInfo = (WatchInfo) oSe.PRO_oWatches[x];
						if (oInfo.PRO_iType == PRI_iType && oInfo.PRO_oRqInfo == PRI_oInfo)
							oList.Add(oInfo);
					}
				}
			}


			PRI_lQueries++;
			PRI_lWatchesFound += oList.Count;

			return oList;
		}

		
		private void  markWatches(OmneStreamEngine oSe, OMNM oNm)
		{
			WatchInfo oInfo;
			
			if (oSe.PRO_oFilters.Count > 0)
			{
				IList oL2 = oSe.PRO_oFilterSubs.OMmatch(oNm);

				for (int x = 0, xs = oL2.Count; x < xs; x++)
				{
					IList oL = (IList) oL2[x];
					
					for (int y = 0, ys = oL.Count; y < ys; y++)
					{
						IList oL3 = ((FilterInfo) oL[y]).PRO_oWatchList;
						
						for (int z = 0, zs = oL3.Count; z < zs; z++)
						{
							oInfo = (WatchInfo) oL3[z];
							oInfo.PRO_iFindMark-- ;
							PRI_oMarkList.Add(oInfo);
						}
					}
				}
			}

			IList oL2_2 = oSe.PRO_oSubs.OMmatch(oNm);
			for (int x = 0; x < oL2_2.Count; x++)
			{
				IList oL = (IList) oL2_2[x];
				for (int y = 0; y < oL.Count; y++)
				{
					oInfo = (WatchInfo) oL[y];
					oInfo.PRO_iFindMark++ ;
					PRI_oMarkList.Add(oInfo);
				}
			}
		}
		
		private void  addMarked(OmneStreamEngine oSe, IList oList)
		{
			WatchInfo oInfo;
			int iSearchSize = PRI_oMsgList.Count;

			for (int x = 0, xs = PRI_oMarkList.Count; x < xs; x++)
			{
				oInfo = (WatchInfo) PRI_oMarkList[x];
				if (oInfo.PRO_iFindMark == iSearchSize && !oList.Contains(oInfo))
					oList.Add(oInfo);
			}
		}
		
		private void  clearMarked(OmneStreamEngine oSe)
		{
			for (int x = 0, xs = PRI_oMarkList.Count; x < xs; x++)
			{
				((WatchInfo) PRI_oMarkList[x]).PRO_iFindMark = 0;
			}
		}
	}
}
