/*
 * Watch callback wrapper. Each notification first makes the engine send its watches and
 * registrations. Then, if the message has a key in the last instance of field 32760 and the engine
 * is still running, it looks up the watch request for that key. When that request is the notified
 * watch's own and is done, the image goes to the wrapped callback through the WatchInfo held as
 * the request's context.
 */
namespace com.prideren.omne.ose;

using System;
using OMNM = com.prideren.omne.om.OMNM;
using OMRequest = com.prideren.omne.om.OMRequest;

internal class LoginTrap : WatchCb
{
    private OmneStreamEngine _oOse;
    private WatchCb _oCb;

    public LoginTrap(OmneStreamEngine oOse, WatchCb oCb)
    {
        _oOse = oOse;
        _oCb = oCb;
    }

    public void notify(OMNM oNm, int iType, WatchInfo oWatch, System.Object oContext)
    {
        OMRequest watchRq = null;

        // The first message here is the login ack, which has to be out before
        // sending watches and registrations.
        _oOse.sendWatches();
        _oOse.sendRegistrations();

        String sKey;
        int iFields;
        if ((iFields = oNm.OMgetFieldCount(32760)) > 0)
        {
            sKey = oNm.OMgetDataString(32760, iFields - 1);
            if (_oOse.stopped() || _oOse.cleaned())
            {
                return;
            }

            watchRq = (OMRequest)_oOse.PRO_oWatchRqs[sKey];
            if (watchRq != null)
            {
                if (watchRq == oWatch.getRqObj())
                {
                    if (watchRq.OMisDone())
                    {
                        oWatch = (WatchInfo)watchRq.OMgetContext();
                        oWatch.notifyImage(oNm, _oCb);
                        if (oWatch.PRO_bDeleted)
                        {
                            return;
                        }
                    }
                }
            }
        }

        // Reached only when the engine has not stopped and the notified watch was not deleted.
        _oOse.trace(20, "finished sending watches/registrations.");
    }
}
