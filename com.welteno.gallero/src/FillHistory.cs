/*
 * A serializable, savable Windows Forms window for fill history, built around a main grid, two
 * helper grids, account and alert-by combo boxes, and a from/to date picker pair. Every
 * constructor runs the same sequence: InitializeComponent, then CommonConstructorItems, then the
 * account and alert-by lists are filled and both helper grids are styled. After that, either saved
 * window data is applied through ApplyWindowData, or the grid, parent, filter and default risk
 * algorithm are set up fresh. The IB id and its token come from a constructor argument, the login
 * details or the saved data, and they decide whether a filter is started. UnSubscribeOnClose
 * detaches the window from the request, timer, stores, symbol finder and grid events.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using Xceed.Grid;

namespace com.welteno.gallero
{
	[Serializable()]
	public partial class FillHistory : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
	{
		private System.ComponentModel.IContainer components;
		private GridEx PRI_oGrid;
		private System.Windows.Forms.Panel PRI_oPnlGrid;
		private PanelWithBorder PRI_oPnlPNL;
		private ComboBoxEx PRI_oCbIB;
		private System.Windows.Forms.Label PRI_oLblIB;
		private System.Windows.Forms.TextBox PRI_oTxtRed;
		private System.Windows.Forms.TextBox PRI_oTxtYellow;
		private System.Windows.Forms.TextBox PRI_oTxtGreen;
		private ContextMenuStripEx PRI_oMnuAccProps;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEditRiskParameters;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuViewPositions;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPullAllOrders;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPullAllExit;
		private System.Windows.Forms.Button PRI_oBnAccountFilter;
		private ComboBoxEx PRI_oCbAccounts;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEditCashOnHand;
		private System.Windows.Forms.Panel PRI_oPnlText;
		private System.Windows.Forms.TextBox PRI_oTxtGrey;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep4;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOpenOB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOpenOpB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuViewAO;
		private System.Windows.Forms.ImageList PRI_oIm;
		private System.Windows.Forms.Label PRI_oLblAlert;
		private ComboBoxEx PRI_oCbAlertBy;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEquityOptions;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuStrat;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEqStrat;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPlaceOrder;
		private System.Windows.Forms.Label PRI_oLblBuyLimitC;
		private System.Windows.Forms.Label PRI_oLblSellLimitC;
		private System.Windows.Forms.Label PRI_oLblLimitStatusC;
		private System.Windows.Forms.Label PRI_oLblBuyExpC;
		private System.Windows.Forms.Label PRI_oLblSellExpC;
		private System.Windows.Forms.Label PRI_oLblSellExp;
		private System.Windows.Forms.Label PRI_oLblBuyExp;
		private System.Windows.Forms.Label PRI_oLblLimitStatus;
		private System.Windows.Forms.Label PRI_oLblSellLimit;
		private System.Windows.Forms.Label PRI_oLblBuyLimit;
		private LinkLabelEx PRI_oLblIBExposure;
		private System.Windows.Forms.Label PRI_oLblWBuyQty;
		private System.Windows.Forms.Label PRI_oLblWBuyQtyC;
		private System.Windows.Forms.Label PRI_oLblWSellQty;
		private System.Windows.Forms.Label PRI_oLblWSellQtyC;
		private System.Windows.Forms.Button PRI_oBnPullIB;
		private System.Windows.Forms.Panel PRI_oPnlIB;
		private ContextMenuStripEx PRI_oMnuIB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBRisk;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCashOnHand;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuEnforceIB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSep23;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPullAllIB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOH;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep24;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep5;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep6;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep7;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep25;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep22;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep52;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep53;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep51;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSetRiskTemplate;
		private System.Windows.Forms.ToolBarButton PRI_oTbnRetrieveTemplate;
		private MenuItemEx PRI_oMnuSep55;
		private MenuItemEx PRI_oMnuRetrieveTemplate;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuManualRefresh;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep54;
		private System.Windows.Forms.Button PRI_oBnAlertSettings;
		private ContextMenuStripEx PRI_oMnuAlertSettings;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAL;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAM;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQL;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOPL;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPL;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepAlert;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAll;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuNone;
		private ComboBoxEx PRI_oCbIBCover;
		private System.Windows.Forms.Splitter PRI_oSpr2;
		private PanelWithBorder PRI_oPnlFillControl;
		private System.Windows.Forms.Label PRI_oLblFills;
		private System.Windows.Forms.Panel PRI_oPnlFillsC;
		private LabelEx PRI_oLblDownArrow;
		private System.Windows.Forms.Panel PRI_oPnlBottom;
		private System.Windows.Forms.Label PRI_oLblFetch;
		public PanelWithBorder PRI_oPnlGet;
		private System.Windows.Forms.RadioButton PRI_oRdFreezeAt;
		private System.Windows.Forms.RadioButton PRI_oRdFreeze;
		private System.Windows.Forms.Label PRI_oLblBxt;
		private TimeControlDate PRI_oDtpTo;
		private System.Windows.Forms.Button PRI_oBnGet;
		private TimeControlDate PRI_oDtpFrom;
		private LabelEx labelEx1;
		private System.Windows.Forms.Button PRI_oBnSelAccounts;
		private LinkLabelEx PRI_oLblGetMore;
		private System.Windows.Forms.Label PRI_oLblMsg;
		private System.Windows.Forms.CheckBox PRI_oChkTo;
		private System.Windows.Forms.CheckBox PRI_oChkFrom;
		public PanelWithBorder PRI_oPnlAcc;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label PRI_oLblIBNameCover;
		private LinkLabelEx PRI_oLblFilterAcc;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;

		/// <summary>
		/// Shared by all instances of the window. Most constructors increment it and pass the new
		/// value to SetWindowCount, so the first window gets "1". The SvWindowData constructors do
		/// not increment it; ApplyWindowData raises it to the saved count instead.
		/// </summary>
		public static int PUB_iInstanceCount = 0;

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);

		/// <summary>
		/// The try and catch both return the same fixed name, so this never returns anything else.
		/// </summary>
		public override String GetWindowName()
		{
			try
			{
				return "Fill History";
			}
			catch (Exception) { return "Fill History"; }
		}

		//-------------------------------------
		private string PRI_sIBID;
		/// <summary>
		/// Always recomputed from the login FCM id and PRI_sIBID whenever PRI_sIBID is assigned, so
		/// the id and its token stay paired.
		/// </summary>
		private string PRI_sIBKey;
		private RiskAlgorithmNew PRI_oRiskAlgorithm;
		/// <summary>
		/// Keyword list cloned from saved data in ApplyWindowData; RemoveAccFilter sets it back to
		/// null.
		/// </summary>
		private ArrayList PRI_oFilterKw;
		private bool PRI_bCanBringIntoView = false;
		private bool PRI_bSupressBringView = false;
		private System.Windows.Forms.CheckBox PRI_oChkRMSActive;
		/// <summary>
		/// These two grids are created as field initializers, so they already exist when the
		/// constructors pass them to InitCommonGrid.
		/// </summary>
		private GridEx PRI_oGdIB = new GridEx();
		private GridEx PRI_oGdTrd = new GridEx();
		private System.Windows.Forms.Timer PRI_oTmOnce;
		/// <summary>
		/// Holds BaseFilter entries. RemoveAccFilter drops those whose getPosition() is 24;
		/// ApplyWindowData replaces this list with a clone of the saved list.
		/// </summary>
		private ArrayList PRI_oFilter = new ArrayList();
		private AccountFilter PRI_oAccountFilter;
		private String PRI_sSvAccKey;
		private bool PRI_bRMSActive = false;
		private bool PRI_bIBExposure = false;

		private int PRI_iRpCount, PRI_iRqCount;    // To check whether the server responses are obtained or not
		protected List<SingleRecord> PRI_oComboIB = new List<SingleRecord>();

		private const string ENABLED = "Enabled";
		private const string DISABLED = "Disabled";

		private int PRI_iRed, PRI_iYellow, PRI_iGray, PRI_iGreen;
		private int PRI_iTrade1Start, PRI_iTrade2Start, PRI_iTradeStatStart;
		private Dictionary<String, Xceed.Grid.DataRow> PRI_oTagList = new Dictionary<string, Xceed.Grid.DataRow>();
		private Dictionary<String, Xceed.Grid.DataRow> PRI_oTagListFill = new Dictionary<string, Xceed.Grid.DataRow>();
		String PRI_sFirstCol, PRI_sLastCol;
		private const int MAX_ROWS = 20;
		/// <summary>
		/// Each KV is keyed by its K value.
		/// </summary>
		private KeyedCollectionEx<string, KV> PRI_oAccounts = new KeyedCollectionEx<string, KV>(oKV => oKV.K);

		private bool PRI_bTrader = false;
		/// <summary>
		/// A value of -1 means no saved scroll position. It is set only when an unclosed window is
		/// restored and its saved grid carries a scroll position.
		/// </summary>
		private int PRI_iSvScrollPos = -1;
		private int PRI_iMAX_REC = 1000;
		private bool PRI_bFrom;
		private bool PRI_bTo;
		/// <summary>
		/// Set in CommonConstructorItems to the date part of each picker, so the time of day is
		/// dropped.
		/// </summary>
		private DateTime PRI_oFrom;
		private DateTime PRI_oTo;

		private SymbolFinder PRI_oSymbolFinder;

		private Dictionary<string, AccFillData> PRI_oAccFillData = new Dictionary<string, AccFillData>();
		private List<FillRecord> PRI_oTrades = new List<FillRecord>();


		public FillHistory()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				// If the login carries no IB id, PRI_sIBID stays null and the fresh setup below
				// skips InitiateFilter.
				if (AppMain.PUB_oLoginDetails.sIBID != null)
				{
					PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
					PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
				}

				// When a saved model exists for this window type, it replaces the fresh defaults.
				// ApplyWindowData runs here with bIsUnclosedWindow false, so it calls
				// InitiateFilter itself when an IB id is known and then strips position-24
				// filters.
				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if (oSvData != null)
				{
					ApplyWindowData(oSvData);
				}
				else
				{
					InitGrid();
					SetDefaultParent();

					if (PRI_sIBID != null)
					{
						InitiateFilter();
					}

					SetDefaultAlgorithm();
				}
				// Incremented only after setup, so the window number is taken even if the saved
				// data was applied.
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Same sequence as the parameterless constructor, except that bAttached is passed on to
		/// CommonConstructorItems.
		/// </summary>
		public FillHistory(bool bAttached)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				if (AppMain.PUB_oLoginDetails.sIBID != null)
				{
					PRI_sIBID = AppMain.PUB_oLoginDetails.sIBID;
					PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
				}

				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if (oSvData != null)
				{
					ApplyWindowData(oSvData);
				}
				else
				{
					InitGrid();
					SetDefaultParent();

					if (PRI_sIBID != null)
					{
						InitiateFilter();
					}

					SetDefaultAlgorithm();
				}
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		public FillHistory(string sIBID, bool? bIsMdiChild = null)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				// A null argument falls back to the login IB id. If both are null, the window has
				// no IB id and no token.
				if (sIBID == null)
				{
					sIBID = AppMain.PUB_oLoginDetails.sIBID; //for trader
				}

				if (sIBID != null)
				{
					PRI_sIBID = sIBID;
					PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
				}

				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if (oSvData != null)
				{
					ApplyWindowData(oSvData);
				}
				else
				{
					InitGrid();
					SetDefaultParent();

					if (PRI_sIBID != null)
					{
						InitiateFilter();
					}

					SetDefaultAlgorithm();
				}
				// When bIsMdiChild is null, HandleInheritedParent is not called and the parent
				// setup from SetDefaultParent or the saved data stands.
				if (bIsMdiChild.HasValue)
				{
					HandleInheritedParent(bIsMdiChild.GetValueOrDefault());
				}
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		public FillHistory(string sIBID, int iRiskAlgorithm, bool bALChecked, bool bABChecked, bool bAMChecked, bool bQLChecked, bool bOPLChecked, bool bPLChecked, bool bIsMdiChild)
		{
			try
			{
				// The IB id and token are set before the controls exist. Unlike the other fresh
				// paths, InitiateFilter below runs without a null check on the id.
				PRI_sIBID = sIBID;
				PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if (oSvData != null)
				{
					ApplyWindowData(oSvData);
				}
				else
				{
					InitGrid();
					SetDefaultParent();
					InitiateFilter();

					SetDefaultAlgorithm();
				}

				// These run after ApplyWindowData or the defaults, so the explicit algorithm and
				// alert checks always win over saved or default values.
				ApplyRiskAlgorithm(iRiskAlgorithm);
				PRI_oMnuAL.Checked = bALChecked;
				PRI_oMnuAB.Checked = bABChecked;
				PRI_oMnuAM.Checked = bAMChecked;
				PRI_oMnuQL.Checked = bQLChecked;
				PRI_oMnuOPL.Checked = bOPLChecked;
				PRI_oMnuPL.Checked = bPLChecked;
				HandleInheritedParent(bIsMdiChild);
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Restores an unclosed window. Passing true makes ApplyWindowData take the instance count,
		/// IB id, account, scroll position and filters from the saved data; this constructor does
		/// not increment PUB_iInstanceCount.
		/// </summary>
		public FillHistory(SvWindowData oSvData)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems();
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				ApplyWindowData(oSvData, true);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		public FillHistory(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				PopulateAccount();
				PopulateAlertBy();

				InitCommonGrid(PRI_oGdIB);
				InitCommonGrid(PRI_oGdTrd);

				// After restoring, the window is registered under sSaveKey as a saved window.
				ApplyWindowData(oSvData, true);
				SetAsASavedWindow(sSaveKey, true);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		/// <summary>
		/// Order matters. The base setup runs first, then layout, the tool menu and the pickers.
		/// PRI_oFrom and PRI_oTo are read only after SetupDateFromTo, so they reflect the
		/// configured pickers.
		/// </summary>
		protected override void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				base.CommonConstructorItems(bAttached);
				SetTimecontrols();
				SetupToolMenu();
				InitDtp(PRI_oDtpFrom, 0);
				InitDtp(PRI_oDtpTo, 0);
				SetupDateFromTo();
				PRI_oFrom = PRI_oDtpFrom.Dtp.Value.Date;
				PRI_oTo = PRI_oDtpTo.Dtp.Value.Date;

				//toolbar
				PRI_oTbnRetrieveTemplate.Visible = false;

				// The link sits 6 px right of the fetch panel. Its design size becomes the minimum
				// before AutoSize is switched on, so it can grow with its text but not shrink. The
				// LinkArea then covers the whole text.
				PRI_oLblGetMore.Left = PRI_oPnlGet.Right + 6;
				PRI_oLblGetMore.MinimumSize = PRI_oLblGetMore.Size;
				PRI_oLblGetMore.AutoSize = true;
				PRI_oLblGetMore.LinkArea = new LinkArea(0, PRI_oLblGetMore.Text.Length);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
			}
		}

		private void InitDtps()
		{
			try
			{
				InitDtp2(PRI_oDtpFrom);
				InitDtp2(PRI_oDtpTo);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Controls are placed left to right, each measured from the previous one's Right edge:
		/// From picker at 18, label +8, To picker +8, Get button +10, and the panel's width is the
		/// button's right edge plus 16. The hidden check boxes still add their widths to the
		/// panel's Left.
		/// </summary>
		private void SetTimecontrols()
		{
			try
			{
				PRI_oChkFrom.Visible = false;
				PRI_oChkTo.Visible = false;

				//from
				PRI_oDtpFrom.Left = 18;
				PRI_oLblBxt.Left = PRI_oDtpFrom.Right + 8;
				PRI_oDtpTo.Left = PRI_oLblBxt.Right + 8;
				PRI_oBnGet.Left = PRI_oDtpTo.Right + 10;
				PRI_oPnlGet.Width = PRI_oBnGet.Right + 16;
				PRI_oPnlGet.Left = PRI_oPnlAcc.Right + 4 + PRI_oChkFrom.Width + PRI_oChkTo.Width;
				PRI_oLblFetch.Left = PRI_oPnlGet.Left + 6;
				PRI_oLblMsg.Left = PRI_oPnlGet.Right + 6;

				PRI_oDtpFrom.Width = 102;
				PRI_oDtpTo.Width = 102;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// A separator and a "Retrieve Template" item are appended to PRI_oMnuTool on every call.
		/// When the login user type is "3", both are hidden, PRI_bTrader is set and the dashboard
		/// item is relabelled.
		/// </summary>
		private void SetupToolMenu()
		{
			try
			{
				PRI_oMnuSep55 = new MenuItemEx("-");
				PRI_oMnuTool.MenuItems.Add((System.Windows.Forms.MenuItem)PRI_oMnuSep55);
				PRI_oMnuRetrieveTemplate = new MenuItemEx("Retrieve Template", new EventHandler(MnuRetrieveTemplateClick));
				PRI_oMnuTool.MenuItems.Add((System.Windows.Forms.MenuItem)PRI_oMnuRetrieveTemplate);

				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString())
				{
					PRI_oMnuSep55.Visible = false;
					PRI_oMnuRetrieveTemplate.Visible = false;
					PRI_bTrader = true;

					PRI_oMnuIBDash.Text = "Trader Dashboard";
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The extended data must be an SvIBDashData, or the cast throws and the rest is logged and
		/// skipped. The main and IB grids are restored before the base data is applied. The IB grid
		/// falls back to InitGridIB when nothing was saved for it.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow = false)
		{
			try
			{
				SvIBDashData oData = (SvIBDashData)oSvData[SvWindowDataPos.ExtendedData];
				SvGridData oGrid = (SvGridData)oData[SvIBDashDataPos.Grid];
				PRI_oGrid.InitGrid(oGrid, oSvData);
				if (oData[SvIBDashDataPos.IBGrid] != null)
				{
					PRI_oGdIB.InitGrid((SvGridData)oData[SvIBDashDataPos.IBGrid], oSvData);
				}
				else { InitGridIB(); }
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);

				// A missing saved algorithm falls back to the default rather than leaving the
				// previous selection.
				if (oData[SvIBDashDataPos.RiskAlgorithm] != null)
				{
					ApplyRiskAlgorithm((int)oData[SvIBDashDataPos.RiskAlgorithm]);
				}
				else
				{
					SetDefaultAlgorithm();
				}

				// IB exposure is shown only when the user type is not "3" and the saved flag is
				// present and true; otherwise it is left as it was.
				if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString() && oData[SvIBDashDataPos.IBExposureVisible] != null && (bool)oData[SvIBDashDataPos.IBExposureVisible])
				{
					ToggleIBExposure(true);
				}

				if (bIsUnclosedWindow)
				{
					// The shared count only rises. For example, with the current count at 2 and a
					// saved count of 5, it becomes 5 and the next new window gets 6.
					if (PUB_iInstanceCount < (int)oData[SvIBDashDataPos.InstanceCount]) PUB_iInstanceCount = (int)oData[SvIBDashDataPos.InstanceCount];
					// Without a stored window count, the number is recovered from the saved window
					// text.
					if (oSvData[SvWindowDataPos.WindowCount] != null) SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
					else SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));

					if (oGrid[SvGridDataPos.ScrollPos] != null)
						PRI_iSvScrollPos = (int)oGrid[SvGridDataPos.ScrollPos];

					// IB id and token come from the saved data here, overriding any value set by
					// the constructor.
					PRI_sIBID = (string)oData[SvIBDashDataPos.IB];
					PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);

					if (oData[SvIBDashDataPos.Account] != null)
						PRI_oCbAccounts.SelectedItem = oData[SvIBDashDataPos.Account];

					// The filter button is shown again only when the restored selection reads
					// "Filtered".
					if (PRI_oCbAccounts.Text == "Filtered") PRI_oBnAccountFilter.Visible = true;

					// The saved lists are cloned, so later edits to this window's filters do not
					// change the stored model.
					if (oData[SvIBDashDataPos.FilterKw] != null) PRI_oFilterKw = (ArrayList)((ArrayList)oData[SvIBDashDataPos.FilterKw]).Clone();

					if (oData[SvIBDashDataPos.Filter] != null)
					{
						PRI_oFilter = (ArrayList)((ArrayList)oData[SvIBDashDataPos.Filter]).Clone();
						ActualOrders.FixKwFilter(24, PRI_oFilter, ref PRI_oFilterKw);
					}
				}
				else if (PRI_sIBID != null) InitiateFilter();

				// Fresh (not unclosed) windows never keep position-24 filters or keywords from
				// saved data.
				if (!bIsUnclosedWindow) RemoveAccFilter(PRI_oFilter);

				// Each check mark is changed only when a value was saved; missing entries keep the
				// current state.
				if (oData[SvIBDashDataPos.ALChecked] != null) PRI_oMnuAL.Checked = (bool)oData[SvIBDashDataPos.ALChecked];
				if (oData[SvIBDashDataPos.ABChecked] != null) PRI_oMnuAB.Checked = (bool)oData[SvIBDashDataPos.ABChecked];
				if (oData[SvIBDashDataPos.AMChecked] != null) PRI_oMnuAM.Checked = (bool)oData[SvIBDashDataPos.AMChecked];
				if (oData[SvIBDashDataPos.QLChecked] != null) PRI_oMnuQL.Checked = (bool)oData[SvIBDashDataPos.QLChecked];
				if (oData[SvIBDashDataPos.OPLChecked] != null) PRI_oMnuOPL.Checked = (bool)oData[SvIBDashDataPos.OPLChecked];
				if (oData[SvIBDashDataPos.PLChecked] != null) PRI_oMnuPL.Checked = (bool)oData[SvIBDashDataPos.PLChecked];

				// Window parameters are applied last, after grids, filters and menus are set.
				SetWindowParams(oSvData);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Each picker uses a drop-down calendar and the yyyy-MM-dd format. Each call narrows the
		/// pickers by 2 px; CommonConstructorItems calls this once per window.
		/// </summary>
		private void SetupDateFromTo()
		{
			try
			{
				PRI_oDtpFrom.Dtp.ShowUpDown = false;
				PRI_oDtpTo.Dtp.ShowUpDown = false;

				PRI_oDtpFrom.Dtp.CustomFormat = "yyyy-MM-dd";
				PRI_oDtpTo.Dtp.CustomFormat = "yyyy-MM-dd";
				PRI_oDtpFrom.Dtp.Width -= 2;
				PRI_oDtpTo.Dtp.Width -= 2;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Gives a grid the shared look: it fills its container, has transparent grid lines and no
		/// border, and is read-only.
		/// </summary>
		private void InitCommonGrid(GridEx oGd)
		{
			try
			{
				oGd.Dock = DockStyle.Fill;
				oGd.GridLineBackColor = Color.Transparent;
				oGd.GridLineColor = Color.Transparent;
				oGd.BorderStyle = BorderStyle.None;
				oGd.BackColor = SystemColors.Control;
				oGd.ForeColor = Color.Black;
				oGd.ReadOnly = true;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// The int is cast to the enum and mirrored in the alert-by combo box. MaxLoss and
		/// NetOpenValue both show "%Max Allowable Loss", and the three margin values all show
		/// "Available Margin". For example, BuyMargin selects "Available Margin". Any other value
		/// still sets PRI_oRiskAlgorithm but leaves the combo box unchanged.
		/// </summary>
		private void ApplyRiskAlgorithm(int iRiskAlgorithm)
		{
			try
			{
				PRI_oRiskAlgorithm = (RiskAlgorithmNew)iRiskAlgorithm;
				switch (PRI_oRiskAlgorithm)
				{
					case (RiskAlgorithmNew.MaxLoss):
						{
							PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
							break;
						}
					case (RiskAlgorithmNew.AccountBalance):
						{
							PRI_oCbAlertBy.SelectedItem = "Account Balance";
							break;
						}
					case (RiskAlgorithmNew.NetOpenValue):
						{
							PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
							break;
						}
					case (RiskAlgorithmNew.QuantityLimits):
						{
							PRI_oCbAlertBy.SelectedItem = "Quantity Limits";
							break;
						}
					case (RiskAlgorithmNew.AvailableMargin):
					case (RiskAlgorithmNew.BuyMargin):
					case (RiskAlgorithmNew.SellMargin):
						{
							PRI_oCbAlertBy.SelectedItem = "Available Margin";
							break;
						}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Only stores the key; nothing here changes the account combo box.
		/// </summary>
		public void SetAccountSelection(string sAccKey)
		{
			try
			{
				PRI_sSvAccKey = sAccKey;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		//adding context menu of account monitor
		public void SetAccounts(List<string> oAccKeys)
		{
			try
			{
				// An empty list returns before anything changes. With no IB id yet, the first
				// key's IB becomes the window's IB. For example, keys [A under IB1, B under IB2]
				// keep only A.
				if (oAccKeys.Count == 0) return;
				if (PRI_sIBID == null)
				{
					PRI_sIBID = AppMain.GetAccountIBId(oAccKeys[0]);
					PRI_sIBKey = AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, PRI_sIBID);
				}
				// Starts at index 0 so the first key is checked too; any key whose IB differs
				// is dropped. The list passed in is changed in place,
				// so the caller's list loses those accounts too.
				for (int i = 0; i < oAccKeys.Count; i++) //add only account matching PRI_sIBId. Rest should be removed
				{
					if (AppMain.GetAccountIBId(oAccKeys[i]) != PRI_sIBID)
					{
						oAccKeys.RemoveAt(i);
						i--;
					}
				}

				// The filter is reset before the accounts are applied, so only the surviving keys
				// end up filtered.
				InitiateFilter();
				ApplyAccountFilter(oAccKeys, null);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Works on the list in place and clears the keyword list. The index steps back after each
		/// removal so neighbouring matches are not skipped. For example, positions [24, 24, 3]
		/// leave [3].
		/// </summary>
		private void RemoveAccFilter(ArrayList oFilter)
		{
			try
			{
				PRI_oFilterKw = null;

				for (int i = 0; i < oFilter.Count; i++)
				{
					if (((BaseFilter)oFilter[i]).getPosition() == 24)
					{
						oFilter.RemoveAt(i);
						i--;
					}
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// When an exception is logged, base.Dispose is still called from the catch block.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch (Exception Ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(Ex);
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Closing cancels the pending request and stops the timer. It then leaves the fill store,
		/// symbol finder and account RMS notifications, and leaves the IB store only when login
		/// details exist and the user type is not "3".
		/// </summary>
		protected override void UnSubscribeOnClose()
		{
			try
			{
				if (PRI_oRequest != null) AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
				PRI_oTmOnce.Enabled = false;
				AppMain.PUB_oFillStore.RemoveFromNotifyList(this);

				if (PRI_oSymbolFinder != null) PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
				AppMain.PUB_oAccountStore.OnAccountRMSActive -= OnAccountRMSActive;

				if (AppMain.PUB_oLoginDetails != null)
				{
					if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
					{
						AppMain.PUB_oIBStore.RemoveFromNotifyList(this);
					}
				}

				// The base cleanup runs before the main grid's handlers are detached.
				base.UnSubscribeOnClose();

				PRI_oGrid.FirstVisibleRowChanged -= GdFirstVisibleRowChanged;
				PRI_oGrid.FirstVisibleColumnChanged -= GdFirstVisibleColumnChanged;
				PRI_oGrid.Click -= Gd_Click;
				PRI_oGrid.CurrentRowChanged -= GdCurrentRowChanged;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Returns 1 at once if the token is already in the shared symbol hash. Otherwise a
		/// placeholder entry with exchange and symbol is added before FindSymbol starts, so a
		/// repeat call for the same token starts no second lookup. Returns 0 only when an exception
		/// is logged.
		/// </summary>
		private int RqCheckAndGetSymbolDetails(string sToken, string sExchange, string sSymbol, object oContext)
		{
			try
			{
				if (AppMain.PUB_oSymbolHash.ContainsKey(sToken)) return 1;

				SymbolHashData oHashData = new SymbolHashData();
				oHashData.PUB_sExchange = sExchange;
				oHashData.PUB_sSymbol = sSymbol;
				AppMain.PUB_oSymbolHash.Add(sToken, oHashData);
				PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, oContext, false, false);
				return 1;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return 0;
			}
		}
	}
}
