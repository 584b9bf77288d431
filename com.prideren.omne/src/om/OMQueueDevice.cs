using System;
using System.Collections;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// An in-process queue: messages added with OMaddToQueue are handed, in order, to the stream
    /// callback by the device's own thread while the device is enabled. While it is disabled the
    /// messages wait.
    /// </summary>
    public class OMQueueDevice : OMDevice
    {
        protected internal Queue PRO_oQueue;
        protected internal OMQueueMeters PRO_oMeters;
        protected internal OMStreamCallback PRO_oCallback;
        protected internal object PRO_oContext;

        protected internal OMQueueDevice(string sName, OMStreamCallback oCallback, OMNotifier oController,
                                         OMQueueDeviceInfo oDeviceInfo, OMRendezvous oLock, object oContext)
            : base(sName, (oDeviceInfo != null) ? oDeviceInfo.OMgetStatus() : new OMStatus(),
                   oController, oDeviceInfo, oLock, false)
        {
            if (oCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMQueueDevice");
            }

            PRO_oCallback = oCallback;
            PRO_oContext = oContext;
            PRO_oQueue = new Queue();
            PRO_oMeters = new OMQueueMeters();

            startThread(sName + ":queue", OMTags.DEFAULT_PRIORITY);
        }

        public virtual void OMaddToQueue(OMMessage oMsg)
        {
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddToQueue");
            }

            lock (this)
            {
                PRO_oQueue.Enqueue(oMsg);
                PRO_oMeters.incQueued(oMsg.OMgetMsgLen());
                Monitor.PulseAll(this);
            }
        }

        /// <summary>
        /// Throws away what waits in the queue; it counts as consumed, so nothing shows pending.
        /// </summary>
        public virtual void OMdropQueue()
        {
            lock (this)
            {
                while (PRO_oQueue.Count > 0)
                {
                    PRO_oMeters.incConsumed(((OMMessage)PRO_oQueue.Dequeue()).OMgetMsgLen());
                }
            }
        }

        protected override void doOpen()
        {
            OMQueueDeviceInfo oInfo = PRO_oDeviceInfo as OMQueueDeviceInfo;

            if (oInfo != null)
            {
                oInfo.setDevice(this);
                oInfo.PRO_oQueueMeters = PRO_oMeters;
                oInfo.OMsetState(OMStatus.DEVICE_OPEN);
                oInfo.OMincOpenCount();
            }
        }

        public override void OMrun()
        {
            OMMessage oMsg;

            lock (this)
            {
                if (!PRO_bOkToRun)
                {
                    return;
                }
                if (!PRO_oStatus.OMisEnabled() || PRO_oQueue.Count == 0)
                {
                    Monitor.Wait(this);
                    return;
                }
                oMsg = (OMMessage)PRO_oQueue.Dequeue();
            }

            PRO_oMeters.incConsumed(oMsg.OMgetMsgLen());

            try
            {
                PRO_oCallback.OMcall(PRO_sDeviceName, oMsg, PRO_oContext);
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
                Monitor.PulseAll(this);
            }
        }
    }
}
