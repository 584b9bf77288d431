/*
 * Runs the Performance form's load and close lifecycle and fills its three-level grid on demand.
 * The levels are accounts, then symbols, then fills. Loading subscribes the form to the account,
 * position and IB stores, sets controls by user type and trader mode, and links the symbol and
 * fill detail templates under the main grid. Expanding an account row builds its symbol rows from
 * PRI_oAccsPRF, and expanding a symbol row appends its fills. PRI_oTagList, PRI_oTagListPos and
 * PRI_oTagListFill hold the rows already created, keyed by account, position and fill key, so a
 * repeated expand or notification does not add duplicate rows. Most methods catch and log
 * exceptions instead of letting them reach the caller.
 */
using Xceed.Grid;
using com.prideren.omne.ose;
using Xceed.Grid.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Reverses the subscriptions made in FrmLoad and CommonInit so the stores and grid stop
        /// calling into a closed form; the pending request is only removed when one exists.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }
                PRI_oTmOnce.Enabled = false;
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oPositionStore.RemoveFromNotifyList(this);
                AppMain.PUB_oAccountStore.OnAccountRMSActive -= OnAccountRMSActive;
                // The IB store is only detached when login details exist and the user type is not
                // "3".
                if (AppMain.PUB_oLoginDetails != null && AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
                {
                    AppMain.PUB_oIBStore.RemoveFromNotifyList(this);
                }
                // The base class unsubscribes before the grid and detail handlers are detached.
                base.UnSubscribeOnClose();
                PRI_oGrid.FirstVisibleRowChanged -= GdFirstVisibleRowChanged;
                PRI_oGrid.FirstVisibleColumnChanged -= GdFirstVisibleColumnChanged;
                PRI_oGrid.Click -= Gd_Click;
                PRI_oGrid.CurrentRowChanged -= GdCurrentRowChanged;
                PRI_oDetailSym.CollapsedChanged -= GdCollapsedChanged;
                PRI_oDetailFill.CollapsedChanged -= GdFillCollapsedChanged;
                // Clearing PRI_oRowSummary after detaching its paint handler means a second call
                // skips this block.
                if (PRI_oRowSummary != null)
                {
                    PRI_oRowSummary.RowSelector.Paint -= RowSelectorSummary_Paint;
                    PRI_oRowSummary = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Maps a grid row tag to its account's performance record. Account rows carry the account
        /// key as a string, and symbol and fill rows carry a SymPRF whose sAccKey names the owner,
        /// so a row at any level resolves to its account. Any other tag, or a key missing from
        /// PRI_oAccsPRF, gives null.
        /// </summary>
        private AccPRF GetAccPRF(object oTag)
        {
            try
            {
                if (oTag is string)
                {
                    if (PRI_oAccsPRF.TryGetValue((string)oTag, out var value))
                    {
                        return value;
                    }
                }
                else if (oTag is SymPRF sym && PRI_oAccsPRF.TryGetValue(sym.sAccKey, out var value2))
                {
                    return value2;
                }
                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Keeps the "get more" label in step with the selected row's account: it shows only when
        /// that account's bShowMore is set, and hides when there is no current row, no tag or no
        /// record.
        /// </summary>
        private void GdCurrentRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGrid.CurrentRow == null || PRI_oGrid.CurrentRow.Tag == null)
                {
                    PRI_oLblGetMore.Visible = false;
                    return;
                }
                AccPRF accPRF = GetAccPRF(PRI_oGrid.CurrentRow.Tag);
                if (accPRF != null)
                {
                    PRI_oLblGetMore.Visible = accPRF.bShowMore;
                }
                else
                {
                    PRI_oLblGetMore.Visible = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Order matters here: CommonInit builds the detail templates and combo defaults before the
        /// stores can notify, and data is fetched only after controls are set for the user type.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();
                // -1 marks "no saved scroll position"; resetting it after the single restore keeps
                // the position from being applied again.
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oPositionStore.AddToNotifyList(this);
                AppMain.PUB_oAccountStore.OnAccountRMSActive += OnAccountRMSActive;
                if (PRI_bTrader)
                {
                    PRI_oLblIBExposure.Visible = false;
                    PRI_oPnlIB.Visible = false;
                }
                else
                {
                    AppMain.PUB_oIBStore.AddToNotifyList(this);
                }
                // User type "2" gets a read-only risk menu, with the enforce, cash-on-hand and
                // related separator entries hidden.
                if (AppMain.PUB_oLoginDetails.sUserType == 2.ToString())
                {
                    PRI_oMnuIBRisk.Text = "View Risk Parameters";
                    PRI_oMnuEnforceIB.Visible = false;
                    PRI_oMnuCashOnHand.Visible = false;
                    PRI_oMnuSep22.Visible = false;
                    PRI_oMnuSep23.Visible = false;
                    PRI_oMnuSep51.Visible = false;
                }
                InitDtps();
                PRI_bRMSActive = false;
                doPopulate();
                if (!PRI_bTrader)
                {
                    if (AppMain.PUB_oLoginDetails.sUserType == 2.ToString())
                    {
                        PRI_oBnSelAccounts.Select();
                        PRI_oBnSelAccounts.Focus();
                        PRI_oBnAccountFilter.Visible = false;
                    }
                    else
                    {
                        PRI_oCbAccounts.Select();
                        PRI_oCbAccounts.Focus();
                        PRI_oBnAccountFilter.Visible = false;
                    }
                }
                if (PRI_bTrader)
                {
                    PRI_oPnlAcc.BorderColor = Color.Empty;
                    PRI_oLblFilterAcc.Visible = true;
                    PRI_oLblIB.Visible = false;
                    PRI_oLblIBNameCover.Visible = true;
                    PRI_oCbIB.Visible = false;
                    PRI_oCbIBCover.Visible = false;
                    PRI_oBnSelAccounts.Visible = false;
                    PRI_oCbAccounts.Visible = false;
                }
                else
                {
                    PRI_oPnlAcc.BorderColor = Color.Empty;
                    PRI_oLblFilterAcc.Visible = false;
                    PRI_oLblIB.Visible = true;
                    PRI_oLblIBNameCover.Visible = false;
                }
                GetData();
                ClearSummary();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Called from the account store, possibly off the UI thread; Invoke re-enters this method
        /// on the grid's thread before any rows are touched.
        /// </summary>
        private void OnAccountRMSActive(string sAccKey)
        {
            try
            {
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new Action<string>(OnAccountRMSActive), sAccKey);
                }
                else if (PRI_oGrid.IsHandleCreated && AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw) && !PRI_oTagList.ContainsKey(sAccKey))
                {
                    AddNewAccount(sAccKey);
                    HandleBringIntoView();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds the detail hierarchy and combo defaults; FrmLoad calls it before any data is
        /// populated.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                // Each colour box gets its own empty Hashtable tag.
                PRI_oTxtRed.Tag = new Hashtable();
                PRI_oTxtYellow.Tag = new Hashtable();
                PRI_oTxtGreen.Tag = new Hashtable();
                PRI_oTxtGrey.Tag = new Hashtable();
                doPopulateIBs();
                doPopulateIB();
                AddToGrids(PRI_oGrid);
                // Columns are defined only when a template has none, so the template column set is
                // created once.
                if (PRI_oDetailSym.Columns.Count == 0)
                {
                    InitDetailSym();
                }
                if (PRI_oDetailFill.Columns.Count == 0)
                {
                    InitDetailFill();
                }
                PRI_oDetailSym.Init();
                // Symbol and fill rows use CustomDataRow and cannot be selected, so selection
                // stays on account rows.
                PRI_oDetailSym.DataRowTemplate = new CustomDataRow();
                PRI_oDetailSym.DataRowTemplate.CanBeSelected = false;
                PRI_oGrid.DetailGridTemplates.Add(PRI_oDetailSym);
                PRI_oDetailSym.CollapsedChanged += GdCollapsedChanged;
                PRI_oDetailFill.Init();
                PRI_oDetailFill.DataRowTemplate = new CustomDataRow();
                PRI_oDetailFill.DataRowTemplate.CanBeSelected = false;
                // The fill template is nested inside the symbol template, not the main grid, which
                // gives the account-symbol-fill nesting.
                PRI_oDetailSym.DetailGridTemplates.Add(PRI_oDetailFill);
                PRI_oDetailFill.CollapsedChanged += GdFillCollapsedChanged;
                PRI_oGrid.HideSelection = false;
                // User type "3" uses the accounts combo with " ALL" as default when nothing is
                // selected; the leading space matches the item added by PopulateAccount. Other
                // users start on "Filtered".
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
                {
                    PRI_oCbAccounts.Visible = true;
                    PRI_oBnSelAccounts.Visible = false;
                    if (PRI_oCbAccounts.Items.Count > 0 && PRI_oCbAccounts.SelectedItem == null)
                    {
                        PRI_oCbAccounts.SelectedItem = " ALL";
                    }
                }
                else
                {
                    PRI_oCbAccounts.SelectedItem = "Filtered";
                }
                base.CommonInit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clearing the cached first column makes the next SetFirstLastCol call recompute it after
        /// a column moves.
        /// </summary>
        private void oFill_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_sFirstCol = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Walks columns in visible order, not collection order. The first visible field is stored
        /// only while PRI_sFirstCol is null, while PRI_sLastCol is overwritten by every visible
        /// column. Example: four columns with visible index 1 hidden give first = index 0 and last
        /// = index 3.
        /// </summary>
        private void SetFirstLastCol(DetailGrid oGs)
        {
            try
            {
                int i = 0;
                for (int count = oGs.Columns.Count; i < count; i++)
                {
                    Xceed.Grid.Column columnAtVisibleIndex;
                    if ((columnAtVisibleIndex = oGs.Columns.GetColumnAtVisibleIndex(i)).Visible)
                    {
                        if (PRI_sFirstCol == null)
                        {
                            PRI_sFirstCol = columnAtVisibleIndex.FieldName;
                        }
                        PRI_sLastCol = columnAtVisibleIndex.FieldName;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void GdCollapsedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                GdCollapsedChangedHistory(oSender, oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs on expand and collapse of an account's symbol detail; either way the parent account
        /// row becomes current, but only an expand goes on to populate.
        /// </summary>
        private void GdCollapsedChangedHistory(object oSender, EventArgs oArgs)
        {
            try
            {
                DetailGrid detailGrid = oSender as DetailGrid;
                PRI_oGrid.CurrentRow = detailGrid.ParentDataRow;
                if (detailGrid.Collapsed)
                {
                    return;
                }
                DataRow parentDataRow = detailGrid.ParentDataRow;
                // Account rows are tagged with the account key, and accounts no longer in the
                // store get no symbol rows.
                string text = (string)parentDataRow.Tag;
                if (!AppMain.PUB_oAccountStore.Contains(text, out var _))
                {
                    return;
                }
                // PRI_oSvExpandedList maps an account key to a Hashtable of position keys that
                // were expanded before; doPopulatePos removes each key it re-expands.
                Hashtable hashtable = null;
                if (PRI_oSvExpandedList != null && PRI_oSvExpandedList.ContainsKey(text))
                {
                    hashtable = (Hashtable)PRI_oSvExpandedList[text];
                }
                if (PRI_oAccsPRF.TryGetValue(text, out AccPRF value))
                {
                    foreach (SymPRF current in value.oSymbols.Values)
                    {
                        doPopulatePos(parentDataRow, current, hashtable);
                    }
                }
                // Once every saved key for this account is used, the account entry is dropped, and
                // the whole list is nulled when empty. Example: saved {A1: {P1, P2}}; expanding A1
                // with both symbols empties the set, removes A1 and sets the list to null.
                if (hashtable != null && hashtable.Count == 0)
                {
                    PRI_oSvExpandedList.Remove(text);
                    if (PRI_oSvExpandedList.Count == 0)
                    {
                        PRI_oSvExpandedList = null;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds or refreshes one symbol row under an account row. It returns true when a new row
        /// was created and false when the position already had a row.
        /// </summary>
        private bool doPopulatePos(DataRow oAccRow, SymPRF oSym, Hashtable oHash)
        {
            try
            {
                // For an existing row, the PRF values are refreshed and new fills appended only
                // while its fill detail is expanded; collapsed rows are left as they are.
                if (PRI_oTagListPos.TryGetValue(oSym.sPosKey, out var value))
                {
                    if (!value.DetailGrids[0].Collapsed)
                    {
                        SetPRF(oSym.oPRF, value);
                        doPopulateFill(value);
                    }
                    return false;
                }
                // If the symbol's token is not in the market store yet, its details are requested
                // before the row is shown.
                if (!string.IsNullOrEmpty(oSym.sToken) && !AppMain.PUB_oMarketStore.Contains(oSym.sToken))
                {
                    AppMain.PUB_oLoginSymbHandler.RqCheckAndGetSymbolDetails(oSym.sToken, oSym.sExchange, oSym.sSymbol, null);
                }
                value = oAccRow.DetailGrids[0].DataRows.AddNew();
                ApplyEventsDetail(value, bFill: false);
                value.Tag = oSym;
                value.ForeColor = Color.FromArgb(0, 132, 255);
                value.Cells[0].Value = oSym.sSymbol;
                value.EndEdit();
                // New symbol rows start with the fill detail collapsed, and the row is registered
                // in PRI_oTagListPos before SetPRF runs.
                value.DetailGrids[0].Collapse();
                PRI_oTagListPos.Add(oSym.sPosKey, value);
                SetPRF(oSym.oPRF, value);
                // A position that was expanded in the saved layout is expanded again, and its key
                // is consumed from the saved set.
                if (oHash != null && oHash.ContainsKey(oSym.sPosKey))
                {
                    value.DetailGrids[0].Expand();
                    oHash.Remove(oSym.sPosKey);
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                ShowMsg(null);
                // The error path also reports true, the same value as a newly created row.
                return true;
            }
        }

        private void GdFillCollapsedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                GdFillCollapsedChangedHistory(oSender, oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Date filter for trades: with PRI_bTo off every trade passes. Otherwise field 28 must be
        /// exactly eight characters that parse as yyyyMMdd, and the trade passes when that day is
        /// on or before PRI_oTo's day, so the To day itself is included. Empty, wrong-length or
        /// unparsable values are excluded, while an exception lets the trade through.
        /// </summary>
        private bool CanShowCurrent(TradeRecord oTrade)
        {
            try
            {
                if (!PRI_bTo)
                {
                    return true;
                }
                string text = oTrade.Get(28);
                if (string.IsNullOrEmpty(text) || text.Length != 8)
                {
                    return false;
                }
                if (!DateTime.TryParseExact(text, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var result))
                {
                    return false;
                }
                if (result.Date <= PRI_oTo.Date)
                {
                    return true;
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// On a symbol row expand, the fill template is pointed at this detail grid before its
        /// fills are appended; a collapse only changes the current row.
        /// </summary>
        private void GdFillCollapsedChangedHistory(object oSender, EventArgs oArgs)
        {
            try
            {
                DetailGrid detailGrid = oSender as DetailGrid;
                PRI_oGrid.CurrentRow = detailGrid.ParentDataRow;
                if (!detailGrid.Collapsed)
                {
                    PRI_oDetailFill.SetDetailGd(detailGrid);
                    doPopulateFill(detailGrid.ParentDataRow);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Appends fills incrementally: the loop starts at the number of rows already shown, so
        /// only newer entries in oFills are visited. Example: 3 rows and 5 fills visit indices 3
        /// and 4.
        /// </summary>
        private void doPopulateFill(DataRow oSymRow)
        {
            try
            {
                SymPRF symPRF = (SymPRF)oSymRow.Tag;
                int count = oSymRow.DetailGrids[0].DataRows.Count;
                for (int j = count; j < symPRF.oFills.Count; j++)
                {
                    string text = symPRF.oFills[j].Get(27);
                    // Field 27 is the fill key. A key already in PRI_oTagListFill is skipped,
                    // which leaves the row count below the index, so later calls revisit from an
                    // earlier index and rely on this check.
                    if (!PRI_oTagListFill.ContainsKey(text))
                    {
                        DataRow value = oSymRow.DetailGrids[0].DataRows.AddNew();
                        PRI_oTagListFill.Add(text, value);
                        ApplyEventsDetail(value, bFill: true);
                        PopulateRowFill(symPRF.sPosKey, symPRF.oFills[j], value, bNew: true);
                        value.EndEdit();
                        // The tag is set after EndEdit and holds the owning SymPRF, which lets
                        // GetAccPRF resolve fill rows to their account.
                        value.Tag = symPRF;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the flag, switches the label text and panel visibility together, then relocalizes
        /// the label because its text changed.
        /// </summary>
        private void ToggleIBExposure(bool bIBExposure)
        {
            try
            {
                PRI_bIBExposure = bIBExposure;
                if (!PRI_bIBExposure)
                {
                    PRI_oLblIBExposure.Text = "Show IB Summary";
                    PRI_oPnlIB.Visible = false;
                }
                else
                {
                    PRI_oLblIBExposure.Text = "Hide IB Summary";
                    PRI_oPnlIB.Visible = true;
                }
                Phoenix.LocalizeControl2(PRI_oLblIBExposure, true, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void LblIBExposureMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleIBExposure(!PRI_bIBExposure);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Keyboard path to the same toggle as the mouse-up handler.
        /// </summary>
        private void LblIBExposureEnterPressed()
        {
            ToggleIBExposure(!PRI_bIBExposure);
        }

        /// <summary>
        /// Clears PRI_oIm first so reloading icons does not pile up duplicates.
        /// </summary>
        protected override void LoadIcons()
        {
            try
            {
                PRI_oIm.Images.Clear();
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Performance.png"));
                base.LoadIcons();
                // This icon is appended after base.LoadIcons, so its index in PRI_oImTbButtons
                // follows whatever the base class added.
                PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
                // The inner try makes a failed menu icon skip only the remaining menu icons, not
                // the header and button images loaded above.
                try
                {
                    MainFrame.SetMenuIcon("Order History", PRI_oMnuOH);
                    MainFrame.SetMenuIcon("Positions", PRI_oMnuViewPositions);
                    MainFrame.SetMenuIcon("Recent Orders", PRI_oMnuViewAO);
                    MainFrame.SetMenuIcon("Order Book", PRI_oMnuOpenOB);
                    MainFrame.SetMenuIcon("Options Board", PRI_oMnuEquityOptions);
                    MainFrame.SetMenuIcon("Future Options", PRI_oMnuOpenOpB);
                    // The dashboard menu takes the trader icon for user type "3" and the IB icon
                    // for everyone else.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard", PRI_oMnuIBDash);
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard", PRI_oMnuIBDash);
                    }
                    MainFrame.SetMenuIcon("Strategies", PRI_oMnuStrat);
                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
            catch (Exception oEx2)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx2);
            }
        }

        /// <summary>
        /// Refills the accounts combo with two fixed entries; CommonInit selects these exact
        /// strings, leading space included.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                if (PRI_oCbAccounts != null)
                {
                    PRI_oCbAccounts.Items.Clear();
                }
                PRI_oCbAccounts.Items.Add(" ALL");
                PRI_oCbAccounts.Items.Add("Filtered");
            }
            catch (Exception oEx)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Refills the alert criterion combo with four fixed choices in a set order.
        /// </summary>
        private void PopulateAlertBy()
        {
            try
            {
                if (PRI_oCbAlertBy != null)
                {
                    PRI_oCbAlertBy.Items.Clear();
                }
                PRI_oCbAlertBy.Items.Add("%Max Allowable Loss");
                PRI_oCbAlertBy.Items.Add("Account Balance");
                PRI_oCbAlertBy.Items.Add("Available Margin");
                PRI_oCbAlertBy.Items.Add("Quantity Limits");
            }
            catch (Exception oEx)
            {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
