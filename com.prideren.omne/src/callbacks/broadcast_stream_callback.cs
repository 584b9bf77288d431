/*
 * Stream callback that relays each message read from a device to the broadcast targets through the
 * verse, unchanged, whatever the device name or context.
 */
using System;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class broadcast_stream_callback : OMStdStreamCB
  {
    public broadcast_stream_callback ()
    {
    } //broadcast_stream_callback

    public override void OMcall (String sDeviceName, com.prideren.omne.om.OMMessage oReadMsg, object oContext)
    {
      PRO_oVerse.OMsendBroadcastMessage(oReadMsg);
    } //OMcall
  } //broadcast_stream_callback

} //com.prideren.omne.callbacks
