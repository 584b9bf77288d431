using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Text box whose background is blended with its parent's: BackAlpha 255 shows its own
    /// BackColor, 0 shows the parent's colour through.
    /// </summary>
    public class AlphaText : TextBoxEx
    {
        private int PRI_iBackAlpha = 255;
        private Color PRI_oOwnBackColor = SystemColors.Window;
        private bool PRI_bSetting;

        public int BackAlpha
        {
            get { return PRI_iBackAlpha; }
            set
            {
                PRI_iBackAlpha = Math.Max(0, Math.Min(255, value));
                ApplyBackColor();
            }
        }

        protected override void OnBackColorChanged(EventArgs oArgs)
        {
            if (!PRI_bSetting)
            {
                PRI_oOwnBackColor = BackColor;
                ApplyBackColor();
            }
            base.OnBackColorChanged(oArgs);
        }

        protected override void OnParentChanged(EventArgs oArgs)
        {
            base.OnParentChanged(oArgs);
            ApplyBackColor();
        }

        protected override void OnParentBackColorChanged(EventArgs oArgs)
        {
            base.OnParentBackColorChanged(oArgs);
            ApplyBackColor();
        }

        private void ApplyBackColor()
        {
            try
            {
                Color oBelow = Parent != null ? Parent.BackColor : SystemColors.Control;
                int a = PRI_iBackAlpha;
                Color oMix = Color.FromArgb(
                    (PRI_oOwnBackColor.R * a + oBelow.R * (255 - a)) / 255,
                    (PRI_oOwnBackColor.G * a + oBelow.G * (255 - a)) / 255,
                    (PRI_oOwnBackColor.B * a + oBelow.B * (255 - a)) / 255);
                PRI_bSetting = true;
                BackColor = oMix;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            finally
            {
                PRI_bSetting = false;
            }
        }
    }
}
