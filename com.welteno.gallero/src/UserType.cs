namespace com.welteno.gallero
{
    /// <summary>
    /// User types as numbers, compared with LoginDetails.sUserType in its string form.
    /// </summary>
    public static class UserType
    {
        public const int ADMIN = 0;
        public const int FCMAdministrator = 1;
        public const int Trader = 3;
    }
}
