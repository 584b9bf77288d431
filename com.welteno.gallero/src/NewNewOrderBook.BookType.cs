namespace com.welteno.gallero
{
    public partial class NewNewOrderBook
    {
        /// <summary>
        /// Which book the order book shows: explicit orders only, implied only, both, or the new
        /// combined book.
        /// </summary>
        public enum BookType
        {
            NewBook,
            Both,
            ExplicitOnly,
            ImplicitOnly
        }
    }
}
