/*
 * Handles the chart form's teardown, a reduced debug-mode layout, the grid's horizontal scroll
 * strip and the third-party indicator menu. On close, UnSubscribeOnClose detaches handlers,
 * disposes helper hosts and leaves the data stores' notify lists, then calls UnSubscribe(true) to
 * release watches, requests and chart events; UnSubscribe(false) releases the current symbol's
 * data but keeps the drag and wheel handlers. Three grid and column events all call
 * EnDisScrollBarGd(), which decides whether the row is wider than the grid and passes the result
 * to its bool overload. Populate3rdPartyIndicators builds one menu item per source and fills
 * validated ones through PopulateIndicators. The click handlers read back the source or indicator
 * keys stored in each item's Tag.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows.Forms;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
using AxSTOCKCHARTXLib;
using STOCKCHARTXLib;
using Microsoft.VisualBasic;
using com.prideren.omne;
using com.prideren.omne.ose;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
namespace com.welteno.gallero
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// After the base call, strips the form down to a debug view: hides most toolbar and
        /// context-menu items, hides the RLT grid column, restyles the symbol box as a request
        /// input and lays a transparent text box over the grid panel. Any exception is logged, and
        /// the steps after the failing one are skipped.
        /// </summary>
        protected override void ShowDisabledInDebugMode()
        {
            try
            {
                base.ShowDisabledInDebugMode();
                ToolStripControlHost oChartTool;
                // Items are hidden by index rather than removed, so Items.Count stays the same
                // throughout the loop.
                for (int lLct = 0; lLct < PRI_oMnuChartTool.Items.Count; lLct++)
                {
                    ToolStripItem oTS = PRI_oMnuChartTool.Items[lLct];
                    if (oTS != PRI_oMnuPriceStyle && oTS != PRI_oTsDiv1 && oTS != PRI_oTsDiv1)
                    {
                        // `as` yields null for items that are not control hosts, and those are
                        // hidden too. Among the hosts, only the one wrapping PRI_oPnlInterval
                        // stays visible.
                        oChartTool = oTS as ToolStripControlHost;
                        if (oChartTool == null || oChartTool.Control != PRI_oPnlInterval)
                            PRI_oMnuChartTool.Items[lLct].Visible = false;
                    }
                }

                for (int lLct = 0; lLct < PRI_oCxtChart2.Items.Count; lLct++)
                {
                    ToolStripItem oTS = PRI_oCxtChart2.Items[lLct];
                    // Only these entries (always-show, hide-headers, colour, series style and
                    // weight, studies, and their separators) stay visible in the context menu.
                    if (oTS != PRI_oMnuAlwaysShow2 && oTS != PRI_oMnuHideHeaders2 && oTS != PRI_oMnuSep156
                        && oTS != PRI_oMnuChartColor && oTS != PRI_oMnuSepCxt0
                        && oTS != PRI_oMnuSeriesStyle && oTS != PRI_oMnuSeriesWeight
                        && oTS != PRI_oMnuSepCxt1 && oTS != PRI_oMnuStudiesAndOverlays)
                        PRI_oCxtChart2.Items[lLct].Visible = false;
                }

                // The column is looked up by the RLT index and cast with `as`. If the cast fails,
                // the next line throws, and the rest of the layout is skipped by the catch below.
                ColumnEx oColumn = PRI_oPriceInfo.GetGrid().Columns[PRI_oPriceInfo.RLT] as ColumnEx;
                oColumn.DoNotShow = true;
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;

                // This hint replaces the normal symbol hint, so the box reads as a request field
                // in debug mode.
                PRI_sHint = "Enter request here...";
                PRI_oTxtSymbol.Parent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // The bold font size goes through Phoenix.ProcessConstFontSize rather than using 9
                // directly.
                PRI_oTxtSymbol.Font = new Font(Font.Name, Phoenix.ProcessConstFontSize(9f), FontStyle.Bold);
                // The symbol box's parent is anchored left and right and sized 8 pixels narrower
                // than the controls panel.
                PRI_oTxtSymbol.Parent.Width = PRI_oPnlControls.Width - 8;
                PRI_oLblMoreInfo.Visible = false;
                PRI_oLblAcc.Visible = false;

                // Until this line runs PRI_oTxtDebug is null, which is why UpdateDebugText checks
                // it before writing.
                PRI_oTxtDebug = new AlphaText();
                PRI_oTxtDebug.Multiline = true;
                PRI_oTxtDebug.BorderStyle = BorderStyle.None;
                // BackAlpha 0 plus the symbol box's BackColor lets the grid area show through
                // behind the silver text.
                PRI_oTxtDebug.BackAlpha = 0;
                PRI_oTxtDebug.BackColor = PRI_oTxtSymbol.BackColor;
                PRI_oTxtDebug.ForeColor = Color.Silver;
                PRI_oTxtDebug.Dock = DockStyle.Fill;
                PRI_oPnlGrid.Controls.Add(PRI_oTxtDebug);

                // The grid panel is narrowed by 32 and shifted 12 right. The controls panel height
                // is divided by 1.4 and truncated by the int cast, for example 140 becomes 100 and
                // 100 becomes 71.
                PRI_oPnlGrid.Width = PRI_oPnlControls.Width - 32;
                PRI_oPnlGrid.Left += 12;
                PRI_oPnlControls.Height = (int)(PRI_oPnlControls.Height / 1.4);

                // Brings the fill-docked debug box in front of the grid panel's other children so
                // it is not covered.
                PRI_oTxtDebug.BringToFront();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Writes to the debug box, and does nothing when ShowDisabledInDebugMode has not created
        /// it.
        /// </summary>
        private void UpdateDebugText(string sText)
        {
            try
            {
                if (PRI_oTxtDebug != null)
                    PRI_oTxtDebug.Text = sText;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the price-info grid as the active grid, or null after logging if the lookup
        /// throws.
        /// </summary>
        public override GridEx GetActiveGrid()
        {
            try
            {
                return PRI_oPriceInfo.GetGrid();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }    
        }

        /// <summary>
        /// A column width change can change whether the row still fits in the grid, so the scroll
        /// strip is re-evaluated.
        /// </summary>
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Showing or hiding a column changes the row width, so the scroll strip is re-evaluated.
        /// </summary>
        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resizing the grid changes the visible width that the row is compared against.
        /// </summary>
        private void PRI_oGdU_SizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns true when the scroll strip is shown. In debug mode it returns false without
        /// touching the strip. The strip is shown only when the grid is narrower than the row and
        /// wider than 25 pixels: a 300-wide grid with a 450-wide row shows it, while a 20-wide grid
        /// hides it even though the row overflows.
        /// </summary>
        private bool EnDisScrollBarGd()
        {
            try
            {
                if (PRI_bDebugMode)
                    return false;

                if (PRI_oGdU.Width < PRI_oRow.Bounds.Width && PRI_oGdU.Width > 25)
                {
                    EnDisScrollBarGd(true);
                    // Repainted only on the show path, so the strip is redrawn for the current
                    // widths.
                    PRI_oPnlHzScrollGd.Invalidate();
                    return true;
                }

                EnDisScrollBarGd(false);
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// PRI_oBnSRight.Visible is the marker for all three controls. When it already matches,
        /// nothing is changed and the z-order is not touched again.
        /// </summary>
        private void EnDisScrollBarGd(bool bVisible)
        {
            try
            {
                if (PRI_oBnSRight.Visible == bVisible)
                    return;

                PRI_oBnSRight.Visible = bVisible;
                PRI_oBnSLeft.Visible = bVisible;
                PRI_oPnlHzScrollGd.Visible = bVisible;

                // Brought to front panel first, then buttons, so both buttons end up above the
                // strip panel.
                if (bVisible)
                {
                    PRI_oPnlHzScrollGd.BringToFront();
                    PRI_oBnSLeft.BringToFront();
                    PRI_oBnSRight.BringToFront();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Form events are attached through InitEvents before the base initialisation runs.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                base.CommonInit();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Calls the given unsubscribe delegate on each entry in list order, ignoring its int
        /// result, then empties the list. If a call throws, the loop stops, the list keeps all its
        /// entries and the exception is logged.
        /// </summary>
        private void ClearWatches(List<WatchInfo> oList, Func<WatchInfo, int> oUnSubscribe)
        {
            try
            {
                for (int lLct = 0; lLct < oList.Count; lLct++)
                    oUnSubscribe(oList[lLct]);

                oList.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Releases the live data for the current symbol. With bClearAll false, the drag and wheel
        /// handlers are re-attached and indicator watches kept, so the form can subscribe again.
        /// With true, chart events and per-symbol indicator watches are released as well.
        /// </summary>
        private void UnSubscribe(bool bClearAll)
        {
            try
            {
                // The subscription count is only adjusted when both symbol and exchange are set.
                if (PRI_sSymbol != null && PRI_sExchange != null)
                    ChangeUSubCount(PRI_sSymbol, PRI_sExchange, WatchNature.UnSubscribe);

                // The flag makes sure RemoveFromCHNotify runs once per tie-in and is reset
                // afterwards.
                if (PRI_bTiedToTimer)
                {
                    AppMain.PUB_oOmneConn.RemoveFromCHNotify(this);
                    PRI_bTiedToTimer = false;
                }
                ClearWatches(PRI_oWatches, AppMain.PUB_oOmneConn.UnSubscribeToBrd);
                ClearWatches(PRI_oWatchesHis, AppMain.PUB_oOmneConn.UnSubscribeToHis);
                if (bClearAll)
                {
                    // Indicator watches for every symbol are dropped only on a full clear.
                    for (int lCt = 0; lCt < PRI_oIndBySymbol.Count; lCt++)
                        ClearWatches(PRI_oIndBySymbol.Values[lCt].IndWatches, AppMain.PUB_oOmneConn.UnSubscribeToInd);
                }

                USubBars();

                InfoText = null;
                // Failures while detaching handlers are swallowed so that request removal below
                // still runs.
                try
                {
                    if (!PRI_bDebugMode)
                    {
                        // Removing before adding keeps at most one copy of each drag and wheel
                        // handler, even when UnSubscribe(false) runs repeatedly. This block is
                        // skipped in debug mode.
                        Control oCh = PRI_oChart;
                        oCh.DragOver -= Cht_DragOver;
                        oCh.DragDrop -= Cht_DragDrop;
                        oCh.MouseWheel -= Cht_MouseWheel;

                        if (!bClearAll)
                        {
                            oCh.DragOver += Cht_DragOver;
                            oCh.DragDrop += Cht_DragDrop;
                            oCh.MouseWheel += Cht_MouseWheel;
                        }
                    }
                    // On a full clear every chart event handler is detached, including in debug
                    // mode, so the chart no longer calls into the form.
                    if (bClearAll)
                    {
                        PRI_oChart.MouseMoveEvent -= Ch_MouseMoveEvent;
                        PRI_oChart.DoubleClickEvent -= Ch_DoubleClickEvent;
                        PRI_oChart.ShowDialog -= Ch_ShowDialog;
                        PRI_oChart.DialogCancel -= Ch_DialogCancel;
                        PRI_oChart.HideDialog -= Ch_HideDialog;
                        PRI_oChart.SeriesMoved -= Ch_SeriesMoved;
                        PRI_oChart.DeleteSeries -= Ch_DeleteSeries;
                        PRI_oChart.OnLButtonDown -= Ch_OnLButtonDown;
                        PRI_oChart.OnRButtonDown -= Ch_OnRButtonDown;
                        PRI_oChart.OnLButtonUp -= Ch_OnLButtonUp;
                        PRI_oChart.PreviewKeyDown -= Ch_PreviewKeyDown;
                        PRI_oChart.PaintEvent -= Ch_PaintEvent;
                        PRI_oChart.ItemRightClick -= Ch_ItemRightClick;
                        PRI_oChart.ItemLeftClick -= Ch_ItemLeftClick;
                        PRI_oChart.ItemDoubleClick -= Ch_ItemDoubleClick;
                        PRI_oChart.EnumIndicator -= Ch_EnumIndicator;
                        PRI_oChart.SelectSeries -= Ch_SelectSeries;
                        PRI_oChart.EnumPriceStyle -= Ch_EnumPriceStyle;
                        PRI_oChart.EnumSeriesEvent -= Ch_EnumSeriesEvent;
                        PRI_oChart.UserDrawingComplete -= Ch_UserDrawingComplete;
                        PRI_oChart.CustomIndicatorNeedData -= Ch_CustomIndicatorNeedData;
                        PRI_oChart.ItemMouseMove -= PRI_oChart_ItemMouseMove;
                        PRI_oChart.Zoom -= Ch_Zoom;
                        PRI_oChart.Scroll -= Ch_Scroll;
                    }
                }
                catch
                { }

                // Each pending request is removed and its field nulled, so a later call skips it.
                // Historical requests use removeHisRequest and the time-zone request uses
                // removeBrdRequest.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }
                if (PRI_oRequestSub != null)
                {
                    AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequestSub);
                    PRI_oRequestSub = null;
                }
                if (PRI_oRequestTz != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequestTz);
                    PRI_oRequestTz = null;
                }
                // Called on every unsubscribe, whether or not anything is pending.
                DelayedRqHandler.RemoveRequest();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Close-time cleanup in a fixed order: base cleanup, price-info release, timers, order
        /// windows, numeric-control handlers, host disposal, store notifications, then
        /// UnSubscribe(true), INT requests and watches, and the caches. In debug mode the
        /// application exits once the last window is gone and the main frame is not visible.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                base.UnSubscribeOnClose();

                if (PRI_oPriceInfo != null)
                {
                    // The chart references are cleared before the price-info object is disposed.
                    PRI_oPriceInfo.SetChart(null, null, null, null);
                    PRI_oPriceInfo.Dispose();
                }
                // Both timers are stopped so they cannot fire into the closing form.
                PRI_oTmTrend.Enabled = false;
                PRI_oTmExitPos.Enabled = false;
                if (PRI_oOBOrder != null)
                {
                    PRI_oOBOrder.OnClose -= OBOrderOnClose;
                    PRI_oOBOrder.OnCancelOCO -= OBOrderOnCancelOCO;
                }
                if (PRI_oOrderModifyDp != null)
                {
                    PRI_oOrderModifyDp.Closing -= OrderModifyDpClosing;
                    PRI_oOrderModifyHost.Dispose();
                }
                // Each group of detachments has its own try with an empty catch, so a failure in
                // one group does not stop the later groups.
                try
                {
                    PRI_oNuQty.Nm.MouseWheel -= Nm_MouseWheel;
                    PRI_oNuQty.OnUpDownClick -= OnUpDownClick;
                    // Controls[0] is read only when the numeric control has at least one child.
                    if (PRI_oNuQty.Nm.Controls.Count > 0)
                        PRI_oNuQty.Nm.Controls[0].MouseClick -= Nm_MouseClick;
                    PRI_oNuQty.Nm.KeyDown -= Nm_KeyDown;
                    PRI_oNuQty.Nm.KeyUp -= Nm_KeyUp;
                    PRI_oNuQty.Nm.ValueChanged -= Nm_ValueChanged;
                }
                catch
                { }
                try
                {
                    if (PRI_oCustomLB != null)
                    {
                        // The custom look-back window is unowned and its handlers detached before
                        // the reference is dropped.
                        PRI_oCustomLB.Owner = null;
                        PRI_oCustomLB.FormClosing -= CustomLB_FormClosing;
                        PRI_oCustomLB.OnLookBackApply -= PRI_oCustomLB_OnLookBackApply;
                        PRI_oCustomLB = null;
                    }
                }
                catch
                { }
                try
                {
                    PRI_oNmMax.Nm.KeyPress -= NmKeyPress;
                    PRI_oNmMax.OnEnterPressed -= NmMaxKeyDown;
                    PRI_oNmMax.Nm.ValueChanged -= NmTxtChanged;

                    PRI_oNmRange.OnEnterPressed -= NmRangeKeyDown;
                    PRI_oNmRange.Nm.ValueChanged -= NmRangeTxtChanged;

                    PRI_oNmTicks.OnEnterPressed -= NmTicksKeyDown;
                    PRI_oNmTicks.Nm.ValueChanged -= NmTickTxtChanged;

                    PRI_oNmVolume.OnEnterPressed -= NmVolumeKeyDown;
                    PRI_oNmVolume.Nm.ValueChanged -= NmVolumeTxtChanged;

                    PRI_oNmMinute.OnEnterPressed -= NmMinuteKeyDown;
                    PRI_oNmMinute.Nm.ValueChanged -= NmMinuteTxtChanged;
                    PRI_oNmMinute.Leave -= NmMinuteLeave;

                    PRI_oNmHour.OnEnterPressed -= NmHourKeyDown;
                    PRI_oNmHour.Nm.ValueChanged -= NmHourTxtChanged;
                    PRI_oNmHour.Leave -= NmHourLeave;

                    PRI_oNmSecond.OnEnterPressed -= NmSecondKeyDown;
                    PRI_oNmSecond.Nm.ValueChanged -= NmSecondTxtChanged;
                    PRI_oNmSecond.Leave -= NmSecondLeave;

                    PRI_oNmWeek.OnEnterPressed -= NmWeekKeyDown;
                    PRI_oNmWeek.Nm.ValueChanged -= NmWeekTxtChanged;
                    PRI_oNmWeek.Leave -= NmWeekLeave;

                    PRI_oNuQty.OnEnterPressed -= NmQtyOnEnterPressed;
                    PRI_oTmFilter.MouseWheel -= DtMouseWheel;
                    PRI_oTmFilter.PRI_oChkFilter.Click -= OnTimeFilterApply;

                    try
                    {
                        PRI_oNmKagRev.TextChanged -= NmKagiValueChanged;
                        PRI_oNmKagRev.KeyPress -= NmKagiKeyPress;
                        PRI_oRdKagPc.Click -= RdKagi_Click;
                        PRI_oRdKagPt.Click -= RdKagi_Click;

                        PRI_oNmRenBox.Nm.TextChanged -= NmRenValueChanged;
                        PRI_oNmRenBox.Nm.KeyPress -= NmRenKeyPress;
                        PRI_oNmTLBLine.Nm.ValueChanged -= NmTLBValueChanged;
                        PRI_oNmTLBLine.Nm.KeyPress -= NmTLBKeyPress;
                        PRI_oNmPFBox.Nm.TextChanged -= NmPFBoxValueChanged;
                        PRI_oNmPFBox.Nm.KeyPress -= NmPFBoxKeyPress;
                        PRI_oNmPFRev.Nm.ValueChanged -= NmPFRevValueChanged;
                        PRI_oNmPFRev.Nm.KeyPress -= NmPFRevKeyPress;
                    }
                    catch
                    { }
                    // Activated is detached only when PRI_bActivateAdded records that it was
                    // attached.
                    if (PRI_bActivateAdded)
                        Activated -= OnActivated;
                    // Each host is disposed only when non-null. All of them sit inside the same
                    // swallowed try, so one failing Dispose skips the hosts after it.
                    if (PRI_oOBOrder != null)
                        PRI_oOBOrder.Dispose();
                    if (Def != null)
                        Def.Dispose();
                    if (PRI_oOrderHost != null)
                        PRI_oOrderHost.Dispose();
                    if (PRI_oQtyHost != null)
                        PRI_oQtyHost.Dispose();
                    if (PRI_oWeightHost != null)
                        PRI_oWeightHost.Dispose();
                    if (PRI_oExpandHost != null)
                        PRI_oExpandHost.Dispose();
                    if (PRI_oTmHost != null)
                        PRI_oTmHost.Dispose();
                    if (PRI_oKagiHost != null)
                        PRI_oKagiHost.Dispose();
                    if (PRI_oTLBHost != null)
                        PRI_oTLBHost.Dispose();
                    if (PRI_oPFHost != null)
                        PRI_oPFHost.Dispose();
                    if (PRI_oRenHost != null)
                        PRI_oRenHost.Dispose();

                    if (PRI_oRangeHost != null)
                        PRI_oRangeHost.Dispose();
                    if (PRI_oTickHost != null)
                        PRI_oTickHost.Dispose();
                    if (PRI_oVolumeHost != null)
                        PRI_oVolumeHost.Dispose();
                    if (PRI_oEmptyBarHost != null)
                        PRI_oEmptyBarHost.Dispose();
                    if (PRI_oHourHost != null)
                        PRI_oHourHost.Dispose();
                    if (PRI_oMinuteHost != null)
                        PRI_oMinuteHost.Dispose();
                    if (PRI_oSecondHost != null)
                        PRI_oSecondHost.Dispose();
                    if (PRI_oWeekHost != null)
                        PRI_oWeekHost.Dispose();
                }
                catch
                { }
                // Removing the form from every store's events and notify lists stops callbacks
                // into it after close.
                AppMain.PUB_oOrderStore.OnWOComplete -= OnWOComplete;
                AppMain.PUB_oPositionStore.OnPosComplete -= OnPosComplete;

                PRI_oWatcher = null;

                AppMain.PUB_oPositionStore.RemoveFromNotifyList(this);
                AppMain.PUB_oFillStore.RemoveFromNotifyList(this);
                AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);
                MainFrame.OnBracketAdded -= OnBracketAdded;
                MainFrame.OnBracketRemoved -= OnBracketRemoved;
                AppMain.PUB_oPositionStore.OnPosComplete -= OnPosComplete;

                AppMain.PUB_oIndInfoHandler.OnGotSources -= OnGotSources;
                SourceHandler.OnLoginSuccess -= OnLoginSuccess;
                OmneConnDetails.OnPolledChanged -= UpdateUpdateFrequency;
                PRI_oGdU.SizeChanged -= PRI_oGdU_SizeChanged;

                // Mouse trapping is released before the full unsubscribe.
                UnTrapMouse();

                // The full clear also detaches chart events and indicator watches, which
                // UnSubscribe(false) would keep.
                UnSubscribe(true);

                ResetRevPos();

                // Each INT request is removed only when it exists.
                if (PRI_oRq1 != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq1);
                if (PRI_oRq2 != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq2);
                if (PRI_oRq3 != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRq3);

                ClearINTWatches();

                PRI_oWatcher = null;
                PRI_oIndWatcher = null;
                PRI_oHisWatcher = null;
                PRI_oTzHandler = null;

                // The switch object is disposed and its reference cleared.
                PRI_oTSwitch.Dispose();
                PRI_oTSwitch = null;

                // Cache clearing is wrapped so a failure in one Clear does not abort the
                // debug-mode exit check.
                try
                {
                    PRI_oData.Clear();
                    PRI_oCache.Clear();
                    PRI_oBarCache.Clear();
                    PRI_oAllAvgSeries.Clear();
                    PRI_oDataCpy.Clear();
                    PRI_oModCache.Clear();

                    PRI_oBarCache.Clear();
                    PRI_oFillCache.Clear();
                    PRI_oOrderCache.Clear();

                    PRI_oRecordByMarker.Clear();
                    PRI_oProcessedTill.Clear();
                    PRI_oTrendLines.Clear();
                    PRI_oOrders.Clear();
                    PRI_oFills.Clear();
                }
                catch
                { }

                // In debug mode the form is the application's window. When no windows remain and
                // the main frame is missing or hidden, the process exits through
                // ApplicationExitNoOSE(false).
                if (PRI_bDebugMode && AppMain.Windows.Count == 0)
                {
                    if (AppMain.PUB_oMainFrame == null || !AppMain.PUB_oMainFrame.Visible)
                        MainFrame.ApplicationExitNoOSE(false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Unsubscribes every non-null INT watch, skipping null entries, then empties the list. An
        /// exception leaves the list uncleared and is logged.
        /// </summary>
        private void ClearINTWatches()
        {
            try
            {
                foreach (WatchInfo oWI in PRI_oIntWatches)
                {
                    if (oWI != null)
                        AppMain.PUB_oOmneConn.UnSubscribeToInt(oWI);
                }

                PRI_oIntWatches.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Leaves the menu unchanged until sources have arrived and at least one exists. Otherwise
        /// it rebuilds the third-party menu with one item per source, showing the source name and
        /// logo and tagged with its key. Validated sources turn IndicatorLED on and get an
        /// indicator submenu; nothing here turns it off.
        /// </summary>
        private void Populate3rdPartyIndicators()
        {
            try
            {
                if (!AppMain.PUB_oIndInfoHandler.PUB_bGotSources)
                    return;

                if (SourceHandler.PUB_oSources.Count == 0)
                    return;

                PRI_oMnuThirdParty.DropDownItems.Clear();
                string sKey;
                SourceData oSource;
                for (int lLct = 0; lLct < SourceHandler.PUB_oSources.Count; lLct++)
                {
                    // Sources are visited by key index, so menu order follows the collection's key
                    // order.
                    sKey = SourceHandler.PUB_oSources.Keys[lLct];
                    oSource = SourceHandler.PUB_oSources[sKey];
                    ToolStripMenuItem oSourceItem = new ToolStripMenuItem(oSource.SourceName, oSource.CompanyLogo, OnSourceClick);
                    oSourceItem.Tag = sKey;
                    PRI_oMnuThirdParty.DropDownItems.Add(oSourceItem);
                    if (oSource.IsValidated)
                    {
                        IndicatorLED = true;
                        PopulateIndicators(sKey, oSourceItem);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the label from the source's LF value: NONE gives "Leader Indicators", Follower
        /// gives "Follower Indicators", and any other value gives "Leader-Follower Indicators". An
        /// unknown source key leaves the text unchanged.
        /// </summary>
        private void UpdateBasedOnUserType(ToolStripMenuItem oItem, string sSource)
        {
            try
            {
                if (!SourceHandler.PUB_oSources.ContainsKey(sSource))
                    return;

                SourceData oSource = SourceHandler.PUB_oSources[sSource];
                if (oSource.LF == LFType.NONE)
                    oItem.Text = "Leader Indicators";
                else if (oSource.LF == LFType.Follower)
                    oItem.Text = "Follower Indicators";
                else
                    oItem.Text = "Leader-Follower Indicators";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }        
        }

        /// <summary>
        /// Rebuilds a source's submenu. Leader-follower sources get one management item and Change
        /// Password. Other sources get one item per indicator, a separator only if there is at
        /// least one indicator, Sentiment Scanner, another separator and Change Password.
        /// </summary>
        private void PopulateIndicators(string sSource, ToolStripMenuItem oItem)
        {
            try
            {
                ToolStripMenuItem oIndItem;
                string sKey;
                SourceData oSource = SourceHandler.PUB_oSources[sSource];
                oItem.DropDownItems.Clear();

                if (oSource.IsLeaderFollower)
                {
                    oIndItem = new ToolStripMenuItem("Leader-Follower Indicators", null, OnLFIndicatorsClick);
                    oIndItem.Tag = sSource;
                    oItem.DropDownItems.Add(oIndItem);
                    UpdateBasedOnUserType(oIndItem, sSource);
                    oItem.DropDownItems.Add(new ToolStripSeparator());

                    ToolStripMenuItem oChgPwd = new ToolStripMenuItem("Change Password", null, OnChangePwdClick);
                    oChgPwd.Tag = sSource;
                    oItem.DropDownItems.Add(oChgPwd);
                }
                else
                {
                    for (int lLct = 0; lLct < oSource.Indicators.Count; lLct++)
                    {
                        sKey = oSource.Indicators.Keys[lLct];
                        oIndItem = new ToolStripMenuItem(oSource.Indicators[sKey].IndicatorName, null, OnIndicatorClick);
                        // The tag holds only the indicator key; OnIndicatorClick reads the source
                        // key from the owner item's tag.
                        oIndItem.Tag = sKey;
                        oItem.DropDownItems.Add(oIndItem);
                    }
                    if (oSource.Indicators.Count > 0)
                        oItem.DropDownItems.Add(new ToolStripSeparator());

                    // The scanner item has no Tag. Its handler reads the source key from the
                    // parent item, which Populate3rdPartyIndicators tagged.
                    oItem.DropDownItems.Add(new ToolStripMenuItem("Sentiment Scanner", null, OnNewsScannerClick));
                    oItem.DropDownItems.Add(new ToolStripSeparator());

                    ToolStripMenuItem oChgPwd = new ToolStripMenuItem("Change Password", null, OnChangePwdClick);
                    oChgPwd.Tag = sSource;
                    oItem.DropDownItems.Add(oChgPwd);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The Tag is the source key set in PopulateIndicators. The password window is owned by
        /// this form and shown modelessly.
        /// </summary>
        private void OnChangePwdClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripItem oItem = oSender as ToolStripItem;
                string sSource = oItem.Tag as string;
                ChangeIndPassword oChgPwd = new ChangeIndPassword(sSource);
                oChgPwd.Owner = this;
                oChgPwd.Show();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A missing tag or a source that is no longer registered shows "Invalid source" instead of
        /// opening the window.
        /// </summary>
        private void OnLFIndicatorsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripItem oItem = oSender as ToolStripItem;
                string sKey = oItem.Tag as string;
                if (sKey == null || !SourceHandler.PUB_oSources.ContainsKey(sKey))
                {
                    AppMain.pMessage("Invalid source");
                    return;
                }
                // The window comes from ManageIndicators.Instance for this source, then is shown,
                // selected and focused to bring it forward.
                ManageIndicators oManageWin = ManageIndicators.Instance(sKey);
                oManageWin.Show();
                oManageWin.Select();
                oManageWin.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnNewsScannerClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripItem oItem = oSender as ToolStripItem;
                ToolStripItem oOwner = oItem.OwnerItem;
                string sSource = oOwner.Tag as string;
                // The scanner receives the parent's source key, the fixed "TRIND" argument, this
                // form's account key and its Attached value.
                new NewsScanner(sSource, "TRIND", PRI_sAccKey, Attached).Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Combines two tags: the indicator key on the clicked item and the source key on its
        /// owner, then adds that indicator to the chart.
        /// </summary>
        private void OnIndicatorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripItem oCurItem = oSender as ToolStripItem;
                ToolStripItem oSourceItem = oCurItem.OwnerItem;
                string sSource;
                string sIndicator = oCurItem.Tag as string;
                sSource = oSourceItem.Tag as string;
                Add3rdPartyIndicator(sSource, sIndicator);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
