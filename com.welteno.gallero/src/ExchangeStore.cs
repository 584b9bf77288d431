/*
 * Stores exchange records by string key and tells registered listeners when one is added. Add
 * builds a NotifyMsg from the key and a caller-given type, stores the record through the base
 * store, and then passes the message to each listener in PRO_oGenNotList. FindExchange searches
 * the stored records by exchange code, and the static IsGlobex checks a code against a fixed set
 * of names. Every method logs any exception and swallows it.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class ExchangeStore : CommonStore<string, ExchangeRecord>
    {

        /// <summary>
        /// Adds the exchange to the list
        /// </summary>
        public void Add(string sKey,
                        ExchangeRecord oValue, int iType)
        {
            try
            {
                NotifyMsg oMessage = new NotifyMsg();
                oMessage.sKey = sKey;
                oMessage.iMessage = iType;
                // The record is stored before any listener runs, so a listener can look it up by
                // the key in the message. If this call throws, no listener is notified.
                base.Add(sKey, oValue);

                for (int i = 0; i < PRO_oGenNotList.Count; i++)
                {
                    PRO_oGenNotList[i].OnGenNotify(oMessage);
                }
            }
            catch (Exception ex)
            {
               AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        public string FindExchange(string sExchange)
        {
            try
            {
                foreach (var oExchange in PRO_oStorage.Values)
                {
                    // The comparison ignores case, so searching for "nymex" matches a stored
                    // "NYMEX".
                    if (string.Compare(oExchange.Get(ExchangeDataPos.EXCHANGE_CODE), sExchange, true) == 0)
                    {
                        // Returns the stored spelling of the code rather than the argument, so
                        // "nymex" yields "NYMEX".
                        return oExchange.Get(ExchangeDataPos.EXCHANGE_CODE);
                    }
                }
                // Null means no record matched, which includes an empty store.
                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        public static bool IsGlobex(string sExchange)
        {
            try
            {

                // Unlike FindExchange, this match is exact and case-sensitive, so "cme" or "CME "
                // returns false.
                if (sExchange == "CME" ||
                 sExchange == "NYMEX" ||
                 sExchange == "COMEX" ||
                 sExchange == "CBOT" ||
                 sExchange == "CME-CBOT" ||
                 sExchange == "MGEX")
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }


    }
}
