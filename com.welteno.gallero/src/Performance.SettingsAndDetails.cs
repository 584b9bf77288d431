/*
 * Maintains one part of the Performance window. It refreshes the account grid when settings or the
 * language change, and re-runs the per-account risk checks chosen in the alert-by combo. It fills
 * and selects the IB combo and packs the window's grids, filters and menu states into save data.
 * It also defines the column layouts of the two detail grids. PRI_oCbAlertBy.Text drives both
 * UpdateSettings2 and GetAlgorithm, while PRI_sIBKey and PRI_sIBID tie doPopulateIBs to SelectIB.
 * Most methods log and swallow exceptions, but GetAlgorithm and GetExpandedData return null
 * without logging.
 */
using com.prideren.omne.ose;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero {
    public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable {
        /// <summary>
        /// Re-applies localized text to the accounts menu, the IB menu and the IB exposure label
        /// before the base class localizes the rest of the form.
        /// </summary>
        protected override void OnSelectLanguage() {
            try {
                Phoenix.LocalizeControl(PRI_oMnuAccProps);
                Phoenix.LocalizeControl(PRI_oMnuIB);
                Phoenix.LocalizeControl2(PRI_oLblIBExposure, true, false);
                base.OnSelectLanguage();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The checks run in priority order, so only one runs. An account change triggers a full
        /// repopulate even if the alert-by setting also changed. An alert-by change alone refreshes
        /// only the alerts. The base settings update runs only when neither flag is set.
        /// </summary>
        public override void UpdateSettings() {
            try {
                if(Preferences.AccountChanged)
                    doPopulate();
                else if (Preferences.AlertByChanged)
                    doPopulateAlerts();
                else
                    base.UpdateSettings();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The grid is rebuilt first, so the base handler sees rows that already include the newly
        /// fetched inactive accounts.
        /// </summary>
        protected override void OnInactiveAccountsFetched() {
            try {
                doPopulate();
                base.OnInactiveAccountsFetched();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public void doPopulateAlerts() {
        }

        public void doPopulateAlerts(CellRow oRow, string sAccKey, AccountRecord oAcc = null) {
        }

        /// <summary>
        /// Paints the red-alert text box cell of the given account row in the globally configured
        /// alert colour, through the shared UpdateCell helper.
        /// </summary>
        private void MarkRedAlert(CellRow oRow, string sAccKey) {
            try {
                UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Returns true only for Red. Yellow and Gray return false but set their ref flag, and no
        /// path clears a flag. A caller can therefore fold many alerts into one pair of flags:
        /// feeding Gray and then Yellow leaves both true and returns false twice. Any other value
        /// returns false and leaves both flags untouched.
        /// </summary>
        public static bool ProcessAlert(RMSAlertType oType, ref bool bYellow, ref bool bGray) {
            try {
                switch(oType) {
                    case RMSAlertType.Red:
                        return true;
                    case RMSAlertType.Yellow:
                        bYellow = true;
                        break;
                    case RMSAlertType.Gray:
                        bGray = true;
                        break;
                }
                return false;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// Re-evaluates every account row under the rule named by the alert-by combo text, after
        /// first resetting the text boxes. Each row's Tag holds its account key, which is used to
        /// fetch the AccountRecord from the shared account store. If the text matches none of the
        /// cases, only the reset happens.
        /// </summary>
        public void UpdateSettings2() {
            try {
                ResetAllTextBoxes();
                // With no data rows the loop bodies never run, so PRI_oRiskAlgorithm keeps its
                // previous value even when the combo text names a different rule.
                if(PRI_oGrid.DataRows == null) return;
                AccountRecord oAcc;
                CellRow oRow;
                string sAccKey;
                // The cases match the combo's display strings exactly, so renaming an item in the
                // combo silently drops it into the no-op path.
                switch(PRI_oCbAlertBy.Text) {
                    case "%Max Allowable Loss":
                        for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                            oRow = PRI_oGrid.DataRows[i];
                            sAccKey = oRow.Tag as string;
                            AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                            ProcessPcLoss(oRow, sAccKey, oAcc, oAcc.Get(AccountField.PnL), oAcc.Get(AccountField.MaxLoss));
                            // PRI_oRiskAlgorithm is assigned inside the loop, so it changes only
                            // when at least one row is processed. This is the value
                            // GetExtendedData later saves as an int.
                            PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
                        }
                        break;
                    case "Account Balance":
                        for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                            oRow = PRI_oGrid.DataRows[i];
                            sAccKey = oRow.Tag as string;
                            AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                            ProcessAccBal(oRow, sAccKey, oAcc, oAcc.Get(AccountField.AccountBalance));
                            PRI_oRiskAlgorithm = RiskAlgorithmNew.AccountBalance;
                        }
                        break;
                    // All three margin choices share one path, which passes only the
                    // available-margin field to ProcessAM and records AvailableMargin.
                    case "Buy Margin":
                    case "Sell Margin":
                    case "Available Margin":
                        for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                            oRow = PRI_oGrid.DataRows[i];
                            sAccKey = oRow.Tag as string;
                            AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                            ProcessAM(oRow, sAccKey, oAcc, oAcc.Get(AccountField.AvailableMargin));
                            PRI_oRiskAlgorithm = RiskAlgorithmNew.AvailableMargin;
                        }
                        break;
                    // Quantity limits take no single field value; ProcessQL receives the whole
                    // record.
                    case "Quantity Limits":
                        for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                            oRow = PRI_oGrid.DataRows[i];
                            sAccKey = oRow.Tag as string;
                            AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                            ProcessQL(oRow, sAccKey, oAcc);
                            PRI_oRiskAlgorithm = RiskAlgorithmNew.QuantityLimits;
                        }
                        break;
                    // This choice runs the same PnL and MaxLoss computation as "%Max Allowable
                    // Loss" and records the same MaxLoss algorithm.
                    case "Net Open Value":
                        for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                            oRow = PRI_oGrid.DataRows[i];
                            sAccKey = oRow.Tag as string;
                            AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                            ProcessPcLoss(oRow, sAccKey, oAcc, oAcc.Get(AccountField.PnL), oAcc.Get(AccountField.MaxLoss));
                            PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
                        }
                        break;
                }


            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Maps the same combo strings to the RiskAlgorithm enum, a different type from the
        /// RiskAlgorithmNew values stored in PRI_oRiskAlgorithm. The mapping is: both loss choices
        /// go to MaxLoss, the three margin choices go to PatternDayTrader, and quantity limits go
        /// to AllowAll.
        /// </summary>
        private RiskAlgorithm? GetAlgorithm() {
            try {
                switch(PRI_oCbAlertBy.Text) {
                    case "%Max Allowable Loss":
                        return RiskAlgorithm.MaxLoss;
                    case "Account Balance":
                        return RiskAlgorithm.AccountBalance;
                    case "Net Open Value":
                        return RiskAlgorithm.MaxLoss;
                    case "Buy Margin":
                    case "Sell Margin":
                    case "Available Margin":
                        return RiskAlgorithm.PatternDayTrader;
                    case "Quantity Limits":
                        return RiskAlgorithm.AllowAll;
                    // Unknown text and any exception both yield null, so callers must handle a
                    // missing algorithm.
                    default:
                        return null;
                }
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Records which parts of the nested grid are expanded so the layout can be restored. Keys
        /// are account keys, for accounts whose position detail grid is open. The value stays null
        /// unless at least one position under that account has its fill grid open. In that case it
        /// is a Hashtable used as a set of position keys, with null values. Example: account A
        /// open, position P1's fills open and P2's closed gives {A: {P1}}. Account B open with no
        /// fills open gives {B: null}.
        /// </summary>
        private SortedList GetExpandedData() {
            try {
                SortedList oSLst = new SortedList();
                DataRow oAccRow;
                string sAccKey;
                DetailGrid oPosDetails;
                Hashtable oHT;
                SymPRF oPos;
                DetailGrid oFillGD;
                for(int i = 0; i < PRI_oGrid.DataRows.Count; ++i) {
                    oAccRow = PRI_oGrid.DataRows[i];
                    // Only the first detail grid of a row is examined; rows without detail grids
                    // are skipped at both levels.
                    if(oAccRow.DetailGrids.Count == 0) continue;
                    oPosDetails = oAccRow.DetailGrids[0];
                    if(!oPosDetails.Collapsed) {
                        sAccKey = oAccRow.Tag as string;
                        // The account is added even before any position is checked, so an open
                        // account with no open positions is still recorded.
                        oSLst[sAccKey] = null;
                        for(int j = 0; j < oPosDetails.DataRows.Count; ++j) {
                            // oAccRow is reused for the position rows from here on; the account
                            // key was captured just above, before it is overwritten.
                            oAccRow = oPosDetails.DataRows[j];
                            if(oAccRow.DetailGrids.Count == 0) continue;
                            oFillGD = oAccRow.DetailGrids[0];
                            if(!oFillGD.Collapsed) {
                                // The Hashtable is created lazily on the first open fill grid,
                                // which leaves the null value in place when none is open.
                                if(oSLst[sAccKey] == null) {
                                    oHT = new Hashtable();
                                    oSLst[sAccKey] = oHT;
                                } else {
                                    oHT = (Hashtable)oSLst[sAccKey];
                                }

                                // A position row's Tag is either a plain string key or a SymPRF,
                                // whose sPosKey is used instead; tags of any other type are not
                                // recorded.
                                if(oAccRow.Tag is string)
                                    oHT[oAccRow.Tag as string] = null;
                                else if((oPos = oAccRow.Tag as SymPRF) != null)
                                    oHT[oPos.sPosKey] = null;
                            }
                        }
                    }
                }

                return oSLst;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Builds the saved state of this window as an SvIBDashData indexed by SvIBDashDataPos. It
        /// holds each grid's layout, the expanded-rows map from GetExpandedData, the selected IB
        /// and account, both filters, the risk algorithm as an int, and the checked state of six
        /// menu items. Any exception is logged and the method returns null.
        /// </summary>
        public SvData GetExtendedData() {
            try {
                SvIBDashData oData = new SvIBDashData();
                oData[SvIBDashDataPos.InstanceCount] = IBDash.PUB_iInstanceCount;
                oData[SvIBDashDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                oData[SvIBDashDataPos.IBGrid] = MainFrame.GetSvGridData(PRI_oGdIB);
                oData[SvIBDashDataPos.PerfSymbolGrid] = MainFrame.GetSvGridData(PRI_oDetailSym);

                // The fill grid's generic layout data is taken from its underlying grid.
                // SvUpdateColumnExData then merges in the ColumnEx-specific settings of
                // PRI_oDetailFill's columns before the result is stored.
                SvGridData oGridData = MainFrame.GetSvGridData(PRI_oDetailFill.GetGd());
                MainFrame.SvUpdateColumnExData(PRI_oDetailFill.Columns, (SvColumnData[])oGridData[SvGridDataPos.Columns]);
                oData[SvIBDashDataPos.PerfTradeGrid] = oGridData;

                // This can be null if walking the grid threw, so a restore must accept a missing
                // expanded list.
                oData[SvIBDashDataPos.PerfExpandedList] = GetExpandedData();

                oData[SvIBDashDataPos.IB] = PRI_sIBID;
                oData[SvIBDashDataPos.Account] = PRI_oCbAccounts.SelectedItem;
                oData[SvIBDashDataPos.Filter] = PRI_oFilter;
                oData[SvIBDashDataPos.FilterKw] = PRI_oFilterKw;
                oData[SvIBDashDataPos.RiskAlgorithm] = (int)PRI_oRiskAlgorithm;
                oData[SvIBDashDataPos.IBExposureVisible] = PRI_bIBExposure;
                oData[SvIBDashDataPos.RMSActiveEnabled] = PRI_bRMSActive;
                oData[SvIBDashDataPos.ALChecked] = PRI_oMnuAL.Checked;
                oData[SvIBDashDataPos.ABChecked] = PRI_oMnuAB.Checked;
                oData[SvIBDashDataPos.AMChecked] = PRI_oMnuAM.Checked;
                oData[SvIBDashDataPos.QLChecked] = PRI_oMnuQL.Checked;
                oData[SvIBDashDataPos.OPLChecked] = PRI_oMnuOPL.Checked;
                oData[SvIBDashDataPos.PLChecked] = PRI_oMnuPL.Checked;
                return oData;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the IB combo from every key in the IB store. Each entry is also added to
        /// PRI_oComboIB as a SingleRecord, which pairs the store key with the display text. That
        /// pairing lets the selected text be traced back to a key. Nothing happens before the
        /// grid's window handle exists.
        /// </summary>
        private void doPopulateIBs() {
            try {
                // This early return also skips the re-selection at the end, so calling before the
                // handle exists leaves the combo untouched.
                if(!PRI_oGrid.IsHandleCreated) return;
                PRI_oCbIB.Items.Clear();
                string[] oKeys = AppMain.PUB_oIBStore.GetKeys();
                IBRecord oIBRec;
                string sIBID;
                SingleRecord oSRec;
                for(int i = 0; i < oKeys.Length; ++i) {

                    AppMain.PUB_oIBStore.Contains(oKeys[i], out oIBRec);
                    sIBID = oIBRec.Get(IBDataPos.IBID);
                    oSRec = new SingleRecord();
                    // Display is "id (name)". With an empty name it is just the id.
                    if(string.IsNullOrEmpty(oIBRec.Get(IBDataPos.IBNAME)))
                        oSRec.Value = sIBID;
                    else
                        oSRec.Value = sIBID + " (" + oIBRec.Get(IBDataPos.IBNAME) + ")";
                    // Key stores the store key rather than the IB id, so two IBs with the same id
                    // and name still map to distinct records.
                    oSRec.Key = oKeys[i];
                    PRI_oComboIB.Add(oSRec);
                    PRI_oCbIB.Items.Add(oSRec.Value);
                }
                // After a rebuild the previous selection is restored through SelectIB, which also
                // clears the key when that IB is no longer present.
                if(PRI_sIBKey != null) SelectIB();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Adds a single IB to the combo after the grid handle exists. The display text is always
        /// built as "id (name)", and the IB is skipped when that exact text is already listed. Only
        /// the display string is compared, not the key.
        /// </summary>
        private void AddIB(string sKey) {
            try {
                if(!PRI_oGrid.IsHandleCreated) return;
                IBRecord oIBRec;
                AppMain.PUB_oIBStore.Contains(sKey, out oIBRec);
                string sIBID = oIBRec.Get(IBDataPos.IBID);
                SingleRecord oSRec = new SingleRecord();
                oSRec.Value = sIBID + " (" + oIBRec.Get(IBDataPos.IBNAME) + ")";
                oSRec.Key = sKey;
                if(PRI_oCbIB.FindStringExact((string)oSRec.Value) == -1) {
                    PRI_oComboIB.Add(oSRec);
                    PRI_oCbIB.Items.Add(oSRec.Value);
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Shows the given text on the cover label over the IB combo and brings it to the front.
        /// The filter label then moves beside it: its left edge goes 8 pixels past the cover's
        /// right edge, and its bottom sits 1 pixel above the cover's bottom. For example, a cover
        /// ending at x=200 and y=30 with an 18-pixel filter label gives Left=208 and Top=11.
        /// </summary>
        private void SetIBNameCoverText(string sDisplay) {
            try {
                PRI_oLblIBNameCover.Text = sDisplay;
                PRI_oLblIBNameCover.BringToFront();
                PRI_oLblFilterAcc.Left = PRI_oLblIBNameCover.Right + 8;
                PRI_oLblFilterAcc.Top = PRI_oLblIBNameCover.Bottom - PRI_oLblFilterAcc.Height - 1;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reselects PRI_sIBKey in the combo, using the same display format as doPopulateIBs: "id
        /// (name)", or the bare id when the name is empty. The id comes from PRI_sIBID rather than
        /// the record.
        /// </summary>
        private void SelectIB() {
            try {
                IBRecord oIBRec;
                if(AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIBRec)) {
                    string sIBDisplay = string.IsNullOrEmpty(oIBRec.Get(IBDataPos.IBNAME))
                        ? PRI_sIBID : PRI_sIBID + " (" + oIBRec.Get(IBDataPos.IBNAME) + ")";
                    // On a match the combo, the window title and the cover label are all updated,
                    // and the method returns before the reset below.
                    if(PRI_oCbIB.FindStringExact(sIBDisplay) != -1) {
                        PRI_oCbIB.SelectedItem = sIBDisplay;
                        SetWindowText();
                        SetIBNameCoverText(PRI_sIBID);
                        return;
                    }
                }
                // The key is missing from the store or its display text is not in the combo. In
                // either case the IB selection is cleared, and so is the title unless the user
                // typed their own.
                PRI_sIBID = null;
                PRI_sIBKey = null;
                if(!PRI_bTitleUserDefined) PRI_sTitle = null;
                SetWindowText();
                // When exactly one IB remains, it is selected and committed automatically, as if
                // the user had chosen it.
                if(PRI_oCbIB.Items.Count == 1) {
                    PRI_oCbIB.SelectedIndex = 0;
                    OnIBSelectionComitted();
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Copies the selected IB's buy and sell limits, limit flag, total exposures and order
        /// quantities from the IB store into their labels. It does nothing when no IB key is set,
        /// the key is not in the store, or the login user type string equals "3".
        /// </summary>
        private void UpdateIBLimits_old() {
            try {
                if(AppMain.PUB_oLoginDetails.sUserType == 3.ToString()) return;
                if(PRI_sIBKey == null) return;
                IBRecord oIBRec;
                if(!AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIBRec)) return;
                PRI_oLblBuyLimit.Text = oIBRec.Get(IBDataPos.BUY_LIMIT);
                PRI_oLblSellLimit.Text = oIBRec.Get(IBDataPos.SELL_LIMIT);
                // The raw limits flag is passed through GetDisplayLimitsFlag before display; the
                // other fields are shown exactly as stored.
                PRI_oLblLimitStatus.Text = GetDisplayLimitsFlag(oIBRec.Get(IBDataPos.IB_LIMITS_FLAG));
                PRI_oLblBuyExp.Text = oIBRec.Get(IBDataPos.TOTAL_BUY_EXPOSURE);
                PRI_oLblSellExp.Text = oIBRec.Get(IBDataPos.TOTAL_SELL_EXPOSURE);
                PRI_oLblWBuyQty.Text = oIBRec.Get(IBDataPos.ORDER_BUY_QTY);
                PRI_oLblWSellQty.Text = oIBRec.Get(IBDataPos.ORDER_SELL_QTY);
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public override void SetWindowText() {
            try {
                string sCoverText = "";
                if(!MainFrame.IsEmpty(sCoverText)) {
                    if(PRI_sTitle == null)
                        PRI_sTitle = GetWindowNameCover() + " - " + sCoverText;
                    else if(PRI_sTitle == GetWindowNameCover())
                        PRI_sTitle = PRI_sTitle + " - " + sCoverText;
                }
                base.SetWindowText();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Defines the columns of the fill detail grid, adding a column-manager header row first so
        /// the grid shows column headers. Columns appear in the order added. Each Tag holds a
        /// number stored with the column, and three columns share -1. Columns with both Visible and
        /// DefaultVisibility set to false start hidden, and a layout reset keeps them hidden.
        /// </summary>
        private void InitDetailFill() {
            try {
                PRI_oDetailFill.HeaderRows.Add(new ColumnManagerRow());

                ColumnEx oCol;

                // Trade Id is the only column with a preset sort, descending, and it sorts through
                // the decimal comparer although it starts hidden.
                oCol = new ColumnEx("Trade Id");
                oCol.Width = 80;
                oCol.Tag = 27;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.SortDirection = SortDirection.Descending;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Date");
                oCol.Width = 80;
                oCol.Tag = 28;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Fill Id");
                oCol.Width = 150;
                oCol.Tag = 6;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Order Number");
                oCol.Width = 80;
                oCol.Tag = 0;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Exchange Order Id");
                oCol.Width = 101;
                oCol.Tag = 8;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Buy/Sell");
                oCol.Width = 60;
                oCol.Tag = 2;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Time");
                oCol.Width = 116;
                oCol.Tag = 25;
                // Time columns use the date comparer so they sort chronologically; most other
                // sortable columns here use CompareDecimalPNL.
                oCol.DataComparer = new CompareDatePNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Price");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = 4;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry User Id");
                oCol.Width = 75;
                oCol.Tag = 29;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry App Name");
                oCol.Width = 115;
                oCol.Tag = 31;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry App Version");
                oCol.Width = 75;
                oCol.Tag = 33;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Entry Window Name");
                oCol.Width = 150;
                oCol.Tag = 35;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Fill Id");
                oCol.Width = 150;
                oCol.Tag = 7;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Order Number");
                oCol.Width = 80;
                oCol.Tag = 1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Exchange Order Id");
                oCol.Width = 101;
                oCol.Tag = 9;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Buy/Sell");
                oCol.Width = 60;
                oCol.Tag = 3;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Time");
                oCol.Width = 116;
                oCol.Tag = 26;
                oCol.DataComparer = new CompareDatePNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Price");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = 5;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit User Id");
                oCol.Width = 75;
                oCol.Tag = 30;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit App Name");
                oCol.Width = 115;
                oCol.Tag = 32;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit App Version");
                oCol.Width = 75;
                oCol.Tag = 34;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Exit Window Name");
                oCol.Width = 150;
                oCol.Tag = 36;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Completion Time");
                oCol.Width = 100;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = -1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Fill Size");
                oCol.Width = 60;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = 18;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Trade P&L");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = 21;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Commission & Fees");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = 24;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Net P&L");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = -1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);

                oCol = new ColumnEx("Ticks Made");
                oCol.Width = 55;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = -1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailFill.Columns.Add(oCol);
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Defines the columns of the symbol detail grid, one row per account. It has no header row
        /// of its own and, apart from Ticks Made, no Tags. Most numeric columns are right-aligned
        /// and sort through CompareDecimalPNL.
        /// </summary>
        private void InitDetailSym() {
            try {
                ColumnEx oCol = new ColumnEx("Account");
                oCol.Width = 163;
                // The width ends at 163 - 17 = 146 pixels.
                oCol.Width -= 17;
                // Account is the only column with a preset sort, so rows start in ascending
                // account order.
                oCol.SortDirection = SortDirection.Ascending;
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Account Name");
                oCol.Width = 150;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("IB Id");
                oCol.Width = 100;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Trade P&L");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Commission & Fees");
                oCol.Width = 100;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Net P&L");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Count");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Winning Trades");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Losing Trades");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Win %");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Lose %");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Scratched Trades");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Scratched %");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Ticks Made");
                oCol.Width = 55;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                // Ticks Made is the only column in this grid given a Tag, the same -1 as the
                // matching column in the fill grid.
                oCol.Tag = -1;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Max Drawdown");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

                oCol = new ColumnEx("Max Drawdown %");
                oCol.Width = 70;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimalPNL();
                PRI_oDetailSym.Columns.Add(oCol);

            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
