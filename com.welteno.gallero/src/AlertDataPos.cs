namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of an AlertRecord's fields: the time as text, then what AlertStore.PUB_iFieldMap fills.
	/// </summary>
	public class AlertDataPos
	{
		public const int DATE_TIME = 0;
		public const int SSBOE = 1;
		public const int ORDER_NUMBER = 2;
		public const int USER_ID = 3;
		public const int ACCOUNT = 4;
		public const int STATUS = 5;
	}
}
