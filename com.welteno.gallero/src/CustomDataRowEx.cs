/*
 * Subclass that keeps all CustomDataRow behavior but makes CustomDataCellEx cells, and clones
 * itself as CustomDataRowEx so copies keep the extended cell type.
 */
using Xceed.Grid;

namespace com.welteno.gallero {
    public class CustomDataRowEx : CustomDataRow {
        public CustomDataRowEx() {
        }

        protected CustomDataRowEx(CustomDataRowEx template) : base(template) {
        }

        protected override Row CreateInstance() {
            return new CustomDataRowEx(this);
        }

        protected override Cell CreateCell(Column parentColumn) {
            return new CustomDataCellEx(parentColumn);
        }
    }
}
