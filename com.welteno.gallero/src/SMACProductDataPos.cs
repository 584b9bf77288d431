namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of a SMACProductRecord's fields: the key fields, then the settings SMACProductStore.PUB_iFieldMapBRD fills.
	/// </summary>
	public class SMACProductDataPos
	{
		public const int FCM_ID = 0;
		public const int IB_ID = 1;
		public const int PRODUCT_CODE = 2;
		public const int EXCHANGE = 3;
		public const int STATUS = 4;
		public const int LEVEL_KEY = 5;
		public const int DEFAULT_COMMISSION = 6;
		public const int MARGIN_PERCENTAGE = 7;
		public const int OPTION_MARGIN_PERCENTAGE = 8;
		public const int SPREAD_MARGIN_PERCENTAGE = 9;
		public const int OVERNIGHT_MARGIN_PERCENTAGE = 10;
		public const int OVERNIGHT_OPTION_MARGIN_PERCENTAGE = 11;
		public const int OVERNIGHT_SPREAD_MARGIN_PERCENTAGE = 12;
		public const int PRODUCT_EXPIRY_LIMIT = 13;
		public const int BACK_MONTH_EXPIRY_LIMIT = 14;
		public const int FIRST_NOTICE_EXPIRY_LIMIT = 15;
	}
}
