/*
 * Mirrors one or two in-process grids, plus optional time-bar data, into an Excel workbook and
 * turns rows typed on two other sheets into order, cancel, modify and cancel-all/flatten requests.
 * Grid data is written as raw values to a '-Full' sheet, and a main sheet shows it through
 * relative formulas that FillDown extends as rows grow. A 200 ms WinForms timer drives
 * UpdateSheet, which refreshes those values, drains queued order-number updates and keeps the
 * mid-value row highlighted and centred. Sheet Change and Calculate events turn each instruction
 * row into a cached OrderValue, CancelValue, ModifyValue or CFValue, validate it, and submit it
 * once its Yes and Enabled cells are set. Rows whose symbol is not loaded wait in pending maps
 * keyed by token until the SymbolFinder callback resolves them. Each order context carries the row
 * object's hash code, so returned order numbers can be written back to the right row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using Office = Microsoft.Office.Interop.Excel;
using Xceed.Grid;
using Xceed.Utils;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class Spreadsheet : IOrderNotify, INotification
    {
        private Hashtable PRI_oTags = new Hashtable();
        /// <summary>
        /// Sheet row last painted by HighlightMid, or -1 before the first paint; HighlightMid
        /// compares against it to skip repaints and restores this row's colour before moving on.
        /// </summary>
        private int PRI_iPrevMid = -1;

        #region Definitions

        /// <summary>
        /// One-based column positions inside a Manage Orders row range. The same numbers index the
        /// cached Value2 array ([1, position]) and choose the cell UpdateStatus writes, so they
        /// must match the column order built by GetSpreadsheetInfoCancel.
        /// </summary>
        private static class CancelPos
        {
            public static int OrderNumber = 1;
            public static int CancelOrder = 2;
            public static int EnableCancel = 3;
            public static int Status = 4;
        }

        /// <summary>
        /// One-based positions inside the modify block, which starts at the 'Order Number' header
        /// cell that FindAnchor stores in PRI_oModRange. The block is seven cells wide, the same as
        /// the range TryModifyOrder builds (PRI_iModCol + 2 = 5 + 2).
        /// </summary>
        private static class ModifyPos
        {
            public static int OrderNumber = 1;
            public static int NewPrice = 2;
            public static int NewSize = 3;
            public static int ModifyOrder = 4;
            public static int EnableModify = 5;
            public static int Status = 6;
            public static int MaxModifies = 7;
        }

        /// <summary>
        /// One-based positions inside the Cancel All/Flatten block that starts at PRI_oCFRange. The
        /// defaults include an IB Id column in position 1; SetPos removes it for other user types.
        /// </summary>
        private static class CFPos
        {
            /// <summary>
            /// For any user type other than "1" the IB Id column is absent, so every later field
            /// moves down by one: AccountId becomes 1, Symbol 2, and Status 8 instead of 9. The new
            /// values are computed from IBId, which is never reassigned, so repeated calls give the
            /// same layout. Any exception, such as missing login details, leaves the defaults in
            /// place.
            /// </summary>
            public static void SetPos()
            {
                try
                {
                    if (AppMain.PUB_oLoginDetails.sUserType != "1")
                    {
                        AccountId = IBId;
                        Symbol = IBId + 1;
                        Exchange = IBId + 2;
                        CancelAll = IBId + 3;
                        FlattenAccount = IBId + 4;
                        CanFltn = IBId + 5;
                        EnableCanFltn = IBId + 6;
                        Status = IBId + 7;
                    }
                }
                catch { }
            }

            public static int IBId = 1;
            public static int AccountId = 2;
            public static int Symbol = 3;
            public static int Exchange = 4;
            public static int CancelAll = 5;
            public static int FlattenAccount = 6;
            public static int CanFltn = 7;
            public static int EnableCanFltn = 8;
            public static int Status = 9;
        }

        /// <summary>
        /// One-based positions across a Place Orders row. The defaults assume the IB Id column at 8
        /// and must stay in step with the header order that GetSpreadsheetInfoOrder writes.
        /// </summary>
        private static class OrderPos
        {
            /// <summary>
            /// Without the IB Id column every field from Account Id on moves left by one: StopPrice
            /// stays 7, AccountId becomes 8, Status 17 and MaxOrdersToPlace 21. Each value is
            /// derived from StopPrice, which is never reassigned, so calling this again keeps the
            /// same layout.
            /// </summary>
            public static void SetPos()
            {
                try
                {
                    if (AppMain.PUB_oLoginDetails.sUserType != "1")
                    {
                        AccountId = StopPrice + 1;
                        Duration = StopPrice + 2;
                        Route = StopPrice + 3;
                        ReleaseAtTime = StopPrice + 4;
                        ReleaseAtUs = StopPrice + 5;
                        CancelAfter = StopPrice + 6;
                        BracketTemplate = StopPrice + 7;
                        PlaceOrder = StopPrice + 8;
                        EnableOrders = StopPrice + 9;
                        Status = StopPrice + 10;
                        OrderNumber = StopPrice + 11;
                        LastOrderStatus = StopPrice + 12;
                        TotalOrders = StopPrice + 13;
                        MaxOrdersToPlace = StopPrice + 14;
                    }
                }
                catch { }
            }

            public static int BuySell = 1;
            public static int Qty = 2;
            public static int Symbol = 3;
            public static int Exchange = 4;
            public static int MarketLimit = 5;
            public static int Price = 6;
            public static int StopPrice = 7;
            public static int IBId = 8;
            public static int AccountId = 9;
            public static int Duration = 10;
            public static int Route = 11;
            public static int ReleaseAtTime = 12;
            public static int ReleaseAtUs = 13;
            public static int CancelAfter = 14;
            public static int BracketTemplate = 15;
            public static int PlaceOrder = 16;
            public static int EnableOrders = 17;
            public static int Status = 18;
            public static int OrderNumber = 19;
            public static int LastOrderStatus = 20;
            public static int TotalOrders = 21;
            public static int MaxOrdersToPlace = 22;
        }

        /// <summary>
        /// Excel's 1900 date system treats 1900 as a leap year, so its serial numbers agree with
        /// OLE Automation dates only from 1 March 1900. DateToExcel and DateFromExcel shift dates
        /// before that point by oBefore1stMarAdj (one day).
        /// </summary>
        private static readonly DateTime oMar1st1900 = new DateTime(1900, 3, 1);
        private static readonly DateTime oDec31st1899 = new DateTime(1899, 12, 31);

        private static readonly DateTime oJan1st1904 = new DateTime(1904, 1, 1);
        /// <summary>
        /// 1462 days is the offset between the 1900 and 1904 date systems; it is applied only when
        /// PRI_bDate1904 selects the 1904 system.
        /// </summary>
        private static readonly TimeSpan oDate1904Adj = new TimeSpan(1462, 0, 0, 0, 0);

        private static readonly TimeSpan oBefore1stMarAdj = new TimeSpan(1, 0, 0, 0);

        #endregion
        #region Variables

        /// <summary>
        /// Selects the 1904 branch in DateToExcel and DateFromExcel.
        /// </summary>
        private bool PRI_bDate1904;

        /// <summary>
        /// The '-Full' sheet holds raw grid values, the main sheet holds formulas that read them,
        /// and the order and cancel sheets hold the instruction rows watched by the Change and
        /// Calculate handlers.
        /// </summary>
        private Office.Worksheet PRI_oFullSheet = null, PRI_oMainSheet = null, PRI_oOrderSheet = null, PRI_oCancelSheet = null;
        private Office.Workbook PRI_oBook = null;

        /// <summary>
        /// Either a running Excel found by GetCrossRefApp or a new instance created in
        /// InitSpreadsheet.
        /// </summary>
        private Office.Application PRI_oApp;

        /// <summary>
        /// Shared by all instances and created once in the static constructor.
        /// </summary>
        private static SaveFileDialog PRI_oSaveFile;
        private static OpenFileDialog PRI_oOpenFile;

        /// <summary>
        /// Drives Timer_Tick; the interval starts at 200 ms and UpdateSheet retunes it to the
        /// stream frequency or the row count.
        /// </summary>
        private System.Windows.Forms.Timer PRI_oTimer = null;

        /// <summary>
        /// PRI_bNew is true while a fresh workbook is being built. It gates header writing,
        /// formatting and renaming of reused sheets, and InitLinkableSheets clears it once all four
        /// sheets are found.
        /// </summary>
        private bool PRI_bNew = false, PRI_bCrossRef = false;

        /// <summary>
        /// Main grid source and layout. PRI_iRows and PRI_iCols give the size last written through
        /// PRI_oSymbols on the full sheet; PRI_iOldRows counts the main-sheet formula rows that
        /// ResizeFormulaSpread extends from.
        /// </summary>
        private GridEx PRI_oProvider = null;
        private SpreadsheetInfo PRI_oInfo = null;
        /// <summary>
        /// Full-sheet column that gets the mid-value highlight. At -1, HighlightMid, CenterPos and
        /// CenterPosNow are all skipped.
        /// </summary>
        private int PRI_iMidCol = -1;
        private Office.Range PRI_oMidCol;
        private Office.Range PRI_oSymbols = null, PRI_oColumns = null;
        private int PRI_iCols = -1, PRI_iRows = -1, PRI_iOldRows = 0;
        private object[,] PRI_oData = null;

        /// <summary>
        /// Optional second grid laid out above the main grid. When present, GdStart moves the main
        /// grid's first row from 1 to 5 and the window split moves to row 5.
        /// </summary>
        private GridEx PRI_oFxProvider = null;
        private bool PRI_bFxProvider = false;
        private SpreadsheetInfo PRI_oFxInfo = null;
        private Office.Range PRI_oFxSymbols = null, PRI_oFxColumns = null;
        private int PRI_iFxCols = -1, PRI_iFxRows = -1, PRI_iFxOldRows = 0;
        private object[,] PRI_oFxData = null;

        /// <summary>
        /// Optional time-bar data placed to the right of the main grid after one blank column,
        /// starting at the PRI_sPivot cell. PRI_iTmRows counts data rows already written below its
        /// header.
        /// </summary>
        private TimeBars PRI_oTimeBars = null;
        private bool PRI_bTmProvider = false;
        private int PRI_iTmOldRows = 0, PRI_iTmRows = 0, PRI_iTmCols = 0;
        private Office.Range PRI_oTmSymbols = null;
        private string PRI_sPivot = null;
        private string[] PRI_sTmInfo = null;
        private object[,] PRI_oTmData = null;

        private Microsoft.Office.Core.CommandBarControl PRI_oCmdBarCtrl = null;
        /// <summary>
        /// Name of the main sheet; the other three sheet names are built from it.
        /// </summary>
        private string PRI_sWindowName = null;
        /// <summary>
        /// Counts timer ticks so that CenterPos runs on every fifth tick.
        /// </summary>
        private int PRI_iTm = 0;

        /// <summary>
        /// Shared cache of column letters in which index k holds the name of sheet column k + 1
        /// (index 0 is "A"). AdjustColumnNames grows it on demand, and every instance reads the
        /// same list.
        /// </summary>
        private static List<string> PRI_sNames = new List<string>();

        /// <summary>
        /// Colours are converted with ColorTranslator.ToWin32 because Interior.Color takes a Win32
        /// BGR integer rather than a System.Drawing.Color.
        /// </summary>
        private static int PRI_iHColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.NavajoWhite);
        private static int PRI_iSplColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.LightPink);
        private static int PRI_iStsColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(192, 255, 192));

        /// <summary>
        /// Header cells on the cancel sheet where the Cancel All/Flatten block and the modify block
        /// begin; FindAnchor sets them when an existing sheet is reused. TryModifyOrder and
        /// TryCFOrder offset from their columns.
        /// </summary>
        private Office.Range PRI_oCFRange;
        private Office.Range PRI_oModRange;

        private SymbolFinder PRI_oSymbolFinder = null;
        /// <summary>
        /// Maps each token passed to FindSymbol to the hash codes of order rows waiting on it. Only
        /// the keys of the inner map matter; its values are stored as null.
        /// </summary>
        private Dictionary<string, Dictionary<int, OrderValue>> PRI_oPending = new Dictionary<string, Dictionary<int, OrderValue>>();
        /// <summary>
        /// Same structure as PRI_oPending, for Cancel All/Flatten rows.
        /// </summary>
        private Dictionary<string, Dictionary<int, CFValue>> PRI_oPendingCF = new Dictionary<string, Dictionary<int, CFValue>>();
        /// <summary>
        /// Maps a requested token to the token the SymbolFinder resolved it to, or to null when the
        /// lookup failed. InLocalMap reads it as a three-way answer.
        /// </summary>
        private Dictionary<string, string> PRI_oLocalMap = new Dictionary<string, string>();

        /// <summary>
        /// Number of input columns before each block's Status column, set by the
        /// GetSpreadsheetInfo* builders. Status sits at this value + 1, and IsSame compares only up
        /// to it, so changes to status and later cells never count as edits.
        /// </summary>
        private int PRI_iPlaceCol = -1;
        private int PRI_iCancelCol = -1;
        private int PRI_iModCol = -1;
        private int PRI_iCFCol = -1;

        /// <summary>
        /// Plain sheet names that InitLinkableSheets and IsSheetAvailable also accept in place of
        /// the window-specific names.
        /// </summary>
        private const string S_ORDER_C = "Place Orders";
        private const string S_CANCEL_C = "Manage Orders";
        /// <summary>
        /// One-based sheet indexes. The defaults assume the order main, place, manage, full; they
        /// are rewritten when sheets are found or added.
        /// </summary>
        private int S_MAIN = 1, S_ORDER = 2, S_CANCEL = 3, S_FULL = 4;
        /// <summary>
        /// Graphics used only to measure header text. It is created lazily by the
        /// GetSpreadsheetInfo* builders and released by DisposeG.
        /// </summary>
        private System.Drawing.Graphics oG = null;

        /// <summary>
        /// Origin label passed to every order, cancel, modify and flatten call; it is built once
        /// per instance from the Excel version.
        /// </summary>
        private string PRI_sOrgWindowName = null;
        /// <summary>
        /// Maps the latest order number of each order row to that row, so status notifications can
        /// find their row; UpdateOrder replaces the key whenever a row gets a newer number.
        /// </summary>
        private Dictionary<string, OrderValue> PRI_oOrdRange = new Dictionary<string, OrderValue>();

        /// <summary>
        /// Tracked rows are keyed by each value object's GetHashCode(). None of the nested classes
        /// overrides it, so the key stands for the object instance; PlaceOrder sends the same
        /// number as its order context, and UpdateOrder receives it back as oTag.
        /// </summary>
        public Dictionary<int, OrderValue> PRI_oOrderList = new Dictionary<int, OrderValue>();
        public Dictionary<int, CancelValue> PRI_oCnclList = new Dictionary<int, CancelValue>();
        public Dictionary<int, ModifyValue> PRI_oModList = new Dictionary<int, ModifyValue>();
        public Dictionary<int, CFValue> PRI_oCFList = new Dictionary<int, CFValue>();
        /// <summary>
        /// Order numbers whose rows need refreshing. OnGenNotify and UpdateOrder append to it, and
        /// UpdateSheet drains it on each tick.
        /// </summary>
        private List<string> PRI_oBuffer = new List<string>();

        /// <summary>
        /// Used by TerminateExcelProcess to map a window handle to its owning process id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        /// <summary>
        /// Set once this instance has registered with the order store for notifications, so
        /// registration happens only on the first valid order row.
        /// </summary>
        private bool PRI_bOrderUpdates;

        #endregion

        /// <summary>
        /// Builds the shared file dialogs: the save dialog is limited to .xlsx, the open dialog
        /// accepts any file and defaults to .xlsx.
        /// </summary>
        static Spreadsheet()
        {
            try
            {
                PRI_oSaveFile = new SaveFileDialog();

                PRI_oSaveFile.Filter = "Spreadsheet Files(*.xlsx)|*.xlsx";
                PRI_oSaveFile.DefaultExt = ".xlsx";
                PRI_oSaveFile.AddExtension = true;

                PRI_oOpenFile = new OpenFileDialog();

                PRI_oOpenFile.Filter = "All Spreadsheet Files |*.*";
                PRI_oOpenFile.DefaultExt = ".xlsx";
                PRI_oOpenFile.AddExtension = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Instances are created only through ShowSpreadsheet. Each instance owns a SymbolFinder
        /// whose lookup results come back through OnSymbolSearch.
        /// </summary>
        private Spreadsheet()
        {
            try
            {
                PRI_oSymbolFinder = new SymbolFinder(true);

                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// SymbolFinder callback. oContext is used as a key into the pending maps, which are keyed
        /// by the token handed to FindSymbol; sToken is the resolved token, or null when nothing
        /// was found. Order and Cancel/Flatten waiters are both checked because either may be
        /// waiting on the same token.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                string sRealToken = oContext as string;

                // A result without a string context cannot be matched to any pending set, so it is
                // dropped.
                if (sRealToken == null)
                {
                    return;
                }

                OnSymbolSearchOrder(sRealToken, sToken);
                OnSymbolSearchCF(sRealToken, sToken);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Finishes order rows parked by ValidateOrderRangeValue or PlaceOrder while a symbol
        /// lookup ran. If the token has no pending set there is nothing to do; otherwise it records
        /// the lookup result, removes the set, and then either marks every waiting row with one
        /// shared error or places each one with the resolved token.
        /// </summary>
        private void OnSymbolSearchOrder(string sRealToken, string sToken)
        {
            try
            {
                Dictionary<int, OrderValue> oPendings;

                if (!PRI_oPending.TryGetValue(sRealToken, out oPendings))
                {
                    return;
                }

                // Keeps only the first answer for a requested token. A null answer is stored as
                // well, so InLocalMap later returns null and validation reports 'Invalid Symbol'
                // without starting another lookup.
                if (!PRI_oLocalMap.ContainsKey(sRealToken))
                {
                    PRI_oLocalMap[sRealToken] = sToken;
                }

                // The set is removed before the rows are processed, so a row that fails here is
                // not retried until its cells change again.
                PRI_oPending.Remove(sRealToken);

                OrderValue oOrderValue;
                string sError = null;
                MarketRecord oMarketRecord;

                // A failed lookup and a resolved instrument whose market-record field 29 reads
                // "Equity" each produce one error that is applied to every waiting row.
                if (sToken == null)
                {
                    sError = "Invalid Symbol";
                }
                else if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord) && oMarketRecord.Get(29) == "Equity")
                {
                    sError = "Instrument Type Not Supported";
                }

                // Each waiting hash is looked up again in PRI_oOrderList; rows that were emptied
                // and untracked while they waited are skipped.
                foreach (int iKey in oPendings.Keys)
                {
                    if (PRI_oOrderList.TryGetValue(iKey, out oOrderValue))
                    {
                        if (sError != null)
                        {
                            oOrderValue[OrderPos.Status] = sError;
                            oOrderValue.UpdateStatus();
                            continue;
                        }

                        // The resolved token replaces the requested one before PlaceOrder, which
                        // then runs the price, quantity and max-order checks against it.
                        oOrderValue.sToken = sToken;
                        PlaceOrder(oOrderValue);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Same flow as OnSymbolSearchOrder for Cancel All/Flatten rows: record the result, remove
        /// the pending set, and then either write the shared error to each row or send each one to
        /// CancelFlatten.
        /// </summary>
        private void OnSymbolSearchCF(string sRealToken, string sToken)
        {
            try
            {
                Dictionary<int, CFValue> oPendings;

                if (!PRI_oPendingCF.TryGetValue(sRealToken, out oPendings))
                {
                    return;
                }

                if (!PRI_oLocalMap.ContainsValue(sRealToken))
                {
                    PRI_oLocalMap[sRealToken] = sToken;
                }

                PRI_oPendingCF.Remove(sRealToken);

                CFValue oCFValue;
                string sError = null;
                MarketRecord oMarketRecord;

                if (sToken == null)
                {
                    sError = "Invalid Symbol";
                }
                else if (AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord) && oMarketRecord.Get(29) == "Equity")
                {
                    sError = "Instrument Type Not Supported";
                }

                foreach (int iKey in oPendings.Keys)
                {
                    if (PRI_oCFList.TryGetValue(iKey, out oCFValue))
                    {
                        if (sError != null)
                        {
                            oCFValue[CFPos.Status] = sError;
                            oCFValue.UpdateStatus();
                            continue;
                        }

                        oCFValue.sToken = sToken;
                        CancelFlatten(oCFValue);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Entry point that opens a sheet in one of three modes. With bNew set, a fresh workbook is
        /// built. With a file name and bNew clear, the file is opened as a template. With neither,
        /// the user picks a file, and it is opened as an existing workbook rather than a template.
        /// </summary>
        public static void ShowSpreadsheet(GridEx oProvider, GridEx oFxProvider, string sWindowName, bool bNew, bool bCrossRef, string sFileName, TimeBars oBars = null)
        {
            try
            {
                // This is computed before the prompt, so a file chosen in the dialog never counts
                // as a template. For example, bNew false and sFileName "a.xlsx" gives true, while
                // bNew false and sFileName null gives false even after a file is picked.
                bool bTemplate = !bNew & sFileName != null;

                if (!bNew && sFileName == null)
                {
                    // Cancelling the dialog returns before any Excel instance is created.
                    if (PRI_oOpenFile.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    sFileName = PRI_oOpenFile.FileName;
                }

                Spreadsheet oSheet = new Spreadsheet();
                oSheet.ShowASheet(oProvider, oFxProvider, sWindowName, bTemplate, bNew, bCrossRef, sFileName, oBars);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the running Excel registered in the running object table, or null when none is
        /// running or the lookup fails.
        /// </summary>
        private Office.Application GetCrossRefApp()
        {
            try
            {
                return (Office.Application)Marshal.GetActiveObject("Excel.Application");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Attaches to a running Excel when cross-referencing is asked for, otherwise starts a new
        /// instance. bCrossRef is passed by ref so the caller learns when the attach fell back to a
        /// new instance; ShowASheet then treats it as a non-cross-ref window.
        /// </summary>
        private bool InitSpreadsheet(ref bool bCrossRef)
        {
            try
            {
                try
                {
                    if (bCrossRef)
                    {
                        if ((PRI_oApp = GetCrossRefApp()) == null)
                        {
                            PRI_oApp = new Office.ApplicationClass();
                            bCrossRef = false;
                        }
                    }
                    else
                    {
                        PRI_oApp = new Office.ApplicationClass();
                    }

                    InitSpreadsheetProperties();

                    return true;
                }
                catch (Exception oException)
                {
                    // The inner catch covers a failure to create or configure Excel and shows a
                    // specific message; the outer catch handles anything else through Closeup.
                    AppMain.PUB_oCommonFuns.addToLogSilent(oException, true);

                    AppMain.pMessage("Unable to open spreadsheet.\nMicrosoft Office Excel is not available.");

                    return false;
                }
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        /// <summary>
        /// Builds the column layout for every active source: the main grid always, the quote grid
        /// when PRI_bFxProvider is set, and the time-bar column names when PRI_bTmProvider is set.
        /// Those flags must already be set by ShowASheet. Any source that yields null stops setup
        /// with a message and closes.
        /// </summary>
        private bool InitSpreadsheetInfo()
        {
            try
            {
                if ((PRI_oInfo = GetSpreadsheetInfo(PRI_oProvider)) == null)
                {
                    AppMain.pMessage("Unable to display spreadsheet.\nError in getting column info");
                    Close();
                    return false;
                }

                if (PRI_bFxProvider)
                {
                    if ((PRI_oFxInfo = GetSpreadsheetInfo(PRI_oFxProvider)) == null)
                    {
                        AppMain.pMessage("Unable to display spreadsheet.\nError in getting quote column info");
                        Close();
                        return false;
                    }
                }

                if (PRI_bTmProvider)
                {
                    if ((PRI_sTmInfo = PRI_oTimeBars.GetColumnData()) == null)
                    {
                        AppMain.pMessage("Unable to display spreadsheet.\nError in getting chart column info");
                        Close();
                        return false;
                    }
                }

                return true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        /// <summary>
        /// Configures the Excel application before any workbook is used. DisplayAlerts off
        /// suppresses Excel's own prompts; EnableEvents on is what lets the sheet Change and
        /// Calculate handlers fire. The status-bar text and caption are replaced, and the status
        /// bar is then hidden.
        /// </summary>
        private bool InitSpreadsheetProperties()
        {
            try
            {
                PRI_oApp.StatusBar = "Powered by OMNE. Trading Platform by Welteno";
                PRI_oApp.DisplayStatusBar = false;

                PRI_oApp.Caption = "Welteno Trader Pro";
                PRI_oApp.DisplayAlerts = false;
                PRI_oApp.Interactive = true;
                PRI_oApp.Cursor = Office.XlMousePointer.xlNorthwestArrow;
                PRI_oApp.ErrorCheckingOptions.BackgroundChecking = false;
                PRI_oApp.EnableEvents = true;

                // Set only once per instance, so a later call does not change the origin label
                // that earlier orders were sent with.
                if (PRI_sOrgWindowName == null)
                {
                    PRI_sOrgWindowName = "Microsoft Office Excel " + PRI_oApp.Version;
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Scans every sheet in the book for the four sheets this class uses. Order and cancel
        /// sheets also match the plain names 'Place Orders' and 'Manage Orders'. Only when all four
        /// are present does it return true and mark the workbook as not new.
        /// </summary>
        private bool InitLinkableSheets()
        {
            try
            {
                Office.Worksheet oActiveSheet;
                bool bMain = false, bOrder = false, bCancel = false, bFull = false;

                // Sheets may include chart sheets, which the 'as Office.Worksheet' cast turns into
                // null, so those are skipped.
                for (int i = 1, iLen = PRI_oBook.Sheets.Count; i <= iLen; i++)
                {
                    oActiveSheet = PRI_oBook.Sheets[i] as Office.Worksheet;
                    if (oActiveSheet == null)
                    {
                        continue;
                    }

                    if (oActiveSheet.Name == PRI_sWindowName)
                    {
                        S_MAIN = i;
                        bMain = true;
                    }
                    else if (oActiveSheet.Name == ("Place Orders-" + PRI_sWindowName) || oActiveSheet.Name == S_ORDER_C)
                    {
                        S_ORDER = i;
                        bOrder = true;
                    }
                    else if (oActiveSheet.Name == ("Manage Orders-" + PRI_sWindowName) || oActiveSheet.Name == S_CANCEL_C)
                    {
                        S_CANCEL = i;
                        bCancel = true;
                    }
                    else if (oActiveSheet.Name == (PRI_sWindowName + "-Full"))
                    {
                        S_FULL = i;
                        bFull = true;
                    }
                }

                if (bMain && bOrder && bCancel && bFull)
                {
                    PRI_bNew = false;
                    return true;
                }

                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Finds or creates the four sheets in a fixed order, placing each missing one after the
        /// sheet found or created before it. For example, with only the main sheet at index 1, the
        /// order sheet is added at 2, the cancel sheet at 3 and the full sheet at 4. Returns false
        /// as soon as any addition fails.
        /// </summary>
        private bool InitAndAddLinkableSheets()
        {
            try
            {
                string sName = PRI_sWindowName;

                S_MAIN = IsSheetAvailable(sName, ref PRI_oMainSheet);
                if (S_MAIN == -1)
                {
                    // A missing main sheet is appended after the current last sheet.
                    PRI_oMainSheet = AddAsNthSheet(ref S_MAIN, PRI_oBook.Sheets.Count, sName);
                    if (PRI_oMainSheet == null)
                    {
                        return false;
                    }
                }

                sName = "Place Orders-" + PRI_sWindowName;
                // Only this lookup also accepts the plain 'Place Orders' name.
                S_ORDER = IsSheetAvailable(sName, ref PRI_oOrderSheet, S_ORDER_C);
                if (S_ORDER == -1)
                {
                    PRI_oOrderSheet = AddAsNthSheet(ref S_ORDER, S_MAIN, sName);
                    if (PRI_oOrderSheet == null)
                    {
                        return false;
                    }
                }

                sName = "Manage Orders-" + PRI_sWindowName;
                S_CANCEL = IsSheetAvailable(sName, ref PRI_oCancelSheet);
                if (S_CANCEL == -1)
                {
                    PRI_oCancelSheet = AddAsNthSheet(ref S_CANCEL, S_ORDER, sName);
                    if (PRI_oCancelSheet == null)
                    {
                        return false;
                    }
                }
                else
                {
                    // The block anchors are located only on a cancel sheet that already existed; a
                    // newly added sheet has no headers to search.
                    FindAnchor();
                }

                sName = PRI_sWindowName + "-Full";
                S_FULL = IsSheetAvailable(sName, ref PRI_oFullSheet);
                if (S_FULL == -1)
                {
                    PRI_oFullSheet = AddAsNthSheet(ref S_FULL, S_CANCEL, sName);
                    if (PRI_oFullSheet == null)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Finds where the modify and Cancel/Flatten blocks start by reading the header cells
        /// E1:Z1. The first 'Order Number' header marks the modify block. The first 'Account Id' or
        /// 'IB Id' after it marks the Cancel/Flatten block. For example, 'Order Number' at position
        /// 2 gives F1, and 'Account Id' at position 9 gives M1.
        /// </summary>
        private void FindAnchor()
        {
            try
            {
                Office.Range Target = PRI_oCancelSheet.get_Range("E1:Z1");
                object[,] aCurr = Target.Value2;
                int iMax = aCurr.GetLength(1);

                for (int i = 1; i <= iMax; i++)
                {
                    // The check on PRI_oModRange means an anchor already set earlier is kept; the
                    // Cancel/Flatten header is searched for only after the modify anchor exists.
                    if (PRI_oModRange == null && aCurr[1, i] as string == "Order Number")
                    {
                        PRI_oModRange = PRI_oCancelSheet.get_Range("E1").get_Offset(0, i - 1);
                    }
                    else if (PRI_oModRange != null)
                    {
                        if (aCurr[1, i] as string == "Account Id" || aCurr[1, i] as string == "IB Id")
                        {
                            PRI_oCFRange = PRI_oCancelSheet.get_Range("E1").get_Offset(0, i - 1);
                            break;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the one-based index of the first worksheet named sName, or of the first named
        /// sAltName when one is given, and sets oSheet to it. Returns -1 when neither is found, and
        /// also on any COM failure.
        /// </summary>
        private int IsSheetAvailable(string sName, ref Office.Worksheet oSheet, string sAltName = null)
        {
            try
            {
                Office.Worksheet oTemp;
                int iLen = PRI_oBook.Sheets.Count;

                for (int i = 1; i <= iLen; i++)
                {
                    oTemp = PRI_oBook.Sheets[i] as Office.Worksheet;
                    if (oTemp == null)
                    {
                        continue;
                    }

                    if (oTemp.Name == sName)
                    {
                        oSheet = oTemp;
                        return i;
                    }
                    else if (sAltName != null && oTemp.Name == sAltName)
                    {
                        oSheet = oTemp;
                        return i;
                    }
                }

                return -1;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return -1;
            }
        }

        /// <summary>
        /// Cell where the main grid's block starts on the full sheet. With a streamed header, the
        /// titles sit on the GdStart row itself; otherwise the data starts one row below it, under
        /// the column titles written separately. For example, with a quote grid and no streamed
        /// header this gives "A6".
        /// </summary>
        public string PointOfRef()
        {
            try
            {
                return "A" + (PRI_oProvider.StreamHeader ? GdS() : (GdStart() + 1).ToString());
            }
            catch
            {
                return "A" + (GdStart() + 1).ToString();
            }
        }

        /// <summary>
        /// Collects the data for every source first, so that a failure stops setup before the
        /// workbook is touched. It then opens or creates the book, builds the main sheet's formula
        /// rows for new or template books, clears stale cells in reused books, writes headers for
        /// new books, and finally writes the current values to the full sheet.
        /// </summary>
        private bool InitSpreadData(bool bTemplate, string sFileName)
        {
            try
            {
                object[,] oFormulaSpread, oFormulaSpread2;
                object[,] oSpread, oFxSpread = null, oTmSpread = null;
                double[] dVisibleWidths;
                double[] dVisibleWidths2 = null;

                // PRI_iRows is set here from the grid and later decides how far the formulas are
                // filled down.
                if ((oSpread = GetSpreadData(PRI_oProvider, PRI_oInfo, out PRI_iRows)) == null)
                {
                    AppMain.pMessage("Unable to display spreadsheet.\nError in getting spreadsheet data");
                    Close();
                    return false;
                }

                if (PRI_bFxProvider)
                {
                    if ((oFxSpread = GetSpreadData(PRI_oFxProvider, PRI_oFxInfo, out PRI_iFxRows)) == null)
                    {
                        AppMain.pMessage("Unable to display spreadsheet.\nError in getting quote spreadsheet data");
                        Close();
                        return false;
                    }
                }

                if (PRI_bTmProvider)
                {
                    if ((oTmSpread = PRI_oTimeBars.GetSpreadData(PRI_sTmInfo, 0)) == null)
                    {
                        AppMain.pMessage("Unable to display spreadsheet.\nError in getting chart spreadsheet data");
                        Close();
                        return false;
                    }
                }

                // The column counts come from the data arrays, so they reflect the columns
                // actually exported.
                PRI_iCols = oSpread.GetLength(1);
                if (oFxSpread != null)
                {
                    PRI_iFxCols = oFxSpread.GetLength(1);
                }

                if (oTmSpread != null)
                {
                    PRI_iTmRows = oTmSpread.GetLength(0);
                    PRI_iTmCols = oTmSpread.GetLength(1);
                }

                if (!InitBookAndSheet(sFileName))
                {
                    return false;
                }

                // Formula rows are built only for new or template books, and only when the grid
                // has visible columns, because the main sheet mirrors just the visible columns.
                if ((PRI_bNew || bTemplate) && PRI_oInfo.oVisibleColumns.Count > 0)
                {
                    oFormulaSpread = GetFormulaSpread(PRI_oProvider, PRI_oInfo, PRI_oFullSheet.Name, GdStart(), out dVisibleWidths);

                    if (PRI_bFxProvider)
                    {
                        oFormulaSpread2 = GetFormulaSpread(PRI_oFxProvider, PRI_oFxInfo, PRI_oFullSheet.Name, GdStart(PRI_oFxProvider), out dVisibleWidths2);
                    }
                    else
                    {
                        oFormulaSpread2 = null;
                    }

                    object[,] oTmFormulaSpread = null;
                    if (PRI_bTmProvider)
                    {
                        // Time-bar formulas start at zero-based name index PRI_iCols + 1, which is
                        // sheet column PRI_iCols + 2, leaving one blank column after the main
                        // grid.
                        oTmFormulaSpread = GetTmFormulaSpread(PRI_sTmInfo, PRI_oFullSheet.Name, PRI_iCols + 1, GdStart());
                    }

                    if (oFormulaSpread != null && dVisibleWidths != null)
                    {
                        if (!InitMainSheet(oFormulaSpread, oFormulaSpread2, oTmFormulaSpread, dVisibleWidths))
                        {
                            return false;
                        }
                    }
                }

                // Existing workbooks and templates may hold more rows than the current data;
                // ClearPrevData blanks them before the new values go in.
                if (!PRI_bNew || bTemplate)
                {
                    ClearPrevData();
                }

                // Column titles are written only for a new book; an opened workbook keeps its own
                // header row.
                if (PRI_bNew)
                {
                    PRI_oColumns.set_Value(Type.Missing, PRI_oInfo.sColumns);

                    if (PRI_bFxProvider)
                    {
                        PRI_oFxColumns.set_Value(Type.Missing, PRI_oFxInfo.sColumns);
                    }
                }

                if (PRI_bTmProvider)
                {
                    // The time-bar header row is rewritten every time, because its column set
                    // comes from the TimeBars source.
                    PRI_oTmSymbols.get_Resize(1, PRI_iTmCols).set_Value(Type.Missing, PRI_sTmInfo);
                }

                // PRI_oData keeps the last array written so that later updates know what the sheet
                // holds.
                PRI_oData = oSpread;
                PRI_oSymbols.Value2 = oSpread;

                if (oFxSpread != null)
                {
                    PRI_oFxData = oFxSpread;
                    PRI_oFxSymbols.Value2 = oFxSpread;
                }

                if (oTmSpread != null)
                {
                    // Time-bar values go one row below their header row.
                    PRI_oTmSymbols.get_Offset(1).get_Resize(PRI_iTmRows, PRI_iTmCols).Value2 = oTmSpread;
                    PRI_oTmData = oTmSpread;
                }

                return true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        /// <summary>
        /// Formats the full sheet for a new book: the grid's font, column widths, and per-column
        /// number format and centring, followed by the header rows of the main and quote blocks
        /// and, when present, the time-bar header. It returns true even when formatting fails, so
        /// setup carries on with an unformatted sheet.
        /// </summary>
        private bool InitFullSheet()
        {
            try
            {
                PRI_oFullSheet.Cells.Font.Name = PRI_oProvider.Font.Name;
                PRI_oFullSheet.Cells.Font.Size = PRI_oProvider.Font.Size;

                PRI_oColumns.ColumnWidth = PRI_oInfo.dColumnWidths;

                for (int i = 0; i < PRI_oInfo.oColumns.Count; i++)
                {
                    // Cells[Missing, i + 1] picks the (i + 1)th header cell, and EntireColumn
                    // applies its format to the whole sheet column.
                    Office.Range oCol = PRI_oColumns.Cells[Type.Missing, i + 1] as Office.Range;

                    oCol = oCol.EntireColumn;

                    if (PRI_oInfo.oColumns[i].Format != null)
                    {
                        oCol.NumberFormat = PRI_oInfo.oColumns[i].Format;
                    }

                    if (PRI_oInfo.oColumns[i].HorizontalAlignment == Xceed.Grid.HorizontalAlignment.Center)
                    {
                        oCol.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
                    }
                }

                PRI_oColumns.EntireRow.RowHeight = PRI_oInfo.dHeaderHeight;
                PRI_oColumns.EntireRow.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
                PRI_oColumns.EntireRow.WrapText = true;

                PRI_oColumns.Interior.Color = PRI_iHColor;

                if (PRI_bFxProvider)
                {
                    PRI_oFxColumns.EntireRow.RowHeight = PRI_oInfo.dHeaderHeight;
                    PRI_oFxColumns.EntireRow.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
                    PRI_oFxColumns.EntireRow.WrapText = true;

                    PRI_oFxColumns.Interior.Color = PRI_iHColor;
                }

                if (PRI_bTmProvider)
                {
                    AdjustColumnNames(PRI_iCols + 1);

                    // The pivot is the time-bar header cell. For example, with PRI_iCols = 5 and
                    // no quote grid it is "G1": column F stays blank and the time bars start at G.
                    if (PRI_sPivot == null)
                    {
                        PRI_sPivot = PRI_sNames[PRI_iCols + 1] + GdS();
                    }

                    Office.Range oPivot = PRI_oFullSheet.get_Range(PRI_sPivot);
                    oPivot.get_Resize(1, PRI_iTmCols).Interior.Color = PRI_iHColor;
                    // The column after the pivot is made three times as wide as the pivot column.
                    oPivot.get_Offset(Type.Missing, 1).ColumnWidth = 3 * (double)oPivot.ColumnWidth;
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// First sheet row of a grid's block. When a quote grid is present, it takes rows 1 to 4
        /// and the main grid starts at row 5; the quote grid itself, and any setup without a quote
        /// grid, starts at row 1.
        /// </summary>
        private int GdStart(GridEx oProvider = null)
        {
            try
            {
                if (PRI_bFxProvider)
                {
                    if (oProvider == null || oProvider == PRI_oProvider)
                    {
                        return 5;
                    }
                }

                return 1;
            }
            catch
            {
                return 1;
            }
        }

        private string GdS(GridEx oProvider = null)
        {
            return GdStart(oProvider).ToString();
        }

        /// <summary>
        /// Fills the main sheet with formulas that read the full sheet. The single formula row is
        /// written at the block's first row and filled down PRI_iRows + 1 rows, and because the
        /// references are relative, row n of the main sheet reads row n of the full sheet. The
        /// quote and time-bar blocks follow the same pattern. The view is then activated, zeros are
        /// hidden and the window is split.
        /// </summary>
        private bool InitMainSheet(object[,] oFormulaSpread, object[,] oFxFormulaSpread, object[,] oTmFormulaSpread, double[] dVisibleWidths)
        {
            try
            {
                if (PRI_oMainSheet == null)
                {
                    PRI_oMainSheet = AddAsNthSheet(ref S_MAIN, PRI_sWindowName);

                    if (PRI_oMainSheet == null)
                    {
                        return false;
                    }
                }

                Office.Worksheet oSheet = PRI_oMainSheet;

                int iLen = PRI_oInfo.oVisibleColumns.Count;

                Office.Range Target = oSheet.get_Range("A" + GdS(), Type.Missing);
                // For example, with 10 data rows and a start row of 1, the formulas are filled
                // over A1:A11 across all visible columns, which covers the header row and all 10
                // data rows.
                Target.get_Resize(1, iLen).Value2 = oFormulaSpread;

                Target.get_Resize(PRI_iRows + 1, iLen).FillDown();
                // Recording the filled height lets ResizeFormulaSpread extend from the last
                // formula row later.
                PRI_iOldRows = PRI_iRows;

                Office.Range oCol, oSpreadRow = oSheet.get_Range("A" + GdS(), Type.Missing).get_Resize(1, iLen);

                oSheet.Cells.Font.Name = PRI_oProvider.Font.Name;
                oSheet.Cells.Font.Size = PRI_oProvider.Font.Size;

                // Widths come from GetFormulaSpread, one per visible column.
                oSpreadRow.ColumnWidth = dVisibleWidths;

                oSpreadRow.Interior.Color = PRI_iHColor;

                oSpreadRow.EntireRow.RowHeight = PRI_oInfo.dHeaderHeight;
                oSpreadRow.EntireRow.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
                oSpreadRow.EntireRow.WrapText = true;

                // The quote grid's formulas start at row 1 and are filled PRI_iFxRows + 1 rows.
                if (oFxFormulaSpread != null)
                {
                    iLen = PRI_oFxInfo.oVisibleColumns.Count;

                    Target = oSheet.get_Range("A" + GdS(PRI_oFxProvider), Type.Missing);
                    Target.get_Resize(1, iLen).Value2 = oFxFormulaSpread;

                    Target.get_Resize(PRI_iFxRows + 1, iLen).FillDown();
                    PRI_iFxOldRows = PRI_iFxRows;

                    oCol = oSheet.get_Range("A" + GdS(PRI_oFxProvider), Type.Missing).get_Resize(1, iLen);

                    oSheet.Cells.Font.Name = PRI_oProvider.Font.Name;
                    oSheet.Cells.Font.Size = PRI_oProvider.Font.Size;

                    oCol.Interior.Color = PRI_iHColor;

                    oCol.EntireRow.RowHeight = PRI_oInfo.dHeaderHeight;
                    oCol.EntireRow.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
                    oCol.EntireRow.WrapText = true;
                }

                // Time-bar formulas start at the pivot cell, one blank column right of the main
                // data, and are filled PRI_iTmRows + 1 rows.
                if (oTmFormulaSpread != null)
                {
                    iLen = PRI_sTmInfo.Length;

                    AdjustColumnNames(PRI_iCols + 1);

                    if (PRI_sPivot == null)
                    {
                        PRI_sPivot = PRI_sNames[PRI_iCols + 1] + GdS();
                    }

                    Target = oSheet.get_Range(PRI_sPivot, Type.Missing);
                    Target.get_Resize(1, iLen).Value2 = oTmFormulaSpread;

                    Target.get_Resize(PRI_iTmRows + 1, iLen).FillDown();
                    PRI_iTmOldRows = PRI_iTmRows;

                    oCol = oSheet.get_Range(PRI_sPivot, Type.Missing);
                    oCol.get_Resize(1, iLen).Interior.Color = PRI_iHColor;
                    oCol.get_Offset(Type.Missing, 1).ColumnWidth = 3 * (double)oCol.ColumnWidth;
                }

                oSheet.Activate();

                // A formula that reads an empty cell returns 0, so hiding zeros keeps the mirrored
                // rows past the end of the data blank.
                PRI_oApp.ActiveWindow.DisplayZeros = false;

                // The split stays below the header row, or below row 5 so the quote block above
                // the main header stays in view.
                if (!PRI_bFxProvider)
                {
                    PRI_oApp.ActiveWindow.SplitRow = 1;
                }
                else
                {
                    PRI_oApp.ActiveWindow.SplitRow = 5;
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // It returns true even on failure, so setup continues with whatever was written.
                return true;
            }
        }

        /// <summary>
        /// Makes sure the book has at least iN sheets and returns the sheet at that position. When
        /// sheets are missing, it appends sheets at the end, names the last one appended and sets
        /// iN to that sheet's real index. After a fifth appended sheet it gives up and returns
        /// null. An existing sheet is renamed only when building a new book.
        /// </summary>
        private Office.Worksheet AddAsNthSheet(ref int iN, string sName)
        {
            try
            {
                Office.Worksheet oNew = null;
                int iLoop = 0;

                // For example, with 1 sheet and iN = 4, three sheets are appended, and the last
                // one, at index 4, is named.
                if (PRI_oBook.Sheets.Count <= iN - 1)
                {
                    while (PRI_oBook.Sheets.Count <= iN - 1)
                    {
                        oNew = (Office.Worksheet)PRI_oBook.Sheets.Add(Type.Missing, PRI_oBook.Sheets[PRI_oBook.Sheets.Count], Type.Missing, Type.Missing);

                        if ((++iLoop > 4))
                        {
                            return null;
                        }
                    }

                    oNew.Name = sName;
                    iN = oNew.Index;
                }
                else
                {
                    oNew = PRI_oBook.Sheets[iN] as Office.Worksheet;
                    if (PRI_bNew) oNew.Name = sName;
                }

                return oNew;
            }
            catch (Exception oException)
            {
                // When the error message contains "31", a hint to choose a shorter stream name is
                // added. Any failure closes the spreadsheet.
                AppMain.pMessage("Getting worksheet " + sName + " failed.\n" + oException.Message + ((oException.Message.Contains("31")) ? "\n\nUse 'Set Stream Name' to set a shorter name." : ""));
                Close();
                return null;
            }
        }

        /// <summary>
        /// Adds a sheet directly after sheet iAfter when that index exists, otherwise at Excel's
        /// default position, then names it and sets iN to its resulting index. A failure shows a
        /// message and closes the spreadsheet.
        /// </summary>
        private Office.Worksheet AddAsNthSheet(ref int iN, int iAfter, string sName)
        {
            try
            {
                Office.Worksheet oNew = iAfter > 0 && iAfter <= PRI_oBook.Sheets.Count ?
                    (Office.Worksheet)PRI_oBook.Sheets.Add(Type.Missing, PRI_oBook.Sheets[iAfter], Type.Missing, Type.Missing) :
                    (Office.Worksheet)PRI_oBook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                iN = oNew.Index;
                oNew.Name = sName;

                return oNew;
            }
            catch (Exception oException)
            {
                AppMain.pMessage("Getting worksheet " + sName + " failed.\n" + oException.Message);
                Close();
                return null;
            }
        }

        /// <summary>
        /// Formula recalculation does not raise the Change event, so after each calculation every
        /// tracked order row is read again. A row whose input cells, up to PRI_iPlaceCol, now
        /// differ from the cached values is validated again and may be placed.
        /// </summary>
        private void oOrderSheet_Calculate()
        {
            try
            {
                object[,] oUpdated;

                foreach (OrderValue oOrderValue in PRI_oOrderList.Values)
                {
                    oUpdated = oOrderValue.oRange.Value2;

                    if (!IsSame(oOrderValue.oRangeValues, oUpdated, PRI_iPlaceCol))
                    {
                        oOrderValue.oRangeValues = oUpdated;
                        TryPlaceOrder2(oOrderValue);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Does the same for the cancel sheet, covering its three kinds of rows: cancel, modify and
        /// Cancel/Flatten. Each is compared only up to its own input column count.
        /// </summary>
        private void oCancelSheet_Calculate()
        {
            try
            {
                object[,] oUpdated;

                foreach (CancelValue oCancelValue in PRI_oCnclList.Values)
                {
                    oUpdated = oCancelValue.oRange.Value2;

                    if (!IsSame(oCancelValue.oRangeValues, oUpdated, PRI_iCancelCol))
                    {
                        oCancelValue.oRangeValues = oUpdated;
                        TryCancelOrder2(oCancelValue);
                    }
                }

                foreach (ModifyValue oModifyValue in PRI_oModList.Values)
                {
                    oUpdated = oModifyValue.oRange.Value2;

                    if (!IsSame(oModifyValue.oRangeValues, oUpdated, PRI_iModCol))
                    {
                        oModifyValue.oRangeValues = oUpdated;
                        TryModifyOrder2(oModifyValue);
                    }
                }

                foreach (CFValue oCFValue in PRI_oCFList.Values)
                {
                    oUpdated = oCFValue.oRange.Value2;

                    if (!IsSame(oCFValue.oRangeValues, oUpdated, PRI_iCFCol))
                    {
                        oCFValue.oRangeValues = oUpdated;
                        TryCFOrder2(oCFValue);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Compares cell values 1 through iTillIndex of two one-row, 1-based Value2 arrays.
        /// oArray1.Length is the element count, which for a single row is the column count. For
        /// example, with 22 order columns and iTillIndex 17, only the inputs are compared and
        /// changes to Status or later columns are ignored.
        /// </summary>
        private bool IsSame(object[,] oArray1, object[,] oArray2, int iTillIndex)
        {
            try
            {
                for (int i = 1; i <= oArray1.Length && i <= iTillIndex; i++)
                {
                    if (!object.Equals(oArray1[1, i], oArray2[1, i])) return false;
                }

                return true;
            }
            catch
            {
                // Any failure, such as a null array or a shorter array, reports "changed", so the
                // caller validates again rather than missing an edit.
                return false;
            }
        }

        private bool IsSameAt(object[,] oArray1, object[,] oArray2, int iIndex)
        {
            try
            {
                return object.Equals(oArray1[1, iIndex], oArray2[1, iIndex]);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when cells 1 through iTillIndex are all empty. The validators use this to tell a
        /// cleared row, which returns an empty string and stops being tracked, from a partly filled
        /// one, which gets an error. Any failure returns false, so the row is treated as not empty.
        /// </summary>
        private bool IsAllNull(object[,] oArray1, int iTillIndex)
        {
            try
            {
                for (int i = 1; i <= oArray1.Length && i <= iTillIndex; i++)
                {
                    if (oArray1[1, i] != null)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Change handler for the order sheet. Target.Cells.Column is the first column of the
        /// changed area, so edits that start in Status or later, including the status text this
        /// class writes, are ignored, and so is the header row. Each row of a multi-row edit or
        /// paste is handled on its own.
        /// </summary>
        private void oOrderSheet_Change(Office.Range Target)
        {
            try
            {
                if (Target.Cells.Column > PRI_iPlaceCol)
                {
                    return;
                }

                if (Target.Cells.Row == 1)
                {
                    return;
                }

                for (int r = 1; r <= Target.Rows.Count; r++)
                {
                    TryPlaceOrder(((Office.Range)Target.Rows[r, Type.Missing]));
                }
            }
            catch { }
        }

        /// <summary>
        /// Change handler for the cancel sheet. Edits that start in one of the three Status columns
        /// are ignored; that includes the status text this class writes. Every other changed row
        /// goes to all three block handlers, each of which picks out its own part of the row.
        /// </summary>
        private void oCancelSheet_Change(Office.Range Target)
        {
            try
            {
                int iTargetCol = Target.Cells.Column;

                // For example, with the modify block anchored at F1 (column 6) and PRI_iModCol 5,
                // the modify status is column 11.
                if (iTargetCol == PRI_iCancelCol + 1 || iTargetCol == PRI_oModRange.Column + PRI_iModCol || iTargetCol == PRI_oCFRange.Column + PRI_iCFCol)
                {
                    return;
                }

                if (Target.Cells.Row == 1)
                {
                    return;
                }

                Office.Range Item;

                for (int r = 1, iLen = Target.Rows.Count; r <= iLen; r++)
                {
                    // The row's first cell is passed so each handler can offset from column A to
                    // its own block.
                    Item = ((Office.Range)Target.Rows[r, Type.Missing]).EntireRow.Cells[1, 1] as Office.Range;

                    TryCancelOrder(Item);
                    TryModifyOrder(Item);
                    TryCFOrder(Item);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a changed cancel row. A row already tracked is validated again only when its
        /// inputs changed since the cached copy. An untracked row gets a new CancelValue over the
        /// first PRI_iCancelCol + 1 = 4 cells of its row and is validated as not yet added.
        /// </summary>
        private void TryCancelOrder(Office.Range Target)
        {
            try
            {
                int iRow = Target.Row;

                CancelValue oCancelValue;
                object[,] oUpdated;

                if (ContainsCancelRow(iRow, out oCancelValue))
                {
                    oUpdated = oCancelValue.oRange.Value2;

                    if (IsSame(oCancelValue.oRangeValues, oUpdated, PRI_iCancelCol))
                    {
                        // If same even now then no change happened.
                        return;
                    }

                    oCancelValue.oRangeValues = oUpdated;

                    TryCancelOrder2(oCancelValue);
                }
                else
                {
                    oCancelValue = new CancelValue();
                    oCancelValue.oRange = Target.get_Resize(Type.Missing, PRI_iCancelCol + 1);

                    oUpdated = oCancelValue.oRange.Value2;
                    oCancelValue.oRangeValues = oUpdated;

                    TryCancelOrder2(oCancelValue, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Acts on the validation result. An empty string means the row was cleared: it stops being
        /// tracked and its status cell is blanked if it showed anything. Other text is written to
        /// the status cell and the row stays tracked, so later edits are compared against it. Null
        /// marks the row Ready and submits the cancel, unless it is waiting.
        /// </summary>
        private void TryCancelOrder2(CancelValue oCancelValue, bool bAdded = true)
        {
            try
            {
                string sError;
                bool bWait;

                if ((sError = ValidateCancelRangeValue(oCancelValue, out bWait)) != null)
                {
                    // bAdded is false for a row that was never stored, so there is nothing to
                    // remove.
                    if (sError.Length == 0)
                    {
                        if (bAdded) {
                            PRI_oCnclList.Remove(oCancelValue.GetHashCode());
                        }

                        if (!string.IsNullOrEmpty(oCancelValue[CancelPos.Status]))
                        {
                            oCancelValue.oRange.Cells[Type.Missing, PRI_iCancelCol + 1] = string.Empty;
                        }

                        return;
                    }

                    // Cells[Missing, PRI_iCancelCol + 1] is the Status cell of the row range.
                    oCancelValue.oRange.Cells[Type.Missing, PRI_iCancelCol + 1] = sError;

                    if (!PRI_oCnclList.ContainsKey(oCancelValue.GetHashCode()))
                    {
                        PRI_oCnclList[oCancelValue.GetHashCode()] = oCancelValue;
                    }
                    return;
                }

                // "Ready" goes only into the cached values; CancelOrder writes the final status to
                // the sheet.
                oCancelValue[CancelPos.Status] = "Ready";

                if (!PRI_oCnclList.ContainsKey(oCancelValue.GetHashCode()))
                {
                    PRI_oCnclList[oCancelValue.GetHashCode()] = oCancelValue;
                }

                if (!bWait)
                {
                    CancelOrder(oCancelValue);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a changed modify row. A new ModifyValue's range starts at the modify anchor's
        /// column and is PRI_iModCol + 2 cells wide. For example, an anchor at F1 gives an offset
        /// of 5 from column A and a range of F:L on that row.
        /// </summary>
        private void TryModifyOrder(Office.Range Target)
        {
            try
            {
                int iRow = Target.Row;

                ModifyValue oModifyValue;
                object[,] oUpdated;

                if (ContainsModifyRow(iRow, out oModifyValue))
                {
                    oUpdated = oModifyValue.oRange.Value2;

                    if (IsSame(oModifyValue.oRangeValues, oUpdated, PRI_iModCol))
                    {
                        // If same even now then no change happened.
                        return;
                    }

                    oModifyValue.oRangeValues = oUpdated;

                    TryModifyOrder2(oModifyValue);
                }
                else
                {
                    oModifyValue = new ModifyValue();
                    oModifyValue.oRange = Target.get_Offset(Type.Missing, PRI_oModRange.Column - 1).get_Resize(Type.Missing, PRI_iModCol + 2);

                    oUpdated = oModifyValue.oRange.Value2;
                    oModifyValue.oRangeValues = oUpdated;

                    TryModifyOrder2(oModifyValue, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same outcomes as TryCancelOrder2, except that a valid modify row gets no 'Ready' status;
        /// ModifyOrder writes the result of the request instead.
        /// </summary>
        private void TryModifyOrder2(ModifyValue oModifyValue, bool bAdded = true)
        {
            try
            {
                string sError;
                bool bWait;

                if ((sError = ValidateModifyRangeValue(oModifyValue, out bWait)) != null)
                {
                    if (sError.Length == 0)
                    {
                        if (bAdded) {
                            PRI_oModList.Remove(oModifyValue.GetHashCode());
                        }

                        if (!string.IsNullOrEmpty(oModifyValue[ModifyPos.Status]))
                        {
                            oModifyValue.oRange.Cells[Type.Missing, PRI_iModCol + 1] = string.Empty;
                        }

                        return;
                    }

                    oModifyValue.oRange.Cells[Type.Missing, PRI_iModCol + 1] = sError;

                    if (!PRI_oModList.ContainsKey(oModifyValue.GetHashCode()))
                    {
                        PRI_oModList[oModifyValue.GetHashCode()] = oModifyValue;
                    }
                    return;
                }

                if (!PRI_oModList.ContainsKey(oModifyValue.GetHashCode()))
                {
                    PRI_oModList[oModifyValue.GetHashCode()] = oModifyValue;
                }

                if (!bWait)
                {
                    ModifyOrder(oModifyValue);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a changed Cancel/Flatten row, using a range that starts at the PRI_oCFRange
        /// column and spans PRI_iCFCol + 1 cells: 9 when the IB Id column is shown, 8 when it is
        /// not.
        /// </summary>
        private void TryCFOrder(Office.Range Target)
        {
            try
            {
                int iRow = Target.Row;

                CFValue oCFValue;
                object[,] oUpdated;

                if (ContainsCFRow(iRow, out oCFValue))
                {
                    oUpdated = oCFValue.oRange.Value2;

                    if (IsSame(oCFValue.oRangeValues, oUpdated, PRI_iCFCol))
                    {
                        // If same even now then no change happened.
                        return;
                    }

                    oCFValue.oRangeValues = oUpdated;

                    TryCFOrder2(oCFValue);
                }
                else
                {
                    oCFValue = new CFValue();
                    oCFValue.oRange = Target.get_Offset(Type.Missing, PRI_oCFRange.Column - 1).get_Resize(Type.Missing, PRI_iCFCol + 1);

                    oUpdated = oCFValue.oRange.Value2;
                    oCFValue.oRangeValues = oUpdated;

                    TryCFOrder2(oCFValue, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same outcomes as TryCancelOrder2 for Cancel/Flatten rows; a valid row that is not
        /// waiting on a symbol lookup goes straight to CancelFlatten.
        /// </summary>
        private void TryCFOrder2(CFValue oCFValue, bool bAdded = true)
        {
            try
            {
                string sError;
                bool bWait;

                if ((sError = ValidateCFRangeValue(oCFValue, out bWait)) != null)
                {
                    if (sError.Length == 0)
                    {
                        if (bAdded) {
                            PRI_oCFList.Remove(oCFValue.GetHashCode());
                        }

                        if (!string.IsNullOrEmpty(oCFValue[CFPos.Status]))
                        {
                            oCFValue.oRange.Cells[Type.Missing, PRI_iCFCol + 1] = string.Empty;
                        }
                        return;
                    }

                    oCFValue.oRange.Cells[Type.Missing, PRI_iCFCol + 1] = sError;

                    if (!PRI_oCFList.ContainsKey(oCFValue.GetHashCode()))
                    {
                        PRI_oCFList[oCFValue.GetHashCode()] = oCFValue;
                    }

                    return;
                }

                oCFValue[CFPos.Status] = "Ready";

                if (!PRI_oCFList.ContainsKey(oCFValue.GetHashCode()))
                {
                    PRI_oCFList[oCFValue.GetHashCode()] = oCFValue;
                }

                if (!bWait)
                {
                    CancelFlatten(oCFValue);
                }
            }
            catch { }
        }

        /// <summary>
        /// Finds the tracked order row whose range begins on sheet row iRow by a linear scan of all
        /// tracked rows. Any failure reports "not found", which makes the caller build a new value
        /// for the row.
        /// </summary>
        private bool ContainsOrderRow(int iRow, out OrderValue oOutValue)
        {
            oOutValue = null;

            try
            {
                foreach (OrderValue oOrderValue in PRI_oOrderList.Values)
                {
                    if (oOrderValue.oRange.Row == iRow)
                    {
                        oOutValue = oOrderValue;
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Linear search of tracked cancel rows by sheet row, as in ContainsOrderRow.
        /// </summary>
        private bool ContainsCancelRow(int iRow, out CancelValue oOutValue)
        {
            oOutValue = null;

            try
            {
                foreach (CancelValue oCancelValue in PRI_oCnclList.Values)
                {
                    if (oCancelValue.oRange.Row == iRow)
                    {
                        oOutValue = oCancelValue;
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Linear search of tracked modify rows by sheet row.
        /// </summary>
        private bool ContainsModifyRow(int iRow, out ModifyValue oOutValue)
        {
            oOutValue = null;

            try
            {
                foreach (ModifyValue oModifyValue in PRI_oModList.Values)
                {
                    if (oModifyValue.oRange.Row == iRow)
                    {
                        oOutValue = oModifyValue;
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Linear search of tracked Cancel/Flatten rows by sheet row.
        /// </summary>
        private bool ContainsCFRow(int iRow, out CFValue oOutValue)
        {
            oOutValue = null;

            try
            {
                foreach (CFValue oCFValue in PRI_oCFList.Values)
                {
                    if (oCFValue.oRange.Row == iRow)
                    {
                        oOutValue = oCFValue;
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the optional Max Orders cell into iMaxOrders; an empty cell means no limit (0).
        /// The invalid-value status is written only when it is not already shown, which avoids
        /// repeating the same sheet write.
        /// </summary>
        private void ReadMaxOrdersToPlace(OrderValue oData)
        {
            try
            {
                if (!String.IsNullOrEmpty(oData[OrderPos.MaxOrdersToPlace]))
                {
                    if ((!int.TryParse(oData[OrderPos.MaxOrdersToPlace], out oData.iMaxOrders) || oData.iMaxOrders <= 0) &&
                        oData[OrderPos.Status] != "Invalid Max Orders To Place")
                    {
                        oData[OrderPos.Status] = "Invalid Max Orders To Place";
                        oData.UpdateStatus();
                    }
                }
                else
                {
                    oData.iMaxOrders = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as ReadMaxOrdersToPlace for the Max Modifies cell and iMaxModifies.
        /// </summary>
        private void ReadMaxModifiesToPlace(ModifyValue oData)
        {
            try
            {
                if (!String.IsNullOrEmpty(oData[ModifyPos.MaxModifies]))
                {
                    if ((!int.TryParse(oData[ModifyPos.MaxModifies], out oData.iMaxModifies) || oData.iMaxModifies <= 0) &&
                        oData[ModifyPos.Status] != "Invalid Max Modifies" )
                    {
                        oData[ModifyPos.Status] = "Invalid Max Modifies";
                        oData.UpdateStatus();
                    }
                }
                else
                {
                    oData.iMaxModifies = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a changed order row. A new OrderValue covers the row from column A for
        /// PRI_iPlaceCol + 5 cells, which reaches Max Orders To Place. For example, with the IB Id
        /// column this is 17 + 5 = 22 cells, A:V.
        /// </summary>
        private void TryPlaceOrder(Office.Range Target)
        {
            try
            {
                int iRow = Target.Row;

                OrderValue oOrderValue;
                object[,] oUpdated;

                if (ContainsOrderRow(iRow, out oOrderValue))
                {
                    oUpdated = oOrderValue.oRange.Value2;

                    if (IsSame(oOrderValue.oRangeValues, oUpdated, PRI_iPlaceCol))
                    {
                        // If same even now then no change happened.
                        return;
                    }

                    oOrderValue.oRangeValues = oUpdated;

                    TryPlaceOrder2(oOrderValue);
                }
                else
                {
                    oOrderValue = new OrderValue();
                    oOrderValue.oRange = Target.Rows.EntireRow.get_Resize(Type.Missing, PRI_iPlaceCol + 5);

                    oUpdated = oOrderValue.oRange.Value2;
                    oOrderValue.oRangeValues = oUpdated;

                    TryPlaceOrder2(oOrderValue, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same outcomes as TryCancelOrder2 for order rows, with two additions. A cleared row also
        /// drops its order-number mapping, so later status notifications no longer write into it.
        /// The first valid row registers this sheet with the order store for notifications.
        /// </summary>
        private void TryPlaceOrder2(OrderValue oOrderValue, bool bAdded = true)
        {
            try
            {
                string sError;
                bool bWait;

                if ((sError = ValidateOrderRangeValue(oOrderValue, out bWait)) != null)
                {
                    if (sError.Length == 0)
                    {
                        if (bAdded) {
                            PRI_oOrderList.Remove(oOrderValue.GetHashCode());
                        }

                        // Without this, UpdateSheet would keep writing order status into a row the
                        // user has emptied.
                        if (!string.IsNullOrEmpty(oOrderValue.sCachedOrderNumber))
                        {
                            PRI_oOrdRange.Remove(oOrderValue.sCachedOrderNumber);
                        }

                        if (!string.IsNullOrEmpty(oOrderValue[OrderPos.Status]))
                        {
                            oOrderValue.oRange.Cells[Type.Missing, PRI_iPlaceCol + 1] = string.Empty;
                        }

                        return;
                    }

                    oOrderValue.oRange.Cells[Type.Missing, PRI_iPlaceCol + 1] = sError;

                    if (!PRI_oOrderList.ContainsKey(oOrderValue.GetHashCode()))
                    {
                        PRI_oOrderList[oOrderValue.GetHashCode()] = oOrderValue;
                    }

                    return;
                }

                oOrderValue[OrderPos.Status] = "Ready";

                if (!PRI_oOrderList.ContainsKey(oOrderValue.GetHashCode()))
                {
                    PRI_oOrderList[oOrderValue.GetHashCode()] = oOrderValue;
                }

                // Registration happens once per instance; PRI_bOrderUpdates stops repeat calls.
                if (PRI_oOrderList.Count > 0 && !PRI_bOrderUpdates)
                {
                    AppMain.PUB_oOrderStore.AddToNotifyList(this);
                    PRI_bOrderUpdates = true;
                }

                if (!bWait)
                {
                    PlaceOrder(oOrderValue);
                }
            }
            catch { }
        }

        /// <summary>
        /// Takes a row out of the pending set of its previous token when it moves to a different
        /// token, and removes sets that become empty. For example, a row changed from token X to
        /// token Y leaves X's set, so a late lookup result for X no longer places it. Rows with no
        /// earlier token, or with an unchanged token, are left alone.
        /// </summary>
        private void ClearPreviousWaiting(OrderValue oOrderValue, string sNewToken)
        {
            try
            {
                if (oOrderValue.sToken == null)
                {
                    return;
                }

                if (oOrderValue.sToken == sNewToken)
                {
                    return;
                }

                Dictionary<int, OrderValue> iOthers;
                if (PRI_oPending.TryGetValue(oOrderValue.sToken, out iOthers))
                {
                    iOthers.Remove(oOrderValue.GetHashCode());

                    if (iOthers.Count == 0)
                    {
                        PRI_oPending.Remove(oOrderValue.sToken);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Cancel/Flatten version of ClearPreviousWaiting. ValidateCFRangeValue also calls it with
        /// null to detach a row from whatever token it had before.
        /// </summary>
        private void ClearPreviousWaitingCF(CFValue oOrderValue, string sNewToken)
        {
            try
            {
                if (oOrderValue.sToken == null)
                {
                    return;
                }

                if (oOrderValue.sToken == sNewToken)
                {
                    return;
                }

                Dictionary<int, CFValue> iOthers;
                if (PRI_oPendingCF.TryGetValue(oOrderValue.sToken, out iOthers))
                {
                    iOthers.Remove(oOrderValue.GetHashCode());

                    if (iOthers.Count == 0)
                    {
                        PRI_oPendingCF.Remove(oOrderValue.sToken);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Submits one order row. When the market record is marked fake, the row switches to the
        /// record's real token and, if that token is not loaded yet, it starts a lookup, parks the
        /// row and returns false. Otherwise it checks prices, then the max-order limit, then the
        /// Enabled cell, before sending through the shared confirm-order object. It returns true on
        /// success and also after an exception.
        /// </summary>
        private bool PlaceOrder(OrderValue oOrder)
        {
            try
            {
                MarketRecord oMarket;
                // The result of Contains is not tested, so a token with no market record ends in
                // the catch below.
                AppMain.PUB_oMarketStore.Contains(oOrder.sToken, out oMarket);

                if (oMarket.IsFake())
                {
                    ClearPreviousWaiting(oOrder, oMarket.RealToken);
                    oOrder.sToken = oMarket.RealToken;
                    if (!AppMain.PUB_oMarketStore.Contains(oOrder.sToken))
                    {
                        PRI_oSymbolFinder.FindSymbol(oMarket.RealSymbol, oMarket.RealExchange, oMarket.RealToken, false, false);

                        Dictionary<int, OrderValue> oPending;

                        if (!PRI_oPending.ContainsKey(oOrder.sToken))
                        {
                            oPending = new Dictionary<int, OrderValue>();

                            PRI_oPending.Add(oOrder.sToken, oPending);
                        }
                        else
                        {
                            oPending = PRI_oPending[oOrder.sToken];
                        }

                        // Only the key is used; OnSymbolSearchOrder places the row once the real
                        // token resolves.
                        oPending[oOrder.GetHashCode()] = null;

                        return false;
                    }
                }

                // ValidatePrices writes its own error into the cached status, so only the sheet
                // write is needed here.
                if (!ValidatePrices(oOrder))
                {
                    oOrder.UpdateStatus();
                    return false;
                }

                // iMaxOrders 0 means no limit. For example, with a limit of 3 and 3 orders already
                // placed, this returns "Max orders reached" and nothing is sent.
                if (oOrder.iMaxOrders > 0 && oOrder.iTotalOrders >= oOrder.iMaxOrders)
                {
                    oOrder[OrderPos.Status] = "Max orders reached";
                    oOrder.UpdateTotalOrders();
                    oOrder.UpdateStatus();
                    return false;
                }

                // The Enabled cell is checked again here because this method is also reached from
                // OnSymbolSearchOrder after a lookup, when the user may have changed the cell.
                if (String.Compare(oOrder[OrderPos.EnableOrders], "enabled", true) == 0)
                {
                    AppMain.PUB_oConfirmOrder.StopPrice = oOrder.sStopPriceAPI;

                    AppMain.PUB_oConfirmOrder.initialize(oOrder.sPriceType, oOrder.sToken, oOrder.mQty, decimal.MinusOne, decimal.MinusOne, false, oOrder[OrderPos.Price], oOrder.sAccKey, oOrder.sDuration, oOrder.bBuy, false, null, oOrder.sRoute, false, null, decimal.Zero, PRI_sOrgWindowName);

                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);

                    if (oOrder.sBracket != null)
                    {
                        AppMain.PUB_oConfirmOrder.SetBracket(oOrder.sBracket, true);
                    }

                    if (oOrder.iCancelAfter > 0)
                    {
                        AppMain.PUB_oConfirmOrder.SetCancelAfter(oOrder.iCancelAfter);
                    }

                    if (oOrder.oReleaseAt != DateTime.MinValue)
                    {
                        AppMain.PUB_oConfirmOrder.SetReleaseAtTime(oOrder.oReleaseAt, oOrder.iReleaseAtUs);
                    }

                    // The row's hash code rides along as the order context and comes back as oTag
                    // in UpdateOrder(string, object), which links the new order number to this
                    // row.
                    AppMain.PUB_oConfirmOrder.SetContext(new OrderNotify(this, true, oOrder.GetHashCode()));

                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);

                    // The counter is raised only after a submission, which is what the max-order
                    // check compares against.
                    oOrder.iTotalOrders++;
                    oOrder[OrderPos.Status] = "Order Submitted";
                    oOrder[OrderPos.TotalOrders] = oOrder.iTotalOrders.ToString();
                    oOrder.UpdateTotalOrders();

                    OmneConnDetails.LogIfEnabled(oOrder.ToString());
                }

                // When the Enabled cell is no longer set, this writes the cached status, normally
                // "Ready".
                oOrder.UpdateStatus();

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Sends a single-order cancel for the row's order number and marks the row "Cancel
        /// Submitted"; the order was already checked as working during validation.
        /// </summary>
        private bool CancelOrder(CancelValue oOrder)
        {
            try
            {
                CommonRRStub.PullSingleOrder(oOrder[CancelPos.OrderNumber], PRI_sOrgWindowName);

                oOrder[CancelPos.Status] = "Cancel Submitted";
                oOrder.UpdateStatus();

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Sends a modify for the row's order. A new price is first converted to the order's price
        /// format using the token in field 40 of its order record. Missing records and a failed
        /// conversion each set their own status. The max-modify limit is then applied, and the
        /// request result becomes the row's status.
        /// </summary>
        private bool ModifyOrder(ModifyValue oOrder)
        {
            try
            {
                string sStatus;

                if (oOrder.sNewPrice != null)
                {
                    OrderRecord oOrderRecord;

                    if (!AppMain.PUB_oOrderStore.Contains(oOrder.sOrderNumber, out oOrderRecord))
                    {
                        oOrder[ModifyPos.Status] = "Order not found";
                        oOrder.UpdateStatus();
                        return false;
                    }
                    else
                    {
                        MarketRecord oMarketRecord;

                        if (!AppMain.PUB_oMarketStore.Contains(oOrderRecord.Get(40), out oMarketRecord))
                        {
                            oOrder[ModifyPos.Status] = "Symbol not found";
                            oOrder.UpdateStatus();
                            return false;
                        }

                        // GetInAPIFormat returning an empty string is treated as a price that
                        // cannot be used.
                        oOrder.sNewPrice = MainFrame.GetInAPIFormat(oOrderRecord.Get(40), oOrder.sNewPrice);

                        if (oOrder.sNewPrice.Length == 0)
                        {
                            oOrder[ModifyPos.Status] = "Invalid Price";
                            oOrder.UpdateStatus();
                            return false;
                        }
                    }
                }

                // iMaxModifies 0 means no limit. The status is written only when it changes, so
                // repeated recalculations do not rewrite the same text.
                if (oOrder.iMaxModifies > 0 && oOrder.iTotalModifies >= oOrder.iMaxModifies)
                {
                    if (oOrder[ModifyPos.Status] != "Max modifies reached")
                    {
                        oOrder[ModifyPos.Status] = "Max modifies reached";
                        oOrder.UpdateStatus();
                    }
                    return false;
                }

                // A null reply counts as success and raises the modify count; any other reply is
                // shown as the status.
                sStatus = AppMain.PUB_oOmneConn.ModifyOrder(oOrder.sOrderNumber, oOrder.sNewPrice, oOrder.sNewSize, PRI_sOrgWindowName);

                if (sStatus == null)
                {
                    oOrder.iTotalModifies++;
                    oOrder[ModifyPos.Status] = "Modify Submitted";
                }
                else
                {
                    oOrder[ModifyPos.Status] = sStatus;
                }

                oOrder.UpdateStatus();

                OmneConnDetails.LogIfEnabled(oOrder.ToString());

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Sends one of six requests. A row with a token works on that symbol within the account,
        /// keyed by sAccKey + sToken; a row without one works on the whole account. Within each
        /// scope, Cancel All plus Flatten, Cancel All alone, and Flatten alone each map to their
        /// own call. A null reply becomes the matching 'Submitted' text; any other reply is shown
        /// as it is.
        /// </summary>
        private bool CancelFlatten(CFValue oOrder)
        {
            try
            {
                string sStatus;

                if (oOrder.sToken != null)
                {
                    MarketRecord oMarket;
                    AppMain.PUB_oMarketStore.Contains(oOrder.sToken, out oMarket);

                    // Fake market records are handled as in PlaceOrder: the row switches to the
                    // real token, and if that token is not loaded it is parked until
                    // OnSymbolSearchCF resumes it.
                    if (oMarket.IsFake())
                    {
                        ClearPreviousWaitingCF(oOrder, oMarket.RealToken);
                        oOrder.sToken = oMarket.RealToken;
                        if (!AppMain.PUB_oMarketStore.Contains(oOrder.sToken))
                        {
                            PRI_oSymbolFinder.FindSymbol(oMarket.RealSymbol, oMarket.RealExchange, oMarket.RealToken, false, false);

                            Dictionary<int, CFValue> oPending;

                            if (!PRI_oPendingCF.ContainsKey(oOrder.sToken))
                            {
                                oPending = new Dictionary<int, CFValue>();

                                PRI_oPendingCF.Add(oOrder.sToken, oPending);
                            }
                            else
                            {
                                oPending = PRI_oPendingCF[oOrder.sToken];
                            }

                            oPending[oOrder.GetHashCode()] = null;

                            return false;
                        }
                    }

                    if (oOrder.bCancelAll && oOrder.bFlatten)
                    {
                        sStatus = CommonRRStub.PullOrdersAndExitPositionSilent(oOrder.sAccKey + oOrder.sToken, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Cancel All & Flatten (Symbol) Submitted";
                        }
                    }
                    else if (oOrder.bCancelAll)
                    {
                        sStatus = CommonRRStub.PullOrdersSilent(oOrder.sAccKey + oOrder.sToken, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Cancel All (Symbol) Submitted";
                        }
                    }
                    else
                    {
                        sStatus = CommonRRStub.ExitPositionSilent(oOrder.sAccKey + oOrder.sToken, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Flatten (Symbol) Submitted";
                        }
                    }
                }
                else
                {
                    if (oOrder.bCancelAll && oOrder.bFlatten)
                    {
                        sStatus = CommonRRStub.PullAllOrdersAndExitAllPositionSilent(oOrder.sAccKey, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Cancel All & Flatten (Account) Submitted";
                        }
                    }
                    else if (oOrder.bCancelAll)
                    {
                        sStatus = CommonRRStub.PullAllOrdersSilent(oOrder.sAccKey, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Cancel All (Account) Submitted";
                        }
                    }
                    else
                    {
                        sStatus = CommonRRStub.ExitAllPositionSilent(oOrder.sAccKey, PRI_sOrgWindowName);

                        if (sStatus == null)
                        {
                            sStatus = "Flatten (Account) Submitted";
                        }
                    }
                }

                oOrder[CFPos.Status] = sStatus;
                oOrder.UpdateStatus();

                OmneConnDetails.LogIfEnabled(oOrder.ToString());

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        public String GetToken()
        {
            return null;
        }

        /// <summary>
        /// Notification hook. For message code 100 whose key is a tracked order number, the number
        /// is queued for UpdateSheet. bUpdateThis marks a row that is already queued, so a burst of
        /// notifications adds the number only once.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                OrderValue oOrder;

                int iMsg = oMsg.iMessage;
                if (iMsg == 100)
                {
                    if (PRI_oOrdRange.Count > 0 && PRI_oOrdRange.TryGetValue(oMsg.sKey, out oOrder) && !oOrder.bUpdateThis)
                    {
                        oOrder.bUpdateThis = true;

                        PRI_oBuffer.Add(oMsg.sKey);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Refreshes one queued order number and returns true when it should leave the buffer. A
        /// row that has since moved to a newer order number just drops the old key. A working order
        /// shows field 27 of its record as the last status; a finished order shows GetStatus text
        /// and stops being tracked. It returns false, leaving the key queued for the next tick,
        /// while the order store does not hold the order yet.
        /// </summary>
        private bool UpdateOrder(string sKey)
        {
            try
            {
                OrderRecord oTemp;
                OrderValue oOrder;

                if (PRI_oOrdRange.TryGetValue(sKey, out oOrder) && oOrder.bUpdateThis && AppMain.PUB_oOrderStore.Contains(sKey, out oTemp))
                {
                    oOrder.bUpdateThis = false;

                    // The row's cached number differs when a newer order from the same row has
                    // replaced this one; writing the old order's status would overwrite the newer
                    // one.
                    if (oOrder.sCachedOrderNumber != sKey)
                    {
                        PRI_oOrdRange.Remove(sKey);
                        return true;
                    }

                    if (AppMain.PUB_oOrderStore.IsWorking(sKey))
                    {
                        oOrder[OrderPos.LastOrderStatus] = oTemp.Get(27);
                    }
                    else
                    {
                        oOrder[OrderPos.LastOrderStatus] = GetStatus(oTemp);
                        PRI_oOrdRange.Remove(sKey);
                    }

                    oOrder.UpdateOrderNumber();
                    oOrder.UpdateOrderStatus();

                    return true;
                }

                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                // Returning true after an exception removes the key, so one failing entry is not
                // retried on every tick.
                return true;
            }
        }

        /// <summary>
        /// Turns the code in field 67 of a finished order's record into display text, for example
        /// "PFBC" into "Partially Filled, Balance Cancelled". Codes not in the list, and any
        /// failure, fall back to field 27.
        /// </summary>
        private string GetStatus(OrderRecord oOrder)
        {
            string sText;

            try
            {
                switch (oOrder.Get(67))
                {
                    case "F":
                        sText = "Filled";
                        break;
                    case "PFBC":
                        sText = "Partially Filled, Balance Cancelled";
                        break;
                    case "PFBR":
                        sText = "Partially Filled, Balance Rejected";
                        break;
                    case "PFBF":
                        sText = "Partially Filled, Balance Failed";
                        break;
                    case "C":
                        // A cancel whose trade route is "manual" is reported as a manual cancel.
                        if (oOrder.GetTradeRoute() == "manual")
                            sText = "Manually Cancelled";
                        else
                            sText = "Cancelled";
                        break;
                    case "R":
                        sText = "Rejected";
                        break;
                    case "S":
                        sText = "Stopped";
                        break;
                    case "FA":
                        sText = "Failed";
                        break;
                    case "U":
                        sText = "Unknown";
                        break;
                    case "TUI":
                        sText = "Trade Under Investigation";
                        break;
                    case "SYS":
                        sText = "System rejected the request";
                        break;
                    case "OCOC":
                        sText = "OCO Cancelled";
                        break;
                    default:
                        sText = oOrder.Get(27);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                sText = oOrder.Get(27);
            }

            return sText;
        }

        /// <summary>
        /// Called with the number assigned to a newly placed order. oTag is the row hash sent as
        /// the order context in PlaceOrder. The row's earlier number is dropped from the map and
        /// from the buffer, and the new number is mapped and queued so the next tick writes it to
        /// the row.
        /// </summary>
        public void UpdateOrder(string sOrderNumber, object oTag)
        {
            try
            {
                if (oTag == null || PRI_oOrderList == null)
                {
                    return;
                }

                OrderValue oOrder;
                int iHash = Convert.ToInt32(oTag);

                if (PRI_oOrderList.TryGetValue(iHash, out oOrder))
                {
                    string sKey = oOrder.sCachedOrderNumber;

                    oOrder[OrderPos.OrderNumber] = sOrderNumber;
                    oOrder.sCachedOrderNumber = sOrderNumber;

                    if (!String.IsNullOrEmpty(sKey))
                    {
                        PRI_oOrdRange.Remove(sKey);

                        // If the old number was still queued, its queued flag is cleared so that
                        // the new number can be queued below.
                        if (PRI_oBuffer.Remove(sKey))
                        {
                            oOrder.bUpdateThis = false;
                        }
                    }

                    PRI_oOrdRange[sOrderNumber] = oOrder;

                    if (!oOrder.bUpdateThis)
                    {
                        oOrder.bUpdateThis = true;

                        PRI_oBuffer.Add(sOrderNumber);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Validates an order row and fills the parsed fields of oData. It returns null when the
        /// row is ready, an empty string when the row's inputs are all empty, and otherwise the
        /// text to show as status. bWait is set when a symbol lookup has been started and the row
        /// must wait for OnSymbolSearchOrder. Checks run in a fixed order, so the status always
        /// shows the first problem found.
        /// </summary>
        private string ValidateOrderRangeValue(OrderValue oData, out bool bWait)
        {
            bWait = false;
            string sError;
            string sExchToken, sToken;
            ExchangeRecord oExRecord;
            Dictionary<int, OrderValue> oPending;

            try
            {
                {
                    #region Check Empty

                    oData.sBuySell = oData[OrderPos.BuySell];
                    if (String.IsNullOrEmpty(oData.sBuySell))
                    {
                        // An empty Buy/Sell cell on an otherwise empty row means the row was
                        // cleared rather than mistyped.
                        if (IsAllNull(oData.oRangeValues, PRI_iPlaceCol))
                        {
                            return string.Empty;
                        }

                        return "Buy/Sell is empty";
                    }

                    if (String.IsNullOrEmpty(oData[OrderPos.Qty]))
                    {
                        return "Qty is empty";
                    }

                    if (String.IsNullOrEmpty(oData[OrderPos.Symbol]))
                    {
                        return "Symbol is empty";
                    }

                    oData.sExchange = oData[OrderPos.Exchange];
                    if (String.IsNullOrEmpty(oData.sExchange))
                    {
                        return "Exchange is empty";
                    }

                    oData.sPriceType = oData[OrderPos.MarketLimit];
                    if (String.IsNullOrEmpty(oData.sPriceType))
                    {
                        return "Market/Limit is empty";
                    }

                    // User types "2" and "3" always trade under the logged-in IB id; any other
                    // type must type a known IB id in the row.
                    switch (AppMain.PUB_oLoginDetails.sUserType)
                    {
                        case "3":
                        case "2":
                            oData.sIBId = AppMain.PUB_oLoginDetails.sIBID;
                            break;
                        default:
                            if (String.IsNullOrEmpty(oData[OrderPos.IBId]))
                            {
                                return "IB Id is required";
                            }
                            else
                            {
                                oData.sIBId = oData[OrderPos.IBId];

                                if (!AppMain.PUB_oIBStore.Contains(AppMain.generateToken(AppMain.PUB_oLoginDetails.sFCMID, oData.sIBId)))
                                {
                                    return "Invalid IB Id";
                                }
                            }
                            break;
                    }

                    if (String.IsNullOrEmpty(oData[OrderPos.AccountId]))
                    {
                        return "Account Id is empty";
                    }
                    else
                    {
                        // The account is looked up by a key built from the IB id and the account
                        // id.
                        oData.sAccKey = AppMain.GenerateAccKey(oData.sIBId, oData[OrderPos.AccountId]);

                        if (!AppMain.PUB_oAccountStore.Contains(oData.sAccKey))
                        {
                            return "Invalid Account Id";
                        }
                    }

                    #endregion

                    #region Validate Exchange, Symbol and get Token

                    // When entitlements are not supported, the exchange is uppercased without
                    // checking it. Otherwise it is checked as typed and, if that fails, uppercased
                    // and checked again, so lowercase input is still accepted.
                    if (!EntitlementInfo.PUB_bSupported)
                    {
                        oData.sExchange = oData.sExchange.ToUpper();
                    }
                    else if (!EntitlementInfo.ValidateExchange(oData.sExchange))
                    {
                        oData.sExchange = oData.sExchange.ToUpper();
                        if (!EntitlementInfo.ValidateExchange(oData.sExchange))
                        {
                            return "Invalid Exchange";
                        }
                    }

                    // The exchange record is found by a token built from FCM id, IB id and
                    // exchange; it supplies the allowed routes and durations.
                    sExchToken = AppMain.generateToken(new string[] { AppMain.PUB_oLoginDetails.sFCMID, oData.sIBId, oData.sExchange });
                    if (!AppMain.PUB_oExchangeStore.Contains(sExchToken, out oExRecord))
                    {
                        return "Exchange not available";
                    }
                    else
                    {
                        if (oExRecord.PUB_oRoutes.Count == 0)
                        {
                            return "Route not available";
                        }

                        // A typed route must pass the exchange's validation; an empty cell takes
                        // the exchange default.
                        oData.sRoute = oData[OrderPos.Route];

                        if (!string.IsNullOrEmpty(oData.sRoute))
                        {
                            oData.sRoute = oExRecord.ValidateRoute(oData.sRoute);
                            if (string.IsNullOrEmpty(oData.sRoute))
                            {
                                return "Invalid Route";
                            }
                        }
                        else
                        {
                            oData.sRoute = oExRecord.GetDefaultRoute();
                        }

                        if (oExRecord.PUB_oDurations.Count == 0)
                        {
                            return "Duration not available";
                        }

                        // A typed duration must pass validation; an empty cell takes the
                        // exchange's first duration.
                        oData.sDuration = oData[OrderPos.Duration];

                        if (!String.IsNullOrEmpty(oData.sDuration))
                        {
                            oData.sDuration = oExRecord.ValidateDuration(oData.sDuration);

                            if (String.IsNullOrEmpty(oData.sDuration))
                            {
                                return "Invalid duration";
                            }
                        }
                        else oData.sDuration = oExRecord.PUB_oDurations[0];

                        // Before the row's token is replaced, the row is taken out of its old
                        // token's pending set, so a lookup still running for the old symbol cannot
                        // place it.
                        sToken = AppMain.generateToken(oData.sExchange, oData[OrderPos.Symbol]);

                        ClearPreviousWaiting(oData, sToken);
                        oData.sToken = sToken;
                    }

                    #endregion

                    #region Buy/Sell,Market/Limit Prices

                    // Maps the typed order type, in any case, to an internal code: Limit to "L",
                    // Market to "M", Stop Limit to "SLMT" and Stop Market to "STP". Limit types
                    // need a limit price and stop types need a stop price.
                    switch (oData.sPriceType.ToLower())
                    {
                        case "limit":
                            oData.sPriceType = "L";
                            oData.sPriceTypeDisplay = "Limit";

                            if (string.IsNullOrEmpty(oData[OrderPos.Price]))
                            {
                                return "Limit Price is empty";
                            }

                            break;
                        case "market":
                            oData.sPriceType = "M";
                            oData.sPriceTypeDisplay = "Market";
                            break;
                        case "stop limit":
                            oData.sPriceType = "SLMT";
                            oData.sPriceTypeDisplay = "Stop Limit";

                            if (string.IsNullOrEmpty(oData[OrderPos.Price]))
                            {
                                return "Limit Price is empty";
                            }
                            else if (string.IsNullOrEmpty(oData[OrderPos.StopPrice]))
                            {
                                return "Stop Price is empty";
                            }

                            break;
                        case "stop market":
                            if (string.IsNullOrEmpty(oData[OrderPos.StopPrice]))
                            {
                                return "Stop Price is empty";
                            }
                            else
                            {
                                oData.sPriceType = "STP";
                                oData.sPriceTypeDisplay = "Stop Market";
                            }

                            break;
                        default:
                            return "Specify either Limit or Market";
                    }

                    // Buy/Sell is accepted in any case and stored in a fixed spelling, along with
                    // the bBuy flag.
                    switch (oData.sBuySell.ToLower())
                    {
                        case "buy":
                            oData.bBuy = true;
                            oData.sBuySell = "Buy";
                            break;
                        case "sell":
                            oData.bBuy = false;
                            oData.sBuySell = "Sell";
                            break;
                        default:
                            return "Specify either Buy or Sell";
                    }

                    #endregion

                    #region Qty

                    // Quantity must parse as a decimal above zero; whole-number rules for the
                    // symbol are checked later, in ValidatePrices.
                    if (!decimal.TryParse(oData[OrderPos.Qty], out oData.mQty))
                    {
                        return "Invalid Qty";
                    }

                    if (oData.mQty <= decimal.Zero)
                    {
                        return "Invalid Qty";
                    }

                    #endregion

                    #region Release At/Cancel After

                    // The cell holds an Excel date serial. For example, 45000.5 parses to midday
                    // on that day, and a time already past is rejected.
                    if (!String.IsNullOrEmpty(oData[OrderPos.ReleaseAtTime]))
                    {
                        oData.oReleaseAt = DateFromExcel(oData[OrderPos.ReleaseAtTime]);

                        if (oData.oReleaseAt == DateTime.MinValue)
                        {
                            return "Invalid Release At Time";
                        }

                        if (oData.oReleaseAt < DateTime.Now)
                        {
                            return "Release At time is past";
                        }
                    }
                    else
                    {
                        oData.oReleaseAt = DateTime.MinValue;
                    }

                    if (!String.IsNullOrEmpty(oData[OrderPos.ReleaseAtUs]))
                    {
                        if (!int.TryParse(oData[OrderPos.ReleaseAtUs], out oData.iReleaseAtUs))
                        {
                            return "Invalid Release At Microseconds";
                        }

                        // Microseconds must lie between 0 and 999999 inclusive.
                        if (oData.iReleaseAtUs < 0 || oData.iReleaseAtUs > 999999)
                        {
                            return "Invalid Release At Microseconds";
                        }
                    }
                    else
                    {
                        oData.iReleaseAtUs = 0;
                    }

                    // Cancel After must be a whole number of seconds above zero; an empty cell
                    // means no cancel timer (0).
                    if (!String.IsNullOrEmpty(oData[OrderPos.CancelAfter]))
                    {
                        if (!int.TryParse(oData[OrderPos.CancelAfter], out oData.iCancelAfter))
                        {
                            return "Invalid Cancel After Seconds";
                        }

                        if (oData.iCancelAfter <= 0)
                        {
                            return "Invalid Cancel After Seconds";
                        }
                    }
                    else
                    {
                        oData.iCancelAfter = 0;
                    }

                    #endregion

                    #region Others

                    // An empty cell means no limit (0); otherwise the value must be a whole number
                    // above zero.
                    if (!String.IsNullOrEmpty(oData[OrderPos.MaxOrdersToPlace]))
                    {
                        if (!int.TryParse(oData[OrderPos.MaxOrdersToPlace], out oData.iMaxOrders))
                        {
                            return "Invalid Max Orders To Place";
                        }

                        if (oData.iMaxOrders <= 0)
                        {
                            return "Invalid Max Orders To Place";
                        }
                    }
                    else
                    {
                        oData.iMaxOrders = 0;
                    }

                    // A named bracket template must exist among the loaded templates.
                    oData.sBracket = oData[OrderPos.BracketTemplate];
                    if (!String.IsNullOrEmpty(oData.sBracket))
                    {
                        if (!AppMain.PUB_oBracketTemplates.ContainsKey(oData.sBracket))
                        {
                            return "Bracket Template not found";
                        }
                    }

                    #endregion
                }

                // The Yes and Enabled gates come after every data check, so a row is fully checked
                // and shows any real problem before it shows a waiting message.
                sError = "Waiting for 'Yes'";

                if (String.Compare(oData[OrderPos.PlaceOrder], "yes", true) != 0)
                {
                    return sError;
                }

                sError = "Waiting for 'Enabled'";

                if (String.Compare(oData[OrderPos.EnableOrders], "enabled", true) != 0)
                {
                    return sError;
                }

                #region Market Check

                MarketRecord oMarket;

                // When the symbol is not loaded, InLocalMap decides. False starts a lookup, parks
                // the row and sets bWait; true replaces the token with the one found earlier and
                // returns null at once; null means an earlier lookup failed.
                if (!AppMain.PUB_oMarketStore.Contains(oData.sToken, out oMarket))
                {
                    bool? IsInLocalMap = InLocalMap(oData.sToken);

                    if (IsInLocalMap != null)
                    {
                        if (IsInLocalMap == false)
                        {
                            PRI_oSymbolFinder.FindSymbol(oData[OrderPos.Symbol], oData.sExchange, oData.sToken, true, false);

                            if (!PRI_oPending.ContainsKey(oData.sToken))
                            {
                                oPending = new Dictionary<int, OrderValue>();

                                PRI_oPending.Add(oData.sToken, oPending);
                            }
                            else
                            {
                                oPending = PRI_oPending[oData.sToken];
                            }

                            oPending[oData.GetHashCode()] = null;

                            bWait = true;
                        }
                        else if (IsInLocalMap == true)
                        {
                            oData.sToken = PRI_oLocalMap[oData.sToken];

                            return null;
                        }
                    }
                    else
                    {
                        return "Invalid Symbol";
                    }
                }
                else if (oMarket.Get(29) == "Equity")
                {
                    return ("Instrument Type Not Supported");
                }

                #endregion

                return null;
            }
            catch (Exception oException)
            {
                // Any exception's message becomes the row status.
                sError = oException.Message;
            }

            return sError;
        }

        /// <summary>
        /// Validates a cancel row with the same return contract as ValidateOrderRangeValue. The
        /// order must exist, its token (field 40) must have a market record that is not "Equity",
        /// and it must still be working; after that come the Yes and Enabled gates.
        /// </summary>
        private string ValidateCancelRangeValue(CancelValue oData, out bool bWait)
        {
            bWait = false;
            string sError;

            try
            {
                oData.sOrderNumber = oData[CancelPos.OrderNumber];
                if (String.IsNullOrEmpty(oData.sOrderNumber))
                {
                    if (IsAllNull(oData.oRangeValues, PRI_iCancelCol))
                    {
                        return string.Empty;
                    }

                    return "Order number is empty";
                }

                OrderRecord oOrderRecord;

                if (!AppMain.PUB_oOrderStore.Contains(oData.sOrderNumber, out oOrderRecord))
                {
                    return "Order not found";
                }

                MarketRecord oMarketRecord;

                string sToken = oOrderRecord.Get(40);

                if (sToken == null || !AppMain.PUB_oMarketStore.Contains(sToken, out oMarketRecord))
                {
                    return "Order symbol not found";
                }

                if (oMarketRecord.Get(29) == "Equity")
                {
                    return ("Instrument Type Not Supported");
                }

                if (!AppMain.PUB_oOrderStore.IsWorking(oData.sOrderNumber))
                {
                    return "Order already complete";
                }

                sError = "Waiting for 'Yes'";

                if (String.Compare(oData[CancelPos.CancelOrder], "yes", true) != 0)
                {
                    return sError;
                }

                sError = "Waiting for 'Enabled'";

                if (String.Compare(oData[CancelPos.EnableCancel], "enabled", true) != 0)
                {
                    return sError;
                }

                return null;
            }
            catch (Exception oException)
            {
                sError = oException.Message;
            }

            return sError;
        }

        /// <summary>
        /// Validates a modify row with the same return contract. The order must exist and be
        /// working, and at least one of New Price or New Size is needed; a size must be a positive
        /// decimal. The price itself is checked in ModifyOrder, and Max Modifies is parsed after
        /// the gates.
        /// </summary>
        private string ValidateModifyRangeValue(ModifyValue oData, out bool bWait)
        {
            bWait = false;
            string sError;

            try
            {
                // A different order number resets the modify count, so the Max Modifies limit
                // counts per order rather than per row.
                if (oData.sOrderNumber != oData[ModifyPos.OrderNumber])
                {
                    oData.sOrderNumber = oData[ModifyPos.OrderNumber];
                    oData.iTotalModifies = 0;
                }

                if (String.IsNullOrEmpty(oData.sOrderNumber))
                {
                    if (IsAllNull(oData.oRangeValues, PRI_iModCol))
                    {
                        return string.Empty;
                    }

                    return "Order number is empty";
                }

                if (!AppMain.PUB_oOrderStore.Contains(oData.sOrderNumber))
                {
                    return "Order not found";
                }

                if (!AppMain.PUB_oOrderStore.IsWorking(oData.sOrderNumber))
                {
                    return "Order already complete";
                }

                oData.sNewPrice = oData[ModifyPos.NewPrice];
                oData.sNewSize = oData[ModifyPos.NewSize];

                decimal mOut;

                if (!string.IsNullOrEmpty(oData.sNewSize))
                {
                    if (!decimal.TryParse(oData.sNewSize, out mOut))
                    {
                        return "Invalid Qty";
                    }

                    if (mOut <= decimal.Zero)
                    {
                        return "Invalid Qty";
                    }
                }
                else if (string.IsNullOrEmpty(oData.sNewPrice))
                {
                    return "Specify a Price or Size";
                }

                sError = "Waiting for 'Yes'";

                if (String.Compare(oData[ModifyPos.ModifyOrder], "yes", true) != 0)
                {
                    return sError;
                }

                sError = "Waiting for 'Enabled'";

                if (String.Compare(oData[ModifyPos.EnableModify], "enabled", true) != 0)
                {
                    return sError;
                }

                if (!string.IsNullOrEmpty(oData[ModifyPos.MaxModifies]))
                {
                    if (!int.TryParse(oData[ModifyPos.MaxModifies], out oData.iMaxModifies))
                    {
                        return "Invalid Max Modifies";
                    }

                    if (oData.iMaxModifies <= 0)
                    {
                        return "Invalid Max Modifies";
                    }
                }
                else
                {
                    oData.iMaxModifies = 0;
                }

                return null;
            }
            catch (Exception oException)
            {
                sError = oException.Message;
            }

            return sError;
        }

        /// <summary>
        /// Validates a Cancel/Flatten row with the same return contract. The row needs an account,
        /// and an IB id when the user type is "1". Symbol and exchange are optional but must be
        /// given together, and at least one of Cancel All or Flatten must be Yes. After the gates,
        /// a symbol that is not loaded goes through the same lookup-and-wait path as order rows.
        /// </summary>
        private string ValidateCFRangeValue(CFValue oData, out bool bWait)
        {
            bWait = false;
            string sError;

            string sExchToken, sToken;
            ExchangeRecord oExRecord;
            Dictionary<int, CFValue> oPending;

            try
            {
                // Only user type "1" has an IB Id column; other users act under the logged-in IB
                // id.
                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    oData.sIBId = oData[CFPos.IBId];
                    if (String.IsNullOrEmpty(oData.sIBId))
                    {
                        if (IsAllNull(oData.oRangeValues, PRI_iCFCol))
                        {
                            return string.Empty;
                        }

                        return "IB Id is empty";
                    }
                }
                else
                {
                    oData.sIBId = AppMain.PUB_oLoginDetails.sIBID;
                }

                oData.sAccId = oData[CFPos.AccountId];
                if (String.IsNullOrEmpty(oData.sAccId))
                {
                    if (IsAllNull(oData.oRangeValues, PRI_iCFCol))
                    {
                        return string.Empty;
                    }

                    return "Account Id is empty";
                }
                oData.sAccKey = AppMain.GenerateAccKey(oData.sIBId, oData.sAccId);

                if (!AppMain.PUB_oAccountStore.Contains(oData.sAccKey))
                {
                    return "Invalid Account Id";
                }

                oData.sSymbol = oData[CFPos.Symbol];
                oData.sExchange = oData[CFPos.Exchange];
                // The row leaves any pending set and its token is cleared, so clearing the symbol
                // and exchange turns a symbol-scope row back into an account-scope row.
                ClearPreviousWaitingCF(oData, null);
                oData.sToken = null;
                // A symbol without an exchange, and an exchange without a symbol, are both
                // rejected, each with its own message.
                if (!string.IsNullOrEmpty(oData.sSymbol) && string.IsNullOrEmpty(oData.sExchange))
                {
                    return "Specify an exchange";
                }
                else if (!String.IsNullOrEmpty(oData.sExchange))
                {
                    if (!EntitlementInfo.PUB_bSupported)
                    {
                        oData.sExchange = oData.sExchange.ToUpper();
                    }
                    else if (!EntitlementInfo.ValidateExchange(oData.sExchange))
                    {
                        oData.sExchange = oData.sExchange.ToUpper();
                        if (!EntitlementInfo.ValidateExchange(oData.sExchange))
                        {
                            return "Invalid Exchange";
                        }
                    }

                    sExchToken = AppMain.generateToken(new string[] { AppMain.PUB_oLoginDetails.sFCMID, oData.sIBId, oData.sExchange });
                    if (!AppMain.PUB_oExchangeStore.Contains(sExchToken, out oExRecord))
                    {
                        return "Exchange not available";
                    }

                    if (String.IsNullOrEmpty(oData.sSymbol))
                    {
                        return "Specify a symbol";
                    }

                    sToken = AppMain.generateToken(oData.sExchange, oData.sSymbol);

                    ClearPreviousWaitingCF(oData, sToken);

                    oData.sToken = sToken;
                }

                // Cancel All and Flatten each accept an empty cell, Yes or No, in any case;
                // anything else is an error.
                if (string.IsNullOrEmpty(oData[CFPos.CancelAll]))
                {
                    oData.bCancelAll = false;
                }
                else if (string.Compare(oData[CFPos.CancelAll], "yes", true) == 0)
                {
                    oData.bCancelAll = true;
                }
                else if (string.Compare(oData[CFPos.CancelAll], "no", true) == 0)
                {
                    oData.bCancelAll = false;
                }
                else
                {
                    return "Specify (Yes/No) for Cancel All";
                }

                if (string.IsNullOrEmpty(oData[CFPos.FlattenAccount]))
                {
                    oData.bFlatten = false;
                }
                else if (string.Compare(oData[CFPos.FlattenAccount], "yes", true) == 0)
                {
                    oData.bFlatten = true;
                }
                else if (string.Compare(oData[CFPos.FlattenAccount], "no", true) == 0)
                {
                    oData.bFlatten = false;
                }
                else
                {
                    return "Specify (Yes/No) for Flatten";
                }

                if (!oData.bCancelAll && !oData.bFlatten)
                {
                    return "Specify Cancel All or Flatten";
                }

                sError = "Waiting for 'Yes'";

                if (string.Compare(oData[CFPos.CanFltn], "yes", true) != 0)
                {
                    return sError;
                }

                sError = "Waiting for 'Enabled'";

                if (string.Compare(oData[CFPos.EnableCanFltn], "enabled", true) != 0)
                {
                    return sError;
                }

                #region Market Check

                // Only symbol-scope rows need a loaded market record; account-scope rows skip this
                // check.
                if (oData.sToken != null && !AppMain.PUB_oMarketStore.Contains(oData.sToken))
                {
                    bool? IsInLocalMap = InLocalMap(oData.sToken);

                    if (IsInLocalMap != null)
                    {
                        if (IsInLocalMap == false)
                        {
                            PRI_oSymbolFinder.FindSymbol(oData[CFPos.Symbol], oData.sExchange, oData.sToken, true, false);

                            if (!PRI_oPendingCF.ContainsKey(oData.sToken))
                            {
                                oPending = new Dictionary<int, CFValue>();

                                PRI_oPendingCF.Add(oData.sToken, oPending);
                            }
                            else
                            {
                                oPending = PRI_oPendingCF[oData.sToken];
                            }

                            oPending[oData.GetHashCode()] = null;

                            bWait = true;
                        }
                        else if (IsInLocalMap == true)
                        {
                            oData.sToken = PRI_oLocalMap[oData.sToken];

                            return null;
                        }
                    }
                    else
                    {
                        return "Invalid Symbol";
                    }
                }

                #endregion

                return null;
            }
            catch (Exception oException)
            {
                sError = oException.Message;
            }
            return sError;
        }

        /// <summary>
        /// Converts a DateTime into a value Excel stores as the same date. In the 1900 system,
        /// dates from 1 March 1900 pass through unchanged, and dates in January and February 1900
        /// move back one day to match Excel's serials. In the 1904 system the 1462-day offset is
        /// subtracted. Dates that cannot be represented are returned as text.
        /// </summary>
        private object DateToExcel(DateTime oDate)
        {
            try
            {
                if (PRI_bDate1904)
                {
                    if (oDate >= oJan1st1904)
                    {
                        return oDate - oDate1904Adj;
                    }
                    else
                    {
                        return oDate.ToString();
                    }
                }
                else if (oDate >= oMar1st1900)
                {
                    return oDate;
                }
                else if (oDate < oMar1st1900 && oDate > oDec31st1899)
                {
                    return oDate - oBefore1stMarAdj;
                }

                return oDate.ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Turns an Excel serial into a DateTime, or DateTime.MinValue when the text is not a
        /// number. For example, in the 1900 system serial 1 becomes 31 December 1899 as an OLE date
        /// and is moved forward one day to 1 January 1900. In the 1904 system serial 0 becomes 30
        /// December 1899 plus 1462 days, which is 1 January 1904.
        /// </summary>
        private DateTime DateFromExcel(string sExcelDate)
        {
            try
            {
                DateTime oDate;
                double dValue;

                if (!double.TryParse(sExcelDate, out dValue))
                {
                    return DateTime.MinValue;
                }
                else
                {
                    oDate = DateTime.FromOADate(dValue);
                }

                if (PRI_bDate1904)
                {
                    return oDate + oDate1904Adj;
                }
                else if (oDate < oMar1st1900)
                {
                    return oDate + oBefore1stMarAdj;
                }

                return oDate;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Three-way check of a requested token against the lookup results. Null means an earlier
        /// lookup found nothing. False means no usable mapping: either there is none, or the mapped
        /// token has left the market store, in which case the entry is removed so that a new lookup
        /// starts. True means the mapped token is loaded and can be used.
        /// </summary>
        private bool? InLocalMap(string sSearchToken)
        {
            string sLocalToken;

            try
            {
                if (PRI_oLocalMap.TryGetValue(sSearchToken, out sLocalToken))
                {
                    if (sLocalToken == null)
                    {
                        return null;
                    }

                    if (!AppMain.PUB_oMarketStore.Contains(sLocalToken))
                    {
                        PRI_oLocalMap.Remove(sSearchToken);
                        return false;
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the order's prices against the resolved symbol and writes any error into the
        /// cached status. A fractional quantity is rejected when market field 73 is empty. Limit
        /// and stop prices must convert to the symbol's price format, which a non-empty result
        /// confirms. A stop-limit pair must also pass ValidateStpLimPrice for the given side. The
        /// converted stop price is kept for PlaceOrder.
        /// </summary>
        private bool ValidatePrices(OrderValue oData)
        {
            try
            {
                if (String.IsNullOrEmpty(MainFrame.getMarketField(oData.sToken, 73)) && EZPlaceOrder.HasDecimalPart(oData.mQty))
                {
                    oData[OrderPos.Status] = "Invalid Qty";
                    return false;
                }

                string sError, sLimitPriceAPI;
                switch (oData.sPriceType)
                {
                    case "L":
                        sLimitPriceAPI = MainFrame.GetInAPIFormat(oData.sToken, oData[OrderPos.Price]);

                        if (sLimitPriceAPI.Length == 0)
                        {
                            oData[OrderPos.Status] = "Invalid Limit Price";
                            return false;
                        }

                        break;

                    case "SLMT":
                        sLimitPriceAPI = MainFrame.GetInAPIFormat(oData.sToken, oData[OrderPos.Price]);

                        if (sLimitPriceAPI.Length == 0)
                        {
                            oData[OrderPos.Status] = "Invalid Limit Price";
                            return false;
                        }

                        oData.sStopPriceAPI = MainFrame.GetInAPIFormat(oData.sToken, oData[OrderPos.StopPrice]);

                        if (oData.sStopPriceAPI.Length == 0)
                        {
                            oData[OrderPos.Status] = "Invalid Stop Price";
                            return false;
                        }

                        sError = EZPlaceOrder.ValidateStpLimPrice(oData.sToken, sLimitPriceAPI, oData.sStopPriceAPI, oData.bBuy);

                        if (sError != null)
                        {
                            oData[OrderPos.Status] = sError;
                            return false;
                        }

                        break;

                    case "STP":
                        oData.sStopPriceAPI = MainFrame.GetInAPIFormat(oData.sToken, oData[OrderPos.StopPrice]);

                        if (oData.sStopPriceAPI.Length == 0)
                        {
                            oData[OrderPos.Status] = "Invalid Stop Price";
                            return false;
                        }

                        break;
                }

                return true;
            }
            catch (Exception oException)
            {
                oData[OrderPos.Status] = oException.Message;
                return false;
            }
        }

        /// <summary>
        /// Extends the main sheet's formulas so they cover iNewRowCount data rows. It fills down
        /// from the last filled row through iDiff rows, across the sheet's used columns. For
        /// example, with the start row at 1, 10 old rows and 15 new rows, the fill covers A11:A16:
        /// A11 already holds formulas and A12 to A16 receive them.
        /// </summary>
        private bool ResizeFormulaSpread(int iNewRowCount)
        {
            try
            {
                if (PRI_oMainSheet == null)
                {
                    return false;
                }

                int iNewColCount = PRI_oMainSheet.UsedRange.Columns.Count;

                // A formula height of 0 is treated as 1, so the fill always starts from a row that
                // holds formulas.
                if (PRI_iOldRows == 0)
                {
                    PRI_iOldRows = 1;
                }

                int iDiff = iNewRowCount - PRI_iOldRows + 1;
                // A zero-row resize is not allowed, so the height is at least one row.
                if (iDiff == 0)
                {
                    iDiff = 1;
                }

                Office.Range Target = PRI_oMainSheet.get_Range("A" + GdS(), Type.Missing);
                Target.get_Offset(PRI_iOldRows).get_Resize(iDiff, iNewColCount).FillDown();
                PRI_iOldRows = iNewRowCount;

                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Time-bar version of ResizeFormulaSpread. It fills down from the pivot column across
        /// PRI_iTmCols columns and computes the pivot first if no earlier step did.
        /// </summary>
        private bool ResizeTmFormulaSpread(int iNewRowCount)
        {
            try
            {
                if (PRI_oMainSheet == null)
                {
                    return false;
                }

                int iNewColCount = PRI_iTmCols;

                if (PRI_iTmOldRows == 0)
                {
                    PRI_iTmOldRows = 1;
                }

                int iDiff = iNewRowCount - PRI_iTmOldRows + 1;
                if (iDiff == 0)
                {
                    iDiff = 1;
                }

                if (PRI_sPivot == null)
                {
                    AdjustColumnNames(PRI_iCols + 1);
                    PRI_sPivot = PRI_sNames[PRI_iCols + 1] + GdS();
                }

                Office.Range Target = PRI_oMainSheet.get_Range(PRI_sPivot, Type.Missing);
                Target.get_Offset(PRI_iTmOldRows).get_Resize(iDiff, iNewColCount).FillDown();
                PRI_iTmOldRows = iNewRowCount;

                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, which is where the COM calls in
        /// UpdateSheet run.
        /// </summary>
        private bool StartTimer()
        {
            try
            {
                PRI_oTimer = new System.Windows.Forms.Timer();
                PRI_oTimer.Interval = 200;
                PRI_oTimer.Tick += Timer_Tick;
                PRI_oTimer.Start();

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Resets the highlight column's colour over the data rows to the colour of its first cell,
        /// removing a highlight saved in a reopened workbook.
        /// </summary>
        private bool ClearPrevMidCol()
        {
            try
            {
                if (PRI_iMidCol != -1)
                {
                    PRI_oMidCol.get_Resize(PRI_iRows, 1).Interior.ColorIndex = PRI_oMidCol.Interior.ColorIndex;
                }

                return true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return true;
            }
        }

        /// <summary>
        /// Builds and shows one spreadsheet in a fixed order: Excel first, then source layouts,
        /// then data and the main sheet, then formatting (new books) or highlight reset (reused
        /// books), then the order and cancel sheets. After that it shows the window, centres the
        /// mid row and starts the timer. Each step that fails has already closed or reported, so
        /// the method just returns.
        /// </summary>
        protected void ShowASheet(GridEx oProvider, GridEx oFxProvider, string sWindowName, bool bTemplate, bool bNew, bool bCrossRef, string sFileName, TimeBars oBars)
        {
            try
            {
                if (!InitSpreadsheet(ref bCrossRef))
                {
                    return;
                }

                PRI_oProvider = oProvider;
                PRI_oFxProvider = oFxProvider;
                PRI_oTimeBars = oBars;
                PRI_sWindowName = sWindowName;
                PRI_bNew = bNew;
                PRI_bCrossRef = bCrossRef;

                if (PRI_oFxProvider != null)
                {
                    PRI_bFxProvider = true;
                }

                if (oBars != null)
                {
                    PRI_bTmProvider = true;
                }

                if (!InitSpreadsheetInfo())
                {
                    return;
                }

                if (!InitSpreadData(bTemplate, sFileName))
                {
                    return;
                }

                if (PRI_bNew)
                {
                    InitFullSheet();
                }
                else
                {
                    ClearPrevMidCol();
                }

                if (!InitOrderSheet(bTemplate))
                {
                    return;
                }

                if (!InitCancelSheet(bTemplate))
                {
                    return;
                }

                // The measuring Graphics that the GetSpreadsheetInfo* builders create is no longer
                // needed once the sheets are laid out.
                DisposeG();

                // The window state is set only for an Excel instance started here; an attached
                // instance keeps its own.
                if (!bCrossRef)
                {
                    PRI_oApp.WindowState = Office.XlWindowState.xlNormal;
                }

                PRI_oApp.Visible = true;

                if (PRI_iMidCol != -1)
                {
                    CenterPosNow();
                    HighlightMid();
                }

                // Streaming on the grid is turned on only after the timer exists, so the first
                // updates have somewhere to go.
                StartTimer();

                PRI_oProvider.StreamingOn = true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
            }
        }

        private void DisposeG()
        {
            try
            {
                if (oG != null)
                {
                    oG.Dispose();
                    oG = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Closes the spreadsheet and reports why. Running out of memory gets a hint to use less
        /// data; other errors are shown and logged.
        /// </summary>
        private void Closeup(Exception oException)
        {
            try
            {
                Close();

                if (oException is OutOfMemoryException)
                {
                    AppMain.pMessage("Unable to display spreadsheet.\nTry with a smaller set of data");
                }
                else
                {
                    AppMain.pMessage("Unable to display spreadsheet.\n" + oException.Message);
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
            }
            catch { }
        }

        /// <summary>
        /// On each tick UpdateSheet runs, and CenterPos runs on every fifth tick, which is about
        /// once a second at the 200 ms default.
        /// </summary>
        void Timer_Tick(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                UpdateSheet();

                if (PRI_iMidCol != -1)
                {
                    if (++PRI_iTm >= 5)
                    {
                        PRI_iTm = 0;
                        CenterPos();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Scrolls the visible panes one row at a time toward centring the mid-value row, which is
        /// MidValue + 2. For example, with MidValue 98 the target row is 100; a pane showing 40
        /// rows aims its top at row 80 and moves one row closer on each call. It only acts while
        /// the main or full sheet is active, and it skips panes showing 5 rows or fewer.
        /// </summary>
        private void CenterPos()
        {
            try
            {
                if (PRI_oBook.Windows.Count == 0)
                {
                    return;
                }

                int iCurr, iTarget;

                Office.Worksheet oActive = PRI_oApp.ActiveSheet as Office.Worksheet;

                if (oActive.Name != PRI_sWindowName && oActive.Name != PRI_sWindowName + "-Full")
                {
                    return;
                }

                Office.Pane oItem;
                int iLen = PRI_oBook.Windows[1].Panes.Count;

                for (int i = 1; i <= iLen; i++)
                {
                    oItem = PRI_oBook.Windows[1].Panes[i];
                    if (oItem.VisibleRange.Rows.Count > 5)
                    {
                        int iNewTarget = PRI_oProvider.MidValue + 2;
                        if (iNewTarget >= 1)
                        {
                            iTarget = (int)Math.Round(iNewTarget - oItem.VisibleRange.Rows.Count / 2.0);
                            iCurr = oItem.ScrollRow;

                            if (iTarget >= 1)
                            {
                                if (iCurr < iTarget)
                                {
                                    oItem.ScrollRow = ++iCurr;
                                }
                                else if (iCurr > iTarget)
                                {
                                    oItem.ScrollRow = --iCurr;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Jumps straight to the centred position instead of stepping. It uses the second pane when
        /// the window is split, and the same MidValue + 2 target, truncated rather than rounded.
        /// </summary>
        private void CenterPosNow()
        {
            try
            {
                if (PRI_oBook.Windows.Count == 0)
                {
                    return;
                }

                int iTarget;

                Office.Pane oItem;

                if (PRI_oBook.Windows[1].Panes.Count > 1)
                {
                    oItem = PRI_oBook.Windows[1].Panes[2];
                }
                else
                {
                    oItem = PRI_oBook.Windows[1].Panes[1];
                }

                if (oItem.VisibleRange.Rows.Count <= 5)
                {
                    return;
                }

                int iNewTarget = PRI_oProvider.MidValue + 2;
                if (iNewTarget > 1)
                {
                    iTarget = (int)(iNewTarget - oItem.VisibleRange.Rows.Count / 2.0);
                    if (iTarget > 1)
                    {
                        oItem.ScrollRow = iTarget;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rightmost used column across all blocks. Time bars start after the main data and one
        /// blank column, so with 5 data and 3 time-bar columns this returns 9; a wider quote grid
        /// takes priority.
        /// </summary>
        private int GetMaxCol()
        {
            int iAns;
            if (PRI_iTmCols > 0)
            {
                iAns = PRI_iCols + PRI_iTmCols + 1;
            }
            else
            {
                iAns = PRI_iCols;
            }

            if (PRI_iFxCols > iAns)
            {
                return PRI_iFxCols;
            }

            return iAns;
        }

        /// <summary>
        /// Blanks stale data on a reused full sheet. The expected height is the data rows, plus 4
        /// rows for the quote block, with the time-bar rows replacing the main rows when time bars
        /// are present. If the sheet uses more rows than that, an empty array of the used size is
        /// written from PointOfRef. If the main sheet has fewer rows than expected, its formulas
        /// are extended.
        /// </summary>
        private void ClearPrevData()
        {
            try
            {
                Office.Range Target;

                int iRowsC = PRI_oFullSheet.UsedRange.Rows.Count;
                int iTotalRows = PRI_iRows;

                if (PRI_bFxProvider)
                {
                    iTotalRows += 4;
                }

                if (PRI_bTmProvider)
                {
                    iTotalRows += (PRI_iTmRows - PRI_iRows);
                }

                if (iRowsC != iTotalRows)
                {
                    if (iRowsC > iTotalRows)
                    {
                        // The empty array is written as Value2, which clears every cell in the
                        // block; InitSpreadData replaces PRI_oData with real data afterwards.
                        PRI_oData = new object[iRowsC, GetMaxCol()];
                        Target = PRI_oFullSheet.get_Range(PointOfRef(), Type.Missing).get_Resize(iRowsC, GetMaxCol());
                        Target.Value2 = PRI_oData;
                    }
                }

                if (PRI_oMainSheet == null)
                {
                    return;
                }

                int iRowsC2 = PRI_oMainSheet.UsedRange.Rows.Count;
                if (iRowsC2 != iTotalRows)
                {
                    if (iRowsC2 < iTotalRows)
                    {
                        ResizeFormulaSpread(PRI_iRows);

                        if (PRI_bTmProvider)
                        {
                            ResizeTmFormulaSpread(PRI_iTmRows);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Finds a control on the worksheet menu bar. UpdateSheet skips refreshing while that
        /// control reports itself disabled.
        /// </summary>
        private void SetCommandBarCtrl()
        {
            try
            {
                Microsoft.Office.Core.CommandBar oStandardBar = ((Microsoft.Office.Core.CommandBars)this.PRI_oApp.CommandBars)["Worksheet Menu Bar"];

                if (oStandardBar == null)
                {
                    return;
                }

                PRI_oCmdBarCtrl = oStandardBar.FindControl(1, 18, Type.Missing, Type.Missing, true);
            }
            catch { }
        }

        /// <summary>
        /// The timer's work. It first drains queued order updates, then stops early when streaming
        /// is paused, the full sheet is gone, or the tracked menu control is disabled. Otherwise it
        /// rewrites the main grid's values, adjusting the timer interval and the written area to
        /// the row count, and refreshes the quote grid, appends new time-bar rows and moves the
        /// highlight.
        /// </summary>
        public void UpdateSheet()
        {
            try
            {
                int iNewRowCount;

                try
                {
                    // After RemoveAt the index steps back, so the entry that moved into position i
                    // is not skipped; entries whose update returned false stay for the next tick.
                    if (PRI_oBuffer.Count > 0)
                    {
                        for (int i = 0; i < PRI_oBuffer.Count; i++)
                        {
                            if (UpdateOrder(PRI_oBuffer[i]))
                            {
                                PRI_oBuffer.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }
                catch { }

                // Order updates above still run while grid streaming is paused.
                if (GridEx.PauseStreaming)
                {
                    return;
                }

                try
                {
                    // Reading Index throws once the sheet or workbook has been closed; the catch
                    // then stops the timer.
                    if (PRI_oFullSheet.Index == 0)
                    {
                        return;
                    }
                }
                catch
                {
                    if (PRI_oTimer != null)
                    {
                        PRI_oTimer.Enabled = false;
                    }

                    return;
                }

                if (PRI_oCmdBarCtrl != null && !PRI_oCmdBarCtrl.Enabled)
                {
                    return;
                }

                // Passing PRI_iRows makes the array at least as tall as what is on the sheet, so
                // after a shrink the extra rows are written as blanks.
                object[,] oNewData = GetSpreadData(PRI_oProvider, PRI_oInfo, out iNewRowCount, PRI_iRows);

                if (oNewData == null)
                {
                    if (PRI_oTimer != null)
                    {
                        PRI_oTimer.Enabled = false;
                    }

                    return;
                }

                // A stream frequency of 200 ms or more sets the interval directly. Otherwise the
                // interval follows the array height: more than 10000 rows gives 10 s, more than
                // 1501 rows gives 1 s, and anything else 200 ms. In that branch iNewRowCount
                // becomes the array height, which is never below PRI_iRows.
                if (PRI_oProvider.StreamFrequency >= 200)
                {
                    PRI_oTimer.Interval = PRI_oProvider.StreamFrequency;
                }
                else
                {
                    if ((iNewRowCount = oNewData.GetLength(0)) > 10000)
                    {
                        PRI_oTimer.Interval = 10000;
                    }
                    else if (iNewRowCount > 1501)
                    {
                        PRI_oTimer.Interval = 1000;
                    }
                    else
                    {
                        PRI_oTimer.Interval = 200;
                    }
                }

                // When the grid grows, the formulas are extended first; when it shrinks, the old
                // area is blanked. The target range is then rebuilt at the new size before the
                // values are written.
                if (PRI_iRows != iNewRowCount)
                {
                    if (PRI_iRows > iNewRowCount)
                    {
                        PRI_oData = new object[PRI_iRows, PRI_iCols];
                        PRI_oSymbols.Value2 = PRI_oData;
                    }
                    else
                    {
                        ResizeFormulaSpread(iNewRowCount);
                    }

                    PRI_iRows = iNewRowCount;
                    PRI_iCols = oNewData.GetLength(1);
                    PRI_oSymbols = PRI_oFullSheet.get_Range(PointOfRef(), Type.Missing).get_Resize(PRI_iRows, PRI_iCols);
                }

                PRI_oSymbols.Value2 = oNewData;
                PRI_oData = oNewData;

                if (PRI_bFxProvider)
                {
                    oNewData = GetSpreadData(PRI_oFxProvider, PRI_oFxInfo, out iNewRowCount, PRI_iFxRows);

                    if (oNewData != null)
                    {
                        PRI_oFxSymbols.Value2 = oNewData;

                        PRI_oFxData = oNewData;
                    }
                }

                    // Time bars are append-only. If the source reports its data cleared, the
                    // written rows are blanked and the count resets; any rows returned after the
                    // current count are written below the existing ones and added to PRI_iTmRows.
                    if (PRI_bTmProvider)
                    {
                        if (PRI_oTmSymbols == null)
                        {
                            InitTmHeader();
                        }

                        if (PRI_oTimeBars.IsDataCleared())
                        {
                            PRI_oTmSymbols.get_Offset(1).get_Resize(PRI_iTmRows, PRI_iTmCols).Value2 = null;
                            PRI_iTmRows = 0;
                        }

                        oNewData = PRI_oTimeBars.GetSpreadData(PRI_sTmInfo, PRI_iTmRows);

                        if (oNewData != null)
                        {
                            iNewRowCount = oNewData.GetLength(0);

                            ResizeTmFormulaSpread(PRI_iTmRows + iNewRowCount);

                            PRI_oTmSymbols.get_Offset(PRI_iTmRows + 1).get_Resize(iNewRowCount, PRI_iTmCols).Value2 = oNewData;

                            PRI_oTmData = oNewData;
                            PRI_iTmRows += iNewRowCount;
                        }
                    }

                if (PRI_iMidCol != -1)
                {
                    HighlightMid();
                }
            }
            catch { }
        }

        /// <summary>
        /// Places the time-bar header on the full sheet at column PRI_iCols + 2, on the main
        /// block's first row, and writes the column names there; new books also get the header
        /// colour and the wider second column.
        /// </summary>
        private void InitTmHeader()
        {
            try
            {
                AdjustColumnNames(PRI_oInfo.sColumns.Length + 1);
                PRI_oTmSymbols = PRI_oFullSheet.get_Range(PRI_sNames[PRI_iCols + 1] + GdS());
                Office.Range oHeader = PRI_oTmSymbols.get_Resize(1, PRI_iTmCols);

                if (PRI_bNew)
                {
                    PRI_oTmSymbols.get_Offset(Type.Missing, 1).ColumnWidth = 3 * (double)PRI_oTmSymbols.ColumnWidth;
                    oHeader.Interior.Color = PRI_iHColor;
                }

                oHeader.set_Value(Type.Missing, PRI_sTmInfo);
            }
            catch { }
        }

        /// <summary>
        /// Moves the mid-value highlight. When MidValue + 2 differs from the last highlighted row,
        /// the old cell gets back the highlight column's base colour and the new cell is painted;
        /// rows 1 and below are never painted.
        /// </summary>
        private void HighlightMid()
        {
            try
            {
                Office.Range oItem;
                int iNew = PRI_oProvider.MidValue + 2;

                if (iNew == PRI_iPrevMid)
                {
                    return;
                }

                if (PRI_iPrevMid > 1)
                {
                    oItem = (Office.Range)PRI_oFullSheet.Cells[PRI_iPrevMid, PRI_iMidCol];
                    oItem.Interior.ColorIndex = PRI_oMidCol.Interior.ColorIndex;
                }

                if ((PRI_iPrevMid = iNew) > 1)
                {
                    oItem = (Office.Range)PRI_oFullSheet.Cells[PRI_iPrevMid, PRI_iMidCol];
                    oItem.Interior.Color = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Tomato);
                }
            }
            catch { }
        }

        /// <summary>
        /// Stops the timer at once, so no tick touches the closing workbook, then runs Close
        /// through PUB_oOmneConn.Invoke rather than inside Excel's event.
        /// </summary>
        private void Book_BeforeClose(ref bool bCancel)
        {
            try
            {
                try { PRI_oTimer.Enabled = false; } catch { }
                AppMain.PUB_oOmneConn.Invoke(new Action(Close));
            }
            catch
            {
            }
        }

        public void Sheet_Change(Office.Range Target)
        {
            try
            {
                int iColumn = Target.Cells.Column;
                int iRow = Target.Cells.Row;
            }
            catch
            {
            }
        }

        public void UpdateCells()
        {
        }

        /// <summary>
        /// Releases every reference the runtime wrapper holds on a COM object; any failure is
        /// ignored.
        /// </summary>
        void FinalReleaseObject(object o)
        {
            try
            {
                Marshal.FinalReleaseComObject(o);
            }
            catch { }
        }

        /// <summary>
        /// Looks up the process that owns the window handle and kills it only if it is named EXCEL
        /// and is still running.
        /// </summary>
        private void TerminateExcelProcess(int iHwnd)
        {
            try
            {
                int iProcessId = 0;
                int iHandle = iHwnd;
                Process oProcess = null;

                GetWindowThreadProcessId(iHandle, out iProcessId);
                oProcess = Process.GetProcessById(iProcessId);

                if (oProcess != null && oProcess.ProcessName.ToUpper() == "EXCEL" && !oProcess.HasExited)
                {
                    oProcess.Kill();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies a grid's rows into an object array for Value2. It returns null when the grid is
        /// missing or has no window handle yet. With a streamed header, the first row holds column
        /// titles and iRows counts it. An empty grid without a header yields one blank row. The
        /// array is never shorter than iPrevRows, so the unused rows at the bottom are null and
        /// blank out old data.
        /// </summary>
        public static object[,] GetSpreadData(GridEx oProvider, SpreadsheetInfo oInfo, out int iRows, int iPrevRows = 0)
        {
            iRows = 0;

            try
            {
                CellRow oRow;
                Xceed.Grid.TextRow oTRow;
                object[,] oAns;
                System.Collections.IList oDataRows;

                int iCount = 0;

                if (oProvider == null)
                {
                    return null;
                }

                if (!oProvider.IsHandleCreated)
                {
                    return null;
                }

                // IsValueRow grids export their header rows instead of the sorted data rows.
                if (oProvider.IsValueRow)
                {
                    oDataRows = oProvider.HeaderRows;
                }
                else
                {
                    oDataRows = oProvider.GetSortedDataRows(false);
                }

                if (oProvider.StreamHeader)
                {
                    iRows = oDataRows.Count + 1;

                    oAns = new object[iRows > iPrevRows ? iRows : iPrevRows, oInfo.oColumns.Count];

                    for (int i = 0; i < oInfo.oColumns.Count; i++)
                    {
                        oAns[iCount, i] = oInfo.oColumns[i].SpreadsheetTitle;
                    }

                    iCount++;
                }
                else
                {
                    if (oDataRows.Count == 0)
                    {
                        iRows = 1;

                        oAns = new object[1, oInfo.oColumns.Count];
                        return oAns;
                    }

                    iRows = oDataRows.Count;

                    oAns = new object[iRows > iPrevRows ? iRows : iPrevRows, oInfo.oColumns.Count];
                }

                for (int i = 0; i < oDataRows.Count; i++)
                {
                    if ((oRow = oDataRows[i] as CellRow) != null)
                    {
                        for (int j = 0; j < oInfo.oColumns.Count; j++)
                        {
                            // Columns flagged UseTagAsText export the cell's Tag as text instead
                            // of its Value.
                            if (oInfo.oColumns[j].UseTagAsText)
                            {
                                oAns[iCount, j] = Convert.ToString(oRow.Cells[oInfo.oColumns[j].FieldName].Tag);
                            }
                            else
                            {
                                oAns[iCount, j] = oRow.Cells[oInfo.oColumns[j].FieldName].Value;
                            }
                        }
                    }
                    else if ((oTRow = oDataRows[i] as TextRow) != null)
                    {
                        // A TextRow has only text, which goes into the first column; its other
                        // cells stay null.
                        oAns[iCount, 0] = oTRow.Text;
                    }

                    iCount++;
                }

                return oAns;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Converts a one-based column number to its letters in bijective base 26. For example, 28:
        /// n-- gives 27, 27 % 26 = 1 gives "B", n becomes 1; n-- gives 0, giving "A", so the result
        /// is "AB". 26 gives "Z", and 0 or less gives null.
        /// </summary>
        private static string GetNthColumnName(int n)
        {
            try
            {
                string s = null;
                while (n > 0)
                {
                    n--;
                    s = (char)(65 + (n % 26)) + s;
                    n /= 26;
                }

                return s;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Makes sure PRI_sNames holds at least iMax names, adding ten spare ones when it grows.
        /// For example, starting empty with iMax 7, names for columns 1 to 17 ("A" to "Q") are
        /// added. New names continue from the current count, so existing entries never change.
        /// </summary>
        private static void AdjustColumnNames(int iMax)
        {
            try
            {
                if (PRI_sNames.Count < iMax)
                {
                    iMax += 10;

                    int iStart = PRI_sNames.Count == 0 ? 1 : PRI_sNames.Count + 1;

                    for (int i = iStart; i <= iMax; i++)
                    {
                        PRI_sNames.Add(GetNthColumnName(i));
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Builds one row of formulas that point each visible column at its source cell on the full
        /// sheet, and returns the visible widths too. For example, with sheet name "S-Full", start
        /// row 5 and source index 2, the formula is ='S-Full'!C5. Widths are the column pixel width
        /// divided by 7.5.
        /// </summary>
        public static object[,] GetFormulaSpread(GridEx oProvider, SpreadsheetInfo oInfo, string sSheetName, int iStart, out double[] dVisibleWidths)
        {
            dVisibleWidths = null;

            try
            {
                int iLen;
                object[,] oAns = null;
                int iCount = 0;

                if (oProvider == null)
                {
                    return null;
                }

                if (!oProvider.IsHandleCreated)
                {
                    return null;
                }

                iLen = oInfo.oVisibleColumns.Count;
                oAns = new object[1, iLen];
                sSheetName = "='" + sSheetName + "'!";

                AdjustColumnNames(oInfo.oColumns.Count);

                dVisibleWidths = new double[oInfo.oVisibleColumns.Count];

                foreach (KeyValuePair<int, int> pair in oInfo.oVisibleColumns)
                {
                    ColumnEx oCol = oInfo.oColumns[pair.Value];
                    dVisibleWidths[iCount] = oCol.Width / 7.5;

                    oAns[0, iCount++] = sSheetName + PRI_sNames[pair.Value] + iStart;
                }

                return oAns;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Builds the time-bar formula row: entry k points at sheet column iColStart + k + 1 on row
        /// iRowStart of the named sheet.
        /// </summary>
        public object[,] GetTmFormulaSpread(string[] sInfo, string sSheetName, int iColStart, int iRowStart)
        {
            try
            {
                int iLen;
                object[,] oAns = null;

                iLen = sInfo.Length;
                oAns = new object[1, iLen];
                sSheetName = "='" + sSheetName + "'!";

                AdjustColumnNames(sInfo.Length);

                for (int iCount = 0; iCount < iLen; iCount++)
                {
                    oAns[0, iCount] = sSheetName + PRI_sNames[iColStart + iCount] + iRowStart;
                }

                return oAns;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Builds a grid's export layout. Columns marked DoNotShow and not ShowInSpreadsheet are
        /// left out, and iColumnsHidden shifts the indexes of later ones. oVisibleColumns maps each
        /// visible column's shifted visible index to its position in oColumns; the first entry for
        /// an index wins. Titles, widths (pixels / 7.5) and a header height are added, using 30
        /// when the grid's own height cannot be read.
        /// </summary>
        public static SpreadsheetInfo GetSpreadsheetInfo(GridEx oProvider)
        {
            try
            {
                SpreadsheetInfo oInfo = new SpreadsheetInfo();
                ColumnEx oCol;
                int iColumnsHidden = 0;

                for (int i = 0; i < oProvider.Columns.Count; i++)
                {
                    oCol = oProvider.Columns[i] as ColumnEx;

                    if (oCol.DoNotShow && !oCol.ShowInSpreadsheet)
                    {
                        iColumnsHidden++;
                    }
                    else
                    {
                        if (oCol.Visible)
                        {
                            int iVisibleIndex = oCol.VisibleIndex - iColumnsHidden;
                            if (!(oInfo.oVisibleColumns.ContainsKey(iVisibleIndex)))
                            {
                                oInfo.oVisibleColumns.Add(iVisibleIndex, i - iColumnsHidden);
                            }
                        }

                        oInfo.oColumns.Add(oCol);
                    }
                }

                oInfo.sColumns = new object[oInfo.oColumns.Count];
                oInfo.dColumnWidths = new double[oInfo.oColumns.Count];

                for (int i = 0; i < oInfo.oColumns.Count; i++)
                {
                    oCol = oInfo.oColumns[i] as ColumnEx;

                    oInfo.sColumns[i] = oCol.Title;
                    oInfo.dColumnWidths[i] = oCol.Width / 7.5;
                }

                oInfo.dHeaderHeight = 30;

                try
                {
                    oInfo.dHeaderHeight = oProvider.FixedHeaderRows[oProvider.ManagerRowLocation].Height;
                }
                catch { }

                return oInfo;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Measures a header title in the grid's font, adds iMin pixels, and divides by 7.5 to get
        /// an Excel width. A negative iMin narrows long titles that wrap in the header. Any failure
        /// gives 100.
        /// </summary>
        private double GetWidth(System.Drawing.Graphics oG, String sValue, int iMin = 2)
        {
            try
            {
                double dRet = (oG.MeasureString(sValue, PRI_oProvider.Font).Width + iMin) / 7.5;
                return dRet;
            }
            catch
            {
                return 100;
            }
        }

        /// <summary>
        /// Builds the Place Orders header layout, which must match OrderPos. The arrays are sized
        /// by OrderPos.MaxOrdersToPlace, the last position, which is also the column count (22, or
        /// 21 without IB Id). The IB Id column appears only for user type "1".
        /// </summary>
        public SpreadsheetInfo GetSpreadsheetInfoOrder()
        {
            try
            {
                SpreadsheetInfo oInfo = new SpreadsheetInfo();

                int i = 0;

                if (oG == null)
                {
                    oG = PRI_oProvider.CreateGraphics();
                }

                oInfo.sColumns = new object[OrderPos.MaxOrdersToPlace];
                oInfo.dColumnWidths = new double[OrderPos.MaxOrdersToPlace];

                String sValue = "Buy/Sell";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue);

                sValue = "Qty";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 30);

                sValue = "Symbol";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);

                sValue = "Exchange";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 10);

                sValue = "Market/Limit/Stop Limit/Stop Market";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -75);

                sValue = "Limit Price";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 10);

                sValue = "Stop Price";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 10);

                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    sValue = "IB Id";
                    oInfo.sColumns[i] = sValue;
                    oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);
                }

                sValue = "Account Id";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);

                sValue = "Duration (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -30);

                sValue = "Route (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -20);

                sValue = "Release At Date Time (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                sValue = "Release At Microseconds (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                sValue = "Cancel After Seconds (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                sValue = "Bracket Template (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                sValue = "Place Order Now (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Enable Placing Order (Enabled/Disabled)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -75);

                // PRI_iPlaceCol is the count of input columns before Status: 17 with the IB Id
                // column and 16 without, so Status is at OrderPos.Status (18 or 17).
                PRI_iPlaceCol = i;

                sValue = "Status";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 100);

                sValue = "Last Order Number";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Last Order Status";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);

                sValue = "Total Orders Placed";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -30);

                sValue = "Max Orders To Place (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                oInfo.dHeaderHeight = 30;

                return oInfo;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Builds the Manage Orders cancel header layout, four columns to match CancelPos.
        /// PRI_iCancelCol becomes 3, and Status is the fourth column.
        /// </summary>
        public SpreadsheetInfo GetSpreadsheetInfoCancel()
        {
            try
            {
                SpreadsheetInfo oInfo = new SpreadsheetInfo();

                int i = 0;

                if (oG == null)
                {
                    oG = PRI_oProvider.CreateGraphics();
                }

                oInfo.sColumns = new object[CancelPos.Status];
                oInfo.dColumnWidths = new double[CancelPos.Status];

                String sValue = "Order Number";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 40);

                sValue = "Cancel Order Now (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Enable Cancel Order (Enabled/Disabled)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -75);

                PRI_iCancelCol = i;

                sValue = "Status";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 100);

                oInfo.dHeaderHeight = 30;

                return oInfo;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Builds the modify header layout, seven columns to match ModifyPos. PRI_iModCol becomes
        /// 5, with Status sixth and Max Modifies seventh.
        /// </summary>
        public SpreadsheetInfo GetSpreadsheetInfoModify()
        {
            try
            {
                SpreadsheetInfo oInfo = new SpreadsheetInfo();

                int i = 0;

                if (oG == null)
                {
                    oG = PRI_oProvider.CreateGraphics();
                }

                oInfo.sColumns = new object[ModifyPos.MaxModifies];
                oInfo.dColumnWidths = new double[ModifyPos.MaxModifies];

                String sValue = "Order Number";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 40);

                sValue = "New Price (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "New Size (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Modify Order Now (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Enable Modify Order (Enabled/Disabled)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -75);

                PRI_iModCol = i;

                sValue = "Status";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 100);

                sValue = "Max Modifies To Place (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -50);

                oInfo.dHeaderHeight = 30;

                return oInfo;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Builds the Cancel All/Flatten header layout to match CFPos; the array is sized by
        /// CFPos.Status. PRI_iCFCol is 8 with the IB Id column and 7 without.
        /// </summary>
        public SpreadsheetInfo GetSpreadsheetInfoCF()
        {
            try
            {
                SpreadsheetInfo oInfo = new SpreadsheetInfo();

                int i = 0;

                if (oG == null)
                {
                    oG = PRI_oProvider.CreateGraphics();
                }

                oInfo.sColumns = new object[CFPos.Status];
                oInfo.dColumnWidths = new double[CFPos.Status];

                String sValue;

                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    sValue = "IB Id";
                    oInfo.sColumns[i] = sValue;
                    oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);
                }

                sValue = "Account Id";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 50);

                sValue = "Symbol (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -10);

                sValue = "Exchange (Optional)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Cancel All (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Flatten (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -10);

                sValue = "Cancel All/Flatten Now (Yes/No)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -25);

                sValue = "Enable Cancel All/Flatten (Enabled/Disabled)";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, -75);

                PRI_iCFCol = i;

                sValue = "Status";
                oInfo.sColumns[i] = sValue;
                oInfo.dColumnWidths[i++] = GetWidth(oG, sValue, 200);

                oInfo.dHeaderHeight = 30;

                return oInfo;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }


        #region Classes

        /// <summary>
        /// One tracked cancel row. oRange is the row's block on the sheet, and oRangeValues is the
        /// last Value2 read from it: a 1-based array with one row. Edits are detected by comparing
        /// a new read against oRangeValues.
        /// </summary>
        public class CancelValue
        {
            public Office.Range oRange = null;
            public object[,] oRangeValues = null;
            public string sOrderNumber = null;

            /// <summary>
            /// Reads a cached cell as text; an empty cell or a position outside the array returns
            /// null rather than throwing.
            /// </summary>
            public string this[int iColumn]
            {
                get
                {
                    try
                    {
                        if (oRangeValues[1, iColumn] == null)
                        {
                            return null;
                        }

                        return oRangeValues[1, iColumn].ToString();
                    }
                    catch
                    {
                        return null;
                    }
                }
                // Writes only the cached array; UpdateStatus copies the Status entry to the sheet.
                set
                {
                    try
                    {
                        oRangeValues[1, iColumn] = value;
                    }
                    catch { }
                }
            }

            /// <summary>
            /// With a single index, Cells picks the nth cell of this one-row range, so this writes
            /// the cached Status to the sheet's Status cell.
            /// </summary>
            public void UpdateStatus()
            {
                try
                {
                    oRange.Cells[CancelPos.Status, Type.Missing] = this[CancelPos.Status];
                }
                catch { }
            }

            /// <summary>
            /// Used for log lines: all cached cells, separated by commas.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    StringBuilder oSB = new StringBuilder();

                    for (int i = 1, iLen = oRangeValues.GetLength(1); i <= iLen; i++)
                    {
                        oSB.Append(oRangeValues[1, i]);

                        if (i < iLen)
                        {
                            oSB.Append(", ");
                        }
                    }

                    return "Excel Cancel -> " + oSB.ToString();
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        /// <summary>
        /// One tracked modify row. It also keeps the parsed price and size and a modify count that
        /// ValidateModifyRangeValue resets whenever the order number changes.
        /// </summary>
        public class ModifyValue
        {
            public Office.Range oRange = null;
            public object[,] oRangeValues = null;
            public string sOrderNumber = null;
            public string sNewPrice = null;
            public string sNewSize = null;
            public int iMaxModifies;
            public int iTotalModifies;

            public string this[int iColumn]
            {
                get
                {
                    try
                    {
                        if (oRangeValues[1, iColumn] == null)
                        {
                            return null;
                        }

                        return oRangeValues[1, iColumn].ToString();
                    }
                    catch
                    {
                        return null;
                    }
                }
                set
                {
                    try
                    {
                        oRangeValues[1, iColumn] = value;
                    }
                    catch { }
                }
            }

            public void UpdateStatus()
            {
                try
                {
                    oRange.Cells[ModifyPos.Status, Type.Missing] = this[ModifyPos.Status];
                }
                catch { }
            }

            public override string ToString()
            {
                try
                {
                    StringBuilder oSB = new StringBuilder();

                    for (int i = 1, iLen = oRangeValues.GetLength(1); i <= iLen; i++)
                    {
                        oSB.Append(oRangeValues[1, i]);

                        if (i < iLen)
                        {
                            oSB.Append(", ");
                        }
                    }

                    return "Excel Modify -> " + oSB.ToString();
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        /// <summary>
        /// One tracked Cancel/Flatten row. It also keeps the parsed account and optional symbol
        /// scope; sToken null means the row acts on the whole account.
        /// </summary>
        public class CFValue
        {
            public Office.Range oRange = null;
            public object[,] oRangeValues = null;
            public string sAccKey = null;
            public string sAccId = null;
            public string sIBId = null;
            public string sToken = null;
            public string sSymbol = null;
            public string sExchange = null;
            public bool bCancelAll;
            public bool bFlatten;

            public string this[int iColumn]
            {
                get
                {
                    try
                    {
                        if (oRangeValues[1, iColumn] == null)
                        {
                            return null;
                        }

                        return oRangeValues[1, iColumn].ToString();
                    }
                    catch
                    {
                        return null;
                    }
                }
                set
                {
                    try
                    {
                        oRangeValues[1, iColumn] = value;
                    }
                    catch { }
                }
            }

            public void UpdateStatus()
            {
                try
                {
                    oRange.Cells[CFPos.Status, Type.Missing] = this[CFPos.Status];
                }
                catch { }
            }

            public override string ToString()
            {
                try
                {
                    StringBuilder oSB = new StringBuilder();

                    for (int i = 1, iLen = oRangeValues.GetLength(1); i <= iLen; i++)
                    {
                        oSB.Append(oRangeValues[1, i]);

                        if (i < iLen)
                        {
                            oSB.Append(", ");
                        }
                    }

                    return "Excel CF -> " + oSB.ToString();
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        /// <summary>
        /// One tracked order row, with its parsed order fields, a running count of orders placed,
        /// and the latest order number it produced.
        /// </summary>
        public class OrderValue
        {
            /// <summary>
            /// True while this row's order number is queued in PRI_oBuffer, so it is queued at most
            /// once.
            /// </summary>
            public bool bUpdateThis = false;
            public Office.Range oRange = null;
            public object[,] oRangeValues;
            public DateTime oReleaseAt = DateTime.MinValue;
            public int iTotalOrders;
            public string sIBId = null;
            public string sExchange = null;
            public string sAccKey = null;
            public string sToken = null;
            public bool bBuy = false;
            public string sPriceType = null;
            public string sPriceTypeDisplay = null;
            public string sBuySell = null;
            public string sStopPriceAPI = null;
            public decimal mQty = 0M;
            public string sDuration = null;
            public string sRoute = null;
            public int iReleaseAtUs;
            public int iCancelAfter;
            public string sBracket;
            public int iMaxOrders;
            public string sCachedOrderNumber;

            /// <summary>
            /// Each Update method copies one cached cell to the sheet, using the same one-index
            /// Cells lookup as CancelValue.UpdateStatus.
            /// </summary>
            public void UpdateStatus()
            {
                try
                {
                    oRange.Cells[OrderPos.Status, Type.Missing] = this[OrderPos.Status];
                }
                catch { }
            }

            public void UpdateTotalOrders()
            {
                try
                {
                    oRange.Cells[OrderPos.TotalOrders, Type.Missing] = this[OrderPos.TotalOrders];
                }
                catch { }
            }

            public void UpdateLastOrderStatus()
            {
                try
                {
                    oRange.Cells[OrderPos.LastOrderStatus, Type.Missing] = this[OrderPos.LastOrderStatus];
                }
                catch { }
            }

            public void UpdateOrderNumber()
            {
                try
                {
                    oRange.Cells[OrderPos.OrderNumber, Type.Missing] = this[OrderPos.OrderNumber];
                }
                catch { }
            }

            public void UpdateOrderStatus()
            {
                try
                {
                    oRange.Cells[OrderPos.LastOrderStatus, Type.Missing] = this[OrderPos.LastOrderStatus];
                }
                catch { }
            }

            /// <summary>
            /// Reads cell iColumn of a 1-based one-row array as text; null when the cell is empty
            /// or the position is outside the array.
            /// </summary>
            public static string Value(object[,] oValue, int iColumn)
            {
                try
                {
                    return oValue[1, iColumn].ToString();
                }
                catch
                {
                    return null;
                }
            }

            public string this[int iColumn]
            {
                get
                {
                    try
                    {
                        if (oRangeValues[1, iColumn] == null)
                        {
                            return null;
                        }

                        return oRangeValues[1, iColumn].ToString();
                    }
                    catch
                    {
                        return null;
                    }
                }
                set
                {
                    try
                    {
                        oRangeValues[1, iColumn] = value;
                    }
                    catch { }
                }
            }

            public override string ToString()
            {
                try
                {
                    StringBuilder oSB = new StringBuilder();

                    for (int i = 1, iLen = oRangeValues.GetLength(1); i <= iLen; i++)
                    {
                        oSB.Append(oRangeValues[1, i]);

                        if (i < iLen)
                        {
                            oSB.Append(", ");
                        }
                    }

                    return "Excel Order -> " + oSB.ToString();
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        #endregion
    }
}
