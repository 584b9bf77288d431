using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Stream callback that reads and ignores every message (the servers of a broadcast connector
  /// only send).
  /// </summary>
  public class silent_stream_callback : OMStdStreamCB
  {
    public silent_stream_callback ()
    {
    } //silent_stream_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
    } //OMcall
  } //silent_stream_callback

} //com.prideren.omne.callbacks
