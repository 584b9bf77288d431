using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Timer callback of the verse's log timer: writes a heartbeat line to the log with the uptime
  /// and the number of devices and encyclopaedias.
  /// </summary>
  public class log_timer_callback : OMStdTimerCB
  {
    public log_timer_callback ()
    {
    } //log_timer_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      long lSecs = (long)(DateTime.Now - PRO_oVerse.OMgetStartTime()).TotalSeconds;
      OMMisc.OMlog(PRO_oVerse.OMgetUniqueName() + " up " + OMMisc.OMelapsed(lSecs) + ", " +
                   PRO_oVerse.OMgetDeviceCount() + " devices, " +
                   PRO_oVerse.OMgetEncCount() + " encyclopaedias.");
    } //OMcall
  } //log_timer_callback

} //com.prideren.omne.callbacks
