/*
 * Builds a borderless 169x165 order-entry panel with buy buttons in a left column, sell buttons in
 * a right column, and price labels between them. Once the designer code has created the controls,
 * the constructor tags each button with an OrderBarType. Both click handlers read that tag back
 * and raise one event carrying the type, plus true for buy or false for sell. Outside code pushes
 * prices in through the three setters and reads them back per order type through GetPrice, which
 * formats the label text with MainFrame.GetInAPIFormat and a caller-given token.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using gallero.Properties;

namespace com.welteno.gallero
{
    public class OrderBar : KeyForm
    {
        #region Form Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Raised by the click handlers with the clicked button's tagged order type and a flag that
        /// is true for the left (buy) column and false for the right (sell) column.
        /// </summary>
        private event Action<OrderBarType, bool> OnOrderBarButtonClick;
        private CustomButton PRI_oBnBidBuy;
        private PanelWithBorder PRI_oPnlDiv3;
        private PanelWithBorder PRI_oPnlDiv2;
        private CustomButton PRI_oBnBidSell;
        private CustomButton PRI_oBnAskBuy;
        private CustomButton PRI_oBnAskSell;
        private CustomButton PRI_oBnBuyTouched;
        private CustomButton PRI_oBnSellTouched;
        private CustomButton PRI_oBnBuyMarket;
        private CustomButton PRI_oBnSellMarket;
        private CustomButton PRI_oBnSellStop;
        private CustomButton PRI_oBnBuyLimit;
        private CustomButton PRI_oBnBuyStop;
        private CustomButton PRI_oBnSellLimit;
        private LinkLabelEx PRI_oLblBidPrice;
        private LinkLabelEx PRI_oLblLimitPrice;
        private LinkLabelEx PRI_oLblTrigPrice;
        private LinkLabelEx PRI_oLblTouchPrice;
        private LinkLabelEx PRI_oLblAskPrice;
        /// <summary>
        /// Docked to fill the form, so it covers the whole client area and holds every button,
        /// label and divider.
        /// </summary>
        public System.Windows.Forms.Panel PRI_oPnlOrderBar;
        #endregion Form Variables

        #region Events
        public OrderBar()
        {
            try
            {
                this.InitializeComponent();
                Phoenix.ProcessChildrenAppLevel(this);
                // Must run after InitializeComponent, because it writes Tag on buttons that exist
                // only from then on; the click handlers cast that Tag, so an untagged button would
                // fail there.
                this.SetDefaultTradeButtons();
            }
            catch (Exception oException)
            {
                // Errors during construction are only logged, so the form can come back partly
                // built.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // The components container is released only on an explicit Dispose (bDisposing
                // true), not on the finalizer path.
                if (bDisposing && (this.components != null))
                {
                    this.components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OrderBar));
            this.PRI_oPnlOrderBar = new System.Windows.Forms.Panel();
            this.PRI_oBnBidBuy = new CustomButton();
            this.PRI_oPnlDiv3 = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlDiv2 = new PanelWithBorder();
            this.PRI_oBnBidSell = new CustomButton();
            this.PRI_oBnAskBuy = new CustomButton();
            this.PRI_oBnAskSell = new CustomButton();
            this.PRI_oBnBuyTouched = new CustomButton();
            this.PRI_oBnSellTouched = new CustomButton();
            this.PRI_oBnBuyMarket = new CustomButton();
            this.PRI_oBnSellMarket = new CustomButton();
            this.PRI_oBnSellStop = new CustomButton();
            this.PRI_oBnBuyLimit = new CustomButton();
            this.PRI_oBnBuyStop = new CustomButton();
            this.PRI_oBnSellLimit = new CustomButton();
            this.PRI_oLblBidPrice = new LinkLabelEx();
            this.PRI_oLblLimitPrice = new LinkLabelEx();
            this.PRI_oLblTrigPrice = new LinkLabelEx();
            this.PRI_oLblTouchPrice = new LinkLabelEx();
            this.PRI_oLblAskPrice = new LinkLabelEx();
            this.PRI_oPnlOrderBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlOrderBar
            // 
            this.PRI_oPnlOrderBar.BackColor = System.Drawing.Color.DimGray;
            this.PRI_oPnlOrderBar.BackgroundImage = Resources.Header_Tiled2;
            this.PRI_oPnlOrderBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBidBuy);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oPnlDiv3);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oPnlDiv2);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBidSell);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnAskBuy);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnAskSell);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBuyTouched);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnSellTouched);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBuyMarket);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnSellMarket);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnSellStop);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBuyLimit);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnBuyStop);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oBnSellLimit);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oLblBidPrice);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oLblLimitPrice);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oLblTrigPrice);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oLblTouchPrice);
            this.PRI_oPnlOrderBar.Controls.Add(this.PRI_oLblAskPrice);
            this.PRI_oPnlOrderBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlOrderBar.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlOrderBar.Name = "PRI_oPnlOrderBar";
            this.PRI_oPnlOrderBar.Size = new System.Drawing.Size(169, 165);
            this.PRI_oPnlOrderBar.TabIndex = 111;
            // 
            // PRI_oBnBidBuy
            // 
            this.PRI_oBnBidBuy.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnBidBuy.CornerRadius = 2;
            this.PRI_oBnBidBuy.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBidBuy.Location = new System.Drawing.Point(5, 88);
            this.PRI_oBnBidBuy.Name = "PRI_oBnBidBuy";
            this.PRI_oBnBidBuy.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBidBuy.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBidBuy.TabIndex = 161;
            this.PRI_oBnBidBuy.Text = "Join Bid";
            this.PRI_oBnBidBuy.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oPnlDiv3
            // 
            this.PRI_oPnlDiv3.Angle = 180;
            this.PRI_oPnlDiv3.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlDiv3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlDiv3.BackgroundImage")));
            this.PRI_oPnlDiv3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlDiv3.BellShape = true;
            this.PRI_oPnlDiv3.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlDiv3.GradientColor1 = System.Drawing.Color.Transparent;
            this.PRI_oPnlDiv3.GradientColor2 = System.Drawing.Color.DarkKhaki;
            this.PRI_oPnlDiv3.Location = new System.Drawing.Point(7, 110);
            this.PRI_oPnlDiv3.ManualRepaint = false;
            this.PRI_oPnlDiv3.Name = "PRI_oPnlDiv3";
            this.PRI_oPnlDiv3.Size = new System.Drawing.Size(152, 1);
            this.PRI_oPnlDiv3.TabIndex = 165;
            this.PRI_oPnlDiv3.Text = "One Cancels All";
            // 
            // PRI_oPnlDiv2
            // 
            this.PRI_oPnlDiv2.Angle = 180;
            this.PRI_oPnlDiv2.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlDiv2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlDiv2.BackgroundImage")));
            this.PRI_oPnlDiv2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlDiv2.BellShape = true;
            this.PRI_oPnlDiv2.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlDiv2.GradientColor1 = System.Drawing.Color.Transparent;
            this.PRI_oPnlDiv2.GradientColor2 = System.Drawing.Color.DarkKhaki;
            this.PRI_oPnlDiv2.Location = new System.Drawing.Point(10, 56);
            this.PRI_oPnlDiv2.ManualRepaint = false;
            this.PRI_oPnlDiv2.Name = "PRI_oPnlDiv2";
            this.PRI_oPnlDiv2.Size = new System.Drawing.Size(152, 1);
            this.PRI_oPnlDiv2.TabIndex = 164;
            this.PRI_oPnlDiv2.Text = "One Cancels All";
            // 
            // PRI_oBnBidSell
            // 
            this.PRI_oBnBidSell.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnBidSell.CornerRadius = 2;
            this.PRI_oBnBidSell.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBidSell.Location = new System.Drawing.Point(111, 88);
            this.PRI_oBnBidSell.Name = "PRI_oBnBidSell";
            this.PRI_oBnBidSell.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBidSell.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBidSell.TabIndex = 162;
            this.PRI_oBnBidSell.Text = "Sell Bid";
            this.PRI_oBnBidSell.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oBnAskBuy
            // 
            this.PRI_oBnAskBuy.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnAskBuy.CornerRadius = 2;
            this.PRI_oBnAskBuy.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnAskBuy.Location = new System.Drawing.Point(5, 61);
            this.PRI_oBnAskBuy.Name = "PRI_oBnAskBuy";
            this.PRI_oBnAskBuy.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnAskBuy.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnAskBuy.TabIndex = 158;
            this.PRI_oBnAskBuy.Text = "Buy Ask";
            this.PRI_oBnAskBuy.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oBnAskSell
            // 
            this.PRI_oBnAskSell.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnAskSell.CornerRadius = 2;
            this.PRI_oBnAskSell.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnAskSell.Location = new System.Drawing.Point(111, 61);
            this.PRI_oBnAskSell.Name = "PRI_oBnAskSell";
            this.PRI_oBnAskSell.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnAskSell.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnAskSell.TabIndex = 159;
            this.PRI_oBnAskSell.Text = "Join Ask";
            this.PRI_oBnAskSell.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oBnBuyTouched
            // 
            this.PRI_oBnBuyTouched.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnBuyTouched.CornerRadius = 2;
            this.PRI_oBnBuyTouched.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBuyTouched.Location = new System.Drawing.Point(5, 142);
            this.PRI_oBnBuyTouched.Name = "PRI_oBnBuyTouched";
            this.PRI_oBnBuyTouched.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBuyTouched.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBuyTouched.TabIndex = 155;
            this.PRI_oBnBuyTouched.Text = "Buy If T";
            this.PRI_oBnBuyTouched.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oBnSellTouched
            // 
            this.PRI_oBnSellTouched.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnSellTouched.CornerRadius = 2;
            this.PRI_oBnSellTouched.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSellTouched.Location = new System.Drawing.Point(111, 142);
            this.PRI_oBnSellTouched.Name = "PRI_oBnSellTouched";
            this.PRI_oBnSellTouched.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnSellTouched.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnSellTouched.TabIndex = 156;
            this.PRI_oBnSellTouched.Text = "Sell If T";
            this.PRI_oBnSellTouched.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oBnBuyMarket
            // 
            this.PRI_oBnBuyMarket.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnBuyMarket.CornerRadius = 2;
            this.PRI_oBnBuyMarket.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBuyMarket.Location = new System.Drawing.Point(5, 7);
            this.PRI_oBnBuyMarket.Name = "PRI_oBnBuyMarket";
            this.PRI_oBnBuyMarket.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBuyMarket.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBuyMarket.TabIndex = 147;
            this.PRI_oBnBuyMarket.Text = "Buy Mkt";
            this.PRI_oBnBuyMarket.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oBnSellMarket
            // 
            this.PRI_oBnSellMarket.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnSellMarket.CornerRadius = 2;
            this.PRI_oBnSellMarket.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSellMarket.Location = new System.Drawing.Point(111, 7);
            this.PRI_oBnSellMarket.Name = "PRI_oBnSellMarket";
            this.PRI_oBnSellMarket.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnSellMarket.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnSellMarket.TabIndex = 148;
            this.PRI_oBnSellMarket.Text = "Sell Mkt";
            this.PRI_oBnSellMarket.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oBnSellStop
            // 
            this.PRI_oBnSellStop.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnSellStop.CornerRadius = 2;
            this.PRI_oBnSellStop.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSellStop.Location = new System.Drawing.Point(111, 115);
            this.PRI_oBnSellStop.Name = "PRI_oBnSellStop";
            this.PRI_oBnSellStop.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnSellStop.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnSellStop.TabIndex = 150;
            this.PRI_oBnSellStop.Text = "Sell Stp";
            this.PRI_oBnSellStop.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oBnBuyLimit
            // 
            this.PRI_oBnBuyLimit.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnBuyLimit.CornerRadius = 2;
            this.PRI_oBnBuyLimit.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBuyLimit.Location = new System.Drawing.Point(5, 34);
            this.PRI_oBnBuyLimit.Name = "PRI_oBnBuyLimit";
            this.PRI_oBnBuyLimit.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBuyLimit.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBuyLimit.TabIndex = 151;
            this.PRI_oBnBuyLimit.Text = "Buy Lmt";
            this.PRI_oBnBuyLimit.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oBnBuyStop
            // 
            this.PRI_oBnBuyStop.BackColor = System.Drawing.Color.SteelBlue;
            this.PRI_oBnBuyStop.CornerRadius = 2;
            this.PRI_oBnBuyStop.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnBuyStop.Location = new System.Drawing.Point(5, 115);
            this.PRI_oBnBuyStop.Name = "PRI_oBnBuyStop";
            this.PRI_oBnBuyStop.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnBuyStop.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnBuyStop.TabIndex = 149;
            this.PRI_oBnBuyStop.Text = "Buy Stp";
            this.PRI_oBnBuyStop.Click += new System.EventHandler(this.BnBuyTradeClick);
            // 
            // PRI_oBnSellLimit
            // 
            this.PRI_oBnSellLimit.BackColor = System.Drawing.Color.IndianRed;
            this.PRI_oBnSellLimit.CornerRadius = 2;
            this.PRI_oBnSellLimit.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnSellLimit.Location = new System.Drawing.Point(111, 34);
            this.PRI_oBnSellLimit.Name = "PRI_oBnSellLimit";
            this.PRI_oBnSellLimit.RoundCorners = com.welteno.gallero.Corners.All;
            this.PRI_oBnSellLimit.Size = new System.Drawing.Size(52, 17);
            this.PRI_oBnSellLimit.TabIndex = 152;
            this.PRI_oBnSellLimit.Text = "Sell Lmt";
            this.PRI_oBnSellLimit.Click += new System.EventHandler(this.BnSellTradeClick);
            // 
            // PRI_oLblBidPrice
            // 
            this.PRI_oLblBidPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBidPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblBidPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblBidPrice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblBidPrice.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblBidPrice.Location = new System.Drawing.Point(54, 89);
            this.PRI_oLblBidPrice.Name = "PRI_oLblBidPrice";
            this.PRI_oLblBidPrice.ShowFocusRect = true;
            this.PRI_oLblBidPrice.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblBidPrice.TabIndex = 163;
            this.PRI_oLblBidPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblBidPrice.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // PRI_oLblLimitPrice
            // 
            this.PRI_oLblLimitPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblLimitPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblLimitPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblLimitPrice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblLimitPrice.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblLimitPrice.Location = new System.Drawing.Point(54, 35);
            this.PRI_oLblLimitPrice.Name = "PRI_oLblLimitPrice";
            this.PRI_oLblLimitPrice.ShowFocusRect = true;
            this.PRI_oLblLimitPrice.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblLimitPrice.TabIndex = 153;
            this.PRI_oLblLimitPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblLimitPrice.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // PRI_oLblTrigPrice
            // 
            this.PRI_oLblTrigPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTrigPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblTrigPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblTrigPrice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblTrigPrice.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblTrigPrice.Location = new System.Drawing.Point(54, 117);
            this.PRI_oLblTrigPrice.Name = "PRI_oLblTrigPrice";
            this.PRI_oLblTrigPrice.ShowFocusRect = true;
            this.PRI_oLblTrigPrice.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblTrigPrice.TabIndex = 154;
            this.PRI_oLblTrigPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblTrigPrice.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // PRI_oLblTouchPrice
            // 
            this.PRI_oLblTouchPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTouchPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblTouchPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblTouchPrice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblTouchPrice.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblTouchPrice.Location = new System.Drawing.Point(54, 144);
            this.PRI_oLblTouchPrice.Name = "PRI_oLblTouchPrice";
            this.PRI_oLblTouchPrice.ShowFocusRect = true;
            this.PRI_oLblTouchPrice.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblTouchPrice.TabIndex = 157;
            this.PRI_oLblTouchPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblTouchPrice.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // PRI_oLblAskPrice
            // 
            this.PRI_oLblAskPrice.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAskPrice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblAskPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblAskPrice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblAskPrice.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblAskPrice.Location = new System.Drawing.Point(54, 61);
            this.PRI_oLblAskPrice.Name = "PRI_oLblAskPrice";
            this.PRI_oLblAskPrice.ShowFocusRect = true;
            this.PRI_oLblAskPrice.Size = new System.Drawing.Size(61, 16);
            this.PRI_oLblAskPrice.TabIndex = 160;
            this.PRI_oLblAskPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblAskPrice.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            // 
            // OrderBar
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(169, 165);
            this.Controls.Add(this.PRI_oPnlOrderBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderBar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oPnlOrderBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
        }

        /*
         * This function will set the trading button values.
         */
        private void SetDefaultTradeButtons()
        {
            try
            {
                // Each buy/sell pair shares one tag, so the type alone does not tell the sides
                // apart; the handler wired to each button supplies the side.
                this.PRI_oBnBuyMarket.Tag = OrderBarType.Market;
                this.PRI_oBnSellMarket.Tag = OrderBarType.Market;
                this.PRI_oBnBuyLimit.Tag = OrderBarType.Limit;
                this.PRI_oBnSellLimit.Tag = OrderBarType.Limit;
                this.PRI_oBnBuyStop.Tag = OrderBarType.Stop;
                this.PRI_oBnSellStop.Tag = OrderBarType.Stop;
                this.PRI_oBnBuyTouched.Tag = OrderBarType.IfTouched;
                this.PRI_oBnSellTouched.Tag = OrderBarType.IfTouched;
                this.PRI_oBnAskBuy.Tag = OrderBarType.Ask;
                this.PRI_oBnAskSell.Tag = OrderBarType.Ask;
                this.PRI_oBnBidBuy.Tag = OrderBarType.Bid;
                this.PRI_oBnBidSell.Tag = OrderBarType.Bid;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public string GetPrice(string sToken, OrderBarType oOrderType)
        {
            try
            {
                // Market has no price label, so it falls to default and yields an empty string,
                // the same value returned after a logged exception; callers cannot tell these
                // cases apart by the result.
                switch (oOrderType)
                {
                    case OrderBarType.Limit: return MainFrame.GetInAPIFormat(sToken, this.PRI_oLblLimitPrice.Text);
                    case OrderBarType.Stop: return MainFrame.GetInAPIFormat(sToken, this.PRI_oLblTrigPrice.Text);
                    case OrderBarType.IfTouched: return MainFrame.GetInAPIFormat(sToken, this.PRI_oLblTouchPrice.Text);
                    case OrderBarType.Ask: return MainFrame.GetInAPIFormat(sToken, this.PRI_oLblAskPrice.Text);
                    case OrderBarType.Bid: return MainFrame.GetInAPIFormat(sToken, this.PRI_oLblBidPrice.Text);
                    default: return string.Empty;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return string.Empty;
            }
        }

        /*
         * This sets the prices on the orderbar for limit, stop and touch.
         */
        public void SetTradePrice(string sValue)
        {
            try
            {
                // One value feeds the limit, trigger and touch labels alike, so after this call
                // GetPrice returns the same formatted price for Limit, Stop and IfTouched.
                this.PRI_oLblLimitPrice.Text = sValue;
                this.PRI_oLblTrigPrice.Text = sValue;
                this.PRI_oLblTouchPrice.Text = sValue;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public void SetAskPrice(string sValue)
        {
            try
            {
                // This text is what GetPrice later formats for OrderBarType.Ask.
                this.PRI_oLblAskPrice.Text = sValue;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public void SetBidPrice(string sValue)
        {
            try
            {
                // This text is what GetPrice later formats for OrderBarType.Bid.
                this.PRI_oLblBidPrice.Text = sValue;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnBuyTradeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // When no handler is attached, nothing is raised and the click has no effect.
                if (this.OnOrderBarButtonClick != null)
                {
                    // The sender's Tag is cast straight to OrderBarType; any exception here or
                    // inside a subscriber is swallowed by the empty catch without logging.
                    this.OnOrderBarButtonClick.Invoke((OrderBarType)(oSender as Control).Tag, true);
                }
            }
            catch { }
        }

        private void BnSellTradeClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (this.OnOrderBarButtonClick != null)
                {
                    // Same as the buy handler except the side flag is false, which every
                    // right-column button shares.
                    this.OnOrderBarButtonClick.Invoke((OrderBarType)(oSender as Control).Tag, false);
                }
            }
            catch { }
        }

        #endregion Events
    }
}
