// Stands in for the Xceed Grid control's ValueRow (a small replacement written from 007's calls): a
// header or footer row whose cells hold values, like a data row outside the data.
namespace Xceed.Grid
{
    public class ValueRow : CellRow
    {
        public ValueRow()
        {
        }

        protected ValueRow(ValueRow template) : base(template)
        {
        }

        protected internal override Row CreateInstance()
        {
            return new ValueRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new ValueCell(parentColumn);
        }
    }
}
