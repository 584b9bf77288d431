using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Told by a device before and after it changes state, so the controller (the verse) can act on
    /// the device by name.
    /// </summary>
    public interface OMNotifier
    {
        void OMpreNotify(String sDeviceName);

        void OMpostNotify(String sDeviceName);
    }
}
