/*
 * Keeps a two-level grid of trade-copy links in step with an in-memory model: each leader account
 * is a top-level row, and its first detail grid holds one row per follower. Replies to
 * "get_order_copy_accounts" arrive through notify, are parsed by ProcessCopyData and queued in
 * PRI_oCopyCache. Once the reply counter PRI_iRpCt reaches the request counter PRI_iRqCt,
 * HandleRRFinish replays the queue on the UI thread through HandleCopyData, which updates
 * PRI_oCopyTrades and the rows together. PRI_oTagListL (leader key) and PRI_oTagListF (leader key
 * plus follower key) map keys to rows, so later records update existing rows instead of adding
 * duplicates. PopulateAccount fills the add dialog's choices from the same model, and the Enable
 * All / Disable All cells push a status change to every follower row under one leader.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class TradeCopier : SavableForm, RqCb , IUpdateSettings , INotification 
    {
        #region" Save Public Methods"
        /// <summary>
        /// The base save is skipped while the grid has no data row collection, and any failure is
        /// logged instead of being raised to the caller.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                if (PRI_oGrid.DataRows == null) return;
                base.UpdateSettings();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Packs the shared SymbolDash instance count and the grid's saved layout into one
        /// SvSymbolDashData. On any exception it logs and returns null, so callers must accept a
        /// null result.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvSymbolDashData oSvData = new SvSymbolDashData();
                oSvData[SvSymbolDashDataPos.InstanceCount] = SymbolDash.PUB_iInstanceCount;
                oSvData[SvSymbolDashDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                return oSvData;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }
        #endregion
        #region " Public Methods "
        /// <summary>
        /// Fills the add dialog from the model. With a leader key, the Copy To grid lists the IB's
        /// accounts that are not leaders, are not already followers of this leader and are found in
        /// the account store. With null, the Copy From combo lists accounts that are neither a
        /// leader nor any leader's follower. If the key is not yet a leader, oCopy stays null and
        /// only the leader check filters the list. Both lists are cleared first, so every call
        /// starts from empty.
        /// </summary>
        public void PopulateAccount(string sLeaderKey)
        {
            try
            {
                CopyList oCopy = null;
                PRI_oAdd.PRI_oCbCopyFrom.Items.Clear();
                PRI_oCopyTo.PRI_oGrid.DataRows.Clear();

                DataRow oRow;
                AccountRecord oRecord;
                // These ids are matched against leader keys and follower lists, so the checks
                // below only work if they use the same key form that GenerateAccKey produces for
                // sLeaderKey.
                var accIds = AppMain.PUB_oAccountStore.GetAccountsIB(AppMain.PUB_oLoginDetails.sIBID);
                if (sLeaderKey != null)
                {
                    if (PRI_oCopyTrades.Contains(sLeaderKey))
                    {
                        oCopy = PRI_oCopyTrades[sLeaderKey];
                    }
                    for (int i = 0; i < accIds.Length; i++)
                    {
                        if (!PRI_oCopyTrades.Contains(accIds[i])) // not leader
                        {
                            if (oCopy == null || !oCopy.PUB_oCopyTos.Contains(accIds[i])) // not leader's follower
                            {
                                if (AppMain.PUB_oAccountStore.Contains(accIds[i], out oRecord))
                                {
                                    oRow = PRI_oCopyTo.PRI_oGrid.DataRows.AddNew();
                                    oRow.Cells["Account"].Value = oRecord.Get(24); // AccountRecordField.AccountNumber
                                    oRow.Cells["Account Name"].Value = oRecord.Get(1); // AccountRecordField.AccountName
                                    oRow.EndEdit();
                                }
                            }
                        }
                    }
                    // Only the typed text is reset; the items added above stay in the list.
                    PRI_oAdd.PRI_oCbCopyTo.Text = "";
                }
                else
                {
                    for (int i = 0; i < accIds.Length; i++)
                    {
                        if (!PRI_oCopyTrades.Contains(accIds[i]) && !IsFollowerKey(accIds[i])) // not leader and not follower
                        {
                            PRI_oAdd.PRI_oCbCopyFrom.Items.Add(AppMain.GetAccountId(accIds[i]));
                        }
                    }
                    PRI_oAdd.PRI_oCbCopyFrom.Text = "";
                }
                // Both combos are set to sort, so the items just added appear in alphabetical
                // order whatever order accIds had.
                PRI_oAdd.PRI_oCbCopyTo.Sorted = true;
                PRI_oAdd.PRI_oCbCopyFrom.Sorted = true;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Scans every leader's follower list in turn and stops at the first follower whose key
        /// equals sAccKey with ordinal string equality. Cost grows with leaders times followers. On
        /// an exception it logs and reports false, so the account is then treated as free.
        /// </summary>
        private bool IsFollowerKey(string sAccKey)
        {
            try
            {
                for (int i = 0; i < PRI_oCopyTrades.Count; i++)
                {
                    for (int j = 0, iCt = PRI_oCopyTrades[i].PUB_oCopyTos.Count; j < iCt; j++)
                    {
                        if (PRI_oCopyTrades[i].PUB_oCopyTos[j].sFollowerKey == sAccKey) return true;
                    }
                }
                return false;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return false;
            }
        }

        /// <summary>
        /// doInitialCheckAllErrors sorts each message by code. A code of 0 (success) or -1 (error)
        /// is handled as the request's final reply: both count it, unregister the request and run
        /// the same finish step. Any other code means the message carries a data record, which is
        /// handled by the switch at the end.
        /// </summary>
        public void notify(com.prideren.omne.om.OMRequest oOMReq, com.prideren.omne.om.OMNM oMnm, object oContext)
        {
            try
            {
                string sErrorMessage;
                int iCode = AppMain.PUB_oCommonFuns.doInitialCheckAllErrors(oMnm, oOMReq, out sErrorMessage);
                if (iCode == 0)
                {
                    // The counter rises for replies to both request types, so
                    // "get_order_copy_system" replies also count toward the PRI_iRqCt threshold
                    // checked below.
                    PRI_iRpCt++; 
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    String sRequest = oOMReq.OMgetRequest();
                    switch (sRequest)
                    {
                        case "get_order_copy_accounts":
                            // Replay waits until every expected reply is in. For example, with
                            // PRI_iRqCt = 3, the first two finishes leave the count at 1 and 2 and
                            // do nothing, and the third makes 3 >= 3 and runs HandleRRFinish. Any
                            // later finish finds the cache already emptied or holding only newer
                            // records.
                            if (PRI_iRpCt >= PRI_iRqCt) HandleRRFinish();
                            break;

                        case "get_order_copy_system":
                            HandleRRSystemFinish();
                            break;
                    }
                    return;
                }
                else if (iCode == -1) //error
                {
                    PRI_iRpCt++; 
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    switch (oOMReq.OMgetRequest())
                    {
                        case "get_order_copy_accounts":
                            if (PRI_iRpCt >= PRI_iRqCt) HandleRRFinish();
                            break;

                        case "get_order_copy_system":
                            // On an error for get_order_copy_system, the follow-up still runs,
                            // just as it does on success.
                            HandleRRSystemFinish();
                            break;
                    }
                    return;
                }
                // Account records are only buffered here, not shown, so the grid is built in one
                // pass at finish. A system reply keeps the first value of its field in PRI_sSystem
                // only when that field is present.
                switch (oOMReq.OMgetRequest())
                {
                    case "get_order_copy_accounts":
                        HandleRR(oMnm);
                        break;

                    case "get_order_copy_system":
                        if (oMnm.OMgetFieldCount(53628) > 0)
                        {
                            PRI_sSystem = oMnm.OMgetDataString(53628, 0);
                        }
                        break;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// This can be reached from the connection's callback, so it reposts itself to the UI
        /// thread with BeginInvoke and returns. GetTraderData runs only when the login's user type
        /// string equals "3".
        /// </summary>
        private void HandleRRSystemFinish()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(HandleRRSystemFinish));
                    return;
                }
                if (AppMain.PUB_oLoginDetails.sUserType == 3.ToString()) GetTraderData();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Replays the buffered records on the UI thread in arrival order with bRR set. Order
        /// matters: a follower that comes before its leader creates a hidden placeholder leader
        /// row, and the later leader record makes that row visible. HandleCopyData catches its own
        /// exceptions, so one bad record does not stop the rest. The cache is cleared after the
        /// loop so no record is applied twice, and the selection is cleared last.
        /// </summary>
        private void HandleRRFinish()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(HandleRRFinish));
                    return;
                }
                for (int i = 0; i < PRI_oCopyCache.Count; i++) HandleCopyData(PRI_oCopyCache[i],true);
                PRI_oCopyCache.Clear();
                PRI_oGrid.SelectedRows.Clear();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Finds or creates the top-level row for a leader, then rewrites all of its cells. Lookup
        /// tries PRI_oTagListL first. On a miss, it reuses the last grid row if that row's Account
        /// cell already holds the leader key; otherwise it adds a new row. In both cases the row is
        /// registered, so the dictionary Add cannot meet a duplicate key. Returns null on failure,
        /// and AddFollowerRow checks for that.
        /// </summary>
        private DataRow AddLeaderRow(CopyData oCopyFrom, bool bRR = false)
        {
            try
            {
                DataRow oNewRow;
                bool bNew = false;
                if (!PRI_oTagListL.TryGetValue(oCopyFrom.sLeaderKey, out oNewRow))
                {
                    int iRowCount = PRI_oGrid.DataRows.Count;
                    if (iRowCount > 0 && (PRI_oGrid.DataRows[iRowCount-1].Cells["Account"].Value as String) == oCopyFrom.sLeaderKey) //on fcm null
                    {
                        oNewRow = PRI_oGrid.DataRows[iRowCount-1];
                    }
                    else
                    {
                        oNewRow = PRI_oGrid.DataRows.AddNew();
                        bNew = true;
                    }                    
                    oNewRow.Tag = oCopyFrom.sLeaderKey;
                    PRI_oTagListL.Add(oCopyFrom.sLeaderKey, oNewRow);
                }
                oNewRow.Cells["T"].Value = "Copy From";
                oNewRow.Cells["Account"].Value = oCopyFrom.sLeaderAcc;
                oNewRow.Cells["Account"].ReadOnly = true;
                oNewRow.Cells["Account Name"].Value = MainFrame.getAccountField(oCopyFrom.sLeaderKey, AccountField.Name);
                oNewRow.Cells["Account Name"].ReadOnly = true;
                // Only the exact string "enabled" shows Enabled; null or any other value shows
                // Disabled.
                if (oCopyFrom.sStatus == "enabled")
                {
                    oNewRow.Cells["Status"].Value = "Enabled";
                    oNewRow.Cells["Status"].ForeColor = PRI_oColEnable;
                    // The enable/disable label follows the current row and always offers the
                    // opposite of the row's status.
                    if (PRI_oGrid.CurrentRow == oNewRow) PRI_oLblEnDisAcc.Text = "Disable";
                    PRI_oBnDisableAll.Visible = true;
                }
                else
                {
                    oNewRow.Cells["Status"].Value = "Disabled";
                    oNewRow.Cells["Status"].ForeColor = PRI_oColDisable;
                    if (PRI_oGrid.CurrentRow == oNewRow) PRI_oLblEnDisAcc.Text = "Enable";
                    // The Disable All button is hidden only when IsAllDisabled reports that
                    // nothing enabled is left.
                    if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;
                }
                oNewRow.Cells["Enable All"].Value = "Enable All";
                oNewRow.Cells["Enable All"].MouseDown += oEnableAll_Click;
                oNewRow.Cells["Enable All"].ForeColor = PRI_oColEnable;
                oNewRow.Cells["Enable All"].ReadOnly = true;
                oNewRow.Cells["Disable All"].Value = "Disable All";
                oNewRow.Cells["Disable All"].MouseDown += oDisableAll_Click;
                oNewRow.Cells["Disable All"].ForeColor = Color.Red;
                oNewRow.Cells["Disable All"].ReadOnly = true;
                oNewRow.EndEdit();
                // The follower grid starts collapsed; AddFollowerRow expands it when a follower
                // row is written.
                oNewRow.DetailGrids[0].Collapse();  
                AddPlusRowDetail(oNewRow);
                // The row is always shown here. AddFollowerRow hides it again right after this
                // call when it only needs a placeholder for a leader that has not arrived yet.
                oNewRow.Visible = true;
                
                // Only a newly added row can take the selection. During replay (bRR) it does so
                // only if some row is already current, so an initial load does not pick one. An
                // interactive add always selects the new row.
                if (bNew)
                {
                    if (bRR)
                    {
                        if (PRI_oGrid.CurrentRow != null && oNewRow.Visible)
                        PRI_oGrid.CurrentRow = oNewRow;
                    }
                    else if (oNewRow.Visible)
                    {
                        PRI_oGrid.CurrentRow = oNewRow;
                    }
                }
                return oNewRow;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }
        /// <summary>
        /// Writes one follower row under its leader. If the leader row does not exist yet, a hidden
        /// placeholder leader row is created first. Follower rows are keyed by leader key followed
        /// by follower key; for example, leader "A" and follower "B" give the tag "AB". This lets
        /// the same account follow several leaders with separate rows.
        /// </summary>
        private void AddFollowerRow(CopyData oCopyTo, bool bRR = false)
        {
            try
            {
                DataRow oNewRow;
                DataRow oNewRow2;
                bool bNew = false;
                if (!PRI_oTagListL.TryGetValue(oCopyTo.sLeaderKey, out oNewRow2))
                {
                    oNewRow2 = AddLeaderRow(new CopyData(oCopyTo.sLeaderAcc, oCopyTo.sLeaderKey, null, null)); 
                    // If the placeholder leader row could not be built there is no detail grid to
                    // add to, so the follower is dropped.
                    if (oNewRow2 == null) return;
                    oNewRow2.Visible = false;
                }
                string sTag = oCopyTo.sLeaderKey + oCopyTo.sFollowerKey;
                if (!PRI_oTagListF.TryGetValue(sTag, out oNewRow))
                {
                    int iRowCount = oNewRow2.DetailGrids[0].DataRows.Count;
                    // On a tag miss, the last detail row is reused when its Account cell already
                    // equals the follower account; otherwise a new row is added.
                    if (iRowCount > 0 && (oNewRow2.DetailGrids[0].DataRows[iRowCount-1].Cells["Account"].Value as String) == oCopyTo.sFollowerAcc)
                    {
                        oNewRow = oNewRow2.DetailGrids[0].DataRows[iRowCount-1];
                    }
                    else
                    {
                        oNewRow = oNewRow2.DetailGrids[0].DataRows.AddNew();
                        bNew = true;
                    }                    
                    oNewRow.Tag = oCopyTo.sFollowerKey;
                    PRI_oTagListF.Add(sTag, oNewRow);
                    // When the add dialog's LeaderLey is this leader, the follower is removed from
                    // the dialog's candidates so it cannot be offered twice.
                    if (PRI_oAdd.LeaderLey == oCopyTo.sLeaderKey) PRI_oAdd.RemoveFollower(oCopyTo.sFollowerAcc);
                }
                oNewRow.Cells["T"].Value = "Copy To";
                oNewRow.Cells["Account"].Value = oCopyTo.sFollowerAcc;
                oNewRow.Cells["Account"].ReadOnly = true;
                oNewRow.Cells["Account Name"].Value = MainFrame.getAccountField(oCopyTo.sFollowerKey, AccountField.Name);
                oNewRow.Cells["Account Name"].ReadOnly = true;
                // Settings cells are locked while a follower is enabled and editable only while it
                // is disabled, so multiplier, rounding and market conversion can change only on a
                // disabled link.
                if (oCopyTo.sStatus == "enabled")
                {
                    oNewRow.Cells["Status"].Value = "Enabled";
                    oNewRow.Cells["Status"].ForeColor = PRI_oColEnable;
                    oNewRow.Cells["Qty Multiplier"].ReadOnly = true;
                    oNewRow.Cells["Fractional Qty Rounding"].ReadOnly = true;
                    oNewRow.Cells["Convert to Market After Leader's Order is Filled"].ReadOnly = true;
                    if (PRI_oGrid.CurrentRow == oNewRow) PRI_oLblEnDisAcc.Text = "Disable";
                    PRI_oBnDisableAll.Visible = true;
                }
                else
                {
                    oNewRow.Cells["Status"].Value = "Disabled";
                    oNewRow.Cells["Status"].ForeColor = PRI_oColDisable;
                    oNewRow.Cells["Qty Multiplier"].ReadOnly = false;
                    oNewRow.Cells["Fractional Qty Rounding"].ReadOnly = false;
                    oNewRow.Cells["Convert to Market After Leader's Order is Filled"].ReadOnly = false;
                    if (PRI_oGrid.CurrentRow == oNewRow) PRI_oLblEnDisAcc.Text = "Enable";
                    if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;
                }                
                oNewRow.Cells["Qty Multiplier"].Value = oCopyTo.sQtyMul;
                oNewRow.Cells["Fractional Qty Rounding"].Value = GetQtyRoundDisplay(oCopyTo.sQtyRound);
                // When MainFrame.IsEmpty reports the value empty, the cell shows NOT_SET and its
                // Tag is left as it was; otherwise the value goes into both Value and Tag.
                if (MainFrame.IsEmpty(oCopyTo.sMktAfter))
                {
                    oNewRow.Cells["Convert to Market After Leader's Order is Filled"].Value = NOT_SET;
                }
                else
                {
                    oNewRow.Cells["Convert to Market After Leader's Order is Filled"].Value = oCopyTo.sMktAfter;
                    oNewRow.Cells["Convert to Market After Leader's Order is Filled"].Tag = oCopyTo.sMktAfter;
                }
                oNewRow.EndEdit();
                // The leader's detail grid is expanded so the follower is visible, and the footer
                // row is added only if the grid has none yet.
                if (oNewRow2.DetailGrids[0].Collapsed) oNewRow2.DetailGrids[0].Expand();
                if (oNewRow2.DetailGrids[0].FooterRows.Count == 0) AddPlusRowDetail(oNewRow2);
                // As with leaders, only a newly added follower row takes the selection, and never
                // during replay.
                if (bNew && !bRR && oNewRow.Visible) PRI_oGrid.CurrentRow = oNewRow;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Applies one parsed record to the model and the grid. There are four cases: leader
        /// remove, leader add or update, follower remove, and follower add or update. A record
        /// whose sType is neither LEADER nor FOLLOWER changes nothing.
        /// </summary>
        private void HandleCopyData(CopyData oData, bool bRR = false)
        {
            DataRow oRow;
            try
            {
                if (oData.sType == LEADER)
                {
                    if (oData.bRemove)
                    {
                        // A remove for a leader that is not in the model is ignored.
                        if (!PRI_oCopyTrades.Contains(oData.sLeaderKey)) return;
                        var oCopyFrom = PRI_oCopyTrades[oData.sLeaderKey];                       
                        if (PRI_oTagListL.TryGetValue(oData.sLeaderKey, out oRow))
                        {
                            PRI_oTagListL.Remove(oData.sLeaderKey);                            
                            oRow.Remove();                            
                            if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;                            
                        }
                        // The follower list is read before the leader entry is dropped, so each
                        // follower tag can still be rebuilt and removed from PRI_oTagListF.
                        for (int j = 0, jCt = oCopyFrom.PUB_oCopyTos.Count; j < jCt; j++)
                        {
                            PRI_oTagListF.Remove(oData.sLeaderKey + oCopyFrom.PUB_oCopyTos[j].sFollowerKey);
                        }
                        PRI_oCopyTrades.Remove(oData.sLeaderKey);                        
                    }
                    else // add
                    {
                        // A new leader gets a model entry and a row. It returns early because
                        // AddLeaderRow has already made the row visible.
                        if (!PRI_oCopyTrades.Contains(oData.sLeaderKey))
                        {
                            var oCopyFrom = new CopyList();
                            oCopyFrom.PUB_sIBId = oData.sIBId;
                            oCopyFrom.PUB_sLeaderAcc = oData.sLeaderAcc;
                            oCopyFrom.PUB_sLeaderKey = oData.sLeaderKey;
                            PRI_oCopyTrades.Add(oCopyFrom);
                            AddLeaderRow(oData, bRR);
                            return;
                        }
                        else
                        {
                            // For a known leader only the status cell, its colour and the buttons
                            // are refreshed; the account and name cells keep their values.
                            if (PRI_oTagListL.TryGetValue(oData.sLeaderKey, out oRow))
                            {
                                if (oData.sStatus == "enabled")
                                {
                                    oRow.Cells["Status"].Value = "Enabled";
                                    oRow.Cells["Status"].ForeColor = PRI_oColEnable;
                                    if (PRI_oGrid.CurrentRow == oRow) PRI_oLblEnDisAcc.Text = "Disable";
                                    PRI_oBnDisableAll.Visible = true;
                                }
                                else
                                {
                                    oRow.Cells["Status"].Value = "Disabled";
                                    oRow.Cells["Status"].ForeColor = PRI_oColDisable;
                                    if (PRI_oGrid.CurrentRow == oRow) PRI_oLblEnDisAcc.Text = "Enable";
                                    if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;
                                }
                            }
                        }
                        // This reveals a placeholder row that AddFollowerRow hid when a follower
                        // arrived first. Both branches make it current, because Visible was set
                        // true just before the checks.
                        if(PRI_oTagListL.TryGetValue(oData.sLeaderKey, out oRow) && !oRow.Visible)
                        {
                            oRow.Visible = true;
                            if (bRR)
                            {
                                if (oRow.Visible)
                                PRI_oGrid.CurrentRow = oRow;
                            }
                            else if (oRow.Visible)
                            {
                                PRI_oGrid.CurrentRow = oRow;
                            }
                        }
                    }
                }
                else if (oData.sType == FOLLOWER)
                {
                    if (oData.bRemove)
                    {
                        // A follower remove under an unknown leader is ignored. Otherwise the row
                        // and its tag go first, then the follower is dropped from the leader's
                        // list by key. The leader entry stays even when no followers remain.
                        if (!PRI_oCopyTrades.Contains(oData.sLeaderKey)) return;
                        var oCopyFrom = PRI_oCopyTrades[oData.sLeaderKey];
                        string sTag = oData.sLeaderKey + oData.sFollowerKey;
                        if (PRI_oTagListF.TryGetValue(sTag, out oRow))
                        {
                            PRI_oTagListF.Remove(sTag);
                            oRow.Remove();
                            if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;
                        }
                        oCopyFrom.PUB_oCopyTos.Remove(oData.sFollowerKey);
                    }
                    else
                    {
                        // When the leader is not in the model yet, only a model entry is made
                        // here. AddFollowerRow then builds a hidden placeholder row for it.
                        CopyData oCopyTo = new CopyData();
                        CopyList oCopyFrom;
                        if (!PRI_oCopyTrades.Contains(oData.sLeaderKey))
                        {
                            oCopyFrom = new CopyList();
                            oCopyFrom.PUB_sIBId = oData.sIBId;
                            oCopyFrom.PUB_sLeaderAcc = oData.sLeaderAcc;
                            oCopyFrom.PUB_sLeaderKey = oData.sLeaderKey;
                            PRI_oCopyTrades.Add(oCopyFrom);
                        }
                        else
                        {
                            oCopyFrom = PRI_oCopyTrades[oData.sLeaderKey];
                        } 
                        if (!oCopyFrom.PUB_oCopyTos.Contains(oData.sFollowerKey))
                        {
                            oCopyTo = new CopyData();
                            oCopyTo.sFollowerAcc = oData.sFollowerAcc;
                            oCopyTo.sIBId = oData.sIBId;
                            oCopyTo.sFollowerKey = oData.sFollowerKey;                                
                            oCopyTo.sLeaderAcc = oData.sLeaderAcc;
                            oCopyTo.sLeaderKey = oData.sLeaderKey;
                            oCopyFrom.PUB_oCopyTos.Add(oCopyTo);
                        }
                        else
                        {
                            oCopyTo = oCopyFrom.PUB_oCopyTos[oData.sFollowerKey];
                        }
                        // Only fields the record actually carries overwrite stored values, so
                        // partial updates merge. For example, a record with only status "disabled"
                        // changes the status and keeps a stored multiplier of "2".
                        if (oData.sMktAfter != null)
                        {
                            oCopyTo.sMktAfter = oData.sMktAfter;
                        }
                        if (oData.sQtyMul != null)
                        {
                            oCopyTo.sQtyMul = oData.sQtyMul;
                        }
                        if (oData.sQtyRound != null)
                        {
                            oCopyTo.sQtyRound = oData.sQtyRound;
                        }
                        if (oData.sStatus != null)
                        {
                            oCopyTo.sStatus = oData.sStatus;
                        }
                        AddFollowerRow(oCopyTo, bRR);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Builds one leader row per model entry and one detail row per follower, straight from
        /// PRI_oCopyTrades. The rows are not registered in PRI_oTagListL or PRI_oTagListF.
        /// </summary>
        private void HandleRRFinis_Old()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(HandleRRFinish));
                    return;
                }
                DataRow oRow;
                DataRow oRowF;
                CopyList oCopyFrom;
                CopyData oCopyTo;
                for (int i = 0; i < PRI_oCopyTrades.Count; i++)
                {
                    oCopyFrom = PRI_oCopyTrades[i];
                    oRow = PRI_oGrid.DataRows.AddNew();
                    oRow.Cells["T"].Value = "Copy From";
                    oRow.Cells["Account"].Value = oCopyFrom.PUB_sLeaderAcc;
                    oRow.Cells["Account Name"].Value = MainFrame.getAccountField(oCopyFrom.PUB_sLeaderKey, AccountField.Name);
                    oRow.Cells["Enable All"].Value = "Enable All";
                    oRow.Cells["Enable All"].MouseDown += oEnableAll_Click;
                    oRow.Cells["Enable All"].ForeColor = PRI_oColEnable;
                    oRow.Cells["Enable All"].ReadOnly = true;
                    oRow.Cells["Disable All"].Value = "Disable All";
                    oRow.Cells["Disable All"].MouseDown += oDisableAll_Click;
                    oRow.Cells["Disable All"].ForeColor = Color.Red;
                    oRow.Cells["Disable All"].ReadOnly = true;
                    oRow.Tag = oCopyFrom.PUB_sLeaderKey;
                    oRow.EndEdit();
                    // A leader with no followers gets only the footer row and skips the follower
                    // loop.
                    if (oCopyFrom.PUB_oCopyTos.Count == 0)
                    {
                        AddPlusRowDetail(oRow);
                        continue;
                    }
                    else
                    {
                        for (int j = 0, jCt = oCopyFrom.PUB_oCopyTos.Count; j < jCt; j++)
                        {
                            oCopyTo = oCopyFrom.PUB_oCopyTos[j];
                            oRowF = oRow.DetailGrids[0].DataRows.AddNew();
                            oRowF.Cells["T"].Value = "Copy To";
                            oRowF.Cells["Account"].Value = oCopyTo.sFollowerAcc;
                            oRowF.Cells["Account Name"].Value = MainFrame.getAccountField(oCopyTo.sFollowerKey, AccountField.Name);
                            if (oCopyTo.sStatus == "enabled")
                            {
                                oRowF.Cells["Status"].Value = "Enabled";
                                oRowF.Cells["Status"].ForeColor = PRI_oColEnable;
                                PRI_oBnDisableAll.Visible = true;
                            }
                            else
                            {
                                oRowF.Cells["Status"].Value = "Disabled";                           
                                oRowF.Cells["Status"].ForeColor = PRI_oColDisable;
                                if (IsAllDisabled()) PRI_oBnDisableAll.Visible = false;
                            }
                            oRowF.Cells["Qty Multiplier"].Value = oCopyTo.sQtyMul;
                            oRowF.Cells["Fractional Qty Rounding"].Value = GetQtyRoundDisplay(oCopyTo.sQtyRound);
                            if (MainFrame.IsEmpty(oCopyTo.sMktAfter))
                            {
                                oRowF.Cells["Convert to Market After Leader's Order is Filled"].Value = NOT_SET;
                            }
                            else
                            {
                                oRowF.Cells["Convert to Market After Leader's Order is Filled"].Value = oCopyTo.sMktAfter;
                            }
                            oRowF.EndEdit();
                            oRowF.Tag = oCopyTo.sFollowerKey;
                            oRow.DetailGrids[0].Expand();
                            if (oRow.DetailGrids[0].FooterRows.Count == 0) AddPlusRowDetail(oRow);
                        } 
                    }
                }                
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        private void oDisableAll_Click(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                // Only a single left click acts; the handler passes the row that owns the clicked
                // cell.
                if (oArgs.Clicks == 1 && oArgs.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    EnDisAll((oSender as Cell).ParentRow as DataRow, false);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        private void oEnableAll_Click(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Clicks == 1 && oArgs.Button == System.Windows.Forms.MouseButtons.Left) 
                {
                    EnDisAll((oSender as Cell).ParentRow as DataRow, true);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Applies one status to all followers of a leader. For a leader row, that is the rows of
        /// its detail grid. For a follower row, it is the grid that holds it, meaning its siblings
        /// under the same leader. Each row goes to EnDisCopyTrade; the leader row itself is not
        /// passed. A null row only shows a prompt.
        /// </summary>
        private void EnDisAll(DataRow oRow, bool bEnable)
        {
            try
            {
                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                DetailGrid oGrid;
                if (IsLeader(oRow))
                {
                    oGrid = oRow.DetailGrids[0];
                }
                else // if its a follower row
                {
                    oGrid = oRow.ParentGrid;
                }
                for (int i = 0, iCt = oGrid.DataRows.Count; i < iCt; i++)
                {
                    EnDisCopyTrade(oGrid.DataRows[i], bEnable);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        public void HandleBrd(OMNM oMnm)
        {
        }
        /// <summary>
        /// Parses one data message and buffers it. Messages that do not parse to a record (null)
        /// are dropped, and nothing is shown until HandleRRFinish replays the buffer.
        /// </summary>
        private void HandleRR(OMNM oMnm)
        {
            try
            {
                var oData = ProcessCopyData(oMnm);
                if (oData == null) return;
                PRI_oCopyCache.Add(oData);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
        /// <summary>
        /// Turns one message into a CopyData. The FCM and IB ids are always read, and account keys
        /// come from GenerateAccKey with the IB id. A follower account field makes the record
        /// FOLLOWER; a leader account field alone makes it LEADER; with neither, it returns null.
        /// Optional fields stay null when absent, which the merge in HandleCopyData relies on to
        /// keep stored values. Being static, it can be called without a form instance.
        /// </summary>
        public static CopyData ProcessCopyData(OMNM oMnm)
        {
            try
            {
                CopyData oData = new CopyData();
                oData.sFCMId = oMnm.OMgetDataString(54013, 0);
                oData.sIBId = oMnm.OMgetDataString(54014, 0);
                if (oMnm.OMgetFieldCount(58205) > 0) // follower_acct_id
                {
                    oData.sFollowerAcc = oMnm.OMgetDataString(58205, 0);
                    oData.sFollowerKey = AppMain.GenerateAccKey(oData.sIBId, oData.sFollowerAcc);
                    oData.sType = FOLLOWER;
                }
                if (oMnm.OMgetFieldCount(58203) > 0) // leade_acct_id
                {
                    oData.sLeaderAcc = oMnm.OMgetDataString(58203, 0);
                    oData.sLeaderKey = AppMain.GenerateAccKey(oData.sIBId, oData.sLeaderAcc);
                    // When both account fields are present the record stays FOLLOWER and simply
                    // carries both keys.
                    if (oData.sType == null) oData.sType = LEADER;
                }
                if (oData.sType == null) return null;
                // bRemove is set when the action field equals any one of the three remove names;
                // any other action leaves it false, meaning add or update.
                if (oMnm.OMgetDataString(54288, 0) == "omd_remove_order_copy_follower_account" || oMnm.OMgetDataString(54288, 0) == "omd_remove_order_copy_leader_account" || oMnm.OMgetDataString(54288, 0) == "omd_remove_order_copy_account") oData.bRemove = true;
                if (oMnm.OMgetFieldCount(57128) > 0)
                {
                    oData.sMktAfter = oMnm.OMgetDataString(57128, 0);
                    // A field that is present but null becomes an empty string, so the merge in
                    // HandleCopyData overwrites the stored value instead of skipping it.
                    if (oData.sMktAfter == null) oData.sMktAfter = string.Empty;
                }
                if (oMnm.OMgetFieldCount(57126) > 0) // multiplier
                {
                    oData.sQtyMul = oMnm.OMgetDataString(57126, 0);
                }
                if (oMnm.OMgetFieldCount(24000) > 0) // round
                {
                    oData.sQtyRound = oMnm.OMgetDataString(24000, 0);
                } 
                if (oMnm.OMgetFieldCount(58201) > 0) // status
                {
                    oData.sStatus = oMnm.OMgetDataString(58201, 0);
                }
                return oData;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }
        #endregion     
    }
}
