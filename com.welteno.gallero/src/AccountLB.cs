using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace com.welteno.gallero {

    /// <summary>
    /// Maps each formatted display name in the list box back to its account key, so the list only
    /// ever shows names and callers recover keys through GetKey.
    /// </summary>
    public class AccountLB {

        /// <summary>
        /// Keyed by display name, so two accounts that format to the same name keep only the last
        /// key added.
        /// </summary>
        private Dictionary<string, string> PRI_oValueKey = new Dictionary<string, string>();
        private ListBox                    PRI_oCombo    = null;
        private Control                    PRI_oCover    = null;
        private Control                    PRI_oTop      = null;

        // -----------------------------------------------------
        //
        public AccountLB() {
        }

        // -----------------------------------------------------
        //
        public int Count {
            get {
                return PRI_oValueKey.Count;
            }
        }

        // -----------------------------------------------------
        //
        public void PopulateAccounts(ListBox oCombo, string sIBId = null, Control oCover = null, Control oTop = null) {
            try {
                // A null list box leaves the earlier list box, cover and top controls in place and
                // the map untouched.
                if ((PRI_oCombo = oCombo) == null)
                    return;
                PRI_oCover = oCover;
                PRI_oTop   = oTop;

                string[] sPropInfos;

                // A null IB id loads every account; otherwise only the accounts under that IB id.
                if (sIBId == null)
                    sPropInfos = AppMain.GetAllAccounts();
                else
                    sPropInfos = AppMain.PUB_oAccountStore.GetAccountsIB(sIBId);

                // Clearing both collections together keeps the list items and the map in step.
                PRI_oCombo.Items.Clear();
                PRI_oValueKey.Clear();
                // Sorted list, so item positions follow the display names, not the load order;
                // callers should look items up by name.
                PRI_oCombo.Sorted = true;

                //// Turn off all UI updating
                PRI_oCombo.BeginUpdate();

                string sFormattedAccount;

                foreach (string sAccount in sPropInfos) {
                    sFormattedAccount = AppMain.GetFormattedAccountId(sAccount);;

                    PRI_oCombo.Items.Add(sFormattedAccount);
                    // The indexer overwrites rather than throws, so a repeated display name keeps
                    // the later key while the list still gets a second item.
                    PRI_oValueKey[sFormattedAccount] = sAccount;
                }

                // Allow UI updates
                PRI_oCombo.EndUpdate();

            } catch (Exception e) {
                //// Allow UI updates
                PRI_oCombo.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // -----------------------------------------------------
        //
        public void AddAccount(string sKey, string sCurrKey, bool bModify = false, string sOldName = null) {

            try {
                string sFormattedAccountId;

                bool bSelected = false;

                if (PRI_oCombo == null)
                    return;

                //// Try handling both lists in the same World
                PRI_oCombo.BeginUpdate();

                if (bModify) {

                    ////// Make sure we don't grab the sutff with UpdateUI! If we don't do this old stuff ends up having the new value name!

                    if (sOldName != null) {
                        // The entry was stored under the name as it was formatted before the
                        // rename, so it has to be found by the old name.
                        sFormattedAccountId = AppMain.GetFormattedAccountIdOld(sKey, sOldName);

                        if (PRI_oValueKey.ContainsKey(sFormattedAccountId)) {
                            PRI_oValueKey.Remove(sFormattedAccountId);
                            PRI_oCombo.Items.Remove(sFormattedAccountId);
                        }
                    }

                    // The changed account is the current one: blank the shown text now and refill
                    // it after the new name is added.
                    if (sCurrKey == sKey) {
                        bSelected = true;

                        PRI_oCombo.Text = string.Empty;

                        if (PRI_oCover != null)
                            //// Brief flash of nonsense for some reasons I don't truly understand on a funny cached, formatted value
                            PRI_oCover.Text = string.Empty;
                    }
                }

                sFormattedAccountId = AppMain.GetFormattedAccountId(sKey);

                // An account already listed under the new name is not added again, but the shown
                // text is still refilled.
                if (!PRI_oValueKey.ContainsKey(sFormattedAccountId)) {
                    this.PRI_oCombo.Items.Add(sFormattedAccountId);

                    PRI_oValueKey[sFormattedAccountId] = sKey;
                }

                if (bSelected) {
                    //// This implementation assumes that the combo and the cover are on absolutely the same 
                    //// space and that changing one changes the other.  It also assumes that when one is
                    //// visible the other is not, and each shows up when and not before the other goes away.
                    //// We might want some subclass implementations to use this dialog and allow
                    //// multiple combos to be visible/invisible under different circumstances based
                    //// On Fund, autoswitching, etc.

                    PRI_oCombo.Text = sFormattedAccountId;

                    if (PRI_oCover != null) {
                        // With a cover present the cover is shown in place of the list box.
                        PRI_oCombo.Visible = false;
                        PRI_oCover.Visible = true;

                        ////  Brief, irritating flash of nonsense on some controls...
                        PRI_oCover.Text = sFormattedAccountId;

                        if (PRI_oTop != null)
                            PRI_oTop.Visible = true;
                    }
                }

                PRI_oCombo.EndUpdate();
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                PRI_oCombo.EndUpdate();
            }
        }

        // -----------------------------------------------------
        //
        public string GetKey(string sValue) {
            try {
                // Unknown or null names give an empty string rather than null, so callers test for
                // empty.
                if (sValue == null)
                    return string.Empty;

                if(PRI_oValueKey.ContainsKey(sValue))
                    return PRI_oValueKey[sValue];

                return(string.Empty);

            } catch {
                return string.Empty;
            }
        }

        // -----------------------------------------------------
        //      
        public void ModifyAccount(string sKey, string sCurrKey, NotifyMsg oMsg) {
            NotifyMsgAcc oMsgAcc;

            try {
                if ((oMsgAcc = oMsg as NotifyMsgAcc) == null)
                    return;

                // Activation is only handled when selective load is not in effect, while a rename
                // always is; both go through AddAccount in modify mode so the old name is removed
                // first.
                if ((oMsgAcc.bActivated && !AppMain.PUB_oLoginDetails.bSelLoadEffective) || oMsgAcc.bNameChanged)
                    //// We add here instead of modify because of a little oddity where suddenly the name is correct but the load/reload logic changes...
                    //// AddAccount without "sOldName" has a graceful fallback case anyhow.
                    //// Need to modify and not add so that we do properly remove the filter for Reload Filtered
                    AddAccount(sKey, sCurrKey, true, oMsgAcc.sOldName);

                else if (oMsgAcc.bInActivated) {
                    //// Try and make sure that the Account is even still visible...
                    if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                        RemoveAccount(sKey, sCurrKey, oMsgAcc.sOldName);
                }
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        // -----------------------------------------------------
        //
        private void RemoveAccount(string sKey, string sCurrKey, string sOldName) {
            try {
                if (PRI_oCombo == null)
                    return;

                //// Try handling both lists in the same World
                PRI_oCombo.BeginUpdate();
                
                string sFormattedAccountId;

                //// Make sure we don't grab the sutff with UpdateUI!
                //// If we don't do this, old stuff ends up having the new value name!
                if (sOldName != null)
                    sFormattedAccountId = AppMain.GetFormattedAccountIdOld(sKey, sOldName);
                else
                    sFormattedAccountId = AppMain.GetFormattedAccountId(sKey);

                // Nothing is done when the name is not listed, even for the current account.
                if (PRI_oValueKey.ContainsKey(sFormattedAccountId)) {
                    PRI_oValueKey.Remove(sFormattedAccountId);
                    PRI_oCombo.Items.Remove(sFormattedAccountId);

                    if (sCurrKey == sKey) {
                        // The current account's removed name stays as the list box text and the
                        // list box is shown again instead of the cover.
                        PRI_oCombo.Text = sFormattedAccountId;

                        if (PRI_oCover != null) {
                            PRI_oCombo.Visible = true;
                            PRI_oCover.Visible = false;

                            if (PRI_oTop != null)
                                PRI_oTop.Visible = true;
                        }
                    }
                }
                PRI_oCombo.EndUpdate();

            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                PRI_oCombo.EndUpdate();
            }
        }
    }
}
