using System.Drawing;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// One part of an order book orders cell drawn side by side with the others: its cell, text,
    /// optional image with margins, measured size and the hit rectangle found while painting.
    /// </summary>
    public class ToPaint
    {
        public Cell oCell;
        public string sText;
        public SizeF oSize;
        public float fWidth;
        public Image oImage;
        public int iMLeft;
        public int iMRight;
        public float fLeft;
        public float fRight;
        public Rectangle oRect;
    }
}
