/*
 * Callback interface for watch events, with OMNM, integer type, WatchInfo and caller context.
 */
using com.prideren.omne.om;
using System;

namespace com.prideren.omne.ose
{
    public interface WatchCb
    {
        void notify( OMNM oNM, int iType, WatchInfo oWatch, Object oContext );
    }
}
