/*
 * Checks a server for a newer application version, downloads its files and a connection table into
 * a folder named after that version under StringTable.UPDATEPATH, and marks that version to run on
 * the next start. The stages run as a chain: RqGetVersion, then RqGetFiles once HandleVersion
 * accepts a version, then RqGetTbl from HandleDataEnd, ending in HandleTblEnd. Every reply comes
 * back through notify on the single PRI_oRqCB instance and is routed by its context string. All
 * progress lives in static fields, so one check runs at a time, and SetStatus publishes it. Static
 * helpers also manage the marker files, list and delete version folders, and start a chosen
 * version.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace com.welteno.gallero
{
    /// <summary>
    /// Implements RqCb so that PRI_oRqCB can be handed to putREPRequest; notify is the only
    /// instance member, and it works only on static state.
    /// </summary>
    [Serializable]
    public class Updater : RqCb
    {
        /// <summary>
        /// Single callback object passed with every request, so replies for all three request kinds
        /// reach its notify.
        /// </summary>
        private static Updater PRI_oRqCB = new Updater();
        /// <summary>
        /// Sticky failure flags for the file and table stages. Each is set true when its stage
        /// starts and cleared by any failing message, and both are checked again before each later
        /// step, so one bad file or cell stops the whole update.
        /// </summary>
        private static bool PRI_bAllSuccessFile;
        private static bool PRI_bAllSuccessTbl;
        /// <summary>
        /// When set, SetStatus replaces every message text with the cancel text; RqGetVersion
        /// clears it at the start of each check.
        /// </summary>
        private static bool PRI_bCancel;
        /// <summary>
        /// Interactive mode chosen in RqGetVersion: the user is asked before downloading and sees
        /// the final message. It is cleared once the final dialog has been shown, so that dialog is
        /// not shown twice.
        /// </summary>
        private static bool PRI_bConfirm;
        /// <summary>
        /// System and gateway of the previous table message; HandleTbl starts a new row whenever
        /// either of them changes.
        /// </summary>
        private static string PRI_sSystem;
        private static string PRI_sGateway;
        /// <summary>
        /// Set once a row has been marked as the default, so at most one row gets "true" in column
        /// 1.
        /// </summary>
        private static bool PRI_bDefault;
        /// <summary>
        /// Index of the table row being filled; it is -1 before the first message, so the first
        /// change of system or gateway yields row 0.
        /// </summary>
        private static int PRI_iRow;
        /// <summary>
        /// Version name offered by the server. It is also used as the folder name under UPDATEPATH,
        /// which is why HandleVersion checks it with IsFolderName. Null means no version has been
        /// accepted in this run.
        /// </summary>
        private static string PRI_sUpdateVersion;
        /// <summary>
        /// Filled by SetupSystems before the file request is sent.
        /// </summary>
        private static Hashtable PRI_oSystems;
        /// <summary>
        /// Connection table built from GET_TBL messages and written out by CreateTBL; it is kept
        /// between runs and cleared at the start of RqGetTbl.
        /// </summary>
        private static OMTbl PRI_oOMTbl;
        /// <summary>
        /// When set, CanUpdate downloads again even if the version folder is already complete.
        /// </summary>
        private static bool PRI_bForce;
        /// <summary>
        /// Raised by SetStatus with the shown text and the finished flag; RqGetVersion also replays
        /// it when a check is already running.
        /// </summary>
        public static event Action<string, bool> OnStatus;
        public static string UpdateVersion { get { return PRI_sUpdateVersion; } }

        /// <summary>
        /// Name under which this running copy is listed and under which its settings are saved,
        /// e.g. Settings\17.109.0.0.rmc.
        /// </summary>
        private const string CURRENT_VERSION = "17.109.0.0";

        /// <summary>
        /// Field ids read from server messages. The value of MNM_ROW is parsed as a column index in
        /// HandleTbl, while rows come from changes in MNM_DISPLAY_NAME and MNM_KEY.
        /// </summary>
        private const int MNM_VERSION_DATA = 53429;
        private const int MNM_VERSION = 31804;
        private const int MNM_FILE_NAME = 53665;
        private const int MNM_BINARY_DATA = 53666;
        private const int MNM_FOLDER_NAME = 53667;
        private const int MNM_ROW = 53668;
        private const int MNM_VALUE = 53669;
        private const int MNM_DISPLAY_NAME = 49500;
        private const int MNM_KEY = 53430;

        /// <summary>
        /// Command-line switch prefixes. RunThisVersion writes each switch and its value as one
        /// quoted argument, such as "/usr=name".
        /// </summary>
        public const string HELP1 = "/?";
        public const string HELP2 = "/help";
        public const string CA = "/ca=";
        public const string CA_I = "i";
        public const string CA_U = "u";
        public const string UNI = "/u=";
        public const string RUN = "/run=";
        public const string RUN_CD = "chart_dev";
        public const string USR = "/usr=";
        public const string PWD = "/pwd=";
        public const string SYS = "/sys=";
        public const string GWY = "/gwy=";
        public const string DIS = "/dis=";
        public const string USR_MD = "/usr_md=";
        public const string PWD_MD = "/pwd_md=";
        public const string SYS_MD = "/sys_md=";
        public const string GWY_MD = "/gwy_md=";
        public const string DIS_MD = "/dis_md=";
        public const string CLNT = "/clnt=";
        public const string HOST = "/host=";
        public const string SLD = "/sel_load=";
        public const string SYNC = "/sync=";
        public const string PID = "/pid=";
        public const string REM = "/rem=";
        public const string SKP = "/skp=";
        public const string LOG = "/log=";
        public const string RTU = "/rtu=";
        public const string AGG = "/agg=";
        public const string VER = "/ver=";
        /// <summary>
        /// Marker files in UPDATEPATH whose first line is a version name. RUN_THIS_VERSION names
        /// the version chosen to run; RUN_THIS_UPDATE names a freshly downloaded version awaiting
        /// its first start.
        /// </summary>
        public const string RUN_THIS_VERSION = "run_this_version.txt";
        public const string RUN_THIS_UPDATE = "run_this_update.txt";
        /// <summary>
        /// Request contexts passed to putREPRequest and switched on in notify to route each reply
        /// to the right stage.
        /// </summary>
        public const string GET_FILES = "get_files";
        public const string GET_TBL = "get_tbl";
        public const string GET_VERSION = "get_version";
        /// <summary>
        /// Preferred system and gateway. HandleTbl marks the first matching table row as the
        /// default, matching on the system alone when no gateway is set.
        /// </summary>
        public static string PUB_sDefSystem;
        public static string PUB_sDefGateway;
        /// <summary>
        /// Set by CanUpdate when the offered version is already complete on disk; RqGetVersion
        /// resets it.
        /// </summary>
        public static bool PUB_bAlreadyDownloaded;
        public static bool PUB_bNewUpdateAvailable;
        /// <summary>
        /// Text of the last status that SetStatus was asked to persist, such as the restart notice
        /// after a successful update.
        /// </summary>
        public static string PUB_sPersistStatus;
        public static bool PUB_bPersistMsg;
        public static bool PUB_bFinished;
        /// <summary>
        /// True while a check is in progress. RqGetVersion uses it to refuse a second check, and
        /// any finished status clears it.
        /// </summary>
        public static bool PUB_bChecking;
        public static bool PUB_bNewStatus;
        public static string PUB_sStatus;

        public const int UPDATE_DISABLED = 0;
        public const int UPDATE_AUTO = 1;
        public const int UPDATE_SEMI_AUTO = 2;

        /// <summary>
        /// Subscribes the logger before any other handler can subscribe, so every status passed to
        /// OnStatus is also logged.
        /// </summary>
        static Updater()
        {
            Updater.OnStatus += InternalOnStatus;
        }

        private static void InternalOnStatus(string sMessage, bool bFinished)
        {
            // Messages that end a run are logged with a [Complete] tag.
            OmneConnDetails.LogIfEnabled(sMessage + (bFinished ? " [Complete]" : ""));
        }

        /// <summary>
        /// Sends the request for the files of PRI_sUpdateVersion and returns 1 once it is queued,
        /// or 0 on failure. Replies arrive as GET_FILES messages in HandleData, and the end of the
        /// stream arrives in HandleDataEnd.
        /// </summary>
        public static int RqGetFiles()
        {
            try
            {
                if (!SetupSystems())
                    return 0;

                // Removes any earlier folder for this version without a status message. The
                // download then starts from an empty folder, so stale files cannot pass
                // CheckSomeDependencies.
                UndoVersion();

                // Reset so that HandleData accepts messages; any failing file clears it.
                PRI_bAllSuccessFile = true;
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_application_show_tree_koi";
                OmneRequestParams oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 30002;
                oPara.PUB_sValue = "Welteno Trader Pro";
                oReq.PUB_oRequestParams.Add(oPara);
                oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 31804;
                oPara.PUB_sValue = PRI_sUpdateVersion;
                oReq.PUB_oRequestParams.Add(oPara);
                oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 20103;
                oPara.PUB_sValue = 53665.ToString();
                oReq.PUB_oRequestParams.Add(oPara);
                // This context comes back with every reply and makes notify pick HandleData and
                // HandleDataEnd.
                object oContext = GET_FILES;
                AppMain.PUB_oOmneConn.putREPRequest(oReq, PRI_oRqCB, oContext);
                return 1;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// Loads the systems table from the connection into PRI_oSystems. It returns false when the
        /// call does not return 1 or throws, and then RqGetFiles stops before anything is deleted.
        /// </summary>
        private static bool SetupSystems()
        {
            try
            {
                if (AppMain.PUB_oOmneConn.GetSystems(out PRI_oSystems) != 1)
                    return false;

                return true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Requests the connection table for the downloaded version; HandleDataEnd calls it after
        /// the files have passed their checks.
        /// </summary>
        public static int RqGetTbl()
        {
            try
            {
                // Empties the table left from an earlier run and resets the row tracking, so
                // HandleTbl starts again at row 0 with no default chosen.
                if (PRI_oOMTbl != null)
                    PRI_oOMTbl.OMclearTbl();

                PRI_bAllSuccessTbl = true;
                PRI_sSystem = null;
                PRI_sGateway = null;
                PRI_bDefault = false;
                PRI_iRow = -1;
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = "mrv_application_tbl_show_tree_koi";
                OmneRequestParams oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 30002;
                oPara.PUB_sValue = "Welteno Trader Pro";
                oReq.PUB_oRequestParams.Add(oPara);
                oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 31804;
                oPara.PUB_sValue = PRI_sUpdateVersion;
                oReq.PUB_oRequestParams.Add(oPara);
                object oContext = GET_TBL;
                AppMain.PUB_oOmneConn.putREPRequest(oReq, PRI_oRqCB, oContext);
                return 1;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // On failure the downloaded folder is removed, so a version without its table is
                // not left on disk.
                UndoVersion("Update error...");
                return 0;
            }
        }

        /// <summary>
        /// Publishes a status. The cancel flag overrides the text, bPersist also keeps the original
        /// text in PUB_sPersistStatus, and a finished status ends the check.
        /// </summary>
        private static void SetStatus(string sMessage, bool bFinished = false, bool bPersist = false)
        {
            try
            {
                if (PRI_bCancel)
                    PUB_sStatus = "Update canceled...";
                else
                    PUB_sStatus = sMessage;
                PUB_bNewStatus = true;
                PUB_bFinished = bFinished;
                if (bPersist)
                    PUB_sPersistStatus = sMessage;

                if (bFinished)
                {
                    PUB_bChecking = false;

                    // In interactive mode the final message is shown once in a message box.
                    // Persisted messages skip this box because MarkVersionToRun offers a restart
                    // dialog instead.
                    if (PRI_bConfirm && !bPersist)
                    {
                        PRI_bConfirm = false;
                        AppMain.pMessage(sMessage);
                    }
                }

                // Raised last, after the PUB_ fields hold the new state, so handlers read
                // consistent values.
                if (OnStatus != null)
                    OnStatus.Invoke(PUB_sStatus, bFinished);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Starts a check. If one is already running and bForce is false, the current status is
        /// only replayed through OnStatus and no request is sent.
        /// </summary>
        public static void RqGetVersion(bool bForce = false, bool bConfirm = false)
        {
            try
            {
                if (!bForce && PUB_bChecking)
                {
                    if (OnStatus != null)
                        OnStatus.Invoke(PUB_sStatus, PUB_bFinished);
                    return;
                }

                // Resets all run state. PRI_sUpdateVersion must be null here, because
                // HandleVersion accepts a version only while it is null.
                PUB_bChecking = true;
                PRI_bForce = bForce;
                PUB_bAlreadyDownloaded = false;
                PUB_bNewUpdateAvailable = false;
                PUB_bFinished = false;
                PRI_bCancel = false;
                PRI_bAllSuccessFile = true;
                PRI_bAllSuccessTbl = true;
                PRI_sSystem = null;
                PRI_bDefault = false;
                PRI_iRow = -1;
                PRI_sUpdateVersion = null;
                PRI_bConfirm = bConfirm;
                SetStatus("Checking...");

                OmneRequestInfo oReq = new OmneRequestInfo();
                // Asks only for the version data; the reply carries MNM_VERSION_DATA into
                // HandleVersion.
                oReq.PUB_sRequestName = "mrv_application";
                OmneRequestParams oPara = new OmneRequestParams();
                oPara.PUB_iMnmIdKey = 30002;
                oPara.PUB_sValue = "Welteno Trader Pro";
                oReq.PUB_oRequestParams.Add(oPara);
                object oContext = GET_VERSION;
                AppMain.PUB_oOmneConn.putREPRequest(oReq, PRI_oRqCB, oContext);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Receives every reply, and the result of doInitialCheck picks the path. A result of 0 is
        /// handled as a failure, -1 as the end of the stream, and any other value as a data message
        /// for the stage named by oContext.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iDataStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iDataStatus == 0)
                {
                    // Terminal results remove the request from the connection. Data messages leave
                    // it registered because more messages may follow.
                    AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
                    switch(oContext as string)
                    {
                        case GET_VERSION:
                            // Passing true makes HandleVersionEnd finish with "Feature not
                            // supported.".
                            HandleVersionEnd(true);
                            break;

                        case GET_FILES:
                        case GET_TBL:
                            // A failure during either download stage finishes with an error and
                            // deletes the version folder.
                            UndoVersion("Update error...");
                            break;
                    }
                }
                else if (iDataStatus == -1)
                {
                    AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
                    switch(oContext as string)
                    {
                        case GET_VERSION:
                            HandleVersionEnd(false);
                            break;

                        case GET_FILES:
                            HandleDataEnd();
                            break;

                        case GET_TBL:
                            HandleTblEnd();
                            break;
                    }
                }
                else
                {
                    switch (oContext as string)
                    {
                        case GET_VERSION:
                            HandleVersion(oMnm);
                            break;

                        case GET_FILES:
                            HandleData(oMnm);
                            break;

                        case GET_TBL:
                            HandleTbl(oMnm);
                            break;
                    }
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs on the form's thread and re-invokes itself there when called from another thread,
        /// since CanDownloadUpdate may show a dialog. Only the first valid version of a run is
        /// taken.
        /// </summary>
        private static void HandleVersion(OMNM oMnm)
        {
            try
            {
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.Invoke(new Action<OMNM>(HandleVersion), new object[] { oMnm });
                    return;
                }

                if (oMnm.OMgetFieldCount(MNM_VERSION_DATA) > 0)
                {
                    // A version was already accepted in this run, so later version messages are
                    // ignored.
                    if (PRI_sUpdateVersion != null)
                        return;

                    string sVersion = oMnm.OMgetDataString(MNM_VERSION_DATA, 0);
                    // The name becomes a folder under UPDATEPATH, so a name with path separators
                    // or invalid characters, or "." or "..", is logged and dropped.
                    if (!IsFolderName(sVersion))
                    {
                        OmneConnDetails.LogIfEnabled("Updater: invalid version name " + sVersion);
                        return;
                    }

                    PRI_sUpdateVersion = sVersion;

                    // The download starts only if the version is neither the base install nor
                    // already complete, and, in interactive mode, only if the user agrees.
                    if (CanUpdate(PRI_sUpdateVersion) && CanDownloadUpdate())
                        RqGetFiles();
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Checks that the executable, gallero_enc_page_tbl.tbl and omneconfig.lsa arrived in the
        /// version folder; the first missing file is logged and fails the check. omneconfig.tbl is
        /// not checked here because CreateTBL writes it later.
        /// </summary>
        private static bool CheckSomeDependencies()
        {
            try
            {
                string s = StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion + "\\";
                if (!File.Exists(s + "Welteno Trader Pro.exe"))
                {
                    OmneConnDetails.LogIfEnabled("Not found: " + s + "Welteno Trader Pro.exe");
                    return false;
                }

                if (!File.Exists(s + "gallero_enc_page_tbl.tbl"))
                {
                    OmneConnDetails.LogIfEnabled("Not found: " + s + "gallero_enc_page_tbl.tbl");
                    return false;
                }

                if (!File.Exists(s + "omneconfig.lsa"))
                {
                    OmneConnDetails.LogIfEnabled("Not found: " + s + "omneconfig.lsa");
                    return false;
                }

                return true;
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Runs when the file stream ends. A failed file or a missing required file deletes the
        /// folder and sets a final error status; otherwise the table stage starts.
        /// </summary>
        private static void HandleDataEnd()
        {
            try
            {
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.Invoke(new Action(HandleDataEnd));
                    return;
                }

                if (!PRI_bAllSuccessFile)
                    UndoVersion("File error...");
                else if (!CheckSomeDependencies())
                    UndoVersion("File check failed...");
                else
                {
                    SetStatus("Getting connect points...");
                    RqGetTbl();
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs when the version request ends. With no error and no accepted version, the run
        /// finishes as "No update found."; when a version was accepted, the later stages report the
        /// outcome.
        /// </summary>
        private static void HandleVersionEnd(bool bError)
        {
            try
            {
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.Invoke(new Action<bool>(HandleVersionEnd), new object[] { bError });
                    return;
                }

                if (!bError)
                {
                    if (PRI_sUpdateVersion == null)
                        SetStatus("No update found.", true);
                }
                else
                {
                    SetStatus("Feature not supported.", true);
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Deletes the folder of PRI_sUpdateVersion with all its contents. When given a message, it
        /// first finishes the run with that status. A missing folder is not an error.
        /// </summary>
        private static void UndoVersion(string sMessage = null)
        {
            try
            {
                if(sMessage != null)
                    SetStatus(sMessage, true);

                string s = StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion;
                if (!Directory.Exists(s))
                    return;

                Directory.Delete(s, true);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Final step after the table stage. When both stages succeeded, it writes
        /// run_this_update.txt, saves the current settings and reports a restart notice.
        /// </summary>
        private static void MarkVersionToRun()
        {
            try
            {
                if(!PRI_bAllSuccessFile)
                    UndoVersion("File error...");
                else if (!PRI_bAllSuccessTbl)
                    UndoVersion("Connect point error...");
                else
                {
                    // When the running build is newer than the downloaded executable, the version
                    // stays on disk and can be chosen at login, but no marker is written.
                    if (!CanApplyUpdate())
                    {
                        SetStatus("You are already running the latest version. \nTo run this downloaded version, select " +
                            PRI_sUpdateVersion + " from the login screen.", true);
                    }
                    else if (CreateRunThisUpdateFile(PRI_sUpdateVersion))
                    {
                        // Settings are saved only after the marker has been written, so a failed
                        // marker writes no settings file in this run.
                        SaveCurrentSettings();

                        SetStatus("Version updated to " + PRI_sUpdateVersion + ". Restart to run...", true, true);
                        CommonImpls.SendLogMessage("Version updated to " + PRI_sUpdateVersion, true);
                        // In interactive mode, offers to restart into the new version now; the
                        // flag is cleared so the offer is made only once.
                        if (PRI_bConfirm)
                        {
                            PRI_bConfirm = false;
                            MainFrame.TryRestart("Version updated to " + PRI_sUpdateVersion +
                                ".\nDo you want to restart now?", PRI_sUpdateVersion);
                        }
                    }
                    else
                        SetStatus("Update error...", true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Writes the current settings to UPDATEPATH\Settings\&lt;CURRENT_VERSION&gt;.rmc, creating
        /// the Settings folder and opening its permissions when it is new. Errors are only logged.
        /// </summary>
        private static void SaveCurrentSettings()
        {
            try
            {
                string path = StringTable.UPDATEPATH + "\\" + "Settings";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    MarkAsFullAccess(path, true);
                }

                path += "\\" + CURRENT_VERSION + ".rmc";

                AppMain.PUB_oMainFrame.SaveSettingsToFile(path);

                MarkAsFullAccess(path, false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the path of the settings file written by SaveCurrentSettings, or null when the
        /// file is absent or the check throws.
        /// </summary>
        private static string GetSavedSettingsFile()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + "Settings" + "\\" + CURRENT_VERSION + ".rmc";
                if (File.Exists(strFile))
                    return strFile;
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Writes sVersion as the whole content of run_this_update.txt, replacing any earlier
        /// content. If permissions cannot be set, the marker is deleted and false is returned,
        /// which MarkVersionToRun reports as "Update error...".
        /// </summary>
        public static bool CreateRunThisUpdateFile(string sVersion)
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_UPDATE;
                StreamWriter sw = new StreamWriter(strFile, false);
                sw.Write(sVersion);
                sw.Close();

                if (!MarkAsFullAccess(strFile, false))
                {
                    EmptyUpdateToRun();
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Writes sVersion to run_this_version.txt; does nothing when UPDATEPATH does not exist.
        /// </summary>
        public static void CreateRunThisVersionFile(string sVersion)
        {
            try
            {
                if (!Directory.Exists(StringTable.UPDATEPATH))
                    return;

                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_VERSION;
                StreamWriter sw;
                bool bAlreadyThere = File.Exists(strFile);
                sw = new StreamWriter(strFile, false);
                sw.Write(sVersion);
                sw.Close();

                // When setting permissions fails, a marker created by this call is removed, while
                // a file that existed before keeps the new content.
                if (!MarkAsFullAccess(strFile, false) && !bAlreadyThere)
                    EmptyVersionToRun();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Resolves the executable to start for the version named in run_this_version.txt, or
        /// returns null. It never returns the path of the running executable.
        /// </summary>
        public static string GetVersionToRun()
        {
            try
            {
                // Nothing is resolved unless CURRENT_VERSION has its own update folder or is the
                // installed version recorded in the registry.
                if (!Directory.Exists(StringTable.UPDATEPATH + "\\" + CURRENT_VERSION) && !IsItTheBaseInstall(CURRENT_VERSION))
                    return null;

                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_VERSION;
                if (!File.Exists(strFile))
                    return null;

                StreamReader sr = new StreamReader(strFile, false);
                string sLine = sr.ReadLine();
                sr.Close();

                string strApp; // for base install
                if (!string.IsNullOrEmpty(sLine))
                {
                    // A version without an update folder may be the base install; its executable
                    // is used when it exists together with omneconfig.tbl and differs from the
                    // running one.
                    if (!Directory.Exists(StringTable.UPDATEPATH + "\\" + sLine) && IsItTheBaseInstall(sLine, out strApp) &&
                        strApp != Application.ExecutablePath)
                    {
                        return strApp;
                    }

                    // Otherwise the version folder must hold both the executable and
                    // omneconfig.tbl, the pair that marks a complete download.
                    strFile = StringTable.UPDATEPATH + "\\" + sLine + "\\Welteno Trader Pro.exe";
                    string strConfig = StringTable.UPDATEPATH + "\\" + sLine + "\\omneconfig.tbl";
                    if (File.Exists(strFile) && File.Exists(strConfig) && strFile != Application.ExecutablePath)
                        return strFile;
                }
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// True when the registry's installed version equals sVersionToRun and its folder holds the
        /// executable and omneconfig.tbl. sApp is set as soon as the version matches, so it can be
        /// non-null even when false is returned.
        /// </summary>
        public static bool IsItTheBaseInstall(string sVersionToRun, out string sApp)
        {
            sApp = null;
            try
            {
                string v, sDir;
                if (RegistryAccess.GetInstalledVersion(out v, out sDir) && v == sVersionToRun)
                {
                    // Trailing backslashes are trimmed so that the joined paths contain a single
                    // separator.
                    sDir = sDir.TrimEnd(new char[] {'\\'});
                    sApp = sDir + "\\" + "Welteno Trader Pro.exe";
                    string strConfig = sDir + "\\" + "omneconfig.tbl";
                    if (File.Exists(sApp) && File.Exists(strConfig))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the raw first line of run_this_version.txt without checking that the version
        /// exists; returns null when the file is absent or unreadable.
        /// </summary>
        public static string GetVersionToRunFromFile()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_VERSION;
                if (!File.Exists(strFile))
                    return null;

                StreamReader sr = new StreamReader(strFile, false);
                string sLine = sr.ReadLine();
                sr.Close();
                return sLine;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the first line of run_this_update.txt, or null when the file is absent or
        /// unreadable.
        /// </summary>
        public static string GetUpdateToRunFromFile()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_UPDATE;
                if (!File.Exists(strFile))
                    return null;

                StreamReader sr = new StreamReader(strFile, false);
                string sLine = sr.ReadLine();
                sr.Close();
                return sLine;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Deletes the folder of the downloaded version through DeleteVersion, whose checks refuse
        /// the running version and the version named in run_this_version.txt.
        /// </summary>
        public static void CancelUpdate()
        {
            try
            {
                DeleteVersion(PRI_sUpdateVersion, StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion, GetUpdateToRun());

                string strApp = StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion + "\\Welteno Trader Pro.exe";
                // If the run marker still resolves to the update's executable and this process is
                // the copy in the CURRENT_VERSION update folder, the marker is pointed back at
                // CURRENT_VERSION.
                if (GetVersionToRun() == strApp)
                {
                    strApp = StringTable.UPDATEPATH + "\\" + CURRENT_VERSION + "\\Welteno Trader Pro.exe";
                    if(strApp == Application.ExecutablePath)
                        CreateRunThisVersionFile(CURRENT_VERSION);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reads the pending update's version from run_this_update.txt; returns null when the file
        /// is absent or unreadable.
        /// </summary>
        public static string GetUpdateToRun()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_UPDATE;
                if (!File.Exists(strFile))
                    return null;

                StreamReader sr = new StreamReader(strFile, false);
                string sLine = sr.ReadLine();
                sr.Close();
                return sLine;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Removes the pending-update marker if it is present; errors are logged.
        /// </summary>
        public static void EmptyUpdateToRun()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_UPDATE;
                if (File.Exists(strFile))
                    File.Delete(strFile);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes the run-version marker if it is present; errors are logged.
        /// </summary>
        public static void EmptyVersionToRun()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_VERSION;
                if(File.Exists(strFile))
                    File.Delete(strFile);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private static bool CanApplyUpdate()
        {
            try
            {
                string strFile = StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion + "\\Welteno Trader Pro.exe";
                if (File.Exists(strFile))
                {
                    Version v = Assembly.GetEntryAssembly().GetName().Version;
                    FileVersionInfo fv = FileVersionInfo.GetVersionInfo(strFile);
                    string s = fv.FileVersion;
                    if (s != null && v > new Version(s))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Outside interactive mode the download always proceeds. In interactive mode the user
        /// confirms with OK, while Cancel clears the interactive flag and finishes the run as
        /// canceled. An exception blocks the download.
        /// </summary>
        private static bool CanDownloadUpdate()
        {
            try
            {
                if(PRI_bConfirm)
                {
                    DialogResult result = AppMain.pMessage("Version " + PRI_sUpdateVersion +
                        " is available.\nDo you want to download and install this version?",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.OK)
                        return true;

                    PRI_bConfirm = false;
                    SetStatus("Update canceled.", true);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// True when the registry reports sUpdateVersion as the installed version; unlike the other
        /// overload, it checks no files.
        /// </summary>
        private static bool IsItTheBaseInstall(string sUpdateVersion)
        {
            try
            {
                string v, s;
                if (RegistryAccess.GetInstalledVersion(out v, out s) && v == sUpdateVersion)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Decides whether to download sVersion and sets the status to match the decision.
        /// </summary>
        private static bool CanUpdate(string sVersion)
        {
            try
            {
                // When the offered version is the installed one, there is nothing new to fetch.
                if (IsItTheBaseInstall(sVersion))
                {
                    SetStatus("No update found.", true);
                    return false;
                }

                string updatePath = StringTable.UPDATEPATH + "\\" + sVersion;
                if (Directory.Exists(updatePath))
                {
                    // A folder missing the executable or omneconfig.tbl is an incomplete download
                    // and is fetched again; PRI_bForce fetches even a complete one.
                    if (!File.Exists(updatePath + "\\" + "Welteno Trader Pro.exe") ||
                        !File.Exists(updatePath + "\\" + "omneconfig.tbl") || PRI_bForce)
                    {
                        SetStatus("Version " + PRI_sUpdateVersion + "...");
                        return true;
                    }
                    else
                    {
                        // A complete folder other than the one this process started from counts as
                        // already downloaded. If it is that folder, the running copy is already
                        // this version and the result is "No update found.".
                        if(updatePath != Application.StartupPath)
                            PUB_bAlreadyDownloaded = true;
                        if (PUB_bAlreadyDownloaded)
                            SetStatus("Update already downloaded. \nSelect version " + PRI_sUpdateVersion + " during login to run.", true);
                        else
                            SetStatus("No update found.", true);
                        return false;
                    }
                }
                else
                {
                    // No folder exists yet, so this is a first download.
                    SetStatus("Version " + PRI_sUpdateVersion + "...");
                    return true;
                }                
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                SetStatus("No update found.", true);
                return false;
            }
        }

        /// <summary>
        /// Handles one GET_FILES message. Once a file has failed, later messages are skipped, and
        /// messages without binary data or for a version other than PRI_sUpdateVersion are ignored.
        /// </summary>
        private static void HandleData(OMNM oMnm)
        {
            try
            {
                if (!PRI_bAllSuccessFile)
                    return;

                if (oMnm.OMgetFieldCount(MNM_BINARY_DATA) == 0)
                    return;

                //different version
                if (oMnm.OMgetDataString(MNM_VERSION, 0) != PRI_sUpdateVersion)
                    return;

                string path = StringTable.UPDATEPATH;
                path += "\\" + PRI_sUpdateVersion;
                //create directory...
                if (!Directory.Exists(path))
                {
                    // The version folder is created on the first message and given full access; if
                    // setting access fails, the file stage fails.
                    Directory.CreateDirectory(path);
                    if (!MarkAsFullAccess(path, true))
                    {
                        PRI_bAllSuccessFile = false;
                        return;
                    }
                }

                // File names, binary data and optional folder names share an index. ProcessFile
                // writes each entry, and any failure clears the success flag.
                for (int i = 0, l = oMnm.OMgetFieldCount(MNM_FILE_NAME); i < l; ++i)
                {
                    if (!ProcessFile(oMnm, ref path, i))
                        PRI_bAllSuccessFile = false;
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                PRI_bAllSuccessFile = false;
            }
        }

        /// <summary>
        /// Handles one GET_TBL message on the form's thread and stores one cell in PRI_oOMTbl. It
        /// skips messages that lack any of the four fields, have an empty value or column, or have
        /// a non-numeric column.
        /// </summary>
        private static void HandleTbl(OMNM oMnm)
        {
            try
            {
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.Invoke(new Action<OMNM>(HandleTbl), new object[] { oMnm });
                    return;
                }

                if (!PRI_bAllSuccessFile)
                    return;

                if (!PRI_bAllSuccessTbl)
                    return;

                if (oMnm.OMgetFieldCount(MNM_DISPLAY_NAME) == 0 || 
                    oMnm.OMgetFieldCount(MNM_KEY) == 0 ||
                    oMnm.OMgetFieldCount(MNM_VALUE) == 0 ||
                    oMnm.OMgetFieldCount(MNM_ROW) == 0)
                {
                    return;
                }

                string sSystem = oMnm.OMgetDataString(MNM_DISPLAY_NAME, 0);
                string sGateway = oMnm.OMgetDataString(MNM_KEY, 0);
                string sValue = oMnm.OMgetDataString(MNM_VALUE, 0);
                string sCol = oMnm.OMgetDataString(MNM_ROW, 0);

                if (string.IsNullOrEmpty(sCol))
                    return;

                if (string.IsNullOrEmpty(sValue))
                    return;

                int iCol;
                if (!Int32.TryParse(sCol, out iCol))
                    return;

                if (PRI_oOMTbl == null)
                    PRI_oOMTbl = new OMTbl();

                // Rows follow changes in system and gateway rather than a lookup. Messages
                // (A,g1,col 0), (A,g1,col 1) and (B,g2,col 0) fill rows 0, 0 and 1, and a pair
                // seen again after another pair opens a new row.
                if(PRI_sSystem != sSystem || PRI_sGateway != sGateway)
                {
                    PRI_sSystem = sSystem;
                    PRI_sGateway = sGateway;
                    PRI_iRow += 1;
                }

                // Column 1 holds the default flag. When a default system is set, the server's
                // value is replaced: the first row matching the default (system and gateway, or
                // the system alone when no gateway is set) gets "true" and every other row gets
                // "false". All other columns, and column 1 when no default system is set, keep the
                // server's value.
                if(iCol == 1 && PUB_sDefSystem != null)
                {
                    if (PUB_sDefGateway != null)
                    {
                        if(PUB_sDefSystem == sSystem && PUB_sDefGateway == sGateway && !PRI_bDefault)
                        {
                            PRI_oOMTbl.OMupdateItem(PRI_iRow, iCol, "true");
                            PRI_bDefault = true;
                        }
                        else
                        {
                            PRI_oOMTbl.OMupdateItem(PRI_iRow, iCol, "false");
                        }
                    }
                    else
                    {
                        if (PUB_sDefSystem == sSystem && !PRI_bDefault)
                        {
                            PRI_oOMTbl.OMupdateItem(PRI_iRow, iCol, "true");
                            PRI_bDefault = true;
                        }
                        else
                        {
                            PRI_oOMTbl.OMupdateItem(PRI_iRow, iCol, "false");
                        }
                    }
                }
                else
                    PRI_oOMTbl.OMupdateItem(PRI_iRow, iCol, sValue);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Any failure here fails the whole table stage.
                PRI_bAllSuccessTbl = false;
            }
        }

        /// <summary>
        /// Runs when the table stream ends. It writes the table first, so that MarkVersionToRun
        /// sees any flag CreateTBL cleared.
        /// </summary>
        private static void HandleTblEnd()
        {
            try
            {
                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.Invoke(new Action(HandleTblEnd));
                    return;
                }

                CreateTBL();
                MarkVersionToRun();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Writes PRI_oOMTbl as omneconfig.tbl in the version folder, the file that later marks the
        /// download as complete. An empty or absent table, or a failure to set permissions, fails
        /// the table stage.
        /// </summary>
        private static void CreateTBL()
        {
            try
            {
                if (!PRI_bAllSuccessFile)
                    return;

                if (!PRI_bAllSuccessTbl)
                    return;

                if (PRI_oOMTbl == null || PRI_oOMTbl.OMgetNumRows() == 0)
                {
                    PRI_bAllSuccessTbl = false;
                    return;
                }

                string sFile = StringTable.UPDATEPATH + "\\" + PRI_sUpdateVersion + "\\omneconfig.tbl";
                PRI_oOMTbl.OMwriteTbl(sFile);

                if(!MarkAsFullAccess(sFile, false))
                    PRI_bAllSuccessTbl = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                PRI_bAllSuccessTbl = false;
            }
        }

        /// <summary>
        /// Adds an Allow rule granting full control to the Everyone well-known SID on a file or
        /// folder. It returns false when the path does not exist or the ACL change throws; for a
        /// folder, a failure to clear its read-only attribute is only logged.
        /// </summary>
        public static bool MarkAsFullAccess(string sPath, bool bIsDirectory)
        {
            try
            {
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                if (bIsDirectory)
                {
                    DirectoryInfo dirInfo;
                    try
                    {
                        if (!Directory.Exists(sPath))
                        {
                            OmneConnDetails.LogIfEnabled("Updater: " + sPath + " does not exist!");
                            return false;
                        }

                        dirInfo = new DirectoryInfo(sPath);
                        if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            dirInfo.Attributes = dirInfo.Attributes & ~FileAttributes.ReadOnly;
                        }
                    }
                    catch (Exception e)
                    {
                        OmneConnDetails.LogIfEnabled("Updater: " + sPath + " failed to unset read only" + '\n' + e.Message);
                    }
                    DirectorySecurity dSecurity = Directory.GetAccessControl(sPath);
                    dSecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow));
                    Directory.SetAccessControl(sPath, dSecurity);
                }
                else
                {
                    if (!File.Exists(sPath))
                    {
                        OmneConnDetails.LogIfEnabled("Updater: " + sPath + " does not exist!");
                        return false;
                    }
                    FileSecurity fSecurity = File.GetAccessControl(sPath);
                    fSecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(sPath, fSecurity);
                }
                return true;
            }
            catch(Exception e)
            {
                OmneConnDetails.LogIfEnabled("Updater: " + sPath + " failed to set permissions.");
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }

        /// <summary>
        /// Writes entry Index of a file message. It returns true on success or a deliberate skip,
        /// and false for a rejected path or a write failure. sPath is not changed.
        /// </summary>
        private static bool ProcessFile(OMNM oMnm, ref string sPath, int Index)
        {
            string sFName = null;

            try
            {
                sFName = oMnm.OMgetDataString(MNM_FILE_NAME, Index);
                byte[] oData = oMnm.OMgetDataItem(MNM_BINARY_DATA, Index).OMgetData();

                // omneconfig.tbl is not taken from the file stream, because CreateTBL builds it in
                // the table stage.
                if (sFName == "omneconfig.tbl")
                    return true; //skip...

                // Empty data is logged and skipped without failing the stage.
                if (oData == null || oData.Length == 0)
                {
                    OmneConnDetails.LogIfEnabled("Updater: " + sFName + " data is empty.");
                    return true;
                }

                string s;
                // Folder names are optional for each index; when there are fewer folder entries
                // than files, the remaining files go straight into the version folder.
                if (oMnm.OMgetFieldCount(MNM_FOLDER_NAME) > Index)
                    s = sPath + "\\" + oMnm.OMgetDataString(MNM_FOLDER_NAME, Index);
                else
                    s = sPath; //under base folder

                // Both the target folder and the file must resolve inside the version folder, so
                // names such as ..\x are refused and fail the stage. The folder test is skipped
                // when s equals sPath, because the base folder does not count as being under
                // itself.
                if ((s != sPath && !IsUnderFolder(sPath, s)) || !IsUnderFolder(sPath, s + "\\" + sFName))
                {
                    OmneConnDetails.LogIfEnabled("Updater: " + sFName + " is outside the update folder.");
                    return false;
                }

                if (!Directory.Exists(s))
                {
                    Directory.CreateDirectory(s);
                    if (!MarkAsFullAccess(s, true))
                        return false;
                }

                sFName = s + "\\" + sFName;
                // FileMode.Create replaces any existing file of the same name.
                FileStream fs = new FileStream(sFName, FileMode.Create);
                fs.Write(oData, 0, oData.Length);
                fs.Close();

                if (!MarkAsFullAccess(sFName, false))
                    return false;

                // A weltenoconfig.tbl file is passed on to SystemUpdater once it has been written
                // and its permissions set.
                if(sFName.EndsWith("weltenoconfig.tbl"))
                {
                    SystemUpdater.ProcessWeltenoConfigFile(sFName);
                }
                return true;
            }
            catch(Exception e)
            {
                if(sFName != null)
                    OmneConnDetails.LogIfEnabled("Updater: " + sFName + " create error.");
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// A valid folder name is non-empty, is not "." or "..", and contains none of the
        /// characters that Path.GetInvalidFileNameChars returns, which include the path separators.
        /// </summary>
        private static bool IsFolderName(string sName)
        {
            return !string.IsNullOrEmpty(sName) && sName != "." && sName != ".." &&
                sName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private static bool IsUnderFolder(string sFolder, string sPath)
        {
            string sBase = Path.GetFullPath(sFolder).TrimEnd('\\') + "\\";
            return Path.GetFullPath(sPath).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        public static int CompareNumeric(string s, string other)
        {
            try
            {
                // Null or empty input on either side, or any exception, returns 0.
                if (s != null && other != null)
                {
                    s = s.Replace(" ", string.Empty);
                    if (s.Length > 0)
                    {
                        other = other.Replace(" ", string.Empty);
                        if (other.Length > 0)
                        {
                            int xIndex = 0, yIndex = 0;
                            while (xIndex < s.Length)
                            {
                                // other ran out while s still has characters, so s is greater.
                                if (yIndex >= other.Length)
                                    return 1;
                                if (char.IsDigit(s[xIndex]))
                                {
                                    // At the same position, a digit sorts before a non-digit.
                                    if (!char.IsDigit(other[yIndex]))
                                        return -1;

                                    StringBuilder xBuilder = new StringBuilder();
                                    StringBuilder yBuilder = new StringBuilder();
                                    while (xIndex < s.Length && char.IsDigit(s[xIndex]))
                                        xBuilder.Append(s[xIndex++]);
                                    while (yIndex < other.Length && char.IsDigit(other[yIndex]))
                                        yBuilder.Append(other[yIndex++]);
                                    // Digit runs too long for Int64 compare as Int64.MaxValue, so
                                    // two such runs compare equal.
                                    long xNumber = 0, yNumber = 0;
                                    try { xNumber = Convert.ToInt64(xBuilder.ToString()); } catch (OverflowException) { xNumber = Int64.MaxValue; }
                                    try { yNumber = Convert.ToInt64(yBuilder.ToString()); } catch (OverflowException) { yNumber = Int64.MaxValue; }
                                    if (xNumber < yNumber)
                                        return -1;
                                    if (xNumber > yNumber)
                                        return 1;
                                }
                                else
                                {
                                    if (char.IsDigit(other[yIndex]))
                                        return 1;

                                    int val = string.Compare(s[xIndex].ToString(), other[yIndex].ToString(), StringComparison.InvariantCultureIgnoreCase);
                                    if (val > 0)
                                        return 1;
                                    if (val < 0)
                                        return -1;
                                    xIndex++;
                                    yIndex++;
                                }
                            }
                            // s ran out first while other still has characters, so s is smaller.
                            if (yIndex < other.Length)
                                return -1;
                        }
                    }
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists runnable versions as parallel name and path lists, and sets iRunUpdate to the
        /// index of the pending update or -1. It returns false when UPDATEPATH is missing or on
        /// error, although the lists may still hold entries.
        /// </summary>
        public static bool GetAvailableVersions(out List<string> oName, out List<string> oPath, out string sUpdateVersion, out int iRunUpdate, bool bOnlyUpdates = false)
        {
            oName = new List<string>();
            oPath = new List<string>();
            iRunUpdate = -1;
            sUpdateVersion = null;
            try
            {
                bool bBaseInstalled = false;
                bool bBaseRunning = false;
                DirectoryInfo dirInfo;
                string sBaseVersion = null;
                string sBasePath = null;

                dirInfo = new DirectoryInfo(Application.StartupPath);
                // Unless only updates are wanted, the installed version from the registry is
                // remembered if its folder exists; running from that folder means the current copy
                // is already covered.
                if (!bOnlyUpdates)
                {
                    string v, s;
                    if (RegistryAccess.GetInstalledVersion(out v, out s))
                    {
                        if (Directory.Exists(s))
                        {
                            s = s.TrimEnd(new char[] { '\\' });
                            sBaseVersion = v;
                            sBasePath = s;
                            bBaseInstalled = true;
                            if (s == Application.StartupPath)
                            {
                                bBaseRunning = true;
                            }
                        }
                    }
                }

                // With no update folder, only the current copy (when it is not the base install)
                // and the base install are listed.
                if (!Directory.Exists(StringTable.UPDATEPATH))
                {
                    if (!bOnlyUpdates && !bBaseRunning)
                    {
                        oName.Add(CURRENT_VERSION);
                        oPath.Add(Application.StartupPath);
                    }
                    if (bBaseInstalled && sBaseVersion != null && sBasePath != null)
                    {
                        oName.Add(sBaseVersion);
                        oPath.Add(sBasePath);
                    }
                    return false;
                }

                DirectoryInfo dInfo = new DirectoryInfo(StringTable.UPDATEPATH);
                DirectoryInfo[] dirs = dInfo.GetDirectories();

                try
                {
                    // The comparer's arguments are swapped to reverse the order, so the highest
                    // version names come first; if the sort fails, the folders keep their original
                    // order.
                    Array.Sort(dirs, (d1, d2) => User32Local.StrCmpLogicalW(d2.Name, d1.Name));
                }
                catch
                {
                }

                sUpdateVersion = Updater.GetUpdateToRun();
                for (int i = 0; i < dirs.Length; ++i)
                {
                    // Only folders holding both the executable and omneconfig.tbl count as
                    // versions.
                    if (File.Exists(dirs[i].FullName + "\\Welteno Trader Pro.exe") && File.Exists(dirs[i].FullName + "\\omneconfig.tbl"))
                    {
                        oName.Add(dirs[i].Name);
                        oPath.Add(dirs[i].FullName);

                        // Running from a listed folder means the current copy is already in the
                        // list.
                        if (dirs[i].FullName == Application.StartupPath)
                        {
                            bBaseRunning = true;
                        }

                        if (sUpdateVersion != null && sUpdateVersion == dirs[i].Name)
                           iRunUpdate = oName.Count - 1;
                    }
                }

                if (!bOnlyUpdates)
                {
                    // Otherwise the current copy is inserted at index 0 and the pending-update
                    // index shifts by one. The base install is appended last.
                    if (!bBaseRunning) //always on the top
                    {
                        oName.Insert(0, CURRENT_VERSION);
                        oPath.Insert(0, Application.StartupPath);
                        if (iRunUpdate != -1)
                            iRunUpdate += 1;
                    }
                    if (bBaseInstalled && sBaseVersion != null && sBasePath != null)
                    {
                        oName.Add(sBaseVersion);
                        oPath.Add(sBasePath);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Escapes a value for a double-quoted command-line argument. Backslashes before a quote
        /// are doubled and one more escapes the quote, trailing backslashes are doubled because the
        /// caller appends the closing quote, and other backslashes stay as they are. a"b becomes
        /// a\"b, and C:\dir\ becomes C:\dir\\.
        /// </summary>
        private static string EscapeArg(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
                return sValue;

            StringBuilder sb = new StringBuilder();
            int iSlashes = 0;
            foreach (char ch in sValue)
            {
                if (ch == '\\')
                {
                    iSlashes++;
                    continue;
                }
                if (ch == '"')
                    sb.Append('\\', iSlashes * 2 + 1);
                else
                    sb.Append('\\', iSlashes);
                sb.Append(ch);
                iSlashes = 0;
            }
            sb.Append('\\', iSlashes * 2);
            return sb.ToString();
        }

        /// <summary>
        /// Starts the executable in sPath with the given login and mode options. Each switch and
        /// its value go into one quoted argument, e.g. "/usr=name" "/rem=true"; null strings, false
        /// flags and an empty sPId add nothing. Returns false when the process cannot be started.
        /// </summary>
        public static bool RunThisVersion(string sPath
                                        , string sUser
                                        , string sPwd
                                        , string sSystem
                                        , string sGateway
                                        , bool bAgg
                                        , bool bRemember
                                        , bool bSkipSettings
                                        , string sLogFile
                                        , bool bRunThisUpdate
                                        , string sVersion
                                        , bool bDisabled = false
                                        , string sUserMd = null
                                        , string sPwdMd = null
                                        , string sSystemMd = null
                                        , string sGatewayMd = null
                                        , bool bDisabledMd = false
                                        , bool IsHost = false
                                        , bool IsClient = false
                                        , bool bSelLoad = false
                                        , bool bAsAdmin = false
                                        , bool bSync = false
                                        , string sPId = null)
        {
            try
            {
                ProcessStartInfo pSI = new ProcessStartInfo(sPath + "\\" + "Welteno Trader Pro.exe");
                StringBuilder builder = new StringBuilder();

                if (sUser != null)
                {
                    builder.Append('\"');
                    builder.Append(USR);
                    builder.Append(EscapeArg(sUser));
                    builder.Append('"');
                }

                if (sPwd != null)
                {
                    builder.Append(" \"");
                    builder.Append(PWD);
                    builder.Append(EscapeArg(sPwd));
                    builder.Append('"');
                }

                if (sSystem != null)
                {
                    builder.Append(" \"");
                    builder.Append(SYS);
                    builder.Append(EscapeArg(sSystem));
                    builder.Append('"');
                }

                if (sGateway != null)
                {
                    builder.Append(" \"");
                    builder.Append(GWY);
                    builder.Append(EscapeArg(sGateway));
                    builder.Append('"');
                }

                if (bAgg)
                {
                    builder.Append(" \"");
                    builder.Append(AGG);
                    builder.Append("true\"");
                }

                if (bRemember)
                {
                    builder.Append(" \"");
                    builder.Append(REM);
                    builder.Append("true\"");
                }

                if (bSkipSettings)
                {
                    builder.Append(" \"");
                    builder.Append(SKP);
                    builder.Append("true\"");
                }

                if (sLogFile != null)
                {
                    builder.Append(" \"");
                    builder.Append(LOG);
                    builder.Append(EscapeArg(sLogFile));
                    builder.Append('"');
                }

                if (bRunThisUpdate)
                {
                    builder.Append(" \"");
                    builder.Append(RTU);
                    builder.Append("true\"");
                }

                if (sVersion != null)
                {
                    builder.Append(" \"");
                    builder.Append(VER);
                    builder.Append(EscapeArg(sVersion));
                    builder.Append('"');
                }

                if (bDisabled)
                {
                    builder.Append(" \"");
                    builder.Append(DIS);
                    builder.Append("true\"");
                }
                if (sUserMd != null)
                {
                    builder.Append(" \"");
                    builder.Append(USR_MD);
                    builder.Append(EscapeArg(sUserMd));
                    builder.Append('"');
                }

                if (sPwdMd != null)
                {
                    builder.Append(" \"");
                    builder.Append(PWD_MD);
                    builder.Append(EscapeArg(sPwdMd));
                    builder.Append('"');
                }

                if (sSystemMd != null)
                {
                    builder.Append(" \"");
                    builder.Append(SYS_MD);
                    builder.Append(EscapeArg(sSystemMd));
                    builder.Append('"');
                }

                if (sGatewayMd != null)
                {
                    builder.Append(" \"");
                    builder.Append(GWY_MD);
                    builder.Append(EscapeArg(sGatewayMd));
                    builder.Append('"');
                }

                if (bDisabledMd)
                {
                    builder.Append(" \"");
                    builder.Append(DIS_MD);
                    builder.Append("true\"");
                }

                if (IsHost)
                {
                    builder.Append(" \"");
                    builder.Append(HOST);
                    builder.Append("true\"");
                }

                if (IsClient)
                {
                    builder.Append(" \"");
                    builder.Append(CLNT);
                    builder.Append("true\"");
                }

                if (bSelLoad)
                {
                    builder.Append(" \"");
                    builder.Append(SLD);
                    builder.Append("true\"");
                }

                if (bSync)
                {
                    builder.Append(" \"");
                    builder.Append(SYNC);
                    builder.Append("true\"");
                }

                if (!string.IsNullOrEmpty(sPId))
                {
                    builder.Append(" \"");
                    builder.Append(PID);
                    builder.Append(EscapeArg(sPId));
                    builder.Append('"');
                }

                pSI.Arguments = builder.ToString();
                // With bAsAdmin, the shell starts the process with the runas verb, which asks
                // Windows for elevation; otherwise the process is created directly.
                if (bAsAdmin)
                {
                    pSI.UseShellExecute = true;
                    pSI.Verb = "runas";
                }
                else
                {
                    pSI.UseShellExecute = false;
                }
                Process.Start(pSI);
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }

        /// <summary>
        /// Runs the same checks, discarding the error text and skipping the run-marker check.
        /// </summary>
        public static bool CanBeDeleted(string sVersion, string sPath)
        {
            try
            {
                string sError;
                return CanBeDeleted(sVersion, sPath, out sError);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Allows deleting only an existing folder directly under UPDATEPATH that is neither the
        /// running copy nor the version named in sRunThisVersion. sError holds the reason, or is
        /// empty when deletion is allowed.
        /// </summary>
        public static bool CanBeDeleted(string sVersion, string sPath, out string sError, string sRunThisVersion = null)
        {
            try
            {
                if (string.IsNullOrEmpty(sPath))
                {
                    sError = "Invalid Path.";
                    return false;
                }

                if (!Directory.Exists(sPath))
                {
                    sError = "Path not found.";
                    return false;
                }

                if (Application.StartupPath == sPath)
                {
                    sError = "Cannot delete the running version.";
                    return false;
                }

                if(sRunThisVersion != null && sRunThisVersion == sVersion)
                {
                    sError = "Cannot delete the version.\nThis version is set to run next time.";
                    return false;
                }

                sPath = sPath.TrimEnd(new char[] { '\\' });
                if (Directory.GetParent(sPath).FullName == StringTable.UPDATEPATH)
                {
                    sError = string.Empty;
                    return true;
                }

                sError = "Cannot delete this version.";
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                sError = "Cannot delete this version.";
                return false;
            }
        }

        /// <summary>
        /// Deletes the version and discards the error text.
        /// </summary>
        public static bool DeleteVersion(string sVersion, string sPath, string sUpdateToRun)
        {
            try
            {
                string sError;
                return DeleteVersion(sVersion, sPath, out sError, sUpdateToRun);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes a version folder when CanBeDeleted allows it, passing the version named in
        /// run_this_version.txt so that version is kept.
        /// </summary>
        public static bool DeleteVersion(string sVersion, string sPath, out string sError, string sUpdateToRun = null)
        {
            try
            {
                if (!CanBeDeleted(sVersion, sPath, out sError, GetVersionToRunFromFile()))
                    return false;

                try
                {
                    // The executable is deleted first. If that fails, for example while that
                    // version is running, the call fails before the recursive delete removes any
                    // other files.
                    File.Delete(sPath + "\\Welteno Trader Pro.exe");
                }
                catch (Exception e)
                {
                    sError = "Cannot delete this version.\n" + e.Message;
                    return false;
                }

                Directory.Delete(sPath, true);

                try
                {
                    // Afterwards, the pending-update marker is removed if it names this version,
                    // and so is the version's saved settings file. Failures here are ignored
                    // because the folder is already gone.
                    if (sUpdateToRun == null)
                        sUpdateToRun = GetUpdateToRun();
                    if (!string.IsNullOrEmpty(sUpdateToRun) && sVersion == sUpdateToRun)
                        File.Delete(StringTable.UPDATEPATH + "\\" + RUN_THIS_UPDATE);

                    string strFile = StringTable.UPDATEPATH + "\\" + "Settings" + "\\" + sVersion + ".rmc";
                    if (File.Exists(strFile))
                        File.Delete(strFile);
                }
                catch
                {
                }

                sError = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                sError = "Cannot delete this version.";
                return false;
            }
        }

        /// <summary>
        /// Runs at start-up to settle the markers. When AppMain.PUB_bARtu is set and the version in
        /// AppMain.PUB_sAVersion is the one now running, from the base install or its update
        /// folder, the pending-update marker becomes the run-version marker. If that version's
        /// files are missing, both markers are cleared. If they exist but another executable is
        /// running, both markers are left. With the flag unset or no version, only the pending
        /// marker is removed. Exceptions are ignored.
        /// </summary>
        public static void StabilizeUpdate()
        {
            try
            {
                if (AppMain.PUB_bARtu)
                {
                    string sVersion = AppMain.PUB_sAVersion;
                    if (!string.IsNullOrEmpty(sVersion))
                    {
                        string strApp; // for base install
                        if (!Directory.Exists(StringTable.UPDATEPATH + "\\" + sVersion) && IsItTheBaseInstall(sVersion, out strApp) &&
                            strApp == Application.ExecutablePath)
                        {
                            EmptyUpdateToRun();
                            CreateRunThisVersionFile(sVersion);
                            return;
                        }

                        strApp = StringTable.UPDATEPATH + "\\" + sVersion + "\\Welteno Trader Pro.exe";
                        string strConfig = StringTable.UPDATEPATH + "\\" + sVersion + "\\omneconfig.tbl";
                        if (File.Exists(strApp) && File.Exists(strConfig))
                        {
                            if (strApp == Application.ExecutablePath)
                            {
                                EmptyUpdateToRun();
                                CreateRunThisVersionFile(sVersion);
                            }
                        }
                        else
                        {
                            EmptyUpdateToRun();
                            EmptyVersionToRun();
                        }
                    }
                    else
                        EmptyUpdateToRun();
                }
                else
                    EmptyUpdateToRun();
            }
            catch 
            {
            }
        }
    }
}
