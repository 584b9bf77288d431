/*
 * Drives the chart form's symbol loading and its small input handlers. Symbol-search results
 * arrive in OnSymbolSearch, which stores the token and calls LoadChart. LoadChart reads the market
 * record into the PRI_ fields and rebuilds or restores the chart series through
 * SetupDefaultChartPanelAndSeries. It then applies any saved scale, quantity and indicator
 * settings once, subscribes to live bars and requests history. The numeric-box handlers follow one
 * pattern: Enter or leaving the box commits the value through a Change* method, and text changes
 * only refresh the matching label. Every handler logs its own exceptions, so a failure never
 * reaches the WinForms event loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.prideren.omne.om;
using com.prideren.omne.ose;

using STOCKCHARTXLib;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// Enter commits the tick count through ChangeTick(false); other keys are ignored here.
        /// </summary>
        private void NmTicksKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeTick(false);
                }
            }
            catch (Exception ee)
            {
                // Exceptions are only logged, so a bad value leaves the form running with its
                // previous state.
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Enter commits the volume value through ChangeVolume(false), in the same way as the tick
        /// box.
        /// </summary>
        private void NmVolumeKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeVolume(false);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// The minute, hour, second and week boxes each have three handlers: Enter and Leave both
        /// call the Change* method with false, and TextChanged only refreshes the label.
        /// </summary>
        private void NmMinuteKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeMinute(false);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Fires on every keystroke, so it only updates the label text and does not commit the
        /// value.
        /// </summary>
        private void NmMinuteTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateMinuteLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Leaving the box commits the value the same way as Enter, so moving focus away also
        /// applies an edit.
        /// </summary>
        private void NmMinuteLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeMinute(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Hour box Enter handler; it commits through ChangeHour(false), as the minute box does.
        /// </summary>
        private void NmHourKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeHour(false);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmHourTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateHourLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmHourLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeHour(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Second box Enter handler; it commits through ChangeSecond(false).
        /// </summary>
        private void NmSecondKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeSecond(false);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmSecondTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateSecondLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmSecondLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeSecond(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Week box Enter handler; it commits through ChangeWeek(false).
        /// </summary>
        private void NmWeekKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    ChangeWeek(false);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmWeekTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateWeekLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmWeekLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeWeek(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Recomputes the maximum on each key press in the max box, whether or not the max check
        /// box is ticked.
        /// </summary>
        private void NmKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                UpdateMax();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Keeps the quantity label in step with the box on every key press as well as on text
        /// change.
        /// </summary>
        private void NmQtyKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            try
            {
                // PRI_oBnDefault.Tag must hold a boxed decimal. Any other content makes the cast
                // throw, and that exception is logged.
                SetQtyLabel(PRI_oNuQty.Value, (decimal)PRI_oBnDefault.Tag);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmQtyTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SetQtyLabel(PRI_oNuQty.Value, (decimal)PRI_oBnDefault.Tag);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// The "N bars" label always follows the text. The maximum itself is reapplied only while
        /// PRI_oChkMax is checked.
        /// </summary>
        private void NmTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateMaxText();
                if (PRI_oChkMax.Checked)
                {
                    UpdateMax();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Builds the label from the box's raw Text, so it shows what the user typed even before
        /// the control validates it.
        /// </summary>
        private void UpdateMaxText()
        {
            try
            {
                PRI_oLblMax.Text = PRI_oNmMax.Text + " " + Localized.GetValue("bars");
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Puts the localized chart-type name on the menu item, plus the bar count in parentheses
        /// when a symbol is loaded.
        /// </summary>
        private void UpdateWholeCount(bool bClear = false)
        {
            try
            {
                // The first call stores the item's key text in Tag. Later calls read the key from
                // Tag because Text gets a count appended and can no longer be used as a lookup
                // key.
                if (PRI_oMnuChartType.Tag == null)
                {
                    PRI_oMnuChartType.Tag = Phoenix.GetKeyText(PRI_oMnuChartType);
                }
                // With no token loaded, or when bClear is set, the count is dropped and only the
                // localized name is shown.
                if (PRI_sToken == null || bClear)
                {
                    PRI_oMnuChartType.Text = Localized.GetValue((string)PRI_oMnuChartType.Tag);
                }
                else
                {
                    // For example, with 350 entries in PRI_oData the item reads as the localized
                    // name followed by " (350)".
                    PRI_oMnuChartType.Text = Localized.GetValue((string)PRI_oMnuChartType.Tag) +
                        " (" + PRI_oData.Count + ")";
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// A range change refreshes the tick label first and then applies the range.
        /// </summary>
        private void NmRangeTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateRangeTickLabel();
                UpdateRange();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmTickTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateTickLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void NmVolumeTxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateVolumeLabel();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Callback for symbol-search results. A null token means the search did not resolve to a
        /// symbol.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // The result can arrive after the form is closed or before its handle exists, and
                // the code below touches controls, so it bails out early in those cases.
                if (!IsHandleCreated || IsDisposed || Disposing)
                    return;

                // The "Invalid symbol" message appears only when PRI_bSpecialLoaded is set. In
                // both cases the screen is reset.
                if (sToken == null)
                {
                    if (PRI_bSpecialLoaded)
                    {
                        AppMain.pMessage("Invalid symbol");
                    }

                    ResetScreen();
                    return;
                }

                // The token is stored before LoadChart runs because later steps test PRI_sToken,
                // for example UpdateWholeCount and SetWindowText.
                PRI_sToken = sToken;
                LoadChart(sToken);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void FrmResize(object oSender, EventArgs oArgs)
        {
            try
            {
                // The header is sized before the grid bitmap is regenerated. Unlike the other
                // handlers, any exception here is swallowed without logging.
                SizeChartHeader();
                SetGridBitmap();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the chart's ScalePrecision onto the four precision menu items so exactly one is
        /// checked.
        /// </summary>
        private void SetPrecisionMenus()
        {
            try
            {
                // Only precisions 1 through 4 are handled. Any other value leaves the menu checks
                // as they were.
                switch (PRI_oChart.ScalePrecision)
                {
                    case 1:
                        PRI_oMnuPrecision1.Checked = true;
                        PRI_oMnuPrecision2.Checked = false;
                        PRI_oMnuPrecision3.Checked = false;
                        PRI_oMnuPrecision4.Checked = false;
                        break;

                    case 2:
                        PRI_oMnuPrecision1.Checked = false;
                        PRI_oMnuPrecision2.Checked = true;
                        PRI_oMnuPrecision3.Checked = false;
                        PRI_oMnuPrecision4.Checked = false;
                        break;

                    case 3:
                        PRI_oMnuPrecision1.Checked = false;
                        PRI_oMnuPrecision2.Checked = false;
                        PRI_oMnuPrecision3.Checked = true;
                        PRI_oMnuPrecision4.Checked = false;
                        break;

                    case 4:
                        PRI_oMnuPrecision1.Checked = false;
                        PRI_oMnuPrecision2.Checked = false;
                        PRI_oMnuPrecision3.Checked = false;
                        PRI_oMnuPrecision4.Checked = true;
                        break;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Converts a count of local seconds since midnight into seconds since midnight in UTC,
        /// using today's date.
        /// </summary>
        private static int GetSSMInGMT(int iSSMLocal)
        {
            try
            {
                // Example: at UTC+2, 3600 (01:00 local) becomes 23:00 UTC on the previous day.
                // Only TimeOfDay is kept, so the result is 82800.
                return (int)TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.Date.AddSeconds(iSSMLocal)).TimeOfDay.TotalSeconds;
            }
            catch
            {
                // If the conversion fails, for instance on an invalid local time, the input is
                // returned unchanged.
                return iSSMLocal;
            }
        }

        /// <summary>
        /// Formats today's date plus the given seconds with OMMisc.OMgetFmtTime using format code
        /// 7.
        /// </summary>
        private static string GetSSBOEFromSSM(int iSSMLocal)
        {
            try
            {
                // Any formatting error yields an empty string rather than an exception.
                return OMMisc.OMgetFmtTime(DateTime.Now.Date.AddSeconds(iSSMLocal), 7);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts seconds since midnight in zone oTzUnknown into seconds since midnight in the
        /// local zone.
        /// </summary>
        private static int GetSecondsFromMidnight(int iSSBODUnknown, TimeZoneInfo oTzUnknown)
        {
            try
            {
                // The midnight used is today's date as seen in the other zone, which can differ
                // from the local date near midnight.
                DateTime oUnknownTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Local, oTzUnknown).Date
                    + TimeSpan.FromSeconds(iSSBODUnknown);
                // The value goes through UTC to reach local time, so daylight-saving rules of both
                // zones apply for that date.
                DateTime oUtcTime = TimeZoneInfo.ConvertTimeToUtc(oUnknownTime, oTzUnknown);
                DateTime oLocalTime = TimeZoneInfo.ConvertTime(oUtcTime, TimeZoneInfo.Utc, TimeZoneInfo.Local);
                // Example: with the other zone five hours behind local time, 34200 (09:30 there)
                // becomes 14:30 local and returns 52200. A result past local midnight wraps to the
                // next day's small value.
                return (int)(oLocalTime - oLocalTime.Date).TotalSeconds;
            }
            catch
            {
                return iSSBODUnknown;
            }
        }

        /// <summary>
        /// Overload taking a zone id. A null or empty id means the local zone, so the value comes
        /// back unchanged.
        /// </summary>
        private static int GetSecondsFromMidnight(int iSSBODUnknown, string oTzUnknown = null)
        {
            try
            {
                // The defaulting is done here so callers can omit the zone without catching a
                // lookup failure.
                if (string.IsNullOrEmpty(oTzUnknown))
                {
                    oTzUnknown = TimeZoneInfo.Local.Id;
                }
                // An unknown id makes FindSystemTimeZoneById throw, and the catch then returns the
                // input seconds unchanged.
                return GetSecondsFromMidnight(iSSBODUnknown, TimeZoneInfo.FindSystemTimeZoneById(oTzUnknown));
            }
            catch
            {
                return iSSBODUnknown;
            }
        }

        /// <summary>
        /// Adds " - symbol&lt;separator&gt;exchange" to the title only when token, symbol and
        /// exchange are all known.
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                // Until a symbol is loaded, the title is left to the base implementation.
                if (PRI_sToken != null && PRI_sSymbol != null && PRI_sExchange != null)
                {
                    if (PRI_sTitle == null)
                    {
                        // A null title, which LoadChart sets for titles that are not user-defined,
                        // is rebuilt from the window's base name and the new symbol.
                        PRI_sTitle = GetWindowNameCover() + " - " + PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;
                    }
                    else if (PRI_sTitle == GetWindowNameCover())
                    {
                        // A title equal to the bare base name gets the symbol appended. A title
                        // holding anything else, such as a custom one, is left alone.
                        PRI_sTitle += " - " + PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;
                    }
                }

                base.SetWindowText();
            }
            catch
            {
                // The base title is applied even when building the suffix throws, so the caption
                // is still refreshed.
                base.SetWindowText();
            }
        }

        /// <summary>
        /// Sizes the symbol panel to fit its text and places the description label just to its
        /// right.
        /// </summary>
        private void PositionDesc()
        {
            try
            {
                // 250 is the width used when the symbol box is empty.
                int iWidth = 250;
                // In debug mode the layout is left untouched.
                if (PRI_bDebugMode)
                {
                    return;
                }

                if (PRI_oTxtSymbol.Text.Length > 0)
                {
                    using (Graphics oGraphics = PRI_oTxtSymbol.CreateGraphics())
                    {
                        // The measured text width gets 16 pixels of padding with a floor of 120.
                        // For example, text measuring 80 gives 96, which is raised to 120.
                        iWidth = (int)oGraphics.MeasureString(PRI_oTxtSymbol.Text, PRI_oTxtSymbol.Font).Width + 16;
                        if (iWidth < 120)
                        {
                            iWidth = 120;
                        }
                    }
                }

                PRI_oPnlSymbol.Width = iWidth;
                // The 2-pixel gap keeps the label clear of the panel's right edge.
                PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 2;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Updates the stored description and the label only when the text actually differs.
        /// </summary>
        private void UpdateSymbolDesc(string sNewDesc)
        {
            try
            {
                // Plain string comparison, so a null and a non-null description count as
                // different.
                if (PRI_sSymbolDesc != sNewDesc)
                {
                    PRI_sSymbolDesc = sNewDesc;
                    PRI_oLblDesc.Text = PRI_sSymbolDesc;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Rebuilds the chart from scratch: a price panel holding OPEN, HIGH, LOW, CLOSE and TRADE,
        /// then a volume panel below it.
        /// </summary>
        private void SetupDefaultChartPanelAndSeries()
        {
            try
            {
                int iPanel = 0;
                int iVolPanel = 1;

                PRI_oChart.RemoveAllSeries();
                iPanel = PRI_oChart.AddChartPanel();

                // Special loads always use a line chart. Otherwise the saved PRI_iSeriesType is
                // used; when it is -1 it is set to candle and kept, so later rebuilds reuse it.
                int iChartType = PRI_bSpecialLoaded ? (int)STOCKCHARTXLib.SeriesType.scLineChart : (PRI_iSeriesType != -1) ? PRI_iSeriesType : (PRI_iSeriesType = (int)STOCKCHARTXLib.SeriesType.scCandleChart);
                PRI_oChart.AddSeries(OPEN, (STOCKCHARTXLib.SeriesType)iChartType, iPanel);
                PRI_oChart.AddSeries(HIGH, (STOCKCHARTXLib.SeriesType)iChartType, iPanel);
                PRI_oChart.AddSeries(LOW, (STOCKCHARTXLib.SeriesType)iChartType, iPanel);
                PRI_oChart.AddSeries(CLOSE, (STOCKCHARTXLib.SeriesType)iChartType, iPanel);
                // TRADE is always a line series in the price panel, whatever the bar style.
                PRI_oChart.AddSeries(TRADE, STOCKCHARTXLib.SeriesType.scLineChart, iPanel);

                // HIGH2 and LOW2 are added, hidden, only when PRI_iDTicks is non-zero, so the
                // default layout has six series without them and eight with them.
                if (PRI_iDTicks != 0)
                {
                    PRI_oChart.AddSeries(HIGH2, STOCKCHARTXLib.SeriesType.scLineChart, iPanel);
                    PRI_oChart.set_SeriesVisible(HIGH2, false);
                    PRI_oChart.AddSeries(LOW2, STOCKCHARTXLib.SeriesType.scLineChart, iPanel);
                    PRI_oChart.set_SeriesVisible(LOW2, false);
                }

                if (PRI_bSpecialLoaded == false)
                {
                    PRI_oChart.set_SeriesColor(CLOSE, ColorTranslator.ToOle(PRI_oWickColor));
                }

                PRI_oChart.set_SeriesColor(TRADE, ColorTranslator.ToOle(PRI_oTickerColor));

                // The second panel created here holds VOLUME. Special loads draw it as a line with
                // special colours instead of blue volume bars.
                iVolPanel = PRI_oChart.AddChartPanel();
                if (PRI_bSpecialLoaded == false)
                {
                    PRI_oChart.AddSeries(VOLUME, STOCKCHARTXLib.SeriesType.scVolumeChart, iVolPanel);
                }
                else
                {
                    PRI_oChart.AddSeries(VOLUME, STOCKCHARTXLib.SeriesType.scLineChart, iVolPanel);
                }
                if (PRI_bSpecialLoaded == true)
                {
                    AssignSpecialColorsBg(OPEN, HIGH, LOW, CLOSE, VOLUME);
                }
                else
                {
                    PRI_oChart.set_SeriesColor(VOLUME, ColorTranslator.ToOle(Color.Blue));
                    PRI_oChart.set_SeriesWeight(VOLUME, 3);
                }

                // The volume panel's top is set to 80% of the chart height, leaving the top 80%
                // for prices. For example, a 500-pixel chart puts the volume panel's top at 400.
                if (PRI_oChart.Height != 0)
                {
                    PRI_oChart.set_PanelY1(iVolPanel, (int)(PRI_oChart.Height * 0.8));
                }
                else if (PRI_oChart.get_PanelY2(iVolPanel) != 0)
                {
                    // When the control has no height yet, the panel's own bottom edge is used as
                    // the reference instead.
                    PRI_oChart.set_PanelY1(iVolPanel,
                        (int)(PRI_oChart.get_PanelY2(iVolPanel) * 0.8));
                }
                // The saved hide-volume setting is applied by toggling, so this assumes the volume
                // series starts visible after the rebuild.
                if (PRI_bSvHideVolume == true)
                {
                    ToggleVolumeSeries();
                }

                PRI_oChart.DisplayInfoText = false;

                PRI_oMnuEditLeftClickBox.Checked = false;
                PRI_oMnuPanelSep.Checked = PRI_oChart.HorizontalSeparators;

                PRI_oChart.RealTimeXLabels = true;
                // New layouts always start on a logarithmic scale, and the scale-type menu is
                // synced to it.
                PRI_oChart.ScaleType = ScaleType.scaleLogarithmic;
                SetScaleTypeMenuItem(PRI_oChart.ScaleType);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Shows the bar's message in the debug text only in debug mode. A null bar clears the
        /// text.
        /// </summary>
        public void UpdateTextDebug(BarData oData)
        {
            try
            {
                if (!PRI_bDebugMode)
                {
                    return;
                }
                // Null data clears the text rather than leaving the previous message on screen.
                if (oData == null)
                {
                    UpdateDebugText(string.Empty);
                    return;
                }

                UpdateDebugText(oData.sMessage.Trim());
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Sets up the chart for debug mode without a market record: fixed 2-decimal precision, no
        /// time filter, empty tokens.
        /// </summary>
        private void LoadChartDebug()
        {
            try
            {
                // Time filtering is turned off in both the flag and the filter dialog's check box
                // so they agree.
                PRI_bFilterTime = false;
                PRI_oTmFilter.PRI_oChkFilter.Checked = false;

                PRI_bHideEmpties = true;
                PRI_oChart.ScalePrecision = 2;
                PRI_sQFmt = "0.00";
                // Tag mirrors the symbol text, as in LoadChart, so later comparisons see no
                // pending edit.
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
                PRI_sRealToken = string.Empty;
                PRI_sToken = string.Empty;

                SetPrecisionMenus();
                PRI_oPriceInfo.SetSeriesNames(SYM, PRI_sQFmt);

                // Drops price-menu entries whose text is not an indicator key. The i-- after
                // RemoveAt rechecks the item that shifted into the freed index.
                for (int i = 0; i < PRI_oMnuPrice.DropDownItems.Count; ++i)
                {
                    if (PRI_oIndicators.ContainsKey(PRI_oMnuPrice.DropDownItems[i].Text) == false)
                    {
                        PRI_oMnuPrice.DropDownItems.RemoveAt(i--);
                    }
                }
                // The default series are built only when the chart holds exactly one series.
                if (PRI_oChart.SeriesCount == 1)
                {
                    SetupDefaultChartPanelAndSeries();
                }
                ResetAllYScale(true);
                if (PRI_bMainSeriesHidden)
                {
                    PRI_oChart.set_SeriesVisible(OPEN, false);
                    PRI_oChart.set_SeriesVisible(HIGH, false);
                    PRI_oChart.set_SeriesVisible(LOW, false);
                    PRI_oChart.set_SeriesVisible(CLOSE, false);
                }
                PRI_oChart.set_SeriesVisible(TRADE, false);
                PRI_oChart.set_ObjectSelectable(ObjectType.scObjSeries, VOLUME, true);
                PRI_oChart.DisplayInfoText = false;
                SetScaleAlignment();
                SetStyleOptions(PRI_oChart.PriceStyle);
                PRI_oPnlMenu.Visible = true;

                doUpdateChart(false);
                CheckStyleMenu(PRI_oChart.PriceStyle);
                SetStyleMenuText(PRI_oChart.PriceStyle);
                PRI_oPriceInfo.GridBackColor = PRI_oChart.ChartBackColor;
                PRI_oPriceInfo.Recalculate(false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Returns the first non-empty price field of the record, trying fields 8, 50 and 13 in
        /// that order.
        /// </summary>
        private string GetSomePrice(MarketRecord oMktData)
        {
            try
            {
                // An empty field falls through to the next candidate. If all three are empty, the
                // empty string is returned.
                string sPrice1 = oMktData.Get(8);
                if (sPrice1.Length == 0)
                {
                    sPrice1 = oMktData.Get(50);
                }
                if (sPrice1.Length == 0)
                {
                    sPrice1 = oMktData.Get(13);
                }
                return sPrice1;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads a symbol into the chart: reads its record, updates labels and trading settings,
        /// builds or restores the series, then subscribes and requests bars.
        /// </summary>
        private void LoadChart(string sToken)
        {
            try
            {
                MarketRecord oRec;
                // A token with no record in the market store is ignored silently, and the current
                // chart stays as it was.
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec) == false)
                {
                    return;
                }

                // The real token, symbol and exchange are kept apart from the displayed ones and
                // are used for decimals, exchange settings and lookups below.
                PRI_sRealToken = QuoteBoard.GetRealToken(sToken, null);
                PRI_sRealSymbol = oRec.RealSymbol;
                PRI_sRealExchange = oRec.RealExchange;

                PRI_sSymbol = oRec.Get(1);
                PRI_sProduct = oRec.Get(27);
                PRI_sExchange = oRec.Get(0);
                string sMinQIncrAmt = oRec.Get(52);
                PRI_oTxtSymbol.Text = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange;
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;

                PRI_sSymbolDesc = oRec.Get(32);
                PRI_oLblDesc.Text = PRI_sSymbolDesc;
                // Clearing the title lets SetWindowText rebuild it for the new symbol. A
                // user-defined title survives.
                if (PRI_bTitleUserDefined == false)
                {
                    PRI_sTitle = null;
                }
                SetVolTypeAvailability(PRI_sExchange == "Q");
                if (string.IsNullOrEmpty(oRec.Get(73)) == false)
                {
                    ResizeQty(true);
                }

                PRI_bDelayed = DelayedRqHandler.IsDelayed(PRI_sExchange);

                // When the real token has no record yet, a symbol lookup is started for it so the
                // record can be filled in later.
                if (AppMain.PUB_oMarketStore.Contains(PRI_sRealToken) == false)
                {
                    PRI_oSymbolFinder.FindSymbol(PRI_sRealSymbol, PRI_sRealExchange, null, false, false, true);
                }

                PRI_oPnlMenu.Visible = true;

                PositionDesc();
                SetWindowText();
                // P&L and the top area are refreshed only when an account is bound and positions
                // have finished loading.
                if (PRI_sAccKey != null && AppMain.PUB_oPositionStore.PUB_bPosCompleted == true)
                {
                    doUpdatePNL();
                    UpdateTopPart();
                }

                // Focus moves off the symbol box after it has been overwritten with the loaded
                // symbol.
                if (PRI_oTxtSymbol.Focused)
                {
                    ActiveControl = PRI_oLblDesc;
                }

                PopulateRow(sToken, PRI_oRow);
                // Exchange-level defaults such as duration, route and venue fill the saved values
                // only when SetExchKey accepts the exchange.
                if (SetExchKey(oRec.Get(0)))
                {
                    Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sRealExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, 
                        PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, false);
                }
                SetNmDecimals(PRI_sRealToken);
                SetWindowText();

                // An empty increment field leaves PRI_dF2Q at its previous value. A value that
                // parses to zero is replaced by 1.
                if (sMinQIncrAmt.Length > 0)
                {
                    PRI_dF2Q = ParseDouble(sMinQIncrAmt);
                    if (PRI_dF2Q == 0)
                    {
                        PRI_dF2Q = 1;
                    }
                }

                // The price change is worked out from the token and the first available price that
                // GetSomePrice finds.
                CalTick.GetQPriceChange(sToken, GetSomePrice(oRec), out PRI_mQValue);
                CalculateRange();
                PRI_sSymbolType = oRec.Get(29);
                UpdateVolumeLabel();

                // With QDigits set, precision and the price format come from the record. Otherwise
                // it falls back to 2 decimals and a null format.
                if (oRec.QDigits.HasValue)
                {
                    PRI_oChart.ScalePrecision = oRec.QDigits.Value;
                    PRI_sQFmt = oRec.Get(58);
                }
                else
                {
                    PRI_oChart.ScalePrecision = 2;
                    PRI_sQFmt = null;
                }
                SetPrecisionMenus();
                PRI_oPriceInfo.SetSeriesNames(SYM, PRI_sQFmt);

                // Same pruning as in LoadChartDebug: only price-menu items naming a known
                // indicator are kept.
                for (int i = 0; i < PRI_oMnuPrice.DropDownItems.Count; ++i)
                {
                    if (PRI_oIndicators.ContainsKey(PRI_oMnuPrice.DropDownItems[i].Text) == false)
                    {
                        PRI_oMnuPrice.DropDownItems.RemoveAt(i--);
                    }
                }
                // Restores a saved chart once when the window is reopened. The menu checks are
                // then synced to the restored chart's properties.
                if (PRI_oSvRawData != null && PRI_bUnClosedWindow)
                {
                    SetChartData(PRI_oSvRawData);
                    PRI_oMnuDrawingColor.ForeColor = PRI_oChart.LineColor;
                    PRI_oMnu3D.Checked = PRI_oChart.ThreeDStyle;
                    PRI_oMnuDisplayTitles.Checked = PRI_oChart.DisplayTitles;

                    PRI_oMnuPanelSep.Checked = PRI_oChart.HorizontalSeparators;
                    if (PRI_oChart.BarWidth > 1)
                    {
                        PRI_oMnuShowWideCandle.Checked = true;
                    }
                    PRI_oMnuDarwas.Checked = PRI_oChart.DarvasBoxes;
                    if (PRI_oChart.get_SeriesType(OPEN) == STOCKCHARTXLib.SeriesType.scStockBarChart)
                    {
                        PRI_oMnuBarStyleStd.Checked = true;
                        PRI_oMnuBarStyleCandle.Checked = false;
                    }
                    else
                    {
                        PRI_oMnuBarStyleStd.Checked = false;
                        PRI_oMnuBarStyleCandle.Checked = true;
                    }
                    // The separator colour is the grid colour brightened by a factor of 1.5.
                    PRI_oChart.HorizontalSeparatorColor = RGBHSL.ModifyBrightness(PRI_oChart.Gridcolor, 1.5);
                    PRI_oMnuShowRecForX.Checked = PRI_oChart.ShowRecordsForXLabels;
                    if (PRI_oChart.Alignment == 1)
                    {
                        PRI_oMnuScaleAlignLeft.Checked = true;
                        PRI_oMnuScaleAlignRight.Checked = false;
                    }
                    else
                    {
                        PRI_oMnuScaleAlignLeft.Checked = false;
                        PRI_oMnuScaleAlignRight.Checked = true;
                    }
                    PRI_oChart.ScaleType = ScaleType.scaleLogarithmic;
                    if (PRI_oChart.get_SeriesVisible(VOLUME))
                    {
                        PRI_oMnuVolumeChart.Checked = true;
                    }
                    SetStyleMenuText(PRI_oChart.PriceStyle);
                    PRI_iPriceStyle = (int)PRI_oChart.PriceStyle;

                    InitSomeArrays();
                }

                // The default layout has at least six series, so fewer than six means it is not in
                // place and must be rebuilt.
                if (PRI_oChart.SeriesCount < 6)
                {
                    SetupDefaultChartPanelAndSeries();
                }
                // Saved retracements are reapplied to the new chart through the handler variant
                // that does not store them again.
                foreach (string sKey in PRI_oRetraceList.Keys)
                {
                    oRet_OnOKClickNoSet(sKey, PRI_oRetraceList[sKey]);
                }
                // Fixed saved Y limits, both different from -1, take priority over a tick
                // expansion. Either one marks the reset menu item green.
                if (PRI_dMin != -1 && PRI_dMax != -1 && PRI_oChart.PanelCount != 0)
                {
                    PRI_oChart.SetYScale(0, PRI_dMax, PRI_dMin);
                    PRI_oMnuSet.Checked = true;
                    PRI_oMnuReset.BackColor = Color.GreenYellow;
                }
                else if (PRI_iDTicks != 0 && PRI_oChart.PanelCount != 0)
                {
                    // Expands the scale by PRI_iDTicks and mirrors the value in the expand box and
                    // menu.
                    ExpandChart(PRI_iDTicks, true, false);
                    PRI_oNmExpand.Value = PRI_iDTicks;
                    PRI_oMnuExpand.Checked = true;
                    PRI_oMnuReset.BackColor = Color.GreenYellow;
                }
                // The Y scales are reset after the limits are set; the series visibility below is
                // then forced.
                ResetAllYScale(true);
                if (PRI_bMainSeriesHidden)
                {
                    PRI_oChart.set_SeriesVisible(OPEN, false);
                    PRI_oChart.set_SeriesVisible(HIGH, false);
                    PRI_oChart.set_SeriesVisible(LOW, false);
                    PRI_oChart.set_SeriesVisible(CLOSE, false);
                }
                PRI_oChart.set_SeriesVisible(TRADE, false);
                PRI_oChart.set_ObjectSelectable(ObjectType.scObjSeries, VOLUME, true);
                PRI_oChart.DisplayInfoText = false;

                SetScaleAlignment();
                SetStyleOptions(PRI_oChart.PriceStyle);
                doUpdateChart(false);
                UpdateTrade(oRec);
                CheckStyleMenu(PRI_oChart.PriceStyle);
                SetStyleMenuText(PRI_oChart.PriceStyle);
                // The saved raw data is dropped so later symbol loads do not restore it again.
                PRI_oSvRawData = null;
                PRI_oPriceInfo.GridBackColor = PRI_oChart.ChartBackColor;
                PRI_oPriceInfo.Recalculate(false);

                GetTimeZone();

                // The live subscription is made before history is requested, using the interval in
                // PRI_iInterval.
                SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                // Stale windows skip the history request. Time charts ask for time bars with
                // interval and look-back, and all other chart types ask for non-time bars.
                if (!PRI_bStaleWindow)
                {
                    switch (PRI_oChartType)
                    {
                        case ChartType.CT_TIME: GetTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval, PRI_iLookBack); break;
                        default: GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack); break;
                    }
                }
                // The saved default quantity is applied once, logged as coming from Settings, and
                // then reset to the -1 sentinel.
                if (PRI_mSvDefQty != -1)
                {
                    SetDefaultQty(PRI_mSvDefQty, false, true, "Settings", true);
                    PRI_mSvDefQty = -1;
                }
                if (PRI_mSvQty != -1)
                {
                    // The saved quantity is also recorded as the previous value, so it does not
                    // register as a user edit.
                    PRI_oNuQty.Value = PRI_mSvQty;
                    PRI_oPrevVal = PRI_oNuQty.Value;
                    PRI_mSvQty = -1;
                    // A change is logged only for a non-zero restored quantity.
                    if (PRI_oNuQty.Value != 0)
                    {
                        LogQtyChange("Settings");
                    }
                }
                // A saved default symbol triggers an attempt to add its default indicator.
                if (PRI_sSvDefSymbol != null)
                {
                    TryAddDefaultTrind();
                }
                // Third-party indicators tied to the previous symbol are moved to the new one, and
                // the old name is cleared so this happens once.
                if (!string.IsNullOrEmpty(PRI_sOldSymbol))
                {
                    Replace3rdPartyIndicator(PRI_sSymbol, PRI_sOldSymbol, false);
                    PRI_sOldSymbol = null;
                }
                // Special loads replay their queued actions instead of requesting the saved
                // indicator.
                if (PRI_bSpecialLoaded)
                {
                    SpecialLoad();
                }
                else
                {
                    // The flag is cleared before GetIndicator runs, so the saved indicator is
                    // requested only on this first load.
                    if (PRI_bSvIndicator == true)
                    {
                        PRI_bSvIndicator = false;
                        GetIndicator(PRI_iInterval, PRI_iLookBack, true);
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Widens or narrows the quantity box, and resizes and relabels the zero button to fit the
        /// space left.
        /// </summary>
        private void ResizeQty(bool bBig = false)
        {
            try
            {
                int iQtyWidth;
                // The big layout starts the box at PRI_oBn2 and shrinks the zero button to one
                // button width, labelled "C".
                if (bBig)
                {
                    iQtyWidth = PRI_oBnDefault.Right - PRI_oBn2.Left - 2;
                    // Controls are moved only when the width actually changes, so repeated calls
                    // cause no relayout.
                    if (PRI_oNuQty.Width != iQtyWidth)
                    {
                        PRI_oNuQty.Width = iQtyWidth;
                        PRI_oNuQty.Left = PRI_oBn2.Left + 1;
                        PRI_oBnZero.Width = PRI_oBn1.Width;
                        PRI_oBnZero.Text = "C";
                    }
                }
                else
                {
                    iQtyWidth = PRI_oBnDefault.Right - PRI_oBn3.Left - 2;
                    if (PRI_oNuQty.Width != iQtyWidth)
                    {
                        PRI_oNuQty.Width = iQtyWidth;
                        PRI_oNuQty.Left = PRI_oBn3.Left + 1;
                        // In the normal layout the zero button spans from PRI_oBn1 to the right
                        // edge of PRI_oBn2 and reads "Clear".
                        PRI_oBnZero.Width = PRI_oBn2.Right - PRI_oBn1.Left;
                        PRI_oBnZero.Text = "Clear";
                    }
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        /// <summary>
        /// Applies every queued special item in list order, populates the chart once, then empties
        /// the queue.
        /// </summary>
        private void SpecialLoad()
        {
            try
            {
                for (int i = 0; i < PRI_oSpecialList.Count; ++i)
                {
                    // Each item goes through the PRI_oSpecialAction delegate before the chart is
                    // populated.
                    PRI_oSpecialAction(PRI_oSpecialList[i]);
                }
                BeforePopulateChart();
                PopulateChart(false);
                // The queue is cleared only after a successful populate. If an exception is thrown
                // earlier, the items stay queued.
                PRI_oSpecialList.Clear();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }

        private void ShowVolumeChart(bool bShow)
        {
        }

        /// <summary>
        /// Resolves the symbol's time zone from its product and exchange.
        /// </summary>
        private void GetTimeZone()
        {
            try
            {
                // Nothing happens until a product is known, which LoadChart sets from the record.
                if (PRI_sProduct != null)
                {
                    GetTimeZone(PRI_sProduct, PRI_sExchange);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
            }
        }
    }
}
