/*
 * Displays every recorded message of one order: the upper grid has one row per history message,
 * and the lower two-column detail grid shows fixed order facts plus the fields of the current row.
 * FrmLoad builds the grids and sends one request through AppMain.PUB_oOmneConn; each data reply
 * passes through HandleResponse into PRI_oOrdHistory, and when the request ends doPopulate
 * rebuilds the rows. In live mode a subscription then feeds later messages along the same path.
 * Next and Previous ask the window behind the delegates for a neighbouring order and reload. Rows
 * whose contract is unknown are refilled when a lookup answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Drawing;
using Xceed.Grid;
using Xceed.Utils.Collections;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    /// <summary>
    /// Works in two modes chosen at construction: live, where the order is read from
    /// AppMain.PUB_oOrderStore by key and later messages arrive by subscription, and historical,
    /// where the caller supplies the OrderRecord and a date through Update(OrderRecord, string) and
    /// no subscription is opened.
    /// </summary>
    [Serializable]
    public class OrderHistory : KeyForm, RqCb, IUpdateSettings, WatchCb, IGridColumnResizable
    {
        private IContainer components;
        private Button PRI_oBnClose;
        private Panel PRI_oPnlOrderHistory;
        private Button PRI_oBnNext;
        private Button PRI_oBnPrev;
        private PanelWithBorder PRI_oPnlDown;
        /// <summary>
        /// Maps each English caption passed to AddColumns to the detail-grid cell that shows its
        /// value; UpdateCell and AppendCell look values up here, so the field names they receive
        /// must match those captions exactly.
        /// </summary>
        private Dictionary<string, Cell> PRI_oTags = new Dictionary<string, Cell>();
        private ContextMenuStripEx PRI_oMnu;
        private ToolStripMenuItem PRI_oMnuTradeHistory;
        private PanelWithBorder PRI_oPnlGdDet;
        private TextBoxEx PRI_oTxtData;

        /// <summary>
        /// UpdateNewKey passes the current order key, the completed flag and the direction, and
        /// expects the neighbouring key back; an empty result means there is no neighbour. The
        /// handler must be an instance method of a Form, because its Target is cast to Form before
        /// the call.
        /// </summary>
        public delegate string RequestOrderedKeys(string sKey, bool bCompleted, bool bPositive);
        public RequestOrderedKeys OnRequestOrderedKeys;

        /// <summary>
        /// Historical counterpart of RequestOrderedKeys: given the current record and date and a
        /// direction, the handler returns the neighbouring record and its date through the out
        /// parameters; UpdateNewKey reloads only when the record is non-null and the date is
        /// non-empty.
        /// </summary>
        public delegate void RequestOrderedKeysH(bool bCompleted, OrderRecord oOrder, out  OrderRecord sNewOrder, string sDate, out string sNewDate,
                                                 bool bPositive);

        public RequestOrderedKeysH OnRequestOrderedKeysH;
        /// <summary>
        /// History records keyed by the value of PRI_iIndex when each message was handled.
        /// SortedList iterates in ascending key order, so doPopulate shows rows ordered by key, not
        /// by arrival.
        /// </summary>
        private SortedList<int, OrderRecord> PRI_oOrdHistory;
        /// <summary>
        /// Copies of the raw messages under the same keys as PRI_oOrdHistory, stored only while
        /// ShowActualMessage is true; MnuActualMessageClick reads them.
        /// </summary>
        private SortedList<int, OMNM> PRI_oOrdHistoryMnm;

        private OrderRecord PRI_oOrder;

        private string PRI_sDate;
        private string PRI_sOrderKey;
        private string PRI_oToken;
        private string PRI_sExchange;
        private string PRI_sSymbol;
        /// <summary>
        /// Rows whose contract token was not in the market store when they were filled, keyed by
        /// the token followed by the history key, e.g. token T with key -2 gives "T-2".
        /// OnSymbolSearch and PopulateRowFromMRV use it to refill those rows once the contract is
        /// known.
        /// </summary>
        private Dictionary<string, DataRow> PRI_oMissingTags = new Dictionary<string, DataRow>();
        private GridEx PRI_oGdOH;
        private GridEx PRI_oGdDetail;
        private Panel PRI_oPnlOH;
        private PanelWithBorder PRI_oPnlGdDetTop;
        /// <summary>
        /// The outstanding history request; ResetWindow and FrmClosing remove it, and notify
        /// removes it when the request fails or ends.
        /// </summary>
        private OMRequest PRI_oRequest;
        private WatchInfo PRI_oWatch;
        /// <summary>
        /// Set by WndProc when message 0x214 arrives with a WParam other than 3 or 6, and cleared
        /// after RepositionColumns runs on the following message 0x232.
        /// </summary>
        private bool PRI_bCanColResize;
        /// <summary>
        /// When false, FrmClosing cancels the close, though the request and subscription have
        /// already been dropped by then.
        /// </summary>
        private bool PRI_bCloseButton = true;
        /// <summary>
        /// Window state saved before base.WndProc handles message 0x0112, so the state afterwards
        /// can be compared with it.
        /// </summary>
        private FormWindowState PRI_oWindowState;
        /// <summary>
        /// Running key for the next history record: HandleResponse adds one for positive messages
        /// and subtracts one otherwise, and notify resets a positive value to 0 when the request
        /// ends. doPopulate's ordering follows from this.
        /// </summary>
        private int PRI_iIndex;
        private bool PRI_bIsCompleted;
        /// <summary>
        /// Route value that marks a leg record; PopulateRow then appends the leg symbol to the
        /// status.
        /// </summary>
        private const string LEG = "Leg";
        /// <summary>
        /// Date and time from the message whose status is "Order received from client";
        /// SetLabelValues shows it for every row.
        /// </summary>
        private string PRI_sCreateTime;
        /// <summary>
        /// Limits the trigger contract lookup in HandleResponse to one per ResetWindow.
        /// </summary>
        private bool PRI_bTrigTokenImgSent;
        private SymbolFinder PRI_oSymbolFinder;
        private ToolStripSeparator PRI_oMnuSep5;
        private bool PRI_bActualMessage;
        private ToolStripMenuItem PRI_oMnuActualMessage;
        private bool PRI_bHistorical;
        private Label PRI_oLblTransit;
        /// <summary>
        /// Name of the request this window sent, live or historical; notify compares each reply's
        /// request name with it to tell history replies apart from other requests routed here.
        /// </summary>
        private string PRI_sRq;
        private Label PRI_oLblTransitC;
        PanelWithBorder PRI_oPnlBottom;
        /// <summary>
        /// Turning this on affects only messages handled afterwards; raw copies of earlier messages
        /// are not stored. The setter also shows or hides the separator and the Actual Message menu
        /// item.
        /// </summary>
        public bool ShowActualMessage
        {
            get { return PRI_bActualMessage; }

            set
            {
                PRI_bActualMessage = value;
                PRI_oMnuSep5.Visible = value;
                PRI_oMnuActualMessage.Visible = value;
            }
        }

        // Constructor/Destructor

        public OrderHistory(bool bCompleted, bool bHistorical = false)
        {
            // The ref overload of InitGridDetail must run first because it creates PRI_oGdDetail,
            // which the next two calls fill with columns and rows. Columns of PRI_oGdOH are not
            // added here; InitGrid does that in FrmLoad. An exception is logged and leaves the
            // form partly built.
            try
            {
                InitializeComponent();
                PRI_bIsCompleted = bCompleted;
                PRI_bHistorical = bHistorical;
                PRI_oOrdHistory = new SortedList<int, OrderRecord>();
                PRI_oOrdHistoryMnm = new SortedList<int, OMNM>();
                // The global grid font and colour are applied here and again by UpdateSettings
                // when options change.
                PRI_oGdOH.Font = AppMain.PUB_oGlobalOptions.GridFont;
                PRI_oGdOH.ForeColor = AppMain.PUB_oGlobalOptions.GridColor;
                PRI_oSymbolFinder = new SymbolFinder(true);
                InitCommonGrid(PRI_oGdOH);
                InitGridDetail(ref PRI_oGdDetail);
                InitGridDetail();
                InitGridDetail2();
                IconForm.SetIcon(this);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        // Object Specific Functions

        public void Update(string sOrderId)
        {
            // Live-mode entry point. It only resets the window and fills the fixed detail cells;
            // the history itself is requested by GetOHData, which FrmLoad and UpdateNewKey call
            // afterwards. ResetWindow runs before SetFixedLabelValues so the old request and
            // subscription are dropped before the new key is shown.
            try
            {
                PRI_sOrderKey = sOrderId;
                Text = "History for Order " + sOrderId;
                ResetWindow();
                SetFixedLabelValues(sOrderId);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Historical-mode entry point: the order key comes from the record's BASKET_ID, and the
        /// record and date are kept for GetOHDataHistorical and SetFixedLabelValues. As with the
        /// other overload, no request is sent here.
        /// </summary>
        public void Update(OrderRecord oOrder, string sDate)
        {
            try
            {
                PRI_sOrderKey = oOrder.Get(OrderDataPositions.BASKET_ID);
                PRI_oOrder = oOrder;
                PRI_sDate = sDate;
                Text = "History for Order " + PRI_sOrderKey + " on " + AOOH.FormatDate(sDate);
                ResetWindow();
                SetFixedLabelValues(PRI_sOrderKey);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Creates the four detail columns: 0 and 2 hold right-aligned captions, 1 and 3 hold
        /// left-aligned values, so each detail row shows two caption/value pairs side by side.
        /// </summary>
        private void InitGridDetail()
        {
            try
            {
                ColumnEx logIND = new ColumnEx("1");
                logIND.Width = 150;
                logIND.HorizontalAlignment = HorizontalAlignment.Right;
                PRI_oGdDetail.Columns.Add(logIND);
                logIND = new ColumnEx("2");
                logIND.Width = 275;
                logIND.HorizontalAlignment = HorizontalAlignment.Left;
                PRI_oGdDetail.Columns.Add(logIND);
                logIND = new ColumnEx("3");
                logIND.Width = 150;
                logIND.HorizontalAlignment = HorizontalAlignment.Right;
                PRI_oGdDetail.Columns.Add(logIND);
                logIND = new ColumnEx("4");
                logIND.Width = 275;
                logIND.HorizontalAlignment = HorizontalAlignment.Left;
                PRI_oGdDetail.Columns.Add(logIND);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Hooks LeavingEdit on the template cells before any row is added, then adds twelve
        /// caption rows. Their order fixes where each field appears; the last row gets height 42 so
        /// Remarks has room for longer text.
        /// </summary>
        private void InitGridDetail2()
        {
            try
            {
                foreach (Cell oCell in PRI_oGdDetail.DataRowTemplate.Cells)
                {
                    oCell.LeavingEdit += oCell_LeavingEdit;
                }

                AddColumns("Exchange", "Limit Price");
                AddColumns("Symbol", "Stop/Trigger Price");
                AddColumns("Price Type", "Avg Fill Price");
                AddColumns("Exchange Order Id", "Liquidity Indicator");
                AddColumns("Fill Id", "Executing Venue");
                AddColumns("Expiry", "Exchange Fee");
                AddColumns("Account", "Create Time");
                AddColumns("IB", "Exchange Timestamp");
                AddColumns("FCM", "Duration");
                AddColumns("Originator Application", "Originator Window Name");
                AddColumns("Originator Version", "Originator User Id");
                AddColumns("Remarks", "Physical Qty Filled", 42);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Adds one detail row with captions in cells 0 and 2 and records cells 1 and 3 in
        /// PRI_oTags under the English captions. Example: AddColumns("Exchange", "Limit Price")
        /// makes PRI_oTags["Exchange"] the row's cell 1 and PRI_oTags["Limit Price"] its cell 3. A
        /// repeated caption replaces the earlier mapping.
        /// </summary>
        private void AddColumns(string sColumn1, string sColumn2, int iHeight = 0)
        {
            try
            {
                DataRow oRow = PRI_oGdDetail.DataRows.AddNew();
                oRow.MinHeight = 19;
                oRow.CanBeSelected = false;
                oRow.BackColor = Color.Transparent;
                oRow.Cells[0].Value = Localized.GetValue(sColumn1);
                // The English caption stays in Tag so OnSelectLanguage can localize again from it
                // rather than from already translated text.
                oRow.Cells[0].Tag = sColumn1;
                PRI_oTags[sColumn1] = oRow.Cells[1];
                oRow.Cells[2].Value = Localized.GetValue(sColumn2);
                oRow.Cells[2].Tag = sColumn2;
                PRI_oTags[sColumn2] = oRow.Cells[3];

                // A height of 0 keeps the minimum of 19 set above; any other value replaces it.
                if (iHeight != 0)
                {
                    oRow.MinHeight = iHeight;
                }

                oRow.EndEdit();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Defines the history grid columns. Each Tag is the OrderDataPositions index that
        /// GetColumnData reads for that column; Tag -1 marks columns with no direct field, which
        /// PopulateRow fills from the ssboe values instead. PopulateRow walks columns by index, so
        /// this order is the order of cells it fills. The rest of the file finds columns by the
        /// names passed to ColumnEx, not by their titles.
        /// </summary>
        private void InitGrid()
        {
            try
            {
                PRI_oGdOH.DisableSortIndication = true;
                PRI_oGdOH.FixedHeaderRows.Add(new MgrRow());
                // The column name carries the time zone text, while BaseText and AdditionalText
                // keep the two parts separate.
                ColumnEx colWeltenoDateTime = new ColumnEx("Welteno Date/Time" + StringTable.TIMEZONE);
                colWeltenoDateTime.BaseText = "Welteno Date/Time";
                colWeltenoDateTime.AdditionalText = StringTable.TIMEZONE;
                colWeltenoDateTime.DataComparer = new CompareDate();
                colWeltenoDateTime.Width = 152;
                colWeltenoDateTime.Tag = OrderDataPositions.TIME_STAMP;
                PRI_oGdOH.Columns.Add(colWeltenoDateTime);
                ColumnEx colRcvDate = new ColumnEx("Source Date (ccyymmdd)");
                colRcvDate.VerticalAlignment = VerticalAlignment.Center;
                colRcvDate.DataComparer = new CompareDecimalPNLNew();
                colRcvDate.Width = 85;
                colRcvDate.Visible = false;
                colRcvDate.DefaultVisibility = false;
                // Tag -1 makes GetColumnData return "0", which PopulateRow never writes, so this
                // cell is left for the date/time conversion further down PopulateRow.
                colRcvDate.Tag = -1;
                PRI_oGdOH.Columns.Add(colRcvDate);
                ColumnEx colMsgDate = new ColumnEx("JOP Date (ccyymmdd)");
                colMsgDate.VerticalAlignment = VerticalAlignment.Center;
                colMsgDate.DataComparer = new CompareDecimalPNLNew();
                colMsgDate.Width = 85;
                colMsgDate.Visible = false;
                colMsgDate.DefaultVisibility = false;
                colMsgDate.Tag = -1;
                PRI_oGdOH.Columns.Add(colMsgDate);
                ColumnEx colWeltenoDate = new ColumnEx("Date (ccyymmdd)");
                colWeltenoDate.VerticalAlignment = VerticalAlignment.Center;
                colWeltenoDate.DataComparer = new CompareDecimalPNLNew();
                colWeltenoDate.Width = 85;
                colWeltenoDate.Visible = false;
                colWeltenoDate.DefaultVisibility = false;
                colWeltenoDate.Tag = -1;
                PRI_oGdOH.Columns.Add(colWeltenoDate);
                ColumnEx colRcvTime = new ColumnEx("Source Time (hhmmss)");
                colRcvTime.VerticalAlignment = VerticalAlignment.Center;
                colRcvTime.DataComparer = new CompareDecimalPNLNew();
                colRcvTime.Width = 85;
                colRcvTime.Visible = false;
                colRcvTime.DefaultVisibility = false;
                colRcvTime.Tag = -1;
                PRI_oGdOH.Columns.Add(colRcvTime);
                ColumnEx colMsgTime = new ColumnEx("JOP Time (hhmmss)");
                colMsgTime.VerticalAlignment = VerticalAlignment.Center;
                colMsgTime.DataComparer = new CompareDecimalPNLNew();
                colMsgTime.Width = 80;
                colMsgTime.Visible = false;
                colMsgTime.DefaultVisibility = false;
                colMsgTime.Tag = -1;
                PRI_oGdOH.Columns.Add(colMsgTime);
                ColumnEx colWeltenoTime = new ColumnEx("Time (hhmmss)");
                colWeltenoTime.VerticalAlignment = VerticalAlignment.Center;
                colWeltenoTime.DataComparer = new CompareDecimalPNLNew();
                colWeltenoTime.Width = 80;
                colWeltenoTime.Visible = false;
                colWeltenoTime.DefaultVisibility = false;
                colWeltenoTime.Tag = -1;
                PRI_oGdOH.Columns.Add(colWeltenoTime);
                ColumnEx colRcvSsb = new ColumnEx("Source ssboe");
                colRcvSsb.VerticalAlignment = VerticalAlignment.Center;
                colRcvSsb.DataComparer = new CompareDecimalPNLNew();
                colRcvSsb.Width = 70;
                colRcvSsb.Visible = false;
                colRcvSsb.DefaultVisibility = false;
                colRcvSsb.Tag = OrderDataPositions.SOURCE_SSBOE;
                PRI_oGdOH.Columns.Add(colRcvSsb);
                ColumnEx colMsgSsb = new ColumnEx("JOP ssboe");
                colMsgSsb.VerticalAlignment = VerticalAlignment.Center;
                colMsgSsb.DataComparer = new CompareDecimalPNLNew();
                colMsgSsb.Width = 70;
                colMsgSsb.Visible = false;
                colMsgSsb.DefaultVisibility = false;
                colMsgSsb.Tag = OrderDataPositions.JOP_SSBOE;
                PRI_oGdOH.Columns.Add(colMsgSsb);
                ColumnEx colWeltenoSsb = new ColumnEx("ssboe");
                colWeltenoSsb.VerticalAlignment = VerticalAlignment.Center;
                colWeltenoSsb.DataComparer = new CompareDecimalPNLNew();
                colWeltenoSsb.Width = 70;
                colWeltenoSsb.Visible = false;
                colWeltenoSsb.DefaultVisibility = false;
                colWeltenoSsb.Tag = OrderDataPositions.SECONDS_SINCE_BOE;
                PRI_oGdOH.Columns.Add(colWeltenoSsb);
                ColumnEx colRcvNsec = new ColumnEx("Source ns");
                colRcvNsec.VerticalAlignment = VerticalAlignment.Center;
                colRcvNsec.DataComparer = new CompareDecimalPNLNew();
                colRcvNsec.Width = 70;
                colRcvNsec.Visible = false;
                colRcvNsec.DefaultVisibility = false;
                colRcvNsec.Tag = OrderDataPositions.SOURCE_NSECS;
                PRI_oGdOH.Columns.Add(colRcvNsec);
                ColumnEx colMsgNsec = new ColumnEx("JOP ns");
                colMsgNsec.VerticalAlignment = VerticalAlignment.Center;
                colMsgNsec.DataComparer = new CompareDecimalPNLNew();
                colMsgNsec.Width = 70;
                colMsgNsec.Visible = false;
                colMsgNsec.DefaultVisibility = false;
                colMsgNsec.Tag = OrderDataPositions.JOP_NSECS;
                PRI_oGdOH.Columns.Add(colMsgNsec);
                ColumnEx colWeltenoUsec = new ColumnEx("µs");
                colWeltenoUsec.VerticalAlignment = VerticalAlignment.Center;
                colWeltenoUsec.DataComparer = new CompareDecimalPNLNew();
                colWeltenoUsec.Width = 50;
                colWeltenoUsec.Visible = false;
                colWeltenoUsec.DefaultVisibility = false;
                colWeltenoUsec.Tag = OrderDataPositions.USECS;
                PRI_oGdOH.Columns.Add(colWeltenoUsec);
                ColumnEx colTradeDate = new ColumnEx("Trade Date (ccyymmdd)");
                colTradeDate.VerticalAlignment = VerticalAlignment.Center;
                colTradeDate.DataComparer = new CompareDecimalPNLNew();
                colTradeDate.Width = 85;
                colTradeDate.Visible = false;
                colTradeDate.DefaultVisibility = false;
                colTradeDate.Tag = OrderDataPositions.TRADE_DATE;
                PRI_oGdOH.Columns.Add(colTradeDate);
                ColumnEx logCOL = new ColumnEx("Status");
                logCOL.Width = 190;
                logCOL.Tag = OrderDataPositions.ORDER_STATUS;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Fill Price");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.FILL_VALUE;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Fill Size");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.FILL_QTY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Offer Price");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.ASK_PRICE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Offer Size");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.ASK_SIZE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Bid Price");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.BID_PRICE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Bid Size");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.BID_SIZE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Trade Price");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.TRADE_PRICE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Cancelled Qty");
                logCOL.Width = 62;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.CANCELLED_QTY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Open Volume");
                logCOL.Width = 50;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.PENDING_QTY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Total Fill");
                logCOL.Width = 54;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.ACTUAL_QTY_FILLED;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Total Size");
                logCOL.Width = 58;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.ORDER_ORIGINAL_QTY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Max Show Qty");
                logCOL.Width = 54;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.MAX_SHOW_QTY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Commission Fill Rate");
                logCOL.Width = 75;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.COMM_FILL_RATE;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Total Commission");
                logCOL.Width = 75;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.TOTAL_COMMISSION;
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("User Id");
                logCOL.Width = 84;
                logCOL.HorizontalAlignment = HorizontalAlignment.Right;
                logCOL.Tag = OrderDataPositions.USER_ID;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Application");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 120;
                logCOL.Tag = OrderDataPositions.APPLICATION;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Version");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 62;
                logCOL.Tag = OrderDataPositions.VERSION;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Library");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 84;
                logCOL.Tag = OrderDataPositions.LIBRARY;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Library Version");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 62;
                logCOL.Tag = OrderDataPositions.LIB_VERSION;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Internal Message Creator");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 150;
                logCOL.Tag = OrderDataPositions.MESSAGE_CREATOR;
                PRI_oGdOH.Columns.Add(logCOL);
                logCOL = new ColumnEx("Window Name");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.Width = 150;
                // GetColumnData reads record position 148 for this column.
                logCOL.Tag = 148;
                PRI_oGdOH.Columns.Add(logCOL);
                // Holds REVISION_TYPE, which HandleResponse sets to "Yes" for messages carrying
                // field 20001; the column is marked DoNotShow as well as hidden.
                logCOL = new ColumnEx("Report?");
                logCOL.Visible = false;
                logCOL.DefaultVisibility = false;
                logCOL.DoNotShow = true;
                logCOL.Width = 62;
                logCOL.Tag = OrderDataPositions.REVISION_TYPE;
                PRI_oGdOH.Columns.Add(logCOL);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Runs in FrmLoad after InitGrid, because ChangeDefaults looks columns up by name and the
        /// MouseDown loop hooks one template cell per existing column. The new CustomDataRow
        /// template is set before that loop so the handlers land on the template in use. Both grids
        /// are added to their panels only here.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                PRI_oGdOH.DataRowTemplate = new CustomDataRow();
                PRI_oGdOH.DataRowTemplate.MinHeight = 16;
                PRI_oGdOH.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                PRI_oGdOH.CurrentRowChanged += GdOHCurrentRowChanged;
                foreach (Cell oCell in PRI_oGdOH.DataRowTemplate.Cells)
                {
                    oCell.MouseDown += oCell_MouseDown;
                }

                PRI_oGdOH.Init();
                ChangeDefaults();
                PRI_oGdOH.RowSelectorPane.BackColor = Color.Transparent;
                PRI_oGdOH.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                PRI_oGdOH.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;
                PRI_oPnlOH.Controls.Add(PRI_oGdOH);
                PRI_oGdDetail.DataRowTemplate.CanBeSelected = false;
                PRI_oGdDetail.DataRowTemplate.CanBeCurrent = false;
                PRI_oGdDetail.DataRowTemplate.MinHeight = 16;
                PRI_oGdDetail.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                PRI_oGdDetail.Init();
                PRI_oGdDetail.RowSelectorPane.Visible = false;
                // Caption columns are read-only; value cells can still enter edit mode, but their
                // text box editor is read-only so their text cannot be changed.
                PRI_oGdDetail.Columns[0].ReadOnly = true;
                (PRI_oGdDetail.Columns[1].CellEditor.Control as Xceed.Grid.Editors.GridTextBox).ReadOnly = true;
                PRI_oGdDetail.Columns[2].ReadOnly = true;
                (PRI_oGdDetail.Columns[3].CellEditor.Control as Xceed.Grid.Editors.GridTextBox).ReadOnly = true;

                foreach (Column oColumn in PRI_oGdDetail.Columns)
                {
                    oColumn.VerticalAlignment = VerticalAlignment.Top;
                }

                PRI_oPnlGdDet.Controls.Add(PRI_oGdDetail);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Enters edit mode on a click when the cell is not read-only.
        /// </summary>
        void oCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (!oCell.ReadOnly)
                {
                    oCell.EnterEdit();
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Applies the shared look to PRI_oGdOH. It is called from the constructor after
        /// InitializeComponent, so these settings replace the designer's, e.g. HzLine and VtLine
        /// become true and both line colours become WhiteSmoke.
        /// </summary>
        private void InitCommonGrid(GridEx oGd)
        {
            try
            {
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.Transparent;
                oGd.GridLineColor = Color.WhiteSmoke;
                oGd.BorderStyle = BorderStyle.None;
                oGd.BackColor = SystemColors.Window;
                oGd.ForeColor = Color.Black;
                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.VtColor = Color.WhiteSmoke;
                oGd.HzColor = Color.WhiteSmoke;
                oGd.VtFreq = 1;
                oGd.HzFreq = 1;
                oGd.ReadOnly = true;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Creates a fresh GridEx and hands it back through the ref parameter, replacing the
        /// caller's field. The detail grid has no grid lines and uses a bold version of the form's
        /// font.
        /// </summary>
        private void InitGridDetail(ref GridEx oGd)
        {
            try
            {
                oGd = new GridEx();
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.Transparent;
                oGd.GridLineColor = Color.Transparent;
                oGd.BorderStyle = BorderStyle.None;
                oGd.BackColor = SystemColors.Window;
                oGd.ForeColor = Color.Black;
                oGd.VtLine = false;
                oGd.HzLine = false;
                oGd.ScrollBars = GridScrollBars.Vertical | GridScrollBars.Horizontal;
                oGd.Font = new Font(Font, FontStyle.Bold);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }

        }

        //  Helper Methods

        private void ChangeDefaults()
        {
            // Changes only the visible titles; code elsewhere still finds these columns by their
            // original names such as "Fill Size" and "Date (ccyymmdd)". The header row is taken to
            // be the row added to FixedHeaderRows by InitGrid.
            try
            {
                PRI_oGdOH.Columns["Fill Size"].Title = "Qty Filled";
                PRI_oGdOH.Columns["Cancelled Qty"].Title = "Qty Cancelled";
                PRI_oGdOH.Columns["Open Volume"].Title = "Qty Open";
                PRI_oGdOH.Columns["Total Fill"].Title = "Total Qty Filled";
                PRI_oGdOH.Columns["Total Size"].Title = "Total Qty To Fill";
                PRI_oGdOH.Columns["Date (ccyymmdd)"].Title = "Welteno Date (ccyymmdd)";
                PRI_oGdOH.Columns["Time (hhmmss)"].Title = "Welteno Time (hhmmss)";
                PRI_oGdOH.Columns["µs"].Title = "Welteno µs";
                PRI_oGdOH.Columns["ssboe"].Title = "Welteno ssboe";
                ColumnManagerRow oCmr = PRI_oGdOH.FixedHeaderRows[0] as ColumnManagerRow;
                foreach (ColumnManagerCell oCell in oCmr.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = HorizontalAlignment.Center;
                }

                oCmr.Height = 30;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Reapplies the global grid font and colour to the history grid; the detail grid keeps its
        /// own bold font.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                PRI_oGdOH.Font = AppMain.PUB_oGlobalOptions.GridFont;
                PRI_oGdOH.ForeColor = AppMain.PUB_oGlobalOptions.GridColor;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Fills one history row from a record. A cell is written only when the new text differs
        /// and is not "0": tag -1 columns yield "0", and a real field value of "0" is not written
        /// either, so the cell keeps what it had. The row is then coloured, tagged with its history
        /// key and, if its contract is unknown, recorded for refilling.
        /// </summary>
        private void PopulateRow(int iKey, OrderRecord oOrder, DataRow oRow)
        {
            try
            {
                string sFldVal;
                for (var iColInd = 0; iColInd < PRI_oGdOH.Columns.Count; iColInd++)
                {
                    sFldVal = GetColumnData(oOrder, iColInd);
                    if (sFldVal != (string)oRow.Cells[iColInd].Value &&
                        sFldVal != "0")
                    {
                        oRow.Cells[iColInd].Value = sFldVal;
                    }
                }

                // Leg records get the leg symbol after the status, e.g. "Filled" with symbol X
                // becomes "Filled  (X)". On a refill the loop above first writes the plain status
                // again, since it differs from the suffixed text, so the suffix does not pile up.
                if (oOrder.Get(OrderDataPositions.ROUTE) == LEG)
                {
                    StringBuilder oSb = new StringBuilder();
                    oSb.Append(oRow.Cells["Status"].Value as string);
                    oSb.Append("  (");
                    oSb.Append(oOrder.Get(OrderDataPositions.SYMBOL));
                    oSb.Append(")");
                    oRow.Cells["Status"].Value = oSb.ToString();
                }

                string sTmp;

                // The derived date and time columns come from the three ssboe fields; each pair is
                // written only when its source field is non-empty, as yyyyMMdd and HHmmss.
                if ((sTmp = oOrder.Get(OrderDataPositions.SECONDS_SINCE_BOE)).Length > 0)
                {
                    DateTime oTmp = AppMain.GetPureDateTimeFromBOE(sTmp);
                    oRow.Cells["Date (ccyymmdd)"].Value = oTmp.ToString("yyyyMMdd");
                    oRow.Cells["Time (hhmmss)"].Value = oTmp.ToString("HHmmss");
                }

                if ((sTmp = oOrder.Get(OrderDataPositions.JOP_SSBOE)).Length > 0)
                {
                    DateTime oTmp = AppMain.GetPureDateTimeFromBOE(sTmp);
                    oRow.Cells["JOP Date (ccyymmdd)"].Value = oTmp.ToString("yyyyMMdd");
                    oRow.Cells["JOP Time (hhmmss)"].Value = oTmp.ToString("HHmmss");
                }

                if ((sTmp = oOrder.Get(OrderDataPositions.SOURCE_SSBOE)).Length > 0)
                {
                    DateTime oTmp = AppMain.GetPureDateTimeFromBOE(sTmp);
                    oRow.Cells["Source Date (ccyymmdd)"].Value = oTmp.ToString("yyyyMMdd");
                    oRow.Cells["Source Time (hhmmss)"].Value = oTmp.ToString("HHmmss");
                }

                // If the order's contract is not in the market store, the row is remembered under
                // token plus key so it can be filled again once the contract is added. An existing
                // entry is kept, not replaced.
                string sToken = oOrder.Get(OrderDataPositions.TOKEN);
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    string sPriKey = sToken + iKey.ToString();
                    if (!PRI_oMissingTags.ContainsKey(sPriKey))
                    {
                        PRI_oMissingTags.Add(sPriKey, oRow);
                    }
                }

                ApplyRowColor(oRow, oOrder.Get(OrderDataPositions.ORDER_BUY_SELL));
                oRow.Tag = iKey;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Colours the row by side: "B" in any case gives the buy colour, any other non-null value
        /// the sell colour. In live mode an empty side is taken from the order in
        /// AppMain.PUB_oOrderStore; in historical mode that lookup is skipped, so an empty string,
        /// being non-null, gets the sell colour. Only null returns None without colouring.
        /// </summary>
        private OrderType ApplyRowColor(Row oRow, string sBuySell)
        {
            try
            {
                if (!PRI_bHistorical && MainFrame.IsEmpty(sBuySell))
                {
                    OrderRecord oTmp;
                    AppMain.PUB_oOrderStore.Contains(PRI_sOrderKey, out oTmp);
                    sBuySell = oTmp.Get(OrderDataPositions.ORDER_BUY_SELL);
                }

                if (sBuySell != null)
                {
                    if (string.Compare(sBuySell, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                    return OrderType.Sell;
                }

                return OrderType.None;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return OrderType.None;
            }
        }

        /// <summary>
        /// Turns one record field into display text for column iColumn, using the column's Tag as
        /// the field position. Tag -1 returns "0" as a marker for PopulateRow. Empty fields give
        /// string.Empty; price positions are formatted in ticks and volume positions by
        /// MarketDataStore, both with the record's own token; others are shown as stored. Any
        /// exception gives string.Empty.
        /// </summary>
        public string GetColumnData(OrderRecord oOrder, int iColumn)
        {
            try
            {
                string sToken = null;
                string sData = null;
                string sFldVal = string.Empty;
                var iPosition = (int)PRI_oGdOH.Columns[iColumn].Tag;
                if (iPosition == -1)
                {
                    return "0";
                }

                sData = oOrder.Get(iPosition);
                if (!MainFrame.IsEmpty(sData))
                {
                    if (IsPriceField(iPosition))
                    {
                        sToken = oOrder.Get(OrderDataPositions.TOKEN);
                        sFldVal = CalTick.GetInTickFormat(sToken, sData);
                    }
                    else if (IsVolumeField(iPosition))
                    {
                        sToken = oOrder.Get(OrderDataPositions.TOKEN);
                        sFldVal = MarketDataStore.GetDisplayVolume(sToken, sData, false);
                    }
                    else
                    {
                        sFldVal = sData;
                    }
                }

                return sFldVal;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Positions whose values GetColumnData formats as prices through CalTick.GetInTickFormat.
        /// </summary>
        private static bool IsPriceField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case OrderDataPositions.ORDER_LIMIT_PRICE:
                        return true;
                    case OrderDataPositions.AVEG_PRICE:
                        return true;
                    case OrderDataPositions.FILL_VALUE:
                        return true;
                    case OrderDataPositions.TRIGGER_PRICE:
                        return true;
                    case OrderDataPositions.ASK_PRICE:
                        return true;
                    case OrderDataPositions.BID_PRICE:
                        return true;
                    case OrderDataPositions.TRADE_PRICE:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return false;
            }
        }

        /// <summary>
        /// Positions whose values GetColumnData formats through MarketDataStore.GetDisplayVolume.
        /// </summary>
        private static bool IsVolumeField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case OrderDataPositions.ORDER_ORIGINAL_QTY:
                        return true;
                    case OrderDataPositions.CANCELLED_QTY:
                        return true;
                    case OrderDataPositions.ACTUAL_QTY_FILLED:
                        return true;
                    case OrderDataPositions.FILL_QTY:
                        return true;
                    case OrderDataPositions.PENDING_QTY:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds every history row from PRI_oOrdHistory. It re-invokes itself on the grid's
        /// thread when called from another one and does nothing before the grid has a handle. Rows
        /// and missing-contract entries are cleared first, so each call starts from scratch and
        /// PopulateRow registers again any row whose contract is still unknown.
        /// </summary>
        public void doPopulate()
        {
            try
            {
                if (PRI_oGdOH.InvokeRequired)
                {
                    PRI_oGdOH.Invoke(new MethodInvoker(doPopulate));
                    return;
                }

                if (!PRI_oGdOH.IsHandleCreated)
                {
                    return;
                }

                PRI_oGdOH.DataRows.Clear();
                PRI_oMissingTags.Clear();

                DataRow oRow;
                OrderRecord oOrder;
                string sStatus;
                // Keys come out in ascending order. Example: a live request gives keys 1, 2, 3 in
                // arrival order; later subscription messages get -1, then -2, so the grid shows
                // -2, -1, 1, 2, 3, with the newest update on top of the original history.
                foreach (int iKey in PRI_oOrdHistory.Keys)
                {
                    oOrder = PRI_oOrdHistory[iKey];
                    // Records with an empty status, or a status equal to "status" or starting with
                    // "receipt", "wave" or "reports", stay in PRI_oOrdHistory but get no row.
                    sStatus = oOrder.Get(OrderDataPositions.ORDER_STATUS).ToLower();
                    if (sStatus == null || sStatus.Length == 0 || sStatus == "status" ||
                        sStatus.StartsWith("receipt") || sStatus.StartsWith("wave") ||
                        sStatus.StartsWith("reports"))
                    {
                        continue;
                    }

                    oRow = PRI_oGdOH.DataRows.AddNew();
                    PopulateRow(iKey, oOrder, oRow);
                    oRow.EndEdit();

                    // Only in live mode does a row with status "order sent to exch" trigger the
                    // event trade transit check.
                    if (sStatus == "order sent to exch" && !PRI_bHistorical)
                    {
                        DecideIfEvtTrade(oOrder);
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Compares the time of the "order sent to exch" record with the event receipt time stored
        /// on the live order, using the seconds and USECS fields, through
        /// EvtBrdcastWatcher.CalDelta. The labels are shown only when the order has an event
        /// receipt time and the result is not "0"; otherwise they keep the state ResetWindow left.
        /// </summary>
        private void DecideIfEvtTrade(OrderRecord oOrder)
        {
            try
            {
                OrderRecord oOrderAc;
                if (AppMain.PUB_oOrderStore.Contains(PRI_sOrderKey, out oOrderAc))
                {
                    if (oOrderAc.Get(OrderDataPositions.EVT_RECEIPT_SSBOE).Length != 0)
                    {
                        string sVal;
                        DateTime oTmpAc1 = AppMain.GetPureDateTimeFromBOE(oOrder.Get(OrderDataPositions.SECONDS_SINCE_BOE));
                        DateTime oTmpAc2;
                        string sEvtNsecs;
                        string sOrderNsecs = oOrder.Get(OrderDataPositions.USECS);
                        oTmpAc2 =
                            AppMain.GetPureDateTimeFromBOE(oOrderAc.Get(
                                OrderDataPositions.EVT_RECEIPT_SSBOE));
                        sEvtNsecs = oOrderAc.Get(OrderDataPositions.EVT_RECEIPT_USECS);
                        sVal = EvtBrdcastWatcher.CalDelta(oTmpAc1, oTmpAc2, sOrderNsecs, sEvtNsecs).ToString();
                        if (sVal != "0")
                        {
                            sVal += "μs";
                            PRI_oLblTransit.Visible = true;
                            PRI_oLblTransitC.Visible = true;
                            PRI_oLblTransit.Text = sVal;
                        }
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        // Event Handlers

        protected override void Dispose(bool bDisposing)
        {
            // Unhooks the symbol finder and row-change handlers before disposing; base.Dispose
            // still runs from the catch if that throws.
            try
            {
                PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                PRI_oGdOH.CurrentRowChanged -= GdOHCurrentRowChanged;
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Sets Cancel on every LeavingEdit event raised by the detail cells.
        /// </summary>
        private void oCell_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                oArgs.Cancel = true;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        // WatchCb implementation

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
        {
            // Subscription callback. Only messages carrying both fields 10300 and 50101 and at
            // least one of 10303 or 20001, from which HandleResponse takes the status, are
            // handled. Each goes through HandleResponse with a negative direction, so it gets a
            // key below the existing ones, and the whole grid is rebuilt.
            try
            {
                if (oMnm.OMgetFieldCount(10300) > 0 && oMnm.OMgetFieldCount(50101) > 0)
                {
                    if (oMnm.OMgetFieldCount(10303) > 0 || oMnm.OMgetFieldCount(20001) > 0)
                    {
                        HandleResponse(oMnm, false);
                        doPopulate();
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        // RqCb implementation

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            // Request callback. doInitialCheck sorts each reply: 0 is handled as a failure, -1 as
            // the end of the request, and anything else as a data message. Replies whose request
            // name equals PRI_sRq belong to the history request; other names are removed as
            // broadcast requests or, for data, handled as contract image replies.
            try
            {
                string sMsg;
                int iCheckRes;
                string sRqName;
                string sToken = null;
                iCheckRes = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                sRqName = oOMReq.OMgetRequest();
                if (iCheckRes == 0)
                {
                    // On failure the request is removed from the connection before the text in
                    // sMsg is shown as an error.
                    if (sRqName == PRI_sRq)
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    }
                    AppMain.pMessage(sMsg, MessageBoxIcon.Error);
                }
                else if (iCheckRes == -1)
                {
                    // When the history request ends, the collected records are shown, a positive
                    // PRI_iIndex is reset to 0 so later subscription messages count down from
                    // there, and in live mode a subscription is opened. Historical mode keeps no
                    // subscription.
                    if (sRqName == PRI_sRq)
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        doPopulate();
                        if (PRI_iIndex > 0)
                        {

                            PRI_iIndex = 0;
                        }

                        if (!PRI_bHistorical)
                        {
                            // Subscribes to field 10300 with this order key, so later messages
                            // arrive through the WatchCb notify above.
                            AppMain.PUB_oOmneConn.SubscribeToInt(new[] {10300}, new[] {PRI_sOrderKey}, this, null, out PRI_oWatch);
                        }
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    }
                }
                else
                {
                    // Data for the history request: live replies count up and historical replies
                    // count down. Example: three historical replies get keys -1, -2, -3 and
                    // doPopulate shows them as -3, -2, -1, last reply first.
                    if (sRqName == PRI_sRq)
                    {
                        if (!PRI_bHistorical)
                        {
                            HandleResponse(oMnm, true);
                        }
                        else
                        {
                            HandleResponse(oMnm, false);
                        }
                    }
                    else if (sRqName == ClientRequests.CLNT_IMAGE_RQ)
                    {
                        // A contract image reply is passed on only when no token was read from
                        // field 32764 and the context is the int history key given with the
                        // request.
                        if (oMnm.OMgetFieldCount(32764) > 0)
                        {
                            sToken = oMnm.OMgetDataString(32764, 0);
                        }

                        if (MainFrame.IsEmpty(sToken) && oContext is int)
                        {
                            PopulateRowFromMRV(oMnm, (int) oContext);
                        }
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Adds the contract from an image reply to the store and refills the row waiting for it,
        /// re-invoking itself on the grid's thread through HandleMrvWrap. Nothing happens unless
        /// the row is in PRI_oMissingTags under the returned token and key and its record still
        /// exists, so replies arriving after ResetWindow or doPopulate have cleared the entry are
        /// ignored.
        /// </summary>
        private void PopulateRowFromMRV(OMNM oMnm, int iKey)
        {
            try
            {
                if (PRI_oGdOH.InvokeRequired)
                {
                    PRI_oGdOH.Invoke(new HandleMrvWrap(PopulateRowFromMRV), oMnm, iKey);
                    return;
                }

                if (!PRI_oGdOH.IsHandleCreated)
                {
                    return;
                }

                string sToken = LoginGetSymbolDetails.AddContractToStore(oMnm);
                string sPriKey = sToken + iKey.ToString();
                DataRow oRow;
                if (!PRI_oMissingTags.ContainsKey(sPriKey))
                {
                    return;
                }

                if (!PRI_oOrdHistory.ContainsKey(iKey))
                {
                    return;
                }

                oRow = PRI_oMissingTags[sPriKey];
                PopulateRow(iKey, PRI_oOrdHistory[iKey], oRow);
                oRow.EndEdit();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Field 10308 is stored as FILL_QTY when field 10311 is present and as ACTUAL_QTY_FILLED
        /// otherwise. HandleResponse calls this after its general field mapping, so this value
        /// overwrites whatever the mapping wrote.
        /// </summary>
        private void HandleFillSize(OMNM oMnm, OrderRecord oOrder)
        {
            try
            {
                if (oMnm.OMgetFieldCount(10308) > 0)
                {
                    if (oMnm.OMgetFieldCount(10311) > 0)
                    {
                        oOrder.Set(OrderDataPositions.FILL_QTY, oMnm.OMgetDataString(10308, 0));
                    }
                    else
                    {
                        oOrder.Set(OrderDataPositions.ACTUAL_QTY_FILLED, oMnm.OMgetDataString(10308, 0));
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        public delegate void HandleResWrap(OMNM oMnm, bool bPositive);

        /// <summary>
        /// Converts one message into an OrderRecord and stores it under the next PRI_iIndex. Fields
        /// come from OrderStore.PUB_iFieldMapOH, whose column 0 is the record position and column 1
        /// the message field id, followed by adjustments for fill size, trigger contract, status,
        /// time stamp and size. bPositive decides whether the key goes up or down. Rows are not
        /// touched; callers run doPopulate afterwards.
        /// </summary>
        public void HandleResponse(OMNM oMnm, bool bPositive)
        {
            try
            {
                OrderRecord oData;
                string sToken = null;
                string sPre = String.Empty;
                string sSeq = String.Empty;
                string sSym = String.Empty;
                int iFldCnt;
                int[,] iFieldMapOH = OrderStore.PUB_iFieldMapOH;

                //  For populating Grid

                oData = new OrderRecord();
                // The token is built from fields 10100 and 10101 with AppMain.generateToken;
                // without field 10100 the record has no TOKEN and no symbol lookup is made below.
                if (oMnm.OMgetFieldCount(10100) > 0)
                {
                    sSym = oMnm.OMgetDataString(10100, 0);
                    sSeq = oMnm.OMgetDataString(10101, 0);
                    sToken = AppMain.generateToken(sSeq, sSym);
                    oData.Set(OrderDataPositions.TOKEN, sToken);
                }

                iFldCnt = iFieldMapOH.GetLength(0);
                for (var iLoop = 0; iLoop < iFldCnt; iLoop++)
                {
                    if (oMnm.OMgetFieldCount(iFieldMapOH[iLoop, 1]) > 0)
                    {
                        oData.Set(iFieldMapOH[iLoop, 0], oMnm.OMgetDataString(iFieldMapOH[iLoop, 1], 0));
                    }
                }

                HandleFillSize(oMnm, oData);


                string sInstrument;
                string sExch;
                string sProdCode;
                // For a trigger contract, the trigger token is stored and, if that contract is
                // unknown, one lookup is sent with context 0; PRI_bTrigTokenImgSent keeps it to
                // one per reset.
                if (oMnm.OMgetFieldCount(54451) > 0)
                {
                    sExch = oMnm.OMgetDataString(54451, 0);
                    sProdCode = oMnm.OMgetDataString(54452, 0);
                    sInstrument = AppMain.generateToken(sProdCode, sExch);
                    oData.Set(OrderDataPositions.TRIGGER_TOKEN, sInstrument);
                    if (!AppMain.PUB_oMarketStore.Contains(sInstrument) && !PRI_bTrigTokenImgSent)
                    {
                        PRI_oSymbolFinder.FindSymbol(sExch, sProdCode, 0, false, false);
                        PRI_bTrigTokenImgSent = true;
                    }
                }

                // Field 20001 is applied after 10303, so when both are present its text becomes
                // the status, and REVISION_TYPE marks the record as a report.
                if (oMnm.OMgetFieldCount(10303) > 0)
                    oData.Set(OrderDataPositions.ORDER_STATUS, oMnm.OMgetDataString(10303, 0));
                if (oMnm.OMgetFieldCount(20001) > 0)
                {
                    oData.Set(OrderDataPositions.REVISION_TYPE, "Yes");
                    oData.Set(OrderDataPositions.ORDER_STATUS, oMnm.OMgetDataString(20001, 0));
                }

                // Only the exact status text "Order received from client" sets the creation time
                // shown for every row.
                if (oData.Get(OrderDataPositions.ORDER_STATUS) == "Order received from client")
                {
                    PRI_sCreateTime = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                }

                // The time stamp is the date-time from field 50100 followed by a dot and field
                // 50101; without 50100 it starts with the dot alone, and without 50101 it has no
                // fraction.
                string sTimeS;
                if (oMnm.OMgetFieldCount(50100) > 0)
                {
                    sTimeS = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                }
                else
                {
                    sTimeS = string.Empty;
                }

                if (oMnm.OMgetFieldCount(50101) > 0)
                {
                    sTimeS = sTimeS + "." + oMnm.OMgetDataString(50101, 0);
                }

                oData.Set(OrderDataPositions.TIME_STAMP, sTimeS);

                // Six-digit values get three zeros appended, e.g. "123456" becomes "123456000", so
                // they have nine digits like the others; any other length is kept.
                if (oData.Get(OrderDataPositions.SOURCE_NSECS).Length == 6)
                {
                    oData.Set(OrderDataPositions.SOURCE_NSECS, oData.Get(OrderDataPositions.SOURCE_NSECS) + "000");
                }

                if (oData.Get(OrderDataPositions.JOP_NSECS).Length == 6)
                {
                    oData.Set(OrderDataPositions.JOP_NSECS, oData.Get(OrderDataPositions.JOP_NSECS) + "000");
                }

                oData.Set(OrderDataPositions.ORDER_ORIGINAL_QTY, GetOriginalOrderSize(oMnm));
                oData.Set(OrderDataPositions.ORDER_TIME_STAMP, MainFrame.GetExchangeTimestamp(oMnm, false));
                // The key changes before it is used: the first positive message gets key 1, the
                // first negative one key -1.
                if (bPositive)
                {
                    PRI_iIndex++;
                }
                else
                {
                    PRI_iIndex--;
                }

                // A lookup for an unknown contract carries the new key as context, which
                // OnSymbolSearch uses to find the row. If its answer arrives before doPopulate has
                // registered the row, OnSymbolSearch finds no entry and returns.
                if (sToken != null && !AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    PRI_oSymbolFinder.FindSymbol(sSym, sSeq, PRI_iIndex, false, false);
                }

                // If the key is already taken, the whole history is cleared first, so the list
                // restarts with this record.
                if (PRI_oOrdHistory.ContainsKey(PRI_iIndex))
                {
                    PRI_oOrdHistory.Clear();
                }

                PRI_oOrdHistory.Add(PRI_iIndex, oData);

                // A copy of the raw message is kept under the same key only while
                // ShowActualMessage is on.
                if (PRI_bActualMessage)
                {
                    PRI_oOrdHistoryMnm.Add(PRI_iIndex, oMnm.OMcopy());
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Returns the first of fields 10329, 49267, 12004 and 12027 that is present, non-empty and
        /// parses as a positive int, checked in that order. Example: "0" in 10329 and "25" in 49267
        /// gives "25"; text that does not parse is skipped through the empty catch. If none
        /// qualifies the result is "0".
        /// </summary>
        private static string GetOriginalOrderSize(OMNM oMnm)
        {
            try
            {
                string sVal;
                int iTmp;

                if (oMnm.OMgetFieldCount(10329) > 0 && !MainFrame.IsEmpty(oMnm.OMgetDataString(10329, 0)))
                {
                    sVal = oMnm.OMgetDataString(10329, 0);
                    try
                    {
                        iTmp = Convert.ToInt32(sVal);
                        if (iTmp > 0)
                        {
                            return iTmp.ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                if (oMnm.OMgetFieldCount(49267) > 0 && !MainFrame.IsEmpty(oMnm.OMgetDataString(49267, 0)))
                {
                    sVal = oMnm.OMgetDataString(49267, 0);
                    try
                    {
                        iTmp = Convert.ToInt32(sVal);
                        if (iTmp > 0)
                        {
                            return iTmp.ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                if (oMnm.OMgetFieldCount(12004) > 0 && !MainFrame.IsEmpty(oMnm.OMgetDataString(12004, 0)))
                {
                    sVal = oMnm.OMgetDataString(12004, 0);
                    try
                    {
                        iTmp = Convert.ToInt32(sVal);
                        if (iTmp > 0)
                        {
                            return iTmp.ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                if (oMnm.OMgetFieldCount(12027) > 0 && !MainFrame.IsEmpty(oMnm.OMgetDataString(12027, 0)))
                {
                    sVal = oMnm.OMgetDataString(12027, 0);
                    try
                    {
                        iTmp = Convert.ToInt32(sVal);
                        if (iTmp > 0)
                        {
                            return iTmp.ToString();
                        }
                    }
                    catch
                    {
                    }
                }

                return 0.ToString();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return 0.ToString();
            }
        }

        /// <summary>
        /// Drops the previous request and subscription, then clears all per-order state so the next
        /// order starts from key 0. Detail grid cells are not cleared here; they keep their text
        /// until SetFixedLabelValues or SetLabelValues writes them again.
        /// </summary>
        private void ResetWindow()
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }

                if (PRI_oWatch != null)
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                    PRI_oWatch = null;
                }

                PRI_iIndex = 0;
                PRI_oMissingTags.Clear();
                PRI_oGdOH.DataRows.Clear();
                PRI_oOrdHistory.Clear();
                PRI_oOrdHistoryMnm.Clear();
                PRI_sCreateTime = string.Empty;
                PRI_bTrigTokenImgSent = false;
                PRI_oLblTransit.Visible = false;
                PRI_oLblTransitC.Visible = false;
                PRI_oLblTransit.Text = string.Empty;
                // Only direct Label children of PRI_oPnlDown are blanked; labels whose name ends
                // in "Cap" keep their text.
                foreach (Control oControl in PRI_oPnlDown.Controls)
                {
                    if (oControl is Label && !oControl.Name.EndsWith("Cap"))
                    {
                        oControl.Text = string.Empty;
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Fills the detail cells that are the same for every row and remembers symbol, token and
        /// exchange for row details and trade history. Live mode reads the order from
        /// AppMain.PUB_oOrderStore by key and returns if it is missing; historical mode uses the
        /// record passed to Update. Each cell is written only when its value is not null.
        /// </summary>
        private void SetFixedLabelValues(string sKey)
        {
            try
            {
                string sTmp;
                OrderRecord oData;
                if (!PRI_bHistorical)
                {
                    if (sKey == null)
                    {
                        return;
                    }

                    if (!AppMain.PUB_oOrderStore.Contains(sKey, out oData))
                    {
                        return;
                    }
                }
                else
                {
                    oData = PRI_oOrder;
                }

                if (oData == null)
                {
                    return;
                }

                sTmp = oData.Get(OrderDataPositions.SYMBOL);
                if (sTmp != null)
                {
                    PRI_sSymbol = sTmp;
                    UpdateCell("Symbol", PRI_sSymbol);
                }

                // PRI_oToken is stored even when null; SetLabelValues formats limit and average
                // prices with it.
                PRI_oToken = oData.Get(OrderDataPositions.TOKEN);

                sTmp = MainFrame.getMarketField(PRI_oToken, 2);
                if (sTmp != null)
                {
                    UpdateCell("Expiry", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.EXCHANGE_CODE);
                if (sTmp != null)
                {
                    PRI_sExchange = sTmp;
                    UpdateCell("Exchange", PRI_sExchange);
                }

                sTmp = oData.Get(OrderDataPositions.BT_ACCOUNT_ID);
                if (sTmp != null)
                {
                    // Account shows the account id followed, in brackets, by a field read with
                    // MainFrame.getAccountField for the order's account key.
                    UpdateCell("Account",
                               sTmp + " (" + MainFrame.getAccountField(oData.Get(OrderDataPositions.ACCOUNT_KEY), 1) + ")");
                }

                sTmp = oData.Get(OrderDataPositions.IB_ID);
                if (sTmp != null)
                {
                    UpdateCell("IB", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.FCM_ID);
                if (sTmp != null)
                {
                    UpdateCell("FCM", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.ORG_USER);
                if (sTmp != null)
                {
                    UpdateCell("Originator User Id", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.ORG_APP);
                if (sTmp != null)
                {
                    UpdateCell("Originator Application", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.ORG_WINDOW_NAME);
                if (sTmp != null)
                {
                    UpdateCell("Originator Window Name", sTmp);
                }

                sTmp = oData.Get(OrderDataPositions.ORG_APP_VERSION);
                if (sTmp != null)
                {
                    UpdateCell("Originator Version", sTmp);
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Writes one value cell and ends the edit of its row so the grid shows it. An unknown
        /// field name throws KeyNotFoundException, which is logged and the cell is skipped.
        /// </summary>
        private void UpdateCell(string sField, string sText)
        {
            try
            {
                PRI_oTags[sField].Value = sText;
                PRI_oTags[sField].ParentRow.EndEdit();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Appends to a value cell; unlike UpdateCell it does not call EndEdit on the row.
        /// </summary>
        private void AppendCell(string sField, string sText)
        {
            try
            {
                PRI_oTags[sField].Value = PRI_oTags[sField].Value + sText;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Shows per-row details for history key iKey and returns without change when the key is
        /// unknown. Create Time is the same for every row, taken from PRI_sCreateTime.
        /// </summary>
        private void SetLabelValues(int iKey)
        {
            try
            {
                if (PRI_oOrdHistory.Count == 0)
                {
                    return;
                }

                if (!PRI_oOrdHistory.ContainsKey(iKey))
                {
                    return;
                }

                string sTmp;
                OrderRecord oData = PRI_oOrdHistory[iKey];

                if (oData == null)
                {
                    return;
                }

                UpdateCell("Create Time", PRI_sCreateTime);
                UpdateCell("Exchange Order Id", oData.Get(OrderDataPositions.EXCH_ORDER_ID));
                UpdateCell("Remarks", oData.Get(OrderDataPositions.REJECTION_REASON));
                UpdateCell("Symbol", oData.Get(OrderDataPositions.SYMBOL));

                // Short order type codes become readable names; any other code is shown as it is.
                switch (oData.Get(OrderDataPositions.ORDER_TYPE))
                {
                    case "M":
                        UpdateCell("Price Type", "Market");
                        break;
                    case "L":
                        UpdateCell("Price Type", "Limit");
                        break;
                    case "SLMT":
                        UpdateCell("Price Type", "Stop Limit");
                        break;
                    case "STP":
                        UpdateCell("Price Type", "Stop Market");
                        break;
                    case "MIT":
                        UpdateCell("Price Type", "Market if Touched");
                        break;
                    case "LIT":
                        UpdateCell("Price Type", "Limit if Touched");
                        break;
                    case "MTL":
                        UpdateCell("Price Type", "Market to Limit");
                        break;
                    case "PegNBBOAltMid":
                        UpdateCell("Price Type", "Peg to NBBO Alternate Midpoint");
                        break;
                    case "PegNBBOMid":
                        UpdateCell("Price Type", "Peg to NBBO Midpoint");
                        break;
                    case "PegNBBOInside":
                        UpdateCell("Price Type", "Peg to NBBO Inside");
                        break;
                    case "PegNBBOMkt":
                        UpdateCell("Price Type", "Peg to NBBO Market");
                        break;
                    default:
                        UpdateCell("Price Type", oData.Get(OrderDataPositions.ORDER_TYPE));
                        break;
                }

                // The average price uses rounded formatting and the limit price tick formatting,
                // both with the order's token from SetFixedLabelValues rather than the row's
                // token.
                sTmp = oData.Get(OrderDataPositions.AVEG_PRICE);
                if (sTmp.Length != 0)
                {
                    UpdateCell("Avg Fill Price", CalTick.GetInQFormatRounded(PRI_oToken, sTmp));
                }
                else
                {
                    UpdateCell("Avg Fill Price", string.Empty);
                }

                sTmp = oData.Get(OrderDataPositions.ORDER_LIMIT_PRICE);
                if (sTmp.Length != 0)
                {
                    UpdateCell("Limit Price", CalTick.GetInTickFormat(PRI_oToken, sTmp));
                }
                else
                {
                    UpdateCell("Limit Price", string.Empty);
                }

                // A trigger price is formatted with the trigger contract when TRIGGER_TOKEN is
                // set; if that contract is in the market store, fields 1 and 0 of its record
                // follow " on ". Without a trigger token the order's token is used.
                sTmp = oData.Get(OrderDataPositions.TRIGGER_PRICE);
                if (sTmp.Length != 0)
                {
                    string sToken = oData.Get(OrderDataPositions.TRIGGER_TOKEN);
                    if (sToken != string.Empty)
                    {
                        string sPrice = CalTick.GetInTickFormat(sToken, sTmp);
                        UpdateCell("Stop/Trigger Price", sPrice);

                        MarketRecord oTmp;
                        if (AppMain.PUB_oMarketStore.Contains(sToken, out oTmp))
                        {
                            UpdateCell("Stop/Trigger Price", sPrice + " on " + oTmp.Get(1) + "." + oTmp.Get(0));
                        }

                    }
                    else
                    {
                        sToken = PRI_oToken;
                        UpdateCell("Stop/Trigger Price", CalTick.GetInTickFormat(sToken, sTmp));
                    }
                }
                else
                {
                    UpdateCell("Stop/Trigger Price", string.Empty);
                }


                sTmp = oData.Get(OrderDataPositions.FILL_QTY);
                if (sTmp.Length != 0)
                {
                    UpdateCell("Physical Qty Filled", OrderDetails.GetActualFill(oData, sTmp));
                }
                else
                {
                    UpdateCell("Physical Qty Filled", string.Empty);
                }

                sTmp = oData.Get(OrderDataPositions.ORDER_TIME_IN_FORCE);

                // Time in force "OC" is shown as "IOC"; other codes are shown unchanged.
                if (sTmp == "OC")
                {
                    UpdateCell("Duration", "IOC");
                }
                else
                {
                    UpdateCell("Duration", sTmp);
                }

                UpdateCell("Exchange Timestamp", oData.Get(OrderDataPositions.ORDER_TIME_STAMP));
                UpdateCell("Fill Id", oData.Get(OrderDataPositions.TRADER_ID));
                UpdateCell("Exchange Fee", oData.Get(OrderDataPositions.ACCESS_FEE));

                UpdateCell("Liquidity Indicator", oData.Get(OrderDataPositions.LIQUIDITY_INDICATOR));
                UpdateCell("Executing Venue", oData.Get(OrderDataPositions.EXECUTING_VENUE));
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Designer layout of panels, buttons, labels and the context menu. PRI_oGdDetail is not
        /// created here but by InitGridDetail(ref), and PRI_oGdOH is placed into PRI_oPnlOH only by
        /// InitEvents. FrmLoad, hooked here to Load, is what sends the history request.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderHistory));
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oPnlOrderHistory = new System.Windows.Forms.Panel();
            this.PRI_oPnlOH = new System.Windows.Forms.Panel();
            this.PRI_oPnlGdDetTop = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlDown = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlGdDet = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oTxtData = new com.welteno.gallero.TextBoxEx();
            this.PRI_oGdOH = new com.welteno.gallero.GridEx();
            this.PRI_oBnNext = new System.Windows.Forms.Button();
            this.PRI_oBnPrev = new System.Windows.Forms.Button();
            this.PRI_oMnu = new com.welteno.gallero.ContextMenuStripEx(this.components);
            this.PRI_oMnuTradeHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuActualMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oLblTransit = new System.Windows.Forms.Label();
            this.PRI_oLblTransitC = new System.Windows.Forms.Label();
            this.PRI_oPnlBottom = new com.welteno.gallero.PanelWithBorder();
            this.PRI_oPnlOrderHistory.SuspendLayout();
            this.PRI_oPnlDown.SuspendLayout();
            this.PRI_oPnlGdDet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdOH)).BeginInit();
            this.PRI_oMnu.SuspendLayout();
            this.PRI_oPnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(788, 5);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(60, 22);
            this.PRI_oBnClose.TabIndex = 16;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oPnlOrderHistory
            // 
            this.PRI_oPnlOrderHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlOrderHistory.Controls.Add(this.PRI_oPnlOH);
            this.PRI_oPnlOrderHistory.Controls.Add(this.PRI_oPnlGdDetTop);
            this.PRI_oPnlOrderHistory.Controls.Add(this.PRI_oPnlDown);
            this.PRI_oPnlOrderHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlOrderHistory.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlOrderHistory.Name = "PRI_oPnlOrderHistory";
            this.PRI_oPnlOrderHistory.Size = new System.Drawing.Size(852, 446);
            this.PRI_oPnlOrderHistory.TabIndex = 17;
            // 
            // PRI_oPnlOH
            // 
            this.PRI_oPnlOH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlOH.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlOH.Name = "PRI_oPnlOH";
            this.PRI_oPnlOH.Size = new System.Drawing.Size(852, 179);
            this.PRI_oPnlOH.TabIndex = 9;
            // 
            // PRI_oPnlGdDetTop
            // 
            this.PRI_oPnlGdDetTop.Angle = 90;
            this.PRI_oPnlGdDetTop.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlGdDetTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGdDetTop.BackgroundImage")));
            this.PRI_oPnlGdDetTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlGdDetTop.BellShape = false;
            this.PRI_oPnlGdDetTop.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGdDetTop.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlGdDetTop.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlGdDetTop.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.PRI_oPnlGdDetTop.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oPnlGdDetTop.Location = new System.Drawing.Point(0, 179);
            this.PRI_oPnlGdDetTop.ManualRepaint = false;
            this.PRI_oPnlGdDetTop.Name = "PRI_oPnlGdDetTop";
            this.PRI_oPnlGdDetTop.Size = new System.Drawing.Size(852, 10);
            this.PRI_oPnlGdDetTop.TabIndex = 11;
            this.PRI_oPnlGdDetTop.Text = "Details";
            // 
            // PRI_oPnlDown
            // 
            this.PRI_oPnlDown.Angle = 90;
            this.PRI_oPnlDown.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlDown.BackgroundImage")));
            this.PRI_oPnlDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlDown.BellShape = true;
            this.PRI_oPnlDown.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlDown.Controls.Add(this.PRI_oPnlGdDet);
            this.PRI_oPnlDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlDown.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlDown.GradientColor1 = System.Drawing.Color.White;
            this.PRI_oPnlDown.GradientColor2 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlDown.ImeMode = System.Windows.Forms.ImeMode.On;
            this.PRI_oPnlDown.Location = new System.Drawing.Point(0, 189);
            this.PRI_oPnlDown.ManualRepaint = false;
            this.PRI_oPnlDown.Name = "PRI_oPnlDown";
            this.PRI_oPnlDown.Size = new System.Drawing.Size(852, 257);
            this.PRI_oPnlDown.TabIndex = 10;
            this.PRI_oPnlDown.Text = "Details";
            // 
            // PRI_oPnlGdDet
            // 
            this.PRI_oPnlGdDet.Angle = 90;
            this.PRI_oPnlGdDet.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlGdDet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGdDet.BackgroundImage")));
            this.PRI_oPnlGdDet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlGdDet.BellShape = false;
            this.PRI_oPnlGdDet.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlGdDet.Controls.Add(this.PRI_oTxtData);
            this.PRI_oPnlGdDet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGdDet.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlGdDet.GradientColor1 = System.Drawing.Color.WhiteSmoke;
            this.PRI_oPnlGdDet.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oPnlGdDet.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlGdDet.ManualRepaint = false;
            this.PRI_oPnlGdDet.Name = "PRI_oPnlGdDet";
            this.PRI_oPnlGdDet.Size = new System.Drawing.Size(852, 257);
            this.PRI_oPnlGdDet.TabIndex = 12;
            this.PRI_oPnlGdDet.Text = "Details";
            // 
            // PRI_oTxtData
            // 
            this.PRI_oTxtData.AntiAlias = false;
            this.PRI_oTxtData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(195)))), ((int)(((byte)(195)))));
            this.PRI_oTxtData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtData.DoubleFormat = null;
            this.PRI_oTxtData.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtData.ForeColor = System.Drawing.Color.Black;
            this.PRI_oTxtData.Hint = null;
            this.PRI_oTxtData.IsNegative = false;
            this.PRI_oTxtData.IsNumber = false;
            this.PRI_oTxtData.IsReal = false;
            this.PRI_oTxtData.Location = new System.Drawing.Point(360, 102);
            this.PRI_oTxtData.Name = "PRI_oTxtData";
            this.PRI_oTxtData.ReadOnly = true;
            this.PRI_oTxtData.SelectAllOnEnter = false;
            this.PRI_oTxtData.Size = new System.Drawing.Size(145, 13);
            this.PRI_oTxtData.TabIndex = 22;
            this.PRI_oTxtData.TabStop = false;
            this.PRI_oTxtData.Visible = false;
            // 
            // PRI_oGdOH
            // 
            this.PRI_oGdOH.AttachToData = true;
            this.PRI_oGdOH.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oGdOH.ColumnMax = 0;
            this.PRI_oGdOH.ColumnZero = 0;
            this.PRI_oGdOH.CustomRowThumb = false;
            this.PRI_oGdOH.DisableSortIndication = false;
            this.PRI_oGdOH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oGdOH.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGdOH.ForceSort = false;
            this.PRI_oGdOH.FriendlyName = null;
            this.PRI_oGdOH.GridLineBackColor = System.Drawing.Color.Transparent;
            this.PRI_oGdOH.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oGdOH.HzColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdOH.HzFreq = 1;
            this.PRI_oGdOH.HzLine = false;
            this.PRI_oGdOH.HzLineOffset = 0;
            this.PRI_oGdOH.ImageColumn = false;
            this.PRI_oGdOH.InterceptArrow = false;
            this.PRI_oGdOH.IsColumnEditable = false;
            this.PRI_oGdOH.IsValueRow = false;
            this.PRI_oGdOH.Location = new System.Drawing.Point(17, 17);
            this.PRI_oGdOH.ManagerRowLocation = 0;
            this.PRI_oGdOH.MidColumn = -1;
            this.PRI_oGdOH.MidValue = -1;
            this.PRI_oGdOH.Name = "PRI_oGdOH";
            this.PRI_oGdOH.ReadOnly = true;
            this.PRI_oGdOH.RestrictColumns = false;
            this.PRI_oGdOH.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.PRI_oGdOH.ShowContextMenu = true;
            this.PRI_oGdOH.StreamFrequency = -1;
            this.PRI_oGdOH.StreamHeader = false;
            this.PRI_oGdOH.StreamingOn = false;
            this.PRI_oGdOH.TabIndex = 0;
            this.PRI_oGdOH.VtColor = System.Drawing.Color.Gainsboro;
            this.PRI_oGdOH.VtFreq = 1;
            this.PRI_oGdOH.VtLine = false;
            this.PRI_oGdOH.VtLineOffset = 0;
            // 
            // PRI_oBnNext
            // 
            this.PRI_oBnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnNext.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnNext.Location = new System.Drawing.Point(726, 5);
            this.PRI_oBnNext.Name = "PRI_oBnNext";
            this.PRI_oBnNext.Size = new System.Drawing.Size(60, 22);
            this.PRI_oBnNext.TabIndex = 18;
            this.PRI_oBnNext.Text = "&>>";
            this.PRI_oBnNext.Click += new System.EventHandler(this.BnNextClick);
            // 
            // PRI_oBnPrev
            // 
            this.PRI_oBnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnPrev.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnPrev.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnPrev.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnPrev.Location = new System.Drawing.Point(664, 5);
            this.PRI_oBnPrev.Name = "PRI_oBnPrev";
            this.PRI_oBnPrev.Size = new System.Drawing.Size(60, 22);
            this.PRI_oBnPrev.TabIndex = 19;
            this.PRI_oBnPrev.Text = "&<<";
            this.PRI_oBnPrev.Click += new System.EventHandler(this.BnPrevClick);
            // 
            // PRI_oMnu
            // 
            this.PRI_oMnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuTradeHistory,
            this.PRI_oMnuSep5,
            this.PRI_oMnuActualMessage});
            this.PRI_oMnu.Name = "PRI_oMnu";
            this.PRI_oMnu.Size = new System.Drawing.Size(253, 54);
            // 
            // PRI_oMnuTradeHistory
            // 
            this.PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
            this.PRI_oMnuTradeHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.PRI_oMnuTradeHistory.Size = new System.Drawing.Size(252, 22);
            this.PRI_oMnuTradeHistory.Text = "Market Data Trade History";
            this.PRI_oMnuTradeHistory.Click += new System.EventHandler(this.MnuMktHistoryClick);
            // 
            // PRI_oMnuSep5
            // 
            this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
            this.PRI_oMnuSep5.Size = new System.Drawing.Size(249, 6);
            // 
            // PRI_oMnuActualMessage
            // 
            this.PRI_oMnuActualMessage.Name = "PRI_oMnuActualMessage";
            this.PRI_oMnuActualMessage.Size = new System.Drawing.Size(252, 22);
            this.PRI_oMnuActualMessage.Text = "Actual Message";
            this.PRI_oMnuActualMessage.Click += new System.EventHandler(this.MnuActualMessageClick);
            // 
            // PRI_oLblTransit
            // 
            this.PRI_oLblTransit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblTransit.AutoSize = true;
            this.PRI_oLblTransit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblTransit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.PRI_oLblTransit.Location = new System.Drawing.Point(224, 456);
            this.PRI_oLblTransit.Name = "PRI_oLblTransit";
            this.PRI_oLblTransit.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.PRI_oLblTransit.Size = new System.Drawing.Size(0, 16);
            this.PRI_oLblTransit.TabIndex = 82;
            this.PRI_oLblTransit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblTransit.Visible = false;
            // 
            // PRI_oLblTransitC
            // 
            this.PRI_oLblTransitC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblTransitC.AutoSize = true;
            this.PRI_oLblTransitC.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTransitC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblTransitC.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.PRI_oLblTransitC.Location = new System.Drawing.Point(2, 7);
            this.PRI_oLblTransitC.Name = "PRI_oLblTransitC";
            this.PRI_oLblTransitC.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.PRI_oLblTransitC.Size = new System.Drawing.Size(215, 16);
            this.PRI_oLblTransitC.TabIndex = 81;
            this.PRI_oLblTransitC.Text = "Event Trade Transit Time for this order";
            this.PRI_oLblTransitC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblTransitC.Visible = false;
            // 
            // PRI_oPnlBottom
            // 
            this.PRI_oPnlBottom.Angle = 90;
            this.PRI_oPnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage")));
            this.PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlBottom.BellShape = false;
            this.PRI_oPnlBottom.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnClose);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnNext);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oBnPrev);
            this.PRI_oPnlBottom.Controls.Add(this.PRI_oLblTransitC);
            this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlBottom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlBottom.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.PRI_oPnlBottom.GradientColor2 = System.Drawing.Color.White;
            this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 446);
            this.PRI_oPnlBottom.ManualRepaint = false;
            this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            this.PRI_oPnlBottom.Size = new System.Drawing.Size(852, 30);
            this.PRI_oPnlBottom.TabIndex = 83;
            this.PRI_oPnlBottom.Text = "Details";
            // 
            // OrderHistory
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(852, 476);
            this.Controls.Add(this.PRI_oPnlOrderHistory);
            this.Controls.Add(this.PRI_oPnlBottom);
            this.Controls.Add(this.PRI_oLblTransit);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "History for Order ";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmPaint);
            this.PRI_oPnlOrderHistory.ResumeLayout(false);
            this.PRI_oPnlDown.ResumeLayout(false);
            this.PRI_oPnlGdDet.ResumeLayout(false);
            this.PRI_oPnlGdDet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGdOH)).EndInit();
            this.PRI_oMnu.ResumeLayout(false);
            this.PRI_oPnlBottom.ResumeLayout(false);
            this.PRI_oPnlBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IGridColumnResizable Members

        /// <summary>
        /// Forwards to the grid; WndProc calls it after a resize or a switch between normal and
        /// maximized.
        /// </summary>
        public void RepositionColumns()
        {
            try
            {
                PRI_oGdOH.RepositionColumns();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        #endregion

        /// <summary>
        /// Builds and sends the historical detail request for PRI_oOrder and PRI_sDate. Parameters
        /// are the account id, the login's FCM id, the master account of the order's account, the
        /// order key as field 10300, the date as field 10615 and the user type. PRI_sRq is set
        /// first so notify can match the replies. If putINTRequest returns 0 the form closes.
        /// </summary>
        private void GetOHDataHistorical()
        {
            try
            {
                PRI_oOrdHistory.Clear();
                PRI_sRq = ClientRequests.CLNT_SHOW_OH_DETAIL;

                AccountRecord oData;
                OmneRequestInfo oRqInf = new OmneRequestInfo();
                oRqInf.PUB_sRequestName = PRI_sRq;

                OmneRequestParams oClientAcc = new OmneRequestParams();
                oClientAcc.PUB_iMnmIdKey = 54008;
                oClientAcc.PUB_sValue = PRI_oOrder.Get(OrderDataPositions.BT_ACCOUNT_ID);
                oRqInf.PUB_oRequestParams.Add(oClientAcc);

                OmneRequestParams oFcmId = new OmneRequestParams();
                oFcmId.PUB_iMnmIdKey = 54013;
                oFcmId.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInf.PUB_oRequestParams.Add(oFcmId);

                AppMain.PUB_oAccountStore.Contains(PRI_oOrder.Get(OrderDataPositions.ACCOUNT_KEY), out oData);

                OmneRequestParams oClient = new OmneRequestParams();
                oClient.PUB_iMnmIdKey = 54014;
                oClient.PUB_sValue = oData.Get(AccountRecord.IConstants.MASTER_ACCOUNT_ID);
                oRqInf.PUB_oRequestParams.Add(oClient);

                OmneRequestParams oReqOrdKey = new OmneRequestParams();

                oReqOrdKey.PUB_iMnmIdKey = 10300;
                oReqOrdKey.PUB_sValue = PRI_oOrder.Get(OrderDataPositions.BASKET_ID);

                oRqInf.PUB_oRequestParams.Add(oReqOrdKey);

                OmneRequestParams oDate = new OmneRequestParams();
                oDate.PUB_iMnmIdKey = 10615;
                oDate.PUB_sValue = PRI_sDate;
                oRqInf.PUB_oRequestParams.Add(oDate);

                OmneRequestParams oUserType = new OmneRequestParams();
                oUserType.PUB_iMnmIdKey = 54036;
                oUserType.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInf.PUB_oRequestParams.Add(oUserType);

                object oContext = "None";
                if (AppMain.PUB_oOmneConn.putINTRequest(oRqInf, this, oContext, out PRI_oRequest) == 0)
                {
                    Close();
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Sends the history request for the current order; historical windows go to
        /// GetOHDataHistorical instead. In live mode the order is read again from
        /// AppMain.PUB_oOrderStore and the request carries the same parameters as the historical
        /// one except the date, under CLNT_SHOW_ORD_HIST. Old records are cleared before sending so
        /// replies build a fresh list.
        /// </summary>
        private void GetOHData()
        {
            try
            {
                if (PRI_bHistorical)
                {
                    GetOHDataHistorical();
                    return;
                }

                PRI_oOrdHistory.Clear();

                OrderRecord oOrder;
                AppMain.PUB_oOrderStore.Contains(PRI_sOrderKey, out oOrder);
                PRI_sRq = ClientRequests.CLNT_SHOW_ORD_HIST;
                AccountRecord oData;
                OmneRequestInfo oRqInf = new OmneRequestInfo();
                oRqInf.PUB_sRequestName = PRI_sRq;

                OmneRequestParams oOhAcc = new OmneRequestParams();
                oOhAcc.PUB_iMnmIdKey = 54008;
                oOhAcc.PUB_sValue = oOrder.Get(OrderDataPositions.BT_ACCOUNT_ID);
                oRqInf.PUB_oRequestParams.Add(oOhAcc);

                OmneRequestParams oOhFcm = new OmneRequestParams();
                oOhFcm.PUB_iMnmIdKey = 54013;
                oOhFcm.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRqInf.PUB_oRequestParams.Add(oOhFcm);

                AppMain.PUB_oAccountStore.Contains(oOrder.Get(OrderDataPositions.ACCOUNT_KEY), out oData);

                OmneRequestParams oOhIb = new OmneRequestParams();
                oOhIb.PUB_iMnmIdKey = 54014;
                oOhIb.PUB_sValue = oData.Get(AccountRecord.IConstants.MASTER_ACCOUNT_ID);
                oRqInf.PUB_oRequestParams.Add(oOhIb);

                OmneRequestParams oOhUserKey = new OmneRequestParams();
                oOhUserKey.PUB_iMnmIdKey = 10300;
                oOhUserKey.PUB_sValue = oOrder.Get(OrderDataPositions.BASKET_ID);
                oRqInf.PUB_oRequestParams.Add(oOhUserKey);

                OmneRequestParams oUserType = new OmneRequestParams();
                oUserType.PUB_iMnmIdKey = 54036;
                oUserType.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRqInf.PUB_oRequestParams.Add(oUserType);

                object oContext = "None";
                if (AppMain.PUB_oOmneConn.putINTRequest(oRqInf, this, oContext, out PRI_oRequest) == 0)
                {
                    Close();
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Columns come first, then templates and events, the symbol finder handler and the detail
        /// background, and the request last, so replies find the grid ready. One of the Update
        /// overloads must already have set the order key or record that GetOHData reads.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                InitGrid();
                InitEvents();
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
                Bracket.SetGridBitmap(PRI_oGdDetail, PRI_oPnlGdDet, PRI_oPnlDown);
                GetOHData();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Re-reads captions from the English keys kept in each caption cell's Tag, then localizes
        /// the context menu before the base class handles the rest.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                foreach (DataRow oRow in PRI_oGdDetail.DataRows)
                {
                    oRow.Cells[0].Value = Localized.GetValue(oRow.Cells[0].Tag as string);
                    oRow.Cells[2].Value = Localized.GetValue(oRow.Cells[2].Tag as string);
                }

                Phoenix.LocalizeControl(PRI_oMnu);
                base.OnSelectLanguage();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Message 0x214 with a WParam other than 3 or 6 sets PRI_bCanColResize, and the following
        /// 0x232 runs RepositionColumns once and clears it. For 0x0112 the window state is saved
        /// before base.WndProc and compared after, and a change between Normal and Maximized also
        /// repositions. If anything throws, the catch still calls base.WndProc.
        /// </summary>
        protected override void
            WndProc(ref Message oMsg)
        {
            try
            {
                if (oMsg.Msg == 0x214 && (int) oMsg.WParam != 3 && (int) oMsg.WParam != 6)
                {
                    PRI_bCanColResize = true;
                }

                if (oMsg.Msg == 0x232 && PRI_bCanColResize)
                {
                    RepositionColumns();
                    PRI_bCanColResize = false;
                }

                if (oMsg.Msg == 0x0112)
                {
                    PRI_oWindowState = WindowState;
                }

                base.WndProc(ref oMsg);
                if (oMsg.Msg == 0x0112)
                {
                    if (PRI_oWindowState == FormWindowState.Normal && WindowState == FormWindowState.Maximized ||
                        PRI_oWindowState == FormWindowState.Maximized && WindowState == FormWindowState.Normal)
                    {
                        RepositionColumns();
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                base.WndProc(ref oMsg);
            }
        }

        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Removes the request and the subscription on every close attempt, including one that is
        /// then cancelled because PRI_bCloseButton is false.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }

                if (PRI_oWatch != null)
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                }

                if (!PRI_bCloseButton)
                {
                    oArgs.Cancel = true;
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Shows details for the newly current row; rows without an int tag are ignored.
        /// </summary>
        private void GdOHCurrentRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGdOH.CurrentRow == null)
                {
                    return;
                }

                if (PRI_oGdOH.CurrentRow.Tag is int)
                {
                    SetLabelValues((int) PRI_oGdOH.CurrentRow.Tag);
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Moves to the neighbouring order in the given direction. The delegate for the current
        /// mode supplies the key or record; if its target form is disposing or disposed nothing
        /// happens. A result reloads the window: Update resets it and fills fixed cells, then
        /// GetOHData sends the new request. An empty key, or a null record or empty date, leaves
        /// the current order shown.
        /// </summary>
        private void UpdateNewKey(bool bPositive)
        {
            try
            {
                string sTmp = null;
                if (!PRI_bHistorical)
                {
                    if (!((Form) OnRequestOrderedKeys.Target).Disposing && !((Form) OnRequestOrderedKeys.Target).IsDisposed)
                    {
                        sTmp = OnRequestOrderedKeys(PRI_sOrderKey, PRI_bIsCompleted, bPositive);
                        if (!MainFrame.IsEmpty(sTmp))
                        {
                            Update(sTmp);
                            GetOHData();
                        }
                    }
                }
                else
                {
                    OrderRecord oData;
                    if (!((Form) OnRequestOrderedKeysH.Target).Disposing && !((Form) OnRequestOrderedKeysH.Target).IsDisposed)
                    {
                        string sDate;
                        OnRequestOrderedKeysH(PRI_bIsCompleted, PRI_oOrder, out oData, PRI_sDate, out sDate, bPositive);
                        if (oData != null && !MainFrame.IsEmpty(sDate))
                        {
                            Update(oData, sDate);
                            GetOHData();
                        }
                    }
                }
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Next asks for the neighbour in the positive direction; BnPrevClick below asks in the
        /// negative one.
        /// </summary>
        private void BnNextClick(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateNewKey(true);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        private void BnPrevClick(object oSender, EventArgs oArgs)
        {
            try
            {
                UpdateNewKey(false);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Answer from the symbol finder with the token found and the context given to FindSymbol.
        /// Only an int context identifies a history row; that row is refilled when token plus key
        /// is still in PRI_oMissingTags and its record still exists.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                if (!PRI_oGdOH.IsHandleCreated)
                {
                    return;
                }

                if (sToken == null)
                {
                    return;
                }

                if (!(oContext is int))
                {
                    return;
                }

                int iKey = (int) oContext;
                string sPriKey = sToken + iKey.ToString();
                DataRow oRow;
                if (!PRI_oMissingTags.ContainsKey(sPriKey))
                {
                    return;
                }

                if (!PRI_oOrdHistory.ContainsKey(iKey))
                {
                    return;
                }

                oRow = PRI_oMissingTags[sPriKey];
                PopulateRow(iKey, PRI_oOrdHistory[iKey], oRow);

                oRow.EndEdit();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// The configured hot key opens the row context menu and Ctrl+D opens trade history, the
        /// same shortcut as the menu item. The helpers' result is returned directly, so these keys
        /// never reach the base class, even when the helper returns false; an exception also counts
        /// as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey &&
                    AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }

                if (oKeyData == (Keys.Control | Keys.D))
                {
                    return TryTradeHistory();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return true;
            }
        }

        /// <summary>
        /// Opens the context menu at the current cell of the history grid when it has focus. With
        /// several rows selected the selection is kept; otherwise the current row becomes the only
        /// selected row first.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                Row oRow;
                Cell oCell;
                GridEx oGd;
                if (PRI_oGdOH.Focused)
                {
                    oGd = PRI_oGdOH;
                }
                else
                {
                    return false;
                }

                oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }

                oCell = oGd.CurrentCell;
                if (oCell == null)
                {
                    return false;
                }

                if (oGd.SelectedRows.Count > 1)
                {
                    PRI_oMnu.Show(oGd, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                    return true;
                }

                oGd.SelectedRows.Clear();
                oGd.SelectedRows.Add(oRow);
                oGd.CurrentRow = oRow;
                PRI_oMnu.Show(oGd, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                return true;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return true;
            }
        }

        /// <summary>
        /// Keyboard path to trade history: works like MnuMktHistoryClick but only when the grid has
        /// focus, and it selects the current row first. Symbol and exchange come from
        /// SetFixedLabelValues and the time from the row's SECONDS_SINCE_BOE.
        /// </summary>
        private bool TryTradeHistory()
        {
            try
            {
                Row oRow;
                GridEx oGd;
                if (PRI_oGdOH.Focused)
                {
                    oGd = PRI_oGdOH;
                }
                else
                {
                    return false;
                }

                oRow = oGd.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }

                if (!(oRow.Tag is int))
                {
                    return false;
                }

                OrderRecord oOrder;
                var iKey = (int) oRow.Tag;
                if (!PRI_oOrdHistory.ContainsKey(iKey))
                {
                    return false;
                }

                oOrder = PRI_oOrdHistory[iKey];
                if (oOrder == null)
                {
                    return false;
                }

                oGd.SelectedRows.Clear();
                oGd.SelectedRows.Add(oRow);
                oGd.CurrentRow = oRow;
                string sDateTime = oOrder.Get(OrderDataPositions.SECONDS_SINCE_BOE);
                SavableForm.ShowTradeHistory(PRI_sSymbol, PRI_sExchange, sDateTime, false);

                return true;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return true;
            }
        }

        /// <summary>
        /// Opens trade history for this order's symbol and exchange at the time stored in the
        /// current row's record.
        /// </summary>
        private void MnuMktHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Row oRow = PRI_oGdOH.CurrentRow;
                if (oRow == null)
                {
                    return;
                }

                if (!(oRow.Tag is int))
                {
                    return;
                }

                OrderRecord oOrder;
                var iKey = (int) oRow.Tag;
                if (!PRI_oOrdHistory.ContainsKey(iKey))
                {
                    return;
                }

                oOrder = PRI_oOrdHistory[iKey];
                if (oOrder == null)
                {
                    return;
                }

                string sDateTime = oOrder.Get(OrderDataPositions.SECONDS_SINCE_BOE);
                SavableForm.ShowTradeHistory(PRI_sSymbol, PRI_sExchange, sDateTime, false);
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// A right click selects only the clicked row, makes it current, which
        /// GdOHCurrentRowChanged answers by updating the details, and opens the menu at the mouse
        /// position.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button != MouseButtons.Right)
                {
                    return;
                }

                Cell oCell = oSender as Cell;
                PRI_oGdOH.SelectedRows.Clear();
                PRI_oGdOH.SelectedRows.Add(oCell.ParentRow);
                PRI_oGdOH.CurrentRow = oCell.ParentRow;
                PRI_oMnu.Show(PRI_oGdOH, PRI_oGdOH.PointToClient(MousePosition));
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        /// <summary>
        /// Opens a window owned by this form that parses the stored raw message for the current
        /// row. Rows handled while ShowActualMessage was off have no copy, so nothing opens for
        /// them.
        /// </summary>
        private void MnuActualMessageClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Row oRow = PRI_oGdOH.CurrentRow;
                if (oRow == null)
                {
                    return;
                }

                if (!(oRow.Tag is int))
                {
                    return;
                }

                var iKey = (int) oRow.Tag;
                if (!PRI_oOrdHistoryMnm.ContainsKey(iKey))
                {
                    return;
                }

                OMNM oMnm = PRI_oOrdHistoryMnm[iKey];

                if (oMnm == null)
                {
                    return;
                }

                ActualMessage oActMsg = new ActualMessage();
                oActMsg.Owner = this;
                oActMsg.Text = "Actual Message for Order " + PRI_sOrderKey;
                oActMsg.ParseMessage(oMnm);
                oActMsg.Show();
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
            }
        }

        private void FrmPaint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Fills a bitmap the size of the client area with a vertical gradient from the control
        /// colour to the light control colour, using a bell-shaped blend centred halfway. The
        /// caller owns the returned bitmap; on error null is returned.
        /// </summary>
        private Bitmap GetTopBitmap()
        {
            try
            {
                Bitmap oBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
                using (Graphics oGr = Graphics.FromImage(oBitmap))
                {
                    System.Drawing.Drawing2D.LinearGradientBrush oLgb = new System.Drawing.Drawing2D.LinearGradientBrush(
                        ClientRectangle, SystemColors.Control, SystemColors.ControlLightLight, 90);
                    oLgb.SetSigmaBellShape(0.5f, 1f);
                    oGr.FillRectangle(oLgb, ClientRectangle);
                }

                return oBitmap;
            }
            catch (Exception oOhEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oOhEx);
                return null;
            }
        }

        private void SetGridBitmap()
        {
        }

        /// <summary>
        /// Matches PopulateRowFromMRV so that method can be passed to Invoke with its two
        /// arguments.
        /// </summary>
        public delegate void HandleMrvWrap(OMNM oMnm, int iKey);
    }
}
