using System;
using Office = Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
    public partial class Spreadsheet
    {
        /// <summary>
        /// Opens the workbook (a new one, or sFileName) and finds or adds its four linked sheets,
        /// then anchors the ranges the data is written to: the main grid's header row and data on
        /// the Full sheet, the quote grid's block above them and the chart block beside them.
        /// Closing the workbook closes this spreadsheet.
        /// </summary>
        private bool InitBookAndSheet(string sFileName)
        {
            try
            {
                if (PRI_bNew || sFileName == null)
                {
                    PRI_oBook = PRI_oApp.Workbooks.Add(Type.Missing);
                }
                else
                {
                    PRI_oBook = PRI_oApp.Workbooks.Open(sFileName);
                }

                PRI_bDate1904 = PRI_oBook.Date1904;

                // A workbook that already holds all four linked sheets is used as it is; any other
                // gets the missing ones added.
                if (InitLinkableSheets())
                {
                    PRI_oMainSheet = PRI_oBook.Sheets[S_MAIN] as Office.Worksheet;
                    PRI_oOrderSheet = PRI_oBook.Sheets[S_ORDER] as Office.Worksheet;
                    PRI_oCancelSheet = PRI_oBook.Sheets[S_CANCEL] as Office.Worksheet;
                    PRI_oFullSheet = PRI_oBook.Sheets[S_FULL] as Office.Worksheet;
                    FindAnchor();
                }
                else if (!InitAndAddLinkableSheets())
                {
                    Close();
                    return false;
                }

                ((Office.WorkbookEvents_Event)PRI_oBook).BeforeClose += Book_BeforeClose;
                ((Office.DocEvents_Event)PRI_oMainSheet).Change += Sheet_Change;

                PRI_oColumns = PRI_oFullSheet.get_Range("A" + GdS(), Type.Missing).get_Resize(1, PRI_oInfo.sColumns.Length);
                PRI_oSymbols = PRI_oFullSheet.get_Range(PointOfRef(), Type.Missing).get_Resize(Math.Max(PRI_iRows, 1), Math.Max(PRI_iCols, 1));

                if (PRI_bFxProvider)
                {
                    PRI_oFxColumns = PRI_oFullSheet.get_Range("A" + GdS(PRI_oFxProvider), Type.Missing).get_Resize(1, PRI_oFxInfo.sColumns.Length);
                    PRI_oFxSymbols = PRI_oFullSheet.get_Range("A" + (GdStart(PRI_oFxProvider) + 1), Type.Missing).get_Resize(Math.Max(PRI_iFxRows, 1), Math.Max(PRI_iFxCols, 1));
                }

                if (PRI_bTmProvider)
                {
                    InitTmHeader();
                }

                SetCommandBarCtrl();

                return true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        /// <summary>
        /// Lays out the Place Orders sheet: its header row is written into a new workbook only,
        /// but the layout is always read, since it fixes the Status column. Edits and
        /// recalculation on the sheet then place orders.
        /// </summary>
        private bool InitOrderSheet(bool bTemplate)
        {
            try
            {
                SpreadsheetInfo oInfo = GetSpreadsheetInfoOrder();
                if (oInfo == null)
                {
                    AppMain.pMessage("Unable to display spreadsheet.\nError in getting order sheet info");
                    Close();
                    return false;
                }

                if (PRI_bNew)
                {
                    WriteHeader(PRI_oOrderSheet.get_Range("A1", Type.Missing), oInfo);
                }

                ((Office.DocEvents_Event)PRI_oOrderSheet).Change += oOrderSheet_Change;
                ((Office.DocEvents_Event)PRI_oOrderSheet).Calculate += oOrderSheet_Calculate;

                return true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        /// <summary>
        /// Lays out the Manage Orders sheet: the cancel block from A1, then, one empty column
        /// apart, the modify block and the cancel-all/flatten block. An existing sheet keeps the
        /// blocks where FindAnchor found them.
        /// </summary>
        private bool InitCancelSheet(bool bTemplate)
        {
            try
            {
                SpreadsheetInfo oCancel = GetSpreadsheetInfoCancel();
                SpreadsheetInfo oModify = GetSpreadsheetInfoModify();
                SpreadsheetInfo oCF = GetSpreadsheetInfoCF();
                if (oCancel == null || oModify == null || oCF == null)
                {
                    AppMain.pMessage("Unable to display spreadsheet.\nError in getting manage orders sheet info");
                    Close();
                    return false;
                }

                Office.Range oStart = PRI_oCancelSheet.get_Range("A1", Type.Missing);
                if (PRI_bNew || PRI_oModRange == null || PRI_oCFRange == null)
                {
                    PRI_oModRange = oStart.get_Offset(0, oCancel.sColumns.Length + 1);
                    PRI_oCFRange = PRI_oModRange.get_Offset(0, oModify.sColumns.Length + 1);

                    WriteHeader(oStart, oCancel);
                    WriteHeader(PRI_oModRange, oModify);
                    WriteHeader(PRI_oCFRange, oCF);
                }

                ((Office.DocEvents_Event)PRI_oCancelSheet).Change += oCancelSheet_Change;
                ((Office.DocEvents_Event)PRI_oCancelSheet).Calculate += oCancelSheet_Calculate;

                return true;
            }
            catch (Exception oException)
            {
                Closeup(oException);
                return false;
            }
        }

        private void WriteHeader(Office.Range oStart, SpreadsheetInfo oInfo)
        {
            Office.Range oHeader = oStart.get_Resize(1, oInfo.sColumns.Length);
            oHeader.set_Value(Type.Missing, oInfo.sColumns);
            for (int i = 0; i < oInfo.dColumnWidths.Length; i++)
            {
                ((Office.Range)oHeader.Cells[Type.Missing, i + 1]).EntireColumn.ColumnWidth = oInfo.dColumnWidths[i];
            }
            oHeader.RowHeight = oInfo.dHeaderHeight;
            oHeader.HorizontalAlignment = Office.XlHAlign.xlHAlignCenter;
            oHeader.WrapText = true;
            oHeader.Interior.Color = PRI_iHColor;
        }

        /// <summary>
        /// Ends the spreadsheet: stops the updates and order notifications, lets go of the sheets'
        /// events and, for an Excel this class started, closes the workbook and Excel itself.
        /// An Excel it only attached to stays open. Safe to call more than once.
        /// </summary>
        private void Close()
        {
            try
            {
                if (PRI_oTimer != null)
                {
                    PRI_oTimer.Enabled = false;
                    PRI_oTimer.Tick -= Timer_Tick;
                    PRI_oTimer.Dispose();
                    PRI_oTimer = null;
                }

                if (PRI_bOrderUpdates)
                {
                    AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
                    PRI_bOrderUpdates = false;
                }

                if (PRI_oSymbolFinder != null)
                {
                    PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                }

                DisposeG();

                try
                {
                    if (PRI_oOrderSheet != null)
                    {
                        ((Office.DocEvents_Event)PRI_oOrderSheet).Change -= oOrderSheet_Change;
                        ((Office.DocEvents_Event)PRI_oOrderSheet).Calculate -= oOrderSheet_Calculate;
                    }
                    if (PRI_oCancelSheet != null)
                    {
                        ((Office.DocEvents_Event)PRI_oCancelSheet).Change -= oCancelSheet_Change;
                        ((Office.DocEvents_Event)PRI_oCancelSheet).Calculate -= oCancelSheet_Calculate;
                    }
                    if (PRI_oMainSheet != null)
                    {
                        ((Office.DocEvents_Event)PRI_oMainSheet).Change -= Sheet_Change;
                    }
                    if (PRI_oBook != null)
                    {
                        ((Office.WorkbookEvents_Event)PRI_oBook).BeforeClose -= Book_BeforeClose;
                    }
                }
                catch { }

                if (PRI_oApp != null && !PRI_bCrossRef)
                {
                    int iHwnd = 0;
                    try
                    {
                        iHwnd = PRI_oApp.Hwnd;
                        if (PRI_oBook != null)
                        {
                            PRI_oBook.Close(false, Type.Missing, Type.Missing);
                        }
                        PRI_oApp.Quit();
                    }
                    catch { }

                    if (iHwnd != 0)
                    {
                        TerminateExcelProcess(iHwnd);
                    }
                }

                PRI_oOrderSheet = PRI_oCancelSheet = PRI_oMainSheet = PRI_oFullSheet = null;
                PRI_oBook = null;
                PRI_oApp = null;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
