/*
 * Open/close callback that holds up a device's open or close for a set time. It reports the start
 * and end of the wait on both the console and the log.
 */
using System;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.callbacks
{
  public class delay_callback : OMStdOpenCloseCB
  {
    public delay_callback ()
    {
    } //delay_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      double dDelay;
      // Seconds come from OMNE_DELAY, or 30 when it is unset or empty; e.g. "0.5" pauses 500 ms.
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
      sMsg = " open/close callback for device " + sDeviceName + " delaying for  " + dDelay + " seconds...";
      Console.Out.WriteLine(sMsg);
      OMMisc.OMlog(sMsg);
      OMMisc.OMpause((long)(dDelay * 1000));
      sMsg = " open/close callback for device " + sDeviceName + " finished.";
      Console.Out.WriteLine(sMsg);
      OMMisc.OMlog(sMsg);
    } //OMcall
  } //delay_callback

} //com.prideren.omne.callbacks
