using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of the stream callbacks that take the message read as an OMNM; the OMNM walks the
    /// messages the read buffer holds (OMfirst / OMnext).
    /// </summary>
    public abstract class OMStdNmCB : OMStdStreamCB
    {
        public override int OMgetType()
        {
            return NM_CB;
        }

        public override void OMcall(String sDeviceName, OMMessage oReadMsg, object oContext)
        {
            OMcall(sDeviceName, new OMNM(oReadMsg), oContext);
        }

        public abstract void OMcall(String sDeviceName, OMNM oReadNm, object oContext);
    }
}
