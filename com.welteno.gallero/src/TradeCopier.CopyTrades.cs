/*
 * Styles the copy-trade grids and turns user edits and clicks into requests on
 * AppMain.PUB_oOmneConn that create, update, enable or disable leader and follower accounts, or
 * fetch the copy system and copy accounts. StylizeGrid wires the paint, click and edit handlers
 * onto a detail grid's header and row template. The Status cell handler toggles state through
 * EnDisCopyTrade, and the edit handlers and ValidateAccount check new accounts against
 * PRI_oTagListL (leader keys) and PRI_oTagListF (leader tag plus follower key). The create, update
 * and enable/disable requests are built only after ValidateAccess passes. Each request passes this
 * form as the callback and a LEADER, FOLLOWER or null tag, and the returned handle overwrites
 * PRI_oRequest.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class TradeCopier : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region eventhandle
        /// <summary>
        /// Paints a main-grid column header cell by hand. The background fill starts 8 pixels below
        /// the cell top, and the text is drawn in the cell rectangle shrunk by 4 pixels at the top
        /// and bottom. A header whose Tag is set also gets a 1-pixel gradient stripe, from the
        /// accent colour to yellow, on its left and right edges, starting a third of the way down.
        /// For a 30-pixel-high cell the stripes start at y = 10.
        /// </summary>
        private void oMCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                // A cast with as yields null for a sender of another type, so the GetTextToPaint
                // call below would throw; the catch only logs it.
                var oMCell = oSender as ColumnManagerCell;

                oArgs.Graphics.FillRectangle(
                    new SolidBrush(PRI_oGrid.BackColor),
                    new Rectangle(oArgs.ClientRectangle.Left, oArgs.ClientRectangle.Top + 8, oArgs.ClientRectangle.Width - 1, oArgs.ClientRectangle.Height)
                );

                var pen = new Pen(Color.FromArgb(255, 101, 0, 0));

                oArgs.Graphics.DrawString(oMCell.GetTextToPaint(), oMCell.Font, new SolidBrush(oMCell.ForeColor),
                    Rectangle.Inflate(oArgs.ClientRectangle, 0, -4), oMCell.GetStringFormatToPaint());

                // Tag is used only as a flag here: any non-null value turns on the edge stripes.
                if (((oSender as ColumnManagerCell)).Tag != null)
                {
                    var height = (int)(oArgs.ClientRectangle.Height / 3.0);
                    // left side
                    var tr = new Rectangle(0, height, 1, oArgs.ClientRectangle.Height);
                    // The 90-degree angle makes the gradient run top to bottom, from
                    // PRI_oColAccAccent to yellow.
                    var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(tr, PRI_oColAccAccent, Color.Yellow, 90, false);
                    oArgs.Graphics.FillRectangle(lgb, tr);

                    // right side
                    tr = new Rectangle(oArgs.ClientRectangle.Width - 1, height, 1, oArgs.ClientRectangle.Height);
                    lgb = new System.Drawing.Drawing2D.LinearGradientBrush(tr, PRI_oColAccAccent, Color.Yellow, 90, false);
                    oArgs.Graphics.FillRectangle(lgb, tr);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Detail-grid version of the header painter. The whole cell is filled with the grid
        /// background, and the text is drawn 4 pixels higher than the cell rectangle so it sits
        /// toward the top of the tall header row set up in StylizeGrid. The stripe logic is the
        /// same as in oMCell_Paint.
        /// </summary>
        private void oMCellDetail_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                var oMCell = oSender as ColumnManagerCell;

                oArgs.Graphics.FillRectangle(
                    new SolidBrush(PRI_oGrid.BackColor),
                    oArgs.ClientRectangle
                );

                var pen = new Pen(Color.FromArgb(255, 101, 0, 0));

                oArgs.Graphics.DrawString(oMCell.GetTextToPaint(), oMCell.Font, new SolidBrush(oMCell.ForeColor),
                    new Rectangle(oArgs.ClientRectangle.X, oArgs.ClientRectangle.Y - 4, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height), oMCell.GetStringFormatToPaint());

                if (((oSender as ColumnManagerCell)).Tag != null)
                {
                    // The stripes start one third of the way down the cell. For a 45-pixel header
                    // this is y = 15.
                    var height = (int)(oArgs.ClientRectangle.Height / 3.0);
                    // left side
                    var tr = new Rectangle(0, height, 1, oArgs.ClientRectangle.Height);
                    var lgb = new System.Drawing.Drawing2D.LinearGradientBrush(tr, PRI_oColAccAccent, Color.Yellow, 90, false);
                    oArgs.Graphics.FillRectangle(lgb, tr);

                    // right side
                    tr = new Rectangle(oArgs.ClientRectangle.Width - 1, height, 1, oArgs.ClientRectangle.Height);
                    lgb = new System.Drawing.Drawing2D.LinearGradientBrush(tr, PRI_oColAccAccent, Color.Yellow, 90, false);
                    oArgs.Graphics.FillRectangle(lgb, tr);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Handler for clicks on a detail grid's top and bottom margins. It commits any edit in
        /// progress on the main grid's current cell, then clears the current cell and row, so
        /// clicking empty space deselects.
        /// </summary>
        private void oGd_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGrid.CurrentCell != null)
                {
                    if (PRI_oGrid.CurrentCell.IsBeingEdited)
                    {
                        // LeaveEdit(true) keeps the edited value rather than discarding it. The
                        // cell must leave edit mode before CurrentCell is cleared.
                        PRI_oGrid.CurrentCell.LeaveEdit(true);
                    }

                    PRI_oGrid.CurrentCell = null;
                }

                PRI_oGrid.CurrentRow = null;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion

        /// <summary>
        /// Applies the detail-grid look and hooks up the per-column behaviour. It replaces the
        /// grid's data row template with a CustomDataRow, so the template settings and cell
        /// handlers below apply to every data row created from the template afterwards.
        /// </summary>
        private void StylizeGrid(DetailEx oGd)
        {
            try
            {
                // Set text color
                oGd.DataRowTemplate.ForeColor = PRI_oColTxtDetail;

                ((Row)oGd.TopMargin).Height = 0;
                ((Row)oGd.BottomMargin).Height = 10;
                // Both margins share oGd_Click, so a click above or below the rows clears the main
                // grid's selection.
                oGd.TopMargin.Click += oGd_Click;
                oGd.BottomMargin.Click += oGd_Click;
                ((Row)oGd.BottomMargin).RowSelector.Visible = false;
                ((Row)oGd.TopMargin).RowSelector.Visible = false;

                // The template is swapped here. The foreach over oGd.DataRowTemplate.Cells further
                // down therefore walks the cells of this CustomDataRow.
                var drOb = new CustomDataRow();
                oGd.DataRowTemplate = drOb;
                #region Table Row template

                ((Row)drOb).CanBeSelected = true;

                // RowSelector
                ((Row)drOb).RowSelector.BackColor = PRI_oGrid.BackColor;
                ((Row)drOb).RowSelector.ForeColor = PRI_oGrid.BackColor;

                ((Row)drOb).RowSelector.Paint += RowSelector_Paint;
                #endregion

                ((Row)drOb).MinHeight = 26;

                // Row-level colours. Cells that set their own BackColor or ForeColor in the switch
                // below take those values instead.
                drOb.ForeColor = PRI_oColTxtDetailAccent;
                drOb.BackColor = PRI_oColDetailDisAccent;
                ((Row)drOb).CanBeSelected = true;

                // Header Row
                if (oGd.HeaderRows.Count > 0)
                {
                    // Only the first header row is styled, and only if it is a ColumnManagerRow.
                    // Otherwise hdRow is null and the next line throws into the catch.
                    var hdRow = oGd.HeaderRows[0] as ColumnManagerRow;
                    ((Row)hdRow).MinHeight = 45;

                    ((Row)hdRow).RowSelector.Paint += RowSelector_Paint2;

                    // Each header cell is painted by oMCellDetail_Paint and gets hover handlers.
                    // Bottom alignment keeps the captions next to the data.
                    foreach (ColumnManagerCell hd in hdRow.Cells)
                    {
                        hd.BackColor = PRI_oGrid.BackColor;
                        hd.Paint += oMCellDetail_Paint;
                        hd.MouseEnter += oMCell_MouseEnter;
                        hd.MouseLeave += oMCell_MouseLeave;
                        hd.VerticalAlignment = VerticalAlignment.Bottom;
                        hd.HorizontalAlignment = HorizontalAlignment.Center;
                        hd.ForeColor = Color.WhiteSmoke;
                    }
                }

                foreach (DataCell cell in oGd.DataRowTemplate.Cells)
                {
                    #region Table Cell template
                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                    cell.VerticalAlignment = VerticalAlignment.Center;

                    // Every data cell gets the shared mouse-down, paint and click handlers. The
                    // switch then adds handlers by column FieldName, and those run in addition to
                    // the shared ones.
                    cell.MouseDown += oCell_MouseDown;
                    cell.Paint += oCellDetail_Paint;
                    cell.Click += oCell_Click;

                    cell.BackColor = PRI_oColDetailDis;

                    // Cases match the exact column captions. A renamed column falls to the default
                    // branch and loses its edit handlers.
                    switch (cell.FieldName)
                    {
                        // Account cells check the new value against the leader and follower lists
                        // before the edit is accepted (see oAcc_LeavingEdit).
                        case "Account":
                            cell.LeavingEdit += oAcc_LeavingEdit;
                            cell.EditLeft += oAccountFollower_EditLeft;
                            break;
                        // oROCell_Click warns the user when this cell is read-only. The entering,
                        // leaving and left-edit handlers manage the edit itself.
                        case "Convert to Market After Leader's Order is Filled":
                            cell.Click += oROCell_Click;
                            cell.EnteringEdit += oMarketAfter_EnteringEdit;
                            cell.LeavingEdit += oMarketAfter_LeavingEdit;
                            cell.EditLeft += oMarketAfter_EditLeft;
                            cell.ForeColor = PRI_oColTxtDetail;
                            break;
                        // This column reuses oMarketAfter_LeavingEdit as its leaving-edit handler,
                        // and shares oMul_EditLeft with the rounding column.
                        case "Qty Multiplier":
                            cell.Click += oROCell_Click;
                            cell.EnteringEdit += oQtyMul_EnteringEdit;
                            cell.LeavingEdit += oMarketAfter_LeavingEdit;
                            cell.ForeColor = PRI_oColTxtDetail;
                            cell.EditLeft += oMul_EditLeft;
                            break;
                        case "Fractional Qty Rounding":
                            cell.Click += oROCell_Click;
                            cell.EditLeft += oMul_EditLeft;
                            break;
                        // Status is never edited in place. It is read-only and toggled on mouse
                        // down by oEnDisCell_Click, which sends the enable or disable request.
                        case "Status":
                            cell.BackColor = PRI_oColDetailDisAccent;
                            cell.ReadOnly = true;
                            cell.MouseDown += oEnDisCell_Click;
                            cell.ForeColor = PRI_oColTxtDetailAccent;
                            break;
                        // The T column is display-only, with the accent background.
                        case "T":
                            cell.BackColor = PRI_oColDetailDisAccent;
                            cell.ReadOnly = true;
                            break;
                        default:
                            cell.ForeColor = PRI_oColTxtDetail;
                            break;
                    }
                    #endregion
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #region eventhandle child

        /// <summary>
        /// Runs on clicks to editable setting cells. When the cell is read-only it shows a message
        /// saying editing is blocked while the status is enabled. Otherwise it does nothing.
        /// </summary>
        private void oROCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                var oCell = oSender as Cell;

                if (oCell.ReadOnly)
                {
                    AppMain.pMessage("Editing not available when the status is enabled");
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Validates a newly typed account before the edit is committed. The account is turned into
        /// a key with GenerateAccKey and the current sIBID. Setting oArgs.Cancel rejects the
        /// leave-edit, so a duplicate value is not stored.
        /// </summary>
        private void oAcc_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                string accountId = oArgs.NewValue as string;
                string key = AppMain.GenerateAccKey(AppMain.PUB_oLoginDetails.sIBID, accountId);
                // An account that is already a leader cannot be added again in any grid.
                if (PRI_oTagListL.ContainsKey(key))
                {
                    AppMain.pMessage("Already added as a leader");
                    oArgs.Cancel = true;
                }
                // In a leader's detail grid only that leader's followers count, since the same
                // account may follow other leaders; in the leader grid every follower counts.
                DataRow oLeader = ((Cell)oSender).ParentGrid.ParentDataRow;
                // Follower keys in PRI_oTagListF are the leader row's Tag string followed by the
                // account key. With Tag "A" and key "B", the lookup is "AB".
                if (oLeader == null ? IsFollowerKey(key) : PRI_oTagListF.ContainsKey(oLeader.Tag as string + key))
                {
                    AppMain.pMessage("Already added as a follower");
                    oArgs.Cancel = true;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Applies the same enable or disable request to every other selected row of the main grid.
        /// The caller handles the clicked row itself.
        /// </summary>
        private void EnDisOtherRows(DataRow oRowIn, bool bEnDis)
        {
            try
            {
                foreach (DataRow oRow in PRI_oGrid.SelectedRows)
                {
                    // Both sides are cast to object so the comparison is by reference, which skips
                    // exactly the row passed in.
                    if ((object)oRow != (object)oRowIn)
                    {
                        EnDisCopyTrade(oRow, bEnDis);
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Toggles copying for the clicked row and all other selected main-grid rows. Only a single
        /// left click acts. A double click or right click does nothing.
        /// </summary>
        private void oEnDisCell_Click(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                var oCell = oSender as Cell;
                var dr = oCell.ParentRow as DataRow;

                if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left)
                {
                    // The comparison ignores case. A status of "Enabled" or "enabled" sends a
                    // disable, and any other value, including null, sends an enable.
                    if (string.Compare("enabled", oCell.Value as string, true) == 0)
                    {
                        EnDisCopyTrade(dr, false);
                        EnDisOtherRows(dr, false);
                    }
                    else
                    {
                        EnDisCopyTrade(dr, true);
                        EnDisOtherRows(dr, true);
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion

        /// <summary>
        /// Sends the row's current settings to the server. For a follower row (IsLeader false) it
        /// sends every editable column, with the parent leader row's Account as the leader. For a
        /// leader row it sends only the account and a "disabled" status.
        /// </summary>
        private void SetCopyTrade(DataRow oRow)
        {
            try
            {
                if (!ValidateAccess())
                {
                    return;
                }

                OmneRequestInfo request, leader;
                OmneRequestParams param;
                // A follower row lives in a leader's detail grid. Its ParentGrid.ParentDataRow
                // supplies the leader account, so the row must not be top-level.
                if (!IsLeader(oRow))
                {
                    #region copy to trade
                    request = new OmneRequestInfo();
                    request.PUB_sRequestName = "omd_set_order_copy_follower_account";
                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = (oRow.ParentGrid.ParentDataRow as CellRow).Cells["Account"].Value as string;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58205;
                    param.PUB_sValue = (oRow as CellRow).Cells["Account"].Value as string;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    // The grid shows "Enabled" or "Disabled", and the request carries the
                    // lowercase form. Any text other than exactly "Enabled" is sent as "disabled".
                    param.PUB_sValue = (oRow as CellRow).Cells["Status"].Value as string == "Enabled" ? "enabled" : "disabled";
                    request.PUB_oRequestParams.Add(param);

                    // Convert to market after the leader's order is filled
                    var cancelAfter = (oRow as CellRow).Cells["Convert to Market After Leader's Order is Filled"].Value as string;
                    // The parameter is left out when the cell is empty. Integer text is passed
                    // through as-is, and other text is sent as an empty value: "5" is sent as "5",
                    // and "5.5" or "abc" as "".
                    if (!string.IsNullOrEmpty(cancelAfter))
                    {
                        param = new OmneRequestParams();
                        param.PUB_iMnmIdKey = 57128;

                        if (!int.TryParse(cancelAfter, out int _))
                        {
                            param.PUB_sValue = "";
                        }
                        else
                        {
                            param.PUB_sValue = cancelAfter;
                        }

                        request.PUB_oRequestParams.Add(param);
                    }

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 57126;
                    // The multiplier is sent as the raw cell text, with no parsing here.
                    param.PUB_sValue = (oRow as CellRow).Cells["Qty Multiplier"].Value as string;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 24000;
                    // The rounding column's display text is mapped to the value the request
                    // expects by GetQtyRoundAPI.
                    param.PUB_sValue = GetQtyRoundAPI((oRow as CellRow).Cells["Fractional Qty Rounding"].Value as string);
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    request.PUB_oRequestParams.Add(param);

                    // The FOLLOWER tag goes with the request so the reply can be matched to a
                    // follower update when it comes back through this form's callback.
                    AppMain.PUB_oOmneConn.putINTRequest(request, this, FOLLOWER, out PRI_oRequest);
                    #endregion
                }
                else
                {
                    leader = new OmneRequestInfo();
                    leader.PUB_sRequestName = "omd_set_order_copy_leader_account";
                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = (oRow as CellRow).Cells["Account"].Value as string;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    // Saving a leader row always sends "disabled", whatever the row's Status cell
                    // shows.
                    param.PUB_sValue = "disabled";
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    leader.PUB_oRequestParams.Add(param);

                    #region leader trade
                    AppMain.PUB_oOmneConn.putINTRequest(leader, this, LEADER, out PRI_oRequest);
                    #endregion
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Checks an account picked for a new copy relationship. Returns a message describing the
        /// first failed check, or null when the account may be added. The checks run in order: not
        /// empty, present in the account store, not already a leader, and not already a follower.
        /// </summary>
        public string ValidateAccount(string sAccountId, string sLeaderKey = null)
        {
            try
            {
                // Copy From account not selected
                if (string.IsNullOrEmpty(sAccountId))
                {
                    return "Select an account";
                }

                // Keys are built from the logged-in sIBID and the account ID, the same way as in
                // oAcc_LeavingEdit, so both checks find the same entries.
                var key = AppMain.GenerateAccKey(AppMain.PUB_oLoginDetails.sIBID, sAccountId);

                // check the cache
                if (!AppMain.PUB_oAccountStore.Contains(key))
                {
                    return "Account not found";
                }

                // Check if copy from already exists
                if (PRI_oTagListL.ContainsKey(key))
                {
                    return "Copy From account already exists";
                }

                // Check if copy to account already exists
                if (sLeaderKey != null)
                {
                    var key2 = sLeaderKey + key;
                    if (PRI_oTagListF.ContainsKey(key2))
                    {
                        return "Copy To account already exists";
                    }
                }
                else
                {
                    if (IsFollowerKey(key))
                    {
                        return "Account already added as Copy To";
                    }
                }

                return null;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Creates a new copy entry from account IDs. With sFollowerAcc set, it adds that follower
        /// under sLeaderAcc. With sFollowerAcc null, it registers sLeaderAcc as a leader. Both are
        /// sent disabled, so copying starts only after the user enables them through the Status
        /// cell.
        /// </summary>
        public void SetCopyTrade(string sLeaderAcc, string sFollowerAcc = null)
        {
            try
            {
                if (!ValidateAccess())
                {
                    return;
                }

                OmneRequestInfo request, leader;
                OmneRequestParams param;
                if (sFollowerAcc != null)
                {
                    request = new OmneRequestInfo();
                    request.PUB_sRequestName = "omd_set_order_copy_follower_account";
                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = sLeaderAcc;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58205;
                    param.PUB_sValue = sFollowerAcc;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    param.PUB_sValue = "disabled"; // we don't want to activate trade copier when user created it.
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    // New followers start with defaults: an empty convert-to-market value, a
                    // multiplier of "1.00" and RND_DOWN rounding. The user can edit these
                    // afterwards, and the edits are sent by the DataRow overload.
                    param.PUB_iMnmIdKey = 57128;
                    param.PUB_sValue = "";
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 57126;
                    param.PUB_sValue = "1.00";
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 24000;
                    param.PUB_sValue = RND_DOWN;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    request.PUB_oRequestParams.Add(param);

                    AppMain.PUB_oOmneConn.putINTRequest(request, this, FOLLOWER, out PRI_oRequest);
                }
                else
                {
                    leader = new OmneRequestInfo();
                    leader.PUB_sRequestName = "omd_set_order_copy_leader_account";
                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = sLeaderAcc;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    param.PUB_sValue = "disabled"; // we don't want to activate trade copier when user created it.
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    leader.PUB_oRequestParams.Add(param);

                    AppMain.PUB_oOmneConn.putINTRequest(leader, this, LEADER, out PRI_oRequest);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Sends an enable or disable request for one row. It does nothing when access fails, and
        /// it shows a message when no row is given. It also returns early when the Status cell
        /// already shows the target state, so repeated clicks or multi-row toggles do not send
        /// duplicate requests.
        /// </summary>
        void EnDisCopyTrade(DataRow oRow, bool bEnable)
        {
            try
            {
                if (!ValidateAccess())
                {
                    return;
                }

                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return;
                }

                // These checks match "Enabled" and "Disabled" exactly. A status in any other case
                // or spelling falls through and sends the request.
                if (bEnable && (oRow as CellRow).Cells["Status"].Value as string == "Enabled")
                    return;

                if (!bEnable && (oRow as CellRow).Cells["Status"].Value as string == "Disabled")
                    return;

                OmneRequestInfo request, leader;
                OmneRequestParams param;
                // Followers and leaders use separate enable and disable commands. The follower
                // request must also name its leader, taken from the parent row of its detail grid.
                if (!IsLeader(oRow))
                {
                    string command;
                    string isEnabled;
                    if (bEnable)
                    {
                        command = "omd_enable_order_copy_follower_account";
                        isEnabled = "enabled";
                    }
                    else
                    {
                        command = "omd_disable_order_copy_follower_account";
                        isEnabled = "disabled";
                    }
                    request = new OmneRequestInfo();
                    request.PUB_sRequestName = command;

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    param.PUB_sValue = isEnabled;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = (oRow.ParentGrid.ParentDataRow as CellRow).Cells["Account"].Value as string;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58205;
                    param.PUB_sValue = (oRow as CellRow).Cells["Account"].Value as string;
                    request.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    request.PUB_oRequestParams.Add(param);

                    #region copy to trade
                    AppMain.PUB_oOmneConn.putINTRequest(request, this, FOLLOWER, out PRI_oRequest);
                    #endregion
                }
                else
                {
                    string command;
                    string isEnabled;
                    if (bEnable)
                    {
                        command = "omd_enable_order_copy_leader_account";
                        isEnabled = "enabled";
                    }
                    else
                    {
                        command = "omd_disable_order_copy_leader_account";
                        isEnabled = "disabled";
                    }
                    leader = new OmneRequestInfo();
                    leader.PUB_sRequestName = command;
                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54013;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 54014;
                    param.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58201;
                    param.PUB_sValue = isEnabled;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 58203;
                    param.PUB_sValue = (oRow as CellRow).Cells["Account"].Value as string;
                    leader.PUB_oRequestParams.Add(param);

                    param = new OmneRequestParams();
                    param.PUB_iMnmIdKey = 53628;
                    param.PUB_sValue = PRI_sSystem;
                    leader.PUB_oRequestParams.Add(param);

                    #region leader trade
                    // Tagged LEADER so the reply is handled as a leader-state change.
                    AppMain.PUB_oOmneConn.putINTRequest(leader, this, LEADER, out PRI_oRequest);
                    #endregion
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Requests the copy accounts for one account key. It sends nothing when the key is missing
        /// from the account store or when PRI_sSystem has not been set yet. The 54014 and 58203
        /// parameters come from the stored record's fields 6 and 24.
        /// </summary>
        void GetCopyTrades(string sAccKey)
        {
            try
            {
                AccountRecord record;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out record))
                {
                    return;
                }

                if (PRI_sSystem == null)
                    return;

                // The counter goes up only once the request is certain to be built, just before it
                // is sent.
                PRI_iRqCt++;

                OmneRequestInfo request;
                OmneRequestParams param;

                request = new OmneRequestInfo();
                request.PUB_sRequestName = "get_order_copy_accounts";
                param = new OmneRequestParams();
                param.PUB_iMnmIdKey = 53628;
                param.PUB_sValue = PRI_sSystem;
                request.PUB_oRequestParams.Add(param);

                param = new OmneRequestParams();
                param.PUB_iMnmIdKey = 54013;
                param.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                request.PUB_oRequestParams.Add(param);

                param = new OmneRequestParams();
                param.PUB_iMnmIdKey = 54014;
                param.PUB_sValue = record.Get(6);
                request.PUB_oRequestParams.Add(param);

                param = new OmneRequestParams();
                param.PUB_iMnmIdKey = 58203;
                param.PUB_sValue = record.Get(24);
                request.PUB_oRequestParams.Add(param);

                // A null tag marks the reply as a query result, not a leader or follower update.
                AppMain.PUB_oOmneConn.putINTRequest(request, this, null, out PRI_oRequest);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Clears PRI_oCopyCache and then requests the copy system. The request carries no
        /// parameters. The cache is emptied before the request goes out, so entries from an earlier
        /// load do not remain when the reply is handled.
        /// </summary>
        private void GetCopyTradeSystem()
        {
            try
            {
                PRI_oCopyCache.Clear();

                OmneRequestInfo request;
                request = new OmneRequestInfo();
                request.PUB_sRequestName = "get_order_copy_system";
                AppMain.PUB_oOmneConn.putINTRequest(request, this, null, out PRI_oRequest);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Paints the header row selector in the grid's background colour. The fill extends 2
        /// pixels above and 2 pixels below the client rectangle, so no default selector edge
        /// remains visible next to the header.
        /// </summary>
        private void RowSelector_Paint2(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                RowSelector oRs = oSender as RowSelector;
                GridControl oGrid = oRs.GridControl;
                Brush b = new SolidBrush(oGrid.BackColor);
                Rectangle r = new Rectangle(0, -2, oArgs.ClientRectangle.Width, oArgs.ClientRectangle.Height + 4);

                oArgs.Graphics.FillRectangle(b, r);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
    }
}
