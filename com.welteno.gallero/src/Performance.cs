/*
 * Builds and restores a performance and risk window for the accounts of one IB, with a main grid,
 * an IB grid, symbol and fill detail grids, date pickers for fetching, and alert settings menus.
 * Each constructor first builds the controls, then fixes the IB id, and then derives the IB key
 * from the FCM id and that IB id. It then either applies a saved window model for this type or
 * falls back to default grid, parent, filter and algorithm setup. ApplyWindowData replays a saved
 * model either as a template for a new window or as a reopened window. When reopened, the model
 * also supplies the IB, the account selection, the filters, the scroll position and the window
 * count. SetAccounts narrows a list of account keys to the window's IB and then applies them as
 * the account filter.
 */
#region *** namespaces used ***
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Management;

using Xceed.Grid;
using Microsoft.Win32;
using ArrayList = System.Collections.ArrayList;
using Console = System.Console;
using Label = System.Windows.Forms.Label;
using Random = System.Random;

using System.Collections.Concurrent;
using Xceed.DockingWindows;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using System.Runtime.InteropServices;
#endregion

namespace com.welteno.gallero
{
  [Serializable()]
  public partial class Performance : SavableForm, RqCb, IUpdateSettings,
    INotification, ISavable
  {
    #region *** member variables ***
    private System.ComponentModel.IContainer components;
    GridEx PRI_oGrid;
    Panel PRI_oPnlGrid;
    PanelWithBorder PRI_oPnlPNL;
    ComboBoxEx PRI_oCbIB;
    Label PRI_oLblIB;
    TextBox PRI_oTxtRed;
    TextBox PRI_oTxtYellow;
    TextBox PRI_oTxtGreen;
    ContextMenuStripEx PRI_oMnuAccProps;
    ToolStripMenuItem PRI_oMnuEditRiskParameters;
    ToolStripMenuItem PRI_oMnuViewPositions;
    ToolStripMenuItem PRI_oMnuPullAllOrders;
    ToolStripMenuItem PRI_oMnuPullAllExit;
    Button PRI_oBnAccountFilter;
    ComboBoxEx PRI_oCbAccounts;
    private ToolStripMenuItem PRI_oMnuEditCashOnHand;
    Panel PRI_oPnlText;
    TextBox PRI_oTxtGrey;
    private ToolStripMenuItem PRI_oMnuSep4;
    private ToolStripMenuItem PRI_oMnuOpenOB;
    private ToolStripMenuItem PRI_oMnuOpenOpB;
    private ToolStripMenuItem PRI_oMnuViewAO;
    private ImageList PRI_oIm;
    private Label PRI_oLblAlert;
    private ComboBoxEx PRI_oCbAlertBy;
    private ToolStripMenuItem PRI_oMnuEquityOptions;
    ToolStripMenuItem PRI_oMnuStrat;
    ToolStripMenuItem PRI_oMnuEqStrat;
    private ToolStripMenuItem PRI_oMnuPlaceOrder;
    private Label PRI_oLblBuyLimitC;
    private Label PRI_oLblSellLimitC;
    private Label PRI_oLblLimitStatusC;
    private Label PRI_oLblBuyExpC;
    private Label PRI_oLblSellExpC;
    private Label PRI_oLblSellExp;
    private Label PRI_oLblBuyExp;
    private Label PRI_oLblLimitStatus;
    private Label PRI_oLblSellLimit;
    private Label PRI_oLblBuyLimit;
    private LinkLabelEx PRI_oLblIBExposure;
    private Label PRI_oLblWBuyQty;
    private Label PRI_oLblWBuyQtyC;
    private Label PRI_oLblWSellQty;
    private Label PRI_oLblWSellQtyC;
    private Button PRI_oBnPullIB;
    private Panel PRI_oPnlIB;
    GridEx PRI_oGdIB = new GridEx();
    private ContextMenuStripEx PRI_oMnuIB;
    private ToolStripMenuItem PRI_oMnuIBRisk;
    /// <summary>
    /// Shared by every instance and used for window numbering. The non-saved constructors increment
    /// it, and ApplyWindowData raises it to a reopened window's saved count so later windows are
    /// not numbered below it.
    /// </summary>
    public static int PUB_iInstanceCount = 0;
    private  ToolStripMenuItem PRI_oMnuCashOnHand;
    private  ToolStripMenuItem PRI_oMnuEnforceIB;
    private  ToolStripMenuItem PRI_oMnuSep23;
    private  ToolStripMenuItem PRI_oMnuPullAllIB;
    ToolStripMenuItem PRI_oMnuOH;
    /// <summary>
    /// IB id and IB key are always set together, and the key is generateToken(FCM id, IB id). While
    /// the id is null the key stays null and InitiateFilter is skipped.
    /// </summary>
    string PRI_sIBID;
    string PRI_sIBKey;
    /// <summary>
    /// Holds the value last passed to ApplyRiskAlgorithm, which also picks the matching Alert By
    /// combo text.
    /// </summary>
    RiskAlgorithmNew PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
    /// <summary>
    /// Keyword list that goes with PRI_oFilter. It is cloned from saved data, adjusted by reference
    /// in FixKwFilter, and set to null by RemoveAccFilter.
    /// </summary>
    ArrayList PRI_oFilterKw;
    bool PRI_bCanBringIntoView = false;
    bool PRI_bSupressBringView = false;
    CheckBox PRI_oChkRMSActive;
    System.Windows.Forms.Timer PRI_oTmOnce;
    AccountFilter PRI_oAccountFilter;
    string PRI_sSvAccKey;
    bool PRI_bRMSActive;
    private ToolStripSeparator PRI_oMnuSep24;
    private ToolStripSeparator PRI_oMnuSep5;
    private ToolStripSeparator PRI_oMnuSep6;
    private ToolStripSeparator PRI_oMnuSep7;
    private ToolStripSeparator PRI_oMnuSep25;
    private ToolStripSeparator PRI_oMnuSep22;
    private ToolStripSeparator PRI_oMnuSep52;
    private ToolStripSeparator PRI_oMnuSep53;
    private ToolStripSeparator PRI_oMnuSep51;
    private ToolStripMenuItem PRI_oMnuSetRiskTemplate;
    private ToolBarButton PRI_oTbnRetrieveTemplate;
    private MenuItemEx PRI_oMnuSep55;
    private MenuItemEx PRI_oMnuRetrieveTemplate;
    private ToolStripMenuItem PRI_oMnuManualRefresh;
    private ToolStripSeparator PRI_oMnuSep54;
       
    bool PRI_bIBExposure = false;
    /// <summary>
    /// Holds BaseFilter entries. Entries whose getPosition() is 24 are the ones that
    /// RemoveAccFilter strips and that FixKwFilter is called with.
    /// </summary>
    ArrayList PRI_oFilter = new ArrayList();
    KeyedCollectionEx<string, KV> PRI_oAccounts = new KeyedCollectionEx<string, KV>(
      oKV => oKV.K);
    protected List<SingleRecord> PRI_oComboIB = new List<SingleRecord>();    
    /// <summary>
    /// Restored only for reopened windows and assigned directly from the saved model without
    /// cloning.
    /// </summary>
    SortedList PRI_oSvExpandedList;
    int PRI_iRpCount = 0;
    int PRI_iRqCount = 0;
    const string ENABLED = "Enabled";
    const string DISABLED = "Disabled";
    private Button PRI_oBnAlertSettings;
        private ContextMenuStripEx PRI_oMnuAlertSettings;
        private ToolStripMenuItem PRI_oMnuAL;
        private ToolStripMenuItem PRI_oMnuAB;
        private ToolStripMenuItem PRI_oMnuAM;
        private ToolStripMenuItem PRI_oMnuQL;
        private ToolStripMenuItem PRI_oMnuOPL;
        private ToolStripMenuItem PRI_oMnuPL;
        private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagListPos = new Dictionary<string, Xceed.Grid.DataRow>();
        private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagListFill = new Dictionary<string, Xceed.Grid.DataRow>();
        private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagList = new Dictionary<string, Xceed.Grid.DataRow>();
        private ToolStripSeparator PRI_oMnuSepAlert;
        private ToolStripMenuItem PRI_oMnuAll;
        private ToolStripMenuItem PRI_oMnuNone;
        private ToolStripMenuItem PRI_oMnuIBDash;
        /// <summary>
        /// -1 means no saved scroll position. A reopened window takes the value from the saved main
        /// grid data.
        /// </summary>
        int PRI_iSvScrollPos = -1;
        int PRI_iRed;
        int PRI_iYellow;
        int PRI_iGray;
        int PRI_iGreen;

    private ComboBoxEx PRI_oCbIBCover;

    DetailEx PRI_oDetailSym = new DetailEx();
    DetailEx PRI_oDetailFill = new DetailEx();
    GridEx PRI_oGdTrd = new GridEx();
    Splitter PRI_oSpr2;
    int PRI_iTrade1Start;
    int PRI_iTrade2Start;
    PanelWithBorder PRI_oPnlFillControl;
    Label PRI_oLblFills;
    Panel PRI_oPnlFillsC;
    LabelEx PRI_oLblDownArrow;
    Panel PRI_oPnlBottom;
    int PRI_iTradeStatStart;
    Label PRI_oLblFetch;
    public PanelWithBorder PRI_oPnlGet;
    RadioButton PRI_oRdFreezeAt;
    RadioButton PRI_oRdFreeze;
    Label PRI_oLblBxt;
    TimeControlDate PRI_oDtpTo;
    Button PRI_oBnGet;
    TimeControlDate PRI_oDtpFrom;
    string PRI_sFirstCol;
    string PRI_sLastCol;
    private LabelEx labelEx1;
    private Button PRI_oBnSelAccounts;
    private LinkLabelEx PRI_oLblGetMore;
    Xceed.Grid.CellRow PRI_oRowSummary;

    private Label PRI_oLblMsg;
    private CheckBox PRI_oChkTo;
    private CheckBox PRI_oChkFrom;
    public PanelWithBorder PRI_oPnlAcc;
    private RadioButton radioButton1;
    private RadioButton radioButton2;
    private Label PRI_oLblIBNameCover;
    


        private LinkLabelEx PRI_oLblFilterAcc;
        PRF PRI_oSummPRF;

        Dictionary<string, AccPRF> PRI_oAccsPRF
      = new Dictionary<string, AccPRF>();
        int PRI_iMAX_REC = 1000;
        const int MAX_ROWS = 20;
        /// <summary>
        /// Set true in SetupToolMenu when the login user type is "3".
        /// </summary>
        bool PRI_bTrader = false;
        bool PRI_bFrom;
        bool PRI_bTo;
        /// <summary>
        /// Set in CommonConstructorItems to the date part of each picker's value, so the time of
        /// day is dropped.
        /// </summary>
        DateTime PRI_oFrom;
        DateTime PRI_oTo;
    #endregion

    #region *** winapi ***
    /// <summary>
    /// User32 SendMessage with a string lParam; CharSet.Auto marshals the string as Unicode on
    /// current Windows.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);
    #endregion
    List<TradeRecord> PRI_oTrades = new List<TradeRecord>();
    
    #region *** return window name ***
    ///***************************************************************************
    /// overriden function to return the window name
    ///***************************************************************************
    public override string GetWindowName()
    {
      #region *** get name ***
      try
      {
        return "Performance";
      }
      #endregion

      #region *** catch exceptions ***
      catch
      {
        return "Performance";
      }
      #endregion
    }
    #endregion

    #region *** constructors ***
    /// <summary>
    /// Window for the login's IB. A saved model for this type is applied with bIsUnclosedWindow
    /// false, so only layout and settings are taken from it, while the IB and filters come from the
    /// login.
    /// </summary>
    public Performance()
    {
#region *** try to construct ***
      try
      {
        #region *** do initialization ***
        // Designer controls must exist before CommonConstructorItems and the grid setup touch
        // them.
        InitializeComponent();
        CommonConstructorItems();
        PopulateAccount();
        PopulateAlertBy();
        InitCommonGrid(PRI_oGdIB);
        InitCommonGrid(PRI_oGdTrd);
        // With no IB id in the login details, the id and key stay null and filtering is not
        // started.
        if (null != AppMain.PUB_oLoginDetails.sIBID)
        {
          PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
          PRI_sIBKey = AppMain.generateToken(
            AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
        }
        // Per-type saved model. When present, it replaces the whole default InitGrid, parent,
        // filter and algorithm path below.
        SvWindowData oSvData = AppMain.GetWindowModel(GetType());
        if (null != oSvData)
          ApplyWindowData(oSvData, false);
        else
        {
          InitGrid();
          SetDefaultParent();
          if (null != PRI_sIBID)
            InitiateFilter();
          SetDefaultAlgorithm();
        }
        // Incremented before SetWindowCount, so the first window created shows "1".
        PUB_iInstanceCount++;
        SetWindowCount(PUB_iInstanceCount.ToString());
        SetWindowText();
        #endregion
      }
#endregion
#region *** catch exceptions ***
      catch (Exception e)
      {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
#endregion
  }

  /// <summary>
  /// Same sequence as the parameterless constructor, but bAttached is forwarded to
  /// CommonConstructorItems.
  /// </summary>
  public Performance(bool bAttached)
  {
#region *** try to construct ***
    try
    {
      #region *** do initialization ***
      InitializeComponent();
      CommonConstructorItems(bAttached);
      PopulateAccount();
      PopulateAlertBy();
      InitCommonGrid(PRI_oGdIB);
      InitCommonGrid(PRI_oGdTrd);
      if (null != AppMain.PUB_oLoginDetails.sIBID)
      {
        PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
        PRI_sIBKey = AppMain.generateToken(
          AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
      }
      SvWindowData oSvData = AppMain.GetWindowModel(GetType());
      if (null != oSvData)
        ApplyWindowData(oSvData, false);
      else
      {
        InitGrid();
        SetDefaultParent();
        if (null != PRI_sIBID)
          InitiateFilter();
        SetDefaultAlgorithm();
      }
      PUB_iInstanceCount++;
      SetWindowCount(PUB_iInstanceCount.ToString());
      SetWindowText();
      #endregion
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

    /// <summary>
    /// A null sIBID falls back to the login IB. A null bIsMdiChild leaves the parent as the saved
    /// model or the defaults set it.
    /// </summary>
    public Performance(string sIBID, bool? bIsMdiChild = null)
    {
#region *** try to construct ***
        try
        {
            #region *** do initialization ***
            InitializeComponent();
            CommonConstructorItems();
            PopulateAccount();
            PopulateAlertBy();
            InitCommonGrid(PRI_oGdIB);
            InitCommonGrid(PRI_oGdTrd);
            if (null == sIBID)
            {
                sIBID = AppMain.PUB_oLoginDetails.sIBID;

            }
            if (null != sIBID)
            {
                PRI_sIBID = sIBID;
                PRI_sIBKey = AppMain.generateToken(
                  AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
            }

            SvWindowData oSvData = AppMain.GetWindowModel(GetType());
            if (null != oSvData)
                ApplyWindowData(oSvData, false);
            else
            {
                InitGrid();
                SetDefaultParent();
                if (null != PRI_sIBID)
                    InitiateFilter();
                SetDefaultAlgorithm();
            }
            if (bIsMdiChild != null)
                HandleInheritedParent((bool)bIsMdiChild);
            PUB_iInstanceCount++;
            SetWindowCount(PUB_iInstanceCount.ToString());
            SetWindowText();

            #endregion
        }
        #endregion
        #region *** catch exceptions ***
        catch (Exception e)
        {
            AppMain.PUB_oCommonFuns.addToLog(e);
        }
        #endregion
    }

    /// <summary>
    /// IB id and key are set before the controls are built, so the default branch always calls
    /// InitiateFilter. The explicit algorithm and the six alert check states are applied after any
    /// saved model and override it.
    /// </summary>
    public Performance(string sIBID, int iRiskAlgorithm, bool bALChecked,
      bool bABChecked, bool bAMChecked, bool bQLChecked, bool bOPLChecked,
      bool bPLChecked, bool bIsMdiChild)
  {
#region *** try to construct ***
    try
    {
      #region *** do initialization ***
      PRI_sIBID = sIBID;
      PRI_sIBKey = AppMain.generateToken(
        AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
      InitializeComponent();
      CommonConstructorItems();
      PopulateAccount();
      PopulateAlertBy();
        InitCommonGrid(PRI_oGdIB);
      InitCommonGrid(PRI_oGdTrd);
      SvWindowData oSvData = AppMain.GetWindowModel(GetType());
      if (null != oSvData)
        ApplyWindowData(oSvData, false);
      else
      {
        InitGrid();
        SetDefaultParent();
        InitiateFilter();
        SetDefaultAlgorithm();
      }
        ApplyRiskAlgorithm(iRiskAlgorithm);
      PRI_oMnuAL.Checked = bALChecked;
      PRI_oMnuAB.Checked = bABChecked;
      PRI_oMnuAM.Checked = bAMChecked;
      PRI_oMnuQL.Checked = bQLChecked;
      PRI_oMnuOPL.Checked = bOPLChecked;
      PRI_oMnuPL.Checked = bPLChecked;
      HandleInheritedParent(bIsMdiChild);
      PUB_iInstanceCount++;
      SetWindowCount(PUB_iInstanceCount.ToString());
      SetWindowText();
      #endregion
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  /// <summary>
  /// Reopens a saved window as unclosed. The IB, filters and window count come from oSvData, and
  /// the shared instance counter is not incremented here.
  /// </summary>
  public Performance(SvWindowData oSvData)
  {
#region *** try to construct ***
    try
    {
      #region *** do initialization ***
      InitializeComponent();
      CommonConstructorItems();
      PopulateAccount();
      PopulateAlertBy();
      InitCommonGrid(PRI_oGdIB);
      InitCommonGrid(PRI_oGdTrd);
      ApplyWindowData(oSvData, true);
      #endregion
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  /// <summary>
  /// Like the SvWindowData constructor, but also forwards bAttached and marks the window as saved
  /// under sSaveKey.
  /// </summary>
  public Performance(SvWindowData oSvData, bool? bAttached, 
    string sSaveKey = null)
  {
#region *** try to construct ***
    try
    {
      #region *** do initialization ***
      InitializeComponent();
      CommonConstructorItems(bAttached);
      PopulateAccount();
      PopulateAlertBy();
      InitCommonGrid(PRI_oGdIB);
      InitCommonGrid(PRI_oGdTrd);
      ApplyWindowData(oSvData, true);
      SetAsASavedWindow(sSaveKey, true);
      #endregion
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }
  #endregion

  #region *** protected/public functions ***
  ///***************************************************************************
  /// overriden function to populate the window members
  ///***************************************************************************
  protected override void CommonConstructorItems(bool? bAttached = default)
  {
#region *** try to perform init ***
    try
    {
      // Base setup runs first; the layout, menu and date picker steps below depend on the controls
      // it prepares.
      base.CommonConstructorItems(bAttached);
      
      SetTimecontrols();
      SetupToolMenu();
      
      InitDtp(PRI_oDtpFrom, 0);
      InitDtp(PRI_oDtpTo, 0);
      SetupDateFromTo();
      
      // From and to dates start as the pickers' current date, without the time part.
      PRI_oFrom = PRI_oDtpFrom.Dtp.Value.Date;
      PRI_oTo = PRI_oDtpTo.Dtp.Value.Date;

      PRI_oTbnRetrieveTemplate.Visible = false;
      // Fixing the minimum size at the designed size before enabling AutoSize lets the link grow
      // with its text but never shrink below the layout.
      PRI_oLblGetMore.MinimumSize = PRI_oLblGetMore.Size;
      PRI_oLblGetMore.AutoSize = true;
      // The link area covers the whole text, so any part of the label is clickable.
      PRI_oLblGetMore.LinkArea =
        new LinkArea(0, PRI_oLblGetMore.Text.Length);

    }
#endregion

#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  private void InitDtps()
  {
#region *** try to perform init ***
    try
    {
      InitDtp2(PRI_oDtpFrom);
      InitDtp2(PRI_oDtpTo);
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  void SetTimecontrols()
  {
#region *** try to perform init ***
    try
    {
      PRI_oChkFrom.Visible = false;
      PRI_oChkTo.Visible = false;
      // Lays out the fetch row from left to right. The from picker sits at x=18, then the label 8
      // px after it, the to picker 8 px after that, the Get button 10 px after that, and the panel
      // ends 16 px past the button.
      PRI_oDtpFrom.Left = 18;
      PRI_oLblBxt.Left = PRI_oDtpFrom.Right + 8;
      PRI_oDtpTo.Left = PRI_oLblBxt.Right + 8;
      PRI_oBnGet.Left = PRI_oDtpTo.Right + 10;
      PRI_oPnlGet.Width = PRI_oBnGet.Right + 16;
      // The panel starts 4 px past the account panel plus the widths of both date checkboxes.
      // Those checkboxes are hidden above but still reserve their space.
      PRI_oPnlGet.Left = PRI_oPnlAcc.Right + 4 + PRI_oChkFrom.Width +
        PRI_oChkTo.Width;
      PRI_oLblFetch.Left = PRI_oPnlGet.Left + 6;
      PRI_oLblMsg.Left = PRI_oPnlGet.Right + 6;
      PRI_oDtpFrom.Width = 102;
      PRI_oDtpTo.Width = 102;
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  void SetupToolMenu()
  {
#region *** try to perform init ***
    try
    {
      // Appends a separator and a "Retrieve Template" item to the tool menu on every window.
      PRI_oMnuSep55 = new MenuItemEx("-");
      PRI_oMnuTool.MenuItems.Add(PRI_oMnuSep55);
      PRI_oMnuRetrieveTemplate = new MenuItemEx("Retrieve Template",
        MnuRetrieveTemplateClick);
      PRI_oMnuTool.MenuItems.Add(PRI_oMnuRetrieveTemplate);
      // User type is compared as the string "3". For that type the template items are hidden, the
      // trader flag is set and the dashboard menu is renamed.
      if (3.ToString() == (AppMain.PUB_oLoginDetails.sUserType))
      {
        PRI_oMnuSep55.Visible = false;
        PRI_oMnuRetrieveTemplate.Visible = false;
            PRI_bTrader = true;
            PRI_oMnuIBDash.Text = "Trader Dashboard";
        }
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

///***************************************************************************
/// overriden function to additionally apply IB specific saved window data
///***************************************************************************
protected override void ApplyWindowData
(SvWindowData oSvData, bool bIsUnclosedWindow)
{
#region *** try to perform init ***
// Any exception, such as a failed cast of a saved entry, is logged and the rest of the restore is
// skipped, leaving the remaining settings at their earlier values.
try
  {
  SvGridData oPRF;
    // The extended data must be an SvIBDashData. Its main grid entry is used unconditionally,
    // while each other grid falls back to default init when its entry is null.
    SvIBDashData oIBModel =
      (SvIBDashData)oSvData[SvWindowDataPos.ExtendedData];
    oPRF = (SvGridData)oIBModel[SvIBDashDataPos.Grid];
    PRI_oGrid.InitGrid(oPRF, oSvData);


    if (null != oIBModel[SvIBDashDataPos.IBGrid])
      PRI_oGdIB.InitGrid((SvGridData)oIBModel[SvIBDashDataPos.IBGrid], oSvData);
    else
      InitGridIB();

    if (null != oIBModel[SvIBDashDataPos.PerfSymbolGrid])
      PRI_oDetailSym.InitGrid((SvGridData)oIBModel[
        SvIBDashDataPos.PerfSymbolGrid]);
    else
      InitDetailSym();

    if (null != oIBModel[SvIBDashDataPos.PerfTradeGrid])
    {
      // A column manager header row is added before a saved fill layout is applied. The default
      // path uses InitDetailFill instead.
      PRI_oDetailFill.HeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
      PRI_oDetailFill.InitGrid((SvGridData)oIBModel[
        SvIBDashDataPos.PerfTradeGrid]);
      }
    else
      InitDetailFill();

      // The base restore runs after all grid layouts are in place.
      base.ApplyWindowData(oSvData, bIsUnclosedWindow);

    if (null != oIBModel[SvIBDashDataPos.RiskAlgorithm])
      ApplyRiskAlgorithm((int)oIBModel[SvIBDashDataPos.RiskAlgorithm]);
    else
          SetDefaultAlgorithm();
    // IB exposure is shown only for users whose type is not "3" and only when the saved flag is
    // present and true.
    if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString()
         && (null != oIBModel[SvIBDashDataPos.IBExposureVisible])
         && ((bool)oIBModel[SvIBDashDataPos.IBExposureVisible]))
        ToggleIBExposure(true);
    // Reopened-window branch: identity, numbering, scroll, IB, account selection and filters come
    // from the saved model.
    if (bIsUnclosedWindow)
      {
      // Keeps the shared counter at least as high as the saved one. For example, with 2 open and a
      // saved 5, the next new window gets 6.
      if (PUB_iInstanceCount < (int)oIBModel[SvIBDashDataPos.InstanceCount])
        PUB_iInstanceCount = (int)oIBModel[SvIBDashDataPos.InstanceCount];
      // An older saved model without a window count has it parsed from the saved window text
      // instead.
      if (null != oSvData[SvWindowDataPos.WindowCount])
        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
      else
        SetWindowCount(ExtractWindowCountFromText(
          (string)oSvData[SvWindowDataPos.Text]));
      if (null != oPRF[SvGridDataPos.ScrollPos])
        PRI_iSvScrollPos = (int)oPRF[SvGridDataPos.ScrollPos];
      PRI_sIBID = (string)oIBModel[SvIBDashDataPos.IB];
      PRI_sIBKey = AppMain.generateToken(
        AppMain.PUB_oLoginDetails.sFCMID,
        PRI_sIBID);
      if (null != oIBModel[SvIBDashDataPos.Account])
        PRI_oCbAccounts.SelectedItem = oIBModel[SvIBDashDataPos.Account];
      // The filter button is shown only when the restored account selection displays "Filtered".
      if ("Filtered" == PRI_oCbAccounts.Text)
        PRI_oBnAccountFilter.Visible = true;
      // ArrayList.Clone is shallow, so later adds and removes do not change the saved lists, but
      // the filter objects themselves are shared.
      if (null != oIBModel[SvIBDashDataPos.FilterKw])
        PRI_oFilterKw =
          (ArrayList)((ArrayList)oIBModel[SvIBDashDataPos.FilterKw]).Clone();
      if (null != oIBModel[SvIBDashDataPos.Filter])
      {
        PRI_oFilter =
          (ArrayList)((ArrayList)oIBModel[SvIBDashDataPos.Filter]).Clone();
        // Brings the keyword list into line with the restored filters for position 24.
        ActualOrders.FixKwFilter(24, PRI_oFilter, ref PRI_oFilterKw);
      }
      if (null != oIBModel[SvIBDashDataPos.PerfExpandedList])
      {
        PRI_oSvExpandedList = (SortedList)oIBModel[
          SvIBDashDataPos.PerfExpandedList];
      }
    }
      else
        if (null != PRI_sIBID)
          InitiateFilter();

      // For a template, position-24 filters are stripped and the keyword list is cleared, so
      // account filtering from the saved window does not carry over.
      if (!bIsUnclosedWindow)
        RemoveAccFilter(PRI_oFilter);
      // Each alert menu check state is restored only when the saved model holds a value; otherwise
      // it keeps its current state.
      if (null != oIBModel[SvIBDashDataPos.ALChecked])
        PRI_oMnuAL.Checked = (bool)oIBModel[SvIBDashDataPos.ALChecked];
      if (null != oIBModel[SvIBDashDataPos.ABChecked])
        PRI_oMnuAB.Checked = (bool)oIBModel[SvIBDashDataPos.ABChecked];
      if (null != oIBModel[SvIBDashDataPos.AMChecked])
        PRI_oMnuAM.Checked = (bool)oIBModel[SvIBDashDataPos.AMChecked];
      if (null != oIBModel[SvIBDashDataPos.QLChecked])
        PRI_oMnuQL.Checked = (bool)oIBModel[SvIBDashDataPos.QLChecked];
      if (null != oIBModel[SvIBDashDataPos.OPLChecked])
        PRI_oMnuOPL.Checked = (bool)oIBModel[SvIBDashDataPos.OPLChecked];
      if (null != oIBModel[SvIBDashDataPos.PLChecked])
        PRI_oMnuPL.Checked = (bool)oIBModel[SvIBDashDataPos.PLChecked];
      // Window parameters are applied last, after grids, filters and menus are set.
      SetWindowParams(oSvData);
  }
#endregion

#region *** catch exceptions ***
catch (Exception e)
  {
  AppMain.PUB_oCommonFuns.addToLog(e);
  }
#endregion
}

  void SetupDateFromTo()
  {
#region *** try to perform to perform init ***
    try
    {
      // Drop-down calendars with year-month-day text, each picker 2 px narrower than designed.
      PRI_oDtpFrom.Dtp.ShowUpDown = false;
      PRI_oDtpTo.Dtp.ShowUpDown = false;
      PRI_oDtpFrom.Dtp.CustomFormat = "yyyy-MM-dd";
      PRI_oDtpTo.Dtp.CustomFormat = "yyyy-MM-dd";
      PRI_oDtpFrom.Dtp.Width -= 2;
      PRI_oDtpTo.Dtp.Width -= 2;
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  /// <summary>
  /// Shared look for the IB and trade grids: fill docking, invisible grid lines, no border, control
  /// background, black text and read-only.
  /// </summary>
  void InitCommonGrid(GridEx oGd)
  {
#region *** try to perform init ***
    try
    {
      oGd.Dock = DockStyle.Fill;
      oGd.GridLineBackColor = Color.Transparent;
      oGd.GridLineColor = Color.Transparent;
      oGd.BorderStyle = BorderStyle.None;
      oGd.BackColor = System.Drawing.SystemColors.Control;
      oGd.ForeColor = Color.Black;
      oGd.ReadOnly = true;
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  void ApplyRiskAlgorithm(int iRiskAlgorithm)
  {
#region *** try to perform to perform init ***
    try
    {
        // The enum is stored in PRI_oRiskAlgorithm before the switch chooses combo text. A value
        // with no case still updates the field but leaves the combo unchanged.
        switch (PRI_oRiskAlgorithm = (RiskAlgorithmNew)iRiskAlgorithm)
      {
        case RiskAlgorithmNew.MaxLoss:
          PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
          break;
        case RiskAlgorithmNew.AccountBalance:
          PRI_oCbAlertBy.SelectedItem = "Account Balance";
          break;
        // NetOpenValue shows the same combo text as MaxLoss.
        case RiskAlgorithmNew.NetOpenValue:
          PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
          break;
        case RiskAlgorithmNew.QuantityLimits:
          PRI_oCbAlertBy.SelectedItem = "Quantity Limits";
          break;
        // All three margin values share the "Available Margin" text.
        case RiskAlgorithmNew.BuyMargin:
        case RiskAlgorithmNew.SellMargin:
        case RiskAlgorithmNew.AvailableMargin:
          PRI_oCbAlertBy.SelectedItem = "Available Margin";
          break;
      }
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  public void SetAccountSelection(string sAccKey)
  {
#region *** try to set filtered accounts ***
    try
    {
      // Only records the key. Nothing here filters or refreshes.
      PRI_sSvAccKey = sAccKey;
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  public void SetAccounts(List<string> oAccKeys)
  {
#region *** catch set the filted accounts ***
    try
    {
      // An empty list returns at once, leaving the IB and filter unchanged.
      if (0 == oAccKeys.Count)
        return;
      // A window without an IB takes it from the first key, so that key always survives the loop
      // below.
      if (null == PRI_sIBID)
      {
        PRI_sIBID = AppMain.GetAccountIBId(oAccKeys[0]);
        PRI_sIBKey = AppMain.generateToken(
          AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
      }
      // Any entry, the first too, is dropped when its IB differs from the window's IB. The index
      // steps back after each removal so the element that slides into that slot is still checked.
      // The caller's list is changed in place. Example: with IB A and keys [a1, b1, a2], b1 is
      // removed, a2 moves to index 1 and is checked next.
      for(int iInd = 0; iInd < oAccKeys.Count; iInd++)
      {
        if (AppMain.GetAccountIBId(oAccKeys[iInd]) != PRI_sIBID)
        {
          oAccKeys.RemoveAt(iInd);
          iInd--;
        }
      }
      // The filter is restarted, then given the remaining keys. If every key was removed, an empty
      // list is passed.
      InitiateFilter();
      ApplyAccountFilter(oAccKeys, null);

    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }

  void RemoveAccFilter(ArrayList oFilter)
  {
#region *** try to perform init ***
    try
    {
      // Clears the keyword list, then removes every entry whose position is 24, stepping the index
      // back after each removal. For example, positions [3, 24, 24, 7] become [3, 7]. An entry
      // that is not a BaseFilter throws, which is logged and stops the scan.
      PRI_oFilterKw = null;
      for (int iIndex = 0; iIndex < oFilter.Count; iIndex++)
        if (((BaseFilter)oFilter[iIndex]).getPosition() == 24)
        {
          oFilter.RemoveAt(iIndex);
          iIndex--;
        }
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
    }
#endregion
  }
  #endregion


  #region *** Dispose function ***
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool bDisposing)
  {
#region *** try to perform dispose ***
    try
    {
      // The designer container is disposed only on an explicit Dispose, not from a finalizer.
      if (bDisposing)
        if (components != null)
          components.Dispose();
      base.Dispose(bDisposing);
    }
#endregion
#region *** catch exceptions ***
    catch (Exception e)
    {
      AppMain.PUB_oCommonFuns.addToLog(e);
      // Base disposal is still attempted when the steps in the try block throw, so base cleanup
      // runs even if disposing the components fails.
      base.Dispose(bDisposing);
    }
#endregion
  }
  #endregion
}
}
