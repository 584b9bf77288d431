using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of the callbacks run when a device finishes opening, starts closing or has ended.
    /// </summary>
    public abstract class OMStdOpenCloseCB : OMStdCB, OMOpenCloseCallback
    {
        public override int OMgetType()
        {
            return OPEN_CLOSE_CB;
        }

        public abstract void OMcall(String sDeviceName, object oContext);
    }
}
