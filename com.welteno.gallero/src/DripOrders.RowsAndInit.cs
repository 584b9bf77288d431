namespace com.welteno.gallero {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Xceed.Grid;
    using System.Collections.Generic;
    using Xceed.Grid.Editors;
#if PRODUCT_WELTENO
    using ElneVo;
#else
#endif

    /// <summary>
    /// Summary description for DripOrders.
    /// </summary>
    public partial class DripOrders : SavableForm, ISavable, IUpdateSettings {

#region APPLICATION_SPECIFIC


        string StatusAPI(string sStatus) {
            try {
                switch (sStatus) {
                    case "enabled":
                        return "Enabled";
                    case "disabled":
                        return "Disabled";
                    default:
                        return sStatus;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sStatus;
            }
        }
        private void UpdateStatus(CellRow oRow, DripOrder oDrip) {
            try {
                oRow.Cells["Status"].Tag
                    = oRow.Cells["Status"].Value
                      = StatusAPI(oDrip[DripDataPos.Status]);
                oRow.Cells["Remarks"].Value
                    = StatusAPI(oDrip[DripDataPos.Remarks]);
                if (oDrip[DripDataPos.Status] == "enabled") {
                    oRow.Cells["Status"].ForeColor
                        = System.Drawing.Color.Lime;
                } else {
                    oRow.Cells["Status"].ForeColor
                        = System.Drawing.Color.Red;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateRow(CellRow oRow, DripOrder oDrip, bool bUpdateOrder = true) {
            try {
                oRow.Cells["Drip Id"].Value
                    = oDrip[DripDataPos.DripId];
                oRow.Cells["Interval"].Tag
                    = oRow.Cells["Interval"].Value
                    = oDrip[DripDataPos.Interval];
                UpdateStatus(oRow, oDrip);
                oRow.Cells["Remarks"].Value = oDrip[DripDataPos.Remarks];

                oRow.Cells["Start Time"].Tag
                    = oRow.Cells["Start Time"].Value =
                    GetTimeFromSecondsFromMidnightUTC(oDrip[DripDataPos.StartSSM]);
                string sEtime = oDrip[DripDataPos.EndSSM];
                oRow.Cells["End Time"].Tag
                    = oRow.Cells["End Time"].Value
                    = GetTimeFromSecondsFromMidnightUTC(sEtime);
                string sEndAt = oDrip[DripDataPos.TotalQty];
                oRow.Cells["End At Qty"].Tag
                    = oRow.Cells["End At Qty"].Value = sEndAt;
                sEndAt = oDrip[DripDataPos.NumOrders];
                oRow.Cells["End At Order"].Tag
                    = oRow.Cells["End At Order"].Value = sEndAt;

                oRow.Cells["Price Field"].Tag
                    = oRow.Cells["Price Field"].Value =
                    EZPlaceOrder.GetFieldDisplay(oDrip[DripDataPos.LimitField]);
                oRow.Cells["Price Ticks"].Tag
                    = oRow.Cells["Price Ticks"].Value =
                    oDrip[DripDataPos.LimitTicks];

                if (bUpdateOrder) {

                    if (oDrip.PUB_oOrder.Get(19) == "B")
                        oRow.Cells["Buy/Sell"].ForeColor
                            = AppMain.PUB_oGlobalOptions.BuyColor;
                    else
                        oRow.Cells["Buy/Sell"].ForeColor
                            = AppMain.PUB_oGlobalOptions.SellColor;

                    if ((oDrip.PUB_oOrder.Get(30) == "M")) {
                        oRow.Cells["Price Field"].ReadOnly = true;
                        oRow.Cells["Price Ticks"].ReadOnly = true;
                    }

                    int iIndex;
                    Cell oCell;
                    for (int iCount = 0; iCount < oRow.Cells.Count; iCount++) {
                        iIndex = (int)PRI_oGrid.Columns[iCount].Tag;
                        if (iIndex != -1) {
                            oCell = oRow.Cells[iCount];

                            oCell.Value = GetColumnData(
                                    oDrip.PUB_oOrder, oCell.FieldName,
                                    oDrip.PUB_oOrder.Get(40),
                                    iIndex
                                );
                        }
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private string GetColumnData(
            OrderRecord oOrder, string sFieldName, string sToken, int iPosition
        ) {
            try {
                string sTemp = string.Empty;
                string sValue = string.Empty;
                if (iPosition == -1) {
                    switch (sFieldName) {
                        default:
                            sTemp = string.Empty;
                            break;
                    }
                    if (sTemp.Length > 0) {
                        sValue = sTemp;
                    }
                } else {
                    sTemp = oOrder.Get(iPosition);
                    if (sTemp.Length > 0) {
                        switch (iPosition) {
                            case 109:
                                sValue = EZPlaceOrder.GetDisplayTradingVenue(
                                    oOrder.Get(7),
                                    oOrder.Get(35), sTemp);
                                break;
                            case 25:
                                string sOrderStatus = oOrder.Get(27);
                                if (sOrderStatus == "open pending") {
                                    sTemp = oOrder.Get(58);
                                }
                                if (sTemp.Length == 0) {
                                    break;
                                }
                                sValue = MarketDataStore.GetDisplayVolume(sToken, sTemp);
                                break;
                            case 51:
                            case 56:

                                sValue = MarketDataStore.GetDisplayVolume(sToken, sTemp);
                                break;
                            default:
                                sValue = sTemp;
                                break;
                        }
                    }
                }

                return sValue;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        private void MarkInactiveRow(DataRow oRow) {
            try {
                oRow.BackColor = AppMain.PUB_oGlobalOptions.NotBorrowableColor;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region PRIVATE_EVENT_METHODS

        private void BnCloseClick(object oSender, EventArgs oArgs) {
            try {
                this.Close();
            } catch (Exception oException) {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void UpgradeColumns() {
            try {
                ColumnEx oColEx;

                int iPosEnd;
                if (PRI_oGrid.Columns.IndexOf("End At Qty")
                    == -1) {
                    iPosEnd = PRI_oGrid.Columns.IndexOf("End Time");
                    oColEx = new ColumnEx("End At Qty");
                    oColEx.VerticalAlignment = VerticalAlignment.Top;
                    oColEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColEx.Width = 60;
                    oColEx.DataComparer = new CompareDecimalPNL();
                    oColEx.Tag = -1;
                    PRI_oGrid.Columns.Insert(iPosEnd + 1, oColEx);
                    oColEx.VisibleIndex = iPosEnd + 1;

                    oColEx = new ColumnEx("End At Order");
                    oColEx.VerticalAlignment = VerticalAlignment.Top;
                    oColEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColEx.Width = 60;
                    oColEx.DataComparer = new CompareDecimalPNL();
                    oColEx.Tag = -1;
                    PRI_oGrid.Columns.Insert(iPosEnd + 1, oColEx);
                    oColEx.VisibleIndex = iPosEnd + 1;
                }

                if (PRI_oGrid.Columns.IndexOf("Cancel After")
                    == -1) {
                    iPosEnd = PRI_oGrid.Columns.IndexOf("Price Ticks");
                    oColEx = new ColumnEx("Cancel After");
                    oColEx.VerticalAlignment = VerticalAlignment.Top;
                    oColEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColEx.Width = 80;
                    oColEx.Tag = 113;
                    oColEx.DataComparer = new CompareDecimalPNL();
                    oColEx.Visible = false;
                    oColEx.DefaultVisibility = false;
                    PRI_oGrid.Columns.Insert(iPosEnd + 1, oColEx);
                    oColEx.VisibleIndex = iPosEnd + 1;
                }
                if (PRI_oGrid.Columns.IndexOf("Market After")
                    == -1) {
                    iPosEnd = PRI_oGrid.Columns.IndexOf("Price Ticks");
                    oColEx = new ColumnEx("Market After");
                    oColEx.VerticalAlignment = VerticalAlignment.Top;
                    oColEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColEx.Width = 80;
                    oColEx.Tag = 170;
                    oColEx.DataComparer = new CompareDecimalPNL();
                    oColEx.Visible = false;
                    oColEx.DefaultVisibility = false;
                    PRI_oGrid.Columns.Insert(iPosEnd + 2, oColEx);
                    oColEx.VisibleIndex = iPosEnd + 2;
                }
            } catch (Exception oException) {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #endregion
        #region INITIALIZE

        private void InitEvents() {
            try {
                UpgradeColumns();
                PRI_oSymFinder = new SymbolFinder(true);
                PRI_oSymFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);

                MainFrame.OnBracketAdded += new MainFrame.BracketHandler(OnBracketAdded);
                MainFrame.OnBracketRemoved += new MainFrame.BracketHandler(OnBracketRemoved);

                PRI_oTxtSymbol.AllowDrop = true;
                PRI_oTxtSymbol.DragOver += new DragEventHandler(TxtSym_DragOver);
                PRI_oTxtSymbol.DragDrop += new DragEventHandler(TxtSym_DragDrop);
                PRI_oTxtSymbol.MouseDown += new MouseEventHandler(TxtSym_MouseDown);
                PRI_oTxtSymbol.MouseUp += new MouseEventHandler(TxtSym_MouseUp);
                PRI_oTxtSymbol.MouseMove += new MouseEventHandler(TxtSym_MouseMove);
                PRI_oTxtSymbol.KeyDown += new KeyEventHandler(TxtSymbolKeyDown);

                PRI_oTxtSymbol.Validated += new EventHandler(TxtSym_Validated);
                PRI_oTxtSymbol.Leave +=
                    new EventHandler(PRI_oTxtSymbol_Leave);

                PRI_oCbAccounts.GotFocus += new EventHandler(CbAccounts_GotFocus);

                PRI_oDridFields.Add("Interval", null);
                PRI_oDridFields.Add("Start Time", null);
                PRI_oDridFields.Add("End Time", null);
                PRI_oDridFields.Add("End At Qty", null);
                PRI_oDridFields.Add("End At Order", null);
                PRI_oDridFields.Add("Price Field", null);
                PRI_oDridFields.Add("Price Ticks", null);

                InitCommonGrid(PRI_oGrid);

                ColumnManagerRow oColMgr = PRI_oGrid.FixedHeaderRows[0]
                    as ColumnManagerRow;
                foreach (ColumnManagerCell oCell in oColMgr.Cells) {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }

                if ((int)PRI_oGrid.Columns["IB Id"].Tag
                    != 12) {
                    PRI_oGrid.Columns["IB Id"].Tag = 12;
                }
                if ((int)PRI_oGrid.Columns["User Id"].Tag
                    != 45) {
                    PRI_oGrid.Columns["User Id"].Tag = 45;
                }

                MainFrame.ChangeColumnName(PRI_oGrid, "Interval", "Interval (Sec)");
                MainFrame.ChangeColumnName(PRI_oGrid, "Cancel After", "Cancel After (Sec)");
                MainFrame.ChangeColumnName(PRI_oGrid, "End At Qty", "Max Qty");
                MainFrame.ChangeColumnName(PRI_oGrid, "End At Order", "End After Order");

                PRI_oGrid.MouseMove +=
                    new MouseEventHandler(oGrid_MouseMove);
                InitCommonEvents(PRI_oGrid.DataRowTemplate);

                PRI_oGrid.Init();

                PRI_oPnlGrid.Controls.Add(PRI_oGrid);

                AddToGrids(PRI_oGrid);
                PRI_iRightWidth = Width - PRI_oPnlDpDiv.Left;
                PRI_oTxtSymbol.Tag = null;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbAccounts_GotFocus(object oSender, EventArgs oArgs) {
            try {
                if ((PRI_oTxtSymbol.Tag as string) != PRI_oTxtSymbol.Text) {
                    ProcessToken(PRI_oTxtSymbol.Text, false);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PRI_oTxtSymbol_Leave(object oSender, EventArgs oArgs) {
        }

        private void InitCommonEvents(CellRow oRow) {
            try {
                oRow.CanBeSelected = false;
                oRow.MinHeight = 21;
                oRow.VerticalAlignment = VerticalAlignment.Top;
                ((VisualGridElement)oRow.Cells[0]).Paint
                    += new GridPaintEventHandler(oCellZero_Paint);

                foreach (Cell oCell in oRow.Cells) {
                    oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                    oCell.KeyDown += new KeyEventHandler(oCell_KeyDown);
                }

                oRow.Cells["Status"].MouseUp
                    += new MouseEventHandler(oStatus_MouseUp);

                EnableCellForModification(oRow, "Interval",
                    PRI_oNmGdInterval);
                EnableCellForModification(oRow, "Start Time",
                    PRI_oDtpGdStartTime);
                EnableCellForModification(oRow, "End Time",
                    PRI_oDtpGdEndTime);
                EnableCellForModification(oRow, "End At Qty",
                    PRI_oNmGdTotalQty);
                EnableCellForModification(oRow, "End At Order",
                    PRI_oNmGdTotalOrd);
                EnableCellForModification(oRow, "Price Field",
                    PRI_oCbDpPriceField2);
                EnableCellForModification(oRow, "Price Ticks",
                    PRI_oNmDpTicks2);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oStatus_MouseUp(object oSender, MouseEventArgs oArgs) {
            try {
                if (oArgs.Button == System.Windows.Forms.MouseButtons.Left &&
                        oArgs.Clicks == 1) {
                    TryEnDisRow();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void EnableCellForModification(CellRow oRow, string sFieldName,
            Control oCellEditor) {
            try {
                Cell oCell = oRow.Cells[sFieldName];
                if (sFieldName == "End At Order"
                    || sFieldName == "End At Qty") {
                    oCell.EnteringEdit += new EnteringEditEventHandler(
                        oCell_EnteringEdit);
                }
                oCell.ParentColumn.ReadOnly = false;
                oCell.ParentColumn.CellEditor =
                    new CustomEditor(oCellEditor, "Text", true);
                oCell.LeavingEdit += new LeavingEditEventHandler(oCell_LeavingEdit);
                oCell.EditLeft += new EditLeftEventHandler(oCell_EditLeft);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs) {
            try {
                if (PRI_oModList.Count > 0) {
                    ModifyDripOrders();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;

                if (((string)oCell.Value) != (string)oArgs.NewValue) {
                    MarkRowForModification(oCell);
                }
                if (oCell.FieldName != "End At Order"
                    && oCell.FieldName != "End At Qty") {
                    return;
                }
                Numeric oNmCellCtrl = oArgs.CellEditor.Control as Numeric;
                if (oNmCellCtrl == null) {
                    return;
                }
                bool bIsEmpty = false;
                if (oNmCellCtrl.IsEmpty()) {
                    bIsEmpty = true;
                }
                string sNewVal;
                if (!bIsEmpty) {
                    sNewVal = oNmCellCtrl.Nm.Text;
                } else {
                    sNewVal = string.Empty;
                }
                if (sNewVal.IndexOf('-') != -1) {
                    oArgs.NewValue = sNewVal.Replace("-", "");
                } else {
                    oArgs.NewValue = sNewVal;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;
                Numeric oNmCellCtrl = oArgs.CellEditor.Control as Numeric;
                if (oNmCellCtrl == null) {
                    return;
                }
                if (string.IsNullOrEmpty(oCell.Value as string)) {
                    oNmCellCtrl.Nm.Text = string.Empty;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ApplyEvents(DataRow oRow) {
            try {
                foreach (Cell oCell in oRow.Cells) {
                    switch (oCell.FieldName) {
                        case "Symbol":
                        case "Description":
                            oCell.ReadOnly = true;
                            break;
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #region Common

        protected override void CommonInit() {
            try {
                InitEvents();
                InitToolTip(PRI_oTool);
                base.CommonInit();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #endregion

        private void FrmLoad(object oSender, EventArgs oArgs) {
            try {
                CommonInit();

                Populate();

                DripOrder.OnDripAdded
                    += new DripOrder.DripHandler(OnDripAdded);
                DripOrder.OnDripRemoved
                    += new DripOrder.DripHandler(OnDripRemoved);
                DripOrder.OnDripModified
                    += new DripOrder.DripHandler(OnDripModified);
                DripOrder.OnDripStatusChanged
                    += new DripOrder.DripHandler(OnDripStatusChanged);

                PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
                PRI_oTxtSymbol.AutoCompleteCustomSource =
                    MarketDataStore.GetSuggestions();

                if (PRI_sSvExchange != null && PRI_sSvSymbol != null) {
                    ProcessToken(PRI_sSvSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sSvExchange, true);
                    this.ActiveControl = null;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateLimitFields() {
            try {
                PRI_oCbDpPriceField.Items.Clear();
                PRI_oCbDpPriceField.Items.Add("Bid Price");
                PRI_oCbDpPriceField.Items.Add("Offer Price");
                PRI_oCbDpPriceField.Items.Add("Last Price");

                PRI_oCbDpPriceField2.Items.Clear();
                PRI_oCbDpPriceField2.Items.Add("Bid Price");
                PRI_oCbDpPriceField2.Items.Add("Offer Price");
                PRI_oCbDpPriceField2.Items.Add("Last Price");
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void PopulateTxnType() {
            try {
                PRI_oCbTxnType.Items.Clear();
                PRI_oCbTxnType.Items.Add("Buy");
                PRI_oCbTxnType.Items.Add("Sell");
                PRI_oCbTxnType.SelectedItem = "Buy";
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void PopulateOrderType() {
            try {
                PRI_oCbOrderType.Items.Clear();
                PRI_oCbOrderType.Items.Add("Limit");
                PRI_oCbOrderType.Items.Add("Market");
                PRI_oCbOrderType.SelectedItem = "Market";
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateNms() {
            try {
                PRI_oNmDpTicks.Nm.Minimum = -9999;
                PRI_oNmDpTicks.Nm.Maximum = 9999;
                PRI_oNmDpTicks2.Nm.Minimum = -9999;
                PRI_oNmDpTicks2.Nm.Maximum = 9999;

                PRI_oNmDpInterval.Nm.Minimum = .25M;
                PRI_oNmGdInterval.Nm.Minimum = .25M;

                PRI_oNmDpInterval.Nm.Increment = .25M;
                PRI_oNmGdInterval.Nm.Increment = .25M;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateDtps() {
            try {
                InitDtp(PRI_oDtpDpFrom, 0);
                InitDtp(PRI_oDtpDpTo, 1);
                InitDtp(PRI_oDtpGdStartTime, 0);
                InitDtp(PRI_oDtpGdEndTime, 1);


            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitDtp(TimeControl oDtp, int iAddHours = 0) {
            try {
                oDtp.Dtp.Format = DateTimePickerFormat.Custom;
                oDtp.Dtp.CustomFormat = "HH:mm:ss";
                oDtp.Dtp.ValueChanged += new EventHandler(DtpFrom_ValueChanged);
                oDtp.MouseWheel += new MouseEventHandler(DtMouseWheel);

                if (iAddHours > 0)
                    oDtp.Dtp.Value = DateTime.Now.AddHours(iAddHours);
                else
                    oDtp.Dtp.Value = DateTime.Now;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void DtMouseWheel(object oSender, MouseEventArgs oArgs) {
            try {
                ((TimeControl)oSender).Dtp.Focus();
                if (oArgs.Delta > 0)
                    SendKeys.Send("{UP}");
                else
                    SendKeys.Send("{DOWN}");
            } catch (Exception) {

            }
        }

        private void DtpFrom_ValueChanged(object oSender, EventArgs oArgs) {
        }

        private void PopulateAccounts() {
            try {
                string sSymConsideration = PRI_oCbAccounts.SelectedItem as string;
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);
                if (sSymConsideration != null) {
                    PRI_oCbAccounts.SelectedItem = sSymConsideration;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnDripStatusChanged(string sDripId, DripOrder oDrip) {
            try {
                if (PRI_oTags.ContainsKey(sDripId)) {
                    CellRow oRow = PRI_oTags[sDripId];
                    UpdateStatus(oRow, oDrip);
                    oRow.EndEdit();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnDripModified(string sDripId, DripOrder oDrip) {
            try {
                if (PRI_oTags.ContainsKey(sDripId)) {
                    CellRow oRow = PRI_oTags[sDripId];

                    UpdateRow(oRow, oDrip, false);

                    if (PRI_oModList.ContainsKey(sDripId))
                        UnMarkRowForModification(oRow, sDripId);
                }

            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnDripRemoved(string sDripId, DripOrder oDrip) {
            try {
                if (PRI_oTags.ContainsKey(sDripId)) {
                    DataRow oRow = PRI_oTags[sDripId] as DataRow;
                    PRI_oTags.Remove(sDripId);
                    PRI_oGrid.DataRows.Remove(oRow);
                    EnDisEnableDisable();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnDripAdded(string sDripId, DripOrder oDrip) {
            try {
                if (!PRI_oTags.ContainsKey(sDripId)) {
                    DataRow oRow = PRI_oGrid.DataRows.AddNew();
                    UpdateRow(oRow, oDrip);
                    oRow.Tag = sDripId;

                    PRI_oTags.Add(sDripId, oRow);
                    oRow.EndEdit();
                    EnDisEnableDisable();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void EnDisEnableDisable() {
            try {
                if (PRI_oTags.Count > 0) {
                    if (!PRI_oPnlDpDiv.Visible) {
                        PRI_oPnlDpDiv.Visible = true;
                        PRI_oBnDpDisableAll.Visible = true;
                        PRI_oBnDpEnableAll.Visible = true;
                    }
                } else {
                    if (PRI_oPnlDpDiv.Visible) {
                        PRI_oPnlDpDiv.Visible = false;
                        PRI_oBnDpDisableAll.Visible = false;
                        PRI_oBnDpEnableAll.Visible = false;
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Populate() {
            try {
                string sDripId;
                DataRow oRow;
                for (int iCount = 0; iCount < DripOrder.PUB_oDripOrders.Count;
                    iCount++) {
                    oRow = PRI_oGrid.DataRows.AddNew();
                    sDripId = DripOrder.PUB_oDripOrders.Keys[iCount];
                    UpdateRow(
                        oRow,
                        DripOrder.PUB_oDripOrders[sDripId]);
                    oRow.Tag = sDripId;
                    PRI_oTags.Add(sDripId, oRow);
                    oRow.EndEdit();
                }
                EnDisEnableDisable();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmMouseDown(object oSender, MouseEventArgs oArgs) {
            try {
                if (oArgs.Button != MouseButtons.Left) {
                    return;
                }
                if ((this.PRI_oGrid.CurrentCell != null) &&
                        (this.PRI_oGrid.CurrentCell.IsBeingEdited)) {
                    this.PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MarkRowForModification(Cell oCell) {
            try {
                CellRow oRow = oCell.ParentRow;

                string sDripId = oRow.Tag as string;
                if (sDripId == null) {
                    return;
                }

                if (!PRI_oModList.ContainsKey(sDripId)) {
                    PRI_oModList.Add(sDripId, oRow);
                }

                oCell.BackColor = Color.Chocolate;
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UnMarkRowForModification(CellRow oRow, string sDripId) {
            try {
                ResetModFields(oRow);

                oRow.EndEdit();

                PRI_oModList.Remove(sDripId);
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
#endregion
}
