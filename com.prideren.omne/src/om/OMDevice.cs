using System;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Base of the threaded devices. Each device runs one thread: it opens the device (doOpen),
    /// signals the parent lock so the opener can go on (doSignal), then calls OMrun over and over
    /// until the device is closed. A failure while running is reported to the controller through
    /// OMpreNotify and OMpostNotify.
    /// </summary>
    public abstract class OMDevice : OMPrimal, OMNotifier
    {
        protected internal string PRO_sDeviceName;
        protected internal OMStatus PRO_oStatus;
        protected internal OMNotifier PRO_oController;
        protected internal OMDeviceInfo PRO_oDeviceInfo;
        // the parent lock, signalled once the device is open
        protected internal OMRendezvous PRO_oLock;
        protected internal bool PRO_bLockClose;
        protected internal Thread PRO_oThread;
        protected internal volatile bool PRO_bOkToRun;
        // the error that failed the open or ended the run
        protected internal OMException PRO_oEx;

        protected internal OMDevice()
        {
            PRO_oStatus = new OMStatus();
            PRO_bOkToRun = true;
        }

        protected internal OMDevice(string sName, OMStatus oStatus, OMNotifier oController,
                                    OMDeviceInfo oDeviceInfo, OMRendezvous oLock, bool bLockClose)
        {
            if (sName == null || oStatus == null)
            {
                throw OMErrors.OMcreate(11, this, "OMDevice");
            }

            PRO_sDeviceName = sName;
            PRO_oStatus = oStatus;
            PRO_oController = oController;
            PRO_oDeviceInfo = oDeviceInfo;
            PRO_oLock = oLock;
            PRO_bLockClose = bLockClose;
            // set before the subclass starts the thread, so the first pass of Run sees it
            PRO_bOkToRun = true;
        }

        public virtual string OMgetDeviceName()
        {
            return PRO_sDeviceName;
        }

        public virtual OMDeviceInfo OMgetDeviceInfo()
        {
            return PRO_oDeviceInfo;
        }

        public virtual OMStatus OMgetStatus()
        {
            return PRO_oStatus;
        }

        public virtual void OMenable()
        {
            enable();
        }

        public virtual void OMdisable()
        {
            PRO_oStatus.OMsetDisable();
        }

        /// <summary>
        /// Stops the device: the run ends, doClose releases what the device holds, and unless the
        /// caller is the device's own thread the call waits (at most the synch time-out) for the
        /// thread to finish, so no callback of the device runs after it returns.
        /// </summary>
        public virtual void OMclose()
        {
            PRO_oStatus.OMsetDisable();
            PRO_bOkToRun = false;

            doClose();

            // an opener still waiting on the parent lock is released
            if (PRO_bLockClose)
            {
                doSignal();
            }

            if (PRO_oThread != null &&
                PRO_oThread != Thread.CurrentThread &&
                !(PRO_oDeviceInfo != null && checkHandler(PRO_oDeviceInfo)))
            {
                PRO_oThread.Join((int)OMMisc.OMgetSynchTimeOut());
            }
        }

        public virtual void OMpreNotify(string sDeviceName)
        {
            if (PRO_oController != null)
            {
                PRO_oController.OMpreNotify(sDeviceName);
            }
        }

        public virtual void OMpostNotify(string sDeviceName)
        {
            if (PRO_oController != null)
            {
                PRO_oController.OMpostNotify(sDeviceName);
            }
        }

        /// <summary>
        /// The body of one pass of the device thread.
        /// </summary>
        public abstract void OMrun();

        protected virtual void doOpen()
        {
        }

        /// <summary>
        /// Wakes the device thread and marks the device closed.
        /// </summary>
        protected virtual void doClose()
        {
            lock (this)
            {
                Monitor.PulseAll(this);
            }

            if (PRO_oDeviceInfo != null)
            {
                PRO_oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSED);
                PRO_oDeviceInfo.OMincCloseCount();
            }
        }

        protected virtual void doSignal()
        {
            if (PRO_oLock != null)
            {
                PRO_oLock.OMsignal(0, 1, true);
            }
        }

        protected internal virtual void enable()
        {
            enable_internal();
        }

        protected internal virtual void enable_internal()
        {
            PRO_oStatus.OMsetEnable();
        }

        protected internal virtual void setHandler(OMDeviceInfo oDvInfo)
        {
            oDvInfo.OMsetHandler(Thread.CurrentThread.GetHashCode());
        }

        protected internal virtual bool checkHandler(OMDeviceInfo oDvInfo)
        {
            return oDvInfo.OMisHandler();
        }

        protected internal virtual void startThread(string sName, ThreadPriority iPriority)
        {
            PRO_oThread = new Thread(new ThreadStart(Run));
            PRO_oThread.Name = sName;
            OMMisc.OMaddToProcGroup(PRO_oThread);
            PRO_oThread.Priority = iPriority;
            PRO_oThread.IsBackground = true;
            PRO_oThread.Start();
        }

        public void Run()
        {
            try
            {
                if (PRO_oDeviceInfo != null)
                {
                    setHandler(PRO_oDeviceInfo);
                }
                doOpen();
            }
            catch (OMException oE)
            {
                PRO_oEx = oE;
                PRO_bOkToRun = false;
            }
            catch (Exception oE)
            {
                OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") : " + oE);
                PRO_oEx = OMErrors.OMcreate(1004, this, "doOpen");
                PRO_bOkToRun = false;
            }

            // open barrier: the opener waits for this signal
            doSignal();

            while (PRO_bOkToRun)
            {
                try
                {
                    OMrun();
                }
                catch (Exception oE)
                {
                    if (PRO_bOkToRun)
                    {
                        OMMisc.OMlog(this + "(" + PRO_sDeviceName + ") : " + oE);
                        PRO_oEx = (oE is OMException) ? (OMException)oE : OMErrors.OMcreate(1001, this, "OMrun");
                        OMpreNotify(PRO_sDeviceName);
                        OMpostNotify(PRO_sDeviceName);
                    }
                }
            }

            OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
        }
    }
}
