/*
 * Timer callback that forces a full garbage collection on each tick, whatever the device or
 * context.
 */
using System;
using System.Diagnostics;

namespace com.prideren.omne.callbacks
{
  public class call_collector_callback : OMStdTimerCB
  {
    public call_collector_callback ()
    {
    } //call_collector_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      Process.GetCurrentProcess();
      GC.Collect();
    } //OMcall
  } //call_collector_callback

} //com.prideren.omne.callbacks
