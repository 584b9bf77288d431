/*
 * Sends each engine reply for a forwarded plug-in request back to the device that sent it. It
 * counts each message and, once the request is done, counts a finished reply and drops the request
 * from the device's open list.
 */
using System;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.prideren.welteno.plugin
{
    class PluginRqCb : RqCb
    {
        internal PluginDevice _oDv;
        internal PluginConn  _oConn;

        internal PluginRqCb(PluginDevice oDv)
        {
            _oDv   = oDv;
            _oConn = oDv._oConn;
        }

        public void notify(OMRequest oRq, OMNM oNm, Object oCtx)
        {
            // If field 32760 occurs, only its last occurrence is deleted before the message is
            // written out.
            int iIdx = oNm.OMgetFieldCount(32760);
            if (iIdx>0)
            {
                oNm.OMdeleteData(32760, iIdx-1);
            }
            _oConn._oRoot._oVerse.OMsendMessage(_oDv._sDv, oNm.OMwriteMsg());
            _oDv._lRpMsgs++;

            if (oRq.OMisDone()==true)
            {
                _oDv._lRps++;
                _oDv._oRqs.Remove(oRq);
            }
        }
    }
}
