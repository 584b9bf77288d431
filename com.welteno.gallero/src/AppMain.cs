using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// Application-wide state: the command line, the singletons (connection, stores, handlers,
    /// main frame), the open windows and the shared helpers for keys, tokens and dates.
    /// </summary>
    public static class AppMain
    {
        #region Constants

        public const string PUE_sAPP_NAME = "Welteno Trader Pro";
        public const string PUE_sFRD_TITLE_REVISION_NUMBER = "17.109.0.0";
        public const string APP_VERSION = PUE_sFRD_TITLE_REVISION_NUMBER;
        public const string CI_MANUAL_TRADE_ROUTE = "manual";
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_PARENTNOTIFY = 0x0210;

        /// <summary>
        /// Joins the IB id and the account id into an account key, and the exchange and the symbol
        /// into a token.
        /// </summary>
        private const char ACC_KEY_SEP = '\u001F';
        private const char TOKEN_SEP = '\u001E';

        /// <summary>
        /// Store notification codes (NotifyMsg.iMessage) under the names the charts use.
        /// </summary>
        public enum PUB_OMNE_MSG
        {
            OM_ORDER_MSG = NotifyMsg.ORDER,
            OM_FILL_MSG = NotifyMsg.FILL,
            OM_PNL_MSG = NotifyMsg.POSITION,
            OM_MARKET_MSG = NotifyMsg.MRKT_INFO,
            OM_ACCOUNT_MSG = NotifyMsg.ACCOUNTPNL,
            OM_ACCOUNT_MSG_UPDATE = NotifyMsg.ACCOUNTRMS,
            OM_CE_ADD_ACCOUNT_MSG = NotifyMsg.ACCOUNTNEW,
            OM_CE_CH_ACCOUNT_MSG = NotifyMsg.ACCOUNTMOD,
            OM_MARKET_SUMMARY_MSG = NotifyMsg.MRKT_IMG,
            OM_GET_EXCHANGE_MSG = NotifyMsg.EXCHNEW,
            OM_GET_ROUTE_MSG = NotifyMsg.ROUTENEW
        }

        #endregion

        #region Command line

        public static string PUB_sAUser;
        public static string PUB_sAPwd;
        public static string PUB_sASystem;
        public static string PUB_sAGateway;
        public static bool PUB_bADisable;
        public static string PUB_sAUser_Md;
        public static string PUB_sAPwd_Md;
        public static string PUB_sASystem_Md;
        public static string PUB_sAGateway_Md;
        public static bool PUB_bADisable_Md;
        public static bool PUB_bAClient;
        public static bool PUB_bAHost;
        public static bool PUB_bSld;
        public static bool PUB_bARemember;
        public static bool PUB_bSkipSettings;
        public static bool PUB_bARtu;
        public static bool PUB_bAgg;
        public static string PUB_sAVersion;
        public static bool PUB_bPId;
        public static string PUB_sPId;
        public static string PUB_sLogFile;
        /// <summary>
        /// Set when the command line gives a user, password, system and gateway: the login runs
        /// straight from them behind the splash screen, without the login window.
        /// </summary>
        public static bool PUB_bAlternatePathway;

        #endregion

        #region State

        public static bool PUB_bEnableLogging;
        public static bool PUB_bDecimalOnly;
        public static bool PUB_bLoggedIn;
        public static bool PUB_bLoginComplete;
        public static bool PUB_bLogout;
        public static bool PUB_bForceLogout;
        public static bool PUB_bLoginButtonPressed;
        public static bool PUB_bIsLowerSettingsLoaded;
        public static bool PUB_bSyncTime;
        public static bool PUB_bSyncOnce;
        public static bool PUB_bExitAppNoLoop;
        public static bool PUB_bShowUpgradeConf;
        public static bool PUB_bIsRunning;
        public static bool PUB_bWin8OrHigh;
        public static bool PUB_bIs96dpi = true;
        public static float PUB_fDpiYMul = 1F;
        public static double PUB_dScaleDPI = 1.0;
        public static string PUB_sBuild = PUE_sFRD_TITLE_REVISION_NUMBER;
        public static string PUB_sHostName;
        public static string PUB_sBaseNameSpaceName = "gallero.src.com.welteno.gallero";
        public static Assembly PUB_oAssembly = typeof(AppMain).Assembly;
        public static Icon PUB_oAppIcon;
        public static Image[] PUB_oLEDs;
        public static List<string> PUB_oMacAddress = new List<string>();
        public static ColorDialog PUB_oColor = new ColorDialog();

        #endregion

        #region Singletons

        public static CommonImpls PUB_oCommonFuns = new CommonImpls();
        public static GlobalOptions PUB_oGlobalOptions;
        public static GlobalOptions PUB_oDefGlobalOptions;
        public static OmneConnDetails PUB_oOmneConn;
        public static OmneConnDetails PUB_oZenberixConn;
        public static LoginDetails PUB_oLoginDetails;
        public static MainFrame PUB_oMainFrame;
        public static Login PUB_oLoginWindow;
        public static IconForm PUB_oIconForm;

        public static AccountsStore PUB_oAccountStore;
        public static AccountsStore PUB_oAccountStoreRef;
        public static OrderStore PUB_oOrderStore;
        public static PositionStore PUB_oPositionStore;
        public static PositionStore PUB_oRMSProductStore;
        public static MarketDataStore PUB_oMarketStore;
        public static FillStore PUB_oFillStore;
        public static ProductStore PUB_oProductStore;
        public static ExchangeStore PUB_oExchangeStore;
        public static IBStore PUB_oIBStore;
        public static IBProductStore PUB_oIBProductStore;
        public static FCMStore PUB_oFCMStore;
        public static CFStore PUB_oCFStore;
        public static FCMProductStore PUB_oFCMProductStore;
        public static CFProductStore PUB_oCFProductStore;
        public static AlertStore PUB_oAlertStore;
        public static NoTradeSymbolStore PUB_oNTSStoreAcc;
        public static NoTradeSymbolStore PUB_oNTSStoreIB;
        public static NoTradeSymbolStore PUB_oNTSStoreFCM;
        public static SMACProductStore PUB_oSMACProductStoreAcc;
        public static SMACProductStore PUB_oSMACProductStoreIB;
        public static SMACProductStore PUB_oSMACProductStoreFCM;

        public static LoginInfo PUB_oLoginInfoHandler;
        public static LoginIBInfo PUB_oLoginIbHandler;
        public static LoginFcmInfo PUB_oLoginFcmHandler;
        public static LoginGetSymbolDetails PUB_oLoginSymbHandler;
        public static FCMLimitsInfo PUB_oFCMLimHandler;
        public static CFLimitsInfo PUB_oCFLimHandler;
        public static AggregatorInfo PUB_oAggInfoHandler;
        public static EntitlementInfo PUB_oEntitlementInfo;
        public static EntitlementStatusInfo PUB_oEntitlementStatusInfo;
        public static EntitlementFirmInfo PUB_oFirmEntitlementInfo;
        public static ExchangeResponse PUB_oExchangeResponse;
        public static AccountsResponse PUB_oAccountResponse;
        public static WOResponse PUB_oWOResponse;
        public static PosResponse PUB_oPosResponse;
        public static FillResponse PUB_oFillResponse;
        public static ProductResponse PUB_oProductResponse;
        public static RMSProductResponse PUB_oRMSProdResponse;
        public static DripInfo PUB_oDripInfoHandler;
        public static IndicatorInfo PUB_oIndInfoHandler;
        public static RestrictionInfo PUB_oRestrictionInfo;
        public static CountryAndStateInfo PUB_oCountryAndStateInfo;
        public static RepositoryHandler PUB_oRepositoryHandler;

        public static IntBrdcastWatcher PUB_oIntElseRoutineHandler;
        public static RMSWatcher PUB_oRMSElseRoutineHandler;
        public static BrdcastWatcher PUB_oBrdElseRoutineHandler;
        public static EvtBrdcastWatcher PUB_oEVTElseRoutineHandler;
        public static UserWatcher PUB_oUserWatcher;
        public static TickTableWatcher PUB_oTickTableWatcher;
        public static MarketModeWatcher PUB_oMarketModeHandler;

        public static ConnectionListener PUB_oListenerINT;
        public static ConnectionListener PUB_oListenerBRD;
        public static ConnectionListener PUB_oListenerRMS;
        public static ConnectionListener PUB_oListenerHIS;
        public static ConnectionListener PUB_oListenerEVT;
        public static ConnectionListener PUB_oListenerREP;
        public static ConnectionListener PUB_oListenerIND;
        public static HeartBeatHandler PUB_oHbeatINT;
        public static HeartBeatHandler PUB_oHbeatBRD;
        public static HeartBeatHandler PUB_oHbeatRMS;
        public static HeartBeatHandler PUB_oHbeatEVT;
        public static HeartBeatHandler PUB_oHbeatREP;
        public static HeartBeatHandler PUB_oHbeatIND;

        public static ConfirmOrder PUB_oConfirmOrder;
        public static AccountFilter PUB_oAccFilter;
        public static UserFilter PUB_oUsrFilter;
        public static Bracket PUB_oBracket;
        public static Commissions PUB_oCommissions;
        public static AlertHistory PUB_oAlertHistory;
        public static ExceptionWatch PUB_oExceptionWatch;
        public static GridLines PUB_oGridLines;

        #endregion

        #region Collections

        public static ArrayList Windows = new ArrayList();
        public static SortedList<string, SavedWindow> PUB_oSvWindows = new SortedList<string, SavedWindow>();
        public static ArrayList PUB_oSavedWindowModels = new ArrayList();
        public static ArrayList PUB_oSavedDefWindowModels = new ArrayList();
        public static ArrayList PUB_oSavedRMSTemplates = new ArrayList();
        public static Dictionary<string, Watch> PUB_oSubs = new Dictionary<string, Watch>();
        public static Hashtable PUB_oSubscriptionsList = new Hashtable();
        public static Hashtable PUB_oSymbolHash = new Hashtable();
        public static Hashtable PUB_oWaveHash = new Hashtable();
        public static Hashtable PUB_oContracts = new Hashtable();
        public static SortedList<string, object> PUB_oUsers = new SortedList<string, object>();
        public static SortedList PUB_oBracketTemplates = new SortedList();
        public static SortedList PUB_oAccountTemplates = new SortedList();
        public static SortedList PUB_oCommissionTemplates = new SortedList();

        #endregion

        #region Start

        /// <summary>
        /// Reads the switches (Updater's /usr= /pwd= ...). Returns true when the process has
        /// nothing more to do (help was asked for).
        /// </summary>
        public static bool ProcessCommandLine()
        {
            string[] sArgs = Environment.GetCommandLineArgs();
            string sValue;
            for (int i = 1; i < sArgs.Length; i++)
            {
                string sArg = sArgs[i];
                if (string.Compare(sArg, Updater.HELP1, true) == 0 || string.Compare(sArg, Updater.HELP2, true) == 0)
                {
                    MessageBox.Show(Updater.USR + "<user> " + Updater.PWD + "<password> " + Updater.SYS + "<system> " + Updater.GWY + "<gateway> " +
                        Updater.DIS + "true " + Updater.USR_MD + "<user> " + Updater.PWD_MD + "<password> " + Updater.SYS_MD + "<system> " +
                        Updater.GWY_MD + "<gateway> " + Updater.DIS_MD + "true " + Updater.CLNT + "true " + Updater.HOST + "true " +
                        Updater.SLD + "true " + Updater.SYNC + "true " + Updater.PID + "<id> " + Updater.REM + "true " + Updater.SKP + "true " +
                        Updater.LOG + "<file> " + Updater.AGG + "true", PUE_sAPP_NAME);
                    return true;
                }
                if ((sValue = GetArg(sArg, Updater.USR)) != null) PUB_sAUser = sValue;
                else if ((sValue = GetArg(sArg, Updater.PWD)) != null) PUB_sAPwd = sValue;
                else if ((sValue = GetArg(sArg, Updater.SYS)) != null) PUB_sASystem = sValue;
                else if ((sValue = GetArg(sArg, Updater.GWY)) != null) PUB_sAGateway = sValue;
                else if ((sValue = GetArg(sArg, Updater.DIS)) != null) PUB_bADisable = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.USR_MD)) != null) PUB_sAUser_Md = sValue;
                else if ((sValue = GetArg(sArg, Updater.PWD_MD)) != null) PUB_sAPwd_Md = sValue;
                else if ((sValue = GetArg(sArg, Updater.SYS_MD)) != null) PUB_sASystem_Md = sValue;
                else if ((sValue = GetArg(sArg, Updater.GWY_MD)) != null) PUB_sAGateway_Md = sValue;
                else if ((sValue = GetArg(sArg, Updater.DIS_MD)) != null) PUB_bADisable_Md = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.CLNT)) != null) PUB_bAClient = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.HOST)) != null) PUB_bAHost = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.SLD)) != null) PUB_bSld = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.SYNC)) != null) PUB_bSyncTime = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.PID)) != null) { PUB_sPId = sValue; PUB_bPId = true; }
                else if ((sValue = GetArg(sArg, Updater.REM)) != null) PUB_bARemember = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.SKP)) != null) PUB_bSkipSettings = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.LOG)) != null) { PUB_sLogFile = sValue; PUB_bEnableLogging = true; }
                else if ((sValue = GetArg(sArg, Updater.RTU)) != null) PUB_bARtu = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.AGG)) != null) PUB_bAgg = IsTrue(sValue);
                else if ((sValue = GetArg(sArg, Updater.VER)) != null) PUB_sAVersion = sValue;
            }

            PUB_bAlternatePathway = PUB_sAUser != null && PUB_sAPwd != null && PUB_sASystem != null && PUB_sAGateway != null;
            return false;
        }

        private static string GetArg(string sArg, string sSwitch)
        {
            if (sArg.StartsWith(sSwitch, StringComparison.OrdinalIgnoreCase))
                return sArg.Substring(sSwitch.Length);
            return null;
        }

        private static bool IsTrue(string sValue)
        {
            return string.Compare(sValue, bool.TrueString, true) == 0;
        }

        /// <summary>
        /// Starts the version named in run_this_update.txt or run_this_version.txt when it is not
        /// this one. Returns true when another version was started.
        /// </summary>
        public static bool RunUpdatedVersion()
        {
            try
            {
                string sUpdate = Updater.GetUpdateToRun();
                if (!string.IsNullOrEmpty(sUpdate))
                {
                    string sPath = StringTable.UPDATEPATH + "\\" + sUpdate;
                    string sApp = sPath + "\\Welteno Trader Pro.exe";
                    if (File.Exists(sApp) && sApp != Application.ExecutablePath)
                        return Updater.RunThisVersion(sPath, PUB_sAUser, PUB_sAPwd, PUB_sASystem, PUB_sAGateway, PUB_bAgg, PUB_bARemember,
                            PUB_bSkipSettings, PUB_sLogFile, true, sUpdate);
                }

                string sVersionApp = Updater.GetVersionToRun();
                if (!string.IsNullOrEmpty(sVersionApp))
                    return Updater.RunThisVersion(Path.GetDirectoryName(sVersionApp), PUB_sAUser, PUB_sAPwd, PUB_sASystem, PUB_sAGateway, PUB_bAgg,
                        PUB_bARemember, PUB_bSkipSettings, PUB_sLogFile, false, null);
                return false;
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }

        /// <summary>
        /// True when updates can be written under the update folder. bShowMsg reports why not.
        /// </summary>
        public static bool CanSelfUpdate(bool bShowMsg)
        {
            try
            {
                Directory.CreateDirectory(StringTable.UPDATEPATH);
                string sTest = Path.Combine(StringTable.UPDATEPATH, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(sTest, string.Empty);
                File.Delete(sTest);
                return true;
            }
            catch (Exception e)
            {
                if (bShowMsg)
                    pMessage("Updates cannot be written to " + StringTable.UPDATEPATH + "\n\n" + e.Message, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Unhandled errors of the UI thread and of other threads go to the log.
        /// </summary>
        public static void TieSomeErrors()
        {
            try
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += delegate (object oSender, ThreadExceptionEventArgs oArgs)
                {
                    PUB_oCommonFuns.addToLog(oArgs.Exception);
                };
                AppDomain.CurrentDomain.UnhandledException += delegate (object oSender, UnhandledExceptionEventArgs oArgs)
                {
                    Exception oEx = oArgs.ExceptionObject as Exception;
                    if (oEx != null)
                        PUB_oCommonFuns.addToLogSilent(oEx, true);
                };
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// Application.Run for the UI thread and the alert windows' threads. Mono's X11 driver is
        /// not safe for several message loops: an expose read on one thread for a window another
        /// thread is painting can throw "Collection was modified", or a null reference from the
        /// window's invalid area; the loop then runs on.
        /// </summary>
        public static void RunMessageLoop()
        {
            while (true)
            {
                try
                {
                    Application.Run();
                    return;
                }
                catch (InvalidOperationException)
                {
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>
        /// Creates the singletons, checks the downloaded omneconfig.tbl version (which ends in
        /// AppMainEntryOnTbl) and runs the message loop until the application exits.
        /// </summary>
        public static void AppMainEntry()
        {
            try
            {
                SetDpi();
                CreateSingletons();

                PUB_oIconForm = new IconForm();
                IntPtr oHandle = PUB_oIconForm.Handle;

                PUB_oMainFrame = new MainFrame();
                PUB_bIsRunning = true;

                new Thread(SystemUpdater.GetTblVersion) { IsBackground = true }.Start();

                RunMessageLoop();
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLog(e);
            }
            finally
            {
                PUB_bIsRunning = false;
            }
        }

        /// <summary>
        /// Runs once the omneconfig.tbl check is over: logs in straight from the command line on
        /// the alternate pathway, else shows the login window.
        /// </summary>
        public static void AppMainEntryOnTbl()
        {
            try
            {
                Splash.CloseForm();

                if (PUB_bAlternatePathway && PUB_oOmneConn.UseAlternatePath())
                    return;

                PUB_bAlternatePathway = false;
                Login.ShowLogin(null, null, false);
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLog(e);
            }
        }

        private static void CreateSingletons()
        {
            PUB_oAppIcon = LoadIcon(PUB_sBaseNameSpaceName + ".Resources.app_icon.ico");
            PUB_oLEDs = new Image[] { MakeLED(Color.White), MakeLED(Color.Yellow), MakeLED(Color.Red), MakeLED(Color.Red, 10), MakeLED(Color.LimeGreen), MakeLED(Color.Black) };
            PUB_sHostName = Dns.GetHostName();
            PUB_oMacAddress = GetMacAddresses();

            PUB_oLoginDetails = new LoginDetails(true);
            PUB_oOmneConn = new OmneConnDetails();
            // Its handle is made here, on the UI thread: the engines' threads post their status
            // changes and environment changes to it (InvokeRequired/BeginInvoke need a handle).
            IntPtr hConn = PUB_oOmneConn.Handle;
            PUB_oZenberixConn = PUB_oOmneConn;

            PUB_oAccountStore = new AccountsStore();
            PUB_oAccountStoreRef = new AccountsStore();
            PUB_oOrderStore = new OrderStore();
            PUB_oPositionStore = new PositionStore(false);
            PUB_oRMSProductStore = new PositionStore(false);
            PUB_oMarketStore = new MarketDataStore();
            PUB_oFillStore = new FillStore();
            PUB_oProductStore = new ProductStore();
            PUB_oExchangeStore = new ExchangeStore();
            PUB_oIBStore = new IBStore();
            PUB_oIBProductStore = new IBProductStore();
            PUB_oFCMStore = new FCMStore();
            PUB_oCFStore = new CFStore();
            PUB_oFCMProductStore = new FCMProductStore();
            PUB_oCFProductStore = new CFProductStore();
            PUB_oAlertStore = new AlertStore();
            PUB_oNTSStoreAcc = new NoTradeSymbolStore();
            PUB_oNTSStoreIB = new NoTradeSymbolStore();
            PUB_oNTSStoreFCM = new NoTradeSymbolStore();
            PUB_oSMACProductStoreAcc = new SMACProductStore();
            PUB_oSMACProductStoreIB = new SMACProductStore();
            PUB_oSMACProductStoreFCM = new SMACProductStore();

            PUB_oLoginInfoHandler = new LoginInfo();
            PUB_oLoginIbHandler = new LoginIBInfo();
            PUB_oLoginFcmHandler = new LoginFcmInfo();
            PUB_oLoginSymbHandler = new LoginGetSymbolDetails();
            PUB_oFCMLimHandler = new FCMLimitsInfo();
            PUB_oCFLimHandler = new CFLimitsInfo();
            PUB_oAggInfoHandler = new AggregatorInfo();
            PUB_oEntitlementInfo = new EntitlementInfo();
            PUB_oEntitlementStatusInfo = new EntitlementStatusInfo();
            PUB_oFirmEntitlementInfo = new EntitlementFirmInfo();
            PUB_oExchangeResponse = new ExchangeResponse();
            PUB_oAccountResponse = new AccountsResponse();
            PUB_oWOResponse = new WOResponse();
            PUB_oPosResponse = new PosResponse();
            PUB_oFillResponse = new FillResponse();
            PUB_oProductResponse = new ProductResponse();
            PUB_oRMSProdResponse = new RMSProductResponse();
            PUB_oDripInfoHandler = new DripInfo();
            PUB_oIndInfoHandler = new IndicatorInfo();
            PUB_oRestrictionInfo = new RestrictionInfo();
            PUB_oCountryAndStateInfo = new CountryAndStateInfo();
            PUB_oRepositoryHandler = new RepositoryHandler();

            PUB_oIntElseRoutineHandler = new IntBrdcastWatcher();
            PUB_oRMSElseRoutineHandler = new RMSWatcher();
            PUB_oBrdElseRoutineHandler = new BrdcastWatcher();
            PUB_oEVTElseRoutineHandler = new EvtBrdcastWatcher();
            PUB_oUserWatcher = new UserWatcher();
            PUB_oTickTableWatcher = new TickTableWatcher();
            PUB_oMarketModeHandler = new MarketModeWatcher();

            PUB_oListenerINT = new ConnectionListener(ConnectionListener.INT);
            PUB_oListenerBRD = new ConnectionListener(ConnectionListener.BRD);
            PUB_oListenerRMS = new ConnectionListener(ConnectionListener.RMS);
            PUB_oListenerHIS = new ConnectionListener(ConnectionListener.HIS);
            PUB_oListenerEVT = new ConnectionListener(ConnectionListener.ECO);
            PUB_oListenerREP = new ConnectionListener(ConnectionListener.REP);
            PUB_oHbeatINT = new HeartBeatHandler();
            PUB_oHbeatBRD = new HeartBeatHandler();
            PUB_oHbeatRMS = new HeartBeatHandler();
            PUB_oHbeatEVT = new HeartBeatHandler();
            PUB_oHbeatREP = new HeartBeatHandler();

            PUB_oConfirmOrder = new ConfirmOrder();
            PUB_oAlertHistory = new AlertHistory();
            PUB_oGridLines = new GridLines();
        }

        private static void SetDpi()
        {
            using (Bitmap oBmp = new Bitmap(1, 1))
            using (Graphics oG = Graphics.FromImage(oBmp))
            {
                PUB_bIs96dpi = oG.DpiX == 96;
                PUB_dScaleDPI = oG.DpiX / 96.0;
                PUB_fDpiYMul = oG.DpiY / 96F;
            }
            Version oVer = Environment.OSVersion.Version;
            PUB_bWin8OrHigh = Environment.OSVersion.Platform == PlatformID.Win32NT &&
                (oVer.Major > 6 || (oVer.Major == 6 && oVer.Minor >= 2));
        }

        private static List<string> GetMacAddresses()
        {
            List<string> oList = new List<string>();
            try
            {
                foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (oNic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;
                    string sMac = oNic.GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(sMac) && !oList.Contains(sMac))
                        oList.Add(sMac);
                }
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
            }
            return oList;
        }

        private static Icon LoadIcon(string sName)
        {
            try
            {
                Stream oStream = PUB_oAssembly.GetManifestResourceStream(sName);
                return oStream == null ? null : new Icon(oStream);
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
                return null;
            }
        }

        private static Image MakeLED(Color oColor, int iSize = 14)
        {
            Bitmap oBmp = new Bitmap(16, 16);
            using (Graphics oG = Graphics.FromImage(oBmp))
            using (SolidBrush oBrush = new SolidBrush(oColor))
            {
                oG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                int iOff = (16 - iSize) / 2;
                oG.FillEllipse(oBrush, iOff, iOff, iSize - 1, iSize - 1);
                oG.DrawEllipse(Pens.Gray, iOff, iOff, iSize - 1, iSize - 1);
            }
            return oBmp;
        }

        #endregion

        #region Messages and screen

        public static DialogResult pMessage(string sMessage)
        {
            return pMessage(sMessage, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult pMessage(string sMessage, MessageBoxIcon oIcon)
        {
            return pMessage(sMessage, MessageBoxButtons.OK, oIcon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult pMessage(string sMessage, MessageBoxButtons oButtons, MessageBoxIcon oIcon = MessageBoxIcon.Question,
                                            MessageBoxDefaultButton oDefault = MessageBoxDefaultButton.Button1)
        {
            try
            {
                Form oOwner = PUB_oMainFrame != null && PUB_oMainFrame.Visible ? (Form)PUB_oMainFrame : null;
                if (oOwner != null && oOwner.InvokeRequired)
                    return (DialogResult)oOwner.Invoke(new Func<DialogResult>(() => ErrorMessage.Show(() => MessageBox.Show(oOwner, sMessage, PUE_sAPP_NAME, oButtons, oIcon, oDefault))));
                if (oOwner != null)
                    return ErrorMessage.Show(() => MessageBox.Show(oOwner, sMessage, PUE_sAPP_NAME, oButtons, oIcon, oDefault));
                return ErrorMessage.Show(() => MessageBox.Show(sMessage, PUE_sAPP_NAME, oButtons, oIcon, oDefault));
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
                return DialogResult.Cancel;
            }
        }

        public static Bitmap GetQuestionIcon()
        {
            return SystemIcons.Question.ToBitmap();
        }

        public static void ShowToolTip(ToolTip oTip, Control oControl, string sText = null)
        {
            try
            {
                if (string.IsNullOrEmpty(sText))
                {
                    oTip.Hide(oControl);
                    oTip.Tag = null;
                    return;
                }
                if (sText == oTip.Tag as string)
                    return;
                oTip.Tag = sText;
                Point oPt = oControl.PointToClient(Cursor.Position);
                oTip.Show(sText, oControl, oPt.X + 12, oPt.Y + 18);
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Screen point just below the control's lower left corner.
        /// </summary>
        public static Point GetScreenLoc(Control oControl)
        {
            return oControl.PointToScreen(new Point(0, oControl.Height));
        }

        /// <summary>
        /// Location that centres oChild over oParent.
        /// </summary>
        public static Point GetScreenMid(Control oParent, Control oChild)
        {
            Rectangle oRc = oParent.RectangleToScreen(oParent.ClientRectangle);
            return new Point(oRc.Left + (oRc.Width - oChild.Width) / 2, oRc.Top + (oRc.Height - oChild.Height) / 2);
        }

        public static void CenterScreen(Screen oScreen, Form oForm)
        {
            Rectangle oRc = (oScreen ?? Screen.PrimaryScreen).WorkingArea;
            oForm.StartPosition = FormStartPosition.Manual;
            oForm.Location = new Point(oRc.Left + (oRc.Width - oForm.Width) / 2, oRc.Top + (oRc.Height - oForm.Height) / 2);
        }

        public static void GoWeb()
        {
            OpenUrl(StringTable.GO_WEB_ADDR);
        }

        public static void GoWebSupport()
        {
            OpenUrl(StringTable.GO_WEB_SUPPORT);
        }

        public static void GoOMNE()
        {
            OpenUrl(StringTable.GO_WEB_ADDR);
        }

        private static void OpenUrl(string sUrl)
        {
            try
            {
                Process.Start(sUrl);
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        public static void SetCulture_EnglishUS()
        {
            CultureInfo oCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = oCulture;
            Thread.CurrentThread.CurrentUICulture = oCulture;
        }

        #endregion

        #region Windows

        public static void AddWindow(Form oForm)
        {
            if (!Windows.Contains(oForm))
                Windows.Add(oForm);
        }

        public static void AddWindowWithoutCheck(Form oForm)
        {
            Windows.Add(oForm);
        }

        public static void RemoveWindow(Form oForm)
        {
            Windows.Remove(oForm);
        }

        public static void ClearAllWindows()
        {
            Windows.Clear();
        }

        /// <summary>
        /// The saved model (default layout) of a window type: the user's, else the default set's.
        /// </summary>
        public static SvWindowData GetWindowModel(Type oType)
        {
            SvWindowData oData = FindModel(PUB_oSavedWindowModels, oType.FullName);
            return oData ?? FindModel(PUB_oSavedDefWindowModels, oType.FullName);
        }

        private static SvWindowData FindModel(ArrayList oModels, string sType)
        {
            if (oModels == null)
                return null;
            foreach (SvWindowData oData in oModels)
            {
                if (oData[SvWindowDataPos.WindowType].ToString() == sType)
                    return oData;
            }
            return null;
        }

        /// <summary>
        /// Stores oData as the model of oType and saves the settings.
        /// </summary>
        public static void SaveModel(SaveSettingsSolo oSolo, SvWindowData oData, Type oType, bool bSilent)
        {
            try
            {
                if (oData == null)
                    return;
                SvWindowData oOld = FindModel(PUB_oSavedWindowModels, oType.FullName);
                if (oOld != null)
                    PUB_oSavedWindowModels.Remove(oOld);
                PUB_oSavedWindowModels.Add(oData);
                MainFrame.SaveWindowsToNetwork();
                if (!bSilent)
                    pMessage("Saved as the default for new windows of this type.");
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Drops the user's model of oType, so new windows take the default layout again.
        /// </summary>
        public static void ApplyDefaultModel(SaveSettingsSolo oSolo, Type oType)
        {
            try
            {
                SvWindowData oOld = FindModel(PUB_oSavedWindowModels, oType.FullName);
                if (oOld == null)
                    return;
                PUB_oSavedWindowModels.Remove(oOld);
                MainFrame.SaveWindowsToNetwork();
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion

        #region Keys and tokens

        /// <summary>
        /// Joins the parts of a key into one token, e.g. exchange and symbol.
        /// </summary>
        public static string generateToken(params string[] asParts)
        {
            return string.Join(TOKEN_SEP.ToString(), asParts);
        }

        /// <summary>
        /// The parts of a token (exchange and symbol for a contract), or null when it is not one.
        /// </summary>
        public static string[] getTextFromToken(string sToken)
        {
            if (sToken == null || sToken.IndexOf(TOKEN_SEP) < 0)
                return null;
            return sToken.Split(TOKEN_SEP);
        }

        public static void AddToContracts(string sExchange, string sSymbol, string sToken)
        {
            if (sExchange == null || sSymbol == null)
                return;
            SortedList oList = PUB_oContracts[sExchange] as SortedList;
            if (oList == null)
            {
                oList = new SortedList();
                PUB_oContracts[sExchange] = oList;
            }
            oList[sSymbol] = sToken;
        }

        public static string GenerateAccKey(string sIBId, string sAccountId)
        {
            return sIBId + ACC_KEY_SEP + sAccountId;
        }

        /// <summary>
        /// Key of the account a message names: IB id (54014) and account id (54008).
        /// </summary>
        public static string GenerateAccKey(OMNM oMnm)
        {
            return GenerateAccKey(oMnm.OMgetDataString(54014, 0), oMnm.OMgetDataString(54008, 0));
        }

        public static string GetAccountId(string sAccKey)
        {
            if (sAccKey == null)
                return null;
            int iPos = sAccKey.IndexOf(ACC_KEY_SEP);
            return iPos < 0 ? sAccKey : sAccKey.Substring(iPos + 1);
        }

        public static string GetAccountIBId(string sAccKey)
        {
            if (sAccKey == null)
                return null;
            int iPos = sAccKey.IndexOf(ACC_KEY_SEP);
            return iPos < 0 ? null : sAccKey.Substring(0, iPos);
        }

        public static string[] GetAllAccounts()
        {
            return PUB_oAccountStore.GetKeys();
        }

        /// <summary>
        /// Account id, followed by the account name (field 1) when it has one of its own.
        /// </summary>
        public static string CreateFormattedAccountId(AccountRecord oAcc)
        {
            return FormatAccountId(oAcc.Get(24), oAcc.Get(1));
        }

        private static string FormatAccountId(string sId, string sName)
        {
            if (string.IsNullOrEmpty(sName) || sName == sId)
                return sId;
            return sId + " - " + sName;
        }

        public static string GetFormattedAccountIdRef(AccountRecord oAcc)
        {
            if (oAcc == null)
                return null;
            string sFormatted = oAcc.Get(60);
            return string.IsNullOrEmpty(sFormatted) ? CreateFormattedAccountId(oAcc) : sFormatted;
        }

        public static string GetFormattedAccountId(string sAccKey)
        {
            AccountRecord oAcc;
            if (sAccKey != null && PUB_oAccountStore != null && PUB_oAccountStore.Contains(sAccKey, out oAcc) && oAcc != null)
                return GetFormattedAccountIdRef(oAcc);
            return GetAccountId(sAccKey);
        }

        /// <summary>
        /// The formatted id the account had under its previous name.
        /// </summary>
        public static string GetFormattedAccountIdOld(string sAccKey, string sOldName)
        {
            return FormatAccountId(GetAccountId(sAccKey), sOldName);
        }

        /// <summary>
        /// FCM users see the journal and the other firm-wide tools.
        /// </summary>
        public static bool IsSpecialPrevileged()
        {
            return PUB_oLoginDetails != null && PUB_oLoginDetails.sUserType == "1";
        }

        #endregion

        #region Login helpers

        /// <summary>
        /// MD5 of the UTF-8 text as dash-separated upper-case hex pairs ("45-79-3D-...").
        /// </summary>
        public static string EncryptDatatoMd5HashAndFormat(string sData)
        {
            if (sData == null)
                return null;
            using (MD5 oMd5 = MD5.Create())
            {
                return BitConverter.ToString(oMd5.ComputeHash(Encoding.UTF8.GetBytes(sData)));
            }
        }

        /// <summary>
        /// The verse's own admin connector: a free port on this machine ("127.0.0.1:port"). Returns
        /// 0 on failure.
        /// </summary>
        public static int GenerateAdminSocket(out string sAdminSocket, string sConnectPoint)
        {
            sAdminSocket = null;
            try
            {
                if (string.IsNullOrEmpty(sConnectPoint))
                    return 0;
                TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
                oListener.Start();
                int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
                oListener.Stop();
                sAdminSocket = IPAddress.Loopback + ":" + iPort;
                return 1;
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        public static int GenerateUserMsg(out string sUserMsg)
        {
            sUserMsg = null;
            try
            {
                sUserMsg = PUE_sAPP_NAME + " " + PUE_sFRD_TITLE_REVISION_NUMBER + " " + Environment.UserName + "@" + Dns.GetHostName();
                return 1;
            }
            catch (Exception e)
            {
                PUB_oCommonFuns.addToLogSilent(e, true);
                return 0;
            }
        }

        #endregion

        #region Dates

        private static readonly DateTime PRI_oEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Abbreviation of the local time zone ("Eastern Standard Time" gives "EST").
        /// </summary>
        public static string GetTimeZone()
        {
            TimeZone oZone = TimeZone.CurrentTimeZone;
            string sName = oZone.IsDaylightSavingTime(DateTime.Now) ? oZone.DaylightName : oZone.StandardName;
            if (string.IsNullOrEmpty(sName))
                return string.Empty;
            if (sName.IndexOf(' ') < 0)
                return sName;
            StringBuilder oSb = new StringBuilder();
            foreach (string sWord in sName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                if (char.IsLetter(sWord[0]))
                    oSb.Append(char.ToUpper(sWord[0]));
            return oSb.ToString();
        }

        /// <summary>
        /// Local time of seconds since the epoch (UTC). An unreadable value gives DateTime.MinValue.
        /// </summary>
        public static DateTime GetPureDateTimeFromBOE(string sSsboe)
        {
            long lSsboe;
            return GetPureDateTimeFromBOE(sSsboe, out lSsboe);
        }

        public static DateTime GetPureDateTimeFromBOE(string sSsboe, out long lSsboe)
        {
            if (!long.TryParse(sSsboe, out lSsboe))
                return DateTime.MinValue;
            return PRI_oEpoch.AddSeconds(lSsboe).ToLocalTime();
        }

        public static DateTime GetPureDateTimeFromBOE_QB(string sSsboe)
        {
            return GetPureDateTimeFromBOE(sSsboe);
        }

        public static string GetDateTimeFromBOE(string sSsboe)
        {
            return GetDateTimeFromBOE(sSsboe, "MM/dd/yyyy HH:mm:ss");
        }

        public static string GetDateTimeFromBOE(string sSsboe, string sFormat)
        {
            DateTime oDt = GetPureDateTimeFromBOE(sSsboe);
            return oDt == DateTime.MinValue ? string.Empty : oDt.ToString(sFormat, CultureInfo.InvariantCulture);
        }

        public static string GetTimeFromBOE(string sSsboe)
        {
            return GetDateTimeFromBOE(sSsboe, "HH:mm:ss");
        }

        public static string getSsboeFromDate(DateTime oDate)
        {
            return ((long)(oDate.ToUniversalTime() - PRI_oEpoch).TotalSeconds).ToString();
        }

        /// <summary>
        /// Last trade time (53560, seconds since the epoch) as local time.
        /// </summary>
        public static string GetTradeTimeInLocal(OMNM oMnm)
        {
            if (oMnm.OMgetFieldCount(53560) == 0)
                return null;
            return GetDateTimeFromBOE(oMnm.OMgetDataString(53560, 0));
        }

        /// <summary>
        /// Server seconds since midnight (UTC) to local seconds since midnight.
        /// </summary>
        public static int ConvertSSMToLocal(int iSSM)
        {
            int iOffset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalSeconds;
            return ((iSSM + iOffset) % 86400 + 86400) % 86400;
        }

        /// <summary>
        /// Server seconds since midnight (UTC) of today to seconds since the epoch.
        /// </summary>
        public static string ConvertSSMToSsboe(string sSSM)
        {
            int iSSM;
            if (!int.TryParse(sSSM, out iSSM))
                return sSSM;
            DateTime oMidnight = DateTime.UtcNow.Date;
            return ((long)(oMidnight - PRI_oEpoch).TotalSeconds + iSSM).ToString();
        }

        public static bool FormatDate(string sDate, string sFormat, out DateTime oDate)
        {
            return DateTime.TryParseExact(sDate, sFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out oDate);
        }

        /// <summary>
        /// CCYYMMDD as MM/dd/yyyy; anything else is returned as it is.
        /// </summary>
        public static string ParseDateCCYYMMDD(string sDate)
        {
            DateTime oDate;
            if (!FormatDate(sDate, "yyyyMMdd", out oDate))
                return sDate;
            return oDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CCYYMMDD as the expiry month ("DEC24").
        /// </summary>
        public static string GetExpiryMonth(string sDate)
        {
            DateTime oDate;
            if (!FormatDate(sDate, "yyyyMMdd", out oDate))
                return sDate;
            return oDate.ToString("MMMyy", CultureInfo.InvariantCulture).ToUpper();
        }

        public static string GetSettlementDate(string sDate)
        {
            return ParseDateCCYYMMDD(sDate);
        }

        #endregion
    }
}
