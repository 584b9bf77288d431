/*
 * Shows an index board: one grid with rows for an index and a tradable symbol, a strip counting
 * where index components trade against their bid and ask, and three bars comparing index ask, bid
 * and scaled tradable price with the index last price. Two SymbolHandler objects own symbol entry
 * and grid rows; when either adds a watch, this class subscribes to broadcasts. Feed callbacks
 * pass each message to the UI thread in a GCHandle, and WndProc routes it to HandleDataMain or
 * HandleDataSub. Those cache raw strings in CigCount and BarChartCount, then redraw through
 * UpdateCig and UpdateBC.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    /// <summary>
    /// Index board window: a quote grid for an index and a second tradable symbol, a trade-position
    /// plot for the index components, and a three-bar arbitrage chart. The two symbols are held by
    /// separate SymbolHandler instances, the index in PRI_oMain and the tradable contract in
    /// PRI_oSub.
    /// </summary>
    [Serializable]
    public class Indexes : SavableForm, ISavable, WatchCb, INotification, IUpdateSettings
    {
        /// <summary>
        /// Container that owns PRI_oMnuGrid, which receives it in InitializeComponent; Dispose
        /// disposes it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelWithBorder PRI_oPnlMiddle;
        public PanelWithBorder PRI_oPnlCig;
        /// <summary>
        /// Wedge plot for the at-bid, inside and at-ask counts. It starts hidden in the designer,
        /// OnMainOnCleared hides it again, and UpdateCig shows it once a non-zero total arrives.
        /// </summary>
        private Cig PRI_oPlot;
        private PanelWithBorder PRI_oPnlMid2;
        private PanelWithBorder PRI_oPnlLeft;
        private PanelWithBorder PRI_oPnlRight;
        private PanelWithBorder PRI_oPnlBottom;
        private PanelWithBorder PRI_oPnlTop2;
        /// <summary>
        /// Host panel for PRI_oGdU, which InitEvents adds at load. Its size and location decide
        /// which part of PRI_oPnlGdCover's gradient SetGridBitmap copies behind the grid.
        /// </summary>
        public System.Windows.Forms.Panel PRI_oPnlGrid;
        /// <summary>
        /// The two scroll buttons and PRI_oPnlHzScrollGd start hidden and are shown or hidden
        /// together by EnDisScrollBarGd(bool).
        /// </summary>
        private System.Windows.Forms.Button PRI_oBnSLeft;
        private System.Windows.Forms.Button PRI_oBnSRight;
        private PanelWithBorder PRI_oPnlHzScrollGd;
        public PanelWithBorder PRI_oPnlSym;
        private PanelWithBorder PRI_oPnlDiv1;
        private System.Windows.Forms.Panel PRI_oPnlSymbol;
        /// <summary>
        /// Symbol box for the index, handed to PRI_oMain; FrmLoad replaces its designer text with
        /// an empty string.
        /// </summary>
        private AlphaText PRI_oTxtSymbol;
        private LinkLabelEx PRI_oLblDesc;
        private PanelWithBorder PRI_oPnlDiv2;
        public PanelWithBorder PRI_oPnlGdCover;
        /// <summary>
        /// Count of trades with no defined position, filled from the undefined field in
        /// HandleDataMain.
        /// </summary>
        private Label PRI_oLblTPUndefined;
        private Label PRI_oLblTPGreaterThanAP;
        private Label PRI_oLblAskC;
        private Label PRI_oLblBidC;
        /// <summary>
        /// Invalid-trade count; the labels ending in C beside these value labels hold fixed
        /// captions.
        /// </summary>
        private Label PRI_oLblInvTP;
        private Label PRI_oLblInvTPC;
        private Label PRI_oLblInvAP;
        private Label PRI_oLblInvAPC;
        private Label PRI_oLblInvBP;
        private Label PRI_oLblInvBPC;
        private Label PRI_oLblTPLessThanBP;
        private PanelWithBorder PRI_oPnlUp;
        /// <summary>
        /// One context menu shared by both handlers; its actions work on the grid row under the
        /// current cell, whichever symbol that row belongs to.
        /// </summary>
        private ContextMenuStripEx PRI_oMnuGrid;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;
        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;
        public PanelWithBorder PRI_oPnlBarChart;
        private PanelWithBorder PRI_oPnlDiv3;
        /// <summary>
        /// Three-bar chart; CommonConstructorItems adds the bars and UpdateBC writes their values.
        /// </summary>
        private BarChart PRI_oBarChart;
        private System.Windows.Forms.Panel PRI_oPnlSymbol2;
        /// <summary>
        /// Symbol box for the tradable symbol, handed to PRI_oSub.
        /// </summary>
        private AlphaText PRI_oTxtSymbol2;
        private LinkLabelEx PRI_oLblDesc2;
        private PanelWithBorder PRI_oPnlBasis;
        /// <summary>
        /// Clickable basis caption; a click or Enter swaps it for PRI_oNmBasis through ToggleBasis.
        /// </summary>
        private LinkLabelEx PRI_oLblBasis;
        /// <summary>
        /// Basis editor, hidden except while editing; leaving it or pressing Enter commits the
        /// value.
        /// </summary>
        private Numeric PRI_oNmBasis;
        private Label PRI_oLblFuture;
        private Label PRI_oLblIndex;
        private Label PRI_oLblGraph;
        private Label PRI_oLblTracker;
        /// <summary>
        /// Tracker legend panel. SetupLegend moves it into a drop-down, so it is not shown in place
        /// on the form.
        /// </summary>
        private System.Windows.Forms.Panel PRI_oPnlLegendTracker;
        private PanelWithBorder PRI_oPnlL1Blue;
        private PanelWithBorder PRI_oPnlL1Green;
        private PanelWithBorder PRI_oPnlL1Red;
        private Label PRI_oLblL1Red;
        private Label PRI_oLblL1Green;
        /// <summary>
        /// Bar-chart legend panel, hosted in its own drop-down like the tracker legend.
        /// </summary>
        private System.Windows.Forms.Panel PRI_oPnlLegendGraph;
        private Label PRI_oLblL2Blue;
        private Label PRI_oLblL2Red;
        private PanelWithBorder PRI_oPnlL2Blue;
        private PanelWithBorder PRI_oPnlL2Red;
        private Label PRI_oLblL2Yellow;
        private PanelWithBorder PRI_oPnlL2Yellow;
        private Label PRI_oLblL1Blue;
        private LinkLabelEx PRI_oLblLegendGraph;
        private LinkLabelEx PRI_oLblLegendTracker;
        private PanelWithBorder PRI_oPnlScale;
        private LinkLabelEx PRI_oLblScale;
        /// <summary>
        /// Scale editor, swapped with PRI_oLblScale by ToggleScale in the same way as the basis
        /// editor.
        /// </summary>
        private Numeric PRI_oNmScale;

        /// <summary>
        /// Single grid shared by both symbol handlers; both receive this instance in
        /// CommonConstructorItems, so rows for the index and the tradable symbol live side by side.
        /// </summary>
        private GridEx PRI_oGdU = new GridEx();

        /// <summary>
        /// Last broadcast stream sequence number forwarded to the UI thread. Starts at -1 so the
        /// first non-polled event is never treated as a repeat.
        /// </summary>
        private long PRI_iSeqNo = -1;

        /// <summary>
        /// Multiplier applied to the tradable symbol's last price in UpdateBC. Kept at 1 or above:
        /// a saved value below 1 is raised to 1, and a feed value of 0 is replaced by 1. A value of
        /// exactly 1 also means "not yet set", which lets HandleDataSub take the scale from the
        /// feed.
        /// </summary>
        private double PRI_dScale = 1;

        /// <summary>
        /// True while PRI_dScale holds a value taken from the tradable symbol's feed rather than
        /// one entered by the user or restored from a save.
        /// </summary>
        private bool PRI_bScaleFromFeed;

        /// <summary>
        /// Default constructor. It uses the stored window model for this type when one exists;
        /// otherwise it builds the default grid columns and parent. Any exception is logged, so a
        /// half-built window can still be returned.
        /// </summary>
        public Indexes()
        {
            // The whole setup sits in one try, so an exception at any step skips every later step,
            // including building the default grid.
            try
            {
                // The designer controls must exist first, because CommonConstructorItems hands
                // them to the two symbol handlers.
                InitializeComponent();
                CommonConstructorItems();

                SetInfoPanel();
                PopulateTypes();
                // Passing false means only the layout and grid are applied. Symbols, basis and
                // scale are restored only for a window that was left open.
                SvWindowData data = AppMain.GetWindowModel(GetType());
                // A null model means no stored layout exists for this window type, so the default
                // columns and parent are used.
                if (data != null)
                {
                    ApplyWindowData(data, false);
                }
                else
                {
                    // Builds the default columns and the MgrRow header that InitEvents later reads
                    // as the first fixed header row.
                    InitGridU();
                    SetDefaultParent();
                }
                SetWindowText();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same as the default constructor, except that the attached state is passed to the base
        /// setup.
        /// </summary>
        public Indexes(bool bAttached)
        {
            try
            {
                InitializeComponent();
                // The attached flag is passed to the base setup as given; the rest matches the
                // default constructor.
                CommonConstructorItems(bAttached);
                SetInfoPanel();
                PopulateTypes();
                SvWindowData data = AppMain.GetWindowModel(GetType());
                if (data != null)
                {
                    ApplyWindowData(data, false);
                }
                else
                {
                    InitGridU();
                    SetDefaultParent();
                }

                SetWindowText();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reopens a saved window. Passing true restores the symbols, exchanges, basis and scale as
        /// well as the layout.
        /// </summary>
        public Indexes(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                SetInfoPanel();
                PopulateTypes();
                // For this window's own values it only sets fields: saved symbols and exchanges go
                // into the handlers' PRI_sSvSymbol and PRI_sSvExchange, and the handlers are
                // loaded later in FrmLoad.
                ApplyWindowData(oSvData, true);
                SetWindowText();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reopens a saved window and registers it under the given save key. The key is applied
        /// after the window data, so the data is already in place when the window becomes a saved
        /// window.
        /// </summary>
        public Indexes(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                // Same base setup as the attached-flag constructor, with the nullable flag
                // forwarded unchanged.
                CommonConstructorItems(bAttached);
                SetInfoPanel();
                PopulateTypes();
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
                SetWindowText();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Re-localizes the menu and legend texts. The basis and scale labels are rebuilt rather
        /// than localized directly, because their text ends with a formatted number.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(PRI_oMnuGrid);
                Phoenix.LocalizeControl2(PRI_oLblLegendGraph, true, false);
                Phoenix.LocalizeControl2(PRI_oLblLegendTracker, true, false);
                Phoenix.LocalizeControl2(PRI_oLblL1Red, false, false);
                Phoenix.LocalizeControl2(PRI_oLblL1Green, false, false);
                Phoenix.LocalizeControl2(PRI_oLblL1Blue, false, false);
                Phoenix.LocalizeControl2(PRI_oLblL2Blue, false, false);
                Phoenix.LocalizeControl2(PRI_oLblL2Red, false, false);
                Phoenix.LocalizeControl2(PRI_oLblL2Yellow, false, false);
                UpdateBasisLabel();
                UpdateScaleLabel();
                // The base language handling runs after this window's own menu, legend and numeric
                // labels are updated.
                base.OnSelectLanguage();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override string GetWindowName()
        {
            return "Indexes";
        }

        /// <summary>
        /// Shared constructor setup. The legend drop-downs and the three bars must exist before any
        /// data or clear event can reach them. OnMainOnCleared and OnSubCleared index Bars[0..2]
        /// without checking the count.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                // Base setup runs first, so the attached state is in place before the handlers and
                // bars are built.
                base.CommonConstructorItems(bAttached);
                // Double buffering paints off-screen first, which reduces flicker when the bars
                // and plot repaint on frequent updates.
                DoubleBuffered = true;
                // SetupLegend also hides the two legend panels that InitializeComponent placed on
                // the form.
                SetupLegend();
                // Both handlers share the grid and the context menu; each owns its own symbol text
                // box, panel and description label.
                PRI_oMain = new SymbolHandler(PRI_oTxtSymbol, PRI_oPnlSymbol, PRI_oLblDesc, PRI_oMnuGrid, PRI_oGdU, this);
                // These subscriptions are removed again in UnSubscribeOnClose, handler by handler,
                // before each handler unsubscribes.
                PRI_oMain.OnWatchAdded += OnMainWatchAdded;
                PRI_oMain.OnCleared += OnMainOnCleared;
                PRI_oMain.OnUpdateSymbol += OnMainUpdateSymbol;
                // Same pattern for the second handler; only the grid and the context menu are
                // shared with PRI_oMain.
                PRI_oSub = new SymbolHandler(PRI_oTxtSymbol2, PRI_oPnlSymbol2, PRI_oLblDesc2, PRI_oMnuGrid, PRI_oGdU, this);
                PRI_oSub.OnWatchAdded += OnSubWatchAdded;
                PRI_oSub.OnCleared += OnSubCleared;
                PRI_oSub.OnUpdateSymbol += OnSubUpdateSymbol;
                // The tradable symbol's broadcast is subscribed through this separate watcher
                // rather than through this window. Its data arrives through the ISLD_DATA_SELECTOR
                // message and HandleDataSub, not through notify and HandleDataMain.
                PRI_oSubWatcher = new SubWatcher(this);
                // All four cached prices start null, so UpdateBC draws nothing until both symbols
                // have delivered their prices.
                PRI_oBCCount = new BarChartCount();
                // Bar order matters. Index 0 (yellow) is ask minus last, 1 (red) is tradable minus
                // basis minus last, and 2 (blue) is bid minus last. UpdateBC writes them by index,
                // and the legend colours must match.
                PRI_oBarChart.Bars.Add(new Bar(0, Color.Yellow, Color.DarkGoldenrod));
                PRI_oBarChart.Bars.Add(new Bar(0, Color.Red, Color.DarkRed));
                PRI_oBarChart.Bars.Add(new Bar(0, Color.SkyBlue, Color.Blue));
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Resets every index-derived display when the index symbol is cleared. The tradable
        /// symbol's last price in PRI_oBCCount is kept, so a new index can be charted against it at
        /// once.
        /// </summary>
        private void OnMainOnCleared()
        {
            try
            {
                // The designer fills these labels with placeholder text; FrmLoad calls this method
                // so they start blank.
                PRI_oLblInvBP.Text = string.Empty;
                PRI_oLblInvAP.Text = string.Empty;
                PRI_oLblInvTP.Text = string.Empty;
                PRI_oLblTPLessThanBP.Text = string.Empty;
                PRI_oLblTPGreaterThanAP.Text = string.Empty;
                PRI_oLblTPUndefined.Text = string.Empty;
                // The tracker title drops the symbol name; OnMainUpdateSymbol adds it back once
                // the new index has a token.
                PRI_oLblTracker.Text = "Bid-Ask Tracker";
                // Clearing the cached index prices to null makes UpdateBC return early until all
                // three arrive again for the new symbol.
                PRI_oBCCount.ClearMain();
                // All three bars are zeroed, not only the index-based ones, because bar 1 also
                // uses the index last price.
                PRI_oBarChart.Bars[0].Value = 0;
                PRI_oBarChart.Bars[1].Value = 0;
                PRI_oBarChart.Bars[2].Value = 0;
                // One redraw after all three values are set, instead of one per bar.
                PRI_oBarChart.UpdateBars();
                // The plot is hidden until UpdateCig sees a non-zero total of trades.
                PRI_oPlot.Visible = false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clears only the tradable symbol's price. Bars are still zeroed, because bar 1 cannot be
        /// computed without it.
        /// </summary>
        private void OnSubCleared()
        {
            try
            {
                // The title goes back to plain text; OnSubUpdateSymbol names both symbols again
                // once both tokens exist.
                PRI_oLblGraph.Text = "Arbitrage Spotter";
                // Only Future_Last is cleared; the index prices stay cached, so the bars return as
                // soon as a new tradable last price arrives.
                PRI_oBCCount.ClearSub();
                // Only a feed-supplied scale is reset. A user scale of 10 survives a symbol
                // change, while a feed scale of 50 drops to 1 so the next symbol's feed scale can
                // be taken.
                if (PRI_bScaleFromFeed)
                {
                    PRI_bScaleFromFeed = false;
                    PRI_dScale = 1;
                    UpdateScaleLabel();
                }
                // Bars 0 and 2 are zeroed too, although they use only index prices; UpdateBC
                // refills all three once Future_Last is back.
                PRI_oBarChart.Bars[0].Value = 0;
                PRI_oBarChart.Bars[1].Value = 0;
                PRI_oBarChart.Bars[2].Value = 0;
                PRI_oBarChart.UpdateBars();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A change of index symbol also changes the arbitrage title, so the tradable symbol's
        /// title update is run as well.
        /// </summary>
        private void OnMainUpdateSymbol()
        {
            try
            {
                // Without a token the tracker title is left unchanged rather than reset.
                if (PRI_oMain.PRI_sToken != null)
                {
                    // The title uses the text box contents, so it shows the symbol text as it
                    // currently stands in the box.
                    PRI_oLblTracker.Text = "Bid-Ask Tracker for " + PRI_oMain.PRI_oTxtSymbol.Text;
                }
                // Called even when the index token is null, because that method checks both tokens
                // itself.
                OnSubUpdateSymbol();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The title names both symbols, so it is set only once both have a token. Otherwise the
        /// previous title stays.
        /// </summary>
        private void OnSubUpdateSymbol()
        {
            try
            {
                if (PRI_oMain.PRI_sToken != null && PRI_oSub.PRI_sToken != null)
                {
                    // With index text "AAA" and tradable text "BBB" the title reads "AAA - BBB
                    // Arbitrage Spotter".
                    PRI_oLblGraph.Text = PRI_oMain.PRI_oTxtSymbol.Text + " - " + PRI_oSub.PRI_oTxtSymbol.Text + " Arbitrage Spotter";
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Subscribes the index symbol to the trade-position counts and to the basket ask, bid and
        /// last broadcasts. Each watch is kept only when the subscribe call returns 1, and the
        /// handler presumably uses that list to unsubscribe later.
        /// </summary>
        private void OnMainWatchAdded(string sSymbol, string sExchange)
        {
            try
            {
                // The counts are reset before the entitlement check, so a symbol on an exchange
                // the user is not entitled to still starts with empty counts. This also stops
                // HandleDataMain from comparing against values cached for the previous symbol.
                PRI_oCigCount = new CigCount();
                // When the exchange check fails, no watch is added, so the index labels, plot and
                // bars stay in their cleared state.
                if (!EntitlementInfo.ValidateExchange(sExchange))
                {
                    return;
                }
                // The same out variable is reused by all four calls; each successful call's own
                // watch is the one added to the list.
                WatchInfo oWatch;
                // This subscription requests an image (CLNT_IMAGE_RQ) keyed on the trades-inside
                // field, so the current counts arrive as a response rather than waiting for the
                // next broadcast.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(
                        new[] {TimebarAttrib.CQG_SEARCH_SYMBOL, TimebarAttrib.CQG_EXCHANGE},
                        new[] {sSymbol, sExchange},
                        (int) OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_INSIDE,
                        this,
                        ClientRequests.CLNT_IMAGE_RQ,
                        null,
                        out oWatch,
                        false) == 1)
                {
                    // Watches from failed calls are not kept, so the handler's list holds only
                    // subscriptions that returned 1.
                    PRI_oMain.PRI_oWatches.Add(oWatch);
                }
                // The three basket subscriptions pass null as the value for the basket field ID;
                // only symbol and exchange narrow the match.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(
                        new[] {TimebarAttrib.CQG_SEARCH_SYMBOL, TimebarAttrib.CQG_EXCHANGE, OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_ASK},
                        new[] {sSymbol, sExchange, null},
                        this,
                        null,
                        out oWatch,
                        false) == 1)
                {
                    PRI_oMain.PRI_oWatches.Add(oWatch);
                }
                // Each subscription is tried on its own; a failed ask subscription does not stop
                // the bid or last subscriptions.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(
                        new[] {TimebarAttrib.CQG_SEARCH_SYMBOL, TimebarAttrib.CQG_EXCHANGE, OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_BID},
                        new[] {sSymbol, sExchange, null},
                        this,
                        null,
                        out oWatch,
                        false) == 1)
                {
                    PRI_oMain.PRI_oWatches.Add(oWatch);
                }
                // The last-price subscription completes the three index prices that UpdateBC needs
                // before it draws.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(
                        new[] {TimebarAttrib.CQG_SEARCH_SYMBOL, TimebarAttrib.CQG_EXCHANGE, OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST},
                        new[] {sSymbol, sExchange, null},
                        this,
                        null,
                        out oWatch,
                        false) == 1)
                {
                    PRI_oMain.PRI_oWatches.Add(oWatch);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Subscribes the tradable symbol to its last price through PRI_oSubWatcher, with an image
        /// request so the current value arrives at once.
        /// </summary>
        private void OnSubWatchAdded(string sSymbol, string sExchange)
        {
            try
            {
                // An exchange the user is not entitled to leaves Future_Last null, so UpdateBC
                // keeps returning early and the bars stay at zero.
                if (!EntitlementInfo.ValidateExchange(sExchange))
                {
                    return;
                }
                WatchInfo oWatch;
                // The callback object is PRI_oSubWatcher, not this window, which keeps
                // tradable-symbol messages apart from index messages in WndProc.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(
                        new[] {TimebarAttrib.CQG_SEARCH_SYMBOL, TimebarAttrib.CQG_EXCHANGE},
                        new[] {sSymbol, sExchange},
                        (int) OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST,
                        PRI_oSubWatcher,
                        ClientRequests.CLNT_IMAGE_RQ,
                        null,
                        out oWatch,
                        false) == 1)
                {
                    // Only a subscription that returned 1 is kept in the tradable handler's list.
                    PRI_oSub.PRI_oWatches.Add(oWatch);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void PopulateTypes()
        {
        }

        /// <summary>
        /// Restores grid layout and, for a window that was left open, the per-symbol and chart
        /// settings. The saved slots follow GetExtendedData's order: index [0], tradable [1].
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The extended data is read before the base call, but the base apply still runs
                // first, before the grid and fields are set from it.
                SvCommonWindowData oSvcwd = (SvCommonWindowData) oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                // A saved record without a grid block gets the default columns instead.
                if (oSvcwd[SvCommonWindowPos.Grid] != null)
                {
                    // The grid rebuilds itself from its saved layout; the whole window data is
                    // passed along as well.
                    PRI_oGdU.InitGrid((SvGridData) oSvcwd[SvCommonWindowPos.Grid], oSvData);
                }
                else
                {
                    InitGridU();
                }

                // When false, PRI_dBasis stays at its initial 0 and PRI_dScale at its initial 1.
                if (bIsUnclosedWindow)
                {
                    string[] buf;
                    // The as cast gives null for an empty slot or a value of another type, and the
                    // block is then skipped.
                    if ((buf = oSvcwd[SvCommonWindowPos.Symbol] as string[]) != null)
                    {
                        // The saved arrays always hold two entries, as written by GetExtendedData.
                        // A shorter array throws here and the exception is caught by the outer
                        // handler, leaving later settings at their defaults.
                        PRI_oMain.PRI_sSvSymbol = buf[0];
                        PRI_oSub.PRI_sSvSymbol = buf[1];
                    }

                    // The exchange slot uses the same [index, tradable] order as the symbol slot.
                    if ((buf = oSvcwd[SvCommonWindowPos.Exchange] as string[]) != null)
                    {
                        PRI_oMain.PRI_sSvExchange = buf[0];
                        PRI_oSub.PRI_sSvExchange = buf[1];
                    }

                    // The unboxing cast needs a boxed double; any other boxed type throws and is
                    // logged, leaving the scale slot unread.
                    if (oSvcwd[SvCommonWindowPos.SelectedIndex] != null)
                    {
                        // The basis is stored in the SelectedIndex slot and the scale in the
                        // TvWidth slot. These generic slot names are reused for this window's own
                        // values, so both ends must keep the same mapping.
                        PRI_dBasis = (double) oSvcwd[SvCommonWindowPos.SelectedIndex];
                    }

                    if (oSvcwd[SvCommonWindowPos.TvWidth] != null)
                    {
                        // A saved 0.5 becomes 1, while a saved 2.5 is kept and then stops
                        // HandleDataSub from taking the feed scale.
                        PRI_dScale = (double) oSvcwd[SvCommonWindowPos.TvWidth];
                        // A saved scale below 1 (including 0 or a negative value) is clamped to 1,
                        // which also puts the window back into "take the scale from the feed" mode
                        // in HandleDataSub.
                        if (PRI_dScale < 1)
                        {
                            PRI_dScale = 1;
                        }
                    }
                }

                // Runs for both reopen modes, after the grid has been built.
                SetWindowParams(oSvData);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void LoadIcons()
        {
            try
            {
                // A missing resource stream makes the Bitmap constructor throw; the remaining
                // icons and base.LoadIcons are then skipped.
                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(@"gallero.src.com.welteno.gallero.Images.Header.Header_Indexes.png"));
                // The arrow images come from this type's own assembly, while the header image
                // comes from AppMain.PUB_oAssembly.
                PRI_oBnSLeft.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream(@"gallero.src.com.welteno.gallero.Resources.left.png"));
                PRI_oBnSRight.Image = new Bitmap(GetType().Assembly.GetManifestResourceStream(@"gallero.src.com.welteno.gallero.Resources.right.png"));
                base.LoadIcons();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the save record read back by ApplyWindowData. It returns null on failure, so
        /// callers must handle a missing extended-data block.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                // The record uses the same generic slots that ApplyWindowData reads back.
                SvCommonWindowData data = new SvCommonWindowData();
                data[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGdU);
                data[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGdU);
                // Saves the live symbol and exchange, not the PRI_sSv* values that were restored.
                // A symbol never resolved during this session is saved as whatever the handler
                // currently holds, which may be null.
                data[SvCommonWindowPos.Symbol] = new[] {PRI_oMain.PRI_sSymbol, PRI_oSub.PRI_sSymbol};
                // Same two-entry order as the symbol array; ApplyWindowData reads both [0] and
                // [1].
                data[SvCommonWindowPos.Exchange] = new[] {PRI_oMain.PRI_sExchange, PRI_oSub.PRI_sExchange};
                // Stored as a boxed double, matching the (double) unboxing on restore.
                data[SvCommonWindowPos.SelectedIndex] = PRI_dBasis;
                // The scale is saved whether it came from the user or the feed; PRI_bScaleFromFeed
                // itself is not part of the record.
                data[SvCommonWindowPos.TvWidth] = PRI_dScale;
                return data;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Broadcast-layer callback, presumably on a non-UI thread. Each message is pinned in a
        /// GCHandle and passed with a synchronous SendMessage, so the window proc runs the handler
        /// on the UI thread. WndProc frees the handle.
        /// </summary>
        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                // Any other notification type falls through the switch and is ignored.
                switch (iType)
                {
                    case OMConstants.OM_NOTIFY_IMAGE:
                    {
                        // For a request response, only the first message of the first response is
                        // forwarded. An empty list forwards nothing and allocates no handle.
                        OMResponse omResp = oWatch.getRqObj().OMgetRp(0); //Gets the response
                        // The first response of the watch's request object holds the image
                        // messages.
                        IList lstOmnm = omResp.OMgetRpMsgs();
                        if (lstOmnm.Count > 0)
                        {
                            OMNM omnmFora = (OMNM) lstOmnm[0];
                            omResp = null;
                            lstOmnm = null;
                            // The explicit conversion stores the GCHandle as an IntPtr in LParam.
                            // SendMessage waits until this window's procedure has run, and WndProc
                            // converts it back and frees it.
                            User32Local.SendMessage(Handle, (int) WM.WORLD_WTC_DATA, IntPtr.Zero, (IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(omnmFora));
                        }
                        break;
                    }
                    case OMConstants.OM_NOTIFY_UPDATE:
                    {
                        // Polled watches skip the sequence check. For streamed events, several
                        // watches can fire for one broadcast message, so a repeated stream
                        // sequence number is dropped. This way one update is handled once, not
                        // once per watch.
                        if (!oWatch.isPolled())
                        {
                            // Read at the moment of this callback; watches firing for the same
                            // broadcast see the same number.
                            long iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();

                            if (PRI_iSeqNo == iSeqNo)
                            {
                                // Returning before SendMessage means no handle is allocated for
                                // the repeated event.
                                return;
                            }
                            else
                            {
                                // Any different number, higher or lower, is accepted and stored.
                                PRI_iSeqNo = iSeqNo;
                            }
                        }

                        // Updates forward the notified message itself, while images forward the
                        // first message of the response.
                        User32Local.SendMessage(Handle, (int) WM.WORLD_WTC_DATA, IntPtr.Zero, (IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(oMnmMain));
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Handles the marshalled data messages plus a non-client click. A click on the client-hit
        /// area outside the active control clears focus, so an open numeric editor loses focus and
        /// commits through its Leave handler.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case (int) WM.LBUTTONDOWNNC:
                        // For this message WParam holds the hit-test code of the point that was
                        // clicked.
                        if (oMsg.WParam.ToInt32() == (int) WM.NCCLIENTHIT)
                        {
                            var oControl = ActiveControl;
                            if (oControl != null)
                            {
                                // MousePosition is in screen coordinates, so it is converted into
                                // the active control's client coordinates before the test.
                                if (!oControl.ClientRectangle.Contains(oControl.PointToClient(MousePosition)))
                                {
                                    // Clearing ActiveControl takes focus away; for the basis or
                                    // scale editor this raises Leave, which commits through
                                    // ToggleBasis or ToggleScale.
                                    ActiveControl = null;
                                }
                            }
                        }
                        // After break the base WndProc still handles the click.
                        break;
                    case (int) WM.WORLD_WTC_DATA:
                    {
                        // The handle is freed right after reading its target. Each message must be
                        // consumed exactly once, or the pinned object leaks (if never freed) or
                        // the handle is freed twice.
                        var oGchResponse = ((System.Runtime.InteropServices.GCHandle) oMsg.LParam);
                        // The target must be read before Free, because a freed handle no longer
                        // gives access to it.
                        var oOmnmResponse = (OMNM) (oGchResponse).Target;
                        oGchResponse.Free();
                        // This runs on the UI thread, so the handler can set labels and bars
                        // directly.
                        HandleDataMain(oOmnmResponse);
                        // The data messages return without calling the base WndProc, because they
                        // are private to this window.
                        return;
                    }
                    // Messages for the tradable symbol, carrying a GCHandle in LParam the same
                    // way.
                    case (int) WM.ISLD_DATA_SELECTOR:
                    {
                        var oGch = (System.Runtime.InteropServices.GCHandle) oMsg.LParam;
                        var oOmnm = (OMNM) oGch.Target;
                        oGch.Free();
                        HandleDataSub(oOmnm);
                        return;
                    }
                }

                // Every message not returned above reaches the base handler.
                base.WndProc(ref oMsg);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies one index message. Each field is compared with the cached string and written
        /// only on change, to avoid redundant label and chart updates. The plot and chart are
        /// redrawn at most once per message, after all fields are read.
        /// </summary>
        private void HandleDataMain(OMNM oMnm)
        {
            try
            {
                string sBuf;
                // Set only when one of the three plot counts changes; the other counts update
                // their labels directly.
                bool cigchanged = false;
                bool bcChanged = false;
                // A field count above 0 means the message carries the field; only its first value
                // is read.
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_BIDS) > 0)
                {
                    // If OnMainWatchAdded has not yet created PRI_oCigCount, the first comparison
                    // throws and the rest of the message goes only to the log.
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_BIDS, 0);
                    // The comparison is ordinal string equality on the raw feed text, so a value
                    // that is numerically the same but formatted differently still counts as a
                    // change.
                    if (sBuf != PRI_oCigCount.InvalidBP)
                    {
                        PRI_oCigCount.InvalidBP = sBuf;
                        // The label shows the raw feed text as received, without number
                        // formatting.
                        PRI_oLblInvBP.Text = sBuf;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_OFFERS) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_OFFERS, 0);
                    // Invalid-ask count, compared and shown like the invalid-bid count.
                    if (sBuf != PRI_oCigCount.InvalidAP)
                    {
                        PRI_oCigCount.InvalidAP = sBuf;
                        PRI_oLblInvAP.Text = sBuf;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_TRADES) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_INVALID_TRADES, 0);
                    // Invalid-trade count, handled the same way.
                    if (sBuf != PRI_oCigCount.InvalidTP)
                    {
                        PRI_oCigCount.InvalidTP = sBuf;
                        PRI_oLblInvTP.Text = sBuf;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_LESS) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_LESS, 0);
                    // Count of trades below the bid, shown left of the plot.
                    if (sBuf != PRI_oCigCount.TPLessThanBP)
                    {
                        PRI_oCigCount.TPLessThanBP = sBuf;
                        PRI_oLblTPLessThanBP.Text = sBuf;
                    }
                }
                // At-bid, inside and at-offer counts feed the plot, not labels; they only set
                // cigchanged so UpdateCig runs once with all three current.
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_AT_BIDS) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_AT_BIDS, 0);
                    if (sBuf != PRI_oCigCount.TPEqualToBP)
                    {
                        // Cached for UpdateCig, which reads all three counts from the cache. A
                        // message with only the at-bid count still redraws using the last inside
                        // and at-ask counts.
                        PRI_oCigCount.TPEqualToBP = sBuf;
                        cigchanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_INSIDE) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_INSIDE, 0);
                    if (sBuf != PRI_oCigCount.TPBetweenBPAP)
                    {
                        PRI_oCigCount.TPBetweenBPAP = sBuf;
                        cigchanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_AT_OFFERS) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_AT_OFFERS, 0);
                    if (sBuf != PRI_oCigCount.TPEqualToAP)
                    {
                        PRI_oCigCount.TPEqualToAP = sBuf;
                        cigchanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_MORE) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_TRADES_MORE, 0);
                    // Count of trades above the ask, shown right of the plot.
                    if (sBuf != PRI_oCigCount.TPGreaterThanAP)
                    {
                        PRI_oCigCount.TPGreaterThanAP = sBuf;
                        PRI_oLblTPGreaterThanAP.Text = sBuf;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_UNDEFINED) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_UNDEFINED, 0);
                    // Undefined-position count.
                    if (sBuf != PRI_oCigCount.TPUndefined)
                    {
                        PRI_oCigCount.TPUndefined = sBuf;
                        PRI_oLblTPUndefined.Text = sBuf;
                    }
                }
                // The description can come with any index message, so it is applied
                // unconditionally rather than cached.
                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_STRING) > 0)
                {
                    // Goes to the index handler's description label.
                    PRI_oMain.UpdateDesc(oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_STRING, 0));
                }
                if (cigchanged)
                {
                    // Runs before the price block, so the plot updates even when the message
                    // carries no prices.
                    UpdateCig();
                }

                // Bar Chart Stuff

                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST, 0);
                    // After ClearMain the cache is null, so the first price for a new index counts
                    // as a change.
                    if (sBuf != PRI_oBCCount.Basket_Last)
                    {
                        PRI_oBCCount.Basket_Last = sBuf;
                        bcChanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_ASK) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_ASK, 0);
                    // Index ask price, cached for bar 0.
                    if (sBuf != PRI_oBCCount.Basket_Ask)
                    {
                        PRI_oBCCount.Basket_Ask = sBuf;
                        bcChanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_BID) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_BID, 0);
                    // Index bid price, cached for bar 2.
                    if (sBuf != PRI_oBCCount.Basket_Bid)
                    {
                        PRI_oBCCount.Basket_Bid = sBuf;
                        bcChanged = true;
                    }
                }
                if (bcChanged)
                {
                    // UpdateBC itself returns early until all four prices are cached.
                    UpdateBC();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Applies one message for the tradable symbol: an optional feed scale, the last price and
        /// the description.
        /// </summary>
        private void HandleDataSub(OMNM oMnm)
        {
            try
            {
                string sBuf;
                double dBuf;
                // Set by a changed scale or a changed last price; either one redraws the bars.
                bool bcChanged = false;
                // The feed scale is accepted only while the scale is still 1 or came from the
                // feed, so a scale the user entered (or one saved as more than 1) is never
                // overwritten by the feed. Unparseable text or 0 becomes 1.
                if (oMnm.OMgetFieldCount(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_BC_SCALE) > 0 && (PRI_dScale == 1 || PRI_bScaleFromFeed))
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_CQG_FIELD_IDS.CQG_CIG_BC_SCALE, 0);
                    // TryParse uses the current culture and writes 0 when parsing fails, so
                    // unparseable text and "0" both end up as 1.
                    double.TryParse(sBuf, out dBuf);
                    if (dBuf == 0)
                    {
                        dBuf = 1;
                    }
                    // With scale 1, a feed value "50" sets the scale to 50 and marks it as from
                    // the feed; a repeat "50" changes nothing; a later "0" becomes 1 and is
                    // accepted because the flag is still set.
                    if (dBuf != PRI_dScale)
                    {
                        PRI_dScale = dBuf;
                        PRI_bScaleFromFeed = true;
                        bcChanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST) > 0)
                {
                    sBuf = oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_LAST, 0);
                    // Cached as Future_Last, the tradable side of BarChartCount that ClearSub
                    // resets.
                    if (sBuf != PRI_oBCCount.Future_Last)
                    {
                        PRI_oBCCount.Future_Last = sBuf;
                        bcChanged = true;
                    }
                }
                if (oMnm.OMgetFieldCount(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_STRING) > 0)
                {
                    // Goes to the tradable handler's description label.
                    PRI_oSub.UpdateDesc(oMnm.OMgetDataString(OmneI.OMNE_BASKET_FIELD_IDS.OMNE_BASKET_STRING, 0));
                }
                if (bcChanged)
                {
                    // Called after both scale and price are read, so one message redraws the bars
                    // once.
                    UpdateBC();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Detaches both handlers' events before asking each handler to unsubscribe, so no clear or
        /// symbol update comes back into a closing window. The grid SizeChanged hook is removed
        /// last because InitEvents added it.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                PRI_oMain.OnWatchAdded -= OnMainWatchAdded;
                PRI_oMain.OnCleared -= OnMainOnCleared;
                PRI_oMain.OnUpdateSymbol -= OnMainUpdateSymbol;
                PRI_oMain.UnSubscribeOnClose();
                PRI_oSub.OnWatchAdded -= OnSubWatchAdded;
                PRI_oSub.OnCleared -= OnSubCleared;
                PRI_oSub.OnUpdateSymbol -= OnSubUpdateSymbol;
                PRI_oSub.UnSubscribeOnClose();
                // Matches the AddToNotifyList in FrmLoad, so OnGenNotify stops receiving market
                // notifications after close.
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                base.UnSubscribeOnClose();
                // This is the hook that InitEvents added to the grid.
                PRI_oGdU.SizeChanged -= PRI_oGdU_SizeChanged;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // components holds the context menu, so disposing the container also disposes the
                // menu.
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // Called again on failure, so the base disposal still runs when disposing the
                // container throws.
                base.Dispose(bDisposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Indexes));
            PRI_oPnlMiddle = new PanelWithBorder();
            PRI_oPnlBarChart = new PanelWithBorder();
            PRI_oLblLegendGraph = new LinkLabelEx();
            PRI_oLblGraph = new Label();
            PRI_oPnlDiv3 = new PanelWithBorder();
            PRI_oBarChart = new BarChart();
            PRI_oPnlCig = new PanelWithBorder();
            PRI_oLblLegendTracker = new LinkLabelEx();
            PRI_oPlot = new Cig();
            PRI_oLblBidC = new Label();
            PRI_oLblAskC = new Label();
            PRI_oLblTracker = new Label();
            PRI_oPnlDiv2 = new PanelWithBorder();
            PRI_oLblTPGreaterThanAP = new Label();
            PRI_oLblInvBP = new Label();
            PRI_oPnlTop2 = new PanelWithBorder();
            PRI_oLblInvBPC = new Label();
            PRI_oLblInvAPC = new Label();
            PRI_oLblTPUndefined = new Label();
            PRI_oPnlMid2 = new PanelWithBorder();
            PRI_oPnlUp = new PanelWithBorder();
            PRI_oPnlBottom = new PanelWithBorder();
            PRI_oLblInvTP = new Label();
            PRI_oLblInvAP = new Label();
            PRI_oPnlRight = new PanelWithBorder();
            PRI_oPnlLeft = new PanelWithBorder();
            PRI_oLblInvTPC = new Label();
            PRI_oLblTPLessThanBP = new Label();
            PRI_oPnlGdCover = new PanelWithBorder();
            PRI_oPnlGrid = new System.Windows.Forms.Panel();
            PRI_oBnSLeft = new System.Windows.Forms.Button();
            PRI_oBnSRight = new System.Windows.Forms.Button();
            PRI_oPnlHzScrollGd = new PanelWithBorder();
            PRI_oPnlSym = new PanelWithBorder();
            PRI_oPnlScale = new PanelWithBorder();
            PRI_oLblScale = new LinkLabelEx();
            PRI_oNmScale = new Numeric();
            PRI_oPnlBasis = new PanelWithBorder();
            PRI_oLblBasis = new LinkLabelEx();
            PRI_oNmBasis = new Numeric();
            PRI_oLblFuture = new Label();
            PRI_oLblIndex = new Label();
            PRI_oPnlDiv1 = new PanelWithBorder();
            PRI_oPnlSymbol2 = new System.Windows.Forms.Panel();
            PRI_oTxtSymbol2 = new AlphaText();
            PRI_oPnlSymbol = new System.Windows.Forms.Panel();
            PRI_oTxtSymbol = new AlphaText();
            PRI_oLblDesc2 = new LinkLabelEx();
            PRI_oLblDesc = new LinkLabelEx();
            PRI_oPnlLegendGraph = new System.Windows.Forms.Panel();
            PRI_oLblL2Blue = new Label();
            PRI_oLblL2Red = new Label();
            PRI_oPnlL2Blue = new PanelWithBorder();
            PRI_oPnlL2Red = new PanelWithBorder();
            PRI_oLblL2Yellow = new Label();
            PRI_oPnlL2Yellow = new PanelWithBorder();
            PRI_oPnlLegendTracker = new System.Windows.Forms.Panel();
            PRI_oLblL1Red = new Label();
            PRI_oLblL1Green = new Label();
            PRI_oPnlL1Red = new PanelWithBorder();
            PRI_oPnlL1Green = new PanelWithBorder();
            PRI_oLblL1Blue = new Label();
            PRI_oPnlL1Blue = new PanelWithBorder();
            PRI_oMnuGrid = new ContextMenuStripEx(components);
            PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
            PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oMnuIBDash = new System.Windows.Forms.ToolStripMenuItem();
            PRI_oPnlTop.SuspendLayout();
            PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpHIS)).BeginInit();
            PRI_oPnlMiddle.SuspendLayout();
            PRI_oPnlBarChart.SuspendLayout();
            PRI_oPnlCig.SuspendLayout();
            PRI_oPnlGdCover.SuspendLayout();
            PRI_oPnlGrid.SuspendLayout();
            PRI_oPnlSym.SuspendLayout();
            PRI_oPnlScale.SuspendLayout();
            PRI_oPnlBasis.SuspendLayout();
            PRI_oPnlSymbol2.SuspendLayout();
            PRI_oPnlSymbol.SuspendLayout();
            PRI_oPnlLegendGraph.SuspendLayout();
            PRI_oPnlLegendTracker.SuspendLayout();
            PRI_oMnuGrid.SuspendLayout();
            SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            PRI_oTbSettings.Size = new Size(430, 34);
            // 
            // PRI_oImTbButtons
            // 
            PRI_oImTbButtons.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream"));
            PRI_oImTbButtons.Images.SetKeyName(0, "");
            PRI_oImTbButtons.Images.SetKeyName(1, "");
            PRI_oImTbButtons.Images.SetKeyName(2, "");
            PRI_oImTbButtons.Images.SetKeyName(3, "");
            PRI_oImTbButtons.Images.SetKeyName(4, "");
            PRI_oImTbButtons.Images.SetKeyName(5, "");
            PRI_oImTbButtons.Images.SetKeyName(6, "");
            // 
            // PRI_oPnlTop
            // 
            PRI_oPnlTop.Size = new Size(646, 40);
            // 
            // PRI_oPnlToolbar
            // 
            PRI_oPnlToolbar.Location = new Point(216, 0);
            PRI_oPnlToolbar.Size = new Size(430, 40);
            // 
            // PRI_oPnlHeader
            // 
            PRI_oPnlHeader.Size = new Size(216, 40);
            // 
            // PRI_oSbMain
            // 
            PRI_oSbMain.Location = new Point(0, 586);
            PRI_oSbMain.Size = new Size(646, 22);
            // 
            // PRI_oLblPBO
            // 
            PRI_oLblPBO.Location = new Point(350, 276);
            // 
            // PRI_oLblTPBR
            // 
            PRI_oLblTPBR.Location = new Point(210, 275);
            // 
            // PRI_oLblSearchClose
            // 
            PRI_oLblSearchClose.Location = new Point(86, 10);
            // 
            // PRI_oPnlMiddle
            // 
            PRI_oPnlMiddle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            PRI_oPnlMiddle.Angle = 90;
            PRI_oPnlMiddle.AutoScroll = true;
            PRI_oPnlMiddle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlMiddle.BellShape = false;
            PRI_oPnlMiddle.BorderColor = Color.Empty;
            PRI_oPnlMiddle.Controls.Add(PRI_oPnlBarChart);
            PRI_oPnlMiddle.Controls.Add(PRI_oPnlCig);
            PRI_oPnlMiddle.Controls.Add(PRI_oPnlGdCover);
            PRI_oPnlMiddle.Controls.Add(PRI_oPnlSym);
            PRI_oPnlMiddle.GradientColor1 = Color.Gray;
            PRI_oPnlMiddle.GradientColor2 = Color.FromArgb(64, 64, 64);
            PRI_oPnlMiddle.Location = new Point(0, 40);
            PRI_oPnlMiddle.ManualRepaint = false;
            PRI_oPnlMiddle.Name = "PRI_oPnlMiddle";
            PRI_oPnlMiddle.Size = new Size(646, 567);
            PRI_oPnlMiddle.TabIndex = 30;
            // 
            // PRI_oPnlBarChart
            // 
            PRI_oPnlBarChart.Angle = 90;
            PRI_oPnlBarChart.BackColor = Color.DimGray;
            PRI_oPnlBarChart.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlBarChart.BackgroundImage"));
            PRI_oPnlBarChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlBarChart.BellShape = true;
            PRI_oPnlBarChart.BorderColor = Color.Empty;
            PRI_oPnlBarChart.Controls.Add(PRI_oLblLegendGraph);
            PRI_oPnlBarChart.Controls.Add(PRI_oLblGraph);
            PRI_oPnlBarChart.Controls.Add(PRI_oPnlDiv3);
            PRI_oPnlBarChart.Controls.Add(PRI_oBarChart);
            PRI_oPnlBarChart.Dock = DockStyle.Fill;
            PRI_oPnlBarChart.GradientColor1 = Color.FromArgb(44, 44, 44);
            PRI_oPnlBarChart.GradientColor2 = Color.FromArgb(14, 14, 14);
            PRI_oPnlBarChart.Location = new Point(0, 323);
            PRI_oPnlBarChart.ManualRepaint = false;
            PRI_oPnlBarChart.Name = "PRI_oPnlBarChart";
            PRI_oPnlBarChart.Size = new Size(646, 244);
            PRI_oPnlBarChart.TabIndex = 3;
            // 
            // PRI_oLblLegendGraph
            // 
            PRI_oLblLegendGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblLegendGraph.AutoSize = true;
            PRI_oLblLegendGraph.BackColor = Color.Transparent;
            PRI_oLblLegendGraph.Cursor = Cursors.Hand;
            PRI_oLblLegendGraph.Font = new Font("Trebuchet MS", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
            PRI_oLblLegendGraph.ForeColor = Color.DimGray;
            PRI_oLblLegendGraph.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblLegendGraph.LinkColor = Color.DimGray;
            PRI_oLblLegendGraph.Location = new Point(596, 224);
            PRI_oLblLegendGraph.Name = "PRI_oLblLegendGraph";
            PRI_oLblLegendGraph.ShowFocusRect = true;
            PRI_oLblLegendGraph.Size = new Size(37, 15);
            PRI_oLblLegendGraph.TabIndex = 0;
            PRI_oLblLegendGraph.TabStop = true;
            PRI_oLblLegendGraph.Text = "Legend";
            PRI_oLblLegendGraph.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblLegendGraph.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblLegendGraph.OnEnterPressed += LblLegendGraphOnEnterPressed;
            PRI_oLblLegendGraph.MouseUp += LblLegendGraphMouseUp;
            // 
            // PRI_oLblGraph
            // 
            PRI_oLblGraph.BackColor = Color.Transparent;
            PRI_oLblGraph.Dock = DockStyle.Top;
            PRI_oLblGraph.ForeColor = Color.LightSkyBlue;
            PRI_oLblGraph.Location = new Point(0, 1);
            PRI_oLblGraph.Name = "PRI_oLblGraph";
            PRI_oLblGraph.Size = new Size(646, 20);
            PRI_oLblGraph.TabIndex = 167;
            PRI_oLblGraph.Text = "Arbitrage Spotter";
            PRI_oLblGraph.TextAlign = ContentAlignment.BottomCenter;
            // 
            // PRI_oPnlDiv3
            // 
            PRI_oPnlDiv3.Angle = 180;
            PRI_oPnlDiv3.BackColor = Color.Transparent;
            PRI_oPnlDiv3.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlDiv3.BackgroundImage"));
            PRI_oPnlDiv3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlDiv3.BellShape = true;
            PRI_oPnlDiv3.BorderColor = Color.Empty;
            PRI_oPnlDiv3.Dock = DockStyle.Top;
            PRI_oPnlDiv3.GradientColor1 = Color.Transparent;
            PRI_oPnlDiv3.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlDiv3.Location = new Point(0, 0);
            PRI_oPnlDiv3.ManualRepaint = false;
            PRI_oPnlDiv3.Name = "PRI_oPnlDiv3";
            PRI_oPnlDiv3.Size = new Size(646, 1);
            PRI_oPnlDiv3.TabIndex = 154;
            PRI_oPnlDiv3.Text = "One Cancels All";
            // 
            // PRI_oBarChart
            // 
            PRI_oBarChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBarChart.BackColor = Color.Transparent;
            PRI_oBarChart.ForeColor = Color.LemonChiffon;
            PRI_oBarChart.Location = new Point(53, 32);
            PRI_oBarChart.Name = "PRI_oBarChart";
            PRI_oBarChart.Size = new Size(529, 191);
            PRI_oBarChart.TabIndex = 1;
            // 
            // PRI_oPnlCig
            // 
            PRI_oPnlCig.Angle = 90;
            PRI_oPnlCig.BackColor = Color.DimGray;
            PRI_oPnlCig.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlCig.BackgroundImage"));
            PRI_oPnlCig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlCig.BellShape = true;
            PRI_oPnlCig.BorderColor = Color.Empty;
            PRI_oPnlCig.Controls.Add(PRI_oLblLegendTracker);
            PRI_oPnlCig.Controls.Add(PRI_oPlot);
            PRI_oPnlCig.Controls.Add(PRI_oLblBidC);
            PRI_oPnlCig.Controls.Add(PRI_oLblAskC);
            PRI_oPnlCig.Controls.Add(PRI_oLblTracker);
            PRI_oPnlCig.Controls.Add(PRI_oPnlDiv2);
            PRI_oPnlCig.Controls.Add(PRI_oLblTPGreaterThanAP);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvBP);
            PRI_oPnlCig.Controls.Add(PRI_oPnlTop2);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvBPC);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvAPC);
            PRI_oPnlCig.Controls.Add(PRI_oLblTPUndefined);
            PRI_oPnlCig.Controls.Add(PRI_oPnlMid2);
            PRI_oPnlCig.Controls.Add(PRI_oPnlUp);
            PRI_oPnlCig.Controls.Add(PRI_oPnlBottom);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvTP);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvAP);
            PRI_oPnlCig.Controls.Add(PRI_oPnlRight);
            PRI_oPnlCig.Controls.Add(PRI_oPnlLeft);
            PRI_oPnlCig.Controls.Add(PRI_oLblInvTPC);
            PRI_oPnlCig.Controls.Add(PRI_oLblTPLessThanBP);
            PRI_oPnlCig.Dock = DockStyle.Top;
            PRI_oPnlCig.GradientColor1 = Color.FromArgb(44, 44, 44);
            PRI_oPnlCig.GradientColor2 = Color.FromArgb(14, 14, 14);
            PRI_oPnlCig.Location = new Point(0, 190);
            PRI_oPnlCig.ManualRepaint = false;
            PRI_oPnlCig.Name = "PRI_oPnlCig";
            PRI_oPnlCig.Size = new Size(646, 133);
            PRI_oPnlCig.TabIndex = 2;
            // 
            // PRI_oLblLegendTracker
            // 
            PRI_oLblLegendTracker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblLegendTracker.AutoSize = true;
            PRI_oLblLegendTracker.BackColor = Color.Transparent;
            PRI_oLblLegendTracker.Cursor = Cursors.Hand;
            PRI_oLblLegendTracker.Font = new Font("Trebuchet MS", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(238)));
            PRI_oLblLegendTracker.ForeColor = Color.DimGray;
            PRI_oLblLegendTracker.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblLegendTracker.LinkColor = Color.DimGray;
            PRI_oLblLegendTracker.Location = new Point(596, 115);
            PRI_oLblLegendTracker.Name = "PRI_oLblLegendTracker";
            PRI_oLblLegendTracker.ShowFocusRect = true;
            PRI_oLblLegendTracker.Size = new Size(37, 15);
            PRI_oLblLegendTracker.TabIndex = 0;
            PRI_oLblLegendTracker.TabStop = true;
            PRI_oLblLegendTracker.Text = "Legend";
            PRI_oLblLegendTracker.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblLegendTracker.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblLegendTracker.OnEnterPressed += LblLegendTrackerOnEnterPressed;
            PRI_oLblLegendTracker.MouseUp += LblLegendTrackerMouseUp;
            // 
            // PRI_oPlot
            // 
            PRI_oPlot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPlot.BackColor = Color.Transparent;
            PRI_oPlot.ForeColor = Color.LemonChiffon;
            PRI_oPlot.Location = new Point(50, 68);
            PRI_oPlot.Name = "PRI_oPlot";
            PRI_oPlot.Size = new Size(529, 24);
            PRI_oPlot.TabIndex = 1;
            PRI_oPlot.Visible = false;
            PRI_oPlot.Wedge1 = 0.2;
            PRI_oPlot.Wedge2 = 49.8;
            // 
            // PRI_oLblBidC
            // 
            PRI_oLblBidC.AutoSize = true;
            PRI_oLblBidC.BackColor = Color.Transparent;
            PRI_oLblBidC.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(238)));
            PRI_oLblBidC.ForeColor = Color.RoyalBlue;
            PRI_oLblBidC.Location = new Point(48, 51);
            PRI_oLblBidC.Name = "PRI_oLblBidC";
            PRI_oLblBidC.Size = new Size(25, 16);
            PRI_oLblBidC.TabIndex = 162;
            PRI_oLblBidC.Text = "Bid";
            // 
            // PRI_oLblAskC
            // 
            PRI_oLblAskC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblAskC.AutoSize = true;
            PRI_oLblAskC.BackColor = Color.Transparent;
            PRI_oLblAskC.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(238)));
            PRI_oLblAskC.ForeColor = Color.FromArgb(192, 0, 0);
            PRI_oLblAskC.Location = new Point(557, 51);
            PRI_oLblAskC.Name = "PRI_oLblAskC";
            PRI_oLblAskC.Size = new Size(28, 16);
            PRI_oLblAskC.TabIndex = 163;
            PRI_oLblAskC.Text = "Ask";
            // 
            // PRI_oLblTracker
            // 
            PRI_oLblTracker.BackColor = Color.Transparent;
            PRI_oLblTracker.Dock = DockStyle.Top;
            PRI_oLblTracker.ForeColor = Color.LightSkyBlue;
            PRI_oLblTracker.Location = new Point(0, 1);
            PRI_oLblTracker.Name = "PRI_oLblTracker";
            PRI_oLblTracker.Size = new Size(646, 20);
            PRI_oLblTracker.TabIndex = 166;
            PRI_oLblTracker.Text = "Bid-Ask Tracker";
            PRI_oLblTracker.TextAlign = ContentAlignment.BottomCenter;
            // 
            // PRI_oPnlDiv2
            // 
            PRI_oPnlDiv2.Angle = 180;
            PRI_oPnlDiv2.BackColor = Color.Transparent;
            PRI_oPnlDiv2.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlDiv2.BackgroundImage"));
            PRI_oPnlDiv2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlDiv2.BellShape = true;
            PRI_oPnlDiv2.BorderColor = Color.Empty;
            PRI_oPnlDiv2.Dock = DockStyle.Top;
            PRI_oPnlDiv2.GradientColor1 = Color.Transparent;
            PRI_oPnlDiv2.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlDiv2.Location = new Point(0, 0);
            PRI_oPnlDiv2.ManualRepaint = false;
            PRI_oPnlDiv2.Name = "PRI_oPnlDiv2";
            PRI_oPnlDiv2.Size = new Size(646, 1);
            PRI_oPnlDiv2.TabIndex = 154;
            PRI_oPnlDiv2.Text = "One Cancels All";
            // 
            // PRI_oLblTPGreaterThanAP
            // 
            PRI_oLblTPGreaterThanAP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblTPGreaterThanAP.BackColor = Color.Transparent;
            PRI_oLblTPGreaterThanAP.ForeColor = Color.LemonChiffon;
            PRI_oLblTPGreaterThanAP.Location = new Point(597, 68);
            PRI_oLblTPGreaterThanAP.Name = "PRI_oLblTPGreaterThanAP";
            PRI_oLblTPGreaterThanAP.Size = new Size(32, 24);
            PRI_oLblTPGreaterThanAP.TabIndex = 164;
            PRI_oLblTPGreaterThanAP.Text = "11";
            PRI_oLblTPGreaterThanAP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // PRI_oLblInvBP
            // 
            PRI_oLblInvBP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvBP.AutoSize = true;
            PRI_oLblInvBP.BackColor = Color.Transparent;
            PRI_oLblInvBP.ForeColor = Color.LemonChiffon;
            PRI_oLblInvBP.Location = new Point(226, 31);
            PRI_oLblInvBP.Name = "PRI_oLblInvBP";
            PRI_oLblInvBP.Size = new Size(20, 16);
            PRI_oLblInvBP.TabIndex = 157;
            PRI_oLblInvBP.Text = "11";
            // 
            // PRI_oPnlTop2
            // 
            PRI_oPnlTop2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlTop2.Angle = 180;
            PRI_oPnlTop2.BackColor = Color.Transparent;
            PRI_oPnlTop2.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlTop2.BackgroundImage"));
            PRI_oPnlTop2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlTop2.BellShape = true;
            PRI_oPnlTop2.BorderColor = Color.Empty;
            PRI_oPnlTop2.GradientColor1 = Color.Transparent;
            PRI_oPnlTop2.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlTop2.Location = new Point(35, 61);
            PRI_oPnlTop2.ManualRepaint = false;
            PRI_oPnlTop2.Name = "PRI_oPnlTop2";
            PRI_oPnlTop2.Size = new Size(563, 1);
            PRI_oPnlTop2.TabIndex = 147;
            PRI_oPnlTop2.Text = "One Cancels All";
            // 
            // PRI_oLblInvBPC
            // 
            PRI_oLblInvBPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvBPC.AutoSize = true;
            PRI_oLblInvBPC.BackColor = Color.Transparent;
            PRI_oLblInvBPC.ForeColor = Color.LemonChiffon;
            PRI_oLblInvBPC.Location = new Point(165, 31);
            PRI_oLblInvBPC.Name = "PRI_oLblInvBPC";
            PRI_oLblInvBPC.Size = new Size(59, 16);
            PRI_oLblInvBPC.TabIndex = 156;
            PRI_oLblInvBPC.Text = "Invalid Bid";
            // 
            // PRI_oLblInvAPC
            // 
            PRI_oLblInvAPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvAPC.AutoSize = true;
            PRI_oLblInvAPC.BackColor = Color.Transparent;
            PRI_oLblInvAPC.ForeColor = Color.LemonChiffon;
            PRI_oLblInvAPC.Location = new Point(277, 31);
            PRI_oLblInvAPC.Name = "PRI_oLblInvAPC";
            PRI_oLblInvAPC.Size = new Size(61, 16);
            PRI_oLblInvAPC.TabIndex = 158;
            PRI_oLblInvAPC.Text = "Invalid Ask";
            // 
            // PRI_oLblTPUndefined
            // 
            PRI_oLblTPUndefined.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oLblTPUndefined.AutoSize = true;
            PRI_oLblTPUndefined.BackColor = Color.Transparent;
            PRI_oLblTPUndefined.ForeColor = Color.LemonChiffon;
            PRI_oLblTPUndefined.Location = new Point(597, 94);
            PRI_oLblTPUndefined.Name = "PRI_oLblTPUndefined";
            PRI_oLblTPUndefined.Size = new Size(20, 16);
            PRI_oLblTPUndefined.TabIndex = 165;
            PRI_oLblTPUndefined.Text = "11";
            // 
            // PRI_oPnlMid2
            // 
            PRI_oPnlMid2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oPnlMid2.Angle = 90;
            PRI_oPnlMid2.BackColor = Color.Transparent;
            PRI_oPnlMid2.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlMid2.BackgroundImage"));
            PRI_oPnlMid2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlMid2.BellShape = true;
            PRI_oPnlMid2.BorderColor = Color.Empty;
            PRI_oPnlMid2.GradientColor1 = Color.DarkKhaki;
            PRI_oPnlMid2.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlMid2.Location = new Point(314, 61);
            PRI_oPnlMid2.ManualRepaint = false;
            PRI_oPnlMid2.Name = "PRI_oPnlMid2";
            PRI_oPnlMid2.Size = new Size(1, 38);
            PRI_oPnlMid2.TabIndex = 153;
            PRI_oPnlMid2.Text = "One Cancels All";
            // 
            // PRI_oPnlUp
            // 
            PRI_oPnlUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlUp.Angle = 180;
            PRI_oPnlUp.BackColor = Color.Transparent;
            PRI_oPnlUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlUp.BellShape = true;
            PRI_oPnlUp.BorderColor = Color.Empty;
            PRI_oPnlUp.GradientColor1 = Color.Transparent;
            PRI_oPnlUp.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlUp.Location = new Point(35, 61);
            PRI_oPnlUp.ManualRepaint = false;
            PRI_oPnlUp.Name = "PRI_oPnlUp";
            PRI_oPnlUp.Size = new Size(563, 1);
            PRI_oPnlUp.TabIndex = 147;
            PRI_oPnlUp.Text = "One Cancels All";
            // 
            // PRI_oPnlBottom
            // 
            PRI_oPnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlBottom.Angle = 180;
            PRI_oPnlBottom.BackColor = Color.Transparent;
            PRI_oPnlBottom.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlBottom.BackgroundImage"));
            PRI_oPnlBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlBottom.BellShape = true;
            PRI_oPnlBottom.BorderColor = Color.Empty;
            PRI_oPnlBottom.GradientColor1 = Color.Transparent;
            PRI_oPnlBottom.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlBottom.Location = new Point(34, 98);
            PRI_oPnlBottom.ManualRepaint = false;
            PRI_oPnlBottom.Name = "PRI_oPnlBottom";
            PRI_oPnlBottom.Size = new Size(563, 1);
            PRI_oPnlBottom.TabIndex = 148;
            PRI_oPnlBottom.Text = "One Cancels All";
            // 
            // PRI_oLblInvTP
            // 
            PRI_oLblInvTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvTP.AutoSize = true;
            PRI_oLblInvTP.BackColor = Color.Transparent;
            PRI_oLblInvTP.ForeColor = Color.LemonChiffon;
            PRI_oLblInvTP.Location = new Point(462, 31);
            PRI_oLblInvTP.Name = "PRI_oLblInvTP";
            PRI_oLblInvTP.Size = new Size(20, 16);
            PRI_oLblInvTP.TabIndex = 161;
            PRI_oLblInvTP.Text = "11";
            // 
            // PRI_oLblInvAP
            // 
            PRI_oLblInvAP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvAP.AutoSize = true;
            PRI_oLblInvAP.BackColor = Color.Transparent;
            PRI_oLblInvAP.ForeColor = Color.LemonChiffon;
            PRI_oLblInvAP.Location = new Point(338, 31);
            PRI_oLblInvAP.Name = "PRI_oLblInvAP";
            PRI_oLblInvAP.Size = new Size(20, 16);
            PRI_oLblInvAP.TabIndex = 159;
            PRI_oLblInvAP.Text = "11";
            // 
            // PRI_oPnlRight
            // 
            PRI_oPnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlRight.Angle = 90;
            PRI_oPnlRight.BackColor = Color.Transparent;
            PRI_oPnlRight.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlRight.BackgroundImage"));
            PRI_oPnlRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlRight.BellShape = true;
            PRI_oPnlRight.BorderColor = Color.Empty;
            PRI_oPnlRight.GradientColor1 = Color.Transparent;
            PRI_oPnlRight.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlRight.Location = new Point(585, 61);
            PRI_oPnlRight.ManualRepaint = false;
            PRI_oPnlRight.Name = "PRI_oPnlRight";
            PRI_oPnlRight.Size = new Size(1, 38);
            PRI_oPnlRight.TabIndex = 151;
            PRI_oPnlRight.Text = "One Cancels All";
            PRI_oPnlRight.Visible = false;
            // 
            // PRI_oPnlLeft
            // 
            PRI_oPnlLeft.Angle = 90;
            PRI_oPnlLeft.BackColor = Color.Transparent;
            PRI_oPnlLeft.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlLeft.BackgroundImage"));
            PRI_oPnlLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlLeft.BellShape = true;
            PRI_oPnlLeft.BorderColor = Color.Empty;
            PRI_oPnlLeft.GradientColor1 = Color.Transparent;
            PRI_oPnlLeft.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlLeft.Location = new Point(44, 61);
            PRI_oPnlLeft.ManualRepaint = false;
            PRI_oPnlLeft.Name = "PRI_oPnlLeft";
            PRI_oPnlLeft.Size = new Size(1, 38);
            PRI_oPnlLeft.TabIndex = 152;
            PRI_oPnlLeft.Text = "One Cancels All";
            PRI_oPnlLeft.Visible = false;
            // 
            // PRI_oLblInvTPC
            // 
            PRI_oLblInvTPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            PRI_oLblInvTPC.AutoSize = true;
            PRI_oLblInvTPC.BackColor = Color.Transparent;
            PRI_oLblInvTPC.ForeColor = Color.LemonChiffon;
            PRI_oLblInvTPC.Location = new Point(385, 31);
            PRI_oLblInvTPC.Name = "PRI_oLblInvTPC";
            PRI_oLblInvTPC.Size = new Size(73, 16);
            PRI_oLblInvTPC.TabIndex = 160;
            PRI_oLblInvTPC.Text = "Invalid Trade";
            // 
            // PRI_oLblTPLessThanBP
            // 
            PRI_oLblTPLessThanBP.BackColor = Color.Transparent;
            PRI_oLblTPLessThanBP.ForeColor = Color.LemonChiffon;
            PRI_oLblTPLessThanBP.Location = new Point(16, 68);
            PRI_oLblTPLessThanBP.Name = "PRI_oLblTPLessThanBP";
            PRI_oLblTPLessThanBP.Size = new Size(33, 24);
            PRI_oLblTPLessThanBP.TabIndex = 155;
            PRI_oLblTPLessThanBP.Text = "11";
            PRI_oLblTPLessThanBP.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // PRI_oPnlGdCover
            // 
            PRI_oPnlGdCover.Angle = 90;
            PRI_oPnlGdCover.BackColor = Color.DimGray;
            PRI_oPnlGdCover.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlGdCover.BackgroundImage"));
            PRI_oPnlGdCover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlGdCover.BellShape = true;
            PRI_oPnlGdCover.BorderColor = Color.Empty;
            PRI_oPnlGdCover.Controls.Add(PRI_oPnlGrid);
            PRI_oPnlGdCover.Dock = DockStyle.Top;
            PRI_oPnlGdCover.GradientColor1 = Color.FromArgb(44, 44, 44);
            PRI_oPnlGdCover.GradientColor2 = Color.FromArgb(14, 14, 14);
            PRI_oPnlGdCover.Location = new Point(0, 75);
            PRI_oPnlGdCover.ManualRepaint = false;
            PRI_oPnlGdCover.Name = "PRI_oPnlGdCover";
            PRI_oPnlGdCover.Size = new Size(646, 115);
            PRI_oPnlGdCover.TabIndex = 1;
            // 
            // PRI_oPnlGrid
            // 
            PRI_oPnlGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlGrid.BackColor = Color.FromArgb(64, 64, 64);
            PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlGrid.Controls.Add(PRI_oBnSLeft);
            PRI_oPnlGrid.Controls.Add(PRI_oBnSRight);
            PRI_oPnlGrid.Controls.Add(PRI_oPnlHzScrollGd);
            PRI_oPnlGrid.Location = new Point(7, 13);
            PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            PRI_oPnlGrid.Size = new Size(632, 87);
            PRI_oPnlGrid.TabIndex = 116;
            // 
            // PRI_oBnSLeft
            // 
            PRI_oBnSLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            PRI_oBnSLeft.BackColor = Color.Transparent;
            PRI_oBnSLeft.Font = new Font("Wingdings", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(2)));
            PRI_oBnSLeft.Location = new Point(0, 71);
            PRI_oBnSLeft.Name = "PRI_oBnSLeft";
            PRI_oBnSLeft.Size = new Size(20, 16);
            PRI_oBnSLeft.TabIndex = 134;
            PRI_oBnSLeft.UseVisualStyleBackColor = false;
            PRI_oBnSLeft.Visible = false;
            PRI_oBnSLeft.MouseDown += BnSLeftMouseDown;
            PRI_oBnSLeft.MouseUp += BnSMouseUp;
            // 
            // PRI_oBnSRight
            // 
            PRI_oBnSRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oBnSRight.BackColor = Color.Transparent;
            PRI_oBnSRight.Font = new Font("Wingdings", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(2)));
            PRI_oBnSRight.Location = new Point(612, 72);
            PRI_oBnSRight.Name = "PRI_oBnSRight";
            PRI_oBnSRight.Size = new Size(20, 16);
            PRI_oBnSRight.TabIndex = 135;
            PRI_oBnSRight.UseVisualStyleBackColor = false;
            PRI_oBnSRight.Visible = false;
            PRI_oBnSRight.MouseDown += BnSRightMouseDown;
            PRI_oBnSRight.MouseUp += BnSMouseUp;
            // 
            // PRI_oPnlHzScrollGd
            // 
            PRI_oPnlHzScrollGd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlHzScrollGd.Angle = 180;
            PRI_oPnlHzScrollGd.BackColor = Color.Transparent;
            PRI_oPnlHzScrollGd.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlHzScrollGd.BackgroundImage"));
            PRI_oPnlHzScrollGd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlHzScrollGd.BellShape = true;
            PRI_oPnlHzScrollGd.BorderColor = Color.Empty;
            PRI_oPnlHzScrollGd.ForeColor = Color.Black;
            PRI_oPnlHzScrollGd.GradientColor1 = Color.FromArgb(35, 6, 6);
            PRI_oPnlHzScrollGd.GradientColor2 = Color.FromArgb(133, 25, 25);
            PRI_oPnlHzScrollGd.Location = new Point(16, 79);
            PRI_oPnlHzScrollGd.ManualRepaint = false;
            PRI_oPnlHzScrollGd.Name = "PRI_oPnlHzScrollGd";
            PRI_oPnlHzScrollGd.Size = new Size(603, 1);
            PRI_oPnlHzScrollGd.TabIndex = 131;
            PRI_oPnlHzScrollGd.Visible = false;
            // 
            // PRI_oPnlSym
            // 
            PRI_oPnlSym.Angle = 90;
            PRI_oPnlSym.BackColor = Color.DimGray;
            PRI_oPnlSym.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlSym.BackgroundImage"));
            PRI_oPnlSym.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlSym.BellShape = true;
            PRI_oPnlSym.BorderColor = Color.Empty;
            PRI_oPnlSym.Controls.Add(PRI_oPnlScale);
            PRI_oPnlSym.Controls.Add(PRI_oPnlBasis);
            PRI_oPnlSym.Controls.Add(PRI_oLblFuture);
            PRI_oPnlSym.Controls.Add(PRI_oLblIndex);
            PRI_oPnlSym.Controls.Add(PRI_oPnlDiv1);
            PRI_oPnlSym.Controls.Add(PRI_oPnlSymbol2);
            PRI_oPnlSym.Controls.Add(PRI_oPnlSymbol);
            PRI_oPnlSym.Controls.Add(PRI_oLblDesc2);
            PRI_oPnlSym.Controls.Add(PRI_oLblDesc);
            PRI_oPnlSym.Dock = DockStyle.Top;
            PRI_oPnlSym.GradientColor1 = Color.FromArgb(44, 44, 44);
            PRI_oPnlSym.GradientColor2 = Color.FromArgb(14, 14, 14);
            PRI_oPnlSym.Location = new Point(0, 0);
            PRI_oPnlSym.ManualRepaint = false;
            PRI_oPnlSym.Name = "PRI_oPnlSym";
            PRI_oPnlSym.Size = new Size(646, 75);
            PRI_oPnlSym.TabIndex = 0;
            // 
            // PRI_oPnlScale
            // 
            PRI_oPnlScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlScale.Angle = 90;
            PRI_oPnlScale.BackColor = Color.Transparent;
            PRI_oPnlScale.BellShape = false;
            PRI_oPnlScale.BorderColor = Color.Transparent;
            PRI_oPnlScale.Controls.Add(PRI_oLblScale);
            PRI_oPnlScale.Controls.Add(PRI_oNmScale);
            PRI_oPnlScale.GradientColor1 = Color.Empty;
            PRI_oPnlScale.GradientColor2 = Color.Empty;
            PRI_oPnlScale.Location = new Point(465, 39);
            PRI_oPnlScale.ManualRepaint = false;
            PRI_oPnlScale.Name = "PRI_oPnlScale";
            PRI_oPnlScale.Size = new Size(75, 24);
            PRI_oPnlScale.TabIndex = 5;
            // 
            // PRI_oLblScale
            // 
            PRI_oLblScale.AutoSize = true;
            PRI_oLblScale.BackColor = Color.Transparent;
            PRI_oLblScale.Cursor = Cursors.Hand;
            PRI_oLblScale.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            PRI_oLblScale.ForeColor = Color.LightSkyBlue;
            PRI_oLblScale.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblScale.LinkColor = Color.LightSkyBlue;
            PRI_oLblScale.Location = new Point(2, 4);
            PRI_oLblScale.Name = "PRI_oLblScale";
            PRI_oLblScale.ShowFocusRect = true;
            PRI_oLblScale.Size = new Size(62, 16);
            PRI_oLblScale.TabIndex = 1;
            PRI_oLblScale.TabStop = true;
            PRI_oLblScale.Text = "Scale: 0.00";
            PRI_oLblScale.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblScale.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblScale.OnEnterPressed += LblScaleEnterPressed;
            PRI_oLblScale.SizeChanged += LblScaleSizeChanged;
            PRI_oLblScale.MouseUp += LblScaleMouseUp;
            // 
            // PRI_oNmScale
            // 
            PRI_oNmScale.BackColor = SystemColors.Control;
            PRI_oNmScale.DecimalPlaces = 0;
            PRI_oNmScale.FocusOnUpDown = false;
            PRI_oNmScale.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oNmScale.FormatString = null;
            PRI_oNmScale.FormatText = false;
            PRI_oNmScale.HandleMouseEnter = false;
            PRI_oNmScale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            PRI_oNmScale.Location = new Point(8, 2);
            PRI_oNmScale.Name = "PRI_oNmScale";
            PRI_oNmScale.ReadOnly = false;
            PRI_oNmScale.RightToLeft = System.Windows.Forms.RightToLeft.No;
            PRI_oNmScale.SelectAllOnEnter = false;
            PRI_oNmScale.Size = new Size(64, 21);
            PRI_oNmScale.TabIndex = 91;
            PRI_oNmScale.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            PRI_oNmScale.Visible = false;
            PRI_oNmScale.OnEnterPressed += NmScaleOnEnterPressed;
            PRI_oNmScale.Leave += NmScaleLeave;
            // 
            // PRI_oPnlBasis
            // 
            PRI_oPnlBasis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oPnlBasis.Angle = 90;
            PRI_oPnlBasis.BackColor = Color.Transparent;
            PRI_oPnlBasis.BellShape = false;
            PRI_oPnlBasis.BorderColor = Color.Transparent;
            PRI_oPnlBasis.Controls.Add(PRI_oLblBasis);
            PRI_oPnlBasis.Controls.Add(PRI_oNmBasis);
            PRI_oPnlBasis.GradientColor1 = Color.Empty;
            PRI_oPnlBasis.GradientColor2 = Color.Empty;
            PRI_oPnlBasis.Location = new Point(547, 39);
            PRI_oPnlBasis.ManualRepaint = false;
            PRI_oPnlBasis.Name = "PRI_oPnlBasis";
            PRI_oPnlBasis.Size = new Size(75, 24);
            PRI_oPnlBasis.TabIndex = 6;
            // 
            // PRI_oLblBasis
            // 
            PRI_oLblBasis.AutoSize = true;
            PRI_oLblBasis.BackColor = Color.Transparent;
            PRI_oLblBasis.Cursor = Cursors.Hand;
            PRI_oLblBasis.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            PRI_oLblBasis.ForeColor = Color.LightSkyBlue;
            PRI_oLblBasis.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblBasis.LinkColor = Color.LightSkyBlue;
            PRI_oLblBasis.Location = new Point(2, 4);
            PRI_oLblBasis.Name = "PRI_oLblBasis";
            PRI_oLblBasis.ShowFocusRect = true;
            PRI_oLblBasis.Size = new Size(62, 16);
            PRI_oLblBasis.TabIndex = 0;
            PRI_oLblBasis.TabStop = true;
            PRI_oLblBasis.Text = "Basis: 0.00";
            PRI_oLblBasis.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblBasis.VisitedLinkColor = Color.FromArgb(0, 70, 213);
            PRI_oLblBasis.OnEnterPressed += LblBasisEnterPressed;
            PRI_oLblBasis.SizeChanged += LblBasisSizeChanged;
            PRI_oLblBasis.MouseUp += LblBasisMouseUp;
            // 
            // PRI_oNmBasis
            // 
            PRI_oNmBasis.BackColor = SystemColors.Control;
            PRI_oNmBasis.DecimalPlaces = 0;
            PRI_oNmBasis.FocusOnUpDown = false;
            PRI_oNmBasis.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oNmBasis.FormatString = null;
            PRI_oNmBasis.FormatText = false;
            PRI_oNmBasis.HandleMouseEnter = false;
            PRI_oNmBasis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            PRI_oNmBasis.Location = new Point(8, 2);
            PRI_oNmBasis.Name = "PRI_oNmBasis";
            PRI_oNmBasis.ReadOnly = false;
            PRI_oNmBasis.RightToLeft = System.Windows.Forms.RightToLeft.No;
            PRI_oNmBasis.SelectAllOnEnter = false;
            PRI_oNmBasis.Size = new Size(64, 21);
            PRI_oNmBasis.TabIndex = 91;
            PRI_oNmBasis.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            PRI_oNmBasis.Visible = false;
            PRI_oNmBasis.OnEnterPressed += NmBasisOnEnterPressed;
            PRI_oNmBasis.Leave += NmBasisLeave;
            // 
            // PRI_oLblFuture
            // 
            PRI_oLblFuture.AutoSize = true;
            PRI_oLblFuture.BackColor = Color.Transparent;
            PRI_oLblFuture.ForeColor = Color.LightSkyBlue;
            PRI_oLblFuture.Location = new Point(18, 45);
            PRI_oLblFuture.Name = "PRI_oLblFuture";
            PRI_oLblFuture.Size = new Size(87, 16);
            PRI_oLblFuture.TabIndex = 2;
            PRI_oLblFuture.Text = "Tradable Symbol";
            PRI_oLblFuture.TextAlign = ContentAlignment.TopRight;
            // 
            // PRI_oLblIndex
            // 
            PRI_oLblIndex.AutoSize = true;
            PRI_oLblIndex.BackColor = Color.Transparent;
            PRI_oLblIndex.ForeColor = Color.LightSkyBlue;
            PRI_oLblIndex.Location = new Point(69, 19);
            PRI_oLblIndex.Name = "PRI_oLblIndex";
            PRI_oLblIndex.Size = new Size(36, 16);
            PRI_oLblIndex.TabIndex = 0;
            PRI_oLblIndex.Text = "Index";
            PRI_oLblIndex.TextAlign = ContentAlignment.TopRight;
            // 
            // PRI_oPnlDiv1
            // 
            PRI_oPnlDiv1.Angle = 180;
            PRI_oPnlDiv1.BackColor = Color.Transparent;
            PRI_oPnlDiv1.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlDiv1.BackgroundImage"));
            PRI_oPnlDiv1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlDiv1.BellShape = true;
            PRI_oPnlDiv1.BorderColor = Color.Empty;
            PRI_oPnlDiv1.Dock = DockStyle.Bottom;
            PRI_oPnlDiv1.GradientColor1 = Color.Transparent;
            PRI_oPnlDiv1.GradientColor2 = Color.DarkKhaki;
            PRI_oPnlDiv1.Location = new Point(0, 74);
            PRI_oPnlDiv1.ManualRepaint = false;
            PRI_oPnlDiv1.Name = "PRI_oPnlDiv1";
            PRI_oPnlDiv1.Size = new Size(646, 1);
            PRI_oPnlDiv1.TabIndex = 148;
            PRI_oPnlDiv1.Text = "One Cancels All";
            // 
            // PRI_oPnlSymbol2
            // 
            PRI_oPnlSymbol2.BackColor = Color.Transparent;
            PRI_oPnlSymbol2.Controls.Add(PRI_oTxtSymbol2);
            PRI_oPnlSymbol2.Location = new Point(114, 43);
            PRI_oPnlSymbol2.Name = "PRI_oPnlSymbol2";
            PRI_oPnlSymbol2.Size = new Size(120, 20);
            PRI_oPnlSymbol2.TabIndex = 3;
            // 
            // PRI_oTxtSymbol2
            // 
            PRI_oTxtSymbol2.BackAlpha = 0;
            PRI_oTxtSymbol2.BackColor = Color.FromArgb(0, 0, 0);
            PRI_oTxtSymbol2.BorderStyle = BorderStyle.None;
            PRI_oTxtSymbol2.Dock = DockStyle.Fill;
            PRI_oTxtSymbol2.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            PRI_oTxtSymbol2.ForeColor = Color.White;
            PRI_oTxtSymbol2.Location = new Point(0, 0);
            PRI_oTxtSymbol2.Multiline = true;
            PRI_oTxtSymbol2.Name = "PRI_oTxtSymbol2";
            PRI_oTxtSymbol2.SelectAllOnEnter = false;
            PRI_oTxtSymbol2.Size = new Size(120, 20);
            PRI_oTxtSymbol2.TabIndex = 0;
            PRI_oTxtSymbol2.Tag = "";
            PRI_oTxtSymbol2.Text = "ss";
            // 
            // PRI_oPnlSymbol
            // 
            PRI_oPnlSymbol.BackColor = Color.Transparent;
            PRI_oPnlSymbol.Controls.Add(PRI_oTxtSymbol);
            PRI_oPnlSymbol.Location = new Point(114, 17);
            PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
            PRI_oPnlSymbol.Size = new Size(120, 20);
            PRI_oPnlSymbol.TabIndex = 0;
            // 
            // PRI_oTxtSymbol
            // 
            PRI_oTxtSymbol.BackAlpha = 0;
            PRI_oTxtSymbol.BackColor = Color.FromArgb(0, 0, 0);
            PRI_oTxtSymbol.BorderStyle = BorderStyle.None;
            PRI_oTxtSymbol.Dock = DockStyle.Fill;
            PRI_oTxtSymbol.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            PRI_oTxtSymbol.ForeColor = Color.White;
            PRI_oTxtSymbol.Location = new Point(0, 0);
            PRI_oTxtSymbol.Multiline = true;
            PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
            PRI_oTxtSymbol.SelectAllOnEnter = false;
            PRI_oTxtSymbol.Size = new Size(120, 20);
            PRI_oTxtSymbol.TabIndex = 0;
            PRI_oTxtSymbol.Tag = "";
            PRI_oTxtSymbol.Text = "ss";
            // 
            // PRI_oLblDesc2
            // 
            PRI_oLblDesc2.AutoSize = true;
            PRI_oLblDesc2.BackColor = Color.Transparent;
            PRI_oLblDesc2.Font = new Font("Trebuchet MS", 9.75F);
            PRI_oLblDesc2.ForeColor = Color.White;
            PRI_oLblDesc2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblDesc2.LinkColor = Color.White;
            PRI_oLblDesc2.Location = new Point(232, 41);
            PRI_oLblDesc2.Name = "PRI_oLblDesc2";
            PRI_oLblDesc2.ShowFocusRect = false;
            PRI_oLblDesc2.Size = new Size(22, 18);
            PRI_oLblDesc2.TabIndex = 4;
            PRI_oLblDesc2.TabStop = true;
            PRI_oLblDesc2.Text = "dd";
            PRI_oLblDesc2.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblDesc2.UseMnemonic = false;
            PRI_oLblDesc2.Visible = false;
            // 
            // PRI_oLblDesc
            // 
            PRI_oLblDesc.AutoSize = true;
            PRI_oLblDesc.BackColor = Color.Transparent;
            PRI_oLblDesc.Font = new Font("Trebuchet MS", 9.75F);
            PRI_oLblDesc.ForeColor = Color.White;
            PRI_oLblDesc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            PRI_oLblDesc.LinkColor = Color.White;
            PRI_oLblDesc.Location = new Point(232, 15);
            PRI_oLblDesc.Name = "PRI_oLblDesc";
            PRI_oLblDesc.ShowFocusRect = false;
            PRI_oLblDesc.Size = new Size(22, 18);
            PRI_oLblDesc.TabIndex = 1;
            PRI_oLblDesc.TabStop = true;
            PRI_oLblDesc.Text = "dd";
            PRI_oLblDesc.TextAlign = ContentAlignment.MiddleLeft;
            PRI_oLblDesc.UseMnemonic = false;
            PRI_oLblDesc.Visible = false;
            // 
            // PRI_oPnlLegendGraph
            // 
            PRI_oPnlLegendGraph.BackColor = Color.Transparent;
            PRI_oPnlLegendGraph.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlLegendGraph.BackgroundImage"));
            PRI_oPnlLegendGraph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlLegendGraph.Controls.Add(PRI_oLblL2Blue);
            PRI_oPnlLegendGraph.Controls.Add(PRI_oLblL2Red);
            PRI_oPnlLegendGraph.Controls.Add(PRI_oPnlL2Blue);
            PRI_oPnlLegendGraph.Controls.Add(PRI_oPnlL2Red);
            PRI_oPnlLegendGraph.Controls.Add(PRI_oLblL2Yellow);
            PRI_oPnlLegendGraph.Controls.Add(PRI_oPnlL2Yellow);
            PRI_oPnlLegendGraph.Location = new Point(5, 439);
            PRI_oPnlLegendGraph.Name = "PRI_oPnlLegendGraph";
            PRI_oPnlLegendGraph.Size = new Size(436, 80);
            PRI_oPnlLegendGraph.TabIndex = 169;
            PRI_oPnlLegendGraph.Text = "One Cancels All";
            PRI_oPnlLegendGraph.Visible = false;
            // 
            // PRI_oLblL2Blue
            // 
            PRI_oLblL2Blue.AutoSize = true;
            PRI_oLblL2Blue.BackColor = Color.Transparent;
            PRI_oLblL2Blue.ForeColor = Color.Silver;
            PRI_oLblL2Blue.Location = new Point(53, 57);
            PRI_oLblL2Blue.Name = "PRI_oLblL2Blue";
            PRI_oLblL2Blue.Size = new Size(175, 16);
            PRI_oLblL2Blue.TabIndex = 174;
            PRI_oLblL2Blue.Text = "Index Bid Price - Index Last Price";
            // 
            // PRI_oLblL2Red
            // 
            PRI_oLblL2Red.AutoSize = true;
            PRI_oLblL2Red.BackColor = Color.Transparent;
            PRI_oLblL2Red.ForeColor = Color.Silver;
            PRI_oLblL2Red.Location = new Point(53, 34);
            PRI_oLblL2Red.Name = "PRI_oLblL2Red";
            PRI_oLblL2Red.Size = new Size(303, 16);
            PRI_oLblL2Red.TabIndex = 173;
            PRI_oLblL2Red.Text = "Tradable Symbol Last Price * Scale - Basis - Index Last Price";
            // 
            // PRI_oPnlL2Blue
            // 
            PRI_oPnlL2Blue.Angle = 90;
            PRI_oPnlL2Blue.BackColor = Color.Transparent;
            PRI_oPnlL2Blue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL2Blue.BellShape = true;
            PRI_oPnlL2Blue.BorderColor = Color.Empty;
            PRI_oPnlL2Blue.GradientColor1 = Color.SkyBlue;
            PRI_oPnlL2Blue.GradientColor2 = Color.Blue;
            PRI_oPnlL2Blue.Location = new Point(14, 57);
            PRI_oPnlL2Blue.ManualRepaint = false;
            PRI_oPnlL2Blue.Name = "PRI_oPnlL2Blue";
            PRI_oPnlL2Blue.Size = new Size(27, 16);
            PRI_oPnlL2Blue.TabIndex = 172;
            PRI_oPnlL2Blue.Text = "One Cancels All";
            // 
            // PRI_oPnlL2Red
            // 
            PRI_oPnlL2Red.Angle = 90;
            PRI_oPnlL2Red.BackColor = Color.Transparent;
            PRI_oPnlL2Red.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL2Red.BellShape = true;
            PRI_oPnlL2Red.BorderColor = Color.Empty;
            PRI_oPnlL2Red.GradientColor1 = Color.Red;
            PRI_oPnlL2Red.GradientColor2 = Color.DarkRed;
            PRI_oPnlL2Red.Location = new Point(14, 33);
            PRI_oPnlL2Red.ManualRepaint = false;
            PRI_oPnlL2Red.Name = "PRI_oPnlL2Red";
            PRI_oPnlL2Red.Size = new Size(27, 16);
            PRI_oPnlL2Red.TabIndex = 171;
            PRI_oPnlL2Red.Text = "One Cancels All";
            // 
            // PRI_oLblL2Yellow
            // 
            PRI_oLblL2Yellow.AutoSize = true;
            PRI_oLblL2Yellow.BackColor = Color.Transparent;
            PRI_oLblL2Yellow.ForeColor = Color.Silver;
            PRI_oLblL2Yellow.Location = new Point(53, 10);
            PRI_oLblL2Yellow.Name = "PRI_oLblL2Yellow";
            PRI_oLblL2Yellow.Size = new Size(177, 16);
            PRI_oLblL2Yellow.TabIndex = 170;
            PRI_oLblL2Yellow.Text = "Index Ask Price - Index Last Price";
            // 
            // PRI_oPnlL2Yellow
            // 
            PRI_oPnlL2Yellow.Angle = 90;
            PRI_oPnlL2Yellow.BackColor = Color.Transparent;
            PRI_oPnlL2Yellow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL2Yellow.BellShape = true;
            PRI_oPnlL2Yellow.BorderColor = Color.Empty;
            PRI_oPnlL2Yellow.GradientColor1 = Color.Yellow;
            PRI_oPnlL2Yellow.GradientColor2 = Color.DarkGoldenrod;
            PRI_oPnlL2Yellow.Location = new Point(14, 9);
            PRI_oPnlL2Yellow.ManualRepaint = false;
            PRI_oPnlL2Yellow.Name = "PRI_oPnlL2Yellow";
            PRI_oPnlL2Yellow.Size = new Size(27, 16);
            PRI_oPnlL2Yellow.TabIndex = 169;
            PRI_oPnlL2Yellow.Text = "One Cancels All";
            // 
            // PRI_oPnlLegendTracker
            // 
            PRI_oPnlLegendTracker.BackColor = Color.Transparent;
            PRI_oPnlLegendTracker.BackgroundImage = (Image)(resources.GetObject("PRI_oPnlLegendTracker.BackgroundImage"));
            PRI_oPnlLegendTracker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlLegendTracker.Controls.Add(PRI_oLblL1Red);
            PRI_oPnlLegendTracker.Controls.Add(PRI_oLblL1Green);
            PRI_oPnlLegendTracker.Controls.Add(PRI_oPnlL1Red);
            PRI_oPnlLegendTracker.Controls.Add(PRI_oPnlL1Green);
            PRI_oPnlLegendTracker.Controls.Add(PRI_oLblL1Blue);
            PRI_oPnlLegendTracker.Controls.Add(PRI_oPnlL1Blue);
            PRI_oPnlLegendTracker.Location = new Point(5, 357);
            PRI_oPnlLegendTracker.Name = "PRI_oPnlLegendTracker";
            PRI_oPnlLegendTracker.Size = new Size(483, 80);
            PRI_oPnlLegendTracker.TabIndex = 168;
            PRI_oPnlLegendTracker.Text = "One Cancels All";
            PRI_oPnlLegendTracker.Visible = false;
            // 
            // PRI_oLblL1Red
            // 
            PRI_oLblL1Red.AutoSize = true;
            PRI_oLblL1Red.BackColor = Color.Transparent;
            PRI_oLblL1Red.ForeColor = Color.Silver;
            PRI_oLblL1Red.Location = new Point(53, 57);
            PRI_oLblL1Red.Name = "PRI_oLblL1Red";
            PRI_oLblL1Red.Size = new Size(283, 16);
            PRI_oLblL1Red.TabIndex = 174;
            PRI_oLblL1Red.Text = "Number of index components trading at their Ask Price";
            // 
            // PRI_oLblL1Green
            // 
            PRI_oLblL1Green.AutoSize = true;
            PRI_oLblL1Green.BackColor = Color.Transparent;
            PRI_oLblL1Green.ForeColor = Color.Silver;
            PRI_oLblL1Green.Location = new Point(53, 34);
            PRI_oLblL1Green.Name = "PRI_oLblL1Green";
            PRI_oLblL1Green.Size = new Size(383, 16);
            PRI_oLblL1Green.TabIndex = 173;
            PRI_oLblL1Green.Text = "Number of index components trading between their Bid Price and Ask Price";
            // 
            // PRI_oPnlL1Red
            // 
            PRI_oPnlL1Red.Angle = 90;
            PRI_oPnlL1Red.BackColor = Color.Transparent;
            PRI_oPnlL1Red.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL1Red.BellShape = true;
            PRI_oPnlL1Red.BorderColor = Color.Empty;
            PRI_oPnlL1Red.GradientColor1 = Color.Red;
            PRI_oPnlL1Red.GradientColor2 = Color.DarkRed;
            PRI_oPnlL1Red.Location = new Point(14, 57);
            PRI_oPnlL1Red.ManualRepaint = false;
            PRI_oPnlL1Red.Name = "PRI_oPnlL1Red";
            PRI_oPnlL1Red.Size = new Size(27, 16);
            PRI_oPnlL1Red.TabIndex = 172;
            PRI_oPnlL1Red.Text = "One Cancels All";
            // 
            // PRI_oPnlL1Green
            // 
            PRI_oPnlL1Green.Angle = 90;
            PRI_oPnlL1Green.BackColor = Color.Transparent;
            PRI_oPnlL1Green.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL1Green.BellShape = true;
            PRI_oPnlL1Green.BorderColor = Color.Empty;
            PRI_oPnlL1Green.GradientColor1 = Color.LightGreen;
            PRI_oPnlL1Green.GradientColor2 = Color.DarkGreen;
            PRI_oPnlL1Green.Location = new Point(14, 33);
            PRI_oPnlL1Green.ManualRepaint = false;
            PRI_oPnlL1Green.Name = "PRI_oPnlL1Green";
            PRI_oPnlL1Green.Size = new Size(27, 16);
            PRI_oPnlL1Green.TabIndex = 171;
            PRI_oPnlL1Green.Text = "One Cancels All";
            // 
            // PRI_oLblL1Blue
            // 
            PRI_oLblL1Blue.AutoSize = true;
            PRI_oLblL1Blue.BackColor = Color.Transparent;
            PRI_oLblL1Blue.ForeColor = Color.Silver;
            PRI_oLblL1Blue.Location = new Point(53, 10);
            PRI_oLblL1Blue.Name = "PRI_oLblL1Blue";
            PRI_oLblL1Blue.Size = new Size(281, 16);
            PRI_oLblL1Blue.TabIndex = 170;
            PRI_oLblL1Blue.Text = "Number of index components trading at their Bid Price";
            // 
            // PRI_oPnlL1Blue
            // 
            PRI_oPnlL1Blue.Angle = 90;
            PRI_oPnlL1Blue.BackColor = Color.Transparent;
            PRI_oPnlL1Blue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            PRI_oPnlL1Blue.BellShape = true;
            PRI_oPnlL1Blue.BorderColor = Color.Empty;
            PRI_oPnlL1Blue.GradientColor1 = Color.CornflowerBlue;
            PRI_oPnlL1Blue.GradientColor2 = Color.DarkBlue;
            PRI_oPnlL1Blue.Location = new Point(14, 9);
            PRI_oPnlL1Blue.ManualRepaint = false;
            PRI_oPnlL1Blue.Name = "PRI_oPnlL1Blue";
            PRI_oPnlL1Blue.Size = new Size(27, 16);
            PRI_oPnlL1Blue.TabIndex = 169;
            PRI_oPnlL1Blue.Text = "One Cancels All";
            // 
            // PRI_oMnuGrid
            // 
            PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            PRI_oMnuOB,
            PRI_oMnuQB,
            PRI_oMnuSep21,
            PRI_oMnuAO,
            PRI_oMnuPositions,
            PRI_oMnuIBDash});
            PRI_oMnuGrid.Name = "PRI_oMnuGrid";
            PRI_oMnuGrid.Size = new Size(192, 120);
            // 
            // PRI_oMnuOB
            // 
            PRI_oMnuOB.Name = "PRI_oMnuOB";
            PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            PRI_oMnuOB.Size = new Size(191, 22);
            PRI_oMnuOB.Text = "Order Book";
            PRI_oMnuOB.Click += MnuShowOBClick;
            // 
            // PRI_oMnuQB
            // 
            PRI_oMnuQB.Name = "PRI_oMnuQB";
            PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
            PRI_oMnuQB.Size = new Size(191, 22);
            PRI_oMnuQB.Text = "Quote Board";
            PRI_oMnuQB.Click += MnuQBClick;
            // 
            // PRI_oMnuSep21
            // 
            PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            PRI_oMnuSep21.Size = new Size(188, 6);
            // 
            // PRI_oMnuAO
            // 
            PRI_oMnuAO.Name = "PRI_oMnuAO";
            PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            PRI_oMnuAO.Size = new Size(191, 22);
            PRI_oMnuAO.Text = "Recent Orders";
            PRI_oMnuAO.Click += MnuAOClick;
            // 
            // PRI_oMnuPositions
            // 
            PRI_oMnuPositions.Name = "PRI_oMnuPositions";
            PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            PRI_oMnuPositions.Size = new Size(191, 22);
            PRI_oMnuPositions.Text = "View Positions";
            PRI_oMnuPositions.Click += MnuPositionsClick;
            // 
            // PRI_oMnuIBDash
            // 
            PRI_oMnuIBDash.Name = "PRI_oMnuIBDash";
            PRI_oMnuIBDash.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            PRI_oMnuIBDash.Size = new Size(191, 22);
            PRI_oMnuIBDash.Text = "IB Dashboard";
            PRI_oMnuIBDash.Click += MnuIBDashClick;
            // 
            // Indexes
            // 
            BackColor = SystemColors.Control;
            ClientSize = new Size(646, 630);
            Controls.Add(PRI_oPnlMiddle);
            Controls.Add(PRI_oPnlLegendGraph);
            Controls.Add(PRI_oPnlLegendTracker);
            Header = true;
            Name = "Indexes";
            Text = "Index Board";
            Load += FrmLoad;
            SizeChanged += FrmSizeChanged;
            Controls.SetChildIndex(PRI_oLblTPBR, 0);
            Controls.SetChildIndex(PRI_oLblPBO, 0);
            Controls.SetChildIndex(PRI_oPnlLegendTracker, 0);
            Controls.SetChildIndex(PRI_oPnlTop, 0);
            Controls.SetChildIndex(PRI_oSbMain, 0);
            Controls.SetChildIndex(PRI_oPnlLegendGraph, 0);
            Controls.SetChildIndex(PRI_oPnlMiddle, 0);
            PRI_oPnlTop.ResumeLayout(false);
            PRI_oPnlToolbar.ResumeLayout(false);
            PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(PRI_oSbpHIS)).EndInit();
            PRI_oPnlMiddle.ResumeLayout(false);
            PRI_oPnlBarChart.ResumeLayout(false);
            PRI_oPnlBarChart.PerformLayout();
            PRI_oPnlCig.ResumeLayout(false);
            PRI_oPnlCig.PerformLayout();
            PRI_oPnlGdCover.ResumeLayout(false);
            PRI_oPnlGrid.ResumeLayout(false);
            PRI_oPnlSym.ResumeLayout(false);
            PRI_oPnlSym.PerformLayout();
            PRI_oPnlScale.ResumeLayout(false);
            PRI_oPnlScale.PerformLayout();
            PRI_oPnlBasis.ResumeLayout(false);
            PRI_oPnlBasis.PerformLayout();
            PRI_oPnlSymbol2.ResumeLayout(false);
            PRI_oPnlSymbol2.PerformLayout();
            PRI_oPnlSymbol.ResumeLayout(false);
            PRI_oPnlSymbol.PerformLayout();
            PRI_oPnlLegendGraph.ResumeLayout(false);
            PRI_oPnlLegendGraph.PerformLayout();
            PRI_oPnlLegendTracker.ResumeLayout(false);
            PRI_oPnlLegendTracker.PerformLayout();
            PRI_oMnuGrid.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Runs once from CommonInit during Load. It sets up the grid and hooks column and size
        /// events that drive the horizontal scroll buttons. UpgradeColumnsU runs before InitUGrid,
        /// so the added columns also get CanBeSorted cleared.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                UpgradeColumnsU();
                // Grid defaults are applied before the title renames and header styling below.
                InitUGrid(PRI_oGdU);
                // Titles are renamed after the grid setup; ChangeDefaults reads the same first
                // header row used below.
                ChangeDefaults();
                // Added here, at Load, so the grid first appears with its final column set.
                PRI_oPnlGrid.Controls.Add(PRI_oGdU);
                // This assumes the grid has at least one fixed header row of type MgrRow.
                // InitGridU creates one, and a grid restored from saved data is expected to have
                // one too.
                MgrRow oFirstRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;
                // Called here and again later through BeginInvoke in FrmLoad, once the layout is
                // final.
                SetGridBitmap();
                // Header colours are set per cell: WhiteSmoke text on a 96,96,96 grey, aligned
                // bottom-centre.
                foreach (ColumnManagerCell oCmc in oFirstRow.Cells)
                {
                    oCmc.BackColor = Color.FromArgb(96, 96, 96);
                    oCmc.ForeColor = Color.WhiteSmoke;
                    oCmc.VerticalAlignment = VerticalAlignment.Bottom;
                    oCmc.HorizontalAlignment = HorizontalAlignment.Center;
                }
                // Only columns present now get these hooks; each width or visibility change reruns
                // EnDisScrollBarGd.
                foreach (Column oColumn in PRI_oGdU.Columns)
                {
                    oColumn.VisibleChanged += oColumn_VisibleChanged;
                    oColumn.WidthChanged += oColumn_WidthChanged;
                }
                // Makes the header row transparent so the gradient bitmap behind the grid shows
                // through.
                oFirstRow.SetTransparent(true);
                PRI_oGdU.SizeChanged += PRI_oGdU_SizeChanged;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// A saved grid from before the VWAP columns existed lacks them. Only "VWAP" is checked, so
        /// a layout that has "VWAP" but not "VWAP Long" gets neither added.
        /// </summary>
        private void UpgradeColumnsU()
        {
            try
            {
                // IndexOf returns -1 when no column has that name. A grid built by InitGridU
                // already has both columns, so this only adds them to saved layouts that lack
                // them.
                if (PRI_oGdU.Columns.IndexOf("VWAP") == -1)
                {
                    // Same width, alignment, tag and comparer as in InitGridU, so upgraded and
                    // fresh grids match.
                    ColumnEx oCol = new ColumnEx("VWAP");
                    oCol.Width = 62;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_VWAP;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("VWAP Long");
                    oCol.Width = 110;
                    oCol.HorizontalAlignment = HorizontalAlignment.Right;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.OMNE_VWAP_LONG;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Aligns the two symbol captions right-aligned 10 px to the left of the symbol box, and
        /// gives the grid the slice of the cover panel's gradient behind it, so the transparent
        /// grid blends in. This depends on the grid panel's final size and location, which is why
        /// Load defers it with BeginInvoke.
        /// </summary>
        private void SetGridBitmap()
        {
            try
            {
                // A symbol panel Left of 114 and a label width of 36 give Left = 114 - 10 - 36 =
                // 68, so the caption ends 10 px before the box.
                PRI_oLblIndex.Left = PRI_oPnlSymbol.Left - 10 - PRI_oLblIndex.Width;
                // Uses the index panel's Left for the tradable caption too; both symbol panels are
                // at Left 114 in the designer.
                PRI_oLblFuture.Left = PRI_oPnlSymbol.Left - 10 - PRI_oLblFuture.Width;
                PRI_oGdU.BackgroundImage = (Bitmap) PanelWithBorder.GetPiece(PRI_oPnlGrid.Size, PRI_oPnlGrid.Location, PRI_oPnlGdCover);
                // Tile repeats the slice when the grid is larger than the bitmap.
                PRI_oGdU.BackgroundImageStyle = ImageStyle.Tile;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Paints the cover's vertical gradient into a bitmap the size of the inner control,
        /// shifted up by the control's Top so the gradient lines up with the cover. It returns null
        /// for a zero-sized control, because a Bitmap cannot be 0 wide or high.
        /// </summary>
        public static Bitmap GetPartialBitmap(Control oInside, PanelWithBorder oCover)
        {
            try
            {
                if (oInside.Width == 0 || oInside.Height == 0)
                {
                    return null;
                }
                // The bitmap matches the inner control's size so it can serve as its background
                // without scaling.
                Bitmap oBm = new Bitmap(oInside.Width, oInside.Height);
                // A cover client rectangle of 0,0,646,115 and an inner Top of 13 give a rectangle
                // starting at Y -13, so bitmap row 0 gets the colour of cover row 13.
                Rectangle oRect = new Rectangle(oCover.ClientRectangle.X, oCover.ClientRectangle.Y - oInside.Top, oCover.ClientRectangle.Width, oCover.ClientRectangle.Height);
                using (Graphics oGx = Graphics.FromImage(oBm))
                {
                    // The brush is not disposed here; only the Graphics object is inside the using
                    // block.
                    var oLgBr = new LinearGradientBrush(oRect, oCover.GradientColor1, oCover.GradientColor2, LinearGradientMode.Vertical);
                    // SetSigmaBellShape(0.5f) puts the second colour at the centre, falling off to
                    // the first colour at both edges.
                    oLgBr.SetSigmaBellShape(0.5f);
                    oGx.FillRectangle(oLgBr, oRect);
                }
                return oBm;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Renames default column titles for this board. It indexes columns by their internal names
        /// and throws if any is missing; the exception is logged and the later header settings are
        /// skipped.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                // Only titles change; the internal names stay, so later lookups by name keep
                // working.
                PRI_oGdU.Columns["Bid Volume"].Title = "Bid Size";
                PRI_oGdU.Columns["Last Price"].Title = "Last Trade Price";
                PRI_oGdU.Columns["Last Volume"].Title = "Last Trade Size";
                PRI_oGdU.Columns["Offer Volume"].Title = "Ask Size";
                PRI_oGdU.Columns["Offer Price"].Title = "Ask Price";
                PRI_oGdU.Columns["Close Price"].Title = "Close Trade Price";
                PRI_oGdU.Columns["Volume"].Title = "Trade Volume";
                PRI_oGdU.Columns["Percent Change"].Title = "% Change";
                // The as cast yields null if the first header row is not a ColumnManagerRow, and
                // the next use throws into the log.
                Xceed.Grid.ColumnManagerRow firstRow = PRI_oGdU.FixedHeaderRows[0] as Xceed.Grid.ColumnManagerRow;
                // The header height is forced to 30 only for a fresh window, so a saved height is
                // kept.
                if (!PRI_bIsSvSDataExists)
                {
                    // A fresh window gets a 30 px header row; a restored one keeps its saved
                    // height.
                    firstRow.Height = 30;
                }
                // Header text is set bottom-centred here as well as in InitEvents.
                foreach (ColumnManagerCell oCmc in firstRow.Cells)
                {
                    oCmc.VerticalAlignment = VerticalAlignment.Bottom;
                    oCmc.HorizontalAlignment = HorizontalAlignment.Center;
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Grid defaults for this board: transparent grid lines, no row selector, vertical
        /// scrollbar always shown, and sorting turned off on every column present at this point.
        /// </summary>
        private void InitUGrid(GridEx oGrid)
        {
            try
            {
                oGrid.AllowDrop = true;
                oGrid.Dock = DockStyle.Fill;
                // Transparent grid lines keep the background slice visible between cells.
                oGrid.GridLineBackColor = Color.Transparent;
                oGrid.GridLineColor = Color.Transparent;
                oGrid.BorderStyle = BorderStyle.None;
                oGrid.BackColor = SystemColors.ControlDarkDark;
                oGrid.ForeColor = Color.Black;
                oGrid.IsValueRow = true;
                // Hiding the row selector pane gives the cells the full width of the grid.
                oGrid.RowSelectorPane.Visible = false;
                // The vertical bar is always shown; horizontal movement is done through the arrow
                // buttons and ScrollGd.
                oGrid.ScrollBars = GridScrollBars.ForcedVertical;
                foreach (Column oCol in oGrid.Columns)
                {
                    // Sorting is switched off for each column present at this call.
                    oCol.CanBeSorted = false;
                }
                // Guarded because indexing an empty header row collection would throw.
                if (oGrid.FixedHeaderRows.Count > 0)
                {
                    oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
                }
                // Init runs after all the settings above are applied.
                oGrid.Init();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void CommonInit()
        {
            try
            {
                // InitEvents runs before the base init, so the grid is in place when the base
                // setup runs.
                InitEvents();
                base.CommonInit();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void UpdateSettings()
        {
            try
            {
                base.UpdateSettings();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Turns the at-bid, inside and at-ask counts into plot wedge shares. Unparseable counts
        /// count as 0. With a total of 0 the plot is left as it was, which avoids dividing by zero.
        /// Example: 30, 50 and 20 give a total of 100, so Wedge1 = 0.3 (a fraction) and Wedge2 = 50
        /// (a percentage); the third share is the remaining 20 %.
        /// </summary>
        private void UpdateCig()
        {
            try
            {
                int iWedge1;
                int iWedge2;
                int iWedge3;
                // TryParse writes 0 for null or non-numeric text, so a count not yet received adds
                // nothing to the total.
                int.TryParse(PRI_oCigCount.TPEqualToBP, out iWedge1);
                int.TryParse(PRI_oCigCount.TPBetweenBPAP, out iWedge2);
                int.TryParse(PRI_oCigCount.TPEqualToAP, out iWedge3);
                int iTotal = iWedge1 + iWedge2 + iWedge3;
                // With all three counts at 0 the plot keeps its current visibility and shares.
                if (iTotal == 0)
                {
                    return;
                }

                if (!PRI_oPlot.Visible)
                {
                    PRI_oPlot.Visible = true;
                }

                // The raw counts are passed as text for the plot to print.
                PRI_oPlot.PRI_s1 = iWedge1.ToString();
                PRI_oPlot.PRI_s2 = iWedge2.ToString();
                PRI_oPlot.PRI_s3 = iWedge3.ToString();
                PRI_oPlot.Wedge1 = (double) iWedge1 / iTotal;
                PRI_oPlot.Wedge2 = 100d * iWedge2 / iTotal;
                // Invalidate only schedules a repaint with the new shares.
                PRI_oPlot.Invalidate();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Computes the three arbitrage bars. It runs only when index ask, bid and last and the
        /// tradable last are all present. Each price is multiplied by its handler's PRI_dF2Q, and
        /// the tradable price is also multiplied by the scale. Example, with both factors at 1,
        /// scale 10, basis 5: index ask 101, bid 99, last 100 and tradable last 10.3 give bars 1,
        /// -2 and -1. The middle bar is 10.3*10 - 5 - 100 = -2.
        /// </summary>
        private void UpdateBC()
        {
            try
            {
                // IsNullOrEmpty also treats an empty feed string as missing.
                if (String.IsNullOrEmpty(PRI_oBCCount.Basket_Ask) || String.IsNullOrEmpty(PRI_oBCCount.Basket_Bid) ||
                    String.IsNullOrEmpty(PRI_oBCCount.Basket_Last) || String.IsNullOrEmpty(PRI_oBCCount.Future_Last))
                {
                    return;
                }
                double dBa;
                double dBb;
                double dBl;
                double dFl;
                // Unparseable prices become 0 without an error, so a malformed price shows up as a
                // large bar rather than as a skipped update.
                double.TryParse(PRI_oBCCount.Basket_Ask, out dBa);
                double.TryParse(PRI_oBCCount.Basket_Bid, out dBb);
                double.TryParse(PRI_oBCCount.Basket_Last, out dBl);
                double.TryParse(PRI_oBCCount.Future_Last, out dFl);

                // PRI_dF2Q is the index handler's factor, applied alike to all three index prices.
                dBa *= PRI_oMain.PRI_dF2Q;
                dBb *= PRI_oMain.PRI_dF2Q;
                dBl *= PRI_oMain.PRI_dF2Q;
                // The compound assignment multiplies by the product of both factors: price *
                // (PRI_dF2Q * PRI_dScale).
                dFl *= PRI_oSub.PRI_dF2Q*PRI_dScale;

                // Ask minus last is positive when the index ask is above its last price.
                double dFb1 = dBa - dBl;
                // The basis is subtracted after scaling, so it is in the same units as the index
                // price.
                double dFb2 = dFl - dBl - PRI_dBasis;
                // Bid minus last is negative when the index bid is below its last price.
                double dFb3 = dBb - dBl;

                // Index order matches the bars added in CommonConstructorItems.
                PRI_oBarChart.Bars[0].Value = dFb1;
                PRI_oBarChart.Bars[1].Value = dFb2;
                PRI_oBarChart.Bars[2].Value = dFb3;
                PRI_oBarChart.UpdateBars();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public string GetToken()
        {
            // This window reports no token of its own.
            return null;
        }

        /// <summary>
        /// On a market data update or image, both handlers refresh from the message
        /// key.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                // Other notification types are ignored.
                switch (oMsg.iMessage)
                {
                    case NotifyMsg.MRKT_INFO:
                    case NotifyMsg.MRKT_IMG:
                    {
                        // Both handlers receive every key, whichever symbol it belongs to.
                        PRI_oMain.UpdateUnderlying(oMsg.sKey);
                        PRI_oSub.UpdateUnderlying(oMsg.sKey);
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the default column set. The column Tag holds the field ID each column shows. The
        /// internal names here are what ChangeDefaults and UpgradeColumnsU look up, so renaming one
        /// breaks those lookups.
        /// </summary>
        private void InitGridU()
        {
            try
            {
                // Clearing first removes any columns and header rows left from an earlier layout.
                PRI_oGdU.Columns.Clear();
                PRI_oGdU.FixedHeaderRows.Clear();
                // InitEvents and ChangeDefaults read this row as FixedHeaderRows[0].
                PRI_oGdU.FixedHeaderRows.Add(new MgrRow());
                // Columns visible at start are Symbol, Net Change, Percent Change, Bid Price, Last
                // Price, Offer Price, Low Price, High Price and Market Mode; all others are
                // hidden.
                ColumnEx oCol = new ColumnEx("Symbol");
                oCol.Width = 60;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.OMNE_SYMBOL;
                PRI_oGdU.Columns.Add(oCol);


                oCol = new ColumnEx("Exchange");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.OMNE_EXCHANGE;
                // Hidden columns set both Visible and DefaultVisibility to false.
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Net Change");
                oCol.Width = 80;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_CHANGE_NET_LAST_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Percent Change");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                // ChangeDefaults later renames several titles; this one is shown as "% Change".
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.BC_PAPER_PERCENT_CHANGE_NET_LAST_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Volume");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_BEST_BID_SIZE;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Price");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_BEST_BID_PRICE;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Last Price");
                oCol.Width = 90;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_LAST;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Last Volume");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_LAST_SIZE;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Offer Volume");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_BEST_ASK_SIZE;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Offer Price");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_BEST_ASK_PRICE;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Low Price");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_LOW_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("High Price");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_HIGH_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Open Price");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.BC_QUOTE_OPEN_TODAY;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Close Price");
                oCol.Width = 66;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_CLOSE_PRIOR_DAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume");
                oCol.Width = 62;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_VOLUME_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Update Time");
                oCol.Width = 110;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_TIMESTAMP;
                // Update Time uses a date comparer instead of a decimal one.
                oCol.DataComparer = new CompareDate();
                PRI_oGdU.Columns.Add(oCol);
                
                oCol = new ColumnEx("Market Mode");
                oCol.Width = 80;
                // Market Mode is filled from the best-bid book conditions field and compared as
                // text.
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_BEST_BID_BOOK_CONDITIONS;
                oCol.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Prev Day Volume");
                oCol.Width = 80;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_TOTAL_PRIOR_CLOSE_TICKS_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume Bought");
                oCol.Width = 80;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_VOLUME_BUYING_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume Sold");
                oCol.Width = 80;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_QUOTE_VOLUME_SELLING_TODAY;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                // Settlement Price has no DataComparer set, unlike the other price columns.
                oCol = new ColumnEx("Settlement Price");
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_SETTLEMENT;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGdU.Columns.Add(oCol);

                // Same definitions that UpgradeColumnsU adds, so a fresh grid never needs the
                // upgrade.
                oCol = new ColumnEx("VWAP");
                oCol.Width = 62;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.CQG_VWAP;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("VWAP Long");
                oCol.Width = 110;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Tag = OmneI.OMNE_CQG_FIELD_IDS.OMNE_VWAP_LONG;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oColumn_WidthChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // A column width change alters the row width that EnDisScrollBarGd compares
                // against.
                EnDisScrollBarGd();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Hiding or showing a column also changes the row width.
                EnDisScrollBarGd();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void PRI_oGdU_SizeChanged(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // A grid resize changes the other side of the comparison.
                EnDisScrollBarGd();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shows the scroll buttons only when the grid is narrower than the index row's full width.
        /// This relies on PRI_oMain.PRI_oRow existing; before that, the exception is caught and
        /// logged.
        /// </summary>
        private void EnDisScrollBarGd()
        {
            try
            {
                // A grid 632 px wide and a row 700 px wide show the buttons; once the row fits
                // within the grid's width they are hidden.
                if (PRI_oGdU.Width < PRI_oMain.PRI_oRow.Bounds.Width)
                {
                    EnDisScrollBarGd(true);
                    // Repaints the strip between the buttons whenever they are to be shown.
                    PRI_oPnlHzScrollGd.Invalidate();
                }
                else
                {
                    EnDisScrollBarGd(false);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void EnDisScrollBarGd(bool bVisible)
        {
            try
            {
                // The right button's visibility stands for all three controls, so the state change
                // and the repaint happen only on an actual toggle.
                if (PRI_oBnSRight.Visible == bVisible)
                {
                    return;
                }
                // All three controls are set to the same visibility.
                PRI_oBnSRight.Visible = bVisible;
                PRI_oBnSLeft.Visible = bVisible;
                PRI_oPnlHzScrollGd.Visible = bVisible;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnSLeftMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // The flag is set before the loop starts, otherwise the thread would exit at its
                // first check.
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.Left);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnSRightMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.Right);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnSMouseUp(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // The loop sees this at its next check, so at most one more step can run after
                // release.
                PRI_bSMouseDown = false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Scrolls every 100 ms on a background thread while the button is held. Each step goes
        /// through Invoke because the grid belongs to the UI thread. The loop ends when the
        /// mouse-up handler clears PRI_bSMouseDown. The first step runs immediately, before the
        /// first wait.
        /// </summary>
        private void ScrollGd(ScrollDirection oDirection)
        {
            try
            {
                // A new thread is started for each press of either button.
                new System.Threading.Thread(delegate()
                                            {
                                                while (PRI_bSMouseDown)
                                                {
                                                    // Invoke blocks the scroll thread until the UI
                                                    // thread has done the step.
                                                    Invoke(new MethodInvoker(
                                                               delegate
                                                               {
                                                                   PRI_oGdU.Scroll(oDirection);
                                                               }));
                                                    // About 10 steps per second while the button is
                                                    // held.
                                                    System.Threading.Thread.Sleep(100);
                                                }
                                            }).Start();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnSLeftClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (!PRI_bSMouseDown)
                {
                    PRI_oGdU.Scroll(ScrollDirection.Left);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnSRightClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                if (!PRI_bSMouseDown)
                {
                    PRI_oGdU.Scroll(ScrollDirection.Right);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetDefaultColors(GridEx oGrid)
        {
            try
            {
                oGrid.BackColor = Color.Black;
                oGrid.ForeColor = Color.White;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Load order matters. CommonInit builds the grid before the handlers load, and the clear
        /// calls put labels and bars in their empty state before any data arrives. The numeric
        /// ranges are set before Value, so a restored basis or scale is not rejected by the default
        /// range.
        /// </summary>
        private void FrmLoad(object oSender, System.EventArgs oArgs)
        {
            try
            {
                CommonInit();
                // From here OnGenNotify receives market notifications until UnSubscribeOnClose
                // removes this window.
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                // Both clear handlers run directly, without a symbol being cleared, to blank
                // labels and zero bars.
                OnMainOnCleared();
                OnSubCleared();
                // Replaces the designer placeholder texts of both symbol boxes and description
                // labels.
                PRI_oLblDesc.Text = String.Empty;
                PRI_oTxtSymbol.Text = String.Empty;
                PRI_oLblDesc2.Text = String.Empty;
                PRI_oTxtSymbol2.Text = String.Empty;
                // Both handlers are told whether saved data exists; PRI_oMain loads first.
                PRI_oMain.Load(PRI_bIsSvSDataExists);
                PRI_oSub.Load(PRI_bIsSvSDataExists);
                // The basis may be negative, within ±9,999,999, with two decimals and steps of 10.
                PRI_oNmBasis.Nm.Maximum = new decimal(9999999);
                // Arrow steps move the basis by 10, so 5.00 goes to 15.00.
                PRI_oNmBasis.Nm.Increment = new decimal(10);
                PRI_oNmBasis.Nm.DecimalPlaces = 2;
                PRI_oNmBasis.Nm.Minimum = new decimal(-9999999);
                // A basis of 12.5 becomes 12.5m in the editor, and the label shows "Basis: 12.50".
                PRI_oNmBasis.Nm.Value = (decimal)PRI_dBasis;
                UpdateBasisLabel();
                PRI_oNmScale.Nm.Maximum = new decimal(9999999);
                // Arrow steps move the scale by 1.
                PRI_oNmScale.Nm.Increment = 1;
                PRI_oNmScale.Nm.DecimalPlaces = 2;
                // The scale editor's minimum is 0.01, but a scale below 1 loaded from a save is
                // raised to 1 when reopened.
                PRI_oNmScale.Nm.Minimum = new decimal(1, 0, 0, false, 2);
                PRI_oNmScale.Nm.Value = (decimal) PRI_dScale;
                UpdateScaleLabel();
                // Deferred until after layout so the grid's final size and location are used for
                // the background slice.
                BeginInvoke(new MethodInvoker(SetGridBitmap));
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void NmBasisKeyPress(object oSender, System.Windows.Forms.KeyPressEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyChar == '\r')
                {
                    ToggleBasis(false);
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void NmBasisTxtChanged(object oSender, System.EventArgs oArgs)
        {
        }

        private void MnuShowOBClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens an order book for the symbol of the selected grid row, if that symbol is in the
        /// market store. It returns false only when no row token is available; errors are logged
        /// and reported as true.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                MarketRecord oMr;
                NewNewOrderBook oNob;
                ArrayList oList;
                // Without a row token no order book is opened.
                if (!GetTokens(out oList))
                {
                    return false;
                }
                // GetTokens yields at most one entry, so at most one order book opens.
                for (int i = 0; i < oList.Count; i++)
                {
                    // Only a token already in the market store opens a book; otherwise nothing
                    // opens and true is still returned.
                    if (AppMain.PUB_oMarketStore.Contains(oList[i] as string, out oMr))
                    {
                        // Symbol, exchange and token come from the market record, plus this
                        // window's account key and attached state.
                        oNob = new NewNewOrderBook(oMr.Get(OmneI.OMNE_CQG_FIELD_IDS.OMNE_SYMBOL), oMr.Get(OmneI.OMNE_CQG_FIELD_IDS.CQG_EXCHANGE), null, oMr.Get(OmneI.OMNE_CQG_FIELD_IDS.CQG_TOKEN), PRI_sAccKey, Attached);
                        oNob.ShowContained();
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuQBClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens a new quote board holding the selected row's contract.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                QuoteBoard oQb;
                ArrayList oList;
                if (!GetTokens(out oList))
                {
                    return false;
                }
                // The board is created only after a token has been found.
                oQb = new QuoteBoard(PRI_sAccKey, Attached);
                for (int i = 0; i < oList.Count; i++)
                {
                    // Each token becomes a contract row on the new board.
                    oQb.AddContractToGrid(oList[i] as string);
                }
                oQb.Show();
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuAOClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private bool TryAO()
        {
            try
            {
                ActualOrders oAo;
                // Needs no row selection; it opens with this window's account key.
                oAo = new ActualOrders(PRI_sAccKey, Attached);
                oAo.Show();
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuPositionsClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the performance analysis window. When an account is set, it preselects the
        /// position keyed by account key plus the row token.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                PerformanceAnalysis oPa;
                ArrayList oList;
                if (!GetTokens(out oList))
                {
                    return false;
                }
                oPa = new PerformanceAnalysis(PRI_sAccKey, Attached);
                // Without an account key the window opens without a preselected position.
                if (PRI_sAccKey != null)
                {
                    string sBuf;
                    if ((sBuf = oList[0] as string) != null)
                    {
                        // The key is the account key followed directly by the token, so "ACC" and
                        // "TOK" give "ACCTOK".
                        oPa.SetSelectablePosition(PRI_sAccKey + sBuf);
                    }
                }
                oPa.Show();
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuIBDashClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the IB dashboard. The broker name comes from the account when one is set,
        /// otherwise from the login details.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                IBDash oIbDash;
                string sIb = null;
                if (PRI_sAccKey != null)
                {
                    // The broker name is read from the account's introducing-broker field.
                    sIb = MainFrame.getAccountField(PRI_sAccKey, OmneI.OMNE_CQG_FIELD_IDS.CQG_ACCOUNT_INTRODUCING_BROKER_NAME);
                }
                else
                {
                    // Without an account the broker ID comes from the login details.
                    sIb = AppMain.PUB_oLoginDetails.sIBID;
                }
                oIbDash = new IBDash(sIb, Attached);
                if (PRI_sAccKey != null)
                {
                    // Preselects the account only when one is set.
                    oIbDash.SetAccountSelection(PRI_sAccKey);
                }
                oIbDash.Show();
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// The same shortcuts are also set on the context menu items. The key is always passed on
        /// to the base handler afterwards, so any other handling of that key still runs.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // Each shortcut calls the same Try method as its menu item.
                if (oKeyData == (Keys.Control | Keys.I))
                {
                    TryIBDash();
                }
                else if (oKeyData == (Keys.Control | Keys.O))
                {
                    TryAO();
                }
                else if (oKeyData == (Keys.Control | Keys.Q))
                {
                    TryQB();
                }
                else if (oKeyData == (Keys.Control | Keys.P))
                {
                    TryPA();
                }
                else if (oKeyData == (Keys.Control | Keys.B))
                {
                    TryOB();
                }
                // The base result is returned even after a shortcut ran, so the base decides
                // whether the key counts as handled.
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // On error the key is reported as handled, so no further processing happens.
                return true;
            }
        }

        /// <summary>
        /// Yields the token of the row under the current cell, which is the row's Tag when it is a
        /// string. There is at most one entry. It returns false when there is no current cell or
        /// the row has no string tag.
        /// </summary>
        private bool GetTokens(out ArrayList oList)
        {
            // Assigned before the try, so the out parameter is set on every return path, the catch
            // included.
            oList = new ArrayList();
            try
            {
                if (PRI_oGdU == null)
                {
                    return false;
                }
                Xceed.Grid.Cell oSelected;
                // No current cell means nothing is selected, so the menu action does nothing.
                if ((oSelected = PRI_oGdU.CurrentCell) == null)
                {
                    return false;
                }
                // The token sits on the row, not the cell, so any cell of a row gives the same
                // token.
                Xceed.Grid.CellRow oRow = oSelected.ParentRow;
                if (oRow.Tag == null)
                {
                    return false;
                }
                // Only string tags count as tokens; tags of other types are rejected.
                if (oRow.Tag is string)
                {
                    oList.Add(oRow.Tag);
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        private void UpdateBasisLabel()
        {
            try
            {
                // A basis of -12.5 shows as "Basis: -12.50"; the decimal separator follows the
                // current culture.
                PRI_oLblBasis.Text = Localized.GetValue("Basis") + ": " + PRI_dBasis.ToString("0.00");
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void NmBasisLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                // Leaving the editor commits, the same as pressing Enter.
                ToggleBasis(false);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblBasisEnterPressed()
        {
            // Enter on the label opens the editor, like a click.
            ToggleBasis(true);
        }

        private void LblBasisSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // The label text changes with the number, so the panel is refitted on each size
                // change.
                FixBasisSize();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sizes the basis panel to fit whichever is wider, the label or the editor, so the longer
        /// localized or numeric text is not clipped.
        /// </summary>
        private void FixBasisSize()
        {
            try
            {
                // A label Right of 64 and an editor Right of 72 give a panel width of 72.
                int iWidth = PRI_oLblBasis.Right;
                if (iWidth < PRI_oNmBasis.Right)
                {
                    iWidth = PRI_oNmBasis.Right;
                }
                PRI_oPnlBasis.Width = iWidth;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblBasisMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleBasis(true);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Swaps between the basis label and its editor. Closing the editor commits its value and
        /// recomputes the bars, but only when the value changed and a tradable symbol is set;
        /// UpdateBC still needs index prices too.
        /// </summary>
        private void ToggleBasis(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    // The label comes back even when the value is unchanged.
                    PRI_oLblBasis.Visible = true;
                    PRI_oNmBasis.Visible = false;
                    // The editor's decimal is compared as a double; an unchanged value skips the
                    // label update and the redraw.
                    if (PRI_dBasis == (double) PRI_oNmBasis.Value)
                    {
                        return;
                    }
                    PRI_dBasis = (double) PRI_oNmBasis.Value;
                    UpdateBasisLabel();
                    // Without a tradable token there is no tradable price to redraw; the new basis
                    // is still stored and shown.
                    if (PRI_oSub.PRI_sToken == null)
                    {
                        return;
                    }
                    UpdateBC();
                }
                else
                {
                    PRI_oNmBasis.Visible = true;
                    PRI_oLblBasis.Visible = false;
                    // Select and Focus put the caret in the editor, so typing goes straight into
                    // it.
                    PRI_oNmBasis.Select();
                    PRI_oNmBasis.Focus();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UpdateScaleLabel()
        {
            try
            {
                // A scale of 10 shows as "Scale: 10.00".
                PRI_oLblScale.Text = Localized.GetValue("Scale") + ": " + PRI_dScale.ToString("0.00");
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void NmScaleLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                // Leaving the scale editor commits, the same as pressing Enter.
                ToggleScale(false);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void NmScaleOnEnterPressed(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                ToggleScale(false);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblScaleEnterPressed()
        {
            ToggleScale(true);
        }

        private void LblScaleSizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                FixScaleSize();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void FixScaleSize()
        {
            try
            {
                // Same widest-of-two sizing as FixBasisSize, for the scale panel.
                int iWidth = PRI_oLblScale.Right;
                if (iWidth < PRI_oNmScale.Right)
                {
                    iWidth = PRI_oNmScale.Right;
                }
                PRI_oPnlScale.Width = iWidth;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblScaleMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleScale(true);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same swap-and-commit as ToggleBasis for the scale. A scale entered here that is not 1
        /// also stops HandleDataSub from taking the feed scale.
        /// </summary>
        private void ToggleScale(bool bShow)
        {
            try
            {
                if (!bShow)
                {
                    PRI_oLblScale.Visible = true;
                    PRI_oNmScale.Visible = false;
                    // An unchanged value makes no flag change, label update or redraw.
                    if (PRI_dScale == (double) PRI_oNmScale.Value)
                    {
                        return;
                    }
                    PRI_dScale = (double) PRI_oNmScale.Value;
                    // Entering 20 clears the flag and blocks the feed scale; entering exactly 1
                    // clears it too, but HandleDataSub then accepts the feed again because the
                    // scale equals 1.
                    PRI_bScaleFromFeed = false;
                    UpdateScaleLabel();
                    // Without a tradable token the new scale is stored and shown but not drawn.
                    if (PRI_oSub.PRI_sToken == null)
                    {
                        return;
                    }
                    UpdateBC();
                }
                else
                {
                    PRI_oNmScale.Visible = true;
                    PRI_oLblScale.Visible = false;
                    PRI_oNmScale.Select();
                    PRI_oNmScale.Focus();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
        }

        private void NmBasisOnEnterPressed(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                ToggleBasis(false);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblLegendTrackerMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // A click and Enter both toggle the same drop-down.
                ShowHost(PRI_oTrackerDp, PRI_oLblLegendTracker);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblLegendTrackerOnEnterPressed()
        {
            try
            {
                ShowHost(PRI_oTrackerDp, PRI_oLblLegendTracker);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblLegendGraphMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // A click and Enter both toggle the bar-chart legend drop-down.
                ShowHost(PRI_oGraphDp, PRI_oLblLegendGraph);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void LblLegendGraphOnEnterPressed()
        {
            try
            {
                ShowHost(PRI_oGraphDp, PRI_oLblLegendGraph);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The legend panels are hosted in drop-downs opened on demand. Negative padding and margin
        /// remove the drop-down's border gap around the panel.
        /// </summary>
        private void SetupLegend()
        {
            try
            {
                // The host wraps the legend panel so a ToolStripDropDown can show it.
                PRI_oTrackerHost = new ToolStripControlHostEx(PRI_oPnlLegendTracker);
                // With AutoSize off the host keeps the panel's designer size.
                PRI_oTrackerHost.AutoSize = false;
                PRI_oTrackerHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oTrackerHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oTrackerDp = new ToolStripDropDown();
                PRI_oTrackerDp.Items.Add(PRI_oTrackerHost);
                // Hidden until ShowHost shows it inside the drop-down.
                PRI_oPnlLegendTracker.Visible = false;

                PRI_oGraphHost = new ToolStripControlHostEx(PRI_oPnlLegendGraph);
                PRI_oGraphHost.AutoSize = false;
                PRI_oGraphHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oGraphHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oGraphDp = new ToolStripDropDown();
                PRI_oGraphDp.Items.Add(PRI_oGraphHost);
                PRI_oPnlLegendGraph.Visible = false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles the legend drop-down just under the link label. The hosted panel is made visible
        /// after showing, because SetupLegend hid it.
        /// </summary>
        private void ShowHost(ToolStripDropDown oDp, Control oControl)
        {
            try
            {
                if (!oDp.Visible)
                {
                    // For a label 15 px high the point (2, 16) lies just under its left edge; it
                    // is converted from label to screen to form coordinates for Show.
                    oDp.Show(this, PointToClient(oControl.PointToScreen(new Point(2, oControl.Height + 1))));
                    if (oDp.Items.Count > 0)
                    {
                        (oDp.Items[0] as ToolStripControlHost).Control.Visible = true;
                    }
                }
                else
                {
                    // A second click or Enter closes an open drop-down.
                    oDp.Close();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Last raw count strings from the feed, kept to detect changes. The Invalid*, Less,
        /// Greater and Undefined counts only drive labels; the three middle counts drive the plot.
        /// </summary>
        public class CigCount
        {
            /// <summary>
            /// Raw invalid-bid count as last received.
            /// </summary>
            public string InvalidBP;

            public string InvalidAP;

            public string InvalidTP;

            public string TPLessThanBP;

            /// <summary>
            /// At-bid count, used for the first plot wedge.
            /// </summary>
            public string TPEqualToBP;

            /// <summary>
            /// Inside count, used for the second plot wedge.
            /// </summary>
            public string TPBetweenBPAP;

            /// <summary>
            /// At-ask count, the third share of the plot.
            /// </summary>
            public string TPEqualToAP;

            public string TPGreaterThanAP;

            public string TPUndefined;
        }

        /// <summary>
        /// Last raw price strings used by UpdateBC. Null means not yet received, and UpdateBC waits
        /// until all four are set. ClearMain and ClearSub reset the index side and the tradable
        /// side independently.
        /// </summary>
        public class BarChartCount
        {
            /// <summary>
            /// Index ask price as raw text.
            /// </summary>
            public string Basket_Ask;

            public string Basket_Bid;

            public string Basket_Last;

            /// <summary>
            /// Tradable last price, written by HandleDataSub and set to null by ClearSub.
            /// </summary>
            public string Future_Last;

            /// <summary>
            /// Clears the index side only; Future_Last is kept.
            /// </summary>
            public void ClearMain()
            {
                Basket_Ask = null;
                Basket_Bid = null;
                Basket_Last = null;
            }

            public void ClearSub()
            {
                Future_Last = null;
            }
        }

        /// <summary>
        /// Written on the UI thread by the button handlers and read by the scroll thread's loop.
        /// </summary>
        private bool PRI_bSMouseDown;

        /// <summary>
        /// Created in OnMainWatchAdded, a new one for each index watch; null before the first
        /// watch.
        /// </summary>
        private CigCount PRI_oCigCount;

        /// <summary>
        /// Assigned only in CommonConstructorItems; afterwards it is only cleared.
        /// </summary>
        private BarChartCount PRI_oBCCount;

        /// <summary>
        /// Subtracted in bar 1 by UpdateBC; starts at 0 and is saved in the SelectedIndex slot.
        /// </summary>
        private double PRI_dBasis;

        /// <summary>
        /// Account key passed to windows opened from the menu; when null, TryPA and TryIBDash skip
        /// their account-specific steps.
        /// </summary>
        private string PRI_sAccKey;

        private ToolStripControlHostEx PRI_oTrackerHost;

        private ToolStripControlHostEx PRI_oGraphHost;

        /// <summary>
        /// Drop-down toggled by ShowHost for the tracker legend.
        /// </summary>
        private ToolStripDropDown PRI_oTrackerDp;

        private ToolStripDropDown PRI_oGraphDp;

        /// <summary>
        /// Index handler; the width of its PRI_oRow also decides whether the scroll buttons show.
        /// </summary>
        private SymbolHandler PRI_oMain;

        /// <summary>
        /// Tradable symbol handler.
        /// </summary>
        private SymbolHandler PRI_oSub;

        /// <summary>
        /// Callback object for the tradable symbol's subscription.
        /// </summary>
        private SubWatcher PRI_oSubWatcher;
    }
}
