/*
 * Builds and maintains the quote board's grid columns. InitEvents runs the one-time setup between
 * BeginInit and EndInit: it upgrades the columns, wires the header rows, tags and configures each
 * column, renames titles through ChangeDefaults and places the grid on its panel. The "Screen
 * Delta" header cell works as a clickable toggle: entering and leaving it switch the form cursor,
 * and a click rotates the delta only while the hand cursor is current. The custom-column callbacks
 * keep PRI_oUserColumns and the per-cell event wiring in step with what the user adds or removes.
 * Each method wraps its body so that exceptions are caught rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        /// <summary>
        /// This function will clear all the grid columns before loading the structure again
        /// conitionally if your grid structure is same, no need to do this.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                // Both the header rows and the columns are removed, so a reload starts from an
                // empty structure.
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void ApplyEventsForAvailableRows()
        {
            try
            {
                // Only header rows present at this moment are wired; rows added later need their
                // own ApplyEvents call.
                for (int iCntR = 0; iCntR < PRI_oGrid.HeaderRows.Count; iCntR++)
                {
                    ApplyEvents(PRI_oGrid.HeaderRows[iCntR]);
                }
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void InitEvents()
        {
            try
            {
                UpgradeColumns();
                // The setup steps up to EndInit are bracketed by BeginInit, so the grid applies
                // them as one batch.
                PRI_oGrid.BeginInit();
                PRI_oGrid.Init();
                AddToGrids(PRI_oGrid);
                ApplyEventsForAvailableRows();
                PRI_oGrid.FontChanged += new EventHandler(Gd_FontChanged);
                foreach (ColumnEx oCol in PRI_oGrid.Columns)
                {
                    // PUB_iTag is copied only when Tag holds an int; columns with any other tag
                    // keep their default PUB_iTag.
                    if (oCol.Tag is int)
                    {
                        oCol.PUB_iTag = (int)oCol.Tag;

                        // Tag 18 is the only tag that gets extra handling here: a time zone
                        // setting labelled "Update Time".
                        if ((int)oCol.Tag == 18)
                        {
                            oCol.SetTimeZone("Update Time");
                        }
                    }
                    oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    oCol.CanBeSorted = false;
                    // PRI_oUserColumns is used as a set of field names with null values; the
                    // indexer overwrites a duplicate name instead of throwing.
                    if (oCol.UserDefined)
                        PRI_oUserColumns[oCol.FieldName] = null;
                    oCol.VisibleChanged += new EventHandler(oCol_VisibleChanged);
                }
                try
                {
                    // This lookup has its own empty catch. If the "Screen Delta" cell is missing
                    // or the first fixed header row is not a ColumnManagerRow, the cursor wiring
                    // is skipped and the rest of the setup continues.
                    Cell oLatencyCell = ((ColumnManagerRow)PRI_oGrid.FixedHeaderRows[0]).Cells["Screen Delta"] as Cell;
                    oLatencyCell.Click += new EventHandler(oUIDelta_Click);
                    oLatencyCell.MouseEnter += new EventHandler(oUIDelta_MouseEnter);
                    oLatencyCell.MouseLeave += new EventHandler(oUIDelta_MouseLeave);
                }
                catch
                { }
                ChangeDefaults();
                PRI_oGrid.EnableCustomColumns();
                // The custom-column callbacks are subscribed only after EnableCustomColumns has
                // run on the grid.
                PRI_oGrid.OnCustomColumnAdded += new Action<string>(OnCustomColumnAdded);
                PRI_oGrid.OnCustomColumnBeforeRemoved += new Action<string>(OnCustomColumnBeforeRemoved);
                PRI_oGrid.OnCustomColumnAfterRemoved += new Action<string>(OnCustomColumnAfterRemoved);
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
                PRI_oPnlGrid.BringToFront();
                PRI_oGrid.EndInit();
                // The anchor is set after EndInit, once the batched changes are in effect.
                SetAnchor("Contract Name");

                (PRI_oGrid.Columns["Market Mode"] as ColumnEx).EditColumn = ColumnEdit.BackColorOnly;
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void oUIDelta_MouseLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void oUIDelta_MouseEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                this.Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void oUIDelta_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // Cursor.Current is the static current cursor, not this.Cursor, so a click acts
                // only while the hand cursor set by MouseEnter is in effect.
                if (Cursor.Current == Cursors.Hand)
                {
                    RotateDelta();
                }
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void oCol_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // While streaming is on, visibility changes trigger no refresh.
                if (PRI_oGrid.StreamingOn)
                    return;
                Column oCol = oSender as Column;
                // Hiding a column needs no work. Only a column that becomes visible has its cells
                // filled from stored market data.
                if (!oCol.Visible)
                    return;
                // Every row list in PUB_oTagList is walked, and only the cell at the column's
                // index is refreshed, using the row's Tag as a string key and its PUB_oMktData.
                foreach (List<Xceed.Grid.CellRow> oRows in PUB_oTagList.Values)
                {
                    foreach (CustomValueRow oRow in oRows)
                    {
                        UpdateCell(oRow.Tag as string, oRow, oRow.Cells[oCol.Index] as CustomValueCell,
                            oRow.PUB_oMktData, false);
                    }
                }
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void OnCustomColumnAdded(string sFieldName)
        {
            try
            {
                // MarkAccess runs on both add and after-remove, so every change to the custom
                // columns is recorded.
                MarkAccess();
                for (int iCntR = 0; iCntR < PRI_oGrid.HeaderRows.Count; iCntR++)
                {
                    // Header rows that are not CellRows have no cells and are skipped.
                    CellRow oBodyCell = PRI_oGrid.HeaderRows[iCntR] as CellRow;
                    if (oBodyCell != null)
                    {
                        WireEventsForCustomCell(oBodyCell.Cells[sFieldName]);
                    }
                }
                // This registers the new column by field name, the same way InitEvents registers
                // user-defined columns.
                PRI_oUserColumns[sFieldName] = null;
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void OnCustomColumnBeforeRemoved(string sFieldName)
        {
            try
            {
                // Events are unwired in the before-removed callback, while the cells still exist;
                // the after-removed callback only calls MarkAccess.
                for (int iCntR = 0; iCntR < PRI_oGrid.HeaderRows.Count; iCntR++)
                {
                    CellRow oBodyCell = PRI_oGrid.HeaderRows[iCntR] as CellRow;
                    if (oBodyCell != null)
                    {
                        UnWireEventsForCustomCell(oBodyCell.Cells[sFieldName]);
                    }
                }
                PRI_oUserColumns.Remove(sFieldName);
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        private void OnCustomColumnAfterRemoved(string sFieldName)
        {
            try
            {
                MarkAccess();
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }



        /// <summary>
        /// Set the quote board defaults according to the Screen One
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                // Only the displayed titles change. Columns are still looked up by their field
                // names, such as "Contract Name" in SetAnchor.
                PRI_oGrid.Columns["Contract Name"].Title = "Symbol";
                PRI_oGrid.Columns["Contract Description"].Title = "Description";
                PRI_oGrid.Columns["Expiry"].Title = "Expiration Month";
                PRI_oGrid.Columns["Bid Volume"].Title = "Bid Size";
                PRI_oGrid.Columns["Last Price"].Title = "Last Trade Price";
                PRI_oGrid.Columns["Last Volume"].Title = "Last Trade Size";
                PRI_oGrid.Columns["Offer Volume"].Title = "Offer Size";
                PRI_oGrid.Columns["Close Price"].Title = "Close Trade Price";
                PRI_oGrid.Columns["Volume"].Title = "Trade Volume";
                PRI_oGrid.Columns["Percent Change"].Title = "% Change";
                PRI_oGrid.Columns["Previous Day's Adjusted Close Price"].Title = "Previous Day's Adjusted Close Trade Price";
                try
                {
                    ColumnEx oColumnEx = PRI_oGrid.Columns["Screen Delta"] as ColumnEx;
                    // Width is reset to 90 only if the column was already marked DoNotShow. After
                    // that the latency column is hidden in every case, and any failure is
                    // swallowed.
                    if (oColumnEx.DoNotShow)
                    {
                        oColumnEx.Width = 90;
                    }
                    oColumnEx.DoNotShow = true;
                    oColumnEx.Visible = false;
                    oColumnEx.Title = "Latency (ms)";
                }
                catch
                { }
                ColumnManagerRow CMRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
                // The header height is forced to 30 only when no SvS data exists; otherwise the
                // current height is kept.
                if (!PRI_bIsSvSDataExists)
                {
                    CMRow.Height = 30;
                }
                // Every column manager cell is aligned bottom-centre, so titles of different
                // lengths line up on the same baseline.
                foreach (ColumnManagerCell CMCell in CMRow.Cells)
                {
                    CMCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    CMCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }
            }
            catch (Exception ex)
            { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }
    }
}
