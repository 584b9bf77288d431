/*
 * Requests drip orders on the internal channel and passes each reply that clears the check to
 * DripOrder.HandleDripData. User type "1" or "2" sends a single request under an FCM or IB request
 * name. Any other type walks the account store and sends a separate account-scoped request for
 * each stored account. Every request uses this class's notify, which drops the request on a 0 or
 * -1 check result and otherwise forwards the message.
 */
using com.welteno.gallero;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class DripInfo : RqCb
    {
        public int RqGetDripOrders()
        {
            try
            {
                OmneRequestInfo oOmneInfo = new OmneRequestInfo();

                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    oOmneInfo.PUB_sRequestName = "get_drip_orders_fcm";
                }
                else if (AppMain.PUB_oLoginDetails.sUserType == "2")
                {
                    oOmneInfo.PUB_sRequestName = "get_drip_orders_ib";
                }
                else
                {
                    // Any other user type, including null, takes the per-account path; its own 1
                    // or 0 is returned and nothing more is sent here.
                    int iRetVal = GetDripOrdersForTrader();
                    return iRetVal;
                }

                AppMain.PUB_oOmneConn.putINTRequest(oOmneInfo, this, null);
                return 1;
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }

        }

        /// <summary>
        /// Because this method is static, each send goes through the shared
        /// AppMain.PUB_oDripInfoHandler instance rather than this one. It returns 1 even when the
        /// store holds no accounts. An exception mid-loop skips the remaining accounts and returns
        /// 0.
        /// </summary>
        private static int GetDripOrdersForTrader()
        {
            try
            {
                AccountRecord oExistingAccount;
                string[] sKeys = AppMain.PUB_oAccountStore.GetKeys();

                for (int i = 0; i < sKeys.Length; i++)
                {
                    // Contains fetches the record again for each key, and any key that does not
                    // resolve is skipped.
                    if (AppMain.PUB_oAccountStore.Contains(sKeys[i], out oExistingAccount))
                    {
                        var strAccountId = oExistingAccount.Get(24);
                        var strIBId = oExistingAccount.Get(6);
                        AppMain.PUB_oDripInfoHandler.RqGetDripOrders(strAccountId, strIBId);
                    }
                }
                
                return 1;
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        private int RqGetDripOrders(string sAccountId, string sIBId)
        {
            try
            {
                OmneRequestInfo oOmneInfo = new OmneRequestInfo();
                oOmneInfo.PUB_sRequestName = "get_drip_orders_account";
                
                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_account_id; //54008
                oParam.PUB_sValue = sAccountId;
                oOmneInfo.PUB_oRequestParams.Add(oParam);

                // A null FCM id is replaced by a single space, as an empty IB id is below, so
                // every parameter carries a non-null value.
                string strFCMId = AppMain.PUB_oLoginDetails.sFCMID != null ? AppMain.PUB_oLoginDetails.sFCMID : " ";

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_fcm_id; //54013;
                oParam.PUB_sValue = strFCMId;
                oOmneInfo.PUB_oRequestParams.Add(oParam);

                string strIBId = MainFrame.IsEmpty(sIBId) ? " " : sIBId;

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_ib_id; //54014
                oParam.PUB_sValue = strIBId;
                oOmneInfo.PUB_oRequestParams.Add(oParam);

                // The account id travels as the request context, but notify does not read it.
                AppMain.PUB_oOmneConn.putINTRequest(oOmneInfo, this, sAccountId);

                return 1;
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }

        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrMsg;
                var strResult = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrMsg);

                // Both check outcomes end the request the same way. Only a message that passes the
                // check reaches HandleDripData, and on that path the request stays registered.
                if (strResult == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                else if (strResult == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }

                DripOrder.HandleDripData(oMnm);
            }

            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

    }
}
