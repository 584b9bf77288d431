/*
 * Downloads and unpacks a Java runtime and a chart engine bundle, starts the engine as a hidden
 * java.exe child process, and drives it over a loopback TCP socket using newline-terminated JSON
 * messages. The static constructor builds the two shared ZipDownloader instances, marks each
 * complete when its marker file already exists, and extracts the embedded key file. Start either
 * begins the missing downloads or calls StartBM directly; when both downloads later reach 100
 * percent, JRE_BM_StatusChanged routes through CheckAndDownload to StartBM. doStart reads a
 * session token and a port from the engine's first stdout lines, then Connect opens the socket,
 * starts a reader thread that feeds UpdateMsg, and sends the engine login. UpdateMsg moves a
 * staged status through the engine login and then the trading login, a 333 ms timer animates the
 * percent between stages, and RaiseStatusChanged publishes each change on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Linq;
using LegacyBar = System.Windows.Forms.ToolBar;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Timers;
using System.Management;

namespace com.welteno.gallero
{
    /// <summary>
    /// Each instance owns one engine process, one socket and one status, but the downloaders, the
    /// key error, the start permission flag and the stdout logger are static and shared. The static
    /// download callback always reaches the instance stored in OrderFlow.PRI_oBMClient, so that is
    /// the instance the download path starts.
    /// </summary>
    public class BMClient
    {
        /// <summary>
        /// The engine is reached only on the loopback address; Connect pairs this with the port
        /// that the engine prints on stdout.
        /// </summary>
        const string SRVR = "127.0.0.1";
        /// <summary>
        /// Holds the first non-null stdout line from the engine. SendBMLogin sends it back as the
        /// login token, so it must be set before the socket is opened, which the stdout handler
        /// ensures by reading it before the port.
        /// </summary>
        string PRI_sId;
        /// <summary>
        /// Shared by the reader thread and Send2. It stays null until Connect succeeds, and while
        /// it is null Send2 drops messages without an error.
        /// </summary>
        NetworkStream PRI_oStream;
        TcpClient PRI_oClient;
        /// <summary>
        /// -1 means no port has been read yet. The first stdout line after the token that parses as
        /// an int sets it and calls Connect; later lines skip that branch, so Connect runs at most
        /// once per process.
        /// </summary>
        int PRI_iPort = -1;
        /// <summary>
        /// Set to true when doStart begins and to false once the trading login succeeds; callers
        /// read it through CanRefresh.
        /// </summary>
        bool PRI_bCanRefresh = true;
        /// <summary>
        /// Kept so that Shutdown and ShutdownFast can kill the engine process.
        /// </summary>
        Process PRI_oProcess;
        
        /// <summary>
        /// Sent as vendor_id in the engine login and also fed into the HMAC, so both uses must see
        /// the same value.
        /// </summary>
        public static string WELTENO_VENDOR_ID = "<VENDOR_ID>";
        private const string WELTENO_PROVIDER_NAME = "WELTENO";
        private const string WELTENO_FEATURE_PACKAGE_ID = "RT-A";
        /// <summary>
        /// Sent as configuration.settings_storage_path in the engine login request.
        /// </summary>
        private const string SETTINGS_STORAGE_PATH = @"embedded.ignoreme\7";

        /// <summary>
        /// File name used both when extracting the embedded resource into BM_LOCATION_KEYS_KEYS and
        /// when ValidateBM checks for the key.
        /// </summary>
        private const string BM_KEY_FILE = "welteno_ssl_cert_auth_params";
        /// <summary>
        /// Root folder in the machine-wide application data folder; every install path below is
        /// built from it.
        /// </summary>
        private static string LOC_ROOT = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Welteno\";
        /// <summary>
        /// BM_VERSION is declared further down, but because it is a const its value is fixed at
        /// compile time and is available here. A non-const static field in the same place would
        /// still be null when this initializer runs, because static initializers run in textual
        /// order.
        /// </summary>
        private static string BM_LOCATION = LOC_ROOT + @"Bookmap\" + BM_VERSION;
        /// <summary>
        /// Passed to the engine as a -D system property on the java command line; the Keys
        /// subfolder beneath it receives the extracted key file.
        /// </summary>
        private static string BM_LOCATION_KEYS = BM_LOCATION + "\\WeltenoData";
        private static string BM_LOCATION_KEYS_KEYS = BM_LOCATION + @"\WeltenoData\Keys";
        /// <summary>
        /// Both the working directory of the engine process and the folder that holds Bookmap.jar,
        /// whose presence marks the bundle as installed.
        /// </summary>
        private static string BM_LOCATION_WD = BM_LOCATION + @"\bookmap-files";

        /// <summary>
        /// Install root for the runtime download; ExtractPath of PUB_oJRE points here.
        /// </summary>
        private static string JRE_LOCATION = LOC_ROOT + @"Java\0.0.2";
        /// <summary>
        /// java.exe in this folder is used as the runtime's installed marker, as the executable
        /// that doStart launches, and as the path KillJavaProcessesFromPath matches against.
        /// </summary>
        private static string JRE_LOCATION_WD = JRE_LOCATION + @"\jre-temurin-17\bin";
        /// <summary>
        /// True only after the trading login succeeds; SendErrorMsg sets it back to false.
        /// </summary>
        public bool PRI_bReady = false;
        /// <summary>
        /// Set after the engine reports a shutdown or a socket write fails. While it is true,
        /// SendErrorMsg ignores every message that is not forced.
        /// </summary>
        public bool PRI_bBMDown = false;
        /// <summary>
        /// Static, so it is shared by all instances. It first holds the result of
        /// ExtractEmbeddedKeyFile, and SendErrorMsg overwrites it with each message it accepts, so
        /// any later call to Start reports that text instead of starting.
        /// </summary>
        static string PRI_sKeyError = null;
        
        /// <summary>
        /// Start permission flag shared by all instances. StartBM does nothing until
        /// SetCanStartBMServer sets it, and nothing in this class clears it again.
        /// </summary>
        static bool PRI_bCanStartBMSrvr = false;

        /// <summary>
        /// Shared downloaders; a Percent of 100 on both means the runtime and the bundle are in
        /// place and the engine can be launched.
        /// </summary>
        public static ZipDownloader PUB_oJRE;
        public static ZipDownloader PUB_oBM;

        /// <summary>
        /// Kept as a const so that the static path initializers above can use it.
        /// </summary>
        private const string BM_VERSION = "0.0.6";

        /// <summary>
        /// Created only when WELTENO_LOG_BOOKMAP_STDOUT exists at class load. doStart also uses it
        /// to pick the engine's log_level.
        /// </summary>
        static RollingLogWriter PRI_oLogger;
        

        /// <summary>
        /// Raised through RaiseStatusChanged, so subscribers are called on the thread that owns
        /// PUB_oOmneConn.
        /// </summary>
        public event EventHandler<StatusEventArgs> OnStatusChanged;
        /// <summary>
        /// Status text shown to subscribers. SendErrorMsg either replaces it or appends to it.
        /// </summary>
        public string PRI_sCurrStatus = string.Empty;
        /// <summary>
        /// Base text that non-forced errors are appended to. It is set only when the engine login
        /// succeeds, so before that an appended error starts with a single space.
        /// </summary>
        public string PRI_sCurrStatusL = string.Empty;
        /// <summary>
        /// Progress from 0 to 100. -1 marks an error state.
        /// </summary>
        public double PRI_dPercent = 0.0;
        /// <summary>
        /// One-shot guard, so the engine is launched at most once per instance. Start also sets it
        /// when the key error is present, which makes every later StartBM call a no-op.
        /// </summary>
        bool PRI_bTried = false;

        /// <summary>
        /// Each value is the percent at which a stage starts; oTimerTick uses the value of the
        /// following stage as that stage's ceiling.
        /// </summary>
        public enum BMStatus
        {
            Init = 0, BMLogin = 30, WeltenoLogin = 60, SymInfo = 92
        }
        /// <summary>
        /// Starts at Init. UpdateMsg moves it to BMLogin and then to WeltenoLogin as the two login
        /// responses arrive.
        /// </summary>
        BMStatus oCurrBMStatus = BMStatus.Init;

        /// <summary>
        /// Created in doStart, so it is null until the engine start has passed validation.
        /// </summary>
        System.Timers.Timer oTimer;

        /// <summary>
        /// Lets callers read the refresh flag without being able to change it.
        /// </summary>
        public bool CanRefresh => PRI_bCanRefresh;

        /// <summary>
        /// Runs once, before the first use of the type. Any exception is logged and swallowed, so
        /// the type still loads, but fields assigned after the failing step stay null or unset.
        /// </summary>
        static BMClient()
        {
            try
            {
                PUB_oJRE = new ZipDownloader
                {
                    DownloadUri = new Uri("https://downloads.example/v1/bundle/jre/0.0.2.zip"),
                    Title = "Runtime",
                    ExtractPath = JRE_LOCATION,
                    Credentials = new NetworkCredential("<USERNAME>", "<PASSWORD>")
                };
                // An existing java.exe counts as an installed runtime, so the downloader is marked
                // complete instead of being started.
                if (File.Exists(JRE_LOCATION_WD + @"\java.exe"))
                    PUB_oJRE.MarkComplete();
                // Both downloaders share one handler, which does anything only when both report
                // 100.
                PUB_oJRE.OnStatusChanged += JRE_BM_StatusChanged;

                PUB_oBM = new ZipDownloader
                {
                    DownloadUri = new Uri("https://downloads.example/v1/bundle/bookmap/0.0.6.zip"),
                    Title = "Bookmap",
                    ExtractPath = BM_LOCATION,
                    Credentials = new NetworkCredential("<USERNAME>", "<PASSWORD>")
                };
                // The same rule applies to the bundle: an existing Bookmap.jar marks it as
                // installed.
                if (File.Exists(BM_LOCATION_WD + @"\Bookmap.jar"))
                    PUB_oBM.MarkComplete();
                PUB_oBM.OnStatusChanged += JRE_BM_StatusChanged;
                // Started at class load so that the plugin is enabled, or restarted, before
                // ValidateBM later checks it.
                StartPlugin();
                // A non-null result blocks Start for the rest of the process, because the
                // extraction is not retried.
                PRI_sKeyError = ExtractEmbeddedKeyFile();

                // Only the presence of the variable matters; its value is never read.
                var sValue = Environment.GetEnvironmentVariable("WELTENO_LOG_BOOKMAP_STDOUT");
                if (sValue!=null)
                    PRI_oLogger = new RollingLogWriter(StringTable.LOGPATH + @"Bookmap\");

            }
            catch(Exception ex)
            {
                // A failure anywhere in the static setup is only logged, so later code can still
                // find PUB_oJRE or PUB_oBM null.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Called on every status event from either downloader. Whichever download finishes second
        /// triggers the launch, so the order in which they complete does not matter.
        /// </summary>
        static void JRE_BM_StatusChanged(object oSender, StatusEventArgs oArgs)
        {
            try
            {
                // Both must be at exactly 100; events reporting partial progress fall through.
                if(PUB_oJRE.Percent==100 && PUB_oBM.Percent==100)
                {
                    OrderFlow.PRI_oBMClient.CheckAndDownload();
                }
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        /// <summary>
        /// Returns true when at least one download was started, which tells Start to wait for the
        /// completion callback instead of launching now. It returns false both when nothing was
        /// missing and when an exception occurs, so in either case Start goes on to call StartBM
        /// directly.
        /// </summary>
        static bool StartDownload()
        {
            try
            {
                bool bValue = false;
                // Each download starts independently, so a missing runtime and a missing bundle
                // download at the same time.
                if (PUB_oJRE.Percent != 100)
                {
                    PUB_oJRE.Start();
                    bValue = true;
                }

                if (PUB_oBM.Percent != 100)
                {

                    PUB_oBM.Start();
                    bValue = true;
                }

                return bValue;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, leaving a message for
        /// SendErrorMsg in sStatus; it returns true only when every check passes. An exception
        /// returns false but leaves sStatus empty.
        /// </summary>
        public bool ValidateBM(out string sStatus)
        {
            sStatus = string.Empty;
            try
            {
                // Waits while the connection is still hosting. It polls every 200 ms and gives up
                // after the 16th sleep, about 3.2 seconds, then continues with whatever state
                // remains.
                if (AppMain.PUB_oOmneConn.IsHosting)
                {
                    int iCount = 0;
                    while(AppMain.PUB_oOmneConn.IsHosting)
                    {
                        Thread.Sleep(200);
                        iCount++;
                        if (iCount > 15)
                            break;
                    }
                }

                // The plugin must be enabled, and the next check requires this process to be its
                // host; StartPlugin tries to bring about both at class load.
                if (!OmneConnDetails.IsPluginEnabled())
                {
                    sStatus = "Plugin start failed.";
                    return false;
                }

                if (!AppMain.PUB_oOmneConn.IsHost)
                { 
                    sStatus = "Plugin cannot be enabled. Exit any plugin processes such as java.exe";
                    return false;
                }

                // The file checks run after the plugin checks, so a plugin problem is reported
                // even when files are also missing.
                if (!File.Exists(BM_LOCATION_WD + @"\Bookmap.jar"))
                {
                    sStatus = "Bookmap not found at\n[" + BM_LOCATION_WD + "]";
                    return false;
                }

                if (!File.Exists(BM_LOCATION_KEYS_KEYS + @"\" +BM_KEY_FILE))
                {
                    sStatus = "Bookmap key not found at\n[" + BM_LOCATION_KEYS_KEYS + "]";
                    return false;
                }

                if (!File.Exists(JRE_LOCATION_WD + @"\java.exe"))
                {
                    sStatus = "Java runtime not found at\n[" + JRE_LOCATION + "]";
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// If the plugin is disabled, it is started. If it is enabled but this process is not the
        /// host, it is restarted only after at least one java.exe from this runtime folder has been
        /// killed; when nothing was killed, it is left as it is.
        /// </summary>
        public static void StartPlugin()
        {
            try
            {
                if (!OmneConnDetails.IsPluginEnabled())
                    AppMain.PUB_oMainFrame.StartPlugin();
                else if (!AppMain.PUB_oOmneConn.IsHost)
                {
                    // This property can succeed even though we are not the Host,
                    // so we need to check for it here
                    if (KillJavaProcessesFromPath())
                        AppMain.PUB_oMainFrame.StartPlugin();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns false without killing anything if a process with the application's name has Host
        /// in its window title. Otherwise it kills every java.exe whose full path equals this
        /// runtime's java.exe, ignoring case, and returns true if at least one kill succeeded.
        /// </summary>
        public static bool KillJavaProcessesFromPath()
        {
            try
            {
                bool bExited = false;

                // GetProcessesByName takes the process name without the .exe extension.
                var procs = Process.GetProcessesByName("Welteno Trader Pro");
                string sBMPath = JRE_LOCATION_WD + @"\java.exe";

                for (int i = 0; i < procs.Length; i++)
                {
                    try
                    {
                        // Reading MainWindowTitle can throw, for example when the process has
                        // already exited; the inner catch keeps the loop going over the remaining
                        // processes.
                        var sTitle = procs[i].MainWindowTitle;

                        if (sTitle.Contains("Host")) // as extra check
                            return false;
                    }
                    catch (Exception ex)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(ex);
                    }
                }

                // --- Find all java.exe processes ---
                string query = "SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE Name = 'java.exe'";

                // WMI is queried because it returns the executable path together with the id for
                // every java.exe, so processes started from other Java installs are skipped by
                // comparing paths.
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        // The path can be null for processes whose details are not readable, and a
                        // null path never equals sBMPath, so such processes are left alone.
                        string exePath = mo["ExecutablePath"]?.ToString();
                        // Win32_Process reports ProcessId as a uint32, so it is unboxed as uint
                        // before it is cast to int for GetProcessById.
                        uint procId = (uint)mo["ProcessId"];
                        if (string.Equals(exePath, sBMPath, StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // A failed kill is logged and does not stop the loop, and it does
                                // not set bExited.
                                Process.GetProcessById((int)procId).Kill();
                                OmneConnDetails.LogIfEnabled("Exiting java.exe");
                                bExited = true;
                            }
                            catch (Exception ex)
                            {
                                AppMain.PUB_oCommonFuns.addToLog(ex);
                            }
                        }
                    }
                }
                return bExited;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Entry point for bringing the engine up. A stored key error stops everything; otherwise
        /// it starts the downloads or, when nothing needs downloading, launches at once.
        /// </summary>
        public void Start()
        {
            try
            {
                if(!string.IsNullOrEmpty(PRI_sKeyError))
                {
                    // Setting the guard here means StartBM, including the call from the download
                    // callback, will never launch the engine for this instance.
                    PRI_bTried = true; // updates won't be done
                    SendErrorMsg(PRI_sKeyError, false);
                    return;
                }

                // When downloads were started, the launch is left to JRE_BM_StatusChanged once
                // both reach 100.
                if (!StartDownload())
                    StartBM();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Rechecks both downloaders, because it can also be reached from callbacks and should
        /// launch only when both are complete.
        /// </summary>
        public void CheckAndDownload()
        {
            try
            {
                if (PUB_oJRE.Percent != 100)
                    return;

                if (PUB_oBM.Percent != 100)
                    return;

                StartBM();
                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Setting the flag does not start anything by itself; the next Start or download
        /// completion will get past the gate in StartBM.
        /// </summary>
        public void SetCanStartBMServer()
        {
            try
            {
                if (!PRI_bCanStartBMSrvr)
                    PRI_bCanStartBMSrvr = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Three gates must pass: start permission granted, not tried before, and then the guard is
        /// set before launching so a second caller returns. doStart runs on the thread pool, so
        /// ValidateBM's polling and the process start do not block the caller.
        /// </summary>
        void StartBM()
        {
            try
            {
                if (!PRI_bCanStartBMSrvr)
                    return;

                if (PRI_bTried)
                    return;

                // The guard is set before the task is queued, so even a failed start is never
                // retried through this method.
                PRI_bTried = true;

                Task.Run(doStart);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Shows an option dialog that the engine requested and sends back the index of the chosen
        /// option, tagged with the engine's dialog id. When called off the UI thread it reposts
        /// itself with BeginInvoke and returns immediately, so the reply is sent later from the UI
        /// thread.
        /// </summary>
        void ShowConfirmMsg(string sId, string sMsg, List<string> oButtons = null, int iButtonCount = 2, string sAddl=null, bool bTryAlt=false, OrderFlow oOF=null)
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.BeginInvoke((Action<string, string, List<string>, int,string,bool,OrderFlow>)ShowConfirmMsg,
                        new object[] { sId, sMsg, oButtons,iButtonCount,sAddl,bTryAlt,oOF });
                    return;
                }

                var sTitle = "Welteno Trader Pro";
                // Converts the literal two-character sequence backslash and n into a real line
                // break.
                var sMessage = sMsg.Replace(@"\n", "\n");
                    
                var oMB = MessageBoxButtons.YesNoCancel;
                // A count of 1 maps to OK, 2 maps to OKCancel, and any other count, including 0 or
                // more than 3, maps to YesNoCancel. These are used only by the fallback message
                // box.
                switch(iButtonCount)
                {
                    case 1: oMB = MessageBoxButtons.OK; break;
                    case 2: oMB = MessageBoxButtons.OKCancel; break;
                    default: oMB = MessageBoxButtons.YesNoCancel; break;
                }

                int iVal;
                // The task dialog is used only when a custom button list was given; without one,
                // even on systems that support it, the plain message box is shown.
                if (TaskDialogCompat.IsTaskDialogAvailable() && oButtons != null)
                {
                    var bmpFromIcon = AppMain.GetQuestionIcon();
                    var oIcon=System.Drawing.Icon.FromHandle(bmpFromIcon.GetHicon());
                    // The dialog is owned by the chart's OrderFlow window when one was found, and
                    // otherwise has no owner.
                    var iValue = TaskDialogCompat.Show(
                        title: sTitle,
                        mainInstruction: "",
                        content: sMessage,
                        mainIcon: oIcon.Handle,
                        owner: oOF?.Handle ?? IntPtr.Zero,
                        buttons: oButtons
                        
                    );
                    // The task dialog reports custom buttons starting at 100, so 100 maps to
                    // option 0 and 102 to option 2. Any value below 100, such as closing the
                    // dialog, maps to -1.
                    if (iValue >= 100)
                        iVal = iValue - 100;
                    else
                        iVal = -1;
                }
                else
                {
                    // Extra text is appended only in the message-box path.
                    if (sAddl != null)
                        sMessage += "\n\n"+sAddl;
                    // Yes and OK both map to option 0 and No maps to 1. Cancel maps to 2 only when
                    // three buttons were asked for; otherwise it, like any other result, maps to
                    // -1.
                    switch (AppMain.pMessage(
                               sMessage: sMessage,
                               oButtons: oMB))
                    {
                        case DialogResult.Yes:
                        case DialogResult.OK:
                            iVal = 0;
                            break;
                        case DialogResult.No:
                            iVal = 1;
                            break;
                        case DialogResult.Cancel:
                            if (iButtonCount == 3)
                                iVal = 2;
                            else
                                iVal = -1;
                            break;
                        default: iVal = -1; break;
                    }
                }

                // The reply always sends should_save_choice as false, so the engine is never asked
                // to remember the answer.
                Send(JsonBuilder.BuildJson("id", sId,
                    "selected_option", iVal,          // ← just the number
                    "should_save_choice", false,
                    "type", "option_dialog_response_client"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Handles one complete JSON message from the engine, dispatching on its type field. It
        /// runs on the socket reader thread, so status changes reach the UI through
        /// RaiseStatusChanged's marshalling; unknown types are ignored.
        /// </summary>
        public void UpdateMsg(string sTxt)
        {
            try
            {
                // Messages that fail to parse are dropped without a log entry.
                var oDict = SimpleJsonParser.Parse(sTxt);
                if (oDict == null)
                    return;

                string sType;
                var sValue = oDict.GetValAs("type");
                switch (sValue)
                {
                    case "exception":
                        OmneConnDetails.LogIfEnabled("OF: BM Error=> " + oDict.GetValAs("message") + "\n" + oDict.GetValAs("reason"));
                        break;
                    case "show_popup_server":
                        AppMain.PUB_oMainFrame.ShowAdminAlert(oDict.GetValAs("message"), null, "Bookmap", 120);
                        break;
                    case "option_dialog_server":
                        {
                            // Question messages and all other option dialogs are handled the same
                            // way; the QUESTION_MESSAGE branch simply ends earlier with its own
                            // break.
                            if (oDict.GetValAs("message_type") == "QUESTION_MESSAGE")
                            {
                                // The owning window is looked up from hwnd_root, so the dialog
                                // sits on top of the chart that asked.
                                var oOF = GetOFFromChartHandle(oDict);
                                var oButtons = SimpleJsonParser.ParseArray(oDict.GetValAs("options"));
                                // A missing list or a single option gives a one-button OK dialog.
                                // For example, the options Yes, No and Cancel give a list of 3, so
                                // a three-button dialog is shown, or YesNoCancel in the fallback.
                                if (oButtons == null || oButtons.Count == 1)
                                    ShowConfirmMsg(oDict.GetValAs("id"), oDict.GetValAs("message"), null, 1,null,false,oOF);
                                else
                                    ShowConfirmMsg(oDict.GetValAs("id"), oDict.GetValAs("message"), oButtons, oButtons.Count,null,false,oOF);
                                break;
                            }

                            var oOF2 = GetOFFromChartHandle(oDict);
                            var oButtons2 = SimpleJsonParser.ParseArray(oDict.GetValAs("options"));
                            if (oButtons2==null || oButtons2.Count==1)
                                ShowConfirmMsg(oDict.GetValAs("id"), oDict.GetValAs("message"),null,
                                    1,null,false,oOF2);
                            else
                                ShowConfirmMsg(oDict.GetValAs("id"), oDict.GetValAs("message"), oButtons2, oButtons2.Count,
                                    null, false, oOF2);
                            break;
                        }
                    // Reply to GetChartSettings. The data is handed to the window named in the
                    // alias, and the message is dropped when no window matches.
                    case "save_chart_settings_server_response":
                        {
                            var oOF = GetOFFromMsg(oDict);
                            if (oOF == null)
                                break;
                            oOF.GotChartData(oDict.GetValAs("data"));
                            break;
                        }
                    // The error is forced, so it replaces the status text and is shown even after
                    // the engine was marked down.
                    case "login_failed_response":
                        OmneConnDetails.LogIfEnabled("OF: ** BM login failed **");
                        SendErrorMsg("Bookmap login failed.", true);
                        break;
                    // First stage of the handshake: the engine accepted its own login, so the
                    // trading login is sent next and the progress jumps to the BMLogin floor of
                    // 30.
                    case "login_successful_response":
                        OmneConnDetails.LogIfEnabled("OF: ** 1. login_successful_response (BM)**");
                        // Sent before the stage and the status are updated, but both are updated
                        // in the same call on this thread, and the reply can only be handled by
                        // this same reader thread afterwards.
                        SendWeltenoLogin();
                        oCurrBMStatus = BMStatus.BMLogin;
                        PRI_sCurrStatusL=PRI_sCurrStatus = "Start up complete. Welteno login...";
                        PRI_dPercent = 30;
                        RaiseStatusChanged();
                        break;
                    case "adapter_response":
                        {
                            // The adapter details are in a nested object. If it is missing, the
                            // method returns instead of breaking, which has the same effect here
                            // because nothing follows the switch.
                            var oCB = SimpleJsonParser.ParseInner(oDict, "adapter_callback");
                            if (oCB == null)
                                return;

                            sType = oCB.GetValAs("type");
                            switch (sType)
                            {
                                case "connection_lost":
                                case "connection_restored":
                                    break;
                                // Second and last stage of the handshake: the client becomes
                                // ready, the progress animation stops at 60, and every OrderFlow
                                // window is told to request its symbol information.
                                case "login_successful":
                                    OmneConnDetails.LogIfEnabled("OF: ** 2. login_successful (Welteno) **");
                                    PRI_bCanRefresh = false;
                                    PRI_bReady = true;
                                    oCurrBMStatus = BMStatus.WeltenoLogin;
                                    PRI_sCurrStatusL=PRI_sCurrStatus = string.Empty;
                                    PRI_dPercent = 60;
                                    // oTimer is always set at this point, because doStart creates
                                    // it before starting the engine process whose messages lead
                                    // here.
                                    oTimer.Enabled = false;
                                    NotifyReadyToAll();
                                    break;
                                // Forced like the engine-login failure, so it replaces any earlier
                                // status text.
                                case "login_failed":
                                    OmneConnDetails.LogIfEnabled("OF: ** Welteno login failed **\n" + sTxt);
                                    SendErrorMsg("Welteno login failed.", true);
                                    break;
                            }
                            break;
                        }
                    case "instrument_response":
                        {
                            var oCB = SimpleJsonParser.ParseInner(oDict, "instrument_callback");
                            if (oCB == null)
                                return;

                            sType = oCB.GetValAs("type");
                            switch (sType)
                            {
                                case "instrument_orderbook_ready":
                                    OmneConnDetails.LogIfEnabled("OF: ** 4. instrument_orderbook_ready **");
                                    break;
                                // A new instrument is matched to its window through the handle at
                                // the end of the alias; its chart is then embedded and its trading
                                // account selected.
                                case "instrument_added":
                                    {
                                        OmneConnDetails.LogIfEnabled("OF: ** 3. instrument_added **");
                                        var oOF = GetOFFromMsg(oCB);
                                        if (oOF == null)
                                            break;

                                        EmbedChart(oOF);
                                        // Send writes each message on its own pool task, so this
                                        // short pause gives the embed request a head start before
                                        // the account request is queued.
                                        Thread.Sleep(100);
                                        SendSetAccount(oOF);
                                        break;
                                    }
                                // This reply has no alias, so the window is found through the
                                // Symbol#handle form that SubscribeForSymbol sends.
                                case "instrument_not_found":
                                    OmneConnDetails.LogIfEnabled("OF: ** instrument_not_found **");
                                    var oOF2 = GetOFFromSymbol(oCB.GetValAs("symbol"));
                                    oOF2?.UpdateStatusError("Symbol not found");
                                    break;
                            }
                            break;
                        }
                }
            }
            
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Publishes an error as the status text with percent -1. A forced message replaces the
        /// text and goes through even when the engine is down. A non-forced message is dropped once
        /// the engine is marked down, and is appended to PRI_sCurrStatusL unless the current text
        /// already ends with it. For example, the same shutdown notice from stdout and then stderr
        /// is shown only once.
        /// </summary>
        void SendErrorMsg(string sMsg, bool bForce=false)
        {
            try
            {
                
                // After a shutdown or write failure, only forced messages such as login failures
                // still update the status.
                if (!bForce && PRI_bBMDown)
                    return;

                // A null or empty message changes no text, but it still resets the percent and
                // readiness and raises the event.
                if (!string.IsNullOrEmpty(sMsg))
                {
                    if (bForce)
                        PRI_sCurrStatus = sMsg;
                    else
                    {
                        // The second copy of a message returns here before anything else changes,
                        // so no duplicate event is raised.
                        if(!PRI_sCurrStatus.EndsWith(sMsg))
                            PRI_sCurrStatus =PRI_sCurrStatusL+" "+ sMsg;
                        else
                            return;
                    }
                }

                // The accepted message also becomes the static key error, which makes any later
                // Start call report it instead of starting again.
                PRI_sKeyError = sMsg;

                // -1 is the error marker for subscribers, and the progress timer is stopped so
                // that it cannot overwrite it.
                PRI_dPercent = -1;
                PRI_bReady = false;
                if (oTimer != null)
                    oTimer.Enabled = false;

                RaiseStatusChanged();
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Publishes the current status text and percent. Off the UI thread it reposts itself with
        /// BeginInvoke, so the values are read when the posted call runs, not when it was
        /// requested.
        /// </summary>
        void RaiseStatusChanged()
        {
            try
            {
                if (AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.BeginInvoke((Action)RaiseStatusChanged);
                    return;
                }

                // Only the text and percent are logged, and the log call is made on the UI thread.
                OmneConnDetails.LogIfEnabled("OF: RaiseStatusChanged-> OF-> " + PRI_sCurrStatus + ", " + PRI_dPercent + "%");

                OnStatusChanged?.Invoke(this, new StatusEventArgs(PRI_sCurrStatus, PRI_dPercent));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Maps a Symbol#handle string back to its OrderFlow window. It uses the first #, so ES#12
        /// resolves to handle 12, while A#B#5 leaves B#5, which does not parse, and returns null.
        /// Null, empty or handle-less input also gives null.
        /// </summary>
        public OrderFlow GetOFFromSymbol(string sSymbol)
        {
            try
            {
                if (string.IsNullOrEmpty(sSymbol))
                    return null;

                // Unlike GetOFFromMsg, this searches for the first # rather than the last.
                int icIndex = sSymbol.IndexOf("#");
                if (icIndex != -1)
                {
                    var sHandleStr = sSymbol.Substring(icIndex+1);
                    if(int.TryParse(sHandleStr, out var icHandle))
                        return GetOF(icHandle);
                    
                }
                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves a message's alias to its window. X.Y@WELTENO#7 gives handle 7 and the window
        /// whose ThisHandle is 7; a missing alias, a missing # or a non-numeric suffix gives null.
        /// </summary>
        public OrderFlow GetOFFromMsg(Dictionary<string,string> oDict)
        {
            try
            {
                if (!oDict.TryGetValue("alias", out var sValue))
                    return null;

                // Aliases have the form "Symbol.Exchange@WELTENO#handle". The last '#' is used so
                // that a '#' inside the symbol does not break the handle lookup.
                var icIndex = sValue.LastIndexOf("#");
                if (icIndex != -1)
                {
                    var sHandle=sValue.Substring(icIndex + 1);
                    if (int.TryParse(sHandle, out var icHandle))
                        return GetOF(icHandle);
                }

                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves the hwnd_root field, parsed as an int, to the window whose chart handle
        /// matches; a missing or non-numeric value gives null.
        /// </summary>
        public OrderFlow GetOFFromChartHandle(Dictionary<string, string> oDict)
        {
            try
            {
                if (!oDict.TryGetValue("hwnd_root", out var sValue))
                    return null;

                
                if (int.TryParse(sValue, out var icHandle))
                    return GetOFFromChartHandle(icHandle);

                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Scans AppMain.Windows in order and returns the first OrderFlow whose ThisHandle matches,
        /// or null. Windows of other types are skipped.
        /// </summary>
        OrderFlow GetOF(int iHandle)
        {
            try
            {
                for (int j = 0; j < AppMain.Windows.Count; j++)
                {
                    if (AppMain.Windows[j] is OrderFlow oOF)
                        if (oOF.ThisHandle == iHandle)
                            return oOF;
                }
                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Same linear scan as GetOF, but it compares against GetChartHandle instead of ThisHandle.
        /// </summary>
        OrderFlow GetOFFromChartHandle(int icHandle)
        {
            try
            {
                for (int j = 0; j < AppMain.Windows.Count; j++)
                {
                    if (AppMain.Windows[j] is OrderFlow oOF)
                        if (oOF.GetChartHandle() == icHandle)
                            return oOF;
                }
                return null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Runs on the UI thread, reposting itself when needed, and asks every OrderFlow window to
        /// fetch its symbol information once the trading login is complete.
        /// </summary>
        void NotifyReadyToAll()
        {
            try
            {
                if(AppMain.PUB_oOmneConn.InvokeRequired)
                {
                    AppMain.PUB_oOmneConn.BeginInvoke((Action)NotifyReadyToAll);
                    return;
                }
                OmneConnDetails.LogIfEnabled("OF: NotifyReadyToAll->GetSymbolInfo");
                for (int j = 0; j < AppMain.Windows.Count; j++)
                {
                    if (AppMain.Windows[j] is OrderFlow oOF)
                        oOF.GetSymbolInfo(null, false, true);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread from StartBM. It validates the install, starts the progress timer
        /// at 3 percent, and launches java with stdout and stderr redirected. The stdout handler
        /// then completes the startup by reading the token and the port and calling Connect. Any
        /// exception becomes a non-forced status error.
        /// </summary>
        void doStart()
        {
            try
            {
                // Set back to true on every attempt; the trading login success is what clears it.
                PRI_bCanRefresh = true;
                // A failed validation shows the reason, but PRI_bTried is already set, so this
                // instance will not try again.
                if (!ValidateBM(out var sStatus))
                {
                    SendErrorMsg(sStatus);
                    return;
                }

                // System.Timers.Timer raises Elapsed on pool threads, which is why oTimerTick goes
                // through RaiseStatusChanged to reach the UI.
                oTimer = new System.Timers.Timer();
                oTimer.Interval = 333;
                oTimer.Elapsed += oTimerTick;
                oTimer.Enabled = true;

                // The stage is still Init here, so the timer climbs from 3 toward 29 while the
                // engine starts.
                PRI_dPercent = 3;
                PRI_sCurrStatus = "Starting Up...";
                RaiseStatusChanged();


                // The engine gets its keys folder as a -D system property and is started from the
                // bundle folder. Replacing backslashes with the platform separator changes nothing
                // on Windows.
                var psi = new ProcessStartInfo
                {
                    FileName = (JRE_LOCATION_WD + @"\java.exe").Replace('\\', Path.DirectorySeparatorChar),
                    Arguments = $"-DforceWeltenoKeysPath={BM_LOCATION_KEYS} -jar {BM_LOCATION_WD}\\Bookmap.jar".Replace('\\', Path.DirectorySeparatorChar),
                    WorkingDirectory = BM_LOCATION_WD,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                // The engine is passed log_level 2 when its stdout is being logged, and 3
                // otherwise.
                if (PRI_oLogger == null)
                    psi.EnvironmentVariables["log_level"] = "3";
                else
                    psi.EnvironmentVariables["log_level"] = "2";

                // Events are enabled so that the exited state can be observed.
                PRI_oProcess = new Process
                {
                    StartInfo = psi,
                    EnableRaisingEvents = true
                };

                // Stdout carries a small protocol. The first line is the session token and the
                // next numeric line is the port, which triggers Connect. After that, a line ending
                // in Shut down marks the engine as down, and any other line goes to the optional
                // log. Non-numeric lines between the token and the port are discarded.
                PRI_oProcess.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                    {
                        // The very first line is taken as the token whatever it contains, so any
                        // earlier startup output from the engine would be read as the token.
                        if (PRI_sId == null)
                            PRI_sId = e.Data;
                        else
                        {
                            if (PRI_iPort == -1)
                            {
                                // Connect runs on the stdout event thread, so that thread opens
                                // the socket and starts the reader before the next stdout line is
                                // handled.
                                if (int.TryParse(e.Data, out var iPort))
                                {
                                    PRI_iPort = iPort;
                                    Connect();
                                }
                            }
                            else
                            {
                                // The message is not forced, so after the first shutdown notice,
                                // later notices are ignored once PRI_bBMDown is set.
                                if (e.Data.EndsWith("Shut down"))
                                {
                                    OmneConnDetails.LogIfEnabled("OF: ** Shut down **");
                                    SendErrorMsg("Bookmap unavailable.");
                                    PRI_bBMDown = true;
                                }
                                else
                                {
                                    // Engine log lines are kept only when
                                    // WELTENO_LOG_BOOKMAP_STDOUT was set at class load, since
                                    // that is the only place the logger is created.
                                    PRI_oLogger?.WriteLog(e.Data);
                                }
                            }
                        }
                    }
                };

                // A null Data value means the stderr stream has closed, which happens when the
                // process ends, so it is treated like an explicit shutdown. Other stderr lines are
                // ignored unless they end in Shut down.
                PRI_oProcess.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data == null)
                    {
                        OmneConnDetails.LogIfEnabled("OF: ** Shut down **");
                        SendErrorMsg("Bookmap unavailable.");
                        PRI_bBMDown = true;
                    }
                    else
                    {
                        if (e.Data.EndsWith("Shut down"))
                        {
                            OmneConnDetails.LogIfEnabled("OF: ** Shut down **");
                            SendErrorMsg("Bookmap unavailable.");
                            PRI_bBMDown = true;
                        }
                    }
                };

                // The handlers are attached before Start, and BeginOutputReadLine and
                // BeginErrorReadLine may only be called after Start; without them neither handler
                // would ever fire.
                PRI_oProcess.Start();
                PRI_oProcess.BeginOutputReadLine();
                PRI_oProcess.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                // The message is not forced, so it is dropped if the engine was already marked
                // down.
                SendErrorMsg("Start error: " + e.Message);
                AppMain.PUB_oCommonFuns.addToLogSilent(e);
            }
        }
        /// <summary>
        /// Writes the embedded key resource to disk once. It returns null on success or when the
        /// file already exists, and otherwise returns the error text that Start later reports.
        /// </summary>
        public static string ExtractEmbeddedKeyFile()
        {
            try
            {
                // An existing file is never replaced, whatever its content.
                if (File.Exists(BM_LOCATION_KEYS_KEYS + @"\" + BM_KEY_FILE))
                    return null;

                if (!Directory.Exists(BM_LOCATION_KEYS_KEYS))
                    Directory.CreateDirectory(BM_LOCATION_KEYS_KEYS);

                // Without the assembly the resource cannot be read, so a fixed message is
                // returned; the folder has already been created by then.
                if (AppMain.PUB_oAssembly == null)
                    return "Assembly not initialized";

                // The resource name is the manifest name built from the project's default
                // namespace and the resource folder path, followed by the key file name.
                using (Stream oConfigStream = AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Keys." + BM_KEY_FILE))
                {
                    // A missing resource is turned into an exception, so the catch returns its
                    // message the same way as any IO error.
                    if (oConfigStream == null) throw new FileNotFoundException("Key file not found");
                    // FileMode.Create truncates any existing file, although the check above means
                    // normally none exists.
                    using (var fileStream = new FileStream(BM_LOCATION_KEYS_KEYS + @"\" + BM_KEY_FILE, FileMode.Create, FileAccess.Write))
                    {
                        oConfigStream.CopyTo(fileStream);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Fires about three times a second and advances the fake progress for the current stage,
        /// publishing each change. It returns without raising anything once a stage's ceiling is
        /// reached.
        /// </summary>
        private void oTimerTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Progress is simulated while waiting for each login stage. Every tick adds a step
                // but stays below the next stage's real value. Example for Init, starting at 3: it
                // climbs 5, 7, … 29, then stops because 31 is not below 30. BMLogin jumps to 30
                // and climbs by 3 to 57. WeltenoLogin jumps to 60 and climbs by 2 to 90.
                switch (oCurrBMStatus)
                {
                    case BMStatus.Init:
                        if (PRI_dPercent + 2 < 30)
                            PRI_dPercent += 2;
                        else
                            return;
                        break;
                    case BMStatus.BMLogin:
                        if (PRI_dPercent + 3 < 60)
                            PRI_dPercent += 3;
                        else
                            return;
                        break;
                    case BMStatus.WeltenoLogin:
                        if (PRI_dPercent + 2 < 92)
                            PRI_dPercent += 2;
                        else
                            return;
                        break;
                    // In the final stage, 98 plus 2 is not below 100, so the percent is set to
                    // exactly 100, the loaded text is shown and the timer stops.
                    case BMStatus.SymInfo:
                        if (PRI_dPercent + 2 < 100)
                            PRI_dPercent += 2;
                        else
                        {
                            PRI_dPercent = 100;
                            PRI_sCurrStatus = "Loaded Order Flow.";
                            oTimer.Enabled = false;

                        }
                        break;
                }

                RaiseStatusChanged();
            }
            catch (Exception error)
            {
                SendErrorMsg("Start error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLogSilent(error);
            }
        }

        /// <summary>
        /// Builds and sends the engine login. It decrypts the embedded key bundle, takes bm-key
        /// from it, signs the vendor id, user, current time in milliseconds and feature package
        /// with an HMAC, and sends these together with the token and a large set of display
        /// settings. A missing or invalid key becomes a non-forced status error and nothing is
        /// sent.
        /// </summary>
        public void SendBMLogin()
        {
            try
            {
                OmneConnDetails.LogIfEnabled("OF: Processing key file...");
                // A null result is treated as a missing key file.
                string key = Utilities.DecryptEmbeddedFile("gallero.src.com.welteno.gallero.Resources.Keys.bookmap_welteno_key.bin");
                OmneConnDetails.LogIfEnabled("OF: Processed key file...");
                if (key is null)
                {
                    SendErrorMsg("Bookmap key file not found.");
                    return;
                }
                // The decrypted text must be JSON with a bm-key field; anything else is reported
                // as an invalid key.
                var oDict = SimpleJsonParser.Parse(key);
                if (oDict is null || !oDict.ContainsKey("bm-key"))
                {
                    SendErrorMsg("Bookmap key file invalid.");
                    return;
                }
                OmneConnDetails.LogIfEnabled("OF: Sending BM Login...");
                // The same timestamp is both signed and sent as signature_time, so the engine can
                // check the signature against it.
                long timeMs = Utilities.CurrentTimeMillis();
                var hmac = Utilities.ComputeHmac(WELTENO_VENDOR_ID, oDict["bm-key"],
                    AppMain.PUB_oLoginDetails.MKT.sUser, timeMs, WELTENO_FEATURE_PACKAGE_ID);

                // Both font paths come from the registry lookup in GetFontLoc, so the engine can
                // use the same face as the main window; an empty path is sent when no match is
                // found.
                string sFontLoc=GetFontLoc(AppMain.PUB_oMainFrame.Font);
                // The bold variant is built as a new Font from the main window's font with
                // FontStyle.Bold.
                string sBoldLoc = GetFontLoc(new Font(AppMain.PUB_oMainFrame.Font,FontStyle.Bold));

                // The background is opaque black and the text opaque white. The bid, ask and
                // last-price colours are copied from the global options with alpha forced to 255,
                // and the table column colour is fixed.
                Send(JsonBuilder.BuildJson(
                    "token", PRI_sId,
                    "vendor_id", WELTENO_VENDOR_ID,
                    "user_id", AppMain.PUB_oLoginDetails.MKT.sUser,
                    "feature_package_id", WELTENO_FEATURE_PACKAGE_ID,
                    "signature_time", timeMs,
                    "hmac", hmac,
                    "configuration.disable_tcp_trading_confirmation", true,
                    "configuration.gpu_acceleration", true,
                    "configuration.cache_path", @"embedded.ignoreme\1",
                    "configuration.data_library_path", @"embedded.ignoreme\2",
                    "configuration.sound_directory_path", @"embedded.ignoreme\3",
                    "configuration.feeds_directory_path", @"embedded.ignoreme\4",
                    "configuration.temporary_files_directory_path", @"embedded.ignoreme\5",
                    "configuration.screenshots_directory_path", @"embedded.ignoreme\6",
                    "configuration.settings_storage_path", SETTINGS_STORAGE_PATH,
                    "configuration.free_space_warning_threshold_mb", "3000",
                    "configuration.resend_notifications", true,
                    "configuration.locale", "EN",
                    "configuration.ui_font_normal_path", sFontLoc,
                    "configuration.ui_font_bold_path", sBoldLoc,
                    "configuration.open_gl_font", "ROBO_SANS_MONO",
                    "configuration.custom_colors.background.r", 0,
                    "configuration.custom_colors.background.g", 0,
                    "configuration.custom_colors.background.b", 0,
                    "configuration.custom_colors.background.a", 255,
                    "configuration.custom_colors.text.r", 255,
                    "configuration.custom_colors.text.g", 255,
                    "configuration.custom_colors.text.b", 255,
                    "configuration.custom_colors.text.a", 255,
                    "configuration.custom_colors.default_color_bid.r", AppMain.PUB_oGlobalOptions.BestBuyColor.R,
                    "configuration.custom_colors.default_color_bid.g", AppMain.PUB_oGlobalOptions.BestBuyColor.G, 
                    "configuration.custom_colors.default_color_bid.b", AppMain.PUB_oGlobalOptions.BestBuyColor.B,
                    "configuration.custom_colors.default_color_bid.a", 255,
                    "configuration.custom_colors.default_color_ask.r", AppMain.PUB_oGlobalOptions.BestSellColor.R,
                    "configuration.custom_colors.default_color_ask.g", AppMain.PUB_oGlobalOptions.BestSellColor.G, 
                    "configuration.custom_colors.default_color_ask.b", AppMain.PUB_oGlobalOptions.BestSellColor.B,
                    "configuration.custom_colors.default_color_ask.a", 255,
                    "configuration.custom_colors.default_color_last_price.r", AppMain.PUB_oGlobalOptions.LastPriceColor.R,
                    "configuration.custom_colors.default_color_last_price.g", AppMain.PUB_oGlobalOptions.LastPriceColor.G,
                    "configuration.custom_colors.default_color_last_price.b", AppMain.PUB_oGlobalOptions.LastPriceColor.B,
                    "configuration.custom_colors.default_color_last_price.a", 255,
                    "configuration.custom_colors.table_columns_color.r", 54,
                    "configuration.custom_colors.table_columns_color.g", 71,
                    "configuration.custom_colors.table_columns_color.b", 79,
                    "configuration.custom_colors.table_columns_color.a", 255,
                    "configuration.custom_colors.disable_default_heatmap_color_mapping", true,
                    "configuration.client_recording_token", false,
                    "configuration.enable_statistics", true,
                    "configuration.silent_error_reports", true,
                    "configuration.dark_mode", true,
                    "configuration.force_exit_on_out_of_memory_error", true,
                    "configuration.allow_account_selection", false,
                    "type", "login"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Finds the file for a font by scanning the system font registry key. The first value name
        /// that contains the font name wins, so a family name can match a related variant entry.
        /// Paths are returned under the Windows Fonts folder, and an empty string is returned when
        /// nothing matches or on error.
        /// </summary>
        public static string GetFontLoc(Font oFont)
        {
            try
            {
                // When the key cannot be opened, the null-conditional call falls back to an empty
                // array and the method returns an empty string.
                using (var fonts = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts"))
                {
                    foreach (string fontName in fonts?.GetValueNames() ?? new string[0])
                    {
                        // This is a plain substring test that is case-sensitive.
                        if (fontName.Contains(oFont.Name))
                        {
                            string file = fonts.GetValue(fontName).ToString();
                            // If the registry value is already an absolute path, Path.Combine
                            // returns that path unchanged, because a rooted later argument
                            // replaces the earlier ones.
                            string tff = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts", file);
                            return tff;
                        }
                    }
                }
                return "";
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return "";
            }
        }
        /// <summary>
        /// Tells the engine which trading account the chart's alias should use. A window without an
        /// account key sends an empty account_id, and a null window sends nothing.
        /// </summary>
        public void SendSetAccount(OrderFlow oFlow)
        {
            try
            {
                string sAccount = string.Empty;
                if (oFlow == null)
                    return;
                // getAccountField is called with a width argument of 24, and its result is sent as
                // it stands.
                if (!string.IsNullOrEmpty(oFlow.AccountKey))
                    sAccount = MainFrame.getAccountField(oFlow.AccountKey, 24);

                // The alias format Symbol.Exchange@WELTENO#handle matches what GetOFFromMsg
                // parses, so replies can be routed back to this window.
                Send(JsonBuilder.BuildJson(
                        "alias", oFlow.Symbol + "." + oFlow.Exchange + "@WELTENO#" + oFlow.ThisHandle.ToString(),
                        "account_id", sAccount,
                        "type", "change_selected_account_client_request"
                    ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sends the trading adapter login, which is the second stage of the handshake. Every field
        /// carries is_key and is_hidden flags and a string value, and the passwords are the only
        /// hidden fields.
        /// </summary>
        public void SendWeltenoLogin()
        {
            try
            {
                // When the trading user differs, separateTradingLogin is set to true and the
                // ts-prefixed trading credentials are sent in addition to the market-data ones;
                // otherwise only the market-data credentials are sent.
                if (AppMain.PUB_oOmneConn.IsDifferentUser())
                    Send(JsonBuilder.BuildJson(
                        "provider_name", WELTENO_PROVIDER_NAME,
                        "login_data.separateTradingLogin.is_key", false,
                        "login_data.separateTradingLogin.is_hidden", false,
                        "login_data.separateTradingLogin.string_value", "true",

                        "login_data.username.is_key", false,
                        "login_data.username.is_hidden", false,
                        "login_data.username.string_value", AppMain.PUB_oLoginDetails.MKT.sUser,
                        "login_data.password.is_key", false,
                        "login_data.password.is_hidden", true,
                        "login_data.password.string_value", AppMain.PUB_oLoginDetails.MKT.sPwduEnc,
                        "login_data.gateway.is_key", false,
                        "login_data.gateway.is_hidden", false,
                        "login_data.gateway.string_value", AppMain.PUB_oLoginDetails.MKT.sGateway,
                        "login_data.system.is_key", false,
                        "login_data.system.is_hidden", false,
                        "login_data.system.string_value", AppMain.PUB_oLoginDetails.MKT.sSystem,

                        "login_data.tsUsername.is_key", false,
                        "login_data.tsUsername.is_hidden", false,
                        "login_data.tsUsername.string_value", AppMain.PUB_oLoginDetails.sUser,
                        "login_data.tsPassword.is_key", false,
                        "login_data.tsPassword.is_hidden", true,
                        "login_data.tsPassword.string_value", AppMain.PUB_oLoginDetails.sPwduEnc,
                        "login_data.tsGateway.is_key", false,
                        "login_data.tsGateway.is_hidden", false,
                        "login_data.tsGateway.string_value", AppMain.PUB_oLoginDetails.sGateway,
                        "login_data.tsSystem.is_key", false,
                        "login_data.tsSystem.is_hidden", false,
                        "login_data.tsSystem.string_value", AppMain.PUB_oLoginDetails.sSystem,
                        "login_data.pluginMode.is_key", false,
                        "login_data.pluginMode.is_hidden", false,
                        "login_data.pluginMode.string_value", "true",
                        "login_data.aggregateQuotes.is_key", false,
                        "login_data.aggregateQuotes.is_hidden", false,
                        "login_data.aggregateQuotes.string_value", "false",
                        "login_data.displayImpliedSize.is_key", false,
                        "login_data.displayImpliedSize.is_hidden", false,
                        "login_data.displayImpliedSize.string_value", "false",
                        "login_data.convertToMarketOnReject.is_key", false,
                        "login_data.convertToMarketOnReject.is_hidden", false,
                        "login_data.convertToMarketOnReject.string_value", "false",
                        "login_data.convertBracketStopToMarketOnReject.is_key", false,
                        "login_data.convertBracketStopToMarketOnReject.is_hidden", false,
                        "login_data.convertBracketStopToMarketOnReject.string_value", "false",

                        "type", "adapter_connect"
                    ));
                else
                    Send(JsonBuilder.BuildJson(
                        "provider_name", WELTENO_PROVIDER_NAME,
                        "login_data.username.is_key", false,
                        "login_data.username.is_hidden", false,
                        "login_data.username.string_value", AppMain.PUB_oLoginDetails.MKT.sUser,
                        "login_data.password.is_key", false,
                        "login_data.password.is_hidden", true,
                        "login_data.password.string_value", AppMain.PUB_oLoginDetails.MKT.sPwduEnc,
                        "login_data.gateway.is_key", false,
                        "login_data.gateway.is_hidden", false,
                        "login_data.gateway.string_value", AppMain.PUB_oLoginDetails.MKT.sGateway,
                        "login_data.system.is_key", false,
                        "login_data.system.is_hidden", false,
                        "login_data.system.string_value", AppMain.PUB_oLoginDetails.MKT.sSystem,
                        "login_data.pluginMode.is_key", false,
                        "login_data.pluginMode.is_hidden", false,
                        "login_data.pluginMode.string_value", "true",
                        "login_data.aggregateQuotes.is_key", false,
                        "login_data.aggregateQuotes.is_hidden", false,
                        "login_data.aggregateQuotes.string_value", "false",
                        "login_data.displayImpliedSize.is_key", false,
                        "login_data.displayImpliedSize.is_hidden", false,
                        "login_data.displayImpliedSize.string_value", "false",
                        "login_data.convertToMarketOnReject.is_key", false,
                        "login_data.convertToMarketOnReject.is_hidden", false,
                        "login_data.convertToMarketOnReject.string_value", "false",
                        "login_data.convertBracketStopToMarketOnReject.is_key", false,
                        "login_data.convertBracketStopToMarketOnReject.is_hidden", false,
                        "login_data.convertBracketStopToMarketOnReject.string_value", "false",
                        "type", "adapter_connect"
                    ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Asks the engine to draw the chart into the window's EmbedOn control at offset 0,0, with
        /// the control's width and a height 17 pixels greater. Saved chart settings are included
        /// when they parse as a byte array.
        /// </summary>
        public void EmbedChart(OrderFlow oFlow)
        {
            try
            {
                
                if (oFlow == null)
                    return;

                // The window is marked as embedded before the request is sent, whether or not the
                // send later succeeds.
                oFlow.SetEmdedStatus(true);

                if (!string.IsNullOrEmpty(oFlow.ChartSettings))
                {
                    // Settings that do not parse are cleared, so the next embed sends the request
                    // without them instead of failing on them again.
                    var arrData = JsonBuilder.ParseByteArrayString(oFlow.ChartSettings);
                    if (arrData==null)
                        oFlow.ChartSettings = null;
                    else
                    {
                        // The settings path returns right after sending, so only one embed request
                        // is ever sent per call.
                        Send(JsonBuilder.BuildJson(
                            "alias", oFlow.Symbol + "." + oFlow.Exchange + "@WELTENO#" + oFlow.ThisHandle.ToString(),
                            "hwnd", oFlow.EmbedOn.Handle,
                            "x", 0,
                            "y", 0,
                            "width", oFlow.EmbedOn.Width,
                            "height", oFlow.EmbedOn.Height + 17,
                            "chart_settings", arrData,
                            "type", "chart_embed"
                        ));
                        return;
                    }
                }

                Send(JsonBuilder.BuildJson(
                    "alias", oFlow.Symbol + "." + oFlow.Exchange + "@WELTENO#" + oFlow.ThisHandle.ToString(),
                    "hwnd", oFlow.EmbedOn.Handle,
                    "x", 0,
                    "y", 0,
                    "width", oFlow.EmbedOn.Width,
                    "height", oFlow.EmbedOn.Height + 17,
                    "type", "chart_embed"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Asks the engine to drop the instrument for this window's alias. There is no catch here,
        /// so a null window throws to the caller before Send is reached.
        /// </summary>
        public void UnSubscribeSymbol(OrderFlow oOF)
        {
            Send(JsonBuilder.BuildJson(
                "alias", oOF.Symbol + "." + oOF.Exchange + "@WELTENO#" + oOF.ThisHandle.ToString(),
                "type", "instrument_unsubcribe"
            ));
        }

        public void HideChart(OrderFlow oOF)
        {
            Send(JsonBuilder.BuildJson(
                "alias", oOF.Symbol + "." + oOF.Exchange + "@WELTENO#" + oOF.ThisHandle.ToString(),
                "type", "chart_hide"
            ));
        }

        /// <summary>
        /// Subscribes to the window's symbol with one hour of history: 3600000000000 ns is 3600
        /// seconds. The symbol is sent as Symbol#handle so an instrument_not_found reply can be
        /// traced back through GetOFFromSymbol, and the engine replies to success with
        /// instrument_added.
        /// </summary>
        public void SubscribeForSymbol(OrderFlow oOF)
        {
            try
            {
                Send(JsonBuilder.BuildJson(
                    "symbol", oOF.Symbol + "#" + oOF.ThisHandle.ToString(),
                    "exchange", oOF.Exchange,
                    "instrument_type", "@WELTENO",
                    "historical_duration_in_nanoseconds", 3600000000000L,
                    "type", "instrument_subcribe"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Replaces the chart's old alias with the new one. Both aliases use the same handle, so
        /// the window keeps its identity, and SymbolPrev and ExchangePrev must already hold the
        /// previous values.
        /// </summary>
        public void SwitchSymbol(OrderFlow oOF)
        {
            try
            {
                Send(JsonBuilder.BuildJson(
                    "alias_to_replace", oOF.SymbolPrev + "." + oOF.ExchangePrev + "@WELTENO#" + oOF.ThisHandle.ToString(),
                    "new_alias", oOF.Symbol + "." + oOF.Exchange + "@WELTENO#" + oOF.ThisHandle.ToString(),
                    "type", "chart_swap"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The engine answers with save_chart_settings_server_response, which UpdateMsg hands to
        /// the window's GotChartData.
        /// </summary>
        public void GetChartSettings(OrderFlow oOF)
        {
            try
            {
                Send(JsonBuilder.BuildJson(
                    "alias", oOF.Symbol + "." + oOF.Exchange + "@WELTENO#" + oOF.ThisHandle.ToString(),
                    "type", "save_chart_settings_client_request"
                ));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Connects like Connect, but splits the stream into messages by counting braces instead of
        /// by lines, and adds guards against oversized or stalled partial messages. It also starts
        /// the engine login once the reader thread is running.
        /// </summary>
        public void Connect_2()
        {
            try
            {
                // The constructor connects synchronously, and a failure is reported through
                // SendErrorMsg without a retry.
                PRI_oClient = new TcpClient(SRVR, PRI_iPort);
                PRI_oStream = PRI_oClient.GetStream();

                Thread receiveThread = new Thread(() =>
                {
                    // The buffer, depth counter and string flag all live in the reader thread, so
                    // they are never shared with other threads.
                    byte[] buffer = new byte[4096];
                    StringBuilder messageBuffer = new StringBuilder();
                    // Counts open braces outside strings; when it returns to 0, the buffered text
                    // is treated as one complete message.
                    int braceDepth = 0;
                    // Toggled at each quote that is not preceded by a backslash, so braces inside
                    // string values are not counted.
                    bool inString = false;

                    // Guard against stalled, unbalanced messages
                    DateTime partialStartUtc = DateTime.UtcNow;
                    // Absolute max size the buffer can grow to even if still unbalanced.
                    const int maxBufferedChars = 10_000_000;
                    // If we've been accumulating > this duration with unbalanced braces, abort the message.
                    var stallTimeout = TimeSpan.FromSeconds(10);

                    try
                    {
                        while (true)
                        {
                            // Read blocks until data arrives, so the watchdog checks below run
                            // only after a read returns.
                            int bytesRead = PRI_oStream.Read(buffer, 0, buffer.Length);
                            if (bytesRead > 0)
                            {
                                // Each chunk is decoded on its own before its characters are
                                // scanned one by one.
                                string chunk = Encoding.UTF8.GetString(buffer, 0, bytesRead);

                                foreach (char c in chunk)
                                {
                                    // The stall clock starts at the first character of each new
                                    // message.
                                    if (messageBuffer.Length == 0)
                                        partialStartUtc = DateTime.UtcNow;
                                    messageBuffer.Append(c);

                                    if (c == '\"')
                                    {
                                        if (messageBuffer.Length < 2 || messageBuffer[messageBuffer.Length - 2] != '\\')
                                            inString = !inString;
                                    }

                                    if (!inString)
                                    {
                                        if (c == '{') braceDepth++;
                                        else if (c == '}') braceDepth--;
                                    }

                                    // A complete JSON object is formed
                                    if (braceDepth == 0 && messageBuffer.Length > 0)
                                    {
                                        // Any character seen while the depth is 0, such as the
                                        // newline between two objects, is flushed on its own and
                                        // passed to UpdateMsg as its own message.
                                        string completeJson = messageBuffer.ToString();
                                        messageBuffer.Clear();
                                        UpdateMsg(completeJson);
                                    }
                                }
                            }

                            // Watchdogs while we're mid-message

                            // If the accumulation got absurdly large (shouldn't happen, but just in case)…
                            if (maxBufferedChars > 0 && messageBuffer.Length > maxBufferedChars)
                            {
                                // Past 10,000,000 buffered characters, the partial message is
                                // dropped and the depth reset, and the drop is logged without
                                // being shown.
                                messageBuffer.Clear();
                                braceDepth = 0;
                                AppMain.PUB_oCommonFuns.addToLogSilent(new Exception("JSON parse error: malformed"));
                            }

                            // If we have any unclosed object for longer than the timeout, abort the message.
                            if (braceDepth > 0)
                            {
                                // An object still open more than 10 seconds after its first
                                // character is dropped. Because this check follows a read, the
                                // drop happens only when further data arrives.
                                if (DateTime.UtcNow - partialStartUtc > stallTimeout)
                                {
                                    messageBuffer.Clear();
                                    braceDepth = 0;
                                    inString = false; // ensure we don't keep parity weirdness
                                    AppMain.PUB_oCommonFuns.addToLogSilent(new Exception("JSON parse timeout: braces never balanced"));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppMain.PUB_oCommonFuns.addToLogSilent(ex);
                    }
                });

                // Background threads do not keep the process alive at exit.
                receiveThread.IsBackground = true;
                receiveThread.Start();

                // The login is queued after the reader has started, so the reply cannot arrive
                // before anything is reading it.
                Task.Run(BMLogin);
            }
            catch (Exception error)
            {
                SendErrorMsg("Connection error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Opens the socket to the engine's port and starts a background reader that hands each
        /// line to UpdateMsg, matching the newline that Send2 appends to each message. It then
        /// sends the engine login on the thread pool.
        /// </summary>
        public void Connect()
        {
            try
            {
                PRI_oClient = new TcpClient(SRVR, PRI_iPort);
                PRI_oStream = PRI_oClient.GetStream();

                Thread receiveThread = new Thread(() =>
                {
                    try
                    {
                        // Disposing the reader at the end of the loop also closes the shared
                        // stream.
                        using (var reader = new StreamReader(PRI_oStream, Encoding.UTF8))
                        {
                            string sValue;
                            // ReadLine returns null when the engine closes the connection, which
                            // ends the loop and the thread.
                            while ((sValue = reader.ReadLine()) != null)
                            {
                                UpdateMsg(sValue);
                            }
                        }
                    }
                    catch (IOException ioEx)
                    {
                        // Only IOException is caught here; exceptions thrown inside UpdateMsg are
                        // already caught there.
                        AppMain.PUB_oCommonFuns.addToLogSilent(ioEx);
                    }
                });

                receiveThread.IsBackground = true;
                receiveThread.Start();

                // Starting the login after the reader thread ensures its reply will be read.
                Task.Run(BMLogin);
            }
            catch (Exception error)
            {
                SendErrorMsg("Connection error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Opens the socket the same way, but hands each raw decoded chunk to UpdateMsg as one
        /// message, with no framing by lines or braces.
        /// </summary>
        public void Connect_0()
        {
            try
            {
                PRI_oClient = new TcpClient(SRVR, PRI_iPort);
                PRI_oStream = PRI_oClient.GetStream();

                // To read the server's response
                Thread receiveThread = new Thread(() =>
                {
                    byte[] buffer = new byte[4096];
                    try
                    {
                        while (true)
                        {
                            {
                                // Read returns 0 at end of stream; the loop then spins with no
                                // data and no exit.
                                int bytesRead = PRI_oStream.Read(buffer, 0, buffer.Length);
                                if (bytesRead > 0)
                                {
                                    string chunk = Encoding.UTF8.GetString(buffer, 0, bytesRead);
                                    UpdateMsg(chunk);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppMain.PUB_oCommonFuns.addToLogSilent(ex);
                    }
                });

                receiveThread.IsBackground = true;
                receiveThread.Start();

                Task.Run(BMLogin);
            }
            catch (Exception error)
            {
                SendErrorMsg("Connection error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Sends the engine login. Any failure is reported as a connection error, although
        /// SendBMLogin also catches its own exceptions.
        /// </summary>
        public void BMLogin()
        {
            try
            {
                OmneConnDetails.LogIfEnabled("Sending BM Login Rq=>");
                SendBMLogin();
            }
            catch (Exception error)
            {
                SendErrorMsg("Connection error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Logs the outgoing message and queues the socket write on the thread pool, so callers
        /// never block on the network.
        /// </summary>
        public void Send(string sJsonText)
        {
            try
            {
                // Both login requests are caught by this test, the engine login through hmac and
                // the trading login through password, so credentials and signatures never reach
                // the log.
                bool bSensitive = sJsonText != null &&
                    (sJsonText.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 || sJsonText.Contains("hmac"));
                OmneConnDetails.LogIfEnabled("OF: Sending: " + (bSensitive ? "[login request]" : sJsonText));
                // Each message gets its own task, so the write order between messages sent close
                // together is left to the scheduler.
                Task.Run(() => Send2(sJsonText));
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                SendErrorMsg("Bookmap not available.");
                PRI_bBMDown = true;
            }
        }
        /// <summary>
        /// Writes one message as UTF-8 followed by a newline, which the reader's line-based framing
        /// in Connect relies on. Empty messages, or calls made before Connect has set the stream,
        /// are dropped without notice.
        /// </summary>
        public void Send2(string jsonText)
        {
            try
            {
                // Any write failure reports the engine as unavailable and marks it down, which
                // silences later non-forced errors.
                if (string.IsNullOrWhiteSpace(jsonText) || PRI_oStream == null)
                    return;

                // 1) Convert
                byte[] buffer = Encoding.UTF8.GetBytes(jsonText + "\n");

                // 2) Send
                PRI_oStream.Write(buffer, 0, buffer.Length);

                OmneConnDetails.LogIfEnabled("OF: *Sent*");
            }
            catch (Exception error)
            {
               
                AppMain.PUB_oCommonFuns.addToLogSilent(error);
                SendErrorMsg("Bookmap not available.");
                PRI_bBMDown = true;
            }
        }

        /// <summary>
        /// Closes the stream and the socket first, which ends the reader loop, then kills the
        /// engine and disposes the stdout log.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                PRI_oStream?.Close();
                PRI_oClient?.Close();
                // Kill throws if the process has already exited, and that lands in the catch
                // below, so the logger is then left open.
                PRI_oProcess?.Kill();
                PRI_oLogger?.Dispose();
                OmneConnDetails.LogIfEnabled("Client disconnected.");
            }
            catch (Exception error)
            {
                SendErrorMsg("Connection error: " + error.Message);
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Kills only the engine process and leaves the socket and the log to be cleaned up when
        /// the process ends.
        /// </summary>
        public void ShutdownFast()
        {
            try
            {
                PRI_oProcess?.Kill();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e);
            }
        }
    }
}
