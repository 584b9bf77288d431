/*
 * Implements an order-entry window that places new orders, modifies existing ones, builds pre-open
 * (TAS) orders or records manual fills, depending on how it is constructed and configured. The
 * constructor fills every selector and subscribes to bracket and account-template events, then
 * sets IsNewOrder and IsTASOrder, which switch the control layout. FrmLoad runs later, when the
 * form loads: it registers the window, seeds the time pickers and joins the store notification
 * lists, joining order-status updates only for modify windows. SetOrderId ties the window to one
 * order, and OnOrderStatusChanged then passes on only that order's messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	[Serializable]
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
	{
		/// <summary>
		/// Designer-created controls; InitializeComponent must run before any other member touches
		/// them, which is why the constructor calls it first.
		/// </summary>
		private ComboBoxEx PRI_oCbOrderType;
        private Button PRI_oBnCancel;
        private RadioButton PRI_oRdSell;
        private RadioButton PRI_oRdBuy;
        private Label PRI_oLblOrdDur;
        private Label PRI_oLblAccId;
        private Label PRI_oLblStopPrice;
        private Label PRI_oLblOrdPrice;
        private Label PRI_oLblOrdSize;
        private Label PRI_oLblOrdType;
        private Label PRI_oLblCont;
        private Label PRI_oLblExch;
        private GroupBoxEx PRI_oMainGrpBox;
        private ComboBoxEx PRI_oCbContract;
        private Domain PRI_oDuStopPrice;
        private ComboBoxEx PRI_oCbProduct;
        private ComboBoxEx PRI_oCbExchange;
        private Button PRI_oBnPlaceOrder;
        private Numeric PRI_oNuOrderSize;
        private ComboBoxEx PRI_oCbOrderDuration;
        private ComboBoxSearchable PRI_oCbAccounts;
        private ComboBoxEx PRI_oCbTxnType;
		private System.ComponentModel.IContainer components;
        private AlphaText PRI_oTxtAccount;
        private AlphaText PRI_oTxtExchange;
        private AlphaText PRI_oTxtTrans;
        private AlphaText PRI_oTxtSymbol;
        private ComboBoxEx PRI_oCbTriggerSymbol;
        private ComboBoxEx PRI_oCbCompareField;
        private ComboBoxEx PRI_oCbTriggerCondition;
        private ComboBoxEx PRI_oCbTriggerExchange;
        private GroupBoxEx PRI_oGpTouch;
        private Label PRI_oLblCompareField;
        private Label PRI_oLblTriggerCondition;
        private Label PRI_oLblTriggerSymbol;
        private Label PRI_oLblTriggerExchange;
        private CheckBox PRI_oChkCloseAfter;
        private Label PRI_oLblTouchPrice;
        private Domain PRI_oDuTouchPrice;
        private TimeControl PRI_oDtRelease;
        private CheckBox PRI_oChkRelease;
        private Label PRI_oLblArt2;
        private Label PRI_oLblArt3;
        private Label PRI_oLblArt1;
        private AlphaText PRI_oTxtPriceType;
        private AlphaText PRI_oTxtQty;
        private AlphaText PRI_oTxtDuration;
        private Label PRI_oLblMessage;
        private CheckBox PRI_oChkMaxShowQty;
        private Numeric PRI_oNmMaxShowQty;
        private ComboBoxEx PRI_oCbVenue;
        private Label PRI_oLblVenue;
        private LinkLabelEx PRI_oLblMore;
        private Numeric PRI_oNmCancelAfter;
        private CheckBox PRI_oChkCancelAfter;
        private Panel PRI_oPnlMore;
        private Label PRI_oLblSecs;
        private Label PRI_oLblSymbol;
        private Label PRI_oLblDesc;
        private Label PRI_oLblMSec;
        private AlphaText PRI_oTxtVenue;
        private ComboBoxEx PRI_oCbVenue2;
        private ComboBoxEx PRI_oCbAccTemplate;
        private Button PRI_oBnAccTemplateConfig;
        private CheckBox PRI_oChkAccTemplates;
        private CheckBox PRI_oChkAvalanche;
        private Numeric PRI_oNmReleaseMSec;
        private Numeric PRI_oNmAvTotOrders;
        private Numeric PRI_oNmAvGroup;
        private Numeric PRI_oNmAvInterval;
        private Numeric PRI_oNmAvReleaseMSec;
        private Panel PRI_oPnlAvalanche;
        private Label PRI_oLblAv1;
        private Label PRI_oLblAv2;
        private Label PRI_oLblAv4;
        private Label PRI_oLblAv3;
        private Label PRI_oLblAv6;
        private LinkLabel PRI_oLblUpdate;
        private Label PRI_oLblOrderDetails;
        private Label PRI_oLblTicketFee;
        private Numeric PRI_oNmTicketFee;
        private TimeControl PRI_oDtAvRelease;
        private ComboBoxEx PRI_oCbAvMode;
        private CheckBox PRI_oChkAvMode;
        private CheckBox PRI_oChkAvReleaseAt;
        private ComboBoxEx PRI_oCbMode;
        private RadioButton PRI_oChkReleaseAt;
        private RadioButton PRI_oChkMode;
        private CheckBox PRI_oChkDisablePulse;
        private Label PRI_oLblSec;
        private Numeric PRI_oNmDisablePulse;
        private Label PRI_oLblAvIntervalMin;
        private Numeric PRI_oNmAvIntervalMin;
        private Label PRI_oLblAvIntervalSec;
        private Numeric PRI_oNmAvIntervalSec;
        private Label PRI_oLblAvIntervalMs;
        private Panel PRI_oPnlTr;
        private Numeric PRI_oNmTrTicks;
        private ComboBoxEx PRI_oCbTrField;
        private Label PRI_oLblTr;
        private Label PRI_oLblTrField;
        private Label PRI_oLblTrTicks;
        private CheckBox PRI_oChkTr;
        private Panel PRI_oPnlDp;
        private CheckBox PRI_oChkDrip;
        private Numeric PRI_oNmDpTicks;
        private Numeric PRI_oNmDpInterval;
        private Numeric PRI_oNmDpTotalQty;
        private TimeControl PRI_oDtDpEnd;
        private Numeric PRI_oNmDpEnd;
        private TimeControl PRI_oDtDpStart;
        private Numeric PRI_oNmDpStart;
        private ComboBoxEx PRI_oCbDpPriceField;
        private Label PRI_oLblDp7;
        private Label PRI_oLblDp5;
        private CheckBox PRI_oChkDpTotalQty;
        private Label PRI_oLblDp1;
        private Label PRI_oLblDp3;
        private Label PRI_oLblDp2;
        private Panel PRI_oPnlDpLimit;
        private Label PRI_oLblDp8;
        private ComboBoxEx PRI_oCbDpModeEnd;
        private RadioButton PRI_oRdDpModeFrom;
        private RadioButton PRI_oRdDpTimeFrom;
        private ComboBoxEx PRI_oCbDpModeStart;
        private CheckBox PRI_oChkDpNumOrders;
        private Numeric PRI_oNmDpNumOrders;
        private Label PRI_oLblDp11;
        private Label PRI_oLblDp10;
        private Panel PRI_oPnlDpTo;
        private RadioButton PRI_oRdDpModeTo;
        private RadioButton PRI_oRdDpTimeTo;
        private Panel PRI_oPnlDpFrom;
        private ComboBoxEx PRI_oCbRoute;
        private Label PRI_oLblRoute;
        private TimeControl PRI_oDtCancelAt;
        private Label PRI_oLblCancelAt;
        private Numeric PRI_oNmCancelAtMsec;
        private CheckBox PRI_oChkCancelAt;
        private ComboBoxEx PRI_oCbBracket;
        private CheckBox PRI_oChkBracket;
        private Button PRI_oBnBracketConfig;
        private Panel PRI_oGpBracket;
        private RadioButton PRI_oRdBracketStatic;
        private RadioButton PRI_oRdBracketDynamic;
        private Label PRI_oLblReleaseW;
        private Numeric PRI_oNmReleaseW;
        private ComboBoxEx PRI_oCbReleaseW;
        private CheckBox PRI_oChkReleaseW;
        private Label PRI_oLblReleaseWPand;
        private ComboBoxEx PRI_oCbReleaseWP;
        private Label PRI_oLblReleaseWP;
        private Domain PRI_oDuReleaseWP;
        private Label PRI_oLblReleaseWField;
        private LinkLabelEx PRI_oLblUserTagSaveDel;
        private ComboBoxEx PRI_oCbUserTag;
        private CheckBox PRI_oChkUserTag;
        private RadioButton PRI_oRdDecimal;
        private RadioButton PRI_oRdTicks;
        private RadioButton PRI_oRdLimDynamic;
        private RadioButton PRI_oRdLimStatic;
        private Panel PRI_oPnlGpLim;
        private Numeric PRI_oNmLimTicks;
        private ComboBoxEx PRI_oCbLimPriceField;
        private Label PRI_oLblLimPriceField;
        private Label PRI_oLblLimTicks;
        private AlphaText PRI_oTxtLimitPrice;
        private Panel PRI_oPnlLim;
        private Label PRI_oLblLimStop;
        private Panel PRI_oPnlGpStp;
        private Numeric PRI_oNmStpTicks;
        private ComboBoxEx PRI_oCbStpPriceField;
        private Label PRI_oLblStpPriceField;
        private Label PRI_oLblStpTicks;
        private LinkLabelEx PRI_oLblFrozen;
        private Label PRI_oLblFreezeMsg;
        private CheckBox PRI_oChkFreezeAt;
        public TimeControl PRI_oDtpDpFreeze;
        private Panel PRI_oPnlFreeze;
        private Numeric PRI_oNmMktAfter;
        private CheckBox PRI_oChkMktAfter;
        private Label PRI_oLblMktAfter;
        private TimeControl PRI_oDtMktAt;
        private Label PRI_oLblMktAt;
        private Numeric PRI_oNmMktAtMsec;
        private CheckBox PRI_oChkMktAt;
        private CheckBox PRI_oChkMktWhen;
        private Label PRI_oLblToMkt;
        private Label PRI_oLblCancel;
        private Label PRI_oLblRelease;
        private Label PRI_oLblUse;
        private Panel PRI_oPnlConMkt;
        private CheckBox PRI_oChkMktOnRej;
        private CheckBox PRI_oChkOnTop;
        private Domain PRI_oDuOrderPrice;
        private ComboBoxEx PRI_oCbTasAt;
        private Label PRI_oChkTasAt;

		/// <summary>
		/// Id of the order a modify window is bound to; SetOrderId sets it, and
		/// OnOrderStatusChanged compares incoming ids against it.
		/// </summary>
		private string PRI_sCurrOrdId;
		//This variable denotes whether the control is showing the 'Place' and 'Cancel' button or not.
		public bool PUB_bLowerVisible;		
		private string PRI_sToken;
		private string PRI_sTrigToken;
		/// <summary>
		/// Backing value for CloseAfter, kept in step with the "close after" checkbox by that
		/// property's setter.
		/// </summary>
		private bool PRI_bCloseAfter;
		private bool PRI_bManualPrice;

        private string PRI_sBracket;
        private string PRI_sAccTemplate;
        private bool PRI_bAccTemplate;
        /// <summary>
        /// Set only when FrmLoad subscribes this window to order-status broadcasts, which happens
        /// only for modify windows.
        /// </summary>
        private bool PRI_bTiedToStatusUpdates;
        private bool PRI_bDecimal;
        private bool PRI_bNewOrder;
        private bool PRI_bTAS;
        private bool PRI_bModifyWindow;

		public event OCOHandler OnOCOConfirm;
        /// <summary>
        /// Returned by IsOCO; nothing in this class sets it.
        /// </summary>
        private bool PRI_bOCO;

        /// <summary>
        /// Set by SetManualFill when the window is switched into manual-fill mode.
        /// </summary>
        private bool PRI_bManual;
        public bool IsOCO()
        {
            return PRI_bOCO;
        }

		public bool CloseAfter
		{
			get
			{
				return PRI_bCloseAfter;
			}
			set
			{
				PRI_bCloseAfter = value;
				// Writing the checkbox too keeps the visible option in step with the flag, both
				// when the constructor applies the global default and when a caller sets it later.
				PRI_oChkCloseAfter.Checked = value;
			}
		}

        public bool ManualPrice
		{
			get
			{
				return PRI_bManualPrice;
			}
            set
            {
                PRI_bManualPrice = value;
            }
		}

        /// <summary>
        /// MinusOne acts as a "no suggestion" sentinel; FrmLoad hooks the price box's user-edit
        /// handler only when a caller has replaced it.
        /// </summary>
        private decimal PRI_mSuggestedSize = decimal.MinusOne;
        public decimal SuggestedSize
        {
            get
            {
                return PRI_mSuggestedSize;
            }
            set
            {
                PRI_mSuggestedSize = value;
            }
        }

        /// <summary>
        /// Starts true before the constructor calls ToggleMoreOptions.
        /// </summary>
        private bool PRI_bMoreVisible = true;
        private bool PRI_bRemovable = true;
        public bool Removable
        {
            get
            {
                return PRI_bRemovable;
            }
            set
            {
                PRI_bRemovable = value;
            }
        }

        /// <summary>
        /// Default title; the constructor and SetManualFill overwrite it for modify, pre-open and
        /// manual-fill windows.
        /// </summary>
        private string PRI_sWindowName = "Place Order";
        public bool IsNewOrder
        {
            get
            {
                return PRI_bNewOrder;
            }
            set
            {
                // The field is stored before the layout method runs, so RefreshControls or
                // ModifyOrderControls can read the new mode from PRI_bNewOrder.
                PRI_bNewOrder = value;
                if (value)
                {
                    RefreshControls();

                }
                else
                {
                    // Any false assignment, including the one in the constructor, rebuilds the
                    // layout for modifying an order.
                    ModifyOrderControls();
                }
            }
        }

        public bool IsTASOrder
        {
            get
            {
                return PRI_bTAS;
            }
            // Private, so the TAS mode can only be chosen through the constructor argument.
            private set
            {
                PRI_bTAS = value;
                // TASControls runs only when the flag turns on; setting it to false leaves the
                // current layout unchanged.
                if (PRI_bTAS)
                {
                    TASControls();
                }
            }
        }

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

		protected AccountCombo PRI_oComboAcc = new AccountCombo();
		public EZPlaceOrder(bool bNewOrder, bool bTAS = false)
		{
            try
            {
                // Every later step reads or fills designer controls, so the components must exist
                // first.
                InitializeComponent();

                ToggleMoreOptions();
                InitEvents();
                PopulateOrderType();
                PopulateTxnType();
                // PRI_sAccKey has not been assigned at this point, so it is still null, the
                // default for a string field.
                PopulateExchanges(GetIBId(PRI_sAccKey));
                PopulateTouchFields();
                PopulateTrailFields();
                PopulateDripFields();
                PopulateUserTags();
                PopulateBracket();
                PopulateAccTemplate();
                // Both mode combos get the same five session-mode entries; the overload is picked
                // by whether the companion control is a checkbox or a radio button.
                PopulateMktMode(PRI_oCbAvMode, PRI_oChkAvMode);
                PopulateMktMode(PRI_oCbMode, PRI_oChkMode);

                // The release-time controls start disabled here; FrmLoad enables them for non-TAS
                // windows.
                PRI_oDtRelease.Enabled = false;
                PRI_oNmReleaseMSec.Enabled = false;

                CreateBgBrush();
                InitFrozen();
                // Selects the first transaction type only if PopulateTxnType added any, since
                // setting index 0 on an empty list would throw.
                if (PRI_oCbTxnType.Items.Count > 0)
                {
                    PRI_oCbTxnType.SelectedIndex = 0;
                }
                PRI_oNuOrderSize.HandleMouseEnter = AppMain.PUB_oGlobalOptions.HideFocusOnQty;
                CloseAfter = AppMain.PUB_oGlobalOptions.CloseWhenDone;
                this.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                IconForm.SetIcon(this);
                PRI_oSymbolFinder = new SymbolFinder(true);
                PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                // Static MainFrame events keep the combos in step when brackets or account
                // templates are added or removed elsewhere.
                MainFrame.OnBracketAdded += new MainFrame.BracketHandler(OnBracketAdded);
                MainFrame.OnBracketRemoved += new MainFrame.BracketHandler(OnBracketRemoved);
                MainFrame.OnAccTemplateAdded += new MainFrame.AccTemplateHandler(OnAccTemplateAdded);
                MainFrame.OnAccTemplateRemoved += new MainFrame.AccTemplateHandler(OnAccTemplateRemoved);
                PRI_oChkAccTemplates.Visible = true;
                // With the pulse stream active, the avalanche group and total-order inputs are
                // capped at the login's pulse order limit. Without it, the avalanche option and
                // panel are hidden and the options panel shrinks to end just below the user-tag
                // row.
                if (IsPulseStreamActivated())
                {
                    PRI_oNmAvGroup.Nm.Maximum = AppMain.PUB_oLoginDetails.iPulseOrderLimit;
                    PRI_oNmAvTotOrders.Nm.Maximum = AppMain.PUB_oLoginDetails.iPulseOrderLimit;
                }
                else
                {
                    PRI_oChkAvalanche.Visible = false;
                    PRI_oPnlAvalanche.Visible = false;
                    PRI_oPnlMore.Height = PRI_oChkUserTag.Top + GetNonAvTop();
                }

                // These run after all lists are filled, because the setters rebuild the layout
                // from the populated controls.
                IsNewOrder = bNewOrder;
                IsTASOrder = bTAS;

                // Title choice: a modify window wins over TAS. For example, bNewOrder false with
                // bTAS true still gives "Modify Order", and true with true gives "Pre-Open Order".
                if (PRI_bNewOrder == false)
                {
                    PRI_sWindowName = "Modify Order";
                }
                else
                {
                    if (PRI_bTAS)
                    {
                        PRI_sWindowName = "Pre-Open Order";
                    }
                    else
                    {
                        PRI_sWindowName = "Place Order";
                    }
                }
            }
            catch (Exception oEx)
            {
                // An exception here is only logged, so the steps after it never run; the window
                // name, for instance, keeps its default "Place Order".
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A parameterless construction gives a new, non-TAS order window.
        /// </summary>
        public EZPlaceOrder()
            : this(true)
		{
		}
        private void PopulateBracket()
        {
            try
            {
                // Items are added while Sorted is false, sorting is switched on, and only then is
                // the saved name selected, since switching sorting on clears the selection.
                PRI_oCbBracket.Items.Clear();
                // BeginUpdate stops repainting while the list is rebuilt; the matching EndUpdate
                // is also called in the catch block, so a failure mid-loop still lets the combo
                // repaint.
                PRI_oCbBracket.BeginUpdate();
                PRI_oCbBracket.Sorted = false;
                for (int iIter = 0; iIter < AppMain.PUB_oBracketTemplates.Count; iIter++)
                {
                    PRI_oCbBracket.Items.Add(AppMain.PUB_oBracketTemplates.GetKey(iIter));

                }
                PRI_oCbBracket.Sorted = true;
                // PRI_sBracket is reselected only when set, so a new window shows no bracket
                // chosen.
                if (!MainFrame.IsEmpty(PRI_sBracket))
                {
                    PRI_oCbBracket.SelectedItem = PRI_sBracket;
                }
                PRI_oCbBracket.EndUpdate();
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                PRI_oCbBracket.EndUpdate();
            }
        }

        /// <summary>
        /// Builds the account-template list the same way as PopulateBracket: unsorted add, switch
        /// sorting on, then reselect the saved name if one is set.
        /// </summary>
        private void PopulateAccTemplate()
        {
            try
            {
                PRI_oCbAccTemplate.Items.Clear();
                PRI_oCbAccTemplate.BeginUpdate();
                PRI_oCbAccTemplate.Sorted = false;
                for (int iIter = 0; iIter < AppMain.PUB_oAccountTemplates.Count; iIter++)
                {
                    PRI_oCbAccTemplate.Items.Add(AppMain.PUB_oAccountTemplates.GetKey(iIter));
                }
                PRI_oCbAccTemplate.Sorted = true;
                if (!MainFrame.IsEmpty(PRI_sAccTemplate))
                {
                    PRI_oCbAccTemplate.SelectedItem = PRI_sAccTemplate;
                }
                PRI_oCbAccTemplate.EndUpdate();
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                PRI_oCbAccTemplate.EndUpdate();
            }
        }

        /// <summary>
        /// Fills a session-mode combo with a fixed list of five entries and selects the first. When
        /// a checkbox is given, the combo's Enabled follows that box's state before the box is then
        /// checked; called without one, only the list is filled.
        /// </summary>
        private void PopulateMktMode(ComboBox oCombo, CheckBox oChk = null)
        {
            try
            {
                oCombo.Items.Clear();
                oCombo.BeginUpdate();
                oCombo.Sorted = false;
                oCombo.Items.Add("Pre-Open");
                oCombo.Items.Add("Open");
                oCombo.Items.Add("No Cancel");
                oCombo.Items.Add("Price Indication");
                oCombo.Items.Add("Opening Rotation");
                
                oCombo.EndUpdate();
                // SelectedIndex is set after EndUpdate, once the list is complete, so index 0 is
                // "Pre-Open".
                oCombo.SelectedIndex = 0;
                if (oChk != null)
                {
                    oCombo.Enabled = oChk.Checked;
                    oChk.Checked = true;
                }
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                PRI_oCbAvMode.EndUpdate();
            }
        }

        /// <summary>
        /// Same as the checkbox overload, but for a radio button, which is required here, so the
        /// enable-and-check step always runs.
        /// </summary>
        private void PopulateMktMode(ComboBox oCombo, RadioButton oChk)
        {
            try
            {
                oCombo.Items.Clear();
                oCombo.BeginUpdate();
                oCombo.Sorted = false;
                oCombo.Items.Add("Pre-Open");
                oCombo.Items.Add("Open");
                oCombo.Items.Add("No Cancel");
                oCombo.Items.Add("Price Indication");
                oCombo.Items.Add("Opening Rotation");

                oCombo.EndUpdate();
                oCombo.SelectedIndex = 0;
                oCombo.Enabled = oChk.Checked;
                oChk.Checked = true;
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                PRI_oCbAvMode.EndUpdate();
            }
        }

        /// <summary>
        /// Reconfigures the window to record a manual fill instead of sending an order. It hides
        /// the duration and extra options, limits the order types to one, widens the price entry
        /// and shows the decimal and tick choices beside it.
        /// </summary>
        public void SetManualFill()
        {
            try
            {
                Text = "Manual Fill";
                PRI_bManual = true;
                PRI_oBnPlaceOrder.Text = "&Enter Manual Fill";
                // Widening by 16 and moving left by 16 keeps the button's right edge in place
                // while its longer caption fits.
                PRI_oBnPlaceOrder.Width += 16;
                PRI_oBnPlaceOrder.Left -= 16;
                PRI_oCbOrderDuration.Visible = false;
                DisableMoreOptions();
                PRI_oLblOrdDur.Visible = false;
                PRI_oCbOrderType.Items.Clear();
                PRI_oCbOrderType.Items.Add("Manual Fill");
                PRI_oCbOrderType.SelectedIndex = 0;
                // Called after the single "Manual Fill" type is selected, so the price controls
                // are enabled or disabled for that type.
                LimitEnDis();
                // Grows the price box by half its width, truncated; a width of 80 becomes 80 + 40
                // = 120, and a width of 81 becomes 81 + 40 = 121.
                PRI_oDuOrderPrice.Width = PRI_oDuOrderPrice.Width + (int)(PRI_oDuOrderPrice.Width / 2.0);
                // Both radios are placed 4 pixels right of the widened box, so this must follow
                // the width change.
                PRI_oRdDecimal.Left = PRI_oDuOrderPrice.Right + 4;
                PRI_oRdTicks.Left = PRI_oDuOrderPrice.Right + 4;
                PRI_oRdDecimal.Checked = true;
                PRI_oRdDecimal.Visible = true;
                PRI_oRdTicks.Visible = true;
                PRI_oPnlLim.Visible = false;
                // Copies the "Manual Fill" title set above, so later uses of the window name match
                // the caption.
                PRI_sWindowName = Text;
                PRI_oDuOrderPrice.ShowUpDown = false;
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the low 16 bits of dw as a sign-extended short. For example, 0x1234 stays 4660,
        /// while 0x18000 keeps only 0x8000, which becomes -32768.
        /// </summary>
        private static int LOWORD(int dw)
        {
            try
            {
                short wDw = 0;
                // Bits 0 to 14 are kept here; bit 15 is tested on its own below and, when set, put
                // back so the short cast makes the result negative.
                ushort wVal = (ushort)(dw & 0x7FFF);
                ushort bit15 = 0x8000;
                if ((dw & 0x8000) != 0)
                {
                    wDw = (short)(bit15 | wVal);
                }
                else
                {
                    wDw = (short)(wVal);
                }
                return wDw;
            }
            catch
            {
                return int.MinValue;
            }
        }

        /// <summary>
        /// Packs two 16-bit values into one int with wHigh in the upper half. For example, wLow 90
        /// and wHigh 14 give 14 × 65536 = 917504, ORed with 90 to make 917594.
        /// </summary>
        private static int MAKELONG(int wLow, int wHigh)
        {
            try
            {
                int low = LOWORD(wLow);
                int high, mkLong;
                int temp = LOWORD(wHigh);
                // int.MinValue is the failure marker returned by LOWORD's catch block, passed on
                // so the caller can give up.
                if (low == int.MinValue || temp == int.MinValue)
                {
                    return int.MinValue;
                }
                high = ((temp) * 65536);
                mkLong = (low | high);
                return mkLong;
            }
            catch
            {
                return int.MinValue;
            }
            
        }

        /// <summary>
        /// Sends two window messages to the date picker's handle, with a point 10 pixels in from
        /// its right edge and 6 up from its bottom, packed as low and high words.
        /// </summary>
        private void TrySendKeyStrokes(DateTimePicker oDtp)
        {
            try
            {
                int x = oDtp.Width - 10;
                int y = oDtp.Height - 6;
                int lpData = MAKELONG(x, y);
                // Stops without sending anything if the coordinates could not be packed.
                if (lpData == int.MinValue)
                {
                    return;
                }
                // The messages can move focus to the picker, so the previously active control is
                // saved and restored, and the form is reactivated afterwards.
                var ctrl = ActiveControl;
                Win32.SendMessage(oDtp.Handle, 0x0201, IntPtr.Zero, (IntPtr)lpData);
                Win32.SendMessage(oDtp.Handle, 0x0202, IntPtr.Zero, (IntPtr)lpData);
                ActiveControl = ctrl;
                this.Activate();
            }
            catch { }
        }

		/// <summary>
		/// Load handler, running after the constructor: it finishes setup that needs the mode flags
		/// and subscribes to events. The events subscribed here are the order-status, user-tag,
		/// store-notification and clock events.
		/// </summary>
		protected void FrmLoad(object oSender, EventArgs oArgs)
		{
            try
            {
                // Accounts are listed only when no account key has been assigned.
                if (PRI_sAccKey == null)
                {
                    PopulateAccounts();
                }
                AppMain.AddWindow(this);

                // Non-TAS windows turn on the "release at" time choice and its inputs. TAS windows
                // use the session-mode choice instead, disable the release-at option and restrict
                // order types to "Limit".
                if (!PRI_bTAS)
                {
                    PRI_oChkRelease.Checked = false;
                    PRI_oChkReleaseAt.Checked = true;
                    PRI_oDtRelease.Enabled = true;
                    PRI_oNmReleaseMSec.Enabled = true;
                }
                else
                {
                    PRI_oChkRelease.Checked = true;
                    PRI_oCbMode.Enabled = true;
                    PRI_oChkMode.Checked = true;
                    PRI_oChkReleaseAt.Enabled = false;
                    PRI_oCbOrderType.Items.Clear();
                    PRI_oCbOrderType.Items.Add("Limit");
                }
                
                if (PRI_mSuggestedSize != decimal.MinusOne)
                {
                    // Hooked only when a caller supplied a suggested size.
                    PRI_oDuOrderPrice.OnTextChangedbyUser += new MethodInvoker(OnDuTextChangedbyUser);
                }

                // Only a modify window follows an existing order, so only it subscribes to status
                // broadcasts; PRI_bTiedToStatusUpdates records that it did.
                if (PRI_bNewOrder == false)
                {
                    // Order Status Update Event
                    IntBrdcastWatcher.OnOrderStatusChanged += new IntBrdcastWatcher.OrderStatusHandler(OnOrderStatusChanged);
                    PRI_bTiedToStatusUpdates = true;
                }

                OrderStore.OnUserTagAdded += OnUserTagAdded;
                OrderStore.OnUserTagDeleted += OnUserTagDeleted;
                //If the account field is not visible then the form can get the change in the account details
                if (!PRI_oTxtAccount.Visible)
                {
                    AppMain.PUB_oAccountStore.AddToNotifyList(this);
                }
                // Modify windows watch the order store for their order, while new-order windows
                // watch the exchange store instead.
                if (PRI_bNewOrder == false)
                {
                    AppMain.PUB_oOrderStore.AddToNotifyList(this);//to get the changes in the Order Store
                }
                else
                {
                    AppMain.PUB_oExchangeStore.AddToNotifyList(this);//to get the changes in the Exchange Store
                }
                
                // The time-zone suffix is appended to the existing captions, so each call adds it
                // once more.
                PRI_oChkRelease.Text += StringTable.TIMEZONE;
                PRI_oChkCancelAt.Text += StringTable.TIMEZONE;
                PRI_oChkMktAt.Text += StringTable.TIMEZONE;

                // Placed after the close-after checkbox's right edge, which is known only once
                // that control is laid out.
                PRI_oChkOnTop.Left = PRI_oChkCloseAfter.Right + 8;

                // Each time picker starts at the current time, with its millisecond part, where it
                // has one, at zero. All of them share DtMouseWheel for wheel input.
                PRI_oDtRelease.Dtp.Value = DateTime.Now;
                PRI_oNmReleaseMSec.Value = decimal.Zero;
                PRI_oDtRelease.MouseWheel += new MouseEventHandler(DtMouseWheel);

                PRI_oDtCancelAt.Dtp.Value = DateTime.Now;
                PRI_oNmCancelAtMsec.Value = decimal.Zero;
                PRI_oDtCancelAt.MouseWheel += new MouseEventHandler(DtMouseWheel);

                PRI_oDtMktAt.Dtp.Value = DateTime.Now;
                PRI_oNmMktAtMsec.Value = decimal.Zero;
                PRI_oDtMktAt.MouseWheel += new MouseEventHandler(DtMouseWheel);

                PRI_oDtDpStart.Dtp.Value = DateTime.Now;
                PRI_oNmDpStart.Value = decimal.Zero;
                PRI_oDtDpStart.MouseWheel += new MouseEventHandler(DtMouseWheel);

                PRI_oDtDpEnd.Dtp.Value = DateTime.Now;
                PRI_oNmDpEnd.Value = decimal.Zero;
                PRI_oDtDpEnd.MouseWheel += new MouseEventHandler(DtMouseWheel);

                PRI_oDtAvRelease.Dtp.Value = DateTime.Now;
                PRI_oDtAvRelease.MouseWheel += new MouseEventHandler(DtMouseWheel);

                // Subscribes to the connection's clock event after the pickers are seeded.
                OmneConnDetails.OnTime += OnTime;

                // Focus moves to the first field still needing input, so it runs last, after every
                // value is in place.
                GiveFocus();

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

        /// <summary>
        /// Keeps the tag list in step with the order store when a tag is added anywhere, then
        /// refreshes the save/delete link state.
        /// </summary>
        private void OnUserTagAdded(string sItem)
        {
            try
            {
                PRI_oCbUserTag.Items.Add(sItem);
                EnDisUserTagSaveDel();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnUserTagDeleted(string sItem)
        {
            try
            {
                PRI_oCbUserTag.Items.Remove(sItem);
                // If the removed tag was the one typed or selected, the text is cleared so it no
                // longer points at a deleted tag.
                if (PRI_oCbUserTag.Text == sItem)
                {
                    PRI_oCbUserTag.Text = string.Empty;
                }
                 
                EnDisUserTagSaveDel();                                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Focuses the first empty required input, in this order: a visible account selector with
        /// no selection, then the exchange, then a zero quantity. When all are filled, it focuses
        /// the place button so Enter submits.
        /// </summary>
        private void GiveFocus()
        {
            try
            {
                if (PRI_oCbAccounts.Visible && PRI_oCbAccounts.SelectedItem == null)
                {
                    PRI_oCbAccounts.Select();
                    PRI_oCbAccounts.Focus();
                }
                else if (PRI_oCbExchange.SelectedItem == null)
                {
                    PRI_oCbExchange.Select();
                    PRI_oCbExchange.Focus();
                }
                else if (PRI_oNuOrderSize.Value == 0)
                {
                    PRI_oNuOrderSize.Select();
                    PRI_oNuOrderSize.Focus();
                }
                else
                {
                    PRI_oBnPlaceOrder.Select();
                    PRI_oBnPlaceOrder.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

		//This function needs to be called whenever the Ez place order control needs to be populated
		//with modifiable order attributes.
		public void SetOrderId(string sOrderId)
		{
			try
			{
				// This is a Modify Order window
				PRI_sCurrOrdId = sOrderId;
                // A null id clears the details display by passing an empty string.
                if (PRI_sCurrOrdId != null)
                {
                    UpdateOrderDetails(AppMain.PUB_oOrderStore.GetStatusDisplay(PRI_sCurrOrdId));
                }
                else
                {
                    UpdateOrderDetails(string.Empty);
                }
            }
			catch(Exception oEx)
			{
                AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        /// <summary>
        /// Broadcast handler that receives status changes for every order, so it filters on the
        /// bound order id. Before SetOrderId is called, that id is null and no real order id
        /// matches.
        /// </summary>
        private void OnOrderStatusChanged(string sOrderId, string sMessage)
        {
            try
            {
                if (PRI_sCurrOrdId == sOrderId)
                {
                    UpdateOrderDetails(sMessage);
                }
            }
            catch (System.Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #region Snapshoot variables
        /// <summary>
        /// Snapshot codes and field-position indexes shared as public constants.
        /// </summary>
        public const int REV_PRICE = 1;
        public const int REV_ORG_VOL_CHANGE = 5;
        public const int REV_PRICE_ORG_VOL = 11;

        public const string FIRST = "FIRST";
        public const string LAST = "LAST";
        public const string ZERO = "ZERO"; //Zero for trailing fields.
        public const string EMPTY = "EMPTY";

        public const int DATAINDEX = 1;
        public const int TYPE = 0;
        public const int SYMBOL = 1;
        public const int SIZE = 2;
        public const int PRICE = 3;
        public const int TRIGGER = 4;
        public const string STOPPRICE_C = "Stop Price";
        public const string TRIGGERPRICE_C = "Trigger Price";
        public const string EZ_PLACE_ORDER_C = "Place Order";

        /// <summary>
        /// The six comparison operators available for trigger conditions.
        /// </summary>
        public static string[] COMPFIELDS = { "=", ">=", ">", "<=", "<", "!=" };

        #endregion

        /// <summary>
        /// Per-window state for dynamic prices, frozen-price display, the selected account and
        /// exchange keys, and the symbol search created in the constructor.
        /// </summary>
        private bool PRI_bDyanamic;
        private string PRI_sSubscribed;
        private string PRI_sLastPrice;

        private string PRI_sIndicator;
        private string PRI_sSource;
        private FrozenDynamic Frozen;
        private Panel PRI_oPnlFrozen;
        private ToolStripDropDown PRI_oFrozenDp;
        private ToolStripControlHostEx PRI_oFrozenHost;
        private bool PRI_bFrozen;
        private bool PRI_bFreezeAt;
        /// <summary>
        /// Paired with PRI_bFreezeAt.
        /// </summary>
        private int PRI_iFreezeAt;
        private string PRI_sAccKey;
        private string PRI_sExchKey;
        private string PRI_sIBId;
        private SymbolFinder PRI_oSymbolFinder;
        private bool PRI_bOrderComplete;
        private bool PRI_bAllowEmptyPrice;
        /// <summary>
        /// Background gradient brush, presumably created by CreateBgBrush in the constructor.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientBrush PRI_oBgBrush;
    }
}
