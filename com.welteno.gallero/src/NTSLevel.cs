namespace com.welteno.gallero
{
    /// <summary>Level a no-trade symbol list belongs to.</summary>
    public enum NTSLevel
    {
        FCM,
        IB,
        Account
    }
}
