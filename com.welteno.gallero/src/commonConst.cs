namespace com.welteno.gallero
{
    /// <summary>
    /// Constants of the status bar: which connection a status light shows, numbered as
    /// ConnectionListener numbers the links.
    /// </summary>
    public static class commonConst
    {
        public enum StatusType
        {
            PRICE = ConnectionListener.BRD,
            ORDER_ROUTING = ConnectionListener.INT,
            RMS = ConnectionListener.RMS,
            HISTORY = ConnectionListener.HIS
        }
    }
}
