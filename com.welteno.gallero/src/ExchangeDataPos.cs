/*
 * Names five record positions, 0 through 4, as static int fields that callers read at run time
 * rather than inlining.
 */
namespace com.welteno.gallero
{
	public class ExchangeDataPos
	{
		public ExchangeDataPos()
		{	
		}

		public static int ORDER_ROUTE		= 0;
		public static int ORDER_ROUTE_MAN	= 1;
		public static int EXCHANGE_CODE		= 2;
		public static int FCM_ID	        = 3;
		public static int IB_ID	            = 4;
	}
}
