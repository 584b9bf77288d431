/*
 * Builds a dockable tool window of icons that open trading windows, either built-in defaults or
 * windows the user has saved. The constructor reads layout metrics from the designer's Recent
 * Orders label. SetPrivilegedIcons then registers the built-in labels through
 * SetInitiationForAllLabels and SetInitiation, which wire hover and press handlers and add each
 * item to the ordered list and the key lookup. ArrangeIcons sorts that list, and AutoArrange
 * places the items in a wrapping grid, filtered by the owner-type menu checks. Saved windows enter
 * through UpdateSvWindow and CreateALabel and leave through DeleteSvWindow and DeleteAllSvWindows.
 * One context menu, opened over an icon or over empty panel space, offers open, find, delete,
 * filter and sort, and PRI_oSel tracks the highlighted icon across the mouse, paint and
 * menu-closed handlers.
 */
using System;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Timers;
using System.Windows.Forms;
using PP = com.welteno;

namespace com.welteno.gallero {
    /// <summary>
    /// Dockable tool window holding the launch icons. PRI_oList sets the display order, PRI_oTags
    /// maps each LaunchInfo key to its icon, and saved-window icons also live in
    /// PRI_oPnlLaunchBar.Controls. Any add or remove must update all of these together.
    /// </summary>
    [Serializable]
    public class LaunchBar : Xceed.DockingWindows.ToolWindow{
        /// <summary>
        /// Outer panel that fills the window and holds both the tab strip panel and the icon panel.
        /// FrmLoad hooks its SizeChanged event, so any resize of the window re-runs AutoArrange
        /// from then on.
        /// </summary>
        private PanelWithBorder PRI_oPnlContain;
        /// <summary>
        /// Display order of registered icons. AutoArrange only positions items in this list, so
        /// designer labels that were never registered keep their designer location and visibility.
        /// </summary>
        private List <LaunchItem> PRI_oList = new List <LaunchItem>();
        /// <summary>
        /// Image list filled from the form's resources in InitializeComponent. Launch icons get
        /// their images from embedded PNG resources instead, through GetLauchbarBitmap and
        /// LoadIcons.
        /// </summary>
        private System.Windows.Forms.ImageList PRI_oImLabel;
        /// <summary>
        /// Key to icon lookup. It stops the same key being registered twice; see
        /// SetInitiation(LaunchItem).
        /// </summary>
        private Dictionary <string, LaunchItem> PRI_oTags = new Dictionary <string, LaunchItem>();
        /// <summary>
        /// FrmLoad primes this tooltip and leaves it inactive. LblMouseLeave deactivates it again
        /// whenever the pointer leaves one of the labels that the designer wired to that handler.
        /// </summary>
        private System.Windows.Forms.ToolTip PRI_oTip;

        /// <summary>
        /// Owns the image list, the tooltip and the context menu created in InitializeComponent.
        /// Dispose releases them only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One menu is shared by every icon and by the empty panel. Its Visible state also acts as
        /// a guard: the click handlers return early while it is open, so releasing a right-click
        /// does not also launch a window.
        /// </summary>
        private ContextMenuStripEx PRI_oMnuCxt;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuReleased;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAttached;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep2;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFindLast;
        /// <summary>
        /// Designer labels for the built-in windows. Each has its own designer click handler that
        /// opens a fresh window. Only those that SetInitiationForAllLabels registers take part in
        /// sorting, filtering and AutoArrange.
        /// </summary>
        private LaunchItem PRI_oLblSyntheticBoard;
        private LaunchItem PRI_oLblActualOrders;
        private LaunchItem PRI_oLblCharts;
        private LaunchItem PRI_oLblTradeHistory;
        private LaunchItem PRI_oLblEquityStrategy;
        private LaunchItem PRI_oLblOrderHistory;
        private LaunchItem PRI_oLblEquityOptions;
        private LaunchItem PRI_oLblStrategyBoard;
        private LaunchItem PRI_oLblFutureOptions;
        private LaunchItem PRI_oLblRMS;
        private LaunchItem PRI_oLblPerformanceAnalysis;
        private LaunchItem PRI_oLblOrderBook;
        private LaunchItem PRI_oLblQuoteBoard;
        /// <summary>
        /// Template metrics captured once from the designer's Recent Orders label in the
        /// constructor. They are readonly, so later resizing of that label does not change the
        /// layout.
        /// </summary>
        private readonly Size PRI_oActualSize;
        /// <summary>
        /// Left margin of the first column.
        /// </summary>
        private readonly int PRI_iActualLeft;
        /// <summary>
        /// Used as the right margin and also as the horizontal and vertical gap between icons.
        /// </summary>
        private readonly int PRI_iActualRight;
        /// <summary>
        /// Top margin of the first row.
        /// </summary>
        private readonly int PRI_iActualTop;
        /// <summary>
        /// The icon that currently carries the edge highlight. The MouseEnter, MouseDown and
        /// MouseUp handlers set it. MouseLeave and MnuClosed clear it, and oControl_Paint compares
        /// each sender against it before drawing.
        /// </summary>
        private LaunchItem PRI_oSel;
        /// <summary>
        /// SetTxt creates the host and the drop-down, puts PRI_oTxt inside the host and adds the
        /// host as the drop-down's only item.
        /// </summary>
        private System.Windows.Forms.ToolStripControlHost PRI_oHost;
        private System.Windows.Forms.ToolStripDropDown PRI_oDp;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep3;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuDelete;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep4;
        /// <summary>
        /// Disabled, italic heading for the filter items. The designer creates it hidden.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel PRI_oMnuWindows;
        /// <summary>
        /// Filter radio items. AutoArrange reads their Checked states to hide icons by owner type.
        /// UnCheckAllOther makes one of them exclusive when EnDisWindowMenu applies the saved
        /// flags.
        /// </summary>
        private ToolStripRadioItem PRI_oMnuShowAll;
        private ToolStripRadioItem PRI_oMnuShowDefault;
        private ToolStripRadioItem PRI_oMnuShowUser;
        private ToolStripRadioItem PRI_oMnuShowIB;
        private ToolStripRadioItem PRI_oMnuShowFCM;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep5;
        /// <summary>
        /// Parent of the four sort items. SetPrivilegedIcons assigns each child's Tag, and
        /// MnuSortClicked unboxes that Tag into SortType.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSort;
        private ToolStripRadioItem PRI_oMnuSortWindowType;
        private ToolStripRadioItem PRI_oMnuSortSettingsType;
        private ToolStripRadioItem PRI_oMnuSortName;
        private ToolStripRadioItem PRI_oMnuSortDate;
        /// <summary>
        /// Tab strip whose tab captions SelectView maps to the filter items. It sits inside
        /// PRI_oPnlPages, which the designer creates hidden.
        /// </summary>
        private XPTabControl PRI_oTbPages;
        private System.Windows.Forms.TabPage PRI_oTbpDefault;
        private System.Windows.Forms.TabPage PRI_oTbpFCM;
        private System.Windows.Forms.TabPage PRI_oTbpIB;
        private System.Windows.Forms.TabPage PRI_oTbpAll;
        private System.Windows.Forms.TabPage PRI_oTbpUser;
        /// <summary>
        /// Auto-scroll panel that holds every icon label, built-in and saved. A right-click on its
        /// empty space opens the context menu with only the filter and sort items showing.
        /// </summary>
        private PanelWithBorder PRI_oPnlLaunchBar;
        private System.Windows.Forms.Panel PRI_oPnlPages;
        private LaunchItem PRI_oLblIndexes;
        private LaunchItem PRI_oLblBinaryContracts;
        private LaunchItem PRI_oLblCustomStrategies;
        private LaunchItem PRI_oLblDripOrders;
        private LaunchItem PRI_oLblPerformance;
        private LaunchItem PRI_oLblTradeCopier;
        private LaunchItem PRI_oLblPerfHistory;
        private LaunchItem PRI_oLblOrderFlow;
        private TextBoxEx PRI_oTxt;
        private LaunchItem PRI_oLblFillHistory;
        /// <summary>
        /// ArrangeIcons does nothing until this is true. SetPrivilegedIcons sets it once the
        /// default icons are registered.
        /// </summary>
        private bool PRI_bAddedDefaultIcons;
        /// <summary>
        /// Requested state for the All filter. It defaults to false, while the other four PRI_bSv*
        /// flags default to true. With those defaults, EnDisWindowMenu takes its all-four branch
        /// and checks All.
        /// </summary>
        private bool PRI_bSvShowAll;
        private LaunchItem PRI_oLblWidgets;
        /// <summary>
        /// Public access to the flag that gates ArrangeIcons. Setting it to false makes
        /// ArrangeIcons return without sorting or placing anything until the flag becomes true
        /// again.
        /// </summary>
        public bool AddedDefaultIcons {
            get { return PRI_bAddedDefaultIcons; }
            set { PRI_bAddedDefaultIcons = value; }
        }
        /// <summary>
        /// The setter checks the matching sort menu item but does not re-sort. Call ArrangeIcons
        /// afterwards.
        /// </summary>
        private LaunchSortType PRI_oSortType;
        /// <summary>
        /// The getter returns the stored type, not the menu's state, so the two can differ when an
        /// item is checked directly, as SetPrivilegedIcons does.
        /// </summary>
        public LaunchSortType SortType {
            get { return PRI_oSortType; }
            set {
                PRI_oSortType = value;

                // A value not listed in the switch is stored but leaves every sort item's check as
                // it was.
                switch (PRI_oSortType) {
                case LaunchSortType.WindowType: PRI_oMnuSortWindowType.Checked = true; break;
                case LaunchSortType.SettingsType: PRI_oMnuSortSettingsType.Checked = true; break;
                case LaunchSortType.Date: PRI_oMnuSortDate.Checked = true; break;
                case LaunchSortType.Name: PRI_oMnuSortName.Checked = true; break;
                default: break;
                }
            }
        }
        /// <summary>
        /// The Show* setters only record the requested state in the PRI_bSv* fields. The getters
        /// read the menu, so a value written here is not visible until SetWindowMenu applies it.
        /// </summary>
        public bool ShowAllWindows {
            get { return PRI_oMnuShowAll.Checked; }
            set { PRI_bSvShowAll = value; }
        }
        /// <summary>
        /// Backs ShowDefaultWindows. When this flag and the FCM, IB and User flags are all true,
        /// EnDisWindowMenu checks All and applies nothing else.
        /// </summary>
        private bool PRI_bSvShowDefault = true;
        public bool ShowDefaultWindows {
            get { return PRI_oMnuShowDefault.Checked; }
            set {
                PRI_bSvShowDefault = value;
            }
        }
        /// <summary>
        /// Backs ShowFCMWindows, even though it is declared just above ShowUserWindows.
        /// </summary>
        private bool PRI_bSvShowFCM = true;
        public bool ShowUserWindows {
            get { return PRI_oMnuShowUser.Checked; }
            set {
                PRI_bSvShowUser = value;
            }
        }
        private bool PRI_bSvShowIB = true;
        public bool ShowIBWindows {
            get { return PRI_oMnuShowIB.Checked; }
            set { PRI_bSvShowIB = value; }
        }
        public bool ShowFCMWindows {
            get { return PRI_oMnuShowFCM.Checked; }
            set { PRI_bSvShowFCM = value; }
        }

        /// <summary>
        /// Backs ShowUserWindows and is read by EnDisWindowMenu, like the other PRI_bSv* flags.
        /// </summary>
        private bool PRI_bSvShowUser = true;
        /// <summary>
        /// One sorter instance is reused. ArrangeIcons sets its SortType before every sort.
        /// </summary>
        private ILaunchSorter PRI_oLaunchSorter = new ILaunchSorter();

        public LaunchBar() {
            // InitializeComponent must run first, because the readonly layout metrics below are
            // read from the designer label and panel it creates.
            try {
                InitializeComponent();

                Key = "Welteno Trader";

                // With the designer values (label at 3,24 sized 77x77 in an 85 wide panel) this
                // gives size 77x77, left 3 and top 24. The right margin works out to 85 - 80 = 5
                // and is raised to 8.
                PRI_oActualSize = new Size(PRI_oLblActualOrders.Width, PRI_oLblActualOrders.Height);
                // Readonly fields can only be assigned in a constructor, so these metrics are
                // fixed once here for the life of the window.
                PRI_iActualLeft = PRI_oLblActualOrders.Left;
                PRI_iActualRight = PRI_oPnlLaunchBar.Width - PRI_oLblActualOrders.Right;

                // The right margin doubles as the gap between icons, so it never drops below 8 px
                // even when the designer label sits close to the panel edge.
                if (PRI_iActualRight < 8) {
                    PRI_iActualRight = 8;
                }

                // With the designer values this is 24, so the first row of icons starts 24 px
                // below the top of the panel.
                PRI_iActualTop = PRI_oLblActualOrders.Top;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Wheel up lowers SmallChange by one and wheel down raises it. The value is clamped to the
        /// bar's Minimum..Maximum.
        /// </summary>
        private void PnlLaunchBar_MouseWheel(object oSender, MouseEventArgs oArgs) {
            try {
                // VerticalScroll returns the panel's own scroll properties, so setting SmallChange
                // through this variable changes the panel directly.
                VScrollProperties oScroll = PRI_oPnlLaunchBar.VerticalScroll;

                if (oArgs.Delta > 0) {
                    // Example: with SmallChange 5 and Minimum 0, wheel up gives 4. Once
                    // SmallChange is 0, further wheel-up turns keep it at 0.
                    if (oScroll.SmallChange - 1 < oScroll.Minimum) {
                        oScroll.SmallChange = oScroll.Minimum;
                    } else {
                        oScroll.SmallChange -= 1;
                    }
                } else {
                    if (oScroll.SmallChange + 1 > oScroll.Maximum) {
                        oScroll.SmallChange = oScroll.Maximum;
                    } else {
                        oScroll.SmallChange += 1;
                    }
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Builds a drop-down that hosts a multiline text box. All padding and margins are zeroed
        /// so the box fills the drop-down.
        /// </summary>
        private void SetTxt() {
            try {
                // Multiline lets the hosted box take any height instead of the single-line height.
                PRI_oTxt = new TextBoxEx();
                PRI_oTxt.Multiline = true;

                PRI_oHost = new ToolStripControlHost(PRI_oTxt);
                // The host and the drop-down each have their own padding and margin, so both must
                // be zeroed for the text box to reach the drop-down's edges.
                PRI_oHost.Padding = Padding.Empty;
                PRI_oHost.Margin = Padding.Empty;
                PRI_oDp = new ToolStripDropDown();
                PRI_oDp.Padding = Padding.Empty;
                PRI_oDp.Margin = Padding.Empty;
                PRI_oDp.Items.Add(PRI_oHost);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Creates an icon for a saved window and registers it. It copies size, alignment, colours
        /// and cursor from the Recent Orders template so saved and default icons look alike. A
        /// window type with no launch bitmap gets no icon at all.
        /// </summary>
        private void CreateALabel(string sKey, Type oType, SavedWindow oWindow) {
            try {
                // The window type name picks the bitmap. A saved window whose type has no launch
                // image returns here before any label exists, so nothing is added to the panel,
                // the list or the lookup.
                Bitmap oBmp = GetLauchbarBitmap(oWindow.WindowType);

                if (oBmp == null) return;

                LaunchItem oLbl = new LaunchItem();
                oLbl.AutoSize = false;
                oLbl.Text = oWindow.SaveName;
                // Copies the template label's current size. If HandleDpi has resized that label,
                // the copy follows it, unlike the readonly PRI_oActualSize. AutoArrange overwrites
                // the size anyway.
                oLbl.Size = PRI_oLblActualOrders.Size;
                oLbl.Image = oBmp;
                oLbl.ImageAlign = PRI_oLblActualOrders.ImageAlign;
                oLbl.BackColor = Color.Transparent;
                oLbl.ForeColor = PRI_oLblActualOrders.ForeColor;
                oLbl.TextAlign = PRI_oLblActualOrders.TextAlign;
                oLbl.Cursor = PRI_oLblActualOrders.Cursor;
                // Clicking a saved icon reopens it from its saved data instead of opening a fresh
                // default window.
                oLbl.Click += oLbl_Click;
                // The key passed here is what SetInitiation(LaunchItem) checks against PRI_oTags.
                // It is also what DeleteSvWindow, TryOpeningAnSvWindow and MnuDeleteClick use
                // later.
                oLbl.LaunchInfo = new LaunchInfo(sKey, oType, oWindow.WindowType, oWindow.SaveName, oWindow.SSBOE, oWindow.SettingsType);
                PRI_oPnlLaunchBar.Controls.Add(oLbl);
                // The icon is not positioned here. It stays at its default location until the next
                // AutoArrange.
                SetInitiation(oLbl);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Marshals to the UI thread with BeginInvoke. A call from another thread therefore returns
        /// before the icons move. Pass false to re-place icons without changing their order.
        /// </summary>
        public void ArrangeIcons(bool bSort = true) {
            try {
                // Controls may only be moved on the thread that created them. A call from any
                // other thread is re-queued with the same bSort argument.
                if (InvokeRequired) {
                    BeginInvoke(new Action<bool>(ArrangeIcons), bSort);
                    return;
                }

                // Saved-window icons that arrive before the defaults are listed but not placed
                // until SetPrivilegedIcons runs.
                if (!PRI_bAddedDefaultIcons) {
                    return;
                }

                if (bSort) {
                    PRI_oLaunchSorter.SortType = PRI_oSortType;
                    // List.Sort is not a stable sort, so items the sorter ranks as equal may swap
                    // places between arrangements.
                    PRI_oList.Sort(PRI_oLaunchSorter);
                }

                // With bSort false, only this runs, which re-applies the filters and positions in
                // the current list order.
                AutoArrange();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void oLbl_Click(object oSender, EventArgs oArgs) {
            try {
                // A right-click shows the menu on mouse down, so the click raised on release must
                // not also open the window.
                if (!PRI_oMnuCxt.Visible) {
                    // Saved icons reopen by their key. A key that is no longer in
                    // AppMain.PUB_oSvWindows makes TryOpeningAnSvWindow do nothing.
                    TryOpeningAnSvWindow((oSender as LaunchItem).LaunchInfo.Key);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        public void OnSelectLanguage() {
            try {
                // Only the context menu and the icon panel are passed to
                // PP.Phoenix.LocalizeControl. The tab strip panel and the outer panel are not
                // passed here.
                PP.Phoenix.LocalizeControl(PRI_oMnuCxt);
                PP.Phoenix.LocalizeControl(PRI_oPnlLaunchBar);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Returns null for any name not listed. Callers treat null as "no icon for this window"
        /// and skip it. Names must match those used in SetInitiationForAllLabels and OpenAWindow
        /// exactly. A fresh Bitmap is created on every call.
        /// </summary>
        public static Bitmap GetLauchbarBitmap(string sWindowName) {
            try {
                // The resource name is this prefix followed by the file name chosen below. For
                // example, "Charts" gives the prefix plus "time_chart.png".
                const string CON_sBMPPath = "gallero.src.com.welteno.gallero.Images.Launchbar._48.";
                string sPath;

                // Matching is exact and case-sensitive. A caption that differs in case or spacing
                // falls to the default branch and returns null.
                switch (sWindowName) {
                case "Recent Orders": sPath = "recent_orders.png"; break;
                case "Positions": sPath = "positions.png"; break;
                case "Performance": sPath = "performance.png"; break;
                case "Quote Board": sPath = "quote_board.png"; break;
                case "Order Book": sPath = "order_book.png"; break;
                case "FCM Dashboard": sPath = "fcm_dashboard.png"; break;
                case "IB Dashboard": sPath = "ib_dashboard.png"; break;
                case "Trader Dashboard": sPath = "trader_dashboard.png"; break;
                case "Order History": sPath = "order_history.png"; break;
                case "Performance History": sPath = "performance_history.png"; break;
                case "Fill History": sPath = "fill_history.png"; break;
                case "Options Board": sPath = "options_board.png"; break;
                case "Future Options": sPath = "future_options.png"; break;
                case "Binary Contracts": sPath = "binary_contracts.png"; break;
                case "User Defined Option Strategies": sPath = "custom_strategies.png"; break;
                case "Strategies": sPath = "future_strategies.png"; break;
                case "Equity Option Strategies": sPath = "equity_option_strategies.png"; break;
                case "Synthetic Board": sPath = "synthetic_board.png"; break;
                case "Market Data Trade History": sPath = "market_data_trade_history.png"; break;
                case "Charts": sPath = "time_chart.png"; break;
                case "Drip Orders": sPath = "drip_orders.png"; break;
                case "Easy to Borrow List": sPath = "easy_to_borrow.png"; break;
                case "Restricted List": sPath = "restricted_list.png"; break;
                case "SMAC Products": sPath = "smac_products.png"; break;
                case "Margin Rates": sPath = "margin_rates.png"; break;
                case "Symbol Dashboard": sPath = "symbol_dashboard.png"; break;
                case "Indexes": sPath = "indexes.png"; break;
                case "3rd Party Widgets": sPath = "widgets.png"; break;
                case "Trade Copier": sPath = "trade_copier.png"; break;
                // All eight risk parameter variants share one image.
                case "View Risk Parameters":
                case "Edit Risk Parameters":
                case "View Risk Parameters for Clearing Firm":
                case "Edit Risk Parameters for Clearing Firm":
                case "View Risk Parameters for FCM":
                case "Edit Risk Parameters for FCM":
                case "View Risk Parameters for IB":
                case "Edit Risk Parameters for IB": sPath = "risk_parameters.png"; break;
                default: return null;
                }

                // The images are read from the assembly held in AppMain.PUB_oAssembly, not from
                // the assembly that defines this class.
                System.Reflection.Assembly oAssembly = AppMain.PUB_oAssembly;
                // If the resource name is not embedded, the stream is null, the Bitmap constructor
                // throws, and the error is logged and returned as null.
                return new Bitmap(oAssembly.GetManifestResourceStream(CON_sBMPPath + sPath));
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return null; }
        }
        /// <summary>
        /// Registers the built-in icons in this order, which is the order before any sort. The
        /// labels for Order Flow, Performance History and 3rd Party Widgets are never registered
        /// here, so AutoArrange never shows them.
        /// </summary>
        private void SetInitiationForAllLabels() {
            try {
                // Registration order is the list order. It is the order shown when the sorter
                // leaves items unchanged, and the tie order that Sort starts from.
                SetInitiation(PRI_oLblActualOrders, "Recent Orders", typeof(ActualOrders));
                SetInitiation(PRI_oLblPerformanceAnalysis, "Positions", typeof(PerformanceAnalysis));
                // This label and several others registered here are hidden in the designer.
                // AutoArrange sets every registered, unfiltered item visible, so registration
                // alone decides whether they appear.
                SetInitiation(PRI_oLblPerformance, "Performance", typeof(Performance));
                SetInitiation(PRI_oLblQuoteBoard, "Quote Board", typeof(QuoteBoard));
                SetInitiation(PRI_oLblOrderBook, "Order Book", typeof(NewNewOrderBook));

                // PRI_oLblRMS is one label whose caption and window depend on user type. "2" gets
                // IB Dashboard and "3" gets Trader Dashboard, both IBDash. "1" and any unknown
                // value get FCM Dashboard.
                switch (AppMain.PUB_oLoginDetails.sUserType) {
                case "2": SetInitiation(PRI_oLblRMS, "IB Dashboard", typeof(IBDash)); break;
                case "3": SetInitiation(PRI_oLblRMS, "Trader Dashboard", typeof(IBDash)); break;
                case "1":
                default: SetInitiation(PRI_oLblRMS, "FCM Dashboard", typeof(FCMDash)); break;
                }

                // Each built-in label's text is replaced by the name passed here. That name must
                // be a key known to GetLauchbarBitmap, or the label gets no image and is not
                // registered.
                SetInitiation(PRI_oLblOrderHistory, "Order History", typeof(AOOH));
                SetInitiation(PRI_oLblEquityOptions, "Options Board", typeof(EquityOptions));
                SetInitiation(PRI_oLblFutureOptions, "Future Options", typeof(OptionsBoard));
                SetInitiation(PRI_oLblBinaryContracts, "Binary Contracts", typeof(BinaryContracts));
                // The designer caption "Synthetic Options Strategies" is replaced by this name.
                // Likewise the strategy board's "Future Strategies" becomes "Strategies" on the
                // next call.
                SetInitiation(PRI_oLblCustomStrategies, "User Defined Option Strategies", typeof(Strategies));
                // Fill History is registered here, so AutoArrange shows it even though its
                // designer setting is Visible = false.
                SetInitiation(PRI_oLblFillHistory, "Fill History", typeof(FillHistory));
                SetInitiation(PRI_oLblStrategyBoard, "Strategies", typeof(StrategyBoard));
                SetInitiation(PRI_oLblEquityStrategy, "Equity Option Strategies", typeof(EquityStrategies));
                SetInitiation(PRI_oLblSyntheticBoard, "Synthetic Board", typeof(SyntheticBoard));
                SetInitiation(PRI_oLblTradeHistory, "Market Data Trade History", typeof(TradeHistory));
                SetInitiation(PRI_oLblIndexes, "Indexes", typeof(Indexes));
                SetInitiation(PRI_oLblCharts, "Charts", typeof(TimeBars));
                SetInitiation(PRI_oLblDripOrders, "Drip Orders", typeof(DripOrders));
                // Trade Copier is registered only when it is available. Otherwise its label keeps
                // the designer setting Visible = false.
                if (MainFrame.PUB_bTCAvailable) {
                    SetInitiation(PRI_oLblTradeCopier, "Trade Copier", typeof(TradeCopier));
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Adds an icon for a saved window. A missing key throws and is only logged. A window type
        /// name that does not resolve gives a null Type in LaunchInfo.
        /// </summary>
        public void UpdateSvWindow(string sKey) {
            try {
                // The indexer is used without a ContainsKey check. An unknown key throws, and the
                // catch below logs it.
                SavedWindow oWindow = AppMain.PUB_oSvWindows[sKey];
                // The saved data stores the window type as a string. Type.GetType resolves it only
                // when the name is assembly-qualified, or when the type is in the calling assembly
                // or the core library.
                string sWindow = (string)oWindow.Data[SvWindowDataPos.WindowType];
                Type oType = Type.GetType(sWindow);
                CreateALabel(sKey, oType, oWindow);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// An unknown key is a no-op. Otherwise the icon is removed from the panel, the list and
        /// the lookup before the rest are re-laid out.
        /// </summary>
        public void DeleteSvWindow(string sKey) {
            try {
                // Every removal reads PRI_oTags[sKey], so the lookup entry has to be removed last,
                // after the panel and the list.
                if (PRI_oTags.ContainsKey(sKey)) {
                    PRI_oPnlLaunchBar.Controls.Remove(PRI_oTags[sKey]);
                    PRI_oList.Remove(PRI_oTags[sKey]);
                    PRI_oTags.Remove(sKey);
                    // The remaining icons close the gap, because AutoArrange gives each listed
                    // item the next free column.
                    AutoArrange();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Only icons whose keys are still present in AppMain.PUB_oSvWindows are removed, so this
        /// must run before those entries are cleared.
        /// </summary>
        public void DeleteAllSvWindows() {
            try {
                string sKey;

                // Only the icon panel, list and lookup are changed inside the loop, never
                // AppMain.PUB_oSvWindows, so the loop's count and indexes stay valid.
                for (int i = 0; i < AppMain.PUB_oSvWindows.Count; i++) {
                    sKey = AppMain.PUB_oSvWindows.Keys[i];
                    if (PRI_oTags.ContainsKey(sKey)) {
                        PRI_oPnlLaunchBar.Controls.Remove(PRI_oTags[sKey]);
                        PRI_oList.Remove(PRI_oTags[sKey]);
                        PRI_oTags.Remove(sKey);
                    }
                }

                // The dashboard label may never have been registered; in that case its LaunchInfo
                // is null.
                if (PRI_oLblRMS.LaunchInfo == null) {
                    AutoArrange();
                    return;
                }

                // The key comes from the dashboard label's LaunchInfo, which
                // SetInitiationForAllLabels assigned for the current user type.
                sKey = PRI_oLblRMS.LaunchInfo.Key;

                // The dashboard label is taken out of the list and lookup and unwired, but it
                // stays in the panel. From then on AutoArrange no longer places or filters it.
                if (PRI_oTags.ContainsKey(sKey)) {
                    // UnWireEvents removes the hover and press handlers that SetInitiation added,
                    // so the label no longer takes part in highlighting or the context menu. Its
                    // designer Click handler is untouched.
                    UnWireEvents(PRI_oLblRMS);
                    PRI_oList.Remove(PRI_oTags[sKey]);
                    PRI_oTags.Remove(sKey);
                }

                AutoArrange();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        public void UpdateBackground() {
            try {
                Xceed.DockingWindows.ToolWindowState oState = State;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// The dashboard label always gets the FCM image here. SetInitiation replaces it with the
        /// user type's image when it registers the label.
        /// </summary>
        protected void LoadIcons() {
            try {
                System.Reflection.Assembly oAssembly = AppMain.PUB_oAssembly;

                // Each line creates a new Bitmap from an embedded resource. If one resource is
                // missing, its constructor throws, the catch ends the method, and every label
                // after it keeps its designer image.
                PRI_oLblActualOrders.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.recent_orders.png"));
                PRI_oLblPerformanceAnalysis.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.positions.png"));
                PRI_oLblQuoteBoard.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.quote_board.png"));
                PRI_oLblOrderBook.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.order_book.png"));
                PRI_oLblOrderHistory.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.order_history.png"));
                PRI_oLblEquityOptions.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.options_board.png"));
                PRI_oLblFutureOptions.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.future_options.png"));
                PRI_oLblStrategyBoard.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.future_strategies.png"));
                PRI_oLblEquityStrategy.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.equity_option_strategies.png"));
                PRI_oLblSyntheticBoard.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.synthetic_board.png"));
                PRI_oLblTradeHistory.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.market_data_trade_history.png"));
                PRI_oLblCharts.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.time_chart.png"));
                PRI_oLblRMS.Image = new Bitmap(oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Launchbar._48.fcm_dashboard.png"));
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Must run once after login details are known. The flag is set before ArrangeIcons because
        /// ArrangeIcons returns early while it is false. The sort items get their Tags here, and
        /// MnuSortClicked depends on them.
        /// </summary>
        public void SetPrivilegedIcons() {
            try {
                // Registration must come before the flag is set, or a layout triggered in between
                // would run over an incomplete list.
                SetInitiationForAllLabels();
                PRI_bAddedDefaultIcons = true;

                // User type "1" has no IB filter, so the IB menu item and tab are removed and the
                // sort caption drops "IB".
                if (AppMain.PUB_oLoginDetails.sUserType == "1") {
                    PRI_oMnuShowIB.Visible = false;
                    // Removing the tab also removes its caption from SelectView's reach, so the IB
                    // filter cannot be chosen from the tab strip.
                    PRI_oTbPages.TabPages.Remove(PRI_oTbpIB);
                    PRI_oMnuSortSettingsType.Text = "Default, FCM/B-D, My Windows";
                }

                // Each Tag is boxed as a LaunchSortType value. MnuSortClicked casts it back, and
                // that cast fails while a Tag is still null.
                PRI_oMnuSortWindowType.Tag = LaunchSortType.WindowType;
                PRI_oMnuSortSettingsType.Tag = LaunchSortType.SettingsType;
                PRI_oMnuSortName.Tag = LaunchSortType.Name;
                PRI_oMnuSortDate.Tag = LaunchSortType.Date;

                // Only the menu check is set here. ArrangeIcons sorts by PRI_oSortType, which
                // holds whatever SortType last stored.
                PRI_oMnuSortWindowType.Checked = true;
                // When called from a worker thread, this queues the arrangement and returns before
                // the icons are placed.
                ArrangeIcons();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Text and LaunchInfo are set even when no bitmap exists. The item is registered only when
        /// one does, so an unknown name leaves the label out of arrangement.
        /// </summary>
        private void SetInitiation(LaunchItem oLaunchItem, string sText, Type oType) {
            try {
                oLaunchItem.Text = sText;
                // The LaunchInfo is assigned before the bitmap check, so even a label that fails
                // registration carries a LaunchInfo.
                oLaunchItem.LaunchInfo = new LaunchInfo(oType, sText);

                // The image chosen by name replaces the designer image. For example, the dashboard
                // label gets the IB dashboard image when its text is "IB Dashboard".
                Bitmap oBmp = GetLauchbarBitmap(sText);

                if (oBmp == null) {
                    return;
                }

                oLaunchItem.Image = oBmp;

                SetInitiation(oLaunchItem);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Registers an icon once per key. A duplicate key is ignored, so the handlers are not
        /// wired twice and the list gets no second entry.
        /// </summary>
        private void SetInitiation(LaunchItem oLaunchItem) {
            try {
                // A null LaunchInfo makes this line throw, and the catch logs it. Callers in this
                // class always set LaunchInfo before calling.
                if (!PRI_oTags.ContainsKey(oLaunchItem.LaunchInfo.Key)) {
                    // Handlers are wired only on first registration, which keeps each hover and
                    // press handler attached once per item.
                    WireEvents(oLaunchItem);
                    PRI_oTags.Add(oLaunchItem.LaunchInfo.Key, oLaunchItem);
                    PRI_oList.Add(oLaunchItem);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        public void WireEvents(LaunchItem oLaunchItem) {
            try {
                // These are added alongside the designer's own LblMouseEnter and LblMouseLeave
                // handlers. On labels that have both, each event runs both handlers.
                oLaunchItem.MouseEnter += oControl_MouseEnter;
                oLaunchItem.MouseLeave += oControl_MouseLeave;
                oLaunchItem.MouseDown += oControl_MouseDown;
                oLaunchItem.MouseUp += oControl_MouseUp;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        public void UnWireEvents(LaunchItem oLaunchItem) {
            try {
                oLaunchItem.MouseEnter -= oControl_MouseEnter;
                oLaunchItem.MouseLeave -= oControl_MouseLeave;
                oLaunchItem.MouseDown -= oControl_MouseDown;
                oLaunchItem.MouseUp -= oControl_MouseUp;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Draws bell-shaped vertical edge highlights on the selected icon. They are orange-red
        /// while a button is held or the menu is open, and yellow on plain hover.
        /// SetSigmaBellShape(0.5, 1) puts full colour at mid height, fading to transparent at the
        /// top and bottom.
        /// </summary>
        private void oControl_Paint(object oSender, PaintEventArgs oArgs) {
            try {
                LaunchItem oCnt = oSender as LaunchItem;

                // Only the selected item gets the highlight. Every other item paints without it,
                // so an item's Invalidate after it loses PRI_oSel clears its glow.
                if (oSender == PRI_oSel) {
                    // A 1 px wide strip running the full height of the item's left edge.
                    Rectangle oLeft = new Rectangle(oCnt.ClientRectangle.X, oCnt.ClientRectangle.Y, 1, oCnt.ClientRectangle.Height);
                    Rectangle oRight = new Rectangle(oCnt.ClientRectangle.Width - 1, 0, oCnt.ClientRectangle.Width - 1, oCnt.ClientRectangle.Height);
                    LinearGradientBrush oBrush;

                    Color currSelectionColor;
                    // Control.MouseButtons reads the live button state, so the colour reflects
                    // whether a button is held at the moment the item is painted.
                    if (MouseButtons == MouseButtons.Left || MouseButtons == MouseButtons.Right || PRI_oMnuCxt.Visible) {
                        currSelectionColor = Color.OrangeRed;
                    } else {
                        currSelectionColor = Color.Yellow;
                    }
                    // The vertical gradient runs from transparent at the top to the chosen colour
                    // at the bottom. The bell shape then moves the peak colour to the middle.
                    oBrush = new LinearGradientBrush(oLeft, Color.Transparent, currSelectionColor, LinearGradientMode.Vertical);
                    oBrush.SetSigmaBellShape(0.5f, 1.0f);
                    oArgs.Graphics.FillRectangle(oBrush, oLeft);
                    oBrush = new LinearGradientBrush(oRight, Color.Transparent, currSelectionColor, LinearGradientMode.Vertical);
                    oBrush.SetSigmaBellShape(0.5f, 1.0f);
                    oArgs.Graphics.FillRectangle(oBrush, oRight);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void oControl_MouseUp(object oSender, MouseEventArgs oArgs) {
            try {
                // The assignment sits inside the test. A sender that is not a LaunchItem sets
                // PRI_oSel to null and returns.
                if ((PRI_oSel = oSender as LaunchItem) == null) return;
                // The repaint after release switches the highlight from OrangeRed back to Yellow,
                // unless the menu is still open.
                PRI_oSel.Invalidate();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Decides whether a saved window may be deleted. Defaults never can and the user's own
        /// windows always can. IB windows need user type "2" and FCM windows need "1". Any other
        /// combination, or an exception, returns false.
        /// </summary>
        public static bool CanUpdateSvWindow(SettingsType oType) {
            try {
                // Checks are ordered so that Default and User are decided before the login's user
                // type is read.
                if (oType == SettingsType.Default) return false;
                if (oType == SettingsType.User) return true;
                // For example, an IB window opened by a user of type "3" reaches the final return
                // and cannot be deleted.
                if (oType == SettingsType.IB && AppMain.PUB_oLoginDetails.sUserType == "2") return true;
                if (oType == SettingsType.FCM && AppMain.PUB_oLoginDetails.sUserType == "1") return true;
                return false;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return false; }
        }
        /// <summary>
        /// The item under the pointer becomes selected and keeps its highlight while the menu is
        /// open. A right-click shows the full menu, and Delete plus its separator appear only if
        /// CanUpdateSvWindow allows it.
        /// </summary>
        private void oControl_MouseDown(object oSender, MouseEventArgs oArgs) {
            try {
                // A left-button press also ends up in this handler. It selects and marks the item,
                // but shows no menu.
                if ((PRI_oSel = oSender as LaunchItem) == null) return;

                PRI_oSel.IsSelected = true;
                // The flag is set on every press, not only on right-clicks. MouseLeave and
                // MnuClosed reset it.
                PRI_oSel.ContextMenuShown = true;
                PRI_oSel.Invalidate();

                if (oArgs.Button == MouseButtons.Right) {
                    PRI_oMnuReleased.Visible = true;
                    PRI_oMnuSep.Visible = true;
                    PRI_oMnuAttached.Visible = true;
                    PRI_oMnuSep2.Visible = true;
                    PRI_oMnuFindLast.Visible = true;
                    // The chained assignment gives the separator the same visibility as Delete, so
                    // no stray separator is left when Delete is hidden.
                    PRI_oMnuSep3.Visible = PRI_oMnuDelete.Visible = CanUpdateSvWindow(PRI_oSel.LaunchInfo.SettingsType);
                    PRI_oMnuSep4.Visible = true;
                    // Showing the menu against the item makes that item the menu's SourceControl.
                    // The Open, Find Last and Delete handlers read SourceControl to know which
                    // icon was clicked.
                    PRI_oMnuCxt.Show(PRI_oSel, PRI_oSel.PointToClient(Control.MousePosition));
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Ignored while the menu is open, so the highlight stays on the item the menu belongs to.
        /// MnuClosed clears it instead.
        /// </summary>
        private void oControl_MouseLeave(object oSender, EventArgs oArgs) {
            try {
                // This check comes before the sender is cast, so PRI_oSel keeps pointing at the
                // menu's item while the menu is open.
                if (PRI_oMnuCxt.Visible) return;
                if ((PRI_oSel =  oSender as LaunchItem) == null) return;

                PRI_oSel.IsSelected = false;
                PRI_oSel.ContextMenuShown = false;
                PRI_oSel.Invalidate();
                // Clearing after Invalidate is safe, because painting happens later, and by then
                // PRI_oSel is null and no highlight is drawn.
                PRI_oSel = null;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Clears the previous selection first, because its MouseLeave may have been skipped while
        /// the menu was open.
        /// </summary>
        private void oControl_MouseEnter(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oSel != null) {
                    LaunchItem oOld = PRI_oSel;
                    // PRI_oSel is cleared before the old item is invalidated, so the old item's
                    // repaint finds it is no longer selected and draws no glow.
                    PRI_oSel = null;
                    oOld.IsSelected = false;
                    oOld.ContextMenuShown = false;
                    oOld.Invalidate();
                }

                // A non-LaunchItem sender leaves nothing selected after the old item has been
                // cleared.
                if ((PRI_oSel = oSender as LaunchItem) == null) return;
                PRI_oSel.IsSelected = true;
                PRI_oSel.Invalidate();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Sizes the template label from screen DPI. At 96 DPI, 96 × 0.77 = 73.92 rounds to 74 and
        /// 96 × 0.8125 = 78, giving 74x78. At 144 DPI it gives 111x117. Errors are swallowed
        /// without logging.
        /// </summary>
        private void HandleDpi() {
            try {
                // CreateGraphics reports the DPI of the display the label is on.
                Graphics g = PRI_oLblActualOrders.CreateGraphics();

                float DPIWidth = g.DpiX;
                float DPIHeight = g.DpiY;

                // Math.Round with a digit count rounds a midpoint to the nearest even value, so a
                // product of exactly 74.5 would become 74.
                int iWidth = (int)Math.Round(DPIWidth * 0.77, 0);
                int iHeight = (int)Math.Round(DPIHeight * 0.8125, 0);
                PRI_oLblActualOrders.Size = new Size(iWidth, iHeight);

                g.Dispose();

            } catch { };
        }
        /// <summary>
        /// base.Dispose also runs in the catch, so base cleanup still happens if disposing the
        /// components throws.
        /// </summary>
        protected override void Dispose(bool bDisposing) {
            try {
                // Managed components are released only on an explicit Dispose, not on a finalizer
                // path where bDisposing is false.
                if (bDisposing) {
                    if (components != null) {
                        components.Dispose();
                    }
                }

                base.Dispose(bDisposing);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); base.Dispose(bDisposing); }
        }
        #region Designer Code
        /// <summary>
        /// Designer-generated setup. It creates every control, sets designer locations that
        /// AutoArrange later overrides for registered items, and wires the label clicks, menu
        /// events, FrmLoad and FrmVisibleChanged. The container panel's SizeChanged is not wired
        /// here; FrmLoad adds it.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchBar));
            this.PRI_oImLabel = new System.Windows.Forms.ImageList(this.components);
            this.PRI_oTip = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oPnlContain = new PanelWithBorder();
            this.PRI_oPnlPages = new System.Windows.Forms.Panel();
            this.PRI_oTbPages = new XPTabControl();
            this.PRI_oTbpAll = new System.Windows.Forms.TabPage();
            this.PRI_oTbpDefault = new System.Windows.Forms.TabPage();
            this.PRI_oTbpFCM = new System.Windows.Forms.TabPage();
            this.PRI_oTbpIB = new System.Windows.Forms.TabPage();
            this.PRI_oTbpUser = new System.Windows.Forms.TabPage();
            this.PRI_oPnlLaunchBar = new PanelWithBorder();
            this.PRI_oLblOrderFlow = new LaunchItem();
            this.PRI_oLblPerfHistory = new LaunchItem();
            this.PRI_oLblTradeCopier = new LaunchItem();
            this.PRI_oLblWidgets = new LaunchItem();
            this.PRI_oLblPerformance = new LaunchItem();
            this.PRI_oLblDripOrders = new LaunchItem();
            this.PRI_oLblCustomStrategies = new LaunchItem();
            this.PRI_oLblBinaryContracts = new LaunchItem();
            this.PRI_oLblIndexes = new LaunchItem();
            this.PRI_oLblSyntheticBoard = new LaunchItem();
            this.PRI_oLblActualOrders = new LaunchItem();
            this.PRI_oLblCharts = new LaunchItem();
            this.PRI_oLblTradeHistory = new LaunchItem();
            this.PRI_oLblEquityStrategy = new LaunchItem();
            this.PRI_oLblOrderHistory = new LaunchItem();
            this.PRI_oLblEquityOptions = new LaunchItem();
            this.PRI_oLblStrategyBoard = new LaunchItem();
            this.PRI_oLblFutureOptions = new LaunchItem();
            this.PRI_oLblRMS = new LaunchItem();
            this.PRI_oLblPerformanceAnalysis = new LaunchItem();
            this.PRI_oLblOrderBook = new LaunchItem();
            this.PRI_oLblQuoteBoard = new LaunchItem();
            this.PRI_oMnuCxt = new ContextMenuStripEx(this.components);
            this.PRI_oMnuReleased = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuAttached = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuFindLast = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuWindows = new System.Windows.Forms.ToolStripLabel();
            this.PRI_oMnuShowAll = new ToolStripRadioItem();
            this.PRI_oMnuShowDefault = new ToolStripRadioItem();
            this.PRI_oMnuShowFCM = new ToolStripRadioItem();
            this.PRI_oMnuShowIB = new ToolStripRadioItem();
            this.PRI_oMnuShowUser = new ToolStripRadioItem();
            this.PRI_oMnuSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.PRI_oMnuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.PRI_oMnuSortWindowType = new ToolStripRadioItem();
            this.PRI_oMnuSortSettingsType = new ToolStripRadioItem();
            this.PRI_oMnuSortName = new ToolStripRadioItem();
            this.PRI_oMnuSortDate = new ToolStripRadioItem();
            this.PRI_oLblFillHistory = new LaunchItem();
            this.PRI_oPnlContain.SuspendLayout();
            this.PRI_oPnlPages.SuspendLayout();
            this.PRI_oTbPages.SuspendLayout();
            this.PRI_oPnlLaunchBar.SuspendLayout();
            this.PRI_oMnuCxt.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oImLabel
            // 
            this.PRI_oImLabel.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImLabel.ImageStream")));
            this.PRI_oImLabel.TransparentColor = System.Drawing.Color.Transparent;
            this.PRI_oImLabel.Images.SetKeyName(0, "");
            this.PRI_oImLabel.Images.SetKeyName(1, "");
            this.PRI_oImLabel.Images.SetKeyName(2, "");
            this.PRI_oImLabel.Images.SetKeyName(3, "");
            this.PRI_oImLabel.Images.SetKeyName(4, "");
            this.PRI_oImLabel.Images.SetKeyName(5, "");
            this.PRI_oImLabel.Images.SetKeyName(6, "");
            this.PRI_oImLabel.Images.SetKeyName(7, "");
            this.PRI_oImLabel.Images.SetKeyName(8, "");
            this.PRI_oImLabel.Images.SetKeyName(9, "");
            // 
            // PRI_oTip
            // 
            this.PRI_oTip.AutoPopDelay = 10000;
            this.PRI_oTip.InitialDelay = 1;
            this.PRI_oTip.ReshowDelay = 100;
            // 
            // PRI_oPnlContain
            // 
            this.PRI_oPnlContain.Angle = 90;
            this.PRI_oPnlContain.BackColor = System.Drawing.Color.DimGray;
            this.PRI_oPnlContain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlContain.BellShape = false;
            this.PRI_oPnlContain.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlContain.Controls.Add(this.PRI_oPnlPages);
            this.PRI_oPnlContain.Controls.Add(this.PRI_oPnlLaunchBar);
            this.PRI_oPnlContain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlContain.GradientColor1 = System.Drawing.Color.DimGray;
            this.PRI_oPnlContain.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlContain.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlContain.ManualRepaint = true;
            this.PRI_oPnlContain.Name = "PRI_oPnlContain";
            this.PRI_oPnlContain.Size = new System.Drawing.Size(85, 1868);
            this.PRI_oPnlContain.TabIndex = 5;
            // 
            // PRI_oPnlPages
            // 
            this.PRI_oPnlPages.BackColor = System.Drawing.Color.Maroon;
            this.PRI_oPnlPages.Controls.Add(this.PRI_oTbPages);
            this.PRI_oPnlPages.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlPages.Name = "PRI_oPnlPages";
            this.PRI_oPnlPages.Size = new System.Drawing.Size(216, 25);
            this.PRI_oPnlPages.TabIndex = 22;
            this.PRI_oPnlPages.Visible = false;
            // 
            // PRI_oTbPages
            // 
            this.PRI_oTbPages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oTbPages.Controls.Add(this.PRI_oTbpAll);
            this.PRI_oTbPages.Controls.Add(this.PRI_oTbpDefault);
            this.PRI_oTbPages.Controls.Add(this.PRI_oTbpFCM);
            this.PRI_oTbPages.Controls.Add(this.PRI_oTbpIB);
            this.PRI_oTbPages.Controls.Add(this.PRI_oTbpUser);
            this.PRI_oTbPages.Location = new System.Drawing.Point(-1, 0);
            this.PRI_oTbPages.Name = "PRI_oTbPages";
            this.PRI_oTbPages.SelectedIndex = 0;
            this.PRI_oTbPages.Size = new System.Drawing.Size(243, 23);
            this.PRI_oTbPages.TabIndex = 21;
            this.PRI_oTbPages.SelectedIndexChanged += new System.EventHandler(this.TbPagesIndexChanged);
            // 
            // PRI_oTbpAll
            // 
            this.PRI_oTbpAll.Location = new System.Drawing.Point(4, 25);
            this.PRI_oTbpAll.Name = "PRI_oTbpAll";
            this.PRI_oTbpAll.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.PRI_oTbpAll.Size = new System.Drawing.Size(235, 0);
            this.PRI_oTbpAll.TabIndex = 4;
            this.PRI_oTbpAll.Text = "All";
            this.PRI_oTbpAll.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbpDefault
            // 
            this.PRI_oTbpDefault.Location = new System.Drawing.Point(4, 22);
            this.PRI_oTbpDefault.Name = "PRI_oTbpDefault";
            this.PRI_oTbpDefault.Padding = new System.Windows.Forms.Padding(3);
            this.PRI_oTbpDefault.Size = new System.Drawing.Size(235, 0);
            this.PRI_oTbpDefault.TabIndex = 0;
            this.PRI_oTbpDefault.Text = "Default";
            this.PRI_oTbpDefault.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbpFCM
            // 
            this.PRI_oTbpFCM.Location = new System.Drawing.Point(4, 22);
            this.PRI_oTbpFCM.Name = "PRI_oTbpFCM";
            this.PRI_oTbpFCM.Padding = new System.Windows.Forms.Padding(3);
            this.PRI_oTbpFCM.Size = new System.Drawing.Size(235, 0);
            this.PRI_oTbpFCM.TabIndex = 1;
            this.PRI_oTbpFCM.Text = "FCM";
            this.PRI_oTbpFCM.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbpIB
            // 
            this.PRI_oTbpIB.Location = new System.Drawing.Point(4, 22);
            this.PRI_oTbpIB.Name = "PRI_oTbpIB";
            this.PRI_oTbpIB.Size = new System.Drawing.Size(235, 0);
            this.PRI_oTbpIB.TabIndex = 2;
            this.PRI_oTbpIB.Text = "IB";
            this.PRI_oTbpIB.UseVisualStyleBackColor = true;
            // 
            // PRI_oTbpUser
            // 
            this.PRI_oTbpUser.Location = new System.Drawing.Point(4, 22);
            this.PRI_oTbpUser.Name = "PRI_oTbpUser";
            this.PRI_oTbpUser.Size = new System.Drawing.Size(235, 0);
            this.PRI_oTbpUser.TabIndex = 3;
            this.PRI_oTbpUser.Text = "User";
            this.PRI_oTbpUser.UseVisualStyleBackColor = true;
            // 
            // PRI_oPnlLaunchBar
            // 
            this.PRI_oPnlLaunchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oPnlLaunchBar.Angle = 45;
            this.PRI_oPnlLaunchBar.AutoScroll = true;
            this.PRI_oPnlLaunchBar.BackColor = System.Drawing.Color.DimGray;
            this.PRI_oPnlLaunchBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlLaunchBar.BackgroundImage")));
            this.PRI_oPnlLaunchBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlLaunchBar.BellShape = false;
            this.PRI_oPnlLaunchBar.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblFillHistory);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblOrderFlow);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblPerfHistory);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblTradeCopier);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblWidgets);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblPerformance);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblDripOrders);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblCustomStrategies);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblBinaryContracts);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblIndexes);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblSyntheticBoard);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblActualOrders);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblCharts);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblTradeHistory);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblEquityStrategy);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblOrderHistory);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblEquityOptions);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblStrategyBoard);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblFutureOptions);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblRMS);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblPerformanceAnalysis);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblOrderBook);
            this.PRI_oPnlLaunchBar.Controls.Add(this.PRI_oLblQuoteBoard);
            this.PRI_oPnlLaunchBar.GradientColor1 = System.Drawing.Color.DimGray;
            this.PRI_oPnlLaunchBar.GradientColor2 = System.Drawing.Color.Black;
            this.PRI_oPnlLaunchBar.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlLaunchBar.ManualRepaint = true;
            this.PRI_oPnlLaunchBar.Name = "PRI_oPnlLaunchBar";
            this.PRI_oPnlLaunchBar.Size = new System.Drawing.Size(85, 1868);
            this.PRI_oPnlLaunchBar.TabIndex = 4;
            this.PRI_oPnlLaunchBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlLaunchMouseDown);
            // 
            // PRI_oLblOrderFlow
            // 
            this.PRI_oLblOrderFlow.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblOrderFlow.ContextMenuShown = false;
            this.PRI_oLblOrderFlow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblOrderFlow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderFlow.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblOrderFlow.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblOrderFlow.Image")));
            this.PRI_oLblOrderFlow.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblOrderFlow.IsSelected = false;
            this.PRI_oLblOrderFlow.LaunchInfo = null;
            this.PRI_oLblOrderFlow.Location = new System.Drawing.Point(4, 1696);
            this.PRI_oLblOrderFlow.Name = "PRI_oLblOrderFlow";
            this.PRI_oLblOrderFlow.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblOrderFlow.TabIndex = 21;
            this.PRI_oLblOrderFlow.Text = "Order Flow";
            this.PRI_oLblOrderFlow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblOrderFlow.UseMnemonic = false;
            this.PRI_oLblOrderFlow.Visible = false;
            this.PRI_oLblOrderFlow.Click += new System.EventHandler(this.LblOrderFlowClick);
            // 
            // PRI_oLblPerfHistory
            // 
            this.PRI_oLblPerfHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerfHistory.ContextMenuShown = false;
            this.PRI_oLblPerfHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblPerfHistory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblPerfHistory.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPerfHistory.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblPerfHistory.Image")));
            this.PRI_oLblPerfHistory.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblPerfHistory.IsSelected = false;
            this.PRI_oLblPerfHistory.LaunchInfo = null;
            this.PRI_oLblPerfHistory.Location = new System.Drawing.Point(3, 658);
            this.PRI_oLblPerfHistory.Name = "PRI_oLblPerfHistory";
            this.PRI_oLblPerfHistory.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblPerfHistory.TabIndex = 20;
            this.PRI_oLblPerfHistory.Text = "Performance History";
            this.PRI_oLblPerfHistory.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblPerfHistory.UseMnemonic = false;
            this.PRI_oLblPerfHistory.Visible = false;
            this.PRI_oLblPerfHistory.Click += new System.EventHandler(this.LblPerfHistoryClick);
            this.PRI_oLblPerfHistory.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblPerfHistory.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblPerfHistory.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblTradeCopier
            // 
            this.PRI_oLblTradeCopier.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTradeCopier.ContextMenuShown = false;
            this.PRI_oLblTradeCopier.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblTradeCopier.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblTradeCopier.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTradeCopier.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblTradeCopier.Image")));
            this.PRI_oLblTradeCopier.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblTradeCopier.IsSelected = false;
            this.PRI_oLblTradeCopier.LaunchInfo = null;
            this.PRI_oLblTradeCopier.Location = new System.Drawing.Point(4, 1614);
            this.PRI_oLblTradeCopier.Name = "PRI_oLblTradeCopier";
            this.PRI_oLblTradeCopier.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblTradeCopier.TabIndex = 19;
            this.PRI_oLblTradeCopier.Text = "Trade Copier";
            this.PRI_oLblTradeCopier.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblTradeCopier.UseMnemonic = false;
            this.PRI_oLblTradeCopier.Visible = false;
            this.PRI_oLblTradeCopier.Click += new System.EventHandler(this.LblTradeCopierClick);
            // 
            // PRI_oLblWidgets
            // 
            this.PRI_oLblWidgets.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblWidgets.ContextMenuShown = false;
            this.PRI_oLblWidgets.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblWidgets.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblWidgets.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblWidgets.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblWidgets.Image")));
            this.PRI_oLblWidgets.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblWidgets.IsSelected = false;
            this.PRI_oLblWidgets.LaunchInfo = null;
            this.PRI_oLblWidgets.Location = new System.Drawing.Point(3, 1533);
            this.PRI_oLblWidgets.Name = "PRI_oLblWidgets";
            this.PRI_oLblWidgets.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblWidgets.TabIndex = 18;
            this.PRI_oLblWidgets.Text = "3rd Party Widgets";
            this.PRI_oLblWidgets.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblWidgets.UseMnemonic = false;
            this.PRI_oLblWidgets.Visible = false;
            this.PRI_oLblWidgets.Click += new System.EventHandler(this.LblWidgetsClick);
            // 
            // PRI_oLblPerformance
            // 
            this.PRI_oLblPerformance.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerformance.ContextMenuShown = false;
            this.PRI_oLblPerformance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblPerformance.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblPerformance.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPerformance.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblPerformance.Image")));
            this.PRI_oLblPerformance.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblPerformance.IsSelected = false;
            this.PRI_oLblPerformance.LaunchInfo = null;
            this.PRI_oLblPerformance.Location = new System.Drawing.Point(4, 182);
            this.PRI_oLblPerformance.Name = "PRI_oLblPerformance";
            this.PRI_oLblPerformance.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblPerformance.TabIndex = 17;
            this.PRI_oLblPerformance.Text = "Performance";
            this.PRI_oLblPerformance.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblPerformance.UseMnemonic = false;
            this.PRI_oLblPerformance.Visible = false;
            this.PRI_oLblPerformance.Click += new System.EventHandler(this.LblPerformanceClick);
            // 
            // PRI_oLblDripOrders
            // 
            this.PRI_oLblDripOrders.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblDripOrders.ContextMenuShown = false;
            this.PRI_oLblDripOrders.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblDripOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblDripOrders.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblDripOrders.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblDripOrders.Image")));
            this.PRI_oLblDripOrders.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblDripOrders.IsSelected = false;
            this.PRI_oLblDripOrders.LaunchInfo = null;
            this.PRI_oLblDripOrders.Location = new System.Drawing.Point(2, 419);
            this.PRI_oLblDripOrders.Name = "PRI_oLblDripOrders";
            this.PRI_oLblDripOrders.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblDripOrders.TabIndex = 16;
            this.PRI_oLblDripOrders.Text = "Drip Orders";
            this.PRI_oLblDripOrders.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblDripOrders.UseMnemonic = false;
            this.PRI_oLblDripOrders.Click += new System.EventHandler(this.LblDripOrdersClick);
            // 
            // PRI_oLblCustomStrategies
            // 
            this.PRI_oLblCustomStrategies.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCustomStrategies.ContextMenuShown = false;
            this.PRI_oLblCustomStrategies.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblCustomStrategies.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCustomStrategies.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblCustomStrategies.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblCustomStrategies.Image")));
            this.PRI_oLblCustomStrategies.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblCustomStrategies.IsSelected = false;
            this.PRI_oLblCustomStrategies.LaunchInfo = null;
            this.PRI_oLblCustomStrategies.Location = new System.Drawing.Point(3, 978);
            this.PRI_oLblCustomStrategies.Name = "PRI_oLblCustomStrategies";
            this.PRI_oLblCustomStrategies.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblCustomStrategies.TabIndex = 15;
            this.PRI_oLblCustomStrategies.Text = "Synthetic Options Strategies";
            this.PRI_oLblCustomStrategies.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblCustomStrategies.UseMnemonic = false;
            this.PRI_oLblCustomStrategies.Visible = false;
            this.PRI_oLblCustomStrategies.Click += new System.EventHandler(this.LblCustomStrategyClick);
            // 
            // PRI_oLblBinaryContracts
            // 
            this.PRI_oLblBinaryContracts.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBinaryContracts.ContextMenuShown = false;
            this.PRI_oLblBinaryContracts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblBinaryContracts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblBinaryContracts.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblBinaryContracts.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblBinaryContracts.Image")));
            this.PRI_oLblBinaryContracts.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblBinaryContracts.IsSelected = false;
            this.PRI_oLblBinaryContracts.LaunchInfo = null;
            this.PRI_oLblBinaryContracts.Location = new System.Drawing.Point(3, 899);
            this.PRI_oLblBinaryContracts.Name = "PRI_oLblBinaryContracts";
            this.PRI_oLblBinaryContracts.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblBinaryContracts.TabIndex = 8;
            this.PRI_oLblBinaryContracts.Text = "Binary Contracts";
            this.PRI_oLblBinaryContracts.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblBinaryContracts.UseMnemonic = false;
            this.PRI_oLblBinaryContracts.Click += new System.EventHandler(this.LblBinaryContractsClick);
            // 
            // PRI_oLblIndexes
            // 
            this.PRI_oLblIndexes.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblIndexes.ContextMenuShown = false;
            this.PRI_oLblIndexes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblIndexes.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblIndexes.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblIndexes.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblIndexes.Image")));
            this.PRI_oLblIndexes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblIndexes.IsSelected = false;
            this.PRI_oLblIndexes.LaunchInfo = null;
            this.PRI_oLblIndexes.Location = new System.Drawing.Point(3, 1452);
            this.PRI_oLblIndexes.Name = "PRI_oLblIndexes";
            this.PRI_oLblIndexes.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblIndexes.TabIndex = 14;
            this.PRI_oLblIndexes.Text = "Indexes";
            this.PRI_oLblIndexes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblIndexes.UseMnemonic = false;
            this.PRI_oLblIndexes.Visible = false;
            this.PRI_oLblIndexes.Click += new System.EventHandler(this.LblIndexesClick);
            // 
            // PRI_oLblSyntheticBoard
            // 
            this.PRI_oLblSyntheticBoard.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblSyntheticBoard.ContextMenuShown = false;
            this.PRI_oLblSyntheticBoard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblSyntheticBoard.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblSyntheticBoard.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblSyntheticBoard.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblSyntheticBoard.Image")));
            this.PRI_oLblSyntheticBoard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblSyntheticBoard.IsSelected = false;
            this.PRI_oLblSyntheticBoard.LaunchInfo = null;
            this.PRI_oLblSyntheticBoard.Location = new System.Drawing.Point(3, 1215);
            this.PRI_oLblSyntheticBoard.Name = "PRI_oLblSyntheticBoard";
            this.PRI_oLblSyntheticBoard.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblSyntheticBoard.TabIndex = 11;
            this.PRI_oLblSyntheticBoard.Text = "Synthetic Board";
            this.PRI_oLblSyntheticBoard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblSyntheticBoard.UseMnemonic = false;
            this.PRI_oLblSyntheticBoard.Click += new System.EventHandler(this.LblSyntheticBoardClick);
            // 
            // PRI_oLblActualOrders
            // 
            this.PRI_oLblActualOrders.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblActualOrders.ContextMenuShown = false;
            this.PRI_oLblActualOrders.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblActualOrders.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblActualOrders.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblActualOrders.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblActualOrders.Image")));
            this.PRI_oLblActualOrders.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblActualOrders.IsSelected = false;
            this.PRI_oLblActualOrders.LaunchInfo = null;
            this.PRI_oLblActualOrders.Location = new System.Drawing.Point(3, 24);
            this.PRI_oLblActualOrders.Name = "PRI_oLblActualOrders";
            this.PRI_oLblActualOrders.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblActualOrders.TabIndex = 0;
            this.PRI_oLblActualOrders.Text = "Recent Orders";
            this.PRI_oLblActualOrders.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblActualOrders.UseMnemonic = false;
            this.PRI_oLblActualOrders.Click += new System.EventHandler(this.LblActualOrdersClick);
            this.PRI_oLblActualOrders.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblActualOrders.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblActualOrders.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblCharts
            // 
            this.PRI_oLblCharts.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblCharts.ContextMenuShown = false;
            this.PRI_oLblCharts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblCharts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCharts.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblCharts.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblCharts.Image")));
            this.PRI_oLblCharts.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblCharts.IsSelected = false;
            this.PRI_oLblCharts.LaunchInfo = null;
            this.PRI_oLblCharts.Location = new System.Drawing.Point(3, 1373);
            this.PRI_oLblCharts.Name = "PRI_oLblCharts";
            this.PRI_oLblCharts.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblCharts.TabIndex = 13;
            this.PRI_oLblCharts.Text = "Charts";
            this.PRI_oLblCharts.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblCharts.UseMnemonic = false;
            this.PRI_oLblCharts.Visible = false;
            this.PRI_oLblCharts.Click += new System.EventHandler(this.LblChartsClick);
            // 
            // PRI_oLblTradeHistory
            // 
            this.PRI_oLblTradeHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTradeHistory.ContextMenuShown = false;
            this.PRI_oLblTradeHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblTradeHistory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblTradeHistory.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTradeHistory.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblTradeHistory.Image")));
            this.PRI_oLblTradeHistory.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblTradeHistory.IsSelected = false;
            this.PRI_oLblTradeHistory.LaunchInfo = null;
            this.PRI_oLblTradeHistory.Location = new System.Drawing.Point(3, 1294);
            this.PRI_oLblTradeHistory.Name = "PRI_oLblTradeHistory";
            this.PRI_oLblTradeHistory.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblTradeHistory.TabIndex = 12;
            this.PRI_oLblTradeHistory.Text = "Market Data Trade History";
            this.PRI_oLblTradeHistory.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblTradeHistory.UseMnemonic = false;
            this.PRI_oLblTradeHistory.Click += new System.EventHandler(this.LblTradeHistoryClick);
            // 
            // PRI_oLblEquityStrategy
            // 
            this.PRI_oLblEquityStrategy.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblEquityStrategy.ContextMenuShown = false;
            this.PRI_oLblEquityStrategy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblEquityStrategy.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblEquityStrategy.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblEquityStrategy.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblEquityStrategy.Image")));
            this.PRI_oLblEquityStrategy.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblEquityStrategy.IsSelected = false;
            this.PRI_oLblEquityStrategy.LaunchInfo = null;
            this.PRI_oLblEquityStrategy.Location = new System.Drawing.Point(3, 1136);
            this.PRI_oLblEquityStrategy.Name = "PRI_oLblEquityStrategy";
            this.PRI_oLblEquityStrategy.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblEquityStrategy.TabIndex = 10;
            this.PRI_oLblEquityStrategy.Text = "Equity Option Strategies";
            this.PRI_oLblEquityStrategy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblEquityStrategy.UseMnemonic = false;
            this.PRI_oLblEquityStrategy.Visible = false;
            this.PRI_oLblEquityStrategy.Click += new System.EventHandler(this.LblEquityStrategyClick);
            // 
            // PRI_oLblOrderHistory
            // 
            this.PRI_oLblOrderHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblOrderHistory.ContextMenuShown = false;
            this.PRI_oLblOrderHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblOrderHistory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderHistory.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblOrderHistory.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblOrderHistory.Image")));
            this.PRI_oLblOrderHistory.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblOrderHistory.IsSelected = false;
            this.PRI_oLblOrderHistory.LaunchInfo = null;
            this.PRI_oLblOrderHistory.Location = new System.Drawing.Point(3, 577);
            this.PRI_oLblOrderHistory.Name = "PRI_oLblOrderHistory";
            this.PRI_oLblOrderHistory.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblOrderHistory.TabIndex = 5;
            this.PRI_oLblOrderHistory.Text = "Order History";
            this.PRI_oLblOrderHistory.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblOrderHistory.UseMnemonic = false;
            this.PRI_oLblOrderHistory.Click += new System.EventHandler(this.LblOrderHistoryClick);
            this.PRI_oLblOrderHistory.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblOrderHistory.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblOrderHistory.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblEquityOptions
            // 
            this.PRI_oLblEquityOptions.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblEquityOptions.ContextMenuShown = false;
            this.PRI_oLblEquityOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblEquityOptions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblEquityOptions.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblEquityOptions.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblEquityOptions.Image")));
            this.PRI_oLblEquityOptions.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblEquityOptions.IsSelected = false;
            this.PRI_oLblEquityOptions.LaunchInfo = null;
            this.PRI_oLblEquityOptions.Location = new System.Drawing.Point(3, 739);
            this.PRI_oLblEquityOptions.Name = "PRI_oLblEquityOptions";
            this.PRI_oLblEquityOptions.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblEquityOptions.TabIndex = 6;
            this.PRI_oLblEquityOptions.Text = "Options Board";
            this.PRI_oLblEquityOptions.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblEquityOptions.UseMnemonic = false;
            this.PRI_oLblEquityOptions.Click += new System.EventHandler(this.LblEquityOptionsClick);
            // 
            // PRI_oLblStrategyBoard
            // 
            this.PRI_oLblStrategyBoard.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblStrategyBoard.ContextMenuShown = false;
            this.PRI_oLblStrategyBoard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblStrategyBoard.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblStrategyBoard.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblStrategyBoard.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblStrategyBoard.Image")));
            this.PRI_oLblStrategyBoard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblStrategyBoard.IsSelected = false;
            this.PRI_oLblStrategyBoard.LaunchInfo = null;
            this.PRI_oLblStrategyBoard.Location = new System.Drawing.Point(3, 1057);
            this.PRI_oLblStrategyBoard.Name = "PRI_oLblStrategyBoard";
            this.PRI_oLblStrategyBoard.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblStrategyBoard.TabIndex = 9;
            this.PRI_oLblStrategyBoard.Text = "Future Strategies";
            this.PRI_oLblStrategyBoard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblStrategyBoard.UseMnemonic = false;
            this.PRI_oLblStrategyBoard.Click += new System.EventHandler(this.LblStrategyBoardClick);
            // 
            // PRI_oLblFutureOptions
            // 
            this.PRI_oLblFutureOptions.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblFutureOptions.ContextMenuShown = false;
            this.PRI_oLblFutureOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblFutureOptions.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblFutureOptions.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblFutureOptions.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblFutureOptions.Image")));
            this.PRI_oLblFutureOptions.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblFutureOptions.IsSelected = false;
            this.PRI_oLblFutureOptions.LaunchInfo = null;
            this.PRI_oLblFutureOptions.Location = new System.Drawing.Point(3, 820);
            this.PRI_oLblFutureOptions.Name = "PRI_oLblFutureOptions";
            this.PRI_oLblFutureOptions.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblFutureOptions.TabIndex = 7;
            this.PRI_oLblFutureOptions.Text = "Future Options";
            this.PRI_oLblFutureOptions.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblFutureOptions.UseMnemonic = false;
            this.PRI_oLblFutureOptions.Click += new System.EventHandler(this.LblFutureOptionsClick);
            // 
            // PRI_oLblRMS
            // 
            this.PRI_oLblRMS.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblRMS.ContextMenuShown = false;
            this.PRI_oLblRMS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblRMS.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblRMS.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblRMS.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblRMS.Image")));
            this.PRI_oLblRMS.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblRMS.IsSelected = false;
            this.PRI_oLblRMS.LaunchInfo = null;
            this.PRI_oLblRMS.Location = new System.Drawing.Point(3, 498);
            this.PRI_oLblRMS.Name = "PRI_oLblRMS";
            this.PRI_oLblRMS.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblRMS.TabIndex = 4;
            this.PRI_oLblRMS.Text = "FCM Dashboard";
            this.PRI_oLblRMS.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblRMS.UseMnemonic = false;
            this.PRI_oLblRMS.Click += new System.EventHandler(this.LblRMSClick);
            this.PRI_oLblRMS.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblRMS.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblRMS.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblPerformanceAnalysis
            // 
            this.PRI_oLblPerformanceAnalysis.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblPerformanceAnalysis.ContextMenuShown = false;
            this.PRI_oLblPerformanceAnalysis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblPerformanceAnalysis.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblPerformanceAnalysis.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblPerformanceAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblPerformanceAnalysis.Image")));
            this.PRI_oLblPerformanceAnalysis.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblPerformanceAnalysis.IsSelected = false;
            this.PRI_oLblPerformanceAnalysis.LaunchInfo = null;
            this.PRI_oLblPerformanceAnalysis.Location = new System.Drawing.Point(3, 103);
            this.PRI_oLblPerformanceAnalysis.Name = "PRI_oLblPerformanceAnalysis";
            this.PRI_oLblPerformanceAnalysis.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblPerformanceAnalysis.TabIndex = 1;
            this.PRI_oLblPerformanceAnalysis.Text = "Positions";
            this.PRI_oLblPerformanceAnalysis.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblPerformanceAnalysis.UseMnemonic = false;
            this.PRI_oLblPerformanceAnalysis.Click += new System.EventHandler(this.LblPerformanceAnalysisClick);
            this.PRI_oLblPerformanceAnalysis.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblPerformanceAnalysis.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblPerformanceAnalysis.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblOrderBook
            // 
            this.PRI_oLblOrderBook.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblOrderBook.ContextMenuShown = false;
            this.PRI_oLblOrderBook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblOrderBook.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOrderBook.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblOrderBook.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblOrderBook.Image")));
            this.PRI_oLblOrderBook.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblOrderBook.IsSelected = false;
            this.PRI_oLblOrderBook.LaunchInfo = null;
            this.PRI_oLblOrderBook.Location = new System.Drawing.Point(3, 340);
            this.PRI_oLblOrderBook.Name = "PRI_oLblOrderBook";
            this.PRI_oLblOrderBook.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblOrderBook.TabIndex = 3;
            this.PRI_oLblOrderBook.Text = "Order Book";
            this.PRI_oLblOrderBook.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblOrderBook.UseMnemonic = false;
            this.PRI_oLblOrderBook.Click += new System.EventHandler(this.LblOrderBookClick);
            this.PRI_oLblOrderBook.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblOrderBook.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblOrderBook.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oLblQuoteBoard
            // 
            this.PRI_oLblQuoteBoard.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblQuoteBoard.ContextMenuShown = false;
            this.PRI_oLblQuoteBoard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblQuoteBoard.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblQuoteBoard.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblQuoteBoard.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblQuoteBoard.Image")));
            this.PRI_oLblQuoteBoard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblQuoteBoard.IsSelected = false;
            this.PRI_oLblQuoteBoard.LaunchInfo = null;
            this.PRI_oLblQuoteBoard.Location = new System.Drawing.Point(3, 261);
            this.PRI_oLblQuoteBoard.Name = "PRI_oLblQuoteBoard";
            this.PRI_oLblQuoteBoard.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblQuoteBoard.TabIndex = 2;
            this.PRI_oLblQuoteBoard.Text = "Quote Board";
            this.PRI_oLblQuoteBoard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblQuoteBoard.UseMnemonic = false;
            this.PRI_oLblQuoteBoard.Click += new System.EventHandler(this.LblQuoteBoardClick);
            this.PRI_oLblQuoteBoard.MouseEnter += new System.EventHandler(this.LblMouseEnter);
            this.PRI_oLblQuoteBoard.MouseLeave += new System.EventHandler(this.LblMouseLeave);
            this.PRI_oLblQuoteBoard.MouseHover += new System.EventHandler(this.LblMouseHover);
            // 
            // PRI_oMnuCxt
            // 
            this.PRI_oMnuCxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuReleased,
            this.PRI_oMnuSep,
            this.PRI_oMnuAttached,
            this.PRI_oMnuSep2,
            this.PRI_oMnuFindLast,
            this.PRI_oMnuSep3,
            this.PRI_oMnuDelete,
            this.PRI_oMnuSep4,
            this.PRI_oMnuWindows,
            this.PRI_oMnuShowAll,
            this.PRI_oMnuShowDefault,
            this.PRI_oMnuShowFCM,
            this.PRI_oMnuShowIB,
            this.PRI_oMnuShowUser,
            this.PRI_oMnuSep5,
            this.PRI_oMnuSort});
            this.PRI_oMnuCxt.Name = "PRI_oMnuCxt";
            this.PRI_oMnuCxt.Size = new System.Drawing.Size(180, 273);
            this.PRI_oMnuCxt.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.MnuClosed);
            // 
            // PRI_oMnuReleased
            // 
            this.PRI_oMnuReleased.Name = "PRI_oMnuReleased";
            this.PRI_oMnuReleased.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuReleased.Text = "Open Released";
            this.PRI_oMnuReleased.Click += new System.EventHandler(this.MnuOpenReleasedClick);
            // 
            // PRI_oMnuSep
            // 
            this.PRI_oMnuSep.Name = "PRI_oMnuSep";
            this.PRI_oMnuSep.Size = new System.Drawing.Size(176, 6);
            // 
            // PRI_oMnuAttached
            // 
            this.PRI_oMnuAttached.Name = "PRI_oMnuAttached";
            this.PRI_oMnuAttached.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuAttached.Text = "Open Attached";
            this.PRI_oMnuAttached.Click += new System.EventHandler(this.MnuOpenAttachedClick);
            // 
            // PRI_oMnuSep2
            // 
            this.PRI_oMnuSep2.Name = "PRI_oMnuSep2";
            this.PRI_oMnuSep2.Size = new System.Drawing.Size(176, 6);
            // 
            // PRI_oMnuFindLast
            // 
            this.PRI_oMnuFindLast.Name = "PRI_oMnuFindLast";
            this.PRI_oMnuFindLast.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuFindLast.Text = "Find  Last";
            this.PRI_oMnuFindLast.Click += new System.EventHandler(this.MnuFindLastClick);
            // 
            // PRI_oMnuSep3
            // 
            this.PRI_oMnuSep3.Name = "PRI_oMnuSep3";
            this.PRI_oMnuSep3.Size = new System.Drawing.Size(176, 6);
            // 
            // PRI_oMnuDelete
            // 
            this.PRI_oMnuDelete.Name = "PRI_oMnuDelete";
            this.PRI_oMnuDelete.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuDelete.Text = "Delete";
            this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
            // 
            // PRI_oMnuSep4
            // 
            this.PRI_oMnuSep4.Name = "PRI_oMnuSep4";
            this.PRI_oMnuSep4.Size = new System.Drawing.Size(176, 6);
            // 
            // PRI_oMnuWindows
            // 
            this.PRI_oMnuWindows.Enabled = false;
            this.PRI_oMnuWindows.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oMnuWindows.ForeColor = System.Drawing.Color.DimGray;
            this.PRI_oMnuWindows.Name = "PRI_oMnuWindows";
            this.PRI_oMnuWindows.Size = new System.Drawing.Size(79, 16);
            this.PRI_oMnuWindows.Text = "         Windows";
            this.PRI_oMnuWindows.Visible = false;
            // 
            // PRI_oMnuShowAll
            // 
            this.PRI_oMnuShowAll.Checked = true;
            this.PRI_oMnuShowAll.CheckOnClick = true;
            this.PRI_oMnuShowAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PRI_oMnuShowAll.Name = "PRI_oMnuShowAll";
            this.PRI_oMnuShowAll.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuShowAll.Text = "All Windows";
            this.PRI_oMnuShowAll.Click += new System.EventHandler(this.MnuShowIconsClicked);
            // 
            // PRI_oMnuShowDefault
            // 
            this.PRI_oMnuShowDefault.CheckOnClick = true;
            this.PRI_oMnuShowDefault.Name = "PRI_oMnuShowDefault";
            this.PRI_oMnuShowDefault.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuShowDefault.Text = "Default Windows";
            this.PRI_oMnuShowDefault.Click += new System.EventHandler(this.MnuShowIconsClicked);
            // 
            // PRI_oMnuShowFCM
            // 
            this.PRI_oMnuShowFCM.CheckOnClick = true;
            this.PRI_oMnuShowFCM.Name = "PRI_oMnuShowFCM";
            this.PRI_oMnuShowFCM.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuShowFCM.Text = "FCM/B-D  Windows";
            this.PRI_oMnuShowFCM.Click += new System.EventHandler(this.MnuShowIconsClicked);
            // 
            // PRI_oMnuShowIB
            // 
            this.PRI_oMnuShowIB.CheckOnClick = true;
            this.PRI_oMnuShowIB.Name = "PRI_oMnuShowIB";
            this.PRI_oMnuShowIB.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuShowIB.Text = "IB  Windows";
            this.PRI_oMnuShowIB.Click += new System.EventHandler(this.MnuShowIconsClicked);
            // 
            // PRI_oMnuShowUser
            // 
            this.PRI_oMnuShowUser.CheckOnClick = true;
            this.PRI_oMnuShowUser.Name = "PRI_oMnuShowUser";
            this.PRI_oMnuShowUser.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuShowUser.Text = "My  Windows";
            this.PRI_oMnuShowUser.Click += new System.EventHandler(this.MnuShowIconsClicked);
            // 
            // PRI_oMnuSep5
            // 
            this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
            this.PRI_oMnuSep5.Size = new System.Drawing.Size(176, 6);
            // 
            // PRI_oMnuSort
            // 
            this.PRI_oMnuSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuSortWindowType,
            this.PRI_oMnuSortSettingsType,
            this.PRI_oMnuSortName,
            this.PRI_oMnuSortDate});
            this.PRI_oMnuSort.Name = "PRI_oMnuSort";
            this.PRI_oMnuSort.Size = new System.Drawing.Size(179, 22);
            this.PRI_oMnuSort.Text = "Sort by";
            // 
            // PRI_oMnuSortWindowType
            // 
            this.PRI_oMnuSortWindowType.CheckOnClick = true;
            this.PRI_oMnuSortWindowType.Name = "PRI_oMnuSortWindowType";
            this.PRI_oMnuSortWindowType.Size = new System.Drawing.Size(259, 22);
            this.PRI_oMnuSortWindowType.Text = "Window type";
            this.PRI_oMnuSortWindowType.Click += new System.EventHandler(this.MnuSortClicked);
            // 
            // PRI_oMnuSortSettingsType
            // 
            this.PRI_oMnuSortSettingsType.CheckOnClick = true;
            this.PRI_oMnuSortSettingsType.Name = "PRI_oMnuSortSettingsType";
            this.PRI_oMnuSortSettingsType.Size = new System.Drawing.Size(259, 22);
            this.PRI_oMnuSortSettingsType.Text = "Default, FCM/B-D, IB, My Windows";
            this.PRI_oMnuSortSettingsType.Click += new System.EventHandler(this.MnuSortClicked);
            // 
            // PRI_oMnuSortName
            // 
            this.PRI_oMnuSortName.CheckOnClick = true;
            this.PRI_oMnuSortName.Name = "PRI_oMnuSortName";
            this.PRI_oMnuSortName.Size = new System.Drawing.Size(259, 22);
            this.PRI_oMnuSortName.Text = "Name";
            this.PRI_oMnuSortName.Click += new System.EventHandler(this.MnuSortClicked);
            // 
            // PRI_oMnuSortDate
            // 
            this.PRI_oMnuSortDate.CheckOnClick = true;
            this.PRI_oMnuSortDate.Name = "PRI_oMnuSortDate";
            this.PRI_oMnuSortDate.Size = new System.Drawing.Size(259, 22);
            this.PRI_oMnuSortDate.Text = "Date created";
            this.PRI_oMnuSortDate.Click += new System.EventHandler(this.MnuSortClicked);
            // 
            // PRI_oLblFillHistory
            // 
            this.PRI_oLblFillHistory.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblFillHistory.ContextMenuShown = false;
            this.PRI_oLblFillHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblFillHistory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblFillHistory.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblFillHistory.Image = ((System.Drawing.Image)(resources.GetObject("PRI_oLblFillHistory.Image")));
            this.PRI_oLblFillHistory.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PRI_oLblFillHistory.IsSelected = false;
            this.PRI_oLblFillHistory.LaunchInfo = null;
            this.PRI_oLblFillHistory.Location = new System.Drawing.Point(4, 1778);
            this.PRI_oLblFillHistory.Name = "PRI_oLblFillHistory";
            this.PRI_oLblFillHistory.Size = new System.Drawing.Size(77, 77);
            this.PRI_oLblFillHistory.TabIndex = 22;
            this.PRI_oLblFillHistory.Text = "Fill History";
            this.PRI_oLblFillHistory.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PRI_oLblFillHistory.UseMnemonic = false;
            this.PRI_oLblFillHistory.Visible = false;
            this.PRI_oLblFillHistory.Click += new System.EventHandler(this.LblFillHistoryClick);
            // 
            // LaunchBar
            // 
            this.BackColor = System.Drawing.Color.DimGray;
            this.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.PRI_oPnlContain);
            this.FloatingWindowBounds = new System.Drawing.Rectangle(0, 0, 82, 514);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.Name = "LaunchBar";
            this.Size = new System.Drawing.Size(85, 1868);
            this.State = ((Xceed.DockingWindows.ToolWindowState)(Xceed.DockingWindows.ToolWindowState.Docked));
            this.Text = "Launch";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.VisibleChanged += new System.EventHandler(this.FrmVisibleChanged);
            this.PRI_oPnlContain.ResumeLayout(false);
            this.PRI_oPnlPages.ResumeLayout(false);
            this.PRI_oTbPages.ResumeLayout(false);
            this.PRI_oPnlLaunchBar.ResumeLayout(false);
            this.PRI_oMnuCxt.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Each built-in label opens a new window on every click. The menu guard stops a
        /// right-click release from also opening one.
        /// </summary>
        private void LblActualOrdersClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                // Each click creates a new, separate window. Clicking again never reuses one that
                // is already open; Find Last in the menu does that.
                ActualOrders oSavable = new ActualOrders();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblPerformanceAnalysisClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                PerformanceAnalysis oForm = new PerformanceAnalysis();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblPerformanceClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                Performance oForm = new Performance();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblQuoteBoardClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                QuoteBoard oForm = new QuoteBoard();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Passes this window itself to the base DockTo overload that takes a window and a
        /// position.
        /// </summary>
        public void DockTo(Xceed.DockingWindows.DockPosition oDock) {
            try {
                base.DockTo(this, oDock);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblMouseHover(object oSender, EventArgs oArgs) {
        }
        /// <summary>
        /// Keeps the main frame's menu in step with this window's visibility. It is skipped while
        /// the main frame does not exist yet.
        /// </summary>
        protected void FrmVisibleChanged(object oSender, EventArgs oArgs) {
            try {
                // VisibleChanged is raised by this window, so the sender cast always yields this
                // instance.
                LaunchBar oThis = (LaunchBar)oSender;
                // During start-up the main frame may not exist yet, and visibility changes in that
                // phase are skipped.
                if (AppMain.PUB_oMainFrame != null) {
                    AppMain.PUB_oMainFrame.UpdateMenuItems(oThis.Visible);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblOrderBookClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                NewNewOrderBook oForm = new NewNewOrderBook();
                // The order book label opens through ShowContained. OpenAWindow opens the same
                // class through Show.
                oForm.ShowContained();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblRMSClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                // Same user type mapping as in SetInitiationForAllLabels. The IB dashboard is
                // opened for the logged-in IB id.
                switch (AppMain.PUB_oLoginDetails.sUserType) {
                // Both IB and Trader users open IBDash with the login's IB id. OpenAWindow creates
                // IBDash with only the attach flag.
                case "2": new IBDash(AppMain.PUB_oLoginDetails.sIBID).Show(); break;
                case "3": new IBDash(AppMain.PUB_oLoginDetails.sIBID).Show(); break;
                case "1":
                default: new FCMDash().Show(); break;
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblMouseEnter(object oSender, EventArgs oArgs) {
        }
        /// <summary>
        /// Hides the tooltip that FrmLoad primed with a blank text.
        /// </summary>
        private void LblMouseLeave(object oSender, EventArgs oArgs) {
            try {
                // Setting Active to false hides any showing tip and keeps it from appearing until
                // it is reactivated.
                PRI_oTip.Active = false;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblOrderHistoryClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                AOOH oForm = new AOOH();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblPerfHistoryClick(object oSender, EventArgs oArgs) {
        }
        private void LblFutureOptionsClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                // The "Future Options" label opens OptionsBoard, while "Options Board" opens
                // EquityOptions. The same pairing is used in SetInitiationForAllLabels and
                // OpenAWindow.
                OptionsBoard oForm = new OptionsBoard();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblEquityOptionsClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                EquityOptions oForm = new EquityOptions();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblCustomStrategyClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                Strategies oForm = new Strategies();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblStrategyBoardClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                StrategyBoard oForm = new StrategyBoard();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblSyntheticBoardClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                SyntheticBoard oForm = new SyntheticBoard();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void PnlSizeChanged(object oSender, EventArgs oArgs) {
            try {
                // Wired to the outer container, not the icon panel. The icon panel is anchored on
                // all four sides, so it resizes with the container before this handler runs.
                AutoArrange();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Lays out the visible icons left to right, wrapping into rows. With the default 77x77
        /// template, left 3, top 24 and gap 8, a 300 px wide panel fits three per row at x = 3, 88,
        /// 173. Rows are 85 px apart.
        /// </summary>
        public void AutoArrange() {
            try {
                LaunchItem oLaunchItem;
                // Rows and columns are 1-based, so the first icon gets zero offsets from the left
                // and top margins.
                int iRow = 1;
                int iCol = 1;

                // Child locations in an auto-scroll panel are offset by the current scroll
                // position. Scrolling to the top first makes the computed positions absolute.
                PRI_oPnlLaunchBar.VerticalScroll.Value = 0;

                for (int i = 0; i < PRI_oList.Count; i++) {
                    // Only registered items are placed. Designer labels outside the list keep
                    // their designer location and visibility.
                    oLaunchItem = PRI_oList[i];

                    // With All checked, every icon shows. Otherwise an icon whose owner type is
                    // unchecked is hidden and skipped, so it keeps its old location and takes no
                    // column. A type not listed here stays visible.
                    if (!PRI_oMnuShowAll.Checked) {
                        switch (oLaunchItem.LaunchInfo.SettingsType) {
                        case SettingsType.Default: if (!PRI_oMnuShowDefault.Checked) { oLaunchItem.Visible = false; continue; } break;
                        case SettingsType.User: if (!PRI_oMnuShowUser.Checked) { oLaunchItem.Visible = false; continue; } break;
                        case SettingsType.IB: if (!PRI_oMnuShowIB.Checked) { oLaunchItem.Visible = false; continue; } break;
                        case SettingsType.FCM: if (!PRI_oMnuShowFCM.Checked) { oLaunchItem.Visible = false; continue; } break;
                        }
                    }

                    // A previously filtered-out icon becomes visible again once its owner type is
                    // checked, or when All is checked.
                    if (!oLaunchItem.Visible) {
                        oLaunchItem.Visible = true;
                    }

                    // The panel is too narrow for one template icon plus its margins. The icon
                    // stretches to the inner width and grows to 105% height. For an 85 px panel:
                    // width 85 - 3 - 8 = 74 and height (int)(77 × 1.05) = 80, so icons stack 88 px
                    // apart.
                    if ((PRI_oPnlLaunchBar.Width <= ((PRI_iActualLeft + PRI_oActualSize.Width) + PRI_iActualRight))) {
                        int iWidth = (PRI_oPnlLaunchBar.Width - PRI_iActualLeft) - PRI_iActualRight;

                        // For a very narrow panel the inner width can be zero or less. For
                        // example, 10 - 3 - 8 = -1, and the icon falls back to the template width
                        // of 77.
                        if (iWidth > 0) {
                            oLaunchItem.Width = iWidth;
                        } else {
                            oLaunchItem.Width = PRI_oActualSize.Width;
                        }

                        // The cast truncates: 77 × 1.05 = 80.85 becomes 80.
                        int iHeight = (int)(PRI_oActualSize.Height * 1.05);
                        oLaunchItem.Height = iHeight;
                    } else if (PRI_oPnlLaunchBar.Height <= PRI_iActualTop + PRI_oActualSize.Height + PRI_iActualRight) {
                        int iHeight = (PRI_oPnlLaunchBar.Height - PRI_iActualTop) - PRI_iActualRight;

                        if (iHeight > 0) {
                            oLaunchItem.Height = iHeight;
                        } else {
                            oLaunchItem.Height = PRI_oActualSize.Height;
                        }

                        int iWidth = (int)(PRI_oActualSize.Width * 1.15);
                        oLaunchItem.Width = iWidth;
                    } else {
                        oLaunchItem.Size = PRI_oActualSize;
                    }

                    // A new column is allowed while 90% of the icon plus the gap fits. At width
                    // 300: column 4 would need 3 × 85 + 69 + 8 = 332 ≥ 300, so the icon wraps to
                    // the next row.
                    int iTest = ((iCol - 1) * (oLaunchItem.Width + PRI_iActualRight)) + (int)(oLaunchItem.Width * .9) + PRI_iActualRight;

                    // In an 85 px panel with 74 px icons, column 1 tests 66 + 8 = 74 < 85 and
                    // stays on the row. Column 2 tests 82 + 66 + 8 = 156 ≥ 85 and wraps, so icons
                    // form one column.
                    if (PRI_oPnlLaunchBar.Width <= iTest) {
                        iCol = 1;
                        iRow++;
                    }

                    // Spacing uses the current item's size. Every item in one pass gets the same
                    // size, so columns and rows stay evenly spaced.
                    int iLeft = PRI_iActualLeft + ((iCol - 1) * (oLaunchItem.Width + PRI_iActualRight));
                    // With the default sizes, row 2 starts at 24 + 1 × (77 + 8) = 109.
                    int iTop = PRI_iActualTop + ((iRow - 1) * (oLaunchItem.Height + PRI_iActualRight));

                    oLaunchItem.Location = new Point(iLeft, iTop);
                    iCol++;
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Only touches radio items directly in the context menu. The sort items sit in
        /// PRI_oMnuSort's drop-down and are unaffected.
        /// </summary>
        private void UnCheckAllOther(ToolStripRadioItem oExceptItem) {
            try {
                // The chosen item is checked before the loop, and the loop skips it by reference,
                // so it stays checked.
                oExceptItem.Checked = true;

                // Items in PRI_oMnuSort's drop-down are not in this collection, so the sort checks
                // survive.
                foreach (ToolStripItem oItem in PRI_oMnuCxt.Items) {
                    ToolStripRadioItem oRadioItem = oItem as ToolStripRadioItem;

                    if (oRadioItem != null && oRadioItem != oExceptItem) {
                        oRadioItem.Checked = false;
                    }
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Applies the saved filter flags. If all four owner types are wanted, All is checked and
        /// nothing else changes. Otherwise the first true flag wins in the order All, FCM, IB,
        /// User, Default. If none is true, the menu is left as it is.
        /// </summary>
        private void EnDisWindowMenu() {
            try {
                // This all-four check wins even when PRI_bSvShowAll is false.
                if (PRI_bSvShowFCM && PRI_bSvShowIB && PRI_bSvShowUser && PRI_bSvShowDefault) {
                    // Only All is set here. Checks left on other filter items stay as they were,
                    // which has no effect on layout because AutoArrange ignores the type filters
                    // while All is checked.
                    PRI_oMnuShowAll.Checked = true;
                    return;
                }

                if (PRI_bSvShowAll) {
                    UnCheckAllOther(PRI_oMnuShowAll);
                } else if (PRI_bSvShowFCM) {
                    UnCheckAllOther(PRI_oMnuShowFCM);
                } else if (PRI_bSvShowIB) {
                    UnCheckAllOther(PRI_oMnuShowIB);
                } else if (PRI_bSvShowUser) {
                    UnCheckAllOther(PRI_oMnuShowUser);
                } else if (PRI_bSvShowDefault) {
                    UnCheckAllOther(PRI_oMnuShowDefault);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        public void SetWindowMenu() {
            try {
                // Only menu checks change. Icons keep their current visibility until the next
                // AutoArrange or ArrangeIcons.
                EnDisWindowMenu();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Primes the tooltip with a blank text and deactivates it. The Charts label, hidden in the
        /// designer, is shown at load. Resize arrangement is hooked only from here on.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs) {
            try {
                PRI_oTip.ShowAlways = true;
                PRI_oTip.Active = true;
                // The tooltip is activated just long enough to attach a blank text to the window,
                // then switched off.
                PRI_oTip.SetToolTip(this, " ");
                PRI_oTip.Active = false;
                // The Charts label is designer-hidden. Showing it here makes it visible even
                // before registration or arrangement.
                PRI_oLblCharts.Visible = true;
                Phoenix.ProcessChildrenAppLevel(this);
                // Because the handler is added on load, size changes made during
                // InitializeComponent do not call AutoArrange.
                PRI_oPnlContain.SizeChanged += PnlSizeChanged;
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// The global centre-LTP hotkey is handled even when focus is in the launch bar. An
        /// exception returns true, so the key is consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData) {
            try {
                // The hotkey applies only while it is enabled in the global options. Any other key
                // goes to the base processing.
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotCenterLTPKey && AppMain.PUB_oGlobalOptions.HotCenterLTPEnabled) {
                    // The return value of TryCenterLTP becomes the handled flag, so the key still
                    // reaches the base processing when it returns false.
                    return KeyForm.TryCenterLTP();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); return true; }
        }
        private void LblEquityStrategyClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                EquityStrategies oForm = new EquityStrategies();
                oForm.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblTradeHistoryClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                TradeHistory oSavable = new TradeHistory();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblChartsClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                // Charts is not a form this class creates. It is opened through the main frame,
                // and a click before the frame exists does nothing.
                if (AppMain.PUB_oMainFrame != null) {
                    AppMain.PUB_oMainFrame.ShowTimeBar();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblIndexesClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                Indexes oSavable = new Indexes();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblDripOrdersClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                DripOrders oSavable = new DripOrders();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblBinaryContractsClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.Visible) return;
                BinaryContracts oSavable = new BinaryContracts();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Clears the highlight that MouseDown and MouseLeave left on the item the menu was opened
        /// for.
        /// </summary>
        private void MnuClosed(object oSender, ToolStripDropDownClosedEventArgs oArgs) {
            try {
                // The same clearing as in MouseEnter, because MouseLeave was skipped for this item
                // while the menu stayed open.
                if (PRI_oSel != null) {
                    LaunchItem oOld = PRI_oSel;
                    PRI_oSel = null;
                    oOld.IsSelected = false;
                    oOld.ContextMenuShown = false;
                    oOld.Invalidate();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void MnuOpenReleasedClick(object oSender, EventArgs oArgs) {
            try {
                // After the blank-panel menu, SourceControl is the panel itself. The as-cast then
                // gives null and OpenWindow does nothing, though these items are hidden in that
                // menu.
                if (PRI_oMnuCxt.SourceControl != null) {
                    OpenWindow(PRI_oMnuCxt.SourceControl as LaunchItem);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Default icons open a fresh window by their default name. All other icons reopen from
        /// their saved data. A null item does nothing.
        /// </summary>
        private void OpenWindow(LaunchItem oItem, bool bAttached = false) {
            try {
                if (oItem != null) {
                    // Default icons are recreated by name, because their LaunchInfo has no entry
                    // in AppMain.PUB_oSvWindows.
                    if (oItem.LaunchInfo.SettingsType == SettingsType.Default) {
                        OpenAWindow(oItem.LaunchInfo.DefaultName, bAttached);
                    } else {
                        // The attach flag is passed as a definite true or false here. A left-click
                        // on a saved icon passes none.
                        TryOpeningAnSvWindow(oItem.LaunchInfo.Key, bAttached);
                    }
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void MnuOpenAttachedClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.SourceControl != null) {
                    OpenWindow(PRI_oMnuCxt.SourceControl as LaunchItem, true);
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Brings the newest open window of this type to front. The search runs from the end of
        /// AppMain.Windows, so the latest one wins. Matching uses the short type name only.
        /// Non-SavableForm windows are skipped, and a minimized one is restored.
        /// </summary>
        private void FindAWindow(Type oType) {
            try {
                SavableForm oSav;
                ArrayList oWindows = AppMain.Windows;

                // Searching from the end means the most recently added matching window wins.
                for (int i = oWindows.Count - 1; i >= 0; i--) {
                    // Only the short type name is compared, so types with the same name in
                    // different namespaces count as a match.
                    if (oWindows[i].GetType().Name == oType.Name) {
                        if ((oSav = oWindows[i] as SavableForm) != null) {
                            // Select and Focus are both called, and a minimized window is
                            // restored, so the found form ends up active and visible.
                            oSav.Select();
                            oSav.Focus();

                            if (oSav.WindowState == FormWindowState.Minimized) {
                                oSav.WindowState = FormWindowState.Normal;
                            }

                            return;
                        }
                    }
                }

                // Widgets has its own lookup, used only when no matching form was found.
                if (oType == typeof(Widgets)) {
                    Widgets.FindLast();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Names must match those given in SetInitiationForAllLabels. 3rd Party Widgets uses the
        /// shared instance and ignores bAttached. An unknown name does nothing.
        /// </summary>
        private void OpenAWindow(string sWindowName, bool bAttached) {
            try {
                switch (sWindowName) {
                case "Recent Orders": { new ActualOrders(bAttached).Show(); break; }
                case "Positions": { new PerformanceAnalysis(bAttached).Show(); break; }
                case "Performance": { new Performance(bAttached).Show(); break; }
                case "Quote Board": { new QuoteBoard(bAttached).Show(); break; }
                case "Order Book": { new NewNewOrderBook(bAttached).Show(); break; }
                case "FCM Dashboard": { new FCMDash(bAttached).Show(); break; }
                // IB Dashboard and Trader Dashboard both create IBDash, passing only the attach
                // flag.
                case "IB Dashboard": { new IBDash(bAttached).Show(); break; }
                case "Trader Dashboard": { new IBDash(bAttached).Show(); break; }
                case "Order History": { new AOOH(bAttached).Show(); break; }
                case "Fill History": { new FillHistory(bAttached).Show(); break; }
                case "Options Board": { new EquityOptions(bAttached).Show(); break; }
                case "Future Options": { new OptionsBoard(bAttached).Show(); break; }
                case "Binary Contracts": { new BinaryContracts(bAttached).Show(); break; }
                case "User Defined Option Strategies": { new Strategies(bAttached).Show(); break; }
                case "Strategies": { new StrategyBoard(bAttached).Show(); break; }
                case "Equity Option Strategies": { new EquityStrategies(bAttached).Show(); break; }
                case "Synthetic Board": { new SyntheticBoard(bAttached).Show(); break; }
                case "Market Data Trade History": { new TradeHistory(bAttached).Show(); break; }
                case "Indexes": { new Indexes(bAttached).Show(); break; }
                // Charts goes through the main frame, and the attach flag becomes its MDI child
                // option.
                case "Charts": { AppMain.PUB_oMainFrame.ShowTimeBar(bIsMdiChild: bAttached); break; }
                case "Drip Orders": { new DripOrders(bAttached).Show(); break; }
                // The shared instance is shown as it is, so the attach choice has no effect for
                // this entry.
                case "3rd Party Widgets": { Widgets.Instance().Show(); break; }
                case "Trade Copier": { new TradeCopier(bAttached).Show(); break; }
                default: break;
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// A null bAttached, as from a left-click, passes no attach choice. The saved form type
        /// needs a constructor taking the saved data, a nullable attach flag and the key. Otherwise
        /// CreateInstance throws and the error is logged. An unknown key or unresolvable type name
        /// does nothing.
        /// </summary>
        private void TryOpeningAnSvWindow(string sKey, bool? bAttached = null) {
            try {
                // Checking the key first turns an unknown or already deleted key into a silent
                // no-op, instead of the exception UpdateSvWindow gets.
                if (AppMain.PUB_oSvWindows.ContainsKey(sKey)) {
                    SavedWindow oWindow = AppMain.PUB_oSvWindows[sKey];
                    SavableForm oForm;
                    string sWindow = (string)oWindow.Data[SvWindowDataPos.WindowType];
                    Type oType;

                    // A type name that does not resolve returns before any form is created.
                    if ((oType = Type.GetType(sWindow)) == null) return;
                    // Activator picks the constructor that matches these three arguments at run
                    // time. The saved data, the attach flag and the key are passed in that order.
                    oForm = (SavableForm)Activator.CreateInstance(oType, oWindow.Data, bAttached, sKey);
                    oForm.Show();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void MnuFindLastClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.SourceControl != null) {
                    LaunchItem oItem;

                    if ((oItem = PRI_oMnuCxt.SourceControl as LaunchItem) != null) {
                        // Uses the Type stored in LaunchInfo. For saved icons it comes from
                        // Type.GetType in UpdateSvWindow.
                        FindAWindow(oItem.LaunchInfo.Type);
                    }
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Only asks the network store to delete the window. The icon is not removed here.
        /// </summary>
        private void MnuDeleteClick(object oSender, EventArgs oArgs) {
            try {
                if (PRI_oMnuCxt.SourceControl != null) {
                    LaunchItem oItem;

                    if ((oItem = PRI_oMnuCxt.SourceControl as LaunchItem) != null) {
                        // Removing the icon waits for a later DeleteSvWindow call with the same
                        // key, so the icon stays until then.
                        SaveSettingsRRStub.DeleteWindowFromNetwork(oItem.LaunchInfo.Key);
                    }
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void MnuShowIconsClicked(object oSender, EventArgs oArgs) {
            try {
                // The menu item's CheckOnClick has already toggled its check before Click runs, so
                // AutoArrange sees the new state.
                AutoArrange();
                // Repaints the panel background after icons have been hidden or moved.
                PRI_oPnlLaunchBar.Invalidate();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Right-clicking empty panel space shows only the filter and sort part of the menu.
        /// </summary>
        private void PnlLaunchMouseDown(object oSender, MouseEventArgs oArgs) {
            try {
                if (oArgs.Button == MouseButtons.Right) {
                    // Every icon-specific item and its separator is hidden, so Open, Find Last and
                    // Delete cannot run without a source icon.
                    PRI_oMnuReleased.Visible = false;
                    PRI_oMnuSep.Visible = false;
                    PRI_oMnuAttached.Visible = false;
                    PRI_oMnuSep2.Visible = false;
                    PRI_oMnuFindLast.Visible = false;
                    PRI_oMnuSep3.Visible = false;
                    PRI_oMnuDelete.Visible = false;
                    PRI_oMnuSep4.Visible = false;
                    PRI_oMnuCxt.Show(PRI_oPnlLaunchBar, PRI_oPnlLaunchBar.PointToClient(Control.MousePosition));
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// The Tag holds the sort type, assigned in SetPrivilegedIcons. Before that the unboxing
        /// throws and is only logged.
        /// </summary>
        private void MnuSortClicked(object oSender, EventArgs oArgs) {
            try {
                // SortType's setter also checks the matching sort item, then ArrangeIcons re-sorts
                // with the new type.
                SortType = (LaunchSortType)((ToolStripItem)oSender).Tag;
                ArrangeIcons();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void TbPagesIndexChanged(object oSender, EventArgs oArgs) {
            try {
                SelectView();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// Maps the selected tab to a filter by its Text, so a tab whose caption matches none of
        /// these does nothing. Re-selecting the current filter skips the re-arrange.
        /// </summary>
        private void SelectView() {
            try {
                ToolStripRadioItem oChecked;

                // Tab captions are matched exactly. With no selected tab, the Text read throws,
                // and the catch logs it.
                switch (PRI_oTbPages.SelectedTab.Text) {
                case "All": oChecked = PRI_oMnuShowAll; break;
                case "Default": oChecked = PRI_oMnuShowDefault; break;
                case "FCM": oChecked = PRI_oMnuShowFCM; break;
                case "IB": oChecked = PRI_oMnuShowIB; break;
                case "User": oChecked = PRI_oMnuShowUser; break;
                default: return;
                }

                // Picking the tab of a filter that is already checked returns here, with no
                // re-arrange and no background change.
                if (oChecked.Checked) return;

                // Only this item's check is set. The other filter items keep their states, and
                // AutoArrange reads all of them.
                oChecked.Checked = true;
                ArrangeIcons();
                // Dropping the background image and invalidating makes the container repaint with
                // its plain colours.
                PRI_oPnlContain.BackgroundImage = null;
                PRI_oPnlContain.Invalidate();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        /// <summary>
        /// The -2 offsets push the tab control's border outside the host panel. The panel width
        /// reaches the right edge of the last tab, or 4 px less unless the last tab is selected.
        /// </summary>
        private void AdjustTabWidth() {
            try {
                // Raising the tab strip 2 px and making the host 2 px shorter than the strip clips
                // its top and bottom borders inside the host.
                PRI_oTbPages.Top = -2;
                PRI_oPnlPages.Height = PRI_oTbPages.Height - 2;
                int iIndex = PRI_oTbPages.TabPages.IndexOf(PRI_oTbPages.SelectedTab);

                if (iIndex == PRI_oTbPages.TabPages.Count - 1) {
                    PRI_oTbPages.Left = -2;
                    // GetTabRect gives the last tab's rectangle in tab-strip coordinates, so its
                    // Right edge sets how wide the host panel is.
                    PRI_oPnlPages.Width = PRI_oTbPages.GetTabRect(PRI_oTbPages.TabPages.Count - 1).Right;
                } else if (iIndex == 0) {
                    PRI_oTbPages.Left = -2;
                    PRI_oPnlPages.Width = PRI_oTbPages.GetTabRect(PRI_oTbPages.TabPages.Count - 1).Right - 4;
                } else {
                    PRI_oTbPages.Left = -2;
                    PRI_oPnlPages.Width = PRI_oTbPages.GetTabRect(PRI_oTbPages.TabPages.Count - 1).Right - 4;
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblWidgetsClick(object oSender, EventArgs oArgs) {
            try {
                if (MainFrame.PUB_bTCAvailable) {
                    if (PRI_oMnuCxt.Visible) return;
                    TradeCopier oForm = new TradeCopier();
                    oForm.Show();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblTradeCopierClick(object oSender, EventArgs oArgs) {
            try {
                // The availability check comes before the menu guard, so while Trade Copier is
                // unavailable the click does nothing at all.
                if (MainFrame.PUB_bTCAvailable) {
                    if (PRI_oMnuCxt.Visible) return;
                    TradeCopier oForm = new TradeCopier();
                    oForm.Show();
                }
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
        private void LblOrderFlowClick(object oSender, EventArgs oArgs) {
        }
        private void LblFillHistoryClick(object oSender, EventArgs oArgs) {
            try {
                // Opens a new Fill History window on every click.
                FillHistory oSavable = new FillHistory();
                oSavable.Show();
            } catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
    }
}
