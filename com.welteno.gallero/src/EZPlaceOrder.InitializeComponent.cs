/*
 * Builds the order form's controls, sets their layout and starting values, nests them in panels
 * and wires their events to the form's handlers.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using ZCom = zombo.ZomboCom;

namespace com.welteno.gallero
{
  /// <summary>
  /// Form used to place order in the desired account managed by GalleRo.
  /// </summary>
  public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
  {
    #region Initialize Components
    /// <summary>
    /// Each container's layout stays suspended until all its children are added, so positions are
    /// computed once at the end.
    /// </summary>
    private void InitializeComponent()
    {
      this.PRI_oMainGrpBox = new GroupBoxEx();
      this.PRI_oCbTasAt = new ComboBoxEx();
      this.PRI_oChkTasAt = new System.Windows.Forms.Label();
      this.PRI_oPnlFreeze = new System.Windows.Forms.Panel();
      this.PRI_oDtpDpFreeze = new TimeControl();
      this.PRI_oLblFreezeMsg = new System.Windows.Forms.Label();
      this.PRI_oChkFreezeAt = new System.Windows.Forms.CheckBox();
      this.PRI_oLblFrozen = new LinkLabelEx();
      this.PRI_oPnlGpStp = new System.Windows.Forms.Panel();
      this.PRI_oNmStpTicks = new Numeric();
      this.PRI_oCbStpPriceField = new ComboBoxEx();
      this.PRI_oLblStpPriceField = new System.Windows.Forms.Label();
      this.PRI_oLblStpTicks = new System.Windows.Forms.Label();
      this.PRI_oPnlGpLim = new System.Windows.Forms.Panel();
      this.PRI_oLblLimStop = new System.Windows.Forms.Label();
      this.PRI_oCbLimPriceField = new ComboBoxEx();
      this.PRI_oNmLimTicks = new Numeric();
      this.PRI_oLblLimPriceField = new System.Windows.Forms.Label();
      this.PRI_oLblLimTicks = new System.Windows.Forms.Label();
      this.PRI_oTxtLimitPrice = new AlphaText();
      this.PRI_oRdDecimal = new System.Windows.Forms.RadioButton();
      this.PRI_oRdTicks = new System.Windows.Forms.RadioButton();
      this.PRI_oPnlTr = new System.Windows.Forms.Panel();
      this.PRI_oNmTrTicks = new Numeric();
      this.PRI_oCbTrField = new ComboBoxEx();
      this.PRI_oLblTr = new System.Windows.Forms.Label();
      this.PRI_oLblTrField = new System.Windows.Forms.Label();
      this.PRI_oLblTrTicks = new System.Windows.Forms.Label();
      this.PRI_oChkTr = new System.Windows.Forms.CheckBox();
      this.PRI_oDuOrderPrice = new Domain();
      this.PRI_oDuStopPrice = new Domain();
      this.PRI_oLblStopPrice = new System.Windows.Forms.Label();
      this.PRI_oLblOrdPrice = new System.Windows.Forms.Label();
      this.PRI_oPnlLim = new System.Windows.Forms.Panel();
      this.PRI_oRdLimDynamic = new System.Windows.Forms.RadioButton();
      this.PRI_oRdLimStatic = new System.Windows.Forms.RadioButton();
      this.PRI_oCbRoute = new ComboBoxEx();
      this.PRI_oCbVenue2 = new ComboBoxEx();
      this.PRI_oLblRoute = new System.Windows.Forms.Label();
      this.PRI_oNmTicketFee = new Numeric();
      this.PRI_oLblTicketFee = new System.Windows.Forms.Label();
      this.PRI_oTxtAccount = new AlphaText();
      this.PRI_oCbAccounts = new ComboBoxSearchable();
      this.PRI_oTxtPriceType = new AlphaText();
      this.PRI_oLblMore = new LinkLabelEx();
      this.PRI_oTxtVenue = new AlphaText();
      this.PRI_oTxtDuration = new AlphaText();
      this.PRI_oTxtSymbol = new AlphaText();
      this.PRI_oTxtExchange = new AlphaText();
      this.PRI_oTxtQty = new AlphaText();
      this.PRI_oTxtTrans = new AlphaText();
      this.PRI_oCbTxnType = new ComboBoxEx();
      this.PRI_oCbContract = new ComboBoxEx();
      this.PRI_oCbOrderType = new ComboBoxEx();
      this.PRI_oNuOrderSize = new Numeric();
      this.PRI_oCbOrderDuration = new ComboBoxEx();
      this.PRI_oLblOrdDur = new System.Windows.Forms.Label();
      this.PRI_oCbExchange = new ComboBoxEx();
      this.PRI_oLblExch = new System.Windows.Forms.Label();
      this.PRI_oLblOrdSize = new System.Windows.Forms.Label();
      this.PRI_oLblOrdType = new System.Windows.Forms.Label();
      this.PRI_oLblSymbol = new System.Windows.Forms.Label();
      this.PRI_oLblCont = new System.Windows.Forms.Label();
      this.PRI_oCbVenue = new ComboBoxEx();
      this.PRI_oPnlMore = new System.Windows.Forms.Panel();
      this.PRI_oLblCancel = new System.Windows.Forms.Label();
      this.PRI_oLblRelease = new System.Windows.Forms.Label();
      this.PRI_oLblUse = new System.Windows.Forms.Label();
      this.PRI_oNmMktAfter = new Numeric();
      this.PRI_oLblUserTagSaveDel = new LinkLabelEx();
      this.PRI_oLblReleaseWPand = new System.Windows.Forms.Label();
      this.PRI_oLblReleaseWField = new System.Windows.Forms.Label();
      this.PRI_oCbUserTag = new ComboBoxEx();
      this.PRI_oNmReleaseW = new Numeric();
      this.PRI_oChkUserTag = new System.Windows.Forms.CheckBox();
      this.PRI_oLblReleaseW = new System.Windows.Forms.Label();
      this.PRI_oCbReleaseW = new ComboBoxEx();
      this.PRI_oCbReleaseWP = new ComboBoxEx();
      this.PRI_oLblReleaseWP = new System.Windows.Forms.Label();
      this.PRI_oDuReleaseWP = new Domain();
      this.PRI_oChkReleaseW = new System.Windows.Forms.CheckBox();
      this.PRI_oGpBracket = new System.Windows.Forms.Panel();
      this.PRI_oRdBracketStatic = new System.Windows.Forms.RadioButton();
      this.PRI_oRdBracketDynamic = new System.Windows.Forms.RadioButton();
      this.PRI_oCbBracket = new ComboBoxEx();
      this.PRI_oChkBracket = new System.Windows.Forms.CheckBox();
      this.PRI_oBnBracketConfig = new System.Windows.Forms.Button();
      this.PRI_oDtCancelAt = new TimeControl();
      this.PRI_oLblCancelAt = new System.Windows.Forms.Label();
      this.PRI_oNmCancelAtMsec = new Numeric();
      this.PRI_oChkCancelAt = new System.Windows.Forms.CheckBox();
      this.PRI_oCbMode = new ComboBoxEx();
      this.PRI_oChkMode = new System.Windows.Forms.RadioButton();
      this.PRI_oDtRelease = new TimeControl();
      this.PRI_oChkReleaseAt = new System.Windows.Forms.RadioButton();
      this.PRI_oCbAccTemplate = new ComboBoxEx();
      this.PRI_oChkAccTemplates = new System.Windows.Forms.CheckBox();
      this.PRI_oBnAccTemplateConfig = new System.Windows.Forms.Button();
      this.PRI_oLblMSec = new System.Windows.Forms.Label();
      this.PRI_oNmReleaseMSec = new Numeric();
      this.PRI_oNmCancelAfter = new Numeric();
      this.PRI_oNmMaxShowQty = new Numeric();
      this.PRI_oChkMaxShowQty = new System.Windows.Forms.CheckBox();
      this.PRI_oChkCancelAfter = new System.Windows.Forms.CheckBox();
      this.PRI_oLblSecs = new System.Windows.Forms.Label();
      this.PRI_oChkRelease = new System.Windows.Forms.CheckBox();
      this.PRI_oChkAvalanche = new System.Windows.Forms.CheckBox();
      this.PRI_oPnlAvalanche = new System.Windows.Forms.Panel();
      this.PRI_oLblAvIntervalMin = new System.Windows.Forms.Label();
      this.PRI_oNmAvIntervalMin = new Numeric();
      this.PRI_oLblAvIntervalSec = new System.Windows.Forms.Label();
      this.PRI_oNmAvIntervalSec = new Numeric();
      this.PRI_oLblAvIntervalMs = new System.Windows.Forms.Label();
      this.PRI_oChkDisablePulse = new System.Windows.Forms.CheckBox();
      this.PRI_oCbAvMode = new ComboBoxEx();
      this.PRI_oLblSec = new System.Windows.Forms.Label();
      this.PRI_oNmDisablePulse = new Numeric();
      this.PRI_oChkAvMode = new System.Windows.Forms.CheckBox();
      this.PRI_oDtAvRelease = new TimeControl();
      this.PRI_oChkAvReleaseAt = new System.Windows.Forms.CheckBox();
      this.PRI_oLblAv1 = new System.Windows.Forms.Label();
      this.PRI_oNmAvTotOrders = new Numeric();
      this.PRI_oLblAv2 = new System.Windows.Forms.Label();
      this.PRI_oNmAvGroup = new Numeric();
      this.PRI_oLblAv4 = new System.Windows.Forms.Label();
      this.PRI_oNmAvInterval = new Numeric();
      this.PRI_oNmAvReleaseMSec = new Numeric();
      this.PRI_oLblAv3 = new System.Windows.Forms.Label();
      this.PRI_oLblAv6 = new System.Windows.Forms.Label();
      this.PRI_oPnlDp = new System.Windows.Forms.Panel();
      this.PRI_oNmDpNumOrders = new Numeric();
      this.PRI_oNmDpTotalQty = new Numeric();
      this.PRI_oLblDp11 = new System.Windows.Forms.Label();
      this.PRI_oLblDp10 = new System.Windows.Forms.Label();
      this.PRI_oPnlDpTo = new System.Windows.Forms.Panel();
      this.PRI_oRdDpModeTo = new System.Windows.Forms.RadioButton();
      this.PRI_oRdDpTimeTo = new System.Windows.Forms.RadioButton();
      this.PRI_oDtDpEnd = new TimeControl();
      this.PRI_oNmDpEnd = new Numeric();
      this.PRI_oLblDp8 = new System.Windows.Forms.Label();
      this.PRI_oCbDpModeEnd = new ComboBoxEx();
      this.PRI_oPnlDpFrom = new System.Windows.Forms.Panel();
      this.PRI_oCbDpModeStart = new ComboBoxEx();
      this.PRI_oNmDpStart = new Numeric();
      this.PRI_oLblDp3 = new System.Windows.Forms.Label();
      this.PRI_oDtDpStart = new TimeControl();
      this.PRI_oRdDpTimeFrom = new System.Windows.Forms.RadioButton();
      this.PRI_oRdDpModeFrom = new System.Windows.Forms.RadioButton();
      this.PRI_oChkDpNumOrders = new System.Windows.Forms.CheckBox();
      this.PRI_oChkDpTotalQty = new System.Windows.Forms.CheckBox();
      this.PRI_oNmDpInterval = new Numeric();
      this.PRI_oLblDp1 = new System.Windows.Forms.Label();
      this.PRI_oLblDp2 = new System.Windows.Forms.Label();
      this.PRI_oPnlDpLimit = new System.Windows.Forms.Panel();
      this.PRI_oCbDpPriceField = new ComboBoxEx();
      this.PRI_oLblDp7 = new System.Windows.Forms.Label();
      this.PRI_oLblDp5 = new System.Windows.Forms.Label();
      this.PRI_oNmDpTicks = new Numeric();
      this.PRI_oChkDrip = new System.Windows.Forms.CheckBox();
      this.PRI_oPnlConMkt = new System.Windows.Forms.Panel();
      this.PRI_oChkMktOnRej = new System.Windows.Forms.CheckBox();
      this.PRI_oLblMktAfter = new System.Windows.Forms.Label();
      this.PRI_oLblToMkt = new System.Windows.Forms.Label();
      this.PRI_oChkMktAfter = new System.Windows.Forms.CheckBox();
      this.PRI_oChkMktAt = new System.Windows.Forms.CheckBox();
      this.PRI_oNmMktAtMsec = new Numeric();
      this.PRI_oLblMktAt = new System.Windows.Forms.Label();
      this.PRI_oChkMktWhen = new System.Windows.Forms.CheckBox();
      this.PRI_oDtMktAt = new TimeControl();
      this.PRI_oLblAccId = new System.Windows.Forms.Label();
      this.PRI_oLblVenue = new System.Windows.Forms.Label();
      this.PRI_oLblDesc = new System.Windows.Forms.Label();
      this.PRI_oLblOrderDetails = new System.Windows.Forms.Label();
      this.PRI_oBnCancel = new System.Windows.Forms.Button();
      this.PRI_oBnPlaceOrder = new System.Windows.Forms.Button();
      this.PRI_oCbProduct = new ComboBoxEx();
      this.PRI_oRdSell = new System.Windows.Forms.RadioButton();
      this.PRI_oRdBuy = new System.Windows.Forms.RadioButton();
      this.PRI_oGpTouch = new GroupBoxEx();
      this.PRI_oLblTouchPrice = new System.Windows.Forms.Label();
      this.PRI_oCbTriggerSymbol = new ComboBoxEx();
      this.PRI_oCbCompareField = new ComboBoxEx();
      this.PRI_oLblCompareField = new System.Windows.Forms.Label();
      this.PRI_oCbTriggerCondition = new ComboBoxEx();
      this.PRI_oLblTriggerCondition = new System.Windows.Forms.Label();
      this.PRI_oLblTriggerSymbol = new System.Windows.Forms.Label();
      this.PRI_oCbTriggerExchange = new ComboBoxEx();
      this.PRI_oLblTriggerExchange = new System.Windows.Forms.Label();
      this.PRI_oDuTouchPrice = new Domain();
      this.PRI_oLblArt3 = new System.Windows.Forms.Label();
      this.PRI_oLblArt1 = new System.Windows.Forms.Label();
      this.PRI_oLblArt2 = new System.Windows.Forms.Label();
      this.PRI_oChkCloseAfter = new System.Windows.Forms.CheckBox();
      this.PRI_oLblMessage = new System.Windows.Forms.Label();
      this.PRI_oLblUpdate = new System.Windows.Forms.LinkLabel();
      this.PRI_oChkOnTop = new System.Windows.Forms.CheckBox();
      this.PRI_oMainGrpBox.SuspendLayout();
      this.PRI_oPnlFreeze.SuspendLayout();
      this.PRI_oPnlGpStp.SuspendLayout();
      this.PRI_oPnlGpLim.SuspendLayout();
      this.PRI_oPnlTr.SuspendLayout();
      this.PRI_oPnlLim.SuspendLayout();
      this.PRI_oPnlMore.SuspendLayout();
      this.PRI_oGpBracket.SuspendLayout();
      this.PRI_oPnlAvalanche.SuspendLayout();
      this.PRI_oPnlDp.SuspendLayout();
      this.PRI_oPnlDpTo.SuspendLayout();
      this.PRI_oPnlDpFrom.SuspendLayout();
      this.PRI_oPnlDpLimit.SuspendLayout();
      this.PRI_oPnlConMkt.SuspendLayout();
      this.PRI_oGpTouch.SuspendLayout();
      this.SuspendLayout();
      // 
      // PRI_oMainGrpBox
      // 
      this.PRI_oMainGrpBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.PRI_oMainGrpBox.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbTasAt);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oChkTasAt);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlFreeze);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblFrozen);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlGpStp);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlGpLim);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtLimitPrice);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdDecimal);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdTicks);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlTr);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oChkTr);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDuOrderPrice);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDuStopPrice);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblStopPrice);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdPrice);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlLim);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbRoute);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbVenue2);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblRoute);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oNmTicketFee);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblTicketFee);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtAccount);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbAccounts);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtPriceType);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblMore);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtVenue);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtDuration);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtSymbol);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtExchange);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtQty);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtTrans);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbTxnType);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbContract);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbOrderType);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oNuOrderSize);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbOrderDuration);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdDur);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbExchange);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblExch);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdSize);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdType);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblSymbol);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblCont);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbVenue);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oPnlMore);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAccId);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblVenue);
      this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblDesc);
      this.PRI_oMainGrpBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oMainGrpBox.Location = new System.Drawing.Point(5, 0);
      this.PRI_oMainGrpBox.Name = "PRI_oMainGrpBox";
      this.PRI_oMainGrpBox.Size = new System.Drawing.Size(982, 655);
      this.PRI_oMainGrpBox.TabIndex = 0;
      this.PRI_oMainGrpBox.TabStop = false;
      // 
      // PRI_oCbTasAt
      // 
      this.PRI_oCbTasAt.AutoDropDown = true;
      this.PRI_oCbTasAt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbTasAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbTasAt.IsNullable = false;
      this.PRI_oCbTasAt.Items.AddRange(new object[] {
            "Pre-Open"});
      this.PRI_oCbTasAt.Location = new System.Drawing.Point(80, 123);
      this.PRI_oCbTasAt.MaxDropDownItems = 16;
      this.PRI_oCbTasAt.Name = "PRI_oCbTasAt";
      this.PRI_oCbTasAt.Size = new System.Drawing.Size(112, 24);
      this.PRI_oCbTasAt.Sorted = true;
      this.PRI_oCbTasAt.TabIndex = 74;
      this.PRI_oCbTasAt.Tag2 = null;
      this.PRI_oCbTasAt.Visible = false;
      // 
      // PRI_oChkTasAt
      // 
      this.PRI_oChkTasAt.AutoSize = true;
      this.PRI_oChkTasAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkTasAt.Location = new System.Drawing.Point(7, 127);
      this.PRI_oChkTasAt.Name = "PRI_oChkTasAt";
      this.PRI_oChkTasAt.Size = new System.Drawing.Size(58, 16);
      this.PRI_oChkTasAt.TabIndex = 73;
      this.PRI_oChkTasAt.Text = "Release At";
      this.PRI_oChkTasAt.Visible = false;
      // 
      // PRI_oPnlFreeze
      // 
      this.PRI_oPnlFreeze.Controls.Add(this.PRI_oDtpDpFreeze);
      this.PRI_oPnlFreeze.Controls.Add(this.PRI_oLblFreezeMsg);
      this.PRI_oPnlFreeze.Controls.Add(this.PRI_oChkFreezeAt);
      this.PRI_oPnlFreeze.Location = new System.Drawing.Point(815, 75);
      this.PRI_oPnlFreeze.Name = "PRI_oPnlFreeze";
      this.PRI_oPnlFreeze.Size = new System.Drawing.Size(159, 41);
      this.PRI_oPnlFreeze.TabIndex = 17;
      this.PRI_oPnlFreeze.Visible = false;
      // 
      // PRI_oDtpDpFreeze
      // 
      this.PRI_oDtpDpFreeze.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oDtpDpFreeze.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.PRI_oDtpDpFreeze.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtpDpFreeze.Location = new System.Drawing.Point(83, 12);
      this.PRI_oDtpDpFreeze.Name = "PRI_oDtpDpFreeze";
      this.PRI_oDtpDpFreeze.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtpDpFreeze.Size = new System.Drawing.Size(71, 24);
      this.PRI_oDtpDpFreeze.TabIndex = 1;
      this.PRI_oDtpDpFreeze.Visible = false;
      // 
      // PRI_oLblFreezeMsg
      // 
      this.PRI_oLblFreezeMsg.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.PRI_oLblFreezeMsg.ForeColor = System.Drawing.Color.Maroon;
      this.PRI_oLblFreezeMsg.Location = new System.Drawing.Point(4, -2);
      this.PRI_oLblFreezeMsg.Name = "PRI_oLblFreezeMsg";
      this.PRI_oLblFreezeMsg.Size = new System.Drawing.Size(87, 16);
      this.PRI_oLblFreezeMsg.TabIndex = 76;
      this.PRI_oLblFreezeMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblFreezeMsg.Visible = false;
      // 
      // PRI_oChkFreezeAt
      // 
      this.PRI_oChkFreezeAt.AutoSize = true;
      this.PRI_oChkFreezeAt.Location = new System.Drawing.Point(7, 16);
      this.PRI_oChkFreezeAt.Name = "PRI_oChkFreezeAt";
      this.PRI_oChkFreezeAt.Size = new System.Drawing.Size(75, 20);
      this.PRI_oChkFreezeAt.TabIndex = 0;
      this.PRI_oChkFreezeAt.Text = "Freeze At";
      this.PRI_oChkFreezeAt.CheckedChanged += new System.EventHandler(this.ChkFreezeChanged);
      // 
      // PRI_oLblFrozen
      // 
      this.PRI_oLblFrozen.AutoSize = true;
      this.PRI_oLblFrozen.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblFrozen.LinkColor = System.Drawing.Color.Yellow;
      this.PRI_oLblFrozen.Location = new System.Drawing.Point(509, 119);
      this.PRI_oLblFrozen.Name = "PRI_oLblFrozen";
      this.PRI_oLblFrozen.ShowFocusRect = true;
      this.PRI_oLblFrozen.Size = new System.Drawing.Size(43, 16);
      this.PRI_oLblFrozen.TabIndex = 72;
      this.PRI_oLblFrozen.TabStop = true;
      this.PRI_oLblFrozen.Tag2 = null;
      this.PRI_oLblFrozen.Text = "Freeze";
      this.PRI_oLblFrozen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblFrozen.Visible = false;
      this.PRI_oLblFrozen.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblFrozen.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblFrozenEnterPressed);
      this.PRI_oLblFrozen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblFrozenMouseUp);
      // 
      // PRI_oPnlGpStp
      // 
      this.PRI_oPnlGpStp.Controls.Add(this.PRI_oNmStpTicks);
      this.PRI_oPnlGpStp.Controls.Add(this.PRI_oCbStpPriceField);
      this.PRI_oPnlGpStp.Controls.Add(this.PRI_oLblStpPriceField);
      this.PRI_oPnlGpStp.Controls.Add(this.PRI_oLblStpTicks);
      this.PRI_oPnlGpStp.Location = new System.Drawing.Point(661, 118);
      this.PRI_oPnlGpStp.Name = "PRI_oPnlGpStp";
      this.PRI_oPnlGpStp.Size = new System.Drawing.Size(150, 44);
      this.PRI_oPnlGpStp.TabIndex = 14;
      this.PRI_oPnlGpStp.Visible = false;
      // 
      // PRI_oNmStpTicks
      // 
      this.PRI_oNmStpTicks.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmStpTicks.DecimalPlaces = 0;
      this.PRI_oNmStpTicks.FocusOnUpDown = false;
      this.PRI_oNmStpTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmStpTicks.FormatString = null;
      this.PRI_oNmStpTicks.FormatText = false;
      this.PRI_oNmStpTicks.HandleMouseEnter = false;
      this.PRI_oNmStpTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmStpTicks.Location = new System.Drawing.Point(93, 13);
      this.PRI_oNmStpTicks.Name = "PRI_oNmStpTicks";
      this.PRI_oNmStpTicks.ReadOnly = false;
      this.PRI_oNmStpTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmStpTicks.SelectAllOnEnter = false;
      this.PRI_oNmStpTicks.Size = new System.Drawing.Size(51, 24);
      this.PRI_oNmStpTicks.TabIndex = 69;
      this.PRI_oNmStpTicks.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oCbStpPriceField
      // 
      this.PRI_oCbStpPriceField.AutoDropDown = true;
      this.PRI_oCbStpPriceField.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbStpPriceField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbStpPriceField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbStpPriceField.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbStpPriceField.IsNullable = false;
      this.PRI_oCbStpPriceField.Location = new System.Drawing.Point(4, 14);
      this.PRI_oCbStpPriceField.MaxDropDownItems = 16;
      this.PRI_oCbStpPriceField.Name = "PRI_oCbStpPriceField";
      this.PRI_oCbStpPriceField.Size = new System.Drawing.Size(84, 24);
      this.PRI_oCbStpPriceField.Sorted = true;
      this.PRI_oCbStpPriceField.TabIndex = 67;
      this.PRI_oCbStpPriceField.Tag2 = null;
      this.PRI_oCbStpPriceField.SelectedIndexChanged += new System.EventHandler(this.CbLimPriceFieldIndexChanged);
      // 
      // PRI_oLblStpPriceField
      // 
      this.PRI_oLblStpPriceField.AutoSize = true;
      this.PRI_oLblStpPriceField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblStpPriceField.Location = new System.Drawing.Point(2, -1);
      this.PRI_oLblStpPriceField.Name = "PRI_oLblStpPriceField";
      this.PRI_oLblStpPriceField.Size = new System.Drawing.Size(59, 16);
      this.PRI_oLblStpPriceField.TabIndex = 68;
      this.PRI_oLblStpPriceField.Text = "Price Field";
      // 
      // PRI_oLblStpTicks
      // 
      this.PRI_oLblStpTicks.AutoSize = true;
      this.PRI_oLblStpTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblStpTicks.Location = new System.Drawing.Point(90, -1);
      this.PRI_oLblStpTicks.Name = "PRI_oLblStpTicks";
      this.PRI_oLblStpTicks.Size = new System.Drawing.Size(64, 16);
      this.PRI_oLblStpTicks.TabIndex = 71;
      this.PRI_oLblStpTicks.Text = "Tick Offset";
      // 
      // PRI_oPnlGpLim
      // 
      this.PRI_oPnlGpLim.Controls.Add(this.PRI_oLblLimStop);
      this.PRI_oPnlGpLim.Controls.Add(this.PRI_oCbLimPriceField);
      this.PRI_oPnlGpLim.Controls.Add(this.PRI_oNmLimTicks);
      this.PRI_oPnlGpLim.Controls.Add(this.PRI_oLblLimPriceField);
      this.PRI_oPnlGpLim.Controls.Add(this.PRI_oLblLimTicks);
      this.PRI_oPnlGpLim.Location = new System.Drawing.Point(661, 74);
      this.PRI_oPnlGpLim.Name = "PRI_oPnlGpLim";
      this.PRI_oPnlGpLim.Size = new System.Drawing.Size(150, 44);
      this.PRI_oPnlGpLim.TabIndex = 12;
      this.PRI_oPnlGpLim.Visible = false;
      // 
      // PRI_oLblLimStop
      // 
      this.PRI_oLblLimStop.AutoSize = true;
      this.PRI_oLblLimStop.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblLimStop.Location = new System.Drawing.Point(4, 17);
      this.PRI_oLblLimStop.Name = "PRI_oLblLimStop";
      this.PRI_oLblLimStop.Size = new System.Drawing.Size(58, 16);
      this.PRI_oLblLimStop.TabIndex = 72;
      this.PRI_oLblLimStop.Text = STOPPRICE_C;
      this.PRI_oLblLimStop.Visible = false;
      // 
      // PRI_oCbLimPriceField
      // 
      this.PRI_oCbLimPriceField.AutoDropDown = true;
      this.PRI_oCbLimPriceField.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbLimPriceField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbLimPriceField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbLimPriceField.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbLimPriceField.IsNullable = false;
      this.PRI_oCbLimPriceField.Location = new System.Drawing.Point(5, 14);
      this.PRI_oCbLimPriceField.MaxDropDownItems = 16;
      this.PRI_oCbLimPriceField.Name = "PRI_oCbLimPriceField";
      this.PRI_oCbLimPriceField.Size = new System.Drawing.Size(84, 24);
      this.PRI_oCbLimPriceField.Sorted = true;
      this.PRI_oCbLimPriceField.TabIndex = 67;
      this.PRI_oCbLimPriceField.Tag2 = null;
      this.PRI_oCbLimPriceField.SelectedIndexChanged += new System.EventHandler(this.CbLimPriceFieldIndexChanged);
      // 
      // PRI_oNmLimTicks
      // 
      this.PRI_oNmLimTicks.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmLimTicks.DecimalPlaces = 0;
      this.PRI_oNmLimTicks.FocusOnUpDown = false;
      this.PRI_oNmLimTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmLimTicks.FormatString = null;
      this.PRI_oNmLimTicks.FormatText = false;
      this.PRI_oNmLimTicks.HandleMouseEnter = false;
      this.PRI_oNmLimTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmLimTicks.Location = new System.Drawing.Point(94, 13);
      this.PRI_oNmLimTicks.Name = "PRI_oNmLimTicks";
      this.PRI_oNmLimTicks.ReadOnly = false;
      this.PRI_oNmLimTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmLimTicks.SelectAllOnEnter = false;
      this.PRI_oNmLimTicks.Size = new System.Drawing.Size(51, 24);
      this.PRI_oNmLimTicks.TabIndex = 69;
      this.PRI_oNmLimTicks.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblLimPriceField
      // 
      this.PRI_oLblLimPriceField.AutoSize = true;
      this.PRI_oLblLimPriceField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblLimPriceField.Location = new System.Drawing.Point(3, -1);
      this.PRI_oLblLimPriceField.Name = "PRI_oLblLimPriceField";
      this.PRI_oLblLimPriceField.Size = new System.Drawing.Size(59, 16);
      this.PRI_oLblLimPriceField.TabIndex = 68;
      this.PRI_oLblLimPriceField.Text = "Price Field";
      // 
      // PRI_oLblLimTicks
      // 
      this.PRI_oLblLimTicks.AutoSize = true;
      this.PRI_oLblLimTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblLimTicks.Location = new System.Drawing.Point(91, -1);
      this.PRI_oLblLimTicks.Name = "PRI_oLblLimTicks";
      this.PRI_oLblLimTicks.Size = new System.Drawing.Size(64, 16);
      this.PRI_oLblLimTicks.TabIndex = 71;
      this.PRI_oLblLimTicks.Text = "Tick Offset";
      // 
      // PRI_oTxtLimitPrice
      // 
      this.PRI_oTxtLimitPrice.BackAlpha = 0;
      this.PRI_oTxtLimitPrice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtLimitPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtLimitPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtLimitPrice.Location = new System.Drawing.Point(582, 89);
      this.PRI_oTxtLimitPrice.Multiline = true;
      this.PRI_oTxtLimitPrice.Name = "PRI_oTxtLimitPrice";
      this.PRI_oTxtLimitPrice.ReadOnly = true;
      this.PRI_oTxtLimitPrice.SelectAllOnEnter = false;
      this.PRI_oTxtLimitPrice.Size = new System.Drawing.Size(75, 20);
      this.PRI_oTxtLimitPrice.TabIndex = 71;
      this.PRI_oTxtLimitPrice.TabStop = false;
      this.PRI_oTxtLimitPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.PRI_oTxtLimitPrice.Visible = false;
      // 
      // PRI_oRdDecimal
      // 
      this.PRI_oRdDecimal.AutoSize = true;
      this.PRI_oRdDecimal.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdDecimal.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oRdDecimal.Location = new System.Drawing.Point(660, 97);
      this.PRI_oRdDecimal.Name = "PRI_oRdDecimal";
      this.PRI_oRdDecimal.Size = new System.Drawing.Size(64, 20);
      this.PRI_oRdDecimal.TabIndex = 68;
      this.PRI_oRdDecimal.TabStop = true;
      this.PRI_oRdDecimal.Text = "Decimal";
      this.PRI_oRdDecimal.UseVisualStyleBackColor = false;
      this.PRI_oRdDecimal.Visible = false;
      this.PRI_oRdDecimal.CheckedChanged += new System.EventHandler(this.RdTypeCheckedChanged);
      // 
      // PRI_oRdTicks
      // 
      this.PRI_oRdTicks.AutoSize = true;
      this.PRI_oRdTicks.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdTicks.Checked = true;
      this.PRI_oRdTicks.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oRdTicks.Location = new System.Drawing.Point(660, 81);
      this.PRI_oRdTicks.Name = "PRI_oRdTicks";
      this.PRI_oRdTicks.Size = new System.Drawing.Size(52, 20);
      this.PRI_oRdTicks.TabIndex = 67;
      this.PRI_oRdTicks.TabStop = true;
      this.PRI_oRdTicks.Text = "Ticks";
      this.PRI_oRdTicks.UseVisualStyleBackColor = false;
      this.PRI_oRdTicks.Visible = false;
      this.PRI_oRdTicks.CheckedChanged += new System.EventHandler(this.RdTypeCheckedChanged);
      // 
      // PRI_oPnlTr
      // 
      this.PRI_oPnlTr.Controls.Add(this.PRI_oNmTrTicks);
      this.PRI_oPnlTr.Controls.Add(this.PRI_oCbTrField);
      this.PRI_oPnlTr.Controls.Add(this.PRI_oLblTr);
      this.PRI_oPnlTr.Controls.Add(this.PRI_oLblTrField);
      this.PRI_oPnlTr.Controls.Add(this.PRI_oLblTrTicks);
      this.PRI_oPnlTr.Location = new System.Drawing.Point(728, 116);
      this.PRI_oPnlTr.Name = "PRI_oPnlTr";
      this.PRI_oPnlTr.Size = new System.Drawing.Size(142, 44);
      this.PRI_oPnlTr.TabIndex = 16;
      this.PRI_oPnlTr.Visible = false;
      // 
      // PRI_oNmTrTicks
      // 
      this.PRI_oNmTrTicks.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmTrTicks.DecimalPlaces = 0;
      this.PRI_oNmTrTicks.FocusOnUpDown = false;
      this.PRI_oNmTrTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmTrTicks.FormatString = null;
      this.PRI_oNmTrTicks.FormatText = false;
      this.PRI_oNmTrTicks.HandleMouseEnter = false;
      this.PRI_oNmTrTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmTrTicks.Location = new System.Drawing.Point(89, 13);
      this.PRI_oNmTrTicks.Name = "PRI_oNmTrTicks";
      this.PRI_oNmTrTicks.ReadOnly = false;
      this.PRI_oNmTrTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmTrTicks.SelectAllOnEnter = false;
      this.PRI_oNmTrTicks.Size = new System.Drawing.Size(51, 24);
      this.PRI_oNmTrTicks.TabIndex = 69;
      this.PRI_oNmTrTicks.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oCbTrField
      // 
      this.PRI_oCbTrField.AutoDropDown = true;
      this.PRI_oCbTrField.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbTrField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbTrField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbTrField.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbTrField.IsNullable = false;
      this.PRI_oCbTrField.Location = new System.Drawing.Point(2, 14);
      this.PRI_oCbTrField.MaxDropDownItems = 16;
      this.PRI_oCbTrField.Name = "PRI_oCbTrField";
      this.PRI_oCbTrField.Size = new System.Drawing.Size(84, 24);
      this.PRI_oCbTrField.Sorted = true;
      this.PRI_oCbTrField.TabIndex = 67;
      this.PRI_oCbTrField.Tag2 = null;
      this.PRI_oCbTrField.SelectedIndexChanged += new System.EventHandler(this.CbLimPriceFieldIndexChanged);
      // 
      // PRI_oLblTr
      // 
      this.PRI_oLblTr.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblTr.Location = new System.Drawing.Point(-7, 10);
      this.PRI_oLblTr.Name = "PRI_oLblTr";
      this.PRI_oLblTr.Size = new System.Drawing.Size(15, 30);
      this.PRI_oLblTr.TabIndex = 70;
      this.PRI_oLblTr.Text = "{";
      this.PRI_oLblTr.Visible = false;
      // 
      // PRI_oLblTrField
      // 
      this.PRI_oLblTrField.AutoSize = true;
      this.PRI_oLblTrField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTrField.Location = new System.Drawing.Point(0, -1);
      this.PRI_oLblTrField.Name = "PRI_oLblTrField";
      this.PRI_oLblTrField.Size = new System.Drawing.Size(59, 16);
      this.PRI_oLblTrField.TabIndex = 68;
      this.PRI_oLblTrField.Text = "Price Field";
      // 
      // PRI_oLblTrTicks
      // 
      this.PRI_oLblTrTicks.AutoSize = true;
      this.PRI_oLblTrTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTrTicks.Location = new System.Drawing.Point(86, -1);
      this.PRI_oLblTrTicks.Name = "PRI_oLblTrTicks";
      this.PRI_oLblTrTicks.Size = new System.Drawing.Size(34, 16);
      this.PRI_oLblTrTicks.TabIndex = 71;
      this.PRI_oLblTrTicks.Text = "Ticks";
      // 
      // PRI_oChkTr
      // 
      this.PRI_oChkTr.AutoSize = true;
      this.PRI_oChkTr.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkTr.Location = new System.Drawing.Point(665, 134);
      this.PRI_oChkTr.Name = "PRI_oChkTr";
      this.PRI_oChkTr.Size = new System.Drawing.Size(63, 20);
      this.PRI_oChkTr.TabIndex = 15;
      this.PRI_oChkTr.Text = "Trail By";
      this.PRI_oChkTr.Visible = false;
      this.PRI_oChkTr.CheckedChanged += new System.EventHandler(this.ChkTrCheckedChanged);
      // 
      // PRI_oDuOrderPrice
      // 
      this.PRI_oDuOrderPrice.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDuOrderPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDuOrderPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDuOrderPrice.Location = new System.Drawing.Point(581, 87);
      this.PRI_oDuOrderPrice.Name = "PRI_oDuOrderPrice";
      this.PRI_oDuOrderPrice.ReadOnly = false;
      this.PRI_oDuOrderPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDuOrderPrice.ShowUpDown = true;
      this.PRI_oDuOrderPrice.Size = new System.Drawing.Size(76, 24);
      this.PRI_oDuOrderPrice.TabIndex = 11;
      this.PRI_oDuOrderPrice.Visible = false;
      // 
      // PRI_oDuStopPrice
      // 
      this.PRI_oDuStopPrice.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDuStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDuStopPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDuStopPrice.Location = new System.Drawing.Point(582, 131);
      this.PRI_oDuStopPrice.Name = "PRI_oDuStopPrice";
      this.PRI_oDuStopPrice.ReadOnly = false;
      this.PRI_oDuStopPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDuStopPrice.ShowUpDown = true;
      this.PRI_oDuStopPrice.Size = new System.Drawing.Size(76, 24);
      this.PRI_oDuStopPrice.TabIndex = 13;
      this.PRI_oDuStopPrice.Visible = false;
      // 
      // PRI_oLblStopPrice
      // 
      this.PRI_oLblStopPrice.AutoSize = true;
      this.PRI_oLblStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblStopPrice.Location = new System.Drawing.Point(580, 117);
      this.PRI_oLblStopPrice.Name = "PRI_oLblStopPrice";
      this.PRI_oLblStopPrice.Size = new System.Drawing.Size(58, 16);
      this.PRI_oLblStopPrice.TabIndex = 12;
      this.PRI_oLblStopPrice.Text = STOPPRICE_C;
      this.PRI_oLblStopPrice.Visible = false;
      // 
      // PRI_oLblOrdPrice
      // 
      this.PRI_oLblOrdPrice.AutoSize = true;
      this.PRI_oLblOrdPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblOrdPrice.Location = new System.Drawing.Point(579, 73);
      this.PRI_oLblOrdPrice.Name = "PRI_oLblOrdPrice";
      this.PRI_oLblOrdPrice.Size = new System.Drawing.Size(61, 16);
      this.PRI_oLblOrdPrice.TabIndex = 10;
      this.PRI_oLblOrdPrice.Text = "Limit Price";
      this.PRI_oLblOrdPrice.Visible = false;
      // 
      // PRI_oPnlLim
      // 
      this.PRI_oPnlLim.Controls.Add(this.PRI_oRdLimDynamic);
      this.PRI_oPnlLim.Controls.Add(this.PRI_oRdLimStatic);
      this.PRI_oPnlLim.Location = new System.Drawing.Point(510, 80);
      this.PRI_oPnlLim.Name = "PRI_oPnlLim";
      this.PRI_oPnlLim.Size = new System.Drawing.Size(70, 39);
      this.PRI_oPnlLim.TabIndex = 10;
      this.PRI_oPnlLim.Visible = false;
      // 
      // PRI_oRdLimDynamic
      // 
      this.PRI_oRdLimDynamic.AutoSize = true;
      this.PRI_oRdLimDynamic.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdLimDynamic.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oRdLimDynamic.Location = new System.Drawing.Point(0, 18);
      this.PRI_oRdLimDynamic.Name = "PRI_oRdLimDynamic";
      this.PRI_oRdLimDynamic.Size = new System.Drawing.Size(68, 20);
      this.PRI_oRdLimDynamic.TabIndex = 70;
      this.PRI_oRdLimDynamic.Text = "Dynamic";
      this.PRI_oRdLimDynamic.UseVisualStyleBackColor = false;
      this.PRI_oRdLimDynamic.CheckedChanged += new System.EventHandler(this.RdLimCheckedChanged);
      // 
      // PRI_oRdLimStatic
      // 
      this.PRI_oRdLimStatic.AutoSize = true;
      this.PRI_oRdLimStatic.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oRdLimStatic.Checked = true;
      this.PRI_oRdLimStatic.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oRdLimStatic.Location = new System.Drawing.Point(0, 0);
      this.PRI_oRdLimStatic.Name = "PRI_oRdLimStatic";
      this.PRI_oRdLimStatic.Size = new System.Drawing.Size(56, 20);
      this.PRI_oRdLimStatic.TabIndex = 69;
      this.PRI_oRdLimStatic.TabStop = true;
      this.PRI_oRdLimStatic.Text = "Static";
      this.PRI_oRdLimStatic.UseVisualStyleBackColor = false;
      this.PRI_oRdLimStatic.CheckedChanged += new System.EventHandler(this.RdLimCheckedChanged);
      // 
      // PRI_oCbRoute
      // 
      this.PRI_oCbRoute.AutoDropDown = true;
      this.PRI_oCbRoute.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbRoute.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbRoute.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbRoute.IsNullable = false;
      this.PRI_oCbRoute.Location = new System.Drawing.Point(394, 28);
      this.PRI_oCbRoute.MaxDropDownItems = 16;
      this.PRI_oCbRoute.Name = "PRI_oCbRoute";
      this.PRI_oCbRoute.Size = new System.Drawing.Size(110, 24);
      this.PRI_oCbRoute.Sorted = true;
      this.PRI_oCbRoute.TabIndex = 3;
      this.PRI_oCbRoute.Tag2 = null;
      this.PRI_oCbRoute.Visible = false;
      this.PRI_oCbRoute.SelectedIndexChanged += new System.EventHandler(this.CbRouteIndexChanged);
      // 
      // PRI_oCbVenue2
      // 
      this.PRI_oCbVenue2.AutoDropDown = true;
      this.PRI_oCbVenue2.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbVenue2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbVenue2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbVenue2.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbVenue2.IsNullable = false;
      this.PRI_oCbVenue2.Location = new System.Drawing.Point(506, 28);
      this.PRI_oCbVenue2.MaxDropDownItems = 16;
      this.PRI_oCbVenue2.Name = "PRI_oCbVenue2";
      this.PRI_oCbVenue2.Size = new System.Drawing.Size(156, 24);
      this.PRI_oCbVenue2.Sorted = true;
      this.PRI_oCbVenue2.TabIndex = 4;
      this.PRI_oCbVenue2.Tag2 = null;
      this.PRI_oCbVenue2.Visible = false;
      // 
      // PRI_oLblRoute
      // 
      this.PRI_oLblRoute.AutoSize = true;
      this.PRI_oLblRoute.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblRoute.Location = new System.Drawing.Point(392, 14);
      this.PRI_oLblRoute.Name = "PRI_oLblRoute";
      this.PRI_oLblRoute.Size = new System.Drawing.Size(68, 16);
      this.PRI_oLblRoute.TabIndex = 65;
      this.PRI_oLblRoute.Text = "Trade Route";
      this.PRI_oLblRoute.Visible = false;
      // 
      // PRI_oNmTicketFee
      // 
      this.PRI_oNmTicketFee.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmTicketFee.DecimalPlaces = 2;
      this.PRI_oNmTicketFee.FocusOnUpDown = false;
      this.PRI_oNmTicketFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmTicketFee.FormatString = null;
      this.PRI_oNmTicketFee.FormatText = false;
      this.PRI_oNmTicketFee.HandleMouseEnter = false;
      this.PRI_oNmTicketFee.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmTicketFee.Location = new System.Drawing.Point(665, 28);
      this.PRI_oNmTicketFee.Name = "PRI_oNmTicketFee";
      this.PRI_oNmTicketFee.ReadOnly = false;
      this.PRI_oNmTicketFee.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmTicketFee.SelectAllOnEnter = false;
      this.PRI_oNmTicketFee.Size = new System.Drawing.Size(63, 24);
      this.PRI_oNmTicketFee.TabIndex = 5;
      this.PRI_oNmTicketFee.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmTicketFee.Visible = false;
      // 
      // PRI_oLblTicketFee
      // 
      this.PRI_oLblTicketFee.AutoSize = true;
      this.PRI_oLblTicketFee.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTicketFee.Location = new System.Drawing.Point(661, 14);
      this.PRI_oLblTicketFee.Name = "PRI_oLblTicketFee";
      this.PRI_oLblTicketFee.Size = new System.Drawing.Size(61, 16);
      this.PRI_oLblTicketFee.TabIndex = 65;
      this.PRI_oLblTicketFee.Text = "Ticket Fee";
      this.PRI_oLblTicketFee.Visible = false;
      // 
      // PRI_oTxtAccount
      // 
      this.PRI_oTxtAccount.BackAlpha = 0;
      this.PRI_oTxtAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtAccount.Location = new System.Drawing.Point(6, 30);
      this.PRI_oTxtAccount.Multiline = true;
      this.PRI_oTxtAccount.Name = "PRI_oTxtAccount";
      this.PRI_oTxtAccount.ReadOnly = true;
      this.PRI_oTxtAccount.SelectAllOnEnter = false;
      this.PRI_oTxtAccount.Size = new System.Drawing.Size(228, 20);
      this.PRI_oTxtAccount.TabIndex = 0;
      this.PRI_oTxtAccount.TabStop = false;
      this.PRI_oTxtAccount.Visible = false;
      // 
      // PRI_oCbAccounts
      // 
      this.PRI_oCbAccounts.AutoDropDown = true;
      this.PRI_oCbAccounts.DropDownWidth = 125;
      this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbAccounts.IsNullable = false;
      this.PRI_oCbAccounts.Location = new System.Drawing.Point(6, 28);
      this.PRI_oCbAccounts.MaxDropDownItems = 16;
      this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
      this.PRI_oCbAccounts.Size = new System.Drawing.Size(228, 24);
      this.PRI_oCbAccounts.Sorted = true;
      this.PRI_oCbAccounts.TabIndex = 0;
      this.PRI_oCbAccounts.Tag2 = null;
      this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
      // 
      // PRI_oTxtPriceType
      // 
      this.PRI_oTxtPriceType.BackAlpha = 0;
      this.PRI_oTxtPriceType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtPriceType.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtPriceType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtPriceType.Location = new System.Drawing.Point(390, 89);
      this.PRI_oTxtPriceType.Multiline = true;
      this.PRI_oTxtPriceType.Name = "PRI_oTxtPriceType";
      this.PRI_oTxtPriceType.ReadOnly = true;
      this.PRI_oTxtPriceType.SelectAllOnEnter = false;
      this.PRI_oTxtPriceType.Size = new System.Drawing.Size(111, 20);
      this.PRI_oTxtPriceType.TabIndex = 59;
      this.PRI_oTxtPriceType.TabStop = false;
      this.PRI_oTxtPriceType.Visible = false;
      // 
      // PRI_oLblMore
      // 
      this.PRI_oLblMore.AutoSize = true;
      this.PRI_oLblMore.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMore.Cursor = System.Windows.Forms.Cursors.Hand;
      this.PRI_oLblMore.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblMore.Location = new System.Drawing.Point(6, 148);
      this.PRI_oLblMore.Name = "PRI_oLblMore";
      this.PRI_oLblMore.ShowFocusRect = true;
      this.PRI_oLblMore.Size = new System.Drawing.Size(101, 16);
      this.PRI_oLblMore.TabIndex = 18;
      this.PRI_oLblMore.TabStop = true;
      this.PRI_oLblMore.Tag2 = null;
      this.PRI_oLblMore.Text = "Show more options";
      this.PRI_oLblMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.PRI_oLblMore.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblMore.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblMoreEnterPressed);
      this.PRI_oLblMore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblMoreMouseUp);
      // 
      // PRI_oTxtVenue
      // 
      this.PRI_oTxtVenue.BackAlpha = 10;
      this.PRI_oTxtVenue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(196)))), ((int)(((byte)(222)))));
      this.PRI_oTxtVenue.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtVenue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtVenue.Location = new System.Drawing.Point(398, 32);
      this.PRI_oTxtVenue.Name = "PRI_oTxtVenue";
      this.PRI_oTxtVenue.ReadOnly = true;
      this.PRI_oTxtVenue.SelectAllOnEnter = false;
      this.PRI_oTxtVenue.Size = new System.Drawing.Size(64, 13);
      this.PRI_oTxtVenue.TabIndex = 10;
      this.PRI_oTxtVenue.TabStop = false;
      this.PRI_oTxtVenue.Visible = false;
      // 
      // PRI_oTxtDuration
      // 
      this.PRI_oTxtDuration.BackAlpha = 0;
      this.PRI_oTxtDuration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtDuration.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtDuration.Location = new System.Drawing.Point(330, 30);
      this.PRI_oTxtDuration.Multiline = true;
      this.PRI_oTxtDuration.Name = "PRI_oTxtDuration";
      this.PRI_oTxtDuration.ReadOnly = true;
      this.PRI_oTxtDuration.SelectAllOnEnter = false;
      this.PRI_oTxtDuration.Size = new System.Drawing.Size(62, 20);
      this.PRI_oTxtDuration.TabIndex = 61;
      this.PRI_oTxtDuration.TabStop = false;
      this.PRI_oTxtDuration.Visible = false;
      // 
      // PRI_oTxtSymbol
      // 
      this.PRI_oTxtSymbol.BackAlpha = 0;
      this.PRI_oTxtSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtSymbol.Location = new System.Drawing.Point(214, 89);
      this.PRI_oTxtSymbol.Multiline = true;
      this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
      this.PRI_oTxtSymbol.ReadOnly = true;
      this.PRI_oTxtSymbol.SelectAllOnEnter = false;
      this.PRI_oTxtSymbol.Size = new System.Drawing.Size(162, 32);
      this.PRI_oTxtSymbol.TabIndex = 59;
      this.PRI_oTxtSymbol.TabStop = false;
      this.PRI_oTxtSymbol.Visible = false;
      // 
      // PRI_oTxtExchange
      // 
      this.PRI_oTxtExchange.BackAlpha = 0;
      this.PRI_oTxtExchange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtExchange.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtExchange.Location = new System.Drawing.Point(238, 30);
      this.PRI_oTxtExchange.Multiline = true;
      this.PRI_oTxtExchange.Name = "PRI_oTxtExchange";
      this.PRI_oTxtExchange.ReadOnly = true;
      this.PRI_oTxtExchange.SelectAllOnEnter = false;
      this.PRI_oTxtExchange.Size = new System.Drawing.Size(90, 20);
      this.PRI_oTxtExchange.TabIndex = 0;
      this.PRI_oTxtExchange.TabStop = false;
      this.PRI_oTxtExchange.Visible = false;
      // 
      // PRI_oTxtQty
      // 
      this.PRI_oTxtQty.BackAlpha = 0;
      this.PRI_oTxtQty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtQty.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtQty.Location = new System.Drawing.Point(117, 89);
      this.PRI_oTxtQty.Multiline = true;
      this.PRI_oTxtQty.Name = "PRI_oTxtQty";
      this.PRI_oTxtQty.ReadOnly = true;
      this.PRI_oTxtQty.SelectAllOnEnter = false;
      this.PRI_oTxtQty.Size = new System.Drawing.Size(93, 20);
      this.PRI_oTxtQty.TabIndex = 60;
      this.PRI_oTxtQty.TabStop = false;
      this.PRI_oTxtQty.Visible = false;
      // 
      // PRI_oTxtTrans
      // 
      this.PRI_oTxtTrans.BackAlpha = 0;
      this.PRI_oTxtTrans.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.PRI_oTxtTrans.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.PRI_oTxtTrans.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oTxtTrans.Location = new System.Drawing.Point(8, 89);
      this.PRI_oTxtTrans.Multiline = true;
      this.PRI_oTxtTrans.Name = "PRI_oTxtTrans";
      this.PRI_oTxtTrans.ReadOnly = true;
      this.PRI_oTxtTrans.SelectAllOnEnter = false;
      this.PRI_oTxtTrans.Size = new System.Drawing.Size(107, 24);
      this.PRI_oTxtTrans.TabIndex = 58;
      this.PRI_oTxtTrans.TabStop = false;
      this.PRI_oTxtTrans.Visible = false;
      // 
      // PRI_oCbTxnType
      // 
      this.PRI_oCbTxnType.AutoDropDown = true;
      this.PRI_oCbTxnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbTxnType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbTxnType.IsNullable = false;
      this.PRI_oCbTxnType.Location = new System.Drawing.Point(6, 87);
      this.PRI_oCbTxnType.MaxDropDownItems = 16;
      this.PRI_oCbTxnType.Name = "PRI_oCbTxnType";
      this.PRI_oCbTxnType.Size = new System.Drawing.Size(109, 24);
      this.PRI_oCbTxnType.TabIndex = 6;
      this.PRI_oCbTxnType.Tag2 = null;
      this.PRI_oCbTxnType.SelectedIndexChanged += new System.EventHandler(this.CbTxtTypeSelectedIndexChanged);
      // 
      // PRI_oCbContract
      // 
      this.PRI_oCbContract.AutoDropDown = false;
      this.PRI_oCbContract.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbContract.IsNullable = false;
      this.PRI_oCbContract.Location = new System.Drawing.Point(212, 87);
      this.PRI_oCbContract.MaxDropDownItems = 16;
      this.PRI_oCbContract.Name = "PRI_oCbContract";
      this.PRI_oCbContract.Size = new System.Drawing.Size(176, 24);
      this.PRI_oCbContract.Sorted = true;
      this.PRI_oCbContract.TabIndex = 8;
      this.PRI_oCbContract.Tag2 = null;
      this.PRI_oCbContract.SelectedIndexChanged += new System.EventHandler(this.CbContSelectedIndexChanged);
      this.PRI_oCbContract.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CbContractKeyDown);
      this.PRI_oCbContract.Validated += new System.EventHandler(this.CbContractValidated);
      // 
      // PRI_oCbOrderType
      // 
      this.PRI_oCbOrderType.AutoDropDown = true;
      this.PRI_oCbOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbOrderType.IsNullable = false;
      this.PRI_oCbOrderType.Location = new System.Drawing.Point(390, 87);
      this.PRI_oCbOrderType.MaxDropDownItems = 16;
      this.PRI_oCbOrderType.Name = "PRI_oCbOrderType";
      this.PRI_oCbOrderType.Size = new System.Drawing.Size(115, 24);
      this.PRI_oCbOrderType.Sorted = true;
      this.PRI_oCbOrderType.TabIndex = 9;
      this.PRI_oCbOrderType.Tag2 = null;
      this.PRI_oCbOrderType.SelectionChangeCommitted += new System.EventHandler(this.CbOrderTypeCommitted);
      // 
      // PRI_oNuOrderSize
      // 
      this.PRI_oNuOrderSize.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNuOrderSize.DecimalPlaces = 0;
      this.PRI_oNuOrderSize.FocusOnUpDown = false;
      this.PRI_oNuOrderSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNuOrderSize.FormatString = null;
      this.PRI_oNuOrderSize.FormatText = false;
      this.PRI_oNuOrderSize.HandleMouseEnter = false;
      this.PRI_oNuOrderSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNuOrderSize.Location = new System.Drawing.Point(117, 87);
      this.PRI_oNuOrderSize.Name = "PRI_oNuOrderSize";
      this.PRI_oNuOrderSize.ReadOnly = false;
      this.PRI_oNuOrderSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNuOrderSize.SelectAllOnEnter = false;
      this.PRI_oNuOrderSize.Size = new System.Drawing.Size(93, 24);
      this.PRI_oNuOrderSize.TabIndex = 7;
      this.PRI_oNuOrderSize.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNuOrderSize.Enter += new System.EventHandler(this.NuQtyEnter);
      // 
      // PRI_oCbOrderDuration
      // 
      this.PRI_oCbOrderDuration.AutoDropDown = true;
      this.PRI_oCbOrderDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbOrderDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbOrderDuration.IsNullable = false;
      this.PRI_oCbOrderDuration.Location = new System.Drawing.Point(328, 28);
      this.PRI_oCbOrderDuration.MaxDropDownItems = 16;
      this.PRI_oCbOrderDuration.Name = "PRI_oCbOrderDuration";
      this.PRI_oCbOrderDuration.Size = new System.Drawing.Size(64, 24);
      this.PRI_oCbOrderDuration.TabIndex = 2;
      this.PRI_oCbOrderDuration.Tag2 = null;
      this.PRI_oCbOrderDuration.SelectionChangeCommitted += new System.EventHandler(this.CbOrderDurCommitted);
      // 
      // PRI_oLblOrdDur
      // 
      this.PRI_oLblOrdDur.AutoSize = true;
      this.PRI_oLblOrdDur.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblOrdDur.Location = new System.Drawing.Point(326, 14);
      this.PRI_oLblOrdDur.Name = "PRI_oLblOrdDur";
      this.PRI_oLblOrdDur.Size = new System.Drawing.Size(52, 16);
      this.PRI_oLblOrdDur.TabIndex = 36;
      this.PRI_oLblOrdDur.Text = "Duration";
      // 
      // PRI_oCbExchange
      // 
      this.PRI_oCbExchange.AutoDropDown = true;
      this.PRI_oCbExchange.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbExchange.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbExchange.IsNullable = false;
      this.PRI_oCbExchange.Location = new System.Drawing.Point(236, 28);
      this.PRI_oCbExchange.MaxDropDownItems = 16;
      this.PRI_oCbExchange.Name = "PRI_oCbExchange";
      this.PRI_oCbExchange.Size = new System.Drawing.Size(90, 24);
      this.PRI_oCbExchange.Sorted = true;
      this.PRI_oCbExchange.TabIndex = 1;
      this.PRI_oCbExchange.Tag2 = null;
      this.PRI_oCbExchange.SelectedIndexChanged += new System.EventHandler(this.CbExchangeSelectedIndexChanged);
      this.PRI_oCbExchange.Validated += new System.EventHandler(this.CbContractValidated);
      // 
      // PRI_oLblExch
      // 
      this.PRI_oLblExch.AutoSize = true;
      this.PRI_oLblExch.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblExch.Location = new System.Drawing.Point(234, 14);
      this.PRI_oLblExch.Name = "PRI_oLblExch";
      this.PRI_oLblExch.Size = new System.Drawing.Size(56, 16);
      this.PRI_oLblExch.TabIndex = 2;
      this.PRI_oLblExch.Text = "Exchange";
      // 
      // PRI_oLblOrdSize
      // 
      this.PRI_oLblOrdSize.AutoSize = true;
      this.PRI_oLblOrdSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblOrdSize.Location = new System.Drawing.Point(113, 73);
      this.PRI_oLblOrdSize.Name = "PRI_oLblOrdSize";
      this.PRI_oLblOrdSize.Size = new System.Drawing.Size(27, 16);
      this.PRI_oLblOrdSize.TabIndex = 8;
      this.PRI_oLblOrdSize.Text = "Qty";
      // 
      // PRI_oLblOrdType
      // 
      this.PRI_oLblOrdType.AutoSize = true;
      this.PRI_oLblOrdType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblOrdType.Location = new System.Drawing.Point(388, 73);
      this.PRI_oLblOrdType.Name = "PRI_oLblOrdType";
      this.PRI_oLblOrdType.Size = new System.Drawing.Size(59, 16);
      this.PRI_oLblOrdType.TabIndex = 6;
      this.PRI_oLblOrdType.Text = "Price Type";
      // 
      // PRI_oLblSymbol
      // 
      this.PRI_oLblSymbol.AutoSize = true;
      this.PRI_oLblSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblSymbol.Location = new System.Drawing.Point(210, 73);
      this.PRI_oLblSymbol.Name = "PRI_oLblSymbol";
      this.PRI_oLblSymbol.Size = new System.Drawing.Size(41, 16);
      this.PRI_oLblSymbol.TabIndex = 6;
      this.PRI_oLblSymbol.Text = "Symbol";
      // 
      // PRI_oLblCont
      // 
      this.PRI_oLblCont.AutoSize = true;
      this.PRI_oLblCont.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblCont.Location = new System.Drawing.Point(4, 73);
      this.PRI_oLblCont.Name = "PRI_oLblCont";
      this.PRI_oLblCont.Size = new System.Drawing.Size(47, 16);
      this.PRI_oLblCont.TabIndex = 5;
      this.PRI_oLblCont.Text = "Buy/Sell";
      // 
      // PRI_oCbVenue
      // 
      this.PRI_oCbVenue.AutoDropDown = true;
      this.PRI_oCbVenue.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbVenue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbVenue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbVenue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbVenue.IsNullable = false;
      this.PRI_oCbVenue.Location = new System.Drawing.Point(506, 28);
      this.PRI_oCbVenue.MaxDropDownItems = 16;
      this.PRI_oCbVenue.Name = "PRI_oCbVenue";
      this.PRI_oCbVenue.Size = new System.Drawing.Size(156, 24);
      this.PRI_oCbVenue.Sorted = true;
      this.PRI_oCbVenue.TabIndex = 9;
      this.PRI_oCbVenue.Tag2 = null;
      this.PRI_oCbVenue.Visible = false;
      // 
      // PRI_oPnlMore
      // 
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblCancel);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblRelease);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblUse);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmMktAfter);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblUserTagSaveDel);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblReleaseWPand);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblReleaseWField);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbUserTag);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmReleaseW);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkUserTag);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblReleaseW);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbReleaseW);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbReleaseWP);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblReleaseWP);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oDuReleaseWP);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkReleaseW);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oGpBracket);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbBracket);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkBracket);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oBnBracketConfig);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oDtCancelAt);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblCancelAt);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmCancelAtMsec);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkCancelAt);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbMode);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkMode);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oDtRelease);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkReleaseAt);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oCbAccTemplate);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkAccTemplates);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oBnAccTemplateConfig);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblMSec);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmReleaseMSec);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmCancelAfter);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oNmMaxShowQty);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkMaxShowQty);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkCancelAfter);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oLblSecs);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkRelease);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkAvalanche);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oPnlAvalanche);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oPnlDp);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oChkDrip);
      this.PRI_oPnlMore.Controls.Add(this.PRI_oPnlConMkt);
      this.PRI_oPnlMore.Location = new System.Drawing.Point(4, 173);
      this.PRI_oPnlMore.Name = "PRI_oPnlMore";
      this.PRI_oPnlMore.Size = new System.Drawing.Size(949, 475);
      this.PRI_oPnlMore.TabIndex = 19;
      this.PRI_oPnlMore.Visible = false;
      // 
      // PRI_oLblCancel
      // 
      this.PRI_oLblCancel.AutoSize = true;
      this.PRI_oLblCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblCancel.Location = new System.Drawing.Point(557, 8);
      this.PRI_oLblCancel.Name = "PRI_oLblCancel";
      this.PRI_oLblCancel.Size = new System.Drawing.Size(45, 16);
      this.PRI_oLblCancel.TabIndex = 76;
      this.PRI_oLblCancel.Text = "Cancel";
      // 
      // PRI_oLblRelease
      // 
      this.PRI_oLblRelease.AutoSize = true;
      this.PRI_oLblRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblRelease.Location = new System.Drawing.Point(5, 8);
      this.PRI_oLblRelease.Name = "PRI_oLblRelease";
      this.PRI_oLblRelease.Size = new System.Drawing.Size(50, 16);
      this.PRI_oLblRelease.TabIndex = 75;
      this.PRI_oLblRelease.Text = "Release";
      // 
      // PRI_oLblUse
      // 
      this.PRI_oLblUse.AutoSize = true;
      this.PRI_oLblUse.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblUse.Location = new System.Drawing.Point(6, 87);
      this.PRI_oLblUse.Name = "PRI_oLblUse";
      this.PRI_oLblUse.Size = new System.Drawing.Size(27, 16);
      this.PRI_oLblUse.TabIndex = 74;
      this.PRI_oLblUse.Text = "Use";
      // 
      // PRI_oNmMktAfter
      // 
      this.PRI_oNmMktAfter.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmMktAfter.DecimalPlaces = 0;
      this.PRI_oNmMktAfter.FocusOnUpDown = false;
      this.PRI_oNmMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmMktAfter.FormatString = null;
      this.PRI_oNmMktAfter.FormatText = false;
      this.PRI_oNmMktAfter.HandleMouseEnter = false;
      this.PRI_oNmMktAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmMktAfter.Location = new System.Drawing.Point(703, 132);
      this.PRI_oNmMktAfter.Name = "PRI_oNmMktAfter";
      this.PRI_oNmMktAfter.ReadOnly = false;
      this.PRI_oNmMktAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmMktAfter.SelectAllOnEnter = false;
      this.PRI_oNmMktAfter.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmMktAfter.TabIndex = 40;
      this.PRI_oNmMktAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmMktAfter.Visible = false;
      // 
      // PRI_oLblUserTagSaveDel
      // 
      this.PRI_oLblUserTagSaveDel.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblUserTagSaveDel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblUserTagSaveDel.Location = new System.Drawing.Point(318, 188);
      this.PRI_oLblUserTagSaveDel.Name = "PRI_oLblUserTagSaveDel";
      this.PRI_oLblUserTagSaveDel.ShowFocusRect = false;
      this.PRI_oLblUserTagSaveDel.Size = new System.Drawing.Size(57, 16);
      this.PRI_oLblUserTagSaveDel.TabIndex = 11;
      this.PRI_oLblUserTagSaveDel.TabStop = true;
      this.PRI_oLblUserTagSaveDel.Tag2 = null;
      this.PRI_oLblUserTagSaveDel.Text = "Save";
      this.PRI_oLblUserTagSaveDel.Visible = false;
      this.PRI_oLblUserTagSaveDel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblUserTagSaveDel.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblUserTagSaveDelEnterPressed);
      this.PRI_oLblUserTagSaveDel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblUserTagSaveDelMouseUp);
      // 
      // PRI_oLblReleaseWPand
      // 
      this.PRI_oLblReleaseWPand.AutoSize = true;
      this.PRI_oLblReleaseWPand.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblReleaseWPand.Location = new System.Drawing.Point(354, 57);
      this.PRI_oLblReleaseWPand.Name = "PRI_oLblReleaseWPand";
      this.PRI_oLblReleaseWPand.Size = new System.Drawing.Size(26, 16);
      this.PRI_oLblReleaseWPand.TabIndex = 23;
      this.PRI_oLblReleaseWPand.Text = "and";
      this.PRI_oLblReleaseWPand.Visible = false;
      // 
      // PRI_oLblReleaseWField
      // 
      this.PRI_oLblReleaseWField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblReleaseWField.Location = new System.Drawing.Point(372, 57);
      this.PRI_oLblReleaseWField.Name = "PRI_oLblReleaseWField";
      this.PRI_oLblReleaseWField.Size = new System.Drawing.Size(65, 15);
      this.PRI_oLblReleaseWField.TabIndex = 24;
      this.PRI_oLblReleaseWField.Text = "Offer Size";
      this.PRI_oLblReleaseWField.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.PRI_oLblReleaseWField.Visible = false;
      // 
      // PRI_oCbUserTag
      // 
      this.PRI_oCbUserTag.AutoDropDown = false;
      this.PRI_oCbUserTag.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbUserTag.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbUserTag.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbUserTag.IsNullable = false;
      this.PRI_oCbUserTag.Location = new System.Drawing.Point(163, 185);
      this.PRI_oCbUserTag.MaxDropDownItems = 16;
      this.PRI_oCbUserTag.Name = "PRI_oCbUserTag";
      this.PRI_oCbUserTag.Size = new System.Drawing.Size(153, 24);
      this.PRI_oCbUserTag.Sorted = true;
      this.PRI_oCbUserTag.TabIndex = 10;
      this.PRI_oCbUserTag.Tag2 = null;
      this.PRI_oCbUserTag.Visible = false;
      this.PRI_oCbUserTag.DropDownClosed += new System.EventHandler(this.CbUserTagTextChanged);
      this.PRI_oCbUserTag.TextChanged += new System.EventHandler(this.CbUserTagTextChanged);
      // 
      // PRI_oNmReleaseW
      // 
      this.PRI_oNmReleaseW.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmReleaseW.DecimalPlaces = 0;
      this.PRI_oNmReleaseW.FocusOnUpDown = false;
      this.PRI_oNmReleaseW.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmReleaseW.FormatString = null;
      this.PRI_oNmReleaseW.FormatText = false;
      this.PRI_oNmReleaseW.HandleMouseEnter = false;
      this.PRI_oNmReleaseW.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmReleaseW.Location = new System.Drawing.Point(458, 52);
      this.PRI_oNmReleaseW.Name = "PRI_oNmReleaseW";
      this.PRI_oNmReleaseW.ReadOnly = false;
      this.PRI_oNmReleaseW.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmReleaseW.SelectAllOnEnter = false;
      this.PRI_oNmReleaseW.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmReleaseW.TabIndex = 27;
      this.PRI_oNmReleaseW.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmReleaseW.Visible = false;
      // 
      // PRI_oChkUserTag
      // 
      this.PRI_oChkUserTag.AutoSize = true;
      this.PRI_oChkUserTag.Location = new System.Drawing.Point(14, 188);
      this.PRI_oChkUserTag.Name = "PRI_oChkUserTag";
      this.PRI_oChkUserTag.Size = new System.Drawing.Size(77, 20);
      this.PRI_oChkUserTag.TabIndex = 9;
      this.PRI_oChkUserTag.Text = "Order Tag";
      this.PRI_oChkUserTag.CheckedChanged += new System.EventHandler(this.ChkUserTagCheckedChanged);
      // 
      // PRI_oLblReleaseW
      // 
      this.PRI_oLblReleaseW.AutoSize = true;
      this.PRI_oLblReleaseW.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblReleaseW.Location = new System.Drawing.Point(440, 57);
      this.PRI_oLblReleaseW.Name = "PRI_oLblReleaseW";
      this.PRI_oLblReleaseW.Size = new System.Drawing.Size(14, 16);
      this.PRI_oLblReleaseW.TabIndex = 26;
      this.PRI_oLblReleaseW.Text = "<";
      this.PRI_oLblReleaseW.Visible = false;
      // 
      // PRI_oCbReleaseW
      // 
      this.PRI_oCbReleaseW.AutoDropDown = true;
      this.PRI_oCbReleaseW.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbReleaseW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbReleaseW.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbReleaseW.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbReleaseW.IsNullable = false;
      this.PRI_oCbReleaseW.Location = new System.Drawing.Point(378, 53);
      this.PRI_oCbReleaseW.MaxDropDownItems = 16;
      this.PRI_oCbReleaseW.Name = "PRI_oCbReleaseW";
      this.PRI_oCbReleaseW.Size = new System.Drawing.Size(78, 24);
      this.PRI_oCbReleaseW.Sorted = true;
      this.PRI_oCbReleaseW.TabIndex = 25;
      this.PRI_oCbReleaseW.Tag2 = null;
      this.PRI_oCbReleaseW.Visible = false;
      this.PRI_oCbReleaseW.SelectedIndexChanged += new System.EventHandler(this.CbReleaseWChanged);
      // 
      // PRI_oCbReleaseWP
      // 
      this.PRI_oCbReleaseWP.AutoDropDown = true;
      this.PRI_oCbReleaseWP.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbReleaseWP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbReleaseWP.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbReleaseWP.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbReleaseWP.IsNullable = false;
      this.PRI_oCbReleaseWP.Location = new System.Drawing.Point(161, 52);
      this.PRI_oCbReleaseWP.MaxDropDownItems = 16;
      this.PRI_oCbReleaseWP.Name = "PRI_oCbReleaseWP";
      this.PRI_oCbReleaseWP.Size = new System.Drawing.Size(84, 24);
      this.PRI_oCbReleaseWP.Sorted = true;
      this.PRI_oCbReleaseWP.TabIndex = 20;
      this.PRI_oCbReleaseWP.Tag2 = null;
      this.PRI_oCbReleaseWP.Visible = false;
      this.PRI_oCbReleaseWP.SelectedIndexChanged += new System.EventHandler(this.CbReleaseWPChanged);
      // 
      // PRI_oLblReleaseWP
      // 
      this.PRI_oLblReleaseWP.AutoSize = true;
      this.PRI_oLblReleaseWP.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblReleaseWP.Location = new System.Drawing.Point(251, 56);
      this.PRI_oLblReleaseWP.Name = "PRI_oLblReleaseWP";
      this.PRI_oLblReleaseWP.Size = new System.Drawing.Size(14, 16);
      this.PRI_oLblReleaseWP.TabIndex = 21;
      this.PRI_oLblReleaseWP.Text = "=";
      this.PRI_oLblReleaseWP.Visible = false;
      // 
      // PRI_oDuReleaseWP
      // 
      this.PRI_oDuReleaseWP.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDuReleaseWP.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDuReleaseWP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDuReleaseWP.Location = new System.Drawing.Point(269, 52);
      this.PRI_oDuReleaseWP.Name = "PRI_oDuReleaseWP";
      this.PRI_oDuReleaseWP.ReadOnly = false;
      this.PRI_oDuReleaseWP.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDuReleaseWP.ShowUpDown = true;
      this.PRI_oDuReleaseWP.Size = new System.Drawing.Size(76, 24);
      this.PRI_oDuReleaseWP.TabIndex = 22;
      this.PRI_oDuReleaseWP.Visible = false;
      // 
      // PRI_oChkReleaseW
      // 
      this.PRI_oChkReleaseW.AutoSize = true;
      this.PRI_oChkReleaseW.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkReleaseW.Location = new System.Drawing.Point(14, 56);
      this.PRI_oChkReleaseW.Name = "PRI_oChkReleaseW";
      this.PRI_oChkReleaseW.Size = new System.Drawing.Size(55, 20);
      this.PRI_oChkReleaseW.TabIndex = 19;
      this.PRI_oChkReleaseW.Text = "When";
      this.PRI_oChkReleaseW.CheckedChanged += new System.EventHandler(this.ChkReleaseWCheckedChanged);
      // 
      // PRI_oGpBracket
      // 
      this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketStatic);
      this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketDynamic);
      this.PRI_oGpBracket.Location = new System.Drawing.Point(318, 123);
      this.PRI_oGpBracket.Name = "PRI_oGpBracket";
      this.PRI_oGpBracket.Size = new System.Drawing.Size(83, 44);
      this.PRI_oGpBracket.TabIndex = 5;
      this.PRI_oGpBracket.Visible = false;
      // 
      // PRI_oRdBracketStatic
      // 
      this.PRI_oRdBracketStatic.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.PRI_oRdBracketStatic.AutoSize = true;
      this.PRI_oRdBracketStatic.Location = new System.Drawing.Point(4, 3);
      this.PRI_oRdBracketStatic.Margin = new System.Windows.Forms.Padding(1);
      this.PRI_oRdBracketStatic.Name = "PRI_oRdBracketStatic";
      this.PRI_oRdBracketStatic.Size = new System.Drawing.Size(56, 20);
      this.PRI_oRdBracketStatic.TabIndex = 80;
      this.PRI_oRdBracketStatic.Text = "Static";
      this.PRI_oRdBracketStatic.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.PRI_oRdBracketStatic.UseVisualStyleBackColor = true;
      // 
      // PRI_oRdBracketDynamic
      // 
      this.PRI_oRdBracketDynamic.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.PRI_oRdBracketDynamic.AutoSize = true;
      this.PRI_oRdBracketDynamic.Checked = true;
      this.PRI_oRdBracketDynamic.Location = new System.Drawing.Point(4, 21);
      this.PRI_oRdBracketDynamic.Margin = new System.Windows.Forms.Padding(1);
      this.PRI_oRdBracketDynamic.Name = "PRI_oRdBracketDynamic";
      this.PRI_oRdBracketDynamic.Size = new System.Drawing.Size(68, 20);
      this.PRI_oRdBracketDynamic.TabIndex = 81;
      this.PRI_oRdBracketDynamic.TabStop = true;
      this.PRI_oRdBracketDynamic.Text = "Dynamic";
      this.PRI_oRdBracketDynamic.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.PRI_oRdBracketDynamic.UseVisualStyleBackColor = true;
      // 
      // PRI_oCbBracket
      // 
      this.PRI_oCbBracket.AutoDropDown = true;
      this.PRI_oCbBracket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbBracket.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbBracket.IsNullable = false;
      this.PRI_oCbBracket.Location = new System.Drawing.Point(162, 133);
      this.PRI_oCbBracket.MaxDropDownItems = 16;
      this.PRI_oCbBracket.Name = "PRI_oCbBracket";
      this.PRI_oCbBracket.Size = new System.Drawing.Size(98, 24);
      this.PRI_oCbBracket.Sorted = true;
      this.PRI_oCbBracket.TabIndex = 3;
      this.PRI_oCbBracket.Tag2 = null;
      this.PRI_oCbBracket.Visible = false;
      this.PRI_oCbBracket.SelectionChangeCommitted += new System.EventHandler(this.CbBracketCommitted);
      // 
      // PRI_oChkBracket
      // 
      this.PRI_oChkBracket.AutoSize = true;
      this.PRI_oChkBracket.Location = new System.Drawing.Point(14, 136);
      this.PRI_oChkBracket.Name = "PRI_oChkBracket";
      this.PRI_oChkBracket.Size = new System.Drawing.Size(67, 20);
      this.PRI_oChkBracket.TabIndex = 2;
      this.PRI_oChkBracket.Text = "Bracket";
      this.PRI_oChkBracket.CheckedChanged += new System.EventHandler(this.ChkBracketCheckedChanged);
      // 
      // PRI_oBnBracketConfig
      // 
      this.PRI_oBnBracketConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnBracketConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oBnBracketConfig.Location = new System.Drawing.Point(261, 132);
      this.PRI_oBnBracketConfig.Name = "PRI_oBnBracketConfig";
      this.PRI_oBnBracketConfig.Size = new System.Drawing.Size(56, 26);
      this.PRI_oBnBracketConfig.TabIndex = 4;
      this.PRI_oBnBracketConfig.Text = "Config";
      this.PRI_oBnBracketConfig.Visible = false;
      this.PRI_oBnBracketConfig.Click += new System.EventHandler(this.BnBracketConfigClick);
      // 
      // PRI_oDtCancelAt
      // 
      this.PRI_oDtCancelAt.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtCancelAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtCancelAt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtCancelAt.Location = new System.Drawing.Point(702, 26);
      this.PRI_oDtCancelAt.Name = "PRI_oDtCancelAt";
      this.PRI_oDtCancelAt.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtCancelAt.Size = new System.Drawing.Size(130, 24);
      this.PRI_oDtCancelAt.TabIndex = 29;
      this.PRI_oDtCancelAt.Visible = false;
      // 
      // PRI_oLblCancelAt
      // 
      this.PRI_oLblCancelAt.AutoSize = true;
      this.PRI_oLblCancelAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblCancelAt.Location = new System.Drawing.Point(900, 31);
      this.PRI_oLblCancelAt.Name = "PRI_oLblCancelAt";
      this.PRI_oLblCancelAt.Size = new System.Drawing.Size(19, 16);
      this.PRI_oLblCancelAt.TabIndex = 31;
      this.PRI_oLblCancelAt.Text = "µs";
      this.PRI_oLblCancelAt.Visible = false;
      // 
      // PRI_oNmCancelAtMsec
      // 
      this.PRI_oNmCancelAtMsec.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmCancelAtMsec.DecimalPlaces = 0;
      this.PRI_oNmCancelAtMsec.FocusOnUpDown = false;
      this.PRI_oNmCancelAtMsec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmCancelAtMsec.FormatString = null;
      this.PRI_oNmCancelAtMsec.FormatText = false;
      this.PRI_oNmCancelAtMsec.HandleMouseEnter = false;
      this.PRI_oNmCancelAtMsec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmCancelAtMsec.Location = new System.Drawing.Point(834, 26);
      this.PRI_oNmCancelAtMsec.Name = "PRI_oNmCancelAtMsec";
      this.PRI_oNmCancelAtMsec.ReadOnly = false;
      this.PRI_oNmCancelAtMsec.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmCancelAtMsec.SelectAllOnEnter = false;
      this.PRI_oNmCancelAtMsec.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmCancelAtMsec.TabIndex = 30;
      this.PRI_oNmCancelAtMsec.Value = new decimal(new int[] {
            500000,
            0,
            0,
            0});
      this.PRI_oNmCancelAtMsec.Visible = false;
      // 
      // PRI_oChkCancelAt
      // 
      this.PRI_oChkCancelAt.AutoSize = true;
      this.PRI_oChkCancelAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkCancelAt.Location = new System.Drawing.Point(566, 31);
      this.PRI_oChkCancelAt.Name = "PRI_oChkCancelAt";
      this.PRI_oChkCancelAt.Size = new System.Drawing.Size(38, 20);
      this.PRI_oChkCancelAt.TabIndex = 28;
      this.PRI_oChkCancelAt.Text = "At";
      this.PRI_oChkCancelAt.CheckedChanged += new System.EventHandler(this.ChkCancelAtCheckedChanged);
      // 
      // PRI_oCbMode
      // 
      this.PRI_oCbMode.AutoDropDown = true;
      this.PRI_oCbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbMode.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbMode.IsNullable = false;
      this.PRI_oCbMode.Location = new System.Drawing.Point(411, 27);
      this.PRI_oCbMode.MaxDropDownItems = 16;
      this.PRI_oCbMode.Name = "PRI_oCbMode";
      this.PRI_oCbMode.Size = new System.Drawing.Size(112, 24);
      this.PRI_oCbMode.Sorted = true;
      this.PRI_oCbMode.TabIndex = 18;
      this.PRI_oCbMode.Tag2 = null;
      this.PRI_oCbMode.Visible = false;
      // 
      // PRI_oChkMode
      // 
      this.PRI_oChkMode.AutoSize = true;
      this.PRI_oChkMode.Location = new System.Drawing.Point(389, 32);
      this.PRI_oChkMode.Name = "PRI_oChkMode";
      this.PRI_oChkMode.Size = new System.Drawing.Size(14, 13);
      this.PRI_oChkMode.TabIndex = 17;
      this.PRI_oChkMode.UseVisualStyleBackColor = true;
      this.PRI_oChkMode.Visible = false;
      this.PRI_oChkMode.CheckedChanged += new System.EventHandler(this.ChkModeChanged);
      // 
      // PRI_oDtRelease
      // 
      this.PRI_oDtRelease.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtRelease.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtRelease.Location = new System.Drawing.Point(162, 27);
      this.PRI_oDtRelease.Name = "PRI_oDtRelease";
      this.PRI_oDtRelease.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtRelease.Size = new System.Drawing.Size(130, 24);
      this.PRI_oDtRelease.TabIndex = 14;
      this.PRI_oDtRelease.Visible = false;
      // 
      // PRI_oChkReleaseAt
      // 
      this.PRI_oChkReleaseAt.AutoSize = true;
      this.PRI_oChkReleaseAt.Location = new System.Drawing.Point(140, 32);
      this.PRI_oChkReleaseAt.Name = "PRI_oChkReleaseAt";
      this.PRI_oChkReleaseAt.Size = new System.Drawing.Size(14, 13);
      this.PRI_oChkReleaseAt.TabIndex = 13;
      this.PRI_oChkReleaseAt.UseVisualStyleBackColor = true;
      this.PRI_oChkReleaseAt.Visible = false;
      this.PRI_oChkReleaseAt.CheckedChanged += new System.EventHandler(this.ChkReleaseAtChanged);
      // 
      // PRI_oCbAccTemplate
      // 
      this.PRI_oCbAccTemplate.AutoDropDown = true;
      this.PRI_oCbAccTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAccTemplate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbAccTemplate.IsNullable = false;
      this.PRI_oCbAccTemplate.Location = new System.Drawing.Point(162, 158);
      this.PRI_oCbAccTemplate.MaxDropDownItems = 16;
      this.PRI_oCbAccTemplate.Name = "PRI_oCbAccTemplate";
      this.PRI_oCbAccTemplate.Size = new System.Drawing.Size(98, 24);
      this.PRI_oCbAccTemplate.Sorted = true;
      this.PRI_oCbAccTemplate.TabIndex = 7;
      this.PRI_oCbAccTemplate.Tag2 = null;
      this.PRI_oCbAccTemplate.Visible = false;
      this.PRI_oCbAccTemplate.SelectionChangeCommitted += new System.EventHandler(this.CbAccTemplateCommitted);
      // 
      // PRI_oChkAccTemplates
      // 
      this.PRI_oChkAccTemplates.AutoSize = true;
      this.PRI_oChkAccTemplates.Location = new System.Drawing.Point(14, 161);
      this.PRI_oChkAccTemplates.Name = "PRI_oChkAccTemplates";
      this.PRI_oChkAccTemplates.Size = new System.Drawing.Size(120, 20);
      this.PRI_oChkAccTemplates.TabIndex = 6;
      this.PRI_oChkAccTemplates.Text = "Account Templates";
      this.PRI_oChkAccTemplates.Visible = false;
      this.PRI_oChkAccTemplates.CheckedChanged += new System.EventHandler(this.ChkAccTemplateCheckedChanged);
      // 
      // PRI_oBnAccTemplateConfig
      // 
      this.PRI_oBnAccTemplateConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnAccTemplateConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oBnAccTemplateConfig.Location = new System.Drawing.Point(261, 157);
      this.PRI_oBnAccTemplateConfig.Name = "PRI_oBnAccTemplateConfig";
      this.PRI_oBnAccTemplateConfig.Size = new System.Drawing.Size(56, 26);
      this.PRI_oBnAccTemplateConfig.TabIndex = 8;
      this.PRI_oBnAccTemplateConfig.Text = "Config";
      this.PRI_oBnAccTemplateConfig.Visible = false;
      this.PRI_oBnAccTemplateConfig.Click += new System.EventHandler(this.BnAccTemplateConfigClick);
      // 
      // PRI_oLblMSec
      // 
      this.PRI_oLblMSec.AutoSize = true;
      this.PRI_oLblMSec.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblMSec.Location = new System.Drawing.Point(360, 30);
      this.PRI_oLblMSec.Name = "PRI_oLblMSec";
      this.PRI_oLblMSec.Size = new System.Drawing.Size(19, 16);
      this.PRI_oLblMSec.TabIndex = 16;
      this.PRI_oLblMSec.Text = "µs";
      this.PRI_oLblMSec.Visible = false;
      // 
      // PRI_oNmReleaseMSec
      // 
      this.PRI_oNmReleaseMSec.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmReleaseMSec.DecimalPlaces = 0;
      this.PRI_oNmReleaseMSec.FocusOnUpDown = false;
      this.PRI_oNmReleaseMSec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmReleaseMSec.FormatString = null;
      this.PRI_oNmReleaseMSec.FormatText = false;
      this.PRI_oNmReleaseMSec.HandleMouseEnter = false;
      this.PRI_oNmReleaseMSec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmReleaseMSec.Location = new System.Drawing.Point(294, 27);
      this.PRI_oNmReleaseMSec.Name = "PRI_oNmReleaseMSec";
      this.PRI_oNmReleaseMSec.ReadOnly = false;
      this.PRI_oNmReleaseMSec.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmReleaseMSec.SelectAllOnEnter = false;
      this.PRI_oNmReleaseMSec.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmReleaseMSec.TabIndex = 15;
      this.PRI_oNmReleaseMSec.Value = new decimal(new int[] {
            500000,
            0,
            0,
            0});
      this.PRI_oNmReleaseMSec.Visible = false;
      // 
      // PRI_oNmCancelAfter
      // 
      this.PRI_oNmCancelAfter.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmCancelAfter.DecimalPlaces = 0;
      this.PRI_oNmCancelAfter.FocusOnUpDown = false;
      this.PRI_oNmCancelAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmCancelAfter.FormatString = null;
      this.PRI_oNmCancelAfter.FormatText = false;
      this.PRI_oNmCancelAfter.HandleMouseEnter = false;
      this.PRI_oNmCancelAfter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmCancelAfter.Location = new System.Drawing.Point(702, 51);
      this.PRI_oNmCancelAfter.Name = "PRI_oNmCancelAfter";
      this.PRI_oNmCancelAfter.ReadOnly = false;
      this.PRI_oNmCancelAfter.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmCancelAfter.SelectAllOnEnter = false;
      this.PRI_oNmCancelAfter.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmCancelAfter.TabIndex = 33;
      this.PRI_oNmCancelAfter.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmCancelAfter.Visible = false;
      // 
      // PRI_oNmMaxShowQty
      // 
      this.PRI_oNmMaxShowQty.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmMaxShowQty.DecimalPlaces = 0;
      this.PRI_oNmMaxShowQty.FocusOnUpDown = false;
      this.PRI_oNmMaxShowQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmMaxShowQty.FormatString = null;
      this.PRI_oNmMaxShowQty.FormatText = false;
      this.PRI_oNmMaxShowQty.HandleMouseEnter = false;
      this.PRI_oNmMaxShowQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmMaxShowQty.Location = new System.Drawing.Point(162, 106);
      this.PRI_oNmMaxShowQty.Name = "PRI_oNmMaxShowQty";
      this.PRI_oNmMaxShowQty.ReadOnly = false;
      this.PRI_oNmMaxShowQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmMaxShowQty.SelectAllOnEnter = false;
      this.PRI_oNmMaxShowQty.Size = new System.Drawing.Size(72, 24);
      this.PRI_oNmMaxShowQty.TabIndex = 1;
      this.PRI_oNmMaxShowQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmMaxShowQty.Visible = false;
      // 
      // PRI_oChkMaxShowQty
      // 
      this.PRI_oChkMaxShowQty.AutoSize = true;
      this.PRI_oChkMaxShowQty.Location = new System.Drawing.Point(14, 110);
      this.PRI_oChkMaxShowQty.Name = "PRI_oChkMaxShowQty";
      this.PRI_oChkMaxShowQty.Size = new System.Drawing.Size(97, 20);
      this.PRI_oChkMaxShowQty.TabIndex = 0;
      this.PRI_oChkMaxShowQty.Text = "Max Show Qty";
      this.PRI_oChkMaxShowQty.CheckedChanged += new System.EventHandler(this.ChkMaxShowQtyCheckedChanged);
      // 
      // PRI_oChkCancelAfter
      // 
      this.PRI_oChkCancelAfter.AutoSize = true;
      this.PRI_oChkCancelAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkCancelAfter.Location = new System.Drawing.Point(566, 56);
      this.PRI_oChkCancelAfter.Name = "PRI_oChkCancelAfter";
      this.PRI_oChkCancelAfter.Size = new System.Drawing.Size(53, 20);
      this.PRI_oChkCancelAfter.TabIndex = 32;
      this.PRI_oChkCancelAfter.Text = "After";
      this.PRI_oChkCancelAfter.CheckedChanged += new System.EventHandler(this.ChkCancelAfterCheckedChanged);
      // 
      // PRI_oLblSecs
      // 
      this.PRI_oLblSecs.AutoSize = true;
      this.PRI_oLblSecs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblSecs.Location = new System.Drawing.Point(762, 55);
      this.PRI_oLblSecs.Name = "PRI_oLblSecs";
      this.PRI_oLblSecs.Size = new System.Drawing.Size(30, 16);
      this.PRI_oLblSecs.TabIndex = 34;
      this.PRI_oLblSecs.Text = "secs";
      this.PRI_oLblSecs.Visible = false;
      // 
      // PRI_oChkRelease
      // 
      this.PRI_oChkRelease.AutoSize = true;
      this.PRI_oChkRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkRelease.Location = new System.Drawing.Point(14, 31);
      this.PRI_oChkRelease.Name = "PRI_oChkRelease";
      this.PRI_oChkRelease.Size = new System.Drawing.Size(38, 20);
      this.PRI_oChkRelease.TabIndex = 12;
      this.PRI_oChkRelease.Text = "At";
      this.PRI_oChkRelease.CheckedChanged += new System.EventHandler(this.ChkReleaseCheckedChanged);
      // 
      // PRI_oChkAvalanche
      // 
      this.PRI_oChkAvalanche.AutoSize = true;
      this.PRI_oChkAvalanche.Location = new System.Drawing.Point(14, 366);
      this.PRI_oChkAvalanche.Name = "PRI_oChkAvalanche";
      this.PRI_oChkAvalanche.Size = new System.Drawing.Size(163, 20);
      this.PRI_oChkAvalanche.TabIndex = 10;
      this.PRI_oChkAvalanche.Text = "Pulse Stream Order Release";
      this.PRI_oChkAvalanche.CheckedChanged += new System.EventHandler(this.ChkAvalancheChanged);
      // 
      // PRI_oPnlAvalanche
      // 
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAvIntervalMin);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvIntervalMin);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAvIntervalSec);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvIntervalSec);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAvIntervalMs);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oChkDisablePulse);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oCbAvMode);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblSec);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmDisablePulse);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oChkAvMode);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oDtAvRelease);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oChkAvReleaseAt);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAv1);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvTotOrders);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAv2);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvGroup);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAv4);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvInterval);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oNmAvReleaseMSec);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAv3);
      this.PRI_oPnlAvalanche.Controls.Add(this.PRI_oLblAv6);
      this.PRI_oPnlAvalanche.Location = new System.Drawing.Point(19, 389);
      this.PRI_oPnlAvalanche.Name = "PRI_oPnlAvalanche";
      this.PRI_oPnlAvalanche.Size = new System.Drawing.Size(813, 73);
      this.PRI_oPnlAvalanche.TabIndex = 11;
      this.PRI_oPnlAvalanche.Visible = false;
      // 
      // PRI_oLblAvIntervalMin
      // 
      this.PRI_oLblAvIntervalMin.AutoSize = true;
      this.PRI_oLblAvIntervalMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAvIntervalMin.Location = new System.Drawing.Point(411, 11);
      this.PRI_oLblAvIntervalMin.Name = "PRI_oLblAvIntervalMin";
      this.PRI_oLblAvIntervalMin.Size = new System.Drawing.Size(51, 16);
      this.PRI_oLblAvIntervalMin.TabIndex = 78;
      this.PRI_oLblAvIntervalMin.Text = "minutes,";
      // 
      // PRI_oNmAvIntervalMin
      // 
      this.PRI_oNmAvIntervalMin.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvIntervalMin.DecimalPlaces = 0;
      this.PRI_oNmAvIntervalMin.FocusOnUpDown = false;
      this.PRI_oNmAvIntervalMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmAvIntervalMin.FormatString = null;
      this.PRI_oNmAvIntervalMin.FormatText = false;
      this.PRI_oNmAvIntervalMin.HandleMouseEnter = false;
      this.PRI_oNmAvIntervalMin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvIntervalMin.Location = new System.Drawing.Point(359, 7);
      this.PRI_oNmAvIntervalMin.Name = "PRI_oNmAvIntervalMin";
      this.PRI_oNmAvIntervalMin.ReadOnly = false;
      this.PRI_oNmAvIntervalMin.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvIntervalMin.SelectAllOnEnter = false;
      this.PRI_oNmAvIntervalMin.Size = new System.Drawing.Size(51, 24);
      this.PRI_oNmAvIntervalMin.TabIndex = 2;
      this.PRI_oNmAvIntervalMin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblAvIntervalSec
      // 
      this.PRI_oLblAvIntervalSec.AutoSize = true;
      this.PRI_oLblAvIntervalSec.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAvIntervalSec.Location = new System.Drawing.Point(508, 11);
      this.PRI_oLblAvIntervalSec.Name = "PRI_oLblAvIntervalSec";
      this.PRI_oLblAvIntervalSec.Size = new System.Drawing.Size(73, 16);
      this.PRI_oLblAvIntervalSec.TabIndex = 76;
      this.PRI_oLblAvIntervalSec.Text = "seconds, and";
      // 
      // PRI_oNmAvIntervalSec
      // 
      this.PRI_oNmAvIntervalSec.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvIntervalSec.DecimalPlaces = 0;
      this.PRI_oNmAvIntervalSec.FocusOnUpDown = false;
      this.PRI_oNmAvIntervalSec.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmAvIntervalSec.FormatString = null;
      this.PRI_oNmAvIntervalSec.FormatText = false;
      this.PRI_oNmAvIntervalSec.HandleMouseEnter = false;
      this.PRI_oNmAvIntervalSec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvIntervalSec.Location = new System.Drawing.Point(464, 7);
      this.PRI_oNmAvIntervalSec.Name = "PRI_oNmAvIntervalSec";
      this.PRI_oNmAvIntervalSec.ReadOnly = false;
      this.PRI_oNmAvIntervalSec.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvIntervalSec.SelectAllOnEnter = false;
      this.PRI_oNmAvIntervalSec.Size = new System.Drawing.Size(43, 24);
      this.PRI_oNmAvIntervalSec.TabIndex = 3;
      this.PRI_oNmAvIntervalSec.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblAvIntervalMs
      // 
      this.PRI_oLblAvIntervalMs.AutoSize = true;
      this.PRI_oLblAvIntervalMs.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAvIntervalMs.Location = new System.Drawing.Point(649, 11);
      this.PRI_oLblAvIntervalMs.Name = "PRI_oLblAvIntervalMs";
      this.PRI_oLblAvIntervalMs.Size = new System.Drawing.Size(19, 16);
      this.PRI_oLblAvIntervalMs.TabIndex = 74;
      this.PRI_oLblAvIntervalMs.Text = "µs";
      // 
      // PRI_oChkDisablePulse
      // 
      this.PRI_oChkDisablePulse.Location = new System.Drawing.Point(487, 44);
      this.PRI_oChkDisablePulse.Name = "PRI_oChkDisablePulse";
      this.PRI_oChkDisablePulse.Size = new System.Drawing.Size(97, 18);
      this.PRI_oChkDisablePulse.TabIndex = 12;
      this.PRI_oChkDisablePulse.Text = "Disable after";
      // 
      // PRI_oCbAvMode
      // 
      this.PRI_oCbAvMode.AutoDropDown = true;
      this.PRI_oCbAvMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbAvMode.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbAvMode.IsNullable = false;
      this.PRI_oCbAvMode.Location = new System.Drawing.Point(353, 40);
      this.PRI_oCbAvMode.MaxDropDownItems = 16;
      this.PRI_oCbAvMode.Name = "PRI_oCbAvMode";
      this.PRI_oCbAvMode.Size = new System.Drawing.Size(112, 24);
      this.PRI_oCbAvMode.Sorted = true;
      this.PRI_oCbAvMode.TabIndex = 11;
      this.PRI_oCbAvMode.Tag2 = null;
      // 
      // PRI_oLblSec
      // 
      this.PRI_oLblSec.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblSec.Location = new System.Drawing.Point(648, 45);
      this.PRI_oLblSec.Name = "PRI_oLblSec";
      this.PRI_oLblSec.Size = new System.Drawing.Size(58, 16);
      this.PRI_oLblSec.TabIndex = 14;
      this.PRI_oLblSec.Text = "seconds.";
      // 
      // PRI_oNmDisablePulse
      // 
      this.PRI_oNmDisablePulse.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDisablePulse.DecimalPlaces = 0;
      this.PRI_oNmDisablePulse.FocusOnUpDown = false;
      this.PRI_oNmDisablePulse.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmDisablePulse.FormatString = null;
      this.PRI_oNmDisablePulse.FormatText = false;
      this.PRI_oNmDisablePulse.HandleMouseEnter = false;
      this.PRI_oNmDisablePulse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDisablePulse.Location = new System.Drawing.Point(584, 41);
      this.PRI_oNmDisablePulse.Name = "PRI_oNmDisablePulse";
      this.PRI_oNmDisablePulse.ReadOnly = false;
      this.PRI_oNmDisablePulse.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDisablePulse.SelectAllOnEnter = false;
      this.PRI_oNmDisablePulse.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmDisablePulse.TabIndex = 13;
      this.PRI_oNmDisablePulse.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oChkAvMode
      // 
      this.PRI_oChkAvMode.Location = new System.Drawing.Point(337, 45);
      this.PRI_oChkAvMode.Name = "PRI_oChkAvMode";
      this.PRI_oChkAvMode.Size = new System.Drawing.Size(17, 17);
      this.PRI_oChkAvMode.TabIndex = 10;
      this.PRI_oChkAvMode.CheckedChanged += new System.EventHandler(this.ChkAvModeChanged);
      // 
      // PRI_oDtAvRelease
      // 
      this.PRI_oDtAvRelease.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oDtAvRelease.Enabled = false;
      this.PRI_oDtAvRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtAvRelease.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtAvRelease.Location = new System.Drawing.Point(90, 41);
      this.PRI_oDtAvRelease.Name = "PRI_oDtAvRelease";
      this.PRI_oDtAvRelease.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtAvRelease.Size = new System.Drawing.Size(128, 24);
      this.PRI_oDtAvRelease.TabIndex = 7;
      this.PRI_oDtAvRelease.Visible = false;
      // 
      // PRI_oChkAvReleaseAt
      // 
      this.PRI_oChkAvReleaseAt.Location = new System.Drawing.Point(73, 45);
      this.PRI_oChkAvReleaseAt.Name = "PRI_oChkAvReleaseAt";
      this.PRI_oChkAvReleaseAt.Size = new System.Drawing.Size(17, 17);
      this.PRI_oChkAvReleaseAt.TabIndex = 6;
      this.PRI_oChkAvReleaseAt.CheckedChanged += new System.EventHandler(this.ChkAvReleaseAtChanged);
      // 
      // PRI_oLblAv1
      // 
      this.PRI_oLblAv1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAv1.Location = new System.Drawing.Point(10, 11);
      this.PRI_oLblAv1.Name = "PRI_oLblAv1";
      this.PRI_oLblAv1.Size = new System.Drawing.Size(34, 16);
      this.PRI_oLblAv1.TabIndex = 0;
      this.PRI_oLblAv1.Text = "Place ";
      // 
      // PRI_oNmAvTotOrders
      // 
      this.PRI_oNmAvTotOrders.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvTotOrders.DecimalPlaces = 0;
      this.PRI_oNmAvTotOrders.FocusOnUpDown = false;
      this.PRI_oNmAvTotOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmAvTotOrders.FormatString = null;
      this.PRI_oNmAvTotOrders.FormatText = false;
      this.PRI_oNmAvTotOrders.HandleMouseEnter = false;
      this.PRI_oNmAvTotOrders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvTotOrders.Location = new System.Drawing.Point(44, 7);
      this.PRI_oNmAvTotOrders.Name = "PRI_oNmAvTotOrders";
      this.PRI_oNmAvTotOrders.ReadOnly = false;
      this.PRI_oNmAvTotOrders.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvTotOrders.SelectAllOnEnter = false;
      this.PRI_oNmAvTotOrders.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmAvTotOrders.TabIndex = 0;
      this.PRI_oNmAvTotOrders.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmAvTotOrders.Leave += new System.EventHandler(this.NmAvTotOrdersLeave);
      // 
      // PRI_oLblAv2
      // 
      this.PRI_oLblAv2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAv2.Location = new System.Drawing.Point(104, 11);
      this.PRI_oLblAv2.Name = "PRI_oLblAv2";
      this.PRI_oLblAv2.Size = new System.Drawing.Size(112, 16);
      this.PRI_oLblAv2.TabIndex = 11;
      this.PRI_oLblAv2.Text = "orders,  in groups of";
      // 
      // PRI_oNmAvGroup
      // 
      this.PRI_oNmAvGroup.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvGroup.DecimalPlaces = 0;
      this.PRI_oNmAvGroup.FocusOnUpDown = false;
      this.PRI_oNmAvGroup.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmAvGroup.FormatString = null;
      this.PRI_oNmAvGroup.FormatText = false;
      this.PRI_oNmAvGroup.HandleMouseEnter = false;
      this.PRI_oNmAvGroup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvGroup.Location = new System.Drawing.Point(218, 7);
      this.PRI_oNmAvGroup.Name = "PRI_oNmAvGroup";
      this.PRI_oNmAvGroup.ReadOnly = false;
      this.PRI_oNmAvGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvGroup.SelectAllOnEnter = false;
      this.PRI_oNmAvGroup.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmAvGroup.TabIndex = 1;
      this.PRI_oNmAvGroup.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.PRI_oNmAvGroup.Leave += new System.EventHandler(this.NmAvTotOrdersLeave);
      // 
      // PRI_oLblAv4
      // 
      this.PRI_oLblAv4.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAv4.Location = new System.Drawing.Point(10, 45);
      this.PRI_oLblAv4.Name = "PRI_oLblAv4";
      this.PRI_oLblAv4.Size = new System.Drawing.Size(64, 16);
      this.PRI_oLblAv4.TabIndex = 5;
      this.PRI_oLblAv4.Text = "Starting at";
      // 
      // PRI_oNmAvInterval
      // 
      this.PRI_oNmAvInterval.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvInterval.DecimalPlaces = 0;
      this.PRI_oNmAvInterval.FocusOnUpDown = false;
      this.PRI_oNmAvInterval.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmAvInterval.FormatString = null;
      this.PRI_oNmAvInterval.FormatText = false;
      this.PRI_oNmAvInterval.HandleMouseEnter = false;
      this.PRI_oNmAvInterval.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvInterval.Location = new System.Drawing.Point(584, 7);
      this.PRI_oNmAvInterval.Name = "PRI_oNmAvInterval";
      this.PRI_oNmAvInterval.ReadOnly = false;
      this.PRI_oNmAvInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvInterval.SelectAllOnEnter = false;
      this.PRI_oNmAvInterval.Size = new System.Drawing.Size(63, 24);
      this.PRI_oNmAvInterval.TabIndex = 4;
      this.PRI_oNmAvInterval.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oNmAvReleaseMSec
      // 
      this.PRI_oNmAvReleaseMSec.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmAvReleaseMSec.DecimalPlaces = 0;
      this.PRI_oNmAvReleaseMSec.Enabled = false;
      this.PRI_oNmAvReleaseMSec.FocusOnUpDown = false;
      this.PRI_oNmAvReleaseMSec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmAvReleaseMSec.FormatString = null;
      this.PRI_oNmAvReleaseMSec.FormatText = false;
      this.PRI_oNmAvReleaseMSec.HandleMouseEnter = false;
      this.PRI_oNmAvReleaseMSec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmAvReleaseMSec.Location = new System.Drawing.Point(220, 41);
      this.PRI_oNmAvReleaseMSec.Name = "PRI_oNmAvReleaseMSec";
      this.PRI_oNmAvReleaseMSec.ReadOnly = false;
      this.PRI_oNmAvReleaseMSec.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmAvReleaseMSec.SelectAllOnEnter = false;
      this.PRI_oNmAvReleaseMSec.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmAvReleaseMSec.TabIndex = 8;
      this.PRI_oNmAvReleaseMSec.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // PRI_oLblAv3
      // 
      this.PRI_oLblAv3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAv3.Location = new System.Drawing.Point(276, 11);
      this.PRI_oLblAv3.Name = "PRI_oLblAv3";
      this.PRI_oLblAv3.Size = new System.Drawing.Size(82, 16);
      this.PRI_oLblAv3.TabIndex = 15;
      this.PRI_oLblAv3.Text = ", separated by";
      // 
      // PRI_oLblAv6
      // 
      this.PRI_oLblAv6.AutoSize = true;
      this.PRI_oLblAv6.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAv6.Location = new System.Drawing.Point(286, 45);
      this.PRI_oLblAv6.Name = "PRI_oLblAv6";
      this.PRI_oLblAv6.Size = new System.Drawing.Size(50, 16);
      this.PRI_oLblAv6.TabIndex = 9;
      this.PRI_oLblAv6.Text = "µs  or at";
      // 
      // PRI_oPnlDp
      // 
      this.PRI_oPnlDp.Controls.Add(this.PRI_oNmDpNumOrders);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oNmDpTotalQty);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDp11);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDp10);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpTo);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpFrom);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oChkDpNumOrders);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oChkDpTotalQty);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oNmDpInterval);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDp1);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDp2);
      this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpLimit);
      this.PRI_oPnlDp.Location = new System.Drawing.Point(20, 250);
      this.PRI_oPnlDp.Name = "PRI_oPnlDp";
      this.PRI_oPnlDp.Size = new System.Drawing.Size(813, 108);
      this.PRI_oPnlDp.TabIndex = 72;
      this.PRI_oPnlDp.Visible = false;
      // 
      // PRI_oNmDpNumOrders
      // 
      this.PRI_oNmDpNumOrders.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpNumOrders.DecimalPlaces = 0;
      this.PRI_oNmDpNumOrders.Enabled = false;
      this.PRI_oNmDpNumOrders.FocusOnUpDown = false;
      this.PRI_oNmDpNumOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmDpNumOrders.FormatString = null;
      this.PRI_oNmDpNumOrders.FormatText = false;
      this.PRI_oNmDpNumOrders.HandleMouseEnter = false;
      this.PRI_oNmDpNumOrders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpNumOrders.Location = new System.Drawing.Point(706, 75);
      this.PRI_oNmDpNumOrders.Name = "PRI_oNmDpNumOrders";
      this.PRI_oNmDpNumOrders.ReadOnly = false;
      this.PRI_oNmDpNumOrders.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpNumOrders.SelectAllOnEnter = false;
      this.PRI_oNmDpNumOrders.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmDpNumOrders.TabIndex = 84;
      this.PRI_oNmDpNumOrders.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oNmDpTotalQty
      // 
      this.PRI_oNmDpTotalQty.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpTotalQty.DecimalPlaces = 0;
      this.PRI_oNmDpTotalQty.Enabled = false;
      this.PRI_oNmDpTotalQty.FocusOnUpDown = false;
      this.PRI_oNmDpTotalQty.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmDpTotalQty.FormatString = null;
      this.PRI_oNmDpTotalQty.FormatText = false;
      this.PRI_oNmDpTotalQty.HandleMouseEnter = false;
      this.PRI_oNmDpTotalQty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpTotalQty.Location = new System.Drawing.Point(539, 75);
      this.PRI_oNmDpTotalQty.Name = "PRI_oNmDpTotalQty";
      this.PRI_oNmDpTotalQty.ReadOnly = false;
      this.PRI_oNmDpTotalQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpTotalQty.SelectAllOnEnter = false;
      this.PRI_oNmDpTotalQty.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmDpTotalQty.TabIndex = 22;
      this.PRI_oNmDpTotalQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblDp11
      // 
      this.PRI_oLblDp11.AutoSize = true;
      this.PRI_oLblDp11.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp11.Location = new System.Drawing.Point(9, 80);
      this.PRI_oLblDp11.Name = "PRI_oLblDp11";
      this.PRI_oLblDp11.Size = new System.Drawing.Size(19, 16);
      this.PRI_oLblDp11.TabIndex = 90;
      this.PRI_oLblDp11.Text = "To";
      // 
      // PRI_oLblDp10
      // 
      this.PRI_oLblDp10.AutoSize = true;
      this.PRI_oLblDp10.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp10.Location = new System.Drawing.Point(9, 47);
      this.PRI_oLblDp10.Name = "PRI_oLblDp10";
      this.PRI_oLblDp10.Size = new System.Drawing.Size(33, 16);
      this.PRI_oLblDp10.TabIndex = 89;
      this.PRI_oLblDp10.Text = "From";
      // 
      // PRI_oPnlDpTo
      // 
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oRdDpModeTo);
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oRdDpTimeTo);
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oDtDpEnd);
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oNmDpEnd);
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oLblDp8);
      this.PRI_oPnlDpTo.Controls.Add(this.PRI_oCbDpModeEnd);
      this.PRI_oPnlDpTo.Location = new System.Drawing.Point(41, 73);
      this.PRI_oPnlDpTo.Name = "PRI_oPnlDpTo";
      this.PRI_oPnlDpTo.Size = new System.Drawing.Size(391, 28);
      this.PRI_oPnlDpTo.TabIndex = 88;
      // 
      // PRI_oRdDpModeTo
      // 
      this.PRI_oRdDpModeTo.AutoSize = true;
      this.PRI_oRdDpModeTo.Location = new System.Drawing.Point(258, 7);
      this.PRI_oRdDpModeTo.Name = "PRI_oRdDpModeTo";
      this.PRI_oRdDpModeTo.Size = new System.Drawing.Size(14, 13);
      this.PRI_oRdDpModeTo.TabIndex = 83;
      this.PRI_oRdDpModeTo.UseVisualStyleBackColor = true;
      this.PRI_oRdDpModeTo.CheckedChanged += new System.EventHandler(this.ChkRdDpEndChanged);
      // 
      // PRI_oRdDpTimeTo
      // 
      this.PRI_oRdDpTimeTo.AutoSize = true;
      this.PRI_oRdDpTimeTo.Checked = true;
      this.PRI_oRdDpTimeTo.Location = new System.Drawing.Point(6, 9);
      this.PRI_oRdDpTimeTo.Name = "PRI_oRdDpTimeTo";
      this.PRI_oRdDpTimeTo.Size = new System.Drawing.Size(14, 13);
      this.PRI_oRdDpTimeTo.TabIndex = 82;
      this.PRI_oRdDpTimeTo.TabStop = true;
      this.PRI_oRdDpTimeTo.UseVisualStyleBackColor = true;
      this.PRI_oRdDpTimeTo.CheckedChanged += new System.EventHandler(this.ChkRdDpEndChanged);
      // 
      // PRI_oDtDpEnd
      // 
      this.PRI_oDtDpEnd.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oDtDpEnd.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtDpEnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtDpEnd.Location = new System.Drawing.Point(22, 2);
      this.PRI_oDtDpEnd.Name = "PRI_oDtDpEnd";
      this.PRI_oDtDpEnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtDpEnd.Size = new System.Drawing.Size(128, 24);
      this.PRI_oDtDpEnd.TabIndex = 20;
      // 
      // PRI_oNmDpEnd
      // 
      this.PRI_oNmDpEnd.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpEnd.DecimalPlaces = 0;
      this.PRI_oNmDpEnd.FocusOnUpDown = false;
      this.PRI_oNmDpEnd.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmDpEnd.FormatString = null;
      this.PRI_oNmDpEnd.FormatText = false;
      this.PRI_oNmDpEnd.HandleMouseEnter = false;
      this.PRI_oNmDpEnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpEnd.Location = new System.Drawing.Point(154, 2);
      this.PRI_oNmDpEnd.Name = "PRI_oNmDpEnd";
      this.PRI_oNmDpEnd.ReadOnly = false;
      this.PRI_oNmDpEnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpEnd.SelectAllOnEnter = false;
      this.PRI_oNmDpEnd.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmDpEnd.TabIndex = 21;
      this.PRI_oNmDpEnd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // PRI_oLblDp8
      // 
      this.PRI_oLblDp8.AutoSize = true;
      this.PRI_oLblDp8.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp8.Location = new System.Drawing.Point(220, 7);
      this.PRI_oLblDp8.Name = "PRI_oLblDp8";
      this.PRI_oLblDp8.Size = new System.Drawing.Size(36, 16);
      this.PRI_oLblDp8.TabIndex = 75;
      this.PRI_oLblDp8.Text = "µs  or";
      // 
      // PRI_oCbDpModeEnd
      // 
      this.PRI_oCbDpModeEnd.AutoDropDown = true;
      this.PRI_oCbDpModeEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbDpModeEnd.Enabled = false;
      this.PRI_oCbDpModeEnd.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbDpModeEnd.IsNullable = false;
      this.PRI_oCbDpModeEnd.Location = new System.Drawing.Point(275, 1);
      this.PRI_oCbDpModeEnd.MaxDropDownItems = 16;
      this.PRI_oCbDpModeEnd.Name = "PRI_oCbDpModeEnd";
      this.PRI_oCbDpModeEnd.Size = new System.Drawing.Size(112, 24);
      this.PRI_oCbDpModeEnd.Sorted = true;
      this.PRI_oCbDpModeEnd.TabIndex = 81;
      this.PRI_oCbDpModeEnd.Tag2 = null;
      // 
      // PRI_oPnlDpFrom
      // 
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oCbDpModeStart);
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oNmDpStart);
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oLblDp3);
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oDtDpStart);
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oRdDpTimeFrom);
      this.PRI_oPnlDpFrom.Controls.Add(this.PRI_oRdDpModeFrom);
      this.PRI_oPnlDpFrom.Location = new System.Drawing.Point(41, 40);
      this.PRI_oPnlDpFrom.Name = "PRI_oPnlDpFrom";
      this.PRI_oPnlDpFrom.Size = new System.Drawing.Size(391, 29);
      this.PRI_oPnlDpFrom.TabIndex = 87;
      // 
      // PRI_oCbDpModeStart
      // 
      this.PRI_oCbDpModeStart.AutoDropDown = true;
      this.PRI_oCbDpModeStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbDpModeStart.Enabled = false;
      this.PRI_oCbDpModeStart.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbDpModeStart.IsNullable = false;
      this.PRI_oCbDpModeStart.Location = new System.Drawing.Point(276, 2);
      this.PRI_oCbDpModeStart.MaxDropDownItems = 16;
      this.PRI_oCbDpModeStart.Name = "PRI_oCbDpModeStart";
      this.PRI_oCbDpModeStart.Size = new System.Drawing.Size(112, 24);
      this.PRI_oCbDpModeStart.Sorted = true;
      this.PRI_oCbDpModeStart.TabIndex = 77;
      this.PRI_oCbDpModeStart.Tag2 = null;
      // 
      // PRI_oNmDpStart
      // 
      this.PRI_oNmDpStart.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpStart.DecimalPlaces = 0;
      this.PRI_oNmDpStart.FocusOnUpDown = false;
      this.PRI_oNmDpStart.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmDpStart.FormatString = null;
      this.PRI_oNmDpStart.FormatText = false;
      this.PRI_oNmDpStart.HandleMouseEnter = false;
      this.PRI_oNmDpStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpStart.Location = new System.Drawing.Point(155, 3);
      this.PRI_oNmDpStart.Name = "PRI_oNmDpStart";
      this.PRI_oNmDpStart.ReadOnly = false;
      this.PRI_oNmDpStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpStart.SelectAllOnEnter = false;
      this.PRI_oNmDpStart.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmDpStart.TabIndex = 19;
      this.PRI_oNmDpStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // PRI_oLblDp3
      // 
      this.PRI_oLblDp3.AutoSize = true;
      this.PRI_oLblDp3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp3.Location = new System.Drawing.Point(221, 7);
      this.PRI_oLblDp3.Name = "PRI_oLblDp3";
      this.PRI_oLblDp3.Size = new System.Drawing.Size(36, 16);
      this.PRI_oLblDp3.TabIndex = 26;
      this.PRI_oLblDp3.Text = "µs  or";
      // 
      // PRI_oDtDpStart
      // 
      this.PRI_oDtDpStart.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oDtDpStart.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtDpStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtDpStart.Location = new System.Drawing.Point(23, 3);
      this.PRI_oDtDpStart.Name = "PRI_oDtDpStart";
      this.PRI_oDtDpStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtDpStart.Size = new System.Drawing.Size(128, 24);
      this.PRI_oDtDpStart.TabIndex = 18;
      // 
      // PRI_oRdDpTimeFrom
      // 
      this.PRI_oRdDpTimeFrom.AutoSize = true;
      this.PRI_oRdDpTimeFrom.Checked = true;
      this.PRI_oRdDpTimeFrom.Location = new System.Drawing.Point(6, 8);
      this.PRI_oRdDpTimeFrom.Name = "PRI_oRdDpTimeFrom";
      this.PRI_oRdDpTimeFrom.Size = new System.Drawing.Size(14, 13);
      this.PRI_oRdDpTimeFrom.TabIndex = 78;
      this.PRI_oRdDpTimeFrom.TabStop = true;
      this.PRI_oRdDpTimeFrom.UseVisualStyleBackColor = true;
      this.PRI_oRdDpTimeFrom.CheckedChanged += new System.EventHandler(this.ChkRdDpFromChanged);
      // 
      // PRI_oRdDpModeFrom
      // 
      this.PRI_oRdDpModeFrom.AutoSize = true;
      this.PRI_oRdDpModeFrom.Location = new System.Drawing.Point(259, 8);
      this.PRI_oRdDpModeFrom.Name = "PRI_oRdDpModeFrom";
      this.PRI_oRdDpModeFrom.Size = new System.Drawing.Size(14, 13);
      this.PRI_oRdDpModeFrom.TabIndex = 79;
      this.PRI_oRdDpModeFrom.UseVisualStyleBackColor = true;
      this.PRI_oRdDpModeFrom.CheckedChanged += new System.EventHandler(this.ChkRdDpFromChanged);
      // 
      // PRI_oChkDpNumOrders
      // 
      this.PRI_oChkDpNumOrders.AutoSize = true;
      this.PRI_oChkDpNumOrders.Location = new System.Drawing.Point(612, 78);
      this.PRI_oChkDpNumOrders.Name = "PRI_oChkDpNumOrders";
      this.PRI_oChkDpNumOrders.Size = new System.Drawing.Size(96, 20);
      this.PRI_oChkDpNumOrders.TabIndex = 86;
      this.PRI_oChkDpNumOrders.Text = "Max Order No";
      this.PRI_oChkDpNumOrders.CheckedChanged += new System.EventHandler(this.ChkDpNumOrdersChanged);
      // 
      // PRI_oChkDpTotalQty
      // 
      this.PRI_oChkDpTotalQty.AutoSize = true;
      this.PRI_oChkDpTotalQty.Location = new System.Drawing.Point(444, 77);
      this.PRI_oChkDpTotalQty.Name = "PRI_oChkDpTotalQty";
      this.PRI_oChkDpTotalQty.Size = new System.Drawing.Size(96, 20);
      this.PRI_oChkDpTotalQty.TabIndex = 28;
      this.PRI_oChkDpTotalQty.Text = "Max Total Qty";
      this.PRI_oChkDpTotalQty.CheckedChanged += new System.EventHandler(this.ChkDpTotalQtyChanged);
      // 
      // PRI_oNmDpInterval
      // 
      this.PRI_oNmDpInterval.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpInterval.DecimalPlaces = 0;
      this.PRI_oNmDpInterval.FocusOnUpDown = false;
      this.PRI_oNmDpInterval.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmDpInterval.FormatString = null;
      this.PRI_oNmDpInterval.FormatText = false;
      this.PRI_oNmDpInterval.HandleMouseEnter = false;
      this.PRI_oNmDpInterval.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpInterval.Location = new System.Drawing.Point(75, 4);
      this.PRI_oNmDpInterval.Name = "PRI_oNmDpInterval";
      this.PRI_oNmDpInterval.ReadOnly = false;
      this.PRI_oNmDpInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpInterval.SelectAllOnEnter = false;
      this.PRI_oNmDpInterval.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmDpInterval.TabIndex = 23;
      this.PRI_oNmDpInterval.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oLblDp1
      // 
      this.PRI_oLblDp1.AutoSize = true;
      this.PRI_oLblDp1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp1.Location = new System.Drawing.Point(9, 9);
      this.PRI_oLblDp1.Name = "PRI_oLblDp1";
      this.PRI_oLblDp1.Size = new System.Drawing.Size(69, 16);
      this.PRI_oLblDp1.TabIndex = 29;
      this.PRI_oLblDp1.Text = "Place every ";
      // 
      // PRI_oLblDp2
      // 
      this.PRI_oLblDp2.AutoSize = true;
      this.PRI_oLblDp2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp2.Location = new System.Drawing.Point(136, 9);
      this.PRI_oLblDp2.Name = "PRI_oLblDp2";
      this.PRI_oLblDp2.Size = new System.Drawing.Size(52, 16);
      this.PRI_oLblDp2.TabIndex = 25;
      this.PRI_oLblDp2.Text = "seconds.";
      // 
      // PRI_oPnlDpLimit
      // 
      this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oCbDpPriceField);
      this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oLblDp7);
      this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oLblDp5);
      this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oNmDpTicks);
      this.PRI_oPnlDpLimit.Location = new System.Drawing.Point(192, 3);
      this.PRI_oPnlDpLimit.Name = "PRI_oPnlDpLimit";
      this.PRI_oPnlDpLimit.Size = new System.Drawing.Size(292, 26);
      this.PRI_oPnlDpLimit.TabIndex = 74;
      this.PRI_oPnlDpLimit.Visible = false;
      // 
      // PRI_oCbDpPriceField
      // 
      this.PRI_oCbDpPriceField.AutoDropDown = true;
      this.PRI_oCbDpPriceField.BackColor = System.Drawing.Color.WhiteSmoke;
      this.PRI_oCbDpPriceField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbDpPriceField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oCbDpPriceField.IsNullable = false;
      this.PRI_oCbDpPriceField.Location = new System.Drawing.Point(75, 1);
      this.PRI_oCbDpPriceField.MaxDropDownItems = 16;
      this.PRI_oCbDpPriceField.Name = "PRI_oCbDpPriceField";
      this.PRI_oCbDpPriceField.Size = new System.Drawing.Size(104, 24);
      this.PRI_oCbDpPriceField.TabIndex = 17;
      this.PRI_oCbDpPriceField.Tag2 = null;
      // 
      // PRI_oLblDp7
      // 
      this.PRI_oLblDp7.AutoSize = true;
      this.PRI_oLblDp7.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp7.Location = new System.Drawing.Point(247, 6);
      this.PRI_oLblDp7.Name = "PRI_oLblDp7";
      this.PRI_oLblDp7.Size = new System.Drawing.Size(37, 16);
      this.PRI_oLblDp7.TabIndex = 72;
      this.PRI_oLblDp7.Text = "ticks.";
      // 
      // PRI_oLblDp5
      // 
      this.PRI_oLblDp5.AutoSize = true;
      this.PRI_oLblDp5.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblDp5.Location = new System.Drawing.Point(2, 6);
      this.PRI_oLblDp5.Name = "PRI_oLblDp5";
      this.PRI_oLblDp5.Size = new System.Drawing.Size(76, 16);
      this.PRI_oLblDp5.TabIndex = 69;
      this.PRI_oLblDp5.Text = "Limit Price  = ";
      // 
      // PRI_oNmDpTicks
      // 
      this.PRI_oNmDpTicks.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmDpTicks.DecimalPlaces = 0;
      this.PRI_oNmDpTicks.FocusOnUpDown = false;
      this.PRI_oNmDpTicks.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oNmDpTicks.FormatString = null;
      this.PRI_oNmDpTicks.FormatText = false;
      this.PRI_oNmDpTicks.HandleMouseEnter = false;
      this.PRI_oNmDpTicks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmDpTicks.Location = new System.Drawing.Point(184, 1);
      this.PRI_oNmDpTicks.Name = "PRI_oNmDpTicks";
      this.PRI_oNmDpTicks.ReadOnly = false;
      this.PRI_oNmDpTicks.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmDpTicks.SelectAllOnEnter = false;
      this.PRI_oNmDpTicks.Size = new System.Drawing.Size(58, 24);
      this.PRI_oNmDpTicks.TabIndex = 24;
      this.PRI_oNmDpTicks.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // PRI_oChkDrip
      // 
      this.PRI_oChkDrip.AutoSize = true;
      this.PRI_oChkDrip.Location = new System.Drawing.Point(14, 229);
      this.PRI_oChkDrip.Name = "PRI_oChkDrip";
      this.PRI_oChkDrip.Size = new System.Drawing.Size(79, 20);
      this.PRI_oChkDrip.TabIndex = 71;
      this.PRI_oChkDrip.Text = "Drip order";
      this.PRI_oChkDrip.Visible = false;
      this.PRI_oChkDrip.CheckedChanged += new System.EventHandler(this.ChkDripChanged);
      // 
      // PRI_oPnlConMkt
      // 
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oChkMktOnRej);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oLblMktAfter);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oLblToMkt);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oChkMktAfter);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oChkMktAt);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oNmMktAtMsec);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oLblMktAt);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oChkMktWhen);
      this.PRI_oPnlConMkt.Controls.Add(this.PRI_oDtMktAt);
      this.PRI_oPnlConMkt.Location = new System.Drawing.Point(549, 82);
      this.PRI_oPnlConMkt.Name = "PRI_oPnlConMkt";
      this.PRI_oPnlConMkt.Size = new System.Drawing.Size(383, 131);
      this.PRI_oPnlConMkt.TabIndex = 79;
      this.PRI_oPnlConMkt.Visible = false;
      // 
      // PRI_oChkMktOnRej
      // 
      this.PRI_oChkMktOnRej.AutoSize = true;
      this.PRI_oChkMktOnRej.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkMktOnRej.Location = new System.Drawing.Point(18, 106);
      this.PRI_oChkMktOnRej.Name = "PRI_oChkMktOnRej";
      this.PRI_oChkMktOnRej.Size = new System.Drawing.Size(77, 20);
      this.PRI_oChkMktOnRej.TabIndex = 78;
      this.PRI_oChkMktOnRej.Text = "On Reject";
      // 
      // PRI_oLblMktAfter
      // 
      this.PRI_oLblMktAfter.AutoSize = true;
      this.PRI_oLblMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblMktAfter.Location = new System.Drawing.Point(215, 55);
      this.PRI_oLblMktAfter.Name = "PRI_oLblMktAfter";
      this.PRI_oLblMktAfter.Size = new System.Drawing.Size(145, 16);
      this.PRI_oLblMktAfter.TabIndex = 41;
      this.PRI_oLblMktAfter.Text = "seconds once partially filled";
      this.PRI_oLblMktAfter.Visible = false;
      // 
      // PRI_oLblToMkt
      // 
      this.PRI_oLblToMkt.AutoSize = true;
      this.PRI_oLblToMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblToMkt.Location = new System.Drawing.Point(8, 6);
      this.PRI_oLblToMkt.Name = "PRI_oLblToMkt";
      this.PRI_oLblToMkt.Size = new System.Drawing.Size(105, 16);
      this.PRI_oLblToMkt.TabIndex = 77;
      this.PRI_oLblToMkt.Text = "Convert to Market";
      // 
      // PRI_oChkMktAfter
      // 
      this.PRI_oChkMktAfter.AutoSize = true;
      this.PRI_oChkMktAfter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkMktAfter.Location = new System.Drawing.Point(18, 54);
      this.PRI_oChkMktAfter.Name = "PRI_oChkMktAfter";
      this.PRI_oChkMktAfter.Size = new System.Drawing.Size(56, 20);
      this.PRI_oChkMktAfter.TabIndex = 39;
      this.PRI_oChkMktAfter.Text = "After ";
      this.PRI_oChkMktAfter.CheckedChanged += new System.EventHandler(this.ChkMarketAfterCheckedChanged);
      // 
      // PRI_oChkMktAt
      // 
      this.PRI_oChkMktAt.AutoSize = true;
      this.PRI_oChkMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkMktAt.Location = new System.Drawing.Point(18, 29);
      this.PRI_oChkMktAt.Name = "PRI_oChkMktAt";
      this.PRI_oChkMktAt.Size = new System.Drawing.Size(38, 20);
      this.PRI_oChkMktAt.TabIndex = 35;
      this.PRI_oChkMktAt.Text = "At";
      this.PRI_oChkMktAt.CheckedChanged += new System.EventHandler(this.ChkMktAtCheckedChanged);
      // 
      // PRI_oNmMktAtMsec
      // 
      this.PRI_oNmMktAtMsec.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oNmMktAtMsec.DecimalPlaces = 0;
      this.PRI_oNmMktAtMsec.FocusOnUpDown = false;
      this.PRI_oNmMktAtMsec.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
      this.PRI_oNmMktAtMsec.FormatString = null;
      this.PRI_oNmMktAtMsec.FormatText = false;
      this.PRI_oNmMktAtMsec.HandleMouseEnter = false;
      this.PRI_oNmMktAtMsec.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oNmMktAtMsec.Location = new System.Drawing.Point(286, 25);
      this.PRI_oNmMktAtMsec.Name = "PRI_oNmMktAtMsec";
      this.PRI_oNmMktAtMsec.ReadOnly = false;
      this.PRI_oNmMktAtMsec.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oNmMktAtMsec.SelectAllOnEnter = false;
      this.PRI_oNmMktAtMsec.Size = new System.Drawing.Size(64, 24);
      this.PRI_oNmMktAtMsec.TabIndex = 37;
      this.PRI_oNmMktAtMsec.Value = new decimal(new int[] {
            500000,
            0,
            0,
            0});
      this.PRI_oNmMktAtMsec.Visible = false;
      // 
      // PRI_oLblMktAt
      // 
      this.PRI_oLblMktAt.AutoSize = true;
      this.PRI_oLblMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblMktAt.Location = new System.Drawing.Point(352, 28);
      this.PRI_oLblMktAt.Name = "PRI_oLblMktAt";
      this.PRI_oLblMktAt.Size = new System.Drawing.Size(19, 16);
      this.PRI_oLblMktAt.TabIndex = 38;
      this.PRI_oLblMktAt.Text = "µs";
      this.PRI_oLblMktAt.Visible = false;
      // 
      // PRI_oChkMktWhen
      // 
      this.PRI_oChkMktWhen.AutoSize = true;
      this.PRI_oChkMktWhen.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oChkMktWhen.Location = new System.Drawing.Point(18, 80);
      this.PRI_oChkMktWhen.Name = "PRI_oChkMktWhen";
      this.PRI_oChkMktWhen.Size = new System.Drawing.Size(166, 20);
      this.PRI_oChkMktWhen.TabIndex = 73;
      this.PRI_oChkMktWhen.Text = "When Limit Price is Touched";
      this.PRI_oChkMktWhen.CheckedChanged += new System.EventHandler(this.ChkMarketWhenCheckedChanged);
      // 
      // PRI_oDtMktAt
      // 
      this.PRI_oDtMktAt.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDtMktAt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDtMktAt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDtMktAt.Location = new System.Drawing.Point(154, 25);
      this.PRI_oDtMktAt.Name = "PRI_oDtMktAt";
      this.PRI_oDtMktAt.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDtMktAt.Size = new System.Drawing.Size(130, 24);
      this.PRI_oDtMktAt.TabIndex = 36;
      this.PRI_oDtMktAt.Visible = false;
      // 
      // PRI_oLblAccId
      // 
      this.PRI_oLblAccId.AutoSize = true;
      this.PRI_oLblAccId.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblAccId.Location = new System.Drawing.Point(4, 14);
      this.PRI_oLblAccId.Name = "PRI_oLblAccId";
      this.PRI_oLblAccId.Size = new System.Drawing.Size(49, 16);
      this.PRI_oLblAccId.TabIndex = 0;
      this.PRI_oLblAccId.Text = "Account";
      // 
      // PRI_oLblVenue
      // 
      this.PRI_oLblVenue.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblVenue.Location = new System.Drawing.Point(504, 14);
      this.PRI_oLblVenue.Name = "PRI_oLblVenue";
      this.PRI_oLblVenue.Size = new System.Drawing.Size(112, 16);
      this.PRI_oLblVenue.TabIndex = 9;
      this.PRI_oLblVenue.Text = "Routing Instructions";
      this.PRI_oLblVenue.Visible = false;
      // 
      // PRI_oLblDesc
      // 
      this.PRI_oLblDesc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.PRI_oLblDesc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.PRI_oLblDesc.Location = new System.Drawing.Point(759, 7);
      this.PRI_oLblDesc.Name = "PRI_oLblDesc";
      this.PRI_oLblDesc.Size = new System.Drawing.Size(212, 64);
      this.PRI_oLblDesc.TabIndex = 62;
      this.PRI_oLblDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.PRI_oLblDesc.UseMnemonic = false;
      // 
      // PRI_oLblOrderDetails
      // 
      this.PRI_oLblOrderDetails.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.PRI_oLblOrderDetails.AutoSize = true;
      this.PRI_oLblOrderDetails.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblOrderDetails.ForeColor = System.Drawing.SystemColors.ControlText;
      this.PRI_oLblOrderDetails.Location = new System.Drawing.Point(786, 755);
      this.PRI_oLblOrderDetails.Name = "PRI_oLblOrderDetails";
      this.PRI_oLblOrderDetails.Size = new System.Drawing.Size(0, 16);
      this.PRI_oLblOrderDetails.TabIndex = 64;
      this.PRI_oLblOrderDetails.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // PRI_oBnCancel
      // 
      this.PRI_oBnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oBnCancel.Location = new System.Drawing.Point(906, 775);
      this.PRI_oBnCancel.Name = "PRI_oBnCancel";
      this.PRI_oBnCancel.Size = new System.Drawing.Size(80, 32);
      this.PRI_oBnCancel.TabIndex = 6;
      this.PRI_oBnCancel.Text = "&Close";
      this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
      // 
      // PRI_oBnPlaceOrder
      // 
      this.PRI_oBnPlaceOrder.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.PRI_oBnPlaceOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oBnPlaceOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oBnPlaceOrder.Location = new System.Drawing.Point(820, 775);
      this.PRI_oBnPlaceOrder.Name = "PRI_oBnPlaceOrder";
      this.PRI_oBnPlaceOrder.Size = new System.Drawing.Size(80, 32);
      this.PRI_oBnPlaceOrder.TabIndex = 5;
      this.PRI_oBnPlaceOrder.Text = "&Place";
      this.PRI_oBnPlaceOrder.Click += new System.EventHandler(this.BnPlaceOrderClick);
      // 
      // PRI_oCbProduct
      // 
      this.PRI_oCbProduct.AutoDropDown = true;
      this.PRI_oCbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbProduct.IsNullable = false;
      this.PRI_oCbProduct.Location = new System.Drawing.Point(70, 699);
      this.PRI_oCbProduct.MaxDropDownItems = 16;
      this.PRI_oCbProduct.Name = "PRI_oCbProduct";
      this.PRI_oCbProduct.Size = new System.Drawing.Size(126, 24);
      this.PRI_oCbProduct.Sorted = true;
      this.PRI_oCbProduct.TabIndex = 3;
      this.PRI_oCbProduct.Tag2 = null;
      this.PRI_oCbProduct.Visible = false;
      // 
      // PRI_oRdSell
      // 
      this.PRI_oRdSell.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oRdSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oRdSell.Location = new System.Drawing.Point(278, 705);
      this.PRI_oRdSell.Name = "PRI_oRdSell";
      this.PRI_oRdSell.Size = new System.Drawing.Size(50, 16);
      this.PRI_oRdSell.TabIndex = 1;
      this.PRI_oRdSell.Text = "Sell";
      this.PRI_oRdSell.Visible = false;
      // 
      // PRI_oRdBuy
      // 
      this.PRI_oRdBuy.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PRI_oRdBuy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oRdBuy.Location = new System.Drawing.Point(218, 705);
      this.PRI_oRdBuy.Name = "PRI_oRdBuy";
      this.PRI_oRdBuy.Size = new System.Drawing.Size(48, 16);
      this.PRI_oRdBuy.TabIndex = 0;
      this.PRI_oRdBuy.Text = "Buy";
      this.PRI_oRdBuy.Visible = false;
      this.PRI_oRdBuy.CheckedChanged += new System.EventHandler(this.RdBuyCheckedChanged);
      // 
      // PRI_oGpTouch
      // 
      this.PRI_oGpTouch.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oGpTouch.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTouchPrice);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerSymbol);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oCbCompareField);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblCompareField);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerCondition);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerCondition);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerSymbol);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerExchange);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerExchange);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oDuTouchPrice);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblArt3);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblArt1);
      this.PRI_oGpTouch.Controls.Add(this.PRI_oLblArt2);
      this.PRI_oGpTouch.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oGpTouch.Location = new System.Drawing.Point(5, 676);
      this.PRI_oGpTouch.Name = "PRI_oGpTouch";
      this.PRI_oGpTouch.Size = new System.Drawing.Size(597, 74);
      this.PRI_oGpTouch.TabIndex = 1;
      this.PRI_oGpTouch.TabStop = false;
      this.PRI_oGpTouch.Text = "Release Order When";
      this.PRI_oGpTouch.Visible = false;
      // 
      // PRI_oLblTouchPrice
      // 
      this.PRI_oLblTouchPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTouchPrice.Location = new System.Drawing.Point(506, 22);
      this.PRI_oLblTouchPrice.Name = "PRI_oLblTouchPrice";
      this.PRI_oLblTouchPrice.Size = new System.Drawing.Size(34, 16);
      this.PRI_oLblTouchPrice.TabIndex = 62;
      this.PRI_oLblTouchPrice.Text = "Price";
      // 
      // PRI_oCbTriggerSymbol
      // 
      this.PRI_oCbTriggerSymbol.AutoDropDown = false;
      this.PRI_oCbTriggerSymbol.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbTriggerSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbTriggerSymbol.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbTriggerSymbol.IsNullable = false;
      this.PRI_oCbTriggerSymbol.Location = new System.Drawing.Point(108, 38);
      this.PRI_oCbTriggerSymbol.MaxDropDownItems = 16;
      this.PRI_oCbTriggerSymbol.Name = "PRI_oCbTriggerSymbol";
      this.PRI_oCbTriggerSymbol.Size = new System.Drawing.Size(208, 24);
      this.PRI_oCbTriggerSymbol.Sorted = true;
      this.PRI_oCbTriggerSymbol.TabIndex = 1;
      this.PRI_oCbTriggerSymbol.Tag2 = null;
      this.PRI_oCbTriggerSymbol.TextChanged += new System.EventHandler(this.CbTrigSymSelectedIndexChanged);
      this.PRI_oCbTriggerSymbol.Validated += new System.EventHandler(this.CbTrigContractValidated);
      // 
      // PRI_oCbCompareField
      // 
      this.PRI_oCbCompareField.AutoDropDown = true;
      this.PRI_oCbCompareField.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbCompareField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbCompareField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbCompareField.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbCompareField.IsNullable = false;
      this.PRI_oCbCompareField.Location = new System.Drawing.Point(6, 38);
      this.PRI_oCbCompareField.MaxDropDownItems = 16;
      this.PRI_oCbCompareField.Name = "PRI_oCbCompareField";
      this.PRI_oCbCompareField.Size = new System.Drawing.Size(84, 24);
      this.PRI_oCbCompareField.Sorted = true;
      this.PRI_oCbCompareField.TabIndex = 0;
      this.PRI_oCbCompareField.Tag2 = null;
      // 
      // PRI_oLblCompareField
      // 
      this.PRI_oLblCompareField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblCompareField.Location = new System.Drawing.Point(4, 22);
      this.PRI_oLblCompareField.Name = "PRI_oLblCompareField";
      this.PRI_oLblCompareField.Size = new System.Drawing.Size(82, 16);
      this.PRI_oLblCompareField.TabIndex = 9;
      this.PRI_oLblCompareField.Text = "Price Field";
      // 
      // PRI_oCbTriggerCondition
      // 
      this.PRI_oCbTriggerCondition.AutoDropDown = true;
      this.PRI_oCbTriggerCondition.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbTriggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbTriggerCondition.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbTriggerCondition.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbTriggerCondition.IsNullable = false;
      this.PRI_oCbTriggerCondition.Location = new System.Drawing.Point(444, 38);
      this.PRI_oCbTriggerCondition.MaxDropDownItems = 16;
      this.PRI_oCbTriggerCondition.Name = "PRI_oCbTriggerCondition";
      this.PRI_oCbTriggerCondition.Size = new System.Drawing.Size(62, 24);
      this.PRI_oCbTriggerCondition.Sorted = true;
      this.PRI_oCbTriggerCondition.TabIndex = 3;
      this.PRI_oCbTriggerCondition.Tag2 = null;
      // 
      // PRI_oLblTriggerCondition
      // 
      this.PRI_oLblTriggerCondition.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTriggerCondition.Location = new System.Drawing.Point(442, 22);
      this.PRI_oLblTriggerCondition.Name = "PRI_oLblTriggerCondition";
      this.PRI_oLblTriggerCondition.Size = new System.Drawing.Size(58, 16);
      this.PRI_oLblTriggerCondition.TabIndex = 7;
      this.PRI_oLblTriggerCondition.Text = "Condition";
      // 
      // PRI_oLblTriggerSymbol
      // 
      this.PRI_oLblTriggerSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTriggerSymbol.Location = new System.Drawing.Point(106, 22);
      this.PRI_oLblTriggerSymbol.Name = "PRI_oLblTriggerSymbol";
      this.PRI_oLblTriggerSymbol.Size = new System.Drawing.Size(54, 16);
      this.PRI_oLblTriggerSymbol.TabIndex = 5;
      this.PRI_oLblTriggerSymbol.Text = "Symbol";
      // 
      // PRI_oCbTriggerExchange
      // 
      this.PRI_oCbTriggerExchange.AutoDropDown = true;
      this.PRI_oCbTriggerExchange.BackColor = System.Drawing.SystemColors.Window;
      this.PRI_oCbTriggerExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PRI_oCbTriggerExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oCbTriggerExchange.ForeColor = System.Drawing.SystemColors.WindowText;
      this.PRI_oCbTriggerExchange.IsNullable = false;
      this.PRI_oCbTriggerExchange.Location = new System.Drawing.Point(336, 38);
      this.PRI_oCbTriggerExchange.MaxDropDownItems = 16;
      this.PRI_oCbTriggerExchange.Name = "PRI_oCbTriggerExchange";
      this.PRI_oCbTriggerExchange.Size = new System.Drawing.Size(90, 24);
      this.PRI_oCbTriggerExchange.Sorted = true;
      this.PRI_oCbTriggerExchange.TabIndex = 2;
      this.PRI_oCbTriggerExchange.Tag2 = null;
      this.PRI_oCbTriggerExchange.TextUpdate += new System.EventHandler(this.CbTrigSymSelectedIndexChanged);
      this.PRI_oCbTriggerExchange.Validated += new System.EventHandler(this.CbTrigExchangeValidated);
      // 
      // PRI_oLblTriggerExchange
      // 
      this.PRI_oLblTriggerExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblTriggerExchange.Location = new System.Drawing.Point(334, 22);
      this.PRI_oLblTriggerExchange.Name = "PRI_oLblTriggerExchange";
      this.PRI_oLblTriggerExchange.Size = new System.Drawing.Size(64, 16);
      this.PRI_oLblTriggerExchange.TabIndex = 3;
      this.PRI_oLblTriggerExchange.Text = "Exchange";
      // 
      // PRI_oDuTouchPrice
      // 
      this.PRI_oDuTouchPrice.BackColor = System.Drawing.SystemColors.Control;
      this.PRI_oDuTouchPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oDuTouchPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PRI_oDuTouchPrice.Location = new System.Drawing.Point(508, 38);
      this.PRI_oDuTouchPrice.Name = "PRI_oDuTouchPrice";
      this.PRI_oDuTouchPrice.ReadOnly = false;
      this.PRI_oDuTouchPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.PRI_oDuTouchPrice.ShowUpDown = true;
      this.PRI_oDuTouchPrice.Size = new System.Drawing.Size(76, 24);
      this.PRI_oDuTouchPrice.TabIndex = 4;
      // 
      // PRI_oLblArt3
      // 
      this.PRI_oLblArt3.AutoSize = true;
      this.PRI_oLblArt3.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblArt3.Location = new System.Drawing.Point(430, 44);
      this.PRI_oLblArt3.Name = "PRI_oLblArt3";
      this.PRI_oLblArt3.Size = new System.Drawing.Size(16, 16);
      this.PRI_oLblArt3.TabIndex = 63;
      this.PRI_oLblArt3.Text = "is";
      // 
      // PRI_oLblArt1
      // 
      this.PRI_oLblArt1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oLblArt1.AutoSize = true;
      this.PRI_oLblArt1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblArt1.Location = new System.Drawing.Point(92, 46);
      this.PRI_oLblArt1.Name = "PRI_oLblArt1";
      this.PRI_oLblArt1.Size = new System.Drawing.Size(18, 16);
      this.PRI_oLblArt1.TabIndex = 64;
      this.PRI_oLblArt1.Text = "of";
      // 
      // PRI_oLblArt2
      // 
      this.PRI_oLblArt2.AutoSize = true;
      this.PRI_oLblArt2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
      this.PRI_oLblArt2.Location = new System.Drawing.Point(318, 44);
      this.PRI_oLblArt2.Name = "PRI_oLblArt2";
      this.PRI_oLblArt2.Size = new System.Drawing.Size(20, 16);
      this.PRI_oLblArt2.TabIndex = 62;
      this.PRI_oLblArt2.Text = "on";
      // 
      // PRI_oChkCloseAfter
      // 
      this.PRI_oChkCloseAfter.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oChkCloseAfter.AutoSize = true;
      this.PRI_oChkCloseAfter.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkCloseAfter.Location = new System.Drawing.Point(10, 789);
      this.PRI_oChkCloseAfter.Name = "PRI_oChkCloseAfter";
      this.PRI_oChkCloseAfter.Size = new System.Drawing.Size(109, 20);
      this.PRI_oChkCloseAfter.TabIndex = 2;
      this.PRI_oChkCloseAfter.Text = "Close when done";
      this.PRI_oChkCloseAfter.UseVisualStyleBackColor = false;
      this.PRI_oChkCloseAfter.CheckedChanged += new System.EventHandler(this.ChkCloseAfterChanged);
      // 
      // PRI_oLblMessage
      // 
      this.PRI_oLblMessage.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oLblMessage.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblMessage.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.PRI_oLblMessage.ForeColor = System.Drawing.Color.Firebrick;
      this.PRI_oLblMessage.Location = new System.Drawing.Point(10, 754);
      this.PRI_oLblMessage.Name = "PRI_oLblMessage";
      this.PRI_oLblMessage.Size = new System.Drawing.Size(420, 24);
      this.PRI_oLblMessage.TabIndex = 7;
      this.PRI_oLblMessage.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // PRI_oLblUpdate
      // 
      this.PRI_oLblUpdate.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oLblUpdate.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oLblUpdate.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblUpdate.Location = new System.Drawing.Point(432, 764);
      this.PRI_oLblUpdate.Name = "PRI_oLblUpdate";
      this.PRI_oLblUpdate.Size = new System.Drawing.Size(57, 16);
      this.PRI_oLblUpdate.TabIndex = 4;
      this.PRI_oLblUpdate.TabStop = true;
      this.PRI_oLblUpdate.Text = "Update";
      this.PRI_oLblUpdate.Visible = false;
      this.PRI_oLblUpdate.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
      this.PRI_oLblUpdate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblUpdateMouseUp);
      // 
      // PRI_oChkOnTop
      // 
      this.PRI_oChkOnTop.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
      this.PRI_oChkOnTop.AutoSize = true;
      this.PRI_oChkOnTop.BackColor = System.Drawing.Color.Transparent;
      this.PRI_oChkOnTop.Location = new System.Drawing.Point(122, 789);
      this.PRI_oChkOnTop.Name = "PRI_oChkOnTop";
      this.PRI_oChkOnTop.Size = new System.Drawing.Size(95, 20);
      this.PRI_oChkOnTop.TabIndex = 3;
      this.PRI_oChkOnTop.Text = "Always on top";
      this.PRI_oChkOnTop.UseVisualStyleBackColor = false;
      this.PRI_oChkOnTop.CheckedChanged += new System.EventHandler(this.ChkOnTopChanged);
      // 
      // EZPlaceOrder
      // 
      this.AccessibleRole = System.Windows.Forms.AccessibleRole.Indicator;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.ClientSize = new System.Drawing.Size(992, 811);
      this.Controls.Add(this.PRI_oBnCancel);
      this.Controls.Add(this.PRI_oBnPlaceOrder);
      this.Controls.Add(this.PRI_oLblOrderDetails);
      this.Controls.Add(this.PRI_oLblUpdate);
      this.Controls.Add(this.PRI_oMainGrpBox);
      this.Controls.Add(this.PRI_oLblMessage);
      this.Controls.Add(this.PRI_oChkCloseAfter);
      this.Controls.Add(this.PRI_oGpTouch);
      this.Controls.Add(this.PRI_oCbProduct);
      this.Controls.Add(this.PRI_oRdSell);
      this.Controls.Add(this.PRI_oRdBuy);
      this.Controls.Add(this.PRI_oChkOnTop);
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "EZPlaceOrder";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = EZ_PLACE_ORDER_C;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
      this.Closed += new System.EventHandler(this.FrmClosed);
      this.Load += new System.EventHandler(this.FrmLoad);
      this.BackColorChanged += new System.EventHandler(this.FrmBackColorChanged);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmPaint);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EZPlaceOrderKeyDown);
      this.PRI_oMainGrpBox.ResumeLayout(false);
      this.PRI_oMainGrpBox.PerformLayout();
      this.PRI_oPnlFreeze.ResumeLayout(false);
      this.PRI_oPnlFreeze.PerformLayout();
      this.PRI_oPnlGpStp.ResumeLayout(false);
      this.PRI_oPnlGpStp.PerformLayout();
      this.PRI_oPnlGpLim.ResumeLayout(false);
      this.PRI_oPnlGpLim.PerformLayout();
      this.PRI_oPnlTr.ResumeLayout(false);
      this.PRI_oPnlTr.PerformLayout();
      this.PRI_oPnlLim.ResumeLayout(false);
      this.PRI_oPnlLim.PerformLayout();
      this.PRI_oPnlMore.ResumeLayout(false);
      this.PRI_oPnlMore.PerformLayout();
      this.PRI_oGpBracket.ResumeLayout(false);
      this.PRI_oGpBracket.PerformLayout();
      this.PRI_oPnlAvalanche.ResumeLayout(false);
      this.PRI_oPnlAvalanche.PerformLayout();
      this.PRI_oPnlDp.ResumeLayout(false);
      this.PRI_oPnlDp.PerformLayout();
      this.PRI_oPnlDpTo.ResumeLayout(false);
      this.PRI_oPnlDpTo.PerformLayout();
      this.PRI_oPnlDpFrom.ResumeLayout(false);
      this.PRI_oPnlDpFrom.PerformLayout();
      this.PRI_oPnlDpLimit.ResumeLayout(false);
      this.PRI_oPnlDpLimit.PerformLayout();
      this.PRI_oPnlConMkt.ResumeLayout(false);
      this.PRI_oPnlConMkt.PerformLayout();
      this.PRI_oGpTouch.ResumeLayout(false);
      this.PRI_oGpTouch.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
