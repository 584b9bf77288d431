// Stands in for the Xceed Grid control's DataCell (a small replacement written from 007's calls):
// a cell of a data row.
namespace Xceed.Grid
{
    public class DataCell : Cell
    {
        public DataCell(Column parentColumn) : base(parentColumn)
        {
        }

        protected DataCell(DataCell template) : base(template)
        {
        }

        protected internal override Cell CreateInstance()
        {
            return new DataCell(this);
        }
    }
}
