using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Puts every message read from the stream, unchanged, on the queue of the device's related
  /// device.
  /// </summary>
  public class redirect_queue_callback : OMStdStreamCB
  {
    public redirect_queue_callback ()
    {
    } //redirect_queue_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      PRO_oVerse.OMaddToQueue(redirect_stream_callback.getRelatedDevice(PRO_oVerse, sDeviceName, this),
                              oReadMsg);
    } //OMcall
  } //redirect_queue_callback

} //com.prideren.omne.callbacks
