/*
 * Drives reconnection of a broken channel from a recovery timer. The first tick after a break
 * resets the channel's current-transport state, counts the break, notifies connection handlers and
 * sets the timer to the initial recovery frequency. Each later tick moves round-robin through the
 * channel's physical devices and tries to open the next one. Recovery stops and the timer is
 * extinguished once a transport is found open, when the channel is marked for extinction, or when
 * recovery has been cancelled or abandoned. The channel lock is always released in the finally
 * block, including on every early return.
 */
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
       {

	 public class omnechannel_salvager_callback : OMStdTimerCB 
	 {
	     /// <summary>
	     /// True when the next tick must begin a new recovery cycle rather than try another device.
	     /// </summary>
	     private bool PRI_bInit;
	     /// <summary>
	     /// True until the device list has been walked once; the switch to the regular recovery
	     /// frequency happens only at the end of that first walk.
	     /// </summary>
	     private bool PRI_bFirstPass;
	     /// <summary>
	     /// Open count seen when the current cycle began, used to detect that the channel was
	     /// reopened since then.
	     /// </summary>
	     private long PRI_lLastTpCount;
	     
	     public omnechannel_salvager_callback()
	    {
		  PRI_bInit          = true;
		  PRI_bFirstPass     = true;
	    }
	    
	     public override void OMcall(string sDeviceName, 
					    object oContext)
	    {	 string   sTransport;
	         int      iDv;
		 
	 	OmneChannel oChannel = (OmneChannel)oContext;
		// If the lock cannot be taken at once, this tick does nothing.
		if (! oChannel.getLock(false))
		{
		   return;
		}
		try
		{
		OMDeviceInfo oBase, oChannelInfo;
		     lock(oChannel) {
			oBase         = PRO_oVerse.OMgetDeviceInState(sDeviceName,
							   8,
							   (int)OMdeviceType.OMDEV_BASE_BIT,
							   false);
			oChannelInfo  = PRO_oVerse.OMgetDeviceInState(oBase.OMgetRelatedDevice(),
							   8,
							   (int)OMdeviceType.OMDEV_CHANNEL_INFO_BIT,
							   false);
			// Without channel info there is nothing to recover; the finally block still releases
			// the lock.
			if (oChannelInfo == null)
			{
			   return;
			}
			if (PRI_bInit)
			{
			   PRI_lLastTpCount  = oChannel.PRO_lTpOpenCount;
			}
			/*
			** we don't want things to get confused if 
			** the channel is opened and closed by the
			** application.
			*/
			if (oChannel.PRO_lTpOpenCount > PRI_lLastTpCount)
			{
			   // An open count above the saved one means the channel reopened after this cycle
			   // began, so the cycle restarts from a clean first pass.
			   PRI_bInit       = true;
			   PRI_bFirstPass  = true;
			   PRI_lLastTpCount= oChannel.PRO_lTpOpenCount;
			}

		        /*
		        ** is this channel slated for extinction?
		        */
		        if (oChannel.PRO_bExtinguish) {
			   oChannel.extinguishRcvryTimer(sDeviceName);
			   return;  // all wrapped up
		        }

		        // This count rises on every tick that gets this far, including the cleanup tick.
		        oChannel.PRO_iRecoverAttempts++;
		        if (PRI_bInit)  // clean up a broken connection and start recovery
		        {
			   //---------------------
			   //  general clean up
			   //---------------------
			   oChannel.PRO_iCurDv      	= 0;
			   // Because the device index was just reset to 0, the cleanup tick itself tries the
			   // first physical device.
			   oChannel.PRO_sCurTransport	= null;
			   oChannel.PRO_sCurPhysDv	= null;
			   oChannel.PRO_bInRecovery 	= true;
			   oChannel.PRO_sRecoveryTimer 	= sDeviceName;
			   oChannel.PRO_bSuspended 	= false;
			   PRI_bInit                    = false;
			   oChannel.PRO_lTpBreakCount++;

			   /*
			   ** notify any registered connection event handlers
			   */
			   if(!oChannel.cleaned()) {
			      //-------------------------
			      // trace 
			      //-------------------------
			      if (OMMisc.OMisEnvYes("MML_TRACE_CHANNEL_EVENT")) {
				 OMMisc.OMtrace("connection broken on " + oChannel.PRO_sChannel);
			      }
			      oChannel.notifyCaller(oChannelInfo.OMgetDeviceName(),
                                         (int)OMChannelEventOrigin.TIMER_SALVAGER,
                                         (int)OMChannelEvent.CONNECT_BROKEN);
			   }

			   /*
			   ** reset recovery timer if necessary
			   */
			   if (! oChannel.PRO_bInRecovery) {
			      // The in-recovery flag is checked again after the handlers have run; if it is
			      // false by then, the timer frequency is left unchanged.
			      return;
			   }
			   resetFreq((OMTimerDeviceInfo)oBase, 
			             oChannel.PRO_lInitRecoverFreq, 
			             oChannel.PRO_oVerse);
		        }     
			else  // doing an actual recovery
			{
			   /*
			   **	perhaps someone canceled the 
			   **	recovery process?
			   */
			   if (oChannel.PRO_sRecoveryTimer == null)
			   {
				 oChannel.extinguishRcvryTimer(sDeviceName);
				 return;
			   } 
			   else if (! oChannel.PRO_bInRecovery)
			   {
			      oChannel.extinguishRcvryTimer(sDeviceName);
			      OMMisc.OMlog("Recovery of " + 
					    oChannel.PRO_sChannel + " has been abandoned.");
			      return;
			   }
			   if (oChannel.PRO_oPhysDvList.Count == 0)
			   {
			      return;
			   }
			   // Round-robin: with three devices the index goes 0, 1, 2, 0, and the empty-list
			   // check above prevents a modulo by zero.
			   oChannel.PRO_iCurDv++;
			   oChannel.PRO_iCurDv %= (oChannel.PRO_oPhysDvList.Count);
			}
			iDv = oChannel.PRO_iCurDv;
			sTransport = oChannel.getTransport(iDv);
			//---------------------
			//  is transport 
			//  already open?? 
			//---------------------
			if (isOpen(sTransport))	// yes
			{
			   // This transport is already open by some other path, so recovery only records it
			   // and ends.
			   oChannel.extinguishRcvryTimer(sDeviceName);
			   oChannel.PRO_sCurTransport = sTransport;
			   oChannel.PRO_sCurPhysDv     = oChannel.getPhysicalDevice(iDv);
			   oChannel.PRO_iCurDv         = iDv;
			   OMMisc.OMlog("The recovery of " 
					  + oChannel.PRO_sChannel 
					  + " has been satisfied by the opening of "
					  + sTransport + ".");
			   return;	
			}
			// Reaching the last device ends the first walk; from then on, ticks use the regular
			// recovery frequency instead of the initial one.
			if (iDv == (oChannel.PRO_oPhysDvList.Count - 1))
			{
			   if (PRI_bFirstPass)
			   {
			      resetFreq((OMTimerDeviceInfo)oBase, 
					oChannel.PRO_lRecoverFreq, 
					oChannel.PRO_oVerse);
			   }
			   PRI_bFirstPass = false;
			}
			if (oChannel.inRecoverTrace())
			{
     			   OMMisc.OMlog("Attempting to recover " 
				     + oChannel.PRO_sChannel + " by opening "
				     + sTransport + " (recovery attempt " 
				     + oChannel.PRO_iRecoverAttempts.ToString() + ").");
			}
			try {
			   // An exception from open ends this tick, and the next tick moves on to the next
			   // device.
			   oChannel.open(false);
			} catch (System.Exception)
			{
			   return;
			}
			// Success is judged by the transport's device state, not by open returning normally.
			if (isOpen(sTransport))
			{
			   oChannel.extinguishRcvryTimer(sDeviceName);
			   oChannel.PRO_sCurTransport = sTransport;
			   oChannel.PRO_sCurPhysDv     = oChannel.getPhysicalDevice(iDv);
			   oChannel.PRO_iCurDv         = iDv;
			   OMMisc.OMlog("The recovery of " 
					  + oChannel.PRO_sChannel 
					  + " has been satisfied by the opening of "
					  + sTransport + ".");
			}			
			return;
		}
		}
		finally
		{
		    oChannel.putLock();
		}
	    }
       /*
       ** change the frequency of a timer device and then
       ** take steps to make sure the clock ticks accordingly
       */
       private void resetFreq(OMTimerDeviceInfo oTimerInfo, long lFreq, 
			      OMNEVerse oVerse)
       {
	     // The stored frequency is always updated; the running timer device is told as well unless
	     // the timer is in state 2 or has no device object.
	     oTimerInfo.OMsetFrequency(lFreq);
	     if (oTimerInfo.OMgetState() != 2) {
		OMTimerDevice oTimerDv;
		if((oTimerDv = 
		          (OMTimerDevice)oTimerInfo.OMgetDevice()) != null) {
		   oTimerDv.OMsetTimerFreq(lFreq);
		}
	     }
       }
       /*
       ** is the given device open?
       */
       private bool isOpen(string sDevice)
       {
	       // A transport counts as open when a channel-info device for it is found in state 5.
	       if (PRO_oVerse.OMgetDeviceInState(sDevice,
						5,
						(int)OMdeviceType.OMDEV_CHANNEL_INFO_BIT,
						false) == null)
	       {
		  return false;
	       }
	       return true;
       }       
    }
}
