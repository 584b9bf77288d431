using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.prideren.omne.ose;

namespace com.welteno.gallero {
   #region Body
   public partial class TradeCopier : SavableForm, RqCb, IUpdateSettings, INotification, ISavable {
      #region Code
      private void InitializeComponent() {
         components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradeCopier));
         this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
         this.PRI_oPnlMarketAfter = new System.Windows.Forms.Panel();
         this.PRI_oRdImm = new System.Windows.Forms.RadioButton();
         this.PRI_oRdNever = new System.Windows.Forms.RadioButton();
         this.PRI_oRdAfter = new System.Windows.Forms.RadioButton();
         this.PRI_oLblSecs = new System.Windows.Forms.Label();
         this.PRI_oNmMarketAfter = new Numeric();
         this.PRI_oDuMarketAfter = new Domain();
         this.PRI_oNmQtyMul = new Numeric();
         this.PRI_oCbQtyRound = new ComboBoxEx();
         this.PRI_oCbAccount = new ComboBoxEx();
         this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
         this.PRI_oMnuAddCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuAddCopyTo = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuEnDisAcc = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuSep32 = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuEnAll = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuDisAll = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuSep33 = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuDelete = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuTimeBar = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oPnlBottom = new com.welteno.gallero.PanelWithBorder();
         this.PRI_oBnDisableAll = new CustomButton();
         this.PRI_oPnlFlow = new System.Windows.Forms.FlowLayoutPanel();
         this.PRI_oLblDelete = new System.Windows.Forms.LinkLabel();
         this.PRI_oLblEnDisAcc = new System.Windows.Forms.LinkLabel();
         this.PRI_oLblEnableAcc = new System.Windows.Forms.LinkLabel();
         this.PRI_oLblDisableAcc = new System.Windows.Forms.LinkLabel();
         this.PRI_oBnAddCopyTo = new CustomButton();
         this.PRI_oBnAddCopyFrom = new CustomButton();
         this.PRI_oBnDisAll = new CustomButton();
         this.PRI_oPnlDisclaimer = new com.welteno.gallero.PanelWithBorder();
         this.PRI_oChkDoNotShow = new System.Windows.Forms.CheckBox();
         this.PRI_oBnAccept = new System.Windows.Forms.Button();
         this.PRI_oLblDisclaimer = new System.Windows.Forms.Label();
         this.PRI_oPnlTop.SuspendLayout();
         this.PRI_oPnlToolbar.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
         this.PRI_oPnlGrid.SuspendLayout();
         this.PRI_oPnlMarketAfter.SuspendLayout();
         this.PRI_oMnuGrid.SuspendLayout();
         this.PRI_oPnlBottom.SuspendLayout();
         this.PRI_oPnlFlow.SuspendLayout();
         this.PRI_oPnlDisclaimer.SuspendLayout();
         this.SuspendLayout();
         // 
         // PRI_oTbSettings
         // 
         this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
         this.PRI_oTbSettings.Size = new System.Drawing.Size(340, 42);
         // 
         // PRI_oImTbButtons
         // 
         this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
         this.PRI_oImTbButtons.Images.SetKeyName(0, "");
         this.PRI_oImTbButtons.Images.SetKeyName(1, "");
         this.PRI_oImTbButtons.Images.SetKeyName(2, "");
         // 
         // PRI_oPnlTop
         // 
         this.PRI_oPnlTop.Size = new System.Drawing.Size(835, 40);
         // 
         // PRI_oPnlToolbar
         // 
         this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
         this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
         this.PRI_oPnlToolbar.Size = new System.Drawing.Size(503, 40);
         // 
         // PRI_oPnlHeader
         // 
         this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
         // 
         // PRI_oSbMain
         // 
         this.PRI_oSbMain.Location = new System.Drawing.Point(0, 547);
         this.PRI_oSbMain.Size = new System.Drawing.Size(835, 22);
         // 
         // PRI_oSbpText
         // 
         this.PRI_oSbpText.Width = 601;
         // 
         // PRI_oLblPBO
         // 
         this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 459);
         // 
         // PRI_oLblTPBR
         // 
         this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 458);
         // 
         // PRI_oLblSearchClose
         // 
         this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
         // 
         // PRI_oPnlGrid
         // 
         this.PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlMarketAfter);
         this.PRI_oPnlGrid.Controls.Add(this.PRI_oDuMarketAfter);
         this.PRI_oPnlGrid.Controls.Add(this.PRI_oNmQtyMul);
         this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbQtyRound);
         this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbAccount);
         this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 63);
         this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
         this.PRI_oPnlGrid.Size = new System.Drawing.Size(835, 434);
         this.PRI_oPnlGrid.TabIndex = 0;
         // 
         // PRI_oPnlMarketAfter
         // 
         this.PRI_oPnlMarketAfter.BackColor = System.Drawing.Color.Silver;
         this.PRI_oPnlMarketAfter.BackgroundImage = global::gallero.Properties.Resources.Header_Tiled2;
         this.PRI_oPnlMarketAfter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.PRI_oPnlMarketAfter.Controls.Add(this.PRI_oRdImm);
         this.PRI_oPnlMarketAfter.Controls.Add(this.PRI_oRdNever);
         this.PRI_oPnlMarketAfter.Controls.Add(this.PRI_oRdAfter);
         this.PRI_oPnlMarketAfter.Controls.Add(this.PRI_oLblSecs);
         this.PRI_oPnlMarketAfter.Controls.Add(this.PRI_oNmMarketAfter);
         this.PRI_oPnlMarketAfter.Location = new System.Drawing.Point(456, 190);
         this.PRI_oPnlMarketAfter.Name = "PRI_oPnlMarketAfter";
         this.PRI_oPnlMarketAfter.Size = new System.Drawing.Size(180, 100);
         this.PRI_oPnlMarketAfter.TabIndex = 90;
         this.PRI_oPnlMarketAfter.Visible = false;
         // 
         // PRI_oRdImm
         // 
         this.PRI_oRdImm.AutoSize = true;
         this.PRI_oRdImm.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oRdImm.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oRdImm.ForeColor = System.Drawing.Color.LightSkyBlue;
         this.PRI_oRdImm.Location = new System.Drawing.Point(13, 37);
         this.PRI_oRdImm.Name = "PRI_oRdImm";
         this.PRI_oRdImm.Size = new System.Drawing.Size(91, 20);
         this.PRI_oRdImm.TabIndex = 93;
         this.PRI_oRdImm.TabStop = true;
         this.PRI_oRdImm.Text = IMMEDIATELY;
         this.PRI_oRdImm.UseVisualStyleBackColor = false;
         // 
         // PRI_oRdNever
         // 
         this.PRI_oRdNever.AutoSize = true;
         this.PRI_oRdNever.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oRdNever.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oRdNever.ForeColor = System.Drawing.Color.LightSkyBlue;
         this.PRI_oRdNever.Location = new System.Drawing.Point(13, 11);
         this.PRI_oRdNever.Name = "PRI_oRdNever";
         this.PRI_oRdNever.Size = new System.Drawing.Size(58, 20);
         this.PRI_oRdNever.TabIndex = 92;
         this.PRI_oRdNever.TabStop = true;
         this.PRI_oRdNever.Text = NEVER;
         this.PRI_oRdNever.UseVisualStyleBackColor = false;
         // 
         // PRI_oRdAfter
         // 
         this.PRI_oRdAfter.AutoSize = true;
         this.PRI_oRdAfter.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oRdAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oRdAfter.ForeColor = System.Drawing.Color.LightSkyBlue;
         this.PRI_oRdAfter.Location = new System.Drawing.Point(13, 66);
         this.PRI_oRdAfter.Name = "PRI_oRdAfter";
         this.PRI_oRdAfter.Size = new System.Drawing.Size(54, 20);
         this.PRI_oRdAfter.TabIndex = 91;
         this.PRI_oRdAfter.TabStop = true;
         this.PRI_oRdAfter.Text = "After";
         this.PRI_oRdAfter.UseVisualStyleBackColor = false;
         // 
         // PRI_oLblSecs
         // 
         this.PRI_oLblSecs.AutoSize = true;
         this.PRI_oLblSecs.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblSecs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oLblSecs.ForeColor = System.Drawing.Color.LightSkyBlue;
         this.PRI_oLblSecs.Location = new System.Drawing.Point(136, 69);
         this.PRI_oLblSecs.Name = "PRI_oLblSecs";
         this.PRI_oLblSecs.Size = new System.Drawing.Size(32, 16);
         this.PRI_oLblSecs.TabIndex = 90;
         this.PRI_oLblSecs.Text = "secs";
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
         this.PRI_oNmMarketAfter.Location = new System.Drawing.Point(69, 66);
         this.PRI_oNmMarketAfter.Name = "PRI_oNmMarketAfter";
         this.PRI_oNmMarketAfter.ReadOnly = false;
         this.PRI_oNmMarketAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.PRI_oNmMarketAfter.SelectAllOnEnter = false;
         this.PRI_oNmMarketAfter.Size = new System.Drawing.Size(59, 20);
         this.PRI_oNmMarketAfter.TabIndex = 88;
         this.PRI_oNmMarketAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         this.PRI_oNmMarketAfter.Visible = false;
         // 
         // PRI_oDuMarketAfter
         // 
         this.PRI_oDuMarketAfter.BackColor = System.Drawing.SystemColors.Control;
         this.PRI_oDuMarketAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
         this.PRI_oDuMarketAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.PRI_oDuMarketAfter.Location = new System.Drawing.Point(425, 128);
         this.PRI_oDuMarketAfter.Name = "PRI_oDuMarketAfter";
         this.PRI_oDuMarketAfter.ReadOnly = false;
         this.PRI_oDuMarketAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.PRI_oDuMarketAfter.ShowUpDown = true;
         this.PRI_oDuMarketAfter.Size = new System.Drawing.Size(101, 24);
         this.PRI_oDuMarketAfter.TabIndex = 89;
         this.PRI_oDuMarketAfter.Visible = false;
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
         this.PRI_oNmQtyMul.Location = new System.Drawing.Point(317, 234);
         this.PRI_oNmQtyMul.Name = "PRI_oNmQtyMul";
         this.PRI_oNmQtyMul.ReadOnly = false;
         this.PRI_oNmQtyMul.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.PRI_oNmQtyMul.SelectAllOnEnter = false;
         this.PRI_oNmQtyMul.Size = new System.Drawing.Size(120, 20);
         this.PRI_oNmQtyMul.TabIndex = 86;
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
         this.PRI_oCbQtyRound.Location = new System.Drawing.Point(172, 234);
         this.PRI_oCbQtyRound.MaxDropDownItems = 16;
         this.PRI_oCbQtyRound.Name = "PRI_oCbQtyRound";
         this.PRI_oCbQtyRound.Size = new System.Drawing.Size(121, 24);
         this.PRI_oCbQtyRound.TabIndex = 87;
         this.PRI_oCbQtyRound.TabStop = false;
         this.PRI_oCbQtyRound.Tag2 = null;
         this.PRI_oCbQtyRound.Visible = false;
         // 
         // PRI_oCbAccount
         // 
         this.PRI_oCbAccount.AutoDropDown = true;
         this.PRI_oCbAccount.BackColor = System.Drawing.SystemColors.Window;
         this.PRI_oCbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.PRI_oCbAccount.ForeColor = System.Drawing.SystemColors.ControlText;
         this.PRI_oCbAccount.IsNullable = false;
         this.PRI_oCbAccount.Location = new System.Drawing.Point(88, 138);
         this.PRI_oCbAccount.MaxDropDownItems = 16;
         this.PRI_oCbAccount.Name = "PRI_oCbAccount";
         this.PRI_oCbAccount.Size = new System.Drawing.Size(208, 24);
         this.PRI_oCbAccount.TabIndex = 0;
         this.PRI_oCbAccount.Tag2 = null;
         this.PRI_oCbAccount.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
         this.PRI_oCbAccount.DropDownClosed += new System.EventHandler(this.CbDropDownClosed);
         // 
         // PRI_oMnuGrid
         // 
         this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuAddCopyFrom,
            this.PRI_oMnuAddCopyTo,
            this.toolStripMenuItem1,
            this.PRI_oMnuEnDisAcc,
            this.PRI_oMnuSep32,
            this.PRI_oMnuEnAll,
            this.PRI_oMnuDisAll,
            this.PRI_oMnuSep33,
            this.PRI_oMnuDelete,
            this.PRI_oMnuSep21,
            this.PRI_oMnuPositions,
            this.PRI_oMnuAO,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep22,
            this.PRI_oMnuOB,
            this.PRI_oMnuTimeBar});
         this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
         this.PRI_oMnuGrid.Size = new System.Drawing.Size(192, 276);
         this.PRI_oMnuGrid.Opening += new System.ComponentModel.CancelEventHandler(this.MnuGdOpening);
         // 
         // PRI_oMnuAddCopyFrom
         // 
         this.PRI_oMnuAddCopyFrom.Name = "PRI_oMnuAddCopyFrom";
         this.PRI_oMnuAddCopyFrom.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuAddCopyFrom.Text = "Add Copy From";
         this.PRI_oMnuAddCopyFrom.Visible = false;
         this.PRI_oMnuAddCopyFrom.Click += new System.EventHandler(this.MnuCopyFromClick);
         // 
         // PRI_oMnuAddCopyTo
         // 
         this.PRI_oMnuAddCopyTo.Name = "PRI_oMnuAddCopyTo";
         this.PRI_oMnuAddCopyTo.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuAddCopyTo.Text = "Add Copy To";
         this.PRI_oMnuAddCopyTo.Click += new System.EventHandler(this.MnuCopyToClick);
         // 
         // toolStripMenuItem1
         // 
         this.toolStripMenuItem1.Name = "toolStripMenuItem1";
         this.toolStripMenuItem1.Size = new System.Drawing.Size(188, 6);
         // 
         // PRI_oMnuEnDisAcc
         // 
         this.PRI_oMnuEnDisAcc.Name = "PRI_oMnuEnDisAcc";
         this.PRI_oMnuEnDisAcc.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuEnDisAcc.Text = "Enable";
         this.PRI_oMnuEnDisAcc.Click += new System.EventHandler(this.MnuEnDisAccClick);
         // 
         // PRI_oMnuSep32
         // 
         this.PRI_oMnuSep32.Name = "PRI_oMnuSep32";
         this.PRI_oMnuSep32.Size = new System.Drawing.Size(188, 6);
         // 
         // PRI_oMnuEnAll
         // 
         this.PRI_oMnuEnAll.Name = "PRI_oMnuEnAll";
         this.PRI_oMnuEnAll.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuEnAll.Text = "Enable All";
         this.PRI_oMnuEnAll.Click += new System.EventHandler(this.MnuEnAllClick);
         // 
         // PRI_oMnuDisAll
         // 
         this.PRI_oMnuDisAll.Name = "PRI_oMnuDisAll";
         this.PRI_oMnuDisAll.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuDisAll.Text = "Disable All";
         this.PRI_oMnuDisAll.Click += new System.EventHandler(this.MnuDisAllClick);
         // 
         // PRI_oMnuSep33
         // 
         this.PRI_oMnuSep33.Name = "PRI_oMnuSep33";
         this.PRI_oMnuSep33.Size = new System.Drawing.Size(188, 6);
         // 
         // PRI_oMnuDelete
         // 
         this.PRI_oMnuDelete.BackColor = System.Drawing.Color.Moccasin;
         this.PRI_oMnuDelete.Name = "PRI_oMnuDelete";
         this.PRI_oMnuDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
         this.PRI_oMnuDelete.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuDelete.Text = "Remove";
         this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
         // 
         // PRI_oMnuSep21
         // 
         this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
         this.PRI_oMnuSep21.Size = new System.Drawing.Size(188, 6);
         // 
         // PRI_oMnuPositions
         // 
         this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
         this.PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
         this.PRI_oMnuPositions.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuPositions.Text = "View Positions";
         this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuViewPosClick);
         // 
         // PRI_oMnuAO
         // 
         this.PRI_oMnuAO.Name = "PRI_oMnuAO";
         this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
         this.PRI_oMnuAO.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuAO.Text = "Recent Orders";
         this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuRecentOrdersClick);
         // 
         // PRI_oMnuIBDash
         // 
         this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
         this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
         this.PRI_oMnuIBDash.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuIBDash.Text = "IB Dashboard";
         this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
         // 
         // PRI_oMnuSep22
         // 
         this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
         this.PRI_oMnuSep22.Size = new System.Drawing.Size(188, 6);
         // 
         // PRI_oMnuOB
         // 
         this.PRI_oMnuOB.Name = "PRI_oMnuOB";
         this.PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
         this.PRI_oMnuOB.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuOB.Text = "Order Book";
         this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuShowOBClick);
         // 
         // PRI_oMnuTimeBar
         // 
         this.PRI_oMnuTimeBar.Name = "PRI_oMnuTimeBar";
         this.PRI_oMnuTimeBar.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
         this.PRI_oMnuTimeBar.Size = new System.Drawing.Size(191, 22);
         this.PRI_oMnuTimeBar.Text = "Chart";
         this.PRI_oMnuTimeBar.Click += new System.EventHandler(this.MnuTimeChartClick);
         // 
         // PRI_oPnlBottom
         // 
         this.PRI_oPnlBottom.Angle = 90;
         this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage")));
         this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.PRI_oPnlBottom.BellShape = false;
         this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
         this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnDisableAll);
         this.PRI_oPnlBottom.Controls.Add(this.PRI_oPnlFlow);
         this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnAddCopyTo);
         this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnAddCopyFrom);
         this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.PRI_oPnlBottom.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.PRI_oPnlBottom.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(14)))), ((int)(((byte)(14)))));
         this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 490);
         this.PRI_oPnlBottom.ManualRepaint = false;
         this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
         this.PRI_oPnlBottom.Size = new System.Drawing.Size(835, 57);
         this.PRI_oPnlBottom.TabIndex = 1;
         // 
         // PRI_oBnDisableAll
         // 
         this.PRI_oBnDisableAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.PRI_oBnDisableAll.BackColor = System.Drawing.Color.Red;
         this.PRI_oBnDisableAll.CornerRadius = 100;
         this.PRI_oBnDisableAll.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oBnDisableAll.ForeColor = System.Drawing.Color.White;
         this.PRI_oBnDisableAll.Location = new System.Drawing.Point(364, 11);
         this.PRI_oBnDisableAll.Name = "PRI_oBnDisableAll";
         this.PRI_oBnDisableAll.Operation = null;
         this.PRI_oBnDisableAll.RoundCorners = Corners.All;
         this.PRI_oBnDisableAll.Size = new System.Drawing.Size(146, 36);
         this.PRI_oBnDisableAll.TabIndex = 2;
         this.PRI_oBnDisableAll.Text = "&Disable All";
         this.PRI_oBnDisableAll.Click += new System.EventHandler(this.BnStopClick);
         // 
         // PRI_oPnlFlow
         // 
         this.PRI_oPnlFlow.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oPnlFlow.Controls.Add(this.PRI_oLblDelete);
         this.PRI_oPnlFlow.Controls.Add(this.PRI_oLblEnDisAcc);
         this.PRI_oPnlFlow.Controls.Add(this.PRI_oLblEnableAcc);
         this.PRI_oPnlFlow.Controls.Add(this.PRI_oLblDisableAcc);
         this.PRI_oPnlFlow.Location = new System.Drawing.Point(6, 2);
         this.PRI_oPnlFlow.Name = "PRI_oPnlFlow";
         this.PRI_oPnlFlow.Size = new System.Drawing.Size(204, 53);
         this.PRI_oPnlFlow.TabIndex = 6;
         this.PRI_oPnlFlow.WrapContents = false;
         // 
         // PRI_oLblDelete
         // 
         this.PRI_oLblDelete.AutoSize = true;
         this.PRI_oLblDelete.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDelete.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this.PRI_oLblDelete.LinkColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oLblDelete.Location = new System.Drawing.Point(3, 0);
         this.PRI_oLblDelete.Name = "PRI_oLblDelete";
         this.PRI_oLblDelete.Size = new System.Drawing.Size(46, 16);
         this.PRI_oLblDelete.TabIndex = 0;
         this.PRI_oLblDelete.TabStop = true;
         this.PRI_oLblDelete.Text = "Remove";
         this.PRI_oLblDelete.Visible = false;
         this.PRI_oLblDelete.Click += new System.EventHandler(this.LblRemoveClick);
         // 
         // PRI_oLblEnDisAcc
         // 
         this.PRI_oLblEnDisAcc.AutoSize = true;
         this.PRI_oLblEnDisAcc.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblEnDisAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this.PRI_oLblEnDisAcc.LinkColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oLblEnDisAcc.Location = new System.Drawing.Point(55, 0);
         this.PRI_oLblEnDisAcc.Name = "PRI_oLblEnDisAcc";
         this.PRI_oLblEnDisAcc.Size = new System.Drawing.Size(40, 16);
         this.PRI_oLblEnDisAcc.TabIndex = 1;
         this.PRI_oLblEnDisAcc.TabStop = true;
         this.PRI_oLblEnDisAcc.Text = "Enable";
         this.PRI_oLblEnDisAcc.Visible = false;
         this.PRI_oLblEnDisAcc.Click += new System.EventHandler(this.LblEnDisAccClick);
         // 
         // PRI_oLblEnableAcc
         // 
         this.PRI_oLblEnableAcc.AutoSize = true;
         this.PRI_oLblEnableAcc.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblEnableAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this.PRI_oLblEnableAcc.LinkColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oLblEnableAcc.Location = new System.Drawing.Point(101, 0);
         this.PRI_oLblEnableAcc.Name = "PRI_oLblEnableAcc";
         this.PRI_oLblEnableAcc.Size = new System.Drawing.Size(40, 16);
         this.PRI_oLblEnableAcc.TabIndex = 2;
         this.PRI_oLblEnableAcc.TabStop = true;
         this.PRI_oLblEnableAcc.Text = "Enable";
         this.PRI_oLblEnableAcc.Visible = false;
         this.PRI_oLblEnableAcc.Click += new System.EventHandler(this.LblEnableClick);
         // 
         // PRI_oLblDisableAcc
         // 
         this.PRI_oLblDisableAcc.AutoSize = true;
         this.PRI_oLblDisableAcc.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDisableAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
         this.PRI_oLblDisableAcc.LinkColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oLblDisableAcc.Location = new System.Drawing.Point(147, 0);
         this.PRI_oLblDisableAcc.Name = "PRI_oLblDisableAcc";
         this.PRI_oLblDisableAcc.Size = new System.Drawing.Size(43, 16);
         this.PRI_oLblDisableAcc.TabIndex = 3;
         this.PRI_oLblDisableAcc.TabStop = true;
         this.PRI_oLblDisableAcc.Text = "Disable";
         this.PRI_oLblDisableAcc.Visible = false;
         this.PRI_oLblDisableAcc.Click += new System.EventHandler(this.LblDisableClick);
         // 
         // PRI_oBnAddCopyTo
         // 
         this.PRI_oBnAddCopyTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.PRI_oBnAddCopyTo.BackColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oBnAddCopyTo.CornerRadius = 100;
         this.PRI_oBnAddCopyTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oBnAddCopyTo.ForeColor = System.Drawing.Color.White;
         this.PRI_oBnAddCopyTo.Location = new System.Drawing.Point(678, 11);
         this.PRI_oBnAddCopyTo.Name = "PRI_oBnAddCopyTo";
         this.PRI_oBnAddCopyTo.Operation = null;
         this.PRI_oBnAddCopyTo.RoundCorners = Corners.All;
         this.PRI_oBnAddCopyTo.Size = new System.Drawing.Size(146, 36);
         this.PRI_oBnAddCopyTo.TabIndex = 1;
         this.PRI_oBnAddCopyTo.Text = "Add Copy &To";
         this.PRI_oBnAddCopyTo.Click += new System.EventHandler(this.BnAddCopyToClick);
         // 
         // PRI_oBnAddCopyFrom
         // 
         this.PRI_oBnAddCopyFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.PRI_oBnAddCopyFrom.BackColor = System.Drawing.Color.HotPink;
         this.PRI_oBnAddCopyFrom.CornerRadius = 100;
         this.PRI_oBnAddCopyFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oBnAddCopyFrom.ForeColor = System.Drawing.Color.White;
         this.PRI_oBnAddCopyFrom.Location = new System.Drawing.Point(521, 11);
         this.PRI_oBnAddCopyFrom.Name = "PRI_oBnAddCopyFrom";
         this.PRI_oBnAddCopyFrom.Operation = null;
         this.PRI_oBnAddCopyFrom.RoundCorners = Corners.All;
         this.PRI_oBnAddCopyFrom.Size = new System.Drawing.Size(146, 36);
         this.PRI_oBnAddCopyFrom.TabIndex = 0;
         this.PRI_oBnAddCopyFrom.Text = "Add Copy &From";
         this.PRI_oBnAddCopyFrom.Click += new System.EventHandler(this.BnAddCopyFromClick);
         // 
         // PRI_oBnDisAll
         // 
         this.PRI_oBnDisAll.BackColor = System.Drawing.Color.Red;
         this.PRI_oBnDisAll.CornerRadius = 100;
         this.PRI_oBnDisAll.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oBnDisAll.ForeColor = System.Drawing.Color.White;
         this.PRI_oBnDisAll.Location = new System.Drawing.Point(110, 3);
         this.PRI_oBnDisAll.Name = "PRI_oBnDisAll";
         this.PRI_oBnDisAll.Operation = null;
         this.PRI_oBnDisAll.RoundCorners = Corners.All;
         this.PRI_oBnDisAll.Size = new System.Drawing.Size(76, 36);
         this.PRI_oBnDisAll.TabIndex = 7;
         this.PRI_oBnDisAll.Text = "Disable All";
         // 
         // PRI_oPnlDisclaimer
         // 
         this.PRI_oPnlDisclaimer.Anchor = System.Windows.Forms.AnchorStyles.None;
         this.PRI_oPnlDisclaimer.Angle = 90;
         this.PRI_oPnlDisclaimer.BackColor = System.Drawing.Color.Black;
         this.PRI_oPnlDisclaimer.BellShape = false;
         this.PRI_oPnlDisclaimer.BorderColor = System.Drawing.Color.DeepSkyBlue;
         this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oChkDoNotShow);
         this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oBnAccept);
         this.PRI_oPnlDisclaimer.Controls.Add(this.PRI_oLblDisclaimer);
         this.PRI_oPnlDisclaimer.GradientColor1 = System.Drawing.Color.Empty;
         this.PRI_oPnlDisclaimer.GradientColor2 = System.Drawing.Color.Empty;
         this.PRI_oPnlDisclaimer.Location = new System.Drawing.Point(200, 143);
         this.PRI_oPnlDisclaimer.ManualRepaint = false;
         this.PRI_oPnlDisclaimer.Name = "PRI_oPnlDisclaimer";
         this.PRI_oPnlDisclaimer.Size = new System.Drawing.Size(435, 239);
         this.PRI_oPnlDisclaimer.TabIndex = 131;
         this.PRI_oPnlDisclaimer.Visible = false;
         // 
         // PRI_oChkDoNotShow
         // 
         this.PRI_oChkDoNotShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.PRI_oChkDoNotShow.AutoSize = true;
         this.PRI_oChkDoNotShow.ForeColor = System.Drawing.Color.White;
         this.PRI_oChkDoNotShow.Location = new System.Drawing.Point(22, 214);
         this.PRI_oChkDoNotShow.Name = "PRI_oChkDoNotShow";
         this.PRI_oChkDoNotShow.Size = new System.Drawing.Size(219, 20);
         this.PRI_oChkDoNotShow.TabIndex = 124;
         this.PRI_oChkDoNotShow.Text = "Do not show this again for this session";
         this.PRI_oChkDoNotShow.UseVisualStyleBackColor = true;
         this.PRI_oChkDoNotShow.CheckedChanged += new System.EventHandler(this.ChkDoNotShowChanged);
         // 
         // PRI_oBnAccept
         // 
         this.PRI_oBnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.PRI_oBnAccept.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         this.PRI_oBnAccept.FlatAppearance.BorderSize = 0;
         this.PRI_oBnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.PRI_oBnAccept.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.PRI_oBnAccept.ForeColor = System.Drawing.Color.White;
         this.PRI_oBnAccept.Location = new System.Drawing.Point(140, 168);
         this.PRI_oBnAccept.Name = "PRI_oBnAccept";
         this.PRI_oBnAccept.Size = new System.Drawing.Size(155, 32);
         this.PRI_oBnAccept.TabIndex = 123;
         this.PRI_oBnAccept.Text = "O&K";
         this.PRI_oBnAccept.UseVisualStyleBackColor = false;
         this.PRI_oBnAccept.Click += new System.EventHandler(this.BnDisclaimerOkClick);
         // 
         // PRI_oLblDisclaimer
         // 
         this.PRI_oLblDisclaimer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.PRI_oLblDisclaimer.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDisclaimer.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.PRI_oLblDisclaimer.ForeColor = System.Drawing.Color.White;
         this.PRI_oLblDisclaimer.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblDisclaimer.Image")));
         this.PRI_oLblDisclaimer.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.PRI_oLblDisclaimer.Location = new System.Drawing.Point(0, 22);
         this.PRI_oLblDisclaimer.Name = "PRI_oLblDisclaimer";
         this.PRI_oLblDisclaimer.Padding = new System.Windows.Forms.Padding(22, 0, 22, 0);
         this.PRI_oLblDisclaimer.Size = new System.Drawing.Size(435, 129);
         this.PRI_oLblDisclaimer.TabIndex = 122;
         this.PRI_oLblDisclaimer.Text = "Copy Trading has not been enabled for your user id.\r\nIf you would like your order" +
    "s to be copied as you have configured, please contact your FCM/IB/Broker/Funding" +
    " Evaluator.";
         this.PRI_oLblDisclaimer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         // 
         // TradeCopier
         // 
         this.BackColor = System.Drawing.Color.Black;
         this.ClientSize = new System.Drawing.Size(835, 591);
         this.Controls.Add(this.PRI_oPnlDisclaimer);
         this.Controls.Add(this.PRI_oPnlBottom);
         this.Controls.Add(this.PRI_oPnlGrid);
         this.Header = true;
         this.Name = "TradeCopier";
         this.Text = "Symbol Dashboard";
         this.Load += new System.EventHandler(this.FrmLoad);
         this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
         this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
         this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
         this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
         this.Controls.SetChildIndex(this.PRI_oPnlGrid, 0);
         this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
         this.Controls.SetChildIndex(this.PRI_oPnlDisclaimer, 0);
         this.PRI_oPnlTop.ResumeLayout(false);
         this.PRI_oPnlToolbar.ResumeLayout(false);
         this.PRI_oPnlToolbar.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
         this.PRI_oPnlGrid.ResumeLayout(false);
         this.PRI_oPnlMarketAfter.ResumeLayout(false);
         this.PRI_oPnlMarketAfter.PerformLayout();
         this.PRI_oMnuGrid.ResumeLayout(false);
         this.PRI_oPnlBottom.ResumeLayout(false);
         this.PRI_oPnlFlow.ResumeLayout(false);
         this.PRI_oPnlFlow.PerformLayout();
         this.PRI_oPnlDisclaimer.ResumeLayout(false);
         this.PRI_oPnlDisclaimer.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }//InitializeComponent
      #endregion
   }//class
   #endregion
}
