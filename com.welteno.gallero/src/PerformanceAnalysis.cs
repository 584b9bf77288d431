/*
 * Shows trading positions and fills in two grids. The grids can be stacked with a splitter or
 * shown as tabs, and each has its own filter list and row count. Every constructor runs
 * InitializeComponent, CommonConstructorItems, SetInfoPanel and PopulateAccount. It then either
 * restores saved window data through ApplyWindowData or builds a default grid, fill filter and
 * parent. Some restored state (tab mode and index, scroll position, a position key) is only parked
 * in fields, because tabs and rows don't exist yet. CommonInit and FrmLoad consume those fields at
 * form load, then register the form with the account, position, fill and market stores.
 * UpdateSettings recolours rows from global options and recounts visible positions. notify reports
 * the outcome of order-management requests to the user.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using com.prideren.omne.om;
using Xceed.Grid;
using com.prideren.omne.ose;
using System.Timers;
using Timer = System.Timers.Timer;
using Xceed.Grid.Collections;

namespace com.welteno.gallero {
    [Serializable]
    public partial class PerformanceAnalysis : SavableForm, RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable {

        /// <summary>
        /// Returns the fixed name "Positions" for this window type, independent of the title text
        /// that SetWindowText builds.
        /// </summary>
        public override string GetWindowName() {
            return "Positions";
        }
        private IContainer components;

        private System.Windows.Forms.Label PRI_oLblFillsCount;

        private System.Windows.Forms.Button PRI_oBnFillsFilter;

        private System.Windows.Forms.Label PRI_oLblFills;

        private System.Windows.Forms.Label PRI_oLblPositionsCount;

        private System.Windows.Forms.Button PRI_oBnPositionsFilter;

        private System.Windows.Forms.Label PRI_oLblPositions;

        private ComboBoxEx PRI_oCbAccounts;

        private System.Windows.Forms.Label PRI_oLblAccounts;

        private System.Windows.Forms.Label PRI_oLblScrollMax1;

        private System.Windows.Forms.ImageList PRI_oIm;

        /// <summary>
        /// -1 is a sentinel meaning the column indexes below are not resolved yet; NewAccess checks
        /// only this field and then sets all nine together.
        /// </summary>
        private int GDHBIDPRICE = -1;

        private int GDHOFFERPRICE;

        private int GDHLASTPRICE;

        private int GDHNETCHANGE;

        private int GDHPERCHANGE;

        private int GDHTICKCHANGE;

        private int GDHMARGINRATE;

        private int GDHACCOUNTNAME;

        private int GDHACCOUNTBAL;

        private GridEx PRI_oGdPositions;

        private GridEx PRI_oGdFills;

        private System.Windows.Forms.Panel PRI_oPnlFillsC;

        private System.Windows.Forms.Panel PRI_oPnlPositionsC;

        private LabelEx PRI_oLblDownArrow;

        private PanelWithBorder PRI_oPnlFillControl;

        private System.Windows.Forms.Splitter PRI_oSpr2;

        private System.Windows.Forms.Button PRI_oBnAccountFilter;

        private PanelWithBorder PRI_oPnlPosControl;

        private ContextMenuStripEx PRI_oMnuPos;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuRefreshFills;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuExitPos;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuManualFlat;

        private ContextMenuStripEx PRI_oMnuFill;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderBook;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOB2;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuAO2;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash2;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuIBDash;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFilterPos;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFilterFills;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuQB;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuFillQB;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTradeHistory;

        private System.Windows.Forms.TabControl PRI_oTbPos;

        private System.Windows.Forms.TabPage PRI_oTbnPositions;

        private System.Windows.Forms.TabPage PRI_oTbnFills;

        private System.Windows.Forms.Button PRI_oBnFilter;

        private System.Windows.Forms.Button PRI_oBnSLeft;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTimeBar;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuTimeBar2;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep5;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep6;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep7;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep19;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep8;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep20;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSep22;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepSod;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuSod;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCCol;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCC;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCForeColTxt;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCResetForeCol;

        private System.Windows.Forms.ToolStripSeparator PRI_oMnuSepCC2;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCBackColTxt;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuCCResetBackCol;

        private string PRI_sTreeText;

        private string PRI_sTreeTag;

        /// <summary>
        /// Shared by all instances; the parameterless and bool constructors increment it.
        /// ApplyWindowData raises it to a restored window's saved count, so the next new window
        /// gets a higher number.
        /// </summary>
        public static int PUB_iInstanceCount;

        private System.Drawing.Point PRI_oMouseLocation = System.Drawing.Point.Empty;

        /// <summary>
        /// Filter lists applied by CheckFilter in CommonInit; SetAccount appends to them, and
        /// ApplyWindowData replaces them with shallow copies of the saved lists, so edits here
        /// leave the saved lists unchanged.
        /// </summary>
        private ArrayList PRI_oFilterPos = new ArrayList();

        private ArrayList PRI_oFilterFill = new ArrayList();

        private ArrayList PRI_oFilterKw;

        private bool PRI_bCanBringIntoViewPos;

        /// <summary>
        /// Share of height for each grid, 0.5 each by default; ApplyWindowData overwrites both only
        /// when both saved values exist, then calls RepositionSplitter.
        /// </summary>
        public float PRI_fGrid1HeightPc = 0.5f;

        public float PRI_fGrid2HeightPc = 0.5f;

        private bool PRI_bHideFlat;

        private Dictionary<string, List<DataRow>> PRI_oRowsByToken = new Dictionary<string, List<DataRow>>();

        /// <summary>
        /// Maps a position key to its grid row; CommonInit looks up the key given to
        /// SetSelectablePosition here to reselect that row.
        /// </summary>
        private Dictionary<string, DataRow> PRI_oTagListPos = new Dictionary<string, DataRow>();

        private Dictionary<string, string> PRI_oTagListPosInv = new Dictionary<string, string>();

        private Dictionary<string, DataRow> PRI_oTagListFill = new Dictionary<string, DataRow>();

        /// <summary>
        /// Set only by SetSelectablePosition and read once in CommonInit, so it must be set before
        /// the form loads to have an effect.
        /// </summary>
        private String PRI_sSvPosKey;

        /// <summary>
        /// Tab mode and tab index are held here because a tab can't be selected before the tabs
        /// exist; CommonInit applies them at load.
        /// </summary>
        private Boolean PRI_bSvTabbed;

        private int PRI_iSvTabIndex;

        /// <summary>
        /// -1 means no saved scroll position; FrmLoad calls BestEffortScroll only when a restored
        /// value replaced it.
        /// </summary>
        private int PRI_iSvScrollPos = -1;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderFlow;

        private System.Windows.Forms.ToolStripMenuItem PRI_oMnuOrderFlow2;

        /// <summary>
        /// Stays null unless saved data supplies a table, while PRI_oUserData starts as an empty
        /// table and is replaced only by a non-null saved one.
        /// </summary>
        private Hashtable PRI_oUserData2;

        private Hashtable PRI_oUserData = new Hashtable();

        /// <summary>
        /// Restores this type's model window data with false, so instance-specific items (counts,
        /// scroll, account, tree, user data) are skipped. With no model it builds the default grid,
        /// fill filter and parent instead, then takes the next instance number. Any exception is
        /// logged, leaving a partly built form rather than failing construction.
        /// </summary>
        public PerformanceAnalysis() {
            try {
                InitializeComponent();

                CommonConstructorItems();

                SetInfoPanel();

                PopulateAccount();
                // 3 S: Window resurrecting.
                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null) {
                    ApplyWindowData(oSvData, false);
                } else {
                    InitGrid();
                    InitiateFilterFills();
                    SetDefaultParent();
                }
                // 3 E: Window resurrecting.

                PUB_iInstanceCount++;
                this.SetWindowCount(PUB_iInstanceCount.ToString());
                this.SetWindowText();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Same sequence as the parameterless constructor, with the attached flag passed on to
        /// CommonConstructorItems.
        /// </summary>
        public PerformanceAnalysis(Boolean bAttached) {
            try {
                InitializeComponent();

                CommonConstructorItems(bAttached);

                SetInfoPanel();

                PopulateAccount();
                // 3 S: Window resurrecting.
                SvWindowData oSvData = AppMain.GetWindowModel(this.GetType());
                if (oSvData != null) {
                    ApplyWindowData(oSvData, false);
                } else {
                    InitGrid();
                    InitiateFilterFills();
                    SetDefaultParent();
                }
                // 3 E: Window resurrecting.

                PUB_iInstanceCount++;
                this.SetWindowCount(PUB_iInstanceCount.ToString());
                this.SetWindowText();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        /// <summary>
        /// Restores the given data as an unclosed window (true), so saved counts, scroll position,
        /// account, tree values and user data are applied. The static counter isn't incremented
        /// here; the window count comes from the saved data.
        /// </summary>
        public PerformanceAnalysis(SvWindowData oSvData) {
            try {
                InitializeComponent();

                CommonConstructorItems();

                SetInfoPanel();

                PopulateAccount();

                ApplyWindowData(oSvData, true);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Same as the previous constructor, plus the attached flag and registering the window
        /// under the given save key after its data is applied.
        /// </summary>
        public PerformanceAnalysis(SvWindowData oSvData, Nullable<Boolean> bAttached, String sSaveKey = null) {
            try {
                InitializeComponent();

                CommonConstructorItems(bAttached);

                SetInfoPanel();

                PopulateAccount();

                ApplyWindowData(oSvData, true);

                SetAsASavedWindow(sSaveKey, true);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the window is fully built and numbered
        /// before the account filter is added. An empty key adds no filter, and the filters
        /// SetAccount appends only take effect when CommonInit runs at load.
        /// </summary>
        public PerformanceAnalysis(string sAccKey, bool bIsMdiChild):this() {
            try {
                if (!MainFrame.IsEmpty(sAccKey)) {
                    SetAccount(sAccKey);
                }
                HandleInheritedParent(bIsMdiChild);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs the base setup first, then enables auto-save and sets the base's CSV timer period
        /// field to 60.
        /// </summary>
        protected override void CommonConstructorItems(Nullable<Boolean> bAttached = null) {
            try {
                base.CommonConstructorItems(bAttached);

                AutoSaveAvailable = true;

                PRI_iCSVTmTickPeriod = 60;
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void SetWindowText() {
            try {
                // The title is replaced with GetWindowNameCover only when none exists or it is
                // still the default "Performance Analysis" that the user didn't choose; a
                // user-defined title is kept.
                if ((PRI_sTitle == null) || ((PRI_sTitle == "Performance Analysis") && !PRI_bTitleUserDefined)) {
                    PRI_sTitle = GetWindowNameCover();
                }
                this.Text = GenerateWindowText();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void CommonInit() {
            try {
                InitEvents();

                // The saved tab mode is applied before the saved index, since the index can only
                // be selected once tabs exist.
                if (PRI_bSvTabbed) {
                    ToggleTab();
                    PRI_oTbPos.SelectedIndex = PRI_iSvTabIndex;
                }

                // Rows are loaded here only if the position store has finished; otherwise FrmLoad
                // subscribes OnPosComplete to the store's completion event.
                if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                {
                    InfoText = "Loading positions and fills...";
                    doPopulatePos();
                    doPopulateFill();
                    InfoText = null;
                }

                CheckFilter(PRI_oFilterPos, FilterTypes.Positions);
                CheckFilter(PRI_oFilterFill, FilterTypes.Fills);

                // With no account selected, defaults to " ALL"; the leading space must match the
                // item PopulateAccount adds.
                if ((PRI_oCbAccounts.Items.Count > 0) && (PRI_oCbAccounts.SelectedItem == null)) {
                    // 3 S: Them can see orders of other accounts.
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    // 3 E: Them can see orders of other accounts.
                }

                base.CommonInit();

                // 3 S: Our ascending/descending comparer don't care about tag we need PNL comparer.
                foreach (Column oColumn in PRI_oGdPositions.Columns) {
                    if (oColumn.DataComparer is CompareDecimal) {
                        oColumn.DataComparer = new CompareDecimalPNL();
                    }
                    if (oColumn.DataComparer is CompareDate) {
                        oColumn.DataComparer = new CompareDatePNL();
                    }
                }
                
                foreach (Column oColumn in PRI_oGdFills.Columns) {
                    if (oColumn.DataComparer is CompareDecimal) {
                        oColumn.DataComparer = new CompareDecimalPNL();
                    }
                    if (oColumn.DataComparer is CompareDate) {
                        oColumn.DataComparer = new CompareDatePNL();
                    }
                }
                // 3 E: Our ascending/descending comparer don't care about tag we need PNL comparer.

                if (PRI_sSvPosKey != null) {
                    // A key missing from the map is ignored; a found row becomes the only selected
                    // row, the first visible row and the current row.
                    if (PRI_oTagListPos.ContainsKey(PRI_sSvPosKey)) {
                        DataRow oDataRow = PRI_oTagListPos[PRI_sSvPosKey];   
                        if (oDataRow != null) {
                            PRI_oGdPositions.SelectedRows.Clear();
                            PRI_oGdPositions.SelectedRows.Add(oDataRow);
                            oDataRow.BringIntoView();
                            PRI_oGdPositions.FirstVisibleRow = oDataRow;
                            PRI_oGdPositions.CurrentRow = oDataRow;
                        }
                    }
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Extended data must be an SvPAData and the saved grid and filter entries must be present;
        /// a failed cast or null stops the method, the exception is logged and the remaining
        /// settings are not applied. Base data is applied first, and instance-specific items only
        /// when bIsUnclosedWindow is true.
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, Boolean bIsUnclosedWindow) {
            try {

                SvPAData oSvPAData = (SvPAData)oSvData[SvWindowDataPos.ExtendedData];

                base.ApplyWindowData(oSvData, bIsUnclosedWindow);

                SvGridData oSvGridData = (SvGridData)oSvPAData[SvPADataPos.PosGrid];

                if (bIsUnclosedWindow) {

                    // Raises the shared counter to the saved value but never lowers it; with
                    // counter 2 and saved 5 it becomes 5.
                    if (PUB_iInstanceCount < (Int32)oSvPAData[SvPADataPos.InstanceCount]) {
                        PUB_iInstanceCount = (Int32)oSvPAData[SvPADataPos.InstanceCount];
                    }

                    // Uses the saved window count, or else the count extracted from the saved
                    // title text.
                    if (oSvData[SvWindowDataPos.WindowCount] != null) {
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount]);
                    } else {
                        SetWindowCount(ExtractWindowCountFromText((String)oSvData[SvWindowDataPos.Text]));
                    }

                    if (oSvGridData[SvGridDataPos.ScrollPos] != null) {
                        PRI_iSvScrollPos = (Int32)oSvGridData[SvGridDataPos.ScrollPos];
                        
                    }

                    // The account is selected before the grids are initialised so a "Filtered"
                    // selection can show the account filter button; it is selected again after
                    // grid setup.
                    PRI_oCbAccounts.SelectedItem = (String)oSvPAData[SvPADataPos.Account];
                    if (PRI_oCbAccounts.Text == "Filtered") {
                        PRI_oBnAccountFilter.Visible = true;
                    }

                }

                PRI_oGdPositions.InitGrid(oSvGridData, oSvData);

                PRI_oGdFills.InitGrid((SvGridData)oSvPAData[SvPADataPos.FillGrid], oSvData);

                if (bIsUnclosedWindow) {
                    PRI_oCbAccounts.SelectedItem = (String)oSvPAData[SvPADataPos.Account];
                    PRI_sTreeText = (String)oSvPAData[SvPADataPos.TreeText];
                    PRI_sTreeTag = (String)oSvPAData[SvPADataPos.TreeTag];

                    if (oSvPAData[SvPADataPos.UserData] != null) {
                        PRI_oUserData = (Hashtable)oSvPAData[SvPADataPos.UserData];
                    }

                    if (oSvPAData[SvPADataPos.UserData2] != null) {
                        PRI_oUserData2 = (Hashtable)oSvPAData[SvPADataPos.UserData2];
                    }
                }

                // Both saved filter lists are required; the keyword filter list is optional and
                // left as it was when absent.
                PRI_oFilterPos = (ArrayList)((ArrayList)oSvPAData[SvPADataPos.PosFilter]).Clone();
                PRI_oFilterFill = (ArrayList)((ArrayList)oSvPAData[SvPADataPos.FillFilter]).Clone();

                if (oSvPAData[SvPADataPos.FilterKw] != null) {
                    PRI_oFilterKw = (ArrayList)((ArrayList)oSvPAData[SvPADataPos.FilterKw]).Clone();
                }

                // A model window drops the saved account filters and tree filters, so it doesn't
                // carry another instance's account scope. An unclosed window keeps them and
                // adjusts the keyword filters for the position and fill account fields.
                if (!bIsUnclosedWindow) { 
                    RemoveAccFilter(PRI_oFilterPos, FilterTypes.Positions);
                    RemoveAccFilter(PRI_oFilterFill, FilterTypes.Fills);
                    ClearTreeFilters();
                } else {
                    ActualOrders.FixKwFilter(PositionRecord.IConstants.ACCOUNT_ID, PRI_oFilterPos, ref PRI_oFilterKw);
                    ActualOrders.FixKwFilter(FillDataPositions.ACCOUNT_KEY, PRI_oFilterFill, ref PRI_oFilterKw);
                }

                SetWindowParams(oSvData);

                // With fills hidden, the fills height is briefly subtracted while CalcPc runs,
                // then added back before SHFills(false). For example, PosHeight 300 and FillHeight
                // 200 give CalcPc a 100 height, then the panel returns to 300.
                PRI_oPnlPositionsC.Height = (Int32)oSvPAData[SvPADataPos.PosHeight];

                if (!(Boolean)oSvPAData[SvPADataPos.FillVisible]) {
                    if (oSvPAData[SvPADataPos.FillHeight] != null) {
                        PRI_oPnlPositionsC.Height -= (Int32)oSvPAData[SvPADataPos.FillHeight];
                        CalcPc();
                    }

                    if (oSvPAData[SvPADataPos.FillHeight] != null) {
                        PRI_oPnlPositionsC.Height += (Int32)oSvPAData[SvPADataPos.FillHeight];
                    }
                    SHFills(false);
                }

                // When no fills height was saved, CalcPc runs on the plain saved positions height
                // instead.
                if (oSvPAData[SvPADataPos.FillHeight] == null) {
                    CalcPc();
                }

                if ((oSvPAData[SvPADataPos.Grid1Pc] != null) && (oSvPAData[SvPADataPos.Grid2Pc] != null)) {

                    PRI_fGrid1HeightPc = (float)oSvPAData[SvPADataPos.Grid1Pc];
                    PRI_fGrid2HeightPc = (float)oSvPAData[SvPADataPos.Grid2Pc];
                    RepositionSplitter();
                }

                // Only stored here; CommonInit toggles tabs and selects the index at load.
                if ((oSvPAData[SvPADataPos.Tabbed] != null) && (Boolean)oSvPAData[SvPADataPos.Tabbed]) {
                    PRI_bSvTabbed = true;

                    if (oSvPAData[SvPADataPos.SelectedIndex] != null) {
                        // 3 S: Can't select a tab before creation of tabs (form load).
                        PRI_iSvTabIndex = (Int32)oSvPAData[SvPADataPos.SelectedIndex];
                        // 3 E: Can't select a tab before creation of tabs (form load).
                    }
                }

                if (oSvPAData[SvPADataPos.HideFlat] != null) {
                    PRI_bHideFlat = (Boolean)oSvPAData[SvPADataPos.HideFlat];
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Store registration comes last, after CommonInit has populated the grids and NewAccess
        /// has resolved column indexes.
        /// </summary>
        protected void FrmLoad(Object oSender, EventArgs oArgs) {
            try {
                CommonInit();
                // Trader users see both dashboard menu items renamed "Trader Dashboard".
                if ((AppMain.PUB_oLoginDetails.sUserType == ((Int32)LoginDetails.UserType.TRADER).ToString()))
                {
                    PRI_oMnuIBDash.Text = "Trader Dashboard";
                    PRI_oMnuIBDash2.Text = "Trader Dashboard";
                }
                PRI_oMnuTimeBar.Visible = true;
                PRI_oMnuTimeBar2.Visible = true;
                if (PRI_iSvScrollPos != -1) {
                    BestEffortScroll();
                }
                AppMain.PUB_oPositionStore.OnPosComplete += OnPosComplete;
                NewAccess();

                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oPositionStore.AddToNotifyList(this);
                AppMain.PUB_oFillStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Looks up the positions grid columns by header name once per form, guarded by the -1
        /// sentinel on the bid index.
        /// </summary>
        private void NewAccess() {
            try {
                if (GDHBIDPRICE == -1) {
                    GDHBIDPRICE = PRI_oGdPositions.Columns.IndexOf("Bid Price");
                    GDHOFFERPRICE = PRI_oGdPositions.Columns.IndexOf("Offer Price");
                    GDHLASTPRICE = PRI_oGdPositions.Columns.IndexOf("Last Price");
                    GDHNETCHANGE = PRI_oGdPositions.Columns.IndexOf("Net Change");
                    GDHPERCHANGE = PRI_oGdPositions.Columns.IndexOf("Percent Change");
                    GDHTICKCHANGE = PRI_oGdPositions.Columns.IndexOf("Net Tick Change");
                    GDHMARGINRATE = PRI_oGdPositions.Columns.IndexOf("Margin Rate");
                    GDHACCOUNTNAME = PRI_oGdPositions.Columns.IndexOf("Account Name");
                    GDHACCOUNTBAL = PRI_oGdPositions.Columns.IndexOf("Account Balance");
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Resets the account combo to the two fixed entries " ALL" and "Filtered"; CommonInit and
        /// ApplyWindowData select by these exact strings.
        /// </summary>
        private void PopulateAccount() {
            try {
                    if (PRI_oCbAccounts != null && PRI_oCbAccounts.Items.Count > 0) {
                        PRI_oCbAccounts.Items.Clear();
                    }
                    PRI_oCbAccounts.Items.Add(" ALL");
                    PRI_oCbAccounts.Items.Add("Filtered");
            } catch (Exception ex) {
                PRI_oCbAccounts.EndUpdate();
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        ///     This method sets account kw filter in position windows.
        /// </summary>
        public void SetAccount(String sAccKey){
            try {
                    PRI_oCbAccounts.SelectedItem = "Filtered";

                PRI_oBnAccountFilter.Visible = true;
                // Each filter uses the same key as both compare values, so only rows whose account
                // equals the key pass: one on the position account id, one on the fill account
                // key. Calling this twice appends a second pair of filters.
                StringFilter oAccFilterPos = new StringFilter();

                CompareValues oCompVal = new CompareValues();
                oCompVal.PUB_oValue1 = sAccKey;
                oCompVal.PUB_oValue2 = sAccKey;
                oAccFilterPos.Add(oCompVal);
                oAccFilterPos.setPosition(PositionRecord.IConstants.ACCOUNT_ID);
                PRI_oFilterPos.Add(oAccFilterPos);

                StringFilter oAccFilterFill = new StringFilter();

                CompareValues oCompVal2 = new CompareValues();
                oCompVal2.PUB_oValue1 = sAccKey;
                oCompVal2.PUB_oValue2 = sAccKey;
                oAccFilterFill.Add(oCompVal2);
                oAccFilterFill.setPosition(FillDataPositions.ACCOUNT_KEY);
                PRI_oFilterFill.Add(oAccFilterFill);
            } catch(Exception ex){
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public void SetSelectablePosition(String sPosKey) {
            try {
                // Only stores the key; CommonInit performs the selection when the form loads.
                PRI_sSvPosKey = sPosKey;
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void UpdateSettings() {
            try {
                // Each row's Tag is expected to be a TagValue; position rows are coloured by
                // position type, with any unlisted type getting the flat colour.
                PRI_oTagListPosInv.Clear();

                TagValue oTagValue;
                CellRow oDetailsRow;
                for (int i = 0; i < PRI_oGdPositions.DataRows.Count; i++) {
                    oDetailsRow = (CellRow)PRI_oGdPositions.DataRows[i];
                    oTagValue = oDetailsRow.Tag as TagValue;
                    switch (oTagValue.PUB_oPosType) {
                        case PositionType.Flat:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityZeroColor;
                            break;
                        case PositionType.Negative:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityNegativeColor;
                            break;
                        case PositionType.Positive:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityPositiveColor;
                            break;
                        default:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityZeroColor;
                            break;
                    }
                    // 3 S: Settings should be applied also in general UpdateSettings because we need to apply changes for all windows separately.                                
                    DecideIfVisible(oTagValue.PUB_sMarketToken, oTagValue, oDetailsRow);                    
                }

                // The positions count is refreshed after visibility changes; fills are only
                // recoloured below, so their count is left as is.
                UpdateCount(GetVisiblePositions(), CountType.Positions);

                for (int i = 0; i < PRI_oGdFills.DataRows.Count; i++) {
                    oDetailsRow = (CellRow)PRI_oGdFills.DataRows[i];
                    oTagValue = oDetailsRow.Tag as TagValue;
                    // Only Buy gets the buy colour; every other order type gets the sell colour.
                    switch (oTagValue.PUB_oOrderType) {
                        case OrderType.Buy:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                            break;
                        default:
                            oDetailsRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                            break;
                    }
                }                
                base.UpdateSettings();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs the position store filter with an empty filter list and counts the keys left after
        /// FormatKeys; a null key list or any exception returns 0.
        /// </summary>
        public int GetInitialCountPos() {
            try {
                List<String> oTagList;
                AppMain.PUB_oPositionStore.FilterData(
                     new ArrayList(),
                     out oTagList,
                     null
                     );


                if (oTagList == null) {
                    return 0;
                }

                FormatKeys(ref oTagList, true);
                return oTagList.Count;
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds "(visible/total)" from the store count, e.g. 5 shown of 12 gives "(5/12)". If the
        /// store count throws, the text is just "(5)". The same text goes to the count label and
        /// the tab caption.
        /// </summary>
        public void UpdateCount(Int32 iCount, CountType oCountType) {
            try {
                String sText;
                Int32 iTotal;
                
                switch (oCountType) {
                    case CountType.Positions:
                        sText = "(" + iCount.ToString();
                        try{
                            iTotal = AppMain.PUB_oPositionStore.GetCount();
                            sText += "/" + iTotal.ToString();
                        } catch{}
                        sText += ")";
                        PRI_oLblPositionsCount.Text = sText;
                        PRI_oTbnPositions.Text = "Positions  " + sText;
                        PRI_oTbPos.ItemSize = PRI_oTbPos.ItemSize;

                        break;
                    case CountType.Fills:
                        sText = "(" + iCount.ToString();
                        try {
                            iTotal = AppMain.PUB_oFillStore.GetCount();
                            sText += "/" + iTotal.ToString();
                        } catch { }
                        sText += ")";
                        PRI_oLblFillsCount.Text = sText;
                        PRI_oTbnFills.Text = "Fills  " + sText;
                        PRI_oTbPos.ItemSize = PRI_oTbPos.ItemSize;
                        break;
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        
        /// <summary>
        /// Dispatches on the clicked button's tooltip text; only "Toggle tabbed mode" has an
        /// action.
        /// </summary>
        private void TbTMButtonClick(Object oSender, ToolBarButtonClickEventArgs oArgs) {
            try {
                String sToolTipText = oArgs.Button.ToolTipText;

                if (sToolTipText == "Toggle tabbed mode") {
                    ToggleTab();
                }
            } catch(Exception ex){
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }

        private void ToggleTab() {

        }

        /// <summary>
        /// Places the shared filter button over the selected tab's header by converting the tab
        /// rectangle from tab-control coordinates to screen, then to form client coordinates.
        /// Offsets are 8 px for positions and 6 px for fills, plus 2 px down. A header at client
        /// (10,40) puts the button at (18,42) on the positions tab.
        /// </summary>
        private void SetFilterButton() {
            try {
                if (PRI_oTbPos.SelectedTab == PRI_oTbnPositions) {
                    CheckFilterInd(PRI_oFilterPos, FilterTypes.WorkingOrder);
                    System.Drawing.Rectangle oRCTabPos = PRI_oTbPos.GetTabRect(PRI_oTbPos.TabPages.IndexOf(PRI_oTbnPositions));
                    System.Drawing.Point oPTScreen = PRI_oTbPos.PointToScreen(oRCTabPos.Location);
                    oPTScreen = this.PointToClient(oPTScreen);
                    PRI_oBnFilter.Location = new System.Drawing.Point(oPTScreen.X + 8, oPTScreen.Y + 2);
                    PRI_oBnFilter.BringToFront();
                    PRI_oBnFilter.Visible = true;
                } else if (PRI_oTbPos.SelectedTab == PRI_oTbnFills) {
                    CheckFilterInd(PRI_oFilterFill, FilterTypes.CompletedOrder);
                    System.Drawing.Rectangle oRCTabFill = PRI_oTbPos.GetTabRect(PRI_oTbPos.TabPages.IndexOf(PRI_oTbnFills));
                    System.Drawing.Point oPTScreen = PRI_oTbPos.PointToScreen(oRCTabFill.Location);
                    oPTScreen = this.PointToClient(oPTScreen);
                    PRI_oBnFilter.Location = new System.Drawing.Point(oPTScreen.X + 6, oPTScreen.Y + 2);
                    PRI_oBnFilter.BringToFront();
                    PRI_oBnFilter.Visible = true;
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// doInitialCheck returning 0 removes the request and shows its error, and -1 removes it
        /// silently. Any other value shows a success message without removing the request here.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext) {
            try {
                String sError;
                Int32 iRetV = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);

                if (iRetV == 0) {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sError, MessageBoxIcon.Error);
                    return;
                }

                if (iRetV == -1) {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
                AppMain.pMessage("Success!", MessageBoxIcon.Asterisk);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Components are disposed only on an explicit dispose; the catch still attempts the base
        /// cleanup after logging.
        /// </summary>
        protected override void Dispose(Boolean bDisposing) {
            try {
                if (bDisposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                base.Dispose(bDisposing);
            }
        }
    }
}
