namespace com.welteno.gallero
{
    /// <summary>
    /// User roles as the login info reply numbers them (LoginDetails.sUserType).
    /// </summary>
    public enum UserTypes
    {
        WELTENOADMIN = 0,
        FCMADMIN = 1,
        IBADMIN = 2,
        TRADER = 3,
        ROLE_BROKER_ADMIN = IBADMIN
    }
}
