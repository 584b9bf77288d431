namespace com.welteno.gallero
{
    /// <summary>
    /// A link's state as its connection events report it (OMConnectionEvent types).
    /// </summary>
    public enum OSE_ConnectionState
    {
        STATE_CONNECTED = 2,
        STATE_CLOSED = 3,
        STATE_BROKEN = 4
    }
}
