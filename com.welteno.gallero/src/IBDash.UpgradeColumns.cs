/*
 * Brings the account grid in PRI_oGrid up to the current column set by adding each missing column
 * and removing a few retired ones. Each addition is guarded by a lookup of one column by header
 * name, where -1 from IndexOf means the column is absent. A grid restored from an older layout
 * therefore gains only what it lacks, and a second run adds no column. Most blocks append at the
 * end, but several look up a neighbour added by an earlier block and insert beside it, so the
 * order of the blocks is part of the layout. Any exception is logged, and the grid is then emptied
 * through ClearColumns and rebuilt through InitGrid.
 */
using System;
using System.Management;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
	public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
	{
		/// <summary>
		/// Works directly on the live grid and returns nothing; its result is the grid's column
		/// collection. Numeric columns get right alignment and a CompareDecimalPNLNew DataComparer,
		/// so the grid sorts them through that comparer. Time columns get CompareDatePNL, and the
		/// two exposure columns get CompareDecimal. A column created with both Visible and
		/// DefaultVisibility set to false starts hidden and is hidden by default as well.
		/// </summary>
		private void UpgradeColumns()
		{
			// The whole upgrade shares one try. A failure in any block skips every block after it,
			// including the removals at the end. The catch then replaces the partly upgraded
			// columns instead of keeping them.
			try
			{
				// One variable is reused for every new column. Reassigning it after a column has
				// gone into the collection does not touch that column.
				ColumnEx newColumn1;
				// The first balance columns are appended, so on a first upgrade they land at the
				// end in the order of these blocks.
				if (this.PRI_oGrid.Columns.IndexOf("Account Balance") == -1)
				{
					newColumn1 = new ColumnEx("Account Balance");
					newColumn1.Width = 76;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Cash On Hand") == -1)
				{
					newColumn1 = new ColumnEx("Cash On Hand");
					newColumn1.Width = 72;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Min Account Balance") == -1)
				{
					newColumn1 = new ColumnEx("Min Account Balance");
					newColumn1.Width = 69;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Text columns such as this one keep the default alignment and get no
				// DataComparer.
				if (this.PRI_oGrid.Columns.IndexOf("Risk Algorithm") == -1)
				{
					newColumn1 = new ColumnEx("Risk Algorithm");
					newColumn1.Width = 142;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Account Currency is a narrow visible text column with no comparer.
				if (this.PRI_oGrid.Columns.IndexOf("Account Currency") == -1)
				{
					newColumn1 = new ColumnEx("Account Currency");
					newColumn1.Width = 52;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// This column goes to position 0 of the collection rather than the end. Its
				// VisibleIndex of 0 is set before the insert, and it starts hidden.
				if (this.PRI_oGrid.Columns.IndexOf("Pull All & Exit") == -1)
				{
					newColumn1 = new ColumnEx("Pull All & Exit");
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.VisibleIndex = 0;
					this.PRI_oGrid.Columns.Insert(0, newColumn1);
				}
				// Status is hidden both now and by default.
				if (this.PRI_oGrid.Columns.IndexOf("Status") == -1)
				{
					newColumn1 = new ColumnEx("Status");
					newColumn1.Width = 80;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Buy Limit stands for five columns. When it is missing, Sell Limit, Loss Limit,
				// Max Order Qty and Min Margin Balance are added with it, all hidden and right
				// aligned. A grid that has Buy Limit but lacks one of the others is left as it is,
				// because only the first name is checked.
				if (this.PRI_oGrid.Columns.IndexOf("Buy Limit") == -1)
				{
					newColumn1 = new ColumnEx("Buy Limit");
					newColumn1.Width = 69;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Sell Limit");
					newColumn1.Width = 69;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Loss Limit");
					newColumn1.Width = 69;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Max Order Qty");
					newColumn1.Width = 69;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1 = new ColumnEx("Min Margin Balance");
					newColumn1.Width = 69;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Available Margin is checked and added on its own after the limit group. In a
				// grid that gets both in one run, it lands after Min Margin Balance.
				if (this.PRI_oGrid.Columns.IndexOf("Available Margin") == -1)
				{
					newColumn1 = new ColumnEx("Available Margin");
					newColumn1.Width = 66;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Reserved Buying Power stands for three columns. Used and Available Buying Power
				// follow it in that order, and unlike the limit group all three are visible.
				if (this.PRI_oGrid.Columns.IndexOf("Reserved Buying Power") == -1)
				{
					newColumn1 = new ColumnEx("Reserved Buying Power");
					newColumn1.Width = 75;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Used Buying Power");
					newColumn1.Width = 70;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Available Buying Power");
					newColumn1.Width = 75;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Both margin balance columns are removed by name on every run, whatever the
				// blocks above did. Because this happens before the later blocks, their index
				// lookups see the collection without these columns.
				this.PRI_oGrid.RemoveColumn("Buy Margin Balance");
				this.PRI_oGrid.RemoveColumn("Sell Margin Balance");
				// Commission Structure guards five hidden columns. Commission Structure itself has
				// CanBeSorted set to false. Buying Power Multiplier, Pattern Day Trader Threshold,
				// Buy Long Factor and Sell Short Factor are right aligned numbers.
				if (this.PRI_oGrid.Columns.IndexOf("Commission Structure") == -1)
				{
					newColumn1 = new ColumnEx("Commission Structure");
					newColumn1.Width = 120;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.CanBeSorted = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Buying Power Multiplier");
					newColumn1.Width = 75;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Pattern Day Trader Threshold");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Buy Long Factor");
					newColumn1.Width = 71;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Sell Short Factor");
					newColumn1.Width = 71;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The previous EOD cash column is added visible as a plain appended column.
				if (this.PRI_oGrid.Columns.IndexOf("Cash On Hand (Previous EOD)") == -1)
				{
					newColumn1 = new ColumnEx("Cash On Hand (Previous EOD)");
					newColumn1.Width = 87;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("IB Id") == -1)
				{
					newColumn1 = new ColumnEx("IB Id");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					// This aims the hidden IB Id just after Account Name in display order. With
					// Account Name at 2 the VisibleIndex becomes 3. If Account Name is missing,
					// IndexOf gives -1 and the VisibleIndex becomes 0. In the collection itself
					// the column is only appended.
					newColumn1.VisibleIndex = this.PRI_oGrid.Columns.IndexOf("Account Name") + 1;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Long Options Value guards three visible option value columns: Long, Short and
				// Closed, appended in that order.
				if (this.PRI_oGrid.Columns.IndexOf("Long Options Value") == -1)
				{
					newColumn1 = new ColumnEx("Long Options Value");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Short Options Value");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Closed Options Value");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Reserved Cash for Options") == -1)
				{
					newColumn1 = new ColumnEx("Reserved Cash for Options");
					newColumn1.Width = 85;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Auto Liquidate is a visible text column with no comparer.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate");
					newColumn1.Width = 80;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Total Commission") == -1)
				{
					newColumn1 = new ColumnEx("Total Commission");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Unlike Commission Structure, this column is visible, but it too has CanBeSorted
				// set to false.
				if (this.PRI_oGrid.Columns.IndexOf("Equity Option Commission Structure") == -1)
				{
					newColumn1 = new ColumnEx("Equity Option Commission Structure");
					newColumn1.Width = 120;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.CanBeSorted = false;
					// The target is two display slots after Commission Structure, so this block
					// must run after the Commission Structure group. For example, with Commission
					// Structure at 20 and 60 columns, num is 22 and VisibleIndex becomes 22. If
					// Commission Structure is missing, num is 1.
					int num = this.PRI_oGrid.Columns.IndexOf("Commission Structure") + 2;
					// VisibleIndex is set only while num is below Count. Otherwise it is left
					// unset, and the column keeps just its appended position.
					if (num < this.PRI_oGrid.Columns.Count)
					{
						newColumn1.VisibleIndex = num;
					}
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Threshold Value");
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Alert State") == -1)
				{
					newColumn1 = new ColumnEx("Alert State");
					newColumn1.Width = 80;
					// Alert State aims two slots after Account Name, one past the slot IB Id aims
					// for. With Account Name at 2 it gets 4, and with Account Name missing it gets
					// 1. In the collection it is appended.
					newColumn1.VisibleIndex = this.PRI_oGrid.Columns.IndexOf("Account Name") + 2;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Cumulative Position Limit guards five hidden, right aligned columns. The Total
				// Exposure block further down looks up Cumulative Position Limit to insert itself
				// after it.
				if (this.PRI_oGrid.Columns.IndexOf("Cumulative Position Limit") == -1)
				{
					newColumn1 = new ColumnEx("Cumulative Position Limit");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Margin Percentage");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Default Commission");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Min Margin Rate");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Min Spread Margin");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Reserved Margin is a single hidden numeric column.
				if (this.PRI_oGrid.Columns.IndexOf("Reserved Margin") == -1)
				{
					newColumn1 = new ColumnEx("Reserved Margin");
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// This group is keyed on its second column, Auto Liquidate Criteria, not on its
				// first. Spread Margin Percentage is added only when the criteria column is
				// missing, and it goes in ahead of it.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Criteria") == -1)
				{
					newColumn1 = new ColumnEx("Spread Margin Percentage");
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					// The criteria column is text, so it has no comparer and keeps the default
					// alignment.
					newColumn1 = new ColumnEx("Auto Liquidate Criteria");
					newColumn1.Width = 175;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate Threshold");
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate Max Min Account Balance");
					newColumn1.Width = 125;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// This hidden text column is appended after the criteria group.
				if (this.PRI_oGrid.Columns.IndexOf("Disable On Auto Liquidate") == -1)
				{
					newColumn1 = new ColumnEx("Disable On Auto Liquidate");
					newColumn1.Width = 90;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Option Margin Percentage guards four hidden, right aligned percentage columns:
				// option margin plus three overnight variants.
				if (this.PRI_oGrid.Columns.IndexOf("Option Margin Percentage") == -1)
				{
					newColumn1 = new ColumnEx("Option Margin Percentage");
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight Margin Percentage");
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight Option Margin Percentage");
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight Spread Margin Percentage");
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The two SMAC columns are hidden text columns checked one at a time, so either
				// can be added without the other.
				if (this.PRI_oGrid.Columns.IndexOf("Quantity Limits for SMAC") == -1)
				{
					newColumn1 = new ColumnEx("Quantity Limits for SMAC");
					newColumn1.Width = 90;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Restrict Products for SMAC") == -1)
				{
					newColumn1 = new ColumnEx("Restrict Products for SMAC");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Liquidating Only must already be in place for the Liquidating Only (IB Admin)
				// block further down, which inserts two columns right after it.
				if (this.PRI_oGrid.Columns.IndexOf("Liquidating Only") == -1)
				{
					newColumn1 = new ColumnEx("Liquidating Only");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Last Trade Time is a time column: it sorts through CompareDatePNL and keeps the
				// default alignment.
				if (this.PRI_oGrid.Columns.IndexOf("Last Trade Time") == -1)
				{
					newColumn1 = new ColumnEx("Last Trade Time");
					newColumn1.DataComparer = new CompareDatePNL();
					newColumn1.Width = 115;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Auto Liquidate Peak Balance guards thirteen hidden columns: the peak balance and
				// its time, three Use columns and eight Master/Client figures. The Use columns
				// carry CompareDecimalPNLNew but keep the default alignment. The Master/Client
				// columns are right aligned.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Peak Balance") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Peak Balance");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					// The peak balance time is right aligned like the balance before it, but it
					// sorts through CompareDatePNL.
					newColumn1 = new ColumnEx("Auto Liquidate Peak Balance Time");
					newColumn1.DataComparer = new CompareDatePNL();
					newColumn1.Width = 125;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Use Min Account Balance");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Use Account Loss Limit");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Use Product Loss Limit");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Master Balance");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Master Account");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Balance Percentage");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Balance Ceiling");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Shared Balance");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 110;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Cash Lent");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Cash Borrowed");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Master/Client Credit Available");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Day P&L and Day P&L Offset are added together, both hidden.
				if (this.PRI_oGrid.Columns.IndexOf("Day P&L") == -1)
				{
					newColumn1 = new ColumnEx("Day P&L");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Day P&L Offset");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// Day Open P&L guards four hidden columns, including Day Closed P&L, which the
				// next block looks up.
				if (this.PRI_oGrid.Columns.IndexOf("Day Open P&L") == -1)
				{
					newColumn1 = new ColumnEx("Day Open P&L");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 75;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Day Closed P&L");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight Margin");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight Margin Available");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 100;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Day Closed P&L Offset") == -1)
				{
					newColumn1 = new ColumnEx("Day Closed P&L Offset");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 75;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					// The new column goes right after Day Closed P&L, in both the collection and
					// the display order. If Day Closed P&L sits at 45, the new column goes in at
					// 46 and every column from 46 on moves one place right. If Day Closed P&L is
					// missing, the new column is appended instead.
					int num = this.PRI_oGrid.Columns.IndexOf("Day Closed P&L");
					if (num != -1)
					{
						this.PRI_oGrid.Columns.Insert(num + 1, newColumn1);
						newColumn1.VisibleIndex = num + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				// Equity to Margin % is appended hidden.
				if (this.PRI_oGrid.Columns.IndexOf("Equity to Margin %") == -1)
				{
					newColumn1 = new ColumnEx("Equity to Margin %");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 80;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// num2 is shared by the blocks below. Each block reassigns it from a fresh IndexOf
				// before use, because every insert shifts the positions of the columns after it.
				int num2;
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value (Trader)") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Threshold Value (Trader)");
					newColumn1.Width = 150;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					// The target is right after Auto Liquidate Threshold Value, which an earlier
					// block added visible. With that column at 70, this one goes in at 71 and gets
					// VisibleIndex 71.
					num2 = this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value");
					if (num2 != -1)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 1, newColumn1);
						newColumn1.VisibleIndex = num2 + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				if (this.PRI_oGrid.Columns.IndexOf("Liquidating Only (IB Admin)") == -1)
				{
					newColumn1 = new ColumnEx("Liquidating Only (IB Admin)");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					// One lookup serves both the IB Admin and the Trader column. With Liquidating
					// Only at 30, IB Admin goes to 31, and after that insert Trader goes to 32.
					// With Liquidating Only missing, both are appended in that order.
					num2 = this.PRI_oGrid.Columns.IndexOf("Liquidating Only");
					if (num2 != -1)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 1, newColumn1);
						newColumn1.VisibleIndex = num2 + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
					newColumn1 = new ColumnEx("Liquidating Only (Trader)");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					// num2 still holds the position from before the first insert. Adding 2 steps
					// past the IB Admin column just placed at num2 + 1.
					if (num2 != -1)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 2, newColumn1);
						newColumn1.VisibleIndex = num2 + 2;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				// TBill Balance guards three hidden columns: the balance and two haircut
				// percentages, one of them overnight.
				if (this.PRI_oGrid.Columns.IndexOf("TBill Balance") == -1)
				{
					newColumn1 = new ColumnEx("TBill Balance");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 70;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("TBill Haircut Percentage");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 90;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Overnight TBill Haircut Percentage");
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Width = 120;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The trigger status and trigger time columns are added visible. The time sorts
				// through CompareDatePNL and keeps the default alignment.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Trigger Status") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Trigger Status");
					newColumn1.Width = 180;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate Trigger Time");
					newColumn1.DataComparer = new CompareDatePNL();
					newColumn1.Width = 115;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The expiry limit is the only centred column in this method.
				if (this.PRI_oGrid.Columns.IndexOf("Account Expiry Limit (dd:hh:mm:ss)") == -1)
				{
					newColumn1 = new ColumnEx("Account Expiry Limit (dd:hh:mm:ss)");
					newColumn1.Width = 120;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Center;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Total Exposure") == -1)
				{
					newColumn1 = new ColumnEx("Total Exposure");
					newColumn1.Width = 80;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.VerticalAlignment = VerticalAlignment.Center;
					newColumn1.DataComparer = new CompareDecimal();
					// Total Exposure is placed right after Cumulative Position Limit, or appended
					// if that column is missing. Both exposure columns sort through CompareDecimal
					// rather than CompareDecimalPNLNew, and both are centred vertically.
					num2 = this.PRI_oGrid.Columns.IndexOf("Cumulative Position Limit");
					if (num2 != -1)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 1, newColumn1);
						newColumn1.VisibleIndex = num2 + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				// Current Total Exposure is appended rather than placed beside Total Exposure.
				if (this.PRI_oGrid.Columns.IndexOf("Current Total Exposure") == -1)
				{
					newColumn1 = new ColumnEx("Current Total Exposure");
					newColumn1.Width = 100;
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.VerticalAlignment = VerticalAlignment.Center;
					newColumn1.DataComparer = new CompareDecimal();
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The IB Admin threshold value and three EOD threshold values, for FCM Admin, IB
				// Admin and Trader, are added together. All four are hidden, and the group is
				// keyed on the first name.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Threshold Value (IB Admin)") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Threshold Value (IB Admin)");
					newColumn1.Width = 150;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate EOD Threshold Value (FCM Admin)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate EOD Threshold Value (IB Admin)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate EOD Threshold Value (Trader)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				if (this.PRI_oGrid.Columns.IndexOf("Adjusted Cash for Options") == -1)
				{
					newColumn1 = new ColumnEx("Adjusted Cash for Options");
					newColumn1.Width = 85;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					// The target is three places after Reserved Cash for Options. With that column
					// at 50 and 60 columns in all, the new column goes in at 53. When Reserved
					// Cash for Options is missing, or num2 + 3 is not below Count, the column is
					// appended.
					num2 = this.PRI_oGrid.Columns.IndexOf("Reserved Cash for Options");
					if (num2 != -1 && num2 + 3 < this.PRI_oGrid.Columns.Count)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 3, newColumn1);
						newColumn1.VisibleIndex = num2 + 3;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				if (this.PRI_oGrid.Columns.IndexOf("Available Cash for Options") == -1)
				{
					newColumn1 = new ColumnEx("Available Cash for Options");
					newColumn1.Width = 85;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					// The new column goes right after Adjusted Cash for Options, which the
					// previous block has just added when both are new. This happens only if that
					// column exists and num2 + 3 is below Count; otherwise the column is appended.
					// For example, with Adjusted Cash at 53 of 61 columns, it goes to 54.
					num2 = this.PRI_oGrid.Columns.IndexOf("Adjusted Cash for Options");
					if (num2 != -1 && num2 + 3 < this.PRI_oGrid.Columns.Count)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 1, newColumn1);
						newColumn1.VisibleIndex = num2 + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Downside Remaining") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Downside Remaining");
					newColumn1.Width = 125;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					// Downside Remaining is placed visible right after Account Balance. With
					// Account Balance at 5, it goes to 6.
					num2 = this.PRI_oGrid.Columns.IndexOf("Account Balance");
					if (num2 != -1)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 1, newColumn1);
						newColumn1.VisibleIndex = num2 + 1;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Upside Remaining") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Upside Remaining");
					newColumn1.Width = 115;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					// Upside Remaining takes the slot two after Account Balance. When both are
					// added in one run, the order is Account Balance, Downside, Upside: with
					// Account Balance at 5, Downside sits at 6 and this one at 7. The column is
					// appended when Account Balance is missing or num2 + 2 is not below Count.
					num2 = this.PRI_oGrid.Columns.IndexOf("Account Balance");
					if (num2 != -1 && num2 + 2 < this.PRI_oGrid.Columns.Count)
					{
						this.PRI_oGrid.Columns.Insert(num2 + 2, newColumn1);
						newColumn1.VisibleIndex = num2 + 2;
					}
					else
					{
						this.PRI_oGrid.Columns.Add(newColumn1);
					}
				}
				// Three hidden soft loss limit balances are added together, for FCM Admin, IB
				// Admin and Trader, keyed on the FCM Admin name.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate Soft Loss Limit Balance (FCM Admin)") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (FCM Admin)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (IB Admin)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
					newColumn1 = new ColumnEx("Auto Liquidate Soft Loss Limit Balance (Trader)");
					newColumn1.Width = 175;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// The EOD peak account balance is the last column added; it is hidden and
				// appended.
				if (this.PRI_oGrid.Columns.IndexOf("Auto Liquidate EOD Peak Account Balance") == -1)
				{
					newColumn1 = new ColumnEx("Auto Liquidate EOD Peak Account Balance");
					newColumn1.Width = 145;
					newColumn1.HorizontalAlignment = HorizontalAlignment.Right;
					newColumn1.DataComparer = new CompareDecimalPNLNew();
					newColumn1.Visible = false;
					newColumn1.DefaultVisibility = false;
					this.PRI_oGrid.Columns.Add(newColumn1);
				}
				// These three columns are removed after all additions, so every insert position
				// above was computed while they were still present. Day Open P&L Offset is removed
				// on every run, even though no block here adds it.
				this.PRI_oGrid.RemoveColumn("Net Open Value");
				this.PRI_oGrid.RemoveColumn("Net Open Value Limit");
				this.PRI_oGrid.RemoveColumn("Day Open P&L Offset");
			}
			catch (Exception ex)
			{
				// The exception goes to the shared log first. The grid's columns are then cleared
				// and InitGrid is called, so the half upgraded set is not kept. The columns that
				// result then depend on InitGrid.
				AppMain.PUB_oCommonFuns.addToLog(ex);
				this.ClearColumns(this.PRI_oGrid);
				this.InitGrid();
			}
		}
	}
}
