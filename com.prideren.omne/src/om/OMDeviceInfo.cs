namespace com.prideren.omne.om
{
    ///<summary> Helper object for OMDevice. It is neccesary to have two separate classes so that there is no name clash in
    ///          the call back API's, as well as the API's.
    ///</summary>   
    public class OMDeviceInfo : OMPrimal
    {
        /// <summary>
        ///      A timer type device. </summary>
        public const int TIMER_DEVICE = 1;
        /// <summary>
        ///       A I/O type device. </summary>
        public const int IO_DEVICE = 2;
        /// <summary>
        ///        A type of device that connects other devices together. </summary>
        public const int CONNECTOR_DEVICE = 3;
        /// <summary>
        ///        A queue type device. It has a queue inside of it where objects can be waiting to be processed. </summary>
        public const int QUEUE_DEVICE = 4;
        /// <summary>
        ///        An external type device, things that live outside of this instance of OmneVerse. </summary>
        public const int EXT_DEVICE = 5;
        /// <summary>
        ///         Can be any of the above types. </summary>
        public const int ANY_DEVICE = 6;
        /// <summary>
        ///         State of a descriptor whose device is being built, and of one whose build failed. </summary>
        public const int OM_DVINFO_IOINIT = OMStatus.DEVICE_OPEN_IN_PROGRESS;
        public const int OM_DVINFO_ERROR = OMStatus.DEVICE_CLOSED;

        protected internal int PRO_iType;
        protected internal string PRO_sDeviceName;
        protected internal string PRO_sGroupName;
        protected internal string PRO_sPhysicalName;
        protected internal string PRO_sAka;
        protected internal string PRO_sCategory;
        protected internal string PRO_sRelatedDevice;
        protected internal OMCallback PRO_oCallback;
        protected internal OMOpenCloseCallback PRO_oFinishOpen;
        protected internal OMOpenCloseCallback PRO_oStartClose;
        protected internal OMOpenCloseCallback PRO_oEndNotifier;
        protected internal string PRO_sSalvager;
        protected internal OMNotifier PRO_oController;
        protected internal OMStatus PRO_oStatus;
        protected internal OMDeviceMeters PRO_oDeviceMeters;
        protected internal object PRO_oContext;
        protected internal bool PRO_bRecoveryFlag; // flag that only state recovery uses.
        protected internal bool PRO_bEnableRecoveryFlag; // Should this device be recovered or not.
        protected internal long PRO_lOpenCount;
        protected internal long PRO_lCloseCount;
        protected internal int PRO_iHandler;
        protected internal OMRendezvous PRO_oSyncer;
        protected internal bool PRO_bRecovery;
        protected internal string PRO_sEnvKey;


        ///<summary>      Internal constructor, only used by RTS.
        ///</summary>   
        protected internal OMDeviceInfo(string sDeviceName, string sGroupName, string sRelatedDevice, 
           string sCategory, int iType, OMCallback oCallback,
           OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose,
           object oContext, OMNotifier oController)
        {
            // The name is the only argument checked; every other argument may be null and is
            // stored as given.
            if (sDeviceName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMDeviceInfo");
            }

            // The type is stored without a range check, so values other than the device constants
            // above are kept as they are.
            PRO_iType = iType;
            PRO_sDeviceName = sDeviceName;
            PRO_sGroupName = sGroupName;
            PRO_sRelatedDevice = sRelatedDevice;
            PRO_sCategory = sCategory;
            // The aka starts as an empty string rather than null, unlike the physical name, which
            // stays null until OMsetPhysicalName is called.
            PRO_sAka = "";
            // Every device starts with its own status object. OMsetState and OMgetState throw if
            // it is later replaced with null through OMsetStatus.
            PRO_oStatus = new OMStatus();
            PRO_bRecoveryFlag = false;
            // Recovery on shootdown is on by default. State recovery (PRO_bRecovery) and the
            // in-recovery flag (PRO_bRecoveryFlag) both start off.
            PRO_bEnableRecoveryFlag = true;
            // No meters are attached at construction, so OMgetDeviceMeters returns null until
            // OMsetDeviceMeters is called.
            PRO_oDeviceMeters = null;
            PRO_iHandler = 0;
            // This rendezvous backs OMlockState and OMunlockState. It is kept apart from the
            // monitor on this object that the other methods take.
            PRO_oSyncer = new OMRendezvous(1);
            PRO_bRecovery = false;
            // Every device starts under the "system" environment key. No method shown here changes
            // it.
            PRO_sEnvKey = "system";

            // The setters are used instead of direct field writes so that a subclass overriding
            // them sees the constructor values. Those overrides run before any subclass
            // constructor body.
            OMsetCallback(oCallback);
            OMsetFinishOpen(oFinishOpen);
            OMsetStartClose(oStartClose);
            OMsetContext(oContext);
            OMsetController(oController);
        }

        /// <summary>
        /// Internal method used by RTS.
        /// </summary>
        public virtual void OMincOpenCount()
        {
            // The open and close counters take no lock, so concurrent increments from several
            // threads can be lost.
            PRO_lOpenCount++;
        }
      
        /// <summary>
        /// Internal method used by RTS.
        /// </summary>
        public virtual void OMincCloseCount()
        {
            PRO_lCloseCount++;
        }
      
        /// <summary>
        /// Internal method used by RTS.
        /// </summary>
        public virtual long OMgetOpenCount()
        {
            return PRO_lOpenCount;
        }
      
        /// <summary>
        /// Internal method used by RTS.
        /// </summary>
        public virtual long OMgetCloseCount()
        {
            return PRO_lCloseCount;
        }
      
        /// <summary>
        /// Returns the type of this device.
        /// </summary>
        /// <see cref="OMDeviceInfo.TIMER_DEVICE"/>
        /// <see cref="OMDeviceInfo.IO_DEVICE"/>
        /// <see cref="OMDeviceInfo.CONNECTOR_DEVICE"/>
        /// <see cref="OMDeviceInfo.QUEUE_DEVICE"/>
        /// <see cref="OMDeviceInfo.EXT_DEVICE"/>
        public virtual int OMgetType()
        {
            return PRO_iType;
        }

        /// <summary>
        /// Returns the name of this device.
        /// </summary>
        public virtual string OMgetDeviceName()
        {
            return PRO_sDeviceName;
        }

        /// <summary>
        /// Internal method used by RTS.
        /// </summary>
        public virtual string OMgetEnvKey()
        {
            return PRO_sEnvKey;
        }

        /// <summary>
        /// Returns the name of the device that this device is related to.
        /// </summary>
        public virtual string OMgetRelatedDevice()
        {
            return PRO_sRelatedDevice;
        }

        /// <summary>
        /// Returns the call back that is used to execute this device. A null is returned in the default case.
        /// </summary>
        public virtual OMCallback OMgetCallback()
        {
            return PRO_oCallback;
        }

        /// <summary>
        /// Returns the call back that is called after this device is opened. A null is returned in the default case.
        /// </summary>
        public virtual OMOpenCloseCallback OMgetFinishOpen()
        {
            return PRO_oFinishOpen;
        }

        /// <summary>
        /// Returns the call back that is called before this device is closed. A null is returned in the default case.
        /// </summary>
        public virtual OMOpenCloseCallback OMgetStartClose()
        {
            return PRO_oStartClose;
        }

        /// <summary>
        /// Returns the name of the salvager that is called when this device encounters an error. A null is returned in the
        /// default case.
        /// </summary>
        public virtual string OMgetSalvager()
        {
            return PRO_sSalvager;
        }

        /// <summary>
        /// Returns the call back that is called after this device is closed. A null is returned in the default case.
        /// </summary>
        public virtual OMOpenCloseCallback OMgetEndNotifier()
        {
            return PRO_oEndNotifier;
        }
     
        /// <summary>  Sets the call back of this device.Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="oCallback">New call back.
        /// </param>
        public virtual void OMsetCallback(OMCallback oCallback)
        {
            PRO_oCallback = oCallback;
        }

        /// <summary>
        /// Sets the call back that is called after a device is opened. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="oCallback">New call back.
        /// </param>
        public virtual void OMsetFinishOpen(OMOpenCloseCallback oCallback)
        {
            PRO_oFinishOpen = oCallback;
        }

        /// <summary>
        /// Sets the call back that is called before a device is closed. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="oCallback">New call back.
        /// </param>  
        public virtual void OMsetStartClose(OMOpenCloseCallback oCallback)
        {
            PRO_oStartClose = oCallback;
        }

        /// <summary>
        /// Sets the name of the salvager that is called when an error is detected. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="sCallback">New call back.
        /// </param>  
        public virtual void OMsetSalvager(string sCallback)
        {
            PRO_sSalvager = sCallback;
        }

        /// <summary>
        /// Sets the call back that is called after this device is closed. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="oCallback">New call back.
        /// </param> 
        public virtual void OMsetEndNotifier(OMOpenCloseCallback oCallback)
        {
            PRO_oEndNotifier = oCallback;
        }

        /// <summary>
        /// Resets the name of the device that is related to this device. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        public virtual void OMsetRelatedDevice(string sRelatedDevice)
        {
            PRO_sRelatedDevice = sRelatedDevice;
        }

        /// <summary>
        /// Returns a context associated with this device. A null may be returned.
        /// </summary>
        public virtual object OMgetContext()
        {
            return PRO_oContext;
        }
      
        /// <summary>
        /// Sets a context associated with this device. Setting the context to null is the same as resetting it to its
        /// default value.
        /// </summary>
        /// <param name="oContext">The new context to be associated with this device.
        /// </param>
        public virtual void OMsetContext(object oContext)
        {
            PRO_oContext = oContext;
        }

        /// <summary>
        /// Returns the default controller of this device. A null may be returned.
        /// </summary>
        public virtual OMNotifier OMgetController()
        {
            return PRO_oController;
        }
      
        /// <summary>
        /// Sets the default controller of this device. Setting this to null
        /// is the same as resetting it to its default value.
        /// </summary>
        /// <param name="oController">The new default controller for this device.
        /// </param>
        public virtual void OMsetController(OMNotifier oController)
        {
            PRO_oController = oController;
        }

        /// <summary>
        /// Turns on recovery of this device when there is a shootdown.
        /// </summary>
        public virtual void OMsetEnableRecovery()
        {
            PRO_bEnableRecoveryFlag = true;
        }
      
        /// <summary>
        /// Turns off recovery of the device when there is a shootdown.
        /// </summary>
        public virtual void OMclearEnableRecovery()
        {
            PRO_bEnableRecoveryFlag = false;
        }

        /// <summary>
        /// Returns whether recovery is turned on or not.
        /// </summary>
        public virtual bool OMgetEnableRecovery()
        {
            return PRO_bEnableRecoveryFlag;
        }

        /// <summary>
        /// Sets the physical name of this device that will be reported as the physical name of the device as part of
        /// the meters.
        /// </summary>
        public virtual void OMsetPhysicalName(string sName)
        {
            PRO_sPhysicalName = sName;
        }

        /// <summary>
        /// Returns the name that was previously set with the OMsetPhysicalName method.
        /// </summary>
        public virtual string OMgetPhysicalName()
        {
            return PRO_sPhysicalName;
        }

        /// <summary>
        /// Sets the aka (also known) name of this device that will be reported as the aka of the device as part of
        /// the meters.
        /// </summary>
        public virtual void OMsetAka(string sAka)
        {
            PRO_sAka = sAka;
        }

        /// <summary>
        /// Returns the name that was previously set with the OMsetAka method.
        /// </summary>
        public virtual string OMgetAka()
        {
            return PRO_sAka;
        }

        /// <summary>
        /// Resets the group name that will be reported as part of the device meters.
        /// </summary>
        public virtual void OMsetGroupName(string sGroupName)
        {
            PRO_sGroupName = sGroupName;
        }

        /// <summary>
        /// Returns the group name that will be reported as part of the device meters.
        /// </summary>
        public virtual string OMgetGroupName()
        {
            return PRO_sGroupName;
        }

        /// <summary>
        /// Resets the category name that will be reported as part of the device meters.
        /// </summary>
        public virtual void OMsetCategory(string sCategory)
        {
            PRO_sCategory = sCategory;
        }

        /// <summary>
        /// Returns the category name that will be reported as part of the device meters.
        /// </summary>
        public virtual string OMgetCategory()
        {
            return PRO_sCategory;
        }

        /// <summary>
        /// Returns the device meters specifically attached to this instance of the object.
        /// </summary>
        public virtual OMDeviceMeters OMgetDeviceMeters()
        {
            return PRO_oDeviceMeters;
        }

        /// <summary>
        /// Sets the device meters to use specifically with this instance of the objects.
        /// </summary>
        public virtual void OMsetDeviceMeters(OMDeviceMeters oMeters)
        {
            PRO_oDeviceMeters = oMeters;
        }

        /// <summary>
        /// Sets the state of the device in the status object.
        /// </summary>
        public virtual void OMsetState(int iState)
        {
            // The lock makes the null check and the state write one step, so OMsetStatus cannot
            // swap the status object between them.
            lock (this)
            {
                if (PRO_oStatus == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMsetState");
                }
                PRO_oStatus.OMsetState(iState);
            }
        }

        /// <summary>
        /// Returns the state of the device from the status object.
        /// </summary>
        public virtual int OMgetState()
        {
            // The lock pairs with OMsetState, so a reader never sees a status object that is
            // replaced halfway through the call.
            lock (this)
            {
                if (PRO_oStatus == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMgetState");
                }
                return PRO_oStatus.OMgetState();
            }
        }

        /// <summary>
        /// Reports whether the state of this device is to be recovered on shootdowns, as set by
        /// OMsetEnableStateRcvry. It is separate from the device-level flag read by
        /// OMgetEnableRecovery.
        /// </summary>
        public virtual bool OMgetEnableStateRcvry()
        {
            lock (this)
            {
                return PRO_bRecovery;
            }
        }

        /// <summary>
        /// Turns on recovery of the state of this device on shoot downs.
        /// </summary>
        public virtual void OMsetEnableStateRcvry(bool bFlag)
        {
            lock (this)
            {
                // Both branches simply copy bFlag. Passing false turns state recovery back off.
                if (bFlag == true)
                {
                    PRO_bRecovery = true;
                }
                else
                {
                    PRO_bRecovery = false;
                }
            }
        }

        /// <summary>
        /// Indicates that this device is being recovered after a shootdown.
        /// </summary>
        public virtual void OMsetRecoveryFlag()
        {
            // Set while a recovery is under way and cleared by OMclearRecoveryFlag. The lock keeps
            // readers in OMgetRecoveryFlag consistent with writers on other threads.
            lock (this)
            {
                PRO_bRecoveryFlag = true;
            }
        }
      
        /// <summary>
        /// Indicates that this device is being recovered after a shootdown is done.
        /// </summary>
        public virtual void OMclearRecoveryFlag()
        {
            lock (this)
            {
                PRO_bRecoveryFlag = false;
            }
        }

        /// <summary>
        /// Indicates whether this device is being recovered after a shootdown.
        /// </summary>
        public virtual bool OMgetRecoveryFlag()
        {
            lock (this)
            {
                return PRO_bRecoveryFlag;
            }
        }

        /// <summary>
        /// Puts a thread lock on the state of the device while transactions are being performed so other threads
        /// will not be able to get the state while the lock is active. If no other thread currently holds the lock
        /// this call will not block.
        /// </summary>
        public virtual void OMlockState()
        {
            // Blocks for at most the global synch timeout. If the state lock is not obtained in
            // that time, error 1008 is thrown and the caller does not hold the lock.
            if (!PRO_oSyncer.OMsignalTimed(1, -1, false, OMMisc.OMgetSynchTimeOut()))
            {
                throw OMErrors.OMcreate(1008, this, "OMlockState");
            }
        }
      
        /// <summary>
        /// Removes the thread lock on the state of the device while transactions are being performed.
        /// </summary>
        public virtual void OMunlockState()
        {
            // Must be called once for each successful OMlockState. Calling it after OMlockState
            // threw would release a lock this caller never held.
            PRO_oSyncer.OMsignal(0, 1, true);
        }

        /// <summary>
        /// Stores a thread hash code. OMisHandler later compares it with the calling thread's hash
        /// code. Zero, the initial value, means no handler has been recorded.
        /// </summary>
        public virtual void OMsetHandler(int iHashCode)
        {
            lock (this)
            {
                PRO_iHandler = iHashCode;
            }
        }

        /// <summary>
        /// True only when the calling thread's hash code equals the one stored by OMsetHandler. A
        /// hash code that another thread happens to share would also match.
        /// </summary>
        public virtual bool OMisHandler()
        {
            lock (this)
            {
                if (((System.Threading.Thread.CurrentThread.GetHashCode()) == PRO_iHandler))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the associated device. A null is returned in the default case.
        /// </summary>
        public virtual OMDevice OMgetDevice()
        {
            // The base class has no device attached. Subclasses override this method, and the
            // enable, disable and close helpers below depend on that override.
            return null;
        }
      
        /// <summary>
        /// Returns true if the device is enabled.
        /// </summary>
        public virtual bool OMisDeviceEnabled()
        {
            OMDevice _device = OMgetDevice();
            // With no device attached, the device is reported as not enabled instead of raising an
            // error.
            if (_device == null)
            {
                return false;
            }
            if (_device.OMgetStatus().OMisEnabled())
            {
                return true;
            }
            return false;
        }
      
        /// <summary>
        /// Close the device. OMexception is thrown if this call fails.
        /// </summary>
        public virtual void OMcloseDevice()
        {
            OMDevice _device = OMgetDevice();
            // Unlike OMisDeviceEnabled, closing with no device attached is an error (code 11).
            if (_device == null)
            {
                throw OMErrors.OMcreate(11, this, "OMcloseDevice");
            }
            _device.OMclose();
        }

        /// <summary>
        /// Enables the device.
        /// </summary>
        public virtual void OMenableDevice()
        {
            OMDevice _device = OMgetDevice();
            if (_device == null)
            {
                throw OMErrors.OMcreate(11, this, "OMenableDevice");
            }
            _device.OMenable();
        }

        /// <summary>
        /// Disables the device.
        /// </summary>
        public virtual void OMdisableDevice()
        {
            OMDevice _device = OMgetDevice();
            if (_device == null)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableDevice");
            }
            _device.OMdisable();
        }

        /// <summary>
        /// Internal method by RTS.
        /// </summary>
        public virtual OMStatus OMgetStatus()
        {
            return PRO_oStatus;
        }

        /// <summary>
        /// Internal method by RTS.
        /// </summary>
        public virtual void OMsetStatus(OMStatus oStatus)
        {
            // Accepts null. After a null is set, OMsetState and OMgetState throw until a new
            // status object is installed.
            PRO_oStatus = oStatus;
        }

        /// <summary>
        /// Detaches the meters and installs a fresh status object. Counters, callbacks and recovery
        /// flags are left unchanged.
        /// </summary>
        public virtual void OMclear()
        {
            OMsetDeviceMeters(null);
            OMsetStatus(new OMStatus());
        }
    }
}
