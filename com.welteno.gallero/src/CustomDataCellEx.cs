/*
 * Lets a DoubleValue supply a data cell's painted text: while PUB_oValue is set, its sValue is
 * drawn instead of the cell's own text. Cells cloned through CreateInstance start with PUB_oValue
 * null, because the template constructor does not copy it.
 */
using Xceed.Grid;

namespace com.welteno.gallero {
    public class CustomDataCellEx : CustomDataCell {
        public DoubleValue PUB_oValue = null;

        public CustomDataCellEx(Column parentColumn) : base(parentColumn) {
            
        }

        protected CustomDataCellEx(CustomDataCellEx template) : base(template) {
        }

        protected override Cell CreateInstance() {
            return new CustomDataCellEx(this);
        }

        public override string GetTextToPaint() {
            if (PUB_oValue == null) {
                return base.GetTextToPaint();
            }
            return PUB_oValue.sValue;
        }
    }
}
