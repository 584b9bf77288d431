/*
 * Paints a grid value cell's own one-pixel borders, so that runs of columns can look merged and
 * grid lines can repeat at a set frequency. PaintBorders first draws a bottom line, in either the
 * cell's back color or GridEx.HzColor. It then draws at most one right-edge line, and the first
 * matching rule wins: a vertical-line rule, the last-visible-column rule, or a separator in the
 * color the cell's background is showing. The merge limit is given at construction, and
 * CreateInstance passes it on to copies.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
namespace com.welteno.gallero
{
    public class CustomMergeCell : Xceed.Grid.ValueCell
    {
        /// <summary>
        /// Merge limit: the vertical-line branch and the final separator only run when the column's
        /// visible index is greater than this, so the default 0 leaves visible index 0 without
        /// them.
        /// </summary>
        int PRI_iMergeUpto = 0;

        /// <summary>
        /// Template constructor that CreateInstance uses, so the copy keeps the same merge limit as
        /// the cell it was made from.
        /// </summary>
        protected CustomMergeCell(CustomMergeCell template, int iMergeUpto)
            : base(template)
        {
            PRI_iMergeUpto = iMergeUpto;
           
        }
        public CustomMergeCell(Xceed.Grid.Column parentColumn, int iMergeUpto)
            : base(parentColumn)
        {
            PRI_iMergeUpto = iMergeUpto;
        }
        protected override Cell CreateInstance()
        {    
            return new CustomMergeCell(this, PRI_iMergeUpto);
        }
                    
        public override Xceed.Grid.Borders Borders
        {
            get
            {
                GridEx oGridEx = base.GridControl as GridEx;

                // A column whose MaxWidth is exactly 17 reports empty borders, and every other
                // column keeps the base borders.
                if (this.ParentColumn.MaxWidth == 17)
                    return Xceed.Grid.Borders.Empty;
                else
                    return base.Borders;
            }
        }
  
       
       
      
        protected override void PaintBorders(Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                Color oColor;

                DetailGrid oDetailGrid = this.ParentGrid;
                GridEx oGridEx = base.GridControl as GridEx;
                bool HzFreqFlag = false;
                int iMiddleColumn = -1;
                oColor = this.BackColor;
                Rectangle oRect = oArgs.DisplayRectangle;
                Xceed.Grid.Column oColumn;
                // With horizontal lines on, an HzFreq below 2 colors every row's bottom line;
                // otherwise only rows that the modulo test selects get HzColor.
                if (oGridEx.HzLine == true)
                {
                    if (oGridEx.HzFreq < 2)
                    {
                        oColor = oGridEx.HzColor;
                    }
                    else
                    {
                        if (!oGridEx.AttachToData)
                        {
                            // calculate row height
                            int iRowHeight = oArgs.ClientRectangle.Height + 1;

                            // calculate x-th row
                            int iRow = oArgs.ClientPosition.Y / iRowHeight;

                            // Rows are counted from the end of HeaderRows, shifted by
                            // HzLineOffset. For example, with Count 10, row 3, offset 1 and
                            // frequency 2, (10-4)%2 is 0, so the row is colored.
                            if (((oGridEx.HeaderRows.Count - (iRow + oGridEx.HzLineOffset)) % oGridEx.HzFreq) == 0)
                            {
                                oColor = oGridEx.HzColor;
                            }
                        }
                        else
                        {
                            // With bound data the row position is IndexOf plus 1. A row not in
                            // HeaderRows gets -1 from IndexOf, which makes it 0.
                            int iRow = oGridEx.HeaderRows.IndexOf(this.ParentRow) + 1;
                            if (((oGridEx.HeaderRows.Count - (iRow + oGridEx.HzLineOffset)) % oGridEx.HzFreq) == 0)
                            {
                                oColor = oGridEx.HzColor;
                            }
                        }
                    }

                    int iCurrentVisibleIndex = this.ParentColumn.VisibleIndex;
                    // Scans down from the highest visible index for the first column that is
                    // Visible. If this cell is in that column, its right edge later gets VtColor,
                    // but only while HzLine is on.
                    int iSearchVisibleIndex=oDetailGrid.Columns.Count - 1;
                    for (int i = iSearchVisibleIndex; i >= 0; i--)
                    {

                        oColumn = oDetailGrid.Columns.GetColumnAtVisibleIndex(i);

                        if (oColumn.Visible)
                        {
                            iMiddleColumn = i;
                            break;
                        }

                    }

                    if (iCurrentVisibleIndex == iMiddleColumn)
                        HzFreqFlag = true;
                }

                using (SolidBrush oBrush = new SolidBrush(oColor))
                {
                    // The bottom line is one pixel high and two pixels wider than the cell.
                    oArgs.Graphics.FillRectangle(oBrush,
                        oRect.Left, oRect.Bottom,
                        oRect.Width + 2, 1);
                }

                // iPos2 becomes the 1-based position among visible columns. For example, iPos 3
                // with one hidden column before it gives 3.
                int iPos = this.ParentColumn.VisibleIndex;
                int iPos2 = iPos + 1;
                for (int i = 0; i < iPos; i++)
                {
                    oColumn = oDetailGrid.Columns.GetColumnAtVisibleIndex(i);
                    if (!oColumn.Visible)
                    {
                        iPos2--;
                    }
                }

                // Vertical grid lines are skipped for columns at or inside the merge limit.
                if (oGridEx.VtLine == true
                    && iPos > PRI_iMergeUpto
                )
                {
                    // A VtFreq below 2 draws VtColor on every eligible cell's right edge, and the
                    // return skips the remaining rules.
                    if (oGridEx.VtFreq < 2)
                    {
                        oColor = oGridEx.VtColor;
                        using (SolidBrush oBrush = new SolidBrush(oColor))
                        {
                            oArgs.Graphics.FillRectangle(oBrush,
                                oRect.Right, oRect.Top,
                                1, oRect.Height + 2);

                        }
                        return;
                    }

                    iPos2 = iPos + 1;
                    for (int i = 0; i < iPos; i++)
                    {
                        oColumn = oDetailGrid.Columns.GetColumnAtVisibleIndex(i);
                        if (!oColumn.Visible)
                        {
                            iPos2--;
                        }
                    }
                    // Only every VtFreq-th visible column gets the line. For example, VtFreq 3
                    // colors positions 3, 6, 9 and so on.
                    if (iPos2 % oGridEx.VtFreq == 0)
                    {
                        oColor = oGridEx.VtColor;
                        using (SolidBrush oBrush = new SolidBrush(oColor))
                        {
                            oArgs.Graphics.FillRectangle(oBrush,
                                oRect.Right, oRect.Top,
                                1, oRect.Height + 2);

                        }
                        return;
                    }
                }
                // This is the last-visible-column case flagged above. It is tested after the
                // vertical-line rule, so it ignores the merge limit.
                if( HzFreqFlag == true)
                {
                    using (SolidBrush oBrush = new SolidBrush(oGridEx.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(oBrush,
                            oRect.Right, oRect.Top,
                            1, oRect.Height + 2);

                    }
                    return;

                }               

               // Otherwise the separator takes the color the cell's background shows. That is the
               // selection color when the grid is focused, the inactive selection color when
               // unfocused unless HideSelection is set, and BackColor when the row is not
               // selected.
               if (this.ParentRow.IsSelected)
                {
                    if (!oGridEx.Focused)
                    {

                        if (!oGridEx.HideSelection)
                            oColor = oGridEx.InactiveSelectionBackColor;
                        else
                            oColor = this.BackColor;
                    }
                    else
                        oColor = oGridEx.SelectionBackColor;

                }               
                else
                {
                         oColor = this.BackColor;
                }

                // This separator is drawn only beyond the merge limit and is exactly the cell's
                // height, while the VtColor lines above are 2 pixels taller.
                if (this.ParentColumn.VisibleIndex > PRI_iMergeUpto)
                {

                    using (SolidBrush oBrush = new SolidBrush(oColor))
                    {
                        oArgs.Graphics.FillRectangle(oBrush,
                            oRect.Right, oRect.Top,
                            1, oRect.Height);

                    }
                }



            }
            catch (Exception oEx)
            {
                // Any painting exception is handed to addToLog and not rethrown.
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }           

        }
       
    }
}
