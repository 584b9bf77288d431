/*
 * Shows a read-only summary of an order that was filled in elsewhere and, when the user presses
 * OK, checks it and turns it into an OrderRecord. The caller first calls initialize, which fills
 * the text boxes and resets the per-order options, and then calls any of the setters (SetBracket,
 * SetCancelAfter, SetReleaseAtTime, SetUserTag, SetContext, StopPrice). Pressing OK runs
 * BnOkClick, then PlaceOrder, then PlaceOrder2, and all of these read the same private fields and
 * text boxes. PlaceOrder2 then does one of three things with the record: hands it to OnOCOConfirm
 * listeners, submits it for an account template, or sends it through placeOrder. The window hides
 * on Cancel and on Dispose. Every method catches its own exceptions and logs them.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using com.prideren.omne.om;

namespace com.welteno.gallero
{
	/// <summary>
	/// Window in which the user executes an order after filling in the details.
	/// </summary>
	/// 
	[Serializable]
    public class ConfirmOrder : KeyForm, IOCOConfirm, IUpdateSettings
    {
        #region UI Elements

        Button PRI_oBnOK;
        Button PRI_oBnCancel;
        GroupBoxEx PRI_oGpMainGrpBox;
        Label PRI_oLblOrderDurationCap;
        Label PRI_oLblAccountIdCap;
        Label PRI_oLblOrderPriceCap;
        Label PRI_oLblOrderSizeCap;
        Label PRI_oLblOrderTypeCap;
        Label PRI_oLblContractCap;
        Label PRI_oLblProductCap;
        Label PRI_oLblExchangeCap;
        Label PRI_oLblBuyOrSellCap;
        /// <summary>
        /// Despite its name, this is a TextBox. Its Text is the exchange code used to build the
        /// market and exchange lookup tokens.
        /// </summary>
        TextBox PRI_oLblExchange;
        TextBox PRI_oTxtProduct;
        TextBox PRI_oTxtContract;
        TextBox PRI_oTxtOrderType;
        /// <summary>
        /// Text is what goes into the order's quantity fields. Tag holds the same size as a
        /// decimal, and the size checks and template checks use the Tag.
        /// </summary>
        TextBox PRI_oTxtOrderSize;
        TextBox PRI_oTxtOrderPrice;
        TextBox PRI_oTxtAccountId;
        TextBox PRI_oTxtOrderDuration;
        TextBox PRI_oTxtBuyOrSell;
        Panel PRI_oPnlCorrection;
        TextBox PRI_oTxtBracket;
        Label PRI_oLblBracket;
        /// <summary>
        /// This is a TextBox. Tag holds the max show quantity as a decimal, or null when none
        /// applies. When Text is non-empty, it is sent as the order's min-qty field.
        /// </summary>
        TextBox PRI_oLblMaxShowQty;
        Label PRI_oLblMaxShowQtyCap;
        #endregion

        #region Member Elements

        Label PRI_oLblVenue;
        TextBox PRI_oTxtVenue;
        TextBox PRI_oTxtRoute;
        Label PRI_oLblRoute;
        /// <summary>
        /// Picks the buy or sell colour. When false, PlaceOrder also runs the sell-short check.
        /// </summary>
        private bool PRI_bIsBuy;
        /// <summary>
        /// Null means no bracket. Any other value must be a key of PUB_oBracketTemplates, or
        /// PlaceOrder2 refuses the order.
        /// </summary>
        private string PRI_sBracket;
        /// <summary>
        /// Only positive values are put on the order. Zero or a negative value leaves cancel-after
        /// off.
        /// </summary>
        private int PRI_iCancelAfter = 0;
        private string PRI_sUserTag;
        private bool PRI_bIsBracketDynamic;
        /// <summary>
        /// The template name. It only counts while PRI_bAccTemplate is true.
        /// </summary>
        private string PRI_sAccTemplate;
        /// <summary>
        /// When true, PlaceOrder2 validates the template ratio, skips the local order store, and
        /// submits through SubmitAccTemplateOrder.
        /// </summary>
        private bool PRI_bAccTemplate;
        /// <summary>
        /// OCO orders get the "oco pending" text. Unless an OnOCOConfirm listener takes them, they
        /// are neither stored nor sent.
        /// </summary>
        private bool PRI_bOCO;
        /// <summary>
        /// Passed to placeOrder. initialize resets it to "None", and so does each build of an
        /// order, so a context set through SetContext applies to one order only.
        /// </summary>
        private object PRI_oContext;
        public string PRI_sCurrOrdId;
		private string PRI_sAccKey;
		private string PRI_sToken;
		private bool PRI_bTrailing;
		private string PRI_sTrField;
		/// <summary>
		/// Trail ticks. When trailing is on for a stop type, zero is refused.
		/// </summary>
		private decimal PRI_mTrTicks;
        /// <summary>
        /// Sent only when greater than zero, and only for order types other than Market.
        /// </summary>
        private decimal PRI_mMktAfter;
        private bool PRI_bMktOnReject;
        private string PRI_sWindowName;
        /// <summary>
        /// DateTime.MinValue means no release time. Any other value is formatted into the
        /// release-at field.
        /// </summary>
        private DateTime PRI_oReleaseAt = DateTime.MinValue;
        /// <summary>
        /// Microseconds added to the release time. Zero is not sent, and other values are
        /// zero-padded to six digits.
        /// </summary>
        private int PRI_iReleaseAtUs = 0;

        /// <summary>
        /// Copied into the stop-price field for Stop Limit, Stop Market, Limit if Touched and
        /// Market if Touched. initialize does not reset it, so it keeps its value until the
        /// StopPrice setter changes it.
        /// </summary>
        private string PRI_sStopPrice = string.Empty;

        /// <summary>
		/// Event for passing order details to OCO.
		/// </summary>
		public event OCOHandler OnOCOConfirm;

        /// <summary>
        /// Returns OCO status of the order.
        /// </summary>
        /// <returns></returns>
        public bool IsOCO()
        {
            return this.PRI_bOCO;
        }

        #endregion


		///<summary>
		///Constructor
		///</summary>

		public ConfirmOrder()
		{
			// If building the controls fails, the error is logged and the constructor returns with
			// the form only partly built.
			try
			{
				 InitializeComponent();
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return;
			}

		}

		///<summary>
		///Dispose.
		///</summary>
		///
		protected override void Dispose(bool bDisposing)
		{
			// Returns focus to the owner and detaches from it. It then drops all OnOCOConfirm
			// handlers, so no listener receives an order after disposal, and hides the window.
			try
			{
                if (this.Owner != null)
                {
                    this.Owner.Focus();
                    this.Owner = null;
                }

                this.OnOCOConfirm = null;
                this.Hide();
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}


		/// <summary>
		/// Builds the layout. Every value box is read-only, borderless and skipped by Tab, so it
		/// acts as a label whose background ApplyColor can recolour. AcceptButton makes Enter press
		/// OK, and CancelButton makes Escape press Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oGpMainGrpBox = new GroupBoxEx();
            this.PRI_oTxtRoute = new TextBox();
            this.PRI_oLblRoute = new Label();
            this.PRI_oTxtVenue = new TextBox();
            this.PRI_oLblVenue = new Label();
            this.PRI_oLblMaxShowQty = new TextBox();
            this.PRI_oLblMaxShowQtyCap = new Label();
            this.PRI_oTxtBracket = new TextBox();
            this.PRI_oLblBracket = new Label();
            this.PRI_oTxtBuyOrSell = new TextBox();
            this.PRI_oTxtOrderDuration = new TextBox();
            this.PRI_oTxtAccountId = new TextBox();
            this.PRI_oTxtOrderPrice = new TextBox();
            this.PRI_oTxtOrderSize = new TextBox();
            this.PRI_oTxtOrderType = new TextBox();
            this.PRI_oTxtContract = new TextBox();
            this.PRI_oTxtProduct = new TextBox();
            this.PRI_oLblExchange = new TextBox();
            this.PRI_oLblBuyOrSellCap = new Label();
            this.PRI_oLblOrderDurationCap = new Label();
            this.PRI_oLblAccountIdCap = new Label();
            this.PRI_oLblOrderPriceCap = new Label();
            this.PRI_oLblOrderSizeCap = new Label();
            this.PRI_oLblOrderTypeCap = new Label();
            this.PRI_oLblContractCap = new Label();
            this.PRI_oLblProductCap = new Label();
            this.PRI_oLblExchangeCap = new Label();
            this.PRI_oBnOK = new Button();
            this.PRI_oBnCancel = new Button();
            this.PRI_oPnlCorrection = new Panel();

            this.PRI_oGpMainGrpBox.SuspendLayout();
            this.PRI_oPnlCorrection.SuspendLayout();
            this.SuspendLayout();
			// 
			// grpMainGroupBox
			// 
            this.PRI_oGpMainGrpBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtRoute);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblRoute);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtVenue);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblVenue);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblMaxShowQty);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblMaxShowQtyCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtBracket);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblBracket);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtBuyOrSell);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtOrderDuration);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtAccountId);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtOrderPrice);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtOrderSize);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtOrderType);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtContract);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oTxtProduct);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblExchange);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblBuyOrSellCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblOrderDurationCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblAccountIdCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblOrderPriceCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblOrderSizeCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblOrderTypeCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblContractCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblProductCap);
            this.PRI_oGpMainGrpBox.Controls.Add(this.PRI_oLblExchangeCap);
            this.PRI_oGpMainGrpBox.FlatStyle = FlatStyle.System;
            this.PRI_oGpMainGrpBox.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oGpMainGrpBox.Location = new Point(0, -8);
            this.PRI_oGpMainGrpBox.Name = "PRI_oGpMainGrpBox";
            this.PRI_oGpMainGrpBox.Size = new Size(256, 261);
            this.PRI_oGpMainGrpBox.TabIndex = 0;
            this.PRI_oGpMainGrpBox.TabStop = false;
            // 
            // lblRouteValue
            // 
            this.PRI_oTxtRoute.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtRoute.BorderStyle = BorderStyle.None;
            this.PRI_oTxtRoute.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtRoute.Location = new Point(84, 240);
            this.PRI_oTxtRoute.Multiline = true;
            this.PRI_oTxtRoute.Name = "PRI_oTxtRoute";
            this.PRI_oTxtRoute.ReadOnly = true;
            this.PRI_oTxtRoute.Size = new Size(150, 20);
            this.PRI_oTxtRoute.TabIndex = 54;
            this.PRI_oTxtRoute.TabStop = false;
            // 
            // lblRoute
            // 
            this.PRI_oLblRoute.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblRoute.Location = new Point(3, 240);
            this.PRI_oLblRoute.Name = "PRI_oLblRoute";
            this.PRI_oLblRoute.Size = new Size(82, 14);
            this.PRI_oLblRoute.TabIndex = 53;
            this.PRI_oLblRoute.Text = "Trade Route";
            this.PRI_oLblRoute.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblVenueValue
            // 
            this.PRI_oTxtVenue.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtVenue.BorderStyle = BorderStyle.None;
            this.PRI_oTxtVenue.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtVenue.Location = new Point(88, 222);
            this.PRI_oTxtVenue.Multiline = true;
            this.PRI_oTxtVenue.Name = "PRI_oTxtVenue";
            this.PRI_oTxtVenue.ReadOnly = true;
            this.PRI_oTxtVenue.Size = new Size(150, 20);
            this.PRI_oTxtVenue.TabIndex = 52;
            this.PRI_oTxtVenue.TabStop = false;
            // 
            // lblVenue
            // 
            this.PRI_oLblVenue.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblVenue.Location = new Point(2, 222);
            this.PRI_oLblVenue.Name = "PRI_oLblVenue";
            this.PRI_oLblVenue.Size = new Size(82, 14);
            this.PRI_oLblVenue.TabIndex = 51;
            this.PRI_oLblVenue.Text = "Trading Venue";
            this.PRI_oLblVenue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblMaxShowQtyValue
            // 
            this.PRI_oLblMaxShowQty.BackColor = System.Drawing.Color.Pink;
            this.PRI_oLblMaxShowQty.BorderStyle = BorderStyle.None;
            this.PRI_oLblMaxShowQty.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblMaxShowQty.Location = new Point(88, 128);
            this.PRI_oLblMaxShowQty.Multiline = true;
            this.PRI_oLblMaxShowQty.Name = "PRI_oLblMaxShowQty";
            this.PRI_oLblMaxShowQty.ReadOnly = true;
            this.PRI_oLblMaxShowQty.Size = new Size(120, 20);
            this.PRI_oLblMaxShowQty.TabIndex = 50;
            this.PRI_oLblMaxShowQty.TabStop = false;
            // 
            // lblMaxShowQty
            // 
            this.PRI_oLblMaxShowQtyCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblMaxShowQtyCap.Location = new Point(2, 128);
            this.PRI_oLblMaxShowQtyCap.Name = "PRI_oLblMaxShowQtyCap";
            this.PRI_oLblMaxShowQtyCap.Size = new Size(82, 14);
            this.PRI_oLblMaxShowQtyCap.TabIndex = 49;
            this.PRI_oLblMaxShowQtyCap.Text = "Max Show Qty";
            this.PRI_oLblMaxShowQtyCap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtBracket
            // 
            this.PRI_oTxtBracket.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtBracket.BorderStyle = BorderStyle.None;
            this.PRI_oTxtBracket.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtBracket.Location = new Point(88, 204);
            this.PRI_oTxtBracket.Multiline = true;
            this.PRI_oTxtBracket.Name = "PRI_oTxtBracket";
            this.PRI_oTxtBracket.ReadOnly = true;
            this.PRI_oTxtBracket.Size = new Size(150, 20);
            this.PRI_oTxtBracket.TabIndex = 48;
            this.PRI_oTxtBracket.TabStop = false;
            // 
            // lblBracket
            // 
            this.PRI_oLblBracket.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblBracket.Location = new Point(2, 204);
            this.PRI_oLblBracket.Name = "PRI_oLblBracket";
            this.PRI_oLblBracket.Size = new Size(82, 14);
            this.PRI_oLblBracket.TabIndex = 47;
            this.PRI_oLblBracket.Text = "Bracket";
            this.PRI_oLblBracket.TextAlign = ContentAlignment.MiddleRight;
			// 
			// txtBuyOrSell
			// 
            this.PRI_oTxtBuyOrSell.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtBuyOrSell.BorderStyle = BorderStyle.None;
            this.PRI_oTxtBuyOrSell.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtBuyOrSell.Location = new Point(88, 90);
            this.PRI_oTxtBuyOrSell.Multiline = true;
            this.PRI_oTxtBuyOrSell.Name = "PRI_oTxtBuyOrSell";
            this.PRI_oTxtBuyOrSell.ReadOnly = true;
            this.PRI_oTxtBuyOrSell.Size = new Size(124, 20);
            this.PRI_oTxtBuyOrSell.TabIndex = 46;
            this.PRI_oTxtBuyOrSell.TabStop = false;
			// 
			// txtOrderDuration
			// 
            this.PRI_oTxtOrderDuration.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtOrderDuration.BorderStyle = BorderStyle.None;
            this.PRI_oTxtOrderDuration.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderDuration.Location = new Point(88, 184);
            this.PRI_oTxtOrderDuration.Multiline = true;
            this.PRI_oTxtOrderDuration.Name = "PRI_oTxtOrderDuration";
            this.PRI_oTxtOrderDuration.ReadOnly = true;
            this.PRI_oTxtOrderDuration.Size = new Size(132, 20);
            this.PRI_oTxtOrderDuration.TabIndex = 44;
            this.PRI_oTxtOrderDuration.TabStop = false;
			// 
			// txtAcctID
			// 
            this.PRI_oTxtAccountId.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtAccountId.BorderStyle = BorderStyle.None;
            this.PRI_oTxtAccountId.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtAccountId.Location = new Point(88, 166);
            this.PRI_oTxtAccountId.Multiline = true;
            this.PRI_oTxtAccountId.Name = "PRI_oTxtAccountId";
            this.PRI_oTxtAccountId.ReadOnly = true;
            this.PRI_oTxtAccountId.Size = new Size(156, 20);
            this.PRI_oTxtAccountId.TabIndex = 43;
            this.PRI_oTxtAccountId.TabStop = false;
			// 
			// txtOrderPrice
			// 
            this.PRI_oTxtOrderPrice.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtOrderPrice.BorderStyle = BorderStyle.None;
            this.PRI_oTxtOrderPrice.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderPrice.Location = new Point(88, 146);
            this.PRI_oTxtOrderPrice.Multiline = true;
            this.PRI_oTxtOrderPrice.Name = "PRI_oTxtOrderPrice";
            this.PRI_oTxtOrderPrice.ReadOnly = true;
            this.PRI_oTxtOrderPrice.Size = new Size(132, 20);
            this.PRI_oTxtOrderPrice.TabIndex = 42;
            this.PRI_oTxtOrderPrice.TabStop = false;
			// 
			// txtOrderSize
			// 
            this.PRI_oTxtOrderSize.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtOrderSize.BorderStyle = BorderStyle.None;
            this.PRI_oTxtOrderSize.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderSize.Location = new Point(88, 108);
            this.PRI_oTxtOrderSize.Multiline = true;
            this.PRI_oTxtOrderSize.Name = "PRI_oTxtOrderSize";
            this.PRI_oTxtOrderSize.ReadOnly = true;
            this.PRI_oTxtOrderSize.Size = new Size(120, 20);
            this.PRI_oTxtOrderSize.TabIndex = 41;
            this.PRI_oTxtOrderSize.TabStop = false;
			// 
			// txtOrderType
			// 
            this.PRI_oTxtOrderType.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtOrderType.BorderStyle = BorderStyle.None;
            this.PRI_oTxtOrderType.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOrderType.Location = new Point(88, 70);
            this.PRI_oTxtOrderType.Multiline = true;
            this.PRI_oTxtOrderType.Name = "PRI_oTxtOrderType";
            this.PRI_oTxtOrderType.ReadOnly = true;
            this.PRI_oTxtOrderType.Size = new Size(124, 20);
            this.PRI_oTxtOrderType.TabIndex = 40;
            this.PRI_oTxtOrderType.TabStop = false;
			// 
			// txtContract
			// 
            this.PRI_oTxtContract.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtContract.BorderStyle = BorderStyle.None;
            this.PRI_oTxtContract.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtContract.Location = new Point(88, 52);
            this.PRI_oTxtContract.Multiline = true;
            this.PRI_oTxtContract.Name = "PRI_oTxtContract";
            this.PRI_oTxtContract.ReadOnly = true;
            this.PRI_oTxtContract.Size = new Size(156, 20);
            this.PRI_oTxtContract.TabIndex = 39;
            this.PRI_oTxtContract.TabStop = false;
			// 
			// txtProduct
			// 
            this.PRI_oTxtProduct.BackColor = System.Drawing.Color.Pink;
            this.PRI_oTxtProduct.BorderStyle = BorderStyle.None;
            this.PRI_oTxtProduct.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtProduct.Location = new Point(88, 32);
            this.PRI_oTxtProduct.Multiline = true;
            this.PRI_oTxtProduct.Name = "PRI_oTxtProduct";
            this.PRI_oTxtProduct.ReadOnly = true;
            this.PRI_oTxtProduct.Size = new Size(154, 20);
            this.PRI_oTxtProduct.TabIndex = 38;
            this.PRI_oTxtProduct.TabStop = false;
			// 
			// txtExchange
			// 
            this.PRI_oLblExchange.BackColor = System.Drawing.Color.Pink;
            this.PRI_oLblExchange.BorderStyle = BorderStyle.None;
            this.PRI_oLblExchange.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblExchange.Location = new Point(88, 14);
            this.PRI_oLblExchange.Multiline = true;
            this.PRI_oLblExchange.Name = "PRI_oLblExchange";
            this.PRI_oLblExchange.ReadOnly = true;
            this.PRI_oLblExchange.Size = new Size(146, 20);
            this.PRI_oLblExchange.TabIndex = 37;
            this.PRI_oLblExchange.TabStop = false;
			// 
			// lblBuyOrSell
			// 
            this.PRI_oLblBuyOrSellCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblBuyOrSellCap.Location = new Point(2, 90);
            this.PRI_oLblBuyOrSellCap.Name = "PRI_oLblBuyOrSellCap";
            this.PRI_oLblBuyOrSellCap.Size = new Size(82, 14);
            this.PRI_oLblBuyOrSellCap.TabIndex = 45;
            this.PRI_oLblBuyOrSellCap.Text = "Trans";
            this.PRI_oLblBuyOrSellCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblDuration
			// 
            this.PRI_oLblOrderDurationCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderDurationCap.Location = new Point(2, 184);
            this.PRI_oLblOrderDurationCap.Name = "PRI_oLblOrderDurationCap";
            this.PRI_oLblOrderDurationCap.Size = new Size(82, 14);
            this.PRI_oLblOrderDurationCap.TabIndex = 36;
            this.PRI_oLblOrderDurationCap.Text = "Duration";
            this.PRI_oLblOrderDurationCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblAcctId
			// 
            this.PRI_oLblAccountIdCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblAccountIdCap.Location = new Point(2, 166);
            this.PRI_oLblAccountIdCap.Name = "PRI_oLblAccountIdCap";
            this.PRI_oLblAccountIdCap.Size = new Size(82, 14);
            this.PRI_oLblAccountIdCap.TabIndex = 22;
            this.PRI_oLblAccountIdCap.Text = "Account";
            this.PRI_oLblAccountIdCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblOrderPrice
			// 
            this.PRI_oLblOrderPriceCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderPriceCap.Location = new Point(2, 146);
            this.PRI_oLblOrderPriceCap.Name = "PRI_oLblOrderPriceCap";
            this.PRI_oLblOrderPriceCap.Size = new Size(82, 14);
            this.PRI_oLblOrderPriceCap.TabIndex = 10;
            this.PRI_oLblOrderPriceCap.Text = "Price";
            this.PRI_oLblOrderPriceCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblOrderSize
			// 
            this.PRI_oLblOrderSizeCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderSizeCap.Location = new Point(2, 108);
            this.PRI_oLblOrderSizeCap.Name = "PRI_oLblOrderSizeCap";
            this.PRI_oLblOrderSizeCap.Size = new Size(82, 14);
            this.PRI_oLblOrderSizeCap.TabIndex = 8;
            this.PRI_oLblOrderSizeCap.Text = "Qty";
            this.PRI_oLblOrderSizeCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblOrderType
			// 
            this.PRI_oLblOrderTypeCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderTypeCap.Location = new Point(2, 70);
            this.PRI_oLblOrderTypeCap.Name = "PRI_oLblOrderTypeCap";
            this.PRI_oLblOrderTypeCap.Size = new Size(82, 14);
            this.PRI_oLblOrderTypeCap.TabIndex = 6;
            this.PRI_oLblOrderTypeCap.Text = "Price Type";
            this.PRI_oLblOrderTypeCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblContract
			// 
            this.PRI_oLblContractCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblContractCap.Location = new Point(2, 52);
            this.PRI_oLblContractCap.Name = "PRI_oLblContractCap";
            this.PRI_oLblContractCap.Size = new Size(82, 14);
            this.PRI_oLblContractCap.TabIndex = 4;
            this.PRI_oLblContractCap.Text = "Symbol";
            this.PRI_oLblContractCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblProduct
			// 
            this.PRI_oLblProductCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblProductCap.Location = new Point(2, 32);
            this.PRI_oLblProductCap.Name = "PRI_oLblProductCap";
            this.PRI_oLblProductCap.Size = new Size(82, 14);
            this.PRI_oLblProductCap.TabIndex = 2;
            this.PRI_oLblProductCap.Text = "Product";
            this.PRI_oLblProductCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblExchange
			// 
            this.PRI_oLblExchangeCap.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oLblExchangeCap.Location = new Point(2, 14);
            this.PRI_oLblExchangeCap.Name = "PRI_oLblExchangeCap";
            this.PRI_oLblExchangeCap.Size = new Size(82, 14);
            this.PRI_oLblExchangeCap.TabIndex = 0;
            this.PRI_oLblExchangeCap.Text = "Exchange";
            this.PRI_oLblExchangeCap.TextAlign = ContentAlignment.MiddleRight;
			// 
			// btnOk
			// 
            this.PRI_oBnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.PRI_oBnOK.FlatStyle = FlatStyle.System;
            this.PRI_oBnOK.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oBnOK.Location = new Point(146, 261);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Size = new Size(56, 20);
            this.PRI_oBnOK.TabIndex = 12;
            this.PRI_oBnOK.Text = "&OK";
            this.PRI_oBnOK.Click += new EventHandler(this.BnOkClick);
            // 
            // btnCancel
            // 
            this.PRI_oBnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = FlatStyle.System;
            this.PRI_oBnCancel.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oBnCancel.Location = new Point(204, 261);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new Size(56, 20);
            this.PRI_oBnCancel.TabIndex = 13;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new EventHandler(this.PRI_oBtCancelClick);
            // 
            // pnlCorrection
            // 
            this.PRI_oPnlCorrection.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            this.PRI_oPnlCorrection.Controls.Add(this.PRI_oGpMainGrpBox);
            this.PRI_oPnlCorrection.Location = new Point(4, 4);
            this.PRI_oPnlCorrection.Name = "PRI_oPnlCorrection";
            this.PRI_oPnlCorrection.Size = new Size(256, 255);
            this.PRI_oPnlCorrection.TabIndex = 14;
            // 
			// ConfirmOrder
			// 
            this.AcceptButton = this.PRI_oBnOK;
            this.BackColor = System.Drawing.Color.Pink;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new Size(264, 285);
            this.Controls.Add(this.PRI_oPnlCorrection);
            this.Controls.Add(this.PRI_oBnCancel);
            this.Controls.Add(this.PRI_oBnOK);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "ConfirmOrder";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Confirm Order";

            this.PRI_oGpMainGrpBox.ResumeLayout(false);
            this.PRI_oGpMainGrpBox.PerformLayout();
            this.PRI_oPnlCorrection.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Event handler for the Click event of the PRI_oBnOK button.
        /// Place Order and close the window.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="oArgs"></param>
        protected void BnOkClick(Object oSender, EventArgs oArgs)
        {
            // PlaceOrder reports refusals as messages and returns null instead of throwing.
            // Because of that, Close runs whether or not an order was actually built.
            try
            {
                this.PlaceOrder();
                this.Close();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Calculates the order quantity and calls the PlaceOrder2() function.
        /// </summary>
        /// 
        public String PlaceOrder(MnmStorage oStore = null)
        {
            // Checks the quantity and the sell-short rule, then passes the size and oStore on to
            // PlaceOrder2. It returns the new order ID, or null on any refusal or error.
            try
            {
                String sExch, sContract;
                sExch = String.Empty;
                sContract = String.Empty;

                decimal mQty;

                // The size comes from the Tag that initialize sets, not from the displayed text. A
                // missing Tag and a size of zero or less are refused with the same message.
                if (this.PRI_oTxtOrderSize.Tag != null)
                {
                    mQty = (decimal)this.PRI_oTxtOrderSize.Tag;

                    if (mQty <= decimal.Zero)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        return null;
                    }
                }
                else
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    return null;
                }


                // A GetAPIVolume result of "0" is taken to mean the size is below the contract's
                // minimum quantity.
                if (MarketDataStore.GetAPIVolume(PRI_sToken, mQty.ToString(), false) == "0")
                {
                    AppMain.pMessage("Qty is less than the order minimum quantity");
                    return null;
                }

                // Runs only for sells. Note that the check is given the displayed size text, not
                // the decimal Tag.
                if (!PRI_bIsBuy)
                {
                    EquitySell oSellOptn;
                    oSellOptn = EZPlaceOrder.CanApplySellShort("Sell", this.PRI_sAccKey, this.PRI_sToken, PRI_oTxtOrderSize.Text);
                    if (oSellOptn == EquitySell.Convert_Sell_To_SellShort)
                    {
                        // Changing the displayed side is what makes PlaceOrder2 map the side to
                        // "SS" later on. Any result other than a conversion or a denial leaves
                        // "Sell" unchanged.
                        PRI_oTxtBuyOrSell.Text = "Sell Short";
                    }
                    else if (oSellOptn == EquitySell.Deny_Sell)
                    {
                        AppMain.pMessage("Flatten the position before selling short");
                        return null;
                    }
                }

                return this.PlaceOrder2(mQty, oStore);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Joins side, quantity, symbol, type, price, the QTY_2 field (which PlaceOrder2 fills with
        /// the stop price) and the window name, separated by single spaces. For example, B, 100,
        /// ABC, L, 12.5, an empty stop and W1 give "B 100 ABC L 12.5  W1". On error it returns an
        /// empty string.
        /// </summary>
        public static string GetStatusText(OrderRecord oRec)
        {
            try
            {
                return oRec.Get(OrderField.S_UB_ORD_SIDE) + " " + oRec.Get(OrderField.S_UB_ORD_QTY) + " " + oRec.Get(OrderField.S_UB_SYM) + " " + oRec.Get(OrderField.S_UB_ORD_TYPE) + " " + oRec.Get(OrderField.S_UB_ORD_PRICE) + " " + oRec.Get(OrderField.S_OM_ORD_QTY_2) + " " + oRec.Get(OrderField.S_OM_WND_NAME);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        ///// <summary>
        ///// Create the order request and sends it to the CMD broker.
        ///// </summary>
        private string PlaceOrder2(decimal mQty, MnmStorage oStore = null)
        {
            // Runs the session checks first (read-only user, disconnected, restricted symbol),
            // then the max show, account, exchange, duration, template and route checks, and only
            // then fills the order fields. Each refusal shows a message and returns null, so
            // nothing is stored or sent.
            try
            {
                OrderRecord oBaseOrder;
                AccountRecord oAccount;
                MarketRecord oMarket;
                ExchangeRecord oExchange;
                string sID;
                string sToken, sExchangeToken;
                String sTransactionType;
                string sOrderType = string.Empty, sOrderPrice = string.Empty, sStopPrice = string.Empty;
                OMRequest oOMReq;
                decimal mMaxShowQty;

                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return null;
                }
                if (AppMain.PUB_oMainFrame.DisconnectTimer)
                {
                    AppMain.pMessage("Not connected");
                    return null;
                }
                if (RestrictionInfo.IsOnRestrictedList(this.PRI_oTxtContract.Text))
                {
                    AppMain.pMessage("Restricted symbol");
                    return null;
                }

                // -1 marks that no max show applies, and checks run only when the Tag is set. With
                // a size of 100, for example, a max show of 150 or 0 is refused, while 40 goes on
                // to the minimum-quantity check.
                mMaxShowQty = -1;
                if (this.PRI_oLblMaxShowQty.Tag != null)
                {
                    mMaxShowQty = (decimal)this.PRI_oLblMaxShowQty.Tag;
                    if (mMaxShowQty <= decimal.Zero)
                    {
                        AppMain.pMessage("Enter a non-zero quantity as Max Show Qty");
                        return null;
                    }

                    if (mMaxShowQty > mQty)
                    {
                        AppMain.pMessage("Max Show Qty cannot be greater than Order Size");
                        return null;
                    }

                    if (MarketDataStore.GetAPIVolume(PRI_sToken, mMaxShowQty.ToString(), false) == "0")
                    {
                        AppMain.pMessage("Max Show is less than the order minimum quantity");
                        return null;
                    }
                }

                oBaseOrder = new OrderRecord();

                // Refuses the order if the key is null or unknown. A successful Contains fills
                // oAccount, which the following lines read.
                if (!(PRI_sAccKey != null && AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccount)))
                {
                    AppMain.pMessage("No details exist for the selected account", MessageBoxIcon.Information);
                    return null;
                }

                oBaseOrder.Set(OrderField.S_UB_CLEARER, oAccount.Get(AccountField.AccountId));
                oBaseOrder.Set(OrderField.S_UB_BASKET_ID, oAccount.Get(2));
                oBaseOrder.Set(OrderField.S_OM_ACCT_NO, oAccount.Get(AccountField.AccountIb));
                oBaseOrder.Set(OrderField.S_UB_ACCT_TYPE, PRI_sAccKey);

                // The exchange lookup key is built from the FCM id, the account's IB value and the
                // displayed exchange. The exchange must be present in the exchange store.
                sExchangeToken = AppMain.generateToken(new string[] { AppMain.PUB_oLoginDetails.sFCMID, oAccount.Get(AccountField.AccountIb), PRI_oLblExchange.Text });

                if (!AppMain.PUB_oExchangeStore.Contains(sExchangeToken, out oExchange))
                {
                    AppMain.pMessage("Exchange not available");
                    return null;
                }

                if (MainFrame.IsEmpty(this.PRI_oTxtOrderDuration.Text))
                {
                    AppMain.pMessage("Invalid order duration");
                    return null;
                }

                // Runs only for account-template orders. ValidateAccTemplate returns 0 for every
                // refusal or error.
                if (PRI_bAccTemplate && ValidateAccTemplate() == 0)
                    return null;

                // ValidateRoute reports its own reason through the message callback before
                // returning false.
                if (!EZPlaceOrder.ValidateRoute(oExchange, PRI_oTxtRoute.Text, s => AppMain.pMessage(s)))
                    return null;

                oBaseOrder.Set(OrderField.S_OM_ROUTED_VENUE, PRI_oTxtRoute.Text);

                // "IOC" is sent as the duration code "OC", and every other duration text is sent
                // unchanged. The qualifier is "0" in both branches.
                switch (this.PRI_oTxtOrderDuration.Text)
                {
                    case "IOC":
                        oBaseOrder.Set(OrderField.S_UB_DURATION, "OC");
                        oBaseOrder.Set(OrderField.S_OM_ORD_QLFR, "0");
                        break;
                    default:
                        oBaseOrder.Set(OrderField.S_UB_DURATION, this.PRI_oTxtOrderDuration.Text);
                        oBaseOrder.Set(OrderField.S_OM_ORD_QLFR, "0");
                        break;
                }

                // Lets dig the exchange product-details (if any) and retieve items
                sToken = AppMain.generateToken(this.PRI_oLblExchange.Text, this.PRI_oTxtContract.Text);
                // The market lookup here uses the exchange and contract text, not PRI_sToken. When
                // the market is found, its product code is copied onto the order.
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
                {
                    string sExchProdCode;
                    sExchProdCode = oMarket.Get(MarketField.S_UB_PRODUCT_CODE);
                    oBaseOrder.Set(OrderField.S_UB_PRODUCT_CODE, sExchProdCode);
                    // Undefined Quantity / Min Quantity shares should be in integer only and not fractional value
                    if (string.IsNullOrEmpty(oMarket.Get(MarketField.S_QTY_INCRMT)) && EZPlaceOrder.HasDecimalPart(mQty))
                    {
                        AppMain.pMessage("Invalid order size: " + mQty.ToString() + "\nClear the qty and enter a whole number." );
                        return null;
                    }
                }

                // Limit and Stop Limit require a price that MainFrame.GetInAPIFormat can convert.
                // An empty conversion result refuses the order.
                if (PRI_oTxtOrderType.Text == "Limit" || PRI_oTxtOrderType.Text == "Stop Limit")
                {
                    sOrderPrice = MainFrame.GetInAPIFormat(sToken, this.PRI_oTxtOrderPrice.Text.Trim());
                    if (sOrderPrice.Length == 0)
                    {
                        AppMain.pMessage("Invalid Order Price");
                        return null;
                    }
                }

                // Maps the displayed type back to the code initialize received. Limit if Touched,
                // Market if Touched and unknown types leave sOrderType empty.
                switch (this.PRI_oTxtOrderType.Text)
                {
                    case "Limit":
                        sOrderType = "L";
                        break;
                    case "Market":
                        sOrderType = "M";
                        break;
                    case "Stop Limit":
                        sOrderType = "SLMT";
                        sStopPrice = this.PRI_sStopPrice;
                        // A trailing stop needs both a trail-by field and non-zero ticks before
                        // PopulateTrailingData copies them onto the order.
                        if (PRI_bTrailing)
                        {
                            if (string.IsNullOrEmpty(PRI_sTrField))
                            {
                                AppMain.pMessage("Select Trail By field");
                                return null;
                            }
                            if (PRI_mTrTicks == decimal.Zero)
                            {
                                AppMain.pMessage("Trail By ticks should be greater than 0");
                                return null;
                            }
                            PopulateTrailingData(oBaseOrder);
                        }
                        break;
                    case "Stop Market":
                        sOrderType = "STP";
                        sStopPrice = this.PRI_sStopPrice;
                        if (PRI_bTrailing)
                        {
                            if (string.IsNullOrEmpty(PRI_sTrField))
                            {
                                AppMain.pMessage("Select Trail By field");
                                return null;
                            }
                            if (PRI_mTrTicks == decimal.Zero)
                            {
                                AppMain.pMessage("Trail By ticks should be greater than 0");
                                return null;
                            }
                            PopulateTrailingData(oBaseOrder);
                        }
                        break;
                    // For the peg types, a price is optional and is converted only if one is
                    // shown. The order-legs field is set to "I".
                    case "Peg to NBBO Alternate Midpoint":
                        sOrderType = "PegNBBOAltMid";
                        if (this.PRI_oTxtOrderPrice.Text.Length != 0)
                        {
                            sOrderPrice = MainFrame.GetInAPIFormat(sToken, this.PRI_oTxtOrderPrice.Text.Trim());
                        }
                        oBaseOrder.Set(OrderField.S_OM_ORDER_LEGS, "I");
                        break;
                    case "Peg to NBBO Midpoint":
                        sOrderType = "PegNBBOMid";
                        if (this.PRI_oTxtOrderPrice.Text.Length != 0)
                        {
                            sOrderPrice = MainFrame.GetInAPIFormat(sToken, this.PRI_oTxtOrderPrice.Text.Trim());
                        }
                        oBaseOrder.Set(OrderField.S_OM_ORDER_LEGS, "I");
                        break;
                    case "Peg to NBBO Market":
                        sOrderType = "PegNBBOMkt";
                        if (this.PRI_oTxtOrderPrice.Text.Length != 0)
                        {
                            sOrderPrice = MainFrame.GetInAPIFormat(sToken, this.PRI_oTxtOrderPrice.Text.Trim());
                        }
                        oBaseOrder.Set(OrderField.S_OM_ORDER_LEGS, "I");
                        break;
                    case "Peg to NBBO Inside":
                        sOrderType = "PegNBBOInside";
                        if (this.PRI_oTxtOrderPrice.Text.Length != 0)
                        {
                            sOrderPrice = MainFrame.GetInAPIFormat(sToken, this.PRI_oTxtOrderPrice.Text.Trim());
                        }
                        oBaseOrder.Set(OrderField.S_OM_ORDER_LEGS, "I");
                        break;
                    case "Limit if Touched":
                    case "Market if Touched":
                        sStopPrice = this.PRI_sStopPrice;
                        break;
                    default:
                        break;
                }

                // Maps the displayed side to its code. "Sell Short" can come from the conversion
                // in PlaceOrder, and any other unknown text refuses the order.
                switch (this.PRI_oTxtBuyOrSell.Text)
                {
                    case "Buy":
                        sTransactionType = "B";
                        break;
                    case "Sell":
                        sTransactionType = "S";
                        break;
                    case @"Sell Short":
                        sTransactionType = "SS";
                        break;
                    case @"Sell Short Exempt":
                        sTransactionType = "SSE";
                        break;
                    default:
                        AppMain.pMessage("Invalid transaction type");
                        return null;
                }

                // For a market flagged as fake, the real exchange, symbol and token are sent
                // instead of the displayed ones.
                if (oMarket.IsFake())
                {
                    oBaseOrder.Set(OrderField.S_UB_EXCHANGE, oMarket.RealExchange);
                    oBaseOrder.Set(OrderField.S_UB_SYM, oMarket.RealSymbol);
                    oBaseOrder.Set(OrderField.S_UB_TOKEN, oMarket.RealToken);
                }
                else
                {
                    oBaseOrder.Set(OrderField.S_UB_EXCHANGE, this.PRI_oLblExchange.Text);
                    oBaseOrder.Set(OrderField.S_UB_SYM, this.PRI_oTxtContract.Text);
                    oBaseOrder.Set(OrderField.S_UB_TOKEN, sToken);
                }

                oBaseOrder.Set(OrderField.S_UB_ORD_SIDE, sTransactionType);
                oBaseOrder.Set(OrderField.S_UB_ORD_TYPE, sOrderType);
                oBaseOrder.Set(OrderField.S_UB_ORD_QTY, this.PRI_oTxtOrderSize.Text);
                oBaseOrder.Set(OrderField.S_UB_ORD_PRICE, sOrderPrice);

                // Only positive values are sent.
                if (this.PRI_iCancelAfter > 0)
                {
                    oBaseOrder.Set(OrderField.S_OM_CANCEL_AFTER, this.PRI_iCancelAfter.ToString());
                }
                // Market-after and market-on-reject are added only for non-Market types, and only
                // when set (above zero, or true).
                if (PRI_oTxtOrderType.Text != "Market")
                {
                    if (PRI_mMktAfter > 0)
                    {
                        oBaseOrder.Set(OrderField.S_OM_MKT_AFTER, PRI_mMktAfter.ToString());
                    }
                    if (PRI_bMktOnReject)
                    {
                        oBaseOrder.Set(OrderField.S_OM_MKT_ON_REJECT, "yes");
                    }
                }

                // Release time is added only when set. Microseconds are zero-padded, so 42 becomes
                // "000042".
                if (PRI_oReleaseAt != DateTime.MinValue)
                {
                    oBaseOrder.Set(OrderField.S_OM_RELEASE_AT_TM, OMMisc.OMgetFmtTime(PRI_oReleaseAt, 7));
                    if (PRI_iReleaseAtUs != 0)
                    {
                        oBaseOrder.Set(OrderField.S_OM_RELEASE_AT_US, PRI_iReleaseAtUs.ToString("000000"));
                    }
                }

                if (this.PRI_iCancelAfter > 0)
                {
                    oBaseOrder.Set(OrderField.S_OM_CANCEL_AFTER, this.PRI_iCancelAfter.ToString());
                }

                // The displayed max show is sent only when initialize filled it in.
                if (this.PRI_oLblMaxShowQty.Text.Length != 0)
                {
                    oBaseOrder.Set(OrderField.S_OM_ORD_MIN_QTY, this.PRI_oLblMaxShowQty.Text);
                }

                oBaseOrder.Set(OrderField.S_UB_ORD_QTY_1, this.PRI_oTxtOrderSize.Text);
                // This "0" is overwritten two lines below by the stop price, so the stop price,
                // possibly empty, is the value that remains.
                oBaseOrder.Set(OrderField.S_OM_ORD_QTY_2, "0");
                oBaseOrder.Set(OrderField.S_UB_TRADED_EXCH, this.PRI_oLblExchange.Text);
                oBaseOrder.Set(OrderField.S_OM_ORD_QTY_2, sStopPrice);
                oBaseOrder.Set(OrderField.S_UB_CONFIRMED_BY, AppMain.PUB_oLoginDetails.sUser);
                oBaseOrder.Set(OrderField.S_UB_DC_ID, AppMain.PUB_oLoginDetails.sFCMID);
                oBaseOrder.Set(OrderField.S_OM_ORIGINAL_QTY, this.PRI_oTxtOrderSize.Text);

                oBaseOrder.Set(OrderField.S_OM_USER_DATA, EZPlaceOrder.GetAPITradingVenue(this.PRI_oLblExchange.Text, this.PRI_oTxtRoute.Text, this.PRI_oTxtVenue.Text));

                // One unique ID serves as the order ID, the client order ID, the order store key
                // and the return value.
                sID = MainFrame.GetUniqueID();
                oBaseOrder.Set(OrderField.S_UB_ORD_ID, sID);
                oBaseOrder.Set(OrderField.S_OM_CLIENT_ORD_ID, sID);
                oBaseOrder.Set(OrderField.S_OM_WND_NAME, PRI_sWindowName);
                if (PRI_sUserTag != null)
                {
                    oBaseOrder.Set(OrderField.S_OM_USER_TAG, PRI_sUserTag);
                }

                // A non-null bracket must still exist among the bracket templates at send time.
                if (this.PRI_sBracket != null)
                {
                    if (!AppMain.PUB_oBracketTemplates.ContainsKey(this.PRI_sBracket))
                    {
                        AppMain.pMessage("The selected bracket template does not exist");
                        return null;
                    }
                }

                // A non-OCO order is added to the local store only when it is not a template order
                // and no oStore was passed in.
                if (!PRI_bOCO)
                {
                    oBaseOrder.Set(OrderField.S_OM_TEXT, "waiting for infrastructure acknowledgement");
                    if (!PRI_bAccTemplate && oStore == null)
                    {
                        AppMain.PUB_oOrderStore.Add(sID, oBaseOrder);
                    }
                }
                else
                {
                    oBaseOrder.Set(OrderField.S_OM_TEXT, "oco pending");
                }

                // A listener receives the finished record in place of sending it. Handlers are
                // cleared afterwards, so each listener is called at most once per initialize.
                if (this.OnOCOConfirm != null)
                {
                    OnOCOConfirm(oBaseOrder);
                    this.OnOCOConfirm = null;
                }
                else
                {
                    // Template orders go through SubmitAccTemplateOrder along with the bracket. A
                    // return value of 1 posts the status text.
                    if (PRI_bAccTemplate)
                    {
                        if (AppMain.PUB_oOmneConn.SubmitAccTemplateOrder(PRI_sAccTemplate, oBaseOrder, PRI_sBracket, PRI_bIsBracketDynamic) == 1)
                            AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", GetStatusText(oBaseOrder));
                    }
                    else
                    {
                        // Non-OCO orders are sent with the bracket, the user type, the context and
                        // oStore. A return value of 1 posts the status text.
                        if (!PRI_bOCO)
                        {
                            if (AppMain.PUB_oOmneConn.placeOrder(
                                            oBaseOrder, true,
                                            this.PRI_sBracket, this.PRI_bIsBracketDynamic, AppMain.PUB_oLoginDetails.sUserType,
                                            OrderRRStub.RqCB,
                                            this.PRI_oContext,
                                            out oOMReq, 
                                            false, oStore) == 1)
                                AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", GetStatusText(oBaseOrder));
                        }
                    }
                }

                // Clears the context so that it cannot carry over to a later order from this
                // window.
                PRI_oContext = "None";

                // The ID is returned once the record is built, whatever the send call returned.
                return sID;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Copies the trail ticks as text and maps the trail-by field name to its API form through
        /// EZPlaceOrder.GetFieldAPI.
        /// </summary>
        private void PopulateTrailingData(OrderRecord oBaseOrder)
        {
            try
            {
                if (PRI_bTrailing)
                {
                    oBaseOrder.Set(OrderField.S_OM_TRAIL_TICKS, PRI_mTrTicks.ToString());
                    oBaseOrder.Set(OrderField.S_OM_TRAIL_BY_FLD, EZPlaceOrder.GetFieldAPI(PRI_sTrField));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reapplies the buy or sell colour from the global options, which matters after those
        /// options change.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                if (PRI_bIsBuy)
                {
                    ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
                }
                else
                {
                    ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #region Set Get Methods

        /// <summary>
        /// The raw stop-price text. PlaceOrder2 copies it without conversion.
        /// </summary>
        public string StopPrice
        {
            set
            {
                PRI_sStopPrice = value;
            }
            get
            {
                return PRI_sStopPrice;
            }
        }

        /// <summary>
        /// Setter for setting the PRI_sBracket and PRI_bIsBracketDynamic.
        /// </summary>
        /// <param name="sBracket"></param>
        /// <param name="bIsDynamic"></param>
        public void SetBracket(string sBracket, bool bIsDynamic)
        {
            // Also shows the bracket name. It must be called after initialize, because initialize
            // clears the bracket.
            try
            {
                PRI_sBracket = sBracket;
                PRI_bIsBracketDynamic = bIsDynamic;
                PRI_oTxtBracket.Text = PRI_sBracket;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Passing DateTime.MinValue turns release-at off. Must be called after initialize, which
        /// resets it.
        /// </summary>
        public void SetReleaseAtTime(DateTime oReleaseAt, int iReleaseAtUs)
        {
            try
            {
                PRI_oReleaseAt = oReleaseAt;
                PRI_iReleaseAtUs = iReleaseAtUs;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Zero or a negative value turns cancel-after off. Must be called after initialize, which
        /// resets it to 0.
        /// </summary>
        public void SetCancelAfter(int iCancelAfter)
        {
            try
            {
                PRI_iCancelAfter = iCancelAfter;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Applies to the next built order only, because PlaceOrder2 resets it to "None".
        /// </summary>
        public void SetContext(object oContext)
        {
            try
            {
                PRI_oContext = oContext;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Null means no user tag is sent. Must be called after initialize, which clears it.
        /// </summary>
        public void SetUserTag(string sUserTag)
        {
            try
            {
                PRI_sUserTag = sUserTag;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns 1 when the order size is an exact multiple of the sum of the template's
        /// quantities, and 0 otherwise. For example, quantities 2, 3 and 5 total 10, so a size of
        /// 30 passes and 25 is refused.
        /// </summary>
        private int ValidateAccTemplate()
        {
            try
            {
                SortedList oAccTempList;
                AccountTemplateData oAccTempData;
                int iTotalRatio = 0;
                string sAccTempQty;

                if (PRI_sAccTemplate == null)
                {
                    AppMain.pMessage("Select an account template");
                    return 0;
                }

                if (!AppMain.PUB_oAccountTemplates.ContainsKey(PRI_sAccTemplate))
                {
                    AppMain.pMessage("Selected account template does not exist");
                    return 0;
                }

                oAccTempList = AppMain.PUB_oAccountTemplates[PRI_sAccTemplate] as SortedList;

                // Blank quantities are skipped. A non-numeric quantity throws in Convert.ToInt32,
                // and the catch turns that into 0.
                for (int i = 0; i < oAccTempList.Count; i++)
                {
                    oAccTempData = oAccTempList.GetByIndex(i) as AccountTemplateData;
                    sAccTempQty = oAccTempData[AccountTemplatePos.Quantity];

                    if (!MainFrame.IsOriginallyEmpty(sAccTempQty))
                        iTotalRatio += Convert.ToInt32(sAccTempQty);
                }

                // If every quantity is blank, the total is 0. The decimal remainder then throws
                // DivideByZeroException, which the catch also turns into 0.
                if (((decimal)PRI_oTxtOrderSize.Tag) % iTotalRatio != 0)
                {
                    AppMain.pMessage("Quantity should be a multiple of " + iTotalRatio.ToString() + " for the selected account template");
                    return 0;
                }

                return 1;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return 0;
            }
        }

        /// <summary>
        /// initialize does not reset this, so a template stays active across later orders until it
        /// is cleared with null. Clearing it does not restore the account text.
        /// </summary>
        public void SetAccountTemplate(string sAccTemplate)
        {
            try
            {
                if (sAccTemplate != null)
                {
                    PRI_sAccTemplate = sAccTemplate;
                    PRI_bAccTemplate = true;
                    this.PRI_oTxtAccountId.Text = "Template: " + PRI_sAccTemplate;
                }
                else
                {
                    PRI_sAccTemplate = null;
                    PRI_bAccTemplate = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion


		///<summary> Initialization of Variables and combo boxes</summary>
        ///<param name="sOrderType">Order Type</param>
        ///<param name="sContractToken">Contract Token</param>
        ///<param name="mOrdSize">Order Size</param>
        ///<param name="mMaxShowQty"></param>
        ///<param name="oOrdPrice"></param>
        ///<param name="sAccKey">Account ID</param>
        ///<param name="sDuration">Duration</param>
        ///<param name="bIsBuyOrder">Is this a buy order?</param>
        ///<param name="bOCO">Is this an OCO order?</param>
        public void initialize(
            String sOrderType,
            String sContractToken,
            decimal mOrdSize,
            decimal mMaxShowQty,
            decimal mMktAfter,
            bool bMktOnReject,
            String oOrdPrice,
            String sAccKey,
            String sDuration,
            bool bIsBuyOrder,
            bool bOCO,
            String sVenue,
            String sRoute,
            bool bTrailing,
            String sTrField,
            decimal mTrTicks,
            String sWindowName
            )
		{
			// Resets the per-order options before filling the boxes. If the market token is
			// unknown, the thrown exception is caught here, so the boxes keep whatever they held
			// before.
			try
			{
                PRI_bOCO = bOCO;
                PRI_bIsBuy = bIsBuyOrder;
                PRI_sAccKey = sAccKey;
				PRI_sToken = sContractToken;
                this.PRI_sBracket = null;
                this.PRI_iCancelAfter = 0;
                this.PRI_oReleaseAt = DateTime.MinValue;
                this.PRI_iReleaseAtUs = 0;
                this.PRI_sUserTag = null;
                this.PRI_oTxtBracket.Text = string.Empty;
                PRI_oTxtVenue.Text = sVenue;
                PRI_bTrailing = bTrailing;
                PRI_sTrField = sTrField;
                PRI_mTrTicks = mTrTicks;
                PRI_mMktAfter = mMktAfter;
                PRI_bMktOnReject = bMktOnReject;
                PRI_sWindowName = sWindowName;
                PRI_oContext = "None";

                MarketRecord oMarket;
                if (!AppMain.PUB_oMarketStore.Contains(sContractToken, out oMarket))
                {
                    throw new Exception("Wrong Token passed into PlaceOrderwindow");
                }

                // OCO windows only change their title. Other orders request reference data for the
                // contract.
                if (PRI_bOCO)
                {
                    this.Text = "Confirm OCO Order";                    
                }
                else
                {
                    AppMain.PUB_oOmneConn.RqLoadRefData(sContractToken);
                }

                this.PRI_oLblExchange.Text = oMarket.Get(MarketField.S_EXCH);
                this.PRI_oTxtOrderDuration.Text = sDuration;
                this.PRI_oTxtRoute.Text = sRoute;

                this.PRI_oTxtProduct.Text = oMarket.Get(MarketField.S_UB_PRODUCT_CODE);
                this.PRI_oTxtOrderSize.Text = mOrdSize.ToString();
                // The decimal Tag is what PlaceOrder and ValidateAccTemplate check. The Text is
                // what PlaceOrder2 sends.
                this.PRI_oTxtOrderSize.Tag = mOrdSize;
                this.PRI_oTxtAccountId.Text = AppMain.GetFormattedAccountId(PRI_sAccKey);
                // A template set before initialize overrides the displayed account.
                if (PRI_bAccTemplate)
                {
                    this.PRI_oTxtAccountId.Text = "Template: " + PRI_sAccTemplate;
                }
                
                this.PRI_oTxtContract.Text = oMarket.Get(MarketField.S_SYMBOL);

                if (bIsBuyOrder)
                {
                    ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
                    this.PRI_oTxtBuyOrSell.Text = "Buy";
                }
                else
                {
                    ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
                    this.PRI_oTxtBuyOrSell.Text = "Sell";
                }

                // Cleared first so that IOC, FOK or a negative value such as -1 leaves no max
                // show. A value of zero is kept and later refused by PlaceOrder2.
                this.PRI_oLblMaxShowQty.Text = null;
                this.PRI_oLblMaxShowQty.Tag = null;

                if (sDuration != "IOC" && sDuration != "FOK")
                {
                    if (mMaxShowQty >= decimal.Zero)
                    {
                        this.PRI_oLblMaxShowQty.Text = mMaxShowQty.ToString();
                        this.PRI_oLblMaxShowQty.Tag = mMaxShowQty;
                    }
                }

                // Turns the type code into display text. A price is shown only for Limit, Stop
                // Limit and the peg types. An unknown code leaves the previous type and price text
                // as they were.
                if (sOrderType == "L")
                {
                    this.PRI_oTxtOrderType.Text = "Limit";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "M")
                {
                    this.PRI_oTxtOrderType.Text = "Market";
                    this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "SLMT")
                {
                    this.PRI_oTxtOrderType.Text = "Stop Limit";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "STP")
                {
                    this.PRI_oTxtOrderType.Text = "Stop Market";
                    this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "PegNBBOAltMid")
                {
                    this.PRI_oTxtOrderType.Text = "Peg to NBBO Alternate Midpoint";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "PegNBBOMid")
                {
                    this.PRI_oTxtOrderType.Text = "Peg to NBBO Midpoint";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "PegNBBOMkt")
                {
                    this.PRI_oTxtOrderType.Text = "Peg to NBBO Market";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
                else if (sOrderType == "PegNBBOInside")
                {
                    this.PRI_oTxtOrderType.Text = "Peg to NBBO Inside";
                    if (!MainFrame.IsEmpty(oOrdPrice))
                        this.PRI_oTxtOrderPrice.Text = oOrdPrice;
                    else
                        this.PRI_oTxtOrderPrice.Text = string.Empty;
                }
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return;
			}
		}

		/// <summary>
		/// Sets the form background and the background of each TextBox directly inside the group
		/// box.
		/// </summary>
		private void ApplyColor(Color oColor)
		{
			try
			{
				this.BackColor = oColor;

				foreach (Control oControl in this.PRI_oGpMainGrpBox.Controls)
				{
					if (oControl is TextBox)
					{
						oControl.BackColor = oColor;
					}
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return;
			}
		}

		/// <summary>
		/// Hides the window without closing it, so the instance and its fields remain. A later
		/// initialize resets the per-order options.
		/// </summary>
		private void PRI_oBtCancelClick(object oSender, EventArgs oArgs)
		{
            this.Hide();
		}
    } // public class ConfirmOrder
} // namespace com.welteno.gallero
