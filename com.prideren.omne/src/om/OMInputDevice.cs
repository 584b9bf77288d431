using System;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// The reader half of an IO device. Its thread reads one message at a time from the stream
    /// while the device is enabled and hands it to the stream callback. The end of the stream or
    /// a read error ends the thread and is reported to the controller.
    /// </summary>
    public class OMInputDevice : OMDevice
    {
        protected internal OMStream PRO_oStream;
        protected internal OMStreamCallback PRO_oCallback;
        protected internal object PRO_oContext;
        // wakes the reader when the device is enabled or closed
        protected internal OMRendezvous PRO_oTrigger;
        // true to report the end of the stream to the controller
        protected internal bool PRO_bNotify;

        protected internal OMInputDevice(string sName, OMStreamCallback oCallback, object oContext,
                                         OMStatus oStatus, OMStream oStream, OMNotifier oController,
                                         OMDeviceInfo oDeviceInfo, OMRendezvous oLock,
                                         bool bLockClose, bool bNotify)
            : this(sName, oCallback, oContext, oStatus, oStream, oController, oDeviceInfo, oLock,
                   OMTags.DEFAULT_PRIORITY, bLockClose, bNotify)
        {
        }

        protected internal OMInputDevice(string sName, OMStreamCallback oCallback, object oContext,
                                         OMStatus oStatus, OMStream oStream, OMNotifier oController,
                                         OMDeviceInfo oDeviceInfo, OMRendezvous oLock,
                                         ThreadPriority iPriority, bool bLockClose, bool bNotify)
            : base(sName, oStatus, oController, oDeviceInfo, oLock, bLockClose)
        {
            if (oStream == null)
            {
                throw OMErrors.OMcreate(11, this, "OMInputDevice");
            }

            PRO_oStream = oStream;
            PRO_oCallback = oCallback;
            PRO_oContext = oContext;
            PRO_bNotify = bNotify;
            PRO_oTrigger = new OMRendezvous();

            startThread(sName + ":input", iPriority);
        }

        public virtual OMStream OMgetStream()
        {
            return PRO_oStream;
        }

        /// <summary>
        /// The bytes read from the stream and not yet made into a message.
        /// </summary>
        public virtual OMByteBuffer OMgetBuffer()
        {
            return PRO_oStream.OMgetRawBuffer();
        }

        protected override void doOpen()
        {
            OMIODeviceInfo oDevInfo = PRO_oDeviceInfo as OMIODeviceInfo;

            if (oDevInfo != null)
            {
                oDevInfo.OMsetInputStatus(OMgetStatus());
                oDevInfo.OMsetStreamMeters(PRO_oStream.OMgetMeters());
                oDevInfo.OMsetLifeTimeMeters(PRO_oStream.OMgetLifeTimeMeters());
            }
        }

        protected override void doClose()
        {
            OMIODeviceInfo oDevInfo = PRO_oDeviceInfo as OMIODeviceInfo;

            if (oDevInfo != null)
            {
                oDevInfo.OMsetInputStatus(null);
            }

            PRO_oTrigger.OMsignal(0, 1, true);
        }

        public override void OMrun()
        {
            OMMessage oMsg;

            if (!PRO_oStatus.OMisEnabled())
            {
                // disabled: nothing is read until enable() or a close wakes the thread
                PRO_oTrigger.OMsignalAndReset(1, false);
                return;
            }

            try
            {
                oMsg = PRO_oStream.OMgetMessage();
            }
            catch (Exception oE)
            {
                if (!PRO_bOkToRun)
                {
                    return;
                }
                oMsg = null;
                PRO_oEx = (oE is OMException) ? (OMException)oE : OMErrors.OMcreate(1001, this, "OMrun");
            }

            if (oMsg == null)
            {
                // end of stream: the reader is done with this stream for good
                if (PRO_bOkToRun)
                {
                    PRO_bOkToRun = false;
                    if (PRO_bNotify)
                    {
                        OMpreNotify(PRO_sDeviceName);
                        OMpostNotify(PRO_sDeviceName);
                    }
                }
                return;
            }

            OMDeviceMeters oMeters = (PRO_oDeviceInfo != null) ? PRO_oDeviceInfo.OMgetDeviceMeters() : null;

            if (PRO_oCallback == null)
            {
                return;
            }

            try
            {
                PRO_oCallback.OMcall(PRO_sDeviceName, oMsg, PRO_oContext);
                if (oMeters != null)
                {
                    oMeters.OMincSrvcCount();
                }
            }
            catch (Exception oE)
            {
                // a failing callback costs the message, not the connection
                if (oMeters != null)
                {
                    oMeters.OMincUnsrvcCount();
                }
                OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") callback : " + oE);
            }
        }

        protected internal override void enable()
        {
            base.enable();
            PRO_oTrigger.OMsignal(0, 1, true);
        }

        protected internal override void setHandler(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oDevInfo = oDvInfo as OMIODeviceInfo;

            if (oDevInfo != null)
            {
                oDevInfo.OMsetInputHandler(Thread.CurrentThread.GetHashCode());
            }
        }

        protected internal override bool checkHandler(OMDeviceInfo oDvInfo)
        {
            OMIODeviceInfo oDevInfo = oDvInfo as OMIODeviceInfo;

            return (oDevInfo != null) && oDevInfo.OMisInputHandler();
        }
    }
}
