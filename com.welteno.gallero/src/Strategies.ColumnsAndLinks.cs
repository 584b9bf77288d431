/*
 * Builds and upgrades the column layouts of the strategy form's grids, adds an owner-drawn mode
 * panel to the status bar, and overlays input controls with clickable link labels. InitEvents
 * drives the setup: it builds the links first, then brings the main options grid (PRI_oGrid) and
 * the underlying grid (PRI_oGdU) up to the current column set, then rebuilds or initialises the
 * three grids and wires their events. The upgrade steps only add columns that are missing, so they
 * can run on a layout that was already upgraded. Link labels and their controls are kept in two
 * dictionaries, PRI_oLinkToControl and PRI_oControlToLink, which later layout code reads by
 * control. Column names that differ only by a trailing space are separate columns, and each gets
 * its own insert.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Microsoft.CSharp;
using System.ComponentModel;

namespace com.welteno.gallero     
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Generated Code

		#region AutoComplete Binding
		/// <summary>
		/// Re-attaches a TextBox's autocomplete list through its non-public "stringSource" field.
		/// If no source exists and there are items, it builds one from the items and calls its Bind
		/// with the window handle and current mode. If a source exists, it calls
		/// ReleaseAutoComplete, clears the field and, when there are items, calls itself once; that
		/// second call finds the field null and takes the bind branch. A null box, or an empty list
		/// with no source, does nothing. CreateControl runs first so that textBox.Handle refers to
		/// a created window.
		/// </summary>
		private void ForceAutoCompleteBind(TextBox textBox) { if (textBox != null) { textBox.CreateControl(); string[] Items = textBox.AutoCompleteCustomSource.Cast<string>().ToArray(); FieldInfo stringSourceFieldInfo = typeof(TextBox).GetField("stringSource", BindingFlags.Instance | BindingFlags.NonPublic); object StringSource = stringSourceFieldInfo.GetValue(textBox); if (StringSource == null && Items.Length > 0) { StringSource = Activator.CreateInstance(stringSourceFieldInfo.FieldType, new object[] { Items }); stringSourceFieldInfo.SetValue(textBox, StringSource); MethodInfo methodInfo = StringSource.GetType().GetMethod("Bind"); bool result = (bool)methodInfo.Invoke(StringSource, new object[] { new HandleRef(textBox, (textBox.Handle)), textBox.AutoCompleteMode }); } else if (StringSource != null) { MethodInfo methodInfo = StringSource.GetType().GetMethod("ReleaseAutoComplete"); methodInfo.Invoke(StringSource, null); stringSourceFieldInfo.SetValue(textBox, null); if (Items.Length > 0) ForceAutoCompleteBind(textBox); } } }
		#endregion

		//***************************************************************************
		//***************************************************************************
		//************************** Status Bar last panel **************************
		//***************************************************************************
		//***************************************************************************
		//*************************** Independent methods ***************************
		//***************************************************************************
		//***************************************************************************
		private void AdjustStatusBar()
		{
			// Failures are only logged, so a panel that was inserted before the exception stays in
			// the status bar.
			try
			{

				PRI_oSbpMode = new StatusBarPanel();
				PRI_oSbpMode.Alignment = HorizontalAlignment.Center;
				PRI_oSbpMode.BorderStyle = StatusBarPanelBorderStyle.None;
				PRI_oSbpMode.Style = StatusBarPanelStyle.OwnerDraw;
				PRI_oSbpMode.MinWidth = 0;
				// The mode panel goes right after the DivAbs panel; if DivAbs is not in Panels,
				// IndexOf gives -1 and the panel is inserted at position 0.
				PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(DivAbs) + 1, PRI_oSbpMode);
				AddDividerToPanel(PRI_oSbpMode);
				// When the market mode is hidden, both the mode panel and the panel right after it
				// are set to zero width, so neither shows.
				if (AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions == false)
				{
					// Otherwise the LED width grows by the mode panel's width, for example an
					// original width of 60 plus a panel width of 100 gives 160.
					PRI_oSbpMode.Width = 0;
					PRI_oSbMain.Panels[(PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1)].Width = 0;
				}
				else
					PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
			}
			catch (Exception oExp)
			{
				
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}

		}

		/// <summary>
		/// Brings a loaded options grid layout up to the current column set. A layout missing any
		/// of the three key columns is thrown away and rebuilt by InitGrid. After that, every block
		/// runs only when its column is missing, so columns InitGrid already made are left alone.
		/// Open Interest columns are always removed when present.
		/// </summary>
		private void UpgradeColumns()
		{
			try
			{
                // The test uses OR, so one missing key column is enough to rebuild the whole grid.
                if(PRI_oGrid.Columns.IndexOf("Symbol") == -1 || PRI_oGrid.Columns.IndexOf("Symbol ") == -1 || PRI_oGrid.Columns.IndexOf("Percent Change ") == -1)
				{
					// Header rows are cleared before the columns, in the same order ClearColumns
					// uses.
					PRI_oGrid.FixedHeaderRows.Clear();
					PRI_oGrid.Columns.Clear();
					InitGrid();
				}
				int iColIndex;
				if ((iColIndex = PRI_oGrid.Columns.IndexOf("Open Interest")) != -1)
				{
					PRI_oGrid.Columns.RemoveAt(iColIndex);	
				}
				if ((iColIndex = PRI_oGrid.Columns.IndexOf("Open Interest ")) != -1)
				{
					PRI_oGrid.Columns.RemoveAt(iColIndex);	
				}
				
				// The new column goes right after "Volume". For example, Volume at 10 puts Close
				// Trade Price at 11. If Volume is absent, IndexOf gives -1 and the column goes to
				// index 0.
				if (PRI_oGrid.Columns.IndexOf("Close Trade Price") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Volume");					
					ColumnEx new_col_Local = new ColumnEx("Close Trade Price");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 13;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 100;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					// Setting VisibleIndex to the same position keeps the displayed order in step
					// with the collection order.
					new_col_Local.VisibleIndex = iColIndex + 1;                    
				}
				if (PRI_oGrid.Columns.IndexOf("Close Trade Price ") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Volume ");					
					ColumnEx new_col_Local = new ColumnEx("Close Trade Price ");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 13;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 100;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex + 1;                    
				}
				// This block depends on the Close Trade Price block above having run first. With
				// Volume at 10, Close Trade Price lands at 11 and Settlement Price at 12.
				if (PRI_oGrid.Columns.IndexOf("Settlement Price") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Close Trade Price");					
					ColumnEx new_col_Local = new ColumnEx("Settlement Price");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 50;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 100;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex + 1;                    
				}
				if (PRI_oGrid.Columns.IndexOf("Settlement Price ") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Close Trade Price ");					
					ColumnEx new_col_Local = new ColumnEx("Settlement Price ");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 50;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 100;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex + 1;                    
				}
				// Option Delta is inserted at Strike's own index, so it sits just before Strike
				// and pushes Strike one place to the right.
				if (PRI_oGrid.Columns.IndexOf("Option Delta") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Strike");					
					ColumnEx new_col_Local = new ColumnEx("Option Delta");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 92;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 80;
					PRI_oGrid.Columns.Insert(iColIndex, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex;                    
				}
				// Unlike the other pair members, "Option Delta " is appended at the end instead of
				// placed next to an anchor column.
				if (PRI_oGrid.Columns.IndexOf("Option Delta ") == -1)
				{
					ColumnEx new_col_Local = new ColumnEx("Option Delta ");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = 92;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Width = 80;
					PRI_oGrid.Columns.Add(new_col_Local);
				}
				if (PRI_oGrid.Columns.IndexOf("Mid") == -1)
				{
					// Mid goes directly after Bid, or at index 0 when Bid is absent.
					iColIndex = PRI_oGrid.Columns.IndexOf("Bid");					
					ColumnEx new_col_Local = new ColumnEx("Mid");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = -1;//If there is no welteno mapping, then negative value should be used, NotMapped Columns...
					new_col_Local.Width = 60;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex + 1;                   
				}
				if (PRI_oGrid.Columns.IndexOf("Mid ") == -1)
				{
					iColIndex = PRI_oGrid.Columns.IndexOf("Bid ");					
					ColumnEx new_col_Local = new ColumnEx("Mid ");
					new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					new_col_Local.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					new_col_Local.Tag = -1;//If there is no welteno mapping, then negative value should be used, NotMapped Columns...
					new_col_Local.Width = 60;
					PRI_oGrid.Columns.Insert(iColIndex + 1, new_col_Local);
					new_col_Local.VisibleIndex = iColIndex + 1;                   
				}
			}
			catch (Exception oExc)
			{
				// Any failure throws away the partly upgraded layout: the grid is cleared and
				// rebuilt with InitGrid. An exception from InitGrid here is not caught by this
				// method.
				AppMain.PUB_oCommonFuns.addToLog(oExc);
				ClearColumns(PRI_oGrid);
				InitGrid();
			}
		}

		/// <summary>
		/// Adds missing columns to the underlying grid. Each block checks only its first column
		/// name and then adds the whole group, so a group counts as present once its first name
		/// exists. Numeric columns get CompareDecimal so they sort by value. Failures are only
		/// logged, and the columns added before the failure stay in place.
		/// </summary>
		private void UpgradeColumnsU()
		{
			try
			{
					if (PRI_oGdU.Columns.IndexOf("Prev Day Volume") == -1)
					{

						ColumnEx new_col_Local;						
						new_col_Local = new ColumnEx("Prev Day Volume");
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 86;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("Volume Bought");
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 87;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("Volume Sold");
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 88;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);                        
					}

                    // Settlement Price here carries the same tag, 50, as the options grid's
                    // Settlement Price columns.
                    if (PRI_oGdU.Columns.IndexOf("Settlement Price") == -1)
					{
						ColumnEx new_col_Local = new ColumnEx("Settlement Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Tag = 50;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Width = 100;
						PRI_oGdU.Columns.Add(new_col_Local);
					}

					if (PRI_oGdU.Columns.IndexOf("Last Mid Price") == -1)
					{
						ColumnEx new_col_Local;						
						new_col_Local = new ColumnEx("Last Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 93;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("Open Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 94;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("High Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 95;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("Low Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 96;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("Close Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 97;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);                        
					}

					if (PRI_oGdU.Columns.IndexOf("Net Change Mid Price") == -1)
					{
						ColumnEx new_col_Local;						
						new_col_Local = new ColumnEx("Net Change Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 98;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("% Change Mid Price");
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Width = 80;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 99;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);                        
					}

					if (PRI_oGdU.Columns.IndexOf("VWAP") == -1)
					{
						ColumnEx new_col_Local = new ColumnEx("VWAP");
						new_col_Local.Width = 62;
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 64;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);

						new_col_Local = new ColumnEx("VWAP Long");
						new_col_Local.Width = 110;
						new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
						new_col_Local.Visible = false;
						new_col_Local.DefaultVisibility = false;
						new_col_Local.Tag = 115;
						new_col_Local.DataComparer = new CompareDecimal();
						PRI_oGdU.Columns.Add(new_col_Local);                        
					}

                // Net Tick Change goes right after Percent Change when that column exists;
                // otherwise it is appended at the end.
                if (PRI_oGdU.Columns.IndexOf("Net Tick Change") == -1)
                {
                    ColumnEx new_col_Local = new ColumnEx("Net Tick Change");
                    new_col_Local.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    new_col_Local.Width = 54;
                    new_col_Local.Visible = false;
                    new_col_Local.DefaultVisibility = false;
                    new_col_Local.Tag = 100;
                    new_col_Local.DataComparer = new CompareDecimal();
                    int iColIndex = PRI_oGdU.Columns.IndexOf("Percent Change");
                    if (iColIndex != -1)
                    {
                        PRI_oGdU.Columns.Insert(iColIndex + 1, new_col_Local);
                        new_col_Local.VisibleIndex = iColIndex + 1;
                    }
                    else
                    {
                        PRI_oGdU.Columns.Add(new_col_Local);
                    }
                	}

                if (PRI_oGdU.Columns.IndexOf("Underlying Symbol") == -1)
				{
						
                	// The pre-increment starts the index at 0, so the seven columns take positions
                	// 0 to 6: Underlying Symbol 0, Exchange 1, Product 2, Underlying Description
                	// 3, Expiry 4, Expiration Date 5, Expiration Time 6. Existing columns move
                	// right by seven.
                	int iUIdx = -1;
                	ColumnEx new_col_Local = new ColumnEx("Underlying Symbol");
					new_col_Local.Width = 106;
					new_col_Local.Tag = 1;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;
					
					new_col_Local = new ColumnEx("Exchange");
					new_col_Local.Width = 58;
					new_col_Local.Tag = 0;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;

					new_col_Local = new ColumnEx("Product");
					new_col_Local.Width = 58;
					new_col_Local.Tag = 27;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.DataComparer = new CompareString();
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;

					new_col_Local = new ColumnEx("Underlying Description");
					new_col_Local.Width = 180;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Tag = 32;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;

					new_col_Local = new ColumnEx("Expiry");
					new_col_Local.Width = 70;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Tag = 2;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;

					new_col_Local = new ColumnEx("Expiration Date");
					new_col_Local.Width = 70;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Tag = 116;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;

					new_col_Local = new ColumnEx("Expiration Time");
					new_col_Local.Width = 70;
					new_col_Local.Visible = false;
					new_col_Local.DefaultVisibility = false;
					new_col_Local.Tag = 76;
					PRI_oGdU.Columns.Insert(++iUIdx, new_col_Local);
					new_col_Local.VisibleIndex = iUIdx;
					
				}
			}
			catch(Exception oExc)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}

        /// <summary>
        /// Removes the header rows and then all columns. Exceptions are logged, not rethrown, so
        /// callers continue even if clearing failed.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch(Exception oExc)
            {
				AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Runs the form's one-time setup in a fixed order. It builds the links, moves the controls
        /// panel into its cover panel, upgrades and initialises the three grids, wires the handlers
        /// and fills the limit-price list. One exception skips every step after it and is only
        /// logged.
        /// </summary>
        private void InitEvents()
        {
            try
            {

				PopulateLinks();
				PRI_oLblMore3.Visible = false;
				PRI_oLblMore4.Visible = false;
				// The controls panel is placed inside the cover panel at its origin, and the cover
				// takes the panel's height.
				PRI_oPnlControlsCover.Controls.Add(PRI_oPnlControls);
				PRI_oPnlControlsCover.Height = PRI_oPnlControls.Height;
				PRI_oPnlControls.Location = new Point(0, 0);
				PRI_oPnlControls.BackgroundImage = null;
                SetPlaceOrderColor(false);                            

                // The upgrades must run before Strike's index is read, because Option Delta is
                // inserted in front of Strike. For example, Strike at 12 becomes 13, giving
                // PRI_iCallEnd 13 and PRI_iPutStart 14. A missing Strike gives -1 and 0.
                UpgradeColumns();
                UpgradeColumnsU();
                int iCallEnd = PRI_oGrid.Columns.IndexOf("Strike");
                PRI_iCallEnd = iCallEnd;
                PRI_iPutStart = iCallEnd + 1;
                InitCommonGrid(PRI_oGrid);
                // The Strike header cell in the manager row gets a click handler that tracks
                // changes in sort direction.
                MgrRow oRow = PRI_oGrid.FixedHeaderRows[PRI_oGrid.ManagerRowLocation] as MgrRow;
                oRow.Cells["Strike"].Click += new System.EventHandler(oStrike_Click);
                // The stored flag starts from the loaded sort direction; this step only sets it to
                // true and never clears it.
                if (PRI_oGrid.Columns["Strike"].SortDirection == Xceed.Grid.SortDirection.Descending)
                {
                    PRI_bDescending = true;
                }
                
                EquityOptions.OptionGdDisableColColors(PRI_oGrid);
                PRI_oPnlOptionsBoard.Controls.Add(PRI_oGrid);
                PRI_oGrid.BringToFront();

                // The order grid is rebuilt when its layout lacks the "Ratio" column.
                if (PRI_oGdO.Columns.IndexOf("Ratio") == -1)
                {
                    InitGridO();
                }

                InitOGrid(PRI_oGdO);
                PRI_oPnlO.Controls.Add(PRI_oGdO);
                PRI_oGdO.BringToFront();

                StylizeGrid(PRI_oGdO);

				PRI_oNmQty.Nm.ValueChanged += new EventHandler(NmQty_ValueChanged);
				PRI_oRdLimit.CheckedChanged += new System.EventHandler(RdLimit_CheckedChanged);
				PRI_oDuPrice.Dm.SelectedItemChanged += new EventHandler(DuSelectedItemChanged);
				PRI_oDuLimPrice.VisibleChanged += new EventHandler(DuLimPrice_VisibleChanged);
				// The Qty column starts hidden, but DoNotShow is false, so it is not excluded from
				// being shown.
				ColumnEx oColEx = PRI_oGdO.Columns["Qty"] as ColumnEx;
				oColEx.Visible = false;
				oColEx.DefaultVisibility = false;
				oColEx.DoNotShow = false;
                // InitGridU is called when the main options grid, not the underlying grid, has a
                // "Contract Name" column.
                if (PRI_oGrid.Columns.IndexOf("Contract Name") != -1)
                {
                    InitGridU();
                }
                InitUGrid(PRI_oGdU);                
                SetFxGrid(PRI_oGdU);
                ChangeDefaults();
				PRI_oPnlUlying.Controls.Add(PRI_oGdU);

                // Every header cell of the underlying grid's first fixed header row is restyled
                // with a dark grey background and light text.
                oRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;
                foreach (Xceed.Grid.ColumnManagerCell oCol in oRow.Cells)
                {
	               	 oCol.BackColor = Color.FromArgb(96, 96, 96);
	                 oCol.ForeColor = Color.WhiteSmoke;
	                 oCol.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
	                 oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }
                  
                // Each underlying column gets visibility and width handlers and is set to left
                // alignment, which replaces the right alignment given to some columns in
                // UpgradeColumnsU.
                foreach (Xceed.Grid.Column oCol in PRI_oGdU.Columns)
                {
                	oCol.VisibleChanged += new System.EventHandler(oColumn_VisibleChanged);
					oCol.WidthChanged += new System.EventHandler(oColumn_WidthChanged);
                    oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                }

				oRow.SetTransparent(true);

				PRI_oGdU.SizeChanged += new EventHandler(PRI_oGdU_SizeChanged);

				// These five entries fill the limit-price selector, and the order they are added
				// in is the order in its list.
				PRI_oDuLimPrice.Dm.Items.Add(FIRST);
				PRI_oDuLimPrice.Dm.Items.Add("0");
				PRI_oDuLimPrice.Dm.Items.Add(LAST);
				PRI_oDuLimPrice.Dm.Items.Add(ZERO);
				PRI_oDuLimPrice.Dm.Items.Add(EMPTY);

				// This second SelectedItemChanged handler belongs to the limit-price selector; the
				// one wired earlier listens on the PRI_oDuPrice selector.
				PRI_oDuLimPrice.Dm.SelectedItemChanged += new EventHandler(DuSynSelectedItemChanged);
				if (PRI_bIsSvSDataExists == false)
				{
					ShowDisclaimer();
				}
				
				}
				catch (Exception oExp)
				{
					AppMain.PUB_oCommonFuns.addToLog(oExp);
				}
         }

        #endregion
        /// <summary>
        /// Handles a click on the Strike header by comparing the column's sort direction with the
        /// stored PRI_bDescending flag. None counts as ascending. When the two agree, the view is
        /// only recentred and no reload happens. When they differ, the flag is flipped and
        /// GetOptionsForExpiry(true) reloads the options.
        /// </summary>
        private void oStrike_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                Xceed.Grid.ColumnManagerCell oLabelCell = oSender as Xceed.Grid.ColumnManagerCell;
                switch (oLabelCell.ParentColumn.SortDirection)
                {
                    case Xceed.Grid.SortDirection.Ascending:
                    case Xceed.Grid.SortDirection.None:
                        if (!PRI_bDescending)
                        {
                            PositionCenter();
                            return;
                        }
                            
                        PRI_bDescending = false;
                        break;

                    case Xceed.Grid.SortDirection.Descending:
                        if (PRI_bDescending)
                        {
                            PositionCenter();
                            return;
                        }
                            
                        PRI_bDescending = true;
                        break;
                }

                GetOptionsForExpiry(true);
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }

		/// <summary>
		/// Keeps the limit-price control hidden unless the limit option is checked. Hiding it
		/// raises VisibleChanged again, but Visible is then false, so the handler does not loop.
		/// </summary>
		private void DuLimPrice_VisibleChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oDuLimPrice.Visible == true && PRI_oRdLimit.Checked == false)
					PRI_oDuLimPrice.Visible = false;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		private void ShowDisclaimer()
		{
		}
		/// <summary>
		/// Passes the limit option's checked state to EnDisPrices, turning the price inputs on for
		/// true and off for false.
		/// </summary>
		private void RdLimit_CheckedChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oRdLimit.Checked == true)
					EnDisPrices(true);
				else
					EnDisPrices(false);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		/// <summary>
		/// Creates the link overlays and then lines up labels and links against one another. Layout
		/// is suspended during the changes and resumed in both the normal and the error path, so it
		/// is not left suspended. The lines after the AddLinkedControl calls read links back from
		/// PRI_oControlToLink, so the controls must be added first.
		/// </summary>
		private void PopulateLinks()
		{
			try
			{
				SuspendLayout();

				AddLinkedControl(PRI_oCbAccounts);
				AddLinkedControl(PRI_oCbTxnType);
				AddLinkedControl(PRI_oNmQty);
				AddLinkedControl(PRI_oCbStrategies);
				AddLinkedControl(PRI_oCbPriceType);
				AddLinkedControl(PRI_oCbRoute);
				AddLinkedControl(PRI_oDuLimPrice);
				// Chained assignment gives both labels the same alignment; the same style sets
				// their tops below.
				PRI_oLblStrategyType.TextAlign = PRI_oLblProduct.TextAlign = ContentAlignment.TopLeft;
				PRI_oControlToLink[PRI_oCbPriceType].Top = PRI_oControlToLink[PRI_oCbTxnType].Top;
				// The two labels sit 2 pixels above the transaction-type link.
				PRI_oLblStrategyType.Top = PRI_oLblProduct.Top = PRI_oControlToLink[PRI_oCbTxnType].Top - 2;
				PRI_oLblStrategyTypeC.Top = PRI_oLblProductC.Top = PRI_oLblBuySell.Top;
				// The accounts link is reshaped to line up with the underlying-symbol label. It
				// takes that label's height minus 3 and its top, starts 4 pixels left of the
				// combo, is right-aligned and copies the combo's anchor.
				LinkLabel oLnk = PRI_oControlToLink[PRI_oCbAccounts];
				oLnk.AutoSize = false;
				oLnk.Height = PRI_oLblUSymbol.Height - 3;
				oLnk.Left = PRI_oCbAccounts.Left - 4;
				oLnk.Top = PRI_oLblUSymbol.Top;
				oLnk.Anchor = PRI_oCbAccounts.Anchor;
				oLnk.TextAlign = ContentAlignment.MiddleRight;

				ResumeLayout();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
				ResumeLayout();
			}
		}
		
		/// <summary>
		/// Creates a bold white link label of the same size at the same place as the given control
		/// and with the same tab index, then registers the pair in both lookup maps. EnableLink
		/// decides which of the two is active. The control's Leave handler is wired here as well.
		/// </summary>
		private void AddLinkedControl(System.Windows.Forms.Control oControl)
		{
			try
			{
				LinkLabelEx oLnk = new LinkLabelEx();
				oLnk.Font = new System.Drawing.Font(oControl.Font, System.Drawing.FontStyle.Bold);
				oLnk.LinkBehavior = LinkBehavior.HoverUnderline;
				oLnk.ForeColor = System.Drawing.Color.White;
				oLnk.LinkColor = System.Drawing.Color.White;
				oLnk.VisitedLinkColor = System.Drawing.Color.White;
				oLnk.BackColor = System.Drawing.Color.Transparent;
				oLnk.Location = oControl.Location;
				oLnk.Size = oControl.Size;
				oControl.TabIndex = oControl.TabIndex;
				oLnk.TabIndex = oControl.TabIndex;
				oLnk.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				oLnk.TabStop = true;
				oLnk.ShowFocusRect = true;
				oLnk.OnEnterKey += new EventHandler(oLnk_OnEnterKey);
				oLnk.MouseDown += new MouseEventHandler(oLnk_MouseDown);
				oLnk.MouseEnter += new EventHandler(oLnk_MouseEnter);
				oLnk.MouseLeave += new EventHandler(oLnk_MouseLeave);
				oControl.Leave += new EventHandler(oControl_Leave);
				// Both maps are filled before the link is added to the parent. If the parent is
				// null, the exception is logged and the map entries stay registered.
				PRI_oLinkToControl.Add(oLnk, oControl);
				PRI_oControlToLink.Add(oControl, oLnk);
				oControl.Parent.Controls.Add(oLnk);
				EnableLink(oControl, oLnk);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		/// <summary>
		/// On mouse leave the underline goes back to showing only on hover.
		/// </summary>
		private void oLnk_MouseLeave(object oSender, EventArgs oArgs)
		{
			try
			{
				(oSender as LinkLabel).LinkBehavior = LinkBehavior.HoverUnderline;
			}
			catch (Exception oExc)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
		/// <summary>
		/// On mouse enter the underline is forced on; the leave handler sets it back to hover-only.
		/// </summary>
		private void oLnk_MouseEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				(oSender as LinkLabel).LinkBehavior = LinkBehavior.AlwaysUnderline;
			}
			catch (Exception oExc)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExc);
			}
		}
    }
}
