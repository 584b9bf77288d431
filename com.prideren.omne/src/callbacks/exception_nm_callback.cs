/*
 * NM callback that throws NullReferenceException, after printing the current thread, when any
 * record it walks has "kill" as the first value of field 0.
 */
using System;
using System.Threading;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class exception_nm_callback : OMStdNmCB
  {
    public exception_nm_callback ()
    {
    } //exception_nm_callback

    public override void OMcall (String sDeviceName, com.prideren.omne.om.OMNM oNm, object oContext)
    {
      String sData;
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        // Records without field 0 are passed over. Returning normally after the last record means
        // no "kill" was seen.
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
  } //exception_nm_callback

} //com.prideren.omne.callbacks
