/*
 * This code manages part of the order-entry form: it swaps the symbol combo boxes for read-only
 * text boxes, fills the exchange lists for an IB id, tears down the form's subscriptions, and
 * keeps the bracket and account-template combos in step with MainFrame events.
 * DisableSymbolSelection hides the combos and calls SetupTxtBoxes, which copies the current
 * selections into text boxes. PopulateExchanges caches the last IB id in PRI_sIBId and refills
 * both exchange combos from GetExchanges. When the old exchange is no longer offered, it also
 * resets durations and routes. Dispose unhooks the static events and store notifications named in
 * it before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// When PRI_bNewOrder is true, the transaction-type combo stays as it is and its text box
        /// is not shown, so a new order keeps that combo.
        /// </summary>
        private void DisableSymbolSelection()
        {
            try
            {
                PRI_oCbAccounts.Visible = false;
                PRI_oCbExchange.Visible = false;
                if (!PRI_bNewOrder) { PRI_oCbTxnType.Visible = false; }
                PRI_oCbContract.Visible = false;
                PRI_oCbOrderType.Visible = false;

                PRI_oTxtAccount.Visible = true;
                PRI_oTxtExchange.Visible = true;
                if (!PRI_bNewOrder)
                    PRI_oTxtTrans.Visible = true;
                PRI_oTxtSymbol.Visible = true;
                PRI_oTxtPriceType.Visible = true;

                // The shift adds to the current position, so each call moves the symbol box and
                // label another 5 pixels right.
                PRI_oTxtSymbol.Left += 5;
                PRI_oLblSymbol.Left += 5;

                SetupTxtBoxes();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void SetupTxtBoxes()
        {
            try
            {
                // The account uses SelectedItem cast to string, so a typed but unselected value,
                // or a non-string item, gives null. The other fields copy the combo's Text.
                PRI_oTxtAccount.Text = PRI_oCbAccounts.SelectedItem as string;
                PRI_oTxtExchange.Text = PRI_oCbExchange.Text;
                PRI_oTxtTrans.Text = PRI_oCbTxnType.Text;
                PRI_oTxtSymbol.Text = PRI_oCbContract.Text;
                PRI_oTxtPriceType.Text = PRI_oCbOrderType.Text;
                PRI_oTxtDuration.Text = PRI_oCbOrderDuration.Text;

                // Each text box takes the form's background colour so it blends in with the form.
                PRI_oTxtAccount.BackColor = this.BackColor;
                PRI_oTxtExchange.BackColor = this.BackColor;
                PRI_oTxtTrans.BackColor = this.BackColor;
                PRI_oTxtSymbol.BackColor = this.BackColor;
                PRI_oTxtPriceType.BackColor = this.BackColor;
                PRI_oTxtDuration.BackColor = this.BackColor;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        public void SetupForUnpatendedOB()
        {
            try
            {
                PRI_oBnPlaceOrder.Select();
                PRI_oBnPlaceOrder.Focus();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// For any user type other than "1", the login's own IB id is returned and the key is
        /// ignored. For type "1", the id is read from field 6 of the account's record. A null key,
        /// or any exception, gives null.
        /// </summary>
        public static string GetIBId(string sAccKey)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType != "1") return AppMain.PUB_oLoginDetails.sIBID;
                if (sAccKey != null) return MainFrame.getAccountField(sAccKey, 6);
                return null;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return null; }
        }

        public void SetIfTouchedSymbol(string sPrice = null)
        {
            try
            {
                // The trigger exchange and symbol are copied from the main combos before
                // ProcessTrigContract runs, so it works on the same contract. sPrice may be null.
                PRI_oCbTriggerExchange.Text = PRI_oCbExchange.Text;
                PRI_oCbTriggerSymbol.Items.Add(PRI_oCbContract.Text);
                PRI_oCbTriggerSymbol.Text = PRI_oCbContract.Text;
                ProcessTrigContract(sPrice, true);

                PRI_oNuOrderSize.Select();
                PRI_oNuOrderSize.Focus();

                // This reverses the transaction-field swap made by DisableSymbolSelection, so the
                // side can be chosen again.
                PRI_oCbTxnType.Visible = true;
                PRI_oTxtTrans.Visible = false;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void PopulateExchanges(string sIBId)
        {
            try
            {
                // Passing the same IB id again returns early, so the lists and the user's exchange
                // choice are not rebuilt.
                if (sIBId == PRI_sIBId) return;
                // The current exchange text is saved before Clear so that it can be reselected
                // from the new list.
                string sCurExch = PRI_oCbExchange.Text;
                PRI_oCbExchange.Items.Clear();
                PRI_oCbTriggerExchange.Items.Clear();
                PRI_sIBId = sIBId;
                // A null IB id leaves both exchange combos empty and returns before the duration
                // and route reset below.
                if (PRI_sIBId == null) return;
                string[] sExchanges = GetExchanges(PRI_sIBId);

                PRI_oCbExchange.Items.AddRange(sExchanges);
                PRI_oCbTriggerExchange.Items.AddRange(sExchanges);
                PRI_oCbExchange.SelectedItem = sCurExch;
                // SelectedItem stays null when the saved exchange is absent from the new list. For
                // example, moving from an IB that offers exchange X to one that does not clears
                // PRI_sExchKey, reloads durations for a null key and, unless PRI_bManual is set,
                // reloads routes and venue state.
                if (PRI_oCbExchange.SelectedItem == null) { PRI_sExchKey = null; PopulateDurations(PRI_sExchKey, PRI_oCbOrderDuration); if (!PRI_bManual) { PopulateRoutes(PRI_sExchKey, PRI_oCbRoute, PRI_oLblRoute); EnDisVenue(); } }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Reads every exchange record from the store and collects its code. The list is passed
        /// through MainFrame.ValidateExchangeList, and any exception yields an empty array so
        /// callers simply add nothing.
        /// </summary>
        public static string[] GetExchanges(string sIBId)
        {
            try
            {
                string[] sKeys = AppMain.PUB_oExchangeStore.GetKeys();
                List<string> sExchList = new List<string>();
                ExchangeRecord oExchDataSub;

                for (int i = 0; i < sKeys.Length; ++i)
                {
                    // A key whose record is not found on lookup is skipped.
                    if (AppMain.PUB_oExchangeStore.Contains(sKeys[i], out oExchDataSub))
                    {
                        // Only type "1" users are filtered: a record is kept only when both its
                        // FCM id matches the login and its IB id matches sIBId. Other user types
                        // see all exchanges.
                        if (AppMain.PUB_oLoginDetails.sUserType == "1" && (oExchDataSub.Get(ExchangeDataPos.FCM_ID) != AppMain.PUB_oLoginDetails.sFCMID || oExchDataSub.Get(ExchangeDataPos.IB_ID) != sIBId)) continue;
                        sExchList.Add(oExchDataSub.Get(ExchangeDataPos.EXCHANGE_CODE));
                    }
                }
                return MainFrame.ValidateExchangeList(sExchList, true);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return new string[0]; }
        }

        #region Intercept Language Change
        protected override void OnSelectLanguage()
        {
            try
            {
                // PRI_oLblMore is localized here, before the base handler is called.
                Phoenix.LocalizeControl2(PRI_oLblMore, false);
                base.OnSelectLanguage();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // The handlers are removed before base.Dispose, so static events on MainFrame,
                // OrderStore and OmneConnDetails stop calling into a disposed form.
                OnOCOConfirm = null;
                PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                // The flag is cleared after unsubscribing, so a second Dispose call does not try
                // to detach it again.
                if (PRI_bTiedToStatusUpdates) { IntBrdcastWatcher.OnOrderStatusChanged -= OnOrderStatusChanged; PRI_bTiedToStatusUpdates = false; }

                MainFrame.OnBracketAdded -= OnBracketAdded;
                MainFrame.OnBracketRemoved -= OnBracketRemoved;
                MainFrame.OnAccTemplateAdded -= OnAccTemplateAdded;
                MainFrame.OnAccTemplateRemoved -= OnAccTemplateRemoved;
                OrderStore.OnUserTagAdded -= OnUserTagAdded;
                OrderStore.OnUserTagDeleted -= OnUserTagDeleted;
                OmneConnDetails.OnTime -= OnTime;
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                // Existing orders register with the order store and new orders with the exchange
                // store, so removal follows the same split.
                if (!PRI_bNewOrder) AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
                else AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);

                try
                {
                    // This inner try swallows failures in returning focus to the owner, so
                    // component disposal below still runs.
                    if (base.Owner != null) { base.Owner.Focus(); base.Owner = null; }
                }
                catch { }

                if (bDisposing && components != null) components.Dispose();
                base.Dispose(bDisposing);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void OnAccTemplateAdded(string sTemplate)
        {
            try
            {
                // FindStringExact stops a second entry when the event arrives for a name already
                // listed.
                if (PRI_oCbAccTemplate.FindStringExact(sTemplate) == -1) PRI_oCbAccTemplate.Items.Add(sTemplate);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void OnAccTemplateRemoved(string sTemplate)
        {
            try
            {
                PRI_oCbAccTemplate.Items.Remove(sTemplate);
                // Clearing the cached name stops a deleted template from still being used as the
                // current selection.
                if (PRI_sAccTemplate == sTemplate) PRI_sAccTemplate = null;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnBracketConfigClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The bracket window is shared through AppMain.PUB_oBracket. It is rebuilt and
                // filled when it is null or its handle no longer exists.
                if (AppMain.PUB_oBracket == null || !AppMain.PUB_oBracket.IsHandleCreated)
                {
                    AppMain.PUB_oBracket = new Bracket();
                    AppMain.PUB_oBracket.PopulateBrackets();
                }
                // A bracket is preselected only when the window is hidden and one is chosen here,
                // so an open window keeps its current bracket.
                if (!AppMain.PUB_oBracket.Visible && PRI_oCbBracket.Text.Length != 0) AppMain.PUB_oBracket.SetBracket(PRI_oCbBracket.Text);
                AppMain.PUB_oBracket.FocusOnClose(Screen.FromControl(this));
                AppMain.PUB_oBracket.Show();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void OnBracketAdded(string sBracket)
        {
            try
            {
                if (PRI_oCbBracket.FindStringExact(sBracket) == -1) PRI_oCbBracket.Items.Add(sBracket);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void OnBracketRemoved(string sBracket)
        {
            try
            {
                PRI_oCbBracket.Items.Remove(sBracket);
                // Clearing the cached name stops a deleted bracket from still being used as the
                // current selection.
                if (PRI_sBracket == sBracket) PRI_sBracket = null;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void BnAccTemplateConfigClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AccountTemplate oAccTemplShow = AccountTemplate.Instance();
                // Visibility is read before Show, because Show would make it true.
                bool bVisible = oAccTemplShow.Visible;
                if (!bVisible && PRI_oCbAccTemplate.Text.Length != 0)
                {
                    // When the window is hidden and a template is chosen, it opens limited to that
                    // template instead of all accounts.
                    oAccTemplShow.ShowAllAccounts = false;
                    oAccTemplShow.SetTemplate(PRI_oCbAccTemplate.SelectedItem as String);
                }
                oAccTemplShow.Show();
                // A window that was already open is given focus after Show.
                if (bVisible) oAccTemplShow.Focus();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
    }
}
