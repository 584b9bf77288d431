/*
 * Shows trade-copy links between leader and follower accounts in a grid with detail rows. It also
 * holds the settings for a copy: a market-after delay, a quantity multiplier and a rounding
 * choice. Every constructor first runs InitializeComponent and then CommonConstructorItems; after
 * that it either restores saved window data through ApplyWindowData or builds the grid from
 * scratch. FrmLoad subscribes to account-store notifications and main-frame copy events, and it
 * requests the copy-trade system or per-account trader data; UnSubscribeOnClose undoes those
 * subscriptions. The market-after delay is a domain up-down whose arrow items are markers;
 * DuSelectedItemChanged steps the value with GetDisplayTick and rebuilds the list with
 * PopulatePrice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using com.prideren.omne;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using WM_PRI = com.welteno.gallero.Win32.WM;
using Usertype = com.welteno.gallero.UserType;

namespace com.welteno.gallero
{
    [Serializable]
    public partial class TradeCopier : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region Variables

        /// <summary>
        /// Designer component container; Dispose disposes it only when called with disposing true
        /// and it is not null.
        /// </summary>
        private IContainer            components;
        private Panel                 PRI_oPnlGrid;
        private ComboBoxEx            PRI_oCbAccount;
        private ContextMenuStripEx    PRI_oMnuGrid;
        private ToolStripMenuItem     PRI_oMnuOB;
        private ToolStripSeparator    PRI_oMnuSep21;
        private ToolStripMenuItem     PRI_oMnuAO;
        private ToolStripMenuItem     PRI_oMnuPositions;
        private Numeric               PRI_oNmMarketAfter;
        private Numeric               PRI_oNmQtyMul;
        private ComboBoxEx            PRI_oCbQtyRound;
        private Domain                PRI_oDuMarketAfter;
        private Panel                 PRI_oPnlMarketAfter;
        private RadioButton           PRI_oRdImm;
        private RadioButton           PRI_oRdNever;
        private RadioButton           PRI_oRdAfter;
        private Label                 PRI_oLblSecs;
        private ToolStripMenuItem     PRI_oMnuDelete;
        private ToolStripMenuItem     PRI_oMnuIBDash;
        private ToolStripSeparator    PRI_oMnuSep22;
        private ToolStripMenuItem     PRI_oMnuTimeBar;
        private PanelWithBorder       PRI_oPnlBottom;
        private CustomButton          PRI_oBnAddCopyFrom;
        private CustomButton          PRI_oBnAddCopyTo;
        private LinkLabel             PRI_oLblDelete;
        private ToolStripMenuItem     PRI_oMnuEnDisAcc;
        private ToolStripSeparator    PRI_oMnuSep32;
        private ToolStripMenuItem     PRI_oMnuEnAll;
        private ToolStripMenuItem     PRI_oMnuDisAll;
        private ToolStripSeparator    PRI_oMnuSep33;
        private ToolStripMenuItem     PRI_oMnuAddCopyTo;
        private ToolStripSeparator    toolStripMenuItem1;
        private ToolStripMenuItem     PRI_oMnuAddCopyFrom;
        private CustomButton          PRI_oBnDisableAll;
        private FlowLayoutPanel       PRI_oPnlFlow;
        private CustomButton          PRI_oBnDisAll;
        /// <summary>
        /// Shared by every TradeCopier window. The parameterless and bool constructors increment
        /// it, and ApplyWindowData can raise it to a restored window's saved count; its text
        /// becomes the window count.
        /// </summary>
        public static int             PUB_iInstanceCount = 0;
        public const string           RND_DOWN           = "round_down";
        public const string           RND_UP             = "round_up";
        public const string           RND_DOWN_C         = "Round Down";
        public const string           RND_UP_C           = "Round Up";
        /// <summary>
        /// Static, so it applies to every window in the process; while true, ShowDisclaimer returns
        /// without showing the panel.
        /// </summary>
        private static bool           PRI_bDoNotShowDisclaimer = false;
        private PanelWithBorder       PRI_oPnlDisclaimer;
        private LinkLabel             PRI_oLblDisableAcc;
        private LinkLabel             PRI_oLblEnableAcc;
        private LinkLabel             PRI_oLblEnDisAcc;
        private CheckBox              PRI_oChkDoNotShow;
        private Button                PRI_oBnAccept;
        private Label                 PRI_oLblDisclaimer;
        /// <summary>
        /// Marker items in the market-after list, always kept in this order around the real value:
        /// FIRST, value, LAST, ZERO, EMPTY. Picking FIRST steps the value up, LAST steps it down,
        /// ZERO sets it to Immediately and EMPTY leaves only Never.
        /// </summary>
        public const string           FIRST = "FIRST";
        public const string           LAST = "LAST";
        public const string           ZERO = "ZERO";
        public const string           EMPTY = "EMPTY";
        /// <summary>
        /// Index of the real value in the market-after list, between FIRST at index 0 and LAST at
        /// index 2.
        /// </summary>
        public const int              DATAINDEX = 1;
        /// <summary>
        /// Ends of the delay scale that GetDisplayTick walks: Never, Immediately, 1, 2, 3 and so
        /// on.
        /// </summary>
        public const string           NEVER = "Never";
        public const string           IMMEDIATELY = "Immediately";
        public const string           NOT_SET = "Not Set";
        public const string           LEADER = "leader";
        public const string           FOLLOWER = "follower";

        private TradeCopyAdd2         PRI_oAdd;
        private TradeCopyTo           PRI_oCopyTo;
        private GridEx                PRI_oGrid = new GridEx();
        private DetailEx              PRI_oDetail = new DetailEx();
        private bool                  PRI_bTrader;

        public override string GetWindowName()
        {
            return "Trade Copier";
        }

        private Dictionary<string, DataRow> 
                                       PRI_oTagListL = new Dictionary<string, DataRow>();
        private Dictionary<string, DataRow> 
                                       PRI_oTagListF = new Dictionary<string, DataRow>();

        private Color                  PRI_oColAccAccent = Color.Transparent;
        private Color                  PRI_oColAcc = Color.Transparent;
        private Color                  PRI_oColDetailEnAccent = Color.Transparent;
        private Color                  PRI_oColDetailEn = Color.Transparent;
        private Color                  PRI_oColDetailDisAccent = Color.Transparent;
        private Color                  PRI_oColDetailDis = Color.Transparent;
        private Color                  PRI_oColTxtAccAccent = Color.HotPink;
        private Color                  PRI_oColTxtAcc = Color.HotPink;
        private Color                  PRI_oColTxtDetailAccent = Color.DeepSkyBlue;
        private Color                  PRI_oColTxtDetail = Color.DeepSkyBlue;
        private Color                  PRI_oColEnable = Color.Lime;
        private Color                  PRI_oColDisable = Color.Tomato;

        /// <summary>
        /// Emptied by GetTraderData before new per-account copy-trade requests go out.
        /// </summary>
        public List<CopyData>          PRI_oCopyCache = new List<CopyData>();
        
        /* Copy trade lists keyed by leader */
        private KeyedCollectionEx<string, CopyList> PRI_oCopyTrades =
            new KeyedCollectionEx<string, CopyList>(
        delegate(CopyList oData) { return oData.PUB_sLeaderKey; }
        );

        /// <summary>
        /// Static and shared across windows; FrmLoad calls GetCopyTradeSystem while it is null, and
        /// otherwise fetches trader data for trader users.
        /// </summary>
        private static string          PRI_sSystem;

        /// <summary>
        /// This counter and the next are both reset to zero by GetTraderData before it loops over
        /// the account keys.
        /// </summary>
        private int                    PRI_iRqCt;
        private int                    PRI_iRpCt;
        #endregion

        #region Constructors

        /// <summary>
        /// Controls must exist before CommonConstructorItems touches them, so InitializeComponent
        /// runs first. A saved model is applied with bIsUnclosedWindow false, so the instance count
        /// from saved data is skipped and the shared count is just incremented. Any exception is
        /// logged, which can leave the window only partly set up.
        /// </summary>
        public TradeCopier(bool bAttached)
        {
            try
            {
                InitializeComponent();            
                CommonConstructorItems(bAttached);
                SvWindowData oSvData = AppMain.GetWindowModel( this.GetType() );
                if ( oSvData != null )
                {
                    ApplyWindowData( oSvData, false );
                }
                else
                {
                    // ApplyWindowData builds the grid and detail itself, so they are built here
                    // only on the path without a saved model.
                    InitGrid();
                    InitGridDetail();
                    SetDefaultParent();
                }
                // Incremented after setup; e.g. with two windows open, this one is numbered 3.
                PUB_iInstanceCount++;
                SetWindowCount( PUB_iInstanceCount.ToString() );
                SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        
        /// <summary>
        /// Creates the two helper dialogs with this window as owner. It then seeds the market-after
        /// list in the marker layout the selection handler expects, wires that handler and
        /// vertically centers the bottom-bar controls.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                base.CommonConstructorItems(bAttached);

                PRI_oAdd = new TradeCopyAdd2(this);
                PRI_oCopyTo = new TradeCopyTo(this);

                PopulateRoundTypes();

                // Initialize choice parameters

                PRI_oDuMarketAfter.Dm.Items.Add(FIRST);
                // Initial value at DATAINDEX; FIRST on it gives "1", and LAST gives -1, which maps
                // to Never.
                PRI_oDuMarketAfter.Dm.Items.Add("0");
                PRI_oDuMarketAfter.Dm.Items.Add(LAST);
                PRI_oDuMarketAfter.Dm.Items.Add(ZERO);
                PRI_oDuMarketAfter.Dm.Items.Add(EMPTY);

                // Final linkages

                PRI_oDuMarketAfter.Dm.SelectedItemChanged += new EventHandler(
                    DuSelectedItemChanged);

                // Top margin centers the button in the flow panel; e.g. panel 30 high and button
                // 22 high gives (30 - 22) / 2 = 4.
                PRI_oBnDisableAll.Margin = new Padding(6, (PRI_oPnlFlow.Height -
                    PRI_oBnDisableAll.Height) / 2, 3, 0);

                // The link labels get 4 extra pixels of top margin; e.g. panel 30 and label 14
                // gives 4 + 8 = 12.
                PRI_oLblDelete.Margin = new Padding(6, 4 + (PRI_oPnlFlow.Height -
                    PRI_oLblDelete.Height) / 2, 3, 0);

                PRI_oLblEnDisAcc.Margin = new Padding(6, 4 + (PRI_oPnlFlow.Height -
                    PRI_oLblEnDisAcc.Height) / 2, 3, 0);

                PRI_oLblEnableAcc.Margin = new Padding(6, 4 + (PRI_oPnlFlow.Height -
                    PRI_oLblEnableAcc.Height) / 2, 3, 0);

                PRI_oLblDisableAcc.Margin = new Padding(6, 4 + (PRI_oPnlFlow.Height -
                    PRI_oLblDisableAcc.Height) / 2, 3, 0);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same sequence as the bool constructor, but the attach state is left to the base default.
        /// </summary>
        public TradeCopier()
        {
            try
            {
                InitializeComponent();            
                CommonConstructorItems();
                SvWindowData oSvData = AppMain.GetWindowModel( this.GetType() );
                if ( oSvData != null )
                {
                    ApplyWindowData( oSvData, false );
                }
                else
                {
                    InitGrid();
                    InitGridDetail();
                    SetDefaultParent();
                }
                PUB_iInstanceCount++;
                SetWindowCount( PUB_iInstanceCount.ToString() );
                SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Restores a window as unclosed (true), so its instance and window counts come from the
        /// saved data and PUB_iInstanceCount is not incremented here.
        /// </summary>
        public TradeCopier(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                ApplyWindowData(oSvData, true);
                SetAccounts();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Like the previous constructor, but it also registers the window under sSaveKey as a
        /// saved window before SetAccounts runs.
        /// </summary>
        public TradeCopier(SvWindowData oSvData, bool? bAttached,
            string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);

                SetAccounts();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The extended data is cast to SvSymbolDashData first, so other data there throws and the
        /// error is logged. The grid and detail are built before the base restore and
        /// SetWindowParams run. Counts are only touched for unclosed windows.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData,
            bool bIsUnclosedWindow)
        {
            try
            {
                SvSymbolDashData oExtData =
                    (SvSymbolDashData)oSvData[SvWindowDataPos.ExtendedData];

                InitGrid();
                InitGridDetail();
                
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                if (bIsUnclosedWindow)
                {
                    // Raises the shared count to the saved one so that windows opened later number
                    // above the restored ones; e.g. count 2 and saved 5 gives 5, and the next new
                    // window gets 6.
                    if (PUB_iInstanceCount < (int)oExtData[SvSymbolDashDataPos.InstanceCount])
                    {
                        PUB_iInstanceCount = (int)oExtData[SvSymbolDashDataPos.InstanceCount];
                    }
                    // Prefers the stored window count; without one, the count is extracted from
                    // the saved caption text.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                    {
                        SetWindowCount( oSvData[SvWindowDataPos.WindowCount] );
                    }
                    else
                    {
                        SetWindowCount( ExtractWindowCountFromText(
                            (string) oSvData[SvWindowDataPos.Text] ) );
                    }
                }

                SetWindowParams(oSvData);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetAccounts()
        {
        }

        public override void SetWindowText()
        {
            try
            {
                base.SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// When a child control reports a left button press and the disclaimer is showing, a click
        /// whose cursor is outside the panel's bounds hides it. The message is always passed on to
        /// the base handler afterwards.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                int iMsg = oMsg.Msg;
                switch(iMsg)
                {
                    case (int)WM_PRI.WM_PARENTNOTIFY:

                        if (oMsg.WParam.ToInt32() == (int)WM_PRI.WM_LBUTTONDOWN &&
                            PRI_oPnlDisclaimer.Visible)
                        {
                            if (!PRI_oPnlDisclaimer.ClientRectangle.Contains(
                                PRI_oPnlDisclaimer.PointToClient(Control.MousePosition)))
                            {
                                PRI_oPnlDisclaimer.Visible = false;
                            }
                        }

                        break;
                }
                base.WndProc(ref oMsg);
            }
            catch(Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Runs only on explicit disposal, not from a finalizer path.
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                base.Dispose(bDisposing);
            }

        }

        protected override void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            base.FrmClosing(oSender, oArgs);
        }

        /// <summary>
        /// Removes the pending connection request, closes the confirm dialogs of both helpers, and
        /// drops the account-store and copy-data subscriptions made in FrmLoad. It also detaches
        /// the grid and numeric handlers so the closed window gets no more events, then runs the
        /// base cleanup.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }

                PRI_oAdd.CloseConfirm();
                PRI_oCopyTo.CloseConfirm();

                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMainFrame.OnCopyData -= OnCopyData;

                PRI_oGrid.FirstVisibleColumnChanged -= GdFirstVisibleColumnChanged;
                PRI_oDetail.CollapsedChanged -= GdCollapsedChanged;

                PRI_oGrid.Click -= oGd_Click;
                PRI_oNmMarketAfter.Nm.OnEnterPressed -= Nm_OnEnterPressed;
                PRI_oNmQtyMul.Nm.OnEnterPressed -= Nm_OnEnterPressed;
                PRI_oGrid.CurrentRowChanged -= GdCurrentRowChanged;
                PRI_oGrid.SelectedRowsChanged -= GdSelectedRowsChanged;
                PRI_oGrid.KeyDown -= GdKeyDown;

                base.UnSubscribeOnClose();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Main-frame copy event handler; it passes false as the second argument of HandleCopyData
        /// and logs any error so the event source is not disturbed.
        /// </summary>
        public void OnCopyData(CopyData oData)
        {
            try
            {
                HandleCopyData(oData, false);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Handles a selection in the market-after list. A null selection means text was typed:
        /// that text replaces the item at DATAINDEX and is selected, which raises this handler
        /// again with a real item. Marker items rebuild the list; e.g. list FIRST, "3", LAST with
        /// FIRST chosen gives GetDisplayTick("3", true) = "4", and PopulatePrice selects "4".
        /// </summary>
        private void DuSelectedItemChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                DomainUpDown oDu = (DomainUpDown)oSender;

                string sItem;

                if (oDu.SelectedItem != null)
                {
                    sItem = oDu.SelectedItem.ToString();
                }
                else
                {
                    // Blank typed text is ignored; with one item or fewer there is no DATAINDEX
                    // slot to overwrite, so nothing changes.
                    if (oDu.Text.Trim().Length != 0)
                    {
                        if (oDu.Items.Count <= 1) return;

                        oDu.Items[DATAINDEX] = oDu.Text;
                        oDu.SelectedItem = oDu.Text;
                    }

                    return;
                }

                string sTick;

                if (sItem == FIRST)
                {
                    if (oDu.Items.Count > DATAINDEX)
                    {
                        sTick = oDu.Items[DATAINDEX].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sTick, true));
                    }
                }
                else if (sItem == LAST)
                {
                    if (oDu.Items.Count > DATAINDEX)
                    {
                        sTick = oDu.Items[DATAINDEX].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sTick, false));
                    }
                }
                else if (sItem == ZERO)
                {
                    PopulatePrice(oDu, IMMEDIATELY);
                }
                else if (sItem == EMPTY)
                {
                    // After this the list holds only Never, with no FIRST or LAST markers to step
                    // from.
                    DomainUpDownEx.ClearItems(oDu);
                    oDu.Items.Add(NEVER);
                    oDu.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Steps a delay one tick. Up: Never to Immediately, Immediately to "1", n to n+1. Down: n
        /// to n-1, with 1 becoming Immediately and 0 becoming Never; Never and Immediately both
        /// become Never. Unparsable text gives Never.
        /// </summary>
        public static string GetDisplayTick(string sValue, bool bPositive)
        {
            try
            {
                // Empty input gives an empty string; null input throws on Length, and the catch
                // returns Never.
                if (sValue.Length == 0) return string.Empty;

                int iVal;

                if (bPositive == true)
                {
                    switch (sValue)
                    {
                        case NEVER:
                            return IMMEDIATELY;
                        case IMMEDIATELY:
                            return "1";
                    }

                    if (int.TryParse(sValue, out iVal))
                    {
                        int iNext = iVal + 1;
                        return iNext.ToString();
                    }

                    return NEVER;
                }
                else
                {
                    switch (sValue)
                    {
                        case NEVER:
                            return NEVER;
                        case IMMEDIATELY:
                            return NEVER;
                    }

                    if (int.TryParse(sValue, out iVal))
                    {
                        iVal--;

                        // e.g. "0" steps down to -1 and becomes Never, while "1" steps down to 0
                        // and becomes Immediately.
                        if (iVal < 0)
                        {
                            return NEVER;
                        }

                        if (iVal == 0)
                        {
                            return IMMEDIATELY;
                        }

                        return iVal.ToString();
                    }

                    return NEVER;
                }
            }
            catch
            {
                return NEVER;
            }
        }

        /// <summary>
        /// Rebuilds the five-item marker layout with sPrice at DATAINDEX and selects it. The
        /// selection handler then sees a non-marker item and leaves the list as it is.
        /// </summary>
        public static void PopulatePrice(DomainUpDown oUpDown, string sPrice)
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
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void ShowDisclaimer()
        {
            try
            {
                if (PRI_bDoNotShowDisclaimer) return;

                // Centers the panel in the client area; e.g. an 800x600 client and a 400x200 panel
                // give location (200, 200).
                int iLeft = (int)(ClientRectangle.Width / 2.0 -
                    PRI_oPnlDisclaimer.Width / 2.0);

                int iTop = (int)(ClientRectangle.Height / 2.0 -
                    PRI_oPnlDisclaimer.Height / 2.0);

                PRI_oPnlDisclaimer.Location = new Point(iLeft, iTop);
                PRI_oPnlDisclaimer.Visible = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void GdCollapsedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                DetailGrid oGd = oSender as DetailGrid;
                DataRow oRow = oGd.ParentDataRow;
                string sLeader = (string)oRow.Tag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Events are wired and base setup runs before the account and grid work below.
                CommonInit();

                if (AppMain.PUB_oLoginDetails.sUserType == ((int)Usertype.Trader).ToString())
                {
                    PRI_oMnuIBDash.Text = "Trader Dashboard";
                }

                ProcessAccount();
                AddPlusRow();

                // The system value is static, so only the first window loaded with it unset
                // requests it; later windows instead fetch per-account data when the user is a
                // trader.
                if (PRI_sSystem == null)
                {
                    GetCopyTradeSystem();
                }
                else if (AppMain.PUB_oLoginDetails.sUserType ==
                    ((int)Usertype.Trader).ToString())
                {
                    GetTraderData();
                }

                /* Listen to new account registrations for our customers */

                AppMain.PUB_oAccountStore.AddToNotifyList(this);

                /* Subscribe to listen for copies from leader accounts */

                AppMain.PUB_oMainFrame.OnCopyData += OnCopyData;

                if (AppMain.PUB_oLoginDetails != null &&
                    AppMain.PUB_oLoginDetails.bTradeCopy == false)
                {
                    // Shown only when the login details say trade copy is off, queued with
                    // BeginInvoke so it runs on the UI thread after this handler returns.
                    BeginInvoke(new Action(ShowDisclaimer));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Clears the cache and both counters, then issues one GetCopyTrades call per key in the
        /// account store; an empty store issues none.
        /// </summary>
        private void GetTraderData()
        {
            try
            {
                string[] asKeys = AppMain.PUB_oAccountStore.GetKeys();

                PRI_oCopyCache.Clear();

                PRI_iRqCt = 0;
                PRI_iRpCt = 0;

                for (int ii = 0; ii < asKeys.Length; ii++)
                {
                    GetCopyTrades(asKeys[ii]);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void CommonInit()
        {
            try {
                // Events are hooked before the base initialisation.
                InitEvents();
                base.CommonInit();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void LoadIcons()
        {
            try
            {
                // The header image is loaded from an embedded resource stream; if that fails, the
                // outer catch logs it and skips the menu icons too.
                PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(
                    AppMain.PUB_oAssembly.GetManifestResourceStream(
                    "gallero.src.com.welteno.gallero.Images.Header.Header_Trade_Copier.png"));

                base.LoadIcons();

                // Menu icons have their own try, so a failure here is logged without undoing the
                // header image or base icons.
                try
                {
                    MainFrame.SetMenuIcon("Charts",
                        new ToolStripMenuItem[] { PRI_oMnuTimeBar });

                    MainFrame.SetMenuIcon("Positions",
                        new ToolStripMenuItem[] { PRI_oMnuPositions });

                    MainFrame.SetMenuIcon("Order Book",
                        new ToolStripMenuItem[] { PRI_oMnuOB });

                    MainFrame.SetMenuIcon("Recent Orders",
                        new ToolStripMenuItem[] { PRI_oMnuAO });

                    // User type "3" gets the Trader Dashboard icon on the dashboard menu item;
                    // every other user type gets the IB Dashboard icon.
                    if (AppMain.PUB_oLoginDetails.sUserType == "3")
                    {
                        MainFrame.SetMenuIcon("Trader Dashboard",
                            new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                    else
                    {
                        MainFrame.SetMenuIcon("IB Dashboard",
                            new ToolStripMenuItem[] { PRI_oMnuIBDash });
                    }
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
