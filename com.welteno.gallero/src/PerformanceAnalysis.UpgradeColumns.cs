/*
 * Makes the positions and fills grids in this form current: it localizes two menus, loads icons
 * and the header image from embedded resources, and adds columns that a saved grid layout may
 * lack. UpgradeColumns looks up each column by name and acts only when the lookup returns -1, so
 * running it on an already current layout adds nothing. Some checks cover a group, where the first
 * column's absence means the whole group is added. If the migration throws, both grids lose their
 * columns and header rows and are built again by InitGrid.
 */
#define TRACE

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Configuration.Assemblies;

using Xceed.Grid;
using Xceed.Grid.Editors;

using com.prideren.omne;
using com.prideren.omne.ose;

using com.prideren.welteno;


namespace com.welteno.gallero
{
	public partial class PerformanceAnalysis : SavableForm, RqCb
	{
		/// <summary>
		/// Localizes the two grid context menus, then lets the base form localize the rest; an
		/// exception is logged and not rethrown, so a language switch does not fail here.
		/// </summary>
		protected override void OnSelectLanguage() {
			try {
				Phoenix.LocalizeControl(PRI_oMnuPos);
				Phoenix.LocalizeControl(PRI_oMnuFill);
				base.OnSelectLanguage();
			} catch (System.Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}

		/// <summary>
		/// PRI_oIm is cleared before the four icons are added, so calling this again rebuilds the
		/// list with the same indexes, 0 to 3, in the order of the Add calls below.
		/// </summary>
		protected override void LoadIcons() {
			try {
				PRI_oIm.Images.Clear();
				PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
				PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_grey.ico")));
				PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.filter_off.ico")));
				PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.filter_on.ico")));
				PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Positions.png"));
				base.LoadIcons();

				// These two icons go into PRI_oImTbButtons after base.LoadIcons has run.
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.tabbed.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.untabbed.ico")));
			
				// This inner catch only logs a failure in the menu icon setup, so that failure is
				// handled here and never reaches the outer handler.
				try {
					MainFrame.SetMenuIcon("Charts", new ToolStripMenuItem[] { PRI_oMnuTimeBar, PRI_oMnuTimeBar2 });
					MainFrame.SetMenuIcon("Filter", new ToolStripMenuItem[] { PRI_oMnuFilterPos, PRI_oMnuFilterFills });
					MainFrame.SetMenuIcon("Market Data Trade History", new ToolStripMenuItem[] { PRI_oMnuTradeHistory });
					MainFrame.SetMenuIcon("Order Book", new ToolStripMenuItem[] { PRI_oMnuOrderBook, PRI_oMnuOB2 });
					MainFrame.SetMenuIcon("Quote Board", new ToolStripMenuItem[] { PRI_oMnuQB, PRI_oMnuFillQB });
					MainFrame.SetMenuIcon("Recent Orders", new ToolStripMenuItem[] { PRI_oMnuAO, PRI_oMnuAO2 });
					// Users whose type is "3" get the "Trader Dashboard" icon key and all others
					// get "IB Dashboard"; both branches set the icon on the same two menu items.
					if (AppMain.PUB_oLoginDetails.sUserType == "3")
						MainFrame.SetMenuIcon("Trader Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash, PRI_oMnuIBDash2 });
					else
						MainFrame.SetMenuIcon("IB Dashboard", new ToolStripMenuItem[] { PRI_oMnuIBDash, PRI_oMnuIBDash2 });

					// Index 0 is the first icon added above, so reordering those Add calls changes
					// the image on the exit item.
					PRI_oMnuExitPos.Image = PRI_oIm.Images[0];
				} catch (System.Exception oExc) {
					AppMain.PUB_oCommonFuns.addToLog(oExc);
				}
			} catch (System.Exception oExc) {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		
		/// <summary>
		/// Most new columns are hidden and have DefaultVisibility false, so an upgrade does not
		/// change what the user sees. Placement is one of three kinds: appended, inserted at a
		/// fixed index, or inserted after an anchor column found by name, with Add used when the
		/// anchor is missing. After each Insert, VisibleIndex is set to the same number so the
		/// display order matches the collection order.
		/// </summary>
		private void UpgradeColumns() {
			try {
				ColumnEx oCol;
				
				// Appended to the end and left at the column's default visibility, unlike most
				// columns added below.
				if (PRI_oGdPositions.Columns.IndexOf("Account Currency") == -1) {
					oCol = new ColumnEx("Account Currency");
					oCol.Width = 100;
					oCol.Tag = -1;
					PRI_oGdPositions.Columns.Add(oCol);
				}			
				
				if (PRI_oGdPositions.Columns.IndexOf("Avg Open Fill Price") == -1) {
					oCol = new ColumnEx("Avg Open Fill Price");
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Tag = 43;
					oCol.DataComparer = new CompareDecimalPNL();
					// Fixed collection index 16. Columns inserted later at lower indexes shift
					// this one to the right.
					PRI_oGdPositions.Columns.Insert(16, oCol);
					oCol.VisibleIndex = 16;
				}

				if (PRI_oGdPositions.Columns.IndexOf("Account Balance") == -1) {
					oCol = new ColumnEx("Account Balance");
					oCol.Width = 76;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = -1;
					oCol.DataComparer = new CompareDecimalPNL();
					// Inserting at 11 moves every column from index 11 onward one place right. For
					// example, an Avg Open Fill Price column that was just put at 16 ends up at
					// 17.
					PRI_oGdPositions.Columns.Insert(11, oCol);
					oCol.VisibleIndex = 11;
				}

				// A missing Liquidity Indicator also stands for a missing Exchange Access Fee, and
				// both are added together.
				if (PRI_oGdFills.Columns.IndexOf("Liquidity Indicator") == -1) {
					oCol = new ColumnEx("Liquidity Indicator");
					oCol.Width = 80;
					oCol.Tag = 54;
					oCol.DataComparer = new CompareStringPNL();
					oCol.DefaultVisibility = false;
					oCol.Visible = false;
					// The two columns go directly after Fill Price. If Fill Price sits at 7,
					// Liquidity Indicator goes to 8 and Exchange Access Fee to 9. If Fill Price is
					// missing, -1 + 1 gives 0 and both go to the front.
					int Idx = PRI_oGdFills.Columns.IndexOf("Fill Price");
					Idx += 1;
					PRI_oGdFills.Columns.Insert(Idx, oCol);
					oCol.VisibleIndex = Idx;
					
					oCol = new ColumnEx("Exchange Access Fee");
					oCol.Width = 80;
					oCol.Tag = 55;
					oCol.DataComparer = new CompareDecimalPNL();
					oCol.DefaultVisibility = false;
					oCol.Visible = false;
					Idx += 1;
					PRI_oGdFills.Columns.Insert(Idx, oCol);
					oCol.VisibleIndex = Idx;

				}
				
				// "Offer Price" is checked as the marker for all four quote columns, which are
				// appended in this order: Offer Price, Offer Size, Bid Price, Bid Size.
				if (PRI_oGdFills.Columns.IndexOf("Offer Price") == -1) {
					oCol = new ColumnEx("Offer Price");
					oCol.Width = 50;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 57;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdFills.Columns.Add(oCol);

					oCol = new ColumnEx("Offer Size");
					oCol.Width = 50;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 58;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdFills.Columns.Add(oCol);

					oCol = new ColumnEx("Bid Price");
					oCol.Width = 50;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 59;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdFills.Columns.Add(oCol);

					oCol = new ColumnEx("Bid Size");
					oCol.Width = 50;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 60;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdFills.Columns.Add(oCol);
				}

				// This runs whether or not the column was just added. An older Account Balance
				// column whose comparer is not a CompareDecimalPNL gets one here, together with
				// right alignment.
				if (PRI_oGdPositions.Columns["Account Balance"].DataComparer as CompareDecimalPNL == null) {
					PRI_oGdPositions.Columns["Account Balance"].DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns["Account Balance"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				}

				// This removal checks for the column first. The two removals that follow run on
				// every call without a check.
				if (PRI_oGdFills.Columns.IndexOf("Order Create Time") != -1) {
					PRI_oGdFills.RemoveColumn("Order Create Time");
				}
				
				PRI_oGdFills.RemoveColumn("Fill Amount");
				PRI_oGdFills.RemoveColumn("Fill Status");

				// Inserting at the index of Exchange puts Description just before Exchange and
				// moves Exchange one place right.
				if (PRI_oGdPositions.Columns.IndexOf("Description") == -1) {
					int iInsertIndexPos = PRI_oGdPositions.Columns.IndexOf("Exchange");
					oCol = new ColumnEx("Description");
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Width = 120;
					oCol.Tag = -1;
					PRI_oGdPositions.Columns.Insert(iInsertIndexPos, oCol);
					oCol.VisibleIndex = iInsertIndexPos;
				}

				if (PRI_oGdFills.Columns.IndexOf("Description") == -1) {
					int iInsertIndexFills = PRI_oGdFills.Columns.IndexOf("Exchange");
					oCol = new ColumnEx("Description");
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Width = 120;
					oCol.Tag = -1;
					PRI_oGdFills.Columns.Insert(iInsertIndexFills, oCol);
					oCol.VisibleIndex = iInsertIndexFills;
				}

				// "Long Options Value" is the marker for all three options value columns, which
				// are appended together.
				if (PRI_oGdPositions.Columns.IndexOf("Long Options Value") == -1) {
					oCol = new ColumnEx("Long Options Value");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 50;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Short Options Value");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 51;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Closed Options Value");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 52;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
				}

				if (PRI_oGdFills.Columns.IndexOf("Order Tag") == -1) {
					oCol = new ColumnEx("Order Tag");
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Width = 125;
					oCol.Tag = 61;
					PRI_oGdFills.Columns.Add(oCol);
				}

				// The three change columns follow Last Price in order. If Last Price is at 9, Net
				// Change goes to 10, Percent Change to 11 and Net Tick Change to 12. If Last Price
				// is missing, all three are appended. Net Change alone keeps its default
				// visibility.
				if (PRI_oGdPositions.Columns.IndexOf("Net Change") == -1) {
					oCol = new ColumnEx("Net Change");
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Width = 54;
					oCol.Tag = -1;
					oCol.DataComparer = new CompareDecimalPNL();
					int iInsertIndexPos = PRI_oGdPositions.Columns.IndexOf("Last Price");
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}

					oCol = new ColumnEx("Percent Change");
					oCol.Width = 48;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Tag = -1;
					oCol.DataComparer = new CompareDecimalPNL();
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 2, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 2;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}
					
					oCol = new ColumnEx("Net Tick Change");
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Width = 54;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Tag = -1;
					oCol.DataComparer = new CompareDecimalPNL();
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 3, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 3;
					}
					else
						PRI_oGdPositions.Columns.Add(oCol);
				}

				// This column sorts with CompareDecimalPNLNew and is placed right after Fill Time
				// Stamp when that column exists.
				if (PRI_oGdFills.Columns.IndexOf("Trade Date (ccyymmdd)") == -1) {
					oCol = new ColumnEx("Trade Date (ccyymmdd)");
					oCol.Width = 85;
					oCol.Tag = 62;
					oCol.DataComparer = new CompareDecimalPNLNew();
					int iInsertIndexPos = PRI_oGdFills.Columns.IndexOf("Fill Time Stamp");
					if (iInsertIndexPos != -1) {
						PRI_oGdFills.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else
						PRI_oGdFills.Columns.Add(oCol);
				}

				// The check uses "Reserved Margin", but the block appends four columns starting
				// with Margin Rate. A layout that lacks Reserved Margin therefore gets Margin Rate
				// as well.
				if (PRI_oGdPositions.Columns.IndexOf("Reserved Margin") == -1) {
					oCol = new ColumnEx("Margin Rate");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.Tag = -1;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
					oCol = new ColumnEx("Reserved Margin");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 54;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
					oCol = new ColumnEx("Position Reserved Margin");
					oCol.Width = 95;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 55;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
					oCol = new ColumnEx("Orders Reserved Margin");
					oCol.Width = 95;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 56;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
				}

				// "Implied Net Qty" is the marker for both implied columns.
				if (PRI_oGdPositions.Columns.IndexOf("Implied Net Qty") == -1) {
					oCol = new ColumnEx("Implied Net Qty");
					oCol.Width = 60;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 57;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Implied Margin Reserved");
					oCol.Width = 85;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 58;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
				}

				if (PRI_oGdPositions.Columns.IndexOf("SMAC Open Leg Qty") == -1) {
					oCol = new ColumnEx("SMAC Open Leg Qty");
					oCol.Width = 85;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 70;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);
				}

				// The positions grid and the fills grid are upgraded separately; each one places
				// Account Name right after its own Account column.
				if (PRI_oGdPositions.Columns.IndexOf("Account Name") == -1) {
					oCol = new ColumnEx("Account Name");
					oCol.Width = 85;
					oCol.Tag = -1;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					int iInsertIndexPos = PRI_oGdPositions.Columns.IndexOf("Account");
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}
				}

				if (PRI_oGdFills.Columns.IndexOf("Account Name") == -1) {
					oCol = new ColumnEx("Account Name");
					oCol.Width = 85;
					oCol.Tag = -1;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					int iInsertIndexPos = PRI_oGdFills.Columns.IndexOf("Account");
					if (iInsertIndexPos != -1) {
						PRI_oGdFills.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdFills.Columns.Add(oCol);
					}
				}

				// Exchange is looked up again here, so its index already counts a Description
				// column inserted above. Product goes to that index plus 1 and Instrument Type to
				// plus 2.
				if (PRI_oGdPositions.Columns.IndexOf("Product") == -1) {
					oCol = new ColumnEx("Product");
					oCol.Width = 58;
					oCol.Tag = -1;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					int iInsertIndexPos = PRI_oGdPositions.Columns.IndexOf("Exchange");
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}

					oCol = new ColumnEx("Instrument Type");
					oCol.Width = 62;
					oCol.Tag = -1;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 2, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 2;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}
				}

				// The Day P&L check also covers Day P&L Offset, and both are appended.
				if (PRI_oGdPositions.Columns.IndexOf("Day P&L") == -1) {
					oCol = new ColumnEx("Day P&L");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 76;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Day P&L Offset");
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 77;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimalPNL();
					PRI_oGdPositions.Columns.Add(oCol);

				}

				// "Day Open P&L" is the marker for three columns: Day Open P&L, Day Closed P&L and
				// Overnight Margin.
				if (PRI_oGdPositions.Columns.IndexOf("Day Open P&L") == -1) {
					oCol = new ColumnEx("Day Open P&L");
					oCol.DataComparer = new CompareDecimalPNLNew();
					oCol.Width = 75;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 78;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Day Closed P&L");
					oCol.DataComparer = new CompareDecimalPNLNew();
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 79;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdPositions.Columns.Add(oCol);

					oCol = new ColumnEx("Overnight Margin");
					oCol.DataComparer = new CompareDecimalPNLNew();
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 80;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					PRI_oGdPositions.Columns.Add(oCol);
				}

				// The anchor is Day Closed P&L, which the block above appends. On a first upgrade
				// the offset column therefore lands right after it, near the end.
				if (PRI_oGdPositions.Columns.IndexOf("Day Closed P&L Offset") == -1) {
					oCol = new ColumnEx("Day Closed P&L Offset");
					oCol.DataComparer = new CompareDecimalPNLNew();
					oCol.Width = 80;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 82;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					int iInsertIndexPos = PRI_oGdPositions.Columns.IndexOf("Day Closed P&L");
					if (iInsertIndexPos != -1) {
						PRI_oGdPositions.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdPositions.Columns.Add(oCol);
					}
				}

				// The anchor is Bid Size, which is added by the quote block earlier, so Trade
				// Price follows the four quote columns.
				if (PRI_oGdFills.Columns.IndexOf("Trade Price") == -1) {
					oCol = new ColumnEx("Trade Price");
					oCol.Width = 50;
					oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oCol.Tag = 63;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					int iInsertIndexPos = PRI_oGdFills.Columns.IndexOf("Bid Size");
					if (iInsertIndexPos != -1) {
						PRI_oGdFills.Columns.Insert(iInsertIndexPos + 1, oCol);
						oCol.VisibleIndex = iInsertIndexPos + 1;
					}
					else {
						PRI_oGdFills.Columns.Add(oCol);
					}
				}
				
				// This removal from the positions grid runs on every call.
				PRI_oGdPositions.RemoveColumn("Day Open P&L Offset");
			} catch ( System.Exception e ) {
				// If any step fails, the migration is not resumed. Both grids are emptied and
				// InitGrid builds them again, so changes made before the failure are discarded.
				AppMain.PUB_oCommonFuns.addToLog(e);
				ClearColumns(PRI_oGdPositions);
				ClearColumns(PRI_oGdFills);
				InitGrid();
			}
		}

		/// <summary>
		/// Empties the fixed header rows first, then the columns. An exception here is only logged,
		/// so the caller still goes on to InitGrid.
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
    }
}
