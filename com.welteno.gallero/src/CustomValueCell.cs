/*
 * Paints grid lines for the cells of CustomValueRow using GridEx's cached HzBrush and VtBrush,
 * which are created through SetBrushes when missing. Horizontal lines follow the same frequency
 * test as CustomDataCell, but count against HeaderRows. A row that misses the test gets a line in
 * the column's own back color, only when that color is not ambient. Vertical lines use the same
 * visible-position test and the same last-column end line. Selected rows get a selection-colored
 * right edge. Unselected rows get nothing, and no event is raised. Nothing is painted when both
 * line kinds are off, since the base border painting is never called.
 */
using System;
using System.Drawing;
using Xceed.Grid;
using Xceed.Utils.Collections;
using System.Windows.Forms;

namespace com.welteno.gallero {
    public class CustomValueCell : ValueCell {
        public String PUB_sPrevValue;

        protected CustomValueCell(CustomValueCell template) : base(template) {
        }

        public CustomValueCell(Column parentColumn) : base(parentColumn) {
        }

        protected override Cell CreateInstance() {
            return new CustomValueCell(this);
        }

        /// <summary>
        /// A parent column whose MaxWidth is exactly 17 gets empty borders; every other column
        /// keeps the base borders.
        /// </summary>
        public override Borders Borders {
            get {
                GridEx oGridEx = GridControl as GridEx;
                if (base.ParentColumn.MaxWidth == 17) {
                    return Borders.Empty;
                }
                return base.Borders;
            }
        }

        protected override void PaintBorders(GridPaintEventArgs oArgs) {
            try {

                Color oTempColor;
                GridEx oGridEx = GridControl as GridEx;
                if (!oGridEx.HzLine && !oGridEx.VtLine) {
                    return;
                }
                DetailGrid oGrid;
                oGrid = this.ParentGrid;

                // ** Add In Horizontal Lines
                if (oGridEx.HzLine) {
                    Int32 iRowCounted; Int32 iRowIndex;
                    // The shared brushes are built on first use; SetBrushes is called again only
                    // while a brush is still null.
                    if (oGridEx.HzBrush == null) {
                        oGridEx.SetBrushes();
                    }
                    if (oGridEx.HzFreq < 2) {
                        oArgs.Graphics.FillRectangle(oGridEx.HzBrush, oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width + 2, 1);
                    } else {
                        if (oGridEx.AttachToData == false) {
                            iRowCounted = oArgs.ClientRectangle.Height + 1;
                            // The row number comes from pixel position, with each row taking its
                            // height plus one pixel. With a height of 19, Y = 20 gives index 1.
                            // With 3 header rows, offset 0 and frequency 2, (3 − 1) % 2 = 0, so
                            // this row gets the line.
                            iRowIndex = oArgs.ClientPosition.Y / iRowCounted;
                            if (((oGridEx.HeaderRows.Count) - (iRowIndex + oGridEx.HzLineOffset)) % oGridEx.HzFreq == 0) {
                                oArgs.Graphics.FillRectangle(oGridEx.HzBrush, oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width + 2, 1);
                            } else {
                                // The parent column is cast to ColumnEx. When it has an explicit
                                // back color, the bottom line is overpainted with that color; with
                                // an ambient color, nothing is drawn on this row.
                                if (!(this.ParentColumn as ColumnEx).IsBackColorAmbient) {
                                    using (SolidBrush oBrush = new SolidBrush(this.ParentColumn.BackColor)) {
                                        oArgs.Graphics.FillRectangle(oBrush, oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width + 2, 1);
                                    }
                                }
                            }
                        } else {
                            // IndexOf returns −1 for a row that is not in HeaderRows, which makes
                            // the 1-based index 0.
                            iRowIndex = oGridEx.HeaderRows.IndexOf((Row)this.ParentRow) + 1;
                            if (((oGridEx.HeaderRows.Count) - (iRowIndex + oGridEx.HzLineOffset)) % oGridEx.HzFreq == 0) {
                                oArgs.Graphics.FillRectangle(oGridEx.HzBrush, oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width + 2, 1);
                            } else {
                                if (!(this.ParentColumn as ColumnEx).IsBackColorAmbient) {
                                    using (SolidBrush oBrush = new SolidBrush(this.ParentColumn.BackColor)) {
                                        oArgs.Graphics.FillRectangle(oBrush, oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width + 2, 1);
                                    }
                                }
                            }
                        }
                    }
                }

                // ** Add In Vertical Lines
                if (oGridEx.VtLine) {
                    if (oGridEx.VtBrush == null) {
                        oGridEx.SetBrushes();
                    }
                    // A frequency below 2 lines every column and returns, so the selection fill
                    // below never runs.
                    if (oGridEx.VtFreq < 2) {
                        oArgs.Graphics.FillRectangle(oGridEx.VtBrush, oArgs.DisplayRectangle.Right, oArgs.DisplayRectangle.Top, 1, oArgs.DisplayRectangle.Height + 2);
                        return;
                    } else {
                        Boolean bFound = false;
                        int iLastVisCol = -1;
                        int iVisIndex = base.ParentColumn.VisibleIndex;
                        int iStartAfterCounting = oGrid.Columns.Count - 1;
                        int iVisColsToPos = iVisIndex + 1;
                        Column oCol;
                        for (int i = iStartAfterCounting; i >= 0; i--) {
                            oCol = oGrid.Columns.GetColumnAtVisibleIndex(i);
                            if (oCol.Visible) {
                                iLastVisCol = i;
                                break;
                            }
                        }
                        if (iVisIndex == iLastVisCol) {
                            bFound = true;
                        }
                        // Converts VisibleIndex into a 1-based count of visible columns, exactly
                        // as in CustomDataCell. For example, VisibleIndex 2 with no hidden columns
                        // before it gives position 3, which misses a frequency of 2.
                        for (int i = 0; i < iVisIndex; i++) {
                            oCol = oGrid.Columns.GetColumnAtVisibleIndex(i);
                            if (!oCol.Visible) {
                                iVisColsToPos--;
                            }
                        }
                        if ((iVisColsToPos) % oGridEx.VtFreq == 0) {
                            oArgs.Graphics.FillRectangle(oGridEx.VtBrush, oArgs.DisplayRectangle.Right, oArgs.DisplayRectangle.Top, 1, oArgs.DisplayRectangle.Height + 2);
                            return;
                        }
                        // The end line uses a new brush built from VtColor rather than the cached
                        // VtBrush.
                        if (bFound) {
                            using (SolidBrush oBrush = new SolidBrush(oGridEx.VtColor)) {
                                oArgs.Graphics.FillRectangle(oBrush, oArgs.DisplayRectangle.Right, oArgs.DisplayRectangle.Top, 1, oArgs.DisplayRectangle.Height + 2);
                            }
                        } else {
                            if (((Row)this.ParentRow).IsSelected) {
                                if (oGridEx.Focused == false) {
                                    if (oGridEx.HideSelection == false) {
                                        oTempColor = oGridEx.InactiveSelectionBackColor;
                                    } else {
                                        // Color.Empty marks "draw nothing", so an unfocused grid
                                        // that hides selection leaves the right edge untouched.
                                        oTempColor = Color.Empty;
                                    }
                                } else {
                                    oTempColor = oGridEx.SelectionBackColor;
                                }
                                if (oTempColor != Color.Empty) {
                                    using (SolidBrush oBrush = new SolidBrush(oTempColor)) {
                                        oArgs.Graphics.FillRectangle(oBrush, oArgs.DisplayRectangle.Right, oArgs.DisplayRectangle.Top, 1, oArgs.DisplayRectangle.Height);
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
