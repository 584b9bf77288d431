/*
 * Resolves the device's physical name, and an optional proxy name, to addresses on its own thread,
 * then builds the client stream and the output and input devices. Both devices share one
 * rendezvous lock. It hands them to the owning OMIOClientDevice and opens it. OMIOClientDevice
 * starts Run on a new thread, after adding that thread to the process group, when asked to block.
 * Run's finally removes the thread from the group. Errors are not rethrown: an OMException marks
 * the device info suspended and extinguishes the stream, and other listed exceptions are only
 * logged.
 */
using System;

namespace com.prideren.omne.om
{
	internal class OMIOCreator : OMPrimal
	{
		//resources
		private OMClientStream PRI_oClientStream;
		/// <summary>
		/// The device being built; Run installs the stream and both devices on it through its
		/// setters before calling OMopenIO on it.
		/// </summary>
		private OMIOClientDevice PRI_oIOClientDevice;
		private OMInputDevice PRI_oInputDevice;
		private OMOutputDevice PRI_oOutputDevice;
		private OMResolver PRI_oResolver;
		private OMAddress PRI_oAddr;
		private OMAddress PRI_oProxyAddr;
		private System.String PRI_sName;
		private System.String PRI_sPhysicalName;
		private System.String PRI_sProxyAddr;
		private System.String PRI_sMachine;
		private System.String PRI_sProxyMachine;
		private OMStreamCallback PRI_oCallback;
		private OMOpenCloseCallback PRI_oFinishOpen;
		private System.Object PRI_oContext;
		private OMNotifier PRI_oController;
		private OMIODeviceInfo PRI_oDeviceInfo;
		private OMStatus PRI_oInputStatus;
		private OMStatus PRI_oOutputStatus;
		/// <summary>
		/// The lock is created fresh per creator and is passed to both devices and to OMopenIO, so
		/// all three work against the same rendezvous.
		/// </summary>
		private OMRendezvous PRI_oLock;
		private int PRI_iProtocol;
		/// <summary>
		/// Fixed to OMConstants.ALL_STREAM_ACCESS in the constructor and passed to whichever stream
		/// type is built.
		/// </summary>
		private int PRI_iAuthRule;
		private int PRI_iProxyPort;
		private int PRI_iEncoding;
		
		
		public OMIOCreator(OMIOClientDevice oIOClientDevice, System.String sName, System.String sPhysicalName, System.String sProxyAddr, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, OMStatus oInputStatus, OMStatus oOutputStatus, int iProtocol, int iEncoding):base()
                        //throws OMException
		{
			PRI_oIOClientDevice = oIOClientDevice;
			PRI_sName = sName;
			PRI_sPhysicalName = sPhysicalName;
			PRI_sProxyAddr = sProxyAddr;
			PRI_oCallback = oCallback;
			PRI_oFinishOpen = oFinishOpen;
			PRI_oContext = oContext;
			PRI_oController = oController;
			PRI_oDeviceInfo = oDeviceInfo;
			PRI_oInputStatus = oInputStatus;
			PRI_oOutputStatus = oOutputStatus;
			
			PRI_oLock = new OMRendezvous();
			PRI_iProtocol = iProtocol;
			PRI_sMachine = null;
			PRI_iAuthRule = OMConstants.ALL_STREAM_ACCESS;
                        PRI_iEncoding = iEncoding;
		}
		
		public void  Run()
		{
			try
			{
				// The resolver is keyed by the device info's environment key.
				PRI_oResolver = new OMResolver(PRI_oDeviceInfo.OMgetEnvKey());
				PRI_oAddr = PRI_oResolver.OMresolveAddr(PRI_sPhysicalName);
				
				// we just grabbed the address and port for this device, so
				// now let's check to see if we were given an address rather than
				// the name of the device for which we are to make the connection
				if (PRI_oAddr == null)
				{
					throw OMErrors.OMcreate(0x07, this, "OMIOCreator");
				}
				// The resolved address is preferred; the host name is used only when the entry has
				// no address.
				if (PRI_oAddr.OMgetAddress() == null)
				{
					PRI_sMachine = PRI_oAddr.OMgetHost();
				}
				else
				{
					PRI_sMachine = PRI_oAddr.OMgetAddress();
				}
				// Without a proxy name the stream receives a null proxy machine and port 0.
				if (PRI_sProxyAddr != null)
				{
					PRI_oProxyAddr = PRI_oResolver.OMresolveAddr(PRI_sProxyAddr);
					if (PRI_oProxyAddr == null)
					{
						throw OMErrors.OMcreate(0x07, this, "OMIOCreator");
					}
					if (PRI_oProxyAddr.OMgetAddress() == null)
					{
						PRI_sProxyMachine = PRI_oProxyAddr.OMgetHost();
						PRI_iProxyPort = PRI_oProxyAddr.OMgetPort();
					}
					else
					{
						PRI_sProxyMachine = PRI_oProxyAddr.OMgetAddress();
						PRI_iProxyPort = PRI_oProxyAddr.OMgetPort();
					}
				}
				else
				{
					PRI_sProxyMachine = null;
					PRI_iProxyPort = 0;
				}
				
				if (PRI_oDeviceInfo != null)
				{
					PRI_oDeviceInfo.OMsetState(OMIODeviceInfo.IO_IDLE);
				}
				//----------------------------------------------
				// get transport mechanism for incoming transmissions.
				//----------------------------------------------
				if (PRI_iProtocol == OMConstants.IO_PROT_NORMAL)
				{
					// initIOClientDevice rejects protocol values other than IO_PROT_NORMAL and
					// IO_PROT_TNL before starting this thread.
					PRI_oClientStream = new OMClientStream(PRI_sMachine, PRI_oAddr.OMgetPort(), PRI_sProxyMachine, PRI_iProxyPort, PRI_sName, PRI_oAddr.OMgetName(), PRI_iAuthRule, PRI_iEncoding);
				}
				else if (PRI_iProtocol == OMConstants.IO_PROT_TNL)
				{
					PRI_oClientStream = new OMTnlClientStream(PRI_sMachine, PRI_oAddr.OMgetPort(), PRI_sName, PRI_oAddr.OMgetName(), PRI_iAuthRule);
				}
				
				//create output device first
				PRI_oOutputDevice = new OMOutputDevice(PRI_sName, PRI_oOutputStatus, (OMStream) PRI_oClientStream, PRI_oController, (OMDeviceInfo) PRI_oDeviceInfo, PRI_oLock, true);
				// The input device is created after the output device, on the same stream and
				// lock.
				PRI_oInputDevice = new OMInputDevice(PRI_sName, PRI_oCallback, PRI_oContext, PRI_oInputStatus, (OMStream) PRI_oClientStream, PRI_oController, (OMDeviceInfo) PRI_oDeviceInfo, PRI_oLock, true, true);
				// These setters run before OMopenIO so the device already holds its stream and
				// devices when it opens; setClientStream throws on a null stream, which lands in
				// the OMException handler.
				PRI_oIOClientDevice.setClientStream(PRI_oClientStream);
				PRI_oIOClientDevice.setInputDevice(PRI_oInputDevice);
				PRI_oIOClientDevice.setOutputDevice(PRI_oOutputDevice);
				PRI_oIOClientDevice.OMopenIO(PRI_oDeviceInfo, PRI_oFinishOpen, PRI_oLock, PRI_oContext);
			}
			catch (OMException e)
			{
				// The state goes to IO_SUISPENDED, and the stream is extinguished only if it was
				// created before the failure.
				if (PRI_oDeviceInfo != null)
				{
					PRI_oDeviceInfo.OMsetState(OMIODeviceInfo.IO_SUISPENDED);
				}
				if (PRI_oClientStream != null)
				{
					PRI_oClientStream.extinguish();
				}
				
				return ;
			}
			catch (System.SystemException oRte)
			{
				// Runtime failures are logged with the current thread but leave the device info
				// state unchanged.
				OMMisc.OMlog("" + this + "(" + System.Threading.Thread.CurrentThread + ") RuntimeException : " + oRte);
				
				return ;
			}
			catch (System.ApplicationException oError)
			{
				OMMisc.OMlog("" + this + "(" + System.Threading.Thread.CurrentThread + ") Error : " + oError);
				
				return ;
			}
			finally
			{
				// After finish, remove from list so threads can finish cleanly..
				OMMisc.OMremoveFromProcGroup(System.Threading.Thread.CurrentThread);
			}
		}
	}
}
