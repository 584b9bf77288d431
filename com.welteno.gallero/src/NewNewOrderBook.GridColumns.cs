/*
 * Builds and maintains the column layout of the order book grid. InitGrid lays down a fixed set of
 * columns plus one fixed header row, UpgradeColumns brings an older saved layout up to that set by
 * inserting whatever is missing, and SomethingForSpreadsheet then sets export formats on named
 * columns. Date columns are added at runtime, either from a live time window or from a snapshot,
 * and each one's MP object keeps its grid index in PRI_iCol, so inserts and removals must keep
 * PRI_oMPs and those indices aligned. Both date paths read FixedHeaderRows[0], which InitGrid
 * creates and ClearColumns removes. Failures are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne.ose;

namespace com.welteno.gallero {
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify {

        // grid column model and layout setup method
        private void InitGrid()
        {
            try
            {
                // The single fixed header row added here becomes FixedHeaderRows[0], the row that
                // the date column code later casts to CellRow and hooks mouse-up handlers on.
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                // Columns are added in display order, so each column's index here is its position
                // in a fresh layout; UpgradeColumns inserts at fixed positions that assume this
                // same order.
                ColumnEx oColumn = new ColumnEx("Profit/Loss");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 69;
                PRI_oGrid.Columns.Add(oColumn);

                // The field name carries a trailing space, so IndexOf and name lookups treat it as
                // a column separate from "Profit/Loss", while its title shows the same text;
                // UpgradeColumns later flags this copy DoNotShow whenever both are showable.
                oColumn = new ColumnEx("Profit/Loss ");
                oColumn.Title = "Profit/Loss";
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 69;
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Open P&L");
                oColumn.Title = "Open P&L";
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 69;
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                PRI_oGrid.Columns.Add(oColumn);

                // Same trailing space pairing as the Profit/Loss columns: "Open P&L " is a field
                // separate from "Open P&L", and here the trailing space is kept in its title too.
                oColumn = new ColumnEx("Open P&L ");
                oColumn.Title = "Open P&L ";
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 69;
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("QP");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 75;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Stops");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 45;
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("If Touched");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 60;
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                PRI_oGrid.Columns.Add(oColumn);

                // The Orders width grows by whatever AddlW returns; UpgradeColumns subtracts AddlW
                // again when it adds QP to a layout whose Orders column is wider than 90.
                oColumn = new ColumnEx("Orders");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 80 + AddlW();
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Bid Count");
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 40;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Bid Volume");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("S");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 18;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Price");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 60;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("SL");
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 16;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("T");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                oColumn.Width = 18;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask Volume");
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 47;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask Count");
                oColumn.Visible = false;
                oColumn.DefaultVisibility = false;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 40;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Volume");
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                // Lookups use the field name "Total Volume", while users see the title "Trade
                // Volume".
                oColumn = new ColumnEx("Total Volume");
                oColumn.Title = "Trade Volume";
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Bid Vol");
                oColumn.Title = "Bid Volume";
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Ask Vol");
                oColumn.Title = "Ask Volume";
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Split Total");
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oColumn.Width = 46;
                PRI_oGrid.Columns.Add(oColumn);

                oColumn = new ColumnEx("Market Profile");
                oColumn.DefaultVisibility = false;
                oColumn.Visible = false;
                oColumn.DoNotShow = true;
                oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Default;
                oColumn.Width = 200;
                PRI_oGrid.Columns.Add(oColumn);
            }
            catch (Exception err)
            {
                // Any failure is logged and the columns added so far stay in the grid; nothing is
                // rolled back.
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        // add a new timebased column
        private Boolean AddMPColumnNewBar(out MP oMP, DateTime? oDt = null)
        {
            try
            {
                // oMP is created before any check, so on a false return for an existing caption
                // the caller still receives a new, unregistered object through the out parameter;
                // only an exception sets it to null.
                oMP = new MP(GDHMP);
                // A null oDt means the current local time.
                DateTime oNow = oDt == null ? DateTime.Now : (DateTime)oDt;
                oMP.PRI_iFrom = GetTime(oNow, PRI_oAnalytics.PRI_iSecondsFrom);
                oMP.PRI_iTo = GetTime(oNow, PRI_oAnalytics.PRI_iSecondsTo);
                string oCaption;

                // date header
                DateTime oDateTime = oNow.Date;
                // The caption is the date of oNow plus PRI_iSecondsTo seconds, not the date of
                // oNow itself: with PRI_iSecondsTo at 90000 (25 hours) the caption names the next
                // day. Because the caption is also the field name, at most one date column exists
                // per caption.
                oDateTime = oDateTime.AddSeconds(PRI_oAnalytics.PRI_iSecondsTo);
                oCaption = oDateTime.ToString("ddd dd MMM yyyy");
                // An existing column with this caption stops the add and returns false, so calling
                // twice for the same window adds only one column.
                if (PRI_oGrid.Columns.IndexOf(oCaption) == -1)
                {
                    ColumnEx oColumn = new ColumnEx(oCaption);
                    oColumn.DefaultVisibility = true;
                    oColumn.Visible = true;
                    oColumn.DoNotShow = false;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Default;
                    // The width is copied from the column currently at index GDHMP, read before
                    // the insert below moves that column one place right.
                    oColumn.Width = PRI_oGrid.Columns[GDHMP].Width;
                    oColumn.CanBeSorted = false;
                    oColumn.Tag = oMP;
                    oColumn.ReadOnly = true;
                    oColumn.EditColumn = ColumnEdit.ColorOnly;
                    // Inserting at GDHMP shifts every column at or after that index one place
                    // right.
                    PRI_oGrid.Columns.Insert(GDHMP, oColumn);
                    PRI_oGrid.WireForCustomColumn(oCaption);
                    oMP.PRI_iCol = GDHMP;
                    // A VisibleIndex of GDHMP plus the count taken before this object is added
                    // places the new column after the date columns already tracked; with two
                    // tracked it becomes GDHMP + 2.
                    oColumn.VisibleIndex = GDHMP + PRI_oMPs.Count;
                    // PRI_oToday and PRI_iToday record this column and the day of month of oNow;
                    // only this insert path sets them.
                    PRI_oToday = oMP;
                    PRI_iToday = oNow.Day;

                    // Each tracked index is bumped to match the shift caused by the insert, which
                    // keeps them right as long as each sat at or after GDHMP. It runs before the
                    // add below, so the new object's own index stays GDHMP.
                    foreach (MP oMPx in PRI_oMPs)
                    {
                        oMPx.PRI_iCol++;
                    }
                    PRI_oMPs.Add(oMP);

                    // One Consolas font at the grid's size and style is shared by every prepared
                    // data cell of this column.
                    Font oFont = new Font("Consolas", PRI_oGrid.Font.Size, PRI_oGrid.Font.Style);
                    // The header cell at the new index gets the mouse-up handler; the as cast
                    // yields null if row zero is not a CellRow, and the next line then throws into
                    // the catch.
                    CellRow oHeaderRow = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                    Cell oCell = oHeaderRow.Cells[oMP.PRI_iCol];
                    // Only the first PRI_iRows data rows are prepared: each is emptied, barred
                    // from drops and subscribed to the pointer and paint handlers that
                    // RemoveMPColumn later detaches one for one.
                    oCell.MouseUp += oMrgCell_MouseUp;                    for (int iR = 0; iR < PRI_iRows; iR++)
                    {
                        oCell = PRI_oGrid.DataRows[iR].Cells[oMP.PRI_iCol];
                        oCell.Value = null;
                        oCell.Tag = null;
                        oCell.AllowDrop = false;
                        oCell.Font = oFont;
                        oCell.MouseMove += oCell_MouseMove;
                        oCell.MouseDown += oCell_MouseDown;
                        oCell.MouseUp += oCell_MouseUp;
                        oCell.MouseEnter += oCell_MouseEnter;
                        oCell.MouseLeave += oCell_MouseLeave;
                        oCell.Paint += oMPCell_Paint;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception err)
            {
                // On failure the error is logged, the out value is null and false is returned.
                AppMain.PUB_oCommonFuns.addToLog(err);
                oMP = null;
                return false;
            }
        }

        // add a new time based column from a snapshot
        private void AddMPColumn(MP oMP)
        {
            try
            {
                ColumnEx oColumn;
                Font oFont;
                CellRow oHeaderRow;
                Cell oCell;
                // Here the caption comes from the snapshot's PRI_iTo through
                // AppMain.GetPureDateTimeFromBOE, formatted with the same pattern as
                // AddMPColumnNewBar, so both paths find date columns by captions of the same
                // shape.
                String oCaption =
                    AppMain.GetPureDateTimeFromBOE(oMP.PRI_iTo.ToString()).ToString("ddd dd MMM yyyy");

                // update date header
                oMP.PRI_iCol = PRI_oGrid.Columns.IndexOf(oCaption);
                // The index found by caption is written into oMP.PRI_iCol first; when a column
                // already exists it keeps its place, and the else branch only points its Tag at
                // this object without adding it to PRI_oMPs.
                if (oMP.PRI_iCol == -1)
                {
                    oColumn = new ColumnEx(oCaption);
                    oColumn.DefaultVisibility = true;
                    oColumn.Visible = true;
                    oColumn.DoNotShow = false;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Default;
                    oColumn.Width = PRI_oGrid.Columns[GDHMP].Width;
                    oColumn.CanBeSorted = false;
                    oColumn.Tag = oMP;
                    oColumn.ReadOnly = true;
                    oColumn.EditColumn = ColumnEdit.ColorOnly;
                    // Unlike the live path, the column is appended at the end and its index comes
                    // from Add's return value, so no other tracked index shifts.
                    oMP.PRI_iCol = PRI_oGrid.Columns.Add(oColumn);
                    PRI_oGrid.WireForCustomColumn(oCaption);
                    PRI_oMPs.Add(oMP);

                    // sort columns so the dates appear in oldest to newest order
                    PRI_oMPs.Sort(delegate(MP a, MP b)
                    {
                        return (a.PRI_iTo.CompareTo(b.PRI_iTo));
                    });
                    // Sorting by PRI_iTo leaves grid positions as they are; only VisibleIndex is
                    // reassigned, so with To values in ascending order a, b, c the columns show at
                    // GDHMP, GDHMP + 1 and GDHMP + 2, whatever their actual indices.
                    for (int iMP = 0; iMP < PRI_oMPs.Count; iMP++)
                    {
                        PRI_oGrid.Columns[PRI_oMPs[iMP].PRI_iCol].VisibleIndex = GDHMP + iMP;
                    }

                    // From here the new column gets the same header hook, shared font and per cell
                    // handlers as in AddMPColumnNewBar, over the first PRI_iRows rows.
                    oFont = new Font("Consolas", PRI_oGrid.Font.Size, PRI_oGrid.Font.Style);
                    oHeaderRow = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                    oCell = oHeaderRow.Cells[oMP.PRI_iCol];
                    oCell.MouseUp += oMrgCell_MouseUp;
                    for (int iR = 0; iR < PRI_iRows; iR++)
                    {
                        oCell = PRI_oGrid.DataRows[iR].Cells[oMP.PRI_iCol];
                        oCell.Value = null;
                        oCell.Tag = null;
                        oCell.AllowDrop = false;
                        oCell.Font = oFont;
                        oCell.MouseMove += oCell_MouseMove;
                        oCell.MouseDown += oCell_MouseDown;
                        oCell.MouseUp += oCell_MouseUp;
                        oCell.MouseEnter += oCell_MouseEnter;
                        oCell.MouseLeave += oCell_MouseLeave;
                        oCell.Paint += oMPCell_Paint;
                    }
                }
                else
                {
                    // fix column's tag, if needed
                    PRI_oGrid.Columns[oMP.PRI_iCol].Tag = oMP;
                }
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        // remove time based column
        private void RemoveMPColumn(Xceed.Grid.Column oColumn)
        {
            try
            {
                // A null column returns at once, with nothing logged.
                if (oColumn == null)
                {
                    return;
                }

                // All detach steps run before Remove, while the column's cells can still be found
                // by its field name.
                PRI_oGrid.UnWireForCustomColumn(oColumn.FieldName);

                CellRow oHeaderRow = PRI_oGrid.FixedHeaderRows[0] as CellRow;
                Cell oCell = oHeaderRow.Cells[oColumn.FieldName];
                oCell.MouseUp -= oMrgCell_MouseUp;
                // Each subscription made by the two add methods is undone here over the same
                // PRI_iRows rows, and cell values and tags are cleared.
                for (int iR = 0; iR < PRI_iRows; iR++)
                {
                    oCell = PRI_oGrid.DataRows[iR].Cells[oColumn.FieldName];
                    oCell.Value = null;
                    oCell.Tag = null;
                    oCell.MouseMove -= oCell_MouseMove;
                    oCell.MouseDown -= oCell_MouseDown;
                    oCell.MouseUp -= oCell_MouseUp;
                    oCell.MouseEnter -= oCell_MouseEnter;
                    oCell.MouseLeave -= oCell_MouseLeave;
                    oCell.Paint -= oMPCell_Paint;
                }
                // PRI_oMPs and the PRI_iCol values of later columns are not changed here; callers
                // that track them must update them, since Remove shifts every later column one
                // place left.
                PRI_oGrid.Columns.Remove(oColumn);
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        //  add drag and drop events to the cell
        private void ApplyDragEvents(Cell oCell)
        {
            try
            {
                // Each call adds another subscription, so calling it twice for one cell makes each
                // drag handler run twice per event.
                oCell.DragOver += oCell_DragOver;
                oCell.DragDrop += oCell_DragDrop;
                oCell.DragLeave += oCell_DragLeave;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        // update to latest grid layout (add/remove columns)
        private void UpgradeColumns()
        {
            try
            {
                // remove "Vol Bar" column if it exists
                int iColumn;
                // Each step checks by field name before it adds or removes, so running this on a
                // layout that is already current adds nothing; only the two DoNotShow checks at
                // the end may still change flags.
                if ((iColumn = PRI_oGrid.Columns.IndexOf("Vol Bar")) != -1)
                {
                    PRI_oGrid.Columns.RemoveAt(iColumn);
                }

                ColumnEx oColumn;
                if (PRI_oGrid.Columns.IndexOf("Stops") == -1)
                {
                    oColumn = new ColumnEx("Stops");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 46;
                    // Stops, If Touched, S and T go in at the fixed indices 1, 2, 5 and 7, which
                    // assume the older column order, and each gets the same VisibleIndex.
                    PRI_oGrid.Columns.Insert(1, oColumn);
                    oColumn.VisibleIndex = 1;
                }

                if (PRI_oGrid.Columns.IndexOf("If Touched") == -1)
                {
                    oColumn = new ColumnEx("If Touched");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 53;
                    PRI_oGrid.Columns.Insert(2, oColumn);
                    oColumn.VisibleIndex = 2;
                }

                if (PRI_oGrid.Columns.IndexOf("S") == -1)
                {
                    oColumn = new ColumnEx("S");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 18;
                    PRI_oGrid.Columns.Insert(5, oColumn);
                    oColumn.VisibleIndex = 5;
                }

                if (PRI_oGrid.Columns.IndexOf("T") == -1)
                {
                    oColumn = new ColumnEx("T");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 18;
                    PRI_oGrid.Columns.Insert(7, oColumn);
                    oColumn.VisibleIndex = 7;
                }

                // Ask Count is added inside the Bid Count check, so a layout without Bid Count
                // gets both; Ask Count goes at the index named by RANGE_TWO.
                if (PRI_oGrid.Columns.IndexOf("Bid Count") == -1)
                {
                    oColumn = new ColumnEx("Bid Count");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 40;
                    PRI_oGrid.Columns.Insert(4, oColumn);
                    oColumn.VisibleIndex = 4;

                    oColumn = new ColumnEx("Ask Count");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 40;
                    PRI_oGrid.Columns.Insert(RANGE_TWO, oColumn);
                    oColumn.VisibleIndex = RANGE_TWO;
                }

                if (PRI_oGrid.Columns.IndexOf("Total Volume") == -1)
                {
                    oColumn = new ColumnEx("Total Volume");
                    oColumn.Title = "Trade Volume";
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 46;
                    PRI_oGrid.Columns.Add(oColumn);
                }

                if (PRI_oGrid.Columns.IndexOf("SL") == -1)
                {
                    oColumn = new ColumnEx("SL");
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 16;
                    // SL lands directly after Price; if Price is absent, IndexOf gives -1 and the
                    // increment puts SL at index 0.
                    iColumn = PRI_oGrid.Columns.IndexOf("Price");
                    PRI_oGrid.Columns.Insert(++iColumn, oColumn);
                    oColumn.VisibleIndex = iColumn;
                }

                if (PRI_oGrid.Columns.IndexOf("Profit/Loss ") == -1)
                {
                    oColumn = new ColumnEx("Profit/Loss ");
                    oColumn.Title = "Profit/Loss";
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 69;
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    // The trailing space copy goes directly after "Profit/Loss", hidden and
                    // flagged DoNotShow.
                    iColumn = PRI_oGrid.Columns.IndexOf("Profit/Loss");
                    PRI_oGrid.Columns.Insert(++iColumn, oColumn);
                    oColumn.VisibleIndex = iColumn;
                }

                if (PRI_oGrid.Columns.IndexOf("QP") == -1)
                {
                    oColumn = new ColumnEx("QP");
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    oColumn.Width = 75;
                    // QP takes the current index of Stops, pushing Stops one place right.
                    iColumn = PRI_oGrid.Columns.IndexOf("Stops");
                    PRI_oGrid.Columns.Insert(iColumn, oColumn);
                    oColumn.VisibleIndex = iColumn;

                    try
                    {
                        // When Orders is wider than 90 it gives back AddlW's amount: at a width of
                        // 100 with AddlW returning 20 it becomes 80. Any failure in this step,
                        // such as a missing Orders column, is swallowed without a log.
                        if (PRI_oGrid.Columns["Orders"].Width > 90)
                        {
                            PRI_oGrid.Columns["Orders"].Width -= AddlW();
                        }
                    }
                    catch { }
                }

                if (PRI_oGrid.Columns.IndexOf("Open P&L") == -1)
                {
                    oColumn = new ColumnEx("Open P&L");
                    oColumn.Title = "Open P&L";
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 69;
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    // Open P&L goes directly after "Profit/Loss ".
                    iColumn = PRI_oGrid.Columns.IndexOf("Profit/Loss ");
                    PRI_oGrid.Columns.Insert(++iColumn, oColumn);
                    oColumn.VisibleIndex = iColumn;
                }

                if (PRI_oGrid.Columns.IndexOf("Open P&L ") == -1)
                {
                    oColumn = new ColumnEx("Open P&L ");
                    oColumn.Title = "Open P&L ";
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 69;
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    // iColumn still holds its value from the previous step, so when "Open P&L" was
                    // just inserted, its trailing space copy lands directly after it.
                    PRI_oGrid.Columns.Insert(++iColumn, oColumn);
                    oColumn.VisibleIndex = iColumn;
                }

                // Bid Vol, Ask Vol and Market Profile are appended together when Bid Vol is
                // missing, so the presence of all three is judged by Bid Vol alone.
                if (PRI_oGrid.Columns.IndexOf("Bid Vol") == -1)
                {
                    oColumn = new ColumnEx("Bid Vol");
                    oColumn.Title = "Bid Volume";
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 46;
                    PRI_oGrid.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Ask Vol");
                    oColumn.Title = "Ask Volume";
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 46;
                    PRI_oGrid.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Market Profile");
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Default;
                    oColumn.Width = 200;
                    PRI_oGrid.Columns.Add(oColumn);
                }

                if (PRI_oGrid.Columns.IndexOf("Split Total") == -1)
                {
                    oColumn = new ColumnEx("Split Total");
                    oColumn.DefaultVisibility = false;
                    oColumn.Visible = false;
                    oColumn.DoNotShow = true;
                    oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    oColumn.Width = 46;
                    // Split Total goes directly after Ask Vol, with VisibleIndex matching its new
                    // index.
                    iColumn = PRI_oGrid.Columns.IndexOf("Ask Vol");
                    PRI_oGrid.Columns.Insert(iColumn + 1, oColumn);
                    oColumn.VisibleIndex = iColumn + 1;
                }

                // When Volume and Total Volume are both offered, Volume is flagged DoNotShow,
                // leaving Total Volume; if either is already flagged, nothing changes.
                if (!((ColumnEx)PRI_oGrid.Columns["Volume"]).DoNotShow &&
                    !((ColumnEx)PRI_oGrid.Columns["Total Volume"]).DoNotShow)
                {
                    ((ColumnEx)PRI_oGrid.Columns["Volume"]).DoNotShow = true;
                }

                // The same rule holds for the Profit/Loss pair, where the trailing space copy is
                // the one flagged.
                if (!((ColumnEx)PRI_oGrid.Columns["Profit/Loss"]).DoNotShow &&
                    !((ColumnEx)PRI_oGrid.Columns["Profit/Loss "]).DoNotShow)
                {
                    ((ColumnEx)PRI_oGrid.Columns["Profit/Loss "]).DoNotShow = true;
                }
            }
            catch (Exception err)
            {
                // Any failure discards the whole layout: columns and header rows are cleared and
                // InitGrid builds the default set again, which also restores FixedHeaderRows[0].
                AppMain.PUB_oCommonFuns.addToLog(err);

                // reset the form
                ClearColumns(PRI_oGrid);
                InitGrid();
            }
        }

        // clear columns
        private void ClearColumns(GridEx oGd)
        {
            // Clearing the header rows removes the row that the date column methods read at index
            // zero, so InitGrid or other setup that re-adds it must run before those methods.
            try
            {
                // remove columns
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }

        // set spreadsheet specific column properties
        private void SomethingForSpreadsheet()
        {
            try
            {
                // MidColumn takes Price's current index, or -1 if Price is missing.
                PRI_oGrid.MidColumn = PRI_oGrid.Columns.IndexOf("Price");
                PRI_oGrid.StreamHeader = true;
                ColumnEx oColumn;
                // Each lookup uses as, so a column that is missing or not a ColumnEx ends in an
                // exception at the next property set; the catch logs it and the columns after that
                // point keep their old settings.
                oColumn = PRI_oGrid.Columns["Profit/Loss"] as ColumnEx;
                // In common spreadsheet format codes "0.00" shows two decimals, so 12.5 exports as
                // 12.50, while the "@" set on Price below marks cells as text.
                oColumn.Format = "0.00";
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["Profit/Loss "] as ColumnEx;
                oColumn.Format = "0.00";
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["Open P&L"] as ColumnEx;
                oColumn.Format = "0.00";
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["Open P&L "] as ColumnEx;
                oColumn.Format = "0.00";
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["Price"] as ColumnEx;
                oColumn.Format = "@";
                oColumn = PRI_oGrid.Columns["Stops"] as ColumnEx;
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["If Touched"] as ColumnEx;
                oColumn.ShowInSpreadsheet = true;
                oColumn = PRI_oGrid.Columns["Volume"] as ColumnEx;
                oColumn.ShowInSpreadsheet = true;
                oColumn.UseTagAsText = true;
                oColumn = PRI_oGrid.Columns["Total Volume"] as ColumnEx;
                oColumn.ShowInSpreadsheet = true;
                oColumn.UseTagAsText = true;
            }
            catch (Exception err)
            {
                AppMain.PUB_oCommonFuns.addToLog(err);
            }
        }
    }
}
