/*
 * Handles the chart form's display and trading options: switching bar types and periods, toggling
 * and recolouring overlays, Fibonacci retracement levels, one-click order buttons, exit-button
 * throttling and the volume source. Most methods are menu or timer event handlers that flip a PRI_
 * field, mirror it onto a menu check, and then redraw through the chart control (PRI_oChart) or
 * the price panel (PRI_oPriceInfo). Shared state such as PRI_oChartType, PRI_iInterval,
 * PRI_oOneClick and PRI_bVolTypeCon is read and written across several of these methods. Each
 * method catches its own exceptions and logs them through AppMain.PUB_oCommonFuns.addToLog, so a
 * failure ends that handler without reaching the caller.
 */
using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm
    {
        /// <summary>
        /// Switches the chart to a bar type, and for time bars to a sub-type, then shows the
        /// matching period controls. With bSetOnly the fields and menu caption are updated without
        /// calling ChangePeriod. Otherwise ChangePeriod reloads the chart with a default look-back.
        /// A null oChartType2 keeps the current PRI_oChartType2.
        /// </summary>
        private void ChangeChartType(ChartType oType, ChartType2? oChartType2 = null, bool bSetOnly = false)
        {
            try
            {
                // The menu item whose text becomes the chart-type caption. It stays null if
                // PRI_oChartType2 matches none of the five time-bar cases, and then no caption is
                // assigned.
                ToolStripItem oItem = null;
                // Bar length handed to ChangePeriod or SetInterval. It is in seconds when bSecond
                // is true; the hourly case multiplies hours by 60, which makes the other time-bar
                // values minutes.
                int iPeriod = 1;
                bool bSecond = false;
                // Re-selecting the current type is a no-op, except for time bars, where a
                // different or missing sub-type still goes through. For example, TimeBar with
                // oChartType2 null re-applies the current sub-type instead of returning. bSetOnly
                // always goes through so that stored settings can be pushed onto the controls.
                if (!bSetOnly)
                {
                    if (oType == this.PRI_oChartType)
                    {
                        if ((oType != ChartType.TimeBar) || (oChartType2.HasValue && (oChartType2.Value == this.PRI_oChartType2)))
                        {
                            return;
                        }
                    }
                }
                // The custom look-back list is closed before the layout changes, so it does not
                // stay open over controls that are about to be hidden or replaced.
                if ((this.PRI_oCustomLB != null) && this.PRI_oCustomLB.Visible)
                {
                    this.PRI_oCustomLB.Close();
                }
                // Layout is suspended while many tool-strip items change visibility. The try and
                // the catch both resume it, so an exception cannot leave the strip suspended.
                this.PRI_oMnuChartTool.SuspendLayout();
                this.PRI_oChartType = oType;
                if (oChartType2.HasValue)
                {
                    this.PRI_oChartType2 = oChartType2.Value;
                }
                // The price panel is told the new type before the switch below, which may call
                // SetInterval or ChangePeriod on it.
                this.PRI_oPriceInfo.SetChartType(oType);
                this.CheckChartType();
                // Every branch sets the visibility of the same set of hosts. Only the host for the
                // active bar kind's size setting is shown, and PRI_oMnuDiv2 is shown whenever such
                // a host is visible.
                switch (this.PRI_oChartType)
                {
                    case ChartType.TimeBar:
                        this.PRI_oMnuPeriod.Visible = false;
                        this.PRI_oRangeHost.Visible = false;
                        this.PRI_oTickHost.Visible = false;
                        this.PRI_oVolumeHost.Visible = false;
                        switch (this.PRI_oChartType2)
                        {
                            // Daily and weekly both use 60 * 24 = 1440 and show no size host, so
                            // their period cannot be edited here.
                            case ChartType2.DailyBars:
                                oItem = this.PRI_oMnuDailyBars;
                                this.PRI_oMnuDiv2.Visible = false;
                                this.PRI_oHourHost.Visible = false;
                                this.PRI_oMinuteHost.Visible = false;
                                this.PRI_oSecondHost.Visible = false;
                                this.PRI_oWeekHost.Visible = false;
                                iPeriod = (60 * 24);
                                break;
                            case ChartType2.HourlyBars:
                                oItem = this.PRI_oMnuHourlyBars;
                                this.PRI_oMnuDiv2.Visible = true;
                                this.PRI_oHourHost.Visible = true;
                                this.PRI_oMinuteHost.Visible = false;
                                this.PRI_oSecondHost.Visible = false;
                                this.PRI_oWeekHost.Visible = false;
                                // Example: PRI_iHour of 4 gives iPeriod 240.
                                iPeriod = this.PRI_iHour * 60;
                                break;
                            case ChartType2.MinuteBars:
                                oItem = this.PRI_oMnuMinuteBars;
                                this.PRI_oMnuDiv2.Visible = true;
                                this.PRI_oHourHost.Visible = false;
                                this.PRI_oMinuteHost.Visible = true;
                                this.PRI_oSecondHost.Visible = false;
                                this.PRI_oWeekHost.Visible = false;
                                iPeriod = this.PRI_iMinute;
                                break;
                            case ChartType2.SecondBars:
                                oItem = this.PRI_oMnuSecondBars;
                                this.PRI_oMnuDiv2.Visible = true;
                                this.PRI_oHourHost.Visible = false;
                                this.PRI_oMinuteHost.Visible = false;
                                this.PRI_oSecondHost.Visible = true;
                                this.PRI_oWeekHost.Visible = false;
                                // Only the second-bar case sets bSecond. It is passed on so that
                                // PRI_iSecond is read as seconds rather than minutes.
                                bSecond = true;
                                iPeriod = this.PRI_iSecond;
                                break;
                            case ChartType2.WeeklyBars:
                                oItem = this.PRI_oMnuWeeklyBars;
                                this.PRI_oMnuDiv2.Visible = false;
                                this.PRI_oHourHost.Visible = false;
                                this.PRI_oMinuteHost.Visible = false;
                                this.PRI_oSecondHost.Visible = false;
                                this.PRI_oWeekHost.Visible = false;
                                bSecond = false;
                                iPeriod = (60 * 24);
                                break;
                        }
                        // Set-only path: the stored second flag and interval are updated directly.
                        // The price panel gets SetInterval only when the interval number itself
                        // differs from PRI_iInterval.
                        if (bSetOnly)
                        {
                            if (bSecond != this.PRI_bSecond)
                            {
                                this.PRI_bSecond = bSecond;
                            }
                            if (this.PRI_iInterval != iPeriod)
                            {
                                this.PRI_iInterval = iPeriod;
                                this.PRI_oPriceInfo.SetInterval(this.PRI_iInterval, this.PRI_bSecond);
                            }
                            if (oItem != null)
                            {
                                this.AssignText(this.PRI_oMnuChartType, oItem);
                            }
                        }
                        else
                        {
                            // Full path: ChangePeriod gets the new period and a look-back sized
                            // for it. The two trailing true arguments are passed the same way by
                            // every branch of this switch.
                            this.ChangePeriod(iPeriod, this.GetDefaultLookBack(iPeriod), bSecond, true, true);
                        }
                        break;
                    case ChartType.RangeBar:
                        this.PRI_oMnuPeriod.Visible = false;
                        this.PRI_oRangeHost.Visible = true;
                        this.PRI_oTickHost.Visible = false;
                        this.PRI_oVolumeHost.Visible = false;
                        this.PRI_oMnuDiv2.Visible = true;
                        this.PRI_oHourHost.Visible = false;
                        this.PRI_oMinuteHost.Visible = false;
                        this.PRI_oSecondHost.Visible = false;
                        this.PRI_oWeekHost.Visible = false;
                        if (bSetOnly)
                        {
                            this.AssignText(this.PRI_oMnuChartType, this.PRI_oMnuRangeBars);
                        }
                        else
                        {
                            // Range, tick and volume bars keep the current PRI_iInterval. Only the
                            // look-back comes from the bar size (PRI_iRangeTicks, PRI_iTicks or
                            // PRI_iVolume), and bSecond is still false here.
                            this.ChangePeriod(this.PRI_iInterval, this.GetDefaultLookBack(this.PRI_iRangeTicks), bSecond, true, true);
                        }
                        break;
                    case ChartType.TickBar:
                        this.PRI_oMnuPeriod.Visible = false;
                        this.PRI_oRangeHost.Visible = false;
                        this.PRI_oTickHost.Visible = true;
                        this.PRI_oVolumeHost.Visible = false;
                        this.PRI_oMnuDiv2.Visible = true;
                        this.PRI_oHourHost.Visible = false;
                        this.PRI_oMinuteHost.Visible = false;
                        this.PRI_oSecondHost.Visible = false;
                        this.PRI_oWeekHost.Visible = false;
                        if (bSetOnly)
                        {
                            this.AssignText(this.PRI_oMnuChartType, this.PRI_oMnuTickBars);
                        }
                        else
                        {
                            this.ChangePeriod(this.PRI_iInterval, this.GetDefaultLookBack(this.PRI_iTicks), bSecond, true, true);
                        }
                        break;
                    case ChartType.VolumeBar:
                        this.PRI_oMnuPeriod.Visible = false;
                        this.PRI_oRangeHost.Visible = false;
                        this.PRI_oTickHost.Visible = false;
                        this.PRI_oVolumeHost.Visible = true;
                        this.PRI_oMnuDiv2.Visible = true;
                        this.PRI_oHourHost.Visible = false;
                        this.PRI_oMinuteHost.Visible = false;
                        this.PRI_oSecondHost.Visible = false;
                        this.PRI_oWeekHost.Visible = false;
                        if (bSetOnly)
                        {
                            this.AssignText(this.PRI_oMnuChartType, this.PRI_oMnuVolumeBars);
                        }
                        else
                        {
                            this.ChangePeriod(this.PRI_iInterval, this.GetDefaultLookBack(this.PRI_iVolume), bSecond, true, true);
                        }
                        break;
                }
                this.PRI_oMnuChartTool.ResumeLayout();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                this.PRI_oMnuChartTool.ResumeLayout();
            }
        }

        /// <summary>
        /// Sets the drop-down button caption from Phoenix.GetKeyText for the chosen item, then
        /// passes the button to Phoenix.LocalizeToolStripItem. The caption is set first so that the
        /// localize call sees the new text.
        /// </summary>
        private void AssignText(ToolStripDropDownButton oTbn, ToolStripItem oItem)
        {
            try
            {
                oTbn.Text = Phoenix.GetKeyText(oItem);
                Phoenix.LocalizeToolStripItem(oTbn, false, true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs when the display options drop-down opens. PRI_oMnuDiv14 is hidden after
        /// SetStyleOptions, so it ends up hidden whatever that call set it to.
        /// </summary>
        private void DpOptionsOpened(object oSender, EventArgs oArgs)
        {
            try
            {
                this.SetStyleOptions();
                this.PRI_oMnuDiv14.Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Trend-line timer handler. It disables its own timer first, so it fires once per enabling
        /// and UpdateTrendLines runs once even if that call is slow.
        /// </summary>
        private void TmTrendTick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oTmTrend.Enabled = false;
                this.UpdateTrendLines();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows the form with PRI_bDebugMode set. The volume source is forced to exchange volume
        /// by setting the menu checks and PRI_bVolTypeCon directly; unlike SetVolType, this does
        /// not call PRI_oPriceInfo.EnDisConVolume.
        /// </summary>
        public void ShowInDebugMode(bool bCloned = false)
        {
            try
            {
                this.PRI_bDebugMode = true; // set before show or clone
                this.PRI_oMnuVolCon.Checked = false;
                this.PRI_oMnuVolExch.Checked = true;
                this.PRI_bVolTypeCon = false;
                // SetAsCloned runs before Show, so the cloned state is in place when the form
                // first appears.
                if (bCloned)
                {
                    this.SetAsCloned();
                }
                base.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Marks the form as a clone and shows it. The order matches ShowInDebugMode: SetAsCloned
        /// first, then Show.
        /// </summary>
        public void ShowAsCloned()
        {
            try
            {
                this.SetAsCloned();
                base.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Stops the PRI_oTmRevPos timer. The empty catch discards any exception without logging
        /// it, unlike the other methods here.
        /// </summary>
        private void ResetRevPos()
        {
            try
            {
                this.PRI_oTmRevPos.Enabled = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// One-shot handler: it stops its own timer through ResetRevPos.
        /// </summary>
        private void TmRevPosTick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.ResetRevPos();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the retracement level list for a chart line study from its parameters 1 to 7. A
        /// negative first parameter means no stored levels, and the seven defaults are used.
        /// Otherwise each parameter p is stored as the key 100 - p * 100. Reading stops at the
        /// first negative parameter. SortedList keeps the keys ascending; the string values are
        /// always null.
        /// </summary>
        private System.Collections.Generic.SortedList<double, string> GetRetracement(string sKey)
        {
            try
            {
                System.Collections.Generic.SortedList<double, string> oList = new System.Collections.Generic.SortedList<double, string>();
                double dVal;
                if (this.PRI_oChart.get_LineStudyParam(sKey, 1) < 0)
                {
                    // The defaults are sorted on insertion, so the list reads 0, 5.6, 9, 14.6,
                    // 23.6, 38.2, 61.8 whatever order they are added in.
                    oList.Add(38.2, null);
                    oList.Add(61.8, null);
                    oList.Add(23.6, null);
                    oList.Add(14.6, null);
                    oList.Add(9, null);
                    oList.Add(5.6, null);
                    oList.Add(0, null);
                }
                else
                {
                    for (short i = 0; i < 7; i++)
                    {
                        if ((dVal = this.PRI_oChart.get_LineStudyParam(sKey, (short)(i + 1))) < 0)
                        {
                            break;
                        }
                        // The indexer is used instead of Add, so two parameters that give the same
                        // key overwrite each other rather than throwing. Example: p = 0.618 gives
                        // key 100 - 61.8 = 38.2, and p = 1 gives key 0.
                        oList[100 - (dVal * 100)] = null;
                    }
                }
                return oList;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // On failure an empty list is returned, never null, so the Retracement dialog
                // always gets a list.
                return new System.Collections.Generic.SortedList<double, string>();
            }
        }

        /// <summary>
        /// OK handler of the Retracement dialog opened on a chart object. It writes the chosen
        /// levels back into parameters 1 to 7, using the inverse of GetRetracement, then caches the
        /// list in PRI_oRetraceList under the object key.
        /// </summary>
        private void oRet_OnOKClick(string sKey, System.Collections.Generic.SortedList<double, string> oList)
        {
            try
            {
                double dVal = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (i < oList.Count)
                    {
                        // Keys are ascending, so the parameters come out descending. Example: keys
                        // {0, 38.2} give 1.0 for parameter 1 and 0.618 for parameter 2.
                        dVal = (100 - oList.Keys[i]) / 100;
                        this.PRI_oChart.set_LineStudyParam(sKey, (short)(i + 1), dVal);
                    }
                    else
                    {
                        // Slots past the end of the list get the last value computed, or 0 if the
                        // list is empty. In the example above, parameters 3 to 7 also receive
                        // 0.618.
                        this.PRI_oChart.set_LineStudyParam(sKey, (short)(i + 1), dVal);
                    }
                }
                this.PRI_oRetraceList[sKey] = oList;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same parameter write-back as oRet_OnOKClick, including the repeat of the last value into
        /// unused slots, but without caching the list in PRI_oRetraceList.
        /// </summary>
        private void oRet_OnOKClickNoSet(string sKey, System.Collections.Generic.SortedList<double, string> oList)
        {
            try
            {
                double dVal = 0;
                for (int i = 0; i < 7; i++)
                {
                    if (i < oList.Count)
                    {
                        dVal = (100 - oList.Keys[i]) / 100;
                        this.PRI_oChart.set_LineStudyParam(sKey, (short)(i + 1), dVal);
                    }
                    else
                    {
                        this.PRI_oChart.set_LineStudyParam(sKey, (short)(i + 1), dVal);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the editor for the selected chart object. Objects whose key starts with "Fibonacci
        /// Retracements" get the Retracement dialog with their current levels. Other selected
        /// series get the chart's own indicator dialog, except for the exclusions below.
        /// </summary>
        private void MnuModifySeriesClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_sSelectedObject == null)
                {
                    return;
                }
                if (this.PRI_sSelectedObject.StartsWith("Fibonacci Retracements"))
                {
                    Retracement oRet = new Retracement(this.PRI_sSelectedObject, this.GetRetracement(this.PRI_sSelectedObject));
                    // oRet_OnOKClick runs only if the dialog raises OnOKClick. It then writes the
                    // levels into the chart and into PRI_oRetraceList.
                    oRet.OnOKClick += new Action<string, System.Collections.Generic.SortedList<double, string>>(this.oRet_OnOKClick);
                    oRet.ShowDialog();
                }
                else
                {
                    if (!this.PRI_bSeriesSelected)
                    {
                        return;
                    }
                    string sKey = this.PRI_sSelectedObject;
                    // The VOLUME series can be edited only once PRI_bSpecialLoaded is set.
                    if (!this.PRI_bSpecialLoaded)
                    {
                        if (sKey == VOLUME)
                        {
                            return;
                        }
                    }
                    // The CI_DONCHI_HI and CI_DONCHI_LO prefixes are tested before CI_DONCHI. A
                    // key matching either of them returns without a dialog even if it also starts
                    // with CI_DONCHI.
                    if (sKey.StartsWith(CI_DONCHI_HI) || sKey.StartsWith(CI_DONCHI_LO))
                    {
                        return;
                    }
                    if (sKey.StartsWith(CI_DONCHI))
                    {
                        // For keys starting with CI_DONCHI, ResetProcessedTillIndex is called
                        // before the dialog opens.
                        this.ResetProcessedTillIndex();
                    }
                    this.PRI_oChart.ShowIndicatorDialog(sKey);
                    // Update makes the chart redraw once the dialog closes.
                    this.PRI_oChart.Update();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuHideVolumeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.ToggleVolumeSeries();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Flips the volume panel according to PRI_bHideVolumeChart and sets the menu check to
        /// match. When the flag is false the panel is disabled and Hide is checked; when it is true
        /// the panel is enabled and Hide is unchecked.
        /// </summary>
        public void ToggleVolumeSeries()
        {
            try
            {
                if (this.PRI_bHideVolumeChart == false)
                {
                    this.EnDisVolumePanel(false);
                    this.PRI_oMnuHideVolume.Checked = true;
                }
                else
                {
                    this.EnDisVolumePanel(true);
                    this.PRI_oMnuHideVolume.Checked = false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Turns the one-click crosshair tool on or off. Enabling does anything only while
        /// PRI_bTrade is set; it always clears the stuck flag, then enables the tool only when it
        /// is off, the user is not drawing, and the chart's SelectedKey is the empty string.
        /// Disabling also turns off and hides the crosshairs, but only if the tool was on.
        /// </summary>
        private void EnDis1ClickCrossHairs(bool bEnable)
        {
            try
            {
                if (bEnable)
                {
                    if (this.PRI_bTrade)
                    {
                        this.PRI_bCrossHairsToolStuck = false;
                        if ((!this.PRI_bCrossHairsToolEnabled) && (!this.PRI_bUserDrawing) && (this.PRI_oChart.SelectedKey == ""))
                        {
                            this.PRI_bCrossHairsToolEnabled = true;
                        }
                    }
                }
                else
                {
                    if (this.PRI_bCrossHairsToolEnabled)
                    {
                        this.PRI_bCrossHairsToolEnabled = false;
                        this.PRI_bCrossHairs = false;
                        this.ShowCrossHairs(this.PRI_bCrossHairs);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Maps a one-click order mode to its button. OneClick.None and any value not listed return
        /// null, which callers treat as no active button.
        /// </summary>
        private CustomButton GetOneClickButton(OneClick oClick)
        {
            try
            {
                switch (oClick)
                {
                    case OneClick.BuyLimit:
                        return this.PRI_oBn1BuyLimit;
                    case OneClick.SellLimit:
                        return this.PRI_oBn1SellLimit;
                    case OneClick.BuyStop:
                        return this.PRI_oBn1BuyStop;
                    case OneClick.SellStop:
                        return this.PRI_oBn1SellStop;
                    case OneClick.BuyIfT:
                        return this.PRI_oBn1BuyIfT;
                    case OneClick.SellIfT:
                        return this.PRI_oBn1SellIIfT;
                    default:
                        break;
                }
                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Cancels any active one-click mode: stops the button animation and disables the one-click
        /// crosshairs. Returns true only if a mode was active, so callers can tell whether
        /// something was cancelled.
        /// </summary>
        private bool DisableOneClick()
        {
            try
            {
                if (this.PRI_oOneClick != OneClick.None)
                {
                    this.PRI_oOneClick = OneClick.None;
                    this.EnDisButtonAnimation(null, false);
                    this.EnDis1ClickCrossHairs(false);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Click handler shared by the one-click order buttons, which toggles one-click mode. It
        /// first requires a selected account and a non-zero order size, and opens the matching
        /// control if either is missing.
        /// </summary>
        private void Bn1ClickClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_sAccKey == null)
                {
                    AppMain.pMessage("Select an account");
                    this.SelectAccount();
                    return;
                }
                if (this.PRI_oNuQty.Value == 0)
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    this.ToggleQty();
                    return;
                }
                OneClick oClick = OneClick.None;
                // A button already in one-click mode has its text restored to its Operation and
                // the mode cleared. If that same button was clicked, its animation and crosshairs
                // are turned off and the handler returns, so a second click cancels.
                CustomButton bn = this.GetOneClickButton(this.PRI_oOneClick);
                if (bn != null)
                {
                    bn.Text = bn.Operation;
                    this.PRI_oOneClick = OneClick.None;
                    if (oSender == bn)
                    {
                        this.EnDisButtonAnimation(bn, false);
                        this.EnDis1ClickCrossHairs(false);
                        return;
                    }
                }
                bn = oSender as CustomButton;
                // The mode comes from the button's Tag, which must hold a boxed OneClick. A null
                // Tag does nothing, and any other type throws and is logged.
                if (bn.Tag == null)
                {
                    return;
                }
                oClick = (OneClick)bn.Tag;
                // After the reset above, this branch runs whenever the earlier mode had a mapped
                // button. Clicking a different button therefore switches straight to its mode. The
                // else branch runs only when the earlier mode mapped to no button.
                if (this.PRI_oOneClick == OneClick.None)
                {
                    this.PRI_oOneClick = oClick;
                    this.EnDisButtonAnimation(bn, true);
                    this.EnDis1ClickCrossHairs(true);
                }
                else
                {
                    this.PRI_oOneClick = OneClick.None;
                    this.EnDisButtonAnimation(bn, false);
                    this.EnDis1ClickCrossHairs(false);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Rebuilds the order and fill markers on the chart. Each kind is cleared and repopulated
        /// only while it is not hidden; a hidden kind is left untouched.
        /// </summary>
        private void RefreshOrdersAndFills()
        {
            try
            {
                if (!this.PRI_bHideOrders)
                {
                    this.ClearOrders();
                    this.FilterAndPopulateOrders();
                }
                if (!this.PRI_bHideFills)
                {
                    for (int i = 0; i < this.PRI_oFills.Count; i++)
                    {
                        doRemoveFill(this.PRI_oFills.Keys[i], this.PRI_oChart);
                    }
                    this.FilterAndPopulateFills();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Removes every order's chart objects through doRemoveOrder, then removes the chart object
        /// of each OCO link that has a key. PRI_oOCOLinks is emptied afterwards so that it does not
        /// refer to removed objects; PRI_oOrders is not cleared here.
        /// </summary>
        private void ClearOrders()
        {
            try
            {
                LO oLO;
                for (int i = 0; i < this.PRI_oOrders.Count; i++)
                {
                    this.doRemoveOrder(this.PRI_oOrders.Keys[i], this.PRI_oOrders.Values[i], this.PRI_oChart, true, true);
                }
                for (int i = 0; i < this.PRI_oOCOLinks.Count; i++)
                {
                    oLO = this.PRI_oOCOLinks.Values[i];
                    if (oLO.sKey != null)
                    {
                        this.PRI_oChart.RemoveObject((STOCKCHARTXLib.ObjectType)604, oLO.sKey);
                    }
                }
                this.PRI_oOCOLinks.Clear();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Fill-only version of RefreshOrdersAndFills: it removes each fill from the chart by key
        /// and repopulates, only while fills are shown.
        /// </summary>
        private void RefreshFills() // optimized for only fills not orders
        {
            try
            {
                if (!this.PRI_bHideFills)
                {
                    for (int i = 0; i < this.PRI_oFills.Count; i++)
                    {
                        doRemoveFill(this.PRI_oFills.Keys[i], this.PRI_oChart);
                    }
                    this.FilterAndPopulateFills();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /// <summary>
        /// Order-only version of RefreshOrdersAndFills: it clears and repopulates orders only while
        /// they are shown.
        /// </summary>
        private void RefreshOrders()// optimized for only orders not fills
        {
            try
            {
                if (!this.PRI_bHideOrders)
                {
                    this.ClearOrders();
                    this.FilterAndPopulateOrders();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles fill display. The menu check is the inverse of PRI_bHideFills. Hiding removes
        /// every fill's chart object; showing repopulates from FilterAndPopulateFills.
        /// </summary>
        private void MnuShowFillsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_bHideFills = !this.PRI_bHideFills;
                this.PRI_oMnuShowFills.Checked = !(this.PRI_bHideFills);
                if (this.PRI_bHideFills)
                {
                    for (int i = 0; i < this.PRI_oFills.Count; i++)
                    {
                        doRemoveFill(this.PRI_oFills.Keys[i], this.PRI_oChart);
                    }
                }
                else
                {
                    this.FilterAndPopulateFills();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles order display the same way as fills. Hiding goes through ClearOrders, so the OCO
        /// link objects are removed too.
        /// </summary>
        private void MnuShowOrdersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_bHideOrders = !this.PRI_bHideOrders;
                this.PRI_oMnuShowOrders.Checked = !(this.PRI_bHideOrders);
                if (this.PRI_bHideOrders)
                {
                    this.ClearOrders();
                }
                else
                {
                    this.FilterAndPopulateOrders();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles the ask trend line. The menu check is flipped first and then read back, so the
        /// check and the line stay in step.
        /// </summary>
        private void MnuShowAskClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oMnuShowAsk.Checked = !this.PRI_oMnuShowAsk.Checked;
                this.EnDisAskTrendLine(this.PRI_oMnuShowAsk.Checked, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same toggle pattern as the ask line, for the bid trend line.
        /// </summary>
        private void MnuShowBidClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oMnuShowBid.Checked = !this.PRI_oMnuShowBid.Checked;
                this.EnDisBidTrendLine(this.PRI_oMnuShowBid.Checked, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Colour handlers like this one preload the shared PUB_oColor dialog with the current
        /// colour, store the new colour only on OK, and recolour the named chart object.
        /// ColorTranslator.ToOle gives the OLE colour value, cast to uint for set_ObjectColor.
        /// </summary>
        private void MnuBestAskColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oAskColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oAskColor = PUB_oColor.Color;
                    this.PRI_oChart.set_ObjectColor((STOCKCHARTXLib.ObjectType)604, ASK_TREND, (uint)System.Drawing.ColorTranslator.ToOle(this.PRI_oAskColor));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuBestBidColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oBidColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oBidColor = PUB_oColor.Color;
                    this.PRI_oChart.set_ObjectColor((STOCKCHARTXLib.ObjectType)604, BID_TREND, (uint)System.Drawing.ColorTranslator.ToOle(this.PRI_oBidColor));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuTrdColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oTrdColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oTrdColor = PUB_oColor.Color;
                    this.PRI_oChart.set_ObjectColor((STOCKCHARTXLib.ObjectType)604, TRD_TREND, (uint)System.Drawing.ColorTranslator.ToOle(this.PRI_oTrdColor));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuAOFPColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oAOFPColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oAOFPColor = PUB_oColor.Color;
                    // The stored colour is always updated, but the chart object is recoloured here
                    // only when PRI_bUpdateAOFPHide is false.
                    if (!this.PRI_bUpdateAOFPHide) // Done at FT_UPPF
                    {
                        this.PRI_oChart.set_ObjectColor((STOCKCHARTXLib.ObjectType)604, AOFP_TREND, (uint)System.Drawing.ColorTranslator.ToOle(this.PRI_oAOFPColor));
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuTradeTickerColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oTickerColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oTickerColor = PUB_oColor.Color;
                    // The trade ticker is a series, not an object, so set_SeriesColor takes the
                    // int OLE value without the uint cast.
                    this.PRI_oChart.set_SeriesColor(TRADE, System.Drawing.ColorTranslator.ToOle(this.PRI_oTickerColor));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Buy and sell colours are not pushed to a single chart object. All orders and fills are
        /// rebuilt through RefreshOrdersAndFills instead, and only the kinds currently shown are
        /// redrawn.
        /// </summary>
        private void MnuBuyOrderColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oBuyColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oBuyColor = PUB_oColor.Color;
                    this.RefreshOrdersAndFills();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuSellOrderColorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColor.Color = this.PRI_oSellColor;
                if (PUB_oColor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.PRI_oSellColor = PUB_oColor.Color;
                    this.RefreshOrdersAndFills();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same toggle pattern as the ask line, for the trade trend line.
        /// </summary>
        private void MnuShowTrdClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oMnuShowTrd.Checked = !this.PRI_oMnuShowTrd.Checked;
                this.EnDisTrdTrendLine(this.PRI_oMnuShowTrd.Checked, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same toggle pattern as the ask line, for the AOFP trend line.
        /// </summary>
        private void MnuShowAOFPClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oMnuShowAOFP.Checked = !this.PRI_oMnuShowAOFP.Checked;
                this.EnDisAOFPTrendLine(this.PRI_oMnuShowAOFP.Checked, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Edits the default retracement levels kept in PRI_oRetracement. The dialog gets a null
        /// key, and its OK handler only stores the list without touching any chart object.
        /// </summary>
        private void MnuSetRetracementClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Retracement oRet = new Retracement(null, this.PRI_oRetracement);
                oRet.OnOKClick += new Action<string, System.Collections.Generic.SortedList<double, string>>(this.oRet_OnOKClickDefault);
                oRet.ShowDialog();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oRet_OnOKClickDefault(string sKey, System.Collections.Generic.SortedList<double, string> oList)
        {
            try
            {
                this.PRI_oRetracement = oList;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles whether fill prices are hidden and redraws only the fills. oSender must be a
        /// ToolStripMenuItem; any other sender gives a null reference, which is caught and logged.
        /// </summary>
        private void MnuHideFillPriceClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_bHideFillPrices = !this.PRI_bHideFillPrices;
                (oSender as System.Windows.Forms.ToolStripMenuItem).Checked = this.PRI_bHideFillPrices;
                this.RefreshFills();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same pattern as the fill-price toggle, but redraws only the orders.
        /// </summary>
        private void MnuHideOrderPriceClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_bHideOrderPrices = !this.PRI_bHideOrderPrices;
                (oSender as System.Windows.Forms.ToolStripMenuItem).Checked = this.PRI_bHideOrderPrices;
                this.RefreshOrders();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The chart property is the only stored state for up/down volume colours, and the menu
        /// check is read back from it after the flip.
        /// </summary>
        private void MnuVolUpDownClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oChart.UseVolumeUpDownColors = !this.PRI_oChart.UseVolumeUpDownColors;
                this.PRI_oMnuVolUpDownCol.Checked = this.PRI_oChart.UseVolumeUpDownColors;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void EnDisExitPosButton(bool bEnabled)
        {
            try
            {
                this.PRI_oBnPullExit.Enabled = bEnabled;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Throttles the exit-position button. Disabling starts PRI_oTmExitPos and greys the button
        /// only if the timer is not already running, so repeated calls do not restart the wait.
        /// Enabling stops the timer and restores the button at once.
        /// </summary>
        private void EnDisExitPos(bool bEnable)
        {
            try
            {
                if (!bEnable)
                {
                    if (!this.PRI_oTmExitPos.Enabled)
                    {
                        this.PRI_oTmExitPos.Enabled = true;
                        this.EnDisExitPosButton(false);
                    }
                }
                else
                {
                    this.PRI_oTmExitPos.Enabled = false;
                    this.EnDisExitPosButton(true);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// When the exit timer fires, it stops itself and re-enables the button. The button is
        /// therefore disabled for one timer interval after EnDisExitPos(false).
        /// </summary>
        private void TmExitPosTick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oTmExitPos.Enabled = false;
                this.EnDisExitPosButton(true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens an ActualOrders window for the current account and real symbol and calls its
        /// TryLink. It returns false when the symbol is empty or not in PUB_oMarketStore, or when
        /// no account is selected in the combo box; the account step also opens account selection.
        /// The window is shown before its TryLink is called.
        /// </summary>
        private bool TryLink()
        {
            try
            {
                if (MainFrame.IsEmpty(this.PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(this.PRI_sRealToken))
                {
                    AppMain.pMessage("Enter a valid Symbol");
                    return false;
                }
                if (this.PRI_oCbAccounts.SelectedItem == null)
                {
                    AppMain.pMessage("Select an Account");
                    this.SelectAccount();
                    return false;
                }
                ActualOrders oOrders = new ActualOrders(this.PRI_sAccKey, this.PRI_sRealToken, false);
                oOrders.Height = MAX_FILLS;
                oOrders.Show();
                oOrders.TryLink();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void BnLinkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.TryLink();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuSepVolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.SetSeparators();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs the base separator logic, flips the separate-volume menu check, then recomputes the
        /// volume cells of the grid row for the current token.
        /// </summary>
        protected override void SetSeparators()
        {
            try
            {
                base.SetSeparators();
                // The check is flipped on every call rather than set to a value, so each call
                // toggles it.
                this.PRI_oMnuShowSepVol.Checked = !this.PRI_oMnuShowSepVol.Checked;
                // Without a token, a row or a market record for the token there is nothing to
                // refresh, and only the base work and the check flip take effect.
                if (this.PRI_sToken == null || this.PRI_oRow == null)
                {
                    return;
                }
                MarketRecord oSP;
                if(!AppMain.PUB_oMarketStore.Contains(this.PRI_sToken, out oSP))
                {
                    return;
                }
                CustomValueCell oCell;
                string sTemp;
                int iTag;
                // Columns before index 3 are skipped. Every later column's Tag must unbox to int,
                // and a Tag of -1 is skipped. Only columns for which IsVolumeField is true get
                // their cell value recomputed from the raw field.
                for (int i = 3; i < this.PRI_oGdU.Columns.Count; i++)
                {
                    iTag = (int)this.PRI_oGdU.Columns[i].Tag;
                    oCell = (CustomValueCell)this.PRI_oRow.Cells[i];
                    if (iTag != -1 && IsVolumeField(iTag))
                    {
                        sTemp = oSP.Get(iTag);
                        oCell.Value = this.GetColumnDataU(this.PRI_sToken, oSP, sTemp, iTag);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows or hides the volume-type menu items. When they are shown, PRI_bVolTypeCon follows
        /// the current con check and is sent to the price panel. When they are hidden, exchange
        /// volume is forced and EnDisConVolume gets null instead of a bool.
        /// </summary>
        private void SetVolTypeAvailability(bool bAvailable)
        {
            try
            {
                this.PRI_oMnuVolType.Visible = bAvailable;
                this.PRI_oMnuVolCon.Visible = bAvailable;
                this.PRI_oMnuVolExch.Visible = bAvailable;
                if (bAvailable)
                {
                    if(this.PRI_oMnuVolCon.Checked)
                    {
                        this.PRI_bVolTypeCon = true;
                    }
                    else
                    {
                        this.PRI_bVolTypeCon = false;
                    }
                    this.PRI_oPriceInfo.EnDisConVolume(this.PRI_bVolTypeCon);                    
                }
                else
                {
                    this.PRI_bVolTypeCon = false;
                    this.PRI_oPriceInfo.EnDisConVolume(null);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Rewrites every VOLUME value on the chart from PRI_oData, choosing ConVolume or Volume by
        /// PRI_bVolTypeCon. Chart records are 1-based, so data index i goes to record i + 1. The
        /// price panel is then refreshed for the first, current and last bars.
        /// </summary>
        private void UpdateVolume()
        {
            try
            {
                BarData oBD;
                for (int i = 0; i < this.PRI_oData.Count; i++)
                {
                    oBD = this.PRI_oData[i];
                    if (this.PRI_bVolTypeCon)
                    {
                        this.PRI_oChart.EditValueByRecord(VOLUME, (i + 1), oBD.ConVolume);
                    }
                    else
                    {
                        this.PRI_oChart.EditValueByRecord(VOLUME, (i + 1), oBD.Volume);
                    }
                }
                this.PRI_oChart.Update();
                this.PRI_oPriceInfo.PopulateValues(1, this.PRI_oPriceInfo.FIRST);
                this.PRI_oPriceInfo.PopulateValues(this.PRI_iCurrBar, this.PRI_oPriceInfo.CURR);
                // When PRI_bPropAdded is set, the last record is shown as RLT and the one before
                // it as LAST. Example: with 100 records, LAST uses record 99 and RLT uses 100;
                // without it, LAST uses 100.
                if (this.PRI_bPropAdded)
                {
                    this.PRI_oPriceInfo.PopulateValues(this.PRI_oChart.RecordCount - 1, this.PRI_oPriceInfo.LAST);
                    this.PRI_oPriceInfo.PopulateValues(this.PRI_oChart.RecordCount, this.PRI_oPriceInfo.RLT);
                }
                else
                {
                    this.PRI_oPriceInfo.PopulateValues(this.PRI_oChart.RecordCount, this.PRI_oPriceInfo.LAST);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sets the volume source and keeps exactly one of the two menu items checked. The price
        /// panel is updated at once, while the chart values are rewritten only when bRefresh is
        /// true, through UpdateVolume.
        /// </summary>
        private void SetVolType(bool bVolTypeCon ,bool bRefresh = false)
        {
            try
            {
                this.PRI_bVolTypeCon = bVolTypeCon;
                this.PRI_oMnuVolExch.Checked = !this.PRI_bVolTypeCon;
                this.PRI_oMnuVolCon.Checked = this.PRI_bVolTypeCon;
                this.PRI_oPriceInfo.EnDisConVolume(this.PRI_bVolTypeCon);
                if(bRefresh)
                {
                    this.UpdateVolume();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
