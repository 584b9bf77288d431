/*
 * A window that shows orders in two Xceed grids: working orders and completed orders. Each grid
 * has its own filter list, and the window has an account combo and a from/to date range picked in
 * a drop-down panel. The constructors either apply the saved model for this type through
 * ApplyWindowData or build default grids and filters. Either way, FrmLoad then runs CommonInit and
 * registers the window with the global and per-window order stores and the account store.
 * ToggleTab moves both grids between the split-panel layout and a tab control. The tabbed flags,
 * saved scroll positions and filter lists are state shared between restoring, initialisation and
 * layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Editors;
using Xceed.Utils.Collections;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	[Serializable]
	public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
		private IContainer components;
		private ComboBoxSearchable PRI_oCbAccounts;
		private Label PRI_oLblAccounts;
		private Label PRI_oLblScrollMax1;
		private ImageList PRI_oIm;
		private Splitter PRI_oSpr2;
		private GridEx PRI_oGdWO;
		private GridEx PRI_oGdCO;
		private Button PRI_oBnAccountFilter;
		/// <summary>
		/// CommonInit sets Tag to false. ApplyWindowData sets Text to "v v v" when the saved model
		/// has the working-order section collapsed.
		/// </summary>
		private LabelEx PRI_oLblDownArrow;
		private PanelWithBorder PRI_oPnlCOControl;
		private Panel PRI_oPnlWOC;
		private Label PRI_oLblCOCount;
		private Button PRI_oBnCOFilter;
		private Label PRI_oLblCO;
		private GroupBoxEx PRI_oGpWO;
		private Label PRI_oLblWOCount;
		private Button PRI_oBnWOFilter;
		private Label PRI_oLblWO;
		private Panel PRI_oPnlCOC;
		private GroupBoxEx PRI_oGpCO;
		private Label PRI_oLblDate;
		private ComboBoxEx PRI_oCbDate;
		private ToolBar PRI_oTbSearch;
		private ToolBarButton PRI_oTbnSearch;
		private MenuItemEx PRI_oMnuSearch;
		private PanelWithBorder PRI_oPnlWOControl;
		private ContextMenuStripEx PRI_oMnu;
		private ToolStripMenuItem PRI_oMnuTradeHistory;
		private ToolStripMenuItem PRI_oMnuOH;
		private TabControl PRI_oTbOrders;
		private TabPage PRI_oTbnWorking;
		private TabPage PRI_oTbnCompleted;
		public Label PRI_oLblError;
		/// <summary>
		/// ToggleTab switches this button's ImageIndex between 10 in tabbed mode and 9 in split
		/// mode.
		/// </summary>
		private ToolBarButton PRI_oTbnTab;
		/// <summary>
		/// Hidden when ToggleTab leaves tabbed mode. On entry, SetFilterButton decides its state.
		/// </summary>
		private Button PRI_oBnFilter;
		private Button PRI_oBnSLeft;
		private ToolStripSeparator PRI_oMnuSep6;
		private TimeControlDate PRI_oDtpTo;
		private TimeControlDate PRI_oDtpFrom;
		/// <summary>
		/// Hosted inside PRI_oDateDp by SetupDateMenu, so it appears as the content of that
		/// drop-down.
		/// </summary>
		private Panel PRI_oPnlDate;
		public Label PRI_oLblTo;
		public Label PRI_oLblFrom;
		public PanelWithBorder PRI_oGpDate;
		private RadioButton PRI_oRdFreeze;
		private RadioButton PRI_oRdFreezeAt;
		/// <summary>
		/// ApplySvDateFromTo shows the chosen range here. The search toolbar is positioned relative
		/// to this label's right edge, so changing the text needs the toolbar to be moved again.
		/// </summary>
		private LinkLabelEx PRI_oLblSetDate;
		private CheckBox PRI_oChkClear;
        /// <summary>
        /// Filled from saved data only when an unclosed window is restored. A window built from the
        /// type's saved model leaves it null.
        /// </summary>
        private String PRI_sTreeText;
        private String PRI_sTreeTag;
        private Point PRI_oMouseLocation = Point.Empty;
        /// <summary>
        /// Filters for the working-order grid. SetAccount appends to this list, and ApplyWindowData
        /// replaces it with a copy of the saved list.
        /// </summary>
        private ArrayList PRI_oFilterWO = new ArrayList();
        /// <summary>
        /// Filters for the completed-order grid, kept in the same way as PRI_oFilterWO.
        /// </summary>
        private ArrayList PRI_oFilterCO = new ArrayList();
        private Hashtable PRI_oTagListWO = new Hashtable();
        private Hashtable PRI_oTagListCO = new Hashtable();
        /// <summary>
        /// Both fractions start at 0.5, so the two grids begin with an even split.
        /// </summary>
        private float PRI_fGrid1HeightPc = 0.5f;
        private float PRI_fGrid2HeightPc = 0.5f;
        /// <summary>
        /// Order store owned by this window. FrmLoad subscribes OnWOComplete to it and adds the
        /// window to its notify list. UpdateCount reads its Working and Completed totals for the
        /// count labels.
        /// </summary>
        private OrderStore PRI_oOrderStore = new OrderStore();
        /// <summary>
        /// Maps the display text of the account combo to an account key. ApplyWindowData uses
        /// GetKey on the selected text.
        /// </summary>
        protected AccountCombo PRI_oComboAcc = new AccountCombo();
        protected List<SingleRecord<Int32>> PRI_oComboDate = new List<SingleRecord<Int32>>();
        /// <summary>
        /// Static, so it is shared by every window of this type. The parameterless and bAttached
        /// constructors increment it. Restoring an unclosed window raises it to the saved count.
        /// For example, a current count of 1 and a saved count of 3 becomes 3, so the next new
        /// window gets 4.
        /// </summary>
        public static int PUB_iInstanceCount = 0;
        private bool PRI_bCanBringIntoViewCO = false;
        private bool PRI_bCanBringIntoViewWO = false;
        /// <summary>
        /// Account and date text restored from saved data for an unclosed window.
        /// </summary>
        private string PRI_sSelectedAccount = null;
        private string PRI_sSelectedDate = null;
        private int PRI_iID = 0;
        /// <summary>
        /// Stays null unless the saved model holds a keyword filter list. FixKwFilter receives it
        /// by ref, so that call can replace it.
        /// </summary>
        private ArrayList PRI_oFilterKw = null;
        /// <summary>
        /// Key of the restored account selection. It is set only when the combo has a selected item
        /// after restoring.
        /// </summary>
        private string PRI_sAccKey = null;

        /// <summary>
        /// -1 means no saved scroll position. ApplyWindowData fills these from the saved grid data
        /// of an unclosed window.
        /// </summary>
        private int PRI_iSvScrollPosWO = -1;
        private int PRI_iSvScrollPosCO = -1;

        private List<OMRequest> PRI_oRqs = new List<OMRequest>();
        /// <summary>
        /// Starts at 7. CommonConstructorItems raises it to 100 for a login whose user type is "1"
        /// and whose user name starts with "raa_".
        /// </summary>
        private int PRI_iRangeAllowed = 7;
        private int PRI_iRcvd =0;
        private bool PRI_bRcvd = false;
        /// <summary>
        /// The current layout mode, flipped by ToggleTab. It starts false, so the first ToggleTab
        /// call always enters tabbed mode.
        /// </summary>
        private bool PRI_bTabbed = false;
        /// <summary>
        /// Saved tabbed state and tab index. ApplyWindowData only records them, and CommonInit
        /// applies them once the form loads.
        /// </summary>
        private bool PRI_bSvTabbed = false;
        private int PRI_iSvTabIndex = 0;

        /// <summary>
        /// Host wrapping PRI_oPnlDate, and the drop-down that shows it. Both are built once in
        /// SetupDateMenu.
        /// </summary>
        private ToolStripControlHostEx PRI_oDateHost = null;
        private ToolStripDropDown PRI_oDateDp = null;
        /// <summary>
        /// True while either date picker's calendar is dropped down. DateDpClosing then cancels
        /// closing, so the panel's drop-down stays open while a date is picked.
        /// </summary>
        private bool PRI_bDateDoNotClose = false;
        /// <summary>
        /// The date range held both as integers from AppMain.getSsboeFromDate and as yyyy-MM-dd
        /// strings. ApplySvDateFromTo sets all four together, and only when every one of them
        /// parses.
        /// </summary>
        int PRI_iDateFrom;
        int PRI_iDateTo;
        string PRI_sDateFrom;
        string PRI_sDateTo;

        // Column widths of the order grids.
        public const int COLWIDTH_ACCOUNT = 85;
        public const int COLWIDTH_EXCHANGE = 56;
        /// <summary>
        /// One pixel wider than COLWIDTH_EXCHANGE.
        /// </summary>
        public const int COLWIDTH_EXCHANGE_NEW = 57;
        public const int COLWIDTH_BS = 33;
        public const int COLWIDTH_QTY = 45;
        public const int COLWIDTH_ORD_TRIG = 110;
        public const int COLWIDTH_TYPE = 34;
        public const int COLWIDTH_PRICE = 58;
        public const int COLWIDTH_SEQNO = 100;
        public const int COLWIDTH_DF_CHG = 101;
        public const int COLWIDTH_TIMEMN = 110;
        public const int COLWIDTH_TIMEIN = 100;
        public const int COLWIDTH_SLTP = 72;
        public const int COLWIDTH_FCMIBID = 100;
        public const int COLWIDTH_SIZE = 70;
        /// <summary>
        /// These are size variants of the same column kinds. COLWIDTH_NAME_MEDIUM and
        /// COLWIDTH_NAME_LARGE are both 120.
        /// </summary>
        public const int COLWIDTH_SIZE_SMALL = 53;
        public const int COLWIDTH_NAME = 80;
        public const int COLWIDTH_NAME_SMALL = 60;
        public const int COLWIDTH_NAME_MEDIUM = 120;
        public const int COLWIDTH_NAME_LARGE = 120;
        public const int COLWIDTH_PATH = 150;
        public const int COLWIDTH_H_DF = 84;
        public const int COLWIDTH_LIQIND = 144;
        public const int COLWIDTH_WINDOW_NAME = 125;
        public const int COLWIDTH_UDFNAME = 75;

        // Column tags: the OrderRecord position a column shows, -1 for a column worked out from
        // other fields.
        public const int ColIdx_Image = -1;
        /// <summary>
        /// Most tags alias OrderDataPositions constants, so a change there moves what the column
        /// shows. Every derived column shares -1, so a tag alone cannot tell, for example,
        /// ColIdx_AccountName from ColIdx_InstName.
        /// </summary>
        public const int ColIdx_AccountId = OrderDataPositions.BT_ACCOUNT_ID;
        public const int ColIdx_AccountName = -1;
        public const int ColIdx_Exchange = OrderDataPositions.EXCHANGE_CODE;
        public const int ColIdx_InstName = -1;
        public const int ColIdx_InstDesc = -1;
        public const int ColIdx_InstId = OrderDataPositions.SYMBOL;
        public const int ColIdx_OrderStatus = OrderDataPositions.ORDER_STATUS;
        public const int ColIdx_OrderStatus_Name = -1;
        public const int ColIdx_RejReason = OrderDataPositions.REJECTION_REASON;
        public const int ColIdx_OrderBuySell = OrderDataPositions.ORDER_BUY_SELL;
        public const int ColIdx_OrderQty = OrderDataPositions.ORDER_ORIGINAL_QTY;
        public const int ColIdx_MaxQty = OrderDataPositions.MAX_SHOW_QTY;
        public const int ColIdx_OrderType = OrderDataPositions.ORDER_TYPE;
        public const int ColIdx_OrderPrice = OrderDataPositions.ORDER_LIMIT_PRICE;
        public const int ColIdx_FilledQty = OrderDataPositions.FILL_QTY;
        public const int ColIdx_WorkingQty = OrderDataPositions.PENDING_QTY;
        public const int ColIdx_OrderNo = OrderDataPositions.BASKET_ID;
        public const int ColIdx_SeqNo = OrderDataPositions.COR_SEQUENCE_NUMBER;
        public const int ColIdx_CurSeqNo = OrderDataPositions.SEQUENCE_NUMBER_CUR;
        public const int ColIdx_OrderUserId = OrderDataPositions.USER_ID;
        public const int ColIdx_OrderExchId = OrderDataPositions.EXCH_ORDER_ID;
        public const int ColIdx_OrderUpdTime = OrderDataPositions.TIME_STAMP;
        public const int ColIdx_OrderExpiry = -1;
        public const int ColIdx_StopLimitPrice = OrderDataPositions.ORDER_TRIGGER_PRICE;
        public const int ColIdx_OrderDuration = OrderDataPositions.ORDER_TIME_IN_FORCE;
        public const int ColIdx_AvgFillPrice = OrderDataPositions.AVEG_PRICE;
        public const int ColIdx_PosDisp = OrderDataPositions.OPEN_CLOSE;
        public const int ColIdx_IbId = OrderDataPositions.IB_ID;
        public const int ColIdx_FcmId = OrderDataPositions.FCM_ID;
        public const int ColIdx_OrderTriggerxchg = OrderDataPositions.TRIGGER_EXCHANGE;
        public const int ColIdx_OrderTriggerSym = OrderDataPositions.TRIGGER_SYMBOL;
        public const int ColIdx_OrderTriggerCond = OrderDataPositions.TRIGGER_CONDITION;
        public const int ColIdx_OrderCmpFld = -1;
        public const int ColIdx_OrderFrmName = OrderDataPositions.APPLICATION;
        public const int ColIdx_FormVersion = OrderDataPositions.VERSION;
        public const int ColIdx_Path = OrderDataPositions.ORIGIN;
        public const int ColIdx_OrderReleaseTime = OrderDataPositions.RELEASE_TIMESTAMP;
        public const int ColIdx_OrderCancelAfter = OrderDataPositions.CANCEL_AFTER;
        public const int ColIdx_OrigUserId = OrderDataPositions.ORG_USER;
        public const int ColIdx_OrigFrmName = OrderDataPositions.ORG_APP;
        public const int ColIdx_OrigFormVersion = OrderDataPositions.ORG_APP_VERSION;
        public const int ColIdx_OrigLibName = OrderDataPositions.LIBRARY;
        public const int ColIdx_OrigLibVersion = OrderDataPositions.LIB_VERSION;
        public const int ColIdx_OrderCreateTime = OrderDataPositions.CREATE_TIME;
        public const int ColIdx_ElapsedTime = OrderDataPositions.ELAPSED_TIME;
        public const int ColIdx_TransitTime = OrderDataPositions.TRANSIT_TIME;
        public const int ColIdx_ExchangeFee = OrderDataPositions.TOTAL_EXCH_FEE;
        public const int ColIdx_TradingVenueName = OrderDataPositions.TRADING_VENUE;
        public const int ColIdx_ClearingFirm = OrderDataPositions.CLEARING_FIRM;
        public const int ColIdx_LiquidityInd = OrderDataPositions.LIQUIDITY_INDICATOR;
        public const int ColIdx_ExecutingVenue = OrderDataPositions.EXECUTING_VENUE;
        public const int ColIdx_TrailByField = -1;
        public const int ColIdx_TrailByTicks = OrderDataPositions.TRAILING_TICKS;
        public const int ColIdx_AutoOrderType = OrderDataPositions.MANUAL_OR_AUTO;
        public const int ColIdx_ReleaseAtMarketMode = OrderDataPositions.RELEASE_AT_MKT_MODE;
        public const int ColIdx_CancelAtTime = OrderDataPositions.CANCEL_TIMESTAMP;
        public const int ColIdx_TradeRoute = OrderDataPositions.ROUTE;
        public const int ColIdx_WindowName = OrderDataPositions.ORG_WINDOW_NAME;
        public const int ColIdx_ExchGatewayDeviceName = OrderDataPositions.EXCH_GTWY_DEV_NAME;
        public const int ColIdx_ExchGatewayUniqueName = OrderDataPositions.EXCH_GTWY_UNIQUE_NAME;
        public const int ColIdx_ReleaseWhen = OrderDataPositions.RELEASE_CONDITION;
        public const int ColIdx_OrderTag = OrderDataPositions.USER_TAG;
        public const int ColIdx_LimitPriceField = -1;
        public const int ColIdx_LimitPriceTicks = OrderDataPositions.LIMIT_PRICE_TICKS;
        public const int ColIdx_StopPriceField = -1;
        public const int ColIdx_StopPriceTicks = OrderDataPositions.STOP_PRICE_TICKS;
        public const int ColIdx_TrailingStopTriggerTicks = OrderDataPositions.TR_STOP_TRG_TICKS;
        public const int ColIdx_BracketType = OrderDataPositions.BRACKET_TYPE;
        public const int ColIdx_LinkedBracketOcoIds = OrderDataPositions.LINKED_BASKET_IDS;
        public const int ColIdx_BracketEntryOrderNo = OrderDataPositions.ORIGINAL_BASKET_ID;
        public const int ColIdx_Source = OrderDataPositions.SOURCE;
        public const int ColIdx_IndicatorId = OrderDataPositions.INDICATOR;
        public const int ColIdx_ExchGatewayHoldStatus = OrderDataPositions.EXCH_GTWY_HOLD_STATUS;
        public const int ColIdx_MarketAfter = OrderDataPositions.MARKET_AFTER;
        public const int ColIdx_MarketAtTime = OrderDataPositions.MARKET_AT_TIMESTAMP;
        public const int ColIdx_MarketIfTouch = OrderDataPositions.MARKET_WHEN_TOUCHED;
        public const int ColIdx_ToMarketOnReject = OrderDataPositions.MARKET_ON_REJECT;
        public const int ColIdx_OCOOrderType = OrderDataPositions.OPERATION_TYPE;
        public const int ColIdx_ExtSys = OrderDataPositions.EXT_SYSTEM;
        public const int ColIdx_ExtUserId = OrderDataPositions.EXT_USER_ID;

		/// <summary>
		/// Returns a fixed English title. No localisation happens in this method.
		/// </summary>
		public override String GetWindowName() { return "Order History"; }

		public AOOH()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				SetInfoPanel();
				PopulateAccount();
                // When a saved model exists for this type, it is applied with bIsUnclosedWindow
                // false. That strips account and tree filters and skips the saved window count,
                // scroll positions and account. Otherwise the default grid, filters and parent are
                // built.
                SvWindowData oData = AppMain.GetWindowModel(GetType());
                if (oData != null)
                {
                    ApplyWindowData(oData, false);
                }
                else
                {
                    InitGrid();
                    InitiateFilterWO();
                    InitiateFilterCO();
                    SetDefaultParent();
                }
                // Incremented before SetWindowCount, so the first window of the type is numbered
                // "1".
                ++PUB_iInstanceCount;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
			catch(Exception oException)
			{
				// Exceptions are logged and swallowed, so a failure at any step leaves a partly
				// built form and no error reaches the caller.
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		public AOOH(bool bAttached)
		{
			try
			{
				InitializeComponent();
				// Same sequence as the parameterless constructor, except that bAttached is
				// forwarded to CommonConstructorItems.
				CommonConstructorItems(bAttached);
				SetInfoPanel();
				PopulateAccount();
                SvWindowData oData = AppMain.GetWindowModel(GetType());
                if (oData != null)
                {
                    ApplyWindowData(oData, false);
                }
                else
                {
                    InitGrid();
                    InitiateFilterWO();
                    InitiateFilterCO();
                    SetDefaultParent();
                }
                ++PUB_iInstanceCount;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        public AOOH(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                SetInfoPanel();
                PopulateAccount();
                // Restores an unclosed window with bIsUnclosedWindow true. PUB_iInstanceCount is
                // not incremented here; the window count comes from the saved data instead.
                ApplyWindowData(oSvData, true);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public AOOH(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                SetInfoPanel();
                PopulateAccount();
                ApplyWindowData(oSvData, true);
                // Same as the constructor above, and also records the window as saved under
                // sSaveKey.
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

		/// <summary>
		/// Chains to this(), so full default construction, including the instance-count increment,
		/// runs before the parent handling and the account filter.
		/// </summary>
		public AOOH(string sAccKey, bool bIsMdiChild) : this()
		{
			try
			{
                HandleInheritedParent(bIsMdiChild);
                // An empty or null key adds no account filter, so both grids stay unfiltered by
                // account.
                if (!MainFrame.IsEmpty(sAccKey))
				{
					SetAccount(sAccKey);
				}
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                base.CommonConstructorItems(bAttached);
                // Builds the date drop-down before the toolbar is positioned against
                // PRI_oLblSetDate.
                SetupDateMenu();

                if (AppMain.PUB_oLoginDetails != null && AppMain.PUB_oLoginDetails.sUserType == "1" && AppMain.PUB_oLoginDetails.sUser.StartsWith("raa_"))
                {
                    PRI_iRangeAllowed = 100;
                }
                // Places the search toolbar 13 pixels right of the range label. ApplySvDateFromTo
                // uses a gap of 2 pixels after it changes the label text.
                PRI_oTbSearch.Left = PRI_oLblSetDate.Right + 13;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

		/// <summary>
		/// Called from FrmLoad after construction, so saved state recorded by ApplyWindowData is
		/// applied only here.
		/// </summary>
		protected override void CommonInit()
		{
			try
			{
				PRI_oLblDownArrow.Tag = false;
				InitEvents();
                // PRI_bTabbed is still false at this point, so ToggleTab switches into tabbed mode
                // before the saved tab index is selected. Otherwise the completed tab is
                // preselected for when the user switches to tabs later.
                if (PRI_bSvTabbed)
                {
                    ToggleTab();
                    PRI_oTbOrders.SelectedIndex = PRI_iSvTabIndex;
                }
                else
                {
                    PRI_oTbOrders.SelectedTab = PRI_oTbnCompleted;
                }
                CheckFilter(PRI_oFilterWO, FilterTypes.WorkingOrder);
                CheckFilter(PRI_oFilterCO, FilterTypes.CompletedOrder);
                // Sends the request for the available dates. The combo is filled later, through
                // the request callback.
                PopulateDate();
                // The leading space in " ALL" must match the combo item text exactly. The default
                // is used only when items exist and no selection was restored.
                if (PRI_oCbAccounts.Items.Count > 0 && PRI_oCbAccounts.SelectedItem == null)
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                }
                base.CommonInit();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        /// <summary>
        /// Looks a column up by name and changes only its Title. The name stays the same, so later
        /// lookups by the old name still find the column. A missing name is a no-op.
        /// </summary>
        private void ChangeColumnName(GridEx oGrid, string sOldName, string sNewName)
        {
            try
            {
                int iIndex;
                if ((iIndex = oGrid.Columns.IndexOf(sOldName)) != -1)
                {
                    oGrid.Columns[iIndex].Title = sNewName;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void SetupDateMenu()
        {
            try
            {
                PRI_oDateHost = new ToolStripControlHostEx(PRI_oPnlDate);
                PRI_oDateHost.AutoSize = false;
                // Negative padding and margin pull the hosted panel to the edges of the drop-down.
                PRI_oDateHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oDateHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oDateDp = new ToolStripDropDown();
                PRI_oDateDp.Closing += new ToolStripDropDownClosingEventHandler(DateDpClosing);
                PRI_oDateDp.Items.Add(PRI_oDateHost);

                PRI_oPnlDate.Visible = false;
                // This format matches the one ApplySvDateFromTo parses, so saved range strings
                // round-trip.
                PRI_oDtpFrom.Dtp.CustomFormat = "yyyy-MM-dd";
                PRI_oDtpTo.Dtp.CustomFormat = "yyyy-MM-dd";
                PRI_oDtpFrom.Dtp.ShowUpDown = false;
                PRI_oDtpTo.Dtp.ShowUpDown = false;

                // Both pickers share the same three handlers. PRI_bDateDoNotClose therefore does
                // not record which picker is open.
                PRI_oDtpFrom.Dtp.DropDown += new EventHandler(Dtp_DropDown);
                PRI_oDtpFrom.Dtp.CloseUp += new EventHandler(Dtp_CloseUp);
                PRI_oDtpFrom.Dtp.ValueChanged += new EventHandler(Dtp_ValueChanged);
                PRI_oDtpTo.Dtp.DropDown += new EventHandler(Dtp_DropDown);
                PRI_oDtpTo.Dtp.CloseUp += new EventHandler(Dtp_CloseUp);
                PRI_oDtpTo.Dtp.ValueChanged += new EventHandler(Dtp_ValueChanged);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void Dtp_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Applies the range at once only while the drop-down is visible. A value change
                // made while it is closed, such as during restoring, does not call SetDateRange.
                if (PRI_oDateDp.Visible)
                {
                    SetDateRange();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void Dtp_CloseUp(object oSender, EventArgs oArgs)
        {
            try
            {
                // Clears the flag when a calendar closes, so the next close of the drop-down
                // commits the range.
                PRI_bDateDoNotClose = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void Dtp_DropDown(object oSender, EventArgs oArgs)
        {
            try
            {
                // Set when either calendar opens, so DateDpClosing keeps the panel open while the
                // user picks a day.
                PRI_bDateDoNotClose = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void DateDpClosing(Object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                // Closing is cancelled only while a calendar is open. Any other close commits the
                // chosen dates through SetDateRange, whatever way the drop-down is dismissed.
                if (PRI_bDateDoNotClose)
                {
                    oArgs.Cancel = true;
                }
                else
                {
                    SetDateRange();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Replaces the listed column titles with the new wording on both grids after saved grid
        /// data is applied.
        /// </summary>
        private void SetNewColumnNames()
        {
            try
            {
                // The guard checks only the working grid for a column named "Limit Price". When
                // that column is found, neither grid is changed. A missing old name is skipped by
                // ChangeColumnName.
                if (PRI_oGdWO.Columns.IndexOf("Limit Price") != -1)
                {
                    return;
                }

                ChangeColumnName(PRI_oGdWO, "Price", "Limit Price");
                // "Lots" is renamed only in the working grid, and "Order Size Filled" only in the
                // completed grid. The other pairs are applied to both grids.
                ChangeColumnName(PRI_oGdWO, "Lots", "Qty To Fill");
                ChangeColumnName(PRI_oGdWO, "Order Type", "Price Type");
                ChangeColumnName(PRI_oGdWO, "Order Retention", "Order Duration");
                ChangeColumnName(PRI_oGdWO, "Average Fill Price", "Avg Fill Price");
                ChangeColumnName(PRI_oGdWO, "Open Close", "Position Disposition");

                ChangeColumnName(PRI_oGdCO, "Price", "Limit Price");
                ChangeColumnName(PRI_oGdCO, "Order Type", "Price Type");
                ChangeColumnName(PRI_oGdCO, "Order Retention", "Order Duration");
                ChangeColumnName(PRI_oGdCO, "Avg. Price", "Avg Fill Price");
                ChangeColumnName(PRI_oGdCO, "Open Close", "Position Disposition");
                ChangeColumnName(PRI_oGdCO, "Order Size Filled", "Qty Filled");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The extended data is cast to SvAOData before base.ApplyWindowData runs. A model
                // saved by another window type would throw here and be logged.
                SvAOData oMyData = (SvAOData)oSvData[SvWindowDataPos.ExtendedData];

                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                SvGridData oWOGrid = (SvGridData)oMyData[SvAODataPos.WOGrid];
                // Each grid is rebuilt from its own saved grid data, and only then are the titles
                // renamed.
                PRI_oGdWO.InitGrid(oWOGrid, oSvData);
                SvGridData oCOGrid = (SvGridData)oMyData[SvAODataPos.COGrid];
                PRI_oGdCO.InitGrid(oCOGrid, oSvData);
                SetNewColumnNames();

                // Only an unclosed window gets its count, scroll positions, account, date and tree
                // state back.
                if (bIsUnclosedWindow)
                {
                    if (PUB_iInstanceCount < (Int32)oMyData[SvAODataPos.InstanceCount])
                    {
                        PUB_iInstanceCount = (Int32)oMyData[SvAODataPos.InstanceCount];
                    }

                    // Without a stored window count, the count is extracted from the saved window
                    // text.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                    {
                        SetWindowCount((string)oSvData[SvWindowDataPos.WindowCount]);
                    }
                    else
                    {
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));
                    }
                    if (oWOGrid[SvGridDataPos.ScrollPos] != null)
                    {
                        PRI_iSvScrollPosWO = (Int32)oWOGrid[SvGridDataPos.ScrollPos];
                    }

                    if (oCOGrid[SvGridDataPos.ScrollPos] != null)
                    {
                        PRI_iSvScrollPosCO = (Int32)oCOGrid[SvGridDataPos.ScrollPos];
                    }
                    PRI_oCbAccounts.SelectedItem = oMyData[SvAODataPos.Account];
                    PRI_sSelectedAccount = (string)oMyData[SvAODataPos.Account];
                    PRI_sSelectedDate = (string)oMyData[SvAODataPos.Date];
                    // The date range is restored only when both ends were saved. ApplySvDateFromTo
                    // still ignores the pair unless both parse.
                    if (oMyData[SvAODataPos.DateFrom] != null &&
                        oMyData[SvAODataPos.DateTo] != null)
                    {
                        ApplySvDateFromTo((string)oMyData[SvAODataPos.DateFrom], (string)oMyData[SvAODataPos.DateTo]);
                    }
                    if (PRI_oCbAccounts.SelectedItem != null)
                    {
                        PRI_sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
                    }
                    PRI_sTreeText = (string)oMyData[SvAODataPos.TreeText];
                    PRI_sTreeTag = (string)oMyData[SvAODataPos.TreeTag];

                }

                // ArrayList.Clone makes a shallow copy: the lists are separate from the saved
                // model, but the filter objects inside them are shared with it.
                PRI_oFilterWO = (ArrayList)((ArrayList)oMyData[SvAODataPos.WOFilter]).Clone();
                PRI_oFilterCO = (ArrayList)((ArrayList)oMyData[SvAODataPos.COFilter]).Clone();

                if (oMyData[SvAODataPos.FilterKw] != null)
                {
                    PRI_oFilterKw = (System.Collections.ArrayList)((System.Collections.ArrayList)oMyData[SvAODataPos.FilterKw]).Clone();
                }
                // For a window built from the type's saved model, account and tree filters are
                // dropped, so it does not start tied to another window's account or tree
                // selection.
                if (!bIsUnclosedWindow)
                {
                    RemoveAccFilter(PRI_oFilterWO);
                    RemoveAccFilter(PRI_oFilterCO);
                    ClearTreeFilters();
                }
                else
                {
                    // For an unclosed window, the keyword filter is reconciled with each list at
                    // position 69, the same position SetAccount uses for its account filters.
                    ActualOrders.FixKwFilter(69, PRI_oFilterWO, ref PRI_oFilterKw);
                    ActualOrders.FixKwFilter(69, PRI_oFilterCO, ref PRI_oFilterKw);
                }
                // Status filters are cleared in both cases.
                ClearStatusFilters();
                PRI_oPnlWOC.Height = (Int32)oMyData[SvAODataPos.WOHeight];
                // A collapsed working-order section hides its group box, panel and splitter, and
                // sets the arrow and button labels to their collapsed text.
                if ((bool)oMyData[SvAODataPos.WOVisible] == false)
                {
                    PRI_oGpWO.Visible = false;
                    PRI_oPnlWOC.Visible = false;
                    PRI_oSpr2.Visible = false;
                    PRI_oLblDownArrow.Text = "v v v";
                    PRI_oBnSLeft.Text = "â";
                }
                CalcPcIndep();

                // A missing Tabbed value counts as untabbed. The saved index is used only when it
                // is present.
                if (oMyData[SvAODataPos.Tabbed] != null && (bool)oMyData[SvAODataPos.Tabbed])
                {
                    PRI_bSvTabbed = true;
                    if (oMyData[SvAODataPos.SelectedIndex] != null)
                    {
                        PRI_iSvTabIndex = (int)oMyData[SvAODataPos.SelectedIndex];
                    }
                }
                SetWindowParams(oSvData);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Changes nothing unless all four conversions succeed. For example, a from-date with month
        /// 13 fails TryParseExact and leaves the previous range and label in place.
        /// </summary>
        private void ApplySvDateFromTo(string sDateFrom, string sDateTo)
        {
            try
            {
                DateTime dtDateFrom;
                // A null format provider means the current culture, but the exact yyyy-MM-dd
                // pattern still decides the match.
                if (!DateTime.TryParseExact(sDateFrom, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out dtDateFrom))
                {
                    return;
                }

                int iDateFrom;
                // AppMain.getSsboeFromDate returns a string, which is then parsed to an int.
                if (!int.TryParse(AppMain.getSsboeFromDate(dtDateFrom), out iDateFrom))
                {
                    return;
                }

                DateTime dtDateTo;
                if (!DateTime.TryParseExact(sDateTo, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out dtDateTo))
                {
                    return;
                }

                int iDateTo;
                if (!int.TryParse(AppMain.getSsboeFromDate(dtDateTo), out iDateTo))
                {
                    return;
                }
                PRI_sDateFrom = sDateFrom;
                PRI_sDateTo = sDateTo;
                PRI_iDateFrom = iDateFrom;
                PRI_iDateTo = iDateTo;
                // The label shows both dates separated by two spaces, a dash and two spaces.
                PRI_oLblSetDate.Text = sDateFrom + "  -  " +  sDateTo;
                PRI_oTbSearch.Left = PRI_oLblSetDate.Right + 2;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected void FrmLoad(Object oSender, EventArgs oArgs)
        {
            try
            {
                // CommonInit runs first so that the layout, filters and tab mode are in place
                // before any store notifications arrive.
                CommonInit();
                PRI_oOrderStore.OnWOComplete += new MethodInvoker(OnWOComplete);

                // The window joins the global order store's other-store list, the account store's
                // notify list and its own order store's notify list.
                AppMain.PUB_oOrderStore.AddToOtherStoreList(this);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                PRI_oOrderStore.AddToNotifyList(this);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnSelectLanguage()
        {
            try
            {
                // Localises the context menu before the base class localises the rest.
                Phoenix.LocalizeControl(PRI_oMnu);
                base.OnSelectLanguage();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

		public override void UpdateSettings()
		{
			try
			{
                for (int iIndex = 0; iIndex < PRI_oGdWO.DataRows.Count; ++iIndex)
                {
                    // In the working grid, rows whose order type casts to 0 get the buy colour and
                    // every other row gets the sell colour.
                    if ((int)((TagValue)(PRI_oGdWO.DataRows[iIndex].Tag)).PUB_oOrderType == 0)
                    {
                        PRI_oGdWO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                    }
                    else
                    {
                        PRI_oGdWO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                    }
                }

                for (int iIndex = 0; iIndex < PRI_oGdCO.DataRows.Count; ++iIndex)
                {
                    // In the completed grid, a type that is not listed keeps its current back
                    // colour.
                    switch (((TagValue)(PRI_oGdCO.DataRows[iIndex].Tag)).PUB_oOrderType)
                    {

                        case OrderType.Buy: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.BuyColor; break;
                        case OrderType.Sell: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.SellColor; break;
                        case OrderType.FilledBuy: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.FilledBuyOrderColor; break;
                        case OrderType.FilledSell: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.FilledSellOrderColor; break;
                        case OrderType.Cancelled: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.CancelledOrderColor; break;
                        case OrderType.Rejected: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.RejectedOrderColor; break;
                        case OrderType.Stopped: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.StoppedOrderColor; break;
                        case OrderType.Failed: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.FailedOrderColor; break;
                        case OrderType.PFBR: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.PFBROrderColor; break;
                        case OrderType.PFBF: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.PFBFOrderColor; break;
                        case OrderType.TUI: PRI_oGdCO.DataRows[iIndex].BackColor = AppMain.PUB_oGlobalOptions.TUIOrderColor; break;
                    }
                }
                // The account combo is refilled only when the preferences report an account
                // change.
                if (Preferences.AccountChanged)
                {
                    PopulateAccount();
                }
                base.UpdateSettings();
            }
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                // Refills the accounts before the base class handles the fetched inactive
                // accounts.
                PopulateAccount();
                base.OnInactiveAccountsFetched();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

		private void PopulateAccount()
		{
			try
			{
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void SetAccount(string sAccKey)
		{
			try
			{
				// A null key adds nothing. Each call appends new filters, so calling twice leaves
				// two account filters in each list.
				if(sAccKey == null) return;
				StringFilter oFilter;
				CompareValues oCmpVal;
                // Each list gets its own StringFilter and CompareValues, with PUB_oValue1 and
                // PUB_oValue2 both set to the key and position 69.
                oFilter = new StringFilter();
                oCmpVal = new CompareValues();
                oCmpVal.PUB_oValue1 = sAccKey;
                oCmpVal.PUB_oValue2 = sAccKey;
                oFilter.Add(oCmpVal);
                oFilter.setPosition(69);
                PRI_oFilterWO.Add(oFilter);

                oFilter = new StringFilter();
                oCmpVal = new CompareValues();
                oCmpVal.PUB_oValue1 = sAccKey;
                oCmpVal.PUB_oValue2 = sAccKey;
                oFilter.Add(oCmpVal);
                oFilter.setPosition(69);
                PRI_oFilterCO.Add(oFilter);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

        private void PopulateDate()
        {
            try
            {
                // The date combo is emptied before the request is sent, so it stays empty until
                // the reply arrives.
                PRI_oCbDate.Items.Clear();
                object sOutEvent = ClientRequests.CLNT_OH_DATES;

                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.CLNT_SHOW_OH_DATES;
                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54036;
                oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oInfo.PUB_oRequestParams.Add(oParam);

                // The window passes itself as the callback with CLNT_OH_DATES as the out event, so
                // the reply is handled asynchronously through its RqCb implementation. The
                // parameter carries the login's user type.
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, sOutEvent, out PRI_oRequest);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        public void UpdateCount(int iCount, CountType oCountType)
        {
            try
            {
                switch (oCountType)
                {
                    case CountType.WorkingOrders:
                        // Builds "(shown/total)". For example, iCount 5 with 12 working orders
                        // gives "(5/12)", and the tab reads "Working  (5/12)".
                        PRI_oLblWOCount.Text = "(" + iCount.ToString() + "/" + PRI_oOrderStore.Working + ")";
                        PRI_oTbnWorking.Text = "Working  " + PRI_oLblWOCount.Text;
                        PRI_oTbOrders.ItemSize = PRI_oTbOrders.ItemSize;
                        break;
                    case CountType.CompletedOrders:
                        PRI_oLblCOCount.Text = "(" + iCount.ToString() + "/" + PRI_oOrderStore.Completed + ")";
                        PRI_oTbnCompleted.Text = "Completed  " + PRI_oLblCOCount.Text;
                        PRI_oTbOrders.ItemSize = PRI_oTbOrders.ItemSize;
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void TbTMButtonClick(Object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try
            {
                // Buttons are told apart by their ToolTipText. A button whose tooltip differs from
                // these literals does nothing.
                switch (oArgs.Button.ToolTipText)
                {
                    case "Search":
                        SearchOrders();
                        break;

                   case "Toggle tabbed mode":
                        ToggleTab();
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void ToggleTab()
        {
            try
            {
                if (!PRI_bTabbed)
                {
                    PRI_bTabbed = true;
                    PRI_oTbnTab.ImageIndex = 10;
                    // The tab control spans the area between the top panel and the status bar,
                    // offset 4 pixels left and 8 pixels wider. A client width of 600 gives 608,
                    // extending 4 pixels past each side.
                    PRI_oTbOrders.Size = new Size(ClientRectangle.Width + 8 , PRI_oSbMain.Top - PRI_oPnlTop.Bottom + 4);
                    PRI_oTbOrders.Location = new Point(-4, PRI_oPnlTop.Bottom);
                    PRI_oGdWO.Dock = DockStyle.None;
                    PRI_oGdCO.Dock = DockStyle.None;
                    PRI_oGdWO.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    PRI_oGdCO.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    // Adding a grid to a tab page's Controls removes it from its split-mode panel.
                    // Grids are placed one pixel up and one pixel taller to hide the page's top
                    // edge.
                    PRI_oTbnWorking.Controls.Add(PRI_oGdWO);
                    PRI_oTbnCompleted.Controls.Add(PRI_oGdCO);
                    PRI_oGdWO.Location = new Point(0, -1);
                    PRI_oGdCO.Location = new Point(0, -1);
                    PRI_oGdWO.Size = new Size(PRI_oTbnWorking.Width, PRI_oTbnWorking.Height + 1);
                    PRI_oGdCO.Size = new Size(PRI_oTbnCompleted.Width, PRI_oTbnCompleted.Height + 1);
                    // The status bar is brought forward after the tab control, so it stays above
                    // the tab control it overlaps.
                    PRI_oTbOrders.BringToFront();
                    PRI_oSbMain.BringToFront();
                    PRI_oTbOrders.Visible = true;
                    SetFilterButton();
                }
                else
                {
                    PRI_bTabbed = false;
                    PRI_oTbnTab.ImageIndex = 9;
                    PRI_oTbOrders.Visible = false;
                    PRI_oBnFilter.Visible = false;
                    // Leaving tabbed mode docks the grids back into their panels and brings
                    // PRI_oPnlCOC to the front so that it fills the remaining space.
                    PRI_oGdWO.Dock = DockStyle.Fill;
                    PRI_oGdCO.Dock = DockStyle.Fill;
                    PRI_oPnlWOC.Controls.Add(PRI_oGdWO);
                    PRI_oPnlCOC.Controls.Add(PRI_oGdCO);
                    PRI_oPnlCOC.BringToFront();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
