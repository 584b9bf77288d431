/*
 * Draws a column-header cell for the grid's column manager row in one of two styles. The
 * constructor flag, or SetTransparent later, picks the style. The normal style uses the base
 * painting, plus an optional light-gray line along the bottom. The transparent style fills a
 * vertical gradient and, while the mouse is over the cell, adds two red side strips. The mouse
 * handlers set a hover flag that both paint overrides read. The header text adds the column's
 * 1-based sort position when several columns are sorted.
 */
using System;
using System.Drawing;
using Xceed.Grid;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
    public class MgrCellInd: ManagerCell
    {
        /// <summary>
        /// When true, the gradient fill and hover strips replace the base background and borders.
        /// </summary>
        bool PRI_bTransparent;
        /// <summary>
        /// Hover state: set on mouse enter, cleared on mouse leave, and read at the next paint.
        /// </summary>
        bool PRI_bOn;
        /// <summary>
        /// Used by CreateInstance so the grid can clone this cell from a template.
        /// </summary>
        protected MgrCellInd(MgrCellInd template):base(template) {}
        public MgrCellInd(Xceed.Grid.Column parentColumn,bool bTransparent) : base(parentColumn)
        {
            PRI_bTransparent = bTransparent;
        }
        public void SetTransparent(bool bTransparent)
        {
            try{
            PRI_bTransparent = bTransparent;
            // Invalidate makes the cell repaint in the new style right away.
            Invalidate();
            }
            catch(Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override Xceed.Grid.Cell CreateInstance()
        {
            return new MgrCellInd(this);
        }

        public override string GetTextToPaint()
        {
            try
            {
                ColumnEx col = ParentColumn as ColumnEx;
                // The title is TranslatedTitle only when DisplayTitle is null and a translation
                // exists; otherwise it is the base text. If the parent column is not a ColumnEx,
                // the cast yields null and the catch returns the base text.
                String colTitle = col.DisplayTitle == null ? col.TranslatedTitle ?? base.GetTextToPaint() : base.GetTextToPaint();                
                
                // With a single sort column the order is obvious, so no number is shown.
                if(base.GridControl.SortedColumns.Count<2 || ((GridEx)base.GridControl).DisableSortIndication)
                {
                    return colTitle;
                }

                if(base.ParentColumn.SortIndex>=0)
                {
                    // SortIndex is 0-based, so a column that is second in the sort order shows as
                    // "Name (2)".
                    return colTitle +" ("+(base.ParentColumn.SortIndex+1).ToString() + ")";
                }
                else
                {
                    return colTitle; 
                }
            }
            catch(Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return base.GetTextToPaint();
            }
        }
        
        protected override void PaintBackground(GridPaintEventArgs oArgs)
        {
            try
            {
            if(!PRI_bTransparent)
            {
                base.PaintBackground(oArgs);
                if(GridEx.PUB_bCustomDraw)
                {
                    // The rectangle starts on the bottom pixel row, so it draws a one-pixel
                    // light-gray line under the header.
                    Rectangle oRect = new Rectangle(0,oArgs.ClientRectangle.Bottom-1,oArgs.ClientRectangle.Width,oArgs.ClientRectangle.Height);
                    oArgs.Graphics.FillRectangle( new SolidBrush(Color.LightGray),oRect);
                }
            }
            else
            {
                Rectangle oRect = new Rectangle(oArgs.ClientRectangle.Left,
                                            oArgs.ClientRectangle.Top,
                                            oArgs.ClientRectangle.Width,
                                            oArgs.ClientRectangle.Height);

                LinearGradientBrush oBrush;

                // The angle of 90 runs the gradient top to bottom: dark gray to dim gray at rest,
                // gold to dark gray on hover.
                if(!PRI_bOn)
                {
                    oBrush = new LinearGradientBrush(oRect,
                                                    Color.FromArgb(64,64,64),
                                                    Color.DimGray,
                                                    90);
                }
                else
                {
                    oBrush = new LinearGradientBrush(oRect,
                                                    Color.Gold,
                                                    Color.FromArgb(64,64,64),
                                                    90);
                }

                oArgs.Graphics.FillRectangle(oBrush,oRect);
            }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        protected override void OnMouseEnter(EventArgs oArgs)
        {
            try
            {
            base.OnMouseEnter(oArgs);
            PRI_bOn = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        protected override void OnMouseLeave(EventArgs oArgs)
        {
            try
            {
            base.OnMouseLeave(oArgs);
            PRI_bOn = false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }


        protected override void PaintBorders(GridPaintEventArgs oArgs)
        {
            try
            {
            // In transparent mode no border is drawn unless the mouse is over the cell.
            if(!PRI_bTransparent)
            {
                base.PaintBorders(oArgs);
            }
            else
            {
                if(PRI_bOn)
                {
                    // The strips start a third of the way down, truncated: a height of 21 gives 7.
                    int nSize = (int)((double)((double)base.ClientRectangle.Height/(double)3));
                    Rectangle oLeftRect = new Rectangle(0,nSize,1,base.ClientRectangle.Height);
                    LinearGradientBrush oLBrush = new LinearGradientBrush(oLeftRect,Color.Black,Color.Red,90,false);
                    oArgs.Graphics.FillRectangle(oLBrush,oLeftRect);
                    Rectangle oRightRect = new Rectangle(oArgs.ClientRectangle.Width-1,nSize,1,base.ClientRectangle.Height);
                    LinearGradientBrush oRBrush = new LinearGradientBrush(oRightRect,Color.Black,Color.Red,90,false);
                    oArgs.Graphics.FillRectangle(oRBrush,oRightRect);
                }
            }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The body is empty and does not call the base OnPaint, so the base drawing in OnPaint is
        /// skipped for this cell.
        /// </summary>
        protected override void OnPaint(GridPaintEventArgs oArgs)
        {
            
        }        
    }
}
