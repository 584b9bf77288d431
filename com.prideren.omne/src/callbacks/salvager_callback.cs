using System;
using System.Threading;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Timer callback of the recovery timers the reaper sets up: each tick tries to reopen the
  /// timer's related client and, once it is open, enables it and removes the timer.
  /// </summary>
  public class salvager_callback : OMStdTimerCB
  {
    public salvager_callback ()
    {
    } //salvager_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      OMDeviceInfo oTimer = PRO_oVerse.OMgetDeviceInState(sDeviceName, OMStatus.DEVICE_STATE_ANY,
                                                          OMDeviceInfo.TIMER_DEVICE, false);
      if (oTimer == null || OMPage.empty(oTimer.OMgetRelatedDevice()))
      {
        return;
      }
      String sClient = oTimer.OMgetRelatedDevice();
      OMIODeviceInfo oClient = (OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(sClient,
                                                                              OMStatus.DEVICE_STATE_ANY,
                                                                              OMDeviceInfo.IO_DEVICE,
                                                                              false);
      if (oClient != null && oClient.OMgetState() != OMStatus.DEVICE_OPEN)
      {
        try
        {
          if (oClient is OMSslDeviceInfo)
          {
            PRO_oVerse.OMopenSslClient(sClient);
          }
          else
          {
            PRO_oVerse.OMopenClient(sClient);
          }
        }
        catch (OMException oE)
        {
          OMMisc.OMlog("Recovery of " + sClient + " failed: " + oE.OMgetErrorText());
          return;
        }
        if (oClient.OMgetInputRcvry())
        {
          PRO_oVerse.OMenableInput(sClient);
        }
        if (oClient.OMgetOutputRcvry())
        {
          PRO_oVerse.OMenableOutput(sClient);
        }
        OMMisc.OMlog("Device " + sClient + " has been recovered.");
      }
      // the timer cannot be closed from its own thread
      new Thread(new ThreadStart(delegate()
      {
        try
        {
          PRO_oVerse.OMdisableTimer(sDeviceName);
          PRO_oVerse.OMcloseTimer(sDeviceName);
          PRO_oVerse.OMremoveTimer(sDeviceName);
        }
        catch (OMException)
        {
        }
      })).Start();
    } //OMcall
  } //salvager_callback

} //com.prideren.omne.callbacks
