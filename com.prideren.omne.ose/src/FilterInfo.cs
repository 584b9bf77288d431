using System;
using System.Collections;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	/// <summary> This class provides a mechanism for applying data filters on a watch
	/// attached to an <c>OmneStreamEngine</c>. Filters can be used to discard unwanted
	/// data that comes from a message stream into the OSE. Like the watches, a filter
	/// identifies data of interest by specifying a set of fields and field values (the
	/// "key" to the filter) which must be found in the message in order to pass the
	/// watch's subscribed fields on to the client's callback.
	/// A filter may be applied to multiple watches. However, a watch may have only
	/// one filter associated with it at a time.
	/// Note that the key information for the filter defines the field set that will
	/// be selected from the message stream into the watch. The selected fields will
	/// always include the key fields, regardless of whether they appear in the watch
	/// subscription field specification. Therefore, when writing clients that use
	/// filters on watches, the client must ignore fields that occur in the message
	/// stream data but that were not requested in the watch subscription
	/// specification.
	/// <p>For more information on OSE filters, see the <em>SDK User Guide</em>.
	/// </p>
	/// </summary>
	public class FilterInfo : OMPrimal
	{
		//  ----< data >-------------------------------------------------------

		protected internal OMSubscriptions		PRO_oFilterSubs;
		protected internal IList				PRO_oKeysList;
		/// <summary>
		/// Mirrors PRO_iAssocWatches; attach and detach keep the two in step.
		/// </summary>
		protected internal IList				PRO_oWatchList;
		protected internal long					PRO_lMatches;
		protected internal int					PRO_iAssocWatches;

		//  ----< methods >----------------------------------------------------

		/// <exclude/>
		protected internal FilterInfo (OMSubscriptions oFilterSubs)
		{
			PRO_oFilterSubs = oFilterSubs;
			PRO_oKeysList = new ArrayList();
			PRO_oWatchList = new ArrayList();
			PRO_lMatches = 0;
			PRO_iAssocWatches = 0;
		}

		/// <summary> Add a set of fields and data values that comprise a filter key.
		/// A message that arrives in the OSE, matching all fields and data values
		/// specified in the key, will be delivered to any watches attached to this
		/// filter.
		/// <p>The same key may not be added to a filter twice.</p>
		/// </summary>
		/// <param name="aiFlds">The field numbers that define this filter key.</param>
		/// <param name="asData">The data values (as strings) corresponding to each field in
		/// <c>aiFlds</c>.</param>
		/// <exception cref="OMException">Thrown if the parameters are invalid or the same key
		/// is added to the filter twice.
		/// </exception>
		public void add (int[] aiFlds, string[] asData)
		{
			if (aiFlds == null || asData == null)
			{
				throw OMErrors.OMcreate (11, this, "add");
			}
			
			if (aiFlds.Length != asData.Length)
			{
				throw OMErrors.OMcreate (6, this, "add");
			}
			
			OMField[] aoFilterKeys = new OMField[aiFlds.Length];
			IList oFilterFind;
			
			for (int i=0; i<aiFlds.Length; i++)
			{
				if (asData [i] == null)
				{
					aoFilterKeys [i] = new OMField (aiFlds [i]);
				}
				else
				{
					aoFilterKeys [i] = new OMField (aiFlds [i], asData [i]);
				}
			}
			// The shared subscription table maps each key to the list of filters that use it, so
			// look-up and insert must happen together under the lock to avoid two lists for one
			// key.
			lock (PRO_oFilterSubs)
			{
				oFilterFind = (IList) PRO_oFilterSubs.OMfind (aoFilterKeys);
				if (oFilterFind != null)
				{
					//  test that this filter is not already attached to this key
					if (oFilterFind.Contains(this))
					{
						throw OMErrors.OMcreate (8, this, "add");
					}
				}
				else
				{
					oFilterFind = new ArrayList();
					PRO_oFilterSubs.OMadd (aoFilterKeys, oFilterFind);
				}
				oFilterFind.Add(this);
				PRO_oKeysList.Add(aoFilterKeys);
			}
		}
	
		/// <summary> Disassociate this filter instance from all watches it has been applied to.
		/// All associations that will be cleared.
		/// </summary>
		public void detachAll ()
		{
			// Each detachFilter call is expected to remove element 0 from PRO_oWatchList, which is
			// why the loop always reads index 0 and fixes n beforehand.
			if (PRO_iAssocWatches == 0)
			{
				return;
			}
			for (int i=0, n=PRO_oWatchList.Count; i<n; i++)
			{
				((WatchInfo) PRO_oWatchList [0]).detachFilter(this);
			}
		}

		/// <summary> Determine if this instance is associated to the given watch.
		/// </summary>
		/// <param name="oWatch">The watch to check.</param>
		/// <returns> Returns <c>true</c> if this filter is attached to <c>oWatch</c>,
		/// otherwise returns <c>false</c>.
		/// </returns>
		/// <exception cref="OMException">Thrown if <c>oWatch</c> is null.
		/// </exception>
		public bool isAttached (WatchInfo oWatch)
		{
			if (oWatch == null)
			{
				throw OMErrors.OMcreate (11, this, "isAttached");
			}
			if (PRO_oWatchList.Contains (oWatch))
			{
				return true;
			}
			return false;
		}

		/// <summary> Writes a textual description of the <c>FilterInfo</c> object to standard
		/// output.
		/// </summary>
		public void OMdump()
		{
			StringBuilder oBuffer = new StringBuilder();
			OMdump(oBuffer);
			System.Console.Out.WriteLine(oBuffer.ToString());
		}

		/// <summary> Appends a textual description of the <c>FilterInfo</c> object to a string
		/// buffer.
		/// </summary>
		/// <param name="oBuffer">The string buffer</param>
		public void OMdump(StringBuilder oBuffer)
		{
			int iLoop = 0;
			
			oBuffer.Append("           Matches : " + PRO_lMatches + "\n");
			oBuffer.Append("Associated Watches : " + PRO_iAssocWatches + "\n");
			oBuffer.Append("              Keys : ");
			OMField[] aoKeys;
			for (int iKeys = 0;iKeys < PRO_oKeysList.Count; iKeys++)
			{
				aoKeys = (OMField[]) PRO_oKeysList[iKeys];
				if (iLoop != 0)
				{
					oBuffer.Append("                     ");
				}
				
				for (int i = 0; i < aoKeys.Length; i++)
				{
					// A key field given no value is printed as "id 0", and one with a value as "id
					// 1 value".
					if (aoKeys[i].OMgetDataString().Length != 0)
					{
						oBuffer.Append(aoKeys[i].OMgetFieldId() + " 1 " + aoKeys[i].OMgetDataString() + " ");
					}
					else
					{
						oBuffer.Append(aoKeys[i].OMgetFieldId() + " 0 ");
					}
				}
				
				iLoop++;
				oBuffer.Append("\n");
			}
			
			oBuffer.Append("\n\n");
			oBuffer.Append("Watches : ");
			for (int j = 0;j < PRO_oWatchList.Count; j++)
			{
				oBuffer.Append("#" + PRO_oWatchList[j].GetHashCode() + " ");
			}
			oBuffer.Append("\n\n");
		}

		//  ----< package methods >--------------------------------------------
		
		protected internal void delete()
		{
			OMField[] aoFilterKeys;
			IList oFilterFind;
			
			lock (PRO_oFilterSubs)
			{
				// Removes this filter from each key's list and drops the key from the table once
				// no filter uses it.
				for (int i = 0, n = PRO_oKeysList.Count; i < n; ++i)
				{
					aoFilterKeys = (OMField[]) PRO_oKeysList[i];
					oFilterFind = (IList) PRO_oFilterSubs.OMfind(aoFilterKeys);
					oFilterFind.Remove(this);
					if (oFilterFind.Count == 0)
					{
						//	Remove key from OMsubs table because no one is using it
						PRO_oFilterSubs.OMremove(aoFilterKeys);
					}
				}
			}
		}
		
		protected internal void attach (WatchInfo oWatch)
		{
			if (PRO_oWatchList.Contains (oWatch))
			{
				// A watch may be attached to a filter only once; a second attach raises error 8.
				throw OMErrors.OMcreate (8, this, "attach");
			}
			PRO_oWatchList.Add (oWatch);
			PRO_iAssocWatches++;
		}

		protected internal void detach (WatchInfo oWatch)
		{
			if (! PRO_oWatchList.Contains (oWatch))
			{
				// Detaching a watch that is not attached raises error 7, so the counter never goes
				// negative.
				throw OMErrors.OMcreate (7, this, "detach");
			}
			PRO_oWatchList.Remove (oWatch);
			PRO_iAssocWatches--;
		}
	}
}
