/*
 * Sends a device-info request to a device that has just finished opening. Then, if the verse holds
 * any aliases, it sends one more message that registers each of them. Each alias becomes its own
 * record, with field 0 holding "register" followed by the alias, and all the records are appended
 * into one message.
 */
using System;
using OMByteBuffer = com.prideren.omne.om.OMByteBuffer;
using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class admin_client_finish_open_callback : OMStdOpenCloseCB
  {
    public admin_client_finish_open_callback ()
    {
    } //admin_client_finish_open_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      OMNM oNM = new OMNM();
      OMMessage oMsg = new OMMessage();
      System.Collections.IEnumerator iElem = PRO_oVerse.OMgetAliases().GetEnumerator();
      PRO_oVerse.OMqueueMessage(sDeviceName, OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse, sDeviceName));
      if (PRO_oVerse.OMgetAliases().Count > 0)
      {
        while (iElem.MoveNext())
        {
          oNM = new OMNM();
          String sSource = (String)iElem.Current;
          oNM.OMaddData(0, "register");
          oNM.OMaddData(0, sSource);
          oMsg.OMappendMsg(oNM.OMwriteMsg());
        }
        // This message is queued after the info request. With no aliases, nothing more is queued.
        PRO_oVerse.OMqueueMessage(sDeviceName, oMsg);
      }
    } //OMcall
  } //admin_client_finish_open_callback

} //com.prideren.omne.callbacks
