/*
 * Keeps the order-book grid in step with an OmneBookKeeper that is fed by request/reply responses.
 * HandleDataRR creates the keeper on first use, routes image, order book, tick table and
 * volume-at-price responses into it, and calls CreateBook once the keeper turns ready.
 * HandleTimer, HandleTimerManual and HandleOB then copy bid, ask and trade changes from the keeper
 * into grid rows while holding a lock on the keeper, clearing its change lists once they are
 * drawn. PrepareFillPrices resets the form state for a new book, and GrowBook saves price alerts
 * and quantities so the first refresh of the next book can restore the alerts. The remaining
 * helpers compute the display centre and the max-level and best-volume markers on grid rows.
 */
using System;
using com.prideren.zenderix;
using com.prideren.omne.ose;
using com.prideren.omne.om;                  //use the base classes
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        /// <summary>
        /// Marshals itself onto the UI thread, then refreshes the order display through
        /// doUpdateOrders, but only when PRI_oStops holds at least one entry.
        /// </summary>
        private void HandleBracketStopRRFinish()
        {
            try
            {
                if (InvokeRequired)
                {
                    // BeginInvoke queues this same method on the UI thread and returns at once;
                    // when the queued call runs, InvokeRequired is false and it falls through to
                    // the work below.
                    BeginInvoke(new System.Action(HandleBracketStopRRFinish));
                    return;
                }
                // The form can lose its handle between queueing and running; without a handle
                // there is no grid to update.
                if (!IsHandleCreated) return;
                if (PRI_oStops.Count > 0) doUpdateOrders();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Forwards a broadcast message to this window once per broadcast stream sequence number.
        /// For example, two notifications that both arrive while the sequence number is 41 lead to
        /// only one forwarded message.
        /// </summary>
        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                long l = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                // PRI_iSeqNo holds the last sequence number that was acted on, so a repeat of that
                // number means this broadcast was already forwarded.
                if (PRI_iSeqNo == l) return;
                PRI_iSeqNo = l;
                // Nothing is sent unless the window handle exists; the message object goes as a
                // GCHandle in LParam of message 1026, so the receiving side recovers oMnm from
                // that handle.
                if (IsHandleCreated) User32Local.SendMessage(Handle, 1026, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Adds handling to the form's message loop in two phases: one before the base handling,
        /// which can change focus or drop the message, and one after it, which reacts to the window
        /// state that results.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case 528:
                        // For message 528 with WParam 513, focus is taken off the active control
                        // when the mouse lies outside that control.
                        if (oMsg.WParam.ToInt32() == 513)
                        {
                            Control oCon;
                            if (PRI_oVibrato.InVibe)
                            {
                                // While PRI_oVibrato.InVibe is set and the cursor is inside
                                // PRI_oPnlDown, this return also skips base.WndProc, so the
                                // message is not processed at all.
                                if (PRI_oPnlDown.ClientRectangle.Contains(PRI_oPnlDown.PointToClient(Control.MousePosition))) return;
                            }
                            oCon = ActiveControl;
                            if (oCon != null)
                            {
                                // The mouse position is converted into the control's own
                                // coordinates before the test; setting ActiveControl to null
                                // removes focus from the form's controls.
                                if (!oCon.ClientRectangle.Contains(oCon.PointToClient(Control.MousePosition))) ActiveControl = null;
                            }
                        }
                        break;
                }
                // The second switch runs after base handling so that WindowState already reflects
                // what the message did.
                base.WndProc(ref oMsg);
                switch (oMsg.Msg)
                {
                    case 274:
                        // PRI_oWindowState holds an earlier state; a change from Minimized to
                        // Normal or Maximized repositions the grid through DoPositionLTP.
                        if ((PRI_oWindowState == FormWindowState.Minimized && WindowState == FormWindowState.Maximized) ||
                                (PRI_oWindowState == FormWindowState.Minimized && WindowState == FormWindowState.Normal)) DoPositionLTP();
                        break;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Looks in the first message of an image response for a tick-type string, then either
        /// subscribes to a tick table for it or tells the book keeper to ignore tick tables; both
        /// branches end by requesting volume at price. Any exception is swallowed without logging.
        /// </summary>
        private void LookTickTypeInMrvRsp(OMRequest oRq)
        {
            try
            {
                int iRps, iRpCode, iMsgs;
                string sTickType;
                OMResponse oRp;
                OMNM oNm;
                IList aMsgs;
                WatchInfo oWatch;
                // The early returns for no responses, a nonzero response code or an empty message
                // list leave PRI_bLookTickTblInMrvRsp set, so HandleDataRR runs this again on the
                // next image response.
                if ((iRps = oRq.OMgetRpCount()) <= 0) return;
                oRp = oRq.OMgetRp(0);
                if ((iRpCode = oRp.OMgetRpCode()) != 0) return;
                aMsgs = oRp.OMgetRpMsgs();
                if (aMsgs.Count == 0) return;
                oNm = (OMNM)aMsgs[0];
                // Cleared only once a message is in hand, so the lookup is done for one message
                // only.
                PRI_bLookTickTblInMrvRsp = false;
                // Field 54167 is read as a string and, when it is not empty, is passed as the
                // third key value of the subscription, after the symbol and the exchange.
                if (oNm.OMgetFieldCount(54167) > 0)
                {
                    sTickType = oNm.OMgetDataString(54167, 0);
                    if (!String.IsNullOrEmpty(sTickType))
                    {
                        // HandleDataRR reads PRI_bIgnoreTickTbl only when it creates a new keeper,
                        // so this flag affects keepers created later.
                        PRI_bIgnoreTickTbl = false;
                        // The subscription and the change to PRI_oWatches run on the UI thread.
                        // GetVolAtPrice is called after the subscription, so the tick table
                        // request goes out first.
                        BeginInvoke(new System.Action(() =>
                        {
                            AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 10100, 10101, 54167 },
                                                                 new string[] { PRI_sSymbol, PRI_sExchange, sTickType },
                                                                 PRI_oRqHandler,
                                                                 ClientRequests.CLNT_TICKTABLE_RQ,
                                                                 null,
                                                                 out oWatch,
                                                                 1);
                            PRI_oWatches.Add(oWatch);
                            GetVolAtPrice();
                        }));
                        return;
                    }
                }
                // With no tick type, the form flag and the existing keeper are both set to ignore
                // the tick table, and volume at price is requested at once.
                PRI_bIgnoreTickTbl = true;
                PRI_oBookKeeper.ignoreTickTbl();
                BeginInvoke(new System.Action(GetVolAtPrice));
            }
            catch
            { }
        }
        /// <summary>
        /// Flattens the keys of PRI_oPriceAlertUp, then those of PRI_oPriceAlertDown, into a new
        /// PRI_oPriceAlerts list, so they outlive PrepareFillPrices, which clears both lists. For
        /// example, up keys {101.5, 102} and down key {99} give [101.5, 102, 99].
        /// </summary>
        private void CopyAlerts()
        {
            try
            {
                int i;
                // When both alert lists are empty, no new list is made and any earlier
                // PRI_oPriceAlerts is kept.
                if (PRI_oPriceAlertUp.Count == 0 && PRI_oPriceAlertDown.Count == 0) return;
                PRI_oPriceAlerts = new List<double>();
                for (i = 0; i < PRI_oPriceAlertUp.Count; i++) PRI_oPriceAlerts.Add(PRI_oPriceAlertUp.Keys[i]);
                for (i = 0; i < PRI_oPriceAlertDown.Count; i++) PRI_oPriceAlerts.Add(PRI_oPriceAlertDown.Keys[i]);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Re-creates each saved alert price through TrySetPriceAlert2, in the order saved, then
        /// drops the list so the alerts are applied only once. It is called from the first-time
        /// branches of HandleTimer and HandleTimerManual.
        /// </summary>
        private void ApplySavedAlerts()
        {
            try
            {
                int i;
                if (PRI_oPriceAlerts == null || PRI_oPriceAlerts.Count == 0) return;
                for (i = 0; i < PRI_oPriceAlerts.Count; i++) TrySetPriceAlert2(PRI_oPriceAlerts[i]);
                PRI_oPriceAlerts.Clear();
                PRI_oPriceAlerts = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Remembers the default-button quantity and the quantity spinner value; a zero value never
        /// overwrites an earlier saved quantity. For example, with the spinner at 0, PRI_mSvQty
        /// keeps its previous value.
        /// </summary>
        private void SaveQty()
        {
            try
            {
                if (PRI_oBnDefault.Tag != null)
                {
                    // The Tag has to hold a boxed decimal; any other type makes the cast throw,
                    // and the exception is logged below.
                    decimal mQty = (decimal)PRI_oBnDefault.Tag;
                    if (mQty != 0) PRI_mSvDefQty = mQty;
                }
                if (PRI_oNuQty.Value != 0) PRI_mSvQty = PRI_oNuQty.Value;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Captures the alerts and the quantities first, then calls ProcessToken for the symbol
        /// currently in the text box with its flag set to true. HandleTimer queues this method with
        /// BeginInvoke when a new trade is reported.
        /// </summary>
        private void GrowBook()
        {
            try
            {
                CopyAlerts();
                SaveQty();
                ProcessToken(PRI_oTxtSymbol.Text, true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Writes every message of the first response to LogRR, but only when that response has
        /// code 0; otherwise, or when there are no responses, nothing is logged.
        /// </summary>
        public static void DumpFromRequest(OMRequest oReq)
        {
            try
            {
                int iRps, iRpCode, iMsgs;
                OMResponse oRp;
                OMNM oNm;
                IList aMsgs;
                if ((iRps = oReq.OMgetRpCount()) > 0)
                {
                    oRp = oReq.OMgetRp(0);
                    if ((iRpCode = oRp.OMgetRpCode()) == 0)
                    {
                        aMsgs = oRp.OMgetRpMsgs();
                        for (iMsgs = 0; iMsgs < aMsgs.Count; iMsgs++)
                        {
                            oNm = (OMNM)aMsgs[iMsgs];
                            LogRR.UpdateLog(oNm, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Entry point for request/reply data. It creates the book keeper on first use and routes
        /// each response to the keeper by request name, logging the request and its response
        /// messages when LogRR is on.
        /// </summary>
        private void HandleDataRR(WatchInfo oWatch)
        {
            try
            {
                OMRequest oReq;
                string sRq;
                bool bReady;
                oReq = oWatch.getRqObj();
                sRq = oReq.OMgetRequest();
                bReady = false;
                // PRI_bFirstTime2 makes the keeper get created once. The ignore flags are applied
                // right after enableDeltas, before any data reaches the keeper.
                if (PRI_bFirstTime2)
                {
                    PRI_oBookKeeper = new OmneBookKeeper();
                    PRI_oBookKeeper.enableDeltas();
                    PRI_bFirstTime2 = false;
                    if (PRI_bIgnoreTickTbl) PRI_oBookKeeper.ignoreTickTbl();
                    if (PRI_bIgnoreOrderBook) PRI_oBookKeeper.ignoreOrderBook();
                }
                // Readiness is recorded before this response is applied, so the test at the end
                // catches only the change from not ready to ready caused by this response.
                bReady = PRI_oBookKeeper.ready();
                if (sRq == ClientRequests.CLNT_IMAGE_RQ)
                {
                    if (LogRR.PUB_bIsOn)
                    {
                        LogRR.UpdateLog(oReq.OMgetRqNM(), true);
                        DumpFromRequest(oReq);
                    }
                    // The tick-type lookup runs before setRefData, and only while
                    // PRI_bLookTickTblInMrvRsp is still set.
                    if (PRI_bLookTickTblInMrvRsp) LookTickTypeInMrvRsp(oReq);
                    PRI_oBookKeeper.setRefData(oReq);
                    HandleDataMrv(oReq);
                }
                else if (sRq == ClientRequests.CLNT_GET_ORDER_BOOK)
                {
                    if (LogRR.PUB_bIsOn)
                    {
                        LogRR.UpdateLog(oReq.OMgetRqNM(), true);
                        DumpFromRequest(oReq);
                    }
                    // An order-book failure is swallowed here, so the readiness test at the end
                    // still runs.
                    try
                    {
                        if (!PRI_bIgnoreOrderBook) PRI_oBookKeeper.setOrderBook(oReq);
                    }
                    catch { }
                }
                else if (sRq == ClientRequests.CLNT_TICKTABLE_RQ)
                {
                    if (LogRR.PUB_bIsOn)
                    {
                        LogRR.UpdateLog(oReq.OMgetRqNM(), true);
                        DumpFromRequest(oReq);
                    }
                    PRI_oBookKeeper.setTickTbl(oReq);
                }
                else if (sRq == "get_volume_at_price")
                {
                    if (LogRR.PUB_bIsOn)
                    {
                        LogRR.UpdateLog(oReq.OMgetRqNM(), true);
                        DumpFromRequest(oReq);
                    }
                    PRI_oBookKeeper.setVolTraded(oReq);
                }
                // For example, if the keeper was not ready before this response and the tick table
                // response makes it ready, CreateBook runs; later responses see bReady as true and
                // do not call it again.
                if (PRI_oBookKeeper.ready() && !bReady) CreateBook();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Checks the structure of a volume-at-price response. It returns false when there are no
        /// responses, when the response code is neither 0 nor 14, or when any message has unequal
        /// counts of fields 6 and 56980. Code 14 returns true without reading any messages.
        /// </summary>
        public bool setVolTraded(OMRequest oRq)
        {
            int iRps, iRpCode, iMsgs, iPriceCount, iVolCount, i;
            OMResponse oRp;
            OMNM oNm;
            IList aMsgs;
            string sPrice, sVol;
            double dPrice = 0;
            int iVol;
            bool bIsImage = false;
            if ((iRps = oRq.OMgetRpCount()) <= 0) return false;
            oRp = oRq.OMgetRp(0);
            // A code of 0 is treated as a full image whose messages are read; code 14 passes
            // through to return true.
            if ((iRpCode = oRp.OMgetRpCode()) == 0) bIsImage = true;
            else if ((iRpCode = oRp.OMgetRpCode()) != 14) return false;
            if (bIsImage)
            {
                aMsgs = oRp.OMgetRpMsgs();
                for (iMsgs = 0; iMsgs < aMsgs.Count; iMsgs++)
                {
                    oNm = (OMNM)aMsgs[iMsgs];
                    iVolCount = oNm.OMgetFieldCount(6);
                    iPriceCount = oNm.OMgetFieldCount(56980);
                    // Fields 6 and 56980 have to pair one to one. For example, 5 values in field 6
                    // against 4 in field 56980 make the whole call return false, even after
                    // earlier messages matched.
                    if (iVolCount != iPriceCount) return false;
                    for (i = 0; i < iVolCount; i++)
                    {
                        sPrice = oNm.OMgetDataString(6, i);
                        sVol = oNm.OMgetDataString(56980, i);
                        try
                        {
                            // Values from field 6 are parsed as doubles and those from field 56980
                            // as ints; a pair that fails to parse is skipped and the loop goes on.
                            dPrice = Convert.ToDouble(sPrice);
                            iVol = Convert.ToInt32(sVol);
                        }
                        catch { }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Redraws the whole book from full copies of the keeper's bids and asks, under the same
        /// keeper lock that HandleOB and GetCenterLocked take. bInit chooses between SetCurTrade
        /// and UpdateCurTrade and skips the blanking of old cells.
        /// </summary>
        public void HandleTimerManual(bool bInit = false)
        {
            try
            {
                lock (PRI_oBookKeeper)
                {
                    int iRow, i;
                    DataRow oDr;
                    Cell oCell;
                    bool bNewTrade;
                    if (!PRI_oBookKeeper.ready()) return;
                    if (!PRI_bFilled) return;
                    if (!PRI_oGrid.IsHandleCreated) return;
                    // When SetClearOBHold returns true, the pass ends before anything is drawn.
                    if (SetClearOBHold()) return;
                    if (PRI_bFilled && !bInit)
                    {
                        for (i = 0; i < PRI_iRows; i++)
                        {
                            oDr = PRI_oGrid.DataRows[i];
                            oCell = oDr.Cells[GDHBIDVOLUME];
                            // A count cell is cleared only when its volume cell has text; because
                            // of the as-string test, a non-string value counts as empty and stays
                            // in place.
                            if (!String.IsNullOrEmpty(oCell.Value as string)) { oCell.Value = String.Empty; oCell.ResetBackColor(); oCell = oDr.Cells[GDHBIDCOUNT]; oCell.Value = String.Empty; oCell.ResetBackColor(); }
                            oCell = oDr.Cells[GDHASKVOLUME];
                            if (!String.IsNullOrEmpty(oCell.Value as string)) { oCell.Value = String.Empty; oCell.ResetBackColor(); oCell = oDr.Cells[GDHASKCOUNT]; oCell.Value = String.Empty; oCell.ResetBackColor(); }
                        }
                    }
                    // The max-level markers go back to -1, the unset value, before the levels are
                    // drawn again.
                    PRI_iMaxAsk = -1;
                    PRI_iMaxBid = -1;
                    SetCurBids(PRI_oBookKeeper.bidsCopy());
                    SetCurAsks(PRI_oBookKeeper.asksCopy());
                    // The change lists are cleared after the full copy, because every level has
                    // just been drawn; otherwise a later HandleTimer would draw them again as
                    // changes.
                    PRI_oBookKeeper.clearChangedBids();
                    PRI_oBookKeeper.clearChangedAsks();
                    if (bInit) SetCurTrade(out bNewTrade);
                    else UpdateCurTrade(out bNewTrade);
                    if (PRI_bShowTotal)
                    {
                        SetBidSize(PRI_sBidSizeHold, true);
                        SetBidCount(PRI_sBidCountHold, true);
                        SetAskSize(PRI_sAskSizeHold, true);
                        SetAskCount(PRI_sAskCountHold, true);
                    }
                    SetCurVol_Split_PriceAlert_MP();
                    SetHolds();
                    UpdateBestBidVols();
                    UpdateBestAskVols();
                    // After PrepareFillPrices sets PRI_bFirstTime, the first pass restores the
                    // saved alerts and positions the grid through DoPositionLTP; later passes
                    // recentre on GetCenter.
                    if (PRI_bFirstTime)
                    {
                        ApplySavedAlerts();
                        DoPositionLTP();
                        PRI_bFirstTime = false;
                    }
                    else PositionCenter(GetCenter());
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void SetTotalVol(SortedList oList)
        {
        }
        /// <summary>
        /// Takes a snapshot of the keeper's changes under the lock, clears them, and only then
        /// draws from the snapshot, so the lock is not held while the UI thread draws.
        /// </summary>
        public void HandleOB()
        {
            AMessage oMsg;
            RackEntry oTrade;
            // These guards run before the lock is taken; PRI_bFilled is false from
            // PrepareFillPrices until the grid is filled.
            if (!PRI_bFilled) return;
            if (!PRI_oBookKeeper.ready()) return;
            lock (PRI_oBookKeeper)
            {
                oMsg = new AMessage();
                oMsg.bids = PRI_oBookKeeper.changedBids();
                oMsg.asks = PRI_oBookKeeper.changedAsks();
                // lastTradeEqv is read before setLastTradeEqv, so oPrevTrade is the trade as of
                // the previous HandleOB and oTrade is the current one.
                oMsg.oPrevTrade = PRI_oBookKeeper.lastTradeEqv();
                oMsg.oTrade = PRI_oBookKeeper.tradeEqv();
                PRI_oBookKeeper.clearChangedBids();
                PRI_oBookKeeper.clearChangedAsks();
                PRI_oBookKeeper.setLastTradeEqv();
            }
            HandleOB(oMsg);
        }
        private void HandleOB(AMessage oMsg)
        {
            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has drawn the snapshot before this call
                // returns.
                Invoke(new System.Action<AMessage>(HandleOB), new object[] { oMsg });
                return;
            }
            SetChangedBids(oMsg.bids);
            SetChangedAsks(oMsg.asks);
            bool bTmpNewTrade;
            UpdateCurTrade(oMsg.oTrade, oMsg.oPrevTrade, out bTmpNewTrade);
            PositionCenter(GetCenter());
        }
        /// <summary>
        /// Draws only what changed in the keeper since the last pass, apart from the first pass
        /// after PrepareFillPrices, which draws all levels the way HandleTimerManual does.
        /// </summary>
        public void HandleTimer()
        {
            try
            {
                lock (PRI_oBookKeeper)
                {
                    bool bNewTrade;
                    if (!PRI_oBookKeeper.ready()) return;
                    if (!PRI_bFilled) return;
                    if (!PRI_oGrid.IsHandleCreated) return;
                    if (SetClearOBHold()) return;
                    // SetHolds runs on every pass that gets past the guards, even when nothing in
                    // the book changed.
                    SetHolds();
                    // When nothing changed, the pass stops here, so lean price, VWAP and
                    // recentring are skipped as well.
                    if (!PRI_oBookKeeper.bidChanged() && !PRI_oBookKeeper.askChanged() && !PRI_oBookKeeper.tradeChanged()) return;
                    if (PRI_oBookKeeper.tradeChanged())
                    {
                        UpdateCurTrade(out bNewTrade);
                        if (bNewTrade)
                        {
                            // This return leaves the bid and ask changes uncleared. GrowBook runs
                            // later on the UI thread, after this lock is released.
                            BeginInvoke(new MethodInvoker(GrowBook));
                            return;
                        }
                        SetCurVol_Split_PriceAlert_MP();
                        UpdateNetChangeAndTotalVol(PRI_sNetChangeHold, PRI_sTotVolumeHold, true);
                    }
                    SetLeanPrice(PRI_sLeanPriceHold);
                    UpdateVwap(PRI_sVwapHold);
                    if (PRI_bFirstTime)
                    {
                        PRI_iMaxAsk = -1;
                        PRI_iMaxBid = -1;
                        SetCurBids(PRI_oBookKeeper.bidsCopy());
                        SetCurAsks(PRI_oBookKeeper.asksCopy());
                        PRI_oBookKeeper.clearChangedBids();
                        PRI_oBookKeeper.clearChangedAsks();
                        if (PRI_bShowTotal)
                        {
                            SetBidSize(PRI_sBidSizeHold, true);
                            SetBidCount(PRI_sBidCountHold, true);
                            SetAskSize(PRI_sAskSizeHold, true);
                            SetAskCount(PRI_sAskCountHold, true);
                        }
                        ApplySavedAlerts();
                        DoPositionLTP(GetCenter());
                        PRI_bFirstTime = false;
                    }
                    else
                    {
                        // Each side is handled only when it changed: the max-level marker moves
                        // first, then the changed levels and best volume are drawn, and that
                        // side's change list is cleared last.
                        if (PRI_oBookKeeper.bidChanged())
                        {
                            SetMaxBids();
                            SetChangedBids(PRI_oBookKeeper.changedBids());
                            UpdateBestBidVols();
                            if (PRI_bShowTotal)
                            {
                                SetBidSize(PRI_sBidSizeHold, true);
                                SetBidCount(PRI_sBidCountHold, true);
                            }
                            PRI_oBookKeeper.clearChangedBids();
                        }
                        if (PRI_oBookKeeper.askChanged())
                        {
                            SetMaxAsks();
                            SetChangedAsks(PRI_oBookKeeper.changedAsks());
                            UpdateBestAskVols();
                            if (PRI_bShowTotal)
                            {
                                SetAskSize(PRI_sAskSizeHold, true);
                                SetAskCount(PRI_sAskCountHold, true);
                            }
                            PRI_oBookKeeper.clearChangedAsks();
                        }
                        PositionCenter(GetCenter());
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Finds the display row of the bid level that is PRI_iMaxLevels-th among set entries,
        /// counting from the array end. For example, with PRI_iMaxLevels 3 and set entries at
        /// indices 9, 7, 6 and 2, the count reaches 3 at index 6.
        /// </summary>
        private void SetMaxBids(RackEntry[] oBids = null)
        {
            try
            {
                int i, iD, iCount;
                if (!PRI_bMaxLevels) return;
                // A limit of 0 puts the bid marker on display row 0.
                if (PRI_iMaxLevels == 0)
                {
                    PRI_iMaxBid = 0;
                    return;
                }
                if (oBids == null) oBids = PRI_oBookKeeper.peekBids();
                for (i = oBids.Length - 1, iCount = 0; i >= 0; i--)
                {
                    if (oBids[i].PRO_bSet)
                    {
                        if (++iCount >= PRI_iMaxLevels)
                        {
                            iD = BookToDisplay(oBids[i].PRO_iRow);
                            // Every volume cell between the old and the new marker row, both
                            // included, is repainted so that the cells on both sides of the move
                            // redraw. For example, a move from 10 to 12 repaints rows 10, 11 and
                            // 12.
                            if (PRI_iMaxBid < iD)
                            {
                                InvalidateCell(PRI_iMaxBid, iD, GDHBIDVOLUME);
                                PRI_iMaxBid = iD;
                            }
                            else if (PRI_iMaxBid > iD)
                            {
                                InvalidateCell(iD, PRI_iMaxBid, GDHBIDVOLUME);
                                PRI_iMaxBid = iD;
                            }
                            return;
                        }
                    }
                }
                // When fewer set levels exist than the limit, the marker becomes -1 and no cells
                // are repainted.
                PRI_iMaxBid = -1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Same as SetMaxBids for the ask side, except that it counts set entries from the start of
        /// the array.
        /// </summary>
        private void SetMaxAsks(RackEntry[] oAsks = null)
        {
            try
            {
                int i, iD, iCount;
                if (!PRI_bMaxLevels) return;
                if (PRI_iMaxLevels == 0)
                {
                    // A limit of 0 puts the ask marker on the last display row.
                    PRI_iMaxAsk = PRI_iRows - 1;
                    return;
                }
                if (oAsks == null) oAsks = PRI_oBookKeeper.peekAsks();
                for (i = 0, iCount = 0; i < oAsks.Length; i++)
                {
                    if (oAsks[i].PRO_bSet)
                    {
                        if (++iCount >= PRI_iMaxLevels)
                        {
                            iD = BookToDisplay(oAsks[i].PRO_iRow);
                            if (PRI_iMaxAsk < iD)
                            {
                                InvalidateCell(PRI_iMaxAsk, iD, GDHASKVOLUME);
                                PRI_iMaxAsk = iD;
                            }
                            else if (PRI_iMaxAsk > iD)
                            {
                                InvalidateCell(iD, PRI_iMaxAsk, GDHASKVOLUME);
                                PRI_iMaxAsk = iD;
                            }
                            return;
                        }
                    }
                }
                PRI_iMaxAsk = -1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Repaints one column for rows iStart to iEnd, both included, skipping rows outside 0 to
        /// PRI_iRows - 1. For example, (-1, 2) repaints rows 0, 1 and 2; a start greater than the
        /// end repaints nothing.
        /// </summary>
        private void InvalidateCell(int iStart, int iEnd, int iCell)
        {
            try
            {
                int iR;
                for (iR = iStart; iR <= iEnd; iR++) if (iR >= 0 && iR < PRI_iRows) PRI_oGrid.DataRows[iR].Cells[iCell].Invalidate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void Grow()
        {
            try
            {
                // The last-row and best-row markers go back to -1; GetCenterManual turns a
                // midpoint of two -1 markers into 0.
                PRI_iLast = -1;
                PRI_oGrid.MidValue = PRI_iLast;
                PRI_iLastBestBid = -1;
                PRI_iLastBestAsk = -1;
                if (NeedToGrow(PRI_oBookKeeper.bids(), PRI_oBookKeeper.asks(), PRI_oBookKeeper.tradeEqv()))
                    BeginInvoke(new MethodInvoker(GrowBook));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }

        }
        private bool NeedToGrow(RackEntry[] aBids, RackEntry[] aAsks, RackEntry oTrade)
        {
            return false;
        }
        /// <summary>
        /// Resets the layout values and the fill flags, and empties the order, trade, OCO and alert
        /// collections before a new book is filled. PRI_bFilled false makes both timers and
        /// HandleOB return early, and PRI_bFirstTime true sends the next timer pass to its
        /// first-time branch.
        /// </summary>
        private void PrepareFillPrices()
        {
            try
            {
                PRI_iRows = -1;
                PRI_iRows_W_LIM = -1;
                PRI_iCurr = -1;
                PRI_iRowHeight = -1;
                PRI_bCurrOutside = false;
                PRI_dCenter = 0;
                PRI_dRowNum = 0;
                PRI_bDoCenter = false;
                PRI_bFirstTime = true;
                PRI_bFilled = false;
                PRI_iSelRow = -1;
                PRI_oAvgCell = null;
                PRI_oOpenCell = null;
                PRI_sRawAvg = String.Empty;
                PRI_oSettCell = null;
                PRI_sRawSett = String.Empty;
                PRI_oLeanCell = null;
                PRI_oLeanNextCell = null;
                PRI_oLimitList.Clear();
                PRI_oStopList.Clear();
                PRI_oTouchList.Clear();
                PRI_oOrderOprIds.Clear();
                PRI_oTradesInPeriod.Clear();
                PRI_oTradesInPeriodMP.Clear();
                // The collections are emptied even without a grid handle; only the grid rows below
                // need the handle. PRI_oPriceAlerts is not touched, so the copy made by CopyAlerts
                // survives.
                PRI_oSsboeOpen.Clear();
                PRI_oLimitRows.Clear();
                PRI_oStopRows.Clear();
                PRI_oTouchRows.Clear();
                PRI_oOCOLinks.Clear();
                PRI_oOCOValid.Clear();
                PRI_oOCOLinksAll.Clear();
                PRI_oOCOLinksAllTp.Clear();
                PRI_oPriceAlertUp.Clear();
                PRI_oPriceAlertDown.Clear();
                if (!PRI_oGrid.IsHandleCreated) return;
                PRI_oGrid.DataRows.Clear();
                PRI_oGrid.ShowFocusRectangle = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Returns GetCenter under the keeper lock for callers that do not already hold it, and 0
        /// if an exception is logged.
        /// </summary>
        private double GetCenterLocked()
        {
            try
            {
                lock (PRI_oBookKeeper)
                {
                    return GetCenter();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }
        /// <summary>
        /// Averages the display rows of the best ask and the best bid on the sides that have depth.
        /// It falls back to the trade's row, then to the display row of book row 0. For example,
        /// ask at 10 and bid at 13 give 11.5; a bid at 7 alone gives 7.
        /// </summary>
        private double GetCenter()
        {
            try
            {
                double d;
                int iNum = 0, iDen = 0;
                if (PRI_oBookKeeper.askDepth() > 0)
                {
                    // The ask term assigns iNum rather than adding to it, because it is the first
                    // term.
                    iNum = BookToDisplay(PRI_oBookKeeper.bestAskRow());
                    iDen++;
                }
                if (PRI_oBookKeeper.bidDepth() > 0)
                {
                    iNum += BookToDisplay(PRI_oBookKeeper.bestBidRow());
                    iDen++;
                }
                if (iDen == 0)
                {
                    RackEntry oTrade = PRI_oBookKeeper.tradeEqv();
                    if (oTrade != null && oTrade.PRO_bSet)
                    {
                        iNum = BookToDisplay(oTrade.PRO_iRow);
                        iDen++;
                    }
                }
                if (iDen == 0)
                {
                    iNum = BookToDisplay(0);
                    iDen++;
                }
                d = ((double)iNum) / iDen;
                // A negative average is clamped to 0.
                if (d < 0) return 0;
                return d;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }
        /// <summary>
        /// Midpoint of the last best rows that SetBestVolsManual stored. For example, ask 10 and
        /// bid 13 give 11.5; ask -1 and bid 4 give 1.5. The 2d divisor keeps the division in
        /// floating point.
        /// </summary>
        private double GetCenterManual()
        {
            try
            {
                double d = (PRI_iLastBestAsk + PRI_iLastBestBid) / 2d;
                if (d < 0) return 0;
                return d;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }
        /// <summary>
        /// Keeps the best ask volume in the Tag of the GDHTOTALTRADEVOL cell on the best ask row.
        /// It clears the Tag on the row the best ask left and repaints a cell only when its value
        /// changes.
        /// </summary>
        private void UpdateBestAskVols()
        {
            try
            {
                int iD, iLast;
                iLast = BookToDisplay(PRI_oBookKeeper.lastAskRow());
                iD = BookToDisplay(PRI_oBookKeeper.bestAskRow());
                long lVol;
                Cell oCell;
                if (iLast != iD)
                {
                    if (iLast >= 0 && iLast < PRI_iRows)
                    {
                        oCell = PRI_oGrid.DataRows[iLast].Cells[GDHTOTALTRADEVOL];
                        oCell.Tag = null;
                        oCell.Invalidate();
                    }
                    // setLastAskRow records the current best row, so the next call compares
                    // against it.
                    PRI_oBookKeeper.setLastAskRow();
                }
                if (iD >= 0 && iD < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[iD].Cells[GDHTOTALTRADEVOL];
                    // A volume of 0 is stored as null, so a row with no volume shows nothing. The
                    // Tag must hold null or a boxed long for the cast in the comparison.
                    long? iV = ((lVol = PRI_oBookKeeper.bestAskVol()) == 0 ? null : (long?)lVol);
                    // An equal value skips the repaint; for example, a volume of 0 against a Tag
                    // that is already null does nothing.
                    if ((long?)oCell.Tag != iV)
                    {
                        oCell.Tag = iV;
                        oCell.Invalidate();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Mirror of UpdateBestAskVols for the best bid, writing to the same GDHTOTALTRADEVOL
        /// column.
        /// </summary>
        private void UpdateBestBidVols()
        {
            try
            {
                int iD, iLast;
                iLast = BookToDisplay(PRI_oBookKeeper.lastBidRow());
                iD = BookToDisplay(PRI_oBookKeeper.bestBidRow());
                long lVol;
                Cell oCell;
                if (iLast != iD)
                {
                    if (iLast >= 0 && iLast < PRI_iRows)
                    {
                        oCell = PRI_oGrid.DataRows[iLast].Cells[GDHTOTALTRADEVOL];
                        oCell.Tag = null;
                        oCell.Invalidate();
                    }
                    PRI_oBookKeeper.setLastBidRow();
                }
                if (iD >= 0 && iD < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[iD].Cells[GDHTOTALTRADEVOL];
                    long? iV = ((lVol = PRI_oBookKeeper.bestBidVol()) == 0 ? null : (long?)lVol);
                    if ((long?)oCell.Tag != iV)
                    {
                        oCell.Tag = iV;
                        oCell.Invalidate();
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Writes the best ask and bid volumes into the cells of the column named Volume on their
        /// rows and repaints them every time. Previous rows are not tracked, so an old best row
        /// keeps its Tag.
        /// </summary>
        private void SetBestVols()
        {
            try
            {
                int iAsk = BookToDisplay(PRI_oBookKeeper.bestAskRow());
                int iBid = BookToDisplay(PRI_oBookKeeper.bestBidRow());
                Cell oCell;
                long lVol;
                if (iAsk >= 0 && iAsk < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[iAsk].Cells["Volume"];
                    // A volume of 0 becomes null; any other value is stored as a boxed long.
                    oCell.Tag = (lVol = PRI_oBookKeeper.bestAskVol()) == 0 ? null : (object)lVol;
                    oCell.Invalidate();
                }
                if (iBid >= 0 && iBid < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[iBid].Cells["Volume"];
                    oCell.Tag = (lVol = PRI_oBookKeeper.bestBidVol()) == 0 ? null : (object)lVol;
                    oCell.Invalidate();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Same as SetBestVols, but it also stores the best rows in PRI_iLastBestAsk and
        /// PRI_iLastBestBid, which GetCenterManual averages.
        /// </summary>
        private void SetBestVolsManual()
        {
            try
            {
                PRI_iLastBestAsk = BookToDisplay(PRI_oBookKeeper.bestAskRow());
                PRI_iLastBestBid = BookToDisplay(PRI_oBookKeeper.bestBidRow());
                Cell oCell;
                long lVol;
                if (PRI_iLastBestAsk >= 0 && PRI_iLastBestAsk < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[PRI_iLastBestAsk].Cells["Volume"];
                    oCell.Tag = (lVol = PRI_oBookKeeper.bestAskVol()) == 0 ? null : (object)lVol;
                    oCell.Invalidate();
                }
                if (PRI_iLastBestBid >= 0 && PRI_iLastBestBid < PRI_iRows)
                {
                    oCell = PRI_oGrid.DataRows[PRI_iLastBestBid].Cells["Volume"];
                    oCell.Tag = (lVol = PRI_oBookKeeper.bestBidVol()) == 0 ? null : (object)lVol;
                    oCell.Invalidate();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

    }

}
