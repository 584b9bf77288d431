using System;
using System.Threading;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Throws on every message it is handed, to test how a failing stream callback is handled.
  /// </summary>
  public class null_pointer_callback : OMStdStreamCB
  {
    public null_pointer_callback ()
    {
    } //null_pointer_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      Console.Out.WriteLine(Thread.CurrentThread + "  throwing null pointer exception");
      throw new NullReferenceException();
    } //OMcall
  } //null_pointer_callback

} //com.prideren.omne.callbacks
