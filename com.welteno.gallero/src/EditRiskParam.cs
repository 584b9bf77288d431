/*
 * Shows and edits risk parameters for an account and its products, using an account grid, a
 * product grid and a product tree. A static constructor builds shared lookup tables that map
 * parameter keys to integer ids or display labels. Each constructor calls SetCommonCtr first,
 * either takes account data from the caller or restores it from saved window data, and then fills
 * the account and commission lists. FrmLoad subscribes to the account and product stores and to
 * static product and entitlement events, and UnSubscribeOnClose removes those subscriptions. The
 * product tree is read on a thread-pool thread and added on the UI thread through BeginInvoke.
 * Logins whose user type is "3" get a read-only title and no admin menus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
	[Serializable]
	public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
	{
		private IContainer components;

		private ComboBoxEx PRI_oCbAccount;

		private Button PRI_oBnApply;

		private Button PRI_oBnCancel;

		private Button PRI_oBnOK;

		private Panel PRI_oPnlAccount;

		private PanelWithBorder PRI_oPnlControls;

		private Numeric PRI_oNmLimit;

		private Splitter PRI_oSprTreeView;

		private TreeView PRI_oTvProducts;

		private ToolBarButton PRI_oTbnSaveTemplate;

		private ToolBarButton PRI_oTbnRetrieveTemplate;

		private MenuItemEx PRI_oMnuSaveTemplate;

		private MenuItemEx PRI_oMnuRetrieveTemplate;

		private Panel PRI_oPnlProduct;

		private GridEx PRI_oGdAccount;

		private GridEx PRI_oGdProduct;

		private Numeric PRI_oNmFillRate;

		private Numeric PRI_oNmAccBal;

		private Splitter PRI_oSprAccount;

		private MenuItemEx PRI_oMnuSep5;

		private Numeric PRI_oNmQty;

		private LinkLabelEx PRI_oLblCommissions;

		private ComboBoxEx PRI_oCbCommStr;

		private Numeric PRI_oNmMul;

		private Numeric PRI_oNmThreshold;

		private Numeric PRI_oNmPc;

		private LinkLabelEx PRI_oLblArrow2;

		private PanelWithBorder panel1;

		private TabControl PRI_oTbParams;

		private TabPage PRI_oTbpFCMAdmin;

		private TabPage PRI_oTbpIBAdmin;

		private TabPage PRI_oTbpTrader;

		private LinkLabelEx PRI_oLblNote;

		private PanelWithBorder PRI_oPnlDisclaimer;

		private CheckBox PRI_oChkDoNotShow;

		private Button PRI_oBnAccept;

		private Label PRI_oLblDisclaimer;

		/// <summary>
		/// Key of the account being shown. SetWindowText uses it to build the title, and
		/// ApplyWindowData overwrites it only when restoring an unclosed window.
		/// </summary>
		private string PRI_sAccKey;

		/// <summary>
		/// Id passed to GetAccountsIB in SetAccounts, so it must be set before that call.
		/// </summary>
		private string PRI_sIBID;

		/// <summary>
		/// Set only in CommonInit, for user type "3". It makes CommonInit hide the admin menus and
		/// switch the grids to trader mode.
		/// </summary>
		private bool PRI_bTrader;

		private bool PRI_bPreferredWidth;

		private RiskAlgorithm PRI_oAlgorithm;

		private string PRI_sLastFirstCol;

		private CustomButton PRI_oBnHelp;

		private bool PRI_bALEnabled = true;

		/// <summary>
		/// Starts empty rather than null, so string checks on it need no null guard.
		/// </summary>
		private string PRI_sAccStatus = string.Empty;

		private List<string> PRI_oCached = new List<string>();

		/// <summary>
		/// Maps each account to the value from AppMain.GetAccountId. SetAccounts replaces the whole
		/// list, and the first constructor takes the caller's list.
		/// </summary>
		private SortedList<string, string> PRI_oAccData = new SortedList<string, string>();

		private Dictionary<string, CellRow> PRI_oTagList = new Dictionary<string, CellRow>();

		private Dictionary<string, string> PRI_oErrorTags = new Dictionary<string, string>();

		/// <summary>
		/// PRI_oFCMCriteria, PRI_oIBCriteria and PRI_oUsrCriteria are created with the form and
		/// live as long as it does. UnSubscribeOnClose clears their requests and closes each of
		/// them.
		/// </summary>
		private ALCriteria PRI_oFCMCriteria = new ALCriteria(false);

		private ALCriteria PRI_oIBCriteria = new ALCriteria(false);

		private ALCriteria PRI_oUsrCriteria = new ALCriteria(false);

		/// <summary>
		/// A value of -1 means no saved scroll position. ApplyWindowData replaces it only when the
		/// saved product grid data holds one.
		/// </summary>
		private int PRI_iSvScrollPos = -1;

		/// <summary>
		/// Static, so the value is shared by every instance of this window in the process.
		/// </summary>
		private static bool PRI_bDoNotShowDisclaimer;

		/// <summary>
		/// Ordered, so enumeration follows insertion order, unlike the Hashtable in
		/// PRI_oNodeMapField.
		/// </summary>
		public static OrderedDictionary PRI_oNodeMapAcc;

		public static Hashtable PRI_oNodeMapField;

		public static OrderedDictionary PRI_oNodeMapProd;

		/// <summary>
		/// One dialog shared by all instances. The static constructor limits it to .xml files and
		/// attaches OpenDialogFileOk once.
		/// </summary>
		public static OpenFileDialog PRI_oOpenFileDiag;

		/// <summary>
		/// Null unless a template window is open. UnSubscribeOnClose detaches its closed handler,
		/// closes it and sets this back to null.
		/// </summary>
		private ALCriteria PRI_oMultiCriteriaTemplate;

		private ToolStripControlHostEx PRI_oDiscHost;

		private ToolStripDropDown PRI_oDiscDp;

		private bool PRI_bSingleAccount;

		public override string GetWindowName()
		{
			try
			{
				// The user type is compared as a string, so the int 3 is turned into "3" before
				// the comparison.
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					return "View Risk Parameters";
				}
				return "Edit Risk Parameters";
			}
			catch
			{
				return "Edit Risk Parameters";
			}
		}

		/// <summary>
		/// Runs once per process, before the first instance is created. If an exception occurs, it
		/// is logged, and any map not yet assigned stays null for the rest of the process.
		/// </summary>
		static EditRiskParam()
		{
			try
			{
				PRI_oOpenFileDiag = new OpenFileDialog();
				PRI_oOpenFileDiag.Filter = "xml files (*.xml)|*.xml";
				PRI_oOpenFileDiag.RestoreDirectory = true;
				PRI_oOpenFileDiag.FileOk += new CancelEventHandler(OpenDialogFileOk);
				// Values are of mixed types: some entries hold an int id and others a display
				// string, so a reader must check the type of each value. Being a Hashtable, this
				// map keeps no key order.
				PRI_oNodeMapField = new Hashtable
				{
					{
						"Name",
						749
					},
					{
						"BuyLimit",
						54009
					},
					{
						"SellLimit",
						54035
					},
					{
						"LossLimit",
						54019
					},
					{
						"MaxQty",
						10105
					},
					{
						"MinAccountBalance",
						56968
					},
					{
						"NetOpenValueLimit",
						56988
					},
					{
						"MinMarginBalance",
						56976
					},
					{
						"BuyingPowerMultiplier",
						57016
					},
					{
						"PatternDayTraderThreshold",
						57017
					},
					{
						"BuyLongFactor",
						57018
					},
					{
						"SellShortFactor",
						57019
					},
					{
						"TotalExposure",
						57184
					},
					{
						"TotalProductExposure",
						57186
					},
					{
						"MarginPercentage",
						"Margin Percentage"
					},
					{
						"DefaultCommission",
						"Default Commission"
					},
					{
						"MinMarginRate",
						"Min Margin Rate"
					},
					{
						"MinSpreadMargin",
						"Min Spread Margin"
					},
					{
						"SpreadMarginPercentage",
						"Spread Margin Percentage"
					},
					{
						"AccountOptionMarginPercentage",
						"Account Option Margin Percentage"
					},
					{
						"MinOptionMargin",
						"Min Option Margin"
					},
					{
						"OvernightMarginPercentage",
						"Overnight Margin Percentage"
					},
					{
						"OvernightOptionMarginPercentage",
						"Overnight Option Margin Percentage"
					},
					{
						"OvernightSpreadMarginPercentage",
						"Overnight Spread Margin Percentage"
					},
					{
						"CommFillRate",
						56969
					},
					{
						"BuyLongMarginRate",
						57003
					},
					{
						"SellShortMarginRate",
						57004
					},
					{
						"BuyMarginPercentage",
						53190
					},
					{
						"SellMarginPercentage",
						53191
					},
					{
						"NoTradingFrom",
						"No Trading From (HH:mm:ss)"
					},
					{
						"NoTradingTo",
						"No Trading To (HH:mm:ss)"
					},
					{
						"UseMinAccountBalance",
						"Use Min Account Balance"
					},
					{
						"UseAccountLossLimit",
						"Use Account Loss Limit"
					},
					{
						"UseProductLossLimit",
						"Use Product Loss Limit"
					},
					{
						"PatternDayTraderInstantBuyingPowerUpdate",
						"Pattern Day Trader Instant Buying Power Update"
					},
					{
						"IgnoreProductQtyLimits",
						"Ignore Product Qty Limits"
					},
					{
						"AutoLiquidate",
						31035
					},
					{
						"AutoLiquidateCriteria",
						31036
					},
					{
						"AutoLiquidateThreshold",
						31037
					},
					{
						"AutoLiquidateMaxMinAccountBalance",
						31039
					},
					{
						"DisableOnAutoLiquidateFlag",
						31038
					},
					{
						"AutoLiquidateAt",
						31041
					},
					{
						"IgnoreOpenPNLWhenTrailing",
						31048
					},
					{
						"LiquidateOnlyOnAutoLiquidate",
						53565
					},
					{
						"LockOnAutoLiquidate",
						53571
					}
				};
				// Maps account-level parameter keys to the labels shown for them. Insertion order
				// is kept, so "BuyLimit" comes first and "LockOnAutoLiquidate" last when
				// enumerated.
				PRI_oNodeMapAcc = new OrderedDictionary
				{
					{
						"BuyLimit",
						"Buy Limit"
					},
					{
						"SellLimit",
						"Sell Limit"
					},
					{
						"LossLimit",
						"Loss Limit"
					},
					{
						"MaxQty",
						"Max Order Qty"
					},
					{
						"MinAccountBalance",
						"Min Account Balance"
					},
					{
						"NetOpenValueLimit",
						"Net Open Value Limit"
					},
					{
						"MinMarginBalance",
						"Min Margin Balance"
					},
					{
						"BuyingPowerMultiplier",
						"Buying Power Multiplier"
					},
					{
						"PatternDayTraderThreshold",
						"Pattern Day Trader Threshold"
					},
					{
						"BuyLongFactor",
						"Buy Long Factor"
					},
					{
						"SellShortFactor",
						"Sell Short Factor"
					},
					{
						"CumulativePositionLimit",
						"Cumulative Position Limit"
					},
					{
						"TotalExposure",
						"Total Exposure"
					},
					{
						"MarginPercentage",
						"Margin Percentage"
					},
					{
						"DefaultCommission",
						"Default Commission"
					},
					{
						"MinMarginRate",
						"Min Margin Rate"
					},
					{
						"MinSpreadMargin",
						"Min Spread Margin"
					},
					{
						"SpreadMarginPercentage",
						"Spread Margin Percentage"
					},
					{
						"AccountOptionMarginPercentage",
						"Account Option Margin Percentage"
					},
					{
						"MinOptionMargin",
						"Min Option Margin"
					},
					{
						"OvernightMarginPercentage",
						"Overnight Margin Percentage"
					},
					{
						"OvernightOptionMarginPercentage",
						"Overnight Option Margin Percentage"
					},
					{
						"OvernightSpreadMarginPercentage",
						"Overnight Spread Margin Percentage"
					},
					{
						"NoTradingFrom",
						"No Trading From (HH:mm:ss)"
					},
					{
						"NoTradingTo",
						"No Trading To (HH:mm:ss)"
					},
					{
						"UseMinAccountBalance",
						"Use Min Account Balance"
					},
					{
						"UseAccountLossLimit",
						"Use Account Loss Limit"
					},
					{
						"UseProductLossLimit",
						"Use Product Loss Limit"
					},
					{
						"PatternDayTraderInstantBuyingPowerUpdate",
						"Pattern Day Trader Instant Buying Power Update"
					},
					{
						"IgnoreProductQtyLimits",
						"Ignore Product Qty Limits"
					},
					{
						"AutoLiquidate",
						"Auto Liquidate"
					},
					{
						"AutoLiquidateCriteria",
						"Auto Liquidate Criteria"
					},
					{
						"AutoLiquidateThreshold",
						"Auto Liquidate Threshold"
					},
					{
						"AutoLiquidateMaxMinAccountBalance",
						"Auto Liquidate Max Min Account Balance"
					},
					{
						"DisableOnAutoLiquidateFlag",
						"Disable On Auto Liquidate Flag"
					},
					{
						"IgnoreOpenPNLWhenTrailing",
						"Ignore Open P&L When Trailing"
					},
					{
						"AutoLiquidateAt",
						"Auto Liquidate Time (HH:mm:ss)"
					},
					{
						"LiquidateOnlyOnAutoLiquidate",
						"Liquidate Only On Auto Liquidate"
					},
					{
						"LockOnAutoLiquidate",
						"Lock On Auto Liquidate"
					}
				};
				// Product-level counterpart of PRI_oNodeMapAcc. "Name", labelled "Product", is its
				// first entry.
				PRI_oNodeMapProd = new OrderedDictionary
				{
					{
						"Name",
						"Product"
					},
					{
						"BuyLimit",
						"Buy Limit"
					},
					{
						"SellLimit",
						"Sell Limit"
					},
					{
						"LossLimit",
						"Loss Limit"
					},
					{
						"MaxQty",
						"Max Order Qty"
					},
					{
						"CommFillRate",
						"Commission Fill Rate"
					},
					{
						"BuyLongMarginRate",
						"Buy Long Margin Rate"
					},
					{
						"SellShortMarginRate",
						"Sell Short Margin Rate"
					},
					{
						"BuyMarginPercentage",
						"Buy Margin Percentage"
					},
					{
						"SellMarginPercentage",
						"Sell Margin Percentage"
					},
					{
						"TotalProductExposure",
						"Total Product Exposure"
					},
					{
						"NoTradingFrom",
						"No Trading From (HH:mm:ss)"
					},
					{
						"NoTradingTo",
						"No Trading To (HH:mm:ss)"
					},
					{
						"AutoLiquidateAt",
						"Auto Liquidate Time (HH:mm:ss)"
					}
				};
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Opens a new window for a given account. PRI_sAccKey and PRI_sIBID are set before
		/// ApplyWindowData runs with bIsUnclosedWindow false, which leaves them unchanged. If no
		/// saved model exists for this type, the grids get their default set-up instead.
		/// </summary>
		public EditRiskParam(SortedList<string, string> oAccData, string sAccKey, string sIBID, bool bIsMdiChild)
		{
			try
			{
				SetCommonCtr();
				PRI_oAccData = oAccData;
				PRI_sAccKey = sAccKey;
				PRI_sIBID = sIBID;
				SvWindowData windowModel = AppMain.GetWindowModel(GetType());
				if (windowModel != null)
				{
					ApplyWindowData(windowModel, false);
				}
				else
				{
					InitGrid();
					SetDefaultParent();
				}
				PopulateAccount();
				PopulateCommStr();
				HandleInheritedParent(bIsMdiChild);
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Restores an unclosed window. ApplyWindowData(true) brings back PRI_sIBID and
		/// PRI_sAccKey, and SetAccounts must come after it because it reads PRI_sIBID to rebuild
		/// the account list.
		/// </summary>
		public EditRiskParam(SvWindowData oSvData)
		{
			try
			{
				SetCommonCtr();
				ApplyWindowData(oSvData, true);
				SetAccounts();
				PopulateAccount();
				PopulateCommStr();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Works like the restore constructor, but passes bAttached through to SetCommonCtr and
		/// marks the window as saved under sSaveKey before the accounts are rebuilt.
		/// </summary>
		public EditRiskParam(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				SetCommonCtr(bAttached);
				ApplyWindowData(oSvData, true);
				SetAsASavedWindow(sSaveKey, true);
				SetAccounts();
				PopulateAccount();
				PopulateCommStr();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Shared start of every constructor. InitializeComponent must run first because each later
		/// step touches controls it creates.
		/// </summary>
		private void SetCommonCtr(bool? bAttached = null)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				SetInfoPanel();
				// An empty tree lets the Nodes.Count guards in PopulateProduct and
				// PopulateProduct2 allow a later fill.
				PRI_oTvProducts.Nodes.Clear();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		protected override void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				base.CommonConstructorItems(bAttached);
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					// Trader logins lose the template menus and the product tree as soon as the
					// window is built.
					EnDisableAdminMenus(false);
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				// The extended data is cast without a type check. A wrong type throws, and the
				// catch logs it, which skips everything after this line, SetWindowParams included.
				SvEditRiskParamData svEditRiskParamData = (SvEditRiskParamData)oSvData[SvWindowDataPos.ExtendedData];
				PRI_oGdAccount.InitGrid((SvGridData)svEditRiskParamData[SvEditRiskParamDataPos.AccountGrid], oSvData);
				SvGridData svGridData = (SvGridData)svEditRiskParamData[SvEditRiskParamDataPos.ProductGrid];
				PRI_oGdProduct.InitGrid(svGridData, oSvData);
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);
				// Account key, IB id, scroll position and selected tab are restored only for an
				// unclosed window. A saved model applied to a new window keeps the values the
				// constructor set.
				if (bIsUnclosedWindow)
				{
					PRI_sIBID = (string)svEditRiskParamData[SvEditRiskParamDataPos.IB];
					PRI_sAccKey = (string)svEditRiskParamData[SvEditRiskParamDataPos.AccountKey];
					if (svGridData[SvGridDataPos.ScrollPos] != null)
					{
						PRI_iSvScrollPos = (int)svGridData[SvGridDataPos.ScrollPos];
					}
					if (svEditRiskParamData[SvEditRiskParamDataPos.TraderTabVisible] != null && svEditRiskParamData[SvEditRiskParamDataPos.TraderTabVisible] is bool && (bool)svEditRiskParamData[SvEditRiskParamDataPos.TraderTabVisible])
					{
						PRI_oTbParams.SelectedTab = PRI_oTbpTrader;
					}
					// This check runs after the trader-tab check, so if both flags are true the IB
					// admin tab ends up selected.
					if (svEditRiskParamData[SvEditRiskParamDataPos.IBTabVisible] != null && svEditRiskParamData[SvEditRiskParamDataPos.IBTabVisible] is bool && (bool)svEditRiskParamData[SvEditRiskParamDataPos.IBTabVisible])
					{
						PRI_oTbParams.SelectedTab = PRI_oTbpIBAdmin;
					}
				}
				// Tree visibility and width are skipped for traders, whose tree
				// EnDisableAdminMenus has already hidden.
				if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
				{
					if (svEditRiskParamData[SvEditRiskParamDataPos.TvVisible] != null && !(bool)svEditRiskParamData[SvEditRiskParamDataPos.TvVisible])
					{
						ToggleTv(false);
					}
					if (svEditRiskParamData[SvEditRiskParamDataPos.TvWidth] != null)
					{
						PRI_oTvProducts.Width = (int)svEditRiskParamData[SvEditRiskParamDataPos.TvWidth];
					}
				}
				SetWindowParams(oSvData);
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		private void SetAccounts()
		{
			try
			{
				PRI_oAccData = new SortedList<string, string>();
				string[] accountsIB = AppMain.PUB_oAccountStore.GetAccountsIB(PRI_sIBID);
				// SortedList.Add throws on a duplicate key. The catch logs it, and the list keeps
				// only the accounts added before the duplicate.
				for (int i = 0; i < accountsIB.Length; i++)
				{
					PRI_oAccData.Add(accountsIB[i], AppMain.GetAccountId(accountsIB[i]));
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}
		
		public override void SetWindowText()
		{
			try
			{
				// Nothing is added to the title when PRI_sAccKey is null or the store has no
				// record for it. The base method then uses whatever PRI_sTitle holds.
				if (PRI_sAccKey != null && AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out AccountRecord or))
				{
					string item = "";
					// A case-insensitive match of record field 104 against "enabled" adds a
					// suffix. For example, field 24 "A1" and field 41 "B1" give "Edit Risk
					// Parameters - A1 (B1 - Quantity Limits)".
					if (string.Compare(or.Get(104), "enabled", true) == 0)
					{
						item = " - Quantity Limits";
					}
					if (PRI_sTitle == null)
					{
						PRI_sTitle = GetWindowNameCover() + " - " + or.Get(24) + " (" + or.Get(41) + item + ")";
					}
					else if (PRI_sTitle == GetWindowNameCover())
					{
						PRI_sTitle = PRI_sTitle + " - " + or.Get(24) + " (" + or.Get(41) + item + ")";
					}
				}
				base.SetWindowText();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		protected override void Dispose(bool bDisposing)
		{
			try
			{
				if (bDisposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
				// The catch calls base.Dispose again, so base clean-up is still attempted when an
				// earlier step throws.
				base.Dispose(bDisposing);
			}
		}

		protected override void UnSubscribeOnClose()
		{
			try
			{
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
				}
				if (PRI_oMultiCriteriaTemplate != null)
				{
					// The closed handler is detached before Close, so this forced close does not
					// run oMCTemplate_Closed while the window is shutting down.
					PRI_oMultiCriteriaTemplate.FormClosed -= oMCTemplate_Closed;
					PRI_oMultiCriteriaTemplate.Closable = true;
					PRI_oMultiCriteriaTemplate.Close();
					PRI_oMultiCriteriaTemplate = null;
				}
				// Closable is set on each criteria window and its requests are cleared before
				// Close is called.
				PRI_oFCMCriteria.Closable = true;
				PRI_oFCMCriteria.ClearRequests();
				PRI_oFCMCriteria.Close();
				PRI_oIBCriteria.Closable = true;
				PRI_oIBCriteria.ClearRequests();
				PRI_oIBCriteria.Close();
				PRI_oUsrCriteria.Closable = true;
				PRI_oUsrCriteria.ClearRequests();
				PRI_oUsrCriteria.Close();
				// MarketDataStore and EntitlementInfo events are static, so they would keep a
				// reference to this form and keep calling it after close unless the handlers are
				// removed here.
				MarketDataStore.OnProductFinished -= OnProductFinished;
				EntitlementInfo.OnEntitlementAdded -= OnEntitlementAdded;
				AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
				AppMain.PUB_oRMSProductStore.RemoveFromNotifyList(this);
				base.UnSubscribeOnClose();
				// The KeyDown handlers on both grids are removed after base.UnSubscribeOnClose has
				// run.
				PRI_oGdAccount.KeyDown -= Grid_KeyDown;
				PRI_oGdProduct.KeyDown -= Grid_KeyDown;
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				// CommonInit runs first because it sets PRI_bTrader and the grid events that later
				// steps depend on.
				CommonInit();
				AppMain.PUB_oAccountStore.AddToNotifyList(this);
				AppMain.PUB_oRMSProductStore.AddToNotifyList(this);
				if (!PRI_bTitleUserDefined)
				{
					// Clearing an automatic title lets SetWindowText rebuild it from the current
					// account record.
					PRI_sTitle = null;
				}
				ProcessAccount();
				MarketDataStore.OnProductFinished += OnProductFinished;
				EntitlementInfo.OnEntitlementAdded += OnEntitlementAdded;
				if (!PRI_bIsSvSDataExists)
				{
					// Without saved window data, the default width is worked out here. With saved
					// data, the restored size is kept.
					SetPreferredWidth();
				}
				// BeginInvoke queues the disclaimer to run after this load handler returns.
				BeginInvoke(new Action(ShowDisclaimer));
				// The help button is shown only when auto_liquidate_criteria.htm exists in the
				// application's startup folder.
				if (!File.Exists(System.Windows.Forms.Application.StartupPath + "\\auto_liquidate_criteria.htm"))
				{
					PRI_oBnHelp.Visible = false;
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		protected override void CommonInit()
		{
			try
			{
				// Apply starts disabled.
				PRI_oBnApply.Enabled = false;
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					PRI_bTrader = true;
				}
				InitEvents();
				AddToGrids(PRI_oGdAccount);
				AddToGrids(PRI_oGdProduct);
				if (PRI_bTrader)
				{
					EnDisableAdminMenus(false);
					if (!PRI_bIsSvSDataExists)
					{
						// A new trader window shrinks by the width of the hidden product tree. A
						// restored window already has its saved size.
						base.Width -= PRI_oTvProducts.Width;
					}
					SetGridsForTrader();
				}
				base.CommonInit();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		private void EnDisableAdminMenus(bool bEnable, bool bTvAVailable = false)
		{
			try
			{
				// The old visibility is read before any change, so RedoSysMenu runs only when the
				// template menu's visibility really flips.
				bool flag = PRI_oMnuRetrieveTemplate.Visible != bEnable;
				// With bTvAVailable true, the product tree, arrow label and splitter keep their
				// current visibility, and only the template items change.
				if (!bTvAVailable)
				{
					PRI_oTvProducts.Visible = bEnable;
					PRI_oLblArrow2.Visible = bEnable;
					PRI_oSprTreeView.Visible = bEnable;
				}
				PRI_oTbnSaveTemplate.Visible = bEnable;
				PRI_oTbnRetrieveTemplate.Visible = bEnable;
				PRI_oMnuSep5.Visible = bEnable;
				PRI_oMnuRetrieveTemplate.Visible = bEnable;
				PRI_oMnuSaveTemplate.Visible = bEnable;
				if (flag)
				{
					RedoSysMenu();
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Hides only the template toolbar and menu items and leaves the product tree as it is. The
		/// system menu is rebuilt only if those items were visible before.
		/// </summary>
		private void DisableTemplates()
		{
			try
			{
				bool visible = PRI_oMnuRetrieveTemplate.Visible;
				PRI_oTbnSaveTemplate.Visible = false;
				PRI_oTbnRetrieveTemplate.Visible = false;
				PRI_oMnuSep5.Visible = false;
				PRI_oMnuRetrieveTemplate.Visible = false;
				PRI_oMnuSaveTemplate.Visible = false;
				if (visible)
				{
					RedoSysMenu();
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		protected override void LoadIcons()
		{
			try
			{
				// The header image is set before base.LoadIcons, and the two icons are added after
				// it, so their image-list indices follow those the base adds.
				PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Risk_Parameters.png"));
				base.LoadIcons();
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.save_data.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.retrieve_data.ico")));
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		private void PopulateProduct()
		{
			try
			{
				// Returns without work when the tree is gone, already filled, or the main frame
				// has not loaded products yet. OnProductFinished calls this again later, so an
				// early return only delays the fill.
				if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
				{
					return;
				}
				if (PRI_oTvProducts.Nodes.Count > 0)
				{
					return;
				}
				if (!AppMain.PUB_oMainFrame.IsProductsLoaded())
				{
					return;
				}
				// GetProductNodes runs on a thread-pool thread in GetClone, so the UI thread is
				// not blocked while the nodes are gathered.
				ThreadPool.QueueUserWorkItem(GetClone);
				// Tab privileges are set from the account grid's first header row, and only when
				// that row is a ValueRow.
				if (PRI_oGdAccount != null && ((ListBase)PRI_oGdAccount.HeaderRows).Count > 0 && PRI_oGdAccount.HeaderRows[0] is ValueRow)
				{
					SetTabChangePrivilege((CellRow)PRI_oGdAccount.HeaderRows[0]);
				}
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Runs on the UI thread through BeginInvoke from GetClone. It adds only those top-level
		/// children of oNode whose text passes EntitlementInfo.ValidateExchange.
		/// </summary>
		private void PopulateProduct2(TreeNode oNode)
		{
			try
			{
				// The handle may be gone by the time the queued call runs, for example if the form
				// closed while GetClone was working.
				if (!IsHandleCreated)
				{
					return;
				}
				if (PRI_oTvProducts == null || PRI_oTvProducts.Disposing || PRI_oTvProducts.IsDisposed)
				{
					return;
				}
				// Checked again here because another queued fill may have completed since
				// PopulateProduct's own check.
				if (PRI_oTvProducts.Nodes.Count > 0)
				{
					return;
				}
				PRI_oTvProducts.BeginUpdate();
				for (int i = 0; i < oNode.Nodes.Count; i++)
				{
					if (EntitlementInfo.ValidateExchange(oNode.Nodes[i].Text, true))
					{
						PRI_oTvProducts.Nodes.Add(oNode.Nodes[i]);
					}
				}
				PRI_oTvProducts.EndUpdate();
			}
			catch (Exception pRI_Exc)
			{
				// EndUpdate is also called on failure so the tree does not stay with redrawing
				// suspended after BeginUpdate.
				PRI_oTvProducts.EndUpdate();
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Thread-pool callback, so oObj is not used. BeginInvoke hands the node tree to the UI
		/// thread, and if the form has no handle the call throws and the exception is logged.
		/// </summary>
		private void GetClone(object oObj)
		{
			try
			{
				TreeNode productNodes = AppMain.PUB_oMainFrame.GetProductNodes();
				BeginInvoke(new PopulateProductDel(PopulateProduct2), productNodes);
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}

		/// <summary>
		/// Empty. The static MarketDataStore.OnProductFinished event calls OnProductFinished
		/// instead.
		/// </summary>
		public void ProductFinished()
		{
		}

		/// <summary>
		/// Handler attached in FrmLoad. Repeated events do no extra work because PopulateProduct
		/// returns once the tree has nodes.
		/// </summary>
		public void OnProductFinished()
		{
			try
			{
				PopulateProduct();
			}
			catch (Exception pRI_Exc)
			{
				AppMain.PUB_oCommonFuns.addToLog(pRI_Exc);
			}
		}
	}
}
