/*
 * Runs a dashboard window with three grids: a main grid plus separate FCM and CF sections, each
 * with its own grid panel, splitter, context menu and row lookup. All four constructors follow one
 * fixed sequence: build controls, fill combos, hide unsupported sections, style the grids, then
 * restore a saved layout through ApplyWindowData or fall back to defaults. On Load, trader logins
 * are closed at once. Other user types get menus adjusted by role, the grids populated, and the
 * form registered with the account, IB, FCM and CF stores. UnSubscribeOnClose reverses that
 * registration. The PRI_bFCM and PRI_bCF flags hold whether each section is shown, and SHFCM and
 * SHCF flip them, so both the restore path and the buttons depend on those flags matching what is
 * on screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using Xceed.Grid;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	[Serializable]
	public partial class FCMDash : SavableForm, IUpdateSettings, INotification, ISavable
	{
		#region Declare

		/// <summary>
		/// Designer container; Dispose releases it only when called with bDisposing true.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Main grid; styled by InitCommonGrid, its decimal comparers are replaced on Load, and its
		/// mouse and first-visible-row handlers are detached in UnSubscribeOnClose.
		/// </summary>
		private GridEx PRI_oGrid;
		private PanelWithBorder PRI_oPnlControls;
		private ComboBoxEx PRI_oCbAlertBy;
		private Panel PRI_oPnlGrid;
		private Label PRI_oLblAlert;

		private ComboBoxEx PRI_oCbLimEnabled;
		private Numeric PRI_oNmLimit;

		private PanelWithBorder PRI_oPnlFCM;

        private Label PRI_oLbFCM;

        /// <summary>
        /// Created at field initialization; ApplyWindowData then either restores its saved layout
        /// or builds it with InitGridFCM.
        /// </summary>
        private GridEx PRI_oGdFCM = new GridEx();

		private Panel PRI_oPnlFCMGrid;

		private PanelWithBorder PRI_oPnlCF;
		private Label PRI_oLblCF;
		private GridEx PRI_oGdCF = new GridEx();
		private Panel PRI_oPnlCFGrid;
		private Splitter PRI_oSprFCM;
		private Splitter PRI_oSprCF;

		private Label PRI_oLblIB;

		/// <summary>
		/// String-keyed maps to grid rows, one per grid, kept apart so a key in one map never
		/// resolves to a row in another grid.
		/// </summary>
		private Dictionary<string, Xceed.Grid.DataRow> PRI_oTags = new Dictionary<string, Xceed.Grid.DataRow>();
		private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagsFCM = new Dictionary<string, Xceed.Grid.DataRow>();
		private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagsCF = new Dictionary<string, Xceed.Grid.DataRow>();

		private ContextMenuStripEx PRI_oMnuFCM;
		private ToolStripMenuItem PRI_oMnuFCMRisk;
		private ContextMenuStripEx PRI_oMnuCF;
		private ToolStripMenuItem PRI_oMnuCFRisk;

		private ContextMenuStripEx PRI_oMnuIB;
		private ToolStripMenuItem PRI_oMnuIBRisk;
		private ToolStripMenuItem PRI_oMnuIBDash;
		private ToolStripMenuItem PRI_oMnuEnforceIB;
		private ToolStripMenuItem PRI_oMnuEnformceFCM;

		private ImageList PRI_oIm;
		private ToolStripMenuItem PRI_oMnuPullAllIB;
		private ToolStripMenuItem PRI_oMnuSep23;

		private ToolStripMenuItem PRI_oMnuPullAllFCM;
		

		/// <summary>
		/// True while the FCM grid panel is shown. It starts true to match the initial layout, and
		/// SHFCM flips it on every call.
		/// </summary>
		private bool PRI_bFCM = true;
		/// <summary>
		/// Same flag for the CF grid panel, flipped by SHCF.
		/// </summary>
		private bool PRI_bCF = true;

		private ToolStripMenuItem PRI_oMnuCashOnHand;
		private ToolStripMenuItem PRI_oMnuEditCashFCM;
		private ToolStripSeparator PRI_oMnuSep26;
		private ToolStripSeparator PRI_oMnuSep22;
		private ToolStripSeparator PRI_oMnuSep24;
		private ToolStripSeparator PRI_oMnuSep25;
		private ToolStripSeparator PRI_oMnuSep20;
		private ToolStripSeparator PRI_oMnuSep21;
		private ToolStripSeparator PRI_oMnuSep51;
		private Button PRI_oBnSFCM;
		private Button PRI_oBnSCF;
		private LinkLabelEx PRI_oLblRMSActive;
        private PanelWithBorder PRI_oPnl;
        private Button PRI_oBnAlertSettings;
        private ContextMenuStripEx PRI_oMnuAlertSettings;
        private ToolStripMenuItem PRI_oMnuAL;
        private ToolStripMenuItem PRI_oMnuAB;
        private ToolStripMenuItem PRI_oMnuAM;
        private ToolStripMenuItem PRI_oMnuQL;
        private ToolStripMenuItem PRI_oMnuOPL;
        private ToolStripMenuItem PRI_oMnuPL;
        private ToolStripSeparator PRI_oMnuSepAlert;
        private ToolStripMenuItem PRI_oMnuAll;
        private ToolStripMenuItem PRI_oMnuNone;
        private RiskAlgorithmNew PRI_oRiskAlgorithm;

        private int PRI_iProfit;
        private int PRI_iModerate;
        private int PRI_iHighLoss;
        private int PRI_iNoPosition;

		/// <summary>
		/// Texts of the two items PopulateLimEnabled adds, in this order, so index 0 is Enabled and
		/// index 1 is Disabled.
		/// </summary>
		public const string ENABLED = "Enabled";
		public const string DISABLED = "Disabled";
		private bool PRI_bCanBringIntoView = false;
		private bool PRI_bSupressBringView = false;

		private int PRI_iCountStart = 0;

        private ToolStripMenuItem PRI_oMnuSMACProductsFCM;
        private ToolStripMenuItem PRI_oMnuSMACProductsIB;
        private ToolStripSeparator PRI_oMnuSep36;
        private ToolStripSeparator PRI_oMnuSep37;
        private ToolStripMenuItem PRI_oMnuNTSFCM;
        private ToolStripMenuItem PRI_oMnuNTSIB;
        private int PRI_iCountEnd;

		#endregion

		#region Overrides

		public override string GetWindowName()
		{
			return "FCM Dashboard";
		}

		#endregion

		#region Constructor.
		/// <summary>
		/// Constructor.
		/// </summary>
		public FCMDash()
		{
			// Order matters. Controls exist only after InitializeComponent, and combos, section
			// visibility and grid styling are all set before a saved layout is applied or defaults
			// are built.
			try
			{
				InitializeComponent();

                CommonConstructorItems();
                PopulateAlertBy();
                PopulateLimEnabled();
                EnDisFCMCF();
                InitCommonGrid(PRI_oGrid);
                InitCommonGrid(PRI_oGdCF);
                InitCommonGrid(PRI_oGdFCM);

                // A saved model for this window type takes precedence. Without one, the grid,
                // parent and risk algorithm are initialized fresh.
                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());

                if (oSvData != null)
                    ApplyWindowData(oSvData, false);
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    SetDefaultAlgorithm();
                }

                SetWindowText();
            }
            catch (Exception oEx)
            {
                // Any failure is logged and not rethrown, so the form is still constructed even if
                // a step stops part way.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
         
		}

		/// <summary>
		/// Identical to the parameterless constructor, except that bAttached is passed on to
		/// CommonConstructorItems.
		/// </summary>
		public FCMDash(bool bAttached)
		{
			try
			{
				InitializeComponent();
                
                CommonConstructorItems(bAttached);
                PopulateAlertBy();
                PopulateLimEnabled();
                EnDisFCMCF();
                InitCommonGrid(PRI_oGrid);
                InitCommonGrid(PRI_oGdCF);
                InitCommonGrid(PRI_oGdFCM);

                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());

                if (oSvData != null)
                    ApplyWindowData(oSvData, false);
                else
                {
                    InitGrid();
                    SetDefaultParent();
                    SetDefaultAlgorithm();
                }
                
                SetWindowText();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        public FCMDash(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems();
                PopulateAlertBy();
                PopulateLimEnabled();
                EnDisFCMCF();
                InitCommonGrid(PRI_oGrid);
                InitCommonGrid(PRI_oGdCF);
                InitCommonGrid(PRI_oGdFCM);
                // There is no default fallback here. A null oSvData makes ApplyWindowData log an
                // exception and skip all of its restoring.
                ApplyWindowData(oSvData, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public FCMDash(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();

                CommonConstructorItems();
                PopulateAlertBy();
                PopulateLimEnabled();
                EnDisFCMCF();
                InitCommonGrid(PRI_oGrid);
                InitCommonGrid(PRI_oGdCF);
                InitCommonGrid(PRI_oGdFCM);

                // After the data is applied, the form is also registered as a saved window under
                // sSaveKey.
                ApplyWindowData(oSvData, true);

                SetAsASavedWindow(sSaveKey, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        /// <summary>
        /// Appends the login's FCM ID to the title only once. A null title becomes the cover name
        /// plus the suffix, a title equal to the bare cover name gets the suffix, and any other
        /// title is left alone, so repeated calls never stack suffixes.
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                if (PRI_sTitle == null)
                    PRI_sTitle = GetWindowNameCover() + " - " + AppMain.PUB_oLoginDetails.sFCMID;
                else if (PRI_sTitle == GetWindowNameCover())
                    PRI_sTitle += " - " + AppMain.PUB_oLoginDetails.sFCMID;

                base.SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		#region Apply & Save

        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // Dashboard-specific settings sit in the ExtendedData slot of the saved window
                // data, and every later read comes from this object.
                SvFCMDashData oDash = (SvFCMDashData)oSvData[SvWindowDataPos.ExtendedData];
                PRI_oGrid.InitGrid((SvGridData)oDash[SvFCMDashDataPos.Grid], oSvData);

                // Saved data may lack the FCM or CF grid entries; in that case the grid is built
                // with its default layout instead.
                if (oDash[SvFCMDashDataPos.FCMGrid] != null)
                    PRI_oGdFCM.InitGrid((SvGridData)oDash[SvFCMDashDataPos.FCMGrid], oSvData);
                else
                    InitGridFCM();

                if (oDash[SvFCMDashDataPos.CFGrid] != null)
                    PRI_oGdCF.InitGrid((SvGridData)oDash[SvFCMDashDataPos.CFGrid], oSvData);
                else
                    InitGridCF();

                // The base restore runs after the grids have their layouts and before the
                // algorithm, heights and visibility are applied.
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                // The algorithm is stored as an int; a missing entry falls back to the default
                // algorithm.
                if (oDash[SvFCMDashDataPos.RiskAlgorithm] != null)
                    ApplyRiskAlgorithm((int)oDash[SvFCMDashDataPos.RiskAlgorithm]);
                else
                    SetDefaultAlgorithm();

                if (oDash[SvFCMDashDataPos.FCMHeight] != null)
                    PRI_oPnlFCMGrid.Height = (int)oDash[SvFCMDashDataPos.FCMHeight];


                if (oDash[SvFCMDashDataPos.CFHeight] != null)
                    PRI_oPnlCFGrid.Height = (int)oDash[SvFCMDashDataPos.CFHeight];


                // SHFCM is a toggle, so this hides the section only because PRI_bFCM is still true
                // at this point. A saved false leads to one call, which changes true to hidden.
                if (oDash[SvFCMDashDataPos.FCMVisible] != null && !(bool)oDash[SvFCMDashDataPos.FCMVisible])
                    SHFCM();

                if (oDash[SvFCMDashDataPos.CFVisible] != null && !(bool)oDash[SvFCMDashDataPos.CFVisible])
                    SHCF();
                

                // Each alert menu check is restored only when present; otherwise the designer's
                // checked state stays.
                if (oDash[SvFCMDashDataPos.ALChecked] != null)
                    PRI_oMnuAL.Checked = (bool)oDash[SvFCMDashDataPos.ALChecked];

                if (oDash[SvFCMDashDataPos.ABChecked] != null)
                    PRI_oMnuAB.Checked = (bool)oDash[SvFCMDashDataPos.ABChecked];

                if (oDash[SvFCMDashDataPos.AMChecked] != null)
                    PRI_oMnuAM.Checked = (bool)oDash[SvFCMDashDataPos.AMChecked];

                if (oDash[SvFCMDashDataPos.QLChecked] != null)
                    PRI_oMnuQL.Checked = (bool)oDash[SvFCMDashDataPos.QLChecked];

                if (oDash[SvFCMDashDataPos.OPLChecked] != null)
                    PRI_oMnuOPL.Checked = (bool)oDash[SvFCMDashDataPos.OPLChecked];

                if (oDash[SvFCMDashDataPos.PLChecked] != null)
                    PRI_oMnuPL.Checked = (bool)oDash[SvFCMDashDataPos.PLChecked];

                SetWindowParams(oSvData);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		#endregion

		#region Initialization
		/// <summary>
		/// Gives every grid the same look: fills its panel, has no border, uses white and Gainsboro
		/// line colors, and shows vertical and horizontal lines at frequency 1.
		/// </summary>
		private void InitCommonGrid(GridEx oGd)
		{
			try
			{
				oGd.Dock = DockStyle.Fill;
				oGd.GridLineBackColor = Color.White;
				oGd.GridLineColor = Color.Gainsboro;
				oGd.BorderStyle = BorderStyle.None;
				oGd.BackColor = SystemColors.Window;
				oGd.ForeColor = Color.Black;
				oGd.VtLine = true;
				oGd.HzLine = true;
				oGd.VtColor = Color.Gainsboro;
				oGd.HzColor = Color.Gainsboro;
				oGd.VtFreq = 1;
				oGd.HzFreq = 1;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void PopulateAlertBy()
		{
			try
			{
				// Clearing first means repeated calls do not duplicate items. The order fixes the
				// indices: 0 is %Max Allowable Loss through 4 Quantity Limits.
				if (PRI_oCbAlertBy != null)
					PRI_oCbAlertBy.Items.Clear();
                
                PRI_oCbAlertBy.Items.Add("%Max Allowable Loss");
                PRI_oCbAlertBy.Items.Add("Account Balance");
                PRI_oCbAlertBy.Items.Add("Net Open Value");
                PRI_oCbAlertBy.Items.Add("Available Margin");
                PRI_oCbAlertBy.Items.Add("Quantity Limits");

			}
			catch (Exception oEx)
			{
				PRI_oCbAlertBy.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void PopulateLimEnabled()
		{
			try
			{
				// Cleared first for the same reason, leaving exactly the two items ENABLED and
				// DISABLED.
				PRI_oCbLimEnabled.Items.Clear();
				PRI_oCbLimEnabled.Items.Add(ENABLED);
				PRI_oCbLimEnabled.Items.Add(DISABLED);

			}
			catch (Exception oEx)
			{
				PRI_oCbAlertBy.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}


		/// <summary>
		/// Hides the FCM and CF sections when they are not supported.
		/// </summary>
		private void EnDisFCMCF()
		{
			try
			{

				// The two checks are independent, so either section, both or neither can be
				// hidden. Panel, grid panel and splitter are hidden together, and the PRI_bFCM and
				// PRI_bCF flags are not changed here.
				if (!AppMain.PUB_oFCMStore.PUB_bSupported)
				{
					PRI_oPnlFCM.Visible = false;
					PRI_oPnlFCMGrid.Visible = false;
					PRI_oSprFCM.Visible = false;
				}

				if (!AppMain.PUB_oCFStore.PUB_bSupported)
				{
					PRI_oPnlCF.Visible = false;
					PRI_oPnlCFGrid.Visible = false;
					PRI_oSprCF.Visible = false;
				}
				
			}
			catch (Exception oEx)
			{
				PRI_oCbAlertBy.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		#region Dispose And UnSubscribe			
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// Components are released only on an explicit dispose. The catch still calls
				// base.Dispose so base cleanup is attempted after a failure.
				if (bDisposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				base.Dispose(bDisposing);
			}
		}
		/// <summary>
		/// Unsubscribe from receiving Reuquest from server.
		/// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // The RMS request is removed only if one was made. The four store removals mirror
                // the registrations done in FrmLoad.
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeRMSRequest(PRI_oRequest);

                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oIBStore.RemoveFromNotifyList(this);
                AppMain.PUB_oFCMStore.RemoveFromNotifyList(this);
                AppMain.PUB_oCFStore.RemoveFromNotifyList(this);
                base.UnSubscribeOnClose();

                // Detaches handlers from all three grids so the closed form no longer receives
                // their events.
                PRI_oGdFCM.MouseDown -= FrmMouseDown;
                PRI_oGdCF.MouseDown -= FrmMouseDown;
                PRI_oGrid.MouseDown -= FrmMouseDown;

                PRI_oGrid.FirstVisibleRowChanged -= GdFirstVisibleRowChanged;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
		#endregion

		#region Events
		/// <summary>
		/// Handles Form Load.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
            try
            {

                // User type is compared as the string form of the enum's int value. For a trader,
                // BeginInvoke defers hiding and closing until after the Load handler returns, and
                // the return skips all initialization, so the form never joins the stores' notify
                // lists.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.UserType.TRADER).ToString())
                {
                    BeginInvoke(new Action(() =>
                    {
                        Hide();
                        Close();
                    }));
                    return;
                }
                else if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.UserType.SALES_REP).ToString())
                {
                    // Sales reps lose the enforce item and two separators, and the risk item is
                    // relabeled as view-only.
                    PRI_oMnuEnforceIB.Visible = false;
                    PRI_oMnuSep23.Visible = false;
                    PRI_oMnuSep51.Visible = false;
                    PRI_oMnuIBRisk.Text = "View Risk Parameters";
                }
                else if(AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.UserType.FCM).ToString())
                {
                    PRI_oLblRMSActive.Text = "Show RMS active accounts across all IBs";
                }

                PRI_oMnuSMACProductsFCM.Text = SMACProducts.GetWindowName(SMACLevel.FCM, false);
                PRI_oMnuSMACProductsIB.Text = SMACProducts.GetWindowName(SMACLevel.IB, false);

                // Right-aligns the label 8 pixels left of the alert settings button. For example,
                // with the button's Left at 600 and a label width of 200, the label's Left is 600
                // - 200 - 8 = 392.
                PRI_oLblRMSActive.Left = PRI_oBnAlertSettings.Left - PRI_oLblRMSActive.Width - 8;

                CommonInit();



                // Registration comes after CommonInit, so the grids are already populated when
                // this form joins the stores' notify lists.
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
				AppMain.PUB_oIBStore.AddToNotifyList(this);
				AppMain.PUB_oFCMStore.AddToNotifyList(this);
				AppMain.PUB_oCFStore.AddToNotifyList(this);

				// Only the main grid's columns are changed: any column whose comparer is a
				// CompareDecimal gets a new CompareDecimalPNL.
				foreach (Column oCol in PRI_oGrid.Columns)
					if (oCol.DataComparer is CompareDecimal)
						oCol.DataComparer = new CompareDecimalPNL();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        protected override void CommonInit()
        {
            try
            {
                // Events are wired first. The three grids are then passed to AddToGrids and
                // populated in the order IB, FCM, CF, and the base initialization runs last.
                InitEvents();

                AddToGrids(PRI_oGrid);
                AddToGrids(PRI_oGdFCM);
                AddToGrids(PRI_oGdCF);

                doPopulateIB();
                doPopulateFCM();
                doPopulateCF();

                base.CommonInit();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #region Common
        protected override void LoadIcons()
        {
            try
            {
                // Clearing before adding keeps the list to the single icon at index 0, even if
                // LoadIcons runs again.
                PRI_oIm.Images.Clear();

                PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));


                PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_FCM_Dashboard.png"));

                base.LoadIcons();

                // A separate try means a failure while setting menu icons is logged there and does
                // not reach the outer handler after the header and base icons are already loaded.
                try
                {
                    MainFrame.SetMenuIcon("Edit Risk Parameters", new ToolStripMenuItem[] { PRI_oMnuFCMRisk, PRI_oMnuIBRisk, PRI_oMnuCFRisk });
                    MainFrame.SetMenuIcon("Edit Risk Parameters", new ToolStripMenuItem[] { PRI_oMnuFCMRisk, PRI_oMnuIBRisk });

                    MainFrame.SetMenuIcon("SMAC Products", new ToolStripMenuItem[] { PRI_oMnuSMACProductsFCM, PRI_oMnuSMACProductsIB });
                    MainFrame.SetMenuIcon("No Trade Symbols", new ToolStripMenuItem[] { PRI_oMnuNTSFCM, PRI_oMnuNTSIB });

                    // The same trader check as in FrmLoad picks which dashboard icon name is
                    // applied to the dashboard menu item.
                    if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.UserType.TRADER).ToString())
                        MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    else
                        MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash});

                }
                catch (Exception oEx)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
		#endregion

		#region Show Hide

		/// <summary>
		/// Toggles the FCM grid panel and its splitter using PRI_bFCM. Showing shrinks the CF
		/// header panel by 2 pixels and hiding grows it by 2, so each hide and show pair leaves its
		/// height unchanged. The button text switches between two glyph strings to reflect the
		/// state.
		/// </summary>
		private void SHFCM()
		{
			try
			{
				if (PRI_bFCM == false)
				{
					PRI_bFCM = true;
					PRI_oBnSFCM.Text = "á";
					PRI_oPnlCF.Height = PRI_oPnlCF.Height - 2;
					PRI_oSprFCM.Visible = true;
					PRI_oPnlFCMGrid.Visible = true;
				}
				else
				{
					PRI_bFCM = false;
					PRI_oBnSFCM.Text = "â";
					PRI_oPnlFCMGrid.Visible = false;
					PRI_oPnlCF.Height = PRI_oPnlCF.Height + 2;
					PRI_oSprFCM.Visible = false;

				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion


		#region Splitter Expanded


		/// <summary>
		/// Toggles the CF grid panel and its splitter using PRI_bCF in the same way as SHFCM, but
		/// without any height adjustment.
		/// </summary>
		private void SHCF()
		{
			try
			{
				if (PRI_bCF == false)
				{
					PRI_bCF = true;
					PRI_oBnSCF.Text = "á";
					PRI_oSprCF.Visible = true;
					PRI_oPnlCFGrid.Visible = true;
				}
				else
				{
					PRI_bCF = false;
					PRI_oBnSCF.Text = "â";
					PRI_oPnlCFGrid.Visible = false;
					PRI_oSprCF.Visible = false;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
	}
}
