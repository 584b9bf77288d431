/*
 * Paints the header cells of a grid's column manager row in one of three looks: a dark theme, a
 * light custom-drawn gradient, or a transparent look where no background is filled. Three flags
 * drive the paint methods. The transparent and dark-theme flags come from the constructor or the
 * setters, which repaint the cell. The hover flag is set and cleared by mouse enter and leave.
 * Header text gains a one-based sort position when several columns are sorted, and a sorted column
 * gets an arrow at its right edge. Most methods catch their exceptions and pass them to
 * AppMain.PUB_oCommonFuns.addToLog instead of letting them escape.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Xceed.Grid;

    /// <summary>
    /// A column manager cell whose background, borders and sort arrow are drawn by hand according
    /// to the theme and hover flags.
    /// </summary>
    public class MgrCell : ManagerCell
    {
        /// <summary>
        /// When true, PaintBackground fills nothing, and PaintBorders may draw the red hover edges.
        /// </summary>
        private bool PRI_bTransparent;
        /// <summary>
        /// Dark-theme flag. When true, the dark gradient is drawn and OnPaint skips the base text
        /// painting.
        /// </summary>
        private bool PRI_bNew;

        /// <summary>
        /// Hover state, true between OnMouseEnter and OnMouseLeave, read by both paint methods to
        /// pick the highlighted colours.
        /// </summary>
        private bool PRI_bOn;

        /// <summary>
        /// Used by CreateInstance when the grid clones a cell from this one as a template.
        /// </summary>
        protected MgrCell(MgrCell template)
            : base(template)
        {
        }

        /// <summary>
        /// Stores the look chosen by the owning row, which passes its own flags through CreateCell.
        /// </summary>
        public MgrCell(Column parentColumn, bool bTransparent, bool bNew)
            : base(parentColumn)
        {
            PRI_bTransparent = bTransparent;
            PRI_bNew = bNew;
        }

        public void SetTransparent(bool bTransparent)
        {
            try
            {
                this.PRI_bTransparent = bTransparent;
                // Invalidate makes the new look visible at once, without waiting for the next
                // paint.
                this.Invalidate();
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        public void SetNewTheme(bool bNew)
        {
            try
            {
                this.PRI_bNew = bNew;
                this.Invalidate();
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// The grid calls this to copy a cell, and the copy goes through the template constructor.
        /// </summary>
        protected override Cell CreateInstance()
        {
            return new MgrCell(this);
        }

        /// <summary>
        /// Builds the header text: the base text when the column has a DisplayTitle, otherwise
        /// TranslatedTitle, or the base text when that is null. A sort position is appended only
        /// when two or more columns are sorted and the GridEx has not disabled sort indication.
        /// </summary>
        public override string GetTextToPaint()
        {
            try
            {
                // If the parent column is not a ColumnEx, col is null and the next line throws, so
                // the catch logs it and the method returns the base text.
                var col = this.ParentColumn as ColumnEx;

                string retStr;
                if (col.DisplayTitle != null)
                {
                    retStr = base.GetTextToPaint();
                }
                else
                {
                    retStr = col.TranslatedTitle ?? base.GetTextToPaint();
                }

                if ((base.GridControl.SortedColumns.Count < 2) || ((GridEx) base.GridControl).DisableSortIndication)
                {
                    return retStr;
                }
                if (base.ParentColumn.SortIndex >= 0)
                {
                    // SortIndex is zero-based, so a column with SortIndex 1 and the title "Name"
                    // shows "Name (2)".
                    return (retStr + " (" + ((base.ParentColumn.SortIndex + 1)).ToString() + ")");
                }
                return retStr;
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
            return base.GetTextToPaint();
        }

        /// <summary>
        /// Replaces the base background completely, so when neither branch runs, as for a
        /// transparent cell or with GridEx.PUB_bCustomDraw off, nothing at all is filled behind the
        /// cell.
        /// </summary>
        protected override void PaintBackground(GridPaintEventArgs oArgs)
        {
            try
            {
                if (this.PRI_bNew)
                {
                    Rectangle rect = new Rectangle(
                        oArgs.ClientRectangle.Left,
                        oArgs.ClientRectangle.Top,
                        oArgs.ClientRectangle.Width,
                        oArgs.ClientRectangle.Height
                    );
                    LinearGradientBrush brush;
                    if (!this.PRI_bOn)
                    {
                        // The 90-degree angle runs the gradient from top to bottom, from
                        // near-black at the top to dark grey at the bottom. Hovering swaps the top
                        // colour for gold.
                        brush = new LinearGradientBrush(rect, Color.FromArgb(0x18, 0x18, 0x18), Color.FromArgb(0x40, 0x40, 0x40), 90f);
                    }
                    else
                    {
                        brush = new LinearGradientBrush(rect, Color.Gold, Color.FromArgb(0x40, 0x40, 0x40), 90f);
                    }
                    oArgs.Graphics.FillRectangle(brush, rect);
                    if (base.ParentColumn.SortDirection != SortDirection.None)
                    {
                        // The arrow sits in a 15-pixel strip at the right end of the column,
                        // measured from the column's width and not from the clip rectangle.
                        rect = new Rectangle(base.ParentColumn.Width - 15, 0, 15, base.ClientRectangle.Height);
                        int num = 4;
                        // Centre of the arrow. Math.Round rounds halves to even, so with a width
                        // of 15 the centre is X + 8 - 1. A height of 20 gives y = 11, and a height
                        // of 21 gives round(10.5) = 10, plus 1, so 11.
                        int x = rect.X + ((int) Math.Round((double) (((double) rect.Width) / 2.0))) - 1;
                        int num3 = ((int) Math.Round((double) (((double) rect.Height) / 2.0))) + 1;
                        // Antialiasing stays set on this Graphics for whatever is drawn with it
                        // afterwards in the same pass.
                        oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        if (base.ParentColumn.SortDirection == SortDirection.Ascending)
                        {
                            // Upward triangle with a half-size of 4. With x = 50 and y = 11 its
                            // points are (46,15), (54,15) and (50,7).
                            oArgs.Graphics.FillPolygon(Brushes.White, new Point[] { new Point(x - num, num3 + num), new Point(x + num, num3 + num), new Point(x, num3 - num) });
                            oArgs.Graphics.DrawPolygon(Pens.DarkGray, new Point[] { new Point(x - num, num3 + num), new Point(x + num, num3 + num), new Point(x, num3 - num) });
                        }
                        else
                        {
                            // Downward triangle. The base is one pixel lower than the ascending
                            // apex, at y - 3, and the apex is at y + 4.
                            oArgs.Graphics.FillPolygon(Brushes.White, new Point[] { new Point(x - num, (num3 - num) + 1), new Point(x + num, (num3 - num) + 1), new Point(x, num3 + num) });
                            oArgs.Graphics.DrawPolygon(Pens.DarkGray, new Point[] { new Point(x - num, (num3 - num) + 1), new Point(x + num, (num3 - num) + 1), new Point(x, num3 + num) });
                        }
                    }
                }
                else if (!this.PRI_bTransparent && GridEx.PUB_bCustomDraw)
                {
                    Rectangle rect = new Rectangle(
                        oArgs.ClientRectangle.Left,
                        oArgs.ClientRectangle.Top,
                        oArgs.ClientRectangle.Width,
                        oArgs.ClientRectangle.Height
                    );
                    LinearGradientBrush brush;
                    if (!this.PRI_bOn)
                    {
                        // Light gradient from white at the top to light grey. Hovering darkens it
                        // to WhiteSmoke over Silver.
                        brush = new LinearGradientBrush(rect, Color.White, Color.FromArgb(0xE0, 0xE0, 0xE0), 90f);
                    }
                    else
                    {
                        brush = new LinearGradientBrush(rect, Color.WhiteSmoke, Color.Silver, 90f);
                    }
                    oArgs.Graphics.FillRectangle(brush, rect);
                    rect = new Rectangle(
                        0,
                        0,
                        oArgs.ClientRectangle.Width,
                        1);
                    // A one-pixel highlight along the top edge, drawn over the gradient.
                    oArgs.Graphics.FillRectangle(new SolidBrush(Color.WhiteSmoke), rect);
                    if (base.ParentColumn.SortDirection != SortDirection.None)
                    {
                        rect = new Rectangle(base.ParentColumn.Width - 15, 0, 15, base.ClientRectangle.Height);
                        int num3 = 4;
                        int num4 = rect.X + ((int) Math.Round((double) (((double) rect.Width) / 2.0))) - 1;
                        int num5 = ((int) Math.Round((double) (((double) rect.Height) / 2.0))) + 1;
                        oArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        if (base.ParentColumn.SortDirection == SortDirection.Ascending)
                        {
                            oArgs.Graphics.FillPolygon(Brushes.White, new Point[] { new Point(num4 - num3, num5 + num3), new Point(num4 + num3, num5 + num3), new Point(num4, num5 - num3) });
                            oArgs.Graphics.DrawPolygon(Pens.DarkGray, new Point[] { new Point(num4 - num3, num5 + num3), new Point(num4 + num3, num5 + num3), new Point(num4, num5 - num3) });
                        }
                        else
                        {
                            oArgs.Graphics.FillPolygon(Brushes.White, new Point[] { new Point(num4 - num3, (num5 - num3) + 1), new Point(num4 + num3, (num5 - num3) + 1), new Point(num4, num5 + num3) });
                            oArgs.Graphics.DrawPolygon(Pens.DarkGray, new Point[] { new Point(num4 - num3, (num5 - num3) + 1), new Point(num4 + num3, (num5 - num3) + 1), new Point(num4, num5 + num3) });
                        }
                    }
                    rect = new Rectangle(
                        0,
                        oArgs.ClientRectangle.Bottom - 1,
                        oArgs.ClientRectangle.Width,
                        oArgs.ClientRectangle.Height
                    );
                    // The bottom line is drawn last so that it covers the gradient and any part of
                    // the arrow that reaches the last row of pixels.
                    oArgs.Graphics.FillRectangle(new SolidBrush(Color.LightGray), rect);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        protected override void OnMouseEnter(EventArgs oArgs)
        {
            try
            {
                base.OnMouseEnter(oArgs);
                this.PRI_bOn = true;
                if (this.PRI_bNew)
                {
                    // In the dark theme the cell is not invalidated here, so the gold hover
                    // gradient appears only when something else repaints the cell.
                    return;
                }
                this.Invalidate();
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        protected override void OnMouseLeave(EventArgs oArgs)
        {
            try
            {
                base.OnMouseLeave(oArgs);
                this.PRI_bOn = false;
                if (this.PRI_bNew)
                {
                    return;
                }
                this.Invalidate();
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Replaces the base borders. A red hover edge is drawn only for a transparent, non-dark
        /// cell under the mouse, and in every other case no border is drawn.
        /// </summary>
        protected override void PaintBorders(GridPaintEventArgs oArgs)
        {
            try
            {
                if (this.PRI_bTransparent)
                {
                    if (this.PRI_bNew)
                    {
                        return;
                    }
                    if (this.PRI_bOn)
                    {
                        // The edges start a third of the way down. A height of 30 gives 10, so
                        // each strip starts at y = 10 and fades from transparent to red going
                        // downward.
                        int num = (int) (((double) base.ClientRectangle.Height) / 3.0);
                        Rectangle rect = new Rectangle(0, num, 1, base.ClientRectangle.Height);
                        LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Red, (float) 90f, false);
                        oArgs.Graphics.FillRectangle(brush, rect);
                        // Matching one-pixel strip on the right edge of the cell.
                        rect = new Rectangle(oArgs.ClientRectangle.Width - 1, num, 1, base.ClientRectangle.Height);
                        LinearGradientBrush brush2 = new LinearGradientBrush(rect, Color.Transparent, Color.Red, (float) 90f, false);
                        oArgs.Graphics.FillRectangle(brush2, rect);
                    }
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        protected override void OnPaint(GridPaintEventArgs oArgs)
        {
            // In the dark theme only the background and borders are painted, so base text is never
            // drawn over the custom background and arrow.
            if (this.PRI_bNew)
            {
                this.PaintBackground(oArgs);
                this.PaintBorders(oArgs);
                return;
            }
            base.OnPaint(oArgs);
        }
    }
}
