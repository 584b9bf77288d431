/*
 * Defines a grid data row that draws no borders, paints a light gray strip on its row selector
 * when custom drawing is on, and chooses its back color from two optional colors. Both
 * constructors give the selector the system control color and hook the paint handler, so copies
 * made through CreateInstance get the same setup. Every cell the row creates is a CustomDataCell,
 * and exceptions are logged rather than rethrown.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Grid;

namespace com.welteno.gallero {
    public class CustomDataRow : DataRow {
        private Color PRI_oBackColorOptionA = Color.Empty;
        private Color PRI_oBackColorOptionB = Color.Empty;
        
        public CustomDataRow() {
            try {
                RowSelector.BackColor = SystemColors.Control;
                if (GridEx.PUB_bCustomDraw) RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected CustomDataRow(CustomDataRow template) : base(template) {
            try {
                RowSelector.BackColor = SystemColors.Control;
                if (GridEx.PUB_bCustomDraw) RowSelector.Paint += new GridPaintEventHandler(RowSelector_Paint);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public Color BackColorOptionA {
            get { return PRI_oBackColorOptionA; }
            set { PRI_oBackColorOptionA = value; }
        }

        public Color BackColorOptionB {
            get { return PRI_oBackColorOptionB; }
            set { PRI_oBackColorOptionB = value; }
        }

        /// <summary>
        /// Option A wins whenever it is set, B is used only when A is empty, and with neither set
        /// the row falls back to its default via ResetBackColor; for example A empty and B red
        /// gives red.
        /// </summary>
        public void SetAppropriateBackColor() {
            try {
                if (PRI_oBackColorOptionA != Color.Empty) {
                    BackColor = PRI_oBackColorOptionA;
                }
                else if (PRI_oBackColorOptionB != Color.Empty) {
                    BackColor = PRI_oBackColorOptionB;
                }
                else {
                    ResetBackColor();
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override Cell CreateCell(Column parentColumn) {
            return new CustomDataCell(parentColumn);
        }

        /// <summary>
        /// Goes through the protected copy constructor, so the copy also repeats the selector color
        /// and paint hookup.
        /// </summary>
        protected override Row CreateInstance() {
            return new CustomDataRow(this);
        }

        #region Painting Functions

        /// <summary>
        /// Left empty so no borders are painted, in line with Borders returning Borders.Empty.
        /// </summary>
        protected override void PaintBorders(GridPaintEventArgs oArgs) {
        }

        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                // When the grid draws its own row thumb, this handler paints nothing.
                if ((GridControl as GridEx).CustomRowThumb) return;

                // X is fixed at 2 and the top sits one pixel above the client bottom; a client
                // area of 0,0,20,18 gives a rectangle at 2,17 sized 15 by 18.
                Rectangle title = new Rectangle(2, oArgs.ClientRectangle.Bottom - 1, oArgs.ClientRectangle.Width - 5, oArgs.ClientRectangle.Height);

                oArgs.Graphics.FillRectangle(new SolidBrush(Color.LightGray), title);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region CustomDataRow Properties

        public override Borders Borders {
            get {
                return Borders.Empty;
            }
        }

        #endregion
    }
}
