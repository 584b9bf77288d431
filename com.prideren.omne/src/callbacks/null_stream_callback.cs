using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Stream callback that drops every message it is handed.
  /// </summary>
  public class null_stream_callback : OMStdStreamCB
  {
    public null_stream_callback ()
    {
    } //null_stream_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
    } //OMcall
  } //null_stream_callback

} //com.prideren.omne.callbacks
