/*
 * Forwards watch notifications to a parent form as window message 1047, with a GCHandle pointer to
 * an OMNM message as the lParam. The first notification forwards the first reply message, and only
 * when an image was requested. Updates forward the main message, and only when the connection's
 * indicator stream sequence number has changed.
 */
using System; // IndWatcher.cs
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero {

    public class IndWatcher : WatchCb {

      /// <summary>
      /// These are the notification type codes that notify handles; any other type is ignored.
      /// </summary>
      private const int PRI_iWATCH_FIRST     = 1;
      private const int PRI_iWATCH_UPDATE    = 2;
      private const int PRI_iINDICATOR_REQ   = 1047;

      private Form PRI_oParent;

      /// <summary>
      /// bGetImage gates only the first-notification forward; updates are forwarded regardless of
      /// it.
      /// </summary>
      public IndWatcher(Form oForm, Boolean bGetImage) {
        PRI_oParent = oForm;
        PRI_bImage  = bGetImage;
      }

      public void notify(OMNM oMnmMain,int iType,WatchInfo oWatch,Object oContext) {
        switch (iType) {
          case PRI_iWATCH_FIRST      : oNmRsp   = oWatch.getRqObj().OMgetRp(0);
                                       oRpList  = oNmRsp.OMgetRpMsgs();
                                       if (oRpList.Count > 0) {
                                         OMNM oMnm = (OMNM)oRpList[0];
                                         // The shared fields are cleared once the first reply is
                                         // taken; with an empty list they keep their values.
                                         oNmRsp    = null;
                                         oRpList   = null;
                                         // Pass on the m_hWnd so the image can be displayed
                                         if (PRI_bImage && PRI_oParent.IsHandleCreated)
                                           User32Local.SendMessage(PRI_oParent.Handle,PRI_iINDICATOR_REQ,IntPtr.Zero,
                                                                   (IntPtr)GCHandle.Alloc(oMnm));
                                       }
                                       break;
          case PRI_iWATCH_UPDATE     : iSeqNo = AppMain.PUB_oOmneConn.GetIndStreamSequenceNo();
                                       // This skips repeats of the last sequence number this
                                       // instance forwarded. The field starts at -1, so a first
                                       // update with any other number goes through.
                                       if (PRI_iSeqNo == iSeqNo)
                                         return;
                                       PRI_iSeqNo = iSeqNo;
                                       if (PRI_oParent.IsHandleCreated)
                                         User32Local.SendMessage(PRI_oParent.Handle,PRI_iINDICATOR_REQ,IntPtr.Zero,(IntPtr)GCHandle.Alloc(oMnmMain));
                                       break;
          default                    : break;
        }                              
      }

      /// <summary>
      /// These are static, so all instances share them.
      /// </summary>
      private static OMResponse oNmRsp;
      private static IList      oRpList;
      private static long       iSeqNo;

      private Boolean PRI_bImage;
      private long    PRI_iSeqNo = -1;
    }
}
