using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of timer callbacks.
    /// </summary>
    public abstract class OMStdTimerCB : OMStdCB, OMTimerCallback
    {
        public override int OMgetType()
        {
            return TIMER_CB;
        }

        public abstract void OMcall(String sDeviceName, object oContext);
    }
}
