/*
 * Configures the positions and fills grids of this form: row templates, per-cell mouse and drag
 * handlers chosen by field name, column titles and header layout. It also manages user-defined
 * columns on the positions grid. When one is added, the matching cell in every existing row is
 * cleared and wired for editing. Edits are stored per column and per market token in
 * PRI_oUserData, a table of Hashtables, and copied to every row with the same token. On removal,
 * handlers are detached before the column goes and its stored data is dropped after. Every method
 * catches exceptions and logs them through AppMain.PUB_oCommonFuns.addToLog instead of rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;
using Xceed.UI;
using com.prideren.omne;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class PerformanceAnalysis : SavableForm, RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable
    {
        /// <summary>
        /// Sets up both grids in a fixed order: install a row template, attach handlers to the
        /// template's cells, call Init, register with AddToGrids. It then retitles columns and only
        /// at the end places the grids in their panels.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                UpgradeColumns();

                // Each grid gets its own CustomDataRow template with a 16-pixel minimum height and
                // vertically centred content.
                PRI_oGdPositions.DataRowTemplate = new CustomDataRow();
                PRI_oGdPositions.DataRowTemplate.MinHeight = 16;
                PRI_oGdPositions.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;

                // Only the positions grid reports selection changes; the fills grid gets no such
                // handler.
                PRI_oGdPositions.SelectedRowsChanged += new System.EventHandler(GdPositionsSelectedRowChanged);

                foreach (DataCell oCell in PRI_oGdPositions.DataRowTemplate.Cells)
                {
                    // Handlers are chosen by FieldName, not by title, so the later renaming in
                    // ChangeDefaults does not affect this switch.
                    switch (oCell.FieldName)
                    {
                        case "Exit Position":
                            {
                                oCell.AllowDrop = false;
                                // "Exit Position" cells get Click and MouseUp but no MouseDown, so
                                // oPosCell_MouseDown never fires for that column.
                                oCell.Click += new System.EventHandler(GdPosCellClick);
                                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
                                break;
                            }
                        case "Contract Name":
                            {
                                // Only "Contract Name" cells accept drops and also get DragOver
                                // and MouseMove, unlike the other cases.
                                oCell.AllowDrop = true;
                                oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oPosCell_MouseDown);
                                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
                                oCell.DragOver += new System.Windows.Forms.DragEventHandler(oCell_DragOver);
                                oCell.MouseMove += new System.Windows.Forms.MouseEventHandler(oCell_MouseMove);
                                break;
                            }
                        default:
                            {
                                oCell.AllowDrop = false;
                                oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oPosCell_MouseDown);
                                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
                                break;
                            }
                    }
                }

                // Handle enabling/disabling and adding/removing custom columns at runtime.
                PRI_oGdPositions.EnableCustomColumns();
                // The two removal callbacks are split so that cell handlers can be detached while
                // the column still exists, and stored data dropped once it is gone.
                PRI_oGdPositions.OnCustomColumnAdded += new Action<string>(OnCustomColumnAdded);
                PRI_oGdPositions.OnCustomColumnBeforeRemoved += new Action<string>(OnCustomColumnBeforeRemoved);
                PRI_oGdPositions.OnCustomColumnAfterRemoved += new Action<string>(OnCustomColumnAfterRemoved);

                // Init runs only after the template and its cell handlers are in place.
                PRI_oGdPositions.Init();
                AddToGrids(PRI_oGdPositions);

                PRI_oGdFills.DataRowTemplate = new CustomDataRow();
                PRI_oGdFills.DataRowTemplate.MinHeight = 16;
                PRI_oGdFills.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;

                // Mirrors the positions loop, but uses oFillCell_MouseDown and has no "Exit
                // Position" case; custom columns are not enabled on this grid.
                foreach (DataCell oCell in PRI_oGdFills.DataRowTemplate.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        case "Contract Name":
                            {
                                oCell.AllowDrop = true;
                                oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oFillCell_MouseDown);
                                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
                                oCell.DragOver += new System.Windows.Forms.DragEventHandler(oCell_DragOver);
                                oCell.MouseMove += new System.Windows.Forms.MouseEventHandler(oCell_MouseMove);
                                break;
                            }
                        default:
                            {
                                oCell.AllowDrop = false;
                                oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oFillCell_MouseDown);
                                oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
                                break;
                            }
                    }
                }

                PRI_oGdFills.Init();
                AddToGrids(PRI_oGdFills);

                // Runs after both grids are initialised, because it looks up columns by name and
                // reads each grid's first fixed header row.
                ChangeDefaults();

                PRI_oPnlPositionsC.Controls.Add(PRI_oGdPositions);
                PRI_oPnlFillsC.Controls.Add(PRI_oGdFills);
            }
            catch (Exception e)
            {
                // An exception skips every remaining step, so a grid may end up initialised but
                // never added to its panel.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// For each cell of a new row that belongs to a user-defined column, attaches the edit
        /// handlers without clearing the cell (false), so any value the row already carries is
        /// kept. It then applies the custom text colour from PRI_oUserData2.
        /// </summary>
        private void OnRowAdded(CellRow oRow)
        {
            try
            {
                foreach (Cell oCell in oRow.Cells)
                {
                    if ((oCell.ParentColumn as ColumnEx).UserDefined)
                    {
                        WireEventsForCustomCell(oCell, false);
                        PRI_oGdPositions.ApplyCustomTextColor(PRI_oUserData2, oCell, false);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Called when the user adds a custom column to the grid at runtime.
        /// Adds all the relevant event handlers to update the user data.
        /// </summary>
        /// <param name="sFieldName">FieldName of added column</param>
        private void OnCustomColumnAdded(string sFieldName)
        {
            try
            {
                // The same reset pair also runs in OnCustomColumnAfterRemoved, so adding or
                // removing a column triggers it either way.
                this.GDHBIDPRICE = -1;
                NewAccess();
                
                Column oNewCol = this.PRI_oGdPositions.Columns[sFieldName];
                // Sorting on the new column goes through CompareStringPNL.
                oNewCol.DataComparer = new CompareStringPNL();
                oNewCol.Tag = -2;

                // Uses the default bClearValue of true, so the new column starts empty in every
                // existing row, even if PRI_oUserData still holds values for that field name.
                for (int iDataRowsIndex = 0, iCountDataRowsIndex = PRI_oGdPositions.DataRows.Count; iDataRowsIndex < iCountDataRowsIndex; iDataRowsIndex++)
                {
                    var oRow = this.PRI_oGdPositions.DataRows[iDataRowsIndex];
                    WireEventsForCustomCell(oRow.Cells[sFieldName]);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Wires the events for a cell in a row
        /// [Also clears the value of the cell by default]
        /// </summary>
        /// <param name="oCell">Cell to be wired</param>
        private void WireEventsForCustomCell(Cell oCell, bool bClearValue = true)
        {
            try
            {
                // Most of these functions handle custom spread names, but the ones that don't have been disabled for the cell.
                // (This means that you can only drag from position and fills grid.)
                if (bClearValue)
                {
                    // Skipped when called from OnRowAdded, which passes false to keep the row's
                    // existing value.
                    oCell.Value = null;
                }
                // Custom cells are editable but are never drop targets. They share the positions
                // grid's MouseDown handler, and EditLeft sends each edit into PRI_oUserData.
                oCell.AllowDrop = false;
                oCell.ReadOnly = false;
                // Each call adds one more subscription; a cell wired twice would run each handler
                // twice until unwired twice.
                oCell.MouseDown += new MouseEventHandler(this.oPosCell_MouseDown);
                oCell.MouseUp += new MouseEventHandler(this.oCell_MouseUp);
                oCell.EditLeft += new EditLeftEventHandler(this.oCell_EditLeft);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }



        /// <summary>
        /// Reads the custom cell value for the specified (column and market combination)
        /// </summary>
        /// <param name="sFieldName">Field name of the column</param>
        /// <param name="sToken">Market token</param>
        /// <returns>string data if it exists else returns null</returns>
        private string GetUserData(string sFieldName, string sToken)
        {
            // Two-level lookup: the field name selects an inner Hashtable, and the market token
            // selects the value in it. The result is null for an empty token, an unknown column,
            // an unknown token, or a stored value that is not a string.
            try
            {
                if (String.IsNullOrEmpty(sToken))
                {
                    return null;
                }
                if (!PRI_oUserData.ContainsKey(sFieldName))
                {
                    return null;
                }
                // Relies on every value in PRI_oUserData being a Hashtable, which holds for
                // entries made by AddUserData.
                var oHashtable = (Hashtable)PRI_oUserData[sFieldName];
                if (oHashtable.ContainsKey(sToken))
                {
                    return oHashtable[sToken] as string;
                }
                return null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Adds or updates the custom cell value for the specified (column and market combination)
        /// </summary>
        /// <param name="sFieldName">Field name of the column</param>
        /// <param name="sToken">Market token</param>
        private void AddUserData(string sFieldName, string sToken, string sData)
        {
            try
            {
                // The inner table for a column is created on its first write. Later writes for the
                // same token overwrite the earlier value through the indexer, so a token has at
                // most one value per column.
                Hashtable oHashtable;
                if (!PRI_oUserData.ContainsKey(sFieldName))
                {
                    oHashtable = new Hashtable();
                    PRI_oUserData.Add(sFieldName, oHashtable);
                }
                else
                {
                    oHashtable = (Hashtable)PRI_oUserData[sFieldName];
                }
                // A null sData is stored as a null value. A null token would make the Hashtable
                // indexer throw, which ends up in the log; oCell_EditLeft filters empty tokens
                // before calling.
                oHashtable[sToken] = sData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes the data associated with the entire column.
        /// </summary>
        /// <param name="sFieldName">FieldName of removed column</param>
        private void RemoveUserData(string sFieldName)
        {
            try
            {
                // Drops the whole inner table, so every token's value for that column goes at
                // once.
                PRI_oUserData.Remove(sFieldName);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Update the custom cell values when the user edits a custom cell.
        /// </summary>
        /// <param name="oSender">Cell sending event (stored as key)</param>
        /// <param name="oArgs">Event args (ignored)</param>
        private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            // After an edit, stores the value under the column's field name and the row's market
            // token and recolours the cell. It then copies the value into the same column of every
            // other positions row with that token, so rows for one market show one value. Rows
            // with no Tag or an empty token are left unsaved.
            try
            {
                var oEditedCell = oSender as Cell;

                if (oEditedCell.ParentRow.Tag == null)
                    return;
                // The column index is reused to address the same column in the other rows of this
                // grid.
                int iOrdinal = oEditedCell.ParentColumn.Index;
                var sToken = (oEditedCell.ParentRow.Tag as TagValue).PUB_sMarketToken;
                // A non-string cell value becomes null, and null is what gets stored and
                // propagated.
                string sNewVal = oEditedCell.Value as string;

                if (String.IsNullOrEmpty(sToken))
                    return;
                AddUserData(oEditedCell.FieldName, sToken, sNewVal);
                PRI_oGdPositions.ApplyCustomTextColor(this.PRI_oUserData2, oEditedCell, true);
                for (int iRowIndex = 0, iCountRows = PRI_oGdPositions.DataRows.Count; iRowIndex < iCountRows; iRowIndex++)
                {
                    var oRow = PRI_oGdPositions.DataRows[iRowIndex];
                    // Reference comparison skips the edited cell itself. Rows without a Tag are
                    // also skipped.
                    if (oRow.Tag != null && (oRow.Tag as TagValue).PUB_sMarketToken == sToken && oRow.Cells[iOrdinal] != oEditedCell)
                    {
                        oRow.Cells[iOrdinal].Value = sNewVal;
                        PRI_oGdPositions.ApplyCustomTextColor(this.PRI_oUserData2, oRow.Cells[iOrdinal], true);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes the event handlers for the specified cell
        /// </summary>
        /// <param name="oCell">Cell to be wired</param>
        private void UnWireEventsForCustomCell(Cell oCell)
        {
            // Each -= removes one matching subscription for this form's method; if none is
            // attached, the removal does nothing and raises no error.
            try
            {
                oCell.MouseDown -= new MouseEventHandler(this.oPosCell_MouseDown);
                oCell.MouseUp -= new MouseEventHandler(this.oCell_MouseUp);
                oCell.EditLeft -= new EditLeftEventHandler(this.oCell_EditLeft);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Handles all the event handlers when a custom column is about to be removed
        /// </summary>
        /// <param name="sFieldName">FieldName of the column to be removed</param>
        private void OnCustomColumnBeforeRemoved(string sFieldName)
        {
            try
            {
                // The row count is reread on every pass. Cells[sFieldName] must still resolve,
                // which is why this runs before the column is taken away.
                for (int iRowIndex = 0; iRowIndex < PRI_oGdPositions.DataRows.Count; iRowIndex++)
                {
                    var oRow = PRI_oGdPositions.DataRows[iRowIndex];
                    if (oRow != null)
                    {
                        UnWireEventsForCustomCell(oRow.Cells[sFieldName]);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes all the data associated with the removed custom column
        /// </summary>
        /// <param name="sFieldName">Field name of the removed column</param>
        private void OnCustomColumnAfterRemoved(string sFieldName)
        {
            try
            {
                // Stored values for the column are discarded only after the column is gone, then
                // the same reset as in OnCustomColumnAdded follows.
                this.RemoveUserData(sFieldName);
                this.GDHBIDPRICE = -1;
                NewAccess();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ChangeDefaults()
        {
            try
            {
                // Only display titles change; code that looks columns up by field name, such as
                // "Contract Name", keeps working.
                PRI_oGdPositions.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdPositions.Columns["Expiry"].Title = "Expiration Month";

                PRI_oGdFills.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdFills.Columns["Expiry"].Title = "Expiration Month";

                MainFrame.ChangeColumnName(PRI_oGdPositions, "Long Options Value", "Open Long Options Value");
                MainFrame.ChangeColumnName(PRI_oGdPositions, "Short Options Value", "Open Short Options Value");

                MainFrame.ChangeColumnName(PRI_oGdPositions, "Percent Change", "% Change");

                MainFrame.ChangeColumnName(PRI_oGdFills, "Order Tag", "User Tag");
                MainFrame.ChangeColumnName(PRI_oGdPositions, "Day P&L Offset", "Day Open P&L Offset");

                // The column may be absent, so the index is checked first. When present, three
                // separate flags hide it.
                if (PRI_oGdPositions.Columns.IndexOf("SMAC Open Leg Qty") != -1)
                {
                    ColumnEx oCol = this.PRI_oGdPositions.Columns["SMAC Open Leg Qty"] as ColumnEx;
                    oCol.DoNotShow = true;
                    oCol.Visible = false;
                    oCol.DefaultVisibility = false;
                }

                ColumnManagerRow oRow1 = (this.PRI_oGdPositions.FixedHeaderRows[0] as ColumnManagerRow);

                // The header height is forced to 30 only when PRI_bIsSvSDataExists is false;
                // otherwise it is left unchanged.
                if (!PRI_bIsSvSDataExists)
                {
                    oRow1.Height = 30;
                }
                // Every header cell is bottom-aligned and centred, so titles of different lengths
                // line up along the lower edge.
                foreach (ColumnManagerCell oCell in oRow1.Cells)
                {
                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }

                // Repeats the same header treatment for the fills grid, reusing oRow1.
                oRow1 = (this.PRI_oGdFills.FixedHeaderRows[0] as ColumnManagerRow);

                if (!PRI_bIsSvSDataExists)
                {
                    oRow1.Height = 30;
                }
                foreach (ColumnManagerCell oCell in oRow1.Cells)
                {
                    oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
