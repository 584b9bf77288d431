using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Called by a connector with each connection it accepts.
    /// </summary>
    public interface OMConnectorCallback : OMCallback
    {
        void OMcall(String sDeviceName, OMServerStream oServer, object oContext);
    }
}
