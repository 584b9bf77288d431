/*
 * Delivers watch updates from the engine to a plug-in device, and pairs each engine watch with the
 * sorted field array used to find it again on unsubscribe.
 */
using System;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.prideren.welteno.plugin
{
    class PluginWatchCb : WatchCb
    {
        internal PluginDevice _oDv;
        internal PluginConn  _oConn;

        internal PluginWatchCb(PluginDevice oDv)
        {
            _oDv = oDv;
            _oConn = oDv._oConn;
        }

        public void notify(OMNM oNm, int iType, WatchInfo oWatch, Object oCtx)
        {
            long lSeqNum = _oConn._oEngine.getCurSeqNum();
            // A device gets at most one message per engine sequence number: an update whose
            // current number is not above the last one sent to this device is dropped.
            if (_oDv._lSeqNum < lSeqNum)
            {
                _oConn._oRoot._oVerse.OMsendMessage(_oDv._sDv, oNm.OMwriteMsg());
                _oDv._lElseMsgs++;
                _oDv._lSeqNum = lSeqNum;
            }
        }
    }

    class PluginWatchCtx
    {
        internal WatchInfo _oWatch;
        internal OMField[] _oFldArr;

        internal PluginWatchCtx(WatchInfo oWatch, OMField[] oFldArr)
        {
            _oWatch  = oWatch;
            _oFldArr = oFldArr;
        }
    }
}
