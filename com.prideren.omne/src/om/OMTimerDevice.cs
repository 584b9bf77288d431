using System;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Calls its timer callback every frequency milliseconds while it is enabled. A cycle starts
    /// when the timer is enabled or its frequency is changed, and again at each firing.
    /// </summary>
    public class OMTimerDevice : OMDevice
    {
        protected internal long PRO_lFrequency;
        protected internal OMTimerCallback PRO_oCallback;
        protected internal object PRO_oContext;
        protected internal DateTime PRO_oCurStart;

        protected internal OMTimerDevice(string sName, long lFrequency, OMTimerCallback oCallback,
                                         object oContext, OMNotifier oController,
                                         OMTimerDeviceInfo oDeviceInfo, OMRendezvous oLock)
            : base(sName, (oDeviceInfo != null) ? oDeviceInfo.OMgetStatus() : new OMStatus(),
                   oController, oDeviceInfo, oLock, false)
        {
            if (oCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMTimerDevice");
            }

            PRO_lFrequency = lFrequency;
            PRO_oCallback = oCallback;
            PRO_oContext = oContext;
            PRO_oCurStart = DateTime.Now;

            startThread(sName + ":timer", OMTags.DEFAULT_PRIORITY);
        }

        public virtual void OMsetTimerFreq(long lFrequency)
        {
            lock (this)
            {
                PRO_lFrequency = lFrequency;
                restart();
            }
        }

        protected override void doOpen()
        {
            OMTimerDeviceInfo oInfo = PRO_oDeviceInfo as OMTimerDeviceInfo;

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
                if (!PRO_bOkToRun)
                {
                    return;
                }
                if (!PRO_oStatus.OMisEnabled())
                {
                    Monitor.Wait(this);
                    return;
                }

                long lWait = PRO_lFrequency - (long)DateTime.Now.Subtract(PRO_oCurStart).TotalMilliseconds;
                if (lWait > 0)
                {
                    Monitor.Wait(this, TimeSpan.FromMilliseconds(lWait));
                    return;
                }
                restart();
            }

            try
            {
                PRO_oCallback.OMcall(PRO_sDeviceName, PRO_oContext);
            }
            catch (Exception oE)
            {
                OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") callback : " + oE);
            }
        }

        protected internal override void enable()
        {
            lock (this)
            {
                base.enable();
                restart();
            }
        }

        public override void OMdisable()
        {
            lock (this)
            {
                base.OMdisable();
                Monitor.PulseAll(this);
            }
        }

        private void restart()
        {
            PRO_oCurStart = DateTime.Now;
            if (PRO_oDeviceInfo is OMTimerDeviceInfo)
            {
                ((OMTimerDeviceInfo)PRO_oDeviceInfo).PRO_oCurStart = PRO_oCurStart;
            }
            Monitor.PulseAll(this);
        }
    }
}
