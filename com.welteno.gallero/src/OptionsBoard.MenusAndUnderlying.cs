/*
 * Opens windows related to the board's account and contracts from Ctrl shortcuts, menu items or a
 * double click, and runs the underlying row shown above the options grid. That row is filled from
 * the market store and refreshed per update. It also gets a background cut from the grid panel's
 * gradient, and it can be dragged or right-clicked. Each last trade price is placed among the
 * sorted strikes in PRI_iLastIndex, PRI_iNextIndex and PRI_oLastLoc. Invalidating Strike cells
 * then repaints a marker line, and UpdateInCash tints call-side or put-side cells on each side of
 * that place. Most methods log exceptions and carry on.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.prideren.omne.om;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class OptionsBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region [Variables]

        /// <summary>
        /// Ctrl+I, Ctrl+O, Ctrl+Q, Ctrl+P and Ctrl+B open the IBDash, ActualOrders, QuoteBoard,
        /// PerformanceAnalysis and order book windows. The key is still passed to the base class
        /// afterwards, so the form's normal key handling runs too. Each Try method catches its own
        /// exceptions; if the base call throws, the key is reported as handled by returning true.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == (Keys.I | Keys.Control))
                {
                    TryIBDash();
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    TryAO();
                }
                else if (oKeyData == (Keys.Q | Keys.Control))
                {
                    TryQB();
                }
                else if (oKeyData == (Keys.P | Keys.Control))
                {
                    TryPA();
                }
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    TryOB();
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        /// <summary>
        /// Menu handler that shares TryIBDash with Ctrl+I, so both paths open the same window.
        /// </summary>
        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Uses the IB id stored on the board's account, or the logged-in user's IB id when the
        /// board has no account key. Returns true both after showing the window and after logging
        /// an exception.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                String sIBID = null;

                if (PRI_sAccKey != null)
                {
                    sIBID = MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountIb);
                }
                else
                {
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;
                }


                IBDash oIBDash = new IBDash(sIBID, Attached);
                if (PRI_sAccKey != null)
                {
                    // The account is preselected only when the board has an account key.
                    oIBDash.SetAccountSelection(PRI_sAccKey);
                }
                oIBDash.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        /// <summary>
        /// Menu handler that shares TryPA with Ctrl+P.
        /// </summary>
        private void MnuPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// GetTokens fills oList; when it returns false, nothing opens and false is returned.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                ArrayList oList;
                if (!GetTokens(out oList))
                {
                    return false;
                }
                PerformanceAnalysis oPA = new PerformanceAnalysis(PRI_sAccKey, Attached);

                string sToken;

                if (PRI_sAccKey != null)
                {
                    // Only the first token is used, and its position key is the account key with
                    // the token appended: key "ACC" and token "T1" give "ACCT1". An empty list
                    // makes oList[0] throw, which is logged before returning true; a non-string
                    // first entry selects nothing.
                    if ((sToken = oList[0] as string) != null)
                    {
                        oPA.SetSelectablePosition(PRI_sAccKey + sToken);
                    }
                }
                oPA.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        /// <summary>
        /// Menu handler that shares TryAO with Ctrl+O.
        /// </summary>
        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Needs no tokens; the account key is passed through even when it is null.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                ActualOrders oAO = new ActualOrders(PRI_sAccKey, Attached);
                oAO.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        /// <summary>
        /// Menu handler that shares TryQB with Ctrl+Q.
        /// </summary>
        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Every token is added to the new quote board in list order before it is shown; false is
        /// returned only when GetTokens returns false.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                ArrayList oList;
                if (!GetTokens(out oList))
                {
                    return false;
                }
                QuoteBoard oQB = new QuoteBoard(PRI_sAccKey, Attached);
                for (int i = 0; i < oList.Count; i++)
                {
                    oQB.AddContractToGrid(oList[i] as string);
                }
                oQB.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        /// <summary>
        /// Menu handler that shares TryOB with Ctrl+B.
        /// </summary>
        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Opens one order book per token found in the market store, built from the record's
        /// symbol, exchange and token fields. Tokens missing from the store are skipped, so true is
        /// returned even when no window opens.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                ArrayList oList;
                if (!GetTokens(out oList))
                {
                    return false;
                }
                MarketRecord oRec;
                for (int i = 0; i < oList.Count; i++)
                {
                    if (AppMain.PUB_oMarketStore.Contains(oList[i] as string, out oRec))
                    {
                        NewNewOrderBook oNewOB = new NewNewOrderBook(oRec.Get((int)MarketDataPositions.SYMBOL),
                                                               oRec.Get((int)MarketDataPositions.EXCHANGE),
                                                               null,
                                                               oRec.Get((int)MarketDataPositions.TOKEN),
                                                               PRI_sAccKey,
                                                               Attached);
                        oNewOB.ShowContained();
                    }
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        #region gridEventProcessors

        /// <summary>
        /// Only the row at PRI_iNextIndex gets a one-pixel line just below its display rectangle,
        /// between that strike and the next. With ascending strikes 100, 105 and 110 and a price of
        /// 107, PRI_iNextIndex is 1, so the line sits under 105.
        /// </summary>
        private void oStrikPrice_OnBorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                DataRow oRow = oCell.ParentRow as Xceed.Grid.DataRow;
                if (oRow.Index == PRI_iNextIndex)
                {
                    Rectangle oRect = new Rectangle(oArgs.DisplayRectangle.Left,
                                                    oArgs.DisplayRectangle.Bottom,
                                                    oArgs.DisplayRectangle.Width,
                                                    1);
                    float fAngle = 0f;
                    bool bIsAngleScaleable = false;
                    // Angle 0 runs the gradient left to right. The bell shape with focus 0.5 puts
                    // the full last-price colour at the centre and fades to the cell's back colour
                    // at both ends.
                    LinearGradientBrush oBrush = new LinearGradientBrush(oRect, oCell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, fAngle, bIsAngleScaleable);
                    oBrush.SetSigmaBellShape(0.5f, 1.0f);
                    oArgs.Graphics.FillRectangle(oBrush, oRect);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// UpdateInCash mixes its tint from PRI_oGdOptions.BackColor, so a back colour change is
        /// followed by a recolouring pass.
        /// </summary>
        private void oGrid_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateInCash();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Makes the underlying grid blend with the grid panel. The panel's gradient is drawn full
        /// size, and the part under PRI_oPnlUlying's location and size is copied into a bitmap of
        /// that panel's size. A zero-sized grid panel is skipped, since a Bitmap cannot have zero
        /// width or height.
        /// </summary>
        private void SetGridBitmap()
        {
            try
            {
                if (PRI_oPnlGrid.Size.Width == 0 || PRI_oPnlGrid.Size.Height == 0)
                {
                    return;
                }

                Bitmap oTop = GetTopBitmap();

                if (oTop == null)
                {
                    return;
                }

                Bitmap oClipped = new Bitmap(PRI_oPnlUlying.Size.Width, PRI_oPnlUlying.Size.Height);
                // oTop is only the source and is disposed after the copy; oClipped lives on as the
                // background.
                using (oTop)
                using (Graphics oGraphics = Graphics.FromImage(oClipped))
                {
                    oGraphics.DrawImage(oTop,
                                  new Rectangle(0, 0,
                                                oClipped.Width, oClipped.Height),
                                  new Rectangle(PRI_oPnlUlying.Location, PRI_oPnlUlying.Size),
                                  GraphicsUnit.Pixel);
                }

                // The old background is disposed only after the new one is assigned, so the grid
                // never holds a disposed image.
                Image oOldImage = PRI_oGdU.BackgroundImage;
                PRI_oGdU.BackgroundImage = oClipped;
                if (oOldImage != null && oOldImage != oClipped)
                {
                    oOldImage.Dispose();
                }
                PRI_oGdU.BackgroundImageStyle = ImageStyle.Clipped;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Draws the grid panel's two-colour vertical gradient, spanning its client rectangle, into
        /// a bitmap of the panel's size. The fill targets the form's client rectangle, and anything
        /// outside the bitmap is cut off. Returns null after logging, which makes SetGridBitmap
        /// stop.
        /// </summary>
        private Bitmap GetTopBitmap()
        {
            try
            {
                Bitmap oBmp = new Bitmap(PRI_oPnlGrid.Width, PRI_oPnlGrid.Height);
                using (Graphics g = Graphics.FromImage(oBmp))
                {
                    LinearGradientBrush oBrush = new LinearGradientBrush(PRI_oPnlGrid.ClientRectangle, PRI_oPnlGrid.GradientColor1, PRI_oPnlGrid.GradientColor2, LinearGradientMode.Vertical);
                    g.FillRectangle(oBrush, this.ClientRectangle);
                }
                return oBmp;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        /// <summary>
        /// A drag is considered only while an underlying token is loaded and the left button is
        /// held.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (!MainFrame.IsEmpty(PRI_sUnderToken))
                {
                    if (oArgs.Button == MouseButtons.Left)
                    {
                        HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// PRI_oMouseLocation holds the last single left press, or Point.Empty when none is
        /// pending. A drag starts once the pointer is more than 3 pixels away on either axis: after
        /// a press at (10,10), (14,10) starts one and (13,12) does not. A press at exactly (0,0)
        /// equals Point.Empty and never starts a drag.
        /// </summary>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                if (PRI_oMouseLocation != Point.Empty)
                {
                    if (Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3)
                    {
                        // Cleared before DoDragDrop so later moves do not begin a second drag for
                        // the same press.
                        PRI_oMouseLocation = Point.Empty;

                        // The payload carries symbol, exchange, the symbol joined to the exchange
                        // by the configured separator, the underlying token and 0.
                        DragDropData oDdd = new DragDropData(PRI_sSymbol,
                                                             PRI_sExchange,
                                                             PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange,
                                                             PRI_sUnderToken,
                                                             0,
                                                             Handle.ToInt32()); // Handle.ToInt32() is added for unique identity
                        PRI_oGdU.DoDragDrop(oDdd, DragDropEffects.Move);
                        return true;


                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        /// <summary>
        /// On a right click, the clicked cell and row become current and the underlying grid
        /// becomes PRI_oGdSel. The separator and PRI_oMnuShowSepVol items are then shown, and the
        /// grid menu opens at the cursor.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                Xceed.Grid.CellRow oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oGdU.CurrentCell = oCell;
                    PRI_oGdU.CurrentRow = oRow;
                    PRI_oGdSel = PRI_oGdU;
                    PRI_oMnuSep51.Visible = true;
                    PRI_oMnuShowSepVol.Visible = true;
                    PRI_oMnuGrid.Show(PRI_oGdU, PRI_oGdU.PointToClient(Control.MousePosition));

                    return;
                }
                // PRI_oGdSel is set to the underlying grid before TryOB runs.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdU;
                    TryOB();
                    return;
                }

                // Only a single left press gets past here; its point becomes the drag origin that
                // HandleTxtDragMouseMove checks.
                if (oArgs.Button != MouseButtons.Left || oArgs.Clicks > 1)
                {
                    return;
                }

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Releasing any button drops the pending origin, so a new drag needs a fresh press.
        /// </summary>
        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #endregion
        #region [Functions]

        /// <summary>
        /// Hides and empties the symbol panel and labels, and nulls every cell value. It also sets
        /// the row's PUB_bUpdate to false and nulls its PUB_oMktData. ProcessToken calls it before
        /// loading a new underlying.
        /// </summary>
        private void ClearUnderlyingRow()
        {
            try
            {
                PRI_oLblDesc.Visible = false;
                PRI_oLblUSymbol.Visible = false;
                PRI_oPnlSymbol.Visible = false;
                PRI_oLblDesc.Text = String.Empty;
                PRI_oTxtSymbol.Text = String.Empty;

                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                {
                    PRI_oRow.Cells[i].Value = null;
                }
                PRI_oRow.PUB_bUpdate = false;
                PRI_oRow.PUB_oMktData = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// A token equal to PRI_sUnderToken changes nothing. Otherwise the old symbol leaves the
        /// tag list when the row's Tag is set (PopulateRow_Org sets it), and the row is cleared. An
        /// empty symbol or exchange leaves it cleared.
        /// </summary>
        private void ProcessToken(string sSymbol, string sExchange)
        {
            try
            {
                string sToken = AppMain.generateToken(sExchange, sSymbol);

                if (PRI_sUnderToken == sToken)
                {
                    return;
                }
                else if (PRI_oRow.Tag != null)
                {
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);
                }
                ClearUnderlyingRow();

                if (MainFrame.IsEmpty(sSymbol) || MainFrame.IsEmpty(sExchange))
                {
                    return;
                }

                // A token already in the store is shown at once and added to the tag list.
                // Otherwise FindSymbol is called, and PRI_bSymRqSent keeps its result, so no
                // further lookup starts while that result is true.
                if (AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    PopulateRow(sToken, PRI_oRow);
                    AddToTagList(sSymbol, sExchange, sToken);
                }
                else if (!PRI_bSymRqSent)
                {
                    PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, null, true, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Refreshes the row from an update, touching only columns whose Tag passes
        /// IsUpdatableField. The Tag is a MarketDataPositions value that picks both the text from
        /// GetColumnData and how the cell is coloured.
        /// </summary>
        private void UpdateRow_Org(string sToken, MarketRecord oMktData, Xceed.Grid.CellRow oRow)
        {
            try
            {
                Color oColor, oColorNC;
                string sColData, sPrice;
                int iFieldId;
                Cell oCell;

                sColData = oMktData.Get((int)MarketDataPositions.NET_CHANGE);
                MarketPrice iLastTrdDir;
                // The net change sign picks colour and direction for all price-type cells: "-0.25"
                // gives the negative colour and NetChangeDown, while "0.25" or an empty string
                // gives the positive colour and NetChangeUp.
                if (sColData.StartsWith("-"))
                {
                    oColorNC = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    iLastTrdDir = MarketPrice.NetChangeDown;
                }
                else
                {
                    oColorNC = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    iLastTrdDir = MarketPrice.NetChangeUp;
                }

                for (int i = 0, iC = PRI_oGdU.Columns.Count; i < iC; i++)
                {
                    iFieldId = (int)PRI_oGdU.Columns[i].Tag;
                    if (IsUpdatableField(iFieldId))
                    {
                        oCell = oRow.Cells[i];
                        sColData = GetColumnData(sToken, oMktData, oCell.FieldName, iFieldId);

                        switch (iFieldId)
                        {
                            case (int)MarketDataPositions.LAST_TRADE_PRICE:
                            case (int)MarketDataPositions.SETTLEMENT_PRICE:
                            case (int)MarketDataPositions.OPEN_INTEREST:
                            case (int)MarketDataPositions.PRELIMINARY_SETTLEMENT:
                            case (int)MarketDataPositions.NET_CHANGE:
                                // When strikes are loaded, a new non-empty last price moves the
                                // strike marker; a repeated price string is skipped.
                                if (iFieldId == (int)MarketDataPositions.LAST_TRADE_PRICE && PRI_dStrikes != null)
                                {
                                    sPrice = oMktData.Get(iFieldId);
                                    if (sPrice.Length > 0 && sPrice != PRI_sLastPrice)
                                    {
                                        SetUTradePrice(sPrice);
                                    }
                                }
                                // Colour and direction tag are written only when the colour
                                // differs.
                                if (oCell.ForeColor != oColorNC)
                                {
                                    oCell.ForeColor = oColorNC;
                                    oCell.Tag = iLastTrdDir;
                                }
                                break;
                            // Bid and ask cells are coloured from the matching difference field.
                            case (int)MarketDataPositions.ASK_SIZE:
                                SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_ASK_QTY), oCell, oRow);
                                break;
                            case (int)MarketDataPositions.BID_SIZE:
                                SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_BID_QTY), oCell, oRow);
                                break;
                            case (int)MarketDataPositions.ASK_PRICE:
                                SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_ASK_PRICE), oCell, oRow);
                                break;
                            case (int)MarketDataPositions.BID_PRICE:
                                SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_BID_PRICE), oCell, oRow);
                                break;
                            case (int)MarketDataPositions.MARKET_MODE:
                                oColor = GetMarketModeColor(oMktData.Get((int)MarketDataPositions.MARKET_MODE));
                                if (oCell.ForeColor != oColor)
                                {
                                    oCell.ForeColor = oColor;
                                }
                                break;
                            case (int)MarketDataPositions.TOTAL_BID_SIZE:
                            case (int)MarketDataPositions.TOTAL_ASK_SIZE:
                            case (int)MarketDataPositions.LAST_TRADE_SIZE:
                            case (int)MarketDataPositions.TIMESTAMP:
                                break;
                        }

                        // Values are written only when the text changed.
                        if (sColData != (string)oCell.Value)
                        {
                            oCell.Value = sColData;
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
        /// Places the last price among PRI_dStrikes, which are ascending, or descending when
        /// PRI_bDescending is true. PRI_iLastIndex is the strike at or after the price in array
        /// order. PRI_oLastLoc is Full when the price equals that strike and Top when it lies
        /// before it. PRI_iNextIndex is the row before, whose border carries the marker. Stored
        /// state is tried first, then a binary search.
        /// </summary>
        private void SetUTradePrice(string sPrice)
        {
            try
            {
                double dPrice;
                int iIndex, iNext;
                bool bSet = false,
                     bInCash = false,
                     bUpdateCash = false;
                if (String.IsNullOrEmpty(sPrice))
                {
                    return;
                }
                // Only the first price received, while PRI_sLastPrice is still null, triggers
                // PositionCenter at the end.
                if (PRI_sLastPrice == null)
                {
                    bUpdateCash = true;
                }
                PRI_sLastPrice = sPrice;

                int iLastStrike = PRI_dStrikes.Length - 1;
                dPrice = Convert.ToDouble(sPrice);
                // -1 means no position yet, which goes straight to the full search.
                if (PRI_iLastIndex != -1)
                {
                    // At index 0 with a price above the first strike, an already recorded Top
                    // returns at once. Otherwise Top is recorded and the checks below still run.
                    if (PRI_iLastIndex == 0 && dPrice > PRI_dStrikes[0])
                    {
                        if (PRI_oLastLoc == LastLoc.Top)
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Top;
                    }
                    else if (PRI_iLastIndex >= iLastStrike && dPrice < PRI_dStrikes[iLastStrike])
                    {
                        if (PRI_oLastLoc == LastLoc.Bottom) // no change in cash line
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Bottom;
                    }

                    // The row before the stored index, clamped to 0.
                    if ((iNext = PRI_iLastIndex - 1) < 0)
                    {
                        iNext = 0;
                    }

                    if (PRI_iLastIndex > iLastStrike)
                    {
                        bSet = true;
                    }
                    else if (dPrice < PRI_dStrikes[iNext] && dPrice > PRI_dStrikes[PRI_iLastIndex]) // Top line
                    {
                        if (PRI_oLastLoc == LastLoc.Top) // no change in cash line
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Top;
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        PRI_iNextIndex = iNext;
                    }
                    else if (dPrice == PRI_dStrikes[iNext]) // Exactly equal
                    {
                        InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        PRI_iLastIndex = iNext;
                        PRI_oLastLoc = LastLoc.Full;
                        bInCash = true;
                    }
                    else if (dPrice == PRI_dStrikes[PRI_iLastIndex]) // Exactly equal
                    {
                        if (PRI_oLastLoc == LastLoc.Full) // no change in cash line
                        {
                            return;
                        }
                        PRI_oLastLoc = LastLoc.Full;
                        InvalidatePreviousCell(ref PRI_iNextIndex);
                        bInCash = true;
                    }
                    else
                    {
                        bSet = true;
                    }
                }
                else
                {
                    bSet = true;
                }

                // Old cells are reset first. A miss returns the complement of the insertion point:
                // ascending 100, 105 and 110 with price 107 give ~2, so the index is 2, Top,
                // marker row 1. Price 95 gives index 0 with no marker row, and 115 gives index 3,
                // past the end. A hit on 105 gives index 1, Full.
                if (bSet)
                {
                    InvalidatePreviousCell(ref PRI_iLastIndex, ref PRI_oLastLoc);
                    InvalidatePreviousCell(ref PRI_iNextIndex);
                    if (PRI_bDescending == true)
                    {
                        iIndex = Array.BinarySearch(PRI_dStrikes, dPrice, PRI_oDescCompare);
                    }
                    else
                    {
                        iIndex = Array.BinarySearch(PRI_dStrikes, dPrice, null);
                    }
                    if (iIndex < 0)
                    {
                        PRI_oLastLoc = LastLoc.Top;
                        PRI_iLastIndex = ~iIndex;
                        if (PRI_iLastIndex > 0)
                        {
                            PRI_iNextIndex = PRI_iLastIndex - 1;
                        }
                    }
                    else
                    {
                        PRI_oLastLoc = LastLoc.Full;
                        PRI_iLastIndex = iIndex;
                    }
                }
                // Repaints both rows so the border handler draws or drops the marker;
                // InvalidateCell ignores -1 and indexes past the end.
                InvalidateCell(PRI_iLastIndex);
                InvalidateCell(PRI_iNextIndex);
                // The tint is redone only after a full search or a landing on a strike; a Top move
                // between strikes changes only the marker.
                if (bSet || bInCash)
                {
                    UpdateInCash();
                }
                if (bUpdateCash)
                {
                    PositionCenter();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rows before PRI_iLastIndex get plain call cells and tinted put cells, and the row at the
        /// index and all after it get the reverse, whatever PRI_oLastLoc holds. Columns before
        /// PRI_iCallEnd are the call side and columns from PRI_iPutStart the put side. Columns in
        /// between, and each side's Bid and Ask, keep their colour.
        /// </summary>
        private void UpdateInCashDescending()
        {
            try
            {
                if (PRI_iLastIndex == -1)
                {
                    return;
                }
                // The put-side Bid and Ask keys differ from the call side's only by a trailing
                // space. A missing key yields -1, which excludes no column.
                int iBidIndx = PRI_oGdOptions.Columns.IndexOf("Bid");
                int iAskIndx = PRI_oGdOptions.Columns.IndexOf("Ask");
                int iPutBidIndx = PRI_oGdOptions.Columns.IndexOf("Bid ");
                int iPutAskIndx = PRI_oGdOptions.Columns.IndexOf("Ask ");

                // The tint is the grid's back colour brightened by 64 per channel.
                Color oCellColor = colorMixer(PRI_oGdOptions.BackColor, Color.FromArgb(64, 64, 64));

                for (int i = 0, iRC = PRI_oGdOptions.DataRows.Count; i < iRC; i++)
                {
                    if (i < PRI_iLastIndex)
                    {
                        for (int j = 0, j2 = PRI_oGdOptions.Columns.Count; j < j2; j++)
                        {
                            if (j < PRI_iCallEnd && j != iBidIndx && j != iAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].ResetBackColor();
                            }
                            else if (j >= PRI_iPutStart && j != iPutBidIndx && j != iPutAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].BackColor = oCellColor;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0, j2 = PRI_oGdOptions.Columns.Count; j < j2; j++)
                        {
                            if (j < PRI_iCallEnd && j != iBidIndx && j != iAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].BackColor = oCellColor;
                            }
                            else if (j >= PRI_iPutStart && j != iPutBidIndx && j != iPutAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].ResetBackColor();
                            }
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
        /// Ascending tint with strikes 100, 105 and 110. Price 107 (index 2, Top) gives rows 0 and
        /// 1 tinted calls and plain puts, and row 2 plain calls and tinted puts. Price 105 (index
        /// 1, Full) tints calls on rows 0 and 1 and puts on row 2. Nothing happens before an index
        /// is placed.
        /// </summary>
        private void UpdateInCash()
        {
            try
            {
                if (PRI_iLastIndex == -1)
                {
                    return;
                }

                if (PRI_bDescending == true)
                {
                    UpdateInCashDescending();
                    return;
                }

                int iBidIndx = PRI_oGdOptions.Columns.IndexOf("Bid");
                int iAskIndx = PRI_oGdOptions.Columns.IndexOf("Ask");
                int iPutBidIndx = PRI_oGdOptions.Columns.IndexOf("Bid ");
                int iPutAskIndx = PRI_oGdOptions.Columns.IndexOf("Ask ");

                Color oCellColor = colorMixer(PRI_oGdOptions.BackColor, Color.FromArgb(64, 64, 64));
                for (int i = PRI_oGdOptions.DataRows.Count - 1; i >= 0; i--)
                {
                    if (i > PRI_iLastIndex || (i == PRI_iLastIndex && PRI_oLastLoc != LastLoc.Full))
                    {
                        for (int j = 0, j2 = PRI_oGdOptions.Columns.Count; j < j2; j++)
                        {
                            if (j < PRI_iCallEnd && j != iBidIndx && j != iAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].ResetBackColor();
                            }
                            else if (j >= PRI_iPutStart && j != iPutBidIndx && j != iPutAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].BackColor = oCellColor;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0, j2 = PRI_oGdOptions.Columns.Count; j < j2; j++)
                        {
                            if (j < PRI_iCallEnd && j != iBidIndx && j != iAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].BackColor = oCellColor;
                            }
                            else if (j >= PRI_iPutStart && j != iPutBidIndx && j != iPutAskIndx)
                            {
                                PRI_oGdOptions.DataRows[i].Cells[j].ResetBackColor();
                            }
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
        /// Adds the colours per channel, caps each at 220 and returns an opaque colour. (30,30,30)
        /// plus (64,64,64) gives (94,94,94), and (200,180,10) plus the same gives (220,220,74). The
        /// cap keeps every sum within a byte.
        /// </summary>
        public Color colorMixer(Color c1, Color c2)
        {
            int rValue = Math.Min(c1.R + c2.R, 220), gValue = Math.Min(c1.G + c2.G, 220), bValue = Math.Min(c1.B + c2.B, 220);
            return Color.FromArgb(Convert.ToByte(rValue), Convert.ToByte(gValue), Convert.ToByte(bValue));
        }
        /// <summary>
        /// Repaints one row's Strike cell; -1 or any index outside the rows is ignored, so callers
        /// may pass unset indexes.
        /// </summary>
        private void InvalidateCell(int iIndex)
        {
            try
            {
                if (iIndex >= 0 && iIndex < PRI_oGdOptions.DataRows.Count)
                {

                    PRI_oGdOptions.DataRows[iIndex].Cells["Strike"].Invalidate();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Repaints the old row's Strike cell and resets the caller's index to -1 and location to
        /// None, so the next search starts from nothing. The bounds check uses the strike count.
        /// </summary>
        private void InvalidatePreviousCell(ref int iIndex, ref LastLoc oLoc)
        {
            try
            {
                int iPrev = iIndex;
                iIndex = -1;
                oLoc = LastLoc.None;
                if (iPrev >= 0 && iPrev < PRI_dStrikes.Length)
                {

                    PRI_oGdOptions.DataRows[iPrev].Cells["Strike"].Invalidate();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }
        /// <summary>
        /// Same as above for PRI_iNextIndex, which has no location to reset.
        /// </summary>
        private void InvalidatePreviousCell(ref int iIndex)
        {
            try
            {
                int iPrev = iIndex;
                iIndex = -1;
                if (iPrev >= 0 && iPrev < PRI_dStrikes.Length)
                {

                    PRI_oGdOptions.DataRows[iPrev].Cells["Strike"].Invalidate();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Joins with ", " when both strings are non-empty by MainFrame.IsEmpty, or else returns
        /// the non-empty one or String.Empty. ("A", "B") gives "A, B" and ("", "B") gives "B".
        /// </summary>
        public static string AorB(string sA, string sB)
        {
            try
            {
                bool bAEmpty, bBEmpty = MainFrame.IsEmpty(sB);
                if (!(bAEmpty = MainFrame.IsEmpty(sA)))
                {
                    if (!(bBEmpty = MainFrame.IsEmpty(sB)))
                    {
                        return sA + ", " + sB;
                    }
                }
                if (!bAEmpty)
                {
                    return sA;
                }
                if (!bBEmpty)
                {
                    return sB;
                }
                return String.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return String.Empty;
            }
        }
        /// <summary>
        /// Sizes the symbol panel to the measured text width, at least 120 pixels, and places the
        /// description label to its right. A 150-pixel text gives a 150-pixel panel and an 8-pixel
        /// gap; a 90-pixel text gives a 120-pixel panel and a 4-pixel gap. The float width is
        /// truncated.
        /// </summary>
        private void SetTextBox()
        {
            try
            {
                int iWidth;
                //*** Underling symbol panel on option grid
                using (Graphics g = PRI_oTxtSymbol.CreateGraphics())
                {
                    iWidth = (int)g.MeasureString(PRI_oTxtSymbol.Text, PRI_oTxtSymbol.Font).Width;

                    if (iWidth > 120)
                    {
                        PRI_oPnlSymbol.Width = iWidth;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 8;
                    }
                    else
                    {
                        PRI_oPnlSymbol.Width = 120;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 4;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Fills the row from the store record for sToken, or returns unchanged if there is none.
        /// Unlike UpdateRow_Org, it colours and writes every column and sets the symbol text and
        /// description. The panel labels are shown only when PRI_bMovedAccount is false.
        /// </summary>
        private void PopulateRow_Org(string sToken, Xceed.Grid.CellRow oRow)
        {
            try
            {
                Color oColor, oColorNC;
                string sColData;
                int iFieldId;
                Cell oCell;
                MarketRecord oMktData;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }

                if (!PRI_bMovedAccount)
                {
                    PRI_oLblDesc.Visible = true;
                    PRI_oLblUSymbol.Visible = true;
                    PRI_oPnlSymbol.Visible = true;
                }
                // The record's symbol, then the configured separator, then its token.
                PRI_oTxtSymbol.Text = oMktData.Get((int)MarketDataPositions.SYMBOL) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oMktData.Get((int)MarketDataPositions.TOKEN);
                PRI_oLblDesc.Text = AorB(oMktData.Get((int)MarketDataPositions.OPEN_PRICE), oMktData.Get((int)MarketDataPositions.UNDERLYING_SYMBOL));
                SetTextBox();

                sColData = oMktData.Get((int)MarketDataPositions.NET_CHANGE);
                MarketPrice iLastTrdDir;
                if (sColData.StartsWith("-"))
                {
                    oColorNC = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    iLastTrdDir = MarketPrice.NetChangeDown;
                }
                else
                {
                    oColorNC = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    iLastTrdDir = MarketPrice.NetChangeUp;
                }
                for (int i = 0; i < PRI_oGdU.Columns.Count; i++)
                {
                    iFieldId = (int)PRI_oGdU.Columns[i].Tag;
                    oCell = oRow.Cells[i];

                    switch (iFieldId)
                    {
                        case (int)MarketDataPositions.LAST_TRADE_PRICE:
                        case (int)MarketDataPositions.SETTLEMENT_PRICE:
                        case (int)MarketDataPositions.OPEN_INTEREST:
                        case (int)MarketDataPositions.PRELIMINARY_SETTLEMENT:
                        case (int)MarketDataPositions.NET_CHANGE:
                            // Price-type cells take the net change colour with brightness set by
                            // PRI_iLightFactor.
                            if (oCell.ForeColor != oColorNC)
                            {
                                oCell.ForeColor = RGBHSL.SetBrightness(oColorNC, PRI_iLightFactor);
                                oCell.Tag = iLastTrdDir;
                            }
                            break;
                        case (int)MarketDataPositions.ASK_SIZE:
                            SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_ASK_QTY), oCell, oRow);
                            break;
                        case (int)MarketDataPositions.BID_SIZE:
                            SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_BID_QTY), oCell, oRow);
                            break;
                        case (int)MarketDataPositions.ASK_PRICE:
                            SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_ASK_PRICE), oCell, oRow);
                            break;
                        case (int)MarketDataPositions.BID_PRICE:
                            SetCellColor(oMktData.Get((int)MarketDataPositions.DIFF_BID_PRICE), oCell, oRow);
                            break;
                        case (int)MarketDataPositions.MARKET_MODE:
                            oColor = GetMarketModeColor(oMktData.Get((int)MarketDataPositions.MARKET_MODE));
                            if (oCell.ForeColor != oColor)
                            {
                                oCell.ForeColor = oColor;
                            }
                            break;
                    }

                    sColData = GetColumnData(sToken, oMktData, oCell.FieldName, iFieldId);
                    if (sColData != (string)oCell.Value)
                    {
                        oCell.Value = sColData;
                    }
                }
                // Set only after a successful fill; ProcessToken treats a non-null Tag as a loaded
                // symbol to remove from the tag list.
                oRow.Tag = sToken;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

    }
}
