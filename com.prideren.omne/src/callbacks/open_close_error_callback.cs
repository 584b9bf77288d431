using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Open/close callback that always fails, to test how a failing open or close is handled.
  /// </summary>
  public class open_close_error_callback : OMStdOpenCloseCB
  {
    public open_close_error_callback ()
    {
    } //open_close_error_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      Console.Out.WriteLine(" open/close callback for device " + sDeviceName + " throwing an error...");
      throw OMErrors.OMcreate(1009, this, "OMcall");
    } //OMcall
  } //open_close_error_callback

} //com.prideren.omne.callbacks
