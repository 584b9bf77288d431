/*
 * Menu and option handlers for a chart form built on a StockChartX control (PRI_oChart). Most
 * handlers apply a choice to the chart and copy the result into a private field, so the form's own
 * state follows the chart. Switching price style shows the option host for that style and pushes
 * its box, reversal or line settings into the chart. Adding an indicator sends native types to the
 * control and non-native ones to helper methods, then lays out the panels. The Y-scale commands
 * chain two prompts (max, then min); PRI_dMax/PRI_dMin of -1 mean no manual range, and a non-zero
 * PRI_iDTicks means an expansion is active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using com.prideren.omne.om;
using com.prideren.omne;
using com.prideren.omne.ose;
using STOCKCHARTXLib;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb
    {
        /// <summary>
        /// Sets up the chart and the options UI for one price style. Standard, and any style
        /// without its own case, hides the divider and the options menu and turns scrolling and
        /// hide-empty-bars back on; the option hosts' visibility is left as it was. Each of the
        /// four other styles turns both off, sets the options tooltip and shows exactly one of the
        /// four option hosts.
        /// </summary>
        private void SetStyleOptions(PriceStyle oStyle)
        {
            try
            {
                switch (oStyle)
                {
                    case PriceStyle.priceStyleStandard:
                    default:
                        PRI_oTsDiv2.Visible = false;
                        PRI_oMnuOptions.Visible = false;
                        DisableScrolling(false);
                        DisableHideEmptyBars(false);
                        break;

                    case PriceStyle.priceStylePF:
                        DisableScrolling(true);
                        DisableHideEmptyBars(true);
                        PRI_oMnuOptions.ToolTipText = "Point and Figure Options";
                        // P&F and Renko box sizes are multiplied by PRI_mQValue before they go to
                        // the chart, while the text box shows the unscaled field; e.g. box 0.25
                        // with PRI_mQValue 100 sends 25 and displays "0.25". Parameter 2 is the
                        // reversal count, sent unscaled.
                        PRI_oChart.set_PriceStyleParam(1, PRI_dPFBoxSize * (double)PRI_mQValue);
                        PRI_oChart.set_PriceStyleParam(2, PRI_iPFRevSize);
                        PRI_oNmPFBox.Text = PRI_dPFBoxSize.ToString();
                        PRI_oNmPFRev.Nm.Value = PRI_iPFRevSize;
                        PRI_oTsDiv2.Visible = true;
                        PRI_oMnuOptions.Visible = true;
                        PRI_oKagiHost.Visible = false;
                        PRI_oRenHost.Visible = false;
                        PRI_oPFHost.Visible = true;
                        PRI_oTLBHost.Visible = false;
                        break;
                    case PriceStyle.priceStyleTLB:
                        DisableScrolling(true);
                        DisableHideEmptyBars(true);
                        PRI_oMnuOptions.ToolTipText = "Three Line Break Options";
                        // Three Line Break takes a single parameter, the line count, passed
                        // without scaling.
                        PRI_oChart.set_PriceStyleParam(1, PRI_iTLBLine);
                        PRI_oNmTLBLine.Nm.Value = PRI_iTLBLine;
                        PRI_oTsDiv2.Visible = true;
                        PRI_oMnuOptions.Visible = true;
                        PRI_oKagiHost.Visible = false;
                        PRI_oRenHost.Visible = false;
                        PRI_oPFHost.Visible = false;
                        PRI_oTLBHost.Visible = true;
                        break;
                    case PriceStyle.priceStyleRenko:
                        DisableScrolling(true);
                        DisableHideEmptyBars(true);
                        PRI_oMnuOptions.ToolTipText = "Renko Options";
                        PRI_oChart.set_PriceStyleParam(1, PRI_dRenBoxSize * (double)PRI_mQValue);
                        PRI_oNmRenBox.Text = PRI_dRenBoxSize.ToString();
                        PRI_oTsDiv2.Visible = true;
                        PRI_oMnuOptions.Visible = true;
                        PRI_oKagiHost.Visible = false;
                        PRI_oRenHost.Visible = true;
                        PRI_oPFHost.Visible = false;
                        PRI_oTLBHost.Visible = false;
                        break;
                    case PriceStyle.priceStyleKagi:
                        DisableScrolling(true);
                        DisableHideEmptyBars(true);
                        PRI_oMnuOptions.ToolTipText = "Kagi Options";
                        // Unlike P&F and Renko, the Kagi reversal size is sent without the
                        // PRI_mQValue factor; parameter 2 carries the percent/point mode held in
                        // PRI_iKagPcPt.
                        PRI_oChart.set_PriceStyleParam(1, PRI_dKagRevSize);
                        PRI_oChart.set_PriceStyleParam(2, PRI_iKagPcPt);
                        // The format shows up to 16 decimals and drops trailing zeros, so 0.5
                        // displays as "0.5" and 2 as "2".
                        PRI_oNmKagRev.Text = PRI_dKagRevSize.ToString("0.################");
                        // Mode 2 checks the percent radio and mode 1 checks the point radio; any
                        // other value leaves both radios unchanged.
                        if (PRI_iKagPcPt == 2)
                        {
                            PRI_oRdKagPc.Checked = true;
                        }
                        else if (PRI_iKagPcPt == 1)
                        {
                            PRI_oRdKagPt.Checked = true;
                        }
                        PRI_oTsDiv2.Visible = true;
                        PRI_oMnuOptions.Visible = true;
                        PRI_oKagiHost.Visible = true;
                        PRI_oRenHost.Visible = false;
                        PRI_oPFHost.Visible = false;
                        PRI_oTLBHost.Visible = false;
                        break;
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Refreshes only the option input controls from the stored PF, TLB, Renko and Kagi fields.
        /// Unlike the overload that takes a style, it sends nothing to the chart and changes no
        /// visibility. The Kagi radio rule is the same: 2 selects percent, 1 selects point, and
        /// other values touch neither.
        /// </summary>
        private void SetStyleOptions()
        {
            try
            {
                PRI_oNmPFBox.Text = PRI_dPFBoxSize.ToString();
                PRI_oNmPFRev.Nm.Value = PRI_iPFRevSize;
                PRI_oNmTLBLine.Nm.Value = PRI_iTLBLine;
                PRI_oNmRenBox.Text = PRI_dRenBoxSize.ToString();
                PRI_oNmKagRev.Text = PRI_dKagRevSize.ToString("0.################");
                if (PRI_iKagPcPt == 2)
                {
                    PRI_oRdKagPc.Checked = true;
                }
                else if (PRI_iKagPcPt == 1)
                {
                    PRI_oRdKagPt.Checked = true;
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void MnuAddIndicatorClick(object oSender, EventArgs oArgs)
        {
            // ignore, because these are dropdown items
        }

        /// <summary>
        /// Adds a hi-lo bar series under the name returned by GetNextSeriesName. A null name stops
        /// here with a message. Then it appends one point per PRI_oData record, using that record's
        /// jDate and LowPrice, and redraws once at the end.
        /// </summary>
        private void AddBidAskIndicator(string sIndicator, int iPanel)
        {
            try
            {
                sIndicator = GetNextSeriesName(sIndicator);
                if (sIndicator == null)
                {
                    AppMain.pMessage("Could not add indicator - may have been added already");
                    return;
                }
                PRI_oChart.AddSeries(sIndicator, SeriesType.seriesTypeHiLoBar, iPanel);

                // The colour follows the final series name: a name starting with "Bid" gets the
                // bid colour, and any other name gets the ask colour.
                if (sIndicator.StartsWith("Bid"))
                {
                    PRI_oChart.set_SeriesColor(sIndicator, ColorTranslator.ToOle(AppMain.PUB_oGlobalOptions.BidColor));
                }
                else
                {
                    PRI_oChart.set_SeriesColor(sIndicator, ColorTranslator.ToOle(AppMain.PUB_oGlobalOptions.AskColor));
                }
                // The series has to exist before its colour and values can be set, so this loop
                // runs after AddSeries; an empty PRI_oData leaves an empty series.
                for (int i = 0; i < PRI_oData.Count; i++)
                {
                    PRI_oChart.AppendValue(sIndicator, PRI_oData[i].jDate, PRI_oData[i].LowPrice);
                }
                PRI_oChart.Update();
            }
            catch(Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Adds an overlay indicator that plots one price field. Property 1 names the source field
        /// and property 2 is set to 1. A SETT request becomes CLOSE for both the series name and
        /// the field, so it plots the close.
        /// </summary>
        private void AddOHLCIndicator(string sIndicator, int iPanel)
        {
            try
            {
                string sField;
                if (sIndicator == SETT)
                {
                    sIndicator = CLOSE;
                    sField = CLOSE;
                }
                else
                {
                    sField = sIndicator;
                }
                // sField keeps the base name from before renaming, so the overlay still reads the
                // real field even when GetNextSeriesName returns a different series name.
                sIndicator = GetNextSeriesName(sIndicator);
                if (sIndicator == null)
                {
                    AppMain.pMessage("Could not add indicator - may have been added already");
                    return;
                }
                PRI_oChart.AddIndicatorSeries(Indicator.indOverlay, sIndicator, iPanel, false);
                PRI_oChart.set_IndPropStr(sIndicator, 1, sField);
                PRI_oChart.set_IndPropInt(sIndicator, 2, 1);
                PRI_oChart.Update();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Looks up the indicator in PRI_oIndicators and returns silently if the name is not there.
        /// An iIndex of -1 marks a non-native indicator: it is sent by name to a helper, followed
        /// by RecalculateSeries. Any other index is cast to the control's Indicator enum and added
        /// natively under a numbered name, then the panel heights are adjusted.
        /// </summary>
        private void AddIndicator(string sIndicator)
        {
            try
            {
                int iPanel, iCount;
                IndProp oIndicator;
                Indicator iIndicator;
                if (PRI_oIndicators.ContainsKey(sIndicator))
                {
                    oIndicator = PRI_oIndicators[sIndicator];
                    iIndicator = (Indicator)oIndicator.iIndex;
                }
                else
                {
                    return;
                }

                // determine panel to draw it in - if overlay, use price band
                if (oIndicator.bOverlay)
                {
                    iPanel = PRI_oChart.GetPanelBySeriesName(CLOSE);
                }
                else
                {
                    // This runs before the native/non-native split, so every non-overlay indicator
                    // starts with a newly added panel, whichever branch handles it below.
                    iPanel = PRI_oChart.AddChartPanel();
                }
                if (oIndicator.iIndex == -1)
                {
                    // not native - relative size of panel, different type
                    switch (sIndicator)
                    {
                        case CI_DONCHI:
                            AddCI_Donchi();
                            break;
                        case CI_VWAP:
                            AddCI_VWAP();
                            break;
                        case "Ask Volume":
                        case "Bid Volume":
                            AddCI_Vol(sIndicator, iPanel);
                            break;
                        case OPEN:
                        case HIGH:
                        case LOW:
                        case VOLUME:
                        case SETT:
                        case CLOSE:
                            AddOHLCIndicator(sIndicator, iPanel);
                            break;
                        // An unknown non-native name returns here, so RecalculateSeries is skipped
                        // and only the message is shown.
                        default:
                            AppMain.pMessage("Could not find the indicator");
                            return;
                    }
                    // Runs after each successful non-native add, so the new series gets values
                    // computed from the current data.
                    RecalculateSeries();
                }
                else
                {
                    // native - build list of series names with indexes
                    iCount = PRI_oChart.GetIndicatorCountByType(iIndicator) + 1;
                    // iCount is the number of existing indicators of this type plus one, so the
                    // first instance keeps the plain name and the second gets a suffix, e.g. "Name
                    // 2".
                    if (iCount > 1)
                    {
                        sIndicator = sIndicator + " " + iCount.ToString();
                    }
                    TrapMouse();                        // keep mouse-wheel from seeing this instance
                    try
                    {
                        // Any exception from adding or updating lands in the inner catch, which
                        // shows the "already added" message instead of logging the error.
                        PRI_oChart.AddIndicatorSeries(iIndicator, sIndicator, iPanel, true);
                        PRI_oChart.Update();

                        // The panel is read back after Update, because the code uses the panel the
                        // control actually placed the series in. The volume panel's top edge
                        // becomes the new panel's lower bound.
                        iPanel = PRI_oChart.GetPanelBySeriesName(sIndicator);
                        int iPanelV = PRI_oChart.GetPanelBySeriesName(VOLUME);
                        // Panel 1 gets its top edge at 80% of the chart height, and its bottom
                        // edge meets the top of the volume panel; e.g. height 500 gives Y1 400.
                        if (iPanel == 1)
                        {
                            PRI_oChart.set_PanelY1(iPanel, (int)(PRI_oChart.Height * 0.8));
                            PRI_oChart.set_PanelY2(iPanel, PRI_oChart.get_PanelY1(iPanelV));
                        }
                        else if (iPanel > 1)
                        {
                            iPanel--;                // adjust to get the section to split up
                            // The panel above the new one is halved. E.g. if it spans 100 to 300,
                            // iLen is 100, the panel above becomes 100 to 200, and the new panel
                            // runs from 200 to the top of the volume panel.
                            int iPanel1, iPanel2, iLen;
                            iPanel1 = PRI_oChart.get_PanelY1(iPanel);
                            iPanel2 = PRI_oChart.get_PanelY2(iPanel);
                            iLen = (int)((iPanel2 - iPanel1) / 2);
                            PRI_oChart.set_PanelY2(iPanel, iPanel1 + iLen);
                            iPanel++;
                            PRI_oChart.set_PanelY1(iPanel, iPanel1 + iLen);
                            PRI_oChart.set_PanelY2(iPanel, PRI_oChart.get_PanelY1(iPanelV));
                        }
                    }
                    catch
                    {
                        AppMain.pMessage("Could not add indicator - may have been added already");
                    }
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Passes this form to InterceptMouse; a failure is logged and the indicator add carries
        /// on.
        /// </summary>
        private void TrapMouse()
        {
            try
            {
                InterceptMouse.TrapMouse(this);
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Counterpart of TrapMouse, also passing this form; exceptions are logged instead of
        /// thrown.
        /// </summary>
        private void UnTrapMouse()
        {
            try
            {
                InterceptMouse.UnTrapMouse(this);
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Printing is left to the chart control; any error it raises is logged.
        /// </summary>
        private void mnuPrint_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oChart.PrintChart();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuSave_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The main frame does the saving and receives this form as the window to write.
                AppMain.PUB_oMainFrame.SaveWindowToFile(this);
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuSaveBitmap_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The filter is set on every use, so this dialog offers only .bmp files whatever
                // other use it has had.
                PRI_oFileSave.Filter = "Bitmap Files|*.bmp";
                if (PRI_oFileSave.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // A failed bitmap save shows a message to the user, whereas errors from
                        // the dialog itself go to the log.
                        PRI_oChart.SaveChartBitmap(PRI_oFileSave.FileName);
                    }
                    catch
                    {
                        AppMain.pMessage("Could not save chart as bitmap image");
                    }
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuLoad_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // Loading goes through the main frame; this handler does not touch the current
                // chart.
                AppMain.PUB_oMainFrame.RetrieveWindowFromFile();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Only the PRI_oMnuLinear sender selects linear; any other sender selects semi-log. Linear
        /// also drops a manual Y range: it resets panel 0, restores the Reset item's normal colour,
        /// unchecks Set and sets both limits to -1. Semi-log keeps the current range.
        /// </summary>
        private void RdScaleType_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                if (oSender == PRI_oMnuLinear)
                {
                    PRI_oChart.ScaleType = ScaleType.scaleLinear;
                    PRI_oChart.ResetYScale(0);
                    PRI_oMnuReset.BackColor = SystemColors.Control;
                    PRI_oMnuSet.Checked = false;
                    PRI_dMax = -1;
                    PRI_dMin = -1;
                }
                else
                {
                    PRI_oChart.ScaleType = ScaleType.scaleSemiLog;
                }
                // The stored int is read back from the chart after the assignment, and the menu is
                // then synced from that same value.
                PRI_iScaleType = (int)PRI_oChart.ScaleType;
                SetScaleTypeMenuItem(PRI_oChart.ScaleType);
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Keeps the two menu items and the radio controls in line with the scale type. Only the
        /// matching radio control is set to checked; the other one is not cleared here.
        /// </summary>
        private void SetScaleTypeMenuItem(ScaleType oType)
        {
            try
            {
                if (oType == ScaleType.scaleLinear)
                {
                    PRI_oMnuLinear.Checked = true;
                    PRI_oMnuSemiLog.Checked = false;
                    PRI_oRdLinear.Checked = true;
                }
                else
                {
                    PRI_oMnuLinear.Checked = false;
                    PRI_oMnuSemiLog.Checked = true;
                    PRI_oRdSemiLog.Checked = true;
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuScaleAlignRight_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuScaleAlignLeft.Checked = false;
                PRI_oMnuScaleAlignRight.Checked = true;
                // 2 goes with the right-hand menu item and 1 with the left. SetScaleAlignment runs
                // after the field is stored, so it sees the new value.
                PRI_oChart.Alignment = 2;
                PRI_iScaleAlign = PRI_oChart.Alignment;
                SetScaleAlignment();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuScaleAlignLeft_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuScaleAlignLeft.Checked = true;
                PRI_oMnuScaleAlignRight.Checked = false;
                PRI_oChart.Alignment = 1; // 1 = left
                PRI_iScaleAlign = PRI_oChart.Alignment;
                SetScaleAlignment();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuSeriesUpDownColors_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The menu check is flipped first and the chart takes its value from it. The field then
        /// reads the chart back, so all three agree after each click.
        /// </summary>
        private void mnuVerticalGrid_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuGridVt.Checked = !PRI_oMnuGridVt.Checked;
                PRI_oChart.XGrid = PRI_oMnuGridVt.Checked;
                PRI_bVtGrid = PRI_oChart.XGrid;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuHorizontalGrid_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuGridHz.Checked = !PRI_oMnuGridHz.Checked;
                PRI_oChart.YGrid = PRI_oMnuGridHz.Checked;
                PRI_bHzGrid = PRI_oChart.YGrid;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuRightDrawingSpace_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                string sDlgPrice;
                DialogResult res;
                // The prompt starts with the current pixel width. Cancel leaves the chart
                // unchanged.
                sDlgPrice = InputBox.ShowInputBox(this.TopMost, true, "Drawing Space", "Right drawing space pixels (1 to 300):", PRI_oChart.RightDrawingSpacePixels.ToString(), out res);
                if (res == DialogResult.OK)
                {
                    SetDrawingSpace(sDlgPrice);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Empty input becomes "0". The value is parsed as a double and truncated, and anything
        /// outside 1 to 300 falls back to 75. E.g. "120.7" gives 120 and "0" or "500" gives 75.
        /// Non-numeric text makes Parse throw, which is logged and leaves the width unchanged.
        /// </summary>
        private void SetDrawingSpace(string sValue)
        {
            try
            {
                int iValue = 0;

                if (string.IsNullOrEmpty(sValue))
                {
                    sValue = "0";
                }
                iValue = (int)double.Parse(sValue);
                if (iValue < 1 || iValue > 300)
                {
                    iValue = 75;
                }

                PRI_oChart.RightDrawingSpacePixels = iValue;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuRecordLabels_Click(object sender, EventArgs e)
        {
            // There is no try block here, and the chart flag is flipped on its own rather than
            // taken from the menu check, so the two stay in step only if they started in step.
            PRI_oMnuShowRecForX.Checked = !PRI_oMnuShowRecForX.Checked;
            PRI_oChart.ShowRecordsForXLabels = !PRI_oChart.ShowRecordsForXLabels;
        }

        private void mnuPanelSeperators_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnuPanelSep.Checked = !PRI_oMnuPanelSep.Checked;
                PRI_oChart.HorizontalSeparators = PRI_oMnuPanelSep.Checked;
                PRI_bHzSeparators = PRI_oChart.HorizontalSeparators;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuDisplayTitles_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The new check is taken from the chart's current value, not from the menu's own
                // state, so menu and chart re-sync on every click.
                PRI_oMnuDisplayTitles.Checked = !PRI_oChart.DisplayTitles;
                PRI_oChart.DisplayTitles = PRI_oMnuDisplayTitles.Checked;
                PRI_bDisplayTitles = PRI_oChart.DisplayTitles;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuLeftClickValuePanel_Click(object sender, EventArgs e)
        {
            // Unlike the grid and separator toggles, this setting is not copied into a field.
            PRI_oMnuEditLeftClickBox.Checked = !PRI_oMnuEditLeftClickBox.Checked;
            PRI_oChart.DisplayInfoText = PRI_oMnuEditLeftClickBox.Checked;
        }

        /// <summary>
        /// First step of the manual scale chain: a max prompt, then SetMaxScale, which shows the
        /// min prompt, then SetMinScale. The default is the HIGH series maximum, with an empty box
        /// when the control returns NULL_VALUE. Cancelling either prompt ends the chain with
        /// nothing changed.
        /// </summary>
        private void MnuSetYScaleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                double dHigh = PRI_oChart.GetMaxValue(HIGH);
                string sDlgMax;
                if (dHigh == NULL_VALUE)
                {
                    sDlgMax = string.Empty;
                }
                else
                {
                    sDlgMax = dHigh.ToString();
                }
                DialogResult res;
                sDlgMax = InputBox.ShowInputBox(TopMost, true, "Scale", "Max price:", sDlgMax, out res);
                if (res == DialogResult.OK)
                {
                    SetMaxScale(sDlgMax);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// A failed TryParse leaves dMax at 0, the same as empty input, and SetMinScale later
        /// treats 0 as a request to reset. The min prompt is seeded from the LOW series minimum in
        /// the same way as the max prompt.
        /// </summary>
        private void SetMaxScale(string sValue)
        {
            try
            {
                double dMax;

                // set the scaling values of the chart
                if (string.IsNullOrEmpty(sValue))
                {
                    sValue = "0";
                }
                double.TryParse(sValue, out dMax);

                double dLow = PRI_oChart.GetMinValue(LOW);
                string sDlgMin;
                if (dLow == NULL_VALUE)
                {
                    sDlgMin = string.Empty;
                }
                else
                {
                    sDlgMin = dLow.ToString();
                }
                DialogResult res;
                sDlgMin = InputBox.ShowInputBox(TopMost, true, "Scale", "Min price:", sDlgMin, out res);
                if (res == DialogResult.OK)
                {
                    SetMinScale(sDlgMin, dMax);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// If either bound is 0 (from empty input, unparsable text or a typed 0), the manual range
        /// is reset instead of applied, so a range with an edge exactly at 0 cannot be set.
        /// Otherwise panel 0 is fixed, e.g. max 120 and min 95 call SetYScale(0, 120, 95), and the
        /// Reset item turns green.
        /// </summary>
        private void SetMinScale(string sValue, double dMax)
        {
            try 
            {
                double dMin;

                // set the scaling values of the chart
                if (string.IsNullOrEmpty(sValue))
                {
                    sValue = "0";
                }
                double.TryParse(sValue, out dMin);

                if (dMax == 0 || dMin == 0)
                {
                    // reset if not set to valid min/max
                    ResetYScaleMinMax();
                }
                else
                {
                    PRI_oChart.SetYScale(0, dMax, dMin);
                    PRI_oMnuReset.BackColor = Color.GreenYellow;
                    PRI_oMnuSet.Checked = true;
                    // The limits must be stored before ResetYScaleExpand runs, because that method
                    // restores the normal Reset colour whenever either limit is -1.
                    PRI_dMax = dMax;
                    PRI_dMin = dMin;

                    // reset the expand option
                    ResetYScaleExpand();
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Min/max is cleared first, setting both limits to -1. ResetYScaleExpand then sees -1 and
        /// restores the normal Reset colour even when an expansion kept it coloured.
        /// </summary>
        private void ResetYScale()
        {
            try
            {
                ResetYScaleMinMax();
                ResetYScaleExpand();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Drops the manual range on panel 0 and marks both limits as unset with -1. The Reset item
        /// keeps its colour while PRI_iDTicks shows an active expansion, so ResetYScaleExpand is
        /// left to clear it.
        /// </summary>
        private void ResetYScaleMinMax()
        {
            try
            {
                PRI_oChart.ResetYScale(0);
                if (PRI_iDTicks == 0)               // only bottom mark if a scale has been manually set
                {
                    PRI_oMnuReset.BackColor = SystemColors.Control;
                }
                PRI_oMnuSet.Checked = false;
                PRI_dMax = -1;
                PRI_dMin = -1;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Cancels a Y-scale expansion. LOW2 and HIGH2 are removed only when PRI_iDTicks is
        /// non-zero and the series is present (GetPanelBySeriesName gives -1 when it is absent).
        /// Update is called only after HIGH2 is removed. The PRI_iDTicks checks must come before it
        /// is zeroed together with the expand control.
        /// </summary>
        private void ResetYScaleExpand()
        {
            try
            {
                if (PRI_dMax == -1 || PRI_dMin == -1)
                {
                    PRI_oMnuReset.BackColor = SystemColors.Control;
                }
                PRI_oMnuExpand.Checked = false;
                if (PRI_iDTicks != 0 && PRI_oChart.GetPanelBySeriesName(LOW2) != -1)
                {
                    PRI_oChart.RemoveSeries(LOW2);
                }
                if (PRI_iDTicks != 0 && PRI_oChart.GetPanelBySeriesName(HIGH2) != -1)
                {
                    PRI_oChart.RemoveSeries(HIGH2);
                    PRI_oChart.Update();
                }
                PRI_iDTicks = 0;
                PRI_oNmExpand.Value = 0;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void MnuResetYScaleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ResetYScale();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuCrosshairs_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The CrossHairsEnabled property is set from the inverted field, and the check
                // below reads the field again after that assignment to decide whether to hide the
                // crosshairs.
                CrossHairsEnabled = !PRI_bCrossHairsToolEnabled;
                if (!PRI_bCrossHairsToolEnabled)
                {
                    ShowCrossHairs(false);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuAddHorizontalLine_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                double result = 0;
                // The default comes from market field 13 for this token, multiplied by PRI_dF2Q;
                // e.g. "1.25" with a factor of 100 gives 125. If the field is empty or unparsable,
                // the prompt shows 0.
                string sDlgPrice = MainFrame.getMarketField(PRI_sToken, 13);
                if (!string.IsNullOrEmpty(sDlgPrice) && double.TryParse(sDlgPrice, out result))
                {
                    result *= PRI_dF2Q;
                }
                DialogResult res;
                sDlgPrice = InputBox.ShowInputBox(TopMost, true, "Horizontal Line", "Set at value:", result.ToString(), out res);
                if (res == DialogResult.OK)
                {
                    OnAddHzLine(sDlgPrice);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Draws a horizontal line as a trend line on the CLOSE panel, from record 0 to
        /// CalculateDeltaRec() at the same price. Empty input draws at 0, and non-numeric input
        /// returns silently. If there is no CLOSE panel, nothing is drawn or recorded.
        /// </summary>
        private void OnAddHzLine(string sPrice)
        {
            try
            {
                double result;

                if (string.IsNullOrEmpty(sPrice))
                {
                    sPrice = "0";
                }
                if (!double.TryParse(sPrice, out result))
                {
                    return;
                }

                int iPanel = PRI_oChart.GetPanelBySeriesName(CLOSE);
                if (iPanel != -1)
                {
                    // The name, which includes the current time text, is both the chart object
                    // name and the PRI_oTrendLines key; the indexer replaces an existing entry
                    // with the same key instead of throwing.
                    string sName = "Horizontal Line " + DateTime.Now.ToString();
                    PRI_oChart.DrawTrendLine(iPanel, result, 0, result, CalculateDeltaRec(), sName);
                    PRI_oChart.set_ObjectColor(ObjectType.objTrendLine, sName, (uint)ColorTranslator.ToOle(Color.White));
                    PRI_oTrendLines[sName] = result;
                    doUpdateChart(true);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuAddText_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // Focus goes back to the chart after the text object is added.
                PRI_oChart.AddUserDefinedText("Text");
                this.PRI_oChart.Focus();
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        // The crosshairs and price panels take the single chart fore color.
        private void mnuForeColor_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The dialog opens on the chart's current fore colour. On OK, the chart, the
                // field, the four crosshair and price panels, and the price info grid (when it
                // exists) all take the new colour.
                PUB_oColor.Color = PRI_oChart.ChartForeColor;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    PRI_oChart.ChartForeColor = PUB_oColor.Color;
                    PRI_oChartForeColor = PUB_oColor.Color;
                    PRI_oPnlCrossHz.BackColor = PRI_oChartForeColor;
                    PRI_oPnlCrossVt.BackColor = PRI_oChartForeColor;
                    PRI_oPnlPriceHz.BackColor = PRI_oChartForeColor;
                    PRI_oPnlPriceVt.BackColor = PRI_oChartForeColor;
                    if (PRI_oPriceInfo != null)
                    {
                        // transfer to pricebands.
                        PRI_oPriceInfo.GridForeColor = PRI_oChartForeColor;
                    }
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }
        private void mnuBackColor_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The dialog opens on the current chart back colour. On OK, SetBackColor spreads
                // the colour and the chart is redrawn.
                PUB_oColor.Color = PRI_oChart.ChartBackColor;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    SetBackColor(PUB_oColor.Color);
                    doUpdateChart(true);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        /// <summary>
        /// Both gradient stops get the same colour, which gives a flat background, and the price
        /// info grid and the bottom strip follow it. PRI_oPriceInfo is used without a null check;
        /// if it is null, the exception is logged and the steps after it, including the
        /// PRI_oChartBackColor update, do not run.
        /// </summary>
        private void SetBackColor(Color oColor)
        {
            try
            {
                PRI_oChart.BackGradientTop = oColor;
                PRI_oChart.BackGradientBottom = oColor;
                PRI_oChartGradientTop = oColor;
                PRI_oChartGradientBottom = oColor;
                PRI_oChart.ChartBackColor = oColor;
                PRI_oPriceInfo.GridBackColor = oColor;
                PRI_oChartX.PRI_oBottom.BackColor = oColor;
                // since there is one background color from StockChartX, the price bands are set to the same.
                PRI_oChartBackColor = oColor;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuGridColor_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // The dialog opens on the current grid colour. On OK, the panel separators are set
                // to a brighter shade of that colour (factor 1.5), since they are set separately
                // from the grid.
                PUB_oColor.Color = PRI_oChart.Gridcolor;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    PRI_oChart.Gridcolor = PUB_oColor.Color;
                    PRI_oChartGridColor = PUB_oColor.Color;
                    // separators not set by control / SetGridColor.
                    PRI_oChart.HorizontalSeparatorColor = RGBHSL.ModifyBrightness(PRI_oChart.Gridcolor, 1.5);
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void MnuUpColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The chart and PRI_oUpColor both take the chosen colour; Cancel changes neither.
                PUB_oColor.Color = PRI_oChart.UpColor;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    PRI_oChart.UpColor = PUB_oColor.Color;
                    PRI_oUpColor = PUB_oColor.Color;
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void MnuDownColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Same pattern as the up colour, applied to DownColor and PRI_oDownColor.
                PUB_oColor.Color = PRI_oChart.DownColor;
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    PRI_oChart.DownColor = PUB_oColor.Color;
                    PRI_oDownColor = PUB_oColor.Color;
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void MnuWickColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The wick colour is the CLOSE series colour, stored as an OLE colour, so it is
                // converted both ways. After it changes, the price info panel is told to refresh
                // its wick colour.
                PUB_oColor.Color = ColorTranslator.FromOle(PRI_oChart.get_SeriesColor(CLOSE));
                if (PUB_oColor.ShowDialog() == DialogResult.OK)
                {
                    PRI_oChart.set_SeriesColor(CLOSE, ColorTranslator.ToOle(PUB_oColor.Color));
                    PRI_oWickColor = PUB_oColor.Color;

                    PRI_oPriceInfo.UpdateWickColor();
                }
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuSeriesColor_Click(object sender, EventArgs e)
        {
            DialogResult oRes;
            // Any series name can be typed, with CLOSE as the default. The colour dialog is not
            // seeded with that series' current colour, and there is no try block in this handler.
            string sDlgSeries = InputBox.ShowInputBox(this.TopMost, false, "Series Color", "Series name:", CLOSE, out oRes);
            if (oRes != DialogResult.OK)
            {
                return;
            }

            if (PUB_oColor.ShowDialog() == DialogResult.OK)
            {
                PRI_oChart.set_SeriesColor(sDlgSeries, ColorTranslator.ToOle(PUB_oColor.Color));
            }
        }

        private void mnuBarColor_Click(object sender, EventArgs e)
        {
            DialogResult oRes;
            int iBar = 0;
            string sDlgBar = InputBox.ShowInputBox(this.TopMost, true, "Bar Color", "Bar number:", "10", out oRes);
            if (oRes != DialogResult.OK)
            {
                return;
            }

            if (sDlgBar == "")
            {
                sDlgBar = "0";
            }
            // Empty input becomes 0. Bar 0 or a number above RecordCount returns before the colour
            // dialog opens, and fractional input is truncated, e.g. "12.6" colours bar 12.
            iBar = (int)double.Parse(sDlgBar);
            if (iBar == 0 || iBar > PRI_oChart.RecordCount)
            {
                return;
            }

            if (PUB_oColor.ShowDialog() == DialogResult.OK)
            {
                PRI_oChart.set_BarColor(iBar, CLOSE, ColorTranslator.ToOle(PUB_oColor.Color));
            }
        }

        private void mnuWickWidth_Click(object sender, EventArgs e)
        {
            int iValue = 0;
            DialogResult oRes;
            string sDlgWidth = InputBox.ShowInputBox(this.TopMost, true, "Wick Width", "Width in pixels:", PRI_oChart.get_SeriesWeight(CLOSE).ToString(), out oRes);
            if (oRes != DialogResult.OK)
            {
                return;
            }

            if (sDlgWidth == "")
            {
                sDlgWidth = "0";
            }

            // Widths outside 1 to 5 fall back to 1 rather than being clamped; e.g. "8" gives 1 and
            // "3.9" gives 3.
            iValue = (int)double.Parse(sDlgWidth);

            if (iValue < 1 || iValue > 5)
            {
                iValue = 1;
            }

            PRI_oChart.set_SeriesWeight(CLOSE, iValue);
            doUpdateChart(false);
        }

        private void mnuThreeD_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oMnu3D.Checked = !PRI_oMnu3D.Checked;
                PRI_oChart.ThreeDStyle = PRI_oMnu3D.Checked;
                PRI_bThreeDStyle = PRI_oChart.ThreeDStyle;
            }
            catch (Exception e1)
            {
                AppMain.PUB_oCommonFuns.addToLog(e1);
            }
        }

        private void mnuBarStyle0_Click(object sender, EventArgs e)
        {
            PRI_oMnuBarStyleStd.Checked = true;
            PRI_oMnuBarStyleCandle.Checked = false;

            // The item checked as standard sets all four OHLC series to HLC bars.
            SeriesType oBar = SeriesType.seriesTypeHLC;

            PRI_oChart.set_SeriesType(OPEN, oBar);
            PRI_oChart.set_SeriesType(HIGH, oBar);
            PRI_oChart.set_SeriesType(LOW, oBar);
            PRI_oChart.set_SeriesType(CLOSE, oBar);
            doUpdateChart(false);
        }

        private void mnuBarStyle1_Click(object sender, EventArgs e)
        {
            PRI_oMnuBarStyleStd.Checked = false;
            PRI_oMnuBarStyleCandle.Checked = true;

            // The item checked as candle sets all four OHLC series to seriesTypeBar.
            SeriesType oBar = SeriesType.seriesTypeBar;

            PRI_oChart.set_SeriesType(OPEN, oBar);
            PRI_oChart.set_SeriesType(HIGH, oBar);
            PRI_oChart.set_SeriesType(LOW, oBar);
            PRI_oChart.set_SeriesType(CLOSE, oBar);
            doUpdateChart(false);
        }

        private void mnuWideCandles_Click(object sender, EventArgs e)
        {
            // Checked sets a bar width of 10 and unchecked sets 1; the chart is redrawn either
            // way.
            PRI_oMnuShowWideCandle.Checked = !PRI_oMnuShowWideCandle.Checked;
            if (PRI_oMnuShowWideCandle.Checked)
            {
                PRI_oChart.BarWidth = 10;
            }
            else
            {
                PRI_oChart.BarWidth = 1;
            }
            doUpdateChart(false);
        }

        private void mnuDarvasBoxes_Click(object sender, EventArgs e)
        {
            PRI_oMnuDarwas.Checked = !PRI_oMnuDarwas.Checked;
            PRI_oChart.DarvasBoxes = PRI_oMnuDarwas.Checked;
            // The stop percent, 1/100 = 0.01, is set on every click, whether the boxes are being
            // turned on or off.
            PRI_oChart.DarvasStopPercent = 1 / 100.0;
            doUpdateChart(false);
        }
    }
}
