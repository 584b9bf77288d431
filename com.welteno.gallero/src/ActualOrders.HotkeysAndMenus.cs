using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Xceed.DockingWindows;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    public partial class ActualOrders : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Main Hotkey handle Functions
        /// <summary>
        /// Opens another ActualOrders window for the account of the focused row's order. It returns
        /// false without side effects if neither grid has focus or there is no current row or cell.
        /// Past that point it has already changed the selection, so a missing TagValue or a key
        /// absent from the order store returns false with the row left selected.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                // The focused grid decides the target. Focus is checked on PRI_oGdWO first, so if
                // both report focus the WO grid wins. When neither is focused, nothing else is
                // touched.
                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    currentGrid = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                // A current cell is required even though only the row is used afterwards, so a row
                // with no current cell is treated as nothing to act on.
                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                // Clearing and re-adding leaves exactly one selected row, the current one, and
                // then the current row is assigned again. Other handlers read SelectedRows.Count
                // to choose between single-row and multi-row behaviour, so this keeps them on the
                // single-row path for this row.
                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                // Only rows whose Tag is a TagValue carry an order key; any other tag ends the
                // action here.
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                OrderRecord orderRecord;
                string accountId;
                if (!AppMain.PUB_oOrderStore.Contains(otagValue.PUB_oKey as string, out orderRecord))
                {
                    return false;
                }

                // Field 69 of the order record becomes the account id, and the new window shares
                // this form's Attached value.
                accountId = orderRecord.Get(69);
                ActualOrders aoform = new ActualOrders(accountId, Attached);
                aoform.Show();

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method still returns true, so a failure counts as
                // handled rather than as nothing to act on.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Shows the order filter dialog that matches the focused row. The grid, row, cell and
        /// selection steps are the same as in TryAO, and the order store is not consulted.
        /// </summary>
        private bool TryFilter()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    currentGrid = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                OrderFilter oflt;
                // PUB_bCompleted on the row's tag picks the filter. False gives
                // FilterTypes.WorkingOrder with PRI_oFilterWO; true gives
                // FilterTypes.CompletedOrder with PRI_oFilterCO. This form is passed as the third
                // argument.
                if (!otagValue.PUB_bCompleted)
                {
                    oflt = OrderFilter.Instance(FilterTypes.WorkingOrder, this.PRI_oFilterWO, this);
                }
                else
                {
                    oflt = OrderFilter.Instance(FilterTypes.CompletedOrder, this.PRI_oFilterCO, this);
                }
                // The dialog copies this form's TopMost value and is placed at the location
                // returned by AppMain.GetScreenMid for this form and the dialog.
                oflt.TopMost = this.TopMost;
                oflt.Location = AppMain.GetScreenMid(this, oflt);
                oflt.Show();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Opens a NewNewOrderBook for the focused row's order and shows it with ShowContained. It
        /// uses the same grid and row checks as TryAO and returns false if the key is not in the
        /// order store.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    currentGrid = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                OrderRecord orderRecord;
                if (!AppMain.PUB_oOrderStore.Contains(otagValue.PUB_oKey as string, out orderRecord))
                {
                    return false;
                }

                // The constructor takes fields 63 and 40, then null, then fields 7 and 69, and
                // finally Attached. ShowOrderBook builds the window with the same arguments, so a
                // change to one should be mirrored in the other.
                NewNewOrderBook ndob = new NewNewOrderBook(orderRecord.Get(63), orderRecord.Get(40), null,
                    orderRecord.Get(7), orderRecord.Get(69), Attached);
                ndob.ShowContained();

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Opens a PerformanceAnalysis window for the account of the focused row's order and
        /// preselects a position in it. It follows the same checks as TryAO.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    currentGrid = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                OrderRecord orderRecord;
                string accountId;
                if (!AppMain.PUB_oOrderStore.Contains(otagValue.PUB_oKey as string, out orderRecord))
                {
                    return false;
                }

                accountId = orderRecord.Get(69);
                PerformanceAnalysis pa = new PerformanceAnalysis(accountId, Attached);
                // The position key is the account id with field 40 appended and no separator, so
                // account "A1" and field value "C9" give "A1C9". MnuViewPosClick builds the key
                // the same way.
                pa.SetSelectablePosition(accountId + orderRecord.Get(40));
                pa.Show();

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Opens the modify dialog for the current row. Only PRI_oGdWO is accepted; focus on
        /// PRI_oGdCO or anywhere else returns false.
        /// </summary>
        private bool TryModifyOrder()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else
                {
                    return false;
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                // The row is passed as a CellRow, and whatever ShowModifyOrder returns becomes
                // this method's result.
                return ShowModifyOrder(currentRow as CellRow);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Starts a manual cancel, and only from PRI_oGdWO. With one row it opens a ManualCancel
        /// window for that row's order key.
        /// </summary>
        private bool TryManualCancel()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else
                {
                    return false;
                }

                // The multi-select test comes before any row checks, so with two or more rows
                // selected the selection is kept as it is and ManualCancelAllSelectedOrders
                // handles all of them.
                if (currentGrid.SelectedRows.Count > 1)
                {
                    return ManualCancelAllSelectedOrders();
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                // Setting Owner makes the dialog an owned form of this one, as in WinForms. The
                // order id is passed only after Show has run.
                ManualCancel frm = new ManualCancel();
                frm.Owner = this;
                frm.Show();
                frm.SetOrderId(otagValue.PUB_oKey as string);
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }
        /// <summary>
        /// Cancels through PullOrder from PRI_oGdWO only. Two or more selected rows go to
        /// PullAllSelectedOrders before any row checks; one row is reduced to a single selection
        /// and pulled.
        /// </summary>
        private bool TryCancelOrder()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else
                {
                    return false;
                }

                if (currentGrid.SelectedRows.Count > 1)
                {
                    return PullAllSelectedOrders();
                }

                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                TagValue otagValue;
                otagValue = currentRow.Tag as TagValue;
                if (otagValue == null)
                {
                    return false;
                }

                // Unlike TryPullOrder, this returns PullOrder's own result, so a pull that reports
                // failure makes the method return false.
                return PullOrder(currentRow as CellRow);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Opens the row context menu at the current cell of the focused grid. The selection size
        /// decides which menu is shown and whether the selection is kept.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                Row currentRow;
                Xceed.Grid.Cell currentCell;
                GridEx currentGrid;

                if (PRI_oGdWO.Focused)
                {
                    currentGrid = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    currentGrid = PRI_oGdCO;
                }
                else
                {
                    return false;
                }


                currentRow = currentGrid.CurrentRow;
                if (currentRow == null)
                {
                    return false;
                }

                currentCell = currentGrid.CurrentCell;
                if (currentCell == null)
                {
                    return false;
                }

                // With several rows selected, the selection is kept and the second menu
                // PRI_oMnuOrder2 is shown. Its items are set by SetVisibleWOMenuItems2, which is
                // told whether the target is the WO grid.
                if (currentGrid.SelectedRows.Count > 1)
                {
                    SetVisibleWOMenuItems2(currentGrid == PRI_oGdWO);
                    // The menu opens at the top-left corner of the current cell's Bounds, in the
                    // grid's coordinates; a cell at X=120, Y=40 puts the menu at (120, 40) on the
                    // grid.
                    PRI_oMnuOrder2.Show(currentGrid, new Point(currentCell.Bounds.X, currentCell.Bounds.Y));
                    return true;
                }

                currentGrid.SelectedRows.Clear();
                currentGrid.SelectedRows.Add(currentRow);

                currentGrid.CurrentRow = currentRow;

                // In the single-row case the menu items are set by whether the grid is PRI_oGdWO,
                // and only that grid updates the user tag item text.
                SetVisibleWOMenuItems(currentGrid == PRI_oGdWO);
                if (currentGrid == PRI_oGdWO)
                {
                    SetUserTagText(currentCell);
                }


                PRI_oMnuOrder.Show(currentGrid, new Point(currentCell.Bounds.X, currentCell.Bounds.Y));
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Sets the caption of PRI_oMnuModifyExtra from the "Order Tag" cell of the cell's parent
        /// row: a non-empty value gives "Modify User Tag"; null, empty or a non-string value gives
        /// "Set User Tag".
        /// </summary>
        private void SetUserTagText(Xceed.Grid.Cell oCell)
        {
            try
            {
                // Any exception, for example one raised while reading the "Order Tag" cell, is
                // swallowed without logging, and the menu text keeps its previous value.
                string sUserTag = oCell.ParentRow.Cells["Order Tag"].Value as string;
                if (!String.IsNullOrEmpty(sUserTag))
                {
                    PRI_oMnuModifyExtra.Text = "Modify User Tag";
                }
                else
                {
                    PRI_oMnuModifyExtra.Text = "Set User Tag";
                }
            }
            catch { }
        }

        /*****************************************************************************
        Pull an order
        *****************************************************************************/
        private bool TryPullOrder()
        {
            // Acts only when PRI_oGdWO has focus, and does not change the selection or check for a
            // current cell. Two or more selected rows go to PullAllSelectedOrders; otherwise the
            // current row, if it is a CellRow, goes to PullOrder.
            try
            {
                if (!PRI_oGdWO.Focused)
                {
                    return false;
                }

                if (PRI_oGdWO.SelectedRows.Count > 1)
                {
                    return PullAllSelectedOrders();
                }

                CellRow crdataRow = PRI_oGdWO.CurrentRow as CellRow;
                if (crdataRow == null)
                {
                    return false;
                }

                // PullOrder's result is ignored here, so the method reports true whenever a row
                // was handed over.
                PullOrder(crdataRow);

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Sends one RqGetWOrders request through AppMain.PUB_oWOResponse for each account in the
        /// account store. Each request carries account fields 24 and 6 and a null third argument.
        /// An empty store sends nothing.
        /// </summary>
        private static void FetchAll()
        {
            try
            {
                AccountRecord oAccount;
                string fcmId;
                string ibId;
                string[] accounts = AppMain.PUB_oAccountStore.GetKeys();

                for (int i = 0; i < accounts.Length; i++)
                {
                    // Keys come from GetKeys and are looked up again; a key that is not found on
                    // lookup is skipped and the loop continues.
                    if (AppMain.PUB_oAccountStore.Contains(accounts[i], out oAccount))
                    {
                        fcmId = oAccount.Get(24);
                        ibId = oAccount.Get(6);
                        // Requests are sent one after another in key order, and any exception
                        // stops the loop and leaves the remaining accounts without a request.
                        AppMain.PUB_oWOResponse.RqGetWOrders(fcmId, ibId, null);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Menu handler that runs FetchAll. FetchAll already logs its own exceptions, so this catch
        /// only sees failures outside that method.
        /// </summary>
        private void MnuFetchAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                FetchAll();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /******************************************************
         * OnFetchAll
         * **************************************************/
        private void OnFetchAll()
        {
            try
            {
                // Hides the fetch-all menu item, the fetch-all toolbar button and the separator
                // PRI_oMnuSep4 together. Nothing in this file makes them visible again.
                PRI_oMnuFetchAll.Visible = false;
                PRI_oTbnFetchAll.Visible = false;
                PRI_oMnuSep4.Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Rebuilds both order grids while InfoText shows a loading message.
        /// </summary>
        private void OnWOComplete()
        {
            try
            {
                // The message is set before population and cleared after both grids are filled. If
                // an exception is thrown, the catch below does not clear it.
                InfoText = "Loading orders...";
                doPopulateWO();
                // The WO grid is filled in full first, then the CO grid is filled with at most
                // ActualOrders.MAX_ROWS rows.
                doPopulateCO(ActualOrders.MAX_ROWS);
                InfoText = null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Refreshes every grid row whose key appears in sKeys. Each key is first looked for in the
        /// PRI_oTagListCO map and only then in PRI_oTagListWO, so a key in both maps updates only
        /// its CO row. Keys in neither map are skipped, and an empty list does nothing.
        /// </summary>
        public void OnMissNotify(List<string> sKeys)
        {
            try
            {
                string sKey;
                OrderRecord oOrderRecord;
                DataRow oRow;
                for (int i = 0; i < sKeys.Count; i++)
                {
                    sKey = sKeys[i];
                    // The lookup's boolean result is not tested, and the out record is passed
                    // straight to the populate call.
                    AppMain.PUB_oOrderStore.Contains(sKey, out oOrderRecord);
                    if (PRI_oTagListCO.ContainsKey(sKey))
                    {
                        oRow = PRI_oTagListCO[sKey];
                        PopulateRowCO(sKey, oOrderRecord, oRow, false, null);
                    }
                    else if (PRI_oTagListWO.ContainsKey(sKey))
                    {
                        oRow = PRI_oTagListWO[sKey];
                        PopulateRowWO(sKey, oOrderRecord, oRow, false);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /***********************************************************************************
         DRAG Stuff
        *************************************************************************************/
        private void oCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                // Only data of type DragDropData is accepted, as Move; anything else shows the
                // no-drop effect.
                if (!(oArgs.Data.GetDataPresent(typeof(DragDropData))))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;

                }

                DragDropData dragdropdata = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                oArgs.Effect = DragDropEffects.Move;

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clearing the saved press point means a later mouse move with no new press point recorded
        /// cannot start a drag.
        /// </summary>
        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Starts a drag of the row's market contract once the left button has moved at least 4
        /// pixels on either axis from the saved press point. The press point is cleared before the
        /// drag so one gesture starts at most one drag.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Point.Empty means no press is pending. Moves with another button, or with none,
                // are ignored.
                if (PRI_oMouseLocation == Point.Empty || oArgs.Button != MouseButtons.Left)
                {
                    return;
                }

                // The threshold compares each axis separately: with a press point of (100, 50), a
                // move to (103, 52) is ignored, while (104, 50) starts the drag because 4 is not
                // less than 4.
                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4)
                {
                    return;
                }

                PRI_oMouseLocation = Point.Empty;

                string sInstrName = null;
                string sMktCenter = null;
                string sContractId = null;

                Xceed.Grid.Cell oCell = (Xceed.Grid.Cell)oSender;
                CellRow oRow = oCell.ParentRow;
                TagValue oTag = oRow.Tag as TagValue;
                if (oTag == null)
                {
                    return;
                }

                // The order's field 40 is read through MainFrame.getOrderField and used as the key
                // into the market store. If no market record matches, no drag starts.
                string sContractField = MainFrame.getOrderField(oTag.PUB_oKey as string, 40);
                MarketRecord oMarketRecord;
                if (!AppMain.PUB_oMarketStore.Contains(sContractField, out oMarketRecord))
                {
                    return;
                }

                sContractId = oMarketRecord.Get(0);
                sMktCenter = oMarketRecord.Get(1);
                // The instrument name is the market record's field 1, a dot, then its field 0;
                // values "X" and "Y" give "X.Y".
                sInstrName = sMktCenter + "." + sContractId;

                // The drag payload carries market center, contract id, instrument name and the
                // order's field 40 value. It also holds 0 and this window's handle as an Int32.
                DragDropData dragdropdata = new DragDropData(sMktCenter, sContractId, sInstrName, sContractField, 0, this.Handle.ToInt32());

                GridControl oGcWO = oRow.GridControl;
                if (oGcWO != null)
                {
                    // The drag is started from the row's GridControl with Move allowed. If the row
                    // has no grid control, nothing happens.
                    oGcWO.DoDragDrop(dragdropdata, DragDropEffects.Move);
                }

            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /**************************
         * Menu Click functions
         * ***********************/
        private void MnuCancelOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // With more than one selected row on PRI_oGdWO all of them are pulled; otherwise
                // the current row is pulled if there is one. The menu's source grid is not
                // consulted, so this always acts on PRI_oGdWO.
                if (PRI_oGdWO.SelectedRows.Count > 1)
                {
                    PullAllSelectedOrders();
                }
                else
                {
                    if (PRI_oGdWO.CurrentRow != null)
                    {
                        PullOrder(PRI_oGdWO.CurrentRow as CellRow);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Opens a NewNewOrderBook for the order behind a row. A null row, a null or non-TagValue
        /// tag, or a key absent from the order store does nothing.
        /// </summary>
        private void ShowOrderBook(Row oRow)
        {
            try
            {
                if (oRow == null || oRow.Tag == null)
                {
                    return;
                }

                OrderRecord oOrderRecord;
                NewNewOrderBook ndob;

                TagValue oTagValue;
                oTagValue = oRow.Tag as TagValue;
                if (oTagValue == null)
                {
                    return;
                }

                if (AppMain.PUB_oOrderStore.Contains(oTagValue.PUB_oKey as string, out oOrderRecord))
                {
                    ndob = new NewNewOrderBook(oOrderRecord.Get(63), oOrderRecord.Get(40), null,
                        oOrderRecord.Get(7), oOrderRecord.Get(69), Attached);
                    ndob.ShowContained();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The grid is taken from the context menu's SourceControl, the control the menu
                // was opened on. A sender that is not a ToolStripItem raises an exception, which
                // is logged.
                ContextMenuStrip oMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip;
                if (oMenu != null)
                {
                    GridEx oGridEx = oMenu.SourceControl as GridEx;
                    if (oGridEx != null)
                    {
                        ShowOrderBook(oGridEx.CurrentRow);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens one order history per selected row, not only the current one. Each call passes the
        /// row's key, its completed flag and false. Rows with no TagValue are skipped.
        /// </summary>
        private void MnuHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ContextMenuStrip oMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip;
                if (oMenu == null)
                {
                    return;
                }

                GridEx oGd = oMenu.SourceControl as GridEx;
                if (oGd == null)
                {
                    return;
                }

                for (int i = 0; i < oGd.SelectedRows.Count; i++)
                {
                    Row oRow = oGd.SelectedRows[i];
                    if (oRow == null || oRow.Tag == null)
                    {
                        continue;
                    }
                    TagValue oTv = oRow.Tag as TagValue;
                    if (oTv != null)
                    {
                        ShowOrderHistory(oTv.PUB_oKey as string, oTv.PUB_bCompleted, false);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens an IBDash for the account of the current row's order. The account id is order
        /// field 69, read through MainFrame.getOrderField.
        /// </summary>
        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ContextMenuStrip oMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip;
                if (oMenu == null)
                {
                    return;
                }

                GridEx oGd = oMenu.SourceControl as GridEx;
                if (oGd == null)
                {
                    return;
                }

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return;
                }

                if (oRow.Tag == null)
                {
                    return;
                }

                TagValue oTv = oRow.Tag as TagValue;
                if (oTv == null)
                {
                    return;
                }

                string sAccountIDSelection = MainFrame.getOrderField(oTv.PUB_oKey as string, 69);
                // The dashboard is built from account field 6 of that account and Attached, and
                // then the account itself is selected in it before it is shown.
                IBDash dash = new IBDash(MainFrame.getAccountField(sAccountIDSelection, 6), Attached);
                dash.SetAccountSelection(sAccountIDSelection);
                dash.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Menu version of TryPA. It resolves the grid from the menu instead of focus and does not
        /// change the selection.
        /// </summary>
        private void MnuViewPosClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ContextMenuStrip oMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip;
                if (oMenu == null)
                {
                    return;
                }

                GridEx oGd = oMenu.SourceControl as GridEx;
                if (oGd == null)
                {
                    return;
                }

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return;
                }

                if (oRow.Tag == null)
                {
                    return;
                }

                TagValue oTv = oRow.Tag as TagValue;
                if (oTv == null)
                {
                    return;
                }
                OrderRecord oOrderRecord;
                string sAccountIDSelection;
                if (!AppMain.PUB_oOrderStore.Contains(oTv.PUB_oKey as string, out oOrderRecord))
                {
                    return;
                }

                sAccountIDSelection = oOrderRecord.Get(69);

                PerformanceAnalysis pa = new PerformanceAnalysis(sAccountIDSelection, Attached);
                // The same account-plus-field-40 key as in TryPA preselects the position.
                pa.SetSelectablePosition(sAccountIDSelection + oOrderRecord.Get(40));
                pa.Show();

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Menu version of TryFilter. The current row's completed flag chooses between the WO and
        /// CO filter in the same way, and the selection is not changed.
        /// </summary>
        private void MnuFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ContextMenuStrip oMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip;
                if (oMenu == null)
                {
                    return;
                }

                GridEx oGd = oMenu.SourceControl as GridEx;
                if (oGd == null)
                {
                    return;
                }

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return;
                }

                if (oRow.Tag == null)
                {
                    return;
                }

                TagValue oTv = oRow.Tag as TagValue;
                if (oTv == null)
                {
                    return;
                }

                OrderFilter oflt;
                if (!oTv.PUB_bCompleted)
                {
                    oflt = OrderFilter.Instance(FilterTypes.WorkingOrder, this.PRI_oFilterWO, this);
                }
                else
                {
                    oflt = OrderFilter.Instance(FilterTypes.CompletedOrder, this.PRI_oFilterCO, this);
                }
                oflt.TopMost = this.TopMost;
                oflt.Location = AppMain.GetScreenMid(this, oflt);
                oflt.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Passes the menu that owns the clicked item to TryQB, so the grid comes from the menu and
        /// not from focus. MnuTimeChartClick works the same way with TryTimeChart.
        /// </summary>
        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB((oSender as ToolStripItem).Owner as ContextMenuStrip);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }
        private void MnuTimeChartClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryTimeChart((oSender as ToolStripItem).Owner as ContextMenuStrip);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /// <summary>
        /// Opens a QuoteBoard for the contract of the selected order, or for all selected orders'
        /// contracts. The return value follows the same false/true rule as the other Try* methods.
        /// </summary>
        private bool TryQB(ContextMenuStrip oMenu)
        {
            try
            {
                GridEx oGd;
                // A non-null menu takes precedence: its SourceControl must be a GridEx, or the
                // result is false. Only with a null menu is the focused grid used, with PRI_oGdWO
                // checked first.
                if (oMenu != null)
                {
                    oGd = oMenu.SourceControl as GridEx;
                    if (oGd == null)
                    {
                        return false;
                    }
                }
                else if(PRI_oGdWO.Focused)
                {
                    oGd = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    oGd = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                // Two or more selected rows go to ShowQBMultiSymbols before the current row is
                // examined. The selection itself is never changed here.
                if (oGd.SelectedRows.Count > 1)
                {
                    return ShowQBMultiSymbols(oGd);
                }

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }

                if (oRow.Tag == null)
                {
                    return false;
                }

                TagValue oTv = oRow.Tag as TagValue;
                if (oTv == null)
                {
                    return false;
                }
                OrderRecord oOrderRecord;
                string sAccountIDSelection;
                if (!AppMain.PUB_oOrderStore.Contains(oTv.PUB_oKey as string, out oOrderRecord))
                {
                    return false;
                }

                sAccountIDSelection = oOrderRecord.Get(69);
                QuoteBoard qb = new QuoteBoard(sAccountIDSelection, Attached);
                qb.AddContractToGrid(oOrderRecord.Get(40));
                qb.Show();
                return true;

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }
        /// <summary>
        /// Shows a time bar through AppMain.PUB_oMainFrame for the current row's order, using field
        /// 40, field 69, Attached and false. The grid is resolved as in TryQB, but there is no
        /// multi-row branch.
        /// </summary>
        private bool TryTimeChart(ContextMenuStrip oMenu)
        {
            try
            {
                GridEx oGd;
                if (oMenu != null)
                {
                    oGd = oMenu.SourceControl as GridEx;
                    if (oGd == null)
                    {
                        return false;
                    }
                }
                else if (PRI_oGdWO.Focused)
                {
                    oGd = PRI_oGdWO;
                }
                else if (PRI_oGdCO.Focused)
                {
                    oGd = PRI_oGdCO;
                }
                else
                {
                    return false;
                }

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }

                if (oRow.Tag == null)
                {
                    return false;
                }

                TagValue oTv = oRow.Tag as TagValue;
                if (oTv == null)
                {
                    return false;
                }
                OrderRecord oOrderRecord;
                if (!AppMain.PUB_oOrderStore.Contains(oTv.PUB_oKey as string, out oOrderRecord))
                {
                    return false;
                }

                AppMain.PUB_oMainFrame.ShowTimeBar(oOrderRecord.Get(40), oOrderRecord.Get(69), Attached, false);
                return true;

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Opens a single QuoteBoard with no account and adds one entry per distinct contract among
        /// the selected rows. Rows without a TagValue, or whose key is not in the order store, add
        /// nothing. The board is shown even if no contract was added.
        /// </summary>
        private bool ShowQBMultiSymbols(GridEx oGd)
        {
            try
            {
                // The Hashtable is used only as a set of contract ids already added; its values
                // are always null.
                Hashtable oHt = new Hashtable();
                TagValue oTv;
                string sContractId;
                QuoteBoard oQb = new QuoteBoard(null, Attached);
                OrderRecord oOrderRecord;
                for (int i = 0; i < oGd.SelectedRows.Count; i++)
                {
                    oTv = oGd.SelectedRows[i].Tag as TagValue;

                    if (oTv != null && AppMain.PUB_oOrderStore.Contains(oTv.PUB_oKey as string, out oOrderRecord))
                    {
                        sContractId = oOrderRecord.Get(40);

                        // Duplicates are dropped in selection order: selected rows with contracts
                        // A, B, A add A then B, two entries in all.
                        if (!oHt.ContainsKey(sContractId))
                        {
                            oHt[sContractId] = null;
                            oQb.AddContractToGrid(sContractId);
                        }
                    }
                }
                oQb.Show();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Scrolls PRI_oGdWO so that the row at the saved index PRI_iSvScrollPosWO is the first
        /// visible row, but only if that index is within the row count and the row is visible. With
        /// 8 rows and a saved index of 10, the grid is left where it is.
        /// </summary>
        private void BestEffortScrollWO()
        {
            try
            {
                if (PRI_oGdWO.DataRows.Count > PRI_iSvScrollPosWO && PRI_oGdWO.DataRows[PRI_iSvScrollPosWO].Visible)
                {
                    PRI_oGdWO.FirstVisibleRow = PRI_oGdWO.DataRows[PRI_iSvScrollPosWO];
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same rule as BestEffortScrollWO, applied to PRI_oGdCO with PRI_iSvScrollPosCO.
        /// </summary>
        private void BestEffortScrollCO()
        {
            try
            {
                if (PRI_oGdCO.DataRows.Count > PRI_iSvScrollPosCO && PRI_oGdCO.DataRows[PRI_iSvScrollPosCO].Visible)
                {
                    PRI_oGdCO.FirstVisibleRow = PRI_oGdCO.DataRows[PRI_iSvScrollPosCO];
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// OnElapsedTime is used to update grid cells under "Elaped Time (Sec)" 
        /// only while that column is visible.
        private void CheckAndSubscribeToElapsedTime()
        {
            try
            {
                // PRI_bElapsedOn stops this method from adding a second handler when it runs
                // again. It only subscribes and never unsubscribes.
                if (PRI_oGdWO.Columns["Elaped Time (Sec)"].Visible && !PRI_bElapsedOn)
                {
                    AppMain.PUB_oOmneConn.OnElapsedTime += new MethodInvoker(OnElapsedTime);
                    PRI_bElapsedOn = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Keeps the OnElapsedTime subscription in step with the visibility of the column that
        /// raised the event. PRI_bElapsedOn ensures only one handler is added and that removal
        /// happens only after an add.
        /// </summary>
        private void ElapsedVisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Column oCol = oSender as Xceed.Grid.Column;
                if (oCol.Visible)
                {
                    if (!PRI_bElapsedOn)
                    {

                        AppMain.PUB_oOmneConn.OnElapsedTime += new MethodInvoker(OnElapsedTime);
                        PRI_bElapsedOn = true;
                    }
                }
                else
                {
                    if (PRI_bElapsedOn)
                    {
                        // A new delegate for the same method on the same instance compares equal
                        // to the one added, so this removes the subscription made earlier.
                        AppMain.PUB_oOmneConn.OnElapsedTime -= new MethodInvoker(OnElapsedTime);
                        PRI_bElapsedOn = false;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// On each elapsed-time event, writes the order record's Elapsed value into the elapsed
        /// column of every PRI_oGdWO row whose key is in the order store. Rows whose key is missing
        /// keep their last value.
        /// </summary>
        private void OnElapsedTime()
        {
            try
            {
                DataRow row;
                OrderRecord oOrderRecord;

                for (int i = 0; i < PRI_oGdWO.DataRows.Count; i++)
                {
                    row = PRI_oGdWO.DataRows[i];
                    // The Tag is cast directly to TagValue, so a row with any other tag raises an
                    // exception; the catch logs it and the remaining rows are not updated on that
                    // pass.
                    if (AppMain.PUB_oOrderStore.Contains(((TagValue)row.Tag).PUB_oKey as string, out oOrderRecord))
                    {
                        row.Cells["Elaped Time (Sec)"].Value = oOrderRecord.Elapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
