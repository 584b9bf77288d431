// Stands in for the Xceed Grid control's ValueCell (a small replacement written from 007's calls):
// a cell of a value row (a header or footer row holding values).
namespace Xceed.Grid
{
    public class ValueCell : Cell
    {
        public ValueCell(Column parentColumn) : base(parentColumn)
        {
        }

        protected ValueCell(ValueCell template) : base(template)
        {
        }

        protected internal override Cell CreateInstance()
        {
            return new ValueCell(this);
        }
    }
}
