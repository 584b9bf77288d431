using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Status strip that paints a linear gradient (GradientTopColor to GradientBottomColor at
    /// Angle) with a one-pixel line of BorderColor along its top. DividerColor is kept for the
    /// owner's paint handlers that draw the dividers between labels.
    /// </summary>
    public class StatusStripEx : StatusStrip
    {
        private Color PRI_oBorderColor = Color.Empty;
        private Color PRI_oDividerColor = Color.Empty;
        private Color PRI_oGradientTopColor = Color.Empty;
        private Color PRI_oGradientBottomColor = Color.Empty;
        private int PRI_iAngle = 90;
        private bool PRI_bBellShape = false;
        private bool PRI_bManualRepaint = false;

        public StatusStripEx()
        {
            DoubleBuffered = true;
        }

        protected override void OnPaintBackground(PaintEventArgs oArgs)
        {
            try
            {
                if (PRI_oGradientTopColor == Color.Empty || Width <= 0 || Height <= 0)
                {
                    base.OnPaintBackground(oArgs);
                }
                else
                {
                    Rectangle oR = new Rectangle(Point.Empty, Size);

                    using (LinearGradientBrush oB = new LinearGradientBrush(oR, PRI_oGradientTopColor, PRI_oGradientBottomColor, PRI_iAngle))
                    {
                        if (PRI_bBellShape) oB.SetSigmaBellShape(0.5f);
                        oArgs.Graphics.FillRectangle(oB, oR);
                    }
                }

                if (PRI_oBorderColor != Color.Empty)
                {
                    using (Pen oPen = new Pen(PRI_oBorderColor))
                    {
                        oArgs.Graphics.DrawLine(oPen, 0, 0, Width, 0);
                    }
                }
            }
            catch
            {
                base.OnPaintBackground(oArgs);
            }
        }

        private void Repaint()
        {
            if (!PRI_bManualRepaint)
            {
                Invalidate();
            }
        }

        public int Angle
        {
            get { return PRI_iAngle; }
            set { PRI_iAngle = value; Repaint(); }
        }

        public bool BellShape
        {
            get { return PRI_bBellShape; }
            set { PRI_bBellShape = value; Repaint(); }
        }

        /// <summary>
        /// When true, the gradient setters only store their values until the next paint.
        /// </summary>
        public bool ManualRepaint
        {
            get { return PRI_bManualRepaint; }
            set { PRI_bManualRepaint = value; }
        }

        public Color BorderColor
        {
            get { return PRI_oBorderColor; }
            set { PRI_oBorderColor = value; Invalidate(); }
        }

        public Color DividerColor
        {
            get { return PRI_oDividerColor; }
            set { PRI_oDividerColor = value; Invalidate(); }
        }

        public Color GradientTopColor
        {
            get { return PRI_oGradientTopColor; }
            set { PRI_oGradientTopColor = value; Repaint(); }
        }

        public Color GradientBottomColor
        {
            get { return PRI_oGradientBottomColor; }
            set { PRI_oGradientBottomColor = value; Repaint(); }
        }
    }
}
