namespace com.welteno.gallero
{
    /// <summary>
    /// Field ids of the keys a risk setting request carries (as IBDash builds them); LABEL_NONE
    /// marks a template field that is checked but not sent. The profile goes out under the
    /// account status id, as the twin FillHistory sends it.
    /// </summary>
    public enum RequestParamIds
    {
        LABEL_NONE = -1,
        FCM_ID = MnmIds.MNM_FCM_ID,
        IB_ID = MnmIds.MNM_IB_ID,
        ACCOUNT_ID = MnmIds.MNM_ACCOUNT_ID,
        RMS_PROFILE_NAME = MnmIds.MNM_ACCOUNT_STATUS
    }
}
