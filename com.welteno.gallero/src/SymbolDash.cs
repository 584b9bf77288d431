/*
 * Shows one account's positions in a read-only grid, with one row per position key, and keeps
 * those rows current from store notifications. A window is built in one of three ways: fresh, with
 * an account list passed in; InstaDash; or a saved workspace, where the account list is rebuilt
 * from the IB's accounts. Every path sets up the grid columns and fills the account combo. On Load
 * the form finishes grid setup, fills rows for the selected account, and subscribes to position
 * completion and to the account and position notify lists; UnSubscribeOnClose removes those
 * subscriptions again. PRI_oTagList maps position keys to rows so that repeated notifications
 * update a row in place, and the combo's item order is kept aligned with the sorted keys of
 * PRI_oAccData.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    /// <summary>
    /// Threaded by IB
    /// Need Positions, Account
    /// </summary>
    [Serializable]
    public class SymbolDash : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Shared by every SymbolDash window. The fresh constructor increments it, and
        /// ApplyWindowData for unclosed windows can only raise it. GetExtendedData saves it so
        /// numbering continues across sessions.
        /// </summary>
        static public int PUB_iInstanceCount = 0;  //Used to generate Instance Window Names
        /// <summary>
        /// Key of the account whose positions are shown. ProcessSymbol drops any position whose
        /// ACCOUNT_ID differs. It is set by the fresh constructor, by restored data, or by
        /// ProcessAccContracts from the combo selection.
        /// </summary>
        private string PRI_sAccKey;
        /// <summary>
        /// SetAccounts uses it to fetch the account list, CheckAndAddAccount compares new accounts'
        /// MASTER_ACCOUNT_ID against it, and SetWindowText appends it to the title.
        /// </summary>
        private string PRI_sIBID;
        /// <summary>
        /// Because a SortedList orders by key, combo item i always shows the nickname for Keys[i].
        /// PopulateAccount and CheckAndAddAccount maintain this alignment, and ProcessAccContracts
        /// and CbAccountCommitted rely on it to turn an index back into a key.
        /// </summary>
        private SortedList<string, string> PRI_oAccData = new SortedList<string, string>();  //Key is Account Code   Data is Nick Name
        /// <summary>
        /// Maps each position key to its grid row. ProcessAccount clears it together with the grid
        /// rows so it never points at a removed row.
        /// </summary>
        private Dictionary<string, DataRow> PRI_oTagList = new Dictionary<string, DataRow>();

        /// <summary>
        /// Constant name, the same for every instance whatever its account or number.
        /// </summary>
        public override string GetWindowName()
        {
            return "Symbol Dashboard";
        }

        #region "To be called by non instadash instances closing the window"
        /// <summary>
        /// Any exception is logged and not rethrown, so the constructor returns with only the steps
        /// that ran before the failure. The account list, key and IB must be assigned before
        /// PopulateAccount and SetWindowText read them.
        /// </summary>
        public SymbolDash(SortedList<string, string> oAccData, string sAccKey, string sIBID, bool bIsMdiChild)
        {
            try
            {
                //Constructor for non instadash instances
                InitializeComponent();

                CommonConstructorItems();
                PRI_oAccData = oAccData;
                PRI_sAccKey = sAccKey;
                PRI_sIBID = sIBID;

                SvWindowData oSvData = AppMain.GetWindowModel(GetType());
                if (oSvData != null)
                {
                    // Passing false restores only the grid layout and window parameters. The IB,
                    // account key and instance counter just passed in are not overwritten by the
                    // saved model.
                    ApplyWindowData(oSvData, false);
                }
                else
                {
                    // With no saved model for this type, the default columns and the single header
                    // row are built, and the default parent is set.
                    InitGrid();
                    SetDefaultParent();
                }

                PopulateAccount();
                HandleInheritedParent(bIsMdiChild);
                // Incremented before SetWindowCount so this window takes the new value; with two
                // earlier windows the counter goes from 2 to 3 and this window is numbered "3".
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());

                // Runs after PRI_sIBID is assigned so the IB can be appended to the title.
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "Constructor for InstaDash or from Saved data"

        //Need to disable save option if instadash [This is done separately]
        /// <summary>
        ///  Constructor for InstaDash
        /// </summary>
        /// <param name="oSvData"></param>
        public SymbolDash(SvWindowData oSvData)
        {
            //Constructor for InstaDash
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                // Passing true takes the IB, account key, window count and a possibly higher
                // instance counter from the saved data.
                ApplyWindowData(oSvData, true);
                // SetAccounts needs the PRI_sIBID that ApplyWindowData just restored, and
                // PopulateAccount needs the list SetAccounts builds, so these three calls must
                // stay in this order.
                SetAccounts();
                PopulateAccount();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Constructor for Saving Workspace
        /// </summary>
        /// <param name="oSvData"></param>
        /// <param name="bAttached"></param>
        /// <param name="sSaveKey"></param>
        public SymbolDash(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            //Constructor for Saving Workspace
            try
            {
                InitializeComponent();
                // bAttached is passed straight to the shared setup; the rest of the sequence
                // matches the InstaDash constructor.
                CommonConstructorItems(bAttached);
                ApplyWindowData(oSvData, true);
                // sSaveKey defaults to null when the caller omits it.
                SetAsASavedWindow(sSaveKey, true);
                // As in the InstaDash constructor, the account list is rebuilt from the restored
                // IB before the combo is filled.
                SetAccounts();
                PopulateAccount();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "Fix to apply Window Data - UI Objects"

        /// <summary>
        /// Common routine to apply received Window Data
        /// </summary>
        /// <param name="oSvData">Received Window data</param>
        /// <param name="bIsUnclosedWindow"></param>
        /// <remarks>Called from relevant Constructors above </remarks>
        protected override void ApplyWindowData(SvWindowData oSvData, Boolean bIsUnclosedWindow)
        {
            // Restores the grid layout first, then the base window data. The per-window fields are
            // restored only when bIsUnclosedWindow is true. If a cast fails, for example because
            // ExtendedData is not a SvSymbolDashData, the exception is logged and the remaining
            // steps, including SetWindowParams, are skipped.
            try
            {
                //Extended Data - all SymbolDash specific data
                var oExD = (SvSymbolDashData)oSvData[SvWindowDataPos.ExtendedData];

                //Populate the grid with the incoming Data
                PRI_oGrid.InitGrid((SvGridData)oExD[SvSymbolDashDataPos.Grid], oSvData);

                // The base call runs after the grid has its layout, whichever value
                // bIsUnclosedWindow has.
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                if (bIsUnclosedWindow) //Only for unclosed windows, opening windows should maintain this value
                {
                    // The counter is only ever raised. A counter of 2 with a saved value of 5
                    // becomes 5; a counter of 7 with a saved value of 5 stays 7. Fresh windows
                    // opened later therefore number above every restored one.
                    if (PUB_iInstanceCount < (int)oExD[SvSymbolDashDataPos.InstanceCount])
                        PUB_iInstanceCount = (int)oExD[SvSymbolDashDataPos.InstanceCount];

                    // When no window count was stored, the number is taken back out of the saved
                    // title text.
                    if (oSvData[SvWindowDataPos.WindowCount]!=null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    else
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

                    // The IB and account key are restored only here. A window opened from a saved
                    // model through the fresh constructor keeps the values it was given.
                    PRI_sIBID = (string)oExD[SvSymbolDashDataPos.IB];

                    PRI_sAccKey = (string)oExD[SvSymbolDashDataPos.AccountKey];
                }

                SetWindowParams(oSvData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "To call by Instadash to get account data and increase flexibility"
        /// <summary>
        /// Replaces PRI_oAccData with a new list built from the accounts of PRI_sIBID. Each key is
        /// an account key and each value comes from GetAccountId. If Add throws on a duplicate key,
        /// the exception is logged and the list keeps the entries added before it.
        /// </summary>
        private void SetAccounts()
        {
            try
            {
                PRI_oAccData = new SortedList<string, string>();
                string[] iAccountKeys = AppMain.PUB_oAccountStore.GetAccountsIB(PRI_sIBID);

                for (int i = 0; i < iAccountKeys.Length; i++)
                {
                    // SortedList.Add keeps the keys ordered, so the combo later lists accounts in
                    // key order rather than the order GetAccountsIB returned them.
                    PRI_oAccData.Add(iAccountKeys[i], AppMain.GetAccountId(iAccountKeys[i]));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region "To edit window text if IB matches admin"
        /// <summary>
        /// Appends IB to title always for admin watch purposes
        /// </summary>
        public override void SetWindowText()
        {
            try
            {
                // User types are compared as the string form of the enum's integer value. Admin
                // and IB-admin users, and windows with no IB, keep the base title unchanged.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.ADMIN).ToString() || AppMain.PUB_oLoginDetails.sUserType == ((int)LoginDetails.USER_TYPE.IB_ADMIN).ToString() ||
                    MainFrame.IsEmpty(PRI_sIBID))
                {
                    base.SetWindowText();
                    return;
                }

                // A null title is built for the first time with the IB suffix. A title equal to
                // the plain window name gets the suffix appended. Any other title, such as one
                // that already carries the suffix, is left as it is, so repeated calls never
                // append the IB twice.
                if (PRI_sTitle == null)
                    PRI_sTitle = GetWindowNameCover() + " - " + PRI_sIBID;
                else if (PRI_sTitle == GetWindowNameCover())   //In case the windows is already open
                {
                    PRI_sTitle = PRI_sTitle + " - " + PRI_sIBID;
                }
                base.SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "Window Dispose"
        /// <summary>
        /// components owns the grid context menu, which was created with this.components, so
        /// disposing it releases the menu. If components.Dispose throws, base.Dispose is still
        /// called from the catch.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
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
        /// Undoes each subscription made in FrmLoad: the position-complete event and both notify
        /// lists. After this, store updates stop reaching ProcessSymbol and CheckAndAddAccount.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                // An outstanding request, when one is set, is removed from the connection before
                // the store subscriptions are dropped.
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);

                //Remove event
                AppMain.PUB_oPositionStore.OnPosComplete -= new MethodInvoker(OnPosComplete);
                //Unsubscribe for updates of any account related changes
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);

                //Remove consolidation
                AppMain.PUB_oPositionStore.RemoveFromNotifyList(this);

                // The base cleanup runs after this window's own subscriptions are gone.
                base.UnSubscribeOnClose();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        /// <summary>
        /// Runs once, after construction. CommonInit must finish grid setup before ProcessAccount
        /// fills rows. Subscriptions are added after the first fill; if positions were not yet
        /// complete, that fill leaves the grid empty and OnPosComplete fills it later.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Upgrades columns, assigns the row template, initialises the grid and places it
                // in its panel before any row is written.
                CommonInit();

                // Clears the grid and fills it for the currently selected combo account.
                ProcessAccount();

                //Event
                AppMain.PUB_oPositionStore.OnPosComplete += new MethodInvoker(OnPosComplete);

                //Subscribe for updates of any account related changes
                AppMain.PUB_oAccountStore.AddToNotifyList(this);

                //Consolidation
                AppMain.PUB_oPositionStore.AddToNotifyList(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// InitEvents runs first, so the grid passed to AddToGrids and to the base already has its
        /// full column set, row template and parent panel.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();

                AddToGrids(PRI_oGrid);
                base.CommonInit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region "Form Component Definition"
        /// <summary>
        /// Owns designer components; Dispose releases it when disposing is true.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Created here, but only placed into PRI_oPnlGrid by InitEvents once its columns and
        /// template are ready.
        /// </summary>
        private GridEx PRI_oGrid;
        private System.Windows.Forms.Panel PRI_oPnlGrid;
        private PanelWithBorder PRI_oPnlPNL;
        /// <summary>
        /// Drop-down list. Its item index matches the key index in PRI_oAccData, and a committed
        /// selection calls CbAccountCommitted.
        /// </summary>
        private ComboBoxEx PRI_oCbAccount;
        private System.Windows.Forms.Label PRI_oLblAccount;
        /// <summary>
        /// Opened on right mouse down in a data cell. Its items open the order book, quote board,
        /// recent orders and positions windows for the current row or account.
        /// </summary>
        private ContextMenuStripEx PRI_oMnuGrid;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;

        /// <summary>
        /// Designer layout. PRI_oGrid is created here but added to no container. The top panel,
        /// toolbar, header, status bar and its panels belong to the base form and only get sizes
        /// and positions here. The Load event is wired to FrmLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager oResources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolDash));
            this.PRI_oGrid = new GridEx();
            this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
            this.PRI_oPnlPNL = new PanelWithBorder();
            this.PRI_oLblAccount = new System.Windows.Forms.Label();
            this.PRI_oCbAccount = new ComboBoxEx();
            this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
            this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
            this.PRI_oPnlPNL.SuspendLayout();
            this.PRI_oMnuGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSettings.Size = new System.Drawing.Size(340, 42);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(oResources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(1148, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(oResources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(816, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 504);
            this.PRI_oSbMain.Size = new System.Drawing.Size(1148, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 914;
            // 
            // PRI_oLblPBO
            // 
            this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 416);
            // 
            // PRI_oLblTPBR
            // 
            this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 415);
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
            // 
            // PRI_oGrid
            // 
            this.PRI_oGrid.AllowDrop = true;
            this.PRI_oGrid.AttachToData = true;
            this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGrid.ColumnMax = 0;
            this.PRI_oGrid.ColumnZero = 0;
            this.PRI_oGrid.CustomRowThumb = false;
            this.PRI_oGrid.DisableSortIndication = false;
            this.PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGrid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGrid.ForceSort = false;
            this.PRI_oGrid.FriendlyName = null;
            this.PRI_oGrid.GridLineBackColor = System.Drawing.Color.White;
            this.PRI_oGrid.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGrid.HideSelection = true;
            this.PRI_oGrid.HzColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGrid.HzFreq = 1;
            this.PRI_oGrid.HzLine = true;
            this.PRI_oGrid.HzLineOffset = 0;
            this.PRI_oGrid.ImageColumn = false;
            this.PRI_oGrid.InterceptArrow = false;
            this.PRI_oGrid.IsColumnEditable = false;
            this.PRI_oGrid.IsValueRow = false;
            this.PRI_oGrid.Location = new System.Drawing.Point(564, 17);
            this.PRI_oGrid.ManagerRowLocation = 0;
            this.PRI_oGrid.MidColumn = -1;
            this.PRI_oGrid.MidValue = -1;
            this.PRI_oGrid.Name = "PRI_oGrid";
            this.PRI_oGrid.ReadOnly = true;
            this.PRI_oGrid.RestrictColumns = false;
            this.PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGrid.ShowContextMenu = true;
            this.PRI_oGrid.StreamFrequency = -1;
            this.PRI_oGrid.StreamHeader = false;
            this.PRI_oGrid.StreamingOn = false;
            this.PRI_oGrid.TabIndex = 0;
            this.PRI_oGrid.VtColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGrid.VtFreq = 1;
            this.PRI_oGrid.VtLine = true;
            this.PRI_oGrid.VtLineOffset = 0;
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 66);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(1148, 438);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oPnlPNL
            // 
            this.PRI_oPnlPNL.Angle = 90;
            this.PRI_oPnlPNL.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlPNL.BackgroundImage = ((System.Drawing.Image)(oResources.GetObject("PRI_oPnlPNL.BackgroundImage")));
            this.PRI_oPnlPNL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlPNL.BellShape = false;
            this.PRI_oPnlPNL.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblAccount);
            this.PRI_oPnlPNL.Controls.Add(this.PRI_oCbAccount);
            this.PRI_oPnlPNL.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlPNL.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlPNL.GradientColor2 = System.Drawing.SystemColors.Control;
            this.PRI_oPnlPNL.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlPNL.ManualRepaint = false;
            this.PRI_oPnlPNL.Name = "PRI_oPnlPNL";
            this.PRI_oPnlPNL.Size = new System.Drawing.Size(1148, 26);
            this.PRI_oPnlPNL.TabIndex = 1;
            // 
            // PRI_oLblAccount
            // 
            this.PRI_oLblAccount.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblAccount.Location = new System.Drawing.Point(6, 6);
            this.PRI_oLblAccount.Name = "PRI_oLblAccount";
            this.PRI_oLblAccount.Size = new System.Drawing.Size(52, 14);
            this.PRI_oLblAccount.TabIndex = 1;
            this.PRI_oLblAccount.Text = "Account";
            // 
            // PRI_oCbAccount
            // 
            this.PRI_oCbAccount.AutoDropDown = true;
            this.PRI_oCbAccount.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oCbAccount.IsNullable = false;
            this.PRI_oCbAccount.Location = new System.Drawing.Point(60, 2);
            this.PRI_oCbAccount.MaxDropDownItems = 16;
            this.PRI_oCbAccount.Name = "PRI_oCbAccount";
            this.PRI_oCbAccount.Size = new System.Drawing.Size(208, 24);
            this.PRI_oCbAccount.TabIndex = 0;
            this.PRI_oCbAccount.Tag2 = null;
            this.PRI_oCbAccount.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
            // 
            // PRI_oMnuGrid
            // 
            this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuOB,
            this.PRI_oMnuQB,
            this.PRI_oMnuSep21,
            this.PRI_oMnuAO,
            this.PRI_oMnuPositions});
            this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
            this.PRI_oMnuGrid.Size = new System.Drawing.Size(192, 98);
            // 
            // PRI_oMnuOB
            // 
            this.PRI_oMnuOB.Name = "PRI_oMnuOB";
            this.PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.PRI_oMnuOB.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuOB.Text = "Order Book";
            this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuShowOBClick);
            // 
            // PRI_oMnuQB
            // 
            this.PRI_oMnuQB.Name = "PRI_oMnuQB";
            this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.PRI_oMnuQB.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuQB.Text = "Quote Board";
            this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
            // 
            // PRI_oMnuSep21
            // 
            this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            this.PRI_oMnuSep21.Size = new System.Drawing.Size(188, 6);
            // 
            // PRI_oMnuAO
            // 
            this.PRI_oMnuAO.Name = "PRI_oMnuAO";
            this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.PRI_oMnuAO.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuAO.Text = "Recent Orders";
            this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
            // 
            // PRI_oMnuPositions
            // 
            this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
            this.PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PRI_oMnuPositions.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuPositions.Text = "View Positions";
            this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuPositionsClick);
            // 
            // SymbolDash
            // 
            this.ClientSize = new System.Drawing.Size(1148, 548);
            this.Controls.Add(this.PRI_oPnlGrid);
            this.Controls.Add(this.PRI_oPnlPNL);
            this.Header = true;
            this.Name = "SymbolDash";
            this.Text = "Symbol Dashboard";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlPNL, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlGrid, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
            this.PRI_oPnlPNL.ResumeLayout(false);
            this.PRI_oMnuGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region "Header Load"
        protected override void LoadIcons()
        {
            try
            {
                // The header image is read from an embedded resource by its full manifest name. If
                // that name is not found, GetManifestResourceStream returns null, the Bitmap
                // constructor throws, the exception is logged, and base.LoadIcons does not run.
                PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Symbol_Dashboard.png"));
                base.LoadIcons();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "Update Settings"
        /// <summary>
        /// Recolours every row from the PNL value stored in the Tag of its first cell, so a changed
        /// colour option reaches rows that are already shown. Rows whose tag is not a PNL keep
        /// their colour. ProcessSymbol tags every row it writes as Moderate, so those rows take
        /// WarningColor.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                // If the grid has no DataRows collection, the recolouring is skipped, and so is
                // the base update.
                if (PRI_oGrid.DataRows == null) return;
                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                {
                    if (PRI_oGrid.DataRows[i].Cells[0].Tag is PNL)
                    {
                        switch ((PNL)PRI_oGrid.DataRows[i].Cells[0].Tag)
                        {
                            case PNL.HighLoss:
                                PRI_oGrid.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
                                break;
                            case PNL.Moderate:
                                PRI_oGrid.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
                                break;
                            case PNL.Profit:
                                PRI_oGrid.DataRows[i].BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
                                break;
                        }
                    }
                }
                // Base settings are applied after the rows have been recoloured.
                base.UpdateSettings();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "GetData"
        /// <summary>
        /// Packs the state ApplyWindowData reads back: the shared instance counter, the grid
        /// layout, the IB and the account key. The account list itself is not saved; restoring
        /// constructors rebuild it with SetAccounts. Returns null if anything throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvSymbolDashData oSvData = new SvSymbolDashData();
                oSvData[SvSymbolDashDataPos.InstanceCount] = PUB_iInstanceCount;
                oSvData[SvSymbolDashDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                oSvData[SvSymbolDashDataPos.IB] = PRI_sIBID;
                oSvData[SvSymbolDashDataPos.AccountKey] = PRI_sAccKey;
                return (SvData)oSvData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            return null;
        }
        #endregion

        #region "Populate Account"
        /// <summary>
        /// Fills the combo with nicknames in key order, so item i matches PRI_oAccData.Keys[i],
        /// then selects the current account if it is listed. If it is not listed, nothing is
        /// selected and ProcessAccContracts later returns without loading rows.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                //START Populate
                //Clear comboBox first
                PRI_oCbAccount.Items.Clear();
                for (int i = 0; i < PRI_oAccData.Count; i++)
                {
                    // Values[i] follows key order, not nickname order; for example, keys "A1" and
                    // "B2" with nicknames "Zed" and "Amy" list "Zed" first.
                    PRI_oCbAccount.Items.Add(PRI_oAccData.Values[i]);
                }
                //Select proper Nick Name?
                if (PRI_oAccData.ContainsKey(PRI_sAccKey))
                    PRI_oCbAccount.SelectedItem = PRI_oAccData[PRI_sAccKey];
                //END Populate
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "notify"
        /// <summary>
        /// Callback for requests made through RqCb. It changes no grid row or field; position data
        /// arrives through OnGenNotify instead.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMnmMessage;
                // A status of 0 (an error) shows the returned message as an error; any
                // other status is ignored.
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMnmMessage);

                //Incoming MNM CELL
                if (iStatus == 0)
                {
                    // The error text is shown to the user and the callback ends.
                    AppMain.pMessage(sMnmMessage, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region "Grid Init and Events"
        //Initiates Regular PNL grid
        private void InitGrid()
        {
            try
            {
                // The single header row of the default layout; ChangeDefaults reads it back as
                // FixedHeaderRows[0].
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol;

                //Symbol
                oCol = new ColumnEx("Symbol");
                // The names given to columns here are the keys that ProcessSymbol, UpgradeColumns
                // and ChangeDefaults look up, so they must match those strings exactly.
                oCol.Width = 114;
                PRI_oGrid.Columns.Add(oCol);

                //Buy Exposure
                oCol = new ColumnEx("Buy Exposure");
                oCol.Width = 79;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Sell Exposure
                oCol = new ColumnEx("Sell Exposure");
                oCol.Width = 78;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //PNL
                oCol = new ColumnEx("PNL");
                oCol.Width = 64;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Buy Order Qty
                oCol = new ColumnEx("Order Buy Qty");
                // The quantity columns are read-only on top of the grid-wide ReadOnly setting in
                // InitializeComponent.
                oCol.Width = 81;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Buy fill Qty
                oCol = new ColumnEx("Fill Buy Qty");
                oCol.Width = 66;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Sell Order Qty
                oCol = new ColumnEx("Order Sell Qty");
                oCol.Width = 80;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Sell fill Qty
                oCol = new ColumnEx("Fill Sell Qty");
                oCol.Width = 65;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Net Qty
                oCol = new ColumnEx("Net Position");
                oCol.Width = 69;
                oCol.ReadOnly = true;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                // These three option-value columns and every column after them are also added by
                // UpgradeColumns, with the same widths and visibility, when a restored layout
                // lacks them.
                oCol = new ColumnEx("Long Options Value");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Short Options Value");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Closed Options Value");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                // The margin, implied and SMAC columns start hidden. ChangeDefaults additionally
                // marks the SMAC column DoNotShow.
                oCol = new ColumnEx("Reserved Margin");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Position Reserved Margin");
                oCol.Width = 95;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Orders Reserved Margin");
                oCol.Width = 95;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Implied Net Qty");
                oCol.Width = 60;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Implied Margin Reserved");
                oCol.Width = 85;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("SMAC Open Leg Qty");
                oCol.Width = 85;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);

                //Product
                oCol = new ColumnEx("Product");
                // Product has no alignment or comparer set, unlike the numeric columns around it.
                oCol.Width = 50;
                PRI_oGrid.Columns.Add(oCol);

                //Product exposure
                oCol = new ColumnEx("Current Total Exposure (Product)");
                oCol.Width = 125;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Brings a restored layout up to the full column set by checking one marker column per
        /// group and appending the whole group when that marker is missing. For example, a layout
        /// with "Reserved Margin" but no "Implied Net Qty" gets only the two implied columns
        /// appended at the end. On the default path InitGrid has already added every marker, so
        /// nothing is appended.
        /// </summary>
        private void UpgradeColumns()
        {
            try
            {
                ColumnEx oCol;

                // The marker column stands for its whole group of three; its siblings are not
                // checked one by one.
                if (PRI_oGrid.Columns.IndexOf("Long Options Value") == -1)
                {
                    oCol = new ColumnEx("Long Options Value");
                    oCol.Width = 80;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);

                    oCol = new ColumnEx("Short Options Value");
                    oCol.Width = 80;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);

                    oCol = new ColumnEx("Closed Options Value");
                    oCol.Width = 80;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);
                }

                if (PRI_oGrid.Columns.IndexOf("Reserved Margin") == -1)
                {
                    oCol = new ColumnEx("Reserved Margin");
                    oCol.Width = 80;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);

                    oCol = new ColumnEx("Position Reserved Margin");
                    oCol.Width = 95;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);

                    oCol = new ColumnEx("Orders Reserved Margin");
                    oCol.Width = 95;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);
                }

                if (PRI_oGrid.Columns.IndexOf("Implied Net Qty") == -1)
                {
                    oCol = new ColumnEx("Implied Net Qty");
                    oCol.Width = 60;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);

                    oCol = new ColumnEx("Implied Margin Reserved");
                    oCol.Width = 85;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);
                }

                if (PRI_oGrid.Columns.IndexOf("SMAC Open Leg Qty") == -1)
                {
                    oCol = new ColumnEx("SMAC Open Leg Qty");
                    oCol.Width = 85;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);
                }

                if (PRI_oGrid.Columns.IndexOf("Product") == -1) //This should be fine as 2 columns SMAC and Product were added in same update
                {
                    oCol = new ColumnEx("Product");
                    oCol.Width = 50;
                    PRI_oGrid.Columns.Add(oCol);
                }

                if(PRI_oGrid.Columns.IndexOf("Current Total Exposure (Product)") == -1)
                {
                    oCol = new ColumnEx("Current Total Exposure (Product)");
                    oCol.Width = 125;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGrid.Columns.Add(oCol);
                }
            }
            catch(Exception oEx)
            {
                // If any step fails, all columns and header rows are cleared and the default
                // layout is rebuilt, dropping the restored layout.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                ClearColumns(PRI_oGrid);
                InitGrid();
            }
        }

        /// <summary>
        /// Clears the header rows as well as the columns, so the InitGrid call that follows leaves
        /// exactly one header row where ChangeDefaults expects it.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Called from CommonInit. The column set is completed first, then the row template is
        /// assigned and its cells hooked for right-click, then the grid is initialised, titles and
        /// header cells are adjusted, and finally the grid is placed in its panel.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                UpgradeColumns();

                // Sets a CustomDataRow as the template with vertically centred cells before its
                // cells are wired.
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                PRI_oGrid.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                foreach (Cell oCell in PRI_oGrid.DataRowTemplate.Cells)
                {
                    // Each template cell routes mouse-down to oCell_MouseDown, which opens the
                    // context menu on a right click.
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                }

                PRI_oGrid.Init();

                ChangeDefaults();

                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only the right button acts. Control.MousePosition is in screen coordinates, so it is
        /// converted to grid client coordinates before the menu is shown there. Other buttons do
        /// nothing here.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Right)
                {
                    PRI_oMnuGrid.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //Changes defaults like Header names, special column properties
        private void ChangeDefaults()
        {
            try
            {
                // The header row InitGrid adds, or the one a restored layout brings; its height
                // and cell alignment are set below.
                ColumnManagerRow oMgrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                //Somehow header names must be set AFTER adding the data rows with data
                MainFrame.ChangeColumnName(PRI_oGrid, "Order Buy Qty", "Working Buy Qty");
                MainFrame.ChangeColumnName(PRI_oGrid, "Order Sell Qty", "Working Sell Qty");
                MainFrame.ChangeColumnName(PRI_oGrid, "Long Options Value", "Open Long Options Value");
                MainFrame.ChangeColumnName(PRI_oGrid, "Short Options Value", "Open Short Options Value");
                // ProcessSymbol keeps using the original names, such as "PNL" and "Order Buy Qty",
                // as cell keys after these renames.
                MainFrame.ChangeColumnName(PRI_oGrid, "PNL", "P&L");
				
                // The SMAC column is forced hidden and marked DoNotShow even when a restored
                // layout had it visible.
                if (PRI_oGrid.Columns.IndexOf("SMAC Open Leg Qty") != -1)
                {
                    var oCol = PRI_oGrid.Columns["SMAC Open Leg Qty"] as ColumnEx;
                    oCol.DoNotShow = true;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                }

                if (!PRI_bIsSvSDataExists) // Apply manager row height on default view only
                    oMgrRow.Height = 30;

                // Every header cell is aligned bottom-centre, whether the layout is the default or
                // a restored one.
                foreach (ColumnManagerCell oMgrCell in oMgrRow.Cells)
                {
                    oMgrCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oMgrCell.HorizontalAlignment = HorizontalAlignment.Center;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region "To be invoked on NOTIFY For:"

        #region "Account/Combobox Change"

        //Called from CbAccountCommitted
        /// <summary>
        /// Recreates account contents grid data (should be called on account update/selection)
        /// </summary>
        private void ProcessAccContracts()
        {
            try
            {
                // The index must be valid for both the combo and PRI_oAccData. An index of -1,
                // meaning nothing is selected, returns and leaves the grid as it is.
                if (PRI_oCbAccount.SelectedIndex < 0 || PRI_oCbAccount.SelectedIndex >= PRI_oAccData.Count)
                    return;

                // Relies on combo item i matching Keys[i]; with keys "A1" and "B2", index 1
                // selects "B2". This assignment is what switches ProcessSymbol's account filter to
                // the chosen account.
                PRI_sAccKey = PRI_oAccData.Keys[PRI_oCbAccount.SelectedIndex];
                AccountRecord oAccRec;
                // An account missing from the store adds no rows, though PRI_sAccKey already holds
                // the new key.
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                // Only the keys of this list are used, and each one is passed to ProcessSymbol as
                // a position key.
                SortedList<string, string> oAccPositionKeys = oAccRec.PUB_oPositions;

                for (int i = 0; i < oAccPositionKeys.Count; i++)
                {
                    // ProcessSymbol either creates a row or updates the existing one, so calling
                    // this again for the same account does not duplicate rows.
                    ProcessSymbol(oAccPositionKeys.Keys[i]);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        //Invoked from notify Account Update
        /// <summary>
        /// Adds a new Account to AccData if IB of window and account matches - At that case it sort of reprocess accounts
        /// </summary>
        /// <param name="sAccKey"></param>
        private void CheckAndAddAccount(string sAccKey)
        {
            try
            {
                // Until the grid has a handle, new accounts are not added to the list or the
                // combo.
                if (!PRI_oGrid.IsHandleCreated)
                    return;

                AccountRecord oAccRec;
                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccRec);
                string sAccIB = oAccRec.Get(AccountRecord.IConstants.MASTER_ACCOUNT_ID);
                // Only accounts whose master account id equals this window's IB are offered.
                if (PRI_sIBID != sAccIB)
                    return;

                // A key that is already listed is ignored. Otherwise, inserting at IndexOfKey
                // keeps the combo aligned with the sorted keys; with keys "A" and "C", a new "B"
                // goes to index 1 in both.
                if (!PRI_oAccData.ContainsKey(sAccKey))
                {
                    PRI_oAccData.Add(sAccKey, oAccRec.Get(AccountRecord.IConstants.NICKNAME));
                    PRI_oCbAccount.Items.Insert(PRI_oAccData.IndexOfKey(sAccKey), oAccRec.Get(AccountRecord.IConstants.NICKNAME));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        /// <summary>
        /// Part of INotification; this window returns no token.
        /// </summary>
        public string GetToken()
        {
            return null;
        }
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;

                //To prevent deadlocks on closing the windows
                if (Disposing || IsDisposed)
                    return;

                // POSITION refreshes one row by its position key, ACCOUNTNEW may add an account to
                // the combo, and every other message code is ignored.
                switch (oMsg.iMessage)
                {
                    case NotifyMsg.POSITION:
                        ProcessSymbol(sKey);
                        break;
                    case NotifyMsg.ACCOUNTNEW:
                        CheckAndAddAccount(sKey);

                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region "Get new position and replace/update the old one"
        //Invoked from notify Position
        /// <summary>
        /// Called to (re)generate data for a Position
        /// </summary>
        /// <param name="sPosKey">Position Key is the Position Unique ID (ACCT-TICKER)</param>
        private void ProcessSymbol(string sPosKey)
        {
            try
            {
                // Updates that arrive before the grid has a handle are dropped; rows are rebuilt
                // from the store the next time the account is processed.
                if (PRI_oGrid == null || !PRI_oGrid.IsHandleCreated)
                    return;

                DataRow oRow;

                PositionRecord oPosRec;
                // A key that is no longer in the position store leaves any existing row untouched.
                if (!AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosRec))
                    return;

                string sAccKey = oPosRec.Get(PositionRecord.IConstants.ACCOUNT_ID);
                //Added to do filtering of irrelevant symbols
                if (sAccKey.Length == 0)
                    return;

                // Positions of other accounts are skipped; a window on account "X" ignores every
                // update for account "Y".
                if (PRI_sAccKey != sAccKey)
                    return;

                //Get Market data for this symbol
                MarketRecord oMRec;
                // The market record is only used to format volumes, and the result of Contains is
                // not checked.
                AppMain.PUB_oMarketStore.Contains(oPosRec.Get(PositionRecord.IConstants.SYMBOL), out oMRec);

                //Check if already in the List
                if (PRI_oTagList.ContainsKey(sPosKey))
                {
                    // A known key reuses its row, so a repeated notification updates the row in
                    // place.
                    oRow = PRI_oTagList[sPosKey];
                }
                else
                {
                    // A new row's Tag holds the position key, which GetTokens reads back. The
                    // Symbol cell is written only when the row is created.
                    oRow = PRI_oGrid.DataRows.AddNew();
                    oRow.Tag = sPosKey;
                    oRow.Cells["Symbol"].Value = oPosRec.Get(PositionRecord.IConstants.TICKER_SYMBOL);
                    PRI_oTagList.Add(sPosKey, oRow);
                }

                //Set status related data
                oRow.Cells["Buy Exposure"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.BUY_EXPOSURE), false);
                oRow.Cells["Sell Exposure"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.SELL_EXPOSURE), false);
                oRow.Cells["Order Buy Qty"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.BUY_ORDER_QTY), false);
                oRow.Cells["Fill Buy Qty"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.BUY_FILL_QTY), false);
                oRow.Cells["Order Sell Qty"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.SELL_ORDER_QTY), false);
                oRow.Cells["Fill Sell Qty"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.SELL_FILL_QTY), false);
                oRow.Cells["Net Position"].Value = MarketDataStore.GetDisplayVolume(oMRec, oPosRec.Get(PositionRecord.IConstants.NETQTY), false);
                oRow.Cells["PNL"].Value = oPosRec.Get(PositionRecord.IConstants.DAY_PNL);
                oRow.Cells["Long Options Value"].Value = oPosRec.Get(PositionRecord.IConstants.OPENLONGOPTIONSVALUE); //opened long options value
                oRow.Cells["Short Options Value"].Value = oPosRec.Get(PositionRecord.IConstants.OPENSHORTOPTIONSVALUE); //opened short options value
                oRow.Cells["Closed Options Value"].Value = oPosRec.Get(PositionRecord.IConstants.CLOSEDOPTIONSVALUE); //closed options value
                oRow.Cells["Reserved Margin"].Value = oPosRec.Get(PositionRecord.IConstants.TOTAL_RESERVED_MARGIN);
                oRow.Cells["Position Reserved Margin"].Value = oPosRec.Get(PositionRecord.IConstants.POSITION_RESERVED_MARGIN);
                oRow.Cells["Orders Reserved Margin"].Value = oPosRec.Get(PositionRecord.IConstants.ORDER_RESERVED_MARGIN);
                oRow.Cells["Implied Net Qty"].Value = oPosRec.Get(PositionRecord.IConstants.IMPLIED_NET_QTY);
                oRow.Cells["Implied Margin Reserved"].Value = oPosRec.Get(PositionRecord.IConstants.IMPLIED_MARGIN_GROSS);
                oRow.Cells["SMAC Open Leg Qty"].Value = oPosRec.Get(PositionRecord.IConstants.SMAC_OPEN_LEG_QTY);
                oRow.Cells["Product"].Value = oPosRec.Get(PositionRecord.IConstants.CLASSFID);
                oRow.Cells["Current Total Exposure (Product)"].Value = oPosRec.Get(PositionRecord.IConstants.CPLOSS);

                // Every row written here is tagged Moderate and coloured WarningColor;
                // UpdateSettings later recolours rows from this tag.
                oRow.Cells[0].Tag = PNL.Moderate;
                oRow.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
                // Commits the cell values written above to the row.
                oRow.EndEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #endregion

        #region "To process Positions, Account Info on Load + New Account data or selection is made"

        /// <summary>
        /// For account change selection
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        private void CbAccountCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // Turns the selected index back into a key through the aligned PRI_oAccData. An
                // index of -1 makes Keys throw, and the exception is logged.
                string sSelectedAcKey = PRI_oAccData.Keys[PRI_oCbAccount.SelectedIndex];
                // Selecting the account already shown does nothing. Any other account clears and
                // refills the grid. PRI_sAccKey changes only inside ProcessAccContracts, so it
                // stays the same until positions are complete.
                if (PRI_sAccKey != sSelectedAcKey)
                {
                    ProcessAccount();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clears grid, and recreates grid data out of positions
        /// </summary>
        private void ProcessAccount()
        {
            try
            {
                // Without a grid handle nothing is cleared or loaded.
                if (PRI_oGrid.IsHandleCreated)
                {
                    PRI_oGrid.DataRows.Clear();
                    // The tag list is cleared together with the rows, so ProcessSymbol creates
                    // fresh rows instead of writing into removed ones.
                    PRI_oTagList.Clear();
                    // Before the position store reports completion the grid stays empty;
                    // OnPosComplete fills it once positions are in.
                    if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                        ProcessAccContracts();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnPosComplete()
        {
            try
            {
                // The grid is not cleared first. Rows already present are found through
                // PRI_oTagList and updated in place, and only missing positions add rows.
                ProcessAccContracts();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #endregion

        #region "Event Functions"
        #region "Keys"
        /// <summary>
        /// A matching shortcut opens its window, and the key is then still passed to the base, so
        /// it is not consumed here. After an exception the method returns true, which marks the key
        /// as handled.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData.Equals(Shrct.AO))
                {
                    TryAO();
                }
                else if (oKeyData.Equals(Shrct.QB))
                {
                    TryQB();
                }
                else if (oKeyData.Equals(Shrct.PA))
                {
                    TryPA();
                }
                else if (oKeyData.Equals(Shrct.OB))
                {
                    TryOB();
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        #region "Open Positions"
        private void MnuPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Needs a current row that maps to a known position; otherwise returns false without
        /// opening anything. It opens the positions window for the current account.
        /// </summary>
        private Boolean TryPA()
        {
            try
            {
                System.Collections.ArrayList iTokens;
                if (!GetTokens(out iTokens))
                    return false;

                // The window is opened for the current account key, and the Attached state is
                // passed on.
                PerformanceAnalysis oDisp = new PerformanceAnalysis(PRI_sAccKey, Attached);
                //Set 1st Token as Selected Position

                if (PRI_sAccKey != null && iTokens[0] as String != null)
                {
                    // The position to pre-select is the account key followed by the symbol;
                    // account "ACC1" and symbol "XYZ" give "ACC1XYZ".
                    oDisp.SetSelectablePosition(PRI_sAccKey + iTokens[0]);
                }
                oDisp.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        #region "Open Actual Orders"
        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Needs no selected row; it opens recent orders for the current account key, which may be
        /// null.
        /// </summary>
        private Boolean TryAO()
        {
            try
            {
                ActualOrders oDisp = new ActualOrders(PRI_sAccKey, Attached);
                oDisp.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        #region "Open Quote Board"
        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// GetTokens returns at most one symbol, so the new quote board gets at most one contract.
        /// </summary>
        private Boolean TryQB()
        {
            try
            {
                System.Collections.ArrayList iTokens;
                if (!GetTokens(out iTokens))
                    return false;

                QuoteBoard oDisp = new QuoteBoard(PRI_sAccKey, Attached);
                for (int i = 0; i < iTokens.Count; i++)
                    oDisp.AddContractToGrid(iTokens[i] as String);

                oDisp.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        #region "Open Order Book"
        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Opens an order book only for symbols found in the market store. An unknown symbol opens
        /// nothing, yet the method still returns true.
        /// </summary>
        private Boolean TryOB()
        {
            try
            {
                System.Collections.ArrayList iTokens;
                if (!GetTokens(out iTokens))
                    return false;

                MarketRecord oMktRec;
                NewNewOrderBook oNOB;
                for (int i = 0; i < iTokens.Count; i++)
                {
                    if (AppMain.PUB_oMarketStore.Contains(iTokens[i] as string, out oMktRec))
                    {
                        // The symbol, exchange and token all come from the market record, not from
                        // the grid row.
                        oNOB = new NewNewOrderBook(oMktRec.Get(MarketRecord.IConstants.SYMBOL),
                            oMktRec.Get(MarketRecord.IConstants.EXCHANGE), null, oMktRec.Get(MarketRecord.IConstants.TOKEN), PRI_sAccKey, Attached);
                        oNOB.ShowContained();
                    }
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        #region "Contract Navigation"
        /// <summary>
        /// Returns if position is found (the symbol of the selected position is added to oList)
        /// </summary>
        /// <param name="oList"></param>
        /// <returns></returns>
        private Boolean GetTokens(out System.Collections.ArrayList oList)
        {
            // oList is assigned before anything else, so callers get an empty list on every false
            // return.
            oList = new System.Collections.ArrayList();
            try
            {
                Xceed.Grid.CellRow oRow;
                // No current cell, or a row without a Tag, gives false.
                if (PRI_oGrid.CurrentCell == null)
                    return false;
                oRow = PRI_oGrid.CurrentCell.ParentRow;
                if (oRow.Tag == null)
                    return false;
                PositionRecord oPosRec;
                // The Tag is the position key set in ProcessSymbol. The token returned is the
                // position's SYMBOL field, not the TICKER_SYMBOL shown in the grid.
                if (AppMain.PUB_oPositionStore.Contains(oRow.Tag as String, out oPosRec))
                {
                    oList.Add(oPosRec.Get(PositionRecord.IConstants.SYMBOL));
                    return true;
                }
                else
                {
                    // Nothing has been added to the list at this point, so this branch returns
                    // false.
                    if (oList.Count == 0)
                        return false;
                    return true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion

        #endregion
    }
}
