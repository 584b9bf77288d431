/*
 * Handles mouse, keyboard, menu and date-range input for a form with two order grids, PRI_oGdWO
 * and PRI_oGdCO. Cell mouse handlers start a drag carrying a market's symbol data, open the row
 * menu PRI_oMnu, or open order history, and ProcessCmdKey sends shortcuts to the same actions on
 * whichever grid has focus. PRI_oMouseLocation is shared state: oCell_MouseDown sets it on a left
 * press in a "Contract Name" cell, and oCell_MouseMove reads and clears it, so a drag needs that
 * press first. SetDateValues, SetDateRange and SetMsg load, check and store the date range behind
 * a drop-down panel, and every handler logs exceptions through addToLog instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.UI;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        /// <summary>
        /// Starts a drag once the left button has moved 4 pixels or more on either axis from the
        /// recorded press point. For example, with a press at (10,10), a move to (13,12) starts
        /// nothing, while a move to (14,10) starts the drag.
        /// </summary>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Point.Empty means no drag is armed; only a left single click in the "Contract
                // Name" column arms one.
                if (PRI_oMouseLocation == Point.Empty) return;
                if (oArgs.Button != MouseButtons.Left) return;

                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 &&
                    Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4) return;

                // Clearing the point before any lookup limits each press to one drag attempt, even
                // if the lookups below fail.
                PRI_oMouseLocation = Point.Empty;

                Cell oCell = (Cell)oSender;
                CellRow oCellRow = oCell.ParentRow;

                string sSymbol = null;
                string sExchId = null;
                string sSymName = null;

                if (!(oCellRow.Tag is TagValue oTag))
                    return;

                // The row tag's key finds the order record, whose field 40 is the key into the
                // market store; that market record's fields 0 and 1 become the exchange id and the
                // symbol.
                if (!PRI_oOrderStore.Contains((string)oTag.PUB_oKey, out var oRec))
                    return;

                string sMktKey = oRec.Get(40);
                if (!AppMain.PUB_oMarketStore.Contains(sMktKey, out var oEr))
                    return;


                sExchId = oEr.Get(0);
                sSymbol = oEr.Get(1);
                // For example, symbol "AB" on exchange "XY" gives "AB.XY".
                sSymName = sSymbol + "." + sExchId;

                // The payload also carries this form's window handle as an int.
                DragDropData ddData = new DragDropData(sSymbol, sExchId, sSymName, sMktKey, 0, Handle.ToInt32());

                GridControl oGridControl = oCellRow.GridControl;
                // If the row has no grid, no drag is started.
                oGridControl?.DoDragDrop(ddData, DragDropEffects.Move);
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Scrolls so the saved row index becomes the first visible row, but only when that index
        /// exists and the row is visible; otherwise the scroll position stays as it is. For
        /// example, a saved index of 5 with 3 rows does nothing.
        /// </summary>
        private void BestEffortScrollWO()
        {
            try
            {
                if (PRI_oGdWO.DataRows.Count > PRI_iSvScrollPosWO && PRI_oGdWO.DataRows[PRI_iSvScrollPosWO].Visible)
                    PRI_oGdWO.FirstVisibleRow = PRI_oGdWO.DataRows[PRI_iSvScrollPosWO];
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Does the same as BestEffortScrollWO, using the PRI_oGdCO grid and its saved index.
        /// </summary>
        private void BestEffortScrollCO()
        {
            try
            {
                if (PRI_oGdCO.DataRows.Count > PRI_iSvScrollPosCO && PRI_oGdCO.DataRows[PRI_iSvScrollPosCO].Visible)
                    PRI_oGdCO.FirstVisibleRow = PRI_oGdCO.DataRows[PRI_iSvScrollPosCO];
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Resets the window on every commit, whatever was chosen.
        /// </summary>
        private void CbCommitted(Object oSender, EventArgs oArgs)
        {
            try { ResetWindow(); }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Resets the window only when the resolved account key changes, and an empty selection
        /// maps to a null key. Going from blank to blank, or reselecting the same account, does
        /// nothing.
        /// </summary>
        private void CbAccCommitted(Object oSender, EventArgs oArgs)
        {
            try
            {
                string sAccKey;
                if (MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as string))
                    sAccKey = null;
                else
                    sAccKey = PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);

                // String == compares by value, and two nulls count as equal.
                if (sAccKey == PRI_sAccKey)
                    return;

                PRI_sAccKey = sAccKey;
                ResetWindow();
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// The configurable hot key is tested first, so it takes priority over the fixed shortcuts
        /// if they are the same keys. When a Try method returns false, the key is reported as not
        /// handled and is not passed to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                    return TryRowContextMenu();
                if (oKeyData == (Keys.Control | Keys.D))
                    return TryTradeHistory();
                if (oKeyData == (Keys.Control | Keys.H))
                    return TryOH(false);
                if (oKeyData == (Keys.Control | Keys.Shift | Keys.M))
                    return TryOH(true);

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); return true; }
        }

        /// <summary>
        /// Opens the row menu at the top-left of the current cell in the focused grid. It returns
        /// false, so the key is not handled, when neither grid has focus or there is no current row
        /// or cell.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                GridEx oTmpRowGd;
                if (PRI_oGdWO.Focused)
                    oTmpRowGd = PRI_oGdWO;
                else if (PRI_oGdCO.Focused)
                    oTmpRowGd = PRI_oGdCO;
                else
                    return false;

                Row oRow = oTmpRowGd.CurrentRow;
                if (oRow == null)
                    return false;

                Cell oCell;
                oCell = oTmpRowGd.CurrentCell;
                if (oCell == null)
                    return false;

                // With more than one row selected, the selection is kept so that menu actions such
                // as MnuHistoryClick apply to all of those rows.
                if (oTmpRowGd.SelectedRows.Count > 1)
                {
                    PRI_oMnu.Show(oTmpRowGd, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                    return true;
                }

                // With one row or none selected, the selection is narrowed to the current row so
                // the menu acts on it.
                oTmpRowGd.SelectedRows.Clear();
                oTmpRowGd.SelectedRows.Add(oRow);
                oTmpRowGd.CurrentRow = oRow;
                PRI_oMnu.Show(oTmpRowGd, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                return true;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); return true; }
        }

        /// <summary>
        /// Opens trade history for the current row of the focused grid. The selection is narrowed
        /// to that row before the tag and record checks, so it changes even when those checks later
        /// fail.
        /// </summary>
        private bool TryTradeHistory()
        {
            try
            {
                GridEx oTmpRowGd;
                if (PRI_oGdWO.Focused)
                    oTmpRowGd = PRI_oGdWO;
                else if (PRI_oGdCO.Focused)
                    oTmpRowGd = PRI_oGdCO;
                else
                    return false;

                Row oRow = oTmpRowGd.CurrentRow;
                if (oRow == null)
                    return false;

                Cell oCell;
                oCell = oTmpRowGd.CurrentCell;
                if (oCell == null)
                    return false;


                oTmpRowGd.SelectedRows.Clear();
                oTmpRowGd.SelectedRows.Add(oRow);
                oTmpRowGd.CurrentRow = oRow;

                if (!(oRow.Tag is TagValue oTag))
                    return false;

                if (!PRI_oOrderStore.Contains((string)oTag.PUB_oKey, out var oRecord))
                    return false;

                string sDate;
                // In the "Create Time" column the date comes from field 128, falling back to field
                // 39 when it is empty; every other column uses field 39.
                if (oCell.FieldName == "Create Time")
                {
                    sDate = oRecord.Get(128);
                    if (sDate.Length == 0)
                        sDate = oRecord.Get(39);
                }
                else
                    sDate = oRecord.Get(39);

                // Fields 63 and 7 of the order record go with the chosen date and the Attached
                // flag.
                SavableForm.ShowTradeHistory(oRecord.Get(63), oRecord.Get(7), sDate, Attached);

                return true;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); return true; }
        }

        /// <summary>
        /// The menu version of TryTradeHistory. It takes the grid from the menu's SourceControl,
        /// leaves the selection unchanged, and uses only the current row even when several rows are
        /// selected.
        /// </summary>
        private void MnuMktHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // If the sender is not a ToolStripItem, the null access throws and the error is
                // only logged.
                if ((oSender as ToolStripItem).Owner is not ContextMenuStrip oContextMenu)
                    return;

                if (oContextMenu.SourceControl is not GridEx oGd)
                    return;

                Row oRow = oGd.CurrentRow;
                if (oRow == null)
                    return;

                if (oRow.Tag == null)
                    return;

                Cell oCell = oGd.CurrentCell;
                if (oCell == null)
                    return;

                if (!(oRow.Tag is TagValue oTag))
                    return;

                if (!PRI_oOrderStore.Contains((string)oTag.PUB_oKey, out var oRecord))
                    return;


                string sDate;
                if (oCell.FieldName == "Create Time")
                {
                    sDate = oRecord.Get(128);
                    if (sDate.Length == 0)
                        sDate = oRecord.Get(39);
                }
                else
                    sDate = oRecord.Get(39);

                SavableForm.ShowTradeHistory(oRecord.Get(63), oRecord.Get(7), sDate, Attached);
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// A double click with the left button opens order history for the row. A right single
        /// click selects the row and shows the menu at the mouse. A left single click in "Contract
        /// Name" records the point that oCell_MouseMove needs.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                if (oArgs.Clicks == 2)
                {
                    // The cast runs on a double click with any button, so a row whose tag is not a
                    // TagValue throws here and the error is logged.
                    TagValue oTag = (TagValue)(oCell.ParentRow.Tag);
                    if (oArgs.Button == MouseButtons.Left)
                        ShowOrderHistory(oTag.PUB_oKey as string, oTag.PUB_bCompleted, false);
                }
                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Right)
                {
                    GridControl oGridControl = oCell.ParentRow.GridControl;

                    // Any grid other than PRI_oGdWO is treated as PRI_oGdCO.
                    if (oGridControl == PRI_oGdWO)
                    {
                        PRI_oGdWO.SelectedRows.Clear();
                        PRI_oGdWO.SelectedRows.Add(oCell.ParentRow);
                        PRI_oGdWO.CurrentRow = oCell.ParentRow;
                        // MousePosition is in screen coordinates, so it is converted to the grid's
                        // client coordinates for the menu.
                        PRI_oMnu.Show(PRI_oGdWO, PRI_oGdWO.PointToClient(MousePosition));
                    }
                    else
                    {
                        PRI_oGdCO.SelectedRows.Clear();
                        PRI_oGdCO.SelectedRows.Add(oCell.ParentRow);
                        PRI_oGdCO.CurrentRow = oCell.ParentRow;
                        PRI_oMnu.Show(PRI_oGdCO, PRI_oGdCO.PointToClient(MousePosition));
                    }
                }
                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left)
                {
                    if (oCell.FieldName == "Contract Name")
                        PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Opens one order history per selected row, so the multi-row selection kept by
        /// TryRowContextMenu opens several windows. Rows that are null or have a tag that is not a
        /// TagValue are skipped.
        /// </summary>
        private void MnuHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if ((oSender as ToolStripItem).Owner is not ContextMenuStrip oContextMenu)
                    return;

                if (oContextMenu.SourceControl is not GridEx oGd)
                    return;

                for (int i = 0; i < oGd.SelectedRows.Count; i++)
                {
                    Row oRow = oGd.SelectedRows[i];
                    if (oRow == null || oRow.Tag == null)
                        continue;

                    if (oRow.Tag is TagValue oTag)
                        ShowOrderHistory(oTag.PUB_oKey as string, oTag.PUB_bCompleted, false);
                }
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Ctrl+H calls this with false and Ctrl+Shift+M with true, and the flag is passed as the
        /// third argument to ShowOrderHistory. As in the other Try methods, the selection is
        /// narrowed to the current row first.
        /// </summary>
        private bool TryOH(bool bActualMessage)
        {
            try
            {
                GridEx oTmpRowGd;
                if (PRI_oGdWO.Focused)
                    oTmpRowGd = PRI_oGdWO;
                else if (PRI_oGdCO.Focused)
                    oTmpRowGd = PRI_oGdCO;
                else
                    return false;

                Row oRow = oTmpRowGd.CurrentRow;
                if (oRow == null)
                    return false;

                Cell oCell;
                oCell = oTmpRowGd.CurrentCell;
                if (oCell == null)
                    return false;

                oTmpRowGd.SelectedRows.Clear();
                oTmpRowGd.SelectedRows.Add(oRow);
                oTmpRowGd.CurrentRow = oRow;

                if (oRow.Tag is not TagValue oTag)
                    return false;

                ShowOrderHistory(oTag.PUB_oKey as string, oTag.PUB_bCompleted, bActualMessage);

                return true;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); return true; }

        }

        private void BnFilterClick(Object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Refreshes the filter button whenever the tab changes.
        /// </summary>
        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try { SetFilterButton(); }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Loads the pickers from the stored strings only when both are set; a string that does not
        /// parse as "yyyy-MM-dd" leaves its picker unchanged. If either string is missing, both
        /// pickers are set to today.
        /// </summary>
        private void SetDateValues()
        {
            try
            {
                if (PRI_sDateFrom != null && PRI_sDateTo != null)
                {
                    if (DateTime.TryParseExact(PRI_sDateFrom, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out var oDt))
                        PRI_oDtpFrom.Dtp.Value = oDt;

                    if (DateTime.TryParseExact(PRI_sDateTo, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out oDt))
                        PRI_oDtpTo.Dtp.Value = oDt;
                }
                else
                {
                    PRI_oDtpFrom.Dtp.Value = DateTime.Now.Date;
                    PRI_oDtpTo.Dtp.Value = DateTime.Now.Date;
                }
                PRI_oLblError.Visible = false;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        /// <summary>
        /// Toggles the date drop-down. The pickers are reloaded from the stored values before
        /// showing, so edits that were never applied are dropped.
        /// </summary>
        private void LblSetDateClick(object oSender, LinkLabelLinkClickedEventArgs oArgs)
        {
            try
            {
                if (!PRI_oDateDp.Visible)
                {
                    SetDateValues();
                    // The point 2 pixels right of and 1 pixel below the link label's bottom-left
                    // is converted to screen and then to form coordinates.
                    PRI_oDateDp.Show(this, PointToClient(PRI_oLblDate.PointToScreen(new Point(2, PRI_oLblDate.Height + 1))));
                    PRI_oPnlDate.Visible = true;
                }
                else
                    PRI_oDateDp.Close();
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }

        private void BnFetchClick(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Checks in order that From is not after To, that the span fits PRI_iRangeAllowed, and
        /// that both dates convert to integers. It stops with a message at the first failure and
        /// returns false. On success it stores both dates as text and as integers and updates the
        /// label.
        /// </summary>
        private bool SetDateRange()
        {
            try
            {
                int iFrom, iTo, iRange;
                if (PRI_oDtpFrom.Dtp.Value.Date > PRI_oDtpTo.Dtp.Value.Date)
                {
                    SetMsg("To is less than From date");
                    return false;
                }

                // Whole days between the two dates, so the same day gives 0. With a limit of 7,
                // day 1 to day 9 gives 8 and is rejected, while day 1 to day 8 gives 7 and passes.
                iRange = (PRI_oDtpTo.Dtp.Value.Date - PRI_oDtpFrom.Dtp.Value.Date).Days;
                // The threshold of 10 only chooses which message is shown; both branches check
                // against the same limit.
                if (PRI_iRangeAllowed < 10)
                {
                    if (iRange > PRI_iRangeAllowed)
                    {
                        SetMsg("Range spans more than a week");
                        return false;
                    }
                }
                else
                {
                    if (iRange > PRI_iRangeAllowed)
                    {
                        SetMsg("Range spans more than 3 months");
                        return false;
                    }
                }


                // TryParse fails if the returned text is not an integer or does not fit in an int.
                if (!int.TryParse(AppMain.getSsboeFromDate(PRI_oDtpFrom.Dtp.Value.Date), out iFrom))
                {
                    SetMsg("Invalid From date");
                    return false;
                }

                if (!int.TryParse(AppMain.getSsboeFromDate(PRI_oDtpTo.Dtp.Value.Date), out iTo))
                {
                    SetMsg("Invalid To date");
                    return false;
                }

                SetMsg(string.Empty);
                // The stored strings come from the pickers' Text, and SetDateValues later reads
                // them as "yyyy-MM-dd", so that format must match for the saved range to reload.
                PRI_sDateFrom = PRI_oDtpFrom.Text;
                PRI_iDateFrom = iFrom;
                PRI_sDateTo = PRI_oDtpTo.Text;
                PRI_iDateTo = iTo;
                PRI_oLblSetDate.Text = PRI_sDateFrom + "  -  " + PRI_sDateTo;
                // Keeps the search box 2 pixels to the right of the label, whose width changes
                // with its text.
                PRI_oTbSearch.Left = PRI_oLblSetDate.Right + 2;
                return true;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); return true; }
        }

        /// <summary>
        /// A null or empty message clears and hides the error label. Any other text shows it
        /// right-aligned to the date group's right edge, with the position worked out after the
        /// text is set.
        /// </summary>
        private void SetMsg(string sMsg)
        {
            try
            {
                if (string.IsNullOrEmpty(sMsg))
                {
                    PRI_oLblError.Text = string.Empty;
                    PRI_oLblError.Visible = false;
                    return;
                }

                PRI_oLblError.Text = sMsg;
                PRI_oLblError.Visible = true;
                PRI_oLblError.Left = PRI_oGpDate.Right - PRI_oLblError.Width;
            }
            catch (Exception oE) { AppMain.PUB_oCommonFuns.addToLog(oE); }
        }
    }

    /// <summary>
    /// Holds extension methods for dictionaries of strings.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns "" instead of null when the dictionary is null, the key is missing or the stored
        /// value is null. A null key still throws ArgumentNullException from TryGetValue.
        /// </summary>
        public static string GetValAs(this Dictionary<string, string> oDict, string sKey)
        {
            if (oDict == null || !oDict.TryGetValue(sKey, out var sVal) || sVal == null)
                return "";
            return sVal;
        }
    }
}
