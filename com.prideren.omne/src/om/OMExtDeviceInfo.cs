using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Descriptor of an external device: the name of the OMExtDevice class created when the
    /// device is opened and a free parameter for it.
    /// </summary>
    public class OMExtDeviceInfo : OMDeviceInfo
    {
        protected internal string PRO_sExtObject;
        protected internal string PRO_sExtParam;
        protected internal OMExtDevice PRO_oDevice;

        protected internal OMExtDeviceInfo(string sDeviceName, string sRelatedDevice,
                                           OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose,
                                           string sExtObject, string sExtParam, object oContext,
                                           OMNotifier oController)
            : base(sDeviceName, null, sRelatedDevice, null, EXT_DEVICE, null,
                   oFinishOpen, oStartClose, oContext, oController)
        {
            PRO_sExtObject = sExtObject;
            PRO_sExtParam = sExtParam;
        }

        public virtual string OMgetExtObject()
        {
            return PRO_sExtObject;
        }

        public virtual string OMgetExtParam()
        {
            return PRO_sExtParam;
        }

        public override OMDevice OMgetDevice()
        {
            return PRO_oDevice;
        }

        protected internal virtual void setDevice(OMExtDevice oDevice)
        {
            PRO_oDevice = oDevice;
        }
    }
}
