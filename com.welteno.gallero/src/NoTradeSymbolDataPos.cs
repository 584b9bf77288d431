namespace com.welteno.gallero
{
	/// <summary>
	/// Positions of a NoTradeSymbolRecord's fields.
	/// </summary>
	public class NoTradeSymbolDataPos
	{
		public const int FCM_ID = 0;
		public const int IB_ID = 1;
		public const int SYMBOL = 2;
		public const int EXCHANGE = 3;
		public const int STATUS = 4;
		public const int LEVEL_KEY = 5;
	}
}
