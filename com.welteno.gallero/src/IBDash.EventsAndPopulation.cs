/*
 * Builds and fills an account dashboard made of two grids. PRI_oGrid holds one row per account and
 * PRI_oGdIB holds a single row for the IB record. InitEvents sets up both grids, wires the
 * custom-column callbacks, renames headers and adds the lone IB row, which doPopulateIB later
 * fills at index 0. doPopulate and doPopulateRMSActive clear the grid and its indexes, then call
 * AddNewAccount for each key. AddNewAccount creates the row, tags it with the account key, wires
 * it through ApplyEvents, records it in PRI_oTagList and PRI_oAccounts, and fills it. Text typed
 * into user-defined columns is kept in PRI_oUserData, keyed by field name and then by row key. It
 * is saved when editing leaves a cell and restored when a row is rebuilt. Every method wraps its
 * body in a try/catch that logs the exception, so a failure stops only the step in progress and
 * never reaches the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;

using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using Xceed.Editors;
using Xceed.Utils.Data;
using Xceed.DockingWindows;

using Button = System.Windows.Forms.Button;
using ComboBox = System.Windows.Forms.ComboBox;
using ImageList = System.Windows.Forms.ImageList;
using Label = System.Windows.Forms.Label;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
    {
        #region Socket Response Functions

        /// <summary>
        /// Empties the given grid of its fixed header rows and then its columns; an exception is
        /// logged and not rethrown, so the grid may be left partly cleared.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        #endregion Acknowledgement

        #region Methods

        private void InitEvents()
        {
            try
            {
                UpgradeColumns();

                // Set before Init and before any row exists, so rows added later by AddNewAccount
                // through DataRows.AddNew are built from this template.
                PRI_oGrid.DataRowTemplate = new CustomDataRow();

                // Pull All Column
                ColumnEx oPullAllCol = (PRI_oGrid.Columns["Pull All & Exit"] as ColumnEx);

                // Minimum and maximum width are both 17, so the image column cannot be resized;
                // the empty title keeps its header blank, and sorting and grouping are disabled.
                oPullAllCol.CanBeSorted = false;
                oPullAllCol.Title = string.Empty;
                oPullAllCol.MaxWidth = 17;
                oPullAllCol.MinWidth = 17;
                oPullAllCol.CanBeGrouped = false;

                
                // The handler is attached before PRI_oGrid.Init() runs.
                PRI_oGrid.FirstVisibleRowChanged += new EventHandler(GdFirstVisibleRowChanged);

                PRI_oGrid.Init();

                // Init the Custom Columns
                PRI_oGrid.EnableCustomColumns();
                // The three callbacks keep stored user data and per-cell handlers in step with
                // user-defined columns: added, about to be removed, and removed.
                PRI_oGrid.OnCustomColumnAdded += OnCustomColumnAdded;
                PRI_oGrid.OnCustomColumnBeforeRemoved += OnCustomColumnBeforeRemoved;
                PRI_oGrid.OnCustomColumnAfterRemoved += OnCustomColumnAfterRemoved;

               

                PRI_oPnlGrid.Controls.Add(PRI_oGrid);

                // The IB grid is initialised and placed in its panel before its columns and
                // template are adjusted below.
                PRI_oGdIB.Init();
                PRI_oPnlIB.Controls.Add(PRI_oGdIB);

                // For row 2
                PRI_oGdIB.DataRowTemplate.CanBeSelected = false;
                // The data row template of the IB grid is made unselectable with a 17-pixel
                // minimum height; the row created by AddIBRow is built from this configured
                // template.
                PRI_oGdIB.DataRowTemplate.MinHeight = 17;


                // Puts the image and click handler on the template's "Pull All" cell; this is done
                // before AddIBRow so the new row carries them.
                MarkAsImageColumn(PRI_oGdIB, "Pull All");

                foreach (Column oCol in PRI_oGdIB.Columns)
                {
                    oCol.CanBeSorted = false;
                }

                // Every template cell is centred vertically and gets the MouseDown handler, again
                // ahead of AddIBRow.
                foreach (Cell oCell in ((CellRow)PRI_oGdIB.DataRowTemplate).Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    oCell.MouseDown += new MouseEventHandler(oCellIB_MouseDown);
                }

                // Order matters here: header renames and defaults come first, then AssignDataPos,
                // and last the single IB row that doPopulateIB writes into at DataRows[0].
                ChangeDefaults();
                AssignDataPos();
                AddIBRow();

                // Settibf up the anchor
                SetAnchor("Account");

                // Settibf up the colors
                PRI_oNegColor = AppMain.PUB_oGlobalOptions.NegativeNumberColor;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs when the user adds a custom column. Data positions are reassigned first, then the
        /// new column gets a string P&amp;L comparer and a Tag of -2.
        /// </summary>
        private void OnCustomColumnAdded(string sFieldName)
        {
            try
            {
                AssignDataPos();

                Column oColNew = PRI_oGrid.Columns[sFieldName];
                oColNew.DataComparer = new CompareStringPNL();
                oColNew.Tag = -2;

                CellRow oRow;
                // Rows that already exist get the new cell wired with its value cleared, because
                // nothing is stored for this column yet.
                for (int i = 0, iLen = PRI_oGrid.DataRows.Count; i < iLen; i++)
                {
                    oRow = PRI_oGrid.DataRows[i];
                    WireEventsForCustomCell(oRow.Cells[sFieldName]);
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Makes a custom cell editable and not a drop target, and attaches the MouseDown and
        /// EditLeft handlers. OnCustomColumnAdded uses the default and clears the value.
        /// ApplyEvents passes false because it restores the stored value right after.
        /// </summary>
        private void WireEventsForCustomCell(Cell oCell, bool bClearValue = true)
        {
            try
            {
                if (bClearValue)
                {
                    // Make the value null during the add
                    oCell.Value = null;
                }

                oCell.AllowDrop = false;
                oCell.ReadOnly = false;

                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                oCell.EditLeft += new EditLeftEventHandler(oCell_EditLeft);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Gets the user data for the given field and token
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="sToken"></param>
        /// <returns></returns>
        private string GetUserData(string sFieldName, string sToken)
        {
            try
            {
                if (string.IsNullOrEmpty(sToken))
                {
                    return null;
                }

                // The lookup has two levels: field name to a Hashtable, then row token to the
                // text. An unknown field, an unknown token or a stored value that is not a string
                // all return null. Example: after AddUserData("Notes","A1","x"),
                // GetUserData("Notes","A1") gives "x" and GetUserData("Notes","B2") gives null.
                if (!PRI_oUserData.ContainsKey(sFieldName))
                {
                    return null;
                }

                Hashtable oTbl = (Hashtable)PRI_oUserData[sFieldName];
                if (oTbl.ContainsKey(sToken))
                {
                    return oTbl[sToken] as string;
                }

                return null;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return null;
            }
        }

        private void AddUserData(string sFieldName, string sToken, string sData)
        {
            try
            {
                // An empty or null token is ignored, so rows without a key never store data.
                if (string.IsNullOrEmpty(sToken))
                {
                    return;
                }

                Hashtable oTbl;
                // The inner table for a field is created on first use. The indexer assignment
                // overwrites an earlier entry, so repeated edits of the same cell keep only the
                // latest text, and a null value is stored as null.
                if (!PRI_oUserData.ContainsKey(sFieldName))
                {
                    oTbl = new Hashtable();
                    PRI_oUserData.Add(sFieldName, oTbl);
                }
                else
                {
                    oTbl = (Hashtable)PRI_oUserData[sFieldName];
                }

                oTbl[sToken] = sData;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Drops everything stored for a removed column from both tables. PRI_oUserData2 is keyed
        /// the same way and is what ApplyCustomTextColor reads for colours.
        /// </summary>
        private void RemoveUserData(string sFieldName)
        {
            try
            {
                PRI_oUserData.Remove(sFieldName);
                PRI_oUserData2.Remove(sFieldName);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// New delegate instances still remove the earlier handlers, because delegates compare
        /// equal by target and method. On a cell that was never wired, the removal does nothing.
        /// </summary>
        private void UnWireEventsForCustomCell(Cell oCell)
        {
            try
            {
                oCell.MouseDown -= new MouseEventHandler(oCell_MouseDown);
                oCell.EditLeft -= new EditLeftEventHandler(oCell_EditLeft);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Fires when editing leaves a custom cell. The text is saved under the row's Tag, which
        /// AddNewAccount sets to the account key, and the cell's text colour is then reapplied.
        /// </summary>
        private void oCell_EditLeft(object oSender, EditLeftEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                if (oCell.ParentRow.Tag == null)
                {
                    return;
                }

                int iPos = oCell.ParentColumn.Index;
                string sToken = oCell.ParentRow.Tag as string;
                // A value that is not a string becomes null through the cast and is stored as
                // null.
                string sData = oCell.Value as string;

                if (string.IsNullOrEmpty(sToken))
                {
                    return;
                }

                // Set the user data
                AddUserData(oCell.FieldName, sToken, sData);
                // Apply the color based on user data on that row
                PRI_oGrid.ApplyCustomTextColor(PRI_oUserData2, oCell, true);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs while the column still exists, so each row's cell can still be found by field name
        /// and have its handlers detached.
        /// </summary>
        private void OnCustomColumnBeforeRemoved(string sFieldName)
        {
            try
            {
                // unassign the positions
                CellRow oRow;
                for (int i = 0, iLen = PRI_oGrid.DataRows.Count; i < iLen; i++)
                {
                    oRow = PRI_oGrid.DataRows[i] as CellRow;
                    if (oRow != null)
                    {
                        UnWireEventsForCustomCell(oRow.Cells[sFieldName]);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs after the column is gone: its stored data is discarded and data positions are
        /// reassigned without it.
        /// </summary>
        private void OnCustomColumnAfterRemoved(string sFieldName)
        {
            try
            {
                RemoveUserData(sFieldName);
                AssignDataPos();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void oRow_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                CellRow oRow = oSender as CellRow;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Subscribes the anchoring handler and moves the named column to the current first visible
        /// position at once. InitEvents calls it once, with "Account".
        /// </summary>
        private void SetAnchor(string sFieldName)
        {
            try
            {
                ColumnEx oAnchorCol = (PRI_oGrid.Columns[sFieldName] as ColumnEx);
                PRI_oGrid.FirstVisibleColumnChanged += new EventHandler(Gd_FirstVisibleColumnChanged);

                if (PRI_oGrid.FirstVisibleColumn != null)
                {
                    oAnchorCol.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                }                
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Keeps the columns at indexes 0 and 1 at the left edge of the visible area. The columns
        /// are taken by index, not by name.
        /// </summary>
        private void Gd_FirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oPullCol = PRI_oGrid.Columns[0];
                Column oAccCol = PRI_oGrid.Columns[1];

                // Because the First Visible is set to null initially
                if (PRI_oGrid.FirstVisibleColumn == null)
                {
                    return;
                }

                // When both are visible, column 0 takes the first visible position and column 1
                // the next visible index after it. Example: the first visible index is 5, so
                // column 0 goes to 5 and column 1 to the first index from 6 whose column is
                // visible.
                if (oPullCol.Visible && oAccCol.Visible)
                {
                    int iPos = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                    oPullCol.VisibleIndex = iPos;

                    for (int i = iPos + 1; i < PRI_oGrid.Columns.Count; i++)
                    {
                        if (PRI_oGrid.Columns.GetColumnAtVisibleIndex(i).Visible)
                        {
                            oAccCol.VisibleIndex = i;
                            break;
                        }
                    }
                }
                else if (oAccCol.Visible)
                {
                    oAccCol.VisibleIndex = PRI_oGrid.FirstVisibleColumn.VisibleIndex;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Adds and commits one empty row to the IB grid. doPopulateIB relies on this row being at
        /// index 0.
        /// </summary>
        private void AddIBRow()
        {
            try
            {
                DataRow oDataRow = PRI_oGdIB.DataRows.AddNew();
                oDataRow.EndEdit();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        // To set Image column in Row        
        private void MarkAsImageColumn(GridEx oGd, string sFieldName)
        {
            try
            {
                // Sets the same fixed 17-pixel, untitled, unsortable, ungroupable layout as the
                // "Pull All & Exit" column.
                Column oCol = oGd.Columns[sFieldName];
                oCol.CanBeSorted = false;
                oCol.Title = string.Empty;
                oCol.MaxWidth = 17;
                oCol.MinWidth = 17;
                oCol.CanBeGrouped = false;

                // Work is done on the template cell, so rows created later get the first image of
                // PRI_oIm and the BnPullIBClick handler.
                oGd.DataRowTemplate.Cells[sFieldName].BackgroundImage = PRI_oIm.Images[0];
                oGd.DataRowTemplate.Cells[sFieldName].Click += new EventHandler(BnPullIBClick);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void ChangeDefaults()
        {
            try
            {
                // Change required Column Names
                ColumnManagerRow oRow = PRI_oGrid.FixedHeaderRows[PRI_oGrid.ManagerRowLocation] as ColumnManagerRow;

                //For Account Admins
                MainFrame.ChangeColumnName(PRI_oGrid, "Order Buy Qty", "Working Buy Qty");
                MainFrame.ChangeColumnName(PRI_oGrid, "Order Sell Qty", "Working Sell Qty");

                MainFrame.ChangeColumnName(PRI_oGrid, "Buy Exposure", "Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGrid, "Sell Exposure", "Short Exposure");

                MainFrame.ChangeColumnName(PRI_oGrid, "Max Buy Exposure", "Max Long Exposure");
                MainFrame.ChangeColumnName(PRI_oGrid, "Max Sell Exposure", "Max Short Exposure");

                MainFrame.ChangeColumnName(PRI_oGrid, "Long Options Value", "Open Long Options Value");
                MainFrame.ChangeColumnName(PRI_oGrid, "Short Options Value", "Open Short Options Value");

                MainFrame.ChangeColumnName(PRI_oGrid, "PNL", "P&L");

                MainFrame.ChangeColumnName(PRI_oGrid, "Commission Structure", "Equity Commission Structure");

                // To Add Timezone Field
                if (MainFrame.ChangeColumnName(PRI_oGrid, "Last Trade Time", "Last Trade Time" + StringTable.TIMEZONE))
                {
                    ColumnEx ocol = PRI_oGrid.Columns["Last Trade Time"] as ColumnEx;
                    ocol.BaseText = "Last Trade Time";
                    ocol.AdditionalText = StringTable.TIMEZONE;
                }

                if (MainFrame.ChangeColumnName(PRI_oGrid, "Auto Liquidate Peak Balance Time", "Auto Liquidate Peak Balance Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oCol = PRI_oGrid.Columns["Auto Liquidate Peak Balance Time"] as ColumnEx;
                    oCol.BaseText = "Auto Liquidate Peak Balance Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }

                MainFrame.ChangeColumnName(PRI_oGrid, "Day P&L Offset", "Day Open P&L Offset");

                //Change for Liquidating Only
                MainFrame.ChangeColumnName(PRI_oGrid, "Liquidating Only", "Liquidating Only (FCM Admin)");

                // Uncheck the default Do not Show value
                MainFrame.UnMarkAsDoNotShow(PRI_oGrid, "Auto Liquidate", false);

                MainFrame.ChangeColumnName(PRI_oGrid, "Auto Liquidate Soft Loss Limit Balance (FCM Admin)", "Auto Liquidate Soft Limit Balance (FCM Admin)");
                MainFrame.ChangeColumnName(PRI_oGrid, "Auto Liquidate Soft Loss Limit Balance (IB Admin)", "Auto Liquidate Soft Limit Balance (IB Admin)");
                MainFrame.ChangeColumnName(PRI_oGrid, "Auto Liquidate Soft Loss Limit Balance (Trader)", "Auto Liquidate Soft Limit Balance (Trader)");

                // For Auto liquidate upside and downside
                if (AppMain.PUB_oLoginDetails.sUserType != "3" && !AppMain.PUB_oLoginDetails.bSelLoad)
                {
                    MainFrame.MarkAsDoNotShow(PRI_oGrid, "Auto Liquidate Upside Remaining");
                    MainFrame.MarkAsDoNotShow(PRI_oGrid, "Auto Liquidate Downside Remaining");
                }
                else
                {
                    PUB_iCalcCri++;

                    MainFrame.UnMarkAsDoNotShow(PRI_oGrid, "Auto Liquidate Upside Remaining", false);
                    MainFrame.UnMarkAsDoNotShow(PRI_oGrid, "Auto Liquidate Downside Remaining", false);
                }

                // The header row is made 30 high only when PRI_bIsSvSDataExists is false.
                if (!PRI_bIsSvSDataExists)
                {
                    oRow.Height = 30;
                }

                // Setting commission column to show commission always
                try
                {
                    Column oCol = PRI_oGrid.Columns["Total Commission"];
                    if (oCol.HorizontalAlignment != HorizontalAlignment.Right)
                    {
                        oCol.HorizontalAlignment = HorizontalAlignment.Right;
                        oCol.DataComparer = new CompareDecimalPNLNew();
                    }

                    // Not to show commission structure
                    // Check sorting for Commistion structure column
                    oCol = PRI_oGrid.Columns["Equity Option Commission Structure"];
                    // A commission structure column that cannot be sorted is made sortable with
                    // the grid's default comparer; a sortable one is left as it is.
                    if (!oCol.CanBeSorted)
                    {
                        oCol.CanBeSorted = true;
                        oCol.DataComparer = null;
                    }
                    oCol = PRI_oGrid.Columns["Commission Structure"];
                    if (!oCol.CanBeSorted)
                    {
                        oCol.CanBeSorted = true;
                        oCol.DataComparer = null;
                    }
                }
                catch { }

                // Changing the alignment and brigin the text to centre
                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = HorizontalAlignment.Center;

                    // Every column using CompareDecimalPNL or CompareDecimal gets a new
                    // CompareDecimalPNLNew comparer. Other comparers are kept.
                    if ((oCell.ParentColumn.DataComparer is CompareDecimalPNL)
                        || (oCell.ParentColumn.DataComparer is CompareDecimal))
                    {
                        oCell.ParentColumn.DataComparer = new CompareDecimalPNLNew();
                    }
                }

                // Row2
                oRow = PRI_oGdIB.FixedHeaderRows[0] as ColumnManagerRow;

                foreach (ColumnManagerCell oCell in oRow.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = HorizontalAlignment.Center;
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Wires one new account row. AddNewAccount calls it after setting the row Tag, which the
        /// custom-cell lookup needs as its token.
        /// </summary>
        private void ApplyEvents(CellRow oRow)
        {
            try
            {
                oRow.CanBeSelected = true;
                oRow.VerticalAlignment = VerticalAlignment.Center;

                oRow.Cells["Pull All & Exit"].BackgroundImage = PRI_oIm.Images[0];

                foreach (Cell oCell in oRow.Cells)
                {
                    // If the column is custom
                    if ((oCell.ParentColumn as ColumnEx).UserDefined)
                    {
                        WireEventsForCustomCell(oCell, false);

                        // Set the cell values
                        oCell.Value = GetUserData(oCell.FieldName, oRow.Tag as string);
                        // Set the text color
                        PRI_oGrid.ApplyCustomTextColor(PRI_oUserData2, oCell, false);
                    }
                    else
                    {
                        // The "Pull All & Exit" cell responds to Click; every other built-in cell
                        // responds to MouseDown.
                        if (oCell.ParentColumn == PRI_oGrid.Columns["Pull All & Exit"])
                        {
                            oCell.Click += new EventHandler(GdPullCellClick);
                        }
                        else
                        {
                            oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                        }

                        // Summable cells get a TagValue only when PRI_bSummary is set.
                        if (PRI_bSummary && IsSummableField(oCell.FieldName))
                        {	
                            oCell.Tag = new TagValue();
                        }
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void SetDefaultAlgorithm()
        {
            try
            {
                // The combo text and PRI_oRiskAlgorithm are set together, so the selection and the
                // stored algorithm match.
                PRI_oCbAlertBy.SelectedItem = "%Max Allowable Loss";
                PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void InitiateFilter()
        {
            try
            {
                // Rebuilds the filter from scratch with two string filters. Each bounds the same
                // value on both sides and is tied to a record position with setPosition: one to
                // the logged-in FCM ID, the other to PRI_sIBID.
                PRI_oFilter.Clear();

                StringFilter oIdFilter = new StringFilter();

                CompareValues oFcmVal = new CompareValues();
                oFcmVal.PUB_oValue1 = AppMain.PUB_oLoginDetails.sFCMID;
                oFcmVal.PUB_oValue2 = AppMain.PUB_oLoginDetails.sFCMID;
                oIdFilter.Add(oFcmVal);
                oIdFilter.setPosition(4);
                PRI_oFilter.Add(oIdFilter);

                StringFilter oIBIdFilter = new StringFilter();

                CompareValues oIBVal = new CompareValues();
                oIBVal.PUB_oValue1 = PRI_sIBID;
                oIBVal.PUB_oValue2 = PRI_sIBID;
                oIBIdFilter.Add(oIBVal);
                oIBIdFilter.setPosition(6);
                PRI_oFilter.Add(oIBIdFilter);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void doPopulateIB()
        {
            try
            {
                // Nothing happens until the IB grid has a window handle, the key is set, and the
                // store holds a record for it; in each of those cases the row keeps its old
                // content.
                if (!PRI_oGdIB.IsHandleCreated)
                {
                    return;
                }

                // This block is in common with the update
                string sIBKey = PRI_sIBKey;

                if (sIBKey == null)
                {
                    return;
                }

                IBRecord oIB;
                if (!AppMain.PUB_oIBStore.Contains(sIBKey, out oIB))
                {
                    return;
                }

                DataRow oRow = PRI_oGdIB.DataRows[0];

                // To Enter the data in first time
                PopulateRowIB(sIBKey, oIB, oRow, true);

                oRow.Tag = sIBKey;

                oRow.EndEdit();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Copies one IB record into a row column by column. Each column's Tag holds its record
        /// position, and columns tagged -1 are skipped.
        /// </summary>
        private void PopulateRowIB(string sKey, IBRecord oIB, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdIB.IsDisposed)
                {
                    return;
                }

                string sData;
                string sFieldName;
                int iPos;
                Cell oCell;
                for (int iIdx = 0, iLen = PRI_oGdIB.Columns.Count; iIdx < iLen; iIdx++)
                {
                    iPos = (int)PRI_oGdIB.Columns[iIdx].Tag;

                    if (iPos == -1)
                    {
                        continue;
                    }

                    // On updates, where bNew is false, positions 0 and 1 are left as first
                    // written.
                    if (!bNew && (iPos == 0 || iPos == 1))
                    {
                        continue;
                    }

                    oCell = oRow.Cells[iIdx];

                    sFieldName = oCell.FieldName;

                    sData = GetColumnDataIB(oIB, sFieldName, sKey, iPos);

                    // The cell is assigned only when the text differs. Both sides are strings, so
                    // this compares contents.
                    if ((sData != (string)oCell.Value))
                    {
                        oCell.Value = sData;
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Returns an empty string for position -1 or empty data. Position 4 goes through
        /// GetDisplayLimitsFlag; any other position returns the raw text. Example: a column tagged
        /// 4 shows GetDisplayLimitsFlag's result instead of the stored value.
        /// </summary>
        private string GetColumnDataIB(IBRecord oIB, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sRes = string.Empty;
                string sData = string.Empty;

                if (iPosition != -1)
                {
                    sData = oIB.Get(iPosition);

                    if (sData.Length != 0)
                    {
                        if (iPosition == 4)
                        {
                            sRes = GetDisplayLimitsFlag(sData);
                        }
                        else
                        {
                            sRes = sData;
                        }
                    }
                }

                return sRes;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                return string.Empty;
            }
        }


        /// <summary>
        /// Unlike doPopulate, the grid is not cleared. Accounts matching the filter through
        /// FilterData, not the active-only variant, are added only if their key is not already in
        /// PRI_oTagList.
        /// </summary>
        private void doPopulateInactive()
        {
            try
            {
                if (PRI_oFilter.Count == 0 ||
                    PRI_sIBID == null)
                {
                    return;
                }

                List<string> oKeys_Filter;

                // Pass the Filter and Keyword List
                AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oKeys_Filter, PRI_oFilterKw);

                for (int i = 0; i < oKeys_Filter.Count; i++)
                {
                    if (!PRI_oTagList.ContainsKey(oKeys_Filter[i]))
                    {
                        AddNewAccount(oKeys_Filter[i]);
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void doPopulate()
        {
            try
            {
                // The grid and both indexes are cleared before the filter check, so an empty
                // filter or a null IB ID leaves an empty grid.
                PRI_oGrid.DataRows.Clear();
                PRI_oTagList.Clear();
                PRI_oAccounts.Clear();

                ResetAllTextBoxes();
                ClearSummary();

                if (PRI_oFilter.Count == 0 ||
                    PRI_sIBID == null)
                {
                    return;
                }

                List<string> oKeys_Filter;

                // Which store query runs depends on whether the main frame allows hiding inactive
                // accounts. Both use the same filter and keyword list.
                if (AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                {
                    // Pass the Filter and Keyword List
                    AppMain.PUB_oAccountStore.FilterDataActive(PRI_oFilter, out oKeys_Filter, PRI_oFilterKw);
                }
                else
                {
                    // Pass the Filter and Keyword List
                    AppMain.PUB_oAccountStore.FilterData(PRI_oFilter, out oKeys_Filter, PRI_oFilterKw);
                }

                for (int i = 0; i < oKeys_Filter.Count; i++)
                {
                    AddNewAccount(oKeys_Filter[i]);
                }


                // A saved account key is selected, scrolled into view and made the first visible
                // row, and only then cleared. If the key is not among the new rows it is kept for
                // a later populate. With no saved key, the selection is cleared.
                if (PRI_sSvAccKey != null)
                {
                    if (PRI_oTagList.ContainsKey(PRI_sSvAccKey))
                    {
                        DataRow oSelRow = PRI_oTagList[PRI_sSvAccKey];

                        if (oSelRow != null)
                        {
                            PRI_sSvAccKey = null;
                            PRI_oGrid.CurrentRow = oSelRow;
                            PRI_oGrid.SelectedRows.Clear();
                            PRI_oGrid.SelectedRows.Add(oSelRow);
                            oSelRow.BringIntoView();
                            PRI_oGrid.FirstVisibleRow = oSelRow;
                        }
                    }
                }
                else
                {
                    PRI_oGrid.SelectedRows.Clear();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the store's RMS-active keys, ignoring the filter and IB ID. The
        /// saved selection is restored in the same way as doPopulate, but there is no branch that
        /// clears the selection.
        /// </summary>
        private void doPopulateRMSActive()
        {
            try
            {
                PRI_oGrid.DataRows.Clear();
                PRI_oTagList.Clear();
                PRI_oAccounts.Clear();

                ResetAllTextBoxes();
                ClearSummary();

                string[] sKeys = AppMain.PUB_oAccountStore.GetRMSActiveKeys();
                for (int i = 0; i < sKeys.Length; i++)
                {
                    AddNewAccount(sKeys[i]);
                }

                if (PRI_sSvAccKey != null)
                {
                    if (PRI_oTagList.ContainsKey(PRI_sSvAccKey))
                    {
                        DataRow oSelRow = PRI_oTagList[PRI_sSvAccKey];

                        if (oSelRow != null)
                        {
                            PRI_sSvAccKey = null;
                            PRI_oGrid.CurrentRow = oSelRow;
                            PRI_oGrid.SelectedRows.Clear();
                            PRI_oGrid.SelectedRows.Add(oSelRow);
                            oSelRow.BringIntoView();
                            PRI_oGrid.FirstVisibleRow = oSelRow;
                        }
                    }
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void AddNewAccount(string sAccKey)
        {
            try
            {
                // Calls from another thread are marshalled to the grid's UI thread through Invoke
                // and run again there.
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new FunctionWrapSArg(AddNewAccount), sAccKey);
                    return;
                }

                if (!PRI_oGrid.IsHandleCreated)
                {
                    return;
                }

                AccountRecord oAcc;
                AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);

                // Passing record to populate datarow

                DataRow oRow = PRI_oGrid.DataRows.AddNew();
                oRow.Tag = sAccKey;

                ApplyEvents(oRow);

                PRI_oTagList.Add(sAccKey, oRow);
                PRI_oAccounts.Add(new KV(sAccKey, oAcc.Get(24)));


                // Criteria are recalculated before PopulateRow, so the row is filled with the
                // recalculated values. EndEdit then commits the row.
                if (PUB_iCalcCri > 0)
                {
                    AccCriteriaResponse.RecalculateCri(oAcc);
                }

                PopulateRow(sAccKey, oRow, oAcc, true);
                oRow.EndEdit();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        #endregion Methods
    }
}
