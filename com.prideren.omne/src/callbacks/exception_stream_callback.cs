/*
 * Stream callback that parses a received message into records. As soon as one record's first
 * field-0 value is "kill", it prints the current thread and throws NullReferenceException.
 */
using System;
using System.Threading;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class exception_stream_callback : OMStdStreamCB
  {
    public exception_stream_callback ()
    {
    } //exception_stream_callback

    public override void OMcall (String sDeviceName, com.prideren.omne.om.OMMessage oReadMsg, object oContext)
    {
      String sData;
      // The constructor throws on a null or empty message and parses the first record, so the loop
      // begins on that record.
      OMNM oNm = new OMNM(oReadMsg);
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        if (oNm.OMgetFieldCount(0) > 0)
        {
          sData = oNm.OMgetDataString(0, 0);
          if (sData != null && sData.CompareTo("kill") == 0)
          {
            Console.Out.WriteLine(Thread.CurrentThread + "  throwing null pointer exception");
            throw new NullReferenceException();
          }
        }	// if (oNm.OMgetFieldCount(0) > 0)
        bNext = oNm.OMnext();
      }
    } //OMcall
  } //exception_stream_callback

} //com.prideren.omne.callbacks
