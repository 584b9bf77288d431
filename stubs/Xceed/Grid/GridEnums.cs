// Stands in for the Xceed Grid control's enumerations (a small replacement written from 007's calls).
namespace Xceed.Grid
{
    public enum HorizontalAlignment { Default, Left, Center, Right, Far }

    public enum VerticalAlignment { Top, Center, Bottom }

    public enum SortDirection { None, Ascending, Descending }

    public enum ScrollDirection { Left, Right, LineLeft, LineRight, ColumnToLeft, ColumnToRight, ScrollFirstVisible }

    public enum ImageStyle { Stretch, Tile, Fill, Stretched, Centered, Scaled, Clipped }

    public enum GridScrollBars { None, Horizontal, Vertical, Both, ForcedVertical }

    public enum AutoHeightMode { AutoGrow }
}
