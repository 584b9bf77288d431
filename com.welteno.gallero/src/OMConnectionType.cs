namespace com.welteno.gallero
{
    /// <summary>
    /// The link a connection status change is about, as ConnectionListener numbers them.
    /// </summary>
    public static class OMConnectionType
    {
        public const int OM_CONNECTION_MKTDATA = ConnectionListener.BRD;
        public const int OM_CONNECTION_INTERVAL = ConnectionListener.INT;
        public const int OM_CONNECTION_RMS = ConnectionListener.RMS;
        public const int OM_CONNECTION_HISTORY = ConnectionListener.HIS;
        public const int OM_CONNECTION_INDICATOR = ConnectionListener.IND;
        public const int OM_CONNECTION_REP = ConnectionListener.REP;
    }
}
