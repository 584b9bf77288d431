namespace com.welteno.gallero
{
    /// <summary>
    /// Names the order book's market-by-order and bracket watches give their message field ids
    /// (the ids of MnmIds): symbol, exchange and exchange order id of a level; FCM, IB and account
    /// of a bracket, whose target and stop updates carry their released quantities.
    /// </summary>
    public enum Field
    {
        TS_SYMBOL = MnmIds.MNM_SYMBOL,
        TS_EXCH = MnmIds.MNM_EXCHANGE,
        TS_TR_ID = MnmIds.MNM_EXCHANGE_ORDER_ID,
        USER_MSG = MnmIds.MNM_FCM_ID,
        ALIAS = MnmIds.MNM_IB_ID,
        ACCT_NO = MnmIds.MNM_ACCOUNT_ID,
        ORIG_SENDER = MnmIds.MNM_TARGET_QUANTITY_RELEASED,
        ORIG_SENDER_FCM_ID = MnmIds.MNM_STOP_QUANTITY_RELEASED
    }
}
