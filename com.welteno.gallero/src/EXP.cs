using com.welteno.gallero;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Slots of a market record (MarketDataPositions) that the binary contracts board's columns
    /// show; each column's Tag holds one as an int.
    /// </summary>
    public enum EXP
    {
        USYM = MarketDataPositions.SYMBOL,
        EXCH = MarketDataPositions.EXCHANGE,
        PRODUCT = MarketDataPositions.PRODUCT_CODE,
        UNDDESC = MarketDataPositions.SYMBOL_NAME,
        MATDATE = MarketDataPositions.EXPIRY_DATE,
        EXPDATE = MarketDataPositions.EXPIRY_DATE2,
        EXPTIME = MarketDataPositions.EXPIRY_TIME,
        NETCHNG = MarketDataPositions.NET_CHANGE,
        PERCHG = MarketDataPositions.PERCENT_CHANGE,
        BIDSIZE = MarketDataPositions.BID_SIZE,
        BIDPRC = MarketDataPositions.BID_PRICE,
        LSTTRDPRC = MarketDataPositions.LAST_TRADE_PRICE,
        LSTTRDSIZ = MarketDataPositions.LAST_TRADE_SIZE,
        ASKSIZE = MarketDataPositions.ASK_SIZE,
        ASKPRC = MarketDataPositions.ASK_PRICE,
        LOWPRC = MarketDataPositions.LOW_PRICE,
        HIGHPRC = MarketDataPositions.HIGH_PRICE,
        OPENPRC = MarketDataPositions.OPEN_PRICE,
        CLOSPRC = MarketDataPositions.CLOSE_PRICE,
        TOTTODYVOL = MarketDataPositions.TOTAL_TRADED_VOLUME,
        TDYTRADDT = MarketDataPositions.TIMESTAMP,
        SESSION = MarketDataPositions.MARKET_MODE,
        PREVDAYVOL = MarketDataPositions.PREV_VOL,
        TOTTODYBUY = MarketDataPositions.TOTAL_VOL_BID,
        TOTTODYSEL = MarketDataPositions.TOTAL_VOL_ASK,
        SETTPRC = MarketDataPositions.SETTLEMENT_PRICE,
        OPENINT = MarketDataPositions.OPEN_INTEREST,
        ORIGSYM = MarketDataPositions.SYMBOL,
        INSTDESC = MarketDataPositions.SYMBOL_NAME
    }
}
