using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Parses the messages read from the stream and sends each one to the device named in its
  /// MNM_DEVICE_NAME field, or to the device's related device when it names none.
  /// </summary>
  public class parse_and_redirect_callback : OMStdStreamCB
  {
    public parse_and_redirect_callback ()
    {
    } //parse_and_redirect_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      String sTarget;
      OMNM oNm = new OMNM(oReadMsg);
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        sTarget = OMPage.getOptParam(oNm, OMFieldIds.MNM_DEVICE_NAME);
        if (sTarget.Length == 0)
        {
          sTarget = redirect_stream_callback.getRelatedDevice(PRO_oVerse, sDeviceName, this);
        }
        PRO_oVerse.OMsendMessage(sTarget, oNm.OMwriteMsg());
        bNext = oNm.OMnext();
      }
    } //OMcall
  } //parse_and_redirect_callback

} //com.prideren.omne.callbacks
