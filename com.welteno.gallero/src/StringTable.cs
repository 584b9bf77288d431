/*
 * Holds the application's shared strings and paths as static members of one class. Most are
 * compile-time constants: embedded-resource name prefixes, file names, window titles, request
 * names, status and order codes with their display captions, user messages and grid column
 * headers. A few are static fields worked out at run time. Field initializers such as
 * RECENT_LOGINS, NODATA and MSGPWDLIMIT run first, in the order they are written. The static
 * constructor then fills ALC and the folder, sound, time-zone and culture fields from the running
 * environment. Reading a const never starts that constructor, because the compiler copies const
 * values into the calling code, but the first read of any static field does.
 */
using System;

using System.IO;

using System.Threading;

using System.Windows.Forms;

using static System.Environment;

namespace com.welteno.gallero {

    /// <summary>
    /// Class with a private constructor and only const or static members, so callers write
    /// StringTable.NAME and never hold an instance. Const values are copied into each calling
    /// assembly when it is compiled. A const edited here therefore reaches another assembly only
    /// after that assembly is rebuilt. Static fields are read from this class at run time.
    /// </summary>
    [Serializable]

    public class StringTable {

        #region CONSTANTS FOR COM INTERFACE

        // Constants

        public const string APPNAME_ROOT = "Welteno Trader";

        /// <summary>
        /// Compact root used to build APPNAMENOSPACE. It is a separate literal from APPNAME_ROOT,
        /// so changing one root name does not change the other.
        /// </summary>
        public const string APPNAME_ROOT_NOSPACE = "GalleRo";

        /// <summary>
        /// Compile-time concatenation that gives "Welteno Trader Pro". It also names the per-user
        /// and shared settings folders in the static constructor, so renaming it moves where saved
        /// settings are looked for.
        /// </summary>
        public const string APPNAME = APPNAME_ROOT + " Pro";

        /// <summary>
        /// Gives "GalleRoPro". Keep the suffix in step with the " Pro" suffix of APPNAME.
        /// </summary>
        public const string APPNAMENOSPACE = APPNAME_ROOT_NOSPACE + "Pro";

        /// <summary>
        /// Four-part version literal. PRODUCTVERSION is defined as this same constant, so both
        /// change together. Because it is const, it can be passed as an attribute argument, which a
        /// static field cannot.
        /// </summary>
        public const string ASSEMBLYVERSION = "17.109.0.0";

        public const string VERSION_EXTENSION = "";

        public const string PRODUCTVERSION = ASSEMBLYVERSION;

        /// <summary>
        /// Prefix that ends in a dot, so a resource file name is appended directly with no
        /// separator. For example, RESFOLDER + "logo.png" gives the prefix with "logo.png" on the
        /// end. The text is the same as RES_ + "Resources." but is written out in full, so an edit
        /// to RES_ does not reach it.
        /// </summary>
        public const string RESFOLDER = "gallero.src.com.welteno.gallero.Resources.";

        /// <summary>
        /// Sibling prefix for the ReleaseNotes folder. Like RESFOLDER, it repeats the RES_ text in
        /// full instead of building on RES_.
        /// </summary>
        public const string RESFOLDER_DOC = "gallero.src.com.welteno.gallero.ReleaseNotes.";

        /// <summary>
        /// Bare file name with no folder part. Whatever reads it has to supply the folder.
        /// </summary>
        public const string TBL_FILE_NAME = "gallero_enc_page_tbl.tbl";

        /// <summary>
        /// Private base for the RES_ prefixes below. It ends in a dot, and each public prefix adds
        /// one or more folder segments that also end in a dot. Being private and const, it is
        /// folded into those constants when they are compiled, and callers only ever see the
        /// finished strings.
        /// </summary>
        private const string RES_ = "gallero.src.com.welteno.gallero.";

        /// <summary>
        /// Public static and not readonly, so any code can reassign it at run time, and every later
        /// reader sees the new name. Unlike the consts around it, it is not copied into callers at
        /// compile time.
        /// </summary>
        public static string CERT_FILE_NAME = "WeltenoCertificate.pk12";

        /// <summary>
        /// For example, RES_KEYS + "x.dat" gives
        /// "gallero.src.com.welteno.gallero.Resources.Keys.x.dat".
        /// </summary>
        public const string RES_KEYS = RES_ + "Resources.Keys.";

        /// <summary>
        /// Image prefixes built from RES_ + "Images." plus a folder name and a dot. For example,
        /// RES_HEADER + "top.png" gives RES_ followed by "Images.Header.top.png".
        /// </summary>
        public const string RES_HEADER = RES_ + "Images.Header.";

        public const string RES_MENU = RES_ + "Images.Menu.";

        /// <summary>
        /// Goes one level deeper than the other image prefixes: after "Images." it adds both
        /// "Launchbar." and "_48.". A file name appended here therefore sits two segments below
        /// Images instead of one.
        /// </summary>
        public const string RES_LAUNCH = RES_ + "Images.Launchbar._48.";

        public const string RES_STATUS = RES_ + "Images.Statusbar.";

        public const string RES_SPLASH = RES_ + "Images.Splash.";

        /// <summary>
        /// The ICO and PNG prefixes share the General folder and differ only in their last segment.
        /// Pick the one whose segment matches the resource's file type.
        /// </summary>
        public const string RES_GENRAL_ICO = RES_ + "Images.General.ICO.";

        public const string RES_GENRAL_PNG = RES_ + "Images.General.PNG.";

        /// <summary>
        /// OMNECONFIGFILE, OMNELICENSEFILE and DEBUGFILE share the base name omneconfig and differ
        /// only by extension (.tbl, .lsa, .txt). Code that strips extensions would map all three to
        /// the same name.
        /// </summary>
        public const string OMNECONFIGFILE = "omneconfig.tbl";

        /// <summary>
        /// Another .tbl name, like OMNECONFIGFILE and TBL_FILE_NAME. Only the base name tells these
        /// files apart.
        /// </summary>
        public const string WELTENOCONFIGFILE = "weltenoconfig.tbl";

        public const string OMNELICENSEFILE = "omneconfig.lsa";

        /// <summary>
        /// Bare file names, like the config names above, with no folder part.
        /// </summary>
        public const string PROXYFILE = "proxyserver.txt";

        /// <summary>
        /// The only .rmc extension among the file-name constants.
        /// </summary>
        public const string DEF_TEMPLATEFILE = "default_templates.rmc";

        /// <summary>
        /// Must be static readonly, not const, because ToLower runs at type initialization. It
        /// gives "welteno trader pro.tbl". ToLower uses the current culture at that moment.
        /// </summary>
        public static readonly string RECENT_LOGINS = APPNAME.ToLower() + ".tbl";

        /// <summary>
        /// Gives "welteno trader pro indicators.tbl". The space before "indicators" is part of the
        /// file name.
        /// </summary>
        public static readonly string RECENT_LOGINS_IND = APPNAME.ToLower() + " indicators.tbl";

        /// <summary>
        /// Shares the omneconfig base with the .tbl and .lsa names above but uses .txt.
        /// </summary>
        public const string DEBUGFILE = "omneconfig.txt";

        public const string GO_WEB_ADDR = "https://tradingapp.example/web/";

        public const string GO_WEB_SUPPORT = "https://support.example/contact";

        /// <summary>
        /// This and the readonly path fields below are assigned only inside the static
        /// constructor's try block. A field whose assignment is never reached keeps the default
        /// value null. This one ends in a backslash, so a file name can be appended directly.
        /// </summary>
        public static readonly string OMNECONFIGPATH;

        /// <summary>
        /// Ends with a backslash when it is the Windows Media folder. When it falls back to the
        /// MyMusic folder, it comes from GetFolderPath with no trailing separator. Code that
        /// appends a file name meets both forms.
        /// </summary>
        public static readonly string SOUNDPATH;

        public static readonly string SENTIMENTSOUNDPATH;

        public static readonly string NEG_SENTIMENTSOUNDPATH;

        /// <summary>
        /// Holds a full path to a .wav file under the startup folder, not a flag. The constructor
        /// does not check that the file exists.
        /// </summary>
        public static readonly string SLOW_COMPUTER;

        /// <summary>
        /// Startup folder plus "Spreadsheets" and a trailing backslash. It is built with string
        /// concatenation, not Path.Combine.
        /// </summary>
        public static readonly string SPREADSHEETPATH;

        /// <summary>
        /// Per-user roaming application-data folder, then a vendor folder, then APPNAME, with no
        /// trailing separator. Renaming APPNAME moves this location.
        /// </summary>
        public static readonly string SAVEDUSRPATH;

        /// <summary>
        /// Same layout as SAVEDUSRPATH but under the machine-wide CommonApplicationData folder, so
        /// all users of the machine share it.
        /// </summary>
        public static readonly string UPDATEPATH;



        /// <summary>
        /// Documents folder plus the vendor folder and a trailing backslash. Unlike SAVEDUSRPATH
        /// and UPDATEPATH, it does not include APPNAME.
        /// </summary>
        public static readonly string LOGPATH;

        /// <summary>
        /// TIMEZONEPURE wrapped as " (X)" with a leading space so it can be appended to text, or
        /// the empty value itself when there is nothing to wrap.
        /// </summary>
        public static readonly string TIMEZONE;

        /// <summary>
        /// Raw value from AppMain.GetTimeZone, stored before TIMEZONE is derived from it.
        /// </summary>
        public static readonly string TIMEZONEPURE;

        /// <summary>
        /// Culture name of the thread that ran the static constructor, taken once. A later change
        /// to that thread's CurrentCulture is not reflected here.
        /// </summary>
        public static readonly string SYSTEM_CULTURE;

        /// <summary>
        /// Worked out at run time: 7.ToString() gives "7". Because it is not a compile-time
        /// constant, it cannot be a case label in a switch. Being public static without readonly,
        /// any code can reassign it.
        /// </summary>
        public static string NODATA = 7.ToString();

        /// <summary>
        /// Gives "14". With NODATA ("7"), BAD_INPUT ("6") and ALREADY_EXISTS ("8"), the four values
        /// are distinct, so an equality test never mistakes one for another. All four are mutable
        /// statics, not consts.
        /// </summary>
        public static string UNKNOWN_REQUEST = 14.ToString();

        public static string BAD_INPUT = 6.ToString();

        public static string ALREADY_EXISTS = 8.ToString();

        /// <summary>
        /// Mutable static, like CERT_FILE_NAME. A reassignment affects every later reader in the
        /// process.
        /// </summary>
        public static string PROCESSNAME = "OM";



        // Messages

        public const string AUTOLIQ_ALERT_TXT = "Part of an Auto Liquidation.";

        public const string CERT_LOG = "MML_TRACE_CERT_VALIDATION";

        /// <summary>
        /// Window titles. Several are equal to other constants: W_ORDER_BOOK and ORDERBOOK are both
        /// "Order Book", W_INDEXES and INDEXES are both "Indexes", W_FUTURE_OPTIONS and FUOPTIONS
        /// are both "Future Options", and W_BINARY_CONTRACTS and BOPTIONS are both "Binary
        /// Contracts". A string compared against them cannot show which constant it came from.
        /// </summary>
        public const string W_RECENT_ORDERS = "Recent Orders";

        public const string W_POSITIONS = "Positions";

        public const string W_QUOTE_BOARD = "Quote Board";

        public const string W_ORDER_BOOK = "Order Book";

        public const string W_FCM_DASHBOARD = "FCM Dashboard";

        public const string W_IB_DASHBOARD = "IB Dashboard";

        public const string W_TRADER_DASHBOARD = "Trader Dashboard";

        public const string W_ORDER_HISTORY = "Order History";

        public const string W_PERF_HISTORY = "Performance History";

        public const string W_OPTIONS_BOARD = "Options Board";

        public const string W_CUSTOM_STRATEGIES = "User Defined Option Strategies";

        public const string W_FUTURE_OPTIONS = "Future Options";

        public const string W_FUTURE_STRATEGIES = "Strategies";

        public const string W_EQ_OPTION_STRATEGIES = "Equity Option Strategies";

        public const string W_SYNTHETIC_BOARD = "Synthetic Board";

        public const string W_MKT_DATA_HISTORY = "Market Data Trade History";

        public const string W_TIME_CHART = "Charts";

        public const string W_ORDER_FLOW = "Order Flow";

        public const string W_DRIP_ORDERS = "Drip Orders";

        public const string W_EASY_TO_BORROW = "Easy to Borrow List";

        public const string W_RESTRICTED_LIST = "Restricted List";

        public const string W_SMAC_PRODUCTS = "SMAC Products";

        public const string W_NT_SYMBOLS = "No Trade Symbols";

        public const string W_MARKET_MAKER = "Market Maker Dashboard";

        public const string W_INDEXES = "Indexes";

        /// <summary>
        /// Starts with a digit. In ordinal string order, '3' (0x33) comes before any letter, so
        /// this title sorts ahead of every title that starts with a letter.
        /// </summary>
        public const string W_WIDGETS = "3rd Party Widgets";

        public const string W_NEWS_SCANNER = "Sentiment Scanner";

        public const string W_MARGIN_RATES = "Margin Rates";

        public const string W_SYMBOL_DASH = "Symbol Dashboard";

        /// <summary>
        /// Eight risk-parameter titles: View and Edit, each for the plain, clearing firm, FCM and
        /// IB forms. Each Edit title differs from its View partner only in the first word, so a
        /// test on the trailing text alone matches both.
        /// </summary>
        public const string W_VIEW_RISK_PARAMS = "View Risk Parameters";

        public const string W_EDIT_RISK_PARAMS = "Edit Risk Parameters";

        public const string W_VIEW_RISK_PARAMS_CF = "View Risk Parameters for Clearing Firm";

        public const string W_EDIT_RISK_PARAMS_CF = "Edit Risk Parameters for Clearing Firm";

        public const string W_VIEW_RISK_PARAMS_FCM = "View Risk Parameters for FCM";

        public const string W_EDIT_RISK_PARAMS_FCM = "Edit Risk Parameters for FCM";

        public const string W_VIEW_RISK_PARAMS_IB = "View Risk Parameters for IB";

        public const string W_EDIT_RISK_PARAMS_IB = "Edit Risk Parameters for IB";

        public const string W_BINARY_CONTRACTS = "Binary Contracts";

        public const string W_PERFORMANCE = "Performance";

        public const string W_FILL_HISTORY = "Fill History";

        public const string W_ADD_SYMBOL = "Add Symbol";

        public const string W_FILTER = "Filter";

        public const string W_TRADE_COPIER = "Trade Copier";

        /// <summary>
        /// Keys in PascalCase with no spaces, unlike the grid captions. For example, N_BUYLIMIT is
        /// "BuyLimit" while GDHBUYLIMIT is "Buy Limit". An ordinal comparison treats the two as
        /// different.
        /// </summary>
        public const string N_MULTICRITERIA = "MultiCriteria";

        public const string N_MULTICR_NAME = "MultiCriteriaName";

        public const string N_MULTICR_STATUS = "MultiCriteriaStatus";

        public const string N_MULTICR_THRES = "MultiCriteriaThreshold";

        /// <summary>
        /// N_MULTICRITERIA is exactly the shared prefix of the five MultiCriteria keys. A
        /// StartsWith("MultiCriteria") test matches all five, so an exact comparison is needed to
        /// single out the base key.
        /// </summary>
        public const string N_MULTICR_MINMAX = "MultiCriteriaMinMax";

        public const string N_PRODUCT = "Product";

        public const string N_ACCOUNT = "Account";

        public const string N_NAME = "Name";

        public const string N_BUYLIMIT = "BuyLimit";

        public const string N_SELLLIMIT = "SellLimit";

        public const string N_LOSSLIMIT = "LossLimit";

        public const string N_MAXQTY = "MaxQty";

        public const string N_COMMFILLRATE = "CommFillRate";

        public const string N_BUYLMRATE = "BuyLongMarginRate";

        public const string N_SELLSMRATE = "SellShortMarginRate";

        public const string N_BUYMPC = "BuyMarginPercentage";

        public const string N_SELLMPC = "SellMarginPercentage";

        public const string N_MINACCBAL = "MinAccountBalance";

        public const string N_NETOVL = "NetOpenValueLimit";

        public const string N_MINMBAL = "MinMarginBalance";

        public const string N_BUYINGPOWMUL = "BuyingPowerMultiplier";

        public const string N_PATTDAYTHR = "PatternDayTraderThreshold";

        public const string N_BUYLFACT = "BuyLongFactor";

        public const string N_SELLSFACT = "SellShortFactor";

        public const string N_CUMPOSLIM = "CumulativePositionLimit";

        public const string N_TOTEXPOSURE = "TotalExposure";

        public const string N_TOTPRODEXP = "TotalProductExposure";

        public const string N_MARGINPC = "MarginPercentage";

        public const string N_DEFCOMM = "DefaultCommission";

        public const string N_MINMGNRATE = "MinMarginRate";

        public const string N_MINSPREADMGN = "MinSpreadMargin";

        public const string N_SPREADMGNPC = "SpreadMarginPercentage";

        public const string N_ACCOPTMPC = "AccountOptionMarginPercentage";

        public const string N_MINOPTMGN = "MinOptionMargin";

        /// <summary>
        /// Only N_AL, N_ALCRI, N_ALTHRES, N_ALMAXMIN and N_ALAT start with "AutoLiquidate".
        /// N_ALDIS, N_ALTRAIL, N_AL_LQO and N_AL_LOCK hold text that starts differently, so a
        /// prefix test on "AutoLiquidate" misses them.
        /// </summary>
        public const string N_AL = "AutoLiquidate";

        public const string N_ALCRI = "AutoLiquidateCriteria";

        public const string N_ALTHRES = "AutoLiquidateThreshold";

        public const string N_ALMAXMIN = "AutoLiquidateMaxMinAccountBalance";

        public const string N_ALDIS = "DisableOnAutoLiquidateFlag";

        public const string N_ALTRAIL = "IgnoreOpenPNLWhenTrailing";

        public const string N_ALAT = "AutoLiquidateAt";

        public const string N_AL_LQO = "LiquidateOnlyOnAutoLiquidate";

        public const string N_AL_LOCK = "LockOnAutoLiquidate";

        /// <summary>
        /// Overnight trio that mirrors the day-time percentage keys, with "Overnight" put in front.
        /// Examples are N_ON_MPC beside N_MARGINPC and N_ON_OPT_MPC beside N_ACCOPTMPC.
        /// </summary>
        public const string N_ON_MPC = "OvernightMarginPercentage";

        public const string N_ON_OPT_MPC = "OvernightOptionMarginPercentage";

        public const string N_ON_SP_MPC = "OvernightSpreadMarginPercentage";

        public const string N_USE_MAB = "UseMinAccountBalance";

        public const string N_USE_ALL = "UseAccountLossLimit";

        public const string N_USE_PLL = "UseProductLossLimit";

        public const string N_PDT_INSTANT = "PatternDayTraderInstantBuyingPowerUpdate";

        public const string N_IGN_QTY_LIM = "IgnoreProductQtyLimits";

        /// <summary>
        /// From/To key pair. The matching grid captions GDHNOTRADING_FROM and GDHNOTRADING_TO state
        /// an HH:mm:ss layout.
        /// </summary>
        public const string N_NO_TRD_FROM = "NoTradingFrom";

        public const string N_NO_TRD_TO = "NoTradingTo";

        /// <summary>
        /// Alert names in plain text. Each is a distinct string, so any of them can serve as a
        /// unique key.
        /// </summary>
        public const string FILLALERT = "Order filled";

        public const string ORDERALERT = "Modify or cancel failed";

        public const string CANCELALERT = "Order canceled";

        public const string PLACEORDERALERT = "New order placed";

        public const string REJORDERALERT = "New order failed before sending to exchange";

        public const string REJEXORDERALERT = "New order rejected by exchange";

        /// <summary>
        /// Longer descriptive wording than the other alert names, with no trailing period.
        /// </summary>
        public const string LEDYELLOWALERT = "Yellow LED indicating slow computer";
        public const string RMSWARNING = "RMS Warning";

        public const string AUTOLIQALERT = "Account auto liquidated";

        public const string PRICEUPALERT = "High price reached";

        public const string PRICEDOWNALERT = "Low price reached";

        /// <summary>
        /// Red and yellow RMS texts. The two differ in their first word and in "alert" versus
        /// "warning".
        /// </summary>
        public const string RMSTHBRALERT = "Red accounts in RMS alert threshold";

        public const string RMSTHBRWARNING = "Yellow accounts in RMS warning threshold";

        public const string ADMINALERT = "Admin Message";

        public const string SENTIMENTALERT = "High Sentiment Alert";

        public const string LOWSENTIMENTALERT = "Negative Sentiment Alert";

        /// <summary>
        /// MSGPWDLIMIT reads this value. MSGPWDLENERROR writes the number out as the word "six" and
        /// does not read it, so changing this constant leaves that message's wording as it is.
        /// </summary>
        public const int PASSWORD_MIN_SIZE = 6;

        public const string CME = "CME";

        public const string CBOT = "CBOT";

        /// <summary>
        /// Route names are all lowercase. With string == or an ordinal comparison, "Manual" would
        /// not match ROUTE_MANUAL.
        /// </summary>
        public const string ROUTE_MANUAL = "manual";

        public const string ROUTE_SIMULATOR = "simulator";

        public const string ROUTE_ELECTRONIC = "electronic";

        public const string ROUTE_GS = "gs";

        public const string ROUTE_FTEN = "ften";

        /// <summary>
        /// Parenthesized and distinct from NONE ("None"), so the two never compare equal.
        /// </summary>
        public const string NOFILE = "(None)";

        /// <summary>
        /// Lowercase keywords. SOD_MODIFY starts with SOD followed by an underscore, so a
        /// StartsWith(SOD) test matches both.
        /// </summary>
        public const string SOD = "sod";

        public const string SOD_MODIFY = "sod_modify";

        public const string RECONN_ACC = "reconnected";

        /// <summary>
        /// ACC_INFO is a prefix of ACC_INFO_REF and ACC_INFO_USER, and SEARCH_ACC is a prefix of
        /// SEARCH_ACC_MULTI. Tell them apart with exact comparison, not StartsWith.
        /// </summary>
        public const string ACC_INFO = "account_info";

        public const string ACC_INFO_REF = "account_info_ref";

        public const string ACC_INFO_USER = "account_info_user";

        public const string SEARCH_ACC = "search_account";

        public const string SEARCH_ACC_MULTI = "search_account_multi";

        /// <summary>
        /// INACTIVE_ACC contains ACTIVE_ACC as a substring. Contains("active") is true for both, so
        /// a substring test cannot tell them apart.
        /// </summary>
        public const string INACTIVE_ACC = "inactive";

        public const string ACTIVE_ACC = "active";

        public const string ADMIN_ONLY = "admin only";

        public const string DONE_FOR_DAY = "done for day";

        /// <summary>
        /// The value contains " | ". Splitting it on '|' would cut this single name into two
        /// pieces.
        /// </summary>
        public const string LOCAL_GATEWAY = "R | Trader Pro (on this machine)";

        public const string CLEAR_OB = "clear order book";

        /// <summary>
        /// Custom DateTime pattern: two-digit day, dash, abbreviated month name, dash, two-digit
        /// year. The month name comes from the culture passed to ToString, or from the current
        /// culture when none is given.
        /// </summary>
        public const string DAY_FORMAT = "dd-MMM-yy";

        public const string NODAY_FORMAT = "MMM-yy";

        /// <summary>
        /// In .NET custom formats, four or more M's give the full month name, so "MMMMM" acts like
        /// "MMMM". "yyyy" gives a four-digit year.
        /// </summary>
        public const string DAY_FORMAT_EXT = "dd MMMMM yyyy";

        public const string NODAY_FORMAT_EXT = "MMMMM yyyy";

        /// <summary>
        /// Abbreviated month name followed directly by the two-digit day, with no separator.
        /// NODAY_FORMAT_O keeps the month part only.
        /// </summary>
        public const string DAY_FORMAT_O = "MMMdd";

        public const string NODAY_FORMAT_O = "MMM";

        /// <summary>
        /// Six digits, year then month then day. In NODAY_FORMAT_TKN the trailing 01 is copied
        /// literally, so every date in a month formats to the same yyMM01 string, as if it were the
        /// first day.
        /// </summary>
        public const string DAY_FORMAT_TKN = "yyMMdd";

        public const string NODAY_FORMAT_TKN = "yyMM01";

        /// <summary>
        /// Four distinct source names for an action: button, menu, hotkey and click.
        /// </summary>
        public const string M_BUTTON = "Button";

        public const string M_MENU = "Menu";

        public const string M_HOTKEY = "Hotkey";

        public const string M_CLICK = "Click";

        public const string REV_POS = "REV_POS";

        /// <summary>
        /// The JOIN_ constants hold values that start with "JOI_", not "JOIN_". Text built from the
        /// constant's name would not equal its value.
        /// </summary>
        public const string JOIN_BAA = "JOI_BAA";

        public const string JOIN_BID = "JOI_BID";

        public const string JOIN_ASK = "JOI_ASK";

        public const string CAN_ALL = "CAN_ALL";

        public const string CAN_FLT = "CAN_FLT";

        /// <summary>
        /// Buy and sell codes pair by suffix: BUY_MKT/SELL_MKT, BUY_TKS/SELL_TKS, and
        /// BUY_ASK/SELL_BID. The last pair names opposite sides of the book.
        /// </summary>
        public const string BUY_MKT = "BUY_MKT";

        public const string SELL_MKT = "SELL_MKT";

        public const string BUY_TKS = "BUY_TKS";

        public const string SELL_TKS = "SELL_TKS";

        public const string BUY_ASK = "BUY_ASK";

        public const string SELL_BID = "SELL_BID";

        public const string LNK_OCO = "LNK_OCO";

        public const string PLACE_ORDER_TXT = "Place Order";

        public const string MODIFY_ORDER_TXT = "Modify Order";

        public const string TRADEBAR = "Trade Bar";

        /// <summary>
        /// MSGCONTRACT and MSGSYMBOL are the same string. MSGACCOUNT ("Select an account") and
        /// MSGSELECTACCOUNT ("Select an Account") differ only in case, so a case-insensitive
        /// comparison treats them as equal.
        /// </summary>
        public const string MSGACCOUNT = "Select an account";

        public const string MSGCONTRACT = "Select a symbol";

        public const string MSGRECIPIENT = "Select a recipient";

        public const string MSGSYMBOL = "Select a symbol";

        public const string MSGSYNSYMBOL = "Select a synthetic symbol";

        public const string MSGORDER = "Select an order";

        public const string MSGTOKEN = "Select a token";

        public const string MSGPOSITION = "Select a position";

        public const string MSGPRODUCT = "Select a product";

        public const string MSGFCM = "Select a FCM";

        public const string MSGIB = "Select an IB";

        public const string MSGUSER = "Select a user";

        public const string MSGACCTYPE = "Select Account Type";

        public const string MSGACCSTATUS = "Select Account Status";

        public const string MSGCURRENCY = "Select Currency";

        public const string MSGDURATION = "Exchange not available";

        /// <summary>
        /// Prompts that ask for input use the word "Enter". The empty-field messages below use "is
        /// empty" instead.
        /// </summary>
        public const string MSGIBNUMBER = "Enter IB Numberr";

        public const string MSGFIRMID = "Enter Firm Id";

        public const string MSGACCOUNTID = "Enter Account Id";

        public const string MSGCONTRACTNAME = "Enter the symbol name";

        public const string MSGMAXORDQTY = "Enter Max Order Quantity";

        public const string MSGSPINVALUE = "Select an Order Size";

        /// <summary>
        /// Only MSGOLDPWD among the "is empty" messages ends with a period, so joining several of
        /// these gives uneven punctuation.
        /// </summary>
        public const string MSGOLDPWD = "Old password is empty.";

        public const string MSGFIRSTNAME = "First name is empty";

        public const string MSGLASTNAME = "Last name is empty";

        public const string MSGLOSSLIMIT = "Loss limit is empty";

        public const string MSGBUYLIMIT = "Buy limit is empty";

        public const string MSGSELLLIMIT = "Sell limit is empty";

        public const string MSGUSERID = "User Id is empty";

        public const string MSGIBACCNUMBER = "IB Account Number is empty";

        public const string MSGIBNAME = "IB Name is empty";

        public const string MSGFIRMNAME = "Firm Name is empty";

        public const string MSGACCNAME = "Account Name is empty";

        public const string MSGCASH = "Cash is empty";

        /// <summary>
        /// Threshold messages that start with "Invalid Auto Liquidate". They differ from each other
        /// only in the trailing words.
        /// </summary>
        public const string MSGALTV = "Invalid Auto Liquidate Threshold Value";

        public const string MSGALTVEOD = "Invalid Auto Liquidate EOD Threshold Value";

        public const string MSGPEAKBAL = "Invalid Auto Liquidate Peak Account Balance";

        /// <summary>
        /// MSGSAVESETTINGCON and MSGRMSTEMPLCON hold the same question, and MSGDEFSETTINGCON asks
        /// about clearing instead. Each confirmation has a separate result message (MSGDEFSETTING,
        /// MSGSAVESETTING).
        /// </summary>
        public const string MSGDEFSETTINGCON = "Do you want to clear the existing template?";

        public const string MSGDEFSETTING = "Old template has been replaced with the default template";

        public const string MSGSAVESETTINGCON = "Do you want to replace the existing template?";

        public const string MSGSAVESETTING = "The template has been saved";

        /// <summary>
        /// MSGAPPEXITUNGRACE, MSGAPPEXITGRACE and MSGAPPEXITNOLOGIN are the same text, so a dialog
        /// shows no difference between the three cases.
        /// </summary>
        public const string MSGAPPEXITUNGRACE = "Do you want to exit the application?";

        public const string MSGAPPEXITGRACE = "Do you want to exit the application?";

        public const string MSGAPPRESTGRACE_S = "Continue with the restart?";

        /// <summary>
        /// Contains "\n", so it shows on two lines: the statement first, then the question.
        /// </summary>
        public const string MSGAPPRESTGRACE = "Restart is required for some changes to apply.\nDo you want to restart now?";

        public const string MSGAPPEXITNOLOGIN = "Do you want to exit the application?";

        public const string MSGAPPLOGOUT = "Do you want to logout?";

        public const string MSGAPPFORCELOGOUT = "Do you want to save settings before you exit?";

        public const string MSGPLACEORDERACC = "No details exist for the selected account";

        public const string MSGSUCCESS = "Success!";

        public const string MSGMSGCONFIRM = "Message Sent";

        /// <summary>
        /// "\n\n" puts a blank line between the two sentences.
        /// </summary>
        public const string MSGRECIPIENTEMPTY = "Message could not be sent.\n\nYou must specify one or more recipients for the message.";

        public const string MSGTAG = "Key is null";

        public const string MSGNOOH = "No history for this order";

        public const string MSGPRIV = "You do not have enough privileges to perform this operation";

        /// <summary>
        /// Text only. The two-character minimum it states is not enforced anywhere in this class.
        /// </summary>
        public const string MSGSEARCHCRITERIA = "The search criteria should be at least 2 characters";

        public const string MSGACCASSIGN = "No accounts have been assigned";

        /// <summary>
        /// Built during type initialization from PASSWORD_MIN_SIZE. With 6, it gives "Password must
        /// be at least 6 characters.". Turning the int into a string keeps the expression from
        /// being a constant, so this is a static field and not a const.
        /// </summary>
        public static string MSGPWDLIMIT = "Password must be at least " + PASSWORD_MIN_SIZE + " characters.";

        public const string MSGPWDCONFIRM = "Passwords are not matching.";

        public const string MSGEIDCONFIRM = "Email-Ids not matched";

        public const string MSGADDCONTRACT = "No symbols added";

        public const string MSGSEARCHBTREE = "No symbols found ";

        public const string MSGDATASTOREERROR = "Unable to get data from data store";

        public const string MSGRMSACCERROR = "No account exists for this IB";

        public const string MSGCLEARERROR = "Unable to clear Old Data";

        /// <summary>
        /// Ends with ": " so that a value can follow. For example, MSGTICK + "12.5" gives "Unable
        /// to convert the raw price to ticks: 12.5".
        /// </summary>
        public const string MSGTICK = "Unable to convert the raw price to ticks: ";

        public const string MSGNOSYMBOLINFO = "Insufficient symbol information";

        /// <summary>
        /// Spells the minimum length as a word instead of reading PASSWORD_MIN_SIZE.
        /// </summary>
        public const string MSGPWDLENERROR = "Password should be at least six characters long.";

        public const string MSGPWDSPCERROR = "Password should not begin or end with a space.";

        /// <summary>
        /// Phrased as a yes/no question, unlike the plain error statements around it.
        /// </summary>
        public const string MSGEIDERROR = "The specified e-mail address does not appear to be valid, do you want to use it anyway?";

        public const string MSGPWDRESET = "Password successfully reset";

        public const string MSGPWDCHANGE = "Password change successful";

        public const string MSGACCMODIFY = "Account modify successful";

        /// <summary>
        /// The embedded "\n" moves the instruction to its own line.
        /// </summary>
        public const string MSGINVTRIGSYMBOL = "Invalid trigger symbol. \nAdd this symbol in Order Book or Quote Board first.";

        public const string MSGORDERPRICE = "Invalid Order Price";

        /// <summary>
        /// Ends with ": " to take the size after it, in the same way as MSGTICK.
        /// </summary>
        public const string MSGORDERSIZE_I = "Invalid order size: ";

        public const string MSGSTOPPRICE = "Invalid Stop Price";

        public const string MSGTRIGPRICE = "Invalid Trigger Price";

        public const string MSGREMFILTERERROR = "Error in clearing filters";

        public const string MSGOMNMNULL = "Null OMNM object returned";

        public const string MSGUSERNOTEXIST = "User does not exist";

        /// <summary>
        /// Has a trailing space, unlike EXITPOSITION ("Exit Position") and GDHEXITPOSITION. The
        /// three are not equal under ordinal comparison.
        /// </summary>
        public const string MSGEXITPOSITION = "Exit Position ";

        public const string MSGINVALIDSYMBOL = "Invalid Symbol..";

        public const string MSGDELETECONTRACT = "Delete this symbol?";

        public const string MSGPRODUCTADDED = "Product aleady added";

        public const string MSGSYMBOLADDED = "Symbol aleady added";

        public const string MSGINVALIDPRODUCT = "Invalid Product";

        public const string MSGRMSTEMPLCON = "Do you want to replace the existing template?";

        public const string MSGRMSRETTEMPL = "Do you want to retrieve the template?";

        public const string MSGCHKSAVESETTING = "Save current settings";

        public const string MSGTEMPLATENAME = "Specify a name for this template";

        public const string MSGINVTEMPLATE = "Invalid template";

        public const string TOOL_NOACC = "(No Account Selected)";

        public const string MSGROUSER = "Read Only User";

        public const string MSGRODISCONN = "Not connected";

        public const string MSGRESTRICTED = "Restricted symbol";

        /// <summary>
        /// Completion codes, paired by name with the _C captions below. FAILURECOMPLETE ("FA")
        /// starts with FILLCOMPLETE ("F"), so a StartsWith("F") test matches both. The three PFB
        /// codes share the "PFB" prefix.
        /// </summary>
        public const string FILLCOMPLETE = "F";

        public const string CANCELCOMPLETE = "C";

        public const string REJECTCOMPLETE = "R";

        public const string STOPCOMPLETE = "S";

        public const string FAILURECOMPLETE = "FA";

        public const string UNKNOWNCOMPLETE = "U";

        public const string PFBCCOMPLETE = "PFBC";

        public const string PFBRCOMPLETE = "PFBR";

        public const string PFBFCOMPLETE = "PFBF";

        public const string TUICOMPLETE = "TUI";

        public const string SYSCOMPLETE = "SYS";

        public const string OCOCOMPLETE = "OCOC";

        /// <summary>
        /// Captions for the codes above. CANCELCOMPLETE has two: CANCELCOMPLETE_C and
        /// CANCELCOMPLETE_MC. Nothing in this class links a code to its caption, so adding a code
        /// means adding its caption by hand.
        /// </summary>
        public const string FILLCOMPLETE_C = "Filled";

        public const string PFBCCOMPLETE_C = "Partially Filled, Balance Cancelled";

        public const string PFBRCOMPLETE_C = "Partially Filled, Balance Rejected";

        public const string PFBFCOMPLETE_C = "Partially Filled, Balance Failed";

        public const string CANCELCOMPLETE_C = "Cancelled";

        public const string CANCELCOMPLETE_MC = "Manually Cancelled";

        public const string REJECTCOMPLETE_C = "Rejected";

        public const string STOPCOMPLETE_C = "Stopped";

        public const string FAILURECOMPLETE_C = "Failed";

        public const string UNKNOWNCOMPLETE_C = "Unknown";

        public const string TUICOMPLETE_C = "Trade Under Investigation";

        public const string SYSCOMPLETE_C = "System rejected the request";

        public const string OCOCOMPLETE_C = "OCO Cancelled";

        /// <summary>
        /// Quote-field captions. BIDSIZE is equal to GDHBIDSIZE and GDHBIDVOLUMENEW ("Bid Size").
        /// </summary>
        public const string ASKPRICE = "Ask Price";

        public const string BIDPRICE = "Bid Price";

        public const string ASKSIZE = "Ask Size";

        public const string BIDSIZE = "Bid Size";

        /// <summary>
        /// Role display names in the same order as the codes below.
        /// </summary>
        public const string WELTENOADMIN = "Welteno Admin";

        public const string FCMADMIN = "FCM Admin";

        public const string IBADMIN = "IB Admin";

        public const string TRADER = "Trader";

        /// <summary>
        /// Role codes "0" to "3", one for each display name above in the same order: Welteno
        /// Admin, FCM Admin, IB Admin, Trader.
        /// </summary>
        public const string WELTENOADMIN_C = "0";

        /// <summary>
        /// The role codes are the single digits "1" to "3". FCMADMIN_C equals READWRITE and
        /// MRKTVAL_POSITIVE, so the string "1" alone does not show which constant was meant.
        /// </summary>
        public const string FCMADMIN_C = "1";

        public const string IBADMIN_C = "2";

        public const string TRADER_C = "3";

        /// <summary>
        /// GUI_BKT_REQUEST ("bracket pending") starts with this value, so a StartsWith(BRACKET)
        /// test matches both.
        /// </summary>
        public const string BRACKET = "bracket";

        /// <summary>
        /// Signed forms of INFINITY ("infinity"). The three are distinct strings; only the sign
        /// character separates the two signed ones from each other.
        /// </summary>
        public const string NEGINFINITY = "-infinity";

        public const string POSINFINITY = "+infinity";

        public const string LAUNCHBAR = "Launch Bar";

        public const string AUTOLIQ_USR_TEXT = "Set Me As Auto-Liquidate User";

        /// <summary>
        /// Category captions. EQUITY is the plural "Equities", while EQUITY_INSTR is "Equity".
        /// SPREADS is "Spreads", while SPREAD is "Spread".
        /// </summary>
        public const string FUTURES = "Futures";

        public const string EQOPTIONS = "Equity Options";

        public const string EQSTRATEGIES = "Equity Strategies";

        public const string FUOPTIONS = "Future Options";

        public const string FUSTRATEGIES = "Future Strategies";

        public const string SPREADS = "Spreads";

        public const string EQUITY = "Equities";

        public const string SPOT = "Spot";

        public const string SYNTHETIC = "Synthetic";

        public const string INDEXES = "Indexes";

        public const string INDEXOPTIONS = "Index Options";

        public const string BOPTIONS = "Binary Contracts";

        public const string ALL = "All";

        public const string EVERYTHING = "All Instruments";

        /// <summary>
        /// Each FIELD constant joins three literals at compile time. FUTUREFIELD is
        /// "10116eqFUTURE". In the values with spaces, "\\ " puts a literal backslash before each
        /// space, so EQOPTIONFIELD is "10116eqEQUITY\ OPTION".
        /// </summary>
        public const string FUTUREFIELD = "10116" + "eq" + "FUTURE";

        public const string EQOPTIONFIELD = "10116" + "eq" + "EQUITY\\ OPTION";

        public const string EQSTRATEGYFIELD = "10116" + "eq" + "EQUITY\\ STRATEGY";

        public const string INDEXFIELD = "10116" + "eq" + "INDEX";

        /// <summary>
        /// FUTUREFIELD is a prefix of FUOPTIONFIELD and FUSTRATEGYFIELD. INDEXFIELD is a prefix of
        /// INDOPTIONFIELD, and EQUITYFIELD is a prefix of EQOPTIONFIELD and EQSTRATEGYFIELD. A
        /// prefix or substring test cannot separate these pairs.
        /// </summary>
        public const string FUOPTIONFIELD = "10116" + "eq" + "FUTURE\\ OPTION";

        public const string BOPTIONFIELD = "10116" + "eq" + "BINARY\\ CONTRACT";

        public const string INDOPTIONFIELD = "10116" + "eq" + "INDEX\\ OPTION";

        public const string FUSTRATEGYFIELD = "10116" + "eq" + "FUTURE\\ STRATEGY";

        public const string SPREADFIELD = "10116" + "eq" + "SPREAD";

        public const string SPOTFIELD = "10116" + "eq" + "SPOT";

        public const string SYNFIELD = "10116" + "eq" + "SYNTHETIC";

        public const string EQUITYFIELD = "10116" + "eq" + "EQUITY";

        public const string SPREAD = "Spread";

        public const string EQUITY_INSTR = "Equity";

        /// <summary>
        /// Two-part key pairs, such as System with OrderSystem and Gateway with OrderGateway.
        /// REG_AGG stands alone.
        /// </summary>
        public const string REG_SYSTEM = "System";

        public const string REG_GATEWAY = "Gateway";

        public const string REG_ORDSYSTEM = "OrderSystem";

        public const string REG_ORDGATEWAY = "OrderGateway";

        public const string REG_AGG = "Aggregated";

        /// <summary>
        /// FCA and CCA are both substrings of FOCCA. A Contains test for either one also matches
        /// FOCCA.
        /// </summary>
        public const string FOCCA = "FOCCA";

        public const string FCA = "FCA";

        public const string CCA = "CCA";

        public const string DNI = "dni";

        /// <summary>
        /// The value is "open". OPEN_PENDING ("open pending") starts with it, so StartsWith("open")
        /// matches both. Compare these state strings exactly.
        /// </summary>
        public const string PENDING = "open";

        public const string OPEN_PENDING = "open pending";

        public const string PARTIAL_FILL = "partial";

        public const string CANCEL_PENDING = "cancel pending";

        public const string MODIFIED_PENDING = "modify pending";

        /// <summary>
        /// MODIFIED ("modified") is a prefix of MODTRIGGERPENDING and MODRELPENDING, whose values
        /// start with "modified, ".
        /// </summary>
        public const string MODIFIED = "modified";

        /// <summary>
        /// PENDING_OM, MODIFY_PENDING_OM and CANCEL_PENDING_OM are capitalized phrases ending in
        /// "received from client". The other state strings are lowercase.
        /// </summary>
        public const string PENDING_OM = "Order received from client";

        public const string REL_PENDING = "release pending";

        public const string STP_PENDING = "trigger pending";

        public const string CREATED = "order created";

        /// <summary>
        /// GUIORDREQUEST, GUI_OCO_REQUEST and GUI_BKT_REQUEST are in-flight states. GUIORDFAILED is
        /// capitalized like FAILED.
        /// </summary>
        public const string GUIORDREQUEST = "waiting for infrastructure acknowledgement";

        public const string GUIORDFAILED = "Failed to send";

        public const string GUI_OCO_REQUEST = "oco pending";

        public const string GUI_BKT_REQUEST = "bracket pending";

        public const string MODTRIGGERPENDING = "modified, trigger pending";

        public const string MODRELPENDING = "modified, release pending";

        /// <summary>
        /// Holds the same text as SENT_TO_EXCG. A switch cannot use both as case labels, because
        /// duplicate case values do not compile.
        /// </summary>
        public const string ORDER_SENT = "order sent to exch";

        public const string MODIFY_PENDING_OM = "Modify received from client";

        public const string CANCEL_PENDING_OM = "Cancel received from client";

        public const string ORDER_REC_GWY = "order received by exch gateway";

        public const string SENT_TO_EXCG = "order sent to exch";

        /// <summary>
        /// COMPLETE is lowercase, while FAILED is "Failed", which is the same string as
        /// FAILURECOMPLETE_C.
        /// </summary>
        public const string COMPLETE = "complete";

        public const string FAILED = "Failed";

        /// <summary>
        /// Order-type codes. LIMIT ("L") is a prefix of TOUCH_LIMIT ("LIT"), and MARKET ("M") is a
        /// prefix of TOUCH_MARKET ("MIT") and MARKET_TO_LIMIT ("MTL"). Codes must be compared
        /// whole.
        /// </summary>
        public const string LIMIT = "L";

        public const string STOPLOSS_LIMIT = "SLMT";

        public const string STOPLOSS_MARKET = "STP";

        public const string MARKET = "M";

        public const string TOUCH_LIMIT = "LIT";

        public const string TOUCH_MARKET = "MIT";

        public const string MANUAL_FILL = "E";

        public const string MARKET_TO_LIMIT = "MTL";

        /// <summary>
        /// The four peg codes share the "PegNBBO" prefix and differ in their endings: Mkt, Inside,
        /// Mid and AltMid.
        /// </summary>
        public const string PEG_MKT = "PegNBBOMkt";

        public const string PEG_INSIDE = "PegNBBOInside";

        public const string PEG_MID = "PegNBBOMid";

        public const string PEG_ALTMID = "PegNBBOAltMid";

        /// <summary>
        /// EDGX codes paired by name with the EDGX _C captions below. EDGX_HID and EDGX_HID_C are
        /// both "Hidden", so for this one the code and caption cannot be told apart.
        /// </summary>
        public const string EDGX_MM = "MidPointMatch";

        public const string EDGX_HNS = "HideNotSlide";

        public const string EDGX_PA = "PriceAdjust";

        public const string EDGX_MPA = "MultiplePriceAdjust";

        public const string EDGX_SRP = "RePrice";

        public const string EDGX_CB = "CancelBack";

        public const string EDGX_HID = "Hidden";

        public const string EDGX_ISO = "ISO";

        public const string EDGX_LOO = "LOO";

        public const string EDGX_LOC = "LOC";

        /// <summary>
        /// Captions for the order-type codes. MARKET_TO_LIMIT_C spells out what the short code
        /// "MTL" carries.
        /// </summary>
        public const string LIMIT_C = "Limit";

        public const string MARKET_C = "Market";

        public const string STOPLOSS_LIM_C = "Stop Limit";

        public const string STOPLOSS_MKT_C = "Stop Market";

        public const string TOUCH_LIM_C = "Limit if Touched";

        public const string TOUCH_MKT_C = "Market if Touched";

        public const string MANUAL_FILL_C = "Manual Fill";

        public const string MARKET_TO_LIMIT_C = "Market to Limit";

        public const string PEG_MKT_C = "Peg to NBBO Market";

        public const string PEG_INSIDE_C = "Peg to NBBO Inside";

        public const string PEG_MID_C = "Peg to NBBO Midpoint";

        public const string PEG_ALTMID_C = "Peg to NBBO Alternate Midpoint";

        public const string EDGX_MM_C = "MidPoint Match";

        public const string EDGX_HNS_C = "Hide Not Slide";

        public const string EDGX_PA_C = "Price Adjust";

        public const string EDGX_MPA_C = "Multiple Price Adjust";

        /// <summary>
        /// "Single Re-Price" captions the code "RePrice". The caption's wording differs from the
        /// code's.
        /// </summary>
        public const string EDGX_SRP_C = "Single Re-Price";

        public const string EDGX_CB_C = "Cancel Back";

        public const string EDGX_HID_C = "Hidden";

        public const string EDGX_ISO_C = "Intermarket Sweep";

        public const string EDGX_LOO_C = "Listing Market Open";

        public const string EDGX_LOC_C = "Listing Market Close";

        /// <summary>
        /// Side codes. SELL ("S") is a prefix of SELLSHORT ("SS"), which is in turn a prefix of
        /// SELLSHORTEX ("SSE"). SELL also equals STOPCOMPLETE and GDHS. Compare exactly.
        /// </summary>
        public const string BUY = "B";

        public const string SELL = "S";

        public const string SELLSHORT = "SS";

        public const string SELLSHORTEX = "SSE";

        /// <summary>
        /// Captions in the same order as the side codes above.
        /// </summary>
        public const string BUY_C = "Buy";

        public const string SELL_C = "Sell";

        public const string SELL_SHORT_C = "Sell Short";

        public const string SELL_SHORT_EX_C = "Sell Short Exempt";

        public const string UPDATE = "OB_Update";

        /// <summary>
        /// Lowercase RR_ values against capitalized C_ captions: "enabled"/"Enabled" and "yes"/"no"
        /// against "Yes"/"No". An ordinal comparison treats each pair as different.
        /// </summary>
        public const string RR_ENABLED = "enabled";

        public const string RR_DISABLED = "disabled";

        public const string C_ENABLED = "Enabled";

        public const string C_DISABLED = "Disabled";

        public const string RR_YES = "yes";

        public const string RR_NO = "no";

        public const string C_YES = "Yes";

        public const string C_NO = "No";

        /// <summary>
        /// Menu captions. PULL is a prefix of PULLALL, PULLBIDS and PULLOFFERS.
        /// </summary>
        public const string PULL = "Pull";

        public const string PULLALL = "Pull All";

        public const string PULLBIDS = "Pull Bids";

        public const string PULLOFFERS = "Pull Offers";

        public const string EXITPOSITION = "Exit Position";

        public const string EXITALL = "Exit All";

        /// <summary>
        /// Ends with "..." as the caption text. SAVESETTINGS_OK and SAVESETTING_NOTOK are separate
        /// result strings.
        /// </summary>
        public const string SAVESETTINGS = "Save Window...";

        public const string CLONEWINDOW = "Clone Window";

        public const string DEFAULTSETTINGS = "Restore Original Template as Default";

        public const string ADDCONTRACT = "Add Contract";

        public const string DELETECONTRACT = "Delete Contract";

        public const string GRIDFONT = "Change Display...";

        public const string ATTACHWINDOW = "Attach Window";

        public const string RELEASEWINDOW = "Release Window";

        public const string ORDERBOOK = "Order Book";

        public const string HIDETRADEBAR = "Hide Tradebar";

        public const string SHOWTRADEBAR = "Show Tradebar";

        /// <summary>
        /// Short button captions, each a single word.
        /// </summary>
        public const string SMADD = "Add";

        public const string SMREMOVE = "Remove";

        public const string SMCLEAR = "Clear";

        public const string SMSEND = "Send";

        /// <summary>
        /// Font command captions. The size commands are "Increase FontSize" and "Decrease
        /// FontSize", with FontSize written as one word.
        /// </summary>
        public const string BOLD = "Bold";

        public const string ITALIC = "Italic";

        public const string UNDERLINE = "Underline";

        public const string INCREASEFONTSIZE = "Increase FontSize";

        public const string DECREASEFONTSIZE = "Decrease FontSize";

        public const string SEARCH = "Search";

        public const string SEARCHIN = "Search within results from above";

        public const string STOPSEARCH = "Stop Search";

        /// <summary>
        /// Template captions. The identifiers spell TEMPLETE, while the values spell "Template".
        /// </summary>
        public const string SAVETEMPLETE = "Save Template";

        public const string RETRIEVETEMPLETE = "Retrieve Template";

        public const string FETCHALL = "Fetch Today's Orders";

        public const string TOGGLETAB = "Toggle tabbed mode";

        public const string EXPORTASCSV = "Export as CSV";

        /// <summary>
        /// Request names in lowercase snake_case with a "gui_" prefix. ADDACCOUNT and MODIFYACCOUNT
        /// in this run hold the captions "Add Account" and "Modify Account" instead, so they do not
        /// follow that pattern.
        /// </summary>
        public const string GETFCM = "gui_get_fcm";

        public const string GETIB = "gui_get_ib";

        public const string GETPRODUCTS = "gui_get_rms_products_all";

        public const string SETPRODUCTS = "gui_set_rms_products_all";

        public const string GETUSERS = "gui_list_users";

        public const string GETWELTENOADMIN = "gui_list_welteno_admin";

        public const string GETFCMADMIN = "gui_list_fcm_admin";

        public const string GETIBADMIN = "gui_list_ib_admin";

        public const string GETTRADER = "gui_list_trader";

        public const string ADDUSER = "gui_add_user";

        public const string MODUSER = "gui_modify_user";

        public const string ADDIB = "gui_add_ib";

        public const string ADDACCOUNT = "Add Account";

        public const string MODIFYACCOUNT = "Modify Account";

        public const string GETUSERACCOUNTS = "gui_list_accounts_user";

        public const string GETACCOUNTSFCM = "gui_list_accounts_fcm";

        public const string GETACCOUNTSIB = "gui_list_accounts_ib";

        public const string ASSIGNACCOUNTS = "gui_assign_accounts_to_user";

        public const string REMOVEACCOUNTS = "gui_remove_account_from_user";

        public const string SEARCHBTREE = "gui_search_btree";

        /// <summary>
        /// GETSYMBOLDETAILS is a prefix of GETSYMBOL_TOUCH, GETSYMBOL_TPRICE and GETSYMDETAILLOGIN.
        /// All four start with "gui_get_symbol_details", so matching has to be exact.
        /// </summary>
        public const string GETSYMBOLDETAILS = "gui_get_symbol_details";

        public const string GETSYMBOL_TOUCH = "gui_get_symbol_details_touch";

        public const string GETSYMBOL_TPRICE = "gui_get_symbol_details_price";

        public const string GETSYMDETAILLOGIN = "gui_get_symbol_details_login";

        public const string SENDMESSAGE = "gui_send_message";

        public const string GETACCOUNTINFO = "gui_get_account_info";

        public const string GETSYMDETAILSONLY = "gui_get_sym_details_only";

        /// <summary>
        /// SETUSERSETTINGS is a prefix of the four suffixed forms, and SETUSERSETTINGS_R
        /// ("..._restart") is a prefix of SETUSERSETTINGS_RA ("..._restart_admin"). Check the
        /// longer names first, or compare exactly.
        /// </summary>
        public const string SETUSERSETTINGS_L = "gui_set_user_settings_logout";

        public const string SETUSERSETTINGS_X = "gui_set_user_settings_exit";

        public const string SETUSERSETTINGS_R = "gui_set_user_settings_restart";

        public const string SETUSERSETTINGS_RA = "gui_set_user_settings_restart_admin";

        public const string SETUSERSETTINGS = "gui_set_user_settings";

        /// <summary>
        /// GETUSERSETTINGS is a prefix of GETUSERSETTINGS_L ("gui_get_user_settings_login").
        /// </summary>
        public const string GETUSERSETTINGS_L = "gui_get_user_settings_login";

        public const string GETUSERSETTINGS = "gui_get_user_settings";

        public const string GETORDERPARAMS = "gui_get_order_params";

        public const string SETTHRESHOLDS = "gui_set_thresholds";

        public const string GETTHRESHOLDS = "gui_get_thresholds";

        public const string GETSAVEDWINDOWS = "gui_get_saved_windows";

        public const string SETSAVEDWINDOW = "gui_set_saved_window";

        public const string DELSAVEDWINDOW = "gui_delete_saved_window";

        public const string AMISHARED = "gui_am_i_shared";

        public const string SETATLSSM = "gui_set_account_ssm";

        /// <summary>
        /// Values share "Login_" and go by the text after it: RMS, Order, Indicator, EventTrade,
        /// Repository, History and Price. Go by the value, not by the identifier suffix; for
        /// example, LOGIN_BRD is "Login_Price".
        /// </summary>
        public const string LOGIN_RMS = "Login_RMS";

        public const string LOGIN_INT = "Login_Order";

        public const string LOGIN_IND = "Login_Indicator";

        public const string LOGIN_EVT = "Login_EventTrade";

        public const string LOGIN_REP = "Login_Repository";

        public const string LOGIN_HIS = "Login_History";

        public const string LOGIN_BRD = "Login_Price";

        /// <summary>
        /// DUMMYLOGIN uses the same capitalized underscore style as the LOGIN_ keys but does not
        /// start with "Login_".
        /// </summary>
        public const string DUMMYLOGIN = "Dummy_Login";

        public const string LOGOUT = "Logout";

        public const string NONE = "None";

        public const string GETCASH = "gui_get_cash";

        /// <summary>
        /// Lacks the "gui_" prefix that most request names carry, as does GETUSERINFO, which is in
        /// PascalCase.
        /// </summary>
        public const string SETMINBAL = "check_acct_min_bal";

        public const string GETOPTEXCHANGES = "gui_get_exchanges";

        public const string GETOPTEXPIRIES = "gui_get_expiries";

        /// <summary>
        /// Success messages named by role. Each ends with "was successfully Modified", with a
        /// capital M.
        /// </summary>
        public const string MSGMODTRADER = "Trader was successfully Modified";

        public const string MSGMODIBADMIN = "IB Admin was successfully Modified";

        public const string MSGMODFCMADMIN = "FCM Admin was successfully Modified";

        public const string MSGMODRADMIN = "Welteno Admin was successfully Modified";

        /// <summary>
        /// Plural group captions, one per role, in the same order as the role names.
        /// </summary>
        public const string TVRADMINS = "Welteno Admins";

        public const string TVFCMADMINS = "FCM Admins";

        public const string TVIBADMINS = "IB Admins";

        public const string TVTRADERS = "Traders";

        /// <summary>
        /// Two characters, a comma and a space. For example, string.Join(COMMA, new[] { "A", "B" })
        /// gives "A, B".
        /// </summary>
        public const string COMMA = ", ";

        public const string GETUSERINFO = "GetUserInfo";

        public const string MSGMODIFYRMSACC = "Account updated successfully";

        public const string MSGMODIFYRMSSEC = "Security updated successfully";

        public const string MSGADDRMSSEC = "Security added successfully";

        /// <summary>
        /// RMS request names. The "_all" suffix appears on each of the three.
        /// </summary>
        public const string GETRMSACCSETTINGS = "gui_get_account_rms_setting_all";

        public const string SETRMSACCSETTINGS = "gui_set_account_rms_setting_all";

        public const string GETRMSSECSETTINGS = "gui_get_security_rms_setting_all";

        /// <summary>
        /// LED state words. LEDREADY ("Ready") differs from READY ("Ready...") by the trailing
        /// dots.
        /// </summary>
        public const string LEDREADY = "Ready";

        public const string LEDONLINE = "Online";

        public const string LEDOFFLINE = "Offline";

        public const string LEDWAIT = "Wait";

        /// <summary>
        /// Status-bar texts for the connection. Each of them ends with a period or with "...".
        /// </summary>
        public const string CONNECTING_OLGA = "Connecting...";

        public const string READY = "Ready...";

        public const string DISC_OLGA = "Disconnected.";

        /// <summary>
        /// DISC_OLGA_PHY and DISC_OLGA_LOGOUT both end with "Reconnecting...", and only the first
        /// adds the disconnection notice.
        /// </summary>
        public const string DISC_OLGA_PHY = "There was a disconnection. Reconnecting...";

        public const string DISC_OLGA_LOGOUT = "Reconnecting...";

        public const string CONNECTED_OLGA = "Connected.";

        /// <summary>
        /// Ends with ". " so a reason can follow.
        /// </summary>
        public const string CONNECT_FAIL = "Connection Failed. ";

        public const string FORCELOGOUT = "You have been logged out because another program has logged in with your credentials and would cause your session count to exceed its maximum.";

        public const string REMOVEACCOUNT = "Session expired because an account is unassigned by the administrator.";

        /// <summary>
        /// Contains "\n" and ends with a trailing space, so appended text starts after that space
        /// on the second line.
        /// </summary>
        public const string LOGINFAILURE = "Login Failed.\nPlease contact Administrator ";

        public const string LOGINFAILTDR = "Permission denied ";

        public const string CONFIGAPPLY = "Unable to apply Configuation Settings";

        /// <summary>
        /// The "\n" breaks the message into a statement line and an instruction line.
        /// </summary>
        public const string PERMISSIONERROR = "Permission to connect to the Infrastructure could not be obtained.\nPlease contact your system administrator.";

        public const string LOGINPASSWORD = "Password is empty";

        public const string LOGINSYSTEM = "Select a system to continue";

        public const string LOGINGATEWAY = "Select a gateway to continue";

        public const string LOGINGATEWAY_INV = "Gateway not supported in plug-in mode";

        public const string LOGINUSERID = "Please enter proper User ID";

        public const string LOGINWRONGPWD = "The Password you have entered is not right. Please enter the correct password";

        /// <summary>
        /// Order-entry validation messages. MSGSELECTPRODUCT ends with a trailing space and the
        /// others do not.
        /// </summary>
        public const string MSGORDERSIZE = "Ensure that the Order Size is greater than zero";

        public const string MSGSELECTACCOUNT = "Select an Account";

        public const string MSGSELECTEXCHANGE = "Select an Exchange for the order";

        public const string MSGSELECTPRODUCT = "Select a Product for the order ";

        public const string MSGSELECTCONTRACT = "Select a Contract for the order";

        /// <summary>
        /// Texts for time-order rules: release, cancel and market-at times compared with the
        /// current time or with the release time. Nothing in this class checks those times.
        /// </summary>
        public const string MSGSELECTDATE = "Release time should be greater than the current time";

        public const string MSGSELECTCANDATE = "Cancel time should be greater than the current time";

        public const string MSGSELECTMKTDATE = "Market At time should be greater than the current time";

        public const string MSGSELECTCANREL = "Cancel time should be greater than the release time";

        public const string MSGSELECTMKTREL = "Market At time should be greater than the release time";

        public const string MSGENTERVALIDSYM = "Enter a valid Symbol";

        public const string MSGEXITSPREAD = "Exit position is not valid for spreads.\nExit the components instead.";

        public const string MSGSELECTORDTYPE = "Select an Order Type";

        public const string MSGENTERORDPRICE = "Enter the Order Price";

        public const string MSGENTERSTPPRICE = "Enter the Trigger Price";

        public const string MSGENTERORDERSIZE = "Enter a non-zero quantity as Order Size";

        public const string MSGTOUCHEXG = "Select a touch exchange for the order";

        public const string MSGTOUCHSYM = "Enter a touch symbol for the order";

        public const string MSGTOUCHFLD = "Select compare field";

        public const string MSGTOUCHCOND = "Select trigger condition";

        /// <summary>
        /// Ends with two line breaks, so any text appended to it follows a blank line.
        /// </summary>
        public const string MSGMANUALFILL = "Entering a manual fill will alter the current position.\nAre you sure you want to enter a Manual Fill?\n\n";

        public const string GETTINGPRODUCTS = "Getting product settings...";

        /// <summary>
        /// "0" and "1", the same strings as WELTENOADMIN_C and FCMADMIN_C. A bare value does not
        /// show which constant it came from.
        /// </summary>
        public const string READONLY = "0";

        public const string READWRITE = "1";

        /// <summary>
        /// Sign values kept as strings. MRKTVAL_POSITIVE has no plus sign, so int.Parse on the
        /// three gives -1, 1 and 0.
        /// </summary>
        public const string MRKTVAL_NEGATIVE = "-1";

        public const string MRKTVAL_POSITIVE = "1";

        public const string MRKTVAL_EQUAL = "0";

        /// <summary>
        /// Char and string forms of the same separator. Split accepts either one. The non-ASCII
        /// characters in this class (þ here, µ in the grid captions) stay correct only if the
        /// source file is saved in an encoding that keeps them.
        /// </summary>
        public const char RTDS_SEPERATOR_CHAR = 'þ';

        public const string RTDS_SEPERATOR = "þ";

        /// <summary>
        /// The leading space makes it sort before any name that starts with a letter or digit under
        /// ordinal comparison, because a space is 0x20.
        /// </summary>
        public const string COMBOALL = " ALL";

        public const string COMBOFILTERED = "Filtered";

        /// <summary>
        /// Used as a format string, "G" is the .NET general date pattern with long time.
        /// </summary>
        public const string AMPM = "G";

        /// <summary>
        /// Same string as READONLY, WELTENOADMIN_C and MRKTVAL_EQUAL.
        /// </summary>
        public const string ZERO = "0";

        /// <summary>
        /// "yes" and "no", the same strings as RR_YES and RR_NO.
        /// </summary>
        public const string MINBAL_SET = "yes";

        public const string MINBAL_NOTSET = "no";

        /// <summary>
        /// A const bool, so the compiler resolves any condition on it at build time, and a branch
        /// guarded by it can be reported as unreachable.
        /// </summary>
        public const bool DISABLED_GLOBALLY = true;

        /// <summary>
        /// Parenthesized suffixes with no leading space. Whatever joins them to other text has to
        /// supply any spacing.
        /// </summary>
        public const string SETTLEDAILY = "(Daily)";

        public const string SETTLEMKTCLOSE = "(Close)";

        public const string SETTLEEXPIRY = "(Expiry)";

        public const string SETTLEINTRADAY = "(Intraday)";

        /// <summary>
        /// Algorithm names. QTY_LIM_ALGORITHM equals ALERT_QTYLIMITS, and MINAB_ALGORITHM is the
        /// first entry of ALC.
        /// </summary>
        public const string MAXLOSS_ALGORITHM = "Max Loss";

        public const string MINAB_ALGORITHM = "Minimum Account Balance";

        public const string MAXNOV_ALGORITHM = "Maximum Net Open Value";

        public const string MAXAM_ALGORITHM = "Maximum Available Margin";

        public const string AW_ALL_ALGORITHM = "Allow All";

        /// <summary>
        /// AW_ALL_ALGORITHM is a prefix of AW_ALL_FX_ALG and AW_ALL_EQ_ALG, which add " - FX" and "
        /// - Equities".
        /// </summary>
        public const string AW_ALL_FX_ALG = "Allow All - FX";

        public const string AW_ALL_EQ_ALG = "Allow All - Equities";

        public const string QTY_LIM_ALGORITHM = "Quantity Limits";

        public const string PAT_DAY_ALGORITHM = "Pattern Day Trader";

        public const string M_AND_Q_ALGORITHM = "Margin and Quantity Limits";

        public const string SPAN_ALGORITHM = "SPAN";

        public const string SMAC_ALGORITHM = "SMAC";

        /// <summary>
        /// Alert captions equal to grid headers: ALERT_MAXLOSS equals GDHMAXALLLOSS,
        /// ALERT_ACCOUNTBAL equals GDHACCOUNTBAL, and ALERT_AVAILMARGIN equals GDHAVAILMARGIN.
        /// </summary>
        public const string ALERT_MAXLOSS = "%Max Allowable Loss";

        public const string ALERT_ACCOUNTBAL = "Account Balance";

        public const string ALERT_NOV = "Net Open Value";

        public const string ALERT_BUYMARGIN = "Buy Margin";

        public const string ALERT_SELLMARGIN = "Sell Margin";

        public const string ALERT_AVAILMARGIN = "Available Margin";

        public const string ALERT_QTYLIMITS = "Quantity Limits";

        /// <summary>
        /// Column-menu captions. Each _R constant is the reset partner of the caption before it,
        /// with "Reset " put in front.
        /// </summary>
        public const string ADDREMOVECOLUMNS = "Add/Remove Columns";

        public const string UDADDCOLUMN = "Create New Column";

        public const string UDUPDATECOLUMN = "Update Column";

        public const string UDDELETECOLUMN = "Delete Column";

        public const string UDFORECOLOR = "Column Forecolor";

        public const string UDFORECOLOR_R = "Reset Column Forecolor";

        public const string UDBACKCOLOR = "Column Backcolor";

        public const string UDBACKCOLOR_R = "Reset Column Backcolor";

        public const string UDFONT = "Column Font";

        public const string UDFONT_R = "Reset Column Font";

        /// <summary>
        /// Three sizing modes that differ only in their last words: Window, Column Content and
        /// Column Header.
        /// </summary>
        public const string FITWINDOW = "Size Columns to Fit Window";

        public const string FITCONTENT = "Size Columns to Column Content";

        public const string FITHEADER = "Size Columns to Column Header";

        /// <summary>
        /// Progress texts. Each names a channel and ends with "...".
        /// </summary>
        public const string LOGINREQUEST_REP = "Login sent to repository channel...";

        public const string LOGINREQUEST_INT = "Login sent to order channel...";

        public const string LOGINREQUEST_EVT = "Login sent to event trade channel...";

        public const string LOGINREQUEST_HIS = "Login sent to history channel...";

        public const string LOGINREQUEST_BRD = "Login sent to price channel...";

        public const string LOGINREQUEST_RMS = "Login sent to RMS channel...";

        public const string LOGIN_SENDING_INT = "Sending login to order channel...";

        public const string GETCONTRACTINFO = "Retrieving Contract Info...";

        /// <summary>
        /// The order-channel success has two forms: COMPLETELOGIN_INT moves on to the event trade
        /// channel and COMPLETELOGIN_INT2 to the history channel. COMPLETELOGINS and
        /// COMPLETELOGIN_BRD are the same text.
        /// </summary>
        public const string COMPLETELOGIN_INT = "Login successful in order channel. Preparing to login to event trade channel...";

        public const string COMPLETELOGIN_INT2 = "Login successful in order channel. Preparing to login to history channel...";

        public const string COMPLETELOGIN_EVT = "Login successful in event trade channel. Preparing to login to history channel...";

        public const string COMPLETELOGIN_HIS = "Login successful in history channel. Preparing to login to RMS channel...";

        public const string COMPLETELOGIN_RMS = "Login successful in history channel. Preparing to login to price channel...";

        public const string COMPLETELOGINS = "Login successful. Getting User Information...";

        public const string COMPLETELOGIN_BRD = "Login successful. Getting User Information...";

        /// <summary>
        /// Each of these texts names the fetch that comes next, not the step that just finished.
        /// COMPLETEACCOUNTS and COMPLETEDRIPORDER are the same text.
        /// </summary>
        public const string COMPLETELOGININFO = "Getting Aggregator Information...";

        public const string COMPLETEAGGINFO = "Getting User Settings...";

        public const string COMPLETEUSERINFO = "Getting FCM Information...";

        public const string COMPLETEFCMINFO = "Getting IB Information...";

        public const string COMPLETEFCMSET = "Getting FCM Limits...";

        public const string COMPLETECFSET = "Getting Clearing Firm Limits...";

        public const string COMPLETEIBINFO = "Getting Entitlement Status...";

        public const string COMPLETE_EN_STAT = "Getting Exchange Entitlements...";

        public const string COMPLETEFIRMINFO = "Getting Firm Entitlements...";

        public const string COMPLETEENTINFO = "Getting Exchanges...";

        public const string COMPLETEEXINFO = "Getting Accounts...";

        public const string COMPLETEACCOUNTS = "Requesting current market info...";

        public const string COMPLETEDRIPORDER = "Requesting current market info...";

        public const string LOGINCOMPLETE = "Login Complete.";

        /// <summary>
        /// Settings progress texts ending in "...". The results follow as OK/NOTOK pairs.
        /// </summary>
        public const string USERSETTINGSSAVE = "Saving current settings... Please wait...";

        public const string USERSETTINGSDEL = "Deleting window... Please wait...";

        public const string EMPTYMRVUSER = "Clearing old settings...";

        public const string SETTINGSTONEWLOC = "Saving settings to new location...";

        public const string USERSETTINGSGET = "Getting user settings...";

        public const string USERSETTINGSCOM = "Successfully retrieved user settings...";

        /// <summary>
        /// Result pairs: SAVESETTINGS_OK with SAVESETTING_NOTOK, and DELSETTINGS_OK with
        /// DELSETTING_NOTOK. The identifiers differ in plural and singular.
        /// </summary>
        public const string SAVESETTINGS_OK = "Settings saved.";

        public const string DELSETTINGS_OK = "Window deleted.";

        public const string SAVESETTING_NOTOK = "Settings not saved.";

        public const string DELSETTING_NOTOK = "Window not deleted.";

        /// <summary>
        /// Each ends with ". " so that an order detail can be appended. LOGOUTREQUEST ends with a
        /// period only.
        /// </summary>
        public const string PULLORDERREQUEST = "Pull Order sent. ";

        public const string EXITPOSREQUEST = "Exit Position sent. ";

        public const string PLACEORDERREQUEST = "Order sent. ";

        public const string DRIPORDERREQUEST = "Drip Order sent. ";

        public const string MODORDERREQUEST = "Modify Order sent. ";

        public const string LOGOUTREQUEST = "Logout sent.";

        public const string CLOSINGCONNECT = "Closing connection...";

        public const string CLEARSTORE = "Clearing data...";

        public const string ERRADDINDICATOR = "Could not add indicator - may have been added already";

        /// <summary>
        /// Splash texts. Every one ends with "...", including the final SPINITSUCCESS.
        /// </summary>
        public const string SPINIT = "Initializing...";

        public const string SPRESOURCE = "Checking Resources...";

        public const string SPCONFIGREAD = "Reading Configuration Settings...";

        public const string SPCONFIGAPPLY = "Applying Configuration Settings...";

        public const string SPLISTEN = "Initializing Connection Listeners...";

        public const string SPHBINIT = "Instantiating Heartbeat Listeners...";

        public const string SPLOGINIT = "Setting Log Device...";

        public const string SPSTORAGEINIT = "Instantiating Local Storage Devices...";

        public const string SPMAINFRAMEINIT = "Initializing Controls...";

        public const string SPHANDLERINIT = "Intantiating Notification Handlers...";

        public const string SPREQUESTREAD = "Reading Request Table...";

        public const string SPENGINESTART = "Starting Stream Engines...";

        public const string SPLICENSEVERIFY = "Contacting License Server...";

        public const string SPTBLVERIFY = "Getting Welteno Systems Version...";

        public const string SPINITSUCCESS = "Initialization Successful. Starting Up...";

        #endregion



        #region DATA_GRIDS

        // Data Grid Headers

        // Header Images

        public const string GDHIMAGE = "Image";

        /// <summary>
        /// Differs from GDHIMAGE only by a trailing space, which gives two distinct column keys
        /// that look alike on screen.
        /// </summary>
        public const string GDHIMAGE2 = "Image ";

        // Header Timestamp

        public const string GDHT_TIME = "Time";

        // Heartbeat Column Names

        public const string GDHT_CPU_TOT = "CPU Total (%)";

        public const string GDHT_CPU_PROC = "CPU Process (%)";

        public const string GDHT_RAM_PROC = "Memory Process (MB)";

        public const string GDHT_RAM_FREE = "Memory Free (GB)";

        public const string GDHT_LAT_MAX = "Max Latency (µs)";

        public const string GDHT_LAT_MIN = "Min Latency (µs)";

        public const string GDHT_LAT_AVG = "Avg Latency (µs)";

        public const string GDHT_LAT_OFF = "Time Offset (µs)";

        public const string GDHT_MSG_TOT = "Total Msgs";

        public const string GDHT_MSG_RATE = "Msg Rate";

        public const string GDHT_BYT_TOT = "Total Bytes";

        public const string GDHT_BYT_RATE = "Byte Rate";

        public const string GDHT_Y_TOT = "Yellow LEDs";

        /// <summary>
        /// Three Msgs/SecN captions, each paired with a SecN caption. The digit suffix links the
        /// members of a pair.
        /// </summary>
        public const string GDHT_Y_MSG1 = "Msgs/Sec1";

        public const string GDHT_Y_SEC1 = "Sec1";

        public const string GDHT_Y_MSG2 = "Msgs/Sec2";

        public const string GDHT_Y_SEC2 = "Sec2";

        public const string GDHT_Y_MSG3 = "Msgs/Sec3";

        public const string GDHT_Y_SEC3 = "Sec3";

        public const string GDHT_Y_BUFF = "Msgs Buffered";

        // Schedule Table

        public const string GDH_SCH_TIME = "Scheduled Time";

        public const string GDH_SCH_TDAY = "Trade Day";

        public const string GDH_SCH_SDAY = "Scheduled Day";

        // Order Book Strings

        public const string INFINITY = "infinity";

        public const string GDHENTSTATUS = "Entitlement";

        public const string GDHLEVEL1 = "Market Data Access";

        public const string GDHLEVEL2 = "Market Depth";

        // Header Account

        public const string GDHACCOUNT = "Account";

        // Header Exchange

        public const string GDHEXCHANGE = "Exchange";

        // Header Status

        public const string GDHSTATUS = "Status";

        // Header Buy/Sell

        public const string GDHBUYSELL = "Buy/Sell";

        /// <summary>
        /// Past-tense caption beside GDHBUYSELL.
        /// </summary>
        public const string GDHBUYSELL_PAST = "Bought/Sold";

        // Header Lots

        public const string GDHLOTS = "Lots";

        /// <summary>
        /// Many captions come as a base and a NEW form. Several NEW values repeat others:
        /// GDHFILLEDNEW, GDHORDSIZEFILLEDNEW and GDHFILLSIZENEW are all "Qty Filled".
        /// </summary>
        public const string GDHLOTSNEW = "Qty To Fill";

        // Header Contract Description

        public const string GDHCONTRACTDESC = "Contract Description";

        public const string GDHDESCNEW = "Description";

        // Header Contract Name

        public const string GDHCONTRACTNAME = "Contract Name";

        // Header Order Type

        public const string GDHORDERTYPE = "Order Type";

        public const string GDHORDERTYPENEW = "Price Type";

        // Header Orig Order Type

        public const string GDHORGORDERTYPE = "Org Price Type";

        // Header Price & Short forms of Order Product END_TYPE

        public const string GDHPRICE = "Price";

        /// <summary>
        /// Short header codes. GDHS ("S") equals SELL and STOPCOMPLETE, and GDHSL starts with it.
        /// </summary>
        public const string GDHS = "S";

        public const string GDHSNEW = "SM";

        public const string GDHSL = "SL";

        public const string GDHT = "T";

        public const string GDHPRICENEW = "Limit Price";

        // Header Price Filled

        public const string GDHFILLED = "Filled";

        public const string GDHFILLEDNEW = "Qty Filled";

        // Header Price Working

        public const string GDHWORKING = "Working";

        // Header Max Show Qty

        public const string GDHMAXSHOWQTY = "Max Show Qty";

        public const string GDHWORKINGNEW = "Qty Working";

        // Header Order Number

        public const string GDHORDERNUMBER = "Order Number";

        // Header Sequence Number

        public const string GDHSEQNUMBER = "Sequence Number";

        /// <summary>
        /// Original and current sequence-number captions. Both extend the plain GDHSEQNUMBER text.
        /// </summary>
        public const string GDHSEQNUMBERNEW = "Original Sequence Number";

        public const string GDHSEQNUMBERCUR = "Current Sequence Number";

        // Header User ID

        public const string GDHUSERID = "User Id";

        // Header Exch Order Id

        public const string GDHEXCHANGEORDID = "Exchange Order Id";

        // Header Order Time Stamp

        public const string GDHORDERTIMESTAMP = "Order Create Time";

        /// <summary>
        /// GDHORDERUPDTTIMENEW ("Update Time") is the same string as GDHUPDATETIME.
        /// </summary>
        public const string GDHORDERCREATION = "Create Time";

        public const string GDHORDERUPDTTIME = "Order Update Time";

        public const string GDHORDERUPDTTIMENEW = "Update Time";

        // Header Expiry

        public const string GDHEXPIRY = "Expiry";

        /// <summary>
        /// Three expiry captions: the base, a time form and a NEW form.
        /// </summary>
        public const string GDHEXPIRY_TIME = "Expiration Time";

        public const string GDHEXPIRYNEW = "Expiration";

        // Header Expiry Month

        public const string GDHEXPIRYMONTH = "Expiration Month";

        // Header Expiry Date

        public const string GDHEXPIRYDATE = "Expiration Date";

        // Header Stop Price

        public const string GDHSTOPPRICE = "Stop Price";

        /// <summary>
        /// "Stop/Trigger Price" holds a slash inside the caption.
        /// </summary>
        public const string GDHSTOPPRICE_N = "Stop/Trigger Price";

        // Header Order Retention

        public const string GDHORDERRETENTION = "Order Retention";

        /// <summary>
        /// GDHORDERRETENTIONNEW and GDHDURATIONNEW are two separate alternate captions for the
        /// retention column.
        /// </summary>
        public const string GDHORDERRETENTIONNEW = "Order Duration";

        public const string GDHDURATIONNEW = "Duration";

        // Header Good Till Date

        public const string GDHGOODTILLDATE = "Good Till Date";

        // Header Average Buy / Sell Price

        public const string GDHAVGFILLPRICE = "Average Fill Price";

        public const string GDHAVGFILLPRICENEW = "Avg Fill Price";

        // Header Open Close

        public const string GDHOPENCLOSE = "Open Close";

        public const string GDHOPENCLOSENEW = "Position Disposition";

        // Header IBId

        public const string GDHIBID = "IB Id";

        // Header FCMId

        public const string GDHFCMID = "FCM Id";

        // Header Trigger Exchange

        public const string GDHTRIGEXCHANGE = "Trigger Exchange";

        // Header Trigger Symbol

        public const string GDHTRIGSYMBOL = "Trigger Symbol";

        // Header Trigger Condition

        public const string GDHTRIGCONDITION = "Trigger Condition";

        // Header Compare Field

        public const string GDHCOMPAREFIELD = "Compare Field";

        // Header Application

        public const string GDHAPPLICATION = "Application";

        // Header Version

        public const string GDHVERSION = "Version";

        // Header Origin

        public const string GDHORIGIN = "Origin";

        /// <summary>
        /// Release captions. The _N form adds "At".
        /// </summary>
        public const string GDHRELEASETIME = "Release Time";

        public const string GDHRELEASETIME_N = "Release At Time";

        public const string GDHCANCELAFTER = "Cancel After";

        // Originator User Id

        public const string GDHORG_USER = "Originator User Id";

        // Originator Application

        public const string GDHORG_APP = "Originator Application";

        // Originator Version

        public const string GDHORG_VERSION = "Originator Version";

        // Library

        public const string GDHLIBRARY = "Library";

        // Library Version

        public const string GDHLIB_VERSION = "Library Version";

        // Elapsed Time to Exch

        public const string GDHELAPSED_TIME = "Elaped Time (Sec)";

        /// <summary>
        /// Transit captions carry different units: GDHTRANSIT_TIME says seconds and GDHTRAN_TM_NEW
        /// says µs, so the values under each header are on different scales.
        /// </summary>
        public const string GDHELAPSED_TM_NEW = "Elapsed Time (Sec)";

        // Transit Time From Exch

        public const string GDHTRANSIT_TIME = "Transit Time (Sec)";

        public const string GDHTRAN_TM_NEW = "Transit Time (µs)";

        // Exchange Fee

        public const string GDHTOTALEXCHFEE = "Exchange Fee";

        // Trading Venue

        public const string GDHTRADINGVENUE = "Trading Venue";

        // Trading Venue

        public const string GDHTRADEVENUE_NEW = "Routing Instructions";

        // Clearing Firm

        public const string GDHCLEARINGFIRM = "Clearing Firm";

        // OrderLatency

        public const string GDHORDERLATENCY = "Latency";

        // Liquidity Indicator

        public const string GDHLIQ_INDICATOR = "Liquidity Indicator";

        // Executing Venue

        public const string GDHEX_VENUE = "Executing Venue";

        // Trail By Field

        public const string GDHTRAILFIELD = "Trail By Field";

        // Trail By Ticks

        public const string GDHTRAILTICKS = "Trail By Ticks";

        // Manual or Auto

        public const string GDHMANUALORAUTO = "Manual/Auto";

        // Message Creator

        public const string GDHMSG_CREATOR = "Internal Message Creator";

        // Release at market

        public const string GDHRELEASEMODE = "Release At Market Mode";

        //Cancel after

        public const string GDHCANCELTIME = "Cancel At Time";

        /// <summary>
        /// The _N form adds "Convert to" in front of "Market At Time".
        /// </summary>
        public const string GDHMARKETATTIME = "Market At Time";

        public const string GDHMARKETATTIME_N = "Convert to Market At Time";

        //Trade Tick

        public const string GDHTRADETICK = "Tick";

        // Sale Condition#

        public const string GDHSC_1 = "Sale Condition1";

        /// <summary>
        /// Sale-condition captions numbered 1 to 4. The _N forms replace the numbered name with a
        /// descriptive one.
        /// </summary>
        public const string GDHSC_2 = "Sale Condition2";

        public const string GDHSC_2_N = "Trade Thru Price Exemption";

        public const string GDHSC_3 = "Sale Condition3";

        public const string GDHSC_3_N = "Late Trading Indicator";

        public const string GDHSC_4 = "Sale Condition4";

        // OPRA Closing Sale

        public const string GDHADJ_CLOSEPRICE = "Previous Day's Adjusted Close Price";

        /// <summary>
        /// The _N form adds "Trade" to the adjusted close caption.
        /// </summary>
        public const string GDHADJ_CLOSEPR_N = "Previous Day's Adjusted Close Trade Price";

        //Consolidated Trade Size

        public const string GDHCON_TRADE_SIZE = "Consolidated Trade Size";

        //Official Open/Close Price

        public const string GDHOFF_OPEN_PR = "Official Open Price";

        public const string GDHOFF_CLOSE_PR = "Official Close Trade Price";

        //Official Close Date

        public const string GDHOFF_CLOSE_DT = "Official Close Date";

        // Messages

        public const string GDHENABLE_ALL = "Enable All";

        /// <summary>
        /// Pair of bulk toggle captions.
        /// </summary>
        public const string GDHDISABLE_ALL = "Disable All";

        // GD_FCM: commissions strings

        public const string GDHBROKERCOMM = "Broker Dealer Commission";

        // "Local Broker Commission"

        public const string GDHLOCBROKERCOMM = "Local Broker Commission";

        public const string GDHLOCBROKERCOMM_N = "Additional Commission";

        public const string GDHSECFEE = "Total SEC Fee";

        public const string GDHNSCCFEE = "Total NSCC DTC Fee";

        public const string GDHTOTALCOMM = "Total Commission";

        public const string GDHFILLSIZECOMM = "Total Fill Size for Commission";

        public const string GDHAVGFILLCOMM = "Avg Fill Price for Commission";

        public const string GDHEXCGFEECOMM = "Total Exchange Fee for Commission";

        public const string GDHSINGLETKTCOMM = "Single Ticket Commission";

        // Trade Route

        public const string GDHTRADEROUTE = "Trade Route";

        // Originator Window Name

        public const string GDHORG_WINDOWNAME = "Originator Window Name";

        // Window Name

        public const string GDHWINDOWNAME = "Window Name";

        // Exchange Gateway Device Name

        public const string GDHEXCHGTWY_DEV = "Exchange Gateway Device Name";

        // Exchange Gateway Unique Name

        public const string GDHEXCHGTWY_UNQ = "Exchange Gateway Unique Name";

        /// <summary>
        /// Same caption as GDHBRACKET_TYPE. Both names give "Bracket Type".
        /// </summary>
        public const string GDHBRACKETTYPE = "Bracket Type";

        public const string GDHRELEASEWHEN = "Release When";

        public const string GDHUSERTAG = "Order Tag";

        /// <summary>
        /// Alternate caption for GDHUSERTAG.
        /// </summary>
        public const string GDHUSERTAG_N = "User Tag";

        public const string GDHLIMPRICEFIELD = "Limit Price Field";

        public const string GDHLIMPRICETICKS = "Limit Price Ticks";

        public const string GDHSTPPRICEFIELD = "Stop Price Field";

        public const string GDHSTPPRICETICKS = "Stop Price Ticks";

        public const string GDHTRSTPTRIGGER = "Trailing Stop Trigger Ticks";

        public const string GDHBRACKET_TYPE = "Bracket Type";

        public const string GDHLINKED_ORDERS = "Linked OCO Orders";

        public const string GDHORG_BASKETID = "Bracket Entry Order Number";

        // Auto Liquidate Criteria

        public const string ALC_TR_MIN_AB = "Trailing Minimum Account Balance";

        public const string ALC_LIM_TR_MIN_AB = "Limited Trailing Minimum Account Balance";

        public const string ALC_EOD_DD = "End of Day Drawdown";

        public const string ALC_LIM_EOD_DD = "Limited End of Day Drawdown";

        public const string ALC_MULTI = "Multiple Simultaneous Criteria";

        public const string ALC_ALWAYS_LIQ = "Always Liquidate";

        /// <summary>
        /// Filled in the static constructor before its try block. The field is readonly, but the
        /// array's elements can still be changed by any caller.
        /// </summary>
        public static readonly string[] ALC;

        // Exchange Timestamp

        public const string GDHEXGTIMESTAMP = "Exchange Timestamp";

        /// <summary>
        /// Order-detail captions. The break-even trio shares "Break Even " in front of Field, Ticks
        /// and Trigger Ticks.
        /// </summary>
        public const string GDHPHYQTYFILLED = "Physical Qty Filled";

        public const string GDHBRFIELD = "Break Even Field";

        public const string GDHBRTICKS = "Break Even Ticks";

        public const string GDHBRTRIGTICKS = "Break Even Trigger Ticks";

        public const string GDHSTOPREVMUL = "Stop Reversal Multiplier";

        public const string GDHEXT_SYS = "External System";

        public const string GDHEXT_UID = "External User Id";

        public const string GDHREQMARGIN = "Required Margin";

        public const string GDHLASTFILLTIME = "Last Fill Time";

        // Header Order Status

        public const string GDHORDERSTATUS = "Order Status";

        // Header Order Qty

        public const string GDHQTY = "Qty";

        public const string GDHAVGPRICE = "Avg. Price";

        public const string GDHAVGPRICENEW = "Avg Fill Price";

        /// <summary>
        /// GDHREJECTREASON_N and GDHREMARKS are both "Remarks".
        /// </summary>
        public const string GDHREJECTREASON = "Rejection Reason";

        public const string GDHREJECTREASON_N = "Remarks";

        public const string GDHREMARKS = "Remarks";

        public const string GDHCOMPLETEREASON = "Completion Reason";

        public const string GDHORDSIZEFILLED = "Order Size Filled";

        public const string GDHORDSIZEFILLEDNEW = "Qty Filled";

        public const string GDHORDSIZEOPEN = "Order Size Open";

        public const string GDHORDSIZEOPENNEW = "Qty Open";

        /// <summary>
        /// Contains "&amp;". WinForms labels and menu items treat "&amp;" as a mnemonic marker by
        /// default, so showing it there needs "&amp;&amp;".
        /// </summary>
        public const string GDHFIRMNSESSIONID = "Session & Firm Id";

        // POSITIONS

        public const string GDHEXITPOSITION = "Exit Position";

        /// <summary>
        /// Position captions for the buy and sell sides: quantity, average price and amount for
        /// each.
        /// </summary>
        public const string GDHBUYQTY = "Buy Quantity";

        public const string GDHBUYAVGPRICE = "Buy Average Price";

        public const string GDHBUYAMOUNT = "Buy Amount";

        public const string GDHSELLQTY = "Sell Quantity";

        public const string GDHSELLAVGPRICE = "Sell Average Price";

        public const string GDHAVGOPENFILL = "Avg Open Fill Price";

        public const string GDHSELLAMOUNT = "Sell Amount";

        public const string GDHNETQTY = "Net Quantity";

        /// <summary>
        /// Open and closed P&amp;L captions, each with a Qty partner that adds " Qty".
        /// </summary>
        public const string GDHOPENPL = "Open Profit/Loss";

        public const string GDHOPENPLQTY = "Open Profit/Loss Qty";

        public const string GDHCLOSEDPL = "Closed Profit/Loss";

        public const string GDHCLOSEDPLQTY = "Closed Profit/Loss Qty";

        public const string GDHTOTALPL = "Total Profit/Loss";

        // Header Bid Size

        public const string GDHBIDSIZE = "Bid Size";

        // Header Offer Size

        public const string GDHOFFERSIZE = "Offer Size";

        // Header Bid Price

        public const string GDHBIDPRICE = "Bid Price";

        // Header Offer Price

        public const string GDHOFFERPRICE = "Offer Price";

        // Header Last Price

        public const string GDHLASTPRICE = "Last Price";

        /// <summary>
        /// NEW form of the last-price caption, which adds "Trade".
        /// </summary>
        public const string GDHLASTPRICENEW = "Last Trade Price";

        // Header Account Balance

        public const string GDHACCOUNTBAL = "Account Balance";

        // Header Buy Margin Balance

        public const string GDHBUYMARGINBAL = "Buy Margin Balance";

        // Header Sell Margin Balance

        public const string GDHSELLMARGINBAL = "Sell Margin Balance";

        // Header Available Margin

        public const string GDHAVAILMARGIN = "Available Margin";

        /// <summary>
        /// Buying-power trio: Reserved, Used and Available.
        /// </summary>
        public const string GDHBUYPOWRES = "Reserved Buying Power";

        public const string GDHBUYPOWUSED = "Used Buying Power";

        public const string GDHBUYPOWAVAIL = "Available Buying Power";

        // Header Alert State

        public const string GDHALERTSTATE = "Alert State";

        public const string GDHSMAC_LEG_QTY = "SMAC Open Leg Qty";

        // Auto Liquidate Thresholds

        public const string GDHAUTOLIQ_LB = "Auto Liquidate Downside Remaining";

        public const string GDHAUTOLIQ_HB = "Auto Liquidate Upside Remaining";

        // Header Trade Price

        public const string GDHTRADEPRICE = "Trade Price";

        // Header Trade Size

        public const string GDHTRADESIZE = "Trade Size";

        // Header Date

        public const string GDHDATE = "Date (ccyymmdd)";

        // Header Time

        public const string GDHTIME = "Time (hhmmss)";

        /// <summary>
        /// "µs" is a non-ASCII micro sign. GDHSMS and GDHPMS say "ns" instead, so these captions
        /// carry different units.
        /// </summary>
        public const string GDHMS = "µs";

        public const string GDHUXTIME = "ssboe";

        // Source Date

        public const string GDHSDATE = "Source Date (ccyymmdd)";

        // Source Time

        public const string GDHSTIME = "Source Time (hhmmss)";

        public const string GDHSMS = "Source ns";

        public const string GDHSUXTIME = "Source ssboe";

        // JOP date

        public const string GDHPDATE = "JOP Date (ccyymmdd)";

        // JOP time

        public const string GDHPTIME = "JOP Time (hhmmss)";

        public const string GDHPMS = "JOP ns";

        public const string GDHPUXTIME = "JOP ssboe";

        //  Trade Date

        public const string GDHTDATE = "Trade Date (ccyymmdd)";

        // Exchange Order Id

        public const string GDHAGGEXORDID = "Agressor Exchange Order Id";

        /// <summary>
        /// NEW form of the caption just above it, with a different spelling of the first word.
        /// </summary>
        public const string GDHAGGEXORDID_NEW = "Aggressor Exchange Order Id";

        // Welteno table

        public const string GDHWELTENO = "Welteno ";

        // Header Fill Id

        public const string GDHFILLID = "Fill Id";

        // Header Fill Size

        public const string GDHFILLSIZE = "Fill Size";

        public const string GDHFILLSIZENEW = "Qty Filled";

        // Header Fill Price

        public const string GDHFILLPRICE = "Fill Price";

        // Header Fill Amount

        public const string GDHFILLAMOUNT = "Fill Amount";

        // Header Fill Time stamp

        public const string GDHFILLTIMESTAMP = "Fill Time Stamp";

        // Header Fill time

        public const string GDHFILLTIME = "Fill Time";

        // Header Fill Status

        public const string GDHFILLSTATUS = "Fill Status";

        // Header Liquidity Indicator

        public const string GDHLIQIND = "Liquidity Indicator";

        // Header Exchange Access Fee

        public const string GDHACCESSFEE = "Exchange Access Fee";

        // Header Net Change

        public const string GDHNETCHANGE = "Net Change";

        // Header Bid Volume

        public const string GDHBIDVOLUME = "Bid Volume";

        /// <summary>
        /// GDHBIDVOLUMENEW equals GDHBIDSIZE and BIDSIZE. GDHOFFERVOLUMENEW equals GDHOFFERSIZE.
        /// </summary>
        public const string GDHBIDVOLUMENEW = "Bid Size";

        // Header Last Volume

        public const string GDHLASTVOLUME = "Last Volume";

        public const string GDHLASTVOLUMENEW = "Last Trade Size";

        // Header Offer Volume

        public const string GDHOFFERVOLUME = "Offer Volume";

        public const string GDHOFFERVOLUMENEW = "Offer Size";

        // Header Low Price

        public const string GDHLOWPRICE = "Low Price";

        // Header High Price

        public const string GDHHIGHPRICE = "High Price";

        // Header Open Price

        public const string GDHOPENPRICE = "Open Price";

        // Header Open Volume

        public const string GDHOPENVOLUME = "Open Volume";

        /// <summary>
        /// Same string as GDHORDSIZEOPENNEW ("Qty Open").
        /// </summary>
        public const string GDHOPENVOLUMENEW = "Qty Open";

        // Header Close Price

        public const string GDHCLOSEPRICE = "Close Price";

        /// <summary>
        /// NEW form that adds "Trade", which matches GDHCCLOSE.
        /// </summary>
        public const string GDHCLOSEPRICENEW = "Close Trade Price";

        // Header Settlement Price

        public const string GDHSETTLEPRICE = "Settlement Price";

        // Header Total Volume

        public const string GDHTOTALTRADEVOL = "Volume";

        /// <summary>
        /// Three volume captions: "Volume", "Total Volume" and "Trade Volume". GDHTOTALTRADEVOL
        /// equals GDHCVOLUME and GDHVOLUME.
        /// </summary>
        public const string GDHTOTALVOL = "Total Volume";

        public const string GDHTOTALTRADEVOLNEW = "Trade Volume";

        // Header Contract Status

        public const string GDHCONTRACTSTATUS = "Contract Status";

        // Header  Position

        public const string GDHPOSITION = "Position";

        // Header  Time

        public const string GDHTIMESTAMP = "Time Stamp";

        public const string GDHUPDATETIME = "Update Time";

        // Bid Tick

        public const string GDHBIDTICK = "Bid Tick";

        // Ask Tick

        public const string GDHASKTICK = "Ask Tick";

        // Last Trade Tick

        public const string GDHLASTTRADETICK = "Last Trade Tick";

        // Trade Type

        public const string GDHTRADETYPE = "Trade Type";

        // Header % change

        public const string GDHPERCHANGE = "Percent Change";

        /// <summary>
        /// Symbol-led NEW form of "Percent Change".
        /// </summary>
        public const string GDHPERCHANGENEW = "% Change";

        // Header Net Tick Change

        public const string GDHTICKCHANGE = "Net Tick Change";

        // Header Market Mode

        public const string GDHMARKETMODE = "Market Mode";

        // Header Net Open Interest

        public const string GDHOPENINTEREST = "Open Interest";

        // Header VWAP

        public const string GDHVWAP = "VWAP";

        /// <summary>
        /// VWAP and its long form.
        /// </summary>
        public const string GDHVWAPLONG = "VWAP Long";

        // Header Exchange Symbol

        public const string GDHEXCHANGESYMBOL = "Exchange Symbol";

        // Header  Strike Price

        public const string GDHSTRIKEPRICE = "Strike Price";

        // Header  Instrument Type

        public const string GDHINSTRTYPE = "Instrument Type";

        // Header  Put Call Indicator

        public const string GDHPUTCALLIND = "Put Call Indicator";

        // Header  Projected Settlement Price

        public const string GDHPROJSETTLEMENT = "Projected Settlement Price";

        // Header  Preliminary Settlement Price

        public const string GDHPRELSETTLEMENT = "Preliminary Settlement Price";

        // Header  Trade Condition Price

        public const string GDHTRADECONDPRICE = "Trade Condition Price";

        // Header  Trade Condition Size

        public const string GDHTRADECONDSIZE = "Trade Condition Size";

        // Header  Trade Condition Text

        public const string GDHTRADECOND = "Trade Condition";

        // Header  Settlement Date

        public const string GDHSETTLEMENTDATE = "Settlement Date";

        // Header  Total bid quantity

        public const string GDHTOTBIDSIZE = "Total Bid Size";

        // Header  No of unique buy orders

        public const string GDHTOTBIDCT = "Total Bid Orders";

        // Header Total ask Quantity

        public const string GDHTOTASKSIZE = "Total Offer Size";

        // Header   No of unique ask orders

        public const string GDHTOTASKCT = "Total Offer Orders";

        // Header Previous day total volume

        public const string GDHPREVVOL = "Prev Day Volume";

        /// <summary>
        /// Previous-day trio: volume, high and low.
        /// </summary>
        public const string GDHPREVHIGH = "Prev Day High";

        public const string GDHPREVLOW = "Prev Day Low";

        // Header Total Volume Bid

        public const string GDHTOTVOLBID = "Volume Bought";

        // Header Total Volume Ask

        public const string GDHTOTVOLASK = "Volume Sold";

        // Header Opening indicator

        public const string GDHOPENIND = "Opening Price Indicator";

        // Header Closing Indicator

        public const string GDHCLOSEIND = "Closing Price Indicator";

        // Header Option delta

        public const string GDHOPTDELTA = "Option Delta";

        // Header Mid data

        public const string GDHMIDLASTPRICE = "Last Mid Price";

        /// <summary>
        /// Mid-price captions. Each inserts "Mid" into the usual price name.
        /// </summary>
        public const string GDHMIDOPENPRICE = "Open Mid Price";

        public const string GDHMIDHIGHPRICE = "High Mid Price";

        public const string GDHMIDLOWPRICE = "Low Mid Price";

        public const string GDHMIDCLOSEPRICE = "Close Mid Price";

        public const string GDHMIDNETCHANGE = "Net Change Mid Price";

        public const string GDHMIDPERCHANGE = "% Change Mid Price";

        // Header Exchange Gateway Hold Status

        public const string GDHEXGWYHLDSTAT = "Exchange Gateway Hold Status";

        // Header Message per sec

        public const string GDHMSGPERSEC = "Msgs/Sec";

        // Header Delta used for filtering UI changes

        public const string GDHUIDELTA = "Screen Delta";

        // Header  Settlement method

        public const string GDHSETTMETHOD = "Settlement Method";

        // Columns for origin - destin latency

        public const string GDHLAT = "Latency";

        /// <summary>
        /// Latency captions. GDHLAT equals GDHORDERLATENCY ("Latency").
        /// </summary>
        public const string GDHLAT_MIN = "Latency Min";

        public const string GDHLAT_MAX = "Latency Max";

        public const string GDHLAT_MSG = "Latency Msgs";

        // Header Lean price and price limits

        public const string GDHLEANPRICE = "Lean Price";

        public const string GDHHIGHPRICELIM = "High Price Limit";

        public const string GDHLOWPRICELIM = "Low Price Limit";

        public const string GDHUT_OF_MEASURE = "Unit of Measure";

        public const string GDHUT_OF_M_QTY = "Unit of Measure Qty";

        /// <summary>
        /// First/Last pairs for notice, trading, delivery, position and holdings dates.
        /// </summary>
        public const string GDHF_NOTICE_DT = "First Notice Date";

        public const string GDHL_NOTICE_DT = "Last Notice Date";

        public const string GDHF_TRADING_DT = "First Trading Date";

        public const string GDHL_TRADING_DT = "Last Trading Date";

        public const string GDHF_DELIVERY_DT = "First Delivery Date";

        public const string GDHL_DELIVERY_DT = "Last Delivery Date";

        public const string GDHF_POSITION_DT = "First Position Date";

        public const string GDHL_POSITION_DT = "Last Position Date";

        public const string GDHF_HOLDINGS_DT = "First Holdings Date";

        public const string GDHL_HOLDINGS_DT = "Last Holdings Date";

        public const string GDHMKTAFTER = "Market After";

        /// <summary>
        /// The _N forms add "Convert to" to the market-after and market-when captions.
        /// </summary>
        public const string GDHMKTAFTER_N = "Convert to Market After";

        public const string GDHMKTWHEN = "Market When Trade Touched";

        public const string GDHMKTWHEN_N = "Convert to Market When Limit is Touched";

        public const string GDHMKTONREJECT = "Convert to Market On Reject";

        public const string GDHMODCOUNT = "Modify Count";

        public const string GDHCANCELCOUNT = "Cancel Received Count";

        public const string GDHOCOTYPE = "OCO Type";

        public const string GDHSESSIONTYPE = "Session Type";

        public const string GDHCON_VOL = "Consolidated Volume";

        /// <summary>
        /// Split total caption.
        /// </summary>
        public const string GDHTOTSPLIT = "Split Total";

        public const string GDHDATETIME_N = "Welteno Date/Time";

        public const string GDHDATETIME = "Date/Time";

        public const string GDHCANCELLEDQTY = "Cancelled Qty";

        /// <summary>
        /// NEW forms that move "Qty" to the front.
        /// </summary>
        public const string GDHCANCELLEDQTYNEW = "Qty Cancelled";

        public const string GDHTOTALFILL = "Total Fill";

        public const string GDHTOTALFILLNEW = "Total Qty Filled";

        public const string GDHTOTALSIZE = "Total Size";

        public const string GDHTOTALSIZENEW = "Total Qty To Fill";

        // New columns for RMS

        public const string GDHPULLALLEXIT = "Pull All & Exit";

        /// <summary>
        /// GDHPULLALL is a prefix of GDHPULLALLEXIT ("Pull All &amp; Exit"). The "&amp;" in that
        /// caption carries the same mnemonic issue noted at GDHFIRMNSESSIONID.
        /// </summary>
        public const string GDHPULLALL = "Pull All";

        public const string GDHPRODUCT = "Product";

        public const string GDHSYMBOL = "Symbol";

        public const string GDHUSYMBOL = "Underlying Symbol";

        /// <summary>
        /// GDHPROFITLOSSS and GDHPROFITLOSS_OO differ from GDHPROFITLOSS and GDHPROFITLOSS_O only
        /// by a trailing space. That keeps the keys distinct while they show the same text.
        /// </summary>
        public const string GDHPROFITLOSS = "Profit/Loss";

        public const string GDHPROFITLOSS_N = "Total P&L";

        public const string GDHPROFITLOSSS = "Profit/Loss ";

        public const string GDHPROFITLOSS_O = "Open P&L";

        public const string GDHPROFITLOSS_OO = "Open P&L ";

        public const string GDHBUYEXPOSURE = "Buy Exposure";

        public const string GDHSELLEXPOSURE = "Sell Exposure";

        /// <summary>
        /// NEW forms replace Buy/Sell with Long/Short.
        /// </summary>
        public const string GDHBUYEXPOSURE_N = "Long Exposure";

        public const string GDHSELLEXPOSURE_N = "Short Exposure";

        public const string GDHBUYLIMIT = "Buy Limit";

        public const string GDHSELLLIMIT = "Sell Limit";

        public const string GDHLOSSLIMIT = "Loss Limit";

        public const string GDHMAXORDERQTY = "Max Order Qty";

        public const string GDHORDERBUYQTY = "Order Buy Qty";

        /// <summary>
        /// NEW forms say "Working" in place of "Order".
        /// </summary>
        public const string GDHORDERBUYQTYNEW = "Working Buy Qty";

        public const string GDHFILLBUYQTY = "Fill Buy Qty";

        public const string GDHORDERSELLQTY = "Order Sell Qty";

        public const string GDHORDERSELLQTYNEW = "Working Sell Qty";

        public const string GDHFILLSELLQTY = "Fill Sell Qty";

        public const string GDHNETPOSITION = "Net Position";

        public const string GDHMINACCBAL = "Min Account Balance";

        public const string GDHCOMMFILLRATE = "Commission Fill Rate";

        public const string GDHCOMMSTRUCTURE = "Commission Structure";

        /// <summary>
        /// Equity and equity-option commission-structure captions beside the plain
        /// GDHCOMMSTRUCTURE.
        /// </summary>
        public const string GDHCOMMSTRUCTUR_N = "Equity Commission Structure";

        public const string GDHCOMMSTEO = "Equity Option Commission Structure";

        public const string GDHCASHONHAND = "Cash On Hand";

        public const string GDHCASHONHANDEOD = "Cash On Hand (Previous EOD)";

        public const string GDHABSPOSLIMIT = "Cumulative Position Limit";

        public const string GDHTOTEXPOSURE = "Total Exposure";

        public const string GDHTOTPRODEXP = "Total Product Exposure";

        public const string GDHTOTPRODCURREXP = "Current Total Exposure (Product)";

        public const string GDHCURTOTEXP = "Current Total Exposure";

        public const string GDHMARGINPC = "Margin Percentage";

        public const string GDHDEFCOMM = "Default Commission";

        public const string GDHMINMGNRATE = "Min Margin Rate";

        public const string GDHMINSPREADMGN = "Min Spread Margin";

        public const string GDHRESMARGIN = "Reserved Margin";

        public const string GDHPOSRESMARGIN = "Position Reserved Margin";

        public const string GDHORDRESMARGIN = "Orders Reserved Margin";

        public const string GDHIMPNETQTY = "Implied Net Qty";

        public const string GDHIMPMGNRES = "Implied Margin Reserved";

        public const string GDHSPREADMGNPC = "Spread Margin Percentage";

        public const string GDHOPT_MGN_PC = "Option Margin Percentage";

        public const string GDHON_MGN_PC = "Overnight Margin Percentage";

        public const string GDHON_OPT_MGN_PC = "Overnight Option Margin Percentage";

        public const string GDHON_SP_MGN_PC = "Overnight Spread Margin Percentage";

        /// <summary>
        /// Captions naming a dd:hh:mm:ss layout. Nothing here parses that layout.
        /// </summary>
        public const string GDHEXP_LIM_PROD = "Product Expiry Limit (dd:hh:mm:ss)";

        public const string GDHEXP_LIM_BM = "Back Month Expiry Limit (dd:hh:mm:ss)";

        public const string GDHEXP_LIM_FN = "First Notice Expiry Limit (dd:hh:mm:ss)";

        public const string GDHSMAC_PRD_LIM = "Restrict Products for SMAC";

        /// <summary>
        /// Role-specific captions. The parenthesized suffixes match the FCMADMIN, IBADMIN and
        /// TRADER texts.
        /// </summary>
        public const string GDHAUTO_LIQ_ONLY = "Liquidating Only";

        public const string GDHAUTO_LIQ_O_NEW = "Liquidating Only (FCM Admin)";

        public const string GDHAUTO_LIQ_O_IB = "Liquidating Only (IB Admin)";

        public const string GDHAUTO_LIQ_O_TR = "Liquidating Only (Trader)";

        public const string GDHLASTTRADE_TM = "Last Trade Time";

        public const string GDHAUTOLIQ_DIS = "Disable On Auto Liquidate";

        public const string GDHSMAC_QTY_LIM = "Quantity Limits for SMAC";

        public const string GDHACCOPT_MPC = "Account Option Margin Percentage";

        public const string GDHMINOPT_MGN = "Min Option Margin";

        public const string GDHAUTOLIQCRI = "Auto Liquidate Criteria";

        public const string GDHAUTOLIQCRI_SET = "Set Auto Liquidate Criteria";

        public const string GDHAUTOLIQTHRES = "Auto Liquidate Threshold";

        public const string GDHAUTOLIQMAXMIN = "Auto Liquidate Max Min Account Balance";

        public const string GDHAUTOLIQDIS = "Disable On Auto Liquidate Flag";

        public const string GDHAUTOLIQTRAIL = "Ignore Open P&L When Trailing";

        public const string GDHPNL = "PNL";

        /// <summary>
        /// "P&amp;L" form of GDHPNL, with the ampersand noted at GDHFIRMNSESSIONID.
        /// </summary>
        public const string GDHPNL_N = "P&L";

        public const string GDHACCOUNTNAME = "Account Name";

        /// <summary>
        /// Starts with "%", and equals ALERT_MAXLOSS.
        /// </summary>
        public const string GDHMAXALLLOSS = "%Max Allowable Loss";

        public const string GDHRISKALGORITHM = "Risk Algorithm";

        public const string GDHNETOPENVALUE = "Net Open Value";

        public const string GDHNETOPENVALUELT = "Net Open Value Limit";

        public const string GDHMINMARGINBAL = "Min Margin Balance";

        public const string GDHMARGINRATE = "Margin Rate";

        public const string GDHMARGINBAL = "Margin Balance";

        public const string GDHACCCURRENCY = "Account Currency";

        // Add Columns to Preferences - CHANGE_PREF

        public const string GDHMARGINRATEBUY = "Buy Long Margin Rate";

        /// <summary>
        /// Buy Long and Sell Short margin-rate captions.
        /// </summary>
        public const string GDHMARGINRATESELL = "Sell Short Margin Rate";

        // RMS RMS_CHANGE_PARAMS (Add columns to StringTable & add Dictionary Entries in RMSDialog Resource files.)

        public const string GDHISREGMKT = "Is MIFID Regulated Market";

        /// <summary>
        /// RMS parameter captions, written with spaces and paired with the N_ keys above. For
        /// example, N_BUYMPC is "BuyMarginPercentage" and this one is "Buy Margin Percentage".
        /// </summary>
        public const string GDHBUYMARGINPC = "Buy Margin Percentage";

        public const string GDHSELLMARGINPC = "Sell Margin Percentage";

        public const string GDHBUYPOWFACTOR = "Buying Power Multiplier";

        public const string GDHBUYPOWLIM = "Pattern Day Trader Threshold";

        public const string GDHBUYLONGMUL = "Buy Long Factor";

        public const string GDHSELLSHORTMUL = "Sell Short Factor";

        public const string GDHOPTVAL_LONG = "Long Options Value";

        public const string GDHOPTVAL_SHORT = "Short Options Value";

        /// <summary>
        /// NEW forms add "Open" in front of the long and short options-value captions.
        /// </summary>
        public const string GDHOPTVAL_LONG_N = "Open Long Options Value";

        public const string GDHOPTVAL_SHORT_N = "Open Short Options Value";

        public const string GDHOPTVAL_CLOSED = "Closed Options Value";

        public const string GDHRES_CASH_OPT = "Reserved Cash for Options";

        public const string GDHADJ_CASH_OPT = "Adjusted Cash for Options";

        public const string GDHAVL_CASH_OPT = "Available Cash for Options";

        // RMS_ALC

        public const string GDHAUTO_LIQUIDATE = "Auto Liquidate";

        public const string GDHAUTOLIQ_THLD = "Auto Liquidate Threshold Value";

        public const string GDHAUTOLIQ_THLD_U = "Auto Liquidate Threshold Value (Trader)";

        /// <summary>
        /// Time captions naming an HH:mm:ss layout. The _N form says "At" in place of "Time".
        /// </summary>
        public const string GDHAUTOLIQ_TIME = "Auto Liquidate Time (HH:mm:ss)";

        public const string GDHAUTOLIQ_TIME_N = "Auto Liquidate At (HH:mm:ss)";

        public const string GDHAUTOLIQ_LQO = "Liquidate Only On Auto Liquidate";

        public const string GDHAUTOLIQ_LOCK = "Lock On Auto Liquidate";

        public const string GDHAUTOLIQ_TRIG_S = "Auto Liquidate Trigger Status";

        public const string GDHAUTOLIQ_TRIG_T = "Auto Liquidate Trigger Time";

        /// <summary>
        /// Threshold captions by role, with the same parenthesized suffixes as the Liquidating Only
        /// captions.
        /// </summary>
        public const string GDHAUTOLIQ_THLD_I = "Auto Liquidate Threshold Value (IB Admin)";

        public const string GDHAL_EOD_THLD_F = "Auto Liquidate EOD Threshold Value (FCM Admin)";

        public const string GDHAL_EOD_THLD_I = "Auto Liquidate EOD Threshold Value (IB Admin)";

        public const string GDHAL_EOD_THLD_T = "Auto Liquidate EOD Threshold Value (Trader)";

        public const string GDHAL_SLL_F = "Auto Liquidate Soft Loss Limit Balance (FCM Admin)";

        public const string GDHAL_SLL_I = "Auto Liquidate Soft Loss Limit Balance (IB Admin)";

        public const string GDHAL_SLL_T = "Auto Liquidate Soft Loss Limit Balance (Trader)";

        /// <summary>
        /// The _N forms drop "Loss" from "Soft Loss Limit Balance".
        /// </summary>
        public const string GDHAL_SLL_F_N = "Auto Liquidate Soft Limit Balance (FCM Admin)";

        public const string GDHAL_SLL_I_N = "Auto Liquidate Soft Limit Balance (IB Admin)";

        public const string GDHAL_SLL_T_N = "Auto Liquidate Soft Limit Balance (Trader)";

        public const string GDHAL_EOD_PK_BAL = "Auto Liquidate EOD Peak Account Balance";

        public const string GDHACCEXPLIMIT = "Account Expiry Limit (dd:hh:mm:ss)";

        public const string GDHPDT_INSTANT = "Pattern Day Trader Instant Buying Power Update";

        public const string GDHIGN_QTY_LIM = "Ignore Product Qty Limits";

        public const string GDHNOTRADING_FROM = "No Trading From (HH:mm:ss)";

        public const string GDHNOTRADING_TO = "No Trading To (HH:mm:ss)";

        public const string GDHPRF_CLOSED_PNL = "Trade P&L";

        public const string GDHPRF_COMM = "Commission & Fees";

        public const string GDHPRF_TOT_TR = "Trade Count";

        public const string GDHPRF_WIN_TR = "Winning Trades";

        public const string GDHPRF_LOSING_TR = "Losing Trades";

        /// <summary>
        /// Percentage captions marked with a "%" sign.
        /// </summary>
        public const string GDHPRF_WIN_PCT = "Win %";

        public const string GDHPRF_LOS_PCT = "Lose %";

        public const string GDHPRF_SC_TR = "Scratched Trades";

        public const string GDHPRF_SC_TR_PC = "Scratched %";

        public const string GDHPRF_MAX_DD = "Max Drawdown";

        public const string GDHPRF_MAX_DD_PC = "Max Drawdown %";

        public const string GDHPRF_NET_PNL = "Net P&L";

        public const string GDHPRF_TR_COM_TM = "Trade Completion Time";

        /// <summary>
        /// Two life-span captions. The second states its unit, seconds.
        /// </summary>
        public const string GDHPRF_TR_COM_N = "Trade Life Span";

        public const string GDHPRF_TR_COM_N2 = "Trade Life Span (Seconds)";

        public const string GDHPRF_TICKS_MADE = "Ticks Made";

        public const string GDHAUTOLIQ_PAL = "Auto Liquidate Peak Balance";

        public const string GDHAUTO_LIQ_PAL_T = "Auto Liquidate Peak Balance Time";

        public const string GDHUSE_MIN_AB = "Use Min Account Balance";

        public const string GDHUSE_ACC_LL = "Use Account Loss Limit";

        public const string GDHUSE_PRD_LL = "Use Product Loss Limit";

        /// <summary>
        /// Master/Client captions share the "Master/Client " prefix, slash included.
        /// </summary>
        public const string GDHMC_MB = "Master/Client Master Balance";

        public const string GDHMC_MA = "Master/Client Master Account";

        public const string GDHMC_BAL_PC = "Master/Client Balance Percentage";

        public const string GDHMC_BAL_CEIL = "Master/Client Balance Ceiling";

        public const string GDHMC_SH_BAL = "Master/Client Shared Balance";

        public const string GDHMC_CL = "Master/Client Cash Lent";

        public const string GDHMC_CB = "Master/Client Cash Borrowed";

        public const string GDHMC_CA = "Master/Client Credit Available";

        /// <summary>
        /// Each Day P&amp;L caption has an "Offset" partner that appends " Offset" or, for the open
        /// and closed forms, " P&amp;L Offset".
        /// </summary>
        public const string GDHPNL_DAY = "Day P&L";

        public const string GDHPNL_DAY_OFF = "Day P&L Offset";

        public const string GDHPNL_DAY_OPEN = "Day Open P&L";

        public const string GDHPNL_DAY_OPEN_O = "Day Open P&L Offset";

        public const string GDHPNL_DAY_CLOSE = "Day Closed P&L";

        public const string GDHPNL_DAY_CLOS_O = "Day Closed P&L Offset";

        public const string GDHMGN_OVT = "Overnight Margin";

        /// <summary>
        /// Overnight margin captions: base and Available.
        /// </summary>
        public const string GDHMGN_OVT_AVL = "Overnight Margin Available";

        public const string GDHEQUITY_MGN_PC = "Equity to Margin %";

        public const string GDHTB_BAL = "TBill Balance";

        /// <summary>
        /// TBill haircut captions: day and Overnight.
        /// </summary>
        public const string GDHTB_HCUT_PC = "TBill Haircut Percentage";

        public const string GDHTB_HCUT_OV_PC = "Overnight TBill Haircut Percentage";

        // Agreement Table

        public const string GDHAGREEMENTID = "Id";

        public const string GDHAGREEMENT = "Document";

        public const string GDHTYPE = "Type";

        public const string GDHPUBLISHED = "Published";

        public const string GDHEFFECTIVE = "Submit By";

        /// <summary>
        /// Goes by value: GDHACCEPTED is "Status", the same string as GDHSTATUS, and GDHEFFECTIVE
        /// is "Submit By".
        /// </summary>
        public const string GDHACCEPTED = "Status";

        public const string GDHACCEPTEDDATE = "Date";

        // StopLoss,Limit,Touch Book

        public const string GDHSTOPS = "Stops";

        public const string GDHTOUCHED = "If Touched";

        public const string GDHORDERS = "Orders";

        /// <summary>
        /// NEW form that adds "Limit".
        /// </summary>
        public const string GDHORDERSNEW = "Limit Orders";

        // Footprint Chart columns

        public const string GDHASKVOLUME = "Ask Volume";

        /// <summary>
        /// NEW form that says "Size" in place of "Volume".
        /// </summary>
        public const string GDHASKVOLUMENEW = "Ask Size";

        public const string GDHVOLUMEBAR = "Vol Bar";

        public const string GDHBIDCOUNT = "Bid Count";

        public const string GDHASKCOUNT = "Ask Count";

        public const string GDHQP = "QP";

        public const string GDHBIDSPLIT = "Bid Vol";

        public const string GDHASKSPLIT = "Ask Vol";

        // Market Profile Columns

        public const string GDHMP = "Market Profile";

        // OmneAOU

        public const string GDHASSIGNED = "Assigned";

        /// <summary>
        /// Assignment states written as single words, with internal capitals.
        /// </summary>
        public const string GDHUNASSIGNED = "UnAssigned";

        public const string GDHVIEWONLY = "ViewOnly";

        // MASSPAR

        public const string GDHSYMBOLNAME = "Symbol Name";

        public const string GDHULYING_DESC = "Underlying Description";

        public const string GDHALERT = "Alert";

        /// <summary>
        /// MASSPAR captions. GDHSETMINBAL is a caption, while SETMINBAL is a request name.
        /// </summary>
        public const string GDHSETMINBAL = "Check Min Balance";

        public const string GDHTRADINGSTATUS = "Trading";

        public const string GDHFNAME = "First Name";

        public const string GDHLNAME = "Last Name";

        public const string GDHEMAIL = "Email";

        public const string GDHCBOTUSERID = "CBOT User Id";

        public const string GDHCMEUSERID = "CME User Id";

        //GD_WATCH_SPREADS

        public const string GDHCOMP = "Weight";

        /// <summary>
        /// Watch-spread captions without a trailing space. The spread-lookup set below repeats many
        /// of them with one, so GDHCBID is "Bid" and GDHPBID is "Bid ".
        /// </summary>
        public const string GDHCBIDQTY = "Bid Qty";

        public const string GDHCBID = "Bid";

        public const string GDHCMID = "Mid";

        public const string GDHCASK = "Ask";

        public const string GDHCASKQTY = "Ask Qty";

        public const string GDHCLAST = "Last";

        public const string GDHCNETCHANGE = "Net Change";

        public const string GDHCVOLUME = "Volume";

        public const string GDHCCLOSE = "Close Trade Price";

        public const string GDHCSETTLEMENT = "Settlement Price";

        public const string GDHCOPENINT = "Open Interest";

        public const string GDHCPERCHANGE = "Percent Change";

        public const string GDHCOPTDELTA = "Option Delta";

        public const string GDHCIMPVOLTY = "Implied Volatility";

        // Spread lookup

        public const string GDHPSYMBOL = "Symbol ";

        /// <summary>
        /// Each spread-lookup caption ends with a space, which keeps it distinct from its
        /// watch-spread or base twin while showing the same text.
        /// </summary>
        public const string GDHPDESCNEW = "Description ";

        public const string GDHPBIDQTY = "Bid Qty ";

        public const string GDHPBID = "Bid ";

        public const string GDHPMID = "Mid ";

        public const string GDHPASK = "Ask ";

        public const string GDHPASKQTY = "Ask Qty ";

        public const string GDHPLAST = "Last ";

        public const string GDHPNETCHANGE = "Net Change ";

        public const string GDHPVOLUME = "Volume ";

        public const string GDHPCLOSE = "Close Trade Price ";

        public const string GDHPSETTLEMENT = "Settlement Price ";

        public const string GDHPOPENINT = "Open Interest ";

        public const string GDHPPERCHANGE = "Percent Change ";

        public const string GDHPOPTDELTA = "Option Delta ";

        public const string GDHPIMPVOLTY = "Implied Volatility ";

        // WATCH SYNTHETIC BOARD

        public const string GDHSTRIKE = "Strike";

        /// <summary>
        /// Synthetic bid/ask captions.
        /// </summary>
        public const string GDHSYNBID = "Syn Bid";

        public const string GDHSYNASK = "Syn Ask";

        public const string GDHFCM = "FCM";

        /// <summary>
        /// Same string as GDHCLEARINGFIRM ("Clearing Firm").
        /// </summary>
        public const string GDHCF = "Clearing Firm";

        public const string GDHIB = "IB";

        public const string GDHIBNAME = "IB Name";

        public const string GDHHIGHLOSS = "High Loss";

        /// <summary>
        /// Three loss/profit level captions.
        /// </summary>
        public const string GDHMODERATE = "Moderate";

        public const string GDHPROFIT = "Profit";

        // Exposure Status

        public const string GDHNOPOSITION = "No Position";

        public const string GDHMAXBUYEXP = "Max Buy Exposure";

        public const string GDHMAXSELLEXP = "Max Sell Exposure";

        /// <summary>
        /// NEW forms say Long/Short in place of Buy/Sell.
        /// </summary>
        public const string GDHMAXBUYEXP_N = "Max Long Exposure";

        public const string GDHMAXSELLEXP_N = "Max Short Exposure";

        public const string GDHEXPSTAT = "Exposure Status";

        /// <summary>
        /// Alternate caption for the exposure status.
        /// </summary>
        public const string GDHEXPSTAT_N = "Limits Enforcement";

        // EasyToBorrow List

        public const string GDHTICKS = "Ticks";

        public const string GDHAVAILQTY = "Qty Available";

        public const string GDHUSEDQTY = "Qty Used";

        /// <summary>
        /// NEW form that says "Needed" in place of "Used".
        /// </summary>
        public const string GDHUSEDQTYNEW = "Qty Needed";

        public const string GDHBORROWABLE = "Borrowable?";

        public const string GDHRESTRICTION = "Restriction";

        public const string GDHUPDATEUSECS = "Update Usecs";

        // News

        public const string GDHNEWSSENTT = "Current Sentiment";

        /// <summary>
        /// Sentiment periods of 1, 7, 14, 30, 60 and 90 days, each written into its caption.
        /// </summary>
        public const string GDHNEWSPROJVOTT = "Projected Volatility";

        public const string GDHNEWSPROJVOL = "Projected Volume";

        public const string GDHNEWSSENTT_1D = "1 Day Sentiment";

        public const string GDHNEWSSENTT_7D = "7 Day Sentiment";

        public const string GDHNEWSSENTT_14D = "14 Day Sentiment";

        public const string GDHNEWSSENTT_30D = "30 Day Sentiment";

        public const string GDHNEWSSENTT_60D = "60 Day Sentiment";

        public const string GDHNEWSSENTT_90D = "90 Day Sentiment";

        // Indicator Table Headers 

        public const string GDHVISIBLE = "Visibility";

        public const string GDHTHICKNESS = "Thickness";

        public const string GDHSERIES = "Series";

        public const string GDHFIRST = "First";

        public const string GDHCURRENT = "Current";

        /// <summary>
        /// Same string as GDHCLAST ("Last").
        /// </summary>
        public const string GDHLAST = "Last";

        // Data Source Trade order Or video trade

        public const string GDHREALTIME = "Realtime";

        // Trade Follower

        public const string GDHDRIPID = "Drip Id";

        public const string GDHPRICEFIELD = "Price Field";

        /// <summary>
        /// Drip captions for price field, price ticks and interval.
        /// </summary>
        public const string GDHPRICETICKS = "Price Ticks";

        public const string GDHINTERVAL = "Interval";

        public const string GDHSTARTTIME = "Start Time";

        public const string GDHSTARTMS = "Start µs";

        public const string GDHENDTIME = "End Time";

        public const string GDHENDMS = "End µs";

        public const string GDHSTARTMODE = "Start Market Mode";

        public const string GDHENDMODE = "End Market Mode";

        public const string GDHTOTALQTY = "End At Qty";

        /// <summary>
        /// The _N forms say "Max Qty" and "End After Order".
        /// </summary>
        public const string GDHTOTALQTY_N = "Max Qty";

        public const string GDHTOTALORD = "End At Order";

        public const string GDHTOTALORD_N = "End After Order";

        // Indicator Customization

        public const string GDHSOURCE = "Source";

        public const string GDHIND_ID = "Indicator Id";

        /// <summary>
        /// Same string as GDHDESCNEW ("Description").
        /// </summary>
        public const string GDHINDICATOR = "Description";

        public const string GDHSOURCE_LF = "Leader-Follower Capable";

        public const string GDHQTYMUL = "Qty Multiplier";

        public const string GDHQTYROUND = "Fractional Qty Rounding";

        // Routing Connect

        public const string GDHMARKETAFTER = "Convert to Market After Leader's Order is Filled";

        /// <summary>
        /// The _N form says "Original Order" in place of "Leader's Order".
        /// </summary>
        public const string GDHMARKETAFTER_N = "Convert to Market After Original Order is Filled";

        public const string GDHUNDERLYING = "Underlying";

        public const string GDHRATIO = "Ratio";

        /// <summary>
        /// "Mid", the same string as GDHCMID.
        /// </summary>
        public const string GDHTHEO = "Mid";

        public const string GDHBIDQTY = "Bid Qty";

        public const string GDHBID = "Bid";

        public const string GDHASK = "Ask";

        public const string GDHASKQTY = "Ask Qty";

        public const string GDHMUL = "Multiplier";

        /// <summary>
        /// Holds a dot between its two words.
        /// </summary>
        public const string GDHSYMEXCH = "Symbol.Exchange";

        public const string GDHVOLUME = "Volume";

        // Contract Scalar

        public const string GDHSYMDIV = "Symbol Divisor";

        /// <summary>
        /// Scalar captions: divisor and multiplier.
        /// </summary>
        public const string GDHPRICEMUL = "Price Multiplier";

        // Round Turns

        public const string GDHTRADEID = "Trade Id";

        public const string GDHTRADEDATE = "Trade Date";

        /// <summary>
        /// Round-turn captions in Entry/Exit pairs, one pair per field: fill id, order number,
        /// exchange order id, price, time, side, user, app, version and window.
        /// </summary>
        public const string GDHENFILLID = "Entry Fill Id";

        public const string GDHEXFILLID = "Exit Fill Id";

        public const string GDHENORDER = "Entry Order Number";

        public const string GDHEXORDER = "Exit Order Number";

        public const string GDHENEXCGORDER = "Entry Exchange Order Id";

        public const string GDHEXEXCGORDER = "Exit Exchange Order Id";

        public const string GDHENFILLPRICE = "Entry Price";

        public const string GDHEXFILLPRICE = "Exit Price";

        public const string GDHENFILLTIME = "Entry Time";

        public const string GDHEXFILLTIME = "Exit Time";

        public const string GDHENBUYSELL = "Entry Buy/Sell";

        public const string GDHEXBUYSELL = "Exit Buy/Sell";

        public const string GDHENUSERID = "Entry User Id";

        public const string GDHEXUSERID = "Exit User Id";

        public const string GDHENAPP = "Entry App Name";

        public const string GDHEXAPP = "Exit App Name";

        public const string GDHENVER = "Entry App Version";

        public const string GDHEXVER = "Exit App Version";

        public const string GDHENWINDOW = "Entry Window Name";

        public const string GDHEXWINDOW = "Exit Window Name";

        /// <summary>
        /// Copy status caption.
        /// </summary>
        public const string GDHTCSTATUS = "Copy Status";

        //HeartBeat node details

        public const string GDHPID = "PID";

        public const string GDHSYSTEM = "System";

        public const string GDHGATEWAY = "Gateway";

        /// <summary>
        /// Offset caption in seconds.
        /// </summary>
        public const string GDHAB = "Ahead/Behind (Seconds)";

        /// <summary>
        /// Transit caption in ms, while the heartbeat latency captions use µs.
        /// </summary>
        public const string GDHLATENCY = "Market Data Transit Time (ms)";

        #endregion

        /// <summary>
        /// Private, so no code outside the class can create an instance. Every member is reached
        /// through the type name.
        /// </summary>
        private StringTable() {
        }

        /// <summary>
        /// Runs once per process, after all static field initializers and before the first read of
        /// any static field. Reads of consts do not start it.
        /// </summary>
        static StringTable() {
            // Fourteen captions whose index is their position. Index 0 is MINAB_ALGORITHM
            // ("Minimum Account Balance"), 4 is GDHLOSSLIMIT ("Loss Limit"), 10 is
            // GDHEQUITY_MGN_PC and 13 is "Target Account Balance". Inserting an entry shifts every
            // index after it. It is set before the try, so it is filled even when a later step
            // throws.
            ALC = new string[] { MINAB_ALGORITHM, "Minimum Available Margin", "Percentage of Cash on Hand Lost", "Percentage of Margin Reserved Lost", GDHLOSSLIMIT, "Soft Limit", "Profit Limit", ALC_TR_MIN_AB, ALC_LIM_TR_MIN_AB, ALC_ALWAYS_LIQ, GDHEQUITY_MGN_PC, ALC_EOD_DD, ALC_LIM_EOD_DD, "Target Account Balance" };

            // All path, time-zone and culture fields are assigned in this one block, in order. A
            // step that throws skips every assignment after it, and those fields keep null.
            try {
                // A null result would make the Length test below throw, which would end the block
                // before any path field is set.
                TIMEZONEPURE = AppMain.GetTimeZone();

                // A non-empty value is wrapped with a leading space; for example, "EST" gives "
                // (EST)", so "Time" + TIMEZONE reads "Time (EST)". An empty value is copied as it
                // is.
                if (TIMEZONEPURE.Length != 0)
                    TIMEZONE = " (" + TIMEZONEPURE + ")";
                else
                    TIMEZONE = TIMEZONEPURE;

                // StartupPath is the executable's folder; the backslash is added here so that file
                // names can be appended directly.
                OMNECONFIGPATH = System.Windows.Forms.Application.StartupPath + @"\";

                // If windir is unset, GetEnvironmentVariable returns null and the concatenation
                // gives "\Media\", a root-relative path that Directory.Exists then checks.
                SOUNDPATH = System.Environment.GetEnvironmentVariable("windir") + @"\Media\";

                // Depends on the assignment just above it. When that folder is missing, the
                // MyMusic folder is used instead, without a trailing separator.
                if (!Directory.Exists(SOUNDPATH))
                    SOUNDPATH = System.Environment.GetFolderPath(SpecialFolder.MyMusic);

                // Roaming application data plus the vendor folder and APPNAME, with no trailing
                // separator. This is per user.
                SAVEDUSRPATH = System.Environment.GetFolderPath(SpecialFolder.ApplicationData) + @"\Welteno\" + APPNAME;

                // Same layout under CommonApplicationData, which is shared by all users of the
                // machine.
                UPDATEPATH = System.Environment.GetFolderPath(SpecialFolder.CommonApplicationData) + @"\Welteno\" + APPNAME;

                // Documents folder plus the vendor folder, ending in a backslash and without
                // APPNAME.
                LOGPATH = System.Environment.GetFolderPath(SpecialFolder.Personal) + @"\Welteno\";

                // Ends in a backslash, like OMNECONFIGPATH.
                SPREADSHEETPATH = System.Windows.Forms.Application.StartupPath + @"\Spreadsheets\";

                // Full .wav paths under the startup Sounds folder. The files are not checked for
                // existence.
                SENTIMENTSOUNDPATH = System.Windows.Forms.Application.StartupPath + @"\Sounds\High_Sentiment_Alert.wav";

                NEG_SENTIMENTSOUNDPATH = System.Windows.Forms.Application.StartupPath + @"\Sounds\Negative_Sentiment_Alert.wav";

                // Full path to a sound file, built the same way as the two sentiment paths above.
                SLOW_COMPUTER = System.Windows.Forms.Application.StartupPath + @"\Sounds\Slow_Computer.wav";

                // Culture name such as "en-US", taken from the thread that first touches a static
                // field. It is set last, so any earlier failure leaves it null.
                SYSTEM_CULTURE = Thread.CurrentThread.CurrentCulture.Name;
            }
            catch {
            }
        }
    }
}
