using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
    /// <summary>
    /// Base of the callbacks that sort each message read: one with field 32767 is a response to
    /// the request it names, else one with field 0 is a request, else it is something else.
    /// </summary>
    public abstract class OMStdRqRpCB : OMStdNmCB
    {
        public override void OMcall(String sDeviceName, OMNM oReadNm, object oContext)
        {
            for (bool bMore = oReadNm.OMfirst(); bMore; bMore = oReadNm.OMnext())
            {
                if (oReadNm.OMgetFieldCount(OMFieldIds.MNM_RESPONSE) > 0)
                {
                    OMhandleResponse(sDeviceName, oReadNm.OMgetDataString(OMFieldIds.MNM_RESPONSE, 0),
                                     oReadNm, oContext);
                }
                else if (oReadNm.OMgetFieldCount(OMFieldIds.MNM_REQUEST) > 0)
                {
                    OMhandleRequest(sDeviceName, oReadNm.OMgetDataString(OMFieldIds.MNM_REQUEST, 0),
                                    oReadNm, oContext);
                }
                else
                {
                    OMhandleElse(sDeviceName, oReadNm, oContext);
                }
            }
        }

        public virtual void OMhandleRequest(String sDeviceName, String sRequest, OMNM oReadNm, object oContext)
        {
        }

        public virtual void OMhandleResponse(String sDeviceName, String sResponse, OMNM oReadNm, object oContext)
        {
        }

        public virtual void OMhandleElse(String sDeviceName, OMNM oReadNm, object oContext)
        {
        }
    }
}
