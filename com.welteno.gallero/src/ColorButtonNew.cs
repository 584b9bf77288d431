using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Button that shows a colour: CenterColor fills its face inside a small margin.
    /// </summary>
    public class ColorButtonNew : Button
    {
        private Color PRI_oCenterColor = Color.Black;

        public Color CenterColor
        {
            get { return PRI_oCenterColor; }
            set { PRI_oCenterColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs oArgs)
        {
            base.OnPaint(oArgs);
            try
            {
                Rectangle oRect = ClientRectangle;
                oRect.Inflate(-4, -4);
                if (oRect.Width <= 0 || oRect.Height <= 0)
                {
                    return;
                }
                using (SolidBrush oBrush = new SolidBrush(Enabled ? PRI_oCenterColor : SystemColors.ControlDark))
                {
                    oArgs.Graphics.FillRectangle(oBrush, oRect);
                }
                oArgs.Graphics.DrawRectangle(SystemPens.ControlDarkDark, oRect);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
