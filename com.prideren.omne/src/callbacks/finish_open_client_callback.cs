/*
 * Open/close callback that queues a device-info request, built by OMMisc, to a device as it
 * finishes opening.
 */
using System;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.callbacks
{
  public class finish_open_client_callback : OMStdOpenCloseCB
  {
    public finish_open_client_callback ()
    {
    } //finish_open_client_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      PRO_oVerse.OMqueueMessage(sDeviceName, OMMisc.OMcreateDeviceInfoRequest(PRO_oVerse, sDeviceName));
    } //OMcall
  } //finish_open_client_callback

} //com.prideren.omne.callbacks
