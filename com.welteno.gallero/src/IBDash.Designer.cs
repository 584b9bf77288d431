#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using Xceed.Grid;
using Xceed.Editors;

#pragma warning disable 1591

// ReSharper disable CheckNamespace

#endregion

namespace com.welteno.gallero
{
  #region class IBDash

  public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
  {
        #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IBDash));
      this.PRI_oGrid = new GridEx();
      this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
      this.PRI_oPnlMoreOptions = new System.Windows.Forms.Panel();
      this.PRI_oLblMoreOptions = new System.Windows.Forms.Label();
      this.PRI_oGpMoreOptions = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oLblNegColor = new com.welteno.gallero.LinkLabelEx();
      this.PRI_oChkNegColor = new System.Windows.Forms.CheckBox();
      this.PRI_oChkWholeNumbers = new System.Windows.Forms.CheckBox();
      this.PRI_oChkSeparators = new System.Windows.Forms.CheckBox();
      this.PRI_oChkSummary = new System.Windows.Forms.CheckBox();
      this.PRI_oChkRMSActive = new System.Windows.Forms.CheckBox();
      this.radioButton1 = new System.Windows.Forms.RadioButton();
      this.radioButton2 = new System.Windows.Forms.RadioButton();
      this.PRI_oPnlLegendTracker = new System.Windows.Forms.Panel();
      this.PRI_oLblLgLegend = new System.Windows.Forms.Label();
      this.PRI_oGpLgLegend = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oRdFreeze = new System.Windows.Forms.RadioButton();
      this.PRI_oPnlTb = new System.Windows.Forms.TableLayoutPanel();
      this.PRI_oLblRed = new System.Windows.Forms.Label();
      this.PRI_oPnlRed = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oLblGray = new System.Windows.Forms.Label();
      this.PRI_oPnlYellow = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oLblLgYellow = new System.Windows.Forms.Label();
      this.PRI_oLblGreen = new System.Windows.Forms.Label();
      this.PRI_oPnlGray = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oPnlGreen = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oRdFreezeAt = new System.Windows.Forms.RadioButton();
      this.PRI_oLblLgInfo = new System.Windows.Forms.Label();
      this.PRI_oPnlPNL = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oLblLegend = new com.welteno.gallero.LinkLabelEx();
      this.PRI_oCbIB = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oLblMore = new com.welteno.gallero.LinkLabelEx();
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
      this.PRI_oLblIBExposure = new com.welteno.gallero.LinkLabelEx();
      this.PRI_oCbAlertBy = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oLblAlert = new System.Windows.Forms.Label();
      this.PRI_oPnlText = new System.Windows.Forms.Panel();
      this.PRI_oTxtGrey = new System.Windows.Forms.TextBox();
      this.PRI_oTxtGreen = new System.Windows.Forms.TextBox();
      this.PRI_oTxtRed = new System.Windows.Forms.TextBox();
      this.PRI_oTxtYellow = new System.Windows.Forms.TextBox();
      this.PRI_oBnAccountFilter = new System.Windows.Forms.Button();
      this.PRI_oCbAccounts = new com.welteno.gallero.ComboBoxEx();
      this.PRI_oLblAccounts = new System.Windows.Forms.Label();
      this.PRI_oLblIB = new System.Windows.Forms.Label();
      this.PRI_oMnuAccProps = new com.welteno.gallero.ContextMenuStripEx(this.components);
      this.PRI_oMnuEditRiskParameters = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSetRiskTemplate = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep24 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuSMACProductsAcc = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSMACProductsIB2 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSMACProductsFCM = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep37 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuNTSAcc = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuNTSIB2 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuNTSFCM = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep34 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuEditCashOnHand = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSetTBillBal = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep35 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuResetALTV0 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetALTV = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetALTVIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetALTVEOD0 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetALTVEOD = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetALTVEODIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetSLL0 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetSLL_FCM = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetSLL_IB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuResetSLL_Trd = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSetPeakBal = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepALTV = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuViewAO = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuViewPositions = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuOH = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuPerfHistory = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuFillHistory = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepJD = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuJournal = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepNum = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuSeparators = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuWholeNumbers = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSummary = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepCCol = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuCC = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuCCForeColTxt = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuCCResetForeCol = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSepCC2 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuCCBackColTxt = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuCCResetBackCol = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep7 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuManualRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep54 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuLiqOnlyFCM = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuLiqOnlyIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuLiqOnly = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep64 = new System.Windows.Forms.ToolStripSeparator();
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
      this.PRI_oMnuSep36 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuSMACProductsIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep25 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuNTSIB = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep26 = new System.Windows.Forms.ToolStripSeparator();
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
      this.PRI_oMnuSepConf = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuConfigureAlert = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oPnlAddAcc = new com.welteno.gallero.PanelWithBorder();
      this.PRI_oBnAddAcc = new com.welteno.gallero.CustomButton();
      this.PRI_oMnuAccMulti = new com.welteno.gallero.ContextMenuStripEx(this.components);
      this.PRI_oMnuPullAllOrdersMulti = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep78 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPullAllExitMulti = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuSep77 = new System.Windows.Forms.ToolStripSeparator();
      this.PRI_oMnuPerfHistory2 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oMnuFillHistory2 = new System.Windows.Forms.ToolStripMenuItem();
      this.PRI_oPnlTop.SuspendLayout();
      this.PRI_oPnlToolbar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
      this.PRI_oPnlGrid.SuspendLayout();
      this.PRI_oPnlMoreOptions.SuspendLayout();
      this.PRI_oGpMoreOptions.SuspendLayout();
      this.PRI_oPnlLegendTracker.SuspendLayout();
      this.PRI_oGpLgLegend.SuspendLayout();
      this.PRI_oPnlTb.SuspendLayout();
      this.PRI_oPnlPNL.SuspendLayout();
      this.PRI_oPnlText.SuspendLayout();
      this.PRI_oMnuAccProps.SuspendLayout();
      this.PRI_oMnuIB.SuspendLayout();
      this.PRI_oMnuAlertSettings.SuspendLayout();
      this.PRI_oPnlAddAcc.SuspendLayout();
      this.PRI_oMnuAccMulti.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oTbSettings
      // 
      this.PRI_oTbSettings.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnRetrieveTemplate});
      this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
      this.PRI_oTbSettings.Size = new System.Drawing.Size(364, 42);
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
      this.PRI_oPnlTop.Size = new System.Drawing.Size(1222, 40);
      // 
      // PRI_oPnlToolbar
      // 
      this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
      this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
      this.PRI_oPnlToolbar.Size = new System.Drawing.Size(890, 40);
      // 
      // PRI_oPnlHeader
      // 
      this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
      // 
      // PRI_oSbMain
      // 
      this.PRI_oSbMain.Location = new System.Drawing.Point(0, 650);
      this.PRI_oSbMain.Size = new System.Drawing.Size(1222, 22);
      // 
      // PRI_oSbpText
      // 
      this.PRI_oSbpText.Width = 988;
      // 
      // PRI_oLblPBO
      // 
      this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 398);
      // 
      // PRI_oLblTPBR
      // 
      this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 397);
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
      this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlMoreOptions);
      this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlLegendTracker);
      this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 146);
      this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
      this.PRI_oPnlGrid.Size = new System.Drawing.Size(1222, 455);
      this.PRI_oPnlGrid.TabIndex = 2;
      this.PRI_oPnlGrid.TabStop = true;
      // 
      // PRI_oPnlMoreOptions
      // 
      this.PRI_oPnlMoreOptions.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlMoreOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlMoreOptions.BackgroundImage")));
      this.PRI_oPnlMoreOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlMoreOptions.Controls.Add(this.PRI_oLblMoreOptions);
      this.PRI_oPnlMoreOptions.Controls.Add(this.PRI_oGpMoreOptions);
      this.PRI_oPnlMoreOptions.Location = new System.Drawing.Point(431, 322);
      this.PRI_oPnlMoreOptions.Name = "PRI_oPnlMoreOptions";
      this.PRI_oPnlMoreOptions.Size = new System.Drawing.Size(337, 176);
      this.PRI_oPnlMoreOptions.TabIndex = 171;
      this.PRI_oPnlMoreOptions.Text = "One Cancels All";
      this.PRI_oPnlMoreOptions.Visible = false;
      // 
      // PRI_oLblMoreOptions
      // 
      this.PRI_oLblMoreOptions.AutoSize = true;
      this.PRI_oLblMoreOptions.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMoreOptions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblMoreOptions.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblMoreOptions.Location = new System.Drawing.Point(16, 4);
      this.PRI_oLblMoreOptions.Name = "PRI_oLblMoreOptions";
      this.PRI_oLblMoreOptions.Size = new System.Drawing.Size(75, 16);
      this.PRI_oLblMoreOptions.TabIndex = 186;
      this.PRI_oLblMoreOptions.Text = "More Options";
      this.PRI_oLblMoreOptions.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // PRI_oGpMoreOptions
      // 
      this.PRI_oGpMoreOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oGpMoreOptions.Angle = 90;
      this.PRI_oGpMoreOptions.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oGpMoreOptions.BellShape = false;
      this.PRI_oGpMoreOptions.BorderColor = System.Drawing.Color.Gray;
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oLblNegColor);
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oChkNegColor);
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oChkWholeNumbers);
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oChkSeparators);
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oChkSummary);
      this.PRI_oGpMoreOptions.Controls.Add(this.PRI_oChkRMSActive);
      this.PRI_oGpMoreOptions.Controls.Add(this.radioButton1);
      this.PRI_oGpMoreOptions.Controls.Add(this.radioButton2);
      this.PRI_oGpMoreOptions.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oGpMoreOptions.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oGpMoreOptions.Location = new System.Drawing.Point(7, 12);
      this.PRI_oGpMoreOptions.ManualRepaint = false;
      this.PRI_oGpMoreOptions.Name = "PRI_oGpMoreOptions";
      this.PRI_oGpMoreOptions.Size = new System.Drawing.Size(321, 153);
      this.PRI_oGpMoreOptions.TabIndex = 0;
      // 
      // PRI_oLblNegColor
      // 
      this.PRI_oLblNegColor.AutoSize = true;
      this.PRI_oLblNegColor.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblNegColor.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblNegColor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.PRI_oLblNegColor.LinkColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblNegColor.Location = new System.Drawing.Point(172, 96);
      this.PRI_oLblNegColor.Name = "PRI_oLblNegColor";
      this.PRI_oLblNegColor.ShowFocusRect = true;
      this.PRI_oLblNegColor.Size = new System.Drawing.Size(53, 16);
      this.PRI_oLblNegColor.TabIndex = 4;
      this.PRI_oLblNegColor.TabStop = true;
      this.PRI_oLblNegColor.Tag2 = null;
      this.PRI_oLblNegColor.Text = "Set Color";
      this.PRI_oLblNegColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblNegColor.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblNegColor.Click += new System.EventHandler(this.LblSetNegColorClick);
      // 
      // PRI_oChkNegColor
      // 
      this.PRI_oChkNegColor.AutoSize = true;
      this.PRI_oChkNegColor.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkNegColor.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkNegColor.Location = new System.Drawing.Point(26, 95);
      this.PRI_oChkNegColor.Name = "PRI_oChkNegColor";
      this.PRI_oChkNegColor.Size = new System.Drawing.Size(148, 20);
      this.PRI_oChkNegColor.TabIndex = 3;
      this.PRI_oChkNegColor.Text = "Color negative numbers ";
      this.PRI_oChkNegColor.UseVisualStyleBackColor = false;
      this.PRI_oChkNegColor.Click += new System.EventHandler(this.LblNegColorClick);
      // 
      // PRI_oChkWholeNumbers
      // 
      this.PRI_oChkWholeNumbers.AutoSize = true;
      this.PRI_oChkWholeNumbers.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkWholeNumbers.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkWholeNumbers.Location = new System.Drawing.Point(26, 70);
      this.PRI_oChkWholeNumbers.Name = "PRI_oChkWholeNumbers";
      this.PRI_oChkWholeNumbers.Size = new System.Drawing.Size(147, 20);
      this.PRI_oChkWholeNumbers.TabIndex = 2;
      this.PRI_oChkWholeNumbers.Text = "Round to whole numbers";
      this.PRI_oChkWholeNumbers.UseVisualStyleBackColor = false;
      this.PRI_oChkWholeNumbers.Click += new System.EventHandler(this.MnuWholeNumbersClick);
      // 
      // PRI_oChkSeparators
      // 
      this.PRI_oChkSeparators.AutoSize = true;
      this.PRI_oChkSeparators.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkSeparators.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkSeparators.Location = new System.Drawing.Point(26, 43);
      this.PRI_oChkSeparators.Name = "PRI_oChkSeparators";
      this.PRI_oChkSeparators.Size = new System.Drawing.Size(167, 20);
      this.PRI_oChkSeparators.TabIndex = 1;
      this.PRI_oChkSeparators.Text = "Show separators in numbers";
      this.PRI_oChkSeparators.UseVisualStyleBackColor = false;
      this.PRI_oChkSeparators.Click += new System.EventHandler(this.MnuSeparatorsClick);
      // 
      // PRI_oChkSummary
      // 
      this.PRI_oChkSummary.AutoSize = true;
      this.PRI_oChkSummary.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkSummary.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkSummary.Location = new System.Drawing.Point(26, 121);
      this.PRI_oChkSummary.Name = "PRI_oChkSummary";
      this.PRI_oChkSummary.Size = new System.Drawing.Size(143, 20);
      this.PRI_oChkSummary.TabIndex = 5;
      this.PRI_oChkSummary.Text = "Show account summary";
      this.PRI_oChkSummary.UseVisualStyleBackColor = false;
      this.PRI_oChkSummary.Click += new System.EventHandler(this.ChkSummaryClick);
      // 
      // PRI_oChkRMSActive
      // 
      this.PRI_oChkRMSActive.AutoSize = true;
      this.PRI_oChkRMSActive.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkRMSActive.ForeColor = System.Drawing.Color.White;
      this.PRI_oChkRMSActive.Location = new System.Drawing.Point(26, 16);
      this.PRI_oChkRMSActive.Name = "PRI_oChkRMSActive";
      this.PRI_oChkRMSActive.Size = new System.Drawing.Size(158, 20);
      this.PRI_oChkRMSActive.TabIndex = 0;
      this.PRI_oChkRMSActive.Text = "Show RMS active accounts";
      this.PRI_oChkRMSActive.UseVisualStyleBackColor = false;
      this.PRI_oChkRMSActive.Click += new System.EventHandler(this.ChkRMSActiveClick);
      // 
      // radioButton1
      // 
      this.radioButton1.AutoSize = true;
      this.radioButton1.BackColor = System.Drawing.Color.Transparent;
      this.radioButton1.ForeColor = System.Drawing.Color.White;
      this.radioButton1.Location = new System.Drawing.Point(203, 420);
      this.radioButton1.Name = "radioButton1";
      this.radioButton1.Size = new System.Drawing.Size(59, 20);
      this.radioButton1.TabIndex = 2;
      this.radioButton1.Text = "always";
      this.radioButton1.UseVisualStyleBackColor = false;
      // 
      // radioButton2
      // 
      this.radioButton2.AutoSize = true;
      this.radioButton2.BackColor = System.Drawing.Color.Transparent;
      this.radioButton2.ForeColor = System.Drawing.Color.White;
      this.radioButton2.Location = new System.Drawing.Point(84, 422);
      this.radioButton2.Name = "radioButton2";
      this.radioButton2.Size = new System.Drawing.Size(88, 20);
      this.radioButton2.TabIndex = 3;
      this.radioButton2.Text = "beginning at";
      this.radioButton2.UseVisualStyleBackColor = false;
      // 
      // PRI_oPnlLegendTracker
      // 
      this.PRI_oPnlLegendTracker.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlLegendTracker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlLegendTracker.BackgroundImage")));
      this.PRI_oPnlLegendTracker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oLblLgLegend);
      this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oGpLgLegend);
      this.PRI_oPnlLegendTracker.Controls.Add(this.PRI_oLblLgInfo);
      this.PRI_oPnlLegendTracker.Location = new System.Drawing.Point(431, 154);
      this.PRI_oPnlLegendTracker.Name = "PRI_oPnlLegendTracker";
      this.PRI_oPnlLegendTracker.Size = new System.Drawing.Size(360, 155);
      this.PRI_oPnlLegendTracker.TabIndex = 170;
      this.PRI_oPnlLegendTracker.Text = "One Cancels All";
      this.PRI_oPnlLegendTracker.Visible = false;
      // 
      // PRI_oLblLgLegend
      // 
      this.PRI_oLblLgLegend.AutoSize = true;
      this.PRI_oLblLgLegend.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblLgLegend.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblLgLegend.ForeColor = System.Drawing.Color.LightSkyBlue;
      this.PRI_oLblLgLegend.Location = new System.Drawing.Point(16, 4);
      this.PRI_oLblLgLegend.Name = "PRI_oLblLgLegend";
      this.PRI_oLblLgLegend.Size = new System.Drawing.Size(44, 16);
      this.PRI_oLblLgLegend.TabIndex = 186;
      this.PRI_oLblLgLegend.Text = "Legend";
      this.PRI_oLblLgLegend.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // PRI_oGpLgLegend
      // 
      this.PRI_oGpLgLegend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.PRI_oGpLgLegend.Angle = 90;
      this.PRI_oGpLgLegend.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oGpLgLegend.BellShape = false;
      this.PRI_oGpLgLegend.BorderColor = System.Drawing.Color.Gray;
      this.PRI_oGpLgLegend.Controls.Add(this.PRI_oRdFreeze);
      this.PRI_oGpLgLegend.Controls.Add(this.PRI_oPnlTb);
      this.PRI_oGpLgLegend.Controls.Add(this.PRI_oRdFreezeAt);
      this.PRI_oGpLgLegend.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oGpLgLegend.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oGpLgLegend.Location = new System.Drawing.Point(7, 12);
      this.PRI_oGpLgLegend.ManualRepaint = false;
      this.PRI_oGpLgLegend.Name = "PRI_oGpLgLegend";
      this.PRI_oGpLgLegend.Size = new System.Drawing.Size(344, 120);
      this.PRI_oGpLgLegend.TabIndex = 185;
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
      // PRI_oPnlTb
      // 
      this.PRI_oPnlTb.ColumnCount = 2;
      this.PRI_oPnlTb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.PRI_oPnlTb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.PRI_oPnlTb.Controls.Add(this.PRI_oLblRed, 1, 0);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oPnlRed, 0, 0);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oLblGray, 1, 3);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oPnlYellow, 0, 1);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oLblLgYellow, 1, 1);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oLblGreen, 1, 2);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oPnlGray, 0, 3);
      this.PRI_oPnlTb.Controls.Add(this.PRI_oPnlGreen, 0, 2);
      this.PRI_oPnlTb.Location = new System.Drawing.Point(10, 13);
      this.PRI_oPnlTb.Name = "PRI_oPnlTb";
      this.PRI_oPnlTb.RowCount = 4;
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.PRI_oPnlTb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.PRI_oPnlTb.Size = new System.Drawing.Size(326, 97);
      this.PRI_oPnlTb.TabIndex = 184;
      // 
      // PRI_oLblRed
      // 
      this.PRI_oLblRed.AutoSize = true;
      this.PRI_oLblRed.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblRed.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oLblRed.ForeColor = System.Drawing.Color.Silver;
      this.PRI_oLblRed.Location = new System.Drawing.Point(33, 0);
      this.PRI_oLblRed.Name = "PRI_oLblRed";
      this.PRI_oLblRed.Size = new System.Drawing.Size(290, 24);
      this.PRI_oLblRed.TabIndex = 176;
      this.PRI_oLblRed.Text = "[Alert State 0] Account in alert state";
      this.PRI_oLblRed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oPnlRed
      // 
      this.PRI_oPnlRed.Angle = 90;
      this.PRI_oPnlRed.BackColor = System.Drawing.Color.DarkGray;
      this.PRI_oPnlRed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlRed.BellShape = true;
      this.PRI_oPnlRed.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlRed.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlRed.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlRed.Location = new System.Drawing.Point(3, 3);
      this.PRI_oPnlRed.ManualRepaint = false;
      this.PRI_oPnlRed.Name = "PRI_oPnlRed";
      this.PRI_oPnlRed.Size = new System.Drawing.Size(24, 16);
      this.PRI_oPnlRed.TabIndex = 175;
      this.PRI_oPnlRed.Text = "One Cancels All";
      // 
      // PRI_oLblGray
      // 
      this.PRI_oLblGray.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.PRI_oLblGray.AutoSize = true;
      this.PRI_oLblGray.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblGray.ForeColor = System.Drawing.Color.Silver;
      this.PRI_oLblGray.Location = new System.Drawing.Point(33, 72);
      this.PRI_oLblGray.Name = "PRI_oLblGray";
      this.PRI_oLblGray.Size = new System.Drawing.Size(231, 25);
      this.PRI_oLblGray.TabIndex = 182;
      this.PRI_oLblGray.Text = "[Alert State 3] Account in alert state but flat";
      this.PRI_oLblGray.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oPnlYellow
      // 
      this.PRI_oPnlYellow.Angle = 90;
      this.PRI_oPnlYellow.BackColor = System.Drawing.Color.DarkGray;
      this.PRI_oPnlYellow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlYellow.BellShape = true;
      this.PRI_oPnlYellow.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlYellow.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlYellow.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlYellow.Location = new System.Drawing.Point(3, 27);
      this.PRI_oPnlYellow.ManualRepaint = false;
      this.PRI_oPnlYellow.Name = "PRI_oPnlYellow";
      this.PRI_oPnlYellow.Size = new System.Drawing.Size(24, 16);
      this.PRI_oPnlYellow.TabIndex = 177;
      this.PRI_oPnlYellow.Text = "One Cancels All";
      // 
      // PRI_oLblLgYellow
      // 
      this.PRI_oLblLgYellow.AutoSize = true;
      this.PRI_oLblLgYellow.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblLgYellow.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oLblLgYellow.ForeColor = System.Drawing.Color.Silver;
      this.PRI_oLblLgYellow.Location = new System.Drawing.Point(33, 24);
      this.PRI_oLblLgYellow.Name = "PRI_oLblLgYellow";
      this.PRI_oLblLgYellow.Size = new System.Drawing.Size(290, 24);
      this.PRI_oLblLgYellow.TabIndex = 178;
      this.PRI_oLblLgYellow.Text = "[Alert State 1] Account in warning state";
      this.PRI_oLblLgYellow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oLblGreen
      // 
      this.PRI_oLblGreen.AutoSize = true;
      this.PRI_oLblGreen.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblGreen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PRI_oLblGreen.ForeColor = System.Drawing.Color.Silver;
      this.PRI_oLblGreen.Location = new System.Drawing.Point(33, 48);
      this.PRI_oLblGreen.Name = "PRI_oLblGreen";
      this.PRI_oLblGreen.Size = new System.Drawing.Size(290, 24);
      this.PRI_oLblGreen.TabIndex = 180;
      this.PRI_oLblGreen.Text = "[Alert State 2] Account in normal state";
      this.PRI_oLblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PRI_oPnlGray
      // 
      this.PRI_oPnlGray.Angle = 90;
      this.PRI_oPnlGray.BackColor = System.Drawing.Color.DarkGray;
      this.PRI_oPnlGray.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlGray.BellShape = true;
      this.PRI_oPnlGray.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlGray.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGray.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGray.Location = new System.Drawing.Point(3, 75);
      this.PRI_oPnlGray.ManualRepaint = false;
      this.PRI_oPnlGray.Name = "PRI_oPnlGray";
      this.PRI_oPnlGray.Size = new System.Drawing.Size(24, 16);
      this.PRI_oPnlGray.TabIndex = 181;
      this.PRI_oPnlGray.Text = "One Cancels All";
      // 
      // PRI_oPnlGreen
      // 
      this.PRI_oPnlGreen.Angle = 90;
      this.PRI_oPnlGreen.BackColor = System.Drawing.Color.DarkGray;
      this.PRI_oPnlGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlGreen.BellShape = true;
      this.PRI_oPnlGreen.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlGreen.GradientColor1 = System.Drawing.Color.Empty;
      this.PRI_oPnlGreen.GradientColor2 = System.Drawing.Color.Empty;
      this.PRI_oPnlGreen.Location = new System.Drawing.Point(3, 51);
      this.PRI_oPnlGreen.ManualRepaint = false;
      this.PRI_oPnlGreen.Name = "PRI_oPnlGreen";
      this.PRI_oPnlGreen.Size = new System.Drawing.Size(24, 16);
      this.PRI_oPnlGreen.TabIndex = 179;
      this.PRI_oPnlGreen.Text = "One Cancels All";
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
      // PRI_oLblLgInfo
      // 
      this.PRI_oLblLgInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.PRI_oLblLgInfo.AutoSize = true;
      this.PRI_oLblLgInfo.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblLgInfo.ForeColor = System.Drawing.Color.Silver;
      this.PRI_oLblLgInfo.Location = new System.Drawing.Point(87, 135);
      this.PRI_oLblLgInfo.Name = "PRI_oLblLgInfo";
      this.PRI_oLblLgInfo.Size = new System.Drawing.Size(139, 16);
      this.PRI_oLblLgInfo.TabIndex = 183;
      this.PRI_oLblLgInfo.Text = "Click on Alert Me By to use";
      // 
      // PRI_oPnlPNL
      // 
      this.PRI_oPnlPNL.Angle = 90;
      this.PRI_oPnlPNL.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oPnlPNL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlPNL.BackgroundImage")));
      this.PRI_oPnlPNL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlPNL.BellShape = false;
      this.PRI_oPnlPNL.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblLegend);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oCbIB);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblMore);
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
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oBnAccountFilter);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oCbAccounts);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblAccounts);
      this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblIB);
      this.PRI_oPnlPNL.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlPNL.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
      this.PRI_oPnlPNL.GradientColor2 = System.Drawing.SystemColors.Control;
      this.PRI_oPnlPNL.Location = new System.Drawing.Point(0, 40);
      this.PRI_oPnlPNL.ManualRepaint = false;
      this.PRI_oPnlPNL.Name = "PRI_oPnlPNL";
      this.PRI_oPnlPNL.Size = new System.Drawing.Size(1222, 38);
      this.PRI_oPnlPNL.TabIndex = 0;
      // 
      // PRI_oLblLegend
      // 
      this.PRI_oLblLegend.AutoSize = true;
      this.PRI_oLblLegend.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblLegend.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblLegend.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblLegend.Location = new System.Drawing.Point(884, 12);
      this.PRI_oLblLegend.Name = "PRI_oLblLegend";
      this.PRI_oLblLegend.ShowFocusRect = true;
      this.PRI_oLblLegend.Size = new System.Drawing.Size(44, 16);
      this.PRI_oLblLegend.TabIndex = 6;
      this.PRI_oLblLegend.TabStop = true;
      this.PRI_oLblLegend.Tag2 = null;
      this.PRI_oLblLegend.Text = "Legend";
      this.PRI_oLblLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblLegend.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblLegend.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblLegendEnterPressed);
      this.PRI_oLblLegend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblLegendMouseUp);
      // 
      // PRI_oCbIB
      // 
      this.PRI_oCbIB.AutoDropDown = true;
      this.PRI_oCbIB.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbIB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbIB.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oCbIB.IsNullable = false;
      this.PRI_oCbIB.Location = new System.Drawing.Point(22, 8);
      this.PRI_oCbIB.MaxDropDownItems = 16;
      this.PRI_oCbIB.Name = "PRI_oCbIB";
      this.PRI_oCbIB.Size = new System.Drawing.Size(178, 24);
      this.PRI_oCbIB.Sorted = true;
      this.PRI_oCbIB.TabIndex = 0;
      this.PRI_oCbIB.Tag2 = null;
      this.PRI_oCbIB.SelectionChangeCommitted += new System.EventHandler(this.CbIBSelectionComitted);
      // 
      // PRI_oLblMore
      // 
      this.PRI_oLblMore.AutoSize = true;
      this.PRI_oLblMore.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMore.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblMore.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblMore.Location = new System.Drawing.Point(795, 12);
      this.PRI_oLblMore.Name = "PRI_oLblMore";
      this.PRI_oLblMore.ShowFocusRect = true;
      this.PRI_oLblMore.Size = new System.Drawing.Size(75, 16);
      this.PRI_oLblMore.TabIndex = 5;
      this.PRI_oLblMore.TabStop = true;
      this.PRI_oLblMore.Tag2 = null;
      this.PRI_oLblMore.Text = "More Options";
      this.PRI_oLblMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblMore.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblMore.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblMoreEnterPressed);
      this.PRI_oLblMore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblMoreMouseUp);
      // 
      // PRI_oBnAlertSettings
      // 
      this.PRI_oBnAlertSettings.Location = new System.Drawing.Point(586, 7);
      this.PRI_oBnAlertSettings.Name = "PRI_oBnAlertSettings";
      this.PRI_oBnAlertSettings.Size = new System.Drawing.Size(105, 26);
      this.PRI_oBnAlertSettings.TabIndex = 3;
      this.PRI_oBnAlertSettings.Text = "Alert Me By";
      this.PRI_oBnAlertSettings.UseVisualStyleBackColor = true;
      this.PRI_oBnAlertSettings.Click += new System.EventHandler(this.BnAlertByClick);
      // 
      // PRI_oBnPullIB
      // 
      this.PRI_oBnPullIB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnPullIB.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnPullIB.Image")));
      this.PRI_oBnPullIB.Location = new System.Drawing.Point(6, 58);
      this.PRI_oBnPullIB.Name = "PRI_oBnPullIB";
      this.PRI_oBnPullIB.Size = new System.Drawing.Size(22, 22);
      this.PRI_oBnPullIB.TabIndex = 87;
      this.PRI_oBnPullIB.Visible = false;
      this.PRI_oBnPullIB.Click += new System.EventHandler(this.BnPullIBClick);
      // 
      // PRI_oLblWSellQty
      // 
      this.PRI_oLblWSellQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWSellQty.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWSellQty.Location = new System.Drawing.Point(522, 76);
      this.PRI_oLblWSellQty.Name = "PRI_oLblWSellQty";
      this.PRI_oLblWSellQty.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblWSellQty.TabIndex = 86;
      this.PRI_oLblWSellQty.Text = "0";
      this.PRI_oLblWSellQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWSellQtyC
      // 
      this.PRI_oLblWSellQtyC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWSellQtyC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWSellQtyC.Location = new System.Drawing.Point(516, 44);
      this.PRI_oLblWSellQtyC.Name = "PRI_oLblWSellQtyC";
      this.PRI_oLblWSellQtyC.Size = new System.Drawing.Size(74, 30);
      this.PRI_oLblWSellQtyC.TabIndex = 85;
      this.PRI_oLblWSellQtyC.Text = "Working Sell Qty";
      this.PRI_oLblWSellQtyC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWBuyQty
      // 
      this.PRI_oLblWBuyQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWBuyQty.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWBuyQty.Location = new System.Drawing.Point(440, 76);
      this.PRI_oLblWBuyQty.Name = "PRI_oLblWBuyQty";
      this.PRI_oLblWBuyQty.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblWBuyQty.TabIndex = 84;
      this.PRI_oLblWBuyQty.Text = "0";
      this.PRI_oLblWBuyQty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblWBuyQtyC
      // 
      this.PRI_oLblWBuyQtyC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblWBuyQtyC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblWBuyQtyC.Location = new System.Drawing.Point(434, 44);
      this.PRI_oLblWBuyQtyC.Name = "PRI_oLblWBuyQtyC";
      this.PRI_oLblWBuyQtyC.Size = new System.Drawing.Size(72, 30);
      this.PRI_oLblWBuyQtyC.TabIndex = 83;
      this.PRI_oLblWBuyQtyC.Text = "Working Buy Qty";
      this.PRI_oLblWBuyQtyC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellExp
      // 
      this.PRI_oLblSellExp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellExp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellExp.Location = new System.Drawing.Point(360, 76);
      this.PRI_oLblSellExp.Name = "PRI_oLblSellExp";
      this.PRI_oLblSellExp.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblSellExp.TabIndex = 82;
      this.PRI_oLblSellExp.Text = "0";
      this.PRI_oLblSellExp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyExp
      // 
      this.PRI_oLblBuyExp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyExp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyExp.Location = new System.Drawing.Point(280, 76);
      this.PRI_oLblBuyExp.Name = "PRI_oLblBuyExp";
      this.PRI_oLblBuyExp.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblBuyExp.TabIndex = 81;
      this.PRI_oLblBuyExp.Text = "0";
      this.PRI_oLblBuyExp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblLimitStatus
      // 
      this.PRI_oLblLimitStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblLimitStatus.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblLimitStatus.Location = new System.Drawing.Point(202, 76);
      this.PRI_oLblLimitStatus.Name = "PRI_oLblLimitStatus";
      this.PRI_oLblLimitStatus.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblLimitStatus.TabIndex = 80;
      this.PRI_oLblLimitStatus.Text = "0";
      this.PRI_oLblLimitStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellLimit
      // 
      this.PRI_oLblSellLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellLimit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellLimit.Location = new System.Drawing.Point(130, 76);
      this.PRI_oLblSellLimit.Name = "PRI_oLblSellLimit";
      this.PRI_oLblSellLimit.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblSellLimit.TabIndex = 79;
      this.PRI_oLblSellLimit.Text = "0";
      this.PRI_oLblSellLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyLimit
      // 
      this.PRI_oLblBuyLimit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyLimit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyLimit.Location = new System.Drawing.Point(48, 76);
      this.PRI_oLblBuyLimit.Name = "PRI_oLblBuyLimit";
      this.PRI_oLblBuyLimit.Size = new System.Drawing.Size(66, 14);
      this.PRI_oLblBuyLimit.TabIndex = 78;
      this.PRI_oLblBuyLimit.Text = "0";
      this.PRI_oLblBuyLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellExpC
      // 
      this.PRI_oLblSellExpC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellExpC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellExpC.Location = new System.Drawing.Point(348, 44);
      this.PRI_oLblSellExpC.Name = "PRI_oLblSellExpC";
      this.PRI_oLblSellExpC.Size = new System.Drawing.Size(76, 30);
      this.PRI_oLblSellExpC.TabIndex = 77;
      this.PRI_oLblSellExpC.Text = "Sell Exposure";
      this.PRI_oLblSellExpC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyExpC
      // 
      this.PRI_oLblBuyExpC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyExpC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyExpC.Location = new System.Drawing.Point(270, 44);
      this.PRI_oLblBuyExpC.Name = "PRI_oLblBuyExpC";
      this.PRI_oLblBuyExpC.Size = new System.Drawing.Size(76, 30);
      this.PRI_oLblBuyExpC.TabIndex = 76;
      this.PRI_oLblBuyExpC.Text = "Buy Exposure";
      this.PRI_oLblBuyExpC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblLimitStatusC
      // 
      this.PRI_oLblLimitStatusC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblLimitStatusC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblLimitStatusC.Location = new System.Drawing.Point(202, 44);
      this.PRI_oLblLimitStatusC.Name = "PRI_oLblLimitStatusC";
      this.PRI_oLblLimitStatusC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblLimitStatusC.TabIndex = 75;
      this.PRI_oLblLimitStatusC.Text = "Exposure Status";
      this.PRI_oLblLimitStatusC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblSellLimitC
      // 
      this.PRI_oLblSellLimitC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblSellLimitC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblSellLimitC.Location = new System.Drawing.Point(128, 44);
      this.PRI_oLblSellLimitC.Name = "PRI_oLblSellLimitC";
      this.PRI_oLblSellLimitC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblSellLimitC.TabIndex = 74;
      this.PRI_oLblSellLimitC.Text = "Max Sell Exposure";
      this.PRI_oLblSellLimitC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblBuyLimitC
      // 
      this.PRI_oLblBuyLimitC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.PRI_oLblBuyLimitC.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblBuyLimitC.Location = new System.Drawing.Point(48, 44);
      this.PRI_oLblBuyLimitC.Name = "PRI_oLblBuyLimitC";
      this.PRI_oLblBuyLimitC.Size = new System.Drawing.Size(66, 30);
      this.PRI_oLblBuyLimitC.TabIndex = 73;
      this.PRI_oLblBuyLimitC.Text = "Max Buy Exposure";
      this.PRI_oLblBuyLimitC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oLblIBExposure
      // 
      this.PRI_oLblIBExposure.AutoSize = true;
      this.PRI_oLblIBExposure.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblIBExposure.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblIBExposure.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblIBExposure.Location = new System.Drawing.Point(715, 12);
      this.PRI_oLblIBExposure.Name = "PRI_oLblIBExposure";
      this.PRI_oLblIBExposure.ShowFocusRect = true;
      this.PRI_oLblIBExposure.Size = new System.Drawing.Size(93, 16);
      this.PRI_oLblIBExposure.TabIndex = 4;
      this.PRI_oLblIBExposure.TabStop = true;
      this.PRI_oLblIBExposure.Tag2 = null;
      this.PRI_oLblIBExposure.Text = "Show IB Summary";
      this.PRI_oLblIBExposure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblIBExposure.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblIBExposure.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblIBExposureEnterPressed);
      this.PRI_oLblIBExposure.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblIBExposureMouseUp);
      // 
      // PRI_oCbAlertBy
      // 
      this.PRI_oCbAlertBy.AutoDropDown = true;
      this.PRI_oCbAlertBy.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbAlertBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAlertBy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbAlertBy.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oCbAlertBy.IsNullable = false;
      this.PRI_oCbAlertBy.Location = new System.Drawing.Point(970, 8);
      this.PRI_oCbAlertBy.MaxDropDownItems = 16;
      this.PRI_oCbAlertBy.Name = "PRI_oCbAlertBy";
      this.PRI_oCbAlertBy.Size = new System.Drawing.Size(136, 24);
      this.PRI_oCbAlertBy.TabIndex = 71;
      this.PRI_oCbAlertBy.Tag2 = null;
      this.PRI_oCbAlertBy.Visible = false;
      this.PRI_oCbAlertBy.SelectionChangeCommitted += new System.EventHandler(this.CbAlertByCommitted);
      // 
      // PRI_oLblAlert
      // 
      this.PRI_oLblAlert.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblAlert.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAlert.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblAlert.Location = new System.Drawing.Point(582, 12);
      this.PRI_oLblAlert.Name = "PRI_oLblAlert";
      this.PRI_oLblAlert.Size = new System.Drawing.Size(50, 14);
      this.PRI_oLblAlert.TabIndex = 3;
      this.PRI_oLblAlert.Text = "Alert By";
      this.PRI_oLblAlert.Visible = false;
      // 
      // PRI_oPnlText
      // 
      this.PRI_oPnlText.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtGrey);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtGreen);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtRed);
      this.PRI_oPnlText.Controls.Add(this.PRI_oTxtYellow);
      this.PRI_oPnlText.Location = new System.Drawing.Point(360, 6);
      this.PRI_oPnlText.Name = "PRI_oPnlText";
      this.PRI_oPnlText.Size = new System.Drawing.Size(216, 28);
      this.PRI_oPnlText.TabIndex = 69;
      // 
      // PRI_oTxtGrey
      // 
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
      // 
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
      // 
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
      // 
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
      // PRI_oBnAccountFilter
      // 
      this.PRI_oBnAccountFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.PRI_oBnAccountFilter.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnAccountFilter.Image")));
      this.PRI_oBnAccountFilter.Location = new System.Drawing.Point(336, 9);
      this.PRI_oBnAccountFilter.Name = "PRI_oBnAccountFilter";
      this.PRI_oBnAccountFilter.Size = new System.Drawing.Size(20, 20);
      this.PRI_oBnAccountFilter.TabIndex = 2;
      this.PRI_oBnAccountFilter.Visible = false;
      this.PRI_oBnAccountFilter.Click += new System.EventHandler(this.BnAccountFilterClick);
      // 
      // PRI_oCbAccounts
      // 
      this.PRI_oCbAccounts.AutoDropDown = true;
      this.PRI_oCbAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbAccounts.IsNullable = false;
      this.PRI_oCbAccounts.ItemHeight = 16;
      this.PRI_oCbAccounts.Items.AddRange(new object[] {
            " ALL"});
      this.PRI_oCbAccounts.Location = new System.Drawing.Point(260, 8);
      this.PRI_oCbAccounts.MaxDropDownItems = 16;
      this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
      this.PRI_oCbAccounts.Size = new System.Drawing.Size(70, 24);
      this.PRI_oCbAccounts.Sorted = true;
      this.PRI_oCbAccounts.TabIndex = 1;
      this.PRI_oCbAccounts.Tag2 = null;
      this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountsSelectionComitted);
      // 
      // PRI_oLblAccounts
      // 
      this.PRI_oLblAccounts.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblAccounts.Location = new System.Drawing.Point(199, 12);
      this.PRI_oLblAccounts.Name = "PRI_oLblAccounts";
      this.PRI_oLblAccounts.Size = new System.Drawing.Size(62, 14);
      this.PRI_oLblAccounts.TabIndex = 64;
      this.PRI_oLblAccounts.Text = "Accounts";
      this.PRI_oLblAccounts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // PRI_oLblIB
      // 
      this.PRI_oLblIB.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblIB.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblIB.Location = new System.Drawing.Point(4, 12);
      this.PRI_oLblIB.Name = "PRI_oLblIB";
      this.PRI_oLblIB.Size = new System.Drawing.Size(22, 14);
      this.PRI_oLblIB.TabIndex = 1;
      this.PRI_oLblIB.Text = "IB";
      // 
      // PRI_oMnuAccProps
      // 
      this.PRI_oMnuAccProps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuEditRiskParameters,
            this.PRI_oMnuSetRiskTemplate,
            this.PRI_oMnuSep24,
            this.PRI_oMnuSMACProductsAcc,
            this.PRI_oMnuSMACProductsIB2,
            this.PRI_oMnuSMACProductsFCM,
            this.PRI_oMnuSep37,
            this.PRI_oMnuNTSAcc,
            this.PRI_oMnuNTSIB2,
            this.PRI_oMnuNTSFCM,
            this.PRI_oMnuSep34,
            this.PRI_oMnuEditCashOnHand,
            this.PRI_oMnuSetTBillBal,
            this.PRI_oMnuSep35,
            this.PRI_oMnuResetALTV0,
            this.PRI_oMnuResetALTVEOD0,
            this.PRI_oMnuResetSLL0,
            this.PRI_oMnuSetPeakBal,
            this.PRI_oMnuSepALTV,
            this.PRI_oMnuViewAO,
            this.PRI_oMnuViewPositions,
            this.PRI_oMnuOH,
            this.PRI_oMnuPerfHistory,
            this.PRI_oMnuFillHistory,
            this.PRI_oMnuSepJD,
            this.PRI_oMnuJournal,
            this.PRI_oMnuSepNum,
            this.PRI_oMnuSeparators,
            this.PRI_oMnuWholeNumbers,
            this.PRI_oMnuSummary,
            this.PRI_oMnuSepCCol,
            this.PRI_oMnuCC,
            this.PRI_oMnuSep7,
            this.PRI_oMnuManualRefresh,
            this.PRI_oMnuSep54,
            this.PRI_oMnuLiqOnlyFCM,
            this.PRI_oMnuLiqOnlyIB,
            this.PRI_oMnuLiqOnly,
            this.PRI_oMnuSep64,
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
      this.PRI_oMnuAccProps.Size = new System.Drawing.Size(296, 902);
      this.PRI_oMnuAccProps.Opening += new System.ComponentModel.CancelEventHandler(this.MnuAccOpening);
      // 
      // PRI_oMnuEditRiskParameters
      // 
      this.PRI_oMnuEditRiskParameters.Name = "PRI_oMnuEditRiskParameters";
      this.PRI_oMnuEditRiskParameters.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.PRI_oMnuEditRiskParameters.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuEditRiskParameters.Text = "Edit &Risk Parameters ";
      this.PRI_oMnuEditRiskParameters.Click += new System.EventHandler(this.MnuRiskParametersClick);
      // 
      // PRI_oMnuSetRiskTemplate
      // 
      this.PRI_oMnuSetRiskTemplate.Name = "PRI_oMnuSetRiskTemplate";
      this.PRI_oMnuSetRiskTemplate.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSetRiskTemplate.Text = "Set Risk Template";
      this.PRI_oMnuSetRiskTemplate.Click += new System.EventHandler(this.MnuSetRiskTemplateClick);
      // 
      // PRI_oMnuSep24
      // 
      this.PRI_oMnuSep24.Name = "PRI_oMnuSep24";
      this.PRI_oMnuSep24.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuSMACProductsAcc
      // 
      this.PRI_oMnuSMACProductsAcc.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuSMACProductsAcc.Name = "PRI_oMnuSMACProductsAcc";
      this.PRI_oMnuSMACProductsAcc.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSMACProductsAcc.Text = "Account SMAC Products";
      this.PRI_oMnuSMACProductsAcc.Click += new System.EventHandler(this.MnuSMACProductsClick);
      // 
      // PRI_oMnuSMACProductsIB2
      // 
      this.PRI_oMnuSMACProductsIB2.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuSMACProductsIB2.Name = "PRI_oMnuSMACProductsIB2";
      this.PRI_oMnuSMACProductsIB2.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSMACProductsIB2.Text = "IB SMAC Products";
      this.PRI_oMnuSMACProductsIB2.Click += new System.EventHandler(this.MnuSMACProductsIBClick);
      // 
      // PRI_oMnuSMACProductsFCM
      // 
      this.PRI_oMnuSMACProductsFCM.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuSMACProductsFCM.Name = "PRI_oMnuSMACProductsFCM";
      this.PRI_oMnuSMACProductsFCM.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSMACProductsFCM.Text = "FCM SMAC Products";
      this.PRI_oMnuSMACProductsFCM.Click += new System.EventHandler(this.MnuSMACProductsFCMClick);
      // 
      // PRI_oMnuSep37
      // 
      this.PRI_oMnuSep37.Name = "PRI_oMnuSep37";
      this.PRI_oMnuSep37.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuNTSAcc
      // 
      this.PRI_oMnuNTSAcc.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuNTSAcc.Name = "PRI_oMnuNTSAcc";
      this.PRI_oMnuNTSAcc.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuNTSAcc.Text = "Account No Trade Symbols";
      this.PRI_oMnuNTSAcc.Click += new System.EventHandler(this.MnuNTSAccClick);
      // 
      // PRI_oMnuNTSIB2
      // 
      this.PRI_oMnuNTSIB2.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuNTSIB2.Name = "PRI_oMnuNTSIB2";
      this.PRI_oMnuNTSIB2.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuNTSIB2.Text = "IB No Trade Symbols";
      this.PRI_oMnuNTSIB2.Click += new System.EventHandler(this.MnuNTSIBClick);
      // 
      // PRI_oMnuNTSFCM
      // 
      this.PRI_oMnuNTSFCM.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuNTSFCM.Name = "PRI_oMnuNTSFCM";
      this.PRI_oMnuNTSFCM.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuNTSFCM.Text = "FCM No Trade Symbols";
      this.PRI_oMnuNTSFCM.Click += new System.EventHandler(this.MnuNTSFCMClick);
      // 
      // PRI_oMnuSep34
      // 
      this.PRI_oMnuSep34.Name = "PRI_oMnuSep34";
      this.PRI_oMnuSep34.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuEditCashOnHand
      // 
      this.PRI_oMnuEditCashOnHand.Name = "PRI_oMnuEditCashOnHand";
      this.PRI_oMnuEditCashOnHand.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
      this.PRI_oMnuEditCashOnHand.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuEditCashOnHand.Text = "Edit &Cash On Hand";
      this.PRI_oMnuEditCashOnHand.Click += new System.EventHandler(this.MnuEditCashOnHandClick);
      // 
      // PRI_oMnuSetTBillBal
      // 
      this.PRI_oMnuSetTBillBal.Name = "PRI_oMnuSetTBillBal";
      this.PRI_oMnuSetTBillBal.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSetTBillBal.Text = "Edit TBill Balance";
      this.PRI_oMnuSetTBillBal.Click += new System.EventHandler(this.MnuSetTBillBalClick);
      // 
      // PRI_oMnuSep35
      // 
      this.PRI_oMnuSep35.Name = "PRI_oMnuSep35";
      this.PRI_oMnuSep35.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuResetALTV0
      // 
      this.PRI_oMnuResetALTV0.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuResetALTV,
            this.PRI_oMnuResetALTVIB});
      this.PRI_oMnuResetALTV0.Name = "PRI_oMnuResetALTV0";
      this.PRI_oMnuResetALTV0.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuResetALTV0.Text = "Reset Auto Liquidate Threshold Value";
      // 
      // PRI_oMnuResetALTV
      // 
      this.PRI_oMnuResetALTV.Name = "PRI_oMnuResetALTV";
      this.PRI_oMnuResetALTV.Size = new System.Drawing.Size(305, 22);
      this.PRI_oMnuResetALTV.Text = "Reset Auto Liquidate Threshold Value (FCM)";
      this.PRI_oMnuResetALTV.Click += new System.EventHandler(this.MnuResetALTVClick);
      // 
      // PRI_oMnuResetALTVIB
      // 
      this.PRI_oMnuResetALTVIB.Name = "PRI_oMnuResetALTVIB";
      this.PRI_oMnuResetALTVIB.Size = new System.Drawing.Size(305, 22);
      this.PRI_oMnuResetALTVIB.Text = "Reset Auto Liquidate Threshold Value (IB)";
      this.PRI_oMnuResetALTVIB.Click += new System.EventHandler(this.MnuResetALTVIBClick);
      // 
      // PRI_oMnuResetALTVEOD0
      // 
      this.PRI_oMnuResetALTVEOD0.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuResetALTVEOD,
            this.PRI_oMnuResetALTVEODIB});
      this.PRI_oMnuResetALTVEOD0.Name = "PRI_oMnuResetALTVEOD0";
      this.PRI_oMnuResetALTVEOD0.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuResetALTVEOD0.Text = "Reset Auto Liquidate EOD Threshold Value";
      // 
      // PRI_oMnuResetALTVEOD
      // 
      this.PRI_oMnuResetALTVEOD.Name = "PRI_oMnuResetALTVEOD";
      this.PRI_oMnuResetALTVEOD.Size = new System.Drawing.Size(331, 22);
      this.PRI_oMnuResetALTVEOD.Text = "Reset Auto Liquidate EOD Threshold Value (FCM)";
      this.PRI_oMnuResetALTVEOD.Click += new System.EventHandler(this.MnuResetALTVEODClick);
      // 
      // PRI_oMnuResetALTVEODIB
      // 
      this.PRI_oMnuResetALTVEODIB.Name = "PRI_oMnuResetALTVEODIB";
      this.PRI_oMnuResetALTVEODIB.Size = new System.Drawing.Size(331, 22);
      this.PRI_oMnuResetALTVEODIB.Text = "Reset Auto Liquidate EOD Threshold Value (IB)";
      this.PRI_oMnuResetALTVEODIB.Click += new System.EventHandler(this.MnuResetALTVEODIBClick);
      // 
      // PRI_oMnuResetSLL0
      // 
      this.PRI_oMnuResetSLL0.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuResetSLL_FCM,
            this.PRI_oMnuResetSLL_IB,
            this.PRI_oMnuResetSLL_Trd});
      this.PRI_oMnuResetSLL0.Name = "PRI_oMnuResetSLL0";
      this.PRI_oMnuResetSLL0.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuResetSLL0.Text = "Reset Soft Limit Balance";
      // 
      // PRI_oMnuResetSLL_FCM
      // 
      this.PRI_oMnuResetSLL_FCM.Name = "PRI_oMnuResetSLL_FCM";
      this.PRI_oMnuResetSLL_FCM.Size = new System.Drawing.Size(269, 22);
      this.PRI_oMnuResetSLL_FCM.Text = "Reset Soft Limit Balance (FCM)";
      this.PRI_oMnuResetSLL_FCM.Click += new System.EventHandler(this.MnuResetSLL_FCMClick);
      // 
      // PRI_oMnuResetSLL_IB
      // 
      this.PRI_oMnuResetSLL_IB.Name = "PRI_oMnuResetSLL_IB";
      this.PRI_oMnuResetSLL_IB.Size = new System.Drawing.Size(269, 22);
      this.PRI_oMnuResetSLL_IB.Text = "Reset Soft Limit Balance (IB)";
      this.PRI_oMnuResetSLL_IB.Click += new System.EventHandler(this.MnuResetSLL_IBClick);
      // 
      // PRI_oMnuResetSLL_Trd
      // 
      this.PRI_oMnuResetSLL_Trd.Name = "PRI_oMnuResetSLL_Trd";
      this.PRI_oMnuResetSLL_Trd.Size = new System.Drawing.Size(269, 22);
      this.PRI_oMnuResetSLL_Trd.Text = "Reset Soft Limit Balance (Trader)";
      this.PRI_oMnuResetSLL_Trd.Click += new System.EventHandler(this.MnuResetSLL_TrdClick);
      // 
      // PRI_oMnuSetPeakBal
      // 
      this.PRI_oMnuSetPeakBal.Name = "PRI_oMnuSetPeakBal";
      this.PRI_oMnuSetPeakBal.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSetPeakBal.Text = "Set Auto Liquidate Peak Account Balance";
      this.PRI_oMnuSetPeakBal.Click += new System.EventHandler(this.MnuSetPeakBalClick);
      // 
      // PRI_oMnuSepALTV
      // 
      this.PRI_oMnuSepALTV.Name = "PRI_oMnuSepALTV";
      this.PRI_oMnuSepALTV.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuViewAO
      // 
      this.PRI_oMnuViewAO.Name = "PRI_oMnuViewAO";
      this.PRI_oMnuViewAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.PRI_oMnuViewAO.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuViewAO.Text = "&Recent Orders";
      this.PRI_oMnuViewAO.Click += new System.EventHandler(this.MnuViewAOClick);
      // 
      // PRI_oMnuViewPositions
      // 
      this.PRI_oMnuViewPositions.Name = "PRI_oMnuViewPositions";
      this.PRI_oMnuViewPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.PRI_oMnuViewPositions.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuViewPositions.Text = "View &Positions";
      this.PRI_oMnuViewPositions.Click += new System.EventHandler(this.MnuViewPositionsClick);
      // 
      // PRI_oMnuOH
      // 
      this.PRI_oMnuOH.Name = "PRI_oMnuOH";
      this.PRI_oMnuOH.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuOH.Text = "Order History";
      this.PRI_oMnuOH.Click += new System.EventHandler(this.MnuOHClick);
      // 
      // PRI_oMnuPerfHistory
      // 
      this.PRI_oMnuPerfHistory.Name = "PRI_oMnuPerfHistory";
      this.PRI_oMnuPerfHistory.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuPerfHistory.Text = "Performance";
      this.PRI_oMnuPerfHistory.Visible = false;
      this.PRI_oMnuPerfHistory.Click += new System.EventHandler(this.MnuPerfHistoryClick);
      // 
      // PRI_oMnuFillHistory
      // 
      this.PRI_oMnuFillHistory.Name = "PRI_oMnuFillHistory";
      this.PRI_oMnuFillHistory.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuFillHistory.Text = "Fill History";
      this.PRI_oMnuFillHistory.Visible = false;
      this.PRI_oMnuFillHistory.Click += new System.EventHandler(this.MnuFillHistoryClick);
      // 
      // PRI_oMnuSepJD
      // 
      this.PRI_oMnuSepJD.Name = "PRI_oMnuSepJD";
      this.PRI_oMnuSepJD.Size = new System.Drawing.Size(292, 6);
      this.PRI_oMnuSepJD.Visible = false;
      // 
      // PRI_oMnuJournal
      // 
      this.PRI_oMnuJournal.BackColor = System.Drawing.Color.Moccasin;
      this.PRI_oMnuJournal.Name = "PRI_oMnuJournal";
      this.PRI_oMnuJournal.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuJournal.Text = "P&&L History";
      this.PRI_oMnuJournal.Visible = false;
      this.PRI_oMnuJournal.Click += new System.EventHandler(this.MnuJournalClick);
      // 
      // PRI_oMnuSepNum
      // 
      this.PRI_oMnuSepNum.Name = "PRI_oMnuSepNum";
      this.PRI_oMnuSepNum.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuSeparators
      // 
      this.PRI_oMnuSeparators.Name = "PRI_oMnuSeparators";
      this.PRI_oMnuSeparators.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSeparators.Text = "Show separators in numbers";
      this.PRI_oMnuSeparators.Click += new System.EventHandler(this.MnuSeparatorsClick);
      // 
      // PRI_oMnuWholeNumbers
      // 
      this.PRI_oMnuWholeNumbers.Name = "PRI_oMnuWholeNumbers";
      this.PRI_oMnuWholeNumbers.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuWholeNumbers.Text = "Round to whole numbers";
      this.PRI_oMnuWholeNumbers.Click += new System.EventHandler(this.MnuWholeNumbersClick);
      // 
      // PRI_oMnuSummary
      // 
      this.PRI_oMnuSummary.Name = "PRI_oMnuSummary";
      this.PRI_oMnuSummary.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuSummary.Text = "Show account summary";
      this.PRI_oMnuSummary.Click += new System.EventHandler(this.MnuSummaryClick);
      // 
      // PRI_oMnuSepCCol
      // 
      this.PRI_oMnuSepCCol.Name = "PRI_oMnuSepCCol";
      this.PRI_oMnuSepCCol.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuCC
      // 
      this.PRI_oMnuCC.BackColor = System.Drawing.Color.Moccasin;
      this.PRI_oMnuCC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuCCForeColTxt,
            this.PRI_oMnuCCResetForeCol,
            this.PRI_oMnuSepCC2,
            this.PRI_oMnuCCBackColTxt,
            this.PRI_oMnuCCResetBackCol});
      this.PRI_oMnuCC.Name = "PRI_oMnuCC";
      this.PRI_oMnuCC.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuCC.Text = "Custom Column";
      // 
      // PRI_oMnuCCForeColTxt
      // 
      this.PRI_oMnuCCForeColTxt.Name = "PRI_oMnuCCForeColTxt";
      this.PRI_oMnuCCForeColTxt.Size = new System.Drawing.Size(157, 22);
      this.PRI_oMnuCCForeColTxt.Text = "Forecolor";
      this.PRI_oMnuCCForeColTxt.Click += new System.EventHandler(this.MnuForeColorTextClick);
      // 
      // PRI_oMnuCCResetForeCol
      // 
      this.PRI_oMnuCCResetForeCol.Name = "PRI_oMnuCCResetForeCol";
      this.PRI_oMnuCCResetForeCol.Size = new System.Drawing.Size(157, 22);
      this.PRI_oMnuCCResetForeCol.Text = "Reset Forecolor";
      this.PRI_oMnuCCResetForeCol.Click += new System.EventHandler(this.MnuResetColForeColorClick);
      // 
      // PRI_oMnuSepCC2
      // 
      this.PRI_oMnuSepCC2.Name = "PRI_oMnuSepCC2";
      this.PRI_oMnuSepCC2.Size = new System.Drawing.Size(154, 6);
      // 
      // PRI_oMnuCCBackColTxt
      // 
      this.PRI_oMnuCCBackColTxt.Name = "PRI_oMnuCCBackColTxt";
      this.PRI_oMnuCCBackColTxt.Size = new System.Drawing.Size(157, 22);
      this.PRI_oMnuCCBackColTxt.Text = "Backcolor";
      this.PRI_oMnuCCBackColTxt.Click += new System.EventHandler(this.MnuBackColorTextClick);
      // 
      // PRI_oMnuCCResetBackCol
      // 
      this.PRI_oMnuCCResetBackCol.Name = "PRI_oMnuCCResetBackCol";
      this.PRI_oMnuCCResetBackCol.Size = new System.Drawing.Size(157, 22);
      this.PRI_oMnuCCResetBackCol.Text = "Reset Backcolor";
      this.PRI_oMnuCCResetBackCol.Click += new System.EventHandler(this.MnuResetColBackColorClick);
      // 
      // PRI_oMnuSep7
      // 
      this.PRI_oMnuSep7.Name = "PRI_oMnuSep7";
      this.PRI_oMnuSep7.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuManualRefresh
      // 
      this.PRI_oMnuManualRefresh.Name = "PRI_oMnuManualRefresh";
      this.PRI_oMnuManualRefresh.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuManualRefresh.Text = "Manually Refresh P&&L";
      this.PRI_oMnuManualRefresh.Click += new System.EventHandler(this.MnuRefreshPLClick);
      // 
      // PRI_oMnuSep54
      // 
      this.PRI_oMnuSep54.Name = "PRI_oMnuSep54";
      this.PRI_oMnuSep54.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuLiqOnlyFCM
      // 
      this.PRI_oMnuLiqOnlyFCM.Name = "PRI_oMnuLiqOnlyFCM";
      this.PRI_oMnuLiqOnlyFCM.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuLiqOnlyFCM.Text = "Enable Liquidating Only (FCM)";
      this.PRI_oMnuLiqOnlyFCM.Click += new System.EventHandler(this.MnuLiqOnlyFCMClick);
      // 
      // PRI_oMnuLiqOnlyIB
      // 
      this.PRI_oMnuLiqOnlyIB.Name = "PRI_oMnuLiqOnlyIB";
      this.PRI_oMnuLiqOnlyIB.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuLiqOnlyIB.Text = "Enable Liquidating Only (IB)";
      this.PRI_oMnuLiqOnlyIB.Click += new System.EventHandler(this.MnuLiqOnlyIBClick);
      // 
      // PRI_oMnuLiqOnly
      // 
      this.PRI_oMnuLiqOnly.Name = "PRI_oMnuLiqOnly";
      this.PRI_oMnuLiqOnly.ShowShortcutKeys = false;
      this.PRI_oMnuLiqOnly.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuLiqOnly.Text = "Enable Liquidating Only (Trader)";
      this.PRI_oMnuLiqOnly.Visible = false;
      this.PRI_oMnuLiqOnly.Click += new System.EventHandler(this.MnuLiqOnlyClick);
      // 
      // PRI_oMnuSep64
      // 
      this.PRI_oMnuSep64.Name = "PRI_oMnuSep64";
      this.PRI_oMnuSep64.Size = new System.Drawing.Size(292, 6);
      this.PRI_oMnuSep64.Visible = false;
      // 
      // PRI_oMnuOpenOB
      // 
      this.PRI_oMnuOpenOB.Name = "PRI_oMnuOpenOB";
      this.PRI_oMnuOpenOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
      this.PRI_oMnuOpenOB.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuOpenOB.Text = "&Order Book";
      this.PRI_oMnuOpenOB.Click += new System.EventHandler(this.MnuOpenOBClick);
      // 
      // PRI_oMnuEquityOptions
      // 
      this.PRI_oMnuEquityOptions.Name = "PRI_oMnuEquityOptions";
      this.PRI_oMnuEquityOptions.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuEquityOptions.Text = "&Options Board";
      this.PRI_oMnuEquityOptions.Click += new System.EventHandler(this.MnuEqOptClick);
      // 
      // PRI_oMnuOpenOpB
      // 
      this.PRI_oMnuOpenOpB.Name = "PRI_oMnuOpenOpB";
      this.PRI_oMnuOpenOpB.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuOpenOpB.Text = "&Future Options";
      this.PRI_oMnuOpenOpB.Click += new System.EventHandler(this.MnuOpenOpBClick);
      // 
      // PRI_oMnuStrat
      // 
      this.PRI_oMnuStrat.Name = "PRI_oMnuStrat";
      this.PRI_oMnuStrat.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuStrat.Text = "Future Strategies";
      this.PRI_oMnuStrat.Click += new System.EventHandler(this.MnuStratClick);
      // 
      // PRI_oMnuEqStrat
      // 
      this.PRI_oMnuEqStrat.Name = "PRI_oMnuEqStrat";
      this.PRI_oMnuEqStrat.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuEqStrat.Text = "Equity Option Strategies";
      this.PRI_oMnuEqStrat.Visible = false;
      this.PRI_oMnuEqStrat.Click += new System.EventHandler(this.MnuEqStratClick);
      // 
      // PRI_oMnuSep52
      // 
      this.PRI_oMnuSep52.Name = "PRI_oMnuSep52";
      this.PRI_oMnuSep52.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuPlaceOrder
      // 
      this.PRI_oMnuPlaceOrder.Name = "PRI_oMnuPlaceOrder";
      this.PRI_oMnuPlaceOrder.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuPlaceOrder.Text = "Place Order";
      this.PRI_oMnuPlaceOrder.Click += new System.EventHandler(this.MnuPlaceOrderClick);
      // 
      // PRI_oMnuSep6
      // 
      this.PRI_oMnuSep6.Name = "PRI_oMnuSep6";
      this.PRI_oMnuSep6.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuPullAllOrders
      // 
      this.PRI_oMnuPullAllOrders.Name = "PRI_oMnuPullAllOrders";
      this.PRI_oMnuPullAllOrders.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuPullAllOrders.Text = "&Pull Working Orders";
      this.PRI_oMnuPullAllOrders.Click += new System.EventHandler(this.MnuPullAllOrdersClick);
      // 
      // PRI_oMnuSep53
      // 
      this.PRI_oMnuSep53.Name = "PRI_oMnuSep53";
      this.PRI_oMnuSep53.Size = new System.Drawing.Size(292, 6);
      // 
      // PRI_oMnuPullAllExit
      // 
      this.PRI_oMnuPullAllExit.Name = "PRI_oMnuPullAllExit";
      this.PRI_oMnuPullAllExit.Size = new System.Drawing.Size(295, 22);
      this.PRI_oMnuPullAllExit.Text = "Pull Working Orders and &Exit Positions";
      this.PRI_oMnuPullAllExit.Click += new System.EventHandler(this.MnuPullAllExitClick);
      // 
      // PRI_oMnuSep5
      // 
      this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
      this.PRI_oMnuSep5.Size = new System.Drawing.Size(272, 6);
      // 
      // PRI_oMnuSep4
      // 
      this.PRI_oMnuSep4.Name = "PRI_oMnuSep4";
      this.PRI_oMnuSep4.Size = new System.Drawing.Size(32, 19);
      this.PRI_oMnuSep4.Text = "-";
      // 
      // PRI_oIm
      // 
      this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
      this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // PRI_oPnlIB
      // 
      this.PRI_oPnlIB.Dock = System.Windows.Forms.DockStyle.Top;
      this.PRI_oPnlIB.Location = new System.Drawing.Point(0, 78);
      this.PRI_oPnlIB.Name = "PRI_oPnlIB";
      this.PRI_oPnlIB.Size = new System.Drawing.Size(1222, 68);
      this.PRI_oPnlIB.TabIndex = 1;
      this.PRI_oPnlIB.TabStop = true;
      this.PRI_oPnlIB.Visible = false;
      // 
      // PRI_oMnuIB
      // 
      this.PRI_oMnuIB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuIBRisk,
            this.PRI_oMnuSep36,
            this.PRI_oMnuSMACProductsIB,
            this.PRI_oMnuSep25,
            this.PRI_oMnuNTSIB,
            this.PRI_oMnuSep26,
            this.PRI_oMnuCashOnHand,
            this.PRI_oMnuSep22,
            this.PRI_oMnuEnforceIB,
            this.PRI_oMnuSep51,
            this.PRI_oMnuPullAllIB});
      this.PRI_oMnuIB.Name = "PRI_oMnuIB";
      this.PRI_oMnuIB.Size = new System.Drawing.Size(219, 166);
      // 
      // PRI_oMnuIBRisk
      // 
      this.PRI_oMnuIBRisk.Name = "PRI_oMnuIBRisk";
      this.PRI_oMnuIBRisk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
      this.PRI_oMnuIBRisk.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuIBRisk.Text = "Edit Risk Params";
      this.PRI_oMnuIBRisk.Click += new System.EventHandler(this.MnuIBRiskClick);
      // 
      // PRI_oMnuSep36
      // 
      this.PRI_oMnuSep36.Name = "PRI_oMnuSep36";
      this.PRI_oMnuSep36.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuSMACProductsIB
      // 
      this.PRI_oMnuSMACProductsIB.Name = "PRI_oMnuSMACProductsIB";
      this.PRI_oMnuSMACProductsIB.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuSMACProductsIB.Text = "SMAC Products";
      this.PRI_oMnuSMACProductsIB.Click += new System.EventHandler(this.MnuSMACProductsIBClick);
      // 
      // PRI_oMnuSep25
      // 
      this.PRI_oMnuSep25.Name = "PRI_oMnuSep25";
      this.PRI_oMnuSep25.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuNTSIB
      // 
      this.PRI_oMnuNTSIB.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oMnuNTSIB.Name = "PRI_oMnuNTSIB";
      this.PRI_oMnuNTSIB.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuNTSIB.Text = "No Trade Symbols";
      this.PRI_oMnuNTSIB.Click += new System.EventHandler(this.MnuNTSIBClick);
      // 
      // PRI_oMnuSep26
      // 
      this.PRI_oMnuSep26.Name = "PRI_oMnuSep26";
      this.PRI_oMnuSep26.Size = new System.Drawing.Size(215, 6);
      // 
      // PRI_oMnuCashOnHand
      // 
      this.PRI_oMnuCashOnHand.Name = "PRI_oMnuCashOnHand";
      this.PRI_oMnuCashOnHand.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
      this.PRI_oMnuCashOnHand.Size = new System.Drawing.Size(218, 22);
      this.PRI_oMnuCashOnHand.Text = "Edit &Cash On Hand";
      this.PRI_oMnuCashOnHand.Click += new System.EventHandler(this.MnuCashOnHandClick);
      // 
      // PRI_oMnuSep22
      // 
      this.PRI_oMnuSep22.Name = "PRI_oMnuSep22";
      this.PRI_oMnuSep22.Size = new System.Drawing.Size(215, 6);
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
      // PRI_oTbnRetrieveTemplate
      // 
      this.PRI_oTbnRetrieveTemplate.ImageIndex = 8;
      this.PRI_oTbnRetrieveTemplate.Name = "PRI_oTbnRetrieveTemplate";
      this.PRI_oTbnRetrieveTemplate.ToolTipText = "Retrieve Template";
      // 
      // PRI_oMnuAlertSettings
      // 
      this.PRI_oMnuAlertSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuAL,
            this.PRI_oMnuAB,
            this.PRI_oMnuAM,
            this.PRI_oMnuQL,
            this.PRI_oMnuOPL,
            this.PRI_oMnuPL,
            this.PRI_oMnuSepAlert,
            this.PRI_oMnuAll,
            this.PRI_oMnuNone,
            this.PRI_oMnuSepConf,
            this.PRI_oMnuConfigureAlert});
      this.PRI_oMnuAlertSettings.Name = "PRI_oMnuIB";
      this.PRI_oMnuAlertSettings.Size = new System.Drawing.Size(192, 214);
      this.PRI_oMnuAlertSettings.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.MnuClosing);
      // 
      // PRI_oMnuAL
      // 
      this.PRI_oMnuAL.Checked = true;
      this.PRI_oMnuAL.CheckState = System.Windows.Forms.CheckState.Checked;
      this.PRI_oMnuAL.Name = "PRI_oMnuAL";
      this.PRI_oMnuAL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAL.Text = "% Max Allowable Loss";
      this.PRI_oMnuAL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuAB
      // 
      this.PRI_oMnuAB.Name = "PRI_oMnuAB";
      this.PRI_oMnuAB.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAB.Text = "Account Balance";
      this.PRI_oMnuAB.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuAM
      // 
      this.PRI_oMnuAM.Name = "PRI_oMnuAM";
      this.PRI_oMnuAM.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAM.Text = "Available Margin";
      this.PRI_oMnuAM.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuQL
      // 
      this.PRI_oMnuQL.Name = "PRI_oMnuQL";
      this.PRI_oMnuQL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuQL.Text = "Quantity Limits";
      this.PRI_oMnuQL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuOPL
      // 
      this.PRI_oMnuOPL.Name = "PRI_oMnuOPL";
      this.PRI_oMnuOPL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuOPL.Text = "Open Profit/Loss";
      this.PRI_oMnuOPL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuPL
      // 
      this.PRI_oMnuPL.Name = "PRI_oMnuPL";
      this.PRI_oMnuPL.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuPL.Text = "P&&L";
      this.PRI_oMnuPL.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuSepAlert
      // 
      this.PRI_oMnuSepAlert.Name = "PRI_oMnuSepAlert";
      this.PRI_oMnuSepAlert.Size = new System.Drawing.Size(188, 6);
      // 
      // PRI_oMnuAll
      // 
      this.PRI_oMnuAll.Name = "PRI_oMnuAll";
      this.PRI_oMnuAll.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuAll.Text = "All";
      this.PRI_oMnuAll.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuNone
      // 
      this.PRI_oMnuNone.Name = "PRI_oMnuNone";
      this.PRI_oMnuNone.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuNone.Text = "None";
      this.PRI_oMnuNone.Click += new System.EventHandler(this.MnuAlertByClick);
      // 
      // PRI_oMnuSepConf
      // 
      this.PRI_oMnuSepConf.Name = "PRI_oMnuSepConf";
      this.PRI_oMnuSepConf.Size = new System.Drawing.Size(188, 6);
      // 
      // PRI_oMnuConfigureAlert
      // 
      this.PRI_oMnuConfigureAlert.Name = "PRI_oMnuConfigureAlert";
      this.PRI_oMnuConfigureAlert.Size = new System.Drawing.Size(191, 22);
      this.PRI_oMnuConfigureAlert.Text = "Configure";
      this.PRI_oMnuConfigureAlert.Click += new System.EventHandler(this.MnuConfigureAlertClick);
      // 
      // PRI_oPnlAddAcc
      // 
      this.PRI_oPnlAddAcc.Angle = 90;
      this.PRI_oPnlAddAcc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlAddAcc.BackgroundImage")));
      this.PRI_oPnlAddAcc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.PRI_oPnlAddAcc.BellShape = false;
      this.PRI_oPnlAddAcc.BorderColor = System.Drawing.Color.Empty;
      this.PRI_oPnlAddAcc.Controls.Add(this.PRI_oBnAddAcc);
      this.PRI_oPnlAddAcc.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PRI_oPnlAddAcc.GradientColor1 = System.Drawing.Color.White;
      this.PRI_oPnlAddAcc.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.PRI_oPnlAddAcc.Location = new System.Drawing.Point(0, 601);
      this.PRI_oPnlAddAcc.ManualRepaint = false;
      this.PRI_oPnlAddAcc.Name = "PRI_oPnlAddAcc";
      this.PRI_oPnlAddAcc.Size = new System.Drawing.Size(1222, 49);
      this.PRI_oPnlAddAcc.TabIndex = 132;
      this.PRI_oPnlAddAcc.TabStop = true;
      // 
      // PRI_oBnAddAcc
      // 
      this.PRI_oBnAddAcc.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.PRI_oBnAddAcc.BackColor = System.Drawing.Color.RoyalBlue;
      this.PRI_oBnAddAcc.CornerRadius = 100;
      this.PRI_oBnAddAcc.FlatStyle = false;
      this.PRI_oBnAddAcc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.PRI_oBnAddAcc.ForeColor = System.Drawing.Color.White;
      this.PRI_oBnAddAcc.Location = new System.Drawing.Point(537, 4);
      this.PRI_oBnAddAcc.Name = "PRI_oBnAddAcc";
      this.PRI_oBnAddAcc.Operation = null;
      this.PRI_oBnAddAcc.RoundCorners = Corners.All;
      this.PRI_oBnAddAcc.Size = new System.Drawing.Size(188, 41);
      this.PRI_oBnAddAcc.TabIndex = 2;
      this.PRI_oBnAddAcc.Text = "&Load Accounts";
      this.PRI_oBnAddAcc.Click += new System.EventHandler(this.BnAddAccClick);
      // 
      // PRI_oMnuAccMulti
      // 
      this.PRI_oMnuAccMulti.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuPullAllOrdersMulti,
            this.PRI_oMnuSep78,
            this.PRI_oMnuPullAllExitMulti,
            this.PRI_oMnuSep77,
            this.PRI_oMnuPerfHistory2,
            this.PRI_oMnuFillHistory2});
      this.PRI_oMnuAccMulti.Name = "PRI_oMnuIB";
      this.PRI_oMnuAccMulti.Size = new System.Drawing.Size(277, 104);
      // 
      // PRI_oMnuPullAllOrdersMulti
      // 
      this.PRI_oMnuPullAllOrdersMulti.Name = "PRI_oMnuPullAllOrdersMulti";
      this.PRI_oMnuPullAllOrdersMulti.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPullAllOrdersMulti.Text = "&Pull Working Orders";
      this.PRI_oMnuPullAllOrdersMulti.Click += new System.EventHandler(this.MnuPullAllOrdersMultiClick);
      // 
      // PRI_oMnuSep78
      // 
      this.PRI_oMnuSep78.Name = "PRI_oMnuSep78";
      this.PRI_oMnuSep78.Size = new System.Drawing.Size(273, 6);
      // 
      // PRI_oMnuPullAllExitMulti
      // 
      this.PRI_oMnuPullAllExitMulti.Name = "PRI_oMnuPullAllExitMulti";
      this.PRI_oMnuPullAllExitMulti.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPullAllExitMulti.Text = "Pull Working Orders and &Exit Positions";
      this.PRI_oMnuPullAllExitMulti.Click += new System.EventHandler(this.MnuPullAllExitMultiClick);
      // 
      // PRI_oMnuSep77
      // 
      this.PRI_oMnuSep77.Name = "PRI_oMnuSep77";
      this.PRI_oMnuSep77.Size = new System.Drawing.Size(273, 6);
      this.PRI_oMnuSep77.Visible = false;
      // 
      // PRI_oMnuPerfHistory2
      // 
      this.PRI_oMnuPerfHistory2.Name = "PRI_oMnuPerfHistory2";
      this.PRI_oMnuPerfHistory2.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuPerfHistory2.Text = "Performance";
      this.PRI_oMnuPerfHistory2.Visible = false;
      this.PRI_oMnuPerfHistory2.Click += new System.EventHandler(this.MnuPerfHistoryClick);
      // 
      // PRI_oMnuFillHistory2
      // 
      this.PRI_oMnuFillHistory2.Name = "PRI_oMnuFillHistory2";
      this.PRI_oMnuFillHistory2.Size = new System.Drawing.Size(276, 22);
      this.PRI_oMnuFillHistory2.Text = "Fill History";
      this.PRI_oMnuFillHistory2.Visible = false;
      this.PRI_oMnuFillHistory2.Click += new System.EventHandler(this.MnuFillHistoryClick);
      // 
      // IBDash
      // 
      this.ClientSize = new System.Drawing.Size(1222, 694);
      this.Controls.Add(this.PRI_oPnlGrid);
      this.Controls.Add(this.PRI_oPnlAddAcc);
      this.Controls.Add(this.PRI_oPnlIB);
      this.Controls.Add(this.PRI_oPnlPNL);
      this.Header = true;
      this.Name = "IBDash";
      this.Text = "IB Dashboard";
      this.Load += new System.EventHandler(this.FrmLoad);
      this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
      this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
      this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlPNL, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlIB, 0);
      this.Controls.SetChildIndex(this.PRI_oPnlAddAcc, 0);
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
      this.PRI_oPnlGrid.ResumeLayout(false);
      this.PRI_oPnlMoreOptions.ResumeLayout(false);
      this.PRI_oPnlMoreOptions.PerformLayout();
      this.PRI_oGpMoreOptions.ResumeLayout(false);
      this.PRI_oGpMoreOptions.PerformLayout();
      this.PRI_oPnlLegendTracker.ResumeLayout(false);
      this.PRI_oPnlLegendTracker.PerformLayout();
      this.PRI_oGpLgLegend.ResumeLayout(false);
      this.PRI_oGpLgLegend.PerformLayout();
      this.PRI_oPnlTb.ResumeLayout(false);
      this.PRI_oPnlTb.PerformLayout();
      this.PRI_oPnlPNL.ResumeLayout(false);
      this.PRI_oPnlPNL.PerformLayout();
      this.PRI_oPnlText.ResumeLayout(false);
      this.PRI_oPnlText.PerformLayout();
      this.PRI_oMnuAccProps.ResumeLayout(false);
      this.PRI_oMnuIB.ResumeLayout(false);
      this.PRI_oMnuAlertSettings.ResumeLayout(false);
      this.PRI_oPnlAddAcc.ResumeLayout(false);
      this.PRI_oMnuAccMulti.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }

  #endregion
}
