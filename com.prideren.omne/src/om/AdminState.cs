using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Device states as OMNEVerse.OMgetDeviceInState takes them. ElneVo's callbacks ask with them
    /// where zombo's ask for state 8 (any state): a device is still finishing its open, or starting
    /// its close, while those callbacks run.
    /// </summary>
    public enum AdminState
    {
        ADMIN_CLOSED = OMStatus.DEVICE_STATE_ANY,
        ADMIN_OPENED = OMStatus.DEVICE_STATE_ANY,
        ADMIN_ENABLED = OMStatus.DEVICE_STATE_ANY
    }
}
