/*
 * Shows the event history of one order in a grid, with a details pane beneath it. Update sets the
 * order and clears the previous one. On load, FrmLoad builds the grid columns, hooks the grid
 * events and sends the history request through GetOHData. Each reply reaches notify, which passes
 * data messages to HandleResponse; it turns them into OrderRecords in PRI_oOrdHistory, and at the
 * end of the stream doPopulate rebuilds the grid from them. Rows whose contract is not yet in the
 * market store wait in PRI_oMissingTags until OnSymbolSearch or PopulateRowFromMRV refills them.
 * Selecting a row fills the details pane, and the arrow buttons ask the owner for a neighbouring
 * order and repeat the load cycle.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using Xceed.Grid;
using Xceed.Grid.Collections;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using VerticalAlignment = Xceed.Grid.VerticalAlignment;

#endregion

namespace com.welteno.gallero
    {
    /// <summary>
    /// Window showing one order's event history. Request results come back through notify (RqCb),
    /// possibly off the UI thread, hence the InvokeRequired checks before any grid work. Update
    /// must run before the form is shown.
    /// </summary>
    [Serializable]
    public class OrderDetails : KeyForm, RqCb, IUpdateSettings, IGridColumnResizable
        {
        #region Event Handler Signature

        /// <summary>
        /// Asks the owner for the previous or next order, with bPositive true for next. The new
        /// order and its date come back through the out parameters; a null order or empty date
        /// leaves the window unchanged.
        /// </summary>
        public delegate void RequestOrderedKeys
          (
            bool          bCompleted,
            OrderRecord   oOrder,
            out OrderRecord sNewOrder,
            string        sDate,
            out string    sNewDate,
            bool          bPositive
          );

        /// <summary>
        /// Signature used to marshal PopulateRowFromMRV onto the UI thread.
        /// </summary>
        public delegate void HandleMrvWrap
          (
            OMNM oMnm,
            int  iKey
          );

        /// <summary>
        /// Signature used to marshal HandleResponse onto the UI thread.
        /// </summary>
        public delegate void HandleResWrap
          (
            OMNM oMnm,
            bool bPositive
          );

        #endregion


        #region OrderDetails Event Declarations
        /// <summary>
        /// A plain public delegate field, not an event, so the owner assigns it directly.
        /// UpdateNewKey calls it and casts its Target to Form, so it must be set to an instance
        /// method of a form before either arrow button is used.
        /// </summary>
        public RequestOrderedKeys OnRequestOrderedKeys;

        #endregion

        #region Private Member Variables

        /// <summary>
        /// Event records keyed by the index HandleResponse assigns. PRI_oOrdHistoryMnm uses the
        /// same keys.
        /// </summary>
        private SortedList<int,OrderRecord>   PRI_oOrdHistory;
        /// <summary>
        /// Holds copies of the raw messages, made with OMcopy, under the same keys as
        /// PRI_oOrdHistory. Entries are added only while ShowActualMessage is on, so this list can
        /// hold fewer keys than the history. MnuActualMessageClick looks the current row's key up
        /// here.
        /// </summary>
        private SortedList<int,OMNM>          PRI_oOrdHistoryMnm;
        /// <summary>
        /// The order passed to the last Update. GetOHData builds its request from it,
        /// SetFixedLabelValues reads its fixed fields, SetLabelValues reads its time in force, and
        /// UpdateNewKey hands it to the owner to find the neighbouring order.
        /// </summary>
        private OrderRecord                   PRI_oOrder;
        /// <summary>
        /// The order's basket id. It appears in the window title and in the title of each
        /// actual-message window opened from this form.
        /// </summary>
        private string                        PRI_sOrderId;
        /// <summary>
        /// Date string given to Update. It goes into the history request and back to the owner
        /// through OnRequestOrderedKeys when stepping to another order.
        /// </summary>
        private string                        PRI_sDate;
        /// <summary>
        /// Token read from the order in SetFixedLabelValues. SetLabelValues uses it to format the
        /// average fill and limit prices, and also the stop price when the event has no trigger
        /// token.
        /// </summary>
        private string                        PRI_oToken;
        private string                        PRI_sExchange;
        /// <summary>
        /// Set only when the order carries a non-null symbol, and ResetWindow does not clear it, so
        /// an order without a symbol keeps the value from the order shown before it.
        /// </summary>
        private string                        PRI_sSymbol;
        /// <summary>
        /// Host panel for the history grid; the grid is added to it only in InitEvents at load
        /// time.
        /// </summary>
        private Panel                         PRI_oPnlOH;
        /// <summary>
        /// Handle of the history request, filled through the out parameter of putINTRequest in
        /// GetOHData.
        /// </summary>
        private OMRequest                     PRI_oRequest;
        private WatchInfo                     PRI_oWatch;
        /// <summary>
        /// Set when a size/move loop starts and cleared once the columns are re-laid at its end. It
        /// only carries state between those two messages in WndProc.
        /// </summary>
        private bool                          PRI_bCanColResize;
        /// <summary>
        /// Window state saved just before base.WndProc handles message 274, so the state afterwards
        /// can be compared with it.
        /// </summary>
        private FormWindowState               PRI_oWindowState;
        /// <summary>
        /// Container created first in InitializeComponent. The context menu is built with it, and
        /// Dispose releases it when bDisposing is true.
        /// </summary>
        private IContainer                    components;
        /// <summary>
        /// Rows whose contract was not in the market store when filled, keyed by token plus history
        /// key. They are refilled when the contract arrives.
        /// </summary>
        private Dictionary<string,DataRow>    PRI_oMissingTags = new Dictionary<string,DataRow>();
        /// <summary>
        /// Key for the next history record. HandleResponse moves it by one before each insert, so
        /// from 0 the first record of a stream gets -1. ResetWindow sets it to 0, while the
        /// end-of-stream branch of notify does so only when it has become positive.
        /// </summary>
        private int                           PRI_iIndex;
        /// <summary>
        /// The flag given to the constructor. It is passed back unchanged each time the owner is
        /// asked for the previous or next order.
        /// </summary>
        private bool                          PRI_bIsCompleted;
        /// <summary>
        /// ROUTE value that marks an update as a leg; PopulateRow then appends the record's symbol
        /// to the status text of that row.
        /// </summary>
        private const string                  LEG = "Leg";
        /// <summary>
        /// Create time shown for every row of the current order. HandleResponse sets it from the
        /// event with the order-received status text, SetLabelValues shows it, and ResetWindow
        /// empties it.
        /// </summary>
        private string                        PRI_sCreateTime;
        /// <summary>
        /// Stops HandleResponse from asking for the trigger contract more than once per order;
        /// ResetWindow clears it so the next order can ask again.
        /// </summary>
        private bool                          PRI_bTrigTokenImgSent;
        /// <summary>
        /// While false, FrmClosing cancels any close attempt; it starts as true.
        /// </summary>
        private bool PRI_bCloseButton = true;

        #endregion

        #region Private Controls

        /// <summary>
        /// Looks up contracts that are not in the market store. HandleResponse calls FindSymbol
        /// with a history key as context, and results come back through OnSymbolSearch, which is
        /// attached in FrmLoad and detached in Dispose.
        /// </summary>
        private SymbolFinder                 PRI_oSymbolFinder;
        private TextBox                      PRI_oTxtActualFilled;
        /// <summary>
        /// Backing field of ShowActualMessage; HandleResponse tests this field directly rather than
        /// the property.
        /// </summary>
        private bool                         PRI_bActualMessage;
        private Button                       PRI_oBnClose;
        private Panel                        PRI_oPnlOrderHistory;
        private GroupBoxEx                   PRI_oGpDetails;
        private Label                        PRI_oLblExpiryDateCap;
        private Label                        PRI_oLblSymbolCap;
        private TextBox                      PRI_oTxtExchangeTimeStamp;
        private Label                        PRI_oLblExchangeTimeStampCap;
        private TextBox                      PRI_oTxtFCMId;
        private TextBox                      PRI_oTxtIBId;
        private TextBox                      PRI_oTxtAccountId;
        private TextBox                      PRI_oTxtOrderPrice;
        private TextBox                      PRI_oTxtStopPrice;
        private TextBox                      PRI_oTxtAverageFillPrice;
        private TextBox                      PRI_oTxtExchangeOrderId;
        private TextBox                      PRI_oTxtCreationTime;
        private TextBox                      PRI_oTxtExchange;
        private TextBox                      PRI_oTxtOrderType;
        private TextBox                      PRI_oTxtExpiryDate;
        private TextBox                      PRI_oTxtSymbol;
        private Label                        PRI_oLblFCMIdCap;
        private Label                        PRI_oLblIBIdCap;
        private Label                        PRI_oLblAccountIdCap;
        private Label                        PRI_oLblOrderPriceCap;
        private Label                        PRI_oLblStopPriceCap;
        private Label                        PRI_oLblOrderRejectionReasonCap;
        private Label                        PRI_oLblCreationTimeCap;
        private Label                        PRI_oLblAverageFillPriceCap;
        private Label                        PRI_oLblExchangeOrderIdCap;
        private Label                        PRI_oLblExchangeCap;
        private Label                        PRI_oLblOrderTypeCap;
        private Button                       PRI_oBnNext;
        private Button                       PRI_oBnPrev;
        private RichTextBox                  PRI_oTxtRejectionReason;
        private Label                        PRI_oLblFillIdCap;
        private Label                        PRI_oLblDurationCap;
        private TextBox                      PRI_oTxtFillId;
        private TextBox                      PRI_oTxtDuration;
        /// <summary>
        /// The history grid. It is configured in InitializeComponent, InitCommonGrid and InitGrid,
        /// and it only joins a container when InitEvents adds it to PRI_oPnlOH.
        /// </summary>
        private GridEx                       PRI_oGdOH;
        private TextBox                      PRI_oTxtLiqInd;
        private TextBox                      PRI_oTxtAccessFee;
        private Label                        PRI_oLblAccessFeeCap;
        private Label                        PRI_oLblLiqIndCap;
        /// <summary>
        /// Row context menu. It is shown by code on a right-click or the hot-row key, and the
        /// designer code does not assign it to any control as its ContextMenuStrip.
        /// </summary>
        private ContextMenuStripEx           PRI_oMnu;
        private ToolStripMenuItem            PRI_oMnuTradeHistory;
        private ToolStripMenuItem            PRI_oMnuActualMessage;
        private TextBox                      PRI_oTxtExVenue;
        private Label                        PRI_oLblExVenue;
        private Label                        PRI_oLblTransitC;
        private Label                        PRI_oLblTransit;
        private ToolStripSeparator           PRI_oMnuSep5;
        private Label                        PRI_oLblActualFilledCap;
        #endregion

        #region Constructor

        /// <summary>
        /// bCompleted is passed back through OnRequestOrderedKeys when stepping between orders.
        /// Grid columns are added at load, not here.
        /// </summary>
        public OrderDetails
            (
              bool bCompleted
            )
            {
            // Any exception during setup is logged and swallowed, so the form is still created;
            // the steps after the one that failed are skipped.
            try
                {
                //
                // Required for Windows Form Designer support.
                //
                InitializeComponent();

                PRI_bIsCompleted = bCompleted;

                //
                // Initialize all the private variables here
                //

                PRI_oOrdHistory = new SortedList<int,OrderRecord>();
                // Both lists are created after InitializeComponent and before FrmLoad can send a
                // request, since HandleResponse and ResetWindow use them without null checks.
                PRI_oOrdHistoryMnm = new SortedList<int,OMNM>();

                #region Setting Global Font and Color

                // Global grid font and colour. UpdateSettings applies them again when options
                // change.
                PRI_oGdOH.Font      = AppMain.PUB_oGlobalOptions.GridFont;
                PRI_oGdOH.ForeColor = AppMain.PUB_oGlobalOptions.GridColor;

                #endregion

                // Its OnSymbolSearch handler is attached only in FrmLoad, so lookup results reach
                // this form only after it has loaded.
                PRI_oSymbolFinder = new SymbolFinder(true);

                // Runs after InitializeComponent, so its read-only flag and its line settings
                // replace the values the designer code set.
                InitCommonGrid(PRI_oGdOH);
                IconForm.SetIcon(this);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        #endregion
        /// <summary>
        /// Shows or hides the raw-message menu item and its separator. HandleResponse also reads it
        /// to decide whether to keep a copy of each message.
        /// </summary>
        public bool ShowActualMessage
            {
            get
                {
                return(PRI_bActualMessage);
                }
            set
                {
                PRI_bActualMessage = value;
                // The separator and the menu item are switched together, so the separator never
                // shows on its own.
                PRI_oMnuSep5.Visible = value;
                PRI_oMnuActualMessage.Visible = value;
                }
            }
        #region Public Methods

        /// <summary>
        /// Must be called before the form loads, since FrmLoad sends the history request built from
        /// PRI_oOrder and PRI_sDate. It sets the order, title and fixed details and clears the
        /// earlier history, but does not request data itself.
        /// </summary>
        public void Update
            (
              OrderRecord oOrder,
              string sDate
            )
            {
            try
                {
                // A null order throws here before any field changes; the exception is logged and
                // the window keeps showing the previous order.
                PRI_sOrderId = oOrder.Get(OrderDataPositions.BASKET_ID);
                PRI_oOrder = oOrder;
                PRI_sDate = sDate;
                // The title joins the basket id with the date as AOOH.FormatDate renders it.
                Text = @"History for Order " + PRI_sOrderId + @" on " + AOOH.FormatDate(sDate);
                // ResetWindow runs first, so the previous order's request, rows and records are
                // gone before the new order's fixed fields are written.
                ResetWindow();
                SetFixedLabelValues();
                }
            catch(Exception oExp)
                {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
                }
            }

        #endregion
        /// <summary>
        /// Adds the header row and every column. Columns are added in display order, and
        /// PopulateRow and GetColumnData address them by index, so a column's place here decides
        /// which cell gets which record field. Hidden columns set both Visible and
        /// DefaultVisibility to false.
        /// </summary>
        private void InitGrid
            (
            )
            {
            try
                {
                // Sort arrows are turned off here, replacing the false that the designer code
                // sets.
                PRI_oGdOH.DisableSortIndication = true;
                // This header row sits at index 0, which InitEvents and ChangeDefaults reach as
                // FixedHeaderRows[0].
                PRI_oGdOH.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol;

                // The column name includes the time-zone suffix, so a lookup of this column by
                // name must use the full text; BaseText and AdditionalText keep the two parts
                // apart.
                oCol = new ColumnEx("Date/Time" + StringTable.TIMEZONE);
                oCol.BaseText = "Date/Time";
                oCol.AdditionalText = StringTable.TIMEZONE;
                // Each column's Tag is the OF position that GetColumnData reads, so every column
                // added here needs an int Tag.
                oCol.Tag = OrderDataPositions.TIME_STAMP;
                // CompareDate orders this column by date value rather than as plain text.
                oCol.DataComparer = new CompareDate();
                oCol.Width = 152;
                PRI_oGdOH.Columns.Add(oCol);

                // PopulateRow finds this column by the name "Status" to append the leg symbol, and
                // ChangeDefaults leaves its title unchanged.
                oCol = new ColumnEx("Status");
                oCol.Width = 190;
                oCol.Tag = OrderDataPositions.ORDER_STATUS;
                PRI_oGdOH.Columns.Add(oCol);

                // Its tag is a price position, so GetColumnData formats each value to the tick of
                // the row's contract.
                oCol = new ColumnEx("Fill Price");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.AVEG_PRICE;
                PRI_oGdOH.Columns.Add(oCol);

                // ChangeDefaults retitles this column later but keeps the name "Fill Size", which
                // is how it is found.
                oCol = new ColumnEx("Fill Size");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.FILL_QTY;
                PRI_oGdOH.Columns.Add(oCol);

                // Offer, bid and trade columns start hidden, with Visible and DefaultVisibility
                // both false, so a user has to switch them on.
                oCol = new ColumnEx("Offer Price");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.ASK_PRICE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Offer Size");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.ASK_SIZE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Price");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.BID_PRICE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Size");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.BID_SIZE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Trade Price");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.TRADE_PRICE;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdOH.Columns.Add(oCol);
                      
                // This and the next three quantity columns go through GetDisplayVolume in
                // GetColumnData, because their tags are among the positions listed in
                // IsVolumeField.
                oCol = new ColumnEx("Cancelled Qty");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.CANCELLED_QTY;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Open Volume");
                oCol.Width = 50;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.PENDING_QTY;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Total Fill");
                oCol.Width = 54;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.ACTUAL_QTY_FILLED;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Total Size");
                oCol.Width = 58;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.ORDER_ORIGINAL_QTY;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Max Show Qty");
                oCol.Width = 54;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.MAX_SHOW_QTY;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("User Id");
                oCol.Width = 100;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Tag = OrderDataPositions.USER_ID;
                PRI_oGdOH.Columns.Add(oCol);

                // From here to the end, the columns start hidden and show the user, application,
                // library and window details of each event.
                oCol = new ColumnEx("Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 120;
                oCol.Tag = OrderDataPositions.APPLICATION;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = OrderDataPositions.VERSION;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Originator User Id");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                oCol.Tag = OrderDataPositions.ORG_USER;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Application");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 120;
                oCol.Tag = OrderDataPositions.ORG_APP;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = OrderDataPositions.ORG_APP_VERSION;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Library");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 84;
                oCol.Tag = OrderDataPositions.LIBRARY;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Library Version");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 62;
                oCol.Tag = OrderDataPositions.LIB_VERSION;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Internal Message Creator");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 150;
                oCol.Tag = OrderDataPositions.MESSAGE_CREATOR;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Window Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 150;
                oCol.Tag = OrderDataPositions.WINDOW_NAME;
                PRI_oGdOH.Columns.Add(oCol);

                oCol = new ColumnEx("Originator Window Name");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 150;
                oCol.Tag = OrderDataPositions.ORG_WINDOW_NAME;
                PRI_oGdOH.Columns.Add(oCol);
                  
                oCol = new ColumnEx("Report?");
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                // Never shown. It is set on records built from messages carrying field 20001.
                oCol.DoNotShow = true;
                oCol.Width = 62;
                oCol.Tag = OrderDataPositions.REVISION_TYPE;
                PRI_oGdOH.Columns.Add(oCol);
                }
            catch(Exception oExp)
                {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
                }
            }

        /// <summary>
        /// Replaces the data-row template, hooks row and cell events, initialises the grid and
        /// restyles its header. FrmLoad calls it after InitGrid, so the columns and the header row
        /// that ChangeDefaults edits already exist.
        /// </summary>
        private void InitEvents()
            {
            try
                {
                // The template is replaced and its cells hooked before Init, so every row added
                // later carries the right-click handler.
                PRI_oGdOH.DataRowTemplate = new CustomDataRow();
                 
                // Rows are at least 16 pixels high, and their text sits at the top of each cell.
                PRI_oGdOH.DataRowTemplate.MinHeight = 16;
                PRI_oGdOH.DataRowTemplate.VerticalAlignment = VerticalAlignment.Top;
                // Dispose detaches this handler again, so the grid stops calling into the form
                // once it is disposed.
                PRI_oGdOH.CurrentRowChanged += GdOHCurrentRowChanged;  
                foreach(Cell oCell in PRI_oGdOH.DataRowTemplate.Cells)
                    {    
                    oCell.MouseDown += oCell_MouseDown;           
                    }
                // Calling base.Init() to apply any template settings
                PRI_oGdOH.Init();
                // Runs after Init so the header cells it restyles exist.
                ChangeDefaults();
                // After Init, the selector pane is transparent, while the data and header row
                // selectors use the control colour.
                PRI_oGdOH.RowSelectorPane.BackColor = Color.Transparent;
                PRI_oGdOH.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                PRI_oGdOH.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;
                
                // Adding the grid to the panel here, after all setup, is what places it on screen;
                // the designer code puts it in no container.
                PRI_oPnlOH.Controls.Add(PRI_oGdOH);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Applies the shared look to the grid passed in. The constructor calls it for the history
        /// grid before FrmLoad, and its values replace the designer's gainsboro, hidden lines with
        /// whitesmoke lines and a read-only grid.
        /// </summary>
        private void InitCommonGrid
            (
              GridEx  oGd
            )
            {
            try
                {
                // Overrides the line settings from InitializeComponent and makes the grid
                // read-only.
                oGd.Dock                  = DockStyle.Fill;
                oGd.GridLineBackColor     = Color.Transparent;
                oGd.GridLineColor         = Color.WhiteSmoke;
                oGd.BorderStyle           = BorderStyle.None;
                oGd.BackColor             = SystemColors.Window;
                oGd.ForeColor             = Color.Black;

                oGd.VtLine = true;
                oGd.HzLine = true;
                oGd.VtColor = Color.WhiteSmoke;
                oGd.HzColor = Color.WhiteSmoke;
                oGd.VtFreq = 1;
                oGd.HzFreq = 1;
                oGd.ReadOnly = true;
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Renames five column titles and styles the header row. It must run after the grid's Init
        /// in InitEvents, because the header cells it edits exist only then; a column name that is
        /// not found throws, and the remaining steps are skipped.
        /// </summary>
        private void ChangeDefaults()
            {
            try
                {
                // Columns are found by the names given in InitGrid. Only the visible title
                // changes, so lookups elsewhere by name, such as "Status", still work.
                PRI_oGdOH.Columns["Fill Size"].Title = "Qty Filled";
                PRI_oGdOH.Columns["Cancelled Qty"].Title = "Qty Cancelled";
                PRI_oGdOH.Columns["Open Volume"].Title = "Qty Open";
                PRI_oGdOH.Columns["Total Fill"].Title = "Total Qty Filled";
                PRI_oGdOH.Columns["Total Size"].Title = "Total Qty To Fill";
                // The header row added in InitGrid is cast back to ColumnManagerRow to reach its
                // cells.
                ColumnManagerRow oHeaderRow = PRI_oGdOH.FixedHeaderRows[0] as ColumnManagerRow;
                foreach(ColumnManagerCell oCell in oHeaderRow.Cells)
                    {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                oHeaderRow.Height = 30;
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Called when the global options change. It repeats the font and colour step from the
        /// constructor, so a window that is already open follows the new settings.
        /// </summary>
        public void UpdateSettings()
            {
            try
                {
                #region Setting Global Font and Color

                PRI_oGdOH.Font      = AppMain.PUB_oGlobalOptions.GridFont;
                PRI_oGdOH.ForeColor = AppMain.PUB_oGlobalOptions.GridColor;

                #endregion
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Writes one history record into a grid row: cells first, then the leg suffix, the
        /// missing-contract check, the colour and the key tag. OnSymbolSearch and
        /// PopulateRowFromMRV may fill the same row again, and a second pass gives the same text
        /// except where formatting now finds the contract.
        /// </summary>
        private void PopulateRow
            (
              int iKey,
              OrderRecord oOrder,
              DataRow oRow
            )
            {
            try
                {
                // Updating OH row
                for(int iCnt = 0; iCnt < PRI_oGdOH.Columns.Count; iCnt++)
                    {
                    // GetColumnData returns an empty string for an empty field, so a cell holding
                    // "5" is blanked by a later empty value, while a later "0" leaves the "5" in
                    // place.
                    string newData = GetColumnData(oOrder,iCnt);
                    // A cell is written only when its text changes, and a value equal to
                    // "0" never overwrites it. So a zero in a later update leaves the
                    // earlier figure in place.
                    if(newData != (string) oRow.Cells[iCnt].Value
                        && newData != "0")
                        {
                        oRow.Cells[iCnt].Value = newData;
                        }
                    }

                // Leg updates get the symbol code appended to the status, e.g. "Filled" becomes
                // "Filled  (X)" with two spaces before the bracket.
                if (oOrder.Get(OrderDataPositions.ROUTE) == LEG)
                {
                    var sb = new StringBuilder();
                    // On a second pass the loop has already put back the plain status, because
                    // "Filled  (X)" differs from "Filled", so the suffix is added once and never
                    // doubles.
                    sb.Append(oRow.Cells["Status"].Value as string);
                    sb.Append(@"  (");
                    sb.Append(oOrder.Get(OrderDataPositions.SYMBOL));
                    sb.Append(")");
                    oRow.Cells["Status"].Value = sb.ToString();
                }

                string sToken = oOrder.Get(OrderDataPositions.TOKEN);
                if(!AppMain.PUB_oMarketStore.Contains(sToken))
                    {
                    // The key is the token text followed by the history key, e.g. token "T" and
                    // key -2 give "T-2". OnSymbolSearch and PopulateRowFromMRV build it the same
                    // way to find this row once the contract arrives.
                    string key = sToken + iKey;
                    // Only the first row stored for a key is remembered; another pass for the same
                    // key leaves that entry unchanged.
                    if(!PRI_oMissingTags.ContainsKey(key))
                        {
                        PRI_oMissingTags.Add(key,oRow);
                        }
                    }

                // A null buy/sell flag leaves the row colour unchanged. Any value other than BUY,
                // compared case-insensitively, is coloured as a sell.
                ApplyRowColor(oRow,oOrder.Get(OrderDataPositions.ORDER_BUY_SELL));
                // Tag holds the history key that the current-row, menu and actual-message handlers
                // use to find the record.
                oRow.Tag = iKey;
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Colours a row from its buy/sell text and returns the side it chose. PopulateRow ignores
        /// the returned OrderType, and any exception gives None.
        /// </summary>
        private OrderType ApplyRowColor
            (
              Row   oRow,
              string sBuySell
            )
            {
            try
                {
                if(sBuySell != null)
                    {
                    // The match is on "B" without regard to case, so "b" counts as a buy. Any
                    // other non-null text, the empty string included, colours the row as a sell.
                    if(String.Compare(sBuySell,"B",true) == 0)
                        {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return(OrderType.Buy);
                        }
                    oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                    return(OrderType.Sell);
                    }
                return(OrderType.None);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(OrderType.None);
                }
            }

        /// <summary>
        /// Every column's Tag must be an int OF position set in InitGrid; otherwise the cast throws
        /// and an empty string is returned. Price fields are formatted to the contract's tick,
        /// volume fields go through GetDisplayVolume, and all others are shown raw. An empty source
        /// value gives an empty string.
        /// </summary>
        public string GetColumnData
            (
              OrderRecord oOrder,
              int         iColumn
            )
            {
            try
                {
                string sData = null;
                string sNewData = string.Empty;
                // Disabling warnings because OF.* are integer constants
                // ReSharper disable PossibleNullReferenceException
                int iPosition = (int) PRI_oGdOH.Columns[iColumn].Tag;
                // ReSharper restore PossibleNullReferenceException
                                
                sData = oOrder.Get(iPosition);
                // When MainFrame.IsEmpty reports the value empty, no formatting runs and sNewData
                // keeps its initial empty string.
                if(!MainFrame.IsEmpty(sData))
                    {
                    if(IsPriceField(iPosition))
                        {
                        //Get token from the OM_TOKEN column of the record.
                        string sTok = oOrder.Get(OrderDataPositions.TOKEN);
                        // Prices use the token of the same record, so each row follows its own
                        // contract's tick rather than the order's.
                        sNewData = CalTick.GetInTickFormat(sTok,sData);
                        }
                    else if(IsVolumeField(iPosition))
                        {
                        string sTok = oOrder.Get(OrderDataPositions.TOKEN);
                        sNewData = MarketDataStore.GetDisplayVolume(sTok,sData,false);
                        }
                    else
                        {
                        sNewData = sData;
                        }
                    }
                return(sNewData);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(String.Empty);
                }
            }

        /// <summary>
        /// Lists the record positions whose values GetColumnData formats as prices; a position not
        /// listed falls through to IsVolumeField. A new price column needs its tag added here as
        /// well as in InitGrid.
        /// </summary>
        private static bool IsPriceField
            (
              int iPosition
            )
            {
            try
                {
                switch(iPosition)
                    {
                    // Disabling warnings because OF.* are integer constants
                    // ReSharper disable SwitchStatementMissingSomeCases
                    // Order Price
                    case OrderDataPositions.ORDER_LIMIT_PRICE:
                    // Trigger Price
                    case OrderDataPositions.TRIGGER_PRICE:
                    // Avg Fill Price
                    case OrderDataPositions.AVEG_PRICE:
                    // Exchange Order Triggerd Price
                    case OrderDataPositions.ORDER_TRIGGER_PRICE:
                    case OrderDataPositions.ASK_PRICE:
                    case OrderDataPositions.BID_PRICE:
                    // ReSharper restore SwitchStatementMissingSomeCases
                        return(true);
                    default:
                        return(false);
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(false);
                }
            }

        /// <summary>
        /// Lists the positions whose values GetColumnData passes through GetDisplayVolume once the
        /// price check has failed. A new quantity column needs its tag added here to be shown that
        /// way.
        /// </summary>
        private static bool IsVolumeField
            (
              int iPosition
            )
            {
            try
                {
                switch(iPosition)
                    {
                    // Disabling warnings because OF.* are integer constants
                    // ReSharper disable SwitchStatementMissingSomeCases
                    // Cancelled Qty
                    case OrderDataPositions.CANCELLED_QTY:
                    // Total size
                    case OrderDataPositions.ORDER_ORIGINAL_QTY:
                    // Total Fill
                    case OrderDataPositions.ACTUAL_QTY_FILLED:
                    // Fill Size
                    case OrderDataPositions.FILL_QTY:
                    // Open Volume
                    case OrderDataPositions.PENDING_QTY:
                    // ReSharper restore SwitchStatementMissingSomeCases
                        return(true);
                    default:
                        return(false);
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(false);
                }
            }

        /// <summary>
        /// Public entry that rebuilds the whole grid from PRI_oOrdHistory in ascending key order.
        /// notify calls it at the end of the history stream.
        /// </summary>
        public void doPopulate()
            {
            try
                {
                // Marshals onto the grid's thread. Without a handle there is nothing to fill, and
                // the call is dropped.
                if(PRI_oGdOH.InvokeRequired)
                    {
                    // Invoke blocks until the grid's thread has run this method again; that
                    // marshalled call does the work, and this one returns.
                    PRI_oGdOH.Invoke(
                                     new MethodInvoker(doPopulate)
                                    );
                    return;
                    }

                if(!PRI_oGdOH.IsHandleCreated)
                    {
                    return;
                    }

                // The grid is rebuilt from scratch, so this runs once the whole history has
                // arrived rather than per response.
                PRI_oGdOH.DataRows.Clear();
                foreach(int oKey in PRI_oOrdHistory.Keys)
                    {
                    OrderRecord oOrder = PRI_oOrdHistory[oKey];
                    // Rows whose lower-cased text is empty, "status", or starts with "receipt",
                    // "wave" or "reports" are left out of the grid. They stay in PRI_oOrdHistory.
                    string sText = oOrder.Get(OrderDataPositions.ORDER_STATUS).ToLower();
                    if(string.IsNullOrEmpty(sText)
                        || sText == "status"
                        || sText.StartsWith("receipt")
                        || sText.StartsWith("wave")
                        || sText.StartsWith("reports"))
                        {
                        continue;
                        }
                    // Each new row is filled and then closed with EndEdit before the next one is
                    // added.
                    DataRow oRow = PRI_oGdOH.DataRows.AddNew();
                    PopulateRow(oKey,oOrder,oRow);
                    oRow.EndEdit();
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        #region Dispose Method

        /// <summary>
        /// Handlers are detached first so the symbol finder and grid no longer call into the
        /// disposed form.
        /// </summary>
        protected override void Dispose
            (
              bool bDisposing
            )
            {
            try
                {
                PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                PRI_oGdOH.CurrentRowChanged -= GdOHCurrentRowChanged;
                if(bDisposing)
                    {
                    if(components != null)
                        {
                        components.Dispose();
                        }
                    }
                base.Dispose(bDisposing);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // If detaching a handler or disposing the container throws, the base dispose still
                // runs from this catch.
                base.Dispose(bDisposing);
                }
            }

        #endregion

        #region RqCb Members
        /// <summary>
        /// RqCb callback for every reply to this form's requests. doInitialCheck sorts each reply
        /// into error, end of stream or data. History data goes to HandleResponse, contract image
        /// replies go to PopulateRowFromMRV, and the request is removed on error or at the end.
        /// oContext is what the request was sent with and is type-checked before use.
        /// </summary>
        public void notify
            (
              OMRequest oOMReq,
              OMNM      oMnm,
              object    oContext
            )
            {
            try
                {
                string sMsgNotif;
                string sQueryMsg = null;
                // doInitialCheck also fills sMsgNotif. It is shown to the user on an error, and
                // for a history data reply it means the reply is dropped.
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm,oOMReq,out sMsgNotif);
                string sReq = oOMReq.OMgetRequest();

                // Status 0 from doInitialCheck ends the request with an error message, and -1 ends
                // it normally. Any other value carries data.
                if(iStatus == 0)
                    {
                    // History requests are removed with removeINTRequest, matching putINTRequest
                    // in GetOHData; any other request goes through removeBrdRequest.
                    if(sReq == ClientRequests.CLNT_SHOW_OH_DETAIL)
                        {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        }
                    else
                        {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                        }

                    // The error text is shown to the user; the records already collected and the
                    // grid stay as they are.
                    AppMain.pMessage(sMsgNotif,MessageBoxIcon.Error);
                    }
                else if(iStatus == -1)
                    {
                    // The grid is built only at the end of the history stream, from every record
                    // HandleResponse has collected.
                    if(sReq == ClientRequests.CLNT_SHOW_OH_DETAIL)
                        {
                        AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                        // doPopulate builds the grid from every record collected so far; the
                        // earlier data replies only filled PRI_oOrdHistory.
                        doPopulate();
                        // Only a positive index is set back to 0. After a normal stream the index
                        // is negative and stays so until ResetWindow.
                        if(PRI_iIndex > 0)
                            {
                            PRI_iIndex = 0;
                            }
                        }
                    else
                        {
                        AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                        }
                    return;
                    }
                else
                    {
                    if(sReq == ClientRequests.CLNT_SHOW_OH_DETAIL)
                        {
                        // A data reply that still carries a notification text ends the history
                        // request, and that reply's data is not used.
                        if(!MainFrame.IsEmpty(sMsgNotif))
                            {
                            AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                            }
                        else
                            {
                            // Populating data in Order History Popup
                            HandleResponse(oMnm,false);
                            }
                        }
                    else if(sReq == ClientRequests.CLNT_IMAGE_RQ)
                        {
                        // The response-code field is read only when present; otherwise sQueryMsg
                        // stays null and counts as empty.
                        int iCount1 = oMnm.OMgetFieldCount(OMFieldIds.MNM_REQUEST_HANDLER_RESPONSE_CODE);
                        if(iCount1 > 0)
                            {
                            sQueryMsg = oMnm.OMgetDataString(OMFieldIds.MNM_REQUEST_HANDLER_RESPONSE_CODE,0);
                            }

                        // Only image replies with no query text and an int context (the history
                        // key passed to FindSymbol) update a row.
                        if(MainFrame.IsEmpty(sQueryMsg) && oContext is int)
                            {
                            PopulateRowFromMRV(oMnm,(int) oContext);
                            }
                        }
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Refills a row once a contract image reply arrives, using the history key sent as the
        /// request context. The contract is stored first, so PopulateRow can then format the row
        /// with it.
        /// </summary>
        private void PopulateRowFromMRV
            (
              OMNM oMnm,
              int  iKey
            )
            {
            try
                {
                // Marshals onto the grid's thread. The reply changes a row only if that row is
                // still waiting for this token.
                if(PRI_oGdOH.InvokeRequired)
                    {
                    // Invoke waits while the grid's thread runs this method with the same message
                    // and key.
                    PRI_oGdOH.Invoke(new HandleMrvWrap(PopulateRowFromMRV),oMnm,iKey);
                    return;
                    }

                if(!PRI_oGdOH.IsHandleCreated)
                    {
                    return;
                    }

                // Adds the contract from the reply to the market store and returns its token,
                // which PopulateRow then uses for formatting.
                string sToken = LoginGetSymbolDetails.AddContractToStore(oMnm);
                // Finding out the row to be updated
                string key = sToken + iKey;
                // A reply whose token plus key names no waiting row stops here, though the
                // contract has already been added to the store.
                if(!PRI_oMissingTags.ContainsKey(key))
                    {
                    return;
                    }

                // The history may have been reset since the request was sent.
                if(!PRI_oOrdHistory.ContainsKey(iKey))
                    {
                    return;
                    }

                // The entry stays in PRI_oMissingTags after the refill; ResetWindow clears the
                // whole dictionary.
                DataRow oRow = PRI_oMissingTags[key];
                PopulateRow(iKey,PRI_oOrdHistory[iKey],oRow);
                oRow.EndEdit();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Turns one history reply into an OrderRecord and stores it under the next key. Token,
        /// mapped fields, fill size, trigger token, status, times and original size are set in that
        /// order, so a later step replaces an earlier one at the same position. Missing contracts
        /// are requested through the symbol finder with the new key. Nothing is drawn here;
        /// doPopulate builds the grid at the end of the stream.
        /// </summary>
        public void HandleResponse
            (
              OMNM oMnm,
              bool bPositive
            )
            {
            try
                {
                OrderRecord oRec;
                int iLength;
                int[,] iFields;
                string sTok = null;
                string sTime = string.Empty;
                string sNanoTime = string.Empty;
                string sPriKey = string.Empty;
                string sExCode = string.Empty;

                // Invoke blocks the calling thread until the UI thread has stored the record.
                if(InvokeRequired)
                    {
                    Invoke(new HandleResWrap(HandleResponse),oMnm,bPositive);
                    return;
                    }

                // Without a grid handle the method returns and keeps no record of this reply.
                if(!PRI_oGdOH.IsHandleCreated)
                    {
                    return;
                    }

                // Static field map shared with OrderStore; each of its rows pairs a record
                // position with a message field.
                iFields = OrderStore.PUB_iFieldMapOH;
                oRec = new OrderRecord();
                // Fields MNM_SYMBOL and MNM_SYMBOL + 1 (10100, 10101) carry the values that
                // build the token. Without them the record has no token and no contract lookup is
                // made.
                int iCount = oMnm.OMgetFieldCount(MnmIds.MNM_SYMBOL);
                if(iCount > 0)
                    {
                    sExCode = oMnm.OMgetDataString(MnmIds.MNM_SYMBOL,0);
                    sPriKey = oMnm.OMgetDataString(MnmIds.MNM_SYMBOL + 1,0);
                    sTok = AppMain.generateToken(sPriKey,sExCode);
                    // The token is set before the field map runs, so a map entry for the TOKEN
                    // position would replace it.
                    oRec.Set(OrderDataPositions.TOKEN,sTok);
                    }

                {
                // Each row of the map pairs a record position (column 0) with a message field
                // (column 1). Only fields present in the message are copied; absent ones are left
                // unset.
                iLength = iFields.GetLength(0);
                for(int iCnt = 0; iCnt < iLength; iCnt++)
                    {
                    int iCount1 = oMnm.OMgetFieldCount(iFields[iCnt,1]);
                    if(iCount1 > 0)
                        {
                        oRec.Set(iFields[iCnt,0],oMnm.OMgetDataString(iFields[iCnt,1],0));
                        }
                    }
                }

                // HandleFillSize runs after the map, so its value replaces any mapped value at
                // FILL_QTY or ACTUAL_QTY_FILLED.
                HandleFillSize(oMnm,oRec);

                if(oMnm.OMgetFieldCount(MnmIds.MNM_TRIGGER_SYMBOL) > 0)
                    {
                    string sTrigExCode,sTrigPriKey;
                    string sTrigTok;
                    sTrigExCode = oMnm.OMgetDataString(MnmIds.MNM_TRIGGER_SYMBOL,0);
                    sTrigPriKey = oMnm.OMgetDataString(MnmIds.MNM_TRIGGER_EXCHANGE,0);
                    sTrigTok = AppMain.generateToken(sTrigPriKey,sTrigExCode);
                    // SetLabelValues reads TRIGGER_TOKEN to format the stop price for the trigger
                    // contract.
                    oRec.Set(OrderDataPositions.TRIGGER_TOKEN,sTrigTok);
                    // The trigger contract is requested at most once per reset, however many
                    // responses carry it. Context 0 is passed instead of a history key.
                    if(!AppMain.PUB_oMarketStore.Contains(sTrigTok) && !PRI_bTrigTokenImgSent)
                        {
                        // A reply to this lookup carries context 0, which matches none of the keys
                        // HandleResponse assigns when called from notify, since those run from -1
                        // downward, so it refills no row.
                        PRI_oSymbolFinder.FindSymbol(sTrigExCode,sTrigPriKey,0,false,false);
                        PRI_bTrigTokenImgSent = true;
                        }
                    }

                // The status field replaces any status the map copied into the record.
                if(oMnm.OMgetFieldCount(MnmIds.MNM_STATUS) > 0)
                    {
                    oRec.Set(OrderDataPositions.ORDER_STATUS,oMnm.OMgetDataString(MnmIds.MNM_STATUS,0));
                    }

                // This is checked after S_TEXT, so when field 20001 is present its text replaces
                // the status text and the record is flagged as a report.
                if(oMnm.OMgetFieldCount(20001) > 0)
                    {
                    oRec.Set(OrderDataPositions.REVISION_TYPE,"Yes");
                    oRec.Set(OrderDataPositions.ORDER_STATUS,oMnm.OMgetDataString(20001,0));
                    }

                // The create time in the details pane comes from the record whose text is exactly
                // this string. It is kept for the whole window until ResetWindow.
                if(oRec.Get(OrderDataPositions.ORDER_STATUS) == @"Order received from client")
                    {
                    PRI_sCreateTime = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(MnmIds.MNM_SECONDS_SINCE_BOE,0));
                    }

                // When this field is absent sTime stays empty, and TIME_STAMP is still written,
                // either empty or in the dot form below.
                if(oMnm.OMgetFieldCount(MnmIds.MNM_SECONDS_SINCE_BOE) > 0)
                    {
                    sTime = AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(MnmIds.MNM_SECONDS_SINCE_BOE,0));
                    }

                // The nanosecond part is appended after a dot, e.g. "09:30:01" and "123456" give
                // "09:30:01.123456". When the exchange time is absent, the value starts with the
                // dot.
                if(oMnm.OMgetFieldCount(MnmIds.MNM_USECS) > 0)
                    {
                    sNanoTime = oMnm.OMgetDataString(MnmIds.MNM_USECS,0);
                    sTime = sTime + @"." + sNanoTime;
                    }
                // TIME_STAMP feeds the Date/Time column, which CompareDate sorts by date.
                oRec.Set(OrderDataPositions.TIME_STAMP,sTime);
                // GetOriginalOrderSize always yields a string, "0" when no source qualifies, so
                // this position is always set.
                oRec.Set(OrderDataPositions.ORDER_ORIGINAL_QTY,GetOriginalOrderSize(oMnm));
                // The exchange timestamp is stored here for the details pane; SetLabelValues shows
                // it for the selected event.
                oRec.Set(OrderDataPositions.ORDER_TIME_STAMP,MainFrame.GetExchangeTimestamp(oMnm,false));
                // Responses from notify arrive with bPositive false, so keys run -1, -2, -3 in
                // arrival order. SortedList sorts them ascending, so doPopulate lists the last
                // record received first (-3, -2, -1).
                if(bPositive)
                    {
                    PRI_iIndex++;
                    }
                else
                    {
                    PRI_iIndex--;
                    }

                // The current index goes along as the search context. OnSymbolSearch uses it to
                // find the row again by token plus key.
                if(sTok != null && !AppMain.PUB_oMarketStore.Contains(sTok))
                    {
                    PRI_oSymbolFinder.FindSymbol(sExCode,sPriKey,PRI_iIndex,false,false);
                    }

                // If the index is already a key, the whole history is dropped and this record
                // starts it again. Without the Clear, SortedList.Add would throw on the duplicate
                // key.
                if(PRI_oOrdHistory.ContainsKey(PRI_iIndex))
                    {
                    PRI_oOrdHistory.Clear();
                    }

                // The record is kept even if doPopulate later filters its status out of the grid.
                PRI_oOrdHistory.Add(PRI_iIndex,oRec);
                // Raw messages are copied only while ShowActualMessage is on. Events received
                // before it was switched on have no message to show.
                if(PRI_bActualMessage)
                    {
                    PRI_oOrdHistoryMnm.Add(PRI_iIndex,oMnm.OMcopy());
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Copies one fill quantity field into the record; which position it fills depends on
        /// whether a second field is also present. HandleResponse calls it after the field map.
        /// </summary>
        private void HandleFillSize
            (
              OMNM        oMnm,
              OrderRecord oOrder
            )
            {
            try
                {
                // Field 10308 goes to FILL_SIZE when field 10311 is also present, and to
                // TOTAL_FILL otherwise. It is never written to both.
                if(oMnm.OMgetFieldCount(10308) > 0)
                    {
                    // For example, with both fields present the value becomes this event's fill
                    // size, and the total filled is left to whatever the field map copied.
                    if(oMnm.OMgetFieldCount(10311) > 0)
                        {
                        oOrder.Set(OrderDataPositions.FILL_QTY,oMnm.OMgetDataString(10308,0));
                        }
                    else
                        {
                        oOrder.Set(OrderDataPositions.ACTUAL_QTY_FILLED,oMnm.OMgetDataString(10308,0));
                        }
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// The four sources are tried in order, and the first that parses to a positive integer
        /// wins. Empty, non-numeric or non-positive values fall through to the next. For example,
        /// FCM_FILLED_QTY "0" with CUM_SIZE "5" gives "5". When none qualifies, the result is "0".
        /// </summary>
        private static string GetOriginalOrderSize
            (
              OMNM oMnm
            )
            {
            try
                {
                string sData;
                int iData;
                // Trying to find out total order size as populated in ElneVo for Order
                // i.e. either FILL_SIZE or TOTAL_SIZE whichever is greater

                // FIRST, check the FCM's cumulative quantity (FCM_FILLED_QTY) which is sent with each order notification
                // since we do not know if the FCM restricts executions from their front-end
                if(oMnm.OMgetFieldCount(MnmIds.MNM_CONFIRMED_SIZE) > 0
                    && !MainFrame.IsEmpty(oMnm.OMgetDataString(MnmIds.MNM_CONFIRMED_SIZE,0)))
                    {
                    sData = oMnm.OMgetDataString(MnmIds.MNM_CONFIRMED_SIZE,0);
                    try
                        {
                        // Convert.ToInt32 throws on text that is not a whole number or is outside
                        // int range, for example "1.5" or "3000000000"; the empty catch then moves
                        // on to the next source.
                        iData = (System.Convert.ToInt32(sData));
                        // Zero or negative counts are skipped the same way, so "-2" in the first
                        // source falls through to the second.
                        if(iData > 0)
                            {
                            return(iData.ToString());
                            }
                        }
                    catch
                        {
                        }
                    }

                // SECOND, check the IB's cumulative quantity (FILLED_QTY) since we do not know if the IB restricts
                // executions from their front-end.  (Note, this field reports the cumulative at the system level, so
                // if an order is split into multiple FCMs/IBs, it is not accurate at the FCM/IB level.
                if(oMnm.OMgetFieldCount(MnmIds.MNM_MODIFIED_SIZE) > 0
                    && !MainFrame.IsEmpty(oMnm.OMgetDataString(MnmIds.MNM_MODIFIED_SIZE,0)))
                    {
                    sData = oMnm.OMgetDataString(MnmIds.MNM_MODIFIED_SIZE,0);
                    try
                        {
                        iData = (System.Convert.ToInt32(sData));
                        if(iData > 0)
                            {
                            return(iData.ToString());
                            }
                        }
                    catch
                        {
                        }
                    }

                // THIRD, check the filled size which is sent with each fill (but obviously is included only with
                // Fill responses)
                if(oMnm.OMgetFieldCount(12004) > 0
                    && !MainFrame.IsEmpty(oMnm.OMgetDataString(12004,0)))
                    {
                    sData = oMnm.OMgetDataString(12004,0);
                    try
                        {
                        iData = (System.Convert.ToInt32(sData));
                        if(iData > 0)
                            {
                            return(iData.ToString());
                            }
                        }
                    catch
                        {
                        }
                    }

                // FORTH, check the size remaining which is sent with each update (basket) notification (a cancel,
                // modify, or status update or a fill)
                if(oMnm.OMgetFieldCount(MnmIds.MNM_QUAN_RELEASE_PENDING) > 0
                    && !MainFrame.IsEmpty(oMnm.OMgetDataString(MnmIds.MNM_QUAN_RELEASE_PENDING,0)))
                    {
                    sData = oMnm.OMgetDataString(MnmIds.MNM_QUAN_RELEASE_PENDING,0);
                    try
                        {
                        iData = (System.Convert.ToInt32(sData));
                        if(iData > 0)
                            {
                            return(iData.ToString());
                            }
                        }
                    catch
                        {
                        }
                    }
                // 0.ToString() gives the text "0" in any culture.
                return(0.ToString());
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(0.ToString());
                }
            }

        /// <summary>
        /// Drops all state tied to the current order, so a new order starts with empty lists and
        /// keys from -1 again. Update calls it before the new order's fixed fields are set; the
        /// details text boxes are left for SetFixedLabelValues and SetLabelValues to overwrite.
        /// </summary>
        private void ResetWindow
            (
            )
            {
            try
                {
                // The pending request and watch for the previous order are removed before its
                // state is cleared.
                if(PRI_oRequest != null)
                    {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                    }

                if(PRI_oWatch != null)
                    {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                    PRI_oWatch = null;
                    }

                // The index goes back to 0 so the next history again gets keys -1, -2, and so on.
                PRI_iIndex = 0;
                // The missing-row map is cleared together with the grid rows, since its entries
                // point to rows that the next Clear removes.
                PRI_oMissingTags.Clear();
                PRI_oGdOH.DataRows.Clear();
                PRI_oOrdHistory.Clear();
                PRI_oOrdHistoryMnm.Clear();
                 
                PRI_sCreateTime = string.Empty;
                // Lets the trigger contract be requested again for the new order.
                PRI_bTrigTokenImgSent = false;

                // Only labels whose name does not end in "Cap" are blanked. Captions keep their
                // text, and text boxes are not touched here.
                foreach(Control oCtrl in PRI_oGpDetails.Controls)
                    {
                    if ((oCtrl is Label) && !oCtrl.Name.EndsWith("Cap"))
                        {
                        oCtrl.Text = String.Empty;
                        }
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Writes the fields that stay the same for every event of the order, taken from PRI_oOrder
        /// rather than the history. It also sets PRI_oToken, which SetLabelValues needs for price
        /// formatting, so it runs before any row can be selected.
        /// </summary>
        private void SetFixedLabelValues
            (
            )
            {
            try
                {
                var sData = PRI_oOrder.Get(OrderDataPositions.SYMBOL);
                // Null values leave the previous text in place. PRI_sSymbol and PRI_sExchange, set
                // here, are what the trade-history actions use.
                if(sData != null)
                    {
                    PRI_sSymbol = sData;
                    PRI_oTxtSymbol.Text = PRI_sSymbol;
                    }

                // The token is stored even when null, unlike the other fields read here.
                PRI_oToken = PRI_oOrder.Get(OrderDataPositions.TOKEN);
                //Get token Description 
                sData = MainFrame.getMarketField(PRI_oToken,2);
                if(sData != null)
                    {
                    PRI_oTxtExpiryDate.Text = sData;
                    }

                sData = PRI_oOrder.Get(OrderDataPositions.EXCHANGE_CODE);
                if(sData != null)
                    {
                    PRI_sExchange = sData;
                    PRI_oTxtExchange.Text = PRI_sExchange;
                    }

                // Account, IB and FCM ids follow the same rule: a null value keeps what the box
                // showed before.
                sData = PRI_oOrder.Get(OrderDataPositions.BT_ACCOUNT_ID);
                if(sData != null)
                    {
                    PRI_oTxtAccountId.Text = sData;
                    }

                sData = PRI_oOrder.Get(OrderDataPositions.IB_ID);
                if(sData != null)
                    {
                    PRI_oTxtIBId.Text = sData;
                    }

                sData = PRI_oOrder.Get(OrderDataPositions.FCM_ID);
                if(sData != null)
                    {
                    PRI_oTxtFCMId.Text = sData;
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Fills the details pane from one event; nothing changes if the key is unknown.
        /// </summary>
        private void SetLabelValues(int iKey)
            {
            try
                {
                // checking whether any entry is there or not
                if(PRI_oOrdHistory.Count == 0)
                    {
                    return;
                    }

                  // checking whether the key exists or not
                if(!PRI_oOrdHistory.ContainsKey(iKey))
                    {
                  return;
                    }

                OrderRecord oRec = PRI_oOrdHistory[iKey];

                if(oRec == null)
                    {
                    return;
                    }

                // The create time is the same for every row; it is captured in HandleResponse.
                PRI_oTxtCreationTime.Text = PRI_sCreateTime;

                PRI_oTxtExchangeOrderId.Text = oRec.Get(OrderDataPositions.EXCH_ORDER_ID);
                PRI_oTxtRejectionReason.Text = oRec.Get(OrderDataPositions.REJECTION_REASON);
                // The event's own symbol replaces the one SetFixedLabelValues wrote, while
                // PRI_sSymbol, used for trade history, keeps the order's value.
                PRI_oTxtSymbol.Text = oRec.Get(OrderDataPositions.SYMBOL);

                // Unknown price type ids are shown as received.
                switch(oRec.Get(OrderDataPositions.ORDER_TYPE))
                    {
                        case "M":
                        PRI_oTxtOrderType.Text = @"Market";
                        break;
                        case "L":
                        PRI_oTxtOrderType.Text = @"Limit";
                        break;
                        case "SLMT":
                        PRI_oTxtOrderType.Text = @"Stop Limit";
                        break;
                        case "STP":
                        PRI_oTxtOrderType.Text = @"Stop Market";
                        break;
                        case "MIT":
                        PRI_oTxtOrderType.Text = @"Market if Touched";
                        break;
                        case "LIT":
                        PRI_oTxtOrderType.Text = @"Limit if Touched";
                        break;
                        case "MTL":
                        PRI_oTxtOrderType.Text = @"Market to Limit";
                        break;
                        case "PegNBBOAltMid":
                        PRI_oTxtOrderType.Text = @"Peg to NBBO Alternate Midpoint";
                        break;
                        case "PegNBBOMid":
                        PRI_oTxtOrderType.Text = @"Peg to NBBO Midpoint";
                        break;
                        case "PegNBBOInside":
                        PRI_oTxtOrderType.Text = @"Peg to NBBO Inside";
                        break;
                        case "PegNBBOMkt":
                        PRI_oTxtOrderType.Text = @"Peg to NBBO Market";
                        break;
                    default:
                        PRI_oTxtOrderType.Text = oRec.Get(OrderDataPositions.ORDER_TYPE);
                        break;
                    }

                // Field 46 of the record is shown rounded through GetInQFormatRounded, while the
                // other prices use tick format.
                string sData = oRec.Get(46);
                // The Length checks here require Get to return a non-null string for these fields.
                if(sData.Length > 0)
                    {
                    // The average fill is rounded with the order's token, not with the token of
                    // the event.
                    PRI_oTxtAverageFillPrice.Text = CalTick.GetInQFormatRounded(PRI_oToken,sData);
                    }
                else
                    {
                    PRI_oTxtAverageFillPrice.Text = string.Empty;
                    }

                // The limit price is shown in tick format for the order's token.
                sData = oRec.Get(OrderDataPositions.ORDER_LIMIT_PRICE);
                if(sData.Length > 0)
                    {
                      PRI_oTxtOrderPrice.Text = CalTick.GetInTickFormat(PRI_oToken,sData);
                    }
                else
                    {
                    PRI_oTxtOrderPrice.Text = string.Empty;
                    }

                sData = oRec.Get(OrderDataPositions.TRIGGER_PRICE);
                if(sData.Length > 0)
                    {
                    // With a trigger-point token, the stop price is formatted for that contract.
                    // Once its market record is known, " on " plus its UN_KEY and CODE joined by a
                    // dot is appended. Without that token, the order's own token is used.
                    string sTok = oRec.Get(OrderDataPositions.TRIGGER_TOKEN);
                    if(sTok != string.Empty)
                        {
                        // The price is formatted for the trigger contract even if that contract is
                        // not yet stored; the " on " suffix is added only once it is.
                        PRI_oTxtStopPrice.Text = CalTick.GetInTickFormat(sTok,sData);
                        MarketRecord oRecord;
                        if(AppMain.PUB_oMarketStore.Contains(sTok,out oRecord))
                            {
                            PRI_oTxtStopPrice.Text = PRI_oTxtStopPrice.Text + @" on " + oRecord.Get(MarketDataPositions.SYMBOL) + @"." +
                                                     oRecord.Get(MarketDataPositions.EXCHANGE);
                            }
                        }
                    else
                        {
                        sTok = PRI_oToken;
                        PRI_oTxtStopPrice.Text = CalTick.GetInTickFormat(sTok,sData);
                        }
                    }
                else
                    {
                    PRI_oTxtStopPrice.Text = string.Empty;
                    }

                sData = oRec.Get(OrderDataPositions.FILL_QTY);
                if(sData.Length > 0)
                {
                    // The result goes into the box captioned "Physical Qty Filled", or that box is
                    // left empty when the contract or its field is missing.
                    PRI_oTxtActualFilled.Text = GetActualFill(oRec, sData);
                }
                else
                    {
                    PRI_oTxtActualFilled.Text = string.Empty;
                    }

                // Duration comes from the order, not the event, so it is the same on every row.
                // "OC" is shown as "IOC".
                sData = PRI_oOrder.Get(OrderDataPositions.ORDER_TIME_IN_FORCE);
                if(sData == "OC")
                    {
                    PRI_oTxtDuration.Text = "IOC";
                    }
                else
                    {
                    PRI_oTxtDuration.Text = sData;
                    }

                // This is the value HandleResponse stored from GetExchangeTimestamp for the event.
                PRI_oTxtExchangeTimeStamp.Text = oRec.Get(OrderDataPositions.ORDER_TIME_STAMP);
                // The fill id box shows the record's TRADER_ID position.
                PRI_oTxtFillId.Text = oRec.Get(OrderDataPositions.TRADER_ID);
                PRI_oTxtAccessFee.Text = oRec.Get(OrderDataPositions.ACCESS_FEE);
                PRI_oTxtLiqInd.Text = oRec.Get(OrderDataPositions.LIQUIDITY_INDICATOR);
                PRI_oTxtExVenue.Text = oRec.Get(OrderDataPositions.EXECUTING_VENUE);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Public and static, so it works without this window; it reads only the record's token and
        /// the market store. SetLabelValues calls it only with a non-empty fill count.
        /// </summary>
        public static string GetActualFill(OrderRecord oOrder, string sFilled)
            {
            try
                {
                // A fill of "0" gives an empty box rather than a zero product.
                if(sFilled == @"0")
                    {
                    return(string.Empty);
                    }
                var sToken = oOrder.Get(OrderDataPositions.TOKEN);
                if (sToken == string.Empty)
                    {
                    return(string.Empty);
                    }
                MarketRecord oRecord;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRecord))
                    {
                    return(string.Empty);
                    }
                // Field 91 of the market record is multiplied by the filled count, e.g. "0.5" and
                // "4" give "2.0", since decimal keeps the scale of its factors. Parsing uses the
                // current culture. A missing token, record or field gives an empty string; a parse
                // failure returns the filled count as given.
                var sMinTickSize = oRecord.Get(91);
                if (sMinTickSize == string.Empty)
                    {
                    return(string.Empty);
                    }
                return (decimal.Parse(sMinTickSize) * decimal.Parse(sFilled)).ToString();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sFilled;
                }
            }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout of the buttons, the details group box, the grid and the context menu.
        /// The close, next and previous buttons, the menu items and the form's Load and Closing
        /// events are wired here. The grid is set up but placed in no container, and the
        /// executing-venue caption is added to the form rather than to the group box.
        /// </summary>
        private void InitializeComponent()
            {
            components = new Container();

            PRI_oBnClose = new Button();
            PRI_oPnlOrderHistory = new Panel();
            PRI_oGpDetails = new GroupBoxEx();
            PRI_oTxtActualFilled = new TextBox();
            PRI_oLblActualFilledCap = new Label();
            PRI_oTxtExVenue = new TextBox();
            PRI_oTxtLiqInd = new TextBox();
            PRI_oTxtAccessFee = new TextBox();
            PRI_oLblAccessFeeCap = new Label();
            PRI_oLblLiqIndCap = new Label();
            PRI_oTxtDuration = new TextBox();
            PRI_oLblDurationCap = new Label();
            PRI_oLblFillIdCap = new Label();
            PRI_oTxtFillId = new TextBox();
            PRI_oTxtRejectionReason = new RichTextBox();
            PRI_oLblExpiryDateCap = new Label();
            PRI_oLblSymbolCap = new Label();
            PRI_oTxtExchangeTimeStamp = new TextBox();
            PRI_oLblExchangeTimeStampCap = new Label();
            PRI_oTxtFCMId = new TextBox();
            PRI_oTxtIBId = new TextBox();
            PRI_oTxtAccountId = new TextBox();
            PRI_oTxtOrderPrice = new TextBox();
            PRI_oTxtStopPrice = new TextBox();
            PRI_oTxtAverageFillPrice = new TextBox();
            PRI_oTxtExchangeOrderId = new TextBox();
            PRI_oTxtCreationTime = new TextBox();
            PRI_oTxtExchange = new TextBox();
            PRI_oTxtOrderType = new TextBox();
            PRI_oTxtExpiryDate = new TextBox();
            PRI_oTxtSymbol = new TextBox();
            PRI_oLblFCMIdCap = new Label();
            PRI_oLblIBIdCap = new Label();
            PRI_oLblAccountIdCap = new Label();
            PRI_oLblOrderPriceCap = new Label();
            PRI_oLblStopPriceCap = new Label();
            PRI_oLblCreationTimeCap = new Label();
            PRI_oLblAverageFillPriceCap = new Label();
            PRI_oLblExchangeOrderIdCap = new Label();
            PRI_oLblExchangeCap = new Label();
            PRI_oLblOrderTypeCap = new Label();
            PRI_oLblOrderRejectionReasonCap = new Label();
            PRI_oPnlOH = new Panel();
            PRI_oLblExVenue = new Label();
            PRI_oBnNext = new Button();
            PRI_oBnPrev = new Button();
            PRI_oGdOH = new GridEx();
            PRI_oMnu = new ContextMenuStripEx(components);
            PRI_oMnuTradeHistory = new ToolStripMenuItem();
            this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuActualMessage = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oLblTransitC = new Label();
            PRI_oLblTransit = new Label();
            PRI_oPnlOrderHistory.SuspendLayout();
            PRI_oGpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PRI_oGdOH)).BeginInit();
            PRI_oMnu.SuspendLayout();
            this.SuspendLayout();
            //
            // BnClose
            //
            PRI_oBnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnClose.DialogResult = DialogResult.Cancel;
            PRI_oBnClose.FlatStyle = FlatStyle.System;
            PRI_oBnClose.Font = new Font("Trebuchet MS",8.25f);
            PRI_oBnClose.Location = new Point(802,408);
            PRI_oBnClose.Name = "PRI_oBnClose";
            PRI_oBnClose.Size = new Size(60,22);
            PRI_oBnClose.TabIndex = 16;
            PRI_oBnClose.Text = @"&Close";
            PRI_oBnClose.Click += BnCloseClick;

            //PRI_oPnlOrderHistory

            PRI_oPnlOrderHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oPnlOrderHistory.Controls.Add(PRI_oGpDetails);
            PRI_oPnlOrderHistory.Controls.Add(PRI_oPnlOH);
            PRI_oPnlOrderHistory.Location = new Point(1,1);
            PRI_oPnlOrderHistory.Name = @"PRI_oPnlOrderHistory";
            PRI_oPnlOrderHistory.Size = new Size(862,406);
            PRI_oPnlOrderHistory.TabIndex = 17;

            //PRI_oGpDetails

            PRI_oGpDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oGpDetails.Controls.Add(PRI_oTxtActualFilled);
            PRI_oGpDetails.Controls.Add(PRI_oLblActualFilledCap);
            PRI_oGpDetails.Controls.Add(PRI_oTxtExVenue);
            PRI_oGpDetails.Controls.Add(PRI_oTxtLiqInd);
            PRI_oGpDetails.Controls.Add(PRI_oTxtAccessFee);
            PRI_oGpDetails.Controls.Add(PRI_oLblAccessFeeCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblLiqIndCap);
            PRI_oGpDetails.Controls.Add(PRI_oTxtDuration);
            PRI_oGpDetails.Controls.Add(PRI_oLblDurationCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblFillIdCap);
            PRI_oGpDetails.Controls.Add(PRI_oTxtFillId);
            PRI_oGpDetails.Controls.Add(PRI_oTxtRejectionReason);
            PRI_oGpDetails.Controls.Add(PRI_oLblExpiryDateCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblSymbolCap);
            PRI_oGpDetails.Controls.Add(PRI_oTxtExchangeTimeStamp);
            PRI_oGpDetails.Controls.Add(PRI_oLblExchangeTimeStampCap);
            PRI_oGpDetails.Controls.Add(PRI_oTxtFCMId);
            PRI_oGpDetails.Controls.Add(PRI_oTxtIBId);
            PRI_oGpDetails.Controls.Add(PRI_oTxtAccountId);
            PRI_oGpDetails.Controls.Add(PRI_oTxtOrderPrice);
            PRI_oGpDetails.Controls.Add(PRI_oTxtStopPrice);
            PRI_oGpDetails.Controls.Add(PRI_oTxtAverageFillPrice);
            PRI_oGpDetails.Controls.Add(PRI_oTxtExchangeOrderId);
            PRI_oGpDetails.Controls.Add(PRI_oTxtCreationTime);
            PRI_oGpDetails.Controls.Add(PRI_oTxtExchange);
            PRI_oGpDetails.Controls.Add(PRI_oTxtOrderType);
            PRI_oGpDetails.Controls.Add(PRI_oTxtExpiryDate);
            PRI_oGpDetails.Controls.Add(PRI_oTxtSymbol);
            PRI_oGpDetails.Controls.Add(PRI_oLblFCMIdCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblIBIdCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblAccountIdCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblOrderPriceCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblStopPriceCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblCreationTimeCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblAverageFillPriceCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblExchangeOrderIdCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblExchangeCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblOrderTypeCap);
            PRI_oGpDetails.Controls.Add(PRI_oLblOrderRejectionReasonCap);
            PRI_oGpDetails.FlatStyle = FlatStyle.System;
            PRI_oGpDetails.Font = new Font("Trebuchet MS",8.25f);
            PRI_oGpDetails.Location = new Point(4,180);
            PRI_oGpDetails.Name = @"PRI_oGpDetails";
            PRI_oGpDetails.Size = new Size(855,226);
            PRI_oGpDetails.TabIndex = 8;
            PRI_oGpDetails.TabStop = false;
            PRI_oGpDetails.Text = @"Details";

            // TxtActualFilled

            PRI_oTxtActualFilled.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtActualFilled.BorderStyle = BorderStyle.None;
            PRI_oTxtActualFilled.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtActualFilled.Location = new Point(560,180);
            PRI_oTxtActualFilled.MinimumSize = new Size(16,18);
            PRI_oTxtActualFilled.Name = @"PRI_oTxtActualFilled";
            PRI_oTxtActualFilled.ReadOnly = true;
            PRI_oTxtActualFilled.Size = new Size(252,18);
            PRI_oTxtActualFilled.TabIndex = 81;
            PRI_oTxtActualFilled.TabStop = false;
            PRI_oTxtActualFilled.Tag = "";

            // LblActualFilledCap

            PRI_oLblActualFilledCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblActualFilledCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblActualFilledCap.Location = new Point(400,178);
            PRI_oLblActualFilledCap.Name = @"PRI_oLblActualFilledCap";
            PRI_oLblActualFilledCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblActualFilledCap.Size = new Size(156,16);
            PRI_oLblActualFilledCap.TabIndex = 80;
            PRI_oLblActualFilledCap.Text = @"Physical Qty Filled";

            // TxtExVenue

            PRI_oTxtExVenue.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtExVenue.BorderStyle = BorderStyle.None;
            PRI_oTxtExVenue.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtExVenue.Location = new Point(560,91);
            PRI_oTxtExVenue.MinimumSize = new Size(16,18);
            PRI_oTxtExVenue.Name = @"PRI_oTxtExVenue";
            PRI_oTxtExVenue.ReadOnly = true;
            PRI_oTxtExVenue.Size = new Size(252,18);
            PRI_oTxtExVenue.TabIndex = 79;
            PRI_oTxtExVenue.TabStop = false;
            PRI_oTxtExVenue.Tag = "";

            // TxtLiqInd

            PRI_oTxtLiqInd.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtLiqInd.BorderStyle = BorderStyle.None;
            PRI_oTxtLiqInd.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtLiqInd.Location = new Point(560,73);
            PRI_oTxtLiqInd.MinimumSize = new Size(16,18);
            PRI_oTxtLiqInd.Name = @"PRI_oTxtLiqInd";
            PRI_oTxtLiqInd.ReadOnly = true;
            PRI_oTxtLiqInd.Size = new Size(252,18);
            PRI_oTxtLiqInd.TabIndex = 77;
            PRI_oTxtLiqInd.TabStop = false;
            PRI_oTxtLiqInd.Tag = "";

            // TxtAccessFee

            PRI_oTxtAccessFee.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtAccessFee.BorderStyle = BorderStyle.None;
            PRI_oTxtAccessFee.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtAccessFee.Location = new Point(560,108);
            PRI_oTxtAccessFee.MinimumSize = new Size(16,18);
            PRI_oTxtAccessFee.Name = @"PRI_oTxtAccessFee";
            PRI_oTxtAccessFee.ReadOnly = true;
            PRI_oTxtAccessFee.Size = new Size(252,18);
            PRI_oTxtAccessFee.TabIndex = 76;
            PRI_oTxtAccessFee.TabStop = false;
            PRI_oTxtAccessFee.Tag = "";

            // LblAccessFeeCap

            PRI_oLblAccessFeeCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblAccessFeeCap.Location = new Point(400,108);
            PRI_oLblAccessFeeCap.Name = @"PRI_oLblAccessFeeCap";
            PRI_oLblAccessFeeCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblAccessFeeCap.Size = new Size(156,16);
            PRI_oLblAccessFeeCap.TabIndex = 75;
            PRI_oLblAccessFeeCap.Text = @"Exchange  Fee";

            // LblLiqIndCap

            PRI_oLblLiqIndCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblLiqIndCap.Location = new Point(400,72);
            PRI_oLblLiqIndCap.Name = @"PRI_oLblLiqIndCap";
            PRI_oLblLiqIndCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblLiqIndCap.Size = new Size(157,16);
            PRI_oLblLiqIndCap.TabIndex = 74;
            PRI_oLblLiqIndCap.Text = @"Liquidity Indicator";

            // TxtDuration

            PRI_oTxtDuration.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtDuration.BorderStyle = BorderStyle.None;
            PRI_oTxtDuration.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtDuration.Location = new Point(560,161);
            PRI_oTxtDuration.MinimumSize = new Size(16,18);
            PRI_oTxtDuration.Name = @"PRI_oTxtDuration";
            PRI_oTxtDuration.ReadOnly = true;
            PRI_oTxtDuration.Size = new Size(252,18);
            PRI_oTxtDuration.TabIndex = 72;
            PRI_oTxtDuration.TabStop = false;
            PRI_oTxtDuration.Tag = "";

            // LblDurationCap

            PRI_oLblDurationCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblDurationCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblDurationCap.Location = new Point(400,160);
            PRI_oLblDurationCap.Name = @"PRI_oLblDurationCap";
            PRI_oLblDurationCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblDurationCap.Size = new Size(156,16);
            PRI_oLblDurationCap.TabIndex = 71;
            PRI_oLblDurationCap.Text = @"Order Duration";

            // LblFillIdCap

            PRI_oLblFillIdCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblFillIdCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblFillIdCap.Location = new Point(7,90);
            PRI_oLblFillIdCap.Name = @"PRI_oLblFillIdCap";
            PRI_oLblFillIdCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblFillIdCap.Size = new Size(147,16);
            PRI_oLblFillIdCap.TabIndex = 70;
            PRI_oLblFillIdCap.Text = @"Fill Id";
            PRI_oLblFillIdCap.TextAlign = ContentAlignment.MiddleLeft;

            // TxtFillId

            PRI_oTxtFillId.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtFillId.BorderStyle = BorderStyle.None;
            PRI_oTxtFillId.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtFillId.Location = new Point(160,91);
            PRI_oTxtFillId.MinimumSize = new Size(16,18);
            PRI_oTxtFillId.Name = @"PRI_oTxtFillId";
            PRI_oTxtFillId.ReadOnly = true;
            PRI_oTxtFillId.Size = new Size(208,18);
            PRI_oTxtFillId.TabIndex = 69;
            PRI_oTxtFillId.TabStop = false;
            PRI_oTxtFillId.Tag = "";

            // TxtRejectionReason

            PRI_oTxtRejectionReason.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtRejectionReason.BorderStyle = BorderStyle.None;
            PRI_oTxtRejectionReason.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtRejectionReason.Location = new Point(160,180);
            PRI_oTxtRejectionReason.Name = @"PRI_oTxtRejectionReason";
            PRI_oTxtRejectionReason.ReadOnly = true;
            PRI_oTxtRejectionReason.Size = new Size(284,36);
            PRI_oTxtRejectionReason.TabIndex = 64;
            PRI_oTxtRejectionReason.TabStop = false;
            PRI_oTxtRejectionReason.Text = "";

            // LblExpiryDateCap

            PRI_oLblExpiryDateCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblExpiryDateCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblExpiryDateCap.Location = new Point(7,108);
            PRI_oLblExpiryDateCap.Name = @"PRI_oLblExpiryDateCap";
            PRI_oLblExpiryDateCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblExpiryDateCap.Size = new Size(147,16);
            PRI_oLblExpiryDateCap.TabIndex = 63;
            PRI_oLblExpiryDateCap.Text = @"Expiry Date";
            PRI_oLblExpiryDateCap.TextAlign = ContentAlignment.MiddleLeft;

            // LblSymbolCap

            PRI_oLblSymbolCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblSymbolCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblSymbolCap.Location = new Point(7,36);
            PRI_oLblSymbolCap.Name = @"PRI_oLblSymbolCap";
            PRI_oLblSymbolCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblSymbolCap.Size = new Size(147,16);
            PRI_oLblSymbolCap.TabIndex = 62;
            PRI_oLblSymbolCap.Text = @"Symbol";
            PRI_oLblSymbolCap.TextAlign = ContentAlignment.MiddleLeft;

            // TxtExchangeTimeStamp

            PRI_oTxtExchangeTimeStamp.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtExchangeTimeStamp.BorderStyle = BorderStyle.None;
            PRI_oTxtExchangeTimeStamp.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtExchangeTimeStamp.Location = new Point(560,144);
            PRI_oTxtExchangeTimeStamp.MinimumSize = new Size(16,18);
            PRI_oTxtExchangeTimeStamp.Name = @"PRI_oTxtExchangeTimeStamp";
            PRI_oTxtExchangeTimeStamp.ReadOnly = true;
            PRI_oTxtExchangeTimeStamp.Size = new Size(234,18);
            PRI_oTxtExchangeTimeStamp.TabIndex = 61;
            PRI_oTxtExchangeTimeStamp.TabStop = false;
            PRI_oTxtExchangeTimeStamp.Tag = "";

            // LblExchangeTimeStampCap

            PRI_oLblExchangeTimeStampCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblExchangeTimeStampCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblExchangeTimeStampCap.Location = new Point(400,142);
            PRI_oLblExchangeTimeStampCap.Name = @"PRI_oLblExchangeTimeStampCap";
            PRI_oLblExchangeTimeStampCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblExchangeTimeStampCap.Size = new Size(156,16);
            PRI_oLblExchangeTimeStampCap.TabIndex = 60;
            PRI_oLblExchangeTimeStampCap.Text = @"Exchange Timestamp";

            // TxtFCMId

            PRI_oTxtFCMId.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtFCMId.BorderStyle = BorderStyle.None;
            PRI_oTxtFCMId.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtFCMId.Location = new Point(160,160);
            PRI_oTxtFCMId.MinimumSize = new Size(16,18);
            PRI_oTxtFCMId.Name = @"PRI_oTxtFCMId";
            PRI_oTxtFCMId.ReadOnly = true;
            PRI_oTxtFCMId.Size = new Size(234,18);
            PRI_oTxtFCMId.TabIndex = 59;
            PRI_oTxtFCMId.TabStop = false;
            PRI_oTxtFCMId.Tag = "";

            // TxtIBId

            PRI_oTxtIBId.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtIBId.BorderStyle = BorderStyle.None;
            PRI_oTxtIBId.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtIBId.Location = new Point(160,142);
            PRI_oTxtIBId.MinimumSize = new Size(16,18);
            PRI_oTxtIBId.Name = @"PRI_oTxtIBId";
            PRI_oTxtIBId.ReadOnly = true;
            PRI_oTxtIBId.Size = new Size(234,18);
            PRI_oTxtIBId.TabIndex = 58;
            PRI_oTxtIBId.TabStop = false;
            PRI_oTxtIBId.Tag = "";

            // TxtAccountId

            PRI_oTxtAccountId.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtAccountId.BorderStyle = BorderStyle.None;
            PRI_oTxtAccountId.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtAccountId.Location = new Point(160,126);
            PRI_oTxtAccountId.MinimumSize = new Size(16,18);
            PRI_oTxtAccountId.Name = @"PRI_oTxtAccountId";
            PRI_oTxtAccountId.ReadOnly = true;
            PRI_oTxtAccountId.Size = new Size(220,18);
            PRI_oTxtAccountId.TabIndex = 56;
            PRI_oTxtAccountId.TabStop = false;
            PRI_oTxtAccountId.Tag = "";

            // TxtOrderPrice

            PRI_oTxtOrderPrice.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtOrderPrice.BorderStyle = BorderStyle.None;
            PRI_oTxtOrderPrice.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtOrderPrice.Location = new Point(560,18);
            PRI_oTxtOrderPrice.MinimumSize = new Size(16,18);
            PRI_oTxtOrderPrice.Name = @"PRI_oTxtOrderPrice";
            PRI_oTxtOrderPrice.ReadOnly = true;
            PRI_oTxtOrderPrice.Size = new Size(252,18);
            PRI_oTxtOrderPrice.TabIndex = 53;
            PRI_oTxtOrderPrice.TabStop = false;
            PRI_oTxtOrderPrice.Tag = "";

            // TxtStopPrice

            PRI_oTxtStopPrice.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtStopPrice.BorderStyle = BorderStyle.None;
            PRI_oTxtStopPrice.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtStopPrice.Location = new Point(560,36);
            PRI_oTxtStopPrice.MinimumSize = new Size(16,18);
            PRI_oTxtStopPrice.Name = @"PRI_oTxtStopPrice";
            PRI_oTxtStopPrice.ReadOnly = true;
            PRI_oTxtStopPrice.Size = new Size(234,18);
            PRI_oTxtStopPrice.TabIndex = 52;
            PRI_oTxtStopPrice.TabStop = false;
            PRI_oTxtStopPrice.Tag = "";

            // TxtAverageFillPrice

            PRI_oTxtAverageFillPrice.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtAverageFillPrice.BorderStyle = BorderStyle.None;
            PRI_oTxtAverageFillPrice.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtAverageFillPrice.Location = new Point(560,54);
            PRI_oTxtAverageFillPrice.MinimumSize = new Size(16,18);
            PRI_oTxtAverageFillPrice.Name = @"PRI_oTxtAverageFillPrice";
            PRI_oTxtAverageFillPrice.ReadOnly = true;
            PRI_oTxtAverageFillPrice.Size = new Size(234,18);
            PRI_oTxtAverageFillPrice.TabIndex = 49;
            PRI_oTxtAverageFillPrice.TabStop = false;
            PRI_oTxtAverageFillPrice.Tag = "";

            // TxtExchangeOrderId

            PRI_oTxtExchangeOrderId.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtExchangeOrderId.BorderStyle = BorderStyle.None;
            PRI_oTxtExchangeOrderId.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtExchangeOrderId.Location = new Point(160,72);
            PRI_oTxtExchangeOrderId.MinimumSize = new Size(16,18);
            PRI_oTxtExchangeOrderId.Name = @"PRI_oTxtExchangeOrderId";
            PRI_oTxtExchangeOrderId.ReadOnly = true;
            PRI_oTxtExchangeOrderId.Size = new Size(220,18);
            PRI_oTxtExchangeOrderId.TabIndex = 47;
            PRI_oTxtExchangeOrderId.TabStop = false;

            // TxtCreationTime

            PRI_oTxtCreationTime.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtCreationTime.BorderStyle = BorderStyle.None;
            PRI_oTxtCreationTime.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtCreationTime.Location = new Point(560,127);
            PRI_oTxtCreationTime.MinimumSize = new Size(16,18);
            PRI_oTxtCreationTime.Name = @"PRI_oTxtCreationTime";
            PRI_oTxtCreationTime.ReadOnly = true;
            PRI_oTxtCreationTime.Size = new Size(234,18);
            PRI_oTxtCreationTime.TabIndex = 43;
            PRI_oTxtCreationTime.TabStop = false;
            PRI_oTxtCreationTime.Tag = "";

            // TxtExchange

            PRI_oTxtExchange.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtExchange.BorderStyle = BorderStyle.None;
            PRI_oTxtExchange.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtExchange.Location = new Point(160,19);
            PRI_oTxtExchange.MinimumSize = new Size(16,18);
            PRI_oTxtExchange.Name = @"PRI_oTxtExchange";
            PRI_oTxtExchange.ReadOnly = true;
            PRI_oTxtExchange.Size = new Size(220,18);
            PRI_oTxtExchange.TabIndex = 41;
            PRI_oTxtExchange.TabStop = false;

            // PRI_oTxtOrderType

            PRI_oTxtOrderType.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtOrderType.BorderStyle = BorderStyle.None;
            PRI_oTxtOrderType.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtOrderType.Location = new Point(160,55);
            PRI_oTxtOrderType.MinimumSize = new Size(16,18);
            PRI_oTxtOrderType.Name = @"PRI_oTxtOrderType";
            PRI_oTxtOrderType.ReadOnly = true;
            PRI_oTxtOrderType.Size = new Size(220,18);
            PRI_oTxtOrderType.TabIndex = 38;
            PRI_oTxtOrderType.TabStop = false;

            // TxtExpiryDate

            PRI_oTxtExpiryDate.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtExpiryDate.BorderStyle = BorderStyle.None;
            PRI_oTxtExpiryDate.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtExpiryDate.Location = new Point(160,110);
            PRI_oTxtExpiryDate.MinimumSize = new Size(16,18);
            PRI_oTxtExpiryDate.Name = @"PRI_oTxtExpiryDate";
            PRI_oTxtExpiryDate.ReadOnly = true;
            PRI_oTxtExpiryDate.Size = new Size(220,18);
            PRI_oTxtExpiryDate.TabIndex = 37;
            PRI_oTxtExpiryDate.TabStop = false;
            PRI_oTxtExpiryDate.Tag = "";

            // TxtSymbol

            PRI_oTxtSymbol.BackColor = SystemColors.ControlLightLight;
            PRI_oTxtSymbol.BorderStyle = BorderStyle.None;
            PRI_oTxtSymbol.Font = new Font("Trebuchet MS",8.25f);
            PRI_oTxtSymbol.Location = new Point(160,37);
            PRI_oTxtSymbol.MinimumSize = new Size(16,18);
            PRI_oTxtSymbol.Name = @"PRI_oTxtSymbol";
            PRI_oTxtSymbol.ReadOnly = true;
            PRI_oTxtSymbol.Size = new Size(220,18);
            PRI_oTxtSymbol.TabIndex = 36;
            PRI_oTxtSymbol.TabStop = false;

            // LblFCMIdCap

            PRI_oLblFCMIdCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblFCMIdCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblFCMIdCap.Location = new Point(7,160);
            PRI_oLblFCMIdCap.Name = @"PRI_oLblFCMIdCap";
            PRI_oLblFCMIdCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblFCMIdCap.Size = new Size(147,16);
            PRI_oLblFCMIdCap.TabIndex = 35;
            PRI_oLblFCMIdCap.Text = @"FCM";

            // LblIBIdCap

            PRI_oLblIBIdCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblIBIdCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblIBIdCap.Location = new Point(7,142);
            PRI_oLblIBIdCap.Name = @"PRI_oLblIBIdCap";
            PRI_oLblIBIdCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblIBIdCap.Size = new Size(147,16);
            PRI_oLblIBIdCap.TabIndex = 34;
            PRI_oLblIBIdCap.Text = @"IB";

            // LblAccountIdCap

            PRI_oLblAccountIdCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblAccountIdCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblAccountIdCap.Location = new Point(7,126);
            PRI_oLblAccountIdCap.Name = @"PRI_oLblAccountIdCap";
            PRI_oLblAccountIdCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblAccountIdCap.Size = new Size(147,16);
            PRI_oLblAccountIdCap.TabIndex = 32;
            PRI_oLblAccountIdCap.Text = @"Account";

            // LblOrderPriceCap

            PRI_oLblOrderPriceCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblOrderPriceCap.Location = new Point(400,18);
            PRI_oLblOrderPriceCap.Name = @"PRI_oLblOrderPriceCap";
            PRI_oLblOrderPriceCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblOrderPriceCap.Size = new Size(156,16);
            PRI_oLblOrderPriceCap.TabIndex = 29;
            PRI_oLblOrderPriceCap.Text = @"Limit Price";

            // LblStopPriceCap

            PRI_oLblStopPriceCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblStopPriceCap.Location = new Point(400,36);
            PRI_oLblStopPriceCap.Name = @"PRI_oLblStopPriceCap";
            PRI_oLblStopPriceCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblStopPriceCap.Size = new Size(156,16);
            PRI_oLblStopPriceCap.TabIndex = 27;
            PRI_oLblStopPriceCap.Text = @"Stop Price";

            // LblCreationTimeCap

            PRI_oLblCreationTimeCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblCreationTimeCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblCreationTimeCap.Location = new Point(400,126);
            PRI_oLblCreationTimeCap.Name = @"PRI_oLblCreationTimeCap";
            PRI_oLblCreationTimeCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblCreationTimeCap.Size = new Size(156,16);
            PRI_oLblCreationTimeCap.TabIndex = 24;
            PRI_oLblCreationTimeCap.Text = @"Create Time";

            // LblAverageFillPriceCap

            PRI_oLblAverageFillPriceCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblAverageFillPriceCap.Location = new Point(400,54);
            PRI_oLblAverageFillPriceCap.Name = @"PRI_oLblAverageFillPriceCap";
            PRI_oLblAverageFillPriceCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblAverageFillPriceCap.Size = new Size(156,16);
            PRI_oLblAverageFillPriceCap.TabIndex = 20;
            PRI_oLblAverageFillPriceCap.Text = @"Avg Fill Price";

            // LblExchangeOrderIdCap

            PRI_oLblExchangeOrderIdCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblExchangeOrderIdCap.Location = new Point(7,72);
            PRI_oLblExchangeOrderIdCap.Name = @"PRI_oLblExchangeOrderIdCap";
            PRI_oLblExchangeOrderIdCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblExchangeOrderIdCap.Size = new Size(147,16);
            PRI_oLblExchangeOrderIdCap.TabIndex = 18;
            PRI_oLblExchangeOrderIdCap.Text = @"Exchange Order Id";

            // LblExchangeCap

            PRI_oLblExchangeCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblExchangeCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblExchangeCap.Location = new Point(7,18);
            PRI_oLblExchangeCap.Name = @"PRI_oLblExchangeCap";
            PRI_oLblExchangeCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblExchangeCap.Size = new Size(147,16);
            PRI_oLblExchangeCap.TabIndex = 15;
            PRI_oLblExchangeCap.Text = @"Exchange";
            PRI_oLblExchangeCap.TextAlign = ContentAlignment.MiddleLeft;

            // LblOrderTypeCap

            PRI_oLblOrderTypeCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblOrderTypeCap.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblOrderTypeCap.Location = new Point(7,54);
            PRI_oLblOrderTypeCap.Name = @"PRI_oLblOrderTypeCap";
            PRI_oLblOrderTypeCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblOrderTypeCap.Size = new Size(147,16);
            PRI_oLblOrderTypeCap.TabIndex = 11;
            PRI_oLblOrderTypeCap.Text = @"Price Type";
            PRI_oLblOrderTypeCap.TextAlign = ContentAlignment.MiddleLeft;

            // LblOrderRejectionReasonCap

            PRI_oLblOrderRejectionReasonCap.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblOrderRejectionReasonCap.Location = new Point(7,180);
            PRI_oLblOrderRejectionReasonCap.Name = @"PRI_oLblOrderRejectionReasonCap";
            PRI_oLblOrderRejectionReasonCap.RightToLeft = RightToLeft.Yes;
            PRI_oLblOrderRejectionReasonCap.Size = new Size(147,16);
            PRI_oLblOrderRejectionReasonCap.TabIndex = 26;
            PRI_oLblOrderRejectionReasonCap.Text = @"Remarks";

            // PRI_oPnlOH

            PRI_oPnlOH.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oPnlOH.Location = new Point(-1,-1);
            PRI_oPnlOH.Name = "PRI_oPnlOH";
            PRI_oPnlOH.Size = new System.Drawing.Size(864,181);
            PRI_oPnlOH.TabIndex = 9;

            // LblExVenue

            PRI_oLblExVenue.Font = new Font("Trebuchet MS",8.25f);
            PRI_oLblExVenue.Location = new Point(434,272);
            PRI_oLblExVenue.Name = @"PRI_oLblExVenue";
            PRI_oLblExVenue.RightToLeft = RightToLeft.Yes;
            PRI_oLblExVenue.Size = new Size(128,16);
            PRI_oLblExVenue.TabIndex = 78;
            PRI_oLblExVenue.Text = @"Executing Venue";

            // BnNext

            PRI_oBnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnNext.DialogResult = DialogResult.Cancel;
            PRI_oBnNext.FlatStyle = FlatStyle.System;
            PRI_oBnNext.Font = new Font("Trebuchet MS",8.25f);
            PRI_oBnNext.Location = new Point(740,408);
            PRI_oBnNext.Name = "PRI_oBnNext";
            PRI_oBnNext.Size = new Size(60,22);
            PRI_oBnNext.TabIndex = 18;
            PRI_oBnNext.Text = @"&>>";
            PRI_oBnNext.Click += BnNextClick;

            // BnPrev

            PRI_oBnPrev.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnPrev.DialogResult = DialogResult.Cancel;
            PRI_oBnPrev.FlatStyle = FlatStyle.System;
            PRI_oBnPrev.Font = new Font("Trebuchet MS",8.25f);
            PRI_oBnPrev.Location = new Point(678,408);
            PRI_oBnPrev.Name = "PRI_oBnPrev";
            PRI_oBnPrev.Size = new Size(60,22);
            PRI_oBnPrev.TabIndex = 19;
            PRI_oBnPrev.Text = @"&<<";
            PRI_oBnPrev.Click += BnPrevClick;

            // GdOH

            PRI_oGdOH.AttachToData = true;
            PRI_oGdOH.BorderStyle = BorderStyle.None;
            PRI_oGdOH.ColumnMax = 0;
            PRI_oGdOH.ColumnZero = 0;
            PRI_oGdOH.CustomRowThumb = false;
            PRI_oGdOH.DisableSortIndication = false;
            PRI_oGdOH.Dock = DockStyle.Fill;
            PRI_oGdOH.Font = new Font("Trebuchet MS",8.25f);
            PRI_oGdOH.ForceSort = false;
            PRI_oGdOH.FriendlyName = null;
            PRI_oGdOH.GridLineBackColor = Color.Transparent;
            PRI_oGdOH.GridLineColor = Color.WhiteSmoke;
            PRI_oGdOH.HzColor = Color.Gainsboro;
            PRI_oGdOH.HzFreq = 1;
            PRI_oGdOH.HzLine = false;
            PRI_oGdOH.HzLineOffset = 0;
            PRI_oGdOH.ImageColumn = false;
            PRI_oGdOH.InterceptArrow = false;
            PRI_oGdOH.IsColumnEditable = false;
            PRI_oGdOH.IsValueRow = false;
            PRI_oGdOH.Location = new Point(17,17);
            PRI_oGdOH.ManagerRowLocation = 0;
            PRI_oGdOH.MidColumn = -1;
            PRI_oGdOH.MidValue = -1;
            PRI_oGdOH.Name = "PRI_oGdOH";
            PRI_oGdOH.ReadOnly = true;
            PRI_oGdOH.RestrictColumns = false;
            PRI_oGdOH.SelectionMode = SelectionMode.MultiExtended;
            PRI_oGdOH.ShowContextMenu = true;
            PRI_oGdOH.StreamHeader = false;
            PRI_oGdOH.TabIndex = 0;
            PRI_oGdOH.VtColor = Color.Gainsboro;
            PRI_oGdOH.VtFreq = 1;
            PRI_oGdOH.VtLine = false;
            PRI_oGdOH.VtLineOffset = 0;

            // PRI_oMnu

            PRI_oMnu.Items.AddRange(new ToolStripItem[] {
            this.PRI_oMnuTradeHistory,
            this.PRI_oMnuSep5,
            this.PRI_oMnuActualMessage});
            PRI_oMnu.Name = "PRI_oMnu";
            PRI_oMnu.Size = new System.Drawing.Size(255, 54);

            // PRI_oMnuTradeHistory

            PRI_oMnuTradeHistory.Name = "PRI_oMnuTradeHistory";
            PRI_oMnuTradeHistory.ShortcutKeys = ((Keys)((Keys.Control | Keys.D)));
            PRI_oMnuTradeHistory.Size = new System.Drawing.Size(254, 22);
            PRI_oMnuTradeHistory.Text = @"Market Data Trade History";
            PRI_oMnuTradeHistory.Click += MnuMktHistoryClick;

            // Separator5
            this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
            this.PRI_oMnuSep5.Size = new System.Drawing.Size(251, 6);

            // MnuActualMessage
            this.PRI_oMnuActualMessage.Name = "PRI_oMnuActualMessage";
            this.PRI_oMnuActualMessage.Size = new System.Drawing.Size(254, 22);
            this.PRI_oMnuActualMessage.Text = "Actual Message";
            this.PRI_oMnuActualMessage.Click += new System.EventHandler(this.MnuActualMessageClick);

            // LblTransitCap

            PRI_oLblTransitC.AutoSize = true;
            PRI_oLblTransitC.Font = new Font("Trebuchet MS",8.25f,FontStyle.Bold,GraphicsUnit.Point,0);
            PRI_oLblTransitC.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblTransitC.Location = new Point(3,412);
            PRI_oLblTransitC.Name = "PRI_oLblTransitC";
            PRI_oLblTransitC.RightToLeft = RightToLeft.Yes;
            PRI_oLblTransitC.Size = new Size(123,16);
            PRI_oLblTransitC.TabIndex = 79;
            PRI_oLblTransitC.Text = "Event Trade Statistics";
            PRI_oLblTransitC.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblTransitC.Visible = false;

            // LblTransit

            PRI_oLblTransit.AutoSize = true;
            PRI_oLblTransit.Font = new Font("Trebuchet MS",8.25f,FontStyle.Regular,GraphicsUnit.Point,0);
            PRI_oLblTransit.ImageAlign = ContentAlignment.TopLeft;
            PRI_oLblTransit.Location = new Point(129,414);
            PRI_oLblTransit.Name = "PRI_oLblTransit";
            PRI_oLblTransit.RightToLeft = RightToLeft.Yes;
            PRI_oLblTransit.Size = new Size(0,16);
            PRI_oLblTransit.TabIndex = 80;
            PRI_oLblTransit.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblTransit.Visible = false;

            // OrderDetails

            AutoScroll = true;
            BackColor = SystemColors.ControlLightLight;
            CancelButton = PRI_oBnClose;
            ClientSize = new Size(864,432);
            Controls.Add(PRI_oLblTransit);
            Controls.Add(PRI_oLblTransitC);
            Controls.Add(PRI_oLblExVenue);
            Controls.Add(PRI_oBnPrev);
            Controls.Add(PRI_oBnNext);
            Controls.Add(PRI_oPnlOrderHistory);
            Controls.Add(PRI_oBnClose);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = @"OrderDetails";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = @"History for Order ";
            Closing += FrmClosing;
            Load += FrmLoad;
            PRI_oPnlOrderHistory.ResumeLayout(false);
            PRI_oGpDetails.ResumeLayout(false);
            PRI_oGpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PRI_oGdOH)).EndInit();
            PRI_oMnu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion

        #region IGridColumnResizable Members

        /// <summary>
        /// Part of IGridColumnResizable; WndProc calls it after a resize and after a switch between
        /// normal and maximized.
        /// </summary>
        public void RepositionColumns()
            {
            try
                {
                PRI_oGdOH.RepositionColumns();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        #endregion

        #region Getting Order History Data

        /// <summary>
        /// Builds and sends the history request for PRI_oOrder and PRI_sDate, and replies reach
        /// notify on this form. It clears the stored records but not the grid rows or key counter,
        /// so callers reset the window through Update before calling it.
        /// </summary>
        private void GetOHData()
            {
            try
                {
                PRI_oOrdHistory.Clear();
                OmneRequestInfo oReq = new OmneRequestInfo();
                oReq.PUB_sRequestName = ClientRequests.CLNT_SHOW_OH_DETAIL;
                OmneRequestParams oParams = new OmneRequestParams();
                // Parameter keys are message field ids. The order id goes under NOTIFY_ID and the
                // date under 10615.
                oParams.PUB_iMnmIdKey = 54008;
                // The account id comes from the order, and the FCM id below comes from the login
                // details.
                oParams.PUB_sValue =
                PRI_oOrder.Get(OrderDataPositions.BT_ACCOUNT_ID); 
                oReq.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReq.PUB_oRequestParams.Add(oParams);

                AccountRecord oAccount;
                // Field 69 of the order is the key looked up in the account store, and the IB id
                // sent below comes from that account.
                AppMain.PUB_oAccountStore.Contains(PRI_oOrder.Get(69),out oAccount);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54014;
                oParams.PUB_sValue = oAccount.Get(AccountRecord.IConstants.MASTER_ACCOUNT_ID);
                oReq.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = MnmIds.MNM_BASKET_ID;
                oParams.PUB_sValue = PRI_oOrder.Get(OrderDataPositions.BASKET_ID);
                oReq.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 10615;
                oParams.PUB_sValue = PRI_sDate;
                oReq.PUB_oRequestParams.Add(oParams);

                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = MnmIds.MNM_USER_TYPE;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReq.PUB_oRequestParams.Add(oParams);
  
                string sIdentify = "None";

                // A return of 0 from putINTRequest closes the window. PRI_oRequest keeps the
                // handle so ResetWindow and FrmClosing can remove it.
                if(AppMain.PUB_oOmneConn.putINTRequest(oReq,this,sIdentify,out PRI_oRequest) == 0)
                    {
                    // The window closes through the usual path, so FrmClosing runs as for any
                    // other close.
                    Close();
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        #endregion

        #region Event Handlers

        private void FrmLoad
            (
              object oSender,
              EventArgs oArgs
            )
            {
            try
                {
                // Columns must exist before InitEvents, whose ChangeDefaults renames them by name
                // and styles the header row. They must also exist before GetOHData, since
                // responses fill rows by column.
                InitGrid();
                InitEvents();
                // The finder handler is attached before GetOHData, so lookups started by the first
                // replies already report back here.
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
                GetOHData();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// The context menu is not in the form's Controls, so it is localized explicitly before the
        /// base class handles the rest.
        /// </summary>
        protected override void OnSelectLanguage
            (
            )
            {
            try
                {
                Phoenix.LocalizeControl(PRI_oMnu);
                base.OnSelectLanguage();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Watches sizing and window-state messages to re-lay the grid columns. If a step before
        /// base.WndProc throws, the catch still passes the message to base.WndProc.
        /// </summary>
        protected override void WndProc
            (
              ref Message oMsg
            )
            {
            try
                {
                // 532 -> WM_ENTERSIZEMOVE
                // 562 -> WM_EXITSIZEMOVE
                //    3 -> SIZE_MAXIMIZED
                //    6 -> SIZE_MINIMIZED

                if(oMsg.Msg == 532 && ((int) oMsg.WParam != 3) && ((int) oMsg.WParam != 6))
                    {
                    // A size/move loop counts only when WParam is not 3 or 6. Its end then re-lays
                    // the columns once.
                    PRI_bCanColResize = true;
                    }
                // The exit message re-lays the columns only when the matching start message set
                // the flag.
                if(oMsg.Msg == 562 && PRI_bCanColResize)
                    {
                    RepositionColumns();
                    PRI_bCanColResize = false;
                    }

                // Message 274 can change WindowState. The state before base.WndProc is kept so the
                // state after can be compared with it.
                if(oMsg.Msg == 274)
                    {
                    PRI_oWindowState = WindowState;
                    }
                base.WndProc(ref oMsg);
                if(oMsg.Msg == 274)
                    {
                    // Columns are re-laid only when switching between Normal and Maximized;
                    // minimize is ignored.
                    if((PRI_oWindowState == FormWindowState.Normal && WindowState == FormWindowState.Maximized)
                        || (PRI_oWindowState == FormWindowState.Maximized && WindowState == FormWindowState.Normal))
                        {
                        RepositionColumns();
                        }
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.WndProc(ref oMsg);
                }
            }

        /// <summary>
        /// Closing goes through FrmClosing, which releases the request and may cancel the close.
        /// </summary>
        private void BnCloseClick
            (
              object oSender,
              EventArgs oArgs
            )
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
        /// Runs on every close: by the button, by Escape through CancelButton, or from the title
        /// bar.
        /// </summary>
        private void FrmClosing
            (
              object oSender,
              CancelEventArgs oArgs
            )
            {
            try
                {
                // The outstanding request and watch are released when the window closes.
                if(PRI_oRequest != null)
                    {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                    }

                if(PRI_oWatch != null)
                    {
                    AppMain.PUB_oOmneConn.UnSubscribeToInt(PRI_oWatch);
                    }
                // Closing is cancelled while PRI_bCloseButton is false.
                if(!PRI_bCloseButton)
                    {
                    oArgs.Cancel = true;
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Shows the details of the event under the current row. Rows without an int Tag are
        /// skipped.
        /// </summary>
        private void GdOHCurrentRowChanged
            (
              object oSender,
              EventArgs oArgs
            )
            {
            try
                {
                if(PRI_oGdOH.CurrentRow == null)
                    {
                    return;
                    }

                // Disabling warnings because OF.* are integer constants
                // ReSharper disable PossibleNullReferenceException
                if((PRI_oGdOH.CurrentRow.Tag is int))
                    {
                    SetLabelValues((int) PRI_oGdOH.CurrentRow.Tag);
                    }
                // ReSharper restore PossibleNullReferenceException
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Asks the owner for the next order when bPositive is true, or for the previous one, and
        /// loads it into this same window.
        /// </summary>
        private void UpdateNewKey
            (
              bool bPositive
            )
            {
            try
                {
                // The delegate target is cast to Form, so OnRequestOrderedKeys must be bound to a
                // method of a form. Nothing is asked of a form that is closing or disposed.
                if(!((Form) OnRequestOrderedKeys.Target).Disposing && !((Form) OnRequestOrderedKeys.Target).IsDisposed)
                    {
                    OrderRecord oOrderReceive;
                    string sReceivedExchangeTime;
                    // PRI_bIsCompleted and the current order and date are sent so the owner can
                    // locate the neighbouring order.
                    OnRequestOrderedKeys(PRI_bIsCompleted,PRI_oOrder,out oOrderReceive,PRI_sDate,out sReceivedExchangeTime,
                                         bPositive);
                    // Both the new order and its date must come back before the window switches.
                    // Otherwise it keeps showing the current order.
                    if(oOrderReceive != null && !MainFrame.IsEmpty(sReceivedExchangeTime))
                        {
                        // Update resets the window, and GetOHData then asks for the new order's
                        // history.
                        Update(oOrderReceive,sReceivedExchangeTime);
                        GetOHData();
                        }
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// The next button asks the owner for the following order.
        /// </summary>
        private void BnNextClick
            (
              object oSender,
              EventArgs oArgs
            )
            {
            try
                {
                UpdateNewKey(true);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// The previous button asks the owner for the preceding order.
        /// </summary>
        private void BnPrevClick
            (
              object oSender,
              EventArgs oArgs
            )
            {
            try
                {
                UpdateNewKey(false);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }

        /// <summary>
        /// Finder callback for a contract lookup. It refills the waiting row the same way
        /// PopulateRowFromMRV does, but it neither marshals to the grid's thread nor adds the
        /// contract to the store itself.
        /// </summary>
        private void OnSymbolSearch
            (
              string sToken,
              object oContext
            )
            {
            try
                {
                if(sToken == null)
                    {
                    return;
                    }
                // The context is the history key given to FindSymbol; other contexts are ignored.
                if(!(oContext is int))
                    {
                    return;
                    }

                if(!PRI_oGdOH.IsHandleCreated)
                    {
                    return;
                    }

                int iKey = (int) oContext;
                string key = sToken + iKey;
                if(!PRI_oMissingTags.ContainsKey(key))
                    {
                    return;
                    }

                if(!PRI_oOrdHistory.ContainsKey(iKey))
                    {
                    return;
                    }

                DataRow oRow = PRI_oMissingTags[key];
                PopulateRow(iKey,PRI_oOrdHistory[iKey],oRow);
                oRow.EndEdit();
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        #endregion

        #region Context Menu

        /// <summary>
        /// Catches the hot-row key, when enabled, and Ctrl+D before the grid or menu sees them. The
        /// hot-row test comes first, so if the hot-row key is also Ctrl+D, that key opens the menu
        /// and not the trade history.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg,Keys oKeyData)
            {
            try
                {
                if(oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey &&
                   AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                    {
                    // Hot-row key and Ctrl+D are handled here whether or not the menu is open. On
                    // error, true is returned so the key counts as handled.
                    return(TryRowContextMenu());
                    }
                else if (oKeyData == (Keys.Control | Keys.D))
                    {
                    return (TryTradeHistory());
                    }
                // Any other key takes the normal path.
                return(base.ProcessCmdKey(ref oMsg,oKeyData));
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // On an error the key counts as handled, so it goes no further.
                return(true);
                }
            }

        /// <summary>
        /// Opens the row menu from the keyboard at the current cell. It returns false when the grid
        /// is not focused or has no current row or cell, and ProcessCmdKey returns that value
        /// directly, so the base ProcessCmdKey is not called for the key.
        /// </summary>
        private bool TryRowContextMenu
            (
            )
            {
            try
                {
                GridEx oSellGrid;

                if(PRI_oGdOH.Focused)
                    {
                    oSellGrid = PRI_oGdOH;
                    }
                else
                    {
                    return(false);
                    }
                Row oRow = oSellGrid.CurrentRow;
                if(oRow == null)
                    {
                    return(false);
                    }

                Cell oCell1 = oSellGrid.CurrentCell;
                if(oCell1 == null)
                    {
                    return(false);
                    }
                // With several rows selected, the selection is kept. Otherwise the current row
                // becomes the only selected one before the menu opens at the current cell.
                if(oSellGrid.SelectedRows.Count > 1)
                    {
                    PRI_oMnu.Show(oSellGrid,
                                  new Point(oCell1.Bounds.X,oCell1.Bounds.Y));
                    return(true);
                    }
                else
                    {
                    oSellGrid.SelectedRows.Clear();
                    oSellGrid.SelectedRows.Add(oRow);
                    oSellGrid.CurrentRow = oRow;
                    PRI_oMnu.Show(oSellGrid,
                                  new Point(oCell1.Bounds.X,oCell1.Bounds.Y));
                    return(true);
                    }
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(true);
                }
            }

        /// <summary>
        /// Keyboard form of the trade-history menu item. It checks the focused grid's current row,
        /// makes it the only selection and opens the trade history for that event. As with
        /// TryRowContextMenu, a false result still skips the base key handling.
        /// </summary>
        private bool TryTradeHistory
            (
            )
            {
            try
                {
                Row oRow;

                GridEx oSellGrid;

                if(PRI_oGdOH.Focused)
                    {
                    oSellGrid = PRI_oGdOH;
                    }
                else
                    {
                    return(false);
                    }
                oRow = oSellGrid.CurrentRow;
                if(oRow == null)
                    {
                    return(false);
                    }
                if(!(oRow.Tag is int))
                    {
                    return(false);
                    }

                int iKey = (int)oRow.Tag;
                OrderRecord oRec;
                if (!PRI_oOrdHistory.ContainsKey(iKey))
                    {
                    return(false);
                    }
                oRec = PRI_oOrdHistory[iKey];
                if (oRec == null)
                    {
                    return(false);
                    }
                // The event row becomes the only selection, matching what the menu action does.
                oSellGrid.SelectedRows.Clear();
                oSellGrid.SelectedRows.Add(oRow);
                oSellGrid.CurrentRow = oRow;

                // Field 39 of the event record is passed as the time for the trade history, along
                // with the order's symbol and exchange.
                var sExchTimestamp = oRec.Get(39);
                SavableForm.ShowTradeHistory(PRI_sSymbol, PRI_sExchange, sExchTimestamp, false);
                return(true);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return(true);
                }
            }

        /// <summary>
        /// Menu click for trade history. It uses the current row set by the right-click or the
        /// keyboard menu, and unlike TryTradeHistory it leaves the selection alone.
        /// </summary>
        private void MnuMktHistoryClick
            (
              object oSender,
              EventArgs oArgs
            )
            {
            try
                {
                Row oRow;
                if((oRow = PRI_oGdOH.CurrentRow) == null)
                    {
                    return;
                    }
                if(!(oRow.Tag is int))
                    {
                    return;
                    }

                int iKey = (int) oRow.Tag;
                OrderRecord oRec;
                if(!PRI_oOrdHistory.ContainsKey(iKey))
                    {
                    return;
                    }
                if((oRec = PRI_oOrdHistory[iKey]) == null)
                    {
                    return;
                    }

                var sExchTimestamp = oRec.Get(39);
                SavableForm.ShowTradeHistory(PRI_sSymbol, PRI_sExchange, sExchTimestamp, false);
                }
            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        #endregion

        /// <summary>
        /// Attached to every cell of the row template in InitEvents, so it fires for the cells of
        /// all data rows.
        /// </summary>
        private void oCell_MouseDown
            (
              object oSender,
              MouseEventArgs oArgs
            )
            {
            try
                {
                // Left and other buttons are left to the grid's own handling.
                if(oArgs.Button != MouseButtons.Right)
                    {
                    return;
                    }
                // A right-click selects only the clicked row and makes it current, so menu actions
                // apply to it. The menu opens at the mouse.
                Cell oCell = oSender as Cell;
                // Disabling warning for DataRows being of type DataRowsHarvester
                // ReSharper disable SuspiciousTypeConversion.Global
                PRI_oGdOH.SelectedRows.Clear();
                PRI_oGdOH.SelectedRows.Add(oCell.ParentRow);
                PRI_oGdOH.CurrentRow = (Row) oCell.ParentRow;
                // ReSharper restore SuspiciousTypeConversion.Global
                PRI_oMnu.Show(PRI_oGdOH,
                              PRI_oGdOH.PointToClient(Control.MousePosition));
                }

            catch(Exception oEx)
                {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                }
            }
        /// <summary>
        /// Opens a window with the raw message kept for the event of the current row.
        /// </summary>
        private void MnuActualMessageClick(object sender,EventArgs e)
        {
            try 
            {
                OMNM oMnm;
                Row oRow;
                if ((oRow = PRI_oGdOH.CurrentRow) == null)
                    {
                    return;
                    }
                if (!(oRow.Tag is int))
                    {
                    return;
                    }

                int iKey = (int)oRow.Tag;
                // A message exists only if ShowActualMessage was on when this event arrived.
                if (!PRI_oOrdHistoryMnm.ContainsKey(iKey))
                    {
                    return;
                    }
                if ((oMnm = PRI_oOrdHistoryMnm[iKey]) == null)
                    {
                    return;
                    }

                // A new ActualMessage window opens on each click; with this form as Owner, it is
                // minimized and closed together with this form.
                ActualMessage objActualMsg = new ActualMessage();
                objActualMsg.Owner = this;
                objActualMsg.Text = "Actual Message for Order " + PRI_sOrderId;
                objActualMsg.ParseMessage(oMnm);
                objActualMsg.Show();
            } 
            catch (Exception oExp) 
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        }
    }
