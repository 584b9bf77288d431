namespace com.welteno.gallero
{
    /// <summary>
    /// Where a connection is in its start.
    /// </summary>
    public enum ConnectionState
    {
        Stopped,
        Starting,
        Started
    }
}
