/*
 * Builds requests for account information, product risk settings, no-trade settings, cancels,
 * position exits and liquidation modes, and sends them over the shared AppMain.PUB_oOmneConn
 * connection. Each static sender fills an OmneRequestInfo (or, for manual cancel, an OMNM) with
 * keyed values taken from grid rows, from the order, position and account stores and from the
 * login details. Every request passes PRI_oRqcb as its callback, so all replies reach notify on
 * the one instance made by the static constructor. notify turns those replies into error messages,
 * success alerts, an RMS-finished event and store updates. When working orders exist, the
 * cancel-and-flatten methods send the cancel first and pass the exit step to
 * ExitPositionTimer.Wait instead of sending it here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.UI;
using Xceed.DockingWindows;
using com.prideren.omne.om;
using System.Windows.Forms;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Implements RqCb so that one instance can be handed to the connection as the receiver of
    /// replies. The request methods are all static and share that instance through PRI_oRqcb.
    /// </summary>
    public class CommonRRStub:RqCb
    {
        /// <summary>
        /// The single receiver passed with every request in this class. If creating it in the
        /// static constructor threw, the field stays null and requests are sent with null as their
        /// callback.
        /// </summary>
        public static RqCb PRI_oRqcb;
        /// <summary>
        /// Raised from notify when the last reply of a CLNT_GET_PDT_RMS_SETTING request arrives,
        /// with the request context converted to a string. Handlers run on whatever thread notify
        /// runs on, because nothing here marshals this call to the UI.
        /// </summary>
        public static event FunctionWrapSArg OnProductRMSFinish;
        /// <summary>
        /// Protected, so instances come only from the static constructor or from a subclass.
        /// </summary>
        protected CommonRRStub()
        {
        }

        /// <summary>
        /// Runs once before the class is first used. An exception is logged here instead of
        /// escaping; an escaping one would surface as a TypeInitializationException and make every
        /// later static call on this class throw.
        /// </summary>
        static CommonRRStub()
        {
            try
            {
                // This is the only place the shared callback is created. Every request sender and
                // notify depend on it.
                PRI_oRqcb = new CommonRRStub();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////
        #region Common Request

        public static void GetAccountStatus(AccountRecord oAccount)
        {
            // Asks for one account's information with CLNT_GET_ACC_INFO. Account field 24 goes
            // under MNM_OM_ID_54008, the key UpdateSMACProductsAcc also uses for field 24. It is
            // followed by the login FCM id, account field 6 and the login user type. Data replies
            // come back through notify to HandleAccountInfo, which passes them on to
            // IntBrdcastWatcher as an account add or modify.
            try
            {
                OMRequest oOMReq;

                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_GET_ACC_INFO;
                OmneRequestParams oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54008;
                oRequestParam.PUB_sValue = oAccount.Get(24);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = 54013;
                oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = 54014;
                oRequestParam.PUB_sValue = oAccount.Get(6);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = 54036;
                oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                // This only queues the request. The outcome arrives later in notify, whose default
                // error branch shows the server message for this request name.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null, out oOMReq);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Update the SMAC products for FCM
        /// </summary>
        /// <param name="oRow"></param>
        public static void UpdateSMACProductsFCM(CellRow oRow)
        {
            // Sends "set_smac_fcm_product" from one grid row. Parameters are added in a fixed
            // order: product, exchange, lowercased status, seven settings through
            // GetDataElseEmpty, then three expiry limits through SpanField.ToServer. putINTRequest
            // is the last step, so any exception while reading the row is logged and nothing is
            // sent, never a partial request.
            try
            {
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_smac_fcm_product";
                OmneRequestParams oRequestParam = new OmneRequestParams();
                //Product
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_749;
                // `as string` turns a non-string cell value into null instead of throwing. That
                // null becomes the parameter value.
                oRequestParam.PUB_sValue = oRow.Cells["Product"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //SMAC Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53389;
                // Status is lowercased before sending. If the cell holds no string, `as` yields
                // null and ToLower throws, so the catch logs it and the request is abandoned. The
                // same holds for every Status read in this class.
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Default commission
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40026;
                // A read-only cell is sent as an empty string through GetDataElseEmpty, even when
                // the grid displays a value in it.
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Default Commission"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40020;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40022;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40021;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40023;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40025;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40024;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Product expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57460;
                // The column header names a dd:hh:mm:ss layout. SpanField.ToServer converts that
                // text into the value that is sent.
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Product Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Back month expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57461;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Back Month Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //First Notice expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57462;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["First Notice Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                // This overload returns no request handle. The reply still reaches notify, which
                // reports errors for this request name but shows nothing when it succeeds.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Update no trade for FCM
        /// </summary>
        /// <param name="oRow"></param>
        public static void UpdateNTSFCM(CellRow oRow)
        {
            // Sends "set_no_trade_fcm" with symbol, exchange and lowercased status from the row.
            // Unlike the IB and account variants, no identifying key comes before them. Errors are
            // reported by notify's shared set_smac/set_no_trade case.
            try
            {
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_no_trade_fcm";
                OmneRequestParams oRequestParam = new OmneRequestParams();
                //Symbol
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10100;
                oRequestParam.PUB_sValue = oRow.Cells["Symbol"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40019;
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                // A successful reply to this request name produces no message in notify; only
                // failures are shown.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Update the SMAC products for IB
        /// </summary>
        /// <param name="sIBId"></param>
        /// <param name="oRow"></param>
        public static void UpdateSMACProductsIB(string sIBId, CellRow oRow)
        {
            // Sends the same product parameters as UpdateSMACProductsFCM, in the same order, under
            // the name "set_smac_ib_product". The IB id under MNM_OM_ID_54014 comes first, so the
            // server gets thirteen parameters here instead of twelve.
            try
            {
                // A null or empty IB id returns before anything is built. No request is sent and
                // no message is shown.
                if (string.IsNullOrEmpty(sIBId))
                    return;
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_smac_ib_product";
                OmneRequestParams oRequestParam = new OmneRequestParams();
                //IB Id
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                oRequestParam.PUB_sValue = sIBId;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Product
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_749;
                oRequestParam.PUB_sValue = oRow.Cells["Product"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //SMAC Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53389;
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Default commission
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40026;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Default Commission"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40020;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40022;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40021;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40023;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40025;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40024;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Product expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57460;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Product Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Back month expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57461;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Back Month Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //First Notice expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57462;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["First Notice Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                // Replies go to notify, where this name shares error handling with the other
                // set_smac and set_no_trade requests.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Update the no trade for IB
        /// </summary>
        /// <param name="sIBId"></param>
        /// <param name="oRow"></param>
        public static void UpdateNTSIB(string sIBId, CellRow oRow)
        {
            // Sends "set_no_trade_ib": the IB id under MNM_OM_ID_54014, then symbol, exchange and
            // lowercased status from the row, the same three as UpdateNTSFCM.
            try
            {
                // A null or empty IB id returns quietly, before any request object exists.
                if (string.IsNullOrEmpty(sIBId))
                    return;
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_no_trade_ib";
                OmneRequestParams oRequestParam = new OmneRequestParams();
                //IB Id
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                oRequestParam.PUB_sValue = sIBId;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Symbol
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10100;
                oRequestParam.PUB_sValue = oRow.Cells["Symbol"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40019;
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads an optional setting cell. It returns string.Empty when the cell is read-only, when
        /// MainFrame.IsEmpty reports the value empty, or when reading the cell throws (after
        /// logging). Otherwise it returns the string value. A non-string value becomes null through
        /// `as` before the IsEmpty test.
        /// </summary>
        private static string GetDataElseEmpty(Cell oCell)
        {
            try
            {
                // Read-only is checked first, so a locked cell is blanked whatever it shows.
                if (oCell.ReadOnly)
                    return string.Empty;
                string sValue = (oCell.Value as string);
                if (!MainFrame.IsEmpty(sValue))
                    return sValue;
                return string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Catching here means one bad cell costs only that parameter, not the whole
                // request built by the caller.
                return string.Empty;
            }
        }

        /// <summary>
        /// Update the SMAC products for Account
        /// </summary>
        /// <param name="sAccKey"></param>
        /// <param name="oRow"></param>
        public static void UpdateSMACProductsAcc(string sAccKey, CellRow oRow)
        {
            // Resolves sAccKey through the account store and sends "set_smac_account_product".
            // Account fields 6 and 24 come first, followed by the same product parameters as the
            // FCM and IB variants. The field-6 value takes the key that UpdateSMACProductsIB fills
            // from its sIBId argument.
            try
            {
                // An empty key returns before the store lookup.
                if (string.IsNullOrEmpty(sAccKey))
                    return;
                OmneRequestInfo oRequestInfo;
                OmneRequestParams oRequestParam;
                AccountRecord oAccRec;
                // An unknown account key also returns quietly. The lookup is needed because the
                // fields sent come from the stored record, not from the grid row.
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec))
                    return;
                oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_smac_account_product";
                oRequestParam = new OmneRequestParams();
                //IB Id
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                oRequestParam.PUB_sValue = oAccRec.Get(6);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Account ID
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54008;
                oRequestParam.PUB_sValue = oAccRec.Get(24);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Product
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_749;
                oRequestParam.PUB_sValue = oRow.Cells["Product"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //SMAC Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53389;
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Default commission
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40026;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Default Commission"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40020;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40022;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40021;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40023;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Options margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40025;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Option Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Overnight Spread margin percentage
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40024;
                oRequestParam.PUB_sValue = GetDataElseEmpty(oRow.Cells["Overnight Spread Margin Percentage"]);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Product expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57460;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Product Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Back month expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57461;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["Back Month Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //First Notice expiry limit
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_57462;
                oRequestParam.PUB_sValue = SpanField.ToServer(oRow.Cells["First Notice Expiry Limit (dd:hh:mm:ss)"].Value as string);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                // Any failure reply is shown by notify's shared case for this request name.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Update the no trade for Account
        /// </summary>
        /// <param name="sAccKey"></param>
        /// <param name="oRow"></param>
        public static void UpdateNTSAcc(string sAccKey, CellRow oRow)
        {
            // Sends "set_no_trade_account" for a stored account: fields 6 and 24 of its record,
            // then symbol, exchange and lowercased status from the row.
            try
            {
                if (string.IsNullOrEmpty(sAccKey))
                    return;
                OmneRequestInfo oRequestInfo;
                OmneRequestParams oRequestParam;
                AccountRecord oAccRec;
                // Returns without sending when the account is not in the store, exactly as
                // UpdateSMACProductsAcc does.
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec))
                    return;
                oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = "set_no_trade_account";
                oRequestParam = new OmneRequestParams();
                //IB Id
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                oRequestParam.PUB_sValue = oAccRec.Get(6);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Account ID
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54008;
                oRequestParam.PUB_sValue = oAccRec.Get(24);
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Symbol
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10100;
                oRequestParam.PUB_sValue = oRow.Cells["Symbol"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Exchange
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_10101;
                oRequestParam.PUB_sValue = oRow.Cells["Exchange"].Value as string;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                //Status
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_40019;
                oRequestParam.PUB_sValue = (oRow.Cells["Status"].Value as string).ToLower();
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        /////////////////////////////////////////////////////////////////////////////////////
        #region cancel-orders/exit-positions

        /// <summary>
        /// Cancels all orders and exits all positions for a given account.
        /// </summary>
        /// <param name="sAccKey"></param>
        /// <param name="sWindowName"></param>
        public static void PullAllOrdersAndExitAllPosition(string sAccKey, string sWindowName)
        {
            // Flattens an account. When it has working orders, this happens in two stages: collect
            // their ids, send a cancel-all, and only if that returns 1 pass the ids to
            // ExitPositionTimer.Wait with bIsAllPull true and the silent flag false. With no
            // working orders, it exits positions at once. If the cancel-all returns anything other
            // than 1, no exit is sent and positions stay open.
            try
            {
                // The read-only and disconnect checks show a message and stop before any store is
                // read. PullAllOrders repeats them, so on this path they run twice.
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }

                List<string> oLstId;
                bool bIsAllPull = true;
                // GetWOForAccount returns an empty list when it fails. That is treated exactly
                // like "no working orders" and leads straight to ExitAllPosition.
                oLstId = GetWOForAccount(sAccKey);
                if (oLstId.Count == 0)
                {
                    // The result of ExitAllPosition is discarded. The status line it writes on
                    // success is the only feedback.
                    ExitAllPosition(sAccKey, sWindowName);
                }
                else if (PullAllOrders(sAccKey, sWindowName) == 1)
                {
                    // oLstId holds the ids found before the cancel was sent, not a fresh query.
                    ExitPositionTimer.Wait(sAccKey, oLstId, sWindowName, bIsAllPull, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Silent version of PullAllOrdersAndExitAllPosition.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string PullAllOrdersAndExitAllPositionSilent(string sAccKey, string sWindowName)
        {
            // Follows the same decision tree as PullAllOrdersAndExitAllPosition but reports
            // through its return value instead of message boxes. null means the requests were
            // sent. On the two-stage path, that means the cancel went out and the exit was handed
            // to ExitPositionTimer.Wait with the silent flag true. For example, an account with
            // two working orders and a cancel-all returning 1 yields null before this method sends
            // any exit.
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                    return "Read Only User";
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                    return "Not connected";

                List<string> oLstId;
                bool bIsAllPull = true;
                oLstId = GetWOForAccount(sAccKey);
                if (oLstId.Count == 0)
                {
                    // The failure text here comes from ExitAllPositionSilent, such as "Account
                    // empty" or "Flatten account failed".
                    return ExitAllPositionSilent(sAccKey, sWindowName);
                }
                else
                {
                    // A non-null result from the cancel is returned as it is, and no exit is
                    // scheduled.
                    string sResult = PullAllOrdersSilent(sAccKey, sWindowName);
                    if (sResult == null)
                    {
                        ExitPositionTimer.Wait(sAccKey, oLstId, sWindowName, bIsAllPull, true);
                        return null;
                    }
                    else
                        return sResult;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Any exception gives this single generic text. Which stage failed is known only
                // from the log.
                return "Cancel All/Flatten Account Failed";
            }
        }
        /// <summary>
        /// The position-level counterpart of PullAllOrdersAndExitAllPosition. Working orders are
        /// those matching the position's account and symbol, the cancel covers only that position,
        /// and Wait receives the position key with bIsAllPull false.
        /// </summary>
        public static void PullOrdersAndExitPosition(string sPosKey, string sWindowName)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }

                List<string> oLstId;
                bool bIsAllPull = false;
                // A position key not in the store gives an empty list. ExitPosition then fails its
                // own lookup and returns 0 without a message.
                oLstId = GetWOForAccountAndSymbol(sPosKey);
                if (oLstId.Count == 0)
                {
                    ExitPosition(sPosKey, sWindowName);
                }
                else if (PullOrders(sPosKey, sWindowName) == 1)
                {
                    // Reached only when PullOrders returned 1, which also means it already wrote a
                    // "Pull Order sent." status line.
                    ExitPositionTimer.Wait(sPosKey, oLstId, sWindowName, bIsAllPull, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Silent version of PullOrdersAndExitPosition.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string PullOrdersAndExitPositionSilent(string sPosKey, string sWindowName)
        {
            // Silent form of PullOrdersAndExitPosition. It returns null once the cancel is sent
            // and the exit handed to ExitPositionTimer.Wait with the silent flag true, or the
            // failure text from the step that stopped.
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                    return "Read Only User";
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                    return "Not connected";

                List<string> oLstId;
                bool bIsAllPull = false;
                oLstId = GetWOForAccountAndSymbol(sPosKey);
                if (oLstId.Count == 0)
                {
                    // With no working orders, the result is whatever ExitPositionSilent reports,
                    // for example "Position not found" for an unknown key.
                    return ExitPositionSilent(sPosKey, sWindowName);
                }
                else
                {
                    string sResult = PullOrdersSilent(sPosKey, sWindowName);
                    if (sResult == null)
                    {
                        ExitPositionTimer.Wait(sPosKey, oLstId, sWindowName, bIsAllPull, true);
                        return null;
                    }
                    else
                        return sResult;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "Flatten position failed";
            }
        }

        /// <summary>
        /// Exits one position. It reads the account key from position field 36, turns it into an
        /// account id with AppMain.GetAccountId, and calls the connection with position fields 2,
        /// 35 and 0 and account field 6. It returns 1 only when the connection call returns 1. A
        /// missing position, an empty account id or an exception gives 0. It makes no read-only or
        /// connection check itself; the combined methods do that before calling it.
        /// </summary>
        public static int ExitPosition(string sPosKey, string sWindowName)
        {
            try
            {
                PositionRecord oPosRec;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return 0;
                // Field 36 is the field UpdateRMSProductSettings fills with the account key when
                // it creates a position record.
                string sAccKey = oPosRec.Get(36);
                string sAccId = AppMain.GetAccountId(sAccKey);
                if (MainFrame.IsEmpty(sAccId))
                    return 0;
                if (AppMain.PUB_oOmneConn.ExitPosition(sAccId,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    oPosRec.Get(2),
                    oPosRec.Get(35),
                    oPosRec.Get(0),
                    AppMain.PUB_oLoginDetails.sUserType,
                    sWindowName,
                    PRI_oRqcb
                , "None") == 1)
                {
                    // The status line names the account id and position field 0, which is also
                    // passed to the connection above.
                    AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + sAccId + ", " + oPosRec.Get(0), null, false);
                    return 1;
                }
                return 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Silent version of ExitPosition.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string ExitPositionSilent(string sPosKey, string sWindowName)
        {
            // Same steps as ExitPosition. Each failure has its own text, and null means the exit
            // request was accepted by the connection call.
            try
            {
                PositionRecord oPosRec;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return "Position not found";
                string sAccKey = oPosRec.Get(36);
                string sAccId = AppMain.GetAccountId(sAccKey);
                if (MainFrame.IsEmpty(sAccId))
                    return "Account not found";
                if (AppMain.PUB_oOmneConn.ExitPosition(sAccId,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    oPosRec.Get(2),
                    oPosRec.Get(35),
                    oPosRec.Get(0),
                    AppMain.PUB_oLoginDetails.sUserType,
                    sWindowName,
                    PRI_oRqcb
                    , "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + sAccId + ", " + oPosRec.Get(0), null, false);
                    return null;
                }
                return "Flatten position failed";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "Flatten position failed";
            }
        }

        /// <summary>
        /// Exits every position of an account in one connection call. It passes "Exit Position" as
        /// the last argument where ExitPosition passes "None". It returns 1 on success and 0 on an
        /// empty account id, a non-1 result or an exception.
        /// </summary>
        public static int ExitAllPosition(string sAccKey, string sWindowName)
        {
            try
            {
                string sAccId = AppMain.GetAccountId(sAccKey);
                // No position lookup is needed here. The account key alone is resolved to an id,
                // and an empty id stops the call.
                if (MainFrame.IsEmpty(sAccId))
                    return 0;
                if (AppMain.PUB_oOmneConn.ExitAllPosition(sAccId,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    AppMain.PUB_oLoginDetails.sUserType,
                    sWindowName,
                    PRI_oRqcb
                    , "Exit Position") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + sAccId, null, false);
                    return 1;
                }
                return 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Silent version of ExitAllPosition.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string ExitAllPositionSilent(string sAccKey, string sWindowName)
        {
            // Silent form of ExitAllPosition. It returns null after a successful call and status
            // update, "Account empty" when GetAccountId gives nothing, and "Flatten account
            // failed" otherwise.
            try
            {
                string sAccId = AppMain.GetAccountId(sAccKey);
                if (MainFrame.IsEmpty(sAccId))
                    return "Account empty";
                if (AppMain.PUB_oOmneConn.ExitAllPosition(sAccId,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    AppMain.PUB_oLoginDetails.sUserType,
                    sWindowName,
                    PRI_oRqcb
                    , "Exit Position") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + sAccId, null, false);
                    return null;
                }
                return "Flatten account failed";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "Flatten account failed";
            }
        }

        /// <summary>
        /// Sends a pull-all for a whole FCM. sFCM and the login FCM id are passed as separate
        /// arguments. Nothing is returned, so the only feedback is from notify or the log.
        /// </summary>
        public static void PullAllOrdersFCM(string sFCM, string sWindowName)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }
                // "Pull All" is the same last argument that PullAllOrders uses for an account-wide
                // cancel.
                AppMain.PUB_oOmneConn.pullOrdersFCM(AppMain.PUB_oLoginDetails.sUserType,
                    sFCM,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    sWindowName,
                    PRI_oRqcb
                    , "Pull All");
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends a pull-all for one IB after the same read-only and connection checks as
        /// PullAllOrdersFCM. The FCM id passed to the connection comes from the login details.
        /// </summary>
        public static void PullAllOrdersIB(string sFCM, string sIBId, string sWindowName)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return;
                }
                AppMain.PUB_oOmneConn.pullOrdersIB(AppMain.PUB_oLoginDetails.sUserType,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    sIBId,
                    sWindowName,
                    PRI_oRqcb
                    , "Pull All");
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancels one stored order. sKey serves both as the order-store key and as the order id
        /// sent. Order field 69 is used as the account-store key, which is why GetWOForAccount
        /// filters orders on field 69. That account's field 6 is sent with the request. A missing
        /// order or account returns quietly. There is no read-only or connection check here.
        /// </summary>
        public static void PullSingleOrder(string sKey, string sWindowName)
        {
            try
            {
                string sOrderId = sKey;
                OrderRecord oOrderRec;
                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrderRec))
                {
                    AccountRecord oAccRec;
                    if (!AppMain.PUB_oAccountStore.Contains(oOrderRec.Get(69), out oAccRec))
                        return;
                    if (AppMain.PUB_oOmneConn.pullSingleOrder(oOrderRec.Get(2),
                        AppMain.PUB_oLoginDetails.sFCMID,
                        oAccRec.Get(6),
                        AppMain.PUB_oLoginDetails.sUserType,
                        sOrderId,
                        sWindowName,
                        PRI_oRqcb
                        , "None") == 1)
                    {
                        // The status line is written only when the connection call returned 1.
                        PullOrderLog(oOrderRec, sOrderId, sWindowName);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Posts "Pull Order sent." with the order id on the main frame's status line, passing the
        /// window name as the second status argument.
        /// </summary>
        public static void PullOrderLog(OrderRecord oRec, string sOrderId, string sWindowName)
        {
            try
            {
                AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + sOrderId, " " + sWindowName, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancels every order of an account. It passes null for the three arguments that
        /// PullOrders fills from the position, and "Pull All" as the last argument. The
        /// connection's result is returned unchanged, and callers compare it to 1. Unlike
        /// PullOrders, this writes no status line.
        /// </summary>
        public static int PullAllOrders(string sAccKey, string sWindowName)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }
                // The account id is computed inline and passed as it is, even when GetAccountId
                // returns an empty value.
                return AppMain.PUB_oOmneConn.pullOrders(AppMain.GetAccountId(sAccKey),
                    null,
                    null,
                    null,
                    AppMain.PUB_oLoginDetails.sUserType,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    sWindowName,
                    null
                    , PRI_oRqcb
                    , "Pull All");
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Silent version of PullAllOrders.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string PullAllOrdersSilent(string sAccKey, string sWindowName)
        {
            // Silent form of PullAllOrders. It returns null when the connection returned 1 and
            // "Cancel All failed" for any other result or an exception.
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                    return "Read Only User";
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                    return "Not connected";
                if (AppMain.PUB_oOmneConn.pullOrders(AppMain.GetAccountId(sAccKey),
                    null,
                    null,
                    null,
                    AppMain.PUB_oLoginDetails.sUserType,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    sWindowName,
                    null
                    , PRI_oRqcb
                    , "Pull All") != 1)
                {
                    return "Cancel All failed";
                }
                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "Cancel All failed";
            }
        }

        /// <summary>
        /// Cancels only the working orders of one position. It passes position fields 2 and 0 where
        /// PullAllOrders passes null. It returns 1 after writing a status line, or 0 when a check,
        /// lookup or call fails.
        /// </summary>
        public static int PullOrders(string sPosKey, string sWindowName)
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return 0;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return 0;
                }

                PositionRecord oPosRec;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return 0;
                // As in ExitPosition, field 36 of the position gives the account key, and
                // AppMain.GetAccountId turns it into the id sent.
                string sAccKey = oPosRec.Get(36), sAccId;
                sAccId = AppMain.GetAccountId(sAccKey);
                if (MainFrame.IsEmpty(sAccId))
                    return 0;
                if (AppMain.PUB_oOmneConn.pullOrders(sAccId,
                    oPosRec.Get(2),
                    oPosRec.Get(0),
                    null,
                    AppMain.PUB_oLoginDetails.sUserType,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    sWindowName,
                    null
                    , PRI_oRqcb
                    , "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + sAccId + ", " + oPosRec.Get(0), null, false);
                    return 1;
                }
                return 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }

        /// <summary>
        /// Silent version of PullOrders.
        /// Returns null on success and error message string on failure.
        /// </summary>
        public static string PullOrdersSilent(string sPosKey, string sWindowName)
        {
            // Silent form of PullOrders. Besides "Read Only User" and "Not connected", it can
            // return "Position not found", "Account not found" or "Cancel All failed", the same
            // failure text as PullAllOrdersSilent.
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                    return "Read Only User";
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                    return "Not connected";

                PositionRecord oPosRec;
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return "Position not found";
                string sAccKey = oPosRec.Get(36), sAccId;
                sAccId = AppMain.GetAccountId(sAccKey);
                if (MainFrame.IsEmpty(sAccId))
                    return "Account not found";
                if (AppMain.PUB_oOmneConn.pullOrders(sAccId,
                    oPosRec.Get(2),
                    oPosRec.Get(0),
                    null,
                    AppMain.PUB_oLoginDetails.sUserType,
                    AppMain.PUB_oLoginDetails.sFCMID,
                    MainFrame.getAccountField(sAccKey, 6),
                    sWindowName,
                    null
                    , PRI_oRqcb
                    , "None") == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + sAccId + ", " + oPosRec.Get(0), null, false);
                    return null;
                }
                return "Cancel All failed";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "Cancel All failed";
            }
        }

        /// <summary>
        /// Lists the ids of working orders whose field 69 equals the account key. One StringFilter
        /// is used, with both compare values set to that key. On an exception it returns an empty
        /// list, so callers never receive null from this path.
        /// </summary>
        private static List<string> GetWOForAccount(string sAccKey)
        {
            try
            {
                ArrayList oFilterList = new ArrayList();
                List<string> oLstIds;
                CompareValues oCmp;

                StringFilter oFilter = new StringFilter();
                // Field 69 is the same order field PullSingleOrder uses to look up the owning
                // account.
                oFilter.setPosition(69);
                oCmp = new CompareValues();
                oCmp.PUB_oValue1 = sAccKey;
                oCmp.PUB_oValue2 = sAccKey;
                oFilter.Add(oCmp);
                oFilterList.Add(oFilter);

                // FilterDataWO fills oLstIds. Callers pass the list to ExitPositionTimer.Wait, and
                // its Count alone decides whether a cancel is sent first.
                AppMain.PUB_oOrderStore.FilterDataWO(oFilterList, out oLstIds, null);
                return oLstIds;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new List<string>();
            }
        }
        /// <summary>
        /// Lists working orders for a position's account and symbol by combining two filters:
        /// position field 36 against order field 69, and position field 27 against order field 40.
        /// A position key not in the store returns an empty list.
        /// </summary>
        private static List<string> GetWOForAccountAndSymbol(string sPosKey)
        {
            try
            {
                PositionRecord oPosRec;
                string sAccKey, sSymbol;
                ArrayList oFilterList = new ArrayList();
                List<string> oLstIds;
                CompareValues oCmp;

                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return new List<string>();
                sAccKey = oPosRec.Get(36);
                // Field 27 is where UpdateRMSProductSettings stores the product symbol for new
                // records.
                sSymbol = oPosRec.Get(27);

                StringFilter oFilter = new StringFilter();
                oFilter.setPosition(69);
                oCmp = new CompareValues();
                oCmp.PUB_oValue1 = sAccKey;
                oCmp.PUB_oValue2 = sAccKey;
                oFilter.Add(oCmp);
                oFilterList.Add(oFilter);

                // A second StringFilter in the same list narrows the account match to one symbol;
                // FilterDataWO receives both filters.
                StringFilter oFilter2 = new StringFilter();
                oFilter2.setPosition(40);
                oCmp = new CompareValues();
                oCmp.PUB_oValue1 = sSymbol;
                oCmp.PUB_oValue2 = sSymbol;
                oFilter2.Add(oCmp);
                oFilterList.Add(oFilter2);

                AppMain.PUB_oOrderStore.FilterDataWO(oFilterList, out oLstIds, null);
                return oLstIds;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new List<string>();
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////////////////
        #region Receive Callback

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            // The single receiver for replies to every request sent with PRI_oRqcb. The status
            // from doInitialCheck picks one of three paths: 0 is an error, -1 is the last reply,
            // and any other value is a data reply. Error and last replies unregister the request
            // with removeINTRequest; data replies do not, and only two request names use their
            // payload. For an RMS settings request, each data reply is stored by
            // UpdateRMSProductSettings, and the -1 reply then raises OnProductRMSFinish.
            try
            {
                string sMsg;
                string sRequest;
                int iStatus;

                // LOAD_REF_DATA replies return before the check, so this method neither inspects
                // them nor removes their request.
                if ((sRequest = oOMReq.OMgetRequest()) == ClientRequests.LOAD_REF_DATA)
                    return;

                iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iStatus == 0)        // if error
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    switch (sRequest)
                    {
                        // A failure is shown as "Permission Denied" only when sMsg contains that
                        // exact lowercase text, because string.Contains compares case-sensitively.
                        case "force_log_off_user":
                            if (sMsg.Contains("permission denied"))
                                ShowMessage("Permission Denied", MessageBoxIcon.Warning);
                            else
                                ShowMessage("Failed", MessageBoxIcon.Warning);
                            break;
                        case "set_fcm_autoliquidate_user":
                        case "set_ib_autoliquidate_user":
                            // The first value under MNM_OM_ID_32766 is compared with
                            // StringTable.BAD_INPUT and StringTable.UNKNOWN_REQUEST, but only
                            // after the read-only and permission tests. A read-only user therefore
                            // always sees "Read Only User", whatever the server returned.
                            string sErr = oMnm.OMgetDataString(OMConstants.MNM_OM_ID_32766, 0);
                            if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                                ShowMessage("Read Only User", MessageBoxIcon.Warning);
                            else if (sMsg.Contains("permission denied"))
                                ShowMessage("Permission Denied", MessageBoxIcon.Warning);
                            else if (sErr == StringTable.BAD_INPUT || sErr == StringTable.UNKNOWN_REQUEST)
                                ShowMessage("Not supported.", MessageBoxIcon.Warning);
                            else
                                ShowMessage("Failed to update Auto-Liquidate user", MessageBoxIcon.Warning);
                            break;
                        // These six names are the ones the Update methods above send. They are
                        // checked in the same order as the auto-liquidate case, but the fallback
                        // shows the server's own message with an Error icon instead of fixed text.
                        case "set_smac_fcm_product":
                        case "set_smac_ib_product":
                        case "set_smac_account_product":
                        case "set_no_trade_fcm":
                        case "set_no_trade_ib":
                        case "set_no_trade_account":
                            string error = oMnm.OMgetDataString(OMConstants.MNM_OM_ID_32766, 0);
                            if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                                ShowMessage("Read Only User", MessageBoxIcon.Warning);
                            else if (sMsg.Contains("permission denied"))
                                ShowMessage("Permission Denied", MessageBoxIcon.Warning);
                            else if (error == StringTable.BAD_INPUT || error == StringTable.UNKNOWN_REQUEST)
                                ShowMessage("Not supported.", MessageBoxIcon.Warning);
                            else
                                ShowMessage(sMsg, MessageBoxIcon.Error);
                            break;
                        default:
                            // Errors for CLNT_SET_USER_STATUS are dropped without a message. Every
                            // other name, such as set_liq_only from SetLiquidateOnly or
                            // CLNT_GET_ACC_INFO from GetAccountStatus, shows sMsg.
                            if (sRequest == ClientRequests.CLNT_SET_USER_STATUS)
                                return;
                            // This calls AppMain.pMessage directly rather than ShowMessage, so
                            // this branch does not switch to the UI thread.
                            AppMain.pMessage(sMsg, MessageBoxIcon.Error);
                            break;
                    }
                }
                else if (iStatus == -1)  // Last response
                {
                    // Removal comes before the success handling, so the request is unregistered
                    // even if a handler below throws.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    if (sRequest == ClientRequests.CLNT_GET_PDT_RMS_SETTING)
                    {
                        // The null test keeps a reply with no subscribers from throwing. oContext
                        // is whatever was registered when the RMS request was sent.
                        if (OnProductRMSFinish != null)
                            OnProductRMSFinish.Invoke(oContext.ToString());
                    }
                    else if (sRequest == ClientRequests.EDIT_SOD)
                    {
                    }
                    else if (sRequest == "force_log_off_user")
                        ShowMessage("Success! ", MessageBoxIcon.Information);
                    else if (sRequest == "set_fcm_autoliquidate_user" ||
                             sRequest == "set_ib_autoliquidate_user")
                    {
                        // Success of either auto-liquidate request goes through ShowAlert, which
                        // also calls UpdateLastLiqUsrTime. Last replies for other names, such as
                        // set_smac_* or set_liq_only, show nothing.
                        ShowAlert("Auto-Liquidate user updated successfully.", "Welteno Trader Pro");
                    }
                }
                else
                {
                    // Data replies for any other request name are ignored here.
                    if (sRequest == ClientRequests.CLNT_GET_PDT_RMS_SETTING)
                        UpdateRMSProductSettings(oMnm);
                    else if (sRequest == ClientRequests.CLNT_GET_ACC_INFO)
                        HandleAccountInfo(oMnm);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shows a message box on UI thread.
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="oIcon"></param>
        public static void ShowMessage(string sMessage, MessageBoxIcon oIcon)
        {
            // Called from notify, which need not run on the UI thread. Off that thread, it queues
            // itself again with BeginInvoke and returns at once, so the caller does not wait for
            // the message box. On the UI thread it calls AppMain.pMessage directly.
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, MessageBoxIcon>(ShowMessage), sMessage, oIcon);
                    return;
                }
                AppMain.pMessage(sMessage, oIcon);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Shows the auto-liquidate success alert, using the same BeginInvoke pattern as
        /// ShowMessage. On the UI thread it first calls UpdateLastLiqUsrTime, then passes 120 and
        /// the title to ShowAdminAlert.
        /// </summary>
        public static void ShowAlert(string sMessage, string sTitle)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string>(ShowAlert), sMessage, sTitle);
                    return;
                }
                AppMain.PUB_oMainFrame.UpdateLastLiqUsrTime();
                AppMain.PUB_oMainFrame.ShowAdminAlert(sMessage, null, sTitle, 120);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sends the auto-liquidate request matching the login user type. For "1" it sends
        /// "set_fcm_autoliquidate_user" with no parameters. For "2" it sends
        /// "set_ib_autoliquidate_user" with the login FCM and IB ids. Any other type sends nothing
        /// and shows nothing. notify reports the result with a specific error text or a success
        /// alert.
        /// </summary>
        public static void SetAutoLiquidateUser()
        {
            try
            {
                OMRequest oOMReq;
                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                    oRequestInfo.PUB_sRequestName = "set_fcm_autoliquidate_user";
                    AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null, out oOMReq);
                }
                else if (AppMain.PUB_oLoginDetails.sUserType == "2")
                {
                    OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                    oRequestInfo.PUB_sRequestName = "set_ib_autoliquidate_user";
                    OmneRequestParams oRequestParam = new OmneRequestParams();
                    oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54013;
                    oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                    oRequestParam = new OmneRequestParams();
                    oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                    oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                    AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null, out oOMReq);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets a liquidation mode at the level given by sUserLevel. The level picks the request
        /// name and the key that carries sEnDis. The login FCM id, sIBId and sAccId are then added
        /// in that order for every level. For example, "3" sends "set_user_liq_only" with
        /// MNM_OM_ID_53536=sEnDis, 54013=FCM id, 54014=sIBId, 54008=sAccId. Any other level returns
        /// before sending. Failures appear through notify's default branch; success shows nothing.
        /// </summary>
        public static void SetLiquidateOnly(string sIBId, string sAccId, string sEnDis, string sUserLevel)
        {
            try
            {
                OMRequest oOMReq;
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                OmneRequestParams oRequestParam;

                switch (sUserLevel)
                {
                    case "1":
                        oRequestInfo.PUB_sRequestName = "set_liq_only";
                        oRequestParam = new OmneRequestParams();
                        oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53076;
                        oRequestParam.PUB_sValue = sEnDis;
                        oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                        break;
                    case "2":
                        oRequestInfo.PUB_sRequestName = "set_ib_liq_only";
                        oRequestParam = new OmneRequestParams();
                        oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53557;
                        oRequestParam.PUB_sValue = sEnDis;
                        oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                        break;
                    case "3":
                        oRequestInfo.PUB_sRequestName = "set_user_liq_only";
                        oRequestParam = new OmneRequestParams();
                        oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_53536;
                        oRequestParam.PUB_sValue = sEnDis;
                        oRequestInfo.PUB_oRequestParams.Add(oRequestParam);
                        break;
                    default:
                        // The return sits inside the switch, so an unknown level never reaches the
                        // shared parameters or putINTRequest.
                        return;
                }


                // The shared parameters are added after the switch, so the level-specific value is
                // always the first parameter.
                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54013;
                oRequestParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54014;
                oRequestParam.PUB_sValue = sIBId;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

                oRequestParam = new OmneRequestParams();
                oRequestParam.PUB_iMnmIdKey = OMConstants.MNM_OM_ID_54008;
                oRequestParam.PUB_sValue = sAccId;
                oRequestInfo.PUB_oRequestParams.Add(oRequestParam);

                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, PRI_oRqcb, null, out oOMReq);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Handles a CLNT_GET_ACC_INFO data reply. It uses Invoke, not BeginInvoke, so notify's
        /// thread waits until the UI thread has finished with the message. The method then runs
        /// again on the UI thread, where InvokeRequired is false, and passes the message to
        /// IntBrdcastWatcher as MAITRE_ADD_ACCOUNT.
        /// </summary>
        private void HandleAccountInfo(OMNM oMnm)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.Invoke(new OmnmWrap(HandleAccountInfo), oMnm);
                    return;
                }
                IntBrdcastWatcher.HandleNewOrModifyAccount(ClientRequests.MAITRE_ADD_ACCOUNT, oMnm);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }

        #endregion

        /////////////////////////////////////////////////////////////////////////////////////
        #region Manual Cancel
        public static void ManualCancel(string sOrderId, string sWindowName)
        {
            // Sends CLNT_MANUAL_CANCEL for one order, but only if the order is in the store and
            // the store reports it as working. Otherwise it returns quietly. Unlike the other
            // senders, it fills an OMNM directly: id 0 carries the request name, followed by order
            // fields 15, 9, 12 and 2, the window name, "M" and the login user type. There is no
            // read-only or connection check.
            try
            {
                OrderRecord oOrderRec;
                if (!AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrderRec))
                    return;
                // The working test comes after the lookup, so an order that has already finished
                // sends nothing.
                if (!AppMain.PUB_oOrderStore.IsWorking(sOrderId))
                    return;
                OMNM oMnm = new OMNM();
                oMnm.OMaddData(0, ClientRequests.CLNT_MANUAL_CANCEL);
                oMnm.OMaddData(OMConstants.MNM_OM_ID_10300, oOrderRec.Get(15));
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54013, oOrderRec.Get(9));
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54014, oOrderRec.Get(12));
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54008, oOrderRec.Get(2));
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54629, sWindowName);
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54710, "M");
                oMnm.OMaddData(OMConstants.MNM_OM_ID_54036, AppMain.PUB_oLoginDetails.sUserType);
                // The reply goes to notify, whose default branch shows any error text for this
                // request name.
                AppMain.PUB_oOmneConn.putINTRequest(oMnm, PRI_oRqcb, "None");
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Updates the Product RMS
        /// </summary>
        public void UpdateRMSProductSettings(OMNM oMnm)
        {
            // Merges one RMS data reply into PUB_oRMSProductStore. The key is the account key from
            // GenerateAccKey joined directly to the product symbol under MNM_OM_ID_749; for
            // example, "ACC1" and "ES" give "ACC1ES". The stored record is used when present.
            // Otherwise a new PositionRecord is seeded with the account key in field 36 and the
            // symbol in fields 27 and 35, the fields the exit and filter methods read.
            try
            {
                PositionRecord oPosRec;
                string sKey, sAccKey, sSymbol;
                int iAryLen;
                // Each row of PUB_iFieldMapRMS pairs a record field index in column 0 with a
                // message key in column 1.
                int[,] iArr = PositionStore.PUB_iFieldMapRMS;

                sAccKey = AppMain.GenerateAccKey(oMnm);
                sSymbol = oMnm.OMgetDataString(OMConstants.MNM_OM_ID_749, 0);
                sKey = sAccKey + sSymbol;

                if (!AppMain.PUB_oRMSProductStore.Contains(sKey, out oPosRec))
                {
                    oPosRec = new PositionRecord();
                    oPosRec.Set(36, sAccKey);
                    oPosRec.Set(27, sSymbol);
                    oPosRec.Set(35, sSymbol);
                }
                iAryLen = iArr.GetLength(0);
                for (int i = 0; i < iAryLen; i++)
                {
                    // A field is set only when the message carries its key, and then from the
                    // first value. A key absent from this reply leaves that field as it was, so a
                    // partial reply does not blank values set earlier.
                    if (oMnm.OMgetFieldCount(iArr[i, 1]) > 0)
                        oPosRec.Set(iArr[i, 0], oMnm.OMgetDataString(iArr[i, 1], 0));
                }
                // The record is stored under the same key it was looked up by, so a later reply
                // for the same account and symbol finds it again.
                AppMain.PUB_oRMSProductStore.AddSilent(sKey, oPosRec);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion
    }
}
