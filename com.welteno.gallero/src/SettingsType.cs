namespace com.welteno.gallero
{
    /// <summary>
    /// Who a saved window belongs to; the launch bar sorts in this order.
    /// </summary>
    public enum SettingsType
    {
        Default,
        DefaultFromFirm,
        FCM,
        IB,
        User
    }
}
