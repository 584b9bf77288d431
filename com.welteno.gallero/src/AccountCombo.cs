/*
 * Keeps a WinForms ComboBox filled with formatted account ids, plus a dictionary that maps each
 * shown id back to its account key. PopulateAccounts must run first. It stores the combo and the
 * optional cover and top controls that the other methods then use, and it refills both the items
 * and the map. ModifyAccount reacts to an account notification by calling AddAccount, which
 * re-adds the account under its new name, or RemoveAccount. Both keep the items and the map in
 * step, and when the changed account is the current one they switch visibility between the combo
 * and the cover.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Class to handle back end operations about account selection combo
    /// </summary>
    public class AccountCombo
    {
        #region private - members

        /// <summary>
        /// Null until PopulateAccounts receives a combo; AddAccount and RemoveAccount return
        /// without doing anything while it is null.
        /// </summary>
        private ComboBox PRI_oCombo;
        private Control PRI_oCover;
        private Control PRI_oTop;
        /// <summary>
        /// Keyed by display text, so two accounts whose formatted ids match share one entry, and
        /// the later key wins.
        /// </summary>
        private Dictionary<string, string> PRI_oValueKey = new Dictionary<string, string>();

        #endregion

        #region cons

        public AccountCombo()
        {
        }

        #endregion

        #region public - propertoes

        public int Count
        {
            // Counts map entries, not combo items; if formatted ids repeat, the combo can hold
            // more items than this.
            get { return PRI_oValueKey.Count; }
        }

        #endregion

        #region public - methods

        /// <summary>
        /// Populates the combo
        /// </summary>
        public void PopulateAccounts(ComboBox oCombo, string sIBId = null, Control oCover = null, Control oTop = null)
        {
            try
            {
                // The field is assigned before the null test, so passing null also clears any
                // combo stored earlier.
                if ((PRI_oCombo = oCombo) == null)
                {
                    return;
                }

                PRI_oCover = oCover;
                PRI_oTop = oTop;

                string[] sAccounts;

                // A null sIBId loads every account; otherwise only the accounts returned for that
                // id are loaded.
                if (sIBId == null)
                {
                    sAccounts = AppMain.GetAllAccounts();
                }
                else
                {
                    sAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(sIBId);
                }

                PRI_oCombo.Items.Clear();
                PRI_oValueKey.Clear();

                // With Sorted on, the items appear alphabetically by formatted id whatever the
                // order of the source array.
                PRI_oCombo.Sorted = true;

                // Repainting is suspended until EndUpdate so that a long list is drawn once rather
                // than once per item.
                PRI_oCombo.BeginUpdate();

                string sId, sKey;
                for (int i = 0; i < sAccounts.Length; i++)
                {
                    sKey = sAccounts[i];
                    sId = AppMain.GetFormattedAccountId(sKey);
                    PRI_oCombo.Items.Add(sId);
                    // The indexer overwrites a repeated id where Dictionary.Add would throw and
                    // stop the loop.
                    PRI_oValueKey[sId] = sKey;
                }

                PRI_oCombo.EndUpdate();
            }
            catch (Exception oEx)
            {
                PRI_oCombo.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds the account 
        /// </summary>
        public void AddAccount(string sKey, string sCurrKey, bool bModify = false, string sOldName = null)
        {
            try
            {
                string sName;
                bool bSelect = false;

                if (PRI_oCombo == null)
                {
                    return;
                }

                PRI_oCombo.BeginUpdate();

                // In modify mode the entry stored under the old formatted name is dropped first,
                // so a rename does not leave stale text behind.
                if(bModify)
                {
                    if(sOldName != null)
                    {
                        sName = AppMain.GetFormattedAccountIdOld(sKey, sOldName);
                        if (PRI_oValueKey.ContainsKey(sName))
                        {
                            PRI_oValueKey.Remove(sName);
                            PRI_oCombo.Items.Remove(sName);
                        }
                    }

                    // When the modified account is the current one, the text is blanked here and
                    // set to the new name further down.
                    if(sCurrKey == sKey)
                    {
                        bSelect = true;
                        PRI_oCombo.Text = string.Empty;
                        if(PRI_oCover != null)
                        {
                            PRI_oCover.Text = string.Empty;
                        }
                    }
                }

                sName = AppMain.GetFormattedAccountId(sKey);
                
                // The add is skipped when the name is already present, so a repeated activation
                // does not duplicate the item.
                if (!PRI_oValueKey.ContainsKey(sName))
                {
                    PRI_oCombo.Items.Add(sName);
                    PRI_oValueKey[sName] = sKey;
                }

                // For the current account with a cover, the combo is hidden and the cover shows
                // the name instead.
                if (bSelect)
                {
                    PRI_oCombo.Text = sName;
                    if (PRI_oCover != null)
                    {
                        PRI_oCombo.Visible = false;
                        PRI_oCover.Visible = true;
                        PRI_oCover.Text = sName;
                        if(PRI_oTop != null)
                        {
                            PRI_oTop.Visible = true;
                        }
                    }
                }

                PRI_oCombo.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                PRI_oCombo.EndUpdate();
            }
        }

        /// <summary>
        /// Returns key using the value
        /// </summary>
        public string GetKey(string sValue)
        {
            try
            {
                // Null or unknown text yields an empty string rather than null, so callers only
                // need to test for empty.
                if (sValue == null)
                {
                    return string.Empty;
                }

                if (PRI_oValueKey.ContainsKey(sValue))
                {
                    return PRI_oValueKey[sValue];
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Handles the event
        /// </summary>
        /// <remarks>type: reactionary</remarks>
        public void ModifyAccount(string sKey, string sCurrKey, NotifyMsg oMsg)
        {
            try
            {
                NotifyMsgAcc oMsgAcc;

                if ((oMsgAcc = oMsg as NotifyMsgAcc) == null)
                {
                    return;
                }

                // Because && binds tighter than ||, this reads as (activated and not
                // bSelLoadEffective) or name changed; a rename alone is enough to re-add.
                if (oMsgAcc.bActivated && !AppMain.PUB_oLoginDetails.bSelLoadEffective || oMsgAcc.bNameChanged)
                {
                    AddAccount(sKey, sCurrKey, true, oMsgAcc.sOldName);
                    return;
                }
                else if (oMsgAcc.bInActivated && AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                {
                    RemoveAccount(sKey, sCurrKey, oMsgAcc.sOldName);
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void RemoveAccount(string sKey, string sCurrKey, string sOldName)
        {
            try
            {
                if (PRI_oCombo == null)
                {
                    return;
                }

                PRI_oCombo.BeginUpdate();

                string sName;

                // When the message carries an old name, the entry is looked up by that name, since
                // the combo still shows it.
                if (sOldName != null)
                {
                    sName = AppMain.GetFormattedAccountIdOld(sKey, sOldName);
                }
                else
                {
                    sName = AppMain.GetFormattedAccountId(sKey);
                }

                if (PRI_oValueKey.ContainsKey(sName))
                {
                    PRI_oValueKey.Remove(sName);
                    PRI_oCombo.Items.Remove(sName);

                    // If the removed account was current, the combo becomes visible again and the
                    // cover is hidden, while the text keeps the removed name.
                    if (sCurrKey == sKey)
                    {
                        PRI_oCombo.Text = sName;
                        if (PRI_oCover != null)
                        {
                            PRI_oCombo.Visible = true;
                            PRI_oCover.Visible = false;
                            if (PRI_oTop != null)
                            {
                                PRI_oTop.Visible = true;
                            }
                        }
                    }
                }

                PRI_oCombo.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                PRI_oCombo.EndUpdate();
            }
        }

        #endregion
    }
}
