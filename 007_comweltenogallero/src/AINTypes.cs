namespace com.welteno.gallero
{
    /// <summary>
    /// Column tags and widths of the order grids' later columns (AOOH.InitGrid): the order
    /// record slot (OrderDataPositions) each column shows, -1 for a computed one, as ActualOrders
    /// tags the same columns.
    /// </summary>
    public static class AINTypes
    {
        public const int ColIdx_Broker_Dealer_Commission = 118;
        public const int ColIdx_Local_Broker_Commission = 119;
        public const int ColIdx_Total_Sec_Fees = 120;
        public const int ColIdx_Total_Nscc_Dtc_Fees = 121;
        public const int ColIdx_Total_Commission = 122;
        public const int ColIdx_Total_Comm_FillSize = 123;
        public const int ColIdx_Total_Comm_Fill_Px = 124;
        public const int ColIdx_Total_Comm_Exchange_Fee = 125;
        public const int ColIdx_Single_Ticket_Commission = 127;
        public const int ColIdx_Modify_Count = 177;
        public const int ColIdx_CancelRcv_Count = 178;
        public const int ColIdx_Comm_FillPx = 179;
        public const int ColIdx_Open_PL = 180;
        public const int ColIdx_Total_PL = 181;
        public const int ColIdx_Closed_PL = 182;
        public const int ColIdx_Cash_On_Hand = 183;
        public const int ColIdx_Margin_Acct_Bal = 184;
        public const int ColIdx_Margin_Bal = 187;
        public const int ColIdx_Reserved_Margin = 188;
        public const int ColIdx_BreakEvenTicks = 190;
        public const int ColIdx_BreakEvenOffsetTicks = 191;
        public const int ColIdx_StopReversalMultiplier = 192;
        public const int ColIdx_Req_Margin = 193;
        public const int ColIdx_Last_Fill_Date_Time = 200;
        public const int ColIdx_Date_Firm = 201;

        public const int COLWIDTH_NAME = 70;
        public const int COLWIDTH_SIZE = 75;
        public const int COLWIDTH_SIZE_SMALL = 75;
        public const int COLWIDTH_FLQTY = 100;
        public const int COLWIDTH_NAME_MEDIUM = 100;
        public const int COLWIDTH_NUM = 100;
        public const int COLWIDTH_QTYNT = 100;
        public const int COLWIDTH_SIZE_LARGE = 135;
    }
}
