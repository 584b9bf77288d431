/*
 * Defines a fixed table of named integer codes, plus four string forms of some of them, as
 * compile-time constants on a class that outside code cannot instantiate. Nothing here runs: other
 * code reads each value as MnmIds.NAME. Because the fields are const, the C# compiler copies each
 * value into every assembly that uses it, so a changed value reaches those callers only after they
 * are rebuilt. Related names often sit on neighbouring numbers, but declaration order does not
 * follow numeric order, and several names share one value.
 */
namespace com.welteno.gallero {
    /// <summary>
    /// Only static const members exist, so the class holds no state and offers no reverse lookup
    /// from a number to its name. A map built from these fields, for example by reflection into a
    /// Dictionary&lt;int,string&gt; using Add, throws ArgumentException at the second name of a
    /// shared value such as 54211.
    /// </summary>
    public class MnmIds {
        /// <summary>
        /// These four strings hold the decimal text of MNM_BID_PRICE (22), MNM_ASK_PRICE (25),
        /// MNM_TRADE_PRICE (6) and MNM_LEAN_PRICE (54909), so 22.ToString() equals MNM_S_BID_PRICE.
        /// Nothing in the code ties a string to its int, so editing one leaves the other unchanged.
        /// As const strings they can serve as switch labels or dictionary keys over text without
        /// parsing.
        /// </summary>
        public const string MNM_S_BID_PRICE = "22";
        public const string MNM_S_ASK_PRICE = "25";
        public const string MNM_S_TRADE_PRICE = "6";
        public const string MNM_S_LEAN_PRICE = "54909";
        /// <summary>
        /// 54211 is also the value of MNM_MESSAGE_ID, declared further down. Both names compile to
        /// the same number, so an equality test cannot tell them apart, and a switch that lists
        /// both as case labels fails to compile with a duplicate-label error.
        /// </summary>
        public const int MNM_APP_MESSAGE_ID = 54211;
        public const int MNM_USER = 31003;
        public const int MNM_PASSWORD = 30004;
        public const int MNM_VERSION = 31804;
        public const int MNM_REPLY_TEXT = 54033;
        public const int MNM_REQUEST_STATUS = 54218;
        public const int MNM_DEVICE_NAME = 10000;
        public const int MNM_FIRST_NAME = 54216;
        public const int MNM_LAST_NAME = 54217;
        /// <summary>
        /// 54015 is shared with MNM_SOURCE_CURRENCY. An incoming 54015 matches both names, so a
        /// name-for-value table keeps only one of them.
        /// </summary>
        public const int MNM_USR_LAST_LOGIN_TIME = 54015;
        public const int MNM_USR_MAX_COUNT = 54020;
        public const int MNM_UNIQUE_NAME = 30003;
        public const int MNM_ORDER_GENERATION_TYPE = 54205;
        public const int MNM_MAX_MARKET_QUAN = 10104;
        public const int MNM_TRANSACTION_TYPE = 12003;
        public const int MNM_POSITION_DISPOSITION = 10333;
        public const int MNM_IB_ID = 54014;
        public const int MNM_GUI_ORDER_ID = 54158;
        public const int MNM_GIVEUP_INDICATOR = 54223;
        public const int MNM_FCM_ID = 54013;
        public const int MNM_EXCHANGE_SYMBOL = 10114;
        public const int MNM_EXCHANGE = 10101;
        public const int MNM_ACCOUNT_ID = 54008;
        public const int MNM_ACCOUNT_TYPE = 12007;
        public const int MNM_PRICE_TO_FILL = 10306;
        public const int MNM_ORDER_MINIMUM_QTY = 49246;
        public const int MNM_QUAN_TO_FILL = 12004;
        public const int MNM_ORDER_DURATION = 12005;
        public const int MNM_STOPPED_PRICE = 10313;
        public const int MNM_PRICE_TYPE = 12008;
        public const int MNM_ORDER_VALIDITY_DATE = 49248;
        public const int MNM_TRADE_ROUTE = 12016;
        /// <summary>
        /// The 101xx run is sparse. Symbol is 10100 and exchange 10101, the market and limit
        /// quantity caps are 10104 and 10105, item count is 10112, order count 10113, exchange
        /// symbol 10114, instrument type 10116 and update type 10121. MNM_SYMBOL_NAME (3),
        /// MNM_TRADING_SYMBOL (57095) and MNM_EXCHANGE_SYMBOL are three separate codes, not one
        /// code under different names.
        /// </summary>
        public const int MNM_SYMBOL = 10100;
        public const int MNM_TRADE_EXCHANGE = 12021;
        public const int MNM_TRIGGER_VOLUME = 54222;
        public const int MNM_USER_TYPE = 54036;
        /// <summary>
        /// Values from 10300 to 10333 form a dense run whose numeric order differs from declaration
        /// order. It opens with basket 10300, wave 10301, item 10302, status 10303, unfilled size
        /// 10304 and order id 10305, moves through prices, fill data and cancel and confirm data,
        /// and ends at position disposition 10333. No name in this class uses 10315 to 10317,
        /// 10321, 10323, 10324, 10328 or 10330.
        /// </summary>
        public const int MNM_BASKET_ID = 10300;
        public const int MNM_ITEM_ID = 10302;
        public const int MNM_REVISION_TYPE = 54213;
        public const int MNM_WAVE_ID = 10301;
        public const int MNM_EXCHANGE_ORDER_ID = 49238;
        public const int MNM_STATUS = 10303;
        public const int MNM_TRADE_ROUTE_TYPE = 54034;
        public const int MNM_TOM_CORRELATION_ORDER_ID = 54025;
        /// <summary>
        /// Four sequence-number names carry four different values: 12002 here,
        /// MNM_ORIG_SEQUENCE_NUMBER 49263, MNM_COR_SEQUENCE_NUMBER 49264 and
        /// MNM_REPORTED_SEQUENCE_NUMBER 49371. MNM_SEQUENCE_ID (10130) and MNM_LAST_SEQUENCE
        /// (10133) are further codes. None of these six share a value, so the exact name chosen
        /// decides which code is sent or matched.
        /// </summary>
        public const int MNM_SEQUENCE_NUMBER = 12002;
        public const int MNM_TOM_ORIGINAL_ORDER_ID = 54259;
        public const int MNM_EXPIRY_DATE = 54232;
        public const int MNM_INSTRUMENT_TYPE = 10116;
        public const int MNM_PRODUCT_CODE = 749;
        public const int MNM_PRODUCT_TYPE = 54051;
        public const int MNM_PULL_OPTIONS = 54215;
        /// <summary>
        /// 54274 reappears later as MNM_IB_NUMBER, so the two names are the same number, and code
        /// that must tell them apart needs context beyond the value.
        /// </summary>
        public const int MNM_CBOT_USER_ID = 54274;
        public const int MNM_CME_USER_ID = 41141;
        public const int MNM_CTI_CODE = 54012;
        public const int MNM_CUSTOMER_FIRM = 54056;
        public const int MNM_CUSTOMER_REFERENCE = 54226;
        /// <summary>
        /// Three names in this class carry 54225: this one, a customer-firm constant declared
        /// later, and MNM_TICKS_MADE near the end. An incoming 54225 passes an equality test
        /// against all three, and a switch can use only one of them as a case label.
        /// </summary>
        public const int MNM_MEMBER_ID = 54225;
        public const int MNM_ORDER_REQ_TYPE = 54028;
        public const int MNM_SESSION_ID = 54131;
        public const int MNM_SUB_ACCOUNT = 54209;
        public const int MNM_APP_TIMESTAMP = 54270;
        public const int MNM_TIMESTAMP_SOURCE = 54045;
        /// <summary>
        /// 54224 is shared with the other customer-firm constant declared later. The two
        /// customer-firm names therefore sit at 54224 and 54225, exactly on top of MNM_TRADER_ID
        /// and MNM_MEMBER_ID.
        /// </summary>
        public const int MNM_TRADER_ID = 54224;
        public const int MNM_AVG_PRICE = 10322;
        public const int MNM_AVG_FILL_PRICE_BUY = 54374;
        public const int MNM_AVG_FILL_PRICE_SELL = 54375;
        public const int MNM_CANCELLED_PENDING_SIZE = 10325;
        public const int MNM_DELIVERY_INSTRUCTIONS = 12006;
        public const int MNM_FILL_SIZE = 10308;
        public const int MNM_FILL_VALUE = 10312;
        public const int MNM_MONTH_CODE = 54047;
        public const int MNM_ORDER_COUNT = 10113;
        public const int MNM_ORDER_RECEIPT_TIME = 12010;
        public const int MNM_UNFILLED_SIZE = 10304;
        public const int MNM_STOP_VALUE = 10331;
        public const int MNM_STOPPED_SIZE = 10314;
        public const int MNM_ORDER_RECEIPT_DATE = 12031;
        public const int MNM_EXECUTING_BROKER_NAME = 10347;
        public const int MNM_CONTRA_BROKER_ID = 54011;
        public const int MNM_CONTRA_TRADER = 54046;
        /// <summary>
        /// 54050 is also MNM_SESSION_GROUP. The strategy-leg variant MNM_STRATEGY_LEG_SESSION_GROUP
        /// has its own value, 54687.
        /// </summary>
        public const int MNM_PRODUCT_GROUP = 54050;
        public const int MNM_FILL_ID = 10311;
        public const int MNM_FILL_STATUS = 54055;
        public const int MNM_TRADE_TIME = 379;
        public const int MNM_FILL_TRANSACTION_TYPE = 54057;
        public const int MNM_SOURCE_USER_ID = 54247;
        public const int MNM_FILL_BUY_AMOUNT = 54043;
        public const int MNM_FILL_BUY_QTY = 54041;
        public const int MNM_FILL_SELL_AMOUNT = 54044;
        public const int MNM_FILL_SELL_QTY = 54042;
        public const int MNM_MTM_SECURITY = 54263;
        public const int MNM_RESPONSE_CODE = 32766;
        public const int MNM_ORDER_BUY_QTY = 54037;
        public const int MNM_ORDER_SELL_QTY = 54038;
        public const int MNM_BUY_QTY = 54260;
        public const int MNM_SELL_QTY = 54261;
        public const int MNM_MTM_ACCOUNT = 54262;
        /// <summary>
        /// Codes below 2000 are scattered single values, not a run: 3, 6, 11 to 14, 16, 19, 21, 22,
        /// 25, 30 to 32, 56, 60, 61, 64, 66 to 68, 70, 79, 109, 178, 266, 267, 379, 749, 1001, 1026
        /// and 1379. Of these, only 6, 22 and 25 also have string forms at the top of the class.
        /// </summary>
        public const int MNM_TRADE_PRICE = 6;
        public const int MNM_BID_PRICE = 22;
        public const int MNM_BID_SIZE = 30;
        public const int MNM_ASK_PRICE = 25;
        public const int MNM_ASK_SIZE = 31;
        public const int MNM_TRADE_SIZE = 178;
        public const int MNM_HIGH_PRICE = 12;
        public const int MNM_LOW_PRICE = 13;
        public const int MNM_TRADE_PRICE_OPEN = 54162;
        public const int MNM_TOTAL_TRADED_VOLUME = 54145;
        public const int MNM_NET_CHANGE = 11;
        public const int MNM_ACCOUNT_NAME = 54002;
        public const int MNM_ACCOUNT_STATUS = 54003;
        public const int MNM_TRIGGER_PRICE = 49247;
        public const int MNM_ORDER_DISCLOSED_QTY = 54289;
        /// <summary>
        /// The pair MNM_SECONDS_SINCE_BOE and MNM_USECS takes adjacent values, 50100 and 50101.
        /// Other 501xx names are spread out: last fill SSBOE 50106, email 50110, time since last
        /// signal 50126, algorithm 50142 and algorithm value 50166.
        /// </summary>
        public const int MNM_USECS = 50101;
        public const int MNM_REPORT_TYPE = 20001;
        public const int MNM_EXECUTING_BROKER = 10332;
        public const int MNM_ORDER_ID = 10305;
        /// <summary>
        /// For fills the size, time and date codes run consecutively: size 10308, time 10309, date
        /// 10310. Cancels use 10318, 10319 and 10320, and modifications use 49267, 49268 and 49269.
        /// In each trio the time code is one below the date code and one above the size code.
        /// </summary>
        public const int MNM_FILL_DATE = 10310;
        public const int MNM_FILL_TIME = 10309;
        public const int MNM_TRNSCTN_TRNSMSSN_METHOD = 12011;
        public const int MNM_IB_NUMBER = 54274;
        public const int MNM_IB_NAME = 54275;
        /// <summary>
        /// 54276 is shared with MNM_ITM_KEY, declared later. The IB number and IB name just above
        /// use 54274 and 54275.
        /// </summary>
        public const int MNM_IB_ACCOUNT_NUMBER = 54276;
        public const int MNM_FIRM_ID_NAME = 28562;
        public const int MNM_FIRM_ID = 28561;
        /// <summary>
        /// 54281 is given to both this name and MNM_ACCOUNT_TYPE_NUMBER, declared shortly after.
        /// MNM_ACCOUNT_TYPE_CODE is 54279, and the older MNM_ACCOUNT_TYPE (12007) and
        /// MNM_ACCOUNT_TYPE_NAME (12009) are further distinct codes.
        /// </summary>
        public const int MNM_ORIGIN_CODE = 54281;
        public const int MNM_FEE_BILLING = 54257;
        public const int MNM_ACCOUNT_TYPE_NUMBER = 54281;
        public const int MNM_ACCOUNT_TYPE_CODE = 54279;
        public const int MNM_USER_TARGET = 54220;
        public const int MNM_USER_TYPE_TARGET = 54243;
        public const int MNM_EMAIL_ADDR = 50110;
        public const int MNM_USR_NEW_PASSWORD = 54022;
        public const int MNM_USR_OLD_PASSWORD = 54023;
        public const int MNM_ACCOUNT_ACCESS_TYPE = 54000;
        public const int MNM_SYMBOL_NAME = 3;
        public const int MNM_CONTRACT_CURRENCY = 54140;
        public const int MNM_TICK_DISPLAY_FORMAT_TYPE = 54142;
        /// <summary>
        /// The denominator, 54238, sits directly above the numerator, 54237. The single-value
        /// MNM_TICK_SIZE is 54231 and MNM_TICK_INCREMENT_VALUE is 54143, so the fractional pair and
        /// the plain tick size are separate codes.
        /// </summary>
        public const int MNM_TICK_SIZE_DENOMINATOR = 54238;
        public const int MNM_TICK_SIZE_NUMERATOR = 54237;
        public const int MNM_TICK_SIZE = 54231;
        public const int MNM_TICK_INCREMENT_VALUE = 54143;
        public const int MNM_BUY_LIMIT = 54009;
        public const int MNM_LOSS_LIMIT = 54019;
        public const int MNM_SELL_LIMIT = 54035;
        public const int MNM_MAX_LIMIT_QUAN = 10105;
        public const int MNM_REQUEST_TYPE = 54288;
        public const int MNM_TEXT = 20008;
        public const int MNM_FILL_PRICE = 10307;
        public const int MNM_SOURCE_TIME_STAMP = 54221;
        /// <summary>
        /// The ask trend code 54200 is one above the bid trend code 54199. It is also
        /// MNM_SETTLEMENT_PRICE_YDSP, so an incoming 54200 matches a trend name and a
        /// settlement-price name alike.
        /// </summary>
        public const int MNM_PRICE_TREND_ASK = 54200;
        public const int MNM_PRICE_TREND_BID = 54199;
        public const int MNM_TRADE_TICK = 14;
        public const int MNM_TOTAL_TRADED_DAILY_QUANTITY = 54144;
        /// <summary>
        /// The confirmation codes break the size-time-date run used for fills and cancels. Time
        /// (10326) is still one below date (10327), but MNM_CONFIRMED_SIZE is 10329, two above the
        /// date rather than one below the time.
        /// </summary>
        public const int MNM_CONFIRMED_DATE = 10327;
        public const int MNM_CONFIRMED_TIME = 10326;
        public const int MNM_MODIFIED_TIME = 49268;
        public const int MNM_CANCELLED_TIME = 10319;
        public const int MNM_CANCELLED_DATE = 10320;
        public const int MNM_SECONDS_SINCE_BOE = 50100;
        public const int MNM_TRADE_VOLUME = 32;
        public const int MNM_TRADING_DATE = 49175;
        public const int MNM_CTI_CODE_CBOT = 54341;
        public const int MNM_CTI_CODE_CME = 54340;
        public const int MNM_CUSTOMER_FIRM_CBOT = 54224;
        public const int MNM_CUSTOMER_FIRM_CME = 54225;
        public const int MNM_CANCELLED_SIZE = 10318;
        public const int MNM_CONFIRMED_SIZE = 10329;
        public const int MNM_MODIFIED_SIZE = 49267;
        public const int MNM_QUAN_RELEASE_PENDING = 12027;
        public const int MNM_MODIFIED_DATE = 49269;
        public const int MNM_MTOM_WARNING = 54295;
        public const int MNM_INDICATIVE_OPENING_VOLUME = 54087;
        public const int MNM_INDICATIVE_OPENING_PRICE = 54086;
        /// <summary>
        /// Settlement-price variants use unrelated numbers: 54133 for expiry, 54164 intraday, 54165
        /// market close, 54166 daily and 54200 for YDSP. The plain code is 70, projected is 55005
        /// and theoretical is 54527. Only the intraday, market-close and daily codes are
        /// consecutive, in the reverse of their declaration order.
        /// </summary>
        public const int MNM_SETTLEMENT_PRICE_DAILY = 54166;
        public const int MNM_SETTLEMENT_PRICE_MARKET_CLOSE = 54165;
        public const int MNM_SETTLEMENT_PRICE_EXPIRY = 54133;
        public const int MNM_SETTLEMENT_PRICE_INTRADAY = 54164;
        public const int MNM_SETTLEMENT_PRICE_YDSP = 54200;
        public const int MNM_SETTLEMENT_PRICE = 70;
        public const int MNM_LOGOUT_MESSAGE = 54342;
        public const int MNM_TRADE_TYPE = 54146;
        public const int MNM_MESSAGE_ID = 54211;
        public const int MNM_APP_MSG_TYPE = 54052;
        public const int MNM_USER_SETTINGS = 54346;
        public const int MNM_BUY_QTY_SECURITY = 54348;
        public const int MNM_SELL_QTY_SECURITY = 54349;
        public const int MNM_COMPLETION_REASON = 49273;
        public const int MNM_EXPIRATION_DATE = 67;
        public const int MNM_EXPIRATION_CCYYMM = 54322;
        public const int MNM_EXPIRATION_TIME = 54373;
        /// <summary>
        /// This code belongs to a small group between 32731 and 32766: message mark 32731, request
        /// time 32753, user message 32760, field list 32762 and response code 32766.
        /// </summary>
        public const int MNM_FIELD_LIST = 32762;
        /// <summary>
        /// The conversion and minimum-change codes run 54384 (FPRICE to QPRICE), 54385 (QPRICE to
        /// FPRICE), 54386 (minimum QPRICE change) and 54387 (minimum FPRICE change), with 54388 for
        /// the minimum QPRICE change value. The strike counterparts are 54393 and 54394 for the
        /// conversions and 54886 for the minimum change. They sit 9 and 500 above the general
        /// codes, so no single offset turns a general code into its strike code.
        /// </summary>
        public const int MNM_FPRICE_TO_QPRICE = 54384;
        public const int MNM_QPRICE_TO_FPRICE = 54385;
        public const int MNM_MIN_QPRICE_CHANGE = 54386;
        public const int MNM_MIN_FPRICE_CHANGE = 54387;
        public const int MNM_ACCOUNT_CURRENCY = 54383;
        public const int MNM_ACCOUNT_TYPE_NAME = 12009;
        public const int MNM_INDEX_FIELD = 53005;
        public const int MNM_RIC = 49999;
        public const int MNM_OPEN_PRICE = 19;
        public const int MNM_PRICE_DISPLAY_FORMAT = 54390;
        public const int MNM_USER_MSG = 32760;
        public const int MNM_TM_EXEC_FREQUENCY = 10012;
        public const int MNM_OPEN_POSITION_PNL = 56961;
        public const int MNM_OPEN_POSITION_QUANTITY = 56962;
        public const int MNM_CLOSED_POSITION_PNL = 56963;
        public const int MNM_CLOSED_POSITION_QUANTITY = 56964;
        public const int MNM_PERCENT_MAXIMUM_ALLOWABLE_LOSS = 56965;
        public const int MNM_COR_SEQUENCE_NUMBER = 49264;
        public const int MNM_CLOSE_DATE = 79;
        public const int MNM_CLOSE_TRADE_PRICE = 21;
        public const int MNM_TICK_TYPE = 54167;
        public const int MNM_PRICE_FROM = 54168;
        public const int MNM_PRICE_TO = 54169;
        public const int MNM_OP_FROM = 54170;
        public const int MNM_OP_TO = 54171;
        public const int MNM_START = 44002;
        public const int MNM_END = 44003;
        public const int MNM_NET_QUANTITY = 56967;
        /// <summary>
        /// Two four-code runs share one layout of bid price, bid size, ask price and ask size:
        /// order book at 54331 to 54334 and market depth at 54282 to 54285. In either run, size is
        /// price plus one and the ask code is the bid code plus two; for example, 54282 + 2 = 54284
        /// is the depth ask price. The depth order counts at 54401 and 54402 and the plain depth
        /// price and size at 54405 and 54406 follow no such layout.
        /// </summary>
        public const int MNM_ORDER_BOOK_BID_PRICE = 54331;
        public const int MNM_ORDER_BOOK_BID_SIZE = 54332;
        public const int MNM_ORDER_BOOK_ASK_PRICE = 54333;
        public const int MNM_ORDER_BOOK_ASK_SIZE = 54334;
        public const int MNM_MARKET_DEPTH_BID_PRICE = 54282;
        public const int MNM_MARKET_DEPTH_BID_SIZE = 54283;
        public const int MNM_MARKET_DEPTH_ASK_PRICE = 54284;
        public const int MNM_MARKET_DEPTH_ASK_SIZE = 54285;
        public const int MNM_DATE = 10615;
        public const int MNM_MINIMUM_ACCOUNT_BALANCE = 56968;
        public const int MNM_COMMISSION_FILL_RATE = 56969;
        public const int MNM_ACCOUNT_BALANCE = 56970;
        public const int MNM_PERCENT_CHANGE = 56;
        public const int MNM_CASH_ON_HAND = 56971;
        public const int MNM_GENERIC_PARAMETER = 24000;
        public const int MNM_CHECK_MIN_ACCT_BALANCE = 56972;
        public const int MNM_TRADE_CONDITION = 54377;
        public const int MNM_USER_STATUS = 56975;
        public const int MNM_MARKET_MODE = 54106;
        public const int MNM_OPEN_INTEREST = 64;
        public const int MNM_VWAP = 1379;
        public const int MNM_SOURCE_SSBOE = 50400;
        public const int MNM_ALGORITHM = 50142;
        public const int MNM_NET_OPEN_VALUE_LIMIT = 56988;
        public const int MNM_NET_OPEN_VALUE = 56989;
        public const int MNM_MIN_UNUSED_MARGIN_BALANCE = 56976;
        /// <summary>
        /// 56977 is also MNM_MARGIN_BALANCE, declared later. The minimum counterpart just above,
        /// 56976, has no second name.
        /// </summary>
        public const int MNM_UNUSED_MARGIN_BALANCE = 56977;
        public const int MNM_EXCESS_BUY_MARGIN = 56991;
        public const int MNM_EXCESS_SELL_MARGIN = 56992;
        public const int MNM_UNDERLYING_SYMBOL = 1026;
        public const int MNM_UNDERLYING_EXCHANGE = 54080;
        public const int MNM_PUT_CALL_INDICATOR = 109;
        public const int MNM_STRIKE_PRICE = 66;
        public const int MNM_KEY_OF_INTEREST = 20103;
        public const int MNM_FIELDS_OF_INTEREST = 20003;
        public const int MNM_REQUEST_TIME = 32753;
        /// <summary>
        /// Five events each get a consecutive triple of SSBOE, USECS and OUTPUT_BUFFER_BYTES_BEHIND
        /// codes, starting at 54304 + 3k for k from 0 to 4; for example, k = 2 gives 54310, the
        /// RP_RCVD SSBOE code. Within a triple, (value - 54304) mod 3 gives the position, so 54315
        /// leaves 2 and is a bytes-behind code. The two round-trip codes follow at 54319 and 54320.
        /// </summary>
        public const int MNM_OMNETRADE_CLIENT_EXCH_CONF_RCVD_SSBOE = 54304;
        public const int MNM_OMNETRADE_CLIENT_EXCH_CONF_RCVD_USECS = 54305;
        public const int MNM_OMNETRADE_CLIENT_EXCH_CONF_RCVD_OUTPUT_BUFFER_BYTES_BEHIND = 54306;
        public const int MNM_OMNETRADE_CLIENT_RQ_SENT_SSBOE = 54307;
        public const int MNM_OMNETRADE_CLIENT_RQ_SENT_USECS = 54308;
        public const int MNM_OMNETRADE_CLIENT_RQ_SENT_OUTPUT_BUFFER_BYTES_BEHIND = 54309;
        public const int MNM_OMNETRADE_CLIENT_RP_RCVD_SSBOE = 54310;
        public const int MNM_OMNETRADE_CLIENT_RP_RCVD_USECS = 54311;
        public const int MNM_OMNETRADE_CLIENT_RP_RCVD_OUTPUT_BUFFER_BYTES_BEHIND = 54312;
        public const int MNM_OMNE_GATEWAY_RQ_RCVD_FROM_CLIENT_SSBOE = 54313;
        public const int MNM_OMNE_GATEWAY_RQ_RCVD_FROM_CLIENT_USECS = 54314;
        public const int MNM_OMNE_GATEWAY_RQ_RCVD_FROM_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54315;
        public const int MNM_OMNE_GATEWAY_RP_SENT_TO_CLIENT_SSBOE = 54316;
        public const int MNM_OMNE_GATEWAY_RP_SENT_TO_CLIENT_USECS = 54317;
        public const int MNM_OMNE_GATEWAY_RP_SENT_TO_CLIENT_OUTPUT_BUFFER_BYTES_BEHIND = 54318;
        public const int MNM_OMNETRADE_CLIENT_RTT_FOR_RQ = 54319;
        public const int MNM_OMNETRADE_CLIENT_RTT_TO_EXCH = 54320;
        public const int MNM_STRIKE_FPRICE_TO_QPRICE = 54393;
        public const int MNM_STRIKE_QPRICE_TO_FPRICE = 54394;
        public const int MNM_TRIGGER_SYMBOL = 54451;
        public const int MNM_TRIGGER_EXCHANGE = 54452;
        public const int MNM_TRIGGER_CONDITION = 54453;
        public const int MNM_COMPARE_FIELD = 54454;
        public const int MNM_SINGLE_POINT_VALUE = 54389;
        public const int MNM_STRATEGY_LEG_SYMBOL = 54326;
        public const int MNM_STRATEGY_TYPE = 54139;
        public const int MNM_SPREAD_RATIO_COMPONENT = 54156;
        public const int MNM_FILL_TYPE = 54054;
        public const int MNM_MIN_LOT_SIZE = 54391;
        public const int MNM_FRACTIONAL_PRICING_FLAG = 54396;
        public const int MNM_OMNETRADE_CLIENT_USER_MSG = 54347;
        public const int MNM_SPREAD_RATIO = 54138;
        public const int MNM_MODIFY_PENDING_SIZE = 49243;
        /// <summary>
        /// Market-depth order counts take 54401 and 54402, and the top-of-book counts take 54403
        /// and 54404, bid before ask in both. The implicit depth sizes are not adjacent (54412 and
        /// 54415), while the top-level implicit sizes 54867 and 54868 are.
        /// </summary>
        public const int MNM_MARKET_DEPTH_BID_NO_OF_ORDERS = 54401;
        public const int MNM_MARKET_DEPTH_ASK_NO_OF_ORDERS = 54402;
        public const int MNM_BID_NO_OF_ORDERS = 54403;
        public const int MNM_ASK_NO_OF_ORDERS = 54404;
        public const int MNM_AVG_OPEN_FILL_PRICE = 54434;
        public const int MNM_STRATEGY_SYMBOL = 54300;
        /// <summary>
        /// Strategy symbol (54300) and strategy exchange (54466) are not neighbours, unlike the
        /// trigger pair 54451/54452 where the exchange is the symbol plus one. 54466 is also
        /// MNM_STOP_QUANTITY_RELEASED, declared later.
        /// </summary>
        public const int MNM_STRATEGY_EXCHANGE = 54466;
        public const int MNM_PRICING_EXCHANGE = 12000;
        public const int MNM_COMPONENT_MULTIPLIER = 10027;
        public const int MNM_VOLUME_DISPLAY_CODE = 54397;
        public const int MNM_ORDER_OPERATION_ID = 54481;
        public const int MNM_ORDER_OPERATION_TYPE = 54482;
        public const int MNM_ORIGIN = 54120;
        public const int MNM_TEMPLATE_ID = 54467;
        public const int MNM_LEVEL = 54244;
        /// <summary>
        /// Target and stop codes interleave from 54456 to 54459: target ticks, target quantity,
        /// stop ticks, stop quantity. Target quantity released follows at 54460, but its stop
        /// counterpart is 54466, because 54461 belongs to MNM_STRATEGY_LEG_EXCHANGE_SYMBOL.
        /// </summary>
        public const int MNM_TARGET_TICKS = 54456;
        public const int MNM_TARGET_QUANTITY = 54457;
        public const int MNM_STOP_TICKS = 54458;
        public const int MNM_STOP_QUANTITY = 54459;
        public const int MNM_ORDER_TYPE = 54486;
        public const int MNM_ORDER_QTY_CONDITION = 54271;
        /// <summary>
        /// Most SSBOE/USECS pairs in this class use adjacent numbers, but this one is split: SSBOE
        /// is 54487 and MNM_ORDER_RELEASE_USECS is 54549. Adding 1 to 54487 gives 54488, which is
        /// MNM_TTC_SECS, not the USECS code.
        /// </summary>
        public const int MNM_ORDER_RELEASE_SSBOE = 54487;
        public const int MNM_UPDATE_TYPE = 10121;
        public const int MNM_DISPLAYED_PRICE_DECIMALS = 54376;
        public const int MNM_ORDER_ORIGINATOR_USER_ID = 54494;
        public const int MNM_ORDER_ORIGINATOR_APP_NAME = 54495;
        public const int MNM_ORDER_ORIGINATOR_APP_VERSION = 54496;
        public const int MNM_LIBRARY_NAME = 30007;
        public const int MNM_LIB_VERSION = 31805;
        /// <summary>
        /// These two take 57550 and 57551. They are separate from the bar bid and ask volume codes
        /// (19117, 19118, 19213, 19214) and from MNM_VOLUME_BOUGHT 54715 and MNM_VOLUME_SOLD 54716.
        /// </summary>
        public const int MNM_TRADE_VOLUME_AT_BID_PRICE = 57550;
        public const int MNM_TRADE_VOLUME_AT_ASK_PRICE = 57551;
        public const int MNM_SESSION_GROUP = 54050;
        public const int MNM_USER_READ_ONLY = 53177;
        public const int MNM_TRADING_VENUE = 54569;
        public const int MNM_ORDER_ELAPSED_TIME = 56958;
        public const int MNM_ORIGINAL_ORDER_RECEIVED_SSBOE = 56956;
        public const int MNM_ORIGINAL_ORDER_RECEIVED_USECS = 56957;
        public const int MNM_MAX_SHOW_QTY = 54190;
        public const int MNM_DISPLAY_INDICATOR = 54571;
        public const int MNM_TRADE_LIQUIDITY_INDICATOR = 54572;
        public const int MNM_EXCH_FEE = 54570;
        public const int MNM_TOTAL_EXCH_FEE = 54591;
        public const int MNM_TTC_SECS = 54488;
        /// <summary>
        /// Buying-power codes run unbroken from 57013 to 57019: reserved, used and available first,
        /// then factor and threshold, then the buy-long and sell-short multipliers. Just below are
        /// the margin rates at 57003 and 57004, and the limits flag, buy and sell exposures and
        /// end-of-day cash at 57006 to 57009.
        /// </summary>
        public const int MNM_RESERVED_BUYING_POWER = 57013;
        public const int MNM_USED_BUYING_POWER = 57014;
        public const int MNM_AVAILABLE_BUYING_POWER = 57015;
        public const int MNM_SOURCE_CURRENCY = 54015;
        public const int MNM_TARGET_CURRENCY = 54016;
        public const int MNM_SYMBOL_CURRENCY = 54382;
        public const int MNM_ORDER_RELEASE_USECS = 54549;
        public const int MNM_TRANSIT_TIME = 54588;
        public const int MNM_ORDER_RELEASE_COMMAND = 54490;
        public const int MNM_INTERVAL = 54500;
        /// <summary>
        /// This SSBOE and its USECS partner are adjacent, 53156 and 53157, so the USECS code here
        /// is the SSBOE code plus one.
        /// </summary>
        public const int MNM_TRIGGER_PULLED_SSBOE = 53156;
        public const int MNM_TRIGGER_PULLED_USECS = 53157;
        public const int MNM_BROKER_DEALER = 54612;
        public const int MNM_TOTAL_AVAILABLE_QTY = 54613;
        public const int MNM_TOTAL_USED_QTY = 54614;
        public const int MNM_SHORT_LIST_INDICATOR = 10353;
        public const int MNM_MAX_PULSE_ORDER_LIMIT = 53183;
        public const int MNM_BUY_MARGIN_RATE = 57003;
        public const int MNM_SELL_MARGIN_RATE = 57004;
        /// <summary>
        /// Commission and fee codes fill 57027 to 57049, leaving out only 57039. The two equity
        /// template ids (57027, 57028) sit just below the general template id 57029. Fee and
        /// share-count names run from 57030 to 57038. Broker commissions take 57040 and 57041, the
        /// TOTAL_ and AVG_ names take 57042 to 57047, and single-ticket commission (57048) and
        /// executing venue (57049) end the run.
        /// </summary>
        public const int MNM_COMMISSION_TEMPLATE_ID = 57029;
        public const int MNM_ORDER_FEE = 57030;
        public const int MNM_PER_SHARE_FEE = 57031;
        public const int MNM_MIN_SHARES = 57032;
        public const int MNM_MAX_SHARES = 57033;
        public const int MNM_MINIMUM_TICKET_FEE = 57034;
        public const int MNM_SEC_FEE = 57035;
        public const int MNM_NSCC_DTC_FEE = 57036;
        public const int MNM_EXTRA_COMMISSION_PER_SHARE = 57037;
        public const int MNM_EXTRA_COMMISSION_PER_ORDER = 57038;
        public const int MNM_BROKER_DEALER_COMMISSION = 57040;
        public const int MNM_EXTRA_BROKER_COMMISSION = 57041;
        public const int MNM_TOTAL_SEC_FEE = 57042;
        public const int MNM_TOTAL_NSCC_DTC_FEE = 57043;
        public const int MNM_TOTAL_COMMISSION = 57044;
        public const int MNM_TOTAL_FILL_SIZE_FOR_COMMISSION = 57045;
        public const int MNM_AVG_FILL_PRICE_FOR_COMMISSION = 57046;
        public const int MNM_TOTAL_EXCH_FEE_FOR_COMMISSION = 57047;
        public const int MNM_BUYING_POWER_FACTOR = 57016;
        public const int MNM_BUYING_POWER_THRESHOLD = 57017;
        public const int MNM_BUY_LONG_MULTIPLIER = 57018;
        public const int MNM_SELL_SHORT_MULTIPLIER = 57019;
        public const int MNM_SINGLE_TICKET_COMMISSION = 57048;
        public const int MNM_MARGIN_BALANCE = 56977;
        public const int MNM_IB_LIMITS_FLAG = 57006;
        public const int MNM_TOTAL_BUY_EXPOSURE = 57007;
        public const int MNM_TOTAL_SELL_EXPOSURE = 57008;
        public const int MNM_ITM_KEY = 54276;
        public const int MNM_START_INDEX = 53002;
        public const int MNM_FINISH_INDEX = 53003;
        public const int MNM_CLEARING_FIRM_LIMITS_FLAG = 53185;
        public const int MNM_CLEARING_FIRM_ID = 53184;
        public const int MNM_CASH_ON_HAND_EOD = 57009;
        public const int MNM_EXECUTING_VENUE = 57049;
        public const int MNM_ENTITLEMENT_FLAG = 53400;
        public const int MNM_PROJECTED_SETTLEMENT_PRICE = 55005;
        public const int MNM_THEORETICAL_SETTLEMENT_PRICE = 54527;
        public const int MNM_ECONOMIC_INDICATOR = 54102;
        public const int MNM_EVALUATION_ACTION = 56979;
        public const int MNM_TIME_BAR_PERIOD = 19112;
        /// <summary>
        /// Time-bar codes occupy 19100 to 19121, with gaps at 19107, 19108, 19116, 19119 and 19120.
        /// After the marker at 19100, the trade, bid and ask price/size pairs fill 19101 to 19106,
        /// so each size is its price plus one; for example, bid price 19103 pairs with bid size
        /// 19104. Trade count and volume take 19109 and 19110, end marker, period, lookback and bar
        /// count take 19111 to 19114, and modified is 19115.
        /// </summary>
        public const int MNM_TIME_BAR_MARKER = 19100;
        public const int MNM_TIME_BAR_END_MARKER = 19111;
        public const int MNM_TIME_BAR_TRADE_PRICE = 19101;
        public const int MNM_TIME_BAR_TRADE_SIZE = 19102;
        public const int MNM_TIME_BAR_BID_PRICE = 19103;
        public const int MNM_TIME_BAR_BID_SIZE = 19104;
        public const int MNM_TIME_BAR_ASK_PRICE = 19105;
        public const int MNM_TIME_BAR_ASK_SIZE = 19106;
        public const int MNM_TIME_BAR_NUM_TRADES = 19109;
        public const int MNM_TIME_BAR_TRADE_VOLUME = 19110;
        public const int MNM_TIME_TO_LIVE = 24002;
        public const int MNM_FIRM_ENTITLEMENT_FLAG = 53399;
        public const int MNM_TRAILING_TICKS = 57064;
        public const int MNM_TRAILING_FIELD_ID = 57065;
        public const int MNM_BRACKET_TRAILING_FIELD_ID = 57062;
        /// <summary>
        /// The begin time, end time and timezone for the time of interest take 54680, 54681 and
        /// 54682.
        /// </summary>
        public const int MNM_BEGIN_TIME_OF_INTEREST_MSM = 54680;
        public const int MNM_END_TIME_OF_INTEREST_MSM = 54681;
        public const int MNM_TIMEZONE_TIME_OF_INTEREST = 54682;
        public const int MNM_MANUAL_OR_AUTO = 54710;
        public const int MNM_TRADE_CONDITION_PRICE = 54031;
        public const int MNM_TRADE_CONDITION_SIZE = 54032;
        public const int MNM_INTERNAL_MSG_CREATOR = 57025;
        public const int MNM_BUY_MARGIN_PERCENTAGE = 53190;
        public const int MNM_SELL_MARGIN_PERCENTAGE = 53191;
        /// <summary>
        /// Drip-order codes run from 57070 to 57083, skipping 57079. Start and end each take an
        /// SSBOE then USECS pair (57070/57071 and 57072/57073). Total quantity, interval, price
        /// ticks, id and price field follow at 57074 to 57078, and start mode, end mode, status and
        /// order count at 57080 to 57083. MNM_ORDER_RELEASE_MKT_MODE continues the run at 57084.
        /// </summary>
        public const int MNM_DRIP_ORDER_START_SSBOE = 57070;
        public const int MNM_DRIP_ORDER_START_USECS = 57071;
        public const int MNM_DRIP_ORDER_END_SSBOE = 57072;
        public const int MNM_DRIP_ORDER_END_USECS = 57073;
        public const int MNM_DRIP_ORDER_TOTAL_QTY = 57074;
        public const int MNM_DRIP_ORDER_INTERVAL = 57075;
        public const int MNM_DRIP_ORDER_PRICE_TICKS = 57076;
        public const int MNM_DRIP_ORDER_ID = 57077;
        public const int MNM_DRIP_ORDER_PRICE_FIELD = 57078;
        public const int MNM_DRIP_ORDER_START_MKT_MODE = 57080;
        public const int MNM_DRIP_ORDER_END_MKT_MODE = 57081;
        public const int MNM_DRIP_ORDER_STATUS = 57082;
        public const int MNM_DRIP_ORDER_NO_OF_ORDERS = 57083;
        /// <summary>
        /// These two SSM names reuse 57070 and 57072, the drip start and end SSBOE codes above. A
        /// drip start value is therefore reached under either name, and a switch over drip codes
        /// can list only one name from each pair.
        /// </summary>
        public const int MNM_DRIP_ORDER_START_TIME_SSM = 57070;
        public const int MNM_DRIP_ORDER_END_TIME_SSM = 57072;
        public const int MNM_REPORT_TEXT = 20028;
        public const int MNM_ORDER_RELEASE_MKT_MODE = 57084;
        public const int MNM_CANCEL_RELEASE_SSBOE = 57085;
        public const int MNM_CANCEL_RELEASE_USECS = 57086;
        /// <summary>
        /// Here the exchange is declared first, but numerically MNM_TRADING_SYMBOL is 57095 and
        /// MNM_TRADING_EXCHANGE is 57096, one above. MNM_SYMBOL/MNM_EXCHANGE (10100/10101) and the
        /// front-month pairs (57090/57091, 57092/57093) follow the same symbol-then-exchange order.
        /// </summary>
        public const int MNM_TRADING_EXCHANGE = 57096;
        public const int MNM_TRADING_SYMBOL = 57095;
        public const int MNM_SERVICE_STATE = 31407;
        public const int MNM_NEWS_SENTIMENT = 57700;
        public const int MNM_PROJECTED_VOLUME = 57701;
        public const int MNM_PROJECTED_VOLATILITY = 57702;
        public const int MNM_INDICATOR = 57703;
        public const int MNM_INDICATOR_SSBOE = 57704;
        public const int MNM_ORIGINAL_BASKET_ID = 54497;
        public const int MNM_SOURCE = 10999;
        public const int MNM_IMAGE_COMPANY_LOGO = 57800;
        public const int MNM_IMAGE_LOGIN = 57801;
        public const int MNM_IMAGE_LOGIN_PROGRESS = 57802;
        public const int MNM_WINDOW_NAME = 54629;
        public const int MNM_ORIGINATOR_WINDOW_NAME = 54671;
        public const int MNM_SETTLEMENT_DATE = 54132;
        public const int MNM_BRACKET_TYPE = 57087;
        public const int MNM_EXCH_GATEWAY_DEVICE_NAME = 57089;
        public const int MNM_REMARKS = 54806;
        public const int MNM_APPLICATION_WINDOW_TYPE = 57068;
        public const int MNM_APPLICATION_WINDOW_NAME = 57069;
        public const int MNM_TRADING_RESTRICTION = 57204;
        public const int MNM_EXCH_GATEWAY_UNIQUE_NAME = 57088;
        /// <summary>
        /// The six windowed sentiment codes run from 57707 for 1D to 57712 for 90D, in the same
        /// order as their suffixes, and MNM_INDICATOR_SYMBOL takes the next value, 57713. The
        /// unwindowed news sentiment is 57700 and its magnitude is 57803, next to the three image
        /// codes at 57800 to 57802.
        /// </summary>
        public const int MNM_MRN_NEWS_SENTIMENT_1D = 57707;
        public const int MNM_MRN_NEWS_SENTIMENT_7D = 57708;
        public const int MNM_MRN_NEWS_SENTIMENT_14D = 57709;
        public const int MNM_MRN_NEWS_SENTIMENT_30D = 57710;
        public const int MNM_MRN_NEWS_SENTIMENT_60D = 57711;
        public const int MNM_MRN_NEWS_SENTIMENT_90D = 57712;
        public const int MNM_NEWS_SENTIMENT_MAGNITUDE = 57803;
        public const int MNM_EURO_AMER_INDICATOR = 13000;
        public const int MNM_PRIOR_TRADING_DAY_TRADE_VOLUME = 54717;
        public const int MNM_VOLUME_BOUGHT = 54715;
        public const int MNM_VOLUME_SOLD = 54716;
        public const int MNM_TIME_BAR_LOOKBACK_PERIOD = 19113;
        public const int MNM_TIME_BAR_NUM_OF_BARS = 19114;
        public const int MNM_INDICATOR_SYMBOL = 57713;
        /// <summary>
        /// Data-bar codes share the 192xx range with the custom-session open (19209) and close
        /// (19210). Type, trade price, SSBOE, USECS, trade count, volume and range take 19200 to
        /// 19206. The tick, volume and seconds settings use 19211, 19212 and 19215, bid and ask
        /// volume 19213 and 19214, the seven profile codes 19216 to 19222, and consolidated volume
        /// 19223.
        /// </summary>
        public const int MNM_DATA_BAR_TRADE_PRICE = 19201;
        public const int MNM_DATA_BAR_SSBOE = 19202;
        public const int MNM_DATA_BAR_USECS = 19203;
        public const int MNM_DATA_BAR_NUM_TRADES = 19204;
        public const int MNM_DATA_BAR_TRADE_VOLUME = 19205;
        public const int MNM_DATA_BAR_SPECIFIED_TICKS = 19211;
        public const int MNM_DATA_BAR_SPECIFIED_RANGE = 19206;
        public const int MNM_DATA_BAR_SPECIFIED_VOLUME = 19212;
        public const int MNM_OPENING_INDICATOR = 54522;
        public const int MNM_CLOSING_INDICATOR = 54064;
        public const int MNM_CUSTOM_SESSION_OPEN_SSM = 19209;
        public const int MNM_CUSTOM_SESSION_CLOSE_SSM = 19210;
        /// <summary>
        /// Nine counters take 10050 to 10058 consecutively, in declaration order. First come the
        /// three INVALID counts for BP, AP and TP. Next are five counts comparing TP with BP and
        /// AP, from less-than-BP at 10053 to greater-than-AP at 10057, and the UNDEFINED count ends
        /// the run at 10058.
        /// </summary>
        public const int MNM_INVALID_BP_COUNT = 10050;
        public const int MNM_INVALID_AP_COUNT = 10051;
        public const int MNM_INVALID_TP_COUNT = 10052;
        public const int MNM_TP_LESS_THAN_BP_COUNT = 10053;
        public const int MNM_TP_EQUAL_TO_BP_COUNT = 10054;
        public const int MNM_TP_BETWEEN_BP_AP_COUNT = 10055;
        public const int MNM_TP_EQUAL_TO_AP_COUNT = 10056;
        public const int MNM_TP_GREATER_THAN_AP_COUNT = 10057;
        public const int MNM_TP_UNDEFINED_COUNT = 10058;
        public const int MNM_SCALING_FACTOR = 49159;
        /// <summary>
        /// The bid and ask conversion prices are adjacent, 11010 and 11011, bid first, the same
        /// order used by most bid/ask pairs in this class.
        /// </summary>
        public const int MNM_CURRENCY_CONV_BID_PRICE = 11010;
        public const int MNM_CURRENCY_CONV_ASK_PRICE = 11011;
        public const int MNM_BINARY_CONTRACT_TYPE = 54827;
        public const int MNM_PERIOD_CODE = 54813;
        public const int MNM_ORDER_RELEASE_CONDITION = 57099;
        public const int MNM_ORDER_RELEASE_CONDITION_TEXT = 57104;
        public const int MNM_OPEN_LONG_OPTIONS_VALUE = 57105;
        public const int MNM_OPEN_SHORT_OPTIONS_VALUE = 57106;
        public const int MNM_CLOSED_OPTIONS_VALUE = 57107;
        public const int MNM_PRESERVE_OTHER_SIDE_QUOTE = 57210;
        public const int MNM_QUOTE_ID = 10135;
        public const int MNM_QUOTE_MESSAGE_ID = 10137;
        public const int MNM_USER_ORIGIN = 54119;
        /// <summary>
        /// Agreement codes take 53405 to 53415 in declaration order, without 53409. End-user
        /// acceptance status and SSBOE follow at 53426 and 53427, current version at 53429, and the
        /// acceptance request at 53430.
        /// </summary>
        public const int MNM_AGREEMENT = 53405;
        public const int MNM_AGREEMENT_TITLE = 53406;
        public const int MNM_AGREEMENT_ID = 53407;
        public const int MNM_AGREEMENT_FORMAT = 53408;
        public const int MNM_AGREEMENT_MANDATORY_FLAG = 53410;
        public const int MNM_AGREEMENT_SSBOE_IN_FORCE = 53411;
        public const int MNM_AGREEMENT_AUTHOR = 53412;
        public const int MNM_AGREEMENT_AUTHOR_ID = 53413;
        public const int MNM_AGREEMENT_PUBLICATION_DATE = 53414;
        public const int MNM_AGREEMENT_STATUS = 53415;
        public const int MNM_AGREEMENT_ENDUSER_ACCEPTANCE_STATUS = 53426;
        public const int MNM_AGREEMENT_ENDUSER_ACCEPTANCE_SSBOE = 53427;
        /// <summary>
        /// File and column codes fill 53665 to 53669. Name is 53665 and content 53666, the reverse
        /// of declaration order, then relative path, column name and column value take 53667 to
        /// 53669.
        /// </summary>
        public const int MNM_FILE_CONTENT = 53666;
        public const int MNM_FILE_NAME = 53665;
        public const int MNM_FILE_RELATIVE_PATH = 53667;
        public const int MNM_SYSTEM_NAME = 49500;
        public const int MNM_COLUMN_NAME = 53668;
        public const int MNM_COLUMN_VALUE = 53669;
        public const int MNM_CURRENT_VERSION = 53429;
        public const int MNM_CUMULATIVE_POSITION_LIMIT = 57110;
        public const int MNM_OPTION_CASH_RESERVED = 57111;
        /// <summary>
        /// Limit and stop price settings use a field-id then ticks layout at 57120/57121 and
        /// 57122/57123. The trailing-stop trigger ticks follow at 57124.
        /// </summary>
        public const int MNM_LIMIT_PRICE_FIELD_ID = 57120;
        public const int MNM_LIMIT_PRICE_TICKS = 57121;
        public const int MNM_STOP_PRICE_FIELD_ID = 57122;
        public const int MNM_STOP_PRICE_TICKS = 57123;
        public const int MNM_TIME_BAR_MODIFIED = 19115;
        public const int MNM_AGREEMENT_ACCEPTANCE_REQUEST = 53430;
        public const int MNM_MARKET_DATA_USAGE_CAPACITY = 53431;
        public const int MNM_PHYSICAL_QUANTITY_PER_LOT = 54699;
        public const int MNM_TRAILING_STOP_TRIGGER_TICKS = 57124;
        public const int MNM_OSVERSION = 44021;
        /// <summary>
        /// 53430 also names the agreement acceptance request above, so the two names compare equal,
        /// and a switch can carry only one of them as a case label.
        /// </summary>
        public const int MNM_CONNECTION_GATEWAY_NAME = 53430;
        public const int MNM_LINKED_BASKET_IDS = 10358;
        public const int MNM_SOURCE_LEADER_FOLLOWER = 53211;
        public const int MNM_LEADER_FOLLOWER_TYPE = 53212;
        public const int MNM_LEADER_FOLLOWER_STATUS = 53213;
        public const int MNM_MULTIPLE_LIQ_AUTO_LIQUIDATE = 53553;
        public const int MNM_MULTIPLE_LIQ_AUTO_LIQUIDATE_CRITERIA = 53554;
        public const int MNM_MULTIPLE_LIQ_AUTO_LIQUIDATE_THRESHOLD = 53555;
        public const int MNM_MULTIPLE_LIQ_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE = 53556;
        /// <summary>
        /// The ignore-open-PnL-when-trailing flag exists at three levels with unrelated values:
        /// 31048 for the base name, 53552 for IB and 53535 for USER. The
        /// liquidate-only-on-auto-liquidate flags are spread out the same way: FCM 53565, IB 53551
        /// and USER 53534.
        /// </summary>
        public const int MNM_AUTO_LIQ_IGNORE_OPEN_PNL_WHEN_TRAILING = 31048;
        public const int MNM_IB_AUTO_LIQ_IGNORE_OPEN_PNL_WHEN_TRAILING = 53552;
        public const int MNM_USER_AUTO_LIQ_IGNORE_OPEN_PNL_WHEN_TRAILING = 53535;
        public const int MNM_FCM_LIQ_ONLY_ON_AUTO_LIQUIDATE_FLAG = 53565;
        public const int MNM_IB_LIQ_ONLY_ON_AUTO_LIQUIDATE_FLAG = 53551;
        public const int MNM_USER_LIQ_ONLY_ON_AUTO_LIQUIDATE_FLAG = 53534;
        public const int MNM_ACCOUNT_AUTO_LIQUIDATE = 31035;
        public const int MNM_OPTIONS_DELTA = 54696;
        public const int MNM_ORDER_QTY_MULTIPLIER = 57126;
        /// <summary>
        /// Mid-price codes fall into two runs. Close mid is 54776, with net change and percent
        /// change at 54779 and 54780. Open, high, low and last mid take 54823 to 54826 in that
        /// order, and the next value, 54827, is MNM_BINARY_CONTRACT_TYPE.
        /// </summary>
        public const int MNM_CLOSE_MID_PRICE = 54776;
        public const int MNM_OPEN_MID_PRICE = 54823;
        public const int MNM_MID_HIGH_PRICE = 54824;
        public const int MNM_MID_LOW_PRICE = 54825;
        public const int MNM_LAST_MID_PRICE = 54826;
        public const int MNM_MID_PRICE_NET_CHANGE = 54779;
        public const int MNM_MID_PRICE_PERCENT_CHANGE = 54780;
        public const int MNM_MARKET_ORDER_AFTER_SECS = 57128;
        public const int MNM_INDICATOR_ORDER_ID = 57127;
        public const int MNM_LEVEL2_PERMISSION_FLAG = 53217;
        public const int MNM_DIRECTION = 49253;
        public const int MNM_TIME_ORDER = 49307;
        public const int MNM_SOURCE_USECS = 50401;
        public const int MNM_SOURCE_NSECS = 50404;
        /// <summary>
        /// Two timestamp families interleave from 50600 to 50604: JOP SSBOE 50600 and USECS 50601,
        /// journal SSBOE 50602 and USECS 50603, then JOP NSECS 50604. The SOURCE names repeat the
        /// layout at 50400, 50401 and 50404, so for both JOP and SOURCE the NSECS code is the SSBOE
        /// code plus 4. The value 50605 belongs to MNM_CONTRACT_TYPE.
        /// </summary>
        public const int MNM_JOP_SSBOE = 50600;
        public const int MNM_JOP_NSECS = 50604;
        public const int MNM_JOP_USECS = 50601;
        public const int MNM_AGGRESSOR_EXCH_ORD_ID = 54641;
        public const int MNM_MAXIMUM_TICKET_FEE = 57115;
        public const int MNM_MAXIMUM_TICKET_FEE_TYPE = 57116;
        public const int MNM_LANGUAGE = 53283;
        public const int MNM_INPUT_PHRASE = 53284;
        public const int MNM_TRANSLATION_PHRASE = 53285;
        public const int MNM_RMS_ACCOUNT_COMMISSION = 57113;
        public const int MNM_EQUITY_COMMISSION_TEMPLATE_ID = 57027;
        public const int MNM_EQUITY_OPTION_COMMISSION_TEMPLATE_ID = 57028;
        public const int MNM_STRATEGY_LEG_EXCHANGE = 54546;
        public const int MNM_STRATEGY_LEG_PRODUCT_CODE = 54462;
        public const int MNM_STRATEGY_LEG_EXCHANGE_SYMBOL = 54461;
        public const int MNM_STRATEGY_LEG_EXPIRATION_DATE = 54589;
        public const int MNM_STRATEGY_LEG_INSTRUMENT_TYPE = 54463;
        public const int MNM_STRATEGY_LEG_STRIKE_PRICE = 54586;
        public const int MNM_STRATEGY_LEG_PUT_CALL = 54585;
        public const int MNM_COMPONENT_FACTOR = 54100;
        public const int MNM_DIVISOR = 10028;
        public const int MNM_DEFAULT_ROUTE = 54689;
        public const int MNM_DATA_BAR_TYPE = 19200;
        /// <summary>
        /// Each market-at SSBOE/USECS pair is adjacent: plain 57133/57134, target 57145/57146 and
        /// stop 57147/57148. The after-seconds and if-touched codes for target and plain follow at
        /// 57149 to 57151, while the plain after-seconds code is 57128 and the on-reject codes are
        /// 54856 and 54857.
        /// </summary>
        public const int MNM_MARKET_AT_SSBOE = 57133;
        public const int MNM_MARKET_AT_USECS = 57134;
        public const int MNM_TARGET_MARKET_ORDER_AFTER_SECS = 57149;
        public const int MNM_TARGET_MARKET_ORDER_IF_TOUCHED = 57151;
        public const int MNM_MARKET_ORDER_IF_TOUCHED = 57150;
        public const int MNM_STOP_MARKET_ON_REJECT = 54857;
        public const int MNM_TARGET_MARKET_AT_SSBOE = 57145;
        public const int MNM_TARGET_MARKET_AT_USECS = 57146;
        public const int MNM_STOP_MARKET_AT_SSBOE = 57147;
        public const int MNM_STOP_MARKET_AT_USECS = 57148;
        public const int MNM_MARKET_ON_REJECT = 54856;
        /// <summary>
        /// 16 and MNM_TRADING_DATE (49175) are different codes. Likewise, MNM_TRADE_PRICE (6),
        /// MNM_CLOSE_TRADE_PRICE (21) and MNM_OFFICIAL_CLOSE_TRADE_PRICE (41174) are three distinct
        /// values.
        /// </summary>
        public const int MNM_TRADE_DATE = 16;
        /// <summary>
        /// Book totals run bid size, bid order count, ask size, ask order count from 53615 to
        /// 53618. Depth side, depth order priority and the priority-available code sit just below
        /// at 53612 to 53614, and MNM_ORDER_PRIORITY is 53605.
        /// </summary>
        public const int MNM_TOTAL_BID_SIZE = 53615;
        public const int MNM_TOTAL_BID_NO_OF_ORDERS = 53616;
        public const int MNM_TOTAL_ASK_SIZE = 53617;
        public const int MNM_TOTAL_ASK_NO_OF_ORDERS = 53618;
        public const int MNM_TARGET_QUANTITY_RELEASED = 54460;
        /// <summary>
        /// 54466 is shared with MNM_STRATEGY_EXCHANGE. It sits six above
        /// MNM_TARGET_QUANTITY_RELEASED (54460), not next to it.
        /// </summary>
        public const int MNM_STOP_QUANTITY_RELEASED = 54466;
        public const int MNM_MARKET_DEPTH_PRICE = 54405;
        public const int MNM_MARKET_DEPTH_SIZE = 54406;
        public const int MNM_PREVIOUS_MARKET_DEPTH_PRICE = 54906;
        public const int MNM_MARKET_DEPTH_ORDER_PRIORITY = 53613;
        public const int MNM_MARKET_DEPTH_SIDE = 53612;
        public const int MNM_ORDER_PRIORITY_AVAILABLE = 53614;
        public const int MNM_MARKET_DEPTH_IMPLICIT_BID_SIZE = 54412;
        public const int MNM_MARKET_DEPTH_IMPLICIT_ASK_SIZE = 54415;
        public const int MNM_MODIFY_COUNT = 54130;
        public const int MNM_CANCEL_RCVD_COUNT = 49294;
        /// <summary>
        /// For the base and IB names, the threshold's current value is its threshold code plus 3
        /// (31037 to 31040, and 53542 to 53545). The USER current value, 31047, has no such tie to
        /// its threshold at 53532.
        /// </summary>
        public const int MNM_AUTO_LIQ_THRESHOLD_CURRENT_VALUE = 31040;
        public const int MNM_USER_AUTO_LIQ_THRESHOLD_CURRENT_VALUE = 31047;
        public const int MNM_SETTLEMENT_METHOD = 53294;
        public const int MNM_ACCOUNT_MARGIN_PERCENTAGE = 54774;
        public const int MNM_DEFAULT_COMMISSION = 53368;
        public const int MNM_MIN_MARGIN_RATE = 53369;
        public const int MNM_MIN_SPREAD_MARGIN = 53370;
        public const int MNM_RESERVED_MARGIN = 57950;
        public const int MNM_POSITION_RESERVED_MARGIN = 57951;
        public const int MNM_ORDERS_RESERVED_MARGIN = 57952;
        public const int MNM_MARGIN_RATE = 54103;
        public const int MNM_IS_MIFID_REGULATED_MARKET = 53626;
        public const int MNM_NET_QTY_IMPLIED = 53378;
        public const int MNM_MARGIN_RESERVED_IMPLIED = 53379;
        /// <summary>
        /// The base, USER and IB auto-liquidation settings put flag, criteria and threshold at n,
        /// n+1 and n+2, with n = 31035, 53530 and 53540; for example, the IB threshold is 53540 + 2
        /// = 53542. The max-min-balance code does not follow one rule: for the base name it is n+4
        /// (31039), but for USER and IB it is n+3 (53533 and 53543).
        /// </summary>
        public const int MNM_ACCOUNT_AUTO_LIQUIDATE_CRITERIA = 31036;
        public const int MNM_ACCOUNT_AUTO_LIQUIDATE_THRESHOLD = 31037;
        public const int MNM_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE = 31039;
        public const int MNM_ACCOUNT_SPREAD_MARGIN_PERCENTAGE = 53377;
        public const int MNM_USER_AUTO_LIQ_TIME_SSM = 31042;
        /// <summary>
        /// Performance codes start with the trade id at 57405. Closed PnL, commissions, total
        /// trades, winning and losing trades and the two percentages follow through 57412.
        /// Trade-time delta and the scratched count and percent take 57416 to 57418, so 57413 to
        /// 57415 and 57419 have no names here.
        /// </summary>
        public const int MNM_PERF_CLOSED_PNL = 57406;
        public const int MNM_PERF_COMMISSIONS = 57407;
        public const int MNM_PERF_TOT_TRADES = 57408;
        public const int MNM_PERF_WIN_TRADES = 57409;
        public const int MNM_PERF_LOSING_TRADES = 57410;
        public const int MNM_PERF_WIN_PCT = 57411;
        public const int MNM_PERF_LOSING_PCT = 57412;
        public const int MNM_PERF_TRADE_TIME_DELTA = 57416;
        /// <summary>
        /// Entry and exit codes alternate from 57420 to 57429 and from 57438 to 57445, entry on the
        /// even value and exit on the odd one; for example, 57424 is the entry fill price and 57425
        /// the exit fill price. The timestamp run from 57430 to 57437 groups by side instead, so
        /// there parity separates SSBOE from USECS, not entry from exit.
        /// </summary>
        public const int MNM_ENTRY_ORDER_ID = 57420;
        public const int MNM_EXIT_ORDER_ID = 57421;
        public const int MNM_ENTRY_TRANSACTION_TYPE = 57422;
        public const int MNM_EXIT_TRANSACTION_TYPE = 57423;
        public const int MNM_ENTRY_FILL_PRICE = 57424;
        public const int MNM_EXIT_FILL_PRICE = 57425;
        public const int MNM_ENTRY_FILL_ID = 57426;
        public const int MNM_EXIT_FILL_ID = 57427;
        public const int MNM_ENTRY_EXCH_ORDER_ID = 57428;
        public const int MNM_EXIT_EXCH_ORDER_ID = 57429;
        public const int MNM_ENTRY_ORD_RCVD_SSBOE = 57430;
        public const int MNM_ENTRY_ORD_RCVD_USECS = 57431;
        public const int MNM_EXIT_ORD_RCVD_SSBOE = 57432;
        public const int MNM_EXIT_ORD_RCVD_USECS = 57433;
        public const int MNM_ENTRY_FILL_SSBOE = 57434;
        public const int MNM_ENTRY_FILL_USECS = 57435;
        public const int MNM_EXIT_FILL_SSBOE = 57436;
        public const int MNM_EXIT_FILL_USECS = 57437;
        public const int MNM_PERF_SCRATCHED_TRADES = 57417;
        public const int MNM_PERF_SCRATCHED_PCT = 57418;
        public const int MNM_PERF_TRADE_ID = 57405;
        public const int MNM_ENTRY_ORDER_ORIG_USER_ID = 57438;
        public const int MNM_EXIT_ORDER_ORIG_USER_ID = 57439;
        public const int MNM_ENTRY_ORDER_ORIG_APP_NAME = 57440;
        public const int MNM_EXIT_ORDER_ORIG_APP_NAME = 57441;
        public const int MNM_ENTRY_ORDER_ORIG_APP_VERSION = 57442;
        public const int MNM_EXIT_ORDER_ORIG_APP_VERSION = 57443;
        public const int MNM_ENTRY_ORDER_ORIG_WINDOW_NAME = 57444;
        public const int MNM_EXIT_ORDER_ORIG_WINDOW_NAME = 57445;
        public const int MNM_LEAN_PRICE = 54909;
        public const int MNM_SPAN_IMPLIED_VOL = 53354;
        public const int MNM_SPAN_BASE_VOLATILITY = 53327;
        public const int MNM_SPAN_VOLATILITY_SR = 53328;
        public const int MNM_STRIKE_MIN_QPRICE_CHANGE = 54886;
        public const int MNM_ACCOUNT_OPTION_MARGIN_PERCENTAGE = 53380;
        public const int MNM_MIN_OPTION_MARGIN = 53381;
        public const int MNM_BREAK_EVEN_TICKS = 57170;
        public const int MNM_BREAK_EVEN_TRIGGER_TICKS = 57172;
        public const int MNM_BRACKET_BREAK_EVEN_FIELD_ID = 57173;
        public const int MNM_NUMBER_OF_LEGS = 54351;
        public const int MNM_STRATEGY_LEG_SESSION_GROUP = 54687;
        public const int MNM_VWAP_LONG = 53629;
        public const int MNM_USER_ACCOUNT_AUTO_LIQUIDATE = 53530;
        public const int MNM_USER_ACCOUNT_AUTO_LIQUIDATE_CRITERIA = 53531;
        public const int MNM_USER_ACCOUNT_AUTO_LIQUIDATE_THRESHOLD = 53532;
        public const int MNM_USER_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE = 53533;
        public const int MNM_AUTO_LIQ_TIME_SSM = 31041;
        public const int MNM_DISABLE_ON_AUTO_LIQUIDATE_FLAG = 31038;
        /// <summary>
        /// Bar bid, ask and consolidated volume codes are 19117, 19118 and 19121 for time bars and
        /// 19213, 19214 and 19223 for data bars. Bid and ask differ by 96 between the two kinds but
        /// consolidated differs by 102, so no single offset maps one kind onto the other.
        /// </summary>
        public const int MNM_TIME_BAR_BID_VOLUME = 19117;
        public const int MNM_TIME_BAR_ASK_VOLUME = 19118;
        public const int MNM_TIME_BAR_CONSOL_VOLUME = 19121;
        public const int MNM_DATA_BAR_BID_VOLUME = 19213;
        public const int MNM_DATA_BAR_ASK_VOLUME = 19214;
        public const int MNM_DATA_BAR_CONSOL_VOLUME = 19223;
        /// <summary>
        /// The overnight margin, spread and option percentages are consecutive, 53384 to 53386. The
        /// daytime set is scattered: margin 54774, spread 53377 and option 53380.
        /// </summary>
        public const int MNM_ACCOUNT_OVERNIGHT_MARGIN_PERCENTAGE = 53384;
        public const int MNM_ACCOUNT_OVERNIGHT_SPREAD_MARGIN_PERCENTAGE = 53385;
        public const int MNM_ACCOUNT_OVERNIGHT_OPTION_MARGIN_PERCENTAGE = 53386;
        public const int MNM_SMAC_OPEN_LEG_QUANTITY = 53391;
        public const int MNM_NO_TRADE_TIME_SSM_START = 31043;
        public const int MNM_NO_TRADE_TIME_SSM_STOP = 31044;
        public const int MNM_USER_NO_TRADE_TIME_SSM_START = 31045;
        public const int MNM_USER_NO_TRADE_TIME_SSM_STOP = 31046;
        public const int MNM_USER_RISK_LIMIT_STATUS = 53520;
        public const int MNM_USER_ACCOUNT_PRODUCT_STATE = 53529;
        public const int MNM_SMAC_QUANTITY_LIMITS = 53388;
        public const int MNM_SEQUENCE_ID = 10130;
        public const int MNM_LAST_SEQUENCE = 10133;
        /// <summary>
        /// The time and its USECS part are adjacent, 21000 and 21001, while the date code is 21010.
        /// </summary>
        public const int MNM_MRV_TIME_HHMMSS = 21000;
        public const int MNM_MRV_TIME_USECS = 21001;
        public const int MNM_MRV_DATE_CCYYMMDD = 21010;
        public const int MNM_MSG_MARK = 32731;
        public const int MNM_JOURNAL_SSBOE = 50602;
        public const int MNM_JOURNAL_USECS = 50603;
        public const int MNM_SPAN_CONTRACT_TYPE = 53300;
        public const int MNM_SPAN_EXTREME_MOVE_MULT = 53329;
        public const int MNM_SPAN_EXTREME_MOVE_COVER = 53330;
        public const int MNM_SPAN_INTEREST_RATE = 53331;
        public const int MNM_SPAN_TTL_IN_YEARS = 53332;
        public const int MNM_SPAN_DELTA_SCALING = 53333;
        /// <summary>
        /// The sixteen ARRAY_VALUE codes are consecutive, and each value is 53336 plus its
        /// two-digit suffix, so _07 is 53343 and _16 is 53352. Composite delta, implied vol and
        /// current delta continue the run at 53353, 53354 and 53355.
        /// </summary>
        public const int MNM_SPAN_ARRAY_VALUE_01 = 53337;
        public const int MNM_SPAN_ARRAY_VALUE_02 = 53338;
        public const int MNM_SPAN_ARRAY_VALUE_03 = 53339;
        public const int MNM_SPAN_ARRAY_VALUE_04 = 53340;
        public const int MNM_SPAN_ARRAY_VALUE_05 = 53341;
        public const int MNM_SPAN_ARRAY_VALUE_06 = 53342;
        public const int MNM_SPAN_ARRAY_VALUE_07 = 53343;
        public const int MNM_SPAN_ARRAY_VALUE_08 = 53344;
        public const int MNM_SPAN_ARRAY_VALUE_09 = 53345;
        public const int MNM_SPAN_ARRAY_VALUE_10 = 53346;
        public const int MNM_SPAN_ARRAY_VALUE_11 = 53347;
        public const int MNM_SPAN_ARRAY_VALUE_12 = 53348;
        public const int MNM_SPAN_ARRAY_VALUE_13 = 53349;
        public const int MNM_SPAN_ARRAY_VALUE_14 = 53350;
        public const int MNM_SPAN_ARRAY_VALUE_15 = 53351;
        public const int MNM_SPAN_ARRAY_VALUE_16 = 53352;
        public const int MNM_SPAN_COMPOSITE_DELTA = 53353;
        public const int MNM_CLEARING_PRODUCT_CODE = 53403;
        public const int MNM_EXCHANGE_LISTED_UDS = 53606;
        public const int MNM_EXPIRATION_SSBOE = 53610;
        public const int MNM_EXCHANGE_CODE = 54007;
        public const int MNM_CHANNEL_ID = 54053;
        public const int MNM_HIGH_PRICE_LIMIT = 54079;
        public const int MNM_LOW_PRICE_LIMIT = 54101;
        public const int MNM_MATCHING_ALGORITHM_INDICATOR = 54107;
        public const int MNM_SECURITY_ID = 54175;
        public const int MNM_HIGHEST_BID_PRICE = 54195;
        public const int MNM_LOWEST_ASK_PRICE = 54197;
        public const int MNM_ACTIVATION_DATE = 54323;
        public const int MNM_ACTIVATION_TIME = 54372;
        public const int MNM_MIN_QPRICE_CHANGE_VALUE = 54388;
        public const int MNM_CFI_CODE = 54615;
        public const int MNM_SETTLEMENT_PRICE_TYPE = 54637;
        public const int MNM_OPENING_INDICATOR_VOLUME = 54697;
        public const int MNM_MARKET_SEGMENT_SILO = 54766;
        public const int MNM_OPENING_INDICATOR_NET_CHANGE = 54771;
        public const int MNM_MAX_PRICE_VARIATION = 54794;
        public const int MNM_EVENT_TYPE = 54833;
        public const int MNM_CLEARED_VOLUME = 54834;
        public const int MNM_FIXING_PRICE = 54835;
        public const int MNM_HALT_REASON = 54838;
        public const int MNM_SEC_TRADING_EVENT = 54839;
        public const int MNM_BID_IMPLICIT_SIZE = 54867;
        public const int MNM_ASK_IMPLICIT_SIZE = 54868;
        public const int MNM_UNIT_OF_MEASURE = 57023;
        public const int MNM_UNIT_OF_MEASURE_QTY = 57024;
        public const int MNM_MAX_EXPLICIT_MARKET_DEPTH = 57605;
        public const int MNM_MARKET_DEPTH_UPDATE_TYPE = 57608;
        public const int MNM_CLOSE_BID_PRICE = 60;
        public const int MNM_CLOSE_ASK_PRICE = 61;
        public const int MNM_MATURITY_DATE = 68;
        public const int MNM_BID_TIME = 266;
        public const int MNM_ASK_TIME = 267;
        /// <summary>
        /// The simulated buy and sell limits are adjacent, 54136 and 54137, and are separate from
        /// the plain buy limit (54009) and sell limit (54035).
        /// </summary>
        public const int MNM_SIMULATED_BUY_LIMIT = 54136;
        public const int MNM_SIMULATED_SELL_LIMIT = 54137;
        public const int MNM_MARKET_SEGMENT_ID = 54799;
        public const int MNM_FRONT_MONTH_SYMBOL = 57090;
        public const int MNM_FRONT_MONTH_EXCHANGE = 57091;
        public const int MNM_NEXT_FRONT_MONTH_SYMBOL = 57092;
        public const int MNM_NEXT_FRONT_MONTH_EXCHANGE = 57093;
        public const int MNM_VOLUME_MULTIPLIER = 57094;
        public const int MNM_FRONT_MONTH_EXPIRY_LIMIT = 57450;
        public const int MNM_TRADE_CONDITION_NET_CHANGE = 54108;
        public const int MNM_MAX_IMPLICIT_MARKET_DEPTH = 57606;
        public const int MNM_SPAN_SHORT_OPTION_MIN_CHARGE = 53318;
        public const int MNM_SPAN_CURRENT_DELTA = 53355;
        public const int MNM_STRIKE_PRICE_CURRENCY = 54380;
        public const int MNM_TICK_MARK_LOCATION = 54903;
        public const int MNM_ORDER_PRIORITY = 53605;
        public const int MNM_EVENT_ID = 10623;
        public const int MNM_IS_UNDERLYING_FOR_BINARY_CONTRACTS = 54952;
        public const int MNM_IB_ACCOUNT_AUTO_LIQUIDATE = 53540;
        public const int MNM_IB_ACCOUNT_AUTO_LIQUIDATE_CRITERIA = 53541;
        public const int MNM_IB_ACCOUNT_AUTO_LIQUIDATE_THRESHOLD = 53542;
        public const int MNM_IB_AUTO_LIQ_MAX_MIN_ACCOUNT_BALANCE = 53543;
        public const int MNM_IB_AUTO_LIQ_TIME_SSM = 53544;
        public const int MNM_IB_AUTO_LIQ_THRESHOLD_CURRENT_VALUE = 53545;
        public const int MNM_REVERSAL_MULTIPLIER = 53392;
        public const int MNM_SMAC_PRODUCT_STATUS = 53389;
        public const int MNM_SMAC_PRODUCTS_RESTRICTED = 53387;
        public const int MNM_LIQ_ONLY = 53076;
        public const int MNM_USER_LIQ_ONLY = 53536;
        public const int MNM_IB_LIQ_ONLY = 53557;
        public const int MNM_BRACKET_STOP_LIMIT_PRICE_TYPE = 57176;
        public const int MNM_NON_DELAYED_EXCHANGE = 54937;
        public const int MNM_IS_MARKET_DELAYED = 54934;
        public const int MNM_HOST_NAME = 20013;
        public const int MNM_PRODUCT_COMPLEX = 54931;
        public const int MNM_SNAPSHOT_MSG = 54889;
        /// <summary>
        /// Session-count codes sit in 40000 to 40014. For the TP and OP prefixes, user maximum,
        /// current and peak take n, n+1 and n+2 (40000 to 40002 and 40012 to 40014). The HP prefix
        /// has current 40004 and peak 40005, and no maximum code in this class.
        /// </summary>
        public const int MNM_TP_USR_MAX_COUNT = 40000;
        public const int MNM_OP_USR_MAX_COUNT = 40012;
        public const int MNM_TP_CURRENT_SESSION_COUNT = 40001;
        public const int MNM_HP_CURRENT_SESSION_COUNT = 40004;
        public const int MNM_OP_CURRENT_SESSION_COUNT = 40013;
        public const int MNM_TP_PEAK_SESSION_COUNT = 40002;
        public const int MNM_HP_PEAK_SESSION_COUNT = 40005;
        public const int MNM_OP_PEAK_SESSION_COUNT = 40014;
        public const int MNM_INFO_COUNT = 20005;
        public const int MNM_COUNTRY_CODE = 54712;
        public const int MNM_STATE_CODE = 54713;
        /// <summary>
        /// The contact fields take 44511 to 44519, skipping 44514 and 44515. Street lines are 44511
        /// and 44512, city 44513, the three phone codes 44516 to 44518 and zip 44519, while country
        /// and state codes use 54712 and 54713.
        /// </summary>
        public const int MNM_ADDR_STREET_1 = 44511;
        public const int MNM_ADDR_STREET_2 = 44512;
        public const int MNM_ADDR_CITY = 44513;
        public const int MNM_PHONE_RESIDENCE = 44516;
        public const int MNM_PHONE_WORK = 44517;
        public const int MNM_PHONE_MOBILE = 44518;
        public const int MNM_ADDR_ZIP = 44519;
        public const int MNM_WELTENO_INFRASTRUCTURE_PLANT = 53621;
        public const int MNM_ACCOUNT_LAST_TRADE_DATE = 53560;
        public const int MNM_ACCOUNT_LAST_TRADE_TIME = 53561;
        public const int MNM_ORIG_SEQUENCE_NUMBER = 49263;
        public const int MNM_REPORTED_SEQUENCE_NUMBER = 49371;
        public const int MNM_REPORTED_PRICE_TYPE = 49372;
        public const int MNM_OM_ORDER_ID = 54005;
        public const int MNM_OM_ORIGINAL_ORDER_ID = 54006;
        public const int MNM_TOTAL_FILL_SIZE = 54111;
        public const int MNM_TOTAL_UNFILLED_SIZE = 54112;
        public const int MNM_RMS_ORDER_ORIGINAL_QTY = 54291;
        public const int MNM_RMS_ORDER_ORIGINAL_PRICE = 54292;
        public const int MNM_USER_ID = 54701;
        public const int MNM_ORIG_PRICE_TYPE = 54770;
        public const int MNM_ORIG_USER_ID = 54798;
        public const int MNM_EXECUTION_SOURCE_CODE = 56949;
        public const int MNM_ENTRY_SSBOE = 56951;
        public const int MNM_ENTRY_USECS = 56952;
        public const int MNM_EXIT_SSBOE = 56953;
        public const int MNM_EXIT_USECS = 56954;
        public const int MNM_RMS = 56978;
        public const int MNM_AMT_RSVD_BIN_CTRCT = 57097;
        public const int MNM_REPORTED_MARKET_SEGMENT_SILO = 49374;
        public const int MNM_VALIDATION_RULE = 54343;
        public const int MNM_PRETRADE_ANONYMITY = 54642;
        public const int MNM_DATA_BAR_SPECIFIED_SECS = 19215;
        public const int MNM_DATA_BAR_PROFILE_PRICE = 19216;
        public const int MNM_DATA_BAR_PROFILE_VOL = 19217;
        public const int MNM_DATA_BAR_PROFILE_BID_VOL = 19218;
        public const int MNM_DATA_BAR_PROFILE_ASK_VOL = 19219;
        public const int MNM_DATA_BAR_PROFILE_TRADES = 19220;
        public const int MNM_DATA_BAR_PROFILE_BID_TRADES = 19221;
        public const int MNM_DATA_BAR_PROFILE_ASK_TRADES = 19222;
        public const int MNM_SYMBOL_NOTRADE = 40019;
        /// <summary>
        /// The peak balance and its SSBOE are adjacent at 31049 and 31050. The end-of-day peak
        /// balance is a separate code, 53593.
        /// </summary>
        public const int MNM_AUTO_LIQ_PEAK_ACCOUNT_BALANCE = 31049;
        public const int MNM_AUTO_LIQ_PEAK_ACCOUNT_BALANCE_SSBOE = 31050;
        public const int MNM_ACCOUNT_MASTER_BALANCE = 53546;
        public const int MNM_ACCOUNT_MASTER_ACCOUNT = 53547;
        public const int MNM_ACCOUNT_BALANCE_PERCENTAGE = 53548;
        public const int MNM_ACCOUNT_BALANCE_CEILING = 53549;
        public const int MNM_ACCOUNT_SHARED_BALANCE = 53550;
        public const int MNM_CASH_LENT = 53562;
        public const int MNM_CASH_BORROWED = 53563;
        public const int MNM_CREDIT_AVAILABLE = 53564;
        public const int MNM_MIN_ACCT_BAL = 53077;
        public const int MNM_ACCT_LOSS_LIMIT = 53078;
        public const int MNM_PROD_LOSS_LIMIT = 53079;
        /// <summary>
        /// Product margin codes fill 40020 to 40026, but their declaration order differs from
        /// numeric order. Numerically they run margin 40020, spread 40021, option 40022, overnight
        /// 40023, spread overnight 40024, option overnight 40025, and this default commission takes
        /// 40026. The CPU-use codes follow at 40029 and 40030.
        /// </summary>
        public const int MNM_ACCOUNT_PROD_DEFLT_COMMISSION = 40026;
        public const int MNM_PRODUCT_MARGIN_PERCENTAGE = 40020;
        public const int MNM_PRODUCT_OPTION_MARGIN_PERCENTAGE = 40022;
        public const int MNM_PRODUCT_SPREAD_MARGIN_PERCENTAGE = 40021;
        public const int MNM_PRODUCT_OVERNIGHT_PERCENTAGE = 40023;
        public const int MNM_PRODUCT_OPTION_OVERNIGHT_PERCENTAGE = 40025;
        public const int MNM_PRODUCT_SPREAD_OVERNIGHT_PERCENTAGE = 40024;
        public const int MNM_PREV_TRADE_DATE_HIGH = 53638;
        public const int MNM_PREV_TRADE_DATE_LOW = 53639;
        public const int MNM_OSPLATFORM = 44020;
        public const int MNM_PROCESSOR_ARCHITECTURE = 44015;
        public const int MNM_PERCENT_CPU_USED_SYS = 40029;
        public const int MNM_PERCENT_CPU_USED_PROCESS = 40030;
        public const int MNM_PROC_TOTAL_MEMORY = 44050;
        public const int MNM_MEMORY_AVAILABLE = 44076;
        public const int MNM_MEMORY_USED = 44090;
        public const int MNM_RAM_INSTALLED = 44024;
        public const int MNM_LATENCY = 54269;
        public const int MNM_OFFSET = 53061;
        public const int MNM_TIME = 10616;
        public const int MNM_CURRENT_TIMEZONE = 54936;
        public const int MNM_MIN_LATENCY = 57050;
        public const int MNM_MAX_LATENCY = 57051;
        /// <summary>
        /// 57052 names both average latency and the latency message count declared next. Minimum
        /// and maximum latency precede it at 57050 and 57051, and the single MNM_LATENCY is 54269.
        /// </summary>
        public const int MNM_AVG_LATENCY = 57052;
        public const int MNM_LATENCY_MSGS = 57052;
        /// <summary>
        /// Each per-second rate is its total plus 100: bytes received 60114 and 60214, messages
        /// received 60100 and 60200. These four are the largest values in the class, with 60214 the
        /// highest.
        /// </summary>
        public const int MNM_BYTES_RECEIVED = 60114;
        public const int MNM_BYTES_RECEIVED_PER_SEC = 60214;
        public const int MNM_MESSAGES_RECEIVED = 60100;
        public const int MNM_MESSAGES_RECEIVED_PER_SEC = 60200;
        public const int MNM_TIMER_COUNT_METER = 31604;
        public const int MNM_MSG_RATE = 22000;
        public const int MNM_NUM_OF_SECONDS = 54597;
        public const int MNM_BUFFER_CURRENT_LENGTH = 31206;
        public const int MNM_SUBSCRIPTIONS = 31955;
        public const int MNM_ITEM_COUNT = 10112;
        public const int MNM_TOTAL_PLUGIN_CONNECTIONS = 53435;
        public const int MNM_FIRST_NOTICE_DATE = 54932;
        public const int MNM_LAST_NOTICE_DATE = 54933;
        /// <summary>
        /// Most first/last date pairs sit side by side: holdings 54992/54993, delivery 54994/54995,
        /// position 54997/54998 and notice 54932/54933. Trading is the exception, with the first
        /// trading date at 54996 and the last trading date at 54236.
        /// </summary>
        public const int MNM_FIRST_TRADING_DATE = 54996;
        public const int MNM_LAST_TRADING_DATE = 54236;
        public const int MNM_FIRST_DELIVERY_DATE = 54994;
        public const int MNM_LAST_DELIVERY_DATE = 54995;
        public const int MNM_FIRST_POSITION_DATE = 54997;
        public const int MNM_LAST_POSITION_DATE = 54998;
        public const int MNM_FIRST_HOLDINGS_DATE = 54992;
        public const int MNM_LAST_HOLDINGS_DATE = 54993;
        public const int MNM_SESSION_TYPE = 57165;
        public const int MNM_CONSOLIDATED_VOLUME = 57166;
        public const int MNM_TRADE_THRU_PRICE_EXEMPTION = 54891;
        public const int MNM_LATE_TRADING_INDICATOR = 54892;
        public const int MNM_SALE_CONDITION4 = 54893;
        public const int MNM_PREVIOUS_DAYS_ADJUSTED_CLOSING_PRICE = 54124;
        public const int MNM_REQUIRED_MARGIN = 57953;
        public const int MNM_CONSOLIDATED_TRADE_SIZE = 57178;
        public const int MNM_OFFICIAL_OPEN_PRICE = 41173;
        public const int MNM_OFFICIAL_CLOSE_TRADE_PRICE = 41174;
        public const int MNM_OFFICIAL_CLOSE_DATE = 41175;
        /// <summary>
        /// Day PnL and margin codes fill 57950 to 57958. Reserved, position-reserved and
        /// orders-reserved margin take 57950 to 57952 and required margin 57953. Day open PnL is
        /// 57954, day closed PnL 57955, day PnL 57956, and the two offsets 57957 and 57958, with
        /// MNM_DAY_PNL_PRICE at 57960.
        /// </summary>
        public const int MNM_DAY_PNL = 57956;
        public const int MNM_DAY_PNL_OFFSET = 57957;
        public const int MNM_EXTERNAL_SYSTEM_ID = 53085;
        public const int MNM_EXTERNAL_USER_ID = 53088;
        public const int MNM_DAY_OPEN_PNL = 57954;
        public const int MNM_DAY_CLOSED_PNL = 57955;
        public const int MNM_OVERNIGHT_MARGIN = 57155;
        public const int MNM_OVERNIGHT_MARGIN_AVAILABLE = 57181;
        public const int MNM_DAY_CLOSED_PNL_OFFSET = 57958;
        public const int MNM_LOD = 57182;
        public const int MNM_PRODUCT_EXPIRY_LIMIT = 57460;
        public const int MNM_BACK_MONTH_EXPIRY_LIMIT = 57461;
        public const int MNM_FIRST_NOTICE_LIMIT = 57462;
        public const int MNM_ORIG_TRADE_ROUTE = 12047;
        public const int MNM_TICKER_PLANT_EXCH_ORD_ID = 53647;
        public const int MNM_TBILL_BALANCE = 57400;
        public const int MNM_ACCOUNT_TBILL_HAIRCUT_PERCENTAGE = 57403;
        public const int MNM_ACCOUNT_OVERNIGHT_TBILL_HAIRCUT_PERCENTAGE = 57404;
        public const int MNM_PDT_INSTANTANEOUS_BUYING_POWER_UPDATE = 53566;
        public const int MNM_IGNORE_PRODUCT_QUANTITY_LIMITS = 53567;
        /// <summary>
        /// Order-copy codes use 58201 to 58206, skipping 58204: status, user, leader account and
        /// follower account, then the user order-copy status at 58206.
        /// </summary>
        public const int MNM_ORDER_COPY_STATUS = 58201;
        public const int MNM_ORDER_COPY_USER = 58202;
        public const int MNM_ORDER_COPY_LEADER_ACCOUNT = 58203;
        public const int MNM_ORDER_COPY_FOLLOWER_ACCOUNT = 58205;
        public const int MNM_LAST_FILL_SSBOE = 50106;
        public const int MNM_MORE_DATA = 20031;
        public const int MNM_AUTO_LIQUIDATE_TRIGGER_SSBOE = 53568;
        public const int MNM_AUTO_LIQUIDATE_TRIGGER_USECS = 53569;
        public const int MNM_AUTO_LIQUIDATE_TRIGGER_REMARKS = 53570;
        public const int MNM_WELTENO_SYSTEM_NAME = 53628;
        public const int MNM_RESERVED_CASH = 57398;
        /// <summary>
        /// The lock flags run FCM, IB, USER at 53571 to 53573, the same level order as the
        /// soft-limit balances at 53590 to 53592. The EOD drawdown current values run the other
        /// way: USER 53537, IB 53558, FCM 53559.
        /// </summary>
        public const int MNM_FCM_LOCK_ON_AUTO_LIQUIDATE_FLAG = 53571;
        public const int MNM_IB_LOCK_ON_AUTO_LIQUIDATE_FLAG = 53572;
        public const int MNM_USER_LOCK_ON_AUTO_LIQUIDATE_FLAG = 53573;
        public const int MNM_USER_ORDER_COPY_STATUS = 58206;
        public const int MNM_ACCOUNT_EXPIRY_LIMIT = 53609;
        public const int MNM_TOTAL_EXPOSURE = 57184;
        public const int MNM_CURRENT_TOTAL_EXPOSURE = 57185;
        public const int MNM_USER_AUTO_LIQ_EOD_DRAWDOWN_CURRENT_VALUE = 53537;
        public const int MNM_IB_AUTO_LIQ_EOD_DRAWDOWN_CURRENT_VALUE = 53558;
        public const int MNM_FCM_AUTO_LIQ_EOD_DRAWDOWN_CURRENT_VALUE = 53559;
        public const int MNM_TICKS_MADE = 54225;
        public const int MNM_RELAY = 1001;
        public const int MNM_OPEN_COUNT = 10034;
        public const int MNM_ALGORITHM_VALUE = 50166;
        public const int MNM_PNL_TYPE = 53394;
        public const int MNM_MTM_ACCOUNT_NO_COMM = 54398;
        public const int MNM_RECEIVED_SSBOE = 54829;
        public const int MNM_RECEIVED_USECS = 54830;
        public const int MNM_LAST_GOOD_PRICE = 55017;
        public const int MNM_RMS_OPTION_CASH_ADJUSTED = 57114;
        public const int MNM_DAY_PNL_PRICE = 57960;
        public const int MNM_TIME_SINCE_LAST_SIGNAL = 50126;
        public const int MNM_HIGH_PNL = 53360;
        public const int MNM_LOW_PNL = 53361;
        public const int MNM_ACCOUNT_SYMS_UNFLATTABLE = 54977;
        public const int MNM_SYM_UNFLATTABLE = 54978;
        public const int MNM_OPTION_OPEN_PNL = 57117;
        public const int MNM_OPTION_CLOSED_PNL = 57118;
        public const int MNM_FIRM_N_SESSION_ID = 54004;
        public const int MNM_TOTAL_PRODUCT_CODE_EXPOSURE = 57186;
        public const int MNM_CURRENT_PRODUCT_CODE_EXPOSURE = 57187;
        public const int MNM_RMS_OPTION_AVAILABE_CASH = 57189;
        public const int MNM_CONTRACT_TYPE = 50605;
        public const int MNM_FCM_SOFT_LIMIT_BALANCE = 53590;
        public const int MNM_IB_SOFT_LIMIT_BALANCE = 53591;
        public const int MNM_USER_SOFT_LIMIT_BALANCE = 53592;
        public const int MNM_MARKET_MODE_IDENTIFIER = 55127;
        public const int MNM_MARKET_MODE_TIME = 55126;
        public const int MNM_AUTO_LIQ_EOD_PEAK_ACCOUNT_BALANCE = 53593;
        public const int MNM_LOGIN_EXPIRATION = 53166;
        public const int MNM_MAX_LOT_SIZE = 57192;
        public const int MNM_MIN_CABINET_PRICE = 57195;

        /// <summary>
        /// The only constructor is private and empty, so no outside code can create an instance or
        /// derive from this class, and every member is reached through the type name.
        /// </summary>
        private MnmIds() {
        }
    }
}
