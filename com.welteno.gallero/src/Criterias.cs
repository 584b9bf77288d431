/*
 * Lists the criteria choices as a serializable enum numbered 0 to 13 in declared order.
 */
using System;


namespace com.welteno.gallero
{
	[Serializable]
	public enum Criterias
	{
		/// <summary>
		/// None is 0, the default.
		/// </summary>
		None,
		MultipleSimultaneous,
		MinimumAccountBalance,
		PercentageOfCashOnHandLost,
		PercentageOfMarginReservedLost,
		LossLimit,
		ProfitLimit,
		TrailingMinimumAccountBalance,
		LimitedTrailingMinimumAccountBalance,
		AlwaysLiquidate,
		EquityToMarginPc,
		EndOfDayDrawdown,
		LimitedEndOfDayDrawdown,
		TargetAccountBalance
	}
}
