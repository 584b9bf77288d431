/*
 * Stream callback that parses a received message into records and traces each one in turn. The
 * constructor parses the first record, OMfirst stays on it, and OMnext moves on until none remain.
 */
using System;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class dump_stream_callback : OMStdStreamCB
  {
    public dump_stream_callback ()
    {
    } //dump_stream_callback

    public override void OMcall (String sDeviceName, com.prideren.omne.om.OMMessage oReadMsg, object oContext)
    {
      OMNM oNm = new OMNM(oReadMsg);
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        oNm.OMdump();
        bNext = oNm.OMnext();
      }
    } //OMcall
  } //dump_stream_callback

} //com.prideren.omne.callbacks
