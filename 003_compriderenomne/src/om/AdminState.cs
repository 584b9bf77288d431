using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Device states as OMNEVerse.OMgetDeviceInState takes them.
    /// </summary>
    public enum AdminState
    {
        ADMIN_CLOSED = OMStatus.DEVICE_CLOSED,
        ADMIN_OPENED = OMStatus.DEVICE_OPEN,
        ADMIN_ENABLED = OMStatus.DEVICE_STATE_ANY
    }
}
