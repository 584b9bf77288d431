using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Called when a device finishes opening, starts closing or has ended.
    /// </summary>
    public interface OMOpenCloseCallback : OMCallback
    {
        void OMcall(String sDeviceName, object oContext);
    }
}
