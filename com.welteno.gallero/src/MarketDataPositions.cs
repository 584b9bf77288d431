/*
 * Maps every named market-data field, from prices and sizes to dates, to a fixed integer index
 * running without gaps from 0 to 141, so a record holding all of them needs 142 slots. The values
 * are const, so the compiler copies them into each caller; changing or inserting one takes effect
 * only in code rebuilt against this class. The class carries no instance fields, so marking it
 * Serializable adds no data to a serialized object. Each name must keep a unique value, since two
 * names on one index would share the same slot.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]public class MarketDataPositions
    {
        public const int EXCHANGE               = 0;
        public const int SYMBOL                 = 1;
        public const int EXPIRY_DATE            = 2;
        public const int TOKEN                  = 3;
        public const int BID_PRICE              = 4;
        public const int BID_SIZE               = 5;
        public const int ASK_PRICE              = 6;
        public const int ASK_SIZE               = 7;
        public const int LAST_TRADE_PRICE       = 8;
        public const int LAST_TRADE_SIZE        = 9;
        public const int OPEN_PRICE             = 10;
        public const int HIGH_PRICE             = 11;
        public const int LOW_PRICE              = 12;
        public const int CLOSE_PRICE            = 13;
        public const int TOTAL_TRADED_VOLUME    = 14;
        public const int NET_CHANGE             = 15;
        public const int CONTRACT_STATUS        = 16;
        public const int POSITION               = 17;
        public const int TIMESTAMP              = 18;
        public const int BID_TICK               = 19;
        public const int LAST_TRADE_TICK        = 20;

        /// <summary>
        /// MRKT_DEPTH_LIST stands alone at 21 inside the unbroken sequence; because every value is
        /// written out by hand, removing an entry leaves a gap rather than shifting later indexes
        /// down.
        /// </summary>
        public const int MRKT_DEPTH_LIST        = 21;

        public const int TICK_NUMERATOR         = 22;
        public const int TICK_DENOMINATOR       = 23;
        public const int TRADE_TICK             = 24;
        public const int TICK_VALUE             = 25;
        public const int FORMAT_CODE            = 26;

        public const int PRODUCT_CODE           = 27;
        public const int PRODUCT_TYPE           = 28;
        public const int INSTRUMENT_TYPE        = 29;
        public const int TICK_SIZE              = 30;
        public const int CONTRACT_CURRENCY      = 31;
        public const int SYMBOL_NAME            = 32;
        public const int ASK_TICK               = 33;

        /// <summary>
        /// Each DIFF_ index from 34 to 39 has a PREV_DIFF_ twin exactly six higher, 40 to 45, in
        /// the same order; for example DIFF_ASK_QTY 37 pairs with PREV_DIFF_ASK_QTY 43.
        /// </summary>
        public const int DIFF_BID_PRICE         = 34;
        public const int DIFF_BID_QTY           = 35;
        public const int DIFF_ASK_PRICE         = 36;
        public const int DIFF_ASK_QTY           = 37;
        public const int DIFF_LTP               = 38;
        public const int DIFF_LTQ               = 39;
        public const int PREV_DIFF_BID_PRICE    = 40;
        public const int PREV_DIFF_BID_QTY      = 41;
        public const int PREV_DIFF_ASK_PRICE    = 42;
        public const int PREV_DIFF_ASK_QTY      = 43;
        public const int PREV_DIFF_LTP          = 44;
        public const int PREV_DIFF_LTQ          = 45;

        public const int BEST_BUY_LIST          = 46;
        public const int BEST_SELL_LIST         = 47;
        public const int TRADE_TYPE             = 48;
        public const int OPEN_VOLUME            = 49;
        public const int SETTLEMENT_PRICE       = 50;
        public const int SETTLEMENT_PRC_TYPE    = 51;
        public const int FPRICE_TO_QPRICE       = 52;
        public const int QPRICE_TO_FPRICE       = 53;
        public const int MIN_FPRICE_CHANGE      = 54;
        public const int MIN_QPRICE_CHANGE      = 55;
        public const int MIN_QPRICE_CHANGE_VALUE = 56;
        /// <summary>
        /// QFORMAT at 58 and FFORMAT at 59 follow PRICE_DISPLAY_FORMAT, while LFORMAT sits much
        /// later at 111.
        /// </summary>
        public const int PRICE_DISPLAY_FORMAT   = 57;
        public const int QFORMAT                = 58;
        public const int FFORMAT                = 59;
        public const int TICK_TYPE              = 60;
        public const int PERCENT_CHANGE         = 61;
        public const int MARKET_MODE            = 62;
        public const int OPEN_INTEREST          = 63;
        public const int VWAP                   = 64;
        /// <summary>
        /// EXPIRY_DATE_ORG at 65 is separate from EXPIRY_DATE at 2 and EXPIRY_DATE2 at 116, just as
        /// SETTLEMENT_DATE at 85 is separate from SETTLEMENT_DATE_ORG at 101; each name has its own
        /// slot.
        /// </summary>
        public const int EXPIRY_DATE_ORG        = 65;
        public const int STRIKE_FPRICE_TO_QPRICE = 66;
        public const int EXCHANGE_SYMBOL        = 67;
        public const int SINGLE_POINT_VALUE     = 68;
        public const int MIN_LOT_SIZE           = 69;
        public const int FRA_PRICING_FLAG       = 70;
        public const int BID_COUNT              = 71;
        public const int ASK_COUNT              = 72;
        public const int VOL_DISP_CODE          = 73;
        public const int PRICE_DECIMALS         = 74;
        public const int SESSION_GROUP          = 75;
        public const int EXPIRY_TIME            = 76;
        public const int STRIKE_PRICE           = 77;
        public const int PUT_CALL_INDICATOR     = 78;
        public const int PROJECTED_SETTLEMENT   = 79;
        public const int PRELIMINARY_SETTLEMENT = 80;
        public const int UNDERLYING_SYMBOL      = 81;
        public const int REAL_SYMBOL            = 82;
        /// <summary>
        /// REAL_SYMBOL, REAL_EXCHANGE and REAL_TOKEN take 82 to 84, apart from SYMBOL at 1,
        /// EXCHANGE at 0 and TOKEN at 3.
        /// </summary>
        public const int REAL_EXCHANGE          = 83;
        public const int REAL_TOKEN             = 84;
        public const int SETTLEMENT_DATE        = 85;
        public const int PREV_VOL               = 86;
        public const int TOTAL_VOL_BID          = 87;
        public const int TOTAL_VOL_ASK          = 88;
        public const int OPENING_INDICATOR      = 89;
        public const int CLOSING_INDICATOR      = 90;
        public const int PHY_QTY_PER_LOT        = 91;
        public const int OPTIONS_DELTA          = 92;
        /// <summary>
        /// The MID_ entries, 93 to 99, echo LAST_TRADE_PRICE, OPEN_PRICE, HIGH_PRICE, LOW_PRICE,
        /// CLOSE_PRICE, NET_CHANGE and PERCENT_CHANGE in name but occupy slots of their own.
        /// </summary>
        public const int MID_LAST_PRICE         = 93;
        public const int MID_OPEN_PRICE         = 94;
        public const int MID_HIGH_PRICE         = 95;
        public const int MID_LOW_PRICE          = 96;
        public const int MID_CLOSE_PRICE        = 97;
        public const int MID_NET_CHANGE         = 98;
        public const int MID_PER_CHANGE        = 99;
        public const int TICK_CHANGE           = 100;

        public const int SETTLEMENT_DATE_ORG    = 101;
        public const int TOTAL_BID_SIZE         = 102;
        public const int TOTAL_BID_NO_OF_ORDERS = 103;
        public const int TOTAL_ASK_SIZE         = 104;
        public const int TOTAL_ASK_NO_OF_ORDERS = 105;
        public const int ORD_PRIORITY_AVAILABLE = 106;
        public const int SETTLEMENT_METHOD      = 107;
        public const int MARGIN_RATE            = 108;
        public const int IS_REG_MKT             = 109;
        public const int LEAN_PRICE             = 110;
        public const int LFORMAT                = 111;
        public const int IMPLIED_VOLATILITY     = 112;
        public const int STRIKE_QPRICE_CHANGE   = 113;
        public const int STRATEGY_TYPE          = 114;
        public const int VWAP_LONG              = 115;
        public const int EXPIRY_DATE2           = 116;

        /// <summary>
        /// HIGH_PRICE_LIMIT and LOW_PRICE_LIMIT at 117 and 118 are distinct from HIGH_PRICE 11 and
        /// LOW_PRICE 12, and from PREV_HIGH_PRICE and PREV_LOW_PRICE at 120 and 121.
        /// </summary>
        public const int HIGH_PRICE_LIMIT       = 117;
        public const int LOW_PRICE_LIMIT        = 118;
        public const int USECS                  = 119;
        public const int PREV_HIGH_PRICE        = 120;
        public const int PREV_LOW_PRICE         = 121;
        public const int UNIT_OF_MEASURE        = 122;
        public const int UNIT_OF_MEASURE_QTY    = 123;
        /// <summary>
        /// The date entries from 124 to 133 come in FIRST and LAST pairs, each LAST index one above
        /// its FIRST, such as FIRST_NOTICE_DATE 124 and LAST_NOTICE_DATE 125.
        /// </summary>
        public const int FIRST_NOTICE_DATE      = 124;
        public const int LAST_NOTICE_DATE       = 125;
        public const int FIRST_TRADING_DATE     = 126;
        public const int LAST_TRADING_DATE      = 127;
        public const int FIRST_DELIVERY_DATE    = 128;
        public const int LAST_DELIVERY_DATE     = 129;
        public const int FIRST_POSITION_DATE    = 130;
        public const int LAST_POSITION_DATE     = 131;
        public const int FIRST_HOLDINGS_DATE    = 132;

        public const int LAST_HOLDINGS_DATE     = 133;

        public const int SESSION_TYPE           = 134;
        public const int CONSOLIDATED_VOLUME    = 135;
        public const int TRADING_VENUE          = 136;

        public const int ADJ_CLOSE_PRICE        = 137;
        public const int CON_TRADE_SIZE         = 138;
        public const int OFFICIAL_OPEN_PRICE    = 139;
        public const int OFFICIAL_CLOSE_TRADE_PRICE = 140;
        /// <summary>
        /// OFFICIAL_CLOSE_DATE holds the highest index, 141; a new entry placed after it would take
        /// 142 to keep the sequence unbroken.
        /// </summary>
        public const int OFFICIAL_CLOSE_DATE    = 141;
    }
}
