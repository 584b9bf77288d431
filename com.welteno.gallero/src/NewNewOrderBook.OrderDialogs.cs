/*
 * Paints the order column of the book grid, and turns left clicks and pull requests into order
 * actions. The paint handler lays out the row's order text, stop entry and if-touched entry on one
 * line, and records a hit rectangle for each piece. The click handlers all run the same checks in
 * the same order: symbol, account or account template, duration, non-zero size, bracket, then
 * order tag. After the checks they either send the order through the shared
 * AppMain.PUB_oConfirmOrder object or open an EZPlaceOrder form when order confirmation is
 * checked. Each handler catches its exceptions and writes them to the common log, so a failure
 * never reaches the grid or the form's event loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.prideren.zenderix;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero {
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify {



        #region OrderPaint

        /// <summary>
        /// Draws the order cell, the row's Stops cell and the row's If Touched cell as one centred
        /// line: each piece is measured, the total width decides the start point, and then each
        /// piece is drawn in list order. It also stores on the cell a ToPaint list with a rectangle
        /// for each piece, so other code can tell which piece lies under a point.
        /// </summary>
        private void oOrder_Paint(Object oSender, GridPaintEventArgs oArgs) {
            try {
                // In classic mode this handler draws nothing, and the grid's normal painting is
                // left as it is.
                if (PRI_bClassic) {
                    return;
                }

                Font oFont;
                float fWidth = 0, fHeight = 0;

                float fLeft, fTop;
                Rectangle rcRect;
                CustomDataCell oCell;
                Cell oStop, oTouch;
                List<ToPaint> oList = null;
                DataRow oRow;

                // The sender is cast straight to CustomDataCell, so this handler must only be
                // attached to cells of that type.
                oCell = (oSender as CustomDataCell);
                oRow = (oCell.ParentRow as DataRow);
                // The sibling cells are found by column caption, so the row must have columns
                // named exactly "Stops" and "If Touched".
                oStop = oRow.Cells["Stops"];
                oTouch = oRow.Cells["If Touched"];

                oFont = oCell.Font;
                rcRect = oArgs.ClientRectangle;

                // A piece is only laid out when its cell has a Tag. The order cell goes first, so
                // it is the first entry unless a later piece is inserted ahead of it.
                if (oCell.Tag != null) {
                    if (oList == null) {
                        oList = new List<ToPaint>();
                    }

                    ToPaint oToPaint = new ToPaint();
                    oToPaint.oCell = oCell;
                    oToPaint.sText = oCell.GetTextToPaint();
                    oToPaint.oSize = oArgs.Graphics.MeasureString(oToPaint.sText, oFont);
                    oToPaint.fWidth = oToPaint.oSize.Width;

                    // The line height comes from the first piece measured. All pieces use the same
                    // font, so one height is enough to centre the line vertically.
                    if (fHeight == 0) {
                        fHeight = oToPaint.oSize.Height;
                    }
                    
                    // Only pieces with text add to the total width and join the list, so fWidth is
                    // the sum used for horizontal centring below.
                    if (oToPaint.sText != null) {
                        fWidth += oToPaint.fWidth;
                        oList.Add(oToPaint);
                    }
                }

                int iLinkTp;

                // The stop piece carries the stop image and adds the image width to its own width.
                if (oStop.Tag != null) {
                    if (oList == null) {
                        oList = new List<ToPaint>();
                    }

                    ToPaint oToPaint = new ToPaint();
                    oToPaint.oCell = oStop;
                    oToPaint.sText = oStop.GetTextToPaint();
                    oToPaint.oSize = oArgs.Graphics.MeasureString(oToPaint.sText, oFont);
                    oToPaint.oImage = PRI_oStop;
                    oToPaint.fWidth = oToPaint.oSize.Width + PRI_oStop.Width;
                    // The stop piece uses its own margins: 2 pixels before the image (iMLeft) and
                    // -1 pixel after it (iMRight).
                    oToPaint.iMRight = -1;
                    oToPaint.iMLeft = 2;

                    if (fHeight == 0) {
                        fHeight = oToPaint.oSize.Height;
                    }

                    if (oToPaint.sText != null) {
                       fWidth += oToPaint.fWidth;

                        // The length check keeps sText[1] in range when the second character is
                        // tested.
                        if (oToPaint.sText.Length > 1) {
                            // A stop text that starts with '(' or 'o', or whose second character
                            // is '[', can be moved to the front. This needs the list to already
                            // hold a piece and the row's entry in PRI_oOCOLinksAllTp to be 2.
                            // Otherwise the stop piece goes after the order text.
                            if (oToPaint.sText[0] == '(' || oToPaint.sText[0] == 'o' || oToPaint.sText[1] == '[') {
                                if (oList.Count > 0 && PRI_oOCOLinksAllTp.TryGetValue(oRow.Index, out iLinkTp) && iLinkTp == 2) {
                                    oList.Insert(0, oToPaint);
                                } else {
                                    oList.Add(oToPaint);
                                }
                            } else {
                                oList.Add(oToPaint);
                            }
                        } else {
                            oList.Add(oToPaint);
                        }
                    }
                }

                // The if-touched piece is built the same way as the stop piece, but with the hand
                // image and margins of -1 before and 0 after.
                if (oTouch.Tag != null) {
                    if (oList == null) {
                        oList = new List<ToPaint>();
                    }

                    ToPaint oToPaint = new ToPaint();
                    oToPaint.oCell = oTouch;
                    oToPaint.sText = oTouch.GetTextToPaint();
                    oToPaint.oSize = oArgs.Graphics.MeasureString(oToPaint.sText, oFont);
                    oToPaint.oImage = PRI_oHand;
                    oToPaint.fWidth = oToPaint.oSize.Width + PRI_oHand.Width;
                    oToPaint.iMLeft = -1;
                    oToPaint.iMRight = 0;
                    
                    if (fHeight == 0) {
                        fHeight = oToPaint.oSize.Height;
                    }

                    if (oToPaint.sText != null) {
                        fWidth += oToPaint.fWidth;

                        if (oToPaint.sText.Length > 1) {
                            if (oToPaint.sText[0] == '(' || oToPaint.sText[0] == 'o' || oToPaint.sText[1] == '[') {
                                // Same front-insertion rule as the stop piece, but it fires on a
                                // link type of 1 instead of 2. Which of the two pieces leads is
                                // chosen by the row's entry in PRI_oOCOLinksAllTp.
                                if (oList.Count > 0 && PRI_oOCOLinksAllTp.TryGetValue(oRow.Index, out iLinkTp) && iLinkTp == 1) {
                                    oList.Insert(0, oToPaint);
                                } else {
                                    oList.Add(oToPaint);
                                }
                            } else {
                                oList.Add(oToPaint);
                            }
                        } else {
                            oList.Add(oToPaint);
                        }
                    }
                }

                // The list is stored before the early return. When none of the three cells has a
                // Tag, the cell's list is set to null.
                oCell.PUB_oCellList = oList;

                // A zero height means nothing was measured, so the cell is left unpainted.
                if (fHeight == 0) {
                    return;
                }
                
                // Centres the line, clamped at 0 when it is wider than the cell. Example: a
                // 100-pixel cell with 60 pixels of content starts at 20; a 20-pixel-high cell with
                // 14-pixel text gets fTop 3. The margins and the 2-pixel gaps are not counted in
                // fWidth.
                fLeft = (rcRect.Width - fWidth) / 2;
                if (fLeft < 0) {
                    fLeft = 0;
                }

                fTop = (rcRect.Height - fHeight) / 2;
                if (fTop < 0) {
                    fTop = 0;
                }

                // The whole cell is cleared with the row's back colour before drawing.
                oArgs.Graphics.FillRectangle(new SolidBrush(oRow.BackColor), rcRect);

                Color oOCOColor;
                // When the row has an OCO colour, a 1-pixel line is drawn in that colour from the
                // left edge to where the content starts, just below the vertical middle.
                if (PRI_oOCOLinksAll.TryGetValue(oRow.Index, out oOCOColor)) {
                    oArgs.Graphics.FillRectangle(new SolidBrush(oOCOColor), 0, oArgs.ClientRectangle.Height / 2 + 1, fLeft, 1);
                }

                // fLeft is the drawing cursor. Each piece moves it forward, and the next piece
                // starts where the previous one's right edge was set.
                for (int iX = 0; iX < oList.Count; iX++) {
                    ToPaint oToPaint = oList[iX];

                    // The first piece's hit rectangle starts at the cell's left edge and the last
                    // piece's ends at its right edge, so together the rectangles cover the full
                    // cell width.
                    if (iX == 0) {
                        oToPaint.fLeft = 0;
                    } else {
                        oToPaint.fLeft = fLeft;
                    }

                    // A piece with an image gets its left margin (except the first piece), has its
                    // image drawn, and then moves past the image width plus its right margin, so
                    // its text follows the image.
                    if (oToPaint.oImage != null) {
                        if (iX != 0) {
                            fLeft += oToPaint.iMLeft;
                        }
                        
                        // The image is drawn one pixel above the text baseline offset.
                        oArgs.Graphics.DrawImage(oToPaint.oImage, new PointF(fLeft, fTop - 1));
                        fLeft += oToPaint.oImage.Width + oToPaint.iMRight;
                    } else {
                        // Text-only pieces after the first get a 2-pixel gap, and their hit
                        // rectangle starts after that gap.
                        if (iX != 0) {
                            fLeft += 2;
                            oToPaint.fLeft = fLeft;
                        }
                    }

                    if (iX == (oList.Count - 1)) {
                        oToPaint.fRight = rcRect.Right;
                    } else {
                        oToPaint.fRight = fLeft + oToPaint.oSize.Width;
                    }

                    // The rectangle spans the full cell height, and its width comes from the float
                    // edges cut to whole pixels.
                    oToPaint.oRect = new Rectangle((int)oToPaint.fLeft, 0, (int)(oToPaint.fRight - oToPaint.fLeft), rcRect.Height);

                    // When the mouse is over this piece its text is drawn underlined. The font is
                    // reset for each piece, so only the hovered piece is underlined.
                    if (oToPaint.oRect.Contains(oCell.PointToClient(Control.MousePosition))) {
                        oFont = new Font(oFont, FontStyle.Underline);
                    } else {
                        oFont = oCell.Font;
                    }

                    // Each piece is drawn in the fore colour of its own source cell, not the order
                    // cell's colour.
                    oArgs.Graphics.DrawString(oToPaint.sText, oFont, new SolidBrush(oToPaint.oCell.ForeColor), fLeft, fTop);
                    // The cursor jumps to this piece's right edge. After the last piece that is
                    // the cell's right side.
                    fLeft = oToPaint.fRight;
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oOrder_Paint_Old(Object oSender, GridPaintEventArgs oArgs) {
        }

        /// <summary>
        /// Draws the stop image in a Stops cell only when the cell has a Tag, with a half-pixel
        /// offset.
        /// </summary>
        private void oStop_Paint(Object oSender, GridPaintEventArgs oArgs) {
            try {
                Cell oCell = (oSender as Cell);

                if (oCell.Tag != null) {
                    oArgs.Graphics.DrawImage(PRI_oStop, new PointF(0.5f, -0.5f));
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Draws the stop image in the column header cell on every paint, whatever the cell's
        /// state.
        /// </summary>
        private void oStopCM_Paint(Object oSender, GridPaintEventArgs oArgs) {
            try {
                Cell oCell = (oSender as ColumnManagerCell);
                oArgs.Graphics.DrawImage(PRI_oStop, new PointF(-0.5f, -0.5f));
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Draws the hand image in an If Touched cell only when the cell has a Tag.
        /// </summary>
        private void oTouch_Paint(Object oSender, GridPaintEventArgs oArgs) {
            try {
                Cell oCell = (oSender as Cell);

                if (oCell.Tag != null) {
                    oArgs.Graphics.DrawImage(PRI_oHand, new PointF(0, -0.5f));
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region DragDrop

        /// <summary>
        /// When a drag leaves a cell, clears the row highlight set during the drag and, if the
        /// mouse is not over a cell that accepts drops, shows the depth again.
        /// </summary>
        private void oCell_DragLeave(Object oSender, EventArgs oArgs) {
            try {
                // The index is checked against PRI_iRows before it is used, so a second leave
                // event after the reset below returns here.
                if (PRI_iSelRow < 0 || PRI_iSelRow >= PRI_iRows) {
                    return;
                }

                // The Price cell is fetched while PRI_iSelRow still points at the highlighted row,
                // before it is set to -1.
                Cell oCell = (PRI_oGrid.DataRows[PRI_iSelRow] as CellRow).Cells["Price"];
                ResetBlackColor();
                PRI_iSelRow = -1;

                DataCell oDragCell = null;
                // The grid element under the current mouse position decides whether the drag has
                // moved onto another drop target.
                VisualGridElement oMousePoint = PRI_oGrid.GetVisualGridElementAtPoint(PRI_oGrid.PointToClient(Control.MousePosition));
                if (oMousePoint != null) {
                    oDragCell = (oMousePoint as DataCell);
                }

                // Depth is only shown again when the pointer is over no data cell, or over one
                // with AllowDrop off. Moving onto another drop cell leaves it as it is.
                if (oDragCell == null || !oDragCell.AllowDrop) {
                    ShowHideDepth(true);
                }

                // The Price cell is repainted so the cleared highlight shows.
                if (oCell != null) {
                    oCell.Invalidate();
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region PulLOrders

        /// <summary>
        /// Shows a modal OBOrderDetails dialog for the given orders and acts on each order the user
        /// keeps selected, according to its order type.
        /// </summary>
        private void ShowPullOrderDialog(SortedList<String, OBOrderType> oOrders) {
            try {
                OBOrderDetails oOrderDetails = new OBOrderDetails(oOrders, PRI_oOCO, GetWindowName());
                // Cancel returns without acting on any order.
                DialogResult dr = oOrderDetails.ShowDialog();

                if (dr == DialogResult.Cancel) {
                    return;
                }

                SortedList<String, OBOrderType> oFinalOrders = oOrderDetails.SelectedOrders;

                // Orders are visited in key order of the SortedList. An exception thrown inside
                // RemoveOCOOrder or ExtractBasketFromBrExit ends the loop, so later orders are
                // left untouched. PullOrder catches its own errors, so a failure there does not
                // stop the loop.
                for (int iX = 0; iX < oFinalOrders.Count; ++iX) {
                    String sOrderKey = oFinalOrders.Keys[iX];

                    switch (oFinalOrders[sOrderKey]) {
                        // An unconfirmed OCO order is removed through RemoveOCOOrder rather than
                        // pulled.
                        case OBOrderType.UnConfirmedOCO:
                            RemoveOCOOrder(sOrderKey, true);
                            break;

                        case OBOrderType.Regular:
                            PullOrder(sOrderKey);
                            break;

                        // For a bracket exit stop, the entry order key is taken from the exit key
                        // and the entry order is pulled instead of the exit. The false argument
                        // separates this case from the target exits below.
                        case OBOrderType.BracketExitStopBuy:
                        case OBOrderType.BracketExitStopSell: {
                                String sEntryKey, sEntryLinkKey;
                                if (ExtractBasketFromBrExit(sOrderKey, false, out sEntryKey, out sEntryLinkKey)) {
                                    PullOrder(sEntryKey);
                                }
                            } break;

                        // Target exits use the same lookup with true. Order types not listed in
                        // this switch are skipped.
                        case OBOrderType.BracketExitTargetBuy:
                        case OBOrderType.BracketExitTargetSell: {
                                String sEntryKey, sEntryLinkKey;
                                if (ExtractBasketFromBrExit(sOrderKey, true, out sEntryKey, out sEntryLinkKey)) {
                                    PullOrder(sEntryKey);
                                }
                            } break;
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends a pull request for one working order, and skips it when a request with the same
        /// record value in field 93 has already been recorded in PRI_oOrderOprIds.
        /// </summary>
        private void PullOrder(string sKey) {
            try {
                OrderRecord oOrderRec;

                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrderRec)) {
                    AccountRecord oAccountRec;
                    // A non-empty value in field 93 serves as a duplicate guard: the first call
                    // records it, and any later call with the same value returns before sending.
                    String sWorK = oOrderRec.Get(93);
                    if (sWorK.Length > 0) {
                        if (PRI_oOrderOprIds.ContainsKey(sWorK)) {
                            return;
                        }
                        PRI_oOrderOprIds.Add(sWorK, null);
                    }

                    // The account record is looked up from field 69 of the order. Its field 6 is
                    // passed to the pull request below.
                    AppMain.PUB_oAccountStore.Contains(oOrderRec.Get(69), out oAccountRec);

                    // The field 93 value is recorded before this check, so an order that is no
                    // longer working still has its value recorded.
                    if (!AppMain.PUB_oOrderStore.IsWorking(sKey)) {
                        return;
                    }
                    // Only a return of 1 from pullSingleOrder writes the pull log entry.
                    if (AppMain.PUB_oOmneConn.pullSingleOrder(oOrderRec.Get(2), AppMain.PUB_oLoginDetails.sFCMID, oAccountRec.Get(6), AppMain.PUB_oLoginDetails.sUserType, sKey, GetWindowName(), this, "None") == 1) {
                        CommonRRStub.PullOrderLog(oOrderRec, sKey, GetWindowName());
                    }
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region ShowPlaceOrder

        /// <summary>
        /// Handles a left click that places a stop order at the clicked price, either straight
        /// through PUB_oConfirmOrder or through an EZPlaceOrder form when order confirmation is
        /// checked.
        /// </summary>
        private void ShowStopOrder(System.Windows.Forms.MouseButtons oButton, String sPriceType, string sDispPrice, string sPrice) {
            try {
                decimal mQty;
                bool bLowDisp = false;

                // Other mouse buttons are ignored, and the tooltip stays active for them.
                if (oButton != System.Windows.Forms.MouseButtons.Left) {
                    return;
                }

                PRI_oToolTip.Active = false;

                // The checks run in a fixed order and stop at the first failure. Most show a
                // message and move focus to the control that needs fixing.
                if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken)) {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return;
                }

                // In account template mode the template check replaces the single-account check.
                // Any result other than 1 aborts silently here.
                if (PRI_bAccTemplate) {
                    if (ValidateAccTemplate() != 1) {
                        return;
                    }
                } else {
                    if (PRI_oCbAccounts.SelectedItem == null) {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return;
                    }
                }

                // An empty duration box is reported as the exchange being unavailable.
                if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text)) {
                    AppMain.pMessage("Exchange not available");
                    Def.PRI_oCbDuration.Select();
                    Def.PRI_oCbDuration.Focus();
                    return;
                }

                // The size is read here, before ResetToDefault runs below, so the order uses the
                // size the user entered.
                mQty = PRI_oNuQty.Value;
                if (mQty == 0) {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNuQty.Select();
                    PRI_oNuQty.Focus();
                    return;
                }

                if (PRI_bBracket && ValidateBracket() == 0) {
                    return;
                }

                // Pegged stops are rejected.
                if (Def.PRI_oChkPeg.Checked) {
                    AppMain.pMessage("Pegged stop orders not supported");
                    return;
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    if (MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text)) {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }
                }

                // PRI_iLast of -1 skips the price comparison, and bLowDisp stays false.
                if (PRI_iLast != -1) {
                    try {
                        // The clicked price is turned into a book row and then a display row.
                        // bLowDisp is true when that row is below PRI_iLast, and it is passed on
                        // as the order side.
                        if (BookToDisplay(PRI_oBookKeeper.row(Convert.ToDouble(sPrice))) < PRI_iLast) {
                            bLowDisp = true;
                        }
                    } catch {
                        // A price that cannot be converted, or a failed lookup, ends the click
                        // with no message.
                        return;
                    }
                }

                // With confirmation on, the same values go to the dialog overload and nothing is
                // sent from here.
                if (Def.PRI_oChkOrderConfirm.Checked) {
                    ShowStopOrder(sPrice, sPriceType, mQty, bLowDisp, Def.PRI_oCbDuration.Text);
                    return;
                }

                // The size box is reset after mQty has been captured, so the next click starts
                // from the default size.
                ResetToDefault();
                // The stop price is set on the shared confirm object before initialize is called.
                AppMain.PUB_oConfirmOrder.StopPrice = sPrice;
                AppMain.PUB_oConfirmOrder.initialize
                (sPriceType, PRI_sToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), CalTick.GetInTickFormat(PRI_sToken, sPrice), PRI_sAccKey, Def.PRI_oCbDuration.Text, bLowDisp, PRI_bOCO, Def.GetVenue(PRI_sExchange), Def.GetRoute(),
                Def.GetTrChecked(bLowDisp), Def.GetTrField(bLowDisp), Def.GetTrTicks(bLowDisp), GetWindowName());

                if (PRI_bBracket) {
                    AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    AppMain.PUB_oConfirmOrder.OnOCOConfirm += OnOCOConfirm;
                }

                // The template is cleared with null when template mode is off, so a template set
                // by an earlier click does not carry over on the shared object.
                if (PRI_bAccTemplate) {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(PRI_oCbAccTemp.SelectedItem as String);
                } else {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                }

                // Confirmation is always off by this point, so the order is placed at once.
                if (!Def.PRI_oChkOrderConfirm.Checked) {
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Handles a left click that places a limit-type order on the given side and venue. It runs
        /// the same checks as ShowStopOrder, except the peg check, and then either sends directly
        /// or opens the confirmation form.
        /// </summary>
        private void ShowPlaceOrder(System.Windows.Forms.MouseButtons oButton, string sPrice, bool IsBuy, String sVenue) {
            try {
                if (oButton != System.Windows.Forms.MouseButtons.Left) {
                    return;
                }

                PRI_oToolTip.Active = false;

                if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken)) {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return;
                }

                if (PRI_bAccTemplate) {
                    if (ValidateAccTemplate() != 1) {
                        return;
                    }
                } else {
                    if (PRI_oCbAccounts.SelectedItem == null) {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return;
                    }
                }

                if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text)) {
                    AppMain.pMessage("Exchange not available");
                    Def.PRI_oCbDuration.Select();
                    Def.PRI_oCbDuration.Focus();
                    return;
                }

                decimal mQty = PRI_oNuQty.Value;
                if (mQty == 0) {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNuQty.Select();
                    PRI_oNuQty.Focus();
                    return;
                }

                if (PRI_bBracket && ValidateBracket() == 0) {
                    return;
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    if (MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text)) {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }
                }

                // With confirmation on, the dialog overload is used and nothing is sent from here.
                if (Def.PRI_oChkOrderConfirm.Checked) {
                    ShowPlaceOrder(sPrice, mQty, IsBuy, sVenue);
                    return;
                }

                // The reset happens before the order type is looked up, so a null type still
                // leaves the size box reset.
                ResetToDefault();
                String sOrderType;
                // Def.GetOrderType("L") returning null aborts without a message.
                if ((sOrderType = Def.GetOrderType("L")) == null) {
                    return;
                }

                // The order's side comes from IsBuy, and the trailing settings are read for that
                // side.
                AppMain.PUB_oConfirmOrder.initialize
                (sOrderType, PRI_sToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), CalTick.GetInTickFormat(PRI_sToken, sPrice), PRI_sAccKey, Def.PRI_oCbDuration.Text, IsBuy, PRI_bOCO, sVenue, Def.GetRoute(),
                Def.GetTrChecked(IsBuy), Def.GetTrField(IsBuy), Def.GetTrTicks(IsBuy), GetWindowName());

                if (PRI_bBracket) {
                    AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    AppMain.PUB_oConfirmOrder.OnOCOConfirm += OnOCOConfirm;
                }

                if (PRI_bAccTemplate) {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(PRI_oCbAccTemp.SelectedItem as String);
                } else {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                }

                if (!Def.PRI_oChkOrderConfirm.Checked) {
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Handles a left click that opens an EZPlaceOrder form for an if-touched order at the
        /// clicked price. This path always uses the form and never sends directly, whatever the
        /// confirmation setting.
        /// </summary>
        private void ShowTouchOrder(System.Windows.Forms.MouseButtons oButton, string sPrice) {
            try {
                // Unlike the other click handlers, the tooltip is turned off before the button
                // check, so it is turned off for any button.
                PRI_oToolTip.Active = false;

                if (oButton != System.Windows.Forms.MouseButtons.Left) {
                    return;
                }

                if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken)) {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return;
                }

                if (PRI_bAccTemplate) {
                    if (ValidateAccTemplate() != 1) {
                        return;
                    }
                } else {
                    if (PRI_oCbAccounts.SelectedItem == null) {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return;
                    }
                }

                if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text)) {
                    AppMain.pMessage("Exchange not available");
                    Def.PRI_oCbDuration.Select();
                    Def.PRI_oCbDuration.Focus();
                    return;
                }

                decimal mQty = PRI_oNuQty.Value;
                if (mQty == 0) {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNuQty.Select();
                    PRI_oNuQty.Focus();
                    return;
                }

                if (PRI_bBracket && ValidateBracket() == 0) {
                    return;
                }

                // A symbol missing from the market store at this point ends the click without a
                // message.
                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket)) {
                    return;
                }

                if (Def.PRI_oChkPeg.Checked) {
                    AppMain.pMessage("Pegged if Touched orders not supported");
                    return;
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    if (MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text)) {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }
                }

                // The touch-limit radio button chooses between "LIT" and "MIT".
                String sIfTouchType;
                if (Def.PRI_oRdTouchLimit.Checked) {
                    sIfTouchType = "LIT";
                } else {
                    sIfTouchType = "MIT";
                }

                // The comparison is the reverse of the stop path: bLowDisp is true when the
                // clicked display row is above PRI_iLast.
                bool bLowDisp = false;
                if (PRI_iLast != -1) {
                    try {
                        if (BookToDisplay(PRI_oBookKeeper.row(Convert.ToDouble(sPrice))) > PRI_iLast) {
                            bLowDisp = true;
                        }
                    } catch {
                        return;
                    }
                }

                // The form is shown modeless at the mouse position and closes after use. It is
                // owned by this form only in OCO mode.
                EZPlaceOrder oEZForm = new EZPlaceOrder();

                if (PRI_bOCO) {
                    oEZForm.Owner = this;
                }

                oEZForm.Location = Control.MousePosition;
                oEZForm.CloseAfter = true;
                oEZForm.ManualPrice = true;
                // SuggestedSize is read before ResetToDefault, so the form starts with the size
                // the user entered.
                oEZForm.SuggestedSize = PRI_oNuQty.Value;

                ResetToDefault();
                // The clicked price fills both price arguments, and the trailing settings are
                // taken for the bLowDisp side.
                oEZForm.Initialize(
                PRI_sAccKey, sIfTouchType, PRI_sToken, mQty,
                Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), sPrice, sPrice, Def.PRI_oCbDuration.Text, Def.GetRoute(), bLowDisp, PRI_bOCO,
                Def.GetTrChecked(bLowDisp), Def.GetTrFieldAPI(bLowDisp), Def.GetTrTicks(bLowDisp).ToString(), null, null, null, null, Def.GetVenue(PRI_sExchange), GetWindowName(), TopMost
                );

                oEZForm.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as String, true);

                // The clicked price is also passed to SetIfTouchedSymbol.
                oEZForm.SetIfTouchedSymbol(sPrice);

                if (PRI_bBracket) {
                    oEZForm.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    oEZForm.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    oEZForm.OnOCOConfirm += OnOCOConfirm;
                }

                if (PRI_bAccTemplate) {
                    oEZForm.SetAccTemplate(PRI_oCbAccTemp.SelectedItem as String);
                }

                // Unlike the ConfirmOrder path, no template is set when template mode is off.
                oEZForm.Show();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the EZPlaceOrder form for a limit-type order when confirmation is on, with the
        /// order type from Def.GetOrderType("L"). Unlike the stop and touch forms, the second price
        /// argument is null.
        /// </summary>
        private void ShowPlaceOrder(String sPrice, decimal mQty, bool IsBuy, String sVenue) {
            try {
                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket)) {
                    return;
                }

                EZPlaceOrder oEZForm = new EZPlaceOrder();

                if (PRI_bOCO) {
                    oEZForm.Owner = this;
                }

                oEZForm.Location = Control.MousePosition;
                oEZForm.CloseAfter = true;
                oEZForm.ManualPrice = true;
                oEZForm.SuggestedSize = PRI_oNuQty.Value;

                ResetToDefault();
                // As in the direct path, a null order type aborts after the size box has been
                // reset.
                String sOrderType;
                if ((sOrderType = Def.GetOrderType("L")) == null) {
                    return;
                }

                oEZForm.Initialize(
                PRI_sAccKey, sOrderType, PRI_sToken, mQty,
                Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), sPrice, null, Def.PRI_oCbDuration.Text, Def.GetRoute(), IsBuy, PRI_bOCO,
                Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null, null, null, null, sVenue, GetWindowName(), TopMost
                );

                oEZForm.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as String, true);

                // SetupForUnpatendedOB is called after Initialize and before the bracket, tag and
                // template settings are applied.
                oEZForm.SetupForUnpatendedOB();

                if (PRI_bBracket) {
                    oEZForm.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    oEZForm.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    oEZForm.OnOCOConfirm += OnOCOConfirm;
                }

                if (PRI_bAccTemplate) {
                    oEZForm.SetAccTemplate(PRI_oCbAccTemp.SelectedItem as String);
                }

                oEZForm.Show();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        
        /// <summary>
        /// Same as the overload above, except the caller supplies the order type, so there is no
        /// Def.GetOrderType lookup and no null check on the type.
        /// </summary>
        private void ShowPlaceOrder(String sOrderType, string sPrice, decimal mQty, bool IsBuy, String sVenue) {
            try {
                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket)) {
                    return;
                }

                EZPlaceOrder oEZForm = new EZPlaceOrder();

                if (PRI_bOCO) {
                    oEZForm.Owner = this;
                }

                oEZForm.Location = Control.MousePosition;
                oEZForm.CloseAfter = true;
                oEZForm.ManualPrice = true;
                oEZForm.SuggestedSize = PRI_oNuQty.Value;

                ResetToDefault();
                oEZForm.Initialize(
                PRI_sAccKey, sOrderType, PRI_sToken, mQty,
                Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), sPrice, null, Def.PRI_oCbDuration.Text, Def.GetRoute(), IsBuy, PRI_bOCO,
                Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null, null, null, null, sVenue, GetWindowName(), TopMost
                );

                oEZForm.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as String, true);

                oEZForm.SetupForUnpatendedOB();

                if (PRI_bBracket) {
                    oEZForm.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    oEZForm.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    oEZForm.OnOCOConfirm += OnOCOConfirm;
                }

                if (PRI_bAccTemplate) {
                    oEZForm.SetAccTemplate(PRI_oCbAccTemp.SelectedItem as String);
                }

                oEZForm.Show();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Puts the size box back to the default size held in PRI_oBnDefault.Tag and logs the
        /// change. Callers run it after reading the size, so the current order keeps the entered
        /// size.
        /// </summary>
        private void ResetToDefault() {
            try {
                // A disabled size box is left as it is.
                if (PRI_oNuQty.Enabled) {
                    // The Tag must hold a boxed decimal. Any other value makes the cast throw, and
                    // the error is logged.
                    PRI_oNuQty.Value = (decimal)PRI_oBnDefault.Tag;
                    LogQtyChange("Default");
                }
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the EZPlaceOrder form for a stop order when confirmation is on. The IsBuy
        /// parameter receives the caller's bLowDisp, and the duration comes from the caller instead
        /// of being read from the box.
        /// </summary>
        private void ShowStopOrder(String sPrice, String sPriceType, decimal mQty, bool IsBuy, String sDur) {
            try {
                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket)) {
                    return;
                }

                EZPlaceOrder oEZForm = new EZPlaceOrder();

                if (PRI_bOCO) {
                    oEZForm.Owner = this;
                }

                oEZForm.Location = Control.MousePosition;
                oEZForm.CloseAfter = true;
                oEZForm.ManualPrice = true;
                oEZForm.SuggestedSize = PRI_oNuQty.Value;

                ResetToDefault();
                // The stop price fills both price arguments. The venue comes from the exchange,
                // unlike the limit forms, which take the venue from their caller.
                oEZForm.Initialize(
                PRI_sAccKey, sPriceType, PRI_sToken, mQty,
                Def.GetMaxQty(), Def.GetMarketAfter(), Def.GetMktOnReject(), sPrice, sPrice, sDur, Def.GetRoute(), IsBuy, PRI_bOCO,
                Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null, null, null, null, Def.GetVenue(PRI_sExchange), GetWindowName(), TopMost
                );

                oEZForm.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as String, true);

                if (PRI_bBracket) {
                    oEZForm.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }

                if (Def.PRI_oChkUserTag.Checked) {
                    oEZForm.SetUserTag(Def.PRI_oCbUserTag.Text);
                }

                if (PRI_bOCO) {
                    oEZForm.OnOCOConfirm += OnOCOConfirm;
                }

                if (PRI_bAccTemplate) {
                    oEZForm.SetAccTemplate(PRI_oCbAccTemp.SelectedItem as String);
                }

                oEZForm.Show();
            } catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
    }
}
