namespace com.welteno.gallero
{
    /// <summary>
    /// A bracket target or stop the order book shows at a price: its level and how much of its
    /// original quantity has been released.
    /// </summary>
    public class BracketOrder
    {
        public int iOriginalQty;
        public int iQtyReleased = 0;
        public int iLevel = -1;
    }
}
