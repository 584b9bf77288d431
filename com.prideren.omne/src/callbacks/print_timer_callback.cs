using System;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Prints a line on each timer tick.
  /// </summary>
  public class print_timer_callback : OMStdTimerCB
  {
    public print_timer_callback ()
    {
    } //print_timer_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      Console.Out.WriteLine("Device " + sDeviceName + " ticking at " + DateTime.Now + "...");
    } //OMcall
  } //print_timer_callback

} //com.prideren.omne.callbacks
