using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Small progress bar: fills ProgressFGColor over ProgressBGColor up to Percent. While
    /// CurrentStatus is Error the bar is drawn red; while it is None the bar is drawn full.
    /// </summary>
    public class Progress : Control
    {
        private double PRI_dPercent;
        private Status PRI_oStatus = Status.None;
        private Color PRI_oBGColor = Color.Gray;
        private Color PRI_oFGColor = Color.DeepSkyBlue;

        public Progress()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.SupportsTransparentBackColor, true);
        }

        public double Percent
        {
            get { return PRI_dPercent; }
            set { PRI_dPercent = value; Invalidate(); }
        }

        public Status CurrentStatus
        {
            get { return PRI_oStatus; }
            set { PRI_oStatus = value; Invalidate(); }
        }

        public Color ProgressBGColor
        {
            get { return PRI_oBGColor; }
            set { PRI_oBGColor = value; Invalidate(); }
        }

        public Color ProgressFGColor
        {
            get { return PRI_oFGColor; }
            set { PRI_oFGColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {
                Rectangle oRect = new Rectangle(0, 0, Width - 1, Height - 1);
                using (SolidBrush oBG = new SolidBrush(PRI_oBGColor))
                {
                    oArgs.Graphics.FillRectangle(oBG, oRect);
                }
                double dPc = PRI_oStatus == Status.None ? 100 : Math.Max(0, Math.Min(100, PRI_dPercent));
                Color oFG = PRI_oStatus == Status.Error ? Color.Red : PRI_oFGColor;
                if (PRI_oStatus == Status.Error)
                {
                    dPc = 100;
                }
                int iWidth = (int)(oRect.Width * dPc / 100);
                if (iWidth > 0)
                {
                    using (SolidBrush oFGBrush = new SolidBrush(oFG))
                    {
                        oArgs.Graphics.FillRectangle(oFGBrush, 0, 0, iWidth, oRect.Height);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
