using System;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores one TRADE (entry and exit fill) of a position. 22 holds the token,
	/// 23 the account key, 25 and 26 the entry and exit times as text.
	/// </summary>
	[Serializable]
	public class TradeRecord : BaseRecord
	{
		private const int FIELD_COUNT = 38;

		/// <summary>
		/// Record position, message field.
		/// </summary>
		public static readonly int[,] PUB_iFieldMapBRD = new int[,] {
			{ (int)TradeCols.TRADE_ID, 57405 },
			{ 1, 57420 },
			{ 2, 57421 },
			{ (int)TradeCols.TRADE_TRANSACTION_TYPE, 57422 },
			{ 4, 57423 },
			{ (int)TradeCols.ENTRY_PRICE, 57424 },
			{ (int)TradeCols.EXIT_PRICE, 57425 },
			{ 7, 57426 },
			{ 8, 57427 },
			{ 9, 57428 },
			{ 10, 57429 },
			{ (int)TradeCols.VOLUME, 10308 },
			{ 12, 54008 },
			{ 13, 54014 },
			{ (int)TradeCols.ENTER_SECS, 57434 },
			{ (int)TradeCols.ENTER_MSECS, 57435 },
			{ (int)TradeCols.EXIT_SECS, 57436 },
			{ (int)TradeCols.EXIT_MSECS, 57437 },
			{ (int)TradeCols.TRADE_TYPE, 54146 },
			{ 19, 10100 },
			{ 20, 10101 },
			{ (int)TradeCols.PNL, 57406 },
			{ (int)TradeCols.COMMISSION, 57407 },
			{ 27, 54013 },
			{ (int)TradeCols.EXCH_MSG_DT, 49175 },
			{ 29, 57438 },
			{ 30, 57439 },
			{ 31, 57416 },
			{ (int)TradeCols.TICKS_MADE, 54225 }
		};

		public TradeRecord()
		{
			try
			{
				PRO_sData = new String[FIELD_COUNT];
				this.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
