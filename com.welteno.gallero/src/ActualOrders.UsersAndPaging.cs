/*
 * Handles the order window's menu, button, tab and timer events, and pages its completed-orders
 * grid. Menu handlers find an order from the current grid row's TagValue key, either through the
 * context menu's source grid or through whichever grid has focus. They then look the order up in
 * the order store or through MainFrame.getOrderField and open a window or send a server request.
 * The user commands confirm first, then queue a status-change request followed by a forced log-off
 * request. Next and Previous share PRI_iLast, the filtered-list offset just past the shown page,
 * and rebuild the completed grid in pages of 10000 orders.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;

namespace com.welteno.gallero
{
  public partial class ActualOrders : SavableForm, RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
  {
    /// <summary>
    /// Finds the grid through the context menu's SourceControl rather than through focus, so it
    /// acts on the grid that was right-clicked. It stops quietly at the first missing piece: no
    /// grid, no current row or cell, no TagValue, or a key that is not in the order store.
    /// </summary>
    private void MnuMktHistoryClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ContextMenuStrip contextMenu;
        if ((contextMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip) == null)
          return;
        GridEx sourceControl;
        if ((sourceControl = contextMenu.SourceControl as GridEx) == null)
          return;
        Row currentRow;
        if ((currentRow = sourceControl.CurrentRow) == null)
          return;
        if (((GridElement) currentRow).Tag == null)
          return;
        Xceed.Grid.Cell cell = sourceControl.CurrentCell;
        if (cell == null)
          return;
        TagValue tag;
        if ((tag = ((GridElement) currentRow).Tag as TagValue) == null)
          return;
        OrderRecord oRec;
        if (!AppMain.PUB_oOrderStore.Contains(tag.PUB_oKey as string, out oRec))
          return;
        string symbol = string.Empty;
        // The symbol depends on the clicked column. On "Create Time" field 128 is tried first. If
        // that is empty, or any other column was clicked, field 39 is used.
        if (cell.FieldName == "Create Time")
          symbol = oRec.Get(128);
        if (symbol.Length == 0)
          symbol = oRec.Get(39);
        ShowTradeHistory(oRec.Get(63), oRec.Get(7), symbol, Attached);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Opens the filter for the tab being shown, working or completed, with that tab's own filter
    /// object and this form as the IFilter. Any other tab opens nothing.
    /// </summary>
    private void BnFilterClick(object oSender, EventArgs oArgs)
    {
      try
      {
        OrderFilter orderFilter;
        if (this.PRI_oTbOrders.SelectedTab == this.PRI_oTbnWorking)
          orderFilter = OrderFilter.Instance(FilterTypes.WorkingOrder, this.PRI_oFilterWO, this);
        else if (this.PRI_oTbOrders.SelectedTab == this.PRI_oTbnCompleted)
          orderFilter = OrderFilter.Instance(FilterTypes.CompletedOrder, this.PRI_oFilterCO, this);
        else
          return;
        // Copies TopMost from this form so that a top-most order window cannot cover the filter
        // window. The filter is centred over the form and shown modeless, so this handler returns
        // at once.
        orderFilter.TopMost = this.TopMost;
        orderFilter.Location = AppMain.GetScreenMid(this, orderFilter);
        orderFilter.Show();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Runs on every tab change so the filter button follows the tab that is now selected.
    /// </summary>
    private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
    {
      try
      {
        this.SetFilterButton();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void LblCOMouseDown(object oSender, MouseEventArgs oArgs)
    {
      try
      {
        // Only a left-button double-click (Clicks == 2) gets through to SHWO. Single clicks and
        // other buttons are ignored.
        if (oArgs.Button != MouseButtons.Left)
          return;
        if (oArgs.Clicks != 2)
          return;
        this.SHWO();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void DisableUser(Row oRow)
    {
      try
      {
        if (oRow == null)
          return;
        TagValue tag;
        if ((tag = ((GridElement) oRow).Tag as TagValue) == null)
          return;
        string orderField = MainFrame.getOrderField(tag.PUB_oKey as string, 101);
        if (string.IsNullOrEmpty(orderField))
          return;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// The user comes from GetUserId, which picks the grid by keyboard focus and not by the menu's
    /// source control.
    /// </summary>
    private void MnuDisableUserWOClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ActualOrders.DisableDisconnectUser(this.GetUserId());
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Returns the user held in field 101 of the current row's order. It uses the working grid if
    /// that has focus, otherwise the completed grid. It returns null when neither grid has focus,
    /// there is no row or TagValue, or the field is null or empty. So callers get either null or a
    /// non-empty string.
    /// </summary>
    public string GetUserId()
    {
      try
      {
        GridEx gridEx;
        if (this.PRI_oGdWO.Focused)
          gridEx = this.PRI_oGdWO;
        else if (this.PRI_oGdCO.Focused)
          gridEx = this.PRI_oGdCO;
        else
          return (string) null;
        Row currentRow;
        if ((currentRow = gridEx.CurrentRow) == null)
          return (string) null;
        TagValue tag;
        if ((tag = ((GridElement) currentRow).Tag as TagValue) == null)
          return (string) null;
        string orderField = MainFrame.getOrderField(tag.PUB_oKey as string, 101);
        if (string.IsNullOrEmpty(orderField))
          return (string) null;
        return orderField;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
        return (string) null;
      }
    }

    public static void DisableDisconnectUser(string sUser)
    {
      try
      {
        // The logged-in user cannot disable or disconnect their own session. They get a message
        // and nothing is sent.
        if (AppMain.PUB_oLoginDetails.sUser == sUser)
        {
          AppMain.pMessage("Cannot apply to the current user.");
        }
        else
        {
          if (AppMain.pMessage("Disable and disconnect " + sUser + "?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
            return;
          // Each call catches and logs its own exceptions, so the log-off request is still sent if
          // building the status request fails. Replies go to the shared callback and are not
          // awaited here.
          ActualOrders.DisableUser(sUser);
          ActualOrders.DisconnectUser(sUser);
        }
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Sends a "force_log_off_user" request whose single parameter, under key 54220, carries the
    /// user name. This is the same key DisableUser uses for the user.
    /// </summary>
    public static void DisconnectUser(string sUser)
    {
      try
      {
        OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
        omneRequestInfo.PUB_sRequestName = "force_log_off_user";
        OmneRequestParams omneRequestParams1 = new OmneRequestParams();
        omneRequestParams1.PUB_iMnmIdKey = 54220;
        omneRequestParams1.PUB_sValue = sUser;
        omneRequestInfo.PUB_oRequestParams.Add((object) omneRequestParams1);
        object pUserKey = null;
        // The user key is null, so the reply reaches CommonRRStub's shared callback with no
        // per-call context.
        AppMain.PUB_oOmneConn.putINTRequest(omneRequestInfo, CommonRRStub.PRI_oRqcb, pUserKey);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Sends the set-user-status request with two parameters: the user under key 54220 and the
    /// status text "disabled" under key 56975.
    /// </summary>
    public static void DisableUser(string sUser)
    {
      try
      {
        OmneRequestInfo omneRequestInfo = new OmneRequestInfo();
        omneRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_USER_STATUS;
        OmneRequestParams omneRequestParams1 = new OmneRequestParams();
        omneRequestParams1.PUB_iMnmIdKey = 54220;
        omneRequestParams1.PUB_sValue = sUser;
        omneRequestInfo.PUB_oRequestParams.Add((object) omneRequestParams1);
        OmneRequestParams omneRequestParams2 = new OmneRequestParams();
        omneRequestParams2.PUB_iMnmIdKey = 56975;
        omneRequestParams2.PUB_sValue = "disabled";
        omneRequestInfo.PUB_oRequestParams.Add((object) omneRequestParams2);
        object pUserKey = null;
        AppMain.PUB_oOmneConn.putINTRequest(omneRequestInfo, CommonRRStub.PRI_oRqcb, pUserKey);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void MnuDisableUserCOClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ActualOrders.DisableDisconnectUser(this.GetUserId());
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void MnuRecentOrdersClick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.TryAO();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void BnCreateOCOClick(object oSender, EventArgs oArgs)
    {
      try
      {
        // The button closes the window only when LinkSelectedOrders reports success. The menu
        // version below ignores the result and leaves the window open.
        if (!this.LinkSelectedOrders())
          return;
        this.Close();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void MnuCreateOCOClick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.LinkSelectedOrders();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void MnuModifyExtraClick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.TryModifyExtra();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Works only when the working-orders grid has focus and has both a current row and a current
    /// cell. It returns true only after the dialog has been shown and closed.
    /// </summary>
    private bool TryModifyExtra()
    {
      try
      {
        GridEx gridEx;
        if (!this.PRI_oGdWO.Focused)
          return false;
        gridEx = this.PRI_oGdWO;
        Row currentRow;
        if ((currentRow = gridEx.CurrentRow) == null)
          return false;
        Xceed.Grid.Cell currentCell = gridEx.CurrentCell;
        if (currentCell == null)
          return false;
        // Reduces the selection to the current row alone, so the grid highlights just the order
        // being edited.
        gridEx.SelectedRows.Clear();
        gridEx.SelectedRows.Add(currentRow);
        gridEx.CurrentRow = currentRow;
        TagValue tag;
        if ((tag = ((GridElement) currentRow).Tag as TagValue) == null)
          return false;
        // ShowDialog is modal, so this call blocks until the extra-fields dialog closes.
        new ModifyOrderExtra(tag.PUB_oKey as string).ShowDialog();
        return true;
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
        return false;
      }
    }

    private void TmScrollTick(object oSender, EventArgs oArgs)
    {
      try
      {
        // Turning the timer off first makes each start give exactly one call to
        // HandleBringIntoViewWO. It also stays off if that call throws.
        this.PRI_oTmScroll.Enabled = false;
        this.HandleBringIntoViewWO();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void BnNext_Click(object oSender, EventArgs oArgs)
    {
      try
      {
        // The worker thread only marshals Next back onto the UI thread through Invoke, so the grid
        // is touched only on the UI thread. The click handler returns before the page is rebuilt.
        new Thread((ThreadStart) (() => this.Invoke((MethodInvoker) (() => this.Next())))).Start();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void BnPrev_Click(object oSender, EventArgs oArgs)
    {
      try
      {
        new Thread((ThreadStart) (() => this.Invoke((MethodInvoker) (() => this.Previous())))).Start();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Rebuilds the completed grid with the next window of the filtered order list, beginning at
    /// PRI_iLast. It does nothing before the grid's handle exists.
    /// </summary>
    private void Next()
    {
      try
      {
        if (!((Control) this.PRI_oGdCO).IsHandleCreated)
          return;
        List<string> oColOrdCloid;
        AppMain.PUB_oOrderStore.FilterDataCO(this.PRI_oFilterCO, out oColOrdCloid, this.PRI_oFilterKw);
        // Reached when the previous page already ended at the last filtered order. For example,
        // with 25000 orders and PRI_iLast at 25000, nothing is reloaded.
        if (this.PRI_iLast >= oColOrdCloid.Count)
          return;
        this.PRI_oTagListCO.Clear();
        this.PRI_oGdCO.BeginInit();
        int iEnd = this.PRI_iLast + 10000;
        int iAdded = 0;
        int oCloidOffset = this.PRI_iLast;
        while (oCloidOffset < oColOrdCloid.Count && oCloidOffset < iEnd)
        {
          // The tag list was cleared above, so it only holds this page's keys. A key that appears
          // twice in the filtered list fills one row, and the repeat does not count toward iAdded.
          if (!this.PRI_oTagListCO.ContainsKey(oColOrdCloid[oCloidOffset]))
          {
            OrderRecord oOrder;
            AppMain.PUB_oOrderStore.Contains(oColOrdCloid[oCloidOffset], out oOrder);
            DataRow oRow;
            TagValue oTV;
            // Existing rows are reused by position and keep their TagValue for PopulateRowCO. New
            // rows are added only once the grid runs out of rows.
            if (iAdded < this.PRI_oGdCO.DataRows.Count)
            {
              oRow = this.PRI_oGdCO.DataRows[iAdded];
              oTV = ((GridElement) oRow).Tag as TagValue;
            }
            else
            {
              oRow = this.PRI_oGdCO.DataRows.AddNew();
              oTV = (TagValue) null;
            }
            // A row that PopulateRowCO rejects is removed. It still counts toward iAdded, so
            // PRI_iLast moves past that order.
            if (!this.PopulateRowCO(oColOrdCloid[oCloidOffset], oOrder, oRow, true, oTV))
            {
              this.PRI_oGdCO.DataRows.Remove(oRow);
            }
            else
            {
              ((CellRow) oRow).EndEdit();
              this.PRI_oTagListCO.Add(oColOrdCloid[oCloidOffset], oRow);
            }
            ++iAdded;
          }
          ++oCloidOffset;
        }
        // For example, with PRI_iLast at 10000 and 25000 orders, offsets 10000 to 19999 are
        // processed and PRI_iLast becomes 20000. A later call processes 5000 more and ends at
        // 25000.
        this.PRI_iLast += iAdded;
        int iRemove = iAdded;
        // The index stays fixed because each Remove shrinks the collection. If 3000 rows were
        // filled out of 10000, index 3000 is removed 7000 times, which drops every leftover row.
        while (iRemove < this.PRI_oGdCO.DataRows.Count)
          this.PRI_oGdCO.DataRows[iRemove].Remove();
        this.PRI_oGdCO.EndInit();
        this.HandleBringIntoViewCO();
        this.UpdateCount(this.PRI_iLast, CountType.CompletedOrders);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void Previous()
    {
      try
      {
        // Nothing happens before the first page has been loaded, that is, while PRI_iLast is 0.
        if (!((Control) this.PRI_oGdCO).IsHandleCreated || this.PRI_iLast <= 0)
          return;
        List<string> oColOrdCloid;
        AppMain.PUB_oOrderStore.FilterDataCO(this.PRI_oFilterCO, out oColOrdCloid, this.PRI_oFilterKw);
        this.PRI_oTagListCO.Clear();
        this.PRI_oGdCO.BeginInit();
        // Step back to the start of the previous page: 25000 becomes 10000, and an exact multiple
        // such as 20000 becomes 0. The page is then reloaded from there.
        int iRemainder = this.PRI_iLast % 10000;
        if (iRemainder == 0)
          this.PRI_iLast -= 10000;
        else
          this.PRI_iLast -= iRemainder;
        // Clamping keeps the start at or above zero. From 10000, the rounding gives 0, then 0 -
        // 10000 is clamped to 0, so the first page is reloaded.
        this.PRI_iLast = Math.Max(0, this.PRI_iLast - 10000);
        int iEnd = this.PRI_iLast + 10000;
        int iAdded = 0;
        int oCloidOffset = this.PRI_iLast;
        while (oCloidOffset < oColOrdCloid.Count && oCloidOffset < iEnd)
        {
          if (!this.PRI_oTagListCO.ContainsKey(oColOrdCloid[oCloidOffset]))
          {
            OrderRecord oOrder;
            AppMain.PUB_oOrderStore.Contains(oColOrdCloid[oCloidOffset], out oOrder);
            DataRow oRow;
            TagValue oTV;
            if (iAdded < this.PRI_oGdCO.DataRows.Count)
            {
              oRow = this.PRI_oGdCO.DataRows[iAdded];
              oTV = ((GridElement) oRow).Tag as TagValue;
            }
            else
            {
              oRow = this.PRI_oGdCO.DataRows.AddNew();
              oTV = (TagValue) null;
            }
            if (!this.PopulateRowCO(oColOrdCloid[oCloidOffset], oOrder, oRow, true, oTV))
            {
              this.PRI_oGdCO.DataRows.Remove(oRow);
            }
            else
            {
              ((CellRow) oRow).EndEdit();
              this.PRI_oTagListCO.Add(oColOrdCloid[oCloidOffset], oRow);
            }
            ++iAdded;
          }
          ++oCloidOffset;
        }
        // PRI_iLast moves forward from the page start by the number of orders processed, as in
        // Next, so it marks the end of the reloaded page. UpdateCount receives this value.
        this.PRI_iLast += iAdded;
        int iRemove = iAdded;
        while (iRemove < this.PRI_oGdCO.DataRows.Count)
          this.PRI_oGdCO.DataRows[iRemove].Remove();
        this.PRI_oGdCO.EndInit();
        this.HandleBringIntoViewCO();
        this.UpdateCount(this.PRI_iLast, CountType.CompletedOrders);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Hides the label and repopulates the completed grid with 50000, the same steps as
    /// LblMaxEnterPressed, so a mouse click and the Enter key give the same result.
    /// </summary>
    private void LblMaxClick(object oSender, EventArgs oArgs)
    {
      try
      {
        this.PRI_oLblMax.Visible = false;
        this.doPopulateCO(50000);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void LblMaxEnterPressed()
    {
      try
      {
        this.PRI_oLblMax.Visible = false;
        this.doPopulateCO(50000);
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    /// <summary>
    /// Finds the order from the right-clicked grid in the same way as MnuMktHistoryClick. It passes
    /// field 69 as the symbol to a modeless AOOH window that shares this form's Attached value.
    /// </summary>
    private void MnuAOOHClick(object oSender, EventArgs oArgs)
    {
      try
      {
        ContextMenuStrip contextMenu;
        if ((contextMenu = (oSender as ToolStripItem).Owner as ContextMenuStrip) == null)
          return;
        GridEx sourceControl;
        if ((sourceControl = contextMenu.SourceControl as GridEx) == null)
          return;
        Row currentRow;
        if ((currentRow = sourceControl.CurrentRow) == null)
          return;
        if (((GridElement) currentRow).Tag == null)
          return;
        TagValue tag;
        if ((tag = ((GridElement) currentRow).Tag as TagValue) == null)
          return;
        OrderRecord oRec;
        if (!AppMain.PUB_oOrderStore.Contains(tag.PUB_oKey as string, out oRec))
          return;
        string symbol = oRec.Get(69);
        new AOOH(symbol, this.Attached).Show();
      }
      catch (Exception ex)
      {
        AppMain.PUB_oCommonFuns.addToLog(ex);
      }
    }

    private void MnuOrderFlowClick(object oSender, EventArgs oArgs)
    {
    }
  }
}
