using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Open/close callback that tells, on the console and in the log, each time it is called.
  /// </summary>
  public class tell_tale_callback : OMStdOpenCloseCB
  {
    public tell_tale_callback ()
    {
    } //tell_tale_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      String sMsg = " open/close callback called for device " + sDeviceName + ".";
      Console.Out.WriteLine(sMsg);
      OMMisc.OMlog(sMsg);
    } //OMcall
  } //tell_tale_callback

} //com.prideren.omne.callbacks
