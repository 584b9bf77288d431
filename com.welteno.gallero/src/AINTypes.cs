namespace com.welteno.gallero
{
	/// <summary>
	/// Widths and tags of the order grids' account, commission and risk columns (the order window
	/// AOOH shows them beside its own). A tag is the OrderRecord position the column shows.
	/// </summary>
	public class AINTypes
	{
		public const int COLWIDTH_NUM = 100;
		public const int COLWIDTH_QTYNT = 100;
		public const int COLWIDTH_FLQTY = 100;
		public const int COLWIDTH_NAME = 70;
		public const int COLWIDTH_NAME_MEDIUM = 100;
		public const int COLWIDTH_SIZE = 75;
		public const int COLWIDTH_SIZE_SMALL = 75;
		public const int COLWIDTH_SIZE_LARGE = 135;

		public const int ColIdx_Broker_Dealer_Commission = OrderDataPositions.BROKER_DEALER_COMM;
		public const int ColIdx_Local_Broker_Commission = OrderDataPositions.EXTRA_BROKER_COMM;
		public const int ColIdx_Total_Sec_Fees = OrderDataPositions.TOTAL_SEC_FEE;
		public const int ColIdx_Total_Nscc_Dtc_Fees = OrderDataPositions.TOTAL_NSCC_DTC_FEE;
		public const int ColIdx_Total_Commission = OrderDataPositions.TOTAL_COMMISSION;
		public const int ColIdx_Total_Comm_FillSize = OrderDataPositions.TOTAL_FILLSIZE_COMM;
		public const int ColIdx_Total_Comm_Fill_Px = OrderDataPositions.AVGFILL_COMM;
		public const int ColIdx_Total_Comm_Exchange_Fee = OrderDataPositions.TOTAL_EXCGFEE_COMM;
		public const int ColIdx_Single_Ticket_Commission = OrderDataPositions.SINGLE_TICKET_COMM;
		public const int ColIdx_Modify_Count = OrderDataPositions.MODIFY_COUNT;
		public const int ColIdx_CancelRcv_Count = OrderDataPositions.CANCEL_COUNT;
		public const int ColIdx_Comm_FillPx = OrderDataPositions.COMM_FILL_RATE;
		public const int ColIdx_Open_PL = OrderDataPositions.OPEN_POSITION_PNL;
		public const int ColIdx_Total_PL = OrderDataPositions.MTM_ACCOUNT;
		public const int ColIdx_Closed_PL = OrderDataPositions.CLOSED_POSITION_PNL;
		public const int ColIdx_Cash_On_Hand = OrderDataPositions.CASH_ON_HAND;
		public const int ColIdx_Margin_Acct_Bal = OrderDataPositions.ACCOUNT_BALANCE;
		public const int ColIdx_Margin_Bal = OrderDataPositions.MARGIN_BALANCE;
		public const int ColIdx_Reserved_Margin = OrderDataPositions.RESERVED_MARGIN;
		public const int ColIdx_Req_Margin = OrderDataPositions.REQUIRED_MARGIN;
		public const int ColIdx_BreakEvenTicks = OrderDataPositions.BR_TICKS;
		public const int ColIdx_BreakEvenOffsetTicks = OrderDataPositions.BR_TRIGGER_TICKS;
		public const int ColIdx_StopReversalMultiplier = OrderDataPositions.STOP_REV_MUL;
		public const int ColIdx_Last_Fill_Date_Time = OrderDataPositions.LAST_FILL_TIME;
		public const int ColIdx_Date_Firm = OrderDataPositions.FIRM_N_SESSION_ID;
	}
}
