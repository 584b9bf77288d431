using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// One trade bar button: its id, caption and colour, and for priced buttons the book field it
    /// prices off ("Bid", "Ask" or "Last") with a tick offset, plus the price last worked out for
    /// it (dPrice for comparison, sPrice in tick format).
    /// </summary>
    public struct ButtonInfo
    {
        public string ButtonId;
        public string Text;
        public Color EnabledColor;
        public string Field;
        public int Ticks;
        public double dPrice;
        public string sPrice;

        /// <summary>
        /// Forgets the price; true when there was one, so the button needs redrawing.
        /// </summary>
        public bool ClearPrice()
        {
            if (sPrice == null && dPrice == 0)
            {
                return false;
            }
            dPrice = 0;
            sPrice = null;
            return true;
        }
    }
}
