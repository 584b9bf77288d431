/*
 * Handles the actions and filter state of the working-orders grid (PRI_oGdWO) and completed-orders
 * grid (PRI_oGdCO) on the ActualOrders form: pulling orders, manual cancelling, OCO linking,
 * opening modify-order and order-history windows, and pulling bids or offers for filtered
 * accounts. Each grid row carries a TagValue whose PUB_oKey is the order key, and that key is used
 * to look up an OrderRecord in AppMain.PUB_oOrderStore. Requests go out through
 * AppMain.PUB_oOmneConn, with this form passed as the callback object. The filter methods edit the
 * shared lists PRI_oFilterWO, PRI_oFilterCO and PRI_oFilterKw by filter position, then repopulate
 * the grids while InfoText shows a loading message. Every method with a body catches exceptions,
 * logs them with addToLog, and returns a fallback value instead of rethrowing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;


namespace com.welteno.gallero {
    public partial class ActualOrders : SavableForm, RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter 
    {
        #region UIEventHandlers

        /// <summary>
        /// Given to OrderHistory as OnRequestOrderedKeys in ShowOrderHistory. It finds sKey in the
        /// chosen grid's current sorted row order, then walks forward (bPositive) or backward to
        /// the nearest row whose stored record has non-empty fields 69 and 15, and returns that
        /// row's key. It returns null when sKey is not found, when no such neighbour exists, or
        /// after a logged exception. Example: sorted rows A, B, C with sKey = A and bPositive =
        /// true, where B lacks field 15 and C has both fields: B is skipped and C is returned.
        /// </summary>
        private string GetNewKey(string sKey, bool bCompleted, bool bPositive) {
            try {
                ReadOnlyDataRowList oSortedRows;
                if (bCompleted == true) { 
                    oSortedRows = PRI_oGdCO.GetSortedDataRows(false); 
                } else { 
                    oSortedRows = PRI_oGdWO.GetSortedDataRows(false); 
                }

                for (int i = 0; i < oSortedRows.Count; i++) {
                    TagValue oTag = ((GridElement)oSortedRows[i]).Tag as TagValue;
                    // If no qualifying neighbour is found from this row, the outer loop keeps
                    // scanning, so a later row with the same key would be searched from as well.
                    if ((oTag.PUB_oKey as string) == sKey) {
                        if (bPositive) {
                            for (int j = i + 1; j < oSortedRows.Count; j++) {
                                oTag = ((GridElement)oSortedRows[j]).Tag as TagValue;
                                OrderRecord oRecord;
                                // A row whose key is missing from the order store is passed over
                                // rather than returned.
                                if (AppMain.PUB_oOrderStore.Contains(oTag.PUB_oKey as string, out oRecord)) {
                                    if (oRecord.Get(69).Length != 0
                                        && oRecord.Get(15).Length != 0) {
                                        return oTag.PUB_oKey as string;
                                    }
                                }
                            }
                        } else {
                            for (int j = i - 1; j > -1; j--) {
                                 oTag = ((GridElement)oSortedRows[j]).Tag as TagValue;
                                OrderRecord oRecord;
                                if (AppMain.PUB_oOrderStore.Contains(oTag.PUB_oKey as string, out oRecord)) {
                                    if (oRecord.Get(69).Length != 0
                                        && oRecord.Get(15).Length != 0) {
                                        return oTag.PUB_oKey as string;
                                    }
                                }
                            }
                        }
                    }
                }

                return null;

            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }
        /// <summary>
        /// Click handler for the pull image cell. A sender that is not a Cell is ignored; otherwise
        /// the cell's whole parent row is pulled.
        /// </summary>
        public void GdImageCellClick(object oSender, EventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;
                if (oCell != null) {
                    PullOrder(oCell.ParentRow);
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Click handler for the modify image cell. It opens the modify window for the clicked
        /// cell's parent row, and ignores a sender that is not a Cell.
        /// </summary>
        public void GdImage2CellClick(object oSender, EventArgs oArgs) {
            try {
                Cell oCell = oSender as Cell;
                if (oCell != null) {
                    ShowModifyOrder(oCell.ParentRow);
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Pulls the order on oRow, asking first when PullOrderConfirmation is on. It returns false
        /// only when the row's Order Number cell is empty. Otherwise it returns true, including
        /// when the user cancels the dialog or when an exception is logged.
        /// </summary>
        private bool PullOrder(CellRow oRow) {
            string sOrderNum;
            bool bResult;

            try {
                bResult = false;

                if(MainFrame.IsEmpty(oRow.Cells[PRI_oGdWO.Columns["Order Number"].Index].Value) == true) {
                    return false;
                }

                string sKey = ((TagValue)((GridElement)oRow).Tag).PUB_oKey as string;

                // Field 15 is read here only to build the text of the confirmation prompt.
                sOrderNum = MainFrame.getOrderField(sKey, 15);

				// Confirm before pulling
				if (AppMain.PUB_oGlobalOptions.PullOrderConfirmation) {
                    // HideSelection is turned off while the modal dialog is open, so the grid
                    // keeps showing the selection. It is then restored, and focus goes back to the
                    // grid whichever button was pressed.
                    PRI_oGdWO.HideSelection = false;
                    DialogResult oResult = AppMain.pMessage("Pull order " + sOrderNum + "?",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (oResult == DialogResult.OK) {
                        PullSingleOrder(sKey);
                    }
                    PRI_oGdWO.HideSelection = true;
                    PRI_oGdWO.Select(); PRI_oGdWO.Focus();
				} else {
					PullSingleOrder(sKey);
				}

			    bResult = true;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                bResult = true;
            }

            return bResult;
        }
        /// <summary>
        /// Link errors are shown inline in red on PRI_oLblMsg when the link panel is visible, and
        /// in a message box otherwise.
        /// </summary>
        private void LinkMsg(string sMsg) {
            try {
                if (PRI_oPnlLink.Visible == true) {
                    PRI_oLblMsg.ForeColor = Color.Red;
                    PRI_oLblMsg.Text = sMsg;
                } else {
                    AppMain.pMessage(sMsg);
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Checks the selected working orders and sends a single OCO link request for them. The
        /// rules are: at least two rows are selected, no order already has an OCO value in field
        /// 162, and every order has a parseable quantity in field 56, all equal. Example:
        /// quantities 5, 5, 5 pass; 5, 5, 3 are rejected at the third row. It returns false on any
        /// rejection or a declined confirmation, and true otherwise, also after a logged exception.
        /// </summary>
        private bool LinkSelectedOrders() {
            try {
                // The confirmation is asked only when the option is on and the link panel is
                // hidden; with the panel visible, no dialog is shown.
                if (AppMain.PUB_oGlobalOptions.ConfirmOrderConfirmation == true && PRI_oPnlLink.Visible == false) {
                    PRI_oGdWO.HideSelection = false;
                    DialogResult oResult = AppMain.pMessage("Link selected orders as One Cancels Other (OCO)?",
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (oResult != DialogResult.OK) {
                        PRI_oGdWO.HideSelection = true;
                        PRI_oGdWO.Select(); PRI_oGdWO.Focus();
                        return false;
                    }
                    PRI_oGdWO.HideSelection = true;
                }

                string sOrderNum;
                Row oRow;
                List<string> oSelectedOrders;
                int iQty, iPrevQty;
                oSelectedOrders = new List<string>();
                // -1 means no quantity has been read yet, so the first parsed quantity becomes the
                // value the others must match.
                iPrevQty = -1;

                // This count check runs after the optional confirmation, so a user can confirm and
                // then still get this message.
                if (PRI_oGdWO.SelectedRows.Count < 2) {
                    LinkMsg("Select at least 2 orders");
                    return false;
                }

                for (int i = 0; i < PRI_oGdWO.SelectedRows.Count; i++) {
                    oRow = PRI_oGdWO.SelectedRows[i];
                    sOrderNum = ((TagValue)((GridElement)oRow).Tag).PUB_oKey as string;

                    OrderRecord oOrder;
                    // A selected row whose key is not in the order store is left out of the list
                    // without any message.
                    if (AppMain.PUB_oOrderStore.Contains(sOrderNum, out oOrder)) {
                        // Check for existing OCO group
                        string sExistOco = oOrder.Get(162);
                        if (string.IsNullOrEmpty(sExistOco) == false) {
                            LinkMsg("Order " + sOrderNum + " is part of another OCO");
                            return false;
                        }

                        // Validate quantities
                        string sQty = oOrder.Get(56);
                        if (string.IsNullOrEmpty(sQty) == false) {
                            try {
                                // A non-integer quantity such as "2.5" makes int.Parse throw, and
                                // the whole link is rejected for that order.
                                iQty = int.Parse(sQty);
                            } catch {
                                LinkMsg("Invalid quantity for order " + sOrderNum);
                                return false;
                            }

                            if (iPrevQty == -1) {
                                iPrevQty = iQty;
                            } else if (iPrevQty != iQty) {
                                LinkMsg("Quantity is not equal for the selected orders");
                                return false;
                            }
                        } else {
                            LinkMsg("Invalid quantity for order " + sOrderNum);
                            return false;
                        }

                        oSelectedOrders.Add(sOrderNum);
                    }
                }

                // The keys are collected in selection order and sent as one request, provided at
                // least one stored order was collected.
                if (oSelectedOrders.Count > 0) {
                    AppMain.PUB_oOmneConn.LinkOrders(oSelectedOrders, this.GetWindowName(), this, "None");
                }
                return true;
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Pulls every selected working-order row in turn through PullSingleOrder, after one
        /// optional confirmation for the whole batch. It returns false only when that confirmation
        /// is declined.
        /// </summary>
        private bool PullAllSelectedOrders() {
            try {
                if (AppMain.PUB_oGlobalOptions.PullOrderConfirmation) {
                    PRI_oGdWO.HideSelection = false;
                    DialogResult oResult = AppMain.pMessage("Pull all selected orders?",
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (oResult != DialogResult.OK) {
                        PRI_oGdWO.HideSelection = true;
                        PRI_oGdWO.Select(); PRI_oGdWO.Focus();
                        return false;
                    }
                    PRI_oGdWO.HideSelection = true;
                }

                string sOrderNum;
                CellRow oRow;

                for (int i = 0; i < PRI_oGdWO.SelectedRows.Count; i++) {
                    oRow = PRI_oGdWO.SelectedRows[i] as CellRow;
                    sOrderNum = ((TagValue)((GridElement)oRow).Tag).PUB_oKey as string;

                    PullSingleOrder(sOrderNum);
                }
                return true;
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Always asks for confirmation, with no option check, and then passes each selected row's
        /// key to CommonRRStub.ManualCancel. Rows whose tag key is null are skipped. It returns
        /// false only when the dialog is declined.
        /// </summary>
        private bool ManualCancelAllSelectedOrders() {

            try {
                PRI_oGdWO.HideSelection = false;
                DialogResult oResult = AppMain.pMessage("The orders may have been filled or may still be working at the exchange.\nConfirm with the exchange that the orders have been cancelled before continuing.\nProceed with manually canceling all the selected orders?",
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (oResult != DialogResult.OK) {
                    PRI_oGdWO.HideSelection = true;
                    PRI_oGdWO.Select(); PRI_oGdWO.Focus();
                    return false;
                }
                PRI_oGdWO.HideSelection = true;

                string sOrderNum;
                CellRow oRow;

                for (int i = 0; i < PRI_oGdWO.SelectedRows.Count; i++) {
                    oRow = PRI_oGdWO.SelectedRows[i] as CellRow;
                    sOrderNum = ((TagValue)((GridElement)oRow).Tag).PUB_oKey as string;

                    if (sOrderNum != null) {
                        CommonRRStub.ManualCancel(sOrderNum, this.GetWindowName());
                    }
                }
                return true;
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Opens a new modify-order window for oRow's order and fills it from the stored record. It
        /// returns false for a null row, for an empty key (after showing a message), for an empty
        /// Order Number cell, or for a key that is not in the store. It returns true once the
        /// window is initialised, and also after a logged exception.
        /// </summary>
        public bool ShowModifyOrder(CellRow oRow) {
            string sAccount;
            OrderRecord oOrder;
            bool bIsBuy;
            string sQty, sExch;
            decimal mNewQty;
            string sStopType = null;

            mNewQty = 0;

            string sPrice = "";
            string sTrigger = "";
            try {
                if (oRow == null) { return false; }

                string sKey = ((TagValue)((GridElement)oRow).Tag).PUB_oKey as string;
                if (MainFrame.IsEmpty(sKey) == true) {
                    AppMain.pMessage("Key is null");
                    return false;
                }

                if (MainFrame.IsEmpty(oRow.Cells[PRI_oGdWO.Columns["Order Number"].Index].Value) == true) {
                    return false;
                }

                EZPlaceOrder oModForm = EZPlaceOrder.GetNewModifyOrderWindow();
                oModForm.Show();

                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrder)) {
                    // Only the exact value "B" in field 19 makes bIsBuy true; any other value,
                    // including an empty one, makes it false.
                    if (oOrder.Get(19) == "B") {
                        bIsBuy = true;
                    } else {
                        bIsBuy = false;
                    }

                    oModForm.SetOrderId(sKey);

                    // Each optional field is parsed in its own try block. A bad value leaves only
                    // that input at its default (quantity 0, empty price or trigger, null stop
                    // type) and the other fields still load.
                    try {
                        sQty = oOrder.Get(56);
                        if (MainFrame.IsEmpty(sQty) == false) {
                            // The field 56 quantity is first passed through
                            // MarketDataStore.GetDisplayVolume together with field 40, and the
                            // returned text is what gets parsed as a decimal.
                            mNewQty = decimal.Parse(MarketDataStore.GetDisplayVolume(oOrder.Get(40), sQty, false));
                        }
                    } catch {
                    }

                    try {
                        sQty = oOrder.Get(23);
                        if (MainFrame.IsEmpty(sQty) == false) {
                            // Price and trigger go through double and back to text in the current
                            // culture, so a value like "1250.50" becomes "1250.5".
                            sPrice = Convert.ToDouble(sQty).ToString();
                        }
                    } catch {
                    }

                    try {
                        sQty = oOrder.Get(29);
                        if (MainFrame.IsEmpty(sQty) == false) {
                            sTrigger = Convert.ToDouble(sQty).ToString();
                        }
                    } catch {
                    }

                    try {
                        sQty = oOrder.Get(28);
                        if (MainFrame.IsEmpty(sQty) == false) {
                            sStopType = sQty;
                        }
                    } catch {
                    }

                    sAccount = oOrder.Get(69);
                    sExch = oOrder.Get(35);
                    // Two decimal arguments are given decimal.MinusOne. The boolean just before
                    // field 138 is true exactly when field 138 is non-empty.
                    oModForm.Initialize(sAccount, oOrder.Get(30), oOrder.Get(40), mNewQty, decimal.MinusOne, decimal.MinusOne, false, sPrice, sTrigger, sStopType, sExch, bIsBuy, false, oOrder.Get(138).Length != 0, oOrder.Get(138), oOrder.Get(139), oOrder.Get(88), oOrder.Get(87), oOrder.Get(89), oOrder.Get(90), null, this.GetWindowName(), this.TopMost);
                    // The window is then limited to the order's own account from field 69, using
                    // AppMain.GetFormattedAccountId's form of that account.
                    oModForm.SetOneAccountOnly(sAccount, AppMain.GetFormattedAccountId(sAccount), true);
                    oModForm.UpdateModifyOrderTitle();
                    return true;
                }

                return false;
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }

        }

        /// <summary>
        /// Sends one single-order pull request for sKey. The request uses field 2 of the order,
        /// field 6 of the matching account record, and the login's FCM id and user type. Nothing is
        /// sent when the order is not in the store or its field-69 account is not in the account
        /// store. A pull log entry is written only when pullSingleOrder returns 1.
        /// </summary>
        private void PullSingleOrder(string sKey) {
            try {
                string sKeyTemp = sKey as string;

                OrderRecord oOrder;
                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrder)) {

                    AccountRecord oAccRecord;
                    if (AppMain.PUB_oAccountStore.Contains(oOrder.Get(69), out oAccRecord) == false) {
                        return;
                    }

                     if (AppMain.PUB_oOmneConn.pullSingleOrder(oOrder.Get(2),
                        AppMain.PUB_oLoginDetails.sFCMID, oAccRecord.Get(6), AppMain.PUB_oLoginDetails.sUserType, 
                        sKeyTemp, this.GetWindowName(), this, "None") == 1) {

                            CommonRRStub.PullOrderLog(oOrder, sKeyTemp, this.GetWindowName());
                         }
                }
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        private void PullSelectedOrders() {
        }
        #endregion

        #region IFilter

        /// <summary>
        /// Clears the keyword list and removes every filter at position 69. The i-- after RemoveAt
        /// makes the loop re-check slot i, which now holds the next entry. Example: positions [69,
        /// 69, 10] end up as [10].
        /// </summary>
        private void RemoveAccFilter(ArrayList oFilter) {
            try {
                PRI_oFilterKw = null;
                for (int i = 0; i < oFilter.Count; i++) {
                    if (((BaseFilter)oFilter[i]).getPosition() == 69) {
                        oFilter.RemoveAt(i);
                        i--;
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes every filter at position 45, using the same i-- step so that adjacent matches
        /// are not skipped.
        /// </summary>
        private void RemoveUserFilter(ArrayList oFilter) {
            try {
                for (int i = 0; i < oFilter.Count; i++) {
                    if (((BaseFilter)oFilter[i]).getPosition() == 45) {
                        oFilter.RemoveAt(i);
                        i--;
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Adds sFilterValue as an exact entry (Value1 equal to Value2) to the first filter at
        /// iFilterPosition, unless that value is already present there. If no filter has that
        /// position, nothing is added. Only the first matching filter is looked at, because both of
        /// its branches return.
        /// </summary>
        private void CheckAndAddNewExchangeFilter(ArrayList oFilter, int iFilterPosition, string sFilterValue) {
            try {
                for (int i = 0; i < oFilter.Count; i++) {
                    BaseFilter oFilterLoop = (BaseFilter)oFilter[i];
                    if (oFilterLoop.getPosition() == iFilterPosition) {
                        ArrayList oCompListTemp = oFilterLoop.getCompareParams();
                        for (int k = 0; k < oCompListTemp.Count; k++) {
                            CompareValues oValueTemp = (CompareValues)oCompListTemp[k];
                            if (((string)oValueTemp.PUB_oValue1) == sFilterValue) {
                                return;
                            }
                        }
                        CompareValues oValue = new CompareValues();
                        oValue.PUB_oValue1 = sFilterValue;
                        oValue.PUB_oValue2 = oValue.PUB_oValue1;
                        oCompListTemp.Add(oValue);
                        return;
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Sets the working or completed filter button image to 1 when the list holds a filter at
        /// one of the positions checked below, and to 0 otherwise. The shared PRI_oBnFilter copies
        /// that image only when its own tab is the selected one. Example: a list holding a
        /// position-30 filter with 5 entries plus a position-19 filter gives 1, because of the
        /// position-19 filter.
        /// </summary>
        private void CheckFilter(ArrayList oFilter, FilterTypes oType) {
            try {
                int iType;
                Button oBn = null;

                if (oType == FilterTypes.WorkingOrder) {
                    if (PRI_oTbOrders.SelectedTab == PRI_oTbnWorking) {
                        oBn = PRI_oBnFilter;
                    }
                    for (int i = 0; i < oFilter.Count; i++) {
                        iType = ((BaseFilter)oFilter[i]).getPosition();
                        if (iType == 19 || iType == 63 || iType == 155 ||
                                iType == 25 || iType == 30 || iType == 15) {
                            // A position-30 filter with exactly 5 compare entries does not count
                            // as an active filter, so the loop goes on to the next filter.
                            if (iType == 30 &&
                                    ((BaseFilter)oFilter[i]).getCompareParams().Count == 5) {
                            } else {
                                PRI_oBnWOFilter.ImageIndex = 1;
                                if (oBn != null) {
                                    oBn.ImageIndex = PRI_oBnWOFilter.ImageIndex;
                                }
                                return;
                            }
                        }
                    }
                    if (oBn != null) {
                        oBn.ImageIndex = 0;
                    }
                    PRI_oBnWOFilter.ImageIndex = 0;
                } else if (oType == FilterTypes.CompletedOrder) {
                    if (PRI_oTbOrders.SelectedTab == PRI_oTbnCompleted) {
                        oBn = PRI_oBnFilter;
                    }
                    for (int i = 0; i < oFilter.Count; i++) {
                        iType = ((BaseFilter)oFilter[i]).getPosition();
                        if (iType == 19 || iType == 63 || iType == 155 ||
                                iType == 25 || iType == 30 || iType == 67 || iType == 15) {
                            // For completed orders there is a second exception: a position-67
                            // filter with exactly 8 entries is also not counted.
                            if (iType == 30 &&
                                ((BaseFilter)oFilter[i]).getCompareParams().Count == 5) {
                            } else if (iType == 67 &&
                                ((BaseFilter)oFilter[i]).getCompareParams().Count == 8) {
                            } else {
                                PRI_oBnCOFilter.ImageIndex = 1;
                                if (oBn != null) {
                                    oBn.ImageIndex = PRI_oBnCOFilter.ImageIndex;
                                }
                                return;
                            }
                        }
                    }
                    if (oBn != null) {
                        oBn.ImageIndex = 0;
                    }
                    PRI_oBnCOFilter.ImageIndex = 0;
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs the same test as CheckFilter, but writes only the shared PRI_oBnFilter image,
        /// whichever tab is selected.
        /// </summary>
        private void CheckFilterInd(ArrayList oFilter, FilterTypes oType) {
            try {
                int iType;

                if (oType == FilterTypes.WorkingOrder) {
                    for (int i = 0; i < oFilter.Count; i++) {
                        iType = ((BaseFilter)oFilter[i]).getPosition();
                        if (iType == 19 || iType == 63 || iType == 155 ||
                                iType == 25 || iType == 30 || iType == 15) {
                            if(iType == 30 &&
                                    ((BaseFilter)oFilter[i]).getCompareParams().Count == 5) {
                            } else {
                                PRI_oBnFilter.ImageIndex = 1;
                                return;
                            }
                        }
                    }
                    PRI_oBnFilter.ImageIndex = 0;
                } else if (oType == FilterTypes.CompletedOrder) {
                    for (int i = 0; i < oFilter.Count; i++) {
                        iType = ((BaseFilter)oFilter[i]).getPosition();
                        if (iType == 19 || iType == 63 || iType == 155 ||
                                iType == 25 || iType == 30 || iType == 67 || iType == 15) {
                            if (iType == 30 &&
                                    ((BaseFilter)oFilter[i]).getCompareParams().Count == 5) {
                            } else if (iType == 67 &&
                                    ((BaseFilter)oFilter[i]).getCompareParams().Count == 8) {
                            } else {
                                PRI_oBnFilter.ImageIndex = 1;
                                return;
                            }
                        }
                    }
                    PRI_oBnFilter.ImageIndex = 0;
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// With bCancel, the passed list replaces the stored working or completed list. Without it,
        /// the stored field is left unchanged and the passed list only drives the button image
        /// check. The completed grid is repopulated with the MAX_ROWS limit.
        /// </summary>
        public void ApplyFilter(ArrayList oFilter, FilterTypes oType, bool bCancel = false) {
            try {
                if (oType == FilterTypes.WorkingOrder) {
                    if (bCancel) {
                        PRI_oFilterWO = oFilter;
                    }
                    this.CheckFilter(oFilter, oType);
                    this.InfoText = "Loading orders...";
                    doPopulateWO();
                    this.InfoText = null;
                } else if (oType == FilterTypes.CompletedOrder) {
                    if (bCancel) {
                        PRI_oFilterCO = oFilter;
                    }
                    this.CheckFilter(oFilter, oType);
                    this.InfoText = "Loading orders...";
                    doPopulateCO(MAX_ROWS);
                    this.InfoText = null;
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Choosing "Filtered" shows the account filter button and opens the account filter once.
        /// Choosing " ALL" (compared with its leading space) hides the button, closes the shared
        /// account filter window if this form owns it, and removes filters at positions 0 and 69
        /// from both lists. Both grids are repopulated only if something was removed. Choosing an
        /// item whose button state already matches does nothing.
        /// </summary>
        private void CbAccountsSelectionCommitted(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oGdWO != null) {
                    if (PRI_oCbAccounts.SelectedIndex == -1) {
                        return;
                    }
                    if (PRI_oCbAccounts.SelectedItem.ToString().Equals("Filtered")) {
                        if (PRI_oBnAccountFilter.Visible == false) {
                            PRI_oBnAccountFilter.Visible = true;
                            ShowAccountFilter();
                        }
                    } else if (PRI_oCbAccounts.SelectedItem.ToString().Equals(" ALL")) {
                        if (PRI_oBnAccountFilter.Visible == true) {
                            PRI_oBnAccountFilter.Visible = false;
                            if (AppMain.PUB_oAccFilter.Visible == true && AppMain.PUB_oAccFilter.Owner == this) {
                                AppMain.PUB_oAccFilter.Close();
                            }
                            bool bUpd = false;
                            int iType;
                            for (int i = 0; i < PRI_oFilterWO.Count; i++) {
                                iType = ((BaseFilter)PRI_oFilterWO[i]).getPosition();
                                if (iType == 0 || iType == 69) {
                                    PRI_oFilterWO.RemoveAt(i);
                                    i--;
                                    bUpd = true;
                                }
                            }

                            for (int i = 0; i < PRI_oFilterCO.Count; i++) {
                                iType = ((BaseFilter)PRI_oFilterCO[i]).getPosition();
                                if (iType == 0 || iType == 69) {
                                    PRI_oFilterCO.RemoveAt(i);
                                    i--;
                                    bUpd = true;
                                }
                            }

                            if (bUpd == true) {
                                this.InfoText = "Loading orders...";
                                this.doPopulateWO();
                                this.doPopulateCO(MAX_ROWS);
                                this.InfoText = null;
                            }
                        }
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Works like the account handler but for position 45. ShowUserFilter is queued with
        /// BeginInvoke, so it runs after this event handler returns. Both grids are repopulated
        /// whenever the button was visible, even if no filter was removed.
        /// </summary>
        private void CbUsersSelectionCommitted(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oGdWO != null) {
                    if (PRI_oCbUsers.SelectedIndex == -1) {
                        return;
                    }
                    if (PRI_oCbUsers.SelectedItem.ToString().Equals("Filtered")) {
                        if (PRI_oBnUserFilter.Visible == false) {
                            PRI_oBnUserFilter.Visible = true;
                            this.BeginInvoke(new MethodInvoker(this.ShowUserFilter));
                        }
                    } else if (PRI_oCbUsers.SelectedItem.ToString().Equals(" ALL")) {
                        if (PRI_oBnUserFilter.Visible == true) {
                            PRI_oBnUserFilter.Visible = false;

                            int iType;
                            for (int i = 0; i < PRI_oFilterWO.Count; i++) {
                                iType = ((BaseFilter)PRI_oFilterWO[i]).getPosition();
                                if (iType == 45) {
                                    PRI_oFilterWO.RemoveAt(i);
                                    i--;
                                }
                            }

                            for (int i = 0; i < PRI_oFilterCO.Count; i++) {
                                iType = ((BaseFilter)PRI_oFilterCO[i]).getPosition();
                                if (iType == 45) {
                                    PRI_oFilterCO.RemoveAt(i);
                                    i--;
                                }
                            }

                            this.InfoText = "Loading orders...";
                            doPopulateWO();
                            doPopulateCO(MAX_ROWS);
                            this.InfoText = null;
                        }
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces the account filter in both lists with one StringFilter at position 69. It holds
        /// an exact entry for each account and, when sKw is given, a partial-match entry flagged as
        /// ignore. The same filter object is added to both lists. The first time through, the
        /// shared account filter window receives the current lists through SetOrgFilters, in the
        /// working, completed, keyword order that OnCancelAccountFilter expects.
        /// </summary>
        public void ApplyAccountFilter(List<string> oAccList, string sKw) {
            try {
                StringFilter oFilter = new StringFilter();

                if (AppMain.PUB_oAccFilter != null && AppMain.PUB_oAccFilter.PRI_oOrgFilters == null) {
                    AppMain.PUB_oAccFilter.SetOrgFilters(new ArrayList[] { this.PRI_oFilterWO, this.PRI_oFilterCO, this.PRI_oFilterKw });
                }

                int iType;
                for (int i = 0; i < this.PRI_oFilterWO.Count; i++) {
                    iType = ((BaseFilter)PRI_oFilterWO[i]).getPosition();
                    if (iType == 69 || iType == 0) {
                        PRI_oFilterWO.RemoveAt(i);
                        i--;
                    }
                }

                for (int i = 0; i < this.PRI_oFilterCO.Count; i++) {
                    iType = ((BaseFilter)PRI_oFilterCO[i]).getPosition();
                    if (iType == 69 || iType == 0) {
                        PRI_oFilterCO.RemoveAt(i);
                        i--;
                    }
                }

                oFilter.setPosition(69);
                for (int i = 0; i < oAccList.Count; i++) {
                    CompareValues oValue = new CompareValues();
                    oValue.PUB_oValue1 = oAccList[i];
                    oValue.PUB_oValue2 = oValue.PUB_oValue1;
                    oFilter.Add(oValue);
                }

                if (sKw != null) {
                    CompareValues oValue = new CompareValues();
                    oValue.PUB_oValue1 = sKw;
                    oValue.PUB_oValue2 = oValue.PUB_oValue1;
                    oValue.PUB_bPartialMatch = true;
                    oValue.PUB_bIgnore = true;
                    oFilter.Add(oValue);
                }

                // An empty account list with a null sKw adds no position-69 filter, because the
                // old ones were already removed above.
                if (oFilter.getCompareParams().Count > 0) {
                    PRI_oFilterWO.Add(oFilter);
                    PRI_oFilterCO.Add(oFilter);
                }

                SetKwFilter(sKw, ref PRI_oFilterKw);
                this.InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                this.InfoText = null;

            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Puts back the working, completed and keyword lists in that order. Any input other than
        /// exactly three lists is ignored, and the grids are not repopulated in that case.
        /// </summary>
        public void OnCancelAccountFilter(List<ArrayList> oFilters) {
            try {
                if (oFilters == null || oFilters.Count != 3) {
                    return;
                }
                PRI_oFilterWO = oFilters[0];
                PRI_oFilterCO = oFilters[1];
                PRI_oFilterKw = oFilters[2];

                this.InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                this.InfoText = null;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Finds the last filter at iSourcePosition, since later matches overwrite earlier ones. If
        /// that filter's last compare entry is a partial match, the entry is flagged as ignore, and
        /// a keyword list is built from its value when oFilterKw is still null. The method is
        /// static, so it changes only the lists passed to it. A filter at that position that is not
        /// a StringFilter makes the cast throw, and the exception is logged.
        /// </summary>
        public static void FixKwFilter(int iSourcePosition, ArrayList oSourceFilter, ref ArrayList oFilterKw) {
            try {
                StringFilter oFilter = null;
                for (int i = 0; i < oSourceFilter.Count; i++) {
                    if (((BaseFilter)oSourceFilter[i]).getPosition() == iSourcePosition) {
                        oFilter = (StringFilter)oSourceFilter[i];
                    }
                }

                if (oFilter != null) {
                    ArrayList oCompList = oFilter.getCompareParams();
                    if (oCompList.Count == 0) {
                        return;
                    }

                    CompareValues oValue = (CompareValues)oCompList[oCompList.Count - 1];
                    if (oValue.PUB_bPartialMatch) {
                        oValue.PUB_bIgnore = true;
                        if (oFilterKw == null) {
                            SetKwFilter((string)oValue.PUB_oValue1, ref oFilterKw);
                        }
                    }
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        #endregion

        /// <summary>
        /// Shows "No history" when the key, or its field 15 or field 69, is empty. Otherwise it
        /// opens an OrderHistory window owned by this form and passes it GetNewKey, so neighbouring
        /// keys come from this form's sorted grids.
        /// </summary>
        public void ShowOrderHistory(string sKey, bool bCompleted, bool bActualMessage) {
            try {
                if (MainFrame.IsEmpty(sKey)) {
                    AppMain.pMessage("No history for this order");
                    return;
                }
                if (MainFrame.IsEmpty(MainFrame.getOrderField(sKey, 15))) {
                    AppMain.pMessage("No history for this order");
                    return;
                }
                if (MainFrame.IsEmpty(MainFrame.getOrderField(sKey, 69))) {
                    AppMain.pMessage("No history for this order");
                    return;
                }

                com.welteno.gallero.OrderHistory oOrderHist = new OrderHistory(bCompleted, false);
                oOrderHist.Owner = this;
                oOrderHist.ShowActualMessage = bActualMessage;
                oOrderHist.OnRequestOrderedKeys = this.GetNewKey;
                if (bCompleted)
                    oOrderHist.Update(sKey);
                else
                    oOrderHist.Update(sKey);
                oOrderHist.Show();

            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region ButtonClickHandlers

        /// <summary>
        /// Returns false with a message for the one user type compared here. It returns true for
        /// every other user type, and false if reading the login details throws.
        /// </summary>
        private static bool CheckPrivilege() {
            try {
                if (AppMain.PUB_oLoginDetails.sUserType == "Welteno Admin") {
                    AppMain.pMessage("You do not have enough privileges to perform this operation");
                    return false;
                } else {
                    return true;
                }
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        private void PullClick(Object oSender, EventArgs oArgs) {
            try {
                if(CheckPrivilege() == false) {
                    return;
                }

                Point oPoint = new Point(0, 0);
                oPoint.X += 14;
                oPoint.Y -= 59;
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void PullBidsClick(Object oSender, EventArgs oArgs) {
            try {
                PullBids();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Needs a specific account selection. For each account in the position-69 filter that is
        /// in the account store, it sends a pullOrders request with "B", using account fields 24
        /// and 6, and updates the status bar. It stops at the first request that does not return 1,
        /// so later accounts are not sent.
        /// </summary>
        private void PullBids() {
            try {
                AccountRecord oAcc;
                if(CheckPrivilege() == false) {
                    return;
                }
                // " ALL" in the account combo means no specific account is chosen, so the user is
                // asked to select one.
                if(string.Equals(PRI_oCbAccounts.SelectedItem.ToString(), " ALL")) {
                    AppMain.pMessage("Select an account");    
                    return;
                }

                ArrayList oCompareList = GetAccounts();
                for (int i = 0; i < oCompareList.Count; i++) {
                    if(AppMain.PUB_oAccountStore.Contains(((CompareValues)oCompareList[i]).PUB_oValue1 as string, out oAcc)) {
                        if (AppMain.PUB_oOmneConn.pullOrders(oAcc.Get(24), null, null,
                        "B", AppMain.PUB_oLoginDetails.sUserType,
                        AppMain.PUB_oLoginDetails.sFCMID,
                        oAcc.Get(6),
                        this.GetWindowName(), null, this, "Pull Bids") == 1) {
                            AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + oAcc.Get(24), null, false);    
                        } else {
                            return;
                        }
                    }
                }

            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        /// <summary>
        /// Returns the compare list of the first position-69 filter in the working-orders list. It
        /// returns a new empty list when there is no such filter, or after a logged exception.
        /// </summary>
        private ArrayList GetAccounts() {
            try {
                for (int i = 0; i < PRI_oFilterWO.Count; i++) {
                    if (((BaseFilter)PRI_oFilterWO[i]).getPosition() == 69) {
                        return ((BaseFilter)PRI_oFilterWO[i]).getCompareParams();
                    }
                }
                return new ArrayList();

            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return new ArrayList();
            }
            
        }

        private void PullOffersClick(Object oSender, EventArgs oArgs) {
            try {
                PullOffers();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Follows the same flow as PullBids, but passes "S" and the "Pull Offers" tag and stops at
        /// the first request that does not return 1.
        /// </summary>
        private void PullOffers() {
            try {
                AccountRecord oAcc;
                if(CheckPrivilege() == false) {
                    return;
                }
                if(string.Equals(PRI_oCbAccounts.SelectedItem.ToString(), " ALL")) {
                    AppMain.pMessage("Select an account");    
                    return;
                }

                ArrayList oCompareList = GetAccounts();
                for (int i = 0; i < oCompareList.Count; i++) {
                    if(AppMain.PUB_oAccountStore.Contains(((CompareValues)oCompareList[i]).PUB_oValue1 as string, out oAcc)) {
                        if (AppMain.PUB_oOmneConn.pullOrders(oAcc.Get(24), null, null,
                        "S", AppMain.PUB_oLoginDetails.sUserType,
                        AppMain.PUB_oLoginDetails.sFCMID,
                        oAcc.Get(6),
                        this.GetWindowName(), null, this, "Pull Offers") == 1) {
                            AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + oAcc.Get(24), null, false); 
                        } else {
                            return;
                        }
                    }
                }

            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }

        private void CloseClick(Object oSender, EventArgs oArgs) {
            try {
                this.Close();
            } catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion
    }
}
