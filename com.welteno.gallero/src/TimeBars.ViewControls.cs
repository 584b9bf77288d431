/*
 * Handles the chart window's user-driven visual and menu behaviour. It covers gradient recolouring
 * of three panels by the region under the mouse, font and scroll-button placement for the grid,
 * and the state of items in the chart and price-series menus. It also handles symbol entry and
 * contract lookup, press-and-hold column scrolling, compact mode, and the order-venue switch
 * between market and peg. The colour context menu's Opening handler stores the picked region in
 * the menu's Tag, and the Click handler reads it back, so the two must run in that order. Compact
 * mode moves main-menu items into the chart context menu and back, with a separator item marking
 * where the moved items begin.
 */
#region

using com.prideren.omne;
using com.prideren.omne.om;
using STOCKCHARTXLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;
using Font = System.Drawing.Font;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using PriceStyle = STOCKCHARTXLib.PriceStyle;
using Rectangle = System.Drawing.Rectangle;
using ScrollBar = System.Windows.Forms.ScrollBar;
using ScrollOrientation = System.Windows.Forms.ScrollOrientation;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb
    {
        /// <summary>
        /// Works out which gradient half the context menu was opened over and stores it for
        /// MnuColorClick. If the mouse is over none of the three panels, the Tag is left at
        /// ColorPlaces.Empty, and the click handler then does nothing.
        /// </summary>
        private void MnuColorToolOpening(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                ColorPlaces oPlace = ColorPlaces.Empty;

                Point oPointScreen = Control.MousePosition;
                // The colour menu is suppressed while either grid menu is showing, so only one
                // menu is open at a time.
                if (PRI_oMnuGrid.Visible || PRI_oGdU.MenuVisible)
                {
                    oArgs.Cancel = true;
                    return;
                }

                Rectangle oRect = PRI_oPnlChartTool2.ClientRectangle;
                Point oPoint;
                // The header panel is tested first, before the controls panel, so a point inside
                // the header is attributed to the header.
                if (oRect.Contains(oPoint = PRI_oPnlChartTool2.PointToClient(oPointScreen)))
                {
                    if (oPoint.Y < PRI_oPnlChartTool2.Height / 2.0)
                        oPlace = ColorPlaces.ChartHeaderTop;
                    else
                        oPlace = ColorPlaces.ChartHeaderBottom;
                }
                else
                {
                    oRect = PRI_oPnlTrade.ClientRectangle;
                    if (oRect.Contains(oPoint = PRI_oPnlTrade.PointToClient(oPointScreen)))
                    {
                        if (oPoint.Y < PRI_oPnlTrade.Height / 2.0)
                            oPlace = ColorPlaces.TradebarTop;
                        else
                            oPlace = ColorPlaces.TradebarBottom;
                    }
                    else
                    {
                        oRect = PRI_oPnlControls.ClientRectangle;
                        if (oRect.Contains(oPoint = PRI_oPnlControls.PointToClient(oPointScreen)))
                        {
                            // The split line for the controls panel leaves the header's height out
                            // of the panel height. For example, with a panel 200 high and a header
                            // 40 high, points above 80 count as WindowTop.
                            if (oPoint.Y < (PRI_oPnlControls.Height - PRI_oPnlChartTool2.Height) / 2.0)
                                oPlace = ColorPlaces.WindowTop;
                            else
                                oPlace = ColorPlaces.WindowBottom;
                        }
                    }
                }

                // Read back by MnuColorClick, which expects a ColorPlaces value here.
                PRI_oMnuColor.Tag = oPlace;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Lets the user edit one gradient colour of the region recorded at menu opening. The
        /// dialog is preloaded with the current colour, and nothing changes if it is not confirmed
        /// with OK.
        /// </summary>
        private void MnuColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oMnuColor.Tag == null)
                    return;
                ColorPlaces oColorPlace = (ColorPlaces)(PRI_oMnuColor.Tag);
                if (oColorPlace == ColorPlaces.Empty)
                    return;
                // The first switch only seeds the dialog; the second applies the result, so a
                // cancelled dialog leaves the panels untouched.
                switch (oColorPlace)
                {
                    case ColorPlaces.WindowTop:
                        PUB_oColor.Color = PRI_oPnlControls.GradientColor1;
                        break;
                    case ColorPlaces.WindowBottom:
                        PUB_oColor.Color = PRI_oPnlControls.GradientColor2;
                        break;
                    case ColorPlaces.ChartHeaderTop:
                        PUB_oColor.Color = PRI_oPnlChartTool2.GradientColor1;
                        break;
                    case ColorPlaces.ChartHeaderBottom:
                        PUB_oColor.Color = PRI_oPnlChartTool2.GradientColor2;
                        break;
                    case ColorPlaces.TradebarTop:
                        PUB_oColor.Color = PRI_oPnlTrade.GradientColor1;
                        break;
                    case ColorPlaces.TradebarBottom:
                        PUB_oColor.Color = PRI_oPnlTrade.GradientColor2;
                        break;
                }

                if (PUB_oColor.ShowDialog() != DialogResult.OK)
                    return;
                switch (oColorPlace)
                {
                    case ColorPlaces.WindowTop:
                        PRI_oPnlControls.BackgroundImage = null;
                        PRI_oPnlControls.GradientColor1 = PUB_oColor.Color;
                        PRI_oPnlControls.Invalidate();
                        // The controls panel's colours also feed the grid's background bitmap, so
                        // that bitmap is rebuilt after either window colour changes.
                        SetGridBitmap();
                        break;
                    case ColorPlaces.WindowBottom:
                        PRI_oPnlControls.BackgroundImage = null;
                        PRI_oPnlControls.GradientColor2 = PUB_oColor.Color;
                        PRI_oPnlControls.Invalidate();
                        SetGridBitmap();
                        break;
                    case ColorPlaces.TradebarTop:
                        PRI_oPnlTrade.BackgroundImage = null;
                        PRI_oPnlTrade.GradientColor1 = PUB_oColor.Color;
                        // For the trade bar, the child order panels are repainted rather than the
                        // trade panel itself.
                        PRI_oPnlOrderTop.Invalidate();
                        PRI_oPnlOrderButtons.Invalidate();
                        break;
                    case ColorPlaces.TradebarBottom:
                        PRI_oPnlTrade.BackgroundImage = null;
                        PRI_oPnlTrade.GradientColor2 = PUB_oColor.Color;
                        PRI_oPnlOrderTop.Invalidate();
                        PRI_oPnlOrderButtons.Invalidate();

                        break;
                    case ColorPlaces.ChartHeaderTop:
                        PRI_oPnlChartTool2.BackgroundImage = null;
                        PRI_oPnlChartTool2.GradientColor1 = PUB_oColor.Color;
                        // The header border colour is derived from both gradient colours, so it is
                        // recomputed before the repaint.
                        SetBorder();
                        PRI_oPnlChartTool2.Invalidate();
                        break;
                    case ColorPlaces.ChartHeaderBottom:
                        PRI_oPnlChartTool2.BackgroundImage = null;
                        PRI_oPnlChartTool2.GradientColor2 = PUB_oColor.Color;
                        SetBorder();
                        PRI_oPnlChartTool2.Invalidate();
                        break;

                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Derives the header border colour from the two gradient colours. It takes the lighter one
        /// in HSL and lowers its lightness by a quarter of the gap between them. For example, L1 =
        /// 0.8 and L2 = 0.4 give 0.8 - 0.1 = 0.7 with the first colour's hue and saturation.
        /// </summary>
        private void SetBorder()
        {
            try
            {
                RGBHSL.HSL oHsl1 = RGBHSL.RGB_to_HSL(PRI_oPnlChartTool2.GradientColor1);
                RGBHSL.HSL oHsl2 = RGBHSL.RGB_to_HSL(PRI_oPnlChartTool2.GradientColor2);

                RGBHSL.HSL oHslReset;

                // When both lightnesses are equal, the else branch runs with a zero gap, so the
                // border equals the bottom colour.
                if (oHsl1.L > oHsl2.L)
                {
                    oHslReset = oHsl1;
                    oHslReset.L -= (oHsl1.L - oHsl2.L) / 4.0;
                }
                else
                {
                    oHslReset = oHsl2;
                    oHslReset.L -= (oHsl2.L - oHsl1.L) / 4.0;
                }
                PRI_oPnlChartTool2.BorderColor = RGBHSL.HSL_to_RGB(oHslReset);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The row's font is reset before the base applies the form font, and made bold afterwards,
        /// so the bold style is built on the new font rather than the old one.
        /// </summary>
        protected override void ApplyFont(System.Drawing.Font oFont)
        {
            try
            {
                PRI_oRow.ResetFont();
                base.ApplyFont(oFont);
                PRI_oRow.Font = new System.Drawing.Font(PRI_oRow.Font, FontStyle.Bold);
                PRI_oChart.TextAreaFontName = oFont.Name;
                // The chart text size is the font size times 11, truncated; for example, 9pt gives
                // 99 and 8.25pt gives 90.
                PRI_oChart.TextAreaFontSize = (int)(oFont.Size * 11);
                // Called last so the scroll buttons are placed against header rows measured after
                // the font change.
                AdjustScrollLocation();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Places the left and right column-scroll buttons and the scroll panel just below the
        /// grid's header rows. It does not move them if they would reach past the account-data
        /// panel's bottom plus 3.
        /// </summary>
        private void AdjustScrollLocation()
        {
            try
            {

                int iTopOfScroll = PRI_oPnlAccData.Bottom + 3;
                // With no header row, or one of zero height, there is nothing to align to, so the
                // layout is left as it is.
                if (PRI_oGdU.HeaderRows.Count == 0)
                    return;
                if (PRI_oGdU.HeaderRows[0].Height == 0)
                    return;

                int iBottomOfHeaderRow = PRI_oGdU.FixedHeaderRows[0].Height + PRI_oGdU.HeaderRows[0].Height;
                // This is the height needed for both header rows plus a button and a 4 px gap. For
                // example, 20 + 24 = 44, then 44 + 16 + 4 = 64; with iTopOfScroll at 60 the method
                // returns without moving anything.
                int iBottomOfFixedHeaderRow = iBottomOfHeaderRow + PRI_oBnSLeft.Height + 4;

                if (iBottomOfFixedHeaderRow > iTopOfScroll)
                    return;

                PRI_oBnSLeft.Left = PRI_oPnlGrid.Left;
                PRI_oBnSRight.Left = PRI_oPnlGrid.Right - PRI_oBnSRight.Width;
                // The scroll panel starts a third of a button width in from the grid's left edge,
                // and its top sits at the right button's vertical middle.
                PRI_oPnlHzScrollGd.Left = PRI_oPnlGrid.Left + (int)(PRI_oBnSLeft.Width / 3.0);

                PRI_oBnSLeft.Top = PRI_oPnlGrid.Top + (iBottomOfHeaderRow) + 2;
                PRI_oBnSRight.Top = PRI_oPnlGrid.Top + (iBottomOfHeaderRow) + 2;
                PRI_oPnlHzScrollGd.Top = (int)Math.Round(PRI_oBnSRight.Top + (PRI_oBnSRight.Height / 2.0));
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Uses the same placement as AdjustScrollLocation, but without the check against the
        /// account-data panel, so the buttons are always moved once header rows with height exist.
        /// </summary>
        private void AdjustScrollLocation2()
        {
            try
            {
                if (PRI_oGdU.HeaderRows.Count == 0)
                    return;
                if (PRI_oGdU.HeaderRows[0].Height == 0)
                    return;
                int iBottomOfHeaderRow = PRI_oGdU.FixedHeaderRows[0].Height + PRI_oGdU.HeaderRows[0].Height;
                int iBottomOfFixedHeaderRow = iBottomOfHeaderRow + PRI_oBnSLeft.Height + 4;

                PRI_oBnSLeft.Left = PRI_oPnlGrid.Left;
                PRI_oBnSRight.Left = PRI_oPnlGrid.Right - PRI_oBnSRight.Width;
                PRI_oPnlHzScrollGd.Left = PRI_oPnlGrid.Left + (int)(PRI_oBnSLeft.Width / 3.0);

                PRI_oBnSLeft.Top = PRI_oPnlGrid.Top + (iBottomOfHeaderRow) + 2;
                PRI_oBnSRight.Top = PRI_oPnlGrid.Top + (iBottomOfHeaderRow) + 2;
                PRI_oPnlHzScrollGd.Top = (int)Math.Round(PRI_oBnSRight.Top + (PRI_oBnSRight.Height / 2.0));
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Only the header row takes the new fore colour; oControl is not used here and the base
        /// implementation is not called.
        /// </summary>
        protected override void ApplyForeColor(System.Windows.Forms.Control oControl, System.Drawing.Color oColor)
        {
            try
            {
                PRI_oRow.ForeColor = oColor;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When the overlay menu opens, the Darwas item is enabled only for the OHLC, line, symbol
        /// and histogram price styles; any other style disables it.
        /// </summary>
        private void MnuOvrMiscDpOpened(object oSender, EventArgs oArgs)
        {
            try
            {
                switch (PRI_oChart.PriceStyle)
                {
                    case PriceStyle.psOHLC:
                    case PriceStyle.psLine:
                    case PriceStyle.psSymbol:
                    case PriceStyle.psHistogram:
                        PRI_oMnuDarwas.Enabled = true;
                        break;
                    default:
                        PRI_oMnuDarwas.Enabled = false;
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Refreshes the price-series menu items from the chart's current state each time the menu
        /// drops down.
        /// </summary>
        private void MnuMainPriceSeriesDpOpened(object oSender, EventArgs oArgs)
        {
            try
            {
                switch (PRI_oChart.PriceStyle)
                {
                    // The 3D item is disabled only when a 3D style (perspective or solid polygon)
                    // is already in use.
                    case PriceStyle.psPerspective:
                    case PriceStyle.psPolygonSolid:
                        PRI_oMnu3D.Enabled = false;
                        break;
                    default:
                        PRI_oMnu3D.Enabled = true;
                        break;
                }

                switch (PRI_oChart.PriceStyle)
                {
                    case PriceStyle.psOHLC:
                    case PriceStyle.psCandlestick:
                    case PriceStyle.psHistogram:
                        PRI_oMnuWickWidth.Enabled = true;
                        break;
                    default:
                        PRI_oMnuWickWidth.Enabled = false;
                        break;
                }

                // Both Value and Text are set so the numeric box shows PRI_iDTicks even if its
                // text was edited and not committed.
                PRI_oNmExpand.Value = PRI_iDTicks;
                PRI_oNmExpand.Text = PRI_iDTicks.ToString();

                // The Set item is disabled only on a linear scale; log and any other scale type
                // enable it.
                switch (PRI_oChart.ScaleType)
                {
                    case ScaleType.scLinear:
                        PRI_oMnuSet.Enabled = false;
                        break;
                    case ScaleType.scLog:
                    default:
                        PRI_oMnuSet.Enabled = true;
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Moves an average indicator onto the panel of the series it is computed from, once per
        /// series name. Names without "Average", and envelope names, are ignored. PRI_oAllAvgSeries
        /// records each name handled, so a repeat call for the same name returns at once.
        /// </summary>
        public void MoveSeriesIfNecessary(string sSeries, int iPanel)
        {
            try
            {
                if (sSeries.Contains("Average") == false)
                    return;
                if (sSeries.Contains("Envelope"))
                    return;
                // The name is recorded before the parent lookup, so a series with no parent is
                // also never processed again.
                if (PRI_oAllAvgSeries.ContainsKey(sSeries) == false)
                    PRI_oAllAvgSeries.Add(sSeries, null);
                else
                    return;
                // Indicator property 1 holds the source series name. For example, an average on
                // panel 2 whose source sits on panel 0 is moved from 2 to 0.
                string sParSeries = PRI_oChart.get_IndPropStr(sSeries, 1);
                if (string.IsNullOrEmpty(sParSeries) == false)
                {
                    int iParPanel = PRI_oChart.GetPanelBySeriesName(sParSeries);
                    if (iPanel != iParPanel)
                        PRI_oChart.MoveSeries(sSeries, iPanel, iParPanel);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Acts as a one-shot timer: it disables itself first, applies any update held back during
        /// editing, then recalculates the price info.
        /// </summary>
        private void TmSeriesTick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oTmSeries.Enabled = false;
                if (PRI_bHold)
                    doUpdateChartAfterEditComplete();
                PRI_oPriceInfo.Recalculate(false);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Keeps both "always show" menu items and PRI_bShowPriceInfo in step with the first item's
        /// toggled state.
        /// </summary>
        private void MnuAlwaysShowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuAlwaysShow.Checked = !PRI_oMnuAlwaysShow.Checked;
                PRI_oMnuAlwaysShow2.Checked = PRI_oMnuAlwaysShow.Checked;
                PRI_bShowPriceInfo = PRI_oMnuAlwaysShow.Checked;
                ShowPriceInfo(PRI_oMnuAlwaysShow.Checked);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void MnuShowTradeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleTrade(!PRI_bTrade);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Clicking the description label switches symbol entry using the text box's current
        /// visibility.
        /// </summary>
        private void LblDescMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                EnDisSymbolEntry(!PRI_oTxtSymbol.Visible);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Only a left double-click opens the contract picker.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    ShowAddContract();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The Tag holds the last symbol text that was processed, so validation and Return re-run
        /// ProcessToken only when the text has changed. A non-string Tag reads as null and so
        /// counts as changed.
        /// </summary>
        private void TxtSym_Validated(object oSender, EventArgs oArgs)
        {
            try
            {
                if ((PRI_oTxtSymbol.Tag as string) != PRI_oTxtSymbol.Text)
                    ProcessToken(PRI_oTxtSymbol.Text, false);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return && (PRI_oTxtSymbol.Tag as string) != PRI_oTxtSymbol.Text)
                    ProcessToken(PRI_oTxtSymbol.Text, false);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Opens the contract picker without blocking. When a symbol is chosen, the picker calls
        /// AddSymbol1. It is not opened in debug mode.
        /// </summary>
        private void ShowAddContract()
        {
            try
            {
                if (PRI_bDebugMode)
                    return;
                AddContract oAddContract = new AddContract();
                oAddContract.Owner = this;
                oAddContract.OnSelectSymbol = AddSymbol1;
                oAddContract.Select();
                oAddContract.Focus();
                oAddContract.Show();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Looks the token up in the market store and passes field 1, the configured separator and
        /// field 0 to ProcessSymbolDotExchange. An unknown token is ignored.
        /// </summary>
        private void AddSymbol1(string sToken)
        {
            try
            {
                MarketRecord orecord;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out orecord)) return;
                ProcessSymbolDotExchange(orecord.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator + orecord.Get(0));

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        private void EnDisSymbolEntry(bool bEnable)
        {
        }

        private void PnlSymbolCover_Paint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                // Shows the hint only while the symbol box is empty. The font and brush are
                // created on every paint.
                if (PRI_oTxtSymbol.Text.Length == 0)
                    oArgs.Graphics.DrawString(PRI_sHint, new Font(this.Font.Name, Phoenix.ProcessConstFontSize(10), FontStyle.Italic | FontStyle.Bold), new SolidBrush(Color.FromArgb(94, 94, 94)), 0, -1);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Repaints only at lengths 0 and 1, where the text changes between empty and non-empty;
        /// longer edits skip the repaint.
        /// </summary>
        private void TxtSymbolTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                int iLength = PRI_oTxtSymbol.Text.Length;
                if (iLength == 0)
                    PRI_oTxtSymbol.Invalidate();
                else if (iLength == 1)
                    PRI_oTxtSymbol.Invalidate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Marks the button as held and starts the repeating scroll; BnSMouseUp clears the flag,
        /// which ends the loop.
        /// </summary>
        private void BnSLeftMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(Xceed.Grid.ScrollDirection.ColumnToLeft);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSRightMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(Xceed.Grid.ScrollDirection.ColumnToRight);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Runs a worker thread that scrolls the grid one column every 100 ms while PRI_bSMouseDown
        /// stays true. Each scroll is marshalled to the UI thread with Invoke, because the grid may
        /// only be touched there. The first scroll happens at once on press.
        /// </summary>
        private void ScrollGd(Xceed.Grid.ScrollDirection oDirection)
        {
            try
            {
                new Thread(delegate ()
                {
                    while (PRI_bSMouseDown)
                    {
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            PRI_oGdU.Scroll(oDirection);
                        }));
                        Thread.Sleep(100);
                    }
                }).Start();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The click scrolls once only when the hold flag is clear at the time the click is
        /// handled.
        /// </summary>
        private void BnSLeftClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSMouseDown == false)
                    PRI_oGdU.Scroll(Xceed.Grid.ScrollDirection.ColumnToLeft);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnSRightClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSMouseDown == false)
                    PRI_oGdU.Scroll(Xceed.Grid.ScrollDirection.ColumnToRight);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void PnlHzScrollGdPaint(object oSender, PaintEventArgs oArgs)
        {
        }

        /// <summary>
        /// The symbol text box is rebuilt before the base runs its own attach/detach handling.
        /// </summary>
        protected override void OnAfterAttachDetach()
        {
            try
            {
                FixTxtSymbol();
                base.OnAfterAttachDetach();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Replaces the symbol text box with an AlphaText copy that has a fully transparent
        /// background. The text, Tag, layout, font and colours are copied over, and the four event
        /// handlers are moved to the new control.
        /// </summary>
        private void FixTxtSymbol()
        {
            try
            {
                AlphaText oCtrArlText = new AlphaText();
                oCtrArlText.Text = PRI_oTxtSymbol.Text;
                oCtrArlText.Tag = PRI_oTxtSymbol.Tag;
                oCtrArlText.TabIndex = PRI_oTxtSymbol.TabIndex;
                oCtrArlText.BackAlpha = 0;
                oCtrArlText.BackColor = PRI_oTxtSymbol.BackColor;
                oCtrArlText.ForeColor = PRI_oTxtSymbol.ForeColor;
                oCtrArlText.Font = PRI_oTxtSymbol.Font;
                oCtrArlText.Multiline = true;
                oCtrArlText.Location = PRI_oTxtSymbol.Location;
                oCtrArlText.Size = PRI_oTxtSymbol.Size;
                oCtrArlText.BorderStyle = PRI_oTxtSymbol.BorderStyle;
                oCtrArlText.Dock = PRI_oTxtSymbol.Dock;

                oCtrArlText.TextChanged += TxtSymbolTextChanged;
                oCtrArlText.KeyDown += TxtSymbolKeyDown;
                oCtrArlText.MouseDown += TxtSymbolMouseDown;
                oCtrArlText.Validated += TxtSym_Validated;

                Control oCtrPar = PRI_oTxtSymbol.Parent;

                // Handlers are detached from the old box before it is disposed, so its teardown
                // does not run symbol processing.
                PRI_oTxtSymbol.TextChanged -= TxtSymbolTextChanged;
                PRI_oTxtSymbol.KeyDown -= TxtSymbolKeyDown;
                PRI_oTxtSymbol.MouseDown -= TxtSymbolMouseDown;
                PRI_oTxtSymbol.Validated -= TxtSym_Validated;
                oCtrPar.Controls.Remove(PRI_oTxtSymbol);
                PRI_oTxtSymbol.Dispose();
                // The field is repointed before the new control is added, so any event raised
                // during Add reaches handlers that already see the new box. The new control is
                // appended to the parent's Controls rather than placed at the old one's index.
                PRI_oTxtSymbol = oCtrArlText;
                oCtrPar.Controls.Add(oCtrArlText);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Switches the order buttons between market and peg and carries the chosen venue from one
        /// venue list to the other.
        /// </summary>
        private void ChkPegCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (Def.PRI_oChkPeg.Checked)
                {
                    PRI_oBnSellMarket.Text = "Sell Peg";
                    PRI_oBnBuyMarket.Text = "Buy Peg";
                    // The target is cleared first, so the -1 checks below reflect only whether the
                    // copied venue exists in this list. The fallback order is the copied venue,
                    // then a named default, then the first item if the list has any.
                    Def.PRI_oCbVenue2.SelectedItem = (string)null;
                    Def.PRI_oCbVenue2.SelectedItem = Def.PRI_oCbVenue.SelectedItem;
                    if (Def.PRI_oCbVenue2.SelectedIndex == -1)
                        Def.PRI_oCbVenue2.SelectedItem = "BATS";
                    if (Def.PRI_oCbVenue2.SelectedIndex == -1 && Def.PRI_oCbVenue2.Items.Count > 0)
                        Def.PRI_oCbVenue2.SelectedIndex = 0;
                }
                else
                {
                    PRI_oBnSellMarket.Text = "Sell Market";
                    PRI_oBnBuyMarket.Text = "Buy Market";
                    Def.PRI_oCbVenue.SelectedItem = (string)null;
                    Def.PRI_oCbVenue.SelectedItem = Def.PRI_oCbVenue2.SelectedItem;
                    if (Def.PRI_oCbVenue.SelectedIndex == -1)
                        Def.PRI_oCbVenue.SelectedItem = "BATS, then All";
                    if (Def.PRI_oCbVenue.SelectedIndex == -1 && Def.PRI_oCbVenue.Items.Count > 0)
                        Def.PRI_oCbVenue.SelectedIndex = 0;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void TmDownUpTick(object oSender, EventArgs oArgs)
        {
        }

        

        /// <summary>
        /// The full-screen menu item toggles compact mode, not ToggleFullScreen.
        /// </summary>
        private void MnuFullScreenClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleCompactMode(!PRI_bCompactMode);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Always makes the chart panel full screen, whatever control is passed in.
        /// </summary>
        public override bool ToggleFullScreen(Control oControl = null, int iIndex = -1)
        {
            return base.ToggleFullScreen(PRI_oPnlChart, iIndex);
        }

        /// <summary>
        /// Hides or restores the top, controls, menu, info and account panels inside one suspended
        /// layout pass. In compact mode the main-menu items move into the chart context menu so
        /// they stay reachable.
        /// </summary>
        private void ToggleCompactMode(bool bCompactMode)
        {
            try
            {
                SuspendLayout();

                PRI_bCompactMode = bCompactMode;
                PRI_oMnuHideHeaders.Checked = PRI_bCompactMode;
                PRI_oMnuHideHeaders2.Checked = PRI_bCompactMode;
                if (PRI_bCompactMode)
                {
                    PRI_oPnlTop.Visible = false;
                    PRI_oPnlControls.Visible = false;
                    PRI_oMnu.Visible = false;
                    PRI_oLblMoreInfo.Visible = false;
                    PRI_oPnlAccData.Visible = false;
                    SetContextMenu();
                }
                else
                {
                    PRI_oPnlTop.Visible = true;
                    PRI_oPnlControls.Visible = true;
                    // The items are moved back out of the context menu before the main menu is
                    // shown again.
                    UnsetContextMenu();
                    PRI_oMnu.Visible = true;
                    PRI_oLblMoreInfo.Visible = true;
                    // The account panel returns only when an account key is set and the more-info
                    // view is not showing.
                    if (PRI_sAccKey != null && !PRI_bMoreInfoVisible)
                    {
                        PRI_oPnlAccData.Visible = true;
                    }
                }
                ResumeLayout();
                // The height is nudged up and back so the form goes through a resize and relayout.
                // The grid bitmap is then rebuilt for the new layout.
                Height += 1;
                Height -= 1;
                SetGridBitmap();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // Layout is resumed here as well, so an exception cannot leave the form with
                // layout suspended.
                ResumeLayout();
            }
        }

        private void RestoreDefaultState()
        {

        }

        /// <summary>
        /// A ToolStripItem can have only one owner, so adding it to the context menu removes it
        /// from PRI_oMnu. The post-decrement keeps i at 0, which moves every item in turn until the
        /// menu is empty. The moved items end up after PRI_oMnuSepCxt7, which marks where they
        /// start.
        /// </summary>
        private void SetContextMenu()
        {
            try
            {
                for (int i = 0; i < PRI_oMnu.Items.Count; i++)
                {
                    PRI_oCxtChart2.Items.Add(PRI_oMnu.Items[i--]);
                }
                PRI_oMnuSepCxt7.Visible = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Moves every item that follows PRI_oMnuSepCxt7 back to the main menu. Each move shrinks
        /// the collection, so the i-- keeps the index fixed just past the separator.
        /// </summary>
        private void UnsetContextMenu()
        {
            try
            {
                for (int i = PRI_oCxtChart2.Items.IndexOf(PRI_oMnuSepCxt7) + 1; i < PRI_oCxtChart2.Items.Count; i++)
                {
                    PRI_oMnu.Items.Add(PRI_oCxtChart2.Items[i--]);
                }
                PRI_oMnuSepCxt7.Visible = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Sizes the trade panel to end 2 px past the pull-exit button. When the buttons panel is
        /// not tall enough to show that button, a vertical scrollbar's width is added. For example,
        /// Right = 120 gives 122, or 122 plus the system scrollbar width.
        /// </summary>
        private void SizeTradeBar()
        {
            try
            {
                if (PRI_oPnlOrderButtons.Height > PRI_oBnPullExit.Bottom)
                {
                    PRI_oPnlTrade.Width = PRI_oBnPullExit.Right + 2;
                    PRI_oPnlOrderButtons.Dock = DockStyle.Fill;
                }
                else
                {
                    PRI_oPnlTrade.Width = PRI_oBnPullExit.Right + 2 + SystemInformation.VerticalScrollBarWidth;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void PnlOrderButtonsSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SizeTradeBar();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void CxtChartClosing(object oSender, System.Windows.Forms.ToolStripDropDownClosingEventArgs oArgs)
        {
        }

        /// <summary>
        /// Fits the chart context menu to the current selection before it shows.
        /// </summary>
        private void CxtChartOpening(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                string sSeries = PRI_oChart.SelectedKey;
                // With no selection, the series-only items and their separator are hidden.
                if (string.IsNullOrEmpty(sSeries))
                {
                    PRI_oMnuModifySeries.Visible = false;
                    PRI_oMnuDeleteSelected.Visible = false;
                    PRI_oMnuSeriesStyle.Visible = false;
                    PRI_oMnuSeriesWeight.Visible = false;
                    PRI_oMnuSepCxt1.Visible = false;
                }
                else
                {
                    // The volume series can be deleted but not modified.
                    if (PRI_oChart.SelectedKey == VOLUME)
                    {
                        PRI_oMnuModifySeries.Visible = false;
                        PRI_oMnuDeleteSelected.Visible = true;
                    }
                    else
                    {
                        PRI_oMnuModifySeries.Visible = true;
                        PRI_oMnuDeleteSelected.Visible = true;
                    }
                    PRI_oMnuSeriesStyle.Visible = true;
                    PRI_oMnuSeriesWeight.Visible = true;
                    PRI_oMnuSepCxt1.Visible = true;
                    PRI_oMnuDeleteSelected.Text = "Delete '" + sSeries + "'";
                    // Ticks the line-style item matching the selected series or object.
                    SetCurrentLineSyle();
                }
                if (PRI_bCompactMode)
                {
                    PRI_oMnuSepCxt7.Visible = true;
                }
                else
                {
                    PRI_oMnuSepCxt7.Visible = false;
                }
                // The order items carry the right-clicked price only when a price was captured and
                // a symbol is loaded; otherwise they fall back to plain captions.
                if (string.IsNullOrEmpty(PRI_sRightClickPrice) == false && PRI_sToken != null)
                {
                    PRI_oMnuSellLmt.Text = "Sell Limit at " + PRI_sRightClickPrice;
                    PRI_oMnuBuyLmt.Text = "Buy Limit at " + PRI_sRightClickPrice;
                    PRI_oMnuSellStp.Text = "Sell Stop at " + PRI_sRightClickPrice;
                    PRI_oMnuBuyStp.Text = "Buy Stop at " + PRI_sRightClickPrice;
                }
                else
                {
                    PRI_oMnuSellLmt.Text = "Sell Limit";
                    PRI_oMnuBuyLmt.Text = "Buy Limit";
                    PRI_oMnuSellStp.Text = "Sell Stop";
                    PRI_oMnuBuyStp.Text = "Buy Stop";
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Reads the style of the selected series, or of the selected object by its type, and ticks
        /// the matching line-style item. The int is cast straight to LineStyle.
        /// </summary>
        private void SetCurrentLineSyle()
        {
            try
            {
                int iStyle;
                if (PRI_bSeriesSelected)
                    iStyle = PRI_oChart.get_SeriesStyle(PRI_sSelectedObject);
                else
                    iStyle = PRI_oChart.get_ObjectStyle(PRI_oSelectedObjectType, PRI_sSelectedObject);
                SetLineStyleMenuItem((System.Windows.Forms.ToolStripMenuItem)PRI_oMnuSeriesStyle, (TimeBars.LineStyle)iStyle);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Makes the chart object of each order in PRI_oOrders selectable again by its key.
        /// </summary>
        private void EnableObjectSelectable()
        {
            try
            {
                for (int i = 0; i < PRI_oOrders.Count; i++)
                {
                    PRI_oChart.set_ObjectSelectable(ObjectType.otChartObj, PRI_oOrders.Keys[i], true);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void CxtChartClosed(object oSender, System.Windows.Forms.ToolStripDropDownClosedEventArgs oArgs)
        {
            try
            {
                ShowCrossHairsHz(false, true);
                // Re-enabling is queued with BeginInvoke, so it runs after the current close
                // handling returns.
                BeginInvoke((Action)EnableObjectSelectable);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
