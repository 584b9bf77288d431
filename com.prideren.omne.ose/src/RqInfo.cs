using System;
using System.Text;

using OMByteBuffer = com.prideren.omne.om.OMByteBuffer;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMField = com.prideren.omne.om.OMField;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using OMPrimal = com.prideren.omne.om.OMPrimal;

namespace com.prideren.omne.ose
{


	/// <summary>	RqInfo is a helper class that identifies a specific request.
	/// 
	/// </summary>
	/// <seealso cref="OmneStreamEngine.findRqInfo">
	/// 
	/// </seealso>
	/// <seealso cref="OmneStreamEngine.addRqInfo">
	/// 
	/// </seealso>
	/// <seealso cref="OmneStreamEngine.setAllWatchesAsync">
	/// 
	/// </seealso>
	/// <seealso cref="OmneStreamEngine.setAllWatchesPolled">
	/// 
	/// </seealso>
	/// <version>	2002-09-23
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
	public class  RqInfo : OMPrimal
	{
		/// <summary>	This is the maximim number of fields that a web page can parse. </summary>
		public const int MAX_FIELDS = 65536;

		/// <summary>	MNM_RSVD_MIN is the lower bound for field keys we can't use.	
		/// Currently that range is 32000-32766.
		/// 
		/// </summary>
		/// <seealso cref="RqInfo.MNM_RSVD_MAX">
		/// 
		/// </seealso>
		internal static int MNM_RSVD_MIN = 32000;

		/// <summary>	MNM_RSVD_MAX is the upper bound for field keys we can't use.
		/// Currently this value is 32767.
		/// 
		/// </summary>
		/// <seealso cref="RqInfo.MNM_RSVD_MIN">
		/// 
		/// </seealso>
		internal static int MNM_RSVD_MAX = 32767;

		/// <summary>	PRO_aiRsvd is an array of reserved keys which clients cannot use 
		/// as keys, select keys, or interest keys.
		/// 
		/// </summary>
		internal static int[] PRO_aiRsvd;

		// array of keywords
		protected internal int[] PRO_aiKeys;

		// name of the request
		protected internal string PRO_sRqName;

		// array of additional qualifiers
		protected internal int[] PRO_aiSelFlds;

		protected internal string[] PRO_asSelData;

		// list of specific fields of interest for this request
		protected internal int[] PRO_aiIntFlds;

		protected internal string[] PRO_asIntData;

		static RqInfo()
		{
			PRO_aiRsvd = new int[8];
			PRO_aiRsvd[0] = 20005;
			PRO_aiRsvd[1] = 20011;
			PRO_aiRsvd[2] = 10102;
			PRO_aiRsvd[3] = 20023;
			PRO_aiRsvd[4] = 20024;
			PRO_aiRsvd[5] = 20019;
			PRO_aiRsvd[6] = 20027;
			PRO_aiRsvd[7] = 0;
		}



		/// <summary>	The constructor which takes an array of ints that specify the keys
		/// that identify a request.  The key values should be meaningful
		/// to a web server implementation.  For instance, the keys could be
		/// the standard turbo keys for quotes.  For Reuters, the first key
		/// in this array is the standard turbo lexical key.  For TIB cache it is
		/// a offset into the lexicon, which are server enumerated in that case.
		/// The second argument is for a connection or service to tie this
		/// field set to a given abstract but named request.  This is used so that
		/// different vendors abstractions can be mapped to the correct datastreams.
		/// 
		/// </summary>
		/// <param name="aiKeys">is an array of turbo or data-engine abstration keys.
		/// 
		/// </param>
		/// <param name="sRqName">is the name of the request
		/// 
		/// </param>
		protected internal  RqInfo(int[] aiKeys, string sRqName)
		{
			if (aiKeys == null || sRqName == null)
				throw OMErrors.OMcreate(11, this, "RqInfo");

			initRqInfo(aiKeys, sRqName);
		}

		/// <summary>	Constructor which takes a specially constructed OMNM.
		/// 
		/// </summary>
		/// <param name="oNm">can be created from an OMNM which has been
		/// saved using the save() method.
		/// 
		/// </param>
		protected internal RqInfo(OMNM oNm)
		{

			string sRqName;
			int iNumSelectors, iNumIntFields, iZero1, iZero2;
			int[] aiKeys, aiSelFlds = null, aiIntFlds = null;
			String[] asSelData = null, asIntData = null;


			// extract the rq Name
			sRqName = oNm.OMgetDataString(20018, 0);

			// extract the keys
			aiKeys = new int[oNm.OMgetFieldCount(32758)];
			for (int x=0; x<aiKeys.Length; x++)
				aiKeys[x] = OMPage.getParamInt(oNm, 32758, x);

			// extract the selector count and the field of interest count
			iNumSelectors = OMPage.getParamInt(oNm, 24000, 0);
			iNumIntFields = OMPage.getParamInt(oNm, 24000, 1);
			
			// extract any selectors
			if (iNumSelectors > 0)
			{
				if (!oNm.OMnext())
					throw OMErrors.OMcreate(7, this, "RqInfo");

				iZero1 = oNm.OMgetFieldCount(53066);
				iZero2 = oNm.OMgetFieldCount(53063);

				if (iZero1 != iNumSelectors || iZero2 != iNumSelectors || iZero1 <= 0)
					throw OMErrors.OMcreate(6, this, "RqInfo");

				aiSelFlds = new int[iNumSelectors];
				asSelData = new string[iNumSelectors];
				for (int x=0; x<iZero1; x++)
				{
					aiSelFlds[x] = OMPage.getParamInt(oNm, 53066, x);
					asSelData[x] = oNm.OMgetDataString(53063, x);
				}
			}

			// extract any fields of interest
			if (iNumIntFields > 0)
			{
				if (!oNm.OMnext())
					throw OMErrors.OMcreate(7, this, "RqInfo");

				iZero1 = oNm.OMgetFieldCount(53066);
				iZero2 = oNm.OMgetFieldCount(53063);

				if (iZero1 != iNumIntFields || iZero2 != iNumIntFields || iZero1 <= 0)
					throw OMErrors.OMcreate(6, this, "RqInfo");

				aiIntFlds = new int[iNumIntFields];
				asIntData = new string[iNumIntFields];
				for (int x=0; x<iZero1; x++)
				{
					aiIntFlds[x] = OMPage.getParamInt(oNm, 53066, x);
					asIntData[x] = oNm.OMgetDataString(53063, x);
				}
			}

			initRqInfo(aiKeys, sRqName);
			if (iNumSelectors > 0)
				setSelectors(aiSelFlds, asSelData);
			if (iNumIntFields > 0)
				setInterestFields(aiIntFlds, asIntData);
		}

		private void initRqInfo(int[] aiKeys, string sRqName)
		{
			// checking the keys to see if they are ok
			for (int x=0; x<aiKeys.Length; x++)
			{
				// if key is out of limits then throw an exception
				if (aiKeys[x] < 0 || aiKeys[x] > MAX_FIELDS)
					throw OMErrors.OMcreate(6, this, "RqInfo");

				// if the key is being used by the engine then throw an exception
				if (aiKeys[x] >= MNM_RSVD_MAX && aiKeys[x] <= MNM_RSVD_MAX)
					throw OMErrors.OMcreate(6, this, "RqInfo");

				for (int y=0; y<PRO_aiRsvd.Length; y++)
				{
					if (aiKeys[x] == PRO_aiRsvd[y])
						throw OMErrors.OMcreate(6, this, "RqInfo");
				}
			}


			// checking to make sure the string isn't of 0 length
			if (sRqName.Length == 0)
				throw OMErrors.OMcreate(6, this, "RqInfo");

			PRO_aiKeys = new int[aiKeys.Length];
			for (int x=0; x<aiKeys.Length; x++)
				PRO_aiKeys[x] = aiKeys[x];

			PRO_sRqName = new String(sRqName.ToCharArray());
		}

		/// <summary>	This method returns the name of the request.
		/// 
		/// </summary>
		/// <returns> the the name of the request (ex: "ibm.last;data").
		/// </returns>
		public virtual string getRqName()
		{
			return PRO_sRqName;
		}

		/// <summary>	This method returns the array of data keys for the request.
		/// 
		/// </summary>
		/// <returns> the the data keys as a code int array.
		/// </returns>
		public virtual int[] getKeys()
		{
			return PRO_aiKeys;
		}

		/// <summary>	Set up the array of additional qualifiers.
		/// The two parallel arrays indicate the key and the lexical value of a field.
		/// 
		/// </summary>
		/// <param name="aiSelFlds">is an array of turbo or data-engine abstration keys.
		/// 
		/// </param>
		/// <param name="asSelData">is an array of lexical values.  Valid values are strings and
		/// null.  Null indicates that the field exists but has no data.  This
		/// would be used for the reserved "hot" tag or for a "dirty" indicator.
		/// 
		/// </param>
		public virtual void  setSelectors(int[] aiSelFlds, string[] asSelData)
		{
			if (aiSelFlds == null || asSelData == null)
				throw OMErrors.OMcreate(11, this, "setSelectors");

			if (aiSelFlds.Length != asSelData.Length)
				throw OMErrors.OMcreate(6, this, "setSelectors");

			// checking the keys to see if they are ok
			for (int x=0; x<aiSelFlds.Length; x++)
			{
				// if key is out of limits then throw an exception
				if (aiSelFlds[x] < 0 || aiSelFlds[x] > MAX_FIELDS)
					throw OMErrors.OMcreate(6, this, "setSelectors");

				// if the key is being used by the engine then throw an exception
				if (aiSelFlds[x] >= MNM_RSVD_MAX && aiSelFlds[x] <= MNM_RSVD_MAX)
					throw OMErrors.OMcreate(6, this, "setSelectors");

				for (int y=0; y<PRO_aiRsvd.Length; y++)
				{
					if (aiSelFlds[x] == PRO_aiRsvd[y])
						throw OMErrors.OMcreate(6, this, "setSelectors");
				}
			}


			PRO_aiSelFlds = new int[aiSelFlds.Length];
			PRO_asSelData = new string[asSelData.Length];

			for (int x=0; x<aiSelFlds.Length; x++)
			{
				PRO_aiSelFlds[x] = aiSelFlds[x];
				PRO_asSelData[x] = asSelData[x];
			}
		}

		/// <summary>	This method returns the array of additional qualifiers.
		/// 
		/// </summary>
		/// <returns> the array of additional qualifiers as OMFields.	
		/// </returns>
		public virtual OMField[] getSelectors()
		{
			if (PRO_aiSelFlds == null)
				return null;

			OMField[] oTmp;
			int iLen = PRO_aiSelFlds.Length;

			oTmp = new OMField[iLen];
			for (int x=0; x<iLen; x++)
			{
				int iKey = PRO_aiSelFlds[x];
				string sData = PRO_asSelData[x];

				if (sData == null)
					oTmp[x] = new OMField(iKey);
				else
					oTmp[x] = new OMField(iKey, sData);
			}
			return oTmp;
		}

		/// <summary>	Clears the array of selector fields.
		/// 
		/// </summary>
		public void  clearSelectors()
		{
			PRO_aiSelFlds = null;
			PRO_asSelData = null;
		}

		/// <summary>	Set up the array of fields of interest.
		/// The two parallel arrays indicate the key and the lexical value of a field.
		/// 
		/// </summary>
		/// <param name="aiIntFlds">is an array of turbo or data-engine abstration keys.
		/// 
		/// </param>
		/// <param name="asIntData">is an array of lexical values representing the conditional values.  Valid values are strings and
		/// null.  Null indicates that the field exists but has no data.  This
		/// would be used for the reserved "hot" tag or for a "dirty" indicator.
		/// 
		/// </param>
		public virtual void  setInterestFields(int[] aiIntFlds, string[] asIntData)
		{
			if (aiIntFlds == null || asIntData == null)
				throw OMErrors.OMcreate(11, this, "setInterestFields");

			if (aiIntFlds.Length != asIntData.Length)
				throw OMErrors.OMcreate(6, this, "setInterestFields");

			// checking the keys to see if they are ok
			for (int x=0; x<aiIntFlds.Length; x++)
			{
				// if key is out of limits then throw an exception
				if (aiIntFlds[x] < 0 || aiIntFlds[x] > MAX_FIELDS)
					throw OMErrors.OMcreate(6, this, "setInterestFields");

				// if the key is being used by the engine then throw an exception
				if (aiIntFlds[x] >= MNM_RSVD_MAX && aiIntFlds[x] <= MNM_RSVD_MAX)
					throw OMErrors.OMcreate(6, this, "setInterestFields");

				for (int y=0; y<PRO_aiRsvd.Length; y++)
				{
					if (aiIntFlds[x] == PRO_aiRsvd[y])
						throw OMErrors.OMcreate(6, this, "setInterestFields");
				}
			}


			PRO_aiIntFlds = new int[aiIntFlds.Length];
			PRO_asIntData = new string[asIntData.Length];

			for (int x=0; x<aiIntFlds.Length; x++)
			{
				PRO_aiIntFlds[x] = aiIntFlds[x];
				PRO_asIntData[x] = asIntData[x];
			}
		}

		/// <summary>	This method returns the array of fields of interest.
		/// 
		/// </summary>
		/// <returns> the array of fields of interest as OMFields.	
		/// </returns>
		public virtual OMField[] getInterestFields()
		{
			if (PRO_aiIntFlds == null)
				return null;

			OMField[] oTmp;
			int iLen = PRO_aiIntFlds.Length;

			oTmp = new OMField[iLen];
			for (int x=0; x<iLen; x++)
			{
				int iKey = PRO_aiIntFlds[x];
				string sData = PRO_asIntData[x];

				if (sData == null)
					oTmp[x] = new OMField(iKey);
				else
					oTmp[x] = new OMField(iKey, sData);
			}
			return oTmp;
		}

		/// <summary>	Clears the array of fields of interest.
		/// 
		/// </summary>
		public void  clearInterestFields()
		{
			PRO_aiIntFlds = null;
			PRO_asIntData = null;
		}

		/* dump the contents of this object */
		public virtual void OMdump()
		{
			StringBuilder oBuffer = new StringBuilder();
			OMdump(oBuffer);
			Console.Out.WriteLine(oBuffer.ToString());
		}

		/* dump the contents of this object */
		public virtual void OMdump(StringBuilder oBuffer)
		{
			oBuffer.Append("      Request Name : " + getRqName() + "\n");
			oBuffer.Append("              Keys : ");
			for (int x=0; x<PRO_aiKeys.Length; x++)
				oBuffer.Append(PRO_aiKeys[x].ToString() + " ");
			oBuffer.Append("\n");

			oBuffer.Append("         Selectors : ");
			if (PRO_aiSelFlds != null)
			{
				for (int x=0; x<PRO_aiSelFlds.Length; x++)
				{
					if (PRO_asSelData[x] == null)
						oBuffer.Append(PRO_aiSelFlds[x].ToString() + " 0 ");
					else
						oBuffer.Append(PRO_aiSelFlds[x].ToString() + " 1 " + PRO_asSelData[x] + " ");
				}
			}
			oBuffer.Append("\n");

			oBuffer.Append("Fields of Interest : ");
			if (PRO_aiIntFlds != null)
			{
				for (int x=0; x<PRO_aiIntFlds.Length; x++)
				{
					if (PRO_asIntData[x] == null)
						oBuffer.Append(PRO_aiIntFlds[x].ToString() + " 0 ");
					else
						oBuffer.Append(PRO_aiIntFlds[x].ToString() + " 1 " + PRO_asIntData[x] + " ");
				}
			}
			oBuffer.Append("\n\n");
		}

		/// <summary>	Appends this request info to the given buffer in a form that
		/// the constructor taking an OMNM can rebuild.
		/// </summary>
		/// <seealso cref="RqInfo(OMNM)">
		/// </seealso>
		protected internal void  save(OMByteBuffer oBuf)
		{
			oBuf.OMappend(save());
		}
		
		protected internal OMByteBuffer save()
		{
			OMByteBuffer oBuf = new OMByteBuffer();
			OMNM oNm = new OMNM();

			if (getRqName().CompareTo("welteno_login") == 0)
			{
				oBuf.OMappend(oNm.OMwriteBuf());
				return oBuf;
			}			

			oNm.OMaddData(53065, "RqInfo");
			oNm.OMaddData(20018, PRO_sRqName);
			for (int x=0; x<PRO_aiKeys.Length; x++)
				oNm.OMaddData(32758, Convert.ToString(PRO_aiKeys[x]));
			if (PRO_aiSelFlds != null)
				oNm.OMaddData(24000, Convert.ToString(PRO_aiSelFlds.Length));
			else 
				oNm.OMaddData(24000, Convert.ToString(0));
			if (PRO_aiIntFlds != null)
				oNm.OMaddData(24000, Convert.ToString(PRO_aiIntFlds.Length));
			else 
				oNm.OMaddData(24000, Convert.ToString(0));

			oNm.OMaddData(com.prideren.omne.om.OMFieldIds.MNM_OBJECT_KEY, Convert.ToString(this.GetHashCode()));
		
			oBuf.OMappend(oNm.OMwriteBuf());

			if (PRO_aiSelFlds != null)
			{
				oNm = new OMNM();
				for (int x=0; x<PRO_aiSelFlds.Length; x++)
				{
					oNm.OMaddData(53066, Convert.ToString(PRO_aiSelFlds[x]));
					if (PRO_asSelData[x] != null)
						oNm.OMaddData(53063, PRO_asSelData[x]);
					else
						oNm.OMaddField(53063);
				}
				oBuf.OMappend(oNm.OMwriteBuf());
			}

			if (PRO_aiIntFlds != null)
			{
				oNm = new OMNM();
				for (int x=0; x<PRO_aiIntFlds.Length; x++)
				{
					oNm.OMaddData(53066, Convert.ToString(PRO_aiIntFlds[x]));
					if (PRO_asIntData[x] != null)
						oNm.OMaddData(53063, PRO_asIntData[x]);
					else
						oNm.OMaddField(53063);
				}
				oBuf.OMappend(oNm.OMwriteBuf());
			}

			return oBuf;
		}
	}
}
