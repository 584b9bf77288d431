// Stands in for the Xceed Grid control's CellElement (a small replacement written from 007's
// calls): the visual base of every cell.
namespace Xceed.Grid
{
    public abstract class CellElement : VisualGridElement
    {
        protected CellElement()
        {
        }

        protected CellElement(CellElement template) : base(template)
        {
        }
    }
}
