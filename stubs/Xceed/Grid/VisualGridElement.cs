// Stands in for the Xceed Grid control's VisualGridElement (a small replacement written from
// 007's calls): a grid part that is drawn and receives the mouse. The grid lays each element out,
// then paints it as PaintBackground, OnPaint (PaintForeground, then the Paint event) and
// PaintBorders, with the graphics moved to the element's top-left corner.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Grid
{
    public abstract class VisualGridElement : GridElement
    {
        internal Rectangle m_bounds;

        public event GridPaintEventHandler Paint;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event DragEventHandler DragOver;
        public event DragEventHandler DragDrop;
        public event EventHandler DragLeave;

        protected VisualGridElement()
        {
        }

        /// <summary>A copy takes the template's settings and its event handlers, as grid rows made from a template do.</summary>
        protected VisualGridElement(VisualGridElement template) : base(template)
        {
            BackgroundImage = template.BackgroundImage;
            AllowDrop = template.AllowDrop;
            Paint = template.Paint;
            MouseDown = template.MouseDown;
            MouseUp = template.MouseUp;
            MouseMove = template.MouseMove;
            MouseEnter = template.MouseEnter;
            MouseLeave = template.MouseLeave;
            Click = template.Click;
            DoubleClick = template.DoubleClick;
            KeyDown = template.KeyDown;
            DragOver = template.DragOver;
            DragDrop = template.DragDrop;
            DragLeave = template.DragLeave;
        }

        /// <summary>The element's area in the grid's client coordinates, as last laid out.</summary>
        public Rectangle Bounds { get { return m_bounds; } }

        public Rectangle ClientRectangle { get { return new Rectangle(0, 0, m_bounds.Width, m_bounds.Height); } }

        public Image BackgroundImage { get; set; }

        public bool AllowDrop { get; set; }

        public virtual Borders Borders { get { return Borders.Empty; } }

        internal Rectangle DisplayRectangleOf(Rectangle oClient)
        {
            Borders oB = Borders;
            return new Rectangle(oClient.X + oB.Left, oClient.Y + oB.Top,
                Math.Max(0, oClient.Width - oB.Left - oB.Right), Math.Max(0, oClient.Height - oB.Top - oB.Bottom));
        }

        public void Invalidate()
        {
            GridControl oGrid = GridControl;
            if (oGrid != null && !m_bounds.IsEmpty) oGrid.Invalidate(m_bounds);
        }

        public Point PointToClient(Point screenPoint)
        {
            GridControl oGrid = GridControl;
            if (oGrid == null) return screenPoint;
            Point oPt = oGrid.PointToClient(screenPoint);
            return new Point(oPt.X - m_bounds.X, oPt.Y - m_bounds.Y);
        }

        /// <summary>The colour the background is filled with (a selected row's cells use the selection colour).</summary>
        internal virtual Color PaintBackColor { get { return BackColor; } }

        internal virtual Color PaintForeColor { get { return ForeColor; } }

        protected internal virtual void PaintBackground(GridPaintEventArgs e)
        {
            Color oColor = PaintBackColor;
            if (oColor.A > 0)
            {
                using (SolidBrush oBrush = new SolidBrush(oColor))
                    e.Graphics.FillRectangle(oBrush, e.ClientRectangle);
            }
            if (BackgroundImage != null)
                PaintImage(e.Graphics, BackgroundImage, e.ClientRectangle, ImageStyle.Stretch);
        }

        internal static void PaintImage(Graphics g, Image oImage, Rectangle oRect, ImageStyle oStyle)
        {
            switch (oStyle)
            {
                case ImageStyle.Tile:
                    using (TextureBrush oBrush = new TextureBrush(oImage, WrapMode.Tile))
                        g.FillRectangle(oBrush, oRect);
                    break;
                case ImageStyle.Centered:
                case ImageStyle.Clipped:
                    int x = oStyle == ImageStyle.Centered ? oRect.X + (oRect.Width - oImage.Width) / 2 : oRect.X;
                    int y = oStyle == ImageStyle.Centered ? oRect.Y + (oRect.Height - oImage.Height) / 2 : oRect.Y;
                    g.DrawImage(oImage, x, y, oImage.Width, oImage.Height);
                    break;
                case ImageStyle.Scaled:
                    float f = Math.Min(oRect.Width / (float)oImage.Width, oRect.Height / (float)oImage.Height);
                    g.DrawImage(oImage, oRect.X, oRect.Y, oImage.Width * f, oImage.Height * f);
                    break;
                default:
                    g.DrawImage(oImage, oRect);
                    break;
            }
        }

        /// <summary>Paints the content, then raises Paint so handlers draw over it.</summary>
        protected internal virtual void OnPaint(GridPaintEventArgs e)
        {
            PaintForeground(e);
            GridPaintEventHandler oHandler = Paint;
            if (oHandler != null) oHandler(this, e);
        }

        protected internal virtual void PaintForeground(GridPaintEventArgs e)
        {
        }

        /// <summary>Fills each border strip in the grid line colour.</summary>
        protected internal virtual void PaintBorders(GridPaintEventArgs e)
        {
            Borders oB = Borders;
            if (oB.Left == 0 && oB.Top == 0 && oB.Right == 0 && oB.Bottom == 0) return;
            GridControl oGrid = GridControl;
            Color oColor = oGrid != null ? oGrid.GridLineColor : SystemColors.Control;
            Rectangle r = e.ClientRectangle;
            using (SolidBrush oBrush = new SolidBrush(oColor))
            {
                if (oB.Left > 0) e.Graphics.FillRectangle(oBrush, r.Left, r.Top, oB.Left, r.Height);
                if (oB.Top > 0) e.Graphics.FillRectangle(oBrush, r.Left, r.Top, r.Width, oB.Top);
                if (oB.Right > 0) e.Graphics.FillRectangle(oBrush, r.Right - oB.Right, r.Top, oB.Right, r.Height);
                if (oB.Bottom > 0) e.Graphics.FillRectangle(oBrush, r.Left, r.Bottom - oB.Bottom, r.Width, oB.Bottom);
            }
        }

        protected internal virtual void OnMouseEnter(EventArgs e)
        {
            EventHandler oHandler = MouseEnter;
            if (oHandler != null) oHandler(this, e);
        }

        protected internal virtual void OnMouseLeave(EventArgs e)
        {
            EventHandler oHandler = MouseLeave;
            if (oHandler != null) oHandler(this, e);
        }

        internal const int PHASE_BACKGROUND = 0, PHASE_PAINT = 1, PHASE_BORDERS = 2;

        /// <summary>Runs one painting step with the graphics moved and clipped to the element.</summary>
        internal void RenderPhase(Graphics g, int iPhase, Rectangle oClip)
        {
            if (m_bounds.Width <= 0 || m_bounds.Height <= 0) return;
            Rectangle oVisible = Rectangle.Intersect(m_bounds, oClip);
            if (oVisible.IsEmpty) return;
            GraphicsState oState = g.Save();
            try
            {
                g.SetClip(oVisible, CombineMode.Intersect);
                g.TranslateTransform(m_bounds.X, m_bounds.Y);
                Rectangle oClient = ClientRectangle;
                GridPaintEventArgs e = new GridPaintEventArgs(g, oClient, DisplayRectangleOf(oClient), m_bounds.Location);
                if (iPhase == PHASE_BACKGROUND) PaintBackground(e);
                else if (iPhase == PHASE_PAINT) OnPaint(e);
                else PaintBorders(e);
            }
            finally
            {
                g.Restore(oState);
            }
        }

        internal void Render(Graphics g, Rectangle oClip)
        {
            RenderPhase(g, PHASE_BACKGROUND, oClip);
            RenderPhase(g, PHASE_PAINT, oClip);
            RenderPhase(g, PHASE_BORDERS, oClip);
        }

        internal MouseEventArgs ToElement(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X - m_bounds.X, e.Y - m_bounds.Y, e.Delta);
        }

        internal void RaiseMouseDown(MouseEventArgs e) { MouseEventHandler h = MouseDown; if (h != null) h(this, ToElement(e)); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseEventHandler h = MouseUp; if (h != null) h(this, ToElement(e)); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseEventHandler h = MouseMove; if (h != null) h(this, ToElement(e)); }
        internal void RaiseClick() { EventHandler h = Click; if (h != null) h(this, EventArgs.Empty); }
        internal void RaiseDoubleClick() { EventHandler h = DoubleClick; if (h != null) h(this, EventArgs.Empty); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyEventHandler h = KeyDown; if (h != null) h(this, e); }
        internal void RaiseDragOver(DragEventArgs e) { DragEventHandler h = DragOver; if (h != null) h(this, e); }
        internal void RaiseDragDrop(DragEventArgs e) { DragEventHandler h = DragDrop; if (h != null) h(this, e); }
        internal void RaiseDragLeave() { EventHandler h = DragLeave; if (h != null) h(this, EventArgs.Empty); }
    }
}
