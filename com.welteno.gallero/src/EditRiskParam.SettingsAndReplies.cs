/*
 * Handles the risk-parameter form's language and color settings, its saved-layout snapshot, and
 * the replies to its account and product risk-setting requests. Replies arrive in notify, which
 * switches on the context string. A product reply is stored at once through
 * UpdateRMSProductSettings, while other replies are sent to WndProc as custom window messages.
 * Product keys collect in PRI_oCached and become grid rows only when message 1030 runs
 * ProcessCached, which then empties the list. An account reply's OMNM reaches WndProc wrapped in a
 * GCHandle that the handler frees.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Xceed.Grid;
    using Xceed.Grid.Editors;
    using Xceed.Utils.Collections;

    public partial class EditRiskParam : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        protected override void OnSelectLanguage()
        {
            try
            {
                // The tool menu is localized before the base call, so the base handling runs after
                // the menu text has changed.
                Phoenix.LocalizeMenu(PRI_oMnuTool);
                base.OnSelectLanguage();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void UpdateSettings()
        {
            try
            {
                // Only the first header row of the account grid is recolored, but every header row
                // of the product grid is, and nothing happens while a grid has no header rows.
                if (PRI_oGdAccount.HeaderRows.Count > 0)
                {
                    PRI_oGdAccount.HeaderRows[0].BackColor = AppMain.PUB_oGlobalOptions.AccountColor;
                }
                for (var i = 0; i < PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    PRI_oGdProduct.HeaderRows[i].BackColor = AppMain.PUB_oGlobalOptions.ProductColor;
                }
                base.UpdateSettings();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Builds the snapshot used to restore the form: grid layouts, IB and account identifiers,
        /// and the product tree's visibility and width. Each tab flag is true only when that tab is
        /// selected, so at most one of the two is true. Any exception is logged and null is
        /// returned instead of partial data.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                var loData = new SvEditRiskParamData();

                loData[SvEditRiskParamDataPos.AccountGrid] = MainFrame.GetSvGridData(PRI_oGdAccount);
                loData[SvEditRiskParamDataPos.ProductGrid] = MainFrame.GetSvGridData(PRI_oGdProduct);
                loData[SvEditRiskParamDataPos.IB] = PRI_sIBID;
                loData[SvEditRiskParamDataPos.AccountKey] = PRI_sAccKey;
                loData[SvEditRiskParamDataPos.TvVisible] = PRI_oTvProducts.Visible;
                loData[SvEditRiskParamDataPos.TvWidth] = PRI_oTvProducts.Width;
                if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
                {
                    loData[SvEditRiskParamDataPos.TraderTabVisible] = true;
                }
                else
                {
                    loData[SvEditRiskParamDataPos.TraderTabVisible] = false;
                }
                if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                {
                    loData[SvEditRiskParamDataPos.IBTabVisible] = true;
                }
                else
                {
                    loData[SvEditRiskParamDataPos.IBTabVisible] = false;
                }
                return loData;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        public void notify(com.prideren.omne.om.OMRequest oOMReq, com.prideren.omne.om.OMNM oMnm, object oContext)
        {
            try
            {
                string lsRes;

                // doInitialCheck also fills lsRes with the text shown when the status is 0. A
                // status of 0 or -1 ends handling early after removing the request. Any other
                // status falls through to the switch on the context below.
                var status = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out lsRes);

                if (status == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    // For the account-SSM request, a fixed message replaces the text returned in
                    // lsRes.
                    if ((string) oContext == "gui_set_account_ssm")
                    {
                        AppMain.pMessage("Auto Liquidate settings are not supported", MessageBoxIcon.Error);
                    }
                    else
                    {
                        AppMain.pMessage(lsRes, MessageBoxIcon.Error);
                    }
                    return;
                }
                if (status == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    // A status of -1 on the account request hides the new row. On the product
                    // request it sends message 1030, so the cached products are turned into rows
                    // on the form's message handling.
                    switch ((string) oContext)
                    {
                        case "gui_get_account_rms_setting_all":
                            HideNewRow();
                            break;
                        case "gui_get_rms_products_all":
                            if (IsHandleCreated)
                            {
                                User32Local.SendMessage(Handle, 1030, IntPtr.Zero, IntPtr.Zero);
                            }
                            break;
                    }
                    return;
                }

                switch ((string) oContext)
                {
                    case "gui_get_account_rms_setting_all":
                        if (IsHandleCreated)
                        {
                            // The GCHandle keeps the OMNM reachable while only an IntPtr is
                            // passed. SendMessage is synchronous, so case 1027 in WndProc reads
                            // and frees the handle before this call returns. No handle is
                            // allocated when the window handle does not exist yet.
                            User32Local.SendMessage(Handle, 1027, IntPtr.Zero, (IntPtr) GCHandle.Alloc(oMnm));
                        }
                        break;
                    case "gui_get_rms_products_all":
                        if (IsHandleCreated)
                        {
                            UpdateRMSProductSettings(oMnm);
                        }
                        break;
                    case "gui_get_account_info":
                        // Field 54003 is read at index 0 and kept as the account status.
                        PRI_sAccStatus = oMnm.OMgetDataString(54003, 0);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Ends an edit left open in the grid's current cell. It does nothing when there is no
        /// current cell or the cell is not being edited.
        /// </summary>
        private void GridLeaveEdit(GridControl oGd)
        {
            try
            {
                if (oGd.CurrentCell != null && oGd.CurrentCell.IsBeingEdited)
                {
                    oGd.CurrentCell.LeaveEdit(true);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    // Win32 parent-notify message. A WParam of 513 marks a left-button press
                    // inside a child control. A click outside the visible disclaimer panel only
                    // hides it. With no panel showing, a click outside the active control clears
                    // focus and closes open edits in both grids. base.WndProc still runs in every
                    // case.
                    case 0x210:
                        if (oMsg.WParam.ToInt32() == 513)
                        {
                            if (PRI_oPnlDisclaimer.Visible)
                            {
                                if (!PRI_oPnlDisclaimer.ClientRectangle.Contains(PRI_oPnlDisclaimer.PointToClient(MousePosition)))
                                {
                                    PRI_oPnlDisclaimer.Visible = false;
                                }
                            }
                            else if (ActiveControl != null)
                            {
                                if (!ActiveControl.ClientRectangle.Contains(ActiveControl.PointToClient(MousePosition)))
                                {
                                    ActiveControl = null;
                                    GridLeaveEdit(PRI_oGdAccount);
                                    GridLeaveEdit(PRI_oGdProduct);
                                }
                            }
                        }

                        base.WndProc(ref oMsg);
                        break;
                    case 1027:
                        // LParam carries the GCHandle made in notify. Its target is read before
                        // Free, because the handle must not be used after it is released.
                        var oInfoHandlerAccSetting = (GCHandle) oMsg.LParam;
                        var oMnmAccSetting = (com.prideren.omne.om.OMNM) oInfoHandlerAccSetting.Target;
                        oInfoHandlerAccSetting.Free();
                        IntBrdcastWatcher.UpdateRMSAccountSettings(oMnmAccSetting, true);
                        // If the form was still waiting for products, the text now reports that
                        // the account part is done. Otherwise the product load has already
                        // finished and the text is cleared.
                        if (InfoText == "Getting product settings...")
                        {
                            InfoText = "Account settings loaded. Getting product settings...";
                        }
                        else
                        {
                            InfoText = null;
                        }
                        break;
                    case 1029:
                        // Expects the same GCHandle-in-LParam form as 1027 and frees it before the
                        // product data is stored.
                        var oInfoHandler = (GCHandle) oMsg.LParam;
                        var oMnm = (com.prideren.omne.om.OMNM) oInfoHandler.Target;
                        oInfoHandler.Free();
                        UpdateRMSProductSettings(oMnm);
                        break;
                    case 1030:
                        ProcessCached();
                        // PopulateProduct is queued with BeginInvoke, so it runs after this
                        // message has been handled.
                        BeginInvoke(new MethodInvoker(PopulateProduct));
                        break;
                    default:
                        base.WndProc(ref oMsg);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Drains PRI_oCached. It updates each cached product key, re-sorts, sets the info text,
        /// and clears the list so the next reply batch starts empty. A key that was cached twice is
        /// processed twice.
        /// </summary>
        private void ProcessCached()
        {
            try
            {
                for (var i = 0; i < PRI_oCached.Count; i++)
                {
                    UpdateProducts(PRI_oCached[i], false);
                }
                SetSortDirection();
                if (PRI_oCached.Count > 0)
                {
                    InfoText = null;
                }
                else
                {
                    InfoText = "No products configured for this account.";
                }
                PRI_oCached.Clear();
                // A PRI_iSvScrollPos of -1 means no saved position. Any other value is restored
                // once and then reset to -1, so later loads scroll to the first header row
                // instead.
                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }
                else if (PRI_oGdProduct.HeaderRows.Count > 0)
                {
                    PRI_oGdProduct.HeaderRows[0].BringIntoView();
                }
                // Tab privileges are taken only from an account header row that is a ValueRow.
                if (PRI_oGdAccount != null && PRI_oGdAccount.HeaderRows.Count > 0 &&
                    PRI_oGdAccount.HeaderRows[0] is ValueRow)
                {
                    SetTabChangePrivilege((CellRow) PRI_oGdAccount.HeaderRows[0]);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Merges one product reply into the shared product store and queues its key for
        /// ProcessCached. The key is the account key followed by the product string; for account
        /// "A1" and product "P" it is "A1P". A new record is seeded with the account in field 36
        /// and the product in fields 27 and 35.
        /// </summary>
        public void UpdateRMSProductSettings(com.prideren.omne.om.OMNM oMnm)
        {
            try
            {
                PositionRecord poRec;

                var liMapping = PositionStore.PUB_iFieldMapRMS;
                var sAcc = AppMain.GenerateAccKey(oMnm);
                var sProd = oMnm.OMgetDataString(749, 0);
                var sKey = sAcc + sProd;

                if (!AppMain.PUB_oRMSProductStore.Contains(sKey, out poRec))
                {
                    poRec = new PositionRecord();
                    poRec.Set(36, sAcc);
                    poRec.Set(27, sProd);
                    poRec.Set(35, sProd);
                }

                // Each row of the mapping pairs a record field in column 0 with a message field in
                // column 1. Only fields present in this reply are copied, so fields it does not
                // carry keep the record's earlier values.
                var iLen = liMapping.GetLength(0);
                for (var i = 0; i < iLen; i++)
                {
                    if (oMnm.OMgetFieldCount(liMapping[i, 1]) > 0)
                    {
                        poRec.Set(liMapping[i, 0], oMnm.OMgetDataString(liMapping[i, 1], 0));
                    }
                }
                AppMain.PUB_oRMSProductStore.AddSilent(sKey, poRec);
                PRI_oCached.Add(sKey);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Setting the sort direction to None and then back makes the grid apply the sort again, so
        /// newly added rows are placed in order. With no sorted column, the first column is sorted
        /// ascending.
        /// </summary>
        private void SetSortDirection()
        {
            try
            {
                if (!PRI_oGdProduct.IsHandleCreated)
                {
                    return;
                }
                SortDirection eSortDir;
                Column liSortedColumn;
                if (PRI_oGdProduct.SortedColumns.Count > 0)
                {
                    liSortedColumn = PRI_oGdProduct.SortedColumns[0];
                    eSortDir = liSortedColumn.SortDirection;
                }
                else
                {
                    liSortedColumn = PRI_oGdProduct.Columns[0];
                    eSortDir = SortDirection.Ascending;
                }
                liSortedColumn.SortDirection = SortDirection.None;
                liSortedColumn.SortDirection = eSortDir;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void InitDisc()
        {
            try
            {
                // The disclaimer panel is hosted inside a tool-strip drop-down, and the panel
                // starts hidden.
                PRI_oDiscHost = new ToolStripControlHostEx(PRI_oPnlDisclaimer);
                PRI_oDiscHost.AutoSize = false;
                PRI_oDiscHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oDiscHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oDiscDp = new ToolStripDropDown();
                PRI_oDiscDp.Items.Add(PRI_oDiscHost);
                PRI_oPnlDisclaimer.Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
