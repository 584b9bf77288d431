namespace com.prideren.welteno.plugin
{
    /// <summary>
    /// Device types the callbacks ask OMNEVerse.OMgetDeviceInState for: the connector (3) while a
    /// connection is accepted, the I/O device (2) while it opens and closes.
    /// </summary>
    public enum RqState
    {
        RQCTL_READY = 2,
        RQCTL_RUNNING = 3
    }
}
