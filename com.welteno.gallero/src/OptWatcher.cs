/*
 * Routes watch callbacks to a form. Type 1 sends the request, wrapped in a GCHandle that the
 * receiver frees, as message 1031, only in image mode. Type 2 stores the message in a static field
 * shared by all instances, then either processes it at once under a lock on the market store or
 * sends message 1026.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.welteno.gallero;

public class OptWatcher : WatchCb
{
  private Form PRI_oParent;
  private bool PRI_bImage;
  public static OMNM oMnm;

  public OptWatcher(Form oForm, bool bGetImage)
  {
    this.PRI_oParent = oForm;
    this.PRI_bImage = bGetImage;
  }

  public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, object oContext)
  {
    switch (iType)
    {
      case 1:
        if (!this.PRI_bImage || !this.PRI_oParent.IsHandleCreated)
          break;
        // The handle is allocated only once the window handle exists, so no GCHandle is left
        // without a receiver to free it.
        User32Local.SendMessage(this.PRI_oParent.Handle, 1031, (IntPtr)0, (IntPtr)GCHandle.Alloc((object)oWatch.getRqObj()));
        break;
      case 2:
        if (!this.PRI_oParent.IsHandleCreated)
          break;
        OptWatcher.oMnm = oMnmMain;
        if (AppMain.PUB_oMarketStore.IsTiedToTimer)
        {
          lock (AppMain.PUB_oMarketStore)
            BrdcastWatcher.HandleDataOptions(OptWatcher.oMnm);
          break;
        }
        User32Local.SendMessage(this.PRI_oParent.Handle, 1026, (IntPtr)0, (IntPtr)0);
        break;
    }
  }
}
