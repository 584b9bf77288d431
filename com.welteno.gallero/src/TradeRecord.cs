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
		private const int FIELD_COUNT = 39;

		/// <summary>
		/// Record position, message field: the positions are those Performance's trade columns
		/// carry as tags (entry/exit order ids 0/1, sides 2/3, prices 4/5, fill ids 6/7 ... fill
		/// size 18, trade id 27, trade date 28, users, apps and windows 29-36).
		/// </summary>
		public static readonly int[,] PUB_iFieldMapBRD = new int[,] {
			{ 0, 57420 },
			{ 1, 57421 },
			{ (int)TradeCols.TRADE_TRANSACTION_TYPE, 57422 },
			{ 3, 57423 },
			{ (int)TradeCols.ENTRY_PRICE, 57424 },
			{ (int)TradeCols.EXIT_PRICE, 57425 },
			{ 6, 57426 },
			{ 7, 57427 },
			{ 8, 57428 },
			{ 9, 57429 },
			{ 10, 57430 },
			{ 11, 57431 },
			{ 12, 57432 },
			{ 13, 57433 },
			{ (int)TradeCols.ENTER_SECS, 57434 },
			{ (int)TradeCols.ENTER_MSECS, 57435 },
			{ (int)TradeCols.EXIT_SECS, 57436 },
			{ (int)TradeCols.EXIT_MSECS, 57437 },
			{ (int)TradeCols.VOLUME, 10308 },
			{ 19, 10100 },
			{ 20, 10101 },
			{ (int)TradeCols.PNL, 57406 },
			{ (int)TradeCols.COMMISSION, 57407 },
			{ (int)TradeCols.TRADE_ID, 57405 },
			{ (int)TradeCols.EXCH_MSG_DT, 49175 },
			{ 29, 57438 },
			{ 30, 57439 },
			{ 31, 57440 },
			{ 32, 57441 },
			{ 33, 57442 },
			{ 34, 57443 },
			{ 35, 57444 },
			{ 36, 57445 },
			{ (int)TradeCols.TICKS_MADE, 54225 },
			{ (int)TradeCols.TRADE_TYPE, 54146 }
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
