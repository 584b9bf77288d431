/*
 * Fetches FCM details for the logged-in user and stores the returned FCM name in the login
 * details. RqGetFcmInfo sends the FCM id, the IB id for IB and FCM-IB users, and the user type.
 * notify then queues CompleteFCMInfo, calls ApplicationExitNoOSE, or reads the name from the
 * reply, depending on the check result.
 */
using com.welteno.gallero;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class LoginFcmInfo : RqCb
    {
        public int RqGetFcmInfo()
        {
            try
            {
                OmneRequestInfo oOmneInfo = new OmneRequestInfo();
                oOmneInfo.PUB_sRequestName = ClientRequests.CLNT_GET_FCM_INFO;

                // A null FCM id is sent as a single space so the parameter always has a value.
                string strFCMId = AppMain.PUB_oLoginDetails.sFCMID != null ? AppMain.PUB_oLoginDetails.sFCMID : " ";

                
                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_fcm_id;
                oParam.PUB_sValue = strFCMId;
                oOmneInfo.PUB_oRequestParams.Add(oParam);

                // The user type is held as a string, so each enum value is converted to its
                // integer text before the comparison.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)EnmUserType.en_IB).ToString() || AppMain.PUB_oLoginDetails.sUserType == ((int)EnmUserType.en_FCM_IB).ToString())
                {
                    //Load IB Also

                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_ib_id;
                    oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    oOmneInfo.PUB_oRequestParams.Add(oParam);
                }


                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)EnmReqParamKeys.en_user_type;
                oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oOmneInfo.PUB_oRequestParams.Add(oParam);
                // The context is the fixed string "None", and notify does not read it.
                AppMain.PUB_oOmneConn.putINTRequest(oOmneInfo, this, "None");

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
                String sErrorMessage;
                int iDoInitialCheck = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorMessage);
                if (iDoInitialCheck == 0)
                {
                    // On a 0 result without DenyOrder, the error text is shown and
                    // ApplicationExitNoOSE(true) is called without removing the request. With
                    // DenyOrder set, the flow matches the -1 case.
                    if (!AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        AppMain.pMessage(sErrorMessage, MessageBoxIcon.Error);
                        MainFrame.ApplicationExitNoOSE(true);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        AppMain.PUB_oMainFrame.BeginInvoke((MethodInvoker)AppMain.PUB_oMainFrame.CompleteFCMInfo);
                    }
                    return;
                }
                else if (iDoInitialCheck == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.PUB_oMainFrame.BeginInvoke((MethodInvoker)AppMain.PUB_oMainFrame.CompleteFCMInfo);
                    return;
                }
                // On a reply that passes the check, only the first value of field 28562 is kept as
                // sFCMName, and an empty field leaves the name unchanged. This path neither
                // removes the request nor queues CompleteFCMInfo.
                int iDataCount = oMnm.OMgetFieldCount(28562);

                if (iDataCount > 0)
                {
                    AppMain.PUB_oLoginDetails.sFCMName = oMnm.OMgetDataString(28562, 0);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }



    }
}
