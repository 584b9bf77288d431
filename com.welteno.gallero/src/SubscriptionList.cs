/*
 * Holds SubscriptionInfo entries together with a WatchInfo and a separately stored count, and
 * compares two such collections. Set appends entries to an internal ArrayList, and GetSubsList
 * exposes that same list. IsEqual checks that both lists have the same length and that every entry
 * here has a Key and Value match in the other list, in any order.
 */
using System;
using System.Linq;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable]
    public class SubscriptionList
    {
        private System.Collections.ArrayList PRI_oList;
        private WatchInfo PRI_oWatch;
        private int PRI_iSubCount;

        /// <summary>
        /// Stores a number that callers set; Set does not update it, so it need not match the
        /// list's length.
        /// </summary>
        public int Count
        {
            get { return PRI_iSubCount; }
            set { PRI_iSubCount = value; }
        }
        
        public WatchInfo Watch
        {
            get { return PRI_oWatch; }
            set { PRI_oWatch = value; }
        }

        public SubscriptionList()
        {
            PRI_oList = new System.Collections.ArrayList();
        }

        public void Set(SubscriptionInfo oSubsInfo)
        {
            PRI_oList.Add(oSubsInfo);
        }

        /// <summary>
        /// Returns the live list, so changes made through it affect this object.
        /// </summary>
        public System.Collections.ArrayList GetSubsList()
        {
            return PRI_oList;
        }

        public bool IsEqual(SubscriptionList oCmpSubsList)
        {
            try
            {
                System.Collections.ArrayList oCmpArry;
                bool bFlag = false;

                oCmpArry = oCmpSubsList.GetSubsList();
                if (oCmpArry.Count != PRI_oList.Count)
                    return (false);

                // Matches are not used up: [A, A] against [A, B] returns true, because the lengths
                // agree and each A finds a match.
                for (int intIndex = 0; intIndex < PRI_oList.Count; intIndex++)
                {
                    for (int intCmpIndex = 0; intCmpIndex < oCmpArry.Count; intCmpIndex++)
                    {
                        int intCmpKey = ((SubscriptionInfo)oCmpArry[intCmpIndex]).Key;
                        int intKey = ((SubscriptionInfo)PRI_oList[intIndex]).Key;

                        string strCmpValue = ((SubscriptionInfo)oCmpArry[intCmpIndex]).Value;
                        string strValue = ((SubscriptionInfo)PRI_oList[intIndex]).Value;

                        if ((intCmpKey == intKey) && (strCmpValue == strValue))
                        {
                            bFlag = true;
                            break;
                        }
                    } //For

                    if (!bFlag)
                    {
                        return (false);
                    }

                    bFlag = false;
                } //For
                return (true);
            }
            catch (Exception ex)
            {
                // A null argument or an entry that is not a SubscriptionInfo ends here, is logged
                // and counts as unequal.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return (false);
            }
        }
    } //Class
} //Namespace
