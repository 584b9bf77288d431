using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Device meters of a connector: the serviced count is the number of connections handed to
    /// the connector callback, and the local address is the end point it listens on.
    /// </summary>
    public class OMConnectorMeters : OMDeviceMeters
    {
        protected internal OMAddress PRO_oLocalAddress;

        public OMConnectorMeters(OMAddress oLocalAddress)
        {
            PRO_oLocalAddress = oLocalAddress;
        }

        public virtual OMAddress OMgetLocalAddress()
        {
            return PRO_oLocalAddress;
        }
    }
}
