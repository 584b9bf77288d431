/*
 * A label that shows a launch entry and adds marks from its LaunchInfo: a coloured strip on each
 * side when selected and, for every settings type except DefaultFromFirm, a 24-pixel icon. The
 * three icons are loaded once from embedded resources and shared by all instances. The selection
 * and context-menu flags are plain fields set by the owner. Changing them does not repaint, so the
 * owner must invalidate the item for the change to show.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace com.welteno.gallero
{
    [Serializable]
    public class LaunchItem : Label
    {
        private System.ComponentModel.IContainer components;

        private LaunchInfo PRI_oLauchInfo;
        private bool PRI_bSelected;
        private bool PRI_bContextShown;

        private static Bitmap PRI_oSettingsUser;
        private static Bitmap PRI_oSettingsFCM;
        private static Bitmap PRI_oSettingsIB;

        /// <summary>
        /// Loads nothing unless AppMain reports the program is running. On failure the error is
        /// logged and the bitmaps stay null, which OnPaint treats as having no icon.
        /// </summary>
        static LaunchItem()
        {

            try
            {

                if (AppMain.PUB_bIsRunning == false)
                {
                    return;
                }

                PRI_oSettingsUser = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.settings_user.png"));
                PRI_oSettingsFCM = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.settings_fcm.png"));
                PRI_oSettingsIB = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.General.PNG.settings_ib.png"));

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public bool IsSelected
        {
            get { return PRI_bSelected; }
            set { PRI_bSelected = value; }
        }

        public bool ContextMenuShown
        {
            get { return PRI_bContextShown; }
            set { PRI_bContextShown = value; }
        }

        public LaunchInfo LaunchInfo
        {
            get { return PRI_oLauchInfo; }
            set { PRI_oLauchInfo = value; }
        }

        public LaunchItem()
        {
            try
            {
                // Ampersands in the text are shown as-is instead of marking an access key.
                UseMnemonic = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// On an exception the error is logged and base disposal is attempted a second time.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Without LaunchInfo the item paints as a plain label. Otherwise the strips are drawn
        /// first, the base text over them, and the icon last so it stays on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {

                Rectangle oRL;
                Rectangle oRR;
                LinearGradientBrush oGB;

                Color oColor = Color.Transparent;
                Bitmap oBmp = null;

                if (PRI_oLauchInfo == null)
                {
                    base.OnPaint(oArgs);
                    return;
                }

                // Picks the icon for each settings type; DefaultFromFirm and any other value leave
                // no icon.
                switch (PRI_oLauchInfo.SettingsType)
                {

                    case SettingsType.User:
                        oColor = Color.Navy;
                        oBmp = PRI_oSettingsUser;
                        break;

                    case SettingsType.IB:
                        oColor = Color.Orange;
                        oBmp = PRI_oSettingsIB;
                        break;

                    case SettingsType.FCM:
                        oColor = Color.Red;
                        oBmp = PRI_oSettingsFCM;
                        break;

                }

                if (PRI_bSelected == true)
                {

                    // A one-pixel strip runs down the left edge; the right strip starts one pixel
                    // in from the right edge.
                    oRL = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, 1, this.ClientRectangle.Height);
                    oRR = new Rectangle(this.ClientRectangle.Width - 1, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height);

                    // Control.MouseButtons is read at paint time. Equality means only that single
                    // button is held, so pressing both buttons at once gives yellow unless the
                    // context menu flag is set.
                    if (Control.MouseButtons == MouseButtons.Left || Control.MouseButtons == MouseButtons.Right || PRI_bContextShown == true)
                    {
                        oColor = Color.OrangeRed;
                    }
                    else
                    {
                        oColor = Color.Yellow;
                    }

                    oGB = new LinearGradientBrush(oRL, Color.Transparent, oColor, LinearGradientMode.Vertical);
                    // A bell shape at 0.5 with full scale makes the strip transparent at top and
                    // bottom, with its colour strongest at mid-height.
                    oGB.SetSigmaBellShape(0.5f, 1.0f);
                    oArgs.Graphics.FillRectangle(oGB, oRL);

                    oGB = new LinearGradientBrush(oRR, Color.Transparent, oColor, LinearGradientMode.Vertical);
                    oGB.SetSigmaBellShape(0.5f, 1.0f);
                    oArgs.Graphics.FillRectangle(oGB, oRR);
                }

                base.OnPaint(oArgs);

                if (PRI_oLauchInfo.SettingsType != SettingsType.DefaultFromFirm && oBmp != null)
                {
                    // The icon has a fixed position and size in client pixels, whatever the
                    // label's size.
                    oArgs.Graphics.DrawImage(oBmp, 40, 30, 24, 24);
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

    }



}
