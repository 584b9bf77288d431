// Stand-in for an Excel Worksheet (Microsoft.Office.Interop.Excel.Worksheet): it keeps the cell
// values written to it and the formats set on its ranges, and hands out Range objects over them.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet : DocEvents_Event
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;

        internal readonly Workbook PRI_oBook;
        internal readonly Dictionary<long, object> PRI_oCells = new Dictionary<long, object>();
        internal readonly Dictionary<int, double> PRI_oColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> PRI_oRowHeights = new Dictionary<int, double>();
        // Formats set on ranges, latest last: (top, left, bottom, right, name, value).
        internal readonly List<Tuple<int, int, int, int, string, object>> PRI_oFormats = new List<Tuple<int, int, int, int, string, object>>();

        internal Worksheet(Workbook oBook, string sName)
        {
            PRI_oBook = oBook;
            Name = sName;
        }

        public string Name { get; set; }

        public event DocEvents_ChangeEventHandler Change;
        public event DocEvents_CalculateEventHandler Calculate;

        public int Index
        {
            get { return PRI_oBook.Sheets.PRI_oSheets.IndexOf(this) + 1; }
        }

        public void Activate()
        {
            if (PRI_oBook.PRI_oApp != null)
                PRI_oBook.PRI_oApp.PRI_oActiveSheet = this;
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns); }
        }

        // From the first to the last cell that holds a value (A1 alone on an empty sheet).
        public Range UsedRange
        {
            get
            {
                // Only cells holding values count here, whereas Excel's UsedRange also takes in
                // cells that only carry formatting.
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (KeyValuePair<long, object> oCell in PRI_oCells)
                {
                    if (oCell.Value == null) continue;
                    int r = (int)(oCell.Key / (MaxColumns + 1)), c = (int)(oCell.Key % (MaxColumns + 1));
                    r1 = Math.Min(r1, r); c1 = Math.Min(c1, c); r2 = Math.Max(r2, r); c2 = Math.Max(c2, c);
                }
                return r2 == 0 ? new Range(this, 1, 1, 1, 1) : new Range(this, r1, c1, r2 - r1 + 1, c2 - c1 + 1);
            }
        }

        // "A1", "E1:Z1", or two corner cells.
        public Range get_Range(object oCell1, object oCell2 = null)
        {
            string s1 = oCell1 as string ?? (oCell1 as Range)?.Address;
            string s2 = oCell2 as string ?? (oCell2 as Range)?.Address;
            if (s2 == null && s1 != null && s1.Contains(":"))
            {
                string[] sParts = s1.Split(':');
                s1 = sParts[0]; s2 = sParts[1];
            }
            int r1, c1, r2, c2;
            Parse(s1, out r1, out c1);
            if (s2 == null) { r2 = r1; c2 = c1; } else Parse(s2, out r2, out c2);
            return new Range(this, Math.Min(r1, r2), Math.Min(c1, c2), Math.Abs(r2 - r1) + 1, Math.Abs(c2 - c1) + 1);
        }

        private static readonly Regex PRI_oCellRef = new Regex(@"^\$?([A-Za-z]{1,3})\$?(\d+)$");

        internal static void Parse(string sCell, out int iRow, out int iColumn)
        {
            Match m = PRI_oCellRef.Match((sCell ?? "").Trim());
            if (!m.Success)
                throw new ArgumentException("Not a cell reference: " + sCell);
            iColumn = ColumnNumber(m.Groups[1].Value);
            iRow = int.Parse(m.Groups[2].Value);
        }

        internal static int ColumnNumber(string sLetters)
        {
            int iColumn = 0;
            foreach (char c in sLetters.ToUpperInvariant())
                iColumn = iColumn * 26 + (c - 'A' + 1);
            return iColumn;
        }

        internal static string ColumnLetters(int iColumn)
        {
            string s = "";
            for (; iColumn > 0; iColumn = (iColumn - 1) / 26)
                s = (char)('A' + (iColumn - 1) % 26) + s;
            return s;
        }

        internal static long Key(int iRow, int iColumn)
        {
            return (long)iRow * (MaxColumns + 1) + iColumn;
        }

        internal object GetCell(int iRow, int iColumn)
        {
            object o;
            return PRI_oCells.TryGetValue(Key(iRow, iColumn), out o) ? o : null;
        }

        internal void SetCell(int iRow, int iColumn, object oValue)
        {
            if (oValue == null) PRI_oCells.Remove(Key(iRow, iColumn));
            else PRI_oCells[Key(iRow, iColumn)] = oValue;
        }

        private static readonly Regex PRI_oReference = new Regex(@"^=(?:'([^']+)'!|([A-Za-z0-9_]+)!)?\$?([A-Za-z]{1,3})\$?(\d+)$");

        // What a cell shows: a formula that is one cell reference ("='Sheet'!A5", "=A5") shows
        // that cell's value; anything else shows what was written.
        internal object Evaluate(int iRow, int iColumn, int iDepth = 0)
        {
            object o = GetCell(iRow, iColumn);
            string s = o as string;
            if (s == null || iDepth > 16) return o;
            Match m = PRI_oReference.Match(s);
            if (!m.Success) return o;
            string sSheet = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : null;
            Worksheet oSheet = sSheet == null ? this : PRI_oBook.Sheets[sSheet] as Worksheet;
            if (oSheet == null) return o;
            return oSheet.Evaluate(int.Parse(m.Groups[4].Value), ColumnNumber(m.Groups[3].Value), iDepth + 1);
        }

        internal object GetFormat(int iRow, int iColumn, string sName)
        {
            for (int i = PRI_oFormats.Count - 1; i >= 0; i--)
            {
                Tuple<int, int, int, int, string, object> f = PRI_oFormats[i];
                if (f.Item5 == sName && iRow >= f.Item1 && iRow <= f.Item3 && iColumn >= f.Item2 && iColumn <= f.Item4)
                    return f.Item6;
            }
            return null;
        }

        internal void SetFormat(int r1, int c1, int r2, int c2, string sName, object oValue)
        {
            PRI_oFormats.RemoveAll(f => f.Item5 == sName && f.Item1 >= r1 && f.Item2 >= c1 && f.Item3 <= r2 && f.Item4 <= c2);
            PRI_oFormats.Add(Tuple.Create(r1, c1, r2, c2, sName, oValue));
        }
    }
}
