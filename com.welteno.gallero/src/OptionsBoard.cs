/*
 * Runs a futures options board window that pairs an options grid with an underlying-instrument
 * grid, plus controls for exchange, product, expiry and order entry. Each constructor builds the
 * controls and account list first, then either restores saved window data through ApplyWindowData
 * or builds default grids, layout and colours. When the form loads, FrmLoad resolves column
 * positions, subscribes the form and a separate underlying notifier to the account, market and
 * exchange stores, and requests exchanges. A public static counter numbers the windows and is
 * shared by every instance. Most methods catch any exception and send it to the common log instead
 * of passing it on.
 */
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using System.Xml.Serialization;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.welteno.gallero;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Printing;
using Xceed.Grid.Serialization;
using Xceed.UI;
using Xceed.Utils.Data;
using System.Reflection;

namespace com.welteno.gallero
{
	[Serializable]
	public partial class OptionsBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
	{
		public override string GetWindowName()
		{
			return "Future Options";
		}

		/// <summary>
		/// Builds the state that all instances share. The runtime runs this before any instance
		/// field initialiser, so PRI_oExpiries can use PRI_oDateFormater as its comparer. If a step
		/// throws, the exception is logged and the static fields after it keep their default
		/// values.
		/// </summary>
		static OptionsBoard()
		{
			OptionsBoard.PRI_oDescCompare = new DescComparer();
			try
			{
				// Two patterns are given. The second keeps the day digits as literal zeros, so a
				// value with no day can be handled as well as a full date.
				OptionsBoard.PRI_oDateFormater = new DateFormatter(new string[]
				{
					"yyyyMMdd",
					"yyyyMM00"
				});
				OptionsBoard.PRI_oTxtFormat = new StringFormat();
				OptionsBoard.PRI_oTxtFormat.Alignment = StringAlignment.Center;
				OptionsBoard.PRI_oTxtFormat.LineAlignment = StringAlignment.Center;
				// Two Firebrick shades at brightness factors 0.25 and 0.6, shared by every board.
				OptionsBoard.PRI_oGdCol1 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.25);
				OptionsBoard.PRI_oGdCol2 = RGBHSL.ModifyBrightness(Color.Firebrick, 0.6);
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Setup shared by all constructors. The second last-price colour is the configured one
		/// shifted by a brightness factor of 0.05. MoveAccount must run here because it inserts the
		/// Hide Account Id menu item at index 0, which HideAccountId later reads back by position.
		/// </summary>
		protected override void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				this.PRI_oLastCol1 = AppMain.PUB_oGlobalOptions.LastPriceColor;
				// Both colours are read once at construction, so later changes to the global
				// last-price colour do not reach an open board.
				this.PRI_oLastCol2 = RGBHSL.ModifyBrightness(AppMain.PUB_oGlobalOptions.LastPriceColor, 0.05);
				this.SetAttachedDetachedOverride(bAttached);
				this.LoadIcons();
				this.RefitAllBGs();
				this.AdjustStatusBar();
				this.AddMarketModeStatus();
				this.MoveAccount();
				this.SetInfoPanel();
				this.PRI_oTbExpiry.AccessibleDefaultActionDescription = "Click to switch tabs";
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// If a stored model exists for this form type, it is applied as a template
		/// (bIsUnclosedWindow false). Otherwise the grids, parent and colours get their defaults.
		/// The instance counter is then incremented and shown as this window's number. If an
		/// earlier step throws, control jumps to the catch, so the count is not bumped.
		/// </summary>
		public OptionsBoard()
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(default(bool?));
				this.PopulateAccount();
				SvWindowData windowModel = AppMain.GetWindowModel(((object)this).GetType());
				if (windowModel != null)
				{
					this.ApplyWindowData(windowModel, false);
				}
				else
				{
					this.InitGrid();
					this.InitGridU();
					this.SetDefaultParent();
					this.SetDefaultColors(this.PRI_oGdOptions);
				}
				OptionsBoard.PUB_iInstanceCount++;
				this.SetWindowCount(OptionsBoard.PUB_iInstanceCount.ToString());
				this.SetWindowText();
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Same sequence as the parameterless constructor, except the attached flag goes to
		/// CommonConstructorItems instead of null.
		/// </summary>
		public OptionsBoard(bool bAttached)
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(bAttached);
				this.PopulateAccount();
				SvWindowData windowModel = AppMain.GetWindowModel(((object)this).GetType());
				if (windowModel != null)
				{
					this.ApplyWindowData(windowModel, false);
				}
				else
				{
					this.InitGrid();
					this.InitGridU();
					this.SetDefaultParent();
					this.SetDefaultColors(this.PRI_oGdOptions);
				}
				OptionsBoard.PUB_iInstanceCount++;
				this.SetWindowCount(OptionsBoard.PUB_iInstanceCount.ToString());
				this.SetWindowText();
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Chains to this(), so all default setup, including the instance count, runs before the
		/// parenting and account selection here.
		/// </summary>
		public OptionsBoard(string sAccKey, bool bIsMdiChild) : this()
		{
			try
			{
				this.HandleInheritedParent(bIsMdiChild);
				// An empty key leaves whatever account PopulateAccount or the window model
				// selected. A key given here is not checked against the account store, unlike in
				// ApplyWindowData.
				if (!MainFrame.IsEmpty(sAccKey))
				{
					this.PRI_sAccKey = sAccKey;
					this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Restores a previously open window (bIsUnclosedWindow true). It does not increment
		/// PUB_iInstanceCount; ApplyWindowData instead raises the counter to the saved value and
		/// restores the saved window number.
		/// </summary>
		public OptionsBoard(SvWindowData oSvData)
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(default(bool?));
				this.PopulateAccount();
				this.ApplyWindowData(oSvData, true);
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Same as the single-argument restore constructor, but also passes the attached flag and
		/// registers the window under sSaveKey as a saved window.
		/// </summary>
		public OptionsBoard(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				this.InitializeComponent();
				this.CommonConstructorItems(bAttached);
				this.PopulateAccount();
				this.ApplyWindowData(oSvData, true);
				this.SetAsASavedWindow(sSaveKey, true);
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Runs from FrmLoad. The options grid's column count is captured after InitEvents and
		/// before the base initialisation.
		/// </summary>
		protected override void CommonInit()
		{
			try
			{
				this.InitEvents();
				this.PRI_iTotalCol = this.PRI_oGdOptions.Columns.Count;
				base.CommonInit();
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Restores state from saved data. The extended-data slot must hold an SvOpBData; any other
		/// type throws and the rest of the restore is skipped and logged. Every optional slot is
		/// null-checked so data saved without that slot still loads. An unclosed window also
		/// restores its window number, exchange, product, expiry and user tag. A template restore
		/// takes only account, order size, duration and max-show settings, plus the settings shared
		/// by both paths below.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				SvOpBData svOpBData = (SvOpBData)oSvData[SvWindowDataPos.ExtendedData];
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);
				this.PRI_oGdOptions.InitGrid((SvGridData)svOpBData[SvOpBDataPos.OptionsGrid], oSvData);
				// Saved data with no underlying grid gets a freshly built default one.
				if (svOpBData[SvOpBDataPos.UnderlyingGrid] != null)
				{
					this.PRI_oGdU.InitGrid((SvGridData)svOpBData[SvOpBDataPos.UnderlyingGrid], oSvData);
				}
				else
				{
					this.InitGridU();
				}
				// Only a stored true is applied; a stored false leaves the current value.
				if (svOpBData[SvOpBDataPos.ParamsVisible] != null && (bool)svOpBData[SvOpBDataPos.ParamsVisible])
				{
					this.PRI_bSvOrderParamsVisible = true;
				}
				if (bIsUnclosedWindow)
				{
					// The counter is raised but never lowered. For example, counter 2 with a saved
					// 5 becomes 5, while counter 7 with a saved 5 stays 7, so windows opened later
					// get numbers above the restored ones.
					if (svOpBData[SvOpBDataPos.InstanceCount] != null && OptionsBoard.PUB_iInstanceCount < (int)svOpBData[SvOpBDataPos.InstanceCount])
					{
						OptionsBoard.PUB_iInstanceCount = (int)svOpBData[SvOpBDataPos.InstanceCount];
					}
					if (oSvData[SvWindowDataPos.WindowCount] != null)
					{
						this.SetWindowCount(oSvData[SvWindowDataPos.WindowCount].ToString());
					}
					else
					{
						// With no stored count, the number is recovered from the saved window
						// title.
						this.SetWindowCount(base.ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));
					}
					if (svOpBData[SvOpBDataPos.Account] != null)
					{
						// An account that is no longer in the store, or is inactive, is dropped to
						// null and no account is selected.
						this.PRI_sAccKey = (string)(svOpBData[SvOpBDataPos.Account] as string);
						if (!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(this.PRI_sAccKey))
						{
							this.PRI_sAccKey = null;
						}
						else
						{
							this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(this.PRI_sAccKey);
						}
					}
					if (svOpBData[SvOpBDataPos.OrderSize] != null)
					{
						// Order size can be boxed as an int or a decimal. Unboxing needs the exact
						// type, so an int is unboxed as int before conversion; casting a boxed 5
						// straight to decimal would throw InvalidCastException.
						if (svOpBData[SvOpBDataPos.OrderSize] is int)
						{
							this.PRI_oNmQty.Value = (decimal)((int)svOpBData[SvOpBDataPos.OrderSize]);
						}
						else
						{
							this.PRI_oNmQty.Value = (decimal)svOpBData[SvOpBDataPos.OrderSize];
						}
					}
					if (svOpBData[SvOpBDataPos.OrderDuration] != null)
					{
						// Duration, exchange, product and expiry are kept in the PRI_sSv fields;
						// the combos are not set here.
						this.PRI_sSvDuration = (string)svOpBData[SvOpBDataPos.OrderDuration];
					}
					if (svOpBData[SvOpBDataPos.Exchange] != null)
					{
						this.PRI_sSvExchange = (string)svOpBData[SvOpBDataPos.Exchange];
					}
					if (svOpBData[SvOpBDataPos.Product] != null)
					{
						this.PRI_sSvProduct = (string)svOpBData[SvOpBDataPos.Product];
					}
					if (svOpBData[SvOpBDataPos.Expiry] != null)
					{
						this.PRI_sSvExpiry = (string)svOpBData[SvOpBDataPos.Expiry];
					}
					if (svOpBData[SvOpBDataPos.UseShowMaxQty] != null)
					{
						this.PRI_bSvUseMaxShow = (bool)svOpBData[SvOpBDataPos.UseShowMaxQty];
					}
					if (svOpBData[SvOpBDataPos.ShowMaxQty] != null)
					{
						this.PRI_mSvUseMaxShow = (decimal)svOpBData[SvOpBDataPos.ShowMaxQty];
					}
					if (svOpBData[SvOpBDataPos.UserTagEnabled] != null)
					{
						this.PRI_oChkUserTag.Checked = (bool)svOpBData[SvOpBDataPos.UserTagEnabled];
					}
					if (svOpBData[SvOpBDataPos.UserTag] != null)
					{
						this.PRI_oCbUserTag.Text = (string)svOpBData[SvOpBDataPos.UserTag];
					}
				}
				else
				{
					// Template restore: the same account and order fields as above, without
					// exchange, product, expiry, window number or user tag.
					if (svOpBData[SvOpBDataPos.Account] != null)
					{
						this.PRI_sAccKey = (string)(svOpBData[SvOpBDataPos.Account] as string);
						if (!AppMain.PUB_oAccountStore.Contains(this.PRI_sAccKey) || AppMain.PUB_oAccountStore.IsInactive(this.PRI_sAccKey))
						{
							this.PRI_sAccKey = null;
						}
						else
						{
							this.PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(this.PRI_sAccKey);
						}
					}
					if (svOpBData[SvOpBDataPos.OrderSize] != null)
					{
						if (svOpBData[SvOpBDataPos.OrderSize] is int)
						{
							this.PRI_oNmQty.Value = (decimal)((int)svOpBData[SvOpBDataPos.OrderSize]);
						}
						else
						{
							this.PRI_oNmQty.Value = (decimal)svOpBData[SvOpBDataPos.OrderSize];
						}
					}
					if (svOpBData[SvOpBDataPos.OrderDuration] != null)
					{
						this.PRI_sSvDuration = (string)svOpBData[SvOpBDataPos.OrderDuration];
					}
					if (svOpBData[SvOpBDataPos.UseShowMaxQty] != null)
					{
						this.PRI_bSvUseMaxShow = (bool)svOpBData[SvOpBDataPos.UseShowMaxQty];
					}
					if (svOpBData[SvOpBDataPos.ShowMaxQty] != null)
					{
						this.PRI_mSvUseMaxShow = (decimal)svOpBData[SvOpBDataPos.ShowMaxQty];
					}
				}
				// The settings from here on apply to both restore paths.
				if (svOpBData[SvOpBDataPos.Descending] != null)
				{
					this.PRI_bDescending = (bool)svOpBData[SvOpBDataPos.Descending];
				}
				if (svOpBData[SvOpBDataPos.MarketRadio] != null)
				{
					this.PRI_oRdMarket.Checked = (bool)svOpBData[SvOpBDataPos.MarketRadio];
				}
				if (svOpBData[SvOpBDataPos.LimitRadio] != null)
				{
					this.PRI_oRdLimit.Checked = (bool)svOpBData[SvOpBDataPos.LimitRadio];
				}
				if (svOpBData[SvOpBDataPos.ConfirmOrder] != null)
				{
					this.PRI_oChkOrderConfirm.Checked = (bool)svOpBData[SvOpBDataPos.ConfirmOrder];
				}
				if (svOpBData[SvOpBDataPos.VolumeSeparators] != null)
				{
					this.PRI_bSeparators = (bool)svOpBData[SvOpBDataPos.VolumeSeparators];
					// Keeps the menu check in step with the restored separator flag.
					this.PRI_oMnuShowSepVol.Checked = this.PRI_bSeparators;
				}
				if (svOpBData[SvOpBDataPos.Collapsed] != null && (bool)svOpBData[SvOpBDataPos.Collapsed])
				{
					this.PRI_bSvCollapsed = true;
				}
				if (svOpBData[SvOpBDataPos.HideAccId] != null)
				{
					this.PRI_bSvHideAccId = (bool)svOpBData[SvOpBDataPos.HideAccId];
				}
				// Window parameters are applied after all board-specific state is in place.
				base.SetWindowParams(oSvData);
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Load-time setup. Column indexes are resolved and the underlying notifier is created
		/// before the form and notifier join the store notify lists.
		/// </summary>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				this.CommonInit();
				// 3.ToString() is "3", so the menu text changes only for that user type string.
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					this.PRI_oMnuIBDash.Text = "Trader Dashboard";
				}
				if (this.PRI_bSvHideAccId)
				{
					this.HideAccountId(true);
				}
				this.PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(this.OnSymbolSearch);
				this.PRI_oUNotifier = new OptionsBoard.UnderlyingNotifier(this);
				this.MarkAccess();
				AppMain.PUB_oAccountStore.AddToNotifyList(this);
				AppMain.PUB_oMarketStore.AddToNotifyList(this);
				// The underlying notifier is registered with the market store separately from the
				// form itself.
				AppMain.PUB_oMarketStore.AddToNotifyList(this.PRI_oUNotifier);
				AppMain.PUB_oExchangeStore.AddToNotifyList(this);
				this.GetExchanges();
				// BeginInvoke queues SetGridBitmap on the form's message loop, so it runs after
				// this handler returns.
				base.BeginInvoke(new MethodInvoker(this.SetGridBitmap));
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Caches positions of underlying-grid columns by title. A missing title gives -1. The
		/// values are collection positions, so inserting columns before them afterwards, as
		/// UpgradeColumnsU does at positions 0 to 6, would leave them pointing at other columns.
		/// </summary>
		private void MarkAccess()
		{
			try
			{
				this.GDHOFFERPRICE = this.PRI_oGdU.Columns.IndexOf("Offer Price");
				this.GDHLASTPRICE = this.PRI_oGdU.Columns.IndexOf("Last Price");
				this.GDHLASTSIZE = this.PRI_oGdU.Columns.IndexOf("Last Volume");
				this.GDHNETCHANGE = this.PRI_oGdU.Columns.IndexOf("Net Change");
				this.GDHPCCHANGE = this.PRI_oGdU.Columns.IndexOf("Percent Change");
				this.GDHTICKCHANGE = this.PRI_oGdU.Columns.IndexOf("Net Tick Change");
				this.GDHTOTALVOL = this.PRI_oGdU.Columns.IndexOf("Volume");
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Hides the mode strip item when market mode is turned off for options.
		/// </summary>
		protected override void AddMarketModeStatus()
		{
			try
			{
				base.AddMarketModeStatus();
				if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
				{
					this.PRI_oTsMode.Visible = false;
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Moves the account combo and its label into the grid panel and right-anchors both. For
		/// example, a panel 400 wide with a combo 120 wide puts the combo at Left 274. The label
		/// covers the same rectangle less 4 pixels, with right-aligned text, and is brought to
		/// front after the combo. Its two menu insertions put Hide Account Id at index 0 and a
		/// separator at index 1.
		/// </summary>
		protected override void MoveAccount()
		{
			try
			{
				base.MoveAccount();
				this.PRI_oPnlGrid.Controls.Add(this.PRI_oCbAccounts);
				this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblAcc);
				this.PRI_oCbAccounts.Left = this.PRI_oPnlGrid.Width - this.PRI_oCbAccounts.Width - 6;
				this.PRI_oCbAccounts.Top = this.PRI_oCbExchange.Top;
				this.PRI_oLblAcc.Top = this.PRI_oCbAccounts.Top;
				this.PRI_oLblAcc.Left = this.PRI_oCbAccounts.Left;
				this.PRI_oLblAcc.TextAlign = ContentAlignment.MiddleRight;
				this.PRI_oLblAcc.AutoSize = false;
				this.PRI_oLblAcc.Width = this.PRI_oCbAccounts.Width - 4;
				this.PRI_oLblAcc.Height = this.PRI_oCbAccounts.Height;
				this.PRI_oLblAcc.Text = "Account";
				this.PRI_oCbAccounts.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
				this.PRI_oLblAcc.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
				this.PRI_oCbAccounts.BringToFront();
				this.PRI_oLblAcc.BringToFront();
				this.PRI_oLblDesc.Visible = false;
				this.PRI_oMnuGrid.Items.Insert(0, new ToolStripMenuItem("Hide Account Id", null, new EventHandler(this.MnuHideAccIdClick)));
				this.PRI_oMnuGrid.Items.Insert(1, new ToolStripSeparator());
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Passes the inverse of the item's current check, so each click toggles the state;
		/// HideAccountId then sets the check. A sender that is not a ToolStripMenuItem gives null
		/// and the failure is logged.
		/// </summary>
		private void MnuHideAccIdClick(object oSender, EventArgs oArgs)
		{
			try
			{
				ToolStripMenuItem toolStripMenuItem = oSender as ToolStripMenuItem;
				this.HideAccountId(!toolStripMenuItem.Checked);
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Relies on the Hide Account Id item being at index 0. If another kind of item is there,
		/// only the menu check is skipped. PRI_bHideAccId records the requested state.
		/// </summary>
		private void HideAccountId(bool bHide)
		{
			try
			{
				ToolStripItem toolStripItem = this.PRI_oMnuGrid.Items[0];
				ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
				if (toolStripMenuItem != null)
				{
					toolStripMenuItem.Checked = bHide;
				}
				this.PRI_bHideAccId = bHide;
				if (bHide)
				{
					this.PRI_oCbAccounts.Visible = false;
					this.PRI_oLblAcc.Visible = false;
				}
				else
				{
					// Showing again makes both the combo and the label visible.
					this.PRI_oCbAccounts.Visible = true;
					this.PRI_oLblAcc.Visible = true;
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Adds an owner-drawn mode panel right after the DivAbs panel; if DivAbs is not found,
		/// IndexOf gives -1 and the panel goes to index 0. With market mode off, both the mode
		/// panel and the panel after it get width 0. Otherwise the LED width grows by the mode
		/// panel's width, for example 40 plus 100 gives 140.
		/// </summary>
		private void AdjustStatusBar()
		{
			try
			{
				this.PRI_oSbpMode = new StatusBarPanel();
				this.PRI_oSbpMode.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.PRI_oSbpMode.BorderStyle = StatusBarPanelBorderStyle.None;
				this.PRI_oSbpMode.Style = StatusBarPanelStyle.OwnerDraw;
				this.PRI_oSbpMode.MinWidth = 0;
				this.PRI_oSbMain.Panels.Insert(this.PRI_oSbMain.Panels.IndexOf(this.DivAbs) + 1, this.PRI_oSbpMode);
				this.AddDividerToPanel(this.PRI_oSbpMode);
				if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
				{
					this.PRI_oSbpMode.Width = 0;
					this.PRI_oSbMain.Panels[this.PRI_oSbMain.Panels.IndexOf(this.PRI_oSbpMode) + 1].Width = 0;
				}
				else
				{
					this.PRI_iLEDWidth = this.PRI_iLEDWidthOrg + this.PRI_oSbpMode.Width;
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		/// <summary>
		/// Adds underlying-grid columns that a layout lacks, such as one saved before they existed.
		/// Each group is keyed on a single column, so if that column exists the whole group is
		/// assumed present. Most added columns are hidden by default.
		/// </summary>
		private void UpgradeColumnsU()
		{
			try
			{
				// Three hidden volume columns use decimal comparison for sorting.
				if (this.PRI_oGdU.Columns.IndexOf("Prev Day Volume") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Prev Day Volume");
					columnEx.Width = 80;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 86;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdU.Columns.Add(columnEx);
					columnEx = new ColumnEx("Volume Bought");
					columnEx.Width = 80;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 87;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdU.Columns.Add(columnEx);
					columnEx = new ColumnEx("Volume Sold");
					columnEx.Width = 80;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 88;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdU.Columns.Add(columnEx);
				}
				if (this.PRI_oGdU.Columns.IndexOf("Settlement Price") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Settlement Price");
					columnEx.HorizontalAlignment = (Xceed.Grid.HorizontalAlignment)2;
					columnEx.Tag = 50;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					this.PRI_oGdU.Columns.Add(columnEx);
				}
				if (this.PRI_oGdU.Columns.IndexOf("VWAP") == -1)
				{
					ColumnEx columnEx = new ColumnEx("VWAP");
					columnEx.Width = 62;
					columnEx.HorizontalAlignment = (Xceed.Grid.HorizontalAlignment)2;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 64;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdU.Columns.Add(columnEx);
					columnEx = new ColumnEx("VWAP Long");
					columnEx.Width = 110;
					columnEx.HorizontalAlignment = (Xceed.Grid.HorizontalAlignment)2;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 115;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdU.Columns.Add(columnEx);
				}
				if (this.PRI_oGdU.Columns.IndexOf("Net Tick Change") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Net Tick Change");
					columnEx.HorizontalAlignment = (Xceed.Grid.HorizontalAlignment)2;
					columnEx.Width = 54;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 100;
					columnEx.DataComparer = new CompareDecimal();
					// Net Tick Change goes right after Percent Change when that column exists, and
					// is appended to the end otherwise.
					int num = this.PRI_oGdU.Columns.IndexOf("Percent Change");
					if (num != -1)
					{
						this.PRI_oGdU.Columns.Insert(num + 1, columnEx);
						columnEx.VisibleIndex = num + 1;
					}
					else
					{
						this.PRI_oGdU.Columns.Add(columnEx);
					}
				}
				if (this.PRI_oGdU.Columns.IndexOf("Underlying Symbol") == -1)
				{
					// Starts at -1 so each pre-increment gives positions 0 to 6, placing these
					// seven identifier columns at the front in this order; VisibleIndex is kept
					// equal to the collection position.
					int num2 = -1;
					ColumnEx columnEx = new ColumnEx("Underlying Symbol");
					columnEx.Width = 106;
					columnEx.Tag = 1;
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Exchange");
					columnEx.Width = 58;
					columnEx.Tag = 0;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Product");
					columnEx.Width = 58;
					columnEx.Tag = 27;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.DataComparer = new CompareString();
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Underlying Description");
					columnEx.Width = 180;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 32;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Expiry");
					columnEx.Width = 70;
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Tag = 2;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Expiration Date");
					columnEx.Width = 70;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 116;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
					columnEx = new ColumnEx("Expiration Time");
					columnEx.Width = 70;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 76;
					this.PRI_oGdU.Columns.Insert(++num2, columnEx);
					columnEx.VisibleIndex = num2;
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				AppMain.PUB_oCommonFuns.addToLog(ex2);
			}
		}

		private IContainer components;

		private System.Windows.Forms.Label PRI_oLblScollMax;

		private PanelWithBorder PRI_oPnlGrid;

		private ComboBoxEx PRI_oCbExchange;

		private System.Windows.Forms.Label PRI_oLblExchange;

		private System.Windows.Forms.Label PRI_oLblProduct;

		private ComboBoxInc PRI_oCbProduct;

		private System.Windows.Forms.Panel PRI_oPnlOptionsBoard;

		private System.Windows.Forms.TabControl PRI_oTbExpiry;

		private System.Windows.Forms.Label PRI_oTxtExpiry;

		private ContextMenuStripEx PRI_oMnuGrid;

		private ToolStripMenuItem PRI_oMnuIBDash;

		private ToolStripMenuItem PRI_oMnuPositions;

		private ToolStripMenuItem PRI_oMnuSep16;

		private ToolStripMenuItem PRI_oMnuAO;

		private ToolStripMenuItem PRI_oMnuQB;

		private ToolStripMenuItem PRI_oMnuOB;

		private System.Windows.Forms.Panel PRI_oPnlUlying;

		private System.Windows.Forms.Button PRI_oBnSRight;

		private System.Windows.Forms.Button PRI_oBnSLeft;

		private PanelWithBorder PRI_oPnlHzScrollGd;

		private PanelWithBorder PRI_oGpDiv;

		private ToolStripSeparator PRI_oMnuSep21;

		private System.Windows.Forms.Panel PRI_oPnlSymbol;

		private AlphaText PRI_oTxtSymbol;

		private System.Windows.Forms.Label PRI_oLblDesc;

		private System.Windows.Forms.Label PRI_oLblUSymbol;

		private StatusBarPanel PRI_oSbpMode;

		private ToolStripSeparator PRI_oMnuSep51;

		private ToolStripMenuItem PRI_oMnuShowSepVol;

		private static DateFormatter PRI_oDateFormater;

		private static DescComparer PRI_oDescCompare;

		/// <summary>
		/// Shared by all boards and used for window numbering. The parameterless constructors
		/// increment it, and restored windows can raise it.
		/// </summary>
		public static int PUB_iInstanceCount;

		private GridEx PRI_oGdSel;

		/// <summary>
		/// Column values that separate the call side from the put side.
		/// </summary>
		private const string CALL = "Call";

		private const string PUT = "Put";

		private Point PRI_oPoint = Point.Empty;

		private GridEx PRI_oGdOptions = new GridEx();

		private GridEx PRI_oGdU = new GridEx();

		/// <summary>
		/// Call and put entries are kept in separate tables; the R dictionaries below map string
		/// keys to grid rows for each side.
		/// </summary>
		private Hashtable PRI_oCallOptions = new Hashtable(500);

		private Hashtable PRI_oPutOptions = new Hashtable(500);

		/// <summary>
		/// Strikes are kept in a sorted list.
		/// </summary>
		private SortedList PRI_oStrikes = new SortedList(500);

		private Dictionary<string, CellRow> PRI_oCallOptionsR = new Dictionary<string, CellRow>(500);

		private Dictionary<string, CellRow> PRI_oPutOptionsR = new Dictionary<string, CellRow>(500);

		private List<string> PRI_oModeOptions = new List<string>();

		/// <summary>
		/// Expiries are ordered by the shared date formatter, which the static constructor creates.
		/// </summary>
		private SortedList PRI_oExpiries = new SortedList((IComparer)OptionsBoard.PRI_oDateFormater);

		private SortedList PRI_oSubs = new SortedList();

		private Point PRI_oMouseLocation = Point.Empty;

		private SortedList PRI_oProducts = new SortedList();

		private int PRI_iLastIndex = -1;

		private int PRI_iNextIndex = -1;

		private double PRI_iLightFactor = 0.5;

		private string PRI_sMode = string.Empty;

		/// <summary>
		/// Requests of the order manager's request type.
		/// </summary>
		private List<com.prideren.omne.om.OMRequest> PRI_oRqs = new List<com.prideren.omne.om.OMRequest>();

		private string PRI_sExpiry;

		/// <summary>
		/// The separate market-store listener that FrmLoad creates and registers.
		/// </summary>
		private OptionsBoard.UnderlyingNotifier PRI_oUNotifier;

		/// <summary>
		/// Exchange, product and expiry saved with the window and restored by ApplyWindowData.
		/// </summary>
		private string PRI_sSvExchange;

		private string PRI_sSvProduct;

		private string PRI_sSvExpiry;

		private int PRI_iCallEnd;

		private int PRI_iPutStart;

		private CustomValueRow PRI_oRow;

		private bool PRI_bSMouseDown;

		private static Color PRI_oGdCol1;

		private static Color PRI_oGdCol2;

		/// <summary>
		/// Last-price colour and its slightly brighter variant, taken from global options at
		/// construction.
		/// </summary>
		private Color PRI_oLastCol1;

		private Color PRI_oLastCol2;

		private string PRI_sExchange;

		private string PRI_sSymbol;

		private string PRI_sUnderToken;

		/// <summary>
		/// Nullable, so an unset value is distinct from zero.
		/// </summary>
		private int? PRI_iUnderQDigits;

		private double[] PRI_dStrikes;

		private string PRI_sLastPrice;

		private string PRI_sLastProduct;

		private bool PRI_bSymRqSent;

		private bool PRI_bDescending;

		private OptionsBoard.LastLoc PRI_oLastLoc;

		private bool PRI_bBlink;

		private bool PRI_bBlinkOnOff;

		private static StringFormat PRI_oTxtFormat;

		private SymbolFinder PRI_oSymbolFinder = new SymbolFinder(true);

		private bool PRI_bTiedToTimer;

		private const string CLNT_MRV_OPT_EXP_DATE = "mrv_option_expiration_date";

		private const string CLNT_MRV_OPT_EXP_DATE_SHOW_TREE_KOI = "mrv_option_expiration_date_show_tree_koi";

		/// <summary>
		/// Column positions in the underlying grid filled by MarkAccess; each is -1 when its column
		/// is missing.
		/// </summary>
		private int GDHOFFERPRICE;

		private int GDHLASTPRICE;

		private int GDHLASTSIZE;

		private int GDHNETCHANGE;

		private int GDHPCCHANGE;

		private int GDHTICKCHANGE;

		private int GDHTOTALVOL;
	}
}
