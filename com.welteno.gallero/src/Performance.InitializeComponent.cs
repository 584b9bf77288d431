using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{

  public partial class Performance : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
  {
    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Performance));
      this.PRI_oGrid = new GridEx();
      this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
      this.PRI_oPnlPNL = new PanelWithBorder();
      this.PRI_oLblFetch = new System.Windows.Forms.Label();
      this.PRI_oPnlGet = new PanelWithBorder();
      this.PRI_oDtpTo = new TimeControlDate();
      this.PRI_oDtpFrom = new TimeControlDate();
      this.PRI_oChkTo = new System.Windows.Forms.CheckBox();
      this.PRI_oChkFrom = new System.Windows.Forms.CheckBox();
      this.PRI_oRdFreeze = new System.Windows.Forms.RadioButton();
      this.PRI_oRdFreezeAt = new System.Windows.Forms.RadioButton();
      this.PRI_oLblBxt = new System.Windows.Forms.Label();
      this.PRI_oBnGet = new System.Windows.Forms.Button();
      this.PRI_oLblMsg = new System.Windows.Forms.Label();
      this.PRI_oChkRMSActive = new System.Windows.Forms.CheckBox();
      this.PRI_oBnAlertSettings = new System.Windows.Forms.Button();
      this.PRI_oBnPullIB = new System.Windows.Forms.Button();
      this.PRI_oLblWSellQty = new System.Windows.Forms.Label();
      this.PRI_oLblWSellQtyC = new System.Windows.Forms.Label();
      this.PRI_oLblWBuyQty = new System.Windows.Forms.Label();
      this.PRI_oLblWBuyQtyC = new System.Windows.Forms.Label();
      this.PRI_oLblSellExp = new System.Windows.Forms.Label();
      this.PRI_oLblBuyExp = new System.Windows.Forms.Label();
      this.PRI_oLblLimitStatus = new System.Windows.Forms.Label();
      this.PRI_oLblSellLimit = new System.Windows.Forms.Label();
      this.PRI_oLblBuyLimit = new System.Windows.Forms.Label();
      this.PRI_oLblSellExpC = new System.Windows.Forms.Label();
      this.PRI_oLblBuyExpC = new System.Windows.Forms.Label();
      this.PRI_oLblLimitStatusC = new System.Windows.Forms.Label();
      this.PRI_oLblSellLimitC = new System.Windows.Forms.Label();
      this.PRI_oLblBuyLimitC = new System.Windows.Forms.Label();
      this.PRI_oLblIBExposure = new LinkLabelEx();
      this.PRI_oCbAlertBy = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oLblAlert = new System.Windows.Forms.Label();
      this.PRI_oPnlText = new System.Windows.Forms.Panel();
      this.PRI_oTxtGrey = new System.Windows.Forms.TextBox();
      this.PRI_oTxtGreen = new System.Windows.Forms.TextBox();
      this.PRI_oTxtRed = new System.Windows.Forms.TextBox();
      this.PRI_oTxtYellow = new System.Windows.Forms.TextBox();
      this.PRI_oPnlAcc = new PanelWithBorder();
      this.PRI_oBnSelAccounts = new System.Windows.Forms.Button();
      this.PRI_oCbIBCover = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oCbIB = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oLblFilterAcc = new LinkLabelEx();
      this.PRI_oLblIBNameCover = new System.Windows.Forms.Label();
      this.PRI_oLblIB = new System.Windows.Forms.Label();
      this.radioButton1 = new System.Windows.Forms.RadioButton();
      this.radioButton2 = new System.Windows.Forms.RadioButton();
      this.PRI_oCbAccounts = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oBnAccountFilter = new System.Windows.Forms.Button();
      this.PRI_oLblGetMore = new LinkLabelEx();
      this.PRI_oMnuAccProps = new com.welteno.gallero.ContextMenuStripEx(this.components);
      this.PRI_oMnuEditRiskParameters = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSetRiskTemplate = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep24 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuEditCashOnHand = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuViewAO = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuViewPositions = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuOH = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep7 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuManualRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep54 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuOpenOB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuEquityOptions = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuOpenOpB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuStrat = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuEqStrat = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep52 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPlaceOrder = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep6 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPullAllOrders = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep53 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPullAllExit = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuSep4 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
      this.PRI_oPnlIB = new System.Windows.Forms.Panel();
      this.PRI_oMnuIB = new com.welteno.gallero.ContextMenuStripEx(this.components);
      this.PRI_oMnuIBRisk = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep25 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuCashOnHand = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep22 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuEnforceIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPullAllIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep23 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oTbnRetrieveTemplate = new System.Windows.Forms.ToolBarButton();
      this.PRI_oMnuAlertSettings = new com.welteno.gallero.ContextMenuStripEx(this.components);
      this.PRI_oMnuAL = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuAB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuAM = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuQL = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuOPL = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuPL = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepAlert = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuAll = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuNone = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oSpr2 = new System.Windows.Forms.Splitter();
      this.PRI_oPnlFillControl = new PanelWithBorder();
      this.PRI_oLblFills = new System.Windows.Forms.Label();
      this.PRI_oPnlFillsC = new System.Windows.Forms.Panel();
      this.PRI_oLblDownArrow = new LabelEx();
      this.PRI_oTmOnce = new System.Windows.Forms.Timer(this.components);
      this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
      this.labelEx1 = new LabelEx();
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
      this.PRI_oPnlGet.SuspendLayout();
      this.PRI_oPnlText.SuspendLayout();
      this.PRI_oPnlAcc.SuspendLayout();
      this.PRI_oMnuAccProps.SuspendLayout();
      this.PRI_oMnuIB.SuspendLayout();
      this.PRI_oMnuAlertSettings.SuspendLayout();
      this.PRI_oPnlFillControl.SuspendLayout();
      this.PRI_oPnlFillsC.SuspendLayout();
      this.PRI_oPnlBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oTbSettings
      this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnRetrieveTemplate});
      this.PRI_oTbSettings.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F);
      this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
      this.PRI_oTbSettings.Size = new System.Drawing.Size(364, 42);
      // 
      // PRI_oImTbButtons
      this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
      this.PRI_oImTbButtons.Images.SetKeyName(0, "");
      this.PRI_oImTbButtons.Images.SetKeyName(1, "");
      this.PRI_oImTbButtons.Images.SetKeyName(2, "");
      this.PRI_oImTbButtons.Images.SetKeyName(3, "");
      this.PRI_oImTbButtons.Images.SetKeyName(4, "");
      // 
      // PRI_oPnlTop
      this.PRI_oPnlTop.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F);
      this.PRI_oPnlTop.Size = new System.Drawing.Size(1262, 40);
      // 
      // PRI_oPnlToolbar
      this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
      this.PRI_oPnlToolbar.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F);
      this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
      this.PRI_oPnlToolbar.Size = new System.Drawing.Size(930, 40);
      // 
      // PRI_oPnlHeader
      this.PRI_oPnlHeader.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F);
      this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
      // 
      // PRI_oSbMain
      this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F);
      this.PRI_oSbMain.Location = new System.Drawing.Point(0, 650);
      this.PRI_oSbMain.Size = new System.Drawing.Size(1262, 22);
      // 
      // PRI_oSbpINT
      this.PRI_oSbpINT.Width = 58;
      // 
      // PRI_oSbpBRD
      this.PRI_oSbpBRD.Width = 55;
      // 
      // PRI_oSbpRMS
      this.PRI_oSbpRMS.Width = 51;
      // 
      // PRI_oSbpText
      this.PRI_oSbpText.Width = 1052;
      // 
      // PRI_oLblPBO
      this.PRI_oLblPBO.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F, System.Drawing.FontStyle.Bold);
      this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 398);
      // 
      // PRI_oLblTPBR
      this.PRI_oLblTPBR.Font = new System.Drawing.Font("Trebuchet MS", 6.628205F, System.Drawing.FontStyle.Bold);
      this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 397);
      // 
      // PRI_oLblSearchClose
      this.PRI_oLblSearchClose.Font = new System.Drawing.Font("Trebuchet MS", 9.038462F, System.Drawing.FontStyle.Bold);
      this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
      this.PRI_oLblSearchClose.Size = new System.Drawing.Size(11, 19);
      // 
      // PRI_oSbpHIS
      this.PRI_oSbpHIS.Width = 42;
      // 
      // PRI_oGrid
      this.PRI_oGrid.AttachToData = true;
      this.PRI_oGrid.ColumnMax = 0;
      this.PRI_oGrid.ColumnZero = 0;
      this.PRI_oGrid.CustomRowThumb = false;
      this.PRI_oGrid.AllowDrop = true;
      this.PRI_oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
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
      this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 202);
      this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
      this.PRI_oPnlGrid.Size = new System.Drawing.Size(1262, 392);
      this.PRI_oPnlGrid.TabIndex = 0;
      // 
      // PRI_oPnlPNL
      this.PRI_oPnlPNL.Angle = 90;
      this.PRI_oPnlPNL.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oPnlPNL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlPNL.BackgroundImage")));
      this.PRI_oPnlPNL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlPNL.BellShape = false;
      this.PRI_oPnlPNL.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblFetch);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oPnlGet);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblMsg);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oChkRMSActive);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oBnAlertSettings);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oBnPullIB);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblWSellQty);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblWSellQtyC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblWBuyQty);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblWBuyQtyC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblSellExp);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblBuyExp);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblLimitStatus);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblSellLimit);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblBuyLimit);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblSellExpC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblBuyExpC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblLimitStatusC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblSellLimitC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblBuyLimitC);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblIBExposure);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oCbAlertBy);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblAlert);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oPnlText);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oPnlAcc);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblGetMore);
      this.PRI_oPnlPNL.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlPNL.GradientColor1 = System.Drawing.Color.Black;
      this.PRI_oPnlPNL.GradientColor2 = System.Drawing.Color.Black;
      this.PRI_oPnlPNL.Location = new System.Drawing.Point(0, 40);
      this.PRI_oPnlPNL.ManualRepaint = false;
      this.PRI_oPnlPNL.Name = "PRI_oPnlPNL";
      this.PRI_oPnlPNL.Size = new System.Drawing.Size(1262, 75);
      this.PRI_oPnlPNL.TabIndex = 1;
      // 
      // PRI_oLblFetch
      this.PRI_oLblFetch.AutoSize = true;
      this.PRI_oLblFetch.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblFetch.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblFetch.Location = new System.Drawing.Point(684, 8);
      this.PRI_oLblFetch.Name = "PRI_oLblFetch";
      this.PRI_oLblFetch.Size = new System.Drawing.Size(63, 16);
      this.PRI_oLblFetch.TabIndex = 25;
      this.PRI_oLblFetch.Text = "Trade Date";
      // 
      // PRI_oPnlGet
      this.PRI_oPnlGet.Angle = 90;
      this.PRI_oPnlGet.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlGet.BellShape = false;
      this.PRI_oPnlGet.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PRI_oPnlGet.Controls.Add(this.PRI_oLblBxt);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oDtpTo);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oDtpFrom);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oChkTo);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oChkFrom);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oRdFreeze);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oRdFreezeAt);
      this.PRI_oPnlGet.Controls.Add(this.PRI_oBnGet);
      this.PRI_oPnlGet.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGet.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGet.Location = new System.Drawing.Point(679, 16);
      this.PRI_oPnlGet.ManualRepaint = false;
      this.PRI_oPnlGet.Name = "PRI_oPnlGet";
      this.PRI_oPnlGet.Size = new System.Drawing.Size(387, 46);
      this.PRI_oPnlGet.TabIndex = 186;
      // 
      // PRI_oDtpTo
      this.PRI_oDtpTo.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtpTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtpTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtpTo.Location = new System.Drawing.Point(213, 12);
      this.PRI_oDtpTo.Name = "PRI_oDtpTo";
      this.PRI_oDtpTo.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtpTo.Size = new System.Drawing.Size(100, 26);
      this.PRI_oDtpTo.TabIndex = 38;
      // 
      // PRI_oDtpFrom
      this.PRI_oDtpFrom.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtpFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtpFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtpFrom.Location = new System.Drawing.Point(67, 12);
      this.PRI_oDtpFrom.Name = "PRI_oDtpFrom";
      this.PRI_oDtpFrom.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtpFrom.Size = new System.Drawing.Size(100, 26);
      this.PRI_oDtpFrom.TabIndex = 37;
      // 
      // PRI_oChkTo
      this.PRI_oChkTo.AutoSize = true;
      this.PRI_oChkTo.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkTo.Checked = true;
      this.PRI_oChkTo.CheckState = System.Windows.Forms.CheckState.Checked;
      this.PRI_oChkTo.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkTo.Location = new System.Drawing.Point(176, 16);
      this.PRI_oChkTo.Name = "PRI_oChkTo";
      this.PRI_oChkTo.Size = new System.Drawing.Size(38, 17);
      this.PRI_oChkTo.TabIndex = 189;
      this.PRI_oChkTo.Text = "To";
      this.PRI_oChkTo.UseVisualStyleBackColor = false;
      this.PRI_oChkTo.CheckedChanged += new System.EventHandler(this.ChkToChanged);
      // 
      // PRI_oChkFrom
      this.PRI_oChkFrom.AutoSize = true;
      this.PRI_oChkFrom.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkFrom.Checked = true;
      this.PRI_oChkFrom.CheckState = System.Windows.Forms.CheckState.Checked;
      this.PRI_oChkFrom.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkFrom.Location = new System.Drawing.Point(17, 16);
      this.PRI_oChkFrom.Name = "PRI_oChkFrom";
      this.PRI_oChkFrom.Size = new System.Drawing.Size(52, 17);
      this.PRI_oChkFrom.TabIndex = 188;
      this.PRI_oChkFrom.Text = "From";
      this.PRI_oChkFrom.UseVisualStyleBackColor = false;
      this.PRI_oChkFrom.CheckedChanged += new System.EventHandler(this.ChkFromChanged);
      // 
      // PRI_oRdFreeze
      this.PRI_oRdFreeze.AutoSize = true;
      this.PRI_oRdFreeze.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdFreeze.ForeColor = System.Drawing.Color.White;
      this.PRI_oRdFreeze.Location = new System.Drawing.Point(203, 420);
      this.PRI_oRdFreeze.Name = "PRI_oRdFreeze";
      this.PRI_oRdFreeze.Size = new System.Drawing.Size(59, 17);
      this.PRI_oRdFreeze.TabIndex = 2;
      this.PRI_oRdFreeze.Text = "always";
      this.PRI_oRdFreeze.UseVisualStyleBackColor = false;
      // 
      // PRI_oRdFreezeAt
      this.PRI_oRdFreezeAt.AutoSize = true;
      this.PRI_oRdFreezeAt.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdFreezeAt.ForeColor = System.Drawing.Color.White;
      this.PRI_oRdFreezeAt.Location = new System.Drawing.Point(84, 422);
      this.PRI_oRdFreezeAt.Name = "PRI_oRdFreezeAt";
      this.PRI_oRdFreezeAt.Size = new System.Drawing.Size(88, 17);
      this.PRI_oRdFreezeAt.TabIndex = 3;
      this.PRI_oRdFreezeAt.Text = "beginning at";
      this.PRI_oRdFreezeAt.UseVisualStyleBackColor = false;
      // 
      // PRI_oLblBxt
      this.PRI_oLblBxt.AutoSize = true;
      this.PRI_oLblBxt.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblBxt.Location = new System.Drawing.Point(173, 17);
      this.PRI_oLblBxt.Name = "PRI_oLblBxt";
      this.PRI_oLblBxt.Size = new System.Drawing.Size(16, 16);
      this.PRI_oLblBxt.TabIndex = 39;
      this.PRI_oLblBxt.Text = "—";
      // 
      // PRI_oBnGet
      this.PRI_oBnGet.BackColor = System.Drawing.Color.DodgerBlue;
      this.PRI_oBnGet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnGet.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oBnGet.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnGet.Location = new System.Drawing.Point(307, 12);
      this.PRI_oBnGet.Name = "PRI_oBnGet";
      this.PRI_oBnGet.Size = new System.Drawing.Size(64, 26);
      this.PRI_oBnGet.TabIndex = 26;
      this.PRI_oBnGet.Text = "&Fetch";
      this.PRI_oBnGet.UseVisualStyleBackColor = false;
      this.PRI_oBnGet.Click += new System.EventHandler(this.BnGetClick);
      // 
      // PRI_oLblMsg
      this.PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMsg.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblMsg.Location = new System.Drawing.Point(1080, 38);
      this.PRI_oLblMsg.Name = "PRI_oLblMsg";
      this.PRI_oLblMsg.Size = new System.Drawing.Size(103, 18);
      this.PRI_oLblMsg.TabIndex = 187;
      this.PRI_oLblMsg.Text = "Loading...";
      this.PRI_oLblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblMsg.Visible = false;
      // 
      // PRI_oChkRMSActive
      this.PRI_oChkRMSActive.AutoSize = true;
      this.PRI_oChkRMSActive.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkRMSActive.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkRMSActive.Location = new System.Drawing.Point(366, 112);
      this.PRI_oChkRMSActive.Name = "PRI_oChkRMSActive";
      this.PRI_oChkRMSActive.Size = new System.Drawing.Size(156, 17);
      this.PRI_oChkRMSActive.TabIndex = 88;
      this.PRI_oChkRMSActive.Text = "Show RMS Active Accounts";
      this.PRI_oChkRMSActive.UseVisualStyleBackColor = false;
      this.PRI_oChkRMSActive.Visible = false;
      this.PRI_oChkRMSActive.Click += new System.EventHandler(this.ChkRMSActiveClick);
      // 
      // PRI_oBnAlertSettings
      this.PRI_oBnAlertSettings.Location = new System.Drawing.Point(586, 108);
      this.PRI_oBnAlertSettings.Name = "PRI_oBnAlertSettings";
      this.PRI_oBnAlertSettings.Size = new System.Drawing.Size(105, 26);
      this.PRI_oBnAlertSettings.TabIndex = 0;
      this.PRI_oBnAlertSettings.Text = "Alert Me By";
      this.PRI_oBnAlertSettings.UseVisualStyleBackColor = true;
      this.PRI_oBnAlertSettings.Visible = false;
      this.PRI_oBnAlertSettings.Click += new System.EventHandler(this.BnAlertByClick);
      // 
      // PRI_oBnPullIB
      this.PRI_oBnPullIB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnPullIB.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnPullIB.Image")));
      this.PRI_oBnPullIB.Location = new System.Drawing.Point(6, 91);
      this.PRI_oBnPullIB.Name = "PRI_oBnPullIB";
      this.PRI_oBnPullIB.Size = new System.Drawing.Size(22, 22);
      this.PRI_oBnPullIB.TabIndex = 87;
      this.PRI_oBnPullIB.Visible = false;
      this.PRI_oBnPullIB.Click += new System.EventHandler(this.BnPullIBClick);
      // 
      // PRI_oLblWSellQty
      this.PRI_oLblWSellQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWSellQty.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWSellQty.Location = new System.Drawing.Point(522, 109);
      this.PRI_oLblWSellQty.Name = "PRI_oLblWSellQty";
      this.PRI_oLblWSellQty.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblWSellQty.TabIndex = 86;
      this.PRI_oLblWSellQty.Text = "0";
      this.PRI_oLblWSellQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWSellQtyC
      this.PRI_oLblWSellQtyC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWSellQtyC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWSellQtyC.Location = new System.Drawing.Point(516, 145);
      this.PRI_oLblWSellQtyC.Name = "PRI_oLblWSellQtyC";
      this.PRI_oLblWSellQtyC.Size = new System.Drawing.Size(74, 30);
      this.PRI_oLblWSellQtyC.TabIndex = 85;
      this.PRI_oLblWSellQtyC.Text = "Working Sell Qty";
      this.PRI_oLblWSellQtyC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWBuyQty
      this.PRI_oLblWBuyQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWBuyQty.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWBuyQty.Location = new System.Drawing.Point(440, 109);
      this.PRI_oLblWBuyQty.Name = "PRI_oLblWBuyQty";
      this.PRI_oLblWBuyQty.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblWBuyQty.TabIndex = 84;
      this.PRI_oLblWBuyQty.Text = "0";
      this.PRI_oLblWBuyQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWBuyQtyC
      this.PRI_oLblWBuyQtyC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWBuyQtyC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWBuyQtyC.Location = new System.Drawing.Point(434, 145);
      this.PRI_oLblWBuyQtyC.Name = "PRI_oLblWBuyQtyC";
      this.PRI_oLblWBuyQtyC.Size = new System.Drawing.Size(72, 30);
      this.PRI_oLblWBuyQtyC.TabIndex = 83;
      this.PRI_oLblWBuyQtyC.Text = "Working Buy Qty";
      this.PRI_oLblWBuyQtyC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellExp
      this.PRI_oLblSellExp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellExp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellExp.Location = new System.Drawing.Point(360, 109);
      this.PRI_oLblSellExp.Name = "PRI_oLblSellExp";
      this.PRI_oLblSellExp.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblSellExp.TabIndex = 82;
      this.PRI_oLblSellExp.Text = "0";
      this.PRI_oLblSellExp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyExp
      this.PRI_oLblBuyExp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyExp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyExp.Location = new System.Drawing.Point(280, 109);
      this.PRI_oLblBuyExp.Name = "PRI_oLblBuyExp";
      this.PRI_oLblBuyExp.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblBuyExp.TabIndex = 81;
      this.PRI_oLblBuyExp.Text = "0";
      this.PRI_oLblBuyExp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblLimitStatus
      this.PRI_oLblLimitStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblLimitStatus.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblLimitStatus.Location = new System.Drawing.Point(202, 109);
      this.PRI_oLblLimitStatus.Name = "PRI_oLblLimitStatus";
      this.PRI_oLblLimitStatus.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblLimitStatus.TabIndex = 80;
      this.PRI_oLblLimitStatus.Text = "0";
      this.PRI_oLblLimitStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellLimit
      this.PRI_oLblSellLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellLimit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellLimit.Location = new System.Drawing.Point(130, 109);
      this.PRI_oLblSellLimit.Name = "PRI_oLblSellLimit";
      this.PRI_oLblSellLimit.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblSellLimit.TabIndex = 79;
      this.PRI_oLblSellLimit.Text = "0";
      this.PRI_oLblSellLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyLimit
      this.PRI_oLblBuyLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyLimit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyLimit.Location = new System.Drawing.Point(48, 109);
      this.PRI_oLblBuyLimit.Name = "PRI_oLblBuyLimit";
      this.PRI_oLblBuyLimit.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblBuyLimit.TabIndex = 78;
      this.PRI_oLblBuyLimit.Text = "0";
      this.PRI_oLblBuyLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellExpC
      this.PRI_oLblSellExpC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellExpC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellExpC.Location = new System.Drawing.Point(348, 145);
      this.PRI_oLblSellExpC.Name = "PRI_oLblSellExpC";
      this.PRI_oLblSellExpC.Size = new System.Drawing.Size(76, 30);
      this.PRI_oLblSellExpC.TabIndex = 77;
      this.PRI_oLblSellExpC.Text = "Sell Exposure";
      this.PRI_oLblSellExpC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyExpC
      this.PRI_oLblBuyExpC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyExpC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyExpC.Location = new System.Drawing.Point(270, 145);
      this.PRI_oLblBuyExpC.Name = "PRI_oLblBuyExpC";
      this.PRI_oLblBuyExpC.Size = new System.Drawing.Size(76, 30);
      this.PRI_oLblBuyExpC.TabIndex = 76;
      this.PRI_oLblBuyExpC.Text = "Buy Exposure";
      this.PRI_oLblBuyExpC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblLimitStatusC
      this.PRI_oLblLimitStatusC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblLimitStatusC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblLimitStatusC.Location = new System.Drawing.Point(202, 145);
      this.PRI_oLblLimitStatusC.Name = "PRI_oLblLimitStatusC";
      this.PRI_oLblLimitStatusC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblLimitStatusC.TabIndex = 75;
      this.PRI_oLblLimitStatusC.Text = "Exposure Status";
      this.PRI_oLblLimitStatusC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellLimitC
      this.PRI_oLblSellLimitC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellLimitC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellLimitC.Location = new System.Drawing.Point(128, 145);
      this.PRI_oLblSellLimitC.Name = "PRI_oLblSellLimitC";
      this.PRI_oLblSellLimitC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblSellLimitC.TabIndex = 74;
      this.PRI_oLblSellLimitC.Text = "Max Sell Exposure";
      this.PRI_oLblSellLimitC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyLimitC
      this.PRI_oLblBuyLimitC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyLimitC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyLimitC.Location = new System.Drawing.Point(48, 145);
      this.PRI_oLblBuyLimitC.Name = "PRI_oLblBuyLimitC";
      this.PRI_oLblBuyLimitC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblBuyLimitC.TabIndex = 73;
      this.PRI_oLblBuyLimitC.Text = "Max Buy Exposure";
      this.PRI_oLblBuyLimitC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblIBExposure
      this.PRI_oLblIBExposure.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblIBExposure.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblIBExposure.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblIBExposure.Location = new System.Drawing.Point(715, 113);
      this.PRI_oLblIBExposure.Name = "PRI_oLblIBExposure";
      this.PRI_oLblIBExposure.ShowFocusRect = true;
      this.PRI_oLblIBExposure.Size = new System.Drawing.Size(102, 16);
      this.PRI_oLblIBExposure.TabIndex = 72;
      this.PRI_oLblIBExposure.TabStop = true;
      this.PRI_oLblIBExposure.Tag2 = null;
      this.PRI_oLblIBExposure.Text = "Show IB Summary";
      this.PRI_oLblIBExposure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblIBExposure.Visible = false;
      this.PRI_oLblIBExposure.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblIBExposure.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblIBExposureEnterPressed);
      this.PRI_oLblIBExposure.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblIBExposureMouseUp);
      // 
      // PRI_oCbAlertBy
      this.PRI_oCbAlertBy.AutoDropDown = true;
      this.PRI_oCbAlertBy.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbAlertBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAlertBy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbAlertBy.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oCbAlertBy.IsNullable = false;
      this.PRI_oCbAlertBy.Location = new System.Drawing.Point(632, 109);
      this.PRI_oCbAlertBy.MaxDropDownItems = 16;
      this.PRI_oCbAlertBy.Name = "PRI_oCbAlertBy";
      this.PRI_oCbAlertBy.Size = new System.Drawing.Size(136, 24);
      this.PRI_oCbAlertBy.TabIndex = 71;
      this.PRI_oCbAlertBy.Tag2 = null;
      this.PRI_oCbAlertBy.Visible = false;
      this.PRI_oCbAlertBy.SelectionChangeCommitted += new System.EventHandler(this.CbAlertByCommitted);
      // 
      // PRI_oLblAlert
      this.PRI_oLblAlert.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAlert.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblAlert.Location = new System.Drawing.Point(582, 113);
      this.PRI_oLblAlert.Name = "PRI_oLblAlert";
      this.PRI_oLblAlert.Size = new System.Drawing.Size(50, 14);
      this.PRI_oLblAlert.TabIndex = 70;
      this.PRI_oLblAlert.Text = "Alert By";
      this.PRI_oLblAlert.Visible = false;
      // 
      // PRI_oPnlText
      this.PRI_oPnlText.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtGrey);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtGreen);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtRed);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtYellow);
      this.PRI_oPnlText.Location = new System.Drawing.Point(360, 107);
      this.PRI_oPnlText.Name = "PRI_oPnlText";
      this.PRI_oPnlText.Size = new System.Drawing.Size(216, 28);
      this.PRI_oPnlText.TabIndex = 69;
      this.PRI_oPnlText.Visible = false;
      // 
      // PRI_oTxtGrey
      this.PRI_oTxtGrey.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oTxtGrey.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oTxtGrey.ForeColor = System.Drawing.Color.Black;
      this.PRI_oTxtGrey.Location = new System.Drawing.Point(164, 2);
      this.PRI_oTxtGrey.Multiline = true;
      this.PRI_oTxtGrey.Name = "PRI_oTxtGrey";
      this.PRI_oTxtGrey.ReadOnly = true;
      this.PRI_oTxtGrey.Size = new System.Drawing.Size(50, 24);
      this.PRI_oTxtGrey.TabIndex = 5;
      this.PRI_oTxtGrey.TabStop = false;
      this.PRI_oTxtGrey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // PRI_oTxtGreen
      this.PRI_oTxtGreen.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oTxtGreen.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oTxtGreen.ForeColor = System.Drawing.Color.Black;
      this.PRI_oTxtGreen.Location = new System.Drawing.Point(110, 2);
      this.PRI_oTxtGreen.Multiline = true;
      this.PRI_oTxtGreen.Name = "PRI_oTxtGreen";
      this.PRI_oTxtGreen.ReadOnly = true;
      this.PRI_oTxtGreen.Size = new System.Drawing.Size(50, 24);
      this.PRI_oTxtGreen.TabIndex = 4;
      this.PRI_oTxtGreen.TabStop = false;
      this.PRI_oTxtGreen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // PRI_oTxtRed
      this.PRI_oTxtRed.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oTxtRed.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oTxtRed.ForeColor = System.Drawing.Color.Black;
      this.PRI_oTxtRed.Location = new System.Drawing.Point(2, 2);
      this.PRI_oTxtRed.Multiline = true;
      this.PRI_oTxtRed.Name = "PRI_oTxtRed";
      this.PRI_oTxtRed.ReadOnly = true;
      this.PRI_oTxtRed.Size = new System.Drawing.Size(50, 24);
      this.PRI_oTxtRed.TabIndex = 2;
      this.PRI_oTxtRed.TabStop = false;
      this.PRI_oTxtRed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // PRI_oTxtYellow
      this.PRI_oTxtYellow.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oTxtYellow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oTxtYellow.ForeColor = System.Drawing.Color.Black;
      this.PRI_oTxtYellow.Location = new System.Drawing.Point(56, 2);
      this.PRI_oTxtYellow.Multiline = true;
      this.PRI_oTxtYellow.Name = "PRI_oTxtYellow";
      this.PRI_oTxtYellow.ReadOnly = true;
      this.PRI_oTxtYellow.Size = new System.Drawing.Size(50, 24);
      this.PRI_oTxtYellow.TabIndex = 3;
      this.PRI_oTxtYellow.TabStop = false;
      this.PRI_oTxtYellow.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // PRI_oPnlAcc
      this.PRI_oPnlAcc.Angle = 90;
      this.PRI_oPnlAcc.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlAcc.BellShape = false;
      this.PRI_oPnlAcc.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oBnSelAccounts);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oCbIBCover);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oCbIB);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oLblFilterAcc);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oLblIBNameCover);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oLblIB);
      this.PRI_oPnlAcc.Controls.Add(this.radioButton1);
      this.PRI_oPnlAcc.Controls.Add(this.radioButton2);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oCbAccounts);
      this.PRI_oPnlAcc.Controls.Add(this.PRI_oBnAccountFilter);
      this.PRI_oPnlAcc.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlAcc.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlAcc.Location = new System.Drawing.Point(12, 16);
      this.PRI_oPnlAcc.ManualRepaint = false;
      this.PRI_oPnlAcc.Name = "PRI_oPnlAcc";
      this.PRI_oPnlAcc.Size = new System.Drawing.Size(661, 47);
      this.PRI_oPnlAcc.TabIndex = 188;
      // 
      // PRI_oBnSelAccounts
      this.PRI_oBnSelAccounts.BackColor = System.Drawing.Color.Violet;
      this.PRI_oBnSelAccounts.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnSelAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oBnSelAccounts.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnSelAccounts.Location = new System.Drawing.Point(221, 12);
      this.PRI_oBnSelAccounts.Name = "PRI_oBnSelAccounts";
      this.PRI_oBnSelAccounts.Size = new System.Drawing.Size(111, 26);
      this.PRI_oBnSelAccounts.TabIndex = 91;
      this.PRI_oBnSelAccounts.Text = "&Select Accounts";
      this.PRI_oBnSelAccounts.UseVisualStyleBackColor = false;
      this.PRI_oBnSelAccounts.Click += new System.EventHandler(this.BnAccountFilterClick);
      // 
      // PRI_oCbIBCover
      this.PRI_oCbIBCover.AutoDropDown = true;
      this.PRI_oCbIBCover.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbIBCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbIBCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbIBCover.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oCbIBCover.IsNullable = false;
      this.PRI_oCbIBCover.Items.AddRange(new object[] {
            "ALL"});
      this.PRI_oCbIBCover.Location = new System.Drawing.Point(36, 13);
      this.PRI_oCbIBCover.MaxDropDownItems = 16;
      this.PRI_oCbIBCover.Name = "PRI_oCbIBCover";
      this.PRI_oCbIBCover.Size = new System.Drawing.Size(178, 24);
      this.PRI_oCbIBCover.Sorted = true;
      this.PRI_oCbIBCover.TabIndex = 89;
      this.PRI_oCbIBCover.Tag2 = null;
      this.PRI_oCbIBCover.Visible = false;
      // 
      // PRI_oCbIB
      this.PRI_oCbIB.AutoDropDown = true;
      this.PRI_oCbIB.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbIB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbIB.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oCbIB.IsNullable = false;
      this.PRI_oCbIB.Location = new System.Drawing.Point(36, 13);
      this.PRI_oCbIB.MaxDropDownItems = 16;
      this.PRI_oCbIB.Name = "PRI_oCbIB";
      this.PRI_oCbIB.Size = new System.Drawing.Size(178, 24);
      this.PRI_oCbIB.Sorted = true;
      this.PRI_oCbIB.TabIndex = 0;
      this.PRI_oCbIB.Tag2 = null;
      this.PRI_oCbIB.SelectionChangeCommitted += new System.EventHandler(this.CbIBSelectionComitted);
      // 
      // PRI_oLblFilterAcc
      this.PRI_oLblFilterAcc.AutoSize = true;
      this.PRI_oLblFilterAcc.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblFilterAcc.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblFilterAcc.LinkColor = System.Drawing.Color.DeepSkyBlue;
      this.PRI_oLblFilterAcc.Location = new System.Drawing.Point(180, 13);
      this.PRI_oLblFilterAcc.MinimumSize = new System.Drawing.Size(140, 18);
      this.PRI_oLblFilterAcc.Name = "PRI_oLblFilterAcc";
      this.PRI_oLblFilterAcc.ShowFocusRect = false;
      this.PRI_oLblFilterAcc.Size = new System.Drawing.Size(140, 18);
      this.PRI_oLblFilterAcc.TabIndex = 191;
      this.PRI_oLblFilterAcc.TabStop = true;
      this.PRI_oLblFilterAcc.Tag2 = null;
      this.PRI_oLblFilterAcc.Text = "Showing all accounts";
      this.PRI_oLblFilterAcc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblFilterAcc.Click += new System.EventHandler(this.BnAccountFilterClick);
      // 
      // PRI_oLblIBNameCover
      this.PRI_oLblIBNameCover.AutoSize = true;
      this.PRI_oLblIBNameCover.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblIBNameCover.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblIBNameCover.ForeColor = System.Drawing.Color.Orange;
      this.PRI_oLblIBNameCover.Location = new System.Drawing.Point(14, 12);
      this.PRI_oLblIBNameCover.Name = "PRI_oLblIBNameCover";
      this.PRI_oLblIBNameCover.Size = new System.Drawing.Size(14, 17);
      this.PRI_oLblIBNameCover.TabIndex = 191;
      this.PRI_oLblIBNameCover.Text = " ";
      this.PRI_oLblIBNameCover.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oLblIB
      this.PRI_oLblIB.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblIB.ForeColor = System.Drawing.Color.White;
      this.PRI_oLblIB.Location = new System.Drawing.Point(11, 13);
      this.PRI_oLblIB.Name = "PRI_oLblIB";
      this.PRI_oLblIB.Size = new System.Drawing.Size(25, 24);
      this.PRI_oLblIB.TabIndex = 1;
      this.PRI_oLblIB.Text = "IB";
      this.PRI_oLblIB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // radioButton1
      this.radioButton1.AutoSize = true;
      this.radioButton1.BackColor = System.Drawing.Color.Transparent;
      this.radioButton1.ForeColor = System.Drawing.Color.White;
      this.radioButton1.Location = new System.Drawing.Point(203, 420);
      this.radioButton1.Name = "radioButton1";
      this.radioButton1.Size = new System.Drawing.Size(59, 17);
      this.radioButton1.TabIndex = 2;
      this.radioButton1.Text = "always";
      this.radioButton1.UseVisualStyleBackColor = false;
      // 
      // radioButton2
      this.radioButton2.AutoSize = true;
      this.radioButton2.BackColor = System.Drawing.Color.Transparent;
      this.radioButton2.ForeColor = System.Drawing.Color.White;
      this.radioButton2.Location = new System.Drawing.Point(84, 422);
      this.radioButton2.Name = "radioButton2";
      this.radioButton2.Size = new System.Drawing.Size(88, 17);
      this.radioButton2.TabIndex = 3;
      this.radioButton2.Text = "beginning at";
      this.radioButton2.UseVisualStyleBackColor = false;
      // 
      // PRI_oCbAccounts
      this.PRI_oCbAccounts.AutoDropDown = true;
      this.PRI_oCbAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbAccounts.IsNullable = false;
      this.PRI_oCbAccounts.ItemHeight = 16;
      this.PRI_oCbAccounts.Items.AddRange(new object[] {
            " ALL"});
      this.PRI_oCbAccounts.Location = new System.Drawing.Point(221, 13);
      this.PRI_oCbAccounts.MaxDropDownItems = 16;
      this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
      this.PRI_oCbAccounts.Size = new System.Drawing.Size(70, 24);
      this.PRI_oCbAccounts.Sorted = true;
      this.PRI_oCbAccounts.TabIndex = 63;
      this.PRI_oCbAccounts.Tag2 = null;
      this.PRI_oCbAccounts.Visible = false;
      this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountsSelectionComitted);
      // 
      // PRI_oBnAccountFilter
      this.PRI_oBnAccountFilter.BackColor = System.Drawing.Color.WhiteSmoke;
      this.PRI_oBnAccountFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnAccountFilter.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnAccountFilter.Image")));
      this.PRI_oBnAccountFilter.Location = new System.Drawing.Point(299, 15);
      this.PRI_oBnAccountFilter.Name = "PRI_oBnAccountFilter";
      this.PRI_oBnAccountFilter.Size = new System.Drawing.Size(17, 17);
      this.PRI_oBnAccountFilter.TabIndex = 65;
      this.PRI_oBnAccountFilter.UseVisualStyleBackColor = false;
      this.PRI_oBnAccountFilter.Visible = false;
      this.PRI_oBnAccountFilter.VisibleChanged += new System.EventHandler(this.BnFilterVisibleChanged);
      this.PRI_oBnAccountFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
      // 
      // PRI_oLblGetMore
      this.PRI_oLblGetMore.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblGetMore.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblGetMore.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
      this.PRI_oLblGetMore.Location = new System.Drawing.Point(1077, 39);
      this.PRI_oLblGetMore.Name = "PRI_oLblGetMore";
      this.PRI_oLblGetMore.ShowFocusRect = true;
      this.PRI_oLblGetMore.Size = new System.Drawing.Size(97, 16);
      this.PRI_oLblGetMore.TabIndex = 188;
      this.PRI_oLblGetMore.TabStop = true;
      this.PRI_oLblGetMore.Tag2 = null;
      this.PRI_oLblGetMore.Text = "Get More Records ";
      this.PRI_oLblGetMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblGetMore.Visible = false;
      this.PRI_oLblGetMore.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblGetMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MnuGetMoreClick);
      // 
      // PRI_oMnuAccProps
      this.PRI_oMnuAccProps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuEditRiskParameters,
            this.PRI_oMnuSetRiskTemplate,
            this.PRI_oMnuSep24,
            this.PRI_oMnuEditCashOnHand,
            this.PRI_oMnuViewAO,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuViewPositions,
            this.PRI_oMnuOH,
            this.PRI_oMnuSep7,
            this.PRI_oMnuManualRefresh,
            this.PRI_oMnuSep54,
            this.PRI_oMnuOpenOB,
            this.PRI_oMnuEquityOptions,
            this.PRI_oMnuOpenOpB,
            this.PRI_oMnuStrat,
            this.PRI_oMnuEqStrat,
            this.PRI_oMnuSep52,
            this.PRI_oMnuPlaceOrder,
            this.PRI_oMnuSep6,
            this.PRI_oMnuPullAllOrders,
            this.PRI_oMnuSep53,
            this.PRI_oMnuPullAllExit});
      this.PRI_oMnuAccProps.Name = "PRI_oMnuAccProps";
      this.PRI_oMnuAccProps.Size = new System.Drawing.Size(277, 392);
      // 
      // PRI_oMnuEditRiskParameters
      this.PRI_oMnuEditRiskParameters.Name = "PRI_oMnuEditRiskParameters";
      this.PRI_oMnuEditRiskParameters.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.PRI_oMnuEditRiskParameters.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuEditRiskParameters.Text = "Edit &Risk Parameters ";
      this.PRI_oMnuEditRiskParameters.Visible = false;
      this.PRI_oMnuEditRiskParameters.Click += new System.EventHandler(this.MnuRiskParametersClick);
      // 
      // PRI_oMnuSetRiskTemplate
      this.PRI_oMnuSetRiskTemplate.Name = "PRI_oMnuSetRiskTemplate";
      this.PRI_oMnuSetRiskTemplate.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuSetRiskTemplate.Text = "Set Risk Template";
      this.PRI_oMnuSetRiskTemplate.Visible = false;
      this.PRI_oMnuSetRiskTemplate.Click += new System.EventHandler(this.MnuSetRiskTemplateClick);
      // 
      // PRI_oMnuSep24
      this.PRI_oMnuSep24.Name = "PRI_oMnuSep24";
      this.PRI_oMnuSep24.Size = new System.Drawing.Size(273, 6);
      this.PRI_oMnuSep24.Visible = false;
      // 
      // PRI_oMnuEditCashOnHand
      this.PRI_oMnuEditCashOnHand.Name = "PRI_oMnuEditCashOnHand";
      this.PRI_oMnuEditCashOnHand.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
      this.PRI_oMnuEditCashOnHand.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuEditCashOnHand.Text = "Edit &Cash On Hand";
      this.PRI_oMnuEditCashOnHand.Visible = false;
      this.PRI_oMnuEditCashOnHand.Click += new System.EventHandler(this.MnuEditCashOnHandClick);
      // 
      // PRI_oMnuViewAO
      this.PRI_oMnuViewAO.Name = "PRI_oMnuViewAO";
      this.PRI_oMnuViewAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.PRI_oMnuViewAO.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuViewAO.Text = "&Recent Orders";
      this.PRI_oMnuViewAO.Click += new System.EventHandler(this.MnuViewAOClick);
      // 
      // PRI_oMnuIBDash
      this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
      this.PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
      this.PRI_oMnuIBDash.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuIBDash.Text = "IB Dashboad";
      this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuViewIBDashClick);
      // 
      // PRI_oMnuViewPositions
      this.PRI_oMnuViewPositions.Name = "PRI_oMnuViewPositions";
      this.PRI_oMnuViewPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.PRI_oMnuViewPositions.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuViewPositions.Text = "View &Positions";
      this.PRI_oMnuViewPositions.Click += new System.EventHandler(this.MnuViewPositionsClick);
      // 
      // PRI_oMnuOH
      this.PRI_oMnuOH.Name = "PRI_oMnuOH";
      this.PRI_oMnuOH.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuOH.Text = "Order History";
      this.PRI_oMnuOH.Click += new System.EventHandler(this.MnuOHClick);
      // 
      // PRI_oMnuSep7
      this.PRI_oMnuSep7.Name = "PRI_oMnuSep7";
      this.PRI_oMnuSep7.Size = new System.Drawing.Size(273, 6);
      // 
      // PRI_oMnuManualRefresh
      this.PRI_oMnuManualRefresh.Name = "PRI_oMnuManualRefresh";
      this.PRI_oMnuManualRefresh.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuManualRefresh.Text = "Manually Refresh P&&L";
      this.PRI_oMnuManualRefresh.Visible = false;
      this.PRI_oMnuManualRefresh.Click += new System.EventHandler(this.MnuRefreshPLClick);
      // 
      // PRI_oMnuSep54
      this.PRI_oMnuSep54.Name = "PRI_oMnuSep54";
      this.PRI_oMnuSep54.Size = new System.Drawing.Size(273, 6);
      this.PRI_oMnuSep54.Visible = false;
      // 
      // PRI_oMnuOpenOB
      this.PRI_oMnuOpenOB.Name = "PRI_oMnuOpenOB";
      this.PRI_oMnuOpenOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
      this.PRI_oMnuOpenOB.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuOpenOB.Text = "&Order Book";
      this.PRI_oMnuOpenOB.Click += new System.EventHandler(this.MnuOpenOBClick);
      // 
      // PRI_oMnuEquityOptions
      this.PRI_oMnuEquityOptions.Name = "PRI_oMnuEquityOptions";
      this.PRI_oMnuEquityOptions.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuEquityOptions.Text = "&Options Board";
      this.PRI_oMnuEquityOptions.Click += new System.EventHandler(this.MnuEqOptClick);
      // 
      // PRI_oMnuOpenOpB
      this.PRI_oMnuOpenOpB.Name = "PRI_oMnuOpenOpB";
      this.PRI_oMnuOpenOpB.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuOpenOpB.Text = "&Future Options";
      this.PRI_oMnuOpenOpB.Click += new System.EventHandler(this.MnuOpenOpBClick);
      // 
      // PRI_oMnuStrat
      this.PRI_oMnuStrat.Name = "PRI_oMnuStrat";
      this.PRI_oMnuStrat.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuStrat.Text = "Future Strategies";
      this.PRI_oMnuStrat.Click += new System.EventHandler(this.MnuStratClick);
      // 
      // PRI_oMnuEqStrat
      this.PRI_oMnuEqStrat.Name = "PRI_oMnuEqStrat";
      this.PRI_oMnuEqStrat.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuEqStrat.Text = "Equity Option Strategies";
      this.PRI_oMnuEqStrat.Visible = false;
      this.PRI_oMnuEqStrat.Click += new System.EventHandler(this.MnuEqStratClick);
      // 
      // PRI_oMnuSep52
      this.PRI_oMnuSep52.Name = "PRI_oMnuSep52";
      this.PRI_oMnuSep52.Size = new System.Drawing.Size(273, 6);
      // 
      // PRI_oMnuPlaceOrder
      this.PRI_oMnuPlaceOrder.Name = "PRI_oMnuPlaceOrder";
      this.PRI_oMnuPlaceOrder.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPlaceOrder.Text = "Place Order";
      this.PRI_oMnuPlaceOrder.Click += new System.EventHandler(this.MnuPlaceOrderClick);
      // 
      // PRI_oMnuSep6
      this.PRI_oMnuSep6.Name = "PRI_oMnuSep6";
      this.PRI_oMnuSep6.Size = new System.Drawing.Size(273, 6);
      this.PRI_oMnuSep6.Visible = false;
      // 
      // PRI_oMnuPullAllOrders
      this.PRI_oMnuPullAllOrders.Name = "PRI_oMnuPullAllOrders";
      this.PRI_oMnuPullAllOrders.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPullAllOrders.Text = "&Pull Working Orders";
      this.PRI_oMnuPullAllOrders.Visible = false;
      this.PRI_oMnuPullAllOrders.Click += new System.EventHandler(this.MnuPullAllOrdersClick);
      // 
      // PRI_oMnuSep53
      this.PRI_oMnuSep53.Name = "PRI_oMnuSep53";
      this.PRI_oMnuSep53.Size = new System.Drawing.Size(273, 6);
      this.PRI_oMnuSep53.Visible = false;
      // 
      // PRI_oMnuPullAllExit
      this.PRI_oMnuPullAllExit.Name = "PRI_oMnuPullAllExit";
      this.PRI_oMnuPullAllExit.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPullAllExit.Text = "Pull Working Orders and &Exit Positions";
      this.PRI_oMnuPullAllExit.Visible = false;
      this.PRI_oMnuPullAllExit.Click += new System.EventHandler(this.MnuPullAllExitClick);
      // 
      // PRI_oMnuSep5
      this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
      this.PRI_oMnuSep5.Size = new System.Drawing.Size(272, 6);
      // 
      // PRI_oMnuSep4
      this.PRI_oMnuSep4.Name = "PRI_oMnuSep4";
      this.PRI_oMnuSep4.Size = new System.Drawing.Size(32, 19);
      this.PRI_oMnuSep4.Text = "-";
      // 
      // PRI_oIm
      this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
      this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // PRI_oPnlIB
      this.PRI_oPnlIB.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlIB.Location = new System.Drawing.Point(0, 115);
      this.PRI_oPnlIB.Name = "PRI_oPnlIB";
      this.PRI_oPnlIB.Size = new System.Drawing.Size(1262, 68);
      this.PRI_oPnlIB.TabIndex = 82;
      this.PRI_oPnlIB.Visible = false;
      // 
      // PRI_oMnuIB
      this.PRI_oMnuIB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuIBRisk,
            this.PRI_oMnuSep25,
            this.PRI_oMnuCashOnHand,
            this.PRI_oMnuSep22,
            this.PRI_oMnuEnforceIB,
            this.PRI_oMnuSep51,
            this.PRI_oMnuPullAllIB});
      this.PRI_oMnuIB.Name = "PRI_oMnuIB";
      this.PRI_oMnuIB.Size = new System.Drawing.Size(219, 110);
      // 
      // PRI_oMnuIBRisk
      this.PRI_oMnuIBRisk.Name = "PRI_oMnuIBRisk";
      this.PRI_oMnuIBRisk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.PRI_oMnuIBRisk.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuIBRisk.Text = "Edit Risk Params";
      this.PRI_oMnuIBRisk.Click += new System.EventHandler(this.MnuIBRiskClick);
      // 
      // PRI_oMnuSep25
      this.PRI_oMnuSep25.Name = "PRI_oMnuSep25";
      this.PRI_oMnuSep25.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuCashOnHand
      this.PRI_oMnuCashOnHand.Name = "PRI_oMnuCashOnHand";
      this.PRI_oMnuCashOnHand.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
      this.PRI_oMnuCashOnHand.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuCashOnHand.Text = "Edit &Cash On Hand";
      this.PRI_oMnuCashOnHand.Click += new System.EventHandler(this.MnuCashOnHandClick);
      // 
      // PRI_oMnuSep22
      this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
      this.PRI_oMnuSep22.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuEnforceIB
      this.PRI_oMnuEnforceIB.Name = "PRI_oMnuEnforceIB";
      this.PRI_oMnuEnforceIB.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuEnforceIB.Text = "Disable Limits Enforcement";
      this.PRI_oMnuEnforceIB.Click += new System.EventHandler(this.MnuEnforceIBClick);
      // 
      // PRI_oMnuSep51
      this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
      this.PRI_oMnuSep51.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuPullAllIB
      this.PRI_oMnuPullAllIB.Name = "PRI_oMnuPullAllIB";
      this.PRI_oMnuPullAllIB.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuPullAllIB.Text = "Pull Working Orders";
      this.PRI_oMnuPullAllIB.Click += new System.EventHandler(this.MnuPullAllIBClick);
      // 
      // PRI_oMnuSep23
      this.PRI_oMnuSep23.Name = "PRI_oMnuSep23";
      this.PRI_oMnuSep23.Size = new System.Drawing.Size(32, 19);
      this.PRI_oMnuSep23.Text = "-";
      // 
      // PRI_oTbnRetrieveTemplate
      this.PRI_oTbnRetrieveTemplate.ImageIndex = 8;
      this.PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
      this.PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";
      // 
      // PRI_oMnuAlertSettings
      this.PRI_oMnuAlertSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuAL,
            this.PRI_oMnuAB,
            this.PRI_oMnuAM,
            this.PRI_oMnuQL,
            this.PRI_oMnuOPL,
            this.PRI_oMnuPL,
            this.PRI_oMnuSepAlert,
            this.PRI_oMnuAll,
            this.PRI_oMnuNone});
      this.PRI_oMnuAlertSettings.Name = "PRI_oMnuIB";
      this.PRI_oMnuAlertSettings.Size = new System.Drawing.Size(192, 186);
      this.PRI_oMnuAlertSettings.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.MnuClosing);
      // 
      // PRI_oMnuAL
      this.PRI_oMnuAL.Checked = true;
      this.PRI_oMnuAL.CheckState = System.Windows.Forms.CheckState.Checked;
      this.PRI_oMnuAL.Name = "PRI_oMnuAL";
      this.PRI_oMnuAL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAL.Text = "% Max Allowable Loss";
      this.PRI_oMnuAL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuAB
      this.PRI_oMnuAB.Name = "PRI_oMnuAB";
      this.PRI_oMnuAB.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAB.Text = "Account Balance";
      this.PRI_oMnuAB.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuAM
      this.PRI_oMnuAM.Name = "PRI_oMnuAM";
      this.PRI_oMnuAM.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAM.Text = "Available Margin";
      this.PRI_oMnuAM.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuQL
      this.PRI_oMnuQL.Name = "PRI_oMnuQL";
      this.PRI_oMnuQL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuQL.Text = "Quantity Limits";
      this.PRI_oMnuQL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuOPL
      this.PRI_oMnuOPL.Name = "PRI_oMnuOPL";
      this.PRI_oMnuOPL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuOPL.Text = "Open Profit/Loss";
      this.PRI_oMnuOPL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuPL
      this.PRI_oMnuPL.Name = "PRI_oMnuPL";
      this.PRI_oMnuPL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuPL.Text = "P&&L";
      this.PRI_oMnuPL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuSepAlert
      this.PRI_oMnuSepAlert.Name = "PRI_oMnuSepAlert";
      this.PRI_oMnuSepAlert.Size = new System.Drawing.Size(188, 6);
      // 
      // PRI_oMnuAll
      this.PRI_oMnuAll.Name = "PRI_oMnuAll";
      this.PRI_oMnuAll.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAll.Text = "All";
      this.PRI_oMnuAll.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuNone
      this.PRI_oMnuNone.Name = "PRI_oMnuNone";
      this.PRI_oMnuNone.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuNone.Text = "None";
      this.PRI_oMnuNone.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oSpr2
      this.PRI_oSpr2.BackColor = System.Drawing.Color.Black;
      this.PRI_oSpr2.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oSpr2.Location = new System.Drawing.Point(0, 183);
      this.PRI_oSpr2.Name = "PRI_oSpr2";
      this.PRI_oSpr2.Size = new System.Drawing.Size(1262, 3);
      this.PRI_oSpr2.TabIndex = 132;
      this.PRI_oSpr2.TabStop = false;
      // 
      // PRI_oPnlFillControl
      this.PRI_oPnlFillControl.Angle = 90;
      this.PRI_oPnlFillControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlFillControl.BackgroundImage")));
      this.PRI_oPnlFillControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlFillControl.BellShape = false;
      this.PRI_oPnlFillControl.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlFillControl.Controls.Add(this.PRI_oLblFills);
      this.PRI_oPnlFillControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlFillControl.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
      this.PRI_oPnlFillControl.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.PRI_oPnlFillControl.Location = new System.Drawing.Point(0, 186);
      this.PRI_oPnlFillControl.ManualRepaint = false;
      this.PRI_oPnlFillControl.Name = "PRI_oPnlFillControl";
      this.PRI_oPnlFillControl.Size = new System.Drawing.Size(1262, 16);
      this.PRI_oPnlFillControl.TabIndex = 133;
      this.PRI_oPnlFillControl.Visible = false;
      // 
      // PRI_oLblFills
      this.PRI_oLblFills.AutoSize = true;
      this.PRI_oLblFills.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblFills.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblFills.Location = new System.Drawing.Point(7, -2);
      this.PRI_oLblFills.Name = "PRI_oLblFills";
      this.PRI_oLblFills.Size = new System.Drawing.Size(41, 16);
      this.PRI_oLblFills.TabIndex = 19;
      this.PRI_oLblFills.Text = "Trades";
      this.PRI_oLblFills.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oPnlFillsC
      this.PRI_oPnlFillsC.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oPnlFillsC.Controls.Add(this.PRI_oLblDownArrow);
      this.PRI_oPnlFillsC.Location = new System.Drawing.Point(524, 211);
      this.PRI_oPnlFillsC.Name = "PRI_oPnlFillsC";
      this.PRI_oPnlFillsC.Size = new System.Drawing.Size(698, 302);
      this.PRI_oPnlFillsC.TabIndex = 134;
      this.PRI_oPnlFillsC.Visible = false;
      // 
      // PRI_oLblDownArrow
      this.PRI_oLblDownArrow.Cursor = System.Windows.Forms.Cursors.PanSouth;
      this.PRI_oLblDownArrow.Font = new System.Drawing.Font("Trebuchet MS", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblDownArrow.Location = new System.Drawing.Point(502, 72);
      this.PRI_oLblDownArrow.Name = "PRI_oLblDownArrow";
      this.PRI_oLblDownArrow.Size = new System.Drawing.Size(200, 5);
      this.PRI_oLblDownArrow.TabIndex = 24;
      this.PRI_oLblDownArrow.Text = "v v v";
      this.PRI_oLblDownArrow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.PRI_oLblDownArrow.Visible = false;
      // 
      // PRI_oTmOnce
      this.PRI_oTmOnce.Tick += new System.EventHandler(this.TmOnceTick);
      // 
      // PRI_oPnlBottom
      this.PRI_oPnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
      this.PRI_oPnlBottom.Controls.Add(this.labelEx1);
      this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 594);
      this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
      this.PRI_oPnlBottom.Size = new System.Drawing.Size(1262, 56);
      this.PRI_oPnlBottom.TabIndex = 136;
      this.PRI_oPnlBottom.Visible = false;
      // 
      // labelEx1
      this.labelEx1.Cursor = System.Windows.Forms.Cursors.PanSouth;
      this.labelEx1.Font = new System.Drawing.Font("Trebuchet MS", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelEx1.Location = new System.Drawing.Point(502, 72);
      this.labelEx1.Name = "labelEx1";
      this.labelEx1.Size = new System.Drawing.Size(200, 5);
      this.labelEx1.TabIndex = 24;
      this.labelEx1.Text = "v v v";
      this.labelEx1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.labelEx1.Visible = false;
      // 
      // Performance
      this.ClientSize = new System.Drawing.Size(1262, 694);
      this.Controls.Add(this.PRI_oPnlGrid);
      this.Controls.Add(this.PRI_oPnlBottom);
      this.Controls.Add(this.PRI_oPnlFillsC);
      this.Controls.Add(this.PRI_oPnlFillControl);
      this.Controls.Add(this.PRI_oSpr2);
      this.Controls.Add(this.PRI_oPnlIB);
      this.Controls.Add(this.PRI_oPnlPNL);
      this.Header = true;
      this.Name = "Performance";
      this.Text = "IB Dashboard";
      this.Load += new System.EventHandler(this.FrmLoad);
      this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
      this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
      this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlPNL, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlIB, 0);
      this.Controls.SetChildIndex(this.PRI_oSpr2, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlFillControl, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlFillsC, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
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
      this.PRI_oPnlPNL.PerformLayout();
      this.PRI_oPnlGet.ResumeLayout(false);
      this.PRI_oPnlGet.PerformLayout();
      this.PRI_oPnlText.ResumeLayout(false);
      this.PRI_oPnlText.PerformLayout();
      this.PRI_oPnlAcc.ResumeLayout(false);
      this.PRI_oPnlAcc.PerformLayout();
      this.PRI_oMnuAccProps.ResumeLayout(false);
      this.PRI_oMnuIB.ResumeLayout(false);
      this.PRI_oMnuAlertSettings.ResumeLayout(false);
      this.PRI_oPnlFillControl.ResumeLayout(false);
      this.PRI_oPnlFillControl.PerformLayout();
      this.PRI_oPnlFillsC.ResumeLayout(false);
      this.PRI_oPnlBottom.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }

}
