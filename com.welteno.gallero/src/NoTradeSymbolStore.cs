namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// No-trade symbols at FCM, IB or account level, keyed by level key plus symbol token. AppMain holds one store per level; the message code (NotifyMsg.NTS_FCM/IB/ACC) picks the main frame message that reaches it.
    /// </summary>
    [Serializable]
    public class NoTradeSymbolStore : NotifyStore<NoTradeSymbolRecord>
    {
        /// <summary>
        /// Record position (NoTradeSymbolDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 54013 }, { 1, 54014 }, { 2, 10100 }, { 3, 10101 }, { 4, 40019 } };
        /// <summary>
        /// The status part of PUB_iFieldMapRR; the update sets the key fields itself.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 4, 40019 } };

        protected override int WindowMessage(int iType)
        {
            return iType == NotifyMsg.NTS_FCM ? 1060 : (iType == NotifyMsg.NTS_IB ? 1061 : 1062);
        }
    }
}
