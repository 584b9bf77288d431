/*
 * Requests risk-margin settings for products and stores each reply's settings in the product
 * store, keyed by account plus product. RqGetRMSProducts builds a request with four keyed
 * parameters and hands it to the shared connection, passing this object so that notify receives
 * the response. notify drops the request when the initial check fails and otherwise passes the
 * message to UpdateRMSProductSettings. That method finds or creates a record, copies the mapped
 * fields and stores it again. Two static helpers test string values for zero or non-zero content.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable()]
    public class RMSProductResponse : RqCb
    {
        //request for risk margin settings for clients 
        public int RqGetRMSProducts(String sBTAccId, String sIBId, String sContext = null)
        {
            try
            {
                OmneRequestInfo reqInfo = new OmneRequestInfo();
                reqInfo.PUB_sRequestName = ClientRequests.CLNT_GET_PDT_RMS_SETTING;

                // The FCM id and the IB id are replaced by an empty string when null, while the
                // account id and the user type are sent unchanged.
                OmneRequestParams reqParams1 = new OmneRequestParams();
                reqParams1.PUB_iMnmIdKey = 54008;
                reqParams1.PUB_sValue = sBTAccId;
                reqInfo.PUB_oRequestParams.Add(reqParams1);

                OmneRequestParams reqParams2 = new OmneRequestParams();
                reqParams2.PUB_iMnmIdKey = 54013;
                reqParams2.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID == null ? "" : AppMain.PUB_oLoginDetails.sFCMID;
                reqInfo.PUB_oRequestParams.Add(reqParams2);

                OmneRequestParams reqParams3 = new OmneRequestParams();
                reqParams3.PUB_iMnmIdKey = 54014;
                reqParams3.PUB_sValue = sIBId == null ? "" : sIBId;
                reqInfo.PUB_oRequestParams.Add(reqParams3);

                OmneRequestParams reqParams4 = new OmneRequestParams();
                reqParams4.PUB_iMnmIdKey = 54036;
                reqParams4.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                reqInfo.PUB_oRequestParams.Add(reqParams4);

                // sContext is passed through with the request, and this object is the callback
                // target. The method returns 1 once the request is handed over, or 0 after logging
                // an exception.
                AppMain.PUB_oOmneConn.putINTRequest(reqInfo, this, sContext);
                return 1;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return 0;
            }


        }

        //handling the callback of the above request 
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                int iStatus;
                string sDialogStr = null;
                // A status of 0 or -1 removes the request and stops; any other status goes on to
                // update the store.
                iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sDialogStr);
                if (iStatus == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                else if (iStatus == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                UpdateRMSProductSettings(oMnm);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        public static bool IsValidPosition(OMNM oMnm)
        {
            try
            {
                // Returns true only when the field exists and its first value parses as a non-zero
                // integer. For example "7" gives true, while "0", "" and "abc" give false.
                if (oMnm.OMgetFieldCount(56967) > 0)
                {
                    string sVal = oMnm.OMgetDataString(56967, 0);
                    int iVal;
                    if (!String.IsNullOrEmpty(sVal) &&
                        int.TryParse(sVal, out iVal) &&
                        iVal != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }
        private static bool IsEmptyOrZero(string sVal)
        {
            try
            {
                // treat null, empty or "0" as zero
                if (String.IsNullOrEmpty(sVal) || sVal == "0")
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        public void UpdateRMSProductSettings(OMNM oMnm)
        {
            try
            {
                PositionRecord oPositionRecord;
                string sKey, accountId, productCode;
                int iFieldMapRMSLen;
                int[,] arrFieldMap = PositionStore.PUB_iFieldMapRMS;

                accountId = AppMain.GenerateAccKey(oMnm);
                productCode = oMnm.OMgetDataString(749, 0);   // this is the product code, it is safe to assume that we have only one value of field id:749
                // For example, account "A1" and product "P9" give the key "A1P9".
                sKey = accountId + productCode;

                if (!AppMain.PUB_oRMSProductStore.Contains(sKey, out oPositionRecord))
                {
                    // A new record is seeded with the account in field 36 and the product code in
                    // fields 27 and 35. An existing record keeps its earlier values.
                    oPositionRecord = new PositionRecord();
                    oPositionRecord.Set(36, accountId);
                    oPositionRecord.Set(27, productCode);
                    oPositionRecord.Set(35, productCode);
                }

                // In each row of the map, column 1 is the message field id and column 0 is the
                // record field. Message fields that are absent leave the record's current value in
                // place.
                iFieldMapRMSLen = arrFieldMap.GetLength(0);
                for (int i = 0; i < iFieldMapRMSLen; i++)
                {
                    if (oMnm.OMgetFieldCount(arrFieldMap[i, 1]) > 0)
                    {
                        oPositionRecord.Set(arrFieldMap[i, 0], oMnm.OMgetDataString(arrFieldMap[i, 1], 0));
                    }
                }

                if (AppMain.PUB_oLoginDetails.bTrader)
                {
                    // Only trader logins get the extra product-time handling, which runs before
                    // the record is stored.
                    AppMain.PUB_oAccountStore.HandleALProdTimes(accountId, oPositionRecord, oMnm);
                }

                // The record is stored only after all fields are copied.
                AppMain.PUB_oRMSProductStore.AddSilent(sKey, oPositionRecord);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
    }
}
