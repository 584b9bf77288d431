/*
 * Resets and reloads the chart window's state and applies the time-of-day filter to its bars.
 * ProcessToken turns the symbol box text into a token, unsubscribes and wipes the old symbol
 * through ResetScreen, then loads the chart or asks the symbol finder. ResetScreenOnIntervalChange
 * clears only bar data and keeps the symbol. The filter path records the current bar's marker
 * first. It then either rebuilds PRI_oData from the full copy PRI_oDataCpy through CanAddToChart
 * and AppendValue (time bars) or drops everything and requests bars again (other chart types), and
 * finally restores the current bar by that marker; InitValidation installs the ValidateTime
 * predicate that GetiNth uses, so it must run whenever the bounds change, and debug-mode helpers
 * parse a typed request and subscribe to history with field sets picked from the response.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using AxSTOCKCHARTXLib;
using Xceed.Grid;
using STOCKCHARTXLib;
using System.Collections.Concurrent;
using System.Linq;
using Xceed.Utils.Collections;
namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// Subscribes to bar history for a debug response, picking the field list by which
        /// subscription field the response carries. Field 19112 is checked first, then 19206, 19211
        /// and 19212, so the first one present wins. Returns true only when SubscribeToHis returns
        /// 1, and false on no match, a failed call or any exception, which is logged.
        /// </summary>
        private bool SubscribeBarsDebug(OMNM oOmnmResponse)
        {
            try
            {
                // iFids and sValues are built as parallel arrays: each value is read from the
                // response for the field at the same index, and the last slot is left null.
                string[] sValues = null;
                int[] iFids = null;
                // Stays 0 on the time-bar branch; a nonzero value marks one of the three non-time
                // branches and becomes the third field sent.
                int iSubFidForNonT = 0;
                if (oOmnmResponse.OMgetFieldCount(19112) > 0)
                {
                    //timebars
                    iFids = new int[] { 10100, 10101, 19112, 19100 };
                    // Only the first three fields are copied from the response; 19100 is sent with
                    // a null value.
                    sValues = new string[] { oOmnmResponse.OMgetDataString(iFids[0], 0), oOmnmResponse.OMgetDataString(iFids[1], 0), oOmnmResponse.OMgetDataString(iFids[2], 0), null };

                }
                else if (oOmnmResponse.OMgetFieldCount(19206) > 0)
                {
                    //ticks
                    iSubFidForNonT = 19206;
                }
                else if (oOmnmResponse.OMgetFieldCount(19211) > 0)
                {
                    //range
                    iSubFidForNonT = 19211;
                }
                else if (oOmnmResponse.OMgetFieldCount(19212) > 0)
                {
                    //volume
                    iSubFidForNonT = 19212;
                }
                else
                {
                    // None of the four subscription fields is present, so nothing is subscribed.
                    return false;
                }
                // When both 19209 and 19210 are present they are inserted between the chosen field
                // and 19202, giving six fields; otherwise four are sent.
                if (iSubFidForNonT > 0)
                {
                    //nontimebars
                    if (oOmnmResponse.OMgetFieldCount(19209) > 0 && oOmnmResponse.OMgetFieldCount(19210) > 0)
                    {
                        iFids = new int[] { 10100, 10101, iSubFidForNonT, 19209, 19210, 19202 };
                        sValues = new string[] { oOmnmResponse.OMgetDataString(iFids[0], 0), oOmnmResponse.OMgetDataString(iFids[1], 0), oOmnmResponse.OMgetDataString(iFids[2], 0), oOmnmResponse.OMgetDataString(iFids[3], 0), oOmnmResponse.OMgetDataString(iFids[4], 0), null };
                    }
                    else
                    {
                        iFids = new int[] { 10100, 10101, iSubFidForNonT, 19202 };
                        sValues = new string[] { oOmnmResponse.OMgetDataString(iFids[0], 0), oOmnmResponse.OMgetDataString(iFids[1], 0), oOmnmResponse.OMgetDataString(iFids[2], 0), null };
                    }
                }
                WatchInfo oWatchInfo;
                // Success is a return of exactly 1, and only then is the returned watch added to
                // PRI_oWatchesHis.
                if (iFids != null && sValues != null && AppMain.PUB_oOmneConn.SubscribeToHis(iFids, sValues, PRI_oHisWatcher, null, out oWatchInfo) == 1)
                {
                    PRI_oWatchesHis.Add(oWatchInfo);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Parses a typed request string into an OMNM and accepts it only when it carries fields 0,
        /// 10100 and 10101, and its field-0 operation either starts with subscribe, publish or
        /// unpublish or equals one of the twelve GET_ bar constants. Every rejection reports a
        /// reason through UpdateDebugText and returns null. A null string reaches the outer catch
        /// because Trim is called on it, and is reported as a parse failure.
        /// </summary>
        private OMNM ProcessTokenText2(string sRequest)
        {
            try
            {
                // A blank or whitespace-only request returns null silently, with no debug message.
                if (string.IsNullOrEmpty(sRequest.Trim()))
                {
                    return null;
                }

                OMNM oOmnmRequest;
                // Parse errors are caught on their own so they show a message without being
                // logged.
                try
                {
                    oOmnmRequest = new OMNM(sRequest);
                }
                catch
                {
                    UpdateDebugText("Failed to parse request");
                    return null;
                }

                if (oOmnmRequest.OMgetFieldCount(0) == 0 || oOmnmRequest.OMgetFieldCount(10100) == 0 || oOmnmRequest.OMgetFieldCount(10101) == 0)
                {
                    UpdateDebugText("Invalid request");
                    return null;
                }
                string sOpReq = oOmnmRequest.OMgetDataString(0, 0);
                // Prefix matching lets any subscribe, publish or unpublish variant through, while
                // other operations must match a constant exactly, so a GET name with extra
                // trailing text is rejected as unsupported.
                if (!sOpReq.StartsWith("subscribe")
                    && !sOpReq.StartsWith("publish")
                    && !sOpReq.StartsWith("unpublish"))
                {
                    switch (sOpReq)
                    {
                        case GET_TIME_BARS:
                        case GET_SEC_BARS:
                        case GET_AGG_SEC_BARS:
                        case GET_AGG_TIME_BARS:
                        case GET_DAILY_BARS:
                        case GET_WEEKLY_BARS:
                        case GET_RANGE_BARS:
                        case GET_CRANGE_BARS:
                        case GET_TICK_BARS:
                        case GET_CTICK_BARS:
                        case GET_VOL_BARS:
                        case GET_CVOL_BARS:
                            break;
                        default:
                            UpdateDebugText("Unsupported request");
                            return null;
                    }
                }
                return oOmnmRequest;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                UpdateDebugText("Failed to parse request");
                return null;
            }
        }

        /// <summary>
        /// Reloads the current symbol from the symbol box, forcing ProcessToken past its same-token
        /// check; nothing happens while no token is loaded.
        /// </summary>
        public void RefreshChart()
        {
            try
            {
                if (PRI_sToken != null)
                {
                    ProcessToken(PRI_oTxtSymbol.Text, true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Turns symbol box text made of a symbol and an exchange into a token and loads it; in
        /// debug mode the text is handled as a raw request instead. Any loaded symbol is
        /// unsubscribed and the screen reset before the new token is tried, so invalid or unknown
        /// text still leaves the window empty.
        /// </summary>
        private void ProcessToken(string sTokenText, bool bForceUpdate)
        {
            try
            {
                string sSymbol = string.Empty;
                string sExchange = string.Empty;
                string sToken = string.Empty;
                bool bInvalidTokenText = false;
                // Debug mode always clears the window and skips the token checks below; the chart
                // is loaded only if ProcessTokenText returns true.
                if (PRI_bDebugMode)
                {
                    UnSubscribe(false);
                    ResetScreen();
                    UpdateDebugText(string.Empty);
                    if (ProcessTokenText(sTokenText))
                    {
                        LoadChartDebug();
                    }
                    return;
                }
                // Without bForceUpdate, text equal to PRI_sToken is ignored, which is what
                // RefreshChart bypasses.
                if (!bForceUpdate && PRI_sToken == sTokenText)
                {
                    return;
                }
                if (!MainFrame.IsEmpty(sTokenText))
                {
                    // The text must split into exactly two non-empty parts, symbol first and
                    // exchange second; anything else is flagged invalid and no token is generated.
                    string[] sSplit = MainFrame.Split(sTokenText);
                    if (sSplit.Length == 2)
                    {
                        sSymbol = sSplit[0];
                        sExchange = sSplit[1];
                        if (sSymbol.Length == 0 || sExchange.Length == 0)
                        {
                            bInvalidTokenText = true;
                        }
                    }
                    else
                    {
                        bInvalidTokenText = true;
                    }
                }
                if (!bInvalidTokenText && !MainFrame.IsEmpty(sTokenText))
                {
                    sToken = AppMain.generateToken (sExchange, sSymbol);
                }
                // The old symbol is unsubscribed and kept in PRI_sOldSymbol before ResetScreen
                // nulls PRI_sSymbol; with no symbol loaded this step is skipped.
                if (!MainFrame.IsEmpty(PRI_sSymbol))
                {
                    UnSubscribe(false);
                    PRI_sOldSymbol = PRI_sSymbol;
                    ResetScreen();
                }
                if (!MainFrame.IsEmpty(sTokenText) && !bInvalidTokenText && !MainFrame.IsEmpty(sToken))
                {
                    // A token already in the market store loads at once. Otherwise one symbol
                    // lookup is sent, and PRI_bSymRqSent blocks further lookups until ResetScreen
                    // clears it. The flag holds the FindSymbol result, so a lookup that returns
                    // false can be sent again.
                    if (AppMain.PUB_oMarketStore.Contains(sToken))
                    {
                        PRI_sToken = sToken;
                        LoadChart(sToken);
                    }
                    else if (!PRI_bSymRqSent)
                    {
                        PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, null, true, false);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Joins symbol and exchange with a dot, so ABC and XYZ give ABC.XYZ, and falls back to the
        /// base text while either is null or if building the text throws.
        /// </summary>
        public override string GetTabText()
        {
            try
            {
                if (PRI_sSymbol != null && PRI_sExchange != null)
                {
                    return PRI_sSymbol + "." + PRI_sExchange;
                }
                return base.GetTabText();
            }
            catch
            {
                return base.GetTabText();
            }
        }

        /// <summary>
        /// Returns the window to its no-symbol state: identity, quote and position fields are
        /// nulled, labels and the grid row emptied, bar, order, fill and link collections cleared,
        /// and chart series and drawings removed. An exception is logged, and any steps after the
        /// failing one are skipped. ResetScreenOnIntervalChange is the lighter variant that keeps
        /// the symbol.
        /// </summary>
        private void ResetScreen()
        {
            try
            {
                // Clearing PRI_bSymRqSent lets ProcessToken send a fresh symbol lookup for the
                // next text.
                PRI_bSymRqSent = false;
                PRI_bLoaded = false;
                PRI_bChartLoaded = false;
                PRI_bIntervalChanged = false;
                PRI_bResetTimeOnce = false;
                PRI_sExchKey = null;
                PRI_sSymbol = null;
                PRI_sProduct = null;
                PRI_sExchange = null;
                PRI_sToken = null;
                PRI_sRealToken = null;
                PRI_sRealSymbol = null;
                PRI_sRealExchange = null;
                PRI_sSymbolDesc = null;
                PRI_sTrade = null;
                PRI_sOpen = null;
                PRI_sHigh = null;
                PRI_sLow = null;
                PRI_sVol = null;
                PRI_sConVol = null;
                PRI_dConVol = 0;
                PRI_bNewTrade = false;
                PRI_sRawAvg = null;
                PRI_sRightClickPrice = null;
                PRI_dCurrPosition = 0;
                PRI_oSvRawData = null;
                PRI_bDelayed = false;

                ResizeQty(false);
                SetTradePrice(string.Empty);
                PRI_oLblAskPrice.Text = string.Empty;
                PRI_oLblBidPrice.Text = string.Empty;
                Def.PopulateExchangeLevel(null, null, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, false, decimal.Zero, false);
                EnDisExitPos(true);
                SetDefaultNumPad(1);
                SetUpTimeFilter();

                PRI_oPriceInfo.ClearEverything();
                ResetRevPos();
                PRI_oTxtSymbol.Tag = null;
                PRI_oLblDesc.Text = string.Empty;
                // A title the user set survives the reset; only an unset or generated one is
                // cleared.
                if (!PRI_bTitleUserDefined)
                {
                    PRI_sTitle = null;
                }
                PositionDesc();
                SetWindowText();
                PRI_oLblVol.Text = string.Empty;
                PRI_oLblNetChange.Text = string.Empty;
                SetDefaultQty(decimal.Zero, true, false, "", true);
                try {
                    // Price menu items whose text is not a key of PRI_oIndicators are removed, and
                    // i steps back after RemoveAt so the item shifted into slot i is checked too.
                    // For items A, B, C with only B unknown, B is removed at i 1, i drops to 0,
                    // the loop raises it to 1 and checks C. Any exception ends the pruning
                    // quietly.
                    for (int i = 0; i < PRI_oMnuPrice.DropDownItems.Count; i++) {
                        if (!PRI_oIndicators.ContainsKey (PRI_oMnuPrice.DropDownItems [i].Text)) {
                            PRI_oMnuPrice.DropDownItems.RemoveAt (i);
                            i--;
                        }
                    }
                } catch {}
                PRI_oPnlMenu.Visible = false;
                SetPNL(string.Empty);
                UpdateAvgOpenFillPrice(string.Empty);
                PRI_oLblPosition.Text = string.Empty;
                // Every cell of PRI_oRow is blanked; the row itself stays.
                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                {
                    PRI_oRow.Cells[i].Value = string.Empty;
                }
                PRI_iLastTicks = 0;
                PRI_dInc = 0;
                PRI_oData.Clear();
                PRI_oAllAvgSeries.Clear();
                PRI_oDataCpy.Clear();
                PRI_oModCache.Clear();
                PRI_oBarCache.Clear();
                PRI_oFillCache.Clear();
                PRI_oOrderCache.Clear();
                PRI_oRecordByMarker.Clear();
                // PRI_bCleared is set once the data collections are empty, and a fresh BarData
                // replaces PRI_oPropBar in PRI_oPriceInfo so it no longer refers to the old one.
                PRI_bCleared = true;
                PRI_oPropBar = new BarData();
                PRI_oPriceInfo.SetPropBar(PRI_oPropBar);
                CrossHairsStuck = false;
                PRI_bPropStart = true;
                PRI_bPropAdded = false;
                PRI_bEditPropBar = false;
                PRI_bFakePropBar = false;
                PRI_bNewPropBar = false;
                PRI_bUpdateOrders = false;
                PRI_bUpdateAsk = false;
                PRI_bUpdateBid = false;
                PRI_bUpdateMktData = false;
                PRI_sLastEndMarker = null;
                PRI_sLastBarMarker = null;
                PRI_oChart.ResetBarColors();
                PRI_oChart.ClearAllSeries();
                PRI_oChart.ClearDrawings();
                PRI_oProcessedTill.Clear();
                PRI_oTrendLines.Clear();
                RemoveAskBid(null);
                doRemoveOrdersAndFills();
                PRI_oOrders.Clear();
                PRI_oFills.Clear();
                // EnDisOCO runs only while PRI_bOCO is set, before the OCO links are cleared.
                if (PRI_bOCO)
                {
                    EnDisOCO();
                }
                PRI_oOCOLinks.Clear();
                PRI_oBracketLegs.Clear();
                PRI_oBracketLinks.Clear();
                UpdateWholeCount(true);
                // With PRI_bSpecialLoadedPerm set, the symbol box is emptied and the chart rebuilt
                // to one panel holding a single OHLC series named TRADE.
                if (PRI_bSpecialLoadedPerm)
                {
                    PRI_oPriceInfo.SpecialLoad(false);
                    PRI_oTxtSymbol.Text = "";
                    PRI_oTxtSymbol.Tag = null;
                    PRI_bSpecialLoaded = false;
                    PRI_oSpecialAction = null;
                    PRI_bStaleWindow = false;
                    PRI_oChart.RemoveAllSeries();
                    PRI_oChart.AddChartPanel();
                    PRI_oChart.AddSeries(TRADE, SeriesType.OHLC, 0);
                    try{
                        Control oCh = PRI_oChart;
                        oCh.AllowDrop = true;
                        // Handlers are removed before being added so repeated resets leave each of
                        // the three handlers attached once; removing a handler that was never
                        // added does nothing.
                        oCh.DragOver -= new DragEventHandler (Cht_DragOver);
                        oCh.DragDrop -= new DragEventHandler (Cht_DragDrop);
                        oCh.MouseWheel -= new MouseEventHandler (Cht_MouseWheel);
                        oCh.DragOver += new DragEventHandler (Cht_DragOver);
                        oCh.DragDrop += new DragEventHandler (Cht_DragDrop);
                        oCh.MouseWheel += new MouseEventHandler (Cht_MouseWheel);
                    }catch{}
                }
                // Final order: scroll to the bottom, zero the y scales through
                // ResetAllYScale(false), recalculate the price info, then reapply the scroll
                // window.
                PRI_oChartX.SetBottom(true);
                ResetAllYScale(false);
                PRI_oPriceInfo.Recalculate(true);
                ApplyScroll();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// With bReset false every panel's y scale is set to 0.00001 and 0. With bReset true each
        /// panel is reset, except panel 0 while both PRI_dMin and PRI_dMax differ from -1, so that
        /// panel keeps its scale. The expansion reset runs only when PRI_iDTicks is 0, and the
        /// chart is redrawn afterwards.
        /// </summary>
        private void ResetAllYScale(bool bReset)
        {
            try
            {
                if (!bReset)
                {
                    for (int i = 0; i < PRI_oChart.PanelCount; i++)
                    {
                        PRI_oChart.SetYScale(i, 0.00001, 0);
                    }
                }
                else
                {
                    for (int i = 0; i < PRI_oChart.PanelCount; i++)
                    {
                        if (!(i == 0 && PRI_dMin != -1 && PRI_dMax != -1))
                        {
                            PRI_oChart.ResetYScale(i);
                        }
                    }
                }
                if (PRI_iDTicks == 0)
                {
                    ResetYScaleExpand();
                }
                doUpdateChart(true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Drops bar data, orders and fills and clears the chart series while keeping the symbol
        /// and token fields, so bars can be requested again. Unlike ResetScreen it leaves
        /// PRI_oAllAvgSeries, trend lines and drawings alone and sets PRI_bIntervalChanged. It does
        /// nothing when no token is loaded.
        /// </summary>
        private void ResetScreenOnIntervalChange()
        {
            try
            {
                if (PRI_sToken == null)
                {
                    return;
                }
                CrossHairsStuck = false;
                PRI_bChartLoaded = false;
                PRI_bIntervalChanged = true;
                UnSubscribe(false);
                PRI_iLastTicks = 0;
                PRI_dInc = 0;
                PRI_oData.Clear();
                PRI_oDataCpy.Clear();
                PRI_oModCache.Clear();
                PRI_oBarCache.Clear();
                PRI_oFillCache.Clear();
                PRI_oOrderCache.Clear();
                PRI_bCleared = true;
                doRemoveOrdersAndFills();
                PRI_oFills.Clear();
                PRI_oOrders.Clear();
                // The first, current and last slots get -1 and the RLT slot -2, the values
                // doApplyTimeFilter uses for an unmatched current bar and for a PRI_oPropBar that
                // is not on the chart.
                PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.FIRST);
                PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.CURR);
                PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.LAST);
                PRI_oPriceInfo.PopulateValues(-2, PRI_oPriceInfo.RLT);
                PRI_oPropBar = new BarData();
                PRI_oPriceInfo.SetPropBar(PRI_oPropBar);
                PRI_sTrade = null;
                PRI_bNewTrade = false;
                // The API volume and change values are cleared here, which ResetScreen does not
                // do.
                PRI_sVolAPI = null;
                PRI_sChangeAPI = null;
                PRI_bVolAPI = false;
                PRI_bChangeAPI = false;
                PRI_bPropStart = true;
                PRI_bPropAdded = false;
                PRI_bNewPropBar = false;
                PRI_bEditPropBar = false;
                PRI_bFakePropBar = false;
                PRI_bUpdateOrders = false;
                PRI_bUpdateAsk = false;
                PRI_bUpdateBid = false;
                PRI_sLastEndMarker = null;
                PRI_sLastBarMarker = null;
                PRI_oChart.ResetBarColors();
                PRI_oRecordByMarker.Clear();
                PRI_oChart.ClearAllSeries();
                PRI_oProcessedTill.Clear();
                UpdateWholeCount(true);
                PRI_oChartX.SetBottom(true);
                doUpdateChart(false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Passes the inverse of the stored flag, so the menu check and the series stay in step
        /// through SetMainSeriesVisible.
        /// </summary>
        private void MnuHideMainSeries(object oSender, EventArgs oArgs)
        {
            try
            {
                SetMainSeriesVisible(!PRI_bMainSeriesHidden);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Shows or hides OPEN, HIGH, LOW and CLOSE together, sets the menu check to match, and
        /// stores the state in PRI_bMainSeriesHidden for the next toggle.
        /// </summary>
        private void SetMainSeriesVisible(bool bMainSeriesHidden)
        {
            try
            {
                if (bMainSeriesHidden)
                {
                    PRI_oMnuHideMainSeries.Checked = true;
                }
                else
                {
                    PRI_oMnuHideMainSeries.Checked = false;
                }
                PRI_bMainSeriesHidden = bMainSeriesHidden;
                PRI_oChart.set_SeriesVisible(OPEN, !bMainSeriesHidden);
                PRI_oChart.set_SeriesVisible(HIGH, !bMainSeriesHidden);
                PRI_oChart.set_SeriesVisible(LOW, !bMainSeriesHidden);
                PRI_oChart.set_SeriesVisible(CLOSE, !bMainSeriesHidden);
                doUpdateChart(true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Moves the visible window to start at the scroll value and span PRI_iVisibleRecords,
        /// clamped to the end of the data. With 200 records and 50 visible, a value of 120 shows
        /// 120 to 170, while 160 would pass 200 and so shows 150 to 200; a value of 0 starts at
        /// record 1.
        /// </summary>
        private void HzScroll(object oSender, ScrollEventArgs oArgs)
        {
            try
            {
                CrossHairsStuck = false;
                // End-of-scroll and thumb-position events are ignored; the other scroll event
                // types move the chart.
                if (oArgs.Type == ScrollEventType.EndScroll || oArgs.Type == ScrollEventType.ThumbPosition)
                {
                    return;
                }
                if (oArgs.NewValue + PRI_iVisibleRecords < PRI_oChart.RecordCount)
                {
                    PRI_oChart.FirstVisibleRecord = oArgs.NewValue == 0 ? 1 : oArgs.NewValue;
                    PRI_oChart.LastVisibleRecord = oArgs.NewValue + PRI_iVisibleRecords;
                }
                else
                {
                    PRI_oChart.FirstVisibleRecord = PRI_oChart.RecordCount - PRI_iVisibleRecords;
                    PRI_oChart.LastVisibleRecord = PRI_oChart.RecordCount;
                }
                // When any trend line exists or any of the PRI_bShow flags is set, the
                // PRI_oTmTrend timer is enabled instead of redrawing those lines here.
                if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                {
                    if (!PRI_oTmTrend.Enabled)
                    {
                        PRI_oTmTrend.Enabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ChkMaxClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateMax();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void UpdateRange()
        {
        }

        /// <summary>
        /// Applies the max-records checkbox. Unchecked hides the scroll bar, zeroes the window size
        /// and resets zoom. Checked takes PRI_iVisibleRecords from PRI_oNmMax and fits a window of
        /// that size, anchored on the current last record when all records are visible or the size
        /// shrank, and on the current first record otherwise, then clamps it to 1 and RecordCount.
        /// </summary>
        private void UpdateMax()
        {
            try
            {
                CrossHairsStuck = false;
                if (!PRI_oChkMax.Checked)
                {
                    PRI_oHzScroll.Visible = false;
                    PRI_iVisibleRecords = 0;
                    PRI_oChart.ResetZoom();
                }
                else
                {
                    int iFVR;
                    int iLVR;
                    int iPrevVisibleRecords = PRI_iVisibleRecords;
                    // The new size is stored before the empty-chart return, so it is kept even
                    // when nothing can be moved.
                    PRI_iVisibleRecords = (int)PRI_oNmMax.Value;
                    if (PRI_oChart.RecordCount <= 0 || PRI_oChart.VisibleRecordCount <= 0)
                    {
                        return;
                    }
                    if (PRI_oChart.RecordCount == PRI_oChart.VisibleRecordCount || iPrevVisibleRecords > PRI_iVisibleRecords)
                    {
                        // Anchoring on the last record: with last 20 and size 30, iFVR is -10, so
                        // iLVR becomes 10 + 30 = 40 and iFVR 1, giving records 1 to 40.
                        iLVR = PRI_oChart.LastVisibleRecord;
                        iFVR = iLVR - PRI_iVisibleRecords;
                        if (iFVR < 1)
                        {
                            iLVR = -iFVR + PRI_iVisibleRecords;
                            iFVR = 1;
                        }
                    }
                    else
                    {
                        // Anchoring on the first record: with 100 records, first 80 and size 30,
                        // iLVR is 110, which the clamp below turns into 70 to 100.
                        iFVR = PRI_oChart.FirstVisibleRecord;
                        iLVR = iFVR + PRI_iVisibleRecords;
                    }
                    if (iLVR > PRI_oChart.RecordCount)
                    {
                        iLVR = PRI_oChart.RecordCount;
                        iFVR = iLVR - PRI_iVisibleRecords;
                        if (iFVR < 1)
                        {
                            iFVR = 1;
                        }
                    }
                    PRI_oChart.FirstVisibleRecord = iFVR;
                    PRI_oChart.LastVisibleRecord = iLVR;
                    doUpdateChart(false);
                    if (PRI_oChkMax.Checked)
                    {
                        ApplyScroll();
                    }
                }
                // Overlays are recomputed after either branch, followed by another redraw.
                if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                {
                    UpdateTrendLines();
                    doUpdateChart(false);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// The button applies the filter without forcing, so nothing is rebuilt when the checkbox
        /// and times match the stored settings.
        /// </summary>
        private void BnUpdateFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                doApplyTimeFilter();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Returns the marker of the current bar so it can be found again after a rebuild.
        /// PRI_iCurrBar is a 1-based chart record, so record 5 reads PRI_oData[4]; null comes back
        /// for an empty chart or a bar outside either the chart or PRI_oData.
        /// </summary>
        private string GetLastSelected()
        {
            try
            {
                if (PRI_oChart.RecordCount == 0)
                {
                    return null;
                }
                if(PRI_iCurrBar <= PRI_oChart.RecordCount && (PRI_iCurrBar - 1) < PRI_oData.Count && (PRI_iCurrBar - 1) >= 0)
                {
                    return PRI_oData[PRI_iCurrBar - 1].sTimebarMarker;
                }
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }
        /// <summary>
        /// Finds the bar nearest the middle of the visible window that passes ValidateTime,
        /// searching backward from the middle. The middle is the rounded mean of the first and last
        /// visible records: 11 and 20 give 15.5, which Math.Round's default to-even rounding makes
        /// 16. Returns that bar's offset from the first visible record (here 5) with its date in
        /// dJDate, 0 when the match lies at or before the first visible record, or -1 with dJDate
        /// -1 when none matches or the middle lies past the data.
        /// </summary>
        private int GetiNth(out double dJDate)
        {
            dJDate = -1;
            try
            {
                int iFirstVisibleRecord;
                int iLastVisibleRecord;
                int iNth;
                int iReturnVal = -1;
                iFirstVisibleRecord = PRI_oChart.FirstVisibleRecord;
                iLastVisibleRecord = PRI_oChart.LastVisibleRecord;
                iNth =  (int) Math.Round((iFirstVisibleRecord + iLastVisibleRecord) / 2.0);
                if (iNth - 1 >= PRI_oChart.RecordCount)
                {
                    return iReturnVal;
                }
                if (PRI_oData.Count <= iNth - 1)
                {
                    return iReturnVal;
                }
                if (ValidateTime (PRI_oData[iNth - 1].SSBODay))
                {
                    dJDate = PRI_oChart.GetJDate(CLOSE, iNth);
                    iReturnVal = iNth - iFirstVisibleRecord;
                }
                else
                {
                    // Walks down toward record 1; PRI_oData is 0-based, so record i is PRI_oData[i
                    // - 1].
                    for (int i = iNth; i > 0; i--)
                    {
                        if (ValidateTime (PRI_oData[i - 1].SSBODay))
                        {
                            dJDate = PRI_oChart.GetJDate(CLOSE, i);
                            if (i > iFirstVisibleRecord)
                            {
                                iReturnVal = i - iFirstVisibleRecord;
                            }
                            else
                            {
                                iReturnVal = 0;
                            }
                            break;
                        }
                    }
                }
                return iReturnVal;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return -1;
            }
        }
        /// <summary>
        /// Reads the checkbox and the from and to times as seconds past midnight, 09:30 giving
        /// 34200, and calls FilterTime or UnFilterTime only when forced or when the values differ
        /// from the stored PRI_bFilterTime, PRI_iSecondsFrom and PRI_iSecondsTo. GetiNth runs
        /// first, before the chart changes, and its result is passed along.
        /// </summary>
        private void FilterTimeTimeBars(bool bForce)
        {
            try
            {
                TimeSpan oTime;
                bool bFilterTime;
                int iSecondsFrom;
                int iSecondsTo;
                double dJDate = -1;
                int iNth = GetiNth(out dJDate);
                if (PRI_oTmFilter.PRI_oChkFilter.Checked)
                {
                    bFilterTime = true;
                    oTime = PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay;
                    iSecondsFrom = (int)oTime.TotalSeconds;
                    oTime = PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay;
                    iSecondsTo = (int)oTime.TotalSeconds;
                    if (bForce || PRI_bFilterTime != bFilterTime || PRI_iSecondsFrom != iSecondsFrom || PRI_iSecondsTo != iSecondsTo)
                    {
                        FilterTime(bFilterTime, iSecondsFrom, iSecondsTo, dJDate, iNth);
                    }
                }
                else
                {
                    // With the filter off the stored times are not compared, so changing only the
                    // pickers triggers nothing.
                    bFilterTime = false;
                    if (bForce || PRI_bFilterTime != bFilterTime)
                    {
                        UnFilterTime(dJDate, iNth);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Non-time bars are not rebuilt from PRI_oDataCpy. On a change the data is dropped, the
        /// new settings stored, and bars subscribed and requested again for PRI_iInterval and
        /// PRI_iLookBack.
        /// </summary>
        private void FilterTimeNonTimeBars(bool bForce)
        {
            try
            {
                TimeSpan oTime;
                bool bFilterTime;
                if (PRI_oTmFilter.PRI_oChkFilter.Checked)
                {
                    bFilterTime = true;
                    oTime = PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay;
                    int iSecondsFrom = (int)oTime.TotalSeconds;
                    oTime = PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay;
                    int iSecondsTo = (int)oTime.TotalSeconds;
                    if (bForce || PRI_bFilterTime != bFilterTime || PRI_iSecondsFrom != iSecondsFrom || PRI_iSecondsTo != iSecondsTo)
                    {
                        ResetScreenOnIntervalChange();
                        // Settings are stored before the token check, so with no symbol loaded the
                        // filter state still changes and only the requests are skipped.
                        PRI_bFilterTime = bFilterTime;
                        PRI_iSecondsFrom = iSecondsFrom;
                        PRI_iSecondsTo = iSecondsTo;
                        if (PRI_sToken == null)
                        {
                            return;
                        }
                        GetTimeZone();
                        SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                        GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack);
                    }
                }
                else
                {
                    bFilterTime = false;
                    if (bForce || PRI_bFilterTime != bFilterTime)
                    {
                        ResetScreenOnIntervalChange();
                        PRI_bFilterTime = false;
                        if (PRI_sToken == null)
                        {
                            return;
                        }
                        GetTimeZone();
                        SubscribeBars(PRI_sSymbol, PRI_sExchange, PRI_iInterval);
                        GetNonTimeBars(PRI_sSymbol, PRI_sExchange, PRI_iLookBack);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies the time filter for the current chart type, then restores the price info. The
        /// selected marker is read first because filtering clears PRI_oRecordByMarker and
        /// PRI_oData; if the marker is mapped again its record becomes PRI_iCurrBar, otherwise the
        /// current slot gets -1. The first slot gets record 1, the last RecordCount, and RLT gets
        /// RecordCount only while PRI_oPropBar is on the chart, else -2.
        /// </summary>
        private void doApplyTimeFilter(bool bForce = false)
        {
            try
            {
                string sLastSelected = GetLastSelected();
                bool bFound;
                switch (PRI_oChartType)
                {
                    case ChartType.TIMEBARS:
                        FilterTimeTimeBars(bForce);
                        break;
                    default:
                        FilterTimeNonTimeBars(bForce);
                        break;
                }
                bFound = false;
                if (sLastSelected != null && PRI_oRecordByMarker.ContainsKey(sLastSelected))
                {
                    PRI_iCurrBar = PRI_oRecordByMarker[sLastSelected];
                    PRI_oPriceInfo.PopulateValues(PRI_iCurrBar, PRI_oPriceInfo.CURR);
                    bFound = true;
                }
                if (!bFound)
                {
                    PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.CURR);
                }
                PRI_oPriceInfo.PopulateValues(1, PRI_oPriceInfo.FIRST);
                PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                if (PRI_bPropAdded)
                {
                    PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.RLT);
                }
                else
                {
                    PRI_oPriceInfo.PopulateValues(-2, PRI_oPriceInfo.RLT);
                }
                ToggleInterval(false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Same marker-preserving sequence as doApplyTimeFilter, but the rebuild always goes
        /// through JustHandleEmptyBars and no filter settings are compared or stored.
        /// </summary>
        private void doApplyEmptyFilter()
        {
            try
            {
                string sLastSelected = GetLastSelected();
                bool bFound;
                JustHandleEmptyBars();
                bFound = false;
                if (sLastSelected != null && PRI_oRecordByMarker.ContainsKey(sLastSelected))
                {
                    PRI_iCurrBar = PRI_oRecordByMarker[sLastSelected];
                    PRI_oPriceInfo.PopulateValues(PRI_iCurrBar, PRI_oPriceInfo.CURR);
                    bFound = true;
                }
                if (!bFound)
                {
                    PRI_oPriceInfo.PopulateValues(-1, PRI_oPriceInfo.CURR);
                }
                PRI_oPriceInfo.PopulateValues(1, PRI_oPriceInfo.FIRST);
                PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.LAST);
                if (PRI_bPropAdded)
                {
                    PRI_oPriceInfo.PopulateValues(PRI_oChart.RecordCount, PRI_oPriceInfo.RLT);
                }
                else
                {
                    PRI_oPriceInfo.PopulateValues(-2, PRI_oPriceInfo.RLT);
                }
                ToggleInterval(false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void UpdateLabel()
        {
        }
        /// <summary>
        /// Installs ValidateTime for the stored bounds in seconds past midnight, both inclusive.
        /// When from exceeds to the range wraps midnight: from 79200 to 3600 accepts 82800 and 1800
        /// but rejects 43200. Otherwise both bounds must hold, so equal bounds accept that one
        /// second only. The delegates read the fields when called, but which of the two is
        /// installed is fixed now.
        /// </summary>
        private void InitValidation()
        {
            try
            {
                if (PRI_iSecondsFrom > PRI_iSecondsTo)
                {
                    //Opposite
                    ValidateTime = delegate (int iTime) {
                        if (iTime >= PRI_iSecondsFrom || iTime <= PRI_iSecondsTo)
                        {
                            return true;
                        }
                        return false;
                    };
                }
                else
                {
                    ValidateTime = delegate (int iTime) {
                        if (iTime >= PRI_iSecondsFrom && iTime <= PRI_iSecondsTo)
                        {
                            return true;
                        }
                        return false;
                    };
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Stores the settings, rebuilds ValidateTime and the filter text, and unless PRI_bDaily is
        /// set rebuilds the chart: the chart and PRI_oData are emptied, then each bar of
        /// PRI_oDataCpy that CanAddToChart accepts is appended in order, leaving PRI_oDataCpy
        /// unfiltered for the next change.
        /// </summary>
        private void FilterTime(bool bFilterTime, int iSecondsFrom, int iSecondsTo, double dJDate = -1, int iNth = -1)
        {
            try
            {
                PRI_bFilterTime = bFilterTime;
                PRI_iSecondsFrom = iSecondsFrom;
                PRI_iSecondsTo = iSecondsTo;
                InitValidation();
                UpdateLabel();
                PRI_oTmFilter.UpdateText();
                // With PRI_bDaily the settings are stored but the bars on the chart stay as they
                // are.
                if (PRI_bDaily)
                {
                    return;
                }
                CrossHairsStuck = false;
                PRI_oChart.ResetBarColors();
                PRI_oRecordByMarker.Clear();
                PRI_oChart.ClearAllSeries();
                PRI_oProcessedTill.Clear();
                PRI_oData.Clear();
                // Orders and fills are removed before the rebuild and drawn again by
                // RefreshOrdersAndFills once the bars are back.
                doRemoveOrdersAndFills();
                doUpdateChart(false);
                PRI_bCleared = true;
                BarData oData;
                for (int i = 0; i < PRI_oDataCpy.Count; i++)
                {
                    oData = PRI_oDataCpy[i];
                    if (CanAddToChart(oData))
                    {
                        PRI_oData.Add(oData);
                        AppendValue(oData, false, false);
                    }
                }
                // PRI_oPropBar goes last, after the stored bars. If it is rejected, the prop flags
                // return to their start state so it is no longer treated as on the chart.
                if (PRI_bPropAdded)
                {
                    if (CanAddToChart(PRI_oPropBar))
                    {
                        PRI_oData.Add(PRI_oPropBar);
                        AppendValue(PRI_oPropBar, false, false);
                    }
                    else
                    {
                        PRI_bPropStart = true;
                        PRI_bPropAdded = false;
                        PRI_bEditPropBar = false;
                        PRI_bFakePropBar = false;
                        PRI_bNewPropBar = false;
                    }
                }
                if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                {
                    UpdateTrendLines();
                }
                RefreshOrdersAndFills();
                UpdateRecords(-1, -1, false);
                // The scroll window is reapplied only while the max checkbox is set.
                if (PRI_oChkMax.Checked)
                {
                    ApplyScroll();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Rebuilds PRI_oData and the chart from PRI_oDataCpy through CanAddToChart as FilterTime
        /// does, but leaves the filter settings, ValidateTime, and orders and fills untouched, and
        /// calls UpdateWholeCount(true) before the rebuild.
        /// </summary>
        private void JustHandleEmptyBars()
        {
            try
            {
                CrossHairsStuck = false;
                PRI_oChart.ResetBarColors();
                PRI_oRecordByMarker.Clear();
                PRI_oChart.ClearAllSeries();
                PRI_oProcessedTill.Clear();
                UpdateWholeCount(true);
                PRI_oData.Clear();
                doUpdateChart(false);
                PRI_bCleared = true;
                BarData oData;
                for (int i = 0; i < PRI_oDataCpy.Count; i++)
                {
                    oData = PRI_oDataCpy[i];
                    if (CanAddToChart(oData))
                    {
                        PRI_oData.Add(oData);
                        AppendValue(oData, false, false);
                    }
                }
                if (PRI_bPropAdded)
                {
                    if (CanAddToChart(PRI_oPropBar))
                    {
                        PRI_oData.Add(PRI_oPropBar);
                        AppendValue(PRI_oPropBar, false, false);
                    }
                    else
                    {
                        PRI_bPropStart = true;
                        PRI_bPropAdded = false;
                        PRI_bEditPropBar = false;
                        PRI_bFakePropBar = false;
                        PRI_bNewPropBar = false;
                    }
                }
                if (PRI_oTrendLines.Count > 0 || PRI_bShowBid || PRI_bShowAsk || PRI_bShowTrd || PRI_bShowAOFP)
                {
                    UpdateTrendLines();
                }
                UpdateRecords(-1, -1, false);
                if (PRI_oChkMax.Checked)
                {
                    ApplyScroll();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
