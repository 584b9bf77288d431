/*
 * Brings the column sets of the two order grids, PRI_oGdWO and PRI_oGdCO, up to a required layout.
 * It adds each missing column with a fixed width, an integer Tag and, for numeric or date columns,
 * right alignment and a comparer. Some columns are placed next to an existing anchor column; the
 * rest are appended. It also strips columns that should no longer appear. Blocks run top to
 * bottom, and later blocks anchor on columns added by earlier ones, so their order matters. Any
 * exception skips the remaining steps, and both grids are reset through ClearColumns and InitGrid.
 */
using System;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class ActualOrders : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
		/// <summary>
		/// Works only by column name: every decision is an IndexOf lookup on the grid's current
		/// Columns collection, which is then changed in place. The grids are expected to already
		/// hold their base columns, such as "Image", "Exchange", "Account", "Sequence Number" and
		/// "Qty", because several inserts use those names as anchors. A second call adds nothing
		/// that the first added, since every add is guarded by a name lookup. The unguarded
		/// removals and the Tag scan at the end run on every call.
		/// </summary>
		private void UpgradeColumns()
		{
			// Every step sits inside one try, so the first exception stops all later blocks,
			// including the removals and Tag scans at the end, and control jumps straight to the
			// reset in the catch.
			try
			{
				// The block checks only its first name. "Trigger Symbol", "Trigger Condition" and
				// "Compare Field" are never looked up, so the four columns are added together or
				// not at all, based only on whether "Trigger Exchange" is present.
				if (this.PRI_oGdWO.Columns.IndexOf("Trigger Exchange") == -1)
				{
					// Add appends at the end of the collection. The four columns therefore land
					// after whatever column was last, in the order written. Width is never set in
					// this group, so each keeps ColumnEx's starting width.
					ColumnEx columnEx = new ColumnEx("Trigger Exchange");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					// Tag is a boxed int, and each column name gets the same Tag in both grids.
					// The scans at the end test "Tag is int" before comparing, so a numeric Tag
					// must stay an int for them to read it.
					columnEx.Tag = 88;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trigger Symbol");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 87;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trigger Condition");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 89;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Compare Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					// Tag -1 appears on several helper columns, such as Compare Field,
					// Description, Account Name, Product, the Field columns and the second image
					// column. The end scans only act on 38, so -1 columns are never removed there.
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// The completed-orders grid is upgraded separately with the same four columns and
				// the same Tags. Either grid can already be current while the other still needs
				// the columns.
				if (this.PRI_oGdCO.Columns.IndexOf("Trigger Exchange") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trigger Exchange");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 88;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trigger Symbol");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 87;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trigger Condition");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = 89;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Compare Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Unlike the trigger group, this group sets explicit widths of 120, 62 and 150. If
				// all three are later shown, they take up 332 in total.
				if (this.PRI_oGdWO.Columns.IndexOf("Application") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Application");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = 95;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 96;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Origin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 150;
					columnEx.Tag = 97;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// This mirrors the block above for PRI_oGdCO and uses identical widths and Tags.
				if (this.PRI_oGdCO.Columns.IndexOf("Application") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Application");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = 95;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 96;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Origin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 150;
					columnEx.Tag = 97;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Release Time" must exist before the "Cancel After" blocks further down run,
				// because those blocks look up this column's index to place themselves right after
				// it.
				if (this.PRI_oGdWO.Columns.IndexOf("Release Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 100;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy. Once this block has run, the later "Cancel After" insert
				// for PRI_oGdCO always finds a "Release Time" anchor.
				if (this.PRI_oGdCO.Columns.IndexOf("Release Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 100;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// This group of five columns is guarded by "Originator User Id" alone. "Originator
				// Application", "Originator Version", "Library" and "Library Version" are appended
				// after it, in that order.
				if (this.PRI_oGdWO.Columns.IndexOf("Originator User Id") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Originator User Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 101;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Originator Application");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = 102;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Originator Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 103;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Library");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 84;
					columnEx.Tag = 104;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Library Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 105;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// This is the completed-orders copy of the five originator and library columns,
				// with the same widths and Tags.
				if (this.PRI_oGdCO.Columns.IndexOf("Originator User Id") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Originator User Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 101;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Originator Application");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = 102;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Originator Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 103;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Library");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 84;
					columnEx.Tag = 104;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Library Version");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 105;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// On PRI_oGdCO, "Elaped Time (Sec)" has its own guard. On PRI_oGdWO, the same
				// column is only added inside the "Create Time" block below. The name is matched
				// exactly as spelled here, so any rename must change every lookup.
				if (this.PRI_oGdCO.Columns.IndexOf("Elaped Time (Sec)") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Elaped Time (Sec)");
					// Numeric columns are right-aligned, and sorting goes through
					// CompareDecimalPNL instead of the grid's default comparison.
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 106;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// The working-orders grid gets "Create Time" and "Elaped Time (Sec)" appended as a
				// pair. "Create Time" never sets Visible or DefaultVisibility, so it keeps
				// whatever ColumnEx starts with, unlike most columns in this method.
				if (this.PRI_oGdWO.Columns.IndexOf("Create Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Create Time");
					columnEx.Width = 110;
					columnEx.Tag = 107;
					// CompareDate makes this column sort through a date comparer.
					columnEx.DataComparer = new CompareDate();
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Elaped Time (Sec)");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 106;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// On PRI_oGdCO, "Create Time" is placed relative to "Elaped Time (Sec)". The block
				// at the "Elaped Time (Sec)" guard has already made sure that column exists here,
				// so the lookup below finds it.
				if (this.PRI_oGdCO.Columns.IndexOf("Create Time") == -1)
				{
					// Worked example: if "Elaped Time (Sec)" is at index 40, num is 40 and the new
					// column goes in at 39. It lands ahead of the column that sat at 39, and
					// "Elaped Time (Sec)" shifts to 41.
					int num = this.PRI_oGdCO.Columns.IndexOf("Elaped Time (Sec)");
					ColumnEx columnEx = new ColumnEx("Create Time");
					columnEx.Width = 110;
					columnEx.Tag = 107;
					columnEx.DataComparer = new CompareDate();
					// Insert fixes the position within the Columns collection. The next line sets
					// VisibleIndex to the same number, so the displayed order follows the same
					// placement.
					this.PRI_oGdCO.Columns.Insert(num - 1, columnEx);
					columnEx.VisibleIndex = num - 1;
				}
				// "Max Show Qty" is placed right after "Qty To Fill", or after "Lots" when "Qty To
				// Fill" is absent.
				if (this.PRI_oGdWO.Columns.IndexOf("Max Show Qty") == -1)
				{
					// Trace: if "Qty To Fill" is at 7, the column goes in at 8. If it is missing
					// and "Lots" is at 5, it goes in at 6. If both are missing, num stays -1 and
					// the column is inserted at index 0.
					int num = this.PRI_oGdWO.Columns.IndexOf("Qty To Fill");
					if (num == -1)
					{
						num = this.PRI_oGdWO.Columns.IndexOf("Lots");
					}
					ColumnEx columnEx = new ColumnEx("Max Show Qty");
					columnEx.Width = 54;
					columnEx.Tag = 108;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// The completed-orders grid anchors only on "Qty" and has no fallback. If "Qty" is
				// absent, num is -1 and "Max Show Qty" becomes the first column.
				if (this.PRI_oGdCO.Columns.IndexOf("Max Show Qty") == -1)
				{
					int num = this.PRI_oGdCO.Columns.IndexOf("Qty");
					ColumnEx columnEx = new ColumnEx("Max Show Qty");
					columnEx.Width = 54;
					columnEx.Tag = 108;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// "Cancel After" goes directly after "Release Time". It is hidden, yet
				// VisibleIndex is still set, so the column sits in that place if a user shows it.
				if (this.PRI_oGdWO.Columns.IndexOf("Cancel After") == -1)
				{
					// Example: with "Release Time" at index 60, the new column is inserted at 61,
					// and everything from the old 61 onward shifts right by one.
					int num = this.PRI_oGdWO.Columns.IndexOf("Release Time");
					ColumnEx columnEx = new ColumnEx("Cancel After");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 113;
					this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// Same placement on PRI_oGdCO, which relies on that grid's earlier "Release Time"
				// block.
				if (this.PRI_oGdCO.Columns.IndexOf("Cancel After") == -1)
				{
					int num = this.PRI_oGdCO.Columns.IndexOf("Release Time");
					ColumnEx columnEx = new ColumnEx("Cancel After");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 113;
					this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// Keyed on "Transit Time (Sec)" only. "Exchange Fee" is appended with it and uses
				// the same right alignment and CompareDecimalPNL sorting.
				if (this.PRI_oGdWO.Columns.IndexOf("Transit Time (Sec)") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Transit Time (Sec)");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 115;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Exchange Fee");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 116;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy of the transit time and exchange fee pair.
				if (this.PRI_oGdCO.Columns.IndexOf("Transit Time (Sec)") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Transit Time (Sec)");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 115;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Exchange Fee");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 62;
					columnEx.Tag = 116;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// A single hidden text column, width 144. Its guard and add are the same for both
				// grids.
				if (this.PRI_oGdWO.Columns.IndexOf("Trading Venue") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trading Venue");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 144;
					columnEx.Tag = 109;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Trading Venue") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trading Venue");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 144;
					columnEx.Tag = 109;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Current Sequence Number" goes straight after "Sequence Number". Like "Create
				// Time", it leaves Visible unset. PRI_oGdCO is handled before PRI_oGdWO here,
				// which makes no difference because the two grids never affect each other.
				if (this.PRI_oGdCO.Columns.IndexOf("Current Sequence Number") == -1)
				{
					// If "Sequence Number" is missing, num is -1 and the column is inserted at
					// index 0.
					int num = this.PRI_oGdCO.Columns.IndexOf("Sequence Number");
					ColumnEx columnEx = new ColumnEx("Current Sequence Number");
					columnEx.Width = 100;
					columnEx.Tag = 117;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// Working-orders copy, using that grid's own "Sequence Number" index.
				if (this.PRI_oGdWO.Columns.IndexOf("Current Sequence Number") == -1)
				{
					int num = this.PRI_oGdWO.Columns.IndexOf("Sequence Number");
					ColumnEx columnEx = new ColumnEx("Current Sequence Number");
					columnEx.Width = 100;
					columnEx.Tag = 117;
					columnEx.DataComparer = new CompareDecimal();
					this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// The five commission and fee columns are added only to PRI_oGdCO. All are
				// right-aligned, hidden and sorted by CompareDecimalPNL, with widths of 80, 80,
				// 70, 70 and 70.
				if (this.PRI_oGdCO.Columns.IndexOf("Broker Dealer Commission") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Broker Dealer Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 118;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Local Broker Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 119;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Total SEC Fee");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 70;
					columnEx.Tag = 120;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Total NSCC DTC Fee");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 70;
					columnEx.Tag = 121;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Total Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 70;
					columnEx.Tag = 122;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// The reverse applies on PRI_oGdWO: if "Broker Dealer Commission" is present
				// there, all five commission and fee columns are removed by name. The check looks
				// at the first name only, so the other four are assumed to be present with it.
				if (this.PRI_oGdWO.Columns.IndexOf("Broker Dealer Commission") != -1)
				{
					this.PRI_oGdWO.RemoveColumn("Broker Dealer Commission");
					this.PRI_oGdWO.RemoveColumn("Local Broker Commission");
					this.PRI_oGdWO.RemoveColumn("Total SEC Fee");
					this.PRI_oGdWO.RemoveColumn("Total NSCC DTC Fee");
					this.PRI_oGdWO.RemoveColumn("Total Commission");
				}
				// Three more commission-basis columns, added to PRI_oGdCO only and guarded by
				// "Total Fill Size for Commission". No removal counterpart for PRI_oGdWO exists
				// for these.
				if (this.PRI_oGdCO.Columns.IndexOf("Total Fill Size for Commission") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Total Fill Size for Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 90;
					columnEx.Tag = 123;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Avg Fill Price for Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 90;
					columnEx.Tag = 124;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Total Exchange Fee for Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 110;
					columnEx.Tag = 125;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Single Ticket Commission" is likewise added only to the completed-orders grid.
				if (this.PRI_oGdCO.Columns.IndexOf("Single Ticket Commission") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Single Ticket Commission");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 90;
					columnEx.Tag = 127;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Clearing Firm" is one of the few added columns that is shown: both Visible and
				// DefaultVisibility are true, so it shows up on the working-orders grid straight
				// after the upgrade.
				if (this.PRI_oGdWO.Columns.IndexOf("Clearing Firm") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Clearing Firm");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 129;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy, also visible by default.
				if (this.PRI_oGdCO.Columns.IndexOf("Clearing Firm") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Clearing Firm");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 129;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// These two removals have no IndexOf guard, unlike every add above. They run on
				// every call, whether or not a "Latency" column is still present.
				this.PRI_oGdCO.RemoveColumn("Latency");
				this.PRI_oGdWO.RemoveColumn("Latency");
				// The guard name has a trailing space and is distinct from "Image". The block
				// needs an existing "Image" column, because the indexer result is cast and used
				// directly to retitle it as "Cancel" and flag it as an image column.
				if (this.PRI_oGdWO.Columns.IndexOf("Image ") == -1)
				{
					(this.PRI_oGdWO.Columns["Image"] as ColumnEx).DisplayTitle = "Cancel";
					(this.PRI_oGdWO.Columns["Image"] as ColumnEx).ImageColumn = true;
					// The second image column gets an empty Title and "Modify" as DisplayTitle. It
					// is locked to 17 wide by setting MinWidth and MaxWidth equal, and it cannot
					// be sorted or grouped.
					ColumnEx columnEx = new ColumnEx("Image ");
					columnEx.CanBeSorted = false;
					columnEx.Title = string.Empty;
					columnEx.DisplayTitle = "Modify";
					columnEx.MaxWidth = 17;
					columnEx.MinWidth = 17;
					columnEx.Tag = -1;
					columnEx.CanBeGrouped = false;
					columnEx.ImageColumn = true;
					// Inserted at collection index 1 with VisibleIndex 1, so if "Image" is at 0
					// the new column sits right next to it. Every other column shifts right by
					// one, which changes any index captured before this point.
					this.PRI_oGdWO.Columns.Insert(1, columnEx);
					columnEx.VisibleIndex = 1;
					// On PRI_oGdWO, "Liquidity Indicator" and "Executing Venue" are added inside
					// the "Image " block. That grid only gets them when "Image " was missing,
					// whereas PRI_oGdCO keys them on "Liquidity Indicator" itself below.
					columnEx = new ColumnEx("Liquidity Indicator");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 111;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Executing Venue");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 131;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// The completed-orders grid has no second image column. Here the two visible
				// columns have their own guard.
				if (this.PRI_oGdCO.Columns.IndexOf("Liquidity Indicator") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Liquidity Indicator");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 111;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Executing Venue");
					columnEx.Visible = true;
					columnEx.DefaultVisibility = true;
					columnEx.Width = 144;
					columnEx.Tag = 131;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Description" is inserted at the index "Exchange" holds, which pushes "Exchange"
				// one place right. For example, with "Exchange" at 10, "Description" takes 10 and
				// "Exchange" moves to 11.
				if (this.PRI_oGdWO.Columns.IndexOf("Description") == -1)
				{
					int num = this.PRI_oGdWO.Columns.IndexOf("Exchange");
					ColumnEx columnEx = new ColumnEx("Description");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Insert(num, columnEx);
					columnEx.VisibleIndex = num;
				}
				// Completed-orders copy. This block must run before the "Product" block, which
				// looks up "Exchange" again and so sees its shifted position.
				if (this.PRI_oGdCO.Columns.IndexOf("Description") == -1)
				{
					int num = this.PRI_oGdCO.Columns.IndexOf("Exchange");
					ColumnEx columnEx = new ColumnEx("Description");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 120;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Insert(num, columnEx);
					columnEx.VisibleIndex = num;
				}
				// A Field and Ticks pair. "Trail By Field" is text with Tag -1 and width 60.
				// "Trail By Ticks" is right-aligned numeric with width 53.
				if (this.PRI_oGdWO.Columns.IndexOf("Trail By Field") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trail By Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 60;
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trail By Ticks");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 53;
					columnEx.Tag = 139;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy of the trail pair.
				if (this.PRI_oGdCO.Columns.IndexOf("Trail By Field") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trail By Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 60;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Trail By Ticks");
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 53;
					columnEx.Tag = 139;
					columnEx.DataComparer = new CompareDecimalPNL();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 80, with matching Tags in both grids.
				if (this.PRI_oGdWO.Columns.IndexOf("Manual/Auto") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Manual/Auto");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 142;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Manual/Auto") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Manual/Auto");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 142;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Guarded by "Release At Market Mode". "Cancel At Time" is appended alongside it,
				// 152 wide like the other time columns.
				if (this.PRI_oGdWO.Columns.IndexOf("Release At Market Mode") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release At Market Mode");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 143;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cancel At Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 146;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy of the release-at-market and cancel-at-time pair.
				if (this.PRI_oGdCO.Columns.IndexOf("Release At Market Mode") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release At Market Mode");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 143;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cancel At Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 146;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Another single hidden column, added with the same width and Tag to both grids.
				if (this.PRI_oGdWO.Columns.IndexOf("Trade Route") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trade Route");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 35;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Trade Route") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trade Route");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 35;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 150, added to each grid under its own guard.
				if (this.PRI_oGdWO.Columns.IndexOf("Originator Window Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Originator Window Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 150;
					columnEx.Tag = 149;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Originator Window Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Originator Window Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 150;
					columnEx.Tag = 149;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Gateway device name and gateway unique name each have separate guards, so either
				// can be added without the other.
				if (this.PRI_oGdWO.Columns.IndexOf("Exchange Gateway Device Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Device Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 151;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Exchange Gateway Device Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Device Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 151;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Second of the two gateway name columns, handled the same way.
				if (this.PRI_oGdWO.Columns.IndexOf("Exchange Gateway Unique Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Unique Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 152;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Exchange Gateway Unique Name") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Unique Name");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 152;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 125.
				if (this.PRI_oGdWO.Columns.IndexOf("Release When") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release When");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 153;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Release When") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Release When");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 153;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 125, present in both grids.
				if (this.PRI_oGdWO.Columns.IndexOf("Order Tag") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Order Tag");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 155;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Order Tag") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Order Tag");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 155;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// A group of four columns guarded by "Limit Price Field". The Field columns are
				// text with Tag -1, and the Ticks columns are right-aligned and sorted by
				// CompareDecimalPNL. All four are 75 wide and appended in Limit then Stop order.
				if (this.PRI_oGdWO.Columns.IndexOf("Limit Price Field") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Limit Price Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Limit Price Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 157;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Stop Price Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Stop Price Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 159;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy of the limit and stop field and ticks group.
				if (this.PRI_oGdCO.Columns.IndexOf("Limit Price Field") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Limit Price Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Limit Price Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 157;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Stop Price Field");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Stop Price Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 159;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single numeric column, right-aligned and sorted with CompareDecimalPNL.
				if (this.PRI_oGdWO.Columns.IndexOf("Trailing Stop Trigger Ticks") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trailing Stop Trigger Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 161;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Trailing Stop Trigger Ticks") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Trailing Stop Trigger Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 161;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Guarded by "Bracket Type". "Linked OCO Orders" is appended with it, and both are
				// 100 wide.
				if (this.PRI_oGdWO.Columns.IndexOf("Bracket Type") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Bracket Type");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 150;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Linked OCO Orders");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 162;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Bracket Type") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Bracket Type");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 150;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Linked OCO Orders");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 162;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 100, with its own guard separate from the bracket
				// type pair above.
				if (this.PRI_oGdWO.Columns.IndexOf("Bracket Entry Order Number") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Bracket Entry Order Number");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 147;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Bracket Entry Order Number") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Bracket Entry Order Number");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 147;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Guarded by "Source", with "Indicator Id" appended after it. The Tags are
				// assigned 164 then 163, in the opposite order to the column order.
				if (this.PRI_oGdWO.Columns.IndexOf("Source") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Source");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 164;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Indicator Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 163;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Source") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Source");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 164;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Indicator Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 163;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 110, added to both grids.
				if (this.PRI_oGdWO.Columns.IndexOf("Exchange Gateway Hold Status") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Hold Status");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 110;
					columnEx.Tag = 165;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Exchange Gateway Hold Status") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Exchange Gateway Hold Status");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 110;
					columnEx.Tag = 165;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Three market-conversion columns follow. Each has its own guard so they can be
				// added independently; the guards cover "Market After", "Market At Time" and
				// "Market When Trade Touched".
				if (this.PRI_oGdWO.Columns.IndexOf("Market After") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market After");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = 170;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Market After") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market After");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = 170;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// The time column is 152 wide, matching "Release Time" and "Cancel At Time".
				if (this.PRI_oGdWO.Columns.IndexOf("Market At Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market At Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 173;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Market At Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market At Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 152;
					columnEx.Tag = 173;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdWO.Columns.IndexOf("Market When Trade Touched") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market When Trade Touched");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 135;
					columnEx.Tag = 174;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Market When Trade Touched") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Market When Trade Touched");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 135;
					columnEx.Tag = 174;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 125.
				if (this.PRI_oGdWO.Columns.IndexOf("Convert to Market On Reject") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Convert to Market On Reject");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 175;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Convert to Market On Reject") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Convert to Market On Reject");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 125;
					columnEx.Tag = 175;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// A pair of counters guarded by "Modify Count". Both are numeric, right-aligned
				// and sorted with CompareDecimalPNL.
				if (this.PRI_oGdWO.Columns.IndexOf("Modify Count") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Modify Count");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 177;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cancel Received Count");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 178;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Modify Count") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Modify Count");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 177;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cancel Received Count");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 178;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 70, added to each grid under its own guard.
				if (this.PRI_oGdWO.Columns.IndexOf("OCO Type") == -1)
				{
					ColumnEx columnEx = new ColumnEx("OCO Type");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 70;
					columnEx.Tag = 94;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("OCO Type") == -1)
				{
					ColumnEx columnEx = new ColumnEx("OCO Type");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 70;
					columnEx.Tag = 94;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single numeric column, right-aligned, sorted with CompareDecimalPNL.
				if (this.PRI_oGdWO.Columns.IndexOf("Commission Fill Rate") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Commission Fill Rate");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 179;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Commission Fill Rate") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Commission Fill Rate");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 179;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Seven account and profit/loss columns are appended, guarded by "Open
				// Profit/Loss" only. "Reserved Margin" comes last, and the "Required Margin" block
				// below uses it as an anchor. The "Closed Profit/Loss" and "P&L" Tags are 182 and
				// 181, reversed relative to column order.
				if (this.PRI_oGdWO.Columns.IndexOf("Open Profit/Loss") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Open Profit/Loss");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 180;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Closed Profit/Loss");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 182;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("P&L");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 90;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 181;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cash On Hand");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 183;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Account Balance");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 184;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Margin Balance");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 187;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Reserved Margin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 188;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				// Completed-orders copy of the seven account and profit/loss columns, with
				// identical widths and Tags.
				if (this.PRI_oGdCO.Columns.IndexOf("Open Profit/Loss") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Open Profit/Loss");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 180;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Closed Profit/Loss");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 182;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("P&L");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 90;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 181;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Cash On Hand");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 183;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Account Balance");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 184;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Margin Balance");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 187;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Reserved Margin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 188;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Guarded by "Break Even Ticks", with "Break Even Trigger Ticks" appended after
				// it. Both are numeric and 100 wide.
				if (this.PRI_oGdWO.Columns.IndexOf("Break Even Ticks") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Break Even Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 190;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Break Even Trigger Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 191;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Break Even Ticks") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Break Even Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 190;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("Break Even Trigger Ticks");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 191;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single numeric column, right-aligned, sorted with CompareDecimalPNL.
				if (this.PRI_oGdWO.Columns.IndexOf("Stop Reversal Multiplier") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Stop Reversal Multiplier");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 192;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Stop Reversal Multiplier") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Stop Reversal Multiplier");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 192;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// "Account Name" goes right after "Account" and is hidden. For example, with
				// "Account" at 3, it is inserted at 4. If "Account" is missing, it goes to index
				// 0.
				if (this.PRI_oGdWO.Columns.IndexOf("Account Name") == -1)
				{
					int num = this.PRI_oGdWO.Columns.IndexOf("Account");
					ColumnEx columnEx = new ColumnEx("Account Name");
					columnEx.Width = 85;
					columnEx.Tag = -1;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// Same placement on PRI_oGdCO, using that grid's own "Account" index.
				if (this.PRI_oGdCO.Columns.IndexOf("Account Name") == -1)
				{
					int num = this.PRI_oGdCO.Columns.IndexOf("Account");
					ColumnEx columnEx = new ColumnEx("Account Name");
					columnEx.Width = 85;
					columnEx.Tag = -1;
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// "Product" goes after "Exchange". Because "Description" was inserted before
				// "Exchange" earlier, the fresh lookup here returns the shifted index. The
				// resulting order is Description, Exchange, Product.
				if (this.PRI_oGdWO.Columns.IndexOf("Product") == -1)
				{
					int num = this.PRI_oGdWO.Columns.IndexOf("Exchange");
					ColumnEx columnEx = new ColumnEx("Product");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 56;
					columnEx.Tag = -1;
					this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// Completed-orders copy, placed after that grid's "Exchange".
				if (this.PRI_oGdCO.Columns.IndexOf("Product") == -1)
				{
					int num = this.PRI_oGdCO.Columns.IndexOf("Exchange");
					ColumnEx columnEx = new ColumnEx("Product");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 56;
					columnEx.Tag = -1;
					this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
					columnEx.VisibleIndex = num + 1;
				}
				// "Required Margin" goes right after "Reserved Margin" when that column exists.
				// Otherwise it falls back to appending. The column is built first so that both
				// branches add the same object.
				if (this.PRI_oGdWO.Columns.IndexOf("Required Margin") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Required Margin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 193;
					// "Reserved Margin" normally exists by now because the profit/loss block added
					// it. The -1 branch only applies if that block was skipped while "Reserved
					// Margin" itself was absent.
					int num = this.PRI_oGdWO.Columns.IndexOf("Reserved Margin");
					if (num != -1)
					{
						this.PRI_oGdWO.Columns.Insert(num + 1, columnEx);
						columnEx.VisibleIndex = num + 1;
					}
					else
					{
						this.PRI_oGdWO.Columns.Add(columnEx);
					}
				}
				// Completed-orders copy with the same anchor and the same fallback to Add.
				if (this.PRI_oGdCO.Columns.IndexOf("Required Margin") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Required Margin");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.HorizontalAlignment = HorizontalAlignment.Right;
					columnEx.DataComparer = new CompareDecimalPNL();
					columnEx.Tag = 193;
					int num = this.PRI_oGdCO.Columns.IndexOf("Reserved Margin");
					if (num != -1)
					{
						this.PRI_oGdCO.Columns.Insert(num + 1, columnEx);
						columnEx.VisibleIndex = num + 1;
					}
					else
					{
						this.PRI_oGdCO.Columns.Add(columnEx);
					}
				}
				// Guarded by "External System". "External User Id" is appended after it, at widths
				// 80 and 100.
				if (this.PRI_oGdWO.Columns.IndexOf("External System") == -1)
				{
					ColumnEx columnEx = new ColumnEx("External System");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 194;
					this.PRI_oGdWO.Columns.Add(columnEx);
					columnEx = new ColumnEx("External User Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 195;
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("External System") == -1)
				{
					ColumnEx columnEx = new ColumnEx("External System");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 80;
					columnEx.Tag = 194;
					this.PRI_oGdCO.Columns.Add(columnEx);
					columnEx = new ColumnEx("External User Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 100;
					columnEx.Tag = 195;
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Hidden time column, 110 wide, sorted with CompareDate like "Create Time".
				if (this.PRI_oGdWO.Columns.IndexOf("Last Fill Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Last Fill Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 110;
					columnEx.Tag = 200;
					columnEx.DataComparer = new CompareDate();
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Last Fill Time") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Last Fill Time");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 110;
					columnEx.Tag = 200;
					columnEx.DataComparer = new CompareDate();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Single hidden column, width 75. It is given CompareDate as its comparer, the
				// same as "Last Fill Time".
				if (this.PRI_oGdWO.Columns.IndexOf("Session & Firm Id") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Session & Firm Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = 201;
					columnEx.DataComparer = new CompareDate();
					this.PRI_oGdWO.Columns.Add(columnEx);
				}
				if (this.PRI_oGdCO.Columns.IndexOf("Session & Firm Id") == -1)
				{
					ColumnEx columnEx = new ColumnEx("Session & Firm Id");
					columnEx.Visible = false;
					columnEx.DefaultVisibility = false;
					columnEx.Width = 75;
					columnEx.Tag = 201;
					columnEx.DataComparer = new CompareDate();
					this.PRI_oGdCO.Columns.Add(columnEx);
				}
				// Scans PRI_oGdWO and removes every column whose Tag is the int 38, except the one
				// named "Order Update Time". That column is the only one with Tag 38 that
				// survives.
				for (int i = 0; i < this.PRI_oGdWO.Columns.Count; i++)
				{
					// Each column is expected to be a ColumnEx. The cast result is used without a
					// null check, so any other column type stops the method here and leads to the
					// reset in the catch.
					ColumnEx columnEx = this.PRI_oGdWO.Columns[i] as ColumnEx;
					if (columnEx.Tag is int && (int)columnEx.Tag == 38 && columnEx.FieldName != "Order Update Time")
					{
						this.PRI_oGdWO.Columns.Remove(columnEx);
						// Removing shifts every later column down one slot. Stepping i back
						// re-examines the column that has just moved into position i; without
						// this, two adjacent matches would leave the second one in place.
						i--;
					}
				}
				// Same Tag 38 scan for PRI_oGdCO, with the same rule of stepping the counter back
				// after each removal.
				for (int i = 0; i < this.PRI_oGdCO.Columns.Count; i++)
				{
					ColumnEx columnEx = this.PRI_oGdCO.Columns[i] as ColumnEx;
					if (columnEx.Tag is int && (int)columnEx.Tag == 38 && columnEx.FieldName != "Order Update Time")
					{
						this.PRI_oGdCO.Columns.Remove(columnEx);
						i--;
					}
				}
			}
			catch (Exception exc)
			{
				// The exception is logged first. Then both grids are passed to ClearColumns and
				// InitGrid runs, even if only one grid's step failed, so the two grids are rebuilt
				// together.
				AppMain.PUB_oCommonFuns.addToLog(exc);
				this.ClearColumns(this.PRI_oGdWO);
				this.ClearColumns(this.PRI_oGdCO);
				this.InitGrid();
			}
		}
    }
}
