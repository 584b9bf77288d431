/*
 * Builds and restores a dashboard window that shows accounts in a main grid, with a second grid
 * (PRI_oGdIB) and panels for limits, exposure, an alert legend and extra options. Each constructor
 * runs the same setup chain: designer init, CommonConstructorItems, account and alert-by lists, IB
 * grid styling, legend and the more-options menu. It then takes an IB id and its token, and either
 * replays a saved window model through ApplyWindowData or builds defaults with InitGrid,
 * SetDefaultParent, InitiateFilter and SetDefaultAlgorithm. ApplyWindowData restores grids, risk
 * algorithm, filters, alert menu checks and display flags from an SvIBDashData payload. The static
 * PUB_iInstanceCount is shared by all instances and numbers each window's title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    [Serializable]
    public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Designer-managed component container used by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main account grid; ApplyWindowData rebuilds its columns and state from the saved Grid
        /// slot.
        /// </summary>
        GridEx PRI_oGrid;
        System.Windows.Forms.Panel PRI_oPnlGrid;
        PanelWithBorder PRI_oPnlPNL;
        ComboBoxEx PRI_oCbIB;
        System.Windows.Forms.Label PRI_oLblIB;
        System.Windows.Forms.TextBox PRI_oTxtRed;
        System.Windows.Forms.TextBox PRI_oTxtYellow;
        System.Windows.Forms.TextBox PRI_oTxtGreen;
        ContextMenuStripEx PRI_oMnuAccProps;
        ToolStripMenuItem PRI_oMnuEditRiskParameters;
        ToolStripMenuItem PRI_oMnuViewPositions;
        ToolStripMenuItem PRI_oMnuPullAllOrders;
        ToolStripMenuItem PRI_oMnuPullAllExit;
        System.Windows.Forms.Button PRI_oBnAccountFilter;
        ComboBoxEx PRI_oCbAccounts;
        System.Windows.Forms.Label PRI_oLblAccounts;
        ToolStripMenuItem PRI_oMnuEditCashOnHand;
        System.Windows.Forms.Panel PRI_oPnlText;
        System.Windows.Forms.TextBox PRI_oTxtGrey;
        ToolStripMenuItem PRI_oMnuSep4;
        ToolStripMenuItem PRI_oMnuOpenOB;
        ToolStripMenuItem PRI_oMnuOpenOpB;
        ToolStripMenuItem PRI_oMnuViewAO;
        System.Windows.Forms.ImageList PRI_oIm;
        System.Windows.Forms.Label PRI_oLblAlert;
        ComboBoxEx PRI_oCbAlertBy;
        ToolStripMenuItem PRI_oMnuEquityOptions;
        ToolStripMenuItem PRI_oMnuStrat;
        ToolStripMenuItem PRI_oMnuEqStrat;
        ToolStripMenuItem PRI_oMnuPlaceOrder;
        System.Windows.Forms.Label PRI_oLblBuyLimitC;
        System.Windows.Forms.Label PRI_oLblSellLimitC;
        System.Windows.Forms.Label PRI_oLblLimitStatusC;
        System.Windows.Forms.Label PRI_oLblBuyExpC;
        System.Windows.Forms.Label PRI_oLblSellExpC;
        System.Windows.Forms.Label PRI_oLblSellExp;
        System.Windows.Forms.Label PRI_oLblBuyExp;
        System.Windows.Forms.Label PRI_oLblLimitStatus;
        System.Windows.Forms.Label PRI_oLblSellLimit;
        System.Windows.Forms.Label PRI_oLblBuyLimit;
        LinkLabelEx PRI_oLblIBExposure;
        System.Windows.Forms.Label PRI_oLblWBuyQty;
        System.Windows.Forms.Label PRI_oLblWBuyQtyC;
        System.Windows.Forms.Label PRI_oLblWSellQty;
        System.Windows.Forms.Label PRI_oLblWSellQtyC;
        System.Windows.Forms.Button PRI_oBnPullIB;
        System.Windows.Forms.Panel PRI_oPnlIB;
        ContextMenuStripEx PRI_oMnuIB;
        ToolStripMenuItem PRI_oMnuIBRisk;
        ToolStripMenuItem PRI_oMnuCashOnHand;
        ToolStripMenuItem PRI_oMnuEnforceIB;
        ToolStripMenuItem PRI_oMnuSep23;
        ToolStripMenuItem PRI_oMnuPullAllIB;
        ToolStripMenuItem PRI_oMnuOH;
        ToolStripSeparator PRI_oMnuSep24;
        ToolStripSeparator PRI_oMnuSep5;
        ToolStripSeparator PRI_oMnuSep6;
        ToolStripSeparator PRI_oMnuSep7;
        ToolStripSeparator PRI_oMnuSep25;
        ToolStripSeparator PRI_oMnuSep22;
        ToolStripSeparator PRI_oMnuSep52;
        ToolStripSeparator PRI_oMnuSep53;
        ToolStripSeparator PRI_oMnuSep51;
        ToolStripMenuItem PRI_oMnuSetRiskTemplate;
        System.Windows.Forms.ToolBarButton PRI_oTbnRetrieveTemplate;
        MenuItemEx PRI_oMnuSep55;
        MenuItemEx PRI_oMnuRetrieveTemplate;
        ToolStripMenuItem PRI_oMnuManualRefresh;
        ToolStripSeparator PRI_oMnuSep54;
        System.Windows.Forms.Button PRI_oBnAlertSettings;
        ContextMenuStripEx PRI_oMnuAlertSettings;
        ToolStripMenuItem PRI_oMnuAL;
        ToolStripMenuItem PRI_oMnuAB;
        ToolStripMenuItem PRI_oMnuAM;
        ToolStripMenuItem PRI_oMnuQL;
        ToolStripMenuItem PRI_oMnuOPL;
        ToolStripMenuItem PRI_oMnuPL;
        ToolStripSeparator PRI_oMnuSepAlert;
        ToolStripMenuItem PRI_oMnuAll;
        ToolStripMenuItem PRI_oMnuNone;
        ToolStripMenuItem PRI_oMnuSMACProductsAcc;
        ToolStripMenuItem PRI_oMnuSMACProductsIB;
        ToolStripSeparator PRI_oMnuSep37;
        ToolStripSeparator PRI_oMnuSep36;
        ToolStripMenuItem PRI_oMnuSMACProductsFCM;
        ToolStripMenuItem PRI_oMnuSMACProductsIB2;
        ToolStripMenuItem PRI_oMnuLiqOnly;
        ToolStripSeparator PRI_oMnuSep64;
        ToolStripMenuItem PRI_oMnuSummary;
        ToolStripSeparator PRI_oMnuSepNum;
        ToolStripMenuItem PRI_oMnuSeparators;
        CheckBox PRI_oChkSummary;
        ToolStripMenuItem PRI_oMnuNTSAcc;
        ToolStripMenuItem PRI_oMnuNTSIB2;
        ToolStripMenuItem PRI_oMnuNTSFCM;
        ToolStripSeparator PRI_oMnuSep34;
        ToolStripSeparator PRI_oMnuSep35;
        ToolStripMenuItem PRI_oMnuNTSIB;
        ToolStripSeparator PRI_oMnuSep26;
        LinkLabelEx PRI_oLblMore;
        System.Windows.Forms.Panel PRI_oPnlMoreOptions;
        public System.Windows.Forms.Label PRI_oLblMoreOptions;
        public PanelWithBorder PRI_oGpMoreOptions;
        CheckBox PRI_oChkSeparators;
        RadioButton radioButton1;
        RadioButton radioButton2;
        System.Windows.Forms.Panel PRI_oPnlLegendTracker;
        public System.Windows.Forms.Label PRI_oLblLgLegend;
        public PanelWithBorder PRI_oGpLgLegend;
        RadioButton PRI_oRdFreeze;
        TableLayoutPanel PRI_oPnlTb;
        System.Windows.Forms.Label PRI_oLblRed;
        PanelWithBorder PRI_oPnlRed;
        System.Windows.Forms.Label PRI_oLblGray;
        PanelWithBorder PRI_oPnlYellow;
        System.Windows.Forms.Label PRI_oLblLgYellow;
        System.Windows.Forms.Label PRI_oLblGreen;
        PanelWithBorder PRI_oPnlGray;
        PanelWithBorder PRI_oPnlGreen;
        RadioButton PRI_oRdFreezeAt;
        System.Windows.Forms.Label PRI_oLblLgInfo;
        LinkLabelEx PRI_oLblLegend;
        ToolStripSeparator PRI_oMnuSepConf;
        ToolStripMenuItem PRI_oMnuConfigureAlert;
        CheckBox PRI_oChkWholeNumbers;
        ToolStripMenuItem PRI_oMnuWholeNumbers;
        ToolStripMenuItem PRI_oMnuResetALTV;
        ToolStripSeparator PRI_oMnuSepALTV;
        PanelWithBorder PRI_oPnlAddAcc;
        CustomButton PRI_oBnAddAcc;
        ToolStripMenuItem PRI_oMnuLiqOnlyFCM;
        ToolStripMenuItem PRI_oMnuLiqOnlyIB;
        ContextMenuStripEx PRI_oMnuAccMulti;
        ToolStripMenuItem PRI_oMnuPullAllOrdersMulti;
        ToolStripSeparator PRI_oMnuSep78;
        ToolStripMenuItem PRI_oMnuPullAllExitMulti;
        ToolStripMenuItem PRI_oMnuSetTBillBal;
        ToolStripMenuItem PRI_oMnuSetPeakBal;
        ToolStripMenuItem PRI_oMnuCC;
        ToolStripMenuItem PRI_oMnuCCResetBackCol;
        ToolStripMenuItem PRI_oMnuCCResetForeCol;
        ToolStripSeparator PRI_oMnuSepCC2;
        ToolStripMenuItem PRI_oMnuCCForeColTxt;
        ToolStripMenuItem PRI_oMnuCCBackColTxt;
        ToolStripSeparator PRI_oMnuSepCCol;
        ToolStripMenuItem PRI_oMnuPerfHistory;
        ToolStripSeparator PRI_oMnuSep77;
        ToolStripMenuItem PRI_oMnuPerfHistory2;
        ToolStripMenuItem PRI_oMnuResetALTVEOD;
        ToolStripMenuItem PRI_oMnuJournal;
        ToolStripSeparator PRI_oMnuSepJD;
        ToolStripMenuItem PRI_oMnuResetALTVIB;
        ToolStripMenuItem PRI_oMnuResetALTVEODIB;

        /// <summary>
        /// Shared by every IBDash instance: constructors increment it to number window titles, and
        /// restored unclosed windows raise it to their saved count so later windows don't reuse a
        /// number.
        /// </summary>
        public static int PUB_iInstanceCount = 0;

        /// <summary>
        /// Title text depends on the logged-in user type: admins see "Trader Dashboard", everyone
        /// else "IB Dashboard".
        /// </summary>
        public override string GetWindowName()
        {
            // Any exception while reading the login details, such as a null PUB_oLoginDetails,
            // falls back to the non-admin title instead of propagating.
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == UserType.ADMIN.ToString())
                    return @"Trader Dashboard";
                else
                    return @"IB Dashboard";
            }
            catch { return @"IB Dashboard"; }
        }

        /// <summary>
        /// Second grid, styled by InitCommonGrid in every constructor; if a saved window has no
        /// IBGrid entry, ApplyWindowData builds it fresh through InitGridIB.
        /// </summary>
        private GridEx PRI_oGdIB = new GridEx();

        /// <summary>
        /// IB id the window is bound to; it stays null when neither the caller nor the login
        /// supplies one, and then InitiateFilter is skipped.
        /// </summary>
        string PRI_sIBID;
        /// <summary>
        /// Token from AppMain.generateToken(login FCM id, PRI_sIBID); it is recomputed wherever
        /// PRI_sIBID is assigned so the two stay paired.
        /// </summary>
        string PRI_sIBKey;
        RiskAlgorithmNew PRI_oRiskAlgorithm;
        /// <summary>
        /// Filter list that a restored unclosed window replaces with a clone of its saved copy; it
        /// starts empty, so RemoveAccFilter can run on it even without saved data.
        /// </summary>
        System.Collections.ArrayList PRI_oFilter = new System.Collections.ArrayList();
        /// <summary>
        /// Stays null until a restored window supplies saved keywords or FixKwFilter fills it by
        /// reference.
        /// </summary>
        ArrayList PRI_oFilterKw;
        protected List<SingleRecord> PRI_oComboIB = new List<SingleRecord>();

        bool PRI_bCanBringIntoView;
        bool PRI_bSupressBringView = false;

        CheckBox PRI_oChkRMSActive;
        CheckBox PRI_oChkNegColor;
        LinkLabelEx PRI_oLblNegColor;
        ToolStripMenuItem PRI_oMnuFillHistory;
        ToolStripMenuItem PRI_oMnuFillHistory2;

        ToolStripMenuItem PRI_oMnuResetALTV0;
        ToolStripMenuItem PRI_oMnuResetALTVEOD0;
        ToolStripMenuItem PRI_oMnuResetSLL0;
        ToolStripMenuItem PRI_oMnuResetSLL_FCM;
        ToolStripMenuItem PRI_oMnuResetSLL_IB;
        ToolStripMenuItem PRI_oMnuResetSLL_Trd;

        /// <summary>
        /// Lookup from a string key to its grid DataRow.
        /// </summary>
        System.Collections.Generic.Dictionary<string, Xceed.Grid.DataRow> PRI_oTagList = new Dictionary<string, Xceed.Grid.DataRow>();
        /// <summary>
        /// Account entries keyed by each KV's K property, so lookups go by that key rather than by
        /// position.
        /// </summary>
        KeyedCollectionEx<string, KV> PRI_oAccounts = new KeyedCollectionEx<string, KV>(oKV => oKV.K);
        CustomValueRow PRI_oSRow;


        /// <summary>
        /// Stays -1 unless a restored unclosed window carries a saved scroll position.
        /// </summary>
        int PRI_iSvScrollPos = -1;
        Dictionary<string, string> PRI_oBuffer = new Dictionary<string, string>();
        AccountFilter PRI_oAccountFilter;


        string PRI_sSvAccKey;

        /// <summary>
        /// Exposure panel state; ApplyWindowData turns it on through ToggleIBExposure for non-admin
        /// users whose saved data marks it visible.
        /// </summary>
        bool PRI_bIBExposure = false;
        bool PRI_bRMSActive = false;
        /// <summary>
        /// Set by ApplyWindowData when saved RMSActiveEnabled is true, or directly by
        /// SetRMSActiveOnly; it is separate from PRI_bRMSActive.
        /// </summary>
        bool PRI_bSvRMSActive = false;

        const string ENABLED = @"Enabled";
        const string DISABLED = @"Disabled";

        int PRI_iRed;
        int PRI_iYellow;


        int PRI_iGray;
        int PRI_iGreen;

        bool PRI_bSummary;
        bool PRI_bNegColor = false;




        Color PRI_oNegColor;
        System.Windows.Forms.ToolStripDropDown PRI_oTrackerDp;
        ToolStripControlHostEx PRI_oTrackerHost;

        System.Windows.Forms.ToolStripDropDown PRI_oMoreDp;
        ToolStripControlHostEx PRI_oMoreHost;

        /// <summary>
        /// Starts as an empty table; a restored unclosed window replaces the whole table with its
        /// saved one instead of merging into it.
        /// </summary>
        System.Collections.Hashtable PRI_oUserData = new System.Collections.Hashtable();
        /// <summary>
        /// No initial value, so it stays null unless saved data provides a UserData2 table.
        /// </summary>
        System.Collections.Hashtable PRI_oUserData2;
        string PRI_sFMT_D;
        string PRI_sFMT_W;

        int GDHALERTSTATE = 0;

        public static int PUB_iCalcCri;

        int[,] PRI_iCols;
        public AddAccount PRI_oAddAccount;

        /// <summary>
        /// Default constructor: binds to the login's IB, if any, and restores from this form type's
        /// saved model when one exists.
        /// </summary>
        public IBDash()
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems();
                PopulateAccount();

                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);
                SetupMoreOptionsMenu();

                // If the login has no IB id, PRI_sIBID and PRI_sIBKey stay null and the default
                // path below skips InitiateFilter.
                if (AppMain.PUB_oLoginDetails.sIBID != null)
                {
                    PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
                    PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
                }

                // A saved model for this form type wins over defaults; passing false treats it as
                // a template, so ApplyWindowData keeps the IB chosen here and strips account
                // filters.
                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null)
                {
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    if (PRI_sIBID != null)
                        InitiateFilter();

                    SetDefaultAlgorithm();
                }

                // Incremented before SetWindowCount so the first window shows 1. If any earlier
                // step throws, the catch only logs, and the count and title are left unset.
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Same sequence as the default constructor, except bAttached is forwarded to
        /// CommonConstructorItems and the base setup.
        /// </summary>
        public IBDash(bool bAttached)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                PopulateAccount();
                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);
                SetupMoreOptionsMenu();
                if (AppMain.PUB_oLoginDetails.sIBID != null)
                {
                    PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
                    PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
                }

                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null)
                {
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    if (PRI_sIBID != null)
                        InitiateFilter();

                    SetDefaultAlgorithm();
                }
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// A null sIBID falls back to the login's IB. Parent handling is applied only when
        /// bIsMdiChild has a value.
        /// </summary>
        public IBDash(string sIBID, bool? bIsMdiChild = null)
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems();
                PopulateAccount();

                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);
                SetupMoreOptionsMenu();
                if (sIBID == null)
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;

                if (sIBID != null)
                {
                    PRI_sIBID = sIBID;
                    PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
                }


                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null)
                {
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    if (PRI_sIBID != null)
                        InitiateFilter();

                    SetDefaultAlgorithm();
                }

                // Runs after the saved model or defaults are applied, so the caller's MDI choice
                // overrides them.
                if (bIsMdiChild.HasValue)
                    HandleInheritedParent(bIsMdiChild.Value);

                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Opens a window for a given IB with an explicit risk algorithm and alert menu checks,
        /// which override any saved model.
        /// </summary>
        public IBDash(string sIBID, int iRiskAlgorithm, bool bALChecked, bool bABChecked, bool bAMChecked, bool bQLChecked, bool bOPLChecked, bool bPLChecked, bool bIsMdiChild)
        {
            try
            {
                // The IB id and token are set before InitializeComponent, so they are ready before
                // any setup step runs.
                PRI_sIBID = sIBID;
                PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);

                InitializeComponent();

                CommonConstructorItems();
                PopulateAccount();
                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);

                SetupMoreOptionsMenu();

                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null)
                {
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    // Unlike the other constructors, the filter is started without a null check,
                    // because the caller passes sIBID directly.
                    InitiateFilter();

                    SetDefaultAlgorithm();
                }


                // Applied after the saved or default algorithm, so the argument always takes
                // effect when no earlier step throws.
                ApplyRiskAlgorithm(iRiskAlgorithm);

                // These six checks are written after ApplyWindowData, so they replace the saved
                // AL/AB/AM/QL/OPL/PL states.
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
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Reopens a window that was never closed. ApplyWindowData with true restores IB, filters
        /// and window count from the saved data, and no instance increment happens here.
        /// </summary>
        public IBDash(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                PopulateAccount();

                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);
                SetupMoreOptionsMenu();
                ApplyWindowData(oSvData, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Restores like the single-argument overload, also forwards bAttached, and then records
        /// the window under sSaveKey as a saved window.
        /// </summary>
        public IBDash(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                PopulateAccount();

                PopulateAlertBy();
                InitCommonGrid(PRI_oGdIB);
                InitLegend(true);
                SetupMoreOptionsMenu();
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// what EVER CONSTRUCTOR CALLED CALLS THIS,
        /// THIS IS THE START POINT FOR ANY ADDITIONAL CONSTRUCTION YOU NEED TO DO.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                // Base setup runs first so inherited members such as the tool menu exist before
                // SetupToolMenu adds to them.
                base.CommonConstructorItems(bAttached);

                // The journal item and its separator are shown only for users that
                // AppMain.IsSpecialPrevileged accepts, and hidden for everyone else.
                if (AppMain.IsSpecialPrevileged())
                {
                    PRI_oMnuJournal.Visible = true;
                    PRI_oMnuSepJD.Visible = true;
                }
                else
                {
                    PRI_oMnuJournal.Visible = false;
                    PRI_oMnuSepJD.Visible = false;
                }

                // Enables the inherited auto-save for this window and sets the inherited CSV timer
                // tick period to 60.
                AutoSaveAvailable = true;
                PRI_iCSVTmTickPeriod = 60;

                SetupToolMenu();

                // Centers the add-account button horizontally; for example, Width 400 and button
                // width 100 give Round(200 - 50) = 150.
                PRI_oBnAddAcc.Left = (int)Math.Round(Width / 2d - PRI_oBnAddAcc.Width / 2d);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds a separator and a "Retrieve Template" item wired to MnuRetrieveTemplateClick to the
        /// inherited tool menu, then sets which extra controls are visible.
        /// </summary>
        private void SetupToolMenu()
        {
            try
            {

                PRI_oMnuSep55 = new MenuItemEx("-");
                PRI_oMnuTool.MenuItems.Add(PRI_oMnuSep55);
                PRI_oMnuRetrieveTemplate = new MenuItemEx("Retrieve Template", MnuRetrieveTemplateClick);
                PRI_oMnuTool.MenuItems.Add(PRI_oMnuRetrieveTemplate);

                // Admins get both new items hidden, but they are still added to the menu.
                if (AppMain.PUB_oLoginDetails.sUserType == UserType.ADMIN.ToString()) { PRI_oMnuSep55.Visible = false; PRI_oMnuRetrieveTemplate.Visible = false; }

                // The add-account panel is visible only when the login's bSelLoadEffective flag is
                // set.
                if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
                    PRI_oPnlAddAcc.Visible = true;
                else
                    PRI_oPnlAddAcc.Visible = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Replays a saved window. bIsUnclosedWindow true restores identity and session state (IB,
        /// counts, scroll, filters, user data); false keeps the constructor's IB, restarts its
        /// filter and removes account filters.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The IB-specific payload lives in the ExtendedData slot; a missing or different
                // type throws, and the catch only logs it.
                SvIBDashData oSvIBData = (SvIBDashData)oSvData[SvWindowDataPos.ExtendedData];

                //GRID DATA
                SvGridData oGridSvData = (SvGridData)oSvIBData[SvIBDashDataPos.Grid];
                PRI_oGrid.InitGrid(oGridSvData, oSvData);
                // Older or incomplete saves may have no IBGrid entry, so the IB grid is built
                // fresh instead.
                if (oSvIBData[SvIBDashDataPos.IBGrid] != null)
                {
                    SvGridData oGridSvData2 = (SvGridData)oSvIBData[SvIBDashDataPos.IBGrid];
                    PRI_oGdIB.InitGrid(oGridSvData2, oSvData);
                }
                else
                {
                    InitGridIB();
                }

                //EXPANDED OR SHRINK VIEWS (AN ADDITION THAT WAS ADDED)
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                //RISK ALGORITHM
                if (oSvIBData[SvIBDashDataPos.RiskAlgorithm] != null)
                    ApplyRiskAlgorithm((int)oSvIBData[SvIBDashDataPos.RiskAlgorithm]);
                else
                    SetDefaultAlgorithm();

                //IB EXPOSURE
                if ((!(AppMain.PUB_oLoginDetails.sUserType == UserType.ADMIN.ToString()))
                        && (oSvIBData[SvIBDashDataPos.IBExposureVisible] != null)
                        && (((bool)oSvIBData[SvIBDashDataPos.IBExposureVisible]) == true))
                { ToggleIBExposure(true); }

                // Only an auto-saved window that was never closed gets its IB, counters, scroll
                // position, filters and user data back.
                if (bIsUnclosedWindow)
                { //if its an auto saved item that was never closed.
                    //make sure to have the correct instance count
                    if (PUB_iInstanceCount < (int)oSvIBData[SvIBDashDataPos.InstanceCount])
                        PUB_iInstanceCount = (int)oSvIBData[SvIBDashDataPos.InstanceCount];
                    //also the window count for its title.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    else
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

                    if (oGridSvData[SvGridDataPos.ScrollPos] != null)
                        PRI_iSvScrollPos = (int)oGridSvData[SvGridDataPos.ScrollPos];

                    //ib id
                    PRI_sIBID = (string)oSvIBData[SvIBDashDataPos.IB];
                    PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);

                    //Account filter management
                    if (oSvIBData[SvIBDashDataPos.Account] != null)
                    {
                        PRI_oCbAccounts.SelectedItem = oSvIBData[SvIBDashDataPos.Account];
                    }
                    // The filter button is shown only when the restored account choice reads
                    // "Filtered".
                    if (PRI_oCbAccounts.Text == "Filtered")
                        PRI_oBnAccountFilter.Visible = true;

                    // Clones are taken so that later edits to the live filter lists don't alter
                    // the saved ArrayLists.
                    if (oSvIBData[SvIBDashDataPos.FilterKw] != null)
                        PRI_oFilterKw = (ArrayList)((ArrayList)oSvIBData[SvIBDashDataPos.FilterKw]).Clone();

                    if (oSvIBData[SvIBDashDataPos.Filter] != null)
                    {
                        PRI_oFilter = (ArrayList)((ArrayList)oSvIBData[SvIBDashDataPos.Filter]).Clone();
                        // Passes the restored filter to ActualOrders.FixKwFilter with 24, which
                        // may replace PRI_oFilterKw through its ref parameter.
                        ActualOrders.FixKwFilter(24, PRI_oFilter, ref PRI_oFilterKw);
                    }

                    if ((oSvIBData[SvIBDashDataPos.RMSActiveEnabled] != null) && (((bool)oSvIBData[SvIBDashDataPos.RMSActiveEnabled]) == true))
                        PRI_bSvRMSActive = true;

                    if (oSvIBData[SvIBDashDataPos.UserData] != null)
                        PRI_oUserData = (System.Collections.Hashtable)oSvIBData[SvIBDashDataPos.UserData];

                    if (oSvIBData[SvIBDashDataPos.UserData2] != null)
                        PRI_oUserData2 = (System.Collections.Hashtable)oSvIBData[SvIBDashDataPos.UserData2];
                }
                else if (PRI_sIBID != null)
                {
                    InitiateFilter();
                }

                // Template restores drop account filters, while unclosed windows keep theirs.
                if (!bIsUnclosedWindow) { RemoveAccFilter(PRI_oFilter); }

                // Each alert menu check is restored only when it was saved, otherwise the designer
                // default stays.
                if (oSvIBData[SvIBDashDataPos.ALChecked] != null)
                    PRI_oMnuAL.Checked = (bool)oSvIBData[SvIBDashDataPos.ALChecked];

                if (oSvIBData[SvIBDashDataPos.ABChecked] != null)
                    PRI_oMnuAB.Checked = (bool)oSvIBData[SvIBDashDataPos.ABChecked];

                if (oSvIBData[SvIBDashDataPos.AMChecked] != null)
                    PRI_oMnuAM.Checked = (bool)oSvIBData[SvIBDashDataPos.AMChecked];

                if (oSvIBData[SvIBDashDataPos.QLChecked] != null)
                    PRI_oMnuQL.Checked = (bool)oSvIBData[SvIBDashDataPos.QLChecked];

                if (oSvIBData[SvIBDashDataPos.OPLChecked] != null)
                    PRI_oMnuOPL.Checked = (bool)oSvIBData[SvIBDashDataPos.OPLChecked];

                if (oSvIBData[SvIBDashDataPos.PLChecked] != null)
                    PRI_oMnuPL.Checked = (bool)oSvIBData[SvIBDashDataPos.PLChecked];

                // The summary view is toggled only for admins whose saved data requests it;
                // ToggleSummary flips the state rather than setting it.
                if (AppMain.PUB_oLoginDetails != null)
                    if (AppMain.PUB_oLoginDetails.sUserType == UserType.ADMIN.ToString()
                        && oSvIBData[SvIBDashDataPos.ShowSummary] != null
                        && (bool)oSvIBData[SvIBDashDataPos.ShowSummary])
                        ToggleSummary();

                // The menu item and checkbox are kept in sync, with the saved value going to the
                // menu first.
                if (oSvIBData[SvIBDashDataPos.ShowSeparators] != null)
                {
                    PRI_oMnuSeparators.Checked = (bool)oSvIBData[SvIBDashDataPos.ShowSeparators];
                    PRI_oChkSeparators.Checked = PRI_oMnuSeparators.Checked;
                }
                if (oSvIBData[SvIBDashDataPos.WholeNumbers] != null)
                {
                    PRI_oMnuWholeNumbers.Checked = (bool)oSvIBData[SvIBDashDataPos.WholeNumbers];
                    PRI_oChkWholeNumbers.Checked = PRI_oMnuWholeNumbers.Checked;
                }
                // Runs after both the separators and whole-numbers flags are restored, so the
                // formatting reflects the saved state.
                SetFormatting();

                // The checkbox and the PRI_bNegColor field are set together so they agree.
                if (oSvIBData[SvIBDashDataPos.NegColor] != null)
                {
                    PRI_oChkNegColor.Checked = (bool)oSvIBData[SvIBDashDataPos.NegColor];
                    PRI_bNegColor = PRI_oChkNegColor.Checked;
                }

                // Window parameters from the saved data are applied last, after all content state.
                SetWindowParams(oSvData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Marks the window to treat RMS-active as enabled, the same effect as a saved
        /// RMSActiveEnabled flag.
        /// </summary>
        public void SetRMSActiveOnly()
        {
            try
            {
                PRI_bSvRMSActive = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Gives a grid the dashboard's shared look: fills its parent with no border, draws
        /// Gainsboro lines on every row and column, and is read-only so users cannot edit cells.
        /// </summary>
        void InitCommonGrid(GridEx oGd)
        {
            try
            {
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.White;
                oGd.GridLineColor = Color.Gainsboro;
                oGd.BorderStyle = BorderStyle.None;
                oGd.BackColor = SystemColors.Control;
                oGd.ForeColor = Color.Black;
                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.VtColor = Color.Gainsboro;
                oGd.HzColor = Color.Gainsboro;
                oGd.VtFreq = 1;
                oGd.HzFreq = 1;
                oGd.ReadOnly = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
