using com.prideren.zenberix.om;
using System;

namespace com.prideren.zenberix.ose
{
    public interface RqCb
    {
        /// <summary>
        /// Receives the request, its OMNM result and the caller's own context object.
        /// </summary>
        void notify( OMRequest oRq, OMNM oNM, Object oContext );
    }
}
