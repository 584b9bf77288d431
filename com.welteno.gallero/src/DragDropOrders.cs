namespace com.welteno.gallero
{
    /// <summary>
    /// What an order book drag carries: the symbol, account and price the orders were dragged from
    /// and which kind of order is moved.
    /// </summary>
    public class DragDropOrders
    {
        public string Token;
        public string AccountKey;
        public string Price;
        public DragOrderType OrderType;

        public DragDropOrders(string sToken, string sAccKey, string sPrice, DragOrderType oOrderType)
        {
            Token = sToken;
            AccountKey = sAccKey;
            Price = sPrice;
            OrderType = oOrderType;
        }
    }
}
