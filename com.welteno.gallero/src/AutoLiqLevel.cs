namespace com.welteno.gallero
{
    /// <summary>Level a set of auto-liquidation criteria belongs to.</summary>
    public enum AutoLiqLevel
    {
        FCM,
        IB,
        User
    }
}
