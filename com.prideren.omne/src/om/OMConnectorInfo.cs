using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Descriptor of a connector (listener): whether the servers it accepts join the broadcast
    /// list, the protocol, the certificate file of SSL connectors and the stream encoding.
    /// </summary>
    public class OMConnectorInfo : OMDeviceInfo
    {
        protected internal bool PRO_bBroadcast;
        protected internal int PRO_iProtocol;
        protected internal string PRO_sCertFile;
        protected internal int PRO_iEncoding;
        protected internal OMConnectorDevice PRO_oDevice;

        protected internal OMConnectorInfo(string sDeviceName, string sPhysicalName, string sRelatedDevice,
                                           bool bBroadcast, OMCallback oCallback,
                                           OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose,
                                           object oContext, OMNotifier oController, int iProtocol,
                                           string sCertFile, int iEncoding)
            : base(sDeviceName, null, sRelatedDevice, null, CONNECTOR_DEVICE, oCallback,
                   oFinishOpen, oStartClose, oContext, oController)
        {
            PRO_bBroadcast = bBroadcast;
            PRO_iProtocol = iProtocol;
            PRO_sCertFile = sCertFile;
            PRO_iEncoding = iEncoding;
            OMsetPhysicalName(sPhysicalName);
        }

        public virtual void OMsetBroadcastFlag()
        {
            PRO_bBroadcast = true;
        }

        public virtual void OMclearBroadcastFlag()
        {
            PRO_bBroadcast = false;
        }

        public virtual bool OMgetBroadcastFlag()
        {
            return PRO_bBroadcast;
        }

        public virtual int OMgetProtocol()
        {
            return PRO_iProtocol;
        }

        public virtual string OMgetCertFile()
        {
            return PRO_sCertFile;
        }

        public virtual int OMgetEncoding()
        {
            return PRO_iEncoding;
        }

        public override OMDevice OMgetDevice()
        {
            return PRO_oDevice;
        }

        protected internal virtual void setDevice(OMConnectorDevice oDevice)
        {
            PRO_oDevice = oDevice;
        }
    }
}
