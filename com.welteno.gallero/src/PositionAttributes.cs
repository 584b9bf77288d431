namespace com.welteno.gallero
{
    /// <summary>
    /// Slots of a position record (PositionRecord, filled through PositionStore's field maps and
    /// RmsWatcher) that PerformanceAnalysis names; its grid columns carry the same numbers.
    /// </summary>
    public static class PositionAttributes
    {
        public const int pdSymbol = 0;
        public const int pdSymbolName = 0;
        public const int pdExchange = 2;
        public const int pdAccOpenFillPrice = 4;
        public const int pdNetQty = 9;
        public const int pdOpenPositionProfit = 10;
        public const int pdLocalSymbol = 27;
        public const int pdAccountType = 32;
        public const int pdPendingCode = 33;
        public const int pdProductCode = 35;
        public const int pdAccount = 36;
        public const int pdAvgOpenFillPrice = 43;
        public const int pdImpActiveCode = 57;
    }
}
