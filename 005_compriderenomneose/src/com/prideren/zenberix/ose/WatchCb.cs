using com.prideren.zenberix.om;
using System;

namespace com.prideren.zenberix.ose
{
    public interface WatchCb
    {
        /// <summary>
        /// Receives each watch update with its type code, the watch and the caller's context.
        /// </summary>
        void notify( OMNM oNM, int iType, WatchInfo oWatch, Object oContext );
    }
}
