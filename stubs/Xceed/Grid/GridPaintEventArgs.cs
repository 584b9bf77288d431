// Stands in for the Xceed Grid control's paint event arguments (a small replacement written from
// 007's calls). The graphics are translated so that (0, 0) is the element's top-left corner.
using System;
using System.Drawing;

namespace Xceed.Grid
{
    public delegate void GridPaintEventHandler(object sender, GridPaintEventArgs e);

    public class GridPaintEventArgs : EventArgs
    {
        private readonly Graphics m_graphics;
        private readonly Rectangle m_client, m_display;
        private readonly Point m_position;

        public GridPaintEventArgs(Graphics graphics, Rectangle clientRectangle, Rectangle displayRectangle, Point clientPosition)
        {
            m_graphics = graphics;
            m_client = clientRectangle;
            m_display = displayRectangle;
            m_position = clientPosition;
        }

        public Graphics Graphics { get { return m_graphics; } }

        /// <summary>The whole element, in its own coordinates.</summary>
        public Rectangle ClientRectangle { get { return m_client; } }

        /// <summary>The element less its borders, in its own coordinates.</summary>
        public Rectangle DisplayRectangle { get { return m_display; } }

        /// <summary>Where the element sits in the grid's client area.</summary>
        public Point ClientPosition { get { return m_position; } }
    }
}
