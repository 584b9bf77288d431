/*
 * The main MDI window of the trading client, holding the menu, the status strip, the timers and
 * the child windows. The constructor builds the controls, creates the live and default global
 * option sets, loads embedded icons and status-strip LED images, and centres the window on its
 * screen. Static helpers build the title text from the connection mode, the configured market-data
 * and order systems and the logged-in user's role. Order and fill alerts are formatted from the
 * order and fill stores before popups are shown. Popup close and count-change notifications are
 * forwarded to events while two alert counters are kept. Child windows are rescaled in proportion
 * whenever the client area changes size, measured against a stored previous size.
 */
namespace com.welteno.gallero
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Management;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using com.prideren.omne;
  using com.prideren.omne.cache;
  using com.prideren.omne.ose;
  using Microsoft.VisualBasic;
  using Xceed.Grid;
  using System.Collections.Generic;
  using System.Text;

  [Serializable()]
  public partial class MainFrame : KeyForm, RqCb
  {
    /// <summary>
    /// Win32 SetSystemTime sets the system clock from a SYSTEMTIME given in UTC. It returns false
    /// on failure, and because SetLastError is true the reason can then be read with
    /// Marshal.GetLastWin32Error. The call also needs the system-time privilege.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
    public static extern bool SetSystemTime(ref SYSTEMTIME st);

    MenuItemEx PRI_oMnuAbout;
    System.Windows.Forms.MainMenu PRI_oMnuMain;
    System.Windows.Forms.Panel PRI_oPnlBackGround;
    MenuItemEx PRI_oMnuFile;
    MenuItemEx PRI_oMnuLogin;
    MenuItemEx PRI_oMnuLogout;
    MenuItemEx PRI_oMnuQuoteBoard;
    MenuItemEx PRI_oMnuExit;
    MenuItemEx PRI_oMnuSendMessage;
    MenuItemEx PRI_oMnuPlaceOrder;
    MenuItemEx PRI_oMnuCascade;
    MenuItemEx PRI_oMnuTileHorizontal;
    MenuItemEx PRI_oMnuTileVertical;
    MenuItemEx PRI_oMnuLaunchBar;
    MenuItemEx PRI_oMnuAdministration;
    MenuItemEx PRI_oMnuTrade;
    MenuItemEx PRI_oMnuWindow;
    MenuItemEx PRI_oMnuChangePassword;
    MenuItemEx PRI_oMnuSeparator3;
    MenuItemEx PRI_oMnuSeparator1;
    MenuItemEx PRI_oMnuSeparator2;
    MenuItemEx PRI_oMnuCloseAll;
    MenuItemEx PRI_oMniExceptionWatch;
    MenuItemEx PRI_oMnuHelp;
    MenuItemEx PRI_oMniMaximizeAll;
    MenuItemEx PRI_oMniMinimizeAll;
    MenuItemEx PRI_oMniRestoreAll;
    MenuItemEx PRI_oMniSep4;
    MenuItemEx PRI_oMnuActualOrders;
    MenuItemEx PRI_oMnuPerformanceAnalysis;
    MenuItemEx PRI_oMniSep5;
    MenuItemEx PRI_oMnuOptions;
    MenuItemEx PRI_oMnuManualFills;
    MenuItemEx PRI_oMnuSep1;
    MenuItemEx PRI_oMnuToFile;
    MenuItemEx PRI_oMnuToNetwork;
    MenuItemEx PRI_oMnuManualCancel;
    MenuItemEx PRI_oMnuSeparator0;
    MenuItemEx PRI_oMnuOrderBook;
    MenuItemEx PRI_oMnuLog;
    MenuItemEx PRI_oMnuRMSMain;
    MenuItemEx PRI_oMnuAlertHistory;
    MenuItemEx PRI_oMnuSaveSettings;
    MenuItemEx PRI_oMnuRetrieveSettings;
    MenuItemEx PRI_oMnuSep2;
    MenuItemEx PRI_oMnuOrderHistory;
    MenuItemEx PRI_oMnuFromFile;
    MenuItemEx PRI_oMnuFromNetwork;
    MenuItemEx PRI_oMnuEZPlaceOrder;
    MenuItemEx PRI_oMnuRetrieveWindow;
    System.Windows.Forms.StatusBarPanel PRI_oSbpBRD;
    System.Windows.Forms.StatusBarPanel PRI_oSbpRMS;
    MenuItemEx PRI_oMnuOptionsBoard;
    MenuItemEx PRI_oMnuStrategyBoard;
    MenuItemEx PRI_oMnuSyntheticBoard;

    TreeNodeEx PRI_oTreeNode;
    bool PRI_bTreeNode = false;
    MenuItemEx PRI_oMnuGuide;
    MenuItemEx PRI_oMnuConsole;
    MenuItemEx PRI_oMnuSep3;
    MenuItemEx PRI_oMnuFillTrap;
    MenuItemEx PRI_oMnuDripOrders;
    MenuItemEx PRI_oMnuSep26;
    MenuItemEx PRI_oMnuSep27;
    MenuItemEx PRI_oMnuSep30;
    MenuItemEx PRI_oMnuSep31;
    MenuItemEx PRI_oMnuGuidePro;
    MenuItemEx PRI_oMnuSep25;
    MenuItemEx PRI_oMnuMarginRates;

    protected StatusStripEx PRI_oTs;
    protected ToolStripStatusLabel PRI_oTsOrder;
    protected ToolStripStatusLabel PRI_oTsRMS;
    protected ToolStripStatusLabel PRI_oTsPrice;
    protected ToolStripStatusLabel PRI_oTsHistory;
    protected ToolStripStatusLabelEx PRI_oTsInfo;
    ToolStripStatusLabel PRI_oTsRate1;
    ToolStripStatusLabel PRI_oTsRate2;
    ToolStripStatusLabel PRI_oTsRate3;
    MenuItemEx PRI_oMnuSep50;
    MenuItemEx PRI_oMnuRestricted;
    MenuItemEx PRI_oMnuIndexes;

    public static bool PUB_bMainWindowClosing = false;

    Xceed.DockingWindows.DockLayoutManager PRI_oDockManager;
    public LaunchBar PRI_oToolWindow = null;
    public static TreeNode PUB_oTvContracts;

    private GridEx[] PRI_oGrids;
    private SvGridDataPos PRI_oGdData;

    private MdiClientControl PRI_MdiClientController;
    private IContainer components;
    private FormWindowState PRI_oWindowState;
    /// <summary>
    /// Baseline client size used by RespositionChildren to compute scale ratios. While either of
    /// its dimensions is zero, rescaling is skipped entirely.
    /// </summary>
    private SizeF PRI_oPrevSize;
    public static System.Drawing.Icon AppIcon;
    ProgressStatus PRI_oSbMain;
    public System.Windows.Forms.ProgressBar PUB_oPgProgress;
    System.Windows.Forms.StatusBarPanel PRI_oSbpText;
    System.Windows.Forms.ImageList PRI_oIm;

    public byte[] PRI_oBuffer = null;

    private string PRI_sSavedVersion;
    private SvAppData PRI_oSvAppData;
    private SvAppData PRI_oSvDefAppData;
    /// <summary>
    /// Counters and layer numbers for RMS and admin alert popups; the NumberChange handlers
    /// decrement a counter only when the reported layer equals its stored layer, and never let it
    /// go below zero.
    /// </summary>
    private int PRI_iRMSAlertSlNo = 0;
    private int PRI_iAdminAlertSlNo = 0;
    private int PRI_iRMSAlertLayers = 0;
    private int PRI_iAdminAlertLayers = 0;
    private List<KV> PRI_oRMSWList = new List<KV>();
    private bool PRI_bResUnMatched = false;

    /// <summary>
    /// Raised by the matching *Down methods with the popup's layer number.
    /// </summary>
    public event PopUpDown OnFillAlertDown;
    public event PopUpDown OnRMSWarningDown;
    public event PopUpDown OnOrderAlertDown;
    public event PopUpDown OnAdminAlertDown;
    public event PopUpNumberChange OnRMSWarningNumberChange;
    public event PopUpNumberChange OnAdminAlertNumberChange;

    private bool PRI_bMinimized = false;

    private WindowPlacement PRI_oWndPlacement;
    System.Windows.Forms.StatusBarPanel PRI_oSbpRates1;
    System.Windows.Forms.StatusBarPanel PRI_oSbpRates2;
    System.Windows.Forms.StatusBarPanel PRI_oSbpRates3;
    MenuItemEx PRI_oMnuEquityOptions;
    MenuItemEx PRI_oMnuEquityStrategy;
    System.Windows.Forms.StatusBarPanel PRI_oSbpOrder;
    MenuItemEx PRI_oMnuSep21;
    MenuItemEx PRI_oMnuEasyToBorrow;
    MenuItemEx PRI_oMnuAddSymbol;
    MenuItemEx PRI_oMnuSep24;
    MenuItemEx PRI_oMnuCommSt;
    MenuItemEx menuItem1;
    System.Windows.Forms.StatusBarPanel PRI_oSbpDiv1;
    System.Windows.Forms.StatusBarPanel PRI_oSbpDiv2;
    protected System.Windows.Forms.Label PRI_oLblPBO;
    protected System.Windows.Forms.Label PRI_oLblTPBR;
    MenuItemEx menuItem2;
    MenuItemEx PRI_oMnuTASOrder;
    MenuItemEx PRI_oMnuSep75;
    MenuItemEx PRI_oMnuBinaryContracts;
    MenuItemEx PRI_oMnuMktMaker;
    MenuItemEx PRI_oMnuSep39;
    MenuItemEx PRI_oMnuSep32;
    MenuItemEx PRI_oMnuAgreements;
		MenuItemEx PRI_oMnuUpdate;
		MenuItemEx PRI_oMnuSep35;
    MenuItemEx PRI_oMnuSep33;
    MenuItemEx PRI_oMnuThirdParty;
    MenuItemEx PRI_oMnuSetAutoLiq;
    MenuItemEx PRI_oMnuSep40;
    MenuItemEx PRI_oMnuCustomStrategies;
    MenuItemEx PRI_oMnuDripOrders2;
    MenuItemEx PRI_oMnuChartDebug;
    MenuItemEx PRI_oMnuPerformance;
    private System.Windows.Forms.ToolStripStatusLabel PRI_oTsBuffer;
    private ContextMenuStripEx PRI_oMnuCxt;
    System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem PRI_oMnuRestoreAllWindows;
	private System.Windows.Forms.MenuItem PRI_oMniSep51;
	private System.Windows.Forms.MenuItem PRI_oMnuTileHz;
	private System.Windows.Forms.MenuItem PRI_oMnuTileVt;
	private System.Windows.Forms.MenuItem PRI_oMnuTileCas;
	private System.Windows.Forms.MenuItem PRI_oMniSep52;
	private System.Windows.Forms.Timer PRI_oTmStatus;
    private System.Windows.Forms.Timer PRI_oTm;
    private System.Windows.Forms.Timer PRI_oTmOmne;
    private System.Windows.Forms.Timer PRI_oTmResize;
    private System.Windows.Forms.Timer PRI_oTmRMSWarning;
    private System.Windows.Forms.Timer PRI_oTmUpdate;
    private System.Windows.Forms.Timer PRI_oTmDisconn;
		public static bool PUB_bContrain = false;
		public static bool PUB_bForcePolling = false;

		private string PRI_sStatus = null;
		private string PRI_sStatusNew = null;
		private bool PRI_bStatus = false;
		private bool PRI_bStatusDoNotReset = false;

		MenuItemEx PRI_oMnuTradeHis;
		MenuItemEx PRI_oMnuChart;
		System.Windows.Forms.StatusBarPanel PRI_oSbpHIS;
		private int PRI_iResetStatus = 0;

		public static event BracketHandler OnBracketAdded;
    public static event BracketHandler OnBracketRemoved;
    public static event AccTemplateHandler OnAccTemplateAdded;
    public static event AccTemplateHandler OnAccTemplateRemoved;
    public event Action<CopyData> OnCopyData;
    public static event MethodInvoker OnCloseAll;
    public static event MethodInvoker OnCloseAllClick;

    private static int PRI_iUniqueCount = 0;

    protected int PRI_iLEDWidth;
    private System.Windows.Forms.MenuItem PRI_oMnuChannelInfo;

    private int PRI_iLogCt = 0;
    private System.Windows.Forms.MenuItem PRI_oMnuBlog;
    private System.Windows.Forms.MenuItem PRI_oMnuSep44;

    private Bitmap PRI_oBmOmne;
    private Bitmap PRI_oBmWelteno;

    private System.Windows.Forms.MenuItem PRI_oMnuLogFolder;
    private System.Windows.Forms.MenuItem PRI_oMnuLogFile;
    private bool PRI_bLaunchBarVisible = true;

    private System.Windows.Forms.MenuItem PRI_oMnuProfile;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem PRI_oMnuTickerTocker;
    private System.Windows.Forms.MenuItem PRI_oMnuWidgets;
    private System.Windows.Forms.MenuItem menuItem5;
    private System.Windows.Forms.MenuItem PRI_oMnuTimeConvertor;
    private System.Windows.Forms.MenuItem PRI_oMnuSep45;
    private System.Windows.Forms.MenuItem menuItem6;
    private System.Windows.Forms.MenuItem menuItem7;
    private System.Windows.Forms.MenuItem PRI_oMnuAllowPlugins;
    private System.Windows.Forms.MenuItem PRI_oMnuSepPlugins;
    private System.Windows.Forms.ToolStripStatusLabel PRI_oTsMemory;
    private System.Windows.Forms.MenuItem PRI_oMnuHowTo;
    private System.Windows.Forms.MenuItem PRI_oMnuConnectionStats;
    private System.Windows.Forms.MenuItem PRI_oMnuEntitlements;
    private System.Windows.Forms.MenuItem PRI_oMnuChartDev;

    private System.Windows.Forms.MenuItem MnuSwitchTransport;
    private System.Windows.Forms.MenuItem PRI_oMnuSyncTime;
    private System.Windows.Forms.MenuItem PRI_oMnuSep46;
    private System.Windows.Forms.MenuItem menuItem8;
    private System.Windows.Forms.MenuItem PRI_oMnuSyncTimeAuto;
    private int PRI_iSyncCt = 0;

    public static bool PUB_bTCAvailable = false;
    private System.Windows.Forms.MenuItem PRI_oMnuSep146;

    private System.Windows.Forms.ToolTip PRI_oToolTip;

    private System.Windows.Forms.MenuItem PRI_oMnuTradeCopier;

    private System.Windows.Forms.MenuItem PRI_oMnuPerformanceHistory;
    private System.Windows.Forms.MenuItem PRI_oMnuCompareMD;
    private System.Windows.Forms.MenuItem PRI_oMnuOrderFlow;
    private System.Windows.Forms.MenuItem PRI_oMnuGuideExcel;
    private System.Windows.Forms.MenuItem PRI_oMnuFillHistory;

    private System.Windows.Forms.Timer PRI_oTmBM;

    /// <summary>
    /// Builds the form in a fixed order, and any exception is logged and swallowed. A throw
    /// therefore skips the remaining steps but still returns a form.
    /// </summary>
    public MainFrame()
    {
      try
      {
        // Must run first, because the following lines set text on menu items and status labels
        // that this call creates.
        InitializeComponent();
        InitializeLaunchBarNew();
        this.Text = "Welteno Trader Pro";
        PRI_MdiClientController = new MdiClientControl(this);
        PRI_oMnuAbout.Text = "About Welteno Trader Pro";
        // Two separate option objects filled by the same SetDefaultOptions: PUB_oGlobalOptions is
        // the working set that later code reads, and PUB_oDefGlobalOptions keeps the default
        // values alongside it.
        AppMain.PUB_oGlobalOptions = new GlobalOptions();
        SetDefaultOptions(AppMain.PUB_oGlobalOptions);
        AppMain.PUB_oDefGlobalOptions = new GlobalOptions();
        SetDefaultOptions(AppMain.PUB_oDefGlobalOptions);
				SetHelpMenuText();
				// LoadIcons also assigns the status-label images through SetupTsIcons, so the
				// labels must already exist at this point.
				LoadIcons();
        InitTs();

        InitContextMenu();
        CalcStatusBarLEDWidth();
        // Runs last so that centring uses the form's final Width and Height.
        SetLoc();
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

		/// <summary>
		/// Overwrites the three guide menu captions set elsewhere; a failure is only logged.
		/// </summary>
		private void SetHelpMenuText()
		{
			try
			{
				PRI_oMnuGuide.Text = "R | Trader Trader's Guide";
				PRI_oMnuGuidePro.Text = "R | Trader Pro Trader's Guide";
				PRI_oMnuGuideExcel.Text = "R | Trader Pro Excel Trading Guide";
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

    /// <summary>
    /// Resources are looked up by exact manifest name. If a name does not match,
    /// GetManifestResourceStream returns null and constructing the Icon or Bitmap fails. The catch
    /// then logs the failure, and the later steps, including SetupTsIcons, do not run.
    /// </summary>
    protected void LoadIcons()
    {
      try
      {
        this.Icon = new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.app_icon.ico"));

        PRI_oBmOmne = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Powered_by_Omne.png"));
        PRI_oBmWelteno = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Platform_by_Welteno.png"));

        SetupTsIcons();

      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Gives all four LED labels the same starting state: Tag 4 and the led_null image. A single
    /// Image instance is shared by all four, so disposing it through one label affects the others.
    /// </summary>
    private void SetupTsIcons()
    {
      try
      {

        PRI_oTsOrder.Tag = 4;
        PRI_oTsPrice.Tag = 4;
        PRI_oTsRMS.Tag = 4;
        PRI_oTsHistory.Tag = 4;

        Image oIm = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Statusbar.led_null.png"));

        PRI_oTsHistory.Image = oIm;
        PRI_oTsRMS.Image = oIm;
        PRI_oTsPrice.Image = oIm;
        PRI_oTsOrder.Image = oIm;
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Centres the form in the working area of the screen it is on. For example, with a working
    /// area of 1920x1040 at left 1920 and top 0 and a form of 800x600, x = 960 - 400 + 1920 = 2480
    /// and y = 520 - 300 + 0 = 220. Adding Left and Top keeps the form on monitors that are not at
    /// the origin.
    /// </summary>
    private void SetLoc()
    {
      try
      {
        Screen oS = Screen.FromControl(this);
        this.Location =
          new Point((int)((oS.WorkingArea.Width / 2d) - (this.Width / 2d)) + oS.WorkingArea.Left,
                      (int)((oS.WorkingArea.Height / 2d) - (this.Height / 2d)) + oS.WorkingArea.Top);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// These members delegate to the MDI client controller created in the constructor. If
    /// construction failed before that line, the field is null and these calls throw.
    /// </summary>
    public Point PointToClientMdi(Point oPoint)
    {
      return PRI_MdiClientController.PointToClient(oPoint);
    }

    public Point PointToScreenMdi(Point oPoint)
    {
      return PRI_MdiClientController.PointToScreen(oPoint);
    }

    public Rectangle ClientRectangleMdi
    {
      get { return PRI_MdiClientController.ClientRectangle; }
    }

    public IntPtr HandleMdi
    {
      get { return PRI_MdiClientController.HandleMdi; }
    }

    /// <summary>
    /// Reloads only the window icon from the same resource used by LoadIcons, without the branding
    /// bitmaps or the status images.
    /// </summary>
    private void LoadAppIcon()
    {
      try
      {
        this.Icon = new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.app_icon.ico"));
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Builds the window title. At most one mode suffix is added, taken from the first true test in
    /// the order Host, Client, DenyData, DenyOrder. Example with different systems, market system
    /// "A" aggregated, order system "B" and gateway "G": base + " [Market Data: A Aggregated]
    /// [Order: B-G]". With the same system: base + " [B-G Aggregated]".
    /// </summary>
    private static string GenerateAppText()
    {
      try
      {
        string strUserInfo,
            delim1 = " - ",
            strRtn = "Welteno Trader Pro";
        if (AppMain.PUB_oOmneConn.IsHost)
        {
          strRtn += " (Host)";
        }
        else if (AppMain.PUB_oOmneConn.IsClient)
        {
          strRtn += " (Client)";
        }
        else if (AppMain.PUB_oOmneConn.DenyData)
        {
          strRtn += " (No Market Data)";
        }
        else if (AppMain.PUB_oOmneConn.DenyOrder)
        {
          strRtn += " (No Orders)";
        }

        if (AppMain.PUB_oGlobalOptions.ShowSystemNameMain)
        {
          if (AppMain.PUB_oOmneConn.DifferentSystem)
          {
            strRtn += " [Market Data: " + ConfiguationSettings.MKT.SYSTEM;
						// The EndsWith checks look at the text just appended, so a system name
						// that already ends in "Agg" or "Aggregated" does not receive a second
						// marker.
						if (ConfiguationSettings.IS_AGGREGATED_RR || AppMain.PUB_oOmneConn.IsTransportSwitched)
						{
							if (!strRtn.EndsWith("Agg") && !strRtn.EndsWith("Aggregated"))
							{
								strRtn += " Aggregated";
							}
						}
            strRtn += "] [Order: ";
          }
          else
            strRtn += " [";

          // The gateway is joined with "-" unless it is empty or equals "default" in any letter
          // case.
          if (!IsEmpty(ConfiguationSettings.ORD.GATEWAY) && ConfiguationSettings.ORD.GATEWAY.ToLower() != "default")
            strRtn += ConfiguationSettings.ORD.SYSTEM + "-" + ConfiguationSettings.ORD.GATEWAY;
          else
            strRtn += ConfiguationSettings.ORD.SYSTEM;

					// With a single system, the aggregation marker is placed after the order
					// system and gateway, inside the one bracket.
					if (!AppMain.PUB_oOmneConn.DifferentSystem)
					{
						if (ConfiguationSettings.IS_AGGREGATED_RR || AppMain.PUB_oOmneConn.IsTransportSwitched)
						{
							if (!strRtn.EndsWith("Agg") && !strRtn.EndsWith("Aggregated"))
							{
								strRtn += " Aggregated";
							}
						}
					}

          strRtn += "]";
        }

        // User info is added only for the four listed roles. sUserType holds the role's numeric
        // enum value as a string, so any other value adds nothing, not even the name.
        if (AppMain.PUB_oGlobalOptions.ShowUserInfoMain)
        {
          strUserInfo = AppMain.PUB_oLoginDetails.sLastName + ", " + AppMain.PUB_oLoginDetails.sFirstName + " (" + AppMain.PUB_oLoginDetails.sUser + ")";
          if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.ADMIN))
          {
            strRtn += delim1 + strUserInfo + delim1 + GetROString() + "Welteno Admin";
          }
          else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.FCM_ADMIN))
          {
            strRtn += delim1 + strUserInfo + delim1 + GetROString() + "FCM Admin";
          }
          else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.IB_ADMIN))
          {
            strRtn += delim1 + strUserInfo + delim1 + GetROString() + "IB Admin";
          }
          else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.TRADER))
          {
            strRtn += delim1 + strUserInfo + delim1 + GetROString() + "Trader";
          }
        }
        return strRtn;
      }
      catch (Exception oEx)
      {
        // On any error, all suffixes are dropped and only the base title is returned.
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return "Welteno Trader Pro";
      }

    }



    /// <summary>
    /// The trailing space lets the result sit directly before the role name, as in "Read Only
    /// Trader". Any exception, for example missing login details, yields an empty string.
    /// </summary>
    private static string GetROString()
    {
      try
      {
        if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
          return "Read Only ";
        else return "";
      }
      catch
      {
        return "";
      }
    }

    /// <summary>
    /// Uses the same role mapping as GenerateAppText but ignores the connection mode, the system
    /// names, the ShowUserInfoMain option and the read-only prefix. A trader's result is the base
    /// title + " - Last, First (user) - Trader", and an unknown role gives the base title alone.
    /// </summary>
    private static string GenerateDefaltFileName()
    {
      try
      {
        string strUserInfo,
            strRtn = "Welteno Trader Pro";
        strUserInfo = AppMain.PUB_oLoginDetails.sLastName + ", " + AppMain.PUB_oLoginDetails.sFirstName + " (" + AppMain.PUB_oLoginDetails.sUser + ")";
        if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.ADMIN))
        {
          strRtn += " - " + strUserInfo + " - " + "Welteno Admin";
        }
        else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.FCM_ADMIN))
        {
          strRtn += " - " + strUserInfo + " - " + "FCM Admin";
        }
        else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.IB_ADMIN))
        {
          strRtn += " - " + strUserInfo + " - " + "IB Admin";
        }
        else if (AppMain.PUB_oLoginDetails.sUserType == Convert.ToString((int)LoginDetails.USER_TYPE.TRADER))
        {
          strRtn += " - " + strUserInfo + " - " + "Trader";
        }
        return strRtn;
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        return "Welteno Trader Pro";
      }
    }

    /// <summary>
    /// The sound plays before the lookup and before the suppression check, so it plays even when
    /// the order is not in the store or the popup is suppressed.
    /// </summary>
    public void ShowPlaceOrderAlert(string sOrderId)
    {
      try
      {
        doPlaySound("New order placed");
        OrderRecord oOrd;
        String strMessage, sCaption;

        if (AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrd))
        {
          string sPrice;
          sPrice = oOrd.Get(23);
          string sPrecision = oOrd.Get(40);

          sCaption = "Order " + sOrderId + " (" + oOrd.Get(2) + ")";

					// Tick formatting is applied only to a non-empty price; when the price is
					// empty, the " at" part is also left out below.
					if (sPrice.Length != 0)
					{
						sPrice = CalTick.GetInTickFormat(sPrecision, sPrice);
					}

					StringBuilder sbTemp = new StringBuilder();
          bool isBuying;
          // Any side value other than "B" is treated as a sell. Example: with Get(19) "B", Get(25)
          // "5", Get(30) "X", Get(63) "Y", Get(7) "Z" and a formatted price "100", the message
          // reads "b5 (X) Y.Z at 100".
          if (oOrd.Get(19) == "B")
          {
            sbTemp.Append("b");
            isBuying = true;
          }
          else
          {
            sbTemp.Append("s");
            isBuying = false;
          }
          sbTemp.Append(oOrd.Get(25));
          sbTemp.Append(" (");
          sbTemp.Append(oOrd.Get(30));
          sbTemp.Append(") ");
          sbTemp.Append(oOrd.Get(63));
          sbTemp.Append(".");
          sbTemp.Append(oOrd.Get(7));
          if (sPrice.Length != 0)
          {
            sbTemp.Append(" at ");
            sbTemp.Append(sPrice);
          }

          strMessage = sbTemp.ToString();

          // The suppression check comes after the message is built, so a suppressed alert still
          // does the store lookup and formatting.
          if (AppMain.PUB_oGlobalOptions.SuppressPlaceOrderAlert)
            return;
          PlaceOrderAlertHome.ShowAlert(strMessage, sOrderId, sCaption, oOrd.Get(27), isBuying);
        }
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Returns early only when fill alerts are suppressed and no fill-trap alert is open. When a
    /// trap alert is open, the fill is still formatted so the trap receives the price, and the
    /// suppression check further down stops the popup.
    /// </summary>
    public void ShowFillAlert(string sFillKey)
    {
      try
      {
        doPlaySound("Order filled");

        if (AppMain.PUB_oGlobalOptions.SuppressFillAlert && !FillAlertTrap.IsAlertAlive())
          return;

        FillRecord oFill;
        OrderRecord oOrd;

        // Both the fill and the order it refers to (by the fill's field 16) must be found;
        // otherwise nothing is shown.
        if ((AppMain.PUB_oFillStore.Contains(sFillKey, out oFill)) && (AppMain.PUB_oOrderStore.Contains(oFill.Get(16), out oOrd)))
        {
          string sPrecision = oOrd.Get(40);
          string sPrice, sTempPrice;
          // An empty price field is replaced by "0" so that tick formatting always receives a
          // number.
          if (oFill.Get(11).Length == 0)
          {
            sTempPrice = "0";
          }
          else
          {
            sTempPrice = oFill.Get(11);
          }

          sPrice = CalTick.GetInTickFormat(sPrecision, sTempPrice);

          StringBuilder sbTemp;
          string strMessage;
          bool isBought;
          string sCaption = oFill.Get(2);
          sbTemp = new StringBuilder();
          sbTemp.Append(oFill.Get(32));
          if (oFill.Get(31) == "B")
          {
            sbTemp.Append(" bought ");
            isBought = true;
          }
          else
          {
            sbTemp.Append(" sold ");
            isBought = false;
          }
          sbTemp.Append(MarketDataStore.GetDisplayVolume(oFill.Get(52), oFill.Get(12), false));
          // The popup text has two lines: the side and volume line, then the instrument line with
          // the price.
          sbTemp.Append("\n");
          sbTemp.Append(oFill.Get(44));
          sbTemp.Append(".");
          sbTemp.Append(oFill.Get(8));
          sbTemp.Append(" at ");
          sbTemp.Append(sPrice);
          strMessage = sbTemp.ToString();

          // The trap is updated before the suppression return, so it stays current even when no
          // popup is shown.
          if (FillAlertTrap.IsAlertAlive())
            FillAlertTrap.UpdateFillAltert(sFillKey, sPrice);

          if (AppMain.PUB_oGlobalOptions.SuppressFillAlert)
            return;
          AlertHome.ShowAlert(strMessage, sCaption, isBought);
        }
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Forwards the popup's layer to subscribers. The null check avoids raising with no handlers.
    /// If one handler throws, the remaining handlers in the invocation list do not run, and the
    /// exception is logged. The three methods below follow the same pattern.
    /// </summary>
    public void FillAlertDown(int iLayer)
    {
      try
      {
        if (OnFillAlertDown != null)
          OnFillAlertDown(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    public void RMSWarningDown(int iLayer)
    {
      try
      {
        if (OnRMSWarningDown != null)
          OnRMSWarningDown(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    public void OrderAlertDown(int iLayer)
    {
      try
      {
        if (OnOrderAlertDown != null)
          OnOrderAlertDown(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    public void AdminAlertDown(int iLayer)
    {
      try
      {
        if (OnAdminAlertDown != null)
          OnAdminAlertDown(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Decrements the RMS counter only when the layer matches the stored RMS layer, with a floor of
    /// zero. Example: with the counter at 1, two matching calls give 0 and then -1, which is reset
    /// to 0. The event is raised for every layer.
    /// </summary>
    public void RMSWarningNumberChange(int iLayer)
    {
      try
      {
        if (PRI_iRMSAlertLayers == iLayer)
        {
          PRI_iRMSAlertSlNo--;
          if (PRI_iRMSAlertSlNo < 0)
            PRI_iRMSAlertSlNo = 0;
        }
        if (OnRMSWarningNumberChange != null)
          OnRMSWarningNumberChange(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    /// <summary>
    /// Mirrors RMSWarningNumberChange, using the admin counter and the admin layer.
    /// </summary>
    public void AdminAlertNumberChange(int iLayer)
    {
      try
      {
        if (PRI_iAdminAlertLayers == iLayer)
        {
          PRI_iAdminAlertSlNo--;
          if (PRI_iAdminAlertSlNo < 0)
            PRI_iAdminAlertSlNo = 0;
        }
        if (OnAdminAlertNumberChange != null)
          OnAdminAlertNumberChange(iLayer);
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
      }
    }

    // must be called when this.Mdi.Resize event happens
    public void RespositionChildren()
    {
      try
      {
        int iLeft, iTop, iWidth, iHeight;
        SizeF oNew = (SizeF)this.ClientRectangle.Size;
        double dX, dY;

        int bLeft, bTop, bWidth, bHeight;
        SavableForm oSF = null;

        // Nothing changes when the size is the same or the baseline has a zero dimension, which
        // also prevents division by zero below. A zero baseline is not replaced here, because the
        // update at the end is never reached.
        if (oNew == PRI_oPrevSize || PRI_oPrevSize.Height == 0 || PRI_oPrevSize.Width == 0)
          return;

        // This is paired with ResumeLayout both at the end and in the catch; the early return
        // above happens before suspending, so it needs no resume.
        this.SuspendLayout();
        // An auto-hidden launch bar's width plus 5 is removed from both the old and new widths so
        // that it does not count as space for children. The baseline is modified here but is
        // overwritten at the end.
        if (((Control)PRI_oToolWindow).Visible && (PRI_oToolWindow.State == Xceed.DockingWindows.ToolWindowState.AutoHidden))
        {
          PRI_oPrevSize.Width -= ((Control)PRI_oToolWindow).Width + 5;
          oNew.Width -= ((Control)PRI_oToolWindow).Width + 5;
        }


        // The status strip height plus 4.5 is taken off both heights, so only the area above the
        // strip is scaled.
        PRI_oPrevSize.Height -= (this.PRI_oTs.Height + 4.5f);
        oNew.Height -= (this.PRI_oTs.Height + 4.5f);


        // Example: after the adjustments, a previous width of 1000 and a new width of 1500 give dX
        // = 1.5, so a child at Left 100 with Width 200 moves to 150 with Width 300.
        dX = (double)oNew.Width / PRI_oPrevSize.Width;
        dY = (double)oNew.Height / PRI_oPrevSize.Height;


        // Minimized children keep their positions. For maximized children, only their saved
        // restore rectangle is scaled (RestoreRect when set, otherwise RestoreBounds); maximized
        // forms that are not SavableForm are skipped.
        foreach (Form oForm in this.MdiChildren)
        {
          if (oForm.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            continue;
          if (oForm.WindowState == System.Windows.Forms.FormWindowState.Maximized)
          {
            oSF = oForm as SavableForm;
            if (oSF == null)
              continue;

            Rectangle recrect;
            if (oSF.RestoreRect != Rectangle.Empty)
              recrect = oSF.RestoreRect;
            else
              recrect = oSF.RestoreBounds;

            bLeft = recrect.Left;
            bTop = recrect.Top;
            bWidth = recrect.Width;
            bHeight = recrect.Height;
          }
          else
          {
            bLeft = oForm.Left;
            bTop = oForm.Top;
            bWidth = oForm.Width;
            bHeight = oForm.Height;
          }
          iLeft = (int)Math.Round(dX * bLeft);
          iWidth = (int)Math.Round(dX * bWidth);
          iTop = (int)Math.Round(dY * bTop);
          iHeight = (int)Math.Round(dY * bHeight);

          // THIS CODE IS ADDED TO NOT HAVE THE FORMS VERY SMALL
          if (iWidth <= 125 && iLeft > 1)
          {
            iLeft -= (124 - iWidth);
            if (iLeft < 1)
              iLeft = 0;
          }

          // A maximized window's bounds stay as they are; only the rectangle it will return to on
          // restore is changed.
          if (oForm.WindowState == System.Windows.Forms.FormWindowState.Maximized)
          {
            if (oSF != null)
              oSF.RestoreRect = new Rectangle(iLeft, iTop, iWidth, iHeight);
          }
          else
          {
            oForm.Left = iLeft;
            oForm.Width = iWidth;
            // Top and Height are recomputed from the form's current values, which for a normal
            // window are the same as bTop and bHeight.
            oForm.Top = (int)Math.Round(dY * oForm.Top);
            oForm.Height = (int)Math.Round(dY * oForm.Height);
          }
        }
        // The new baseline is the unadjusted client size, matching how the size is read at the
        // start, so the strip and launch-bar deductions are applied again on every call.
        PRI_oPrevSize = (SizeF)ClientSize;
        this.ResumeLayout();
      }
      catch (Exception oEx)
      {
        AppMain.PUB_oCommonFuns.addToLog(oEx);
        // Resumes layout on failure so the form does not stay suspended.
        this.ResumeLayout();
      }
    }
  }
}
