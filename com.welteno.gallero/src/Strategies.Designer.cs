namespace com.welteno.gallero
{
    public partial class Strategies
    {
        /// <summary>
        /// Required method for Designer support: the underlying and expiry header on top, the
        /// options board below it and the strategy legs with their order controls at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PRI_oLblScollMax = new System.Windows.Forms.Label();
            this.PRI_oPnlGrid = new PanelWithBorder();
            this.PRI_oGpDiv1 = new PanelWithBorder();
            this.PRI_oGpDiv2 = new PanelWithBorder();
            this.PRI_oGpDiv3 = new PanelWithBorder();
            this.PRI_oGpDiv4 = new PanelWithBorder();
            this.PRI_oPnlHzScrollGd = new PanelWithBorder();
            this.PRI_oPnlExpiries = new PanelWithBorder();
            this.PRI_oPnlOrderControls = new PanelWithBorder();
            this.PRI_oPnlUlying = new System.Windows.Forms.Panel();
            this.PRI_oPnlExpiry = new System.Windows.Forms.Panel();
            this.PRI_oPnlHide = new System.Windows.Forms.Panel();
            this.PRI_oPnlOptionsBoard = new System.Windows.Forms.Panel();
            this.PRI_oPnlOptStyle = new System.Windows.Forms.Panel();
            this.PRI_oPnlSymbol = new System.Windows.Forms.Panel();
            this.PRI_oPnlO = new System.Windows.Forms.Panel();
            this.PRI_oPnlControlsCover = new System.Windows.Forms.Panel();
            this.PRI_oPnlStratControlsCover = new System.Windows.Forms.Panel();
            this.PRI_oPnlProduct = new System.Windows.Forms.Panel();
            this.PRI_oTbExpiry = new System.Windows.Forms.TabControl();
            this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
            this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuShowSepVol = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep16 = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSep51 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuProduct = new ContextMenuStripEx(this.components);
            this.PRI_oCbExchange = new ComboBoxEx();
            this.PRI_oCbExpiry = new ComboBoxEx();
            this.PRI_oCbStrike = new ComboBoxEx();
            this.PRI_oCbPutCall = new ComboBoxEx();
            this.PRI_oCbStrategies = new ComboBoxEx();
            this.PRI_oCbTxnType = new ComboBoxEx();
            this.PRI_oCbPriceType = new ComboBoxEx();
            this.PRI_oLblExpiry = new System.Windows.Forms.Label();
            this.PRI_oLblOn = new System.Windows.Forms.Label();
            this.PRI_oLblOptExchange = new System.Windows.Forms.Label();
            this.PRI_oLblUSymbol = new System.Windows.Forms.Label();
            this.PRI_oLblDesc = new System.Windows.Forms.Label();
            this.PRI_oLblPrice = new System.Windows.Forms.Label();
            this.PRI_oLblStrategyTypeC = new System.Windows.Forms.Label();
            this.PRI_oLblBuySell = new System.Windows.Forms.Label();
            this.PRI_oLblPriceTypeC = new System.Windows.Forms.Label();
            this.PRI_oLblStQty = new System.Windows.Forms.Label();
            this.PRI_oLblProduct = new System.Windows.Forms.Label();
            this.PRI_oLblProductC = new System.Windows.Forms.Label();
            this.PRI_oLblStrategyType = new System.Windows.Forms.Label();
            this.PRI_oLblClear = new LinkLabelEx();
            this.PRI_oLblStrategySymbol = new LinkLabelEx();
            this.PRI_oLblSynthetic = new LinkLabelEx();
            this.PRI_oLblProductList = new LinkLabelEx();
            this.PRI_oRdEuropean = new System.Windows.Forms.RadioButton();
            this.PRI_oRdAmerican = new System.Windows.Forms.RadioButton();
            this.PRI_oBnSRight = new System.Windows.Forms.Button();
            this.PRI_oBnSLeft = new System.Windows.Forms.Button();
            this.PRI_oBnPutCall = new System.Windows.Forms.Button();
            this.PRI_oTxtSymbol = new AlphaText();
            this.PRI_oBnCallDouble = new CustomButton();
            this.PRI_oBnPutDouble = new CustomButton();
            this.PRI_oBnCallVertical = new CustomButton();
            this.PRI_oBnPutVertical = new CustomButton();
            this.PRI_oBnCall1x2Ratio = new CustomButton();
            this.PRI_oBnPut1x2Ratio = new CustomButton();
            this.PRI_oBnCallFly = new CustomButton();
            this.PRI_oBnPutFly = new CustomButton();
            this.PRI_oBnRiskReversal = new CustomButton();
            this.PRI_oBnGuts = new CustomButton();
            this.PRI_oBnIronCondor = new CustomButton();
            this.PRI_oBnCustom = new CustomButton();
            this.PRI_oBnCall = new CustomButton();
            this.PRI_oBnPut = new CustomButton();
            this.PRI_oBnPlaceOrder = new CustomButton();
            this.PRI_oBnCreate = new CustomButton();
            this.PRI_oIm = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oDuPrice = new Domain();
            this.PRI_oDuLimPrice = new Domain();
            this.PRI_oNmRatio = new Numeric();
            this.PRI_oSpr = new System.Windows.Forms.Splitter();
            this.PRI_oTmRq = new System.Windows.Forms.Timer(this.components);
            this.PRI_oPnlGrid.SuspendLayout();
            this.PRI_oPnlStratControlsCover.SuspendLayout();
            this.PRI_oMnuGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(900, 166);
            // 
            // PRI_oCbExchange
            // 
            this.PRI_oCbExchange.Location = new System.Drawing.Point(6, 16);
            this.PRI_oCbExchange.Name = "PRI_oCbExchange";
            this.PRI_oCbExchange.Size = new System.Drawing.Size(98, 24);
            this.PRI_oCbExchange.TabIndex = 1;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbExchange);
            // 
            // PRI_oPnlSymbol
            // 
            this.PRI_oPnlSymbol.Location = new System.Drawing.Point(394, 19);
            this.PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
            this.PRI_oPnlSymbol.Size = new System.Drawing.Size(120, 20);
            this.PRI_oPnlSymbol.TabIndex = 2;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlSymbol);
            // 
            // PRI_oTxtSymbol
            // 
            this.PRI_oTxtSymbol.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
            this.PRI_oTxtSymbol.Size = new System.Drawing.Size(120, 20);
            this.PRI_oTxtSymbol.TabIndex = 3;
            this.PRI_oPnlSymbol.Controls.Add(this.PRI_oTxtSymbol);
            this.PRI_oTxtSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // PRI_oLblUSymbol
            // 
            this.PRI_oLblUSymbol.Location = new System.Drawing.Point(320, 18);
            this.PRI_oLblUSymbol.Name = "PRI_oLblUSymbol";
            this.PRI_oLblUSymbol.Size = new System.Drawing.Size(69, 16);
            this.PRI_oLblUSymbol.Text = "Underlying";
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblUSymbol);
            this.PRI_oLblUSymbol.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblDesc
            // 
            this.PRI_oLblDesc.Location = new System.Drawing.Point(520, 18);
            this.PRI_oLblDesc.Name = "PRI_oLblDesc";
            this.PRI_oLblDesc.Size = new System.Drawing.Size(200, 16);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblDesc);
            this.PRI_oLblDesc.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblOptExchange
            // 
            this.PRI_oLblOptExchange.Location = new System.Drawing.Point(110, 18);
            this.PRI_oLblOptExchange.Name = "PRI_oLblOptExchange";
            this.PRI_oLblOptExchange.Size = new System.Drawing.Size(200, 16);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblOptExchange);
            this.PRI_oLblOptExchange.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oPnlProduct
            // 
            this.PRI_oPnlProduct.Location = new System.Drawing.Point(110, 0);
            this.PRI_oPnlProduct.Name = "PRI_oPnlProduct";
            this.PRI_oPnlProduct.Size = new System.Drawing.Size(200, 16);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlProduct);
            // 
            // PRI_oLblProductC
            // 
            this.PRI_oLblProductC.Location = new System.Drawing.Point(0, 0);
            this.PRI_oLblProductC.Name = "PRI_oLblProductC";
            this.PRI_oLblProductC.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblProductC.Text = "Product";
            this.PRI_oPnlProduct.Controls.Add(this.PRI_oLblProductC);
            this.PRI_oLblProductC.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblProductList
            // 
            this.PRI_oLblProductList.Location = new System.Drawing.Point(64, 0);
            this.PRI_oLblProductList.Name = "PRI_oLblProductList";
            this.PRI_oLblProductList.Size = new System.Drawing.Size(130, 16);
            this.PRI_oLblProductList.TabIndex = 4;
            this.PRI_oLblProductList.Text = "Select...";
            this.PRI_oPnlProduct.Controls.Add(this.PRI_oLblProductList);
            // 
            // PRI_oPnlUlying
            // 
            this.PRI_oPnlUlying.Location = new System.Drawing.Point(1, 39);
            this.PRI_oPnlUlying.Name = "PRI_oPnlUlying";
            this.PRI_oPnlUlying.Size = new System.Drawing.Size(893, 73);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlUlying);
            this.PRI_oPnlUlying.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // PRI_oPnlHzScrollGd
            // 
            this.PRI_oPnlHzScrollGd.Location = new System.Drawing.Point(11, 62);
            this.PRI_oPnlHzScrollGd.Name = "PRI_oPnlHzScrollGd";
            this.PRI_oPnlHzScrollGd.Size = new System.Drawing.Size(869, 1);
            this.PRI_oPnlUlying.Controls.Add(this.PRI_oPnlHzScrollGd);
            // 
            // PRI_oBnSLeft
            // 
            this.PRI_oBnSLeft.Location = new System.Drawing.Point(1, 93);
            this.PRI_oBnSLeft.Name = "PRI_oBnSLeft";
            this.PRI_oBnSLeft.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSLeft.TabIndex = 5;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oBnSLeft);
            // 
            // PRI_oBnSRight
            // 
            this.PRI_oBnSRight.Location = new System.Drawing.Point(875, 93);
            this.PRI_oBnSRight.Name = "PRI_oBnSRight";
            this.PRI_oBnSRight.Size = new System.Drawing.Size(20, 16);
            this.PRI_oBnSRight.TabIndex = 6;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oBnSRight);
            this.PRI_oBnSRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            // 
            // PRI_oGpDiv1
            // 
            this.PRI_oGpDiv1.Location = new System.Drawing.Point(-1, 118);
            this.PRI_oGpDiv1.Name = "PRI_oGpDiv1";
            this.PRI_oGpDiv1.Size = new System.Drawing.Size(903, 1);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oGpDiv1);
            // 
            // PRI_oPnlExpiry
            // 
            this.PRI_oPnlExpiry.Location = new System.Drawing.Point(6, 121);
            this.PRI_oPnlExpiry.Name = "PRI_oPnlExpiry";
            this.PRI_oPnlExpiry.Size = new System.Drawing.Size(400, 20);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlExpiry);
            this.PRI_oPnlExpiry.Visible = false;
            // 
            // PRI_oLblOn
            // 
            this.PRI_oLblOn.Location = new System.Drawing.Point(0, 2);
            this.PRI_oLblOn.Name = "PRI_oLblOn";
            this.PRI_oLblOn.Size = new System.Drawing.Size(30, 16);
            this.PRI_oLblOn.Text = "On";
            this.PRI_oPnlExpiry.Controls.Add(this.PRI_oLblOn);
            this.PRI_oLblOn.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblExpiry
            // 
            this.PRI_oLblExpiry.Location = new System.Drawing.Point(32, 2);
            this.PRI_oLblExpiry.Name = "PRI_oLblExpiry";
            this.PRI_oLblExpiry.Size = new System.Drawing.Size(300, 16);
            this.PRI_oPnlExpiry.Controls.Add(this.PRI_oLblExpiry);
            this.PRI_oLblExpiry.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oPnlOptStyle
            // 
            this.PRI_oPnlOptStyle.Location = new System.Drawing.Point(420, 121);
            this.PRI_oPnlOptStyle.Name = "PRI_oPnlOptStyle";
            this.PRI_oPnlOptStyle.Size = new System.Drawing.Size(200, 20);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlOptStyle);
            this.PRI_oPnlOptStyle.Visible = false;
            // 
            // PRI_oRdAmerican
            // 
            this.PRI_oRdAmerican.Location = new System.Drawing.Point(0, 0);
            this.PRI_oRdAmerican.Name = "PRI_oRdAmerican";
            this.PRI_oRdAmerican.Size = new System.Drawing.Size(90, 20);
            this.PRI_oRdAmerican.TabIndex = 7;
            this.PRI_oRdAmerican.Text = "American";
            this.PRI_oPnlOptStyle.Controls.Add(this.PRI_oRdAmerican);
            this.PRI_oRdAmerican.Checked = true;
            // 
            // PRI_oRdEuropean
            // 
            this.PRI_oRdEuropean.Location = new System.Drawing.Point(95, 0);
            this.PRI_oRdEuropean.Name = "PRI_oRdEuropean";
            this.PRI_oRdEuropean.Size = new System.Drawing.Size(90, 20);
            this.PRI_oRdEuropean.TabIndex = 8;
            this.PRI_oRdEuropean.Text = "European";
            this.PRI_oPnlOptStyle.Controls.Add(this.PRI_oRdEuropean);
            // 
            // PRI_oPnlHide
            // 
            this.PRI_oPnlHide.Location = new System.Drawing.Point(0, 144);
            this.PRI_oPnlHide.Name = "PRI_oPnlHide";
            this.PRI_oPnlHide.Size = new System.Drawing.Size(900, 22);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlHide);
            this.PRI_oPnlHide.Visible = false;
            // 
            // PRI_oTbExpiry
            // 
            this.PRI_oTbExpiry.Location = new System.Drawing.Point(0, 144);
            this.PRI_oTbExpiry.Name = "PRI_oTbExpiry";
            this.PRI_oTbExpiry.Size = new System.Drawing.Size(900, 22);
            this.PRI_oTbExpiry.TabIndex = 9;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oTbExpiry);
            this.PRI_oTbExpiry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // PRI_oPnlGridCover
            // 
            this.PRI_oPnlGridCover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlOptionsBoard);
            this.PRI_oPnlGridCover.Controls.Add(this.PRI_oSpr);
            this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlStratControlsCover);
            this.PRI_oPnlOptionsBoard.Name = "PRI_oPnlOptionsBoard";
            this.PRI_oPnlOptionsBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oSpr.Name = "PRI_oSpr";
            this.PRI_oSpr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlStratControlsCover.Name = "PRI_oPnlStratControlsCover";
            this.PRI_oPnlStratControlsCover.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlStratControlsCover.Height = 260;
            this.PRI_oPnlStratControlsCover.Controls.Add(this.PRI_oPnlO);
            this.PRI_oPnlStratControlsCover.Controls.Add(this.PRI_oPnlOrderControls);
            this.PRI_oPnlStratControlsCover.Controls.Add(this.PRI_oPnlControlsCover);
            this.PRI_oPnlO.Name = "PRI_oPnlO";
            this.PRI_oPnlO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlControlsCover.Name = "PRI_oPnlControlsCover";
            this.PRI_oPnlControlsCover.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlOrderControls.Name = "PRI_oPnlOrderControls";
            this.PRI_oPnlOrderControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlOrderControls.Height = 96;
            // 
            // PRI_oPnlExpiries
            // 
            this.PRI_oPnlExpiries.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlExpiries.Name = "PRI_oPnlExpiries";
            this.PRI_oPnlExpiries.Size = new System.Drawing.Size(900, 30);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oPnlExpiries);
            // 
            // PRI_oBnCallDouble
            // 
            this.PRI_oBnCallDouble.Location = new System.Drawing.Point(4, 3);
            this.PRI_oBnCallDouble.Name = "PRI_oBnCallDouble";
            this.PRI_oBnCallDouble.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnCallDouble.TabIndex = 10;
            this.PRI_oBnCallDouble.Text = "Call Spread";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCallDouble);
            // 
            // PRI_oBnPutDouble
            // 
            this.PRI_oBnPutDouble.Location = new System.Drawing.Point(78, 3);
            this.PRI_oBnPutDouble.Name = "PRI_oBnPutDouble";
            this.PRI_oBnPutDouble.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnPutDouble.TabIndex = 11;
            this.PRI_oBnPutDouble.Text = "Put Spread";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnPutDouble);
            // 
            // PRI_oBnCallVertical
            // 
            this.PRI_oBnCallVertical.Location = new System.Drawing.Point(152, 3);
            this.PRI_oBnCallVertical.Name = "PRI_oBnCallVertical";
            this.PRI_oBnCallVertical.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnCallVertical.TabIndex = 12;
            this.PRI_oBnCallVertical.Text = "Buy Write";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCallVertical);
            // 
            // PRI_oBnPutVertical
            // 
            this.PRI_oBnPutVertical.Location = new System.Drawing.Point(226, 3);
            this.PRI_oBnPutVertical.Name = "PRI_oBnPutVertical";
            this.PRI_oBnPutVertical.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnPutVertical.TabIndex = 13;
            this.PRI_oBnPutVertical.Text = "Married Put";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnPutVertical);
            // 
            // PRI_oBnCall1x2Ratio
            // 
            this.PRI_oBnCall1x2Ratio.Location = new System.Drawing.Point(300, 3);
            this.PRI_oBnCall1x2Ratio.Name = "PRI_oBnCall1x2Ratio";
            this.PRI_oBnCall1x2Ratio.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnCall1x2Ratio.TabIndex = 14;
            this.PRI_oBnCall1x2Ratio.Text = "Call Time";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCall1x2Ratio);
            // 
            // PRI_oBnPut1x2Ratio
            // 
            this.PRI_oBnPut1x2Ratio.Location = new System.Drawing.Point(374, 3);
            this.PRI_oBnPut1x2Ratio.Name = "PRI_oBnPut1x2Ratio";
            this.PRI_oBnPut1x2Ratio.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnPut1x2Ratio.TabIndex = 15;
            this.PRI_oBnPut1x2Ratio.Text = "Put Time";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnPut1x2Ratio);
            // 
            // PRI_oBnCallFly
            // 
            this.PRI_oBnCallFly.Location = new System.Drawing.Point(448, 3);
            this.PRI_oBnCallFly.Name = "PRI_oBnCallFly";
            this.PRI_oBnCallFly.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnCallFly.TabIndex = 16;
            this.PRI_oBnCallFly.Text = "Call Fly";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCallFly);
            // 
            // PRI_oBnPutFly
            // 
            this.PRI_oBnPutFly.Location = new System.Drawing.Point(522, 3);
            this.PRI_oBnPutFly.Name = "PRI_oBnPutFly";
            this.PRI_oBnPutFly.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnPutFly.TabIndex = 17;
            this.PRI_oBnPutFly.Text = "Put Fly";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnPutFly);
            // 
            // PRI_oBnRiskReversal
            // 
            this.PRI_oBnRiskReversal.Location = new System.Drawing.Point(596, 3);
            this.PRI_oBnRiskReversal.Name = "PRI_oBnRiskReversal";
            this.PRI_oBnRiskReversal.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnRiskReversal.TabIndex = 18;
            this.PRI_oBnRiskReversal.Text = "Straddle";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnRiskReversal);
            // 
            // PRI_oBnGuts
            // 
            this.PRI_oBnGuts.Location = new System.Drawing.Point(670, 3);
            this.PRI_oBnGuts.Name = "PRI_oBnGuts";
            this.PRI_oBnGuts.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnGuts.TabIndex = 19;
            this.PRI_oBnGuts.Text = "Strangle";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnGuts);
            // 
            // PRI_oBnIronCondor
            // 
            this.PRI_oBnIronCondor.Location = new System.Drawing.Point(744, 3);
            this.PRI_oBnIronCondor.Name = "PRI_oBnIronCondor";
            this.PRI_oBnIronCondor.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnIronCondor.TabIndex = 20;
            this.PRI_oBnIronCondor.Text = "Iron Condor";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnIronCondor);
            // 
            // PRI_oBnCustom
            // 
            this.PRI_oBnCustom.Location = new System.Drawing.Point(818, 3);
            this.PRI_oBnCustom.Name = "PRI_oBnCustom";
            this.PRI_oBnCustom.Size = new System.Drawing.Size(70, 24);
            this.PRI_oBnCustom.TabIndex = 21;
            this.PRI_oBnCustom.Text = "Custom";
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCustom);
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnCall);
            this.PRI_oPnlExpiries.Controls.Add(this.PRI_oBnPut);
            this.PRI_oBnCall.Name = "PRI_oBnCall";
            this.PRI_oBnCall.Visible = false;
            this.PRI_oBnPut.Name = "PRI_oBnPut";
            this.PRI_oBnPut.Visible = false;
            // 
            // PRI_oGpDiv2
            // 
            this.PRI_oGpDiv2.Location = new System.Drawing.Point(0, 31);
            this.PRI_oGpDiv2.Name = "PRI_oGpDiv2";
            this.PRI_oGpDiv2.Size = new System.Drawing.Size(900, 1);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oGpDiv2);
            // 
            // PRI_oLblStrategyTypeC
            // 
            this.PRI_oLblStrategyTypeC.Location = new System.Drawing.Point(6, 36);
            this.PRI_oLblStrategyTypeC.Name = "PRI_oLblStrategyTypeC";
            this.PRI_oLblStrategyTypeC.Size = new System.Drawing.Size(80, 16);
            this.PRI_oLblStrategyTypeC.Text = "Strategy";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblStrategyTypeC);
            this.PRI_oLblStrategyTypeC.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oCbStrategies
            // 
            this.PRI_oCbStrategies.Location = new System.Drawing.Point(6, 54);
            this.PRI_oCbStrategies.Name = "PRI_oCbStrategies";
            this.PRI_oCbStrategies.Size = new System.Drawing.Size(110, 24);
            this.PRI_oCbStrategies.TabIndex = 22;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oCbStrategies);
            // 
            // PRI_oLblBuySell
            // 
            this.PRI_oLblBuySell.Location = new System.Drawing.Point(122, 36);
            this.PRI_oLblBuySell.Name = "PRI_oLblBuySell";
            this.PRI_oLblBuySell.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblBuySell.Text = "Buy/Sell";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblBuySell);
            this.PRI_oLblBuySell.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oCbTxnType
            // 
            this.PRI_oCbTxnType.Location = new System.Drawing.Point(122, 54);
            this.PRI_oCbTxnType.Name = "PRI_oCbTxnType";
            this.PRI_oCbTxnType.Size = new System.Drawing.Size(60, 24);
            this.PRI_oCbTxnType.TabIndex = 23;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oCbTxnType);
            this.PRI_oCbTxnType.Items.AddRange(new object[] { "Buy", "Sell" });
            // 
            // PRI_oLblStQty
            // 
            this.PRI_oLblStQty.Location = new System.Drawing.Point(188, 36);
            this.PRI_oLblStQty.Name = "PRI_oLblStQty";
            this.PRI_oLblStQty.Size = new System.Drawing.Size(50, 16);
            this.PRI_oLblStQty.Text = "Ratio";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblStQty);
            this.PRI_oLblStQty.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oNmRatio
            // 
            this.PRI_oNmRatio.Location = new System.Drawing.Point(188, 54);
            this.PRI_oNmRatio.Name = "PRI_oNmRatio";
            this.PRI_oNmRatio.Size = new System.Drawing.Size(50, 21);
            this.PRI_oNmRatio.TabIndex = 24;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oNmRatio);
            // 
            // PRI_oLblPriceTypeC
            // 
            this.PRI_oLblPriceTypeC.Location = new System.Drawing.Point(244, 36);
            this.PRI_oLblPriceTypeC.Name = "PRI_oLblPriceTypeC";
            this.PRI_oLblPriceTypeC.Size = new System.Drawing.Size(70, 16);
            this.PRI_oLblPriceTypeC.Text = "Price Type";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblPriceTypeC);
            this.PRI_oLblPriceTypeC.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oCbPriceType
            // 
            this.PRI_oCbPriceType.Location = new System.Drawing.Point(244, 54);
            this.PRI_oCbPriceType.Name = "PRI_oCbPriceType";
            this.PRI_oCbPriceType.Size = new System.Drawing.Size(80, 24);
            this.PRI_oCbPriceType.TabIndex = 25;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oCbPriceType);
            this.PRI_oCbPriceType.Items.AddRange(new object[] { "Market", "Limit" });
            // 
            // PRI_oLblPrice
            // 
            this.PRI_oLblPrice.Location = new System.Drawing.Point(330, 36);
            this.PRI_oLblPrice.Name = "PRI_oLblPrice";
            this.PRI_oLblPrice.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblPrice.Text = "Price";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblPrice);
            this.PRI_oLblPrice.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oDuLimPrice
            // 
            this.PRI_oDuLimPrice.Location = new System.Drawing.Point(330, 54);
            this.PRI_oDuLimPrice.Name = "PRI_oDuLimPrice";
            this.PRI_oDuLimPrice.Size = new System.Drawing.Size(90, 21);
            this.PRI_oDuLimPrice.TabIndex = 26;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oDuLimPrice);
            // 
            // PRI_oDuPrice
            // 
            this.PRI_oDuPrice.Location = new System.Drawing.Point(330, 54);
            this.PRI_oDuPrice.Name = "PRI_oDuPrice";
            this.PRI_oDuPrice.Size = new System.Drawing.Size(90, 21);
            this.PRI_oDuPrice.TabIndex = 27;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oDuPrice);
            this.PRI_oDuPrice.Visible = false;
            // 
            // PRI_oGpDiv3
            // 
            this.PRI_oGpDiv3.Location = new System.Drawing.Point(426, 36);
            this.PRI_oGpDiv3.Name = "PRI_oGpDiv3";
            this.PRI_oGpDiv3.Size = new System.Drawing.Size(1, 42);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oGpDiv3);
            // 
            // PRI_oBnPlaceOrder
            // 
            this.PRI_oBnPlaceOrder.Location = new System.Drawing.Point(432, 50);
            this.PRI_oBnPlaceOrder.Name = "PRI_oBnPlaceOrder";
            this.PRI_oBnPlaceOrder.Size = new System.Drawing.Size(90, 28);
            this.PRI_oBnPlaceOrder.TabIndex = 28;
            this.PRI_oBnPlaceOrder.Text = "Place Order";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oBnPlaceOrder);
            // 
            // PRI_oBnCreate
            // 
            this.PRI_oBnCreate.Location = new System.Drawing.Point(528, 50);
            this.PRI_oBnCreate.Name = "PRI_oBnCreate";
            this.PRI_oBnCreate.Size = new System.Drawing.Size(90, 28);
            this.PRI_oBnCreate.TabIndex = 29;
            this.PRI_oBnCreate.Text = "Create";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oBnCreate);
            // 
            // PRI_oGpDiv4
            // 
            this.PRI_oGpDiv4.Location = new System.Drawing.Point(624, 36);
            this.PRI_oGpDiv4.Name = "PRI_oGpDiv4";
            this.PRI_oGpDiv4.Size = new System.Drawing.Size(1, 42);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oGpDiv4);
            // 
            // PRI_oLblProduct
            // 
            this.PRI_oLblProduct.Location = new System.Drawing.Point(630, 36);
            this.PRI_oLblProduct.Name = "PRI_oLblProduct";
            this.PRI_oLblProduct.Size = new System.Drawing.Size(120, 16);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblProduct);
            this.PRI_oLblProduct.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblStrategyType
            // 
            this.PRI_oLblStrategyType.Location = new System.Drawing.Point(756, 36);
            this.PRI_oLblStrategyType.Name = "PRI_oLblStrategyType";
            this.PRI_oLblStrategyType.Size = new System.Drawing.Size(120, 16);
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblStrategyType);
            this.PRI_oLblStrategyType.BackColor = System.Drawing.Color.Transparent;
            // 
            // PRI_oLblStrategySymbol
            // 
            this.PRI_oLblStrategySymbol.Location = new System.Drawing.Point(630, 56);
            this.PRI_oLblStrategySymbol.Name = "PRI_oLblStrategySymbol";
            this.PRI_oLblStrategySymbol.Size = new System.Drawing.Size(140, 16);
            this.PRI_oLblStrategySymbol.TabIndex = 30;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblStrategySymbol);
            // 
            // PRI_oLblSynthetic
            // 
            this.PRI_oLblSynthetic.Location = new System.Drawing.Point(630, 74);
            this.PRI_oLblSynthetic.Name = "PRI_oLblSynthetic";
            this.PRI_oLblSynthetic.Size = new System.Drawing.Size(140, 16);
            this.PRI_oLblSynthetic.TabIndex = 31;
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblSynthetic);
            // 
            // PRI_oLblClear
            // 
            this.PRI_oLblClear.Location = new System.Drawing.Point(780, 56);
            this.PRI_oLblClear.Name = "PRI_oLblClear";
            this.PRI_oLblClear.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblClear.TabIndex = 32;
            this.PRI_oLblClear.Text = "Clear";
            this.PRI_oPnlOrderControls.Controls.Add(this.PRI_oLblClear);
            this.PRI_oCbExpiry.Name = "PRI_oCbExpiry";
            this.PRI_oCbStrike.Name = "PRI_oCbStrike";
            this.PRI_oCbPutCall.Name = "PRI_oCbPutCall";
            this.PRI_oBnPutCall.Name = "PRI_oBnPutCall";
            // 
            // PRI_oMnuGrid
            // 
            this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuOB,
            this.PRI_oMnuQB,
            this.PRI_oMnuSep21,
            this.PRI_oMnuAO,
            this.PRI_oMnuPositions,
            this.PRI_oMnuIBDash,
            this.PRI_oMnuSep51,
            this.PRI_oMnuShowSepVol});
            this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
            this.PRI_oMnuOB.Name = "PRI_oMnuOB";
            this.PRI_oMnuOB.Text = "Order Book";
            this.PRI_oMnuQB.Name = "PRI_oMnuQB";
            this.PRI_oMnuQB.Text = "Quote Board";
            this.PRI_oMnuAO.Name = "PRI_oMnuAO";
            this.PRI_oMnuAO.Text = "Recent Orders";
            this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
            this.PRI_oMnuPositions.Text = "View Positions";
            this.PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
            this.PRI_oMnuIBDash.Text = "IB Dashboard";
            this.PRI_oMnuShowSepVol.Name = "PRI_oMnuShowSepVol";
            this.PRI_oMnuShowSepVol.Text = "Show separators in volume";
            this.PRI_oMnuSep16.Name = "PRI_oMnuSep16";
            this.PRI_oMnuSep16.Text = "-";
            this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            this.PRI_oMnuSep51.Name = "PRI_oMnuSep51";
            this.PRI_oMnuProduct.Name = "PRI_oMnuProduct";
            this.PRI_oIm.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.PRI_oIm.ImageSize = new System.Drawing.Size(16, 16);
            this.PRI_oTmRq.Interval = 1000;
            this.PRI_oLblScollMax.Location = new System.Drawing.Point(866, 84);
            this.PRI_oLblScollMax.Name = "PRI_oLblScollMax";
            this.PRI_oLblScollMax.Size = new System.Drawing.Size(1, 1);
            // 
            // events
            // 
            this.PRI_oBnSLeft.Click += new System.EventHandler(this.BnSLeftClick);
            this.PRI_oBnSLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSLeftMouseDown);
            this.PRI_oBnSLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
            this.PRI_oBnSRight.Click += new System.EventHandler(this.BnSRightClick);
            this.PRI_oBnSRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BnSRightMouseDown);
            this.PRI_oBnSRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BnSMouseUp);
            this.PRI_oCbExchange.SelectionChangeCommitted += new System.EventHandler(this.CbExchangeCommitted);
            this.PRI_oCbExpiry.SelectionChangeCommitted += new System.EventHandler(this.CbExpiryCommitted);
            this.PRI_oCbExpiry.DropDownClosed += new System.EventHandler(this.CbGdODropDownClosed);
            this.PRI_oCbStrike.SelectionChangeCommitted += new System.EventHandler(this.CbStrikeCommitted);
            this.PRI_oCbStrike.DropDownClosed += new System.EventHandler(this.CbGdODropDownClosed);
            this.PRI_oCbPutCall.SelectionChangeCommitted += new System.EventHandler(this.CbPutCallCommitted);
            this.PRI_oCbPutCall.DropDownClosed += new System.EventHandler(this.CbGdODropDownClosed);
            this.PRI_oCbPriceType.SelectedIndexChanged += new System.EventHandler(this.CbPriceTypeIndexChanged);
            this.PRI_oCbTxnType.SelectedIndexChanged += new System.EventHandler(this.CbTxtTypeIndexChanged);
            this.PRI_oBnPlaceOrder.Click += new System.EventHandler(this.BnPlaceOrderClick);
            this.PRI_oBnCreate.Click += new System.EventHandler(this.BnCreateClick);
            this.PRI_oLblClear.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblClearMouseUp);
            this.PRI_oLblClear.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblClearEnterPressed);
            this.PRI_oLblStrategySymbol.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblStrategyLinkClicked);
            this.PRI_oLblProductList.Click += new System.EventHandler(this.MnuProductClick);
            this.PRI_oLblProductList.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblProductEnterPressed);
            this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuShowOBClick);
            this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
            this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
            this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuPositionsClick);
            this.PRI_oMnuIBDash.Click += new System.EventHandler(this.MnuIBDashClick);
            this.PRI_oMnuShowSepVol.Click += new System.EventHandler(this.MnuSepVolClick);
            this.PRI_oPnlHzScrollGd.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlHzScrollGdPaint);
            this.PRI_oPnlSymbol.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlSymbolCover_Paint);
            this.PRI_oRdEuropean.Click += new System.EventHandler(this.RdOptStyleClicked);
            this.PRI_oRdAmerican.Click += new System.EventHandler(this.RdOptStyleClicked);
            this.PRI_oSbMain.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.SbDrawItem);
            this.PRI_oTbExpiry.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
            this.PRI_oTmRq.Tick += new System.EventHandler(this.TmRqTick);
            this.PRI_oTxtSymbol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtKeyPress);
            this.PRI_oBnCallDouble.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnPutDouble.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnCallVertical.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnPutVertical.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnCall1x2Ratio.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnPut1x2Ratio.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnCallFly.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnPutFly.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnRiskReversal.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnGuts.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnIronCondor.Click += new System.EventHandler(this.BnStrategyClick);
            this.PRI_oBnCustom.Click += new System.EventHandler(this.BnStrategyClick);
            // 
            // Strategies
            // 
            this.ClientSize = new System.Drawing.Size(900, 760);
            this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlGrid);
            this.PRI_oPnlGrid.SendToBack();
            this.Controls.Add(this.PRI_oLblScollMax);
            this.Name = "Strategies";
            this.Text = "User Defined Option Strategies";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Resize += new System.EventHandler(this.FrmResize);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.PRI_oMnuGrid.ResumeLayout(false);
            this.PRI_oPnlStratControlsCover.ResumeLayout(false);
            this.PRI_oPnlGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
