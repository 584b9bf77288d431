/*
 * Builds and styles the PRI_oGdU grid of the TimeBars form. InitGridU rebuilds its column set from
 * nothing. InitUGrid then sets a grid's look, switches off column sorting, adds a CustomValueRow
 * header and calls Init. SetGridBitmap cuts a piece from the gradient that GetTopBitmap draws for
 * the controls panel and tiles it behind PRI_oGdU. GetGradientBitmap is a separate general
 * gradient painter. Exceptions raised inside these methods' try blocks are logged or dropped and
 * never reach the caller.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.UI;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
	public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
	{
		/// <summary>
		/// Clears the columns and fixed header rows first, so calling it again rebuilds the grid
		/// instead of adding duplicates. It adds 42 columns, and each has a different integer Tag;
		/// keep Tags unique when adding columns. Only five start visible: Bid Volume, BID_CLOSE,
		/// Offer Volume, Offer Price and Market Mode. Every other column sets Visible and
		/// DefaultVisibility to false.
		/// </summary>
		private void InitGridU()
		{
			try
			{
				this.PRI_oGdU.Columns.Clear();
				this.PRI_oGdU.FixedHeaderRows.Clear();
				// One fixed header row, 30 pixels high, sits above the columns and is added before
				// any column exists.
				MgrRow mgrRow = new MgrRow();
				mgrRow.Height = 30;
				this.PRI_oGdU.FixedHeaderRows.Add(mgrRow);
				// Symbol, Exchange, Description and the expiry columns set no DataComparer, so the
				// grid's own comparison applies to them.
				ColumnEx columnEx = new ColumnEx("Symbol");
				columnEx.Width = 106;
				columnEx.Tag = 1;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Exchange");
				columnEx.Width = 58;
				columnEx.Tag = 0;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Product");
				columnEx.Width = 58;
				columnEx.Tag = 27;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				// Text-valued columns such as Product, Market Mode, Session Type and Trading Venue
				// compare with CompareString.
				columnEx.DataComparer = new CompareString();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Description");
				columnEx.Width = 180;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 32;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Expiry");
				columnEx.Width = 70;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 2;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Expiration Date");
				columnEx.Width = 70;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 116;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Expiration Time");
				columnEx.Width = 70;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 76;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Net Change");
				columnEx.Width = 74;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 15;
				// Numeric columns are right-aligned and compare with CompareDecimal, so they order
				// by number rather than by text; by text, "10" would sort before "9".
				columnEx.DataComparer = new CompareDecimal();
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Percent Change");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 61;
				columnEx.DataComparer = new CompareDecimal();
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Net Tick Change");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 54;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 100;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				// Bid Volume is the first of the five columns left visible by default, because it
				// never sets Visible or DefaultVisibility to false.
				columnEx = new ColumnEx("Bid Volume");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 5;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				// This header text and the C_VOLUME and CI_VWAP headers come from constants of the
				// class, not from literals.
				columnEx = new ColumnEx(BID_CLOSE);
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 4;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Last Price");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 8;
				columnEx.DataComparer = new CompareDecimal();
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Last Volume");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 9;
				columnEx.DataComparer = new CompareDecimal();
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Offer Volume");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 7;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Offer Price");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 6;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Low Price");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 12;
				columnEx.DataComparer = new CompareDecimal();
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("High Price");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 11;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Open Price");
				columnEx.Width = 70;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 10;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Close Price");
				columnEx.Width = 70;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 13;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx(C_VOLUME);
				columnEx.Width = 70;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 14;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Update Time");
				columnEx.Width = 125;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 18;
				// Update Time compares with CompareDate, the only date comparer in the set.
				columnEx.DataComparer = new CompareDate();
				this.PRI_oGdU.Columns.Add(columnEx);
				// Market Mode is the one column with an explicit left alignment, and it is visible
				// by default.
				columnEx = new ColumnEx("Market Mode");
				columnEx.Width = 85;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
				columnEx.Tag = 62;
				columnEx.DataComparer = new CompareString();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Prev Day Volume");
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 86;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Volume Bought");
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 87;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Volume Sold");
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 88;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				// Settlement Price is right-aligned like the price columns but sets no
				// DataComparer.
				columnEx = new ColumnEx("Settlement Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Tag = 50;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Width = 100;
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Last Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 93;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Open Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 94;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("High Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 95;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Low Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 96;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Close Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 97;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Net Change Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 98;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("% Change Mid Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 99;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx(CI_VWAP);
				columnEx.Width = 62;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 64;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("VWAP Long");
				columnEx.Width = 110;
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.Tag = 115;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Session Type");
				columnEx.Width = 80;
				columnEx.Tag = 134;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareString();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Consolidated Volume");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 90;
				columnEx.Tag = 135;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Trading Venue");
				columnEx.Width = 80;
				columnEx.Tag = 136;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareString();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Tick");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 70;
				columnEx.Tag = 24;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				// The widest numeric column, at 130 pixels, fits the long header text.
				columnEx = new ColumnEx("Previous Day's Adjusted Close Price");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 130;
				columnEx.Tag = 137;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
				columnEx = new ColumnEx("Consolidated Trade Size");
				columnEx.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
				columnEx.Width = 80;
				columnEx.Tag = 138;
				columnEx.Visible = false;
				columnEx.DefaultVisibility = false;
				columnEx.DataComparer = new CompareDecimal();
				this.PRI_oGdU.Columns.Add(columnEx);
			}
			catch (Exception ex)
			{
				// A failure partway through leaves only the columns added before it, and the error
				// is logged.
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Draws the controls panel's vertical gradient, from GradientColor1 to GradientColor2,
		/// onto a new bitmap the same size as the panel. It returns null if anything throws; for
		/// example, a zero-sized panel makes the Bitmap constructor throw. The caller owns the
		/// bitmap and must dispose it.
		/// </summary>
		private Bitmap GetTopBitmap()
		{
			Bitmap result;
			try
			{
				// The bitmap matches the panel's current size, so the result reflects the layout
				// at the time of the call.
				Bitmap bitmap = new Bitmap(this.PRI_oPnlControls.Width, this.PRI_oPnlControls.Height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					LinearGradientBrush brush = new LinearGradientBrush(this.PRI_oPnlControls.ClientRectangle, this.PRI_oPnlControls.GradientColor1, this.PRI_oPnlControls.GradientColor2, LinearGradientMode.Vertical);
					graphics.FillRectangle(brush, this.PRI_oPnlControls.ClientRectangle);
				}
				result = bitmap;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Gives PRI_oGdU a background cut from the controls panel's gradient, using the grid
		/// panel's position within it. Any failure is dropped silently and leaves the previous
		/// background in place.
		/// </summary>
		private void SetGridBitmap()
		{
			try
			{
				// A zero-sized grid panel would make the Bitmap constructors throw, so this case
				// returns early instead.
				if (this.PRI_oPnlGrid.Size.Width != 0 && this.PRI_oPnlGrid.Size.Height != 0)
				{
					Bitmap topBitmap = this.GetTopBitmap();
					if (topBitmap != null)
					{
						// The width is the panel bitmap's width minus the grid panel's Left
						// offset. For example, an 800-pixel panel and Left = 10 give 790 pixels.
						// The height matches the grid panel.
						Bitmap bitmap = new Bitmap(topBitmap.Width - this.PRI_oPnlGrid.Left, this.PRI_oPnlGrid.Height);
						// Disposes the panel bitmap once its pixels have been copied; only the new
						// bitmap outlives this block.
						using (topBitmap)
						using (Graphics graphics = Graphics.FromImage(bitmap))
						{
							// The source rectangle starts at the grid panel's Left and Top within
							// the panel's gradient. The destination spans the new bitmap's width
							// and the panel bitmap's height.
							graphics.DrawImage(topBitmap, new Rectangle(0, 0, bitmap.Width, topBitmap.Height), new Rectangle(this.PRI_oPnlGrid.Left, this.PRI_oPnlGrid.Top, topBitmap.Width, topBitmap.Height), GraphicsUnit.Pixel);
						}
						// The new image is assigned before the old one is disposed, so the grid
						// never holds a disposed image. The inequality check guards against
						// disposing the image just assigned.
						Image oOldImage = this.PRI_oGdU.BackgroundImage;
						this.PRI_oGdU.BackgroundImage = bitmap;
						if (oOldImage != null && oOldImage != bitmap)
						{
							oOldImage.Dispose();
						}
						// Tiling repeats the bitmap when the grid grows larger than the size it
						// was built for.
						this.PRI_oGdU.BackgroundImageStyle = Xceed.Grid.ImageStyle.Tile;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns a new iWidth by iHeight bitmap filled with a gradient from oColor1 to oColor2 at
		/// iAngle degrees. The default of 90 runs the gradient from top to bottom. With bBellShape,
		/// the sigma bell with focus 0.5 and scale 1 puts oColor2 at full strength in the middle
		/// and fades back to oColor1 at both edges. A given oBorder adds a solid one-pixel frame.
		/// The caller owns the bitmap.
		/// </summary>
		private Bitmap GetGradientBitmap(Color oColor1, Color oColor2, int iWidth, int iHeight, Color? oBorder = default(Color?), int iAngle = 90, bool bBellShape = true)
		{
			Bitmap result;
			try
			{
				// A zero dimension returns null without logging. A negative dimension makes the
				// Bitmap constructor throw, which is logged and also returns null.
				if (iWidth == 0 || iHeight == 0)
				{
					result = null;
				}
				else
				{
					Bitmap bitmap = new Bitmap(iWidth, iHeight);
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						Rectangle rectangle = new Rectangle(0, 0, iWidth, iHeight);
						LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, oColor1, oColor2, (float)iAngle);
						if (bBellShape)
						{
							// Without this call the gradient runs straight from oColor1 to oColor2
							// across the rectangle.
							linearGradientBrush.SetSigmaBellShape(0.5f, 1f);
						}
						graphics.FillRectangle(linearGradientBrush, rectangle);
						// The border is drawn after the fill so it stays on top of the gradient.
						if (oBorder != null)
						{
							ControlPaint.DrawBorder(graphics, rectangle, oBorder.GetValueOrDefault(), ButtonBorderStyle.Solid);
						}
					}
					result = bitmap;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				result = null;
			}
			return result;
		}

		private void SetGridHeaderBitmap()
		{
		}

		/// <summary>
		/// Sets up the passed grid: appearance, scrolling and drag-drop, a background, no column
		/// sorting, and a new CustomValueRow in its header. Columns should already exist when this
		/// runs. Sorting is switched off only for columns present at that moment, so columns added
		/// later stay sortable.
		/// </summary>
		private void InitUGrid(GridEx oGrid)
		{
			try
			{
				oGrid.AllowDrop = true;
				oGrid.Dock = DockStyle.Fill;
				// Transparent grid lines let the gradient background show through between cells.
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Transparent;
				oGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
				oGrid.BackColor = Color.Black;
				oGrid.ForeColor = Color.Black;
				oGrid.IsValueRow = true;
				oGrid.RowSelectorPane.Visible = false;
				oGrid.ScrollBars = GridScrollBars.Both;
				// Paints the background of PRI_oGdU, not of oGrid, whichever grid was passed in.
				this.SetGridBitmap();
				foreach (Column column in oGrid.Columns)
				{
					column.CanBeSorted = false;
				}
				// The check avoids an index error when no fixed header row exists, for example if
				// InitGridU has not run or failed before adding one.
				if (oGrid.FixedHeaderRows.Count > 0)
				{
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
				}
				// Each call replaces PRI_oRow with a new row. ApplyUEvents then wires events to
				// that new row; a row from an earlier call stays in the grid it was added to.
				this.PRI_oRow = new CustomValueRow();
				oGrid.HeaderRows.Add(this.PRI_oRow);
				this.ApplyUEvents(this.PRI_oRow);
				// Init runs last, after every property, row and event handler is in place.
				oGrid.Init();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
