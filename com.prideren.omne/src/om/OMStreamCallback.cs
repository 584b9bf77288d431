using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Called with each message an IO device reads.
    /// </summary>
    public interface OMStreamCallback : OMCallback
    {
        void OMcall(String sDeviceName, OMMessage oReadMsg, object oContext);
    }
}
