/*
 * Row variant that differs only by creating CustomDataCellEx cells.
 */
using Xceed.Grid;

namespace com.welteno.gallero {
    public class CustomDataRowEx : CustomDataRow {
        protected override Cell CreateCell(Column parentColumn) {
            return new CustomDataCellEx(parentColumn);
        }
    }
}
