/*
 * Paints a value row as a single merged text band across its leading columns. PaintForeground adds
 * up the widths of the visible columns among the first PRI_iMergeUpto + 1 by collection index,
 * fills that span with TextBackColor, and draws Text left-aligned and vertically centered. Cells
 * are CustomMergeCell instances given the same merge count. The row itself draws no borders. The
 * text properties invalidate the row only when their value changes. Clones from CreateInstance
 * keep the merge count but start over with the row's own font and fore color, and with no text or
 * back color.
 */
using System;
using Xceed.Grid;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero {
    public class CustomMergeRow : ValueRow {
        /// <summary>
        /// Index of the last column covered by the band, counted inclusively from 0; a value of 2
        /// covers columns 0, 1 and 2.
        /// </summary>
        private int PRI_iMergeUpto = 0;
        private Font PRI_oTextFont;
        private StringFormat PRI_oTxtFormat;
        private Color PRI_oTextColor;
        private Color PRI_oTextBackColor;
        private string PRI_sText;
        private Rectangle PRI_oRect;

        public string Text {
            get {
                return PRI_sText;
            }
            set {
                if (PRI_sText != value) {
                    PRI_sText = value;
                    this.Invalidate();
                }
            }
        }

        public Color TextColor {
            get {
                return PRI_oTextColor;
            }
            set {
                if (PRI_oTextColor != value) {
                    PRI_oTextColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color TextBackColor {
            get {
                return PRI_oTextBackColor;
            }
            set {
                if (PRI_oTextBackColor != value) {
                    PRI_oTextBackColor = value;
                    this.Invalidate();
                }
            }
        }

        public Font TextFont {
            get {
                return PRI_oTextFont;
            }
            set {
                if (PRI_oTextFont != value) {
                    PRI_oTextFont = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// GridEx.PUB_bCustomDraw is read only here, so changing it later does not affect rows that
        /// already exist. TextBackColor is left at the default Color value until it is set.
        /// </summary>
        public CustomMergeRow(int iMergeUpto) {
            try {
                base.RowSelector.BackColor = SystemColors.Control;
                PRI_iMergeUpto = iMergeUpto;
                PRI_oTextColor = this.ForeColor;
                PRI_oTextFont = this.Font;
                if (GridEx.PUB_bCustomDraw) {
                    base.RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);
                }
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The strip is skipped when the grid paints its own row thumbs. Otherwise a light-gray
        /// rectangle 5 pixels narrower than the selector is filled, starting 2 pixels in and one
        /// pixel above the selector's bottom.
        /// </summary>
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
            return new CustomMergeCell(parentColumn, PRI_iMergeUpto);
        }

        /// <summary>
        /// Only the merge count passes to the clone; text, font, colors and back color take the
        /// constructor's defaults.
        /// </summary>
        protected override Row CreateInstance() {
            return new CustomMergeRow(PRI_iMergeUpto);
        }

        /// <summary>
        /// Left empty and paired with empty Borders so that no grid lines cross the merged band.
        /// </summary>
        protected override void PaintBorders(GridPaintEventArgs oArgs) {
        }

        public override Borders Borders {
            get {
                return Borders.Empty;
            }
        }

        protected override void PaintForeground(GridPaintEventArgs oArgs) {
            try {
                int iForeColLength = 0;
                int iColToCheck = 0;
                PRI_oTxtFormat = new StringFormat();
                PRI_oTxtFormat.Alignment = StringAlignment.Near;
                PRI_oTxtFormat.LineAlignment = StringAlignment.Center;
                DetailGrid oGrid = this.ParentGrid;

                // The loop runs PRI_iMergeUpto + 1 times over collection indexes, not visible
                // order, and adds only the visible widths. For example, with a merge count of 2
                // and widths 50, 30 (hidden) and 40, the total is 90. A merge count reaching past
                // the last column makes the indexer throw, and the catch below logs it.
                for (int i = 0; i <= PRI_iMergeUpto; i++) {
                    if (oGrid.Columns[iColToCheck].Visible) {
                        iForeColLength += oGrid.Columns[iColToCheck].Width;
                    }
                    iColToCheck++;
                }

                // The band starts at the left edge, runs to DisplayRectangle.X plus the summed
                // widths, and stops one pixel short of the row height.
                PRI_oRect = new Rectangle(0, 0, oArgs.DisplayRectangle.X + iForeColLength, Height - 1);

                oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oTextBackColor), PRI_oRect);

                // The back fill is drawn even when Text is null; the text starts 2 pixels in from
                // the band's left edge.
                if (PRI_sText != null) {
                    oArgs.Graphics.DrawString(PRI_sText, PRI_oTextFont, new SolidBrush(PRI_oTextColor), new Rectangle(2, 0, PRI_oRect.Width, PRI_oRect.Height), PRI_oTxtFormat);
                }
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
