/*
 * Draws the order book's custom cells and routes its menu commands. The drawn parts are the header
 * totals, the net change, the price-cell gradients, the lean lines and the best-level borders,
 * plus a colored market-mode panel in the status bar. Paint handlers read form state that they do
 * not set, such as PRI_bShowTotal, the header strings, PRI_oPCell and the lean cells. The shared
 * string format PRI_oTxtNetFormat has its LineAlignment rewritten before each draw, so the order
 * of those assignments matters. The OpenCell, Avg, Sett and Vwap handlers filter by option flags
 * and by which special cell objects coincide, then delegate to PriceCell_Paint, which blends every
 * matching color. Mouse, keyboard and activation handlers use PRI_bMouseIn, PRI_bDragStarted and
 * the Control key to decide when to call ShowHideDepth, and each menu handler catches and logs its
 * own exceptions instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.zenderix;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        #region Paint Functions
        /// <summary>
        /// Paint function to show Ask Size in Depth by Order
        /// </summary>
        /// <param name="oSender">Ask Size ManagerCell for Total Volume Paint</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void AskSize_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Draws the Ask Volume header: the column title when totals are off, or the bold total
            // ask size held in PRI_sAskSize when PRI_bShowTotal is set.
            try
            {
                // The rectangle starts at the cell's client location but takes its width from the
                // Ask Volume column and its height from the first fixed header row minus one
                // pixel. For example, a 22-pixel header row gives a 21-pixel-high text box.
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.ClientRectangle.Location.X, oArgs.ClientRectangle.Location.Y, this.PRI_oGrid.Columns["Ask Volume"].Width, this.PRI_oGrid.FixedHeaderRows[0].Height - 1);
                if (!this.PRI_bShowTotal)
                {
                    // The ManagerCell's own string format keeps the title aligned as the grid
                    // aligns it. If oSender is not a ManagerCell, or the column is not a ColumnEx,
                    // the null reference is caught and logged and nothing is drawn.
                    oArgs.Graphics.DrawString((this.PRI_oGrid.Columns["Ask Volume"] as ColumnEx).DisplayTitle, this.PRI_oGrid.Font, System.Drawing.Brushes.Black, _Rect, (oSender as ManagerCell).GetStringFormatToPaint());
                }
                else
                {
                    // PRI_oTxtNetFormat is shared with Price_Paint, which leaves its LineAlignment
                    // at Near, so it is set back to Center before every total is drawn here.
                    PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    // A new bold font is built from the grid font on each paint, so the total
                    // stands out from the regular-weight title.
                    oArgs.Graphics.DrawString(PRI_sAskSize, new System.Drawing.Font(PRI_oGrid.Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, _Rect, PRI_oTxtNetFormat);
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint function to show Ask Count in Depth by Order
        /// </summary>
        /// <param name="oSender">Ask Count ManagerCell for Total Orders</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void AskCount_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Same layout as AskSize_Paint, but for the Ask Count column: the title, or the bold
            // PRI_sAskCount total when PRI_bShowTotal is set.
            try
            {
                // Width comes from the Ask Count column and height from the first fixed header row
                // minus one, so the text box matches the header band.
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.ClientRectangle.Location.X, oArgs.ClientRectangle.Location.Y, this.PRI_oGrid.Columns["Ask Count"].Width, this.PRI_oGrid.FixedHeaderRows[0].Height - 1);
                if (!this.PRI_bShowTotal)
                {
                    oArgs.Graphics.DrawString((this.PRI_oGrid.Columns["Ask Count"] as ColumnEx).DisplayTitle, this.PRI_oGrid.Font, System.Drawing.Brushes.Black, _Rect, (oSender as ManagerCell).GetStringFormatToPaint());
                }
                else
                {
                    // Center is reassigned because the shared format may still hold Near or Far
                    // from Price_Paint.
                    PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    oArgs.Graphics.DrawString(PRI_sAskCount, new System.Drawing.Font(PRI_oGrid.Font, System.Drawing.FontStyle.Bold), System.Drawing.Brushes.Black, _Rect, PRI_oTxtNetFormat);
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint function to show Net Change in Depth by Order
        /// </summary>
        /// <param name="oSender">Price ManagerCell for Net Change</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void Price_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Draws the Price header with the net change and, when the header is tall enough, the
            // total volume as well. Both use PRI_oNetChangeBrush, so they share one color.
            try
            {
                // Moved two pixels left and widened by two, so a 60-pixel Price column yields a
                // 62-pixel text box starting at X-2.
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.ClientRectangle.Location.X - 2, oArgs.ClientRectangle.Location.Y, this.PRI_oGrid.Columns["Price"].Width + 2, this.PRI_oGrid.FixedHeaderRows[0].Height - 1);
                // The rectangle height is the header row height minus one. A 20-pixel header gives
                // 19, which is under 23, so only the net change is drawn, centered vertically, and
                // the method returns. A header of 24 pixels or more gives 23 or more and takes the
                // two-line path.
                if (_Rect.Height < 23)
                {
                    PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                    oArgs.Graphics.DrawString(this.PRI_sNetChange, new System.Drawing.Font(this.PRI_oGrid.Font, System.Drawing.FontStyle.Bold), PRI_oNetChangeBrush, _Rect, PRI_oTxtNetFormat);
                    return;
                }
                // In the two-line layout the net change is pinned to the bottom of the box with
                // Far, and the total volume to the top with Near.
                PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Far;
                oArgs.Graphics.DrawString(this.PRI_sNetChange, new System.Drawing.Font(this.PRI_oGrid.Font, System.Drawing.FontStyle.Bold), PRI_oNetChangeBrush, _Rect, PRI_oTxtNetFormat);
                // The format is left at Near after this draw. That is why AskSize_Paint and
                // AskCount_Paint set LineAlignment themselves before drawing.
                PRI_oTxtNetFormat.LineAlignment = System.Drawing.StringAlignment.Near;
                oArgs.Graphics.DrawString(this.PRI_sTotVolume, new System.Drawing.Font(this.PRI_oGrid.Font, System.Drawing.FontStyle.Bold), PRI_oNetChangeBrush, _Rect, PRI_oTxtNetFormat);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }


        /// <summary>
        /// Paint function to show Market Mode in Userdefined Color
        /// </summary>
        /// <param name="oSender">Status Panel</param>
        /// <param name="oArgs">DrawItem arguments</param>
        protected override void SbDrawItem(object oSender, System.Windows.Forms.StatusBarDrawItemEventArgs oArgs)
        {
            // Custom-draws only the market-mode panel; every other status-bar panel goes to the
            // base class drawing.
            try
            {
                // Both sides are cast to object, so this is a reference comparison that no
                // overloaded == operator can change.
                if ((object)oArgs.Panel == (object)PRI_oSbpMode)
                {
                    // The color comes from the panel's current text. The result is one of the
                    // Brushes class's shared brushes, so it is not disposed here.
                    System.Drawing.Brush thisColor = GetMarketModeColor(oArgs.Panel.Text);
                    // The text is drawn bold, starting 4 pixels left of the panel bounds at a
                    // fixed top of 3, with the height reduced by 2, using the shared
                    // PRI_oTxtFormat.
                    oArgs.Graphics.DrawString(oArgs.Panel.Text, new System.Drawing.Font(oArgs.Font, System.Drawing.FontStyle.Bold), thisColor, new System.Drawing.Rectangle(oArgs.Bounds.X - 4, 3, oArgs.Panel.Width, oArgs.Bounds.Height - 2), PRI_oTxtFormat);
                }
                else { base.SbDrawItem(oSender, oArgs); }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Get Brush color based on Market Mode
        /// </summary>
        /// <param name="sText">Text in Market Data Message</param>
        /// <returns>color to show the market mode</returns>
        private Brush GetMarketModeColor(string sText)
        {
            // Maps a mode text to one of four stock brushes (orange, green, red or black) by
            // comparing its upper-case form against a fixed list. For example, "Open" becomes
            // "OPEN" and gives green. "pre-close" gives black while "preclose" gives orange. A
            // null text throws inside ToUpper, the catch returns black, and so does any text not
            // listed.
            try
            {
                #region Mode conditions
                // The first match wins, so the order of these branches only matters if a text
                // appears in more than one condition.
                if (sText.ToUpper() == "SOC")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "OPEN")
                {
                    return Brushes.Green;
                }
                else if (sText.ToUpper() == "EOD" || sText.ToUpper() == "END OF DAY") // updated for END OF DAY to show in color
                {
                    return Brushes.Red;
                }
                else if (sText.ToUpper() == "FORBIDDEN")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "PREOPEN" || sText.ToUpper() == "PRE-OPEN")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "IBO")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "IAO")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "EOC")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "TRANSIENT")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "INTRRUPTED")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "NORMAL")
                {
                    return Brushes.Green;
                }
                else if (sText.ToUpper() == "PRE CROSS")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "CLOSED")
                {
                    return Brushes.Red;
                }
                else if (sText.ToUpper() == "PRICE_LMIT_ENABLED" || sText.ToUpper() == "PRICE_LIMIT_ENABLED")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "PRE CLOSE" || sText.ToUpper() == "PRE-CLOSE")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "PRECLOSE")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "CROSS")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "LATE TRADING")
                {
                    return Brushes.Green;
                }
                else if (sText.ToUpper() == "EARLY TRADING")
                {
                    return Brushes.Green;
                }
                else if (sText.ToUpper() == "UNDEFINED")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "SUSPENDED")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "UNAVAILABLE")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "SETTLED")
                {
                    return Brushes.Red;
                }
                else if (sText.ToUpper() == "EXPIT_BLOCK_OPEN")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "RESTRICTED_OPEN")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "EXPIT_EXTENDED_OPEN")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "HALTED")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "EXPIRED")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "QSM_MODE1")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "QSM_MODE2")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "QSM_MODE3")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "NO CANCEL")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "PRICE INDICATION")
                {
                    return Brushes.Orange;
                }
                else if (sText.ToUpper() == "UNKNOWN")
                {
                    return Brushes.Black;
                }
                else if (sText.ToUpper() == "INVALID")
                {
                    return Brushes.Black;
                }
                else
                {
                    // Any unlisted text falls back to black, the same color the explicit UNKNOWN
                    // and INVALID cases return.
                    return Brushes.Black;
                }
                #endregion
            }
            catch { return Brushes.Black; }
        }

        /// <summary>
        /// Paint function of LIMIT Cell
        /// </summary>
        /// <param name="oSender">Limit Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void oPCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Paints the pressed limit cell. Only when the sender is the cell stored in PRI_oPCell
            // by SetPCell does it fill the cell red and redraw the cell's value in its own fore
            // color.
            try
            {

                if (oSender == this.PRI_oPCell)
                {
                    // The rectangle is inset by one pixel on each side, so a 60x18 display
                    // rectangle becomes 58x16 starting at (X+1, Y+1).
                    System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.DisplayRectangle.X + 1, oArgs.DisplayRectangle.Y + 1, oArgs.DisplayRectangle.Width - 2, oArgs.DisplayRectangle.Height - 2);
                    // The red fill brush is disposed by using. The text brush created in the call
                    // below is not wrapped this way.
                    using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
                    {
                        oArgs.Graphics.FillRectangle(b, _Rect);
                        // The static PRI_oTxtFormat is used so the pressed cell's text is aligned
                        // like the other price cells drawn by PriceCell_Paint.
                        oArgs.Graphics.DrawString(PRI_oPCell.Value as string, PRI_oPCell.Font, new System.Drawing.SolidBrush(PRI_oPCell.ForeColor), _Rect, NewNewOrderBook.PRI_oTxtFormat);
                    }
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Paint function of Indicator Price Cell if options permits
        /// </summary>
        /// <param name="oSender">Indicator Price Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void OpenCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Skips painting when the indicator cell is the same object as the average cell. It
            // also skips when that cell is the VWAP cell with VWAP shown, or the settlement cell
            // with settlement shown. In those cases the other cell's handler calls
            // PriceCell_Paint, which checks every special cell and so already adds the indicator
            // color.
            try
            {
                if ((object)this.PRI_oOpenCell == (object)this.PRI_oAvgCell) { return; }
                if ((object)this.PRI_oOpenCell == (object)this.PRI_oVwapCell && AppMain.PUB_oGlobalOptions.ShowVwapOB) { return; }
                if ((object)this.PRI_oOpenCell == (object)this.PRI_oSettCell && AppMain.PUB_oGlobalOptions.ShowSettlementOB) { return; }
                // When the indicator cell stands alone, PriceCell_Paint draws its indicator color,
                // with no option check of its own.
                PriceCell_Paint(oSender, oArgs);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint function to show Lean on Grid Borders
        /// </summary>
        /// <param name="oSender">Grid border</param>
        /// <param name="bUpdated">true if price is updated</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void OnLBorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Draws a one-pixel lean line just below a cell while ShowLeanPriceOB is on. The line
            // fades from the cell's back color at both ends to the lean color in the middle.
            try
            {
                if (!AppMain.PUB_oGlobalOptions.ShowLeanPriceOB) { return; }
                // The sender is cast with as. A non-cell sender leaves _Cell null, which fails at
                // BackColor below and is logged.
                Xceed.Grid.Cell _Cell = oSender as Xceed.Grid.Cell;
                // The four special price cells get no border line here. PriceCell_Paint draws the
                // lean mark for them itself when they are also the lean or next-lean cell.
                if ((object)_Cell == (object)PRI_oAvgCell || (object)_Cell == (object)PRI_oOpenCell || (object)_Cell == (object)PRI_oVwapCell || (object)_Cell == (object)PRI_oSettCell) { return; }
                // The rectangle sits at DisplayRectangle.Bottom, which is the first pixel row
                // under the cell, spans the cell's width and is one pixel high.
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width, 1);
                // Angle 0 makes the gradient run left to right across the line.
                using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, _Cell.BackColor, AppMain.PUB_oGlobalOptions.LeanPriceColor, 0, false))
                {
                    // A bell shape centred at 0.5 with scale 1 puts the full lean color at
                    // mid-width and fades to the cell's back color at both edges.
                    b.SetSigmaBellShape(.5f, 1);
                    oArgs.Graphics.FillRectangle(b, _Rect);
                }

            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint function to show Lean on Grid Borders
        /// </summary>
        /// <param name="oSender">Lean Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void OnLeanCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Like OnLBorderPaint, but the line goes on the top pixel row of the paint area
            // instead of under the cell. The same option check and special-cell exclusions apply.
            try
            {
                if (!AppMain.PUB_oGlobalOptions.ShowLeanPriceOB) { return; }
                // A direct cast is used here, so a non-cell sender throws InvalidCastException,
                // which is caught and logged.
                Xceed.Grid.Cell _Cell = (Xceed.Grid.Cell)oSender;
                if ((object)_Cell == (object)PRI_oAvgCell || (object)_Cell == (object)PRI_oOpenCell || (object)_Cell == (object)PRI_oVwapCell || (object)_Cell == (object)PRI_oSettCell) { return; }
                // The rectangle starts at (0,0) rather than at the display rectangle's corner,
                // with the cell's width and a height of one pixel.
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
                using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, _Cell.BackColor, AppMain.PUB_oGlobalOptions.LeanPriceColor, 0, false))
                {
                    b.SetSigmaBellShape(.5f, 1);
                    oArgs.Graphics.FillRectangle(b, _Rect);
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint Function of some prices cell like Bid, Ask, Avg, Settlement Prices Cell if preferences permits
        /// </summary>
        /// <param name="oSender">Price Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void PriceCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Builds an ordered list of background colors for the cell and fills it. No colors
            // leaves the grid's own painting, one gives a solid fill, two a triangular blend, and
            // three or more an evenly spaced gradient. It then draws the text and, while lean
            // display is on, a lean line for the lean or next-lean cell.
            try
            {
                List<System.Drawing.Color> _BrushColors = new List<System.Drawing.Color>();
                Xceed.Grid.Cell _Cell = oSender as Xceed.Grid.Cell;
                // A non-default cell back color is added both first and, by the same test below,
                // last. For example, an average cell with its own back color B collects [B,
                // average color, B], so the special colors sit in the middle framed by B.
                if (_Cell.BackColor != PRI_oGrid.BackColor)
                {
                    _BrushColors.Add(_Cell.BackColor);
                }
                // Several special fields can point to the same cell object. Each test is therefore
                // independent, and a shared cell gathers every matching color in the order
                // average, VWAP, indicator, settlement.
                if ((object)_Cell == (object)PRI_oAvgCell)
                {
                    _BrushColors.Add(AppMain.PUB_oGlobalOptions.AvgOpenFillPriceColor);
                }
                // VWAP and settlement colors are added only while their display options are on.
                // The average and indicator colors have no option check here.
                if ((object)_Cell == (object)PRI_oVwapCell && AppMain.PUB_oGlobalOptions.ShowVwapOB)
                {
                    _BrushColors.Add(AppMain.PUB_oGlobalOptions.VWAPColor);
                }
                if ((object)_Cell == (object)this.PRI_oOpenCell)
                {
                    _BrushColors.Add(AppMain.PUB_oGlobalOptions.IndicatorPriceColor);
                }
                if ((object)_Cell == (object)this.PRI_oSettCell && AppMain.PUB_oGlobalOptions.ShowSettlementOB)
                {
                    _BrushColors.Add(AppMain.PUB_oGlobalOptions.SettlementColor);
                }
                if (_Cell.BackColor != PRI_oGrid.BackColor)
                {
                    _BrushColors.Add(_Cell.BackColor);
                }
                // The fill rectangle is grown by one pixel up, left, wider and taller. For
                // example, a 50x18 cell at (10,20) is filled as 51x19 from (9,19).
                System.Drawing.Rectangle _Rect = new System.Drawing.Rectangle(oArgs.DisplayRectangle.Left - 1, oArgs.DisplayRectangle.Top - 1, oArgs.DisplayRectangle.Width + 1, oArgs.DisplayRectangle.Height + 1);
                switch (_BrushColors.Count)
                {
                    // With no special color and the default back color, the method returns here.
                    // Neither text nor lean lines are drawn by it in that case.
                    case 0:
                        return;
                    // One color happens when a special cell has the default back color, e.g. a
                    // lone average cell gives a solid average fill.
                    case 1:
                        using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(_BrushColors[0]))
                        {
                            oArgs.Graphics.FillRectangle(b, _Rect);
                        }
                        break;
                    // Two colors arise when two special fields share one default-colored cell,
                    // e.g. [average, indicator]. The triangular shape at 0.5 puts the second color
                    // fully at mid-width, fading to the first at both edges.
                    case 2:
                        using (System.Drawing.Drawing2D.LinearGradientBrush b2 = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, _BrushColors[0], _BrushColors[1], 0, false))
                        {
                            b2.SetBlendTriangularShape(.5f, 1);
                            oArgs.Graphics.FillRectangle(b2, _Rect);
                        }
                        break;
                    // Three or more colors, e.g. [B, VWAP, B] or [average, VWAP, indicator]. The
                    // gradient's two black end colors are overridden by the InterpolationColors
                    // blend set below.
                    default:
                        using (System.Drawing.Drawing2D.LinearGradientBrush b3 = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, System.Drawing.Color.Black, System.Drawing.Color.Black, 0, false))
                        {
                            System.Drawing.Drawing2D.ColorBlend _ColorContainer = new System.Drawing.Drawing2D.ColorBlend();
                            float[] _BlendInterval = new float[_BrushColors.Count];
                            System.Drawing.Color[] _BlendColor = new System.Drawing.Color[_BrushColors.Count];
                            // Positions are index divided by (count - 1), so they run from exactly
                            // 0 to exactly 1 as a ColorBlend requires. Three colors give 0, 0.5,
                            // 1, and four give 0, 1/3, 2/3, 1. Count is at least 3 here, so the
                            // divisor is never zero.
                            float _Count = _BrushColors.Count - 1;
                            for (int _Index = 0; _Index < _BrushColors.Count; _Index++)
                            {
                                _BlendColor[_Index] = _BrushColors[_Index];
                                _BlendInterval[_Index] = (float)_Index / _Count;
                            }
                            _ColorContainer.Positions = _BlendInterval;
                            _ColorContainer.Colors = _BlendColor;
                            b3.InterpolationColors = _ColorContainer;
                            oArgs.Graphics.FillRectangle(b3, _Rect);
                        }
                        break;
                }
                // The text is drawn after the fill so it stays on top. It uses the unexpanded
                // display rectangle and the shared PRI_oTxtFormat.
                oArgs.Graphics.DrawString(_Cell.Value as string, _Cell.Font, new System.Drawing.SolidBrush(_Cell.ForeColor), oArgs.DisplayRectangle, PRI_oTxtFormat);

                //Added to show lean price indi order book
                if (!AppMain.PUB_oGlobalOptions.ShowLeanPriceOB)
                {
                    return;
                }
                // The lean cell gets a bell-shaped line on its top pixel row, fading from
                // transparent, so the fill shows through at both ends. The return stops the
                // next-lean check from drawing a second line.
                if ((object)_Cell == (object)PRI_oLeanCell)
                {
                    _Rect = new System.Drawing.Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
                    using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, System.Drawing.Color.Transparent, AppMain.PUB_oGlobalOptions.LeanPriceColor, 0, false))
                    {
                        b.SetSigmaBellShape(.5f, 1);
                        oArgs.Graphics.FillRectangle(b, _Rect);
                    }
                    return;
                }
                if ((object)_Cell == (object)PRI_oLeanNextCell)
                {
                    // The next-lean cell gets its line one pixel row below its bottom edge,
                    // matching where OnLBorderPaint places border lines.
                    _Rect = new System.Drawing.Rectangle(oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width, 1);
                    using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(_Rect, System.Drawing.Color.Transparent, AppMain.PUB_oGlobalOptions.LeanPriceColor, 0, false))
                    {
                        b.SetSigmaBellShape(.5f, 1);
                        oArgs.Graphics.FillRectangle(b, _Rect);
                    }
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint Function of Average Fill Price Cell if options permits
        /// </summary>
        /// <param name="oSender">Average Fill Price Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void AvgCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // The average fill cell has no option check and always defers to PriceCell_Paint. That
            // call also adds the color of any other special field that points to this cell.
            try
            {
                PriceCell_Paint(oSender, oArgs);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Paint Function of Settlement Price Cell if options permits
        /// </summary>
        /// <param name="oSender">Settlement Price Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void SettCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Skips when the settlement cell is the average cell, or is the VWAP cell while VWAP
            // is shown, because those handlers' PriceCell_Paint call already adds the settlement
            // color. Otherwise it paints only while ShowSettlementOB is on.
            try
            {
                if ((object)this.PRI_oSettCell == (object)this.PRI_oAvgCell) { return; }
                if ((object)this.PRI_oSettCell == (object)this.PRI_oVwapCell && AppMain.PUB_oGlobalOptions.ShowVwapOB) { return; }
                if (!AppMain.PUB_oGlobalOptions.ShowSettlementOB) { return; }
                PriceCell_Paint(oSender, oArgs);

            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Paint Function of VWAP Price Cell if options permits
        /// </summary>
        /// <param name="oSender">VWAP Price Cell</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void VwapCell_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Paints only while ShowVwapOB is on, and not when the VWAP cell is the average cell,
            // whose handler already includes the VWAP color.
            try
            {
                if (!AppMain.PUB_oGlobalOptions.ShowVwapOB) { return; }
                if ((object)this.PRI_oVwapCell == (object)this.PRI_oAvgCell) { return; }
                PriceCell_Paint(oSender, oArgs);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        #endregion

        #region Tick to change 'SUBMIT'
        /// <summary>
        /// Function to change the text on submit button
        /// </summary>
        /// <param name="oSender">Not Used</param>
        /// <param name="oArgs">Not Used</param>
        private void TmTick(object oSender, EventArgs oArgs)
        {
            // Timer tick that blinks the OCO submit button. Each tick while PRI_bOCO is set swaps
            // the text between empty and the localized SUBMIT label, so two ticks make one on-off
            // cycle. While PRI_bOCO is false the text is left unchanged.
            try
            {
                if (PRI_bOCO)
                {
                    if (PRI_oBnSubmitOCO.Text.Length > 0) { this.PRI_oBnSubmitOCO.Text = string.Empty; }
                    else { this.PRI_oBnSubmitOCO.Text = Localized.GetValueMnemonic(SUBMIT); }
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        #endregion
        /// <summary>
        /// Callback for a symbol lookup. The context string selects the currency path (SEARCH_CURR)
        /// or the contract path. A null token resets the screen on the contract path and does
        /// nothing on the currency path.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // Returns early if the grid has no window handle yet or the form is disposing or
                // disposed, so no update is tried on a form that cannot show it.
                if (!this.PRI_oGrid.IsHandleCreated || this.IsDisposed || this.Disposing) { return; }
                if ((oContext as string) == SEARCH_CURR)
                {
                    if (sToken != null)
                    {
                        // When SetConversionFactor accepts the token, the wait flag is cleared and
                        // PNL is recalculated with the new factor. The currency is subscribed to
                        // either way.
                        if (SetConversionFactor(sToken))
                        {
                            PRI_bWaitToGetConv = false;
                            doUpdatePNL();
                        }
                        SubscribeToCurrency(sToken);
                    }
                    // A currency lookup returns here and never reaches the contract handling
                    // below.
                    return;
                }
                if (sToken != null)
                {
                    // A contract token is added with AddSymbol1, while a null token clears the
                    // book with ResetScreen.
                    AddSymbol1(sToken);
                }
                else
                {
                    ResetScreen();
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Records the first visible data row's index in PRI_iCurr as the grid scrolls. If there is
        /// no visible row, or the first one is not a DataRow (for example a header), the previous
        /// value is kept.
        /// </summary>
        private void Gd_FirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Row _Row = PRI_oGrid.FirstVisibleRow;
                if (_Row != null)
                {
                    Xceed.Grid.DataRow _DataRow = _Row as Xceed.Grid.DataRow;
                    if (_DataRow != null)
                    {
                        PRI_iCurr = _DataRow.Index;
                    }
                }
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }


        /// <summary>
        /// Opens the IB dashboard from the menu. TryIBDash logs its own failures, and this catch
        /// logs anything else.
        /// </summary>
        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Opens IBDash for a user ID. The ID is field 6 of the selected account's record when an
        /// account key is set, otherwise the login's IB ID. With an account key, that account is
        /// preselected in the dashboard.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                string _sUserId = null;
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    _sUserId = MainFrame.getAccountField(PRI_sAccKey, 6);
                }
                else
                {
                    _sUserId = AppMain.PUB_oLoginDetails.sIBID;
                }
                // The dashboard receives this form's Attached value, as the PerformanceAnalysis,
                // ActualOrders and QuoteBoard windows opened below do.
                IBDash _Dash = new IBDash(_sUserId, this.Attached);
                if (!MainFrame.IsEmpty(PRI_sAccKey))
                {
                    _Dash.SetAccountSelection(PRI_sAccKey);
                }
                _Dash.Show();
                return true;
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
        }
        /// <summary>
        /// Opens the contract search by calling ShowAddContract.
        /// </summary>
        private void MnuSearchClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ShowAddContract();
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }


        private void MnuPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Opens PerformanceAnalysis for the account. When both an account key and a token exist,
        /// the position key is their plain concatenation, e.g. key "A1" and token "T" give "A1T",
        /// and that position is preselected.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                PerformanceAnalysis paDlg = new PerformanceAnalysis(PRI_sAccKey, this.Attached);
                if (!(MainFrame.IsEmpty(PRI_sAccKey) || PRI_sToken == null))
                {
                    paDlg.SetSelectablePosition(PRI_sAccKey + PRI_sToken);
                }
                paDlg.Show();
                return true;
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
        }


        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();

            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Opens ActualOrders for the current account key, with no preselection.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                ActualOrders aoDlg = new ActualOrders(PRI_sAccKey, Attached);
                aoDlg.Show();
                return true;
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
        }
        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Opens a QuoteBoard for the account and, when a display token exists, adds that contract
        /// to it before showing.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                QuoteBoard _QuoteBoard = new QuoteBoard(PRI_sAccKey, this.Attached);
                if (PRI_sTokenDisplay != null)
                {
                    _QuoteBoard.AddContractToGrid(PRI_sTokenDisplay);
                }
                _QuoteBoard.Show();
                return true;
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
        }

        /// <summary>
        /// Toggles full screen, passing null and -1 as the two arguments ToggleFullScreen takes.
        /// </summary>
        private void MnuFullScreenClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleFullScreen(null, -1);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Cancels all orders, passing "Menu" as the origin label.
        /// </summary>
        private void MnuCancelAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryCancelAll("Menu");
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Pulls orders and exits through TryPullAndExit, again labelled "Menu".
        /// </summary>
        private void MnuCanCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPullAndExit("Menu");
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Places a one-click market buy: order type "M", no base price, a route label naming the
        /// menu, and 0 and null for the last two arguments.
        /// </summary>
        private void MnuBuyMarketClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Buy, BasePrice.NA, "Buy Market, Menu", 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Mirror of the market buy with TradeType.Sell and its own route label.
        /// </summary>
        private void MnuSellMarketClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PlaceOneClickOrder(Def.GetOrderType("M"), TradeType.Sell, BasePrice.NA, "Sell Market, Menu", 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Does nothing while PRI_oVibrato.InVibe is true. Otherwise the route label passed to
        /// ReversePosition is "Button" when a Button raised the click, and "Menu" for any other
        /// sender.
        /// </summary>
        private void BnReversePosClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oVibrato.InVibe)
                {
                    return;
                }
                if (oSender is Button)
                    ReversePosition("Button");
                else
                    ReversePosition("Menu");
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        #region Drag And Drop
        /// <summary>
        /// Makes the sender the pressed limit cell only while the left mouse button is down. The
        /// cell becomes current, is scrolled into view and is invalidated, so oPCell_Paint draws it
        /// red on the next paint.
        /// </summary>
        private void SetPCell(object oSender)
        {
            try
            {
                if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
                {
                    PRI_oPCell = oSender as Xceed.Grid.Cell;
                    PRI_oGrid.CurrentCell = PRI_oPCell;
                    PRI_oPCell.BringIntoView();
                    PRI_oPCell.Invalidate();
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to unhighlight the selected cell
        /// </summary>
        private void UnSetPCell()
        {
            // The field is cleared before invalidating. When the deferred repaint runs, the cell
            // no longer matches PRI_oPCell and oPCell_Paint leaves it unpainted.
            try
            {
                if (PRI_oPCell != null)
                {
                    Xceed.Grid.Cell _Cell = PRI_oPCell;
                    PRI_oPCell = null;
                    _Cell.Invalidate();
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to highlight the limit cell when mouse enters the cell
        /// </summary>
        /// <param name="oSender">Limit cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oPCell_MouseEnter(object oSender, EventArgs oArgs)
        {
            // Entering a cell with the left button held, e.g. while dragging across prices, moves
            // the highlight to that cell. The button check lives in SetPCell.
            try
            {
                SetPCell(oSender);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to unhighlight the selected cell
        /// </summary>
        /// <param name="oSender">Limit cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oPCell_MouseLeave(object oSender, EventArgs oArgs)
        {
            // Leaving the cell always removes the highlight, whether or not a button is held.
            try
            {
                UnSetPCell();
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to unhighlight the selected cell
        /// </summary>
        /// <param name="oSender">Limit cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oPCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            // Releasing the mouse over the cell removes the highlight set on mouse down.
            try
            {
                UnSetPCell();
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to highlight the selected cell
        /// </summary>
        /// <param name="oSender">Limit cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oPCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            // Only single clicks highlight. A double click (Clicks of 2) does not call SetPCell
            // again.
            try
            {
                if (oArgs.Clicks == 1)
                {
                    SetPCell(oSender);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to Show Depth By Quote if mouse moves over any cell
        /// </summary>
        /// <param name="oSender">any cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oCell_MouseEnter(object oSender, EventArgs oArgs)
        {
            // Sets PRI_bMouseIn, which FrmKeyUp, FrmDeactivate and oCell_MouseLeave rely on, then
            // calls ShowHideDepth(false). The leave, key-up and deactivate paths call it with
            // true.
            try
            {
                PRI_bMouseIn = true;
                ShowHideDepth(false);
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to Hide Depth By Quote if mouse moves outside grids
        /// </summary>
        /// <param name="oSender">any cell</param>
        /// <param name="oArgs">Arguments</param>
        private void oCell_MouseLeave(object oSender, EventArgs oArgs)
        {
            // Clears PRI_bMouseIn first, so the key-up and deactivate handlers see the pointer as
            // outside even when the rest of this method returns early.
            try
            {
                Xceed.Grid.Cell _Cell = oSender as Xceed.Grid.Cell;
                PRI_bMouseIn = false;
                // During a drag nothing else runs, so the depth display is not changed and no cell
                // is repainted mid-drag.
                if (PRI_bDragStarted)
                {
                    return;
                }
                // A cell in the Orders field is invalidated on leave so it repaints.
                if (_Cell.FieldName == "Orders")
                {
                    _Cell.Invalidate();
                }
                // If another form is active, ShowHideDepth(true) is called regardless of the keys
                // held.
                if (this != Form.ActiveForm)
                {
                    ShowHideDepth(true);
                    return;
                }
                // On the active form, ShowHideDepth(true) is skipped only when Control is the sole
                // modifier held. Control plus Shift, or no modifier, still calls it.
                if (Control.ModifierKeys != Keys.Control)
                {
                    ShowHideDepth(true);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        #endregion


        /// <summary>
        /// Paint function to draw Border For Best Bid Levels
        /// </summary>
        /// <param name="oSender">BID Cell</param>
        /// <param name="bUpdated">true is price changes</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void oBid_OnBorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // While the price is unchanged and PRI_bMaxLevels is set, bid cells in rows after
            // PRI_iMaxBid get a bid-colored right edge and bottom edge. For example, with
            // PRI_iMaxBid of 10, rows 11 onward are bordered. A value of -1 draws nothing.
            try
            {
                if (!bUpdated && PRI_bMaxLevels)
                {
                    // The cast chain needs a Cell whose parent is a DataRow. Anything else throws
                    // a null reference, which is caught and logged.
                    if (PRI_iMaxBid != -1 && this.PRI_iMaxBid < ((oSender as Xceed.Grid.Cell).ParentRow as Xceed.Grid.DataRow).Index)
                    {
                        System.Drawing.Rectangle _Rect = oArgs.DisplayRectangle;
                        using (System.Drawing.SolidBrush _BColor = new System.Drawing.SolidBrush(AppMain.PUB_oGlobalOptions.BidColor))
                        {
                            oArgs.Graphics.FillRectangle(_BColor, _Rect.Right, _Rect.Top, 1, _Rect.Height);
                            // The bottom line runs two pixels past the cell's width. The right
                            // edge is a one-pixel column at DisplayRectangle.Right.
                            oArgs.Graphics.FillRectangle(_BColor, _Rect.Left, _Rect.Bottom, _Rect.Width + 2, 1);
                        }
                    }
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Paint function to draw Border For Best Ask Levels
        /// </summary>
        /// <param name="oSender">ASK Cell</param>
        /// <param name="bUpdated">true is price changes</param>
        /// <param name="oArgs">GridPaint arguments</param>
        private void oAsk_OnBorderPaint(object oSender, bool bUpdated, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            // Ask counterpart of oBid_OnBorderPaint, but it borders rows whose index is less than
            // PRI_iMaxAsk. For example, with PRI_iMaxAsk of 5, rows 0 to 4 get ask-colored edges.
            try
            {
                if (!bUpdated && PRI_bMaxLevels)
                {
                    if (PRI_iMaxAsk != -1 && this.PRI_iMaxAsk > ((oSender as Xceed.Grid.Cell).ParentRow as Xceed.Grid.DataRow).Index)
                    {
                        System.Drawing.Rectangle _Rect = oArgs.DisplayRectangle;
                        using (System.Drawing.SolidBrush _AColor = new System.Drawing.SolidBrush(AppMain.PUB_oGlobalOptions.AskColor))
                        {
                            oArgs.Graphics.FillRectangle(_AColor, _Rect.Right, _Rect.Top, 1, _Rect.Height);
                            oArgs.Graphics.FillRectangle(_AColor, _Rect.Left, _Rect.Bottom, _Rect.Width + 2, 1);
                        }
                    }
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Function to Toggle to Show or Hide Depth By Quote
        /// </summary>
        /// <param name="oSender">Not Used</param>
        /// <param name="oArgs">Key Data</param>
        private void FrmKeyUp(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
        {
            // Releasing the Control key while the pointer is outside the grid cells calls
            // ShowHideDepth(true). With the pointer inside, the state set by oCell_MouseEnter is
            // kept.
            try
            {
                if ((oArgs.KeyData == Keys.ControlKey) && (!PRI_bMouseIn))
                {
                    ShowHideDepth(true);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        #region Temporary Centering
        /// <summary>
        /// Overridden Function to put current price row in the center
        /// </summary>
        public override void RepositionSplitter()
        {
            // Centers the current price row and then runs the base repositioning. This happens
            // only after a token is set, the book keeper reports ready, the handle exists and the
            // grid is filled. If any of these is missing, the method returns without calling the
            // base either.
            try
            {
                if (PRI_sToken == null) { return; }
                if (!PRI_oBookKeeper.ready()) { return; }
                if (!this.IsHandleCreated) { return; }
                if (!PRI_bFilled) { return; }
                // An empty grid skips centering but still reaches the base call. Otherwise
                // PositionCenter receives the row chosen by GetCenterLocked.
                if (PRI_oGrid.DataRows != null && PRI_oGrid.DataRows.Count > 0)
                {
                    PositionCenter(GetCenterLocked());
                }
                base.RepositionSplitter();
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        #endregion

        /// <summary>
        /// Function to unshow Depth By Quote on form Deactivate
        /// </summary>
        /// <param name="oSender">Not Used</param>
        /// <param name="oArgs">Args</param>
        private void FrmDeactivate(object oSender, EventArgs oArgs)
        {
            // When the form loses activation with the pointer outside the cells,
            // ShowHideDepth(true) is called, as on mouse leave.
            try
            {
                if (!PRI_bMouseIn)
                {
                    ShowHideDepth(true);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Event fires if mouse enters on status messages panel
        /// </summary>
        /// <param name="oSender">Panel to hold Status Messages</param>
        /// <param name="oArgs">Args</param>
        private void PnlDownMouseEnter(object oSender, EventArgs oArgs)
        {
            // Entering the status message panel calls ShowHideDepth(true), but only while
            // PRI_bShowDepth is false.
            try
            {
                if (!PRI_bShowDepth)
                {
                    ShowHideDepth(true);
                }
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Handler for BRD Routing and RMS status changes
        /// </summary>
        /// <param name="bBRDOnOff">shows BRD Routing is On</param>
        /// <param name="bRMSOnOff">shows RMS is On</param>
        private void OnStatusOnOff(bool bBRDOnOff, bool bRMSOnOff)
        {
        }
        /// <summary>
        /// Method to Place Join Order, if clicked on menu for Buying
        /// </summary>
        /// <param name="oSender">Menu Sender</param>
        /// <param name="oArgs">Route args</param>
        private void MnuJoinBidClick(object oSender, EventArgs oArgs)
        {
            // Joins the bid from the menu: a limit order (type "L") to buy with BasePrice.Bid,
            // labelled as a menu action.
            try
            {
                string _Type = Def.GetOrderType("L");
                PlaceOneClickOrder(_Type, TradeType.Buy, BasePrice.Bid, "Join Bid, Menu", 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Method to Place Join Order, if clicked on menu for Selling
        /// </summary>
        /// <param name="oSender">Menu Sender</param>
        /// <param name="oArgs">Route args</param>
        private void MnuJoinAskClick(object oSender, EventArgs oArgs)
        {
            // Sell-side twin: a limit order to sell with BasePrice.Ask.
            try
            {
                string _Type = Def.GetOrderType("L");
                PlaceOneClickOrder(_Type, TradeType.Sell, BasePrice.Ask, "Join Ask, Menu", 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Method to place Join Order to Buy
        /// </summary>
        /// <param name="sMethod">Route method</param>
        public void JoinBid(string sMethod)
        {
            // Same order as MnuJoinBidClick, but public and with the route label supplied by the
            // caller.
            try
            {
                string _Type = Def.GetOrderType("L");
                PlaceOneClickOrder(_Type, TradeType.Buy, BasePrice.Bid, sMethod, 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Method To Place Join Order to Sell
        /// </summary>
        /// <param name="sMethod">Route Method</param>
        public void JoinAsk(string sMethod)
        {
            // Same order as MnuJoinAskClick, but public and with the route label supplied by the
            // caller.
            try
            {
                string _Type = Def.GetOrderType("L");
                PlaceOneClickOrder(_Type, TradeType.Sell, BasePrice.Ask, sMethod, 0, null);
            }
            catch (System.Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
    }
}
