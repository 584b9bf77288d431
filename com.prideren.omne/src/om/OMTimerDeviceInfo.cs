using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Descriptor of a timer device: its frequency in milliseconds and the start of the current
    /// cycle, from which the time to the next firing is worked out.
    /// </summary>
    public class OMTimerDeviceInfo : OMDeviceInfo
    {
        protected internal long PRO_lFrequency;
        protected internal DateTime PRO_oCurStart;
        protected internal OMTimerDevice PRO_oDevice;

        protected internal OMTimerDeviceInfo(string sDeviceName, string sRelatedDevice, long lFrequency,
                                             OMCallback oCallback, OMOpenCloseCallback oFinishOpen,
                                             OMOpenCloseCallback oStartClose, object oContext,
                                             OMNotifier oController)
            : base(sDeviceName, null, sRelatedDevice, null, TIMER_DEVICE, oCallback,
                   oFinishOpen, oStartClose, oContext, oController)
        {
            OMsetFrequency(lFrequency);
            PRO_oCurStart = DateTime.Now;
        }

        public virtual long OMgetFrequency()
        {
            return PRO_lFrequency;
        }

        public virtual void OMsetFrequency(long lFrequency)
        {
            PRO_lFrequency = lFrequency;
        }

        public override OMDevice OMgetDevice()
        {
            return PRO_oDevice;
        }

        protected internal virtual void setDevice(OMTimerDevice oDevice)
        {
            PRO_oDevice = oDevice;
        }
    }
}
