/*
 * Builds and fills three Xceed grids on the dashboard: a main grid with one row per IB record, an
 * FCM grid and a CF grid. InitEvents configures each grid's row template, editors and click
 * handlers, then ChangeDefaults retitles the headers; this setup has to happen before rows are
 * added, because new rows are based on the templates. The doPopulate methods add one row per store
 * key, fill its cells through PopulateRow and GetColumnData, and index the row by key (PRI_oTags
 * for the main grid). ProcessAccountData finds an account's row through PRI_oTags, and
 * doPopulateAlerts picks an alert category. UpdateNumbers then counts distinct accounts per
 * category cell, using the index range that InitEvents records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.ComponentModel;
using System.Collections;
using Icon = System.Drawing.Icon;

namespace com.welteno.gallero
{
    public partial class FCMDash : SavableForm, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Sets up the grids in the order main, FCM, CF, then adds the Pull All icon columns and
        /// retitles the headers. Everything runs in one try block, so an exception, such as a
        /// missing column name, skips all remaining setup and is only logged.
        /// </summary>
        private void InitEvents()
        {
            #region Events
            try
            {
                #region Main
                // Runs before any column is looked up by name, so the indices captured next are
                // taken after it has run.
                UpgradeColumns();
                // Cached indices of the four category columns that the alert counts are written
                // to.
                PRI_iProfit = PRI_oGrid.Columns["Profit"].Index;
                PRI_iModerate = PRI_oGrid.Columns["Moderate"].Index;
                PRI_iHighLoss = PRI_oGrid.Columns["High Loss"].Index;
                PRI_iNoPosition = PRI_oGrid.Columns["No Position"].Index;
                // Rows added later are based on this template, so every template setting below
                // must be made before any populate method runs.
                PRI_oGrid.DataRowTemplate = new CustomDataRow();
                ((Xceed.Grid.Row)PRI_oGrid.DataRowTemplate).CanBeSelected = false;
                ((Xceed.Grid.Row)PRI_oGrid.DataRowTemplate).MinHeight = 25;

                // Grid-level mouse handler; clicks on cells are wired separately through the
                // template cells below.
                PRI_oGrid.MouseDown += new MouseEventHandler(FrmMouseDown);

                // Inserting this read-only row at position 0 pushes the column manager row of the
                // main grid to index 1. That is why ChangeDefaults reads FixedHeaderRows[1] here
                // but FixedHeaderRows[0] for the FCM and CF grids.
                CustomValueRow rowValues = new CustomValueRow();
                rowValues.ReadOnly = true;
                rowValues.VerticalAlignment = VerticalAlignment.Top;
                rowValues.MinHeight = 25;
                PRI_oGrid.FixedHeaderRows.Insert(0, rowValues);

                // Both max exposure columns share the one PRI_oNmLimit control, wrapped by
                // CustomEditor through its Text property.
                PRI_oGrid.Columns["Max Buy Exposure"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmLimit, "Text", true);
                PRI_oGrid.Columns["Max Sell Exposure"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmLimit, "Text", true);

                PRI_oGrid.Columns["Exposure Status"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oCbLimEnabled.GetCellEditor(), "Text", true);

                // Every template cell becomes read-only and top-aligned and routes mouse-downs to
                // oCell_MouseDown, so each row added later inherits these settings.
                foreach (Cell oCell in ((CellRow)PRI_oGrid.DataRowTemplate).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Top;
                    string sKey = oCell.FieldName;
                    oCell.ReadOnly = true;
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                }

                // UpdateNumbers scans the inclusive index range from High Loss to No Position to
                // take an account out of its previous category cell. A category column outside
                // this range would never be cleared.
                PRI_iCountStart = PRI_oGrid.Columns.IndexOf("High Loss");
                PRI_iCountEnd = PRI_oGrid.Columns.IndexOf("No Position");

                PRI_oGrid.FirstVisibleRowChanged += new EventHandler(GdFirstVisibleRowChanged);

                // Init is called once the template is complete and before the grid is placed in
                // its panel.
                PRI_oGrid.Init();
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
                #endregion
                #region FCM

                // Same template setup as the main grid, except that cell clicks go to
                // oCell_MouseDownFCM and no value row is inserted.
                PRI_oGdFCM.DataRowTemplate = new CustomDataRow();
                ((Xceed.Grid.Row)PRI_oGdFCM.DataRowTemplate).CanBeSelected = false;
                ((Xceed.Grid.Row)PRI_oGdFCM.DataRowTemplate).MinHeight = 25;

                PRI_oGdFCM.MouseDown += new MouseEventHandler(FrmMouseDown);
                PRI_oGdFCM.Columns["Max Buy Exposure"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmLimit, "Text", true);
                PRI_oGdFCM.Columns["Max Sell Exposure"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oNmLimit, "Text", true);
                PRI_oGdFCM.Columns["Exposure Status"].CellEditor = new Xceed.Grid.Editors.CustomEditor(PRI_oCbLimEnabled.GetCellEditor(), "Text", true);

                foreach (Cell oCell in ((CellRow)PRI_oGdFCM.DataRowTemplate).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Top;
                    string sKey = oCell.FieldName;
                    oCell.ReadOnly = true;
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDownFCM);
                }

                PRI_oGdFCM.Init();
                // Runs after Init and before the grid is added to its panel.
                AddAnFCMRow();
                PRI_oPnlFCMGrid.Controls.Add(PRI_oGdFCM);
                #endregion

                #region CF

                // The CF grid is made read-only at grid level rather than per cell, and gets no
                // custom editors for its exposure columns.
                PRI_oGdCF.DataRowTemplate = new CustomDataRow();
                ((Xceed.Grid.Row)PRI_oGdCF.DataRowTemplate).CanBeSelected = false;
                ((Xceed.Grid.Row)PRI_oGdCF.DataRowTemplate).MinHeight = 25;
                PRI_oGdCF.ReadOnly = true;

                PRI_oGdCF.MouseDown += new MouseEventHandler(FrmMouseDown);

                foreach (Cell oCell in ((CellRow)PRI_oGdCF.DataRowTemplate).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Top;
                    string sKey = oCell.FieldName;
                    oCell.MouseDown += new MouseEventHandler(oCell_MouseDownCF);
                }

                PRI_oGdCF.Init();
                PRI_oPnlCFGrid.Controls.Add(PRI_oGdCF);
                #endregion

                // Only the FCM and main grids get the Pull All icon column; the CF grid is left as
                // it is.
                MarkAsImageColumn(PRI_oGdFCM, "Pull All");
                MarkAsImageColumn(PRI_oGrid, "Pull All");
                // Runs last because it needs the header rows of all three grids to be in place.
                ChangeDefaults();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            #endregion
        }

        /// <summary>
        /// Turns a column into a fixed 17-pixel icon column with no title, sorting or grouping. The
        /// template cell gets the first image of PRI_oIm and a GdPullCellClick handler, so only
        /// rows added after this call show the icon and respond to clicks.
        /// </summary>
        void MarkAsImageColumn(GridEx oGd, string sFieldName)
        {
            try
            {
                Xceed.Grid.Column oCol = oGd.Columns[sFieldName];
                oCol.CanBeSorted = false;
                oCol.Title = string.Empty;
                oCol.MaxWidth = 17;
                oCol.MinWidth = 17;
                oCol.CanBeGrouped = false;
                ((CellRow)oGd.DataRowTemplate).Cells[sFieldName].BackgroundImage = PRI_oIm.Images[0];
                ((CellRow)oGd.DataRowTemplate).Cells[sFieldName].Click += new EventHandler(GdPullCellClick);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// For each grid, center-aligns its column manager cells vertically and left-aligns them.
        /// It renames the four Buy and Sell exposure columns to Long and Short and retitles
        /// Exposure Status as Limits Enforcement.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                ColumnManagerRow oRowCols = PRI_oGrid.FixedHeaderRows[1] as ColumnManagerRow;
                // The header height is forced to 30 only when PRI_bIsSvSDataExists is false;
                // otherwise the existing height is kept.
                if (!PRI_bIsSvSDataExists) oRowCols.Height = 30;
                foreach (ColumnManagerCell oCell in ((CellRow)oRowCols).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }
                MainFrame.ChangeColumnName(PRI_oGrid, "Buy Exposure", "Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGrid, "Sell Exposure", "Short Exposure");
                MainFrame.ChangeColumnName(PRI_oGrid, "Max Buy Exposure", "Max Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGrid, "Max Sell Exposure", "Max Short Exposure");

                // The FCM and CF grids have no inserted value row, so their column manager row is
                // at index 0.
                oRowCols = PRI_oGdFCM.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists) oRowCols.Height = 30;
                foreach (ColumnManagerCell oCell in ((CellRow)oRowCols).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }
                MainFrame.ChangeColumnName(PRI_oGdFCM, "Buy Exposure", "Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGdFCM, "Sell Exposure", "Short Exposure");
                MainFrame.ChangeColumnName(PRI_oGdFCM, "Max Buy Exposure", "Max Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGdFCM, "Max Sell Exposure", "Max Short Exposure");

                oRowCols = PRI_oGdCF.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists) oRowCols.Height = 30;
                foreach (ColumnManagerCell oCell in ((CellRow)oRowCols).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }
                MainFrame.ChangeColumnName(PRI_oGdCF, "Buy Exposure", "Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGdCF, "Sell Exposure", "Short Exposure");
                MainFrame.ChangeColumnName(PRI_oGdCF, "Max Buy Exposure", "Max Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGdCF, "Max Sell Exposure", "Max Short Exposure");
                // Exposure Status gets its new title by setting Title directly, not through
                // ChangeColumnName.
                PRI_oGdFCM.Columns["Exposure Status"].Title = "Limits Enforcement";
                PRI_oGdCF.Columns["Exposure Status"].Title = "Limits Enforcement";
                PRI_oGrid.Columns["Exposure Status"].Title = "Limits Enforcement";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds one row per IB store key, but does nothing if the grid has no window handle yet.
        /// </summary>
        private void doPopulateIB()
        {
            try
            {
                if (!PRI_oGrid.IsHandleCreated) return;

                string[] PL_sKeys = AppMain.PUB_oIBStore.GetKeys();
                // Array.Sort uses the default culture-sensitive string comparison, so rows appear
                // in alphabetical key order. The FCM and CF grids keep the store's own key order.
                Array.Sort(PL_sKeys);
                foreach (string sKey in PL_sKeys)
                {
                    IBRecord oIB;
                    AppMain.PUB_oIBStore.Contains(sKey, out oIB);
                    Xceed.Grid.DataRow row = PRI_oGrid.DataRows.AddNew();
                    PopulateRow(sKey, oIB, row, true);
                    row.Tag = sKey;
                    // Commits the new row. The Tag and the PRI_oTags entry let ProcessAccountData
                    // and RemoveAccountData find the row by key later on.
                    row.EndEdit();
                    PRI_oTags.Add(sKey, row);
                }

                // Runs only after the loop has finished; an exception inside the loop ends it,
                // keeps the rows added so far, and skips this call.
                GetAccountData();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same flow as doPopulateIB, without sorting; rows are indexed in PRI_oTagsFCM and the
        /// grid is then scrolled through HandleBringIntoView.
        /// </summary>
        private void doPopulateFCM()
        {
            try
            {
                if (!PRI_oGdFCM.IsHandleCreated) return;

                foreach (string sKey in AppMain.PUB_oFCMStore.GetKeys())
                {
                    FCMRecord oFCM;
                    AppMain.PUB_oFCMStore.Contains(sKey, out oFCM);
                    Xceed.Grid.DataRow row = PRI_oGdFCM.DataRows.AddNew();
                    PopulateRowFCM(sKey, oFCM, row, true);
                    row.Tag = sKey;
                    row.EndEdit();
                    PRI_oTagsFCM.Add(sKey, row);
                }

                HandleBringIntoView(PRI_oGdFCM);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddAnFCMRow()
        {
            try
            {
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same flow for the CF grid, indexing rows in PRI_oTagsCF.
        /// </summary>
        private void doPopulateCF()
        {
            try
            {
                if (!PRI_oGdCF.IsHandleCreated) return;

                foreach (string sKey in AppMain.PUB_oCFStore.GetKeys())
                {
                    CFRecord oCF;
                    AppMain.PUB_oCFStore.Contains(sKey, out oCF);
                    Xceed.Grid.DataRow row = PRI_oGdCF.DataRows.AddNew();
                    PopulateRowCF(sKey, oCF, row, true);
                    row.Tag = sKey;
                    row.EndEdit();
                    PRI_oTagsCF.Add(sKey, row);
                }

                HandleBringIntoView(PRI_oGdCF);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Walks every column by index. Each column's Tag holds the record field position, and -1
        /// marks a column that is not filled from the record. On a refresh (bNew false), positions
        /// 0 and 1 are skipped so those cells keep their first values. The (int) cast throws if a
        /// Tag is not an int, which ends the fill at that column.
        /// </summary>
        void PopulateRow(string sKey, IBRecord oIB, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGrid.IsDisposed) return;
                //		Populate All Setup columns....
                int iColPos;
                int iColsNr = PRI_oGrid.Columns.Count;
                for (int i = 0; i < iColsNr; i++)
                {
                    iColPos = (int)PRI_oGrid.Columns[i].Tag;
                    if (iColPos == -1) continue;

                    if (!bNew && (iColPos == 0 || iColPos == 1)) continue;
                    Cell oCell = oRow.Cells[i];
                    string sFieldName = oCell.FieldName;
                    string sValue = GetColumnData(oIB, sFieldName, sKey, iColPos);
                    // Both operands are typed as string, so this compares text. A cell is written
                    // only when its text differs.
                    if (sValue != (string)oCell.Value)
                    {
                        oCell.Value = sValue;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as PopulateRow for the FCM grid, but a refresh skips only position 0.
        /// </summary>
        void PopulateRowFCM(string sKey, FCMRecord oFCM, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdFCM.IsDisposed) return;
                //		Populate All Setup columns....
                int iColPos;
                int iColsNr = PRI_oGdFCM.Columns.Count;
                for (int i = 0; i < iColsNr; i++)
                {
                    iColPos = (int)PRI_oGdFCM.Columns[i].Tag;
                    if (iColPos == -1)
                        continue;
                    if (!bNew && (iColPos == 0))
                        continue;
                    Cell oCell = oRow.Cells[i];
                    string sFieldName = oCell.FieldName;
                    string sValue = GetColumnDataFCM(oFCM, sFieldName, sKey, iColPos);
                    if (sValue != (string)oCell.Value)
                    {
                        oCell.Value = sValue;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as PopulateRowFCM, for the CF grid.
        /// </summary>
        void PopulateRowCF(string sKey, CFRecord oCF, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdCF.IsDisposed) return;
                //		Populate All Setup columns....
                int iColPos;
                int iColsNr = PRI_oGdCF.Columns.Count;
                for (int i = 0; i < iColsNr; i++)
                {
                    iColPos = (int)PRI_oGdCF.Columns[i].Tag;
                    if (iColPos == -1)
                        continue;
                    if (!bNew && (iColPos == 0))
                        continue;
                    Cell oCell = oRow.Cells[i];
                    string sFieldName = oCell.FieldName;
                    string sValue = GetColumnDataCF(oCF, sFieldName, sKey, iColPos);
                    if (sValue != (string)oCell.Value)
                    {
                        oCell.Value = sValue;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads the record field at iPosition, and an empty field yields an empty string. Position
        /// 4 is passed through GetDisplayLimitsFlag: for example, "enabled" becomes the ENABLED
        /// text, while any other non-empty value is returned as is. If an exception occurs, it is
        /// logged and an empty string is returned.
        /// </summary>
        string GetColumnData(IBRecord oIB, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sValue = string.Empty;
                string sDefaultValue = string.Empty;
                if (iPosition != -1)
                {
                    sValue = oIB.Get(iPosition);
                    if (sValue.Length != 0)
                    {
                        if (iPosition == 4)
                        {
                            // format data field....
                            sDefaultValue = GetDisplayLimitsFlag(sValue);
                        }
                        else
                        {
                            sDefaultValue = sValue;
                        }
                    }
                }

                return sDefaultValue;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same logic as GetColumnData, applied to an FCM record.
        /// </summary>
        string GetColumnDataFCM(FCMRecord oFCM, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sValue = string.Empty;
                string sDefaultValue = string.Empty;
                if (iPosition != -1)
                {
                    sValue = oFCM.Get(iPosition);
                    if (sValue.Length != 0)
                    {
                        if (iPosition == 4)
                        {
                            // format data field....
                            sDefaultValue = GetDisplayLimitsFlag(sValue);
                        }
                        else
                        {
                            sDefaultValue = sValue;
                        }
                    }
                }

                return sDefaultValue;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same logic as GetColumnData, applied to a CF record.
        /// </summary>
        string GetColumnDataCF(CFRecord oCF, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sValue = string.Empty;
                string sDefaultValue = string.Empty;
                if (iPosition != -1)
                {
                    sValue = oCF.Get(iPosition);
                    if (sValue.Length != 0)
                    {
                        if (iPosition == 4)
                        {
                            // format data field....
                            sDefaultValue = GetDisplayLimitsFlag(sValue);
                        }
                        else
                        {
                            sDefaultValue = sValue;
                        }
                    }
                }

                return sDefaultValue;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Enabled" is returned unchanged. A null flag
        /// falls through to default and comes back as null.
        /// </summary>
        public static string GetDisplayLimitsFlag(string sFlag)
        {
            try
            {
                switch (sFlag)
                {
                    case "enabled":
                        return ENABLED;
                    case "disabled":
                        return DISABLED;
                    default:
                        return sFlag;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sFlag;
            }
        }

        /// <summary>
        /// Invoke is synchronous, so when called from another thread this waits until the UI thread
        /// has processed the account.
        /// </summary>
        void ProcessAccountData(string sAccKey)
        {
            try
            {
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new FunctionWrapSArg(ProcessAccountData), new object[] { sAccKey });
                    return;
                }

                if (!PRI_oGrid.IsHandleCreated) return;
                // Inactive accounts are left out only while the main frame allows hiding them.
                if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts() &&
                    AppMain.PUB_oAccountStore.IsInactive(sAccKey)) return;

                AccountRecord oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) return;
                // The token built from account fields 4 and 6 has to equal an IB store key used in
                // doPopulateIB, or no row is found and the account is ignored.
                string sIBToken = AppMain.generateToken(oAcc.Get(4), oAcc.Get(6));
                if (!PRI_oTags.ContainsKey(sIBToken)) return;
                Xceed.Grid.DataRow oRow = PRI_oTags[sIBToken];
                if (oRow == null) return;
                // Set around the alert pass and cleared afterwards. doPopulateAlerts handles its
                // own exceptions, so the reset normally runs.
                PRI_bSupressBringView = true;
                doPopulateAlerts(oRow, sAccKey, oAcc);
                PRI_bSupressBringView = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Checks up to six alert kinds in a fixed order: AL, AB, AM, QL, OPL, PL. The first check
        /// whose ProcessAlert returns true marks the account Red and stops. Because of the
        /// &amp;&amp;, an unchecked menu item skips its check entirely, and that check then cannot
        /// set bYellow or bGray. For example, if AL is unchecked, AB sets bYellow but returns
        /// false, and the rest return false, the result is Yellow.
        /// </summary>
        public void doPopulateAlerts(Xceed.Grid.CellRow oRow, string sAccKey, AccountRecord oAcc = null)
        {
            try
            {
                bool bYellow = false;
                bool bGray = false;
                bool bFlag = false;
                // Looked up only when the caller passed no record; ProcessAccountData always
                // passes one.
                if (null == oAcc) AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
                if (PRI_oMnuAL.Checked && IBDash.ProcessAlert(IBDash.ProcessAL(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                if (PRI_oMnuAB.Checked && IBDash.ProcessAlert(IBDash.ProcessAB(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                if (PRI_oMnuAM.Checked && IBDash.ProcessAlert(IBDash.ProcessAMNew(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                if (PRI_oMnuQL.Checked && IBDash.ProcessAlert(IBDash.ProcessQLNew(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                if (PRI_oMnuOPL.Checked && IBDash.ProcessAlert(IBDash.ProcessOPL(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                if (PRI_oMnuPL.Checked && IBDash.ProcessAlert(IBDash.ProcessPL(oAcc, ref bFlag), ref bYellow, ref bGray))
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Red);
                    return;
                }
                // With no Red result, Yellow takes priority over Gray, and Green is used only when
                // neither flag was set by any check that ran.
                if (bYellow)
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Yellow);
                }
                else if (bGray)
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Gray);
                }
                else
                {
                    UpdateNumbers(oRow, sAccKey, RMSAlertType.Green);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Green uses the defaults Profit and NormalColor. Each category cell keeps a Hashtable of
        /// account keys in its Tag, and its text is the key count, so accounts are counted once
        /// each.
        /// </summary>
        private void UpdateNumbers(Xceed.Grid.CellRow oRow, string sAccKey, RMSAlertType oType)
        {
            try
            {
                string sColName = "Profit";
                Color oColor = AppMain.PUB_oGlobalOptions.NormalColor;
                switch (oType)
                {
                    case RMSAlertType.Yellow:
                        sColName = "Moderate";
                        oColor = AppMain.PUB_oGlobalOptions.WarningColor;
                        break;
                    case RMSAlertType.Red:
                        sColName = "High Loss";
                        oColor = AppMain.PUB_oGlobalOptions.AlertColor;
                        break;
                    case RMSAlertType.Gray:
                        sColName = "No Position";
                        oColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
                        break;
                }

                Xceed.Grid.Cell oCell = oRow.Cells[sColName];
                int iColIdx = oCell.ParentColumn.Index;
                System.Collections.Hashtable oHT = oCell.Tag as System.Collections.Hashtable;
                // The first account creates the set; an account already in the target cell returns
                // at once, so repeated evaluations with the same result do not count twice or
                // recolor.
                if (oHT == null)
                {
                    oHT = new System.Collections.Hashtable();
                    oCell.Tag = oHT;
                    oHT.Add(sAccKey, null);
                }
                else if (oHT.ContainsKey(sAccKey)) return;
                else oHT.Add(sAccKey, null);

                if (oCell.BackColor != oColor)
                {
                    oCell.BackColor = oColor;
                }
                // The new count is shown and the column total is increased through UpdateCellTotal
                // with true.
                oCell.Value = oHT.Count.ToString();
                UpdateCellTotal(sColName, iColIdx, true);

                // Removes the account from the first other category cell in range that holds it,
                // then stops, since the account sits in only one other cell. Example: Moderate
                // holds {A,B}, and A turns Red, so High Loss shows 1 and Moderate shows 1.
                for (int i = PRI_iCountStart; i <= PRI_iCountEnd; i++)
                {
                    if (i == iColIdx) continue;
                    oCell = oRow.Cells[i];
                    System.Collections.Hashtable oHTAlerts = oCell.Tag as System.Collections.Hashtable;
                    if (oHTAlerts != null && oHTAlerts.ContainsKey(sAccKey))
                    {
                        oHTAlerts.Remove(sAccKey);
                        // An emptied cell loses its text and its color, and the total is decreased
                        // through UpdateCellTotal with false.
                        if (oHTAlerts.Count == 0)
                        {
                            oCell.Value = string.Empty;
                            oCell.ResetBackColor();
                        }
                        else
                        {
                            oCell.Value = oHTAlerts.Count.ToString();
                        }
                        UpdateCellTotal(oCell.FieldName, i, false);
                        break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        /// <summary>
        /// Marshals to the UI thread and finds the row the same way as ProcessAccountData, without
        /// the inactive filter, then hands the row to RemoveFromCells.
        /// </summary>
        void RemoveAccountData(string sAccKey)
        {
            try
            {
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new FunctionWrapSArg(RemoveAccountData), new object[] { sAccKey });
                    return;
                }

                if (!PRI_oGrid.IsHandleCreated) return;
                AccountRecord oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) return;
                string sIBToken = AppMain.generateToken(oAcc.Get(4), oAcc.Get(6));
                if (!PRI_oTags.ContainsKey(sIBToken)) return;
                Xceed.Grid.DataRow oRow = PRI_oTags[sIBToken];
                if (oRow == null) return;

                RemoveFromCells(oRow, sAccKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static void ProcessCellValue(Cell oCell, string sValue)
        {
            try
            {
                double dTot = 0;
                dTot = (double)oCell.Tag;
                if (sValue.Length != 0)
                {
                    dTot += Convert.ToDouble(sValue);
                }
                oCell.Tag = dTot;
                oCell.Value = ((int)dTot).ToString();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// An empty PNL or percent value, or a PNL of zero or more, counts as Profit. For a loss,
        /// the percent value is negated before it is compared. The High Loss test runs first, so it
        /// wins if the thresholds overlap. For example, if HighLossTo were -10, then "12" becomes
        /// -12, which is at or below -10, so the account falls in the high loss band.
        /// </summary>
        void ProcessPcLoss(CellRow oRow, string sAccKey, AccountRecord oAcc, string sPNL, string sPcLoss)
        {
            try
            {
                double dPNL;
                double dPcLoss;
                if (sPNL.Length != 0 && sPcLoss.Length != 0)
                {
                    dPNL = MainFrame.GetParsedDouble(sPNL);
                    dPcLoss = (-1) * MainFrame.GetParsedDouble(sPcLoss);
                    if (dPNL < 0d)
                    {
                        if (dPcLoss <= AppMain.PUB_oGlobalOptions.HighLossTo)
                        {
                            // Within the high loss band, the account lands in High Loss only when
                            // FurtherProcessHighLossColor returns AlertColor; any other color
                            // sends it to No Position.
                            if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                            {
                                UpdateCell(oRow, sAccKey, "High Loss");
                            }
                            else
                            {
                                UpdateCell(oRow, sAccKey, "No Position");
                            }
                        }

                        else if (dPcLoss >= AppMain.PUB_oGlobalOptions.ProfitFrom)
                        {
                            UpdateCell(oRow, sAccKey, "Profit");
                        }
                        else
                        {
                            UpdateCell(oRow, sAccKey, "Moderate");
                        }
                    }
                    else
                    {
                        UpdateCell(oRow, sAccKey, "Profit");
                    }
                }
                else
                {
                    UpdateCell(oRow, sAccKey, "Profit");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same banding as ProcessPcLoss, applied to the account balance with no sign flip and no
        /// PNL gate. For example, if HighLossToAB were 1000 and ProfitFromAB 5000, a balance of
        /// "3000" would be Moderate. An empty value counts as Profit.
        /// </summary>
        void ProcessAccBal(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAccBal)
        {
            try
            {
                double dAccBal;
                if (sAccBal.Length != 0)
                {
                    dAccBal = MainFrame.GetParsedDouble(sAccBal);
                    if (dAccBal <= AppMain.PUB_oGlobalOptions.HighLossToAB)
                    {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, sAccKey, "High Loss");
                        }
                        else
                        {
                            UpdateCell(oRow, sAccKey, "No Position");
                        }
                    }

                    else if (dAccBal >= AppMain.PUB_oGlobalOptions.ProfitFromAB)
                    {
                        UpdateCell(oRow, sAccKey, "Profit");
                    }
                    else
                    {
                        UpdateCell(oRow, sAccKey, "Moderate");
                    }
                }
                else
                {
                    UpdateCell(oRow, sAccKey, "Profit");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same banding for the NOV value, using the HighLossToNOV and ProfitFromNOV thresholds.
        /// </summary>
        void ProcessNOV(CellRow oRow, string sAccKey, AccountRecord oAcc, string sNOV)
        {
            try
            {
                double dNOV;
                if (sNOV.Length != 0)
                {
                    dNOV = MainFrame.GetParsedDouble(sNOV);
                    if (dNOV <= AppMain.PUB_oGlobalOptions.HighLossToNOV)
                    {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, sAccKey, "High Loss");
                        }
                        else
                        {
                            UpdateCell(oRow, sAccKey, "No Position");
                        }
                    }

                    else if (dNOV >= AppMain.PUB_oGlobalOptions.ProfitFromNOV)
                    {
                        UpdateCell(oRow, sAccKey, "Profit");
                    }
                    else
                    {
                        UpdateCell(oRow, sAccKey, "Moderate");
                    }
                }
                else
                {
                    UpdateCell(oRow, sAccKey, "Profit");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same banding for the AM value, using the HighLossToAM and ProfitFromAM thresholds.
        /// </summary>
        void ProcessAM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sAM)
        {
            try
            {
                double dAM;
                if (sAM.Length != 0)
                {
                    dAM = MainFrame.GetParsedDouble(sAM);
                    if (dAM <= AppMain.PUB_oGlobalOptions.HighLossToAM)
                    {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, sAccKey, "High Loss");
                        }
                        else
                        {
                            UpdateCell(oRow, sAccKey, "No Position");
                        }
                    }

                    else if (dAM >= AppMain.PUB_oGlobalOptions.ProfitFromAM)
                    {
                        UpdateCell(oRow, sAccKey, "Profit");
                    }
                    else
                    {
                        UpdateCell(oRow, sAccKey, "Moderate");
                    }
                }
                else
                {
                    UpdateCell(oRow, sAccKey, "Profit");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same banding for the SM value, using the HighLossToSM and ProfitFromSM thresholds; an
        /// empty value counts as Profit.
        /// </summary>
        void ProcessSM(CellRow oRow, string sAccKey, AccountRecord oAcc, string sSM)
        {
            try
            {
                double dSM;
                if (sSM.Length != 0)
                {
                    dSM = MainFrame.GetParsedDouble(sSM);
                    if (dSM <= AppMain.PUB_oGlobalOptions.HighLossToSM)
                    {
                        if (FurtherProcessHighLossColor(sAccKey, oAcc) == AppMain.PUB_oGlobalOptions.AlertColor)
                        {
                            UpdateCell(oRow, sAccKey, "High Loss");
                        }
                        else
                        {
                            UpdateCell(oRow, sAccKey, "No Position");
                        }
                    }

                    else if (dSM >= AppMain.PUB_oGlobalOptions.ProfitFromSM)
                    {
                        UpdateCell(oRow, sAccKey, "Profit");
                    }
                    else
                    {
                        UpdateCell(oRow, sAccKey, "Moderate");
                    }
                }
                else
                {
                    UpdateCell(oRow, sAccKey, "Profit");
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
