using System;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the grid, chart and spreadsheet stand-ins as the program's windows use
    /// them (launcher mode "grid USER PROBE..."), run in the program's domain on its UI thread; a
    /// probe answers null to be asked again.
    ///   complete             - answers once the login is complete
    ///   chart:SYMBOL:EXCH    - opens a chart from the main menu, enters the symbol as typed with
    ///                          Return; answers its records, the last close and the up/down bar pixels drawn
    ///   live                 - turns the chart's session filter off with a click on its filter box, answers
    ///                          the records and last bar (open high low close) then and once the
    ///                          server's trades have moved them: "before / after" (live:again: the
    ///                          last answer and the next change)
    ///   study:NAME           - clicks the named indicator's item of the chart's Studies and Overlays menu;
    ///                          answers the panels, the study's last value and the last 14 closes' mean
    ///   unstudy:NAME         - right-clicks the study's line on the chart and clicks its context menu's
    ///                          delete item; answers that item's text and whether the series is left
    ///   draw:HANDLER         - runs the chart's drawing menu handler, drags the mouse over the chart;
    ///                          answers whether the chart was drawing before and after
    ///   bars:sec|tick[:N]    - turns the open chart's session filter off (its box), then switches it to its second
    ///                          bars (7 s, or N s) or to tick bars of N trades as its menu and tick box do; once
    ///                          4 more bars than its history showed are drawn, answers the history's
    ///                          count and each bar but the live last one as "time,open,high,low,close;..."
    ///   errors               - the exceptions the program logged (its exception window's text)
    ///   qbtype:SYMBOL:EXCH   - types a contract into a Quote Board's empty row (see QuoteBoardType)
    ///   qbrows:FIELD         - the board's rows once each contract typed is looked up (see QuoteBoardRows)
    ///   qbsort:FIELD[:x]     - clicks FIELD's column header, answers the rows in their new order
    ///   excel:FORM           - opens the form's live spreadsheet, answers the first rows of each
    ///                          sheet of the workbook the Excel stand-in wrote
    /// </summary>
    public static class GridProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static string PRI_sLive;
        private static int PRI_iBarsStage, PRI_iBarsFrom;

        public static void Probe()
        {
            string[] sArgs = ((string[])AppDomain.CurrentDomain.GetData("args"))[0].Split(':');
            MainFrame oMain = AppMain.PUB_oMainFrame;
            AppDomain.CurrentDomain.SetData("answer", (string)oMain.Invoke(new Func<string>(() => Run(oMain, sArgs))));
        }

        private static Form Find(string sType)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == sType);
        }

        private static object Field(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, ALL).GetValue(oObj);
        }

        private static object Call(object oObj, string sName, params object[] oArgs)
        {
            return oObj.GetType().GetMethod(sName, ALL).Invoke(oObj, oArgs);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "errors":
                    return AppMain.PUB_oExceptionWatch == null ? "" : ((RichTextBox)Field(AppMain.PUB_oExceptionWatch, "PRI_oTxtStackTrace")).Text;
                case "qbtype":
                    return QuoteBoardType(oMain, sArgs[1] + AppMain.PUB_oGlobalOptions.SymbolSeparator + sArgs[2]);
                case "qbrows":
                    {
                        GridControl oGrid = (GridControl)Field(Find("QuoteBoard"), "PRI_oGrid");
                        return oGrid.HeaderRows.OfType<CellRow>().Any(r => r.Cells["Contract Name"].Value != null && r.Tag == null) ? null : QuoteBoardRows(sArgs[1]);
                    }
                case "qbsort":
                    {
                        GridControl oGrid = (GridControl)Field(Find("QuoteBoard"), "PRI_oGrid");
                        Cell oHeader = ((CellRow)oGrid.FixedHeaderRows.Cast<Row>().First(r => r is ColumnManagerRow)).Cells[sArgs[1]];
                        Point oAt = new Point(oHeader.Bounds.X + oHeader.Bounds.Width / 2, oHeader.Bounds.Y + oHeader.Bounds.Height / 2);
                        Call(oGrid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, oAt.X, oAt.Y, 0));
                        Call(oGrid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, oAt.X, oAt.Y, 0));
                        return QuoteBoardRows(sArgs[1]);
                    }
                case "excel":
                    {
                        string sFile = Path.Combine(Path.GetTempPath(), "Book1.xml");
                        if (sArgs.Length > 1)
                        {
                            File.Delete(sFile);
                            typeof(SavableForm).GetMethod("MnuLiveSpreadsheetClick", ALL).Invoke(Find(sArgs[1]), new object[] { null, EventArgs.Empty });
                        }
                        if (!File.Exists(sFile))
                            return null;
                        XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                        return string.Join("|", XDocument.Load(sFile).Root.Elements(ss + "Worksheet").Select(w => w.Attribute(ss + "Name").Value + ": " +
                            string.Join(";", w.Descendants(ss + "Row").Take(6).Select(r => string.Join(",", r.Elements(ss + "Cell").Select(c => c.Value))))));
                    }
                case "live":
                    {
                        AxSTOCKCHARTXLib.AxStockChartX oAx = (AxSTOCKCHARTXLib.AxStockChartX)Field(Find("TimeBars"), "PRI_oChart");
                        if (PRI_sLive == null)
                            FilterOff(Find("TimeBars"));
                        string sBar = oAx.RecordCount + " " + string.Join(" ", new[] { TimeBars.OPEN, TimeBars.HIGH, TimeBars.LOW, TimeBars.CLOSE }.Select(n => oAx.GetValue(n, oAx.RecordCount)));
                        if (PRI_sLive == null)
                            PRI_sLive = sBar;
                        if (sBar == PRI_sLive)
                            return null;
                        string sBefore = PRI_sLive;
                        PRI_sLive = sBar;
                        return sBefore + " / " + sBar;
                    }
                case "bars":
                    return Bars(sArgs);
                case "study":
                    {
                        TimeBars oChartForm = (TimeBars)Find("TimeBars");
                        ((ToolStripMenuItem)Field(oChartForm, "PRI_oMnuStudiesAndOverlays")).DropDownItems.Cast<ToolStripItem>().First(m => m.Text == sArgs[1]).PerformClick();
                        AxSTOCKCHARTXLib.AxStockChartX oAx = (AxSTOCKCHARTXLib.AxStockChartX)Field(oChartForm, "PRI_oChart");
                        return oAx.PanelCount + " " + Math.Round(oAx.GetValue(sArgs[1], oAx.RecordCount), 2) + " " + Math.Round(Enumerable.Range(oAx.RecordCount - 13, 14).Average(i => oAx.GetValue(TimeBars.CLOSE, i)), 2);
                    }
                case "unstudy":
                    {
                        TimeBars oChartForm = (TimeBars)Find("TimeBars");
                        AxSTOCKCHARTXLib.AxStockChartX oAx = (AxSTOCKCHARTXLib.AxStockChartX)Field(oChartForm, "PRI_oChart");
                        int iPanel = oAx.GetPanelBySeriesName(sArgs[1]);
                        Point oAt = Enumerable.Range(oAx.FirstVisibleRecord, oAx.LastVisibleRecord - oAx.FirstVisibleRecord + 1)
                            .Select(i => new Point(oAx.GetXPixel(i), oAx.GetYPixel(iPanel, oAx.GetValue(sArgs[1], i))))
                            .First(p => { object[] oHit = { p, null, null }; return (bool)Call(oAx, "HitTest", oHit) && (string)oHit[1] == sArgs[1]; });
                        Call(oAx, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, oAt.X, oAt.Y, 0));
                        ContextMenuStrip oMenu = (ContextMenuStrip)Field(oChartForm, "PRI_oCxtChart2");
                        ToolStripMenuItem oDelete = (ToolStripMenuItem)Field(oChartForm, "PRI_oMnuDeleteSelected");
                        string sItem = oMenu.Visible + " " + oDelete.Text;
                        oDelete.PerformClick();
                        oMenu.Close();
                        return sItem + " " + oAx.GetPanelBySeriesName(sArgs[1]);
                    }
                case "draw":
                    {
                        TimeBars oChartForm = (TimeBars)Find("TimeBars");
                        Control oAx = (Control)Field(oChartForm, "PRI_oChart");
                        Call(oChartForm, sArgs[1], null, EventArgs.Empty);
                        string sDrawing = Field(oChartForm, "PRI_bUserDrawing").ToString();
                        Call(oAx, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, oAx.Width / 3, oAx.Height / 3, 0));
                        Call(oAx, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, oAx.Width / 2, oAx.Height / 2, 0));
                        Call(oAx, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, oAx.Width * 2 / 3, oAx.Height / 2, 0));
                        return sDrawing + " " + Field(oChartForm, "PRI_bUserDrawing");
                    }
                case "chart":
                    TimeBars oBars = (TimeBars)Find("TimeBars");
                    if (oBars == null)
                    {
                        Call(oMain, "MnuChartClick", null, EventArgs.Empty);
                        oBars = (TimeBars)Find("TimeBars");
                        TextBox oSymbol = (TextBox)Field(oBars, "PRI_oTxtSymbol");
                        oSymbol.Text = sArgs[1] + AppMain.PUB_oGlobalOptions.SymbolSeparator + sArgs[2];
                        Call(oBars, "TxtSymbolKeyDown", oSymbol, new KeyEventArgs(Keys.Return));
                        return null;
                    }
                    AxSTOCKCHARTXLib.AxStockChartX oChart = (AxSTOCKCHARTXLib.AxStockChartX)Field(oBars, "PRI_oChart");
                    if (oChart.RecordCount < 2)
                        return null;
                    int iUp = 0, iDown = 0;
                    using (Bitmap oImage = new Bitmap(oChart.Width, oChart.Height))
                    {
                        oChart.DrawToBitmap(oImage, new Rectangle(0, 0, oChart.Width, oChart.Height));
                        for (int x = 0; x < oImage.Width; x++)
                            for (int y = 0; y < oImage.Height; y++)
                            {
                                int iArgb = oImage.GetPixel(x, y).ToArgb();
                                iUp += iArgb == oChart.UpColor.ToArgb() ? 1 : 0;
                                iDown += iArgb == oChart.DownColor.ToArgb() ? 1 : 0;
                            }
                    }
                    return oChart.RecordCount + " " + oChart.GetValue(TimeBars.CLOSE, oChart.RecordCount) + " " + (iUp > 0) + " " + (iDown > 0);
            }
            return "unknown probe";
        }

        /// <summary>
        /// The bars probe's steps, each once the chart before it loaded: filter off, bar type switched,
        /// the tick count or seconds entered (when given), the history's count taken, then the answer.
        /// </summary>
        private static string Bars(string[] sArgs)
        {
            TimeBars oChartForm = (TimeBars)Find("TimeBars");
            AxSTOCKCHARTXLib.AxStockChartX oAx = (AxSTOCKCHARTXLib.AxStockChartX)Field(oChartForm, "PRI_oChart");
            bool bLoaded = (bool)Field(oChartForm, "PRI_bChartLoaded") && oAx.RecordCount > 0;
            if (PRI_iBarsStage == 0)
            {
                FilterOff(oChartForm);
                PRI_iBarsStage = 1;
            }
            else if (PRI_iBarsStage == 1 && bLoaded)
            {
                Call(oChartForm, sArgs[1] == "sec" ? "MnuSecondBarClick" : "MnuChartStyleClick", Field(oChartForm, sArgs[1] == "sec" ? "PRI_oMnuSecondBars" : "PRI_oMnuTickBars"), EventArgs.Empty);
                PRI_iBarsStage = sArgs.Length > 2 ? 2 : 3;
            }
            else if (PRI_iBarsStage == 2 && bLoaded)
            {
                ((Numeric)Field(oChartForm, sArgs[1] == "sec" ? "PRI_oNmSecond" : "PRI_oNmTicks")).Nm.Value = int.Parse(sArgs[2]);
                Call(oChartForm, sArgs[1] == "sec" ? "NmSecondKeyDown" : "NmTicksKeyDown", null, new KeyEventArgs(Keys.Return));
                PRI_iBarsStage = 3;
            }
            else if (PRI_iBarsStage == 3 && bLoaded)
            {
                PRI_iBarsFrom = oAx.RecordCount;
                PRI_iBarsStage = 4;
            }
            else if (PRI_iBarsStage == 4 && oAx.RecordCount >= PRI_iBarsFrom + 4)
            {
                PRI_iBarsStage = 0;
                System.Collections.Generic.List<BarData> oData = (System.Collections.Generic.List<BarData>)Field(oChartForm, "PRI_oData");
                return PRI_iBarsFrom + " " + string.Join(";", Enumerable.Range(1, oAx.RecordCount - 1).Select(i => TimeBars.GetSsboe(oData[i - 1].Dt) + "," +
                    string.Join(",", new[] { TimeBars.OPEN, TimeBars.HIGH, TimeBars.LOW, TimeBars.CLOSE }.Select(n => oAx.GetValue(n, i)))));
            }
            return null;
        }

        /// <summary>
        /// Turns the chart's session filter off: clicks its filter box (the From box) when checked.
        /// </summary>
        private static void FilterOff(Form oChartForm)
        {
            CheckBox oFilter = (CheckBox)Field(Field(oChartForm, "PRI_oTmFilter"), "PRI_oChkFilter");
            if (oFilter.Checked)
                Call(oFilter, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Opens a Quote Board once, inserts a row as its Insert Row menu does when none is empty,
        /// makes the row's contract cell current and types the contract into the grid with Return;
        /// answers the cell's value and the board's row count.
        /// </summary>
        private static string QuoteBoardType(MainFrame oMain, string sContract)
        {
            if (Find("QuoteBoard") == null)
                Call(oMain, "MnuQuoteBoardClick", null, EventArgs.Empty);
            GridControl oGrid = (GridControl)Field(Find("QuoteBoard"), "PRI_oGrid");
            CellRow oRow = oGrid.HeaderRows.OfType<CellRow>().LastOrDefault(r => r.Cells["Contract Name"].Value == null);
            oGrid.Focus();
            if (oRow == null)
            {
                Call(Find("QuoteBoard"), "MnuInsertRowClick", null, EventArgs.Empty);
                return null;
            }
            oGrid.CurrentCell = oRow.Cells["Contract Name"];
            Type(Find("QuoteBoard"), sContract + "\r");
            return oRow.Cells["Contract Name"].Value + " " + oGrid.HeaderRows.Count;
        }

        /// <summary>
        /// Types the keys into the form's focused control as a keyboard does, without a window
        /// manager to give the form focus (SendKeys needs an active form): each key as WM_KEYDOWN
        /// offered to PreProcessMessage first, then WM_CHAR and WM_KEYUP; the focus may move between keys.
        /// </summary>
        private static void Type(Control oForm, string sKeys)
        {
            foreach (char c in sKeys)
            {
                Control oFocus = Focused(oForm);
                IntPtr iKey = (IntPtr)(c == '.' ? Keys.OemPeriod : c == '\r' ? Keys.Return : (Keys)char.ToUpper(c));
                Message oMsg = Message.Create(oFocus.Handle, 0x100, iKey, IntPtr.Zero);
                if (oFocus.PreProcessMessage(ref oMsg))
                    continue;
                Call(oFocus, "WndProc", oMsg);
                Call(oFocus, "WndProc", Message.Create(oFocus.Handle, 0x102, (IntPtr)c, IntPtr.Zero));
                Call(oFocus, "WndProc", Message.Create(oFocus.Handle, 0x101, iKey, IntPtr.Zero));
            }
        }

        private static Control Focused(Control oControl)
        {
            if (oControl.Focused)
                return oControl;
            foreach (Control oChild in oControl.Controls)
                if (oChild.ContainsFocus)
                    return Focused(oChild);
            return null;
        }

        /// <summary>
        /// The board's rows with a contract in their order, each as contract=FIELD value/tag.
        /// </summary>
        private static string QuoteBoardRows(string sField)
        {
            GridControl oGrid = (GridControl)Field(Find("QuoteBoard"), "PRI_oGrid");
            CellRow[] oRows = oGrid.HeaderRows.OfType<CellRow>().Where(r => r.Cells["Contract Name"].Value != null).ToArray();
            return string.Join(",", oRows.Select(r => r.Cells["Contract Name"].Value + "=" + r.Cells[sField].Value + "/" + (r.Tag as string ?? "").Replace((char)0x1e, '+')));
        }
    }
}
