using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    [Serializable]
    public class ManageIndicators : KeyForm, INotification, IMissToOtherStore, IMissNotification
    {
        // Following are the 2 variables to implement singleton pattern
        private static Hashtable PRI_oInstances = new Hashtable();
        private static SortedList<CellRow, string> PRI_oErrors = new SortedList<CellRow, string>();
        private IContainer components;
        private GridEx PRI_oGrid;
        private GridEx PRI_oGridInd;
        private GridEx PRI_oGdOrders;
        private System.Windows.Forms.Panel PRI_oPnlGrid;
        private PanelWithBorder PRI_oPnlControl;
        private System.Windows.Forms.Panel PRI_oPnlOrders;
        private ComboBoxExTypable PRI_oCbAccounts;
        private string PRI_sIndicator;
        private Numeric PRI_oNmQtyMul;
        private ComboBoxEx PRI_oCbQtyRound;
        private Numeric PRI_oNmMarketAfter;
        private LinkLabelEx PRI_oLblMoreOptions;
        private CustomButton PRI_oBnEnable;
        private CustomButton PRI_oBnDisable;
        private CustomButton PRI_oBnFollow;
        private System.Windows.Forms.Panel PRI_oPnlTop;
        private System.Windows.Forms.Panel PRI_oPnlLeft;
        private System.Windows.Forms.Splitter PRI_oSpr1;
        private System.Windows.Forms.Splitter PRI_oSpr2;
        private System.Windows.Forms.Panel PRI_oPnlMid;
        private LinkLabelEx PRI_oLblDisAll;
        private LinkLabelEx PRI_oLblEnAll;
        private System.Windows.Forms.Panel PRI_oPnlBottom;
        private System.Windows.Forms.Label PRI_oLblChoose;
        private System.Windows.Forms.Label PRI_oLblCurrent;
        private System.Windows.Forms.Label PRI_oLblOrders;
        private bool PRI_bCloseAllClick;
        public string PRI_sSource;
        public SourceData PRI_oData;
        private bool? PRI_bFollower;
        public const string RND_DOWN = "round_down";
        public const string RND_UP = "round_up";
        public const string RND_DOWN_C = "Round Down";
        public const string RND_UP_C = "Round Up";
        private FollowIndicator PRI_oFollowIndicator;

        private string GetWindowName()
        {
            if (this.PRI_bFollower == true)
            {
                return "Follower Indicators";
            }
            else if (this.PRI_bFollower == false)
            {
                return "Trade Indicators";
            }
            else
            {
                return "Trade-Follower Indicators";
            }
        }

        protected AccountCombo PRI_oComboAcc = new AccountCombo();
        private Hashtable PRI_oTagsWO = new Hashtable();

        #region initialization methods

        private ManageIndicators(string sSource)
        {
            try
            {
                // Initialize the form object
                InitializeComponent();

                // Populate account
                PopulateAccount();

                PRI_sSource = sSource;

                UpdateBasedOnUserType();

                PopulateRoundTypes();

                // Initialize the grid
                InitGrid();

                // Initailize indicator grid
                InitGridInd();

                InitGridOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateBasedOnUserType()
        {
            try
            {
                if (!SourceHandler.PUB_oSources.ContainsKey(PRI_sSource))
                {
                    return;
                }
                this.PRI_oData = SourceHandler.PUB_oSources[PRI_sSource];
                if (this.PRI_oData.LF == LFType.Leader)
                {
                    this.PRI_bFollower = false;
                    this.PRI_oBnFollow.Visible = true;
                    this.PRI_oBnFollow.BackColor = Color.HotPink;
                    this.PRI_oBnFollow.Text = "&Trade";
                    this.PRI_oLblChoose.Visible = true;
                    this.PRI_oLblCurrent.Visible = true;
                    this.PRI_oLblOrders.Visible = true;
                    this.PRI_oLblChoose.ForeColor = Color.LightPink;
                    this.PRI_oLblCurrent.ForeColor = Color.LightPink;
                    this.PRI_oLblOrders.ForeColor = Color.LightPink;
                    PRI_oLblCurrent.Text = "Trading";
                    this.Text = this.GetWindowName() + " for " + PRI_sSource;
                    this.PRI_oBnEnable.Text = "&Enable Selected";
                    this.PRI_oBnDisable.Text = "&Disable Selected";
                }
                else if (this.PRI_oData.LF == LFType.Follower)
                {
                    this.PRI_bFollower = true;
                    this.PRI_oBnFollow.Visible = true;
                    this.PRI_oBnFollow.BackColor = Color.DeepSkyBlue;
                    this.PRI_oBnFollow.Text = "&Follow";
                    this.PRI_oLblChoose.Visible = true;
                    this.PRI_oLblCurrent.Visible = true;
                    this.PRI_oLblOrders.Visible = true;
                    this.PRI_oLblChoose.ForeColor = Color.LightSkyBlue;
                    this.PRI_oLblCurrent.ForeColor = Color.LightSkyBlue;
                    this.PRI_oLblOrders.ForeColor = Color.LightSkyBlue;
                    PRI_oLblCurrent.Text = "Following";
                    this.Text = this.GetWindowName() + " for " + PRI_sSource;
                    this.PRI_oBnEnable.Text = "&Enable Selected";
                    this.PRI_oBnDisable.Text = "&Disable Selected";
                }
                else
                {
                    this.PRI_bFollower = null;
                    this.Text = this.GetWindowName() + " for " + PRI_sSource;
                    this.PRI_oBnDisable.Visible = false;
                    this.PRI_oBnEnable.Visible = false;
                    this.PRI_oBnFollow.Visible = false;
                    this.PRI_oLblDisAll.Visible = false;
                    this.PRI_oLblEnAll.Visible = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static ManageIndicators Instance(string sSource)
        {
            try
            {
                // If the object required does not exist, create a new one
                if (PRI_oInstances.ContainsKey(sSource) == false)
                {
                    PRI_oInstances.Add(sSource, new ManageIndicators(sSource));
                }

                // return the instance
                return PRI_oInstances[sSource] as ManageIndicators;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        // Provides dispose
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (this.PRI_bCloseAllClick)
                {
                    MainFrame.OnCloseAllClick -= new MethodInvoker(this.CloseForm);
                }

                // Remove from notification list for login notification
                AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);

                // Dispose follow window if open
                if (this.PRI_oFollowIndicator != null)
                {
                    this.PRI_oFollowIndicator.Closable = true;
                    this.PRI_oFollowIndicator.Close();
                    this.PRI_oFollowIndicator.Dispose();
                }

                if (this.PRI_oData != null && this.PRI_bFollower != null)
                {
                    AppMain.PUB_oOrderStore.RemoveFromOtherStoreList(this);
                    PRI_oData.PRI_oOrderStore.RemoveFromNotifyList(this);
                }

                // Remove the selection event
                this.PRI_oGrid.CurrentRowChanged -= new EventHandler(GdCurrentRowChanged);

                // Remove source var update
                SourceHandler.OnSrcIndAcc -= new Action<string, string, SourceIndData, SourceIndAccData>(OnSrcIndAcc);

                // Remove Timer event
                OmneConnDetails.OnTime -= new OmneConnDetails.TimeHandler(OnTime);

                // Remove the object from pool
                if (this.PRI_sSource != null)
                {
                    PRI_oInstances.Remove(this.PRI_sSource);
                }

                // Clean up the resources used by the object
                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // Let the base class dispose itself
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageIndicators));
            this.PRI_oGrid = new GridEx();
            this.PRI_oGridInd = new GridEx();
            this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
            this.PRI_oNmMarketAfter = new Numeric();
            this.PRI_oNmQtyMul = new Numeric();
            this.PRI_oCbQtyRound = new ComboBoxEx();
            this.PRI_oCbAccounts = new ComboBoxExTypable();
            this.PRI_oPnlControl = new PanelWithBorder();
            this.PRI_oLblDisAll = new LinkLabelEx();
            this.PRI_oLblEnAll = new LinkLabelEx();
            this.PRI_oLblMoreOptions = new LinkLabelEx();
            this.PRI_oBnEnable = new CustomButton();
            this.PRI_oBnDisable = new CustomButton();
            this.PRI_oBnFollow = new CustomButton();
            this.PRI_oPnlOrders = new System.Windows.Forms.Panel();
            this.PRI_oGdOrders = new GridEx();
            this.PRI_oPnlTop = new System.Windows.Forms.Panel();
            this.PRI_oLblChoose = new System.Windows.Forms.Label();
            this.PRI_oPnlLeft = new System.Windows.Forms.Panel();
            this.PRI_oSpr1 = new System.Windows.Forms.Splitter();
            this.PRI_oSpr2 = new System.Windows.Forms.Splitter();
            this.PRI_oPnlMid = new System.Windows.Forms.Panel();
            this.PRI_oLblCurrent = new System.Windows.Forms.Label();
            this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
            this.PRI_oLblOrders = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.PRI_oGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PRI_oGridInd).BeginInit();
            this.PRI_oPnlGrid.SuspendLayout();
            this.PRI_oPnlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PRI_oGdOrders).BeginInit();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlMid.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oGrid
            // 
            this.PRI_oGrid.AttachToData = true;
            this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGrid.ColumnMax = 0;
            this.PRI_oGrid.ColumnZero = 0;
            this.PRI_oGrid.CustomRowThumb = false;
            this.PRI_oGrid.DisableSortIndication = false;
            this.PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGrid.ForceSort = false;
            this.PRI_oGrid.FriendlyName = null;
            this.PRI_oGrid.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGrid.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGrid.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.HzFreq = 1;
            this.PRI_oGrid.HzLine = false;
            this.PRI_oGrid.HzLineOffset = 0;
            this.PRI_oGrid.ImageColumn = false;
            this.PRI_oGrid.InterceptArrow = false;
            this.PRI_oGrid.IsColumnEditable = false;
            this.PRI_oGrid.IsValueRow = false;
            this.PRI_oGrid.Location = new System.Drawing.Point(686, 17);
            this.PRI_oGrid.ManagerRowLocation = 0;
            this.PRI_oGrid.MidColumn = -1;
            this.PRI_oGrid.MidValue = -1;
            this.PRI_oGrid.Name = "PRI_oGrid";
            this.PRI_oGrid.ReadOnly = false;
            this.PRI_oGrid.RestrictColumns = false;
            this.PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGrid.ShowContextMenu = true;
            this.PRI_oGrid.StreamFrequency = -1;
            this.PRI_oGrid.StreamHeader = false;
            this.PRI_oGrid.StreamingOn = false;
            this.PRI_oGrid.TabIndex = 0;
            this.PRI_oGrid.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGrid.VtFreq = 1;
            this.PRI_oGrid.VtLine = false;
            this.PRI_oGrid.VtLineOffset = 0;
            // 
            // PRI_oGridInd
            // 
            this.PRI_oGridInd.AttachToData = true;
            this.PRI_oGridInd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGridInd.ColumnMax = 0;
            this.PRI_oGridInd.ColumnZero = 0;
            this.PRI_oGridInd.CustomRowThumb = false;
            this.PRI_oGridInd.DisableSortIndication = false;
            this.PRI_oGridInd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGridInd.ForceSort = false;
            this.PRI_oGridInd.FriendlyName = null;
            this.PRI_oGridInd.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGridInd.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGridInd.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGridInd.HzFreq = 1;
            this.PRI_oGridInd.HzLine = false;
            this.PRI_oGridInd.HzLineOffset = 0;
            this.PRI_oGridInd.ImageColumn = false;
            this.PRI_oGridInd.InterceptArrow = false;
            this.PRI_oGridInd.IsColumnEditable = false;
            this.PRI_oGridInd.IsValueRow = false;
            this.PRI_oGridInd.Location = new System.Drawing.Point(686, 17);
            this.PRI_oGridInd.ManagerRowLocation = 0;
            this.PRI_oGridInd.MidColumn = -1;
            this.PRI_oGridInd.MidValue = -1;
            this.PRI_oGridInd.Name = "PRI_oGrid";
            this.PRI_oGridInd.ReadOnly = false;
            this.PRI_oGridInd.RestrictColumns = false;
            this.PRI_oGridInd.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGridInd.ShowContextMenu = true;
            this.PRI_oGridInd.StreamFrequency = -1;
            this.PRI_oGridInd.StreamHeader = false;
            this.PRI_oGridInd.StreamingOn = false;
            this.PRI_oGridInd.TabIndex = 0;
            this.PRI_oGridInd.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGridInd.VtFreq = 1;
            this.PRI_oGridInd.VtLine = false;
            this.PRI_oGridInd.VtLineOffset = 0;
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oNmMarketAfter);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oNmQtyMul);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbQtyRound);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(12, 23);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(978, 139);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oNmMarketAfter
            // 
            this.PRI_oNmMarketAfter.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmMarketAfter.DecimalPlaces = 0;
            this.PRI_oNmMarketAfter.FocusOnUpDown = false;
            this.PRI_oNmMarketAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmMarketAfter.FormatString = null;
            this.PRI_oNmMarketAfter.FormatText = false;
            this.PRI_oNmMarketAfter.HandleMouseEnter = false;
            this.PRI_oNmMarketAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmMarketAfter.Location = new System.Drawing.Point(482, 68);
            this.PRI_oNmMarketAfter.Name = "PRI_oNmMarketAfter";
            this.PRI_oNmMarketAfter.ReadOnly = false;
            this.PRI_oNmMarketAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmMarketAfter.SelectAllOnEnter = false;
            this.PRI_oNmMarketAfter.Size = new System.Drawing.Size(120, 20);
            this.PRI_oNmMarketAfter.TabIndex = 85;
            this.PRI_oNmMarketAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmMarketAfter.Visible = false;
            // 
            // PRI_oNmQtyMul
            // 
            this.PRI_oNmQtyMul.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmQtyMul.DecimalPlaces = 2;
            this.PRI_oNmQtyMul.FocusOnUpDown = false;
            this.PRI_oNmQtyMul.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmQtyMul.FormatString = null;
            this.PRI_oNmQtyMul.FormatText = false;
            this.PRI_oNmQtyMul.HandleMouseEnter = false;
            this.PRI_oNmQtyMul.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmQtyMul.Location = new System.Drawing.Point(482, 95);
            this.PRI_oNmQtyMul.Name = "PRI_oNmQtyMul";
            this.PRI_oNmQtyMul.ReadOnly = false;
            this.PRI_oNmQtyMul.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmQtyMul.SelectAllOnEnter = false;
            this.PRI_oNmQtyMul.Size = new System.Drawing.Size(120, 20);
            this.PRI_oNmQtyMul.TabIndex = 83;
            this.PRI_oNmQtyMul.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.PRI_oNmQtyMul.Visible = false;
            // 
            // PRI_oCbQtyRound
            // 
            this.PRI_oCbQtyRound.AutoDropDown = true;
            this.PRI_oCbQtyRound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbQtyRound.IsNullable = false;
            this.PRI_oCbQtyRound.Location = new System.Drawing.Point(337, 95);
            this.PRI_oCbQtyRound.MaxDropDownItems = 16;
            this.PRI_oCbQtyRound.Name = "PRI_oCbQtyRound";
            this.PRI_oCbQtyRound.Size = new System.Drawing.Size(121, 24);
            this.PRI_oCbQtyRound.TabIndex = 84;
            this.PRI_oCbQtyRound.TabStop = false;
            this.PRI_oCbQtyRound.Visible = false;
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbAccounts.IsNullable = false;
            this.PRI_oCbAccounts.Location = new System.Drawing.Point(298, 68);
            this.PRI_oCbAccounts.MaxDropDownItems = 16;
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(160, 24);
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.TabIndex = 3;
            this.PRI_oCbAccounts.Visible = false;
            // 
            // PRI_oPnlControl
            // 
            this.PRI_oPnlControl.Angle = 90;
            this.PRI_oPnlControl.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControl.BackgroundImage")));
            this.PRI_oPnlControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlControl.BellShape = false;
            this.PRI_oPnlControl.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblDisAll);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblEnAll);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oLblMoreOptions);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oBnEnable);
            this.PRI_oPnlControl.Controls.Add(this.PRI_oBnDisable);
            this.PRI_oPnlControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlControl.GradientColor1 = System.Drawing.Color.Black;
            this.PRI_oPnlControl.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlControl.Location = new System.Drawing.Point(0, 163);
            this.PRI_oPnlControl.ManualRepaint = false;
            this.PRI_oPnlControl.Name = "PRI_oPnlControl";
            this.PRI_oPnlControl.Size = new System.Drawing.Size(990, 53);
            this.PRI_oPnlControl.TabIndex = 1;
            // 
            // PRI_oLblDisAll
            // 
            this.PRI_oLblDisAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblDisAll.AutoSize = true;
            this.PRI_oLblDisAll.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblDisAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblDisAll.LinkColor = System.Drawing.Color.IndianRed;
            this.PRI_oLblDisAll.Location = new System.Drawing.Point(650, 26);
            this.PRI_oLblDisAll.Name = "PRI_oLblDisAll";
            this.PRI_oLblDisAll.ShowFocusRect = true;
            this.PRI_oLblDisAll.Size = new System.Drawing.Size(55, 16);
            this.PRI_oLblDisAll.TabIndex = 3;
            this.PRI_oLblDisAll.TabStop = true;
            this.PRI_oLblDisAll.Text = "Disable All";
            this.PRI_oLblDisAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblDisAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblDisAll.Click += new System.EventHandler(this.BnDisAllClick);
            // 
            // PRI_oLblEnAll
            // 
            this.PRI_oLblEnAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblEnAll.AutoSize = true;
            this.PRI_oLblEnAll.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblEnAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblEnAll.LinkColor = System.Drawing.Color.YellowGreen;
            this.PRI_oLblEnAll.Location = new System.Drawing.Point(588, 26);
            this.PRI_oLblEnAll.Name = "PRI_oLblEnAll";
            this.PRI_oLblEnAll.ShowFocusRect = true;
            this.PRI_oLblEnAll.Size = new System.Drawing.Size(52, 16);
            this.PRI_oLblEnAll.TabIndex = 2;
            this.PRI_oLblEnAll.TabStop = true;
            this.PRI_oLblEnAll.Text = "Enable All";
            this.PRI_oLblEnAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblEnAll.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblEnAll.Click += new System.EventHandler(this.BnEnAllClick);
            // 
            // PRI_oLblMoreOptions
            // 
            this.PRI_oLblMoreOptions.AutoSize = true;
            this.PRI_oLblMoreOptions.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMoreOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblMoreOptions.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblMoreOptions.Location = new System.Drawing.Point(12, 26);
            this.PRI_oLblMoreOptions.Name = "PRI_oLblMoreOptions";
            this.PRI_oLblMoreOptions.ShowFocusRect = true;
            this.PRI_oLblMoreOptions.Size = new System.Drawing.Size(120, 16);
            this.PRI_oLblMoreOptions.TabIndex = 6;
            this.PRI_oLblMoreOptions.TabStop = true;
            this.PRI_oLblMoreOptions.Text = "Hide completed orders";
            this.PRI_oLblMoreOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblMoreOptions.Visible = false;
            this.PRI_oLblMoreOptions.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // PRI_oBnEnable
            // 
            this.PRI_oBnEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oBnEnable.BackColor = System.Drawing.Color.YellowGreen;
            this.PRI_oBnEnable.CornerRadius = 4;
            this.PRI_oBnEnable.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnEnable.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnEnable.Location = new System.Drawing.Point(719, 8);
            this.PRI_oBnEnable.Name = "PRI_oBnEnable";
            this.PRI_oBnEnable.Operation = null;
            this.PRI_oBnEnable.RoundCorners = Corners.All;
            this.PRI_oBnEnable.Size = new System.Drawing.Size(85, 37);
            this.PRI_oBnEnable.TabIndex = 0;
            this.PRI_oBnEnable.Text = "Enable Selected";
            this.PRI_oBnEnable.Click += new System.EventHandler(this.BnEnableClick);
            // 
            // PRI_oBnDisable
            // 
            this.PRI_oBnDisable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oBnDisable.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnDisable.CornerRadius = 4;
            this.PRI_oBnDisable.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnDisable.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnDisable.Location = new System.Drawing.Point(814, 8);
            this.PRI_oBnDisable.Name = "PRI_oBnDisable";
            this.PRI_oBnDisable.Operation = null;
            this.PRI_oBnDisable.RoundCorners = Corners.All;
            this.PRI_oBnDisable.Size = new System.Drawing.Size(85, 37);
            this.PRI_oBnDisable.TabIndex = 1;
            this.PRI_oBnDisable.Text = "Disable Selected";
            this.PRI_oBnDisable.Click += new System.EventHandler(this.BnDisableClick);
            // 
            // PRI_oBnFollow
            // 
            this.PRI_oBnFollow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.PRI_oBnFollow.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oBnFollow.CornerRadius = 50;
            this.PRI_oBnFollow.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnFollow.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnFollow.Location = new System.Drawing.Point(751, 45);
            this.PRI_oBnFollow.Name = "PRI_oBnFollow";
            this.PRI_oBnFollow.Operation = null;
            this.PRI_oBnFollow.RoundCorners = Corners.All;
            this.PRI_oBnFollow.Size = new System.Drawing.Size(107, 103);
            this.PRI_oBnFollow.TabIndex = 1;
            this.PRI_oBnFollow.Text = "Follow";
            this.PRI_oBnFollow.Visible = false;
            this.PRI_oBnFollow.Click += new System.EventHandler(this.BnFollowClick);
            // 
            // PRI_oPnlOrders
            // 
            this.PRI_oPnlOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlOrders.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlOrders.Location = new System.Drawing.Point(12, 20);
            this.PRI_oPnlOrders.Name = "PRI_oPnlOrders";
            this.PRI_oPnlOrders.Size = new System.Drawing.Size(977, 223);
            this.PRI_oPnlOrders.TabIndex = 0;
            // 
            // PRI_oGdOrders
            // 
            this.PRI_oGdOrders.AttachToData = true;
            this.PRI_oGdOrders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdOrders.ColumnMax = 0;
            this.PRI_oGdOrders.ColumnZero = 0;
            this.PRI_oGdOrders.CustomRowThumb = false;
            this.PRI_oGdOrders.DisableSortIndication = false;
            this.PRI_oGdOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdOrders.ForceSort = false;
            this.PRI_oGdOrders.FriendlyName = null;
            this.PRI_oGdOrders.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGdOrders.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGdOrders.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdOrders.HzFreq = 1;
            this.PRI_oGdOrders.HzLine = false;
            this.PRI_oGdOrders.HzLineOffset = 0;
            this.PRI_oGdOrders.ImageColumn = false;
            this.PRI_oGdOrders.InterceptArrow = false;
            this.PRI_oGdOrders.IsColumnEditable = false;
            this.PRI_oGdOrders.IsValueRow = false;
            this.PRI_oGdOrders.Location = new System.Drawing.Point(686, 17);
            this.PRI_oGdOrders.ManagerRowLocation = 0;
            this.PRI_oGdOrders.MidColumn = -1;
            this.PRI_oGdOrders.MidValue = -1;
            this.PRI_oGdOrders.Name = "PRI_oGrid";
            this.PRI_oGdOrders.ReadOnly = false;
            this.PRI_oGdOrders.RestrictColumns = false;
            this.PRI_oGdOrders.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGdOrders.ShowContextMenu = true;
            this.PRI_oGdOrders.StreamFrequency = -1;
            this.PRI_oGdOrders.StreamHeader = false;
            this.PRI_oGdOrders.StreamingOn = false;
            this.PRI_oGdOrders.TabIndex = 0;
            this.PRI_oGdOrders.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdOrders.VtFreq = 1;
            this.PRI_oGdOrders.VtLine = false;
            this.PRI_oGdOrders.VtLineOffset = 0;
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlTop.Controls.Add(this.PRI_oLblChoose);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oBnFollow);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oPnlLeft);
            this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            this.PRI_oPnlTop.Size = new System.Drawing.Size(990, 186);
            this.PRI_oPnlTop.TabIndex = 0;
            // 
            // PRI_oLblChoose
            // 
            this.PRI_oLblChoose.AutoSize = true;
            this.PRI_oLblChoose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblChoose.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblChoose.Location = new System.Drawing.Point(10, 8);
            this.PRI_oLblChoose.Name = "PRI_oLblChoose";
            this.PRI_oLblChoose.Size = new System.Drawing.Size(116, 16);
            this.PRI_oLblChoose.TabIndex = 2;
            this.PRI_oLblChoose.Text = "Choose an indicator";
            // 
            // PRI_oPnlLeft
            // 
            this.PRI_oPnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oPnlLeft.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlLeft.Location = new System.Drawing.Point(12, 27);
            this.PRI_oPnlLeft.Name = "PRI_oPnlLeft";
            this.PRI_oPnlLeft.Size = new System.Drawing.Size(628, 139);
            this.PRI_oPnlLeft.TabIndex = 0;
            // 
            // PRI_oSpr1
            // 
            this.PRI_oSpr1.BackColor = System.Drawing.Color.Black;
            this.PRI_oSpr1.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oSpr1.Location = new System.Drawing.Point(0, 186);
            this.PRI_oSpr1.Name = "PRI_oSpr1";
            this.PRI_oSpr1.Size = new System.Drawing.Size(990, 2);
            this.PRI_oSpr1.TabIndex = 8;
            this.PRI_oSpr1.TabStop = false;
            // 
            // PRI_oSpr2
            // 
            this.PRI_oSpr2.BackColor = System.Drawing.Color.Black;
            this.PRI_oSpr2.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oSpr2.Location = new System.Drawing.Point(0, 404);
            this.PRI_oSpr2.Name = "PRI_oSpr2";
            this.PRI_oSpr2.Size = new System.Drawing.Size(990, 2);
            this.PRI_oSpr2.TabIndex = 9;
            this.PRI_oSpr2.TabStop = false;
            // 
            // PRI_oPnlMid
            // 
            this.PRI_oPnlMid.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlMid.Controls.Add(this.PRI_oLblCurrent);
            this.PRI_oPnlMid.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlMid.Controls.Add(this.PRI_oPnlControl);
            this.PRI_oPnlMid.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlMid.Location = new System.Drawing.Point(0, 188);
            this.PRI_oPnlMid.Name = "PRI_oPnlMid";
            this.PRI_oPnlMid.Size = new System.Drawing.Size(990, 216);
            this.PRI_oPnlMid.TabIndex = 1;
            // 
            // PRI_oLblCurrent
            // 
            this.PRI_oLblCurrent.AutoSize = true;
            this.PRI_oLblCurrent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblCurrent.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblCurrent.Location = new System.Drawing.Point(10, 4);
            this.PRI_oLblCurrent.Name = "PRI_oLblCurrent";
            this.PRI_oLblCurrent.Size = new System.Drawing.Size(59, 16);
            this.PRI_oLblCurrent.TabIndex = 3;
            this.PRI_oLblCurrent.Text = "Following";
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblOrders);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oPnlOrders);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 406);
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(990, 258);
            this.PRI_oPnlBottom.TabIndex = 2;
            // 
            // PRI_oLblOrders
            // 
            this.PRI_oLblOrders.AutoSize = true;
            this.PRI_oLblOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblOrders.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblOrders.Location = new System.Drawing.Point(10, 1);
            this.PRI_oLblOrders.Name = "PRI_oLblOrders";
            this.PRI_oLblOrders.Size = new System.Drawing.Size(45, 16);
            this.PRI_oLblOrders.TabIndex = 3;
            this.PRI_oLblOrders.Text = "Orders";
            // 
            // ManageIndicators
            // 
            this.ClientSize = new System.Drawing.Size(990, 664);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.Controls.Add(this.PRI_oSpr2);
            this.Controls.Add(this.PRI_oPnlMid);
            this.Controls.Add(this.PRI_oSpr1);
            this.Controls.Add(this.PRI_oPnlTop);
            this.Name = "ManageIndicators";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trade-Follower Indicators";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGridInd)).EndInit();
            this.PRI_oPnlGrid.ResumeLayout(false);
            this.PRI_oPnlControl.ResumeLayout(false);
            this.PRI_oPnlControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdOrders)).EndInit();
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlTop.PerformLayout();
            this.PRI_oPnlMid.ResumeLayout(false);
            this.PRI_oPnlMid.PerformLayout();
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        // Initialize data grid
        private void InitGrid()
        {
            try
            {
                // If items are already present, clear
                if (this.PRI_oGrid.DataRows.Count > 0)
                {
                    this.PRI_oGrid.DataRows.Clear();
                }

                // Clear existing columns
                if (this.PRI_oGrid.Columns.Count > 0)
                {
                    this.PRI_oGrid.Columns.Clear();
                }

                // Similalry clear the header rows
                if (this.PRI_oGrid.FixedHeaderRows.Count > 0)
                {
                    this.PRI_oGrid.FixedHeaderRows.Clear();
                }

                // Add manager row
                this.PRI_oGrid.FixedHeaderRows.Add(new MgrRowInd());

                // Set manager row height
                this.PRI_oGrid.FixedHeaderRows[0].Height = 32;

                // Create a new column
                ColumnEx oCol = new ColumnEx("Indicator Id");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 150;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Description");
                oCol.SortDirection = SortDirection.Ascending;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 150;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Leader-Follower Capable");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 100;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                this.PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Account");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 225;
                this.PRI_oGrid.Columns.Add(oCol);
                if (this.PRI_bFollower == null)
                {
                    oCol.DefaultVisibility = false;
                    oCol.Visible = false;
                    oCol.DoNotShow = true;
                }

                oCol = new ColumnEx("Status");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 150;
                this.PRI_oGrid.Columns.Add(oCol);
                if (this.PRI_bFollower == null)
                {
                    oCol.DefaultVisibility = false;
                    oCol.Visible = false;
                    oCol.DoNotShow = true;
                }

                oCol = new ColumnEx("Qty Multiplier");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 80;
                this.PRI_oGrid.Columns.Add(oCol);
                if (this.PRI_bFollower == null || this.PRI_bFollower == false)
                {
                    oCol.DefaultVisibility = false;
                    oCol.Visible = false;
                    oCol.DoNotShow = true;
                }

                oCol = new ColumnEx("Fractional Qty Rounding");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 100;
                this.PRI_oGrid.Columns.Add(oCol);
                if (this.PRI_bFollower == null || this.PRI_bFollower == false)
                {
                    oCol.DefaultVisibility = false;
                    oCol.Visible = false;
                    oCol.DoNotShow = true;
                }

                oCol = new ColumnEx("Convert to Market After Leader's Order is Filled");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 165;
                this.PRI_oGrid.Columns.Add(oCol);
                if (this.PRI_bFollower == null || this.PRI_bFollower == false)
                {
                    oCol.DefaultVisibility = false;
                    oCol.Visible = false;
                    oCol.DoNotShow = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitGridInd()
        {
            try
            {
                // If items are already present, clear
                if (this.PRI_oGridInd.DataRows.Count > 0)
                {
                    this.PRI_oGridInd.DataRows.Clear();
                }

                // Clear existing columns
                if (this.PRI_oGridInd.Columns.Count > 0)
                {
                    this.PRI_oGridInd.Columns.Clear();
                }

                // Similalry clear the header rows
                if (this.PRI_oGridInd.FixedHeaderRows.Count > 0)
                {
                    this.PRI_oGridInd.FixedHeaderRows.Clear();
                }

                // Add manager row
                this.PRI_oGridInd.FixedHeaderRows.Add(new MgrRowInd());

                // Set manager row height
                this.PRI_oGridInd.FixedHeaderRows[0].Height = 32;

                // Create a new column
                ColumnEx oCol = new ColumnEx("Indicator Id");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 150;
                this.PRI_oGridInd.Columns.Add(oCol);

                oCol = new ColumnEx("Description");
                oCol.SortDirection = SortDirection.Ascending;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 340;
                this.PRI_oGridInd.Columns.Add(oCol);

                oCol = new ColumnEx("Leader-Follower Capable");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 100;
                this.PRI_oGridInd.Columns.Add(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Initialize combo editor on a cell
        private void SetEditor(Cell oCell, Control oEditor)
        {
            try
            {
                oCell.CellEditor = new CustomEditor(oEditor, "Text", true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitGridOrders()
        {
            try
            {
                if (this.PRI_oGdOrders.DataRows.Count > 0)
                {
                    this.PRI_oGdOrders.DataRows.Clear();
                }
                if (this.PRI_oGdOrders.Columns.Count > 0)
                {
                    this.PRI_oGdOrders.Columns.Clear();
                }
                if (this.PRI_oGdOrders.FixedHeaderRows.Count > 0)
                {
                    this.PRI_oGdOrders.FixedHeaderRows.Clear();
                }
                if (this.PRI_oGdOrders.HeaderRows.Count > 0)
                {
                    this.PRI_oGdOrders.HeaderRows.Clear();
                }
                this.PRI_oGdOrders.FixedHeaderRows.Add(new MgrRowInd());
                this.PRI_oGdOrders.FixedHeaderRows[0].Height = 32;
                ColumnEx oCol = new ColumnEx("Exchange");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 56;
                oCol.Tag = 7;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Symbol");
                oCol.SortDirection = SortDirection.Ascending;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Tag = 63;
                oCol.Width = 124;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Buy/Sell");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 33;
                oCol.Tag = 19;
                this.PRI_oGdOrders.Columns.Add(oCol);
                oCol = new ColumnEx("Qty To Fill");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 45;
                oCol.Tag = 25;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Price Type");
                oCol.Width = 38;
                oCol.Tag = 30;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Limit Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 58;
                oCol.Tag = 23;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Stop Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 56;
                oCol.Tag = 29;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Order Duration");
                oCol.Width = 60;
                oCol.Tag = 28;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Order Update Time");
                oCol.Width = 200;
                oCol.Tag = 38;
                this.PRI_oGdOrders.Columns.Add(oCol);

                oCol = new ColumnEx("Status");
                oCol.Width = 200;
                oCol.Tag = 27;
                this.PRI_oGdOrders.Columns.Add(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void StylizeGrid(GridEx oGd)
        {
            try
            {
                oGd.Font = new Font(this.Font, FontStyle.Bold);
                oGd.BackColor = Color.Black;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.VtColor = oGd.HzColor = Color.FromArgb(51, 51, 51);
                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.DataRowTemplate.ForeColor = Color.White;
                oGd.ReadOnly = true;
                oGd.CustomRowThumb = true;

                // Don't allow the datarow template to be selected
                oGd.DataRowTemplate.CanBeSelected = false;

                oGd.RowSelectorPane.BackColor = oGd.BackColor;
                MgrRowInd oRow = oGd.FixedHeaderRows[0] as MgrRowInd;
                oRow.SetTransparent(true);
                oRow.RowSelector.Paint += RowSelector_Paint2;
                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.ForeColor = Color.SkyBlue;
                }
                foreach (DataCell oCell in oGd.DataRowTemplate.Cells)
                {
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oCell.Paint += oCell_Paint;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                RowSelector oRS = oSender as RowSelector;
                GridControl oGrid = oRS.GridControl;

                Brush oBrush = new SolidBrush(oGrid.BackColor);
                Rectangle oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Apply events to a row
        private void ApplyEvents(CellRow oRow)
        {
            try
            {
                oRow.RowSelector.BackColor = Color.Black;
                oRow.RowSelector.ForeColor = Color.White;
                oRow.RowSelector.Paint += RowSelector_Paint;

                if (this.PRI_bFollower == null)
                {
                    return;
                }
                foreach (Cell oCell in oRow.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        case "Account":
                            oCell.Click += oCell_Click;
                            oCell.LeavingEdit += oCell_LeavingEdit;
                            break;

                        case "Qty Multiplier":
                        case "Fractional Qty Rounding":
                            oCell.Click += oCell_Click;
                            oCell.EnteringEdit += oCell_EnteringEdit;
                            break;

                        case "Convert to Market After Leader's Order is Filled":
                            oCell.Click += oCell_Click;
                            oCell.LeavingEdit += oMarketAfter_LeavingEdit;
                            oCell.EnteringEdit += oMarketAfter_EnteringEdit;
                            oCell.EditLeft += oMarketAfter_EditLeft;
                            break;

                        case "Status":
                            oCell.Click += oEnDisCell_Click;
                            break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oMarketAfter_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                SetMarketAfter(oCell, oCell.Value as string);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (this.ValidateAccount(oCell.ParentRow) == null)
                {
                    oArgs.Cancel = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oMarketAfter_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (this.ValidateAccount(oCell.ParentRow) == null)
                {
                    oArgs.Cancel = true;
                    return;
                }
                oCell.Value = oCell.Tag;
                Numeric oNum = oArgs.CellEditor.Control as Numeric;
                if (oNum == null)
                {
                    return;
                }
                if (MainFrame.IsEmpty(oCell.Tag))
                {
                    oNum.Nm.Value = decimal.Zero;
                    oNum.Nm.Text = string.Empty;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oCell.ReadOnly)
                {
                    return;
                }
                oCell.EnterEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oEnDisCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                if (string.Compare("enabled", (oSender as Cell).Value as string, true) == 0)
                {
                    this.Disable();
                }
                else
                {
                    this.Enable();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case 528:
                        {
                            if (oMsg.WParam.ToInt32() == 513)
                            {
                                Control ctrl = this.ActiveControl;
                                if (ctrl != null)
                                {
                                    if (ctrl.ClientRectangle.Contains(ctrl.PointToClient(Control.MousePosition)) == false)
                                    {
                                        PRI_oGrid.CurrentCell = null;
                                        this.ActiveControl = null;
                                    }
                                }
                            }
                        }
                        break;
                }
                base.WndProc(ref oMsg);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oMarketAfter_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                bool bEmpty = false;
                Numeric oNum = oArgs.CellEditor.Control as Numeric;
                if (oNum == null)
                {
                    return;
                }
                if (oNum.IsEmpty())
                {
                    bEmpty = true;
                }
                string sValue;
                if (!bEmpty)
                {
                    sValue = oNum.Nm.Text;
                }
                else
                {
                    sValue = string.Empty;
                }
                if (sValue.IndexOf('-') != -1)
                {
                    oArgs.NewValue = sValue.Replace("-", "");
                }
                else
                {
                    oArgs.NewValue = sValue;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                string sNewAcc = PRI_oComboAcc.GetKey(oArgs.NewValue as string);
                string sIndicatorId = oCell.ParentRow.Tag as string;
                CellRow oRow;
                if (this.GetRow(sIndicatorId, sNewAcc, out oRow))
                {
                    // The combination already exists
                    if (oRow != oCell.ParentRow)
                    {
                        oArgs.Cancel = true;
                        return;
                    }
                }
                if (!PRI_oData.Indicators.ContainsKey(sIndicatorId))
                {
                    return;
                }
                oCell.Tag = sNewAcc;
                this.UpdateAccount(oCell.ParentRow, this.PRI_oData.Indicators[sIndicatorId], null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion initialization methods

        #region events registration

        // Register data store events
        private void InitEvents()
        {
            try
            {
                MainFrame.OnCloseAllClick += new MethodInvoker(this.CloseForm);
                this.PRI_bCloseAllClick = true;

                this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
                this.PRI_oGridInd.DataRowTemplate = new CustomDataRow();

                // Init grid may have not been initialized due to some cleanup routines, hence we exclude all common columns
                if (this.PRI_oGrid.Columns.IndexOf("Leader-Follower Capable") == -1)
                {
                    this.InitGrid();
                }
                if (this.PRI_oGrid.Columns.Count == 0)
                {
                    this.InitGrid();
                }
                if (this.PRI_oGridInd.Columns.Count == 0)
                {
                    this.InitGridInd();
                }

                // Set manager row height
                this.PRI_oGrid.FixedHeaderRows[0].Height = 32;
                this.PRI_oGridInd.FixedHeaderRows[0].Height = 32;

                this.PRI_oGrid.DataRowTemplate.MinHeight = 21;
                this.PRI_oGrid.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;
                this.PRI_oGridInd.DataRowTemplate.MinHeight = 21;
                this.PRI_oGridInd.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;

                if (this.PRI_bFollower != null)
                {
                    Column oCol = this.PRI_oGrid.Columns["Account"];
                    oCol.ReadOnly = false;
                    oCol.CellEditor = new CustomEditor(this.PRI_oCbAccounts.GetCellEditor(), "Text", true);

                    if (this.PRI_bFollower == true)
                    {
                        oCol = this.PRI_oGrid.Columns["Qty Multiplier"];
                        oCol.ReadOnly = false;
                        oCol.CellEditor = new CustomEditor(this.PRI_oNmQtyMul, "Text", true);

                        oCol = this.PRI_oGrid.Columns["Fractional Qty Rounding"];
                        oCol.ReadOnly = false;
                        oCol.CellEditor = new CustomEditor(this.PRI_oCbQtyRound.GetCellEditor(), "Text", true);

                        oCol = this.PRI_oGrid.Columns["Convert to Market After Leader's Order is Filled"];
                        oCol.ReadOnly = false;
                        this.PRI_oNmMarketAfter.Nm.Minimum = decimal.Zero;
                        this.PRI_oNmMarketAfter.Nm.DecimalPlaces = 6;
                        this.PRI_oNmMarketAfter.Nm.Text = "";
                        this.PRI_oNmMarketAfter.FormatText = true;
                        this.PRI_oNmMarketAfter.FormatString = "0.######";
                        this.PRI_oNmMarketAfter.Nm.FormatWhenNonEmpty = true;

                        oCol.CellEditor = new CustomEditor(this.PRI_oNmMarketAfter, "Text", true);
                    }
                }
                this.PRI_oGrid.Columns["Convert to Market After Leader's Order is Filled"].Title = "Convert to Market After Original Order is Filled (Secs)";
                if (this.PRI_bFollower == true)
                {
                    this.PRI_oGrid.Columns["Status"].Title = "Automated Following";
                }
                else if (this.PRI_bFollower == false)
                {
                    this.PRI_oGrid.Columns["Status"].Title = "Trading";
                }
                this.PRI_oGrid.Init();
                this.PRI_oGridInd.Init();
                this.StylizeGrid(this.PRI_oGrid);
                this.StylizeGrid(this.PRI_oGridInd);
                this.PRI_oPnlGrid.Controls.Add(this.PRI_oGrid);
                this.PRI_oPnlLeft.Controls.Add(this.PRI_oGridInd);

                // Set coloring events
                this.PRI_oGrid.CurrentRowChanged += new EventHandler(GdCurrentRowChanged);

                if (this.PRI_oGdOrders.Columns.IndexOf("Symbol") == -1)
                {
                    this.InitGridOrders();
                }
                if (this.PRI_oGdOrders.Columns.Count == 0)
                {
                    this.InitGridOrders();
                }

                // Set manager row height
                this.PRI_oGdOrders.FixedHeaderRows[0].Height = 32;

                this.PRI_oGdOrders.DataRowTemplate.MinHeight = 21;
                this.PRI_oGdOrders.DataRowTemplate.RowSelector.Paint += RowSelector_Paint;

                this.PRI_oGdOrders.Init();
                this.StylizeGrid(this.PRI_oGdOrders);
                this.PRI_oPnlOrders.Controls.Add(this.PRI_oGdOrders);
                foreach (Column oCol in PRI_oGdOrders.Columns)
                {
                    oCol.CanBeSorted = false;
                }
                if (this.PRI_bFollower == null)
                {
                    this.PRI_oPnlOrders.Visible = false;
                    this.PRI_oPnlGrid.Dock = DockStyle.Fill;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Nm_TextChanged(object sender, EventArgs e)
        {
            string sValue = this.PRI_oNmMarketAfter.Nm.Text;
            decimal dFraction = decimal.Parse(sValue);
            dFraction -= decimal.Truncate(dFraction);
            if (dFraction == decimal.Zero)
            {
                this.PRI_oNmMarketAfter.Nm.DecimalPlaces = 0;
                return;
            }
            sValue = dFraction.ToString();
            int iPlaces = sValue.Length;
            if (iPlaces > 2)
            {
                iPlaces -= 2;
                if (iPlaces > 6)
                {
                    iPlaces = 6;
                }
                this.PRI_oNmMarketAfter.Nm.DecimalPlaces = iPlaces;
            }
        }

        // Current row change event in data grid
        private void GdCurrentRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                this.UpdateOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateOrders()
        {
            try
            {
                if (this.PRI_bFollower == null)
                {
                    return;
                }
                if (this.PRI_oGrid.CurrentRow == null)
                {
                    return;
                }
                if (this.PRI_bFollower == true)
                {
                    string sIndId = (this.PRI_oGrid.CurrentRow as CellRow).Cells["Indicator Id"].Value as string;
                    if (sIndId == this.PRI_sIndicator)
                    {
                        return;
                    }
                    this.PRI_sIndicator = sIndId;
                }
                else
                {
                    if ((this.PRI_oGrid.CurrentRow.Tag as string) == this.PRI_sIndicator)
                    {
                        return;
                    }
                    this.PRI_sIndicator = this.PRI_oGrid.CurrentRow.Tag as string;
                }
                this.PRI_oGdOrders.HeaderRows.Clear();
                this.PRI_oTagsWO.Clear();
                string[] oDataKeys = PRI_oData.PRI_oOrderStore.GetKeys();
                OrderRecord oOrder;
                foreach (string sK in oDataKeys)
                {
                    if (PRI_oData.PRI_oOrderStore.Contains(sK, out oOrder))
                    {
                        this.AddNewOrder(sK, oOrder);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ApplyEventsOrders(CellRow oRow)
        {
            try
            {
                oRow.RowSelector.BackColor = Color.Black;
                oRow.RowSelector.ForeColor = Color.White;
                oRow.RowSelector.Paint += RowSelector_Paint;

                foreach (Cell oCell in oRow.Cells)
                {
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.Paint += oCell_Paint;
                    oCell.Click += oOCell_Click;
                }
                oRow.MinHeight = 21;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oOCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_oGdOrders.CurrentRow == null || this.PRI_oGdOrders.CurrentRow.Tag == null)
                {
                    return;
                }
                string sKey = this.PRI_oGdOrders.CurrentRow.Tag as string;
                OrderRecord oOrder;
                string sToken;
                if (!PRI_oData.PRI_oOrderStore.Contains(sKey, out oOrder))
                {
                    return;
                }
                sToken = oOrder.Get(40);
                if (this.PRI_oGrid.CurrentRow == null)
                {
                    AppMain.pMessage("Select an indicator");
                    return;
                }
                string sAccKey = this.ValidateAccount(this.PRI_oGrid.CurrentRow as CellRow);
                if (string.IsNullOrEmpty(sAccKey))
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    AppMain.pMessage("Invalid symbol");
                    return;
                }
                EZPlaceOrder oEZ = new EZPlaceOrder(true, false);
                oEZ.Initialize(sAccKey, oOrder.Get(30), sToken, decimal.Parse(oOrder.Get(25)), decimal.MinusOne, decimal.MinusOne, false, oOrder.Get(23), oOrder.Get(29), oOrder.Get(28), oOrder.Get(35), oOrder.Get(19) == "B", false, false, null, null, oOrder.Get(88), oOrder.Get(87), oOrder.Get(89), oOrder.Get(90), EZPlaceOrder.GetDisplayTradingVenue(oOrder.Get(7), oOrder.Get(35), oOrder.Get(109)), this.GetWindowName(), false);
                oEZ.SetLeaderFollowerInfo(this.PRI_sSource, this.PRI_sIndicator);
                oEZ.SetAccounts(sAccKey, AppMain.GetFormattedAccountId(sAccKey));
                oEZ.SetIfTouchedSymbol(null);
                oEZ.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion events registration

        #region handle indicator data

        // Handle changes to indicator data
        private void UpdateIndicator(SourceData oData)
        {
            try
            {
                SourceIndData oIndData;
                SourceIndAccData oAccData = null;
                for (int i = 0; i < oData.Indicators.Count; i++)
                {
                    oIndData = oData.Indicators.Values[i];
                    CellRow oRow = this.PRI_oGridInd.DataRows.AddNew() as CellRow;
                    this.UpdateIndicatorInd(oRow, oIndData);
                    oRow.Tag = oIndData.IndicatorId;
                    this.ApplyEvents(oRow);
                    if (this.PRI_bFollower == true)
                    {
                        if (oIndData.PRI_oEnabled.Count == 0)
                        {
                            continue;
                        }
                        for (int j = 0; j < oIndData.PRI_oEnabled.Count; j++)
                        {
                            oAccData = (SourceIndAccData)oIndData.PRI_oEnabled.GetByIndex(j);
                            this.HandleData(oIndData, oAccData);
                        }
                    }
                    else
                    {
                        if (oIndData.PRI_oEnabled.Count == 0)
                        {
                            continue;
                        }
                        for (int j = 0; j < oIndData.PRI_oEnabled.Count; j++)
                        {
                            oAccData = (SourceIndAccData)oIndData.PRI_oEnabled.GetByIndex(j);
                            oRow = this.PRI_oGrid.DataRows.AddNew() as CellRow;
                            this.UpdateIndicator(oRow, oIndData, oAccData);
                            oRow.Tag = oIndData.IndicatorId;
                            this.ApplyEvents(oRow);
                        }
                    }
                }
                this.UpdateOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Fetch an account form eneabled list
        private string GetValidAcc(SortedList oList, out SourceIndAccData oData)
        {
            oData = null;
            try
            {
                string sAcc;
                string sFirst = null;
                SourceIndAccData oAd;
                for (int i = 0; i < oList.Count; i++)
                {
                    sAcc = oList.GetKey(i) as string;
                    oAd = oList[sAcc] as SourceIndAccData;
                    if (sFirst == null)
                    {
                        if (oAd == null || string.IsNullOrEmpty(oAd.sLF))
                        {
                            sFirst = sAcc;
                            if (oAd != null)
                            {
                                oData = oAd;
                            }
                        }
                    }
                    if (oAd != null && oAd.sLF == this.PRI_oData.LFName)
                    {
                        oData = oAd;
                        return sAcc;
                    }
                }
                return sFirst;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        // Fetch an account form eneabled list
        private string GetValidDisabledAcc(SortedList oList, out SourceIndAccData oData)
        {
            oData = null;
            try
            {
                if (oList.Count > 0)
                {
                    string sAcc = oList.GetKey(0) as string;
                    oData = oList[sAcc] as SourceIndAccData;
                    return sAcc;
                }
                return null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        private void UpdateAccount(CellRow oRow, SourceIndData oData, SourceIndAccData oAccData)
        {
            try
            {
                Cell oCell;
                string sAccKey;
                SourceIndAccData oNewAccData;
                if (!string.IsNullOrEmpty(oAccData?.sAccKey))
                {
                    sAccKey = oAccData.sAccKey;
                }
                else
                {
                    oCell = oRow.Cells["Account"];
                    sAccKey = oCell.Tag as string;
                }
                if (string.IsNullOrEmpty(sAccKey))
                {
                    // If the key is not provided, then pick according to requirements
                    // Account to be disaplyed - 1st entry in the list or the running leader. If none then blank
                    if ((sAccKey = this.GetValidAcc(oData.PRI_oEnabled, out oNewAccData)) != null)
                    {
                        this.UpdateEnabledAcc(oRow, sAccKey, oData, oNewAccData);
                    }
                    else
                    {
                        this.UpdateDisabledAcc(oRow, null, oAccData);
                    }
                    return;
                }

                // If the account is not present in the enabled list, then show the enabled option if exists. Else blank.
                if (oData.PRI_oEnabled.ContainsKey(sAccKey) == false)
                {
                    this.UpdateDisabledAcc(oRow, sAccKey, oAccData);
                }
                else
                {
                    oAccData = oData.PRI_oEnabled[sAccKey] as SourceIndAccData;
                    if (oAccData == null)
                    {
                        oAccData = new SourceIndAccData();
                    }
                    this.UpdateEnabledAcc(oRow, sAccKey, oData, oAccData);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateEnabledAcc(CellRow oRow, string sAccKey, SourceIndData oData, SourceIndAccData oAccData)
        {
            try
            {
                if (oAccData == null)
                {
                    oAccData = new SourceIndAccData();
                }
                Cell oCell = oRow.Cells["Account"];
                oCell.Value = AppMain.GetFormattedAccountId(sAccKey);
                oCell.Tag = sAccKey;
                oCell.ReadOnly = false;
                oCell = oRow.Cells["Status"];
                oCell.Value = "enabled";
                if (this.PRI_bFollower == true)
                {
                    oRow.Cells["Qty Multiplier"].Value = this.GetQtyMulDisplay(oAccData.sQtyMul);
                    oRow.Cells["Fractional Qty Rounding"].Value = this.GetQtyRoundDisplay(oAccData.sQtyRnd);
                    this.SetMarketAfter(oRow.Cells["Convert to Market After Leader's Order is Filled"], oAccData.sMarketAfter);
                }
                this.EnDisRO(oRow, true);
                if (oData.PRI_oEnabled.ContainsKey(sAccKey))
                {
                    SourceIndAccData oAccDataDefault = oData.PRI_oEnabled[sAccKey] as SourceIndAccData;
                    if (oAccDataDefault != null && oAccDataDefault.sLF != this.PRI_oData.LFName)
                    {
                        oCell.ResetForeColor();
                    }
                    else
                    {
                        oCell.ForeColor = Color.Lime;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetMarketAfter(Cell oCell, string sValue)
        {
            try
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    oCell.Tag = null;
                    oCell.Value = string.Empty;
                    return;
                }
                oCell.Tag = sValue;
                if (decimal.Parse(sValue) <= decimal.One)
                {
                    oCell.Value = "enabled for " + sValue + " sec";
                }
                else
                {
                    oCell.Value = "enabled for " + sValue + " secs";
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private string GetMarketAfter(CellRow oRow = null)
        {
            try
            {
                string sValue = null;
                if (oRow == null)
                {
                    oRow = this.PRI_oGrid.CurrentRow as CellRow;
                }
                if (oRow != null)
                {
                    sValue = oRow.Cells["Convert to Market After Leader's Order is Filled"].Tag as string;
                }
                if (!string.IsNullOrEmpty(sValue))
                {
                    return sValue;
                }
                return "";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "";
            }
        }

        private void UpdateDisabledAcc(CellRow oRow, string sAccKey, SourceIndAccData oAccData)
        {
            try
            {
                if (oAccData == null)
                {
                    oAccData = new SourceIndAccData();
                }
                Cell oCell;
                if (!string.IsNullOrEmpty(sAccKey))
                {
                    oCell = oRow.Cells["Account"];
                    oCell.Value = AppMain.GetFormattedAccountId(sAccKey);
                    oCell.Tag = sAccKey;
                    oCell = oRow.Cells["Status"];
                    oCell.Value = "disabled";
                    oCell.ForeColor = Color.Red;
                    if (this.PRI_bFollower == true)
                    {
                        oCell = oRow.Cells["Qty Multiplier"];
                        oCell.Value = this.GetQtyMulDisplay(oAccData.sQtyMul);
                        oCell = oRow.Cells["Fractional Qty Rounding"];
                        oCell.Value = this.GetQtyRoundDisplay(oAccData.sQtyRnd);
                    }
                }
                else
                {
                    oCell = oRow.Cells["Account"];
                    oCell.Tag = null;
                    oCell = oRow.Cells["Status"];
                    oCell.Value = string.Empty;
                    oCell.ResetForeColor();
                    oCell = oRow.Cells["Qty Multiplier"];
                    oCell.Value = string.Empty;
                    oCell = oRow.Cells["Fractional Qty Rounding"];
                    oCell.Value = string.Empty;
                    this.SetMarketAfter(oRow.Cells["Convert to Market After Leader's Order is Filled"], null);
                }
                this.EnDisRO(oRow, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void EnDisRO(CellRow oRow, bool bRO)
        {
            try
            {
                if (bRO)
                {
                    oRow.Cells["Account"].ReadOnly = true;
                    oRow.Cells["Account"].ResetForeColor();
                    oRow.Cells["Qty Multiplier"].ReadOnly = true;
                    oRow.Cells["Qty Multiplier"].ResetForeColor();
                    oRow.Cells["Fractional Qty Rounding"].ReadOnly = true;
                    oRow.Cells["Fractional Qty Rounding"].ResetForeColor();
                    oRow.Cells["Convert to Market After Leader's Order is Filled"].ReadOnly = true;
                    oRow.Cells["Convert to Market After Leader's Order is Filled"].ResetForeColor();
                }
                else
                {
                    oRow.Cells["Account"].ReadOnly = false;
                    oRow.Cells["Account"].ForeColor = Color.PaleGoldenrod;
                    oRow.Cells["Qty Multiplier"].ReadOnly = false;
                    oRow.Cells["Qty Multiplier"].ForeColor = Color.PaleGoldenrod;
                    oRow.Cells["Fractional Qty Rounding"].ReadOnly = false;
                    oRow.Cells["Fractional Qty Rounding"].ForeColor = Color.PaleGoldenrod;
                    oRow.Cells["Convert to Market After Leader's Order is Filled"].ReadOnly = false;
                    oRow.Cells["Convert to Market After Leader's Order is Filled"].ForeColor = Color.PaleGoldenrod;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Updates a row in dat agrid as per input row and source data
        private void UpdateIndicator(CellRow oRow, SourceIndData oData, SourceIndAccData oAccData)
        {
            try
            {
                if (oAccData == null)
                {
                    oAccData = new SourceIndAccData();
                }
                oRow.Cells["Indicator Id"].Value = oData.IndicatorId;
                oRow.Cells["Description"].Value = oData.IndicatorName;
                if (string.Compare("enabled", oData.SourceLF, true) == 0)
                {
                    oRow.Cells["Leader-Follower Capable"].Value = "yes";
                }
                else
                {
                    oRow.Cells["Leader-Follower Capable"].Value = "no";
                }
                if (this.PRI_bFollower != null)
                {
                    this.UpdateAccount(oRow, oData, oAccData);
                }

                oRow.EndEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateIndicatorInd(CellRow oRow, SourceIndData oData)
        {
            try
            {
                oRow.Cells["Indicator Id"].Value = oData.IndicatorId;
                oRow.Cells["Description"].Value = oData.IndicatorName;
                if (string.Compare("enabled", oData.SourceLF, true) == 0)
                {
                    oRow.Cells["Leader-Follower Capable"].Value = "yes";
                }
                else
                {
                    oRow.Cells["Leader-Follower Capable"].Value = "no";
                }
                oRow.EndEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateRoundTypes()
        {
            try
            {
                this.PRI_oCbQtyRound.Items.Clear();
                this.PRI_oCbQtyRound.Items.Add(RND_UP_C);
                this.PRI_oCbQtyRound.Items.Add(RND_DOWN_C);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion handle indicator data

        #region gui events

        // Event handler for form load
        protected void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.DesignMode)
                {
                    return;
                }

                // Call common init function
                CommonInit();

                // Populate indicators
                this.PopulateIndicator();

                // Add for login notification
                AppMain.PUB_oOrderStore.AddToNotifyList(this);

                // Register event for source var change
                SourceHandler.OnSrcIndAcc += new Action<string, string, SourceIndData, SourceIndAccData>(this.OnSrcIndAcc);

                // Register for timer event for leftover highlighting
                OmneConnDetails.OnTime += new OmneConnDetails.TimeHandler(this.OnTime);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Gd_Click(object oSender, EventArgs oArgs)
        {
        }

        #endregion gui events

        #region utilities

        // Function will be called on every few secs
        private void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                if (PRI_oErrors.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < PRI_oErrors.Count; i++)
                {
                    PRI_oErrors.Keys[i].Cells["Account"].ResetBackColor();
                }
                PRI_oErrors.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Function will return the CellRow with given combination if exists
        private bool GetRow(string sIndId, string sAccKey, out CellRow oRow)
        {
            oRow = null;
            try
            {
                string sAccId = AppMain.GetFormattedAccountId(sAccKey);
                for (int i = 0; i < this.PRI_oGrid.DataRows.Count; i++)
                {
                    if (this.PRI_oGrid.DataRows[i].Tag as string == sIndId &&
                        (this.PRI_oGrid.DataRows[i] as CellRow).Cells["Account"].Value as string == sAccId)
                    {
                        oRow = this.PRI_oGrid.DataRows[i] as CellRow;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        // Use rehistration and unregistration if required (Currnet coding method - method- "Always register. Collect Always. Decide on display".
        private void HandleData(SourceIndData oData, SourceIndAccData oAccData)
        {
            try
            {
                CellRow oRow;
                if (this.GetRow(oData.IndicatorId, oAccData.sAccKey, out oRow) == false)
                {
                    // There is no row record for this combination, hence check whether followign enabled and if yes, then create the row

                    if (oData.PRI_oEnabled.ContainsKey(oAccData.sAccKey) == true)
                    {
                        oRow = this.PRI_oGrid.DataRows.AddNew() as CellRow;
                        oRow.Tag = oData.IndicatorId;
                        this.ApplyEvents(oRow);
                    }
                    else
                    {
                        return;
                    }
                }
                this.UpdateIndicator(oRow, oData, oAccData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void HandleLeaderData(SourceIndData oData, SourceIndAccData oAccData)
        {
        }

        // On source acc indicator variables callback
        private void OnSrcIndAcc(string sSource, string sIndicator, SourceIndData oData, SourceIndAccData oAccData)
        {
            try
            {
                if (this.PRI_sSource != sSource)
                {
                    return;
                }
                this.HandleData(oData, oAccData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Perform common initialization activities as per case between full init and short init
        protected void CommonInit()
        {
            try
            {
                this.InitEvents();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateAccount()
        {
            try
            {
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void PopulateIndicator()
        {
            try
            {
                if (this.PRI_oData == null)
                {
                    return;
                }
                this.UpdateIndicator(this.PRI_oData);
                if (this.PRI_bFollower != null)
                {
                    AppMain.PUB_oOrderStore.AddToOtherStoreList(this);
                    PRI_oData.PRI_oOrderStore.AddToNotifyList(this);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void OnMissNotify(List<string> sKeys)
        {
            try
            {
                string sKey;
                OrderRecord oOrder;
                CellRow oRow;
                for (int i = 0; i < sKeys.Count; i++)
                {
                    sKey = sKeys[i];
                    if (PRI_oData.PRI_oOrderStore.Contains(sKey, out oOrder) && this.PRI_oTagsWO.ContainsKey(sKey))
                    {
                        oRow = this.PRI_oTagsWO[sKey] as CellRow;
                        this.PopulateRowWO(sKey, oOrder, oRow, false);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public string GetToken()
        {
            return null;
        }

        // Attach in grid with the newly added order
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                if (this.Disposing || this.IsDisposed)
                {
                    return;
                }
                switch (oMsg.iMessage)
                {
                    case 109:
                        this.PRI_oComboAcc.AddAccount(oMsg.sKey, null, false, null);
                        if (this.PRI_oFollowIndicator != null)
                        {
                            this.PRI_oFollowIndicator.PRI_oComboAcc.AddAccount(oMsg.sKey, null, false, null);
                        }
                        break;
                    case 110:
                        this.PRI_oComboAcc.ModifyAccount(oMsg.sKey, null, oMsg);
                        if (this.PRI_oFollowIndicator != null)
                        {
                            this.PRI_oFollowIndicator.PRI_oComboAcc.ModifyAccount(oMsg.sKey, this.PRI_oFollowIndicator.GetAccKey(), oMsg);
                        }
                        break;
                    case 100:
                        OrderRecord oOrder;
                        PRI_oData.PRI_oOrderStore.Contains(sKey, out oOrder);
                        this.AddNewOrder(sKey, oOrder);
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void OnMissToOtherStore(string sToken)
        {
            try
            {
                if (this.PRI_oData != null)
                {
                    this.PRI_oData.PRI_oOrderStore.PUB_bWORRCompleted = true;
                    this.PRI_oData.PRI_oOrderStore.PUB_bWOCompleted = true;
                    this.PRI_oData.PRI_oOrderStore.HandleSymMissingOrders(sToken);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        // Clears all the orders from grid.
        private void ClearAll()
        {
            try
            {
                // Clear the grid
                this.PRI_oGrid.DataRows.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button != MouseButtons.Right)
                {
                    return;
                }
                System.Drawing.Point oPt = this.PRI_oGrid.PointToClient(Control.MousePosition);
                Cell oCell = oSender as Cell;
                CellRow oRow = oCell.ParentRow;
                if (!oRow.IsCurrent)
                {
                    this.PRI_oGrid.CurrentRow = oRow;
                    this.PRI_oGrid.CurrentCell = oCell;
                }
                else
                {
                    this.PRI_oGrid.CurrentRow = oRow;
                    this.PRI_oGrid.CurrentCell = oCell;
                }
                this.DecideMenuItems(oRow);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void DecideMenuItems(CellRow oRow)
        {
        }

        #endregion utilities

        #region ctrl + c handling

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return this.TryRowContextMenu();
                }

                if (oKeyData == (Keys.A | Keys.Control))
                {
                    return this.SelectAll();
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private bool SelectAll()
        {
            try
            {
                bool gridHasFocus = this.PRI_oGrid.Focused;

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private bool TryRowContextMenu()
        {
            try
            {
                if (!this.PRI_oGrid.Focused)
                {
                    return false;
                }
                Row oRow = this.PRI_oGrid.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }
                Cell oCell = this.PRI_oGrid.CurrentCell;
                if (oCell == null)
                {
                    return false;
                }
                this.DecideMenuItems(oRow as CellRow);
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuCopyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.Copy();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuCopyCurrentCellClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.CopyCurrentCell();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuPasteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.TryPasting();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuPasteCurrentClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.TryPastingCurrent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuClearClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.PRI_oGrid.TryClear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool Copy()
        {
            try
            {
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                RowSelector oRS = oSender as RowSelector;
                CellRow oRow = oRS.Row as CellRow;
                GridControl oGrid = oRS.GridControl;
                oArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                oRS = oSender as RowSelector;
                oRow = oRS.Row as CellRow;

                Brush oBrush = new SolidBrush(oGrid.BackColor);
                Rectangle oRect = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
                oArgs.Graphics.FillRectangle(oBrush, oRect);
                oRect = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width / 2.0), oArgs.ClientRectangle.Height);
                if (oRow.IsCurrent)
                {
                    System.Drawing.Drawing2D.LinearGradientBrush oBrush1 = new System.Drawing.Drawing2D.LinearGradientBrush(oRect, Color.Yellow, oGrid.BackColor, 90.0f);
                    oBrush1.SetSigmaBellShape(0.5f, 0.5f);
                    oArgs.Graphics.FillPolygon(oBrush1, new Point[]{ new Point(2, 2), new Point(oArgs.ClientRectangle.Width - 6,
                                (int)(oArgs.ClientRectangle.Height / 2.0)), new Point(2, oArgs.ClientRectangle.Height - 2)});
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                GridEx oGrid = oCell.GridControl as GridEx;

                // Avoid painting on non-data cells
                if (oCell.ParentColumn.VisibleIndex != 0)
                {
                    return;
                }
                if (this.PRI_oGrid.VtLine)
                {
                    SolidBrush oBrush = new SolidBrush((oGrid as GridEx).VtColor);
                    oArgs.Graphics.FillRectangle(oBrush, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private string ValidateAccount(CellRow oRow)
        {
            try
            {
                Cell oCell = oRow.Cells["Account"];
                string sAccKey = oCell.Tag as string;
                if (string.IsNullOrEmpty(sAccKey))
                {
                    oCell.BackColor = Color.DarkRed;
                    PRI_oErrors[oRow] = null;
                    return null;
                }
                oCell.ResetBackColor();
                return sAccKey;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        #endregion ctrl + c handling

        private void AddNewOrder(string sKey, OrderRecord oOrder)
        {
            try
            {
                if (oOrder.Get(163) != this.PRI_sIndicator)
                {
                    return;
                }
                CellRow oRow;
                bool bNewIns = false;
                if (this.PRI_oTagsWO.ContainsKey(sKey))
                {
                    oRow = this.PRI_oTagsWO[sKey] as CellRow;
                }
                else
                {
                    if (this.PRI_oGdOrders.HeaderRows.Count > 0 && this.PRI_oGdOrders.HeaderRows[0] == this.PRI_oGdOrders.FirstVisibleRow)
                    {
                        bNewIns = true;
                    }
                    oRow = new CustomValueRow();
                    this.PRI_oGdOrders.HeaderRows.Insert(0, oRow);
                    this.ApplyEventsOrders(oRow);
                    this.PRI_oTagsWO.Add(sKey, oRow);
                    if (bNewIns)
                    {
                        this.ScrollToView(oRow);
                    }
                }
                this.PopulateRowWO(sKey, oOrder, oRow, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ScrollToView(CellRow oRow)
        {
            try
            {
                oRow.BringIntoView();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private bool PopulateRowWO(string sKey, OrderRecord oOrder, CellRow oRow, bool bNew)
        {
            try
            {
                if (this.PRI_oGdOrders.IsDisposed)
                {
                    return false;
                }
                string sTmp;
                string sToken = oOrder.Get(40);
                Cell oCell;

                for (int i = 0; i < this.PRI_oGdOrders.Columns.Count; i++)
                {
                    int iPos = (int)this.PRI_oGdOrders.Columns[i].Tag;
                    if (!bNew && (iPos == 2 || iPos == 7 || iPos == 40 || iPos == 63))
                    {
                        continue;
                    }
                    oCell = oRow.Cells[i];
                    string sColumnName = oCell.FieldName;
                    sTmp = GetColumnDataWO(oOrder, sColumnName, sToken, iPos);
                    if (sTmp != oCell.Value as string)
                    {
                        oCell.Value = sTmp;
                    }
                }
                ApplyRowColorWO(oRow);
                oRow.Tag = sKey;
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private OrderType ApplyRowColorWO(CellRow oRow)
        {
            try
            {
                string sValue;
                sValue = oRow.Cells[this.PRI_oGdOrders.Columns["Buy/Sell"].Index].Value as string;
                if (sValue != null)
                {
                    if (string.Compare(sValue, "B", true) == 0)
                    {
                        oRow.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    else
                    {
                        oRow.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                }
                return OrderType.None;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return OrderType.None;
            }
        }

        private string GetColumnDataWO(OrderRecord oOrder, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sValue = string.Empty;
                string sTempValue = string.Empty;

                // Get the value for calendar spread value
                if (iPosition == -1)
                {
                    if (sValue.Length != 0)
                    {
                        sTempValue = sValue;
                    }
                }
                else
                {
                    // Get the from order's respective position
                    sValue = oOrder.Get(iPosition);

                    // If value exists, then format
                    if (sValue.Length != 0)
                    {
                        switch (iPosition)
                        {
                            case 23:
                                sTempValue = CalTick.GetInTickFormat(sToken, sValue);
                                break;

                            case 29:
                                string sPriceFormat = oOrder.Get(91);
                                if (sPriceFormat.Length > 0)
                                {
                                    sTempValue = CalTick.GetInTickFormat(sPriceFormat, sValue);
                                }
                                else
                                {
                                    sTempValue = CalTick.GetInTickFormat(sToken, sValue);
                                }
                                break;

                            case 51:
                            case 56:
                                sTempValue = MarketDataStore.GetDisplayVolume(sToken, sValue, false);
                                break;
                            case 27:
                                if (sValue == "complete")
                                {
                                    string sTranStatus = oOrder.Get(67);
                                    switch (sTranStatus)
                                    {
                                        case "F":
                                            sValue = "Filled";
                                            break;

                                        case "PFBC":
                                            sValue = "Partially Filled, Balance Cancelled";
                                            break;

                                        case "PFBR":
                                            sValue = "Partially Filled, Balance Rejected";
                                            break;

                                        case "PFBF":
                                            sValue = "Partially Filled, Balance Failed";
                                            break;

                                        case "C":
                                            if (oOrder.GetTradeRoute() == "manual")
                                            {
                                                sValue = "Manually Cancelled";
                                            }
                                            else
                                            {
                                                sValue = "Cancelled";
                                            }
                                            break;

                                        case "R":
                                            sValue = "Rejected";
                                            break;

                                        case "S":
                                            sValue = "Stopped";
                                            break;

                                        case "FA":
                                            sValue = "Failed";
                                            break;

                                        case "U":
                                            sValue = "Unknown";
                                            break;

                                        case "TUI":
                                            sValue = "Trade Under Investigation";
                                            break;

                                        case "SYS":
                                            sValue = "System rejected the request";
                                            break;

                                        case "OCOC":
                                            sValue = "OCO Cancelled";
                                            break;

                                        default:
                                            sValue = string.Empty;
                                            break;
                                    }

                                    if (sValue.Length != 0)
                                    {
                                        sTempValue = sValue;
                                    }
                                }
                                else
                                {
                                    sTempValue = sValue;
                                }
                                break;

                            default:
                                sTempValue = sValue;
                                break;
                        }
                    }
                }
                return sTempValue;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        private void Disable()
        {
            try
            {
                // Remove the editor if any
                PRI_oGrid.CurrentCell = null;
                if (this.PRI_oGrid.CurrentRow == null)
                {
                    return;
                }
                CellRow oRow = this.PRI_oGrid.CurrentRow as CellRow;
                if (oRow == null)
                {
                    return;
                }
                this.Disable(oRow);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Disable(CellRow oRow)
        {
            try
            {
                string sAccKey;
                if ((sAccKey = this.ValidateAccount(oRow)) == null)
                {
                    return;
                }
                if (string.Compare("disabled", oRow.Cells["Status"].Value as string, true) == 0)
                {
                    return;
                }
                if (this.PRI_bFollower == true)
                {
                    SourceHandler.DisableFollowing(this.PRI_sSource, oRow.Cells["Indicator Id"].Value as string, sAccKey);
                }
                else if (this.PRI_bFollower == false)
                {
                    SourceHandler.DisableLeading(this.PRI_sSource, oRow.Tag as string, sAccKey);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Enable()
        {
            try
            {
                // Remove the editor if any
                PRI_oGrid.CurrentCell = null;
                if (this.PRI_oGrid.CurrentRow == null)
                {
                    return;
                }
                CellRow oRow = this.PRI_oGrid.CurrentRow as CellRow;
                if (oRow == null)
                {
                    return;
                }
                this.Enable(oRow);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Enable(CellRow oRow)
        {
            try
            {
                string sAccKey;
                if ((sAccKey = this.ValidateAccount(oRow)) == null)
                {
                    return;
                }
                if (string.Compare("enabled", oRow.Cells["Status"].Value as string, true) == 0)
                {
                    return;
                }
                if (this.PRI_bFollower == true)
                {
                    SourceHandler.EnableFollowing(
                        this.PRI_sSource, oRow.Cells["Indicator Id"].Value as string, sAccKey,
                        this.GetQtyMul(oRow),
                        this.GetQtyRoundAPI(oRow),
                        this.GetMarketAfter(oRow));
                }
                else if (this.PRI_bFollower == false)
                {
                    SourceHandler.EnableLeading(this.PRI_sSource, oRow.Tag as string, sAccKey);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private string GetQtyMul(CellRow oRow = null)
        {
            try
            {
                string sValue = null;
                if (oRow == null)
                {
                    oRow = this.PRI_oGrid.CurrentRow as CellRow;
                }
                if (oRow != null)
                {
                    sValue = oRow.Cells["Qty Multiplier"].Value as string;
                }
                if (!string.IsNullOrEmpty(sValue))
                {
                    return sValue;
                }
                return "1";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return "1";
            }
        }

        public string GetQtyRoundAPI(CellRow oRow = null)
        {
            try
            {
                if (oRow == null)
                {
                    oRow = this.PRI_oGrid.CurrentRow as CellRow;
                }
                if (oRow == null)
                {
                    return GetQtyRoundAPI(string.Empty);
                }
                return GetQtyRoundAPI(oRow.Cells["Fractional Qty Rounding"].Value as string);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return RND_UP;
            }
        }

        public string GetQtyRoundAPI(string sDisplay)
        {
            if (sDisplay == RND_DOWN_C)
            {
                return RND_DOWN;
            }
            else if (sDisplay == RND_UP_C)
            {
                return RND_UP;
            }
            return RND_DOWN;
        }

        public string GetQtyRoundDisplay(string sAPI)
        {
            if (sAPI == RND_DOWN)
            {
                return RND_DOWN_C;
            }
            else if (sAPI == RND_UP)
            {
                return RND_UP_C;
            }
            return RND_DOWN_C;
        }

        public string GetQtyMulDisplay(string sAPI)
        {
            try
            {
                decimal dValue;
                if (!string.IsNullOrEmpty(sAPI) && decimal.TryParse(sAPI, out dValue))
                {
                    return dValue.ToString("0.00");
                }
                return "1.00";
            }
            catch
            {
                return "1.00";
            }
        }

        private void BnDisableClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Disable();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnEnableClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Enable();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void CloseForm()
        {
            try
            {
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnFollowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.PRI_oFollowIndicator == null)
                {
                    this.PRI_oFollowIndicator = new FollowIndicator(this, (this.PRI_oGridInd.CurrentRow)?.Tag as string, this.PRI_bFollower.GetValueOrDefault());
                }
                this.PRI_oFollowIndicator.Owner = this;
                this.PRI_oFollowIndicator.SetData((this.PRI_oGridInd.CurrentRow)?.Tag as string);
                this.PRI_oFollowIndicator.Show();
                this.PRI_oFollowIndicator.Select();
                this.PRI_oFollowIndicator.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnEnAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ReadOnlyDataRowList oRows = this.PRI_oGrid.GetSortedDataRows(true);
                for (int i = 0; i < oRows.Count; i++)
                {
                    this.Enable(oRows[i] as CellRow);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnDisAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ReadOnlyDataRowList oRows = this.PRI_oGrid.GetSortedDataRows(true);
                for (int i = 0; i < oRows.Count; i++)
                {
                    this.Disable(oRows[i] as CellRow);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
        {
            try
            {
                oArgs.Cancel = false;
                PRI_oErrors.Clear();
                if (this.PRI_oFollowIndicator != null)
                {
                    this.PRI_oFollowIndicator.Closable = true;
                    this.PRI_oFollowIndicator.Close();
                    this.PRI_oFollowIndicator.Dispose();
                    this.PRI_oFollowIndicator = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
};
