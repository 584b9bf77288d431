/*
 * Timer callback that prints a tick message for three calls and throws NullReferenceException on
 * the fourth, then starts over, so every fourth tick fails.
 */
using System;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;

namespace com.prideren.omne.callbacks
{
  public class exception_timer_callback : OMStdTimerCB
  {
    private int PRI_iCount;

    public exception_timer_callback ()
    {
      PRI_iCount = 0;
    } //exception_timer_callback(Void)

    public override void OMcall (String sDeviceName, object oContext)
    {
      // PRI_iCount runs from 0 to 3. The throw branch resets it first, so the cycle repeats.
      if (PRI_iCount < 3)
      {
        Console.Out.WriteLine("Device " + sDeviceName + " ticking...");
        PRI_iCount++;
      }
      else
      {
        PRI_iCount = 0;
        Console.Out.WriteLine("Device " + sDeviceName + " throwing null pointer exception...");
        throw new NullReferenceException();
      }
    } //OMcall
  } //exception_timer_callback

} //com.prideren.omne.callbacks
