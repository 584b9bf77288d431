/*
 * A value row whose cells are CustomValueCell instances, so those cells paint the grid lines while
 * the row itself draws no borders. When GridEx.PUB_bCustomDraw is set at construction, the row
 * selector gets the same light-gray bottom strip as CustomMergeRow, unless the grid paints custom
 * row thumbs.
 */
using System;
using System.Drawing;
using Xceed.Grid;
using Xceed.Utils.Collections;
using System.Windows.Forms;

namespace com.welteno.gallero {
    public class CustomValueRow : ValueRow {
        public Boolean PUB_bUpdate = false;
        public MarketRecord PUB_oMktData = null;

        /// <summary>
        /// The custom-draw flag is checked only when the row is built, so later changes do not
        /// attach or detach the handler.
        /// </summary>
        public CustomValueRow() {
            try {
                base.RowSelector.BackColor = SystemColors.Control;
                if (GridEx.PUB_bCustomDraw) {
                    base.RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
                }
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void RowSelector_Paint(object oSender, GridPaintEventArgs oArgs) {
            try {
                if ((GridControl as GridEx).CustomRowThumb) {
                    return;
                }

                Rectangle oRect = new Rectangle(
                    2,
                    oArgs.ClientRectangle.Bottom - 1, oArgs.ClientRectangle.Width - 5, oArgs.ClientRectangle.Height);

                Graphics oGraph = oArgs.Graphics;

                oGraph.FillRectangle(new SolidBrush(Color.LightGray), oRect);
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        protected override Cell CreateCell(Column parentColumn) {
            return new CustomValueCell(parentColumn);
        }

        /// <summary>
        /// The clone is a fresh row: PUB_bUpdate and PUB_oMktData go back to their defaults instead
        /// of being copied.
        /// </summary>
        protected override Row CreateInstance() {
            return new CustomValueRow();
        }

        protected override void PaintBorders(GridPaintEventArgs oArgs) {
        }

        public override Borders Borders {
            get {
                return Borders.Empty;
            }
        }
    }
}
