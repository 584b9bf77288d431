/*
 * Supplies a column manager row that creates MgrCellInd cells with the row's transparent flag and
 * passes later changes of that flag on to them. When custom drawing is on, its row selector draws
 * only lines: a light-grey bottom line, a white top line, and a white right edge when the first
 * visible column is at index 0. A transparent row skips the base background.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Drawing;
    using Xceed.Grid;

    public class MgrRowInd : ManagerRow
    {
        /// <summary>
        /// Copied into each cell made by CreateCell and changed through SetTransparent.
        /// </summary>
        private bool PRI_bTransparent;

        public MgrRowInd()
        {
            try
            {
                // Only this constructor sets the selector colour and attaches the custom selector
                // painting.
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
                Rectangle rect;
                // The bottom line is inset by 2 pixels on the left and is 5 pixels narrower unless
                // the grid uses a custom row thumb, in which case it spans the full width.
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
                // The white right edge is drawn only when a first visible column exists and sits
                // at visible index 0. It is inset 2 pixels from the top and is 5 pixels shorter
                // than the selector.
                if ((base.GridControl.FirstVisibleColumn != null) && (base.GridControl.FirstVisibleColumn.VisibleIndex == 0))
                {
                    rect = new Rectangle(
                        oArgs.ClientRectangle.Width - 1,
                        2,
                        1,
                        oArgs.ClientRectangle.Height - 5);
                    oArgs.Graphics.FillRectangle(new SolidBrush(Color.White), rect);
                }
                rect = new Rectangle(
                    0,
                    0,
                    oArgs.ClientRectangle.Width,
                    1);
                oArgs.Graphics.FillRectangle(new SolidBrush(Color.White), rect);
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        public void SetTransparent(bool bTransparent)
        {
            try
            {
                this.PRI_bTransparent = bTransparent;
                // Each cell is cast to MgrCellInd. A cell of any other type throws, which stops
                // the loop and is logged.
                foreach (MgrCellInd ind in this.Cells)
                {
                    ind.SetTransparent(bTransparent);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }

        public MgrRowInd(bool bTransparent)
        {
            this.PRI_bTransparent = bTransparent;
        }

        protected override Row CreateInstance()
        {
            return new MgrRowInd();
        }

        /// <summary>
        /// New cells take the row's current transparent flag.
        /// </summary>
        protected override Cell CreateCell(Column parentColumn)
        {
            return new MgrCellInd(parentColumn, this.PRI_bTransparent);
        }

        protected override void PaintBackground(GridPaintEventArgs oArgs)
        {
            try
            {
                if (!this.PRI_bTransparent)
                {
                    base.PaintBackground(oArgs);
                }
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
            }
        }
    }
}
