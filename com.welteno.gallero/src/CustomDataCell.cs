/*
 * Paints a data cell's grid lines itself from GridEx settings. The bottom edge gets the horizontal
 * line color on every HzFreq-th row, counted either from the row's screen position or from its
 * data/sort position, and the cell's back color otherwise. The right edge gets the vertical line
 * color on every VtFreq-th visible column and on the last visible column; on other columns it is
 * filled with the selection or back color. An optional wider left border comes from
 * LeftDrawingSpace, and clones made by the grid carry that setting and the OnBorderPaint
 * subscribers. OnBorderPaint fires once the right edge has been drawn, telling handlers whether a
 * grid line was used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;

namespace com.welteno.gallero {
    public class CustomDataCell : DataCell {
        public delegate void BorderPaintEventHandler(object sender, Boolean updated, GridPaintEventArgs e);
        /// <summary>
        /// Raised at the end of PaintBorders with updated true when the right edge got a vertical
        /// grid line or end line, and false when it was filled with the selection or back color. It
        /// is not raised if painting stops early or throws.
        /// </summary>
        public event BorderPaintEventHandler OnBorderPaint;

        private bool PRI_bCustomLeft = false;
        /// <summary>
        /// Its Left value also widens the bottom line drawn in PaintBorders, whether or not custom
        /// borders are active.
        /// </summary>
        private Borders PRI_oBorders = new Xceed.Grid.Borders();

        public List<ToPaint> PUB_oCellList = new List<ToPaint>();

        /// <summary>
        /// Values of 1 or less only switch custom borders off and leave the stored Borders object
        /// as it was. For example, after setting 5 and then 1, this getter still returns 5, while
        /// the Borders property goes back to the base borders.
        /// </summary>
        public int LeftDrawingSpace {
            get {
                return PRI_oBorders.Left;
            }
            set {
                if (value <= 1) {
                    PRI_bCustomLeft = false;
                    return;
                }
                PRI_bCustomLeft = true;
                // Builds a Borders object whose left side is the requested value; the Borders
                // property returns it while the custom flag is set.
                PRI_oBorders = new Xceed.Grid.Borders(value, 0, 1, 1);
            }
        }

        public override string GetTextToPaint() {
            return base.GetTextToPaint();
        }

        /// <summary>
        /// CreateInstance uses this to clone cells. LeftDrawingSpace is copied through its setter,
        /// so the same ≤1 rule applies. Assigning the delegate makes the clone share the template's
        /// OnBorderPaint subscribers.
        /// </summary>
        protected CustomDataCell(CustomDataCell template) : base(template) {
            this.LeftDrawingSpace = template.LeftDrawingSpace;
            this.OnBorderPaint = template.OnBorderPaint;
        }

        public CustomDataCell(Column parentColumn) : base(parentColumn) {
        }

        protected override Cell CreateInstance() {
            return new CustomDataCell(this);
        }

        /// <summary>
        /// A parent column whose MaxWidth is exactly 17 gets empty borders, ahead of any custom
        /// left space.
        /// </summary>
        public override Borders Borders {
            get {
                if (base.ParentColumn.MaxWidth == 17) {
                    return Borders.Empty;
                }
                if (PRI_bCustomLeft) {
                    return PRI_oBorders;
                }
                return base.Borders;
            }
        }

        protected override void PaintBorders(GridPaintEventArgs oArgs) {
            try {
                Color oTempColor;
                DetailGrid oGrid;
                GridEx oGridEx;
                Int32 iRowCounted;
                Int32 iRowIndex;
                Rectangle oRect;
                int iVisIndex;
                int i;
                Column oCol;
                int iLastVisCol = -1;
                int iStartAfterCounting;
                int iVisColsToPos;
                Boolean bFound = false;

                oGridEx = GridControl as GridEx;
                oGrid = this.ParentGrid;
                oRect = oArgs.DisplayRectangle;
                oTempColor = this.BackColor;

                // Painting is skipped entirely when the cell is not attached to a grid, so no
                // lines are drawn and the event is not raised.
                if (oGrid == null) {
                    return;
                }

                // ** Add In Horizontal Lines
                if (oGridEx.HzLine) {
                    // A frequency below 2 gives every row the horizontal line color.
                    if (oGridEx.HzFreq < 2) {
                        oTempColor = oGridEx.HzColor;
                    } else {
                        if (oGridEx.AttachToData == false) {
                            iRowCounted = oArgs.ClientRectangle.Height + 1;
                            // Here the row number comes from pixel position, with each row taking
                            // its height plus one pixel. With a height of 19, Y = 60 gives 60 / 20
                            // = 3. With 10 data rows, offset 0 and frequency 2, (10 − 3) % 2 = 1,
                            // so no line is drawn; row 4 gives 6 % 2 = 0, so it is drawn. The
                            // count therefore runs back from the last data row.
                            iRowIndex = oArgs.ClientPosition.Y / iRowCounted;
                            if (((oGridEx.DataRows.Count) - (iRowIndex + oGridEx.HzLineOffset)) % oGridEx.HzFreq == 0) {
                                oTempColor = oGridEx.HzColor;
                            }
                        } else {
                            // When lines are attached to data, the 1-based position follows the
                            // grid's current sort order if any columns are sorted, and the raw row
                            // index otherwise, so the line follows the row rather than its screen
                            // slot.
                            if (oGrid.SortedColumns.Count == 0) {
                                iRowIndex = (base.ParentRow as DataRow).Index + 1;
                            } else {
                                ReadOnlyDataRowList sorted = (oGrid as GroupBase).GetSortedDataRows(false);
                                iRowIndex = sorted.IndexOf(base.ParentRow as DataRow) + 1;
                            }
                            if (((oGridEx.DataRows.Count) - (iRowIndex + oGridEx.HzLineOffset)) % oGridEx.HzFreq == 0) {
                                oTempColor = oGridEx.HzColor;
                            }
                        }
                    }
                }

                // Every call that reaches this point paints the bottom line, with HzColor on
                // matching rows and the cell back color otherwise. The line runs from
                // PRI_oBorders.Left pixels left of the cell to two pixels past its right edge.
                using (SolidBrush oBrush = new SolidBrush(oTempColor)) {
                    oArgs.Graphics.FillRectangle(oBrush, oRect.Left - PRI_oBorders.Left, oRect.Bottom, oRect.Width + 2 + PRI_oBorders.Left, 1);
                }


                // ** Add In Vertical Lines
                if (oGridEx.VtLine) {
                    // With a frequency below 2, every column gets the vertical line and the method
                    // returns, skipping the end-line and selection-fill steps below.
                    if (oGridEx.VtFreq < 2) {
                        oTempColor = oGridEx.VtColor;
                        using (SolidBrush oBrush = new SolidBrush(oTempColor)) {
                            oArgs.Graphics.FillRectangle(oBrush, oRect.Right, oRect.Top, 1, oRect.Height + 2);
                        }
                        if (OnBorderPaint != null) {
                            OnBorderPaint(this, true, oArgs);
                        }
                        return;
                    } else {
                        iLastVisCol = -1;
                        iVisIndex = base.ParentColumn.VisibleIndex;
                        iStartAfterCounting = oGrid.Columns.Count - 1;
                        iVisColsToPos = iVisIndex + 1;
                        // Scans visible indexes from the top down to find the last visible column.
                        // Its index, compared with this cell's VisibleIndex, sets bFound for the
                        // end line.
                        for (i = iStartAfterCounting; i >= 0; i--) {
                            oCol = oGrid.Columns.GetColumnAtVisibleIndex(i);
                            if (oCol.Visible) {
                                iLastVisCol = i;
                                break;
                            }
                        }
                        if (iVisIndex == iLastVisCol) {
                            bFound = true;
                        }
                        // Turns VisibleIndex into a 1-based count of visible columns up to this
                        // one by subtracting hidden columns before it. For example, with
                        // VisibleIndex 4 and one hidden column before it, the position is 5 − 1 =
                        // 4. With VtFreq 2, 4 % 2 = 0, so the line is drawn.
                        for (int x = 0; x < iVisIndex; x++) {
                            oCol = oGrid.Columns.GetColumnAtVisibleIndex(x);
                            if (!oCol.Visible) {
                                iVisColsToPos--;
                            }
                        }
                        if (iVisColsToPos % oGridEx.VtFreq == 0) {
                            oTempColor = oGridEx.VtColor;
                            using (SolidBrush oBrush = new SolidBrush(oTempColor)) {
                                oArgs.Graphics.FillRectangle(oBrush, oRect.Right, oRect.Top, 1, oRect.Height + 2);
                            }
                            if (OnBorderPaint != null) {
                                OnBorderPaint(this, true, oArgs);
                            }
                            return;
                        }
                    }
                }

                // ** Paint End line
                if (bFound) {
                    using (SolidBrush oBrush = new SolidBrush(oGridEx.VtColor)) {
                        oArgs.Graphics.FillRectangle(oBrush, oRect.Right, oRect.Top, 1, oRect.Height + 2);
                    }
                    if (OnBorderPaint != null) {
                        OnBorderPaint(this, true, oArgs);
                    }
                    return;
                }

                // ** Add In BackColor/Vertical Lines
                if (((Row)base.ParentRow).IsSelected) {
                    if (oGridEx.Focused == false) {
                        if (oGridEx.HideSelection == false) {
                            oTempColor = oGridEx.InactiveSelectionBackColor;
                        } else {
                            oTempColor = this.BackColor;
                        }
                    } else {
                        oTempColor = oGridEx.SelectionBackColor;
                    }
                } else {
                    oTempColor = this.BackColor;
                }

                using (SolidBrush oBrush = new SolidBrush(oTempColor)) {
                    oArgs.Graphics.FillRectangle(oBrush, oRect.Right, oRect.Top, 1, oRect.Height);
                }
                if (OnBorderPaint != null) {
                    OnBorderPaint(this, false, oArgs);
                }

            }catch(Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }

}
