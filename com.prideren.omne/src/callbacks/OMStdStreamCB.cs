using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of the callbacks given each message an IO device reads.
    /// </summary>
    public abstract class OMStdStreamCB : OMStdCB, OMStreamCallback
    {
        public override int OMgetType()
        {
            return STREAM_CB;
        }

        public abstract void OMcall(String sDeviceName, OMMessage oReadMsg, object oContext);
    }
}
