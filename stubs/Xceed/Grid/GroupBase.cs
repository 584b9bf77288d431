// Stands in for the Xceed Grid control's GroupBase (a small replacement written from 007's calls):
// a set of data rows that can be collapsed and read in sorted order.
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public abstract class GroupBase : GridElement
    {
        public abstract ReadOnlyDataRowList GetSortedDataRows(bool recursive);

        public abstract bool Collapsed { get; set; }

        public void Collapse()
        {
            Collapsed = true;
        }

        public void Expand()
        {
            Collapsed = false;
        }
    }
}
