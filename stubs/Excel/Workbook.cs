// Stand-in for Excel's Workbook with its Sheets collection, its Windows and their Panes
// (Microsoft.Office.Interop.Excel). Collections are numbered from 1, as in Excel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook : WorkbookEvents_Event
    {
        internal readonly Application PRI_oApp;

        internal Workbook(Application oApp)
        {
            PRI_oApp = oApp;
            // A new workbook here starts with no sheets, unlike Excel, where every workbook holds
            // at least one sheet.
            Sheets = new Sheets(this);
            Windows = new Windows(new Window(this));
            if (oApp != null)
                oApp.PRI_oActiveWindow = Windows[1];
        }

        public Sheets Sheets { get; }
        public Windows Windows { get; }
        /// <summary>
        /// Every workbook made here is named Book1, unlike Excel, which numbers new workbooks
        /// Book1, Book2 and so on.
        /// </summary>
        public string Name { get; set; } = "Book1";
        public bool Date1904 { get; set; }

        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;

        /// <summary>
        /// The file the stand-in shows the workbook in: an Excel 2003 XML spreadsheet named after the
        /// workbook in the temporary folder, each sheet with the values its cells show.
        /// </summary>
        public string FullName
        {
            get { return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Name) + ".xml"); }
        }

        internal void Show()
        {
            const string NS = "urn:schemas-microsoft-com:office:spreadsheet";
            using (XmlWriter w = XmlWriter.Create(FullName, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("Workbook", NS);
                w.WriteAttributeString("xmlns", "ss", null, NS);
                foreach (Worksheet oSheet in Sheets.PRI_oSheets)
                {
                    w.WriteStartElement("Worksheet", NS);
                    w.WriteAttributeString("Name", NS, oSheet.Name);
                    w.WriteStartElement("Table", NS);
                    List<long> oKeys = new List<long>(oSheet.PRI_oCells.Keys);
                    oKeys.Sort();
                    int iRow = 0;
                    foreach (long lKey in oKeys)
                    {
                        int r = (int)(lKey / (Worksheet.MaxColumns + 1)), c = (int)(lKey % (Worksheet.MaxColumns + 1));
                        if (r != iRow)
                        {
                            if (iRow != 0) w.WriteEndElement();
                            w.WriteStartElement("Row", NS);
                            w.WriteAttributeString("Index", NS, r.ToString());
                            iRow = r;
                        }
                        object oValue = oSheet.Evaluate(r, c);
                        bool bNumber = oValue is double || oValue is int || oValue is decimal || oValue is float || oValue is long;
                        w.WriteStartElement("Cell", NS);
                        w.WriteAttributeString("Index", NS, c.ToString());
                        w.WriteStartElement("Data", NS);
                        w.WriteAttributeString("Type", NS, bNumber ? "Number" : "String");
                        w.WriteString(bNumber ? Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(oValue));
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    if (iRow != 0) w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// All three arguments are ignored, so nothing is ever saved and the workbook simply leaves
        /// its Workbooks collection. Excel instead saves the workbook when asked to.
        /// </summary>
        public void Close(object oSaveChanges, object oFileName, object oRouteWorkbook)
        {
            if (PRI_oApp != null)
                PRI_oApp.Workbooks.Remove(this);
        }
    }

    public class Sheets
    {
        private readonly Workbook PRI_oBook;
        internal readonly List<Worksheet> PRI_oSheets = new List<Worksheet>();

        internal Sheets(Workbook oBook)
        {
            PRI_oBook = oBook;
        }

        public int Count { get { return PRI_oSheets.Count; } }

        // By 1-based position or by name.
        public object this[object oIndex]
        {
            get
            {
                // An unknown name, or a position outside 1 to Count, gives null here, whereas
                // Excel throws a COMException.
                string sName = oIndex as string;
                if (sName != null)
                    return PRI_oSheets.Find(s => s.Name == sName);
                int i = Convert.ToInt32(oIndex);
                return i >= 1 && i <= PRI_oSheets.Count ? PRI_oSheets[i - 1] : null;
            }
        }

        // A new sheet goes before oBefore or after oAfter when one is given, otherwise first; it
        // becomes the active sheet.
        public object Add(object oBefore, object oAfter, object oCount, object oType)
        {
            // oCount and oType are ignored, so each call adds exactly one worksheet, whereas Excel
            // adds Count sheets of the given type. With neither oBefore nor oAfter, Excel inserts
            // the new sheet before the active sheet, not first.
            int iAt = 0;
            if (oBefore is Worksheet) iAt = PRI_oSheets.IndexOf((Worksheet)oBefore);
            else if (oAfter is Worksheet) iAt = PRI_oSheets.IndexOf((Worksheet)oAfter) + 1;
            iAt = Math.Max(0, Math.Min(iAt, PRI_oSheets.Count));
            int iNumber = PRI_oSheets.Count + 1;
            string sName = "Sheet" + iNumber;
            while (PRI_oSheets.Exists(s => s.Name == sName)) sName = "Sheet" + ++iNumber;
            Worksheet oSheet = new Worksheet(PRI_oBook, sName);
            PRI_oSheets.Insert(iAt, oSheet);
            oSheet.Activate();
            return oSheet;
        }
    }

    public class Windows
    {
        private readonly List<Window> PRI_oWindows = new List<Window>();

        internal Windows(Window oWindow)
        {
            PRI_oWindows.Add(oWindow);
        }

        public int Count { get { return PRI_oWindows.Count; } }

        public Window this[object oIndex]
        {
            get { return PRI_oWindows[Convert.ToInt32(oIndex) - 1]; }
        }
    }

    public class Window
    {
        private readonly Workbook PRI_oBook;
        private readonly Pane PRI_oTop, PRI_oBottom;
        private int PRI_iSplitRow;

        internal Window(Workbook oBook)
        {
            PRI_oBook = oBook;
            PRI_oTop = new Pane(this);
            PRI_oBottom = new Pane(this);
        }

        internal Worksheet ActiveSheet
        {
            get { return PRI_oBook.PRI_oApp != null ? PRI_oBook.PRI_oApp.PRI_oActiveSheet : null; }
        }

        public bool DisplayZeros { get; set; } = true;

        // A split above row n+1 gives the window a second pane below the first.
        public int SplitRow
        {
            get { return PRI_iSplitRow; }
            set { PRI_iSplitRow = Math.Max(0, value); PRI_oBottom.ScrollRow = PRI_iSplitRow + 1; }
        }

        public Panes Panes
        {
            get { return new Panes(PRI_iSplitRow > 0 ? new[] { PRI_oTop, PRI_oBottom } : new[] { PRI_oTop }); }
        }

        internal int PaneRows(Pane oPane)
        {
            return PRI_iSplitRow > 0 && oPane == PRI_oTop ? PRI_iSplitRow : Pane.VisibleRows;
        }
    }

    public class Panes
    {
        private readonly Pane[] PRI_oPanes;

        internal Panes(Pane[] oPanes)
        {
            PRI_oPanes = oPanes;
        }

        public int Count { get { return PRI_oPanes.Length; } }

        public Pane this[int iIndex]
        {
            get { return PRI_oPanes[iIndex - 1]; }
        }
    }

    public class Pane
    {
        /// <summary>
        /// A pane's visible range here is always 26 columns wide and, except for the top pane of a
        /// split, 40 rows tall. In Excel it follows the window's size and zoom.
        /// </summary>
        internal const int VisibleRows = 40, VisibleColumns = 26;
        private readonly Window PRI_oWindow;

        internal Pane(Window oWindow)
        {
            PRI_oWindow = oWindow;
        }

        public int ScrollRow { get; set; } = 1;

        public Range VisibleRange
        {
            get
            {
                Worksheet oSheet = PRI_oWindow.ActiveSheet;
                return oSheet == null ? null : new Range(oSheet, ScrollRow, 1, PRI_oWindow.PaneRows(this), VisibleColumns);
            }
        }
    }
}
