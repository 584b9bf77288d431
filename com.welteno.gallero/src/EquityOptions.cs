/*
 * A Windows Forms options-board window: it builds or restores its layout, moves the account
 * selector into the grid panel, and registers with the account, market and exchange stores so it
 * gets updates. Every constructor runs InitializeComponent, CommonConstructorItems and
 * PopulateAccount in that order. It then either applies saved window data or builds default grids.
 * Restored values such as the symbol token, expiry, product and exchange are parked in the
 * PRI_sSv* fields. FrmLoad later wires notifications and consumes the saved token. The static
 * PUB_iInstanceCount is shared by all instances and numbers each window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using StatusStrip = System.Windows.Forms.StatusStrip;
using System.Reflection;



namespace com.welteno.gallero
{
	[Serializable()]
	public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
	{
		private System.ComponentModel.IContainer components;
		private Label PRI_oLblScollMax;
		private PanelWithBorder PRI_oPnlGrid;
		private System.Windows.Forms.TabControl PRI_oTbExpiry;
		private ContextMenuStripEx PRI_oMnuGrid;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep16;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB;
		private ComboBoxEx PRI_oCbExchange;
		private Panel PRI_oPnlUlying;
		private Label PRI_oLblExpiry;
		private Panel PRI_oPnlExpiry;
		private Label PRI_oLblOn;
		private Label PRI_oLblOptExchange;
		private Panel PRI_oPnlHide;
		private Label PRI_oLblUSymbol;
		private Panel PRI_oPnlOptionsBoard;
		private PanelWithBorder PRI_oGpDiv;
		private Label PRI_oLblDesc;
		private Panel PRI_oPnlOptStyle;
		private System.Windows.Forms.RadioButton PRI_oRdEuropean;
		private System.Windows.Forms.RadioButton PRI_oRdAmerican;
		private System.Windows.Forms.Button PRI_oBnSRight;
		private System.Windows.Forms.Button PRI_oBnSLeft;
		private PanelWithBorder PRI_oPnlHzScrollGd;
		private System.Windows.Forms.StatusBarPanel PRI_oSbpMode;
		private Panel PRI_oPnlSymbol;
		private AlphaText PRI_oTxtSymbol;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
		private System.Windows.Forms.FlowLayoutPanel PRI_oPnlFlow;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep51;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuShowSepVol;
		private LinkLabelEx PRI_oLblProduct;
		private ContextMenuStripEx PRI_oMnuProduct;
		private static DateFormatter PRI_oDateFormater;
		private static DescComparer PRI_oDescCompare = new DescComparer();
		/// <summary>
		/// Shared by every open board: each parameterless or attached constructor adds one, and
		/// ApplyWindowData can raise it to a saved count so new windows are numbered after restored
		/// ones.
		/// </summary>
		public static int PUB_iInstanceCount;
		private GridEx PRI_oGdSel;
		private WatchInfo PRI_oWatch;
		private string PRI_sSelProduct;
		private const string CALL = "Call";
		private const string PUT = "Put";
		private string PRI_sExpiryDate;
		private OptWatcher PRI_oOptWatcher;
		private TSwitch PRI_oTSwitch;
		private double[] PRI_dStrikes;
		private int? PRI_iUnderQDigits;
		private string PRI_sLastPrice;
		private LastLoc PRI_oLastLoc;
		/// <summary>
		/// These PRI_sSv* values hold state restored from saved data or passed to a constructor
		/// until the window loads; FrmLoad uses PRI_sSvTokenText once and then clears it.
		/// </summary>
		private string PRI_sSvTokenText;
		private string PRI_sSvExpiry;
		private string PRI_sSvProduct;
		private string PRI_sSvUExchange;
		private bool PRI_bSvEuropean;
		private int PRI_iCallEnd;
		private int PRI_iPutStart;
		private UnderlyingNotifier PRI_oUNotifier;
		private const string INITIAL = "Underlying Symbol.Exchange";
		private string PRI_sExchange;
		private string PRI_sSymbol;
		private string PRI_sRealSymbol;
		private string PRI_sOptExchange;
		private string PRI_sUnderToken;
		private Xceed.Grid.ValueRow PRI_oRow;
		private bool PRI_bBlink;
		private bool PRI_bBlinkOnOff;
		private bool PRI_bSMouseDown;
		private static StringFormat PRI_oTxtFormat;
		private static Color PRI_oGdCol2;
		private static Color PRI_oGdCol1;
		private bool PRI_bEuropean;
		private bool PRI_bSymRqSent;
		private Panel PRI_oPnlProduct;
		private System.Windows.Forms.RadioButton PRI_oRdDummy;
		private bool PRI_bDescending;
		private Point PRI_oPoint = Point.Empty;
		private GridEx PRI_oGrid = new GridEx();
		private GridEx PRI_oGdU = new GridEx();
		private Point PRI_oMouseLocation = Point.Empty;
		private SortedList PRI_oProducts = new SortedList();
		private SymbolFinder PRI_oSymbolFinder = new SymbolFinder(true);
		private List<string> PRI_oModeOptions = new List<string>();
		private SortedList<string, OptData> PRI_oOptByProduct = new SortedList<string, OptData>();
		/// <summary>
		/// Pre-sized for 500 entries to limit rehashing when a large chain of put and call rows is
		/// tagged.
		/// </summary>
		private Dictionary<string, CellRow> PRI_oPutTags = new Dictionary<string, CellRow>(500);
		private Dictionary<string, CellRow> PRI_oCallTags = new Dictionary<string, CellRow>(500);
		/// <summary>
		/// Uses the static PRI_oDateFormater as the comparer, which works only because the static
		/// constructor has assigned it before any instance field initializer runs.
		/// </summary>
		private SortedList PRI_oExpiries = new SortedList(PRI_oDateFormater);
		private int PRI_iLastIndex = -1;
		private int PRI_iNextIndex = -1;
		private List<OMRequest> PRI_oRqs = new List<OMRequest>();
		private string PRI_sMode = string.Empty;

		/// <summary>
		/// Underlying-grid column positions, looked up by column name in MarkAccess once the
		/// underlying grid exists.
		/// </summary>
		int GDHOFFERPRICE;
		int GDHLASTPRICE;
		int GDHLASTSIZE;
		int GDHNETCHANGE;
		int GDHPCCHANGE;
		int GDHTICKCHANGE;
		int GDHTOTALVOL;

		/// <summary>
		/// Builds the state shared by every board: the expiry date formatter, a centered text
		/// format and two Firebrick shades at 0.2 and 0.75 brightness. An exception here is logged
		/// and swallowed, so the remaining statics stay unassigned.
		/// </summary>
		static EquityOptions()
		{
			try
			{
				// Must exist before the first instance is created, since the PRI_oExpiries
				// initializer passes it as its comparer.
				PRI_oDateFormater = new DateFormatter("yyyyMMdd","yyyyMM00");
				PRI_oTxtFormat = new StringFormat();
				PRI_oTxtFormat.Alignment = StringAlignment.Center;
				PRI_oTxtFormat.LineAlignment = StringAlignment.Center;
				PRI_oGdCol1 = RGBHSL.ModifyBrightness(Color.Firebrick, .2);
				PRI_oGdCol2 = RGBHSL.ModifyBrightness(Color.Firebrick, .75);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}


		public override string GetWindowName()
		{
			return "Options Board";
		}

		/// <summary>
		/// If the application holds a saved model for this window type, it is applied as a template
		/// (bIsUnclosedWindow false), so only account, order size, duration and max-show settings
		/// carry over and no symbol or expiry does. Without a model, default grids, colors and
		/// parent are set up. The instance count is then bumped and shown in the window text.
		/// </summary>
		public EquityOptions()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				SvWindowData oData = AppMain.GetWindowModel(GetType());
				if (oData != null)
					ApplyWindowData(oData, false);
				else
				{
					InitGrid();
					InitGridU();

					SetDefaultColors(PRI_oGrid);

					SetDefaultParent();
				}
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Same sequence as the parameterless constructor, except that the attached flag is passed
		/// through to CommonConstructorItems.
		/// </summary>
		public EquityOptions(bool bAttached)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				PopulateAccount();
				SvWindowData oData = AppMain.GetWindowModel(GetType());
				if (oData != null)
					ApplyWindowData(oData, false);
				else
				{
					InitGrid();
					InitGridU();

					SetDefaultColors(PRI_oGrid);

					SetDefaultParent();
				}
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Reopens a window that was left open, so ApplyWindowData gets true and restores symbol,
		/// expiry and product. The instance count is not bumped here; ApplyWindowData takes the
		/// window number from the saved data instead.
		/// </summary>
		public EquityOptions(SvWindowData oSvData)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				ApplyWindowData(oSvData, true);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Like the restoring constructor, but also takes the attached override and records the
		/// window as saved under sSaveKey.
		/// </summary>
		public EquityOptions(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				PopulateAccount();
				ApplyWindowData(oSvData, true);
				SetAsASavedWindow(sSaveKey, true);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Chains to the parameterless constructor, so grids and the instance count are handled
		/// before the account is chosen; an empty key leaves the default account selected.
		/// </summary>
		public EquityOptions(string sAccKey, bool bIsMdiChild):
			this( )
		{
			try
			{
				HandleInheritedParent(bIsMdiChild);
				if (!MainFrame.IsEmpty( sAccKey ))
				{
					PRI_sAccKey = sAccKey;
					PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId( sAccKey );
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The token is only stored here; FrmLoad copies it into the symbol box and processes it
		/// once the form loads.
		/// </summary>
		public EquityOptions(string sTokenText, string sAccKey, bool bIsMdiChild)
			: this()
		{
			try
			{
				HandleInheritedParent(bIsMdiChild);
				PRI_sSvTokenText = sTokenText;
				if (!MainFrame.IsEmpty( sAccKey ))
				{
					PRI_sAccKey = sAccKey;
					PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId( sAccKey );
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Only records the expiry for later use; nothing is looked up or selected at this point.
		/// </summary>
		public void SetExpiry(string sExpiryDate)
		{
			try
			{
				PRI_sSvExpiry = sExpiryDate;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Order matters: status bar panels and account controls are arranged before the switch
		/// control is created, and the option watcher is built on that switch, so the switch must
		/// exist and have a handle first.
		/// </summary>
		protected override void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				SetAttachedDetachedOverride(bAttached);
				LoadIcons();
				RefitAllBGs();
				AdjustStatusBar();
				AddMarketModeStatus();
				MoveAccount();
				SetInfoPanel();
				PRI_oTSwitch = new TSwitch(this);

				PRI_oTSwitch.Select();
				PRI_oTSwitch.Focus();
				// Windows' Form.Select creates the switch's handle, which the watchers send to; Mono's does not
				GC.KeepAlive(PRI_oTSwitch.Handle);

				PRI_oOptWatcher = new OptWatcher(PRI_oTSwitch, true);
				// Shrinks the grid header panel so it ends at the bottom edge of the exchange
				// combo.
				PRI_oPnlGrid.Height = PRI_oCbExchange.Bottom;

				PRI_oTbExpiry.AccessibleDefaultActionDescription = "Click to switch tabs";
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Reparents the base account combo and label into the grid panel and right-aligns them 6
		/// pixels from its edge on the symbol label's row. Both are anchored top-right so they
		/// follow resizing.
		/// </summary>
		protected override void MoveAccount()
		{
			try
			{
				base.MoveAccount();
				
				PRI_oPnlGrid.Controls.Add(PRI_oCbAccounts);
				PRI_oPnlGrid.Controls.Add(PRI_oLblAcc);
				PRI_oCbAccounts.Left = PRI_oPnlGrid.Width - PRI_oCbAccounts.Width - 6;
				PRI_oCbAccounts.Top = PRI_oLblUSymbol.Top;
				PRI_oLblAcc.Text = "Account";
				PRI_oLblAcc.Top = PRI_oLblUSymbol.Top;
				PRI_oLblAcc.Left = PRI_oCbAccounts.Left;
				
				PRI_oLblAcc.TextAlign = ContentAlignment.MiddleRight;
				PRI_oLblAcc.AutoSize = false;
				PRI_oLblAcc.Width = PRI_oCbAccounts.Width - 4;
				PRI_oLblAcc.Height = PRI_oCbAccounts.Height;
				
				PRI_oCbAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				PRI_oLblAcc.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				
				// The label is brought to front last, so it ends up above the combo in z-order.
				PRI_oCbAccounts.BringToFront();
				PRI_oLblAcc.BringToFront();
				PRI_oLblDesc.Visible = false;	
				
				// HideAccountId reads Items[0] to update the check mark, so this item must stay
				// first in the menu.
				PRI_oMnuGrid.Items.Insert(0, new ToolStripMenuItem("Hide Account Id", null,
				                                                  new System.EventHandler(MnuHideAccIdClick)));
				PRI_oMnuGrid.Items.Insert(1, new ToolStripSeparator( ));
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Passes the opposite of the current check state, so each click toggles between hidden and
		/// shown.
		/// </summary>
		private void MnuHideAccIdClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ToolStripMenuItem oItem = oSender as ToolStripMenuItem;
				HideAccountId(!oItem.Checked);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Keeps the menu check, the PRI_bHideAccId flag and the visibility of the combo and label
		/// in step. For example, true checks the item and hides both controls.
		/// </summary>
		private void HideAccountId(bool bHide)
		{
			try
			{
				ToolStripMenuItem oItem = PRI_oMnuGrid.Items[0] as ToolStripMenuItem;
				if (oItem != null)
				{
					oItem.Checked = bHide;
				}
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
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lets the base add the market-mode item, then hides it when the global option turns off
		/// market mode for options windows.
		/// </summary>
		protected override void AddMarketModeStatus( )
		{
			try
			{
				base.AddMarketModeStatus( );
				if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
				{
					PRI_oTsMode.Visible = false;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Events are wired first, and the column count is captured before the base initialization,
		/// so it reflects the grid as built or restored.
		/// </summary>
		protected override void CommonInit()
		{
			try
			{
				InitEvents();
				
				PRI_iTotalCol = PRI_oGrid.Columns.Count;

				// Init base functionality
				base.CommonInit();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Options grid layout always comes from the saved data; the underlying grid falls back to
		/// defaults when the saved record has none. For an unclosed window, the full trading
		/// context is restored (token, expiry, product, exchange, option style, user tag, window
		/// number). For a template, only account and order defaults are taken. Order type,
		/// confirmation, separators, collapse and account-id hiding apply in both cases.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				SvOpBData oSvBoard = (SvOpBData)oSvData[SvWindowDataPos.ExtendedData];
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);

				PRI_oGrid.InitGrid((SvGridData)oSvBoard[SvOpBDataPos.OptionsGrid], oSvData);
				
				if (oSvBoard[SvOpBDataPos.UnderlyingGrid] != null)
				{
					PRI_oGdU.InitGrid((SvGridData)oSvBoard[SvOpBDataPos.UnderlyingGrid], oSvData);
				} else
				{
					InitGridU();
				}

				if (oSvBoard[SvOpBDataPos.ParamsVisible] != null && ((bool)oSvBoard[SvOpBDataPos.ParamsVisible]))
				{
					
					PRI_bSvOrderParamsVisible = true;
				}
				if (bIsUnclosedWindow)
				{
					

					// Raises the shared count to the saved one and never lowers it: for example,
					// with the counter at 2 and a saved 5 it becomes 5, so the next new window is
					// numbered 6.
					if (oSvBoard[SvOpBDataPos.InstanceCount] != null && PUB_iInstanceCount < (int)oSvBoard[SvOpBDataPos.InstanceCount])
						PUB_iInstanceCount = (int)oSvBoard[SvOpBDataPos.InstanceCount];

					// Older saved data may lack a window count, so it is parsed from the saved
					// title text instead.
					if (oSvData[SvWindowDataPos.WindowCount] != null)
						SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
					else
						SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

					if (oSvBoard[SvOpBDataPos.Account] != null)
					{
						PRI_sAccKey = oSvBoard[SvOpBDataPos.Account] as string;

						// An account that is no longer in the store, or is inactive, is discarded
						// so the default account stays selected.
						if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive( PRI_sAccKey ))
							PRI_sAccKey = null;
						else
							PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId( PRI_sAccKey );
					}

					if (oSvBoard[SvOpBDataPos.OrderSize] != null)
					{
						// The saved size may be a boxed int or decimal; unboxing requires the
						// exact type, so a boxed int cast straight to decimal would throw.
						if (oSvBoard[SvOpBDataPos.OrderSize] is int)
							PRI_oNmQty.Value = (int)oSvBoard[SvOpBDataPos.OrderSize];
						else
							PRI_oNmQty.Value = (decimal)(oSvBoard[SvOpBDataPos.OrderSize]);
					}

					if (oSvBoard[SvOpBDataPos.OrderDuration] != null)
					{
						PRI_sSvDuration = (string)oSvBoard[SvOpBDataPos.OrderDuration];
					}

					if (oSvBoard[SvOpBDataPos.TokenText] != null)
					{
						PRI_sSvTokenText = (string)oSvBoard[SvOpBDataPos.TokenText];
					}
					if (oSvBoard[SvOpBDataPos.Expiry] != null)
					{
						PRI_sSvExpiry = (string)oSvBoard[SvOpBDataPos.Expiry];
					}
					if (oSvBoard[SvOpBDataPos.Product] != null)
					{
						PRI_sSvProduct = (string)oSvBoard[SvOpBDataPos.Product];
					}
					if (oSvBoard[SvOpBDataPos.UseShowMaxQty] != null)
					{
						PRI_bSvUseMaxShow = (bool)oSvBoard[SvOpBDataPos.UseShowMaxQty];
					}
					if (oSvBoard[SvOpBDataPos.ShowMaxQty] != null)
					{
						PRI_mSvUseMaxShow = (decimal)oSvBoard[SvOpBDataPos.ShowMaxQty];
					}
					if (oSvBoard[SvOpBDataPos.UExchange] != null)
					{
						PRI_sSvUExchange = (string)oSvBoard[SvOpBDataPos.UExchange];
					}
					if (oSvBoard[SvOpBDataPos.EuropeanSelected] != null)
					{
						PRI_bSvEuropean = (bool)oSvBoard[SvOpBDataPos.EuropeanSelected];
					}
					if (oSvBoard[SvOpBDataPos.UserTagEnabled] != null)
					{
						PRI_oChkUserTag.Checked = (bool)oSvBoard[SvOpBDataPos.UserTagEnabled];
					}
					if (oSvBoard[SvOpBDataPos.UserTag] != null)
					{
						PRI_oCbUserTag.Text = (string)oSvBoard[SvOpBDataPos.UserTag];
					}

				}
				else
				{
					if (oSvBoard[SvOpBDataPos.Account] != null)
					{
						PRI_sAccKey = oSvBoard[SvOpBDataPos.Account] as string;
						if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive( PRI_sAccKey ))
							PRI_sAccKey = null;
						else
							PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId( PRI_sAccKey );
					}
					if (oSvBoard[SvOpBDataPos.OrderSize] != null)
					{
						if (oSvBoard[SvOpBDataPos.OrderSize] is int)
							PRI_oNmQty.Value = (int)oSvBoard[SvOpBDataPos.OrderSize];
						else
							PRI_oNmQty.Value = (decimal)(oSvBoard[SvOpBDataPos.OrderSize]);
					}
					if (oSvBoard[SvOpBDataPos.OrderDuration] != null)
					{
						PRI_sSvDuration = (string)oSvBoard[SvOpBDataPos.OrderDuration];
					}
					if (oSvBoard[SvOpBDataPos.UseShowMaxQty] != null)
					{
						PRI_bSvUseMaxShow = (bool)oSvBoard[SvOpBDataPos.UseShowMaxQty];
					}
					if (oSvBoard[SvOpBDataPos.ShowMaxQty] != null)
					{
						PRI_mSvUseMaxShow = (decimal)oSvBoard[SvOpBDataPos.ShowMaxQty];
					}
				}
				if (oSvBoard[SvOpBDataPos.MarketRadio] != null)
				{
					PRI_oRdMarket.Checked = (bool)oSvBoard[SvOpBDataPos.MarketRadio];
				}

				if (oSvBoard[SvOpBDataPos.LimitRadio] != null)
				{
					PRI_oRdLimit.Checked = (bool)oSvBoard[SvOpBDataPos.LimitRadio];
				}

				if (oSvBoard[SvOpBDataPos.ConfirmOrder] != null)
				{
					PRI_oChkOrderConfirm.Checked = (bool)oSvBoard[SvOpBDataPos.ConfirmOrder];
				}
				if (oSvBoard[SvOpBDataPos.VolumeSeparators] != null)
				{
					PRI_bSeparators = (bool)oSvBoard[SvOpBDataPos.VolumeSeparators];
					PRI_oMnuShowSepVol.Checked = PRI_bSeparators;
				}
				
				// Only sets the collapsed flag to true; a false or missing value leaves it
				// unchanged.
				if (oSvBoard[SvOpBDataPos.Collapsed] != null && (bool)oSvBoard[SvOpBDataPos.Collapsed])
				{
					PRI_bSvCollapsed = true;
				}
				// Only stored here; FrmLoad applies it after CommonInit, once the menu item
				// exists.
				if (oSvBoard[SvOpBDataPos.HideAccId] != null)
				{
					PRI_bSvHideAccId = (bool)oSvBoard[SvOpBDataPos.HideAccId];
				}
				SetWindowParams(oSvData);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				CommonInit();
				// Compares the user type against the string "3" and relabels the dashboard menu
				// item when it matches.
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					PRI_oMnuIBDash.Text = "Trader Dashboard";
				}
				if (PRI_bSvHideAccId)
				{
					HideAccountId(true);
				}
				PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
				PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.Suggest;
				PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
				PRI_oTxtSymbol.AutoCompleteCustomSource = MarketDataStore.GetSuggestions();
				// The underlying notifier is created before being registered, so the market store
				// can deliver underlying updates through it separately from this form.
				PRI_oUNotifier = new UnderlyingNotifier( this );

				AppMain.PUB_oAccountStore.AddToNotifyList(this);
				AppMain.PUB_oMarketStore.AddToNotifyList(this);
				AppMain.PUB_oMarketStore.AddToOptNotifyList(this);
				AppMain.PUB_oMarketStore.AddToNotifyList(PRI_oUNotifier);
				AppMain.PUB_oExchangeStore.AddToNotifyList(this);
				// Starts with an empty underlying row before any symbol is processed.
				ClearUnderlyingRow(true);
				// Column indexes are resolved after the underlying grid has been built or
				// restored, because they depend on its column names.
				MarkAccess();
				// A token from a constructor or saved data is processed once and then cleared;
				// otherwise the symbol box gets focus for typing.
				if (PRI_sSvTokenText != null)
				{
					PRI_oTxtSymbol.Text = PRI_sSvTokenText;
					PRI_oTxtSymbol.Tag = PRI_sSvTokenText;
					ProcessToken(PRI_sSvTokenText, true);
					PRI_sSvTokenText = null;
				}
				else
				{
					PRI_oTxtSymbol.Select( );
					PRI_oTxtSymbol.Focus( );
				}
				// Posted to the message queue, so the grid bitmap is set after the current load
				// processing finishes.
				this.BeginInvoke(new Action(SetGridBitmap));
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MarkAccess()
		{
			try
			{
				// Each index is resolved by column name, so renamed or removed columns change
				// which cells later updates address.
				GDHLASTPRICE= PRI_oGdU.Columns.IndexOf("Last Price");
				GDHLASTSIZE = PRI_oGdU.Columns.IndexOf("Last Volume");
				GDHNETCHANGE= PRI_oGdU.Columns.IndexOf("Net Change");
				GDHPCCHANGE= PRI_oGdU.Columns.IndexOf("Percent Change");
				GDHTICKCHANGE= PRI_oGdU.Columns.IndexOf("Net Tick Change");
				GDHTOTALVOL= PRI_oGdU.Columns.IndexOf("Volume");

			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Force the rebinding of the autocomplete data. This is done to circumvent a
		/// bug in the .NET framework whereby SHLAutoComplete tries to release the
		/// StringSource.Enumerator but fails. This only is likely to occur when the
		/// StringSource items are changed.
		/// </summary>
		private void ForceAutoCompleteBind(TextBox textBox)
		{
			// No try/catch here, unlike the other methods, so a missing private field or method
			// makes the reflection calls throw to the caller. The control is created first so that
			// a handle exists for Bind.
			if (textBox!= null)
			{
				//Proceed only if the AutoCompleteSource is set to either CustomSource or
				//the AutoCompleteStringCollection... AND the StringSource already has an enumerator
				//which could cause the rebinding problems or unexpected behaviour. 
				//We do not want to force a binding if there is no stringsource.
				textBox.CreateControl();
				//So we need to query the CustomSource of the textbox, and then force a rebind.
				string[] acSource = textBox.AutoCompleteCustomSource.Cast<string>().ToArray();
				
				//Get the hidden private StringSource from the TextBox to see if it
				//has anything stored.
				FieldInfo fieldInfo =
						typeof(TextBox).GetField("stringSource", BindingFlags.NonPublic | BindingFlags.Instance);
				
				//First we check to see if we already have a string source for this textbox
				object stringSource = fieldInfo.GetValue(textBox);

				//If there is no stringsource bound then we create one and call bind.
				if (stringSource == null && acSource.Length>0)
				{
					//Create the new StringSource and fill it
					stringSource = Activator.CreateInstance(fieldInfo.FieldType, new object[] { acSource });
					//Set the new String Source using the FieldInfo
					fieldInfo.SetValue(textBox, stringSource);
					//Call the same method which is called from inside .NET framework
					MethodInfo methodInfo = stringSource.GetType().GetMethod("Bind");
					methodInfo.Invoke(stringSource,
						new object[] { new HandleRef(textBox, textBox.Handle), textBox.AutoCompleteMode });
					// A freshly bound source needs no release, so the method stops here.
					return;
				}
				if (stringSource != null)
				{
					//We force the current string source to release itself
					MethodInfo methodInfo = stringSource.GetType().GetMethod("ReleaseAutoComplete");
					// After the release, the field is null, so the recursive call takes the create
					// branch exactly once; with no suggestions the box stays unbound.
					methodInfo.Invoke(stringSource, null);

					//Set the string source back to null to make sure it is rebound
					fieldInfo.SetValue(textBox, null);

					//Forcejust in case there is no source yet...
					if (acSource.Length > 0)
						ForceAutoCompleteBind(textBox);
				}
			}
		}

		/// <summary>
		/// Adds an owner-drawn mode panel right after the DivAbs panel. When market mode is hidden
		/// for options, it zeroes the widths of this panel and the one right after it; otherwise it
		/// widens the LED area by the panel's width.
		/// </summary>
		private void AdjustStatusBar()
		{
			try
			{
				PRI_oSbpMode = new StatusBarPanel();
				PRI_oSbpMode.Alignment = HorizontalAlignment.Center;
				PRI_oSbpMode.BorderStyle = StatusBarPanelBorderStyle.None;
				PRI_oSbpMode.Style = StatusBarPanelStyle.OwnerDraw;				
				PRI_oSbpMode.MinWidth = 0;
				PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(DivAbs) + 1, PRI_oSbpMode);
				AddDividerToPanel(PRI_oSbpMode);
				if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
				{
					PRI_oSbpMode.Width = 0;
					PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 0;
				}
				else
				{
					PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}
}
