using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Base of the IO clients, servers and files: one input device (reader thread) and one output
    /// device (writer thread) over the same stream. The IO device is the controller of both: a
    /// failure of either is passed on to its own controller (the verse), the device is closed, its
    /// descriptor is left in the closed state and flagged for the reaper.
    /// </summary>
    public class OMIODevice : OMPrimal, OMNotifier
    {
        protected internal int PRO_iType;
        protected internal string PRO_sName;
        protected internal string PRO_sPhysicalName;
        protected internal OMStreamCallback PRO_oCallback;
        protected internal OMNotifier PRO_oController;
        protected internal object PRO_oContext;
        protected internal OMInputDevice PRO_oInputDevice;
        protected internal OMOutputDevice PRO_oOutputDevice;
        protected internal OMStatus PRO_oInputStatus;
        protected internal OMStatus PRO_oOutputStatus;
        protected internal OMIODeviceInfo PRO_oDeviceInfo;
        // true once both devices are open, until they are closed
        protected internal bool PRO_bDvsUp;
        // set by the controller when it takes over the recovery of this device
        protected internal bool PRO_bCloseFlag;
        // true while the device is being closed
        protected internal bool PRO_bClosing;

        protected internal OMIODevice(int iType, string sName, string sPhysicalName,
                                      OMStreamCallback oCallback, OMNotifier oController, object oContext)
        {
            if (sName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMIODevice");
            }

            PRO_iType = iType;
            PRO_sName = sName;
            PRO_sPhysicalName = sPhysicalName;
            PRO_oCallback = oCallback;
            PRO_oController = oController;
            PRO_oContext = oContext;
            PRO_oInputStatus = new OMStatus();
            PRO_oOutputStatus = new OMStatus();
            PRO_bDvsUp = false;
            PRO_bCloseFlag = false;
            PRO_bClosing = false;
        }

        protected internal virtual void setInputDevice(OMInputDevice oDevice)
        {
            PRO_oInputDevice = oDevice;
        }

        protected internal virtual void setOutputDevice(OMOutputDevice oDevice)
        {
            PRO_oOutputDevice = oDevice;
        }

        public virtual bool getCloseFlag()
        {
            lock (this)
            {
                return PRO_bCloseFlag;
            }
        }

        public virtual void setCloseFlag()
        {
            lock (this)
            {
                PRO_bCloseFlag = true;
            }
        }

        /// <summary>
        /// Waits for the threads of the input and output devices to pass their open, publishes the
        /// device in its descriptor, runs the finish-open callback and leaves the descriptor open.
        /// </summary>
        protected internal virtual void OMopenIO(OMIODeviceInfo oDeviceInfo, OMOpenCloseCallback oFinishOpen,
                                                 OMRendezvous oLock, object oContext)
        {
            int iDevices = 0;

            if (PRO_oInputDevice != null)
            {
                iDevices++;
            }
            if (PRO_oOutputDevice != null)
            {
                iDevices++;
            }

            oLock.OMsignal(iDevices, -iDevices, false);

            if (PRO_oInputDevice != null && PRO_oInputDevice.PRO_oEx != null)
            {
                throw PRO_oInputDevice.PRO_oEx;
            }
            if (PRO_oOutputDevice != null && PRO_oOutputDevice.PRO_oEx != null)
            {
                throw PRO_oOutputDevice.PRO_oEx;
            }

            PRO_oDeviceInfo = oDeviceInfo;
            PRO_bDvsUp = true;

            if (oDeviceInfo != null)
            {
                oDeviceInfo.OMsetDevice(this);
                oDeviceInfo.OMsetDeviceMeters(new OMDeviceMeters());
                oDeviceInfo.OMsetState(OMStatus.DEVICE_FINISH_OPEN_IN_PROGRESS);
            }

            if (oFinishOpen != null)
            {
                oFinishOpen.OMcall(PRO_sName, oContext);
            }

            if (oDeviceInfo != null)
            {
                oDeviceInfo.OMsetState(OMStatus.DEVICE_OPEN);
                oDeviceInfo.OMincOpenCount();
            }
        }

        /// <summary>
        /// Closes the device on request of the controller: the start-close callback runs first,
        /// then the peer is asked to release its end and both devices are closed.
        /// </summary>
        public virtual void OMcloseIO(OMIODeviceInfo oDeviceInfo, OMOpenCloseCallback oStartClose, object oContext)
        {
            lock (this)
            {
                if (PRO_bClosing)
                {
                    throw OMErrors.OMcreate(8, this, "OMcloseIO");
                }
                PRO_bClosing = true;
            }

            if (oDeviceInfo != null)
            {
                oDeviceInfo.OMsetState(OMStatus.DEVICE_START_CLOSE_IN_PROGRESS);
            }

            if (oStartClose != null)
            {
                try
                {
                    oStartClose.OMcall(PRO_sName, oContext);
                }
                catch (Exception oE)
                {
                    OMMisc.OMlog(this + "(" + PRO_sName + ") start close : " + oE);
                }
            }

            if (oDeviceInfo != null)
            {
                oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSE_IN_PROGRESS);
            }

            triggerRelease();
            closeDevices(false);

            if (oDeviceInfo != null)
            {
                oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSED);
                oDeviceInfo.OMincCloseCount();
            }
        }

        protected internal virtual void closeDevices(bool bBroken)
        {
            try
            {
                if (PRO_oOutputDevice != null)
                {
                    PRO_oOutputDevice.OMclose();
                    // a broken link is not flushed: the reader is released at once
                    if (bBroken)
                    {
                        PRO_oOutputDevice.OMgetStream().OMcloseStream();
                    }
                }
            }
            catch (Exception oE)
            {
                OMMisc.OMlog(this + "(" + PRO_sName + ") : " + oE);
            }

            try
            {
                if (PRO_oInputDevice != null)
                {
                    if (bBroken || PRO_oOutputDevice == null)
                    {
                        PRO_oInputDevice.OMgetStream().OMcloseStream();
                    }
                    PRO_oInputDevice.OMclose();
                }
            }
            catch (Exception oE)
            {
                OMMisc.OMlog(this + "(" + PRO_sName + ") : " + oE);
            }

            PRO_oInputStatus.OMsetDisable();
            PRO_oOutputStatus.OMsetDisable();
            PRO_bDvsUp = false;
        }

        /// <summary>
        /// Called by the input or output device when its stream fails.
        /// </summary>
        public virtual void OMpreNotify(string sDeviceName)
        {
            if (PRO_oController != null && !PRO_bClosing)
            {
                PRO_oController.OMpreNotify(sDeviceName);
            }
        }

        /// <summary>
        /// Called by the input or output device after OMpreNotify: the device closes itself, its
        /// descriptor goes to the closed state and is flagged for recovery, then the controller is
        /// told.
        /// </summary>
        public virtual void OMpostNotify(string sDeviceName)
        {
            lock (this)
            {
                if (!PRO_bDvsUp || PRO_bClosing)
                {
                    return;
                }
                PRO_bClosing = true;
            }

            closeDevices(true);

            if (PRO_oDeviceInfo != null)
            {
                PRO_oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSED);
                PRO_oDeviceInfo.OMincCloseCount();
                if (PRO_oDeviceInfo.OMgetEnableRecovery())
                {
                    PRO_oDeviceInfo.OMsetRecoveryFlag();
                }
            }

            if (PRO_oController != null)
            {
                PRO_oController.OMpostNotify(sDeviceName);
            }
        }

        /// <summary>
        /// Asks the peer to release its end of the link.
        /// </summary>
        protected internal virtual void triggerRelease()
        {
        }

        public virtual void OMsendMessage(OMMessage oMsg)
        {
            if (PRO_oOutputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMsendMessage");
            }
            PRO_oOutputDevice.OMsendMessage(oMsg);
        }

        public virtual void OMqueueMessage(OMMessage oMsg)
        {
            if (PRO_oOutputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMqueueMessage");
            }
            PRO_oOutputDevice.OMqueueMessage(oMsg);
        }

        public virtual bool OMwrapOnSend()
        {
            return (PRO_oOutputDevice != null) && PRO_oOutputDevice.OMwrapOnSend();
        }

        public virtual OMStatus OMgetInputStatus()
        {
            return PRO_oInputStatus;
        }

        public virtual OMStatus OMgetOutputStatus()
        {
            return PRO_oOutputStatus;
        }

        public virtual OMByteBuffer OMgetInputBuffer()
        {
            if (PRO_oInputDevice == null)
            {
                throw OMErrors.OMcreate(11, this, "OMgetInputBuffer");
            }
            return PRO_oInputDevice.OMgetBuffer();
        }

        public virtual OMByteBuffer OMgetOutputBuffer()
        {
            if (PRO_oOutputDevice == null)
            {
                throw OMErrors.OMcreate(11, this, "OMgetOutputBuffer");
            }
            return PRO_oOutputDevice.OMgetBuffer();
        }

        public virtual void OMenableInput()
        {
            if (PRO_oInputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMenableInput");
            }
            PRO_oInputDevice.OMenable();
        }

        public virtual void OMdisableInput()
        {
            if (PRO_oInputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableInput");
            }
            PRO_oInputDevice.OMdisable();
        }

        public virtual void OMenableOutput()
        {
            if (PRO_oOutputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMenableOutput");
            }
            PRO_oOutputDevice.OMenable();
        }

        public virtual void OMdisableOutput()
        {
            if (PRO_oOutputDevice == null)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableOutput");
            }
            PRO_oOutputDevice.OMdisable();
        }
    }
}
