namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of a CFProductRecord's fields (CFProductStore's maps fill them).
	/// </summary>
	public class CFProductDataPos
	{
		public const int CFID = 0;
		public const int CFNAME = 1;
		public const int BUY_LIMIT = 2;
		public const int SELL_LIMIT = 3;
		public const int LIMITS_FLAG = 4;
		public const int TOTAL_BUY_EXPOSURE = 5;
		public const int TOTAL_SELL_EXPOSURE = 6;
		public const int PRODUCT_CODE = 7;
		public const int EXCHANGE = 8;
		public const int ORDER_BUY_QTY = 9;
		public const int ORDER_SELL_QTY = 10;
		public const int MAX_ORD_QTY = 11;
	}
}
