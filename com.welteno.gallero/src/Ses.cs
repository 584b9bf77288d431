namespace com.welteno.gallero
{
    /// <summary>
    /// The store messages the FCM dashboard takes (the ids the stores notify with), and the slots
    /// of an account record its quantity limit bands are worked out from (as IBDash.ProcessQLNew
    /// reads them).
    /// </summary>
    public enum Ses
    {
        SES_QL_POSTED_CAPITAL = 20,
        SES_QL_CHG = 21,
        SES_QL_EXCESS_OR_DEFICIT = 32,
        SES_QL_NOV = 34,

        SES_ACCOUNT_RECORD = 107,
        SES_ACCOUNT_MODIFIED = 108,
        SES_ACCOUNT_ACTIVATED = 110,
        SES_ACCOUNT_SNAPSHOT_BALANCE = 111,

        SES_IB_LIMITS_SNAPSHOT = 115,
        SES_IB_LIMITS_RECORD = 116,
        SES_FCM_LIMITS_SNAPSHOT = 117,
        SES_CF_LIMITS_SNAPSHOT = 118,
        SES_FCM_LIMITS_RECORD = 125,
        SES_CF_LIMITS_RECORD = 126,
        SES_IB_LIMITS_MODIFIED = 127
    }
}
