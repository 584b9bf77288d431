namespace com.welteno.gallero
{
   public partial class DripOrders
   {
      /// <summary>
      /// Required method for Designer support: the grid fills the window and the drip order
      /// entry panel sits on its right, behind a divider.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.PRI_oPnlMiddle = new System.Windows.Forms.Panel();
         this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
         this.PRI_oPnlDpDiv = new PanelWithBorder();
         this.PRI_oPnlDp = new PanelWithBorder();
         this.PRI_oPnlDpCreate = new PanelWithBorder();
         this.PRI_oPnlDpLimit = new PanelWithBorder();
         this.PRI_oPnlDpMore = new PanelWithBorder();
         this.PRI_oPnlHzDivider = new PanelWithBorder();
         this.PRI_oPnlBracket = new System.Windows.Forms.Panel();
         this.PRI_oGpBracket = new System.Windows.Forms.Panel();
         this.PRI_oTool = new System.Windows.Forms.ToolTip(this.components);
         this.PRI_oMnuCxt = new ContextMenuStripEx(this.components);
         this.PRI_oMnuEnDis = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oMnuSep = new System.Windows.Forms.ToolStripSeparator();
         this.PRI_oMnuDelete = new System.Windows.Forms.ToolStripMenuItem();
         this.PRI_oLblSymbol = new System.Windows.Forms.Label();
         this.PRI_oTxtSymbol = new TextBoxEx();
         this.PRI_oLblAccount = new System.Windows.Forms.Label();
         this.PRI_oCbAccounts = new ComboBoxExTypable();
         this.PRI_oLblOrdSize = new System.Windows.Forms.Label();
         this.PRI_oNuOrderSize = new Numeric();
         this.PRI_oCbTxnType = new ComboBoxEx();
         this.PRI_oLblOrdType = new System.Windows.Forms.Label();
         this.PRI_oCbOrderType = new ComboBoxEx();
         this.PRI_oLblOrdDur = new System.Windows.Forms.Label();
         this.PRI_oCbOrderDuration = new ComboBoxEx();
         this.PRI_oLblRoute = new System.Windows.Forms.Label();
         this.PRI_oCbRoute = new ComboBoxEx();
         this.PRI_oLblVenue = new System.Windows.Forms.Label();
         this.PRI_oCbVenue = new ComboBoxEx();
         this.PRI_oCbVenue2 = new ComboBoxEx();
         this.PRI_oLblDp7 = new System.Windows.Forms.Label();
         this.PRI_oCbDpPriceField = new ComboBoxEx();
         this.PRI_oLblDp5 = new System.Windows.Forms.Label();
         this.PRI_oNmDpTicks = new Numeric();
         this.PRI_oLblCancelAfter = new System.Windows.Forms.Label();
         this.PRI_oNmCancelAfter = new Numeric();
         this.PRI_oLblMktAfter = new System.Windows.Forms.Label();
         this.PRI_oNmMktAfter = new Numeric();
         this.PRI_oLblMaxShowQty = new System.Windows.Forms.Label();
         this.PRI_oNmMaxShowQty = new Numeric();
         this.PRI_oLblDpInterval = new System.Windows.Forms.Label();
         this.PRI_oNmDpInterval = new Numeric();
         this.PRI_oLblDpFrom = new System.Windows.Forms.Label();
         this.PRI_oDtpDpFrom = new TimeControl();
         this.PRI_oLblDpTo = new System.Windows.Forms.Label();
         this.PRI_oDtpDpTo = new TimeControl();
         this.PRI_oLblMaxQty = new System.Windows.Forms.Label();
         this.PRI_oNmMaxQty = new Numeric();
         this.PRI_oLblMaxOrders = new System.Windows.Forms.Label();
         this.PRI_oNmMaxOrd = new Numeric();
         this.PRI_oLblDesc = new System.Windows.Forms.Label();
         this.PRI_oLblCont = new System.Windows.Forms.Label();
         this.PRI_oLblSecs = new System.Windows.Forms.Label();
         this.PRI_oLblDpSecs = new System.Windows.Forms.Label();
         this.PRI_oChkCancelAfter = new System.Windows.Forms.CheckBox();
         this.PRI_oChkMaxShowQty = new System.Windows.Forms.CheckBox();
         this.PRI_oChkBracket = new System.Windows.Forms.CheckBox();
         this.PRI_oCbBracket = new ComboBoxEx();
         this.PRI_oBnBracketConfig = new CustomButton();
         this.PRI_oRdBracketStatic = new System.Windows.Forms.RadioButton();
         this.PRI_oRdBracketDynamic = new System.Windows.Forms.RadioButton();
         this.PRI_oBnDrip = new CustomButton();
         this.PRI_oBnDpEnableAll = new CustomButton();
         this.PRI_oBnDpDisableAll = new CustomButton();
         this.PRI_oLblMore = new LinkLabelEx();
         this.PRI_oLblMessage = new System.Windows.Forms.Label();
         this.PRI_oNmGdInterval = new Numeric();
         this.PRI_oDtpGdStartTime = new TimeControl();
         this.PRI_oDtpGdEndTime = new TimeControl();
         this.PRI_oNmGdTotalQty = new Numeric();
         this.PRI_oNmGdTotalOrd = new Numeric();
         this.PRI_oCbDpPriceField2 = new ComboBoxEx();
         this.PRI_oNmDpTicks2 = new Numeric();
         this.PRI_oPnlMiddle.SuspendLayout();
         this.PRI_oPnlDp.SuspendLayout();
         this.PRI_oMnuCxt.SuspendLayout();
         this.SuspendLayout();
         // 
         // PRI_oPnlMiddle
         // 
         this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlGrid);
         this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlDpDiv);
         this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlDp);
         this.PRI_oPnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
         this.PRI_oPnlMiddle.Name = "PRI_oPnlMiddle";
         this.PRI_oPnlMiddle.TabIndex = 0;
         this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
         this.PRI_oPnlDpDiv.Dock = System.Windows.Forms.DockStyle.Right;
         this.PRI_oPnlDpDiv.Name = "PRI_oPnlDpDiv";
         this.PRI_oPnlDpDiv.Width = 4;
         this.PRI_oPnlDp.Dock = System.Windows.Forms.DockStyle.Right;
         this.PRI_oPnlDp.Name = "PRI_oPnlDp";
         this.PRI_oPnlDp.Width = 310;
         this.PRI_oPnlDp.AutoScroll = true;
         this.PRI_oPnlDp.GradientColor1 = System.Drawing.Color.DimGray;
         this.PRI_oPnlDp.GradientColor2 = System.Drawing.Color.DimGray;
         // 
         // PRI_oPnlDpCreate
         // 
         this.PRI_oPnlDpCreate.Location = new System.Drawing.Point(0, 0);
         this.PRI_oPnlDpCreate.Name = "PRI_oPnlDpCreate";
         this.PRI_oPnlDpCreate.Size = new System.Drawing.Size(310, 192);
         this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpCreate);
         this.PRI_oPnlDpCreate.BackColor = System.Drawing.Color.Transparent;
         // 
         // PRI_oLblSymbol
         // 
         this.PRI_oLblSymbol.Location = new System.Drawing.Point(8, 11);
         this.PRI_oLblSymbol.Name = "PRI_oLblSymbol";
         this.PRI_oLblSymbol.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblSymbol.Text = "Symbol";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblSymbol);
         this.PRI_oLblSymbol.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblSymbol.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oTxtSymbol
         // 
         this.PRI_oTxtSymbol.Location = new System.Drawing.Point(96, 8);
         this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
         this.PRI_oTxtSymbol.Size = new System.Drawing.Size(100, 21);
         this.PRI_oTxtSymbol.TabIndex = 1;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oTxtSymbol);
         // 
         // PRI_oLblAccount
         // 
         this.PRI_oLblAccount.Location = new System.Drawing.Point(8, 37);
         this.PRI_oLblAccount.Name = "PRI_oLblAccount";
         this.PRI_oLblAccount.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblAccount.Text = "Account";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblAccount);
         this.PRI_oLblAccount.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblAccount.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbAccounts
         // 
         this.PRI_oCbAccounts.Location = new System.Drawing.Point(96, 34);
         this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
         this.PRI_oCbAccounts.Size = new System.Drawing.Size(140, 21);
         this.PRI_oCbAccounts.TabIndex = 2;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbAccounts);
         // 
         // PRI_oLblOrdSize
         // 
         this.PRI_oLblOrdSize.Location = new System.Drawing.Point(8, 63);
         this.PRI_oLblOrdSize.Name = "PRI_oLblOrdSize";
         this.PRI_oLblOrdSize.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblOrdSize.Text = "Size";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblOrdSize);
         this.PRI_oLblOrdSize.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblOrdSize.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNuOrderSize
         // 
         this.PRI_oNuOrderSize.Location = new System.Drawing.Point(96, 60);
         this.PRI_oNuOrderSize.Name = "PRI_oNuOrderSize";
         this.PRI_oNuOrderSize.Size = new System.Drawing.Size(70, 21);
         this.PRI_oNuOrderSize.TabIndex = 3;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oNuOrderSize);
         // 
         // PRI_oCbTxnType
         // 
         this.PRI_oCbTxnType.Location = new System.Drawing.Point(190, 60);
         this.PRI_oCbTxnType.Name = "PRI_oCbTxnType";
         this.PRI_oCbTxnType.Size = new System.Drawing.Size(70, 21);
         this.PRI_oCbTxnType.TabIndex = 4;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbTxnType);
         // 
         // PRI_oLblOrdType
         // 
         this.PRI_oLblOrdType.Location = new System.Drawing.Point(8, 89);
         this.PRI_oLblOrdType.Name = "PRI_oLblOrdType";
         this.PRI_oLblOrdType.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblOrdType.Text = "Type";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblOrdType);
         this.PRI_oLblOrdType.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblOrdType.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbOrderType
         // 
         this.PRI_oCbOrderType.Location = new System.Drawing.Point(96, 86);
         this.PRI_oCbOrderType.Name = "PRI_oCbOrderType";
         this.PRI_oCbOrderType.Size = new System.Drawing.Size(100, 21);
         this.PRI_oCbOrderType.TabIndex = 5;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbOrderType);
         // 
         // PRI_oLblOrdDur
         // 
         this.PRI_oLblOrdDur.Location = new System.Drawing.Point(8, 115);
         this.PRI_oLblOrdDur.Name = "PRI_oLblOrdDur";
         this.PRI_oLblOrdDur.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblOrdDur.Text = "Duration";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblOrdDur);
         this.PRI_oLblOrdDur.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblOrdDur.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbOrderDuration
         // 
         this.PRI_oCbOrderDuration.Location = new System.Drawing.Point(96, 112);
         this.PRI_oCbOrderDuration.Name = "PRI_oCbOrderDuration";
         this.PRI_oCbOrderDuration.Size = new System.Drawing.Size(100, 21);
         this.PRI_oCbOrderDuration.TabIndex = 6;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbOrderDuration);
         // 
         // PRI_oLblRoute
         // 
         this.PRI_oLblRoute.Location = new System.Drawing.Point(8, 141);
         this.PRI_oLblRoute.Name = "PRI_oLblRoute";
         this.PRI_oLblRoute.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblRoute.Text = "Route";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblRoute);
         this.PRI_oLblRoute.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblRoute.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbRoute
         // 
         this.PRI_oCbRoute.Location = new System.Drawing.Point(96, 138);
         this.PRI_oCbRoute.Name = "PRI_oCbRoute";
         this.PRI_oCbRoute.Size = new System.Drawing.Size(100, 21);
         this.PRI_oCbRoute.TabIndex = 7;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbRoute);
         // 
         // PRI_oLblVenue
         // 
         this.PRI_oLblVenue.Location = new System.Drawing.Point(8, 167);
         this.PRI_oLblVenue.Name = "PRI_oLblVenue";
         this.PRI_oLblVenue.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblVenue.Text = "Venue";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblVenue);
         this.PRI_oLblVenue.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblVenue.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbVenue
         // 
         this.PRI_oCbVenue.Location = new System.Drawing.Point(96, 164);
         this.PRI_oCbVenue.Name = "PRI_oCbVenue";
         this.PRI_oCbVenue.Size = new System.Drawing.Size(100, 21);
         this.PRI_oCbVenue.TabIndex = 8;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbVenue);
         // 
         // PRI_oCbVenue2
         // 
         this.PRI_oCbVenue2.Location = new System.Drawing.Point(218, 164);
         this.PRI_oCbVenue2.Name = "PRI_oCbVenue2";
         this.PRI_oCbVenue2.Size = new System.Drawing.Size(70, 21);
         this.PRI_oCbVenue2.TabIndex = 9;
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oCbVenue2);
         // 
         // PRI_oLblDesc
         // 
         this.PRI_oLblDesc.Location = new System.Drawing.Point(200, 11);
         this.PRI_oLblDesc.Name = "PRI_oLblDesc";
         this.PRI_oLblDesc.Size = new System.Drawing.Size(105, 16);
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblDesc);
         this.PRI_oLblDesc.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDesc.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oLblCont
         // 
         this.PRI_oLblCont.Location = new System.Drawing.Point(164, 63);
         this.PRI_oLblCont.Name = "PRI_oLblCont";
         this.PRI_oLblCont.Size = new System.Drawing.Size(24, 16);
         this.PRI_oLblCont.Text = "x";
         this.PRI_oPnlDpCreate.Controls.Add(this.PRI_oLblCont);
         this.PRI_oLblCont.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblCont.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oPnlDpLimit
         // 
         this.PRI_oPnlDpLimit.Location = new System.Drawing.Point(0, 192);
         this.PRI_oPnlDpLimit.Name = "PRI_oPnlDpLimit";
         this.PRI_oPnlDpLimit.Size = new System.Drawing.Size(310, 56);
         this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpLimit);
         this.PRI_oPnlDpLimit.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oPnlDpLimit.Visible = false;
         // 
         // PRI_oLblDp7
         // 
         this.PRI_oLblDp7.Location = new System.Drawing.Point(8, 7);
         this.PRI_oLblDp7.Name = "PRI_oLblDp7";
         this.PRI_oLblDp7.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblDp7.Text = "Price";
         this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oLblDp7);
         this.PRI_oLblDp7.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDp7.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbDpPriceField
         // 
         this.PRI_oCbDpPriceField.Location = new System.Drawing.Point(96, 4);
         this.PRI_oCbDpPriceField.Name = "PRI_oCbDpPriceField";
         this.PRI_oCbDpPriceField.Size = new System.Drawing.Size(100, 21);
         this.PRI_oCbDpPriceField.TabIndex = 10;
         this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oCbDpPriceField);
         // 
         // PRI_oLblDp5
         // 
         this.PRI_oLblDp5.Location = new System.Drawing.Point(8, 33);
         this.PRI_oLblDp5.Name = "PRI_oLblDp5";
         this.PRI_oLblDp5.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblDp5.Text = "Ticks";
         this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oLblDp5);
         this.PRI_oLblDp5.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDp5.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmDpTicks
         // 
         this.PRI_oNmDpTicks.Location = new System.Drawing.Point(96, 30);
         this.PRI_oNmDpTicks.Name = "PRI_oNmDpTicks";
         this.PRI_oNmDpTicks.Size = new System.Drawing.Size(70, 21);
         this.PRI_oNmDpTicks.TabIndex = 11;
         this.PRI_oPnlDpLimit.Controls.Add(this.PRI_oNmDpTicks);
         // 
         // PRI_oPnlDpMore
         // 
         this.PRI_oPnlDpMore.Location = new System.Drawing.Point(0, 248);
         this.PRI_oPnlDpMore.Name = "PRI_oPnlDpMore";
         this.PRI_oPnlDpMore.Size = new System.Drawing.Size(310, 82);
         this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlDpMore);
         this.PRI_oPnlDpMore.BackColor = System.Drawing.Color.Transparent;
         // 
         // PRI_oChkCancelAfter
         // 
         this.PRI_oChkCancelAfter.Location = new System.Drawing.Point(8, 7);
         this.PRI_oChkCancelAfter.Name = "PRI_oChkCancelAfter";
         this.PRI_oChkCancelAfter.Size = new System.Drawing.Size(16, 16);
         this.PRI_oChkCancelAfter.TabIndex = 12;
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oChkCancelAfter);
         // 
         // PRI_oChkMaxShowQty
         // 
         this.PRI_oChkMaxShowQty.Location = new System.Drawing.Point(8, 59);
         this.PRI_oChkMaxShowQty.Name = "PRI_oChkMaxShowQty";
         this.PRI_oChkMaxShowQty.Size = new System.Drawing.Size(16, 16);
         this.PRI_oChkMaxShowQty.TabIndex = 13;
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oChkMaxShowQty);
         // 
         // PRI_oLblCancelAfter
         // 
         this.PRI_oLblCancelAfter.Location = new System.Drawing.Point(28, 7);
         this.PRI_oLblCancelAfter.Name = "PRI_oLblCancelAfter";
         this.PRI_oLblCancelAfter.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblCancelAfter.Text = "Cancel After";
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oLblCancelAfter);
         this.PRI_oLblCancelAfter.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblCancelAfter.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmCancelAfter
         // 
         this.PRI_oNmCancelAfter.Location = new System.Drawing.Point(116, 4);
         this.PRI_oNmCancelAfter.Name = "PRI_oNmCancelAfter";
         this.PRI_oNmCancelAfter.Size = new System.Drawing.Size(60, 21);
         this.PRI_oNmCancelAfter.TabIndex = 14;
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oNmCancelAfter);
         // 
         // PRI_oLblMktAfter
         // 
         this.PRI_oLblMktAfter.Location = new System.Drawing.Point(28, 33);
         this.PRI_oLblMktAfter.Name = "PRI_oLblMktAfter";
         this.PRI_oLblMktAfter.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblMktAfter.Text = "Market After";
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oLblMktAfter);
         this.PRI_oLblMktAfter.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblMktAfter.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmMktAfter
         // 
         this.PRI_oNmMktAfter.Location = new System.Drawing.Point(116, 30);
         this.PRI_oNmMktAfter.Name = "PRI_oNmMktAfter";
         this.PRI_oNmMktAfter.Size = new System.Drawing.Size(60, 21);
         this.PRI_oNmMktAfter.TabIndex = 15;
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oNmMktAfter);
         // 
         // PRI_oLblMaxShowQty
         // 
         this.PRI_oLblMaxShowQty.Location = new System.Drawing.Point(28, 59);
         this.PRI_oLblMaxShowQty.Name = "PRI_oLblMaxShowQty";
         this.PRI_oLblMaxShowQty.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblMaxShowQty.Text = "Max Show";
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oLblMaxShowQty);
         this.PRI_oLblMaxShowQty.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblMaxShowQty.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmMaxShowQty
         // 
         this.PRI_oNmMaxShowQty.Location = new System.Drawing.Point(116, 56);
         this.PRI_oNmMaxShowQty.Name = "PRI_oNmMaxShowQty";
         this.PRI_oNmMaxShowQty.Size = new System.Drawing.Size(60, 21);
         this.PRI_oNmMaxShowQty.TabIndex = 16;
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oNmMaxShowQty);
         // 
         // PRI_oLblSecs
         // 
         this.PRI_oLblSecs.Location = new System.Drawing.Point(180, 7);
         this.PRI_oLblSecs.Name = "PRI_oLblSecs";
         this.PRI_oLblSecs.Size = new System.Drawing.Size(30, 16);
         this.PRI_oLblSecs.Text = "Sec";
         this.PRI_oPnlDpMore.Controls.Add(this.PRI_oLblSecs);
         this.PRI_oLblSecs.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblSecs.ForeColor = System.Drawing.Color.White;
         this.PRI_oLblSecs.Visible = false;
         // 
         // PRI_oPnlBracket
         // 
         this.PRI_oPnlBracket.Location = new System.Drawing.Point(0, 330);
         this.PRI_oPnlBracket.Name = "PRI_oPnlBracket";
         this.PRI_oPnlBracket.Size = new System.Drawing.Size(310, 52);
         this.PRI_oPnlBracket.TabIndex = 17;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlBracket);
         this.PRI_oPnlBracket.BackColor = System.Drawing.Color.Transparent;
         // 
         // PRI_oChkBracket
         // 
         this.PRI_oChkBracket.Location = new System.Drawing.Point(8, 4);
         this.PRI_oChkBracket.Name = "PRI_oChkBracket";
         this.PRI_oChkBracket.Size = new System.Drawing.Size(80, 18);
         this.PRI_oChkBracket.TabIndex = 18;
         this.PRI_oChkBracket.Text = "Bracket";
         this.PRI_oPnlBracket.Controls.Add(this.PRI_oChkBracket);
         this.PRI_oChkBracket.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oCbBracket
         // 
         this.PRI_oCbBracket.Location = new System.Drawing.Point(96, 2);
         this.PRI_oCbBracket.Name = "PRI_oCbBracket";
         this.PRI_oCbBracket.Size = new System.Drawing.Size(140, 21);
         this.PRI_oCbBracket.TabIndex = 19;
         this.PRI_oPnlBracket.Controls.Add(this.PRI_oCbBracket);
         // 
         // PRI_oBnBracketConfig
         // 
         this.PRI_oBnBracketConfig.Location = new System.Drawing.Point(242, 2);
         this.PRI_oBnBracketConfig.Name = "PRI_oBnBracketConfig";
         this.PRI_oBnBracketConfig.Size = new System.Drawing.Size(50, 21);
         this.PRI_oBnBracketConfig.TabIndex = 20;
         this.PRI_oBnBracketConfig.Text = "...";
         this.PRI_oPnlBracket.Controls.Add(this.PRI_oBnBracketConfig);
         // 
         // PRI_oGpBracket
         // 
         this.PRI_oGpBracket.Location = new System.Drawing.Point(96, 26);
         this.PRI_oGpBracket.Name = "PRI_oGpBracket";
         this.PRI_oGpBracket.Size = new System.Drawing.Size(200, 22);
         this.PRI_oGpBracket.TabIndex = 21;
         this.PRI_oPnlBracket.Controls.Add(this.PRI_oGpBracket);
         // 
         // PRI_oRdBracketStatic
         // 
         this.PRI_oRdBracketStatic.Location = new System.Drawing.Point(0, 2);
         this.PRI_oRdBracketStatic.Name = "PRI_oRdBracketStatic";
         this.PRI_oRdBracketStatic.Size = new System.Drawing.Size(80, 18);
         this.PRI_oRdBracketStatic.TabIndex = 22;
         this.PRI_oRdBracketStatic.Text = "Static";
         this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketStatic);
         this.PRI_oRdBracketStatic.Checked = true;
         this.PRI_oRdBracketStatic.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oRdBracketDynamic
         // 
         this.PRI_oRdBracketDynamic.Location = new System.Drawing.Point(90, 2);
         this.PRI_oRdBracketDynamic.Name = "PRI_oRdBracketDynamic";
         this.PRI_oRdBracketDynamic.Size = new System.Drawing.Size(80, 18);
         this.PRI_oRdBracketDynamic.TabIndex = 23;
         this.PRI_oRdBracketDynamic.Text = "Dynamic";
         this.PRI_oGpBracket.Controls.Add(this.PRI_oRdBracketDynamic);
         this.PRI_oRdBracketDynamic.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oPnlHzDivider
         // 
         this.PRI_oPnlHzDivider.Location = new System.Drawing.Point(4, 384);
         this.PRI_oPnlHzDivider.Name = "PRI_oPnlHzDivider";
         this.PRI_oPnlHzDivider.Size = new System.Drawing.Size(300, 2);
         this.PRI_oPnlDp.Controls.Add(this.PRI_oPnlHzDivider);
         // 
         // PRI_oLblDpInterval
         // 
         this.PRI_oLblDpInterval.Location = new System.Drawing.Point(8, 395);
         this.PRI_oLblDpInterval.Name = "PRI_oLblDpInterval";
         this.PRI_oLblDpInterval.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblDpInterval.Text = "Every";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDpInterval);
         this.PRI_oLblDpInterval.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDpInterval.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmDpInterval
         // 
         this.PRI_oNmDpInterval.Location = new System.Drawing.Point(96, 392);
         this.PRI_oNmDpInterval.Name = "PRI_oNmDpInterval";
         this.PRI_oNmDpInterval.Size = new System.Drawing.Size(60, 21);
         this.PRI_oNmDpInterval.TabIndex = 24;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oNmDpInterval);
         // 
         // PRI_oLblDpFrom
         // 
         this.PRI_oLblDpFrom.Location = new System.Drawing.Point(8, 421);
         this.PRI_oLblDpFrom.Name = "PRI_oLblDpFrom";
         this.PRI_oLblDpFrom.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblDpFrom.Text = "From";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDpFrom);
         this.PRI_oLblDpFrom.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDpFrom.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oDtpDpFrom
         // 
         this.PRI_oDtpDpFrom.Location = new System.Drawing.Point(96, 418);
         this.PRI_oDtpDpFrom.Name = "PRI_oDtpDpFrom";
         this.PRI_oDtpDpFrom.Size = new System.Drawing.Size(100, 21);
         this.PRI_oDtpDpFrom.TabIndex = 25;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oDtpDpFrom);
         // 
         // PRI_oLblDpTo
         // 
         this.PRI_oLblDpTo.Location = new System.Drawing.Point(8, 447);
         this.PRI_oLblDpTo.Name = "PRI_oLblDpTo";
         this.PRI_oLblDpTo.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblDpTo.Text = "To";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDpTo);
         this.PRI_oLblDpTo.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDpTo.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oDtpDpTo
         // 
         this.PRI_oDtpDpTo.Location = new System.Drawing.Point(96, 444);
         this.PRI_oDtpDpTo.Name = "PRI_oDtpDpTo";
         this.PRI_oDtpDpTo.Size = new System.Drawing.Size(100, 21);
         this.PRI_oDtpDpTo.TabIndex = 26;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oDtpDpTo);
         // 
         // PRI_oLblMaxQty
         // 
         this.PRI_oLblMaxQty.Location = new System.Drawing.Point(8, 473);
         this.PRI_oLblMaxQty.Name = "PRI_oLblMaxQty";
         this.PRI_oLblMaxQty.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblMaxQty.Text = "End At Qty";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblMaxQty);
         this.PRI_oLblMaxQty.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblMaxQty.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmMaxQty
         // 
         this.PRI_oNmMaxQty.Location = new System.Drawing.Point(96, 470);
         this.PRI_oNmMaxQty.Name = "PRI_oNmMaxQty";
         this.PRI_oNmMaxQty.Size = new System.Drawing.Size(70, 21);
         this.PRI_oNmMaxQty.TabIndex = 27;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oNmMaxQty);
         // 
         // PRI_oLblMaxOrders
         // 
         this.PRI_oLblMaxOrders.Location = new System.Drawing.Point(8, 499);
         this.PRI_oLblMaxOrders.Name = "PRI_oLblMaxOrders";
         this.PRI_oLblMaxOrders.Size = new System.Drawing.Size(80, 16);
         this.PRI_oLblMaxOrders.Text = "End At Orders";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblMaxOrders);
         this.PRI_oLblMaxOrders.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblMaxOrders.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oNmMaxOrd
         // 
         this.PRI_oNmMaxOrd.Location = new System.Drawing.Point(96, 496);
         this.PRI_oNmMaxOrd.Name = "PRI_oNmMaxOrd";
         this.PRI_oNmMaxOrd.Size = new System.Drawing.Size(70, 21);
         this.PRI_oNmMaxOrd.TabIndex = 28;
         this.PRI_oPnlDp.Controls.Add(this.PRI_oNmMaxOrd);
         // 
         // PRI_oLblDpSecs
         // 
         this.PRI_oLblDpSecs.Location = new System.Drawing.Point(170, 395);
         this.PRI_oLblDpSecs.Name = "PRI_oLblDpSecs";
         this.PRI_oLblDpSecs.Size = new System.Drawing.Size(30, 16);
         this.PRI_oLblDpSecs.Text = "Sec";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblDpSecs);
         this.PRI_oLblDpSecs.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblDpSecs.ForeColor = System.Drawing.Color.White;
         // 
         // PRI_oBnDrip
         // 
         this.PRI_oBnDrip.Location = new System.Drawing.Point(8, 526);
         this.PRI_oBnDrip.Name = "PRI_oBnDrip";
         this.PRI_oBnDrip.Size = new System.Drawing.Size(90, 26);
         this.PRI_oBnDrip.TabIndex = 29;
         this.PRI_oBnDrip.Text = "Drip";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oBnDrip);
         // 
         // PRI_oBnDpEnableAll
         // 
         this.PRI_oBnDpEnableAll.Location = new System.Drawing.Point(104, 526);
         this.PRI_oBnDpEnableAll.Name = "PRI_oBnDpEnableAll";
         this.PRI_oBnDpEnableAll.Size = new System.Drawing.Size(90, 26);
         this.PRI_oBnDpEnableAll.TabIndex = 30;
         this.PRI_oBnDpEnableAll.Text = "Enable All";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oBnDpEnableAll);
         // 
         // PRI_oBnDpDisableAll
         // 
         this.PRI_oBnDpDisableAll.Location = new System.Drawing.Point(200, 526);
         this.PRI_oBnDpDisableAll.Name = "PRI_oBnDpDisableAll";
         this.PRI_oBnDpDisableAll.Size = new System.Drawing.Size(90, 26);
         this.PRI_oBnDpDisableAll.TabIndex = 31;
         this.PRI_oBnDpDisableAll.Text = "Disable All";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oBnDpDisableAll);
         // 
         // PRI_oLblMore
         // 
         this.PRI_oLblMore.Location = new System.Drawing.Point(8, 558);
         this.PRI_oLblMore.Name = "PRI_oLblMore";
         this.PRI_oLblMore.Size = new System.Drawing.Size(120, 16);
         this.PRI_oLblMore.TabIndex = 32;
         this.PRI_oLblMore.Text = "More Options";
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblMore);
         this.PRI_oLblMore.Visible = false;
         // 
         // PRI_oLblMessage
         // 
         this.PRI_oLblMessage.Location = new System.Drawing.Point(8, 578);
         this.PRI_oLblMessage.Name = "PRI_oLblMessage";
         this.PRI_oLblMessage.Size = new System.Drawing.Size(290, 32);
         this.PRI_oPnlDp.Controls.Add(this.PRI_oLblMessage);
         this.PRI_oLblMessage.BackColor = System.Drawing.Color.Transparent;
         this.PRI_oLblMessage.ForeColor = System.Drawing.Color.Yellow;
         this.PRI_oLblMessage.Visible = false;
         // 
         // PRI_oMnuCxt
         // 
         this.PRI_oMnuCxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
         this.PRI_oMnuEnDis,
         this.PRI_oMnuSep,
         this.PRI_oMnuDelete});
         this.PRI_oMnuCxt.Name = "PRI_oMnuCxt";
         this.PRI_oMnuEnDis.Name = "PRI_oMnuEnDis";
         this.PRI_oMnuEnDis.Text = "Disable";
         this.PRI_oMnuSep.Name = "PRI_oMnuSep";
         this.PRI_oMnuDelete.Name = "PRI_oMnuDelete";
         this.PRI_oMnuDelete.Text = "Delete";
         // 
         // events
         // 
         this.PRI_oMnuEnDis.Click += new System.EventHandler(this.MnuEnDisClick);
         this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
         this.PRI_oTxtSymbol.Leave += new System.EventHandler(this.PRI_oTxtSymbol_Leave);
         this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
         this.PRI_oCbAccounts.OnDropDownClosed += new System.EventHandler(this.CbAccountDropDownClosed);
         this.PRI_oCbTxnType.SelectedIndexChanged += new System.EventHandler(this.CbTxtTypeSelectedIndexChanged);
         this.PRI_oCbOrderType.SelectionChangeCommitted += new System.EventHandler(this.CbOrderTypeCommitted);
         this.PRI_oCbRoute.SelectionChangeCommitted += new System.EventHandler(this.CbRouteCommitted);
         this.PRI_oCbRoute.SelectedIndexChanged += new System.EventHandler(this.CbRouteIndexChanged);
         this.PRI_oCbBracket.SelectionChangeCommitted += new System.EventHandler(this.CbBracketCommitted);
         this.PRI_oChkBracket.CheckedChanged += new System.EventHandler(this.ChkBracketCheckedChanged);
         this.PRI_oChkCancelAfter.CheckedChanged += new System.EventHandler(this.ChkCancelAfterCheckedChanged);
         this.PRI_oChkMaxShowQty.CheckedChanged += new System.EventHandler(this.ChkMaxShowQtyCheckedChanged);
         this.PRI_oBnBracketConfig.Click += new System.EventHandler(this.BnBracketConfigClick);
         this.PRI_oBnDrip.Click += new System.EventHandler(this.BnDripClick);
         this.PRI_oBnDpEnableAll.Click += new System.EventHandler(this.BnEnableAllClick);
         this.PRI_oBnDpDisableAll.Click += new System.EventHandler(this.BnDisableAllClick);
         this.PRI_oLblMore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblMoreMouseUp);
         this.PRI_oLblMore.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblMoreEnterPressed);
         // 
         // DripOrders
         // 
         this.ClientSize = new System.Drawing.Size(1000, 640);
         this.Controls.Add(this.PRI_oPnlMiddle);
         this.PRI_oPnlMiddle.BringToFront();
         this.Name = "DripOrders";
         this.Text = "Drip Orders";
         this.Load += new System.EventHandler(this.FrmLoad);
         this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
         this.ResizeEnd += new System.EventHandler(this.FrmResizeEnd);
         this.PRI_oMnuCxt.ResumeLayout(false);
         this.PRI_oPnlDp.ResumeLayout(false);
         this.PRI_oPnlMiddle.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
