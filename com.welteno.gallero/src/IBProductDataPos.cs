/*
 * Names thirteen consecutive indexes, 0 through 12, as constants; the first eight match IBDataPos
 * by name and value.
 */
namespace com.welteno.gallero
{
	public class IBProductDataPos
	{
		public const int IBID			 		= 0;
		public const int IBNAME			 		= 1;
        public const int BUY_LIMIT              = 2;
		public const int SELL_LIMIT		 		= 3;
		public const int IB_LIMITS_FLAG  		= 4;
        public const int TOTAL_BUY_EXPOSURE     = 5;
        public const int TOTAL_SELL_EXPOSURE    = 6;
		public const int DISPLAY_NAME			= 7;
		/// <summary>
		/// From here the layout departs from IBDataPos, pushing the order quantities to 10 and 11.
		/// </summary>
		public const int PRODUCT_CODE			= 8;
		public const int EXCHANGE				= 9;
		public const int ORDER_BUY_QTY			= 10;
        public const int ORDER_SELL_QTY         = 11;
        public const int MAX_ORD_QTY            = 12;
	}
}
