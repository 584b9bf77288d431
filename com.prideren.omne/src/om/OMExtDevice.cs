using System;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Base of external devices. The verse creates the class named in the descriptor with its
    /// parameterless constructor, hands it its name, descriptor, controller and context, and
    /// starts it with initExtDevice. A subclass does its work in doOpen, OMrun and doClose; this
    /// base only idles until it is closed.
    /// </summary>
    public class OMExtDevice : OMDevice
    {
        protected internal object PRO_oContext;

        public OMExtDevice() : base()
        {
        }

        public virtual void setDeviceName(string sName)
        {
            PRO_sDeviceName = sName;
        }

        public virtual void setDeviceInfo(OMExtDeviceInfo oDeviceInfo)
        {
            PRO_oDeviceInfo = oDeviceInfo;
            if (oDeviceInfo != null)
            {
                PRO_oStatus = oDeviceInfo.OMgetStatus();
            }
        }

        public virtual void setController(OMNotifier oController)
        {
            PRO_oController = oController;
        }

        public virtual void setContext(object oContext)
        {
            PRO_oContext = oContext;
        }

        public virtual object OMgetContext()
        {
            return PRO_oContext;
        }

        /// <summary>
        /// Starts the device thread; oLock is signalled once the device is open.
        /// </summary>
        public virtual void initExtDevice(string sName, OMRendezvous oLock, ThreadPriority iPriority)
        {
            if (sName == null)
            {
                throw OMErrors.OMcreate(11, this, "initExtDevice");
            }
            PRO_sDeviceName = sName;
            PRO_oLock = oLock;
            startThread(sName + ":ext", iPriority);
        }

        protected override void doOpen()
        {
            OMExtDeviceInfo oInfo = PRO_oDeviceInfo as OMExtDeviceInfo;

            if (oInfo != null)
            {
                oInfo.setDevice(this);
                oInfo.OMsetState(OMStatus.DEVICE_OPEN);
                oInfo.OMincOpenCount();
            }
        }

        public override void OMrun()
        {
            lock (this)
            {
                if (PRO_bOkToRun)
                {
                    Monitor.Wait(this);
                }
            }
        }
    }
}
