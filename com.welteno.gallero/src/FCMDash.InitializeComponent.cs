/*
 * Builds the dashboard's stacked top-docked panels, splitters, grid area and context menus, and
 * wires their events to handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero {
    public partial class FCMDash : SavableForm, IUpdateSettings, INotification, ISavable {
        /// <summary>
        /// Layout stays suspended while children are added, then is resumed and performed once at
        /// the end.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCMDash));
            PRI_oGrid = new com.welteno.gallero.GridEx();
            PRI_oPnlGrid = new System.Windows.Forms.Panel();
            PRI_oNmLimit = new com.welteno.gallero.Numeric();
            PRI_oCbLimEnabled = new com.welteno.gallero.ComboBoxEx();
            PRI_oPnlControls = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oBnAlertSettings = new System.Windows.Forms.Button();
            PRI_oLblRMSActive = new com.welteno.gallero.LinkLabelEx();
            PRI_oCbAlertBy = new com.welteno.gallero.ComboBoxEx();
            PRI_oLblAlert = new System.Windows.Forms.Label();
            PRI_oPnl = new com.welteno.gallero.PanelWithBorder();
            PRI_oLblIB = new System.Windows.Forms.Label();
            PRI_oPnlFCM = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oBnSFCM = new System.Windows.Forms.Button();
            PRI_oLbFCM = new System.Windows.Forms.Label();
            PRI_oPnlFCMGrid = new System.Windows.Forms.Panel();
            PRI_oPnlCF = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oBnSCF = new System.Windows.Forms.Button();
            PRI_oLblCF = new System.Windows.Forms.Label();
            PRI_oPnlCFGrid = new System.Windows.Forms.Panel();
            PRI_oSprFCM = new System.Windows.Forms.Splitter();
            PRI_oSprCF = new System.Windows.Forms.Splitter();
            PRI_oMnuFCM = new com.welteno.gallero.ContextMenuStripEx(this.components);
            PRI_oMnuFCMRisk = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep36 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSMACProductsFCM = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuNTSFCM = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep26 = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuEditCashFCM = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuEnformceFCM = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep24 = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuPullAllFCM = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuCF = new com.welteno.gallero.ContextMenuStripEx(this.components);
            PRI_oMnuCFRisk = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuIB = new com.welteno.gallero.ContextMenuStripEx(this.components);
            PRI_oMnuIBRisk = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep37 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSMACProductsIB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuNTSIB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep25 = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuCashOnHand = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep20 = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuEnforceIB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuPullAllIB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep23 = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oIm = new System.Windows.Forms.ImageList(this.components);
            PRI_oMnuAlertSettings = new com.welteno.gallero.ContextMenuStripEx(this.components);
            PRI_oMnuAL = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuAB = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuAM = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuQL = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuOPL = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuPL = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuSepAlert = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuAll = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuNone = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oPnlTop.SuspendLayout();
            PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oGrid)).BeginInit();
            PRI_oPnlGrid.SuspendLayout();
            PRI_oPnlControls.SuspendLayout();
            PRI_oPnlFCM.SuspendLayout();
            PRI_oPnlCF.SuspendLayout();
            PRI_oMnuFCM.SuspendLayout();
            PRI_oMnuCF.SuspendLayout();
            PRI_oMnuIB.SuspendLayout();
            PRI_oMnuAlertSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSettings.Size = new System.Drawing.Size(370, 42);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(1067, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(735, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 686);
            this.PRI_oSbMain.Size = new System.Drawing.Size(1067, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 833;
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
            // 
            // PRI_oGrid
            // 
            PRI_oGrid.AllowDrop = true;
            PRI_oGrid.AttachToData = true;
            PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            PRI_oGrid.ColumnMax = 0;
            PRI_oGrid.ColumnZero = 0;
            PRI_oGrid.CustomRowThumb = false;
            PRI_oGrid.DisableSortIndication = false;
            PRI_oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            PRI_oGrid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oGrid.ForceSort = false;
            PRI_oGrid.FriendlyName = null;
            PRI_oGrid.GridLineBackColor = System.Drawing.Color.White;
            PRI_oGrid.GridLineColor = System.Drawing.Color.Gainsboro;
            PRI_oGrid.HideSelection = true;
            PRI_oGrid.HzColor = System.Drawing.Color.Gainsboro;
            PRI_oGrid.HzFreq = 1;
            PRI_oGrid.HzLine = false;
            PRI_oGrid.HzLineOffset = 0;
            PRI_oGrid.ImageColumn = false;
            PRI_oGrid.InterceptArrow = false;
            PRI_oGrid.IsColumnEditable = true;
            PRI_oGrid.IsValueRow = false;
            PRI_oGrid.Location = new System.Drawing.Point(564, 17);
            PRI_oGrid.ManagerRowLocation = 1;
            PRI_oGrid.MidColumn = -1;
            PRI_oGrid.MidValue = -1;
            PRI_oGrid.Name = "PRI_oGrid";
            PRI_oGrid.ReadOnly = false;
            PRI_oGrid.RestrictColumns = false;
            PRI_oGrid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            PRI_oGrid.ShowContextMenu = true;
            PRI_oGrid.StreamHeader = false;
            PRI_oGrid.StreamingOn = false;
            PRI_oGrid.TabIndex = 0;
            PRI_oGrid.VtColor = System.Drawing.Color.Gainsboro;
            PRI_oGrid.VtFreq = 1;
            PRI_oGrid.VtLine = false;
            PRI_oGrid.VtLineOffset = 0;
            // 
            // PRI_oPnlGrid
            // 
            PRI_oPnlGrid.BackColor = System.Drawing.Color.White;
            PRI_oPnlGrid.Controls.Add(PRI_oNmLimit);
            PRI_oPnlGrid.Controls.Add(PRI_oCbLimEnabled);
            PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            PRI_oPnlGrid.Location = new System.Drawing.Point(0, 406);
            PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            PRI_oPnlGrid.Size = new System.Drawing.Size(1067, 280);
            PRI_oPnlGrid.TabIndex = 3;
            // 
            // PRI_oNmLimit
            // 
            PRI_oNmLimit.BackColor = System.Drawing.SystemColors.Control;
            PRI_oNmLimit.DecimalPlaces = 0;
            PRI_oNmLimit.FocusOnUpDown = false;
            PRI_oNmLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oNmLimit.FormatString = null;
            PRI_oNmLimit.FormatText = false;
            PRI_oNmLimit.HandleMouseEnter = false;
            PRI_oNmLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            PRI_oNmLimit.Location = new System.Drawing.Point(460, 260);
            PRI_oNmLimit.Name = "PRI_oNmLimit";
            PRI_oNmLimit.ReadOnly = false;
            PRI_oNmLimit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            PRI_oNmLimit.SelectAllOnEnter = false;
            PRI_oNmLimit.Size = new System.Drawing.Size(114, 20);
            PRI_oNmLimit.TabIndex = 75;
            PRI_oNmLimit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            PRI_oNmLimit.Visible = false;
            // 
            // PRI_oCbLimEnabled
            // 
            PRI_oCbLimEnabled.AutoDropDown = true;
            PRI_oCbLimEnabled.BackColor = System.Drawing.SystemColors.Window;
            PRI_oCbLimEnabled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            PRI_oCbLimEnabled.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oCbLimEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
            PRI_oCbLimEnabled.IsNullable = false;
            PRI_oCbLimEnabled.Location = new System.Drawing.Point(458, 229);
            PRI_oCbLimEnabled.MaxDropDownItems = 16;
            PRI_oCbLimEnabled.Name = "PRI_oCbLimEnabled";
            PRI_oCbLimEnabled.Size = new System.Drawing.Size(140, 24);
            PRI_oCbLimEnabled.TabIndex = 74;
            PRI_oCbLimEnabled.Visible = false;
            // 
            // PRI_oPnlControls
            // 
            PRI_oPnlControls.Angle = 90;
            PRI_oPnlControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlControls.BackgroundImage")));
            PRI_oPnlControls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlControls.BellShape = false;
            PRI_oPnlControls.BorderColor = System.Drawing.Color.Empty;
            PRI_oPnlControls.Controls.Add(this.PRI_oBnAlertSettings);
            PRI_oPnlControls.Controls.Add(PRI_oLblRMSActive);
            PRI_oPnlControls.Controls.Add(PRI_oCbAlertBy);
            PRI_oPnlControls.Controls.Add(PRI_oLblAlert);
            PRI_oPnlControls.Controls.Add(PRI_oPnl);
            PRI_oPnlControls.Controls.Add(PRI_oLblIB);
            PRI_oPnlControls.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oPnlControls.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            PRI_oPnlControls.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            PRI_oPnlControls.Location = new System.Drawing.Point(0, 378);
            PRI_oPnlControls.ManualRepaint = false;
            PRI_oPnlControls.Name = "PRI_oPnlControls";
            PRI_oPnlControls.Size = new System.Drawing.Size(1067, 28);
            PRI_oPnlControls.TabIndex = 2;
            // 
            // PRI_oBnAlertSettings
            // 
            this.PRI_oBnAlertSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnAlertSettings.Location = new System.Drawing.Point(958, 1);
            this.PRI_oBnAlertSettings.Name = "PRI_oBnAlertSettings";
            this.PRI_oBnAlertSettings.Size = new System.Drawing.Size(105, 26);
            this.PRI_oBnAlertSettings.TabIndex = 77;
            this.PRI_oBnAlertSettings.Text = "Alert Me By";
            this.PRI_oBnAlertSettings.UseVisualStyleBackColor = true;
            this.PRI_oBnAlertSettings.Click += new System.EventHandler(this.BnAlertByClick);
            // 
            // PRI_oLblRMSActive
            // 
            PRI_oLblRMSActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblRMSActive.AutoSize = true;
            PRI_oLblRMSActive.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblRMSActive.Cursor = System.Windows.Forms.Cursors.Hand;
            PRI_oLblRMSActive.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            PRI_oLblRMSActive.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            PRI_oLblRMSActive.LinkColor = System.Drawing.Color.Green;
            PRI_oLblRMSActive.Location = new System.Drawing.Point(805, 4);
            PRI_oLblRMSActive.Name = "PRI_oLblRMSActive";
            PRI_oLblRMSActive.ShowFocusRect = true;
            PRI_oLblRMSActive.Size = new System.Drawing.Size(139, 16);
            PRI_oLblRMSActive.TabIndex = 75;
            PRI_oLblRMSActive.TabStop = true;
            PRI_oLblRMSActive.Text = "Show RMS active accounts";
            PRI_oLblRMSActive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            PRI_oLblRMSActive.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            PRI_oLblRMSActive.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblRMSActiveEnterPressed);
            PRI_oLblRMSActive.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblRMSActiveMouseUp);
            // 
            // PRI_oCbAlertBy
            // 
            PRI_oCbAlertBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oCbAlertBy.AutoDropDown = true;
            PRI_oCbAlertBy.BackColor = System.Drawing.SystemColors.Window;
            PRI_oCbAlertBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            PRI_oCbAlertBy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oCbAlertBy.ForeColor = System.Drawing.SystemColors.ControlText;
            PRI_oCbAlertBy.IsNullable = false;
            PRI_oCbAlertBy.Location = new System.Drawing.Point(923, 2);
            PRI_oCbAlertBy.MaxDropDownItems = 16;
            PRI_oCbAlertBy.Name = "PRI_oCbAlertBy";
            PRI_oCbAlertBy.Size = new System.Drawing.Size(140, 24);
            PRI_oCbAlertBy.TabIndex = 1;
            PRI_oCbAlertBy.Visible = false;
            PRI_oCbAlertBy.SelectionChangeCommitted += new System.EventHandler(this.CbAlertByCommitted);
            // 
            // PRI_oLblAlert
            // 
            PRI_oLblAlert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblAlert.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oLblAlert.ForeColor = System.Drawing.SystemColors.ControlText;
            PRI_oLblAlert.Location = new System.Drawing.Point(819, 5);
            PRI_oLblAlert.Name = "PRI_oLblAlert";
            PRI_oLblAlert.Size = new System.Drawing.Size(100, 16);
            PRI_oLblAlert.TabIndex = 72;
            PRI_oLblAlert.Text = "Alert Accounts By";
            PRI_oLblAlert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            PRI_oLblAlert.Visible = false;
            // 
            // PRI_oPnl
            // 
            PRI_oPnl.Angle = 90;
            PRI_oPnl.BackColor = System.Drawing.Color.Transparent;
            PRI_oPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnl.BellShape = false;
            PRI_oPnl.BorderColor = System.Drawing.Color.Empty;
            PRI_oPnl.Dock = System.Windows.Forms.DockStyle.Right;
            PRI_oPnl.GradientColor1 = System.Drawing.Color.Empty;
            PRI_oPnl.GradientColor2 = System.Drawing.Color.Empty;
            PRI_oPnl.Location = new System.Drawing.Point(788, 0);
            PRI_oPnl.ManualRepaint = false;
            PRI_oPnl.Name = "PRI_oPnl";
            PRI_oPnl.Size = new System.Drawing.Size(279, 28);
            PRI_oPnl.TabIndex = 76;
            // 
            // PRI_oLblIB
            // 
            PRI_oLblIB.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oLblIB.Location = new System.Drawing.Point(5, 11);
            PRI_oLblIB.Name = "PRI_oLblIB";
            PRI_oLblIB.Size = new System.Drawing.Size(76, 14);
            PRI_oLblIB.TabIndex = 74;
            PRI_oLblIB.Text = "IBs Under Me";
            // 
            // PRI_oPnlFCM
            // 
            PRI_oPnlFCM.Angle = 90;
            PRI_oPnlFCM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlFCM.BackgroundImage")));
            PRI_oPnlFCM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlFCM.BellShape = false;
            PRI_oPnlFCM.BorderColor = System.Drawing.Color.Empty;
            PRI_oPnlFCM.Controls.Add(this.PRI_oBnSFCM);
            PRI_oPnlFCM.Controls.Add(PRI_oLbFCM);
            PRI_oPnlFCM.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oPnlFCM.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            PRI_oPnlFCM.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            PRI_oPnlFCM.Location = new System.Drawing.Point(0, 40);
            PRI_oPnlFCM.ManualRepaint = false;
            PRI_oPnlFCM.Name = "PRI_oPnlFCM";
            PRI_oPnlFCM.Size = new System.Drawing.Size(1067, 18);
            PRI_oPnlFCM.TabIndex = 82;
            // 
            // PRI_oBnSFCM
            // 
            this.PRI_oBnSFCM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSFCM.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnSFCM.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSFCM.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oBnSFCM.Location = new System.Drawing.Point(1044, 2);
            this.PRI_oBnSFCM.Name = "PRI_oBnSFCM";
            this.PRI_oBnSFCM.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSFCM.TabIndex = 126;
            this.PRI_oBnSFCM.Text = "á";
            this.PRI_oBnSFCM.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oBnSFCM.UseVisualStyleBackColor = true;
            this.PRI_oBnSFCM.Click += new System.EventHandler(this.BnSFCMClick);
            // 
            // PRI_oLbFCM
            // 
            PRI_oLbFCM.BackColor = System.Drawing.Color.Transparent;
            PRI_oLbFCM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oLbFCM.Location = new System.Drawing.Point(4, 2);
            PRI_oLbFCM.Name = "PRI_oLbFCM";
            PRI_oLbFCM.Size = new System.Drawing.Size(156, 14);
            PRI_oLbFCM.TabIndex = 0;
            PRI_oLbFCM.Text = "FCMs I Clear";
            // 
            // PRI_oPnlFCMGrid
            // 
            PRI_oPnlFCMGrid.BackColor = System.Drawing.Color.White;
            PRI_oPnlFCMGrid.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oPnlFCMGrid.Location = new System.Drawing.Point(0, 58);
            PRI_oPnlFCMGrid.Name = "PRI_oPnlFCMGrid";
            PRI_oPnlFCMGrid.Size = new System.Drawing.Size(1067, 149);
            PRI_oPnlFCMGrid.TabIndex = 0;
            // 
            // PRI_oPnlCF
            // 
            PRI_oPnlCF.Angle = 90;
            PRI_oPnlCF.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlCF.BackgroundImage")));
            PRI_oPnlCF.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlCF.BellShape = false;
            PRI_oPnlCF.BorderColor = System.Drawing.Color.Empty;
            PRI_oPnlCF.Controls.Add(this.PRI_oBnSCF);
            PRI_oPnlCF.Controls.Add(PRI_oLblCF);
            PRI_oPnlCF.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oPnlCF.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            PRI_oPnlCF.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            PRI_oPnlCF.Location = new System.Drawing.Point(0, 210);
            PRI_oPnlCF.ManualRepaint = false;
            PRI_oPnlCF.Name = "PRI_oPnlCF";
            PRI_oPnlCF.Size = new System.Drawing.Size(1067, 16);
            PRI_oPnlCF.TabIndex = 84;
            // 
            // PRI_oBnSCF
            // 
            this.PRI_oBnSCF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSCF.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnSCF.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSCF.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oBnSCF.Location = new System.Drawing.Point(1044, 0);
            this.PRI_oBnSCF.Name = "PRI_oBnSCF";
            this.PRI_oBnSCF.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSCF.TabIndex = 127;
            this.PRI_oBnSCF.Text = "á";
            this.PRI_oBnSCF.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oBnSCF.UseVisualStyleBackColor = true;
            this.PRI_oBnSCF.Click += new System.EventHandler(this.BnSCFClick);
            // 
            // PRI_oLblCF
            // 
            PRI_oLblCF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            PRI_oLblCF.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblCF.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oLblCF.Location = new System.Drawing.Point(4, 0);
            PRI_oLblCF.Name = "PRI_oLblCF";
            PRI_oLblCF.Size = new System.Drawing.Size(156, 14);
            PRI_oLblCF.TabIndex = 1;
            PRI_oLblCF.Text = "Clearing Firms I Use";
            // 
            // PRI_oPnlCFGrid
            // 
            PRI_oPnlCFGrid.BackColor = System.Drawing.Color.White;
            PRI_oPnlCFGrid.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oPnlCFGrid.Location = new System.Drawing.Point(0, 226);
            PRI_oPnlCFGrid.Name = "PRI_oPnlCFGrid";
            PRI_oPnlCFGrid.Size = new System.Drawing.Size(1067, 149);
            PRI_oPnlCFGrid.TabIndex = 1;
            // 
            // PRI_oSprFCM
            // 
            PRI_oSprFCM.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oSprFCM.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oSprFCM.Location = new System.Drawing.Point(0, 207);
            PRI_oSprFCM.Name = "PRI_oSprFCM";
            PRI_oSprFCM.Size = new System.Drawing.Size(1067, 3);
            PRI_oSprFCM.TabIndex = 86;
            PRI_oSprFCM.TabStop = false;
            // 
            // PRI_oSprCF
            // 
            PRI_oSprCF.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oSprCF.Dock = System.Windows.Forms.DockStyle.Top;
            PRI_oSprCF.Location = new System.Drawing.Point(0, 375);
            PRI_oSprCF.Name = "PRI_oSprCF";
            PRI_oSprCF.Size = new System.Drawing.Size(1067, 3);
            PRI_oSprCF.TabIndex = 87;
            PRI_oSprCF.TabStop = false;
            // 
            // PRI_oMnuFCM
            // 
            PRI_oMnuFCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuFCMRisk,
            this.PRI_oMnuSep36,
            this.PRI_oMnuSMACProductsFCM,
            this.PRI_oMnuNTSFCM,
            this.PRI_oMnuSep26,
            PRI_oMnuEditCashFCM,
            this.PRI_oMnuSep22,
            this.PRI_oMnuEnformceFCM,
            this.PRI_oMnuSep24,
            PRI_oMnuPullAllFCM});
            PRI_oMnuFCM.Name = "PRI_oMnuFCM";
            PRI_oMnuFCM.Size = new System.Drawing.Size(219, 160);
            PRI_oMnuFCM.Opening += new System.ComponentModel.CancelEventHandler(this.MnuFCMOpening);
            // 
            // PRI_oMnuFCMRisk
            // 
            PRI_oMnuFCMRisk.Name = "PRI_oMnuFCMRisk";
            PRI_oMnuFCMRisk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            PRI_oMnuFCMRisk.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuFCMRisk.Text = "Edit Risk Params";
            PRI_oMnuFCMRisk.Click += new System.EventHandler(this.MnuFCMRiskClick);
            // 
            // PRI_oMnuSep36
            // 
            this.PRI_oMnuSep36.Name = "PRI_oMnuSep36";
            this.PRI_oMnuSep36.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuSMACProductsFCM
            // 
            this.PRI_oMnuSMACProductsFCM.Name = "PRI_oMnuSMACProductsFCM";
            this.PRI_oMnuSMACProductsFCM.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuSMACProductsFCM.Text = "SMAC Products";
            this.PRI_oMnuSMACProductsFCM.Click += new System.EventHandler(this.MnuSMACProductsFCMClick);
            // 
            // PRI_oMnuNTSFCM
            // 
            this.PRI_oMnuNTSFCM.Name = "PRI_oMnuNTSFCM";
            this.PRI_oMnuNTSFCM.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuNTSFCM.Text = "No Trade Symbols";
            this.PRI_oMnuNTSFCM.Click += new System.EventHandler(this.MnuNTSFCMClick);
            // 
            // PRI_oMnuSep26
            // 
            this.PRI_oMnuSep26.Name = "PRI_oMnuSep26";
            this.PRI_oMnuSep26.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuEditCashFCM
            // 
            PRI_oMnuEditCashFCM.Name = "PRI_oMnuEditCashFCM";
            PRI_oMnuEditCashFCM.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
            PRI_oMnuEditCashFCM.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuEditCashFCM.Text = "Edit &Cash On Hand";
            PRI_oMnuEditCashFCM.Click += new System.EventHandler(this.MnuEditCashCFClick);
            // 
            // PRI_oMnuSep22
            // 
            this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
            this.PRI_oMnuSep22.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuEnformceFCM
            // 
            this.PRI_oMnuEnformceFCM.Name = "PRI_oMnuEnformceFCM";
            this.PRI_oMnuEnformceFCM.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuEnformceFCM.Text = "Disable Limits Enforcement";
            this.PRI_oMnuEnformceFCM.Click += new System.EventHandler(this.MnuEnforceFCMClick);
            // 
            // PRI_oMnuSep24
            // 
            this.PRI_oMnuSep24.Name = "PRI_oMnuSep24";
            this.PRI_oMnuSep24.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuPullAllFCM
            // 
            PRI_oMnuPullAllFCM.Name = "PRI_oMnuPullAllFCM";
            PRI_oMnuPullAllFCM.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuPullAllFCM.Text = "Pull Working Orders";
            PRI_oMnuPullAllFCM.Click += new System.EventHandler(this.MnuPullAllFCMClick);
            // 
            // PRI_oMnuCF
            // 
            PRI_oMnuCF.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuCFRisk});
            PRI_oMnuCF.Name = "PRI_oMnuCF";
            PRI_oMnuCF.Size = new System.Drawing.Size(206, 26);
            // 
            // PRI_oMnuCFRisk
            // 
            PRI_oMnuCFRisk.Name = "PRI_oMnuCFRisk";
            PRI_oMnuCFRisk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            PRI_oMnuCFRisk.Size = new System.Drawing.Size(205, 22);
            PRI_oMnuCFRisk.Text = "View Risk Params";
            PRI_oMnuCFRisk.Click += new System.EventHandler(this.MnuCFRiskClick);
            // 
            // PRI_oMnuIB
            // 
            PRI_oMnuIB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuIBRisk,
            this.PRI_oMnuSep37,
            this.PRI_oMnuSMACProductsIB,
            this.PRI_oMnuNTSIB,
            this.PRI_oMnuSep25,
            PRI_oMnuCashOnHand,
            this.PRI_oMnuSep20,
            PRI_oMnuIBDash,
            this.PRI_oMnuSep21,
            this.PRI_oMnuEnforceIB,
            this.PRI_oMnuSep51,
            this.PRI_oMnuPullAllIB});
            PRI_oMnuIB.Name = "PRI_oMnuIB";
            PRI_oMnuIB.Size = new System.Drawing.Size(219, 188);
            // 
            // PRI_oMnuIBRisk
            // 
            PRI_oMnuIBRisk.Name = "PRI_oMnuIBRisk";
            PRI_oMnuIBRisk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            PRI_oMnuIBRisk.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuIBRisk.Text = "Edit Risk Params";
            PRI_oMnuIBRisk.Click += new System.EventHandler(this.MnuIBRiskClick);
            // 
            // PRI_oMnuSep37
            // 
            this.PRI_oMnuSep37.Name = "PRI_oMnuSep37";
            this.PRI_oMnuSep37.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuSMACProductsIB
            // 
            this.PRI_oMnuSMACProductsIB.Name = "PRI_oMnuSMACProductsIB";
            this.PRI_oMnuSMACProductsIB.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuSMACProductsIB.Text = "SMAC Products";
            this.PRI_oMnuSMACProductsIB.Click += new System.EventHandler(this.MnuSMACProductsIBClick);
            // 
            // PRI_oMnuNTSIB
            // 
            this.PRI_oMnuNTSIB.Name = "PRI_oMnuNTSIB";
            this.PRI_oMnuNTSIB.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuNTSIB.Text = "No Trade Symbols";
            this.PRI_oMnuNTSIB.Click += new System.EventHandler(this.MnuNTSIBClick);
            // 
            // PRI_oMnuSep25
            // 
            this.PRI_oMnuSep25.Name = "PRI_oMnuSep25";
            this.PRI_oMnuSep25.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuCashOnHand
            // 
            PRI_oMnuCashOnHand.Name = "PRI_oMnuCashOnHand";
            PRI_oMnuCashOnHand.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
            PRI_oMnuCashOnHand.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuCashOnHand.Text = "Edit &Cash On Hand";
            PRI_oMnuCashOnHand.Click += new System.EventHandler(this.MnuCashOnHandClick);
            // 
            // PRI_oMnuSep20
            // 
            this.PRI_oMnuSep20.Name = "PRI_oMnuSep20";
            this.PRI_oMnuSep20.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuIBDash
            // 
            PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
            PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            PRI_oMnuIBDash.Size = new System.Drawing.Size(218, 22);
            PRI_oMnuIBDash.Text = "IB Dashboard";
            PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
            // 
            // PRI_oMnuSep21
            // 
            this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            this.PRI_oMnuSep21.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuEnforceIB
            // 
            this.PRI_oMnuEnforceIB.Name = "PRI_oMnuEnforceIB";
            this.PRI_oMnuEnforceIB.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuEnforceIB.Text = "Disable Limits Enforcement";
            this.PRI_oMnuEnforceIB.Click += new System.EventHandler(this.MnuEnforceIBClick);
            // 
            // PRI_oMnuSep51
            // 
            this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
            this.PRI_oMnuSep51.Size = new System.Drawing.Size(215, 6);
            // 
            // PRI_oMnuPullAllIB
            // 
            this.PRI_oMnuPullAllIB.Name = "PRI_oMnuPullAllIB";
            this.PRI_oMnuPullAllIB.Size = new System.Drawing.Size(218, 22);
            this.PRI_oMnuPullAllIB.Text = "Pull Working Orders";
            this.PRI_oMnuPullAllIB.Click += new System.EventHandler(this.MnuPullAllIBClick);
            // 
            // PRI_oMnuSep23
            // 
            this.PRI_oMnuSep23.Name = "PRI_oMnuSep23";
            this.PRI_oMnuSep23.Size = new System.Drawing.Size(32, 19);
            this.PRI_oMnuSep23.Text = "-";
            // 
            // PRI_oIm
            // 
            PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
            PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oMnuAlertSettings
            // 
            PRI_oMnuAlertSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuAL,
            PRI_oMnuAB,
            PRI_oMnuAM,
            PRI_oMnuQL,
            PRI_oMnuOPL,
            PRI_oMnuPL,
            PRI_oMnuSepAlert,
            PRI_oMnuAll,
            PRI_oMnuNone});
            PRI_oMnuAlertSettings.Name = "PRI_oMnuIB";
            PRI_oMnuAlertSettings.Size = new System.Drawing.Size(192, 186);
            PRI_oMnuAlertSettings.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.MnuClosing);
            // 
            // PRI_oMnuAL
            // 
            PRI_oMnuAL.Checked = true;
            PRI_oMnuAL.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oMnuAL.Name = "PRI_oMnuAL";
            PRI_oMnuAL.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuAL.Text = "% Max Allowable Loss";
            PRI_oMnuAL.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuAB
            // 
            PRI_oMnuAB.Name = "PRI_oMnuAB";
            PRI_oMnuAB.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuAB.Text = "Account Balance";
            PRI_oMnuAB.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuAM
            // 
            PRI_oMnuAM.Name = "PRI_oMnuAM";
            PRI_oMnuAM.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuAM.Text = "Available Margin";
            PRI_oMnuAM.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuQL
            // 
            PRI_oMnuQL.Name = "PRI_oMnuQL";
            PRI_oMnuQL.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuQL.Text = "Quantity Limits";
            PRI_oMnuQL.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuOPL
            // 
            PRI_oMnuOPL.Name = "PRI_oMnuOPL";
            PRI_oMnuOPL.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuOPL.Text = "Open Profit/Loss";
            PRI_oMnuOPL.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuPL
            // 
            PRI_oMnuPL.Name = "PRI_oMnuPL";
            PRI_oMnuPL.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuPL.Text = "P&&L";
            PRI_oMnuPL.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuSepAlert
            // 
            PRI_oMnuSepAlert.Name = "PRI_oMnuSepAlert";
            PRI_oMnuSepAlert.Size = new System.Drawing.Size(188, 6);
            // 
            // PRI_oMnuAll
            // 
            PRI_oMnuAll.Name = "PRI_oMnuAll";
            PRI_oMnuAll.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuAll.Text = "All";
            PRI_oMnuAll.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // PRI_oMnuNone
            // 
            PRI_oMnuNone.Name = "PRI_oMnuNone";
            PRI_oMnuNone.Size = new System.Drawing.Size(191, 22);
            PRI_oMnuNone.Text = "None";
            PRI_oMnuNone.Click += new System.EventHandler(this.MnuAlertByClick);
            // 
            // FCMDash
            // 
            this.ClientSize = new System.Drawing.Size(1067, 730);
            this.Controls.Add(PRI_oPnlGrid);
            this.Controls.Add(PRI_oPnlControls);
            this.Controls.Add(PRI_oSprCF);
            this.Controls.Add(PRI_oPnlCFGrid);
            this.Controls.Add(PRI_oPnlCF);
            this.Controls.Add(PRI_oSprFCM);
            this.Controls.Add(PRI_oPnlFCMGrid);
            this.Controls.Add(PRI_oPnlFCM);
            this.Header = true;
            this.Name = "FCMDash";
            this.Text = "FCM Dashboard";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(PRI_oPnlFCM, 0);
            this.Controls.SetChildIndex(PRI_oPnlFCMGrid, 0);
            this.Controls.SetChildIndex(PRI_oSprFCM, 0);
            this.Controls.SetChildIndex(PRI_oPnlCF, 0);
            this.Controls.SetChildIndex(PRI_oPnlCFGrid, 0);
            this.Controls.SetChildIndex(PRI_oSprCF, 0);
            this.Controls.SetChildIndex(PRI_oPnlControls, 0);
            this.Controls.SetChildIndex(PRI_oPnlGrid, 0);
            PRI_oPnlTop.ResumeLayout(false);
            PRI_oPnlToolbar.ResumeLayout(false);
            PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oGrid)).EndInit();
            PRI_oPnlGrid.ResumeLayout(false);
            PRI_oPnlControls.ResumeLayout(false);
            PRI_oPnlControls.PerformLayout();
            PRI_oPnlFCM.ResumeLayout(false);
            PRI_oPnlCF.ResumeLayout(false);
            PRI_oMnuFCM.ResumeLayout(false);
            PRI_oMnuCF.ResumeLayout(false);
            PRI_oMnuIB.ResumeLayout(false);
            PRI_oMnuAlertSettings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
