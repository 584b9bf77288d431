using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Layout of a grid as exported to a spreadsheet: the exported columns in grid order with
    /// their titles and Excel widths, the header row height, and for each visible position the
    /// index of its column among the exported ones (kept sorted by visible position).
    /// </summary>
    public class SpreadsheetInfo
    {
        public List<ColumnEx> oColumns = new List<ColumnEx>();
        public SortedList<int, int> oVisibleColumns = new SortedList<int, int>();
        public object[] sColumns;
        public double[] dColumnWidths;
        public double dHeaderHeight;
    }
}
