/*
 * Builds and keeps current the order-entry side of the Strategies form: the leg rows of the order
 * grid PRI_oGdO, the strategy total row PRI_oTRow, and a few painted gradients. A leg enters
 * through AddToOGrid or AddBasicOrderRow. AddToOGrid hands the row to AddToOGrid2, which registers
 * it in PRI_oLegs under its market token, fills its quotes, marks the strike in the option chain,
 * subscribes to its market data and moves the cursor to the next empty row. UpdateAsk, UpdateBid
 * and UpdateTheo read PRI_oLegs to compute combined strategy prices. PopulateSynthetic and
 * UpdateSynthetic instead show an exchange-listed strategy token in the total row, tracked in
 * PRI_sSynToken. Every handler logs exceptions through addToLog instead of letting them reach the
 * caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.ose;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Graphics and Control Events

        /// <summary>
        /// Paints a one-pixel strip along the bottom edge of the strike cell, but only on the row
        /// whose index equals PRI_iNextIndex. The bell shape at focus 0.5 and scale 1.0 puts the
        /// full LastPriceColor in the middle of the strip and fades it back to the cell's own back
        /// color at both ends. The rectangle starts at DisplayRectangle.Bottom, so it lies on the
        /// line just below the cell's display area. A sender that is not a Cell, or a parent row
        /// that is not a DataRow, causes a null reference, which is logged.
        /// </summary>
        private void oStrikPrice_OnBorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            Xceed.Grid.DataRow oDataRow;

            try
            {
                Cell oCell = oSender as Cell;
                oDataRow = oCell.ParentRow as Xceed.Grid.DataRow;
                if (oDataRow.Index == PRI_iNextIndex)
                {
                    Rectangle oBellShapeRect = new Rectangle(oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width, 1);
                    LinearGradientBrush aprice_shape = new LinearGradientBrush(oBellShapeRect, oCell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0.0F, false);
                    aprice_shape.SetSigmaBellShape(0.5F, 1.0F);
                    oArgs.Graphics.FillRectangle(aprice_shape, oBellShapeRect);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Recomputes the in-cash display whenever the grid's back color changes; any failure is
        /// only logged.
        /// </summary>
        private void oGrid_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateInCash();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        

        private void SetGridBitmap()
        {
        }

        /// <summary>
        /// Renders a vertical gradient between the panel's GradientColor1 and GradientColor2 into a
        /// new bitmap the size of PRI_oPnlGrid. The gradient is laid out over the panel's client
        /// rectangle, while the fill uses the form's ClientRectangle. Returns null when creation
        /// fails, for example when the panel has zero width or height and the Bitmap constructor
        /// throws, so callers must check the result.
        /// </summary>
        private Bitmap GetTopBitmap()
        {
            try
            {
                var oBitmap = new Bitmap(PRI_oPnlGrid.Width, PRI_oPnlGrid.Height);
                using (Graphics g1 = Graphics.FromImage(oBitmap))
                {
                    var oGradientBrush = new LinearGradientBrush(PRI_oPnlGrid.ClientRectangle, PRI_oPnlGrid.GradientColor1, PRI_oPnlGrid.GradientColor2, LinearGradientMode.Vertical);
                    g1.FillRectangle(oGradientBrush, ClientRectangle);
                }
                return oBitmap;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }
        /// <summary>
        /// Fills the horizontal scroll panel with a horizontal gradient. The bell shape puts
        /// PRI_oGdCol2 at full strength in the centre and fades to PRI_oGdCol1 at the left and
        /// right edges.
        /// </summary>
        private void PnlHzScrollGdPaint(object oSender, System.Windows.Forms.PaintEventArgs oArgs)
        {
            try
            {
                LinearGradientBrush oGBrush = new LinearGradientBrush(PRI_oPnlHzScrollGd.ClientRectangle, PRI_oGdCol1, PRI_oGdCol2, LinearGradientMode.Horizontal);
                oGBrush.SetSigmaBellShape(0.5F, 1.0F);
                oArgs.Graphics.FillRectangle(oGBrush, PRI_oPnlHzScrollGd.ClientRectangle);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }


        #endregion

        /// <summary>
        /// Replaces the symbol text box with a new AlphaText after the form is attached or
        /// detached. The new box copies the text, tag, tab order, colors, font, position, size,
        /// border and dock, and has a fully transparent back (BackAlpha 0). The four handlers move
        /// from the old box to the new one. They are removed from the old box before it is disposed
        /// so it raises nothing more into the form. The field is swapped before the new box joins
        /// the same parent, and base.OnAfterAttachDetach runs last. If the old box has no parent,
        /// the exception is logged and the base method is skipped.
        /// </summary>
        protected override void OnAfterAttachDetach()
        {
            try
            {
                var new_TxtSymbol = new AlphaText();
                new_TxtSymbol.Text = PRI_oTxtSymbol.Text;
                new_TxtSymbol.Tag = PRI_oTxtSymbol.Tag;
                new_TxtSymbol.TabIndex = PRI_oTxtSymbol.TabIndex;

                new_TxtSymbol.BackAlpha = 0;
                new_TxtSymbol.BackColor = PRI_oTxtSymbol.BackColor;
                new_TxtSymbol.ForeColor = PRI_oTxtSymbol.ForeColor;
                new_TxtSymbol.Font = PRI_oTxtSymbol.Font;
                new_TxtSymbol.Multiline = true;
                new_TxtSymbol.Location = PRI_oTxtSymbol.Location;
                new_TxtSymbol.Size = PRI_oTxtSymbol.Size;
                new_TxtSymbol.BorderStyle = PRI_oTxtSymbol.BorderStyle;
                new_TxtSymbol.Dock = PRI_oTxtSymbol.Dock;

                new_TxtSymbol.TextChanged += new System.EventHandler(TxtSymbolTextChanged);
                new_TxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtSymbolKeyDown);
                new_TxtSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(TxtSymbolMouseDown);
                new_TxtSymbol.Validated += new System.EventHandler(TxtValidated);

                // Captured before the old box is removed, because Parent becomes null once it
                // leaves the collection.
                var oCtrl = PRI_oTxtSymbol.Parent;

                PRI_oTxtSymbol.TextChanged -= new System.EventHandler(TxtSymbolTextChanged);
                PRI_oTxtSymbol.KeyDown -= new System.Windows.Forms.KeyEventHandler(TxtSymbolKeyDown);
                PRI_oTxtSymbol.MouseDown -= new System.Windows.Forms.MouseEventHandler(TxtSymbolMouseDown);
                PRI_oTxtSymbol.Validated -= new System.EventHandler(TxtValidated);

                oCtrl.Controls.Remove(PRI_oTxtSymbol);
                PRI_oTxtSymbol.Dispose();
                PRI_oTxtSymbol = new_TxtSymbol;
                // Controls.Add appends to the end of the collection, so the replacement's z-order,
                // and with Dock its place in the docking layout, can differ from the old box's.
                oCtrl.Controls.Add(new_TxtSymbol);
                base.OnAfterAttachDetach();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #region DropDown Events
        #region Strategy Style Events

        /// <summary>
        /// Reloads options for the expiry only when the style shown by the radio buttons differs
        /// from PRI_bEuropean. A click on the already active style returns early. If neither
        /// European nor American is checked, the reload still runs.
        /// </summary>
        private void RdOptStyleClicked(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (PRI_oRdEuropean.Checked && PRI_bEuropean == true)
                    return;
                if (PRI_oRdAmerican.Checked && PRI_bEuropean == false)
                    return;

                GetOptionsForExpiry(true);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Appends a blank leg row to the order grid's header rows and hooks its events through
        /// ApplyOEvents with false (AddAnORowTotal passes true). Returns null on failure; callers
        /// such as AddToOGrid and AddBasicOrderRow stop when they get null.
        /// </summary>
        Xceed.Grid.CellRow AddAnORow()
        {
            try
            {
                Xceed.Grid.CellRow oRow;
                int iBandCount = PRI_oGdO.HeaderRows.Count;
                if (iBandCount == 0)
                {
                    // Grid not setup
                    iBandCount = 1;
                }

                oRow = new CustomValueRow();
                PRI_oGdO.HeaderRows.Add(oRow);
                ApplyOEvents(oRow, false);
                return oRow;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Creates the footer total row as a CustomMergeRow. Its merge index is the "Put Call
        /// Indicator" column, and its text is white bold on a dark background. The row must be
        /// added to FooterRows before ApplyOEvents and the per-cell loop run over its cells.
        /// </summary>
        CustomMergeRow AddAnORowTotal()
        {
            try
            {
                CustomMergeRow oRow;
                int iBandCount = PRI_oGdO.HeaderRows.Count;

                if (iBandCount == 0)
                {
                    // Grid not setup
                    iBandCount = 1;
                }

                // Throws if the grid has no "Put Call Indicator" column; the catch then returns
                // null, and no row is added.
                int iIdx = PRI_oGdO.Columns["Put Call Indicator"].Index;
                oRow = new CustomMergeRow(iIdx);

                oRow.TextColor = Color.White;
                oRow.TextBackColor = Color.FromArgb(51, 51, 51);
                oRow.TextFont = new System.Drawing.Font(PRI_oGrid.Font, System.Drawing.FontStyle.Bold);

                PRI_oGdO.FooterRows.Add(oRow);

                ApplyOEvents(oRow, true);

                // Cells up to and including the merge column cannot take the cursor. Cells after
                // it get the dark back color. For example, with a merge index of 4, cells 0 to 4
                // are not selectable and cells 5 onward are shaded.
                for (int i = 0; i < oRow.Cells.Count; i++)
                {
                    if (i <= iIdx)
                    {
                        oRow.Cells[i].CanBeCurrent = false;
                    }
                    else
                    {
                        oRow.Cells[i].BackColor = Color.FromArgb(51, 51, 51);
                    }
                }

                oRow.ForeColor = Color.White;

                // In market-order mode the total row's price cell is shown as having no price,
                // matching what AddToOGrid and AddBasicOrderRow do for leg rows.
                if (PRI_oRdMarket.Checked)
                {
                    SetNoPrice(oRow.Cells["Price"], true);
                }

                return oRow;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Puts one option leg into the order grid from a market token. It returns at once if the
        /// token is not in the market store or is already a leg, so a leg never appears twice. In
        /// Custom mode a new row is appended and made current. Otherwise the current row, prepared
        /// by the strategy template, is cleared and reused. Shared setup and registration happen in
        /// AddToOGrid2.
        /// </summary>
        void AddToOGrid(string sToken, string sExpiry, string sUToken, int iQty, string sLimitPrice, bool bIsBuy)
        {
            Xceed.Grid.CellRow oRow;
            MarketRecord oRec;
            // Defaults to 1 so that a template row with an empty Ratio cell yields Qty equal to
            // iQty.
            int iRatio = 1;

            try
            {
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                {
                    return;
                }
                if (PRI_oLegs.ContainsKey(sToken))
                {
                    // Ignore duplicate
                    return;
                }

                if (PRI_oStrategyType == StrategyType.Custom)
                {
                    if ((oRow = AddAnORow()) == null)
                    {
                        return;
                    }
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                    PRI_oGdO.CurrentRow = oRow;
                }
                else
                {
                    oRow = PRI_oGdO.CurrentRow as Xceed.Grid.CellRow;
                    ClearRow(oRow, false);
                }

                // The Symbol cell shows PRI_sRealSymbol, while its Tag keeps the underlying token.
                // Expiry likewise keeps the raw expiry in Tag and shows the GetQExpiry form.
                oRow.Cells["Symbol"].Tag = sUToken;
                oRow.Cells["Symbol"].Value = PRI_sRealSymbol;

                oRow.Cells["Expiry"].Tag = sExpiry;
                oRow.Cells["Expiry"].Value = GetQExpiry(sExpiry);

                // switch colors (red for sell, blue for buy)
                if (bIsBuy)
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;

                    // In Custom mode the quantity also becomes the ratio, positive for a buy. In
                    // template mode the row's existing ratio is kept and Qty is iQty times its
                    // absolute value. For example, Ratio "-2" with iQty 5 gives Qty "10". A ratio
                    // that fails to parse leaves iRatio 0 from TryParse, so it is reset to 1.
                    if (PRI_oStrategyType == StrategyType.Custom)
                    {
                        oRow.Cells["Ratio"].Value = iQty.ToString();
                        oRow.Cells["Qty"].Value = iQty.ToString();
                    }
                    else
                    {
                        var sRatio = oRow.Cells["Ratio"].Value as string;

                        if (!string.IsNullOrEmpty(sRatio) && !int.TryParse(sRatio, out iRatio))
                        {
                            iRatio = 1;
                        }

                        oRow.Cells["Qty"].Value = (iQty * Math.Abs(iRatio)).ToString();
                    }
                }
                else
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;

                    // Custom sells store the ratio with a leading minus, such as "-3" for iQty 3.
                    // Qty stays unsigned, and the sign lives only in Ratio.
                    if (PRI_oStrategyType == StrategyType.Custom)
                    {
                        oRow.Cells["Ratio"].Value = "-" + iQty.ToString();
                        oRow.Cells["Qty"].Value = iQty.ToString();
                    }
                    else
                    {
                        var sRatio = oRow.Cells["Ratio"].Value as string;

                        if (!string.IsNullOrEmpty(sRatio) && !int.TryParse(sRatio, out iRatio))
                        {
                            iRatio = 1;
                        }

                        oRow.Cells["Qty"].Value = (iQty * Math.Abs(iRatio)).ToString();
                    }
                }

                if (PRI_oRdMarket.Checked)
                {
                    SetNoPrice(oRow.Cells["Price"], true);
                }

                // A strike that does not parse leaves 0 in the Tag, while the displayed value is
                // formatted from the raw string.
                var sStrike = oRec.Get((int)MarketDataPositions.STRIKE_PRICE);
                double dStrike;
                double.TryParse(sStrike, out dStrike);
                oRow.Cells["Strike"].Tag = dStrike;
                oRow.Cells["Strike"].Value = CalTick.GetInTickFormatOp(sToken, sStrike, null);

                var sOptType = oRec.Get((int)MarketDataPositions.PUT_CALL_INDICATOR);
                // Either the code "C" or the CALL constant counts as a call. Every other value,
                // including an empty one, is shown as PUT.
                oRow.Cells["Put Call Indicator"].Value = sOptType == "C" || sOptType == CALL ? CALL : PUT;

                AddToOGrid2(oRow, sToken, oRec.Get((int)MarketDataPositions.SYMBOL), oRec.Get((int)MarketDataPositions.EXCHANGE), oRec, sLimitPrice);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Builds a template leg row before any instrument is chosen. Ratio keeps its sign, and Qty
        /// is the absolute ratio times the quantity box value. For example, iRatio -2 with quantity
        /// 3 gives Ratio "-2", Qty "6" and the sell color. A ratio of 0 also gets the sell color,
        /// since only positive ratios count as buys.
        /// </summary>
        Xceed.Grid.CellRow AddBasicOrderRow(int iRatio, string sPutCall)
        {
            try
            {
                Xceed.Grid.CellRow oRow;
                if ((oRow = AddAnORow()) == null)
                {
                    return null;
                }
                if (PRI_oStrategyType == StrategyType.Custom)
                {
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                }

                int iAbsRatio = Math.Abs(iRatio);
                int iQty = iAbsRatio * (int)PRI_oNmQty.Value;

                // switch colors (red for sell, blue for buy)
                if (iRatio > 0)
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    oRow.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                }

                oRow.Cells["Ratio"].Value = iRatio.ToString();
                oRow.Cells["Qty"].Value = iQty.ToString();
                oRow.Cells["Put Call Indicator"].Value = sPutCall;
                // An underlying (U) leg has no expiry or strike to pick, so those cells are
                // locked. Option legs stay editable and show the row image.
                if (sPutCall == U)
                {
                    oRow.Cells["Expiry"].ReadOnly = true;
                    oRow.Cells["Strike"].ReadOnly = true;
                }
                else
                {
                    oRow.Cells["Expiry"].ReadOnly = false;
                    oRow.Cells["Strike"].ReadOnly = false;
                    oRow.Cells[0].BackgroundImage = PRI_oIm.Images[0];
                }
                // For fixed strategy types the put/call side is locked, and so is the ratio of
                // option legs; an underlying leg's ratio stays editable.
                if (PRI_oStrategyType != StrategyType.Custom)
                {
                    oRow.Cells["Put Call Indicator"].ReadOnly = true;
                    if (sPutCall != U)
                    {
                        oRow.Cells["Ratio"].ReadOnly = true;
                    }
                }
                if (PRI_oRdMarket.Checked)
                {
                    SetNoPrice(oRow.Cells["Price"], true);
                }
                oRow.EndEdit();
                return oRow;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Finishes a leg row that AddToOGrid has filled. It tags the row with the token and
        /// registers a CellData in PRI_oLegs before the update calls, because UpdateStrategyLeg
        /// reads the row through oData.oRow and UpdateStrikeHighlight reads oData.iRatio. It then
        /// updates ratio, quotes, strike highlight and strategy symbol, commits the row, subscribes
        /// the instrument's market data and moves the cursor to the next free row.
        /// </summary>
        void AddToOGrid2(Xceed.Grid.CellRow oRow, string sToken, string sSymbol, string sExchange, MarketRecord oRec, string sLimitPrice)
        {
            try
            {
                // Set limit price, if any
                oRow.Cells["Price"].Value = CalTick.GetInTickFormat(sToken, sLimitPrice);

                CellData oData = new CellData();
                oData.oRow = oRow;
                oRow.Tag = sToken;
                PRI_oLegs.Add(sToken, oData);

                if (!string.IsNullOrEmpty(sLimitPrice))
                {
                    // A limit that does not parse leaves dLimit at 0.
                    double.TryParse(sLimitPrice, out oData.dLimit);
                    UpdateLimit();
                }
                ((Xceed.Grid.VisualGridElement)oRow.Cells["Strike"]).ResetBackColor();

                UpdateRatio(sToken, oRow, false);
                UpdateStrategyLeg(sToken, oRec, oData);
                UpdateStrikeHighlight(sToken, oData);

                UpdateStrategySymbol();

                oRow.EndEdit();
                // This subscription is counted against the instrument's symbol and exchange, so
                // removing the leg needs a matching UnSubscribe through ChangeOSubCount.
                ChangeOSubCount(sSymbol, sExchange, WatchNature.Subscribe);

                AdvanceARow(oRow);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Moves the current row to the next header row only when that row holds no leg, meaning
        /// its Tag is null or not a key of PRI_oLegs. Nothing happens when oRow is not a header row
        /// or is the last one, so the cursor never jumps over filled legs.
        /// </summary>
        void AdvanceARow(Xceed.Grid.CellRow oRow)
        {
            try
            {
                int iIdx = PRI_oGdO.HeaderRows.IndexOf(oRow);
                if (iIdx == -1)
                {
                    return;
                }
                iIdx++;
                if (iIdx < PRI_oGdO.HeaderRows.Count)
                {
                    var oR2 = PRI_oGdO.HeaderRows[iIdx] as Xceed.Grid.CellRow;

                    // next row is empty -- position on it
                    if (oR2.Tag == null || !PRI_oLegs.ContainsKey(oR2.Tag as string))
                    {
                        PRI_oGdO.CurrentRow = oR2;
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Colors the strike cell of the instrument's row in the option chain grid PRI_oGrid. The
        /// row is found in PRI_oCallTags first, then PRI_oPutTags. Tokens found in neither, or a
        /// null token, are ignored. A missing leg or a zero ratio restores the default colors. A
        /// negative ratio (sell) uses AskColor and a positive ratio (buy) uses BidColor, both with
        /// black text.
        /// </summary>
        void UpdateStrikeHighlight(string sToken, CellData oData)
        {
            try
            {
                Xceed.Grid.CellRow oStrikeRow;
                int iStart = 0;
                int iEnd = PRI_oGrid.Columns.Count;

                if (sToken == null)
                {
                    return;
                }

                if (PRI_oCallTags.ContainsKey(sToken))
                {
                    oStrikeRow = PRI_oCallTags[sToken] as Xceed.Grid.CellRow;
                    iEnd = PRI_iCallEnd;
                }
                else if (PRI_oPutTags.ContainsKey(sToken))
                {
                    iStart = PRI_iPutStart;
                    oStrikeRow = PRI_oPutTags[sToken] as Xceed.Grid.CellRow;
                }
                else
                {
                    return;
                }

                if (oData == null || oData.iRatio == 0)
                {
                    ((Xceed.Grid.VisualGridElement)oStrikeRow.Cells["Strike"]).ResetBackColor();
                    ((Xceed.Grid.VisualGridElement)oStrikeRow.Cells["Strike"]).ResetForeColor();
                }
                else if (oData.iRatio < 0)
                {
                    oStrikeRow.Cells["Strike"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                    oStrikeRow.Cells["Strike"].ForeColor = Color.Black;
                }
                else
                {
                    oStrikeRow.Cells["Strike"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                    oStrikeRow.Cells["Strike"].ForeColor = Color.Black;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #region Message handler

        /// <summary>
        /// Ends grid editing when the user clicks outside the active control. WM_PARENTNOTIFY
        /// reaches the form when a child window gets a mouse button press. On a left press outside
        /// the active control's client area, focus is cleared and any open edit in the order grid
        /// ends. base.WndProc runs for every message afterward; because it sits inside the try, an
        /// exception earlier in the switch skips it.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case AppMain.WM_PARENTNOTIFY: // End editing when clicking elsewhere
                        if (oMsg.WParam.ToInt32() == AppMain.WM_LBUTTONDOWN)
                        {
                            var oParent = ActiveControl;
                            if (oParent != null)
                            {
                                if (!oParent.ClientRectangle.Contains(oParent.PointToClient(MousePosition)))
                                {
                                    ActiveControl = null;
                                    GridLeaveEdit(PRI_oGdO);
                                }
                            }
                        }
                        break;
                }
                base.WndProc(ref oMsg);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Calls LeaveEdit(true) only when there is a current cell and it is actually being edited,
        /// so a click with no edit in progress changes nothing.
        /// </summary>
        private void GridLeaveEdit(Xceed.Grid.GridControl oGd)
        {
            try
            {
                if (oGd.CurrentCell != null)
                {
                    if (oGd.CurrentCell.IsBeingEdited)
                    {
                        oGd.CurrentCell.LeaveEdit(true);
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #endregion Message handler

        /// <summary>
        /// Computes the strategy ask into the total row. A buy leg (ratio &gt; 0) pays the leg's
        /// ask, and a sell leg (ratio &lt; 0) receives the leg's bid. Price is the sum of ratio
        /// times that price. Size is the smallest whole number of strategy units each leg's
        /// quantity covers. For example, a leg with ratio 1, ask 2.50 and ask quantity 10 plus a
        /// leg with ratio -2, bid 1.00 and bid quantity 7 give 2.50 - 2.00 = 0.50, with size
        /// min(10, 7/2 = 3) = 3.
        /// </summary>
        void UpdateAsk()
        {
            try
            {
                double bid = 0;
                int dq = 0;
                int size = int.MaxValue;

                Xceed.Grid.Cell oPrcCell = PRI_oTRow.Cells["Ask"];
                Xceed.Grid.Cell oSzCell = PRI_oTRow.Cells["Ask Qty"];

                string tok;
                // The first key of PRI_oLegs supplies the tick format for the combined price. With
                // no legs, both cells are blanked.
                if (PRI_oLegs.Count > 0)
                {
                    tok = PRI_oLegs.Keys[0];
                }
                else
                {
                    oPrcCell.Value = string.Empty;
                    oSzCell.Value = string.Empty;
                    return;
                }

                for (var i = 0; i < PRI_oLegs.Count; i++)
                {
                    var oData = PRI_oLegs.Values[i];

                    // Legs with ratio 0 are skipped entirely. If every leg has ratio 0, the loop
                    // adds nothing, and the cells get the formatted 0 and int.MaxValue.
                    if (oData.iRatio > 0)
                    {
                        if (oData.dAsk == null)
                        {
                            // One missing price makes the whole strategy price unknown, so both
                            // cells are blanked rather than showing a partial sum.
                            oPrcCell.Value = string.Empty;
                            oSzCell.Value = string.Empty;
                            return;
                        }
                        else
                        {
                            bid += oData.iRatio * oData.dAsk.Value;

                            // Integer division rounds down, so a quantity of 7 at ratio -2
                            // supports 3 units. A null quantity beside a present price throws and
                            // is logged, leaving both cells with their old values.
                            dq = oData.iAskQ.Value / Math.Abs(oData.iRatio);
                            if (size > dq)
                            {
                                size = dq;
                            }
                        }
                    }
                    else if (oData.iRatio < 0)
                    {
                        if (oData.dBid == null)
                        {
                            oPrcCell.Value = string.Empty;
                            oSzCell.Value = string.Empty;
                            return;
                        }
                        else
                        {
                            bid += oData.iRatio * oData.dBid.Value;

                            dq = oData.iBidQ.Value / Math.Abs(oData.iRatio);
                            if (size > dq)
                            {
                                size = dq;
                            }
                        }
                    }
                }

                oPrcCell.Value = CalTick.GetInTickFormat(tok, bid.ToString());
                oSzCell.Value = size.ToString();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Sums ratio times each leg's theoretical price into the total row's Mid cell. Unlike
        /// UpdateAsk and UpdateBid, every leg must have a value, including legs with ratio 0, which
        /// add nothing. One null blanks the cell. For example, a ratio 1 leg at 3.10 and a ratio -1
        /// leg at 1.20 give 1.90.
        /// </summary>
        void UpdateTheo()
        {
            try
            {
                double theo = 0;

                Xceed.Grid.Cell oPrcCell = PRI_oTRow.Cells["Mid"];

                string tok;
                if (PRI_oLegs.Count > 0)
                {
                    tok = PRI_oLegs.Keys[0];
                }
                else
                {
                    oPrcCell.Value = string.Empty;
                    return;
                }

                for (var i = 0; i < PRI_oLegs.Count; i++)
                {
                    var oData = PRI_oLegs.Values[i];

                    if (oData.dTheo == null)
                    {
                        oPrcCell.Value = string.Empty;
                        return;
                    }
                    theo += oData.iRatio * oData.dTheo.Value;
                }

                oPrcCell.Value = CalTick.GetInTickFormat(tok, theo.ToString());
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Mirror of UpdateAsk for the bid side: a buy leg can only be sold at its bid and a sell
        /// leg bought back at its ask. For example, a ratio 1 leg with bid 2.40 and bid quantity 5
        /// plus a ratio -1 leg with ask 1.10 and ask quantity 8 give 1.30 with size 5. Blanking,
        /// zero-ratio and sizing rules match UpdateAsk.
        /// </summary>
        void UpdateBid()
        {
            try
            {
                double ask = 0; int dq = 0;
                int size = int.MaxValue;

                Xceed.Grid.Cell oPrcCell = PRI_oTRow.Cells["Bid"];
                Xceed.Grid.Cell oSzCell = PRI_oTRow.Cells["Bid Qty"];

                string tok;
                if (PRI_oLegs.Count > 0)
                {
                    tok = PRI_oLegs.Keys[0];
                }
                else
                {
                    oPrcCell.Value = string.Empty;
                    oSzCell.Value = string.Empty;
                    return;
                }

                for (var i = 0; i < PRI_oLegs.Count; i++)
                {
                    var oData = PRI_oLegs.Values[i];

                    if (oData.iRatio > 0)
                    {
                        if (oData.dBid == null)
                        {
                            oPrcCell.Value = string.Empty;
                            oSzCell.Value = string.Empty;
                            return;
                        }
                        else
                        {
                            ask += oData.iRatio * oData.dBid.Value;

                            dq = oData.iBidQ.Value / Math.Abs(oData.iRatio);
                            if (size > dq)
                            {
                                size = dq;
                            }
                        }
                    }
                    else if (oData.iRatio < 0)
                    {
                        if (oData.dAsk == null)
                        {
                            oPrcCell.Value = string.Empty;
                            oSzCell.Value = string.Empty;
                            return;
                        }
                        else
                        {
                            ask += oData.iRatio * oData.dAsk.Value;

                            dq = oData.iAskQ.Value / Math.Abs(oData.iRatio);
                            if (size > dq)
                            {
                                size = dq;
                            }
                        }
                    }
                }

                oPrcCell.Value = CalTick.GetInTickFormat(tok, ask.ToString());
                oSzCell.Value = size.ToString();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        void UpdateLimit()
        {
            try
            {
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        void UpdateBidAsk()
        {
            try
            {
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Sets the bid/ask/size for the individual legs of the strategy
        /// </summary>
        /// <param name="sToken">Token for this leg</param>
        /// <param name="oRec">Market Data record</param>
        /// <param name="oData">Leg data holding the row</param>
        void UpdateStrategyLeg(string sToken, MarketRecord oRec, CellData oData)
        {
            // No record means nothing to show; the row keeps its current values.
            try
            {
                if (oRec == null)
                {
                    return;
                }

                string sPrice;
                // oData must not be null; a null here throws and is logged before any cell
                // changes.
                Xceed.Grid.CellRow oRow = oData.oRow;

                sPrice = oRec.Get((int)MarketDataPositions.BID_PRICE);
                oRow.Cells["Bid"].Value = CalTick.GetInTickFormat(sToken, sPrice);

                // Sizes go in as the raw record strings, while prices pass through tick
                // formatting.
                var sSize = oRec.Get((int)MarketDataPositions.BID_SIZE);
                oRow.Cells["Bid Qty"].Value = sSize;

                sPrice = oRec.Get((int)MarketDataPositions.ASK_PRICE);
                oRow.Cells["Ask"].Value = CalTick.GetInTickFormat(sToken, oRec.Get((int)MarketDataPositions.ASK_PRICE));

                sSize = oRec.Get((int)MarketDataPositions.ASK_SIZE);
                oRow.Cells["Ask Qty"].Value = sSize;

                // Mid is the bid and ask midpoint from GetTheo. It is blank when either side is
                // missing or does not parse.
                oRow.Cells["Mid"].Value = GetTheo(sToken, oRec.Get((int)MarketDataPositions.BID_PRICE), oRec.Get((int)MarketDataPositions.ASK_PRICE));

                if (!oRow.IsBeingEdited)
                {
                    oRow.EndEdit();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Changes the subscription count for an instrument by symbol and exchange. It changes the
        /// general count and then the bid price and ask price fields, all with false as the flag,
        /// the same way for Subscribe and UnSubscribe. The store lookup result is ignored, so a
        /// record that is not found is passed on as null.
        /// </summary>
        void ChangeOSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                var sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oRec;
                AppMain.PUB_oMarketStore.Contains(sToken, out oRec);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, (int)MnmIds.MNM_BID_PRICE, false, oWatch, null);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, (int)MnmIds.MNM_ASK_PRICE, false, oWatch, null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Token form of the above. It does nothing when the token is not in the market store,
        /// because symbol and exchange come from that record.
        /// </summary>
        void ChangeOSubCount(string sToken, WatchNature oWatch)
        {
            try
            {
                MarketRecord oRec;

                if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                {
                    ChangeOSubCount(oRec.Get((int)MarketDataPositions.SYMBOL), oRec.Get((int)MarketDataPositions.EXCHANGE), oWatch);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Subscription for the synthetic strategy instrument. Unlike ChangeOSubCount, it changes
        /// only the bid and ask price fields, and passes true for the bid field and false for the
        /// ask field.
        /// </summary>
        void ChangeSSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                var sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oRec;
                AppMain.PUB_oMarketStore.Contains(sToken, out oRec);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, (int)MnmIds.MNM_BID_PRICE, true, oWatch, null);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oRec, (int)MnmIds.MNM_ASK_PRICE, false, oWatch, null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Token form for synthetics. As with ChangeOSubCount, an unknown token is skipped
        /// silently, so a later UnSubscribe for that token does nothing either.
        /// </summary>
        void ChangeSSubCount(string sToken, WatchNature oWatch)
        {
            try
            {
                MarketRecord oRec;

                if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                {
                    ChangeSSubCount(oRec.Get((int)MarketDataPositions.SYMBOL), oRec.Get((int)MarketDataPositions.EXCHANGE), oWatch);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Refreshes the strategy symbol state and then all strike highlights after the order rows
        /// change.
        /// </summary>
        void UpdateOrders()
        {
            try
            {
                UpdateStrategySymbol();
                UpdateStrikeHighlight();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        /// <summary>
        /// Resets the strategy symbol label and the total row text, sets the create button back to
        /// "Create Strategy", and drops any synthetic through PopulateSynthetic(null). That call
        /// unsubscribes the current synthetic token and clears the total row.
        /// </summary>
        void UpdateStrategySymbol()
        {
            try
            {
                PRI_oLblStrategySymbol.LinkColor = Color.Orange;
                PRI_oLblStrategySymbol.Tag = ("Strategy Symbol");

                PRI_oTRow.Text = null;
                UpdateCreateButton("Create Strategy");

                PopulateSynthetic(null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Switches the total row to show a synthetic token, or clears it when sToken is null. An
        /// unchanged token returns early unless bForce is set. Clearing unsubscribes the previous
        /// token before PRI_sSynToken is overwritten. The form hides the create button while a
        /// synthetic is shown and shows it again when cleared.
        /// </summary>
        void PopulateSynthetic(string sToken, bool bForce = false)
        {
            try
            {
                if (!bForce && PRI_sSynToken == sToken)
                {
                    return;
                }
                if (sToken == null && PRI_sSynToken != null)
                {
                    ChangeSSubCount(PRI_sSynToken, WatchNature.UnSubscribe);
                }

                // Must be set before UpdateSynthetic, which returns early unless PRI_sSynToken
                // equals the key it is given.
                PRI_sSynToken = sToken;

                if (PRI_sSynToken != null)
                {
                    EnDisCreate(false);
                    UpdateSynthetic(sToken, true);
                    ChangeSSubCount(PRI_sSynToken, WatchNature.Subscribe);
                    if (PRI_oTRow != null)
                    {
                        PRI_oTRow.Tag = PRI_sSynToken;
                    }
                    LoadRefData();
                }
                else
                {
                    EnDisCreate(true);
                    ClearSynthetics();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Refreshes the total row from the market store for sKey. It returns without change when
        /// sKey is no longer the active synthetic, when the order grid has no window handle yet, or
        /// when the store has no record. With bNew, the product and strategy type labels are also
        /// filled.
        /// </summary>
        public void UpdateSynthetic(string sKey, bool bNew = false)
        {
            try
            {
                if (PRI_sSynToken != sKey) // if symbol has changed while waiting for records use this to avoid update on wrong symbol data
                {
                    return;
                }
                if (!PRI_oGdO.IsHandleCreated)
                {
                    return;
                }
                MarketRecord oRec;

                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oRec))
                {
                    return;
                }

                if (bNew)
                {
                    PRI_oLblStrategySymbol.Tag = PRI_oLblStrategySymbol.Text;

                    PRI_oLblProduct.Text = oRec.Get((int)MarketDataPositions.PRODUCT_CODE);
                    PRI_oLblStrategyType.Text = oRec.Get((int)MarketDataPositions.STRATEGY_TYPE);
                }

                UpdateSynthetic(sKey, oRec);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Writes the record's bid, ask, their sizes and the midpoint into the total row, in the
        /// same formats UpdateStrategyLeg uses for legs, then commits the row. A null oRec throws
        /// and is logged.
        /// </summary>
        private void UpdateSynthetic(string sToken, MarketRecord oRec)
        {
            try
            {
                string sPrice;
                string sSize;

                sPrice = oRec.Get((int)MarketDataPositions.BID_PRICE);
                PRI_oTRow.Cells["Bid"].Value = CalTick.GetInTickFormat(sToken, sPrice);

                sSize = oRec.Get((int)MarketDataPositions.BID_SIZE);
                PRI_oTRow.Cells["Bid Qty"].Value = sSize;

                sPrice = oRec.Get((int)MarketDataPositions.ASK_PRICE);
                PRI_oTRow.Cells["Ask"].Value = CalTick.GetInTickFormat(sToken, sPrice);

                sSize = oRec.Get((int)MarketDataPositions.ASK_SIZE);
                PRI_oTRow.Cells["Ask Qty"].Value = sSize;

                PRI_oTRow.Cells["Mid"].Value = GetTheo(sToken, oRec.Get((int)MarketDataPositions.BID_PRICE), oRec.Get((int)MarketDataPositions.ASK_PRICE));

                PRI_oTRow.EndEdit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Returns the midpoint of two price strings formatted by CalTick.GetInQPlus1Format. Both
        /// inputs are parsed as decimal using the current culture. For example, "1.25" and "1.40"
        /// give (1.25 + 1.40) / 2 = 1.325 before formatting. Either input empty or not a number
        /// gives an empty string. Any exception, including one from the formatter, also gives an
        /// empty string.
        /// </summary>
        public static string GetTheo(string sToken, string sPrice1, string sPrice2)
        {
            try
            {
                if (string.IsNullOrEmpty(sPrice1))
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(sPrice2))
                {
                    return string.Empty;
                }
                decimal dBid;
                if (!decimal.TryParse(sPrice1, out dBid))
                {
                    return string.Empty;
                }
                decimal dAsk;
                if (!decimal.TryParse(sPrice2, out dAsk))
                {
                    return string.Empty;
                }
                return CalTick.GetInQPlus1Format(sToken, ((dBid + dAsk) / new decimal(2)).ToString());
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows either the create button or the synthetic label, never both. Visibility changes
        /// only when the button's state differs from bEnable. SetPlaceOrderColor is called every
        /// time with the opposite of bEnable.
        /// </summary>
        private void EnDisCreate(bool bEnable)
        {
            try
            {
                if (PRI_oBnCreate.Visible != bEnable)
                {
                    PRI_oBnCreate.Visible = bEnable;
                    PRI_oLblSynthetic.Visible = !bEnable;
                }
                SetPlaceOrderColor(!bEnable);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Blanks every price and size cell of the total row and drops its Tag. It also clears the
        /// product and strategy type labels and resets the limit price dropdown to EMPTY with no
        /// prices.
        /// </summary>
        private void ClearSynthetics()
        {
            try
            {
                PRI_oTRow.Cells["Bid"].Value = string.Empty;
                PRI_oTRow.Cells["Bid Qty"].Value = string.Empty;
                PRI_oTRow.Cells["Ask"].Value = string.Empty;
                PRI_oTRow.Cells["Ask Qty"].Value = string.Empty;
                PRI_oTRow.Cells["Mid"].Value = string.Empty;
                PRI_oTRow.Tag = null;

                PRI_oLblStrategyType.Text = string.Empty;
                PRI_oLblProduct.Text = string.Empty;
                PRI_oDuLimPrice.Dm.SelectedItem = EMPTY;
                PopulatePrice(PRI_oDuLimPrice.Dm, string.Empty);
                // In limit mode the limit dropdown is made visible and the control paired with it
                // in PRI_oControlToLink is hidden; this lookup throws if the dropdown has no entry
                // there.
                if (PRI_oRdLimit.Checked)
                {
                    PRI_oDuLimPrice.Visible = true;
                    PRI_oControlToLink[PRI_oDuLimPrice].Visible = false;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);

            }
        }
    }
}
