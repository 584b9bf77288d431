/*
 * Draws a grid text row with an optional vertical gradient background and its own text, and
 * reports empty borders in place of the standard ones. PaintBorders then draws a one-pixel bottom
 * line and right line itself. The gradient's second color starts as black and is recomputed each
 * time BackColor changes. When GridEx.PUB_bCustomDraw is set at construction, the row selector
 * also gets a light gray strip.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Grid;

namespace com.welteno.gallero
{
    public class CustomTextRow : Xceed.Grid.TextRow
    {
        private bool PRI_bGradient=false;
        /// <summary>
        /// This stays Black until OnBackColorChanged first runs.
        /// </summary>
        private Color PRI_oLesserColor = Color.Black;
        
        public CustomTextRow(bool bGradient) 
        {
            try
            {
                PRI_bGradient = bGradient;

                this.RowSelector.BackColor = SystemColors.Control;

                // The static flag is read only here, so changing it later does not add or remove
                // the handler on rows that already exist.
                if (GridEx.PUB_bCustomDraw == true)
                    this.RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(RowSelector_Paint);


            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }

        }
       
        ///<Summary>
        /// Paints a light gray strip along the bottom of the row selector.
        ///</Summary>
        private void RowSelector_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                // The strip starts 2 pixels in, begins one pixel above the client bottom, and is 5
                // pixels narrower than the client area.
                Rectangle oR = new Rectangle(2, oArgs.ClientRectangle.Bottom-1,
                        oArgs.ClientRectangle.Width-5 ,
                        oArgs.ClientRectangle.Height);

                oArgs.Graphics.FillRectangle(
                    new SolidBrush(Color.LightGray),
                    oR);
               
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }

        }

        protected override Row CreateInstance()
        {
            
            // Copies are always created with the gradient on, whatever this row's own setting is.
            return new CustomTextRow(true);
        }
             
                   
        
        protected override void PaintBorders(Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {

                Color oColor;

                DetailGrid oDetailGrid = this.ParentGrid;
                GridEx oGridEx = base.GridControl as GridEx;
                bool HzFreqFlag = false;

                oColor = this.BackColor;
                Rectangle oRect = oArgs.DisplayRectangle;

                // The bottom line always uses the row's back color.
                using (SolidBrush oBrush = new SolidBrush(oColor))
                {
                    oArgs.Graphics.FillRectangle(oBrush,
                        oRect.Left, oRect.Bottom,
                        oRect.Width + 2, 1);
                }

                if (HzFreqFlag == true)
                {
                    using (SolidBrush oBrush = new SolidBrush(oGridEx.VtColor))
                    {
                        oArgs.Graphics.FillRectangle(oBrush,
                            oRect.Right, oRect.Top,
                            1, oRect.Height + 2);

                    }
                    return;

                }

                // The right edge takes the selection color only when the row is selected and the
                // grid is focused, and BackColor otherwise.
                if (this.IsSelected && oGridEx.Focused)
                    oColor = oGridEx.SelectionBackColor;
                else
                    oColor = this.BackColor;

                using (SolidBrush oBrush = new SolidBrush(oColor))
                {
                    oArgs.Graphics.FillRectangle(oBrush,
                        oRect.Right, oRect.Top,
                        1, oRect.Height);

                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }
        }
        //For Row border
        public override Borders Borders
        {
            get
            {

                // Empty borders here leave the row's visible edges to PaintBorders.
                return Xceed.Grid.Borders.Empty;
            }
        }
        ///<Summary>
        /// Paints the row, with a vertical gradient background and the row
        /// text when gradient drawing is enabled.
        ///</Summary>
        ///<param name="oArgs">A GridPaintEventArgs that contains the paint data.</param>
        protected override void OnPaint(Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                // Without the gradient, painting is left entirely to the base row.
                if (PRI_bGradient==false)
                {
                    base.OnPaint(oArgs);
                    return;
                }
                Rectangle oR = oArgs.ClientRectangle;

                // A zero-width area is skipped, since GDI+ cannot build a gradient brush over an
                // empty rectangle.
                if (oR.Width==0)
                    return;

                // The fill area is moved up one pixel and made two pixels taller.
                oR.Y = oR.Y - 1;
                   oR.Height = oR.Height + 2;

                // An angle of 90 runs the gradient from BackColor at the top to PRI_oLesserColor
                // at the bottom. The text is then drawn over the fill, inside the original client
                // rectangle.
                LinearGradientBrush oBrush =
                         new LinearGradientBrush(oR,
                            this.BackColor,
                            PRI_oLesserColor,
                            90, false);
                //Fill the gradient background
                oArgs.Graphics.FillRectangle(oBrush, oR);

                // Paint the row text.
                oArgs.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), oArgs.ClientRectangle, GetStringFormatToPaint());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }

        }
       
       
 
  
        ///<Summary>
        /// Recomputes the darker gradient color when the back color changes.
        ///</Summary>
        ///<param name="oArgs">An EventArgs that contains the event data.</param>
        protected override void OnBackColorChanged(EventArgs oArgs)
        {
            try
            {
                // The second color is derived from the new BackColor through
                // RGBHSL.ModifyBrightness with a factor of 0.5.
                PRI_oLesserColor = RGBHSL.ModifyBrightness(this.BackColor, 0.5);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog((Exception)oEx);
            }

        }

                    
    }
}
