using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
    /// <summary>
    /// The Form Class of the application windows, derived from
    /// <see cref="KeyForm"/>.<para></para>
    /// 
    /// It implements the <see cref="IAppWindow"/> and
    /// <see cref="IUpdateSettings"/> interfaces.
    /// </summary>
    public partial class SavableForm : KeyForm, IAppWindow, IUpdateSettings
    {
        /// <summary>
        /// Required method for Designer support.<para></para>
        /// 
        /// Do not modify this method's contents by using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::com.welteno.gallero.SavableForm));
            this.PRI_oPnlTop = new System.Windows.Forms.Panel();
            this.PRI_oPnlEnd = new System.Windows.Forms.Panel();
            this.PRI_oPnlToolbar = new System.Windows.Forms.Panel();
            this.PRI_oTbSettings = new System.Windows.Forms.ToolBar();
            this.PRI_oTbnRelease = new System.Windows.Forms.ToolBarButton();
            this.PRI_oTbnSaveSettings = new System.Windows.Forms.ToolBarButton();
            this.PRI_oMnuSave = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuSaveThis = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveNamedWindow = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveTemplate = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveWindowAs = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep11 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveWindow = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep41 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSetAsDefaultTemplate = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep47 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCopyImage = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveImage = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep40 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuPrint = new com.welteno.gallero.MenuItemEx();
            this.PRI_oTbnDefaultSettings = new System.Windows.Forms.ToolBarButton();
            this.PRI_oTbnClone = new System.Windows.Forms.ToolBarButton();
            this.PRI_oTbnGridFont = new System.Windows.Forms.ToolBarButton();
            this.PRI_oMnuGridProps = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuGridFont = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep9 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuFScreen2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep61 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuHideBanner = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep81 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuOnTop = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep79 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuTitle = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep13 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuGridColor = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuGdBackColor = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep10 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuGridLines = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSeparators1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oTbnExport = new System.Windows.Forms.ToolBarButton();
            this.PRI_oMnuExport = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuCSV = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep23 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCSVTm = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep111 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSpreadSheet = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSpreadSheetCrossRef = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep115 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuOpenSpreadsheet = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuStreamName = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep116 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuPauseStreaming = new com.welteno.gallero.MenuItemEx();
            this.PRI_oPnlHeader = new System.Windows.Forms.Panel();
            this.PRI_oPnlSearch = new System.Windows.Forms.Panel();
            this.PRI_oLblSearchClose = new com.welteno.gallero.LinkLabelEx();
            this.PRI_oBnSearchAfter = new System.Windows.Forms.Button();
            this.PRI_oBnSearchBefore = new System.Windows.Forms.Button();
            this.PRI_oTxtSearch = new com.welteno.gallero.TextBoxEx();
            this.PRI_oImTbButtons = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oMnuTool = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuReleaseWindow = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveSettings = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveThis1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveNamedWindow1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveTemplate1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveWindowAs1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep12 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveWindow1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep42 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuDefaultSettings1 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep45 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCopyWindow2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSaveWindow2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep43 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuPrint2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuResetToDefault = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep46 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCloneWindow = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep5 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuGridFontTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuFontTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep14 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuFScreen = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep3 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuHideBanner2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep82 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuOnTop2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep80 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuTitleTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep16 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuForeColorTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuBackColorTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep15 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuGridLines2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSeparators2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep4 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuExportAsCSV = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCSVTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnu26 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuCSVTmTool = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep112 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSpreadSheet2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSpreadSheetCrossRef2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuSep114 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuOpenSpreadsheet2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuStreamName2 = new System.Windows.Forms.MenuItem();
            this.PRI_oMnuSep117 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oMnuPauseStreaming2 = new com.welteno.gallero.MenuItemEx();
            this.PRI_oSbMain = new com.welteno.gallero.ProgressStatus();
            this.PRI_oSbpINT = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpRMS = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpBRD = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpHIS = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpDiv = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oSbpText = new System.Windows.Forms.StatusBarPanel();
            this.PRI_oLblPBO = new System.Windows.Forms.Label();
            this.PRI_oLblTPBR = new System.Windows.Forms.Label();
            this.PRI_oPnlF = new System.Windows.Forms.Panel();
            this.PRI_oTm = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTs = new com.welteno.gallero.StatusStripEx();
            this.PRI_oTsOrder = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsRMS = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsPrice = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsHistory = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsInd = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oTsInfo = new ToolStripStatusLabelEx();
            this.PRI_oTsTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.PRI_oImgStatus = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oTmResize = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTmTime = new System.Windows.Forms.Timer(this.components);
            this.PRI_oCSVTmTickTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oTip = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oMnuSync = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PRI_oMnuSyncTime = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            this.PRI_oPnlHeader.SuspendLayout();
            this.PRI_oPnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            this.PRI_oTs.SuspendLayout();
            this.PRI_oMnuSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.PRI_oPnlTop, "PRI_oPnlTop");
            this.PRI_oPnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTop.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlTop.Size = new System.Drawing.Size(600, 40);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oPnlEnd);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oPnlToolbar);
            this.PRI_oPnlTop.Controls.Add(this.PRI_oPnlHeader);
            this.PRI_oPnlTop.Name = "PRI_oPnlTop";
            // 
            // PRI_oPnlEnd
            // 
            resources.ApplyResources(this.PRI_oPnlEnd, "PRI_oPnlEnd");
            this.PRI_oPnlEnd.Dock = System.Windows.Forms.DockStyle.Right;
            this.PRI_oPnlEnd.Size = new System.Drawing.Size(10, 40);
            this.PRI_oPnlEnd.Name = "PRI_oPnlEnd";
            this.PRI_oPnlEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlHeaderMouseDown);
            // 
            // PRI_oPnlToolbar
            // 
            resources.ApplyResources(this.PRI_oPnlToolbar, "PRI_oPnlToolbar");
            this.PRI_oPnlToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
            this.PRI_oPnlToolbar.BringToFront();
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oTbSettings);
            this.PRI_oPnlToolbar.Name = "PRI_oPnlToolbar";
            this.PRI_oPnlToolbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlHeaderMouseDown);
            // 
            // PRI_oTbSettings
            // 
            resources.ApplyResources(this.PRI_oTbSettings, "PRI_oTbSettings");
            this.PRI_oTbSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.PRI_oTbSettings.Size = new System.Drawing.Size(336, 42);
            this.PRI_oTbSettings.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.PRI_oTbSettings.ShowToolTips = true;
            this.PRI_oTbSettings.Wrappable = false;
            this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnRelease,
            this.PRI_oTbnSaveSettings,
            this.PRI_oTbnDefaultSettings,
            this.PRI_oTbnClone,
            this.PRI_oTbnGridFont,
            this.PRI_oTbnExport});
            this.PRI_oTbSettings.Divider = false;
            this.PRI_oTbSettings.Name = "PRI_oTbSettings";
            this.PRI_oTbSettings.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbButtonClick);
            this.PRI_oTbSettings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlHeaderMouseDown);
            // 
            // PRI_oTbnRelease
            // 
            resources.ApplyResources(this.PRI_oTbnRelease, "PRI_oTbnRelease");
            this.PRI_oTbnRelease.ImageIndex = 0;
            this.PRI_oTbnRelease.ToolTipText = "Release Window";
            this.PRI_oTbnRelease.Name = "PRI_oTbnRelease";
            // 
            // PRI_oTbnSaveSettings
            // 
            this.PRI_oTbnSaveSettings.DropDownMenu = this.PRI_oMnuSave;
            resources.ApplyResources(this.PRI_oTbnSaveSettings, "PRI_oTbnSaveSettings");
            this.PRI_oTbnSaveSettings.ImageIndex = 2;
            this.PRI_oTbnSaveSettings.ToolTipText = "Save Window...";
            this.PRI_oTbnSaveSettings.Name = "PRI_oTbnSaveSettings";
            this.PRI_oTbnSaveSettings.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            // 
            // PRI_oMnuSave
            // 
            this.PRI_oMnuSave.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSaveThis,
            this.PRI_oMnuSaveNamedWindow,
            this.PRI_oMnuSaveTemplate,
            this.PRI_oMnuSaveWindowAs,
            this.PRI_oMnuSep11,
            this.PRI_oMnuSaveWindow,
            this.PRI_oMnuSep41,
            this.PRI_oMnuSetAsDefaultTemplate,
            this.PRI_oMnuSep47,
            this.PRI_oMnuCopyImage,
            this.PRI_oMnuSaveImage,
            this.PRI_oMnuSep40,
            this.PRI_oMnuPrint});
            // 
            // PRI_oMnuSaveThis
            // 
            this.PRI_oMnuSaveThis.AccessibleDescription = null;
            this.PRI_oMnuSaveThis.Index = 0;
            resources.ApplyResources(this.PRI_oMnuSaveThis, "PRI_oMnuSaveThis");
            this.PRI_oMnuSaveThis.Text = "Save This Window...";
            this.PRI_oMnuSaveThis.Click += new System.EventHandler(this.MnuSaveThisClick);
            // 
            // PRI_oMnuSaveNamedWindow
            // 
            this.PRI_oMnuSaveNamedWindow.AccessibleDescription = null;
            this.PRI_oMnuSaveNamedWindow.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSaveNamedWindow, "PRI_oMnuSaveNamedWindow");
            this.PRI_oMnuSaveNamedWindow.Text = "Save";
            this.PRI_oMnuSaveNamedWindow.Visible = false;
            this.PRI_oMnuSaveNamedWindow.Click += new System.EventHandler(this.MnuSaveWindowClick);
            // 
            // PRI_oMnuSaveTemplate
            // 
            this.PRI_oMnuSaveTemplate.AccessibleDescription = null;
            this.PRI_oMnuSaveTemplate.Index = 2;
            resources.ApplyResources(this.PRI_oMnuSaveTemplate, "PRI_oMnuSaveTemplate");
            this.PRI_oMnuSaveTemplate.Text = "Save Window...";
            this.PRI_oMnuSaveTemplate.Click += new System.EventHandler(this.MnuSaveWindowClick);
            // 
            // PRI_oMnuSaveWindowAs
            // 
            this.PRI_oMnuSaveWindowAs.AccessibleDescription = null;
            this.PRI_oMnuSaveWindowAs.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSaveWindowAs, "PRI_oMnuSaveWindowAs");
            this.PRI_oMnuSaveWindowAs.Text = "Save Window As...";
            this.PRI_oMnuSaveWindowAs.Visible = false;
            this.PRI_oMnuSaveWindowAs.Click += new System.EventHandler(this.MnuSaveWindowAsClick);
            // 
            // PRI_oMnuSep11
            // 
            this.PRI_oMnuSep11.AccessibleDescription = null;
            this.PRI_oMnuSep11.Index = 4;
            resources.ApplyResources(this.PRI_oMnuSep11, "PRI_oMnuSep11");
            this.PRI_oMnuSep11.Text = "-";
            // 
            // PRI_oMnuSaveWindow
            // 
            this.PRI_oMnuSaveWindow.AccessibleDescription = null;
            this.PRI_oMnuSaveWindow.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSaveWindow, "PRI_oMnuSaveWindow");
            this.PRI_oMnuSaveWindow.Text = "Save Window to File...";
            this.PRI_oMnuSaveWindow.Click += new System.EventHandler(this.MnuSaveWindowToFileClick);
            // 
            // PRI_oMnuSep41
            // 
            this.PRI_oMnuSep41.AccessibleDescription = null;
            this.PRI_oMnuSep41.Index = 6;
            resources.ApplyResources(this.PRI_oMnuSep41, "PRI_oMnuSep41");
            this.PRI_oMnuSep41.Text = "-";
            // 
            // PRI_oMnuSetAsDefaultTemplate
            // 
            this.PRI_oMnuSetAsDefaultTemplate.AccessibleDescription = null;
            this.PRI_oMnuSetAsDefaultTemplate.Index = 7;
            resources.ApplyResources(this.PRI_oMnuSetAsDefaultTemplate, "PRI_oMnuSetAsDefaultTemplate");
            this.PRI_oMnuSetAsDefaultTemplate.Text = "Set as Default Template";
            this.PRI_oMnuSetAsDefaultTemplate.Click += new System.EventHandler(this.MnuSetAsDefaultTemplateClick);
            // 
            // PRI_oMnuSep47
            // 
            this.PRI_oMnuSep47.AccessibleDescription = null;
            this.PRI_oMnuSep47.Index = 8;
            resources.ApplyResources(this.PRI_oMnuSep47, "PRI_oMnuSep47");
            this.PRI_oMnuSep47.Text = "-";
            // 
            // PRI_oMnuCopyImage
            // 
            this.PRI_oMnuCopyImage.AccessibleDescription = null;
            this.PRI_oMnuCopyImage.Index = 9;
            resources.ApplyResources(this.PRI_oMnuCopyImage, "PRI_oMnuCopyImage");
            this.PRI_oMnuCopyImage.Text = "Copy Image";
            this.PRI_oMnuCopyImage.Click += new System.EventHandler(this.MnuCopyImageClick);
            // 
            // PRI_oMnuSaveImage
            // 
            this.PRI_oMnuSaveImage.AccessibleDescription = null;
            this.PRI_oMnuSaveImage.Index = 10;
            resources.ApplyResources(this.PRI_oMnuSaveImage, "PRI_oMnuSaveImage");
            this.PRI_oMnuSaveImage.Text = "Save Image...";
            this.PRI_oMnuSaveImage.Click += new System.EventHandler(this.MnuSaveImageClick);
            // 
            // PRI_oMnuSep40
            // 
            this.PRI_oMnuSep40.AccessibleDescription = null;
            this.PRI_oMnuSep40.Index = 11;
            resources.ApplyResources(this.PRI_oMnuSep40, "PRI_oMnuSep40");
            this.PRI_oMnuSep40.Text = "-";
            // 
            // PRI_oMnuPrint
            // 
            this.PRI_oMnuPrint.AccessibleDescription = null;
            this.PRI_oMnuPrint.Index = 12;
            resources.ApplyResources(this.PRI_oMnuPrint, "PRI_oMnuPrint");
            this.PRI_oMnuPrint.Text = "Print...";
            this.PRI_oMnuPrint.Click += new System.EventHandler(this.MnuPrintClick);
            // 
            // PRI_oTbnDefaultSettings
            // 
            resources.ApplyResources(this.PRI_oTbnDefaultSettings, "PRI_oTbnDefaultSettings");
            this.PRI_oTbnDefaultSettings.ImageIndex = 3;
            this.PRI_oTbnDefaultSettings.ToolTipText = "Restore Original Template as Default";
            this.PRI_oTbnDefaultSettings.Name = "PRI_oTbnDefaultSettings";
            // 
            // PRI_oTbnClone
            // 
            resources.ApplyResources(this.PRI_oTbnClone, "PRI_oTbnClone");
            this.PRI_oTbnClone.ImageIndex = 4;
            this.PRI_oTbnClone.ToolTipText = "Clone Window";
            this.PRI_oTbnClone.Name = "PRI_oTbnClone";
            // 
            // PRI_oTbnGridFont
            // 
            this.PRI_oTbnGridFont.DropDownMenu = this.PRI_oMnuGridProps;
            resources.ApplyResources(this.PRI_oTbnGridFont, "PRI_oTbnGridFont");
            this.PRI_oTbnGridFont.ImageIndex = 5;
            this.PRI_oTbnGridFont.ToolTipText = "Change Display...";
            this.PRI_oTbnGridFont.Name = "PRI_oTbnGridFont";
            this.PRI_oTbnGridFont.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            // 
            // PRI_oMnuGridProps
            // 
            this.PRI_oMnuGridProps.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuGridFont,
            this.PRI_oMnuSep9,
            this.PRI_oMnuFScreen2,
            this.PRI_oMnuSep61,
            this.PRI_oMnuHideBanner,
            this.PRI_oMnuSep81,
            this.PRI_oMnuOnTop,
            this.PRI_oMnuSep79,
            this.PRI_oMnuTitle,
            this.PRI_oMnuSep13,
            this.PRI_oMnuGridColor,
            this.PRI_oMnuGdBackColor,
            this.PRI_oMnuSep10,
            this.PRI_oMnuGridLines,
            this.PRI_oMnuSeparators1});
            // 
            // PRI_oMnuGridFont
            // 
            this.PRI_oMnuGridFont.AccessibleDescription = null;
            this.PRI_oMnuGridFont.Index = 0;
            resources.ApplyResources(this.PRI_oMnuGridFont, "PRI_oMnuGridFont");
            this.PRI_oMnuGridFont.Text = "Font...";
            this.PRI_oMnuGridFont.Click += new System.EventHandler(this.MnuGridFontClick);
            // 
            // PRI_oMnuSep9
            // 
            this.PRI_oMnuSep9.AccessibleDescription = null;
            this.PRI_oMnuSep9.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSep9, "PRI_oMnuSep9");
            this.PRI_oMnuSep9.Text = "-";
            // 
            // PRI_oMnuFScreen2
            // 
            this.PRI_oMnuFScreen2.AccessibleDescription = null;
            this.PRI_oMnuFScreen2.Index = 2;
            resources.ApplyResources(this.PRI_oMnuFScreen2, "PRI_oMnuFScreen2");
            this.PRI_oMnuFScreen2.Text = "Full Screen";
            this.PRI_oMnuFScreen2.Click += new System.EventHandler(this.MnuFcreenClick);
            // 
            // PRI_oMnuSep61
            // 
            this.PRI_oMnuSep61.AccessibleDescription = null;
            this.PRI_oMnuSep61.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSep61, "PRI_oMnuSep61");
            this.PRI_oMnuSep61.Text = "-";
            // 
            // PRI_oMnuHideBanner
            // 
            this.PRI_oMnuHideBanner.AccessibleDescription = null;
            this.PRI_oMnuHideBanner.Index = 4;
            resources.ApplyResources(this.PRI_oMnuHideBanner, "PRI_oMnuHideBanner");
            this.PRI_oMnuHideBanner.Text = "Hide Banner";
            this.PRI_oMnuHideBanner.Click += new System.EventHandler(this.MnuHideBannerClick);
            // 
            // PRI_oMnuSep81
            // 
            this.PRI_oMnuSep81.AccessibleDescription = null;
            this.PRI_oMnuSep81.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSep81, "PRI_oMnuSep81");
            this.PRI_oMnuSep81.Text = "-";
            // 
            // PRI_oMnuOnTop
            // 
            this.PRI_oMnuOnTop.AccessibleDescription = null;
            this.PRI_oMnuOnTop.Index = 6;
            resources.ApplyResources(this.PRI_oMnuOnTop, "PRI_oMnuOnTop");
            this.PRI_oMnuOnTop.Text = "Always on Top";
            this.PRI_oMnuOnTop.Click += new System.EventHandler(this.MnuOnTopClick);
            // 
            // PRI_oMnuSep79
            // 
            this.PRI_oMnuSep79.AccessibleDescription = null;
            this.PRI_oMnuSep79.Index = 7;
            resources.ApplyResources(this.PRI_oMnuSep79, "PRI_oMnuSep79");
            this.PRI_oMnuSep79.Text = "-";
            // 
            // PRI_oMnuTitle
            // 
            this.PRI_oMnuTitle.AccessibleDescription = null;
            this.PRI_oMnuTitle.Index = 8;
            resources.ApplyResources(this.PRI_oMnuTitle, "PRI_oMnuTitle");
            this.PRI_oMnuTitle.Text = "Title...";
            this.PRI_oMnuTitle.Click += new System.EventHandler(this.MnuTitleClick);
            // 
            // PRI_oMnuSep13
            // 
            this.PRI_oMnuSep13.AccessibleDescription = null;
            this.PRI_oMnuSep13.Index = 9;
            resources.ApplyResources(this.PRI_oMnuSep13, "PRI_oMnuSep13");
            this.PRI_oMnuSep13.Text = "-";
            // 
            // PRI_oMnuGridColor
            // 
            this.PRI_oMnuGridColor.AccessibleDescription = null;
            this.PRI_oMnuGridColor.Index = 10;
            resources.ApplyResources(this.PRI_oMnuGridColor, "PRI_oMnuGridColor");
            this.PRI_oMnuGridColor.Text = "Foreground Color...";
            this.PRI_oMnuGridColor.Click += new System.EventHandler(this.MnuGridColorClick);
            // 
            // PRI_oMnuGdBackColor
            // 
            this.PRI_oMnuGdBackColor.AccessibleDescription = null;
            this.PRI_oMnuGdBackColor.Index = 11;
            resources.ApplyResources(this.PRI_oMnuGdBackColor, "PRI_oMnuGdBackColor");
            this.PRI_oMnuGdBackColor.Text = "Background Color...";
            this.PRI_oMnuGdBackColor.Click += new System.EventHandler(this.MnmGdBackColorClick);
            // 
            // PRI_oMnuSep10
            // 
            this.PRI_oMnuSep10.AccessibleDescription = null;
            this.PRI_oMnuSep10.Index = 12;
            resources.ApplyResources(this.PRI_oMnuSep10, "PRI_oMnuSep10");
            this.PRI_oMnuSep10.Text = "-";
            // 
            // PRI_oMnuGridLines
            // 
            this.PRI_oMnuGridLines.AccessibleDescription = null;
            this.PRI_oMnuGridLines.Index = 13;
            resources.ApplyResources(this.PRI_oMnuGridLines, "PRI_oMnuGridLines");
            this.PRI_oMnuGridLines.Text = "Grid Lines...";
            this.PRI_oMnuGridLines.Click += new System.EventHandler(this.MnuGridLinesClick);
            // 
            // PRI_oMnuSeparators1
            // 
            this.PRI_oMnuSeparators1.AccessibleDescription = null;
            this.PRI_oMnuSeparators1.Index = 14;
            resources.ApplyResources(this.PRI_oMnuSeparators1, "PRI_oMnuSeparators1");
            this.PRI_oMnuSeparators1.Text = "Show Separators in Volume";
            this.PRI_oMnuSeparators1.Click += new System.EventHandler(this.MnuSeparatorsClick);
            // 
            // PRI_oTbnExport
            // 
            this.PRI_oTbnExport.DropDownMenu = this.PRI_oMnuExport;
            resources.ApplyResources(this.PRI_oTbnExport, "PRI_oTbnExport");
            this.PRI_oTbnExport.ImageIndex = 6;
            this.PRI_oTbnExport.ToolTipText = "Export as CSV";
            this.PRI_oTbnExport.Name = "PRI_oTbnExport";
            this.PRI_oTbnExport.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            // 
            // PRI_oMnuExport
            // 
            this.PRI_oMnuExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuCSV,
            this.PRI_oMnuSep23,
            this.PRI_oMnuCSVTm,
            this.PRI_oMnuSep111,
            this.PRI_oMnuSpreadSheet,
            this.PRI_oMnuSpreadSheetCrossRef,
            this.PRI_oMnuSep115,
            this.PRI_oMnuOpenSpreadsheet,
            this.PRI_oMnuStreamName,
            this.PRI_oMnuSep116,
            this.PRI_oMnuPauseStreaming});
            // 
            // PRI_oMnuCSV
            // 
            this.PRI_oMnuCSV.AccessibleDescription = null;
            this.PRI_oMnuCSV.Index = 0;
            resources.ApplyResources(this.PRI_oMnuCSV, "PRI_oMnuCSV");
            this.PRI_oMnuCSV.Text = "Export as CSV...";
            this.PRI_oMnuCSV.Click += new System.EventHandler(this.MnuExportCSVClick);
            // 
            // PRI_oMnuSep23
            // 
            this.PRI_oMnuSep23.AccessibleDescription = null;
            this.PRI_oMnuSep23.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSep23, "PRI_oMnuSep23");
            this.PRI_oMnuSep23.Text = "-";
            // 
            // PRI_oMnuCSVTm
            // 
            this.PRI_oMnuCSVTm.AccessibleDescription = null;
            this.PRI_oMnuCSVTm.Index = 2;
            resources.ApplyResources(this.PRI_oMnuCSVTm, "PRI_oMnuCSVTm");
            this.PRI_oMnuCSVTm.Text = "Timed Export as CSV...";
            this.PRI_oMnuCSVTm.Click += new System.EventHandler(this.MnuExportCSVTmClick);
            // 
            // PRI_oMnuSep111
            // 
            this.PRI_oMnuSep111.AccessibleDescription = null;
            this.PRI_oMnuSep111.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSep111, "PRI_oMnuSep111");
            this.PRI_oMnuSep111.Text = "-";
            // 
            // PRI_oMnuSpreadSheet
            // 
            this.PRI_oMnuSpreadSheet.AccessibleDescription = null;
            this.PRI_oMnuSpreadSheet.Index = 4;
            resources.ApplyResources(this.PRI_oMnuSpreadSheet, "PRI_oMnuSpreadSheet");
            this.PRI_oMnuSpreadSheet.Text = "Live Spreadsheet";
            this.PRI_oMnuSpreadSheet.Click += new System.EventHandler(this.MnuLiveSpreadsheetClick);
            // 
            // PRI_oMnuSpreadSheetCrossRef
            // 
            this.PRI_oMnuSpreadSheetCrossRef.AccessibleDescription = null;
            this.PRI_oMnuSpreadSheetCrossRef.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSpreadSheetCrossRef, "PRI_oMnuSpreadSheetCrossRef");
            this.PRI_oMnuSpreadSheetCrossRef.Text = "Live Spreadsheet (Cross Reference)";
            this.PRI_oMnuSpreadSheetCrossRef.Click += new System.EventHandler(this.MnuLiveSpreadsheetCrossRefClick);
            // 
            // PRI_oMnuSep115
            // 
            this.PRI_oMnuSep115.AccessibleDescription = null;
            this.PRI_oMnuSep115.Index = 6;
            resources.ApplyResources(this.PRI_oMnuSep115, "PRI_oMnuSep115");
            this.PRI_oMnuSep115.Text = "-";
            // 
            // PRI_oMnuOpenSpreadsheet
            // 
            this.PRI_oMnuOpenSpreadsheet.AccessibleDescription = null;
            this.PRI_oMnuOpenSpreadsheet.Index = 7;
            resources.ApplyResources(this.PRI_oMnuOpenSpreadsheet, "PRI_oMnuOpenSpreadsheet");
            this.PRI_oMnuOpenSpreadsheet.Text = "Open Saved Spreadsheet...";
            this.PRI_oMnuOpenSpreadsheet.Click += new System.EventHandler(this.MnuOpenSavedSpreadsheetClick);
            // 
            // PRI_oMnuStreamName
            // 
            this.PRI_oMnuStreamName.Index = 8;
            resources.ApplyResources(this.PRI_oMnuStreamName, "PRI_oMnuStreamName");
            this.PRI_oMnuStreamName.Text = "Save for Streaming...";
            this.PRI_oMnuStreamName.Click += new System.EventHandler(this.MnuSaveWindowForStreamingClick);
            // 
            // PRI_oMnuSep116
            // 
            this.PRI_oMnuSep116.AccessibleDescription = null;
            this.PRI_oMnuSep116.Index = 9;
            resources.ApplyResources(this.PRI_oMnuSep116, "PRI_oMnuSep116");
            this.PRI_oMnuSep116.Text = "-";
            // 
            // PRI_oMnuPauseStreaming
            // 
            this.PRI_oMnuPauseStreaming.AccessibleDescription = null;
            this.PRI_oMnuPauseStreaming.Index = 10;
            resources.ApplyResources(this.PRI_oMnuPauseStreaming, "PRI_oMnuPauseStreaming");
            this.PRI_oMnuPauseStreaming.Text = "Pause Streaming";
            this.PRI_oMnuPauseStreaming.Click += new System.EventHandler(this.MnuPauseStreamingClick);
            // 
            // PRI_oPnlHeader
            // 
            resources.ApplyResources(this.PRI_oPnlHeader, "PRI_oPnlHeader");
            this.PRI_oPnlHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
            this.PRI_oPnlHeader.Controls.Add(this.PRI_oPnlSearch);
            this.PRI_oPnlHeader.Name = "PRI_oPnlHeader";
            this.PRI_oPnlHeader.DoubleClick += new System.EventHandler(this.PnlHeaderDblClick);
            this.PRI_oPnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlHeaderMouseDown);
            // 
            // PRI_oPnlSearch
            // 
            this.PRI_oPnlSearch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oPnlSearch, "PRI_oPnlSearch");
            this.PRI_oPnlSearch.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlSearch.Size = new System.Drawing.Size(308, 40);
            this.PRI_oPnlSearch.Visible = false;
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oLblSearchClose);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oBnSearchAfter);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oBnSearchBefore);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oTxtSearch);
            this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            // 
            // PRI_oLblSearchClose
            // 
            resources.ApplyResources(this.PRI_oLblSearchClose, "PRI_oLblSearchClose");
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(286, 10);
            this.PRI_oLblSearchClose.Size = new System.Drawing.Size(11, 19);
            this.PRI_oLblSearchClose.Text = "x";
            this.PRI_oLblSearchClose.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSearchClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblSearchClose.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblSearchClose.LinkColor = System.Drawing.Color.Silver;
            this.PRI_oLblSearchClose.Name = "PRI_oLblSearchClose";
            this.PRI_oLblSearchClose.ShowFocusRect = true;
            this.PRI_oLblSearchClose.TabStop = true;
            this.PRI_oLblSearchClose.UseCompatibleTextRendering = true;
            this.PRI_oLblSearchClose.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.PRI_oLblSearchClose.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblSearchCloseEnterPressed);
            this.PRI_oLblSearchClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblSearchCloseMouseUp);
            // 
            // PRI_oBnSearchAfter
            // 
            resources.ApplyResources(this.PRI_oBnSearchAfter, "PRI_oBnSearchAfter");
            this.PRI_oBnSearchAfter.Location = new System.Drawing.Point(252, 10);
            this.PRI_oBnSearchAfter.Size = new System.Drawing.Size(24, 22);
            this.PRI_oBnSearchAfter.Text = ">";
            this.PRI_oBnSearchAfter.Name = "PRI_oBnSearchAfter";
            this.PRI_oBnSearchAfter.UseVisualStyleBackColor = true;
            // 
            // PRI_oBnSearchBefore
            // 
            resources.ApplyResources(this.PRI_oBnSearchBefore, "PRI_oBnSearchBefore");
            this.PRI_oBnSearchBefore.Location = new System.Drawing.Point(226, 10);
            this.PRI_oBnSearchBefore.Size = new System.Drawing.Size(24, 22);
            this.PRI_oBnSearchBefore.Text = "<";
            this.PRI_oBnSearchBefore.Name = "PRI_oBnSearchBefore";
            this.PRI_oBnSearchBefore.UseVisualStyleBackColor = true;
            // 
            // PRI_oTxtSearch
            // 
            resources.ApplyResources(this.PRI_oTxtSearch, "PRI_oTxtSearch");
            this.PRI_oTxtSearch.Location = new System.Drawing.Point(22, 10);
            this.PRI_oTxtSearch.Size = new System.Drawing.Size(200, 25);
            this.PRI_oTxtSearch.AntiAlias = false;
            this.PRI_oTxtSearch.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtSearch.DoubleFormat = null;
            this.PRI_oTxtSearch.Hint = null;
            this.PRI_oTxtSearch.IsNegative = false;
            this.PRI_oTxtSearch.IsNumber = false;
            this.PRI_oTxtSearch.IsReal = false;
            this.PRI_oTxtSearch.Name = "PRI_oTxtSearch";
            this.PRI_oTxtSearch.SelectAllOnEnter = true;
            this.PRI_oTxtSearch.Tag = "";
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.PRI_oImTbButtons, "PRI_oImTbButtons");
            this.PRI_oImTbButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.PRI_oImTbButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oMnuTool
            // 
            this.PRI_oMnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuReleaseWindow,
            this.PRI_oMnuSep1,
            this.PRI_oMnuSaveSettings,
            this.PRI_oMnuSep2,
            this.PRI_oMnuResetToDefault,
            this.PRI_oMnuSep46,
            this.PRI_oMnuCloneWindow,
            this.PRI_oMnuSep5,
            this.PRI_oMnuGridFontTool,
            this.PRI_oMnuSep4,
            this.PRI_oMnuExportAsCSV});
            // 
            // PRI_oMnuReleaseWindow
            // 
            this.PRI_oMnuReleaseWindow.AccessibleDescription = null;
            this.PRI_oMnuReleaseWindow.Index = 0;
            resources.ApplyResources(this.PRI_oMnuReleaseWindow, "PRI_oMnuReleaseWindow");
            this.PRI_oMnuReleaseWindow.Text = "Release Window";
            this.PRI_oMnuReleaseWindow.Click += new System.EventHandler(this.MnuReleaseWindowClick);
            // 
            // PRI_oMnuSep1
            // 
            this.PRI_oMnuSep1.AccessibleDescription = null;
            this.PRI_oMnuSep1.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSep1, "PRI_oMnuSep1");
            this.PRI_oMnuSep1.Text = "-";
            // 
            // PRI_oMnuSaveSettings
            // 
            this.PRI_oMnuSaveSettings.AccessibleDescription = null;
            this.PRI_oMnuSaveSettings.Index = 2;
            this.PRI_oMnuSaveSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuSaveThis1,
            this.PRI_oMnuSaveNamedWindow1,
            this.PRI_oMnuSaveTemplate1,
            this.PRI_oMnuSaveWindowAs1,
            this.PRI_oMnuSep12,
            this.PRI_oMnuSaveWindow1,
            this.PRI_oMnuSep42,
            this.PRI_oMnuDefaultSettings1,
            this.PRI_oMnuSep45,
            this.PRI_oMnuCopyWindow2,
            this.PRI_oMnuSaveWindow2,
            this.PRI_oMnuSep43,
            this.PRI_oMnuPrint2});
            resources.ApplyResources(this.PRI_oMnuSaveSettings, "PRI_oMnuSaveSettings");
            this.PRI_oMnuSaveSettings.Text = "Save Window";
            // 
            // PRI_oMnuSaveThis1
            // 
            this.PRI_oMnuSaveThis1.AccessibleDescription = null;
            this.PRI_oMnuSaveThis1.Index = 0;
            resources.ApplyResources(this.PRI_oMnuSaveThis1, "PRI_oMnuSaveThis1");
            this.PRI_oMnuSaveThis1.Text = "Save This Window...";
            this.PRI_oMnuSaveThis1.Click += new System.EventHandler(this.MnuSaveThisClick);
            // 
            // PRI_oMnuSaveNamedWindow1
            // 
            this.PRI_oMnuSaveNamedWindow1.AccessibleDescription = null;
            this.PRI_oMnuSaveNamedWindow1.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSaveNamedWindow1, "PRI_oMnuSaveNamedWindow1");
            this.PRI_oMnuSaveNamedWindow1.Text = "Save";
            this.PRI_oMnuSaveNamedWindow1.Visible = false;
            this.PRI_oMnuSaveNamedWindow1.Click += new System.EventHandler(this.MnuSaveWindowClick);
            // 
            // PRI_oMnuSaveTemplate1
            // 
            this.PRI_oMnuSaveTemplate1.AccessibleDescription = null;
            this.PRI_oMnuSaveTemplate1.Index = 2;
            resources.ApplyResources(this.PRI_oMnuSaveTemplate1, "PRI_oMnuSaveTemplate1");
            this.PRI_oMnuSaveTemplate1.Text = "Save Window...";
            this.PRI_oMnuSaveTemplate1.Click += new System.EventHandler(this.MnuSaveWindowClick);
            // 
            // PRI_oMnuSaveWindowAs1
            // 
            this.PRI_oMnuSaveWindowAs1.AccessibleDescription = null;
            this.PRI_oMnuSaveWindowAs1.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSaveWindowAs1, "PRI_oMnuSaveWindowAs1");
            this.PRI_oMnuSaveWindowAs1.Text = "Save Window As...";
            this.PRI_oMnuSaveWindowAs1.Visible = false;
            this.PRI_oMnuSaveWindowAs1.Click += new System.EventHandler(this.MnuSaveWindowAsClick);
            // 
            // PRI_oMnuSep12
            // 
            this.PRI_oMnuSep12.AccessibleDescription = null;
            this.PRI_oMnuSep12.Index = 4;
            resources.ApplyResources(this.PRI_oMnuSep12, "PRI_oMnuSep12");
            this.PRI_oMnuSep12.Text = "-";
            // 
            // PRI_oMnuSaveWindow1
            // 
            this.PRI_oMnuSaveWindow1.AccessibleDescription = null;
            this.PRI_oMnuSaveWindow1.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSaveWindow1, "PRI_oMnuSaveWindow1");
            this.PRI_oMnuSaveWindow1.Text = "Save Window to File...";
            this.PRI_oMnuSaveWindow1.Click += new System.EventHandler(this.MnuSaveWindowToFileClick);
            // 
            // PRI_oMnuSep42
            // 
            this.PRI_oMnuSep42.AccessibleDescription = null;
            this.PRI_oMnuSep42.Index = 6;
            resources.ApplyResources(this.PRI_oMnuSep42, "PRI_oMnuSep42");
            this.PRI_oMnuSep42.Text = "-";
            // 
            // PRI_oMnuDefaultSettings1
            // 
            this.PRI_oMnuDefaultSettings1.AccessibleDescription = null;
            this.PRI_oMnuDefaultSettings1.Index = 7;
            resources.ApplyResources(this.PRI_oMnuDefaultSettings1, "PRI_oMnuDefaultSettings1");
            this.PRI_oMnuDefaultSettings1.Text = "Set as Default Template";
            this.PRI_oMnuDefaultSettings1.Click += new System.EventHandler(this.MnuSetAsDefaultTemplateClick);
            // 
            // PRI_oMnuSep45
            // 
            this.PRI_oMnuSep45.AccessibleDescription = null;
            this.PRI_oMnuSep45.Index = 8;
            resources.ApplyResources(this.PRI_oMnuSep45, "PRI_oMnuSep45");
            this.PRI_oMnuSep45.Text = "-";
            // 
            // PRI_oMnuCopyWindow2
            // 
            this.PRI_oMnuCopyWindow2.AccessibleDescription = null;
            this.PRI_oMnuCopyWindow2.Index = 9;
            resources.ApplyResources(this.PRI_oMnuCopyWindow2, "PRI_oMnuCopyWindow2");
            this.PRI_oMnuCopyWindow2.Text = "Copy Image";
            this.PRI_oMnuCopyWindow2.Click += new System.EventHandler(this.MnuCopyImageClick);
            // 
            // PRI_oMnuSaveWindow2
            // 
            this.PRI_oMnuSaveWindow2.AccessibleDescription = null;
            this.PRI_oMnuSaveWindow2.Index = 10;
            resources.ApplyResources(this.PRI_oMnuSaveWindow2, "PRI_oMnuSaveWindow2");
            this.PRI_oMnuSaveWindow2.Text = "Save Window to File...";
            this.PRI_oMnuSaveWindow2.Click += new System.EventHandler(this.MnuSaveImageClick);
            // 
            // PRI_oMnuSep43
            // 
            this.PRI_oMnuSep43.AccessibleDescription = null;
            this.PRI_oMnuSep43.Index = 11;
            resources.ApplyResources(this.PRI_oMnuSep43, "PRI_oMnuSep43");
            this.PRI_oMnuSep43.Text = "-";
            // 
            // PRI_oMnuPrint2
            // 
            this.PRI_oMnuPrint2.AccessibleDescription = null;
            this.PRI_oMnuPrint2.Index = 12;
            resources.ApplyResources(this.PRI_oMnuPrint2, "PRI_oMnuPrint2");
            this.PRI_oMnuPrint2.Text = "Print...";
            this.PRI_oMnuPrint2.Click += new System.EventHandler(this.MnuPrintClick);
            // 
            // PRI_oMnuSep2
            // 
            this.PRI_oMnuSep2.AccessibleDescription = null;
            this.PRI_oMnuSep2.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSep2, "PRI_oMnuSep2");
            this.PRI_oMnuSep2.Text = "-";
            // 
            // PRI_oMnuResetToDefault
            // 
            this.PRI_oMnuResetToDefault.AccessibleDescription = null;
            this.PRI_oMnuResetToDefault.Index = 4;
            resources.ApplyResources(this.PRI_oMnuResetToDefault, "PRI_oMnuResetToDefault");
            this.PRI_oMnuResetToDefault.Text = "Restore Original Template as Default";
            this.PRI_oMnuResetToDefault.Click += new System.EventHandler(this.MnuResetToDefaultTemplateClick);
            // 
            // PRI_oMnuSep46
            // 
            this.PRI_oMnuSep46.AccessibleDescription = null;
            this.PRI_oMnuSep46.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSep46, "PRI_oMnuSep46");
            this.PRI_oMnuSep46.Text = "-";
            // 
            // PRI_oMnuCloneWindow
            // 
            this.PRI_oMnuCloneWindow.AccessibleDescription = null;
            this.PRI_oMnuCloneWindow.Index = 6;
            resources.ApplyResources(this.PRI_oMnuCloneWindow, "PRI_oMnuCloneWindow");
            this.PRI_oMnuCloneWindow.Text = "Clone Window";
            this.PRI_oMnuCloneWindow.Click += new System.EventHandler(this.MnuCloneWindowClick);
            // 
            // PRI_oMnuSep5
            // 
            this.PRI_oMnuSep5.AccessibleDescription = null;
            this.PRI_oMnuSep5.Index = 7;
            resources.ApplyResources(this.PRI_oMnuSep5, "PRI_oMnuSep5");
            this.PRI_oMnuSep5.Text = "-";
            // 
            // PRI_oMnuGridFontTool
            // 
            this.PRI_oMnuGridFontTool.AccessibleDescription = null;
            this.PRI_oMnuGridFontTool.Index = 8;
            this.PRI_oMnuGridFontTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuFontTool,
            this.PRI_oMnuSep14,
            this.PRI_oMnuFScreen,
            this.PRI_oMnuSep3,
            this.PRI_oMnuHideBanner2,
            this.PRI_oMnuSep82,
            this.PRI_oMnuOnTop2,
            this.PRI_oMnuSep80,
            this.PRI_oMnuTitleTool,
            this.PRI_oMnuSep16,
            this.PRI_oMnuForeColorTool,
            this.PRI_oMnuBackColorTool,
            this.PRI_oMnuSep15,
            this.PRI_oMnuGridLines2,
            this.PRI_oMnuSeparators2});
            resources.ApplyResources(this.PRI_oMnuGridFontTool, "PRI_oMnuGridFontTool");
            this.PRI_oMnuGridFontTool.Text = "Change Display";
            // 
            // PRI_oMnuFontTool
            // 
            this.PRI_oMnuFontTool.AccessibleDescription = null;
            this.PRI_oMnuFontTool.Index = 0;
            resources.ApplyResources(this.PRI_oMnuFontTool, "PRI_oMnuFontTool");
            this.PRI_oMnuFontTool.Text = "Font...";
            this.PRI_oMnuFontTool.Click += new System.EventHandler(this.MnuGridFontClick);
            // 
            // PRI_oMnuSep14
            // 
            this.PRI_oMnuSep14.AccessibleDescription = null;
            this.PRI_oMnuSep14.Index = 1;
            resources.ApplyResources(this.PRI_oMnuSep14, "PRI_oMnuSep14");
            this.PRI_oMnuSep14.Text = "-";
            // 
            // PRI_oMnuFScreen
            // 
            this.PRI_oMnuFScreen.AccessibleDescription = null;
            this.PRI_oMnuFScreen.Index = 2;
            resources.ApplyResources(this.PRI_oMnuFScreen, "PRI_oMnuFScreen");
            this.PRI_oMnuFScreen.Text = "Full Screen";
            this.PRI_oMnuFScreen.Click += new System.EventHandler(this.MnuFcreenClick);
            // 
            // PRI_oMnuSep3
            // 
            this.PRI_oMnuSep3.AccessibleDescription = null;
            this.PRI_oMnuSep3.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSep3, "PRI_oMnuSep3");
            this.PRI_oMnuSep3.Text = "-";
            // 
            // PRI_oMnuHideBanner2
            // 
            this.PRI_oMnuHideBanner2.AccessibleDescription = null;
            this.PRI_oMnuHideBanner2.Index = 4;
            resources.ApplyResources(this.PRI_oMnuHideBanner2, "PRI_oMnuHideBanner2");
            this.PRI_oMnuHideBanner2.Text = "Hide Banner";
            this.PRI_oMnuHideBanner2.Click += new System.EventHandler(this.MnuHideBannerClick);
            // 
            // PRI_oMnuSep82
            // 
            this.PRI_oMnuSep82.AccessibleDescription = null;
            this.PRI_oMnuSep82.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSep82, "PRI_oMnuSep82");
            this.PRI_oMnuSep82.Text = "-";
            // 
            // PRI_oMnuOnTop2
            // 
            this.PRI_oMnuOnTop2.AccessibleDescription = null;
            this.PRI_oMnuOnTop2.Index = 6;
            resources.ApplyResources(this.PRI_oMnuOnTop2, "PRI_oMnuOnTop2");
            this.PRI_oMnuOnTop2.Text = "Always on Top";
            this.PRI_oMnuOnTop2.Click += new System.EventHandler(this.MnuOnTopClick);
            // 
            // PRI_oMnuSep80
            // 
            this.PRI_oMnuSep80.AccessibleDescription = null;
            this.PRI_oMnuSep80.Index = 7;
            resources.ApplyResources(this.PRI_oMnuSep80, "PRI_oMnuSep80");
            this.PRI_oMnuSep80.Text = "-";
            // 
            // PRI_oMnuTitleTool
            // 
            this.PRI_oMnuTitleTool.AccessibleDescription = null;
            this.PRI_oMnuTitleTool.Index = 8;
            resources.ApplyResources(this.PRI_oMnuTitleTool, "PRI_oMnuTitleTool");
            this.PRI_oMnuTitleTool.Text = "Title...";
            this.PRI_oMnuTitleTool.Click += new System.EventHandler(this.MnuTitleClick);
            // 
            // PRI_oMnuSep16
            // 
            this.PRI_oMnuSep16.AccessibleDescription = null;
            this.PRI_oMnuSep16.Index = 9;
            resources.ApplyResources(this.PRI_oMnuSep16, "PRI_oMnuSep16");
            this.PRI_oMnuSep16.Text = "-";
            // 
            // PRI_oMnuForeColorTool
            // 
            this.PRI_oMnuForeColorTool.AccessibleDescription = null;
            this.PRI_oMnuForeColorTool.Index = 10;
            resources.ApplyResources(this.PRI_oMnuForeColorTool, "PRI_oMnuForeColorTool");
            this.PRI_oMnuForeColorTool.Text = "Foreground Color...";
            this.PRI_oMnuForeColorTool.Click += new System.EventHandler(this.MnuGridColorClick);
            // 
            // PRI_oMnuBackColorTool
            // 
            this.PRI_oMnuBackColorTool.AccessibleDescription = null;
            this.PRI_oMnuBackColorTool.Index = 11;
            resources.ApplyResources(this.PRI_oMnuBackColorTool, "PRI_oMnuBackColorTool");
            this.PRI_oMnuBackColorTool.Text = "Background Color...";
            this.PRI_oMnuBackColorTool.Click += new System.EventHandler(this.MnmGdBackColorClick);
            // 
            // PRI_oMnuSep15
            // 
            this.PRI_oMnuSep15.AccessibleDescription = null;
            this.PRI_oMnuSep15.Index = 12;
            resources.ApplyResources(this.PRI_oMnuSep15, "PRI_oMnuSep15");
            this.PRI_oMnuSep15.Text = "-";
            // 
            // PRI_oMnuGridLines2
            // 
            this.PRI_oMnuGridLines2.AccessibleDescription = null;
            this.PRI_oMnuGridLines2.Index = 13;
            resources.ApplyResources(this.PRI_oMnuGridLines2, "PRI_oMnuGridLines2");
            this.PRI_oMnuGridLines2.Text = "Grid Lines...";
            this.PRI_oMnuGridLines2.Click += new System.EventHandler(this.MnuGridLinesClick);
            // 
            // PRI_oMnuSeparators2
            // 
            this.PRI_oMnuSeparators2.AccessibleDescription = null;
            this.PRI_oMnuSeparators2.Index = 14;
            resources.ApplyResources(this.PRI_oMnuSeparators2, "PRI_oMnuSeparators2");
            this.PRI_oMnuSeparators2.Text = "Show Separators in Volume";
            this.PRI_oMnuSeparators2.Click += new System.EventHandler(this.MnuSeparatorsClick);
            // 
            // PRI_oMnuSep4
            // 
            this.PRI_oMnuSep4.AccessibleDescription = null;
            this.PRI_oMnuSep4.Index = 9;
            resources.ApplyResources(this.PRI_oMnuSep4, "PRI_oMnuSep4");
            this.PRI_oMnuSep4.Text = "-";
            // 
            // PRI_oMnuExportAsCSV
            // 
            this.PRI_oMnuExportAsCSV.AccessibleDescription = null;
            this.PRI_oMnuExportAsCSV.Index = 10;
            this.PRI_oMnuExportAsCSV.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.PRI_oMnuCSVTool,
            this.PRI_oMnu26,
            this.PRI_oMnuCSVTmTool,
            this.PRI_oMnuSep112,
            this.PRI_oMnuSpreadSheet2,
            this.PRI_oMnuSpreadSheetCrossRef2,
            this.PRI_oMnuSep114,
            this.PRI_oMnuOpenSpreadsheet2,
            this.PRI_oMnuStreamName2,
            this.PRI_oMnuSep117,
            this.PRI_oMnuPauseStreaming2});
            resources.ApplyResources(this.PRI_oMnuExportAsCSV, "PRI_oMnuExportAsCSV");
            this.PRI_oMnuExportAsCSV.Text = "Export";
            // 
            // PRI_oMnuCSVTool
            // 
            this.PRI_oMnuCSVTool.AccessibleDescription = null;
            this.PRI_oMnuCSVTool.Index = 0;
            resources.ApplyResources(this.PRI_oMnuCSVTool, "PRI_oMnuCSVTool");
            this.PRI_oMnuCSVTool.Text = "Export as CSV...";
            this.PRI_oMnuCSVTool.Click += new System.EventHandler(this.MnuExportCSVClick);
            // 
            // PRI_oMnu26
            // 
            this.PRI_oMnu26.AccessibleDescription = null;
            this.PRI_oMnu26.Index = 1;
            resources.ApplyResources(this.PRI_oMnu26, "PRI_oMnu26");
            this.PRI_oMnu26.Text = "-";
            // 
            // PRI_oMnuCSVTmTool
            // 
            this.PRI_oMnuCSVTmTool.AccessibleDescription = null;
            this.PRI_oMnuCSVTmTool.Index = 2;
            resources.ApplyResources(this.PRI_oMnuCSVTmTool, "PRI_oMnuCSVTmTool");
            this.PRI_oMnuCSVTmTool.Text = "Timed Export as CSV...";
            this.PRI_oMnuCSVTmTool.Click += new System.EventHandler(this.MnuExportCSVTmClick);
            // 
            // PRI_oMnuSep112
            // 
            this.PRI_oMnuSep112.AccessibleDescription = null;
            this.PRI_oMnuSep112.Index = 3;
            resources.ApplyResources(this.PRI_oMnuSep112, "PRI_oMnuSep112");
            this.PRI_oMnuSep112.Text = "-";
            // 
            // PRI_oMnuSpreadSheet2
            // 
            this.PRI_oMnuSpreadSheet2.AccessibleDescription = null;
            this.PRI_oMnuSpreadSheet2.Index = 4;
            resources.ApplyResources(this.PRI_oMnuSpreadSheet2, "PRI_oMnuSpreadSheet2");
            this.PRI_oMnuSpreadSheet2.Text = "Live Spreadsheet";
            this.PRI_oMnuSpreadSheet2.Click += new System.EventHandler(this.MnuLiveSpreadsheetClick);
            // 
            // PRI_oMnuSpreadSheetCrossRef2
            // 
            this.PRI_oMnuSpreadSheetCrossRef2.AccessibleDescription = null;
            this.PRI_oMnuSpreadSheetCrossRef2.Index = 5;
            resources.ApplyResources(this.PRI_oMnuSpreadSheetCrossRef2, "PRI_oMnuSpreadSheetCrossRef2");
            this.PRI_oMnuSpreadSheetCrossRef2.Text = "Live Spreadsheet (Cross Reference)";
            this.PRI_oMnuSpreadSheetCrossRef2.Click += new System.EventHandler(this.MnuLiveSpreadsheetCrossRefClick);
            // 
            // PRI_oMnuSep114
            // 
            this.PRI_oMnuSep114.AccessibleDescription = null;
            this.PRI_oMnuSep114.Index = 6;
            resources.ApplyResources(this.PRI_oMnuSep114, "PRI_oMnuSep114");
            this.PRI_oMnuSep114.Text = "-";
            // 
            // PRI_oMnuOpenSpreadsheet2
            // 
            this.PRI_oMnuOpenSpreadsheet2.AccessibleDescription = null;
            this.PRI_oMnuOpenSpreadsheet2.Index = 7;
            resources.ApplyResources(this.PRI_oMnuOpenSpreadsheet2, "PRI_oMnuOpenSpreadsheet2");
            this.PRI_oMnuOpenSpreadsheet2.Text = "Open Saved Spreadsheet...";
            this.PRI_oMnuOpenSpreadsheet2.Click += new System.EventHandler(this.MnuOpenSavedSpreadsheetClick);
            // 
            // PRI_oMnuStreamName2
            // 
            this.PRI_oMnuStreamName2.Index = 8;
            resources.ApplyResources(this.PRI_oMnuStreamName2, "PRI_oMnuStreamName2");
            this.PRI_oMnuStreamName2.Text = "Save for Streaming...";
            this.PRI_oMnuStreamName2.Click += new System.EventHandler(this.MnuSaveWindowForStreamingClick);
            // 
            // PRI_oMnuSep117
            // 
            this.PRI_oMnuSep117.AccessibleDescription = null;
            this.PRI_oMnuSep117.Index = 9;
            resources.ApplyResources(this.PRI_oMnuSep117, "PRI_oMnuSep117");
            this.PRI_oMnuSep117.Text = "-";
            // 
            // PRI_oMnuPauseStreaming2
            // 
            this.PRI_oMnuPauseStreaming2.AccessibleDescription = null;
            this.PRI_oMnuPauseStreaming2.Index = 10;
            resources.ApplyResources(this.PRI_oMnuPauseStreaming2, "PRI_oMnuPauseStreaming2");
            this.PRI_oMnuPauseStreaming2.Text = "Pause Streaming";
            this.PRI_oMnuPauseStreaming2.Click += new System.EventHandler(this.MnuPauseStreamingClick);
            // 
            // PRI_oSbMain
            // 
            resources.ApplyResources(this.PRI_oSbMain, "PRI_oSbMain");
            this.PRI_oSbMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oSbMain.Size = new System.Drawing.Size(600, 22);
            this.PRI_oSbMain.Name = "PRI_oSbMain";
            this.PRI_oSbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.PRI_oSbpINT,
            this.PRI_oSbpRMS,
            this.PRI_oSbpBRD,
            this.PRI_oSbpHIS,
            this.PRI_oSbpDiv,
            this.PRI_oSbpText});
            this.PRI_oSbMain.ShowPanels = true;
            this.PRI_oSbMain.SizingGrip = false;
            // 
            // PRI_oSbpINT
            // 
            this.PRI_oSbpINT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpINT.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            resources.ApplyResources(this.PRI_oSbpINT, "PRI_oSbpINT");
            // 
            // PRI_oSbpRMS
            // 
            this.PRI_oSbpRMS.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpRMS.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            resources.ApplyResources(this.PRI_oSbpRMS, "PRI_oSbpRMS");
            // 
            // PRI_oSbpBRD
            // 
            this.PRI_oSbpBRD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpBRD.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            resources.ApplyResources(this.PRI_oSbpBRD, "PRI_oSbpBRD");
            // 
            // PRI_oSbpHIS
            // 
            this.PRI_oSbpHIS.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.PRI_oSbpHIS.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            resources.ApplyResources(this.PRI_oSbpHIS, "PRI_oSbpHIS");
            // 
            // PRI_oSbpDiv
            // 
            resources.ApplyResources(this.PRI_oSbpDiv, "PRI_oSbpDiv");
            // 
            // PRI_oSbpText
            // 
            resources.ApplyResources(this.PRI_oSbpText, "PRI_oSbpText");
            this.PRI_oSbpText.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.PRI_oSbpText.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.PRI_oSbpText.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            // 
            // PRI_oLblPBO
            // 
            resources.ApplyResources(this.PRI_oLblPBO, "PRI_oLblPBO");
            this.PRI_oLblPBO.AutoSize = true;
            this.PRI_oLblPBO.Visible = false;
            this.PRI_oLblPBO.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPBO.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPBO.Name = "PRI_oLblPBO";
            // 
            // PRI_oLblTPBR
            // 
            resources.ApplyResources(this.PRI_oLblTPBR, "PRI_oLblTPBR");
            this.PRI_oLblTPBR.AutoSize = true;
            this.PRI_oLblTPBR.Visible = false;
            this.PRI_oLblTPBR.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTPBR.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTPBR.Name = "PRI_oLblTPBR";
            // 
            // PRI_oPnlF
            // 
            resources.ApplyResources(this.PRI_oPnlF, "PRI_oPnlF");
            this.PRI_oPnlF.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlF.Visible = false;
            this.PRI_oPnlF.Name = "PRI_oPnlF";
            // 
            // PRI_oTm
            // 
            this.PRI_oTm.Interval = 500;
            this.PRI_oTm.Tick += new System.EventHandler(this.TmTick);
            // 
            // PRI_oTs
            // 
            this.PRI_oTs.Angle = 90;
            resources.ApplyResources(this.PRI_oTs, "PRI_oTs");
            this.PRI_oTs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oTs.Size = new System.Drawing.Size(600, 22);
            this.PRI_oTs.BellShape = false;
            this.PRI_oTs.BorderColor = System.Drawing.Color.LightGray;
            this.PRI_oTs.DividerColor = System.Drawing.Color.Gainsboro;
            this.PRI_oTs.GradientBottomColor = System.Drawing.Color.LightGray;
            this.PRI_oTs.GradientTopColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oTsOrder,
            this.PRI_oTsRMS,
            this.PRI_oTsPrice,
            this.PRI_oTsHistory,
            this.PRI_oTsInd,
            this.PRI_oTsMode,
            this.PRI_oTsInfo,
            this.PRI_oTsTime});
            this.PRI_oTs.ManualRepaint = false;
            this.PRI_oTs.Name = "PRI_oTs";
            this.PRI_oTs.SizingGrip = false;
            // 
            // PRI_oTsOrder
            // 
            this.PRI_oTsOrder.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsOrder, "PRI_oTsOrder");
            this.PRI_oTsOrder.AutoSize = false;
            this.PRI_oTsOrder.Size = new System.Drawing.Size(18, 17);
            this.PRI_oTsOrder.Name = "PRI_oTsOrder";
            this.PRI_oTsOrder.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsRMS
            // 
            this.PRI_oTsRMS.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsRMS, "PRI_oTsRMS");
            this.PRI_oTsRMS.AutoSize = false;
            this.PRI_oTsRMS.Size = new System.Drawing.Size(18, 17);
            this.PRI_oTsRMS.Name = "PRI_oTsRMS";
            this.PRI_oTsRMS.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsPrice
            // 
            this.PRI_oTsPrice.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsPrice, "PRI_oTsPrice");
            this.PRI_oTsPrice.AutoSize = false;
            this.PRI_oTsPrice.Size = new System.Drawing.Size(18, 17);
            this.PRI_oTsPrice.Name = "PRI_oTsPrice";
            this.PRI_oTsPrice.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsHistory
            // 
            this.PRI_oTsHistory.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsHistory, "PRI_oTsHistory");
            this.PRI_oTsHistory.AutoSize = false;
            this.PRI_oTsHistory.Size = new System.Drawing.Size(18, 17);
            this.PRI_oTsHistory.Name = "PRI_oTsHistory";
            this.PRI_oTsHistory.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsInd
            // 
            this.PRI_oTsInd.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsInd, "PRI_oTsInd");
            this.PRI_oTsInd.AutoSize = false;
            this.PRI_oTsInd.Size = new System.Drawing.Size(18, 17);
            this.PRI_oTsInd.Visible = false;
            this.PRI_oTsInd.Name = "PRI_oTsInd";
            this.PRI_oTsInd.Paint += new System.Windows.Forms.PaintEventHandler(this.LblStatusPaint);
            // 
            // PRI_oTsMode
            // 
            this.PRI_oTsMode.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsMode.Name = "PRI_oTsMode";
            // 
            // PRI_oTsInfo
            // 
            this.PRI_oTsInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.PRI_oTsInfo, "PRI_oTsInfo");
            this.PRI_oTsInfo.Size = new System.Drawing.Size(100, 17);
            this.PRI_oTsInfo.MinWidth = 0;
            this.PRI_oTsInfo.Name = "PRI_oTsInfo";
            this.PRI_oTsInfo.Spring = true;
            this.PRI_oTsInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_InfoPaint);
            // 
            // PRI_oTsTime
            // 
            resources.ApplyResources(this.PRI_oTsTime, "PRI_oTsTime");
            this.PRI_oTsTime.AutoSize = false;
            this.PRI_oTsTime.Size = new System.Drawing.Size(80, 17);
            this.PRI_oTsTime.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oTsTime.Name = "PRI_oTsTime";
            this.PRI_oTsTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TsTimeMouseDown);
            this.PRI_oTsTime.MouseEnter += new System.EventHandler(this.TsTimeMouseEnter);
            this.PRI_oTsTime.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_TimePaint);
            // 
            // PRI_oImgStatus
            // 
            this.PRI_oImgStatus.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.PRI_oImgStatus, "PRI_oImgStatus");
            this.PRI_oImgStatus.ImageSize = new System.Drawing.Size(16, 16);
            this.PRI_oImgStatus.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oTmResize
            // 
            this.PRI_oTmResize.Interval = 200;
            this.PRI_oTmResize.Tick += new System.EventHandler(this.TmResizeTick);
            // 
            // PRI_oTmTime
            // 
            this.PRI_oTmTime.Tick += new System.EventHandler(this.TmTimeTick);
            // 
            // PRI_oCSVTmTickTimer
            // 
            this.PRI_oCSVTmTickTimer.Interval = 1000;
            this.PRI_oCSVTmTickTimer.Tick += new System.EventHandler(this.CSVTmTickTimerTick);
            // 
            // PRI_oTip
            // 
            this.PRI_oTip.ShowAlways = true;
            // 
            // PRI_oMnuSync
            // 
            this.PRI_oMnuSync.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuSyncTime});
            this.PRI_oMnuSync.Name = "PRI_oMnuSync";
            resources.ApplyResources(this.PRI_oMnuSync, "PRI_oMnuSync");
            // 
            // PRI_oMnuSyncTime
            // 
            this.PRI_oMnuSyncTime.Name = "PRI_oMnuSyncTime";
            resources.ApplyResources(this.PRI_oMnuSyncTime, "PRI_oMnuSyncTime");
            this.PRI_oMnuSyncTime.Text = "Sync Clock with Server";
            this.PRI_oMnuSyncTime.Click += new System.EventHandler(this.MnuSyncTimeClick);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.PRI_oTs);
            this.Controls.Add(this.PRI_oSbMain);
            this.Controls.Add(this.PRI_oPnlF);
            this.Controls.Add(this.PRI_oLblPBO);
            this.Controls.Add(this.PRI_oLblTPBR);
            this.Controls.Add(this.PRI_oPnlTop);
            this.Name = "SavableForm";
            this.Activated += new System.EventHandler(this.FrmActivated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Closed += new System.EventHandler(this.FrmClosed);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResizeBegin += new System.EventHandler(this.FrmResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.FrmResizeEnd);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            this.PRI_oPnlHeader.ResumeLayout(false);
            this.PRI_oPnlSearch.ResumeLayout(false);
            this.PRI_oPnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            this.PRI_oTs.ResumeLayout(false);
            this.PRI_oTs.PerformLayout();
            this.PRI_oMnuSync.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Panel PRI_oPnlTop;
        private System.Windows.Forms.Panel PRI_oPnlEnd;
        protected System.Windows.Forms.Panel PRI_oPnlToolbar;
        protected System.Windows.Forms.ToolBar PRI_oTbSettings;
        private System.Windows.Forms.ToolBarButton PRI_oTbnRelease;
        private System.Windows.Forms.ToolBarButton PRI_oTbnSaveSettings;
        private System.Windows.Forms.ContextMenu PRI_oMnuSave;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveThis;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveNamedWindow;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveTemplate;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveWindowAs;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep11;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveWindow;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep41;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSetAsDefaultTemplate;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep47;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCopyImage;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveImage;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep40;
        private com.welteno.gallero.MenuItemEx PRI_oMnuPrint;
        private System.Windows.Forms.ToolBarButton PRI_oTbnDefaultSettings;
        private System.Windows.Forms.ToolBarButton PRI_oTbnClone;
        private System.Windows.Forms.ToolBarButton PRI_oTbnGridFont;
        private System.Windows.Forms.ContextMenu PRI_oMnuGridProps;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGridFont;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep9;
        private com.welteno.gallero.MenuItemEx PRI_oMnuFScreen2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep61;
        private com.welteno.gallero.MenuItemEx PRI_oMnuHideBanner;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep81;
        private com.welteno.gallero.MenuItemEx PRI_oMnuOnTop;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep79;
        private com.welteno.gallero.MenuItemEx PRI_oMnuTitle;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep13;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGridColor;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGdBackColor;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep10;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGridLines;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSeparators1;
        private System.Windows.Forms.ToolBarButton PRI_oTbnExport;
        private System.Windows.Forms.ContextMenu PRI_oMnuExport;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCSV;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep23;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCSVTm;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep111;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSpreadSheet;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSpreadSheetCrossRef;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep115;
        private com.welteno.gallero.MenuItemEx PRI_oMnuOpenSpreadsheet;
        private System.Windows.Forms.MenuItem PRI_oMnuStreamName;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep116;
        private com.welteno.gallero.MenuItemEx PRI_oMnuPauseStreaming;
        protected System.Windows.Forms.Panel PRI_oPnlHeader;
        private System.Windows.Forms.Panel PRI_oPnlSearch;
        protected com.welteno.gallero.LinkLabelEx PRI_oLblSearchClose;
        private System.Windows.Forms.Button PRI_oBnSearchAfter;
        private System.Windows.Forms.Button PRI_oBnSearchBefore;
        private com.welteno.gallero.TextBoxEx PRI_oTxtSearch;
        protected System.Windows.Forms.ImageList PRI_oImTbButtons;
        protected System.Windows.Forms.ContextMenu PRI_oMnuTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuReleaseWindow;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveSettings;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveThis1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveNamedWindow1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveTemplate1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveWindowAs1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep12;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveWindow1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep42;
        private com.welteno.gallero.MenuItemEx PRI_oMnuDefaultSettings1;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep45;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCopyWindow2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSaveWindow2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep43;
        private com.welteno.gallero.MenuItemEx PRI_oMnuPrint2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuResetToDefault;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep46;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCloneWindow;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep5;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGridFontTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuFontTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep14;
        private com.welteno.gallero.MenuItemEx PRI_oMnuFScreen;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep3;
        private com.welteno.gallero.MenuItemEx PRI_oMnuHideBanner2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep82;
        private com.welteno.gallero.MenuItemEx PRI_oMnuOnTop2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep80;
        private com.welteno.gallero.MenuItemEx PRI_oMnuTitleTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep16;
        private com.welteno.gallero.MenuItemEx PRI_oMnuForeColorTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuBackColorTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep15;
        private com.welteno.gallero.MenuItemEx PRI_oMnuGridLines2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSeparators2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep4;
        private com.welteno.gallero.MenuItemEx PRI_oMnuExportAsCSV;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCSVTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnu26;
        private com.welteno.gallero.MenuItemEx PRI_oMnuCSVTmTool;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep112;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSpreadSheet2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSpreadSheetCrossRef2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep114;
        private com.welteno.gallero.MenuItemEx PRI_oMnuOpenSpreadsheet2;
        private System.Windows.Forms.MenuItem PRI_oMnuStreamName2;
        private com.welteno.gallero.MenuItemEx PRI_oMnuSep117;
        private com.welteno.gallero.MenuItemEx PRI_oMnuPauseStreaming2;
        protected com.welteno.gallero.ProgressStatus PRI_oSbMain;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpINT;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpRMS;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpBRD;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpDiv;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpText;
        protected System.Windows.Forms.Label PRI_oLblPBO;
        protected System.Windows.Forms.Label PRI_oLblTPBR;
        private System.Windows.Forms.Panel PRI_oPnlF;
        private System.Windows.Forms.Timer PRI_oTm;
        protected com.welteno.gallero.StatusStripEx PRI_oTs;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsOrder;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsRMS;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsPrice;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsHistory;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsInd;
        private ToolStripStatusLabelEx PRI_oTsInfo;
        private System.Windows.Forms.ToolStripStatusLabel PRI_oTsTime;
        private System.Windows.Forms.ImageList PRI_oImgStatus;
        private System.Windows.Forms.Timer PRI_oTmResize;
        private System.Windows.Forms.Timer PRI_oTmTime;
        private System.Windows.Forms.ToolTip PRI_oTip;
        private System.Windows.Forms.ContextMenuStrip PRI_oMnuSync;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSyncTime;
        private Bitmap PRI_oBmOmne;
        private Bitmap PRI_oBmWelteno;
        protected SaveSettingsSolo PRI_oSaveSettingsSolo;
        private StatusBarPanel PRI_oSbpInfo;
        private Point PRI_oSvLocation;
        protected com.prideren.omne.om.OMRequest PRI_oRequest;
        protected System.Windows.Forms.ToolStripStatusLabel PRI_oTsMode;
        protected bool PRI_bSeparators;
        protected bool PRI_bCloseButton;
        private bool? PRI_bAttachDetach_Override;
        private bool PRI_bAttached;
        private bool PRI_bCanResize;
        private bool PRI_bCanColResize;
        protected System.Windows.Forms.FormWindowState PRI_oWindowState;
        private System.Collections.Hashtable PRI_oMenuItems = new System.Collections.Hashtable();
        private System.Drawing.Rectangle PRI_oRestoreBounds;
        private System.Windows.Forms.StatusBarPanel PRI_oSbpDivAbs;
        protected string PRI_sSaveKey;
        protected string PRI_sTitle;
        protected bool PRI_bTitleUserDefined;
        private string PRI_sCSVTmFileName;
        private bool PRI_bCSVTmAppend;
        private bool PRI_bCSVTmByTick;
        protected int PRI_iCSVTmTickPeriod;
        private bool PRI_bCSVTmDaily;
        private int PRI_iCSVTmDailySpan;
        private Days PRI_oCSVTmDays;
        private SvGridDataPos PRI_oGdData;
        private bool PRI_bContained;
        private bool PRI_bSvFullScreen;
        private int PRI_iSvFScreenIndex;
        private bool PRI_bRemovable = true;
        private List<GridEx> PRI_oGrids = new List<GridEx>();
        private GridEx PRI_oFxGrid;
        protected bool PRI_bWatchRemoved;
        protected bool PRI_bLoaded;
        protected int PRI_iTotalCol;
        private bool PRI_bSubscribedToSave;
        private System.Windows.Forms.Timer PRI_oCSVTmTickTimer;
        protected bool PRI_bFullScreen;
        private int PRI_iFScreenIndex;
        private System.Windows.Forms.Control PRI_oGridParent;
        private ImageOp PRI_ImageOp;
        private bool PRI_bCSVTmTickAvailable;
        private bool PRI_bHideBanner;
        private int PRI_iCSVTmTickPeriodCurr;
        protected int PRI_iLEDWidth;
        protected bool PRI_bIsSvSDataExists;
        private bool PRI_bSupressWinParams;
        private WindowPlacement PRI_oWndPlacement;
        private System.Drawing.Size PRI_oSvSize;
        private bool PRI_bSnapped;
        private int PRI_iPauseStreamId = -1;
        private string PRI_sTime;
        protected System.Windows.Forms.StatusBarPanel PRI_oSbpHIS;
        protected int PRI_iLEDWidthOrg;
        private bool PRI_bInfo;
        private int PRI_iInfo;
        private string PRI_sInfo = string.Empty;
        protected string PRI_sWindowCount;
        private TabContainer PRI_oContainerForm;
        private string PRI_sThisKey;
    }
}
