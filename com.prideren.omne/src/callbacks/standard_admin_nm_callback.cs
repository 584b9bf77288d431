using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// NM form of standard_admin_callback: runs the page named in field 0 of each message and sends
  /// the replies back on the same device.
  /// </summary>
  public class standard_admin_nm_callback : OMStdNmCB
  {
    public standard_admin_nm_callback ()
    {
    } //standard_admin_nm_callback

    public override void OMcall (String sDeviceName, OMNM oReadNm, object oContext)
    {
      OMMessage oWriteMsg = new OMMessage();
      bool bNext = oReadNm.OMfirst();
      while (bNext)
      {
        standard_admin_callback.runRequest(PRO_oVerse, OMgetPageEnc(), sDeviceName, oReadNm,
                                           oWriteMsg);
        bNext = oReadNm.OMnext();
      }
      if (oWriteMsg.OMgetMsgLen() > 0)
      {
        PRO_oVerse.OMsendMessage(sDeviceName, oWriteMsg);
      }
    } //OMcall
  } //standard_admin_nm_callback

} //com.prideren.omne.callbacks
