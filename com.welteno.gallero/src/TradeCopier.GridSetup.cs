/*
 * Builds and styles a master grid of source accounts, each with a detail grid of target accounts,
 * and handles the editing and selection events on their cells. InitGrid and InitGridDetail create
 * the columns, and InitGrids then attaches editors, styles both grids and links the detail
 * template to the master. Cell handlers move values between a cell's Tag, which holds the stored
 * setting, and its Value, which is what the grid shows. After an edit they call SetCopyTrade for
 * the row and copy the new value to the other selected master rows. The helper converters
 * translate quantity-rounding and multiplier strings between their stored and displayed forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class TradeCopier : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
    {

        private void FindAndEnable(OMNM oMnm)
        {
            try
            {
                // Grid cells may only be touched on the UI thread, so a call from another thread
                // re-posts itself through BeginInvoke with the same argument and returns at once.
                if (InvokeRequired)
                {
                    // Use BeginInvoke or Invoke to call the method on the UI thread
                    this.BeginInvoke(new Action<OMNM>(FindAndEnable), oMnm);
                    return;
                }
                // Field ids 58203 and 54008 at index 0 supply the strings matched against the
                // master row's Account cell and then against the Account cell of that row's first
                // detail grid.
                string sLeaderAccount = oMnm.OMgetDataString(58203, 0);
                string sFollowerAccount = oMnm.OMgetDataString(54008, 0);
                foreach (DataRow oRow in PRI_oGrid.DataRows)
                {
                    if (oRow.Cells["Account"].Value as String == sLeaderAccount)
                    {
                        foreach (DataRow oDt in oRow.DetailGrids[0].DataRows)
                        {
                            if (oDt.Cells["Account"].Value as String == sFollowerAccount)
                            {
                                var f = oDt.Cells["Status"];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing cell or an empty DetailGrids collection, is
                // logged and not rethrown, as in every handler here.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

                public static void ClearSystem()
        {
            try
            {
                // This method is static, so PRI_sSystem is a static field and clearing it affects
                // every TradeCopier instance.
                PRI_sSystem = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        
        #region processing...

        private void PopulateRoundTypes()
        {
            try
            {
                // Clearing first lets this run more than once without adding the two choices
                // twice.
                PRI_oCbQtyRound.Items.Clear();
                // The combo holds the display strings; GetQtyRoundAPI turns the selected text into
                // the stored value.
                PRI_oCbQtyRound.Items.Add(RND_UP_C);
                PRI_oCbQtyRound.Items.Add(RND_DOWN_C);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        public string GetQtyRoundAPI(string sDisplay)
        {
            // The whole test comes down to "not the round-up display text", so any other input,
            // including null or an unknown string, maps to RND_DOWN.
            if (sDisplay == RND_DOWN_C || sDisplay != RND_UP_C)
            {
                return RND_DOWN;
            }
            else
            {
                return RND_UP;
            }
        }
        public string GetQtyRoundDisplay(string sAPI)
        {
            // Mirror of GetQtyRoundAPI: only an exact RND_UP gives the round-up display text, and
            // null or any other value shows as rounding down.
            if (sAPI == RND_DOWN || sAPI != RND_UP)
            {
                return RND_DOWN_C;
            }
            else
            {
                return RND_UP_C;
            }
        }

        public string GetQtyMulDisplay(string sAPI)
        {
            try
            {
                decimal dAPI;
                // decimal.TryParse uses the current culture, and any input it rejects falls
                // through to the default.
                if (string.IsNullOrEmpty(sAPI) == false && decimal.TryParse(sAPI, out dAPI) == true)
                {
                    // Always two decimals: "2" becomes "2.00" and "1.5" becomes "1.50".
                    return dAPI.ToString("0.00");
                }
                // Null, empty or unparseable input shows as "1.00", the same default
                // oMarketAfter_LeavingEdit stores for an emptied multiplier.
                return "1.00";
            }
            catch
            {
                return "1.00";
            }
        }
        private void InitGrids()
        {
            try
            {
                // Editors are attached by column field name, so these strings must match the names
                // given in InitGrid and InitGridDetail.
                Column colAcct = PRI_oGrid.Columns["Account"];
                colAcct.CellEditor = new CustomEditor(this.PRI_oCbAccount.GetCellEditor(), "Text", true);
                colAcct = PRI_oDetail.Columns["Account"];
                colAcct.CellEditor = new CustomEditor(this.PRI_oCbAccount.GetCellEditor(), "Text", true);
                colAcct = PRI_oDetail.Columns["Qty Multiplier"];
                colAcct.CellEditor = new CustomEditor(this.PRI_oNmQtyMul, "Text", true);
                colAcct = PRI_oDetail.Columns["Fractional Qty Rounding"];
                colAcct.CellEditor = new CustomEditor(this.PRI_oCbQtyRound.GetCellEditor(), "Text", true);
                colAcct = PRI_oDetail.Columns["Convert to Market After Leader's Order is Filled"];
                colAcct.CellEditor = new CustomEditor(this.PRI_oNmMarketAfter, "Text", true);
                // The master grid is styled here after its columns exist, because StylizeGrid
                // wires handlers to the cells of the row template.
                PRI_oGrid.Init();
                StylizeGrid(PRI_oGrid);
                AddToGrids(PRI_oGrid);
                PRI_oDetail.Init();
                // StylizeGrid replaces this template with its own styled row, so the CanBeSelected
                // setting below is set again there.
                PRI_oDetail.DataRowTemplate = new DataRow();
                PRI_oDetail.DataRowTemplate.CanBeSelected = true;
                StylizeGrid(PRI_oDetail);
                // Set after StylizeGrid, so detail rows use 18 instead of the 26 that StylizeGrid
                // gives the template.
                PRI_oDetail.DataRowTemplate.MinHeight = 18;
                PRI_oGrid.CurrentRowChanged += GdCurrentRowChanged;
                PRI_oGrid.SelectedRowsChanged += GdSelectedRowsChanged;
                PRI_oGrid.KeyDown += GdKeyDown;
                // Runs after StylizeGrid because the override colors the cells of the header row
                // that InitGrid added.
                ApplyBackColor(PRI_oGrid, Color.Black);
                // Adding the detail template makes each master row show a nested grid of the
                // detail columns, which FindAndEnable reaches through DetailGrids[0].
                PRI_oGrid.DetailGridTemplates.Add(PRI_oDetail);
                PRI_oDetail.CollapsedChanged += GdCollapsedChanged;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void GdSelectedRowsChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // A change in selection can alter how many rows are selected without moving the
                // current row, so the same label logic is rerun.
                GdCurrentRowChanged(oSender, oArgs);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void GdKeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
        {
        }
        private void GdCurrentRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                DataRow oRow = PRI_oGrid.CurrentRow as DataRow;
                // With no current row, every account action label is hidden.
                if (oRow == null)
                {
                    PRI_oLblDelete.Visible = false;
                    PRI_oLblEnDisAcc.Visible = false;
                    PRI_oLblEnableAcc.Visible = false;
                    PRI_oLblDisableAcc.Visible = false;
                    return;
                }

                PRI_oLblDelete.Visible = true;
                // With several rows selected, the separate Enable and Disable labels are shown;
                // with one row, the single toggle label is shown instead.
                if (PRI_oGrid.SelectedRows.Count > 1)
                {
                    PRI_oLblEnDisAcc.Visible = false;
                    PRI_oLblEnableAcc.Visible = true;
                    PRI_oLblDisableAcc.Visible = true;
                }
                else
                {
                    PRI_oLblEnDisAcc.Visible = true;
                    PRI_oLblEnableAcc.Visible = false;
                    PRI_oLblDisableAcc.Visible = false;
                }
                // Only the exact string "Enabled" makes the toggle read "Disable"; any other
                // status, null included, shows "Enable".
                if (oRow.Cells["Status"].Value as String == "Enabled")
                {
                    PRI_oLblEnDisAcc.Text = "Disable";
                }
                else
                {
                    PRI_oLblEnDisAcc.Text = "Enable";
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oCell_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // Read-only cells such as T and Status are skipped; a sender that is not a Cell
                // throws on the next line and is logged.
                Cell oCell = oSender as Cell;
                if (oCell.ReadOnly == false)
                {
                    oCell.EnterEdit();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMarketAfter_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                // Tag holds the stored setting and Value may show something else, so the stored
                // value is put back before the editor opens.
                oCell.Value = oCell.Tag;
                // Editors other than Numeric stop here, after the Tag has already been copied into
                // the cell.
                if ((oArgs.CellEditor.Control as Numeric) == null)
                {
                    return;
                }
                // When no setting is stored, the numeric control is zeroed and its text blanked so
                // it opens empty instead of showing 0.
                if (MainFrame.IsEmpty(oCell.Tag) == true)
                {
                    (oArgs.CellEditor.Control as Numeric).Nm.Value = 0M;
                    (oArgs.CellEditor.Control as Numeric).Nm.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMarketAfter_EnteringEditNew(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                // Used with SetMarketAfterNew, where Value may show NEVER while Tag keeps the raw
                // string; only the Tag is restored and the editor is left as it is.
                oCell.Value = oCell.Tag;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oQtyMul_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if ((oArgs.CellEditor.Control as Numeric) == null)
                {
                    return;
                }
                // Unlike the market-after handler, this tests the cell's Value rather than its
                // Tag, since the multiplier is not kept in the Tag.
                if (MainFrame.IsEmpty(oCell.Value) == true)
                {
                    (oArgs.CellEditor.Control as Numeric).Nm.Value = 0M;
                    (oArgs.CellEditor.Control as Numeric).Nm.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMarketAfter_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                bool bEmpty = false;
                string sVal;
                Numeric oNum = oArgs.CellEditor.Control as Numeric;
                if (oNum == null)
                {
                    return;
                }
                // An emptied editor is swapped for a default chosen by column, because one handler
                // serves more than one column.
                if (oNum.IsEmpty() == true)
                {
                    bEmpty = true;
                }
                if (bEmpty == false)
                {
                    sVal = oNum.Nm.Text;
                }
                else
                {
                    if (oCell.FieldName == "Qty Multiplier")
                    {
                        // An emptied Qty Multiplier becomes "1.00", matching GetQtyMulDisplay's
                        // default.
                        sVal = "1.00";
                    }
                    else
                    {
                        sVal = TradeCopier.NOT_SET;
                    }
                }
                // Every minus sign is stripped, so a typed "-5" is stored as "5"; only the sign is
                // removed and the digits stay.
                if (sVal.IndexOf('-') != -1)
                {
                    oArgs.NewValue = sVal.Replace("-", "");
                }
                else
                {
                    oArgs.NewValue = sVal;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }


        private void ApplyToOtherCells(Cell oCell)
        {
            try
            {
                // Copying happens only when two or more master rows are selected.
                if (PRI_oGrid.SelectedRows.Count <= 1)
                {
                    return;
                }
                foreach (DataRow oRow in PRI_oGrid.SelectedRows)
                {
                    // The edited row and rows already holding the same string are skipped, so
                    // SetCopyTrade runs only for rows that actually change.
                    if (oRow != oCell.ParentRow && (oRow.Cells[oCell.FieldName].Value as String != oCell.Value as String))
                    {
                        // The value goes to the cell with the same field name in each other
                        // selected row; a non-string Value is copied as null.
                        oRow.Cells[oCell.FieldName].Value = oCell.Value as String;
                        SetCopyTrade(oRow);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void oMarketAfter_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                // The Tag is updated from the new value before SetCopyTrade runs for this row, and
                // that row is handled before the value spreads to the others.
                SetMarketAfter(oCell, oCell.Value as String);
                SetCopyTrade(oCell.ParentRow as DataRow);
                ApplyToOtherCells(oCell);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMul_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                SetCopyTrade(oCell.ParentRow as DataRow);
                ApplyToOtherCells(oCell);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oAccountFollower_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                // A chosen account fills in the row's Account Name and calls SetCopyTrade for the
                // row.
                if (String.IsNullOrEmpty(oCell.Value as String) == false)
                {
                    // The lookup key is built from the login's sIBID together with the chosen
                    // account; field 1 of that account supplies the name shown.
                    string sKey = AppMain.GenerateAccKey(AppMain.PUB_oLoginDetails.sIBID, oCell.Value as String);
                    oCell.ParentRow.Cells["Account Name"].Value = MainFrame.getAccountField(sKey, 1);
                    SetCopyTrade(oCell.ParentRow as DataRow);
                }
                else
                {
                    // With nothing chosen, the cell shows a prompt and SetCopyTrade is not called
                    // for the row.
                    oCell.Value = "Select a Copy From account";
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void SetMarketAfter(Cell oCell, string sValue)
        {
            try
            {
                // Empty or NOT_SET clears the Tag but leaves the shown Value as it is;
                // oMarketAfter_EnteringEdit then opens the editor blank.
                if (string.IsNullOrEmpty(sValue) == true || sValue == TradeCopier.NOT_SET)
                {
                    oCell.Tag = null;
                }
                else
                {
                    oCell.Tag = sValue;
                    oCell.Value = sValue;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void SetMarketAfterNew(Cell oCell, string sValue)
        {
            try
            {
                // Empty input is stored and shown as NEVER.
                if (string.IsNullOrEmpty(sValue) == true)
                {
                    oCell.Tag = TradeCopier.NEVER;
                    oCell.Value = TradeCopier.NEVER;
                }
                else
                {
                    switch (sValue)
                    {
                        case TradeCopier.NEVER:
                            {
                                oCell.Tag = sValue;
                                oCell.Value = TradeCopier.NEVER;
                                break;
                            }
                        case TradeCopier.IMMEDIATELY:
                            {
                                oCell.Tag = sValue;
                                oCell.Value = TradeCopier.IMMEDIATELY;
                                break;
                            }
                        default:
                            {
                                int iVal;
                                // Whole numbers are kept in both places: "30" gives Tag "30" and
                                // Value "30".
                                if (int.TryParse(sValue, out iVal) == true)
                                {
                                    oCell.Tag = sValue;
                                    oCell.Value = sValue;
                                }
                                else
                                {
                                    // A string that is not a whole number, such as "abc", stays in
                                    // the Tag while the cell shows NEVER.
                                    oCell.Tag = sValue;
                                    oCell.Value = TradeCopier.NEVER;
                                }
                                break;
                            }
                    }
                }
                
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private string ValidateAccount(CellRow oRow)
        {
            try
            {
                string sKey;
                Cell oCell = oRow.Cells["Account"];
                // The account key is read from the Account cell's Tag, not from the text it shows.
                sKey = oCell.Tag as string;
                if (String.IsNullOrEmpty(sKey) == true)
                {
                    // A missing key marks the cell crimson and returns null; a valid key resets
                    // the color, so a fixed row loses the mark.
                    oCell.BackColor = Color.Crimson;
                    return null;
                }
                oCell.ResetBackColor();
                return sKey;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // Callers get null both for a missing key and for an exception, so null always
                // means "no usable account".
                return null;
            }
        }
        private void InitGrid()
        {
            try
            {
                // The header row must be added before StylizeGrid and ApplyBackColor run, since
                // both read FixedHeaderRows[0].
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol;
                // The T column is untitled and read-only; StylizeGrid gives its cells the accent
                // color.
                oCol = new ColumnEx("T");

                oCol.Width = 80;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Title = String.Empty;
                oCol.ReadOnly = true;
                PRI_oGrid.Columns.Add(oCol);
                
                oCol = new ColumnEx("Account");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Title = "Copy From Account";
                oCol.Width = 200;
                // Master rows are kept sorted by the source account.
                oCol.SortDirection = SortDirection.Ascending;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Account Name");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Width = 150;
                PRI_oGrid.Columns.Add(oCol);


                oCol = new ColumnEx("Status");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Width = 60;
                PRI_oGrid.Columns.Add(oCol);

                // Enable All and Disable All are hidden by default, and DefaultVisibility false
                // keeps them hidden when visibility is reset.
                oCol = new ColumnEx("Enable All");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Title = "";
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Disable All");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Title = "";
                oCol.Visible = false;
                oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void InitGridDetail()
        {
            try
            {
                //Initialize the table header of object Xceed.Grid.DetailGrid
                PRI_oDetail.HeaderRows.Clear();
                // Header rows and columns are cleared before being rebuilt, so calling this again
                // does not duplicate them.
                PRI_oDetail.HeaderRows.Add(new MgrRowDetail());

                //Initialize the columns that will display in the table of the detail grid
                PRI_oDetail.Columns.Clear();

                ColumnEx oCol;
                oCol = new ColumnEx("T");

                oCol.Width = 80;
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Title = String.Empty;
                oCol.ReadOnly = true;
                PRI_oDetail.Columns.Add(oCol);

                oCol = new ColumnEx("Account");
                oCol.Width = 200;
                oCol.Title = "Copy To Account";
                oCol.SortDirection = SortDirection.Ascending;
                PRI_oDetail.Columns.Add(oCol);

                oCol = new ColumnEx("Account Name");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Center;
                oCol.Width = 150;
                PRI_oDetail.Columns.Add(oCol);

                oCol = new ColumnEx("Qty Multiplier");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 70;
                oCol.Title = "Quantity Multiplier";
                PRI_oDetail.Columns.Add(oCol);
                
                oCol = new ColumnEx("Fractional Qty Rounding");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 100;
                oCol.Title = "Fractional Quantity Rounding";
                PRI_oDetail.Columns.Add(oCol);


                // The field name, not the longer title, is the key that InitGrids uses to attach
                // this column's numeric editor.
                oCol = new ColumnEx("Convert to Market After Leader's Order is Filled");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 145;
                oCol.Title = "Convert to Market (Seconds) After Original Order is Filled";
                PRI_oDetail.Columns.Add(oCol);


                oCol = new ColumnEx("Status");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = HorizontalAlignment.Right;
                oCol.Width = 60;
                PRI_oDetail.Columns.Add(oCol);

            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }


        protected override void ApplyBackColor(Control oControl, Color oColor)
        {
            try
            {
                // The header cells and row-selector pane take PRI_oGrid.BackColor, not oColor, so
                // they follow whatever color the grid has after the base call.
                base.ApplyBackColor(oControl, oColor);
                BackColor = oColor;
                if (PRI_oGrid.FixedHeaderRows.Count > 0)
                {
                    // Only the first fixed header row is recolored; if it is not a
                    // ColumnManagerRow, the cast gives null and the exception is logged.
                    ColumnManagerRow oHdrRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                    foreach (ColumnManagerCell oCell in oHdrRow.Cells)
                    {
                        oCell.BackColor = PRI_oGrid.BackColor;
                    }
                }
                PRI_oGrid.RowSelectorPane.BackColor = PRI_oGrid.BackColor;

            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void StylizeGrid(GridEx oGd)
        {
            try
            {

                // The grid font is a bold copy of the form's current font.
                oGd.Font = new Font(Font, FontStyle.Bold);

                oGd.ReadOnly = false;
                oGd.Dock = DockStyle.Fill;
                oGd.GridLineBackColor = Color.Transparent;
                oGd.GridLineColor = Color.Transparent;
                oGd.BorderStyle = System.Windows.Forms.BorderStyle.None;
                oGd.AllowDrop = true;

                oGd.ForeColor = PRI_oColTxtAcc;
                oGd.BackColor = Color.Black;

                oGd.VtColor = PRI_oColAccAccent;
                oGd.HzColor = PRI_oColAccAccent;

                oGd.VtLine = false;
                oGd.HzLine = false;

                oGd.ShowTreeLines = false;

                DataRow oRow = new DataRow();
                oRow.CanBeSelected = true;
                // Selector background and text share the grid color, so the selector is drawn only
                // by RowSelector_Paint.
                oRow.RowSelector.BackColor = oGd.BackColor;
                oRow.RowSelector.ForeColor = oGd.BackColor;
                oRow.RowSelector.Paint += RowSelector_Paint;
                oRow.MinHeight = 26;
                oRow.ForeColor = PRI_oColTxtAccAccent;

                oRow.CanBeSelected = true;

                // The template is assigned before its Paint handler is attached; both refer to the
                // same row object, so the handler still applies.
                oGd.DataRowTemplate = oRow;

                oRow.Paint += oRow_Paint;

                oGd.ReadOnly = false;
                oGd.CustomRowThumb = true;

                oGd.RowSelectorPane.BackColor = oGd.BackColor;
                oGd.RowSelectorPane.ForeColor = oGd.BackColor;

                // StylizeGrid expects an MgrRow at FixedHeaderRows[0]; if none is there, the cast
                // gives null, the steps below are skipped and the error is logged.
                MgrRow oMRow = (oGd.FixedHeaderRows[0] as MgrRow);
                oMRow.MinHeight = 35;
                oMRow.SetTransparent(true);
                oMRow.RowSelector.Paint += RowSelector_Paint2;
                oMRow.OnPaintBG += oMgrRow_OnPaintBG;
                foreach (ColumnManagerCell oCell in oMRow.Cells)
                {
                    oCell.ForeColor = Color.White;
                    oCell.Paint += oMCell_Paint;
                    oCell.MouseEnter += oMCell_MouseEnter;
                    oCell.MouseLeave += oMCell_MouseLeave;
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = HorizontalAlignment.Center;
                    oCell.ForeColor = Color.White;
                }

                // Handlers are attached to the template's cells, one per column, so the columns
                // must exist before this runs.
                foreach (DataCell oCell in oGd.DataRowTemplate.Cells)
                {
                    oCell.MouseDown += oCell_MouseDown;
                    oCell.Paint += oCell_Paint;

                    oCell.HorizontalAlignment = HorizontalAlignment.Center;
                    oCell.VerticalAlignment = VerticalAlignment.Center;

                    // Only Account, T and Status get extra setup; the other columns keep just the
                    // shared mouse and paint handlers.
                    switch(oCell.FieldName)
                    {
                        case "Account":
                            {
                                oCell.BackColor = PRI_oColAcc;
                                oCell.LeavingEdit += oAcc_LeavingEdit;
                                oCell.EditLeft += oAccountLeader_EditLeft;
                                oCell.Click += oCell_Click;
                                oCell.ForeColor = PRI_oColTxtAcc;
                                break;
                            }
                        case "T":
                            {
                                oCell.BackColor = PRI_oColAccAccent;
                                oCell.ReadOnly = true;
                                break;
                            }
                        case "Status":
                            {
                                oCell.BackColor = PRI_oColDetailDisAccent;
                                oCell.ReadOnly = true;
                                // Status is read-only, so a click reaches oEnDisCell_Click through
                                // MouseDown rather than opening an editor.
                                oCell.MouseDown += oEnDisCell_Click;
                                oCell.ForeColor = PRI_oColTxtDetailAccent;
                                break;
                            }

                    }

                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oRow_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                // Each paint fills the whole row area with the accent color.
                oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oColAccAccent), oArgs.ClientRectangle);
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMgrRow_OnPaintBG(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                // A 2-pixel strip in the grid color is drawn 16 pixels from the left and 8 pixels
                // down; with a 500×35 area it covers x 16–17 from y 8 for a height of 35.
                oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGrid.BackColor), new Rectangle(oArgs.ClientRectangle.Left + 16, oArgs.ClientRectangle.Top + 8, 2, oArgs.ClientRectangle.Height));
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        private void oMCell_MouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                (oSender as ColumnManagerCell).Tag = null;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }
        private void oMCell_MouseEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                (oSender as ColumnManagerCell).Tag = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }

        }
        #endregion
    }
}
