// Stands in for the Xceed Grid control's RowSelector (a small replacement written from 007's
// calls): the small box at the left of a row; it marks the current row.
using System.Drawing;

namespace Xceed.Grid
{
    public class RowSelector : VisualGridElement
    {
        internal Row m_row;

        public RowSelector()
        {
        }

        protected RowSelector(RowSelector template, Row parentRow) : base(template)
        {
            m_row = parentRow;
        }

        /// <summary>Makes a copy of this selector (template) for a row.</summary>
        protected internal virtual RowSelector CreateInstance(Row parentRow)
        {
            return new RowSelector(this, parentRow);
        }

        public Row Row { get { return m_row; } }

        public override DetailGrid ParentGrid { get { return m_row == null ? null : m_row.ParentGrid; } }

        internal override GridElement AmbientParent { get { return null; } }

        protected override Color DefaultBackColor
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null ? oGrid.RowSelectorPane.BackColor : SystemColors.Control;
            }
        }

        internal override Color AmbientForeColor
        {
            get
            {
                GridControl oGrid = GridControl;
                return oGrid != null ? oGrid.RowSelectorPane.ForeColor : SystemColors.ControlText;
            }
        }

        public override Borders Borders { get { return new Borders(0, 0, 1, 1); } }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            if (m_row == null || !m_row.IsCurrent) return;
            Rectangle r = e.DisplayRectangle;
            int x = r.Left + r.Width / 2 - 2, y = r.Top + r.Height / 2;
            using (SolidBrush oBrush = new SolidBrush(ForeColor))
                e.Graphics.FillPolygon(oBrush, new Point[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
        }

        protected internal override void PaintBorders(GridPaintEventArgs e)
        {
            Rectangle r = e.ClientRectangle;
            using (Pen oPen = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawLine(oPen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                e.Graphics.DrawLine(oPen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
        }
    }
}
