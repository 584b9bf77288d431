namespace com.prideren.welteno.plugin
{
    /// <summary>
    /// Device states the callbacks ask OMNEVerse.OMgetDeviceInState for. The verse's state 8
    /// accepts a device in any state, as zombo's callbacks ask at the same points.
    /// </summary>
    public enum AdminState
    {
        ADMIN_ENABLED = 8,
        ADMIN_OPENED = 8,
        ADMIN_CLOSED = 8
    }
}
