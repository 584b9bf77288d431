using System;
using System.Threading;
using com.prideren.omne;
namespace com.prideren.omne.om
{
	/// <summary>************************************************************************************
	/// OMIODeviceInfo
	/// 
	/// Description: Base class of all i/o device information. 
	/// Membership functions are provided for each type of i/o devices
	/// to access and manipulate information within a device information 
	/// object.
	/// 
	/// *********************************************************************************** </summary>
	public class OMIODeviceInfo:OMDeviceInfo
	{
		public const int CLIENT_TYPE = 1;
		public const int SERVER_TYPE = 2;
		public const int INPUT_FILE_TYPE = 3;
		public const int OUTPUT_FILE_TYPE = 4;
		// state while the device is being built, and after its build failed
		public const int IO_IDLE = OMStatus.DEVICE_OPEN_IN_PROGRESS;
		public const int IO_SUISPENDED = OMStatus.DEVICE_CLOSED;
		
		protected internal int PRO_iIOType;
		protected internal long PRO_lRecoverFrequency;
		protected internal int PRO_iProtocol;
		protected internal bool PRO_bBroadcast;
		protected internal string PRO_sRecoverDevice;
		protected internal string PRO_sProxyAddr;
		protected internal OMStatus PRO_oInputStatus;
		protected internal OMStatus PRO_oOutputStatus;
		protected internal OMStreamMeters PRO_oStreamMeters;
		protected internal OMStreamMeters PRO_oLifeTimeMeters;
		protected internal OMByteBuffer PRO_oOutputBuffer;
		protected internal OMIODevice PRO_oDevice;
		protected internal System.Threading.ThreadPriority PRO_iPriority;
		protected internal int PRO_iInputHandler;
		protected internal int PRO_iOutputHandler;
		protected internal bool PRO_bInputRecovery;
		protected internal bool PRO_bOutputRecovery;
		protected internal int PRO_iEncoding;
		protected internal double PRO_dTimeOffSet;
		protected internal int PRO_iTimeOffSets;
		
	    /// <summary> Constructor.
	    /// 
	    /// 
	    /// </summary>
		
		/******************************************************************************
		* Description: Constructor.
		*
		*  Args: 
		*   sDeviceName - the name of the device.
		*   sPhysicalName - the name of the physical file.
		*   bBroadcast - if the input can be broadcast over the net.
		*   oCallback - callback for hosting engine input/output stream.
		*  Upon calling back by engine, the device
		*  information which is passed to the user callback
		*  will be in a state that is ready to read/write
		*  data.
		*   oFinishOpen - callback to be invoked after processing 
		*  of open services
		*   oStartClose - callback to be invoked immediately when
		*  processing of close services
		*   oEndNotify - callback to be invoked at the end of device processing.
		*  It is called right before the object is deleted.
		*   sSalvager - path of salvage process to be initiated for output files.
		*   oContext - context information used by a callback.
		*   iType - the type of the device
		*   lRecoverFrequency - the frequency of recovery attempt, in seconds
		*   sRecoverDevice - the recovery device name
		*   oController - the OMController to which the device 
		*  belongs.
		*******************************************************************************/
		protected internal OMIODeviceInfo(string sDeviceName, string sPhysicalName, string sProxyAddr, string sRelatedDevice, bool bBroadcast, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, OMOpenCloseCallback oEndNotify, string sSalvager, string sEnvKey, System.Object oContext, int iType, long lRecoverFrequency, string sRecoverDevice, OMNEVerse oController, System.Threading.ThreadPriority iPriority, int iProtocol, int iEncoding):base(sDeviceName, null, sRelatedDevice, null, 2, oCallback, oFinishOpen, oStartClose, oContext, oController)
		{
			
			
			// The type, protocol and encoding are checked after the base constructor has run but
			// before any field here is stored. Each failure throws error 6 tagged with the
			// constructor name. Only the four type constants above pass.
			if (iType != CLIENT_TYPE && iType != SERVER_TYPE && iType != INPUT_FILE_TYPE && iType != OUTPUT_FILE_TYPE)
			{
				throw OMErrors.OMcreate(6, this, "OMIODeviceInfo");
			}
			// Only protocol values 17 and 18 are accepted, so OMgetProtocol can only ever return
			// one of these two.
			if (iProtocol != 17 && iProtocol != 18)
			{
				throw OMErrors.OMcreate(6, this, "OMIODeviceInfo");
			}
			// Only encodings 1, 2 and 3 are accepted, and OMgetEncoding returns the value
			// unchanged.
			if (iEncoding != 1 && iEncoding != 2 && iEncoding != 3)
			{
				throw OMErrors.OMcreate(6, this, "OMIODeviceInfo");
			}
			
			PRO_bBroadcast = bBroadcast;
			PRO_iIOType = iType;
			PRO_iProtocol = iProtocol;
			PRO_iInputHandler = 0;
			PRO_iOutputHandler = 0;
			PRO_bInputRecovery = false;
			PRO_bOutputRecovery = false;
			PRO_sProxyAddr = sProxyAddr;
			PRO_iEncoding = iEncoding;
			PRO_sEnvKey = sEnvKey;
			
			/**only initializes recover parameters for client type**/
			if (iType == CLIENT_TYPE)
			{
				
				// Recovery settings are stored only for client devices. For server and file types
				// the frequency stays 0 and the recovery device stays null, whatever was passed
				// in. For a client, a frequency of 0 or less makes construction fail with error 6.
				OMsetRecoverFrequency(lRecoverFrequency);
				
				OMsetRecoverDevice(sRecoverDevice);
				
			} // end of if
			
			OMsetPriority(iPriority);
			
			// The base constructor was given null as the physical name, and the real name is set
			// here.
			OMsetPhysicalName(sPhysicalName);
			
			OMsetSalvager(sSalvager);
			
			OMsetEndNotifier(oEndNotify);
		}
		
		public virtual int OMgetEncoding()
		{
			return PRO_iEncoding;
		}
		
		/// <summary>
		/// Only stores the priority. Nothing here changes the priority of a thread that is already
		/// running.
		/// </summary>
		public virtual void OMsetPriority(ThreadPriority iPriority)
		{
			PRO_iPriority = iPriority;
		}
		
		/*
		* Return the protocol type of the device. 
		*/
		public virtual int OMgetProtocol()
		{
			return PRO_iProtocol;
		}
		
		/*
		* Return the thread priority of the device. 
		*/
		public virtual System.Threading.ThreadPriority OMgetPriority()
		{
			return PRO_iPriority;
		}
		
		/// <summary> Set the broadcast flag.</summary>
		public virtual void  OMsetBroadcastFlag()
		{
			PRO_bBroadcast = true;
		}
		
		/// <summary> Clear the broadcast flag.</summary>
		public virtual void  OMclearBroadcastFlag()
		{
			PRO_bBroadcast = false;
		}
		
		/// <summary> Return the status of the broadcast flag.
		/// 
		/// </summary>
		public virtual bool OMgetBroadcastFlag()
		{
			return PRO_bBroadcast;
		}
		
		// set the I/O device object
		public virtual void OMsetDevice(OMIODevice oDevice)
		{
			PRO_oDevice = oDevice;
		}
		
		/// <summary> Return the I/O device object.
		/// 
		/// </summary>
		public virtual OMIODevice OMgetIODevice()
		{
			// An unset device is reported as error 11 rather than returned as null. Every enable,
			// disable, close and enabled check below therefore fails this way before OMsetDevice
			// or after OMclear.
			if (PRO_oDevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMgetIODevice");
			}
			
			return PRO_oDevice;
		}
		
		/// <summary> Return the io type of the device</summary>
		public virtual int OMgetIOType()
		{
			return PRO_iIOType;
		}
		
		/// <summary> returns the recover frequency.
		/// 
		/// RETURN - the value of the recover frquency
		/// </summary>
		public virtual long OMgetRecoverFrequency()
		{
			return PRO_lRecoverFrequency;
		}
		
		/// <summary> Set the value of the recover frequency.  If the value is less than
		/// or equal to 0, an error will occur.
		/// 
		/// ARG freq - the recover frequency
		/// 
		/// </summary>
		public virtual void OMsetRecoverFrequency(long lFrequency)
		{
			// Zero and negative values are refused and the previous frequency is kept. There is no
			// upper bound. The constructor documentation gives the unit as seconds.
			if (lFrequency <= 0)
			{
				throw OMErrors.OMcreate(6, this, "OMsetRecoverFrequency");
			}
			
			PRO_lRecoverFrequency = lFrequency;
		}
		
		/// <summary> Returns the name of recover device.
		/// 
		/// RETURN - the name of recover device
		/// </summary>
		public virtual string OMgetRecoverDevice()
		{
			return PRO_sRecoverDevice;
		}
		
		/// <summary> Sets the recover device to sDevice.
		/// 
		/// ARG sDevice - the name of device which will be substituted when
		/// recover.
		/// </summary>
		public virtual void OMsetRecoverDevice(string sDevice)
		{
			PRO_sRecoverDevice = sDevice;
		}
		
		/// <summary> Returns the input status.
		/// RETURN - the input status object. null if there is no
		/// input status object stored in the device information
		/// object.
		/// </summary>
		public virtual OMStatus OMgetInputStatus()
		{
			return PRO_oInputStatus;
		}
		
		/// <summary> Stores a status object as input status in the device information object.
		/// 
		/// ARG oStatus - the status object to be stored
		/// </summary>
		public virtual void OMsetInputStatus(OMStatus oStatus)
		{
			PRO_oInputStatus = oStatus;
		}
		
		/// <summary> Returns the output status.
		/// 
		/// RETURN - the output status object. 
		/// </summary>
		public virtual OMStatus OMgetOutputStatus()
		{
			return PRO_oOutputStatus;
		}
		
		/// <summary> Stores a status object as output status in the device information object.
		/// 
		/// ARG oStatus - the status object to be stored.
		/// </summary>
		public virtual void OMsetOutputStatus(OMStatus oStatus)
		{
			PRO_oOutputStatus = oStatus;
		}
		
		/*
		* Return the input recovery status of the device. It is protected
		* by monitor and should be called with caution. The only expected
		* calls to this function are from read/receive and recover a callback
		* functions, which are expected to be timed out at more than client
		* lvl and non-recover frequency. The read/receive callback function 
		* can make this call based on the error code which it received 
		* and the reattempt flag.
		*/
		public virtual bool OMgetInputRcvry()
		{
			// The recovery flags and the handler hash codes all share the monitor of this object,
			// so their reads and writes never interleave. Any outside code that locks this object
			// also blocks these calls.
			lock (this)
			{
				return PRO_bInputRecovery;
			}
		}
		
		/*
		* Return the output recovery status of the device. It is protected
		* by monitor and should be called with caution. The only expected
		* calls to this function are from write/send callback functions, 
		* which are expected to be timed out at more than client lvl and 
		* non-recover frequency. The write callback function will check this
		* value before calling next write/send.
		*/
		public virtual bool OMgetOutputRcvry()
		{
			lock (this)
			{
				return PRO_bOutputRecovery;
			}
		}
		
		/// <summary> Sets the input recovery flag to the boolean value of bFlag if bFlag is
		/// TRUE, otherwise sets the recovery flab to FALSE.
		/// 
		/// ARG bFlag - the boolean value indicating recovery state  
		/// </summary>
		/*
		* Sets the input recovery status of the device. It is protected
		* by monitor and should be called with caution. The only expected
		* calls to this function are from read/write/recover callback 
		* functions.
		*/
		public virtual void OMsetInputRcvry(bool bFlag)
		{
			lock (this)
			{
				if (bFlag)
				{
					PRO_bInputRecovery = true;
				}
				else
				{
					PRO_bInputRecovery = false;
				}
			}
		}
		
		/// <summary> Sets the output recovery flag to the boolean value of bFlag if bFlag is
		/// TRUE, otherwise sets the recovery flab to FALSE.
		/// 
		/// ARG bFlag - the boolean value indicating recovery state  
		/// </summary>
		/*
		* Sets the output recovery status of the device. It is protected
		* by monitor and should be called with caution. The only expected
		* calls to this function are from read/write/recover callback 
		* functions.
		*/
		public virtual void OMsetOutputRcvry(bool bFlag)
		{
			lock (this)
			{
				if (bFlag)
				{
					PRO_bOutputRecovery = true;
				}
				else
				{
					PRO_bOutputRecovery = false;
				}
			}
		}
		
		/// <summary> Sets the stream meter object in the device information object.
		/// 
		/// ARG oMeters - the stream meter object
		/// </summary>
		public virtual void  OMsetStreamMeters(OMStreamMeters oMeters)
		{
			PRO_oStreamMeters = oMeters;
		}
		
		/// <summary> Sets the life time meter object in the device information object.
		/// 
		/// ARG oMeters - the life time meter object
		/// </summary>
		public virtual void  OMsetLifeTimeMeters(OMStreamMeters oMeters)
		{
			PRO_oLifeTimeMeters = oMeters;
		}
		
		/// <summary> Sets the buffer to be used for sending out messages.
		/// 
		/// ARG oBuffer - the output buffer
		/// </summary>
		public virtual void OMsetOutputBuffer(OMByteBuffer oBuffer)
		{
			PRO_oOutputBuffer = oBuffer;
		}
		
		/// <summary> Retrieves the stream meter object from the device information object.
		/// 
		/// RETRUN - the stream meter object. Null if there is no 
		/// such an object stored.
		/// </summary>
		public virtual OMStreamMeters OMgetStreamMeters()
		{
			return PRO_oStreamMeters;
		}
		
		/// <summary> Retrieves the life time meter object from the device information object.
		/// 
		/// RETURN - the life time meter object. Null if there is no
		/// such an object stored.
		/// </summary>
		public virtual OMStreamMeters OMgetLifeTimeMeters()
		{
			return PRO_oLifeTimeMeters;
		}
		
		/// <summary> Retrieves the output buffer object for sending out messages.
		/// 
		/// RETURN - the output buffer object.
		/// </summary>
		public virtual OMByteBuffer OMgetOutputBuffer()
		{
			return PRO_oOutputBuffer;
		}
		
		/*
		* Set input handler which is the thread executing device callback.
		*/
		public virtual void OMsetInputHandler(int iHashCode)
		{
			// Stores the hash code of the thread that runs the input callback. It starts at 0 from
			// the constructor.
			lock (this)
			{
				PRO_iInputHandler = iHashCode;
			}
		}
		
		/*
		* Set output handler which is the thread executing device callback.
		*/
		public virtual void OMsetOutputHandler(int iHashCode)
		{
			lock (this)
			{
				PRO_iOutputHandler = iHashCode;
			}
		}
		
		// return proxy address information
		public virtual string OMgetProxy()
		{
			return PRO_sProxyAddr;
		}
		
		/*
		* Check if it is input handler. 
		*/
		public virtual bool OMisInputHandler()
		{
			lock (this)
			{
				// The current thread counts as the input handler only if its hash code equals the
				// last value passed to OMsetInputHandler. Once another thread registers itself,
				// this returns false for the earlier one.
				if (Thread.CurrentThread.GetHashCode() == PRO_iInputHandler)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		/*  
		* Check if it is ouptut handler. 
		*/
		public virtual bool OMisOutputHandler()
		{
			lock (this)
			{
				// Same rule for output: only the thread whose hash code was last passed to
				// OMsetOutputHandler gets true.
				if (Thread.CurrentThread.GetHashCode() == PRO_iOutputHandler)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		/// <summary> Closes the I/O device, passing the start-close callback and the context.
		/// </summary>
		public override void  OMcloseDevice()
		{
			var objIODevice = OMgetIODevice();
		    if (objIODevice == null)
		    {
		        throw OMErrors.OMcreate(11, this, "OMcloseDevice");
		    }
			// The device does the closing and receives the start-close callback and context from
			// this object. An unset device throws error 11 from OMgetIODevice.
			objIODevice.OMcloseIO(this, OMgetStartClose(), OMgetContext());
		}
		
		/// <summary> Check if the device input is enabled. </summary>
		public virtual bool OMisInputEnabled()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMcloseDevice");
			}
			
			// The answer comes from the status held by the device, not from PRO_oInputStatus here,
			// so OMsetInputStatus has no effect on it.
			if (oIODevice.OMgetInputStatus().OMisEnabled())
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary> Check if the device output is enabled. </summary>
		public virtual bool OMisOutputEnabled()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMisOutputEnabled");
			}
			
			// The answer is read from the status held by the device, not from PRO_oOutputStatus,
			// so OMsetOutputStatus has no effect on it.
			if (oIODevice.OMgetOutputStatus().OMisEnabled())
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/*
		* Enable the device input. The device input will begin/continue receiving
		* data.
		*/
		public virtual void OMenableInput()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMenableInput");
			}
			// Delegates to the device, which starts or resumes receiving. This throws error 11 if
			// no device has been set.
			oIODevice.OMenableInput();
		}
		
		/*
		* Enable the device output. The device output will begin/continue sending
		* data.
		*/
		public virtual void OMenableOutput()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMenableOutput");
			}
			// Delegates to the device, which starts or resumes sending. This throws error 11 if no
			// device has been set.
			oIODevice.OMenableOutput();
		}
		
		/*
		* Disable the device input. The device input will stop receiving data.
		*/
		public virtual void OMdisableInput()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMdisableInput");
			}
			oIODevice.OMdisableInput();
		}
		
		/*
		* Disable the device output. The device output will stop sending data.
		*/
		public virtual void OMdisableOutput()
		{
			var oIODevice = OMgetIODevice();
			if (oIODevice == null)
			{
				throw OMErrors.OMcreate(11, this, "OMdisableOutput");
			}
			oIODevice.OMdisableOutput();
		}
		
		public int OMtimeOffsets()
		{
			return PRO_iTimeOffSets;
		}
		
		public double OMtimeOffset()
		{
			return PRO_dTimeOffSet;
		}
		
		/// <summary> Remove all references.</summary>
		public override void OMclear()
		{
			// After this the status and meter getters return null. OMgetIODevice throws error 11,
			// so enabling, disabling, closing and the enabled checks all fail until a device is
			// set again.
			OMsetDeviceMeters(null);
			OMsetStreamMeters(null);
			OMsetLifeTimeMeters(null);
			OMsetInputStatus(null);
			OMsetOutputStatus(null);
			OMsetDevice(null);
		}
	}
}
