/*
 * Moves option-watch results onto a form's window procedure and from there into the parent
 * EquityOptions grid. Message 1026 takes no payload and hands the message in the static
 * OptWatcher.oMnm to the broadcast watcher. Message 1031 carries a GCHandle to a completed
 * request: the grid is cleared, each qualifying message is applied, then the grid is repopulated
 * once. UnderlyingNotifier passes two notification codes on to the parent's underlying refresh.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.welteno.gallero;

public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
{
  public partial class TSwitch : Form
  {
    protected override void WndProc(ref Message oMsg)
    {
      try
      {
        int msg = oMsg.Msg;
        // 1026 carries no data, so whatever OptWatcher stored in the static oMnm just before
        // sending is what gets processed.
        if (1026 == msg)
        {
          BrdcastWatcher.HandleDataOptions(OptWatcher.oMnm);
          return;
        }
        if (msg != 1031)
        {
          base.WndProc(ref oMsg);
          return;
        }
        // The sender allocated this handle, and it is freed right after reading its target, so it
        // is released even when the watch has since been removed.
        GCHandle gcHandle = (GCHandle)oMsg.LParam;
        OMRequest oMRequest = (OMRequest)gcHandle.Target;
        gcHandle.Free();
        if (PRI_oForm.PRI_bWatchRemoved)
          return;
        if (LogRR.PUB_bIsOn)
          LogRR.UpdateLog(oMRequest.OMgetRqNM(), true);
        // Only the first response is read, and an empty one returns before the grid is cleared, so
        // the existing rows stay.
        if (oMRequest.OMgetRpCount() == 0)
          return;
        OMResponse oMresponse = oMRequest.OMgetRp(0);
        IList oMrpMsgs = oMresponse.OMgetRpMsgs();
        if (oMrpMsgs.Count == 0)
          return;
        PRI_oForm.ClearOptGrid(false, false);
        for (int index = 0; index < oMrpMsgs.Count; ++index)
        {
          OMNM oMnm = (OMNM)oMrpMsgs[index];
          if (LogRR.PUB_bIsOn)
            LogRR.UpdateLog(oMnm, false);
          // A message is applied only if field 32766 is absent and fields 10100, 10101, 66 and 109
          // are all present.
          if (oMnm.OMgetFieldCount(32766) <= 0 && oMnm.OMgetFieldCount(10100) != 0 && (oMnm.OMgetFieldCount(10101) != 0 && oMnm.OMgetFieldCount(66) != 0) && oMnm.OMgetFieldCount(109) != 0)
          {
            PRI_oForm.HandleData(oMnm);
            BrdcastWatcher.HandleImgSilent(oMnm);
          }
        }
        PRI_oForm.PopulateData();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }
  }

  private enum DropInsert
  {
    Up,
    Down,
    NA,
  }

  private enum LastLoc
  {
    None,
    Top,
    Bottom,
    Full,
  }

  private class UnderlyingNotifier : INotification
  {
    private EquityOptions PRI_oParent;

    public UnderlyingNotifier(EquityOptions oWindow)
    {
      this.PRI_oParent = oWindow;
    }

    public string GetToken() => this.PRI_oParent.PRI_sUnderToken;

    public void OnGenNotify(NotifyMsg oMsg)
    {
      try
      {
        int iMessage = oMsg.iMessage;
        // Only codes 104 and 113 refresh the underlying; any other code is ignored.
        if (104 != iMessage && 113 != iMessage)
          return;
        this.PRI_oParent.UpdateUnderlying(oMsg.sKey);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }
  }
}
