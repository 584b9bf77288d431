/*
 * Names nineteen consecutive indexes, 0 through 18, as compile-time constants, so a record holding
 * every one needs nineteen slots.
 */
namespace com.welteno.gallero
{
	public class IBDataPos
	{
		public const int IBID			 		= 0;
		public const int IBNAME			 		= 1;
		public const int BUY_LIMIT		 		= 2;
		public const int SELL_LIMIT		 		= 3;
		public const int IB_LIMITS_FLAG  		= 4;
		public const int TOTAL_BUY_EXPOSURE 	= 5;
		public const int TOTAL_SELL_EXPOSURE  	= 6;
		public const int DISPLAY_NAME			= 7;
		/// <summary>
		/// ORDER_BUY_QTY sits at 8 here but at 10 in IBProductDataPos, which puts PRODUCT_CODE at
		/// 8, so the two layouts match only up to index 7.
		/// </summary>
		public const int ORDER_BUY_QTY			= 8;
		public const int ORDER_SELL_QTY			= 9;
		public const int CASH_ON_HAND  		    = 10;
		public const int BUYING_POWER_FACTOR 	= 11;
		public const int BUYING_POWER_THRESHOLD = 12;
		public const int BUY_LONG_MULTIPLIER  	= 13;
		public const int SELL_SHORT_MULTIPLIER  = 14;
		public const int RESERVED_BUYING_POWER 	= 15;
		public const int USED_BUYING_POWER 		= 16;
		public const int AVAILABLE_BUYING_POWER = 17;
		public const int MAX_ORD_QTY			= 18;
	
	}
}
