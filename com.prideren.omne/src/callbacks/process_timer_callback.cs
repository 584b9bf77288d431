using System;
using System.Threading;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Timer callback of the verse's process timer: drops from the process group the threads that
  /// have ended without removing themselves.
  /// </summary>
  public class process_timer_callback : OMStdTimerCB
  {
    public process_timer_callback ()
    {
    } //process_timer_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      foreach (Thread oThread in OMMisc.OMgetProcGroup())
      {
        if (oThread == null || !oThread.IsAlive)
        {
          OMMisc.OMremoveFromProcGroup(oThread);
        }
      }
    } //OMcall
  } //process_timer_callback

} //com.prideren.omne.callbacks
