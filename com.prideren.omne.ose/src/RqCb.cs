/*
 * Callback interface receiving a request, an OMNM object and the caller's context.
 */
using com.prideren.omne.om;
using System;

namespace com.prideren.omne.ose
{
    public interface RqCb
    {
        void notify( OMRequest oRq, OMNM oNM, Object oContext );
    }
}
