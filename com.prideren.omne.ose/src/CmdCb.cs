/*
 * Callback interface delivering an integer command code with an opaque caller-supplied context.
 */
using System;

namespace com.prideren.omne.ose
{
    public interface CmdCb
    {
        void notify( int iCmd, Object oContext );
    }
}
