/*
 * Shows synthetic symbols and their weighted legs in a master/detail grid, keeps their quotes
 * current, and sends one multi-leg order per synthetic. A symbol typed, picked or restored goes
 * through ProcessToken and GetSymbolData as a request whose answer reaches the request notify.
 * From there HandleData adds the synthetic row, subscribes to it, and queues GetLegData, whose
 * answers add one detail row per leg. Two sorted lists hold the shared state: PRI_oStrategy maps
 * each synthetic token to its row and leg weights, and PRI_oLegs maps each leg token to every
 * detail row that shows it. Quote changes come in through OnGenNotify and are written into those
 * rows. Broadcasts are passed through the nested TSwitch window so they are handled on the UI
 * thread. The Buy and Sell buttons go through ValidateOrder, then ApplySymboltoOMNM for each leg,
 * then AddToOrderStore, and only then is the single message sent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

using Xceed.Grid;
using Xceed.Grid.Collections;

namespace com.welteno.gallero
{
	/// <summary>
	/// A trading form whose notify overloads act as callbacks for requests and broadcasts, and
	/// whose OnGenNotify receives changes from the account, market and exchange stores. Controls
	/// not declared here, such as PRI_oCbAccounts, PRI_oNmQty, PRI_oCbDuration and the max-show and
	/// user-tag controls, come from TradableForm.
	/// </summary>
	[Serializable]
	public class SyntheticBoard : TradableForm, RqCb, WatchCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
		/// <summary>
		/// Owns the components created with it in InitializeComponent, which are the image list
		/// PRI_oIm and the row context menu PRI_oMnuRow, so Dispose releases them with the form.
		/// </summary>
		private IContainer components;
		private Label PRI_oLblScollMax;
		private PanelWithBorder PRI_oPnlGrid;
		private Panel PRI_oPnlOptionsBoard;
		private ContextMenuStripEx PRI_oMnuRow;
		private ToolStripMenuItem PRI_oMnuOB;
		private Label PRI_oLblSymbol;
		private TextBoxEx PRI_oTxtSymbol;
		private Label PRI_oTxtDesc;
		private Domain PRI_oDuTriggerPrice;
		private PanelWithBorder PRI_oGpLimit;
		private PanelWithBorder PRI_oGpMarket;
		private CustomButton PRI_oBnSellMarket;
		private CustomButton PRI_oBnBuyMarket;
		private CustomButton PRI_oBnSellLimit;
		private CustomButton PRI_oBnBuyLimit;
		private Label PRI_oLblTrigger;
		private ToolStripMenuItem PRI_oMnuDelete;
		private ToolStripMenuItem PRI_oMnuTimeBar;
		private Label PRI_oLblMIfTouched;
		private Label PRI_oLblMkt;
		private ToolStripSeparator PRI_oMnuSep5;
		private ComboBoxEx PRI_oCbCompareField;
		private ComboBoxEx PRI_oCbTriggerCondition;
		private PanelWithBorder PRI_oGpDiv2;
		private PanelWithBorder PRI_oGpDiv1;
		private LinkLabel PRI_oLblCreateSymbol;
		private Panel PRI_oPnlTbCover;
		private ToolBar PRI_oTbSearch;
		private ToolBarButton PRI_oTbnSearch;
		private ToolBarButton PRI_oTbnStop;
		private Label PRI_oLblSearchTb;
		private PanelWithBorder PRI_oPnlSearchTb;
		private ImageList PRI_oIm;

		/// <summary>
		/// Shared by every board in the process. The parameterless and bool constructors raise it
		/// before numbering their window, so the first board becomes window 1. A restore raises it
		/// to at least the saved value.
		/// </summary>
		public static int PUB_iInstanceCount;
		/// <summary>
		/// The master grid. Each data row is one synthetic, and the detail grid built from
		/// PRI_oDetail under it holds that synthetic's legs. A row with detail grids is a synthetic
		/// row, and a row without them is a leg row.
		/// </summary>
		private GridEx PRI_oGrid = new GridEx();
		/// <summary>
		/// A three-column grid built by InitGridO with the columns Cancel image, Symbol and Ratio.
		/// InitOGrid and StylizeGrid give it its dark, read-only look.
		/// </summary>
		private GridEx PRI_oGdO = new GridEx();
		/// <summary>
		/// The token of the synthetic whose row is current. It is null when no row is current or a
		/// leg row is chosen. ValidateOrder, PlaceOrder and the trigger-price stepping all read it.
		/// </summary>
		private string PRI_sSelectedToken;
		private Point PRI_oPoint = Point.Empty;
		/// <summary>
		/// These four texts are markers in the trigger-price list, next to the price at index 1.
		/// FIRST steps the price one tick up, LAST steps it one tick down, ZERO sets it to 0, and
		/// EMPTY clears the list.
		/// </summary>
		private const string FIRST = "FIRST";
		private const string LAST = "LAST";
		private const string ZERO = "ZERO";
		private const string EMPTY = "EMPTY";

		/// <summary>
		/// Used as the Tag of each Symbol column. UpdateRow passes column tags to GetColumnData as
		/// MarketRecord field numbers, so the Symbol cell shows field 1.
		/// </summary>
		private const int DATAINDEX = 1;
		/// <summary>
		/// The template for the leg grid. InitCommonGrid adds it to PRI_oGrid.DetailGridTemplates,
		/// so every synthetic row added later gets its own copy.
		/// </summary>
		private DetailEx PRI_oDetail = new DetailEx();
		/// <summary>
		/// Maps each synthetic token to a SynData. Its Symbol and Exchange are what is subscribed,
		/// Row is the master DataRow, and Legs is a SortedList from leg token to decimal weight.
		/// PlaceOrder reads those weights in sorted key order.
		/// </summary>
		private SortedList PRI_oStrategy = new SortedList();
		/// <summary>
		/// Maps each leg token to a SynData whose Row is a SortedList from synthetic token to the
		/// detail row showing that leg. One quote update can therefore refresh the leg under every
		/// synthetic that holds it.
		/// </summary>
		private SortedList PRI_oLegs = new SortedList();
		/// <summary>
		/// The point where a left button was pressed on a cell. Point.Empty means no drag is
		/// pending. MouseUp and the start of a drag both reset it.
		/// </summary>
		private Point PRI_oMouseLocation = Point.Empty;
		/// <summary>
		/// The request context used when reopening a saved window. It is passed through
		/// GetSymbolData and returns as sContext in HandleData, which then restores collapse state
		/// and selection instead of expanding every row.
		/// </summary>
		private const string SAVED = "Saved";
		/// <summary>
		/// A hidden helper form. Its window handle is the target of message 1026 from the broadcast
		/// notify, so broadcasts are handled on the thread that created it.
		/// </summary>
		private TSwitch PRI_oTSwitch;
		/// <summary>
		/// The watch kept by ChangeSubCount when subscribing succeeds. The unsubscribe branch
		/// releases it and sets it back to null.
		/// </summary>
		private WatchInfo PRI_oWatch;
		/// <summary>
		/// The last broadcast stream sequence number that was forwarded. Starting at -1, the first
		/// broadcast passes unless the stream itself reports -1.
		/// </summary>
		private long PRI_iSeqNo = -1;
		/// <summary>
		/// Requests that are still outstanding. Entries are added by GetSymbolData and GetLegData,
		/// removed when a request finishes or fails, and all released by UnSubscribeOnClose.
		/// </summary>
		private List<OMRequest> PRI_oRqs = new List<OMRequest>();

		/// <summary>
		/// Saved tokens whose detail grid should open collapsed. HandleData removes each one after
		/// it is applied.
		/// </summary>
		private Hashtable PRI_oSvCollapsedList;
		/// <summary>
		/// The token whose row should be selected once it arrives during a restore. HandleData
		/// clears it after selecting that row.
		/// </summary>
		private string PRI_sSvSelectedToken;
		private ToolStripSeparator PRI_oMnuSep21;

		/// <summary>
		/// TryOB and MnuTimeBarClick compare a row's Tag with this text. A match sends them to the
		/// parent row's token.
		/// </summary>
		private string PRI_sSynthetics = "Synthetic";

		/// <summary>
		/// The same text goes out with each leg order in ApplySymboltoOMNM, as the name of the
		/// window that sent it.
		/// </summary>
		public override string GetWindowName()
		{
			return "Synthetic Board";
		}

		/// <summary>
		/// Builds a new board. If a model window is stored for this type, it is applied with
		/// bIsUnclosedWindow false, which restores only account and order settings. Otherwise the
		/// grids are built with defaults. Any exception is logged, so a partly built form can still
		/// be returned.
		/// </summary>
		public SyntheticBoard()
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems();

				this.PopulateAccount();
				this.PopulateTouchFields();

				SvWindowData oData = AppMain.GetWindowModel(this.GetType());
				if (oData != null)
					this.ApplyWindowData(oData, false);
				else
				{
					// The grids must exist before InitEvents runs at load. InitEvents looks for
					// the Price Multiplier and Ratio columns and builds the grids itself if they
					// are missing.
					this.InitGrid();
					this.InitGridO();
					this.InitDetailGrid();
					this.SetDefaultColors(this.PRI_oGrid);
					this.SetDefaultColors(this.PRI_oGdO);

					this.SetDefaultParent();
				}
				SyntheticBoard.PUB_iInstanceCount++;
				this.SetWindowCount(SyntheticBoard.PUB_iInstanceCount.ToString());
				this.SetWindowText();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The same as the parameterless constructor, except that the attach choice is passed on to
		/// CommonConstructorItems.
		/// </summary>
		public SyntheticBoard(bool bAttached)
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(bAttached);

				this.PopulateAccount();
				this.PopulateTouchFields();

				SvWindowData oData = AppMain.GetWindowModel(this.GetType());
				if (oData != null)
					this.ApplyWindowData(oData, false);
				else
				{
					this.InitGrid();
					this.InitGridO();
					this.InitDetailGrid();
					this.SetDefaultColors(this.PRI_oGrid);
					this.SetDefaultColors(this.PRI_oGdO);

					this.SetDefaultParent();
				}
				SyntheticBoard.PUB_iInstanceCount++;
				this.SetWindowCount(SyntheticBoard.PUB_iInstanceCount.ToString());
				this.SetWindowText();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//opening a saved window
		public SyntheticBoard(SvWindowData oSvData)
		{
			// Reopens a saved window with bIsUnclosedWindow true, so the synthetics, collapse
			// state and selection are requested again. The instance counter is not raised here;
			// ApplyWindowData lifts it to the saved value instead.
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems();

				this.PopulateAccount();
				this.PopulateTouchFields();

				this.ApplyWindowData(oSvData, true);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Reopens a saved window like the constructor above and then marks it as saved under
		/// sSaveKey. A null bAttached is passed through unchanged to CommonConstructorItems.
		/// </summary>
		public SyntheticBoard(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(bAttached);

				this.PopulateAccount();
				this.PopulateTouchFields();

				this.ApplyWindowData(oSvData, true);

				this.SetAsASavedWindow(sSaveKey, true);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		//opening from the symbol root
		public SyntheticBoard(string sAccKey, bool bIsMdiChild)
			: this()
		{
			// Runs after the parameterless constructor has fully built the board. An empty account
			// key leaves the account chosen there. Otherwise the key is stored and its formatted
			// id is selected in the combo.
			try
			{
				this.HandleInheritedParent(bIsMdiChild);
				if(!MainFrame.IsEmpty(sAccKey))
				{
					this.PRI_sAccKey = sAccKey;
					this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        /// <summary>
        /// Creates the TSwitch while the board is being constructed, so it exists before any
        /// broadcast can arrive. The broadcast notify sends to its Handle.
        /// </summary>
        protected override void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				base.CommonConstructorItems(bAttached);
				
				this.PRI_oTSwitch = new TSwitch(this);
				this.PRI_oTSwitch.Select();
				this.PRI_oTSwitch.Focus();
				// Windows' Form.Select creates the switch's handle, which the watchers send to; Mono's does not
				GC.KeepAlive(this.PRI_oTSwitch.Handle);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Called from FrmLoad. The price-type controls are hidden because the order type comes
		/// from the button pressed: Market or Market If Touched.
		/// </summary>
		protected override void CommonInit()
		{
			try
			{
				this.LoadIcons();
				this.InitEvents();
				// PopulateDuration uses, and then clears, any saved duration that ApplyWindowData
				// stored. This works because every constructor applies window data before the Load
				// event.
				this.PopulateDuration();
				
				this.PRI_oLblPriceType.Visible = false;
				this.PRI_oGpPriceType.Visible = false;
				base.CommonInit();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Both lists are sorted combos. After Clear and refill, index 0 is whatever sorts first,
		/// here Bid Price ahead of Last Price and Offer Price. ApplySymboltoOMNM maps these three
		/// texts to trigger keys.
		/// </summary>
		private void PopulateTouchFields()
		{
			try
			{
				this.PRI_oCbTriggerCondition.Items.Clear();
				this.PRI_oCbCompareField.Items.Clear();

				this.PRI_oCbTriggerCondition.Items.AddRange(EZPlaceOrder.COMPFIELDS);
				this.PRI_oCbTriggerCondition.SelectedItem = "=";

				this.PRI_oCbCompareField.Items.Add("Bid Price");
				this.PRI_oCbCompareField.Items.Add("Offer Price");
				this.PRI_oCbCompareField.Items.Add("Last Price");
				this.PRI_oCbCompareField.SelectedIndex = 0;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Grids are rebuilt in both branches. Only a reopened window restores its synthetics list,
		/// collapse state, selection and tag. A window set while saving a strategy restores only
		/// the account and order settings.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				// Read before the base call. It is null when the saved data holds no
				// synthetic-board section, and then only defaults and the base window settings are
				// applied.
				SvSynData oSynData = oSvData[SvWindowDataPos.ExtendedData] as SvSynData;

				base.ApplyWindowData(oSvData, bIsUnclosedWindow);

				if(oSynData == null)
				{
					this.InitGrid();
					this.InitGridO();
					this.InitDetailGrid();
					this.SetDefaultColors(this.PRI_oGrid);
					this.SetDefaultColors(this.PRI_oGdO);

					this.SetWindowParams(oSvData);

					return;
				}

				// Both branches make the same grid calls, so the grids are always rebuilt from
				// scratch before anything is restored into them.
				this.SetDefaultColors(this.PRI_oGrid);
				this.InitGrid();
				this.InitGridO();
				this.SetDefaultColors(this.PRI_oGdO);
				this.InitDetailGrid();

				// This only ever turns the flag on. A saved false leaves it as it was.
				if(oSynData[SvSynDataPos.ParamsVisible] != null && (bool)oSynData[SvSynDataPos.ParamsVisible])
					this.PRI_bSvOrderParamsVisible = true;

				if(bIsUnclosedWindow)
				{
					// The instance counter is raised to at least the saved value so new windows do
					// not reuse a number.
					if(SyntheticBoard.PUB_iInstanceCount < (int)oSynData[SvSynDataPos.InstanceCount])
						SyntheticBoard.PUB_iInstanceCount = (int)oSynData[SvSynDataPos.InstanceCount];

					// Older saved data may lack a window count. The number is then taken from the
					// saved window title.
					if(oSvData[SvWindowDataPos.WindowCount] != null)
						this.SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
					else
						this.SetWindowCount(this.ExtractWindowCountFromText(oSvData[SvWindowDataPos.Text] as string));

					if(oSynData[SvSynDataPos.Account] != null)
					{
						this.PRI_sAccKey = oSynData[SvSynDataPos.Account] as string;
						// A saved account that no longer exists or is inactive is cleared, which
						// forces the user to pick one before ordering.
						if(!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey) ||
							AppMain.PUB_oAccountStore.IsInactive(this.PRI_sAccKey))
							this.PRI_sAccKey = null;
						else
							this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(this.PRI_sAccKey);
					}

					// Sends one request per saved synthetic. The answers arrive later in
					// HandleData, which reads PRI_oSvCollapsedList and PRI_sSvSelectedToken, both
					// assigned below.
					if(oSynData[SvSynDataPos.SynList] != null)
						this.PopulateSyn(oSynData[SvSynDataPos.SynList] as ArrayList);

					if(oSynData[SvSynDataPos.CollapedList] != null)
						this.PRI_oSvCollapsedList = oSynData[SvSynDataPos.CollapedList] as Hashtable;

					if(oSynData[SvSynDataPos.SelectedToken] != null)
						this.PRI_sSvSelectedToken = oSynData[SvSynDataPos.SelectedToken] as string;

					if(oSynData[SvSynDataPos.OrderDuration] != null)
						this.PRI_sSvDuration = oSynData[SvSynDataPos.OrderDuration] as string;

					// The max-show box is enabled only while its checkbox is ticked, matching how
					// ValidateOrder reads them.
					if(oSynData[SvSynDataPos.UseShowMaxQty] != null)
					{
						this.PRI_oChkMaxShowQty.Checked = (bool) oSynData[SvSynDataPos.UseShowMaxQty];
						this.PRI_oNmMaxShowQty.Enabled = this.PRI_oChkMaxShowQty.Checked;
					}

					if(oSynData[SvSynDataPos.ShowMaxQty] != null)
						this.PRI_oNmMaxShowQty.Value = (decimal) oSynData[SvSynDataPos.ShowMaxQty];

					if(oSynData[SvSynDataPos.UserTagEnabled] != null)
						this.PRI_oChkUserTag.Checked = (bool) oSynData[SvSynDataPos.UserTagEnabled];

					if(oSynData[SvSynDataPos.UserTag] != null)
						this.PRI_oCbUserTag.Text = oSynData[SvSynDataPos.UserTag] as string;
				}
				else //the window data gets set when saving a strategy - hence we want to restore the account
				{
					if(oSynData[SvSynDataPos.Account] != null)
					{
						this.PRI_sAccKey = oSynData[SvSynDataPos.Account] as string;
						if(!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey) ||
							AppMain.PUB_oAccountStore.IsInactive(this.PRI_sAccKey))
							this.PRI_sAccKey = null;
						else
							this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(this.PRI_sAccKey);
					}

					if(oSynData[SvSynDataPos.OrderDuration] != null)
						this.PRI_sSvDuration = oSynData[SvSynDataPos.OrderDuration] as string;

					if(oSynData[SvSynDataPos.UseShowMaxQty] != null)
					{
						this.PRI_oChkMaxShowQty.Checked = (bool) oSynData[SvSynDataPos.UseShowMaxQty];
						this.PRI_oNmMaxShowQty.Enabled = this.PRI_oChkMaxShowQty.Checked;
					}

					if(oSynData[SvSynDataPos.ShowMaxQty] != null)
						this.PRI_oNmMaxShowQty.Value = (decimal) oSynData[SvSynDataPos.ShowMaxQty];
				}

				// Order confirmation is restored in both branches, unlike the synthetics list.
				if(oSynData[SvSynDataPos.ConfirmOrder] != null)
					this.PRI_oChkOrderConfirm.Checked = (bool) oSynData[SvSynDataPos.ConfirmOrder];

                if (oSynData[SvSynDataPos.Collapsed] != null && (bool)oSynData[SvSynDataPos.Collapsed])
                    this.PRI_bSvCollapsed = true;

				// SetWindowParams runs last, after the grids have been rebuilt and every setting
				// applied.
				this.SetWindowParams(oSvData);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The Load handler. It registers the board with the account, market and exchange stores so
		/// OnGenNotify receives their changes. UnSubscribeOnClose undoes all three registrations.
		/// </summary>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				this.CommonInit();
				
				this.PRI_oMnuTimeBar.Visible = true;

				AppMain.PUB_oAccountStore.AddToNotifyList(this);
				AppMain.PUB_oMarketStore.AddToNotifyList(this);
				AppMain.PUB_oExchangeStore.AddToNotifyList(this);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void InitEvents()
		{
			try
			{
				// If the grids were not built by a restore, they are built here before events are
				// attached.
				if(this.PRI_oGrid.Columns.IndexOf("Price Multiplier") == -1)
					this.InitGrid();

				// Gives the trigger list the same five-slot layout PopulatePrice builds, with a
				// placeholder price of "0" at index 1.
				this.PRI_oDuTriggerPrice.Dm.Items.Add(SyntheticBoard.FIRST);
				this.PRI_oDuTriggerPrice.Dm.Items.Add("0");
				this.PRI_oDuTriggerPrice.Dm.Items.Add(SyntheticBoard.LAST);
				this.PRI_oDuTriggerPrice.Dm.Items.Add(SyntheticBoard.ZERO);
				this.PRI_oDuTriggerPrice.Dm.Items.Add(SyntheticBoard.EMPTY);
				this.PRI_oDuTriggerPrice.Dm.SelectedItemChanged += new EventHandler(this.DuSelectedItemChanged);

				StrategyBoard.StrategyGdDisableColColors(this.PRI_oGrid);
				this.InitCommonGrid(this.PRI_oGrid);

				// Any change to a main column's width, position, visibility or sort order is
				// copied to the detail columns, so leg cells stay under their synthetic's cells.
				foreach(Column oColumn in this.PRI_oGrid.Columns)
				{
					oColumn.WidthChanged += new EventHandler(this.oColumn_WidthChanged);
					oColumn.VisibleIndexChanged += new EventHandler(this.oColumn_VisibleIndexChanged);
					oColumn.VisibleChanged += new EventHandler(this.oColumn_VisibleChanged);
					oColumn.SortDirectionChanged += new EventHandler(this.oColumn_SortDirectionChanged);
				}
				this.PRI_oGrid.FirstVisibleColumnChanged += new EventHandler(this.GdFirstVisibleColumnChanged);
				// The taller header row leaves room for the drawn square marker.
				this.PRI_oGrid.FixedHeaderRows[0].Height = 28;//because of putting the hollow square
				ColumnManagerRow oCMRw = (this.PRI_oGrid.FixedHeaderRows[0]) as ColumnManagerRow;

				foreach(ColumnManagerCell oCell in oCMRw.Cells)
					oCell.VerticalAlignment = VerticalAlignment.Bottom;

				// The master grid is placed into the panel here rather than in
				// InitializeComponent, after its columns and events are ready.
				this.PRI_oPnlOptionsBoard.Controls.Add(this.PRI_oGrid);

				if(this.PRI_oGdO.Columns.IndexOf("Ratio") == -1)
					this.InitGridO();
				this.InitOGrid(this.PRI_oGdO);
				this.StylizeGrid(this.PRI_oGdO);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Subscribes to broadcast keys 10100, 54389 and 10101. Only the last key is filtered to
		/// SYN. The watch is kept only if the subscribe returns 1.
		/// </summary>
		private void ChangeSubCount(WatchNature oWatchNature)
		{
			try
			{
				if(oWatchNature == WatchNature.Subscribe)
				{
					WatchInfo oWatchInfo;

					int[] aiBrdKeys = new int[]
					{
						10100,
						54389,
						10101
					};

					string[] asFilters = new string[]
					{
						null,null,
						"SYN"
					};

					if(AppMain.PUB_oOmneConn.SubscribeToBrdU(
						aiBrdKeys,
						asFilters,
						this, null,
						out oWatchInfo) == 1)
						this.PRI_oWatch = oWatchInfo;
				}
				else
				{
					// Unsubscribes only if a watch was kept. Setting the field to null makes a
					// second unsubscribe do nothing.
					if(this.PRI_oWatch != null)
					{
						AppMain.PUB_oOmneConn.UnSubscribeToBrd(this.PRI_oWatch);
						this.PRI_oWatch = null;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Makes PRI_oGdO read-only with rows that cannot be selected. Every column is pinned
		/// through oCol_VisibleIndexChanged. The grid-line colour is set twice, and the later
		/// transparent value is the one that stays.
		/// </summary>
		private void InitOGrid(GridEx oGrid)
		{
			try
			{
				oGrid.ReadOnly = true;
				oGrid.Dock = DockStyle.Fill;
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Gray;
				oGrid.BorderStyle = BorderStyle.None;

				foreach(Column oCol in oGrid.Columns)
					oCol.VisibleIndexChanged += new EventHandler(this.oCol_VisibleIndexChanged);

                if (oGrid.FixedHeaderRows.Count > 0)
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;

				// The row template is replaced before Init, so the CustomDataRow settings apply to
				// rows added afterwards.
				oGrid.DataRowTemplate = new CustomDataRow();

                oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Transparent;
				oGrid.DataRowTemplate.CanBeSelected = false;

				oGrid.CurrentRowChanged += new EventHandler(this.oGdO_CurrentRowChanged);
				
                oGrid.Init();
                this.AddToGrids(oGrid);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oGdO_CurrentRowChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if(this.PRI_oGrid.IsDisposed || this.PRI_oGrid.Disposing)
					return;

				CellRow oRow = this.PRI_oGdO.CurrentRow as CellRow;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the dark theme. The header cast expects row 0 to be the MgrRowInd that InitGridO
		/// adds. With any other header row, oCMRw is null and the call throws, which is logged.
		/// </summary>
		private void StylizeGrid(GridEx oGd)
		{
			try
			{
				oGd.Font = new Font(this.Font, FontStyle.Bold);
				oGd.BackColor = Color.Black;
				oGd.DataRowTemplate.ForeColor = Color.White;
				// oCell_Paint also uses this vertical-line colour for the left edge of the first
				// column.
				oGd.VtColor = oGd.HzColor = Color.FromArgb(51,51,51);
				oGd.VtLine = oGd.HzLine = true;

				oGd.DataRowTemplate.ForeColor = Color.White;
				oGd.ReadOnly = true;

				oGd.CustomRowThumb = true;
				oGd.DataRowTemplate.CanBeSelected = false;
				oGd.RowSelectorPane.BackColor = oGd.BackColor;

				MgrRowInd oCMRw = oGd.FixedHeaderRows[0] as MgrRowInd;
				oCMRw.SetTransparent(true);

				oCMRw.RowSelector.Paint += new GridPaintEventHandler(this.RowSelector_Paint2);

				foreach(ColumnManagerCell oCell in oCMRw.Cells)
					oCell.ForeColor = Color.White;

				foreach(DataCell oCell in oGd.DataRowTemplate.Cells)
				{
					oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
					// A Paint handler is attached to each template cell, so every data row created
					// from the template draws the left edge line.
					oCell.Paint += new GridPaintEventHandler(this.oCell_Paint);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Paints only in the column at visible index 0. It draws a one-pixel line in the grid's
		/// vertical-line colour that reaches 4 pixels below the cell.
		/// </summary>
		private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				Cell oColSelector = oSender as Cell;
				GridEx oGd = oColSelector.GridControl as GridEx;

				if(oColSelector.ParentColumn.VisibleIndex != 0)
					return;

				if(oGd.VtLine)
				{
					SolidBrush oSB = new SolidBrush(oGd.VtColor);
					oArgs.Graphics.FillRectangle(oSB, 0, 0, 1, oArgs.ClientRectangle.Height + 4);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clears the row selector to the grid's back colour and, on the current row, draws a
		/// triangle fading from yellow. For a 20 by 30 selector the points are (2,2), (14,15) and
		/// (2,28).
		/// </summary>
		private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				oArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				RowSelector oRowSel = oSender as RowSelector;
				CellRow oRow = oRowSel.Row as CellRow;


				SolidBrush oSb = new SolidBrush(this.PRI_oGrid.BackColor);
				Rectangle oR = new Rectangle(-2, -2, oArgs.ClientRectangle.Width+2, oArgs.ClientRectangle.Height+4);
				oArgs.Graphics.FillRectangle(oSb, oR);

				if(oRow.IsCurrent)
				{
					// The gradient box covers half the selector's width. An angle of 90 makes the
					// colour change from top to bottom, with the bell shape peaking in the middle.
					oR = new Rectangle(-1, 0, (int)(oArgs.ClientRectangle.Width/2), oArgs.ClientRectangle.Height);
					System.Drawing.Drawing2D.LinearGradientBrush oLgb = new System.Drawing.Drawing2D.LinearGradientBrush(oR, Color.Yellow, this.PRI_oGrid.BackColor, 90);
					oLgb.SetSigmaBellShape(0.5f, 0.5f);

					oArgs.Graphics.FillPolygon(oLgb, new Point[]
					{
						new Point(2,2),
						new Point(oArgs.ClientRectangle.Width-6, (int)(oArgs.ClientRectangle.Height/2)),
						new Point(2, oArgs.ClientRectangle.Height-2)
					});
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Fills the header's row selector with the grid's back colour, from 2 pixels above to 2
		/// pixels below, so nothing else shows there.
		/// </summary>
		private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				RowSelector oRowSel = oSender as RowSelector;
				GridControl oGd = oRowSel.GridControl;

				Rectangle oR = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);
				SolidBrush oSb = new SolidBrush(oGd.BackColor);
				oArgs.Graphics.FillRectangle(oSb, oR);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Attached to every cell of both synthetic and leg rows. MouseDown handles selection, the
		/// menu and double-clicks, MouseMove can start a drag, and MouseUp cancels a pending drag.
		/// </summary>
		private void ApplyEvents(CellRow oRow)
		{
			try
			{
				foreach(Cell oGr in oRow.Cells)
				{
					oGr.AllowDrop = true;
					oGr.MouseDown += new MouseEventHandler(this.oCell_MouseDown);
					oGr.MouseUp += new MouseEventHandler(this.oCell_MouseUp);
					oGr.DragOver += new DragEventHandler(this.oCell_DragOver);
					oGr.MouseMove += new MouseEventHandler(this.oCell_MouseMove);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}



		private void SetDefaultColors(GridEx oGrid)
		{
			try
			{
				oGrid.BackColor = Color.Black;
				oGrid.ForeColor = Color.White;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Some settings go to oGrid and others straight to PRI_oGrid and PRI_oDetail. In this
		/// class it is called only with PRI_oGrid.
		/// </summary>
		private void InitCommonGrid(GridEx oGrid)
		{
			try
			{
				oGrid.ReadOnly = true;
				oGrid.Dock = DockStyle.Fill;
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Gray;
				oGrid.BorderStyle = BorderStyle.None;
				oGrid.AllowDrop = true;
				oGrid.SelectionMode = SelectionMode.One;
				oGrid.HideSelection = false;



                if (oGrid.FixedHeaderRows.Count > 0)
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;

				// The new template must already have the Bid and Ask cells, so InitGrid has to run
				// first. UpdateSettings sets these colours again when the global options change.
				this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
				(this.PRI_oGrid.DataRowTemplate.Cells["Bid"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BidColor;
				(this.PRI_oGrid.DataRowTemplate.Cells["Ask"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.AskColor;
				(this.PRI_oGrid.DataRowTemplate.Cells["Bid"] as GridElement).ForeColor = Color.Black;
				(this.PRI_oGrid.DataRowTemplate.Cells["Ask"] as GridElement).ForeColor = Color.Black;
				// With zero margins a detail grid sits directly under its synthetic's row.
				this.PRI_oDetail.BottomMargin.Height = 0;
				this.PRI_oDetail.TopMargin.Height = 0;

				this.PRI_oGrid.GridLineBackColor = Color.Transparent;
				this.PRI_oGrid.GridLineColor = Color.Transparent;

				oGrid.Init();
                this.AddToGrids(oGrid);

				this.PRI_oDetail.Init();
				this.PRI_oDetail.DataRowTemplate = new CustomDataRow();
				this.PRI_oDetail.DataRowTemplate.CanBeSelected = false;
				
				// Added after Init, so every master row created later carries a detail grid. Other
				// handlers use this to tell synthetic rows from leg rows.
				this.PRI_oGrid.DetailGridTemplates.Add(this.PRI_oDetail);

				// Both events go to the same handler. It returns early when the token has not
				// changed, so one click does not reset the trigger price twice.
				this.PRI_oGrid.CurrentRowChanged += new EventHandler(this.Gd_SelectedRowsChanged);
				this.PRI_oGrid.SelectedRowsChanged += new EventHandler(this.Gd_SelectedRowsChanged);
				this.PRI_oGrid.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
				this.PRI_oGpLimit.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
				this.PRI_oGpMarket.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
				this.AttachMouseDownOnInerited();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Hooks CtrlMouseDown on the base form's control panel, on its direct children (not their
		/// children), and on the PRI_oLblMore3 label.
		/// </summary>
		private void AttachMouseDownOnInerited()
		{
			try
			{
				this.PRI_oPnlControls.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
				foreach(Control oCtrl in this.PRI_oPnlControls.Controls)
					oCtrl.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
				this.PRI_oLblMore3.MouseDown += new MouseEventHandler(this.CtrlMouseDown);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clears and rebuilds PRI_oGdO with an MgrRowInd header, which StylizeGrid requires. Every
		/// column is tagged -1, so none of them is filled from market data.
		/// </summary>
		private void InitGridO()
		{
			try
			{
				this.PRI_oGdO.Columns.Clear();
				this.PRI_oGdO.FixedHeaderRows.Clear();
				this.PRI_oGdO.FixedHeaderRows.Add(new MgrRowInd());

				ColumnEx oColumn;

				oColumn = new ColumnEx("Image");
				oColumn.Title = string.Empty;
				oColumn.DisplayTitle = "Cancel";
				oColumn.Width = 18;
				oColumn.Tag = -1;
				this.PRI_oGdO.Columns.Add(oColumn);

				oColumn = new ColumnEx("Symbol");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Visible = true;
				oColumn.Width = 150;
				this.PRI_oGdO.Columns.Add(oColumn);

				oColumn = new ColumnEx("Ratio");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Visible = true;
				oColumn.Width = 60;
				this.PRI_oGdO.Columns.Add(oColumn);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Each column's Tag is the MarketRecord field number that UpdateRow shows in it. Columns
		/// tagged -1 (Exchange, Weight, Symbol Divisor, Price Multiplier) are filled only from
		/// request answers in HandleData. Columns are addressed by index during updates, so this
		/// order must match InitDetailGrid.
		/// </summary>
		private void InitGrid()
		{
			try
			{
				this.PRI_oGrid.Columns.Clear();
				this.PRI_oGrid.FixedHeaderRows.Clear();
				this.PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

				ColumnEx oColumn;

				oColumn = new ColumnEx("Symbol");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = DATAINDEX;
				oColumn.Width = 200;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Description");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 32;
				oColumn.Width = 200;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Exchange");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 80;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Expiration Month");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 2;
				oColumn.Width = 64;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Weight");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 50;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Symbol Divisor");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 50;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Price Multiplier");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 60;
				this.PRI_oGrid.Columns.Add(oColumn);

                // A decimal comparer makes the quantity column sort by number instead of as text.
                oColumn = new ColumnEx("Bid Qty");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 5;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Bid");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 4;
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 6;
                oColumn.Width = 75;
                this.PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask Qty");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 7;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Last");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 8;
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

				// Hidden by default. The user can show them, and SyncDetailColumns copies that
				// visibility to the leg columns.
				oColumn = new ColumnEx("Net Change");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 15;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Volume");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 14;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Open Interest");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 63;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);

				oColumn = new ColumnEx("Percent Change");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 61;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oGrid.Columns.Add(oColumn);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Must use the same column names and order as InitGrid. SetDetailColumnWidth looks each
		/// detail column up by name in the main grid, and leg rows are updated by column index
		/// using the main grid's tags.
		/// </summary>
		private void InitDetailGrid()
		{
			try
			{
				ColumnEx oColumn;

				oColumn = new ColumnEx("Symbol");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = DATAINDEX;
				oColumn.Width = 103;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Description");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 32;
				oColumn.Width = 200;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Exchange");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				// Exchange is tagged 0 here but -1 in InitGrid. Leg rows are updated with the main
				// grid's tags, so this cell keeps the exchange written in HandleData.
				oColumn.Tag = 0;
				oColumn.Width = 80;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Expiration Month");
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 2;
				oColumn.Width = 64;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Weight");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 50;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Symbol Divisor");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 50;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Price Multiplier");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = -1;
				oColumn.Width = 60;
				this.PRI_oDetail.Columns.Add(oColumn);

                oColumn = new ColumnEx("Bid Qty");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 5;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Bid");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 4;
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 6;
                oColumn.Width = 75;
                this.PRI_oDetail.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask Qty");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 7;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

                oColumn = new ColumnEx("Last");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 8;
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Net Change");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 15;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Volume");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
                oColumn.Tag = 14;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Open Interest");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 63;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);

				oColumn = new ColumnEx("Percent Change");
				oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				oColumn.VerticalAlignment = VerticalAlignment.Center;
				oColumn.Tag = 61;
				oColumn.Visible = false;
				oColumn.DefaultVisibility = false;
				oColumn.DataComparer = new CompareDecimal();
				oColumn.Width = 75;
				this.PRI_oDetail.Columns.Add(oColumn);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The row context menu is not part of the form's own control tree, so it is localised
		/// separately before the base form.
		/// </summary>
		protected override void OnSelectLanguage()
		{
			try
			{
				Phoenix.LocalizeControl(this.PRI_oMnuRow);

				base.OnSelectLanguage();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Unsubscribes all market data and drops pending broadcast requests before the base close
		/// logic runs.
		/// </summary>
		protected override void UnSubscribeOnClose()
		{
			try
			{
				// Runs first because it needs PRI_oStrategy and PRI_oLegs to know what to
				// unsubscribe. It clears both lists and the rows afterwards.
				this.ClearLowerPart();

				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
				AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);

				// Pending symbol and leg requests are released, so their answers no longer reach
				// this board.
				for(int iCnt = 0; iCnt < this.PRI_oRqs.Count; iCnt++)
					AppMain.PUB_oOmneConn.removeBrdRequest(this.PRI_oRqs[iCnt]);

				this.PRI_oRqs.Clear();
				
				base.UnSubscribeOnClose();

				// The grid handlers are detached after the base close logic, so late grid events
				// do not reach a closing board.
				this.PRI_oGrid.FirstVisibleColumnChanged -= new System.EventHandler(this.GdFirstVisibleColumnChanged);
				this.PRI_oGrid.CurrentRowChanged -= new System.EventHandler(this.Gd_SelectedRowsChanged);
				this.PRI_oGrid.SelectedRowsChanged -= new System.EventHandler(this.Gd_SelectedRowsChanged);
				this.PRI_oGrid.MouseDown -= new MouseEventHandler(this.CtrlMouseDown);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// If disposing fails, the base Dispose is called again inside the handler so the form is
		/// still released.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				if(bDisposing && (this.components != null))
					this.components.Dispose();

				base.Dispose(bDisposing);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				base.Dispose(bDisposing);
			}
		}

		private void PopulateAccount()
		{
			try
			{
				// The selected text is kept and chosen again after the refill. If the account is
				// gone from the new list, the selection does not return.
				string sSelAccKey = this.PRI_oCbAccounts.SelectedItem as string;
				this.PRI_oComboAcc.PopulateAccounts(this.PRI_oCbAccounts, null, null, null);

				if(sSelAccKey != null)
					this.PRI_oCbAccounts.SelectedItem = sSelAccKey;
			}
			catch (Exception oEx)
			{
				this.PRI_oCbAccounts.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Offers DAY and GTC with DAY selected. A saved duration is applied once and then cleared,
		/// so later calls fall back to DAY.
		/// </summary>
		private void PopulateDuration()
		{
			try
			{
				this.PRI_oCbDuration.Items.Clear();
				this.PRI_oCbDuration.Items.Add("DAY");
				this.PRI_oCbDuration.Items.Add("GTC");
				this.PRI_oCbDuration.SelectedIndex = 0;

				if(this.PRI_sSvDuration != null)
				{
					this.PRI_oCbDuration.SelectedItem = this.PRI_sSvDuration;
					this.PRI_sSvDuration = null;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A left double-click in the symbol box opens the symbol picker.
		/// </summary>
		private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
					this.ShowAddContract();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Marshals to the UI thread. bUnderWraps sets up the dialog without showing it.
		/// </summary>
		private void ShowAddContract(bool bUnderWraps = false)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new Action<bool>(this.ShowAddContract), bUnderWraps);
					return;
				}

				AddContract oAdd = new AddContract();
				oAdd.Owner = this;
				// The symbol the user picks comes back through AddContractToGrid.
				oAdd.OnSelectSymbol = this.AddContractToGrid;
				oAdd.SetForSynthetic(bUnderWraps);

				oAdd.Select();
				oAdd.Focus();

				if(!bUnderWraps)
					oAdd.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Puts field 1 of the token, the same field the Symbol column shows, into the symbol box
		/// and requests it. ProcessToken skips the request when that text is already the last one
		/// requested.
		/// </summary>
		public void AddContractToGrid(string sToken)
		{
			try
			{
				this.PRI_oTxtSymbol.Text = MainFrame.getMarketField(sToken, 1);
				this.ProcessToken(this.PRI_oTxtSymbol.Text, false, null);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Recolours the Bid and Ask cells of the template and of each synthetic row. Leg rows are
		/// not touched here.
		/// </summary>
		public override void UpdateSettings()
		{
			try
			{
				(this.PRI_oGrid.DataRowTemplate.Cells["Bid"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BidColor;
				(this.PRI_oGrid.DataRowTemplate.Cells["Ask"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.AskColor;

				for(int iCnt = 0; iCnt < this.PRI_oStrategy.Count; iCnt++)
				{
					SynData oRow = this.PRI_oStrategy.GetByIndex(iCnt) as SynData;
					CellRow oLegRow = oRow[SynDataPos.Row] as CellRow;
					(oLegRow.Cells["Bid"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.BidColor;
					(oLegRow.Cells["Ask"] as GridElement).BackColor = AppMain.PUB_oGlobalOptions.AskColor;
				}

				// The account list is refilled only when the preferences report an account change.
				if(Preferences.AccountChanged)
					this.PopulateAccount();

				base.UpdateSettings();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Refills the account combo once inactive accounts are known, so they can be handled by
		/// the combo filler.
		/// </summary>
		protected override void OnInactiveAccountsFetched()
		{
			try
			{
				this.PopulateAccount();

				base.OnInactiveAccountsFetched();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Pins each column to its original position, so columns in this grid cannot be reordered.
		/// </summary>
		private void oCol_VisibleIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				Column oColumn = oSender as Column;
				oColumn.VisibleIndex = oColumn.Index;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Broadcast callback. This can run on a non-UI thread, so the message is passed to the
		/// TSwitch window to be handled on the UI thread.
		/// </summary>
		public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
		{
			try
			{
                // Identifies the broadcast currently being delivered, so the same broadcast is not
                // sent on twice.
                long iStreamSequenceNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();

				// A repeated stream sequence number means this broadcast was already forwarded, so
				// it is skipped.
				if(this.PRI_iSeqNo == iStreamSequenceNo)
					return;

				this.PRI_iSeqNo = iStreamSequenceNo;
				
                // Only while the form has a handle, SendMessage waits for TSwitch to run
                // HandleData on the UI thread. The GCHandle keeps the message alive until
                // TSwitch.WndProc frees it. With no handle, no GCHandle is allocated.
                if (this.IsHandleCreated) //added the check as in some cases, the thread may not wait till the grid or window is created. hence an exception may occur
                    User32Local.SendMessage(this.PRI_oTSwitch.Handle, 1026, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Request callback. Failed or finished requests (result 0 or -1) are dropped from the
		/// broadcast connection and from PRI_oRqs. Otherwise, synthetic responses go on to
		/// HandleData.
		/// </summary>
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sErrStr;
				int iResult;

				// Field 0 of the request holds its name. The name decides which initial check
				// applies and whether the answer is synthetic data.
				string sRqName = oOMReq.OMgetRqNM().OMgetDataString(0,0);

				if(sRqName == ClientRequests.MRV_SYNTHETIC || sRqName == ClientRequests.MRV_SYNTHETIC_KOI)
					iResult = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sErrStr);
				else
					iResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrStr);

				if(iResult == 0)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					this.PRI_oRqs.Remove(oOMReq);
					return;
				}
				else if(iResult == -1)
				{
					AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
					this.PRI_oRqs.Remove(oOMReq);
					return;
				}

				if(sRqName == ClientRequests.MRV_SYNTHETIC || sRqName == ClientRequests.MRV_SYNTHETIC_KOI)
					this.HandleData(oMnm, oContext as string);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Handles two kinds of messages. A message with field 10027 describes one leg of a known
		/// synthetic. A message with field 12000 describes a synthetic itself. A null context means
		/// live data, and Saved means the window is being restored.
		/// </summary>
		private void HandleData(OMNM oMnm, string sContext)
		{
			try
			{
				// Invoke waits for the UI thread to finish, so a message is fully applied before
				// the calling thread continues.
				if(this.InvokeRequired)
				{
					try
					{
						// Invoke failures are ignored, for example when the window is closing
						// while a background message is marshalled.
						this.Invoke(new OmnmWrapS(this.HandleData), oMnm, sContext);
					}
					catch
					{
					}
					return;
				}

				// Without a grid handle, nothing can be shown, so the message is dropped rather
				// than queued.
				if(!this.PRI_oGrid.IsHandleCreated)
					return;

				string sSymbol;
				string sLegSymbol;
				string sStgyToken;
				string sToken;
				string sExch;

				SynData oSyns;
				string sLegToken;
				SynData oRowsData;
				decimal dWeight;
				MarketRecord oMktData;
				DataRow oRow;
				SortedList oLegs;
				SortedList oLegRows;
				DataRow oLegRow;


				// The leg field is checked first, so a message holding both 10027 and 12000 is
				// treated as a leg.
				if(oMnm.OMgetFieldCount(10027) > 0)
				{
					//a leg of a synthetic symbol
					sStgyToken = oMnm.OMgetDataString(32760, 0);

					// Legs of synthetics that are not on this board are ignored.
					if(!this.PRI_oStrategy.ContainsKey(sStgyToken))
						return;

					oSyns = this.PRI_oStrategy[sStgyToken] as SynData;
					// The weight must parse as a decimal. If it does not, the exception is logged
					// and this leg is skipped.
					dWeight = decimal.Parse(oMnm.OMgetDataString(10027, 0));

					if(oMnm.OMgetFieldCount(54326) > 0)
						sLegSymbol = oMnm.OMgetDataString(54326, 0);
					else
						return;

					if(oMnm.OMgetFieldCount(54546) > 0)
						sExch = oMnm.OMgetDataString(54546, 0);
					else
						return;

					// Leg tokens are built from exchange and symbol in the same way as synthetic
					// tokens. They are the keys in PRI_oLegs, in each synthetic's Legs list, and
					// in market updates.
					sLegToken = AppMain.generateToken(sExch, sLegSymbol);

					// PRI_oLegs is keyed by leg token and keeps one detail row per synthetic that
					// uses the leg, so a leg shared by two synthetics receives each quote once and
					// updates both rows.
					if(!this.PRI_oLegs.ContainsKey(sLegToken))
					{
						oRowsData = new SynData();
						oRowsData[SynDataPos.Symbol] = sLegSymbol;
						oRowsData[SynDataPos.Exchange] = sExch;
						oLegRows = new SortedList();
						oRowsData[SynDataPos.Row] = oLegRows;
						this.PRI_oLegs.Add(sLegToken, oRowsData);
					}
					else
					{
						oRowsData = this.PRI_oLegs[sLegToken] as SynData;
						oLegRows = oRowsData[SynDataPos.Row] as SortedList;
					}

					oLegs = oSyns[SynDataPos.Legs] as SortedList;
					// Only the first message for a leg of a given synthetic adds a row and a
					// subscription. Later messages for the same pair are ignored.
					if(!oLegs.ContainsKey(sLegToken))
					{
						oRow = oSyns[SynDataPos.Row] as DataRow;
						// The leg row goes into this synthetic's own detail grid, which exists
						// because the detail template was added in InitCommonGrid.
						oLegRow = oRow.DetailGrids[0].DataRows.AddNew();
						oLegRow.Cells["Symbol"].Value = sLegSymbol;
						oLegRow.Cells["Exchange"].Value = sExch;
						oLegRow.Cells["Weight"].Value = dWeight.ToString();
						oLegRow.Cells["Price Multiplier"].Value = oMnm.OMgetDataString(54100, 0);
						// Leg rows are tagged with the leg token, so dragging or opening an order
						// book on a leg row uses the leg itself.
						oLegRow.Tag = sLegToken;
						this.ApplyEvents(oLegRow);
						oLegRow.EndEdit();

						// Uses the overload that takes a row, with column positions taken from the
						// main grid.
						if(AppMain.PUB_oMarketStore.Contains(sLegToken, out oMktData))
							this.UpdateRow(sLegToken, oMktData, oLegRow);

						if(!oLegRows.ContainsKey(sStgyToken))
							oLegRows.Add(sStgyToken, oLegRow);

						// The weight is stored per synthetic, because PlaceOrder reads it from
						// here to size and side each leg.
						oLegs.Add(sLegToken, dWeight);
						this.ChangeStgySubCount(sLegSymbol, sExch, WatchNature.Subscribe);
					}
				}
				else if(oMnm.OMgetFieldCount(12000) > 0)
				{
					//logic to handle intitial snap request for legs  - or response to its own request for saved window
					sExch = oMnm.OMgetDataString(12000, 0);
					sSymbol = oMnm.OMgetDataString(54300, 0);
					sToken = AppMain.generateToken(sExch, sSymbol);

					// The description is shown only for the symbol last requested from the symbol
					// box, not for symbols restored from a saved window.
					if(this.PRI_oTxtSymbol.Tag as string == sSymbol)
					{
						if(this.PRI_oTxtSymbol.Text.Length == 0)
							this.PRI_oTxtSymbol.Text = sSymbol;
						this.PRI_oTxtDesc.Text = oMnm.OMgetDataString(3, 0);
					}

					// A synthetic already on the board is not added again, so a repeated response
					// or restore does nothing.
					if(!this.PRI_oStrategy.ContainsKey(sToken))
					{
						oRow = this.PRI_oGrid.DataRows.AddNew();
						oRow.Cells["Symbol"].Value = sSymbol;
						(oRow.Cells["Exchange"] as GridElement).Tag = sExch;
                        // Shown as sent; the column's -1 tag keeps market updates from overwriting
                        // it.
                        oRow.Cells["Symbol Divisor"].Value = oMnm.OMgetDataString(10028, 0);
						oRow.Tag = sToken;
						this.ApplyEvents(oRow);

						if(AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
							this.UpdateRow(sToken, oMktData, oRow);

						oRow.EndEdit();

						// The first row is what makes a detail grid exist, so detail columns can
						// only be aligned with the main grid at that point.
						if(this.PRI_oGrid.DataRows.Count == 1)
						{
							this.SyncDetailColumns();
							this.SetDetailColumnWidth();
							this.PRI_oGrid.SelectedRows.Clear();
						}

						oSyns = new SynData();
						oSyns[SynDataPos.Symbol] = sSymbol;
						oSyns[SynDataPos.Exchange] = sExch;
						oSyns[SynDataPos.Row] = oRow;
						oSyns[SynDataPos.Legs] = new SortedList();
						this.PRI_oStrategy.Add(sToken, oSyns);

						if(AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
							this.UpdateRow(sToken, oMktData, oSyns);

						this.ChangeStgySubCount(sSymbol, sExch, WatchNature.Subscribe);

						if(sContext == null)
						{
							if(oRow.DetailGrids.Count > 0)
								oRow.DetailGrids[0].Expand();
						}
						else
						{
							// Restoring a window expects PRI_oSvCollapsedList to be set. Each
							// entry is removed after use, so it applies once.
							if(this.PRI_oSvCollapsedList.ContainsKey(sToken))
							{
								oRow.DetailGrids[0].Collapse();
								this.PRI_oSvCollapsedList.Remove(sToken);
							}
							else
								oRow.DetailGrids[0].Expand();

							// The saved selection is restored once, when its row arrives, and then
							// cleared.
							if(this.PRI_sSvSelectedToken == sToken)
							{
								this.PRI_oGrid.SelectedRows.Clear();
								oRow.IsSelected = true;
								this.PRI_oGrid.CurrentRow = oRow;
								this.PRI_sSelectedToken = sToken;

								// oMktData is null when the synthetic has no market record yet.
								// GetDefaultPrice then returns an empty string and the trigger
								// list is set to EMPTY.
								this.SetTriggerPrice(sToken, oMktData);
								this.PRI_sSvSelectedToken = null;
							}
						}

						// Leg data is requested after this handler returns, so the synthetic's row
						// and entry already exist when its legs arrive.
						this.BeginInvoke(new FunctionWrapSSSArg(this.GetLegData), sSymbol, sToken, sContext);
					}
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void SetTriggerPrice(string sToken, MarketRecord oMktData)
		{
			try
			{
				string sTriggerPrice;

				// For example, a last price of 101.5 is shown in the token's tick format at index
				// 1 and selected. With no price at all, the list shows EMPTY.
				if((sTriggerPrice = this.GetDefaultPrice(sToken, oMktData)).Length == 0)
					this.PRI_oDuTriggerPrice.Dm.SelectedItem = SyntheticBoard.EMPTY;
				else
					this.PopulatePrice(this.PRI_oDuTriggerPrice.Dm, sTriggerPrice);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the default trigger price: last (8), otherwise bid (4), otherwise ask (6), in
		/// tick format. Returns an empty string when there is no record or none of these is set.
		/// </summary>
		private string GetDefaultPrice(string sToken, MarketRecord oMktData)
		{
			try
			{
				if(oMktData == null)
					return string.Empty;

				string sPrice = oMktData.Get(8);

				// The first non-empty price wins. If last is empty and bid is 99, the bid is
				// returned in tick format and ask is never read.
				if(MainFrame.IsEmpty(sPrice))
					sPrice = oMktData.Get(4);
				else
					return CalTick.GetInTickFormat(sToken, sPrice);

				if(MainFrame.IsEmpty(sPrice))
					sPrice = oMktData.Get(6);
				else
					return CalTick.GetInTickFormat(sToken, sPrice);

				if(MainFrame.IsEmpty(sPrice))
					return sPrice;

				return CalTick.GetInTickFormat(sToken, sPrice);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		/// <summary>
		/// Changes the quote subscription and the three subscriptions keyed 22, 25 and 6 for one
		/// symbol. Every Subscribe must be matched by an UnSubscribe.
		/// </summary>
		private void ChangeStgySubCount(string sSymbol, string sExchange, WatchNature oWatch)
		{
			try
			{
				string sToken = AppMain.generateToken(sExchange, sSymbol);
				MarketRecord oRecord;
				// The result of Contains is not checked. oRecord stays null when the symbol has no
				// record yet and is passed on that way.
				AppMain.PUB_oMarketStore.Contains(sToken, out oRecord);

				MainFrame.ChangeOptSubCount(sSymbol, sExchange, oRecord, oWatch);

				MainFrame.ChangeSubCount(sSymbol, sExchange, oRecord,
					22,
					false, oWatch, null);
				
				MainFrame.ChangeSubCount(sSymbol, sExchange, oRecord,
					25,
					false, oWatch, null);

				MainFrame.ChangeSubCount(sSymbol, sExchange, oRecord,
					6,
					false, oWatch, null);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#region "Component Designer generated code"
		
		/// <summary>
		/// Designer layout. Besides building the controls, it wires the four order buttons, the
		/// symbol box's key, mouse and validation events, the create-symbol link, the search
		/// toolbar, the Order Book, Chart and Remove menu items, and the Load event.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SyntheticBoard));
			this.PRI_oLblScollMax = new Label();
			this.PRI_oPnlGrid = new PanelWithBorder();
			this.PRI_oLblMIfTouched = new Label();
			this.PRI_oLblMkt = new Label();
			this.PRI_oGpLimit = new PanelWithBorder();
			this.PRI_oCbTriggerCondition = new ComboBoxEx();
			this.PRI_oCbCompareField = new ComboBoxEx();
			this.PRI_oDuTriggerPrice = new Domain();
			this.PRI_oBnSellLimit = new CustomButton();
			this.PRI_oBnBuyLimit = new CustomButton();
			this.PRI_oGpMarket = new PanelWithBorder();
			this.PRI_oBnSellMarket = new CustomButton();
			this.PRI_oBnBuyMarket = new CustomButton();
			this.PRI_oLblSearchTb = new Label();
			this.PRI_oPnlSearchTb = new PanelWithBorder();
			this.PRI_oPnlTbCover = new Panel();
			this.PRI_oTbSearch = new ToolBar();
			this.PRI_oTbnSearch = new ToolBarButton();
			this.PRI_oTbnStop = new ToolBarButton();
			this.PRI_oIm = new ImageList(this.components);
			this.PRI_oLblCreateSymbol = new LinkLabel();
			this.PRI_oGpDiv1 = new PanelWithBorder();
			this.PRI_oLblTrigger = new Label();
			this.PRI_oTxtSymbol = new TextBoxEx();
			this.PRI_oTxtDesc = new Label();
			this.PRI_oLblSymbol = new Label();
			this.PRI_oPnlOptionsBoard = new Panel();
			this.PRI_oMnuRow = new ContextMenuStripEx(this.components);
			this.PRI_oMnuOB = new ToolStripMenuItem();
			this.PRI_oMnuTimeBar = new ToolStripMenuItem();
			this.PRI_oMnuSep21 = new ToolStripSeparator();
			this.PRI_oMnuDelete = new ToolStripMenuItem();
			this.PRI_oMnuSep5 = new ToolStripSeparator();
			this.PRI_oGpDiv2 = new PanelWithBorder();
			this.PRI_oPnlControls.SuspendLayout();
			this.PRI_oPnlGridCover.SuspendLayout();
			this.PRI_oGpAccount.SuspendLayout();
			this.PRI_oGpRoute.SuspendLayout();
			this.PRI_oGpMaxShow.SuspendLayout();
			this.PRI_oGpQty.SuspendLayout();
			this.PRI_oGpSettings.SuspendLayout();
			this.PRI_oGpDuration.SuspendLayout();
			this.PRI_oGpPriceType.SuspendLayout();
			this.PRI_oGpUserTag.SuspendLayout();
			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			this.PRI_oPnlGrid.SuspendLayout();
			this.PRI_oGpLimit.SuspendLayout();
			this.PRI_oGpMarket.SuspendLayout();
			this.PRI_oPnlSearchTb.SuspendLayout();
			this.PRI_oPnlTbCover.SuspendLayout();
			this.PRI_oMnuRow.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oPnlControls
			// 
			this.PRI_oPnlControls.Location = new System.Drawing.Point(0, 554);
			this.PRI_oPnlControls.Size = new System.Drawing.Size(1133, 133);
			// 
			// PRI_oCbAccounts
			// 
			this.PRI_oCbAccounts.Size = new System.Drawing.Size(201, 24);
			// 
			// PRI_oLblMore3
			// 
			this.PRI_oLblMore3.Location = new System.Drawing.Point(237, 265);
			// 
			// PRI_oPnlGridCover
			// 
			this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlOptionsBoard);
			this.PRI_oPnlGridCover.Controls.Add(this.PRI_oPnlGrid);
			this.PRI_oPnlGridCover.Controls.Add(this.PRI_oGpDiv2);
			this.PRI_oPnlGridCover.Size = new System.Drawing.Size(1133, 514);
			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Size = new System.Drawing.Size(300, 42);
			// 
			// PRI_oImTbButtons
			// 
			this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
			this.PRI_oImTbButtons.Images.SetKeyName(0, "");
			this.PRI_oImTbButtons.Images.SetKeyName(1, "");
			this.PRI_oImTbButtons.Images.SetKeyName(2, "");
			this.PRI_oImTbButtons.Images.SetKeyName(3, "");
			this.PRI_oImTbButtons.Images.SetKeyName(4, "");
			// 
			// PRI_oPnlTop
			// 
			this.PRI_oPnlTop.Size = new System.Drawing.Size(1133, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(220, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(913, 40);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlHeader.BackgroundImage")));
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(220, 40);
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 687);
			this.PRI_oSbMain.Size = new System.Drawing.Size(1133, 22);
			// 
			// PRI_oSbpText
			// 
			this.PRI_oSbpText.Width = 899;
			// 
			// PRI_oLblPBO
			// 
			this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 623);
			// 
			// PRI_oLblTPBR
			// 
			this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 622);
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(94, 10);
			// 
			// PRI_oLblScollMax
			// 
			this.PRI_oLblScollMax.Location = new System.Drawing.Point(866, 84);
			this.PRI_oLblScollMax.Name = "PRI_oLblScollMax";
			this.PRI_oLblScollMax.Size = new System.Drawing.Size(1, 1);
			this.PRI_oLblScollMax.TabIndex = 57;
			// 
			// PRI_oPnlGrid
			// 
			this.PRI_oPnlGrid.Angle = 90;
			this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlGrid.BackgroundImage")));
			this.PRI_oPnlGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oPnlGrid.BellShape = false;
			this.PRI_oPnlGrid.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblMIfTouched);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblMkt);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oGpLimit);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oGpMarket);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblSearchTb);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlSearchTb);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblCreateSymbol);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oGpDiv1);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblTrigger);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oTxtSymbol);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oTxtDesc);
			this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblSymbol);
			this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlGrid.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oPnlGrid.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.PRI_oPnlGrid.GradientColor2 = System.Drawing.Color.Black;
			this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 439);
			this.PRI_oPnlGrid.ManualRepaint = false;
			this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
			this.PRI_oPnlGrid.Size = new System.Drawing.Size(1133, 75);
			this.PRI_oPnlGrid.TabIndex = 0;
			this.PRI_oPnlGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CtrlMouseDown);
			// 
			// PRI_oLblMIfTouched
			// 
			this.PRI_oLblMIfTouched.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.PRI_oLblMIfTouched.AutoSize = true;
			this.PRI_oLblMIfTouched.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMIfTouched.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblMIfTouched.Location = new System.Drawing.Point(779, 3);
			this.PRI_oLblMIfTouched.Name = "PRI_oLblMIfTouched";
			this.PRI_oLblMIfTouched.Size = new System.Drawing.Size(99, 16);
			this.PRI_oLblMIfTouched.TabIndex = 84;
			this.PRI_oLblMIfTouched.Text = "Market If Touched";
			// 
			// PRI_oLblMkt
			// 
			this.PRI_oLblMkt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.PRI_oLblMkt.AutoSize = true;
			this.PRI_oLblMkt.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblMkt.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblMkt.Location = new System.Drawing.Point(637, 3);
			this.PRI_oLblMkt.Name = "PRI_oLblMkt";
			this.PRI_oLblMkt.Size = new System.Drawing.Size(44, 16);
			this.PRI_oLblMkt.TabIndex = 83;
			this.PRI_oLblMkt.Text = "Market";
			// 
			// PRI_oGpLimit
			// 
			this.PRI_oGpLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.PRI_oGpLimit.Angle = 90;
			this.PRI_oGpLimit.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpLimit.BellShape = false;
			this.PRI_oGpLimit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.PRI_oGpLimit.Controls.Add(this.PRI_oCbTriggerCondition);
			this.PRI_oGpLimit.Controls.Add(this.PRI_oCbCompareField);
			this.PRI_oGpLimit.Controls.Add(this.PRI_oDuTriggerPrice);
			this.PRI_oGpLimit.Controls.Add(this.PRI_oBnSellLimit);
			this.PRI_oGpLimit.Controls.Add(this.PRI_oBnBuyLimit);
			this.PRI_oGpLimit.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oGpLimit.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oGpLimit.Location = new System.Drawing.Point(776, 11);
			this.PRI_oGpLimit.ManualRepaint = false;
			this.PRI_oGpLimit.Name = "PRI_oGpLimit";
			this.PRI_oGpLimit.Size = new System.Drawing.Size(338, 51);
			this.PRI_oGpLimit.TabIndex = 3;
			this.PRI_oGpLimit.Text = "Market If Touched";
			// 
			// PRI_oCbTriggerCondition
			// 
			this.PRI_oCbTriggerCondition.AutoDropDown = true;
			this.PRI_oCbTriggerCondition.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbTriggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbTriggerCondition.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbTriggerCondition.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbTriggerCondition.IsNullable = false;
			this.PRI_oCbTriggerCondition.Location = new System.Drawing.Point(91, 17);
			this.PRI_oCbTriggerCondition.MaxDropDownItems = 16;
			this.PRI_oCbTriggerCondition.Name = "PRI_oCbTriggerCondition";
			this.PRI_oCbTriggerCondition.Size = new System.Drawing.Size(39, 24);
			this.PRI_oCbTriggerCondition.Sorted = true;
			this.PRI_oCbTriggerCondition.TabIndex = 1;
			// 
			// PRI_oCbCompareField
			// 
			this.PRI_oCbCompareField.AutoDropDown = true;
			this.PRI_oCbCompareField.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oCbCompareField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PRI_oCbCompareField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oCbCompareField.ForeColor = System.Drawing.SystemColors.WindowText;
			this.PRI_oCbCompareField.IsNullable = false;
			this.PRI_oCbCompareField.Location = new System.Drawing.Point(7, 17);
			this.PRI_oCbCompareField.MaxDropDownItems = 16;
			this.PRI_oCbCompareField.Name = "PRI_oCbCompareField";
			this.PRI_oCbCompareField.Size = new System.Drawing.Size(82, 24);
			this.PRI_oCbCompareField.Sorted = true;
			this.PRI_oCbCompareField.TabIndex = 0;
			// 
			// PRI_oDuTriggerPrice
			// 
			this.PRI_oDuTriggerPrice.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDuTriggerPrice.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDuTriggerPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDuTriggerPrice.Location = new System.Drawing.Point(133, 17);
			this.PRI_oDuTriggerPrice.Name = "PRI_oDuTriggerPrice";
			this.PRI_oDuTriggerPrice.ReadOnly = false;
			this.PRI_oDuTriggerPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDuTriggerPrice.ShowUpDown = true;
			this.PRI_oDuTriggerPrice.Size = new System.Drawing.Size(72, 23);
			this.PRI_oDuTriggerPrice.TabIndex = 2;
			// 
			// PRI_oBnSellLimit
			// 
			this.PRI_oBnSellLimit.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnSellLimit.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnSellLimit.Location = new System.Drawing.Point(275, 13);
			this.PRI_oBnSellLimit.Name = "PRI_oBnSellLimit";
			this.PRI_oBnSellLimit.Operation = null;
			this.PRI_oBnSellLimit.Size = new System.Drawing.Size(56, 30);
			this.PRI_oBnSellLimit.TabIndex = 4;
			this.PRI_oBnSellLimit.Text = "Sell";
			this.PRI_oBnSellLimit.Click += new System.EventHandler(this.BnSellLimitClick);
			// 
			// PRI_oBnBuyLimit
			// 
			this.PRI_oBnBuyLimit.BackColor = System.Drawing.Color.SteelBlue;
			this.PRI_oBnBuyLimit.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnBuyLimit.Location = new System.Drawing.Point(212, 13);
			this.PRI_oBnBuyLimit.Name = "PRI_oBnBuyLimit";
			this.PRI_oBnBuyLimit.Operation = null;
			this.PRI_oBnBuyLimit.Size = new System.Drawing.Size(56, 30);
			this.PRI_oBnBuyLimit.TabIndex = 3;
			this.PRI_oBnBuyLimit.Text = "Buy";
			this.PRI_oBnBuyLimit.Click += new System.EventHandler(this.BnBuyLimitClick);
			// 
			// PRI_oGpMarket
			// 
			this.PRI_oGpMarket.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.PRI_oGpMarket.Angle = 90;
			this.PRI_oGpMarket.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpMarket.BellShape = false;
			this.PRI_oGpMarket.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.PRI_oGpMarket.Controls.Add(this.PRI_oBnSellMarket);
			this.PRI_oGpMarket.Controls.Add(this.PRI_oBnBuyMarket);
			this.PRI_oGpMarket.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oGpMarket.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oGpMarket.Location = new System.Drawing.Point(633, 11);
			this.PRI_oGpMarket.ManualRepaint = false;
			this.PRI_oGpMarket.Name = "PRI_oGpMarket";
			this.PRI_oGpMarket.Size = new System.Drawing.Size(136, 51);
			this.PRI_oGpMarket.TabIndex = 2;
			this.PRI_oGpMarket.Text = "Market";
			// 
			// PRI_oBnSellMarket
			// 
			this.PRI_oBnSellMarket.BackColor = System.Drawing.Color.IndianRed;
			this.PRI_oBnSellMarket.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnSellMarket.Location = new System.Drawing.Point(72, 13);
			this.PRI_oBnSellMarket.Name = "PRI_oBnSellMarket";
			this.PRI_oBnSellMarket.Operation = null;
			this.PRI_oBnSellMarket.Size = new System.Drawing.Size(56, 30);
			this.PRI_oBnSellMarket.TabIndex = 1;
			this.PRI_oBnSellMarket.Text = "Sell";
			this.PRI_oBnSellMarket.Click += new System.EventHandler(this.BnSellMarketClick);
			// 
			// PRI_oBnBuyMarket
			// 
			this.PRI_oBnBuyMarket.BackColor = System.Drawing.Color.SteelBlue;
			this.PRI_oBnBuyMarket.ForeColor = System.Drawing.Color.White;
			this.PRI_oBnBuyMarket.Location = new System.Drawing.Point(8, 13);
			this.PRI_oBnBuyMarket.Name = "PRI_oBnBuyMarket";
			this.PRI_oBnBuyMarket.Operation = null;
			this.PRI_oBnBuyMarket.Size = new System.Drawing.Size(56, 30);
			this.PRI_oBnBuyMarket.TabIndex = 0;
			this.PRI_oBnBuyMarket.Text = "Buy";
			this.PRI_oBnBuyMarket.Click += new System.EventHandler(this.BnBuyMarketClick);
			// 
			// PRI_oLblSearchTb
			// 
			this.PRI_oLblSearchTb.AutoSize = true;
			this.PRI_oLblSearchTb.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblSearchTb.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblSearchTb.Location = new System.Drawing.Point(21, 3);
			this.PRI_oLblSearchTb.Name = "PRI_oLblSearchTb";
			this.PRI_oLblSearchTb.Size = new System.Drawing.Size(42, 16);
			this.PRI_oLblSearchTb.TabIndex = 118;
			this.PRI_oLblSearchTb.Text = "Search";
			// 
			// PRI_oPnlSearchTb
			// 
			this.PRI_oPnlSearchTb.Angle = 90;
			this.PRI_oPnlSearchTb.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlSearchTb.BellShape = false;
			this.PRI_oPnlSearchTb.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.PRI_oPnlSearchTb.Controls.Add(this.PRI_oPnlTbCover);
			this.PRI_oPnlSearchTb.GradientColor1 = System.Drawing.Color.Empty;
			this.PRI_oPnlSearchTb.GradientColor2 = System.Drawing.Color.Empty;
			this.PRI_oPnlSearchTb.Location = new System.Drawing.Point(17, 11);
			this.PRI_oPnlSearchTb.ManualRepaint = false;
			this.PRI_oPnlSearchTb.Name = "PRI_oPnlSearchTb";
			this.PRI_oPnlSearchTb.Size = new System.Drawing.Size(82, 51);
			this.PRI_oPnlSearchTb.TabIndex = 0;
			this.PRI_oPnlSearchTb.Text = "Market";
			// 
			// PRI_oPnlTbCover
			// 
			this.PRI_oPnlTbCover.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oPnlTbCover.Controls.Add(this.PRI_oTbSearch);
			this.PRI_oPnlTbCover.Location = new System.Drawing.Point(19, 8);
			this.PRI_oPnlTbCover.Name = "PRI_oPnlTbCover";
			this.PRI_oPnlTbCover.Size = new System.Drawing.Size(111, 40);
			this.PRI_oPnlTbCover.TabIndex = 115;
			// 
			// PRI_oTbSearch
			// 
			this.PRI_oTbSearch.Appearance = ToolBarAppearance.Flat;
			this.PRI_oTbSearch.Buttons.AddRange(new ToolBarButton[] {
            this.PRI_oTbnSearch,
            this.PRI_oTbnStop});
			this.PRI_oTbSearch.ButtonSize = new System.Drawing.Size(32, 10);
			this.PRI_oTbSearch.Divider = false;
			this.PRI_oTbSearch.Dock = DockStyle.None;
			this.PRI_oTbSearch.DropDownArrows = true;
			this.PRI_oTbSearch.ImageList = this.PRI_oIm;
			this.PRI_oTbSearch.Location = new System.Drawing.Point(5, 2);
			this.PRI_oTbSearch.Name = "PRI_oTbSearch";
			this.PRI_oTbSearch.ShowToolTips = true;
			this.PRI_oTbSearch.Size = new System.Drawing.Size(86, 42);
			this.PRI_oTbSearch.TabIndex = 4;
			this.PRI_oTbSearch.ButtonClick += new ToolBarButtonClickEventHandler(this.TbTMButtonClick);
			// 
			// PRI_oTbnSearch
			// 
			this.PRI_oTbnSearch.ImageIndex = 0;
			this.PRI_oTbnSearch.Name = "PRI_oTbnSearch";
			this.PRI_oTbnSearch.ToolTipText = "Search";
			// 
			// PRI_oTbnStop
			// 
			this.PRI_oTbnStop.ImageIndex = 1;
			this.PRI_oTbnStop.Name = "PRI_oTbnStop";
			this.PRI_oTbnStop.ToolTipText = "Stop Search";
			this.PRI_oTbnStop.Visible = false;
			// 
			// PRI_oIm
			// 
			this.PRI_oIm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oIm.ImageStream")));
			this.PRI_oIm.TransparentColor = System.Drawing.Color.Transparent;
			this.PRI_oIm.Images.SetKeyName(0, "");
			this.PRI_oIm.Images.SetKeyName(1, "");
			// 
			// PRI_oLblCreateSymbol
			// 
			this.PRI_oLblCreateSymbol.AutoSize = true;
			this.PRI_oLblCreateSymbol.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblCreateSymbol.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oLblCreateSymbol.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.PRI_oLblCreateSymbol.Location = new System.Drawing.Point(110, 33);
			this.PRI_oLblCreateSymbol.Name = "PRI_oLblCreateSymbol";
			this.PRI_oLblCreateSymbol.Size = new System.Drawing.Size(165, 16);
			this.PRI_oLblCreateSymbol.TabIndex = 1;
			this.PRI_oLblCreateSymbol.TabStop = true;
			this.PRI_oLblCreateSymbol.Text = "Create new synthetic symbol...";
			this.PRI_oLblCreateSymbol.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblCreateSymbolClick);
			// 
			// PRI_oGpDiv1
			// 
			this.PRI_oGpDiv1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.PRI_oGpDiv1.Angle = 180;
			this.PRI_oGpDiv1.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpDiv1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oGpDiv1.BellShape = true;
			this.PRI_oGpDiv1.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oGpDiv1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(0)))));
			this.PRI_oGpDiv1.GradientColor2 = System.Drawing.Color.Olive;
			this.PRI_oGpDiv1.Location = new System.Drawing.Point(0, 76);
			this.PRI_oGpDiv1.ManualRepaint = false;
			this.PRI_oGpDiv1.Name = "PRI_oGpDiv1";
			this.PRI_oGpDiv1.Size = new System.Drawing.Size(1136, 1);
			this.PRI_oGpDiv1.TabIndex = 114;
			// 
			// PRI_oLblTrigger
			// 
			this.PRI_oLblTrigger.ForeColor = System.Drawing.Color.LightSkyBlue;
			this.PRI_oLblTrigger.Location = new System.Drawing.Point(520, 11);
			this.PRI_oLblTrigger.Name = "PRI_oLblTrigger";
			this.PRI_oLblTrigger.Size = new System.Drawing.Size(76, 14);
			this.PRI_oLblTrigger.TabIndex = 111;
			this.PRI_oLblTrigger.Text = "Trigger Price";
			this.PRI_oLblTrigger.Visible = false;
			// 
			// PRI_oTxtSymbol
			// 
			this.PRI_oTxtSymbol.AntiAlias = false;
			this.PRI_oTxtSymbol.DoubleFormat = null;
			this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtSymbol.IsNegative = false;
			this.PRI_oTxtSymbol.IsNumber = false;
			this.PRI_oTxtSymbol.IsReal = false;
			this.PRI_oTxtSymbol.Location = new System.Drawing.Point(25, 90);
			this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
			this.PRI_oTxtSymbol.SelectAllOnEnter = true;
			this.PRI_oTxtSymbol.Size = new System.Drawing.Size(150, 23);
			this.PRI_oTxtSymbol.TabIndex = 0;
			this.PRI_oTxtSymbol.Visible = false;
			this.PRI_oTxtSymbol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtSymbolKeyPress);
			this.PRI_oTxtSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TxtSymbolMouseDown);
			this.PRI_oTxtSymbol.Validated += new System.EventHandler(this.TxtSym_Validated);
			// 
			// PRI_oTxtDesc
			// 
			this.PRI_oTxtDesc.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oTxtDesc.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.PRI_oTxtDesc.ForeColor = System.Drawing.Color.White;
			this.PRI_oTxtDesc.Location = new System.Drawing.Point(181, 82);
			this.PRI_oTxtDesc.Name = "PRI_oTxtDesc";
			this.PRI_oTxtDesc.Size = new System.Drawing.Size(198, 36);
			this.PRI_oTxtDesc.TabIndex = 85;
			this.PRI_oTxtDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PRI_oTxtDesc.UseMnemonic = false;
			this.PRI_oTxtDesc.Visible = false;
			this.PRI_oTxtDesc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CtrlMouseDown);
			// 
			// PRI_oLblSymbol
			// 
			this.PRI_oLblSymbol.AutoSize = true;
			this.PRI_oLblSymbol.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblSymbol.ForeColor = System.Drawing.Color.White;
			this.PRI_oLblSymbol.Location = new System.Drawing.Point(23, 74);
			this.PRI_oLblSymbol.Name = "PRI_oLblSymbol";
			this.PRI_oLblSymbol.Size = new System.Drawing.Size(41, 16);
			this.PRI_oLblSymbol.TabIndex = 82;
			this.PRI_oLblSymbol.Text = "Symbol";
			this.PRI_oLblSymbol.Visible = false;
			this.PRI_oLblSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CtrlMouseDown);
			// 
			// PRI_oPnlOptionsBoard
			// 
			this.PRI_oPnlOptionsBoard.BackColor = System.Drawing.Color.Black;
			this.PRI_oPnlOptionsBoard.Dock = DockStyle.Fill;
			this.PRI_oPnlOptionsBoard.Location = new System.Drawing.Point(0, 1);
			this.PRI_oPnlOptionsBoard.Name = "PRI_oPnlOptionsBoard";
			this.PRI_oPnlOptionsBoard.Size = new System.Drawing.Size(1133, 438);
			this.PRI_oPnlOptionsBoard.TabIndex = 1;
			// 
			// PRI_oMnuRow
			// 
			this.PRI_oMnuRow.Items.AddRange(new ToolStripItem[] {
            this.PRI_oMnuOB,
            this.PRI_oMnuTimeBar,
            this.PRI_oMnuSep21,
            this.PRI_oMnuDelete});
			this.PRI_oMnuRow.Name = "PRI_oMnuRow";
			this.PRI_oMnuRow.Size = new System.Drawing.Size(135, 76);
			// 
			// PRI_oMnuOB
			// 
			this.PRI_oMnuOB.Name = "PRI_oMnuOB";
			this.PRI_oMnuOB.Size = new System.Drawing.Size(134, 22);
			this.PRI_oMnuOB.Text = "Order Book";
			this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuOBClick);
			// 
			// PRI_oMnuTimeBar
			// 
			this.PRI_oMnuTimeBar.Name = "PRI_oMnuTimeBar";
			this.PRI_oMnuTimeBar.Size = new System.Drawing.Size(134, 22);
			this.PRI_oMnuTimeBar.Text = "Chart";
			this.PRI_oMnuTimeBar.Click += new System.EventHandler(this.MnuTimeBarClick);
			// 
			// PRI_oMnuSep21
			// 
			this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
			this.PRI_oMnuSep21.Size = new System.Drawing.Size(131, 6);
			// 
			// PRI_oMnuDelete
			// 
			this.PRI_oMnuDelete.Name = "PRI_oMnuDelete";
			this.PRI_oMnuDelete.Size = new System.Drawing.Size(134, 22);
			this.PRI_oMnuDelete.Text = "Remove";
			this.PRI_oMnuDelete.Click += new System.EventHandler(this.MnuDeleteClick);
			// 
			// PRI_oMnuSep5
			// 
			this.PRI_oMnuSep5.Name = "PRI_oMnuSep5";
			this.PRI_oMnuSep5.Size = new System.Drawing.Size(149, 6);
			// 
			// PRI_oGpDiv2
			// 
			this.PRI_oGpDiv2.Angle = 180;
			this.PRI_oGpDiv2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oGpDiv2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oGpDiv2.BackgroundImage")));
			this.PRI_oGpDiv2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.PRI_oGpDiv2.BellShape = true;
			this.PRI_oGpDiv2.BorderColor = System.Drawing.Color.Empty;
			this.PRI_oGpDiv2.Dock = System.Windows.Forms.DockStyle.Top;
			this.PRI_oGpDiv2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(0)))));
			this.PRI_oGpDiv2.GradientColor2 = System.Drawing.Color.Olive;
			this.PRI_oGpDiv2.Location = new System.Drawing.Point(0, 0);
			this.PRI_oGpDiv2.ManualRepaint = false;
			this.PRI_oGpDiv2.Name = "PRI_oGpDiv2";
			this.PRI_oGpDiv2.Size = new System.Drawing.Size(1133, 1);
			this.PRI_oGpDiv2.TabIndex = 115;
			// 
			// SyntheticBoard
			// 
			this.ClientSize = new System.Drawing.Size(1133, 731);
			this.Controls.Add(this.PRI_oLblScollMax);
			this.Header = true;
			this.Name = "SyntheticBoard";
			this.Text = "Synthetic Board";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Controls.SetChildIndex(this.PRI_oLblScollMax, 0);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oLblMore3, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlControls, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlGridCover, 0);
			this.PRI_oPnlControls.ResumeLayout(false);
			this.PRI_oPnlControls.PerformLayout();
			this.PRI_oPnlGridCover.ResumeLayout(false);
			this.PRI_oGpAccount.ResumeLayout(false);
			this.PRI_oGpRoute.ResumeLayout(false);
			this.PRI_oGpMaxShow.ResumeLayout(false);
			this.PRI_oGpMaxShow.PerformLayout();
			this.PRI_oGpQty.ResumeLayout(false);
			this.PRI_oGpSettings.ResumeLayout(false);
			this.PRI_oGpSettings.PerformLayout();
			this.PRI_oGpDuration.ResumeLayout(false);
			this.PRI_oGpPriceType.ResumeLayout(false);
			this.PRI_oGpPriceType.PerformLayout();
			this.PRI_oGpUserTag.ResumeLayout(false);
			this.PRI_oGpUserTag.PerformLayout();
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			this.PRI_oPnlGrid.ResumeLayout(false);
			this.PRI_oPnlGrid.PerformLayout();
			this.PRI_oGpLimit.ResumeLayout(false);
			this.PRI_oGpMarket.ResumeLayout(false);
			this.PRI_oPnlSearchTb.ResumeLayout(false);
			this.PRI_oPnlTbCover.ResumeLayout(false);
			this.PRI_oPnlTbCover.PerformLayout();
			this.PRI_oMnuRow.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		#endregion

		private void PositionCenter()
		{
			try
			{
				// Picks the first visible header row so that the middle one is roughly centred,
				// assuming 30-pixel rows and 17 pixels of header. Below zero, it falls back to the
				// first row.
				if(this.PRI_oGrid.HeaderRows.Count == 0) return;

				// For example, with 20 header rows and a grid 317 pixels high, (317 - 17) / 30 =
				// 10, so iFirst is 20 / 2 + 1 - 10 = 1.
				int iFirst = (this.PRI_oGrid.HeaderRows.Count / 2 + 1) - (int)System.Math.Round((this.PRI_oGrid.Height - 17) / 30.0);

				if(this.PRI_oGrid.HeaderRows.Count > iFirst)
					this.PRI_oGrid.FirstVisibleRow = this.PRI_oGrid.HeaderRows[iFirst];
				else if(this.PRI_oGrid.HeaderRows.Count > 0)
					this.PRI_oGrid.FirstVisibleRow = this.PRI_oGrid.HeaderRows[0];
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		protected override void LoadIcons()
		{
			try
			{
				this.PRI_oIm.Images.Clear();
				// This icon becomes image 0 of PRI_oIm, which the search toolbar button shows.
				this.PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.search.ico")));

				this.PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Synthetic_Board.png"));

				base.LoadIcons();
				try
				{
					MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[]{this.PRI_oMnuOB});
				}
				catch(Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Buttons are told apart by tooltip text. Only Search does anything here.
		/// </summary>
		private void TbTMButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				string sTool = oArgs.Button.ToolTipText;

				if(sTool == "Search")
					this.ShowAddContract();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Requests the symbol when the user leaves the box with text that differs from the last
		/// symbol requested.
		/// </summary>
		private void TxtSym_Validated(object oSender, EventArgs oArgs)
		{
			try
			{
				if(this.PRI_oTxtSymbol.Tag as string != this.PRI_oTxtSymbol.Text)
					this.ProcessToken(this.PRI_oTxtSymbol.Text, false, null);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void TxtSymbolKeyPress(object oSender, KeyPressEventArgs oArgs)
		{
			try
			{
				// Enter requests the typed symbol. ProcessToken ignores it when the text matches
				// the last request.
				if (oArgs.KeyChar == '\r')
					this.ProcessToken(this.PRI_oTxtSymbol.Text, false, null);
			} 
			catch (Exception oEx)
			{	
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void ClearWindow()
		{
		}

		/// <summary>
		/// Requests a symbol unless it is empty or, without bForceUpdate, already the one in the
		/// symbol box. The Tag records the last symbol requested.
		/// </summary>
		private void ProcessToken(string sTokenText, bool bForceUpdate, string sContext)
		{
			try
			{
				bool bEmptyToken=false;

				if(!bForceUpdate &&
					this.PRI_oTxtSymbol.Tag as string == sTokenText)
					return;

				if(MainFrame.IsEmpty(sTokenText))
					bEmptyToken=true;

				this.ClearWindow();

				if(!MainFrame.IsEmpty(sTokenText)  && !bEmptyToken)
				{
					// The Tag is set before the request goes out. A repeated Enter or validation
					// of the same text therefore does nothing, and HandleData uses the Tag to
					// decide whether to fill the description.
					this.PRI_oTxtSymbol.Tag=sTokenText;
					this.GetSymbolData(sTokenText, sContext);
					// Moving focus to the grid validates the symbol box. Because the Tag now
					// equals the requested text, TxtSym_Validated does not request it again.
					this.PRI_oGrid.Focus();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Each request is kept in PRI_oRqs so it can be removed on close or when it completes.
		/// </summary>
		private void GetSymbolData(string sSymbol, string sContext)
		{
			try
			{
				OmneRequestInfo oQuery = new OmneRequestInfo();
				oQuery.PUB_sRequestName = ClientRequests.MRV_SYNTHETIC;

				OmneRequestParams oPkg = new OmneRequestParams();
				// The symbol is sent under field 54300, the same field HandleData reads the
				// synthetic's symbol from in the answer.
				oPkg.PUB_iMnmIdKey = 54300;
				oPkg.PUB_sValue = sSymbol;
				oQuery.PUB_oRequestParams.Add(oPkg);

				// sContext is passed with the request and comes back as the callback context,
				// which notify forwards to HandleData.
				AppMain.PUB_oOmneConn.putBRDRequest(oQuery, this, sContext, out this.PRI_oRequest);

				if(this.PRI_oRequest != null)
					this.PRI_oRqs.Add(this.PRI_oRequest);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Asks for the legs of one synthetic. The synthetic's token is sent under 32760 and comes
		/// back on each leg message, where HandleData uses it to find the synthetic.
		/// </summary>
		private void GetLegData(string sSymbol, string sToken, string sContext)
		{
			try
			{
				OmneRequestInfo oQuery = new OmneRequestInfo();
				oQuery.PUB_sRequestName = ClientRequests.MRV_SYNTHETIC_KOI;

				OmneRequestParams oPkg = new OmneRequestParams();
				oPkg.PUB_iMnmIdKey = 54300;
				oPkg.PUB_sValue = sSymbol;
				oQuery.PUB_oRequestParams.Add(oPkg);

				oPkg = new OmneRequestParams();
				oPkg.PUB_iMnmIdKey = 32760;
				oPkg.PUB_sValue = sToken;
				oQuery.PUB_oRequestParams.Add(oPkg);

				oPkg = new OmneRequestParams();
				// Key 20103 is given 54546, the field HandleData later reads each leg's exchange
				// from.
				oPkg.PUB_iMnmIdKey = 20103;
				oPkg.PUB_sValue = 54546.ToString();
				oQuery.PUB_oRequestParams.Add(oPkg);

				AppMain.PUB_oOmneConn.putBRDRequest(oQuery, this, sContext, out this.PRI_oRequest);

				if(this.PRI_oRequest != null)
					this.PRI_oRqs.Add(this.PRI_oRequest);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        /// <summary>
        /// Builds the data saved for this window. Only rows whose token is still in PRI_oStrategy
        /// are stored, and a row goes in the collapsed list only if its detail grid is collapsed.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                Hashtable oCollapsedList = new Hashtable();
                ArrayList oSavedSynList = new ArrayList();

                SvSynData oSynData = new SvSynData();

                // The instance count is saved so a restore can lift the shared counter and new
                // windows do not reuse a number.
                oSynData[SvSynDataPos.InstanceCount] = PUB_iInstanceCount;
                oSynData[SvSynDataPos.Account] = PRI_sAccKey;
                oSynData[SvSynDataPos.ConfirmOrder] = PRI_oChkOrderConfirm.Checked;
                oSynData[SvSynDataPos.SelectedToken] = this.PRI_sSelectedToken;
                oSynData[SvSynDataPos.SynGrid] = MainFrame.GetSvGridData(PRI_oGrid);
                oSynData[SvSynDataPos.DetailGrid] = MainFrame.GetSvGridData(PRI_oDetail);

                SvSymbolData oSymData;
                DataRow oRow;
                string sKey;
                SynData oStrat;
                for (int iCnt = 0; iCnt < PRI_oGrid.DataRows.Count; iCnt++)
                {
                    oRow = PRI_oGrid.DataRows[iCnt];
                    sKey = oRow.Tag as string;

                    if (sKey != null)
                    {
                        if (this.PRI_oStrategy.ContainsKey(sKey))
                        {
                            oStrat = this.PRI_oStrategy[sKey] as SynData;

                            oSymData = new SvSymbolData();
                            oSymData[SvSymbolDataPos.Exchange] = oStrat[SynDataPos.Exchange];
                            oSymData[SvSymbolDataPos.Contract] = oStrat[SynDataPos.Symbol];
                            oSymData[SvSymbolDataPos.Token] = sKey;
                            oSavedSynList.Add(oSymData);

                            // The Hashtable is used as a set of tokens; the check keeps a token
                            // from being added twice, which would throw.
                            if (oRow.DetailGrids.Count > 0 &&
                                oRow.DetailGrids[0].Collapsed &&
                                !oCollapsedList.ContainsKey(oRow.Tag))
                                oCollapsedList.Add(oRow.Tag, null);
                        }
                    }
                }

                oSynData[SvSynDataPos.SynList] = oSavedSynList;
                oSynData[SvSynDataPos.CollapedList] = oCollapsedList;

                oSynData[SvSynDataPos.UseShowMaxQty] = PRI_oChkMaxShowQty.Checked;
                oSynData[SvSynDataPos.ShowMaxQty] = PRI_oNmMaxShowQty.Value;
                oSynData[SvSynDataPos.OrderDuration] = this.PRI_oCbDuration.Text;
                oSynData[SvSynDataPos.ParamsVisible] = this.PRI_oPnlControls.Visible;
                oSynData[SvSynDataPos.UserTag] = PRI_oCbUserTag.Text;
                oSynData[SvSynDataPos.UserTagEnabled] = PRI_oChkUserTag.Checked;
                // Saved from the live collapsed flag and restored into PRI_bSvCollapsed by
                // ApplyWindowData.
                oSynData[SvSynDataPos.Collapsed] = PRI_bCollapsed;

                return oSynData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

		/// <summary>
		/// Each saved synthetic is re-requested with forceUpdate set, so tokens that match the
		/// symbol box are not skipped. The Saved context makes HandleData restore collapse state
		/// and selection.
		/// </summary>
		private void PopulateSyn(ArrayList oList)
		{
			try
			{
				SvSymbolData oSymData;
				for(int iCnt=0;iCnt<oList.Count; iCnt++)
				{
					// Entries that are not SvSymbolData are skipped. Only the saved contract is
					// used; the saved exchange and token are not read here.
					oSymData = oList[iCnt] as SvSymbolData;

					if(oSymData!=null)
						this.ProcessToken(oSymData[SvSymbolDataPos.Contract] as string, true, SyntheticBoard.SAVED);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public string GetToken()
		{
			return null;
		}

		public void OnGenNotify(NotifyMsg oMsg)
		{
			try
			{
				string sKey = oMsg.sKey;
				int iGenMsg = oMsg.iMessage;

				switch(iGenMsg)
				{
					case (int)GenMessages.ACCOUNT_ENTRY:
						this.PRI_oComboAcc.AddAccount(sKey, this.PRI_sAccKey, false, null);
						break;
					case (int)GenMessages.ACCOUNT_UPDATE:
						this.PRI_oComboAcc.ModifyAccount(sKey, this.PRI_sAccKey, oMsg);
						break;
					// A market change refreshes the synthetic row if the key is a synthetic.
					// Otherwise it refreshes every detail row showing that leg. A key that is both
					// only updates the synthetic row.
					case (int)GenMessages.MARKET_ENTRY_INTRA:
					case (int)GenMessages.MARKET_UPDATE_NORMAL:
						// Before the grid has a handle, updates are dropped. Rows get current
						// values when they are added, from the market store.
						if(!this.PRI_oGrid.IsHandleCreated)
							return;

						MarketRecord oRec;
						if(!AppMain.PUB_oMarketStore.Contains(sKey, out oRec))
							return;

						if(this.PRI_oStrategy.ContainsKey(sKey))
							this.UpdateRow(sKey, oRec, this.PRI_oStrategy[sKey] as SynData);
						else if(this.PRI_oLegs.ContainsKey(sKey))
							this.UpdateDetailRows(sKey, oRec, this.PRI_oLegs[sKey] as SynData);
						break;

					case (int)GenMessages.MSG_ROOT_EX:
						this.UpdateRoute(sKey);
						break;
					case (int)GenMessages.MSG_EXCHANGES:
						this.UpdateExchange(sKey);
						break;
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Writes market fields into a synthetic's row. Columns tagged -1 have no market field and
		/// keep whatever value was set.
		/// </summary>
		private void UpdateRow(string sToken, MarketRecord oMktData, SynData oData)
		{
			try
			{
				string sData;
				int iKey;
				CellRow oRow = oData[SynDataPos.Row] as CellRow;

                for (int iCnt = 0; iCnt < PRI_oGrid.Columns.Count; iCnt++)
				{
                    // Every main column must have an int Tag, which InitGrid gives them, or the
                    // cast throws and the rest of the row is skipped.
                    iKey = (int)(PRI_oGrid.Columns[iCnt].Tag);
					if(iKey != -1)
					{
						sData = SyntheticBoard.GetColumnData(sToken,
							oMktData,
							iKey);

						// A cell is written only when its text changes, which avoids redundant
						// grid updates.
						if(sData != oRow.Cells[iCnt].Value as string)
							oRow.Cells[iCnt].Value = sData;
					}
				}
				// Commits the changed cells of the row.
				oRow.EndEdit();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The same update for a single row, used for leg rows as they are added. Column positions
		/// come from the main grid, so the leg grid must have the same column order.
		/// </summary>
		private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
		{
			try
			{
				string sData;
				int iKey;

                for (int iCnt = 0; iCnt < PRI_oGrid.Columns.Count; iCnt++)
				{
                    iKey = (int)(PRI_oGrid.Columns[iCnt].Tag);
                    if (iKey != -1)
					{
						sData = SyntheticBoard.GetColumnData(sToken,
							oMktData,
							iKey);

						if(sData != oRow.Cells[iCnt].Value as string)
							oRow.Cells[iCnt].Value = sData;
					}
				}
				oRow.EndEdit();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Reads field 52 as a double and returns 1 when it is empty or cannot be parsed.
		/// </summary>
		private static double GetF2Q(MarketRecord oMktData)
		{
			try
			{
				string sTemp = oMktData.Get(52);

				if(sTemp.Length != 0)
					return Convert.ToDouble(sTemp);

				return 1;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 1;
			}
		}

		/// <summary>
		/// Updates every detail row that shows this leg, one row per synthetic that contains it.
		/// Column positions come from the main grid, so both grids must keep the same column order.
		/// </summary>
		private void UpdateDetailRows(string sToken, MarketRecord oMktData, SynData oRowsData)
		{
			try
			{
				string sData;
				int iKey;
				CellRow oRow;

				SortedList oRowsList = oRowsData[SynDataPos.Row] as SortedList;
				// Each entry is the detail row for this leg under one synthetic.
				for(int iCntList = 0; iCntList < oRowsList.Count; iCntList++)
				{
					oRow = oRowsList.GetByIndex(iCntList) as CellRow;

                    for (int iCntGrid = 0; iCntGrid < PRI_oGrid.Columns.Count; iCntGrid++)
					{
                        iKey = (int)(PRI_oGrid.Columns[iCntGrid].Tag);
						if(iKey != -1)
						{
							sData = SyntheticBoard.GetColumnData(sToken,
								oMktData,
								iKey);

							if(sData != oRow.Cells[iCntGrid].Value as string)
								oRow.Cells[iCntGrid].Value = sData;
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
		/// Price fields are formatted in ticks and volume fields for display. If tick formatting
		/// fails, the raw text is used. An empty value gives an empty string.
		/// </summary>
		public static string GetColumnData(string sToken, MarketRecord oMktData, int iPosition)
		{
			try
			{
				string sTemp = null;
				string sData = String.Empty;

				// For example, field 4 (Bid) is a price and is shown in tick format. Field 5 (Bid
				// Qty) is a volume and goes through GetDisplayVolume. Field 32 (Description) is
				// returned as it is.
				sTemp = oMktData.Get(iPosition);

				if(!MainFrame.IsEmpty(sTemp))
				{
					if(SyntheticBoard.IsPriceField(iPosition))
					{
						try
						{
							sData = CalTick.GetInTickFormat(sToken, sTemp);
						}
						catch
						{
							sData = sTemp;
						}
					}
					else if(SyntheticBoard.IsVolumeField(iPosition))
							sData = MarketDataStore.GetDisplayVolume(oMktData, sTemp, false);
					else
						sData = sTemp;
				}
				return sData;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return String.Empty;
			}
		}

		/// <summary>
		/// Among the grid columns this covers Bid Qty (5), Ask Qty (7) and Volume (14).
		/// </summary>
		private static bool IsVolumeField(int iPosition)
		{
			 try
			 {
				 switch(iPosition)
				 {
                     case 5:
                     case 7:
                     case 9:
                     case 14:
					 case 49:
						 return true;
				 }
				 return false;
			 }
			 catch(Exception oEx)
			 {
				 AppMain.PUB_oCommonFuns.addToLog(oEx);
				 return false;
			 }
		}

		/// <summary>
		/// Among the grid columns this covers Bid (4), Ask (6), Last (8) and Net Change (15). Open
		/// Interest (63) and Percent Change (61) are neither, so they are shown raw.
		/// </summary>
		private static bool IsPriceField(int iPosition)
		{
			 try
			 {
				 switch(iPosition)
				 {
                     case 4:
                     case 6:
                     case 8:
                     case 10:
					 case 11:
					 case 12:
					 case 13:
                     case 15:
					 case 50:
						 return true;
				 }
				 return false;
			 }
			 catch(Exception oEx)
			 {
				 AppMain.PUB_oCommonFuns.addToLog(oEx);
				 return false;
			 }
		}

		/// <summary>
		/// Undoes the subscriptions before clearing the lists. A leg is unsubscribed once for each
		/// synthetic row that uses it, to match one subscribe per pair.
		/// </summary>
		private void ClearLowerPart()
		{
			try
			{
				SynData oSyn;
				SortedList oLegs;

				// Releases the quote subscriptions taken for each synthetic when its row was
				// added.
				for(int iCnt = 0; iCnt < this.PRI_oStrategy.Count; iCnt++)
				{
					oSyn = this.PRI_oStrategy.GetByIndex(iCnt) as SynData;
					this.ChangeStgySubCount(oSyn[SynDataPos.Symbol] as string, oSyn[SynDataPos.Exchange] as string, WatchNature.UnSubscribe);
				}

				for(int iCnt = 0; iCnt < this.PRI_oLegs.Count; iCnt++)
				{
					oSyn = this.PRI_oLegs.GetByIndex(iCnt) as SynData;
					oLegs = oSyn[SynDataPos.Row] as SortedList;

					for(int iCntList = 0; iCntList < oLegs.Count; iCntList++)
						this.ChangeStgySubCount(oSyn[SynDataPos.Symbol] as string, oSyn[SynDataPos.Exchange] as string, WatchNature.UnSubscribe);
				}

				this.PRI_oStrategy.Clear();
				this.PRI_oLegs.Clear();
				// The rows are removed last, after both lists have served the unsubscribes.
				this.PRI_oGrid.DataRows.Clear();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Only DragDropData can be dropped on these cells, and it is always accepted as a move.
		/// </summary>
		private void oCell_DragOver(object oSender, DragEventArgs oArgs)
		{
			try
			{
				if(!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}

				DragDropData oDropData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

				oArgs.Effect = DragDropEffects.Move;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Releasing the button cancels any drag that was pending from MouseDown.
		/// </summary>
		private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				this.PRI_oMouseLocation = Point.Empty;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A right click makes the row current and selected and opens the row menu. A left
		/// double-click opens the order book. A single left click records the press point for a
		/// possible drag.
		/// </summary>
		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				Cell oCell = (Cell)oSender;
				DataRow oRow = oCell.ParentRow as DataRow;

				if(oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
				{
					this.PRI_oGrid.CurrentRow = oRow;

					this.PRI_oGrid.SelectedRows.Clear();
					if(oRow.CanBeSelected)
						oRow.IsSelected = true;

					// Remove and its separators are shown only on synthetic rows, the rows with
					// detail grids, matching what DeleteRow accepts.
					if(oRow.DetailGrids.Count > 0)
					{
						this.PRI_oMnuSep5.Visible = true;
                        this.PRI_oMnuSep21.Visible = true;
						this.PRI_oMnuDelete.Visible = true;
					}
					else
					{
						this.PRI_oMnuSep5.Visible = false;
                        this.PRI_oMnuSep21.Visible = false;
						this.PRI_oMnuDelete.Visible = false;
					}

					this.PRI_oMnuRow.Show(this.PRI_oGrid, this.PRI_oGrid.PointToClient(Control.MousePosition));
					return;
				}

				if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
				{
					this.TryOB();
					return;
				}

				if(oArgs.Button != MouseButtons.Left || oArgs.Clicks > 1)
					return;

				string sToken = (oRow as DataRow).Tag as string;

				if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
					this.PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);

				string sColName = oCell.FieldName;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				string sToken = null;
				string sSymbol = null;
				string sExch = null;

				if(this.PRI_oMouseLocation == Point.Empty ||
					oArgs.Button != MouseButtons.Left)
					return;

				// A drag starts only after the pointer moves at least 4 pixels from where it was
				// pressed.
				if(Math.Abs(this.PRI_oMouseLocation.X - oArgs.X)  <  4 && Math.Abs(this.PRI_oMouseLocation.Y - oArgs.Y)  <  4)
					return;

				this.PRI_oMouseLocation = Point.Empty;

				Cell oCell = (Cell)oSender;
				CellRow oRow = oCell.ParentRow;

				sToken = oRow.Tag as string;
				sSymbol = oRow.Cells["Symbol"].Value as string;
				sExch = oRow.Cells["Exchange"].Value as string;

				// Synthetic rows keep the exchange in the cell's Tag, not its Value, so the Tag is
				// read when the Value is empty.
				if(sExch == null)
					sExch = (oRow.Cells["Exchange"] as GridElement).Tag as string;

				if(sToken == null || sSymbol == null || sExch == null )
					return;

				// The drag carries the symbol, the exchange, their "symbol.exchange" combination,
				// the row's token, 0 and this window's handle.
				DragDropData oDropData = new DragDropData(
					sSymbol,
					sExch,
					sSymbol + "." + sExch,
					sToken,
					0, this.Handle.ToInt32());

				this.PRI_oGrid.DoDragDrop(oDropData, DragDropEffects.Move);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A change to one main column's width resizes all the leg columns, so they stay aligned.
		/// </summary>
		private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.SetDetailColumnWidth();
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Keeps detail columns as wide as the main grid's columns. The first visible column is 17
		/// pixels narrower, presumably to make room for the detail indent.
		/// </summary>
		private void SetDetailColumnWidth()
		{
			try
			{
				int iWd;
				int iOffset = 17;
				DetailGrid oDetail;

				// Only the first synthetic's detail grid is resized here. For example, a 200-pixel
				// Symbol column that is visible first gives a 183-pixel leg column.
				if(this.PRI_oGrid.DataRows.Count == 0)
					return;

				DataRow oRowFirst = this.PRI_oGrid.DataRows[0];

				if(oRowFirst.DetailGrids.Count > 0)
					oDetail = oRowFirst.DetailGrids[0];
				else
					return;

				foreach(Column oCol in oDetail.Columns)
				{
					// Every detail column name must exist in the main grid. The columns defined in
					// InitGrid and InitDetailGrid must match.
					iWd = this.PRI_oGrid.Columns[oCol.FieldName].Width;
					if(oCol.FieldName == this.PRI_oGrid.FirstVisibleColumn.FieldName)
						iWd = iWd - iOffset;

					oCol.Width = iWd;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Copies order, visibility, sort direction and width from the main grid onto the detail
		/// columns of the first row, using the same 17-pixel reduction for the first visible
		/// column.
		/// </summary>
		private void SyncDetailColumns()
		{
			try
			{
				int iWd;
				int iOffset = 17;
				DetailGrid oDetail;

				if(this.PRI_oGrid.DataRows.Count == 0)
					return;

				DataRow oRowFirst = this.PRI_oGrid.DataRows[0];

				if(oRowFirst.DetailGrids.Count > 0)
					oDetail = oRowFirst.DetailGrids[0];
				else
					return;

				Column oColumn;
				// The first visible column is read once, so every detail column is compared with
				// the same name.
				string sFirstCol = this.PRI_oGrid.FirstVisibleColumn.FieldName;

				foreach(Column oCol in oDetail.Columns)
				{
					oColumn = this.PRI_oGrid.Columns[oCol.FieldName];
					oCol.VisibleIndex = oColumn.VisibleIndex;
					oCol.Visible = oColumn.Visible;
					oCol.SortDirection = oColumn.SortDirection;

					iWd = oColumn.Width;
					if(oCol.FieldName == sFirstCol)
						iWd = iWd - iOffset;

					oCol.Width = iWd;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Each of these four handlers re-copies the whole main column layout to the detail grid.
		/// </summary>
		private void GdFirstVisibleColumnChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.SyncDetailColumns();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oColumn_VisibleIndexChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.SyncDetailColumns();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.SyncDetailColumns();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.SyncDetailColumns();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuOBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.TryOB();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Opens an order book for the current row's token: the synthetic's token on a synthetic
		/// row, the leg token on a leg row. A row tagged with PRI_sSynthetics opens one for each
		/// leg and then the parent.
		/// </summary>
		private void TryOB()
		{
			try
			{
				if(this.PRI_oGrid.CurrentRow == null)
					return;

				DataRow oRow = this.PRI_oGrid.CurrentRow as DataRow;
				string sToken = oRow.Tag as string;

				if(sToken == this.PRI_sSynthetics)
				{
					// Rows tagged with the PRI_sSynthetics text are looked up through their parent
					// row, whose entry is read as StratData.
					string sParToken = (oRow.ParentGrid.ParentDataRow as GridElement).Tag as string;
					if(this.PRI_oStrategy.ContainsKey(sParToken))
					{
						StratData oStrat = this.PRI_oStrategy[sParToken] as StratData;
						SortedList oLegs = oStrat[StratDataPos.Legs] as SortedList;

						for(int iCntLegs = 0; iCntLegs < oLegs.Count; iCntLegs++)
							this.ShowOrderBook(oLegs.GetKey(iCntLegs) as string);
					}

					this.ShowOrderBook(sParToken);
				}
				else
					this.ShowOrderBook(sToken);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void ShowOrderBook(string sToken)
		{
			try
			{
				// A null token shows a prompt. A token missing from the market store opens
				// nothing.
				if(sToken == null)
				{
					AppMain.pMessage("Select a token");
					return;
				}

				string sTempToken;
				MarketRecord oData;

				if(AppMain.PUB_oMarketStore.Contains(sToken, out oData))
				{
					sTempToken = oData.Get(0);

					// Fields 1, 2 and 0 of the market record go to the order book together with
					// the token, the account and whether this board is attached.
					NewNewOrderBook oBook = new NewNewOrderBook(oData.Get(1), sToken,
						oData.Get(2),
						sTempToken,
						this.PRI_sAccKey,
						this.Attached);
					oBook.ShowContained();
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The buttons differ only in side ("B" or "S") and order type: "M" for market and "MIT"
		/// for market if touched.
		/// </summary>
		private void BnBuyMarketClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PlaceOrder("B", "M");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnSellMarketClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PlaceOrder("S", "M");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnBuyLimitClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PlaceOrder("B", "MIT");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnSellLimitClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PlaceOrder("S", "MIT");
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void Gd_SelectedRowsChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				DataRow oRow = this.PRI_oGrid.CurrentRow as DataRow;

				if(oRow == null)
				{
					this.PRI_sSelectedToken = null;
					return;
				}
				// A row without detail grids is a leg, which cannot be traded here, so the
				// selection and trigger price are cleared.
				if(oRow.DetailGrids.Count == 0)
				{
					this.PRI_sSelectedToken = null;
					this.PRI_oDuTriggerPrice.Dm.SelectedItem = SyntheticBoard.EMPTY;
					this.PRI_oGrid.SelectedRows.Clear();
					return;
				}

				MarketRecord oMktData;

				string sToken = oRow.Tag as string;
				// Both grid events can fire for one click. The token check makes the second call
				// return without work.
				if(this.PRI_sSelectedToken == sToken)
					return;

				this.PRI_sSelectedToken = sToken;

				// If the synthetic has no market record, the selection is still stored but the
				// trigger price and duration are left as they were.
				if(AppMain.PUB_oMarketStore.Contains(this.PRI_sSelectedToken, out oMktData))
				{
					this.SetTriggerPrice(this.PRI_sSelectedToken, oMktData);

					// The order duration follows the exchange of the first leg.
					if(oRow.DetailGrids[0].DataRows.Count > 0)
						this.AssignDuration((oRow.DetailGrids[0].DataRows[0] as CellRow).Cells["Exchange"].Value as string);
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The five entries hold FIRST, a price, LAST, ZERO and EMPTY. Index 1 always holds the
		/// price, and FIRST and LAST step it by one tick up or down.
		/// </summary>
		private void DuSelectedItemChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				DomainUpDown oDu = (DomainUpDown)oSender;
				string sItem;

				// Typed text is not one of the items, so SelectedItem is null and the text
				// replaces the price.
				if(oDu.SelectedItem != null)
					sItem = oDu.SelectedItem.ToString();
				else
				{
					// Typed text has no matching item, so it replaces the price at index 1 and is
					// selected.
					if(oDu.Text.Trim().Length != 0)
					{
						if(oDu.Items.Count > 1)
						{
							oDu.Items[1] = oDu.Text;
							oDu.SelectedItem = oDu.Text;
						}
					}
					return;
				}

				string sToken;
				if(!MainFrame.IsEmpty(this.PRI_sSelectedToken))
					sToken = this.PRI_sSelectedToken;
				else
				{
					if(MainFrame.IsEmpty(this.PRI_sSelectedToken))
					{
						// With no synthetic selected, only EMPTY is acted on, because tick steps
						// need a token.
						if(sItem == SyntheticBoard.EMPTY)
						{
							DomainUpDownEx.ClearItems(oDu);
							oDu.Items.Add(string.Empty);
							oDu.SelectedIndex = 0;
						}
						return;
					}
					else
						sToken = this.PRI_sSelectedToken;
				}

				string sPrice;
				// For example, with 100.25 at index 1 and a tick of 0.25, FIRST rebuilds the list
				// with 100.50 selected and LAST with 100.00. Setting SelectedItem in PopulatePrice
				// raises this event again, but the price item matches no marker, so that call
				// changes nothing.
				if(sItem == SyntheticBoard.FIRST)
				{
					if(oDu.Items.Count > 1)
					{
						sPrice = oDu.Items[1].ToString();
						this.PopulatePrice(oDu, this.GetDisplayTick(sToken, sPrice, true));
					}
				}
				else if(sItem == SyntheticBoard.LAST)
				{
					if(oDu.Items.Count > 1)
					{
						sPrice = oDu.Items[1].ToString();
						this.PopulatePrice(oDu, this.GetDisplayTick(sToken, sPrice, false));
					}
				}
				else if(sItem == SyntheticBoard.ZERO)
				{
					// ZERO puts "0" in the price slot and keeps the markers.
					this.PopulatePrice(oDu, "0");
				}
				else if(sItem == SyntheticBoard.EMPTY)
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
		/// Rebuilds the list with the price in slot 1. Selecting EMPTY first prevents the old
		/// selection from pointing at a removed item while the list is cleared.
		/// </summary>
		private void PopulatePrice(DomainUpDown oUpDown, string sPrice)
		{
			try
			{
				oUpDown.SelectedItem = SyntheticBoard.EMPTY;
				DomainUpDownEx.ClearItems(oUpDown);
				oUpDown.Items.Add(SyntheticBoard.FIRST);
				oUpDown.Items.Add(sPrice);
				oUpDown.Items.Add(SyntheticBoard.LAST);
				oUpDown.Items.Add(SyntheticBoard.ZERO);
				oUpDown.Items.Add(SyntheticBoard.EMPTY);
				oUpDown.SelectedItem = sPrice;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the price one tick above (bPositive) or below the given price. If the tick
		/// lookup fails, the input price is returned unchanged.
		/// </summary>
		private string GetDisplayTick(string sToken, string sPrice, bool bPositive)
		{
			try
			{
				int iSize = 1;
				List<string> oTimeTable;

				// Without a price or a token there is nothing to step from, so the result is
				// empty.
				if(sPrice.Length == 0 || MainFrame.IsEmpty(sToken))
					return String.Empty;

				CalTick.GetTicksFromTick(sToken, iSize, sPrice, bPositive, out oTimeTable, null);

				// An empty result also comes back when fewer than iSize prices are returned.
				if(oTimeTable == null || oTimeTable.Count < iSize)
					return String.Empty;

				return oTimeTable[0];
			}
			catch
			{
				if(!MainFrame.IsEmpty(sPrice))
					return sPrice;

				return String.Empty;
			}
		}

		/// <summary>
		/// Returns 1 when an order may be placed and 0 otherwise. Each failure shows its own
		/// message.
		/// </summary>
		private int ValidateOrder(string sPriceType)
		{
			try
			{
				// Checks run in this order: account, order size, max show, selected synthetic,
				// then the trigger price for MIT orders. The first failure ends the check.
				if(MainFrame.IsEmpty(this.PRI_sAccKey))
				{
					AppMain.pMessage("Select an account");
					this.PRI_oCbAccounts.Select();
					this.PRI_oCbAccounts.Focus();
					return 0;
				}

				if(this.PRI_oNmQty.Value == 0)
				{
					AppMain.pMessage("Ensure that the Order Size is greater than zero");
					this.PRI_oNmQty.Select();
					this.PRI_oNmQty.Focus();
					return 0;
				}

				if(this.PRI_oChkMaxShowQty.Checked)
				{
					if(this.PRI_oNmMaxShowQty.Value <= 0)
					{
						AppMain.pMessage("Enter a non-zero quantity as Max Show Qty");
						return 0;
					}
					else if(this.PRI_oNmMaxShowQty.Value > this.PRI_oNmQty.Value)
					{
						AppMain.pMessage("Max Show Qty cannot be greater than Order Size");
						return 0;
					}
				}

				if(MainFrame.IsEmpty(this.PRI_sSelectedToken))//all are valid strings
				{
					AppMain.pMessage("Select a synthetic symbol");
					this.PRI_oGrid.Select();
					this.PRI_oGrid.Focus();
					return 0;
				}

				if(this.PRI_sSelectedToken.Length == 0)
				{
					AppMain.pMessage("Select a synthetic symbol");
					return 0;
				}

				// The selected synthetic must still be on the board; DeleteRow removes it from
				// PRI_oStrategy.
				if(!this.PRI_oStrategy.ContainsKey(this.PRI_sSelectedToken))
				{
					AppMain.pMessage("Select a synthetic symbol");
					return 0;
				}

				// Only market-if-touched orders need a trigger price. Market orders ignore it.
				if(sPriceType == "MIT" && MainFrame.IsEmpty(this.PRI_oDuTriggerPrice.Dm.SelectedItem))
				{
					AppMain.pMessage("Enter the Trigger Price");
					this.PRI_oDuTriggerPrice.Select();
					this.PRI_oDuTriggerPrice.Focus();
					return 0;
				}

				return 1;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return 0;
			}
		}

		private void PlaceOrder(string sBuySell, string sPriceType)
		{
			try
			{
				// Read-only users and disconnected sessions are stopped before any validation
				// message.
				if(AppMain.PUB_oLoginDetails.bReadOnlyUser)
				{
					AppMain.pMessage("Read Only User");
					return;
				}

				if(AppMain.PUB_oMainFrame.DisconnectTimer)
				{
					AppMain.pMessage("Not connected");
					return;
				}

				if(this.ValidateOrder(sPriceType) == 0)
					return;

				// A tag check is done here only when confirmation is off. With confirmation on,
				// this check is skipped.
				if(!this.PRI_oChkOrderConfirm.Checked && this.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(this.PRI_oCbUserTag.Text))
				{
					AppMain.pMessage("Order Tag is empty");
					return;
				}

				OMNM oMnm;

				// ValidateOrder has already confirmed the token is in PRI_oStrategy.
				SynData oSyn = this.PRI_oStrategy[this.PRI_sSelectedToken] as SynData;

				if(RestrictionInfo.IsOnRestrictedList(oSyn[SynDataPos.Symbol] as string))
				{
					AppMain.pMessage("Restricted symbol: " + oSyn[SynDataPos.Symbol]);
					return;
				}

                if (this.PRI_oChkOrderConfirm.Checked)
                {
                    string sBuySell1, sPriceType1;
                    if (sBuySell == "B")
                        sBuySell1 = "Buy ";
                    else
                        sBuySell1 = "Sell ";

                    if (sPriceType == "MIT")
                        sPriceType1 = " at market if touched?";
                    else
                        sPriceType1 = " at market?";

                    // For example, buying a synthetic shown as ABC at market asks "Buy ABC at
                    // market?" and only OK goes on.
                    if (AppMain.pMessage(sBuySell1 + oSyn[SynDataPos.Symbol] + sPriceType1, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                        return;
                }

                // All legs are appended to one message that is sent as a single request after
                // every leg has been applied.
                AppMain.PUB_oOmneConn.SetupOCOOrder1(this.PRI_sAccKey, "CCA", out oMnm);

				SortedList oLegs = oSyn[SynDataPos.Legs] as SortedList;

				// The order size is a whole number of lots; each leg multiplies it by its weight.
				int iQty = (int)this.PRI_oNmQty.Value;
				// The trigger price is taken as displayed and changed to API format for each leg
				// in ApplySymboltoOMNM.
				string sTriggerPriceAPI = this.PRI_oDuTriggerPrice.Dm.SelectedItem as string;

				int iMaxShowQty;
				if(this.PRI_oChkMaxShowQty.Checked)
					iMaxShowQty = (int)this.PRI_oNmMaxShowQty.Value;
				else
					iMaxShowQty = -1;
			
				//to add the order to order store after the order response callback results
				List<ToAdd> oToAddList = new List<ToAdd>();

				// If any leg fails validation, this method returns before anything is added to the
				// order store or sent, so either all legs go out or none do.
				for(int iCnt = 0; iCnt < oLegs.Count; iCnt++)
				{
					if(!this.ApplySymboltoOMNM(
						iCnt,
						oLegs,
						oMnm, 
						sPriceType,
						sBuySell,
						iQty,
						iMaxShowQty,
						sTriggerPriceAPI,
						this.PRI_sSelectedToken,
						ref oToAddList))
						return;
				}

				// The loop index is the position of the leg within the message, so these entries
				// must stay in the same order as the legs were applied.
				for(int iCnt = 0; iCnt < oToAddList.Count; iCnt++)
					this.AddToOrderStore(oMnm, oToAddList[iCnt].sToken, oToAddList[iCnt].sTrigToken
						, oToAddList[iCnt].sGUIOrderId, iCnt);

				// Sent once, after every leg has been appended and added to the order store.
				// OrderRRStub.RqCB receives the response.
				AppMain.PUB_oOmneConn.putINTRequest(oMnm, OrderRRStub.RqCB, null);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

        /// <summary>
        /// Appends one leg to the shared message and records it in oToAddList. It returns false
        /// with a message on any failed check, and PlaceOrder then sends nothing.
        /// </summary>
        private bool ApplySymboltoOMNM(
			int iIndex,
			SortedList oLegs,
			OMNM oMnm,
			string sPriceType,
			string sBuySell,
			int iQty,
			int iMaxShowQty,
			string sTriggerPriceAPI,
			string sTrigToken,
			ref List<ToAdd> oToAddList)
		{
			try
			{
				// Legs are read by index from a SortedList, so they enter the message in sorted
				// token order.
				string sToken = oLegs.GetKey(iIndex) as string;
				// Leg quantity is the order size times the leg's signed weight: 10 lots on a leg
				// weighted -2 gives -20, sent as 20 on the opposite side.
				decimal dWt = (decimal)iQty * (decimal)oLegs[sToken];
				// With max show off, iMaxShowQty is -1 and no max show quantity is sent for the
				// leg.
				decimal dMaxShowWt = (decimal)iMaxShowQty * (decimal)oLegs[sToken];
				MarketRecord oMktData;

				// The leg must be in the market store, because its real symbol and exchange come
				// from there.
				if(!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
				{
					AppMain.pMessage("Select a token");
					return false;
				}

				string sRealSymbol = oMktData.RealSymbol;
				string sRealExchange = oMktData.RealExchange;

				if(RestrictionInfo.IsOnRestrictedList(sRealSymbol))
				{
					AppMain.pMessage("Restricted symbol: " + sRealSymbol);
					return false;
				}

				string sLegBuySell;
				// A negative weight flips the side of that leg, so buying the synthetic sells the
				// negatively weighted legs.
				if(dWt < 0)
				{
					if(sBuySell == "B")
						sLegBuySell = "S";
					else
						sLegBuySell = "B";
				}
				else
					sLegBuySell = sBuySell;

				decimal dTriggerPrice;
				string sTriggerPrice = null;
				string sTriggerCondition = null;
				string sTriggerKey = null;
				string sTriggerKind = null;
				string sTriggerPriceType = null;
                
				MarketRecord oTrigger;

				// The trigger is looked up by the synthetic's token, not the leg's, so every leg
				// of a market-if-touched order triggers off the synthetic's quote.
				if(!AppMain.PUB_oMarketStore.Contains(sTrigToken, out oTrigger))
				{
					AppMain.pMessage("Key is null");
					return false;
				}

				if(sPriceType == "MIT")
				{
                    // The trigger's type and kind come from fields 1 and 0 of the synthetic's own
                    // market record.
                    sTriggerPriceType = oTrigger.Get(1);
                    sTriggerKind = oTrigger.Get(0);

					if(!MainFrame.IsEmpty(sTriggerPriceAPI))
					{
						sTriggerPrice = MainFrame.GetInAPIFormat(sTrigToken, sTriggerPriceAPI);
						try
						{
							// The converted text must parse as a decimal. The text, not the parsed
							// number, is what goes into the message.
							dTriggerPrice = decimal.Parse(sTriggerPrice);
						}
						catch
						{
							AppMain.pMessage("Invalid Trigger price");
							return false;
						}
					}
					else
					{
						AppMain.pMessage("Trigger price is empty");
						return false;
					}

					if(this.PRI_oCbTriggerCondition.SelectedItem == null)
					{
						AppMain.pMessage("Trigger condition is empty");
						return false;
					}
					sTriggerCondition = this.PRI_oCbTriggerCondition.Text;

					if(this.PRI_oCbCompareField.SelectedItem == null)
					{
						AppMain.pMessage("Trigger field is empty");
						return false;
					}
					
					// The compare-field text maps to a market field key: Bid Price to 22, Offer
					// Price to 25, Last Price to 6. Any other text leaves the key null.
					switch(this.PRI_oCbCompareField.Text)
					{
						case "Bid Price":
                            sTriggerKey = 22.ToString();
							break;
						case "Offer Price":
                            sTriggerKey = 25.ToString();
							break;
						case "Last Price":
							sTriggerKey = 6.ToString();
							break;
					}
				}
				// Both the exchange key and the default route must resolve, or the leg, and with
				// it the whole order, is refused.
				string sExch = this.GetExchKey(sRealExchange);

				if(sExch == null)
				{
					AppMain.pMessage("Exchange not available");
					return false;
				}

				string sRouteKey = EZPlaceOrder.GetDefRoute(sExch, this.GetRoute());

				if(sRouteKey == string.Empty)
				{
					AppMain.pMessage("Exchange not available");
					return false;
				}

				// Every leg carries the same duration, from the duration combo.
				if(MainFrame.IsEmpty(this.PRI_oCbDuration.Text))
				{
					AppMain.pMessage("Invalid order duration");
					return false;
				}

				// Each leg gets its own id, which becomes its key in the order store.
				string sGUIOrderId = MainFrame.GetUniqueID();

				// The quantity is the absolute value of the weighted size, cut to an integer. 3
				// lots on a leg weighted 0.5 gives 1.5, which is sent as 1.
				AppMain.PUB_oOmneConn.SetupOCOOrder2(
					sGUIOrderId,
					sToken,
					sRealSymbol,
					sRealExchange,
					sPriceType,
					sRouteKey,
					this.PRI_oCbDuration.Text,
					sLegBuySell,
					Math.Abs((int)dWt).ToString(),
					iMaxShowQty == -1 ? null : Math.Abs((int)dMaxShowWt).ToString(),
                    null, null, null,
					sTriggerPrice,
					sTriggerPriceType,
					sTriggerKind,
					sTriggerCondition,
					sTriggerKey,
					string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
					string.Empty,
					this.PRI_oChkUserTag.Checked ? this.PRI_oCbUserTag.Text : null,
					this.GetWindowName(),
					oMnm
					);

				// Kept in the order the legs were applied, which is what AddToOrderStore's index
				// expects.
				ToAdd oAdd = new ToAdd();
				oAdd.sToken = sToken;
				oAdd.sTrigToken = sTrigToken;
				oAdd.sGUIOrderId = sGUIOrderId;

				oToAddList.Add(oAdd);

				return true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// Builds a local order record for the leg at position iIndex in the multi-leg message so
		/// the order shows in the store before the response arrives.
		/// </summary>
		private void AddToOrderStore(OMNM oMnm, string sToken, string sSynToken, string sGUIOrderId, int iIndex)
		{
			try
			{
				OrderRecord oOrdRec;
				int iFieldCount;
				// Each row pairs an order-record field (column 0) with the message field it is
				// read from (column 1).
				int[,] iFieldMap = OrderStore.PUB_iFieldMap;

				oOrdRec = new OrderRecord();

				iFieldCount = iFieldMap.GetLength(0);

				for(int iCnt = 0; iCnt < iFieldCount; iCnt++)
				{
					// A field is copied only when the message holds a value at this leg's
					// position, so fields given only once are not read for later legs.
					if(oMnm.OMgetFieldCount(iFieldMap[iCnt, 1]) > iIndex)
						oOrdRec.Set(iFieldMap[iCnt, 0], oMnm.OMgetDataString(iFieldMap[iCnt, 1], iIndex));
				}
				
				// The synthetic's token is stored only when this leg carries field 54452 at its
				// own position.
				if(oMnm.OMgetFieldCount(54452) > iIndex)
					oOrdRec.Set(91, sSynToken);

				// These fields are read at position 0, so every leg gets the values that were set
				// once for the whole message.
				oOrdRec.Set(2, oMnm.OMgetDataString(54008, 0));
				oOrdRec.Set(9, oMnm.OMgetDataString(54013, 0));
				oOrdRec.Set(12, oMnm.OMgetDataString(54014, 0));

				oOrdRec.Set(45, AppMain.PUB_oLoginDetails.sUser);
				oOrdRec.Set(68, sGUIOrderId);
				// The GUI order id is stored under two keys and also used as the key in the order
				// store.
				oOrdRec.Set(97, sGUIOrderId);
				oOrdRec.Set(69, this.PRI_sAccKey);
				oOrdRec.Set(40, sToken);
				// The status shown until the first reply for this order arrives.
				oOrdRec.Set(27, "waiting for infrastructure acknowledgement");
				oOrdRec.Set(71, oMnm.OMgetDataString(54307, 0));
				oOrdRec.Set(72, oMnm.OMgetDataString(54308, 0));
				oOrdRec.Set(73, oMnm.OMgetDataString(54309, 0));

				oOrdRec.SetStartTime(StopWatch.MarkStart());

				// Keyed by the GUI order id created for this leg in ApplySymboltoOMNM.
				AppMain.PUB_oOrderStore.Add(sGUIOrderId, oOrdRec);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void CtrlMouseDown(object oSender,MouseEventArgs oArgs)
		{
		}

		#region "Delete"

		/// <summary>
		/// Removal from the context menu goes through the same checks as the Delete key, including
		/// the grid-focus check.
		/// </summary>
		private void MnuDeleteClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.DeleteRow();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		
		/// <summary>
		/// Deletes a synthetic row with its subscriptions. A leg entry is dropped only when no
		/// other synthetic still uses it.
		/// </summary>
		private bool DeleteRow()
		{
			try
			{
				// Returns false unless the main grid has focus, so the Delete key keeps working in
				// other controls.
				if(!this.PRI_oGrid.Focused)
					return false;//this is needed so that pressing del in the options grid isnt blocked

				DataRow oRow;
				if(this.PRI_oGrid.SelectedRows.Count > 0)
					oRow = this.PRI_oGrid.SelectedRows[0] as DataRow;
				else
					return false;

				// Leg rows have no detail grids, so only synthetic rows can be removed.
				if(oRow.DetailGrids.Count == 0)
					return false;
				
				string sToken = oRow.Tag as string;
				if(sToken == null)
					return false;

				if(!this.PRI_oStrategy.ContainsKey(sToken))
					return false;

				SynData oSyn = this.PRI_oStrategy[sToken] as SynData;
				SortedList oLegs = oSyn[SynDataPos.Legs] as SortedList;

				string sMyToken;

				sMyToken = oSyn[SynDataPos.Symbol] as string;
				// Releases the synthetic's own subscription, which was taken when its row was
				// added.
				this.ChangeStgySubCount(sMyToken, oSyn[SynDataPos.Exchange] as string, WatchNature.UnSubscribe);

				// Clearing the Tag lets the same symbol be requested again from the symbol box,
				// since ProcessToken skips text equal to the Tag.
				if(this.PRI_oTxtSymbol.Tag as string == sMyToken)
					this.PRI_oTxtSymbol.Tag = null;

				SortedList oSynList;
				string sLegToken;

				for(int iCnt = 0; iCnt < oLegs.Count; iCnt++)
				{
					sLegToken = oLegs.GetKey(iCnt) as string;

					if(this.PRI_oLegs.ContainsKey(sLegToken))
					{
						oSyn = this.PRI_oLegs[sLegToken] as SynData;
						oSynList = oSyn[SynDataPos.Row] as SortedList;

						// One unsubscribe per synthetic-leg pair, balancing the subscribe done
						// when that leg row was added.
						this.ChangeStgySubCount(oSyn[SynDataPos.Symbol] as string,
							oSyn[SynDataPos.Exchange] as string, WatchNature.UnSubscribe);

						// Removes this synthetic's detail row from the leg's list. The leg stays
						// tracked while any other synthetic still shows it.
						oSynList.Remove(sToken);

						if(oSynList.Count==0)
							this.PRI_oLegs.Remove(sLegToken);
					}
				}
			
				// The trigger price belonged to the removed synthetic, so it is cleared before the
				// row goes.
				this.PRI_oDuTriggerPrice.Dm.SelectedItem = SyntheticBoard.EMPTY;
				this.PRI_oStrategy.Remove(sToken);
				oRow.Remove();

				return true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// An exception while handling a key returns true, so the key counts as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
			try
			{
				// Returning the DeleteRow result lets an unhandled Delete key pass on to the
				// focused control.
				if (oKeyData == Keys.Delete)
					return this.DeleteRow();

				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return true;
			}
		}

		#endregion

		private void OnStatusOnOff(bool bBRDOnOff, bool bRMSOnOff)
		{
		}

        /// <summary>
        /// Opens a chart for the current row's token, following the same rules as TryOB, including
        /// the branch for rows tagged with PRI_sSynthetics.
        /// </summary>
        private void MnuTimeBarClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if(this.PRI_oGrid.CurrentRow == null)
					return;

				DataRow oRow = this.PRI_oGrid.CurrentRow as DataRow;
				string sToken = oRow.Tag as string;

				if(sToken == this.PRI_sSynthetics)
				{
					string sParToken = (oRow.ParentGrid.ParentDataRow as GridElement).Tag as string;
					if(this.PRI_oStrategy.ContainsKey(sParToken))
					{
						StratData oStrat = this.PRI_oStrategy[sParToken] as StratData;
						SortedList oLegs = oStrat[StratDataPos.Legs] as SortedList;

						for(int iCntLegs=0;iCntLegs<oLegs.Count;iCntLegs++)
							AppMain.PUB_oMainFrame.ShowTimeBar(oLegs.GetKey(iCntLegs) as string, this.PRI_sAccKey, this.Attached, false);
					}
					AppMain.PUB_oMainFrame.ShowTimeBar(sParToken, this.PRI_sAccKey, this.Attached, false);
				}
				else
					AppMain.PUB_oMainFrame.ShowTimeBar(sToken, this.PRI_sAccKey, this.Attached, false);
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Opens the symbol-creation window centred on screen and owned by this board, without
		/// blocking it.
		/// </summary>
		private void LblCreateSymbolClick(object oSender, LinkLabelLinkClickedEventArgs oArgs)
		{
			try
			{
				CreateSymbol oCreate = new CreateSymbol();
				oCreate.StartPosition = FormStartPosition.CenterScreen;
				oCreate.Owner = this;
				oCreate.Show();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		#region TSwitch

		/// <summary>
		/// A hidden form used only for its window handle. The broadcast notify posts message 1026
		/// to it, so HandleData runs on the thread that created this form.
		/// </summary>
		public class TSwitch : Form
		{
			#region "Window message handler"

			/// <summary>
			/// Keeps a back reference to the board. Dispose clears it.
			/// </summary>
			public TSwitch(SyntheticBoard oSynBoard)
			{
				this.PRI_oSynBoard = oSynBoard;
			}

			protected override void Dispose(bool bDisposing)
			{
				this.PRI_oSynBoard = null;
				base.Dispose(bDisposing);
			}

			/// <summary>
			/// Receives the messages sent by notify. The handle is freed before the handler runs,
			/// and the message object stays reachable through the local reference.
			/// </summary>
			protected override void WndProc(ref Message oMsg)
			{
				try
				{
					switch(oMsg.Msg)
					{
						case 1026:
							// The message parameter holds the GCHandle that notify allocated. Its
							// target is the broadcast message.
							GCHandle oHandle = (GCHandle)oMsg.LParam;
							OMNM oMnm = (OMNM)oHandle.Target;
							oHandle.Free();

							// After the watch has been removed, data that is still queued is
							// dropped without being processed.
							if(this.PRI_oSynBoard.PRI_bWatchRemoved) return;
							this.PRI_oSynBoard.HandleData(oMnm, null);

							break;
						default:
							base.WndProc(ref oMsg);
							break;
					}
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}
			}

			private SyntheticBoard PRI_oSynBoard;
			#endregion
		}

		#endregion

		#region ToAdd
		/// <summary>
		/// One leg's token, the synthetic's token and the GUI order id, collected while the message
		/// is built and used by AddToOrderStore afterwards.
		/// </summary>
		public class ToAdd
		{
			public string sToken;
			public string sTrigToken;
			public string sGUIOrderId;

			public ToAdd()
			{
			
			}
		}
		#endregion

		enum DropInsert //drop above or below?
		{
			Up,
			Down,
			NA
		}
	}
}
