// Stands in for the Xceed Grid control's Borders (a small replacement written from 007's calls):
// the widths, in pixels, of the lines drawn around a grid element.
namespace Xceed.Grid
{
    public struct Borders
    {
        public static readonly Borders Empty = new Borders(0, 0, 0, 0);

        private int m_left, m_top, m_right, m_bottom;

        public Borders(int left, int top, int right, int bottom)
        {
            m_left = left;
            m_top = top;
            m_right = right;
            m_bottom = bottom;
        }

        public int Left { get { return m_left; } }
        public int Top { get { return m_top; } }
        public int Right { get { return m_right; } }
        public int Bottom { get { return m_bottom; } }
    }
}
