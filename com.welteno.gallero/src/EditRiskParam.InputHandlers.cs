/*
 * Event handlers and helpers for the risk-parameter editor, which has an account grid, a product
 * grid and a product tree. Values move between the server's lowercase "enabled"/"yes" words and
 * the grid's display words, and between seconds-since-midnight and local "HH:mm:ss" text. When a
 * cell edit ends, the input is checked. If the value changed on a row whose first cell is filled,
 * the Apply button is enabled and a Tag flag is set on that row. While Apply stays enabled,
 * switching tabs is refused, so edits must be applied first. Other handlers move editing across
 * both grids by keyboard, prefill empty cells with defaults, check template files, reload an
 * account's template and open side panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Xceed.Grid;
using com.prideren.omne;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        /// <summary>
        /// Turns the display words "Enabled"/"Disabled" into the lowercase form sent to the server.
        /// The match is case-sensitive, so any other text, and null, falls to the default and gives
        /// an empty string. The catch returns the input unchanged.
        /// </summary>
        private string EnDisToServer(string sValue)
        {
            try
            {
                switch (sValue)
                {
                    case "Enabled":
                        return "enabled";
                    case "Disabled":
                        return "disabled";
                    default:
                        return string.Empty;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return sValue;
            }
        }

        /// <summary>
        /// Turns the server's "yes"/"no" into "Yes"/"No" for display. The match is case-sensitive,
        /// so "YES" or null gives an empty string.
        /// </summary>
        private string YesNoToDisplay(string sValue)
        {
            try
            {
                switch (sValue)
                {
                    case "yes":
                        return "Yes";
                    case "no":
                        return "No";
                    default:
                        return string.Empty;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return sValue;
            }
        }

        /// <summary>
        /// The reverse of YesNoToDisplay: only "Yes" and "No" map to a server value, and anything
        /// else becomes empty.
        /// </summary>
        private string YesNoToServer(string sValue)
        {
            try
            {
                switch (sValue)
                {
                    case "Yes":
                        return "yes";
                    case "No":
                        return "no";
                    default:
                        return string.Empty;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return sValue;
            }
        }

        /// <summary>
        /// Reads the value as seconds after UTC midnight of today's date and returns that moment as
        /// local "HH:mm:ss". For example, 3600 is 01:00:00 UTC, which shows as 03:00:00 on a
        /// machine at UTC+2. Empty or non-integer input returns an empty string. Negative or
        /// over-a-day values roll into the previous or next day, and only the time part is kept.
        /// The offset used is the one in force today, so the same stored value shows differently
        /// once daylight saving changes.
        /// </summary>
        public static string TimeSpanFromSSM(string sValue)
        {
            int iValue;
            string sReturnValue;
            try
            {
                if (string.IsNullOrEmpty(sValue))
                    return string.Empty;
                if (!int.TryParse(sValue, out iValue))
                    return string.Empty;
                DateTime oTempTime = DateTime.UtcNow;
                oTempTime = oTempTime.Date;
                oTempTime = oTempTime.Add(TimeSpan.FromSeconds(iValue));
                oTempTime = oTempTime.ToLocalTime();
                sReturnValue = oTempTime.ToString("HH:mm:ss");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                sReturnValue = string.Empty;
            }
            return sReturnValue;
        }

        /// <summary>
        /// Sets the per-row changed flag in a cell's Tag. Fields for which IsAutoLiqField is true
        /// flag the "Auto Liquidate Time (HH:mm:ss)" cell, and all other fields flag the row's
        /// first cell. This lets auto-liquidate changes be told apart from other changes on the
        /// same row.
        /// </summary>
        private void MarkAsToModify(Cell oCell)
        {
            try
            {
                bool bIsAutoLiqField = IsAutoLiqField(oCell.FieldName);
                if (bIsAutoLiqField)
                    ((GridElement) oCell.ParentRow.Cells["Auto Liquidate Time (HH:mm:ss)"]).Tag = true;
                else
                    ((GridElement) oCell.ParentRow.Cells[0]).Tag = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Checks the value when a cell's edit ends. Setting Cancel keeps the editor open on bad
        /// input. A change counts only if the value differs from the cell's current value and the
        /// row's first cell is not empty. A counted change enables Apply and flags the row through
        /// MarkAsToModify.
        /// </summary>
        private void oLimit_LeavingEdit(object oSender, LeavingEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell) oSender;
                bool bEmpty = false;
                string sNewValue;
                switch (oCell.FieldName)
                {
                    case "Auto Liquidate":
                    case "Disable On Auto Liquidate Flag":
                    case "Ignore Open P&L When Trailing":
                    case "Liquidate Only On Auto Liquidate":
                    case "Lock On Auto Liquidate":
                    case "Auto Liquidate Criteria":
                    case "Use Min Account Balance":
                    case "Use Account Loss Limit":
                    case "Use Product Loss Limit":
                    case "Pattern Day Trader Instant Buying Power Update":
                    case "Ignore Product Qty Limits":
                        // These fields take a fixed choice, so no parsing is done. Any difference
                        // from the current value is a change.
                        sNewValue = oArgs.NewValue as string;
                        if (oCell.Value as string != sNewValue && !MainFrame.IsEmpty(oCell.ParentRow.Cells[0].Value))
                        {
                            PRI_oBnApply.Enabled = true;
                            MarkAsToModify(oCell);
                        }
                        break;
                    case "Auto Liquidate Time (HH:mm:ss)":
                    case "No Trading From (HH:mm:ss)":
                    case "No Trading To (HH:mm:ss)":
                        // MinValue marks "no parsed time". An empty entry skips IsValidTimeSpan,
                        // so the cell is cleared without being reformatted.
                        DateTime oTempDate = DateTime.MinValue;
                        sNewValue = oArgs.NewValue as string;
                        if (oCell.Value as string != sNewValue)
                        {
                            // A non-empty entry that IsValidTimeSpan rejects cancels the edit. An
                            // empty entry is accepted, which clears the time.
                            if (!string.IsNullOrEmpty(sNewValue) && !IsValidTimeSpan(sNewValue, out oTempDate))
                                oArgs.Cancel = true;
                            else if (oCell.Value as string != sNewValue && !MainFrame.IsEmpty(oCell.ParentRow.Cells[0].Value))
                            {
                                PRI_oBnApply.Enabled = true;
                                MarkAsToModify(oCell);
                                // A parsed entry is written back in canonical "HH:mm:ss" form, so
                                // every accepted time is stored in one format.
                                if (oTempDate != DateTime.MinValue)
                                    oArgs.NewValue = oTempDate.ToString("HH:mm:ss");
                            }
                        }
                        break;
                    case "Margin Percentage":
                    case "Default Commission":
                    case "Min Margin Rate":
                    case "Min Spread Margin":
                    case "Spread Margin Percentage":
                    case "Account Option Margin Percentage":
                    case "Min Option Margin":
                    case "Overnight Margin Percentage":
                    case "Overnight Option Margin Percentage":
                    case "Overnight Spread Margin Percentage":
                    case "Auto Liquidate Threshold":
                    case "Auto Liquidate Threshold Value":
                    case "Auto Liquidate Max Min Account Balance":
                        // Fields that take free decimal text. Any non-empty text that
                        // double.TryParse cannot read cancels the edit, even when it equals the
                        // old value.
                        double dTemp;
                        sNewValue = oArgs.NewValue as string;
                        if (!string.IsNullOrEmpty(sNewValue) && !double.TryParse(sNewValue, out dTemp))
                            oArgs.Cancel = true;
                        else if (oCell.Value as string != sNewValue && !MainFrame.IsEmpty(oCell.ParentRow.Cells[0].Value))
                        {
                            PRI_oBnApply.Enabled = true;
                            MarkAsToModify(oCell);
                        }
                        break;
                    default:
                        // All other fields are edited through a Numeric control. If the editor is
                        // some other control, the field is left alone.
                        Numeric oNumeric = oArgs.CellEditor.Control as Numeric;
                        if (oNumeric == null)
                            break;
                        switch (oCell.FieldName)
                        {
                            case "Cumulative Position Limit":
                            case "Total Exposure":
                            case "Total Product Exposure":
                                // Only these fields, and the two margin percentages below, turn an
                                // empty Numeric into an empty string. Other fields take the
                                // control's Text as it is.
                                if (oNumeric.IsEmpty())
                                    bEmpty = true;
                                break;
                            case "Buy Margin Percentage":
                                if (oNumeric.IsEmpty())
                                {
                                    // Clearing a buy or sell margin percentage calls
                                    // SetMarginRateAsReadOnly with false on the paired margin-rate
                                    // cell.
                                    SetMarginRateAsReadOnly(oCell.ParentRow.Cells["Buy Long Margin Rate"], false);
                                    bEmpty = true;
                                }
                                break;
                            case "Sell Margin Percentage":
                                if (oNumeric.IsEmpty())
                                {
                                    SetMarginRateAsReadOnly(oCell.ParentRow.Cells["Sell Short Margin Rate"], false);
                                    bEmpty = true;
                                }
                                break;
                        }
                        sNewValue = !bEmpty ? oNumeric.Text : string.Empty;
                        // Minus signs are removed from every field except "Min Account Balance",
                        // so "-250" is stored as "250". That field keeps its sign.
                        if (oCell.FieldName != "Min Account Balance" && sNewValue.IndexOf('-') != -1)
                            oArgs.NewValue = sNewValue.Replace("-", "");
                        else
                            oArgs.NewValue = sNewValue;
                        // Compares against the new value after it has been cleaned up, so typing
                        // "-5" over a stored "5" counts as no change.
                        if (oCell.Value as string != oArgs.NewValue as string && !MainFrame.IsEmpty(oCell.ParentRow.Cells[0].Value))
                        {
                            PRI_oBnApply.Enabled = true;
                            MarkAsToModify(oCell);
                        }
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// When an edit on a product-grid cell ends with an empty value, that row is removed. The
        /// grid's last header row is never removed this way.
        /// </summary>
        private void oProduct_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell) oSender;
                CellRow oRow = oCell.ParentRow;
                PRI_oGdAccount.FirstVisibleColumnChanged -= GdAccountColumnChanged;
                // Grid_KeyDown is detached while the row is removed and attached again afterwards.
                PRI_oGdProduct.KeyDown -= Grid_KeyDown;
                if (!ReferenceEquals(oRow, PRI_oGdProduct.LastHeaderRow) && MainFrame.IsEmpty(oCell.Value))
                    oRow.Remove();
                PRI_oGdProduct.KeyDown += Grid_KeyDown;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// One key handler serves both grids. oOther is always the grid that did not raise the
        /// event. Rows are reached through HeaderRows, and columns through their visible index, so
        /// navigation follows the on-screen order. Cells marked ReadOnly are skipped. Whenever the
        /// handler moves the focus, it puts the new cell straight into edit mode.
        /// </summary>
        private void Grid_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                ValueRow oRow;
                Cell oCell;
                int iIndex;
                int iColumnIndex;
                GridEx oThis = (GridEx) oSender;
                GridEx oOther;
                if (ReferenceEquals(oThis, PRI_oGdProduct))
                    oOther = PRI_oGdAccount;
                else
                    oOther = PRI_oGdProduct;
                if (oThis.CurrentCell == null)
                    return;
                if (oThis.CurrentCell.IsBeingEdited)
                {
                    // Tab or Right goes to the next editable cell. It looks first to the right in
                    // the same row, then in the next row from the left, then in the first row of
                    // the other grid.
                    if (oArgs.KeyData == Keys.Tab || oArgs.KeyData == Keys.Right)
                    {
                        oRow = (ValueRow) oThis.CurrentRow;
                        iIndex = oThis.HeaderRows.IndexOf(oRow);
                        iColumnIndex = oThis.CurrentColumn.VisibleIndex;
                        oArgs.Handled = true;
                        //goes forward on same row
                        if (iColumnIndex < oThis.Columns.Count - 1)
                        {
                            // Checks visible indexes from iColumnIndex+1 up to Count-1. For
                            // example, with 5 columns and the caret at visible index 2, indexes 3
                            // and 4 are checked.
                            for (int i = 1; i < oThis.Columns.Count - iColumnIndex; i++)
                            {
                                oCell = oRow.Cells[oThis.Columns.GetColumnAtVisibleIndex(iColumnIndex + i).Index];
                                if (!oCell.ReadOnly)
                                {
                                    oThis.CurrentCell = oCell;
                                    oThis.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }
                        //goes forward on next row
                        if (iIndex < oThis.HeaderRows.Count - 1)
                        {
                            for (int i = 0; i < oThis.Columns.Count; i++)
                            {
                                oCell = ((CellRow) oThis.HeaderRows[iIndex + 1]).Cells[oThis.Columns.GetColumnAtVisibleIndex(i).Index];
                                if (!oCell.ReadOnly)
                                {
                                    oThis.CurrentCell = oCell;
                                    oThis.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }
                        //goes to other grid
                        for (int i = 0; i < oOther.Columns.Count; i++)
                        {
                            // The current row's edit is ended before focus moves to the other
                            // grid, so the pending row edit is committed or closed first.
                            oRow = oThis.CurrentRow as ValueRow;
                            if (oRow != null && oRow.IsBeingEdited)
                                oRow.EndEdit();
                            oCell = ((CellRow) oOther.HeaderRows[0]).Cells[oOther.Columns.GetColumnAtVisibleIndex(i).Index];
                            if (!oCell.ReadOnly)
                            {
                                oOther.CurrentCell = oCell;
                                oOther.CurrentCell.EnterEdit();
                                return;
                            }
                        }
                    }
                    else if (oArgs.KeyData == (Keys.LButton | Keys.Back | Keys.Shift) || oArgs.KeyData == Keys.Left)
                    {
                        oRow = (ValueRow) oThis.CurrentRow;
                        iIndex = oThis.HeaderRows.IndexOf(oRow);
                        iColumnIndex = oThis.CurrentColumn.VisibleIndex;
                        oArgs.Handled = true;
                        //goes backwards on same row
                        if (iColumnIndex > 0)
                        {
                            for (int i = 1; i <= iColumnIndex; i++)
                            {
                                oCell = oRow.Cells[oThis.Columns.GetColumnAtVisibleIndex(iColumnIndex - i).Index];
                                if (!oCell.ReadOnly)
                                {
                                    oThis.CurrentCell = oCell;
                                    oThis.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }
                        //goes backwards on previous row
                        if (iIndex > 0)
                        {
                            // Searches the previous row from its rightmost visible column
                            // leftwards. Visible index Count-i runs from Count-1 down to 0.
                            for (int i = 1; i <= oThis.Columns.Count; i++)
                            {
                                oCell = ((CellRow) oThis.HeaderRows[iIndex - 1]).Cells[oThis.Columns.GetColumnAtVisibleIndex(oThis.Columns.Count - i).Index];
                                if (!oCell.ReadOnly)
                                {
                                    oThis.CurrentCell = oCell;
                                    oThis.CurrentCell.EnterEdit();
                                    return;
                                }
                            }
                        }
                        //goes to other grid
                        for (int i = 1; i <= oOther.Columns.Count; i++)
                        {
                            oRow = oThis.CurrentRow as ValueRow;
                            if (oRow != null && oRow.IsBeingEdited)
                                oRow.EndEdit();
                            // When moving backwards into the other grid, the search starts at that
                            // grid's last header row, scanning from the rightmost visible column.
                            oCell = ((CellRow) oOther.HeaderRows[oOther.HeaderRows.Count - 1]).Cells[oOther.Columns.GetColumnAtVisibleIndex(oOther.Columns.Count - i).Index];
                            if (!oCell.ReadOnly)
                            {
                                oOther.CurrentCell = oCell;
                                oOther.CurrentCell.EnterEdit();
                                return;
                            }
                        }
                    }
                    else if (oArgs.KeyData == Keys.Up)
                    {
                        oRow = (ValueRow) oThis.CurrentRow;
                        iIndex = oThis.HeaderRows.IndexOf(oRow);
                        iColumnIndex = oThis.CurrentColumn.VisibleIndex;
                        //goes up on the grid if current column is editable
                        if (iIndex > 0)
                        {
                            oCell = ((CellRow) oThis.HeaderRows[iIndex - 1]).Cells[oThis.Columns.GetColumnAtVisibleIndex(iColumnIndex).Index];
                            if (!oCell.ReadOnly)
                            {
                                oThis.CurrentCell = oCell;
                                oThis.CurrentCell.EnterEdit();
                            }
                            // Up and Down keep the same visible column. If the target cell is
                            // read-only, the key is still marked handled, so the caret stays put.
                            // On the first or last row the key is not handled, and the grid's
                            // default behaviour applies.
                            oArgs.Handled = true;
                        }
                    }
                    else if (oArgs.KeyData == Keys.Down)
                    {
                        oRow = (ValueRow) oThis.CurrentRow;
                        iIndex = oThis.HeaderRows.IndexOf(oRow);
                        iColumnIndex = oThis.CurrentColumn.VisibleIndex;
                        //goes down on the grid if current column is editable
                        if (iIndex < oThis.HeaderRows.Count - 1)
                        {
                            oCell = ((CellRow) oThis.HeaderRows[iIndex + 1]).Cells[oThis.Columns.GetColumnAtVisibleIndex(iColumnIndex).Index];
                            if (!oCell.ReadOnly)
                            {
                                oThis.CurrentCell = oCell;
                                oThis.CurrentCell.EnterEdit();
                            }
                            oArgs.Handled = true;
                        }
                    }
                }
                else
                {
                    // When no cell is being edited, Return starts editing the current cell unless
                    // it is read-only.
                    if (oArgs.KeyData == Keys.Return && !oThis.CurrentCell.ReadOnly)
                        oThis.CurrentCell.EnterEdit();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prefills an empty cell from the row's "Buy Limit" when editing starts. "Sell Limit" gets
        /// the same value, "Max Order Qty" gets twice it and "Commission Fill Rate" gets 0. For
        /// example, a Buy Limit of 50 gives 50 and 100. Only the editor control is set, so the cell
        /// changes only if the edit is committed. A cell that already has a value, or a row without
        /// a Buy Limit, is left alone.
        /// </summary>
        private void oCell_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell) oSender;
                if (!MainFrame.IsEmpty(oCell.Value) || MainFrame.IsEmpty(oCell.ParentRow.Cells["Buy Limit"].Value))
                    return;
                int iValue;
                try
                {
                    // Convert.ToInt32 on a string rejects text such as "50.5", and in that case
                    // the prefill is skipped without logging.
                    iValue = Convert.ToInt32(oCell.ParentRow.Cells["Buy Limit"].Value.ToString());
                }
                catch
                {
                    return;
                }
                switch (oCell.FieldName)
                {
                    case "Sell Limit":
                        oArgs.CellEditor.SetControlValue(iValue.ToString(), null);
                        break;
                    case "Max Order Qty":
                        oArgs.CellEditor.SetControlValue((iValue*2).ToString(), null);
                        break;
                    case "Commission Fill Rate":
                        oArgs.CellEditor.SetControlValue(0.ToString(), null);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Handles the open dialog's FileOk. Setting Cancel keeps the dialog open so another file
        /// can be picked. The extension must be ".xml", compared without regard to case. The file's
        /// root element must be named "Template", and nothing else in the file is checked here.
        /// </summary>
        private static void OpenDialogFileOk(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                FileInfo oFile = new FileInfo(((OpenFileDialog) oSender).FileName);
                if (string.Compare(oFile.Extension, ".xml", true) != 0)
                {
                    AppMain.pMessage("Not a valid template file");
                    oArgs.Cancel = true;
                    return;
                }
                XmlTextReader oXSDDoc = new XmlTextReader(((OpenFileDialog) oSender).FileName);
                // The reader refuses DTDs and resolves no external resources while checking the
                // root element.
                oXSDDoc.DtdProcessing = DtdProcessing.Prohibit;
                oXSDDoc.XmlResolver = null;
                try
                {
                    // ReadStartElement skips leading nodes, then throws unless the first element
                    // is named "Template". The exception is turned into the same rejection
                    // message.
                    oXSDDoc.ReadStartElement("Template");
                }
                catch
                {
                    AppMain.pMessage("Not a valid template file");
                    oArgs.Cancel = true;
                    oXSDDoc.Close();
                }
                oXSDDoc.Close();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// A menu entry that calls RetrieveTemplate and logs any exception.
        /// </summary>
        private void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveTemplate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// A menu entry that calls SaveTemplate and logs any exception.
        /// </summary>
        private void MnuSaveRMSTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SaveTemplate();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// On each paint of the account grid, the account combo box is moved onto the "Account"
        /// cell of the first row. This keeps it over that cell when the grid scrolls or is resized.
        /// </summary>
        private void GdAccountPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                if (PRI_oGdAccount.HeaderRows.Count > 0)
                    PRI_oCbAccount.Bounds = ((CellRow) PRI_oGdAccount.HeaderRows[0]).Cells["Account"].Bounds;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Scrolls the product grid back to the row index saved in PRI_iSvScrollPos. This happens
        /// only if that row still exists and is visible; otherwise the position is left unchanged.
        /// </summary>
        private void BestEffortScroll()
        {
            try
            {
                if (PRI_oGdProduct.HeaderRows.Count > PRI_iSvScrollPos && PRI_oGdProduct.HeaderRows[PRI_iSvScrollPos].Visible)
                    PRI_oGdProduct.FirstVisibleRow = PRI_oGdProduct.HeaderRows[PRI_iSvScrollPos];
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Opens the Commissions form for the current account's commission template, which is null
        /// when no account is loaded.
        /// </summary>
        private void LblCommissionsMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Commissions.ShowForm(GetCommissionTemplate(), this);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The keyboard twin of LblCommissionsMouseUp, with the same behaviour.
        /// </summary>
        private void LblCommissionsEnterPressed()
        {
            try
            {
                Commissions.ShowForm(GetCommissionTemplate(), this);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Shows or hides the product tree by handing ToggleTv the opposite of its current
        /// visibility.
        /// </summary>
        private void LblArrowMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleTv(!PRI_oTvProducts.Visible);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The keyboard twin of LblArrowMouseUp.
        /// </summary>
        private void LblArrowEnterPressed()
        {
            try
            {
                ToggleTv(!PRI_oTvProducts.Visible);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the form's centre from Location and size, using integer division. For example,
        /// Location (100, 200) with size 800×600 gives (500, 500).
        /// </summary>
        private Point FindCenter()
        {
            return new Point(Location.X + Width / 2, Location.Y + Height / 2);
        }

        /// <summary>
        /// Reads field 54 of the current account's record through MainFrame.getAccountField. It
        /// returns null when no account key is set or the read fails.
        /// </summary>
        private string GetCommissionTemplate()
        {
            try
            {
                if (PRI_sAccKey != null)
                    return MainFrame.getAccountField(PRI_sAccKey, 54);
                return null;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// Suggests fixed starting values for empty multiplier and factor cells when editing
        /// starts. A cell that already has a value is never overwritten. As with
        /// oCell_EnteringEdit, only the editor control is set.
        /// </summary>
        private void oCellMul_EnteringEdit(object oSender, EnteringEditEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell) oSender;
                if (!MainFrame.IsEmpty(oCell.Value))
                    return;
                switch (oCell.FieldName)
                {
                    case "Buying Power Multiplier":
                        oArgs.CellEditor.SetControlValue("4.00", null);
                        break;
                    case "Pattern Day Trader Threshold":
                        oArgs.CellEditor.SetControlValue("25000", null);
                        break;
                    case "Buy Long Factor":
                        oArgs.CellEditor.SetControlValue("1.00", null);
                        break;
                    case "Sell Short Factor":
                        oArgs.CellEditor.SetControlValue("1.25", null);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private delegate void PopulateProductDel(TreeNode oNode);

        /// <summary>
        /// Adds an exchange under the first root node of the product tree through CheckAndAddTree,
        /// then expands that node and re-sorts the tree. Nothing happens when the tree has no
        /// nodes.
        /// </summary>
        private void OnEntitlementAdded(string sExchange)
        {
            try
            {
                if (PRI_oTvProducts.Nodes.Count > 0)
                {
                    AppMain.PUB_oMainFrame.CheckAndAddTree(PRI_oTvProducts.Nodes[0], sExchange);
                    PRI_oTvProducts.Nodes[0].Expand();
                    PRI_oTvProducts.Sorted = true;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Loads a risk template file for one account. An unknown account key returns before any
        /// state changes. Otherwise both grids, the tag list and the cache are cleared, and a
        /// single fresh account row is added. Then ApplyPrevilegebyAlgorithm and SetNmDecimals run
        /// before the template is read, so the file is read into a row that is already set up.
        /// </summary>
        public void SetRiskTemplate(string sAccKey, string sFileName)
        {
            try
            {
                AccountRecord oRecord;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oRecord)) return;
                PRI_sAccKey = sAccKey;
                PRI_sIBID = oRecord.Get(6);
                PRI_sAccStatus = oRecord.Get(30);
                PRI_bSingleAccount = true;
                PRI_oGdAccount.HeaderRows.Clear();
                PRI_oGdProduct.HeaderRows.Clear();
                PRI_oTagList.Clear();
                PRI_oCached.Clear();
                PRI_oGdAccount.HeaderRows.Add(new CustomValueRow());
                ApplyPrevilegebyAlgorithm();
                SetNmDecimals(PRI_sAccKey);
                // The template is read only when the retrieve-template button is visible.
                // Account-level setup is skipped for the AllowAll and AllowAllFX algorithms.
                // Product-level setup is skipped for those two, and also for NetOpenValue,
                // AllowAllEquity, SPAN and SMAC.
                if (PRI_oTbnRetrieveTemplate.Visible)
                {
                    RetrieveTemplate2(sFileName);
                    if (PRI_oAlgorithm != RiskAlgorithm.AllowAll && PRI_oAlgorithm != RiskAlgorithm.AllowAllFX)
                        SetAccountLevel();
                    if (PRI_oAlgorithm != RiskAlgorithm.NetOpenValue && PRI_oAlgorithm != RiskAlgorithm.AllowAll &&
                        PRI_oAlgorithm != RiskAlgorithm.AllowAllFX && PRI_oAlgorithm != RiskAlgorithm.AllowAllEquity &&
                        PRI_oAlgorithm != RiskAlgorithm.SPAN && PRI_oAlgorithm != RiskAlgorithm.SMAC)
                        SetProductLevel();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Runs after the selected tab changes. It closes the three criteria windows, then redoes
        /// the tab's privileges and auto-liquidate values on the first account row from the stored
        /// account record. Lastly it scrolls back to the column saved in PRI_sLastFirstCol, except
        /// on the trader tab or when that column is missing or hidden.
        /// </summary>
        private void TbParamsIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_sAccKey == null)
                    return;
                AccountRecord oRec;
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oRec)) return;
                PRI_oFCMCriteria.Close();
                PRI_oIBCriteria.Close();
                PRI_oUsrCriteria.Close();
                if (PRI_oGdAccount != null && PRI_oGdAccount.HeaderRows.Count > 0 && PRI_oGdAccount.HeaderRows[0] is ValueRow)
                {
                    CellRow oRow = (CellRow) PRI_oGdAccount.HeaderRows[0];
                    SetTabChangePrivilege(oRow);
                    SetAccountAutoLiqValues(oRow, oRec);
                    if (PRI_sLastFirstCol != null && !ReferenceEquals(PRI_oTbParams.SelectedTab, PRI_oTbpTrader))
                    {
                        int iIndex = PRI_oGdAccount.Columns.IndexOf(PRI_sLastFirstCol);
                        if (iIndex != -1 && PRI_oGdAccount.Columns[iIndex].Visible)
                            PRI_oGdAccount.FirstVisibleColumn = PRI_oGdAccount.Columns[iIndex];
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Refuses a tab switch while Apply is enabled, which means edits have not been applied
        /// yet.
        /// </summary>
        private void TbParamsSelecting(object oSender, TabControlCancelEventArgs oArgs)
        {
            try
            {
                if (PRI_oBnApply.Enabled)
                {
                    AppMain.pMessage("Apply changes before proceeding");
                    oArgs.Cancel = true;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Shows a reminder about daylight saving. Times are kept as seconds from UTC midnight and
        /// turned into local time with today's offset (see TimeSpanFromSSM), so stored times shift
        /// by the offset change when daylight saving starts or ends.
        /// </summary>
        private void GetNote()
        {
            try
            {
                AppMain.pMessage("The time needs to be re-adjusted to account for\nany daylight saving changes",
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The mouse entry point for GetNote.
        /// </summary>
        private void LblNoteMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                GetNote();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The keyboard entry point for GetNote.
        /// </summary>
        private void LblNoteEnterPressed()
        {
            try
            {
                GetNote();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Copies the checkbox state into PRI_bDoNotShowDisclaimer.
        /// </summary>
        private void ChkDoNotShowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bDoNotShowDisclaimer = PRI_oChkDoNotShow.Checked;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Hides the disclaimer panel.
        /// </summary>
        private void BnDisclaimerOkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlDisclaimer.Visible = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void LblDisclaimerClick(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Opens "auto_liquidate_criteria.htm" from the application's start folder through the
        /// shell. If the file is missing or cannot be opened, the exception is logged.
        /// </summary>
        private void BnHelpClick(object oSender, EventArgs oArgs)
        {
            try
            {
                System.Diagnostics.Process.Start(Application.StartupPath + "\\" + "auto_liquidate_criteria.htm");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
