namespace com.welteno.gallero
{
    /// <summary>
    /// User types of the FCM info request (LoginDetails.sUserType).
    /// </summary>
    public enum EnmUserType
    {
        en_FCM = 1,
        en_IB = 2,
        en_FCM_IB = 3
    }
}
