/*
 * A borderless popup price ladder that lists tick-stepped prices starting from an instrument's
 * current bid or ask, and turns a left click on one of them into a limit order. Show must be
 * called before anything else: it stores the account, size, venue and other order settings in
 * fields, reads the market price, builds the list through CalTick and displays the form without
 * activating it. Hovering the top or bottom row reveals a button that pages the ladder, and
 * ResetTicker rebuilds it from a given price. On mouse up the form hides and then either places
 * the order directly or opens an order window, depending on the confirm flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class TickPrice : KeyForm
    {
        public Panel PRI_oPnlTickPrices = null;
        private IContainer components;
        private Button PRI_oBnCancel;
        private ListBox PRI_oLbTickPrices;
        private Button PRI_oBnIncrease;
        private Button PRI_oBnDecrease;
        private Panel PRI_oPnlDecrease;
        private Panel PRI_oPnlIncrease;
        private string PRI_sWindowName = "Ticks";
        private string PRI_sToken = string.Empty;
        /// <summary>
        /// Replaced through the out parameter of every CalTick.GetTicksFromTick call, so it only
        /// holds the prices from the latest build or page.
        /// </summary>
        private List<string> PRI_oTicks;
        private decimal PRI_mOrderSize;
        private decimal PRI_mMaxShow;
        private Point PRI_oZeroPoint;
        private Point PRI_oPoint;
        /// <summary>
        /// Direction handed to CalTick by Show and ResetTicker: true for a bid ladder, false for an
        /// ask ladder. The page buttons pass their own fixed direction instead.
        /// </summary>
        private bool PRI_bPositive;
        /// <summary>
        /// Chooses the order path in LbTickPricesMouseUp: false places the order at once, true
        /// opens an EZPlaceOrder window instead.
        /// </summary>
        private bool PRI_bConfirm;
        /// <summary>
        /// The value " ALL", with its leading space, is refused at click time with a prompt to pick
        /// an account.
        /// </summary>
        private string PRI_sAccKey;
        private string PRI_sDuration;
        private string PRI_sVenue;
        private string PRI_sRoute;
        private string PRI_sUserTag;
        private Tick PRI_oTickType;
        //number of ticks to display on each of the expanded buttons
        private const int TICKS = 6;
        /// <summary>
        /// Win32 ShowWindow command that shows a window without activating it, so the popup does
        /// not take focus from the window that opened it.
        /// </summary>
        private const int SW_SHOWNA = 8;

        public TickPrice()
        {
            try
            {
                InitializeComponent();
                PRI_oZeroPoint = new Point(0, 0);
                PRI_oPoint = new Point(0, 0);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Each call overwrites every stored order setting, so the form can be reused for a
        /// different instrument or side. If the market field for the side is empty, the list has
        /// already been cleared and the form is hidden before returning.
        /// </summary>
        public void Show(string sAccKey, string sKey, Point oPoint, decimal mOrderSize, decimal mMaxShow, string sDuration, Tick oType, bool bConfirm, string sVenue, string sRoute, string sUserTag, string sWindowName)
        {
            try
            {
                PRI_sAccKey = sAccKey;
                PRI_sToken = sKey;
                PRI_oTickType = oType;
                PRI_mOrderSize = mOrderSize;
                PRI_sDuration = sDuration;
                PRI_mMaxShow = mMaxShow;
                PRI_bConfirm = bConfirm;
                PRI_sVenue = sVenue;
                PRI_sRoute = sRoute;
                PRI_sUserTag = sUserTag;
                PRI_sWindowName = sWindowName + ", Tick Price";

                PRI_oLbTickPrices.Items.Clear();

                string sPriceFldType;
                int nFiled;
                // Bid prices are coloured as the sell side and ask prices as the buy side.
                // LbTickPricesMouseUp keeps the same mapping, so a click on a bid ladder sells.
                if (oType == Tick.BidPrice)
                {
                    nFiled = (int)MarketField.BidPrice;
                    PRI_bPositive = true;
                    PRI_oLbTickPrices.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
                else
                {
                    nFiled = (int)MarketField.AskPrice;
                    PRI_bPositive = false;
                    PRI_oLbTickPrices.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                sPriceFldType = MainFrame.getMarketField(sKey, nFiled);
                if (MainFrame.IsEmpty(sPriceFldType))
                {
                    Hide();
                    return;
                }

                // The current price is converted into tick format, and CalTick is then asked for
                // TICKS - 1 further prices so that the list holds TICKS rows with the current
                // price included.
                string sPriceString = CalTick.GetInTickFormat(PRI_sToken, sPriceFldType);
                CalTick.GetTicksFromTick(PRI_sToken, TICKS - 1, sPriceString, PRI_bPositive, out PRI_oTicks, null);
                PRI_oLbTickPrices.Items.Add(sPriceString);
                // For a bid, each new price is inserted at index 0, which puts the current price
                // last. For example, prices t1..t5 give t5,t4,t3,t2,t1,current, and the last row
                // is selected. For an ask the list reads current,t1..t5 and the first row is
                // selected.
                if (PRI_oTickType == Tick.BidPrice)
                {
                    foreach (string sItem in PRI_oTicks)
                    {
                        PRI_oLbTickPrices.Items.Insert(0, sItem);
                    }
                    PRI_oLbTickPrices.SelectedIndex = PRI_oLbTickPrices.Items.Count - 1;
                }
                else
                {
                    PRI_oLbTickPrices.Items.AddRange(PRI_oTicks.ToArray());
                    if (PRI_oLbTickPrices.Items.Count > 0)
                    {
                        PRI_oLbTickPrices.SelectedIndex = 0;
                    }
                }
                HideButtons();

                // Opacity drops to 0 while the form moves, so it is not drawn at its old location
                // first. A hidden form is shown through ShowWindow rather than Show() so that it
                // does not steal activation.
                if (Visible)
                {
                    Opacity = 0;
                    Location = oPoint;
                    Opacity = 100;
                }
                else
                {
                    Opacity = 0;
                    User32Local.ShowWindow(Handle, SW_SHOWNA);
                    Location = oPoint;
                    Opacity = 100;
                }

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                Hide();
            }
        }

        /// <summary>
        /// Height of the increase button, which is 19 in the designer layout. That button sits in
        /// the strip above the list that only appears while the top row is hovered.
        /// </summary>
        public int InvisibleHeight { get { return PRI_oBnIncrease.Height; } }

        public Tick TickType
        {
            get { return PRI_oTickType; }
        }

        public string Token
        {
           get { return PRI_sToken; }
        }


        /// <summary>
        /// Rebuilds the list from sFirstDisplayPrice using the same ordering rules as Show. It
        /// keeps the previous selection index when that index still exists. A previous index of -1
        /// passes the check and leaves nothing selected.
        /// </summary>
        public void ResetTicker(string sFirstDisplayPrice)
        {
            try
            {
                int selectedIndex = PRI_oLbTickPrices.SelectedIndex;
                PRI_oLbTickPrices.Items.Clear();
                
                CalTick.GetTicksFromTick(PRI_sToken, TICKS - 1, sFirstDisplayPrice, PRI_bPositive, out PRI_oTicks, null);
                PRI_oLbTickPrices.Items.Add(sFirstDisplayPrice);
                if (PRI_oTickType == Tick.BidPrice)
                {
                    foreach (string sItem in PRI_oTicks)
                    {
                        PRI_oLbTickPrices.Items.Insert(0, sItem);
                    }
                }
                else
                {
                    PRI_oLbTickPrices.Items.AddRange(PRI_oTicks.ToArray());
                }
                if (PRI_oLbTickPrices.Items.Count > selectedIndex)
                {
                    PRI_oLbTickPrices.SelectedIndex = selectedIndex;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// If disposing the components throws, the exception is logged and base.Dispose is still
        /// called, so the form's own cleanup is not skipped.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Designer-built layout. The form has no border, no control box and no taskbar entry, and
        /// its Control-coloured background is the TransparencyKey, so only the list and any visible
        /// buttons show. The items added here are cleared by Show before the form is ever
        /// displayed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TickPrice));
            this.PRI_oPnlTickPrices = new System.Windows.Forms.Panel();
            this.PRI_oLbTickPrices = new System.Windows.Forms.ListBox();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnIncrease = new System.Windows.Forms.Button();
            this.PRI_oBnDecrease = new System.Windows.Forms.Button();
            this.PRI_oPnlDecrease = new System.Windows.Forms.Panel();
            this.PRI_oPnlIncrease = new System.Windows.Forms.Panel();
            this.PRI_oPnlTickPrices.SuspendLayout();
            this.PRI_oPnlDecrease.SuspendLayout();
            this.PRI_oPnlIncrease.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oPnlTickPrices
            // 
            this.PRI_oPnlTickPrices.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlTickPrices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PRI_oPnlTickPrices.Controls.Add(this.PRI_oLbTickPrices);
            this.PRI_oPnlTickPrices.Controls.Add(this.PRI_oBnCancel);
            this.PRI_oPnlTickPrices.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oPnlTickPrices.Location = new System.Drawing.Point(0, 16);
            this.PRI_oPnlTickPrices.Name = "PRI_oPnlTickPrices";
            this.PRI_oPnlTickPrices.Size = new System.Drawing.Size(58, 88);
            this.PRI_oPnlTickPrices.TabIndex = 2;
            // 
            // PRI_oLbTickPrices
            // 
            this.PRI_oLbTickPrices.BackColor = System.Drawing.Color.LightPink;
            this.PRI_oLbTickPrices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oLbTickPrices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLbTickPrices.ItemHeight = 14;
            this.PRI_oLbTickPrices.Items.AddRange(new object[] {
            "45001.00",
            "45001.01",
            "45001.02",
            "45001.03",
            "45001.04",
            "45001.05",
            ""});
            this.PRI_oLbTickPrices.Location = new System.Drawing.Point(0, 0);
            this.PRI_oLbTickPrices.Name = "PRI_oLbTickPrices";
            this.PRI_oLbTickPrices.Size = new System.Drawing.Size(56, 98);
            this.PRI_oLbTickPrices.TabIndex = 14;
            this.PRI_oLbTickPrices.MouseLeave += new System.EventHandler(this.LbTickPricesMouseLeave);
            this.PRI_oLbTickPrices.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LbMouseMove);
            this.PRI_oLbTickPrices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LbTickPricesMouseUp);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(22, 34);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(13, 11);
            this.PRI_oBnCancel.TabIndex = 6;
            this.PRI_oBnCancel.Text = "&C";
            this.PRI_oBnCancel.UseVisualStyleBackColor = false;
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnIncrease
            // 
            this.PRI_oBnIncrease.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnIncrease.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnIncrease.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnIncrease.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oBnIncrease.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnIncrease.Image")));
            this.PRI_oBnIncrease.Location = new System.Drawing.Point(-1, -1);
            this.PRI_oBnIncrease.Name = "PRI_oBnIncrease";
            this.PRI_oBnIncrease.Size = new System.Drawing.Size(60, 19);
            this.PRI_oBnIncrease.TabIndex = 10;
            this.PRI_oBnIncrease.UseVisualStyleBackColor = true;
            this.PRI_oBnIncrease.Visible = false;
            this.PRI_oBnIncrease.Click += new System.EventHandler(this.BnIncreaseClick);
            this.PRI_oBnIncrease.MouseLeave += new System.EventHandler(this.BnMouseLeave);
            // 
            // PRI_oBnDecrease
            // 
            this.PRI_oBnDecrease.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnDecrease.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oBnDecrease.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oBnDecrease.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            this.PRI_oBnDecrease.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oBnDecrease.Image")));
            this.PRI_oBnDecrease.Location = new System.Drawing.Point(-1, -1);
            this.PRI_oBnDecrease.Name = "PRI_oBnDecrease";
            this.PRI_oBnDecrease.Size = new System.Drawing.Size(60, 19);
            this.PRI_oBnDecrease.TabIndex = 11;
            this.PRI_oBnDecrease.UseVisualStyleBackColor = true;
            this.PRI_oBnDecrease.Visible = false;
            this.PRI_oBnDecrease.Click += new System.EventHandler(this.BnDecreaseClick);
            this.PRI_oBnDecrease.MouseLeave += new System.EventHandler(this.BnMouseLeave);
            // 
            // PRI_oPnlDecrease
            // 
            this.PRI_oPnlDecrease.Controls.Add(this.PRI_oBnDecrease);
            this.PRI_oPnlDecrease.Location = new System.Drawing.Point(0, 103);
            this.PRI_oPnlDecrease.Name = "PRI_oPnlDecrease";
            this.PRI_oPnlDecrease.Size = new System.Drawing.Size(58, 17);
            this.PRI_oPnlDecrease.TabIndex = 12;
            this.PRI_oPnlDecrease.Visible = false;
            // 
            // PRI_oPnlIncrease
            // 
            this.PRI_oPnlIncrease.Controls.Add(this.PRI_oBnIncrease);
            this.PRI_oPnlIncrease.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlIncrease.Name = "PRI_oPnlIncrease";
            this.PRI_oPnlIncrease.Size = new System.Drawing.Size(58, 17);
            this.PRI_oPnlIncrease.TabIndex = 13;
            this.PRI_oPnlIncrease.Visible = false;
            // 
            // TickPrice
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(58, 120);
            this.ControlBox = false;
            this.Controls.Add(this.PRI_oPnlIncrease);
            this.Controls.Add(this.PRI_oPnlDecrease);
            this.Controls.Add(this.PRI_oPnlTickPrices);
            this.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(58, 82);
            this.Name = "TickPrice";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Tick";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.PRI_oPnlTickPrices.ResumeLayout(false);
            this.PRI_oPnlDecrease.ResumeLayout(false);
            this.PRI_oPnlIncrease.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Hide();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Hide();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Pages the list from its top row. CalTick is asked for TICKS prices with the positive
        /// direction whatever the ladder side is, and each one is inserted at index 0. The list is
        /// replaced only when CalTick returns prices, and the old top row is not carried over.
        /// </summary>
        private void BnIncreaseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string oTopPrice;
                if (PRI_oLbTickPrices.Items.Count > 0)
                {
                    oTopPrice = (string)PRI_oLbTickPrices.Items[0];
                }
                else
                {
                    return;
                }
                CalTick.GetTicksFromTick(PRI_sToken, TICKS, oTopPrice, true, out PRI_oTicks, null);
                if (PRI_oTicks.Count > 0)
                {
                    PRI_oLbTickPrices.Items.Clear();
                    foreach (string sItem in PRI_oTicks)
                    {
                        PRI_oLbTickPrices.Items.Insert(0, sItem);
                    }
                }
                if (PRI_oLbTickPrices.Items.Count > 0)
                {
                    PRI_oLbTickPrices.SelectedIndex = 0;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Mirror of BnIncreaseClick for the bottom row. It asks for TICKS prices in the negative
        /// direction, appends them in the order returned and selects the last one. If CalTick
        /// returns nothing, the list and the selection stay as they were.
        /// </summary>
        private void BnDecreaseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sLastPrice;
                if (PRI_oLbTickPrices.Items.Count > 0)
                {
                    sLastPrice = (string)PRI_oLbTickPrices.Items[PRI_oLbTickPrices.Items.Count - 1];
                }
                else
                {
                    return;
                }
                CalTick.GetTicksFromTick(PRI_sToken, TICKS, sLastPrice, false, out PRI_oTicks, null);
                if (PRI_oTicks.Count > 0)
                {
                    PRI_oLbTickPrices.Items.Clear();
                    PRI_oLbTickPrices.Items.AddRange(PRI_oTicks.ToArray());
                    PRI_oLbTickPrices.SelectedIndex = PRI_oLbTickPrices.Items.Count - 1;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The pointer's Y is hit-tested against each item rectangle using strict bounds, so a
        /// pointer exactly on a row border matches no row. The hovered row becomes the selection.
        /// The top row reveals the increase strip, the last row reveals the decrease strip, and any
        /// other row hides both. With a single row only the increase strip can appear.
        /// </summary>
        private void LbMouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Rectangle rect;
                for (int i = 0; i < PRI_oLbTickPrices.Items.Count; i++)
                {
                    rect = PRI_oLbTickPrices.GetItemRectangle(i);
                    if (oArgs.Y > rect.Top && oArgs.Y < rect.Bottom)
                    {
                        if (PRI_oLbTickPrices.Items.Count > i)
                        {
                            PRI_oLbTickPrices.SelectedIndex = i;
                        }
                        if (i == 0)
                        {
                            PRI_oBnIncrease.Visible = true;
                            PRI_oPnlIncrease.Visible = true;
                        }
                        else if (i == PRI_oLbTickPrices.Items.Count - 1)
                        {
                            PRI_oBnDecrease.Visible = true;
                            PRI_oPnlDecrease.Visible = true;
                        }
                        else
                        {
                            HideButtons();
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The mouse position is converted to form coordinates and compared against the price
        /// panel's width and height. The page buttons are hidden only when the pointer has left
        /// that area, not when it moves back onto the list.
        /// </summary>
        private void BnMouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                Point oPoint = PointToClient(Control.MousePosition);
                if (oPoint.X >= PRI_oPnlTickPrices.Width || oPoint.X <= 0 || oPoint.Y >= PRI_oPnlTickPrices.Height || oPoint.Y <= 0)
                {
                    HideButtons();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Buttons are hidden only when the pointer leaves the list sideways: past the right edge,
        /// or within 7 pixels of the left edge. Leaving through the top or bottom keeps a revealed
        /// page button visible so it can be clicked.
        /// </summary>
        private void LbTickPricesMouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                Point oPoint = PRI_oLbTickPrices.PointToClient(Control.MousePosition);
                if (oPoint.X >= PRI_oLbTickPrices.Width || oPoint.X <= 7)
                {
                    HideButtons();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The popup is hidden before any checks, so a right or middle click simply dismisses it
        /// without placing an order.
        /// </summary>
        private void LbTickPricesMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                HideButtons();
                Hide();

                if (oArgs.Button != MouseButtons.Left)
                {
                    return;
                }

                string sKey = PRI_sToken;

                if (PRI_sAccKey == " ALL")
                {
                    AppMain.pMessage("Select an account");
                    return;
                }

                // Any tick type other than bid or ask is reported to the user and no order is
                // made.
                string sOrderType;
                bool bBuy;
                if (PRI_oTickType == Tick.BidPrice)
                {
                    bBuy = false;
                }
                else if (PRI_oTickType == Tick.AskPrice)
                {
                    bBuy = true;
                }
                else
                {
                    AppMain.pMessage("Unable to get data from data store");
                    return;
                }

                sOrderType = "L";

                // The price is the selected row's text, which LbMouseMove keeps in step with the
                // hovered row. The direct path passes it in display format, while the window path
                // first converts it to API format.
                string sPrice = PRI_oLbTickPrices.Text;
                if (!PRI_bConfirm)
                {
                    AppMain.PUB_oConfirmOrder.initialize(sOrderType, sKey, PRI_mOrderSize, PRI_mMaxShow, decimal.MinusOne, false, sPrice, PRI_sAccKey, PRI_sDuration, bBuy, false, PRI_sVenue, PRI_sRoute, false, null, decimal.Zero, PRI_sWindowName);
                    if (!String.IsNullOrEmpty(PRI_sUserTag))
                    {
                        AppMain.PUB_oConfirmOrder.SetUserTag(PRI_sUserTag);
                    }
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
                else
                {
                    string sInApiPrice = MainFrame.GetInAPIFormat(sKey, sPrice);
                    ShowPlaceOrder(sOrderType, sKey, sInApiPrice, PRI_mOrderSize, PRI_mMaxShow, bBuy);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns silently when the token is not in the market store. Otherwise it opens a
        /// non-modal order window at the mouse position with the price fixed and the order limited
        /// to the stored account. The window's topmost state follows this popup's.
        /// </summary>
        private void ShowPlaceOrder(string sOrderType, string sToken, string sPrice, decimal mQty, decimal mMaxShow, bool IsBuy)
        {
            try
            {
                MarketRecord oMRec;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMRec))
                {
                    return;
                }

                EZPlaceOrder oWindow = new EZPlaceOrder();

                oWindow.Location = Control.MousePosition;
                oWindow.CloseAfter = true;
                oWindow.ManualPrice = true;
                oWindow.SuggestedSize = mQty;

                oWindow.Initialize(PRI_sAccKey, sOrderType, QuoteBoard.GetRealToken(sToken, null), mQty, mMaxShow, decimal.MinusOne, false, sPrice, null, PRI_sDuration, PRI_sRoute, IsBuy, false, false, null, null, null, null, null, null, PRI_sVenue, PRI_sWindowName, TopMost);
                oWindow.SetOneAccountOnly(PRI_sAccKey, AppMain.GetFormattedAccountId(PRI_sAccKey), true);
                oWindow.SetupForUnpatendedOB();
                if (!String.IsNullOrEmpty(PRI_sUserTag))
                {
                    oWindow.SetUserTag(PRI_sUserTag);
                }

                oWindow.Show();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Both the buttons and the panels that hold them are hidden, since either being visible
        /// would still show the strip above or below the list.
        /// </summary>
        private void HideButtons()
        {
            try
            {
                PRI_oBnIncrease.Visible = false;
                PRI_oBnDecrease.Visible = false;
                PRI_oPnlIncrease.Visible = false;
                PRI_oPnlDecrease.Visible = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
