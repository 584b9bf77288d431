/*
 * Fetches fill history for the chosen accounts in pages and shows it in a master grid whose detail
 * grids copy its column layout. GetData and the Get More link send one request per account through
 * GetPerfHistory, counting requests in PRI_iRqCount. notify takes the replies, possibly off the UI
 * thread: HandleData buffers each data reply as a FillRecord in PRI_oTrades, and end or no-data
 * replies are counted in PRI_iRpCount. When the two counts meet, HandleDataEnd moves the buffer
 * into the grid, keeps per-account paging in AccFillData and shows the Get More link if any
 * account has more records. ShowMsg locks the fetch controls while a batch is open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class FillHistory : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region Code
        #region WINDOW-CONTROLS-EVENTS

        /// <summary>
        /// Copies the layout of the master grid onto the detail grid of the first data row,
        /// matching columns by field name. Each detail column takes its master column's visible
        /// index, visibility, sort direction and width. With no data rows, or no detail grid on the
        /// first row, it does nothing.
        /// </summary>
        private void SyncDetailColumns()
        {
            try
            {
                int iWidth;
                // Width taken off the detail column that matches the master's first visible
                // column. A master width of 100 gives a detail width of 83.
                const int iExtra = 17;

                if (PRI_oGrid.DataRows.Count == 0)
                {
                    return;
                }

                // Only the first row's first detail grid is read and changed.
                DataRow oParentRow = PRI_oGrid.DataRows[0];
                DetailGrid oDetailGrid;

                if (oParentRow.DetailGrids.Count > 0)
                {
                    oDetailGrid = oParentRow.DetailGrids[0] as DetailGrid;
                }
                else
                {
                    return;
                }

                Column oCol;
                string sFirstCol = this.PRI_oGrid.FirstVisibleColumn.FieldName;

                foreach (Column oDtCol in oDetailGrid.Columns)
                {
                    // The master column is looked up by the detail column's field name. An
                    // exception anywhere in this loop stops it, leaves the later detail columns
                    // unchanged and is only logged.
                    oCol = this.PRI_oGrid.Columns[oDtCol.FieldName];

                    oDtCol.VisibleIndex = oCol.VisibleIndex;
                    oDtCol.Visible = oCol.Visible;
                    oDtCol.SortDirection = oCol.SortDirection;
                    iWidth = oCol.Width;
                    if (oDtCol.FieldName == sFirstCol)
                    {
                        iWidth -= iExtra;
                    }
                    oDtCol.Width = iWidth;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// The detail columns are synced first, then the change is passed on to
        /// Gd_FirstVisibleColumnChanged.
        /// </summary>
        private void GdFirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
                Gd_FirstVisibleColumnChanged(oSender, oArgs);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// This handler and the two below react to a master column change by resyncing every detail
        /// column, not just the one that changed.
        /// </summary>
        private void oColumn_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// One-shot handler. It reads the DetailGrid left in the timer's Tag and records the field
        /// names of its first and last visible columns, in visible order, in PRI_sFirstCol and
        /// PRI_sLastCol.
        /// </summary>
        private void TmOnceTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The timer turns itself off on the first tick, so each setting of Tag is handled
                // once.
                PRI_oTmOnce.Enabled = false;
                DetailGrid oDetailGrid;

                if (PRI_oTmOnce.Tag != null)
                {
                    oDetailGrid = (DetailGrid)PRI_oTmOnce.Tag;
                }
                else
                {
                    return;
                }

                // Tag is cleared so that a later tick with no new grid returns early.
                PRI_oTmOnce.Tag = null;

                PRI_sFirstCol = null;
                Column oCol;

                // Each visible column overwrites PRI_sLastCol, so the last one wins. If no column
                // is visible, PRI_sFirstCol stays null and PRI_sLastCol keeps its earlier value.
                for (int i = 0; i < oDetailGrid.Columns.Count; i++)
                {
                    oCol = oDetailGrid.Columns.GetColumnAtVisibleIndex(i);

                    if (oCol.Visible)
                    {
                        if (PRI_sFirstCol == null)
                        {
                            PRI_sFirstCol = oCol.FieldName;
                        }
                        PRI_sLastCol = oCol.FieldName;
                    }
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Checks the date range only when both bounds are ticked. If only one is ticked, GetData
        /// runs without these checks.
        /// </summary>
        private void BnGetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oChkFrom.Checked && PRI_oChkTo.Checked)
                {
                    if (PRI_oDtpFrom.Dtp.Value > PRI_oDtpTo.Dtp.Value)
                    {
                        AppMain.pMessage("From date is greater than To date");
                        return;
                    }

                    // Days counts whole days of the raw picker values, so 31 days passes and 32 is
                    // rejected. 31 days plus some hours also passes.
                    if ((PRI_oDtpTo.Dtp.Value - PRI_oDtpFrom.Dtp.Value).Days > 31)
                    {
                        AppMain.pMessage("Date range exceeds one month");
                        return;
                    }
                }

                GetData();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Starts a new batch. It clears every result of the last one, takes a snapshot of the date
        /// settings and sends one request per account.
        /// </summary>
        private void GetData()
        {
            try
            {
                string sDtFrom = null;
                string sDtTo = null;

                // This guard repeats the order check in BnGetClick, so a reversed range never
                // reaches the server.
                if (PRI_oChkFrom.Checked && PRI_oChkTo.Checked && PRI_oDtpFrom.Dtp.Value > PRI_oDtpTo.Dtp.Value)
                {
                    return;
                }

                ShowMsg("Fetching...");

                // The grid rows, the tag list, the trade buffer and the per-account paging are all
                // cleared. A new batch therefore starts at index 0 for every account.
                PRI_oGrid.DataRows.Clear();
                PRI_oTagListFill.Clear();
                PRI_oTrades.Clear();
                PRI_oAccFillData.Clear();

                PRI_iRqCount = 0;
                PRI_iRpCount = 0;
                // The checkbox and date state is copied into fields, so later control edits don't
                // change the snapshot taken here.
                PRI_bFrom = PRI_oChkFrom.Checked;
                PRI_oFrom = PRI_oDtpFrom.Dtp.Value.Date;
                PRI_bTo = PRI_oChkTo.Checked;
                PRI_oTo = PRI_oDtpTo.Dtp.Value.Date;

                if (PRI_bFrom)
                {
                    // An unticked bound stays null, and GetPerfHistory then leaves its parameter
                    // out of the request.
                    sDtFrom = PRI_oFrom.ToString("yyyyMMdd");
                }
                if (PRI_bTo)
                {
                    sDtTo = PRI_oTo.ToString("yyyyMMdd");
                }


                for (int i = 0; i < PRI_oAccounts.Count; i++)
                {
                    GetPerfHistory(PRI_oAccounts[i].K, "batch", sDtFrom, sDtTo);
                }

                // No request went out, for example when no account was found in the store. No
                // reply will come, so the controls are unlocked here.
                if (PRI_iRqCount == 0)
                {
                    ShowMsg(null);
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Builds and sends one show_fill_history request for an account, starting at iStartIndex.
        /// An account key missing from PUB_oAccountStore sends nothing and is not counted.
        /// </summary>
        private void GetPerfHistory(string sAccKey, string sUsrMsg, string sDtFrom, string sDtTo, int iStartIndex = 0)
        {
            try
            {
                OmneRequestParams oReqPrm;
                AccountRecord oAccRec;

                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec))
                {
                    return;
                }

                // The count goes up before sending. notify ends the batch only when PRI_iRpCount
                // reaches this value.
                PRI_iRqCount++;

                OmneRequestInfo oRequest = new OmneRequestInfo();
                oRequest.PUB_sRequestName = "show_fill_history";

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 54013;
                oReqPrm.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 54014;
                oReqPrm.PUB_sValue = oAccRec.Get(6);
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 54008;
                oReqPrm.PUB_sValue = oAccRec.Get(24);
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                if (sDtFrom != null)
                {
                    oReqPrm = new OmneRequestParams();
                    oReqPrm.PUB_iMnmIdKey = 53002;
                    oReqPrm.PUB_sValue = sDtFrom;
                    oRequest.PUB_oRequestParams.Add(oReqPrm);
                }
                if (sDtTo != null)
                {
                    oReqPrm = new OmneRequestParams();
                    oReqPrm.PUB_iMnmIdKey = 53003;
                    oReqPrm.PUB_sValue = sDtTo;
                    oRequest.PUB_oRequestParams.Add(oReqPrm);
                }

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 20001;
                oReqPrm.PUB_sValue = "trade_date";
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 32760;
                // The tag, "batch" from GetData or "single" from Get More, goes out with the
                // request.
                oReqPrm.PUB_sValue = sUsrMsg;
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 10112;
                oReqPrm.PUB_sValue = iStartIndex.ToString();
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                oReqPrm = new OmneRequestParams();
                oReqPrm.PUB_iMnmIdKey = 54020;
                // PRI_iMAX_REC + 1 is sent with the start index. HandleDataEnd then treats an
                // account that returns more than PRI_iMAX_REC records as having more to fetch.
                oReqPrm.PUB_sValue = (PRI_iMAX_REC + 1).ToString();
                oRequest.PUB_oRequestParams.Add(oReqPrm);

                // sAccKey is given as the request context, and notify reads it back from oContext
                // as a string. PRI_oRequest holds only the most recently sent request.
                AppMain.PUB_oOmneConn.putINTRequest(oRequest, this, sAccKey, out PRI_oRequest);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private enum Alert
        {
            Red,
            Yellow,
            Green
        }

        /// <summary>
        /// Paging state for one account. iStart is the index the next Get More request starts from.
        /// iCameCount counts the records taken in the current batch. bShowMore marks an account
        /// that returned more than a page. oFills holds the fills already shown, keyed by the page
        /// key, so repeats are dropped.
        /// </summary>
        public class AccFillData
        {
            public string sAccKey;
            public bool bShowMore;
            public int iStart;
            public int iCameCount;
            public Dictionary<string, FillRecord> oFills = new Dictionary<string, FillRecord>();

            public AccFillData(string sAccKey)
            {
                this.sAccKey = sAccKey;
            }
        }

        /// <summary>
        /// Callback for every reply. Data replies are buffered through HandleData and are not
        /// counted. Only end-type replies raise PRI_iRpCount, so the batch ends once each request
        /// has had its last reply.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iRet;
                string sMsg;

                // doInitialCheck sorts the reply: 0, -1 or a NODATA message end the request's
                // stream, and anything else is treated as data.
                iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iRet == 0)
                {
                    PRI_iRpCount++;
                    // The finished request is taken off the connection before the count is
                    // checked.
                    AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);

                    if (PRI_iRpCount == PRI_iRqCount)
                    {
                        ShowMsg(null);
                        // A zero result from the initial check ends the batch: records buffered
                        // for other accounts are filled, then the not-supported message is shown.
                        HandleDataEnd(oContext as string, null, null);
                        ShowError();
                    }

                    return;
                }
                else if (iRet == -1 || sMsg == StringTable.NODATA)
                {
                    // An end of data or an empty result still counts as the request's reply, so
                    // one account with no fills does not hold up the batch.
                    PRI_iRpCount++;
                    AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);

                    if (PRI_iRpCount == PRI_iRqCount)
                    {
                        HandleDataEnd(oContext as string, oMnm.OMgetDataString(32760, 0), oOMReq.OMgetRqNM().OMgetDataString(10112, 0));
                    }

                    return;
                }

                // Any other result is one fill record, which goes into PRI_oTrades to wait for
                // HandleDataEnd.
                HandleData(oMnm);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Moves the buffered records into the grid on the UI thread. It counts records per account
        /// against PRI_iMAX_REC to decide paging, then clears the buffer.
        /// </summary>
        private void HandleDataEnd(string sAccKeyEnd, string sUsrMsg, string sStartIndex)
        {
            try
            {
                // BeginInvoke queues the call behind any HandleData calls already made on the UI
                // thread, so all buffered records are present when the loop runs.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string, string, string>(HandleDataEnd), sAccKeyEnd, sUsrMsg, sStartIndex);
                    return;
                }

                ShowMsg("Loading...");
                // DoEvents lets the "Loading..." label paint before the loop, which may be long.
                Application.DoEvents();

                // Without a grid handle, nothing is loaded and PRI_oTrades keeps its records.
                if (!PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                #region Method content

                FillRecord oTrade;
                AccFillData oAccData;
                string sAccKey;
                string sVenue;
                string sPgKey;
                bool bShowMore = false;
                ReadOnlyDataRowList oRows;

                for (int i = 0; i < PRI_oTrades.Count; i++)
                {
                    oTrade = PRI_oTrades[i];
                    sAccKey = oTrade.Get(51);
                    sVenue = oTrade.Get(52);
                    // The page key joins fields 28, 16 and 52. HandleData stores the value read
                    // from message field 10311 in 28 and the generated token in 52, so sVenue here
                    // holds the token.
                    sPgKey = oTrade.Get(28) + oTrade.Get(16) + sVenue;

                    if (!PRI_oAccFillData.TryGetValue(sAccKey, out oAccData))
                    {
                        oAccData = new AccFillData(sAccKey);
                        PRI_oAccFillData.Add(sAccKey, oAccData);
                    }

                    // Duplicates also count toward iCameCount, because the count is raised before
                    // the key check.
                    oAccData.iCameCount++;

                    // The record after a full page is not shown. It marks the account for Get More
                    // and moves iStart on by a page: with PRI_iMAX_REC of 50, records 1 to 50 are
                    // added, and the 51st sets iStart from 0 to 50 and resets the count.
                    if (oAccData.iCameCount > PRI_iMAX_REC)
                    {
                        bShowMore = true;
                        oAccData.bShowMore = true;
                        oAccData.iStart += PRI_iMAX_REC;
                        oAccData.iCameCount = 0;
                    }
                    else
                    {
                        oAccData.bShowMore = false;

                        // A page key already shown is skipped, so a repeat record is neither
                        // stored nor redrawn.
                        if (!oAccData.oFills.ContainsKey(sPgKey))
                        {
                            oAccData.oFills.Add(sPgKey, oTrade);
                            doPopulateAFill(sPgKey, oTrade, false);
                        }
                    }
                }

                // The link shows if any account in the batch had more, even when others did not.
                if (bShowMore)
                {
                    PRI_oLblGetMore.Visible = true;
                }
                else
                {
                    PRI_oLblGetMore.Visible = false;
                }

                // The buffer is emptied so the next batch or Get More starts with no records.
                PRI_oTrades.Clear();

                ShowMsg(null);

                // After loading, the top row in sort order is scrolled into view.
                oRows = PRI_oGrid.GetSortedDataRows(true);

                if (oRows.Count > 0)
                {
                    oRows[0].BringIntoView();
                }

                #endregion

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Adds a single fill outside the batch flow. The fill must pass the account filter and
        /// CanShowCurrent. Unlike HandleDataEnd, it passes the record to doPopulateAFill even when
        /// its key is already in oFills.
        /// </summary>
        private void HandleTrade(string sKey, FillRecord oTrade)
        {
            try
            {
                #region Method content
                string sAccKey;
                string sVenue;
                AccFillData oAccData;
                bool bIsFirst = false;


                if (oTrade == null)
                {
                    return;
                }

                sAccKey = oTrade.Get(51);
                if (!AppMain.PUB_oAccountStore.Qualify(sAccKey, PRI_oFilter, PRI_oFilterKw))
                {
                    return;
                }

                if (!CanShowCurrent(oTrade))
                {
                    return;
                }

                // bIsFirst is true only when the top sorted row is the first visible row. It is
                // passed to doPopulateAFill.
                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);
                if (oRows.Count > 0 && oRows[0] == PRI_oGrid.FirstVisibleRow)
                {
                    bIsFirst = true;
                }

                sVenue = oTrade.Get(22);

                if (!PRI_oAccFillData.TryGetValue(sAccKey, out oAccData))
                {
                    oAccData = new AccFillData(sAccKey);
                    PRI_oAccFillData.Add(sAccKey, oAccData);
                }

                if (!oAccData.oFills.ContainsKey(sKey))
                {
                    oAccData.oFills.Add(sKey, oTrade);
                }

                doPopulateAFill(sKey, oTrade, bIsFirst);

                #endregion
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Turns one data reply into a FillRecord and adds it to PRI_oTrades. Replies without the
        /// exchange (10101), symbol (10100) and 10311 fields are dropped.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                // Invoke, unlike BeginInvoke, blocks until the record is buffered. Each data reply
                // is therefore in PRI_oTrades before notify can post HandleDataEnd for a later end
                // reply.
                if (InvokeRequired)
                {
                    Invoke(new Action<OMNM>(HandleData), oMnm);
                    return;
                }

                FillRecord oTrd;
                string sAccountKey;
                string sExch = string.Empty;
                string sSym = string.Empty;
                string sTok = string.Empty;
                string sVen = string.Empty;

                // Each row of the map pairs a FillRecord field (column 0) with a message field
                // (column 1). Fields absent from the message are left unset.
                int[,] iFldMap = FillStore.PUB_iFieldMapBRD;
                sAccountKey = AppMain.GenerateAccKey(oMnm);

                if (oMnm.OMgetFieldCount(10101) > 0 &&
                    oMnm.OMgetFieldCount(10100) > 0 &&
                    oMnm.OMgetFieldCount(10311) > 0)
                {
                    sExch = oMnm.OMgetDataString(10101, 0);
                    sSym = oMnm.OMgetDataString(10100, 0);
                    sTok = AppMain.generateToken(sExch, sSym);
                    sVen = oMnm.OMgetDataString(10311, 0);
                }
                else
                {
                    return;
                }

                oTrd = new FillRecord();
                {
                    int iLen = iFldMap.GetLength(0);
                    for (int i = 0; i < iLen; i++)
                    {
                        if (oMnm.OMgetFieldCount(iFldMap[i, 1]) > 0)
                            oTrd.Set(iFldMap[i, 0], oMnm.OMgetDataString(iFldMap[i, 1], 0));
                    }
                }
                // These values are set after the map, so they replace anything the map wrote to
                // fields 52, 51 and 28.
                oTrd.Set(52, sTok);
                oTrd.Set(51, sAccountKey);
                oTrd.Set(28, sVen);

                if(oMnm.OMgetFieldCount(50100) > 0)
                {
                    // Field 48 is filled only when 50100 is present, converted with
                    // GetDateTimeFromBOE.
                    oTrd.Set(48, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
                }

                if (oMnm.OMgetFieldCount(54247) > 0)
                    oTrd.Set(32, oMnm.OMgetDataString(54247, 0));

                PRI_oTrades.Add(oTrd);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Requests the next page for each account marked bShowMore, from that account's iStart.
        /// The grid and oFills are kept, so new rows add to those already shown.
        /// </summary>
        private void MnuGetMoreClick(object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                string sDtFrom = null;
                string sDtTo = null;

                PRI_oTrades.Clear();
                PRI_iRqCount = 0;
                PRI_iRpCount = 0;

                foreach (KeyValuePair<string, AccFillData> oKV in PRI_oAccFillData)
                {
                    if (oKV.Value.bShowMore)
                    {
                        oKV.Value.iCameCount = 0;

                        // The message and the date snapshot are set on the first request of this
                        // click only. They read the controls as they are now, so a range edited
                        // since the last fetch is used.
                        if (PRI_iRqCount == 0)
                        {
                            ShowMsg("Fetching data...");

                            PRI_bFrom = PRI_oChkFrom.Checked;
                            PRI_oFrom = PRI_oDtpFrom.Dtp.Value.Date;
                            PRI_bTo = PRI_oChkTo.Checked;
                            PRI_oTo = PRI_oDtpTo.Dtp.Value.Date;

                            if (PRI_bFrom)
                            {
                                sDtFrom = PRI_oFrom.ToString("yyyyMMdd");
                            }
                            if (PRI_bTo)
                            {
                                sDtTo = PRI_oTo.ToString("yyyyMMdd");
                            }
                        }

                        // Accounts no longer in the store send nothing here and stay marked.
                        GetPerfHistory(oKV.Value.sAccKey, "single", sDtFrom, sDtTo, oKV.Value.iStart);
                    }
                }

                // If no account was marked or sent, nothing will reply, so the controls are
                // unlocked.
                if (PRI_iRqCount == 0)
                {
                    ShowMsg(null);
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// A non-empty message shows the label and disables the fetch panel and the Get More link,
        /// so no second batch can start while replies are counted. A null or empty message hides
        /// the label and turns the controls back on.
        /// </summary>
        private void ShowMsg(string sMsg)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string>(ShowMsg), sMsg);
                    return;
                }

                if (!string.IsNullOrEmpty(sMsg))
                {
                    PRI_oLblMsg.Text = sMsg;
                    PRI_oLblMsg.Visible = true;
                    PRI_oPnlGet.Enabled = false;
                    PRI_oLblGetMore.Enabled = false;
                }
                else
                {
                    PRI_oLblMsg.Text = sMsg;
                    PRI_oLblMsg.Visible = false;
                    PRI_oPnlGet.Enabled = true;
                    PRI_oLblGetMore.Enabled = true;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// Shows "Not supported" on the UI thread. notify calls it after the batch ends when
        /// doInitialCheck returns 0.
        /// </summary>
        private void ShowError()
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(ShowError));
                    return;
                }

                AppMain.pMessage("Not supported");
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        /// <summary>
        /// The date picker is enabled only while its checkbox is ticked. An unticked bound is left
        /// out of requests.
        /// </summary>
        private void ChkFromChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtpFrom.Enabled = PRI_oChkFrom.Checked;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void ChkToChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtpTo.Enabled = PRI_oChkTo.Checked;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        #region Adjust panel width based on filter visibility

        /// <summary>
        /// Does nothing in trader mode. Otherwise it sets the account panel's width to 12 past the
        /// right edge of the filter button when that button is visible, or of the accounts combo
        /// when it is not. A combo edge at 200 gives 212.
        /// </summary>
        private void AdjustPanel()
        {
            try
            {
                if (PRI_bTrader)
                {
                    return;
                }

                if (!PRI_oBnAccountFilter.Visible)
                {
                    PRI_oPnlAcc.Width = PRI_oCbAccounts.Right + 12;
                }
                else
                {
                    PRI_oPnlAcc.Width = PRI_oBnAccountFilter.Right + 12;
                }

                PRI_oPnlAcc.Invalidate();

            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        private void BnFilterVisibleChanged(object oSender, EventArgs oArgs)
        {
        }
        #endregion

        #endregion WINDOW-CONTROLS-EVENTS
        #endregion
    }
}
