/*
 * Turns live market messages into chart bars. Completed bars come from data-range messages and
 * end-of-time ticks, and individual trades grow the bar held in PRI_oPropBar at the chart's right
 * edge. Each completed bar is first recorded in PRI_oDataCpy. It is then appended or edited on the
 * chart, or, while IsInEditMode holds, queued in PRI_oBarCache until
 * doUpdateChartAfterEditComplete flushes it through ProcessBarCache. Before PRI_bChartLoaded is
 * set, completed bars go only to PRI_oCache. The handlers share the flags PRI_bPropStart,
 * PRI_bPropAdded, PRI_bNewPropBar, PRI_bEditPropBar and PRI_bFakePropBar to decide whether the
 * next trade opens a new PRI_oPropBar or extends the current one. Queued order and fill updates
 * are retried in two stages.
 */
using com.prideren.omne.om;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, 
        com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb 
    {
        #region Timestamps

        /// <summary>
        /// Handles one completed bar built from a data-range message by ProcessRRRData. It records
        /// the bar, then decides whether to append it, edit the last chart record, or defer it.
        /// Every exception is logged and swallowed, so a bad message never propagates to the
        /// message callback.
        /// </summary>
        private void HandleDataRange(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                // With time filtering off, any message carrying field 19209 is ignored outright
                // before any bar is built.
                if (!PRI_bFilterTime)
                    if (oMnm.OMgetFieldCount(19209) > 0)
                        return;

                BarData oBar;
                // Until the chart has loaded, bars only accumulate in PRI_oCache and the marker is
                // kept, so nothing touches PRI_oChart yet.
                if (!PRI_bChartLoaded)
                {
                    oBar = ProcessRRRData(oMnm, false);
                    if (oBar != null)
                    {
                        PRI_sLastBarMarker = oBar.sTimebarMarker;
                        UpdateList(ref PRI_oCache, ref oBar, true);
                    }
                    return;
                }

                // PRI_sLastBarMarker is updated before the chart checks, so it follows every
                // parsed bar, including ones that CanAddToChart later rejects.
                oBar = ProcessRRRData(oMnm, false);
                if (oBar != null)
                {
                    PRI_sLastBarMarker = oBar.sTimebarMarker;
                    bool? flag;
                    // PRI_oDataCpy is updated before the display list. A null result from
                    // UpdateList stops all further processing of this bar, including the chart and
                    // price-info updates.
                    flag = UpdateList(ref PRI_oDataCpy, ref oBar, true);
                    if (flag == null)
                        return;

                    // Bars rejected by the time filter or the hide-empties rule stay in
                    // PRI_oDataCpy but never reach PRI_oData or the chart.
                    if (CanAddToChart(oBar))
                    {
                        // A completed bar closes the current PRI_oPropBar. Setting PRI_bPropStart
                        // makes the next trade in HandleTrade start a fresh bar, and clearing the
                        // other three flags drops any deferred edit, fake or new-bar state.
                        PRI_bPropStart = true;
                        PRI_bEditPropBar = false;
                        PRI_bFakePropBar = false;
                        PRI_bNewPropBar = false;

                        // While drawing, a dialog, a resize or timer mode is active, the bar is
                        // parked in PRI_oBarCache. ProcessBarCache later adds it to PRI_oData and
                        // the chart.
                        if (IsInEditMode())
                        {
                            UpdateList(ref PRI_oBarCache, ref oBar, true);
                            return;
                        }

                        // Captured before the chart changes: the user counts as following the
                        // latest bar only if PRI_iCurrBar equals RecordCount right now. Adding a
                        // record afterwards would make this test false.
                        bool bAutoScroll = (PRI_iCurrBar == PRI_oChart.RecordCount);
                        // When PRI_bPropAdded is set, the last chart record is a PRI_oPropBar that
                        // HandleTrade put there. This bar takes its place, with EditChart's second
                        // argument chosen by UpdateList's answer.
                        if (PRI_bPropAdded)
                        {
                            // The extra true argument tells UpdateList that a trade-built bar sits
                            // at the end of PRI_oData. A true result edits with argument 1, false
                            // edits with 0, and null leaves PRI_bPropAdded set and stops.
                            flag = UpdateList(ref PRI_oData, ref oBar, true, true);
                            if (flag == true)
                                EditChart(oBar, 1, true);
                            else if (flag == false)
                                EditChart(oBar, 0, true);
                            else
                                return;
                            // Cleared only after a successful edit, so the next completed bar is
                            // appended instead of replacing a record.
                            PRI_bPropAdded = false;
                        }
                        else
                        {
                            flag = UpdateList(ref PRI_oData, ref oBar, true);
                            if (flag == true)
                                EditChart(oBar, 0, true);
                            else if (flag == false)
                                PopulateChart(oBar);
                            else
                                return;
                        }
                        // LAST and RLT price info are refreshed after every chart change. CURR
                        // moves to the new last record only when the user was already at the end.
                        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                        PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.RLT);
                        if (bAutoScroll)
                            PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Mirrors HandleDataRange for an empty bar made by GetEmptyBar at time oDt, passing false
        /// as UpdateList's third argument. Unlike HandleDataRange, it does not clear
        /// PRI_bEditPropBar, PRI_bFakePropBar or PRI_bNewPropBar.
        /// </summary>
        private void HandleEOTData(DateTime oDt)
        {
            try
            {
                BarData oBar;
                if (!PRI_bChartLoaded)
                {
                    // Before the chart is loaded, the empty bar is only cached and no bar marker
                    // is recorded.
                    oBar = GetEmptyBar(oDt);
                    if (oBar != null)
                        UpdateList(ref PRI_oCache, ref oBar, false);
                    return;
                }

                oBar = GetEmptyBar(oDt);
                if (oBar != null)
                {
                    bool? flag;
                    // A null result from updating PRI_oDataCpy aborts the whole update, exactly as
                    // in HandleDataRange.
                    flag = UpdateList(ref PRI_oDataCpy, ref oBar, false);
                    if (flag == null)
                        return;

                    if (CanAddToChart(oBar))
                    {
                        // The next trade will start a new PRI_oPropBar after this empty bar.
                        PRI_bPropStart = true;

                        if (IsInEditMode())
                        {
                            UpdateList(ref PRI_oBarCache, ref oBar, false);
                            return;
                        }

                        bool bAutoScroll = (PRI_iCurrBar == PRI_oChart.RecordCount);
                        if (PRI_bPropAdded)
                        {
                            flag = UpdateList(ref PRI_oData, ref oBar, false, true);
                            if (flag == true)
                                EditChart(oBar, 1, true);
                            else if (flag == false)
                                EditChart(oBar, 0, true);
                            else
                                return;
                            PRI_bPropAdded = false;
                        }
                        else
                        {
                            flag = UpdateList(ref PRI_oData, ref oBar, false);
                            if (flag == true)
                                EditChart(oBar, 0, true);
                            else if (flag == false)
                                PopulateChart(oBar);
                            else
                                return;
                        }

                        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                        PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.RLT);
                        if (bAutoScroll)
                            PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Redraws the chart and calls SetBottom(false) on PRI_oChartX. With bForeUpdate the redraw
        /// happens unconditionally. Otherwise it is skipped while the user draws, a dialog is
        /// shown, timer mode is on, or any chart item is selected, because a redraw then could
        /// disturb that interaction.
        /// </summary>
        private void doUpdateChart(bool bForeUpdate = false)
        {
            try
            {
                // ProcessBarCache uses this forced path, because it runs when the editing state is
                // over and must show the flushed bars.
                if (bForeUpdate)
                {
                    PRI_oChart.Update();
                    PRI_oChartX.SetBottom(false);
                    return;
                }

                // If the User is Drawing, do not update the Chart (a.k.a. Edit Mode).
                if ((!PRI_bUserDrawing) && (!PRI_bDialogShown))
                    if ((!PRI_bTiedToTimer) && (string.IsNullOrEmpty(PRI_oChart.SelectedKey)))
                    {
                        PRI_oChart.Update();
                        PRI_oChartX.SetBottom(false);
                    }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs when an editing state ends. It releases PRI_bHold, then shows everything deferred
        /// meanwhile: queued bars first, then queued orders and fills.
        /// </summary>
        private void doUpdateChartAfterEditComplete()
        {
            try
            {
                PRI_bHold = false;
                // ProcessBarCache already forces a redraw, so the normal, gated redraw is only
                // needed when no bars were queued.
                if (PRI_oBarCache.Count > 0)
                    ProcessBarCache();
                else
                    doUpdateChart(false);
                // Orders and fills run after the bars, so they are applied against the chart's
                // current records.
                ProcessFillAndOrderCache();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies order and fill updates that were queued while editing. Each failed order or fill
        /// is moved to PRI_oOrderCache2 or PRI_oFillCache2 for a second attempt in
        /// ProcessFillOrderCache2. Both first-stage caches are emptied afterwards whether or not
        /// their entries succeeded.
        /// </summary>
        private void ProcessFillAndOrderCache()
        {
            try
            {
                if (PRI_oOrderCache.Count > 0)
                {
                    // Walks from the newest entry backwards. UpdateOrders receives false as its
                    // second argument here; the retry stage passes true.
                    for (int i = PRI_oOrderCache.Count - 1; i >= 0; i--)
                    {
                        // Failed orders are added to the second cache only once: the Contains
                        // check skips keys already waiting for retry.
                        if ((!UpdateOrders(((Collection<KV>)PRI_oOrderCache)[i].K, false)) && (!PRI_oOrderCache2.Contains(((Collection<KV>)PRI_oOrderCache)[i].K)))
                            PRI_oOrderCache2.Add(new KV(((Collection<KV>)PRI_oOrderCache)[i].K, null));
                    }
                    PRI_oOrderCache.Clear();
                }

                if (PRI_oFillCache.Count > 0)
                {
                    // Also walks newest first, but stops after MAX_FILLS attempts. Failed fills
                    // are not de-duplicated. For example, with MAX_FILLS 50 and 80 cached fills,
                    // indexes 79 down to 30 are tried.
                    for (int i = PRI_oFillCache.Count - 1, iC = 0; i >= 0; i--)
                    {
                        if (!UpdateFills(PRI_oFillCache[i], false))
                            PRI_oFillCache2.Add(PRI_oFillCache[i]);
                        if (++iC >= MAX_FILLS)
                            break;
                    }
                    // The Clear runs even after the loop stops at MAX_FILLS, so in the example
                    // above the 30 oldest fills are removed without being tried or moved to
                    // PRI_oFillCache2.
                    PRI_oFillCache.Clear();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Second and last attempt for orders and fills that failed in ProcessFillAndOrderCache,
        /// passing true to UpdateOrders and UpdateFills. Results are ignored and both caches are
        /// emptied, so nothing is tried a third time here.
        /// </summary>
        private void ProcessFillOrderCache2()
        {
            try
            {
                if (PRI_oOrderCache2.Count > 0)
                {
                    for (int i = PRI_oOrderCache2.Count - 1; i >= 0; i--)
                    {
                        // Orders are replayed newest first, the same order as the first stage.
                        UpdateOrders(((Collection<KV>)PRI_oOrderCache2)[i].K, true);
                    }
                    PRI_oOrderCache2.Clear();
                }
                if (PRI_oFillCache2.Count > 0)
                {
                    // The MAX_FILLS cap applies again, and the Clear below removes any fills past
                    // the cap.
                    for (int i = PRI_oFillCache2.Count - 1, iC = 0; i >= 0; i--)
                    {
                        UpdateFills(PRI_oFillCache2[i], true);
                        if (++iC >= MAX_FILLS)
                            break;
                    }
                    PRI_oFillCache2.Clear();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Flushes bars queued while editing into PRI_oData and the chart in arrival order. It then
        /// restores the visible window, clears the cache, forces a redraw and refreshes price info.
        /// </summary>
        private void ProcessBarCache()
        {
            try
            {
                BarData oBar;
                bool bPopulated = false;
                // The visible range and both auto-scroll tests are read before any bar is
                // appended, because appending changes RecordCount and would change their results.
                int iFChart = PRI_oChart.FirstVisibleRecord;
                int iLChart = PRI_oChart.LastVisibleRecord;
                bool bAutoScroll = (PRI_iCurrBar == PRI_oChart.RecordCount);
                bool bActualAutoScroll = (PRI_oChart.LastVisibleRecord == PRI_oChart.RecordCount);
                for (int i = 0; i < PRI_oBarCache.Count; i++)
                {
                    oBar = PRI_oBarCache[i];
                    // Only the first queued bar can hit this branch, since the flag is cleared at
                    // once. That bar overwrites the trade-built bar at the end of PRI_oData and
                    // edits the last chart record instead of adding one.
                    if (PRI_bPropAdded)
                    {
                        PRI_bPropAdded = false;
                        PRI_oData[PRI_oData.Count - 1] = oBar;
                        EditChart(oBar, 0, false, false);
                        continue;
                    }
                    PRI_oData.Add(oBar); // Add to PRI_oData list (till data seen by user)
                    AppendValue(oBar, false, false);
                    bPopulated = true;
                }
                // Afterwards PRI_iCurrentBar points just past the last bar in PRI_oData.
                PRI_iCurrentBar = PRI_oData.Count;

                if (bPopulated)
                    if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                    {
                        PRI_iUpdateTrend++;
                        if (PRI_iUpdateTrend > 990)    //aproximately 30secs(15ms timer) 
                            UpdateTrendLinesOnly();
                    }

                // If the view was showing the last record, the window is rebuilt to end at the new
                // last record. For example, with RecordCount 500 and PRI_iVisibleRecords 100,
                // records 400 to 500 are shown. Otherwise the earlier first and last records are
                // kept, so the user's scrolled position does not move.
                if (PRI_oChart.VisibleRecordCount > 0)
                {
                    if (bActualAutoScroll)
                        UpdateRecords(PRI_oChart.RecordCount - PRI_iVisibleRecords,
                                          PRI_oChart.RecordCount, false);
                    else
                        UpdateRecords(iFChart, iLChart, false);
                }
                else
                    UpdateRecords(-1, -1, false);

                // Cleared before the forced redraw, so bars queued again during later editing
                // start from an empty cache.
                PRI_oBarCache.Clear();
                doUpdateChart(bForeUpdate: true);
                PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.RLT);
                if (bAutoScroll)
                    PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        // Special Method for BarCache
        private bool IsInEditMode()
        {
            // Four flags count as edit mode: timer mode, user drawing, an open dialog and panel
            // resizing. Callers use it to defer chart changes to PRI_oBarCache or to PRI_oPropBar
            // flags. A logged exception reports false, so updates then go straight to the chart.
            try
            {
                if (PRI_bTiedToTimer)
                    return true;

                if (PRI_bUserDrawing)
                    return true;

                if (PRI_bDialogShown)
                    return true;

                if (PRI_bPanelResizing)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// A different test from IsInEditMode: it ignores PRI_bTiedToTimer and panel resizing, but
        /// treats a selected chart item as editing.
        /// </summary>
        private bool IsInEditModeIgnoringTiedToTimer()
        {
            try
            {
                if (PRI_bUserDrawing)
                    return true;

                if (PRI_bDialogShown)
                    return true;

                // The null check allows this test before PRI_oChart exists; then only the two
                // flags decide the result.
                if (PRI_oChart != null && !String.IsNullOrEmpty(PRI_oChart.SelectedKey))
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Applies volume and net-change text that HandleTrade marked as changed. Each dirty flag
        /// is reset even when its text was empty, so a value is shown once per change.
        /// </summary>
        private void UpdateNetChange()
        {
            try
            {
                string s;
                bool? b = null;
                // The volume label is written only when the stored volume text is non-empty; the
                // flag is cleared either way.
                if (PRI_bVolAPI)
                {
                    if (!string.IsNullOrEmpty(PRI_sVolAPI))
                    {
                        s = MarketDataStore.GetDisplayVolume(PRI_sToken, PRI_sVolAPI, false);
                        PRI_oLblVol.Text = s;
                    }
                    PRI_bVolAPI = false;
                }
                // The colour follows the sign of the formatted net change. "-0.25" turns both
                // labels red, and "0.25" becomes "+0.25" and turns them LimeGreen.
                if (PRI_bChangeAPI)
                {
                    if (PRI_sToken != null)
                        if (!string.IsNullOrEmpty(PRI_sChangeAPI))
                        {
                            s = CalTick.GetInTickFormatForNetChange(PRI_sToken, PRI_sChangeAPI);
                            // Text starting with "-" counts as negative. Anything else, including
                            // zero, counts as positive and gets a leading "+" unless it already
                            // has one.
                            if (s.StartsWith("-"))
                                b = false;
                            else
                            {
                                b = true;
                                if (!s.StartsWith("+"))
                                    s = "+" + s;
                            }
                            PRI_oLblNetChange.Text = s;
                        }
                    // When no token or change text was available, b stays null and both label
                    // colours keep their previous values.
                    if (b.HasValue)
                        if (b == true)
                        {
                            PRI_oLblVol.ForeColor = Color.LimeGreen;
                            PRI_oLblNetChange.ForeColor = Color.LimeGreen;
                        }
                        else
                        {
                            PRI_oLblVol.ForeColor = Color.Red;
                            PRI_oLblNetChange.ForeColor = Color.Red;
                        }
                    // Cleared even if formatting threw earlier in this block? No: an exception
                    // skips this line, so the flag stays set and the next call retries.
                    PRI_bChangeAPI = false;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Checks if Trade occurred in the past based on data we have.
        /// </summary>
        /// <param name="oDt">Date to check</param>
        /// <returns>Trade occured in past</returns>
        private bool IsTradeInPast(DateTime oDt)
        {
            try
            {
                int liTempCnt;
                // If a trade-built bar is on the end of PRI_oData, it is skipped and the
                // comparison uses the last completed bar. For example, with 10 bars and
                // PRI_bPropAdded set, index 8 is checked. With 0 bars, or 1 bar plus a trade-built
                // one, the result is false.
                if (PRI_bPropAdded)
                    liTempCnt = PRI_oData.Count - 2;
                else
                    liTempCnt = PRI_oData.Count - 1;
                if (liTempCnt < 0)
                    return false;
                if (liTempCnt < PRI_oData.Count && PRI_oData[liTempCnt].Dt > oDt)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Processes one quote or trade message. It first refreshes the stored last, bid and ask
        /// prices and the volume and net-change labels. When the chart is live, it then either
        /// starts a new PRI_oPropBar from this trade (PRI_bPropStart set) or folds the trade into
        /// the current one. bImage messages update prices and lines but never build a bar.
        /// Exceptions are logged and swallowed.
        /// </summary>
        private void HandleTrade(com.prideren.omne.om.OMNM oMnm, bool bImage)
        {
            try
            {
                double dValue;
                string sTradeP = null;        // Trade Price
                string sAskP = null;          // Ask Price
                string sBidP = null;          // Bid Price
                string sTradeS = null;        // Trade Size
                string sConVol = null;        // Current Contract Volume
                string sBuyVol = null;        // Current Buy Volume
                string sSellVol = null;       // Current Sell Volume
                string sVWAP = null;       // VWAP
                string sTime;                 // Datetime (String)
                DateTime oDtTrade;            // Datetime
                double dTime;                 // Time (double)
                double dTradeSize = 0;        // Trade Size (double)
                double dBidSize = 0;          // Bid Size (double)
                double dAskSize = 0;          // Ask Size (double)
                double dConVol = 0;
                int iTime;                    // For Daily (Time)
                bool bUpdateTrd = false;
                bool bUpdateBid = false;
                bool bUpdateAsk = false;
                bool bHasTradeData = false;
                // Edit state is sampled once at the start, so the whole message is handled
                // consistently even if a flag changes during it.
                bool bEditMode = IsInEditMode();

                #region Extract Quote Update Data
                // Volume and net-change strings are compared with the stored ones, and a dirty
                // flag is set only when they differ. UpdateNetChange then rewrites labels only on
                // real changes, and only right away when not in timer mode.
                if (oMnm.OMgetFieldCount(32) > 0)
                {
                    string sVolAPI = oMnm.OMgetDataString(32, 0);
                    if (PRI_sVolAPI != sVolAPI)
                    {
                        PRI_sVolAPI = sVolAPI;
                        PRI_bVolAPI = true;
                    }
                }
                if (oMnm.OMgetFieldCount(11) > 0)
                {
                    string sChangeAPI = oMnm.OMgetDataString(11, 0);
                    if (PRI_sChangeAPI != sChangeAPI)
                    {
                        PRI_sChangeAPI = sChangeAPI;
                        PRI_bChangeAPI = true;
                    }
                }

                if (!PRI_bTiedToTimer)
                    UpdateNetChange();

                // Field 6 gives the price, and field 178 the size, of a trade. The alternative
                // price field is used only when field 6 is absent, and in that case no size or
                // buy/sell volume is read.
                if (oMnm.OMgetFieldCount(6) > 0)
                {
                    sTradeP = oMnm.OMgetDataString(6, 0);
                    sTradeS = oMnm.OMgetDataString(178, 0);

                    if (oMnm.OMgetFieldCount(12003) > 0)
                    {
                        string aggressor = oMnm.OMgetDataString(12003, 0);
                        // The aggressor side decides whether the trade size counts as buy volume
                        // or sell volume. Any other value leaves both unset.
                        if (aggressor == "B")
                            sBuyVol = sTradeS;
                        else if (aggressor == "S")
                            sSellVol = sTradeS;
                    }
                }
                else if (oMnm.OMgetFieldCount(54826) > 0)
                    sTradeP = oMnm.OMgetDataString(54826, 0);

                if (oMnm.OMgetFieldCount(25) > 0)
                    sAskP = oMnm.OMgetDataString(25, 0);
                if (oMnm.OMgetFieldCount(22) > 0)
                    sBidP = oMnm.OMgetDataString(22, 0);

                // Time Mandatory Field
                sTime = oMnm.OMgetDataString(50100, 0);

                if (oMnm.OMgetFieldCount(19) > 0)
                    this.PRI_sOpen = oMnm.OMgetDataString(19, 0);
                if (oMnm.OMgetFieldCount(12) > 0)
                    this.PRI_sHigh = oMnm.OMgetDataString(12, 0);
                if (oMnm.OMgetFieldCount(13) > 0)
                    this.PRI_sLow = oMnm.OMgetDataString(13, 0);
                if (oMnm.OMgetFieldCount(1379) > 0)
                    sVWAP = oMnm.OMgetDataString(1379, 0);
                if (oMnm.OMgetFieldCount(32) > 0)
                    this.PRI_sVol = oMnm.OMgetDataString(32, 0);
                if (oMnm.OMgetFieldCount(57166) > 0)
                    sConVol = this.PRI_sConVol = oMnm.OMgetDataString(57166, 0);

                // A trade price counts as trade data even when it equals the previous one. Only a
                // changed, parsable price updates PRI_dTrade and redraws the trade line.
                if (!String.IsNullOrEmpty(sTradeP))
                {
                    if (sTradeP != PRI_sTrade)
                        if (Double.TryParse(sTradeP, out dValue))
                        {
                            PRI_sTrade = sTradeP;
                            // Prices are stored scaled by PRI_dF2Q; the string is kept unscaled
                            // for change detection.
                            PRI_dTrade = dValue * PRI_dF2Q;
                            bUpdateTrd = true;
                            PRI_bUpdateTrd = true;
                            if (!PRI_bTiedToTimer)
                                if ((PRI_bShowTrd) && (!bEditMode))
                                    UpdateTrd();
                        }
                    bHasTradeData = true;
                }
                if (!String.IsNullOrEmpty(sAskP))
                    if (sAskP != PRI_sAsk)
                        if (Double.TryParse(sAskP, out dValue))
                        {
                            PRI_sAsk = sAskP;
                            PRI_dAsk = dValue * PRI_dF2Q;
                            bUpdateAsk = true;
                            PRI_bUpdateAsk = true;
                            if (!PRI_bTiedToTimer)
                                if ((PRI_bShowAsk) && (!bEditMode))
                                    UpdateAsk();
                        }
                if (!String.IsNullOrEmpty(sBidP))
                    if (sBidP != PRI_sBid)
                        if (Double.TryParse(sBidP, out dValue))
                        {
                            PRI_sBid = sBidP;
                            PRI_dBid = dValue * PRI_dF2Q;
                            bUpdateBid = true;
                            PRI_bUpdateBid = true;
                            if (!PRI_bTiedToTimer)
                                if ((PRI_bShowBid) && (!bEditMode))
                                    UpdateBid();
                        }
                #endregion

                #region Add & Maintain Prop Bar

                // Before the chart has loaded, only the stored prices and labels change.
                if (!PRI_bChartLoaded)
                    return;

                // In these modes the trade only refreshes the chart lines and no bar is built. In
                // edit mode, PRI_bNewTrade records that a redraw is owed.
                if (PRI_bCustomLB || PRI_bStaleWindow)
                {
                    if (bUpdateTrd || bUpdateBid || bUpdateAsk)
                        if (!bEditMode)
                            doUpdateChart();
                        else
                            PRI_bNewTrade = true;
                    return;
                }
                
                // Bar building needs a live chart control, because the code below reads its
                // colours and record count.
                if (PRI_oChart == null || !PRI_oChart.IsHandleCreated)
                    return;

                // Same redraw-or-defer rule as above, now for the normal chart.
                if (bUpdateTrd || bUpdateBid || bUpdateAsk)
                    if (!bEditMode)
                        doUpdateChart();
                    else
                        PRI_bNewTrade = true;

                // Pure quote updates, where no trade price arrived, never touch the bar.
                if (bImage || !bHasTradeData)
                    return;

                if (!String.IsNullOrEmpty(sTradeS))
                    Double.TryParse(sTradeS, out dTradeSize);
                // A missing or zero size is replaced by ALT_ZERO. The accumulating path below
                // skips any value equal to ALT_ZERO, so such a trade does not add to the totals.
                if (dTradeSize == 0)
                    dTradeSize = ALT_ZERO;

                // Contract volume arrives as a running total, and the increment is the difference
                // from the last total. For example, a stored 1500 and an incoming 1520 give 20. On
                // the first message, when the stored total is 0, field 57178 supplies the
                // increment directly if present.
                if (!string.IsNullOrEmpty(sConVol))
                {
                    double dTemp;
                    
                    double.TryParse(sConVol, out dTemp);
                    // The stored total is replaced in every case, so the next message is measured
                    // against this one.
                    if (PRI_dConVol != 0)
                        dConVol = dTemp - PRI_dConVol;
                    else if (oMnm.OMgetFieldCount(57178) > 0)
                    {
                        sConVol = oMnm.OMgetDataString(57178, 0);
                        double.TryParse(sConVol, out dConVol);
                    }
                    PRI_dConVol = dTemp;
                }

                if (dConVol == 0)
                    dConVol = ALT_ZERO;

                if (!String.IsNullOrEmpty(sBuyVol))
                    Double.TryParse(sBuyVol, out dBidSize);
                if (dBidSize == 0)
                    dBidSize = ALT_ZERO;
                if (!String.IsNullOrEmpty(sSellVol))
                    Double.TryParse(sSellVol, out dAskSize);
                if (dAskSize == 0)
                    dAskSize = ALT_ZERO;

                // Time bars use the message time to the second. The time filter and the past-trade
                // check can drop the trade here, before the bar changes.
                if (!PRI_bDaily) // if Time Bar
                {
                    oDtTrade = AppMain.GetPureDateTimeFromBOE(sTime);
                    if (PRI_bFilterTime)
                        if (!ValidateTime((int)oDtTrade.TimeOfDay.TotalSeconds))
                            return;
                    // Only the first trade of a new bar is checked. A trade stamped earlier than
                    // the last completed bar is dropped so it cannot open a bar behind it.
                    if (PRI_bPropStart)
                        if (IsTradeInPast(oDtTrade))
                            return;
                    dTime = ToJulianDate(oDtTrade.Year, oDtTrade.Month, oDtTrade.Day,
                                        oDtTrade.Hour, oDtTrade.Minute, oDtTrade.Second, 0);
                }
                else
                {
                    // Daily bars use only the date, so iTime below is 0 and every trade of the day
                    // lands on the same bar.
                    oDtTrade = AppMain.GetPureDateTimeFromBOE(sTime).Date;
                    dTime = ToJulianDate(oDtTrade.Year, oDtTrade.Month, oDtTrade.Day, 0, 0, 2);
                }
                iTime = (int)oDtTrade.TimeOfDay.TotalSeconds;

                // Starts a new bar from this trade. Time bars take open, high, low and close from
                // the trade price. Daily bars take session open, high and low from the message
                // fields when known, falling back to the trade price.
                if (PRI_bPropStart) // Subsequent Bar.
                {
                    PRI_oPropBar.Dt = oDtTrade;
                    PRI_oPropBar.jDate = dTime;
                    PRI_oPropBar.SSBODay = iTime;
                    if (!PRI_bDaily)
                    {
                        PRI_oPropBar.Date = oDtTrade.ToString(PRI_sDateFormat, PUB_oDtFormat);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date + " " + StringTable.TIMEZONEPURE; ;
                        PRI_oPropBar.OpenPrice = PRI_dTrade;
                        PRI_oPropBar.HighPrice = PRI_dTrade;
                        PRI_oPropBar.LowPrice = PRI_dTrade;
                        PRI_oPropBar.ClosePrice = PRI_dTrade;
                        PRI_oPropBar.Color = PRI_oChart.UpColor;
                        PRI_oPropBar.Volume = dTradeSize;
                        PRI_oPropBar.ConVolume = dConVol;
                        if (sVWAP != null)
                            PRI_oPropBar.VWAP = ParseDouble(sVWAP) * PRI_dF2Q;
                        // ALT_ZERO here means no side volume arrived and is stored as 0, while
                        // Volume above keeps dTradeSize as it is.
                        if (dBidSize != ALT_ZERO)
                            PRI_oPropBar.BidVolume = dBidSize;
                        else
                            PRI_oPropBar.BidVolume = 0;
                        if (dAskSize != ALT_ZERO)
                            PRI_oPropBar.AskVolume = dAskSize;
                        else
                            PRI_oPropBar.AskVolume = 0;
                        PRI_oPropBar.NumTrades = 1;
                    }
                    else
                    {
                        PRI_oPropBar.Date = oDtTrade.ToString(PRI_sDateFormatDaily, null);
                        PRI_oPropBar.Time = oDtTrade.ToString(PRI_sTimeFormatDaily, null);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date;
                        PRI_oPropBar.OpenPrice = GetSomeValue(PRI_sOpen, PRI_dTrade, PRI_dF2Q);
                        PRI_oPropBar.HighPrice = GetSomeValue(PRI_sHigh, PRI_dTrade, PRI_dF2Q);
                        PRI_oPropBar.LowPrice = GetSomeValue(PRI_sLow, PRI_dTrade, PRI_dF2Q);
                        PRI_oPropBar.ClosePrice = PRI_dTrade;
                        PRI_oPropBar.Volume = GetSomeValue(PRI_sVol, dTradeSize, 1);
                        PRI_oPropBar.ConVolume = PRI_dConVol;
                        if (sVWAP != null)
                            PRI_oPropBar.VWAP = ParseDouble(sVWAP) * PRI_dF2Q;
                        if (dBidSize != ALT_ZERO)
                            PRI_oPropBar.BidVolume = dBidSize;
                        else
                            PRI_oPropBar.BidVolume = 0;
                        if (dAskSize != ALT_ZERO)
                            PRI_oPropBar.AskVolume = dAskSize;
                        else
                            PRI_oPropBar.AskVolume = 0;
                        PRI_oPropBar.NumTrades = 1;
                        // Colour follows direction: an open at or below the close uses UpColor,
                        // otherwise DownColor.
                        if (PRI_oPropBar.OpenPrice <= PRI_oPropBar.ClosePrice)
                            PRI_oPropBar.Color = PRI_oChart.UpColor;
                        else
                            PRI_oPropBar.Color = PRI_oChart.DownColor;
                    }
                    // If the filter rejects the bar, PRI_bPropStart stays set, so the next trade
                    // tries again to open a new bar.
                    if (CanAddToChart(PRI_oPropBar))
                    {
                        // PRI_bPropStart is cleared before the edit-mode return, so later trades
                        // extend this bar. PRI_bNewPropBar marks that it still has to be placed on
                        // the chart.
                        PRI_bPropStart = false;
                        if (bEditMode)
                        {
                            PRI_bNewPropBar = true;
                            return;
                        }
                        // The bar is added by reference, so later edits to PRI_oPropBar change
                        // this PRI_oData entry as well. PRI_bPropAdded tells the completed-bar
                        // handlers to replace it.
                        PRI_oData.Add(PRI_oPropBar);
                        PopulateChart(PRI_oPropBar);
                        PRI_bPropAdded = true;
                        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.RLT);
                    }
                }
                else // Multiple trades in same Time Bar.
                {
                    // Extends the current bar. The time fields move to this trade but Dt keeps the
                    // first trade's time.
                    PRI_oPropBar.jDate = dTime;
                    PRI_oPropBar.SSBODay = iTime;
                    if (!PRI_bDaily)
                    {
                        PRI_oPropBar.Date = oDtTrade.ToString(PRI_sDateFormat, PUB_oDtFormat);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date + " " + StringTable.TIMEZONEPURE; ;
                        // NULL_VALUE prices come from a bar made by AddFakePropBar; the first real
                        // trade seeds open, high and low.
                        if (PRI_oPropBar.OpenPrice == NULL_VALUE)
                        {
                            PRI_oPropBar.OpenPrice = PRI_dTrade;
                            PRI_oPropBar.HighPrice = PRI_dTrade;
                            PRI_oPropBar.LowPrice = PRI_dTrade;
                        }
                    }
                    else
                    {
                        PRI_oPropBar.Date = oDtTrade.ToString(PRI_sDateFormatDaily, null);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date;
                        if (PRI_oPropBar.OpenPrice == NULL_VALUE)
                        {
                            PRI_oPropBar.OpenPrice = GetSomeValue(PRI_sOpen, PRI_dTrade, PRI_dF2Q); ;
                            PRI_oPropBar.HighPrice = GetSomeValue(PRI_sHigh, PRI_dTrade, PRI_dF2Q);
                            PRI_oPropBar.LowPrice = GetSomeValue(PRI_sLow, PRI_dTrade, PRI_dF2Q);
                        }
                        else
                        {
                            // For an existing daily bar, the open is reset to the session open
                            // only when this message carries field 19.
                            if (oMnm.OMgetFieldCount(19) > 0)
                                PRI_oPropBar.OpenPrice = GetSomeValue(PRI_sOpen, PRI_oPropBar.OpenPrice, PRI_dF2Q);
                        }
                    }
                    // High and low widen to include the trade, and close becomes the trade price.
                    // For example, O100 H101 L99 with a trade at 102 gives H102, C102 and UpColor.
                    if (PRI_dTrade > PRI_oPropBar.HighPrice)
                        PRI_oPropBar.HighPrice = PRI_dTrade;
                    if (PRI_dTrade < PRI_oPropBar.LowPrice)
                        PRI_oPropBar.LowPrice = PRI_dTrade;
                    PRI_oPropBar.ClosePrice = PRI_dTrade;
                    if (sVWAP != null)
                        PRI_oPropBar.VWAP = ParseDouble(sVWAP) * PRI_dF2Q;
                    if (PRI_oPropBar.OpenPrice <= PRI_oPropBar.ClosePrice)
                        PRI_oPropBar.Color = PRI_oChart.UpColor;
                    else
                        PRI_oPropBar.Color = PRI_oChart.DownColor;
                    // Values still equal to ALT_ZERO are skipped, so missing sizes add nothing.
                    // NumTrades counts every trade.
                    if (dTradeSize != ALT_ZERO)
                        PRI_oPropBar.Volume = PRI_oPropBar.Volume + dTradeSize;
                    if (dConVol != ALT_ZERO)
                        PRI_oPropBar.ConVolume += dConVol;
                    if (dBidSize != ALT_ZERO)
                        PRI_oPropBar.BidVolume += dBidSize;
                    if (dAskSize != ALT_ZERO)
                        PRI_oPropBar.AskVolume += dAskSize;
                    PRI_oPropBar.NumTrades += 1;
                    // In edit mode, PRI_bEditPropBar records that the chart record is now stale
                    // and the redraw is deferred.
                    if (CanAddToChart(PRI_oPropBar))
                    {
                        if (bEditMode)
                        {
                            PRI_bEditPropBar = true;
                            return;
                        }
                        bool bAutoScroll = (PRI_iCurrBar == PRI_oChart.RecordCount);
                        EditChart(PRI_oPropBar, 0, false);
                        PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.RLT);
                        if (bAutoScroll)
                            PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.CURR);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Creates a placeholder PRI_oPropBar stamped with the local clock when no trade has opened
        /// one. It has NULL_VALUE prices and zero volumes and trades, and HandleTrade fills it on
        /// the next trade. Returns true only when the bar was created and handed to UpdatePropBar.
        /// </summary>
        private bool AddFakePropBar()
        {
            try
            {
                DateTime dDateTime = DateTime.Now;
                double dTime;
                // Only when the view is at the last record, or LastVisibleRecord is 0, so a
                // scrolled-back view is not disturbed.
                if (PRI_oChart.LastVisibleRecord != 0 && PRI_oChart.LastVisibleRecord != PRI_oChart.RecordCount)
                    return false;
                // Not while bars are queued or a new bar is already pending placement, and only
                // when a new bar is due.
                if (PRI_oBarCache.Count > 0 || PRI_bNewPropBar)
                    return false;
                if (!PRI_bPropStart)
                    return false;

                if (!PRI_bDaily) // if Time Bar
                {
                    // Milliseconds are stripped so the time matches the whole-second stamps of
                    // trade-built bars.
                    dDateTime = dDateTime.AddMilliseconds(-dDateTime.Millisecond);
                    dTime = ToJulianDate(dDateTime.Year, dDateTime.Month, dDateTime.Day,
                                            dDateTime.Hour, dDateTime.Minute, dDateTime.Second, 0);
                }
                else
                {
                    dDateTime = dDateTime.Date;
                    dTime = ToJulianDate(dDateTime.Year, dDateTime.Month, dDateTime.Day, 0, 0, 2);
                }
                int ssbo = Convert.ToInt32(dDateTime.TimeOfDay.TotalSeconds);

                // The placeholder has no bar yet, so the time filter is checked on the
                // seconds-of-day value alone.
                if (!CanAddToChartFake(ssbo))
                    return false;

                if (PRI_bPropStart) // Subsequent Bar.
                {
                    PRI_oPropBar.Dt = dDateTime;
                    PRI_oPropBar.jDate = dTime;
                    PRI_oPropBar.SSBODay = ssbo;
                    if (!PRI_bDaily)
                    {
                        PRI_oPropBar.Date = dDateTime.ToString(PRI_sDateFormat, PUB_oDtFormat);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date + " " + StringTable.TIMEZONEPURE; ;
                        // NULL_VALUE prices let HandleTrade's extend path recognise the
                        // placeholder and seed real prices.
                        PRI_oPropBar.OpenPrice = NULL_VALUE;
                        PRI_oPropBar.HighPrice = NULL_VALUE;
                        PRI_oPropBar.LowPrice = NULL_VALUE;
                        PRI_oPropBar.ClosePrice = NULL_VALUE;
                        PRI_oPropBar.Volume = 0;
                        PRI_oPropBar.ConVolume = 0;
                        PRI_oPropBar.BidVolume = 0;
                        PRI_oPropBar.AskVolume = 0;
                        PRI_oPropBar.NumTrades = 0;
                        PRI_oPropBar.Color = PRI_oChart.UpColor;
                    }
                    else
                    {
                        PRI_oPropBar.Date = dDateTime.ToString(PRI_sDateFormatDaily, null);
                        PRI_oPropBar.Time = dDateTime.ToString(PRI_sTimeFormatDaily, null);
                        PRI_oPropBar.DisplayDate = PRI_oPropBar.Date;
                        PRI_oPropBar.OpenPrice = NULL_VALUE;
                        PRI_oPropBar.HighPrice = NULL_VALUE;
                        PRI_oPropBar.LowPrice = NULL_VALUE;
                        PRI_oPropBar.ClosePrice = NULL_VALUE;
                        PRI_oPropBar.Volume = 0;
                        PRI_oPropBar.ConVolume = 0;
                        PRI_oPropBar.BidVolume = 0;
                        PRI_oPropBar.AskVolume = 0;
                        PRI_oPropBar.NumTrades = 0;
                        PRI_oPropBar.Color = PRI_oChart.UpColor;
                    }
                }

                // The flags match a trade-built bar waiting for placement, and PRI_bFakePropBar
                // marks it as a placeholder. Later trades therefore extend it instead of opening
                // another bar.
                PRI_bPropStart = false;
                PRI_bNewPropBar = true;
                PRI_bFakePropBar = true;
                UpdatePropBar();
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns sValue parsed by ParseDouble and scaled by dToMultiply, or dDefault when the
        /// text is empty. For example, "1.5" with 100 gives 150.
        /// </summary>
        private double GetSomeValue(string sValue, double dDefault, double dToMultiply = 1)
        {
            try
            {
                if (!string.IsNullOrEmpty(sValue))
                    return ParseDouble(sValue) * dToMultiply;
                return dDefault;
            }
            catch
            {
                // A parse failure also falls back to dDefault, so a malformed session field cannot
                // stop bar building.
                return dDefault;
            }
        }

        // Filtering of time
        private bool CanAddToChart(BarData oBar)
        {
            try
            {
                // With hide-empties on, bars without trades are rejected except on range charts.
                // This rejects placeholder bars and empty end-of-time bars.
                if (PRI_bHideEmpties && oBar.NumTrades == 0 && PRI_oChartType != ChartType.RangeBar)
                    return false;

                if (!PRI_bFilterTime)
                    return true;
                if (PRI_bDaily)
                    return true;

                // Tick, range and volume bars are not tied to clock time, so the time window does
                // not apply to them.
                switch (PRI_oChartType)
                {
                    case ChartType.RangeBar:
                    case ChartType.TickBar:
                    case ChartType.VolumeBar:
                        return true; // avoid SSBO checking for non-time based bars
                }

                // we should check SSBO day only to avoid false positives 
                return ValidateTime(oBar.SSBODay);
            }
            catch (Exception ex)
            {
                // On an exception the bar is let through rather than dropped.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }
        #endregion
    }
}
