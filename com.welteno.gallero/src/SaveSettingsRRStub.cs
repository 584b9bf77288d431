using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Named windows kept on the network (AppMain.PUB_oSvWindows): fetches them at login, saves and
    /// deletes them, and takes in the saved or deleted windows the server publishes (field 54346
    /// with the window kind 57068 and save name 57069; an empty 54346 is a deletion).
    /// </summary>
    public class SaveSettingsRRStub : RqCb
    {
        public static event Action<string> OnWindowSaved;
        public static event Action<string> OnWindowDeleted;

        private static SaveSettingsRRStub PRI_oRqcb = new SaveSettingsRRStub();

        private const string PRI_sGetWindows = "get_saved_windows";

        protected SaveSettingsRRStub()
        {
        }

        /// <summary>
        /// The key of a saved window: its kind, its owner level and its name.
        /// </summary>
        public static string GetKey(string sWindowType, string sSaveName, SettingsType oType)
        {
            return sWindowType + ":" + (int)oType + ":" + sSaveName;
        }

        /// <summary>
        /// Asks for every window saved by the user, its IB and its FCM: the settings request with
        /// the window kind field (57068) left empty.
        /// </summary>
        public static void GetSavedWindowsFromNetwork()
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

                oRqp = new OmneRequestParams();
                oRqp.PUB_iMnmIdKey = MnmIds.MNM_APPLICATION_WINDOW_TYPE;
                oRqp.PUB_sValue = string.Empty;
                oRqi.PUB_oRequestParams.Add(oRqp);

                AppMain.PUB_oOmneConn.putINTRequestAndStore(oRqi, PRI_oRqcb, PRI_sGetWindows);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Saves the window's current data under its kind and name at the given owner level. The
        /// server publishes it back, which fills AppMain.PUB_oSvWindows.
        /// </summary>
        public static void SaveWindowToNetwork(string sKey, string sSaveName, SettingsType oType, SavableForm oForm)
        {
            try
            {
                SvWindowData oData = MainFrame.GetSvWindowData(oForm);
                if (oData == null)
                    return;

                BinaryFormatter oBF = new BinaryFormatter();
                MemoryStream oMS = new MemoryStream();
                oBF.Serialize(oMS, oData);
                byte[] oBuffer = oMS.ToArray();
                oMS.Close();

                if (AppMain.PUB_oOmneConn.SetWindowSettings(ref oBuffer, oType, oForm.GetWindowName(), sSaveName,
                    AppMain.PUB_oLoginDetails.sUserType, !AppMain.PUB_oSvWindows.ContainsKey(sKey), PRI_oRqcb, sKey) == 1)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Saving window... Please wait...", null, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static void DeleteWindowFromNetwork(string sKey)
        {
            try
            {
                SavedWindow oWindow;
                if (!AppMain.PUB_oSvWindows.TryGetValue(sKey, out oWindow))
                    return;

                AppMain.PUB_oOmneConn.DeleteWindowSettings(oWindow.SettingsType, oWindow.WindowType, oWindow.SaveName,
                    AppMain.PUB_oLoginDetails.sUserType, PRI_oRqcb, sKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Keeps (or, with an empty 54346, removes) one saved window and its launch bar icon. A
        /// published change (bPublished) is also told to the open windows.
        /// </summary>
        public static void HandleWindowData(OMNM oMnm, bool bPublished)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<OMNM, bool>(HandleWindowData), oMnm, bPublished);
                    return;
                }

                string sWindowType = oMnm.OMgetDataString(MnmIds.MNM_APPLICATION_WINDOW_TYPE, 0);
                string sSaveName = oMnm.OMgetDataString(MnmIds.MNM_APPLICATION_WINDOW_NAME, 0);
                if (string.IsNullOrEmpty(sWindowType) || string.IsNullOrEmpty(sSaveName))
                    return;

                SettingsType oType = SettingsType.User;
                if (oMnm.OMgetFieldCount(54014) > 0)
                    oType = SettingsType.IB;
                else if (oMnm.OMgetFieldCount(54013) > 0)
                    oType = SettingsType.FCM;

                string sKey = GetKey(sWindowType, sSaveName, oType);
                byte[] oBuffer = oMnm.OMgetDataItem(54346, 0).OMgetData();
                LaunchBar oLaunchBar = AppMain.PUB_oMainFrame.PRI_oToolWindow;

                if (oLaunchBar != null)
                    oLaunchBar.DeleteSvWindow(sKey);

                if (oBuffer == null || oBuffer.Length < 2)
                {
                    if (AppMain.PUB_oSvWindows.Remove(sKey) && bPublished && OnWindowDeleted != null)
                        OnWindowDeleted(sKey);
                    return;
                }

                BinaryFormatter oBF = new BinaryFormatter();
                MainFrame.AddSurrogate(oBF);
                oBF.Binder = new SettingsBinder();
                MemoryStream oMS = new MemoryStream(oBuffer);
                SvWindowData oData = (SvWindowData)oBF.Deserialize(oMS);
                oMS.Close();

                int iSSBOE = 0;
                if (oMnm.OMgetFieldCount(50100) > 0)
                    Int32.TryParse(oMnm.OMgetDataString(50100, 0), out iSSBOE);

                AppMain.PUB_oSvWindows[sKey] = new SavedWindow(oData, sSaveName, oType, iSSBOE);

                if (oLaunchBar != null)
                    oLaunchBar.UpdateSvWindow(sKey);

                if (bPublished && OnWindowSaved != null)
                    OnWindowSaved(sKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);

                if (iStatus == 0 || iStatus == -1)
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                if (oContext as string == PRI_sGetWindows)
                {
                    if (iStatus != -1 || oOMReq.OMgetRpCount() <= 0)
                        return;

                    IList oMsgs = oOMReq.OMgetRp(0).OMgetRpMsgs();
                    for (int i = 0; i < oMsgs.Count; i++)
                    {
                        OMNM oRec = (OMNM)oMsgs[i];
                        if (oRec.OMgetFieldCount(54346) > 0)
                            HandleWindowData(oRec, false);
                    }
                }
                else if (iStatus == 0 || iStatus == -1)
                {
                    bool bDelete = oOMReq.OMgetRequest().IndexOf("delete") >= 0;
                    AppMain.PUB_oMainFrame.UpdateStatus("Window " + (iStatus == 0 ? "not " : "") + (bDelete ? "deleted." : "saved."), null, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
