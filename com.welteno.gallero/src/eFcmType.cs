namespace com.welteno.gallero
{
    /// <summary>
    /// Classes of user under an FCM, as LoginDetails.sUserType numbers them.
    /// </summary>
    public enum eFcmType
    {
        FCM_CLASS_FCM = 1,
        FCM_CLASS_IB = 2,
        FCM_CLASS_CLIENT = 3
    }
}
