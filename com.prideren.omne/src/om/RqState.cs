using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Device types as OMNEVerse.OMgetDeviceInState takes them: a connector runs, an IO device is
    /// ready for requests.
    /// </summary>
    public enum RqState
    {
        RQCTL_READY = OMDeviceInfo.IO_DEVICE,
        RQCTL_RUNNING = OMDeviceInfo.CONNECTOR_DEVICE
    }
}
