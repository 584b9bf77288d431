// Stand-in for Excel's Range with its Interior and Font (Microsoft.Office.Interop.Excel): a
// rectangle of cells on a Worksheet, numbered from 1. Values written through it are kept on the
// sheet; Value2 reads give 1-based arrays, as Excel's do. A range reached through Rows or
// Columns counts and indexes whole rows or columns.
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private enum View { Cells, Rows, Columns }

        private readonly Worksheet PRI_oSheet;
        private readonly int PRI_iRow, PRI_iColumn, PRI_iRows, PRI_iColumns;
        private readonly View PRI_eView;

        internal Range(Worksheet oSheet, int iRow, int iColumn, int iRows, int iColumns)
            : this(oSheet, iRow, iColumn, iRows, iColumns, View.Cells)
        {
        }

        private Range(Worksheet oSheet, int iRow, int iColumn, int iRows, int iColumns, View eView)
        {
            // Excel reports a range that lies off the sheet with a COM error, while this stub
            // throws ArgumentOutOfRangeException.
            if (iRow < 1 || iColumn < 1 || iRows < 1 || iColumns < 1 || iRow + iRows - 1 > Worksheet.MaxRows || iColumn + iColumns - 1 > Worksheet.MaxColumns)
                throw new ArgumentOutOfRangeException("Range outside the sheet");
            PRI_oSheet = oSheet;
            PRI_iRow = iRow; PRI_iColumn = iColumn; PRI_iRows = iRows; PRI_iColumns = iColumns;
            PRI_eView = eView;
        }

        private int Bottom { get { return PRI_iRow + PRI_iRows - 1; } }
        private int Right { get { return PRI_iColumn + PRI_iColumns - 1; } }

        internal string Address
        {
            get { return Worksheet.ColumnLetters(PRI_iColumn) + PRI_iRow + ":" + Worksheet.ColumnLetters(Right) + Bottom; }
        }

        private static bool Missing(object o)
        {
            return o == null || o == Type.Missing || o is System.Reflection.Missing;
        }

        public int Row { get { return PRI_iRow; } }
        public int Column { get { return PRI_iColumn; } }

        public int Count
        {
            get { return PRI_eView == View.Rows ? PRI_iRows : PRI_eView == View.Columns ? PRI_iColumns : PRI_iRows * PRI_iColumns; }
        }

        public Range Cells { get { return new Range(PRI_oSheet, PRI_iRow, PRI_iColumn, PRI_iRows, PRI_iColumns, View.Cells); } }
        public Range Rows { get { return new Range(PRI_oSheet, PRI_iRow, PRI_iColumn, PRI_iRows, PRI_iColumns, View.Rows); } }
        public Range Columns { get { return new Range(PRI_oSheet, PRI_iRow, PRI_iColumn, PRI_iRows, PRI_iColumns, View.Columns); } }
        public Range EntireRow { get { return new Range(PRI_oSheet, PRI_iRow, 1, PRI_iRows, Worksheet.MaxColumns); } }
        public Range EntireColumn { get { return new Range(PRI_oSheet, 1, PRI_iColumn, Worksheet.MaxRows, PRI_iColumns); } }

        // [row, column] is the cell at that place counted from this range's corner; a missing row
        // means the first row; a missing column makes the row a count through the range (cells
        // row by row, or whole rows/columns when reached through Rows/Columns). Setting stores a
        // value in that cell.
        public object this[object oRow, object oColumn]
        {
            get { return At(oRow, oColumn); }
            set { Range o = At(oRow, oColumn); PRI_oSheet.SetCell(o.PRI_iRow, o.PRI_iColumn, value); }
        }

        private Range At(object oRow, object oColumn)
        {
            if (Missing(oColumn))
            {
                int i = Convert.ToInt32(oRow) - 1;
                if (PRI_eView == View.Rows)
                    return new Range(PRI_oSheet, PRI_iRow + i, PRI_iColumn, 1, PRI_iColumns);
                if (PRI_eView == View.Columns)
                    return new Range(PRI_oSheet, PRI_iRow, PRI_iColumn + i, PRI_iRows, 1);
                return new Range(PRI_oSheet, PRI_iRow + i / PRI_iColumns, PRI_iColumn + i % PRI_iColumns, 1, 1);
            }
            int r = Missing(oRow) ? 1 : Convert.ToInt32(oRow);
            return new Range(PRI_oSheet, PRI_iRow + r - 1, PRI_iColumn + Convert.ToInt32(oColumn) - 1, 1, 1);
        }

        public Range get_Resize(object oRows, object oColumns)
        {
            return new Range(PRI_oSheet, PRI_iRow, PRI_iColumn, Missing(oRows) ? PRI_iRows : Convert.ToInt32(oRows), Missing(oColumns) ? PRI_iColumns : Convert.ToInt32(oColumns));
        }

        public Range get_Offset(object oRows = null, object oColumns = null)
        {
            return new Range(PRI_oSheet, PRI_iRow + (Missing(oRows) ? 0 : Convert.ToInt32(oRows)), PRI_iColumn + (Missing(oColumns) ? 0 : Convert.ToInt32(oColumns)), PRI_iRows, PRI_iColumns);
        }

        // Reads give what the cells show (see Worksheet.Evaluate) in an array numbered from 1;
        // writes put an array's items into the cells from the corner, and null empties the range.
        public object[,] Value2
        {
            get
            {
                // Excel gives a single cell's Value2 as a plain value, not an array, while this
                // stub always returns a two-dimensional array.
                object[,] oValues = (object[,])Array.CreateInstance(typeof(object), new[] { PRI_iRows, PRI_iColumns }, new[] { 1, 1 });
                for (int r = 0; r < PRI_iRows; r++)
                    for (int c = 0; c < PRI_iColumns; c++)
                        oValues[r + 1, c + 1] = PRI_oSheet.Evaluate(PRI_iRow + r, PRI_iColumn + c);
                return oValues;
            }
            set
            {
                if (value == null)
                {
                    for (int r = 0; r < PRI_iRows; r++)
                        for (int c = 0; c < PRI_iColumns; c++)
                            PRI_oSheet.SetCell(PRI_iRow + r, PRI_iColumn + c, null);
                    return;
                }
                int r0 = value.GetLowerBound(0), c0 = value.GetLowerBound(1);
                // In this stub, an array smaller than the range leaves the remaining cells as they
                // were, where Excel fills them with #N/A.
                for (int r = 0; r < Math.Min(PRI_iRows, value.GetLength(0)); r++)
                    for (int c = 0; c < Math.Min(PRI_iColumns, value.GetLength(1)); c++)
                        PRI_oSheet.SetCell(PRI_iRow + r, PRI_iColumn + c, value[r0 + r, c0 + c]);
            }
        }

        // A one-row array fills the range's first row from the left; a single value fills every cell.
        public void set_Value(object oType, object oValue)
        {
            Array oArray = oValue as Array;
            if (oArray != null && oArray.Rank == 1)
            {
                // In this stub, a one-dimensional array fills only the first row, where Excel
                // repeats it in every row of the range.
                for (int c = 0; c < Math.Min(PRI_iColumns, oArray.Length); c++)
                    PRI_oSheet.SetCell(PRI_iRow, PRI_iColumn + c, oArray.GetValue(oArray.GetLowerBound(0) + c));
                return;
            }
            if (oValue is object[,])
            {
                Value2 = (object[,])oValue;
                return;
            }
            for (int r = 0; r < PRI_iRows; r++)
                for (int c = 0; c < PRI_iColumns; c++)
                    PRI_oSheet.SetCell(PRI_iRow + r, PRI_iColumn + c, oValue);
        }

        private static readonly Regex PRI_oRelative = new Regex(@"(?<![A-Za-z$])(\$?[A-Za-z]{1,3})(\d+)(?![\d(])");

        // Copies the top row into the rows below it, moving relative row numbers in formulas down.
        public object FillDown()
        {
            // This stub copies only values and formulas down, while Excel's FillDown copies the
            // top row's formatting as well.
            for (int c = 0; c < PRI_iColumns; c++)
            {
                object oTop = PRI_oSheet.GetCell(PRI_iRow, PRI_iColumn + c);
                string sFormula = oTop as string;
                for (int r = 1; r < PRI_iRows; r++)
                {
                    object oValue = oTop;
                    if (sFormula != null && sFormula.StartsWith("="))
                    {
                        int iShift = r;
                        oValue = PRI_oRelative.Replace(sFormula, m => m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + iShift));
                    }
                    PRI_oSheet.SetCell(PRI_iRow + r, PRI_iColumn + c, oValue);
                }
            }
            return true;
        }

        // A single width sets every column; an array sets the columns in turn. Reads give the
        // first column's width.
        public object ColumnWidth
        {
            // Reads give the first column's width, or 8.43 when unset, even when the columns
            // differ, where Excel returns null for mixed widths.
            get { double d; return PRI_oSheet.PRI_oColumnWidths.TryGetValue(PRI_iColumn, out d) ? d : 8.43; }
            set
            {
                Array oArray = value as Array;
                for (int c = 0; c < PRI_iColumns; c++)
                {
                    object o = oArray == null ? value : c < oArray.Length ? oArray.GetValue(oArray.GetLowerBound(0) + c) : null;
                    if (o != null) PRI_oSheet.PRI_oColumnWidths[PRI_iColumn + c] = Convert.ToDouble(o);
                }
            }
        }

        public object RowHeight
        {
            // Row heights work the same way: the first row's height, or 15 when unset, where Excel
            // gives null when the heights differ.
            get { double d; return PRI_oSheet.PRI_oRowHeights.TryGetValue(PRI_iRow, out d) ? d : 15.0; }
            set { for (int r = 0; r < PRI_iRows; r++) PRI_oSheet.PRI_oRowHeights[PRI_iRow + r] = Convert.ToDouble(value); }
        }

        internal object GetFormat(string sName) { return PRI_oSheet.GetFormat(PRI_iRow, PRI_iColumn, sName); }
        internal void SetFormat(string sName, object oValue) { PRI_oSheet.SetFormat(PRI_iRow, PRI_iColumn, Bottom, Right, sName, oValue); }

        public object HorizontalAlignment { get { return GetFormat("HorizontalAlignment"); } set { SetFormat("HorizontalAlignment", value); } }
        public object WrapText { get { return GetFormat("WrapText") ?? false; } set { SetFormat("WrapText", value); } }
        public object NumberFormat { get { return GetFormat("NumberFormat") ?? "General"; } set { SetFormat("NumberFormat", value); } }
        public Interior Interior { get { return new Interior(this); } }
        public Font Font { get { return new Font(this); } }
    }

    public class Interior
    {
        private readonly Range PRI_oRange;

        internal Interior(Range oRange)
        {
            PRI_oRange = oRange;
        }

        public object Color { get { return PRI_oRange.GetFormat("Interior.Color"); } set { PRI_oRange.SetFormat("Interior.Color", value); } }
        public object ColorIndex { get { return PRI_oRange.GetFormat("Interior.ColorIndex"); } set { PRI_oRange.SetFormat("Interior.ColorIndex", value); } }
    }

    public class Font
    {
        private readonly Range PRI_oRange;

        internal Font(Range oRange)
        {
            PRI_oRange = oRange;
        }

        public object Name { get { return PRI_oRange.GetFormat("Font.Name"); } set { PRI_oRange.SetFormat("Font.Name", value); } }
        public object Size { get { return PRI_oRange.GetFormat("Font.Size"); } set { PRI_oRange.SetFormat("Font.Size", value); } }
    }
}
