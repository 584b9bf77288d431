using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Stream callback of every admin connection: each message whose field 0 names a page is run
  /// through the device's page encyclopaedia and the replies (or the error text) are sent back on
  /// the same device. Messages without field 0 (replies from the peer) are ignored.
  /// </summary>
  public class standard_admin_callback : OMStdStreamCB
  {
    public standard_admin_callback ()
    {
    } //standard_admin_callback

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      OMMessage oWriteMsg = new OMMessage();
      OMNM oNm = new OMNM(oReadMsg);
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        runRequest(PRO_oVerse, OMgetPageEnc(), sDeviceName, oNm, oWriteMsg);
        bNext = oNm.OMnext();
      }
      if (oWriteMsg.OMgetMsgLen() > 0)
      {
        PRO_oVerse.OMsendMessage(sDeviceName, oWriteMsg);
      }
    } //OMcall

    /// <summary>
    /// Runs the page named in field 0 of one request, appending its header and replies, or the
    /// error text when it fails, to oWriteMsg.
    /// </summary>
    internal static void runRequest (OMNEVerse oVerse, OMPageEnc oEnc, String sDeviceName,
                                     OMNM oNm, OMMessage oWriteMsg)
    {
      if (oNm.OMgetFieldCount(0) == 0)
      {
        return;
      }
      String sPage = oNm.OMgetDataString(0, 0);
      addTextHeader(sPage, oNm, oWriteMsg, "english", oVerse.OMgetAdminName());
      try
      {
        if (oEnc == null)
        {
          throw OMErrors.OMcreate(11, "standard_admin_callback", "OMcall");
        }
        oEnc.OMrunPage(sDeviceName, sPage, oNm, oWriteMsg, "english");
      }
      catch (OMException oE)
      {
        OMNM oErrNm = new OMNM();
        oErrNm.OMaddData(OMFieldIds.MNM_TEXT, oE.OMgetErrorText() + "\n");
        oWriteMsg.OMappendMsg(oErrNm.OMwriteMsg());
      }
    } //runRequest

    /// <summary>
    /// Appends the standard text header for the request to the reply (english only).
    /// </summary>
    public static void addTextHeader (String sPage, OMNM oReadNm, OMMessage oWriteMsg,
                                      String sLang, String sAdmin)
    {
      if (sLang.CompareTo("english") != 0)
      {
        return;
      }
      OMNM oHdrNm = new OMNM();
      oHdrNm.OMaddData(OMFieldIds.MNM_TEXT, OMPage.addTextHeader(sPage, sAdmin));
      oWriteMsg.OMappendMsg(oHdrNm.OMwriteMsg());
    } //addTextHeader
  } //standard_admin_callback

} //com.prideren.omne.callbacks
