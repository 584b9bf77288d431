using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    public partial class Performance : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings
    {
        public Boolean IsAccountFilterSet()
        {
            try
            {
                for (Int32 i = 0; i < PRI_oFilter.Count; i++)
                {
                    BaseFilter oFilter = (BaseFilter)PRI_oFilter[i];
                    Int32 iField = oFilter.getPosition();
                    if (iField == 24)
                    {
                        if (!PRI_bTrader || oFilter.getCompareParams().Count != 0)
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        private void ShowAccountFilter()
        {
            try
            {
                StringFilter oFilter = new StringFilter();
                if ((PRI_oAccountFilter != null) && PRI_oAccountFilter.Visible && PRI_oAccountFilter.Owner == ((Form)this))
                {
                    PRI_oAccountFilter.Select();
                    PRI_oAccountFilter.Focus();
                    return;
                }

                for (Int32 i = 0; i < PRI_oFilter.Count; i++)
                {
                    BaseFilter oBaseFilter = (BaseFilter)PRI_oFilter[i];
                    if (oBaseFilter.getPosition() == 24)
                    {
                        ArrayList compareParams = oBaseFilter.getCompareParams();
                        for (Int32 j = 0; j < compareParams.Count; j++)
                        {
                            CompareValues oValues = (CompareValues)compareParams[j];
                            String sFilterStr;
                            if (oValues.PUB_bPartialMatch)
                            {
                                sFilterStr = oValues.PUB_oValue1.ToString();
                            }
                            else
                            {
                                sFilterStr = AppMain.GenerateAccKey(PRI_sIBID, oValues.PUB_oValue1.ToString());
                            }
                            CompareValues oNewValues = new CompareValues();
                            oNewValues.PUB_bPartialMatch = oValues.PUB_bPartialMatch;
                            oNewValues.PUB_oValue1 = sFilterStr;
                            oNewValues.PUB_oValue2 = sFilterStr;
                            oFilter.Add(oNewValues);
                        }
                    }
                }
                PRI_oAccountFilter = AccountFilter.Instance(oFilter, PRI_sIBID, true);
                PRI_oAccountFilter.OnApplyFilter = new AccountFilter.ApplyFilter(ApplyAccountFilter);
                PRI_oAccountFilter.SetSelectAll(false);
                PRI_oAccountFilter.OnCancelFilter = new Action<List<ArrayList>>(OnCancelAccountFilter);
                PRI_oAccountFilter.OnAccFilterClosing = new MethodInvoker(OnAccountFilterClose);
                PRI_oAccountFilter.TopMost = this.TopMost;
                Screen oScreen = Screen.FromControl(this);
                PRI_oAccountFilter.Location = new Point(oScreen.WorkingArea.Right / 2 - PRI_oAccountFilter.Width / 2,
                                                        oScreen.WorkingArea.Bottom / 2 - PRI_oAccountFilter.Height / 2);
                PRI_oAccountFilter.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void OnAccountFilterClose()
        {
            try
            {
                if (!IsAccountFilterSet())
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    PRI_oBnAccountFilter.Visible = false;
                }
                PRI_oAccountFilter.TopMost = false;
                PRI_oAccountFilter.SetSelectAll(true);
                PRI_oAccountFilter = null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnAccountFilterClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                ShowAccountFilter();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        public void ApplyAccountFilter(List<String> oAccList, String sKw)
        {
            try
            {
                StringFilter oFilter = new StringFilter();
                if (PRI_oAccountFilter != null && (PRI_oAccountFilter.PRI_oOrgFilters == null))
                {
                    PRI_oAccountFilter.SetOrgFilters(new ArrayList[] { PRI_oFilter, PRI_oFilterKw});
                }
                for (Int32 i = 0; i < PRI_oFilter.Count; i++)
                    if (((BaseFilter)PRI_oFilter[i]).getPosition() == 24)
                    {
                        PRI_oFilter.RemoveAt(i);
                        i--;
                    }
                oFilter.setPosition(24);
                for (Int32 i = 0; i < oAccList.Count; i++)
                {
                    var oValues = new CompareValues();
                    String sKey = AppMain.GetAccountId(oAccList[i]);
                    oValues.PUB_oValue1 = sKey;
                    oValues.PUB_oValue2 = sKey;
                    oFilter.Add(oValues);
                }
                if (sKw != null)
                {
                    CompareValues oValues = new CompareValues();
                    oValues.PUB_oValue1 = sKw;
                    oValues.PUB_oValue2 = sKw;
                    oValues.PUB_bPartialMatch = true;
                    oValues.PUB_bIgnore = true;
                    oFilter.Add(oValues);
                }
                PRI_oFilter.Add(oFilter);
                ActualOrders.SetKwFilter(sKw, ref PRI_oFilterKw);
                doPopulate();
                GetData();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        public void OnCancelAccountFilter(List<ArrayList> oFilters)
        {
            try
            {
                if (oFilters == null || oFilters.Count != 2)
                    return;

                PRI_oFilter    = oFilters[0];
                PRI_oFilterKw  = oFilters[1];
                doPopulate();
                GetData();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuEditCashOnHandClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                HandleCash();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void HandleCash()
        {
            try
            {
                String sKey = GetAccKey();
                if (sKey == null) return;

                SetCash oCash = new SetCash(GetIBId(sKey), sKey);
                oCash.Owner = this;
                oCash.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }
                else if (oKeyData == (Keys.P | Keys.Control))
                {
                    HandlePositions();
                    return true;
                }
                else if (oKeyData == (Keys.E | Keys.Control))
                {
                    if (PRI_oGrid.Focused)
                        HandleEditRiskParam();
                    else if (PRI_oGdIB.Focused)
                        return TryIBRisk();
                    return true;
                }
                else if (oKeyData == (Keys.H | Keys.Control))
                {
                    if (PRI_oGrid.Focused)
                    {
                        HandleCash();
                        return true;
                    }
                    else if (PRI_oGdIB.Focused)
                        return TryIBCash();
                }
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    HandleOB();
                    return true;
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    HandleAO();
                    return true;
                }
                else if (oKeyData == (Keys.I | Keys.Control))
                {
                    HandleIBDash();
                    return true;
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private String GetAccKey_old()
        {
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGrid.CurrentRow as Xceed.Grid.DataRow;
                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return null;
                }
                var sTag = oRow.Tag as String;
                if (sTag == null)
                    return null;

                if (!PRI_oTagList.ContainsKey(sTag))
                {
                    PositionRecord oPos;
                    if (AppMain.PUB_oPositionStore.Contains(sTag, out oPos))
                    {
                        return oPos.Get(36);
                    }
                    else return null;
                }

                return sTag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        private String GetAccKey(Boolean bSilent = false)
        {
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGrid.CurrentRow as Xceed.Grid.DataRow;
                if (oRow == null)
                {
                    if(!bSilent) AppMain.pMessage("Select an account");
                    return null;
                }
                var sTag = oRow.Tag as  String;
                if (sTag == null)
                {
                    SymPRF oTag = oRow.Tag as SymPRF;
                    if (oTag != null)
                        return oTag.sAccKey;
                }
                return sTag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        private String GetAccKey_old(out PositionRecord oPos)
        {
            oPos = null;
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGrid.CurrentRow as Xceed.Grid.DataRow;
                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return null;
                }
                var sTag = oRow.Tag as String;
                if (sTag == null)
                    return null;

                if (!PRI_oTagList.ContainsKey(sTag))
                {
                    
                    if (AppMain.PUB_oPositionStore.Contains(sTag, out oPos))
                    {
                        return oPos.Get(36);
                    }
                    else return null;
                }

                return sTag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        private String GetAccKey(out SymPRF oSymPRF)
        {
            oSymPRF = null;
            try
            {
                Xceed.Grid.DataRow oRow = PRI_oGrid.CurrentRow as Xceed.Grid.DataRow;
                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return null;
                }
                var sTag = oRow.Tag as String;
                if (sTag == null)
                {
                    if ((oSymPRF = oRow.Tag as SymPRF) != null)
                        return oSymPRF.sAccKey;
                }
                return sTag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        private Boolean TryRowContextMenu()
        {
            try
            {
                if (!PRI_oGrid.Focused)
                    return false;
                var oRow = PRI_oGrid.CurrentRow;
                if (oRow == null)
                    return false;
                var oCell = PRI_oGrid.CurrentCell;
                if (oCell == null)
                    return false;
                PRI_oGrid.SelectedRows.Clear();
                PRI_oGrid.SelectedRows.Add(oRow);
                PRI_oGrid.CurrentRow = oRow;
                PRI_oMnuAccProps.Show(PRI_oGrid, new System.Drawing.Point(oCell.Bounds.X, oCell.Bounds.Y));
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void RdThresholdCheckedChanged(Object oSender, EventArgs oArgs)
        {

        }

        private void ResetAllTextBoxes()
        {
            try
            {
                PRI_iRed = 0;
                PRI_iYellow = 0;
                PRI_iGray = 0;
                PRI_iGreen = 0;
                ResetTextBox(PRI_oTxtRed);
                ResetTextBox(PRI_oTxtYellow);
                ResetTextBox(PRI_oTxtGreen);
                ResetTextBox(PRI_oTxtGrey);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void ResetTextBox(TextBox oText)
        {
            try
            {
                Hashtable oAccounts = oText.Tag as Hashtable;
                if (oAccounts != null)
                {
                    oAccounts.Clear();
                    oText.Text = oAccounts.Count.ToString();
                    if (oAccounts.Count == 0)
                        oText.BackColor = SystemColors.Control;
                }
                else
                {
                    oText.Text = 0.ToString();
                    oText.BackColor = SystemColors.Control;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuOpenOBClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                HandleOB();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void HandleOB()
        {
            try
            {
                SymPRF oSymPRF;
                String sKey = GetAccKey(out oSymPRF);
                if (sKey == null) return;

                NewNewOrderBook oOrderBook;
                if (oSymPRF != null)
                {
                    oOrderBook = new NewNewOrderBook(oSymPRF.sSymbol, oSymPRF.sToken, null, oSymPRF.sExchange, sKey, Attached);
                }
                else
                {
                    oOrderBook = new NewNewOrderBook(null, null, null, null, sKey, Attached);
                }
                oOrderBook.ShowContained();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuOpenOpBClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                String sKey = GetAccKey();
                if (sKey == null) return;

                OptionsBoard oOB = new OptionsBoard(sKey, Attached);
                oOB.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuViewAOClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                HandleAO();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuViewIBDashClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                HandleIBDash();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void HandleIBDash()
        {
            try
            {
                String sKey = GetAccKey();
                if (sKey == null) return;
                IBDash oIBD = new IBDash(MainFrame.getAccountField(sKey, 6), Attached);
                oIBD.SetAccountSelection(sKey);
                oIBD.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void HandleAO()
        {
            try
            {
                String sKey = GetAccKey();
                if (sKey == null) return;
                ActualOrders oAO = new ActualOrders(sKey, Attached);
                oAO.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }




        private void ChkHideInactiveCheckedChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                doPopulateAlerts();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void CbAlertByCommitted(Object oSender, EventArgs oArgs)
        {
            try
            {
                if (GetAlgorithm() != (RiskAlgorithm)PRI_oRiskAlgorithm)
                {
                    UpdateSettings2();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BestEffortScroll()
        {
            try
            {
                if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos && PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuEqOptClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                EquityOptions oEqOpt;
                SymPRF oSymPRF;
                String sKey = GetAccKey(out oSymPRF);
                if (sKey == null) return;
                if (oSymPRF != null)
                {
                    oEqOpt = new EquityOptions(oSymPRF.sSymbol + "." + oSymPRF.sExchange, sKey, Attached);
                }
                else
                {
                    oEqOpt = new EquityOptions(sKey, Attached);
                }
                oEqOpt.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuPlaceOrderClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                HandlePlaceOrder();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void HandlePlaceOrder()
        {
            try
            {
                EZPlaceOrder oOrder = new EZPlaceOrder();
                oOrder.CloseAfter = true;
                oOrder.ManualPrice = false;
                SymPRF oSymPRF;
                String sKey = GetAccKey(out oSymPRF);
                if (sKey != null)
                {
                    if (oSymPRF != null)
                    {
                        oOrder.Initialize(sKey, String.Empty, oSymPRF.sToken, decimal.Zero, decimal.MinusOne, decimal.MinusOne,
                                          false, String.Empty, String.Empty, String.Empty, String.Empty,
                                           true, false, false, null, null, null, null, null, null, null, this.GetWindowName(), this.TopMost);
                    }

                    oOrder.SetOneAccountOnly(sKey, AppMain.GetFormattedAccountId(sKey), false);

                }
                oOrder.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuStratClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                String sKey = GetAccKey();
                if (sKey == null) return;
                var oStrat = new StrategyBoard(sKey, Attached);
                oStrat.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void MnuEqStratClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                EquityStrategies oEqStrat;

                String sKey = GetAccKey();
                if (sKey == null) return;
                oEqStrat = new EquityStrategies(sKey, Attached);
                oEqStrat.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private String GetDisplayLimitsFlag(String sFlag)
        {
            try
            {
                switch (sFlag)
                {
                    case "enabled":
                        return ENABLED;
                    case "disabled":
                        return DISABLED;
                    default:
                        return sFlag;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return sFlag;
            }
        }

        private void PullAllIB()
        {
            try
            {
                if (MainFrame.IsEmpty(PRI_sIBID))
                    return;
                if (AppMain.pMessage("PULL all working orders for IB: " + PRI_sIBID + "? ", MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    CommonRRStub.PullAllOrdersIB(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID, GetWindowName());
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnPullIBClick(Object oSender, EventArgs oArgs)
        {
        }
 
        private void oCellIB_MouseDown(Object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell;
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    oCell = oSender as Cell;
                }
                else if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    oCell = oSender as Cell;
                    Xceed.Grid.CellRow oRow = oCell.ParentRow as Xceed.Grid.CellRow;
                    PRI_oGdIB.CurrentRow = oRow;
                    PRI_oGdIB.CurrentCell = oCell;
                    PRI_oMnuEnforceIB.Text = GetMenuText(oRow);
                    PRI_oMnuIB.Show(PRI_oGdIB, PRI_oGdIB.PointToClient(Control.MousePosition));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private String GetMenuText(Xceed.Grid.CellRow oRow)
        {
            try
            {
                if ((oRow.Cells["Exposure Status"].Value as String) == ENABLED)
                    return "Disable Limits Enforcement";
                else
                    return "Enable Limits Enforcement";

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        private void MnuIBRiskClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBRisk();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryIBRisk()
        {
            try
            {
                if (PRI_oGdIB.CurrentRow == null)
                    return false;

                if (PRI_oGdIB.CurrentRow.Tag == null)
                    return false;

                var oSRFrm = new RiskLimitIB(PRI_oGdIB.CurrentRow.Tag as String, Attached);
                oSRFrm.Show();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuCashOnHandClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBCash();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryIBCash()
        {
            try
            {
                if (PRI_oGdIB.CurrentRow == null)
                    return false;

                if (PRI_oGdIB.CurrentRow.Tag == null)
                    return false;

                SetCashIB oCash = new SetCashIB(PRI_oGdIB.CurrentRow.Tag as String);
                oCash.Owner = this;
                oCash.Show();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuEnforceIBClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBEnforce();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryIBEnforce()
        {
            try
            {
                Xceed.Grid.CellRow oRow = PRI_oGdIB.CurrentRow as Xceed.Grid.CellRow;
                if (oRow == null)
                    return false;
                String sIB = oRow.Cells["IB"].Value as String;
                if ((oRow.Cells["Exposure Status"].Value as String) == DISABLED)
                {
                    if (AppMain.pMessage("ENABLE risk limit enforcement for this IB: " + sIB + "?\n(Products that do not have limits set cannot be traded.)", MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return false;
                }
                else
                {
                    if (AppMain.pMessage("DISABLE risk limit enforcement for this IB: " + sIB + "?", MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return false;
                }
                SilentRRStub.ToggleIBLimits(oRow);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuPullAllIBClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGdIB.CurrentRow != null)
                    PullAllIB();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuOHClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                AOOH oAOOH;
                String sKey = GetAccKey();
                if (sKey == null) return;
                oAOOH = new AOOH(sKey, Attached);
                oAOOH.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetRMSActive()
        {
            try
            { 
                PRI_bRMSActive = true;

                PRI_oCbAccounts.SelectedItem = " ALL";
                PRI_oChkRMSActive.Checked = true;
                PRI_oBnAccountFilter.Visible = false;
                doPopulateRMSActive();

                if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                {
                    PRI_oCbIB.Visible = false;
                    PRI_oCbIBCover.Visible = true;
                    PRI_oCbIBCover.SelectedIndex = 0;
                }

                PRI_oCbAccounts.Enabled = false;
                PRI_oBnAccountFilter.Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UnsetSvRMSActive()
        {
            try
            {
                PRI_bRMSActive = false;
                doPopulate();

                if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                {
                    PRI_oCbIB.Visible = true;
                    PRI_oCbIBCover.Visible = false;
                }
                
                PRI_oCbAccounts.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void EnDisRMSActive()
        {
            try
            {

                if (PRI_oChkRMSActive.Checked)
                {

                    if (!PRI_bRMSActive)
                    {
                        PRI_bRMSActive = true;
                        PRI_oFilter.Clear();

                        PRI_oCbAccounts.SelectedItem = " ALL";
                        PRI_oBnAccountFilter.Visible = false;
                        doPopulateRMSActive();
                        if (!PRI_bTitleUserDefined)
                            PRI_sTitle = null;
                        SetWindowText();
                        if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                        {
                            PRI_oCbIB.Visible = false;
                            PRI_oCbIBCover.Visible = true;
                            PRI_oCbIBCover.SelectedIndex = 0;
                        }
                        PRI_oCbAccounts.Enabled = false;
                        PRI_oBnAccountFilter.Visible = false;
                    }
                }
                else
                {
                    if (PRI_bRMSActive)
                    {
                        PRI_bRMSActive = false;
                        InitiateFilter();
                        PRI_oCbAccounts.SelectedItem = " ALL";
                        PRI_oBnAccountFilter.Visible = false;
                        doPopulate();
                        if (!PRI_bTitleUserDefined)
                            PRI_sTitle = null;
                        SetWindowText();
                        if (AppMain.PUB_oLoginDetails.sUserType == 1.ToString())
                        {
                            PRI_oCbIB.Visible = true;
                            PRI_oCbIBCover.Visible = false;
                        }
                        PRI_oCbAccounts.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void ChkRMSActiveClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisRMSActive();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void InitNewRequest(AccountRecord oAcc, out OmneRequestInfo oRq, String sReq)
        {
            try
            {
                oRq = new OmneRequestInfo();
                oRq.PUB_sRequestName = sReq;
                var oRqPr = new OmneRequestParams();
                oRqPr.PUB_iMnmIdKey = 54013;
                oRqPr.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRq.PUB_oRequestParams.Add(oRqPr);
                oRqPr = new OmneRequestParams();
                oRqPr.PUB_iMnmIdKey = 54014;
                oRqPr.PUB_sValue = oAcc.Get(6);
                oRq.PUB_oRequestParams.Add(oRqPr);
                oRqPr = new OmneRequestParams();
                oRqPr.PUB_iMnmIdKey = 54008;
                oRqPr.PUB_sValue = oAcc.Get(24);
                oRq.PUB_oRequestParams.Add(oRqPr);
                if (sReq == ClientRequests.CLNT_SET_ACC_RMS_SETTING)
                {
                    oRqPr = new OmneRequestParams();
                    oRqPr.PUB_iMnmIdKey = 54003;
                    oRqPr.PUB_sValue = oAcc.Get(30);
                    oRq.PUB_oRequestParams.Add(oRqPr);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                oRq = null;
            }
        }

        private void InitExistingRequest(AccountRecord oAcc, ref OmneRequestInfo oRq)
        {
            try
            {
                OmneRequestParams oRqPr = (OmneRequestParams)oRq.PUB_oRequestParams[1];
                oRqPr.PUB_sValue = oAcc.Get(6);
                oRqPr = (OmneRequestParams)oRq.PUB_oRequestParams[2];
                oRqPr.PUB_sValue = oAcc.Get(24);
                if (oRq.PUB_oRequestParams.Count > 3 && (oRqPr = (OmneRequestParams)oRq.PUB_oRequestParams[3]).PUB_iMnmIdKey == 54003)
                {
                    oRqPr.PUB_sValue = oAcc.Get(30);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                oRq = null;
            }
        }

    }
}
