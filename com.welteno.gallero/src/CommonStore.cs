/*
 * Keeps records of a BaseRecord type in a dictionary by key, and holds a list of INotification
 * listeners that derived stores call when records change; the base Add stores without notifying
 * anyone. Filtering runs a list of BaseFilter objects over each record and can run a second list
 * over the record's LinkedRecord, either for a snapshot of keys (FilterData) or for one key
 * (Qualify). Key snapshots come from GetKeys, so callers work on a fixed set even while records
 * are added or removed. Most methods catch exceptions, log them through
 * AppMain.PUB_oCommonFuns.addToLog and return a neutral value instead of throwing.
 */
using com.prideren.omne.om;
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// V must derive from BaseRecord so that filters can read fields with Get and follow
    /// LinkedRecord.
    /// </summary>
    [Serializable]
    public class CommonStore<K, V> where V : BaseRecord
    {
        /// <summary>
        /// Each key holds at most one record, and storing under the same key again replaces the
        /// earlier record.
        /// </summary>
        protected Dictionary<K, V> PRO_oStorage;
        /// <summary>
        /// Listeners registered with AddToNotifyList hold no duplicates, and derived stores call
        /// them in list order.
        /// </summary>
        protected List<INotification> PRO_oGenNotList;

        public CommonStore()
        {
            try
            {
                PRO_oStorage = new Dictionary<K, V>();
                PRO_oGenNotList = new List<INotification>();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// iSize only presizes the dictionary. A negative value makes the Dictionary constructor
        /// throw; the exception is logged and both fields stay null.
        /// </summary>
        public CommonStore(int iSize)
        {
            try
            {
                PRO_oStorage = new Dictionary<K, V>(iSize);
                PRO_oGenNotList = new List<INotification>();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// A listener already in the list (by Equals) is ignored, so registering it twice does not
        /// double its notifications.
        /// </summary>
        public void AddToNotifyList(INotification oGenNotify)
        {
            try
            {
                if (PRO_oGenNotList != null && !PRO_oGenNotList.Contains(oGenNotify))
                    PRO_oGenNotList.Add(oGenNotify);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Stores or replaces the record without any notification. The derived stores here override
        /// Add but not this method, so it is the way to update a record silently.
        /// </summary>
        public virtual void AddSilent(K oKey, V oValue)
        {
            try
            {
                PRO_oStorage[oKey] = oValue;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        public void RemoveFromNotifyList(INotification oGenNotify)
        {
            try
            {
                if (PRO_oGenNotList != null)
                    PRO_oGenNotList.Remove(oGenNotify);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Derived stores override this to add bookkeeping and notifications, so calls made through
        /// a base reference still reach those overrides.
        /// </summary>
        public virtual void Add(K oKey, V oValue)
        {
            try
            {
                PRO_oStorage[oKey] = oValue;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        public virtual void Remove(K oKey)
        {
            try
            {
                if (oKey != null)
                    PRO_oStorage.Remove(oKey);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        public virtual void Clear()
        {
            try
            {
                PRO_oStorage.Clear();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        public int GetCount()
        {
            try
            {
                return PRO_oStorage.Count;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return 0;
            }
        }

        /// <summary>
        /// A null key returns false with oValue set to default(V), instead of letting TryGetValue
        /// throw.
        /// </summary>
        public bool Contains(K oKey, out V oValue)
        {
            try
            {
                if (oKey != null)
                    return PRO_oStorage.TryGetValue(oKey, out oValue);

                oValue = default(V);
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                oValue = default(V);
                return false;
            }
        }

        public bool Contains(K oKey)
        {
            try
            {
                if (oKey != null)
                    return PRO_oStorage.ContainsKey(oKey);

                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// The dictionary enumerator is boxed as an IDictionaryEnumerator, and Key and Value give
        /// each entry. It is invalid once the store changes while it is in use.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            try
            {
                return PRO_oStorage.GetEnumerator();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return null;
            }
        }

        /// <summary>
        /// The array is a copy of the keys at call time, so later adds and removes do not affect
        /// it. Any failure returns an empty array and is not logged.
        /// </summary>
        public K[] GetKeys()
        {
            try
            {
                K[] sKeys = new K[PRO_oStorage.Count];
                PRO_oStorage.Keys.CopyTo(sKeys, 0);
                return sKeys;
            }
            catch
            {
                return new K[0];
            }
        }

        public int FilterData(ArrayList oFilterList, out List<K> oKeys, ArrayList oFilterListCxt)
        {
            return FilterData(GetKeys(), oFilterList, out oKeys, oFilterListCxt);
        }

        /// <summary>
        /// Returns 1 with oKeys holding the keys that pass, or 0 when sKeys is null or a step
        /// fails. An empty oFilterList passes every key and ignores the context list. Otherwise a
        /// record passes only if every main filter matches and the context check passes. Example:
        /// both main filters match, and the context list holds one filter with no parameters and
        /// one that matches, so the key is kept.
        /// </summary>
        protected int FilterData(K[] sKeys, ArrayList oFilterList, out List<K> oKeys, ArrayList oFilterListCxt)
        {
            oKeys = new List<K>();
            bool bFlag = false;
            bool bFlagCxt = false;
            try
            {
                BaseFilter oBaseFilter;
                List<K> oNewKeys = new List<K>();
                if (sKeys == null)
                    return 0;

                if (oFilterList.Count == 0)
                {
                    oKeys.AddRange(sKeys);
                    return 1;
                }

                V oRecord;
                BaseRecord oCxtRecord;
                for (int i = 0; i < sKeys.Length; i++)
                {
                    // The indexer throws if a key in sKeys is no longer stored. The catch then
                    // returns 0, and oKeys stays the empty list created at the start, not a
                    // partial result.
                    oRecord = PRO_oStorage[sKeys[i]];
                    // Main filters are ANDed. A filter with no compare parameters, or the first
                    // filter that fails, ends the loop with bFlag false.
                    for (int j = 0; j < oFilterList.Count; j++)
                    {
                        oBaseFilter = (BaseFilter)oFilterList[j];
                        if (oBaseFilter.getCompareParams().Count == 0)
                        {
                            bFlag = false;
                            break;
                        }
                        else if (oBaseFilter.compareContents(oRecord.Get(oBaseFilter.getPosition())))
                        {
                            bFlag = true;
                        }
                        else
                        {
                            bFlag = false;
                            break;
                        }
                    }

                    // context filtering
                    if (oFilterListCxt != null)
                    {
                        // A record with no linked record, or a call with no context list, passes
                        // the context check.
                        oCxtRecord = oRecord.LinkedRecord;
                        if (oCxtRecord != null)
                        {
                            // Context filters are ORed, so one match is enough. Filters with no
                            // compare parameters are skipped, and an empty or fully skipped list
                            // fails.
                            bFlagCxt = false;
                            for (int j = 0; j < oFilterListCxt.Count; j++)
                            {
                                oBaseFilter = (BaseFilter)oFilterListCxt[j];
                                if (oBaseFilter.getCompareParams().Count == 0)
                                    continue;

                                if (oBaseFilter.compareContents(oCxtRecord.Get(oBaseFilter.getPosition())))
                                {
                                    bFlagCxt = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            bFlagCxt = true;
                        }
                    }
                    else
                    {
                        bFlagCxt = true;
                    }
                    if (bFlag && bFlagCxt)
                        oNewKeys.Add(sKeys[i]);
                }
                oKeys = oNewKeys;

                return 1;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return 0;
            }
        }

        /// <summary>
        /// Applies the FilterData rules to a single key. Returns false for a null key, for a key
        /// not in storage (the indexer throws and the exception is logged), or for a null filter
        /// list. Returns true for an empty main list, whatever the context filters are.
        /// </summary>
        public bool Qualify(K oKey, ArrayList aBFParams, ArrayList aBFParamsCxt)
        {
            bool bFlag = false;
            bool bFlagCxt = true;
            try
            {
                if (oKey == null)
                    return false;

                if (aBFParams.Count == 0)
                    return true;

                BaseFilter oBaseFilter;
                BaseRecord oRecord = (BaseRecord)PRO_oStorage[oKey];
                for (int j = 0; j < aBFParams.Count; j++)
                {
                    oBaseFilter = (BaseFilter)aBFParams[j];
                    if (oBaseFilter.getCompareParams().Count == 0)
                    {
                        bFlag = false;
                        break;
                    }
                    else if (oBaseFilter.compareContents(oRecord.Get(oBaseFilter.getPosition())))
                    {
                        bFlag = true;
                    }
                    else
                    {
                        bFlag = false;
                        break;
                    }
                }

                if (aBFParamsCxt != null)
                {
                    // oRecord holds the linked record from here on. When there is no linked
                    // record, bFlagCxt keeps its initial true and the main result stands.
                    oRecord = oRecord.LinkedRecord;
                    if (oRecord != null)
                    {
                        bFlagCxt = false;
                        for (int j = 0; j < aBFParamsCxt.Count; j++)
                        {
                            oBaseFilter = (BaseFilter)aBFParamsCxt[j];
                            if (oBaseFilter.getCompareParams().Count == 0)
                            {
                                bFlagCxt = false;
                                continue;
                            }
                            else if (oBaseFilter.compareContents(oRecord.Get(oBaseFilter.getPosition())))
                            {
                                // The first matching context filter returns the main result at
                                // once. If the loop ends without a match, bFlagCxt is false and
                                // the method returns false.
                                return bFlag;
                            }
                            else
                            {
                                bFlagCxt = false;
                            }
                        }
                    }
                }
                if (bFlagCxt)
                    return bFlag;
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
    }
}
