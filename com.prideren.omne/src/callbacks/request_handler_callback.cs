using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// Stream callback of devices that send requests (OMNEVerse.OMsendRequest): keeps the pending
  /// requests and hands every message read to the first one that consumes it; a request is
  /// dropped once it is done, and its observers are told with the reply that finished it. A
  /// request with a time-out whose call-out fires first is dropped, its observers told with null.
  /// </summary>
  public class request_handler_callback : OMStdStreamCB, Observer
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
      if (oRq.OMgetTimeOut() > 0)
      {
        oRq.addObserver(this);
        PRO_oVerse.OMinsertEvent(oRq, null, false, oRq.OMgetTimeOut());
      }
    } //OMaddRequest

    public virtual void update (Observable oRq, object oArg)
    {
      if (oArg == null)
      {
        lock (PRI_oRqList)
        {
          remove((OMRequest)oRq);
        }
      }
    } //update

    private void remove (OMRequest oRq)
    {
      System.Collections.ArrayList oRqs = PRI_oRqList.OMgetKeyedList(oRq.OMgetRequest());
      int iIndex = oRqs == null ? -1 : oRqs.IndexOf(oRq);
      if (iIndex >= 0)
      {
        PRI_oRqList.OMremove(oRq.OMgetRequest(), iIndex);
      }
    } //remove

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
        OMRequest oDone = null;
        lock (PRI_oRqList)
        {
          OMRequest oRq = (OMRequest)PRI_oRqList.OMgetFirstItem();
          while (oRq != null)
          {
            if (oRq.OMconsume(oRp))
            {
              if (oRq.OMisDone())
              {
                remove(oRq);
                oDone = oRq;
              }
              break;
            }
            oRq = (OMRequest)PRI_oRqList.OMgetNextItem();
          }
        }
        if (oDone != null)
        {
          if (oDone.OMgetTimeOut() > 0)
          {
            try
            {
              PRO_oVerse.OMdeleteEvent(oDone);
            }
            catch (OMException)
            {
              // the call-out has fired already
            }
          }
          oDone.notifyObservers(oRp);
        }
        bNext = oNm.OMnext();
      }
    } //OMcall
  } //request_handler_callback

} //com.prideren.omne.callbacks
