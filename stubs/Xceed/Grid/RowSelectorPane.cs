// Stands in for the Xceed Grid control's RowSelectorPane (a small replacement written from 007's
// calls): the column of row selectors at the grid's left.
using System.Drawing;

namespace Xceed.Grid
{
    public class RowSelectorPane
    {
        private readonly GridControl m_grid;
        private bool m_visible = true;
        private int m_width = 20;
        private Color m_backColor = SystemColors.Control;
        private Color m_foreColor = SystemColors.ControlText;

        internal RowSelectorPane(GridControl oGrid)
        {
            m_grid = oGrid;
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; m_grid.OnGridLayoutChanged(); }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; m_grid.OnGridLayoutChanged(); }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; m_grid.Invalidate(); }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; m_grid.Invalidate(); }
        }
    }
}
