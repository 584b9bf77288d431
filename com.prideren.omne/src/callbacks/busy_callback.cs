/*
 * Timer callback that blocks its caller for a configurable time on each tick, printing a line
 * before and after the pause.
 */
using System;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMNM = com.prideren.omne.om.OMNM;
using OMServerStream = com.prideren.omne.om.OMServerStream;

namespace com.prideren.omne.callbacks
{
  public class busy_callback : OMStdTimerCB
  {
    public busy_callback ()
    {
    } //busy_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      double dDelay;
      // OMNE_DELAY gives the pause in seconds. Unset or empty means 30, and text that Double.Parse
      // can't read throws here.
      String sEnv = OMMisc.OMgetEnv("OMNE_DELAY");
      if (sEnv == null || sEnv.Length == 0)
      {
        dDelay = 30.0;
      }
      else
      {
        dDelay = Double.Parse(sEnv);
      }
      String sMsg;
      sMsg = " busy callback for device " + sDeviceName + " pausing for  " + dDelay + " seconds...";
      Console.Out.WriteLine(sMsg);
      // Seconds become whole milliseconds by truncation, e.g. 2.5 gives 2500 and 0.0015 gives 1.
      OMMisc.OMpause((long)(dDelay * 1000));
      sMsg = " busy callback for device " + sDeviceName + " finished service iteration.";
      Console.Out.WriteLine(sMsg);
    } //OMcall
  } //busy_callback

} //com.prideren.omne.callbacks
