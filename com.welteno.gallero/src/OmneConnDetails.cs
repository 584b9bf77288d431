/*
 * Tracks the login of several stream-engine connections (order, price, RMS, history, repository,
 * event trade, indicator) and decides when the whole set is up. Login callbacks reach
 * LoginSuccess, which moves to the UI thread and flips a per-connection flag from false to true.
 * It then calls SetCount, which compares a running total with GetConnectionCount and, once the
 * total is reached, starts plugins, timers and alert homes or takes a lighter reconnect path. Most
 * engines, plugins and counters are static fields, so every instance shares them. GetChannelInfo
 * and LogChannelInfo build a text dump of the engines and channels for diagnostics.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace com.welteno.gallero
{
    [Serializable]
    public partial class OmneConnDetails : Phoenix, com.prideren.omne.ose.WatchCb, com.prideren.omne.ose.RqCb, IUpdateSettings
    {
        /// <summary>
        /// Shared verse object; GetChannelInfo skips its verse and admin-client sections while it
        /// is null, and InitMktPlugin passes it to the price plugin constructor.
        /// </summary>
        private static com.prideren.omne.om.OMNEVerse PRI_oOVerse = null;

        /// <summary>
        /// Static engines shared by all instances; GetChannelInfo reports each one that is
        /// non-null, and CloseOrderChannel2 closes or reopens the channels of five of them, leaving
        /// the event and indicator engines alone.
        /// </summary>
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oIntOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oHisOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oBrdOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oRMSOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oEvtOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oRepOStreamEngine = null;
        private static com.prideren.omne.ose.OmneStreamEngine PRI_oIndOStreamEngine = null;

        private static com.prideren.omne.om.OMQueueDeviceInfo PRI_oBRDDevice;
        private static com.prideren.omne.om.OMQueueDeviceInfo PRI_oRMSDevice;

        private static com.prideren.omne.om.OMPageEnc PRI_oPageEnc;
        /// <summary>
        /// Set by LogChannelInfo after its first dump, so each instance writes the channel info to
        /// the log at most once.
        /// </summary>
        private bool PRI_bChannelInfo = false;
        private bool PRI_bDiffSystem = false;
        private bool PRI_bHost;
        private bool PRI_bHosting = false;
        private bool PRI_bSwitchTxp = false;
        private bool PRI_bSwitching = false;
        private bool PRI_bClient;
        private bool PRI_bDenyData;
        private bool PRI_bDenyOrder;
        private bool PRI_bAdvancedEnabled = false;

        /// <summary>
        /// Market-side display values, exposed read-only through the Mkt*Disp properties; the Ord*
        /// fields below mirror them for the order side.
        /// </summary>
        private string PRI_sMktSystemDisp = null;
        private int PRI_iMktSystemDisp = 0;
        private string PRI_sMktGwyDisp = null;
        private string PRI_sMktUsrDisp = null;
        private string PRI_sMktPwdDisp = null;

        private int PRI_iOrdSystemDisp = 0;
        private string PRI_sOrdSystemDisp = null;
        private string PRI_sOrdGwyDisp = null;
        private string PRI_sOrdUsrDisp = null;
        private string PRI_sOrdPwdDisp = null;

        /// <summary>
        /// Connection labels: UpdateLoginStatus2 prints them in the splash message, and
        /// LoginSuccess matches contexts of the form "Login_" followed by one of these names.
        /// </summary>
        private const string INTERACTIVE = "Order";
        private const string BROADCAST = "Price";
        private const string EVENTTRADE = "EventTrade";
        private const string REPOSITORY = "Repository";
        private const string INDICATOR = "Indicator";
        private const string RMS = "RMS";
        private const string ADMIN = "Admin";
        private const string HISTORY = "History";

        private const string ENV_MKT = "system";
        private const string ENV_ORD = "order";

        /// <summary>
        /// Number of counted logins so far; SetCount increments it and compares it with
        /// GetConnectionCount to detect that all expected connections are up.
        /// </summary>
        private int PRI_iCount = 0;
        private static bool PRI_bReconnected = false;

        private static String PRI_sLocalAddress;

        private com.prideren.omne.om.OMTbl PRI_oOMTbl;
        private string PRI_sProxy;

        private static System.Windows.Forms.Timer PRI_oTimer = null;
        private static System.Windows.Forms.Timer PRI_oLoginTimer = null;
        private bool PRI_bBRDPolled = false;
        private bool PRI_bOBPolled = false;
        private bool PRI_bCHPolled = false;

        //by definition, "Not logged in" == false. Again.
        private Nullable<bool> PRI_bLoginREP = null;
        /// <summary>
        /// Each login flag has three states that AppendNext reads: null is listed plainly as
        /// pending, false is listed with a trailing asterisk, and true is left out. LoginSuccess
        /// moves a flag only from false to true.
        /// </summary>
        private Nullable<bool> PRI_bLoginINT = null;
        private Nullable<bool> PRI_bLoginIND = null;

        private Nullable<bool> PRI_bLoginBRD = null;
        private Nullable<bool> PRI_bLoginEVT = null;
        private Nullable<bool> PRI_bLoginRMS = null;
        private Nullable<bool> PRI_bLoginHIS = null;

        private System.Windows.Forms.Timer PRI_oTmTime = null;
        private static System.Windows.Forms.Timer PRI_oTmQuotes = null;

        private static bool PRI_bRMSReCxt = false;
        private static bool PRI_bHisReCxt = false;
        public static Double PUB_dFreeSpaceMB = -1;

        public static event TimeHandler OnTime;
        public static event Action OnPolledChanged;
        public static event StatusChangeHandler OnStatusChange;

        private static System.Globalization.DateTimeFormatInfo PRI_oTimeFormatInfo;
        private static String PRI_sTimeFormat;

        private static int PRI_iRMSStatus = 0;
        private static int PRI_iINTStatus = 0;
        private static int PRI_iHisStatus = 0;
        private static int PRI_iMarketStatus = 0;
        private static int PRI_iIndStatus = 0;
        private static int PRI_iRepStatus = 0;

        private static int PRI_iBRDQueuedSecs;
        private static int PRI_iA_BRDQueuedSecs2;
        private static int PRI_iA_BRDQueuedSecs;
        private static int PRI_iRMSQueuedSecs;
        /// <summary>
        /// Backing value for IsYellowLEDOn.
        /// </summary>
        private static bool PRI_bYellowLED;
        /// <summary>
        /// Backing value for BufferedMsgCount, which returns it as a string.
        /// </summary>
        private static long PRI_iBuffered;
        private const int QUEUE_MAX_MSG = 200;
        private const int QUEUE_MAX_TIME = 5;
        private const int QUEUE_MAX_TIME_RMS = 10;

        private const int A_QUEUE_MAX_MSG = 500;
        private const int A_QUEUE_MAX_TIME = 3;
        private const int A_QUEUE_MAX_TIME2 = 9;
        private const int A_QUEUE_MAX_TIME3 = 30;
        private const int A_QUEUE_MAX_MSG2 = 1000;

        public static bool IsYellowLEDOn
        {
            get
            {
                return PRI_bYellowLED;
            }
        }

        public static String BufferedMsgCount
        {
            get
            {
                return PRI_iBuffered.ToString();
            }
        }

        public static bool Reconnected
        {
            get
            {
                return PRI_bReconnected;
            }
            set
            {
                PRI_bReconnected = value;
            }
        }

        /// <summary>
        /// True only when the quote timer exists and is currently enabled; a null timer gives false
        /// rather than an exception.
        /// </summary>
        public static bool TiedToQuoteTimer
        {
            get
            {
                return PRI_oTmQuotes != null && PRI_oTmQuotes.Enabled;
            }
        }

        private Adjuster PRI_oAdjuster;
        private string PRI_sOBTimer;
        private bool PRI_bOBTimer = false;
        private ChartTimer PRI_oChartTimer;
        private string PRI_sCHTimer;
        private bool PRI_bCHTimer = false;
        private GenTimer PRI_oGenTimer;
        private string PRI_sTimer;
        private bool PRI_bTimer = false;
        private int PRI_iLastSecond;
        private ElpTimer PRI_oElpTimer;
        private string PRI_sElpTimer;
        private bool PRI_bElpTimer = false;

        private static com.prideren.omne.om.OMRequest PRI_oOrderRequest;
        private static com.prideren.omne.om.OMRequest PRI_oRMSRequest;
        private static com.prideren.omne.om.OMRequest PRI_oPriceRequest;

        public static long PUB_iMark = -1;
        /// <summary>
        /// Start of the login timing; ReportLoginSuccessAll logs the time elapsed since this value
        /// once every engine is up.
        /// </summary>
        public static DateTime PRI_oStartTime;

        public const int DEFAULT_SYSTEM = 1;
        public const int SYSTEM = 0;
        public const int GATEWAY = 17;
        public const int DEFAULT_GATEWAY = 19;

        private static bool PRI_bAdaptiveOn;
        private static bool PRI_bPolled;
        private static bool PRI_bPolledOB;
        private static bool PRI_bPolledCH;
        private static int PRI_iPollFreq;
        private static int PRI_iPollFreqOB;
        private static int PRI_iPollFreqCH;
        private bool PRI_bSetOffset;
        private int PRI_iSetOffset;
        private static double PRI_dLastOffset;

        private const int ADAPTIVE_FREQ = 1000;
        private const int ADAPTIVE_FREQ2 = 3000;
        private static KeyedCollectionEx<string, SystemVals> PRI_oUpdatedTbl;
        private static com.prideren.omne.om.OMTbl PRI_oSysList;
        public static bool PUB_bUpdatedTbl;
        private const int RESET_TIME = 20;
        private const int RESET_TIME_BEFORE = 30;
        private const int RESET_TIME_BEFORE_MAX = 30;


        #region Properties
        public bool DifferentSystem
        {
            get
            {
                return PRI_bDiffSystem;
            }
        }
        public bool IsHost
        {
            get
            {
                return PRI_bHost;
            }
        }

        public bool IsHosting
        {
            get
            {
                return PRI_bHosting;
            }
        }

        public bool IsTransportSwitched
        {
            get
            {
                return PRI_bSwitchTxp;
            }
        }
        public bool IsClient
        {
            get
            {
                return PRI_bClient;
            }
        }
        public int MktSystemIndexDisp
        {
            get
            {
                return this.PRI_iMktSystemDisp;
            }
        }
        public String MktSystemDisp
        {
            get
            {
                return this.PRI_sMktSystemDisp;
            }
        }
        public String MktGwyDisp
        {
            get
            {
                return this.PRI_sMktGwyDisp;
            }
        }
        public String MktUsrDisp
        {
            get
            {
                return this.PRI_sMktUsrDisp;
            }
        }
        public String MktPwdDisp
        {
            get
            {
                return this.PRI_sMktPwdDisp;
            }
        }
        public bool DenyData
        {
            get
            {
                return this.PRI_bDenyData;
            }
        }
        public int OrdSystemIndexDisp
        {
            get
            {
                return this.PRI_iOrdSystemDisp;
            }
        }
        public String OrdSystemDisp
        {
            get
            {
                return this.PRI_sOrdSystemDisp;
            }
        }
        public String OrdGwyDisp
        {
            get
            {
                return this.PRI_sOrdGwyDisp;
            }
        }
        public String OrdUsrDisp
        {
            get
            {
                return this.PRI_sOrdUsrDisp;
            }
        }
        public String OrdPwdDisp
        {
            get
            {
                return this.PRI_sOrdPwdDisp;
            }
        }
        public bool DenyOrder
        {
            get
            {
                return this.PRI_bDenyOrder;
            }
        }

        public bool IsAdvancedEnabled
        {
            get
            {
                return this.PRI_bAdvancedEnabled;
            }
        }

        /// <summary>
        /// Returns true when the different-system flag is set, or when the top-level login user
        /// differs from the market user. It returns false when no login details exist, and any
        /// exception (for example a null MKT) is also treated as false.
        /// </summary>
        public bool IsDifferentUser()
        {
            try
            {
                if (this.PRI_bDiffSystem)
                {
                    return true;
                }

                if (AppMain.PUB_oLoginDetails != null)
                {
                    if (AppMain.PUB_oLoginDetails.sUser != AppMain.PUB_oLoginDetails.MKT.sUser)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public Nullable<bool> LoginREP
        {
            get
            {
                return PRI_bLoginREP;
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself with BeginInvoke and
        /// returns at once, so the caller does not wait for the counters to update.
        /// </summary>
        public void UpdateCounters(string sProcName)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke((Action<string>)UpdateCounters, sProcName);
                    return;
                }
                Counters.UpdateCounters(sProcName);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }

        #region DiffStatus
        public static bool AdaptiveOn
        {
            get
            {
                return PRI_bAdaptiveOn;
            }
        }
        public int RMSStatus
        {
            get
            {
                return PRI_iRMSStatus;
            }
        }
        public int INTStatus
        {
            get
            {
                return PRI_iINTStatus;
            }
        }
        public int MarketStatus
        {
            get
            {
                return PRI_iMarketStatus;
            }
        }
        public int HISStatus
        {
            get
            {
                return PRI_iHisStatus;
            }
        }
        public int INDStatus
        {
            get
            {
                return PRI_iIndStatus;
            }
        }

        public static String LocalAddress
        {

            get
            {
                return PRI_sLocalAddress;
            }
        }
        #endregion

        /// <summary>
        /// Custom event accessors tie the elapsed timer to subscribers. The first add starts the
        /// timer when its running flag is false, and the timer stops once the last handler is
        /// removed and the private delegate becomes null.
        /// </summary>
        public event System.Windows.Forms.MethodInvoker OnElapsedTime
        {
            add
            {
                this.OnElapsedTimeInternal += value;
                if (!PRI_bElpTimer)
                {
                    this.StartElpTimer();
                }
            }
            remove
            {

                this.OnElapsedTimeInternal -= value;
                if (this.OnElapsedTimeInternal == null)
                {
                    this.StopElpTimer();
                }
            }
        }

        private event System.Windows.Forms.MethodInvoker OnElapsedTimeInternal;

        #endregion Properties

        #region Connection Initialization

        /// <summary>
        /// Expected number of counted logins. It starts from 5, subtracts 2 when data is denied and
        /// 2 when orders are denied, and adds 1 each for a configured event connect point and
        /// repository connect point. Example: data denied, event point set, no repository gives 5 -
        /// 2 + 1 = 4. If reading the settings throws, the count reached so far is returned.
        /// </summary>
        private int GetConnectionCount()
        {
            int iCount = 5; //basic connections

            try
            {
                if (PRI_bDenyData)
                {
                    iCount -= 2;
                }
                if (PRI_bDenyOrder)
                {
                    iCount -= 2;
                }

                if (ConfiguationSettings.ORD.CONNECTPOINTEVT != null)
                {
                    iCount++;
                }

                if (ConfiguationSettings.MKT.CONNECTPOINTREP != null)
                {
                    iCount++;
                }

                return iCount;
            }
            catch
            {
                return iCount;
            }
        }

        /// <summary>
        /// Flips the shared flag before starting the worker so the worker sees the new value: after
        /// the flip, false closes the channels and true reopens them. Each call therefore
        /// alternates the action, and the work runs on a new thread so the caller is not blocked.
        /// </summary>
        public void CloseOrderChannel()
        {
            bchannel = !bchannel;
            new Thread(new ThreadStart(CloseOrderChannel2)).Start();
        }
        /// <summary>
        /// Runs on the worker thread started by CloseOrderChannel and acts on the broadcast,
        /// history, interactive, RMS and repository channels, in that order.
        /// </summary>
        public void CloseOrderChannel2()
        {
            if (!bchannel)
            {
                PRI_oBrdOStreamEngine.getOmneChannel().closeChannel();
                PRI_oHisOStreamEngine.getOmneChannel().closeChannel();
                PRI_oIntOStreamEngine.getOmneChannel().closeChannel();
                PRI_oRMSOStreamEngine.getOmneChannel().closeChannel();
                PRI_oRepOStreamEngine.getOmneChannel().closeChannel();
            }
            else
            {
                PRI_oBrdOStreamEngine.getOmneChannel().openChannel();
                PRI_oHisOStreamEngine.getOmneChannel().openChannel();
                PRI_oIntOStreamEngine.getOmneChannel().openChannel();
                PRI_oRMSOStreamEngine.getOmneChannel().openChannel();
                PRI_oRepOStreamEngine.getOmneChannel().openChannel();
            }
        }


        #region Channel Engine Info

        /// <summary>
        /// Builds a diagnostic report in sections: verse page, admin client meters, engine
        /// summaries, channel dumps with time offsets, and plugin descriptions. Each section is
        /// included only when its switch is on and its objects exist. Because sVerse defaults to
        /// null, the verse section appears only when a page name is passed. Any exception outside
        /// the verse call is logged, and an empty builder is returned, so partial text is
        /// discarded.
        /// </summary>
        public static System.Text.StringBuilder GetChannelInfo(bool bNewLine = false, bool bAdmin = true, bool bChannel = true, string sChannel = null, bool bEngine = true, string sEngine = null, bool bVerse = true, string sVerse = null, bool bPlugin = true, string sPlugin = "detail")
        {
            try
            {
                System.Text.StringBuilder oText = new System.Text.StringBuilder();
                com.prideren.omne.om.OMIODeviceInfo oClient = null;
                bool bH = false;

                // A failing verse page does not abort the report; its exception message is written
                // into the text and the remaining sections still run.
                if (bVerse && !string.IsNullOrEmpty(sVerse) && PRI_oOVerse != null)
                {
                    oText.AppendLine("OmneVerse");
                    oText.AppendLine("---------");
                    try
                    {
                        PRI_oOVerse.OMrunPage(sVerse, oText);
                    }
                    catch (Exception oEx)
                    {
                        oText.AppendLine(oEx.Message + "\n");
                    }
                }

                // The admin client is looked up only when the verse exists and market settings are
                // loaded; otherwise oClient stays null and the admin section is skipped.
                if (PRI_oOVerse != null && bAdmin && ConfiguationSettings.MKT != null)
                {
                    oClient = PRI_oOVerse.OMgetDeviceInState(ConfiguationSettings.MKT.ADMIN_CLIENT, 8, 6, false) as com.prideren.omne.om.OMIODeviceInfo;
                }

                if (oClient != null && oClient.OMgetStreamMeters() != null && bAdmin)
                {
                    // bNewLine only adds a separator before the admin section; LogChannelInfo
                    // passes true.
                    if (bNewLine)
                    {
                        oText.Append("\n");
                    }
                    oText.AppendLine("Admin Client");
                    oText.AppendLine("------------");
                    oText.AppendLine("Peer Address: ");
                    oText.AppendLine(oClient.OMgetStreamMeters().OMgetPeerAddress().ToString());
                    oText.AppendLine("\nLocal Address: ");
                    oText.AppendLine(oClient.OMgetStreamMeters().OMgetLocalAddress().ToString());
                    oText.Append("\nLast Read Time : ");
                    oText.AppendLine(oClient.OMgetStreamMeters().OMgetLastReadTime().ToString());
                    oText.Append("Last Write Time: ");
                    oText.AppendLine(oClient.OMgetStreamMeters().OMgetLastWriteTime().ToString());
                }

                // This is a static method, so the deny flags come from the AppMain connection
                // object, not from an instance. Order and RMS engines are hidden when orders are
                // denied, and price and history engines when data is denied. The repository engine
                // is shown whenever it exists.
                if (bEngine)
                {
                    if (PRI_oIntOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        // AddHeader writes the StreamEngine heading only before the first engine
                        // printed; bH carries that state across the calls.
                        AddHeader(oText, ref bH);
                        oText.AppendLine(PRI_oIntOStreamEngine.ToString());
                    }

                    if (PRI_oBrdOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyData)
                    {
                        AddHeader(oText, ref bH);
                        oText.AppendLine(PRI_oBrdOStreamEngine.ToString());
                    }

                    if (PRI_oRMSOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        AddHeader(oText, ref bH);
                        oText.AppendLine(PRI_oRMSOStreamEngine.ToString());
                    }

                    if (PRI_oHisOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyData)
                    {
                        AddHeader(oText, ref bH);
                        oText.AppendLine(PRI_oHisOStreamEngine.ToString());
                    }
                    if (PRI_oRepOStreamEngine != null)
                    {
                        AddHeader(oText, ref bH);
                        oText.AppendLine(PRI_oRepOStreamEngine.ToString());
                    }
                }

                // Channel dumps follow the same deny rules as the engine section, and each dump is
                // followed by that channel's time offset.
                if (bChannel)
                {
                    if (PRI_oIntOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        oText.AppendLine("\nOrder Channel");
                        oText.AppendLine("-------------");
                        PRI_oIntOStreamEngine.getOmneChannel().dump(oText);
                        oText.AppendLine("\nTime Offset: " + PRI_oIntOStreamEngine.getOmneChannel().timeOffset());
                    }

                    if (PRI_oBrdOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyData)
                    {
                        oText.AppendLine("\nPrice Channel");
                        oText.AppendLine("-------------");
                        PRI_oBrdOStreamEngine.getOmneChannel().dump(oText);
                        oText.AppendLine("\nTime Offset: " + PRI_oBrdOStreamEngine.getOmneChannel().timeOffset());
                    }

                    if (PRI_oRMSOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        oText.AppendLine("\nRMS Channel");
                        oText.AppendLine("-----------");
                        PRI_oRMSOStreamEngine.getOmneChannel().dump(oText);
                        oText.AppendLine("\nTime Offset: " + PRI_oRMSOStreamEngine.getOmneChannel().timeOffset());
                    }

                    if (PRI_oHisOStreamEngine != null && !AppMain.PUB_oOmneConn.DenyData)
                    {
                        oText.AppendLine("\nHistory Channel");
                        oText.AppendLine("---------------");
                        PRI_oHisOStreamEngine.getOmneChannel().dump(oText);
                        oText.AppendLine("\nTime Offset: " + PRI_oHisOStreamEngine.getOmneChannel().timeOffset());
                    }

                    if (PRI_oRepOStreamEngine != null)
                    {
                        oText.AppendLine("\nRepository Channel");
                        oText.AppendLine("------------------");
                        PRI_oRepOStreamEngine.getOmneChannel().dump(oText);
                        oText.AppendLine("\nTime Offset: " + PRI_oRepOStreamEngine.getOmneChannel().timeOffset());
                    }

                }

                // sPlugin is passed to each plugin's desc call and defaults to "detail".
                if (bPlugin && PRI_oMktPlugin != null)
                {
                    oText.AppendLine("\nPrice Plugin");
                    oText.AppendLine("------------");
                    oText.Append(PRI_oMktPlugin.desc(sPlugin));
                    oText.AppendLine("\nHistory Plugin");
                    oText.AppendLine("--------------");
                    oText.Append(PRI_oHisPlugin.desc(sPlugin));
                }
                return oText;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                return new System.Text.StringBuilder();
            }
        }


        /// <summary>
        /// Writes the section heading once per report. The caller's bH starts false and becomes
        /// true after the first call, so later calls in the same report do nothing.
        /// </summary>
        private static void AddHeader(System.Text.StringBuilder oText, ref bool bH)
        {
            try
            {
                if (!bH)
                {
                    oText.AppendLine("\nStreamEngine");
                    oText.AppendLine("------------");
                    bH = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }


        /// <summary>
        /// Appends one pending connection to a comma-separated list. A true status is skipped. A
        /// separator is added, and bMore is set, only when text is already present. Null adds the
        /// bare name and false adds the name with "*". Example: REP null, INT true, BRD false gives
        /// "Repository", then nothing, then "Repository, Price*" with bMore true. Exceptions are
        /// swallowed and leave the strings as they were.
        /// </summary>
        private static void AppendNext(ref string sStatus, ref bool bMore, string sCxn, Nullable<bool> bStatus)
        {
            try
            {
                if (bStatus == true)
                {
                    return;
                }

                if (sStatus.Length > 0)
                {
                    sStatus = sStatus + ", ";
                    bMore = true;
                }

                if (!bStatus.HasValue)
                {
                    sStatus = sStatus + sCxn;
                }
                else if (bStatus == false)
                {
                    sStatus = sStatus + sCxn + "*";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows which connections are still pending on the splash screen and in the log. The
        /// repository is checked only when its connect point is configured, and order and data
        /// connections only when not denied. Event trade and indicator are never listed. One name
        /// gives "Waiting for Price* connection..."; several give "Waiting for Repository,
        /// Price*...". When nothing is pending, no message is set.
        /// </summary>
        private void UpdateLoginStatus2()
        {
            try
            {
                String sStatus = "";
                Boolean bMore = false;

                if (ConfiguationSettings.MKT.CONNECTPOINTREP != null)
                {
                    AppendNext(ref sStatus, ref bMore, OmneConnDetails.REPOSITORY, PRI_bLoginREP);
                }
                if (!PRI_bDenyOrder)
                {
                    AppendNext(ref sStatus, ref bMore, OmneConnDetails.INTERACTIVE, PRI_bLoginINT);
                }
                if (!PRI_bDenyData)
                {
                    AppendNext(ref sStatus, ref bMore, OmneConnDetails.BROADCAST, PRI_bLoginBRD);
                }
                if (!PRI_bDenyOrder)
                {
                    AppendNext(ref sStatus, ref bMore, OmneConnDetails.RMS, PRI_bLoginRMS);
                }
                if (!PRI_bDenyData)
                {
                    AppendNext(ref sStatus, ref bMore, OmneConnDetails.HISTORY, PRI_bLoginHIS);
                }

                if (sStatus.Length > 0)
                {
                    if (!bMore)
                    {
                        sStatus = "Waiting for " + sStatus + " connection...";
                    }
                    else
                    {
                        sStatus = "Waiting for " + sStatus + "...";
                    }
                    SplashScreen.SetStatus(sStatus);
                    LogIfEnabled(sStatus);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }

        }

        /// <summary>
        /// Handles a login callback for one context. Off the UI thread it re-posts itself
        /// asynchronously. Because each flag moves only from false to true, a second success for
        /// the same context does not call SetCount again. A flag that is still null does not count
        /// either.
        /// </summary>
        private void LoginSuccess(string sContext, com.prideren.omne.om.OMRequest oReq = null)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke((Action<string, com.prideren.omne.om.OMRequest>)LoginSuccess, sContext, oReq);
                    return;
                }
                LogIfEnabled("Login Success (" + sContext + ")");
                if (sContext == "Login_Repository")
                {
                    // After the repository login is counted, items not yet accepted are requested
                    // from the repository handler.
                    if (PRI_bLoginREP == false)
                    {
                        PRI_bLoginREP = true;
                        SetCount(sContext);
                        AppMain.PUB_oRepositoryHandler.RqGetUnAccepted();
                    }
                }
                else if (sContext == "Login_Order")
                {
                    if (PRI_bLoginINT == false)
                    {
                        PRI_bLoginINT = true;
                        SetCount(sContext);
                    }
                }
                else if (sContext == "Login_History")
                {
                    if (PRI_bLoginHIS == false)
                    {
                        PRI_bLoginHIS = true;
                        // A history login while the app is already logged in is treated as a
                        // reconnect, so charts are marked for refresh once every login completes.
                        if (AppMain.PUB_bLoggedIn)
                        {
                            PRI_bHisReCxt = true;
                        }
                        SetCount(sContext);
                    }
                }
                else if (sContext == "Login_EventTrade")
                {
                    if (PRI_bLoginEVT == false)
                    {
                        PRI_bLoginEVT = true;
                        SetCount(sContext);
                    }
                }
                else if (sContext == "Login_Price")
                {
                    // The transport-switch state is cleared before the duplicate check, so the app
                    // text is reset on any price login success while switching, even one that is
                    // not counted.
                    if (PRI_bSwitching)
                    {
                        PRI_bSwitching = false;
                        AppMain.PUB_oMainFrame.ResetAppText();
                    }

                    if (PRI_bLoginBRD == false)
                    {
                        PRI_bLoginBRD = true;
                        SetCount(sContext);
                    }
                }
                else if (sContext == "Login_RMS")
                {
                    if (PRI_bLoginRMS == false)
                    {
                        PRI_bLoginRMS = true;
                        if (AppMain.PUB_bLoggedIn)
                        {
                            PRI_bRMSReCxt = true;
                        }
                        SetCount(sContext);
                    }
                }
                else if (sContext == "Login_Indicator")
                {
                    // Indicator success never calls SetCount, so it does not advance PRI_iCount.
                    // It reads the request's NM, so oReq must be supplied on this path; otherwise
                    // the resulting exception is caught and logged. SourceHandler is told only
                    // when that field holds at least one value.
                    if (false == PRI_bLoginIND)
                    {
                        PRI_bLoginIND = true;
                    }
                    com.prideren.omne.om.OMNM oNM = oReq.OMgetRqNM();
                    if (oNM.OMgetFieldCount(32760) > 0)
                    {
                        SourceHandler.ReportLoginSuccess(oNM.OMgetDataString(32760, 0));
                    }
                }
                else
                {
                    // Any unrecognised context string falls through to a user-visible message and
                    // changes no login state.
                    AppMain.pMessage("Invalid path encountered during login");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }


        /// <summary>
        /// Does nothing unless logging is enabled. The elapsed time is written as whole seconds, a
        /// dot, and milliseconds padded to three digits; for example, 2 s and 45 ms gives "2.045
        /// Seconds". The engine count logged is GetConnectionCount() minus one.
        /// </summary>
        private void ReportLoginSuccessAll()
        {
            try
            {
                if (!AppMain.PUB_bEnableLogging)
                {
                    return;
                }
                DateTime oEnd = DateTime.Now;
                TimeSpan oSpan = oEnd.Subtract(PRI_oStartTime);

                Log((GetConnectionCount() - 1) + " Engines Up. Elapsed " + (int)oSpan.TotalSeconds + "." + oSpan.Milliseconds.ToString("000") + " Seconds." + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Counts one completed login and, when the total reaches GetConnectionCount, runs the
        /// completion work. Unlike LoginSuccess it uses a blocking Invoke, because it must return a
        /// bool. Example: with 4 expected, the third call logs "Finished 3 of 4" and refreshes the
        /// splash text, and the fourth runs completion. Because the test is &gt;=, any later
        /// counted login runs completion again, since the counter is not reset here.
        /// </summary>
        private bool SetCount(string sType)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    return (bool)this.Invoke((Func<string, bool>)SetCount, sType);
                }
                int iCount = GetConnectionCount();

                LogIfEnabled("Prev Count: " + PRI_iCount.ToString());
                ++PRI_iCount;

                LogIfEnabled("Finished " + PRI_iCount.ToString() + " of " + iCount.ToString() + " (" + sType + ")");
                if (PRI_iCount >= iCount)
                {
                    // Refresh requests set by reconnecting history and RMS logins are served once
                    // here and cleared, so they do not repeat on the next completion.
                    if (PRI_bHisReCxt)
                    {
                        MainFrame.RefreshCharts();
                        PRI_bHisReCxt = false;
                    }
                    if (PRI_bRMSReCxt)
                    {
                        SilentRRStub.RefreshPL();
                        PRI_bRMSReCxt = false;
                    }

                    // Already logged in with no disconnect timer running: only the plugins are
                    // restarted and false is returned, skipping the first-login setup below.
                    if (AppMain.PUB_bLoggedIn && !AppMain.PUB_oMainFrame.DisconnectTimer)
                    { // don't waste your time, they're already logged in
                        // Cleared before the plugins restart; InitMktPlugin records the port
                        // listing only while this value is null.
                        PRI_sUsedInfo = null;
                        StartMktPlugin();
                        StartHisPlugin();
                        LogIfEnabled("Already logged in...");

                        return false;
                    }

                    // From here on, either the disconnect-timer reconnect path or the full first
                    // login runs; both clear the alternate-pathway flag and write the timing and
                    // channel info to the log.
                    AppMain.PUB_bAlternatePathway = false;
                    ReportLoginSuccessAll();
                    LogChannelInfo();
                    // Reconnect after a disconnect timer: the plugins restart and the main frame
                    // resumes through ReconnectWithWaitOn, without redoing devices, timers or
                    // alert homes.
                    if (AppMain.PUB_oMainFrame.DisconnectTimer)
                    {
                        PRI_sUsedInfo = null;
                        StartMktPlugin();
                        StartHisPlugin();
                        AppMain.PUB_oMainFrame.ReconnectWithWaitOn();
                        return true;
                    }

                    // Full first-login setup. CompleteLogins(true) is called last, after devices,
                    // page encoding, local address, plugins, timers, alert homes and telemetry
                    // have been started.
                    PRI_bReconnected = false;
                    SetDevices();
                    SetPageEnc();
                    SetLocalAddress();
                    PRI_sUsedInfo = null;
                    StartMktPlugin();
                    StartHisPlugin();
                    AddBrdTimer();
                    AddGenTimer();

                    AlertHome.StartAlertHome();
                    AlertHomeOrder.StartAlertHome();
                    PlaceOrderAlertHome.StartAlertHome();
                    AutoLiqAlertHome.StartAlertHome();
                    PriceAlertHome.StartAlertHome();
                    AdminAlertHome.StartAlertHome();
                    Telemetry.Start();

                    AppMain.PUB_oMainFrame.CompleteLogins(true);
                }
                else
                {
                    // Not all logins are in yet, so the splash text is refreshed with the
                    // connections still pending.
                    UpdateLoginStatus2();
                }
                return true;
            }
            catch (Exception oEx)
            {
                // Any failure is logged and reported as false, and the completion work may be left
                // partly done.
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                return false;
            }
        }

        /// <summary>
        /// Writes the full channel report to the log once per instance. Off the UI thread it
        /// re-posts itself asynchronously, and the flag is set only after a successful write.
        /// </summary>
        public void LogChannelInfo()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke((Action)LogChannelInfo);
                    return;
                }
                if (!PRI_bChannelInfo)
                {
                    LogIfEnabled(GetChannelInfo(true).ToString());
                    PRI_bChannelInfo = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }

        /// <summary>
        /// Lists the ports of all active TCP listeners on the machine, separated by commas, with a
        /// newline after the last one. Example: listeners on ports 80 and 443 give the header, then
        /// "80, 443" followed by newlines. With no listeners only the header is returned, and any
        /// exception gives an empty string.
        /// </summary>
        private static string GetUsedTCPPorts()
        {
            try
            {
                System.Net.NetworkInformation.IPGlobalProperties oGlobalProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
                System.Net.IPEndPoint[] arrEndPoints = oGlobalProperties.GetActiveTcpListeners();

                System.Text.StringBuilder oUsedPorts = new System.Text.StringBuilder("\n\nUsed Ports: ");
                for (int i = 0, l = arrEndPoints.Length; i < l; i++)
                {
                    if (i < l - 1)
                    {
                        oUsedPorts.Append(arrEndPoints[i].Port + ", ");
                    }
                    else
                    {
                        oUsedPorts.AppendLine(arrEndPoints[i].Port + "\n");
                    }
                }
                return oUsedPorts.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        #endregion

        #region Start Plugin
        /// <summary>
        /// Static price and history plugins, shared by all instances; GetChannelInfo prints their
        /// descriptions when the price plugin exists.
        /// </summary>
        static com.prideren.welteno.plugin.ElneVo PRI_oMktPlugin;
        static com.prideren.welteno.plugin.ElneVo PRI_oHisPlugin;

        /// <summary>
        /// Cached port listing added to the log when a plugin connect point fails to start; it is
        /// filled on the first failure only.
        /// </summary>
        private string PRI_sUsedInfo = null;
        /// <summary>
        /// Local connect-point constants; InitMktPlugin uses P_MDC and P_MDP, and several of the
        /// other constants repeat the same values.
        /// </summary>
        private const String P_MDC = "127.0.0.1:3010";
        private const String P_MDP = "127.0.0.1:3011";
        private const String P_HDC = "127.0.0.1:3012";
        private const String P_HDP = "127.0.0.1:3013";
        private const String P_MKT_DATA_ZPORT = "127.0.0.1:3010";
        private const String P_MKT_DATA_PORT = "127.0.0.1:3011";
        private const String P_HIS_DATA_ZPORT = "127.0.0.1:3012";
        private const String P_HIS_DATA_PORT = "127.0.0.1:3013";
        private const String P_MKT_DATA_ZPORTC = "127.0.0.1:3010";
        private const String P_MKT_DATA_PORTC = "127.0.0.1:3011";
        private const String P_HIS_DATA_ZPORTC = "127.0.0.1:3012";
        private const String P_HIS_DATA_PORTC = "127.0.0.1:3013";
        private const String P_HISTORY_PLANT = "history plant";
        private const String P_TICKER_PLANT = "ticker plant";

        /// <summary>
        /// Creates the price plugin on the shared verse with the price context and uses one
        /// LoginHandler for both login and disconnect callbacks. It registers two connect points on
        /// the price engine and starts each in its own try, so one failure does not stop the other.
        /// Failure texts are collected, but only their count decides the outcome: any failure logs
        /// the port listing and shows one fixed message to the user.
        /// </summary>
        private void InitMktPlugin()
        {
            try
            {
                LoginHandler oHandler = new LoginHandler();
                List<String> oMessagesToShow = new List<String>();

                PRI_oMktPlugin = new com.prideren.welteno.plugin.ElneVo(PRI_oOVerse, BROADCAST);
                PRI_oMktPlugin.setLoginHandler(oHandler, null);
                PRI_oMktPlugin.setDisconnectHandler(oHandler, null);
                PRI_oMktPlugin.setEngine(PRI_oBrdOStreamEngine, P_MDC, P_MDC, P_MDC, null, 2);
                PRI_oMktPlugin.setEngine(PRI_oBrdOStreamEngine, P_MDP, P_MDP, P_MDP, null, 1);
                try
                {
                    PRI_oMktPlugin.startEngine(P_MDC);
                }
                catch (Exception oEx)
                {
                    // The port listing is captured at the first failure only, so a second failure
                    // reuses the same snapshot.
                    if (PRI_sUsedInfo == null)
                    {
                        PRI_sUsedInfo = GetUsedTCPPorts();
                    }
                    oMessagesToShow.Add("Plug-in connect point for Market data (compressed) [" + P_MDC + "] failed to start.\nMake sure the port is not in use (" + oEx.Message + ").");
                    AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                }

                try
                {
                    PRI_oMktPlugin.startEngine(P_MDP);
                }
                catch (Exception oEx)
                {
                    if (PRI_sUsedInfo == null)
                    {
                        PRI_sUsedInfo = GetUsedTCPPorts();
                    }
                    oMessagesToShow.Add("Plug-in connect point for Market data (plain text) [" + P_MDP + "] failed to start.\nMake sure the port is not in use (" + oEx.Message + ").");
                    AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                }

                // An empty failure list means both connect points started, so only a success line
                // is logged.
                if (oMessagesToShow.Count == 0)
                {
                    LogIfEnabled("Started price plugin [" + PRI_oMktPlugin + "\n]");
                }
                else
                {
                    LogIfEnabled("Started price plugin with errors [" + PRI_oMktPlugin + "\n]" + PRI_sUsedInfo);
                    AppMain.pMessage("Unable to start plugin host for market data. \nA plugin host (R | Trader Pro) is already running.");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }

        #endregion Start Plugin
    }
}
