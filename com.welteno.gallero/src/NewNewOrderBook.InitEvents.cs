/*
 * Sets up the order-book ladder grid and the controls around it, then supplies the event handlers
 * it wires in. InitEvents swaps in a custom row template and sizes it. It attaches paint, mouse
 * and drag handlers to the template cells by field name, retitles and hides columns, and wires the
 * header cells, symbol box and quantity control. The quantity handlers for wheel, keyboard and
 * up-down turn input into LogQtyChange calls and, when the global option is on, SetDefaultQty
 * calls. KeyDown and KeyUp share PRI_sPrevVal. The paint handlers draw queue-position bars and
 * volume histograms; the QP painter shares the PRI_o3CharFont/PRI_i3CharWidth width cache across
 * calls.
 */
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
		/// <summary>
		/// Runs every setup step inside one try. An exception in any step is logged and the
		/// remaining steps are skipped, so later wiring depends on earlier column lookups
		/// succeeding.
		/// </summary>
		public void InitEvents()
		{
			try
			{
				this.UpgradeColumns();
				// The loops below cast every template cell to CustomDataCell, so this template
				// must be installed before them and before any height is set on it.
				this.PRI_oGrid.DataRowTemplate = new CustomDataRow();
				// Automatic spacing keeps a 16-pixel minimum. Custom spacing drops the minimum to
				// 0 so that a PRI_iSpacingCustom value such as 12 is not raised back to 16.
				if (this.PRI_bSpacingAuto)
				{
					this.PRI_oGrid.DataRowTemplate.MinHeight = 16;
				}
				else
				{
					this.PRI_oGrid.DataRowTemplate.MinHeight = 0;
					this.PRI_oGrid.DataRowTemplate.Height = this.PRI_iSpacingCustom;
				}
				this.SomethingForSpreadsheet();
				// This first pass only adds border painters to the bid and ask volume cells. The
				// second pass below adds further handlers to the same cells, so those two cells
				// end up with both.
				foreach (CustomDataCell dgc in ((CellRow)this.PRI_oGrid.DataRowTemplate).Cells)
				{
					switch (dgc.FieldName)
					{
						case "Bid Volume":
							dgc.OnBorderPaint += new CustomDataCell.BorderPaintEventHandler(this.oBid_OnBorderPaint);
							break;
						case "Ask Volume":
							dgc.OnBorderPaint += new CustomDataCell.BorderPaintEventHandler(this.oAsk_OnBorderPaint);
							break;
					}
				}
				// The header row is forced to 28 pixels only when PRI_bIsSvSDataExists is false.
				if (!this.PRI_bIsSvSDataExists)
				{
					this.PRI_oGrid.FixedHeaderRows[0].Height = 28;
				}
				this.PRI_oGrid.Columns["Stops"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				this.PRI_oGrid.Columns["If Touched"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				this.PRI_oGrid.Columns["Orders"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				this.PRI_oGrid.Columns["Price"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				// The If Touched visibility test runs before that column is hidden a few lines
				// later. Swapping the order would stop the Orders widening, which is exactly 30
				// pixels because AddlW returns 0.
				if (this.PRI_bIsSvSDataExists)
				{
					if (!this.PRI_bSvClassic && this.PRI_oGrid.Columns["If Touched"].Visible)
					{
						this.PRI_oGrid.Columns["Orders"].Width += 30 + this.AddlW();
					}
					ColumnEx columnEx = this.PRI_oGrid.Columns["If Touched"] as ColumnEx;
					columnEx.DoNotShow = true;
					columnEx.DefaultVisibility = false;
					columnEx.Visible = false;
					columnEx = (this.PRI_oGrid.Columns["Stops"] as ColumnEx);
					columnEx.DoNotShow = true;
					columnEx.DefaultVisibility = false;
					columnEx.Visible = false;
				}
				// Market Profile cells use Consolas at the grid's current size and style.
				// Gd_FontChanged rebuilds the same font when the grid font changes.
				Font font = new Font("Consolas", this.PRI_oGrid.Font.Size, this.PRI_oGrid.Font.Style);
				((ColumnEx)this.PRI_oGrid.Columns[NewNewOrderBook.GDHMP]).EditColumn = ColumnEdit.ColorOnly;
				((ColumnEx)this.PRI_oGrid.Columns["Orders"]).EditColumn = ColumnEdit.FontOnly;
				// Second pass over the template cells: every cell gets the shared mouse handlers
				// and is made read-only. The switch then gives each field its drop permission,
				// paint handler and hover handlers, and any field not listed refuses drops.
				foreach (CustomDataCell dgc in ((CellRow)this.PRI_oGrid.DataRowTemplate).Cells)
				{
					dgc.MouseMove += new MouseEventHandler(this.oCell_MouseMove);
					dgc.MouseDown += new MouseEventHandler(this.oCell_MouseDown);
					dgc.MouseUp += new MouseEventHandler(this.oCell_MouseUp);
					dgc.ReadOnly = true;
					switch (dgc.FieldName)
					{
						case "Stops":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.Paint += new GridPaintEventHandler(this.oStop_Paint);
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							break;
						case "If Touched":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.Paint += new GridPaintEventHandler(this.oTouch_Paint);
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							break;
						case "QP":
							dgc.AllowDrop = false;
							dgc.Paint += new GridPaintEventHandler(this.oQPCell_Paint);
							break;
						case "Orders":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.Paint += new GridPaintEventHandler(this.oOrder_Paint);
							dgc.OnBorderPaint += new CustomDataCell.BorderPaintEventHandler(this.oOrder_BorderPaint);
							dgc.LeftDrawingSpace = 5;
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							break;
						case "Bid Volume":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							dgc.Paint += new GridPaintEventHandler(this.oBidCell_Paint);
							break;
						case "Ask Volume":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							dgc.Paint += new GridPaintEventHandler(this.oAskCell_Paint);
							break;
						case "Ask Count":
						case "Bid Count":
							dgc.AllowDrop = false;
							dgc.Paint += new GridPaintEventHandler(this.oCountCell_Paint);
							break;
						case "Price":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							// Price cells start in the inactive price colour rather than a
							// per-column colour.
							dgc.BackColor = AppMain.PUB_oGlobalOptions.InactivePriceColor;
							break;
						case "S":
						case "T":
						case "SL":
							this.ApplyDragEvents(dgc);
							dgc.AllowDrop = true;
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							break;
						case "Total Volume":
							dgc.AllowDrop = false;
							dgc.Paint += new GridPaintEventHandler(this.oHCell_Paint);
							break;
						case "Market Profile":
							dgc.AllowDrop = false;
							dgc.Font = font;
							dgc.MouseEnter += new EventHandler(this.oCell_MouseEnter);
							dgc.MouseLeave += new EventHandler(this.oCell_MouseLeave);
							dgc.Paint += new GridPaintEventHandler(this.oMPCell_Paint);
							break;
						case "Volume":
							dgc.AllowDrop = false;
							dgc.Paint += new GridPaintEventHandler(this.oH2Cell_Paint);
							break;
						default:
							dgc.AllowDrop = false;
							break;
					}
				}
				// The names differing only by a trailing space ("Profit/Loss " and "Open P&L ")
				// are separate column keys. If a lookup misses, the as-cast yields null and the
				// exception is swallowed here. The titles after that point are then skipped, but
				// setup goes on.
				try
				{
					ColumnEx columnEx = this.PRI_oGrid.Columns["Profit/Loss"] as ColumnEx;
					columnEx.BaseText = "Total P&L";
					columnEx.AdditionalText = string.Empty;
					columnEx.Title = columnEx.BaseText;
					columnEx = (this.PRI_oGrid.Columns["Profit/Loss "] as ColumnEx);
					columnEx.BaseText = "Total P&L";
					columnEx.AdditionalText = string.Empty;
					columnEx.Title = columnEx.BaseText;
					columnEx = (this.PRI_oGrid.Columns["Open P&L"] as ColumnEx);
					columnEx.BaseText = "Open P&L";
					columnEx.AdditionalText = string.Empty;
					columnEx.Title = columnEx.BaseText;
					columnEx = (this.PRI_oGrid.Columns["Open P&L "] as ColumnEx);
					columnEx.BaseText = "Open P&L ";
					columnEx.AdditionalText = string.Empty;
					columnEx.Title = columnEx.BaseText;
					this.PRI_oGrid.Columns["Orders"].Title = "Open Orders";
					this.PRI_oGrid.Columns["Bid Volume"].Title = "Bid Size";
					this.PRI_oGrid.Columns["Ask Volume"].Title = "Ask Size";
					this.PRI_oGrid.Columns["Total Volume"].Title = "Trade Volume";
					this.PRI_oGrid.Columns["Volume"].Title = "Trade Volume";
					((ColumnEx)this.PRI_oGrid.Columns["Price"]).DisplayTitle = "Price";
				}
				catch
				{
				}
				// Rows are made unselectable, and Init runs only after the template is fully
				// configured.
				this.PRI_oGrid.DataRowTemplate.CanBeSelected = false;
				this.PRI_oGrid.Init();
				this.AddToGrids(this.PRI_oGrid);
				// Every column is made unsortable, and each width change is routed to
				// oCol_WidthChanged.
				foreach (Column column in this.PRI_oGrid.Columns)
				{
					column.CanBeSorted = false;
					column.WidthChanged += new EventHandler(this.oCol_WidthChanged);
				}
				// Header cells are bottom-aligned, and their mouse-up goes to oMrgCell_MouseUp.
				ColumnManagerRow columnManagerRow = this.PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
				foreach (ColumnManagerCell columnManagerCell in ((CellRow)columnManagerRow).Cells)
				{
					columnManagerCell.VerticalAlignment = VerticalAlignment.Bottom;
					columnManagerCell.MouseUp += new MouseEventHandler(this.oMrgCell_MouseUp);
				}
				((GridElement)this.PRI_oGrid.DataRowTemplate).VerticalAlignment = VerticalAlignment.Center;
				this.PRI_oTxtSymbol.AllowDrop = true;
				this.PRI_oTxtSymbol.DragOver += new DragEventHandler(this.TxtSym_DragOver);
				this.PRI_oTxtSymbol.DragDrop += new DragEventHandler(this.TxtSym_DragDrop);
				this.PRI_oTxtSymbol.MouseDown += new MouseEventHandler(this.TxtSym_MouseDown);
				this.PRI_oTxtSymbol.MouseUp += new MouseEventHandler(this.TxtSym_MouseUp);
				this.PRI_oTxtSymbol.MouseMove += new MouseEventHandler(this.TxtSym_MouseMove);
				// The Price title is blanked after its DisplayTitle was set above. The header's
				// Price, size and count cells are then handed to their own paint handlers.
				this.PRI_oGrid.Columns["Price"].Title = string.Empty;
				CellRow cellRow = this.PRI_oGrid.FixedHeaderRows[0] as CellRow;
				cellRow.Cells["Price"].Paint += new GridPaintEventHandler(this.Price_Paint);
				cellRow.Cells["Ask Volume"].Paint += new GridPaintEventHandler(this.AskSize_Paint);
				cellRow.Cells["Bid Volume"].Paint += new GridPaintEventHandler(this.BidSize_Paint);
				cellRow.Cells["Ask Count"].Paint += new GridPaintEventHandler(this.AskCount_Paint);
				cellRow.Cells["Bid Count"].Paint += new GridPaintEventHandler(this.BidCount_Paint);
				this.PRI_oGrid.FirstVisibleRowChanged += new EventHandler(this.Gd_FirstVisibleRowChanged);
				this.PRI_oGrid.FontChanged += new EventHandler(this.Gd_FontChanged);
				this.PRI_oGrid.BackColorChanged += new EventHandler(this.oGrid_BackColorChanged);
				this.PRI_oGrid.MouseDown += new MouseEventHandler(this.Gd_MouseDown);
				this.PRI_oGrid.QueryContinueDrag += new QueryContinueDragEventHandler(this.Gd_QueryContinueDrag);
				// The grid is placed in the ladder panel only after all wiring, and ChangeDefaults
				// runs once it is hosted.
				this.PRI_oPnlLadder.Controls.Add(this.PRI_oGrid);
				this.ChangeDefaults();
				((ColumnEx)this.PRI_oGrid.Columns["Bid Volume"]).EditColumn = ColumnEdit.FontOnly;
				((ColumnEx)this.PRI_oGrid.Columns["Ask Volume"]).EditColumn = ColumnEdit.FontOnly;
				this.UpdateColColors();
				// The split-volume columns take their text colours from the global options.
				this.PRI_oGrid.Columns["Bid Vol"].ForeColor = AppMain.PUB_oGlobalOptions.SplitVolumeBidColor;
				this.PRI_oGrid.Columns["Ask Vol"].ForeColor = AppMain.PUB_oGlobalOptions.SplitVolumeAskColor;
				// Total and classic layouts are applied only when the saved flags ask for them.
				if (this.PRI_bSvShowTotal)
				{
					this.ToggleTotal();
				}
				if (this.PRI_bSvClassic)
				{
					this.ToggleClassic(false);
				}
				this.PRI_oNuQty.Nm.MouseWheel += new MouseEventHandler(this.Nm_MouseWheel);
				this.PRI_oNuQty.OnUpDownClick += new EventHandler(this.OnUpDownClick);
				// The click handler goes on the first child of the numeric control, and only when
				// that child exists.
				if (this.PRI_oNuQty.Nm.Controls.Count > 0)
				{
					this.PRI_oNuQty.Nm.Controls[0].MouseClick += new MouseEventHandler(this.Nm_MouseClick);
				}
				this.PRI_oNuQty.Nm.KeyDown += new KeyEventHandler(this.Nm_KeyDown);
				this.PRI_oNuQty.Nm.KeyUp += new KeyEventHandler(this.Nm_KeyUp);
				this.PRI_oNuQty.Nm.ValueChanged += this.Nm_ValueChanged;
				// A QP column marked DoNotShow is forced visible at width 75. Orders is then set
				// to 80 or 50 depending on PRI_bClassic, which is a different flag from
				// PRI_bSvClassic used above.
				ColumnEx columnEx2 = this.PRI_oGrid.Columns["QP"] as ColumnEx;
				if (columnEx2.DoNotShow)
				{
					columnEx2.DoNotShow = false;
					columnEx2.Visible = true;
					columnEx2.DefaultVisibility = true;
					columnEx2.Width = 75;
					if (!this.PRI_bClassic)
					{
						this.PRI_oGrid.Columns["Orders"].Width = 80;
					}
					else
					{
						this.PRI_oGrid.Columns["Orders"].Width = 50;
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Pushes the new quantity as the default only when auto-default is on and the default
		/// button's Tag holds a value differing from it. The Tag is unboxed as decimal, so any
		/// other type throws and is logged.
		/// </summary>
		private void Nm_ValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (AppMain.PUB_oGlobalOptions.AutoSetDefaultQty && this.PRI_oBnDefault.Tag != null && (decimal)this.PRI_oBnDefault.Tag != this.PRI_oNuQty.Value)
				{
					this.SetDefaultQty(this.PRI_oNuQty.Value, false, true, "Auto");
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets PRI_iRowHeight to -1, then reapplies a Consolas copy of the new grid font to each
		/// Market Profile column in rows 0 to PRI_iRows-1. If PRI_iRows exceeds the existing data
		/// rows, indexing throws and the rest is logged.
		/// </summary>
		private void Gd_FontChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				this.PRI_iRowHeight = -1;
				Font font = new Font("Consolas", this.PRI_oGrid.Font.Size, this.PRI_oGrid.Font.Style);
				int num = this.PRI_iRows - 1;
				for (int i = 0; i <= num; i++)
				{
					foreach (NewNewOrderBook.MP mp in this.PRI_oMPs)
					{
						((GridElement)((CellRow)this.PRI_oGrid.DataRows[i]).Cells[mp.PRI_iCol]).Font = font;
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Worked example: with 3 scroll lines and Delta 120, value is 3. With Increment 1 and a
		/// quantity of 10, 13 is logged. Delta -240 gives -6. Integer division turns a Delta below
		/// 120, such as 60, into no change. The result is clamped at zero.
		/// </summary>
		private void Nm_MouseWheel(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				int mouseWheelScrollLines = SystemInformation.MouseWheelScrollLines;
				int value = mouseWheelScrollLines * (oArgs.Delta / 120);
				decimal d = this.PRI_oNuQty.Value + this.PRI_oNuQty.Nm.Increment * value;
				this.LogQtyChange((d < decimal.Zero) ? decimal.Zero : d, "Mouse Wheel");
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Compares the text against the value KeyDown saved. Only a changed, parsable value is
		/// logged and optionally made the default. PRI_sPrevVal is cleared after any change so a
		/// second KeyUp does not repeat it.
		/// </summary>
		private void Nm_KeyUp(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				if (this.PRI_sPrevVal != null && this.PRI_sPrevVal != this.PRI_oNuQty.Nm.Text)
				{
					if (decimal.TryParse(this.PRI_oNuQty.Nm.Text, out this.PRI_oPrevVal))
					{
						if (AppMain.PUB_oGlobalOptions.AutoSetDefaultQty)
						{
							this.SetDefaultQty(this.PRI_oPrevVal, false, true, "Auto");
						}
						this.LogQtyChange(this.PRI_oPrevVal, "Keyboard");
					}
					this.PRI_sPrevVal = null;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void Nm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		}

		/// <summary>
		/// Snapshots the text before the key takes effect, for Nm_KeyUp to compare against.
		/// </summary>
		private void Nm_KeyDown(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				this.PRI_sPrevVal = this.PRI_oNuQty.Nm.Text;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Logs an up-down click with only its source label.
		/// </summary>
		private void OnUpDownClick(object oSender, EventArgs oArgs)
		{
			try
			{
				this.LogQtyChange("Updown");
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Extra width added to Orders in InitEvents; it currently yields 0 on both paths.
		/// </summary>
		private int AddlW()
		{
			int result;
			try
			{
				result = 0;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Draws a queue-position bar for the MBOPrice in the cell Tag. Order modes count orders,
		/// with one order for this entry. Quantity modes use quantities, with the implied quantity
		/// added to both the total and the amount behind. Any other mode paints the plain cell
		/// text.
		/// </summary>
		private void oQPCell_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				Cell cell = oSender as Cell;
				if (cell.Tag == null)
				{
					return;
				}
				NewNewOrderBook.MBOPrice mboprice = (NewNewOrderBook.MBOPrice)cell.Tag;
				oArgs.Graphics.FillRectangle(new SolidBrush(cell.ParentRow.BackColor), oArgs.ClientRectangle);
				// The bar is drawn on the cell's vertical midline.
				int num = (int)Math.Round((double)oArgs.ClientRectangle.Height / 2.0);
				double value;
				int num2;
				double num3;
				int num4;
				switch (this.PRI_oMBODisplay)
				{
				case MBODisplay.OrderHistogram:
				case MBODisplay.OrderHistogramAhead:
				case MBODisplay.OrderHistogramAheadBack:
					value = (double)mboprice.oMBOOrders.Count;
					num2 = mboprice.iOrdersBack;
					num3 = 1.0;
					num4 = mboprice.iOrdersAhead;
					break;
				case MBODisplay.QtyHistogram:
				case MBODisplay.QtyHistogramAhead:
				case MBODisplay.QtyHistogramAheadBack:
					value = (double)mboprice.iTotalQty + mboprice.iImpQty;
					num2 = mboprice.iQtyBack + mboprice.iImpQty;
					num3 = (double)mboprice.iQty;
					num4 = mboprice.iQtyAhead;
					break;
				default:
					oArgs.Graphics.DrawString(cell.GetTextToPaint(), cell.Font, new SolidBrush(cell.ForeColor), oArgs.ClientRectangle, cell.GetStringFormatToPaint());
					return;
				}
				Color color;
				if (mboprice.sSide == "B")
				{
					color = AppMain.PUB_oGlobalOptions.BestBuyColor;
				}
				else
				{
					color = AppMain.PUB_oGlobalOptions.BestSellColor;
				}
				int num5 = 0;
				int num6 = 0;
				bool bBack = false;
				bool bAhead = false;
				// Only the AheadBack modes reserve a left label slot for the count behind. The
				// Ahead modes and AheadBack modes reserve a right slot for the count ahead. Plain
				// histogram modes reserve neither, so the line spans the whole cell.
				switch (this.PRI_oMBODisplay)
				{
				case MBODisplay.OrderHistogramAheadBack:
				case MBODisplay.QtyHistogramAheadBack:
					bBack = true;
					bAhead = true;
					break;
				case MBODisplay.OrderHistogramAhead:
				case MBODisplay.QtyHistogramAhead:
					bAhead = true;
					break;
				}
				if (bBack)
				{
					// Counts up to 999 reuse a "999" width measured once per font and cached in
					// PRI_o3CharFont/PRI_i3CharWidth, which both sides share. Larger counts are
					// measured each time. Either width is raised to at least RANGE_TWO.
					if (num2 > 999)
					{
						num6 = (int)Math.Round((double)oArgs.Graphics.MeasureString(num2.ToString(), cell.Font).Width) + 1;
						if (num6 < RANGE_TWO)
						{
							num6 = RANGE_TWO;
						}
					}
					else if (this.PRI_o3CharFont != cell.Font)
					{
						num6 = (int)Math.Round((double)oArgs.Graphics.MeasureString("999", cell.Font).Width) + 1;
						if (num6 < RANGE_TWO)
						{
							num6 = RANGE_TWO;
						}
						this.PRI_o3CharFont = cell.Font;
						this.PRI_i3CharWidth = num6;
					}
					else
					{
						num6 = this.PRI_i3CharWidth;
					}
				}
				if (bAhead)
				{
					if (num4 > 999)
					{
						num5 = (int)Math.Round((double)oArgs.Graphics.MeasureString(num4.ToString(), cell.Font).Width) + 1;
						if (num5 < RANGE_TWO)
						{
							num5 = RANGE_TWO;
						}
					}
					else if (this.PRI_o3CharFont != cell.Font)
					{
						num5 = (int)Math.Round((double)oArgs.Graphics.MeasureString("999", cell.Font).Width) + 1;
						if (num5 < RANGE_TWO)
						{
							num5 = RANGE_TWO;
						}
						this.PRI_o3CharFont = cell.Font;
						this.PRI_i3CharWidth = num5;
					}
					else
					{
						num5 = this.PRI_i3CharWidth;
					}
				}
				// Example: a cell 75 wide with both slots 20 wide gives a baseline 32 wide
				// starting at x=20, one pixel tall.
				Rectangle rectangle = new Rectangle(num6, num, oArgs.ClientRectangle.Width - 3 - num5 - num6, 1);
				bool flag = false;
				if (rectangle.Width > 1)
				{
					oArgs.Graphics.FillRectangle(new SolidBrush(color), rectangle);
					flag = true;
				}
				// Example: total 10, back 4, own 1 on a 32-pixel line gives an offset of
				// ceil(12.8)=13 and a width of ceil(3.2)=4. If the marker would pass the line's
				// end, it is shifted left to end exactly there. The 3-pixel marker is drawn only
				// when the baseline was.
				int num7 = (int)Math.Ceiling(num2 / value * (double)rectangle.Width);
				int width = (int)Math.Ceiling(num3 / value * (double)rectangle.Width);
				if (width == 0)
				{
					width = 1;
				}
				if (num7 + width > rectangle.Width)
				{
					num7 -= num7 + width - rectangle.Width;
				}
				rectangle = new Rectangle(num7 + num6, num - 1, width, 3);
				if (mboprice.sSide == "B")
				{
					color = AppMain.PUB_oGlobalOptions.BuyColor;
				}
				else
				{
					color = AppMain.PUB_oGlobalOptions.SellColor;
				}
				if (rectangle.Width > 0 && flag)
				{
					oArgs.Graphics.FillRectangle(new SolidBrush(color), rectangle);
				}
				StringFormat stringFormat = null;
				// The ahead count is drawn left-aligned in the right slot. The behind count is
				// drawn right-aligned in the left slot, and only when the cell is wider than both
				// slots together.
				if (num5 > 0 && num4 > 0)
				{
					stringFormat = cell.GetStringFormatToPaint();
					stringFormat.Alignment = StringAlignment.Near;
					oArgs.Graphics.DrawString(num4.ToString(), cell.Font, new SolidBrush(cell.ForeColor), new Rectangle(oArgs.ClientRectangle.Width - 1 - num5, oArgs.ClientRectangle.Y, num5, oArgs.ClientRectangle.Height), stringFormat);
				}
				if (num6 > 0 && oArgs.ClientRectangle.Width > num5 + num6 && num2 > 0)
				{
					if (stringFormat == null)
					{
						stringFormat = cell.GetStringFormatToPaint();
					}
					stringFormat.Alignment = StringAlignment.Far;
					oArgs.Graphics.DrawString(num2.ToString(), cell.Font, new SolidBrush(cell.ForeColor), new Rectangle(-1, oArgs.ClientRectangle.Y, num6, oArgs.ClientRectangle.Height), stringFormat);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Once a drag is dropped or cancelled, the drag flag is cleared and the depth is shown
		/// again.
		/// </summary>
		private void Gd_QueryContinueDrag(object oSender, QueryContinueDragEventArgs oArgs)
		{
			try
			{
				if (oArgs.Action != DragAction.Continue)
				{
					this.PRI_bDragStarted = false;
					this.ShowHideDepth(true);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Returns the largest traded volume in the volTraded list by scanning its values as ints.
		/// It returns 0 for an empty list, for all values below 1, or when an exception is logged.
		/// </summary>
		private int GetMaxVolume()
		{
			int result;
			try
			{
				int num = 0;
				SortedList sortedList = this.PRI_oBookKeeper.volTraded();
				int count = sortedList.Count;
				for (int i = 0; i < count; i++)
				{
					int num2 = (int)sortedList.GetByIndex(i);
					if (num2 > num)
					{
						num = num2;
					}
				}
				result = num;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Paints the long in the cell Tag either as text or as a histogram bar scaled against
		/// volAtMax. It paints nothing for a null Tag, a zero-height cell, a non-positive maximum
		/// or a value above the maximum.
		/// </summary>
		private void oHCell_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				Cell cell = oSender as Cell;
				if (cell.Tag == null)
				{
					return;
				}
				long value = (long)cell.Tag;
				if (oArgs.ClientRectangle.Height == 0)
				{
					return;
				}
				if (!this.PRI_bHistogram)
				{
					oArgs.Graphics.DrawString(value.ToString(), cell.Font, new SolidBrush(cell.ForeColor), oArgs.ClientRectangle, cell.GetStringFormatToPaint());
				}
				else
				{
					long num = this.PRI_oBookKeeper.volAtMax();
					if (num <= 0L)
					{
						return;
					}
					if (value > num)
					{
						return;
					}
					// With volume text shown, the bar may use only half the width. Example: an
					// 80-pixel cell gives 40, and 250 of a 1000 maximum gives round(0.25*40)=10
					// pixels. Any bar is at least 2 pixels wide.
					int num2 = oArgs.ClientRectangle.Width;
					if (this.PRI_bHistogramWithVol)
					{
						num2 -= (int)Math.Round((double)num2 * 0.5);
					}
					int num3 = (int)Math.Round((double)value / (double)num * (double)num2);
					if (num3 < 2)
					{
						num3 = 2;
					}
					// Equal start and end colours give a solid fill. Otherwise a horizontal
					// gradient spans just the bar's own rectangle.
					if (AppMain.PUB_oGlobalOptions.HistogramStartColor == AppMain.PUB_oGlobalOptions.HistogramEndColor)
					{
						oArgs.Graphics.FillRectangle(new SolidBrush(AppMain.PUB_oGlobalOptions.HistogramStartColor), 0, 0, num3, oArgs.ClientRectangle.Height);
					}
					else
					{
						Rectangle rectangle = new Rectangle(-1, 0, num3, oArgs.ClientRectangle.Height);
						LinearGradientBrush brush = new LinearGradientBrush(rectangle, AppMain.PUB_oGlobalOptions.HistogramStartColor, AppMain.PUB_oGlobalOptions.HistogramEndColor, 0f, true);
						oArgs.Graphics.FillRectangle(brush, rectangle);
					}
					if (this.PRI_bHistogramWithVol)
					{
						oArgs.Graphics.DrawString(value.ToString(), cell.Font, new SolidBrush(cell.ForeColor), oArgs.ClientRectangle, cell.GetStringFormatToPaint());
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Draws the long in the cell Tag as text. A null or non-long Tag makes the unboxing throw,
		/// which is logged.
		/// </summary>
		private void PaintNumber(Cell oCell, GridPaintEventArgs oArgs)
		{
			try
			{
				long value = (long)oCell.Tag;
				oArgs.Graphics.DrawString(value.ToString(), oCell.Font, new SolidBrush(oCell.ForeColor), oArgs.ClientRectangle, oCell.GetStringFormatToPaint());
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
