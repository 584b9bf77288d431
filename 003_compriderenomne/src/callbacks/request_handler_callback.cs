using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Stream callback of devices that send requests (OMNEVerse.OMsendRequest): keeps the pending
  /// requests and hands every message read to the first one that consumes it; a request is
  /// dropped once it is done.
  /// </summary>
  public class request_handler_callback : OMStdStreamCB
  {
    private OMList PRI_oRqList;

    public request_handler_callback ()
    {
      PRI_oRqList = new OMList();
    } //request_handler_callback

    public virtual void OMaddRequest (OMRequest oRq)
    {
      lock (PRI_oRqList)
      {
        PRI_oRqList.OMadd(oRq.OMgetRequest(), oRq);
      }
    } //OMaddRequest

    public virtual OMList OMgetRqList ()
    {
      return PRI_oRqList;
    } //OMgetRqList

    public override void OMcall (String sDeviceName, OMMessage oReadMsg, object oContext)
    {
      OMNM oNm = new OMNM(oReadMsg);
      bool bNext = oNm.OMfirst();
      while (bNext)
      {
        // requests keep the replies they consume, so each gets a copy of the walked message
        OMNM oRp = oNm.OMcopy();
        lock (PRI_oRqList)
        {
          OMRequest oRq = (OMRequest)PRI_oRqList.OMgetFirstItem();
          while (oRq != null)
          {
            if (oRq.OMconsume(oRp))
            {
              if (oRq.OMisDone())
              {
                PRI_oRqList.OMremove(oRq.OMgetRequest(), oRq);
              }
              break;
            }
            oRq = (OMRequest)PRI_oRqList.OMgetNextItem();
          }
        }
        bNext = oNm.OMnext();
      }
    } //OMcall
  } //request_handler_callback

} //com.prideren.omne.callbacks
