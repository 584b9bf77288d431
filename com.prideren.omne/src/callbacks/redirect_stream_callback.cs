using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Sends every message read from the stream, unchanged, to the device's related device.
  /// </summary>
  public class redirect_stream_callback : OMStdStreamCB
  {
    public redirect_stream_callback ()
    {
    } //redirect_stream_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      PRO_oVerse.OMsendMessage(getRelatedDevice(PRO_oVerse, sDeviceName, this), oReadMsg);
    } //OMcall

    /// <summary>
    /// Returns the related device of the named device; error 7 when there is none.
    /// </summary>
    internal static String getRelatedDevice (OMNEVerse oVerse, String sDeviceName, object oSrc)
    {
      OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDeviceName, OMStatus.DEVICE_STATE_ANY,
                                                       OMDeviceInfo.ANY_DEVICE, false);
      if (oDvInfo == null || OMPage.empty(oDvInfo.OMgetRelatedDevice()))
      {
        throw OMErrors.OMcreate(7, oSrc, "OMcall");
      }
      return oDvInfo.OMgetRelatedDevice();
    } //getRelatedDevice
  } //redirect_stream_callback

} //com.prideren.omne.callbacks
