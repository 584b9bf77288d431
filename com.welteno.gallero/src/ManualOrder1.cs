/*
 * Lets the user enter a manual fill against a position and send it as a new order record. Choosing
 * an exchange fills products from the market store, a product fills contracts through a filtered
 * store query, and a contract sets a default price and the quote boxes. Both price controls are
 * DomainUpDown lists laid out as FIRST, price, LAST, ZERO, EMPTY, and DuSelectedItemChanged turns
 * a marker selection into a one-tick step, a zero price or a blank. On Enter, validateOrder checks
 * the fields and asks for confirmation, then BnPlaceOrderClick builds the record, stores it and
 * sends it, keeping the request handle that Cancel and closing withdraw. One shared form is handed
 * out by Instance, registers with the market and account stores on load so OnGenNotify keeps
 * quotes and accounts current, and unregisters in Dispose.
 */
#region "Includes"
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using com.prideren.omne.om;
using com.prideren.omne;
using Xceed.Grid;
using Xceed.Grid.Editors;
#endregion

namespace com.welteno.gallero
{
	/// <summary>
	/// Manual-fill entry dialog, kept as a single shared instance. While it is loaded it listens to
	/// the market and account stores so quotes and the account list stay current.
	/// </summary>
	[Serializable]
	public class ManualOrder1 : KeyForm, INotification, IUpdateSettings
	{
		#region "Members"
		private ComboBoxEx PRI_oCbOrderType;
		private System.Windows.Forms.Button PRI_oBnCancel;
		private System.Windows.Forms.RadioButton PRI_oRdSell;
		private System.Windows.Forms.RadioButton PRI_oRdBuy;
		private System.Windows.Forms.TextBox PRI_oTxtAskSizeVal;
		private System.Windows.Forms.TextBox PRI_oTxtBidSizeVal;
		private System.Windows.Forms.TextBox PRI_oTxtAskPriceVal;
		private System.Windows.Forms.TextBox PRI_oTxtBidPriceVal;
		private System.Windows.Forms.TextBox PRI_oTxtLTPVal;
		private System.Windows.Forms.Label PRI_oLblLTP;
		private System.Windows.Forms.Label PRI_oLblAskSize;
		private System.Windows.Forms.Label PRI_oLblAskPrice;
		private System.Windows.Forms.Label PRI_oLblBidSize;
		private System.Windows.Forms.Label PRI_oLblBidPrice;
		private System.Windows.Forms.Label PRI_oLblOrdDur;
		private System.Windows.Forms.Label PRI_oLblAccId;
		private System.Windows.Forms.Label PRI_oLblStopPrice;
		private System.Windows.Forms.Label PRI_oLblOrdPrice;
		private System.Windows.Forms.Label PRI_oLblOrdSize;
		private System.Windows.Forms.Label PRI_oLblOrdType;
		private System.Windows.Forms.Label PRI_oLblExpDate;
		private System.Windows.Forms.Label PRI_oLblCont;
		private System.Windows.Forms.Label PRI_oLblExch;
		private System.Windows.Forms.GroupBox PRI_oMainGrpBox;
		private ComboBoxEx PRI_oCbContract;
		/// <summary>
		/// A composite control whose DomainUpDown is reached through Dm. Reading, filling and
		/// selecting the price go through Dm, while Enabled, Select and Focus act on the wrapper.
		/// </summary>
		private Domain PRI_oDuOrderPrice;
		/// <summary>
		/// Gets the same marker layout as the order price. BnPlaceOrderClick takes no value from
		/// it: the trigger price it writes is always an empty string.
		/// </summary>
		private DomainUpDownEx PRI_oDuStopPrice;
		private ComboBoxEx PRI_oCbProduct;
		private ComboBoxEx PRI_oCbExchange;
		private System.Windows.Forms.Button PRI_oBnPlaceOrder;
		/// <summary>
		/// Composite size control whose inner numeric part is Nm. InitEvents hooks Nm.ValueChanged,
		/// and validateOrder accepts only a Value above zero.
		/// </summary>
		private Numeric PRI_oNuOrderSize;
		private ComboBoxEx PRI_oCbOrderDuration;
		private ComboBoxEx PRI_oCbAccounts;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label PRI_oLblComment;
		private System.Windows.Forms.TextBox PRI_oTxtComment;
		private System.Windows.Forms.Panel PRI_oPnlCorrection;
		

		#endregion
		#region "Data Members"
		/// <summary>
		/// Maps the account text shown in the combo back to the account store key, and back again
		/// when the list is refreshed.
		/// </summary>
		protected AccountCombo PRI_oComboVals = new AccountCombo();
		private bool PRI_bNewOrder; // If false means it is a modify Order.
		/// <summary>
		/// Shown in the window title by modifyOrderControls. No other shown member reads it.
		/// </summary>
		public string PUB_sCurrOrdId;
		/// <summary>
		/// Filled through the out parameter of placeOrder. BnCancelClick and FrmClosing pass it to
		/// removeINTRequest when it is set, and it is not cleared afterwards, so it always refers
		/// to the most recent send.
		/// </summary>
		private OMRequest PRI_oRequest;
		#endregion

		#region "Constructor"
		/// <summary>
		/// The form that Instance hands out. Dispose sets it back to null, which is the only way a
		/// new form gets built.
		/// </summary>
		public static ManualOrder1 PRI_oInstance;

		/// <summary>
		/// Builds the controls, adds the marker items to the order price, then resets to a blank
		/// buy entry. If any step throws, the exception is logged and the form is left partly set
		/// up.
		/// </summary>
		public ManualOrder1()
		{
			try
			{
				InitializeComponent();
				// Must follow InitializeComponent, because it hooks the size and price controls
				// created there.
				InitEvents();
				IconForm.SetIcon(this);
				// Set before RefreshControls so the form starts in new-order mode whether or not
				// it is created through Instance.
				IsNewOrder = true;
				// RefreshControls calls ResetFields, which selects EMPTY on the order price. That
				// item exists only because InitEvents ran first.
				RefreshControls();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the shared form and creates it on first use or after Dispose has cleared it.
		/// Returns null only if creation throws; the exception is logged.
		/// </summary>
		public static ManualOrder1 Instance(bool bNewOrder)
		{
			try
			{
				// A closed form is detected only through Dispose clearing this field. A hidden but
				// undisposed form is returned as it is.
				if (PRI_oInstance == null)
				{
					PRI_oInstance = new ManualOrder1();
				}
				// Applied on every call, so a reused form takes the mode of the latest caller.
				PRI_oInstance.IsNewOrder = bNewOrder;
				return PRI_oInstance;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return null;
		}
		#endregion

		#region "Events"
		/// <summary>
		/// Resets fields and colour, then fills the exchange and account lists before registering
		/// with the stores. This way the first notification already finds the account combo
		/// populated.
		/// </summary>
		protected void FrmLoad(Object oSender, EventArgs oArgs)
		{
			try
			{
				ResetFields();
				// The buy colour matches RefreshControls, which checks the Buy radio.
				ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				PopulateExchanges();
				PopulateAccounts();
				// Registration happens on load; from here OnGenNotify receives market and account
				// messages until Dispose removes the form.
				AppMain.PUB_oMarketStore.AddToNotifyList(this);
				AppMain.PUB_oAccountStore.AddToNotifyList(this);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Replaces the three exchanges set in the designer with those returned for the logged-in
		/// IB id, after MainFrame.ValidateExchangeList has processed them.
		/// </summary>
		private void PopulateExchanges()
		{
			try
			{
				// If either call here throws, the catch runs before Clear, so the previous
				// exchange list stays in the combo.
				string[] oKeys = EZPlaceOrder.GetExchanges(AppMain.PUB_oLoginDetails.sIBID);
				oKeys = MainFrame.ValidateExchangeList(oKeys, true);
				// Sorted is turned off for the bulk add and back on afterwards, so the combo sorts
				// once when the flag flips instead of on each insert.
				PRI_oCbExchange.Sorted = false;
				PRI_oCbExchange.Items.Clear();
				PRI_oCbExchange.Items.AddRange(oKeys);
				PRI_oCbExchange.Sorted = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Unregisters from both stores before disposal so no notification reaches a disposed form.
		/// Clearing PRI_oInstance makes the next Instance call build a new form.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// If either removal throws, the catch skips every later step, including clearing
				// PRI_oInstance and calling base.Dispose.
				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
				if (bDisposing && (components != null))
				{
					components.Dispose();
				}
				PRI_oInstance = null;
				base.Dispose(bDisposing);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		/// <summary>
		/// Layout of the form: it creates every control, attaches the change handlers that
		/// re-enable the place button, and adds the marker items to the stop price control. The
		/// order type list gets one item, "Manual Fill", and no shown code adds another. The
		/// exchange list set here is only an initial value that PopulateExchanges replaces on load.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oMainGrpBox = new GroupBoxEx();
			this.PRI_oTxtComment = new System.Windows.Forms.TextBox();
			this.PRI_oLblComment = new System.Windows.Forms.Label();
			this.PRI_oDuOrderPrice = new com.welteno.gallero.Domain();
			this.PRI_oNuOrderSize = new com.welteno.gallero.Numeric();
			this.PRI_oTxtAskSizeVal = new System.Windows.Forms.TextBox();
			this.PRI_oTxtBidSizeVal = new System.Windows.Forms.TextBox();
			this.PRI_oTxtLTPVal = new System.Windows.Forms.TextBox();
			this.PRI_oTxtAskPriceVal = new System.Windows.Forms.TextBox();
			this.PRI_oTxtBidPriceVal = new System.Windows.Forms.TextBox();
			this.PRI_oLblLTP = new System.Windows.Forms.Label();
			this.PRI_oLblAskSize = new System.Windows.Forms.Label();
			this.PRI_oLblAskPrice = new System.Windows.Forms.Label();
			this.PRI_oLblBidSize = new System.Windows.Forms.Label();
			this.PRI_oLblBidPrice = new System.Windows.Forms.Label();
			this.PRI_oCbAccounts = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblAccId = new System.Windows.Forms.Label();
			this.PRI_oLblOrdPrice = new System.Windows.Forms.Label();
			this.PRI_oLblOrdSize = new System.Windows.Forms.Label();
			this.PRI_oCbOrderType = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblOrdType = new System.Windows.Forms.Label();
			this.PRI_oCbContract = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblExpDate = new System.Windows.Forms.Label();
			this.PRI_oCbProduct = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblCont = new System.Windows.Forms.Label();
			this.PRI_oCbExchange = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblExch = new System.Windows.Forms.Label();
			this.PRI_oRdSell = new System.Windows.Forms.RadioButton();
			this.PRI_oRdBuy = new System.Windows.Forms.RadioButton();
			this.PRI_oCbOrderDuration = new com.welteno.gallero.ComboBoxEx();
			this.PRI_oLblOrdDur = new System.Windows.Forms.Label();
			this.PRI_oLblStopPrice = new System.Windows.Forms.Label();
			this.PRI_oDuStopPrice = new DomainUpDownEx();
			this.PRI_oBnPlaceOrder = new System.Windows.Forms.Button();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oPnlCorrection = new System.Windows.Forms.Panel();
			this.PRI_oMainGrpBox.SuspendLayout();
			this.PRI_oPnlCorrection.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oMainGrpBox
			// 
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtComment);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblComment);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDuOrderPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oNuOrderSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtAskSizeVal);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtBidSizeVal);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtLTPVal);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtAskPriceVal);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtBidPriceVal);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblLTP);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAskSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAskPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblBidSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblBidPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbAccounts);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAccId);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbOrderType);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdType);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbContract);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblExpDate);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbProduct);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblCont);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbExchange);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblExch);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdSell);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdBuy);
			this.PRI_oMainGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oMainGrpBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oMainGrpBox.Location = new System.Drawing.Point(2, -6);
			this.PRI_oMainGrpBox.Name = "PRI_oMainGrpBox";
			this.PRI_oMainGrpBox.Size = new System.Drawing.Size(510, 216);
			this.PRI_oMainGrpBox.TabIndex = 0;
			this.PRI_oMainGrpBox.TabStop = false;
			// 
			// PRI_oTxtComment
			// 
			this.PRI_oTxtComment.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oTxtComment.Location = new System.Drawing.Point(344, 50);
			this.PRI_oTxtComment.Multiline = true;
			this.PRI_oTxtComment.Name = "PRI_oTxtComment";
			this.PRI_oTxtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.PRI_oTxtComment.Size = new System.Drawing.Size(154, 58);
			this.PRI_oTxtComment.TabIndex = 55;
			this.PRI_oTxtComment.Text = "";
			this.PRI_oTxtComment.Visible = false;
			// 
			// PRI_oLblComment
			// 
			this.PRI_oLblComment.AutoSize = true;
			this.PRI_oLblComment.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblComment.Location = new System.Drawing.Point(284, 54);
			this.PRI_oLblComment.Name = "PRI_oLblComment";
			this.PRI_oLblComment.Size = new System.Drawing.Size(53, 16);
			this.PRI_oLblComment.TabIndex = 54;
			this.PRI_oLblComment.Text = "Comment";
			this.PRI_oLblComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PRI_oLblComment.Visible = false;
			// 
			// PRI_oDuOrderPrice
			// 
			this.PRI_oDuOrderPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuOrderPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuOrderPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuOrderPrice.Location = new System.Drawing.Point(104, 190);
			this.PRI_oDuOrderPrice.Name = "PRI_oDuOrderPrice";
			this.PRI_oDuOrderPrice.ReadOnly = false;
			this.PRI_oDuOrderPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuOrderPrice.Size = new System.Drawing.Size(150, 20);
			this.PRI_oDuOrderPrice.TabIndex = 7;
			// 
			// PRI_oNuOrderSize
			// 
			this.PRI_oNuOrderSize.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNuOrderSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNuOrderSize.HandleMouseEnter = false;
			this.PRI_oNuOrderSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNuOrderSize.Location = new System.Drawing.Point(104, 170);
			this.PRI_oNuOrderSize.Name = "PRI_oNuOrderSize";
			this.PRI_oNuOrderSize.ReadOnly = false;
			this.PRI_oNuOrderSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNuOrderSize.Size = new System.Drawing.Size(150, 20);
			this.PRI_oNuOrderSize.TabIndex = 6;
			this.PRI_oNuOrderSize.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// PRI_oTxtAskSizeVal
			// 
			this.PRI_oTxtAskSizeVal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.PRI_oTxtAskSizeVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtAskSizeVal.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtAskSizeVal.Location = new System.Drawing.Point(348, 134);
			this.PRI_oTxtAskSizeVal.Name = "PRI_oTxtAskSizeVal";
			this.PRI_oTxtAskSizeVal.ReadOnly = true;
			this.PRI_oTxtAskSizeVal.Size = new System.Drawing.Size(76, 11);
			this.PRI_oTxtAskSizeVal.TabIndex = 53;
			this.PRI_oTxtAskSizeVal.TabStop = false;
			this.PRI_oTxtAskSizeVal.Tag = "";
			this.PRI_oTxtAskSizeVal.Text = "";
			// 
			// PRI_oTxtBidSizeVal
			// 
			this.PRI_oTxtBidSizeVal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.PRI_oTxtBidSizeVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtBidSizeVal.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtBidSizeVal.Location = new System.Drawing.Point(348, 116);
			this.PRI_oTxtBidSizeVal.Name = "PRI_oTxtBidSizeVal";
			this.PRI_oTxtBidSizeVal.ReadOnly = true;
			this.PRI_oTxtBidSizeVal.Size = new System.Drawing.Size(76, 11);
			this.PRI_oTxtBidSizeVal.TabIndex = 52;
			this.PRI_oTxtBidSizeVal.TabStop = false;
			this.PRI_oTxtBidSizeVal.Text = "";
			// 
			// PRI_oTxtLTPVal
			// 
			this.PRI_oTxtLTPVal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.PRI_oTxtLTPVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtLTPVal.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtLTPVal.Location = new System.Drawing.Point(348, 192);
			this.PRI_oTxtLTPVal.Name = "PRI_oTxtLTPVal";
			this.PRI_oTxtLTPVal.ReadOnly = true;
			this.PRI_oTxtLTPVal.Size = new System.Drawing.Size(76, 11);
			this.PRI_oTxtLTPVal.TabIndex = 51;
			this.PRI_oTxtLTPVal.TabStop = false;
			this.PRI_oTxtLTPVal.Tag = "";
			this.PRI_oTxtLTPVal.Text = "";
			// 
			// PRI_oTxtAskPriceVal
			// 
			this.PRI_oTxtAskPriceVal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.PRI_oTxtAskPriceVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtAskPriceVal.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtAskPriceVal.Location = new System.Drawing.Point(348, 172);
			this.PRI_oTxtAskPriceVal.Name = "PRI_oTxtAskPriceVal";
			this.PRI_oTxtAskPriceVal.ReadOnly = true;
			this.PRI_oTxtAskPriceVal.Size = new System.Drawing.Size(76, 11);
			this.PRI_oTxtAskPriceVal.TabIndex = 50;
			this.PRI_oTxtAskPriceVal.TabStop = false;
			this.PRI_oTxtAskPriceVal.Tag = "";
			this.PRI_oTxtAskPriceVal.Text = "";
			// 
			// PRI_oTxtBidPriceVal
			// 
			this.PRI_oTxtBidPriceVal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.PRI_oTxtBidPriceVal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtBidPriceVal.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtBidPriceVal.Location = new System.Drawing.Point(348, 154);
			this.PRI_oTxtBidPriceVal.Name = "PRI_oTxtBidPriceVal";
			this.PRI_oTxtBidPriceVal.ReadOnly = true;
			this.PRI_oTxtBidPriceVal.Size = new System.Drawing.Size(76, 11);
			this.PRI_oTxtBidPriceVal.TabIndex = 49;
			this.PRI_oTxtBidPriceVal.TabStop = false;
			this.PRI_oTxtBidPriceVal.Tag = "";
			this.PRI_oTxtBidPriceVal.Text = "";
			// 
			// PRI_oLblLTP
			// 
			this.PRI_oLblLTP.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblLTP.Location = new System.Drawing.Point(292, 190);
			this.PRI_oLblLTP.Name = "PRI_oLblLTP";
			this.PRI_oLblLTP.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblLTP.TabIndex = 48;
			this.PRI_oLblLTP.Text = "Last Price";
			this.PRI_oLblLTP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblAskSize
			// 
			this.PRI_oLblAskSize.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblAskSize.Location = new System.Drawing.Point(292, 132);
			this.PRI_oLblAskSize.Name = "PRI_oLblAskSize";
			this.PRI_oLblAskSize.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblAskSize.TabIndex = 46;
			this.PRI_oLblAskSize.Text = "Ask Size";
			this.PRI_oLblAskSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblAskPrice
			// 
			this.PRI_oLblAskPrice.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblAskPrice.Location = new System.Drawing.Point(292, 170);
			this.PRI_oLblAskPrice.Name = "PRI_oLblAskPrice";
			this.PRI_oLblAskPrice.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblAskPrice.TabIndex = 44;
			this.PRI_oLblAskPrice.Text = "Ask Price";
			this.PRI_oLblAskPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblBidSize
			// 
			this.PRI_oLblBidSize.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblBidSize.Location = new System.Drawing.Point(292, 114);
			this.PRI_oLblBidSize.Name = "PRI_oLblBidSize";
			this.PRI_oLblBidSize.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblBidSize.TabIndex = 42;
			this.PRI_oLblBidSize.Text = "Bid Size";
			this.PRI_oLblBidSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oLblBidPrice
			// 
			this.PRI_oLblBidPrice.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oLblBidPrice.Location = new System.Drawing.Point(292, 152);
			this.PRI_oLblBidPrice.Name = "PRI_oLblBidPrice";
			this.PRI_oLblBidPrice.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblBidPrice.TabIndex = 40;
			this.PRI_oLblBidPrice.Text = "Bid Price";
			this.PRI_oLblBidPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbAccounts.Location = new System.Drawing.Point(104, 74);
			this.PRI_oCbAccounts.MaxDropDownItems = 16;
			this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbAccounts.Sorted = true;
			this.PRI_oCbAccounts.TabIndex = 9;
			this.PRI_oCbAccounts.SelectedIndexChanged += new System.EventHandler(this.CbAccountSelectedIndexChanged);
			// 
			// PRI_oLblAccId
			// 
			this.PRI_oLblAccId.AutoSize = true;
			this.PRI_oLblAccId.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAccId.Location = new System.Drawing.Point(52, 80);
			this.PRI_oLblAccId.Name = "PRI_oLblAccId";
			this.PRI_oLblAccId.Size = new System.Drawing.Size(45, 16);
			this.PRI_oLblAccId.TabIndex = 22;
			this.PRI_oLblAccId.Text = "Account";
			// 
			// PRI_oLblOrdPrice
			// 
			this.PRI_oLblOrdPrice.AutoSize = true;
			this.PRI_oLblOrdPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdPrice.Location = new System.Drawing.Point(38, 192);
			this.PRI_oLblOrdPrice.Name = "PRI_oLblOrdPrice";
			this.PRI_oLblOrdPrice.Size = new System.Drawing.Size(59, 16);
			this.PRI_oLblOrdPrice.TabIndex = 10;
			this.PRI_oLblOrdPrice.Text = "Limit Price";
			// 
			// PRI_oLblOrdSize
			// 
			this.PRI_oLblOrdSize.AutoSize = true;
			this.PRI_oLblOrdSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdSize.Location = new System.Drawing.Point(40, 172);
			this.PRI_oLblOrdSize.Name = "PRI_oLblOrdSize";
			this.PRI_oLblOrdSize.Size = new System.Drawing.Size(57, 16);
			this.PRI_oLblOrdSize.TabIndex = 8;
			this.PRI_oLblOrdSize.Text = "Order Size";
			// 
			// PRI_oCbOrderType
			// 
			this.PRI_oCbOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbOrderType.Items.AddRange(new object[] {
            "Manual Fill"});
			this.PRI_oCbOrderType.Location = new System.Drawing.Point(104, 146);
			this.PRI_oCbOrderType.MaxDropDownItems = 16;
			this.PRI_oCbOrderType.Name = "PRI_oCbOrderType";
			this.PRI_oCbOrderType.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbOrderType.Sorted = true;
			this.PRI_oCbOrderType.TabIndex = 5;
			this.PRI_oCbOrderType.SelectedIndexChanged += new System.EventHandler(this.CbOrderTypeSelectedIndexChanged);
			// 
			// PRI_oLblOrdType
			// 
			this.PRI_oLblOrdType.AutoSize = true;
			this.PRI_oLblOrdType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdType.Location = new System.Drawing.Point(40, 150);
			this.PRI_oLblOrdType.Name = "PRI_oLblOrdType";
			this.PRI_oLblOrdType.Size = new System.Drawing.Size(58, 16);
			this.PRI_oLblOrdType.TabIndex = 6;
			this.PRI_oLblOrdType.Text = "Price Type";
			// 
			// PRI_oCbContract
			// 
			this.PRI_oCbContract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbContract.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbContract.Location = new System.Drawing.Point(104, 122);
			this.PRI_oCbContract.MaxDropDownItems = 16;
			this.PRI_oCbContract.Name = "PRI_oCbContract";
			this.PRI_oCbContract.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbContract.Sorted = true;
			this.PRI_oCbContract.TabIndex = 4;
			this.PRI_oCbContract.SelectedIndexChanged += new System.EventHandler(this.CbContSelectedIndexChanged);
			// 
			// PRI_oLblExpDate
			// 
			this.PRI_oLblExpDate.AutoSize = true;
			this.PRI_oLblExpDate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblExpDate.Location = new System.Drawing.Point(50, 126);
			this.PRI_oLblExpDate.Name = "PRI_oLblExpDate";
			this.PRI_oLblExpDate.Size = new System.Drawing.Size(48, 16);
			this.PRI_oLblExpDate.TabIndex = 4;
			this.PRI_oLblExpDate.Text = "Contract";
			// 
			// PRI_oCbProduct
			// 
			this.PRI_oCbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbProduct.Location = new System.Drawing.Point(104, 98);
			this.PRI_oCbProduct.MaxDropDownItems = 16;
			this.PRI_oCbProduct.Name = "PRI_oCbProduct";
			this.PRI_oCbProduct.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbProduct.Sorted = true;
			this.PRI_oCbProduct.TabIndex = 3;
			this.PRI_oCbProduct.SelectedIndexChanged += new System.EventHandler(this.CbProdSelectedIndexChanged);
			// 
			// PRI_oLblCont
			// 
			this.PRI_oLblCont.AutoSize = true;
			this.PRI_oLblCont.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblCont.Location = new System.Drawing.Point(54, 104);
			this.PRI_oLblCont.Name = "PRI_oLblCont";
			this.PRI_oLblCont.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblCont.TabIndex = 2;
			this.PRI_oLblCont.Text = "Product";
			// 
			// PRI_oCbExchange
			// 
			this.PRI_oCbExchange.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbExchange.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbExchange.Items.AddRange(new object[] {
            "CBOT",
            "CME",
            "LIFFE"});
			this.PRI_oCbExchange.Location = new System.Drawing.Point(104, 50);
			this.PRI_oCbExchange.MaxDropDownItems = 16;
			this.PRI_oCbExchange.Name = "PRI_oCbExchange";
			this.PRI_oCbExchange.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbExchange.Sorted = true;
			this.PRI_oCbExchange.TabIndex = 2;
			this.PRI_oCbExchange.SelectedIndexChanged += new System.EventHandler(this.CbExchangeSelectedIndexChanged);
			// 
			// PRI_oLblExch
			// 
			this.PRI_oLblExch.AutoSize = true;
			this.PRI_oLblExch.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblExch.Location = new System.Drawing.Point(46, 56);
			this.PRI_oLblExch.Name = "PRI_oLblExch";
			this.PRI_oLblExch.Size = new System.Drawing.Size(52, 16);
			this.PRI_oLblExch.TabIndex = 0;
			this.PRI_oLblExch.Text = "Exchange";
			// 
			// PRI_oRdSell
			// 
			this.PRI_oRdSell.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oRdSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oRdSell.Location = new System.Drawing.Point(278, 20);
			this.PRI_oRdSell.Name = "PRI_oRdSell";
			this.PRI_oRdSell.Size = new System.Drawing.Size(50, 16);
			this.PRI_oRdSell.TabIndex = 1;
			this.PRI_oRdSell.Text = "Sell";
			// 
			// PRI_oRdBuy
			// 
			this.PRI_oRdBuy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oRdBuy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oRdBuy.Location = new System.Drawing.Point(218, 20);
			this.PRI_oRdBuy.Name = "PRI_oRdBuy";
			this.PRI_oRdBuy.Size = new System.Drawing.Size(48, 16);
			this.PRI_oRdBuy.TabIndex = 0;
			this.PRI_oRdBuy.Text = "Buy";
			this.PRI_oRdBuy.CheckedChanged += new System.EventHandler(this.RdBuyCheckedChanged);
			// 
			// PRI_oCbOrderDuration
			// 
			this.PRI_oCbOrderDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbOrderDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbOrderDuration.Items.AddRange(new object[] {
            "DAY"});
			this.PRI_oCbOrderDuration.Location = new System.Drawing.Point(108, 170);
			this.PRI_oCbOrderDuration.MaxDropDownItems = 16;
			this.PRI_oCbOrderDuration.Name = "PRI_oCbOrderDuration";
			this.PRI_oCbOrderDuration.Size = new System.Drawing.Size(80, 24);
			this.PRI_oCbOrderDuration.Sorted = true;
			this.PRI_oCbOrderDuration.TabIndex = 10;
			// 
			// PRI_oLblOrdDur
			// 
			this.PRI_oLblOrdDur.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdDur.Location = new System.Drawing.Point(16, 176);
			this.PRI_oLblOrdDur.Name = "PRI_oLblOrdDur";
			this.PRI_oLblOrdDur.Size = new System.Drawing.Size(86, 16);
			this.PRI_oLblOrdDur.TabIndex = 36;
			this.PRI_oLblOrdDur.Text = "Order Duration :";
			// 
			// PRI_oLblStopPrice
			// 
			this.PRI_oLblStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblStopPrice.Location = new System.Drawing.Point(24, 194);
			this.PRI_oLblStopPrice.Name = "PRI_oLblStopPrice";
			this.PRI_oLblStopPrice.Size = new System.Drawing.Size(64, 16);
			this.PRI_oLblStopPrice.TabIndex = 12;
			this.PRI_oLblStopPrice.Text = "Stop Price :";
			// 
			// PRI_oDuStopPrice
			// 
			this.PRI_oDuStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuStopPrice.Items.Add(FIRST);
			this.PRI_oDuStopPrice.Items.Add("0");
			this.PRI_oDuStopPrice.Items.Add(LAST);
			this.PRI_oDuStopPrice.Items.Add(ZERO);
			this.PRI_oDuStopPrice.Items.Add(EMPTY);
			this.PRI_oDuStopPrice.Location = new System.Drawing.Point(96, 186);
			this.PRI_oDuStopPrice.MapPlusMinus = false;
			this.PRI_oDuStopPrice.Name = "PRI_oDuStopPrice";
			this.PRI_oDuStopPrice.TabIndex = 8;
			this.PRI_oDuStopPrice.SelectedItemChanged += new System.EventHandler(this.DuSelectedItemChanged);
			// 
			// PRI_oBnPlaceOrder
			// 
			this.PRI_oBnPlaceOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnPlaceOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnPlaceOrder.Location = new System.Drawing.Point(354, 216);
			this.PRI_oBnPlaceOrder.Name = "PRI_oBnPlaceOrder";
			this.PRI_oBnPlaceOrder.Size = new System.Drawing.Size(80, 40);
			this.PRI_oBnPlaceOrder.TabIndex = 1;
			this.PRI_oBnPlaceOrder.Text = "&Enter Manual Fill";
			this.PRI_oBnPlaceOrder.Click += new System.EventHandler(this.BnPlaceOrderClick);
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnCancel.Location = new System.Drawing.Point(436, 216);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(80, 40);
			this.PRI_oBnCancel.TabIndex = 2;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oPnlCorrection
			// 
			this.PRI_oPnlCorrection.Controls.Add(this.PRI_oMainGrpBox);
			this.PRI_oPnlCorrection.Location = new System.Drawing.Point(2, 2);
			this.PRI_oPnlCorrection.Name = "PRI_oPnlCorrection";
			this.PRI_oPnlCorrection.Size = new System.Drawing.Size(516, 210);
			this.PRI_oPnlCorrection.TabIndex = 37;
			// 
			// ManualOrder1
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(520, 260);
			this.Controls.Add(this.PRI_oPnlCorrection);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oBnPlaceOrder);
			this.Controls.Add(this.PRI_oCbOrderDuration);
			this.Controls.Add(this.PRI_oLblOrdDur);
			this.Controls.Add(this.PRI_oLblStopPrice);
			this.Controls.Add(this.PRI_oDuStopPrice);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManualOrder1";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter Manual Fill";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
			this.Load += new System.EventHandler(this.FrmLoad);
			this.PRI_oMainGrpBox.ResumeLayout(false);
			this.PRI_oPnlCorrection.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region "Events"
		/// <summary>
		/// BnPlaceOrderClick reads it: true builds a new record, and false stops with a
		/// not-supported message. Both the constructor and every Instance call set it.
		/// </summary>
		public bool IsNewOrder
		{
			get
			{
				return PRI_bNewOrder;
			}
			set
			{
				PRI_bNewOrder = value;
			}
		}

		/// <summary>
		/// Clears selections, quotes, prices and size, but leaves the product and contract lists
		/// filled. RefreshControls empties those lists itself before calling this.
		/// </summary>
		private void ResetFields()
		{
			try
			{
				// When an exchange was selected, moving to -1 raises
				// CbExchangeSelectedIndexChanged. That handler empties the product, contract and
				// duration lists.
				PRI_oCbExchange.SelectedIndex = -1;
				PRI_oCbProduct.SelectedIndex = -1;
				PRI_oCbContract.SelectedIndex = -1;
				// Index 0 is "Manual Fill", the only item the order type combo holds.
				PRI_oCbOrderType.SelectedIndex = 0;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oCbOrderDuration.SelectedIndex = -1;
				PRI_oTxtBidPriceVal.Text = string.Empty;
				PRI_oTxtAskPriceVal.Text = string.Empty;
				PRI_oTxtBidSizeVal.Text = string.Empty;
				PRI_oTxtAskSizeVal.Text = string.Empty;
				PRI_oTxtLTPVal.Text = string.Empty;
				// Selecting EMPTY fires DuSelectedItemChanged, which reduces the list to a single
				// blank item.
				PRI_oDuStopPrice.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				// A zero size fails validateOrder until the user enters a positive amount.
				PRI_oNuOrderSize.Value = 0;
				PRI_oNuOrderSize.SetDecimals(0, 1);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Hooks the inner parts of the composite size and price controls and gives the order price
		/// its marker list. The constructor calls it once, so a second call would duplicate the
		/// items.
		/// </summary>
		private void InitEvents()
		{
			try
			{
				PRI_oNuOrderSize.Nm.ValueChanged += new System.EventHandler(this.NuOrderSizeValueChanged);
				// The same item layout as the stop price control: FIRST, price, LAST, ZERO, EMPTY.
				// DuSelectedItemChanged expects the price at index 1.
				PRI_oDuOrderPrice.Dm.Items.Add(FIRST);
				PRI_oDuOrderPrice.Dm.Items.Add("0");
				PRI_oDuOrderPrice.Dm.Items.Add(LAST);
				PRI_oDuOrderPrice.Dm.Items.Add(ZERO);
				PRI_oDuOrderPrice.Dm.Items.Add(EMPTY);
				// Both price controls share DuSelectedItemChanged, which works on whichever
				// control raised the event, so markers behave the same in each.
				PRI_oDuOrderPrice.Dm.SelectedItemChanged += new System.EventHandler(DuSelectedItemChanged);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Called through IUpdateSettings. It reapplies the colour of the current side from the
		/// global options, which may have changed.
		/// </summary>
		public void UpdateSettings()
		{
			try
			{
				// The sell colour is used whenever Buy is unchecked, including when neither radio
				// is checked.
				if (PRI_oRdBuy.Checked)
				{
					ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				}
				else
				{
					ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
				}
				// Accounts are repopulated only when preferences report an account change. A
				// colour change alone leaves the list as it is.
				if (Preferences.AccountChanged)
				{
					PopulateAccounts();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the account list. PopulateAccounts keeps the current selection if its text is
		/// still present.
		/// </summary>
		protected void OnInactiveAccountsFetched()
		{
			try
			{
				PopulateAccounts();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Colours the form background and the five quote boxes together, so the whole dialog shows
		/// the side in use. The input controls keep their own colours.
		/// </summary>
		private void ApplyColor(Color oColor)
		{
			try
			{
				this.BackColor = oColor;
				PRI_oTxtAskPriceVal.BackColor = oColor;
				PRI_oTxtAskSizeVal.BackColor = oColor;
				PRI_oTxtBidPriceVal.BackColor = oColor;
				PRI_oTxtBidSizeVal.BackColor = oColor;
				PRI_oTxtLTPVal.BackColor = oColor;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Every way of closing the window ends here, including Close from BnCancelClick. The close
		/// is never cancelled, because oArgs.Cancel is not set.
		/// </summary>
		private void FrmClosing(Object oSender, CancelEventArgs oArgs)
		{
			try
			{
				// Drops any request still pending with the order connection so no callback arrives
				// for a closed form.
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns 1 when every field passes and the user confirms. Otherwise it returns 0, and
		/// also returns 0 when an exception is logged. The checks run in on-screen order and stop
		/// at the first failure.
		/// </summary>
		private int validateOrder()
		{
			try
			{
				// The account is checked through SelectedItem and the other combos through Text.
				// In these DropDownList combos, Text is blank while nothing is selected.
				if (PRI_oCbAccounts.SelectedItem == null)
				{
					AppMain.pMessage("Select an Account");
					return 0;
				}

				if (PRI_oCbExchange.Text.Length == 0)
				{
					AppMain.pMessage("Select an Exchange for the order");
					return 0;
				}

				if (PRI_oCbProduct.Text.Length == 0)
				{
					AppMain.pMessage("Select a Product for the order ");
					return 0;
				}

				if (PRI_oCbContract.Text.Length == 0)
				{
					AppMain.pMessage("Select a Contract for the order");
					return 0;
				}

				if (PRI_oCbOrderType.Text.Length == 0)
				{
					AppMain.pMessage("Select an Order Type");
					return 0;
				}

				// A price is required only while the price control is enabled. The stop-market and
				// market configurations disable it.
				if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.SelectedItem) && PRI_oDuOrderPrice.Enabled)
				{
					AppMain.pMessage("Enter the Order Price");
					return 0;
				}

				// Value is a decimal, so a negative size fails here as well as zero.
				if (PRI_oNuOrderSize.Value <= 0)
				{
					AppMain.pMessage("Enter a non-zero quantity as Order Size");
					return 0;
				}



				//Confirmation
				string sConfirmMsg = (PRI_oRdBuy.Checked ? "Buy " : "Sell ");
				// Example: Buy checked, size 5, contract X, price text 100 and account A build
				// "Buy 5 X 100 Account: A".
				sConfirmMsg = sConfirmMsg + PRI_oNuOrderSize.Value.ToString() + " ";
				sConfirmMsg = sConfirmMsg + PRI_oCbContract.SelectedItem.ToString() + " ";
				sConfirmMsg = sConfirmMsg + PRI_oDuOrderPrice.Text + " ";
				sConfirmMsg = sConfirmMsg + "Account: " + PRI_oCbAccounts.SelectedItem.ToString();
				
				// The confirmation comes last, so the user sees it only for a complete entry.
				// Choosing Cancel returns 0 with no message.
				if (AppMain.pMessage("Entering a manual fill will alter the current position.\nAre you sure you want to enter a Manual Fill?" + "\n\n" + sConfirmMsg, MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					return 0;
				}
				return 1;
			}
			catch (Exception oEx)
			{
				// An exception counts as a failed check, so BnPlaceOrderClick returns without
				// building a record.
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		/// <summary>
		/// Token of the exchange and contract last chosen. Initialize, the contract handler and the
		/// Limit branch set it, and GetDisplayTick needs it to step a price.
		/// </summary>
		private string PRI_sToken;

		/// <summary>
		/// Prefills the dialog for a known market token. If the token is not in the market store,
		/// nothing is changed.
		/// </summary>
		public void Initialize(string sToken, decimal mOrdSize, string sPrice, string sAccKey, bool bIsBuyOrder)
		{
			try
			{
				MarketRecord oMktRec;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktRec) == false)
				{
					AppMain.pMessage("Insufficient symbol information");
					return;
				}
				PRI_oNuOrderSize.Value = 0;
				PRI_sToken = sToken;
				// Clearing the exchange first makes the next assignment raise SelectedIndexChanged
				// even when the exchange is unchanged, so products are rebuilt.
				PRI_oCbExchange.SelectedIndex = -1;
				// Each selection cascades: the exchange fills products, the product fills
				// contracts, and the contract sets a default price.
				PRI_oCbExchange.SelectedItem = oMktRec.Get((int)MarketDataPositions.EXCHANGE);
				PRI_oCbProduct.SelectedItem = oMktRec.Get((int)MarketDataPositions.PRODUCT_CODE);
				PRI_oCbContract.SelectedItem = oMktRec.Get((int)MarketDataPositions.SYMBOL);
				// Account and size are set after the cascade because PopulateContractProd clears
				// the account and zeroes the size.
				PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
				PRI_oNuOrderSize.Value = mOrdSize;
				// Changing a radio also raises RdBuyCheckedChanged, which applies the same colour.
				// The explicit call covers a radio that is already checked, where no event fires.
				if (bIsBuyOrder)
				{
					PRI_oRdBuy.Checked = true;
					ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				}
				else
				{
					PRI_oRdSell.Checked = true;
					ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
				}
				// Overrides the default bid or ask price set by the cascade with the caller's
				// price.
				PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Validates the entry, converts the price, builds a new OrderRecord from the form, the
		/// exchange and account stores and the login details, then stores it under a fresh unique
		/// ID and sends it. Every failure before the store step shows a message and returns. A send
		/// result other than 1 shows nothing and leaves the place button enabled.
		/// </summary>
		private void BnPlaceOrderClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				OrderRecord oOrdForm;
				AccountRecord oAcc;
				ExchangeRecord oExch;
				MarketRecord oMarket;
                string oAccKey, oMkt, sToken, oUniqueId;
                string oPos = string.Empty;
                string oAPIPrice = string.Empty;
                string oAPIStopPrice = string.Empty;
                decimal mOrdSize = 0;
				if (validateOrder() == 0)
				{
					return;
				}
				// This is the same exchange and contract token the contract handler keeps in
				// PRI_sToken. It is used for the price conversion and the market lookup.
				sToken = AppMain.generateToken(PRI_oCbExchange.SelectedItem.ToString(), PRI_oCbContract.SelectedItem.ToString());

				// The order type combo only ever holds "Manual Fill", so this branch runs for
				// every entry made here.
				if ((PRI_oCbOrderType.Text == "Limit") || (PRI_oCbOrderType.Text == "Stop Limit") || (PRI_oCbOrderType.Text == "Manual Fill"))
				{
					// An empty result means the displayed price could not be converted, so no
					// record is built.
					oAPIPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
					if (oAPIPrice.Length == 0)
					{
						AppMain.pMessage("Invalid Order Price");
						PRI_oDuOrderPrice.Select();
						PRI_oDuOrderPrice.Focus();
						return;
					}
				}

                mOrdSize = PRI_oNuOrderSize.Value;

                // Only new orders go on. Modify is refused before anything is added to the order
                // store.
                if (IsNewOrder)
				{
					oOrdForm = new OrderRecord();
					// If the exchange is not in the store, duration, fill price and route are left
					// unset on the record.
					if (AppMain.PUB_oExchangeStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, PRI_oCbExchange.Text), out oExch))
					{
						// Only the exchange's first duration is used. If PUB_oDurations is empty,
						// indexing throws, the catch logs it, and nothing is stored.
						oOrdForm.Set((int)OrderDataPositions.ORDER_TIME_IN_FORCE, oExch.PUB_oDurations[0]);
						oOrdForm.Set((int)OrderDataPositions.AVEG_PRICE, "0");
						oOrdForm.Set((int)OrderDataPositions.ROUTE, oExch.Get(ExchangeDataPos.ORDER_ROUTE_MAN));
					}
					// The fill quantity and the original quantity written below both take the full
					// order size.
					oOrdForm.Set((int)OrderDataPositions.FILL_QTY, mOrdSize.ToString());

					// One ID serves as basket ID, entry ID and the order store key below.
					oUniqueId = MainFrame.GetUniqueID();
					oOrdForm.Set((int)OrderDataPositions.BASKET_ID, oUniqueId);
					oOrdForm.Set((int)OrderDataPositions.ORDER_ID, oUniqueId);
					oOrdForm.Set((int)OrderDataPositions.ORDER_STATUS, "waiting for infrastructure acknowledgement");
				}
				else
				{
					AppMain.pMessage("Modify order not supported");
					return;
				}

				// The product code is copied only when a market record exists for the token.
				// Otherwise that field stays unset.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
				{
					oMkt = oMarket.Get((int)MarketDataPositions.PRODUCT_CODE);
					oOrdForm.Set((int)OrderDataPositions.PRODUCT_CODE, oMkt);
				}
				// Manual Fill sets the open/close field to "E" and blanks the trigger price. Any
				// other type would leave both as the empty strings they started with.
				if (PRI_oCbOrderType.SelectedItem.ToString() == "Manual Fill")
				{
					oPos = "E";
					oAPIStopPrice = string.Empty;
				}
				// A null key means the combo text has no mapping in PRI_oComboVals.
				oAccKey = PRI_oComboVals.GetKey(PRI_oCbAccounts.SelectedItem as string);
				if (oAccKey == null || (AppMain.PUB_oAccountStore.Contains(oAccKey, out oAcc) == false))
				{
					AppMain.pMessage("No details exist for the selected account", MessageBoxIcon.Asterisk);
					return;
				}
				oOrdForm.Set((int)OrderDataPositions.EXCHANGE_CODE, PRI_oCbExchange.SelectedItem.ToString());
				oOrdForm.Set((int)OrderDataPositions.SYMBOL, PRI_oCbContract.SelectedItem.ToString());
				oOrdForm.Set((int)OrderDataPositions.SYMBOL, PRI_oCbContract.SelectedItem.ToString());
				oOrdForm.Set((int)OrderDataPositions.ORDER_BUY_SELL, PRI_oRdBuy.Checked ? "B" : "S");
				oOrdForm.Set((int)OrderDataPositions.OPEN_CLOSE, oPos);
				oOrdForm.Set((int)OrderDataPositions.ORDER_LIMIT_PRICE, oAPIPrice);
				oOrdForm.Set((int)OrderDataPositions.ORDER_ORIGINAL_QTY, mOrdSize.ToString());
				oOrdForm.Set((int)OrderDataPositions.ORDER_TRIGGER_PRICE, oAPIStopPrice);
				// The exchange name is written to the exchange order ID field as well as to the
				// exchange code.
				oOrdForm.Set((int)OrderDataPositions.EXCH_ORDER_ID, PRI_oCbExchange.SelectedItem.ToString());
				oOrdForm.Set((int)OrderDataPositions.TOKEN, sToken);
				oOrdForm.Set((int)OrderDataPositions.USER_MSG, PRI_oTxtComment.Text);
				oOrdForm.Set((int)OrderDataPositions.ACCOUNT_ID, oAcc.Get((int)AccountField.AccountId));
				oOrdForm.Set((int)OrderDataPositions.SUB_ACCOUNT, oAcc.Get(2));
				oOrdForm.Set((int)OrderDataPositions.TRADER_ID, AppMain.PUB_oLoginDetails.sUser);
				oOrdForm.Set((int)OrderDataPositions.CUSTOMER_FIRM, AppMain.PUB_oLoginDetails.sFCMID);
				oOrdForm.Set((int)OrderDataPositions.FCM_ID, oAcc.Get((int)AccountField.FcmId));

				// The record is stored before sending, so it is in the store whatever placeOrder
				// returns.
				AppMain.PUB_oOrderStore.Add(oUniqueId, oOrdForm);

				// The request handle is kept so that Cancel and closing can withdraw it.
				if (AppMain.PUB_oOmneConn.placeOrder(oOrdForm, IsNewOrder, null, true, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB, "None", out PRI_oRequest, false, null) == 1)
				{
					if (IsNewOrder)
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ");
					}
					else
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Modify Order sent. ");
					}
					// Disabled after a send to stop a second entry. Every field-change handler
					// enables the button again.
					PRI_oBnPlaceOrder.Enabled = false;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Formats a raw price with the record's tick size. Returns an empty string if formatting
		/// throws.
		/// </summary>
		private static string GetTickPrice(MarketRecord oMarketData, string oAPIPrice)
		{
			try
			{
				// Used for every quote box, so a value that cannot be formatted shows as blank
				// instead of stopping the whole update.
				return CalTick.GetInTickFormat(oMarketData, oAPIPrice);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return string.Empty;
		}

		/// <summary>
		/// Limit layout. The stop price is set to EMPTY so that no value left over from a stop type
		/// stays visible while it is locked.
		/// </summary>
		private void limitOrderConfig()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Enabled = false;
				PRI_oDuStopPrice.SelectedItem = EMPTY;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Stop limit needs both prices, so both controls end up enabled and the stop starts equal
		/// to the order price.
		/// </summary>
		private void stopLossLimitOrderConfig()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				// Copies the current order price into the stop control as its starting value.
				if (PRI_oDuOrderPrice.Dm.SelectedItem != null)
				{
					PopulatePrice(PRI_oDuStopPrice, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
				}
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Enabled = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The null check skips the copy when the order price has no selected item.
		/// </summary>
		private void stopLossMarketOrderConfig()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				if (PRI_oDuOrderPrice.Dm.SelectedItem != null)
				{
					PopulatePrice(PRI_oDuStopPrice, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
				}
				// Stop market keeps the old order price only as the stop price, then blanks and
				// locks the order price.
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = false;
				PRI_oDuStopPrice.Enabled = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void marketOrderConfig()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				// Selecting ZERO raises DuSelectedItemChanged, which rebuilds the list around "0".
				// The locked order price then reads 0, not the marker.
				PRI_oDuOrderPrice.Dm.SelectedItem = ZERO;
				PRI_oDuStopPrice.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = false;
				PRI_oDuStopPrice.Enabled = false;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Only the types named here change the control layout. Every selection re-enables the
		/// place button.
		/// </summary>
		protected void CbOrderTypeSelectedIndexChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnPlaceOrder.Enabled = true;
				if (PRI_oCbOrderType.Text == "Limit")
				{
					limitOrderConfig();
					// populatePriceVal needs both exchange and contract text to form a market
					// token. Without them the price is left as the config call set it.
					if (PRI_oCbContract.Text.Length != 0 && PRI_oCbExchange.Text.Length != 0)
					{
						populatePriceVal();
					}
					MarketRecord oCurrRec;
					// The token is stored even when no contract is chosen yet. GetDisplayTick then
					// works with a token that has no contract part.
					string sToken = AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
					PRI_sToken = sToken;
					if (AppMain.PUB_oMarketStore.Contains(sToken, out oCurrRec))
					{
						PRI_oTxtLTPVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.LAST_TRADE_PRICE));
						PRI_oTxtAskPriceVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.ASK_PRICE));
						PRI_oTxtBidPriceVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.BID_PRICE));
						// Get may return null; a missing size is shown blank.
						PRI_oTxtAskSizeVal.Text = (oCurrRec.Get((int)MarketDataPositions.ASK_SIZE) == null) ? string.Empty : oCurrRec.Get((int)MarketDataPositions.ASK_SIZE);
						PRI_oTxtBidSizeVal.Text = (oCurrRec.Get((int)MarketDataPositions.BID_SIZE) == null) ? string.Empty : oCurrRec.Get((int)MarketDataPositions.BID_SIZE);
					}
				}
				else if (PRI_oCbOrderType.Text == "Stop Limit")
				{
					stopLossLimitOrderConfig();
					if (PRI_oCbContract.Text.Length != 0 && PRI_oCbExchange.Text.Length != 0)
					{
						populatePriceVal();
					}
				}
				else if (PRI_oCbOrderType.Text == "Stop Market")
				{
					stopLossMarketOrderConfig();
					if (PRI_oCbContract.Text.Length != 0 && PRI_oCbExchange.Text.Length != 0)
					{
						populatePriceVal();
					}
				}
				else if (PRI_oCbOrderType.Text == "Market")
				{
					// Market skips populatePriceVal, because marketOrderConfig has already fixed
					// the price at zero.
					marketOrderConfig();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Called on load, from UpdateSettings after an account change, and from
		/// OnInactiveAccountsFetched. PRI_oComboVals fills both the combo and its text-to-key
		/// mapping.
		/// </summary>
		private void PopulateAccounts()
		{
			try
			{
				// Remembers the selected text so the same account is selected again after the list
				// is rebuilt, if it still exists.
				string oAccKey = PRI_oCbAccounts.SelectedItem as string;
				PRI_oComboVals.PopulateAccounts(PRI_oCbAccounts, null, null, null);
				if (oAccKey != null)
				{
					PRI_oCbAccounts.SelectedItem = oAccKey;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Builds only the product list, from a full scan of the market store keys. It keeps
		/// records whose exchange field equals sExchange in a case-sensitive comparison, then
		/// resets the price, stop, account, order type and size fields.
		/// </summary>
		private void PopulateContractProd(string sExchange)
		{
			try
			{
				MarketRecord record;
				string[] keys = AppMain.PUB_oMarketStore.GetKeys();
				PRI_oCbProduct.Items.Clear();
				// BeginUpdate suspends redraw while products are added. The catch calls EndUpdate
				// too, so an exception does not leave the combo frozen.
				PRI_oCbProduct.BeginUpdate();
				PRI_oCbProduct.Sorted = false;
				for (int i = 0; i < keys.Length; i++)
				{
					// FindStringExact ignores case, so product codes that differ only in case are
					// listed once.
					if (AppMain.PUB_oMarketStore.Contains(keys[i], out record) && (sExchange == record.Get((int)MarketDataPositions.EXCHANGE)) && PRI_oCbProduct.FindStringExact(record.Get((int)MarketDataPositions.PRODUCT_CODE)) < 0)
					{
						PRI_oCbProduct.Items.Add(record.Get((int)MarketDataPositions.PRODUCT_CODE));
					}
				}
				// When reached from CbExchangeSelectedIndexChanged, the duration list has just
				// been cleared. That handler makes the selection itself after adding the duration.
				if (PRI_oCbOrderDuration.Items.Count > 0)
				{
					PRI_oCbOrderDuration.SelectedIndex = 0;
				}
				PRI_oCbProduct.Sorted = true;
				PRI_oCbProduct.EndUpdate();
				// A new exchange resets price, stop price, account, order type and size so no
				// value from the previous exchange carries over.
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Enabled = true;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oCbOrderType.SelectedIndex = 0;
				PRI_oNuOrderSize.Value = 0;
			}
			catch (Exception oEx)
			{
				PRI_oCbProduct.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lists the contracts whose exchange and product fields both match, using the market
		/// store's filter instead of a scan. Each StringFilter tests one record position against a
		/// CompareValues whose two values are both set to the target text.
		/// </summary>
		private void populateContractSymb(string sExchange, string sProd)
		{
			try
			{
				System.Collections.ArrayList filter = new System.Collections.ArrayList();
				// Either value empty leaves the contract list untouched.
				if (sExchange.Length == 0 || sProd.Length == 0)
				{
					return;
				}
				PRI_oCbContract.Items.Clear();
				PRI_oCbContract.BeginUpdate();
				PRI_oCbContract.Sorted = false;
				List<string> keys;
				MarketRecord record;
				CompareValues cv = new CompareValues();
				cv.PUB_oValue1 = sExchange;
				cv.PUB_oValue2 = sExchange;
				StringFilter oExchFilter = new StringFilter();
				oExchFilter.Add(cv);
				oExchFilter.setPosition((int)MarketDataPositions.EXCHANGE);
				filter.Add(oExchFilter);
				
				CompareValues cv1 = new CompareValues();
				cv1.PUB_oValue1 = sProd;
				cv1.PUB_oValue2 = sProd;
				StringFilter oProdFilter = new StringFilter();
				oProdFilter.Add(cv1);
				oProdFilter.setPosition((int)MarketDataPositions.PRODUCT_CODE);
				filter.Add(oProdFilter);

				// The matching keys come back in keys. Each record is fetched again, so a key that
				// is no longer in the store is skipped.
				AppMain.PUB_oMarketStore.FilterData(filter, out keys, (System.Collections.ArrayList)null);
				for (int i = 0; i < keys.Count; i++)
				{
					if (AppMain.PUB_oMarketStore.Contains(keys[i], out record))
					{
						PRI_oCbContract.Items.Add(record.Get((int)MarketDataPositions.SYMBOL));
					}
				}
				// Selecting the first contract raises CbContSelectedIndexChanged, which fills the
				// default price and quotes.
				if (PRI_oCbContract.Items.Count > 0)
				{
					PRI_oCbContract.SelectedIndex = 0;
				}
				// Index 0 is chosen before Sorted is turned on, so the first contract selected is
				// the first one in filter order.
				PRI_oCbContract.Sorted = true;
				PRI_oCbContract.EndUpdate();
			}
			catch (Exception oEx)
			{
				PRI_oCbContract.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Withdraws the last sent request, if any, then closes. Because this button is the form's
		/// CancelButton, pressing Esc also comes here.
		/// </summary>
		private void BnCancelClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
				}
				Close();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbExchangeSelectedIndexChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnPlaceOrder.Enabled = true;
				// Dependent lists are cleared first so products, contracts or durations from the
				// previous exchange never remain.
				PRI_oCbContract.Items.Clear();
				PRI_oCbProduct.Items.Clear();
				PRI_oCbOrderDuration.Items.Clear();
				ExchangeRecord oExch;
				// The exchange store key combines the FCM id, the IB id and the exchange name. An
				// exchange not found there leaves the product and duration lists empty.
				if (AppMain.PUB_oExchangeStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, PRI_oCbExchange.Text), out oExch))
				{
					PopulateContractProd(PRI_oCbExchange.Text);
					// Only the exchange's first duration is offered, the same one written to the
					// order record.
					PRI_oCbOrderDuration.Items.Add(oExch.PUB_oDurations[0]);
				}
				if (PRI_oCbOrderDuration.Items.Count > 0)
				{
					PRI_oCbOrderDuration.SelectedIndex = 0;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Locks everything except size and price for an existing order. The stop price stays
		/// enabled only for the stop types. RefreshControls re-enables the fields but leaves the
		/// title and button text set here.
		/// </summary>
		public void modifyOrderControls()
		{
			try
			{
				Text = "Modify Order " + PUB_sCurrOrdId;
				PRI_oBnPlaceOrder.Text = "Modify Order";
				PRI_oRdBuy.Enabled = false;
				PRI_oRdSell.Enabled = false;
				PRI_oCbExchange.Enabled = false;
				PRI_oCbProduct.Enabled = false;
				PRI_oCbContract.Enabled = false;
				PRI_oCbOrderType.Enabled = false;
				if ((PRI_oCbOrderType.Text != "Stop Limit") && (PRI_oCbOrderType.Text != "Stop Market"))
				{
					PRI_oDuStopPrice.Enabled = false;
				}
				PRI_oCbAccounts.Enabled = false;
				PRI_oCbOrderDuration.Enabled = false;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the form to a blank new buy entry: lists emptied, fields reset, every selector
		/// enabled, Buy checked and focused.
		/// </summary>
		public void RefreshControls()
		{
			try
			{
				PRI_oCbProduct.Items.Clear();
				PRI_oCbContract.Items.Clear();
				PRI_oCbOrderDuration.Items.Clear();
				ResetFields();
				PRI_oCbExchange.SelectedIndex = -1;
				PRI_oCbExchange.Enabled = true;
				PRI_oCbProduct.Enabled = true;
				PRI_oCbContract.Enabled = true;
				PRI_oCbAccounts.Enabled = true;
				PRI_oCbOrderDuration.Enabled = true;
				PRI_oCbOrderType.Enabled = true;
				PRI_oRdBuy.Enabled = true;
				// When Buy was not already checked, this raises RdBuyCheckedChanged, which also
				// applies the buy colour and enables the place button.
				PRI_oRdBuy.Checked = true;
				ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				PRI_oRdSell.Enabled = true;
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Enabled = true;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oRdBuy.Select();
				PRI_oRdBuy.Focus();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the price one tick above (bPositive) or below sPrice, using the token of the
		/// selected contract. Returns empty without a price or token, or when no tick comes back.
		/// If it throws, a non-empty sPrice is returned unchanged.
		/// </summary>
		private string GetDisplayTick(string sPrice, bool bPositive)
		{
			try
			{
				List<string> oTicks;
				int iNumTicks = 1;
				// A blank price, such as the single item left after EMPTY, cannot be stepped.
				// FIRST or LAST on a blank list therefore gives an empty price.
				if (sPrice.Length == 0 || MainFrame.IsEmpty(PRI_sToken))
				{
					return string.Empty;
				}
				CalTick.GetTicksFromTick(PRI_sToken, iNumTicks, sPrice, bPositive, out oTicks, null);
				if (oTicks == null || oTicks.Count < iNumTicks)
				{
					return string.Empty;
				}
				return oTicks[0];
			}
			catch
			{
				if (MainFrame.IsEmpty(sPrice) == false)
				{
					return sPrice;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Rebuilds the contracts for the chosen product. populateContractSymb selects the first
		/// one, and that selection cascades to the price and quotes.
		/// </summary>
		private void CbProdSelectedIndexChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnPlaceOrder.Enabled = true;
				PRI_oCbContract.Items.Clear();
				populateContractSymb(PRI_oCbExchange.Text, PRI_oCbProduct.Text);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sets the default order price for the selected contract from the current quote, formatted
		/// to ticks. For the stop types it copies that price into the stop price.
		/// </summary>
		private void populatePriceVal()
		{
			try
			{
				MarketRecord oCurrRec;
				// Market gets ZERO, which DuSelectedItemChanged turns into "0".
				if (PRI_oCbOrderType.Text == "Market")
				{
					PRI_oDuOrderPrice.Dm.SelectedItem = ZERO;
					return;
				}
				string sToken = AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oCurrRec))
				{
					// Buy defaults to the ask and sell to the bid. With neither side checked the
					// price is left alone.
					if (PRI_oRdBuy.Checked)
					{
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.ASK_PRICE)));
					}
					else if (PRI_oRdSell.Checked)
					{
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.BID_PRICE)));
					}
					else
					{
						return;
					}
					// Both stop types take the price just set as their stop, so the two controls
					// start equal.
					if (PRI_oCbOrderType.Text == "Stop Limit")
					{
						PopulatePrice(PRI_oDuStopPrice, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
					}
					if (PRI_oCbOrderType.Text == "Stop Market")
					{
						PopulatePrice(PRI_oDuStopPrice, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the list in the fixed order FIRST, price, LAST, ZERO, EMPTY and selects the
		/// price. Selecting the price raises DuSelectedItemChanged, which only re-enables the place
		/// button.
		/// </summary>
		private static void PopulatePrice(DomainUpDown oUpDown, string sPrice)
		{
			try
			{
				// Selecting EMPTY first raises DuSelectedItemChanged, which cuts the list to one
				// blank item before ClearItems empties it.
				oUpDown.SelectedItem = EMPTY;
				DomainUpDownEx.ClearItems(oUpDown);
				// Example: sPrice "101.5" leaves ["FIRST","101.5","LAST","ZERO","EMPTY"] with
				// index 1 selected.
				oUpDown.Items.Add(FIRST);
				oUpDown.Items.Add(sPrice);
				oUpDown.Items.Add(LAST);
				oUpDown.Items.Add(ZERO);
				oUpDown.Items.Add(EMPTY);
				oUpDown.SelectedItem = sPrice;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbContSelectedIndexChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnPlaceOrder.Enabled = true;
				// Blanks the price first, so a contract with no market record shows no price from
				// the previous contract.
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				if (PRI_oCbContract.Text.Length != 0 && PRI_oCbExchange.Text.Length != 0)
				{
					populatePriceVal();
				}
				MarketRecord oCurrRec;
				string sToken = AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
				// PRI_sToken follows the selected contract, so later FIRST and LAST steps use this
				// contract's token.
				PRI_sToken = sToken;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oCurrRec))
				{
					PRI_oTxtLTPVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.LAST_TRADE_PRICE));
					PRI_oTxtAskPriceVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.ASK_PRICE));
					PRI_oTxtBidPriceVal.Text = GetTickPrice(oCurrRec, oCurrRec.Get((int)MarketDataPositions.BID_PRICE));
					PRI_oTxtAskSizeVal.Text = (oCurrRec.Get((int)MarketDataPositions.ASK_SIZE) == null) ? string.Empty : oCurrRec.Get((int)MarketDataPositions.ASK_SIZE);
					PRI_oTxtBidSizeVal.Text = (oCurrRec.Get((int)MarketDataPositions.BID_SIZE) == null) ? string.Empty : oCurrRec.Get((int)MarketDataPositions.BID_SIZE);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public string GetToken()
		{
			return null;
		}

		/// <summary>
		/// The market and account stores call this after FrmLoad registers the form, until Dispose
		/// removes it. Any exception is logged and the message is dropped.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg)
		{
			try
			{
				string sKey = oMsg.sKey;
				switch (oMsg.iMessage)
				{
					case (int)GenMessages.ACCOUNT_ENTRY:
						// Account store messages update the combo while keeping the current
						// selection's key. Every other message is treated as a market key.
						PRI_oComboVals.AddAccount(sKey, PRI_oComboVals.GetKey(PRI_oCbAccounts.SelectedItem as string), false, null);
                        break;
					case (int)GenMessages.ACCOUNT_UPDATE:
						PRI_oComboVals.ModifyAccount(sKey, PRI_oComboVals.GetKey(PRI_oCbAccounts.SelectedItem as string), oMsg);
						break;
					default:
						MarketRecord oMarketData;
						// Keys that are not in the market store are ignored.
						if (AppMain.PUB_oMarketStore.Contains(sKey, out oMarketData) == false)
						{
							return;
						}
						// Quotes refresh only when the record's contract equals the selected
						// contract text.
						if (PRI_oCbContract.Text == oMarketData.Get((int)MarketDataPositions.SYMBOL))
						{
							PRI_oTxtLTPVal.Text = GetTickPrice(oMarketData, oMarketData.Get((int)MarketDataPositions.LAST_TRADE_PRICE));
							PRI_oTxtAskPriceVal.Text = GetTickPrice(oMarketData, oMarketData.Get((int)MarketDataPositions.ASK_PRICE));
							PRI_oTxtBidPriceVal.Text = GetTickPrice(oMarketData, oMarketData.Get((int)MarketDataPositions.BID_PRICE));
							PRI_oTxtAskSizeVal.Text = (oMarketData.Get((int)MarketDataPositions.ASK_SIZE) == null) ? string.Empty : oMarketData.Get((int)MarketDataPositions.ASK_SIZE);
							PRI_oTxtBidSizeVal.Text = (oMarketData.Get((int)MarketDataPositions.BID_SIZE) == null) ? string.Empty : oMarketData.Get((int)MarketDataPositions.BID_SIZE);
						}
						break;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Re-enables the place button after a send, as every field-change handler does.
		/// </summary>
		private void NuOrderSizeValueChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oBnPlaceOrder.Enabled = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Only the Buy radio is wired. Choosing Sell unchecks Buy, so this one handler covers both
		/// directions. The default price is not recomputed for the new side.
		/// </summary>
		private void RdBuyCheckedChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oRdBuy.Checked)
				{
					ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				}
				else
				{
					ApplyColor(AppMain.PUB_oGlobalOptions.SellColor);
				}
				PRI_oBnPlaceOrder.Enabled = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbAccountSelectedIndexChanged(Object oSender, EventArgs oArgs)
		{
			try 
			{
				PRI_oBnPlaceOrder.Enabled = true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// If the user finishes typing a value in the DomainUpDown control without selecting
		/// an item, that value replaces the current price item and is selected.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void DuSelectedItemChanged(Object oSender, EventArgs oArgs)
		{
			try
			{
				// The cast works for both price controls, because the order price handler is
				// attached to its inner Dm.
				DomainUpDown oDuDm = (DomainUpDown)oSender;
				PRI_oBnPlaceOrder.Enabled = true;

				string sSel;
				if (oDuDm.SelectedItem != null)
				{
					sSel = oDuDm.SelectedItem.ToString();
				}
				else
				{
					if (oDuDm.Text.Trim().Length > 0)
					{
						// After EMPTY the list holds a single blank item, so typed text is not
						// kept until PopulatePrice rebuilds the list.
						if (oDuDm.Items.Count <= 1)
						{
							return;
						}
						// Typed text replaces the price slot at index 1. Selecting it raises this
						// handler again, and the non-marker path ends that second call.
						oDuDm.Items[1] = oDuDm.Text;
						oDuDm.SelectedItem = oDuDm.Text;
					}
					return;
				}
				// FIRST and LAST work as spin markers. From the price at index 1, the up arrow
				// lands on FIRST at index 0 and the price moves one tick up. The down arrow lands
				// on LAST at index 2 and the price moves one tick down. Example:
				// ["FIRST","100","LAST","ZERO","EMPTY"] with up pressed selects FIRST, and the
				// list is rebuilt around the next tick above "100".
				if (sSel == FIRST)
				{
					if (oDuDm.Items.Count > 1)
					{
						string sTick = oDuDm.Items[1].ToString();
						PopulatePrice(oDuDm, GetDisplayTick(sTick, true));
					}
				}
				else if (sSel == LAST)
				{
					if (oDuDm.Items.Count > 1)
					{
						string sTick = oDuDm.Items[1].ToString();
						PopulatePrice(oDuDm, GetDisplayTick(sTick, false));
					}
				}
				else if (sSel == ZERO)
				{
					// ZERO is replaced by a real "0" price item, so the text shows a number
					// instead of the marker.
					PopulatePrice(oDuDm, "0");
				}
				else if (sSel == EMPTY)
				{
					// EMPTY leaves a single blank item selected, so the control shows nothing and
					// its selected item is an empty string.
					DomainUpDownEx.ClearItems(oDuDm);
					oDuDm.Items.Add(string.Empty);
					oDuDm.SelectedIndex = 0;
				}
                //For all the other cases, the Item would have been selected by the user.
            }
            catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#endregion

		#region "Constants"
		private const int REV_PRICE = 1;
		private const int REV_ORG_VOL_CHANGE = 5;
		private const int REV_PRICE_ORG_VOL = 11;

		/// <summary>
		/// Marker items in the price controls; selecting one triggers an action in
		/// DuSelectedItemChanged rather than choosing a price.
		/// </summary>
		private const string FIRST = "FIRST";
		private const string LAST = "LAST";
		private const string ZERO = "ZERO";
		private const string EMPTY = "EMPTY";

		private const int DATAINDEX = 1;
		#endregion
	}
}
