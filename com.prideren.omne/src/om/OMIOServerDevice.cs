/*
 * Builds a server-side I/O device that pairs an input device and an output device over one server
 * stream and opens them together. The initializer stores the stream first, creates both devices
 * sharing a single rendezvous, and then opens the I/O with that same rendezvous. If opening fails,
 * everything created so far is torn down before the error propagates. A release by the controller
 * is handled by queuing a destroy request, while extinguish closes each part independently.
 */
using System;
using System.Threading;

namespace com.prideren.omne.om
{
	
	public class OMIOServerDevice:OMIODevice
	{
		protected internal OMServerStream PRO_oServerStream;
				
		/// <summary>
		/// Passes the name twice and the fixed value 3 to the base device, then does all setup in
		/// the initializer.
		/// </summary>
		protected internal OMIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController, OMIODeviceInfo oDeviceInfo, ThreadPriority iPriority):base(3, sName, sName, oCallback, oController, oContext)
		{
			initIOServerDevice(sName, oServer, oCallback, oFinishOpen, oContext, oDeviceInfo, iPriority);
		}
		
		/// <summary>
		/// Same as the first constructor, but with no device info and the server thread priority
		/// from OMTags.
		/// </summary>
		protected internal OMIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMNotifier oController):base(3, sName, sName, oCallback, oController, oContext)
		{
			initIOServerDevice(sName, oServer, oCallback, oFinishOpen, oContext, null, OMTags.SERVER_PRIORITY);
		}

		protected internal virtual void  initIOServerDevice(System.String sName, OMServerStream oServer, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, System.Object oContext, OMIODeviceInfo oDeviceInfo, ThreadPriority iPriority)
		{
			if (oServer == null)
				throw OMErrors.OMcreate(11, this, "OMIOServerDevice");
			
			try
			{
				OMRendezvous oRvd = new OMRendezvous();
				
				// The stream is stored before the devices are built so that extinguish can close
				// it if construction or opening fails.
				PRO_oServerStream = oServer;
                PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oServerStream, null, oDeviceInfo, oRvd, iPriority, true);
                PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oServerStream, this, oDeviceInfo, oRvd, iPriority, true, true);
                OMopenIO(oDeviceInfo, oFinishOpen, oRvd, oContext);
				
			}
			catch (OMException e)
			{
				// On failure the device info, when given, is set to state 2 and the partial
				// devices are closed before rethrowing with code 1004 appended.
				if (oDeviceInfo != null)
					oDeviceInfo.OMsetState(2);
				extinguish();
                throw OMErrors.OMappend(e, 1004, this, "OMIOServerDevice");
			}
		}
		
		//	This method defines the expected behaviour when the device need to
		//	be destroyed by the controller.
		// A destroy request has to be queued.
		protected internal override void  triggerRelease()
		{
			try
			{
                // A failure to queue is swallowed, so a release request never throws to the
                // controller.
                OMqueueMessage(OMMisc.OMcreateDestroyRequest());
			}
			catch (OMException)
			{
			}
		}
		
		//	This method *extinguishes* all the I/Os in the device.
		protected internal virtual void  extinguish()
		{
			/*
			*	Close all the I/Os devices.
			*/
			try
			{
				// Each close is guarded separately, so a failure in one still lets the others run.
				if (PRO_oInputDevice != null)
					PRO_oInputDevice.OMclose();
			}
			catch (System.Exception)
			{
			}
			
			try
			{
				if (PRO_oOutputDevice != null)
					PRO_oOutputDevice.OMclose();
			}
			catch (System.Exception)
			{
			}
			
			try
			{
				if (PRO_oServerStream != null)
				{
					PRO_oServerStream.OMcloseStream();
					// Cleared so a repeated extinguish does not close the stream again.
					PRO_oServerStream = null;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
