using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// One OCO link drawn in the order book: the rows it joins (row index to order type), how many
    /// of its orders are buys and sells, and its horizontal offset.
    /// </summary>
    public class LinkedOrder
    {
        public SortedList<int, int> Orders = new SortedList<int, int>();
        public int iBuyCount;
        public int iSellCount;
        public int iOffset;
    }
}
