// Stands in for the Xceed Grid control's ColumnManagerCell (a small replacement written from
// 007's calls): a column header cell. It shows the column title and sort mark, and a click sorts
// by its column when the column can be sorted.
using System.Drawing;

namespace Xceed.Grid
{
    public class ColumnManagerCell : Cell
    {
        public ColumnManagerCell(Column parentColumn) : base(parentColumn)
        {
        }

        protected ColumnManagerCell(ColumnManagerCell template) : base(template)
        {
        }

        protected internal override Cell CreateInstance()
        {
            return new ColumnManagerCell(this);
        }

        public override bool ReadOnly
        {
            get { return true; }
            set { }
        }

        protected override Color DefaultBackColor
        {
            get { return ParentRow != null ? ParentRow.BackColor : SystemColors.Control; }
        }

        internal override Color AmbientForeColor
        {
            get { return ParentRow != null ? ParentRow.ForeColor : SystemColors.ControlText; }
        }

        internal override Color PaintBackColor { get { return BackColor; } }

        internal override Color PaintForeColor { get { return ForeColor; } }

        public override string GetTextToPaint()
        {
            return ParentColumn == null ? string.Empty : ParentColumn.Title;
        }

        public override Borders Borders { get { return new Borders(0, 0, 1, 1); } }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            base.PaintForeground(e);
            Column oColumn = ParentColumn;
            if (oColumn == null || oColumn.SortDirection == SortDirection.None) return;
            Rectangle r = e.DisplayRectangle;
            int x = HorizontalAlignment == HorizontalAlignment.Right || HorizontalAlignment == HorizontalAlignment.Far ? r.Left + 3 : r.Right - 10;
            int y = r.Top + r.Height / 2;
            Point[] oPts = oColumn.SortDirection == SortDirection.Ascending
                ? new Point[] { new Point(x, y + 2), new Point(x + 6, y + 2), new Point(x + 3, y - 2) }
                : new Point[] { new Point(x, y - 2), new Point(x + 6, y - 2), new Point(x + 3, y + 2) };
            using (SolidBrush oBrush = new SolidBrush(SystemColors.ControlDark))
                e.Graphics.FillPolygon(oBrush, oPts);
        }
    }
}
