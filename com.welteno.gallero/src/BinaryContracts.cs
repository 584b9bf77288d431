/*
 * Builds and restores a trading window for binary contracts. Its grids are an options board plus a
 * grid for the underlying instrument. Each constructor first builds the designer controls and
 * shared UI, then either applies saved window data or creates default grids, colors and parent.
 * ApplyWindowData copies saved values into controls directly or into the PRI_sSv* fields. Those
 * fields hold pending exchange, product, expiry, type and period choices for later steps. FrmLoad
 * then wires events, registers the window and an UnderlyingNotifier with the account, market and
 * exchange stores, and requests exchanges. The static PUB_iInstanceCount is shared by all
 * instances and numbers each window title.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using AxSTOCKCHARTXLib;
using System.Collections;
using System.Collections.Generic;
using com.prideren.omne.om;
using System.Linq;
using Microsoft.VisualBasic;
using System.Drawing;
using com.prideren.omne;
using USER_TYPES = com.welteno.gallero.LoginDetails.USER_TYPE;

namespace com.welteno.gallero
{
    [Serializable()]
    public partial class BinaryContracts : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Designer Fields

        /// <summary>
        /// Designer-created controls; InitializeComponent must run before any constructor step that
        /// touches them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label PRI_oLblScollMax;
        private PanelWithBorder PRI_oPnlGrid;
        private ComboBoxEx PRI_oCbExchange;
        private Label PRI_oLblExchange;
        private Label PRI_oLblProduct;
        private ComboBoxInc PRI_oCbProduct;
        private Panel PRI_oPnlOptionsBoard;
        private TabControl PRI_oTbExpiry;
        private Label PRI_oTxtExpiry;
        private ContextMenuStripEx PRI_oMnuGrid;
        private ToolStripMenuItem PRI_oMnuIBDash;
        private ToolStripMenuItem PRI_oMnuPositions;
        private ToolStripMenuItem PRI_oMnuSep16;
        private ToolStripMenuItem PRI_oMnuAO;
        private ToolStripMenuItem PRI_oMnuQB;
        private ToolStripMenuItem PRI_oMnuOB;
        private Panel PRI_oPnlUlying;
        private Button PRI_oBnSRight;
        private Button PRI_oBnSLeft;
        private PanelWithBorder PRI_oPnlHzScrollGd;
        private PanelWithBorder PRI_oGpDiv;
        private ToolStripSeparator PRI_oMnuSep21;
        private Panel PRI_oPnlSymbol;
        private AlphaText PRI_oTxtSymbol;
        private Label PRI_oLblDesc;
        private Label PRI_oLblUSymbol;
        private StatusBarPanel PRI_oSbpMode;
        private ComboBoxInc PRI_oCbType;
        private Label PRI_oLblType;
        private Label PRI_oLblPeriod;
        private ComboBoxInc PRI_oCbPeriod;

        #endregion

        #region Static Fields

        /// <summary>
        /// Created in the static constructor, which runs before any instance field initializer, so
        /// PRI_oExpiries below receives this comparer rather than null.
        /// </summary>
        static SSBOEFormatter PRI_oBOEFormater;
        static DescComparer PRI_oDescCompare = new DescComparer();
        /// <summary>
        /// Shared by every instance and never decremented here. Each default-constructed window
        /// increments it, and restored windows can only raise it to the saved count.
        /// </summary>
        public static int PUB_iInstanceCount;
        private GridEx PRI_oGdSel;

        #endregion

        #region Constants

        /// <summary>
        /// Literal labels and keys used by this form; TIMEFORMAT is a .NET custom date pattern, for
        /// example "05-Mar-24 9:30 AM".
        /// </summary>
        const string CALL = "Call";
        const string PUT = "Put";
        const string CLNT_MRV_BINARY_CONTRACT = "mrv_binary_contract";
        const string CLNT_MRV_BINARY_CONTRACT_SHOW_TREE_KOI = "mrv_binary_contract_show_tree_koi";
        const string TIMEFORMAT = "dd-MMM-yy h:mm tt";

        #endregion

        #region Private Fields

        private Point PRI_oPoint = Point.Empty;
        private string PRI_sExpiry, PRI_sExpiryDate;
        private GridEx PRI_oGdOptions = new GridEx();
        private GridEx PRI_oGdU = new GridEx();
        /// <summary>
        /// Non-generic SortedLists keyed by whatever the rest of the class stores; only
        /// PRI_oStrikes and PRI_oExpiries get custom comparers here.
        /// </summary>
        private SortedList PRI_oCallOptions = new SortedList();
        private SortedList PRI_oPutOptions = new SortedList();
        /// <summary>
        /// Strikes are ordered by DescComparer, a fresh instance rather than the static
        /// PRI_oDescCompare.
        /// </summary>
        private SortedList PRI_oStrikes = new SortedList(new DescComparer());
        private SortedList PRI_oCallOptionsR = new SortedList();
        private SortedList PRI_oPutOptionsR = new SortedList();
        private SortedList PRI_oModeOptions = new SortedList();
        /// <summary>
        /// Expiries are ordered by the shared SSBOEFormatter, which therefore must exist before the
        /// first instance is built.
        /// </summary>
        private SortedList PRI_oExpiries = new SortedList(PRI_oBOEFormater);
        private SortedList PRI_oSubs = new SortedList();
        private Point PRI_oMouseLocation = Point.Empty;
        private SortedList PRI_oProducts = new SortedList();
        private UnderlyingNotifier PRI_oUNotifier;

        private SymbolFinder PRI_oSymbolFinder = new SymbolFinder(true);
        /// <summary>
        /// Both indices start at -1 as a "no index yet" marker.
        /// </summary>
        private int PRI_iLastIndex = -1;
        private int PRI_iNextIndex = -1;
        private string PRI_sMode = string.Empty;
        private double PRI_iLightFactor = 0.5;
        private List<OMRequest> PRI_oRqs = new List<OMRequest>();
        /// <summary>
        /// Saved selections captured by ApplyWindowData only when restoring an unclosed window;
        /// they stay null for new windows.
        /// </summary>
        private string PRI_sSvExchange;
        private string PRI_sSvProduct;
        private string PRI_sSvExpiry;
        private string PRI_sSvType;
        private string PRI_sSvPeriod;
        /// <summary>
        /// Start at zero until the rest of the class assigns them.
        /// </summary>
        private int PRI_iCallEnd = 0;
        private int PRI_iPutStart = 0;

        private string PRI_sExchange;
        private string PRI_sSymbol;
        private string PRI_sUnderToken;
        /// <summary>
        /// Nullable values stay null until they are first assigned, which separates "not yet known"
        /// from a real zero.
        /// </summary>
        private int? PRI_iUnderQDigits;
        private double[] PRI_dStrikes;
        private double? PRI_dF2Q;
        private double? PRI_dSF2Q;
        private string PRI_sLastPrice;
        private string PRI_sLastProduct;
        private bool PRI_bSymRqSent;
        private LastLoc PRI_oLastLoc;
        private bool PRI_bBlink;
        private bool PRI_bBlinkOnOff;
        static System.Drawing.StringFormat PRI_oTxtFormat;

        /// <summary>
        /// Column positions in the underlying grid, filled by MarkAccess; a value of -1 means that
        /// column is absent.
        /// </summary>
        private int GDHOFFERPRICE;
        private int GDHLASTPRICE;
        private int GDHLASTSIZE;
        private int GDHNETCHANGE;
        private int GDHPCCHANGE;
        private int GDHTICKCHANGE;
        private int GDHTOTALVOL;

        #endregion
        CustomValueRow PRI_oRow;

        Boolean PRI_bSMouseDown = false;

        /// <summary>
        /// Fixed name of this window type, independent of the numbered title set by SetWindowText.
        /// </summary>
        public override String GetWindowName()
        {
            return "Binary Contracts";
        }
        static private Color PRI_oGdCol1;
        static private Color PRI_oGdCol2;
        Color PRI_oLastCol1;
        Color PRI_oLastCol2;

        /// <summary>
        /// Builds the static formatter, the centered text format and two Firebrick shades of
        /// brightness 0.25 and 0.6. A failure is only logged, so any of these may stay unset.
        /// </summary>
        static BinaryContracts()
        {

            try
            {
                PRI_oBOEFormater = new SSBOEFormatter();
                PRI_oTxtFormat = new System.Drawing.StringFormat();
                PRI_oTxtFormat.Alignment = StringAlignment.Center;
                PRI_oTxtFormat.LineAlignment = StringAlignment.Center;
                PRI_oGdCol1 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.25);
                PRI_oGdCol2 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.6);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Shared setup for every constructor, run right after InitializeComponent. The last-price
        /// pair is the global last-price color and a 0.05-brightness variant of it.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
        {
            try
            {
                PRI_oLastCol1 = AppMain.PUB_oGlobalOptions.LastPriceColor;
                PRI_oLastCol2 = RGBHSL.ModifyBrightness(AppMain.PUB_oGlobalOptions.LastPriceColor, 0.05);
                // The attached state is set first because the later layout steps run after it.
                SetAttachedDetachedOverride(bAttached);
                LoadIcons();
                RefitAllBGs();
                AdjustStatusBar();
                AddMarketModeStatus();
                // Moves the account selector into the grid panel and adds the Hide Account Id menu
                // entries; HideAccountId depends on those entries being at the top of the menu.
                MoveAccount();
                SetInfoPanel();
                PRI_oTbExpiry.AccessibleDefaultActionDescription = "Click to switch tabs";
                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Default constructor for a new window. It uses the stored model for this form type if one
        /// exists, otherwise it builds default grids, parent and colors. In both cases it takes the
        /// next instance number for the title.
        /// </summary>
        public BinaryContracts()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                PopulateAccount();

                // A non-null model is applied as a template (bIsUnclosedWindow false), so saved
                // exchange, product and expiry choices are not carried over.
                SvWindowData oSvData = AppMain.GetWindowModel(GetType());
                if (oSvData != null)
                    ApplyWindowData(oSvData, false);
                else
                {
                    InitGrid();
                    InitGridU();
                    SetDefaultParent();
                    SetDefaultColors(PRI_oGdOptions);
                }
                // The count is incremented before it is shown. With two windows already open, this
                // one becomes number 3.
                ++PUB_iInstanceCount;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same sequence as the default constructor, except the attached state is passed to
        /// CommonConstructorItems.
        /// </summary>
        public BinaryContracts(bool bAttached)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                PopulateAccount();

                SvWindowData oSvData = AppMain.GetWindowModel(GetType());
                if (oSvData != null)
                    ApplyWindowData(oSvData, false);
                else
                {
                    InitGrid();
                    InitGridU();
                    SetDefaultParent();
                    SetDefaultColors(PRI_oGdOptions);
                }
                ++PUB_iInstanceCount;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Restores a window that was left open. The instance count and window number come from the
        /// saved data rather than being incremented.
        /// </summary>
        public BinaryContracts(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                PopulateAccount();
                ApplyWindowData(oSvData, true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Like the previous restore, plus an attached override, and it marks the window as saved
        /// under sSaveKey.
        /// </summary>
        public BinaryContracts(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                PopulateAccount();
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Chains to the default constructor, so full default setup and numbering happen first,
        /// then the MDI parent is handled.
        /// </summary>
        public BinaryContracts(string sAccKey, bool bIsMdiChild)
            : this()
        {
            try
            {
                HandleInheritedParent(bIsMdiChild);
                // A non-empty key overrides whatever account the default setup or stored model
                // selected.
                if (!MainFrame.IsEmpty(sAccKey))
                {
                    PRI_sAccKey = sAccKey;
                    PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Event handlers are wired before the base initialization runs.
        /// </summary>
        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                base.CommonInit();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reads the extended data slots in a fixed order. Any cast or lookup failure stops the
        /// rest and is only logged, so the remaining fields keep their current values.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The extended data slot is expected to hold SvOpBData; another type makes the
                // cast throw and nothing below runs.
                SvOpBData oData = (SvOpBData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                PRI_oGdOptions.InitGrid((SvGridData)oData[SvOpBDataPos.OptionsGrid], oSvData);
                // Older saved data may lack the underlying grid, in which case a default one is
                // built instead.
                if (oData[SvOpBDataPos.UnderlyingGrid] != null)
                    PRI_oGdU.InitGrid((SvGridData)oData[SvOpBDataPos.UnderlyingGrid], oSvData);
                else
                    InitGridU();                

                if (oData[SvOpBDataPos.ParamsVisible] != null && (bool)oData[SvOpBDataPos.ParamsVisible])
                    PRI_bSvOrderParamsVisible = true;

                // For a restored open window, extra state is taken: instance numbering and the
                // pending exchange, product, expiry, type and period selections.
                if (bIsUnclosedWindow)
                {
                    // Raises the shared count so new windows number past restored ones. If the
                    // count is 2 and the saved value is 5, it becomes 5; a saved 1 leaves it at 2.
                    if (oData[SvOpBDataPos.InstanceCount] != null && PUB_iInstanceCount < (int)oData[SvOpBDataPos.InstanceCount])
                        PUB_iInstanceCount = (int)oData[SvOpBDataPos.InstanceCount];

                    // Falls back to parsing the number out of the saved title text when no
                    // explicit window count was stored.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    else
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

                    if (oData[SvOpBDataPos.Account] != null)
                    {
                        PRI_sAccKey = oData[SvOpBDataPos.Account] as string;
                        // A saved account that the store lacks or marks inactive is dropped,
                        // leaving no account preselected.
                        if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey))
                            PRI_sAccKey = null;
                        else
                            PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    }
                    if (oData[SvOpBDataPos.OrderSize] != null)
                    {
                        // The quantity may be stored boxed as int or as decimal. Unboxing must use
                        // the exact boxed type, so this check avoids an InvalidCastException.
                        if (oData[SvOpBDataPos.OrderSize] is int)
                            PRI_oNmQty.Value = (int)oData[SvOpBDataPos.OrderSize];
                        else
                            PRI_oNmQty.Value = (decimal)oData[SvOpBDataPos.OrderSize];
                    }
                    if (oData[SvOpBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oData[SvOpBDataPos.OrderDuration];

                    if (oData[SvOpBDataPos.Exchange] != null)
                        PRI_sSvExchange = (string)oData[SvOpBDataPos.Exchange];
                    if (oData[SvOpBDataPos.Product] != null)
                        PRI_sSvProduct = (string)oData[SvOpBDataPos.Product];
                    if (oData[SvOpBDataPos.Expiry] != null)
                        PRI_sSvExpiry = (String)oData[SvOpBDataPos.Expiry];
                    if (oData[SvOpBDataPos.Type] != null)
                        PRI_sSvType = (String)oData[SvOpBDataPos.Type];
                    if (oData[SvOpBDataPos.Period] != null)
                        PRI_sSvPeriod = (String)oData[SvOpBDataPos.Period];
                    if (oData[SvOpBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oData[SvOpBDataPos.UseShowMaxQty];
                    if (oData[SvOpBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oData[SvOpBDataPos.ShowMaxQty];

                }
                else
                {
                    // Template path: restores account, quantity, duration and show-max settings,
                    // but not exchange, product, expiry, type, period or window numbering.
                    if (oData[SvOpBDataPos.Account] != null)
                    {
                        PRI_sAccKey = oData[SvOpBDataPos.Account] as string;
                        if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(PRI_sAccKey))
                            PRI_sAccKey = null;
                        else
                            PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
                    }
                    if (oData[SvOpBDataPos.OrderSize] != null)
                    {
                        if (oData[SvOpBDataPos.OrderSize] is int)
                            PRI_oNmQty.Value = (int)oData[SvOpBDataPos.OrderSize];
                        else
                            PRI_oNmQty.Value = (decimal)oData[SvOpBDataPos.OrderSize];
                    }
                    if (oData[SvOpBDataPos.OrderDuration] != null)
                        PRI_sSvDuration = (string)oData[SvOpBDataPos.OrderDuration];
                    if (oData[SvOpBDataPos.UseShowMaxQty] != null)
                        PRI_bSvUseMaxShow = (bool)oData[SvOpBDataPos.UseShowMaxQty];
                    if (oData[SvOpBDataPos.ShowMaxQty] != null)
                        PRI_mSvUseMaxShow = (decimal)oData[SvOpBDataPos.ShowMaxQty];
                }
                // Order-type radios, confirmation, collapsed state and the hide-account flag apply
                // in both paths.
                if (oData[SvOpBDataPos.MarketRadio] != null)
                    PRI_oRdMarket.Checked = (bool)oData[SvOpBDataPos.MarketRadio];
                if (oData[SvOpBDataPos.LimitRadio] != null)
                    PRI_oRdLimit.Checked = (bool)oData[SvOpBDataPos.LimitRadio];
                if (oData[SvOpBDataPos.ConfirmOrder] != null)
                    PRI_oChkOrderConfirm.Checked = (bool)oData[SvOpBDataPos.ConfirmOrder];
                if (oData[SvOpBDataPos.Collapsed] != null && (bool)oData[SvOpBDataPos.Collapsed])
                    PRI_bSvCollapsed = true;
                if (oData[SvOpBDataPos.HideAccId] != null)
                    PRI_bSvHideAccId = (bool)oData[SvOpBDataPos.HideAccId];
                // Applied last so the window parameters follow all the fields set above.
                SetWindowParams(oSvData);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Load handler. CommonInit runs first, then notification registration, and the exchange
        /// request comes last.
        /// </summary>
        private void FrmLoad(Object oSender, EventArgs oArgs)
        {
            try
            {

                CommonInit();
                // The user type is stored as the numeric enum value in text form, so the enum is
                // cast to int and then converted to a string for comparison.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)USER_TYPES.IB_ADMIN).ToString())
                    PRI_oMnuIBDash.Text = "Trader Dashboard";
                // Reapplies the hidden-account flag from saved data; the menu entry it checks was
                // inserted during construction.
                if (PRI_bSvHideAccId)
                    HideAccountId(true);
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
                PRI_oUNotifier = new UnderlyingNotifier(this);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                // The underlying notifier is registered with the market store separately from the
                // form itself.
                AppMain.PUB_oMarketStore.AddToNotifyList(PRI_oUNotifier);
                AppMain.PUB_oExchangeStore.AddToNotifyList(this);
                GetExchanges();
                ForBinaryOptions(false);
                // Queued with BeginInvoke so the grid bitmap is set after the load handler returns
                // and the message loop processes it.
                BeginInvoke(new Action(SetGridBitmap));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Caches underlying-grid column positions by header text. A missing column yields -1, and
        /// the values go stale if columns are later added or reordered.
        /// </summary>
        private void MarkAccess()
        {
            try 
            {
                GDHOFFERPRICE = PRI_oGdU.Columns.IndexOf("Offer Price");
                GDHLASTPRICE = PRI_oGdU.Columns.IndexOf("Last Price");
                GDHLASTSIZE = PRI_oGdU.Columns.IndexOf("Last Volume");
                GDHNETCHANGE = PRI_oGdU.Columns.IndexOf("Net Change");
                GDHPCCHANGE = PRI_oGdU.Columns.IndexOf("Percent Change");
                GDHTICKCHANGE = PRI_oGdU.Columns.IndexOf("Net Tick Change");
                GDHTOTALVOL = PRI_oGdU.Columns.IndexOf("Volume");
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Moves the account combo and its label from their base location to the top-right of the
        /// grid panel, level with the underlying symbol label.
        /// </summary>
        protected override void MoveAccount()
        {
            try
            {
                base.MoveAccount();
                // The other-account panel is shifted left by the horizontal gap between the
                // user-tag and price-type groups.
                PRI_oPnlAccOther.Left = PRI_oGpUserTag.Left - PRI_oGpPriceType.Left;
                PRI_oPnlGrid.Controls.Add(PRI_oCbAccounts);
                PRI_oPnlGrid.Controls.Add(PRI_oLblAcc);
                // Leaves a 6-pixel margin from the panel's right edge.
                PRI_oCbAccounts.Left = PRI_oPnlGrid.Width - PRI_oCbAccounts.Width - 6;
                PRI_oCbAccounts.Top = PRI_oLblUSymbol.Top;
                PRI_oLblAcc.Text = "Account";
                // The label occupies the combo's top-left spot, 4 pixels narrower, with
                // right-aligned text. It is brought to front after the combo, so it draws above
                // it.
                PRI_oLblAcc.Top = PRI_oLblUSymbol.Top;
                PRI_oLblAcc.Left = PRI_oCbAccounts.Left;
                PRI_oLblAcc.TextAlign = ContentAlignment.MiddleRight;
                PRI_oLblAcc.AutoSize = false;
                PRI_oLblAcc.Width = PRI_oCbAccounts.Width - 4;
                PRI_oLblAcc.Height = PRI_oCbAccounts.Height;
                // Right anchoring keeps both controls pinned to the right edge when the panel
                // resizes.
                PRI_oCbAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                PRI_oLblAcc.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                PRI_oCbAccounts.BringToFront();
                PRI_oLblAcc.BringToFront();
                
                PRI_oLblDesc.Visible = false;
                // Inserted at index 0 with a separator at 1; HideAccountId finds this item by
                // index 0.
                PRI_oMnuGrid.Items.Insert(0, new ToolStripMenuItem("Hide Account Id", null, MnuHideAccIdClick));
                PRI_oMnuGrid.Items.Insert(1, new ToolStripSeparator());
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Toggles: the new hidden state is the opposite of the item's current check mark.
        /// </summary>
        private void MnuHideAccIdClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripMenuItem oTsmi = oSender as ToolStripMenuItem;
                HideAccountId(!oTsmi.Checked);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Syncs the menu check mark, the PRI_bHideAccId flag and the visibility of the account
        /// combo and label. If item 0 is not a ToolStripMenuItem, only the check-mark update is
        /// skipped.
        /// </summary>
        private void HideAccountId(bool bHide)
        {
            try
            {
                ToolStripMenuItem oTsmi = PRI_oMnuGrid.Items[0] as ToolStripMenuItem;
                if (oTsmi != null)
                    oTsmi.Checked = bHide;
                PRI_bHideAccId = bHide;
                if (bHide)
                {
                    PRI_oCbAccounts.Visible = false;
                    PRI_oLblAcc.Visible = false;
                }
                else
                {
                    PRI_oCbAccounts.Visible = true;
                    PRI_oLblAcc.Visible = true;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Hides the market-mode strip when the global option to show market mode in options
        /// windows is off.
        /// </summary>
        protected override void AddMarketModeStatus()
        {
            try
            {
                base.AddMarketModeStatus();
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
                {
                    PRI_oTsMode.Visible = false;
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds an owner-drawn mode panel and inserts it immediately after the DivAbs panel in
        /// the status bar.
        /// </summary>
        private void AdjustStatusBar()
        {
            try
            {

                PRI_oSbpMode = new StatusBarPanel();
                PRI_oSbpMode.Alignment = HorizontalAlignment.Center;
                PRI_oSbpMode.BorderStyle = StatusBarPanelBorderStyle.None;
                PRI_oSbpMode.Style = StatusBarPanelStyle.OwnerDraw;
                // A MinWidth of zero lets the width be set to 0 below without the panel enforcing
                // a larger minimum.
                PRI_oSbpMode.MinWidth = 0;

                PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(DivAbs) + 1, PRI_oSbpMode);
                
                AddDividerToPanel(PRI_oSbpMode);
                // With the option off, both the mode panel and the panel after it are collapsed to
                // zero width. Otherwise the LED width grows by the mode panel's width; with an
                // original width of 40 and the default panel width of 100, it becomes 140.
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
                {
                    PRI_oSbpMode.Width = 0;
                    PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 0;
                }
                else
                    PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Adds any underlying-grid columns missing from older saved layouts, checking each by
        /// header text so repeated calls add nothing twice.
        /// </summary>
        private void UpgradeColumnsU()
        {
            try
            {
                ColumnEx oCol;
                // Only the first column's presence is checked, so the three volume columns are
                // added together or not at all. They are appended hidden and compare as decimals.
                if (PRI_oGdU.Columns.IndexOf("Prev Day Volume") == -1)
                {
                    oCol = new ColumnEx("Prev Day Volume");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = (int)UN_COLS.PREV_DAY_VOLUME;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Volume Bought");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = (int)UN_COLS.VOL_BOUGHT;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                    oCol = new ColumnEx("Volume Sold");
                    oCol.Width = 80;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Tag = (int)UN_COLS.VOL_SOLD;
                    oCol.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oCol);

                }
                if (PRI_oGdU.Columns.IndexOf("Settlement Price") == -1)
                {
                    oCol = new ColumnEx("Settlement Price");
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    oCol.Tag = (int)UN_COLS.SETTLEMENT_PRICE;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.Width = 100;
                    PRI_oGdU.Columns.Add(oCol);
                }
                // The identity columns are inserted at the front. iIndex starts at -1 and
                // pre-increments, so Underlying Symbol goes to 0, Exchange to 1 and Product to 2.
                if (PRI_oGdU.Columns.IndexOf("Underlying Symbol") == -1)
                {
                    int iIndex = -1;
                    oCol = new ColumnEx("Underlying Symbol");
                    oCol.Width = 106;
                    oCol.Tag = (int)UN_COLS.SYMBOL;
                    oCol.Visible = true;
                    oCol.DefaultVisibility = true;
                    PRI_oGdU.Columns.Insert(++iIndex, oCol);
                    oCol.VisibleIndex = iIndex;

                    oCol = new ColumnEx("Exchange");
                    oCol.Width = 58;
                    oCol.Tag = (int)UN_COLS.EXCHANGE;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    PRI_oGdU.Columns.Insert(++iIndex, oCol);
                    oCol.VisibleIndex = iIndex;

                    oCol = new ColumnEx("Product");
                    oCol.Width = 58;
                    oCol.Tag = (int)UN_COLS.PRODUCT;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                    oCol.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Insert(++iIndex, oCol);
                    oCol.VisibleIndex = iIndex;

                    // Later inserts take the next free slot. If Underlying Description already
                    // exists, it is skipped, so Expiry lands at 3 instead of 4.
                    if (PRI_oGdU.Columns.IndexOf("Underlying Description") == -1)
                    {
                        oCol = new ColumnEx("Underlying Description");
                        oCol.Width = 130;
                        oCol.Visible = false;
                        oCol.DefaultVisibility = false;
                        oCol.Tag = (int)UN_COLS.DESCRIPTION;
                        PRI_oGdU.Columns.Insert(++iIndex, oCol);
                        oCol.VisibleIndex = iIndex;
                    }
                    if (PRI_oGdU.Columns.IndexOf("Expiry") == -1)
                    {
                        oCol = new ColumnEx("Expiry");
                        oCol.Width = 50;
                        oCol.Visible = true;
                        oCol.DefaultVisibility = true;
                        oCol.Tag = (int)UN_COLS.EXPIRY;
                        PRI_oGdU.Columns.Insert(++iIndex, oCol);
                        oCol.VisibleIndex = iIndex;
                    }
                    if (PRI_oGdU.Columns.IndexOf("Expiration Date") == -1)
                    {
                        oCol = new ColumnEx("Expiration Date");
                        oCol.Width = 70;
                        oCol.Visible = false;
                        oCol.DefaultVisibility = false;
                        oCol.Tag = (int)UN_COLS.EXPIRATION_DATE;
                        PRI_oGdU.Columns.Insert(++iIndex, oCol);
                        oCol.VisibleIndex = iIndex;
                    }
                    if (PRI_oGdU.Columns.IndexOf("Expiration Time") == -1)
                    {
                        oCol = new ColumnEx("Expiration Time");
                        oCol.Width = 70;
                        oCol.Visible = false;
                        oCol.DefaultVisibility = false;
                        oCol.Tag = (int)UN_COLS.EXPIRATION_HHMMSS;
                        PRI_oGdU.Columns.Insert(++iIndex, oCol);
                        oCol.VisibleIndex = iIndex;
                    }
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
