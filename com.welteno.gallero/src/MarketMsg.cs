namespace com.welteno.gallero
{
    /// <summary>
    /// Slots of a market record (MarketDataPositions) under the names the options board's
    /// underlying grid uses; the *_CHG slots hold the direction ("-1", "0", "1") of the last move.
    /// </summary>
    public class MarketMsg
    {
        public enum FIELDS
        {
            SYMBOL = MarketDataPositions.SYMBOL,
            // The order book opened from the board takes (symbol, token, expiry, exchange).
            EXCHANGE = MarketDataPositions.TOKEN,
            TOKEN = MarketDataPositions.EXCHANGE,
            OPEN = MarketDataPositions.SYMBOL_NAME,
            UNDERLYING = MarketDataPositions.EXPIRY_DATE,
            LTP = MarketDataPositions.LAST_TRADE_PRICE,
            TRDQTY = MarketDataPositions.LAST_TRADE_SIZE,
            LASTTRADETIME = MarketDataPositions.TIMESTAMP,
            NETCHANGE = MarketDataPositions.NET_CHANGE,
            SETTLEPRICE = MarketDataPositions.SETTLEMENT_PRICE,
            TODSETTLEPRICE = MarketDataPositions.PRELIMINARY_SETTLEMENT,
            OPENINTEREST = MarketDataPositions.OPEN_INTEREST,
            MKT_MODE = MarketDataPositions.MARKET_MODE,
            BID_PRICE = MarketDataPositions.BID_PRICE,
            BID_PRICE_CHG = MarketDataPositions.DIFF_BID_PRICE,
            BIDSIZE = MarketDataPositions.BID_SIZE,
            ASK_PRICE = MarketDataPositions.ASK_PRICE,
            ASK_PRICE_CHG = MarketDataPositions.DIFF_ASK_PRICE,
            ASKSIZE = MarketDataPositions.ASK_SIZE,
            VOLUMEATBIDPRICE = MarketDataPositions.TOTAL_VOL_BID,
            VOLUMEATBIDPRICE_CHG = MarketDataPositions.DIFF_BID_QTY,
            VOLUMEATASKPRICE = MarketDataPositions.TOTAL_VOL_ASK,
            VOLUMEATASKPRICE_CHG = MarketDataPositions.DIFF_ASK_QTY
        }
    }
}
