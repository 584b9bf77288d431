namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of a FillRecord's fields: FillStore.PUB_iFieldMapBRD fills the message fields, the fill handlers set fill id, time, account key, token and type. The UNUSED_ positions, and the average fill and original limit and trigger prices FillHistory names, hold no field yet.
	/// </summary>
	public class FillDataPositions
	{
		public const int UNUSED_0 = 0;
		public const int ORIG_PRICE_TYPE = 1;
		public const int ACCOUNT_ID = 2;
		public const int ORDER_ORIGINATOR_APP_NAME = 3;
		public const int ORDER_ORIGINATOR_APP_VERSION = 4;
		public const int ORIGINATOR_WINDOW_NAME = 5;
		public const int PRICE_TYPE = 6;
		public const int PRICE_TO_FILL = 7;
		public const int EXCHANGE = 8;
		public const int EXCHANGE_ORDER_ID = 9;
		public const int FCM_ID = 10;
		public const int FILL_PRICE = 11;
		public const int FILL_SIZE = 12;
		public const int IB_ID = 13;
		public const int FPRICE_TO_QPRICE = 14;
		public const int TRIGGER_PRICE = 15;
		public const int BASKET_ID = 16;
		public const int AVG_FILL_PRICE = 17;
		public const int ORIG_PRICE_TO_FILL = 18;
		public const int ORDER_DURATION = 19;
		public const int UNFILLED_SIZE = 20;
		public const int PRODUCT_CODE = 21;
		public const int ORIG_TRIGGER_PRICE = 22;
		public const int UNUSED_23 = 23;
		public const int TRADE_ROUTE = 24;
		public const int UNUSED_25 = 25;
		public const int UNUSED_26 = 26;
		public const int UNUSED_27 = 27;
		public const int FILL_ID = 28;
		public const int UNUSED_29 = 29;
		public const int UNUSED_30 = 30;
		public const int TRANSACTION_TYPE = 31;
		public const int USER = 32;
		public const int UNUSED_33 = 33;
		public const int UNUSED_34 = 34;
		public const int UNUSED_35 = 35;
		public const int UNUSED_36 = 36;
		public const int UNUSED_37 = 37;
		public const int UNUSED_38 = 38;
		public const int UNUSED_39 = 39;
		public const int UNUSED_40 = 40;
		public const int UNUSED_41 = 41;
		public const int UNUSED_42 = 42;
		public const int UNUSED_43 = 43;
		public const int SYMBOL = 44;
		public const int UNUSED_45 = 45;
		public const int UNUSED_46 = 46;
		public const int UNUSED_47 = 47;
		public const int FILL_TIME = 48;
		public const int UNUSED_49 = 49;
		public const int EXPIRATION_DATE = 50;
		public const int ACCOUNT_KEY = 51;
		public const int TOKEN = 52;
		public const int FILL_TYPE = 53;
		public const int TRADE_LIQUIDITY_INDICATOR = 54;
		public const int EXCH_FEE = 55;
		public const int SECONDS_SINCE_BOE = 56;
		public const int ASK_PRICE = 57;
		public const int ASK_SIZE = 58;
		public const int BID_PRICE = 59;
		public const int BID_SIZE = 60;
		public const int USER_ORIGIN = 61;
		public const int TRADE_DATE = 62;
		public const int TRADE_PRICE = 63;
	}
}
