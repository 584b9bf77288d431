/*
 * Brings a quote grid whose columns may come from an older saved layout up to the current column
 * set, changing it in place through the grid's Columns collection. It renames one column's header,
 * removes retired columns and adds each missing column hidden, with its width, alignment, Tag and
 * sort comparer. Most blocks check a single key column and add a whole group when it is missing.
 * New columns are placed after or before anchor columns that earlier blocks ensure, so the order
 * of the blocks matters. If any step throws, the error is logged and the grid is cleared and
 * rebuilt by InitGrid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;


using com.prideren.omne.ose;
using Microsoft.Office.Interop.Excel;

namespace com.welteno.gallero
{
	[Serializable]
	public partial class QuoteBoard : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
	{
		/// <summary>
		/// Runs against PRI_oGrid's current columns and returns nothing. Every add is guarded by an
		/// IndexOf test on the column name, so a second run on an upgraded grid adds nothing. A
		/// group of columns is keyed only on its first name: if that one exists, the rest of the
		/// group are not checked, even if they are missing. New columns get Visible and
		/// DefaultVisibility false, so the upgrade adds choices to the layout without changing what
		/// is on screen.
		/// </summary>
		private void UpgradeColumns()
		{
			try
			{
				// i is reused throughout as the index returned by IndexOf, which is -1 when the
				// name is absent; each block reads it fresh before using it as an insert position.
				int i = 0;
				ColumnEx oColumnEx;
				// Only the header text changes here. Title is set to the same text as BaseText
				// followed by AdditionalText, the time zone suffix from StringTable.
				if (PRI_oGrid.Columns.IndexOf("Time Stamp") != -1)
				{
					oColumnEx = (ColumnEx)PRI_oGrid.Columns["Time Stamp"];
					oColumnEx.BaseText = "Update Time";
					oColumnEx.AdditionalText = StringTable.TIMEZONE;
					oColumnEx.Title = "Update Time" + StringTable.TIMEZONE;
				}

				// The index found by the test is used directly to remove the column by position.
				if ((i = PRI_oGrid.Columns.IndexOf("Contract Status")) != -1)
				{
					PRI_oGrid.Columns.RemoveAt(i);
				}

				// Percent Change, Market Mode, Open Interest and VWAP are each appended at the end
				// when missing. They become anchors for the Net Tick Change and VWAP Long blocks
				// further down.
				if (PRI_oGrid.Columns.IndexOf("Percent Change") == -1)
				{
					oColumnEx = new ColumnEx("Percent Change");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 61;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Market Mode") == -1)
				{
					oColumnEx = new ColumnEx("Market Mode");
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 62;
					oColumnEx.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Open Interest") == -1)
				{
					oColumnEx = new ColumnEx("Open Interest");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 63;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("VWAP") == -1)
				{
					oColumnEx = new ColumnEx("VWAP");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 64;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Unlike Contract Status above, this one is removed through the grid's
				// RemoveColumn by name, and the index stored in i is not used.
				if ((i = PRI_oGrid.Columns.IndexOf("Exchange Symbol")) != -1)
				{
					PRI_oGrid.RemoveColumn("Exchange Symbol");
				}

				// Bid Count and Ask Count are added as a pair keyed on Bid Count alone, at fixed
				// positions instead of next to an anchor. Those positions assume the layout
				// already holds at least that many columns.
				if (PRI_oGrid.Columns.IndexOf("Bid Count") == -1)
				{
					oColumnEx = new ColumnEx("Bid Count");
					oColumnEx.Width = 46;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 71;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;

					// Insert sets the position in the collection and VisibleIndex sets the display
					// position; both get the same number so the column shows where it was placed.
					PRI_oGrid.Columns.Insert(5, oColumnEx);
					oColumnEx.VisibleIndex = (5);

					oColumnEx = new ColumnEx("Ask Count");
					oColumnEx.Width = 46;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 72;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;

					// Position 12 is counted after Bid Count has gone in at 5, so columns that
					// were at 5 through 11 before this block are now at 6 through 12, and Ask
					// Count lands in front of what was at 11.
					PRI_oGrid.Columns.Insert(12, oColumnEx);
					oColumnEx.VisibleIndex = (12);
				}
				if (PRI_oGrid.Columns.IndexOf("Product") == -1)
				{
					oColumnEx = new ColumnEx("Product");
					oColumnEx.Width = 58;
					oColumnEx.Tag = 27;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareString();

					// Inserting at 2 shifts every column at 2 or beyond one place right; if Bid
					// Count and Ask Count were just added at 5 and 12, they end up at 6 and 13.
					PRI_oGrid.Columns.Insert(2, oColumnEx);
					oColumnEx.VisibleIndex = (2);
				}
				if (PRI_oGrid.Columns.IndexOf("Expiration Time") == -1)
				{
					// Expiry's index is read before the new column is built; inserting at that
					// index puts Expiration Time just before Expiry and pushes Expiry one place
					// right.
					i = PRI_oGrid.Columns.IndexOf("Expiry");
					oColumnEx = new ColumnEx("Expiration Time");
					oColumnEx.Width = 75;
					oColumnEx.Tag = 76;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareString();
					// When there is no Expiry column, the new column is appended at the end
					// instead.
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}
				// Instrument Type, Strike Price and Put Call Indicator are a group keyed on
				// Instrument Type alone, all appended at the end in that order.
				if (PRI_oGrid.Columns.IndexOf("Instrument Type") == -1)
				{
					oColumnEx = new ColumnEx("Instrument Type");
					oColumnEx.Width = 62;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 29;
					oColumnEx.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Strike Price");
					oColumnEx.Width = 62;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 77;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Put Call Indicator");
					oColumnEx.Width = 62;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 78;
					oColumnEx.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oColumnEx);
				}
				// Appended at the end. Like the other new columns, it has a DataComparer, which
				// sets how rows sort by that column.
				if (PRI_oGrid.Columns.IndexOf("Underlying Symbol") == -1)
				{
					oColumnEx = new ColumnEx("Underlying Symbol");
					oColumnEx.Width = 62;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 81;
					oColumnEx.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Open Volume being present is taken as the sign of a layout holding all six
				// retired columns, so they are removed together by name only after that single
				// check.
				if (PRI_oGrid.Columns.IndexOf("Open Volume") != -1)
				{
					PRI_oGrid.RemoveColumn("Open Volume");
					PRI_oGrid.RemoveColumn("Position");
					PRI_oGrid.RemoveColumn("Bid Tick");
					PRI_oGrid.RemoveColumn("Ask Tick");
					PRI_oGrid.RemoveColumn("Last Trade Tick");
					PRI_oGrid.RemoveColumn("Trade Type");
				}

				// Projected and Preliminary Settlement Price are checked and appended separately,
				// each 100 wide and right aligned with a decimal comparer.
				if (PRI_oGrid.Columns.IndexOf("Projected Settlement Price") == -1)
				{
					oColumnEx = new ColumnEx("Projected Settlement Price");
					oColumnEx.Width = 100;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 79;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Preliminary Settlement Price") == -1)
				{
					oColumnEx = new ColumnEx("Preliminary Settlement Price");
					oColumnEx.Width = 100;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 80;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Sorting by this column goes through CompareDateCCYYMMDD rather than plain string
				// order.
				if (PRI_oGrid.Columns.IndexOf("Settlement Date") == -1)
				{
					oColumnEx = new ColumnEx("Settlement Date");
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 85;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Prev Day Volume, Volume Bought and Volume Sold are a group keyed on Prev Day
				// Volume. Prev Day Volume is later the anchor for Prev Day High and Low.
				if (PRI_oGrid.Columns.IndexOf("Prev Day Volume") == -1)
				{
					oColumnEx = new ColumnEx("Prev Day Volume");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 86;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Volume Bought");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 87;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Volume Sold");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 88;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Opening and Closing Price Indicator are added as a pair keyed on the first name,
				// with right alignment and decimal comparers.
				if (PRI_oGrid.Columns.IndexOf("Opening Price Indicator") == -1)
				{
					oColumnEx = new ColumnEx("Opening Price Indicator");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 100;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 89;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Closing Price Indicator");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 100;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 90;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Option Delta") == -1)
				{
					oColumnEx = new ColumnEx("Option Delta");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 92;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// The five mid price columns are keyed on Last Mid Price alone and appended in the
				// order Last, Open, High, Low, Close.
				if (PRI_oGrid.Columns.IndexOf("Last Mid Price") == -1)
				{
					oColumnEx = new ColumnEx("Last Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 93;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Open Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 94;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("High Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 95;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Low Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 96;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("Close Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 97;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Net Change Mid Price and % Change Mid Price are a pair keyed on the first name.
				if (PRI_oGrid.Columns.IndexOf("Net Change Mid Price") == -1)
				{
					oColumnEx = new ColumnEx("Net Change Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 98;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);

					oColumnEx = new ColumnEx("% Change Mid Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 99;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Net Tick Change") == -1)
				{
					oColumnEx = new ColumnEx("Net Tick Change");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 54;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 100;
					oColumnEx.DataComparer = new CompareDecimal();
					// Percent Change is ensured earlier in this method, so this lookup normally
					// finds it. Inserting at i + 1 puts Net Tick Change right after it; for
					// example, with Percent Change at 20, the new column goes to 21.
					i = PRI_oGrid.Columns.IndexOf("Percent Change");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						// When Percent Change cannot be found, the column is appended at the end
						// instead.
						PRI_oGrid.Columns.Add(oColumnEx);
					}

				}

				// Msgs/Sec must exist before the blocks below, which insert many columns in front
				// of it. Its Tag is -1, while every other column added in this method gets a
				// positive tag.
				if (PRI_oGrid.Columns.IndexOf("Msgs/Sec") == -1)
				{
					oColumnEx = new ColumnEx("Msgs/Sec");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = -1;
					oColumnEx.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				// Screen Delta also carries a Tag of -1, and it is the only new column whose
				// DoNotShow is set here.
				if (PRI_oGrid.Columns.IndexOf("Screen Delta") == -1)
				{
					oColumnEx = new ColumnEx("Screen Delta");
					oColumnEx.Width = 90;
					oColumnEx.Tag = -1;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DoNotShow = false;
					oColumnEx.DataComparer = new CompareDecimal();
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					PRI_oGrid.Columns.Add(oColumnEx);
				}

				if (PRI_oGrid.Columns.IndexOf("Settlement Method") == -1)
				{
					oColumnEx = new ColumnEx("Settlement Method");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 107;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;

					// Inserting at Msgs/Sec's own index places the new column just before it and
					// pushes Msgs/Sec one place right. That is why each later block that inserts
					// before Msgs/Sec looks up its index again. This column and Is MIFID Regulated
					// Market get no DataComparer.
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("Margin Rate") == -1)
				{
					oColumnEx = new ColumnEx("Margin Rate");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 108;
					oColumnEx.DataComparer = new CompareDecimal();

					// Looked up again because the Settlement Method insert above may have moved
					// Msgs/Sec one place right.
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				// Same pattern: fresh lookup of Msgs/Sec, insert just before it, append at the end
				// if it is missing.
				if (PRI_oGrid.Columns.IndexOf("Is MIFID Regulated Market") == -1)
				{
					oColumnEx = new ColumnEx("Is MIFID Regulated Market");
					oColumnEx.Width = 100;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 109;
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				// Lean Price also goes before Msgs/Sec. The High Price Limit block below uses it
				// as its anchor.
				if (PRI_oGrid.Columns.IndexOf("Lean Price") == -1)
				{
					oColumnEx = new ColumnEx("Lean Price");
					oColumnEx.Width = 110;
					oColumnEx.Tag = 110;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("VWAP Long") == -1)
				{
					oColumnEx = new ColumnEx("VWAP Long");
					oColumnEx.Width = 110;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.Tag = 115;
					oColumnEx.DataComparer = new CompareDecimal();
					// VWAP is ensured earlier in this method; inserting at i + 1 places VWAP Long
					// directly after it.
					i = PRI_oGrid.Columns.IndexOf("VWAP");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("Expiration Date") == -1)
				{
					oColumnEx = new ColumnEx("Expiration Date");
					oColumnEx.Width = 75;
					oColumnEx.Tag = 116;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					// Expiry has moved one place right if Expiration Time was inserted before it
					// above. Inserting at Expiry's current index puts Expiration Date between
					// Expiration Time and Expiry. For example, Expiry at 8 gives Expiration Time 8
					// and Expiry 9, then Expiration Date 9 and Expiry 10.
					i = PRI_oGrid.Columns.IndexOf("Expiry");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}
				if (PRI_oGrid.Columns.IndexOf("High Price Limit") == -1)
				{
					oColumnEx = new ColumnEx("High Price Limit");
					oColumnEx.Width = 62;
					oColumnEx.Tag = 117;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					// i stays fixed for both columns of this pair. High Price Limit goes at i + 1,
					// right after Lean Price, and Low Price Limit goes at i + 2, right after High
					// Price Limit.
					i = PRI_oGrid.Columns.IndexOf("Lean Price");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Low Price Limit");
					oColumnEx.Width = 62;
					oColumnEx.Tag = 118;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					// Reuses the result of the Lean Price lookup, so Low Price Limit is appended
					// too if the anchor was missing.
					if (i != -1)
					{

						PRI_oGrid.Columns.Insert(i + 2, oColumnEx);
						oColumnEx.VisibleIndex = (i + 2);

					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);

					}

				}
				if (PRI_oGrid.Columns.IndexOf("Prev Day High") == -1)
				{
					oColumnEx = new ColumnEx("Prev Day High");
					oColumnEx.Width = 62;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 120;
					oColumnEx.DataComparer = new CompareDecimal();
					// Same fixed anchor pattern: Prev Day High goes at i + 1 and Prev Day Low at i
					// + 2, directly after Prev Day Volume in that order.
					i = PRI_oGrid.Columns.IndexOf("Prev Day Volume");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Prev Day Low");
					oColumnEx.Width = 62;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Tag = 121;
					oColumnEx.DataComparer = new CompareDecimal();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 2, oColumnEx);
						oColumnEx.VisibleIndex = (i + 2);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("Unit of Measure") == -1)
				{
					oColumnEx = new ColumnEx("Unit of Measure");
					oColumnEx.Width = 62;
					oColumnEx.Tag = 122;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareString();
					// Msgs/Sec is looked up once and i is then held for all twelve columns of this
					// group. Each one goes at i plus its position in the group, so they end up in
					// sequence just before Msgs/Sec, which moves right by twelve. For example,
					// with Msgs/Sec at 50, Unit of Measure goes to 50, Unit of Measure Qty to 51,
					// and Msgs/Sec ends at 62.
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Unit of Measure Qty");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 123;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					// When Msgs/Sec is missing, every column in this group is appended instead,
					// which keeps the same relative order.
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					// The date columns of this group all use CompareDateCCYYMMDD for sorting and
					// share width 80.
					oColumnEx = new ColumnEx("First Notice Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 124;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 2, oColumnEx);
						oColumnEx.VisibleIndex = (i + 2);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Last Notice Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 125;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 3, oColumnEx);
						oColumnEx.VisibleIndex = (i + 3);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("First Trading Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 126;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 4, oColumnEx);
						oColumnEx.VisibleIndex = (i + 4);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Last Trading Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 127;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 5, oColumnEx);
						oColumnEx.VisibleIndex = (i + 5);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("First Delivery Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 128;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 6, oColumnEx);
						oColumnEx.VisibleIndex = (i + 6);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Last Delivery Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 129;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 7, oColumnEx);
						oColumnEx.VisibleIndex = (i + 7);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("First Position Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 130;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 8, oColumnEx);
						oColumnEx.VisibleIndex = (i + 8);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Last Position Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 131;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 9, oColumnEx);
						oColumnEx.VisibleIndex = (i + 9);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("First Holdings Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 132;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						// The offset for First Holdings Date comes from the constant BIDDELTA,
						// while its neighbours use literal offsets.
						PRI_oGrid.Columns.Insert(i + BIDDELTA, oColumnEx);
						oColumnEx.VisibleIndex = (i + BIDDELTA);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Last Holdings Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 133;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						// Last Holdings Date is the last of the twelve and sits at offset 11 from
						// the original Msgs/Sec index.
						PRI_oGrid.Columns.Insert(i + 11, oColumnEx);
						oColumnEx.VisibleIndex = (i + 11);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}
				if (PRI_oGrid.Columns.IndexOf("Session Type") == -1)
				{
					oColumnEx = new ColumnEx("Session Type");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 134;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareString();
					// Unlike the Unit of Measure group, all three columns here are inserted at the
					// same unchanged index i. Each later insert pushes the earlier ones right, so
					// the final order is Trading Venue, Consolidated Volume, Session Type,
					// Msgs/Sec. For example, with Msgs/Sec at 40, they end at 40, 41, 42 and 43.
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Consolidated Volume");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 90;
					oColumnEx.Tag = 135;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					// At this point i is the slot where Session Type went, so this insert goes in
					// front of Session Type.
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Trading Venue");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 136;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareString();
					// Inserted at the same i again, so Trading Venue ends up first of the three.
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				// Each single column below reads Msgs/Sec's index again, because every block
				// before it may have moved that column.
				if (PRI_oGrid.Columns.IndexOf("Tick") == -1)
				{
					oColumnEx = new ColumnEx("Tick");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 48;
					oColumnEx.Tag = 24;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();

					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				// The widest of the new columns at 130, placed just before Msgs/Sec.
				if (PRI_oGrid.Columns.IndexOf("Previous Day's Adjusted Close Price") == -1)
				{
					oColumnEx = new ColumnEx("Previous Day's Adjusted Close Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 130;
					oColumnEx.Tag = 137;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				// Consolidated Trade Size follows the same insert-before-Msgs/Sec pattern with a
				// decimal comparer.
				if (PRI_oGrid.Columns.IndexOf("Consolidated Trade Size") == -1)
				{
					oColumnEx = new ColumnEx("Consolidated Trade Size");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Tag = 138;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("Official Open Price") == -1)
				{
					oColumnEx = new ColumnEx("Official Open Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 70;
					oColumnEx.Tag = 139;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					// This group uses i, i + 1 and i + 2 from one lookup, so Official Open Price,
					// Official Close Trade Price and Official Close Date stay in that order just
					// before Msgs/Sec.
					i = PRI_oGrid.Columns.IndexOf("Msgs/Sec");
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i, oColumnEx);
						oColumnEx.VisibleIndex = (i);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					oColumnEx = new ColumnEx("Official Close Trade Price");
					oColumnEx.HorizontalAlignment = HorizontalAlignment.Right;
					oColumnEx.Width = 80;
					oColumnEx.Tag = 140;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDecimal();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 1, oColumnEx);
						oColumnEx.VisibleIndex = (i + 1);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}

					// The only column of this group that sorts with the date comparer instead of
					// the decimal one.
					oColumnEx = new ColumnEx("Official Close Date");
					oColumnEx.Width = 80;
					oColumnEx.Tag = 141;
					oColumnEx.Visible = false;
					oColumnEx.DefaultVisibility = false;
					oColumnEx.DataComparer = new CompareDateCCYYMMDD();
					if (i != -1)
					{
						PRI_oGrid.Columns.Insert(i + 2, oColumnEx);
						oColumnEx.VisibleIndex = (i + 2);
					}
					else
					{
						PRI_oGrid.Columns.Add(oColumnEx);
					}
				}

				((ColumnEx)PRI_oGrid.Columns["Prev Day Volume"]).HorizontalAlignment = HorizontalAlignment.Right;
				((ColumnEx)PRI_oGrid.Columns["Volume Bought"]).HorizontalAlignment = HorizontalAlignment.Right;
				((ColumnEx)PRI_oGrid.Columns["Volume Sold"]).HorizontalAlignment = HorizontalAlignment.Right;

				// Runs on every call, not only when Expiry is new, so an existing Expiry column
				// also gets its comparer replaced with CompareDateMMMYY. The right-alignment lines
				// just above likewise apply whether or not those three volume columns were added
				// on this run.
				if ((i = PRI_oGrid.Columns.IndexOf("Expiry")) != -1) PRI_oGrid.Columns["Expiry"].DataComparer = new CompareDateMMMYY();
			}
			catch (Exception e)
			{
				// Any exception from any step above lands here, including one from a position that
				// does not exist or a column name that cannot be found.
				AppMain.PUB_oCommonFuns.addToLog(e);

				// Clear all columns if there's an error & restart
				ClearColumns(PRI_oGrid);
				// Clearing comes first, because a failure partway through can leave only some
				// columns added or moved; InitGrid then rebuilds the grid's columns from a blank
				// grid.
				InitGrid();
			}
		}
	}
}
