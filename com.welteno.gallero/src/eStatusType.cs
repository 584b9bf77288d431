namespace com.welteno.gallero
{
    /// <summary>
    /// Connection a status light stands for, numbered like the connection types OmneConnDetails
    /// reports (ConnectionListener).
    /// </summary>
    public enum eStatusType
    {
        Market = ConnectionListener.BRD,
        Order = ConnectionListener.INT,
        RMS = ConnectionListener.RMS,
        History = ConnectionListener.HIS,
        INDORD = ConnectionListener.IND
    }
}
