/*
 * Embeds a chart in this form's grid panel for a symbol the user types as symbol and exchange; the
 * chart itself comes from a client object shared by every window of this type. The typed text
 * becomes a token that is looked up in the market store. A known record loads through
 * GetSymbolInfo, and an unknown one goes to a symbol finder whose callback re-enters that same
 * path. Three progress bars report two helper services and the chart subscription; status events,
 * a window message and a 333 ms animation timer feed them. Static state shared across windows is
 * the client, a registry of per-window keys and an instance counter, while saved data restores
 * symbol, account and key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using AxSTOCKCHARTXLib;


namespace com.welteno.gallero
{
	/// <summary>
	/// The instance side holds the symbol, account and embed state for one window. The static side
	/// (client, key registry, counter) is shared by all windows and outlives any one of them.
	/// </summary>
	[Serializable()]
	public class OrderFlow : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
	{
		#region Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region GUI Control Declarations
		private System.Windows.Forms.Panel PRI_oPnlGrid;
		private PanelWithBorder PRI_oPnlPNL;
		private ComboBoxEx PRI_oCbAccount;
		private System.Windows.Forms.Label PRI_oLblAccount;
		/// <summary>
		/// Maps an account key to its display text. SortedList.Add throws on a duplicate key, so
		/// CheckAndAddAccount checks ContainsKey before adding.
		/// </summary>
		private SortedList<string, string> PRI_oAccData = new SortedList<string, string>();
		private Dictionary<string, Xceed.Grid.DataRow> PRI_oTagList = new Dictionary<string, Xceed.Grid.DataRow>();
		private ContextMenuStripEx PRI_oMnuGrid;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;
		private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep21;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;
		private System.Windows.Forms.ToolStripMenuItem PRI_oMnuPositions;
		private System.Windows.Forms.Panel PRI_oPnlSym;
		private System.Windows.Forms.Panel PRI_oPnlSymbol;
		private AlphaText PRI_oTxtSymbol;
		private System.Windows.Forms.Panel PRI_oPnlULine;
		private System.Windows.Forms.Panel PRI_oPnlMsg;
		private System.Windows.Forms.LinkLabel PRI_oLblRefresh;
		private System.Windows.Forms.RichTextBox msg;
		private System.Windows.Forms.Button PRI_oBnAccept;
		private System.Windows.Forms.Label PRI_oLblBM;
		private System.Windows.Forms.Label PRI_oLblJRE;
		private Progress PRI_oPrgJRE;
		private Progress PRI_oPrgBM;
		private Progress PRI_oPrgOF;
		private System.Windows.Forms.Label PRI_oLblOF;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Progress animation timer that runs oTimerTick every 333 ms. GetSymbolInfo starts it, and
		/// it stops itself at 100 or on an error in StatusChangedLocal.
		/// </summary>
		private System.Windows.Forms.Timer PRI_oTmPrg;
		/// <summary>
		/// Resize polling timer, 333 ms, that calls SetChartPos. OnHandleCreated turns it on and
		/// the first successful chart hit test turns it off.
		/// </summary>
		private System.Windows.Forms.Timer PRI_oTmResize;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private LinkLabelEx PRI_oLblAcc;
        private ComboBoxSearchable PRI_oCbAccounts;
        private System.Windows.Forms.Panel PRI_oPnlCover;
        #endregion

        /// <summary>
        /// Fills the searchable account combo and turns a chosen display string back into an
        /// account key through GetKey.
        /// </summary>
        private AccountCombo PRI_oComboAcc = new AccountCombo();
		/// <summary>
		/// Shared by all windows of this type. Each constructor increments it and shows the new
		/// value as the window count, and restoring an unclosed window first raises it to at least
		/// the saved value.
		/// </summary>
		public static int PUB_iInstanceCount = 0;
		/// <summary>
		/// Null means no account is selected. doPopulateOnAccChange maps an empty combo selection
		/// to null, and PopulateAccount only preselects when this is non-empty.
		/// </summary>
		private string PRI_sAccKey = null;
		/// <summary>
		/// Set from restored window data in this file. It decides the title suffix and which newly
		/// created accounts CheckAndAddAccount accepts.
		/// </summary>
		private string PRI_sIBID = null;

		private System.Windows.Forms.Label PRI_oLblMsg;
		/// <summary>
		/// Taken from record fields 1 and 0, and null when no symbol is loaded. Many methods treat
		/// PRI_sSymbol != null as "a symbol is active" before touching the chart bar.
		/// </summary>
		private string PRI_sSymbol, PRI_sExchange; // What the user sees, might be a different exchange than RT
		public string Symbol { get { return PRI_sRealSymbol; } } // Actual RT symbol identifier
		public string Exchange { get { return PRI_sRealExchange; } } // Actual RT exchange identifier
		public string AccountKey { get { return PRI_sAccKey; } set { PRI_sAccKey = value; } }

		/// <summary>
		/// Filled from MarketRecord.RealSymbol and RealExchange in GetSymbolInfo and cleared by
		/// ResetScreen. A non-null real symbol is what makes ResetScreen unsubscribe from the
		/// client.
		/// </summary>
		private string PRI_sRealSymbol, PRI_sRealExchange;
		/// <summary>
		/// Read and written through SymbolPrev and ExchangePrev; ResetScreen is the only place in
		/// this file that clears them.
		/// </summary>
		private string PRI_sRealSymbolPrev, PRI_sRealExchangePrev;
		public string SymbolPrev { get { return PRI_sRealSymbolPrev; } set { PRI_sRealSymbolPrev = value; } }
		public string ExchangePrev { get { return PRI_sRealExchangePrev; } set { PRI_sRealExchangePrev = value; } }
		/// <summary>
		/// -1 means no clone is waiting. 0 and above count OnTime calls since CloneWindow asked the
		/// client for chart settings.
		/// </summary>
		private int PRI_iRqChartData = -1;

		/// <summary>
		/// One client for the whole process. The static constructor creates it, so instance code
		/// reads it without a null check.
		/// </summary>
		public static BMClient PRI_oBMClient = null;
		/// <summary>
		/// This window's key in PRI_oThisKeys, or -1 when no free key was found. A -1 window never
		/// registers and cannot load a symbol.
		/// </summary>
		private int PRI_iThisInstance;
		/// <summary>
		/// Registry of keys held by live windows. Only the keys matter; every value added in this
		/// file is 0.
		/// </summary>
		private static Dictionary<int, int> PRI_oThisKeys;
		public int ThisHandle { get { return PRI_iThisInstance; } }
		/// <summary>
		/// True while a symbol search is outstanding, so ProcessToken does not start a second one.
		/// OnSymbolSearch and ResetScreen clear it.
		/// </summary>
		private bool PRI_bSymRqSent = false;
		/// <summary>
		/// Set through SetEmdedStatus once the client reports the chart embedded. SetChartPos does
		/// nothing while it is false, and handle recreation re-embeds only when it is true.
		/// </summary>
		private bool PRI_bEmbedOn;
		/// <summary>
		/// Win32 call used by SetChartPos to resize the embedded chart window to fill the panel.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int iX, int iY, int iCx, int iCy, uint uFlags);

		/// <summary>
		/// Win32 hit test that returns the child window of a parent at a point in the parent's
		/// client coordinates, or the parent itself when no child is there.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr ChildWindowFromPoint(IntPtr hWndParent, Point Pt);

		/// <summary>
		/// The panel the shared client embeds the chart into.
		/// </summary>
		public Control EmbedOn { get { return PRI_oPnlGrid; } }
		/// <summary>
		/// Standard SetWindowPos flags. SetChartPos combines NOZORDER, NOREDRAW and NOACTIVATE so
		/// resizing neither reorders, repaints nor activates the chart.
		/// </summary>
		public const uint SWP_NOSIZE = 0x0001;
		public const uint SWP_NOMOVE = 0x0002;
		public const uint SWP_NOZORDER = 0x0004;
		public const uint SWP_NOREDRAW = 0x0008;
		public const uint SWP_NOACTIVATE = 0x0010;

		/// <summary>
		/// Created in FrmLoad and unhooked in UnSubscribeOnClose; its results come back in
		/// OnSymbolSearch.
		/// </summary>
		private SymbolFinder PRI_oSymbolFinder;
		/// <summary>
		/// A search context carrying this value only clears the pending flag in OnSymbolSearch and
		/// loads nothing.
		/// </summary>
		private const string SEARCH_CURR = "SEARCH_CURR";
		/// <summary>
		/// Phase of the progress animation. GetSymbolInfo sets WeltenoLogin, SetEmdedStatus moves
		/// it to SymInfo, and oTimerTick ends it at Init.
		/// </summary>
		BMClient.BMStatus oCurrBMStatus;
		/// <summary>
		/// Percent the animation last showed; oTimerTick raises it in steps of 2.
		/// </summary>
		double dCurrBMPc;
		/// <summary>
		/// Chart settings string handed to a cloned window through ChartSettings.
		/// </summary>
		private string PRI_sChartData = null;
		private bool PRI_bRqChartData = false;
		private bool PRI_bRqChartDataPending = false;
		#endregion

		#region Properties

		public override string GetWindowName() { return "Order Flow"; }

		/// <summary>
		/// Picks an unused instance key, starting from the number of seconds elapsed since a fixed
		/// reference moment and probing upward. It tries max(1000, key count + 1000) successive
		/// values, so with 5 live keys up to 1005 candidates are checked. Returns -1 if every
		/// candidate is taken or anything throws.
		/// </summary>
		private int GetNextHandle()
		{
			try
			{
				int iKey;
				// For example, with 5 live keys iMinCount is 1005, and with none it is 1000.
				int iMinCount = Math.Max(1000, PRI_oThisKeys.Count + 1000);
				// Math.Abs keeps the seed non-negative if the clock is behind the reference
				// moment. If the subtraction cannot be represented, the seed falls back to 0.
				try { iKey = Math.Abs((int)((DateTime.Now - new DateTime(2025, 1, 1)).TotalSeconds)); }
				catch { iKey = 0; }

				// The key is incremented before each check, so the seed itself is never returned.
				// With a seed of 500 and key 501 taken, the loop tries 501 and then returns 502.
				for (int i = 0; i < iMinCount; i++)
				{
					iKey++;
					if (!PRI_oThisKeys.ContainsKey(iKey))
					{
						return iKey;
					}
				}
				// Every candidate was taken; callers treat -1 as "no handle".
				return -1;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return -1; }
		}

		/// <summary>
		/// Adopts a handle restored from saved data in place of the one generated at construction.
		/// It does nothing for -1 or a key already owned by another window, so two windows never
		/// share a key.
		/// </summary>
		private void ReplaceHandle(int iHandle)
		{
			try
			{
				if (iHandle != -1 && !PRI_oThisKeys.ContainsKey(iHandle))
				{
					// The old key is freed first so the registry holds exactly one key per window.
					PRI_oThisKeys.Remove(PRI_iThisInstance);

					// The value is a placeholder; only key membership is checked anywhere.
					PRI_oThisKeys.Add(iHandle, 0);
					PRI_iThisInstance = iHandle;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		protected override void CommonConstructorItems(bool? bAttached = default)
		{
			try
			{
				// Base setup runs first, before this window registers its key and starts the
				// client.
				base.CommonConstructorItems(bAttached);

				// A -1 handle is never registered. GetSymbolInfo later refuses to load a symbol
				// while the handle is still -1.
				PRI_iThisInstance = GetNextHandle();
				if (PRI_iThisInstance != -1)
				{
					// Registering the key at once means a second window built in the same second
					// probes past it.
					PRI_oThisKeys.Add(PRI_iThisInstance, 0);
				}

				// Check and start services
				InitWithStart(true);

				// Labels and bars stay blank and transparent until InitPrgs sets them during load.
				PRI_oLblJRE.Text = string.Empty;
				PRI_oLblBM.Text = string.Empty;
				PRI_oLblOF.Text = string.Empty;

				PRI_oPrgJRE.BackColor = Color.Transparent;
				PRI_oPrgBM.BackColor = Color.Transparent;
				PRI_oPrgOF.BackColor = Color.Transparent;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// The key registry and the shared client must exist before any instance runs
		/// CommonConstructorItems, which reads both.
		/// </summary>
		static OrderFlow()
		{
			PRI_oThisKeys = new Dictionary<int, int>();

			// Creates the shared client without starting it; starting happens per window in
			// CommonConstructorItems.
			InitWOStart();
		}

		/// <summary>
		/// New window with no saved data. It takes the saved model layout for this type when one
		/// exists, otherwise the default parent.
		/// </summary>
		public OrderFlow()
		{
			try
			{
				// InitializeComponent must come first, because CommonConstructorItems writes to
				// the progress labels and bars it creates.
				InitializeComponent();

				CommonConstructorItems();

				SvWindowData oWindowModel = AppMain.GetWindowModel(this.GetType());
				if (oWindowModel != null)
				{
					// false means only layout is applied; symbol, account and key are not read
					// from the model.
					ApplyWindowData(oWindowModel, false);
				}
				else
				{
					SetDefaultParent();
				}

				// Runs after window data is applied, so any account restored there is selected in
				// the combo.
				PopulateAccount();
			
				// The counter is shared, so the second window opened shows 2, the third 3, and so
				// on.
				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Same as the default constructor, but passes the attached state into the common setup.
		/// </summary>
		public OrderFlow(bool bAttached)
		{
			try
			{
				InitializeComponent();

				CommonConstructorItems(bAttached);

				SvWindowData oWindowModel = AppMain.GetWindowModel(this.GetType());
				if (oWindowModel != null)
				{
					ApplyWindowData(oWindowModel, false);
				}
				else
				{
					SetDefaultParent();
				}

				PopulateAccount();

				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Reopens a window that was open when last saved. ApplyWindowData with true restores
		/// symbol, account, IB and key before accounts are populated.
		/// </summary>
		public OrderFlow(SvWindowData oSvData)
		{
			try
			{
				InitializeComponent();

				CommonConstructorItems();

				ApplyWindowData(oSvData, true);
				PopulateAccount();

				PUB_iInstanceCount++;
				// This count replaces the one ApplyWindowData set from the saved data, using the
				// counter that restore may have raised.
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Restores saved data as above and also marks the window as a saved one under the given
		/// key.
		/// </summary>
		public OrderFlow(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
		{
			try
			{
				InitializeComponent();

				CommonConstructorItems(bAttached);

				ApplyWindowData(oSvData, true);

				SetAsASavedWindow(sSaveKey, true);
				PopulateAccount();

				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Symbol, exchange and account are stored before InitializeComponent and
		/// CommonConstructorItems. This lets PopulateAccount and FrmLoad pick them up.
		/// </summary>
		public OrderFlow(string sSymbol, string sExchange, string sAccKey, bool bIsMdiChild)
		{
			try
			{
				PRI_oAccData = new SortedList<string, string>();
				PRI_sSymbol = sSymbol;
				PRI_sExchange = sExchange;
				PRI_sAccKey = sAccKey;

				InitializeComponent();

				CommonConstructorItems();

				SvWindowData oWindowModel = AppMain.GetWindowModel(this.GetType());
				if (oWindowModel != null)
				{
					ApplyWindowData(oWindowModel, false);
				}
				else
				{
					SetDefaultParent();
				}

				PopulateAccount();
			
				// Applied after accounts are populated, using the caller's MDI-child choice.
				HandleInheritedParent(bIsMdiChild);

				PUB_iInstanceCount++;
				SetWindowCount(PUB_iInstanceCount.ToString());
				SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		#endregion


		/// <summary>
		/// The extended data is cast before base is called, so a saved record lacking symbol-dash
		/// data fails here and is only logged.
		/// </summary>
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				SvSymbolDashData oData = (SvSymbolDashData)oSvData[SvWindowDataPos.ExtendedData];
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);

				// Only the restore of an unclosed window reads the saved symbol fields; a model
				// applied to a new window gives layout alone.
				if (bIsUnclosedWindow)
				{
					// Raises the shared instance counter to at least the saved value. New windows
					// then get counts above any restored one.
					if (PUB_iInstanceCount < (int)oData[SvSymbolDashDataPos.InstanceCount])
					{
						PUB_iInstanceCount = (int)oData[SvSymbolDashDataPos.InstanceCount];
					}

					// Without a stored count, the count is recovered by parsing it from the saved
					// title text.
					if (oSvData[SvWindowDataPos.WindowCount] != null)
					{
						SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
					}
					else
					{
						SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));
					}

					// These are restored before the constructor calls PopulateAccount, which is
					// how the saved account ends up selected.
					PRI_sIBID = (string)oData[SvSymbolDashDataPos.IB];
					PRI_sAccKey = (string)oData[SvSymbolDashDataPos.AccountKey];
					PRI_sSymbol = (string)oData[SvSymbolDashDataPos.Symbol];
					PRI_sExchange = (string)oData[SvSymbolDashDataPos.Exchange];

					if (!string.IsNullOrEmpty(PRI_sSymbol))
					{
						// Only the text box is filled here. FrmLoad later runs GetSymbolInfo,
						// which loads the symbol and records the accepted text in the Tag.
						PRI_oTxtSymbol.Text = PRI_sSymbol + "." + PRI_sExchange;
					}

					// The handle is only present when a symbol was saved (see GetExtendedData).
					if (oData[SvSymbolDashDataPos.ThisHandle] != null)
					{
						// The saved key replaces the one generated at construction, unless another
						// window already holds it.
						ReplaceHandle((int)oData[SvSymbolDashDataPos.ThisHandle]);
					}
				}

				// Runs even when not restoring, so model and restored windows both get their
				// window parameters.
				SetWindowParams(oSvData);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void SetAccounts()
		{
			try
			{
				PRI_oAccData = new SortedList<string, string>();
				string[] sAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(PRI_sIBID);
				for (int i = 0; i < sAccounts.Length; i++)
				{
					PRI_oAccData.Add(sAccounts[i], AppMain.GetAccountId(sAccounts[i]));
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public override void SetWindowText()
		{
			try
			{
				// User types "3" and "2", and windows with no IB, keep the base title. Other users
				// get " - IB" appended once. A title already carrying a suffix is left alone.
				if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString() || AppMain.PUB_oLoginDetails.sUserType == 2.ToString() || MainFrame.IsEmpty(PRI_sIBID))
				{
					base.SetWindowText();
					return;
				}

				// First call: the title becomes the cover name plus " - " plus the IB.
				if (PRI_sTitle == null)
				{
					PRI_sTitle = GetWindowNameCover() + " - " + PRI_sIBID;
				}
				else if (PRI_sTitle == GetWindowNameCover())
				{
					PRI_sTitle = PRI_sTitle + " - " + PRI_sIBID;
				}

				base.SetWindowText();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// components owns the timers and the grid menu, so they are released only on an
				// explicit dispose.
				if (bDisposing && components != null)
				{
					components.Dispose();
				}
				// The catch also calls base, so the form is disposed even if releasing components
				// throws.
				base.Dispose(bDisposing);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); base.Dispose(bDisposing); }
		}

		/// <summary>
		/// Detaches from the symbol finder, the main frame, the timers and the shared client, and
		/// frees the instance key. The shared client outlives this window, so any handler left
		/// attached would keep calling into a closed form.
		/// </summary>
		protected override void UnSubscribeOnClose()
		{
			try
			{
				// PRI_oRequest comes from the base class; a live request is removed from the
				// connection before the window goes.
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
				}

				PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;

				// Freeing the key lets GetNextHandle hand it out again.
				if (PRI_iThisInstance != -1)
				{
					PRI_oThisKeys.Remove(PRI_iThisInstance);
				}

				// These handlers are added in FrmLoad; removing them keeps the main frame from
				// calling into a closed window.
				AppMain.PUB_oMainFrame.Deactivate -= FrmMainFrameDeactivate;
				AppMain.PUB_oMainFrame.Activated -= FrmMainFrameActivate;

				// Both timers are stopped so no tick reaches the form after close.
				PRI_oTmResize.Enabled = false;
				PRI_oTmPrg.Enabled = false;

				// The chart is hidden before unsubscribing so the shared client stops drawing into
				// this window's panel first.
				PRI_oBMClient.HideChart(this);
				PRI_oBMClient.UnSubscribeSymbol(this);

				// Removing a handler that was never added is a no-op for C# events, so all three
				// removals are harmless even if InitPrgs skipped a subscription.
				BMClient.PUB_oJRE.OnStatusChanged -= OnStatusChanged;
				BMClient.PUB_oBM.OnStatusChanged -= OnStatusChanged;
				PRI_oBMClient.OnStatusChanged -= OnStatusChanged;

				// Base cleanup runs last, after this window's own links are cut.
				base.UnSubscribeOnClose();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				// CommonInit runs before the symbol finder and the status bars are set up.
				CommonInit();
				ProcessAccount();

				// The finder must exist before ProcessNewSymbol, which may start a search with it.
				PRI_oSymbolFinder = new SymbolFinder(true);
				PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;

				// Starts a search for a restored symbol that is not yet in the market store; the
				// result arrives in OnSymbolSearch.
				ProcessNewSymbol();

				PRI_oPnlGrid.BackColor = Color.Black;
				InitPrgs();

				OmneConnDetails.LogIfEnabled("OF: FrmLoad-> GetSymbolInfo");
				// Loads the restored symbol now if the market store already has it. Otherwise this
				// returns quietly and the search callback loads it.
				GetSymbolInfo(null, false, false);
				CenterMsg();

				// The symbol box sits 40 px left of the settings toolbar's right edge.
				PRI_oPnlSym.Left = PRI_oTbSettings.Right - 40;

				// Main-frame activation changes the symbol underline colour for attached windows.
				AppMain.PUB_oMainFrame.Deactivate += FrmMainFrameDeactivate;
				AppMain.PUB_oMainFrame.Activated += FrmMainFrameActivate;

				// Focus is moved only after load completes, so it lands on the refresh link
				// instead of the symbol box.
				this.BeginInvoke(new Action(() =>
				{
					PRI_oLblRefresh.Select();
					PRI_oLblRefresh.Focus();
				}));
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void ProcessNewSymbol()
		{
			try
			{
				// Both parts are needed to build a token; a window without a restored symbol skips
				// this.
				if (!string.IsNullOrEmpty(PRI_sSymbol) && !string.IsNullOrEmpty(PRI_sExchange))
				{
					string sToken = AppMain.generateToken(PRI_sExchange, PRI_sSymbol);
					// A symbol the store already holds needs no search, because GetSymbolInfo
					// finds it directly.
					if (!AppMain.PUB_oMarketStore.Contains(sToken))
					{
						// The return value marks whether a search is now pending, which
						// ProcessToken checks before starting another.
						PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(PRI_sSymbol, PRI_sExchange, null, true, false);
					}
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void StartTimer()
		{
			try
			{
				// Guards against restarting a timer that is already running.
				if (!PRI_oTmPrg.Enabled)
				{
					PRI_oTmPrg.Start();
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void OnSymbolSearch(string sToken, object oContext)
		{
			try
			{
				// The finder may call back after the window has closed or before its handle
				// exists; the result is then dropped.
				if (!IsHandleCreated || IsDisposed || Disposing)
				{
					return;
				}

				// Results can come from another thread, so the same call is posted to the UI
				// thread and handled there.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action<string, object>(OnSymbolSearch), sToken, oContext);
					return;
				}

				// Any result, found or not, ends the pending search.
				PRI_bSymRqSent = false;

				if (oContext as string == SEARCH_CURR)
				{
					return;
				}

				// A null token means the search found nothing, so the window drops its symbol.
				if (sToken == null)
				{
					OmneConnDetails.LogIfEnabled("OF: OnSymbolSearch-> ResetScreen");
					ResetScreen();
					return;
				}

				MarketRecord oRec;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
				{
					OmneConnDetails.LogIfEnabled("OF: OnSymbolSearch-> GetSymbolInfo");
					// With reset true, the previous symbol's subscription is cleared before the
					// new one is loaded.
					GetSymbolInfo(oRec, true, false);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void PopulateAccount()
		{
			try
			{
				// Fills the searchable combo and sets up the account link label alongside it.
				PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, PRI_oLblAcc);

				if (!MainFrame.IsEmpty(PRI_sAccKey))
				{
					// The combo holds formatted IDs, so the key is converted before selection.
					PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(PRI_sAccKey);
				}

				// Starts with the label showing and the combo hidden.
				EnDisAccountSelection(false);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		#region Own Methods

		public static void InitWOStart()
		{
			try
			{
				// The static constructor already calls this, so later calls find the client
				// present and do nothing.
				if (PRI_oBMClient == null)
				{
					PRI_oBMClient = new BMClient();
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Shows the helper-service bars only while the client is still starting and not failed. A
		/// bar that is not yet at 100 is subscribed for updates. Once ready or failed, both helper
		/// bars show as done.
		/// </summary>
		private void InitPrgs()
		{
			try
			{
				if (!PRI_oBMClient.PRI_bReady && PRI_oBMClient.PRI_dPercent != -1)
				{
					if (BMClient.PUB_oJRE.Percent != 100)
					{
						InitPrg(BMClient.PUB_oJRE.CurrStatus, BMClient.PUB_oJRE.Percent, PRI_oPrgJRE, PRI_oLblJRE);
						// Removing before adding keeps a single subscription when InitPrgs runs
						// again for each new symbol.
						BMClient.PUB_oJRE.OnStatusChanged -= OnStatusChanged;
						BMClient.PUB_oJRE.OnStatusChanged += OnStatusChanged;
					}
					else
					{
						InitPrg(string.Empty, 100, PRI_oPrgJRE, PRI_oLblJRE);
					}

					if (BMClient.PUB_oBM.Percent != 100)
					{
						InitPrg(BMClient.PUB_oBM.CurrStatus, BMClient.PUB_oBM.Percent, PRI_oPrgBM, PRI_oLblBM);
						BMClient.PUB_oBM.OnStatusChanged -= OnStatusChanged;
						BMClient.PUB_oBM.OnStatusChanged += OnStatusChanged;
					}
					else
					{
						InitPrg(string.Empty, 100, PRI_oPrgBM, PRI_oLblBM);
					}
				}
				else
				{
					InitPrg(string.Empty, 100, PRI_oPrgJRE, PRI_oLblJRE);
					InitPrg(string.Empty, 100, PRI_oPrgBM, PRI_oLblBM);
				}

				// The chart bar follows the client when a symbol is set or when the client has
				// failed (-1), so an error is shown even without a symbol.
				if (PRI_sSymbol != null || PRI_oBMClient.PRI_dPercent == -1)
				{
					InitPrg(PRI_oBMClient.PRI_sCurrStatus, PRI_oBMClient.PRI_dPercent, PRI_oPrgOF, PRI_oLblOF);
				}
				else
				{
					InitPrg(string.Empty, 100, PRI_oPrgOF, PRI_oLblOF);
				}

				// Always subscribes to the client's own status, whatever state the helper bars are
				// in.
				PRI_oBMClient.OnStatusChanged -= OnStatusChanged;
				PRI_oBMClient.OnStatusChanged += OnStatusChanged;
				// The message panel appears only if a symbol is set.
				EnDisPrg(true);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Sets a bar's state from a status and a percentage. An empty status always clears the bar
		/// whatever the percentage. Otherwise -1 means error, 100 means complete, and anything else
		/// means in progress.
		/// </summary>
		private void InitPrg(string sStatus, double dPc, Progress oPrg, System.Windows.Forms.Label oLbl)
		{
			try
			{
				// Each call resets the bar colour, replacing any colour copied from another bar.
				oPrg.ProgressFGColor = Color.DeepSkyBlue;

				OmneConnDetails.LogIfEnabled("OF: InitPrg-> " + oLbl.Name + "-> " + sStatus + ", " + dPc + "%");
				// For example ("", -1) gives None, ("Failed", -1) gives Error, and ("Ready", 40)
				// gives Progress at 40.
				if (string.IsNullOrEmpty(sStatus))
				{
					oPrg.CurrentStatus = Status.None;
					oLbl.Text = string.Empty;
				}
				else if (dPc == -1)
				{
					oPrg.CurrentStatus = Status.Error;
					oLbl.Text = sStatus;
				}
				else if (dPc == 100)
				{
					oPrg.CurrentStatus = Status.Complete;
					oLbl.Text = sStatus;
				}
				else
				{
					oPrg.CurrentStatus = Status.Progress;
					oPrg.Percent = dPc;
					oLbl.Text = sStatus;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// The message panel appears only when enabling with a symbol present. Disabling always
		/// hides it.
		/// </summary>
		private void EnDisPrg(bool bEnable)
		{
			try
			{
				if (bEnable)
				{
					if (PRI_sSymbol != null)
					{
						PRI_oPnlMsg.Visible = true;
					}
					else
					{
						PRI_oPnlMsg.Visible = false;
					}
				}
				else
				{
					PRI_oPnlMsg.Visible = false;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Unlike InitPrg, 100 here clears the bar to None rather than Complete. The label is
		/// logged and rewritten only when its text actually changes.
		/// </summary>
		private void UpdatePrgStatus(string sStatus, double dPc, Progress oPrg, System.Windows.Forms.Label oLbl)
		{
			try
			{
				// The percent is stored even for -1 and 100; only the displayed state differs.
				oPrg.Percent = dPc;
				if (oLbl.Text != sStatus)
				{
					OmneConnDetails.LogIfEnabled("OF: UpdatePrgStatus-> " + oLbl.Name + "-> " + sStatus + ", " + dPc + "%");
					oLbl.Text = sStatus;
				}

				// For example ("Loading...", 94) shows progress at 94, while ("", 100) clears the
				// bar.
				if (dPc == 100)
				{
					oPrg.CurrentStatus = Status.None;
				}
				else if (dPc == -1)
				{
					oPrg.CurrentStatus = Status.Error;
				}
				else
				{
					oPrg.CurrentStatus = Status.Progress;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Status events can come from other threads, so the work is posted to the UI thread.
		/// Before the handle exists BeginInvoke would throw, so those events are dropped.
		/// </summary>
		private void OnStatusChanged(object oSender, StatusEventArgs oArgs)
		{
			try
			{
				if (!IsHandleCreated)
				{
					return;
				}

				// Posts the one-argument overload with the sender, which picks the bar to update.
				this.BeginInvoke(new Action<object>(OnStatusChanged), oSender);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void OnStatusChanged(object oSender)
		{
			try
			{
				// Each status change shows the message panel again when a symbol is set.
				EnDisPrg(true);
				// Senders are compared by reference against the two shared helper objects.
				if (oSender == BMClient.PUB_oJRE)
				{
					UpdatePrgStatus(BMClient.PUB_oJRE.CurrStatus, BMClient.PUB_oJRE.Percent, PRI_oPrgJRE, PRI_oLblJRE);
				}
				else if (oSender == BMClient.PUB_oBM)
				{
					UpdatePrgStatus(BMClient.PUB_oBM.CurrStatus, BMClient.PUB_oBM.Percent, PRI_oPrgBM, PRI_oLblBM);
				}
				else if (PRI_sSymbol != null)
				{
					UpdatePrgStatus(PRI_oBMClient.PRI_sCurrStatus, PRI_oBMClient.PRI_dPercent, PRI_oPrgOF, PRI_oLblOF);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Driven by window message 0x402, whose LParam selects the bar.
		/// </summary>
		private void StatusChanged(int iType)
		{
			try
			{
				// iType - 0 = OF Server, 1 = JRE, 2 = BM
				if (iType == 1)
				{
					UpdatePrgStatus(BMClient.PUB_oJRE.CurrStatus, BMClient.PUB_oJRE.Percent, PRI_oPrgJRE, PRI_oLblJRE);
				}
				else if (iType == 2)
				{
					UpdatePrgStatus(BMClient.PUB_oBM.CurrStatus, BMClient.PUB_oBM.Percent, PRI_oPrgBM, PRI_oLblBM);
				}
				else if (PRI_sSymbol != null)
				{
					UpdatePrgStatus(PRI_oBMClient.PRI_sCurrStatus, PRI_oBMClient.PRI_dPercent, PRI_oPrgOF, PRI_oLblOF);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public void UpdateStatusError(string sStatus)
		{
			try
			{
				// The client may report errors from its own thread, so the call is posted to the
				// UI thread.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action<string>(UpdateStatusError), sStatus);
					return;
				}

				// -1 shows the text as an error and stops the animation timer.
				StatusChangedLocal(sStatus, -1);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Updates the chart bar only while a symbol is set, unless forced. An error (-1) also
		/// stops the progress animation timer.
		/// </summary>
		private void StatusChangedLocal(string sStatus, double dPc, bool bForce = default)
		{
			try
			{
				if (PRI_sSymbol != null || bForce)
				{
					OmneConnDetails.LogIfEnabled("OF: StatusChangedLocal-> " + sStatus + ", " + dPc + "%, Force-> " + bForce);
					UpdatePrgStatus(sStatus, dPc, PRI_oPrgOF, PRI_oLblOF);
					// An empty status clears the bar whatever percentage UpdatePrgStatus set.
					if (string.IsNullOrEmpty(sStatus))
					{
						PRI_oPrgOF.CurrentStatus = Status.None;
					}
					if (dPc == -1)
					{
						// Stopping the timer keeps later ticks from overwriting the error with
						// animation steps.
						PRI_oTmPrg.Enabled = false;
					}
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// If the client itself is in error, that error stays visible. Otherwise the bar is reset
		/// with an empty status so it shows as idle.
		/// </summary>
		private void ClearStatus()
		{
			try
			{
				OmneConnDetails.LogIfEnabled("OF: ClearStatus");
				// A bar already at None is left alone; only the panel is hidden below.
				if (PRI_oPrgOF.CurrentStatus != Status.None)
				{
					if (PRI_oBMClient.PRI_dPercent == -1)
					{
						StatusChangedLocal(PRI_oBMClient.PRI_sCurrStatus, -1, true);
					}
					else
					{
						// With an empty status the bar ends at None; the 60 only becomes the
						// stored percent.
						StatusChangedLocal(string.Empty, 60, true);
					}
				}
				// The message panel is hidden in either case.
				EnDisPrg(false);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// With no record it looks up the current symbol. A reset request without a record does
		/// nothing. Clearing from outside with no symbol also clears the status.
		/// </summary>
		public void GetSymbolInfo(MarketRecord oRec = default, bool bReset = default, bool bFromOutside = default)
		{
			string sToken;
			try
			{
				OmneConnDetails.LogIfEnabled("OF: GetSymbolInfo Rec-> " + (oRec != null) + ", Reset-> " + bReset + ", Outside-> " + bFromOutside);
				if (oRec == null)
				{
					// A reset call always comes with a record, so a reset without one has nothing
					// to load.
					if (bReset)
						return;

					// With no symbol the call ends here. Only callers from outside also get the
					// status cleared.
					if (string.IsNullOrEmpty(PRI_sSymbol))
					{
						if (bFromOutside)
						{
							ClearStatus();
						}
						return;
					}

					sToken = AppMain.generateToken(PRI_sExchange, PRI_sSymbol);
					// A symbol missing from the store is not searched for here; ProcessNewSymbol
					// or ProcessToken start that search.
					if (!AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
						return;
				}

				if (bReset)
				{
					// Clears the old symbol and its subscription before the new record's fields
					// are written.
					ResetScreen();
				}

				// Field 1 is what the user sees as symbol and field 0 as exchange. The Real*
				// values are what the chart service is subscribed with.
				PRI_sSymbol = oRec.Get(1);
				PRI_sExchange = oRec.Get(0);

				PRI_sRealSymbol = oRec.RealSymbol;
				PRI_sRealExchange = oRec.RealExchange;
				PRI_oTxtSymbol.Text = PRI_sSymbol + "." + PRI_sExchange;

				// The Tag stores the last accepted text so validation and Enter can skip an
				// unchanged entry.
				PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;

				// The text box and fields are already updated, but nothing is subscribed without a
				// valid key.
				if (PRI_iThisInstance == -1)
				{
					AppMain.pMessage("Invalid handle");
					return;
				}

				// Runs again for each symbol so the bars match the client's current state.
				InitPrgs();

				// Until the client is ready only the startup bars are shown. The symbol is not
				// subscribed yet.
				if (!PRI_oBMClient.PRI_bReady)
				{
					return;
				}

				// Start the processing
				UpdateStatus("Getting symbol info...");

				// The progress animation starts from the numeric value of the current phase.
				oCurrBMStatus = BMClient.BMStatus.WeltenoLogin;
				dCurrBMPc = (int)oCurrBMStatus;

				// The chart bar takes the JRE bar's colour for this run.
				PRI_oPrgOF.ProgressFGColor = PRI_oPrgJRE.ProgressFGColor;
				StatusChangedLocal("Getting symbol info...", 60);

				// The client then embeds the chart and reports back through SetEmdedStatus.
				PRI_oBMClient.SubscribeForSymbol(this);

				// Skipped when the timer is already running from an earlier load.
				if (!PRI_oTmPrg.Enabled)
				{
					// Posted so the timer starts after the current message finishes.
					this.BeginInvoke(new Action(StartTimer));
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Called by the shared client, possibly off the UI thread, when the chart is embedded. It
		/// moves progress to the loading phase.
		/// </summary>
		public void SetEmdedStatus(bool bEmbed)
		{
			try
			{
				// Posted to the UI thread because progress and timer state belong to it.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action<bool>(SetEmdedStatus), bEmbed);
					return;
				}

				// False only stores the flag; the progress state stays as it is.
				PRI_bEmbedOn = bEmbed;
				if (PRI_bEmbedOn)
				{
					UpdateStatus("Loading...");
					// Switching to SymInfo lets oTimerTick continue from this phase up to 100.
					oCurrBMStatus = BMClient.BMStatus.SymInfo;
					dCurrBMPc = (int)oCurrBMStatus;

					// While the resize timer runs, the timer tick drives progress instead of this
					// jump to 92.
					if (!PRI_oTmResize.Enabled)
					{
						StatusChangedLocal("Loading...", 92);
					}
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		void UpdateStatus(string sTxt, bool bRefresh = default)
		{
			try
			{
				// Only the message label changes; bRefresh plays no part here.
				PRI_oLblMsg.Text = sTxt;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// After a clone request, this counts calls while waiting for chart settings. If nothing
		/// arrives by the third call, the window is cloned without them. GotChartData sets the
		/// counter back to -1, which stops the fallback.
		/// </summary>
		protected override void OnTime(string sTime, int iLastSecond)
		{
			try
			{
				// For example, a clone request sets 0; three later calls reach 3, and the window
				// is cloned without settings.
				if (PRI_iRqChartData != -1)
				{
					PRI_iRqChartData++;
					if (PRI_iRqChartData >= 3)
					{
						// Calls the base clone directly, bypassing this class's override that
						// would ask the client again.
						base.CloneWindow();
						PRI_iRqChartData = -1;
					}
				}

				// Base time handling runs on every call, whether or not a clone is waiting.
				base.OnTime(sTime, iLastSecond);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		void CenterMsg()
		{
			try
			{
				// Centres the panel over the grid, shifted 140 px right and 40 px up. For a
				// 1092x367 grid and a 511x75 panel this gives (430, 106).
				PRI_oPnlMsg.Location = new Point((int)(PRI_oPnlGrid.Width / 2d - PRI_oPnlMsg.Width / 2d) + 140, (int)(PRI_oPnlGrid.Height / 2d - PRI_oPnlMsg.Height / 2d) - 40);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		protected override void CommonInit()
		{
			try
			{
				// Event wiring runs before the base setup.
				InitEvents();
				base.CommonInit();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderFlow));
			this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
			this.PRI_oLblRefresh = new System.Windows.Forms.LinkLabel();
			this.PRI_oLblMsg = new System.Windows.Forms.Label();
			this.PRI_oBnAccept = new System.Windows.Forms.Button();
			this.PRI_oPnlMsg = new System.Windows.Forms.Panel();
			this.PRI_oLblOF = new System.Windows.Forms.Label();
			this.PRI_oLblBM = new System.Windows.Forms.Label();
			this.PRI_oLblJRE = new System.Windows.Forms.Label();
			this.PRI_oPrgJRE = new Progress();
			this.PRI_oPrgBM = new Progress();
			this.PRI_oPrgOF = new Progress();
			this.PRI_oPnlPNL = new PanelWithBorder();
			this.PRI_oLblAccount = new System.Windows.Forms.Label();
			this.PRI_oCbAccount = new ComboBoxEx();
			this.PRI_oMnuGrid = new ContextMenuStripEx(this.components);
			this.PRI_oMnuOB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuQB = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuSep21 = new System.Windows.Forms.ToolStripSeparator();
			this.PRI_oMnuAO = new System.Windows.Forms.ToolStripMenuItem();
			this.PRI_oMnuPositions = new System.Windows.Forms.ToolStripMenuItem();
			this.msg = new System.Windows.Forms.RichTextBox();
			this.PRI_oPnlSym = new System.Windows.Forms.Panel();
			this.PRI_oPnlULine = new System.Windows.Forms.Panel();
			this.PRI_oPnlSymbol = new System.Windows.Forms.Panel();
			this.PRI_oTxtSymbol = new AlphaText();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.PRI_oTmPrg = new System.Windows.Forms.Timer(this.components);
			this.PRI_oTmResize = new System.Windows.Forms.Timer(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.PRI_oLblAcc = new LinkLabelEx();
            this.PRI_oCbAccounts = new ComboBoxSearchable();
            this.PRI_oPnlCover = new System.Windows.Forms.Panel();
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oPnlGrid.SuspendLayout();
            this.PRI_oPnlMsg.SuspendLayout();
            this.PRI_oPnlPNL.SuspendLayout();
            this.PRI_oMnuGrid.SuspendLayout();
            this.PRI_oPnlSym.SuspendLayout();
            this.PRI_oPnlSymbol.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.ImageList = this.PRI_oImTbButtons;
            this.PRI_oTbSettings.Location = new System.Drawing.Point(18, 2);
            this.PRI_oTbSettings.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.PRI_oTbSettings.Size = new System.Drawing.Size(340, 42);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Size = new System.Drawing.Size(1092, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlToolbar.BackgroundImage")));
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oPnlSym);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oPnlCover);
            this.PRI_oPnlToolbar.Controls.Add(this.linkLabel1);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oLblAcc);
            this.PRI_oPnlToolbar.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oPnlToolbar.Location = new System.Drawing.Point(332, 0);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(760, 40);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oCbAccounts, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oLblAcc, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.linkLabel1, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oPnlCover, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oTbSettings, 0);
            this.PRI_oPnlToolbar.Controls.SetChildIndex(this.PRI_oPnlSym, 0);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Size = new System.Drawing.Size(332, 40);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 529);
            this.PRI_oSbMain.Size = new System.Drawing.Size(1092, 22);
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 858;
            // 
            // PRI_oLblPBO
            // 
            this.PRI_oLblPBO.Location = new System.Drawing.Point(350, 441);
            // 
            // PRI_oLblTPBR
            // 
            this.PRI_oLblTPBR.Location = new System.Drawing.Point(210, 440);
            // 
            // PRI_oLblSearchClose
            // 
            this.PRI_oLblSearchClose.Location = new System.Drawing.Point(318, 10);
            // 
            // PRI_oPnlGrid
            // 
            this.PRI_oPnlGrid.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblRefresh);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oLblMsg);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oBnAccept);
            this.PRI_oPnlGrid.Controls.Add(this.PRI_oPnlMsg);
            this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
            this.PRI_oPnlGrid.Size = new System.Drawing.Size(1092, 367);
            this.PRI_oPnlGrid.TabIndex = 0;
            // 
            // PRI_oLblRefresh
            // 
            this.PRI_oLblRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oLblRefresh.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblRefresh.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblRefresh.LinkColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oLblRefresh.Location = new System.Drawing.Point(568, 320);
            this.PRI_oLblRefresh.Name = "PRI_oLblRefresh";
            this.PRI_oLblRefresh.Size = new System.Drawing.Size(96, 25);
            this.PRI_oLblRefresh.TabIndex = 1;
            this.PRI_oLblRefresh.TabStop = true;
            this.PRI_oLblRefresh.Text = "Refresh";
            this.PRI_oLblRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblRefresh.Visible = false;
            this.PRI_oLblRefresh.Click += new System.EventHandler(this.LblRefreshClick);
            // 
            // PRI_oLblMsg
            // 
            this.PRI_oLblMsg.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PRI_oLblMsg.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblMsg.ForeColor = System.Drawing.Color.Gray;
            this.PRI_oLblMsg.Location = new System.Drawing.Point(301, 237);
            this.PRI_oLblMsg.Name = "PRI_oLblMsg";
            this.PRI_oLblMsg.Size = new System.Drawing.Size(525, 46);
            this.PRI_oLblMsg.TabIndex = 0;
            this.PRI_oLblMsg.Text = "Loading. Please wait...";
            this.PRI_oLblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PRI_oLblMsg.Visible = false;
            // 
            // PRI_oBnAccept
            // 
            this.PRI_oBnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PRI_oBnAccept.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oBnAccept.FlatAppearance.BorderSize = 0;
            this.PRI_oBnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PRI_oBnAccept.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.PRI_oBnAccept.ForeColor = System.Drawing.Color.White;
            this.PRI_oBnAccept.Location = new System.Drawing.Point(433, 314);
            this.PRI_oBnAccept.Name = "PRI_oBnAccept";
            this.PRI_oBnAccept.Size = new System.Drawing.Size(106, 28);
            this.PRI_oBnAccept.TabIndex = 124;
            this.PRI_oBnAccept.Text = "&Refresh";
            this.PRI_oBnAccept.UseVisualStyleBackColor = false;
            this.PRI_oBnAccept.Visible = false;
            this.PRI_oBnAccept.Click += new System.EventHandler(this.LblRefreshClick);
            // 
            // PRI_oPnlMsg
            // 
            this.PRI_oPnlMsg.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PRI_oPnlMsg.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlMsg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oLblOF);
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oLblBM);
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oLblJRE);
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oPrgJRE);
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oPrgBM);
            this.PRI_oPnlMsg.Controls.Add(this.PRI_oPrgOF);
            this.PRI_oPnlMsg.Location = new System.Drawing.Point(428, 129);
            this.PRI_oPnlMsg.Name = "PRI_oPnlMsg";
            this.PRI_oPnlMsg.Padding = new System.Windows.Forms.Padding(1);
            this.PRI_oPnlMsg.Size = new System.Drawing.Size(511, 75);
            this.PRI_oPnlMsg.TabIndex = 1;
            this.PRI_oPnlMsg.Visible = false;
            this.PRI_oPnlMsg.VisibleChanged += new System.EventHandler(this.PRI_oPnlMsg_VisibleChanged);
            // 
            // PRI_oLblOF
            // 
            this.PRI_oLblOF.AutoSize = true;
            this.PRI_oLblOF.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblOF.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblOF.ForeColor = System.Drawing.Color.Silver;
            this.PRI_oLblOF.Location = new System.Drawing.Point(72, 50);
            this.PRI_oLblOF.Name = "PRI_oLblOF";
            this.PRI_oLblOF.Size = new System.Drawing.Size(18, 16);
            this.PRI_oLblOF.TabIndex = 128;
            this.PRI_oLblOF.Text = "of";
            // 
            // PRI_oLblBM
            // 
            this.PRI_oLblBM.AutoSize = true;
            this.PRI_oLblBM.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblBM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblBM.ForeColor = System.Drawing.Color.Silver;
            this.PRI_oLblBM.Location = new System.Drawing.Point(72, 31);
            this.PRI_oLblBM.Name = "PRI_oLblBM";
            this.PRI_oLblBM.Size = new System.Drawing.Size(22, 16);
            this.PRI_oLblBM.TabIndex = 5;
            this.PRI_oLblBM.Text = "bm";
            // 
            // PRI_oLblJRE
            // 
            this.PRI_oLblJRE.AutoSize = true;
            this.PRI_oLblJRE.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblJRE.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblJRE.ForeColor = System.Drawing.Color.Silver;
            this.PRI_oLblJRE.Location = new System.Drawing.Point(72, 11);
            this.PRI_oLblJRE.Name = "PRI_oLblJRE";
            this.PRI_oLblJRE.Size = new System.Drawing.Size(23, 16);
            this.PRI_oLblJRE.TabIndex = 4;
            this.PRI_oLblJRE.Text = "jre";
            this.PRI_oLblJRE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oPrgJRE
            // 
            this.PRI_oPrgJRE.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPrgJRE.CurrentStatus = Status.None;
            this.PRI_oPrgJRE.Location = new System.Drawing.Point(14, 12);
            this.PRI_oPrgJRE.Name = "PRI_oPrgJRE";
            this.PRI_oPrgJRE.Percent = 0;
            this.PRI_oPrgJRE.ProgressBGColor = System.Drawing.Color.Gray;
            this.PRI_oPrgJRE.ProgressFGColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oPrgJRE.Size = new System.Drawing.Size(54, 14);
            this.PRI_oPrgJRE.TabIndex = 125;
            // 
            // PRI_oPrgBM
            // 
            this.PRI_oPrgBM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPrgBM.CurrentStatus = Status.None;
            this.PRI_oPrgBM.Location = new System.Drawing.Point(14, 32);
            this.PRI_oPrgBM.Name = "PRI_oPrgBM";
            this.PRI_oPrgBM.Percent = 0;
            this.PRI_oPrgBM.ProgressBGColor = System.Drawing.Color.Gray;
            this.PRI_oPrgBM.ProgressFGColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oPrgBM.Size = new System.Drawing.Size(54, 14);
            this.PRI_oPrgBM.TabIndex = 126;
            // 
            // PRI_oPrgOF
            // 
            this.PRI_oPrgOF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PRI_oPrgOF.CurrentStatus = Status.None;
            this.PRI_oPrgOF.Location = new System.Drawing.Point(14, 52);
            this.PRI_oPrgOF.Name = "PRI_oPrgOF";
            this.PRI_oPrgOF.Percent = 0;
            this.PRI_oPrgOF.ProgressBGColor = System.Drawing.Color.Gray;
            this.PRI_oPrgOF.ProgressFGColor = System.Drawing.Color.DeepSkyBlue;
            this.PRI_oPrgOF.Size = new System.Drawing.Size(54, 14);
            this.PRI_oPrgOF.TabIndex = 127;
            // 
            // PRI_oPnlPNL
            // 
            this.PRI_oPnlPNL.Angle = 90;
            this.PRI_oPnlPNL.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlPNL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PRI_oPnlPNL.BackgroundImage")));
            this.PRI_oPnlPNL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRI_oPnlPNL.BellShape = false;
            this.PRI_oPnlPNL.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlPNL.Controls.Add(this.PRI_oLblAccount);
            this.PRI_oPnlPNL.Controls.Add(this.PRI_oCbAccount);
            this.PRI_oPnlPNL.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlPNL.GradientColor1 = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oPnlPNL.GradientColor2 = System.Drawing.SystemColors.Control;
            this.PRI_oPnlPNL.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlPNL.ManualRepaint = false;
            this.PRI_oPnlPNL.Name = "PRI_oPnlPNL";
            this.PRI_oPnlPNL.Size = new System.Drawing.Size(1092, 26);
            this.PRI_oPnlPNL.TabIndex = 1;
            this.PRI_oPnlPNL.Visible = false;
            // 
            // PRI_oLblAccount
            // 
            this.PRI_oLblAccount.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblAccount.Location = new System.Drawing.Point(6, 6);
            this.PRI_oLblAccount.Name = "PRI_oLblAccount";
            this.PRI_oLblAccount.Size = new System.Drawing.Size(52, 14);
            this.PRI_oLblAccount.TabIndex = 1;
            this.PRI_oLblAccount.Text = "Account";
            // 
            // PRI_oCbAccount
            // 
            this.PRI_oCbAccount.AutoDropDown = true;
            this.PRI_oCbAccount.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oCbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PRI_oCbAccount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oCbAccount.IsNullable = false;
            this.PRI_oCbAccount.Location = new System.Drawing.Point(60, 2);
            this.PRI_oCbAccount.MaxDropDownItems = 16;
            this.PRI_oCbAccount.Name = "PRI_oCbAccount";
            this.PRI_oCbAccount.Size = new System.Drawing.Size(208, 24);
            this.PRI_oCbAccount.TabIndex = 0;
            this.PRI_oCbAccount.Tag2 = null;
            this.PRI_oCbAccount.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
            // 
            // PRI_oMnuGrid
            // 
            this.PRI_oMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PRI_oMnuOB,
            this.PRI_oMnuQB,
            this.PRI_oMnuSep21,
            this.PRI_oMnuAO,
            this.PRI_oMnuPositions});
            this.PRI_oMnuGrid.Name = "PRI_oMnuGrid";
            this.PRI_oMnuGrid.Size = new System.Drawing.Size(192, 98);
            // 
            // PRI_oMnuOB
            // 
            this.PRI_oMnuOB.Name = "PRI_oMnuOB";
            this.PRI_oMnuOB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.PRI_oMnuOB.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuOB.Text = "Order Book";
            this.PRI_oMnuOB.Click += new System.EventHandler(this.MnuShowOBClick);
            // 
            // PRI_oMnuQB
            // 
            this.PRI_oMnuQB.Name = "PRI_oMnuQB";
            this.PRI_oMnuQB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.PRI_oMnuQB.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuQB.Text = "Quote Board";
            this.PRI_oMnuQB.Click += new System.EventHandler(this.MnuQBClick);
            // 
            // PRI_oMnuSep21
            // 
            this.PRI_oMnuSep21.Name = "PRI_oMnuSep21";
            this.PRI_oMnuSep21.Size = new System.Drawing.Size(188, 6);
            // 
            // PRI_oMnuAO
            // 
            this.PRI_oMnuAO.Name = "PRI_oMnuAO";
            this.PRI_oMnuAO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.PRI_oMnuAO.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuAO.Text = "Recent Orders";
            this.PRI_oMnuAO.Click += new System.EventHandler(this.MnuAOClick);
            // 
            // PRI_oMnuPositions
            // 
            this.PRI_oMnuPositions.Name = "PRI_oMnuPositions";
            this.PRI_oMnuPositions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PRI_oMnuPositions.Size = new System.Drawing.Size(191, 22);
            this.PRI_oMnuPositions.Text = "View Positions";
            this.PRI_oMnuPositions.Click += new System.EventHandler(this.MnuPositionsClick);
            // 
            // msg
            // 
            this.msg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.msg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.msg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.msg.Location = new System.Drawing.Point(0, 367);
            this.msg.Name = "msg";
            this.msg.Size = new System.Drawing.Size(1092, 96);
            this.msg.TabIndex = 130;
            this.msg.Text = "";
            this.msg.Visible = false;
            // 
            // PRI_oPnlSym
            // 
            this.PRI_oPnlSym.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlSym.Controls.Add(this.PRI_oPnlULine);
            this.PRI_oPnlSym.Controls.Add(this.PRI_oPnlSymbol);
            this.PRI_oPnlSym.Location = new System.Drawing.Point(330, 7);
            this.PRI_oPnlSym.Name = "PRI_oPnlSym";
            this.PRI_oPnlSym.Size = new System.Drawing.Size(120, 27);
            this.PRI_oPnlSym.TabIndex = 1;
            // 
            // PRI_oPnlULine
            // 
            this.PRI_oPnlULine.BackColor = System.Drawing.Color.LimeGreen;
            this.PRI_oPnlULine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PRI_oPnlULine.Location = new System.Drawing.Point(0, 26);
            this.PRI_oPnlULine.Name = "PRI_oPnlULine";
            this.PRI_oPnlULine.Size = new System.Drawing.Size(120, 1);
            this.PRI_oPnlULine.TabIndex = 2;
            // 
            // PRI_oPnlSymbol
            // 
            this.PRI_oPnlSymbol.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.PRI_oPnlSymbol.Controls.Add(this.PRI_oTxtSymbol);
            this.PRI_oPnlSymbol.Location = new System.Drawing.Point(0, 5);
            this.PRI_oPnlSymbol.Name = "PRI_oPnlSymbol";
            this.PRI_oPnlSymbol.Size = new System.Drawing.Size(120, 20);
            this.PRI_oPnlSymbol.TabIndex = 1;
            this.PRI_oPnlSymbol.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlSymbolCover_Paint);
            // 
            // PRI_oTxtSymbol
            // 
            this.PRI_oTxtSymbol.BackAlpha = 0;
            this.PRI_oTxtSymbol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oTxtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtSymbol.ForeColor = System.Drawing.Color.White;
            this.PRI_oTxtSymbol.Location = new System.Drawing.Point(0, 0);
            this.PRI_oTxtSymbol.Multiline = true;
            this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
            this.PRI_oTxtSymbol.SelectAllOnEnter = false;
            this.PRI_oTxtSymbol.Size = new System.Drawing.Size(120, 20);
            this.PRI_oTxtSymbol.TabIndex = 1;
            this.PRI_oTxtSymbol.Tag = "";
            this.PRI_oTxtSymbol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.PRI_oTxtSymbol.Enter += new System.EventHandler(this.TxtSymbolEnter);
            this.PRI_oTxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSymbolKeyDown);
            this.PRI_oTxtSymbol.Leave += new System.EventHandler(this.TxtSymbolLeave);
            this.PRI_oTxtSymbol.Validated += new System.EventHandler(this.TxtSym_Validated);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.PRI_oPnlGrid);
            this.panel1.Controls.Add(this.msg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1092, 463);
            this.panel1.TabIndex = 131;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 364);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1092, 3);
            this.splitter1.TabIndex = 131;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // PRI_oTmPrg
            // 
            this.PRI_oTmPrg.Interval = 333;
            this.PRI_oTmPrg.Tick += new System.EventHandler(this.oTimerTick);
            // 
            // PRI_oTmResize
            // 
            this.PRI_oTmResize.Interval = 333;
            this.PRI_oTmResize.Tick += new System.EventHandler(this.TmResizeTick);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(383, 14);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(11, 16);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = " ";
            // 
            // PRI_oLblAcc
            // 
            this.PRI_oLblAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblAcc.AutoSize = true;
            this.PRI_oLblAcc.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblAcc.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblAcc.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblAcc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblAcc.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.PRI_oLblAcc.Location = new System.Drawing.Point(687, 13);
            this.PRI_oLblAcc.Name = "PRI_oLblAcc";
            this.PRI_oLblAcc.ShowFocusRect = true;
            this.PRI_oLblAcc.Size = new System.Drawing.Size(54, 18);
            this.PRI_oLblAcc.TabIndex = 46;
            this.PRI_oLblAcc.TabStop = true;
            this.PRI_oLblAcc.Tag2 = null;
            this.PRI_oLblAcc.Text = "Account";
            this.PRI_oLblAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PRI_oLblAcc.UseMnemonic = false;
            this.PRI_oLblAcc.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.PRI_oLblAcc.OnEnterPressed += new System.Windows.Forms.MethodInvoker(this.LblAccOnEnterPressed);
            this.PRI_oLblAcc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LblAccMouseUp);
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.BackColor = System.Drawing.Color.White;
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oCbAccounts.IsNullable = false;
            this.PRI_oCbAccounts.Location = new System.Drawing.Point(556, 13);
            this.PRI_oCbAccounts.MaxDropDownItems = 16;
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(180, 24);
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.TabIndex = 45;
            this.PRI_oCbAccounts.Tag2 = null;
            this.PRI_oCbAccounts.Visible = false;
            this.PRI_oCbAccounts.OnDropDownClosed += new System.EventHandler(this.OnCbAccountClosed);
            this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccountCommitted);
            this.PRI_oCbAccounts.Leave += new System.EventHandler(this.CbAccountLeave);
            // 
            // PRI_oPnlCover
            // 
            this.PRI_oPnlCover.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oPnlCover.Dock = System.Windows.Forms.DockStyle.Left;
            this.PRI_oPnlCover.Location = new System.Drawing.Point(0, 0);
            this.PRI_oPnlCover.Name = "PRI_oPnlCover";
            this.PRI_oPnlCover.Size = new System.Drawing.Size(465, 40);
            this.PRI_oPnlCover.TabIndex = 47;
            // 
            // OrderFlow
            // 
            this.ClientSize = new System.Drawing.Size(1092, 573);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PRI_oPnlPNL);
            this.Header = true;
            this.Name = "OrderFlow";
            this.Text = "Symbol Dashboard";
            this.Activated += new System.EventHandler(this.FrmActivate);
            this.Deactivate += new System.EventHandler(this.FrmDeactivate);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlPNL, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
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
            this.PRI_oPnlMsg.ResumeLayout(false);
            this.PRI_oPnlMsg.PerformLayout();
            this.PRI_oPnlPNL.ResumeLayout(false);
            this.PRI_oMnuGrid.ResumeLayout(false);
            this.PRI_oPnlSym.ResumeLayout(false);
            this.PRI_oPnlSymbol.ResumeLayout(false);
            this.PRI_oPnlSymbol.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		protected override void LoadIcons()
		{
			try
			{
				// The header image is read from an embedded resource stream. If that throws,
				// base.LoadIcons is skipped and only the log records it.
				this.PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Order_Flow.png"));
				base.LoadIcons();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public override void UpdateSettings()
		{
			try
			{
				base.UpdateSettings();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Can be called from the client's thread, so the flag is set on the UI thread.
		/// </summary>
		public void RqChartData()
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action(RqChartData));
					return;
				}
				PRI_bRqChartData = true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// The handle is saved only with a symbol, so a restored empty window keeps its freshly
		/// generated key.
		/// </summary>
		public SvData GetExtendedData()
		{
			try
			{
				// Record of what ApplyWindowData reads back when an unclosed window is restored.
				SvSymbolDashData oSvData = new SvSymbolDashData();
				oSvData[SvSymbolDashDataPos.InstanceCount] = SymbolDash.PUB_iInstanceCount;
				oSvData[SvSymbolDashDataPos.IB] = PRI_sIBID;
				oSvData[SvSymbolDashDataPos.AccountKey] = PRI_sAccKey;
				oSvData[SvSymbolDashDataPos.Symbol] = PRI_sSymbol;
				oSvData[SvSymbolDashDataPos.Exchange] = PRI_sExchange;
				if (PRI_iThisInstance != -1 && !(string.IsNullOrEmpty(PRI_sSymbol)))
				{
					oSvData[SvSymbolDashDataPos.ThisHandle] = PRI_iThisInstance;
				}
				// A failure returns null instead of partial data.
				return oSvData;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return null; }
		}

		#endregion

		#region Interface Implementation
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sMsg;
				// A result of 0 means the check failed, and sMsg holds the text shown to the user.
				int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
				if (iRet == 0)
				{
					AppMain.pMessage(sMsg, MessageBoxIcon.Error);
					return;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void ClearColumns(GridEx oGd)
		{
			try
			{
				oGd.FixedHeaderRows.Clear();
				oGd.Columns.Clear();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void InitEvents()
		{

		}

		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
		{

		}

		private void ProcessAccContracts()
		{
		}

		/// <summary>
		/// Adds a newly created account only if it belongs to this window's IB and is not already
		/// listed. Field 6 is the IB and field 24 the display text.
		/// </summary>
		private void CheckAndAddAccount(string sAccKey)
		{
			try
			{
				string sIBID;
				AccountRecord oRec;

				AppMain.PUB_oAccountStore.Contains(sAccKey, out oRec);
				sIBID = oRec.Get(6);

				if (PRI_sIBID != sIBID)
					return;

				// An account already listed is skipped, so repeated notices for it add nothing.
				if (!PRI_oAccData.ContainsKey(sAccKey))
				{
					PRI_oAccData.Add(sAccKey, oRec.Get(24));
					// The display text goes into the account combo on the PNL panel, not the
					// searchable combo in the toolbar.
					PRI_oCbAccount.Items.Add(oRec.Get(24));
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public string GetToken() { return null; }

		public void OnGenNotify(NotifyMsg oMsg)
		{
			string sKey;
			try
			{
				sKey = oMsg.sKey;
				// A notice that arrives while the form is closing is ignored.
				if (this.Disposing || this.IsDisposed)
				{
					return;
				}
				// Only new-account notices are handled here; all others fall through.
				switch (oMsg.iMessage)
				{
					case NotifyMsg.ACCOUNTNEW:
						CheckAndAddAccount(sKey);
						break;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void ProcessAccount()
		{
		}

		private void OnPosComplete()
		{
			try
			{
				ProcessAccContracts();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}
		#endregion

		/// <summary>
		/// The shortcuts open their windows and then still pass to base, so base handling also runs
		/// for these keys.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{
			try
			{
				if (oKeyData == (Keys.Control | Keys.O))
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

				// Base always gets the keys too, so its own handling still runs for these
				// shortcuts.
				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return true; }
		}

		#region PNL

		private void MnuPositionsClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryPA();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private bool TryPA()
		{
			try
			{
				PerformanceAnalysis oPA;
				ArrayList oList;

				// Nothing opens unless the token list can be built.
				if (!GetTokens(out oList))
				{
					return false;
				}

				// The positions window gets this window's account and attached state.
				oPA = new PerformanceAnalysis(PRI_sAccKey, Attached);

				string sToken;
				if (PRI_sAccKey != null)
				{
					// With an account set, the first token in the list preselects the position
					// keyed by account plus token.
					if (oList.Count > 0 && (sToken = oList[0] as string) != null)
					{
						oPA.SetSelectablePosition(PRI_sAccKey + sToken);
					}
				}


				oPA.Show();
				return true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return true; }
		}

		private void MnuAOClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryAO();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }

		}

		private bool TryAO()
		{
			try
			{
				ActualOrders oAO;
				// Opens recent orders for this window's account; no token list is needed.
				oAO = new ActualOrders(PRI_sAccKey, Attached);
				oAO.Show();
				return true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return true; }
		}

		private void MnuQBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryQB();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private bool TryQB()
		{
			try
			{
				QuoteBoard oQB;
				ArrayList oList;

				if (!GetTokens(out oList))
				{
					return false;
				}

				oQB = new QuoteBoard(PRI_sAccKey, Attached);

				// Each token is added to the new quote board before it is shown.
				foreach (object oActiveMktPosData in oList)
				{
					oQB.AddContractToGrid(oActiveMktPosData as string);
				}


				oQB.Show();
				return true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return true; }
		}

		private void MnuShowOBClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TryOB();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private bool TryOB()
		{
			try
			{
				ArrayList oList;

				MarketRecord oRec;
				NewNewOrderBook oOB;

				if (!GetTokens(out oList))
				{
					return false;
				}

				foreach (object oActiveMktPosData in oList)
				{
					// Each token found in the market store opens its own book; a token missing
					// from the store is skipped.
					if (AppMain.PUB_oMarketStore.Contains(oActiveMktPosData as string, out oRec))
					{
						// Record fields 1, 3 and 0 go to the book along with this window's account
						// and attached state.
						oOB = new NewNewOrderBook(oRec.Get(1), oRec.Get(3), null, oRec.Get(0), PRI_sAccKey, Attached);
						oOB.ShowContained();
					}
				}
				return true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return true; }
		}

		#endregion

		/// <summary>
		/// Animates chart progress in steps of 2 every 333 ms. In the symbol-info phase it climbs
		/// but stays below 92, so 88 goes to 90 and then holds. In the loading phase it climbs to
		/// 100, where the timer stops and the bar clears.
		/// </summary>
		private void oTimerTick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Any phase other than these two leaves the bar unchanged.
				switch (oCurrBMStatus)
				{
					case BMClient.BMStatus.WeltenoLogin:
						if (dCurrBMPc + 2 < 92)
						{
							dCurrBMPc += 2;
							StatusChangedLocal("Getting symbol info...", dCurrBMPc);
						}
						break;

					case BMClient.BMStatus.SymInfo:
						if (dCurrBMPc + 2 < 100)
						{
							// For example, 96 goes to 98 and shows Loading... at 98; on the next
							// tick 98 + 2 is not below 100, so the animation finishes.
							dCurrBMPc += 2;
						}
						else
						{
							// Setting Init stops further ticks from changing the bar until
							// GetSymbolInfo starts a new run.
							PRI_oTmPrg.Enabled = false;
							oCurrBMStatus = BMClient.BMStatus.Init;
							dCurrBMPc = 100;
							StatusChangedLocal(string.Empty, 100);
							return;
						}

						StatusChangedLocal("Loading...", dCurrBMPc);
						break;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private bool GetTokens(out ArrayList oList)
		{
			oList = new ArrayList();
			try
			{

				return true;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return false; }

		}
		#region Symbol Search
		/// <summary>
		/// Draws a grey placeholder when the symbol box is empty.
		/// </summary>
		private void PnlSymbolCover_Paint(object oSender, PaintEventArgs oArgs)
		{
			try
			{
				if (PRI_oTxtSymbol.Text.Length == 0)
				{
					oArgs.Graphics.DrawString("Symbol.Exchange", new Font(this.Font.Name, Phoenix.ProcessConstFontSize(10F), FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.FromArgb(184, 184, 184)), 0, -1);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}
		#endregion
		#region Handle Chart resizing
		private void FrmSizeChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Every size change refits the chart, once the chart is embedded.
				SetChartPos();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void TmResizeTick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Keeps retrying the fit until the chart window appears.
				SetChartPos();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// The chart is found as whatever child window lies at (50,50) of the grid panel. 0 means
		/// no child is there yet.
		/// </summary>
		public int GetChartHandle()
		{
			try
			{
				// A hit on the panel itself is excluded, so 0 always means "no chart child".
				IntPtr hChild = ChildWindowFromPoint(PRI_oPnlGrid.Handle, new Point(50, 50));
				if (hChild != IntPtr.Zero && hChild != PRI_oPnlGrid.Handle)
				{
					return hChild.ToInt32();
				}
				return 0;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return 0; }
		}

		/// <summary>
		/// Fits the embedded chart to the panel. It is posted so the layout has settled first.
		/// </summary>
		private void SetChartPos()
		{
			try
			{
				// BeginInvoke needs a window handle, so nothing is posted before it exists.
				if (!IsHandleCreated)
				{
					return;
				}
				// Before the client reports the chart embedded, there is nothing to size.
				if (!PRI_bEmbedOn)
				{
					return;
				}

				this.BeginInvoke(new MethodInvoker(delegate ()
				{
					// Sizes are read inside the posted delegate so they reflect the layout after
					// the current message.
					int iWidth = PRI_oPnlGrid.ClientSize.Width;
					int iHeight = PRI_oPnlGrid.ClientSize.Height;

					IntPtr hParent = PRI_oPnlGrid.Handle;
					Point oPt = new Point(50, 50);

					// The hit-test point must fall inside the chart. A panel smaller than 50x50
					// would never find it.
					IntPtr hChild = ChildWindowFromPoint(hParent, oPt);
					// The flag is checked again because it may have changed between posting and
					// running.
					if (hChild != IntPtr.Zero && PRI_bEmbedOn)
					{
						// The first successful hit ends the resize polling started in
						// OnHandleCreated.
						if (PRI_oTmResize.Enabled)
						{
							PRI_oTmResize.Enabled = false;
							// Clearing focus leaves the chart's keyboard input alone once it first
							// appears.
							this.ActiveControl = null;
						}

						// The point landing on the panel itself means the chart window is gone, so
						// it is re-embedded unless the form is minimized.
						if (hChild == hParent)
						{
							if (WindowState != FormWindowState.Minimized)
							{
								// The chart is hidden and embedded again into the same panel.
								PRI_oBMClient.HideChart(this);
								PRI_oBMClient.EmbedChart(this);
							}
							return;
						}

						// +17 is to prevent blank space at the bottom of chart
						SetWindowPos(hChild, IntPtr.Zero, 0, 0, iWidth, iHeight + 17, SWP_NOZORDER | SWP_NOREDRAW | SWP_NOACTIVATE);
					}
				}));
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		#endregion

		#region Symbol Search

		private void TxtSym_Validated(object oSender, EventArgs oArgs)
		{
			try
			{
				// The Tag holds the last loaded text, so leaving the box without changing it does
				// nothing.
				if (PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
				{
					ProcessToken(PRI_oTxtSymbol.Text, false);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				if (oArgs.KeyCode == Keys.Enter)
				{
					// Not forced, so Enter on an already loaded symbol does nothing.
					ProcessToken(PRI_oTxtSymbol.Text, false);
					oArgs.Handled = true;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Can be reached from the symbol finder's callback thread, so it is marshalled to the UI
		/// thread first.
		/// </summary>
		private void ResetScreen()
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new MethodInvoker(ResetScreen));
					return;
				}

				// Posted calls can run after the handle is gone; nothing is reset then.
				if (!IsHandleCreated)
				{
					return;
				}

				ResetScreen(true);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Clears symbol state and its chart subscription. Unsubscribing happens only when a real
		/// symbol was subscribed.
		/// </summary>
		private void ResetScreen(bool bInvalid)
		{
			try
			{
				OmneConnDetails.LogIfEnabled("OF: ResetScreen");
				PRI_bSymRqSent = false;
				// A window that never subscribed has nothing to unsubscribe.
				if (PRI_sRealSymbol != null)
				{
					PRI_oBMClient.UnSubscribeSymbol(this);
				}
				// A null Tag matches no text, so the next entry is always treated as changed.
				PRI_oTxtSymbol.Tag = null;

				PRI_sSymbol = null;
				PRI_sExchange = null;

				PRI_sRealSymbol = null;
				PRI_sRealExchange = null;
				PRI_sRealSymbolPrev = null;
				PRI_sRealExchangePrev = null;

				// The chart bar keeps a client error but otherwise goes idle, and the message
				// panel is hidden.
				ClearStatus();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Parses "SYMBOL.EXCHANGE". Empty text, a part count other than two, or an empty part
		/// resets the screen. A known token loads at once. An unknown one starts a search only if
		/// none is already pending, and the result comes back in OnSymbolSearch.
		/// </summary>
		private void ProcessToken(string sTokenText, bool bForceUpdate)
		{
			try
			{
				string sSym = string.Empty, sExch = string.Empty, sToken = string.Empty;
				bool bTokenBad = false;

				// Unchanged text is ignored unless forced, so Enter followed by validation does
				// not load the same symbol twice.
				if (!(bForceUpdate) && PRI_oTxtSymbol.Tag as string == sTokenText)
				{
					return;
				}

				if (!MainFrame.IsEmpty(sTokenText))
				{
					// For example, a text that splits into three parts, or into two with one
					// empty, is marked bad.
					string[] sTokens = MainFrame.Split(sTokenText);
					if (sTokens.Length == 2)
					{
						sSym = sTokens[0];
						sExch = sTokens[1];

						if (sSym.Length == 0 || sExch.Length == 0)
							bTokenBad = true;
					}
					else
					{
						bTokenBad = true;
					}
				}

				if (!bTokenBad && !MainFrame.IsEmpty(sTokenText))
				{
					// The token is built with the exchange first and the symbol second, the same
					// order used in ProcessNewSymbol and GetSymbolInfo.
					sToken = (AppMain.generateToken(sExch, sSym));
				}

				MarketRecord oRec;
				// Clearing the box and entering bad text both end by dropping the current symbol.
				if (MainFrame.IsEmpty(sTokenText))
				{
					ResetScreen(bInvalid: bTokenBad);
				}
				else if (bTokenBad)
				{
					ResetScreen(bInvalid: bTokenBad);
				}
				else if (!MainFrame.IsEmpty(sToken))
				{
					if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
					{
						OmneConnDetails.LogIfEnabled("OF: ProcessToken-> GetSymbolInfo");
						// reset true unsubscribes the old symbol before loading the new one.
						GetSymbolInfo(oRec, true);
					}
					else if (!PRI_bSymRqSent)
					{
						// While a search is pending, a new unknown entry is ignored and not
						// queued.
						PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(sSym, sExch, null, true, false);
					}
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void TxtSymbolLeave(object oSender, EventArgs oArgs)
		{
			try
			{
				// Plain green underline once the symbol box loses focus.
				PRI_oPnlULine.BackColor = Color.LimeGreen;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void TxtSymbolEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				// Brighter underline while the symbol box has focus.
				PRI_oPnlULine.BackColor = Color.Lime;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}
		#endregion

		#region OF Server Connectivity

		/// <summary>
		/// Creates the shared client if needed and starts it. Only callers passing true allow it to
		/// launch the helper server.
		/// </summary>
		public static void InitWithStart(bool bCanStartBMServer = false)
		{
			try
			{
				if (PRI_oBMClient == null)
				{
					PRI_oBMClient = new BMClient();
				}
				// Once set, the client may launch the helper server; false leaves that setting as
				// it is.
				if (bCanStartBMServer)
				{
					PRI_oBMClient.SetCanStartBMServer();
				}
				// Start is called on every use, whether the client is new or already existed.
				PRI_oBMClient.Start();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public static void Shutdown()
		{
			try
			{
				// Closes the shared client for all windows; a client that was never created is
				// skipped.
				if (PRI_oBMClient != null)
				{
					PRI_oBMClient.Shutdown();
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public static void ShutdownFast()
		{
			try
			{
				// Same as Shutdown, but calls the client's fast shutdown.
				if (PRI_oBMClient != null)
				{
					PRI_oBMClient.ShutdownFast();
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		#endregion

		private void LblRefreshClick(object oSender, System.EventArgs e)
		{
		}

		protected override void WndProc(ref Message oMsg)
		{
			try
			{
				switch (oMsg.Msg)
				{
					// WM_PARENTNOTIFY for a left click. Clicking outside the focused control drops
					// focus, including clicks inside the embedded chart.
					case 0x210:
						if (oMsg.WParam.ToInt32() == 0x201) // WM_LBUTTONDOWN
						{
							Control oActiveControl = this.ActiveControl;
							if (oActiveControl != null)
							{
								// The mouse position is converted into the active control's own
								// coordinates for the hit test.
								if (!(oActiveControl.ClientRectangle.Contains(oActiveControl.PointToClient(Control.MousePosition))))
								{
									this.ActiveControl = null;
								}
							}
						}
						break;
					case 0x402:
						// The bar number arrives in LParam; StatusChanged reads it as 1, 2 or any
						// other value.
						StatusChanged(oMsg.LParam.ToInt32());
						break;
				}
				// Base processing always follows, so this handler only adds behaviour and never
				// swallows a message.
				base.WndProc(ref oMsg);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			switch ((sender as Control).Text)
			{
				case "error":
					PRI_oPrgJRE.CurrentStatus = Status.Error;
					break;

				case "success":
					PRI_oPrgJRE.CurrentStatus = Status.Complete;
					break;

				case "progress":
					PRI_oPrgJRE.CurrentStatus = Status.Progress;
					break;

				case "none":
					PRI_oPrgJRE.CurrentStatus = Status.None;
					break;
			}
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void PRI_oTbPnl_VisibleChanged(object sender, System.EventArgs e)
		{

		}

		private void PRI_oPnlMsg_VisibleChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Empties the shared key registry for all windows. Open windows keep their numbers, which
		/// can then be handed out again.
		/// </summary>
		public static void Clear()
		{
			try
			{
				// Later GetNextHandle calls may then give a new window a key an open window still
				// holds.
				PRI_oThisKeys.Clear();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void FrmDeactivate(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Losing activation drops focus and resets the symbol underline.
				this.ActiveControl = null;
				PRI_oPnlULine.BackColor = Color.LimeGreen;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void FrmMainFrameDeactivate(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Only attached windows react when the main frame deactivates.
				if (Attached)
				{
					PRI_oPnlULine.BackColor = Color.LimeGreen;
					this.ActiveControl = null;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void FrmMainFrameActivate(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// The bright underline returns only when this is the active MDI child and the
				// symbol box still has focus.
				if (AppMain.PUB_oMainFrame.ActiveMdiChild == this && Attached && this.ActiveControl == PRI_oTxtSymbol)
				{
					PRI_oPnlULine.BackColor = Color.Lime;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void FrmActivate(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Restores the focus underline when the form is activated with the symbol box
				// focused.
				if (this.ActiveControl == PRI_oTxtSymbol)
				{
					PRI_oPnlULine.BackColor = Color.Lime;
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// When the handle is recreated, the chart is embedded again and the resize timer polls
		/// until it appears.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			try
			{
				// Base runs first so the new handle exists before the client embeds into it.
				base.OnHandleCreated(e);
				if (PRI_bEmbedOn && PRI_sSymbol != null)
				{
					PRI_oTmResize.Enabled = true;
					PRI_oBMClient.EmbedChart(this);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// The chart is hidden when the handle goes so it is not left attached to a destroyed
		/// window.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			try
			{
				base.OnHandleDestroyed(e);
				// Base runs first; then the chart is detached from this window through the client.
				if (PRI_bEmbedOn && PRI_sSymbol != null)
				{
					PRI_oBMClient.HideChart(this);
				}
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}



		#region Account Combo

		private void CbAccountLeave(object oSender, EventArgs oArgs)
		{
			try
			{
				// Leaving the combo returns to the label view.
				EnDisAccountSelection(false);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void LblAccMouseUp(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// Each click toggles between the label and the combo.
				EnDisAccountSelection(!PRI_oCbAccounts.Visible);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void CbAccountCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				// Both account combos route their committed selection here.
				doPopulateOnAccChange();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// An empty selection maps to a null key. Nothing is sent when the key is unchanged;
		/// otherwise the new account goes to the chart service.
		/// </summary>
		private void doPopulateOnAccChange()
		{
			try
			{
				string sAccKey;

				// A null or non-string selection is treated as empty.
				if (MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as string))
				{
					sAccKey = null;
				}
				else
				{
					sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);
				}

				// Re-committing the same account sends nothing to the client.
				if (sAccKey == PRI_sAccKey)
				{
					return;
				}

				// The key is stored before sending so the client reads the new value from this
				// window.
				PRI_sAccKey = sAccKey;
				if (MainFrame.IsEmpty(PRI_sAccKey))
				{
					PRI_oBMClient.SendSetAccount(this);
					return;
				}

				PRI_oBMClient.SendSetAccount(this);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		private void LblAccOnEnterPressed()
		{
			// Enter on the label opens the combo and gives it focus.
			EnDisAccountSelection(true);
		}

		private void OnCbAccountClosed(object oSender, EventArgs oArgs)
		{
			try
			{
				// Closing the dropdown returns to the label view.
				EnDisAccountSelection(false);
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		/// <summary>
		/// Swaps between the account label and the combo. The label is right-aligned to the combo's
		/// right edge after its text changes width.
		/// </summary>
		private void EnDisAccountSelection(bool bEnable)
		{
			try
			{
				// Layout is suspended so the visibility swap and the label move appear as one
				// change.
				SuspendLayout();

				PRI_oCbAccounts.Visible = bEnable;
				PRI_oLblAcc.Visible = !bEnable;

				if (bEnable)
				{
					// Focus goes to the combo so the user can type or pick at once.
					PRI_oCbAccounts.Focus();
				}
				else
				{
					// A null selection leaves the label empty, and the check below then shows
					// "Account".
					PRI_oLblAcc.Text = PRI_oCbAccounts.SelectedItem as string;
					// An empty selection shows "Account" in regular weight. A chosen account shows
					// in bold.
					if (PRI_oLblAcc.Text.Length == 0)
					{
						PRI_oLblAcc.Text = "Account";
						PRI_oLblAcc.Font = new Font(PRI_oLblAcc.Font.Name, Phoenix.ProcessConstFontSize(9F), FontStyle.Regular);
						PRI_oLblAcc.LinkBehavior = LinkBehavior.HoverUnderline;
						PRI_oLblAcc.LinkColor = Color.White;
					}
					else
					{
						PRI_oLblAcc.Font = new Font(PRI_oLblAcc.Font.Name, Phoenix.ProcessConstFontSize(9F), FontStyle.Bold);
						PRI_oLblAcc.LinkBehavior = LinkBehavior.HoverUnderline;
						PRI_oLblAcc.LinkColor = Color.White;
					}
				}

				// The label's right edge lines up with the combo's, whichever is now visible.
				PRI_oLblAcc.Left = PRI_oCbAccounts.Right - PRI_oLblAcc.Width;

				// The catch also resumes layout, so a failure here does not leave the form
				// suspended.
				ResumeLayout();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); ResumeLayout(); }
		}
		#endregion
		#region Charting
		/// <summary>
		/// Clone completion: creates a copy of this window from its saved data and passes it the
		/// chart settings when any were received.
		/// </summary>
		public void GotChartData(string sData)
		{
			try
			{
				// The client may deliver settings from its own thread, so the call is posted to
				// the UI thread.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new Action<string>(GotChartData), sData);
					return;
				}

				// Resetting the counter first stops OnTime from cloning a second time.
				PRI_iRqChartData = -1;
				// Activator picks the constructor that takes one SvWindowData argument, for
				// whatever runtime type this window has.
				OrderFlow oNew = (OrderFlow)Activator.CreateInstance(this.GetType(), MainFrame.GetSvWindowData(this));
				if (!string.IsNullOrEmpty(sData))
				{
					// Settings are set after construction and before Show, so the clone has them
					// by the time it loads.
					oNew.ChartSettings = sData;
				}
				oNew.Show();
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}

		public string ChartSettings
		{
			get { return PRI_sChartData; }
			set
			{
				PRI_sChartData = value;
			}
		}

		/// <summary>
		/// Asks the client for chart settings and starts the wait counter that OnTime checks.
		/// </summary>
		protected override void CloneWindow()
		{
			try
			{
				// The client answers through GotChartData. If it stays silent, OnTime clones
				// without settings on its third call.
				PRI_oBMClient.GetChartSettings(this);
				PRI_iRqChartData = 0;
			}
			catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
		}



		#endregion
	}
}
