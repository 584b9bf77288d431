using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Descriptor of a queue device; it publishes the meters of the open queue.
    /// </summary>
    public class OMQueueDeviceInfo : OMDeviceInfo
    {
        protected internal OMQueueDevice PRO_oDevice;
        protected internal OMQueueMeters PRO_oQueueMeters;

        protected internal OMQueueDeviceInfo(string sDeviceName, string sRelatedDevice,
                                             OMCallback oCallback, OMOpenCloseCallback oFinishOpen,
                                             OMOpenCloseCallback oStartClose, object oContext,
                                             OMNotifier oController)
            : base(sDeviceName, null, sRelatedDevice, null, QUEUE_DEVICE, oCallback,
                   oFinishOpen, oStartClose, oContext, oController)
        {
        }

        public virtual OMQueueMeters OMgetQueueMeters()
        {
            return PRO_oQueueMeters;
        }

        public override OMDevice OMgetDevice()
        {
            return PRO_oDevice;
        }

        protected internal virtual void setDevice(OMQueueDevice oDevice)
        {
            PRO_oDevice = oDevice;
        }
    }
}
