/*
 * Brings the two order grids PRI_oGdWO and PRI_oGdCO up to the full set of columns that the rest
 * of the form expects. Each add or insert block looks up one marker column name with IndexOf and,
 * only when it is missing, builds one or more ColumnEx objects with a width, an integer Tag,
 * visibility flags and sometimes a centred alignment and a sort comparer. It then appends them or
 * inserts them beside an anchor column. The steps run in a fixed order because later inserts
 * anchor on columns that earlier blocks add, such as "Release Time" and "Reserved Margin". A few
 * columns are removed by name or by Tag. Any exception clears both grids and rebuilds them through
 * InitGrid.
 */
using com.prideren.omne.ose;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Linq;
using Xceed.DockingWindows;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, com.welteno.gallero.IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {

        ///To keep the schema.xml backwards compatible with older display layouts,
        ///the new columns are added at run time instead of design time.
        ///Only the new columns are added but not reordered.

        private void UpgradeColumns()
        {
            // One try wraps the whole upgrade. If any step throws, the outer catch does not leave
            // a grid with only some groups added. It wipes both grids and rebuilds them from
            // InitGrid instead.
            try
            {
                // A single variable is reused for every new column. Each block assigns a fresh
                // ColumnEx before setting its properties, so nothing carries over from the
                // previous column. The final loop reuses the same variable for its scan.
                ColumnEx col;

                // Only "Trigger Exchange" is tested. When it is absent, all four trigger columns
                // are appended as a group. A layout that has "Trigger Exchange" but lacks one of
                // the other three is left unchanged.
                if (PRI_oGdWO.Columns.IndexOf("Trigger Exchange") == -1)
                {
                    col = new ColumnEx("Trigger Exchange");
                    // Both Visible and DefaultVisibility are set to false. The new column
                    // therefore starts hidden and is also flagged hidden by default, so the user
                    // must show it by choice. Most blocks below repeat this same pair.
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    // Tag carries an integer code that is set for every added column. The final
                    // loop reads Tag back with an "is int" test, so any change here must keep it a
                    // boxed int rather than another type.
                    col.Tag = 88;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Trigger Symbol");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = 87;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Trigger Condition");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = 89;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Compare Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    // "Compare Field" gets Tag -1. "Description", "Trail By Field", "Limit Price
                    // Field", "Stop Price Field", "Account Name" and "Product" get the same value
                    // below, so -1 does not identify a single column.
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Add(col);
                }

                // The completed-orders grid is checked on its own rather than together with
                // PRI_oGdWO. A saved layout where one grid already has the trigger columns and the
                // other does not ends with both grids holding them exactly once.
                if (PRI_oGdCO.Columns.IndexOf("Trigger Exchange") == -1)
                {

                    col = new ColumnEx("Trigger Exchange");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = 88;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Trigger Symbol");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = 87;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Trigger Condition");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = 89;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Compare Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Add(col);
                }

                // This group adds "Application", "Version" and "Origin" with explicit widths of
                // 120, 62 and 150. The trigger group above leaves Width at whatever ColumnEx gives
                // by default.
                if (PRI_oGdWO.Columns.IndexOf("Application") == -1)
                {
                    col = new ColumnEx("Application");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = 95;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 96;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Origin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 150;
                    col.Tag = 97;
                    PRI_oGdWO.Columns.Add(col);
                }

                // This is the same three-column group for PRI_oGdCO, with the same widths and Tags
                // so that both grids describe these fields identically.
                if (PRI_oGdCO.Columns.IndexOf("Application") == -1)
                {
                    col = new ColumnEx("Application");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = 95;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 96;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Origin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 150;
                    col.Tag = 97;
                    PRI_oGdCO.Columns.Add(col);
                }

                // "Release Time" must be in place before the "Cancel After" blocks further down
                // run. Those blocks insert directly after it by looking up its index.
                if (PRI_oGdWO.Columns.IndexOf("Release Time") == -1)
                {
                    col = new ColumnEx("Release Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 100;
                    PRI_oGdWO.Columns.Add(col);
                }

                // This is the same for PRI_oGdCO. Here too, the later "Cancel After" insert for
                // this grid anchors on the column added here.
                if (PRI_oGdCO.Columns.IndexOf("Release Time") == -1)
                {
                    col = new ColumnEx("Release Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 100;
                    PRI_oGdCO.Columns.Add(col);
                }

                // "Originator User Id" is the marker for five columns: user id, application,
                // version, "Library" and "Library Version". All five are appended hidden with Tags
                // 101 to 105 when the marker is missing.
                if (PRI_oGdWO.Columns.IndexOf("Originator User Id") == -1)
                {

                    col = new ColumnEx("Originator User Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 101;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Originator Application");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = 102;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Originator Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 103;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Library");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 84;
                    col.Tag = 104;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Library Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 105;
                    PRI_oGdWO.Columns.Add(col);

                }

                // The five originator columns are added to PRI_oGdCO under the same marker rule,
                // with identical widths and Tags.
                if (PRI_oGdCO.Columns.IndexOf("Originator User Id") == -1)
                {
                    col = new ColumnEx("Originator User Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 101;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Originator Application");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = 102;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Originator Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 103;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Library");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 84;
                    col.Tag = 104;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Library Version");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 105;
                    PRI_oGdCO.Columns.Add(col);

                }


                // iIdx receives the anchor position for every insert block below. Each block
                // reassigns it with a fresh IndexOf just before use, because earlier inserts shift
                // the positions of later columns.
                int iIdx;

                // Unlike the hidden groups above, "Max Show Qty" is placed next to a quantity
                // column rather than appended at the end. It is also left with ColumnEx's default
                // visibility, because Visible is never set.
                if (PRI_oGdWO.Columns.IndexOf("Max Show Qty") == -1)
                {
                    // The anchor falls back from "Qty To Fill" to "Lots". For example, if "Qty To
                    // Fill" is missing and "Lots" sits at index 9, iIdx is 9 and the new column
                    // goes to index 10. If both are missing, iIdx stays -1 and the column goes to
                    // index 0.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Qty To Fill");

                    if (iIdx == -1)
                    {
                        iIdx = PRI_oGdWO.Columns.IndexOf("Lots");
                    }

                    col = new ColumnEx("Max Show Qty");
                    col.Width = 54;
                    col.Tag = 108;
                    // CompareDecimal is assigned as the column's DataComparer, which the grid uses
                    // to order values in this column as decimals when sorting.
                    col.DataComparer = new CompareDecimal();
                    // Insert fixes the column's place in the collection, and VisibleIndex fixes
                    // where it is drawn. Both are set to iIdx + 1 so the new column appears
                    // immediately right of its anchor, not only after it in the collection.
                    PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                if (PRI_oGdCO.Columns.IndexOf("Max Show Qty") == -1)
                {
                    // PRI_oGdCO anchors only on "Qty", with no fallback. If "Qty" is absent, iIdx
                    // is -1 and "Max Show Qty" is inserted at position 0.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Qty");
                    col = new ColumnEx("Max Show Qty");
                    col.Width = 54;
                    col.Tag = 108;
                    col.DataComparer = new CompareDecimal();
                    PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }


                if (PRI_oGdWO.Columns.IndexOf("Cancel After") == -1)
                {
                    // The anchor "Release Time" is guaranteed to exist here because the earlier
                    // block added it whenever it was missing. For example, if "Release Time" is at
                    // index 30, "Cancel After" goes in at 31.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Release Time");
                    col = new ColumnEx("Cancel After");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 113;
                    PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;

                }

                if (PRI_oGdCO.Columns.IndexOf("Cancel After") == -1)
                {
                    // The same anchor applies for PRI_oGdCO. Here "Cancel After" keeps Visible and
                    // DefaultVisibility false even though it is inserted mid-grid.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Release Time");
                    col = new ColumnEx("Cancel After");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 113;
                    PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }


                // "Transit Time (Sec)" is the marker, but four columns depend on it. "Create Time"
                // and "Elaped Time (Sec)" come first, then "Transit Time (Sec)" and "Exchange
                // Fee".
                if (PRI_oGdWO.Columns.IndexOf("Transit Time (Sec)") == -1)
                {
                    // The inner try isolates the first two adds. If adding "Create Time" or
                    // "Elaped Time (Sec)" throws, the empty catch swallows it and execution
                    // continues with "Transit Time (Sec)", so the outer rebuild is not triggered
                    // by these two columns.
                    try
                    {
                        // "Create Time" is added without touching Visible, so it keeps ColumnEx's
                        // default visibility. It gets CompareDate so the grid sorts it as dates
                        // rather than as text.
                        col = new ColumnEx("Create Time");
                        col.Width = 110;
                        col.Tag = 107;
                        col.DataComparer = new CompareDate();
                        PRI_oGdWO.Columns.Add(col);

                        col = new ColumnEx("Elaped Time (Sec)");
                        ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        col.Visible = false;
                        col.DefaultVisibility = false;
                        col.Width = 62;
                        col.Tag = 106;
                        col.DataComparer = new CompareDecimalPNL();
                        PRI_oGdWO.Columns.Add(col);
                    }
                    catch (Exception)
                    {

                    }

                    // "Transit Time (Sec)" is added outside the inner try. A failure here goes to
                    // the outer catch, which rebuilds both grids.
                    col = new ColumnEx("Transit Time (Sec)");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 115;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdWO.Columns.Add(col);

                    // "Exchange Fee" gets the same centred alignment and CompareDecimalPNL
                    // comparer as the time columns, with a narrower width of 62.
                    col = new ColumnEx("Exchange Fee");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 116;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Transit Time (Sec)") == -1)
                {
                    // The PRI_oGdCO copy uses the same inner try. A failure on "Create Time" or
                    // "Elaped Time (Sec)" is ignored and the remaining two columns are still
                    // appended.
                    try
                    {
                        col = new ColumnEx("Create Time");
                        col.Width = 110;
                        col.Tag = 107;
                        col.DataComparer = new CompareDate();
                        PRI_oGdCO.Columns.Add(col);

                        col = new ColumnEx("Elaped Time (Sec)");
                        ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        col.Visible = false;
                        col.DefaultVisibility = false;
                        col.Width = 62;
                        col.Tag = 106;
                        col.DataComparer = new CompareDecimalPNL();
                        PRI_oGdCO.Columns.Add(col);
                    }
                    catch (Exception)
                    {
                    }

                    // The Tags 115 and 116 match the PRI_oGdWO copy, so both grids map these
                    // columns to the same codes.
                    col = new ColumnEx("Transit Time (Sec)");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 115;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Exchange Fee");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 62;
                    col.Tag = 116;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);
                }

                // "Trading Venue" is a single hidden column, width 144, appended to PRI_oGdWO.
                if (PRI_oGdWO.Columns.IndexOf("Trading Venue") == -1)
                {
                    col = new ColumnEx("Trading Venue");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 144;
                    col.Tag = 109;
                    PRI_oGdWO.Columns.Add(col);
                }


                // "Trading Venue" is appended to PRI_oGdCO with the same width and Tag.
                if (PRI_oGdCO.Columns.IndexOf("Trading Venue") == -1)
                {
                    col = new ColumnEx("Trading Venue");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 144;
                    col.Tag = 109;
                    PRI_oGdCO.Columns.Add(col);
                }

                // PRI_oGdCO is handled before PRI_oGdWO here. This order has no effect because
                // each grid's block looks only at its own columns.
                if (PRI_oGdCO.Columns.IndexOf("Current Sequence Number") == -1)
                {
                    // "Current Sequence Number" is placed just after "Sequence Number". For
                    // example, anchor at 2 puts the new column at 3. A missing anchor gives -1,
                    // which puts it at 0.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Sequence Number");

                    // This column sets neither Visible nor DefaultVisibility, so it keeps the
                    // ColumnEx default. It sorts through CompareDecimal.
                    col = new ColumnEx("Current Sequence Number");
                    col.Width = 100;
                    col.Tag = 117;
                    col.DataComparer = new CompareDecimal();
                    PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                if (PRI_oGdWO.Columns.IndexOf("Current Sequence Number") == -1)
                {
                    // The same anchor rule applies to PRI_oGdWO, with iIdx recomputed from this
                    // grid's own collection.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Sequence Number");

                    col = new ColumnEx("Current Sequence Number");
                    col.Width = 100;
                    col.Tag = 117;
                    col.DataComparer = new CompareDecimal();
                    PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;

                }

                // The five commission and fee columns are added to PRI_oGdCO only. Each is hidden,
                // centred, and sorted with CompareDecimalPNL, with Tags 118 to 122.
                if (PRI_oGdCO.Columns.IndexOf("Broker Dealer Commission") == -1)
                {

                    col = new ColumnEx("Broker Dealer Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 118;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Local Broker Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 119;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Total SEC Fee");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 70;
                    col.Tag = 120;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Total NSCC DTC Fee");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 70;
                    col.Tag = 121;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Total Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 70;
                    col.Tag = 122;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);
                }

                //Commission columns belong to the completed orders grid only
                if (PRI_oGdWO.Columns.IndexOf("Broker Dealer Commission") != -1)
                {
                    // The five names are removed together. Only "Broker Dealer Commission" is
                    // tested before the block, so the other four names are passed to RemoveColumn
                    // whenever that first one is present.
                    PRI_oGdWO.RemoveColumn("Broker Dealer Commission");
                    PRI_oGdWO.RemoveColumn("Local Broker Commission");
                    PRI_oGdWO.RemoveColumn("Total SEC Fee");
                    PRI_oGdWO.RemoveColumn("Total NSCC DTC Fee");
                    PRI_oGdWO.RemoveColumn("Total Commission");
                }

                // "Total Fill Size for Commission" is the marker for three more PRI_oGdCO-only
                // numeric columns, with Tags 123, 124 and 125. No PRI_oGdWO counterpart follows.
                if (PRI_oGdCO.Columns.IndexOf("Total Fill Size for Commission") == -1)
                {

                    col = new ColumnEx("Total Fill Size for Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 90;
                    col.Tag = 123;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Avg Fill Price for Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 90;
                    col.Tag = 124;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Total Exchange Fee for Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 125;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);
                }

                // "Single Ticket Commission" has its own marker. A PRI_oGdCO layout that already
                // holds the three columns above but not this one still receives it.
                if (PRI_oGdCO.Columns.IndexOf("Single Ticket Commission") == -1)
                {
                    col = new ColumnEx("Single Ticket Commission");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 90;
                    col.Tag = 127;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);
                }

                // "Clearing Firm" is one of the few added columns set Visible and
                // DefaultVisibility true, so it appears immediately in existing layouts.
                if (PRI_oGdWO.Columns.IndexOf("Clearing Firm") == -1)
                {
                    col = new ColumnEx("Clearing Firm");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 129;
                    PRI_oGdWO.Columns.Add(col);
                }


                // The same visible "Clearing Firm" column is added to PRI_oGdCO.
                if (PRI_oGdCO.Columns.IndexOf("Clearing Firm") == -1)
                {
                    col = new ColumnEx("Clearing Firm");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 129;
                    PRI_oGdCO.Columns.Add(col);
                }

                // Removal of "Latency" runs on every call, for both grids, without a prior IndexOf
                // check like the add blocks use.
                PRI_oGdCO.RemoveColumn("Latency");
                PRI_oGdWO.RemoveColumn("Latency");

                // "Liquidity Indicator" and "Executing Venue" are appended as a visible pair,
                // width 144 each, under the marker "Liquidity Indicator".
                if (PRI_oGdWO.Columns.IndexOf("Liquidity Indicator") == -1)
                {
                    col = new ColumnEx("Liquidity Indicator");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 111;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Executing Venue");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 131;
                    PRI_oGdWO.Columns.Add(col);
                }

                // The same visible pair is added to PRI_oGdCO.
                if (PRI_oGdCO.Columns.IndexOf("Liquidity Indicator") == -1)
                {
                    col = new ColumnEx("Liquidity Indicator");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 111;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Executing Venue");
                    col.Visible = true;
                    col.DefaultVisibility = true;
                    col.Width = 144;
                    col.Tag = 131;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Description") == -1)
                {
                    // Unlike the other anchored inserts, "Description" goes at iIdx itself, so it
                    // lands before "Exchange". For example, "Exchange" at 4 puts "Description" at
                    // 4 and pushes "Exchange" to 5.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Exchange");

                    col = new ColumnEx("Description");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Insert(iIdx, col);
                    // VisibleIndex is set to iIdx, not iIdx + 1, matching the insert position so
                    // the column is drawn left of "Exchange".
                    col.VisibleIndex = iIdx;
                }


                if (PRI_oGdCO.Columns.IndexOf("Description") == -1)
                {
                    // The same before-anchor placement applies for PRI_oGdCO, looked up in its own
                    // collection.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Exchange");

                    col = new ColumnEx("Description");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 120;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Insert(iIdx, col);
                    col.VisibleIndex = iIdx;
                }

                if (PRI_oGdWO.Columns.IndexOf("Trail By Field") == -1)
                {
                    // "Trail By Field" carries Tag -1 and no comparer. The companion "Trail By
                    // Ticks" gets Tag 139, centring and CompareDecimalPNL.
                    col = new ColumnEx("Trail By Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 60;
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Trail By Ticks");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 53;
                    col.Tag = 139;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Trail By Field") == -1)
                {
                    // The same two trailing columns are added to PRI_oGdCO.
                    col = new ColumnEx("Trail By Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 60;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Trail By Ticks");
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 53;
                    col.Tag = 139;
                    col.DataComparer = new CompareDecimalPNL();
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Manual/Auto") == -1)
                {
                    // "Manual/Auto" is a single hidden column, width 80, Tag 142.
                    col = new ColumnEx("Manual/Auto");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 142;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Manual/Auto") == -1)
                {
                    col = new ColumnEx("Manual/Auto");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 142;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Release At Market Mode") == -1)
                {
                    // "Release At Market Mode" is the marker, and "Cancel At Time" is added with
                    // it under the same check. "Cancel At Time" uses width 152, one of the widest
                    // hidden columns here.
                    col = new ColumnEx("Release At Market Mode");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 143;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Cancel At Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 152;
                    col.Tag = 146;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Release At Market Mode") == -1)
                {
                    // The same pair is added to PRI_oGdCO.
                    col = new ColumnEx("Release At Market Mode");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 143;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Cancel At Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 152;
                    col.Tag = 146;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Trade Route") == -1)
                {
                    // "Trade Route" is appended at the end like the other hidden columns, even
                    // though its Tag value is lower than most added here. Tag does not set
                    // position.
                    col = new ColumnEx("Trade Route");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 35;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Trade Route") == -1)
                {
                    col = new ColumnEx("Trade Route");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 35;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Originator Window Name") == -1)
                {
                    // "Originator Window Name" is a single hidden column in each grid, width 150,
                    // Tag 149.
                    col = new ColumnEx("Originator Window Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 150;
                    col.Tag = 149;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Originator Window Name") == -1)
                {
                    col = new ColumnEx("Originator Window Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 150;
                    col.Tag = 149;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Exchange Gateway Device Name") == -1)
                {
                    // The exchange gateway device name and unique name each have their own marker.
                    // Either can be added without the other.
                    col = new ColumnEx("Exchange Gateway Device Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 151;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Exchange Gateway Device Name") == -1)
                {
                    col = new ColumnEx("Exchange Gateway Device Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 151;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Exchange Gateway Unique Name") == -1)
                {
                    col = new ColumnEx("Exchange Gateway Unique Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 152;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Exchange Gateway Unique Name") == -1)
                {
                    col = new ColumnEx("Exchange Gateway Unique Name");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 152;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Release When") == -1)
                {
                    // "Release When" is a single hidden column, width 125, Tag 153.
                    col = new ColumnEx("Release When");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 153;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Release When") == -1)
                {
                    col = new ColumnEx("Release When");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 153;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Order Tag") == -1)
                {
                    // "Order Tag" is a single hidden column, width 125, Tag 155.
                    col = new ColumnEx("Order Tag");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 155;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Order Tag") == -1)
                {
                    col = new ColumnEx("Order Tag");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 155;
                    PRI_oGdCO.Columns.Add(col);
                }


                // This block adds four columns under the marker "Limit Price Field". The two
                // "Field" columns carry Tag -1 with no comparer. The two "Ticks" columns are
                // centred, numeric-sorted, and tagged 157 and 159.
                if (PRI_oGdWO.Columns.IndexOf("Limit Price Field") == -1)
                {
                    col = new ColumnEx("Limit Price Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Limit Price Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 157;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Stop Price Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Stop Price Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 159;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Limit Price Field") == -1)
                {
                    // The same four price columns are added to PRI_oGdCO in the same order: limit
                    // field, limit ticks, stop field, stop ticks.
                    col = new ColumnEx("Limit Price Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Limit Price Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 157;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Stop Price Field");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Stop Price Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 159;
                    PRI_oGdCO.Columns.Add(col);
                }


                if (PRI_oGdWO.Columns.IndexOf("Trailing Stop Trigger Ticks") == -1)
                {

                    // "Trailing Stop Trigger Ticks" is numeric, centred, width 100, Tag 161.
                    col = new ColumnEx("Trailing Stop Trigger Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 161;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Trailing Stop Trigger Ticks") == -1)
                {
                    col = new ColumnEx("Trailing Stop Trigger Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 161;
                    PRI_oGdCO.Columns.Add(col);
                }


                if (PRI_oGdWO.Columns.IndexOf("Bracket Type") == -1)
                {

                    // "Bracket Type" is the marker for itself and "Linked OCO Orders", Tags 150
                    // and 162.
                    col = new ColumnEx("Bracket Type");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 150;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Linked OCO Orders");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 162;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Bracket Type") == -1)
                {
                    col = new ColumnEx("Bracket Type");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 150;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Linked OCO Orders");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 162;
                    PRI_oGdCO.Columns.Add(col);
                }


                if (PRI_oGdWO.Columns.IndexOf("Bracket Entry Order Number") == -1)
                {
                    // "Bracket Entry Order Number" is checked separately from "Bracket Type", so a
                    // layout holding the pair above still gains this column.
                    col = new ColumnEx("Bracket Entry Order Number");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 147;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Bracket Entry Order Number") == -1)
                {
                    col = new ColumnEx("Bracket Entry Order Number");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 147;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Source") == -1)
                {
                    // "Source" is the marker, and "Indicator Id" is added with it. The Tags are
                    // 164 and 163, which are out of sequence with the order of adding.
                    col = new ColumnEx("Source");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 164;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Indicator Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 163;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Source") == -1)
                {
                    col = new ColumnEx("Source");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 164;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Indicator Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 163;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Exchange Gateway Hold Status") == -1)
                {
                    // "Exchange Gateway Hold Status" is a single hidden column, width 110, Tag
                    // 165.
                    col = new ColumnEx("Exchange Gateway Hold Status");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 165;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Exchange Gateway Hold Status") == -1)
                {
                    col = new ColumnEx("Exchange Gateway Hold Status");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 165;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Market After") == -1)
                {
                    // "Market After", "Market At Time", "Market When Trade Touched" and "Convert
                    // to Market On Reject" each have their own marker. Each of these four blocks
                    // adds only its one column.
                    col = new ColumnEx("Market After");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = 170;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Market After") == -1)
                {
                    col = new ColumnEx("Market After");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = 170;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Market At Time") == -1)
                {

                    col = new ColumnEx("Market At Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 152;
                    col.Tag = 173;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Market At Time") == -1)
                {
                    col = new ColumnEx("Market At Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 152;
                    col.Tag = 173;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Market When Trade Touched") == -1)
                {
                    col = new ColumnEx("Market When Trade Touched");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 135;
                    col.Tag = 174;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Market When Trade Touched") == -1)
                {
                    col = new ColumnEx("Market When Trade Touched");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 135;
                    col.Tag = 174;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Convert to Market On Reject") == -1)
                {
                    col = new ColumnEx("Convert to Market On Reject");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 175;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Convert to Market On Reject") == -1)
                {
                    col = new ColumnEx("Convert to Market On Reject");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 125;
                    col.Tag = 175;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Modify Count") == -1)
                {
                    // "Modify Count" is the marker for the pair with "Cancel Received Count". Both
                    // are numeric, centred and sorted with CompareDecimalPNL.
                    col = new ColumnEx("Modify Count");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 177;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Cancel Received Count");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 178;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Modify Count") == -1)
                {
                    col = new ColumnEx("Modify Count");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 177;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Cancel Received Count");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 178;
                    PRI_oGdCO.Columns.Add(col);
                }


                if (PRI_oGdWO.Columns.IndexOf("OCO Type") == -1)
                {
                    // "OCO Type" is a hidden column of width 70, Tag 94.
                    col = new ColumnEx("OCO Type");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 70;
                    col.Tag = 94;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("OCO Type") == -1)
                {
                    col = new ColumnEx("OCO Type");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 70;
                    col.Tag = 94;
                    PRI_oGdCO.Columns.Add(col);
                }


                if (PRI_oGdWO.Columns.IndexOf("Commission Fill Rate") == -1)
                {
                    // "Commission Fill Rate" is added to both grids, unlike the earlier commission
                    // columns, which are confined to PRI_oGdCO.
                    col = new ColumnEx("Commission Fill Rate");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 179;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Commission Fill Rate") == -1)
                {
                    col = new ColumnEx("Commission Fill Rate");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 179;
                    PRI_oGdCO.Columns.Add(col);
                }


                // The marker "Open Profit/Loss" gates seven numeric columns. These run from "Open
                // Profit/Loss" through "Reserved Margin", and all are appended hidden with
                // CompareDecimalPNL.
                if (PRI_oGdWO.Columns.IndexOf("Open Profit/Loss") == -1)
                {
                    col = new ColumnEx("Open Profit/Loss");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 180;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Closed Profit/Loss");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 182;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("P&L");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 90;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 181;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Cash On Hand");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 183;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Account Balance");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 184;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Margin Balance");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 187;
                    PRI_oGdWO.Columns.Add(col);

                    // "Reserved Margin" is added here and must come before the "Required Margin"
                    // block. That block looks up this column to place itself right after it.
                    col = new ColumnEx("Reserved Margin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 188;
                    PRI_oGdWO.Columns.Add(col);
                }

                // The seven profit, loss and balance columns are added to PRI_oGdCO with matching
                // Tags and widths.
                if (PRI_oGdCO.Columns.IndexOf("Open Profit/Loss") == -1)
                {
                    col = new ColumnEx("Open Profit/Loss");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 180;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Closed Profit/Loss");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 182;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("P&L");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 90;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 181;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Cash On Hand");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 183;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Account Balance");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 184;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Margin Balance");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 187;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Reserved Margin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 188;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Break Even Ticks") == -1)
                {

                    // "Break Even Ticks" is the marker, and "Break Even Trigger Ticks" is added
                    // with it. Both are numeric and centred, with Tags 190 and 191.
                    col = new ColumnEx("Break Even Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 190;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("Break Even Trigger Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 191;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Break Even Ticks") == -1)
                {
                    col = new ColumnEx("Break Even Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 190;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("Break Even Trigger Ticks");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 191;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Stop Reversal Multiplier") == -1)
                {

                    // "Stop Reversal Multiplier" is a single numeric column, centred, Tag 192.
                    col = new ColumnEx("Stop Reversal Multiplier");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 192;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Stop Reversal Multiplier") == -1)
                {
                    col = new ColumnEx("Stop Reversal Multiplier");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 192;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Account Name") == -1)
                {
                    // "Account Name" goes right after "Account". For example, "Account" at 1 gives
                    // index 2. A missing "Account" makes iIdx -1 and the column goes to 0.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Account");

                    col = new ColumnEx("Account Name");
                    col.Width = 85;
                    col.Tag = -1;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                if (PRI_oGdCO.Columns.IndexOf("Account Name") == -1)
                {
                    // The same placement applies for PRI_oGdCO, with the anchor looked up in that
                    // grid.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Account");
                    col = new ColumnEx("Account Name");
                    col.Width = 85;
                    col.Tag = -1;
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                if (PRI_oGdWO.Columns.IndexOf("Product") == -1)
                {
                    // "Exchange" is looked up again here, after any "Description" insert. For
                    // example, "Exchange" moved to 5 by "Description" puts "Product" at 6,
                    // directly right of "Exchange".
                    iIdx = PRI_oGdWO.Columns.IndexOf("Exchange");
                    col = new ColumnEx("Product");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 56;
                    col.Tag = -1;
                    PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                if (PRI_oGdCO.Columns.IndexOf("Product") == -1)
                {
                    iIdx = PRI_oGdCO.Columns.IndexOf("Exchange");
                    col = new ColumnEx("Product");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 56;
                    col.Tag = -1;
                    PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                    col.VisibleIndex = iIdx + 1;
                }

                // "Required Margin" is fully configured before its position is chosen, because the
                // same column object is used by either the Insert path or the Add path.
                if (PRI_oGdWO.Columns.IndexOf("Required Margin") == -1)
                {
                    col = new ColumnEx("Required Margin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 193;
                    // "Reserved Margin" normally exists by now because of the profit/loss block
                    // above. The check still covers a grid where it is absent.
                    iIdx = PRI_oGdWO.Columns.IndexOf("Reserved Margin");
                    if (iIdx != -1)
                    {
                        PRI_oGdWO.Columns.Insert(iIdx + 1, col);
                        col.VisibleIndex = iIdx + 1;
                    }
                    else
                    {
                        // When appended, VisibleIndex is not set, so the column keeps the display
                        // position the grid gives a newly added column.
                        PRI_oGdWO.Columns.Add(col);
                    }
                }

                if (PRI_oGdCO.Columns.IndexOf("Required Margin") == -1)
                {
                    col = new ColumnEx("Required Margin");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    ((ColumnEx)col).HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col.DataComparer = new CompareDecimalPNL();
                    col.Tag = 193;
                    // The same anchor-or-append choice is made for PRI_oGdCO.
                    iIdx = PRI_oGdCO.Columns.IndexOf("Reserved Margin");
                    if (iIdx != -1)
                    {
                        PRI_oGdCO.Columns.Insert(iIdx + 1, col);
                        col.VisibleIndex = iIdx + 1;
                    }
                    else
                    {
                        PRI_oGdCO.Columns.Add(col);
                    }
                }
                
                if (PRI_oGdWO.Columns.IndexOf("External System") == -1)
                {
                    // "External System" is the marker, and "External User Id" is added with it.
                    // Their widths are 80 and 100.
                    col = new ColumnEx("External System");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 194;
                    PRI_oGdWO.Columns.Add(col);

                    col = new ColumnEx("External User Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 195;
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("External System") == -1)
                {
                    col = new ColumnEx("External System");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 80;
                    col.Tag = 194;
                    PRI_oGdCO.Columns.Add(col);

                    col = new ColumnEx("External User Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 100;
                    col.Tag = 195;
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Last Fill Time") == -1)
                {
                    // "Last Fill Time" is a hidden date column sorted with CompareDate, Tag 200.
                    col = new ColumnEx("Last Fill Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 200;
                    col.DataComparer = new CompareDate();
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Last Fill Time") == -1)
                {
                    col = new ColumnEx("Last Fill Time");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 110;
                    col.Tag = 200;
                    col.DataComparer = new CompareDate();
                    PRI_oGdCO.Columns.Add(col);
                }

                if (PRI_oGdWO.Columns.IndexOf("Session & Firm Id") == -1)
                {
                    // "Session & Firm Id" is hidden, width 75, Tag 201, and is given the
                    // CompareDate comparer as its DataComparer.
                    col = new ColumnEx("Session & Firm Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = 201;
                    col.DataComparer = new CompareDate();
                    PRI_oGdWO.Columns.Add(col);
                }

                if (PRI_oGdCO.Columns.IndexOf("Session & Firm Id") == -1)
                {
                    col = new ColumnEx("Session & Firm Id");
                    col.Visible = false;
                    col.DefaultVisibility = false;
                    col.Width = 75;
                    col.Tag = 201;
                    col.DataComparer = new CompareDate();
                    PRI_oGdCO.Columns.Add(col);
                }

                // The final scan runs over PRI_oGdWO only, after all adds and inserts. It drops
                // every column whose Tag is the int 38, except the one whose FieldName is "Order
                // Update Time".
                for (int i = 0; i < PRI_oGdWO.Columns.Count; i++)
                {
                    // The "as" cast yields a ColumnEx to read Tag and FieldName. The removal then
                    // goes through the same collection being indexed.
                    col = PRI_oGdWO.Columns[i] as ColumnEx;
                    // The "is int" test skips any column whose Tag is not a boxed int before
                    // unboxing. The FieldName comparison keeps the one column with Tag 38 that
                    // should stay.
                    if ((col.Tag is int) && ((int)col.Tag) == 38 && col.FieldName != "Order Update Time")
                    {
                        PRI_oGdWO.Columns.Remove(col);
                        // Removing an element shifts every later column down by one, so the index
                        // is stepped back. For example, removing index 5 moves the next column
                        // into slot 5, and i-- followed by i++ checks slot 5 again instead of
                        // skipping it.
                        i--;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before the grids are reset, so the cause of a failed
                // upgrade is kept.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // Both grids are cleared, including the one that did not fail. InitGrid then
                // starts from empty column collections for PRI_oGdWO and PRI_oGdCO together.
                ClearColumns(PRI_oGdWO);
                ClearColumns(PRI_oGdCO);
                // InitGrid runs last, after both clears, so the rebuilt grids come only from its
                // setup and not from any partial work done above.
                InitGrid();
            }
        }//UpgradeColumns
    }
}
