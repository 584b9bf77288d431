/*
 * Sets up two order grids, PRI_oGdWO and PRI_oGdCO, and places them in their panels. InitEvents is
 * the entry point: it opens an init block on both grids, adds any missing columns, builds each
 * grid's row template with per-cell mouse, key and drag handlers, and initializes both grids. It
 * then calls ChangeDefaults to retitle, remove and align columns, and ApplyPrivilege to hide or
 * rename columns based on the login's user type. Columns are looked up by field name throughout,
 * so a retitled column can still be found later under its original key. Each method catches and
 * logs its own exceptions, so a failure stops only the rest of that method.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.ose;
using System.Data.OleDb;
using System.Management;

using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using Xceed.Grid.Printing;
using Xceed.Grid.Editors;
using System.Drawing;

namespace com.welteno.gallero
{
    public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Private Methods

        /// <summary>
        /// Clears the fixed header rows before the columns. Any exception is logged rather than
        /// passed back to the caller.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Both grids stay inside BeginInit/EndInit while columns, templates and handlers change,
        /// and are added to their panels only at the end. ChangeDefaults runs before
        /// ApplyPrivilege, so the privilege titles are applied last.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                PRI_oGdCO.BeginInit();
                PRI_oGdWO.BeginInit();

                UpgradeColumns();

                // Adds "Order Update Time" only when UpgradeColumns has not already supplied it,
                // so running this again never creates a duplicate. The insert position and
                // VisibleIndex are both 15, which places it at the same spot in storage and on
                // screen.
                if (PRI_oGdWO.Columns.IndexOf("Order Update Time") == -1)
                {
                    ColumnEx oClm = new ColumnEx("Order Update Time");
                    oClm.Title = "Order Update Time";
                    oClm.Width = 110;
                    oClm.Tag = 38;
                    PRI_oGdWO.Columns.Insert(15, oClm);
                    oClm.VisibleIndex = 15;
                }
                // A fresh CustomDataRow template replaces the grid's default one. Every handler
                // below is attached to this template's cells rather than to individual rows.
                PRI_oGdWO.DataRowTemplate = new CustomDataRow();
                PRI_oGdWO.DataRowTemplate.MinHeight = 16;
                PRI_oGdWO.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                foreach (Xceed.Grid.DataCell oCell in PRI_oGdWO.DataRowTemplate.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        // The "Image" cell exists only in this grid's switch. It handles Click and
                        // MouseUp but gets no MouseDown, KeyDown or drag handlers.
                        case "Image":
                            oCell.AllowDrop = false;
                            oCell.Click += new System.EventHandler(GdImageCellClick);
                            oCell.MouseUp += oCell_MouseUp;
                            break;
                        // "Contract Name" is the only cell that accepts drops. It also gets
                        // DragOver and MouseMove on top of the mouse and key handlers every other
                        // cell receives.
                        case "Contract Name":
                            oCell.AllowDrop = true;
                            oCell.MouseDown += oCell_MouseDown;
                            oCell.MouseUp += oCell_MouseUp;
                            oCell.KeyDown += oCell_KeyDown;
                            oCell.DragOver += oCell_DragOver;
                            oCell.MouseMove += oCell_MouseMove;
                            break;
                        default:
                            oCell.AllowDrop = false;
                            oCell.MouseDown += oCell_MouseDown;
                            oCell.MouseUp += oCell_MouseUp;
                            oCell.KeyDown += oCell_KeyDown;
                            break;
                    }
                }
                PRI_oGdWO.Init();
                AddToGrids(PRI_oGdWO);

                // Same template setup as PRI_oGdWO but with no "Image" case, so any image cell
                // here falls to the default branch.
                PRI_oGdCO.DataRowTemplate = new CustomDataRow();
                PRI_oGdCO.DataRowTemplate.MinHeight = 16;
                PRI_oGdCO.DataRowTemplate.VerticalAlignment = VerticalAlignment.Center;
                foreach (Xceed.Grid.DataCell oCell in PRI_oGdCO.DataRowTemplate.Cells)
                {
                    switch (oCell.FieldName)
                    {
                        case "Contract Name":
                            oCell.AllowDrop = true;
                            oCell.MouseDown += oCell_MouseDown;
                            oCell.MouseUp += oCell_MouseUp;
                            oCell.KeyDown += oCell_KeyDown;
                            oCell.DragOver += oCell_DragOver;
                            oCell.MouseMove += oCell_MouseMove;
                            break;
                        default:
                            oCell.AllowDrop = false;
                            oCell.MouseDown += oCell_MouseDown;
                            oCell.MouseUp += oCell_MouseUp;
                            oCell.KeyDown += oCell_KeyDown;
                            break;
                    }
                }
                PRI_oGdCO.Init();
                AddToGrids(PRI_oGdCO);

                // ApplyPrivilege runs after ChangeDefaults, so its titles for "Broker Dealer
                // Commission" and "Total SEC Fee" are the ones left on screen.
                ChangeDefaults();
                ApplyPrivilege();
                PRI_oPnlCOC.Controls.Add(PRI_oGdCO);
                PRI_oPnlWOC.Controls.Add(PRI_oGdWO);
                PRI_oGdCO.EndInit();
                PRI_oGdWO.EndInit();
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Two independent checks on sUserType. "3" hides the fee and commission columns and
        /// shortens two titles; any other value shows them and restores the long titles. "1" hides
        /// "Clearing Firm" in both grids. For example, user type "2" passes both else branches and
        /// sees every column.
        /// </summary>
        private void ApplyPrivilege()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == "3")
                {
                    this.SetAsHidden(PRI_oGdWO, "Exchange Fee", true);
                    this.SetAsHidden(PRI_oGdCO, "Exchange Fee", true);
                    // Found by field name even though ChangeDefaults has already retitled it
                    // "Additional Commission".
                    this.SetAsHidden(PRI_oGdCO, "Local Broker Commission", true);
                    this.SetAsHidden(PRI_oGdCO, "Total NSCC DTC Fee", true);
                    this.SetAsHidden(PRI_oGdCO, "Total Commission", true);
                    this.SetAsHidden(PRI_oGdCO, "Total Exchange Fee for Commission", true);
                    this.SetAsHidden(PRI_oGdCO, "Single Ticket Commission", true);
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Broker Dealer Commission", "Commission");
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Total SEC Fee", "SEC Fee");
                }
                else
                {
                    // Unhiding only clears DoNotShow (see SetAsHidden), so these columns are
                    // allowed to show again but are not made visible here.
                    this.SetAsHidden(PRI_oGdWO, "Exchange Fee", false);
                    this.SetAsHidden(PRI_oGdCO, "Exchange Fee", false);
                    this.SetAsHidden(PRI_oGdCO, "Local Broker Commission", false);
                    this.SetAsHidden(PRI_oGdCO, "Total NSCC DTC Fee", false);
                    this.SetAsHidden(PRI_oGdCO, "Total Commission", false);
                    this.SetAsHidden(PRI_oGdCO, "Total Exchange Fee for Commission", false);
                    this.SetAsHidden(PRI_oGdCO, "Single Ticket Commission", false);
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Broker Dealer Commission", "Broker Dealer Commission");
                    MainFrame.ChangeColumnName(PRI_oGdCO, "Total SEC Fee", "Total SEC Fee");
                }
                if (AppMain.PUB_oLoginDetails.sUserType == "1")
                {
                    this.SetAsHidden(PRI_oGdWO, "Clearing Firm", true);
                    this.SetAsHidden(PRI_oGdCO, "Clearing Firm", true);
                }
                else
                {
                    this.SetAsHidden(PRI_oGdWO, "Clearing Firm", false);
                    this.SetAsHidden(PRI_oGdCO, "Clearing Firm", false);
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        /// <summary>
        /// Sets DoNotShow to bHidden, and sets Visible to false only when hiding. Showing a column
        /// leaves Visible unchanged. If the field is not found or the column is not a ColumnEx, the
        /// resulting exception is swallowed, so missing columns are silently skipped.
        /// </summary>
        private void SetAsHidden(GridEx oGrid, string sField, bool bHidden)
        {
            try
            {
                ColumnEx oCol = oGrid.Columns[sField] as ColumnEx;
                oCol.DoNotShow = bHidden;
                if (bHidden)
                {
                    oCol.Visible = false;
                }
            }
            catch { }//col doesnt exist
        }        

        /// <summary>
        /// Plain title changes use the column indexer directly. Any exception from here on is
        /// logged and skips every later step in this method, including the header-row layout at the
        /// end.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                PRI_oGdWO.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdWO.Columns["Filled"].Title = "Qty Filled";
                PRI_oGdWO.Columns["Working"].Title = "Qty Working";
                PRI_oGdWO.Columns["Expiry"].Title = "Expiration Month";

                PRI_oGdCO.Columns["Contract Name"].Title = "Symbol";
                PRI_oGdCO.Columns["Expiry"].Title = "Expiration Month";
                PRI_oGdCO.Columns["Qty"].Title = "Qty To Fill";

                PRI_oGdCO.Columns["Rejection Reason"].Title = "Remarks";

                // Only when the rename succeeds is the title also stored in two parts: BaseText
                // "Update Time" and AdditionalText StringTable.TIMEZONE, whose sum equals the new
                // title. The column is still found under its original key "Order Update Time".
                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Order Update Time", "Update Time" + StringTable.TIMEZONE))//Change Order Update Time to Update Time with time zone
                {
                    ColumnEx oCol = PRI_oGdCO.Columns["Order Update Time"] as ColumnEx;
                    oCol.BaseText = "Update Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }
                MainFrame.ChangeColumnName(PRI_oGdCO, "Order Duration", "Duration");//Change Order Duration to Duration

                MainFrame.ChangeColumnName(PRI_oGdCO, "Sequence Number", "Original Sequence Number");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Sequence Number", "Original Sequence Number");//Change Sequence Number to Original Sequence Number

                MainFrame.ChangeColumnName(PRI_oGdCO, "Local Broker Commission", "Additional Commission");

                // Only PRI_oGdWO is checked for this column, but it is removed from both grids.
                if (PRI_oGdWO.Columns.IndexOf("Good Till Date") != -1)
                {
                    PRI_oGdWO.RemoveColumn("Good Till Date");
                    PRI_oGdCO.RemoveColumn("Good Till Date");
                }

                // These two columns are removed from PRI_oGdCO without first checking that they
                // exist.
                PRI_oGdCO.RemoveColumn("Order Size Open");
                PRI_oGdCO.RemoveColumn("Qty Open");

                // As with "Good Till Date", the presence check is on PRI_oGdWO only, and removal
                // applies to both grids.
                if (PRI_oGdWO.Columns.IndexOf("Order Create Time") != -1)
                {
                    PRI_oGdWO.RemoveColumn("Order Create Time");
                    PRI_oGdCO.RemoveColumn("Order Create Time");
                }

                MainFrame.ChangeColumnName(PRI_oGdWO, "Elaped Time (Sec)", "Elapsed Time (Sec)");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Elaped Time (Sec)", "Elapsed Time (Sec)");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Trading Venue", "Routing Instructions");
                MainFrame.ChangeColumnName(PRI_oGdCO, "Trading Venue", "Routing Instructions");
                MainFrame.ChangeColumnName(PRI_oGdWO, "Transit Time (Sec)", "Welteno Platform Transit Time (µs)");//Change Transit Time (Sec) to Welteno Platform Transit Time (µs)
                MainFrame.ChangeColumnName(PRI_oGdCO, "Transit Time (Sec)", "Welteno Platform Transit Time (µs)");//Change Transit Time (Sec) to Welteno Platform Transit Time (µs)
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
                // Each time-based column follows the same pattern: rename to base text plus
                // StringTable.TIMEZONE, then, if that succeeded, record the two parts separately
                // on the ColumnEx.
                if (MainFrame.ChangeColumnName(PRI_oGdWO, "Create Time", "Create Time" + StringTable.TIMEZONE))//Change Create Time to Create Time with time zone
                {
                    ColumnEx oCol = PRI_oGdWO.Columns["Create Time"] as ColumnEx;
                    oCol.BaseText = "Create Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }
                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Create Time", "Create Time" + StringTable.TIMEZONE))//Change Create Time to Create Time with time zone
                {
                    ColumnEx oCol = PRI_oGdCO.Columns["Create Time"] as ColumnEx;
                    oCol.BaseText = "Create Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }
                if (MainFrame.ChangeColumnName(PRI_oGdWO, "Last Fill Time", "Last Fill Time" + StringTable.TIMEZONE))//Change Last Fill Time to Last Fill Time with time zone
                {
                    ColumnEx oCol = PRI_oGdWO.Columns["Last Fill Time"] as ColumnEx;
                    oCol.BaseText = "Last Fill Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }
                if (MainFrame.ChangeColumnName(PRI_oGdCO, "Last Fill Time", "Last Fill Time" + StringTable.TIMEZONE))//Change Last Fill Time to Last Fill Time with time zone
                {
                    ColumnEx oCol = PRI_oGdCO.Columns["Last Fill Time"] as ColumnEx;
                    oCol.BaseText = "Last Fill Time";
                    oCol.AdditionalText = StringTable.TIMEZONE;
                }

                // Assumes the first fixed header row is a ColumnManagerRow. The height is forced
                // to 30 only when PRI_bIsSvSDataExists is false; otherwise the existing height is
                // kept.
                ColumnManagerRow oCmr = PRI_oGdWO.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists) oCmr.Height = 30;
                // Header captions are aligned bottom-center in both grids.
                foreach (ColumnManagerCell oCmc in oCmr.Cells)
                {
                    oCmc.VerticalAlignment = VerticalAlignment.Bottom;
                    oCmc.HorizontalAlignment = HorizontalAlignment.Center;
                }
                oCmr = PRI_oGdCO.FixedHeaderRows[0] as ColumnManagerRow;
                if (!PRI_bIsSvSDataExists) oCmr.Height = 30;
                foreach (ColumnManagerCell oCmc in oCmr.Cells)
                {
                    oCmc.VerticalAlignment = VerticalAlignment.Bottom;
                    oCmc.HorizontalAlignment = HorizontalAlignment.Center;
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }
        #endregion
    }
}
