/*
 * Builds the liquidation alert text for one account from flags and product lists set by callers
 * and from the matching AccountRecord in the shared account store. GetMsg finds the account by
 * key, stays silent within 600 time units of the last account-level alert, and requires a nonzero
 * net position. It then returns an account-level message if any flag pair is on; otherwise it
 * lists products from the account's at-least-one list that are in the union built by
 * UpdateRMSProducts and not alerted in the last 600. Alert timestamps live on the AccountRecord,
 * so every ALAcc with the same key shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.welteno.gallero
{
    public class ALAcc
    {
        public string sAccKey;
        public string sAccIdDisplay;
        /// <summary>
        /// An account-level alert fires only when a flag and its matching EnDis flag are both true,
        /// for at least one of the three pairs.
        /// </summary>
        public bool bFCM;
        public bool bIB;
        public bool bTrd;
        public bool bFCMEnDis;
        public bool bIBEnDis;
        public bool bTrdEnDis;
        public List<string> oFCMProducts = new List<string>();
        public List<string> oIBProducts = new List<string>();
        public List<string> oTrdProducts = new List<string>();
        /// <summary>
        /// Union of the three product lists, rebuilt only by UpdateRMSProducts, so call it after
        /// editing any list; while it is empty, no product-level alert is produced.
        /// </summary>
        public HashSet<string> oAllRMSProducts = new HashSet<string>();
        /// <summary>
        /// Last PUB_sLastPosProd value acted on; while the account's value stays equal to it,
        /// product-level checks are skipped.
        /// </summary>
        private string sLastProd;

        public ALAcc(string sAccKey, string sAccId)
        {
            this.sAccKey = sAccKey;
            this.sAccIdDisplay = sAccId;
        }

        /// <summary>
        /// Returns true at the first position in the account's list that is found in the position
        /// store with a NETQTY that parses to a nonzero integer; an empty list, all-zero or
        /// unparseable quantities, or an exception (logged) give false.
        /// </summary>
        private bool IsAccInPos_Old(AccountRecord oAcc)
        {
            try
            {
                if (oAcc.PUB_oPositions.Count == 0) return false;
                PositionRecord p;
                string sNetQty;
                int iNetQty;
                for (int i = 0; i < oAcc.PUB_oPositions.Count; i++)
                {
                    if (AppMain.PUB_oPositionStore.Contains(oAcc.PUB_oPositions.Keys[i], out p))
                    {
                        sNetQty = p.Get(PositionRecord.IConstants.NETQTY);
                        if (!MainFrame.IsEmpty(sNetQty)
                            && int.TryParse(sNetQty, out iNetQty)
                            && iNetQty != 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        /// <summary>
        /// A NET_POS of "-3" gives true, while "0", an empty value or non-numeric text gives false.
        /// </summary>
        private bool IsAccInPos(AccountRecord oAcc)
        {
            try
            {
                int iNetPos;
                if (int.TryParse(oAcc.Get(AccountRecord.IConstants.NET_POS), out iNetPos) && iNetPos != 0)
                    return true;

                return false;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return false; }
        }

        /// <summary>
        /// For each product in the account's at-least-one list that is also in oAllRMSProducts, a
        /// first sighting stores the current time and includes the product, and a later one is
        /// included only when more than 600 units have passed, refreshing its stamp. Returns null
        /// on exception, which GetMsg turns into an empty message.
        /// </summary>
        private List<string> UpdateAccProdInPos(AccountRecord oAcc, int iSsmNow)
        {
            try
            {
                List<string> oLiqProducts = new List<string>();
                int iItProdSsm;
                string sProd;
                for (int i = 0; i < oAcc.PUB_oAtleastOne.Count; i++)
                {
                    sProd = oAcc.PUB_oAtleastOne.Values[i];
                    if (!String.IsNullOrEmpty(sProd) && oAllRMSProducts.Contains(sProd))
                    {
                        if (!oAcc.PUB_oALTimeProdLastSsm.TryGetValue(sProd, out iItProdSsm))
                        {
                            oAcc.PUB_oALTimeProdLastSsm.Add(sProd, iSsmNow);
                            oLiqProducts.Add(sProd);
                            continue;
                        }

                        // Adding 86400 before the modulo keeps the gap positive across a wrap: now
                        // 100 and stamp 86300 give (100 - 86300 + 86400) % 86400 = 200.
                        int iDiff = (iSsmNow - iItProdSsm + 86400) % 86400;
                        if (iDiff > 600)
                        {
                            oAcc.PUB_oALTimeProdLastSsm[sProd] = iSsmNow;
                            if (!oLiqProducts.Contains(sProd))
                                oLiqProducts.Add(sProd);
                        }
                    }
                }
                return oLiqProducts;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return null; }
        }

        public void UpdateRMSProducts()
        {
            try
            {
                // Duplicates across the three lists collapse into one entry.
                this.oAllRMSProducts.Clear();
                this.oAllRMSProducts.UnionWith(this.oFCMProducts);
                this.oAllRMSProducts.UnionWith(this.oIBProducts);
                this.oAllRMSProducts.UnionWith(this.oTrdProducts);
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }

        /// <summary>
        /// We get notified when Account details are received (NotifyAccountList(), NotifyRMS10Account(), NotifyRMS12Account()).
        /// Checking the Trade buttons, IB buttons, FCM buttons. and Net qty for gettinig the alert messages.
        /// </summary>
        public string GetMsg(int iMin, int iSsmNow)
        {
            try
            {
                AccountRecord oAcc;
                // An unknown account key yields no message.
                if (!AppMain.PUB_oAccountStore.Contains(this.sAccKey, out oAcc))
                    return String.Empty;

                int iDiff;
                // A stamp of 0 or less counts as never alerted, so the 600-unit wait is skipped.
                if (oAcc.PUB_iALTimeLastSsm > 0)
                {
                    iDiff = (iSsmNow - oAcc.PUB_iALTimeLastSsm + 86400) % 86400;
                    if (iDiff <= 600)
                        return String.Empty;
                }

                if (!IsAccInPos(oAcc))
                    return String.Empty;

                if ((this.bFCM && this.bFCMEnDis) || (this.bIB && this.bIBEnDis) || (this.bTrd && this.bTrdEnDis))
                {
                    // Only the account-level path stamps the account, so product-level alerts do
                    // not hold back a later account-level one.
                    oAcc.PUB_iALTimeLastSsm = iSsmNow;

                    // iMin of 0 or less gives "Liquidating under 1 minute: X"; 1 gives
                    // "Liquidating in 1 minute: X"; 5 gives "Liquidating in 5 minutes: X".
                    return iMin <= 0 ? "Liquidating under 1 minute: " + sAccIdDisplay
                        : "Liquidating in " + iMin + (iMin == 1 ? " minute: " : " minutes: ") + sAccIdDisplay;
                }

                if (oAcc.PUB_oAtleastOne.Count == 0 || this.sLastProd == oAcc.PUB_sLastPosProd || this.oAllRMSProducts.Count == 0)
                    return String.Empty;
                // Created on first use because UpdateAccProdInPos reads and writes it.
                if (oAcc.PUB_oALTimeProdLastSsm == null)
                    oAcc.PUB_oALTimeProdLastSsm = new Dictionary<string, int>();

                // Recorded before the product check, so each change of the account's last position
                // product runs the check once.
                this.sLastProd = oAcc.PUB_sLastPosProd;
                List<string> oLiqProducts = this.UpdateAccProdInPos(oAcc, iSsmNow);
                if (oLiqProducts == null)
                    return String.Empty;

                if (oLiqProducts.Count == 0)
                    return String.Empty;

                if (oLiqProducts.Count == 1)
                    return iMin <= 0 ? "Liquidating under 1 minute: " + oLiqProducts[0] + " (" + sAccIdDisplay + ")"
                        : "Liquidating in " + iMin + (iMin == 1 ? " minute: " : " minutes: ") + oLiqProducts[0] + " (" + sAccIdDisplay + ")";

                // Sorting makes the joined text independent of list order, e.g. "Liquidating in 2
                // minutes: A,B (X)".
                oLiqProducts.Sort();
                return iMin <= 0 ? "Liquidating under 1 minute: " + String.Join(",", oLiqProducts.ToArray()) + " (" + sAccIdDisplay + ")"
                    : "Liquidating in " + iMin + (iMin == 1 ? " minute: " : " minutes: ") + String.Join(",", oLiqProducts.ToArray()) + " (" + sAccIdDisplay + ")";
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); return String.Empty; }
        }
    }
}
