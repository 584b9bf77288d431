/*
 * Supplies the grid's column manager rows. MgrRow creates MgrCell headers carrying the row's
 * transparent and dark-theme flags, and pushes later changes to those flags into its existing
 * cells. Its row selector gets a white-to-grey gradient with top and bottom lines when custom
 * drawing is on. After painting, or skipping, its own background, the row raises OnPaintBG so
 * outside code can draw behind the headers. MgrRowDetail is an empty ColumnManagerRow subclass.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Xceed.Grid;

    public class MgrRowDetail : ColumnManagerRow
    {
        public MgrRowDetail()
        {
        }
    }

    public class MgrRow : ManagerRow
    {
        private bool PRI_bTransparent;
        private bool PRI_bNew;

        /// <summary>
        /// Raised from PaintBackground on every background paint, including when the row is
        /// transparent, with this row as the sender.
        /// </summary>
        public event Action<object, GridPaintEventArgs> OnPaintBG;

        /// <summary>
        /// Only this constructor sets the selector colour and attaches the custom selector
        /// painting, and it does so only when GridEx.PUB_bCustomDraw is already true at
        /// construction.
        /// </summary>
        public MgrRow()
        {
            try
            {
                this.RowSelector.BackColor = SystemColors.Control;
                if (GridEx.PUB_bCustomDraw)
                {
                    this.RowSelector.Paint += new GridPaintEventHandler(this.RowSelector_Paint);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Rectangle rect = new Rectangle(
                    oArgs.ClientRectangle.Left,
                    oArgs.ClientRectangle.Top,
                    oArgs.ClientRectangle.Width,
                    oArgs.ClientRectangle.Height
                );
                LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, Color.FromArgb(0xE0, 0xE0, 0xE0), 90f);
                oArgs.Graphics.FillRectangle(brush, rect);
                // Without a custom row thumb, the bottom line starts 2 pixels in and is 5 pixels
                // narrower than the selector. With a custom thumb it spans the full width.
                if (!((GridEx) base.GridControl).CustomRowThumb)
                {
                    rect = new Rectangle(
                        2,
                        oArgs.ClientRectangle.Bottom - 1,
                        oArgs.ClientRectangle.Width - 5,
                        oArgs.ClientRectangle.Height);
                }
                else
                {
                    rect = new Rectangle(
                        0,
                        oArgs.ClientRectangle.Bottom - 1,
                        oArgs.ClientRectangle.Width,
                        oArgs.ClientRectangle.Height);
                }
                oArgs.Graphics.FillRectangle(new SolidBrush(Color.LightGray), rect);
                rect = new Rectangle(
                    0,
                    0,
                    oArgs.ClientRectangle.Width,
                    1);
                oArgs.Graphics.FillRectangle(new SolidBrush(Color.WhiteSmoke), rect);
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// The stored flag is used by CreateCell for cells made later, and the loop updates the
        /// cells that already exist.
        /// </summary>
        public void SetTransparent(bool bTransparent)
        {
            try
            {
                this.PRI_bTransparent = bTransparent;
                // Each cell is cast to MgrCell. A cell of any other type throws, which ends the
                // loop and is logged.
                foreach (MgrCell cell in this.Cells)
                {
                    cell.SetTransparent(bTransparent);
                }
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
                foreach (MgrCell cell in this.Cells)
                {
                    cell.SetNewTheme(bNew);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        /// <summary>
        /// Unlike the parameterless constructor, it leaves the row selector's colour and paint
        /// handler untouched.
        /// </summary>
        public MgrRow(bool bTransparent, bool bNew)
        {
            this.PRI_bTransparent = bTransparent;
            this.PRI_bNew = bNew;
        }

        protected override Row CreateInstance()
        {
            return new MgrRow();
        }

        /// <summary>
        /// New header cells inherit the row's current flags, so they match cells already updated
        /// through the setters.
        /// </summary>
        protected override Cell CreateCell(Column parentColumn)
        {
            return new MgrCell(parentColumn, this.PRI_bTransparent, this.PRI_bNew);
        }

        protected override void PaintBackground(GridPaintEventArgs oArgs)
        {
            try
            {
                // A transparent row skips the base fill so that whatever lies behind the grid
                // shows through.
                if (!this.PRI_bTransparent)
                {
                    base.PaintBackground(oArgs);
                }
                if (this.OnPaintBG != null)
                {
                    this.OnPaintBG(this, oArgs);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }
    }
}
