/*
 * Draws a horizontal bar chart centred on a vertical zero line, with positive values running right
 * of the middle and negative values to the left of it. Callers fill Bars and then call UpdateBars.
 * UpdateBars scales each value against the largest magnitude, formats its label, fixes the
 * vertical spacing and invalidates the control. OnPaint then draws three guide lines and one
 * gradient slice per bar. Painting relies on the count and spacing that UpdateBars caches, so
 * after Bars changes, UpdateBars must run again before the next repaint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
    public class BarChart : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Filled by the caller; nothing added here appears until UpdateBars has processed it.
        /// </summary>
        public List<Bar> Bars = new List<Bar>();
        /// <summary>
        /// Shared by every chart: labels stay on one line, are cut per character when too long, and
        /// are centred both ways inside their bar.
        /// </summary>
        public static StringFormat PRI_oStringFormat;
        
        public BarChart()
        {
            try
            {
                InitializeComponent();

            }
            catch
            {
            }
        }

        static BarChart()
        {

            try
            {
                PRI_oStringFormat = new StringFormat();
                PRI_oStringFormat.FormatFlags = StringFormatFlags.NoWrap;
                PRI_oStringFormat.Trimming = StringTrimming.Character;
                PRI_oStringFormat.LineAlignment = StringAlignment.Center;
                PRI_oStringFormat.Alignment = StringAlignment.Center;

            }
            catch
            {
            }

        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch
            {
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "BarChart";
            this.Size = new Size(559, 402);
            this.ResumeLayout(false);
        }

        private int PRI_iMax;
        private double PRI_dDel_Pc;
        private double PRI_dTh_Pc;
        private int PRI_iBarCount;

        /// <summary>
        /// Works in two passes: the first finds the largest absolute value, and the second sets
        /// each bar's fraction of it. With no bars, both loops are skipped and only the spacing is
        /// reset.
        /// </summary>
        public void UpdateBars()
        {
            try
            {

                double dMax = 0;
                double dTest;

                PRI_iBarCount = Bars.Count;

                //find max

                for (int iCtr = 0; iCtr < PRI_iBarCount; iCtr++)
                {
                    dTest = Math.Abs(Bars[iCtr].Value);

                    if (dMax < dTest)
                    {
                        dMax = dTest;
                        PRI_iMax = iCtr;
                    }

                }

                //normalize all; set pixel fill ratio for each

                Bar oBar;

                for (int iCtr = 0; iCtr < PRI_iBarCount; iCtr++)
                {
                    oBar = Bars[iCtr];
                    // For values 2, -4 and 1 the maximum is 4, giving fractions 0.5, 1 and 0.25;
                    // the sign is kept only in Value.
                    oBar.ValuePc = Math.Abs(oBar.Value) / dMax;
                    // The label is the signed value with two decimals, so -4 becomes "-4.00".
                    oBar.Text = oBar.Value.ToString("0.00");
                }

                //initialize paint parms

                PRI_dDel_Pc = 1.0 / ((3 * PRI_iBarCount) + 1);
                // Height is split into 3n+1 units: a one-unit gap above each bar, a two-unit bar,
                // and a final gap below. For three bars a gap is 0.1 of the height and a bar 0.2,
                // so the bars start at 0.1, 0.4 and 0.7.
                PRI_dTh_Pc = 2 * PRI_dDel_Pc;

                this.Invalidate();

            }
            catch
            {

            }

        }

        /// <summary>
        /// Scales a fraction by a pixel extent and rounds half up for non-negative results, so 0.25
        /// of 559 is 139.75, which gives 140.
        /// </summary>
        private int ToOrdinate(double dPc, int iValue)
        {
            try
            {
                return (int)((dPc * iValue) + 0.5);
            }
            catch
            {
                return (int)dPc;
            }
        }

        private void PaintSlice(Graphics oG, int iBarNo, int iTh, int iHeight, int iWidth, int iMid)
        {
            try
            {
                int iX, iY;

                // Bar numbers are 1-based here, so the list index is one less.
                Bar oBar = Bars[iBarNo - 1];

                // The top edge as a fraction of height is iBarNo gaps plus iBarNo-1 bar
                // thicknesses above it.
                iY = ToOrdinate((iBarNo * PRI_dDel_Pc) + ((iBarNo - 1) * PRI_dTh_Pc), iHeight);
                // The largest bar fills the whole half-width, from the middle to one edge.
                int iW = ToOrdinate(oBar.ValuePc, iMid);

                // Negative bars end one pixel left of the middle; with a width of 559, iMid is
                // 280, so a bar at fraction 1 starts at -1.
                if (oBar.Value < 0) iX = (iMid - iW) - 1;
                else iX = iMid;

                // Empty bars, or a height too small to give any thickness, draw nothing.
                if (iW <= 0 || iTh <= 0) return;

                Rectangle oR = new Rectangle(iX, iY, iW, iTh);

                // A vertical gradient with a bell shape at 0.5, so Color2 peaks across the middle
                // and Color1 shows at the top and bottom edges.
                LinearGradientBrush oGB = new LinearGradientBrush(oR, oBar.Color1, oBar.Color2, 90f);
                oGB.SetSigmaBellShape(0.5f);
                oG.FillRectangle(oGB, oR);

                SizeF oTextSize = oG.MeasureString(oBar.Text, this.Font);

                // The label is drawn only when the bar is no more than 5 pixels narrower and 3
                // pixels shorter than the measured text; trimming absorbs the small overflow.
                if ((oR.Width >= oTextSize.Width - 5) && (oR.Height >= oTextSize.Height - 3))
                {
                    oG.DrawString(oBar.Text, this.Font, new SolidBrush(this.ForeColor), oR, PRI_oStringFormat);
                }


                oGB.Dispose();

            }
            catch
            {
            }

        }

        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {

                int iH = Height;
                int iMid;
                int iTh;
                LinearGradientBrush oGBG;
                Rectangle oRG;

                int iW = Width;

                //render guide lines

                iMid = ToOrdinate(0.5, iW);
                // Every bar has the same thickness, so it is computed once per paint.
                iTh = ToOrdinate(PRI_dTh_Pc, iH);

                int iX = 0;

                // These steps are exact in binary, so the loop runs for 0.25, 0.5 and 0.75, giving
                // one-pixel lines that end at each quarter of the width.
                for (double dPc = 0.25; dPc <= 0.75; dPc += 0.25)
                {

                    iX = ToOrdinate(dPc, iW) - 1;
                    oRG = new Rectangle(iX, 0, 1, iH);
                    oGBG = new LinearGradientBrush(oRG, Color.Yellow, Color.DarkKhaki, 90f);
                    oArgs.Graphics.FillRectangle(oGBG, oRG);
                    oGBG.Dispose();

                }

                //render bars

                for (int iBarNo = 1; iBarNo <= PRI_iBarCount; iBarNo++)
                {
                    PaintSlice(oArgs.Graphics, iBarNo, iTh, iH, iW, iMid);
                }

            }
            catch
            {
            }

        }


    }

    /// <summary>
    /// Holds one bar's input value and gradient colours, plus the label and fraction that
    /// UpdateBars writes back.
    /// </summary>
    public class Bar
    {
        public double Value;
        public string Text;
        public double ValuePc;
        public Color Color1;
        public Color Color2;

        public Bar(double dValue, Color oColor1, Color oColor2)
        {
            Value = dValue;
            Color1 = oColor1;
            Color2 = oColor2;
        }

    }


}
