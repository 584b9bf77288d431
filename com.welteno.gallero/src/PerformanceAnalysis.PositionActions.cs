/*
 * Partial of the PerformanceAnalysis form that handles user actions on its positions grid and its
 * fills grid: exiting or manually flattening a position, showing or hiding the fills pane,
 * building account filters, opening context menus, starting symbol drag-and-drop and opening
 * related windows from a hotkey or menu item. Hotkeys arrive in ProcessCmdKey, which routes them
 * to the Try* helpers. Those helpers return false when the focused grid or current row does not
 * fit, so the caller can try the fills-grid variant or fall back to base handling. Position data
 * is looked up by the row's TagValue key in AppMain.PUB_oPositionStore. The account filter dialog
 * is one shared AppMain.PUB_oAccFilter instance that this form takes over and wires to its own
 * callbacks.
 */
using com.prideren.omne.om;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class PerformanceAnalysis : SavableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable
    {
        // Methods
        private void ExitPosition(CellRow oRow)
        {
            // Every failure, including a null row, is logged and swallowed, so a bad row makes the
            // action do nothing instead of raising an error.
            try
            {
                TagValue oTagValue = oRow.Tag as TagValue;

                bool bIsSpread = false;

                // Rows of PositionType.Zero are ignored, and so are keys missing from the position
                // store, so nothing is pulled for them.
                if (oTagValue.PUB_oPosType == PositionType.Zero)
                    return;

                if (AppMain.PUB_oPositionStore.Contains((String)oTagValue.PUB_oKey, out PositionRecord oPosRecord) == false)
                    return;

                // A spread can only be exited as a whole for accounts where IsSPANOrSMAC is true.
                // Any other spread account gets a message and stops here.
                if (MainFrame.IsSpreadToken(oTagValue.PUB_sMarketToken))
                {
                    if (NewNewOrderBook.IsSPANOrSMAC(oTagValue.PUB_sAccountKey) == false)
                    {
                        AppMain.pMessage("Exit position is not valid for spreads.\nExit the components instead.");
                        return;
                    }

                    bIsSpread = true;
                }

                // A null Tag on the "Contract Name" cell, or a spread, leads to pull-and-exit. Any
                // other row only pulls its working orders and leaves the position open.
                if (oRow.Cells["Contract Name"].Tag == null || bIsSpread)
                {
                    // The confirmation dialog depends on a global option. Button2, Cancel, is the
                    // default, so pressing Enter does not send the request.
                    if (AppMain.PUB_oGlobalOptions.ExitPositionConfirmation)
                    {
                        // The prompt shows fields 32 and 0 of the position record.
                        if (AppMain.pMessage("PULL all working orders and EXIT position for account: " +
                            oPosRecord.Get(32) + " \nand Symbol: " +
                            oPosRecord.Get(0) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            CommonRRStub.PullOrdersAndExitPosition(oTagValue.PUB_oKey as string, GetWindowName());
                        }

                        // Focus goes back to the positions grid after the dialog whether the user
                        // chose OK or Cancel, so hotkeys keep working on it.
                        PRI_oGdPositions.Select();
                        PRI_oGdPositions.Focus();
                    }

                    else
                    {
                        CommonRRStub.PullOrdersAndExitPosition(oTagValue.PUB_oKey as string, GetWindowName());
                    }
                }

                else
                {
                    // Same confirmation flow as above, but only PullOrders is sent.
                    if (AppMain.PUB_oGlobalOptions.ExitPositionConfirmation)
                    {
                        if (AppMain.pMessage("PULL all working orders for account: " +
                            oPosRecord.Get(32) + " \nand Symbol: " +
                            oPosRecord.Get(0) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            CommonRRStub.PullOrders(oTagValue.PUB_oKey as string, GetWindowName());
                        }

                        PRI_oGdPositions.Select();
                        PRI_oGdPositions.Focus();
                    }

                    else
                    {
                        CommonRRStub.PullOrders(oTagValue.PUB_oKey as string, GetWindowName());
                    }
                }
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// The down-arrow label toggles the fills pane by calling SHFills with no argument.
        /// </summary>
        void LblDownArrowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SHFills();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// The label text holds the pane state: "v v v" means the fills pane is shown and "^ ^ ^"
        /// means it is hidden. With bShow null the label text decides, so each call toggles.
        /// Passing false always takes the hide branch.
        /// </summary>
        void SHFills(bool? bShow = null)
        {
            try
            {
                // Layout is suspended so the many Dock and z-order changes are applied in a single
                // pass. The catch block also calls ResumeLayout so the form is not left suspended.
                this.SuspendLayout();

                if (this.PRI_oLblDownArrow.Text == "v v v" ||
                    (bShow.HasValue && bShow.Value == false))
                {
                    // These button glyph strings are used as they are. Each one pairs with a pane
                    // state.
                    this.PRI_oBnSLeft.Text = "á";

                    this.PRI_oPnlFillsC.Visible = false;
                    this.PRI_oSpr2.Visible = false;

                    // Once the fills panel and splitter are hidden, the fill control panel docks
                    // to the bottom and the positions panel fills the rest. BringToFront makes the
                    // Fill panel lay out last, after the bottom-docked one, so it takes only the
                    // space left over.
                    this.PRI_oPnlFillControl.Dock = DockStyle.Bottom;
                    this.PRI_oPnlPositionsC.Dock = DockStyle.Fill;
                    this.PRI_oPnlPositionsC.BringToFront();

                    this.PRI_oLblDownArrow.Text = "^ ^ ^";
                }

                else if (bShow.HasValue == false || bShow.Value == true)
                {
                    this.PRI_oBnSLeft.Text = "â";

                    // In the show state all four controls dock Top. WinForms lays out docked
                    // controls from the back of the z-order forward. Bringing them to front in
                    // this sequence stacks them top to bottom: positions, splitter, fill control,
                    // fills.
                    this.PRI_oPnlPositionsC.Dock = DockStyle.Top;
                    this.PRI_oPnlFillControl.Dock = DockStyle.Top;
                    this.PRI_oSpr2.Visible = true;
                    this.PRI_oPnlFillsC.Visible = true;

                    this.PRI_oPnlPositionsC.BringToFront();
                    this.PRI_oSpr2.BringToFront();
                    this.PRI_oPnlFillControl.BringToFront();
                    this.PRI_oPnlFillsC.BringToFront();

                    // The splitter is repositioned only after the panels are visible and docked,
                    // so it works on their current sizes.
                    RepositionSplitter();

                    this.PRI_oLblDownArrow.Text = "v v v";
                }

                this.ResumeLayout();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); this.ResumeLayout(); }
        }

        /// <summary>
        /// Stores each panel's share of the combined height of the positions and fills panels.
        /// Example: heights 300 and 100 give 0.75 and 0.25. When both heights are 0, float division
        /// gives NaN instead of throwing.
        /// </summary>
        private void CalcPc()
        {
            try
            {
                PRI_fGrid1HeightPc = (float)PRI_oPnlPositionsC.Height / (float)(PRI_oPnlPositionsC.Height + PRI_oPnlFillsC.Height);
                PRI_fGrid2HeightPc = (float)PRI_oPnlFillsC.Height / (float)(PRI_oPnlPositionsC.Height + PRI_oPnlFillsC.Height);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// After each splitter move the stored fractions are recomputed from the new panel heights.
        /// </summary>
        void SprMoved(object oSender, SplitterEventArgs oArgs)
        {
            try
            {
                CalcPc();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }
        /// <summary>
        /// Restores saved filter lists. Index 0 becomes the positions filters, 1 the fills filters
        /// and 2 the keyword filters. This is the same order ApplyAccountFilter passes to
        /// SetOrgFilters. A null list or one without exactly three entries changes nothing.
        /// </summary>
        public void OnCancelAccountFilter(List<ArrayList> oFilters)
        {
            try
            {
                if (oFilters == null || oFilters.Count != 3)
                    return;

                PRI_oFilterPos = oFilters[0];
                PRI_oFilterFill = oFilters[1];
                PRI_oFilterKw = oFilters[2];

                // The grids are repopulated only after the position store reports loading is
                // complete. Until then the new filters simply wait.
                if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                {
                    InfoText = "Loading positions and fills...";

                    doPopulatePos();
                    doPopulateFill();

                    InfoText = null;
                }
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Replaces any account filter on both grids with one built from oAccList plus an optional
        /// keyword, then repopulates. Filters are told apart by their getPosition value: 16 or 36
        /// on positions, and 0, 8, 44 or 51 on fills.
        /// </summary>
        public void ApplyAccountFilter(List<string> oAccList, string sKw)
        {
            try
            {
                StringFilter oSFilter = new StringFilter();
                StringFilter oSFilter2 = new StringFilter();
                CompareValues oCVal;

                // The lists as they stood before the first change are handed to the shared dialog
                // once, while it has none stored, so a later cancel can put them back.
                if (AppMain.PUB_oAccFilter != null && AppMain.PUB_oAccFilter.PRI_oOrgFilters == null)
                    AppMain.PUB_oAccFilter.SetOrgFilters(new ArrayList[] { PRI_oFilterPos, PRI_oFilterFill, PRI_oFilterKw });

                //1. remove existing account filter
                for (int i = 0; i < PRI_oFilterPos.Count; i++)
                {
                    if ((PRI_oFilterPos[i] as BaseFilter).getPosition() == 16 || (PRI_oFilterPos[i] as BaseFilter).getPosition() == 36)
                    {
                        // After RemoveAt the next item moves into slot i, so i is decremented to
                        // check it. Example: [pos 16, pos 36, pos 12] removes both of the first
                        // two and keeps pos 12.
                        PRI_oFilterPos.RemoveAt(i);
                        i--;
                    }
                }

                for (int i = 0; i < PRI_oFilterFill.Count; i++)
                {
                    switch ((PRI_oFilterFill[i] as BaseFilter).getPosition())
                    {
                        case 0:
                        case 8:
                        case 44:
                        case 51:
                            PRI_oFilterFill.RemoveAt(i);
                            i--;
                            break;
                    }
                }

                //2. add account filter
                for (int i = 0; i < oAccList.Count; i++)
                {
                    // Each account becomes an exact-match pair, with Value1 equal to Value2.
                    oCVal = new CompareValues();
                    oCVal.PUB_oValue1 = oAccList[i];
                    oCVal.PUB_oValue2 = oAccList[i];

                    oSFilter.Add(oCVal);
                }

                if (sKw != null)
                {
                    // The keyword goes into the same filter as a partial match with PUB_bIgnore
                    // set.
                    oCVal = new CompareValues();
                    oCVal.PUB_oValue1 = sKw;
                    oCVal.PUB_oValue2 = sKw;
                    oCVal.PUB_bPartialMatch = true;
                    oCVal.PUB_bIgnore = true;

                    oSFilter.Add(oCVal);
                }

                // The positions filter is added only if it holds at least one entry. An empty
                // account list with a null keyword leaves the positions grid without an account
                // filter.
                oSFilter.setPosition(36);

                if (oSFilter.getCompareParams().Count > 0)
                    PRI_oFilterPos.Add(oSFilter);

                // A second StringFilter is built the same way for the fills grid, at position 51,
                // because one filter object is not shared between the two lists.
                for (int i = 0; i < oAccList.Count; i++)
                {
                    oCVal = new CompareValues();
                    oCVal.PUB_oValue1 = oAccList[i];
                    oCVal.PUB_oValue2 = oAccList[i];

                    oSFilter2.Add(oCVal);
                }

                if (sKw != null)
                {
                    oCVal = new CompareValues();
                    oCVal.PUB_oValue1 = sKw;
                    oCVal.PUB_oValue2 = sKw;
                    oCVal.PUB_bPartialMatch = true;
                    oCVal.PUB_bIgnore = true;
                    oSFilter2.Add(oCVal);
                }

                oSFilter2.setPosition(51);

                if (oSFilter2.getCompareParams().Count > 0)
                    PRI_oFilterFill.Add(oSFilter2);

                // The keyword filter list is passed by ref, so SetKwFilter may replace the list
                // itself.
                ActualOrders.SetKwFilter(sKw, ref PRI_oFilterKw);

                if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                {
                    InfoText = "Loading positions and fills...";

                    doPopulatePos();
                    doPopulateFill();

                    InfoText = null;
                }
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Reports whether the positions filter list holds an account filter, meaning an entry at
        /// position 16 or 36. An exception is logged and counted as false.
        /// </summary>
        public bool IsAccountFilterSet()
        {
            try
            {
                int iPos;

                for (int i = 0; i < PRI_oFilterPos.Count; i++)
                {
                    iPos = (PRI_oFilterPos[i] as BaseFilter).getPosition();

                    if (iPos == 16 || iPos == 36)
                        return true;
                }

                return false;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return false; }
        }

        /// <summary>
        /// Opens the shared account filter dialog for this form. If the dialog is already visible
        /// and owned by this form, it is only brought to focus.
        /// </summary>
        void ShowAccountFilter()
        {
            try
            {
                StringFilter oPosSFilter = null;
                int iPos;

                if (AppMain.PUB_oAccFilter.Visible && AppMain.PUB_oAccFilter.Owner == this)
                {
                    AppMain.PUB_oAccFilter.Select();
                    AppMain.PUB_oAccFilter.Focus();
                    return;
                }

                // The loop does not break, so if several entries match, the last one is used to
                // preselect accounts.
                for (int i = 0; i < PRI_oFilterPos.Count; i++)
                {
                    iPos = (PRI_oFilterPos[i] as BaseFilter).getPosition();

                    if (iPos == 16 || iPos == 36)
                        oPosSFilter = PRI_oFilterPos[i] as StringFilter;
                }

                // When another form has the dialog open, it is closed through BeforeCloseForm
                // before the callbacks are rewired. The other form's close handling therefore runs
                // before this form takes over.
                if (AppMain.PUB_oAccFilter.Visible)
                    AppMain.PUB_oAccFilter.BeforeCloseForm();

                // The apply, cancel and close callbacks are replaced with this form's handlers, so
                // results go to this form alone.
                AppMain.PUB_oAccFilter.OnApplyFilter = ApplyAccountFilter;
                AppMain.PUB_oAccFilter.OnCancelFilter = OnCancelAccountFilter;
                AppMain.PUB_oAccFilter.OnAccFilterClosing = OnAccountFilterClose;
                AppMain.PUB_oAccFilter.Owner = this;
                AppMain.PUB_oAccFilter.SelectAccounts(oPosSFilter);
                AppMain.PUB_oAccFilter.TopMost = TopMost;

                // The dialog opens at the screen location of the accounts combo box and takes on
                // this form's TopMost setting.
                AppMain.PUB_oAccFilter.Location = AppMain.GetScreenLoc(PRI_oCbAccounts);
                AppMain.PUB_oAccFilter.Visible = true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        void OnAccountFilterClose()
        {
            try
            {
                // With no account filter left, the combo goes back to " ALL" and the filter button
                // is hidden. The leading space is part of the item text.
                if (IsAccountFilterSet() == false)
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    PRI_oBnAccountFilter.Visible = false;
                }

                // TopMost is cleared so a dialog that was lifted to match this form does not stay
                // above other windows.
                if (AppMain.PUB_oAccFilter != null)
                    AppMain.PUB_oAccFilter.TopMost = false;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        public void InitiateFilterFills()
        {
            try
            {
                PRI_oFilterFill = getInitialFilterFills();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Builds the default fills filter list: a single FloatFilter at position 12 that matches
        /// the range from "1" up to the string form of positive infinity. On failure it logs and
        /// returns null.
        /// </summary>
        public static ArrayList getInitialFilterFills()
        {
            try
            {
                ArrayList oArrList = new ArrayList();
                CompareValues oCVal = new CompareValues();

                FloatFilter oFilter;

                oFilter = new FloatFilter();

                oCVal.PUB_oValue1 = "1";
                oCVal.PUB_oValue2 = Single.PositiveInfinity.ToString();

                oFilter.Add(oCVal);
                oFilter.setPosition(12);

                oArrList.Add(oFilter);

                return oArrList;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return null; }
        }

        private void BnAccountFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ShowAccountFilter();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// The user-configurable hotkeys are tested first, so if one of them is set to Delete or
        /// Ctrl+R, the configured action takes the key. Each branch returns true when it handled
        /// the key. Keys no branch returns for go on to base.ProcessCmdKey. An exception is logged
        /// and returns true, so the key is not passed on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotExitPositionKey && AppMain.PUB_oGlobalOptions.HotExitPositionEnabled)
                {
                    return TryExitPosition();
                }
                else if (oKeyData == AppMain.PUB_oGlobalOptions.HotSHFillsKey && AppMain.PUB_oGlobalOptions.HotSHFillsEnabled)
                {
                    SHFills();
                    return true;
                }
                else if (oKeyData == Keys.Delete)
                {
                    return TryExitPosition();
                }
                else if (oKeyData == (Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift) && AppMain.PUB_oLoginDetails.sUserType != "3")
                {
                    return TryManualFlat();
                }
                else if (oKeyData == (Keys.R | Keys.Control)) // Refresh Fills
                {
                    return TryRefreshFills();
                }
                else if (oKeyData == (Keys.I | Keys.Control))
                {
                    // For the paired hotkeys the positions-grid variant runs first. The fills-grid
                    // variant runs only when the first returns false, which means the positions
                    // grid was not focused or had no usable row.
                    if (!TryPosIBDash())
                        return TryFillIBDash();
                }
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    if (!TryPosOB())
                        return TryFillOB();
                }
                else if (oKeyData == (Keys.D | Keys.Control))
                {
                    // Ctrl+D acts only while the fills grid has focus.
                    if (PRI_oGdFills.Focused)
                        return TryTradeHistory();
                }
                else if (oKeyData == (Keys.Q | Keys.Control))
                {
                    if (!TryPosQB())
                        return TryFillQB();
                }
                else if (oKeyData == (Keys.H | Keys.Control))
                {
                    if (!TryPosTimeChart())
                        return TryFillTimeChart();
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    if (!TryPosAO())
                        return TryFillAO();
                }
                else if (oKeyData == (Keys.F | Keys.Shift | Keys.Control))
                {
                    if (!TryPosFilter())
                        return TryFillsFilter();
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        /// <summary>
        /// Exits the current row's position only when the positions grid has focus and its current
        /// row is a CellRow. Otherwise it returns false so the key can be handled elsewhere.
        /// </summary>
        bool TryExitPosition()
        {
            try
            {
                CellRow oRow;

                if (!PRI_oGdPositions.Focused)
                    return false;

                if ((oRow = PRI_oGdPositions.CurrentRow as CellRow) == null)
                    return false;

                ExitPosition(oRow);
                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        /// <summary>
        /// Needs the positions grid to have focus and a current row. The refresh itself,
        /// GetFillsFromMrv(true), does not use that row.
        /// </summary>
        bool TryRefreshFills()
        {
            try
            {
                if (!PRI_oGdPositions.Focused)
                    return false;

                CellRow oRow;

                if ((oRow = PRI_oGdPositions.CurrentRow as CellRow) == null)
                    return false;

                GetFillsFromMrv(true);
                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        void MnuRefreshFills(object oSender, EventArgs oArgs)
        {
            try
            {
                GetFillsFromMrv(true);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// A right click selects only the clicked row and makes it current, so the menu actions
        /// that read CurrentRow work on that row.
        /// </summary>
        void oPosCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Row oRow;
                Cell oCell = (Cell)oSender;
                oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    PRI_oGdPositions.SelectedRows.Clear();
                    PRI_oGdPositions.SelectedRows.Add(oRow);
                    PRI_oGdPositions.CurrentRow = oRow;

                    TagValue oTagValue;

                    if ((oTagValue = (oRow.Tag as TagValue)) != null)
                    {
                        // For zero positions the exit and manual-flat items and their separator
                        // are hidden. Manual flat is made visible again only for user types other
                        // than "3".
                        if (oTagValue.PUB_oPosType == PositionType.Zero)
                        {
                            PRI_oMnuExitPos.Visible = false;
                            PRI_oMnuSep5.Visible = false;
                            PRI_oMnuManualFlat.Visible = false;
                        }

                        else
                        {
                            PRI_oMnuExitPos.Visible = true;
                            PRI_oMnuSep5.Visible = true;

                            // manual flat is not supported in select sites
                            if (AppMain.PUB_oLoginDetails.sUserType != "3")
                                PRI_oMnuManualFlat.Visible = true;
                        }
                    }

                    // The menu opens at the mouse position, converted to grid client coordinates.
                    PRI_oMnuPos.Show(PRI_oGdPositions, PRI_oGdPositions.PointToClient(Control.MousePosition));
                }

                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left && oCell.FieldName == "Contract Name")
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        void oFillCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Row oRow;
                Cell oCell = (Cell)oSender;
                oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    PRI_oGdFills.SelectedRows.Clear();
                    PRI_oGdFills.SelectedRows.Add(oRow);
                    PRI_oGdFills.CurrentRow = oRow;

                    // The start-of-day items are shown or hidden only for user types "1" and "2",
                    // based on FillStore.IsSod for the row's key. For other user types they keep
                    // whatever visibility they already had.
                    if (AppMain.PUB_oLoginDetails.sUserType == "1" || AppMain.PUB_oLoginDetails.sUserType == "2")
                    {
                        if (FillStore.IsSod((oRow.Tag as TagValue).PUB_oKey as string))
                        {
                            PRI_oMnuSepSod.Visible = true;
                            PRI_oMnuSod.Visible = true;
                        }

                        else
                        {
                            PRI_oMnuSepSod.Visible = false;
                            PRI_oMnuSod.Visible = false;
                        }
                    }

                    PRI_oMnuFill.Show(PRI_oGdFills, PRI_oGdFills.PointToClient(Control.MousePosition));
                }

                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left && oCell.FieldName == "Contract Name")
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Cell handler for grids without a context menu. It only records a possible drag start on
        /// "Contract Name".
        /// </summary>
        void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Row oRow;
                Cell oCell = (Cell)oSender;
                oRow = oCell.ParentRow;

                if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left && oCell.FieldName == "Contract Name")
                    PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Opens the focused grid's context menu from the keyboard. It returns false when neither
        /// grid has focus or the focused grid has no current row.
        /// </summary>
        bool TryRowContextMenu()
        {
            try
            {
                Row oRow;
                Cell oCell;
                GridEx oGrid;
                ContextMenuStrip oMnuParent;

                if (PRI_oGdPositions.Focused)
                {
                    oGrid = PRI_oGdPositions;
                    oMnuParent = PRI_oMnuPos;
                }

                else if (PRI_oGdFills.Focused)
                {
                    oGrid = PRI_oGdFills;
                    oMnuParent = PRI_oMnuFill;
                }

                else
                    return false;

                if ((oRow = oGrid.CurrentRow) == null)
                    return false;

                oCell = oGrid.CurrentCell as Cell;

                // The current row is reselected on its own so menu commands apply to it, just as
                // with a right click.
                oGrid.SelectedRows.Clear();
                oGrid.SelectedRows.Add(oRow);
                oGrid.CurrentRow = oRow;

                if (oCell != null)
                {
                    // The menu is anchored at the current cell's top-left corner.
                    oMnuParent.Show(oGrid, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                }

                else
                {
                    //only handles when cursor is on rowselector
                    oMnuParent.Show(oGrid, new Point(oRow.RowSelector.Bounds.Width, oRow.Bounds.Y));
                }

                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        /// <summary>
        /// Accepts only payloads of type DragDropData, as a move. Any other data is refused with
        /// DragDropEffects.None.
        /// </summary>
        void oCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
                oArgs.Effect = DragDropEffects.Move;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Releasing the button clears the drag start, so moving the mouse afterward starts no
        /// drag.
        /// </summary>
        void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                DragDropData oData;

                // A drag needs a recorded start point and the left button held down.
                if (PRI_oMouseLocation == Point.Empty || oArgs.Button != MouseButtons.Left)
                    return;

                // The mouse must move at least 4 pixels on one axis. Example: a start at (10,10)
                // and a move to (13,12) is ignored, while (14,10) starts the drag.
                if (Math.Abs(PRI_oMouseLocation.X - oArgs.X) < 4 && Math.Abs(PRI_oMouseLocation.Y - oArgs.Y) < 4)
                    return;

                // The start point is cleared before the drag begins, so one press starts at most
                // one drag.
                PRI_oMouseLocation = Point.Empty;

                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;

                TagValue oTag = oRow.Tag as TagValue;
                GridControl oGrid = oRow.GridControl;

                if (oTag == null || oGrid == null)
                    return;

                string sToken=null, sExchange=null, sSymbol=null;
                // The market token is read from position field 27 for the positions grid and from
                // fill field 52 for the fills grid. A token not in the market store cancels the
                // drag.
                if (oGrid == PRI_oGdPositions)
                    sToken = MainFrame.getPositionField((String)oTag.PUB_oKey, 27);

                else
                    sToken = MainFrame.getFillField((String)oTag.PUB_oKey, 52);

                if (AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oMktRecord) == false)
                    return;

                sSymbol = oMktRecord.Get(0);
                sExchange = oMktRecord.Get(1);

                // The payload carries the exchange, the symbol, "exchange.symbol", the token, 0
                // and this form's window handle.
                oData = new DragDropData(sExchange, sSymbol, sExchange + '.' + sSymbol, sToken, 0, Handle.ToInt32());

                if ((oGrid = oRow.GridControl) != null)
                    oGrid.DoDragDrop(oData, DragDropEffects.Move);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Runs once positions have loaded. It fills both grids, then restores a saved scroll
        /// position one time. -1 marks that no scroll position is pending.
        /// </summary>
        void OnPosComplete()
        {
            try
            {
                InfoText = "Loading positions and fills...";
                doPopulatePos();
                doPopulateFill();

                if (PRI_iSvScrollPos != -1)
                {
                    BestEffortScroll();
                    PRI_iSvScrollPos = -1;
                }

                InfoText = null;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        void MnuExitPosClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGdPositions.CurrentRow != null)
                    ExitPosition(PRI_oGdPositions.CurrentRow as CellRow);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Opens a prefilled manual-fill order ticket that would flatten the current position. It
        /// returns false when the positions grid lacks focus, has no row, the position is unknown,
        /// or the quantity is zero or empty.
        /// </summary>
        bool TryManualFlat()
        {
            try
            {
                TagValue oTag;
                EZPlaceOrder oPlaceOrder;
                PositionRecord oPosRec;
                decimal decQty = 0;
                string sQty, sTicks, sToken;
                bool bIsBuy;

                if (!PRI_oGdPositions.Focused)
                    return false;

                if (PRI_oGdPositions.CurrentRow == null)
                    return false;
                if ((oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue) == null)
                    return false;

                if (AppMain.PUB_oPositionStore.Contains((String)oTag.PUB_oKey, out oPosRec) == false)
                    return false;

                // An empty field 9 leaves the quantity at 0, so the method returns false. Text
                // that decimal.Parse cannot read is caught, logged, and reported as handled.
                if ((sQty = oPosRec.Get(9)) != "")
                    decQty = decimal.Parse(MarketDataStore.GetDisplayVolume(oPosRec.Get(27), sQty, false));

                // A short position is bought back using the price in field 7, and a long position
                // is sold using field 4. Example: a quantity of -3 gives a buy of 3.
                if (decQty < 0)
                {
                    bIsBuy = Convert.ToBoolean(1);
                    sTicks = oPosRec.Get(7);
                }
                else if (decQty > 0)
                {
                    bIsBuy = Convert.ToBoolean(0);
                    sTicks = oPosRec.Get(4);
                }
                else
                    return false;

                sToken = oPosRec.Get(27);
                // The chosen price is converted into ticks for the token and side before it is
                // placed on the ticket.
                sTicks = CalTick.GetQAvgPriceInTicks(sToken, sTicks, bIsBuy);
                string sAccountKey = oPosRec.Get(36);

                oPlaceOrder = new EZPlaceOrder();
                oPlaceOrder.CloseAfter = true;
                oPlaceOrder.SetManualFill();
                // The ticket is shown before Initialize fills it, and it is then limited to the
                // position's account, field 36.
                oPlaceOrder.Show();
                oPlaceOrder.Initialize(
                        sAccountKey,
                        "E",
                        sToken,
                        Math.Abs(decQty),   //abs() will remove negative symbol
                        -1,
                        -1,
                        false,
                        sTicks,
                        "",
                        null,
                        null,
                        bIsBuy,
                        false,
                        false,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        GetWindowName(),
                        TopMost);
                oPlaceOrder.SetOneAccountOnly(sAccountKey, AppMain.GetFormattedAccountId(sAccountKey), true);
                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        /// <summary>
        /// Menu version of TryManualFlat. It does not require grid focus, because the right click
        /// has already made the row current.
        /// </summary>
        void MnuManualFlatClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TagValue oTag;
                EZPlaceOrder oPlaceOrder;
                PositionRecord oPosRec;
                decimal decQty = 0;
                string sQty=null, sTicks=null, sToken;
                bool bIsBuy;

                if (PRI_oGdPositions.CurrentRow == null)
                    return;
                if ((oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue) == null)
                    return;

                if (AppMain.PUB_oPositionStore.Contains((String)oTag.PUB_oKey, out oPosRec) == false)
                    return;

                sToken = oPosRec.Get(27);
                if ((sQty = oPosRec.Get(9)) != "")
                {
                    // As in the hotkey path, the quantity is first converted through
                    // GetDisplayVolume.
                    sQty = MarketDataStore.GetDisplayVolume(sToken, sQty, false);
                    decQty = decimal.Parse(sQty);
                }

                // Same side and price rule as the hotkey path: negative quantities buy with field
                // 7, positive ones sell with field 4, and zero opens nothing.
                if (decQty < 0)
                {
                    bIsBuy = Convert.ToBoolean(1);
                    sTicks = oPosRec.Get(7);
                }
                else if (decQty > 0)
                {
                    bIsBuy = Convert.ToBoolean(0);
                    sTicks = oPosRec.Get(4);
                }
                else
                    return;

                sTicks = CalTick.GetQAvgPriceInTicks(sToken, sTicks, bIsBuy);
                string sAccountKey = oPosRec.Get(36);

                oPlaceOrder = new EZPlaceOrder();
                oPlaceOrder.CloseAfter = true;
                oPlaceOrder.SetManualFill();
                oPlaceOrder.Show();
                oPlaceOrder.Initialize(
                        sAccountKey,
                        "E",
                        sToken,
                        Math.Abs(decQty),   //abs() will remove negative symbol
                        -1,
                        -1,
                        false,
                        sTicks,
                        "",
                        null,
                        null,
                        bIsBuy,
                        false,
                        false,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        GetWindowName(),
                        TopMost);
                oPlaceOrder.SetOneAccountOnly(sAccountKey, AppMain.GetFormattedAccountId(sAccountKey), true);
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Opens an order book for the current position using fields 0, 27, 2 and 36 of its record,
        /// docked according to this form's Attached setting.
        /// </summary>
        void MnuOrderBookClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGdPositions.CurrentRow == null)
                    return;

                TagValue oTag;
                if ((oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue) == null)
                    return;

                PositionRecord oPosRec;
                if (AppMain.PUB_oPositionStore.Contains((String)oTag.PUB_oKey, out oPosRec) == false)
                    return;

                NewNewOrderBook oOB = new NewNewOrderBook(oPosRec.Get(0), oPosRec.Get(27), null, oPosRec.Get(2), oPosRec.Get(36), Attached);
                oOB.ShowContained();
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); }
        }

        /// <summary>
        /// Hotkey version of MnuOrderBookClick. It returns false without focus, a row, a tag or a
        /// stored position, so ProcessCmdKey then tries the fills-grid variant.
        /// </summary>
        bool TryPosOB()
        {
            try
            {
                if (!PRI_oGdPositions.Focused)
                    return false;

                if (PRI_oGdPositions.CurrentRow == null)
                    return false;

                TagValue oTag;
                if ((oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue) == null)
                    return false;

                PositionRecord oPosRec;
                if (AppMain.PUB_oPositionStore.Contains((String)oTag.PUB_oKey, out oPosRec) == false)
                    return false;

                NewNewOrderBook oOB = new NewNewOrderBook(oPosRec.Get(0), oPosRec.Get(27), null, oPosRec.Get(2), oPosRec.Get(36), Attached);
                oOB.ShowContained();
                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }

        /// <summary>
        /// Opens the time chart for the position's token, field 27, and account, field 36. It
        /// returns false under the same conditions as TryPosOB, so the fills-grid chart can be
        /// tried.
        /// </summary>
        bool TryPosTimeChart()
        {
            try
            {
                if (!PRI_oGdPositions.Focused)
                    return false;

                if (PRI_oGdPositions.CurrentRow == null)
                    return false;

                TagValue oTag;
                if ((oTag = PRI_oGdPositions.CurrentRow.Tag as TagValue) == null)
                    return false;

                PositionRecord oPosRec;
                if (AppMain.PUB_oPositionStore.Contains((String)oTag.PUB_oKey, out oPosRec) == false)
                    return false;

                AppMain.PUB_oMainFrame.ShowTimeBar(oPosRec.Get(27), oPosRec.Get(36), Attached, false);
                return true;
            }
            catch (Exception oException) { AppMain.PUB_oCommonFuns.addToLog(oException); return true; }
        }
    }
}
