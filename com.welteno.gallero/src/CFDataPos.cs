namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of a CFRecord's fields (CFStore.PUB_iFieldMapRR fills them); as FCMDataPos.
	/// </summary>
	public class CFDataPos
	{
		public const int CFID = 0;
		public const int CFNAME = 1;
		public const int BUY_LIMIT = 2;
		public const int SELL_LIMIT = 3;
		public const int LIMITS_FLAG = 4;
		public const int TOTAL_BUY_EXPOSURE = 5;
		public const int TOTAL_SELL_EXPOSURE = 6;
		public const int ORDER_BUY_QTY = 7;
		public const int ORDER_SELL_QTY = 8;
		public const int CASH_ON_HAND = 9;
		public const int BUYING_POWER_FACTOR = 10;
		public const int BUYING_POWER_THRESHOLD = 11;
		public const int BUY_LONG_MULTIPLIER = 12;
		public const int SELL_SHORT_MULTIPLIER = 13;
		public const int RESERVED_BUYING_POWER = 14;
		public const int USED_BUYING_POWER = 15;
		public const int AVAILABLE_BUYING_POWER = 16;
		public const int MAX_ORD_QTY = 17;
	}
}
