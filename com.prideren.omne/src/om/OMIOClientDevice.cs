using System;

namespace com.prideren.omne.om
{
	/// <summary>
	/// A client device that owns one client stream shared by its input and output devices. It is
	/// opened either inline during construction or on a creator thread.
	/// </summary>
	public class OMIOClientDevice:OMIODevice
	{
		protected internal OMClientStream PRO_oClientStream = null;
		
		
		/// **** Constructors ****/
		
		
		/// <summary> *
		/// Constructs an OMIOClientDevice object. Each OMIOClientDevice object
		/// contains both an OMInputDevice and an OMOutputDevice, which provide methods to get and
		/// put data to and from a remote machine.<p>
		/// 
		/// The OMIOClientDevice object is non-blocking and runs in the calling thread.
		/// 
		/// </summary>
		/// <param name="sName">
		/// The logical name of the OMIOClientDevice, also used as its physical name.
		/// 
		/// </param>
		/// <param name="oCallback">
		/// An OMStreamCallback object to handle incoming msgs.
		/// 
		/// </param>
		/// <param name="iEncoding">
		/// Pass OMConstants.ENCODING_BINARY or OMConstants.ENCODING_TEXT .
		/// Text encoding will wrap the traffic flowing over normal streams.
		/// </param>
		protected internal OMIOClientDevice(System.String sName, OMStreamCallback oCallback, int iEncoding):base(OMConstants.IO_CLIENT, sName, sName, oCallback, null, null)
                        //throws OMException
		{
			initIOClientDevice(sName, sName, null, oCallback, null, null, null, OMConstants.IO_NONBLOCK, OMConstants.IO_PROT_NORMAL, iEncoding);
		}
		
		
		
		/// <summary> *
		/// Constructs an OMIOClientDevice object. Each OMIOClientDevice object
		/// contains both an OMInputDevice and an OMOutputDevice, which provide methods to get and
		/// put data to and from a remote machine.<p>
		/// 
		/// The OMOpenCloseCallback is called when the device after the device has
		/// been opened. The OMOpenCloseCallback allows the callback function to return objects used
		/// by the OMIODevice object in its call of OMInputCallback and by the OMOpenCloseCallback in
		/// its call to OMNotifyController.
		/// 
		/// </summary>
		/// <param name="sName">
		/// The logical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="sPhysicalName">
		/// The physical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="oCallback">
		/// An OMStreamCallback object to handle incoming msgs
		/// 
		/// </param>
		/// <param name="oFinishOpen">
		/// An object representing a callback method to be invoked before the OMIODevice object has
		/// been opened.
		/// 
		/// </param>
		/// <param name="oContext">
		/// A context object for app use.
		/// 
		/// </param>
		/// <param name="oController">
		/// An OMNotifier object to handle framework stats / errors.
		/// 
		/// </param>
		/// <param name="oDeviceInfo">
		/// An OMIODeviceInfo container for stats and counts for the device.
		/// 
		/// </param>
		/// <param name="iBlocking">
		/// Indicate whether constructor should run in a new thread.
		/// 
		/// </param>
		/// <param name="iEncoding">
		/// Pass OMConstants.ENCODING_BINARY or OMConstants.ENCODING_TEXT .
		/// Text encoding will wrap the traffic flowing over normal streams.
		/// </param>
		protected internal OMIOClientDevice(System.String sName, System.String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iBlocking, int iEncoding):base(OMConstants.IO_CLIENT, sName, sPhysicalName, oCallback, oController, oContext)
                        //throws OMException
		{
			initIOClientDevice(sName, sPhysicalName, null, oCallback, oFinishOpen, oContext, oDeviceInfo, iBlocking, OMConstants.IO_PROT_NORMAL, iEncoding);
		}
		
		
		/// <summary> *
		/// Constructs an OMIOClientDevice object. Each OMIOClientDevice object
		/// contains both an OMInputDevice and an OMOutputDevice, which provide methods to get and
		/// put data to and from a remote machine.<p>
		/// 
		/// The OMIOClientDevice object is opened in a new thread. The
		/// OMOpenCloseCallback is called when the device after the device has
		/// been opened. The OMOpenCloseCallback allows the callback function to return objects used
		/// by the OMIODevice object in its call of OMInputCallback and by the OMOpenCloseCallback in
		/// its call to OMNotifyController.
		/// 
		/// </summary>
		/// <param name="sName">
		/// The logical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="sPhysicalName">
		/// The physical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="oCallback">
		/// An OMStreamCallback object to handle incoming msgs
		/// 
		/// </param>
		/// <param name="oFinishOpen">
		/// An object representing a callback method to be invoked before the OMIODevice object has
		/// been opened.
		/// 
		/// </param>
		/// <param name="oContext">
		/// A context object for app use.
		/// 
		/// </param>
		/// <param name="oController">
		/// An OMNotifier object to handle framework stats / errors.
		/// 
		/// </param>
		/// <param name="oDeviceInfo">
		/// An OMIODeviceInfo container for stats and counts for the device.
		/// 
		/// </param>
		/// <param name="iEncoding">
		/// Pass OMConstants.ENCODING_BINARY or OMConstants.ENCODING_TEXT .
		/// Text encoding will wrap the traffic flowing over normal streams.
		/// </param>
		protected internal OMIOClientDevice(System.String sName, System.String sPhysicalName, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iEncoding):base(OMConstants.IO_CLIENT, sName, sPhysicalName, oCallback, oController, oContext)
                        //throws OMException
		{
			initIOClientDevice(sName, sPhysicalName, null, oCallback, oFinishOpen, oContext, oDeviceInfo, OMConstants.IO_BLOCK, OMConstants.IO_PROT_NORMAL, iEncoding);
		}
		
		/// <summary> *
		/// Constructs an OMIOClientDevice object. Each OMIOClientDevice object
		/// contains both an OMInputDevice and an OMOutputDevice, which provide methods to get and
		/// put data to and from a remote machine.<p>
		/// 
		/// The OMOpenCloseCallback is called when the device after the device has
		/// been opened. The OMOpenCloseCallback allows the callback function to return objects used
		/// by the OMIODevice object in its call of OMInputCallback and by the OMOpenCloseCallback in
		/// its call to OMNotifyController.
		/// 
		/// </summary>
		/// <param name="sName">
		/// The logical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="sPhysicalName">
		/// The physical name of the OMIOClientDevice stored in the environment file.
		/// 
		/// </param>
		/// <param name="sProxyAddr">
		/// The address of the OMIOProxyServerDevice.
		/// 
		/// </param>
		/// <param name="oCallback">
		/// An OMStreamCallback object to handle incoming msgs
		/// 
		/// </param>
		/// <param name="oFinishOpen">
		/// An object representing a callback method to be invoked before the OMIODevice object has
		/// been opened.
		/// 
		/// </param>
		/// <param name="oContext">
		/// A context object for app use.
		/// 
		/// </param>
		/// <param name="oController">
		/// An OMNotifier object to handle framework stats / errors.
		/// 
		/// </param>
		/// <param name="oDeviceInfo">
		/// An OMIODeviceInfo container for stats and counts for the device.
		/// 
		/// </param>
		/// <param name="iBlocking">
		/// Indicate whether constructor should run in a new thread.
		/// 
		/// </param>
		/// <param name="iProtocol">
		/// Indicate whether to use normal tcp stream or tnl stream for
		/// data transport. Usually you will want to pass IO_PROT_NORMAL.
		/// </param>
		/// <param name="iEncoding">
		/// Pass OMConstants.ENCODING_BINARY or OMConstants.ENCODING_TEXT .
		/// Text encoding will wrap the traffic flowing over normal streams.
		/// </param>
		protected internal OMIOClientDevice(System.String sName, System.String sPhysicalName, System.String sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, int iBlocking, int iProtocol, int iEncoding):base(OMConstants.IO_CLIENT, sName, sPhysicalName, oCallback, oController, oContext)
                        //throws OMException
		{
			initIOClientDevice(sName, sPhysicalName, sProxyAddr, oCallback, oFinishOpen, oContext, oDeviceInfo, iBlocking, iProtocol, iEncoding);
		}
		
				/// <summary> *
		/// This is a callback method invoked by the OMDevice object prior to the
		/// subsystem's attempt to close the device with a notification message.
		/// 
		/// </summary>
		/// <param name="sDeviceName">
		/// The logical name of the calling OMDevice.
		/// 
		/// **
		/// </param>
		public override void  OMpreNotify(System.String sDeviceName)
		{
			try
			{
				this.PRO_oClientStream.OMstopInput();
			}
			catch (System.Exception t)
			{
			}
			
			base.OMpreNotify(sDeviceName);
		}
		protected internal virtual void  setClientStream(OMClientStream oStream)
                        //throws OMException
		{
			if (oStream == null)
			{
				throw OMErrors.OMcreate(0x0B, this, "setClientStream");
			}
			
			this.PRO_oClientStream = oStream;
		}
		/// <summary>
		/// iBlocking must be IO_NONBLOCK or IO_BLOCK, and iProtocol must be IO_PROT_NORMAL or
		/// IO_PROT_TNL. Any other value throws before any thread or stream is created.
		/// </summary>
		protected internal virtual void  initIOClientDevice(System.String sName, System.String sPhysicalName, System.String sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMIODeviceInfo oDeviceInfo, int iBlocking, int iProtocol, int iEncoding)
                        //throws OMException
		{
			if ((iBlocking != OMConstants.IO_NONBLOCK) && (iBlocking != OMConstants.IO_BLOCK))
			{
				throw OMErrors.OMcreate(0x06, this, "OMIOClientDevice");
			}
			
			if ((iProtocol != OMConstants.IO_PROT_NORMAL) && (iProtocol != OMConstants.IO_PROT_TNL))
			{
				throw OMErrors.OMcreate(0x06, this, "OMIOClientDevice");
			}
			
			// IO_BLOCK means opening happens on a background thread. The names are the reverse of
			// what happens: IO_NONBLOCK runs the whole open on the calling thread.
			if (iBlocking == OMConstants.IO_BLOCK)
			{
				System.Threading.Thread deviceCreator = new System.Threading.Thread(new System.Threading.ThreadStart(
                                        new OMIOCreator(
                                        this,
                                        sName,
                                        sPhysicalName,
                                        sProxyAddr,
                                        oCallback,
                                        oFinishOpen,
                                        oContext,
                                        this,
                                        oDeviceInfo,
                                        this.PRO_oInputStatus,
                                        this.PRO_oOutputStatus,
                                        iProtocol,
                                        iEncoding
                                        ).Run));
                                deviceCreator.Name = "creator:" + sName;
				// The thread is registered so it can be tracked. OMIOCreator.Run removes it in its
				// finally block.
				OMMisc.OMaddToProcGroup(deviceCreator);
				deviceCreator.Start();
			}
			else
			{
				try
				{
					OMRendezvous oLock = new OMRendezvous();
					//get/init address for class
                                        OMResolver oRslvr = new OMResolver((oDeviceInfo != null) ? oDeviceInfo.OMgetEnvKey() : "system");
					OMAddress oAddr = oRslvr.OMresolveAddr(sPhysicalName);
                                        if (oDeviceInfo != null)
                                        {
                                                oDeviceInfo.PRO_iTimeOffSets = oRslvr.OMtimeOffsets();
                                                oDeviceInfo.PRO_dTimeOffSet = oRslvr.OMtimeOffset();
                                        }
                                        
                                        // we just grabbed the address and port for this device, so
                                        // now let's check to see if we were given an address rather than
                                        // the name of the device for which we are to make the connection
					if (oAddr == null)
					{
						throw OMErrors.OMcreate(0x07, this, "OMIOClientDevice");
					}
					
					System.String sMachine;
					// An explicit numeric address is preferred when there is one. Otherwise the
					// host name is used.
					if (oAddr.OMgetAddress() == null)
					{
						sMachine = oAddr.OMgetHost();
					}
					else
					{
						sMachine = oAddr.OMgetAddress();
					}
					
					System.String sProxyMachine;
					int iProxyPort;
					OMAddress oProxyAddr;
					
					if (sProxyAddr != null)
					{
						oProxyAddr = oRslvr.OMresolveAddr(sProxyAddr);
						if (oProxyAddr == null)
						{
							throw OMErrors.OMcreate(0x07, this, "OMIOClientDevice");
						}
						
						if (oProxyAddr.OMgetAddress() == null)
						{
							sProxyMachine = oProxyAddr.OMgetHost();
							iProxyPort = oProxyAddr.OMgetPort();
						}
						else
						{
							sProxyMachine = oProxyAddr.OMgetAddress();
							iProxyPort = oProxyAddr.OMgetPort();
						}
					}
					else
					{
						sProxyMachine = null;
						// A null proxy machine with port 0 means a direct connection. The TNL
						// stream takes no proxy at all.
						iProxyPort = 0;
					}
					
					if (oDeviceInfo != null)
					{
						oDeviceInfo.OMsetState(OMIODeviceInfo.IO_IDLE);
					}
					//--------------------------------------------------
					// get transport mechanism for incoming transmissions.
					//--------------------------------------------------
					if (iProtocol == OMConstants.IO_PROT_NORMAL)
					{
						this.PRO_oClientStream = new OMClientStream(sMachine, oAddr.OMgetPort(), sProxyMachine, iProxyPort, sName, oAddr.OMgetName(), OMConstants.ALL_STREAM_ACCESS, iEncoding);
					}
					else if (iProtocol == OMConstants.IO_PROT_TNL)
					{
						this.PRO_oClientStream = new OMTnlClientStream(sMachine, oAddr.OMgetPort(), sName, oAddr.OMgetName(), OMConstants.ALL_STREAM_ACCESS);
					}
					
					//create output device first
					this.PRO_oOutputDevice = new OMOutputDevice(sName, this.PRO_oOutputStatus, (OMStream) this.PRO_oClientStream, (OMNotifier) this, (OMDeviceInfo) oDeviceInfo, oLock, true);
					
					this.PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, this.PRO_oInputStatus, (OMStream) this.PRO_oClientStream, (OMNotifier) this, (OMDeviceInfo) oDeviceInfo, oLock, true, true);
 
					OMopenIO(oDeviceInfo, oFinishOpen, oLock, oContext);
				}
				catch (OMException oEx)
				{
					// On failure the device is marked suspended and torn down. The original
					// exception is then rethrown with context attached.
					if (oDeviceInfo != null)
					{
						oDeviceInfo.OMsetState(OMIODeviceInfo.IO_SUISPENDED);
					}
					//clean up
					extinguish();
                                        throw OMErrors.OMappend(oEx, 0x03EC, this, "initIOClientDevice");
				}
			}
		}
		/// <summary>
		/// Queues a destroy request. A failure to queue is ignored so that teardown keeps going.
		/// </summary>
		protected internal override void  triggerRelease()
		{
			try
			{		
			    OMqueueMessage(OMMisc.OMcreateDestroyRequest());
			}
			catch (OMException oEx)
			{
			}
		}
		/// <summary>
		/// Best-effort teardown. Every step is guarded on its own so that one failure does not skip
		/// the later steps. The devices are closed only while they are flagged as up, and the
		/// stream is closed last and then cleared.
		/// </summary>
		protected internal virtual void  extinguish()
		{
			try
			{
				// In case we're closing due to an inappropriate closing...
				triggerRelease();
			}
			catch (System.Exception t)
			{
			}
			
			try
			{
				if ((this.PRO_oInputDevice != null) && (this.PRO_bDvsUp == true))
				{
					this.PRO_oInputDevice.OMclose();
				}
			}
			catch (System.Exception t)
			{
			}
			
			try
			{
				if ((this.PRO_oOutputDevice != null) && (this.PRO_bDvsUp == true))
				{
					this.PRO_oOutputDevice.OMclose();
				}
			}
			catch (System.Exception t)
			{
			}
			
			try
			{
				if (this.PRO_oClientStream != null)
				{
					this.PRO_oClientStream.OMcloseStream();
					this.PRO_oClientStream = null;
				}
			}
			catch (System.Exception t)
			{
			}
		}
	}
}
