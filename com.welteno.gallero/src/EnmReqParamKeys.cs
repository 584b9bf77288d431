namespace com.welteno.gallero
{
    /// <summary>
    /// Field ids of the request keys.
    /// </summary>
    public enum EnmReqParamKeys
    {
        en_account_id = MnmIds.MNM_ACCOUNT_ID,
        en_fcm_id = MnmIds.MNM_FCM_ID,
        en_ib_id = MnmIds.MNM_IB_ID,
        en_user_type = MnmIds.MNM_USER_TYPE
    }
}
