/*
 * Runs a quote board window that lists contracts and caption rows in a grid and fills their cells
 * with market data. Each constructor builds the form and picks an account, then either applies
 * saved window data or builds a default grid. FrmLoad then resolves column positions and registers
 * the board with the account, market and exchange stores. In polled mode, timer ticks walk
 * PUB_oTagList and refresh every row shown for each contract found in the market store.
 * ApplyEvents and WireEventsForCustomCell attach the editing, mouse, drag and paint handlers that
 * the rows and cells share.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xceed.DockingWindows;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        /// <summary>
        /// Market field of the "Open Price" column, and the offset several layout values share.
        /// </summary>
        private const int BIDDELTA = 10;
        /// <summary>
        /// Column positions in PRI_oGrid, filled by MarkAccess during FrmLoad; until then each
        /// holds the int default of 0.
        /// </summary>
        private int GDHLASTPRICE;
        private int GDHLASTSIZE;
        private int GDHNETCHANGE;
        private int GDHPCCHANGE;
        private int GDHTICKCHANGE;
        private int GDHTOTALVOL;
        private int GDHMSGPERSEC;
        private int GDHUIDELTA;

        /// <summary>
        /// Builds a new board. A saved model for this window type is applied as a window that was
        /// not reopened, so no rows come back; without a model the grid is built from defaults. Any
        /// exception is logged and the partly built form is kept.
        /// </summary>
        public QuoteBoard()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                PopulateAccount();
                SvWindowData oData = AppMain.GetWindowModel(GetType());
                if (oData != null)
                {
                    // Passing false skips the instance count, window count and row restore in
                    // ApplyWindowData; only the layout and order settings are taken.
                    ApplyWindowData(oData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                }
                // The count is raised before it is shown, so with a count of 2 the new board is
                // numbered "3".
                PUB_iInstanceCount++;
                SetWindowCount(PUB_iInstanceCount.ToString());
                SetWindowText();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Chains to the default constructor, so the whole default set-up runs before the parent is
        /// handled.
        /// </summary>
        public QuoteBoard(bool bAttached) : this()
        {
            HandleInheritedParent(bAttached);
        }

        /// <summary>
        /// An empty key leaves the account PopulateAccount selected.
        /// </summary>
        public QuoteBoard(string sAccKey, bool bIsMdiChild) : this()
        {
            try
            {
                // The parent is handled first; the account from the key then replaces the one
                // chosen during default construction.
                HandleInheritedParent(bIsMdiChild);
                if (!MainFrame.IsEmpty(sAccKey))
                {
                    SelectAccount(sAccKey);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Rebuilds a board from saved data as a reopened window (true), so rows and counts come
        /// back. Unlike the default constructor, it neither raises the instance count nor calls
        /// SetWindowText.
        /// </summary>
        public QuoteBoard(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                PopulateAccount();
                ApplyWindowData(oSvData, true);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Same as the previous constructor, but bAttached is passed to CommonConstructorItems, and
        /// the window is marked as saved under sSaveKey, which defaults to null.
        /// </summary>
        public QuoteBoard(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                PopulateAccount();
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Restores what GetExtendedData saved. The contract rows come back only for a reopened
        /// window, in their saved order: captions as text rows, typed but unresolved names as they
        /// were, and contracts as value rows that the next OnTime fills (PRI_oSavedSymbols).
        /// </summary>
        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                // The extended data is read before the base call. If the entry is missing or of
                // another type, the cast or the first read of oData throws; the catch logs it, and
                // the settings after that point are not applied.
                SvQBData oData = (SvQBData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                // The grid is built from its saved data before RestoreRows runs, because
                // RestoreRows looks the user columns up by field name.
                PRI_oGrid.InitGrid((SvGridData)oData[SvQBDataPos.QBGrid], oSvData);
                if (bIsUnclosedWindow)
                {
                    // The instance count is only ever raised. With a count of 3, a saved 5 gives 5
                    // and a saved 2 leaves 3, so later new boards are numbered above the restored
                    // ones.
                    if (oData[SvQBDataPos.InstanceCount] != null && PUB_iInstanceCount < (int)oData[SvQBDataPos.InstanceCount])
                    {
                        PUB_iInstanceCount = (int)oData[SvQBDataPos.InstanceCount];
                    }
                    // A stored window count wins; otherwise the number is taken from the saved
                    // title text.
                    if (oSvData[SvWindowDataPos.WindowCount] != null)
                    {
                        SetWindowCount(oSvData[SvWindowDataPos.WindowCount].ToString());
                    }
                    else
                    {
                        SetWindowCount(ExtractWindowCountFromText((string)oSvData[SvWindowDataPos.Text]));
                    }
                    // The "as" casts give null for missing entries. RestoreRows returns on a null
                    // contract list and skips the user values on a null table.
                    RestoreRows(oData[SvQBDataPos.Contracts] as ArrayList, oData[SvQBDataPos.ColumnWiseData] as Hashtable);
                }
                string sAccKey = oData[SvQBDataPos.AccKey] as string;
                // The saved account is used only while it still exists in the account store and is
                // not inactive; otherwise the account from PopulateAccount stays.
                if (sAccKey != null && AppMain.PUB_oAccountStore.Contains(sAccKey) && !AppMain.PUB_oAccountStore.IsInactive(sAccKey))
                {
                    SelectAccount(sAccKey);
                }
                if (oData[SvQBDataPos.Spinner] != null)
                {
                    // Each setting is applied only when it was stored, so a missing entry leaves
                    // the control or field at its current value.
                    PRI_oNmQty.Value = (decimal)oData[SvQBDataPos.Spinner];
                }
                if (oData[SvQBDataPos.ConfirmOrder] != null)
                {
                    PRI_oChkOrderConfirm.Checked = (bool)oData[SvQBDataPos.ConfirmOrder];
                }
                if (oData[SvQBDataPos.UseShowMaxQty] != null)
                {
                    PRI_bSvUseMaxShow = (bool)oData[SvQBDataPos.UseShowMaxQty];
                }
                if (oData[SvQBDataPos.ShowMaxQty] != null)
                {
                    PRI_mSvUseMaxShow = (decimal)oData[SvQBDataPos.ShowMaxQty];
                }
                if (oData[SvQBDataPos.OrderDuration] != null)
                {
                    PRI_sSvDuration = (string)oData[SvQBDataPos.OrderDuration];
                }
                // ParamsVisible and Collapsed can only set their flags to true; a false or missing
                // value leaves the flag as it was.
                if (oData[SvQBDataPos.ParamsVisible] != null && (bool)oData[SvQBDataPos.ParamsVisible])
                {
                    PRI_bSvOrderParamsVisible = true;
                }
                if (oData[SvQBDataPos.LimitRadio] != null)
                {
                    PRI_oRdLimit.Checked = (bool)oData[SvQBDataPos.LimitRadio];
                }
                if (oData[SvQBDataPos.MarketRadio] != null)
                {
                    PRI_oRdMarket.Checked = (bool)oData[SvQBDataPos.MarketRadio];
                }
                if (oData[SvQBDataPos.UserTagEnabled] != null)
                {
                    PRI_oChkUserTag.Checked = (bool)oData[SvQBDataPos.UserTagEnabled];
                }
                if (oData[SvQBDataPos.UserTag] != null)
                {
                    PRI_oCbUserTag.Text = (string)oData[SvQBDataPos.UserTag];
                }
                if (oData[SvQBDataPos.VolumeSeperators] != null)
                {
                    // The separator flag and its menu check are set together so they stay in step.
                    PRI_bSeparators = (bool)oData[SvQBDataPos.VolumeSeperators];
                    PRI_oMnuShowSepVol.Checked = PRI_bSeparators;
                }
                if (oData[SvQBDataPos.UserData2] != null)
                {
                    PRI_oUserData2 = oData[SvQBDataPos.UserData2] as System.Collections.Hashtable;
                }
                if (oData[SvQBDataPos.Collapsed] != null && (bool)oData[SvQBDataPos.Collapsed])
                {
                    PRI_bSvCollapsed = true;
                }
                // SetWindowParams runs last, after every saved field above has been applied.
                SetWindowParams(oSvData);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// The saved contracts are one list wrapped in an outer list; the user column values are
        /// one list per column, an entry for every row.
        /// </summary>
        private void RestoreRows(ArrayList oContracts, Hashtable oColumnWiseData)
        {
            try
            {
                // With nothing saved, it returns before PRI_oSavedSymbols is replaced, so an
                // earlier list is kept.
                if (oContracts == null || oContracts.Count == 0)
                {
                    return;
                }
                // Only the first inner list is read. If that entry is not an ArrayList, oList is
                // null and the Count read throws, which the catch logs.
                ArrayList oList = oContracts[0] as ArrayList;
                PRI_oSavedSymbols = new ArrayList();
                // i is the saved position. It indexes every column's value list and becomes
                // SavedSymData.Index, so rows must be added in this order for the values to line
                // up.
                for (int i = 0; i < oList.Count; i++)
                {
                    SvSymbolData oSymData = (SvSymbolData)oList[i];
                    Row oRow;
                    if (oSymData[SvSymbolDataPos.TextRow] != null && (bool)oSymData[SvSymbolDataPos.TextRow])
                    {
                        CustomTextRow oTextRow = new CustomTextRow(true);
                        oTextRow.Text = oSymData[SvSymbolDataPos.Contract] as string;
                        oRow = oTextRow;
                    }
                    else
                    {
                        oRow = new CustomValueRow();
                    }
                    // Font and colours are set before the row is added, and only where they were
                    // stored.
                    if (oSymData[SvSymbolDataPos.Font] != null)
                    {
                        oRow.Font = (Font)oSymData[SvSymbolDataPos.Font];
                    }
                    if (oSymData[SvSymbolDataPos.BackColor] != null)
                    {
                        oRow.BackColor = (Color)oSymData[SvSymbolDataPos.BackColor];
                    }
                    if (oSymData[SvSymbolDataPos.ForeColor] != null)
                    {
                        oRow.ForeColor = (Color)oSymData[SvSymbolDataPos.ForeColor];
                    }
                    PRI_oGrid.HeaderRows.Add(oRow);

                    CellRow oCellRow = oRow as CellRow;
                    // Rows that are not CellRow get no token and no column values.
                    if (oCellRow == null)
                    {
                        continue;
                    }
                    string sToken = oSymData[SvSymbolDataPos.Token] as string;
                    // A null token or the "Invalid Symbol.." marker keeps the typed name and puts
                    // the marker, or null, in Tag. No lookup is queued, and OnEntitlementAdded
                    // retries marked rows later.
                    if (sToken == null || sToken == "Invalid Symbol..")
                    {
                        oCellRow.Tag = sToken;
                        oCellRow.Cells["Contract Name"].Value = oSymData[SvSymbolDataPos.Contract];
                    }
                    else
                    {
                        // The contract cell is not filled here; Index i ties the queued entry back
                        // to this row's position in HeaderRows.
                        PRI_oSavedSymbols.Add(new SavedSymData { Token = sToken, Symbol = oSymData[SvSymbolDataPos.Contract] as string, Exchange = oSymData[SvSymbolDataPos.Exchange] as string, Index = i });
                    }
                    if (oColumnWiseData != null)
                    {
                        foreach (DictionaryEntry oEntry in oColumnWiseData)
                        {
                            ArrayList oValues = oEntry.Value as ArrayList;
                            string sField = oEntry.Key as string;
                            // A value is copied only if that column's list reaches row i and the
                            // field is still a grid column. With 3 saved values and 5 rows, rows 3
                            // and 4 keep empty cells.
                            if (oValues != null && i < oValues.Count && PRI_oGrid.Columns.IndexOf(sField) != -1)
                            {
                                oCellRow.Cells[sField].Value = oValues[i];
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        public override string GetWindowName()
        {
            return "Quote Board";
        }

        protected override void CommonInit()
        {
            try
            {
                InitEvents();
                // Records the column count after InitEvents and before the base initialisation
                // runs.
                PRI_iTotalCol = PRI_oGrid.Columns.Count;
                base.CommonInit();
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// CommonInit wires the grid first; the column indexes are resolved before the board
        /// registers with the stores, so they are set before any update arrives.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                CommonInit();
                // Each board gets its own symbol finder, and its results come back through
                // OnSymbolSearch.
                PRI_oSymbolFinder = new SymbolFinder(true);
                PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                MarkAccess();
                SetMenuItemShortcuts();
                PRI_oGrid.CurrentRowChanged += new EventHandler(GdCurrentRowChanged);
                EntitlementInfo.OnEntitlementAdded += new EntitlementInfo.EntitlementHandler(OnEntitlementAdded);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                AppMain.PUB_oExchangeStore.AddToNotifyList(this);
                // Without polling the timer stays off; UpdateTimer starts or stops it when the
                // option changes later.
                if (AppMain.PUB_oGlobalOptions.Polled)
                {
                    StartTimer();
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Looks the columns up by header text; a missing column gives -1.
        /// </summary>
        private void MarkAccess()
        {
            try
            {
                GDHLASTPRICE = PRI_oGrid.Columns.IndexOf("Last Price");
                GDHLASTSIZE = PRI_oGrid.Columns.IndexOf("Last Volume");
                GDHNETCHANGE = PRI_oGrid.Columns.IndexOf("Net Change");
                GDHPCCHANGE = PRI_oGrid.Columns.IndexOf("Percent Change");
                GDHTICKCHANGE = PRI_oGrid.Columns.IndexOf("Net Tick Change");
                GDHTOTALVOL = PRI_oGrid.Columns.IndexOf("Volume");
                // The last two headers come from StringTable rather than literal text.
                GDHMSGPERSEC = PRI_oGrid.Columns.IndexOf(StringTable.GDHMSGPERSEC);
                GDHUIDELTA = PRI_oGrid.Columns.IndexOf(StringTable.GDHUIDELTA);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void SetMenuItemShortcuts()
        {
            try
            {
                // Each order and cancel menu item gets the enabled flag and key of its matching
                // hotkey from the global options.
                NewNewOrderBook.SetShortcut(PRI_oMnuBuyLimit, AppMain.PUB_oGlobalOptions.HotBuyLimEnabled, AppMain.PUB_oGlobalOptions.HotBuyLimKey);
                NewNewOrderBook.SetShortcut(PRI_oMnuSellLimit, AppMain.PUB_oGlobalOptions.HotSellLimEnabled, AppMain.PUB_oGlobalOptions.HotSellLimKey);
                NewNewOrderBook.SetShortcut(PRI_oMnuBuyMarket, AppMain.PUB_oGlobalOptions.HotBuyMktEnabled, AppMain.PUB_oGlobalOptions.HotBuyMktKey);
                NewNewOrderBook.SetShortcut(PRI_oMnuSellMarket, AppMain.PUB_oGlobalOptions.HotSellMktEnabled, AppMain.PUB_oGlobalOptions.HotSellMktKey);
                NewNewOrderBook.SetShortcut(PRI_oMnuCancelAll, AppMain.PUB_oGlobalOptions.HotCancelWOEnabled, AppMain.PUB_oGlobalOptions.HotCancelWOKey);
                NewNewOrderBook.SetShortcut(PRI_oMnuCancelAndClose, AppMain.PUB_oGlobalOptions.HotCancelWOAndExitEnabled, AppMain.PUB_oGlobalOptions.HotCancelWOAndExitKey);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// The market mode cells are the grid font in bold, so they follow a change of font.
        /// </summary>
        private void Gd_FontChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // Walks every header row, text rows included; ApplyFontToMarketMode decides what
                // each row needs.
                foreach (Row oRow in PRI_oGrid.HeaderRows)
                {
                    ApplyFontToMarketMode(oRow);
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// A newly entitled exchange may resolve rows whose symbol was not found before.
        /// </summary>
        private void OnEntitlementAdded(string sExchange)
        {
            try
            {
                foreach (Row oRow in PRI_oGrid.HeaderRows)
                {
                    CellRow oCellRow = oRow as CellRow;
                    // Every row carrying the marker is retried, whatever exchange was added; rows
                    // with other tags are left alone.
                    if (oCellRow != null && oCellRow.Tag as string == "Invalid Symbol..")
                    {
                        ReprocessSymbol(oCellRow);
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Splits "symbol{separator}exchange". Returns true when the text is not such a pair.
        /// </summary>
        private static bool ProcessSymbolExchangePair(string sText, out string sSymbol, out string sExchange)
        {
            // The separator is whatever MainFrame.Split uses. Parts after the second are ignored.
            string[] asParts = MainFrame.Split(sText);
            // The return value is inverted: "ABC" alone, or a pair with an empty side, returns
            // true with both outputs null. A pair with both sides present returns false.
            if (asParts.Length < 2 || asParts[0].Length == 0 || asParts[1].Length == 0)
            {
                sSymbol = null;
                sExchange = null;
                return true;
            }
            sSymbol = asParts[0];
            sExchange = asParts[1];
            return false;
        }

        public void StopTimer()
        {
            try
            {
                // When the timer is already stopped it returns without touching PRI_bTiedToTimer.
                if (!PRI_oGoodTimer.Enabled)
                {
                    return;
                }
                // PRI_bTiedToTimer records the board's own polling state; UpdateTimer compares it
                // with the global option.
                PRI_bTiedToTimer = false;
                PRI_oGoodTimer.Enabled = false;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Polled mode: the board is refreshed on PRI_oGoodTimer's ticks at the poll frequency.
        /// </summary>
        public void StartTimer()
        {
            try
            {
                PRI_bTiedToTimer = true;
                // The interval is read from the options on every start, so a restart picks up the
                // current poll frequency.
                PRI_oGoodTimer.Interval = AppMain.PUB_oGlobalOptions.PollFrequency;
                PRI_oGoodTimer.Enabled = true;
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void TmTick(object oSender, EventArgs oArgs)
        {
            // Each tick does one full refresh pass.
            HandleTimer();
        }

        /// <summary>
        /// Shows the latest market data of every contract on the board.
        /// </summary>
        public void HandleTimer()
        {
            try
            {
                MarketRecord oMktData;
                // PUB_oTagList maps a contract key to every row showing it, so a contract listed
                // twice updates both rows. Keys that are absent from the market store are skipped
                // for this pass.
                foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<CellRow>> oKVP in PUB_oTagList)
                {
                    if (!AppMain.PUB_oMarketStore.Contains(oKVP.Key, out oMktData))
                    {
                        continue;
                    }
                    foreach (CellRow oRow in oKVP.Value)
                    {
                        UpdateRow(oKVP.Key, oMktData, oRow);
                    }
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        public void UpdateTimer()
        {
            try
            {
                // If the option and the board's state differ, the board switches mode. Turning
                // polling on starts the timer. Turning it off first refreshes once with
                // HandleTimer so the rows show current data, then stops the timer.
                if (AppMain.PUB_oGlobalOptions.Polled != this.PRI_bTiedToTimer)
                {
                    if (AppMain.PUB_oGlobalOptions.Polled)
                    {
                        this.StartTimer();
                        return;
                    }
                    HandleTimer();
                    this.StopTimer();
                    return;
                }
                else if (AppMain.PUB_oGlobalOptions.PollFrequency != this.PRI_oGoodTimer.Interval)
                {
                    this.PRI_oGoodTimer.Interval = AppMain.PUB_oGlobalOptions.PollFrequency;
                    return;
                }
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Attaches the same per-cell handlers as ApplyEvents, plus EditLeft. It does not set
        /// ReadOnly and adds no edit entry or leave handlers.
        /// </summary>
        private void WireEventsForCustomCell(Cell oCell)
        {
            try
            {
                oCell.AllowDrop = true;
                oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                oCell.KeyDown += new KeyEventHandler(oCell_KeyDown);
                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                oCell.DragOver += new DragEventHandler(oCell_DragOver);
                oCell.DragLeave += new EventHandler(oCell_DragLeave);
                oCell.DragDrop += new DragEventHandler(oCell_DragDrop);
                oCell.Paint += new GridPaintEventHandler(oCell_Paint);
                oCell.EditLeft += new EditLeftEventHandler(oCell_EditLeft);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        /// <summary>
        /// Removing with newly created delegates works because C# matches them by target and
        /// method. Each -= removes one subscription, so a cell wired twice keeps one set.
        /// </summary>
        private void UnWireEventsForCustomCell(Cell oCell)
        {
            try
            {
                oCell.MouseMove -= new MouseEventHandler(oCell_MouseMove);
                oCell.MouseDown -= new MouseEventHandler(oCell_MouseDown);
                oCell.KeyDown -= new KeyEventHandler(oCell_KeyDown);
                oCell.MouseUp -= new MouseEventHandler(oCell_MouseUp);
                oCell.DragOver -= new DragEventHandler(oCell_DragOver);
                oCell.DragLeave -= new EventHandler(oCell_DragLeave);
                oCell.DragDrop -= new DragEventHandler(oCell_DragDrop);
                oCell.Paint -= new GridPaintEventHandler(oCell_Paint);
                oCell.EditLeft -= new EditLeftEventHandler(oCell_EditLeft);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                // After an edit, the custom text colour is applied again with true; ApplyEvents
                // passes false when it first wires a user column cell.
                this.PRI_oGrid.ApplyCustomTextColor(this.PRI_oUserData2, oSender as Cell, true);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }

        private void ApplyEvents(Row oRow)
        {
            try
            {
                // Center alignment marks a row as already wired. It is set below, so a second call
                // returns before any handler is added twice.
                if (oRow.VerticalAlignment == VerticalAlignment.Center)
                {
                    return;
                }
                oRow.CanBeSelected = true;
                oRow.VerticalAlignment = VerticalAlignment.Center;
                CellRow oCellRow = oRow as CellRow;
                if (oCellRow != null)
                {
                    foreach (Cell cell in oCellRow.Cells)
                    {
                        // Only the contract name and user-defined columns can be edited; every
                        // other cell is read only.
                        if (cell.FieldName == "Contract Name" || ((cell.ParentColumn) as ColumnEx).UserDefined)
                        {
                            cell.ReadOnly = false;
                        }
                        else
                        {
                            cell.ReadOnly = true;
                        }
                        cell.AllowDrop = true;
                        cell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                        cell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                        cell.KeyDown += new KeyEventHandler(oCell_KeyDown);
                        cell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                        cell.DragOver += new DragEventHandler(oCell_DragOver);
                        cell.DragLeave += new EventHandler(oCell_DragLeave);
                        cell.DragDrop += new DragEventHandler(oCell_DragDrop);
                        cell.Paint += new GridPaintEventHandler(oCell_Paint);
                        // Only the contract name cell gets the entering and leaving edit handlers.
                        if (cell.FieldName == "Contract Name")
                        {
                            cell.LeavingEdit += new LeavingEditEventHandler(oCell_LeavingEdit);
                            cell.EnteringEdit += new EnteringEditEventHandler(oCell_EnteringEdit);
                        }
                        else if (cell.FieldName == "Market Mode")
                        {
                            // The bold font is built from the cell's current font.
                            cell.Font = new Font(cell.Font, FontStyle.Bold);
                        }
                        if (((cell.ParentColumn) as ColumnEx).UserDefined)
                        {
                            cell.EditLeft += new EditLeftEventHandler(oCell_EditLeft);
                            this.PRI_oGrid.ApplyCustomTextColor(this.PRI_oUserData2, cell, false);
                        }
                    }
                    return;
                }
                // Rows without cells, such as caption rows, get the handlers on the row itself,
                // with oTextRow_MouseDown in place of the cell mouse-down handler.
                oRow.AllowDrop = true;
                oRow.MouseMove += new MouseEventHandler(oCell_MouseMove);
                oRow.MouseDown += new MouseEventHandler(oTextRow_MouseDown);
                oRow.KeyDown += new KeyEventHandler(oCell_KeyDown);
                oRow.MouseUp += new MouseEventHandler(oCell_MouseUp);
                oRow.DragOver += new DragEventHandler(oCell_DragOver);
                oRow.DragLeave += new EventHandler(oCell_DragLeave);
                oRow.DragDrop += new DragEventHandler(oCell_DragDrop);
                oRow.Paint += new GridPaintEventHandler(oCell_Paint);
            }
            catch (Exception exp)
            {
                AppMain.PUB_oCommonFuns.addToLog(exp);
            }
        }
    }
}
