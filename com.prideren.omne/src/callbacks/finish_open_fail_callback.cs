/*
 * Open/close callback that waits one second after a device finishes opening, sends it a fixed
 * four-byte message, then waits another second before returning.
 */
using System;
using OMByteBuffer = com.prideren.omne.om.OMByteBuffer;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMMisc = com.prideren.omne.om.OMMisc;

namespace com.prideren.omne.callbacks
{
  public class finish_open_fail_callback : OMStdOpenCloseCB
  {

    public finish_open_fail_callback ()
    {
    } //finish_open_fail_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      /*Force a protocol failure once this device opens*/
      OMByteBuffer oBuf = new OMByteBuffer(new byte[]
      {
        (byte)'X', (byte)'X', (byte)'0', (byte)'0'
      });
      Console.WriteLine(sDeviceName + " entering finish open");
      // The two pauses keep the callback busy for about two seconds around the send.
      OMMisc.OMpause(1000);
      PRO_oVerse.OMsendMessage(sDeviceName, new OMMessage(oBuf));
      OMMisc.OMpause(1000);
      Console.WriteLine(sDeviceName + " exiting finish open");
    } //OMcall
  } //finish_open_fail_callback

} //com.prideren.omne.callbacks
