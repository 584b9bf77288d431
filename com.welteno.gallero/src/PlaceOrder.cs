/*
 * Drives a trading order entry window. The user picks exchange, product and contract in cascading
 * boxes filled from the shared market store, then side, account, duration and price type, and
 * steps prices through spinner lists whose FIRST and LAST entries move one tick and whose ZERO and
 * EMPTY entries set zero or blank. The place button validates the fields, builds an OrderRecord
 * and hands it to the shared connection; a new order goes into the order store under a generated
 * id before sending and is taken out if sending fails. New orders use one shared static instance,
 * while each modify window is a separate object that locks the instrument fields and can be filled
 * from an existing order through Initialize. On load the form registers with the market and
 * account stores, and a modify window also with the order store, so OnGenNotify can refresh quotes
 * and accounts and compare the edited order with the fields; Dispose removes the same
 * registrations.
 */
using System;

using System.Collections;
using System.Collections.Generic;


using com.prideren.omne.om;


using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.UI;

namespace com.welteno.gallero
{
	/// <summary>
	/// Summary description for PlaceOrder.
	/// </summary>
	/// 
	[Serializable]
	public class PlaceOrder : KeyForm, INotification,IUpdateSettings, IAppWindow
	{		
		
		private ComboBoxEx PRI_oCbOrderType;
		private System.Windows.Forms.Button PRI_oBnCancel;
		private System.Windows.Forms.RadioButton PRI_oRdSell;
		private System.Windows.Forms.RadioButton PRI_oRdBuy;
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
		/// Price spinner whose Dm list holds FIRST, a price, LAST, ZERO and EMPTY in that order, so
		/// the current numeric price sits at index 1, where the selection handlers read it.
		/// </summary>
		private com.welteno.gallero.Domain PRI_oDuOrderPrice;
		private com.welteno.gallero.Domain PRI_oDuStopPrice;
		private ComboBoxEx PRI_oCbProduct;

		private ComboBoxEx PRI_oCbExchange;
		private System.Windows.Forms.Button PRI_oBnPlaceOrder;
		private com.welteno.gallero.Numeric PRI_oNuOrderSize;
		private ComboBoxEx PRI_oCbOrderDuration;
		private ComboBoxEx PRI_oCbAccounts;
		
		
		private System.Windows.Forms.Panel PRI_oPnlCorrection;
		/// <summary>
		/// Trigger section for the touch order types; it starts hidden, and EnDisLowerPart shows or
		/// hides it and resizes the form to match.
		/// </summary>
		private System.Windows.Forms.GroupBox PRI_oGpTouch;
		private System.ComponentModel.IContainer components;		
		private ComboBoxEx PRI_oCbTriggerSymbol;
		private ComboBoxEx PRI_oCbCompareField;
		private ComboBoxEx PRI_oCbTriggerCondition;
		private ComboBoxEx PRI_oCbTriggerExchange;
		private System.Windows.Forms.Label PRI_oLblCompareField;
		private System.Windows.Forms.Label PRI_oLblTriggerExchange;
		private System.Windows.Forms.Label PRI_oLblTriggerCondition;
		private System.Windows.Forms.Label PRI_oLblTriggerSymbol;			
		private System.Windows.Forms.Label PRI_oLblMessage;
		private System.Windows.Forms.Button PRI_oBnUpdateOrder;	
		
		private System.Windows.Forms.Label PRI_oLblTouchPrice;
		private com.welteno.gallero.Domain PRI_oDuTouchPrice;
		private ComboBoxEx PRI_oCbTrigProduct;
		private System.Windows.Forms.Label PRI_oLblProduct;
	
		private System.Windows.Forms.CheckBox PRI_oChkRelease;
		private System.Windows.Forms.DateTimePicker PRI_oDtRelease;
		
		/// <summary>
		/// When true, closing the form also removes it from AppMain's window list (see FrmClosed).
		/// </summary>
		private bool PRI_bRemovable=true;
		private System.Windows.Forms.TextBox PRI_oTxtAskSize;
		private System.Windows.Forms.TextBox PRI_oTxtBidSize;
		private System.Windows.Forms.TextBox PRI_oTxtLast;
		private System.Windows.Forms.TextBox PRI_oTxtAsk;
		private System.Windows.Forms.TextBox PRI_oTxtBid;
		private System.Windows.Forms.Label PRI_oLblLast;
		private System.Windows.Forms.Label PRI_oLblAskSize;
		private System.Windows.Forms.Label PRI_oLblAsk;
		private System.Windows.Forms.Label PRI_oLblBidSize;
		private System.Windows.Forms.Label PRI_oLblBid;
		private System.Windows.Forms.TextBox PRI_oTxtLastSize;

		/// <summary>
		/// Revision code written to order position 34 on a modify: REV_PRICE when only the price
		/// string differs from the stored order, REV_ORG_VOL_CHANGE when only the size differs,
		/// REV_PRICE_ORG_VOL when both differ; 0 is sent when neither differs.
		/// </summary>
		private const int REV_PRICE = 1;
		private const int REV_ORG_VOL_CHANGE = 5;
		private const int REV_PRICE_ORG_VOL = 11;
		private bool PRI_bModifyWindow;
		/// <summary>
		/// Marker entries kept in every price spinner; the selection handlers turn FIRST and LAST
		/// into one CalTick step from the price at index 1 (bPositive true and false), ZERO into
		/// "0" and EMPTY into a single blank entry.
		/// </summary>
		private const string FIRST = "FIRST";
		private const string LAST = "LAST";
		private const string ZERO = "ZERO";
		private const string EMPTY = "EMPTY";
		private const int DATAINDEX = 1;
		/// <summary>
		/// Captions for the stop price label: the touch order types get TRIGGERPRICE_C and every
		/// other type gets STOPPRICE_C.
		/// </summary>
		public const string STOPPRICE_C = "Stop Price";
		public const string TRIGGERPRICE_C = "Trigger Price";
		/// <summary>
		/// Set once an update for the edited order reports it as no longer working; while it is
		/// true, none of the change handlers re-enables the place button, and nothing in this class
		/// clears it.
		/// </summary>
		private bool PRI_bOrderComplete;

		public bool Removable
		{
			set
			{
				PRI_bRemovable=value;
			}
			get
			{
				return PRI_bRemovable;
			}
		}
		/// <summary>
		/// Fills the accounts box and maps its display text back to account store keys through
		/// GetKey, which doPlaceOrder and OnGenNotify rely on.
		/// </summary>
		protected AccountCombo PRI_oComboAcc = new AccountCombo();
		/// <summary>
		/// Chooses between building a fresh order and a modification in doPlaceOrder, and decides
		/// whether the window registers with the order store.
		/// </summary>
		private bool PRI_bNewOrder;

		/// <summary>
		/// True only for windows from GetNewModifyOrderWindow; Dispose clears the shared static
		/// instance only when this is false, so closing a modify window leaves the new-order window
		/// in place.
		/// </summary>
		public bool ModifyWindow
		{
			get
			{
				return PRI_bModifyWindow;
			}
			set
			{
				PRI_bModifyWindow = value;
			}
		}

		/// <summary>
		/// Protected; outside the class hierarchy, windows come from Instance or
		/// GetNewModifyOrderWindow. The order matters: controls must exist before InitEvents seeds
		/// their lists, and the type list must be filled before IsNewOrder runs its setter, which
		/// reconfigures controls. An exception is only logged, so a half-built form can still be
		/// returned.
		/// </summary>
		protected PlaceOrder(bool bNewOrder)
		{
			try
			{
				InitializeComponent();
				InitEvents();
				PopulateOrderType();
				IconForm.SetIcon(this);
				// Registers the window with AppMain; FrmClosed removes it again only when
				// Removable is true.
				AppMain.AddWindow(this);
				IsNewOrder = bNewOrder;
			}
			catch(Exception oException)
			{			
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Lazily creates the shared new-order window. bNewOrder counts only on the first call;
		/// later calls return the existing instance unchanged whatever is passed. Returns null only
		/// when construction throws.
		/// </summary>
		public static PlaceOrder Instance(bool bNewOrder)
		{

			try
			{
				if (PRI_oInstance == null)
				{
					PRI_oInstance = new PlaceOrder(bNewOrder);
				}
				return PRI_oInstance;

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}

		}

		/// <summary>
		/// Key of the order being modified; it appears in the title, is looked up in the order
		/// store by doPlaceOrder and BnUpdateOrderClick, and filters message 100 in OnGenNotify.
		/// </summary>
		public string PUB_sCurrOrdId;
		public static PlaceOrder PRI_oInstance;


		/// <summary>
		/// Each call builds a new window; passing false runs ModifyOrderControls through the
		/// IsNewOrder setter, and ModifyWindow is set afterwards so Dispose will leave the shared
		/// instance alone.
		/// </summary>
		public static PlaceOrder GetNewModifyOrderWindow()
		{
			try
			{
				PlaceOrder oPlaceOrder = new PlaceOrder(false);
				oPlaceOrder.ModifyWindow = true;
				return oPlaceOrder;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}
		/// <summary>
		/// Market token of the instrument shown on the right side; set by Initialize and
		/// PopulateRightSidePrices, read by the price step handler and by quote notifications 104
		/// and 113.
		/// </summary>
		private string PRI_sToken;
		
		/// <summary>
		/// Loads a market into the shared window, but only when that window exists and is visible
		/// and the token is in the market store; otherwise it does nothing.
		/// </summary>
		public static void SetToken(string sToken)
		{
			try
			{
				if (PRI_oInstance == null)
				{
					return;
				}
				if (PRI_oInstance.Visible == false)
				{
					return;
				}
				
				MarketRecord oMarket;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
				{
					// Reset first, then select in cascade order: the exchange selection rebuilds
					// the product list and the product selection rebuilds the contract list, so
					// the later assignments find their items.
					PRI_oInstance.ResetFields();
					PRI_oInstance.PRI_oCbExchange.SelectedItem = oMarket.Get(0);
					PRI_oInstance.PRI_oCbProduct.SelectedItem = oMarket.Get(27);
					PRI_oInstance.PRI_oCbContract.SelectedItem = oMarket.Get(1);
					
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Load handler. The order store registration depends on IsNewOrder being false at load
		/// time, which matches the condition Dispose uses to unregister.
		/// </summary>
		protected void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{				
				ResetFields();
				
				//On application for a new order the buy/sell radio button is set.
				//Apply the default color.
				ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);

				PopulateAccounts();
				PopulateExchanges();

				PopulateTouchFields();
				AppMain.PUB_oMarketStore.AddToNotifyList(this);
				AppMain.PUB_oAccountStore.AddToNotifyList(this);
				if (PRI_bNewOrder== false)
				{
					AppMain.PUB_oOrderStore.AddToNotifyList(this);
				}
				// The release time starts switched off with the picker disabled and set to now;
				// ChkReleaseClick switches it on.
				PRI_oChkRelease.Checked = false;
				PRI_oDtRelease.Enabled = false;
				PRI_oDtRelease.Value = System.DateTime.Now;
				// The wheel handler is attached on every Load, so the picker steps with the mouse
				// wheel once it has been loaded.
				PRI_oDtRelease.MouseWheel +=new MouseEventHandler(DtMouseWheel);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Repeats the list population done by FrmLoad without registering for notifications,
		/// recolouring or resetting the release time, so a window can be reused for a modification
		/// without another Load.
		/// </summary>
		public void SetupForOneShotModification()
		{
			try
			{
				ResetFields();
			
				PopulateAccounts();
				PopulateExchanges();
				PopulateTouchFields();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The exchange list comes from EZPlaceOrder for the login's IB id, filtered by
		/// MainFrame.ValidateExchangeList, and both exchange boxes get the same list. Sorting is
		/// off during AddRange and switched on afterwards, so the combo sorts the whole list once.
		/// </summary>
		private void PopulateExchanges()
		{
			try
			{
				string[] oExKeys = EZPlaceOrder.GetExchanges(AppMain.PUB_oLoginDetails.sIBID);
				oExKeys = MainFrame.ValidateExchangeList(oExKeys, true);

				PRI_oCbExchange.Items.Clear();
				PRI_oCbTriggerExchange.Items.Clear();

				PRI_oCbExchange.Sorted = false;
				PRI_oCbTriggerExchange.Sorted = false;

				PRI_oCbExchange.Items.AddRange(oExKeys);
				PRI_oCbTriggerExchange.Items.AddRange(oExKeys);
				PRI_oCbExchange.Sorted = true;
				PRI_oCbTriggerExchange.Sorted = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Replaces the placeholder items that InitializeComponent puts in both trigger boxes. The
		/// three compare field labels must match the strings PopulateTouchData and Initialize map
		/// to and from the codes "22", "25" and "6".
		/// </summary>
		private void PopulateTouchFields()
		{
			try
			{
				PRI_oCbTriggerCondition.Items.Clear();
				PRI_oCbCompareField.Items.Clear();

				PRI_oCbTriggerCondition.Items.AddRange(COMPFIELDS);
				PRI_oCbCompareField.Items.Add("Bid Price");
				PRI_oCbCompareField.Items.Add("Offer Price");
				PRI_oCbCompareField.Items.Add("Last Price");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Unregisters from the same stores FrmLoad registered with, using the same IsNewOrder test
		/// for the order store. Any exception, including one from base.Dispose, is only logged.
		/// </summary>
		protected override void Dispose(bool bDisposing) 
		{
			try
			{
				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
				if (PRI_bNewOrder== false)
				{
					AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
				}
				if( bDisposing && components != null ) 
				{
					components.Dispose();
				}

				// A closing new-order window clears the static instance so the next Instance call
				// builds a fresh form; modify windows skip this.
				if (PRI_bModifyWindow == false)
				{
					PRI_oInstance = null;
				}
				base.Dispose( bDisposing );
			}
			catch(Exception oException)
			{			
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oMainGrpBox = new GroupBoxEx();
			this.PRI_oTxtLastSize = new System.Windows.Forms.TextBox();
			this.PRI_oChkRelease = new System.Windows.Forms.CheckBox();
			this.PRI_oDtRelease = new System.Windows.Forms.DateTimePicker();
			this.PRI_oDuOrderPrice = new com.welteno.gallero.Domain();
			this.PRI_oNuOrderSize = new com.welteno.gallero.Numeric();
			this.PRI_oTxtAskSize = new System.Windows.Forms.TextBox();
			this.PRI_oTxtBidSize = new System.Windows.Forms.TextBox();
			this.PRI_oTxtLast = new System.Windows.Forms.TextBox();
			this.PRI_oTxtAsk = new System.Windows.Forms.TextBox();
			this.PRI_oTxtBid = new System.Windows.Forms.TextBox();
			this.PRI_oLblLast = new System.Windows.Forms.Label();
			this.PRI_oLblAskSize = new System.Windows.Forms.Label();
			this.PRI_oLblAsk = new System.Windows.Forms.Label();
			this.PRI_oLblBidSize = new System.Windows.Forms.Label();
			this.PRI_oLblBid = new System.Windows.Forms.Label();
			this.PRI_oCbOrderDuration = new ComboBoxEx();
			this.PRI_oLblOrdDur = new System.Windows.Forms.Label();
			this.PRI_oCbAccounts = new ComboBoxEx();
			this.PRI_oLblAccId = new System.Windows.Forms.Label();
			this.PRI_oLblStopPrice = new System.Windows.Forms.Label();
			this.PRI_oLblOrdPrice = new System.Windows.Forms.Label();
			this.PRI_oLblOrdSize = new System.Windows.Forms.Label();
			this.PRI_oCbOrderType = new ComboBoxEx();
			this.PRI_oLblOrdType = new System.Windows.Forms.Label();
			this.PRI_oCbContract = new ComboBoxEx();
			this.PRI_oLblExpDate = new System.Windows.Forms.Label();
			this.PRI_oCbProduct = new ComboBoxEx();
			this.PRI_oLblCont = new System.Windows.Forms.Label();
			this.PRI_oCbExchange = new ComboBoxEx();
			this.PRI_oLblExch = new System.Windows.Forms.Label();
			this.PRI_oDuStopPrice = new com.welteno.gallero.Domain();
			this.PRI_oRdSell = new System.Windows.Forms.RadioButton();
			this.PRI_oRdBuy = new System.Windows.Forms.RadioButton();
			this.PRI_oBnPlaceOrder = new System.Windows.Forms.Button();
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oPnlCorrection = new System.Windows.Forms.Panel();
			this.PRI_oGpTouch = new GroupBoxEx();
			this.PRI_oCbTrigProduct = new ComboBoxEx();
			this.PRI_oLblProduct = new System.Windows.Forms.Label();
			this.PRI_oLblTouchPrice = new System.Windows.Forms.Label();
			this.PRI_oDuTouchPrice = new com.welteno.gallero.Domain();
			this.PRI_oCbTriggerSymbol = new ComboBoxEx();
			this.PRI_oCbCompareField = new ComboBoxEx();
			this.PRI_oLblCompareField = new System.Windows.Forms.Label();
			this.PRI_oCbTriggerCondition = new ComboBoxEx();
			this.PRI_oLblTriggerCondition = new System.Windows.Forms.Label();
			this.PRI_oLblTriggerSymbol = new System.Windows.Forms.Label();
			this.PRI_oCbTriggerExchange = new ComboBoxEx();
			this.PRI_oLblTriggerExchange = new System.Windows.Forms.Label();		
			this.PRI_oLblMessage = new System.Windows.Forms.Label();
			this.PRI_oBnUpdateOrder = new System.Windows.Forms.Button();
			this.PRI_oMainGrpBox.SuspendLayout();
			this.PRI_oPnlCorrection.SuspendLayout();
			this.PRI_oGpTouch.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oMainGrpBox
			// 
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtLastSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oChkRelease);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDtRelease);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDuOrderPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oNuOrderSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtAskSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtBidSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtLast);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtAsk);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oTxtBid);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblLast);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAskSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAsk);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblBidSize);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblBid);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbOrderDuration);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblOrdDur);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oCbAccounts);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblAccId);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oLblStopPrice);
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
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oDuStopPrice);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdSell);
			this.PRI_oMainGrpBox.Controls.Add(this.PRI_oRdBuy);
			this.PRI_oMainGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oMainGrpBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oMainGrpBox.Location = new System.Drawing.Point(0, -8);
			this.PRI_oMainGrpBox.Name = "PRI_oMainGrpBox";
			this.PRI_oMainGrpBox.Size = new System.Drawing.Size(516, 224);
			this.PRI_oMainGrpBox.TabIndex = 0;
			this.PRI_oMainGrpBox.TabStop = false;
			// 
			// PRI_oTxtLastSize
			// 
			this.PRI_oTxtLastSize.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtLastSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtLastSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtLastSize.Location = new System.Drawing.Point(358, 188);
			this.PRI_oTxtLastSize.Name = "PRI_oTxtLastSize";
			this.PRI_oTxtLastSize.ReadOnly = true;
			this.PRI_oTxtLastSize.Size = new System.Drawing.Size(30, 13);
			this.PRI_oTxtLastSize.TabIndex = 56;
			this.PRI_oTxtLastSize.TabStop = false;
			this.PRI_oTxtLastSize.Tag = "";
			this.PRI_oTxtLastSize.Text = "";
			// 
			// PRI_oChkRelease
			// 
			this.PRI_oChkRelease.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));						
			this.PRI_oChkRelease.Location = new System.Drawing.Point(272, 102);
			this.PRI_oChkRelease.Name = "PRI_oChkRelease";
			this.PRI_oChkRelease.Size = new System.Drawing.Size(76, 14);
			this.PRI_oChkRelease.TabIndex = 54;
			this.PRI_oChkRelease.Text = "Release at";
			this.PRI_oChkRelease.Click += new System.EventHandler(this.ChkReleaseClick);
			// 
			// PRI_oDtRelease
			// 
			this.PRI_oDtRelease.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.PRI_oDtRelease.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oDtRelease.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.PRI_oDtRelease.Location = new System.Drawing.Point(352, 98);
			this.PRI_oDtRelease.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.PRI_oDtRelease.Name = "PRI_oDtRelease";
			this.PRI_oDtRelease.ShowUpDown = true;
			this.PRI_oDtRelease.Size = new System.Drawing.Size(154, 20);
			this.PRI_oDtRelease.TabIndex = 55;
			this.PRI_oDtRelease.Value = new System.DateTime(2008, 9, 18, 12, 9, 30, 59);
			this.PRI_oDtRelease.ValueChanged += new System.EventHandler(this.DtValueChanged);
			// 
			// PRI_oDuOrderPrice
			// 
			this.PRI_oDuOrderPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuOrderPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuOrderPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuOrderPrice.Location = new System.Drawing.Point(104, 170);
			this.PRI_oDuOrderPrice.Name = "PRI_oDuOrderPrice";
			this.PRI_oDuOrderPrice.ReadOnly = false;
			this.PRI_oDuOrderPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuOrderPrice.Size = new System.Drawing.Size(150, 24);
			this.PRI_oDuOrderPrice.TabIndex = 7;
			// 
			// PRI_oNuOrderSize
			// 
			this.PRI_oNuOrderSize.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNuOrderSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNuOrderSize.HandleMouseEnter = false;
			this.PRI_oNuOrderSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNuOrderSize.Location = new System.Drawing.Point(104, 146);
			this.PRI_oNuOrderSize.Name = "PRI_oNuOrderSize";
			this.PRI_oNuOrderSize.ReadOnly = false;
			this.PRI_oNuOrderSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNuOrderSize.Size = new System.Drawing.Size(150, 24);
			this.PRI_oNuOrderSize.TabIndex = 6;
			this.PRI_oNuOrderSize.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			// 
			// PRI_oTxtAskSize
			// 
			this.PRI_oTxtAskSize.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtAskSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtAskSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtAskSize.Location = new System.Drawing.Point(358, 162);
			this.PRI_oTxtAskSize.Name = "PRI_oTxtAskSize";
			this.PRI_oTxtAskSize.ReadOnly = true;
			this.PRI_oTxtAskSize.Size = new System.Drawing.Size(30, 13);
			this.PRI_oTxtAskSize.TabIndex = 53;
			this.PRI_oTxtAskSize.TabStop = false;
			this.PRI_oTxtAskSize.Tag = "";
			this.PRI_oTxtAskSize.Text = "";
			// 
			// PRI_oTxtBidSize
			// 
			this.PRI_oTxtBidSize.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtBidSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtBidSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtBidSize.Location = new System.Drawing.Point(358, 136);
			this.PRI_oTxtBidSize.Name = "PRI_oTxtBidSize";
			this.PRI_oTxtBidSize.ReadOnly = true;
			this.PRI_oTxtBidSize.Size = new System.Drawing.Size(30, 13);
			this.PRI_oTxtBidSize.TabIndex = 52;
			this.PRI_oTxtBidSize.TabStop = false;
			this.PRI_oTxtBidSize.Text = "";
			// 
			// PRI_oTxtLast
			// 
			this.PRI_oTxtLast.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtLast.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtLast.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtLast.Location = new System.Drawing.Point(388, 188);
			this.PRI_oTxtLast.Name = "PRI_oTxtLast";
			this.PRI_oTxtLast.ReadOnly = true;
			this.PRI_oTxtLast.Size = new System.Drawing.Size(76, 13);
			this.PRI_oTxtLast.TabIndex = 51;
			this.PRI_oTxtLast.TabStop = false;
			this.PRI_oTxtLast.Tag = "";
			this.PRI_oTxtLast.Text = "";
			// 
			// PRI_oTxtAsk
			// 
			this.PRI_oTxtAsk.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtAsk.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtAsk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtAsk.Location = new System.Drawing.Point(388, 162);
			this.PRI_oTxtAsk.Name = "PRI_oTxtAsk";
			this.PRI_oTxtAsk.ReadOnly = true;
			this.PRI_oTxtAsk.Size = new System.Drawing.Size(76, 13);
			this.PRI_oTxtAsk.TabIndex = 50;
			this.PRI_oTxtAsk.TabStop = false;
			this.PRI_oTxtAsk.Tag = "";
			this.PRI_oTxtAsk.Text = "";
			// 
			// PRI_oTxtBid
			// 
			this.PRI_oTxtBid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.PRI_oTxtBid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.PRI_oTxtBid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtBid.Location = new System.Drawing.Point(388, 136);
			this.PRI_oTxtBid.Name = "PRI_oTxtBid";
			this.PRI_oTxtBid.ReadOnly = true;
			this.PRI_oTxtBid.Size = new System.Drawing.Size(76, 13);
			this.PRI_oTxtBid.TabIndex = 49;
			this.PRI_oTxtBid.TabStop = false;
			this.PRI_oTxtBid.Tag = "";
			this.PRI_oTxtBid.Text = "";
			// 
			// PRI_oLblLast
			// 
			this.PRI_oLblLast.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblLast.Location = new System.Drawing.Point(288, 188);
			this.PRI_oLblLast.Name = "PRI_oLblLast";
			this.PRI_oLblLast.Size = new System.Drawing.Size(58, 16);
			this.PRI_oLblLast.TabIndex = 48;
			this.PRI_oLblLast.Text = "Last";
			this.PRI_oLblLast.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblAskSize
			// 
			this.PRI_oLblAskSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblAskSize.Location = new System.Drawing.Point(26, 34);
			this.PRI_oLblAskSize.Name = "PRI_oLblAskSize";
			this.PRI_oLblAskSize.Size = new System.Drawing.Size(45, 16);
			this.PRI_oLblAskSize.TabIndex = 46;
			this.PRI_oLblAskSize.Text = "Ask Size";
			this.PRI_oLblAskSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.PRI_oLblAskSize.Visible = false;
			// 
			// PRI_oLblAsk
			// 
			this.PRI_oLblAsk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblAsk.Location = new System.Drawing.Point(296, 162);
			this.PRI_oLblAsk.Name = "PRI_oLblAsk";
			this.PRI_oLblAsk.Size = new System.Drawing.Size(50, 16);
			this.PRI_oLblAsk.TabIndex = 44;
			this.PRI_oLblAsk.Text = "Ask";
			this.PRI_oLblAsk.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblBidSize
			// 
			this.PRI_oLblBidSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblBidSize.Location = new System.Drawing.Point(28, 16);
			this.PRI_oLblBidSize.Name = "PRI_oLblBidSize";
			this.PRI_oLblBidSize.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblBidSize.TabIndex = 42;
			this.PRI_oLblBidSize.Text = "Bid Size";
			this.PRI_oLblBidSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.PRI_oLblBidSize.Visible = false;
			// 
			// PRI_oLblBid
			// 
			this.PRI_oLblBid.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oLblBid.Location = new System.Drawing.Point(297, 136);
			this.PRI_oLblBid.Name = "PRI_oLblBid";
			this.PRI_oLblBid.Size = new System.Drawing.Size(49, 16);
			this.PRI_oLblBid.TabIndex = 40;
			this.PRI_oLblBid.Text = "Bid";
			this.PRI_oLblBid.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbOrderDuration
			// 
			this.PRI_oCbOrderDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbOrderDuration.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbOrderDuration.Items.AddRange(new object[] {
																	  "DAY"});
			this.PRI_oCbOrderDuration.Location = new System.Drawing.Point(352, 74);
			this.PRI_oCbOrderDuration.MaxDropDownItems = 16;
			this.PRI_oCbOrderDuration.Name = "PRI_oCbOrderDuration";
			this.PRI_oCbOrderDuration.Size = new System.Drawing.Size(154, 24);
			this.PRI_oCbOrderDuration.TabIndex = 10;
			this.PRI_oCbOrderDuration.SelectedIndexChanged += new System.EventHandler(this.CbOrderDurSelectedIndexChanged);
			// 
			// PRI_oLblOrdDur
			// 
			this.PRI_oLblOrdDur.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdDur.Location = new System.Drawing.Point(266, 80);
			this.PRI_oLblOrdDur.Name = "PRI_oLblOrdDur";
			this.PRI_oLblOrdDur.Size = new System.Drawing.Size(80, 16);
			this.PRI_oLblOrdDur.TabIndex = 36;
			this.PRI_oLblOrdDur.Text = "Order Duration";
			this.PRI_oLblOrdDur.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbAccounts.DropDownWidth = 125;

			this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbAccounts.Location = new System.Drawing.Point(352, 50);
			this.PRI_oCbAccounts.MaxDropDownItems = 16;
			this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(154, 24);
			this.PRI_oCbAccounts.Sorted = true;
			this.PRI_oCbAccounts.TabIndex = 9;
			this.PRI_oCbAccounts.SelectedIndexChanged += new System.EventHandler(this.CbAccountSelectedIndexChanged);
			// 
			// PRI_oLblAccId
			// 
			this.PRI_oLblAccId.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblAccId.Location = new System.Drawing.Point(288, 56);
			this.PRI_oLblAccId.Name = "PRI_oLblAccId";
			this.PRI_oLblAccId.Size = new System.Drawing.Size(58, 16);
			this.PRI_oLblAccId.TabIndex = 22;
			this.PRI_oLblAccId.Text = "Account";
			this.PRI_oLblAccId.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblStopPrice
			// 
			this.PRI_oLblStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblStopPrice.Location = new System.Drawing.Point(28, 200);
			this.PRI_oLblStopPrice.Name = "PRI_oLblStopPrice";
			this.PRI_oLblStopPrice.Size = new System.Drawing.Size(70, 16);
			this.PRI_oLblStopPrice.TabIndex = 12;
		    this.PRI_oLblStopPrice.Text = TRIGGERPRICE_C;
			this.PRI_oLblStopPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblOrdPrice
			// 
			this.PRI_oLblOrdPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdPrice.Location = new System.Drawing.Point(36, 176);
			this.PRI_oLblOrdPrice.Name = "PRI_oLblOrdPrice";
			this.PRI_oLblOrdPrice.Size = new System.Drawing.Size(62, 16);
			this.PRI_oLblOrdPrice.TabIndex = 10;
			this.PRI_oLblOrdPrice.Text = "Limit Price";
			this.PRI_oLblOrdPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblOrdSize
			// 
			this.PRI_oLblOrdSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdSize.Location = new System.Drawing.Point(40, 152);
			this.PRI_oLblOrdSize.Name = "PRI_oLblOrdSize";
			this.PRI_oLblOrdSize.Size = new System.Drawing.Size(57, 16);
			this.PRI_oLblOrdSize.TabIndex = 8;
			this.PRI_oLblOrdSize.Text = "Order Size";
			this.PRI_oLblOrdSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbOrderType
			// 
			this.PRI_oCbOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbOrderType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbOrderType.Location = new System.Drawing.Point(104, 122);
			this.PRI_oCbOrderType.MaxDropDownItems = 16;
			this.PRI_oCbOrderType.Name = "PRI_oCbOrderType";
			this.PRI_oCbOrderType.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbOrderType.Sorted = true;
			this.PRI_oCbOrderType.TabIndex = 5;
			this.PRI_oCbOrderType.SelectedIndexChanged += new System.EventHandler(this.CbOrderTypeSelectedIndexChanged);
			// 
			// PRI_oLblOrdType
			// 
			this.PRI_oLblOrdType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblOrdType.Location = new System.Drawing.Point(37, 128);
			this.PRI_oLblOrdType.Name = "PRI_oLblOrdType";
			this.PRI_oLblOrdType.Size = new System.Drawing.Size(61, 16);
			this.PRI_oLblOrdType.TabIndex = 6;
			this.PRI_oLblOrdType.Text = "Price Type";
			this.PRI_oLblOrdType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbContract
			// 
			this.PRI_oCbContract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbContract.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbContract.Location = new System.Drawing.Point(104, 98);
			this.PRI_oCbContract.MaxDropDownItems = 16;
			this.PRI_oCbContract.Name = "PRI_oCbContract";
			this.PRI_oCbContract.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbContract.Sorted = true;
			this.PRI_oCbContract.TabIndex = 4;
			this.PRI_oCbContract.SelectedIndexChanged += new System.EventHandler(this.CbContSelectedIndexChanged);
			// 
			// PRI_oLblExpDate
			// 
			this.PRI_oLblExpDate.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblExpDate.Location = new System.Drawing.Point(50, 104);
			this.PRI_oLblExpDate.Name = "PRI_oLblExpDate";
			this.PRI_oLblExpDate.Size = new System.Drawing.Size(48, 16);
			this.PRI_oLblExpDate.TabIndex = 4;
			this.PRI_oLblExpDate.Text = "Symbol";
			this.PRI_oLblExpDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbProduct
			// 
			this.PRI_oCbProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbProduct.Location = new System.Drawing.Point(104, 74);
			this.PRI_oCbProduct.MaxDropDownItems = 16;
			this.PRI_oCbProduct.Name = "PRI_oCbProduct";
			this.PRI_oCbProduct.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbProduct.Sorted = true;
			this.PRI_oCbProduct.TabIndex = 3;
			this.PRI_oCbProduct.SelectedIndexChanged += new System.EventHandler(this.CbProdSelectedIndexChanged);
			// 
			// PRI_oLblCont
			// 
			this.PRI_oLblCont.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblCont.Location = new System.Drawing.Point(54, 80);
			this.PRI_oLblCont.Name = "PRI_oLblCont";
			this.PRI_oLblCont.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblCont.TabIndex = 2;
			this.PRI_oLblCont.Text = "Product";
			this.PRI_oLblCont.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			this.PRI_oLblExch.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblExch.Location = new System.Drawing.Point(46, 56);
			this.PRI_oLblExch.Name = "PRI_oLblExch";
			this.PRI_oLblExch.Size = new System.Drawing.Size(52, 16);
			this.PRI_oLblExch.TabIndex = 0;
			this.PRI_oLblExch.Text = "Exchange";
			this.PRI_oLblExch.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oDuStopPrice
			// 
			this.PRI_oDuStopPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuStopPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuStopPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuStopPrice.Location = new System.Drawing.Point(104, 194);
			this.PRI_oDuStopPrice.Name = "PRI_oDuStopPrice";
			this.PRI_oDuStopPrice.ReadOnly = false;
			this.PRI_oDuStopPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuStopPrice.Size = new System.Drawing.Size(150, 24);
			this.PRI_oDuStopPrice.TabIndex = 8;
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
			// PRI_oBnPlaceOrder
			// 
			this.PRI_oBnPlaceOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnPlaceOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnPlaceOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnPlaceOrder.Location = new System.Drawing.Point(358, 224);
			this.PRI_oBnPlaceOrder.Name = "PRI_oBnPlaceOrder";
			this.PRI_oBnPlaceOrder.Size = new System.Drawing.Size(80, 40);
			this.PRI_oBnPlaceOrder.TabIndex = 2;
			this.PRI_oBnPlaceOrder.Text = "&Place Order";
			this.PRI_oBnPlaceOrder.Click += new System.EventHandler(this.BnPlaceOrderClick);
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnCancel.Location = new System.Drawing.Point(440, 224);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(80, 40);
			this.PRI_oBnCancel.TabIndex = 3;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oPnlCorrection
			// 
			this.PRI_oPnlCorrection.Controls.Add(this.PRI_oMainGrpBox);
			this.PRI_oPnlCorrection.Location = new System.Drawing.Point(4, 4);
			this.PRI_oPnlCorrection.Name = "PRI_oPnlCorrection";
			this.PRI_oPnlCorrection.Size = new System.Drawing.Size(520, 218);
			this.PRI_oPnlCorrection.TabIndex = 0;
			// 
			// PRI_oGpTouch
			// 
			this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTrigProduct);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblProduct);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTouchPrice);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oDuTouchPrice);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerSymbol);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oCbCompareField);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblCompareField);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerCondition);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerCondition);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerSymbol);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oCbTriggerExchange);
			this.PRI_oGpTouch.Controls.Add(this.PRI_oLblTriggerExchange);
			this.PRI_oGpTouch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oGpTouch.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oGpTouch.Location = new System.Drawing.Point(4, 226);
			this.PRI_oGpTouch.Name = "PRI_oGpTouch";
			this.PRI_oGpTouch.Size = new System.Drawing.Size(516, 98);
			this.PRI_oGpTouch.TabIndex = 1;
			this.PRI_oGpTouch.TabStop = false;
			this.PRI_oGpTouch.Text = "Limit If Touched";
			this.PRI_oGpTouch.Visible = false;
			// 
			// PRI_oCbTrigProduct
			// 
			this.PRI_oCbTrigProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTrigProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTrigProduct.Location = new System.Drawing.Point(104, 42);
			this.PRI_oCbTrigProduct.MaxDropDownItems = 16;
			this.PRI_oCbTrigProduct.Name = "PRI_oCbTrigProduct";
			this.PRI_oCbTrigProduct.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbTrigProduct.Sorted = true;
			this.PRI_oCbTrigProduct.TabIndex = 16;
			this.PRI_oCbTrigProduct.SelectedIndexChanged += new System.EventHandler(this.CbTrigProdSelectedIndexChanged);
			// 
			// PRI_oLblProduct
			// 
			this.PRI_oLblProduct.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblProduct.Location = new System.Drawing.Point(54, 48);
			this.PRI_oLblProduct.Name = "PRI_oLblProduct";
			this.PRI_oLblProduct.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblProduct.TabIndex = 15;
			this.PRI_oLblProduct.Text = "Product";
			this.PRI_oLblProduct.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblTouchPrice
			// 
			this.PRI_oLblTouchPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTouchPrice.Location = new System.Drawing.Point(280, 24);
			this.PRI_oLblTouchPrice.Name = "PRI_oLblTouchPrice";
			this.PRI_oLblTouchPrice.Size = new System.Drawing.Size(70, 16);
			this.PRI_oLblTouchPrice.TabIndex = 14;
			this.PRI_oLblTouchPrice.Text = TRIGGERPRICE_C;
			this.PRI_oLblTouchPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oDuTouchPrice
			// 
			this.PRI_oDuTouchPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuTouchPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuTouchPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuTouchPrice.Location = new System.Drawing.Point(356, 18);
			this.PRI_oDuTouchPrice.Name = "PRI_oDuTouchPrice";
			this.PRI_oDuTouchPrice.ReadOnly = false;
			this.PRI_oDuTouchPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuTouchPrice.Size = new System.Drawing.Size(150, 24);
			this.PRI_oDuTouchPrice.TabIndex = 13;
			// 
			// PRI_oCbTriggerSymbol
			// 
			this.PRI_oCbTriggerSymbol.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbTriggerSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTriggerSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTriggerSymbol.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbTriggerSymbol.Location = new System.Drawing.Point(104, 66);
			this.PRI_oCbTriggerSymbol.MaxDropDownItems = 16;
			this.PRI_oCbTriggerSymbol.Name = "PRI_oCbTriggerSymbol";
			this.PRI_oCbTriggerSymbol.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbTriggerSymbol.Sorted = true;
			this.PRI_oCbTriggerSymbol.TabIndex = 1;
			this.PRI_oCbTriggerSymbol.TextChanged += new System.EventHandler(this.CbTextChanged);
			this.PRI_oCbTriggerSymbol.SelectedIndexChanged += new System.EventHandler(this.CbTrigSymbolSelectedIndexChanged);
			// 
			// PRI_oCbCompareField
			// 
			this.PRI_oCbCompareField.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbCompareField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbCompareField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbCompareField.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbCompareField.Items.AddRange(new object[] {
																	 "CBOT",
																	 "CME",
																	 "LIFFE"});
			this.PRI_oCbCompareField.Location = new System.Drawing.Point(356, 66);
			this.PRI_oCbCompareField.MaxDropDownItems = 16;
			this.PRI_oCbCompareField.Name = "PRI_oCbCompareField";
			this.PRI_oCbCompareField.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbCompareField.Sorted = true;
			this.PRI_oCbCompareField.TabIndex = 3;
			this.PRI_oCbCompareField.SelectedIndexChanged += new System.EventHandler(this.CbCommonSelectedIndexChanged);
			// 
			// PRI_oLblCompareField
			// 
			this.PRI_oLblCompareField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblCompareField.Location = new System.Drawing.Point(268, 72);
			this.PRI_oLblCompareField.Name = "PRI_oLblCompareField";
			this.PRI_oLblCompareField.Size = new System.Drawing.Size(82, 16);
			this.PRI_oLblCompareField.TabIndex = 9;
			this.PRI_oLblCompareField.Text = "Compare Field";
			this.PRI_oLblCompareField.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbTriggerCondition
			// 
			this.PRI_oCbTriggerCondition.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbTriggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTriggerCondition.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTriggerCondition.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbTriggerCondition.Items.AddRange(new object[] {
																		 "CBOT",
																		 "CME",
																		 "LIFFE"});
			this.PRI_oCbTriggerCondition.Location = new System.Drawing.Point(356, 42);
			this.PRI_oCbTriggerCondition.MaxDropDownItems = 16;
			this.PRI_oCbTriggerCondition.Name = "PRI_oCbTriggerCondition";
			this.PRI_oCbTriggerCondition.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbTriggerCondition.Sorted = true;
			this.PRI_oCbTriggerCondition.TabIndex = 2;
			this.PRI_oCbTriggerCondition.SelectedIndexChanged += new System.EventHandler(this.CbCommonSelectedIndexChanged);
			// 
			// PRI_oLblTriggerCondition
			// 
			this.PRI_oLblTriggerCondition.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTriggerCondition.Location = new System.Drawing.Point(256, 48);
			this.PRI_oLblTriggerCondition.Name = "PRI_oLblTriggerCondition";
			this.PRI_oLblTriggerCondition.Size = new System.Drawing.Size(94, 16);
			this.PRI_oLblTriggerCondition.TabIndex = 7;
			this.PRI_oLblTriggerCondition.Text = "Trigger Condition";
			this.PRI_oLblTriggerCondition.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblTriggerSymbol
			// 
			this.PRI_oLblTriggerSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTriggerSymbol.Location = new System.Drawing.Point(2, 72);
			this.PRI_oLblTriggerSymbol.Name = "PRI_oLblTriggerSymbol";
			this.PRI_oLblTriggerSymbol.Size = new System.Drawing.Size(96, 16);
			this.PRI_oLblTriggerSymbol.TabIndex = 5;
			this.PRI_oLblTriggerSymbol.Text = "Trigger Symbol";
			this.PRI_oLblTriggerSymbol.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oCbTriggerExchange
			// 
			this.PRI_oCbTriggerExchange.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbTriggerExchange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTriggerExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTriggerExchange.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbTriggerExchange.Items.AddRange(new object[] {
																		"CBOT",
																		"CME",
																		"LIFFE"});
			this.PRI_oCbTriggerExchange.Location = new System.Drawing.Point(104, 18);
			this.PRI_oCbTriggerExchange.MaxDropDownItems = 16;
			this.PRI_oCbTriggerExchange.Name = "PRI_oCbTriggerExchange";
			this.PRI_oCbTriggerExchange.Size = new System.Drawing.Size(150, 24);
			this.PRI_oCbTriggerExchange.Sorted = true;
			this.PRI_oCbTriggerExchange.TabIndex = 0;
			this.PRI_oCbTriggerExchange.SelectedIndexChanged += new System.EventHandler(this.CbTrigExchangeSelectedIndexChanged);
			// 
			// PRI_oLblTriggerExchange
			// 
			this.PRI_oLblTriggerExchange.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oLblTriggerExchange.Location = new System.Drawing.Point(6, 24);
			this.PRI_oLblTriggerExchange.Name = "PRI_oLblTriggerExchange";
			this.PRI_oLblTriggerExchange.Size = new System.Drawing.Size(92, 16);
			this.PRI_oLblTriggerExchange.TabIndex = 3;
			this.PRI_oLblTriggerExchange.Text = "Trigger Exchange";
			this.PRI_oLblTriggerExchange.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PRI_oLblMessage
			// 
			this.PRI_oLblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oLblMessage.ForeColor = System.Drawing.Color.Red;
			this.PRI_oLblMessage.Location = new System.Drawing.Point(8, 240);
			this.PRI_oLblMessage.Name = "PRI_oLblMessage";
			this.PRI_oLblMessage.Size = new System.Drawing.Size(186, 14);
			this.PRI_oLblMessage.TabIndex = 4;
			this.PRI_oLblMessage.Visible = false;
			// 
			// PRI_oBnUpdateOrder
			// 
			this.PRI_oBnUpdateOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PRI_oBnUpdateOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnUpdateOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnUpdateOrder.Location = new System.Drawing.Point(202, 236);
			this.PRI_oBnUpdateOrder.Name = "PRI_oBnUpdateOrder";
			this.PRI_oBnUpdateOrder.Size = new System.Drawing.Size(58, 24);
			this.PRI_oBnUpdateOrder.TabIndex = 5;
			this.PRI_oBnUpdateOrder.Text = "&Update";
			this.PRI_oBnUpdateOrder.Visible = false;
			this.PRI_oBnUpdateOrder.Click += new System.EventHandler(this.BnUpdateOrderClick);
			// 
			// PlaceOrder
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(524, 268);
			this.Controls.Add(this.PRI_oBnUpdateOrder);
			this.Controls.Add(this.PRI_oLblMessage);
			this.Controls.Add(this.PRI_oPnlCorrection);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oBnPlaceOrder);
			this.Controls.Add(this.PRI_oGpTouch);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlaceOrder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Place Order";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Closed += new System.EventHandler(this.FrmClosed);
			this.PRI_oMainGrpBox.ResumeLayout(false);
			this.PRI_oPnlCorrection.ResumeLayout(false);
			this.PRI_oGpTouch.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The setter does more than store the flag: false locks the instrument fields through
		/// ModifyOrderControls, and true resets the whole form through RefreshControls, each time
		/// it is assigned.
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
				if (value == false)
				{
					ModifyOrderControls();
				}
				else
				{
					RefreshControls();
				}
			}
		}

        /// <summary>
        /// Seeds each price spinner with the five entries so index 1 holds a price ("0" at first).
        /// Order and stop price share DuSelectedItemChanged, which steps against PRI_sToken; the
        /// touch price has its own handler, which steps against the trigger symbol's token.
        /// </summary>
        private void InitEvents()
        {
			try
			{
				PRI_oNuOrderSize.Nm.ValueChanged += new EventHandler(NuOrderSizeValueChanged);
				PRI_oNuOrderSize.Nm.TextChanged += new EventHandler(NuOrderSizeTextChanged);

				PRI_oDuOrderPrice.Dm.Items.Add(FIRST);
				PRI_oDuOrderPrice.Dm.Items.Add("0");
				PRI_oDuOrderPrice.Dm.Items.Add(LAST);
				PRI_oDuOrderPrice.Dm.Items.Add(ZERO);
				PRI_oDuOrderPrice.Dm.Items.Add(EMPTY);
				PRI_oDuOrderPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);
				
				PRI_oDuStopPrice.Dm.Items.Add(FIRST);
				PRI_oDuStopPrice.Dm.Items.Add("0");
				PRI_oDuStopPrice.Dm.Items.Add(LAST);
				PRI_oDuStopPrice.Dm.Items.Add(ZERO);
				PRI_oDuStopPrice.Dm.Items.Add(EMPTY);
				PRI_oDuStopPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);
				
				PRI_oDuTouchPrice.Dm.Items.Add(FIRST);
				PRI_oDuTouchPrice.Dm.Items.Add("0");
				PRI_oDuTouchPrice.Dm.Items.Add(LAST);
				PRI_oDuTouchPrice.Dm.Items.Add(ZERO);
				PRI_oDuTouchPrice.Dm.Items.Add(EMPTY);
				PRI_oDuTouchPrice.Dm.SelectedItemChanged += new EventHandler(DuTouchSelectedItemChanged);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
        }

		/// <summary>
		/// Clearing a box's selection runs its change handler when it had one; for the exchange box
		/// that empties the product, contract and duration lists. Where EMPTY is in a spinner's
		/// list, selecting it makes the handler shrink that list to one blank entry until
		/// PopulatePrice rebuilds it.
		/// </summary>
		private void ResetFields()
		{
			try
			{
				PRI_oCbExchange.SelectedIndex = -1;
				PRI_oCbProduct.SelectedIndex = -1;
				PRI_oCbContract.SelectedIndex = -1;
				PRI_oCbOrderType.SelectedIndex = -1;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oCbOrderDuration.SelectedIndex = -1;
                PRI_oCbTriggerExchange.SelectedIndex = -1;
                PRI_oCbTrigProduct.SelectedIndex = -1;
				PRI_oCbTriggerCondition.SelectedIndex = -1;
				PRI_oCbTriggerSymbol.SelectedIndex = -1;
				PRI_oCbCompareField.SelectedIndex = -1;

				PRI_oTxtBid.Text = string.Empty;
				PRI_oTxtAsk.Text = string.Empty;
				PRI_oTxtBidSize.Text = string.Empty;
				PRI_oTxtAskSize.Text = string.Empty;
				PRI_oTxtLast.Text = string.Empty;
				PRI_oTxtLastSize.Text = string.Empty;

				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oNuOrderSize.Value = 0;

				// Whole-unit sizes with step 1 until SetNmDecimals applies the selected market's
				// volume precision and increment.
				PRI_oNuOrderSize.SetDecimals(0, 1);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Recolours by side from the current global options. The account list is rebuilt only when
		/// Preferences.AccountChanged is set, and PopulateAccounts keeps the selected account where
		/// its text still exists.
		/// </summary>
		public void UpdateSettings()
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
                if (Preferences.AccountChanged==true)
				{
					PopulateAccounts();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		protected void OnInactiveAccountsFetched()
		{
			try
			{
				PopulateAccounts();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Colours the form and the six read-only quote boxes with the side colour.
		/// </summary>
		private void ApplyColor(Color oColor)
		{
			try
			{
				BackColor = oColor;
				PRI_oTxtAsk.BackColor = oColor;
				PRI_oTxtAskSize.BackColor = oColor;
				PRI_oTxtBid.BackColor = oColor;
				PRI_oTxtBidSize.BackColor = oColor;
				PRI_oTxtLast.BackColor = oColor;
				PRI_oTxtLastSize.BackColor = oColor;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}
		/// <summary>
		/// Returns 1 when the fields are complete and 0 otherwise, after showing a message and
		/// focusing the first failing field. Checks run in a fixed order, and an exception also
		/// counts as invalid. The release time fails only when it is earlier than now.
		/// </summary>
		private int validateOrder()
		{
			try
			{
				if (PRI_oCbAccounts.Text.Length == 0)
				{
					AppMain.pMessage("Select an Account");
					PRI_oCbAccounts.Focus();
					return 0;
				}

				if (PRI_oCbExchange.Text.Length == 0)
				{
					AppMain.pMessage("Select an Exchange for the order");
					PRI_oCbExchange.Focus();
					return 0;
				}

				if (PRI_oCbProduct.Text.Length == 0)
				{
					AppMain.pMessage("Select a Product for the order ");
					PRI_oCbProduct.Focus();
					return 0;
				}

				if (PRI_oCbContract.Text.Length == 0)
				{
					AppMain.pMessage("Select a Contract for the order");
					PRI_oCbContract.Focus();
					return 0;
				}

				if (PRI_oChkRelease.Checked && PRI_oDtRelease.Value < System.DateTime.Now)
				{
					AppMain.pMessage("Release time should be greater than the current time");
					PRI_oDtRelease.Focus();
					return 0;
				}

				if (PRI_oCbOrderType.Text.Length == 0)
				{
					AppMain.pMessage("Select an Order Type");
					PRI_oCbOrderType.Focus();
					return 0;
				}

				if (PRI_oNuOrderSize.Value <= 0)
				{
					AppMain.pMessage("Enter a non-zero quantity as Order Size");
					PRI_oNuOrderSize.Focus();
					return 0;
				}

				// The order price is required only while its spinner is enabled, so market and
				// touch-market types pass with it blank.
				if ((MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.SelectedItem) && PRI_oDuOrderPrice.Enabled == true) )
				{
					AppMain.pMessage("Enter the Order Price");
					PRI_oDuOrderPrice.Focus();
					return 0;
				}

				// The touch price is required only for the two touch types; the stop spinner below
				// is checked only when it is both enabled and visible, as the EnDis methods leave
				// it.
				if (MainFrame.IsEmpty(PRI_oDuTouchPrice.Dm.SelectedItem))
				{
					if(PRI_oCbOrderType.Text == "Limit if Touched" || PRI_oCbOrderType.Text == "Market if Touched")
						{
							AppMain.pMessage("Enter the Trigger Price");
							PRI_oDuTouchPrice.Focus();
							return 0;
						}
				}
				if ((MainFrame.IsEmpty(PRI_oDuStopPrice.Dm.SelectedItem) && PRI_oDuStopPrice.Enabled == true && PRI_oDuStopPrice.Visible == true))
				{
					AppMain.pMessage("Enter the Trigger Price");
					PRI_oDuStopPrice.Focus();
					return 0;
				}

				// Touch orders also need a trigger exchange, symbol, condition and compare field;
				// the symbol box is tested by its text, so a typed symbol passes here even if it
				// is not in the list.
				if (PRI_oCbOrderType.Text == "Limit if Touched" || PRI_oCbOrderType.Text == "Market if Touched") 
				{				
					if (PRI_oCbTriggerExchange.Text.Length == 0) {
						AppMain.pMessage("Select a touch exchange for the order");
						PRI_oCbTriggerExchange.Focus();
						return 0;
					}

					if (PRI_oCbTriggerSymbol.Text.Length == 0) {
						AppMain.pMessage("Enter a touch symbol for the order");
						PRI_oCbTriggerSymbol.Focus();
						return 0;
					}
					
					if (PRI_oCbTriggerCondition.Text.Length == 0) {
						AppMain.pMessage("Select trigger condition");
						PRI_oCbTriggerCondition.Focus();
						return 0;
					}

					if (PRI_oCbCompareField.Text.Length == 0) {
						AppMain.pMessage("Select compare field");
						PRI_oCbCompareField.Focus();
						return 0;
					}
			
				}

				return 1;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		/// <summary>
		/// Thin wrapper so the order can also be sent through the public doPlaceOrder.
		/// </summary>
		private void BnPlaceOrderClick(object oSender, EventArgs oArgs)
		{
			try
			{
                doPlaceOrder();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Builds and sends one order. A new order gets route, duration, optional release time,
		/// size and a generated id; a modification carries the stored order's position 15, a total
		/// size and a revision code. Common fields, type-specific prices and account data follow.
		/// Any early return leaves nothing stored or sent.
		/// </summary>
		public void doPlaceOrder()
		{
			try
			{
				OrderRecord oOrder = null;				
				AccountRecord oAcc;
				OrderRecord oStoredOrder;
				ExchangeRecord oExchange;
				MarketRecord oTrigMarket;
				string sAccKey;
				string sOrderType = string.Empty;
				string sOrderPrice=string.Empty;
				string sStopPrice=string.Empty;
				string sToken;
				string sTrigToken;
				string sStatus;
				string sTxRevision = null;
				string sOrderSize;
				int iRevision = 0;
				decimal nOrgSize=0;

				if (validateOrder() == 0)
				{
					return;
				}
			
				// validateOrder has already ensured the exchange and contract boxes are non-empty,
				// so both SelectedItem calls have a value here.
				sToken = AppMain.generateToken(PRI_oCbExchange.SelectedItem.ToString(), PRI_oCbContract.SelectedItem.ToString());
				
                // Limit-style types convert the spinner text to API format against the instrument
                // token; an empty result means the conversion failed and stops the order. Other
                // types keep sOrderPrice empty, which also feeds the revision test on a modify.
                if(( this.PRI_oCbOrderType.Text == "Limit" ) || (this.PRI_oCbOrderType.Text == "Stop Limit") || (this.PRI_oCbOrderType.Text == "Limit if Touched"))
				{
					sOrderPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuOrderPrice.Dm.SelectedItem.ToString());
					if (sOrderPrice.Length==0)
					{
						AppMain.pMessage("Invalid Order Price");
						PRI_oDuOrderPrice.Select();
						PRI_oDuOrderPrice.Focus();
						return;
					}
				}

				// The size string is the decimal as formatted by ToString, e.g. 5 gives "5".
				nOrgSize = PRI_oNuOrderSize.Value;
				sOrderSize = nOrgSize.ToString();

				// A typed trigger symbol is added to the list so a later FindStringExact finds it.
				if (PRI_oCbTriggerSymbol.FindStringExact(PRI_oCbTriggerSymbol.Text) == -1)
				{
					PRI_oCbTriggerSymbol.Items.Add(PRI_oCbTriggerSymbol.Text);
				}
				OMRequest oFOOrder;
				if(this.IsNewOrder)
				{
					oOrder = new OrderRecord();
					// The exchange record is keyed by FCM id, IB id and exchange text; if it is
					// missing, the route and duration positions are left unset.
					if(AppMain.PUB_oExchangeStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, PRI_oCbExchange.Text), out oExchange))
					{
						oOrder.Set(35, oExchange.Get(ExchangeDataPos.ORDER_ROUTE));
						
							string sDur = PRI_oCbOrderDuration.Text;
							// The duration "IOC" is sent as "OC" and any other duration text is
							// sent as shown; position 24 gets "0" in both cases.
							if (sDur == "IOC")
							{
								oOrder.Set(28, "OC");
								oOrder.Set(24, "0");								
							}
							else
							{
								oOrder.Set(28, PRI_oCbOrderDuration.Text);
								oOrder.Set(24, "0");								
							}
					}

					// The release time is written only when the box is checked, formatted by
					// OMMisc.OMgetFmtTime with format 7.
					if (PRI_oChkRelease.Checked == true)
					{
						oOrder.Set(99, OMMisc.OMgetFmtTime(PRI_oDtRelease.Value, 7));
					}

					oOrder.Set(25, sOrderSize);

					// One generated id serves as the local store key and as the value of two
					// fields. The order gets the pending status text and is stored just before the
					// request is sent, and taken out again if the send fails.
					sTxRevision = MainFrame.GetUniqueID();
					oOrder.Set(68, sTxRevision);						
					oOrder.Set(97, sTxRevision);
					oOrder.Set(27, "waiting for infrastructure acknowledgement");
				}
				else
				{
					// If the edited order is no longer in the store, the method returns without a
					// message.
					if (AppMain.PUB_oOrderStore.Contains(this.PUB_sCurrOrdId, out oStoredOrder))
					{
						oOrder = new OrderRecord();
						oOrder.Set(15, oStoredOrder.Get(15));

						// The size sent is the entered remaining size plus the stored filled
						// volume, as a display volume. For example, 3 entered with a stored fill
						// showing "2" sends "5" at position 25.
						string sFilled = MarketDataStore.GetDisplayVolume(sToken, oStoredOrder.Get(51), false);
						decimal nTotalSize = nOrgSize;
						if (!MainFrame.IsEmpty(sFilled))
						{
							nTotalSize += decimal.Parse(sFilled);
						}
						oOrder.Set(25, nTotalSize.ToString());
					}
					else
					{
						return;
					}

					// String comparison against stored positions 56 (size) and 23 (price). For
					// example, size "5" equal but price "101" against "100" gives REV_PRICE.
					// Values that match in number but are formatted differently, such as "5" and
					// "5.0", count as a change.
					if (sOrderSize == oStoredOrder.Get(56) && sOrderPrice != oStoredOrder.Get(23))
					{
						iRevision = REV_PRICE;
					}
					else if (sOrderSize != oStoredOrder.Get(56) && sOrderPrice == oStoredOrder.Get(23))
					{
						iRevision = REV_ORG_VOL_CHANGE;
					}
					else if (sOrderSize != oStoredOrder.Get(56) && sOrderPrice != oStoredOrder.Get(23))
					{
						iRevision = REV_PRICE_ORG_VOL;
					}
					oOrder.Set(34, iRevision.ToString());
				}

				// Copies the value at position 27 of the instrument's market record into the
				// order's position 32, when the market is known.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oTrigMarket))
				{
					sStatus = oTrigMarket.Get(27);
					oOrder.Set(32, sStatus);
				}

				// Maps the display type to the API code, the reverse of GetDisplayOrderType for
				// the six listed types. Market clears both prices; the stop types convert the stop
				// spinner; the touch types require the trigger market in the store, convert the
				// touch price against the trigger token and add the trigger fields.
				switch(PRI_oCbOrderType.Text)
				{
					case "Limit":
						sOrderType = "L";
						sStopPrice = string.Empty; 
						break;
					case "Market":
						sOrderType ="M";
						sOrderPrice=string.Empty;
						sStopPrice=string.Empty;
						break;
					case "Stop Limit":
						sOrderType = "SLMT";

						sStopPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuStopPrice.Dm.SelectedItem.ToString ());
						if (sStopPrice.Length==0)
						{
							AppMain.pMessage("Invalid Stop Price");
							PRI_oDuStopPrice.Select();
							PRI_oDuStopPrice.Focus();
							return;
						}
						break;
					case "Stop Market":
						sOrderType = "STP";

						sStopPrice = MainFrame.GetInAPIFormat(sToken, PRI_oDuStopPrice.Dm.SelectedItem.ToString ());
						if (sStopPrice.Length==0)
						{
							AppMain.pMessage("Invalid Stop Price");
							PRI_oDuStopPrice.Select();
							PRI_oDuStopPrice.Focus();
							return;
						}
						break;

					case "Limit if Touched":
						sTrigToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
						if (!AppMain.PUB_oMarketStore.Contains(sTrigToken))
						{
							AppMain.pMessage("Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.");
							return;
						}
						sOrderType = "LIT";
						sStopPrice = MainFrame.GetInAPIFormat(sTrigToken,PRI_oDuTouchPrice.Dm.SelectedItem.ToString());
						if (sStopPrice.Length==0)
						{
							AppMain.pMessage("Invalid Trigger Price");
							PRI_oDuTouchPrice.Select();
							PRI_oDuTouchPrice.Focus();
							return;
						}
						// Trigger fields are added only for the two touch types, so other orders
						// never carry positions 87 to 90.
						PopulateTouchData(oOrder);

						break;
					case "Market if Touched":
						
						sTrigToken = AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
						if (!AppMain.PUB_oMarketStore.Contains(sTrigToken))
						{
							AppMain.pMessage("Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.");
							return;
						}

						sOrderType = "MIT";
						sStopPrice = MainFrame.GetInAPIFormat(sTrigToken, PRI_oDuTouchPrice.Dm.SelectedItem.ToString());
						if (sStopPrice.Length==0)
						{
							AppMain.pMessage("Invalid Trigger Price");
							PRI_oDuTouchPrice.Select();
							PRI_oDuTouchPrice.Focus();
							return;
						}
						PopulateTouchData(oOrder);
						break;
				}

				// The account is resolved before anything is stored, so an unknown account leaves
				// no order entry to clean up.
				sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
				if(sAccKey == null || AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)==false)
				{
					AppMain.pMessage("No details exist for the selected account", MessageBoxIcon.Asterisk);
					return;
				}

				oOrder.Set(7, PRI_oCbExchange.SelectedItem.ToString());
				oOrder.Set(63, PRI_oCbContract.SelectedItem.ToString());
				// Side comes only from the buy radio: anything other than buy checked is sent as
				// "S".
				oOrder.Set(19, PRI_oRdBuy.Checked? "B" : "S");
				oOrder.Set(30, sOrderType);
				oOrder.Set(23, sOrderPrice);
				oOrder.Set(20, sOrderSize);
                oOrder.Set(29, sStopPrice);
				oOrder.Set(42, PRI_oCbExchange.SelectedItem.ToString());
				oOrder.Set(40, sToken);
				oOrder.Set(2, oAcc.Get(24));
				oOrder.Set(1, oAcc.Get(2));
				oOrder.Set(45, AppMain.PUB_oLoginDetails.sUser);
				oOrder.Set(9, AppMain.PUB_oLoginDetails.sFCMID);
				oOrder.Set(12, oAcc.Get(6));

				// A new order is stored under the id written to positions 68 and 97; modifications
				// are not added here.
				if (this.IsNewOrder)
				{
					AppMain.PUB_oOrderStore.Add(sTxRevision,oOrder);
				}
				// placeOrder returning 1 counts as sent; the button then stays disabled until a
				// change handler enables it again. Any other return on a new order removes the
				// entry through both Remove and RemoveInternal.
				if (AppMain.PUB_oOmneConn.placeOrder(oOrder, this.IsNewOrder, null, true, AppMain.PUB_oLoginDetails.sUserType, OrderRRStub.RqCB, "None", out oFOOrder, false, null) == 1)
				{
					if (this.IsNewOrder)
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Order sent. ", null, false);
					}
					else
					{
						AppMain.PUB_oMainFrame.UpdateStatus("Modify Order sent. ", null, false);
					}
					this.PRI_oBnPlaceOrder.Enabled = false;
				}
				else if (this.IsNewOrder)
				{
					AppMain.PUB_oOrderStore.Remove(sTxRevision);
					AppMain.PUB_oOrderStore.RemoveInternal(sTxRevision);
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Writes the three trigger box texts unchanged to positions 88, 87 and 89, and maps the
		/// compare field label to "22", "25" or "6" at position 90; any other text leaves position
		/// 90 unset.
		/// </summary>
		private void PopulateTouchData(OrderRecord oBaseOrder)
		{
			try
			{
				oBaseOrder.Set(88, PRI_oCbTriggerExchange.Text);
				oBaseOrder.Set(87, PRI_oCbTriggerSymbol.Text);
				oBaseOrder.Set(89,PRI_oCbTriggerCondition.Text);
				switch(PRI_oCbCompareField.Text)
				{
					case "Bid Price":
						oBaseOrder.Set(90, 22.ToString());
						break;
					case "Offer Price":
						oBaseOrder.Set(90,25.ToString());
						break;
					case "Last Price":
						oBaseOrder.Set(90,6.ToString());
						break;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}
		
		/// <summary>
		/// Converts an API price to display tick format using the market record's value at position
		/// 3; an exception returns an empty string, so callers show a blank price.
		/// </summary>
		private static string GetTickPrice(MarketRecord oMarketData, string oAPIPrice)
		{
			try
			{
				return CalTick.GetInTickFormat(oMarketData.Get(3), oAPIPrice);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		/// <summary>
		/// Fills the window from an order given by API type code, instrument token, prices and
		/// account key. The order of steps matters because each selection runs handlers that reset
		/// later fields. If the token is not in the market store, a message is shown and nothing
		/// changes.
		/// </summary>
		public void Initialize(string sOrderType, string sToken, decimal mOrdSize, string oOrderLP, string oOrderSP, string sAccKey, bool bIsBuyOrder, string sOrderDur, string sTriggerExchange, string sTriggerSymbol, string sTriggerCondition, string sCompareField)
		{
			try
			{
				MarketRecord oMarket;				
				if(AppMain.PUB_oMarketStore.Contains(sToken, out oMarket)==false)
				{
					AppMain.pMessage("Insufficient symbol information");
					return;
				}
				PRI_oNuOrderSize.Value = 0;
				PRI_sToken = sToken;

				// Clearing the exchange first forces the change handler even when the same
				// exchange is selected again, so products and durations are rebuilt before the
				// product and contract are selected.
				PRI_oCbExchange.SelectedIndex = -1;
				PRI_oCbExchange.SelectedItem = oMarket.Get(0);
				PRI_oCbProduct.SelectedItem = oMarket.Get(27);
				PRI_oCbContract.SelectedItem = oMarket.Get(1);
				
				// The account is selected after the exchange cascade because PopulateContractProd
				// clears the account selection.
				PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);

				if (sOrderType == "LIT" || sOrderType == "MIT")
				{
					PRI_oCbTriggerExchange.SelectedItem = sTriggerExchange;
					PRI_oCbTriggerExchange.Text = sTriggerExchange;
					PRI_oCbTriggerSymbol.Text = sTriggerSymbol;
					PRI_oCbTriggerCondition.SelectedItem = sTriggerCondition;
					// Reverses the mapping in PopulateTouchData: "22", "25" and "6" select the
					// three labels, and any other value is tried as a label as it stands.
					switch(sCompareField)
					{
						case "22":
							PRI_oCbCompareField.SelectedItem = "Bid Price";
							break;
						case "25":
							PRI_oCbCompareField.SelectedItem = "Offer Price";
							break;
						case "6":
							PRI_oCbCompareField.SelectedItem = "Last Price";
							break;
						default:
							PRI_oCbCompareField.SelectedItem = sCompareField;
							break;
					}
				}

				// The size is set after the cascade because PopulateContractProd zeroes it.
				PRI_oNuOrderSize.Value = mOrdSize;

				// A null duration picks the first listed duration; with an empty list the box is
				// left alone.
				if (PRI_oCbOrderDuration.Items.Count > 0)
				{
					if (sOrderDur != null) 
					{
						PRI_oCbOrderDuration.SelectedItem = sOrderDur;
					}
					else 
					{
						PRI_oCbOrderDuration.SelectedIndex = 0;
					}
				}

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

				// Selecting the type runs CbOrderTypeSelectedIndexChanged, which seeds prices from
				// the live market; the spinners are then blanked so the switch below can replace
				// those prices with the order's own.
				PRI_oCbOrderType.SelectedItem = GetDisplayOrderType(sOrderType);				
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;

				string sLimitPrice;
				switch (sOrderType)
				{
					case "L":
						EnDisLowerPart(false, null);
						LimitEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarket, oOrderLP));
						break;
					case "M":
						EnDisLowerPart(false, null);
						MarketEnDis();
						break;
					case "SLMT":
						EnDisLowerPart(false, null);
						StopEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarket, oOrderLP));
						PopulatePrice(PRI_oDuStopPrice.Dm, GetTickPrice(oMarket, oOrderSP));
						break;
					case "LIT":
						// For touch types the trigger token is built into sLimitPrice and used to
						// format the touch price, while the limit price is formatted against the
						// order's own market.
						sLimitPrice = AppMain.generateToken(sTriggerExchange, sTriggerSymbol);
						EnDisLowerPart(true, "Limit if Touched");
						TouchLimitEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarket, oOrderLP));
						PopulatePrice(PRI_oDuTouchPrice.Dm, CalTick.GetInTickFormat(sLimitPrice, oOrderSP));
						break;
					case "STP":
						EnDisLowerPart(false, null);
						StopMarketEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm,GetTickPrice(oMarket, oOrderLP));
						PopulatePrice(PRI_oDuStopPrice.Dm, GetTickPrice(oMarket, oOrderSP));
						break;
					case "MIT":
						sLimitPrice = AppMain.generateToken(sTriggerExchange, sTriggerSymbol);
						EnDisLowerPart(true, "Market if Touched");
						TouchMarketEnDis();
						PopulatePrice(PRI_oDuOrderPrice.Dm, GetTickPrice(oMarket, oOrderLP));
						PopulatePrice(PRI_oDuTouchPrice.Dm, CalTick.GetInTickFormat(sLimitPrice, oOrderSP));
						break;
				}

				// Quotes are refreshed for PRI_sToken, which the contract selection may already
				// have reset from the box texts.
				PopulateRightSidePricesWithToken();

                if (PRI_oCbOrderType.Text == "Market if Touched" || PRI_oCbOrderType.Text == "Limit if Touched")
                {
                    
                    PRI_oLblStopPrice.Text = TRIGGERPRICE_C;
                }
                else
                {
                    PRI_oLblStopPrice.Text = STOPPRICE_C;
                }
			}
			catch(Exception oEx)
			{				
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns null for an unknown code or on an exception. "E" and "MTL" map to names that
		/// PopulateOrderType does not add to the type box.
		/// </summary>
		public static string GetDisplayOrderType(string sAPIOrderType)
		{
			try
			{
				switch (sAPIOrderType)
				{
					case "L":
						return "Limit";
					case "M":
						return "Market";
					case "SLMT":
						return "Stop Limit";
					case "STP":
						return "Stop Market";
				    case "LIT":
						return "Limit if Touched";
					case "MIT":
						return "Market if Touched";
					case "E":
						return "Manual Fill";
					case "MTL":
						return "Market to Limit";
				}
				return null;
			}
			catch(Exception oEx)
			{				
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}

		/// <summary>
		/// Limit: size and order price editable; stop price shown but disabled, so validateOrder
		/// skips it.
		/// </summary>
		private void LimitEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oLblStopPrice.Visible = true;
				PRI_oDuStopPrice.Visible = true;
				PRI_oDuStopPrice.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Stop Limit: size, order price and stop price all editable.
		/// </summary>
		private void StopEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oLblStopPrice.Visible = true;
				PRI_oDuStopPrice.Visible = true;
				PRI_oDuStopPrice.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Limit if Touched: order price editable; the stop row is hidden because the trigger price
		/// sits in the touch section.
		/// </summary>
		private void TouchLimitEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oLblStopPrice.Visible = false;
				PRI_oDuStopPrice.Visible = false;
				PRI_oDuStopPrice.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}		
		}

		/// <summary>
		/// Market if Touched: only the size is editable in the main section; the stop row is
		/// hidden.
		/// </summary>
		private void TouchMarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = false;
				PRI_oLblStopPrice.Visible = false;
				PRI_oDuStopPrice.Visible = false;
				PRI_oDuStopPrice.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Stop Market: the order price is disabled and the stop price editable.
		/// </summary>
		private void StopMarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = false;
				PRI_oLblStopPrice.Visible = true;
				PRI_oDuStopPrice.Visible = true;
				PRI_oDuStopPrice.Enabled = true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Market: the order price is disabled and the stop row shown but disabled, so neither
		/// price is required.
		/// </summary>
		private void MarketEnDis()
		{
			try
			{
				PRI_oNuOrderSize.Enabled = true;
				PRI_oDuOrderPrice.Enabled = false;
				PRI_oLblStopPrice.Visible = true;
				PRI_oDuStopPrice.Visible = true;
				PRI_oDuStopPrice.Enabled = false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A type change re-enables sending unless the order is complete, then rebuilds layout and
		/// prices.
		/// </summary>
		protected void CbOrderTypeSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
				PopulateWindowPrices();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sets the layout for the chosen type, seeds prices from the live market, refreshes the
		/// quotes and size precision, and sets the stop caption. An empty type text (index -1)
		/// changes no layout but still clears and refreshes.
		/// </summary>
		private void PopulateWindowPrices()
		{
			try
			{
				switch(PRI_oCbOrderType.Text)
				{
					case "Limit":
						EnDisLowerPart(false, null);
						LimitEnDis();
						break;
					case "Stop Limit":
						EnDisLowerPart(false, null);
						StopEnDis();
						break;
					case "Limit if Touched":
						EnDisLowerPart(true, PRI_oCbOrderType.Text);
						TouchLimitEnDis();
						break;
					case "Stop Market":
						EnDisLowerPart(false, null);
						StopMarketEnDis();
						break;
					case "Market if Touched":
						EnDisLowerPart(true, PRI_oCbOrderType.Text);
						TouchMarketEnDis();
						break;
					case "Market":
						EnDisLowerPart(false, null);
						MarketEnDis();
						break;
				}
				PopulatePriceToControls();

				PopulateRightSidePrices();

                if (PRI_oCbOrderType.Text == "Market if Touched" || PRI_oCbOrderType.Text == "Limit if Touched")
                {
                    
                    PRI_oLblStopPrice.Text = TRIGGERPRICE_C;
                }
                else
                {
                    PRI_oLblStopPrice.Text = STOPPRICE_C;
                }
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Resizes the form only when visibility actually changes, so repeated calls do not drift.
		/// With the group's designer height of 98, showing it adds 104 pixels and hiding it takes
		/// 104 away.
		/// </summary>
		private void EnDisLowerPart(bool bVisible, string sText)
		{
			try
			{
				if (bVisible == true)
				{
					if(PRI_oGpTouch.Visible == false)
					{
						this.Height += PRI_oGpTouch.Height + 6;
					}
					PRI_oGpTouch.Visible = true;
					PRI_oGpTouch.Text = sText;
				}
				else
				{
					if(PRI_oGpTouch.Visible == true)
					{
						this.Height -= PRI_oGpTouch.Height + 6;
					}
					PRI_oGpTouch.Visible = false;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the market's volume precision and increment to the size box; an unknown token
		/// leaves the current setting.
		/// </summary>
		private void SetNmDecimals(string sToken)
		{
			try
			{
				MarketRecord oMarket;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarket) == false)
				{
					return;
				}
				PRI_oNuOrderSize.SetDecimals(oMarket.VolPrecision, oMarket.VolIncrement);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Rebuilds PRI_sToken from the exchange and contract box texts, so later notifications and
		/// price steps follow the current instrument.
		/// </summary>
		private void PopulateRightSidePrices()
		{
			try
			{
				PRI_sToken=AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
				SetNmDecimals(PRI_sToken);
				PopulateRightSidePricesWithToken();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// For last (positions 9 and 8), ask (7 and 6) and bid (5 and 4), a non-empty volume shows
		/// the size and "at" with the price; otherwise only the price is written. Nothing is shown
		/// when the token is not in the market store.
		/// </summary>
		private void PopulateRightSidePricesWithToken()
		{
			try
			{
				MarketRecord oMarket;
				if(!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMarket))
				{
					return;
				}

				string sPrice;
				string sVol;
				
				sVol=MarketDataStore.GetDisplayVolume(PRI_sToken,oMarket.Get(9), false);
				sPrice=GetTickPrice(oMarket, oMarket.Get(8));
				if(sVol.Length>0){
					PRI_oTxtLastSize.Text=sVol;
					PRI_oTxtLast.Text="at    "+sPrice;
				}else{
					PRI_oTxtLast.Text=sPrice;
				}
				
				sVol=MarketDataStore.GetDisplayVolume(PRI_sToken,oMarket.Get(7), false);
				sPrice=GetTickPrice(oMarket, oMarket.Get(6));
				if(sVol.Length>0){
					PRI_oTxtAskSize.Text=sVol;
					PRI_oTxtAsk.Text="at    "+sPrice;
				}else{
					PRI_oTxtAsk.Text=sPrice;
				}
				
				sVol=MarketDataStore.GetDisplayVolume(PRI_sToken,oMarket.Get(5), false);
				sPrice=GetTickPrice(oMarket, oMarket.Get(4));
				if(sVol.Length>0){
					PRI_oTxtBidSize.Text=sVol;
					PRI_oTxtBid.Text="at    "+sPrice;
				}else{
					PRI_oTxtBid.Text=sPrice;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The six display names are the only types doPlaceOrder can send; the box is sorted, so
		/// they appear alphabetically.
		/// </summary>
		private void PopulateOrderType()
		{
			try
			{
				PRI_oCbOrderType.Items.Clear();
				PRI_oCbOrderType.Items.Add("Limit");
				PRI_oCbOrderType.Items.Add("Market");
				PRI_oCbOrderType.Items.Add("Stop Limit");
				PRI_oCbOrderType.Items.Add("Stop Market");
				PRI_oCbOrderType.Items.Add("Limit if Touched");
				PRI_oCbOrderType.Items.Add("Market if Touched");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        /// <summary>
        /// Remembers the selected account text and selects it again after the list is rebuilt.
        /// </summary>
        private void PopulateAccounts()
        {
            try
            {
                string sSelAcc = PRI_oCbAccounts.SelectedItem as string;                
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);
                if( sSelAcc != null )
                {
                    PRI_oCbAccounts.SelectedItem = sSelAcc;
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		/// <summary>
		/// Scans every market key and adds each distinct value at position 27 for markets whose
		/// position 0 equals the exchange. It then resets duration, prices, account, type and size,
		/// so callers such as Initialize must set those afterwards. The catch calls EndUpdate to
		/// balance BeginUpdate.
		/// </summary>
		private void PopulateContractProd(string sExchange)
		{ 
			try
			{
				MarketRecord oMarket;
				string[] oKeys = AppMain.PUB_oMarketStore.GetKeys();
				PRI_oCbProduct.Items.Clear();
				PRI_oCbProduct.BeginUpdate();
				PRI_oCbProduct.Sorted=false;
				for (int i=0; i<oKeys.Length; i++)
				{
					if (AppMain.PUB_oMarketStore.Contains(oKeys[i],out oMarket) && sExchange==oMarket.Get(0))
					{
						if (PRI_oCbProduct.FindStringExact(oMarket.Get(27))==-1)
						{
							PRI_oCbProduct.Items.Add(oMarket.Get(27));
						}
					}
				}
				// Runs while the exchange handler has cleared the durations and not yet refilled
				// them, so in that path the list is empty and the handler selects the first
				// duration itself.
				if(PRI_oCbOrderDuration.Items.Count > 0)
				{
					PRI_oCbOrderDuration.SelectedIndex = 0;
				}
				PRI_oCbProduct.Sorted=true;
				PRI_oCbProduct.EndUpdate();

				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Enabled = true;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oCbOrderType.SelectedIndex = -1;
				PRI_oNuOrderSize .Value = 0;

			}
			catch(Exception oEx)
			{
				PRI_oCbProduct.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

        /// <summary>
        /// Trigger-side counterpart of PopulateContractProd: it fills only the trigger product box
        /// and blanks the touch price.
        /// </summary>
        private void PopulateTouchProd(string sExchange)
		{ 
			try
			{
				MarketRecord oMarket;
				string[] oKeys = AppMain.PUB_oMarketStore.GetKeys();
				PRI_oCbTrigProduct.Items.Clear();
				PRI_oCbTrigProduct.BeginUpdate();
				PRI_oCbTrigProduct.Sorted=false;
				for (int i=0; i<oKeys.Length; i++)
				{
					if (AppMain.PUB_oMarketStore.Contains(oKeys[i],out oMarket) && sExchange==oMarket.Get(0))
					{
						if (PRI_oCbTrigProduct.FindStringExact(oMarket.Get(27))==-1)
						{
							PRI_oCbTrigProduct.Items.Add(oMarket.Get(27));
						}
					}
				}
				PRI_oCbTrigProduct.Sorted=true;
				PRI_oCbTrigProduct.EndUpdate();

				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
			}
			catch(Exception oEx)
			{
				PRI_oCbTrigProduct.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}
		/// <summary>
		/// Filters the market store on position 0 equal to the exchange and position 27 equal to
		/// the product, and lists position 1 of each match. Selecting the first entry runs that
		/// box's change handler, so the cascade continues to prices. An empty exchange or product
		/// leaves the box cleared.
		/// </summary>
		private void PopulateSymbol(string sExchange, string sProd, ComboBox oCombo)
		{
			try
			{
				ArrayList aClauses = new ArrayList();
				
				oCombo.Items.Clear();
				if(sExchange.Length==0 || sProd.Length==0)
				{					
					return;
				}

				oCombo.BeginUpdate();
				oCombo.Sorted=false;

				List<string> oTokens;
				MarketRecord oMarket;

				CompareValues oExchangeCompVal = new CompareValues();
				oExchangeCompVal.PUB_oValue1 = sExchange;
				oExchangeCompVal.PUB_oValue2 = sExchange; // To avoid null exception we are assigning sExchange to oValue2				

				StringFilter oExchangeNSF = new StringFilter();
				oExchangeNSF.Add(oExchangeCompVal);
				oExchangeNSF.setPosition(0);
				aClauses.Add(oExchangeNSF);

				CompareValues oProductCompVal = new CompareValues();
				oProductCompVal.PUB_oValue1 = sProd;
				oProductCompVal.PUB_oValue2 = sProd; // To avoid null exception we are assigning sProduct to oValue2				

				StringFilter oProductNSF = new StringFilter();
				oProductNSF.Add(oProductCompVal);
				oProductNSF.setPosition(27);
				aClauses.Add(oProductNSF);

				AppMain.PUB_oMarketStore.FilterData(aClauses, out oTokens, null);

				for (int i = 0;i<oTokens.Count;i++)
				{
					if (AppMain.PUB_oMarketStore.Contains(oTokens[i],out oMarket) == true)
					{
						oCombo.Items.Add(oMarket.Get(1));
					}
				}

				oCombo.Sorted=true;
				oCombo.EndUpdate();
				if(oCombo.Items.Count>0)
				{
					oCombo.SelectedIndex=0;
				}
			}
			catch(Exception oEx)
			{
				oCombo.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// The cancel button is also the form's CancelButton, so Escape reaches the same close
		/// path.
		/// </summary>
		private void BnCancelClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clears the dependent lists and quotes, then rebuilds products and durations from the
		/// exchange record for the FCM id, IB id and exchange. An exchange without a record leaves
		/// every dependent list empty.
		/// </summary>
		private void CbExchangeSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
                if (PRI_bOrderComplete == false)
                {
                    PRI_oBnPlaceOrder.Enabled = true;
                }
				PRI_oCbContract.Items.Clear();
				PRI_oCbProduct.Items.Clear();
				PRI_oCbOrderDuration.Items.Clear();

				PRI_oTxtBid.Text = string.Empty;
				PRI_oTxtAsk.Text = string.Empty;
				PRI_oTxtBidSize.Text = string.Empty;
				PRI_oTxtAskSize.Text = string.Empty;
				PRI_oTxtLast.Text = string.Empty;
				PRI_oTxtLastSize.Text = string.Empty;
				PRI_oNuOrderSize.SetDecimals(0, 1);

				ExchangeRecord oExchange;
				if(AppMain.PUB_oExchangeStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, PRI_oCbExchange.Text), out oExchange))
				{
					List<string> oDurations = oExchange.PUB_oDurations;
					PopulateContractProd(PRI_oCbExchange.Text);
					for(int i = 0; i < oDurations.Count; i++)
					{
						PRI_oCbOrderDuration.Items.Add(oDurations[i]);
					}
				}
				if(PRI_oCbOrderDuration.Items.Count > 0)
				{
					PRI_oCbOrderDuration.SelectedIndex = 0;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Rebuilds the trigger products only when the trigger exchange has an exchange record;
		/// otherwise the trigger product and symbol lists stay empty.
		/// </summary>
		private void CbTrigExchangeSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
				
				PRI_oCbTriggerSymbol.Items.Clear();
				PRI_oCbTrigProduct.Items.Clear();
		
				if(AppMain.PUB_oExchangeStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, PRI_oCbTriggerExchange.Text)))
				{
					PopulateTouchProd(PRI_oCbTriggerExchange.Text);
				}

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lets a caller refresh the title after setting PUB_sCurrOrdId.
		/// </summary>
		public void UpdateModifyOrderTitle()
		{
			try
			{
				this.Text = "Modify Order " + PUB_sCurrOrdId;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Puts the window in modify mode: only size, prices and the touch section stay editable,
		/// and the release controls are hidden.
		/// </summary>
		public void ModifyOrderControls()
		{
			try
			{
				this.Text = "Modify Order " + PUB_sCurrOrdId;
				PRI_oBnPlaceOrder.Text = "Modify Order";
				PRI_oRdBuy.Enabled = false;
				PRI_oRdSell.Enabled = false;
				PRI_oCbExchange.Enabled = false;
				PRI_oCbProduct.Enabled = false;
				PRI_oCbContract.Enabled = false;
				PRI_oCbOrderType.Enabled = false;
				PRI_oChkRelease.Visible = false;
				PRI_oDtRelease.Visible = false;

				if (PRI_oCbOrderType.Text != "Stop Limit" || PRI_oCbOrderType.Text != "Stop Market") {
					PRI_oDuStopPrice.Enabled = false;
				} 
				
				PRI_oCbAccounts.Enabled = false;
				PRI_oCbOrderDuration.Enabled=false;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Returns the window to new-order state: it clears the lists, hides the touch section,
		/// restores the captions, resets the fields and selects Buy with the buy colour.
		/// </summary>
		public void RefreshControls()
		{
			try
			{
				PRI_oCbProduct.Items.Clear();
				PRI_oCbContract.Items.Clear();
				PRI_oCbOrderDuration.Items.Clear();
				EnDisLowerPart(false, null);
				this.Text = "Place Order";
				PRI_oBnPlaceOrder.Text = "Place Order";
				ResetFields();
				PRI_oCbExchange.SelectedIndex = -1;
				PRI_oCbExchange.Enabled = true;
				PRI_oCbProduct.Enabled = true;
				PRI_oCbContract.Enabled = true;
				PRI_oCbAccounts.Enabled = true;
				PRI_oCbOrderDuration.Enabled = true;
				PRI_oCbOrderType.Enabled = true;
				PRI_oRdBuy.Enabled = true;
				PRI_oRdBuy.Checked = true;
				ApplyColor(AppMain.PUB_oGlobalOptions.BuyColor);
				PRI_oRdSell.Enabled = true;
				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuOrderPrice.Enabled = true;
				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Enabled = true;
				PRI_oCbAccounts.SelectedIndex = -1;
				PRI_oRdBuy.Select();
				PRI_oRdBuy.Focus();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Asks CalTick for one tick step from sPrice on the given token and returns the first
		/// result. An empty price or token, or no result, gives an empty string; an exception
		/// returns the input price unchanged.
		/// </summary>
		private string GetDisplayTick(string sToken, string sPrice, bool bPositive)
		{
			try
			{
				List<string> oPrice;
				
				int iPrevCnt = 1;

				if(sPrice.Length==0 || MainFrame.IsEmpty(sToken))
				{
					return string.Empty;
				}

				CalTick.GetTicksFromTick(sToken, iPrevCnt, sPrice, bPositive, out oPrice, null);
				if (oPrice == null || oPrice.Count<iPrevCnt)
				{
					return string.Empty;
				}
				return (string)oPrice[0];
			}
			catch
			{
				if (MainFrame.IsEmpty(sPrice)!=true)
				{
					return sPrice;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Same stepping as the overload above, against PRI_sToken, for the order and stop price
		/// spinners.
		/// </summary>
		private string GetDisplayTick(string sPrice, bool bPositive)
		{
			try
			{
				List<string> oPrice;
				
				int iPrevCnt = 1;

				if(sPrice.Length==0 || MainFrame.IsEmpty(PRI_sToken))
				{
					return string.Empty;
				}

				CalTick.GetTicksFromTick(PRI_sToken, iPrevCnt, sPrice, bPositive, out oPrice, null);
				if (oPrice == null || oPrice.Count<iPrevCnt)
				{
					return string.Empty;
				}
				return (string)oPrice[0];
			}
			catch
			{
				if (MainFrame.IsEmpty(sPrice)!=true)
				{
					return sPrice;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Filling the contract list selects its first entry, which runs CbContSelectedIndexChanged
		/// and seeds prices and quotes.
		/// </summary>
		private void CbProdSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
	            if (PRI_bOrderComplete == false)
	            {
	                PRI_oBnPlaceOrder.Enabled = true;
	            }
				PopulateSymbol(PRI_oCbExchange.Text, PRI_oCbProduct.Text, PRI_oCbContract);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The touch price is blanked before the trigger symbols are rebuilt, so a price from the
		/// previous symbol is not kept.
		/// </summary>
		private void CbTrigProdSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;
				PopulateSymbol(PRI_oCbTriggerExchange.Text, PRI_oCbTrigProduct.Text, PRI_oCbTriggerSymbol);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Seeds the touch price from the trigger market: a buy starts from position 6, the same
		/// value shown as Ask, and a sell from position 4, shown as Bid. Only the two touch types
		/// are filled.
		/// </summary>
		private void PopulateTouchPrice()
		{
			try
			{
				if(PRI_oCbTriggerSymbol.Text.Length == 0 || PRI_oCbTriggerExchange.Text.Length == 0) {
					return;
				}
				PRI_oDuTouchPrice.Dm.SelectedItem = EMPTY;

				string sToken=AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
				MarketRecord oMarket;
				if(AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
				{
					string sPrice;		

					if(PRI_oRdBuy.Checked)
					{
						sPrice = GetTickPrice(oMarket, oMarket.Get(6));
					}
					else if(PRI_oRdSell.Checked)
					{
						sPrice = GetTickPrice(oMarket, oMarket.Get(4));
					}
					else
					{
						return;
					}

					switch(PRI_oCbOrderType.Text)
					{
						case "Limit if Touched":
							
							PopulatePrice(PRI_oDuTouchPrice.Dm, sPrice);
							break;
				
						case "Market if Touched":

							PopulatePrice(PRI_oDuTouchPrice.Dm, sPrice);
							break;
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Seeds prices from the instrument's market using the side rule of PopulateTouchPrice:
		/// Limit and Limit if Touched fill the order price, Stop Limit fills both spinners with the
		/// same value, and Stop Market fills only the stop. Market and Market if Touched stay
		/// blank.
		/// </summary>
		private void PopulatePriceToControls()
		{
			try
			{
				if(PRI_oCbContract.Text.Length == 0 || PRI_oCbExchange.Text.Length == 0) {
					return;
				}

				PRI_oDuOrderPrice.Dm.SelectedItem = EMPTY;
				PRI_oDuStopPrice.Dm.SelectedItem = EMPTY;

				string sToken=AppMain.generateToken(PRI_oCbExchange.Text, PRI_oCbContract.Text);
				MarketRecord oMarket;
				if(AppMain.PUB_oMarketStore.Contains(sToken, out oMarket))
				{
					string sPrice;		

					if(PRI_oRdBuy.Checked)
					{
						sPrice = GetTickPrice(oMarket, oMarket.Get(6));
					}
					else if(PRI_oRdSell.Checked)
					{
						sPrice = GetTickPrice(oMarket, oMarket.Get(4));
					}
					else
					{
						return;
					}

					switch(PRI_oCbOrderType.Text)
					{
						case "Limit":
							PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
							break;
				
						case "Limit if Touched":
							PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
							break;

						case "Stop Limit":
							PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
							PopulatePrice(PRI_oDuStopPrice.Dm, sPrice);
							break;

						case "Stop Market":
							PopulatePrice(PRI_oDuStopPrice.Dm, sPrice);
							break;
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Rebuilds the list as FIRST, price, LAST, ZERO, EMPTY and selects the price, keeping the
		/// index-1 layout the handlers expect. The selection handler that fires on the final
		/// assignment finds no marker and changes nothing.
		/// </summary>
		private static void PopulatePrice(DomainUpDown oUpDown, string sPrice)
		{
			try
			{
				oUpDown.SelectedItem = EMPTY;
				DomainUpDownEx.ClearItems(oUpDown);
				oUpDown.Items.Add(FIRST);
				oUpDown.Items.Add(sPrice);
				oUpDown.Items.Add(LAST);
				oUpDown.Items.Add(ZERO);
				oUpDown.Items.Add(EMPTY);
				oUpDown.SelectedItem = sPrice;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A new contract re-seeds prices and then recomputes PRI_sToken, quotes and size
		/// precision.
		/// </summary>
		private void CbContSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
				PopulatePriceToControls();
				PopulateRightSidePrices();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbTrigSymbolSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
				PopulateTouchPrice();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public string GetToken()
		{
			return PRI_sToken;
		}

		/// <summary>
		/// Store callback. Code 100 concerns only the edited order: a finished order locks the
		/// window, and a working one is compared with the fields. Codes 109 and 110 pass the
		/// account key and the current selection's key to the account combo; 104 and 113 refresh
		/// quotes only for PRI_sToken; 111 and 112 are ignored.
		/// </summary>
		public void OnGenNotify(NotifyMsg oMsg)
		{
			try
			{				
				string sKey = oMsg.sKey;
				switch (oMsg.iMessage)
				{					
					case 100:
						if (sKey != PUB_sCurrOrdId)
						{
							return;
						}
						// Once the order stops working, the window shows "Order is complete",
						// hides Update and sets PRI_bOrderComplete, so no later edit re-enables
						// sending.
						if(AppMain.PUB_oOrderStore.IsWorking(sKey)==false)
						{
							PRI_oLblMessage.Visible = true;
							PRI_oBnUpdateOrder.Visible = false;
							PRI_oBnPlaceOrder.Enabled = false;
							PRI_oLblMessage.Text = "Order is complete";
							PRI_bOrderComplete = true;
						}
						else
						{
							CompareOrder(sKey);
						}
						break;
					case 109:
						PRI_oComboAcc.AddAccount(sKey, PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string), false, null);
						break;
					case 110:
						PRI_oComboAcc.ModifyAccount(sKey, PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string), oMsg);
						break;					
					case 104:
					case 113:
						if (sKey == PRI_sToken)
						{
							PopulateRightSidePricesWithToken();
						}
						break;					
					case 111:
						break;
					case 112:
						break;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Checks size, limit price and stop or trigger price of the stored order against the
		/// fields, and shows the first mismatch through EnDisWindow. A match leaves any earlier
		/// message as it is; only BnUpdateOrderClick clears it.
		/// </summary>
		private void CompareOrder(string sKey)
		{
			try
			{
				OrderRecord oOrder;
				decimal nFilled = 0;
                AppMain.PUB_oOrderStore.Contains(sKey, out oOrder); 

				string sToken = oOrder.Get(40);

				//compares the Order Quantity.
				string sOrderSize = MarketDataStore.GetDisplayVolume(sToken, oOrder.Get(56), false);
				// A size differing from position 56 is checked again as position 92 minus the
				// fill. For example, 92 showing 10 with 4 filled and 6 entered matches, so no
				// message.
				if (!MainFrame.IsEmpty(sOrderSize) && decimal.Parse(sOrderSize) != PRI_oNuOrderSize.Value)
				{
					string sTotalSize = MarketDataStore.GetDisplayVolume(sToken, oOrder.Get(92), false);
					if (!MainFrame.IsEmpty(sTotalSize))
					{
						string sFilled = MarketDataStore.GetDisplayVolume(sToken, oOrder.Get(51), false);
						if (!MainFrame.IsEmpty(sFilled))
						{
							nFilled = decimal.Parse(sFilled);
						}
						if (decimal.Parse(sTotalSize) - nFilled != PRI_oNuOrderSize.Value)
						{
							EnDisWindow("Order size not matching", true);
							return;
						}
					}
				}

				//compares the Limit price.
				string sPrice = oOrder.Get(23);
				// The stored limit price is formatted to tick text and compared as a string with
				// the spinner's selection.
				if (!MainFrame.IsEmpty(sPrice) && CalTick.GetInTickFormat(sToken, sPrice) != PRI_oDuOrderPrice.Dm.SelectedItem.ToString())
				{
					EnDisWindow("Limit price not matching", true);
					return;
				}

                //compares the trigger/stop price.
				sToken = oOrder.Get(91);
				// The stop price is formatted against the token at position 91 when present,
				// otherwise against the order's own token at position 40.
				if (MainFrame.IsEmpty(sToken))
				{
					sToken = oOrder.Get(40);
				}
				sPrice = oOrder.Get(64);
				if (!MainFrame.IsEmpty(sPrice) && CalTick.GetInTickFormat(sToken, sPrice) != PRI_oDuStopPrice.Dm.SelectedItem.ToString())
				{
					EnDisWindow("Stop price not matching", true);   
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Disabling shows the message and Update button and blocks sending, changing the text only
		/// when it differs. Enabling hides both and clears the text, and re-enables sending unless
		/// the order is complete; it does nothing when no message is showing.
		/// </summary>
		private void EnDisWindow(string sMessage, bool bDisable)
		{
			try
			{
				if (bDisable == true)
				{
                    if (PRI_oLblMessage.Visible == false)
				    {
					    PRI_oLblMessage.Visible = true;
					    PRI_oBnUpdateOrder.Visible = true;
					    PRI_oBnPlaceOrder.Enabled = false;
				    }
                    
                    if (PRI_oLblMessage.Text != sMessage)
                    {
                        PRI_oLblMessage.Text = sMessage;
                    }
				}
				else if (bDisable == false && PRI_oLblMessage.Visible == true)
				{
					PRI_oLblMessage.Visible = false;
					PRI_oBnUpdateOrder.Visible = false;
					PRI_oLblMessage.Text = String.Empty;
					if (PRI_bOrderComplete == false)
					{
						PRI_oBnPlaceOrder.Enabled = true;
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// Like the other small change handlers below, this only re-enables the place button after
		/// an edit, unless the order is complete.
		/// </summary>
		private void NuOrderSizeValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}
		
		/// <summary>
		/// Hooked only on Buy; because both radios share one container, checking Sell unchecks Buy
		/// and runs this handler too, so both sides recolour. Prices are not re-seeded on a side
		/// change.
		/// </summary>
		private void RdBuyCheckedChanged(object oSender, EventArgs oArgs)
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

				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbAccountSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}

			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// The step handler for the touch price. It needs a trigger exchange and symbol with a
		/// known market; without one, only EMPTY is handled. When the selection is null but text
		/// was typed, that text replaces index 1 and is selected.
		/// </summary>
		private void DuTouchSelectedItemChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				DomainUpDown oDu = (DomainUpDown)oSender;
				string sSelItem;
				string sToken = string.Empty;

				if (oDu.SelectedItem != null)
				{
					sSelItem = oDu.SelectedItem.ToString();
				}
				else 
				{
					if (oDu.Text.Trim().Length != 0) 
					{
						//setting user given price in the domainUpDown is not possible and shows in OnLeave
						//So user given price in DU is set in the combobox items and user is made as if he selected it
						if(oDu.Items.Count > 1) 
						{
							oDu.Items[1] = oDu.Text;
					        oDu.SelectedItem=oDu.Text;
						}
					}
					return;
				}

				// An unknown trigger market stops every entry except EMPTY, because stepping needs
				// a valid token.
				if(PRI_oCbTriggerExchange.Text.Length != 0 && PRI_oCbTriggerSymbol.Text.Length != 0) 
				{ 
					sToken=AppMain.generateToken(PRI_oCbTriggerExchange.Text, PRI_oCbTriggerSymbol.Text);
					if (!AppMain.PUB_oMarketStore.Contains(sToken) && sSelItem != EMPTY)
					{
						return;
					}
				}
				else if(sSelItem != EMPTY)
				{
					//null token for tick price and fail.
					return;
				}

				string sPrice;
				// FIRST and LAST step from the price at index 1 and rebuild the list around the
				// result; with only a blank entry there is nothing to step.
				if (sSelItem == FIRST)
				{
					if (oDu.Items.Count>1)
					{
						sPrice = oDu.Items[1].ToString();
						PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, true));
					}
				}
				else if (sSelItem == LAST)
				{
					if (oDu.Items.Count>1)
					{
						sPrice = oDu.Items[1].ToString();	
						PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, false));
					}
				}
				else if (sSelItem == ZERO)
				{
					PopulatePrice(oDu, "0");
				}
				else if (sSelItem == EMPTY)
				{
					DomainUpDownEx.ClearItems(oDu);
					oDu.Items.Add(string.Empty);
					oDu.SelectedIndex = 0;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The step handler for the order and stop price spinners, stepping against PRI_sToken.
		/// Typed text is taken in the same way as in DuTouchSelectedItemChanged, and the place
		/// button is re-enabled on any change.
		/// </summary>
		private void DuSelectedItemChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				DomainUpDown oDomainUpDown = (DomainUpDown)oSender;
				
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}

				string sSelItem;
				if (oDomainUpDown.SelectedItem != null)
				{
					sSelItem = oDomainUpDown.SelectedItem.ToString();
				}
				else 
				{
					if (oDomainUpDown.Text.Trim().Length != 0) 
					{
						if(oDomainUpDown.Items.Count > 1) 
						{
							oDomainUpDown.Items[1] = oDomainUpDown.Text;
					        oDomainUpDown.SelectedItem=oDomainUpDown.Text;
						}
					}
					return;
				}

				string sPrice;
				if (sSelItem == FIRST)
				{
					if (oDomainUpDown.Items.Count>1)
					{
						sPrice = oDomainUpDown.Items[1].ToString();						
						PopulatePrice(oDomainUpDown, GetDisplayTick(sPrice, true));
					}
				}
				else if (sSelItem == LAST)
				{
					if (oDomainUpDown.Items.Count>1)
					{
						sPrice = oDomainUpDown.Items[1].ToString();	
						PopulatePrice(oDomainUpDown, GetDisplayTick(sPrice, false));
					}
				}
				else if (sSelItem == ZERO)
				{
					PopulatePrice(oDomainUpDown, "0");
				}
				else if (sSelItem == EMPTY)
				{
					DomainUpDownEx.ClearItems(oDomainUpDown);
					oDomainUpDown.Items.Add(string.Empty);
					oDomainUpDown.SelectedIndex = 0;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        private void CbOrderDurSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bOrderComplete == false)
                {
                    PRI_oBnPlaceOrder.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		private void CbCommonSelectedIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CbTextChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void NuOrderSizeTextChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// Removes the window from AppMain only when Removable is true; Dispose handles the store
		/// registrations separately.
		/// </summary>
		private void FrmClosed(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bRemovable)
				{
					AppMain.RemoveWindow(this);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}
	
		/// <summary>
		/// Copies the stored order's current values into the fields, then clears the mismatch
		/// message. A size differing from position 56 is rejected with "Cannot update quantity"
		/// when position 92 shows a non-zero value, and the message stays. Prices are replaced only
		/// when their tick text differs.
		/// </summary>
		private void BnUpdateOrderClick(object oSender, EventArgs oArgs)
		{
			try
			{
				string sKey = PUB_sCurrOrdId;
				if(MainFrame.IsEmpty(sKey))
				{
					return;
				}
				OrderRecord oOrder;
				AppMain.PUB_oOrderStore.Contains(sKey, out oOrder);				

				string sToken = oOrder.Get(40);

				//compares the Order Quantity.
				string sOrderSize = MarketDataStore.GetDisplayVolume(sToken, oOrder.Get(56), false);
				if (!MainFrame.IsEmpty(sOrderSize))
				{
					decimal nOrderSize = decimal.Parse(sOrderSize);
					if (nOrderSize != PRI_oNuOrderSize.Value)
					{
						string sTotalSize = MarketDataStore.GetDisplayVolume(sToken, oOrder.Get(92), false);
						// Only when position 92 is empty or zero is the size reset to the stored
						// value; for example, stored 8 against 6 entered with position 92 at 0
						// sets the size to 8.
						if (!MainFrame.IsEmpty(sTotalSize) && decimal.Parse(sTotalSize) != 0)
						{
							AppMain.pMessage("Cannot update quantity");
							return;
						}
						PRI_oNuOrderSize.Value = nOrderSize;
					}
				}

				//compares the Limit price.
				string sPrice = oOrder.Get(23);
				string sTickPrice;
				if (!MainFrame.IsEmpty(sPrice))
				{
					sTickPrice = CalTick.GetInTickFormat(sToken, sPrice);
					if (!MainFrame.IsEmpty(sTickPrice) && sTickPrice != PRI_oDuOrderPrice.Dm.SelectedItem.ToString())
					{
						PopulatePrice(PRI_oDuOrderPrice.Dm, sTickPrice);
					}
				}

                //compares the trigger price.
				sToken = oOrder.Get(91);
				// The stop price uses the same token fallback as CompareOrder: position 91, else
				// position 40.
				if (MainFrame.IsEmpty(sToken))
				{
					sToken = oOrder.Get(40);
				}
				sPrice = oOrder.Get(64);
				if (!MainFrame.IsEmpty(sPrice))
				{
					sTickPrice = CalTick.GetInTickFormat(sToken, sPrice);
					if (!MainFrame.IsEmpty(sTickPrice) && sTickPrice != PRI_oDuStopPrice.Dm.SelectedItem.ToString())
					{
						PopulatePrice(PRI_oDuStopPrice.Dm, sTickPrice);
					}
				}

				EnDisWindow(null, false);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Checking the box re-enables the picker at the current time; validateOrder later rejects
		/// any time before now.
		/// </summary>
		private void ChkReleaseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oChkRelease.Checked == true)
				{
					PRI_oDtRelease.Enabled = true;
					PRI_oDtRelease.Value = System.DateTime.Now;
				}
				else
				{
					PRI_oDtRelease.Enabled = false;
				}

				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
	
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}

		}

		/// <summary>
		/// Turns a wheel turn into an up or down keystroke, which steps the focused part of the
		/// picker; the picker takes focus first.
		/// </summary>
		private void DtMouseWheel(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				((Control)oSender).Focus();
				if(oArgs.Delta > 0)
				{
					SendKeys.Send("{UP}");
				}
				else
				{
					SendKeys.Send("{DOWN}");	
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void DtValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_bOrderComplete == false)
				{
					PRI_oBnPlaceOrder.Enabled = true;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#region "Empty Methods"
		public void RemoveBeforeCloseHandler()
		{
			
		}

		/// <summary>
		/// Operators listed in the trigger condition box; the chosen text is sent unchanged at
		/// order position 89.
		/// </summary>
		public static string[] COMPFIELDS= new string[]{"=", ">=", ">", "<=", "<", "!="};
		#endregion
	}
}
