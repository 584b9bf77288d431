namespace com.welteno.gallero
{
    /// <summary>
    /// The level SMAC product settings are kept at.
    /// </summary>
    public enum SMACLevel
    {
        FCM,
        IB,
        Account
    }
}
