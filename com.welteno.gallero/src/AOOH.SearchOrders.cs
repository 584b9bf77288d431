/*
 * Lets the user search order history by account and by a range of dates, and shows the results in
 * working and completed order grids. AddDate fills the date list from a dates reply, and can start
 * a search itself. SearchOrders sends one summary request per account and date and keeps each in
 * PRI_oRqs. notify sends each reply on: rows go to InsertOrderDetails and PRI_oOrderStore, and end
 * or error replies go to FetchDone. FetchDone counts replies under the PRI_oRqs lock and, at the
 * last one, either shows an empty message or calls LoadOrders. ResetWindow cancels the outstanding
 * requests and clears the counters, stores and grids before a new search.
 */
using com.prideren.omne.om; 
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
{
    /// <summary>
    /// Places the shared filter button over the header of whichever tab is selected, after
    /// refreshing that tab's filter indicator. If neither of the two tabs is selected, the button
    /// keeps its last place and visibility.
    /// </summary>
    private void SetFilterButton()
    {
        try
        {
            Rectangle oRect;
            Point oPoint;

            if (PRI_oTbOrders.SelectedTab == PRI_oTbnWorking)
            {
                CheckFilterInd(PRI_oFilterWO, FilterTypes.WorkingOrder);

                // The tab rectangle is in the tab control's coordinates, so it is mapped to the
                // screen and back into this form's client area before the button, a child of the
                // form, is placed on it.
                oRect = PRI_oTbOrders.GetTabRect(PRI_oTbOrders.TabPages.IndexOf(PRI_oTbnWorking));
                oPoint = PRI_oTbOrders.PointToScreen(oRect.Location);
                oPoint = this.PointToClient(oPoint);
                PRI_oBnFilter.Location = new Point(oPoint.X + 8, oPoint.Y + 2);
                PRI_oBnFilter.BringToFront();
                PRI_oBnFilter.Visible = true;
            }
            else if (PRI_oTbOrders.SelectedTab == PRI_oTbnCompleted)
            {
                CheckFilterInd(PRI_oFilterCO, FilterTypes.CompletedOrder);

                oRect = PRI_oTbOrders.GetTabRect(PRI_oTbOrders.TabPages.IndexOf(PRI_oTbnCompleted));
                oPoint = PRI_oTbOrders.PointToScreen(oRect.Location);
                oPoint = this.PointToClient(oPoint);
                PRI_oBnFilter.Location = new Point(oPoint.X + 6, oPoint.Y + 2);
                PRI_oBnFilter.BringToFront();
                PRI_oBnFilter.Visible = true;
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// With no argument, the accounts and date range come from the window and are checked first;
    /// AddDate passes its own accounts, and then both checks are skipped.
    /// </summary>
    private void SearchOrders(ArrayList oAccounts = null)
    {
        try
        {
            if (oAccounts == null)
            {
                oAccounts = GetAccounts();

                if (oAccounts.Count == 0)
                {
                    AppMain.pMessage("Select an account");
                    PRI_oBnFilter.Select();
                    PRI_oBnFilter.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(PRI_sDateFrom) || string.IsNullOrEmpty(PRI_sDateTo))
                {
                    AppMain.pMessage("Choose a date range");
                    PRI_oLblSetDate.Select();
                    PRI_oLblSetDate.Focus();
                    return;
                }
            }

            // Clearing the window first cancels the earlier requests and resets the reply counter.
            // The new requests must not be counted against the old ones.
            if (PRI_oChkClear.Checked)
                ResetWindow();
            this.InfoText = "Getting orders...";
            PRI_oOrderStore.PUB_bWOCompleted = false;
            PRI_oOrderStore.PUB_bWORRCompleted = false;

            List<string> oDates = new List<string>();
            // The combo list is in descending order, because AddDate inserts each date at the
            // front. The entries that fall in range therefore sit next to each other, and the loop
            // stops at the first miss after a match. For example, with tags 300, 200 and 100 and a
            // range of 100 to 200, it skips 300 and then collects 200 and 100.
            for (int i = 0; i < PRI_oComboDate.Count; i++)
            {
                if (PRI_oComboDate[i].Tag >= PRI_iDateFrom && PRI_oComboDate[i].Tag <= PRI_iDateTo)
                    oDates.Add(PRI_oComboDate[i].Key);
                else if (oDates.Count != 0)
                    break;
            }
            // Requests go out newest date first, since the combo list holds the latest date at
            // index 0. Each account gets one request per date, so the number of requests is dates
            // times accounts. The list is locked while they go out, so a reply that comes back
            // meanwhile is counted in FetchDone only once every request is in the list.
            lock (PRI_oRqs)
            {
                // The outer loop starts from the last entry in oDates, which is the oldest date
                // collected.
                for (int i = oDates.Count - 1; i >= 0; i--)
                {
                    for (int j = 0; j < oAccounts.Count; j++)
                        SearchOrders(((CompareValues)oAccounts[j]).PUB_oValue1 as string, oDates[i]);
                }
            }

            // With no date in range, no request goes out and FetchDone is never called, so the
            // message is set here instead.
            if (oDates.Count == 0)
            {
                if (PRI_iDateFrom == PRI_iDateTo)
                    UpdateErrorText("No order history for the selected date.");
                else
                    UpdateErrorText("No order history for the selected dates.");
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Builds one summary request for one account and one date and sends it with this form as the
    /// callback. It skips the request without a message when the key is empty or the account store
    /// does not know the key.
    /// </summary>
    private void SearchOrders(string sAccKey, string sDate)
    {
        try
        {
            if (string.IsNullOrEmpty(sAccKey))
                return;

            AccountRecord oAccRec;
            if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec))
                return;

            OMRequest oReq;
            OmneRequestInfo oRequestInfo = new OmneRequestInfo();
            oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SHOW_OH_SUMMARY;
            OmneRequestParams oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 10615;
            oRequestParams.PUB_sValue = sDate;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 54013;
            oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 54014;
            oRequestParams.PUB_sValue = oAccRec.Get(6);
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 54008;
            oRequestParams.PUB_sValue = oAccRec.Get(24);
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            // Two values go under the same key 32760, first the search number PRI_iID and then the
            // date. InsertOrderDetails reads index 0 and index 1 of that key from each reply into
            // fields 68 and 31.
            oRequestParams.PUB_iMnmIdKey = 32760;
            oRequestParams.PUB_sValue = PRI_iID.ToString();
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 32760;
            oRequestParams.PUB_sValue = sDate;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            oRequestParams = new OmneRequestParams();
            oRequestParams.PUB_iMnmIdKey = 54036;
            oRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
            oRequestInfo.PUB_oRequestParams.Add(oRequestParams);

            object oContext = ClientRequests.CLNT_OH_SUMMARY;
            AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, oContext, out oReq);
            // Only a request that was actually created is added, so the number of entries in
            // PRI_oRqs is the number of completions that FetchDone waits for.
            if (oReq != null)
                PRI_oRqs.Add(oReq);
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Brings the window back to a state with no search in progress, with requests cancelled,
    /// counters reset and the stores and grids empty.
    /// </summary>
    private void ResetWindow()
    {
        try
        {
            if (PRI_oRequest != null)
            {
                AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                PRI_oRequest = null;
            }
            for (int i = 0; i < PRI_oRqs.Count; i++)
                AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRqs[i]);
            PRI_oRqs.Clear();

            // Raising the search number makes the next requests carry a different value from the
            // requests that were just removed.
            PRI_iID++;
            PRI_iRcvd = 0;
            PRI_bRcvd = false;

            PRI_oOrderStore.Clear();

            PRI_oTagListCO.Clear();
            PRI_oTagListWO.Clear();
            this.InfoText = null;
            // The grids are cleared only once their handles exist. A window whose grids have never
            // been shown has no rows to clear or count.
            if (PRI_oGdWO.IsHandleCreated)
            {
                PRI_oGdWO.DataRows.Clear();
                UpdateCount(PRI_oGdWO.DataRows.Count, CountType.WorkingOrders);
            }
            if (PRI_oGdCO.IsHandleCreated)
            {
                PRI_oGdCO.DataRows.Clear();
                UpdateCount(PRI_oGdCO.DataRows.Count, CountType.CompletedOrders);
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Called once for each summary request that ends. When the count reaches the number of
    /// requests sent, PRI_bRcvd decides whether any rows arrived at all. The check uses &gt;=, so
    /// completions after the last request still end the search again.
    /// </summary>
    private void FetchDone()
    {
        try
        {
            lock (PRI_oRqs)
            {
                PRI_iRcvd++;
                if (PRI_iRcvd >= PRI_oRqs.Count)
                {
                    if (!PRI_bRcvd)
                    {
                        if (PRI_iDateFrom == PRI_iDateTo)
                            UpdateErrorText("No orders for the selected date.");
                        else
                            UpdateErrorText("No orders for the selected dates.");
                    }
                    else
                        LoadOrders();
                }
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Callback for every reply. The code from doInitialCheck decides the path. With 0 or -1 the
    /// request is removed, and a summary request counts as finished. With 0 only, other contexts
    /// also show the error text. With any other code the context is checked, and a summary reply
    /// either counts as finished, when it has error text, or adds an order row when it has field
    /// 10300.
    /// </summary>
    public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
    {
        try
        {
            string sErrText;
            int iErrCode = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrText);
            if (iErrCode == 0)
            {
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                if (oContext as string == ClientRequests.CLNT_OH_SUMMARY)
                    FetchDone();
                else
                    UpdateErrorText(sErrText);
                return;
            }
            else if (iErrCode == -1)
            {
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                if (oContext as string == ClientRequests.CLNT_OH_SUMMARY)
                    FetchDone();
                return;
            }
            // A summary reply with no error text and no 10300 field changes nothing and does not
            // count toward completion.
            string sContext = oContext as string;
            if (sContext == ClientRequests.CLNT_OH_DATES)
            {
                if (MainFrame.IsEmpty(sErrText))
                    AddDate(oMnm);
            }
            else if (sContext == ClientRequests.CLNT_OH_SUMMARY)
            {
                if (!MainFrame.IsEmpty(sErrText))
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    FetchDone();
                }
                else if (oMnm.OMgetFieldCount(10300) > 0)
                {
                    PRI_bRcvd = true;
                    InsertOrderDetails(oMnm);
                }
            }

        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// May be called from the reply thread. BeginInvoke queues the update on the UI thread and
    /// returns without waiting for it.
    /// </summary>
    private void UpdateErrorText(string sText)
    {
        try
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FunctionWrapSArg(UpdateErrorText), new object[] { sText });
                return;
            }

            this.InfoText = sText;
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Does nothing when already on the UI thread. When called from another thread, it queues the
    /// store's WOCompleteLocal on the UI thread and returns.
    /// </summary>
    private void LoadOrders()
    {
        try
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)PRI_oOrderStore.WOCompleteLocal);
                return;
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Turns one reply into an OrderRecord and adds it to the window's order store under the value
    /// of field 10300. Any exception, such as a failed number parse, drops the whole record and is
    /// only logged.
    /// </summary>
    private void InsertOrderDetails(OMNM oMnm)
    {
        try
        {
            OrderRecord oRec;

            string sBasketId = string.Empty;
            string sExch = string.Empty;
            string sTok = string.Empty;
            string sSymbol = string.Empty;

            string sOrdNo;
            sOrdNo = oMnm.OMgetDataString(10300, 0);

            oRec = new OrderRecord();
            // Each row of the map pairs a record index, in column 0, with a message field id, in
            // column 1. Only the first value of each field present is copied.
            var iFields = OrderStore.PUB_iFieldMap;
            int iFLen = iFields.GetLength(0);
            for (int i = 0; i < iFLen; i++)
            {
                if (oMnm.OMgetFieldCount(iFields[i, 1]) > 0)
                {
                    oRec.Set(iFields[i, 0],
                        oMnm.OMgetDataString(iFields[i, 1], 0));
                }
            }
            if (oMnm.OMgetFieldCount(50100) > 0)
                oRec.Set(38, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
            if (oMnm.OMgetFieldCount(10303) > 0
                && oMnm.OMgetDataString(10303, 0) == "Order received from client")
            {
                oRec.Set(55, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0)));
            }
            oRec.Set(69, AppMain.GenerateAccKey(oMnm));
            oRec.Set(68, oMnm.OMgetDataString(32760, 0));
            if (oMnm.OMgetFieldCount(32760) > 1)
                oRec.Set(31, oMnm.OMgetDataString(32760, 1));
            if (oMnm.OMgetFieldCount(54247) > 0)
                oRec.Set(45, oMnm.OMgetDataString(54247, 0));
            if (oMnm.OMgetFieldCount(54452) > 0)
                oRec.Set(91, AppMain.generateToken(oRec.Get(88), oRec.Get(87)));
            if (oMnm.OMgetFieldCount(54588) > 0)
            {
                // The text is parsed as a double, multiplied by a million and truncated to an int,
                // so 1.5 becomes 1500000. Values of 2147.483648 or more do not fit in an int.
                string sVal = oMnm.OMgetDataString(54588, 0);
                if (sVal.Length != 0)
                    oRec.Set(115, ((int)((double.Parse(sVal) * 1000000))).ToString());
            }
            if (oMnm.OMgetFieldCount(56956) > 0)
                OrderStore.SetCreateTimeAndLatency(oRec, oMnm);
            if (oMnm.OMgetFieldCount(54384) > 0)
                oRec.Set(197, oMnm.OMgetDataString(54384, 0));
            // This block and the two after it build one timestamp each: the converted date-time, a
            // dot, and the fraction field when it is present, or ".000000" when it is absent.
            if (oMnm.OMgetFieldCount(54487) > 0)
            {
                if (oMnm.OMgetFieldCount(54549) > 0)
                    oRec.Set(100, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(54487, 0)) + "." + oMnm.OMgetDataString(54549, 0));
                else
                    oRec.Set(100, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(54487, 0)) + ".000000");
            }
            if (oMnm.OMgetFieldCount(57085) > 0)
            {
                if (oMnm.OMgetFieldCount(57086) > 0)
                    oRec.Set(146, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57085, 0)) + "." + oMnm.OMgetDataString(57086, 0));
                else
                    oRec.Set(146, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57085, 0)) + ".000000");
            }
            if (oMnm.OMgetFieldCount(57133) > 0)
            {
                if (oMnm.OMgetFieldCount(57134) > 0)
                    oRec.Set(173, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57133, 0)) + "." + oMnm.OMgetDataString(57134, 0));
                else
                    oRec.Set(173, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(57133, 0)) + ".000000");
            }
            if (oMnm.OMgetFieldCount(50106) > 0)
                oRec.Set(200, AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50106, 0)));
            if (oMnm.OMgetFieldCount(56958) > 0)
                oRec.Set(106, oMnm.OMgetDataString(56958, 0));

            if (oMnm.OMgetFieldCount(10101) > 0 && oMnm.OMgetFieldCount(10100) > 0)
            {
                sExch = oMnm.OMgetDataString(10101, 0);
                sSymbol = oMnm.OMgetDataString(10100, 0);
                sTok = AppMain.generateToken(sExch, sSymbol);
                oRec.Set(40, sTok);
                // An order whose symbol is missing from the market store is recorded against its
                // token. Symbol details are requested only when the symbol hash does not hold the
                // token either, so a token already known there is not requested twice.
                if (!AppMain.PUB_oMarketStore.Contains(sTok))
                {
                    PRI_oOrderStore.AddToSymMissingOrders(sTok, sOrdNo);

                    if (!AppMain.PUB_oSymbolHash.Contains(sTok))
                        AppMain.PUB_oLoginSymbHandler.RqCheckAndGetSymbolDetails(sTok, sExch, sSymbol, "gui_get_sym_details_only");
                }
            }

            PRI_oOrderStore.Add(sOrdNo, oRec);
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Fills the date list from a dates reply and then starts a search if a date range is already
    /// set. Invoke blocks the calling thread until the UI thread has run the method.
    /// </summary>
    private void AddDate(OMNM oMnm)
    {
        try
        {
            if (this.InvokeRequired)
            {
                Invoke(new OmnmWrap(AddDate), new object[] { oMnm });
                return;
            }

            SingleRecord<int> oSpRec;
            string sDate;
            // Dates that do not convert to an int are skipped by the empty catch. The rest are
            // sorted as numbers, so 3, 1 and 2 become 1, 2 and 3. Each is then inserted at the
            // front, which leaves the lists in the order 3, 2, 1.
            IList oDateList = oMnm.OMgetFieldItems(10615);
            ArrayList oList = new ArrayList();
            for (int i = 0; i < oDateList.Count; i++)
            {
                sDate = ((OMField)oDateList[i]).OMgetDataString();
                try
                {
                    oList.Add(Convert.ToInt32(sDate));
                }
                catch { }
            }
            DateTime oDt;
            oList.Sort();
            for (int i = 0; i < oList.Count; i++)
            {
                sDate = oList[i].ToString();
                oSpRec = new SingleRecord<int>();
                oSpRec.Value = FormatDate(sDate, out oDt);
                oSpRec.Key = sDate;
                // The tag is the value that SearchOrders compares against PRI_iDateFrom and
                // PRI_iDateTo. If the converted text does not parse, the tag is left at 0.
                Int32.TryParse(AppMain.getSsboeFromDate(oDt), out oSpRec.PRI_oTag);

                PRI_oComboDate.Insert(0, oSpRec);
                PRI_oCbDate.Items.Insert(0, oSpRec.Value);
            }

            // The search is started only when both ends of the range are set and at least one
            // account is selected, and no message is shown otherwise.
            if (PRI_sDateFrom != null && PRI_sDateTo != null)
            {
                ArrayList oAccounts = GetAccounts();
                if (oAccounts.Count != 0)
                    SearchOrders(oAccounts);
            }
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// Reads the first eight characters as year, month and day and returns them as yyyy-MM-dd.
    /// Shorter input comes back unchanged. Input that does not form a valid date is logged and also
    /// returned unchanged.
    /// </summary>
    public static string FormatDate(string sDate)
    {
        try
        {
            if (sDate.Length >= 8)
            {
                DateTime oDt = new DateTime(Convert.ToInt32(sDate.Substring(0, 4)),
                    Convert.ToInt32(sDate.Substring(4, 2)),
                    Convert.ToInt32(sDate.Substring(6, 2)));
                return oDt.ToString("yyyy-MM-dd");
            }
            return sDate;
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return sDate;
        }
    }

    /// <summary>
    /// Works like the overload above, but also returns the parsed date. oDt starts as today, so
    /// short or bad input yields today's date, which AddDate then uses for the entry's tag.
    /// </summary>
    public static string FormatDate(string sDate, out DateTime oDt)
    {
        oDt = DateTime.Now.Date;
        try
        {
            if (sDate.Length >= 8)
            {
                oDt = new DateTime(Convert.ToInt32(sDate.Substring(0, 4)),
                    Convert.ToInt32(sDate.Substring(4, 2)),
                    Convert.ToInt32(sDate.Substring(6, 2)));
                return oDt.ToString("yyyy-MM-dd");
            }
            return sDate;
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            return sDate;
        }
    }

    /// <summary>
    /// Detaches this window from the stores and from its grid and date picker events before and
    /// after the base class unsubscribes, so a closed window no longer receives calls from them.
    /// </summary>
    protected override void UnSubscribeOnClose()
    {
        try
        {
            PRI_oOrderStore.OnWOComplete -= OnWOComplete;
            AppMain.PUB_oOrderStore.RemoveFromOtherStoreList(this);
            AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
            PRI_oOrderStore.RemoveFromNotifyList(this);

            base.UnSubscribeOnClose();

            PRI_oGdCO.FirstVisibleRowChanged -= GdCOFirstVisibleRowChanged;
            PRI_oGdWO.FirstVisibleRowChanged -= GdWOFirstVisibleRowChanged;
            PRI_oDateDp.Closing -= DateDpClosing;
            PRI_oDtpFrom.Dtp.DropDown -= Dtp_DropDown;
            PRI_oDtpFrom.Dtp.CloseUp -= Dtp_CloseUp;
            PRI_oDtpFrom.Dtp.ValueChanged -= Dtp_ValueChanged;
            PRI_oDtpTo.Dtp.DropDown -= Dtp_DropDown;
            PRI_oDtpTo.Dtp.CloseUp -= Dtp_CloseUp;
            PRI_oDtpTo.Dtp.ValueChanged -= Dtp_ValueChanged;
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
        }
    }

    /// <summary>
    /// If disposing the components throws, the exception is logged and the base Dispose still runs
    /// from the catch.
    /// </summary>
    protected override void Dispose(Boolean bDisposing)
    {
        try
        {
            if (bDisposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(bDisposing);
        }
        catch (Exception oEx)
        {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
            base.Dispose(bDisposing);
        }
    }
}
}
