/*
 * Drives the order-book grid's mouse interactions: hover tooltips that describe what a click in
 * each column would place, dragging working orders from one price row to another, and painting the
 * lines that join linked OCO orders in a cell border. A drag starts in HandleDragMouseMove, which
 * packs token, account key, source price and order kind into a DragDropOrders payload.
 * oCell_DragOver tracks the pointer and highlights the hovered price cell. oCell_DragDrop checks
 * the payload, asks for confirmation and hands the orders to oCell_DragDrop2, which routes each
 * one by its OBOrderType to ModifyOrder, ModifyStop, ModifyBracketExit, QuoteManager or a local
 * OCO update. The highlighted row index lives in PRI_iSelRow, shared by SetRedColor,
 * ResetBlackColor and the drag handlers, and every method catches its own exceptions and writes
 * them to the common log.
 */
using com.prideren;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Builds the hover text from the column name of oCell and the row's Price value. Bid and
        /// ask volume columns describe a limit buy or sell for the quantity typed in PRI_oNuQty,
        /// and the T, S and SL columns describe trigger orders whose side depends on the row index
        /// compared with PRI_iLast. The order columns explain mouse gestures only when the cell has
        /// a Tag, and Price shows a summary only in full-screen mode. Any other column hides the
        /// tooltip.
        /// </summary>
        private void ShowToolTip(Xceed.Grid.Cell oCell)
        {
            try
            {
                // With tips turned off in the global options this returns before HideToolTip, so a
                // tooltip already showing is left as it is.
                if (AppMain.PUB_oGlobalOptions.DisableTipsOB) return;
                string sQty, sType, sDescr, sLong, sCellValue;
                CellRow oRow = (CellRow)oCell.ParentRow;
                sCellValue = oCell.FieldName;
                sQty = PRI_oNuQty.Text;
                // A Price value that is not a string makes this cast throw, so the tooltip is
                // neither shown nor hidden and the exception is logged.
                string sPrice = (string)oRow.Cells["Price"].Value;
                switch (sCellValue)
                {
                    case "Ask Volume":
                        sType = Def.GetOrderTypeForDisplay("Limit");
                        sDescr = "SELL " + sType + " " + sQty + " at " + sPrice;
                        // Account details are appended only in full-screen mode, and PRI_sAccKey
                        // decides whether the account id or a no-account note is added.
                        if (PRI_bFullScreen)
                        {
                            if (!MainFrame.IsEmpty(PRI_sAccKey))
                            {
                                sDescr += " Account: " + PRI_sAccId;
                            }
                            else
                            {
                                sDescr += " (No Account Selected)";
                            }
                        }
                        ShowToolTip(sDescr);
                        break;
                    case "Price":
                        if (!PRI_bFullScreen)
                        {
                            HideToolTip();
                            return;
                        }
                        // The summary has the symbol, the mode in brackets and the net change on
                        // its first line, then account, position and profit label with value, then
                        // one line for brackets or OCO; brackets win when both flags are set.
                        sDescr = PRI_oTxtSymbol.Text + " [" + PRI_sMode + "] " + PRI_sNetChange;
                        if (!MainFrame.IsEmpty(PRI_sAccKey))
                        {
                            sDescr += "\nAccount: " + PRI_sAccId + " Position: " + PRI_oLblPosition.Text + " " + PRI_oLblPNLC.Text + ": " + PRI_oLblPNL.Text;
                        }
                        else
                        {
                            sDescr += "\n(No Account Selected)";
                        }
                        if (PRI_bBracket)
                        {
                            sDescr += "\nBrackets";
                        }
                        else if (PRI_bOCO)
                        {
                            sDescr += "\nOne Cancels All";
                        }
                        ShowToolTip(sDescr);
                        break;
                    case "Bid Volume":
                        sType = Def.GetOrderTypeForDisplay("Limit");
                        sDescr = "BUY " + sType + " " + sQty + " at " + sPrice;
                        if (PRI_bFullScreen)
                        {
                            if (!MainFrame.IsEmpty(PRI_sAccKey))
                            {
                                sDescr += " Account: " + PRI_sAccId;
                            }
                            else
                            {
                                sDescr += " (No Account Selected)";
                            }
                        }
                        ShowToolTip(sDescr);
                        break;
                    case "If Touched":
                    case "Orders":
                    case "Stops":
                        // oCell_DragDrop reads the same Tag as an OrderCount; a null Tag gives no
                        // gesture text and hides the tooltip.
                        if (oCell.Tag != null)
                        {
                            sLong = "Double click to cancel order\nDrag to a new price to modify\nHold down Shift and click for details";
                            ShowToolTip(sLong);
                        }
                        else HideToolTip();
                        break;
                    case "T":
                        // The touch-order type text follows the radio button on Def, not a setting
                        // of this form.
                        if (Def.PRI_oRdTouchLimit.Checked)
                        {
                            sType = "Limit if Touched";
                        }
                        else
                        {
                            sType = "Market if Touched";
                        }
                        try
                        {
                            // Rows with an index less than or equal to PRI_iLast read SELL and the
                            // rest BUY, so with PRI_iLast = 50 rows 49 and 50 read SELL and row 51
                            // reads BUY. A parent row that is not a DataRow makes the cast throw,
                            // and the method returns silently without logging.
                            if (((DataRow)oCell.ParentRow).Index <= PRI_iLast)
                            {
                                sCellValue = "SELL";
                            }
                            else
                            {
                                sCellValue = "BUY";
                            }
                        }
                        catch
                        {
                            return;
                        }
                        sDescr = sCellValue + " " + sType + " " + sQty + " at " + sPrice;
                        if (PRI_bFullScreen)
                        {
                            if (!MainFrame.IsEmpty(PRI_sAccKey))
                            {
                                sDescr += " Account: " + PRI_sAccId;
                            }
                            else
                            {
                                sDescr += " (No Account Selected)";
                            }
                        }
                        ShowToolTip(sDescr);
                        break;
                    case "S":
                        sType = "Stop Market";
                        try
                        {
                            // Stop sides run the other way from touch sides and use a strict
                            // comparison: with PRI_iLast = 50, rows 0 to 49 read BUY and row 50
                            // onward reads SELL, so the PRI_iLast row is SELL in both the T and S
                            // columns.
                            if (((DataRow)oCell.ParentRow).Index < PRI_iLast)
                            {
                                sCellValue = "BUY";
                            }
                            else
                            {
                                sCellValue = "SELL";
                            }
                        }
                        catch
                        {
                            return;
                        }
                        sDescr = sCellValue + " " + sType + " " + sQty + " at " + sPrice;
                        if (PRI_bFullScreen)
                        {
                            if (!MainFrame.IsEmpty(PRI_sAccKey))
                            {
                                sDescr += " Account: " + PRI_sAccId;
                            }
                            else
                            {
                                sDescr += " (No Account Selected)";
                            }
                        }
                        ShowToolTip(sDescr);
                        break;
                    case "SL":
                        sType = "Stop Limit";
                        try
                        {
                            // Same side rule as the S column; only the order type text differs.
                            if (((DataRow)oCell.ParentRow).Index < PRI_iLast)
                            {
                                sCellValue = "BUY";
                            }
                            else
                            {
                                sCellValue = "SELL";
                            }
                        }
                        catch
                        {
                            return;
                        }
                        sDescr = sCellValue + " " + sType + " " + sQty + " at " + sPrice;
                        if (PRI_bFullScreen)
                        {
                            if (!MainFrame.IsEmpty(PRI_sAccKey))
                            {
                                sDescr += " Account: " + PRI_sAccId;
                            }
                            else
                            {
                                sDescr += " (No Account Selected)";
                            }
                        }
                        ShowToolTip(sDescr);
                        break;
                    default:
                        HideToolTip();
                        break;
                }
            }
            catch (System.Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Re-applies the tooltip only when it is inactive, its text has changed or the mouse has
        /// moved since the last call, so repeated hover events over one spot do not reset the
        /// control. The text and mouse position are cached in PRI_sToolTip and PRI_oToolLoc for
        /// that test.
        /// </summary>
        private void ShowToolTip(string sText)
        {
            try
            {
                if (!PRI_oToolTip.Active || PRI_sToolTip != sText || PRI_oToolLoc != Control.MousePosition)
                {
                    PRI_sToolTip = sText;
                    PRI_oToolLoc = Control.MousePosition;
                    PRI_oToolTip.Active = true;
                    PRI_oToolTip.SetToolTip(PRI_oGrid, sText);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clearing the cached text and position as well as deactivating makes sure the next
        /// ShowToolTip(string) call passes its change test and applies the text again.
        /// </summary>
        private void HideToolTip()
        {
            try
            {
                PRI_sToolTip = null;
                PRI_oToolLoc = Point.Empty;
                PRI_oToolTip.Active = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Hit-tests the current mouse position in grid client coordinates and forwards only data
        /// cells to ShowToolTip(Cell). Headers, empty space and other elements leave the tooltip
        /// untouched.
        /// </summary>
        private void ShowToolTip()
        {
            try
            {
                string sDescr = String.Empty;
                Point oPoint = PRI_oGrid.PointToClient(Control.MousePosition);
                VisualGridElement oVisual;
                DataCell oValCell;
                Xceed.Grid.Cell oCell;

                oVisual = PRI_oGrid.GetVisualGridElementAtPoint(oPoint);
                if (oVisual == null) return;
                oValCell = oVisual as DataCell;
                oCell = oValCell;
                if (oValCell == null) return;
                ShowToolTip(oCell);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Starts a drag of the orders counted at sPrice and returns true only when a drag actually
        /// ran. It refuses when there is no token, no selected account, no OrderCount, a read-only
        /// login, a symbol on the restriction list or an empty order list.
        /// </summary>
        private bool HandleDragMouseMove(OrderCount oCount, DragOrderType oOrderType, string sPrice)
        {
            try
            {
                if (PRI_sToken == null) return false;
                if (MainFrame.IsEmpty(PRI_sAccKey)) return false;
                if (oCount == null) return false;
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser) return false;
                if (RestrictionInfo.IsOnRestrictedList(PRI_sSymbol)) return false;
                if (oCount.oOrders.Count == 0) return false;

                // The flag is set before DoDragDrop, which in WinForms runs a modal loop and
                // returns only after the drop or cancel. This method therefore returns true once
                // the drag has ended, whatever its outcome.
                PRI_bDragStarted = true;
                // The token and account key travel in the payload so that oCell_DragOver and
                // oCell_DragDrop can refuse drags that started in another book or under another
                // account.
                DragDropOrders oData = new DragDropOrders(PRI_sToken, PRI_sAccKey, sPrice, oOrderType);
                PRI_oGrid.DoDragDrop(oData, System.Windows.Forms.DragDropEffects.Move);
                return true;
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oCellXY = Point.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Calls ShowHideDepth(false) on every drag-over event of its element, the same call
        /// oCell_DragOver makes over a droppable cell.
        /// </summary>
        private void oMCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                ShowHideDepth(false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs repeatedly while a drag moves over the grid. Payloads that are not DragDropOrders,
        /// or that carry another token or account key, get DragDropEffects.None and the drop is
        /// refused. Accepted payloads get Move, after which the hovered row's price cell is
        /// highlighted and the grid is scrolled toward the hovered row.
        /// </summary>
        private void oCell_DragOver(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                Point oPoint;
                DataCell oDataCell = null;
                DataRow oRow;

                // The tooltip is switched off directly, so PRI_sToolTip keeps its cached text.
                PRI_oToolTip.Active = false;
                if (!oArgs.Data.GetDataPresent(typeof(DragDropOrders)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                DragDropOrders oData = (DragDropOrders)oArgs.Data.GetData(typeof(DragDropOrders));

                if (oData.Token != PRI_sToken || oData.AccountKey != PRI_sAccKey)
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                oArgs.Effect = DragDropEffects.Move;
                // DragEventArgs coordinates are in screen space, so they are converted to grid
                // client coordinates before hit-testing.
                oPoint = PRI_oGrid.PointToClient(new Point(oArgs.X, oArgs.Y));
                VisualGridElement oVisual = PRI_oGrid.GetVisualGridElementAtPoint(oPoint);
                if (oVisual != null)
                {
                    oDataCell = oVisual as DataCell;
                }
                // ShowHideDepth gets true when the pointer is off any cell or over a cell with
                // AllowDrop false, and false over a droppable data cell.
                if (oDataCell == null || oDataCell.AllowDrop == false)
                {
                    ShowHideDepth(true);
                }
                else
                {
                    ShowHideDepth(false);
                }
                Xceed.Grid.Cell oCell = oVisual as Xceed.Grid.Cell;
                if (oCell != null)
                {
                    oRow = oCell.ParentRow as Xceed.Grid.DataRow;
                    // Hovering the source row, whose Tag equals the payload price, changes neither
                    // the highlight nor the scroll. The test is plain string equality with no tick
                    // formatting.
                    if (oRow != null && oRow.Tag as string != oData.Price)
                    {
                        // Moving to a different row first restores the previous row through
                        // ResetBlackColor, which reads PRI_iSelRow, so the index may only be
                        // updated after that call.
                        if (PRI_iSelRow != oRow.Index) ResetBlackColor();
                        PRI_iSelRow = oRow.Index;
                        // For the PRI_iLast row SetRedColor uses a custom shade that never equals
                        // Color.Red, so this check lets SetRedColor run again on every drag-over
                        // event there; other rows are painted once.
                        if (((Xceed.Grid.GridElement)((Xceed.Grid.CellRow)oRow).Cells["Price"]).BackColor != Color.Red)
                        {
                            SetRedColor();
                        }
                        // When the hovered row is the first visible one, the data row at the index
                        // just before it is brought into view, so the grid scrolls back one row
                        // per event. Any other hovered row is brought into view itself.
                        if (oRow == PRI_oGrid.FirstVisibleRow)
                        {
                            if ((PRI_iSelRow > 0) && (PRI_iRows > 0))
                            {
                                ((GridElement)PRI_oGrid.DataRows[PRI_iSelRow - 1]).BringIntoView();
                            }
                        }
                        else
                        {
                            oRow.BringIntoView();
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Restores PRI_iSelRow's price cell. Rows whose index falls outside PRI_iTop..PRI_iBottom
        /// get InactivePriceColor and rows inside get the grid default; with PRI_iTop = 20 and
        /// PRI_iBottom = 40, row 15 turns inactive and row 30 is reset. An index outside
        /// 0..PRI_iRows-1, including -1, does nothing.
        /// </summary>
        private void ResetPriceBackColorDrag()
        {
            try
            {
                Xceed.Grid.Cell oCell;

                if (PRI_iSelRow >= 0 && PRI_iSelRow < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[PRI_iSelRow].Cells["Price"];
                }
                else return;
                if (PRI_iSelRow < PRI_iTop || PRI_iSelRow > PRI_iBottom)
                {
                    oCell.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
                else
                {
                    oCell.ResetBackColor();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same range rule, applied to the cell passed in and using the index of its parent
        /// DataRow.
        /// </summary>
        private void ResetPriceBackColorDrag(Xceed.Grid.Cell oCell)
        {
            try
            {
                Xceed.Grid.DataRow oRow = oCell.ParentRow as Xceed.Grid.DataRow;
                if (oRow.Index < PRI_iTop || oRow.Index > PRI_iBottom)
                {
                    oCell.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
                else
                {
                    oCell.ResetBackColor();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same range rule, applied to the Price cell of the given row, with no bounds check
        /// because the row is supplied directly.
        /// </summary>
        private void ResetPriceBackColorDrag(Xceed.Grid.DataRow oRow)
        {
            try
            {
                Xceed.Grid.Cell oCell = oRow.Cells["Price"];
                if (oRow.Index < PRI_iTop || oRow.Index > PRI_iBottom)
                {
                    oCell.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
                }
                else
                {
                    oCell.ResetBackColor();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Undoes the drag highlight on PRI_iSelRow. The PRI_iLast row goes back to LastPriceColor
        /// whatever the top and bottom range; other rows follow the range rule in
        /// ResetPriceBackColorDrag. PRI_iSelRow itself is not changed here, so callers update or
        /// clear it afterwards.
        /// </summary>
        private void ResetBlackColor()
        {
            try
            {
                if (PRI_iSelRow < 0 || PRI_iSelRow >= PRI_iRows) return;
                if (PRI_iLast == PRI_iSelRow)
                {
                    PRI_oGrid.DataRows[PRI_iSelRow].Cells["Price"].BackColor = AppMain.PUB_oGlobalOptions.LastPriceColor;
                    return;
                }
                ResetPriceBackColorDrag();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Paints PRI_iSelRow's price cell as the drop target, with the same bounds check as
        /// ResetBlackColor, which is the matching restore. The PRI_iLast row gets a fixed RGB shade
        /// and every other row gets Color.Red.
        /// </summary>
        private void SetRedColor()
        {
            try
            {
                if (PRI_iSelRow < 0 || PRI_iSelRow >= PRI_iRows) return;
                if (PRI_iLast == PRI_iSelRow)
                {
                    ((Xceed.Grid.GridElement)((Xceed.Grid.CellRow)PRI_oGrid.DataRows[PRI_iSelRow]).Cells["Price"]).BackColor = Color.FromArgb(188, 32, 4);
                    return;
                }
                ((Xceed.Grid.GridElement)((Xceed.Grid.CellRow)PRI_oGrid.DataRows[PRI_iSelRow]).Cells["Price"]).BackColor = Color.Red;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns false after showing a message that names the order by its field 15 when an order
        /// whose field 30 is "SLMT" fails EZPlaceOrder.ValidateStpLimPrice for the proposed
        /// trigger. That check receives fields 40 and 23, the new trigger and whether field 19 is
        /// "B". Orders with any other field 30 pass unchecked, and an exception also yields false,
        /// so the modification is skipped.
        /// </summary>
        private bool ValidateStopLimit(OrderRecord oOrder, string sNewTrigPrice)
        {
            try
            {
                if (oOrder.Get(30) == "SLMT")
                {
                    string sMsg = EZPlaceOrder.ValidateStpLimPrice(oOrder.Get(40), oOrder.Get(23), sNewTrigPrice,
                        oOrder.Get(19) == "B");
                    if (sMsg != null)
                    {
                        AppMain.pMessage("Order: " + oOrder.Get(15) + "\n" + sMsg);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Completes a drag. After the same token and account check as oCell_DragOver, it hit-tests
        /// the drop point, makes the drop cell current and clears the highlight. It then finds the
        /// source row in PRI_oTags under the tick-formatted payload price and takes the orders of
        /// the dragged kind from that row's Orders, Stops or If Touched cell.
        /// </summary>
        private void oCell_DragDrop(object oSender, System.Windows.Forms.DragEventArgs oArgs)
        {
            try
            {
                Point oPoint;
                DataRow oRow, oNewRow;
                Xceed.Grid.Cell oCell;
                VisualGridElement oVisual;
                SortedList<string, OBOrderType> oOrders = null;

                if (!oArgs.Data.GetDataPresent(typeof(DragDropOrders)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                DragDropOrders oData = (DragDropOrders)oArgs.Data.GetData(typeof(DragDropOrders));
                if (oData.Token != PRI_sToken || oData.AccountKey != PRI_sAccKey)
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }
                oArgs.Effect = DragDropEffects.Move;
                oPoint = PRI_oGrid.PointToClient(new Point(oArgs.X, oArgs.Y));
                oVisual = PRI_oGrid.GetVisualGridElementAtPoint(oPoint);
                if ((oCell = oVisual as Xceed.Grid.Cell) == null) return;
                if ((oRow = oCell.ParentRow as DataRow) == null) return;
                // The current row and cell move to the drop target before the checks below, so
                // they change even for drops that end without modifying anything.
                oRow.BringIntoView();
                PRI_oGrid.CurrentRow = oRow;
                PRI_oGrid.CurrentCell = oCell;
                // Setting PRI_iSelRow to -1 after restoring its colour means the next drag starts
                // with no highlight left to undo.
                if (PRI_iSelRow != -1)
                {
                    ResetBlackColor();
                    PRI_iSelRow = -1;
                }

                OrderCount oCount;
                // The drop row's Tag holds its price string. Both it and the payload price pass
                // through CalTick.GetInTickFormat before being used as PRI_oTags keys, while the
                // same-price test below compares the raw strings.
                string sOldPrice = oRow.Tag as string;
                string sNewPrice = CalTick.GetInTickFormat(PRI_sToken, oData.Price), sKey;

                sKey = CalTick.GetInTickFormat(PRI_sToken, sOldPrice);
                if (!PRI_oTags.ContainsKey(sKey)) return;
                if (sOldPrice == oData.Price) return;
                if (!PRI_oTags.ContainsKey(sNewPrice)) return;
                oNewRow = PRI_oTags[sNewPrice];
                switch (oData.OrderType)
                {
                    case DragOrderType.Limit:
                        oCount = oNewRow.Cells["Orders"].Tag as OrderCount;
                        if (oCount != null) oOrders = oCount.oOrders;
                        break;
                    case DragOrderType.Stop:
                        oCount = oNewRow.Cells["Stops"].Tag as OrderCount;
                        if (oCount != null) oOrders = oCount.oOrders;
                        break;
                    case DragOrderType.Touch:
                        oCount = oNewRow.Cells["If Touched"].Tag as OrderCount;
                        if (oCount != null) oOrders = oCount.oOrders;
                        break;
                }
                // A drop onto a price missing from PRI_oTags, onto the source price, or with no
                // OrderCount or no orders in the source cell ends without any change.
                if (oOrders == null || oOrders.Count == 0) return;

                // With order confirmation on, the question names the tick-formatted drop price and
                // warns when more than one order sits at the source. Two limit orders dragged to
                // 101.25 ask "Modify order price to 101.25?" followed by the multiple-orders line,
                // while stop and touch drags say "trigger price". Any answer but OK aborts.
                if (Def.PRI_oChkOrderConfirm.Checked)
                {
                    string sMsg;
                    if (oData.OrderType == DragOrderType.Limit)
                    {
                        sMsg = "Modify order price to ";
                    }
                    else
                    {
                        sMsg = "Modify trigger price to ";
                    }
                    if (oOrders.Count > 1)
                    {
                        sMsg += sKey + "? \nThis will affect multiple" + " orders.";
                    }
                    else
                    {
                        sMsg += sKey + "? ";
                    }
                    if (AppMain.pMessage(sMsg, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                    {
                        return;
                    }
                }
                // The source row becomes oOldRow, the drop row becomes oNewRow, and the drop row's
                // unformatted Tag price becomes sNewPrice in oCell_DragDrop2.
                oCell_DragDrop2(oData, oOrders, oNewRow, oRow, sOldPrice);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Splits a bracket exit key at its last "t" when bTarget is true, otherwise at its last
        /// "s", into the basket id before it and the level after it. With bTarget true, "AB7t2"
        /// gives basket "AB7" and level "2". It returns false when the letter is absent or nothing
        /// precedes it. A letter at the very end returns true with an empty level, which
        /// ModifyBracketExit rejects. Both outputs are set before the try, so they are defined even
        /// when a null key throws.
        /// </summary>
        public static bool ExtractBasketFromBrExit(string sKey, bool bTarget, out string sBasketId, out string sLevel)
        {
            sBasketId = String.Empty;
            sLevel = string.Empty;
            try
            {
                int iIndex;
                if (bTarget)
                {
                    iIndex = sKey.LastIndexOf("t");
                }
                else
                {
                    iIndex = sKey.LastIndexOf("s");
                }
                if (iIndex == -1) return false;
                sBasketId = sKey.Substring(0, iIndex);
                sLevel = sKey.Substring(iIndex + 1);
                if (String.IsNullOrEmpty(sBasketId)) return false;
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Moves one level of a bracket exit by sending a level update request rather than
        /// modifying an order. The key is split into basket and level, and the basket must be in
        /// oStore and in the order store, with the account in the account store. The basket's
        /// price, field 23 when the basket is in PRI_oLimitList and field 29 otherwise, is mapped
        /// to a display row through PRI_oBookKeeper and BookToDisplay. An unparsable price returns
        /// silently.
        /// </summary>
        private void ModifyBracketExit(SortedList<string, SortedList<string, BracketOrder>> oStore, string sKey, DataRow oOldRow, DataRow oRow, bool bTarget)
        {
            try
            {
                OmneRequestInfo oRequest;
                OmneRequestParams oParams;
                string sFcmId, sPrice, sInstId, sBasketId, sLevel;
                AccountRecord A;
                OrderRecord oOrder;
                double dOldPrice;

                if (string.IsNullOrEmpty(PRI_sAccKey)) return;
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out A)) return;

                if (!ExtractBasketFromBrExit(sKey, bTarget, out sBasketId, out sLevel)) return;
                if (!oStore.ContainsKey(sBasketId)) return;
                if (String.IsNullOrEmpty(sLevel)) return;

                if (!AppMain.PUB_oOrderStore.Contains(sBasketId, out oOrder)) return;
                if (PRI_oLimitList.ContainsKey(sBasketId))
                {
                    sPrice = oOrder.Get(23);
                }
                else
                {
                    sPrice = oOrder.Get(29);
                }
                if (string.IsNullOrEmpty(sPrice)) return;

                if (!Double.TryParse(sPrice, out dOldPrice)) return;
                int iOldRow = this.BookToDisplay(this.PRI_oBookKeeper.row(dOldPrice));

                int iDiff;
                // The sign of the distance depends on which side of the source row the basket's
                // own row lies. With iOldRow 10, source row 15 and drop row 18 the offset is 8;
                // with iOldRow 20, source 15 and drop 12 it is also 8. With iOldRow 10, source 15
                // and drop 9 it is -1, so nothing is sent.
                if (iOldRow < oOldRow.Index)
                {
                    iDiff = oRow.Index - iOldRow;
                }
                else
                {
                    iDiff = iOldRow - oRow.Index;
                }
                if (iDiff <= 0) return;

                // The request name depends on bTarget. Five parameters are shared by both kinds:
                // the login details' sFCMID, the account's fields 6 and 24, the basket id and the
                // level. A sixth carries the row offset as a string, under a key that also depends
                // on bTarget.
                oRequest = new OmneRequestInfo();
                if (bTarget)
                {
                    oRequest.PUB_sRequestName = "update_target_bracket_level";
                }
                else
                {
                    oRequest.PUB_sRequestName = "update_stop_bracket_level";
                }
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequest.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54014;
                sFcmId = A.Get(6);
                oParams.PUB_sValue = sFcmId;
                oRequest.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54008;
                sInstId = A.Get(24);
                oParams.PUB_sValue = sInstId;
                oRequest.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10300;
                oParams.PUB_sValue = sBasketId;
                oRequest.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54244;
                oParams.PUB_sValue = sLevel;
                oRequest.PUB_oRequestParams.Add(oParams);

                if (bTarget)
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 54456;
                    oParams.PUB_sValue = iDiff.ToString();
                    oRequest.PUB_oRequestParams.Add(oParams);
                }
                else
                {
                    oParams = new OmneRequestParams();
                    oParams.PUB_iMnmIdKey = 54458;
                    oParams.PUB_sValue = iDiff.ToString();
                    oRequest.PUB_oRequestParams.Add(oParams);
                }
                // The form itself is passed as the second argument, and the returned request is
                // stored in PRI_oRq3, replacing whatever was stored there before.
                AppMain.PUB_oOmneConn.putINTRequest(oRequest, this, null, out PRI_oRq3);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies the drop to each order at the source price, according to the drag kind and each
        /// order's OBOrderType. Regular orders go out through ModifyOrder or ModifyStop, quotes
        /// through QuoteManager, and bracket exits through ModifyBracketExit. Unconfirmed OCO
        /// orders only change their copy in PRI_oOCO, followed by doUpdateOrders. Types not listed
        /// for a drag kind are skipped silently.
        /// </summary>
        private void oCell_DragDrop2(DragDropOrders oData, SortedList<string, OBOrderType> oOrders, DataRow oOldRow, DataRow oNewRow, string sNewPrice)
        {
            try
            {
                string sKey, sWindowName = GetWindowName() + ", Drag-Drop";
                OrderRecord oOrder;
                switch (oData.OrderType)
                {
                    case DragOrderType.Limit:
                        for (int i = 0; i < oOrders.Count; i++)
                        {
                            sKey = oOrders.Keys[i];
                            switch (oOrders.Values[i])
                            {
                                // A limit drag moves bracket targets but leaves bracket stops
                                // alone; stops move only in a stop drag.
                                case OBOrderType.BracketExitTargetBuy:
                                case OBOrderType.BracketExitTargetSell:
                                    this.ModifyBracketExit(PRI_oTargets, sKey, oOldRow, oNewRow, true);
                                    break;
                                case OBOrderType.BracketExitStopBuy:
                                case OBOrderType.BracketExitStopSell:
                                    break;
                                // Unconfirmed OCO orders get field 23 rewritten in place, and
                                // doUpdateOrders runs once for each such order. A key missing from
                                // PRI_oOCO continues the for loop, not just the switch.
                                case OBOrderType.UnConfirmedOCO:
                                    if (!PRI_oOCO.TryGetValue(sKey, out oOrder)) continue;
                                    oOrder.Set(23, sNewPrice);
                                    doUpdateOrders();
                                    break;
                                case OBOrderType.Regular:
                                    ModifyOrder(sKey, sNewPrice, sWindowName);
                                    break;
                                case OBOrderType.BidQuote:
                                case OBOrderType.AskQuote:
                                    // Quotes pass the order type itself, -1 and the new price to
                                    // QuoteManager.ModifyQuote.
                                    QuoteManager.ModifyQuote(sKey, oOrders.Values[i], -1, sNewPrice);
                                    break;
                            }
                        }
                        break;
                    case DragOrderType.Stop:
                        for (int i = 0; i < oOrders.Count; i++)
                        {
                            sKey = oOrders.Keys[i];
                            switch (oOrders.Values[i])
                            {
                                case OBOrderType.BracketExitStopBuy:
                                case OBOrderType.BracketExitStopSell:
                                    this.ModifyBracketExit(PRI_oStops, sKey, oOldRow, oNewRow, false);
                                    break;
                                // In a stop drag the OCO order goes through ValidateStopLimit
                                // before field 29 is rewritten. A failing order is skipped and the
                                // rest of the list still runs.
                                case OBOrderType.UnConfirmedOCO:
                                    if (!PRI_oOCO.TryGetValue(sKey, out oOrder)) continue;

                                    if (!ValidateStopLimit(oOrder, sNewPrice))
                                    {
                                        continue;
                                    }
                                    oOrder.Set(29, sNewPrice);
                                    doUpdateOrders();
                                    break;
                                case OBOrderType.Regular:
                                    ModifyStop(sKey, sNewPrice, sWindowName);
                                    break;
                            }
                        }
                        break;
                    // A touch drag ignores quotes and all bracket exits. Its OCO branch rewrites
                    // field 29 without ValidateStopLimit, while regular orders still go through
                    // ModifyStop, which does validate.
                    case DragOrderType.Touch:
                        for (int i = 0; i < oOrders.Count; i++)
                        {
                            sKey = oOrders.Keys[i];
                            switch (oOrders.Values[i])
                            {
                                case OBOrderType.BidQuote:
                                case OBOrderType.AskQuote:
                                case OBOrderType.BracketExitTargetBuy:
                                case OBOrderType.BracketExitTargetSell:
                                case OBOrderType.BracketExitStopBuy:
                                case OBOrderType.BracketExitStopSell:
                                    break;
                                case OBOrderType.UnConfirmedOCO:
                                    if (!PRI_oOCO.TryGetValue(sKey, out oOrder)) continue;
                                    oOrder.Set(29, sNewPrice);
                                    doUpdateOrders();
                                    break;
                                case OBOrderType.Regular:
                                    ModifyStop(sKey, sNewPrice, sWindowName);
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends a price change for an order found in the global order store and ignores unknown
        /// keys. Apart from validation, the final false is the only difference from the call in
        /// ModifyStop.
        /// </summary>
        private void ModifyOrder(string sKey, string sNewPrice, string sWindowName)
        {
            try
            {
                OrderRecord oOrder;
                if (!AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
                {
                    return;
                }
                AppMain.PUB_oOmneConn.ModifyOrder(oOrder, sNewPrice, sWindowName, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Works like ModifyOrder but first validates stop-limit orders, and passes true as the
        /// last argument of the connection's ModifyOrder.
        /// </summary>
        private void ModifyStop(string sKey, string sNewPrice, string sWindowName)
        {
            try
            {
                OrderRecord oOrder;
                if (!AppMain.PUB_oOrderStore.Contains(sKey, out oOrder)) return;
                if (!ValidateStopLimit(oOrder, sNewPrice))
                {
                    return;
                }
                AppMain.PUB_oOmneConn.ModifyOrder(oOrder, sNewPrice, sWindowName, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Paints vertical connector lines in the cell's left margin for each OCO link that spans
        /// this row, plus a short horizontal tick on rows that hold a linked order. It returns at
        /// once in classic mode, when either link list is empty, or when the row index lies outside
        /// the first and last keys of PRI_oOCOLinksAll.
        /// </summary>
        private void oOrder_BorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                if (PRI_bClassic) return;
                if (PRI_oOCOLinks.Count == 0 || PRI_oOCOLinksAll.Count == 0) return;

                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;
                Xceed.Grid.DataRow oRow = oCell.ParentRow as Xceed.Grid.DataRow;
                Rectangle oBounds = oArgs.ClientRectangle;
                LinkedOrder oLink;
                Color oColor;
                int iIndex = oRow.Index, iFrom, iTo;
                if (iIndex < PRI_oOCOLinksAll.Keys[0] || iIndex > PRI_oOCOLinksAll.Keys[PRI_oOCOLinksAll.Count - 1])
                {
                    return;
                }

                for (int i = 0; i < PRI_oOCOLinks.Count; i++)
                {
                    oLink = PRI_oOCOLinks.Values[i];
                    // A link with one order has nothing to join. Each link spans from its first to
                    // its last Orders key, and its line sits at oBounds.Left - 1 - iOffset, so
                    // links with different offsets are drawn side by side.
                    if (oLink.Orders.Count <= 1) continue;
                    iFrom = oLink.Orders.Keys[0];
                    iTo = oLink.Orders.Keys[oLink.Orders.Count - 1];
                    if (iIndex < iFrom || iIndex > iTo) continue;

                    // BuyColor is used when the buy count covers every order in the link,
                    // SellColor when the sell count does, and PaleGreen otherwise; for a
                    // three-order link, three buys give BuyColor and two buys with one sell give
                    // PaleGreen.
                    if (oLink.iBuyCount >= oLink.Orders.Count)
                    {
                        oColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    }
                    else if (oLink.iSellCount >= oLink.Orders.Count)
                    {
                        oColor = AppMain.PUB_oGlobalOptions.SellColor;
                    }
                    else
                    {
                        oColor = Color.PaleGreen;
                    }
                    // The first row draws the line from half the bounds height downward, the last
                    // row from the top down to that point, and member rows between them the full
                    // height. All three add a tick of width iOffset + 1, while rows inside the
                    // span without an order get only the vertical line. Member rows present in
                    // PRI_oOCOLinksAll record the link colour there and the link's entry for the
                    // row in PRI_oOCOLinksAllTp.
                    if (iIndex == iFrom)
                    {
                        oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, (int)(oBounds.Height / 2) + 1, 1, oBounds.Height + 2);
                        oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, (int)(oBounds.Height / 2) + 1, oLink.iOffset + 1, 1);

                        if (PRI_oOCOLinksAll.ContainsKey(iIndex))
                        {
                            PRI_oOCOLinksAll[iIndex] = oColor;
                            PRI_oOCOLinksAllTp[iIndex] = oLink.Orders[iIndex];
                        }
                    }
                    else if (iIndex == iTo)
                    {
                        oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, oBounds.Top - 1, 1, (int)(oBounds.Height / 2) + 3);
                        oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, (int)(oBounds.Height / 2) + 1, oLink.iOffset + 1, 1);
                        if (PRI_oOCOLinksAll.ContainsKey(iIndex))
                        {
                            PRI_oOCOLinksAll[iIndex] = oColor;
                            PRI_oOCOLinksAllTp[iIndex] = oLink.Orders[iIndex];
                        }
                    }
                    else
                    {
                        if (oLink.Orders.ContainsKey(iIndex))
                        {
                            oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, oBounds.Top - 1, 1, oBounds.Height + 2);
                            oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, (int)(oBounds.Height / 2) + 1, oLink.iOffset + 1, 1);
                            if (PRI_oOCOLinksAll.ContainsKey(iIndex))
                            {
                                PRI_oOCOLinksAll[iIndex] = oColor;
                                PRI_oOCOLinksAllTp[iIndex] = oLink.Orders[iIndex];
                            }
                        }
                        else
                        {
                            oArgs.Graphics.FillRectangle(new SolidBrush(oColor), oBounds.Left - 1 - oLink.iOffset, oBounds.Top - 1, 1, oBounds.Height + 2);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
