/*
 * Creates and lays out the order history form's toolbar, docked panels, splitter, two order grids,
 * hidden tab and date-range panels, and context menu, and connects their events to handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.omne;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for AccOrdHistory.
    /// </summary>
    public partial class AOOH : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter

    {
        /// <summary>
        /// Layout is suspended on each container before any property is set and resumed only at the
        /// end, so docking and child order are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AOOH));
            this.PRI_oBnAccountFilter = new System.Windows.Forms.Button();
            this.PRI_oLblAccounts = new System.Windows.Forms.Label();
            this.PRI_oCbAccounts = new ComboBoxSearchable();
            this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oLblCOCount = new System.Windows.Forms.Label();
            this.PRI_oBnCOFilter = new System.Windows.Forms.Button();
            this.PRI_oLblCO = new System.Windows.Forms.Label();
            this.PRI_oGpWO = new GroupBoxEx();
            this.PRI_oLblWOCount = new System.Windows.Forms.Label();
            this.PRI_oBnWOFilter = new System.Windows.Forms.Button();
            this.PRI_oLblWO = new System.Windows.Forms.Label();
            this.PRI_oLblScrollMax1 = new System.Windows.Forms.Label();
            this.PRI_oSpr2 = new System.Windows.Forms.Splitter();
            this.PRI_oPnlWOC = new System.Windows.Forms.Panel();
            this.PRI_oPnlCOC = new System.Windows.Forms.Panel();
            this.PRI_oPnlDate = new System.Windows.Forms.Panel();
            this.PRI_oLblError = new System.Windows.Forms.Label();
            this.PRI_oChkClear = new System.Windows.Forms.CheckBox();
            this.PRI_oLblTo = new System.Windows.Forms.Label();
            this.PRI_oLblFrom = new System.Windows.Forms.Label();
            this.PRI_oGpDate = new PanelWithBorder();
            this.PRI_oRdFreeze = new System.Windows.Forms.RadioButton();
            this.PRI_oDtpTo = new TimeControlDate();
            this.PRI_oRdFreezeAt = new System.Windows.Forms.RadioButton();
            this.PRI_oDtpFrom = new TimeControlDate();
            this.PRI_oLblDownArrow = new LabelEx();
            this.PRI_oGpCO = new GroupBoxEx();
            this.PRI_oGdWO = new GridEx();
            this.PRI_oGdCO = new GridEx();
            this.PRI_oPnlCOControl = new PanelWithBorder();
            this.PRI_oBnSLeft = new System.Windows.Forms.Button();
            this.PRI_oLblDate = new System.Windows.Forms.Label();
            this.PRI_oCbDate = new ComboBoxEx();
            this.PRI_oTbSearch = new System.Windows.Forms.ToolBar();
            this.PRI_oTbnSearch = new System.Windows.Forms.ToolBarButton();
            this.PRI_oMnuSearch = new MenuItemEx();
            this.PRI_oPnlWOControl = new PanelWithBorder();
            this.PRI_oMnu = new ContextMenuStripEx(this.components);
            this.PRI_oMnuOH = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuTradeHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oTbOrders = new System.Windows.Forms.TabControl();
            this.PRI_oTbnWorking = new System.Windows.Forms.TabPage();
            this.PRI_oTbnCompleted = new System.Windows.Forms.TabPage();
            this.PRI_oTbnTab = new System.Windows.Forms.ToolBarButton();
            this.PRI_oBnFilter = new System.Windows.Forms.Button();
            this.PRI_oLblSetDate = new LinkLabelEx();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlCOC.SuspendLayout();
            this.PRI_oPnlDate.SuspendLayout();
            this.PRI_oGpDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdWO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdCO)).BeginInit();
            this.PRI_oPnlCOControl.SuspendLayout();
            this.PRI_oPnlWOControl.SuspendLayout();
            this.PRI_oMnu.SuspendLayout();
            this.PRI_oTbOrders.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnTab});
            this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSettings.Location = new System.Drawing.Point(392, 2);
            this.PRI_oTbSettings.Size = new System.Drawing.Size(340, 42);
            this.PRI_oTbSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbTMButtonClick);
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
            this.PRI_oPnlTop.Size = new System.Drawing.Size(979, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblSetDate);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbDate);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oTbSearch);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oBnFilter);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblDate);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oBnAccountFilter);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblAccounts);
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(200, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(779, 40);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblAccounts, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbAccounts, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oBnAccountFilter, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSettings, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblDate, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oBnFilter, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSearch, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbDate, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblSetDate, 0);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(200, 40);
            // 
            // PRI_oMnuTool
            // 
            this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSearch});
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 538);
            this.PRI_oSbMain.Size = new System.Drawing.Size(979, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpText.Width = 10;
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-72, 10);
            // 
            // PRI_oBnAccountFilter
            // 
            this.PRI_oBnAccountFilter.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnAccountFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnAccountFilter.Location = new System.Drawing.Point(515, 10);
            this.PRI_oBnAccountFilter.Name = "PRI_oBnAccountFilter";
            this.PRI_oBnAccountFilter.Size = new System.Drawing.Size(117, 20);
            this.PRI_oBnAccountFilter.TabIndex = 62;
            this.PRI_oBnAccountFilter.UseVisualStyleBackColor = false;
            this.PRI_oBnAccountFilter.Visible = false;
            this.PRI_oBnAccountFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
            // 
            // PRI_oLblAccounts
            // 
            this.PRI_oLblAccounts.AutoSize = true;
            this.PRI_oLblAccounts.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblAccounts.Location = new System.Drawing.Point(4, 12);
            this.PRI_oLblAccounts.Name = "PRI_oLblAccounts";
            this.PRI_oLblAccounts.Size = new System.Drawing.Size(49, 16);
            this.PRI_oLblAccounts.TabIndex = 60;
            this.PRI_oLblAccounts.Text = "Account";
            this.PRI_oLblAccounts.Visible = false;
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbAccounts.IsNullable = false;
            this.PRI_oCbAccounts.ItemHeight = 16;
            this.PRI_oCbAccounts.Items.AddRange(new object[] {
            " ALL"});
            this.PRI_oCbAccounts.Location = new System.Drawing.Point(52, 8);
            this.PRI_oCbAccounts.MaxDropDownItems = 16;
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(138, 24);
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.TabIndex = 59;
            this.PRI_oCbAccounts.Tag2 = null;
            this.PRI_oCbAccounts.Visible = false;
            this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccCommitted);
            // 
            // PRI_oIm
            // 
            this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
            this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblCOCount
            // 
            this.PRI_oLblCOCount.AutoSize = true;
            this.PRI_oLblCOCount.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCOCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCOCount.Location = new System.Drawing.Point(126, -3);
            this.PRI_oLblCOCount.Name = "PRI_oLblCOCount";
            this.PRI_oLblCOCount.Size = new System.Drawing.Size(34, 16);
            this.PRI_oLblCOCount.TabIndex = 17;
            this.PRI_oLblCOCount.Text = "(0/0)";
            this.PRI_oLblCOCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oBnCOFilter
            // 
            this.PRI_oBnCOFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnCOFilter.ImageList = this.PRI_oIm;
            this.PRI_oBnCOFilter.Location = new System.Drawing.Point(4, 0);
            this.PRI_oBnCOFilter.Name = "PRI_oBnCOFilter";
            this.PRI_oBnCOFilter.Size = new System.Drawing.Size(16, 16);
            this.PRI_oBnCOFilter.TabIndex = 16;
            this.PRI_oBnCOFilter.Click += new System.EventHandler(this.BnCompletedOFilterClick);
            // 
            // PRI_oLblCO
            // 
            this.PRI_oLblCO.AutoSize = true;
            this.PRI_oLblCO.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCO.Location = new System.Drawing.Point(22, -3);
            this.PRI_oLblCO.Name = "PRI_oLblCO";
            this.PRI_oLblCO.Size = new System.Drawing.Size(98, 16);
            this.PRI_oLblCO.TabIndex = 15;
            this.PRI_oLblCO.Text = "Completed Orders";
            this.PRI_oLblCO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oGpWO
            // 
            this.PRI_oGpWO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.PRI_oGpWO.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oGpWO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpWO.Location = new System.Drawing.Point(28, 285);
            this.PRI_oGpWO.Name = "PRI_oGpWO";
            this.PRI_oGpWO.Size = new System.Drawing.Size(977, 30);
            this.PRI_oGpWO.TabIndex = 2;
            this.PRI_oGpWO.TabStop = false;
            this.PRI_oGpWO.Visible = false;
            // 
            // PRI_oLblWOCount
            // 
            this.PRI_oLblWOCount.AutoSize = true;
            this.PRI_oLblWOCount.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblWOCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblWOCount.Location = new System.Drawing.Point(126, -1);
            this.PRI_oLblWOCount.Name = "PRI_oLblWOCount";
            this.PRI_oLblWOCount.Size = new System.Drawing.Size(34, 16);
            this.PRI_oLblWOCount.TabIndex = 18;
            this.PRI_oLblWOCount.Text = "(0/0)";
            this.PRI_oLblWOCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oBnWOFilter
            // 
            this.PRI_oBnWOFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnWOFilter.ImageList = this.PRI_oIm;
            this.PRI_oBnWOFilter.Location = new System.Drawing.Point(4, 1);
            this.PRI_oBnWOFilter.Name = "PRI_oBnWOFilter";
            this.PRI_oBnWOFilter.Size = new System.Drawing.Size(16, 16);
            this.PRI_oBnWOFilter.TabIndex = 1;
            this.PRI_oBnWOFilter.Click += new System.EventHandler(this.BnWOFilterClick);
            // 
            // PRI_oLblWO
            // 
            this.PRI_oLblWO.AutoSize = true;
            this.PRI_oLblWO.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblWO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblWO.Location = new System.Drawing.Point(22, -1);
            this.PRI_oLblWO.Name = "PRI_oLblWO";
            this.PRI_oLblWO.Size = new System.Drawing.Size(87, 16);
            this.PRI_oLblWO.TabIndex = 0;
            this.PRI_oLblWO.Text = "Working Orders";
            this.PRI_oLblWO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oLblScrollMax1
            // 
            this.PRI_oLblScrollMax1.Location = new System.Drawing.Point(868, 354);
            this.PRI_oLblScrollMax1.Name = "PRI_oLblScrollMax1";
            this.PRI_oLblScrollMax1.Size = new System.Drawing.Size(1, 1);
            this.PRI_oLblScrollMax1.TabIndex = 62;
            // 
            // PRI_oSpr2
            // 
            this.PRI_oSpr2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oSpr2.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oSpr2.Location = new System.Drawing.Point(0, 178);
            this.PRI_oSpr2.Name = "PRI_oSpr2";
            this.PRI_oSpr2.Size = new System.Drawing.Size(979, 3);
            this.PRI_oSpr2.TabIndex = 72;
            this.PRI_oSpr2.TabStop = false;
            this.PRI_oSpr2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SprMoved);
            // 
            // PRI_oPnlWOC
            // 
            this.PRI_oPnlWOC.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlWOC.Location = new System.Drawing.Point(0, 58);
            this.PRI_oPnlWOC.Name = "PRI_oPnlWOC";
            this.PRI_oPnlWOC.Size = new System.Drawing.Size(979, 120);
            this.PRI_oPnlWOC.TabIndex = 73;
            // 
            // PRI_oPnlCOC
            // 
            this.PRI_oPnlCOC.Controls.Add(this.PRI_oPnlDate);
            this.PRI_oPnlCOC.Controls.Add(this.PRI_oLblDownArrow);
            this.PRI_oPnlCOC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlCOC.Location = new System.Drawing.Point(0, 197);
            this.PRI_oPnlCOC.Name = "PRI_oPnlCOC";
            this.PRI_oPnlCOC.Size = new System.Drawing.Size(979, 341);
            this.PRI_oPnlCOC.TabIndex = 74;
            // 
            // PRI_oPnlDate
            // 
            this.PRI_oPnlDate.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlDate.BackgroundImage")));
            this.PRI_oPnlDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlDate.Controls.Add(this.PRI_oLblError);
            this.PRI_oPnlDate.Controls.Add(this.PRI_oChkClear);
            this.PRI_oPnlDate.Controls.Add(this.PRI_oLblTo);
            this.PRI_oPnlDate.Controls.Add(this.PRI_oLblFrom);
            this.PRI_oPnlDate.Controls.Add(this.PRI_oGpDate);
            this.PRI_oPnlDate.Location = new System.Drawing.Point(509, 201);
            this.PRI_oPnlDate.Name = "PRI_oPnlDate";
            this.PRI_oPnlDate.Size = new System.Drawing.Size(246, 87);
            this.PRI_oPnlDate.TabIndex = 170;
            this.PRI_oPnlDate.Text = "One Cancels All";
            this.PRI_oPnlDate.Visible = false;
            // 
            // PRI_oLblError
            // 
            this.PRI_oLblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblError.AutoSize = true;
            this.PRI_oLblError.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblError.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblError.ForeColor = System.Drawing.Color.Tomato;
            this.PRI_oLblError.Location = new System.Drawing.Point(90, 68);
            this.PRI_oLblError.Name = "PRI_oLblError";
            this.PRI_oLblError.Size = new System.Drawing.Size(146, 16);
            this.PRI_oLblError.TabIndex = 189;
            this.PRI_oLblError.Text = "To date less than From date";
            this.PRI_oLblError.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.PRI_oLblError.Visible = false;
            // 
            // PRI_oChkClear
            // 
            this.PRI_oChkClear.AutoSize = true;
            this.PRI_oChkClear.Checked = true;
            this.PRI_oChkClear.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oChkClear.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkClear.Location = new System.Drawing.Point(21, 68);
            this.PRI_oChkClear.Name = "PRI_oChkClear";
            this.PRI_oChkClear.Size = new System.Drawing.Size(65, 20);
            this.PRI_oChkClear.TabIndex = 188;
            this.PRI_oChkClear.Text = "Clear All";
            this.PRI_oChkClear.UseVisualStyleBackColor = true;
            this.PRI_oChkClear.Visible = false;
            // 
            // PRI_oLblTo
            // 
            this.PRI_oLblTo.AutoSize = true;
            this.PRI_oLblTo.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblTo.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblTo.Location = new System.Drawing.Point(123, 7);
            this.PRI_oLblTo.Name = "PRI_oLblTo";
            this.PRI_oLblTo.Size = new System.Drawing.Size(19, 16);
            this.PRI_oLblTo.TabIndex = 187;
            this.PRI_oLblTo.Text = "To";
            this.PRI_oLblTo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oLblFrom
            // 
            this.PRI_oLblFrom.AutoSize = true;
            this.PRI_oLblFrom.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblFrom.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblFrom.Location = new System.Drawing.Point(19, 6);
            this.PRI_oLblFrom.Name = "PRI_oLblFrom";
            this.PRI_oLblFrom.Size = new System.Drawing.Size(33, 16);
            this.PRI_oLblFrom.TabIndex = 186;
            this.PRI_oLblFrom.Text = "From";
            this.PRI_oLblFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PRI_oGpDate
            // 
            this.PRI_oGpDate.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.PRI_oGpDate.Angle = 90;
            this.PRI_oGpDate.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpDate.BellShape = false;
            this.PRI_oGpDate.BorderColor = System.Drawing.Color.Gray;
            this.PRI_oGpDate.Controls.Add(this.PRI_oRdFreeze);
            this.PRI_oGpDate.Controls.Add(this.PRI_oDtpTo);
            this.PRI_oGpDate.Controls.Add(this.PRI_oRdFreezeAt);
            this.PRI_oGpDate.Controls.Add(this.PRI_oDtpFrom);
            this.PRI_oGpDate.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpDate.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpDate.Location = new System.Drawing.Point(11, 15);
            this.PRI_oGpDate.ManualRepaint = false;
            this.PRI_oGpDate.Name = "PRI_oGpDate";
            this.PRI_oGpDate.Size = new System.Drawing.Size(225, 52);
            this.PRI_oGpDate.TabIndex = 185;
            // 
            // PRI_oRdFreeze
            // 
            this.PRI_oRdFreeze.AutoSize = true;
            this.PRI_oRdFreeze.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdFreeze.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdFreeze.Location = new System.Drawing.Point(203, 420);
            this.PRI_oRdFreeze.Name = "PRI_oRdFreeze";
            this.PRI_oRdFreeze.Size = new System.Drawing.Size(59, 20);
            this.PRI_oRdFreeze.TabIndex = 2;
            this.PRI_oRdFreeze.Text = "always";
            this.PRI_oRdFreeze.UseVisualStyleBackColor = false;
            // 
            // PRI_oDtpTo
            // 
            this.PRI_oDtpTo.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oDtpTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oDtpTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oDtpTo.Location = new System.Drawing.Point(115, 14);
            this.PRI_oDtpTo.Name = "PRI_oDtpTo";
            this.PRI_oDtpTo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oDtpTo.Size = new System.Drawing.Size(100, 26);
            this.PRI_oDtpTo.TabIndex = 78;
            // 
            // PRI_oRdFreezeAt
            // 
            this.PRI_oRdFreezeAt.AutoSize = true;
            this.PRI_oRdFreezeAt.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oRdFreezeAt.ForeColor = System.Drawing.Color.White;
            this.PRI_oRdFreezeAt.Location = new System.Drawing.Point(84, 422);
            this.PRI_oRdFreezeAt.Name = "PRI_oRdFreezeAt";
            this.PRI_oRdFreezeAt.Size = new System.Drawing.Size(88, 20);
            this.PRI_oRdFreezeAt.TabIndex = 3;
            this.PRI_oRdFreezeAt.Text = "beginning at";
            this.PRI_oRdFreezeAt.UseVisualStyleBackColor = false;
            // 
            // PRI_oDtpFrom
            // 
            this.PRI_oDtpFrom.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oDtpFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oDtpFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oDtpFrom.Location = new System.Drawing.Point(11, 14);
            this.PRI_oDtpFrom.Name = "PRI_oDtpFrom";
            this.PRI_oDtpFrom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oDtpFrom.Size = new System.Drawing.Size(100, 26);
            this.PRI_oDtpFrom.TabIndex = 77;
            // 
            // PRI_oLblDownArrow
            // 
            this.PRI_oLblDownArrow.Cursor = System.Windows.Forms.Cursors.PanNorth;
            this.PRI_oLblDownArrow.Font = new System.Drawing.Font("Trebuchet MS", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblDownArrow.Location = new System.Drawing.Point(43, 72);
            this.PRI_oLblDownArrow.Name = "PRI_oLblDownArrow";
            this.PRI_oLblDownArrow.Size = new System.Drawing.Size(158, 7);
            this.PRI_oLblDownArrow.TabIndex = 76;
            this.PRI_oLblDownArrow.Text = "^ ^ ^";
            this.PRI_oLblDownArrow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblDownArrow.Visible = false;
            this.PRI_oLblDownArrow.Click += new System.EventHandler(this.LblDownArrowClick);
            // 
            // PRI_oGpCO
            // 
            this.PRI_oGpCO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpCO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpCO.Location = new System.Drawing.Point(12, 249);
            this.PRI_oGpCO.Name = "PRI_oGpCO";
            this.PRI_oGpCO.Size = new System.Drawing.Size(977, 30);
            this.PRI_oGpCO.TabIndex = 75;
            this.PRI_oGpCO.TabStop = false;
            this.PRI_oGpCO.Visible = false;
            // 
            // PRI_oGdWO
            // 
            this.PRI_oGdWO.AllowDrop = true;
            this.PRI_oGdWO.AttachToData = true;
            this.PRI_oGdWO.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdWO.ColumnMax = 0;
            this.PRI_oGdWO.ColumnZero = 1;
            this.PRI_oGdWO.CustomRowThumb = false;
            this.PRI_oGdWO.DisableSortIndication = false;
            this.PRI_oGdWO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdWO.ForceSort = false;
            this.PRI_oGdWO.FriendlyName = "Working Orders";
            this.PRI_oGdWO.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGdWO.GridLineColor = System.Drawing.Color.Transparent;
            this.PRI_oGdWO.HideSelection = true;
            this.PRI_oGdWO.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdWO.HzFreq = 1;
            this.PRI_oGdWO.HzLine = false;
            this.PRI_oGdWO.HzLineOffset = 0;
            this.PRI_oGdWO.ImageColumn = false;
            this.PRI_oGdWO.InterceptArrow = false;
            this.PRI_oGdWO.IsColumnEditable = false;
            this.PRI_oGdWO.IsValueRow = false;
            this.PRI_oGdWO.Location = new System.Drawing.Point(659, 17);
            this.PRI_oGdWO.ManagerRowLocation = 0;
            this.PRI_oGdWO.MidColumn = -1;
            this.PRI_oGdWO.MidValue = -1;
            this.PRI_oGdWO.Name = "PRI_oGdWO";
            this.PRI_oGdWO.ReadOnly = true;
            this.PRI_oGdWO.RestrictColumns = false;
            this.PRI_oGdWO.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGdWO.ShowContextMenu = true;
            this.PRI_oGdWO.StreamFrequency = -1;
            this.PRI_oGdWO.StreamHeader = false;
            this.PRI_oGdWO.StreamingOn = false;
            this.PRI_oGdWO.TabIndex = 0;
            this.PRI_oGdWO.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdWO.VtFreq = 1;
            this.PRI_oGdWO.VtLine = false;
            this.PRI_oGdWO.VtLineOffset = 0;
            this.PRI_oGdWO.FirstVisibleRowChanged += new System.EventHandler(this.GdWOFirstVisibleRowChanged);
            // 
            // PRI_oGdCO
            // 
            this.PRI_oGdCO.AllowDrop = true;
            this.PRI_oGdCO.AttachToData = true;
            this.PRI_oGdCO.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdCO.ColumnMax = 0;
            this.PRI_oGdCO.ColumnZero = 0;
            this.PRI_oGdCO.CustomRowThumb = false;
            this.PRI_oGdCO.DisableSortIndication = false;
            this.PRI_oGdCO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdCO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGdCO.ForceSort = false;
            this.PRI_oGdCO.FriendlyName = "Completed Orders";
            this.PRI_oGdCO.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGdCO.GridLineColor = System.Drawing.Color.Transparent;
            this.PRI_oGdCO.HideSelection = true;
            this.PRI_oGdCO.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdCO.HzFreq = 1;
            this.PRI_oGdCO.HzLine = false;
            this.PRI_oGdCO.HzLineOffset = 0;
            this.PRI_oGdCO.ImageColumn = false;
            this.PRI_oGdCO.InterceptArrow = false;
            this.PRI_oGdCO.IsColumnEditable = false;
            this.PRI_oGdCO.IsValueRow = false;
            this.PRI_oGdCO.Location = new System.Drawing.Point(772, 17);
            this.PRI_oGdCO.ManagerRowLocation = 0;
            this.PRI_oGdCO.MidColumn = -1;
            this.PRI_oGdCO.MidValue = -1;
            this.PRI_oGdCO.Name = "PRI_oGdCO";
            this.PRI_oGdCO.ReadOnly = true;
            this.PRI_oGdCO.RestrictColumns = false;
            this.PRI_oGdCO.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGdCO.ShowContextMenu = true;
            this.PRI_oGdCO.StreamFrequency = -1;
            this.PRI_oGdCO.StreamHeader = false;
            this.PRI_oGdCO.StreamingOn = false;
            this.PRI_oGdCO.TabIndex = 0;
            this.PRI_oGdCO.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdCO.VtFreq = 1;
            this.PRI_oGdCO.VtLine = false;
            this.PRI_oGdCO.VtLineOffset = 0;
            this.PRI_oGdCO.FirstVisibleRowChanged += new System.EventHandler(this.GdCOFirstVisibleRowChanged);
            // 
            // PRI_oPnlCOControl
            // 
            this.PRI_oPnlCOControl.Angle = 90;
            this.PRI_oPnlCOControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlCOControl.BackgroundImage")));
            this.PRI_oPnlCOControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlCOControl.BellShape = false;
            this.PRI_oPnlCOControl.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlCOControl.Controls.Add(this.PRI_oBnSLeft);
            this.PRI_oPnlCOControl.Controls.Add(this.PRI_oBnCOFilter);
            this.PRI_oPnlCOControl.Controls.Add(this.PRI_oLblCOCount);
            this.PRI_oPnlCOControl.Controls.Add(this.PRI_oLblCO);
            this.PRI_oPnlCOControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlCOControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlCOControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.PRI_oPnlCOControl.Location = new System.Drawing.Point(0, 181);
            this.PRI_oPnlCOControl.ManualRepaint = false;
            this.PRI_oPnlCOControl.Name = "PRI_oPnlCOControl";
            this.PRI_oPnlCOControl.Size = new System.Drawing.Size(979, 16);
            this.PRI_oPnlCOControl.TabIndex = 77;
            // 
            // PRI_oBnSLeft
            // 
            this.PRI_oBnSLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSLeft.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnSLeft.Font = new System.Drawing.Font("Wingdings", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.PRI_oBnSLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oBnSLeft.Location = new System.Drawing.Point(959, 0);
            this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
            this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSLeft.TabIndex = 126;
            this.PRI_oBnSLeft.Text = "á";
            this.PRI_oBnSLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oBnSLeft.UseVisualStyleBackColor = true;
            this.PRI_oBnSLeft.Click += new System.EventHandler(this.LblDownArrowClick);
            // 
            // PRI_oLblDate
            // 
            this.PRI_oLblDate.AutoSize = true;
            this.PRI_oLblDate.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblDate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblDate.Location = new System.Drawing.Point(181, 12);
            this.PRI_oLblDate.Name = "PRI_oLblDate";
            this.PRI_oLblDate.Size = new System.Drawing.Size(32, 16);
            this.PRI_oLblDate.TabIndex = 81;
            this.PRI_oLblDate.Text = "Date";
            // 
            // PRI_oCbDate
            // 
            this.PRI_oCbDate.AutoDropDown = true;
            this.PRI_oCbDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbDate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbDate.IsNullable = false;
            this.PRI_oCbDate.ItemHeight = 16;
            this.PRI_oCbDate.Items.AddRange(new object[] {
            " ALL"});
            this.PRI_oCbDate.Location = new System.Drawing.Point(211, 9);
            this.PRI_oCbDate.MaxDropDownItems = 16;
            this.PRI_oCbDate.Name = "PRI_oCbDate";
            this.PRI_oCbDate.Size = new System.Drawing.Size(104, 24);
            this.PRI_oCbDate.TabIndex = 80;
            this.PRI_oCbDate.Tag2 = null;
            this.PRI_oCbDate.Visible = false;
            this.PRI_oCbDate.SelectionChangeCommitted += new System.EventHandler(this.CbCommitted);
            // 
            // PRI_oTbSearch
            // 
            this.PRI_oTbSearch.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.PRI_oTbSearch.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnSearch});
            this.PRI_oTbSearch.ButtonSize = new System.Drawing.Size(32, 10);
            this.PRI_oTbSearch.Divider = false;
            this.PRI_oTbSearch.Dock = System.Windows.Forms.DockStyle.None;
            this.PRI_oTbSearch.DropDownArrows = true;
            this.PRI_oTbSearch.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSearch.Location = new System.Drawing.Point(320, 2);
            this.PRI_oTbSearch.Name = "PRI_oTbSearch";
            this.PRI_oTbSearch.ShowToolTips = true;
            this.PRI_oTbSearch.Size = new System.Drawing.Size(41, 42);
            this.PRI_oTbSearch.TabIndex = 82;
            this.PRI_oTbSearch.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbTMButtonClick);
            // 
            // PRI_oTbnSearch
            // 
            this.PRI_oTbnSearch.ImageIndex = 8;
            this.PRI_oTbnSearch.Name = "PRI_oTbnSearch";
            this.PRI_oTbnSearch.ToolTipText = "Search";
            // 
            // PRI_oMnuSearch
            // 
            this.PRI_oMnuSearch.AccessibleDescription = null;
            this.PRI_oMnuSearch.Index = 11;
            this.PRI_oMnuSearch.Text = "&Search";
            this.PRI_oMnuSearch.Click += new System.EventHandler(this.MnuSearchClick);
            // 
            // PRI_oPnlWOControl
            // 
            this.PRI_oPnlWOControl.Angle = 90;
            this.PRI_oPnlWOControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlWOControl.BackgroundImage")));
            this.PRI_oPnlWOControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlWOControl.BellShape = false;
            this.PRI_oPnlWOControl.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlWOControl.Controls.Add(this.PRI_oLblWOCount);
            this.PRI_oPnlWOControl.Controls.Add(this.PRI_oBnWOFilter);
            this.PRI_oPnlWOControl.Controls.Add(this.PRI_oLblWO);
            this.PRI_oPnlWOControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlWOControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlWOControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.PRI_oPnlWOControl.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlWOControl.ManualRepaint = false;
            this.PRI_oPnlWOControl.Name = "PRI_oPnlWOControl";
            this.PRI_oPnlWOControl.Size = new System.Drawing.Size(979, 18);
            this.PRI_oPnlWOControl.TabIndex = 82;
            // 
            // PRI_oMnu
            // 
            this.PRI_oMnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuOH,
            this.PRI_oMnuSep6,
            this.PRI_oMnuTradeHistory});
            this.PRI_oMnu.Name = "PRI_oMnu";
            this.PRI_oMnu.Size = new System.Drawing.Size(253, 54);
            // 
            // PRI_oMnuOH
            // 
            this.PRI_oMnuOH.Name = "PRI_oMnuOH";
            this.PRI_oMnuOH.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.PRI_oMnuOH.Size = new System.Drawing.Size(252, 22);
            this.PRI_oMnuOH.Text = "Details";
            this.PRI_oMnuOH.Click += new System.EventHandler(this.MnuHistoryClick);
            // 
            // PRI_oMnuSep6
            // 
            this.PRI_oMnuSep6.Name = "PRI_oMnuSep6";
            this.PRI_oMnuSep6.Size = new System.Drawing.Size(249, 6);
            // 
            // PRI_oMnuTradeHistory
            // 
            this.PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
            this.PRI_oMnuTradeHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.PRI_oMnuTradeHistory.Size = new System.Drawing.Size(252, 22);
            this.PRI_oMnuTradeHistory.Text = "Market Data Trade History";
            this.PRI_oMnuTradeHistory.Click += new System.EventHandler(this.MnuMktHistoryClick);
            // 
            // PRI_oTbOrders
            // 
            this.PRI_oTbOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oTbOrders.Controls.Add(this.PRI_oTbnWorking);
            this.PRI_oTbOrders.Controls.Add(this.PRI_oTbnCompleted);
            this.PRI_oTbOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTbOrders.ItemSize = new System.Drawing.Size(190, 22);
            this.PRI_oTbOrders.Location = new System.Drawing.Point(269, 40);
            this.PRI_oTbOrders.Name = "PRI_oTbOrders";
            this.PRI_oTbOrders.SelectedIndex = 0;
            this.PRI_oTbOrders.Size = new System.Drawing.Size(441, 523);
            this.PRI_oTbOrders.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.PRI_oTbOrders.TabIndex = 83;
            this.PRI_oTbOrders.Visible = false;
            this.PRI_oTbOrders.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
            // 
            // PRI_oTbnWorking
            // 
            this.PRI_oTbnWorking.Location = new System.Drawing.Point(4, 26);
            this.PRI_oTbnWorking.Name = "PRI_oTbnWorking";
            this.PRI_oTbnWorking.Padding = new System.Windows.Forms.Padding(3);
            this.PRI_oTbnWorking.Size = new System.Drawing.Size(433, 493);
            this.PRI_oTbnWorking.TabIndex = 0;
            this.PRI_oTbnWorking.Text = "Working  ";
            this.PRI_oTbnWorking.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbnCompleted
            // 
            this.PRI_oTbnCompleted.Location = new System.Drawing.Point(4, 26);
            this.PRI_oTbnCompleted.Name = "PRI_oTbnCompleted";
            this.PRI_oTbnCompleted.Padding = new System.Windows.Forms.Padding(3);
            this.PRI_oTbnCompleted.Size = new System.Drawing.Size(433, 493);
            this.PRI_oTbnCompleted.TabIndex = 1;
            this.PRI_oTbnCompleted.Text = "Completed  ";
            this.PRI_oTbnCompleted.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbnTab
            // 
            this.PRI_oTbnTab.ImageIndex = 9;
            this.PRI_oTbnTab.Name = "PRI_oTbnTab";
            this.PRI_oTbnTab.ToolTipText = "Toggle tabbed mode";
            // 
            // PRI_oBnFilter
            // 
            this.PRI_oBnFilter.BackColor = System.Drawing.Color.Violet;
            this.PRI_oBnFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnFilter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnFilter.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnFilter.Location = new System.Drawing.Point(28, 7);
            this.PRI_oBnFilter.Name = "PRI_oBnFilter";
            this.PRI_oBnFilter.Size = new System.Drawing.Size(115, 26);
            this.PRI_oBnFilter.TabIndex = 84;
            this.PRI_oBnFilter.Text = "Select Accounts";
            this.PRI_oBnFilter.UseVisualStyleBackColor = false;
            this.PRI_oBnFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
            // 
            // PRI_oLblSetDate
            // 
            this.PRI_oLblSetDate.AutoSize = true;
            this.PRI_oLblSetDate.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSetDate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblSetDate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblSetDate.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblSetDate.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblSetDate.Location = new System.Drawing.Point(161, 13);
            this.PRI_oLblSetDate.Name = "PRI_oLblSetDate";
            this.PRI_oLblSetDate.ShowFocusRect = true;
            this.PRI_oLblSetDate.Size = new System.Drawing.Size(140, 16);
            this.PRI_oLblSetDate.TabIndex = 171;
            this.PRI_oLblSetDate.TabStop = true;
            this.PRI_oLblSetDate.Tag2 = null;
            this.PRI_oLblSetDate.Text = "Select Order Date Range";
            this.PRI_oLblSetDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblSetDate.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblSetDate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblSetDateClick);
            // 
            // AOOH
            // 
            this.ClientSize = new System.Drawing.Size(979, 582);
            this.Controls.Add(this.PRI_oGpWO);
            this.Controls.Add(this.PRI_oGpCO);
            this.Controls.Add(this.PRI_oPnlCOC);
            this.Controls.Add(this.PRI_oTbOrders);
            this.Controls.Add(this.PRI_oPnlCOControl);
            this.Controls.Add(this.PRI_oSpr2);
            this.Controls.Add(this.PRI_oPnlWOC);
            this.Controls.Add(this.PRI_oPnlWOControl);
            this.Controls.Add(this.PRI_oLblScrollMax1);
            this.Header = true;
            this.Name = "AOOH";
            this.Text = "Order History";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oLblScrollMax1, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlWOControl, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlWOC, 0);
            this.Controls.SetChildIndex(this.PRI_oSpr2, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlCOControl, 0);
            this.Controls.SetChildIndex(this.PRI_oTbOrders, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlCOC, 0);
            this.Controls.SetChildIndex(this.PRI_oGpCO, 0);
            this.Controls.SetChildIndex(this.PRI_oGpWO, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            this.PRI_oPnlCOC.ResumeLayout(false);
            this.PRI_oPnlDate.ResumeLayout(false);
            this.PRI_oPnlDate.PerformLayout();
            this.PRI_oGpDate.ResumeLayout(false);
            this.PRI_oGpDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdWO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdCO)).EndInit();
            this.PRI_oPnlCOControl.ResumeLayout(false);
            this.PRI_oPnlCOControl.PerformLayout();
            this.PRI_oPnlWOControl.ResumeLayout(false);
            this.PRI_oPnlWOControl.PerformLayout();
            this.PRI_oMnu.ResumeLayout(false);
            this.PRI_oTbOrders.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
