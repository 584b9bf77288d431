// Stands in for the Xceed Grid control's TextRow (a small replacement written from 007's calls): a
// row showing one text across the grid.
using System.Drawing;

namespace Xceed.Grid
{
    public class TextRow : Row
    {
        private string m_text;

        public TextRow()
        {
        }

        public TextRow(string text)
        {
            m_text = text;
        }

        protected TextRow(TextRow template) : base(template)
        {
            m_text = template.m_text;
        }

        protected internal override Row CreateInstance()
        {
            return new TextRow(this);
        }

        protected override bool DefaultCanBeCurrent { get { return false; } }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; Invalidate(); }
        }

        public StringFormat GetStringFormatToPaint()
        {
            StringFormat oFormat = new StringFormat(StringFormatFlags.NoWrap);
            oFormat.Trimming = StringTrimming.EllipsisCharacter;
            oFormat.Alignment = Cell.ToStringAlignment(HorizontalAlignment);
            oFormat.LineAlignment = Cell.ToStringAlignment(VerticalAlignment);
            return oFormat;
        }

        /// <summary>A rectangle in the row's coordinates moved into the grid's client coordinates.</summary>
        public Rectangle ClientRectangleToGrid(Rectangle rectangle)
        {
            rectangle.Offset(m_bounds.Location);
            return rectangle;
        }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            if (string.IsNullOrEmpty(m_text)) return;
            Rectangle r = e.DisplayRectangle;
            r.Inflate(-2, 0);
            using (StringFormat oFormat = GetStringFormatToPaint())
            using (SolidBrush oBrush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(m_text, Font, oBrush, r, oFormat);
        }
    }
}
