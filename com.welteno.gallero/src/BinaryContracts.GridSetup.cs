/*
 * Builds and wires the two grids of the BinaryContracts form: the options board grid
 * PRI_oGdOptions and PRI_oGdU, whose single value row is PRI_oRow. InitEvents drives the setup. It
 * repairs or extends the saved column layout, takes the call/put split from the Strike column and
 * styles both grids. It then docks each grid in its panel and hooks the resize and visibility
 * events. Those events all lead to EnDisScrollBarGd, which shows custom scroll buttons when
 * PRI_oRow is wider than PRI_oGdU. Holding a button scrolls on a background thread while
 * PRI_bSMouseDown stays true. AddToTagList and RemoveFromTagList keep the one tracked underlying
 * in shared symbol, exchange and token fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using com;
using Microsoft.VisualBasic;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.UI;
using Xceed.Utils.Collections;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
	public partial class BinaryContracts : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
	{
		/// <summary>
		/// Brings an existing options layout up to date. Names with a trailing space are separate
		/// columns from their unspaced twins, so each addition is made once per set.
		/// </summary>
		private void UpgradeColumns()
		{
			try
			{
				// If any of these four base columns is missing, the layout is unusable. It is
				// thrown away and rebuilt by InitGrid before the additions below run.
				if (PRI_oGdOptions.Columns.IndexOf("Symbol") == -1 || PRI_oGdOptions.Columns.IndexOf("Symbol ") == -1 || PRI_oGdOptions.Columns.IndexOf("Open Interest ") == -1 || PRI_oGdOptions.Columns.IndexOf("Percent Change ") == -1)
				{
					PRI_oGdOptions.FixedHeaderRows.Clear();
					PRI_oGdOptions.Columns.Clear();
					InitGrid();
				}
				ColumnEx oUserColumn;
				int iIndex;
				// Each added column goes directly after its anchor and starts hidden. For example,
				// with Volume at index 7 it is inserted at 8 and given VisibleIndex 8. If the
				// anchor is absent, IndexOf gives -1 and the column lands at index 0.
				if (PRI_oGdOptions.Columns.IndexOf("Close Trade Price") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Volume");
					oUserColumn = new ColumnEx("Close Trade Price");
					oUserColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
					oUserColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oUserColumn.Tag = 13;
					oUserColumn.Visible = false;
					oUserColumn.DefaultVisibility = false;
					oUserColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oUserColumn);
					oUserColumn.VisibleIndex = (iIndex + 1);
				}
				if (PRI_oGdOptions.Columns.IndexOf("Close Trade Price ") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Volume ");
					oUserColumn = new ColumnEx("Close Trade Price ");
					oUserColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
					oUserColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oUserColumn.Tag = 13;
					oUserColumn.Visible = false;
					oUserColumn.DefaultVisibility = false;
					oUserColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oUserColumn);
					oUserColumn.VisibleIndex = (iIndex + 1);
				}
				// This relies on the block above having already added Close Trade Price, so these
				// blocks must keep their order.
				if (PRI_oGdOptions.Columns.IndexOf("Settlement Price") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Close Trade Price");
					oUserColumn = new ColumnEx("Settlement Price");
					oUserColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
					oUserColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oUserColumn.Tag = 50;
					oUserColumn.Visible = false;
					oUserColumn.DefaultVisibility = false;
					oUserColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oUserColumn);
					oUserColumn.VisibleIndex = (iIndex + 1);
				}
				if (PRI_oGdOptions.Columns.IndexOf("Settlement Price ") == -1)
				{
					iIndex = PRI_oGdOptions.Columns.IndexOf("Close Trade Price ");
					oUserColumn = new ColumnEx("Settlement Price ");
					oUserColumn.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
					oUserColumn.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
					oUserColumn.Tag = 50;
					oUserColumn.Visible = false;
					oUserColumn.DefaultVisibility = false;
					oUserColumn.Width = 100;
					PRI_oGdOptions.Columns.Insert(iIndex + 1, oUserColumn);
					oUserColumn.VisibleIndex = (iIndex + 1);
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
				ClearColumns(PRI_oGdOptions);
				InitGrid();
			}
		}
		
		/// <summary>
		/// Removes the fixed header rows first and then every column. Errors are only logged, so
		/// callers carry on with whatever was cleared.
		/// </summary>
		private void ClearColumns(GridEx GdOptions)
		{
			try
			{
				GdOptions.FixedHeaderRows.Clear();
				GdOptions.Columns.Clear();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Column upgrades must run before Strike is looked up, because InitCommonGrid passes
		/// PRI_iCallEnd and PRI_iPutStart to its custom header row. For example, Strike at index 10
		/// gives a call end of 10 and a put start of 11.
		/// </summary>
		private void InitEvents()
		{
			try
			{
				UpgradeColumns();
				UpgradeColumnsU();
				int iOptionThresholdIndex;
				iOptionThresholdIndex = PRI_oGdOptions.Columns.IndexOf("Strike");
				PRI_iCallEnd = iOptionThresholdIndex;
				PRI_iPutStart = (iOptionThresholdIndex + 1);
				
				InitCommonGrid(PRI_oGdOptions);
				EquityOptions.OptionGdDisableColColors(PRI_oGdOptions);
				PRI_oPnlOptionsBoard.Controls.Add(PRI_oGdOptions);
				MgrRow oManagerRow;
				// Index 1, not 0, because InitCommonGrid inserts its custom header row at position
				// 0 and moves the column manager row to 1.
				oManagerRow = PRI_oGdOptions.FixedHeaderRows[1] as MgrRow;
				if (!(PRI_bIsSvSDataExists))
				{
					oManagerRow.Height = 28;
				}
				
				// ChangeDefaults must follow InitUGrid, since it renames columns and restyles
				// header row 0 of the grid set up there. PRI_oGdU gets no extra header row, so its
				// manager row stays at index 0.
				InitUGrid(PRI_oGdU);
				ChangeDefaults();
				PRI_oPnlUlying.Controls.Add(PRI_oGdU);
				oManagerRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;
				foreach (ColumnManagerCell oCell in oManagerRow.Cells)
				{
					oCell.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
					oCell.ForeColor = System.Drawing.Color.WhiteSmoke;
					oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
					oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
				}
				
				// Hiding, showing or resizing any column changes the total row width, so each
				// column rechecks whether scroll buttons are needed.
				foreach (Column x in PRI_oGdU.Columns)
				{
					x.VisibleChanged += new System.EventHandler(oColumn_VisibleChanged);
					x.WidthChanged += new System.EventHandler(oColumn_WidthChanged);
				}
				
				oManagerRow.SetTransparent(true);
				PRI_oGdU.SizeChanged += new EventHandler(PRI_oGdU_SizeChanged);
				OptionsBoard.AddLink(PRI_oCbExchange);
				OptionsBoard.AddLink(PRI_oCbProduct);
				OptionsBoard.AddLink(PRI_oCbType);
				OptionsBoard.AddLink(PRI_oCbPeriod);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Changes only the displayed titles of PRI_oGdU columns. Their keys stay the same, so code
		/// that looks columns up by name, such as "Bid Volume", still finds them.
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
				ColumnManagerRow oColRow;
				oColRow = PRI_oGdU.FixedHeaderRows[0] as ColumnManagerRow;
				if (!(PRI_bIsSvSDataExists))
				{
					oColRow.Height = 30;
				}
				
				foreach (ColumnManagerCell oCell in oColRow.Cells)
				{
					oCell.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
					oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Like the two handlers below, this only rechecks scroll-button visibility after a layout
		/// change.
		/// </summary>
		private void oColumn_WidthChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		private void oColumn_VisibleChanged(object oSender, System.EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		private void PRI_oGdU_SizeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisScrollBarGd();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Buttons are shown only when the grid is narrower than the full width of PRI_oRow. For
		/// example, a grid 600 wide with a row 900 wide shows them and repaints the scroll panel,
		/// while 900 against 600 hides them.
		/// </summary>
		private void EnDisScrollBarGd()
		{
			try
			{
				if ((PRI_oGdU.Width < PRI_oRow.Bounds.Width))
				{
					EnDisScrollBarGd(true);
					PRI_oPnlHzScrollGd.Invalidate();
				}
				else
				{
					EnDisScrollBarGd(false);
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// PRI_oBnSRight acts as the marker of current state. If it already matches, nothing
		/// changes, and the left button and scroll panel are assumed to track it.
		/// </summary>
		private void EnDisScrollBarGd(bool bVisible)
		{
			try
			{
				
				if ((PRI_oBnSRight.Visible == bVisible))
				{
					return;
				}
				
				PRI_oBnSRight.Visible = bVisible;
				PRI_oBnSLeft.Visible = bVisible;
				PRI_oPnlHzScrollGd.Visible = bVisible;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// The flag must be set before ScrollGd starts, or its loop would end at once.
		/// </summary>
		private void BnSLeftMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = true;
				ScrollGd(ScrollDirection.Left);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		private void BnSRightMouseDown(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = true;
				ScrollGd(ScrollDirection.Right);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Clearing the flag stops any running scroll loop at its next check, within about 100 ms.
		/// </summary>
		private void BnSMouseUp(object oSender, System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				PRI_bSMouseDown = false;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Starts a new worker thread for each press. The thread scrolls one step, then waits 100
		/// ms, repeating while PRI_bSMouseDown is true. Invoke runs each scroll on the UI thread
		/// and blocks the worker until it finishes.
		/// </summary>
		private void ScrollGd(ScrollDirection oDirection)
		{
			try
			{
				System.Threading.Thread oThread = new System.Threading.Thread((() =>
				{
					while (PRI_bSMouseDown)
					{
						Invoke((MethodInvoker)delegate()
						{
							PRI_oGdU.Scroll(oDirection);
						});
						
						System.Threading.Thread.Sleep(100);
					}
					
				}));
				oThread.Start();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Scrolls one step only when no press-and-hold loop is marked as running, so a click does
		/// not add an extra step on top of the loop.
		/// </summary>
		private void BnSLeftClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (!(PRI_bSMouseDown))
				{
					PRI_oGdU.Scroll(ScrollDirection.Left);
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		private void BnSRightClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (!(PRI_bSMouseDown))
				{
					PRI_oGdU.Scroll(ScrollDirection.Right);
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		private void PnlHzScrollGdPaint(object oSender, System.Windows.Forms.PaintEventArgs oArgs)
		{
		}
		
		/// <summary>
		/// Gives a row built outside the template the same Strike painting and mouse and drag
		/// handlers that InitCommonGrid puts on DataRowTemplate.
		/// </summary>
		private void ApplyOptEvents(CellRow oRow)
		{
			try
			{
				oRow.Cells["Strike"].Paint += new GridPaintEventHandler(oStrikePrice_Paint);
				foreach (Cell oCell in oRow.Cells)
				{
					oCell.AllowDrop = true;
					oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseDown);
					oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseUp);
					oCell.DragOver += new System.Windows.Forms.DragEventHandler(oOptCell_DragOver);
					oCell.MouseMove += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseMove);
				}
				
				oRow.CanBeSelected = false;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Sets the grid to white text on black.
		/// </summary>
		private void SetDefaultColors(GridEx oGrid)
		{
			try
			{
				
				oGrid.BackColor = System.Drawing.Color.Black;
				oGrid.ForeColor = System.Drawing.Color.White;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Shared setup for the options grid. The template cells get their handlers before
		/// oGrid.Init, so every data row created from the template carries them.
		/// </summary>
		private void InitCommonGrid(GridEx oGrid)
		{
			try
			{
				oGrid.ReadOnly = true;
				oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
				oGrid.GridLineBackColor = System.Drawing.Color.Transparent;
				oGrid.GridLineColor = System.Drawing.Color.Gray;
				oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
				foreach (Column oCol in oGrid.Columns)
				{
					oCol.CanBeSorted = false;
					oCol.VisibleIndexChanged += new System.EventHandler(oCol_VisibleIndexChanged);
				}
				
				// This runs before the custom row is inserted, so index 0 here is still the grid's
				// own first header row.
				if ((oGrid.FixedHeaderRows.Count > 0))
				{
					oGrid.FixedHeaderRows[0].ForeColor = System.Drawing.Color.Black;
				}
				
				// The custom header row uses the call/put split computed in InitEvents, so
				// PRI_iCallEnd and PRI_iPutStart must be set before this call.
				oGrid.FixedHeaderRows.Insert(0, new CustomColumnManagerRow(PRI_iCallEnd, PRI_iPutStart));
				oGrid.ManagerRowLocation = 1;
				oGrid.BackColorChanged += new System.EventHandler(oGrid_BackColorChanged);
				oGrid.DataRowTemplate = new CustomDataRow();
				foreach (Cell oCell in oGrid.DataRowTemplate.Cells)
				{
					oCell.AllowDrop = true;
					oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseDown);
					oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseUp);
					oCell.DragOver += new System.Windows.Forms.DragEventHandler(oOptCell_DragOver);
					oCell.MouseMove += new System.Windows.Forms.MouseEventHandler(oOptCell_MouseMove);
				}
				
				oGrid.DataRowTemplate.Cells["Strike"].Paint +=new GridPaintEventHandler(oStrikePrice_Paint);
				oGrid.DataRowTemplate.Cells["Bid"].ForeColor = System.Drawing.Color.Black;
				oGrid.DataRowTemplate.Cells["Ask"].ForeColor = System.Drawing.Color.Black;
				oGrid.DataRowTemplate.Cells["Bid "].ForeColor = System.Drawing.Color.Black;
				oGrid.DataRowTemplate.Cells["Ask "].ForeColor = System.Drawing.Color.Black;
				oGrid.DataRowTemplate.CanBeSelected = false;
				oGrid.Init();
				AddToGrids(oGrid);
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		
		/// <summary>
		/// Acts only when the token changes, so repeating the same underlying does not subscribe it
		/// again. On a change it subscribes the new symbol, then stores the symbol, exchange and
		/// token, putting the token on PRI_oRow as its tag.
		/// </summary>
		public void AddToTagList(string sSymbol, string sExchange, string sToken)
		{
			try
			{
				if (PRI_sUnderToken != sToken)
				{
					ChangeUSubCount(sSymbol, sExchange, WatchNature.Subscribe);
					PRI_sSymbol = sSymbol;
					PRI_sExchange = sExchange;
					PRI_sUnderToken = sToken;
					PRI_oRow.Tag = sToken;
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		
		/// <summary>
		/// Unsubscribes the given symbol and resets every tracked underlying field, including the
		/// quote digits, so the next AddToTagList always treats its token as new.
		/// </summary>
		public void RemoveFromTagList(string sSymbol, string sExchange)
		{
			try
			{
				ChangeUSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
				PRI_sSymbol = null;
				PRI_sExchange = null;
				PRI_sUnderToken = null;
				PRI_oRow.Tag = null;
				PRI_iUnderQDigits = null;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Creates PRI_oRow and adds it as a header row. EnDisScrollBarGd, AddToTagList and
		/// RemoveFromTagList all use PRI_oRow, so this must run before them.
		/// </summary>
		private void InitUGrid(GridEx oGrid)
		{
			try
			{
				oGrid.AllowDrop = true;
				oGrid.Dock = System.Windows.Forms.DockStyle.Fill;
				oGrid.GridLineBackColor = System.Drawing.Color.Transparent;
				oGrid.GridLineColor = System.Drawing.Color.Transparent;
				oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
				oGrid.BackColor = System.Drawing.SystemColors.ControlDarkDark;
				oGrid.ForeColor = System.Drawing.Color.Black;
				oGrid.IsValueRow = true;
				oGrid.RowSelectorPane.Visible = false;
				oGrid.ScrollBars = GridScrollBars.Both;
				foreach (Column oCol in oGrid.Columns)
				{
					oCol.CanBeSorted = false;
				}
				
				if ((oGrid.FixedHeaderRows.Count > 0))
				{
					oGrid.FixedHeaderRows[0].ForeColor = System.Drawing.Color.Black;
				}
				
				PRI_oRow = new CustomValueRow();
				oGrid.HeaderRows.Add(PRI_oRow);
				ApplyUEvents(PRI_oRow);
				SetGridBitmap();
				oGrid.Init();
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Styles the underlying value row and hooks its cell drag and mouse handlers. The font
		/// depends on PRI_bIsSvSDataExists: without it, the row is set to 20 high with a bold
		/// scaled 8.25 pt font; with it, the current font is just made bold.
		/// </summary>
		private void ApplyUEvents(Xceed.Grid.Row oRow)
		{
			try
			{
				CellRow oUnderlyingRow;
				oUnderlyingRow = oRow as CellRow;
				oUnderlyingRow.CanBeSelected = false;
				oUnderlyingRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
				oUnderlyingRow.BackColor = System.Drawing.Color.Transparent;
				oUnderlyingRow.ForeColor = System.Drawing.Color.White;
				if (!(PRI_bIsSvSDataExists))
				{
					oUnderlyingRow.Height = 20;
					oUnderlyingRow.Font = new System.Drawing.Font("Trebuchet MS", Phoenix.ProcessConstFontSize((float)(8.25)), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				}
				else
				{
					oUnderlyingRow.Font = new System.Drawing.Font(oUnderlyingRow.Font, System.Drawing.FontStyle.Bold);
				}
				
				if ((oUnderlyingRow != null))
				{
					foreach (Cell oCell in oUnderlyingRow.Cells)
					{
						oCell.ReadOnly = true;
						oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
						oCell.AllowDrop = true;
						oCell.MouseMove += new System.Windows.Forms.MouseEventHandler(oCell_MouseMove);
						oCell.MouseDown += new System.Windows.Forms.MouseEventHandler(oCell_MouseDown);
						oCell.MouseUp += new System.Windows.Forms.MouseEventHandler(oCell_MouseUp);
						oCell.DragOver += new System.Windows.Forms.DragEventHandler(oCell_DragOver);
						oCell.DragLeave += new System.EventHandler(oCell_DragLeave);
						if ((oCell.FieldName == "Market Mode"))
						{
							oCell.Font = new System.Drawing.Font(oCell.Font, System.Drawing.FontStyle.Bold);
						}
					}
				}
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		/// <summary>
		/// Accepts a drop only when it carries DragDropData with a token that is neither null nor
		/// the "Invalid Symbol.." marker. A valid drop shows the Move effect; anything else shows
		/// None.
		/// </summary>
		private void oCell_DragOver(object oSender, System.Windows.Forms.DragEventArgs oArgs)
		{
			try
			{
				
				if (!(oArgs.Data.GetDataPresent(typeof(DragDropData))))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}
				
				DragDropData oDragDropData;
				oDragDropData = ((DragDropData)(oArgs.Data.GetData(typeof(DragDropData))));
				if (((oDragDropData.Token == null) || (((string)(oDragDropData.Token)) == "Invalid Symbol..")))
				{
					oArgs.Effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}
				
				oArgs.Effect = System.Windows.Forms.DragDropEffects.Move;
			}
			catch (Exception oExp)
			{
				AppMain.PUB_oCommonFuns.addToLog(oExp);
			}
		}
		
		
		private void oCell_DragLeave(object oSender, EventArgs oArgs)
		{
		}
	}
}
