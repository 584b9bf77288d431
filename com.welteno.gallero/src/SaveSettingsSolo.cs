/*
 * Stores and loads the user's layout on the server as a single binary-serialized SvAppData blob.
 * GetUserSettings and SetUserSettings send requests with this object registered as the callback.
 * The reply arrives in notify: a save is reported in the main frame's status bar, and a load has
 * its returned bytes extracted and handed to CompleteGetSettings, which raises OnGetSettings on
 * the connection's thread. Callers turn those bytes back into SvAppData with RetrieveWindows,
 * change it through the static Save and Apply helpers, and pass it back to SetUserSettings. Errors
 * are logged and the methods return instead of throwing.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    [Serializable]
    public class SaveSettingsSolo : RqCb
    {
        /// <summary>
        /// Raised once for each completed load. The first argument is the settings bytes, or null
        /// when the status was 0 or the reply held no usable field. The second is the context given
        /// with the request, cast to SoloContext.
        /// </summary>
        public event Action<byte[], SoloContext> OnGetSettings;

        /// <summary>
        /// Reply handler for both requests. doInitialCheck classifies the reply: statuses 0 and -1
        /// unregister the request and are handled below, and any other status leaves the request
        /// registered and does nothing. The context string gui_set_user_settings_restart makes
        /// either outcome of a save end in a restart attempt.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string strMsg;

                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out strMsg);

                string strReq = oOMReq.OMgetRequest();

                // Status 0: a load completes with no bytes, and a save is reported as not saved.
                if (iStatus == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    if (strReq == ClientRequests.MRV_GET_SETTINGS)
                    {
                        CompleteGetSettings(null, oContext);
                    }
                    else if (strReq == ClientRequests.MRV_SET_SETTINGS)
                    {
                        AppMain.PUB_oMainFrame.UpdateStatus("Settings not saved.", null, false);

                        if (oContext as string == "gui_set_user_settings_restart")
                        {
                            MainFrame.TryRestart(true);
                        }
                    }
                }

                // Status -1: a load passes on the bytes of field 54346 from the reply, and a save
                // is reported as saved.
                if (iStatus == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    if (strReq == ClientRequests.MRV_GET_SETTINGS)
                    {
                        CompleteGetSettings(SaveSettingsSolo.GetField(oOMReq, 54346), oContext);
                    }
                    else if (strReq == ClientRequests.MRV_SET_SETTINGS)
                    {
                        AppMain.PUB_oMainFrame.UpdateStatus("Settings saved.", null, false);

                        if (oContext as string == "gui_set_user_settings_restart")
                        {
                            MainFrame.TryRestart(true);
                        }
                    }
                }
            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
            }
        }

        /// <summary>
        /// Starts a load whose result comes back later through notify and OnGetSettings, not as a
        /// return value. The FCMID and IBID parameters are added only when set, while the user type
        /// is always sent, even when it is null.
        /// </summary>
        public void GetUserSettings(SoloContext oContext)
        {
            try
            {
                OmneRequestInfo oRqi = new OmneRequestInfo();

                oRqi.PUB_sRequestName = ClientRequests.MRV_GET_SETTINGS;

                OmneRequestParams oRqp = new OmneRequestParams();
                oRqp.PUB_iMnmIdKey = 30002;
                oRqp.PUB_sValue = "Welteno Trader Pro";

                oRqi.PUB_oRequestParams.Add(oRqp);

                if (AppMain.PUB_oLoginDetails.sFCMID != null)
                {
                    oRqp = new OmneRequestParams();
                    oRqp.PUB_iMnmIdKey = 54013;
                    oRqp.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;

                    oRqi.PUB_oRequestParams.Add(oRqp);
                }

                if (AppMain.PUB_oLoginDetails.sIBID != null)
                {
                    oRqp = new OmneRequestParams();
                    oRqp.PUB_iMnmIdKey = 54014;
                    oRqp.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;

                    oRqi.PUB_oRequestParams.Add(oRqp);
                }

                oRqp = new OmneRequestParams();
                oRqp.PUB_iMnmIdKey = 54036;
                oRqp.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;

                oRqi.PUB_oRequestParams.Add(oRqp);

                // Stores this object and oContext with the request so that notify later receives
                // the reply together with that context.
                AppMain.PUB_oOmneConn.putINTRequestAndStore(oRqi, this, oContext);

            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
            }

        }

        /// <summary>
        /// Serializes the whole SvAppData into a byte array and hands it to the connection along
        /// with the login identifiers; the outcome arrives through notify. If serialization fails,
        /// the error is logged and nothing is sent.
        /// </summary>
        public void SetUserSettings(SvAppData oSvAppData, object oContext)
        {
            try
            {
                BinaryFormatter oBF = new BinaryFormatter();

                MemoryStream oMS;

                try
                {
                    oMS = new MemoryStream();
                }
                catch (Exception z)
                {
                    AppMain.PUB_oCommonFuns.addToLog(z);
                    return;
                }


                try
                {
                    oBF.Serialize(oMS, oSvAppData);
                }
                catch (Exception z)
                {
                    AppMain.PUB_oCommonFuns.addToLog(z);
                    oMS.Close();
                    return;
                }

                byte[] oBuffer = oMS.GetBuffer();
                oMS.Close();
                oMS.Flush();


                // oBuffer is passed by ref, so the connection may replace the array. Only a return
                // value of 1 shows the please-wait status.
                if (AppMain.PUB_oOmneConn.SetUserSettings(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, ref oBuffer,
                    AppMain.PUB_oLoginDetails.sUserType, this, oContext, null) == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Saving current settings... Please wait...", null, false);
                }

            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
            }
        }

        /// <summary>
        /// Reads one field from the first response of a reply. A missing response or a nonzero
        /// response code gives null. Every message is scanned and the last one carrying the field
        /// decides the result, and data shorter than two bytes counts as absent.
        /// </summary>
        private static byte[] GetField(OMRequest oRq, int iField)
        {
            try
            {
                byte[] oField = null;

                int iRpCount = oRq.OMgetRpCount();

                if (iRpCount <= 0)
                    return null;

                OMResponse oRp = oRq.OMgetRp(0);

                int iRpCode = oRp.OMgetRpCode();

                if (iRpCode != 0)
                    return null;

                IList oMsgs = oRp.OMgetRpMsgs();

                for (int i = 0; i < oMsgs.Count; i++)
                {
                    OMNM oMnm = (OMNM)oMsgs[i];

                    if (oMnm.OMgetFieldCount(iField) > 0)
                    {
                        // Only the first data item of the field is read.
                        oField = oMnm.OMgetDataItem(iField, 0).OMgetData();

                        if ((oField != null) && (oField.Length < 2))
                        {
                            oField = null;
                        }
                    }
                }

                return oField;
            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return null;
            }
        }

        /// <summary>
        /// When called off the connection's thread, it reposts itself with the same arguments
        /// through BeginInvoke and returns, so OnGetSettings subscribers run on that thread.
        /// </summary>
        private void CompleteGetSettings(byte[] oBuffer, object oContext)
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.BeginInvoke(new Action<byte[], object>(this.CompleteGetSettings), oBuffer, oContext);
                    return;
                }

                if (OnGetSettings != null)
                    OnGetSettings(oBuffer, oContext as SoloContext);

            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
            }
        }

        /// <summary>
        /// Removes the first stored model whose window type text equals sType and returns true. It
        /// returns false for a null type, a missing model list, no match, or an entry whose type is
        /// null, since ToString then throws and is caught. Returning right after Remove matters
        /// because changing an ArrayList while its foreach continues would throw.
        /// </summary>
        public static bool ApplyDefaultModel(ref SvAppData oSvAppData, string sType)
        {
            try
            {
                if (sType == null)
                {
                    return false;
                }

                if (oSvAppData[SvAppDataPos.WindowModels] == null)
                {
                    return false;
                }

                ArrayList oModels = (ArrayList)oSvAppData[SvAppDataPos.WindowModels];

                foreach (SvWindowData oSvwd in oModels)
                {
                    string sWinType = oSvwd[SvWindowDataPos.WindowType].ToString();

                    if (sWinType == sType)
                    {
                        oModels.Remove(oSvwd);
                        return true;
                    }
                }

                return false;

            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return false;
            }
        }

        /// <summary>
        /// Replaces the Preferences slot as a whole; a null value leaves the existing preferences
        /// in place and returns false.
        /// </summary>
        public static bool SavePreferences(ref SvAppData oSvAppData, object oPreferences)
        {
            try
            {
                if (oPreferences == null)
                {
                    return false;
                }

                oSvAppData[SvAppDataPos.Preferences] = oPreferences;
                return true;
            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return false;
            }
        }

        /// <summary>
        /// Keeps at most one model per window type. It creates the list on first use, drops the
        /// first entry whose type text matches, and appends the new one, so saving type A into [A,
        /// B] gives [B, A-new]. The break straight after Remove ends the enumeration before the
        /// changed list is read again.
        /// </summary>
        public static bool SaveModel(ref SvAppData oSvAppData, SvWindowData oModelSettings)
        {
            try
            {
                if (oModelSettings == null)
                {
                    return false;
                }

                ArrayList oModels;

                if (oSvAppData[SvAppDataPos.WindowModels] == null)
                {
                    oModels = new ArrayList();
                    oSvAppData[SvAppDataPos.WindowModels] = oModels;
                }
                else
                {
                    oModels = (ArrayList)oSvAppData[SvAppDataPos.WindowModels];
                }


                string sModel = oModelSettings[SvWindowDataPos.WindowType].ToString();

                foreach (SvWindowData oSvwd in oModels)
                {
                    string sWinType = oSvwd[SvWindowDataPos.WindowType].ToString();

                    if (sWinType == sModel)
                    {
                        oModels.Remove(oSvwd);
                        break;
                    }
                }

                oModels.Add(oModelSettings);

                return true;
            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return false;
            }
        }

        /// <summary>
        /// Works like SaveModel but for open windows, matched on both ThisKey and WindowType. Both
        /// are read with as string, so non-string values become null and compare equal to each
        /// other.
        /// </summary>
        public static bool SaveWindow(ref SvAppData oSvAppData, SvWindowData oWindowSettings)
        {
            try
            {
                if (oWindowSettings == null)
                {
                    return false;
                }

                ArrayList oModels;

                if (oSvAppData[SvAppDataPos.UnclosedWindows] == null)
                {
                    oModels = new ArrayList();
                    oSvAppData[SvAppDataPos.UnclosedWindows] = oModels;
                }
                else
                {
                    oModels = (ArrayList)oSvAppData[SvAppDataPos.UnclosedWindows];
                }

                foreach (SvWindowData oSvwd in oModels)
                {
                    string sModel = oSvwd[SvWindowDataPos.ThisKey] as string;

                    string sWinType = oSvwd[SvWindowDataPos.WindowType] as string;

                    if ((sModel == (oWindowSettings[SvWindowDataPos.ThisKey] as string)) &&
                        (sWinType == (oWindowSettings[SvWindowDataPos.WindowType] as string)))
                    {
                        oModels.Remove(oSvwd);
                        break;
                    }
                }

                oModels.Add(oWindowSettings);

                return true;

            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return false;
            }
        }

        /// <summary>
        /// Turns a buffer from OnGetSettings back into SvAppData. A null buffer, a deserialization
        /// error or a root object of another type gives null, so callers must check for it. The
        /// surrogate from MainFrame.AddSurrogate and SettingsBinder are attached before Deserialize
        /// so that they apply to every object read.
        /// </summary>
        public static SvAppData RetrieveWindows(byte[] oBuffer)
        {
            try
            {
                MemoryStream oMS;

                try
                {
                    oMS = new MemoryStream(oBuffer);
                }
                catch (Exception z)
                {
                    AppMain.PUB_oCommonFuns.addToLog(z);
                    return null;
                }

                BinaryFormatter oBF = new BinaryFormatter();

                MainFrame.AddSurrogate(oBF);
                oBF.Binder = new SettingsBinder();

                SvAppData oSvAppData;

                try
                {
                    oSvAppData = (SvAppData)oBF.Deserialize(oMS);
                }
                catch (Exception z)
                {
                    AppMain.PUB_oCommonFuns.addToLog(z);
                    oMS.Close();
                    return null;
                }

                oMS.Close();
                oMS.Flush();

                return oSvAppData;
            }
            catch (Exception z)
            {
                AppMain.PUB_oCommonFuns.addToLog(z);
                return null;
            }
        }
    }
}
