#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using com.prideren.omne.ose;
using com.prideren.omne.om;
using Excel = Microsoft.Office.Interop.Excel;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;


#endregion Using Directives

namespace com.welteno.gallero {
    public partial class FillHistory : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region Methods

        /// <summary>
        /// Tries to get the parent row of the current cell and shows a context menu with options appropriate for the row.
        /// </summary>
        /// <returns>True if successful, else false.</returns>
        private bool TryRowContextMenu()
        {
            try {
                if (!PRI_oGrid.Focused)
                    return (false);

                Row _oSelectedRow = ((Row)(PRI_oGrid.CurrentRow));
                if (_oSelectedRow == null)
                    return (false);

                //This check (NullReferenceException) added as a bug fix.
                Cell _oCurrentCell = ((Cell)(PRI_oGrid.CurrentCell));
                if (_oCurrentCell == null)
                    return (false);

                // The selection is narrowed to the right-clicked row. Menu actions then work on
                // exactly this row, not on an earlier multi-selection.
                PRI_oGrid.SelectedRows.Clear();
                PRI_oGrid.SelectedRows.Add(_oSelectedRow);

                PRI_oGrid.CurrentRow = _oSelectedRow;

                PRI_oMnuAccProps.Show(PRI_oGrid, new Point(_oCurrentCell.Bounds.X, _oCurrentCell.Bounds.Y));

                return (true);
            }
            catch (Exception exception) {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return (true);
            }
        }

        /// <summary>
        /// Called when one of the state radio buttons checked status changes.
        /// </summary>
        /// <param name="oSender">Widget which generated the event.</param>
        /// <param name="oArgs">Event arguments.</param>
        private void RdThresholdCheckedChanged(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Resets all state and resets all text boxes.
        /// </summary>
        private void ResetAllTextBoxes()
        {
            try {
                PRI_iRed = 0;
                PRI_iYellow = 0;
                PRI_iGray = 0;
                PRI_iGreen = 0;

                ResetTextBox(PRI_oTxtRed);
                ResetTextBox(PRI_oTxtYellow);
                ResetTextBox(PRI_oTxtGreen);
                ResetTextBox(PRI_oTxtGrey);
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Resets a textbox and its liked hashtable.
        /// </summary>
        /// <param name="oText">Textbox to be reset.</param>
        private void ResetTextBox(TextBox oText)
        {
            try {
                Hashtable _oTable = oText.Tag as Hashtable;
                if (_oTable != null) {
                    _oTable.Clear();
                    // The table has just been cleared, so this always shows "0" and resets the
                    // back colour.
                    oText.Text = _oTable.Count.ToString();
                    if (_oTable.Count == 0)
                        oText.BackColor = SystemColors.Control;
                }
                else {
                    oText.Text = (0).ToString();
                    oText.BackColor = SystemColors.Control;
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the open order book menu is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuOpenOBClick(object oSender, EventArgs oArgs)
        {
            try {
                HandleOB();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles opening order book.
        /// </summary>
        private void HandleOB()
        {
            try {
                FillRecord _oFilRec;
                if ((_oFilRec = GetFillRecord()) == null)
                    return;

                NewNewOrderBook _oNOB;
                // GetFillRecord returning null already returns above, so the null-argument
                // constructor below is never reached.
                if (_oFilRec != null)
                    _oNOB = new NewNewOrderBook(_oFilRec.Get(44), _oFilRec.Get(52), null, _oFilRec.Get(8), _oFilRec.Get(51), Attached);
                else
                    _oNOB = new NewNewOrderBook(null, null, null, null, null, Attached);

                _oNOB.ShowContained();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        private void MnuOpenOpBClick(object oSender, EventArgs oArgs)
        {
            try {
                OptionsBoard _oOptionsBoard;
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                _oOptionsBoard = new OptionsBoard(_sAccKey, Attached);
                _oOptionsBoard.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the open actual orders menu is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuViewAOClick(object oSender, EventArgs oArgs)
        {
            try {
                HandleAO();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the view ib dash files menu is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuViewIBDashClick(object oSender, EventArgs oArgs)
        {
            try {
                HandleIBDash();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles opening ib dash.
        /// </summary>
        private void HandleIBDash()
        {
            try {
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                IBDash _oIBDash = new IBDash(MainFrame.getAccountField(_sAccKey, 6), Attached);
                _oIBDash.SetAccountSelection(_sAccKey);
                _oIBDash.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles opening actual orders.
        /// </summary>
        private void HandleAO()
        {
            try {
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                ActualOrders _oAO = new ActualOrders(_sAccKey, Attached);
                _oAO.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the hide inactive check box selected status changes.
        /// </summary>
        /// <param name="oSender">Widget which generated the event.</param>
        /// <param name="oArgs">Event arguments.</param>
        private void ChkHideInactiveCheckedChanged(object oSender, EventArgs oArgs)
        {
            try {
                doPopulateAlerts();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the alert by committed check box selected status changes.
        /// </summary>
        /// <param name="oSender">Widget which generated the event.</param>
        /// <param name="oArgs">Event arguments.</param>
        private void CbAlertByCommitted(object oSender, EventArgs oArgs)
        {
            try {
                // Settings are updated only when the computed algorithm differs from the stored
                // one, so toggling without a real change sends nothing.
                if (GetAlgorithm() != (RiskAlgorithm)PRI_oRiskAlgorithm)
                    UpdateSettings2();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Scrolls to the last known scroll position on a populate.
        /// Things get complicated if the grid is sorted and/or grouped.
        /// </summary>
        private void BestEffortScroll()
        {
            try {
                // The saved index is restored only while it is still within range and that row is
                // visible. After a regroup or filter, the scroll position is kept as it is.
                if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos && PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the open equity 'Options URL' menu is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuEqOptClick(object oSender, EventArgs oArgs)
        {
            try {
                EquityOptions _oEqOpt;
                FillRecord _oFilRec;
                //no need for checking fill record within equity options. So we can open the lauch the 'Options URL' from fill history dropped down for no row as well.
                if ((_oFilRec = GetFillRecord()) != null)
                    _oEqOpt = new EquityOptions(_oFilRec.Get(44) + "." + _oFilRec.Get(8), _oFilRec.Get(51), Attached);
                else
                    _oEqOpt = new EquityOptions(null, Attached);

                _oEqOpt.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the Place Order menu is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuPlaceOrderClick(object oSender, EventArgs oArgs)
        {
            try {
                HandlePlaceOrder();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        private void HandlePlaceOrder()
        {
            try {
                EZPlaceOrder _oPlcOrder = new EZPlaceOrder();
                _oPlcOrder.CloseAfter = true;
                _oPlcOrder.ManualPrice = false;

                FillRecord _oFilRec;
                if ((_oFilRec = GetFillRecord()) != null) {
                    // A price of decimal.Zero with two MinusOne values prefill the order without
                    // manual price entry. Without a fill record, the dialog opens without any
                    // prefill.
                    _oPlcOrder.Initialize(_oFilRec.Get(51), string.Empty, _oFilRec.Get(52), decimal.Zero, decimal.MinusOne, decimal.MinusOne, false, string.Empty, string.Empty, string.Empty, string.Empty, true, false, false, null, null, null, null, null, null, null, GetWindowName(), TopMost);
                    _oPlcOrder.SetOneAccountOnly(_oFilRec.Get(51), AppMain.GetFormattedAccountId(_oFilRec.Get(51)), false);
                }

                _oPlcOrder.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        private void MnuStratClick(object oSender, EventArgs oArgs)
        {
            try {
                StrategyBoard _oStratBoard;
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                _oStratBoard = new StrategyBoard(_sAccKey, Attached);
                _oStratBoard.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        private void MnuEqStratClick(object oSender, EventArgs oArgs)
        {
            try {
                EquityStrategies _oEqStrats;
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                _oEqStrats = new EquityStrategies(_sAccKey, Attached);
                _oEqStrats.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Maps the XML flags to their displayed version.
        /// Currently does not support translation of limits yet.
        /// </summary>
        /// <param name="sFlag">Node value to be mapped.</param>
        /// <returns>Translated version of the node value.</returns>
        private string GetDisplayLimitsFlag(string sFlag)
        {
            try {
                switch (sFlag) {
                    case "enabled":
                        return ENABLED;
                    case "disabled":
                        return DISABLED;
                    // Any value other than "enabled" or "disabled" is shown exactly as read from
                    // the XML.
                    default:    // Flags not handled for the moment
                        return sFlag;
                }
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                return sFlag;
            }
        }

        /// <summary>
        /// Pulls all working orders for a selected IB.
        /// </summary>
        private void PullAllIB()
        {
            try {
                // Nothing happens unless PRI_sIBID has been set. Pulling orders is sent only after
                // the user presses OK, and the default button is Cancel.
                if (MainFrame.IsEmpty(PRI_sIBID))
                    return;

                if (AppMain.pMessage("PULL all working orders for IB: " + PRI_sIBID + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK) {
                    CommonRRStub.PullAllOrdersIB(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID, GetWindowName());
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the pull orders button is clicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void BnPullIBClick(object oSender, EventArgs oArgs)
        {
            // This handler returns at once. Pulling orders is done through the context menu.
            return;
        }

        /// <summary>
        /// Handles drill-down clicks.
        /// </summary>
        /// <param name="oSender">Cell sending the notification.</param>
        /// <param name="oArgs">Args attached to the notifiation.</param>
        private void oCellIB_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try {
                Cell _oCell;
                // A left double-click only takes the cell and does nothing else. Only a single
                // right-click moves the current row and cell before the menu is shown, and
                // TryIBRisk, TryIBCash and TryIBEnforce depend on that current row.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                    _oCell = oSender as Cell;
                else if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1) {
                    _oCell = oSender as Cell;
                    // With a right-click, a sender that is not a Cell gives a null cell here. The
                    // resulting exception is logged.
                    CellRow _oRow = _oCell.ParentRow;
                    PRI_oGdIB.CurrentRow = _oRow;
                    PRI_oGdIB.CurrentCell = _oCell;
                    PRI_oMnuEnforceIB.Text = GetMenuText(_oRow);
                    PRI_oMnuIB.Show(PRI_oGdIB, PRI_oGdIB.PointToClient(MousePosition));
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Returns the menu text based on state of the IB.
        /// </summary>
        /// <param name="oRow">Selected row for which context menu is to generated.</param>
        /// <returns>Context menu string based on the enforcement state.</returns>
        private string GetMenuText(CellRow oRow)
        {
            try {
                // The menu text must match the branch chosen in TryIBEnforce. Only the ENABLED
                // status gives "Disable", so every other status offers "Enable".
                if ((oRow.Cells["Exposure Status"].Value as string) == ENABLED)
                    return "Disable Limits Enforcement";
                else
                    return "Enable Limits Enforcement";
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                return string.Empty;
            }
        }

        /// <summary>
        /// Called when IB risk is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuIBRiskClick(object oSender, EventArgs oArgs)
        {
            try {
                TryIBRisk();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Tries to show a risk settings window for the selected IB.
        /// It is presumed that the IB is selected and that the CurrentRow CurrentCell properties of the grid actually correspond with them.
        /// </summary>
        /// <returns>True if anything at all happens as the result of the method's execution.</returns>
        private bool TryIBRisk()
        {
            try {
                if (PRI_oGdIB.CurrentRow == null)
                    return false;

                if (PRI_oGdIB.CurrentRow.Tag == null)
                    return false;

                RiskLimitIB _oRiskLimitIB = new RiskLimitIB(PRI_oGdIB.CurrentRow.Tag as string, Attached);
                _oRiskLimitIB.Show();

                return true;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                return true;
            }
        }

        /// <summary>
        /// Called when set cash on hand is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuCashOnHandClick(object oSender, EventArgs oArgs)
        {
            try {
                TryIBCash();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Tries to show a cash set dialog for the selected IB.
        /// It is presumed that the IB is selected and that the CurrentRow CurrentCell properties of the grid actually correspond with them.
        /// </summary>
        /// <returns>True if anything at all happens as the result of the method's execution.</returns>
        private bool TryIBCash()
        {
            try {
                if (PRI_oGdIB.CurrentRow == null)
                    return false;

                if (PRI_oGdIB.CurrentRow.Tag == null)
                    return false;

                SetCashIB _oSetCashIB = new SetCashIB(PRI_oGdIB.CurrentRow.Tag as string);
                _oSetCashIB.Owner = this;
                _oSetCashIB.Show();

                return true;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                return true;
            }
        }

        /// <summary>
        /// Called when enforce limits menu is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuEnforceIBClick(object oSender, EventArgs oArgs)
        {
            try {
                TryIBEnforce();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Tries to toggle limits enforcement for the selected IB after confirmation by the user.
        /// It is presumed that the IB is selected and that the CurrentRow CurrentCell properties of the grid actually correspond with them.
        /// </summary>
        /// <returns>True if anything at all happens as the result of the method's execution.</returns>
        private bool TryIBEnforce()
        {
            try {
                CellRow _oSelectedRow;
                string _sIBId;
                if ((_oSelectedRow = PRI_oGdIB.CurrentRow as CellRow) == null)
                    return false;

                _sIBId = _oSelectedRow.Cells["IB"].Value as string;
                // Only a status that reads exactly DISABLED leads to the enable prompt. Any other
                // value, including an empty cell, is handled as a request to disable.
                if ((_oSelectedRow.Cells["Exposure Status"].Value as string) == DISABLED) {
                    if (AppMain.pMessage("ENABLE risk limit enforcement for this IB: " + _sIBId + "?\n(Products that do not have limits set cannot be traded.)", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return false;
                }
                else {
                    if (AppMain.pMessage("DISABLE risk limit enforcement for this IB: " + _sIBId + "?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return false;
                }

                // The cancel paths return false. Once the user confirms, the toggle is sent, and
                // an exception after that point still returns true.
                SilentRRStub.ToggleIBLimits(_oSelectedRow);

                return true;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                return true;
            }
        }

        /// <summary>
        /// Called when Pull All menu is invoked for an IB.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuPullAllIBClick(object oSender, EventArgs oArgs)
        {
            try {
                if (PRI_oGdIB.CurrentRow != null)
                    PullAllIB();

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when Set On Hold menu is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuOHClick(object oSender, EventArgs oArgs)
        {
            try {
                AOOH _oAOOH;
                string _sAccKey;
                if ((_sAccKey = GetAccKey()) == null)
                    return;

                _oAOOH = new AOOH(_sAccKey, Attached);
                _oAOOH.Show();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }
        /// <summary>
        /// Sets control up to display RmsActive/AlertByState data.
        /// </summary>
        private void SetRMSActive()
        {
            try {
                PRI_bRMSActive = true;
                // The filter is forced to " ALL", including its leading space, and the account
                // controls are locked while RMS-active data is shown.
                PRI_oCbAccounts.SelectedItem = " ALL";

                PRI_oChkRMSActive.Checked = true;
                PRI_oBnAccountFilter.Visible = false;
                doPopulateRMSActive();

                if (AppMain.PUB_oLoginDetails.sUserType == "1") {
                    PRI_oCbIB.Visible = false;
                    PRI_oCbIBCover.Visible = true;
                    PRI_oCbIBCover.SelectedIndex = 0;
                }

                PRI_oCbAccounts.Enabled = false;
                PRI_oBnAccountFilter.Visible = false;

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Unsets control to display RmsActive/AlertByState data.
        /// </summary>
        private void UnsetSvRMSActive()
        {
            try {
                PRI_bRMSActive = false;
                doPopulate();

                if (AppMain.PUB_oLoginDetails.sUserType == "1") {
                    PRI_oCbIB.Visible = true;
                    PRI_oCbIBCover.Visible = false;
                }

                PRI_oCbAccounts.Enabled = true;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles foldout behavior based on the state of the check box.
        /// </summary>
        private void EnDisRMSActive()
        {
            try {
                if (PRI_oChkRMSActive.Checked) {
                    if (!PRI_bRMSActive) {
                        PRI_bRMSActive = true;
                        // Entering RMS-active mode clears the account filter. Leaving it rebuilds
                        // the filter through InitiateFilter before the grid is repopulated.
                        PRI_oFilter.Clear();
                        PRI_oCbAccounts.SelectedItem = " ALL";
                        PRI_oBnAccountFilter.Visible = false;

                        doPopulateRMSActive();
                        // A user-defined title is kept. Otherwise the title is cleared so that
                        // SetWindowText can build one for the new mode.
                        if (!PRI_bTitleUserDefined)
                            PRI_sTitle = null;

                        SetWindowText();
                        // For user type "1", the IB combo is swapped with its cover combo while
                        // RMS-active mode is on, and the swap is reversed on exit.
                        if (AppMain.PUB_oLoginDetails.sUserType == "1") {
                            PRI_oCbIB.Visible = false;
                            PRI_oCbIBCover.Visible = true;
                            PRI_oCbIBCover.SelectedIndex = 0;
                        }

                        PRI_oCbAccounts.Enabled = false;
                        PRI_oBnAccountFilter.Visible = false;
                    }
                }
                else {
                    if (PRI_bRMSActive) {
                        PRI_bRMSActive = false;
                        InitiateFilter();
                        PRI_oCbAccounts.SelectedItem = " ALL";

                        PRI_oBnAccountFilter.Visible = false;
                        doPopulate();
                        if (!PRI_bTitleUserDefined)
                            PRI_sTitle = null;

                        SetWindowText();
                        if (AppMain.PUB_oLoginDetails.sUserType == "1") {
                            PRI_oCbIB.Visible = true;
                            PRI_oCbIBCover.Visible = false;
                        }

                        PRI_oCbAccounts.Enabled = true;
                    }
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the check box gets cLicked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void ChkRMSActiveClick(object oSender, EventArgs oArgs)
        {
            try {
                EnDisRMSActive();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        #region Set and Retrieve Template
        /// <summary>
        /// Initializes a new request and sets the appropriate parameters related to the FCM, IB and related account.
        /// </summary>
        /// <param name="oAcc">Account from which field values are picked.</param>
        /// <param name="oRq">Request initialized by the method.</param>
        /// <param name="sReq">Request name.</param>
        private void InitNewRequest(AccountRecord oAcc, out OmneRequestInfo oRq, string sReq)
        {
            try {
                oRq = new OmneRequestInfo();
                oRq.PUB_sRequestName = sReq;
                OmneRequestParams _oParam = new OmneRequestParams();
                _oParam.PUB_iMnmIdKey = 54013;
                _oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRq.PUB_oRequestParams.Add(_oParam);

                _oParam = new OmneRequestParams();
                _oParam.PUB_iMnmIdKey = 54014;
                _oParam.PUB_sValue = oAcc.Get(6);
                oRq.PUB_oRequestParams.Add(_oParam);

                _oParam = new OmneRequestParams();
                _oParam.PUB_iMnmIdKey = 54008;
                _oParam.PUB_sValue = oAcc.Get(24);
                oRq.PUB_oRequestParams.Add(_oParam);

                // Only account-level requests carry the 54003 parameter (field 30).
                // InitExistingRequest depends on this to tell the two request shapes apart at
                // index 3.
                if (sReq == ClientRequests.CLNT_SET_ACC_RMS_SETTING) {
                    _oParam = new OmneRequestParams();
                    _oParam.PUB_iMnmIdKey = 54003;
                    _oParam.PUB_sValue = oAcc.Get(30);
                    oRq.PUB_oRequestParams.Add(_oParam);
                }

                return;
            }
            catch (Exception _oExcep) {
                // On failure, the out parameter is set to null. Callers check for null before
                // adding the request to the list.
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                oRq = null;
            }
        }

        /// <summary>
        /// Initializes an already existing request with parameter values related to a new account.
        /// Request should be having appropriate previous parameter values for FCM, IB, Account ID etc.
        /// </summary>
        /// <param name="oAcc">Account from which field values are picked.</param>
        /// <param name="oRq">Request modified by the method.</param>
        private void InitExistingRequest(AccountRecord oAcc, ref OmneRequestInfo oRq)
        {
            try {
                // The fixed indexes rely on the parameter order written by InitNewRequest: 0 =
                // 54013 (FCM), 1 = 54014 (field 6 of the account), 2 = 54008 (field 24). Index 3
                // is 54003 only for account requests. For product requests, index 3 is the first
                // template field, so its key is checked before it is overwritten.
                OmneRequestParams _oParam = (OmneRequestParams)oRq.PUB_oRequestParams[1];
                _oParam.PUB_sValue = oAcc.Get(6);

                _oParam = (OmneRequestParams)oRq.PUB_oRequestParams[2];
                _oParam.PUB_sValue = oAcc.Get(24);

                // On a product request with no template fields, index 3 does not exist. The
                // resulting exception is logged and oRq is set to null, but only in the local copy
                // passed by ref from the caller's temp variable.
                _oParam = (OmneRequestParams)oRq.PUB_oRequestParams[3];
                if (_oParam.PUB_iMnmIdKey == 54003)
                    _oParam.PUB_sValue = oAcc.Get(30);

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                oRq = null;
            }
        }

        /// <summary>
        /// Attempts to update a particular tag on the request.
        /// Values of fields other than the name are only accepted when they are numeric.
        /// </summary>
        /// <param name="oAcc">Account from which the parameter is picked and passed to the request.</param>
        /// <param name="oRq">Request which is updated with the value on success.</param>
        /// <param name="sXmlField">XML file node name.</param>
        /// <param name="sValue">Attribute value.</param>
        private void UpdateCell(AccountRecord oAcc, ref OmneRequestInfo oRq, string sXmlField, string sValue)
        {
            try {
                if (string.IsNullOrEmpty(sXmlField))
                    return;
                if (string.IsNullOrEmpty(sValue))
                    return;

                OrderedDictionary _oNMap;
                if (oRq.PUB_sRequestName == ClientRequests.CLNT_SET_ACC_RMS_SETTING)
                    _oNMap = EditRiskParam.PRI_oNodeMapAcc;
                else
                    _oNMap = EditRiskParam.PRI_oNodeMapProd;

                // A field must appear both in the node map for this request type and in the
                // field-to-key map. Otherwise it is ignored silently.
                if (!_oNMap.Contains(sXmlField))
                    return;
                if (!EditRiskParam.PRI_oNodeMapField.ContainsKey(sXmlField))
                    return;

                OmneRequestParams _oParam;
                int _iMnmKey = (int)EditRiskParam.PRI_oNodeMapField[sXmlField];
                double _dRes;
                // Every field except Name must parse as a double. For example, "250" is accepted
                // and "abc" is dropped without any message.
                if (sXmlField != "Name" && !Double.TryParse(sValue, out _dRes))
                    return;

                // Quantity-type limits are converted through AccountsStore.GetAPIVolume for this
                // account before they are sent. Other numeric fields are sent exactly as read.
                if (sXmlField == "BuyLimit" || sXmlField == "SellLimit" || sXmlField == "MaxQty")
                    sValue = AccountsStore.GetAPIVolume(oAcc, sValue);

                // A key of -1 marks a field that passes validation but has no request parameter,
                // so nothing is added for it.
                if (_iMnmKey != -1) {
                    _oParam = new OmneRequestParams();
                    _oParam.PUB_iMnmIdKey = _iMnmKey;
                    _oParam.PUB_sValue = sValue;
                    oRq.PUB_oRequestParams.Add(_oParam);
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Forms and fires a risk setting request on the selected account.
        /// </summary>
        /// <param name="sAccKey">Account selected on which the setting are to be applied.</param>
        /// <param name="oRqs">List of requests applicable.</param>
        public void RetrieveAndApplyTemplate(string sAccKey, ref List<OmneRequestInfo> oRqs)
        {
            try {
                if (String.IsNullOrEmpty(sAccKey))
                    return;

                AccountRecord _oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out _oAcc))
                    return;

                //The retrieved list should not have to be shown or stored, it will be applied as is, for all products
                //and optionally, the account, on the account.
                if (oRqs == null)
                    oRqs = new List<OmneRequestInfo>();
                else {
                    //request list has already been set.
                    for (int i = 0; i < oRqs.Count; i++) {
                        OmneRequestInfo _oTemp = oRqs[i];
                        InitExistingRequest(_oAcc, ref _oTemp);
                        // The stored request objects are modified before they are sent. After this
                        // loop, oRqs holds the values for this account, and a later call with
                        // another account overwrites them again.
                        AppMain.PUB_oOmneConn.putINTRequest(_oTemp, SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);
                    }

                    return;
                }

                if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
                    return;

                // XmlResolver is set to null so that the template file cannot pull in external
                // entities or DTDs while it is being read.
                XmlTextReader _oReader = new XmlTextReader(EditRiskParam.PRI_oOpenFileDiag.FileName);
                _oReader.XmlResolver = null;
                _oReader.ResetState();

                string _sNode = null; //Current xml node.
                bool _bForAccount = false;
                int _iCurPos = 0;
                OmneRequestInfo _oRq = null;
                // Template parse state: an Account or Product element resets the position to 0,
                // and the first text node after that reset opens a new request. Text nodes after
                // it add fields to that request. Self-closing elements carry no text, so they only
                // advance the position.
                while (_oReader.Read()) {
                    switch (_oReader.NodeType) {
                        case XmlNodeType.Element:
                            _sNode = _oReader.Name;

                            if (_oReader.Name == "Account") {
                                _iCurPos = 0;
                                _bForAccount = true;
                            }
                            else if (_oReader.Name == "Product") {
                                _iCurPos = 0;
                                _bForAccount = false;
                            }
                            else if (_oReader.IsEmptyElement)
                                _iCurPos++;

                            break;
                        case XmlNodeType.Text:
                            // A single '&' is used here, but both operands are plain bools, so the
                            // result is the same as '&&'. The first text node under an Account
                            // element starts an account-level request. InitNewRequest adds the
                            // extra 54003 parameter only for that request type.
                            if (_iCurPos == 0 & _bForAccount) {
                                InitNewRequest(_oAcc, out _oRq, ClientRequests.CLNT_SET_ACC_RMS_SETTING);
                                if (_oRq != null)
                                    oRqs.Add(_oRq);

                                _iCurPos++;
                            }
                            else if (_iCurPos == 0) {
                                string _sSymbol = _oReader.Value;
                                if (MainFrame.IsEmpty(_sSymbol)) {
                                    _oRq = null;
                                    _iCurPos++;
                                    break;
                                }

                                InitNewRequest(_oAcc, out _oRq, ClientRequests.CLNT_SET_PDT_RMS_SETTING);
                                if (_oRq != null)
                                    oRqs.Add(_oRq);
                            }

                            // Field text is appended to whichever request is current. The same
                            // text node that opened a request is also offered to UpdateCell under
                            // the current element name. Any field that fails the map or numeric
                            // checks there is skipped.
                            if (_oRq != null)
                                UpdateCell(_oAcc, ref _oRq, _sNode, _oReader.Value);

                            // The position is incremented again here even after the opening branch
                            // has already incremented it. Only the zero versus non-zero
                            // distinction is read, so the exact count does not matter.
                            _iCurPos++;
                            break;
                    }
                }

                _oReader.Close();

                // Requests are sent only after the whole file has been parsed. If an exception is
                // thrown partway through parsing, nothing from the file is sent, but the partly
                // filled list stays in the caller's reference.
                for (int i = 0; i < oRqs.Count; i++)
                    AppMain.PUB_oOmneConn.putINTRequest(oRqs[i], SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Calculates appropriate risk algorithm based on the privilege passed on.
        /// </summary>
        /// <param name="oAlgorithm">Variable into which the privilege value will be returned.</param>
        /// <param name="oAcc">Account on which the reading is to be obtained from.</param>
        private void GetPrevilegeAlgorithm(AccountRecord oAcc, out RiskAlgorithm oAlgorithm)
        {
            try {
                // The text of account field 41 is mapped to an algorithm. Any text not listed
                // here, and any exception, falls back to MaxLoss.
                switch (oAcc.Get(41)) {
                    #region Currency
                    case "Max Loss":
                        oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                    case "Minimum Account Balance":
                        oAlgorithm = RiskAlgorithm.AccountBalance;
                        break;
                    case "Maximum Net Open Value":
                        oAlgorithm = RiskAlgorithm.NetOpenValue;
                        break;
                    case "Maximum Available Margin":
                        oAlgorithm = RiskAlgorithm.AvailableMargin;
                        break;
                    case "Allow All":
                        oAlgorithm = RiskAlgorithm.AllowAll;
                        break;
                    #endregion
                    #region None
                    case "Quantity Limits":
                        oAlgorithm = RiskAlgorithm.QuantityLimits;
                        break;
                    case "Pattern Day Trader":
                        oAlgorithm = RiskAlgorithm.PatternDayTrader;
                        break;
                    #endregion
                    #region Valuation
                    case "Margin and Quantity Limits":
                        oAlgorithm = RiskAlgorithm.MarginAndQuantityLimits;
                        break;
                    #endregion
                    default:
                        oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                }

                return;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
                oAlgorithm = RiskAlgorithm.MaxLoss;
            }
        }

        /// <summary>
        /// Called when the set risk template menu is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void MnuSetRiskTemplateClick(object oSender, EventArgs oArgs)
        {
            try {
                RetrieveTemplate();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }

            return;
        }

        /// <summary>
        /// Prompts user with the selector dialog and updates the selected products if the user so chooses.
        /// </summary>
        private void RetrieveTemplate()
        {
            try {
                //should work as is without any changes even if only a single account and multiple instruments are selected for adjustment.
                if (PRI_oGrid.SelectedRows.Count == 0)
                    return;

                EditRiskParam _oEdit;
                SortedList<string, string> _oAccts;
                string _sAccKey;
                // GetAccKey returning null means no account is selected, so nothing is opened or
                // applied.
                if ((_sAccKey = GetAccKey()) == null) //This also ensures that there is a selected account.
                    return;

                _oAccts = GetAllAccountsS(PRI_oAccounts, null, PRI_bRMSActive);
                if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK)
                    return;

                List<string> _oInvPrdts;
                // If validation fails with no invalid products listed, the whole file is rejected.
                // If it lists invalid products, the user can carry on and those products are
                // ignored.
                if (!EditRiskParam.ValidateTemplateFile(EditRiskParam.PRI_oOpenFileDiag.FileName, out _oInvPrdts)) {
                    if (_oInvPrdts.Count == 0) {
                        AppMain.pMessage("Invalid template file");
                        return;
                    }
                    else if (AppMain.pMessage("Invalid product(s) found will be ignored: \n" + string.Join(", ", _oInvPrdts.ToArray()) + "\n\nPress OK to continue", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                        return;
                }

                _oEdit = new EditRiskParam(_oAccts, null, null, false);
                // The template is applied once for each selected row, using each row's Tag as the
                // account key. A single EditRiskParam instance handles all of them, and it is
                // closed only after the loop ends.
                for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
                    _oEdit.SetRiskTemplate(PRI_oGrid.SelectedRows[i].Tag as string, EditRiskParam.PRI_oOpenFileDiag.FileName);
                _oEdit.Close();

                AppMain.pMessage("Risk template loaded", MessageBoxIcon.Information);
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }

            return;
        }

        /// <summary>
        /// Allows trapping of button clicks on summary tool bar.
        /// </summary>
        /// <param name="oSender">Tool bar sending the notification.</param>
        /// <param name="oArgs">Args describing the event.</param>
        protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try {
                string _sType = oArgs.Button.ToolTipText;

                // The toolbar button is matched by its tooltip text, so changing that text breaks
                // the routing. Every other button goes to the base handler.
                if (_sType == "Retrieve Template") {
                    RetrieveTemplate();
                    return;
                }

                base.TbButtonClick(oSender, oArgs);
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Called when the retrieve template menu is invoked.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
        {
            try {
                RetrieveTemplate();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }
        #endregion Set and Retrieve Template

        /// <summary>
        /// Requests a PL refresh for the selected account.
        /// </summary>
        /// <param name="oSender">Object which sends the notification.</param>
        /// <param name="oArgs">Args attached to the notification.</param>
        private void MnuRefreshPLClick(object oSender, EventArgs oArgs)
        {
            try {
                // GetAccKey can return null here, and RefreshPL is called with it regardless.
                SilentRRStub.RefreshPL(GetAccKey());
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Shows the alert by options.
        /// </summary>
        /// <param name="oSender">Object which sends the notification.</param>
        /// <param name="oArgs">Args attached to the notification.</param>
        private void BnAlertByClick(object oSender, EventArgs oArgs)
        {
            try {
                PRI_oMnuAlertSettings.Show(PRI_oBnAlertSettings, 0, PRI_oBnAlertSettings.Height);
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles UI for alert remove selections.
        /// </summary>
        /// <param name="oSender">Object which sends the notification.</param>
        /// <param name="oArgs">Args attached to the notification.</param>
        private void MnuAlertByClick(object oSender, EventArgs oArgs)
        {
            try {
                ToolStripMenuItem _oMenu = oSender as ToolStripMenuItem;
                if (_oMenu == PRI_oMnuAll) {
                    // The last three items are 'All', 'None' and a separator, so they are
                    // excluded. The loop's cast assumes every other item is a ToolStripMenuItem.
                    for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 3/*'All', 'None' & Separator*/; i++)
                        (PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = true;
                }
                else if (_oMenu == PRI_oMnuNone) {
                    for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 3/*'All', 'None' & Separator*/; i++)
                        (PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = false;
                }
                else
                    _oMenu.Checked = !_oMenu.Checked;

                doPopulateAlerts();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Handles alert remove selection closing.
        /// </summary>
        /// <param name="oSender">Object which sends the notification.</param>
        /// <param name="oArgs">Args attached to the notification.</param>
        private void MnuClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try {
                // Cancelling a close caused by an item click keeps the drop-down open, so several
                // alert options can be toggled in one go.
                if (oArgs.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                    oArgs.Cancel = true;
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }
        #endregion Methods

        /// <summary>
        /// Handles change notifications for the detail grid columns.
        /// Exclusive code assign detail grid columns placed here.
        /// </summary>
        /// <param name="oSender">Column sending the notification.</param>
        /// <param name="oArgs">Event args attached.</param>
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try {
                SetDetailColumnWidth();
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }
        }

        /// <summary>
        /// Syncs detail grid columns.
        /// </summary>
        private void SetDetailColumnWidth()
        {
            try {
                int _iWidth;
                // 17 pixels are taken off only the column that matches the grid's first visible
                // column, so the detail grid lines up with it. Every other column copies the
                // master column width exactly.
                int _iOffset = 17;    //magic - calculated this offset from the various calculations that are done for checking the sizes of elements around the part of the application these columns are supposed to correspond with.

                if (PRI_oGrid.DataRows.Count == 0)
                    return;

                DetailGrid _oDG;
                DataRow _oSrcRow = PRI_oGrid.DataRows[0];

                // Only the detail grid of the first data row is resized. Without rows or detail
                // grids, nothing is synced.
                if (_oSrcRow.DetailGrids.Count > 0)
                    _oDG = _oSrcRow.DetailGrids[0];
                else
                    return;

                foreach (Column _oCol in _oDG.Columns) {
                    // Each detail column must have a master column with the same FieldName.
                    // Otherwise the indexer fails and the exception is logged.
                    _iWidth = PRI_oGrid.Columns[_oCol.FieldName].Width;
                    if (_oCol.FieldName == PRI_oGrid.FirstVisibleColumn.FieldName)
                        _iWidth -= _iOffset;
                    _oCol.Width = _iWidth;
                }
            }
            catch (Exception _oExcep) {
                AppMain.PUB_oCommonFuns.addToLog(_oExcep);
            }

            return;
        }
    }
}
