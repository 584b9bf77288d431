namespace com.welteno.gallero
{
    /// <summary>
    /// Names the chart's bracket, time zone and bar requests give their message field ids (the
    /// ids of MnmIds).
    /// </summary>
    public enum OMNMFIDDEF
    {
        FID_fcmid = MnmIds.MNM_FCM_ID,
        FID_ibid = MnmIds.MNM_IB_ID,
        FID_WELTENO_ACCOUNT_ID = MnmIds.MNM_ACCOUNT_ID,
        FID_product_code = MnmIds.MNM_PRODUCT_CODE,
        FID_symbol_name = MnmIds.MNM_SYMBOL,
        FID_exchange_name = MnmIds.MNM_EXCHANGE,
        FID_WELTENO_BAR_TYPE_PERIOD = MnmIds.MNM_TIME_BAR_PERIOD,
        FID_START_SSM = MnmIds.MNM_CUSTOM_SESSION_OPEN_SSM,
        FID_END_SSM = MnmIds.MNM_CUSTOM_SESSION_CLOSE_SSM
    }
}
