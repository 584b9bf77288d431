using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Button with rounded corners. Operation names the order action the button stands for
    /// (e.g. "BUY_MKT").
    /// </summary>
    public class CustomButton : Button
    {
        private int PRI_iCornerRadius;
        private Corners PRI_oRoundCorners = Corners.None;
        private string PRI_sOperation;

        public string Operation
        {
            get { return PRI_sOperation; }
            set { PRI_sOperation = value; }
        }

        /// <summary>
        /// True draws the button flat, false in the standard look.
        /// </summary>
        public new bool FlatStyle
        {
            get { return base.FlatStyle == System.Windows.Forms.FlatStyle.Flat; }
            set { base.FlatStyle = value ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard; }
        }

        public int CornerRadius
        {
            get { return PRI_iCornerRadius; }
            set
            {
                PRI_iCornerRadius = value;
                SetRegion();
            }
        }

        public Corners RoundCorners
        {
            get { return PRI_oRoundCorners; }
            set
            {
                PRI_oRoundCorners = value;
                SetRegion();
            }
        }

        protected override void OnSizeChanged(EventArgs oArgs)
        {
            base.OnSizeChanged(oArgs);
            SetRegion();
        }

        private void SetRegion()
        {
            try
            {
                if (PRI_iCornerRadius <= 0 || PRI_oRoundCorners == Corners.None || Width <= 0 || Height <= 0)
                {
                    Region = null;
                    return;
                }
                int d = Math.Min(PRI_iCornerRadius * 2, Math.Min(Width, Height));
                GraphicsPath oPath = new GraphicsPath();
                Rectangle r = new Rectangle(0, 0, Width, Height);
                if ((PRI_oRoundCorners & Corners.TopLeft) != 0) oPath.AddArc(r.Left, r.Top, d, d, 180, 90);
                else oPath.AddLine(r.Left, r.Top, r.Left, r.Top);
                if ((PRI_oRoundCorners & Corners.TopRight) != 0) oPath.AddArc(r.Right - d, r.Top, d, d, 270, 90);
                else oPath.AddLine(r.Right, r.Top, r.Right, r.Top);
                if ((PRI_oRoundCorners & Corners.BottomRight) != 0) oPath.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
                else oPath.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
                if ((PRI_oRoundCorners & Corners.BottomLeft) != 0) oPath.AddArc(r.Left, r.Bottom - d, d, d, 90, 90);
                else oPath.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
                oPath.CloseFigure();
                Region = new Region(oPath);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
