/*
 * Keeps a keyed store in a Hashtable alongside a separate list of INotification subscribers.
 * Writes overwrite an existing key. Methods catch their own exceptions and return a fallback value
 * (-1, 0, false, null or an empty array); all but GetKeys also pass the exception to
 * AppMain.PUB_oCommonFuns.addToLog. FilterData and Qualify cast stored values to BaseRecord and
 * test them against a list of BaseFilter objects, and a record passes only when every filter
 * matches. The subscriber list is only added to and removed from here, and nothing in this class
 * calls its entries.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;

    [Serializable]
    public class CommonStore
    {
        /// <summary>
        /// Keys may be any object, but GetKeys copies them into a string array, so a non-string key
        /// makes GetKeys and the public FilterData see no keys at all.
        /// </summary>
        protected Hashtable PRO_oStorage;
        /// <summary>
        /// Holds each subscriber at most once, because AddToNotifyList checks for an existing entry
        /// before adding.
        /// </summary>
        protected ArrayList PRO_oGenNotList;

        public CommonStore()
        {
            try
            {
                this.PRO_oStorage = new Hashtable();
                this.PRO_oGenNotList = new ArrayList();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Returns the subscriber's position in the list. An object that is already registered gets
        /// its existing index back rather than being added a second time. If the list is null, the
        /// Add call throws, and the caught exception makes the result -1.
        /// </summary>
        public int AddToNotifyList(INotification oGenNotify)
        {
            int num;
            int index;
            try
            {
                if ((this.PRO_oGenNotList != null) && this.PRO_oGenNotList.Contains(oGenNotify))
                {
                    index = this.PRO_oGenNotList.IndexOf(oGenNotify);
                }
                else
                {
                    index = this.PRO_oGenNotList.Add(oGenNotify);
                }
                num = index;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// Delegates to Add, which already logs its own failures. This outer catch only matters if
        /// a subclass override of Add lets an exception escape.
        /// </summary>
        public virtual void AddSilent(object oKey, object oValue)
        {
            try
            {
                this.Add(oKey, oValue);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public void RemoveFromNotifyList(INotification oGenNotify)
        {
            try
            {
                if ((this.PRO_oGenNotList != null) && this.PRO_oGenNotList.Contains(oGenNotify))
                {
                    this.PRO_oGenNotList.Remove(oGenNotify);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public virtual void Add(object oKey, object oValue)
        {
            try
            {
                // The existence check turns this into an insert-or-replace. Hashtable.Add alone
                // would throw ArgumentException on a duplicate key.
                if (this.PRO_oStorage.Contains(oKey))
                {
                    this.PRO_oStorage[oKey] = oValue;
                }
                else
                {
                    this.PRO_oStorage.Add(oKey, oValue);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public virtual void Remove(object oKey)
        {
            try
            {
                // Hashtable.Remove ignores a missing key. A null key throws ArgumentNullException,
                // which is logged.
                this.PRO_oStorage.Remove(oKey);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public virtual void Clear()
        {
            try
            {
                this.PRO_oStorage.Clear();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public int GetCount()
        {
            int count;
            try
            {
                count = this.PRO_oStorage.Count;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                count = 0;
            }
            return count;
        }

        /// <summary>
        /// A true result with a null oValue means the key is stored with a null value. A false
        /// result also leaves oValue null.
        /// </summary>
        public bool Contains(object oKey, out object oValue)
        {
            bool flag;
            oValue = null;
            try
            {
                if (this.PRO_oStorage.Contains(oKey))
                {
                    oValue = this.PRO_oStorage[oKey];
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                flag = false;
            }
            return flag;
        }

        public bool Contains(object oKey)
        {
            bool flag;
            try
            {
                flag = this.PRO_oStorage.Contains(oKey);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Returns null on failure, so callers must check the result before iterating.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            IDictionaryEnumerator enumerator;
            try
            {
                enumerator = this.PRO_oStorage.GetEnumerator();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                enumerator = null;
            }
            return enumerator;
        }

        public string[] GetKeys()
        {
            string[] array;
            try
            {
                // The array is sized to the current count so CopyTo fills it exactly.
                array = new string[this.PRO_oStorage.Count];
                this.PRO_oStorage.Keys.CopyTo(array, 0);
            }
            catch
            {
                // Unlike the other methods, this one swallows the failure without logging it.
                array = new string[0];
            }
            return array;
        }

        public int FilterData(ArrayList oFilterList, out ArrayList oKeys)
        {
            return this.FilterData(this.GetKeys(), oFilterList, out oKeys);
        }

        /// <summary>
        /// Returns 1 on success and 0 when sKeys is null or any exception occurs. On failure oKeys
        /// stays the empty list created first. For example, with keys "a" and "b" and filters F1
        /// and F2, "a" is kept if both filters match, while "b" is dropped as soon as F1 fails.
        /// </summary>
        protected int FilterData(string[] sKeys, ArrayList oFilterList, out ArrayList oKeys)
        {
            oKeys = new ArrayList();
            bool flag = false;
            try
            {
                if (sKeys == null)
                {
                    return 0;
                }
                // An empty filter list passes every key. A null list throws here, and the caught
                // exception makes the result 0.
                if (oFilterList.Count <= 0)
                {
                    oKeys.AddRange(sKeys);
                    return 1;
                }
                ArrayList list2 = new ArrayList();
                for (int i = 0; i < sKeys.Length; i++)
                {
                    // A value that is not a BaseRecord makes the cast throw, which aborts the
                    // whole filter with result 0.
                    BaseRecord record = (BaseRecord) this.PRO_oStorage[sKeys[i]];
                    for (int i2 = 0; i2 < oFilterList.Count; i2++)
                    {
                        BaseFilter filter = (BaseFilter) oFilterList[i2];
                        // A filter without compare parameters rejects the record outright.
                        if (filter.getCompareParams().Count <= 0)
                        {
                            flag = false;
                            break;
                        }
                        if (filter.compareContents(record.Get(filter.getPosition())))
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                            break;
                        }
                    }
                    // The flag is declared outside the loop, but each record's inner loop runs at
                    // least once here and sets it, so no result carries over between records.
                    if (flag)
                    {
                        list2.Add(sKeys[i]);
                    }
                }
                oKeys = list2;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns false for a null key, true for an empty filter list, and otherwise true only if
        /// every filter matches the stored record. An unknown key gives a null record, and the
        /// resulting exception in record.Get is caught and returns false.
        /// </summary>
        public bool Qualify(object oKey, ArrayList aBFParams)
        {
            bool flag = false;
            try
            {
                if (oKey == null)
                {
                    return false;
                }
                if (aBFParams.Count <= 0)
                {
                    return true;
                }
                for (int i = 0; i < aBFParams.Count; i++)
                {
                    BaseRecord record = (BaseRecord) this.PRO_oStorage[oKey];
                    BaseFilter filter = (BaseFilter) aBFParams[i];
                    if (filter.getCompareParams().Count <= 0)
                    {
                        flag = false;
                        break;
                    }
                    if (filter.compareContents(record.Get(filter.getPosition())))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
            return flag;
        }
    }
}
