using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Called by a timer device each time it fires.
    /// </summary>
    public interface OMTimerCallback : OMCallback
    {
        void OMcall(String sDeviceName, object oContext);
    }
}
