// Stands in for the Xceed Grid control's ColumnManagerRow (a small replacement written from 007's
// calls): the row of column headers.
using System.Drawing;

namespace Xceed.Grid
{
    public class ColumnManagerRow : CellRow
    {
        public ColumnManagerRow()
        {
        }

        protected ColumnManagerRow(ColumnManagerRow template) : base(template)
        {
        }

        protected internal override Row CreateInstance()
        {
            return new ColumnManagerRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new ColumnManagerCell(parentColumn);
        }

        protected override Color DefaultBackColor { get { return SystemColors.Control; } }

        protected override bool DefaultCanBeCurrent { get { return false; } }
    }
}
