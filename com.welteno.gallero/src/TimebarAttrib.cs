namespace com.welteno.gallero
{
    /// <summary>
    /// Key fields of a broadcast subscription (message field ids): the symbol and its exchange.
    /// </summary>
    public static class TimebarAttrib
    {
        public const int CQG_SEARCH_SYMBOL = MnmIds.MNM_SYMBOL;
        public const int CQG_EXCHANGE = MnmIds.MNM_EXCHANGE;
    }
}
