/*
 * Sets up the two order grids of ActualOrders, PRI_oGdWO and PRI_oGdCO: their columns, row
 * templates, cell event handlers, column titles and per-user column visibility. InitEvents drives
 * the work. It opens both grids for batch initialisation, adds missing columns, wires the template
 * cells, calls Init and AddToGrids on each grid, and then applies ChangeDefaults and
 * ApplyPrivilege before EndInit. Columns are always looked up by their original field names.
 * Titles may be changed, but the field names never are, so later lookups such as "Elaped Time
 * (Sec)" still succeed after renaming. Each method catches its own exceptions and logs them
 * through AppMain.PUB_oCommonFuns.addToLog, so one failing step stops the rest of that method
 * without reaching the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Management;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    #region Actual Orders
    public partial class ActualOrders : SavableForm, RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Private Functions

        /// <summary>
        /// Removes both the fixed header rows and the columns of the given grid. A failure is
        /// logged, not thrown, so the grid may be left partly cleared.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Builds both grids in a fixed order. Columns are added first, then the row templates and
        /// handlers, then Init and AddToGrids, then titles and privileges, and EndInit comes last.
        /// Any exception skips every remaining step, including EndInit and placing the grids in
        /// their panels.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                // Both grids stay in BeginInit until the matching EndInit calls near the end, so
                // the column and template changes below are applied as one batch.
                PRI_oGdCO.BeginInit();
                PRI_oGdWO.BeginInit();

                // UpgradeColumns runs before the existence checks below, so those checks see
                // whatever columns it leaves.
                UpgradeColumns();

                // Adds "Order Update Time" only when the grid lacks it. Running this again on a
                // grid that already has the column adds nothing.
                if (PRI_oGdWO.Columns.IndexOf("Order Update Time") == -1)
                {
                    ColumnEx oColEx = new ColumnEx("Order Update Time");
                    oColEx.Title = "Order Update Time";
                    oColEx.Width = 110;
                    // Tag 38 is given to both new "Order Update Time" columns, so each grid marks
                    // that column with the same value.
                    oColEx.Tag = 38;
                    PRI_oGdWO.Columns.Insert(15, oColEx);
                    oColEx.VisibleIndex = 15;
                }

                if (PRI_oGdCO.Columns.IndexOf("Order Update Time") == -1)
                {
                    // The CO column's position comes from "Expiry". For example, if Expiry sits at
                    // index 10, the new column is inserted at 9. The column that was at 9 then
                    // moves to 10 and Expiry to 11, which leaves one column between them.
                    int iIdx = PRI_oGdCO.Columns.IndexOf("Expiry");
                    ColumnEx oColEx = new ColumnEx("Order Update Time");
                    oColEx.Title = "Order Update Time";
                    oColEx.Width = 110;
                    oColEx.Tag = 38;
                    PRI_oGdCO.Columns.Insert(iIdx - 1, oColEx);
                    oColEx.VisibleIndex = iIdx - 1;
                }


                // The template needs replacing before its cells are enumerated, because the
                // handlers below are attached to this CustomDataRow's cells.
                PRI_oGdWO.DataRowTemplate = new CustomDataRow();
                PRI_oGdWO.DataRowTemplate.MinHeight = 17;
                PRI_oGdWO.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                // Subscribes by the original misspelled field name. ChangeDefaults later changes
                // only the title to "Elapsed Time (Sec)", so this lookup must keep the old
                // spelling.
                PRI_oGdWO.Columns["Elaped Time (Sec)"].VisibleChanged += new EventHandler(ElapsedVisibleChanged);

                // Each template cell gets vertical centring plus handlers chosen by field name.
                // The drag and drop handlers (DragOver, MouseMove) go only on "Contract Name".
                foreach (DataCell oCell in PRI_oGdWO.DataRowTemplate.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;
                    switch (oCell.FieldName)
                    {
                        case "Image":
                            {
                                oCell.AllowDrop = true;
                                oCell.Click += new EventHandler(GdImageCellClick);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                break;
                            }
                        // "Image " with a trailing space is a separate field from "Image" and gets
                        // its own click handler, GdImage2CellClick.
                        case "Image ":
                            {
                                oCell.AllowDrop = true;
                                oCell.Click += new EventHandler(GdImage2CellClick);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                break;
                            }
                        case "Contract Name":
                            {
                                oCell.AllowDrop = true;
                                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                oCell.KeyDown += new KeyEventHandler(oCell_KeyDown); ;
                                oCell.DragOver += new DragEventHandler(oCell_DragOver);
                                oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                                break;
                            }
                        // Every other field has dropping turned off but still gets mouse down,
                        // mouse up and key down handling. Only the two image fields lack MouseDown
                        // and KeyDown.
                        default:
                            {
                                oCell.AllowDrop = false;
                                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                oCell.KeyDown += new KeyEventHandler(oCell_KeyDown); ;
                                break;
                            }
                    }
                }


                // Init runs after the template and its handlers are in place. AddToGrids then
                // registers the grid once it is fully set up.
                PRI_oGdWO.Init();
                AddToGrids(PRI_oGdWO);

                PRI_oGdCO.DataRowTemplate = new CustomDataRow();
                PRI_oGdCO.DataRowTemplate.MinHeight = 17;
                PRI_oGdCO.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;


                // Same wiring as PRI_oGdWO, except this grid has no image fields, so only
                // "Contract Name" and the default case apply.
                foreach (DataCell oCell in PRI_oGdCO.DataRowTemplate.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Center;

                    switch (oCell.FieldName)
                    {
                        case "Contract Name":
                            {
                                oCell.AllowDrop = true;
                                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                oCell.KeyDown += new KeyEventHandler(oCell_KeyDown); ;
                                oCell.DragOver += new DragEventHandler(oCell_DragOver);
                                oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                                break;
                            }
                        default:
                            {
                                oCell.AllowDrop = false; 
                                oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                                oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                                oCell.KeyDown += new KeyEventHandler(oCell_KeyDown); ;
                                break;
                            }
                    }
                }


                PRI_oGdCO.Init();
                AddToGrids(PRI_oGdCO);


                // ChangeDefaults must run before ApplyPrivilege. ApplyPrivilege then renames
                // "Broker Dealer Commission" and "Total SEC Fee" again according to user type, so
                // its titles win.
                ChangeDefaults();
                ApplyPrivilege();
                // FixedHeaderRows[0] is assumed to exist here, the same header row that
                // ChangeDefaults reads as a ColumnManagerRow.
                PRI_oGdCO.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                PRI_oGdCO.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;
                PRI_oGdWO.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                PRI_oGdWO.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;

                // The grids are added to their panels before EndInit, while still in the batched
                // state.
                PRI_oPnlCOC.Controls.Add(PRI_oGdCO);
                PRI_oPnlWOC.Controls.Add(PRI_oGdWO);

                PRI_oGdCO.EndInit();
                PRI_oGdWO.EndInit();

                // Places PRI_oLblMax 4 pixels to the left of PRI_oBnSLeft. For example, with
                // PRI_oBnSLeft.Left = 300 and a label width of 50, Left becomes 246. The label
                // starts hidden.
                PRI_oLblMax.Left = PRI_oBnSLeft.Left - PRI_oLblMax.Width - 4;
                PRI_oLblMax.Visible = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Sets column visibility and titles from AppMain.PUB_oLoginDetails.sUserType, which is
        /// compared as a string. The two checks are independent, so type "3" also has "Clearing
        /// Firm" hidden, and only type "1" sees it.
        /// </summary>
        private void ApplyPrivilege()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == "3") //Broker
                {
                    // Seven fee and commission columns are hidden for user type "3": one on
                    // PRI_oGdWO and six on PRI_oGdCO.
                    SetAsHidden(PRI_oGdWO, "Exchange Fee", true);
                    SetAsHidden(PRI_oGdCO, "Exchange Fee", true);
                    SetAsHidden(PRI_oGdCO, "Local Broker Commission", true);
                    SetAsHidden(PRI_oGdCO, "Total NSCC DTC Fee", true);
                    SetAsHidden(PRI_oGdCO, "Total Commission", true);
                    SetAsHidden(PRI_oGdCO, "Total Exchange Fee for Commission", true);
                    SetAsHidden(PRI_oGdCO, "Single Ticket Commission", true);

                    // For type "3" the two titles are shortened. The else branch sets them back to
                    // their full text, so a change of user type during the session restores them.
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Broker Dealer Commission", "Commission");
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Total SEC Fee", "SEC Fee");
                }
                else
                {
                    // Passing false only clears DoNotShow. It does not make the column visible, so
                    // a column hidden earlier stays hidden until shown some other way.
                    SetAsHidden(PRI_oGdWO, "Exchange Fee", false);
                    SetAsHidden(PRI_oGdCO, "Exchange Fee", false);
                    SetAsHidden(PRI_oGdCO, "Local Broker Commission", false);
                    SetAsHidden(PRI_oGdCO, "Total NSCC DTC Fee", false);
                    SetAsHidden(PRI_oGdCO, "Total Commission", false);
                    SetAsHidden(PRI_oGdCO, "Total Exchange Fee for Commission", false);
                    SetAsHidden(PRI_oGdCO, "Single Ticket Commission", false);


                    MainFrame.ChangeColumnName(PRI_oGdCO, "Broker Dealer Commission", "Broker Dealer Commission");
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Total SEC Fee", "Total SEC Fee");
                }

                if (AppMain.PUB_oLoginDetails.sUserType == "1") //Super User
                {
                    SetAsHidden(PRI_oGdWO, "Clearing Firm", false);
                    SetAsHidden(PRI_oGdCO, "Clearing Firm", false);
                }
                else
                {
                    SetAsHidden(PRI_oGdWO, "Clearing Firm", true);
                    SetAsHidden(PRI_oGdCO, "Clearing Firm", true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Marks a column with ColumnEx.DoNotShow and also hides it when bHidden is true. If the
        /// column is missing or is not a ColumnEx, the cast or lookup fails and the empty catch
        /// ignores it, without logging.
        /// </summary>
        private void SetAsHidden(GridEx oGrid, string sField, bool bHidden)
        {
            try
            {
                ColumnEx oCalCol = oGrid.Columns[sField] as ColumnEx;
                oCalCol.DoNotShow = bHidden;
                if (bHidden)
                {
                    oCalCol.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames titles, removes unwanted columns and styles the header rows of both grids.
        /// Titles are either set directly or set through MainFrame.ChangeColumnName, which returns
        /// a bool that some steps use.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                PRI_oGdWO.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdWO.Columns["Filled"].Title = "Qty Filled";
                PRI_oGdWO.Columns["Working"].Title = "Qty Working";
                PRI_oGdWO.Columns["Expiry"].Title = "Expiration Month";

                // When the rename succeeds, the title carries the StringTable.TIMEZONE suffix. The
                // plain text and the suffix are also stored separately in BaseText and
                // AdditionalText. The column is still found as "Order Update Time", because only
                // the title changed.
                if (MainFrame.ChangeColumnName(PRI_oGdWO, "Order Update Time", "Update Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdWO.Columns["Order Update Time"] as ColumnEx;
                    oColEx.BaseText = "Update Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;
                }

                MainFrame.ChangeColumnName(PRI_oGdWO, "Order Duration", "Duration");

                PRI_oGdCO.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdCO.Columns["Expiry"].Title = "Expiration Month";
                PRI_oGdCO.Columns["Qty"].Title = "Qty To Fill";
                PRI_oGdCO.Columns["Rejection Reason"].Title = "Remarks";

                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Order Update Time", "Update Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdCO.Columns["Order Update Time"] as ColumnEx;
                    oColEx.BaseText = "Update Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;
                }

                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Duration", "Duration");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Sequence Number", "Original Sequence Number");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Sequence Number", "Original Sequence Number");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Local Broker Commission", "Additional Commission");

                // Whether "Good Till Date" is removed depends only on PRI_oGdWO. The same column
                // is then removed from PRI_oGdCO without checking that it exists there.
                if (PRI_oGdWO.Columns.IndexOf("Good Till Date") != -1)
                {
                    PRI_oGdWO.RemoveColumn("Good Till Date");
                    PRI_oGdCO.RemoveColumn("Good Till Date");
                }

                // These two columns are removed from PRI_oGdCO with no existence check.
                PRI_oGdCO.RemoveColumn("Order Size Open");
                PRI_oGdCO.RemoveColumn("Qty Open");

                // Like "Good Till Date", the check looks only at PRI_oGdWO but removes the column
                // from both grids.
                if (PRI_oGdWO.Columns.IndexOf("Order Create Time") != -1)
                {
                    PRI_oGdWO.RemoveColumn("Order Create Time");
                    PRI_oGdCO.RemoveColumn("Order Create Time");
                }

                MainFrame.ChangeColumnName(PRI_oGdWO, "Elaped Time (Sec)", "Elapsed Time (Sec)");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Elaped Time (Sec)", "Elapsed Time (Sec)");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Trading Venue", "Routing Instructions");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Trading Venue", "Routing Instructions");

                // The new title gives the unit as µs, while the field name keeps "(Sec)".
                MainFrame.ChangeColumnName(PRI_oGdWO, "Transit Time (Sec)", "Welteno Platform Transit Time (µs)");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Transit Time (Sec)", "Welteno Platform Transit Time (µs)");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Release Time", "Release At Time");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Release Time", "Release At Time");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Order Tag", "User Tag");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Tag", "User Tag");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Market At Time", "Convert to Market At Time");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Market At Time", "Convert to Market At Time");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Market After", "Convert to Market After");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Market After", "Convert to Market After");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Market When Trade Touched", "Convert to Market When Limit is Touched");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Market When Trade Touched", "Convert to Market When Limit is Touched");

                MainFrame.ChangeColumnName(PRI_oGdWO, "Stop Price", "Stop/Trigger Price");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Stop Price", "Stop/Trigger Price");

                // "Create Time" and "Last Fill Time" follow the same pattern as "Order Update
                // Time". BaseText and AdditionalText are set only when ChangeColumnName reports
                // success.
                if (MainFrame.ChangeColumnName(PRI_oGdWO, "Create Time", "Create Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdWO.Columns["Create Time"] as ColumnEx;
                    oColEx.BaseText = "Create Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;

                }

                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Create Time", "Create Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdCO.Columns["Create Time"] as ColumnEx;
                    oColEx.BaseText = "Create Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;
                }


                if (MainFrame.ChangeColumnName(PRI_oGdWO, "Last Fill Time", "Last Fill Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdWO.Columns["Last Fill Time"] as ColumnEx;
                    oColEx.BaseText = "Last Fill Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;
                }

                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Last Fill Time", "Last Fill Time" + StringTable.TIMEZONE))
                {
                    ColumnEx oColEx = PRI_oGdCO.Columns["Last Fill Time"] as ColumnEx;
                    oColEx.BaseText = "Last Fill Time";
                    oColEx.AdditionalText = StringTable.TIMEZONE;
                }

                // A CompareDecimal comparer is assigned only if "Order Number" has none, so a
                // comparer that is already set is kept.
                if (PRI_oGdCO.Columns["Order Number"].DataComparer == null)
                    PRI_oGdCO.Columns["Order Number"].DataComparer = new CompareDecimal();

                // The header row is raised to 30 only when PRI_bIsSvSDataExists is false.
                // Otherwise the existing height is left as it is.
                ColumnManagerRow oColHdr = PRI_oGdWO.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists)
                {
                    oColHdr.Height = 30;
                }

                // Header cells are bottom-aligned and centred. Together with the 30-pixel height,
                // this style is repeated for PRI_oGdCO below.
                foreach (ColumnManagerCell oCell in oColHdr.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }


                oColHdr = PRI_oGdCO.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists)
                {
                    oColHdr.Height = 30;
                }

                foreach (ColumnManagerCell oCell in oColHdr.Cells)
                {
                    oCell.VerticalAlignment = VerticalAlignment.Bottom;
                    oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion
    }

    #endregion
}
