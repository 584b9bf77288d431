/*
 * Builds and upgrades two grids on this board: the options grid, where most columns come in pairs
 * with one plain name and one copy ending in a space, split around "Strike", and a one-row grid
 * for the underlying instrument. InitEvents is the entry point. It first brings saved column
 * layouts up to date, then takes the call/put boundary from the Strike position, sets up both
 * grids and wires their events. Column, width and size changes on the underlying grid decide
 * whether its scroll buttons are shown. Holding a scroll button starts a thread that scrolls every
 * 100 ms until the mouse is released. AddToTagList and RemoveFromTagList subscribe to the
 * underlying and clear its state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using com.prideren.omne.ose;
using com.prideren.omne.om;
using Microsoft.VisualBasic;
using System.Configuration.Install;
using com.prideren.omne;
using System.Threading;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace com.welteno.gallero
{
	unsafe public partial class OptionsBoard : TradableForm, com.prideren.omne.ose.RqCb , INotification, ISavable, IUpdateSettings,IGridColumnResizable,IQBNotify
	{
		#region " Initilization "
		private void UpgradeColumns()
		{
			try
			{
				// If any of these four columns is missing, the layout cannot be upgraded in place,
				// so the grid is cleared and rebuilt by InitGrid. The checks below then add only
				// columns that InitGrid did not create.
				if (PRI_oGdOptions.Columns.IndexOf("Symbol") == -1 || PRI_oGdOptions.Columns.IndexOf("Symbol ") == -1 || PRI_oGdOptions.Columns.IndexOf("Open Interest ") == -1 || PRI_oGdOptions.Columns.IndexOf("Percent Change ") == -1)
				{
					PRI_oGdOptions.FixedHeaderRows.Clear();
					PRI_oGdOptions.Columns.Clear();
					InitGrid();
				}
				int iIndex;
				ColumnEx oColumn;

				// Each missing column is inserted just after an anchor column found by name, and
				// starts hidden. The plain and trailing-space copies get the same Tag. For
				// example, with "Volume" at index 7 the new column goes to index 8 with
				// VisibleIndex 8. If the anchor is absent, IndexOf gives -1 and the column lands
				// at index 0.
				if (PRI_oGdOptions.Columns.IndexOf("Close Trade Price") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Volume");
					oColumn = new ColumnEx("Close Trade Price");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 13;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}
				if (PRI_oGdOptions.Columns.IndexOf("Close Trade Price ") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Volume ");
					oColumn = new ColumnEx("Close Trade Price ");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 13;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}
				// This must run after the Close Trade Price blocks above, because that column is
				// the anchor here. Without it, the new column would be inserted at index 0.
				if (PRI_oGdOptions.Columns.IndexOf("Settlement Price") == -1)
				{

					iIndex = PRI_oGdOptions.Columns.IndexOf("Close Trade Price");
					oColumn = new ColumnEx("Settlement Price");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 50;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}
				if (PRI_oGdOptions.Columns.IndexOf("Settlement Price ") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Close Trade Price ");
					oColumn = new ColumnEx("Settlement Price ");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 50;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}

				// Inserted at Strike's own index, so it sits directly before Strike and pushes
				// Strike one place to the right.
				if (PRI_oGdOptions.Columns.IndexOf("Option Delta") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Strike");
					oColumn = new ColumnEx("Option Delta");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 92;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 80;
					PRI_oGdOptions.Columns.Insert(iIndex, oColumn);
					oColumn.VisibleIndex = iIndex;
				}
				// The trailing-space copy has no anchor and is appended at the end of the column
				// list.
				if (PRI_oGdOptions.Columns.IndexOf("Option Delta ") == -1)
				{
					oColumn = new ColumnEx("Option Delta ");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 92;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 80;
					PRI_oGdOptions.Columns.Add(oColumn);
				}
				// Both copies are created only when the plain column is missing. A layout that has
				// "Implied Volatility" but lacks "Implied Volatility " is not changed here.
				if (PRI_oGdOptions.Columns.IndexOf("Implied Volatility") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Strike");
					oColumn = new ColumnEx("Implied Volatility");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 112;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex, oColumn);
					oColumn.VisibleIndex = iIndex;

					oColumn = new ColumnEx("Implied Volatility ");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = 112;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 100;
					PRI_oGdOptions.Columns.Add(oColumn);
				}
				// Mid goes right after Bid, and the trailing-space copy right after "Bid ". Unlike
				// the other added columns, it is tagged -1.
				if (PRI_oGdOptions.Columns.IndexOf("Mid") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Bid");
					oColumn = new ColumnEx("Mid");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = -1;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 60;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}
				if (PRI_oGdOptions.Columns.IndexOf("Mid ") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Bid ");
					oColumn = new ColumnEx("Mid ");
					oColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
					oColumn.VerticalAlignment = VerticalAlignment.Center;
					oColumn.Tag = -1;
					oColumn.Visible = false;
					oColumn.DefaultVisibility = false;
					oColumn.Width = 60;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oColumn);
					oColumn.VisibleIndex = iIndex + 1;
				}

				// Every column in this block is inserted at position 0, so each one lands ahead of
				// the one before. The final order starts Underlying Description (when added),
				// Product, Exchange, Underlying Symbol, with Expiry appended at the end.
				if(PRI_oGdU.Columns.IndexOf("Underlying Symbol")==-1)
				{
					iIndex=-1;
					oColumn=new ColumnEx("Underlying Symbol");
					oColumn.Width=106;
					oColumn.Tag=1;
					oColumn.Visible=true;
					oColumn.DefaultVisibility=true;
					PRI_oGdU.Columns.Insert(iIndex+1,oColumn);
					oColumn.VisibleIndex=iIndex+1;

					oColumn=new ColumnEx("Exchange");
					oColumn.Width=58;
					oColumn.Tag=0;
					oColumn.Visible=false;
					oColumn.DefaultVisibility = false;
					PRI_oGdU.Columns.Insert(iIndex+1,oColumn);
					oColumn.VisibleIndex=iIndex+1;

					oColumn=new ColumnEx("Product");
					oColumn.Width=58;
					oColumn.Tag=27;
					oColumn.Visible=false;
					oColumn.DefaultVisibility = false;
					oColumn.DataComparer = new CompareString();
					PRI_oGdU.Columns.Insert(iIndex+1,oColumn);
					oColumn.VisibleIndex=iIndex+1;
					if(PRI_oGdU.Columns.IndexOf("Underlying Description")==-1)
					{
						oColumn=new ColumnEx("Underlying Description");
						oColumn.Width=180;
						oColumn.Visible=false;
						oColumn.DefaultVisibility = false;
						oColumn.Tag=32;
						PRI_oGdU.Columns.Insert(iIndex+1,oColumn);
						oColumn.VisibleIndex=iIndex+1;
					}
					if(PRI_oGdU.Columns.IndexOf("Expiry")==-1)
					{
						oColumn=new ColumnEx("Expiry");
						oColumn.Width=70;
						oColumn.Visible=true;
						oColumn.DefaultVisibility=true;
						oColumn.Tag=116;
						PRI_oGdU.Columns.Add(oColumn);
					}
				}
				// Covers layouts that already have Underlying Symbol but lack the description. It
				// goes after Product when that column exists and is appended otherwise.
				if(PRI_oGdU.Columns.IndexOf("Underlying Description")==-1)
				{
					iIndex=PRI_oGdU.Columns.IndexOf("Product");
					oColumn=new ColumnEx("Underlying Description");
					oColumn.Width=180;
					oColumn.Visible=false;
					oColumn.DefaultVisibility=false;
					oColumn.Tag=32;
					if(iIndex!=-1)
					{
						PRI_oGdU.Columns.Insert(iIndex+1,oColumn);
						oColumn.VisibleIndex=iIndex+1;
					}
					else
					{
						PRI_oGdU.Columns.Add(oColumn);
					}
				}
				PRI_oGdU.RemoveColumn("Symbol Name");

			}
			catch (Exception ee)
			{
				// On any failure only the options grid is cleared and rebuilt. The underlying grid
				// keeps whatever columns it reached.
				AppMain.PUB_oCommonFuns.addToLog(ee);
				ClearColumns(PRI_oGdOptions);
				InitGrid();
			}
		}

		/// <summary>
		/// Fixed header rows are cleared before the columns, the same order used when
		/// UpgradeColumns rebuilds the grid.
		/// </summary>
		private void ClearColumns(GridEx oGd)
		{
			try
			{
				oGd.FixedHeaderRows.Clear();
				oGd.Columns.Clear();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// The order of steps matters. The upgrades can insert columns before Strike and shift its
		/// index, so the index is read only after them. PRI_iCallEnd and PRI_iPutStart are passed
		/// into the custom header row in InitCommonGrid, so they must be set first. With Strike at
		/// index 10, calls end at 10 and puts start at 11.
		/// </summary>
		private void InitEvents()
		{
			try
			{
				UpgradeColumns();
				UpgradeColumnsU();
                int iStrikeIdx = PRI_oGdOptions.Columns.IndexOf("Strike");
				PRI_iCallEnd = iStrikeIdx;
				PRI_iPutStart = iStrikeIdx + 1;
				InitCommonGrid(PRI_oGdOptions);
				// InitCommonGrid inserts its own row at fixed-header position 0 and moves the
				// manager row to position 1. Looking it up through ManagerRowLocation finds the
				// column manager row, not the inserted one.
				MgrRow oFixRow = PRI_oGdOptions.FixedHeaderRows[PRI_oGdOptions.ManagerRowLocation] as MgrRow;
				oFixRow.Cells["Strike"].Click += oStrike_Click;
				// Only the descending case replaces the strike list here, using DescComparer with
				// an initial capacity of 500.
				if (PRI_bDescending)
				{
					PRI_oStrikes = new SortedList(new DescComparer(), 500);
				}
				EquityOptions.OptionGdDisableColColors(PRI_oGdOptions);
				PRI_oPnlOptionsBoard.Controls.Add(PRI_oGdOptions);
				InitUGrid(PRI_oGdU);
				SetFxGrid(PRI_oGdU);
				ChangeDefaults();
				PRI_oPnlUlying.Controls.Add(PRI_oGdU);
				// Index 0 is right for the underlying grid because InitUGrid adds its value row to
				// HeaderRows, not to FixedHeaderRows.
				oFixRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;
				foreach (Xceed.Grid.ColumnManagerCell oMgrCell in oFixRow.Cells)
				{
					oMgrCell.BackColor = Color.FromArgb(96, 96, 96);
					oMgrCell.ForeColor = Color.WhiteSmoke;
					oMgrCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
					oMgrCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				}
				// Showing, hiding or resizing any underlying column rechecks whether the scroll
				// buttons are needed.
				foreach (Xceed.Grid.Column oColumn in PRI_oGdU.Columns)
				{
					oColumn.VisibleChanged += oColumn_VisibleChanged;
					oColumn.WidthChanged += oColumn_WidthChanged;
				}
				oFixRow.SetTransparent(true);
				PRI_oGdU.SizeChanged += PRI_oGdU_SizeChanged;
				AddLink(PRI_oCbExchange);
				AddLink(PRI_oCbProduct);
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
      /// <summary>
      /// Each click on the Strike header flips the sort direction and reloads the chain through
      /// GetOptionsForExpiry, so the new order takes effect.
      /// </summary>
      private void oStrike_Click(object oSender, EventArgs oArgs)
      {
         try
         {
            PRI_bDescending = !PRI_bDescending;

            GetOptionsForExpiry();
         }
         catch (Exception ee)
         {
            AppMain.PUB_oCommonFuns.addToLog(ee);
         }
      }

      /// <summary>
      /// Only the titles change. Columns are still found by their original names, so lookups like
      /// PRI_oGdU.Columns["Volume"] keep working.
      /// </summary>
      private void ChangeDefaults()
		{
			try
			{
				PRI_oGdU.Columns["Bid Volume"].Title = "Bid Size";
				PRI_oGdU.Columns["Last Price"].Title = "Last Trade Price";
				PRI_oGdU.Columns["Last Volume"].Title = "Last Trade Size";
				PRI_oGdU.Columns["Offer Volume"].Title = "Ask Size";
				PRI_oGdU.Columns["Offer Price"].Title = "Ask Price";
				PRI_oGdU.Columns["Close Price"].Title = "Close Trade Price";
				PRI_oGdU.Columns["Volume"].Title = "Trade Volume";
				PRI_oGdU.Columns["Percent Change"].Title = "% Change";
				ColumnManagerRow oColConfRow = PRI_oGdU.FixedHeaderRows[0] as ColumnManagerRow;
				// The taller 30-pixel header is used only when PRI_bIsSvSDataExists is false,
				// matching the row height and font choice in ApplyUEvents.
				if (!(PRI_bIsSvSDataExists))
				{
					oColConfRow.Height = 30;
				}
				foreach (ColumnManagerCell oColConfCell in oColConfRow.Cells)
				{
					oColConfCell.VerticalAlignment = VerticalAlignment.Bottom;
					oColConfCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				}
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void PRI_oGdU_SizeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		/// <summary>
		/// The buttons are shown when the grid is narrower than the full width of the value row.
		/// For example, a grid 600 wide with a row 900 wide shows them; at 900 or wider they are
		/// hidden.
		/// </summary>
		private void EnDisScrollBarGd()
		{
			try
			{
				if (PRI_oGdU.Width < PRI_oRow.Bounds.Width)
				{
					EnDisScrollBarGd(true);
					PRI_oPnlHzScrollGd.Invalidate();
				}
				else
				{
					EnDisScrollBarGd(false);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		private void EnDisScrollBarGd(bool bVisible)
		{
			try
			{
				// The right button alone stands for the state of all three controls. This only
				// works because they are always set together below.
				if (PRI_oBnSRight.Visible == bVisible)
				{
					return;
				}
				PRI_oBnSRight.Visible = bVisible;
				PRI_oBnSLeft.Visible = bVisible;
				PRI_oPnlHzScrollGd.Visible = bVisible;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// The flag must be set before ScrollGd starts its thread, otherwise the loop would end at
		/// once.
		/// </summary>
		private void BnSLeftMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = true;
				ScrollGd(Xceed.Grid.ScrollDirection.Left);
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void BnSRightMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = true;
				ScrollGd(Xceed.Grid.ScrollDirection.Right);
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void BnSMouseUp(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = false;
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		/// <summary>
		/// The loop runs on a background thread and ends when BnSMouseUp clears PRI_bSMouseDown.
		/// Each step is sent to the UI thread through Invoke, because the grid is a control. With
		/// the 100 ms sleep, that is about ten scroll steps per second while the button is held.
		/// </summary>
		private void ScrollGd(Xceed.Grid.ScrollDirection oDirection)
		{
			try
			{
				new Thread(delegate ()
				{
					while (PRI_bSMouseDown)
					{
						this.Invoke((MethodInvoker)delegate ()
						{
							PRI_oGdU.Scroll(oDirection);
						});
						Thread.Sleep(100);
					}
				}).Start();
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		/// <summary>
		/// Skipped while the held-scroll flag is set, so a click does not add a step on top of the
		/// thread's scrolling.
		/// </summary>
		private void BnSLeftClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_bSMouseDown)
				{
					return;
				}
				PRI_oGdU.Scroll(Xceed.Grid.ScrollDirection.Left);
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void BnSRightClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				if (PRI_bSMouseDown)
				{
					return;
				}
				PRI_oGdU.Scroll(Xceed.Grid.ScrollDirection.Right);
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}

		/// <summary>
		/// Left empty: painting the scroll panel is done by the default drawing.
		/// </summary>
		private void PnlHzScrollGdPaint(object oSender, System.Windows.Forms.PaintEventArgs oArgs)
		{
		}
		/// <summary>
		/// Wires one options row with the same cell handlers that InitCommonGrid puts on the data
		/// row template, and paints its Strike cell the same way.
		/// </summary>
		private void ApplyOptEvents(Xceed.Grid.CellRow oRow)
		{
			try
			{
				oRow.Cells["Strike"].Paint += oStrikePrice_Paint;
				foreach (Xceed.Grid.Cell oCell in oRow.Cells)
				{
					oCell.AllowDrop = true;
					oCell.MouseDown += oOptCell_MouseDown;
					oCell.MouseUp += oOptCell_MouseUp;
					oCell.DragOver += oOptCell_DragOver;
					oCell.MouseMove += oOptCell_MouseMove;
				}
				oRow.CanBeSelected = false;
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void SetDefaultColors(GridEx oGrid)
		{
			try
			{
				oGrid.BackColor = Color.Black;
				oGrid.ForeColor = Color.White;
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		/// <summary>
		/// Initilize grid with events and other grid settings 
		/// </summary>
		/// <param name="oGrid"></param>
		private void InitCommonGrid(GridEx oGrid)
		{
			try
			{
				oGrid.ReadOnly = true;
				oGrid.Dock = DockStyle.Fill;
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Gray;
				oGrid.BorderStyle = BorderStyle.None;
				foreach (Xceed.Grid.Column oColumn in oGrid.Columns)
				{
					oColumn.CanBeSorted = false;
					oColumn.VisibleIndexChanged += oCol_VisibleIndexChanged;
				}
				if (oGrid.FixedHeaderRows.Count > 0)
				{
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
				}
                // The custom header row gets the call/put boundary and goes at position 0. The
                // column manager row then moves to position 1, which ManagerRowLocation records.
                oGrid.FixedHeaderRows.Insert(0, new CustomColumnManagerRow(PRI_iCallEnd, PRI_iPutStart));
				oGrid.ManagerRowLocation = 1;
				oGrid.BackColorChanged += oGrid_BackColorChanged;
				// The template is replaced before any handlers are wired, so the handlers and
				// colours below go on the new template's cells.
				oGrid.DataRowTemplate = new CustomDataRow();
				foreach (Xceed.Grid.Cell oCell in oGrid.DataRowTemplate.Cells)
				{
					oCell.AllowDrop = true;
					oCell.MouseDown += oOptCell_MouseDown;
					oCell.MouseUp += oOptCell_MouseUp;
					oCell.DragOver += oOptCell_DragOver;
					oCell.MouseMove += oOptCell_MouseMove;
				}
				oGrid.DataRowTemplate.Cells["Strike"].Paint += oStrikePrice_Paint;
				// Bid and Ask cells on both sides are set to black text.
				oGrid.DataRowTemplate.Cells["Bid"].ForeColor = Color.Black;
				oGrid.DataRowTemplate.Cells["Ask"].ForeColor = Color.Black;
				oGrid.DataRowTemplate.Cells["Bid "].ForeColor = Color.Black;
				oGrid.DataRowTemplate.Cells["Ask "].ForeColor = Color.Black;
				oGrid.DataRowTemplate.CanBeSelected = false;
				// Init and the read-only column reset run only after the header rows and template
				// are in place. The grid is then registered through AddToGrids.
				oGrid.Init();
				oGrid.ResetColumnSettingsForRO();
				AddToGrids(oGrid);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
      /// <summary>
      /// Subscribes only when the token differs from the current one, so repeated calls with the
      /// same token do nothing. The previous underlying is not unsubscribed here; that is done in
      /// RemoveFromTagList.
      /// </summary>
      public void AddToTagList(String sSymbol, String sExchange, String sToken)
      {
         try
         {
            if (PRI_sUnderToken != sToken)
            {
               ChangeUSubCount(sSymbol, sExchange, WatchNature.Subscribe);
               PRI_sSymbol = sSymbol;
               PRI_sExchange = sExchange;
               PRI_sUnderToken = sToken;
               // The row's Tag mirrors the current token, and RemoveFromTagList sets it back to
               // null.
               PRI_oRow.Tag = sToken;
            }
         }
         catch (Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
		/// <summary>
		/// Unsubscribes the given symbol, then clears all stored underlying state, including the
		/// digit count and the row tag. It does not check whether a subscription exists.
		/// </summary>
		public void RemoveFromTagList(String sSymbol, String sExchange)
		{
			try
			{
				ChangeUSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
				PRI_sSymbol = null;
				PRI_sExchange = null;
				PRI_sUnderToken = null;
				PRI_iUnderQDigits = null;
				PRI_oRow.Tag = null;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Initilize grid with events and other grid settings 
		/// </summary>
		/// <param name="oGrid"></param>
		private void InitUGrid(GridEx oGrid)
		{
			try
			{
				oGrid.AllowDrop = true;
				oGrid.Dock = DockStyle.Fill;
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Transparent;
				oGrid.BorderStyle = BorderStyle.None;
				oGrid.BackColor = SystemColors.ControlDarkDark;
				oGrid.ForeColor = Color.Black;
				oGrid.IsValueRow = true;
				oGrid.RowSelectorPane.Visible = false;
				// Only a horizontal scroll bar is set, since this grid shows a single value row.
				oGrid.ScrollBars = Xceed.Grid.GridScrollBars.Horizontal;
				foreach (Xceed.Grid.Column Column in oGrid.Columns)
				{
					Column.CanBeSorted = false;
				}
				if (oGrid.FixedHeaderRows.Count > 0)
				{
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
				}
				// PRI_oRow is the only row shown for the underlying. EnDisScrollBarGd and
				// AddToTagList use it, so InitUGrid must run before they are called.
				PRI_oRow = new CustomValueRow();
				oGrid.HeaderRows.Add(PRI_oRow);
				ApplyUEvents(PRI_oRow);
				SetGridBitmap();
				oGrid.Init();
			}
			catch (Exception ee)
			{
				AppMain.PUB_oCommonFuns.addToLog(ee);
			}
		}
		private void ApplyUEvents(Xceed.Grid.Row oRow)
		{
			try
			{
				Xceed.Grid.CellRow oDRow = oRow as Xceed.Grid.CellRow;
				oDRow.CanBeSelected = false;
				oDRow.VerticalAlignment = VerticalAlignment.Center;
				oDRow.BackColor = Color.Transparent;
				oDRow.ForeColor = Color.White;
				// Without PRI_bIsSvSDataExists, the row gets a fixed height of 20 and a bold
				// Trebuchet font sized through Phoenix. Otherwise its existing font is only made
				// bold.
				if (!(PRI_bIsSvSDataExists))
				{
					oDRow.Height = 20;
					oDRow.Font = new Font("Trebuchet MS", Phoenix.ProcessConstFontSize(8.25F), FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
				}
				else
				{
					oDRow.Font = new Font(oDRow.Font, FontStyle.Bold);
				}
				if (oDRow != null)
				{
					foreach (Xceed.Grid.Cell Cell in oDRow.Cells)
					{
						Cell.ReadOnly = true;
						Cell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
						Cell.AllowDrop = true;
						Cell.MouseMove += oCell_MouseMove;
						Cell.MouseDown += oCell_MouseDown;
						Cell.MouseUp += oCell_MouseUp;
						Cell.DragOver += oCell_DragOver;
						Cell.DragLeave += oCell_DragLeave;
						// The Market Mode cell is made bold again from its own font, on top of the
						// row-level font.
						if (Cell.FieldName == "Market Mode")
						{
							Cell.Font = new Font(Cell.Font, FontStyle.Bold);
						}
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		private void oCell_DragOver(object oSender, DragEventArgs oArgs)
		{
			try
			{
				// Drops are accepted only for DragDropData payloads; any other data shows no drop
				// effect.
				if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				DragDropData oDrop = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));
				// A payload with no token, or with the invalid-symbol marker text, is refused.
				// Valid ones show a Move effect.
				if (oDrop.Token == null || (string)oDrop.Token == "Invalid Symbol..")
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				oArgs.Effect = DragDropEffects.Move;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Left empty: leaving a cell needs no clean-up.
		/// </summary>
		private void oCell_DragLeave(object oSender, EventArgs oArgs)
		{
		}
		#endregion " Initialization "
	} //end of class
} // end of namespace
