using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Open/close callback that logs the state of the device and its open and close counts.
  /// </summary>
  public class status_callback : OMStdOpenCloseCB
  {
    public status_callback ()
    {
    } //status_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      OMDeviceInfo oDvInfo = PRO_oVerse.OMgetDeviceInState(sDeviceName, OMStatus.DEVICE_STATE_ANY,
                                                           OMDeviceInfo.ANY_DEVICE, false);
      if (oDvInfo == null)
      {
        OMMisc.OMlog("Device " + sDeviceName + " is not known.");
        return;
      }
      OMMisc.OMlog("Device " + sDeviceName + " is in state " + oDvInfo.OMgetState() +
                   ", opened " + oDvInfo.OMgetOpenCount() + " and closed " +
                   oDvInfo.OMgetCloseCount() + " times.");
    } //OMcall
  } //status_callback

} //com.prideren.omne.callbacks
