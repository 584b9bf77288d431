/*
 * Runs the copy-trading grid of the TradeCopier form. The main grid holds "Copy From" leader rows,
 * and each leader row has a detail grid of "Copy To" follower rows. InitEvents must run first: it
 * builds the grids, sets the trader flag that ValidateAccess reads, hides and renames columns, and
 * wires the editor and click events. Editing a leader's account fills in its first follower row.
 * Column changes on the main grid are copied to the detail columns. Keys and menu items open
 * account windows for the string key kept in the current row's Tag, and GetFollowers reads
 * follower accounts from PRI_oCopyTrades. Handlers log exceptions through addToLog instead of
 * rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.UI;
using com.prideren.omne;
using System.Collections.Concurrent;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class TradeCopier : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region --------------- grid events ---------------

        /// <summary>
        /// Repaints the row selector in two passes. It first blanks the whole area with the grid's
        /// own BackColor, then draws a right-pointing yellow triangle only on the current row. For
        /// a 20x18 client area, the blanking rectangle is (-1,-2,21,22), so it reaches x=20 and
        /// y=20 and covers the full cell plus its borders.
        /// </summary>
        private void RowSelector_Paint(object sender, GridPaintEventArgs e)
        {
            try
            {
                RowSelector oRS;
                CellRow oRow;
                GridControl oGrid;
                SolidBrush oSolidBrush;
                Rectangle oRect;
                LinearGradientBrush oBrush;

                oRS = sender as RowSelector;
                oGrid = oRS.GridControl;

                // Anti-aliasing smooths the slanted edges of the triangle drawn below.
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                oRS = (sender as RowSelector);
                // The cast gives null when the selector's row is not a CellRow, so reading
                // IsCurrent below throws; the catch then logs the error and nothing more is drawn.
                oRow = (((object)(oRS.Row)) as CellRow);


                // use the background color, so we don't get any themes colors.
                oSolidBrush = new SolidBrush(oGrid.BackColor);
                // we must use an offset of -1, to ensure we don't cover the diagonal edge 
                oRect = new Rectangle(-1, -2, e.ClientRectangle.Width + 1, e.ClientRectangle.Height + 4);
                e.Graphics.FillRectangle(oSolidBrush, oRect);

                // The gradient rectangle is half the selector width; for a 20x18 area that is
                // (-1,0,10,18).
                oRect = new Rectangle(-1, 0, (int)(e.ClientRectangle.Width / 2.0f), e.ClientRectangle.Height);
                if (oRow.IsCurrent)
                {
                    // An angle of 90 makes the gradient run vertically, blending Yellow into the
                    // grid background.
                    oBrush = new LinearGradientBrush(oRect, Color.Yellow, oGrid.BackColor, 90.0F);
                    // The bell shape puts full yellow at the middle of the gradient (focus 0.5)
                    // and fades toward both ends with scale 0.5, so the triangle is brightest at
                    // its tip row.
                    oBrush.SetSigmaBellShape(0.5f, 0.5f);
                    // The triangle's points for a 20x18 area are (2,2), (14,9) and (2,16): a 2 px
                    // inset on the left, the tip 6 px short of the right edge at half height.
                    e.Graphics.FillPolygon(oBrush, new Point[] { new Point(2, 2), new Point(e.ClientRectangle.Width - 6, (int)(e.ClientRectangle.Height / 2.0f)), new Point(2, e.ClientRectangle.Height - 2) });
                }
            }
            catch (Exception oEx)
            {
                // Logging here keeps a drawing error from escaping the paint event; the selector
                // is simply left as far as it got.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCell_Paint(object sender, GridPaintEventArgs e)
        {
            try
            {
                Cell oCell;
                GridEx oGD;

                oCell = sender as Cell;
                oGD = oCell.GridControl as GridEx;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oCellDetail_Paint(object sender, GridPaintEventArgs e)
        {
            try
            {
                Cell oCell;
                GridEx oGD;

                oCell = sender as Cell;
                oGD = oCell.GridControl as GridEx;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region --------------- local functions ---------------
        private void UpgradeColumns()
        {
        }

        /// <summary>
        /// Removes the fixed header rows first and then every column of the given grid. If either
        /// step throws, the error is logged and the grid may be left partly cleared.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Gate for trader-only actions: it checks the trader flag first, then that PRI_sSystem is
        /// set. On a failed check it brings this form forward before showing the message, so the
        /// message is tied to this window, and returns false. If the checks themselves throw, the
        /// method logs the error and returns true.
        /// </summary>
        private bool ValidateAccess()
        {
            try
            {
                if(!PRI_bTrader)
                {
                    this.Select();
                    this.Focus();
                    AppMain.pMessage("Traders only feature");
                    return false;
                }

                if (PRI_sSystem == null)
                {
                    this.Select();
                    this.Focus();
                    AppMain.pMessage("System not supported");
                    return false;
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Setup order matters: the grids must exist (InitGrids) before ChangeDefaults looks up
        /// their "T" and "Status" columns, and before the Click handler is attached to PRI_oGrid.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                UpgradeColumns();

                InitGrids();

                // PRI_bTrader is only ever set to true here, and only when the login's user type
                // is exactly the string "3"; any other value leaves it as it was.
                if (AppMain.PUB_oLoginDetails.sUserType == "3")
                {
                    PRI_bTrader = true;
                }

                ChangeDefaults();

                // Enter in either numeric editor (market-after and quantity multiplier) goes to
                // the same handler, which ends any open grid edit.
                PRI_oGrid.Click += new EventHandler(oGd_Click);
                PRI_oNmMarketAfter.Nm.OnEnterPressed += Nm_OnEnterPressed;
                PRI_oNmQtyMul.Nm.OnEnterPressed += Nm_OnEnterPressed;

                // The labels are chained left to right, each 8 px after the previous one's right
                // edge. For example, if PRI_oLblDelete.Right is 100 and each label is 60 wide, the
                // lefts become 108, 176 and 244.
                PRI_oLblEnDisAcc.Left = PRI_oLblDelete.Right + 8;
                PRI_oLblEnableAcc.Left = PRI_oLblEnDisAcc.Right + 8;
                PRI_oLblDisableAcc.Left = PRI_oLblEnableAcc.Right + 8;

                // The grid is placed in its panel only after all wiring above, as the final setup
                // step.
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Ends the current grid cell's edit through LeaveEdit(true) when Enter is pressed in a
        /// numeric editor. The null check means nothing happens if no cell is current or the cell
        /// is not being edited.
        /// </summary>
        private void Nm_OnEnterPressed(object oSender, EventArgs oArgs)
        {
            try
            {
                if(PRI_oGrid.CurrentCell != null && PRI_oGrid.CurrentCell.IsBeingEdited)
                {
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Fires when the user leaves a leader row's account editor. The sender is cast to
        /// DataCell, and its parent row goes to AddCopyToRow.
        /// </summary>
        private void oAccountLeader_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                DataCell oDCell = oSender as DataCell;
                AddCopyToRow(oDCell.ParentRow as DataRow);
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Completes a leader row once its Account cell has a value. If its first detail grid is
        /// empty, it seeds one default follower row; it then fills Account Name and calls
        /// SetCopyTrade. If the value is null, empty or not a string, the cast gives null and the
        /// cell is reset to placeholder text instead.
        /// </summary>
        private void AddCopyToRow(DataRow oRow)
        {
            try
            {
                string sAccount;
                DataRow oCPRow;
                string sAccKey;

                sAccount = oRow.Cells["Account"].Value as string;
                if (!string.IsNullOrEmpty(sAccount))
                {
                    // The count check means a leader whose detail grid already has followers gets
                    // no extra row when its account is edited again.
                    if (oRow.DetailGrids[0].DataRows.Count == 0)
                    {
                        // Follower defaults: status "Disabled" in the disable colour, multiplier
                        // text "1.00", rounding RND_DOWN_C and the market-convert option NOT_SET.
                        // These match the defaults in AddNewFollowerRow.
                        oCPRow = oRow.DetailGrids[0].DataRows.AddNew();

                        oCPRow.Cells["T"].Value = "Copy To";
                        oCPRow.Cells["Status"].Value = "Disabled";
                        oCPRow.Cells["Status"].ForeColor = PRI_oColDisable;
                        oCPRow.Cells["Account"].Value = "Choose copy to account";
                        oCPRow.Cells["Qty Multiplier"].Value = "1.00";
                        oCPRow.Cells["Fractional Qty Rounding"].Value = RND_DOWN_C;
                        oCPRow.Cells["Convert to Market After Leader's Order is Filled"].Value = NOT_SET;

                        // EndEdit commits the new row before the detail grid is expanded to show
                        // it.
                        oCPRow.EndEdit();
                        oRow.DetailGrids[0].Expand();

                        // The footer check keeps AddPlusRowDetail to one call per detail grid.
                        if (oRow.DetailGrids[0].FooterRows.Count == 0)
                            AddPlusRowDetail(oRow);
                    }

                    // The account key is built from the login's IBID together with the account.
                    // The Account Name cell then shows that account's name.
                    sAccKey = AppMain.GenerateAccKey(AppMain.PUB_oLoginDetails.sIBID, sAccount);
                    oRow.Cells["Account Name"].Value = MainFrame.getAccountField(sAccKey, AccountField.Name);

                    // SetCopyTrade runs after Account Name is written, so it sees the row fully
                    // filled.
                    SetCopyTrade(oRow);
                }
                else
                {
                    oRow.Cells["Account"].Value = "Choose copy to account";
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Appends a leader row with placeholder text and a "Disabled" status. Its "Enable All" and
        /// "Disable All" cells are read-only text coloured green-style (PRI_oColEnable) and red.
        /// The row's detail grid is collapsed because it has no followers yet. With bSetCurrent
        /// true, the Account cell becomes current so the user can pick an account straight away.
        /// </summary>
        private void AddOne(bool bSetCurrent = false)
        {
            try
            {
                DataRow oRow;

                oRow = PRI_oGrid.DataRows.AddNew();

                oRow.Cells["T"].Value = "Copy From";
                oRow.Cells["Account"].Value = "Choose copy from account";
                // Account Name is read-only because AddCopyToRow fills it from the chosen account.
                oRow.Cells["Account Name"].ReadOnly = true;
                oRow.Cells["Status"].Value = "Disabled";
                oRow.Cells["Status"].ForeColor = PRI_oColDisable;

                oRow.Cells["Enable All"].Value = "Enable All";
                oRow.Cells["Enable All"].ForeColor = PRI_oColEnable;
                oRow.Cells["Enable All"].ReadOnly = true;
                oRow.Cells["Disable All"].Value = "Disable All";
                oRow.Cells["Disable All"].ForeColor = Color.Red;
                oRow.Cells["Disable All"].ReadOnly = true;

                // EndEdit commits the new row before the current cell is moved onto it.
                oRow.EndEdit();

                if (bSetCurrent)
                {
                    PRI_oGrid.CurrentCell = oRow.Cells["Account"];
                }

                oRow.DetailGrids[0].Collapse();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddPlusRow()
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region oTxtRow
        /// <summary>
        /// The hand cursor is shown while the pointer is over a text row and reset to the default
        /// when it leaves; both handlers set the cursor of the whole form.
        /// </summary>
        private void oTxtRow_MouseLeave(object oSender, EventArgs oArgs)
        {
            this.Cursor = Cursors.Default;
        }

        private void oTxtRow_MouseEnter(object oSender, EventArgs oArgs)
        {
            this.Cursor = Cursors.Hand;
        }
        #endregion

        /// <summary>
        /// The clicked cell's own grid is passed on, so the new follower lands in the detail grid
        /// the user clicked in.
        /// </summary>
        private void oAddDetail_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                AddNewFollowerRow(oCell.ParentGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Appends one "Copy To" row to the given detail grid with the same defaults as the first
        /// follower made in AddCopyToRow. Unlike that path, it neither expands the grid nor touches
        /// the leader row. The quantity multiplier is stored as the text "1.00", not as a number.
        /// </summary>
        private void AddNewFollowerRow(DetailGrid oGd)
        {
            try
            {
                DataRow oCPRow;

                oCPRow = oGd.DataRows.AddNew();

                oCPRow.Cells["T"].Value = "Copy To";
                oCPRow.Cells["Account"].Value = "Choose copy to account";
                oCPRow.Cells["Account Name"].ReadOnly = true;
                oCPRow.Cells["Qty Multiplier"].Value = "1.00";
                oCPRow.Cells["Fractional Qty Rounding"].Value = RND_DOWN_C;
                oCPRow.Cells["Convert to Market After Leader's Order is Filled"].Value = NOT_SET;
                oCPRow.Cells["Status"].Value = "Disabled";
                oCPRow.Cells["Status"].ForeColor = PRI_oColDisable;
                
                oCPRow.EndEdit();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The add-account action always makes the new leader row's Account cell current.
        /// </summary>
        private void oAddAccount_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                AddOne(true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddPlusRowDetail(DataRow opRow)
        {
            try
            {
                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region Column and First Visible Column Synchronisation

        /// <summary>
        /// Sync detail grids to X width left, therefore left columns
        /// are wider by X percentage since hot icon column is within
        /// grid but not in details
        /// </summary>
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SetDetailColumnWidth();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Copies main-grid column widths, matched by FieldName, onto the columns of the first
        /// leader row's first detail grid. The detail column matching the main grid's first visible
        /// column is made 17 px narrower; for example, 120 becomes 103, while the other widths stay
        /// the same. It returns without change when there are no leader rows or the first one has
        /// no detail grid.
        /// </summary>
        private void SetDetailColumnWidth()
        {
            try
            {
                int iWidth;
                int iWidthSub = 17;

                if (PRI_oGrid.DataRows.Count==0)
                    return;

                DetailGrid oDGd;
                DataRow oDRow = PRI_oGrid.DataRows[0] as DataRow;

                if (oDRow.DetailGrids.Count > 0)
                    oDGd = oDRow.DetailGrids[0] as DetailGrid;
                else
                    return;

                foreach (Column oCol in oDGd.Columns)
                {
                    iWidth = PRI_oGrid.Columns[oCol.FieldName].Width;

                    if (oCol.FieldName == PRI_oGrid.FirstVisibleColumn.FieldName)
                        iWidth -= iWidthSub;

                    oCol.Width = iWidth;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        ///
        /// Set Dtail Grid's First Visible Column to main Grid's 
        /// Therefore two grids are symetric
        ///
        private void SyncDetailColumns()
        {
            try
            {
                int iWidth;
                int iWidthSub = 17;

                if (PRI_oGrid.DataRows.Count == 0)
                    return;

                DetailGrid oDGd;

                DataRow oDRow = PRI_oGrid.DataRows[0] as DataRow;

                if (oDRow.DetailGrids.Count > 0)
                    oDGd = oDRow.DetailGrids[0] as DetailGrid;
                else
                    return;

                Column oGMCol;

                string sFirstVisibleColumn = PRI_oGrid.FirstVisibleColumn.FieldName;

                foreach (Column oCol in oDGd.Columns)
                {
                    oGMCol = PRI_oGrid.Columns[oCol.FieldName];
                    oCol.VisibleIndex = oGMCol.VisibleIndex;
                    oCol.Visible = oGMCol.Visible;

                    oCol.SortDirection = oGMCol.SortDirection;

                    iWidth = oGMCol.Width;

                    if (oCol.FieldName == sFirstVisibleColumn)
                        iWidth -= iWidthSub;

                    oCol.Width = iWidth;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// This handler and the visible-index, visibility and sort handlers below all run the full
        /// SyncDetailColumns. A width change runs only SetDetailColumnWidth.
        /// </summary>
        private void GdFirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oColumn_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        /// <summary>
        /// On a right click, the clicked cell's row is made current first, so menu actions that
        /// read CurrentRow act on that row. The menu then opens at the mouse position, converted
        /// from screen to grid coordinates.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Right)
                {
                    Cell oCell = oSender as Cell;
                    PRI_oGrid.CurrentRow = oCell.ParentRow as Row;
                    PRI_oMnuGrid.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Implementation of Form Abstract functions
        /// <summary>
        /// Hides the "T" column on both the main and the detail grid. It also passes "Status" and
        /// "Copy Status" to MainFrame.ChangeColumnName for each grid. Both grids must already be
        /// built, which InitEvents ensures by calling InitGrids first.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                PRI_oGrid.Columns["T"].Visible = false;
                PRI_oDetail.Columns["T"].Visible = false;

                MainFrame.ChangeColumnName(PRI_oGrid, "Status", "Copy Status");
                MainFrame.ChangeColumnName(PRI_oDetail, "Status", "Copy Status");

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        private void ProcessAccContracts()
        {
            return;
        }

        /// <summary>
        /// Returns at once while the grid's window handle does not exist yet, so notifications that
        /// arrive before the form is shown do nothing here.
        /// </summary>
        private void CheckAndAddAccount(string sAccKey)
        {
            try
            {
                AccountRecord oAcc;
                if (!PRI_oGrid.IsHandleCreated)
                    return;

                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region NOTIFICATION IMPEMENTATION
        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// Ignores all messages once the form is disposing or disposed. Only message 107 is acted
        /// on, and it passes the message key to CheckAndAddAccount; any other number falls through
        /// the switch.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                if (Disposing || IsDisposed)
                    return;

                int iMessage = oMsg.iMessage;
                switch (iMessage)
                {
                    case 107:
                        CheckAndAddAccount(sKey);
                        break;
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        private void CbAccountCommitted(object oSender, EventArgs oArgs)
        {
        }

        private void ProcessAccount()
        {
        }

        /// <summary>
        /// Commits the current cell's edit when a drop-down closes. There is no null check here, so
        /// with no current cell the access throws and is only logged.
        /// </summary>
        private void CbDropDownClosed(object oSender, EventArgs oArgs)
        {
            try
            {
                if(PRI_oGrid.CurrentCell.IsBeingEdited)
                {
                    PRI_oGrid.CurrentCell.LeaveEdit(true);
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuDeleteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RemoveAccount();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                // Because this test comes first, a hot key set to one of the Ctrl shortcuts below
                // opens the row menu instead, but only while the hot-row menu option is enabled.
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }

                if (oKeyData == (Keys.I | Keys.Control))
                {
                    return TryIBDash();
                }

                if (oKeyData == (Keys.B | Keys.Control))
                {
                    return TryOB();
                }

                if (oKeyData == (Keys.P | Keys.Control))
                {
                    return TryPA();
                }

                if (oKeyData == (Keys.O | Keys.Control))
                {
                    return TryAO();
                }

                if (oKeyData == (Keys.H | Keys.Control))
                {
                    return TryChart();
                }

                if (oKeyData == Keys.Delete && PRI_oGrid.CurrentRow != null)
                {
                    RemoveAccount();
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Opens the grid menu at the X and Y of the current cell's Bounds, as a keyboard
        /// alternative to right-clicking. It returns false, leaving the key unhandled, when there
        /// is no current row or cell.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                Row oRow = PRI_oGrid.CurrentRow;
                if (oRow is null)
                    return false;

                Cell currentCell = PRI_oGrid.CurrentCell;
                if (currentCell is null)
                    return false;

                PRI_oMnuGrid.Show(PRI_oGrid, new Point(currentCell.Bounds.X, currentCell.Bounds.Y));
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The current row's Tag is read as the account key. If the account store has a record for
        /// it, an IBDash is built from the record's AccountIb field and told to select that
        /// account. It returns true whether or not the account was found, so the shortcut key is
        /// consumed either way.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                AccountRecord oAcc;
                Row oRow = PRI_oGrid.CurrentRow;

                if (oRow is null)
                    return false;

                if (AppMain.PUB_oAccountStore.Contains(oRow.Tag as string, out oAcc))
                {
                    // The second constructor argument is false here and in the other window
                    // constructors below.
                    var oIBDash = new IBDash(oAcc.Get(AccountField.AccountIb), false);
                    oIBDash.SetAccountSelection(oRow.Tag as string);
                    oIBDash.Show();

                    return true;
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuViewPosClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens a PerformanceAnalysis window for the account key in the current row's Tag, but
        /// only if the account store contains that key. Like the other Try methods, it returns
        /// false only when there is no current row.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                PerformanceAnalysis poPA;
                Row oRow = PRI_oGrid.CurrentRow;

                if (oRow is null)
                    return false;

                if (AppMain.PUB_oAccountStore.Contains(oRow.Tag as string))
                {
                    poPA = new PerformanceAnalysis(oRow.Tag as string, false);
                    poPA.Show();
                    return true;
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuRecentOrdersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same pattern as TryPA, but it opens an ActualOrders window for the row's account key.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                ActualOrders poAO;
                Row oRow = PRI_oGrid.CurrentRow;

                if (oRow is null)
                    return false;

                if (AppMain.PUB_oAccountStore.Contains(oRow.Tag as string))
                {
                    poAO = new ActualOrders(oRow.Tag as string, false);
                    poAO.Show();
                    return true;
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }


        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Unlike TryPA and TryAO, this also returns false when the row's Tag is null. The order
        /// book is given only the account key, with its first four string arguments null, and is
        /// shown with ShowContained.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                NewNewOrderBook poOB;
                Row oRow = PRI_oGrid.CurrentRow;

                if (oRow is null || oRow.Tag == null)
                    return false;

                if (AppMain.PUB_oAccountStore.Contains((oRow.Tag as string)))
                {
                    poOB = new NewNewOrderBook((string)null, (string)null, (string)null, (string)null, oRow.Tag as string, false);
                    poOB.ShowContained();
                    return true;
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuTimeChartClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryChart();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Passes the row's account key to MainFrame.ShowTimeBar with a null first argument. It
        /// returns false, leaving the key unhandled, when the row or its Tag is missing.
        /// </summary>
        private bool TryChart()
        {
            try
            {
                Row oRow = PRI_oGrid.CurrentRow;

                if (oRow is null || oRow.Tag == null)
                    return false;

                if (AppMain.PUB_oAccountStore.Contains(oRow.Tag as string))
                {
                    AppMain.PUB_oMainFrame.ShowTimeBar(null, oRow.Tag as string, false, false);
                    return true;
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Returns a new list of follower account strings for a leader key, in the order of
        /// PUB_oCopyTos, with any duplicates kept. It returns null rather than an empty list when
        /// the leader is unknown or has no followers, or when an error is logged. Callers must
        /// check for null.
        /// </summary>
        public List<string> GetFollowers(string sLeaderKey)
        {
            try
            {
                List<string> oFollowers;

                if(!PRI_oCopyTrades.Contains(sLeaderKey))
                {
                    return null;
                }

                CopyList oCopyList = PRI_oCopyTrades[sLeaderKey];

                if (oCopyList.PUB_oCopyTos.Count == 0)
                    return null;

                oFollowers = new List<string>();

                for (int i = 0; i < oCopyList.PUB_oCopyTos.Count; i++)
                {
                    oFollowers.Add(oCopyList.PUB_oCopyTos[i].sFollowerAcc);
                }

                return oFollowers;
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Both arguments of SetLF are null before PRI_oAdd is shown, so the add dialog opens
        /// without a preset leader. Nothing happens if PRI_oAdd is null.
        /// </summary>
        private void BnAddCopyFromClick(object oSender, EventArgs oArgs)
        {
            try
            { 
                if (PRI_oAdd != null)
                {
                    PRI_oAdd.SetLF(null, null);
                    PRI_oAdd.Show();
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    
        /// <summary>
        /// A row counts as a follower only when it is non-null, has no detail grids and has a
        /// "Status" cell. For example, a "Copy To" row inside a detail grid gives false, while a
        /// main-grid row with its detail grid gives true. A null row, or an error, also gives true.
        /// </summary>
        private bool IsLeader(DataRow oRow)
        {
            try
            {
                if (oRow == null)
                    return true;

                if (oRow.DetailGrids.Count != 0 || oRow.Cells.IndexOf("Status") == -1)
                    return true;

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void BnAddCopyToClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AddCopyTo();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the copy-to dialog for the leader of the current row. SetLF is always called
        /// before Show and Init.
        /// </summary>
        private void AddCopyTo()
        {
            try
            {
                DataRow oRow;

                // A current row that is null or not a DataRow gives a prompt and no dialog.
                if ((oRow=PRI_oGrid.CurrentRow as DataRow) == null)
                {
                    AppMain.pMessage("Select a Copy From account");
                    return;
                }

                // Having detail grids marks a leader row. Its Tag must already hold the leader's
                // account key, or the user is asked to add the Copy From account first.
                if (oRow.DetailGrids.Count != 0)
                {
                    if (oRow.Tag == null)
                    {
                        AppMain.pMessage("Add a Copy From account first");
                        return;
                    }

                    PRI_oCopyTo.SetLF(oRow.Cells["Account"].Value as string, oRow.Tag as string);
                    PRI_oCopyTo.Show();
                    PRI_oCopyTo.Init();
                }
                else
                {
                    // On a follower row, the leader is found through the parent detail grid's
                    // ParentDataRow, and its Account value and Tag are passed. This branch does
                    // not check that Tag for null.
                    PRI_oCopyTo.SetLF((oRow.ParentGrid.ParentDataRow as DataRow).Cells["Account"].Value as string, (oRow.ParentGrid.ParentDataRow as DataRow).Tag as string);
                    PRI_oCopyTo.Show();
                    PRI_oCopyTo.Init();
                }
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The remove label does the same as the menu Delete item and the Delete key: all three
        /// call RemoveAccount.
        /// </summary>
        private void LblRemoveClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RemoveAccount();
            }
            catch(Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
