using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// An invisible form carrying the application icon. It owns the splash windows and, as
    /// AppMain.PUB_oIconForm, is the UI-thread target of Invoke calls and of the messages the
    /// market data watchers send to apply an update there. SetIcon gives a form the application
    /// icon.
    /// </summary>
    public class IconForm : Form
    {
        private const int WM_BRD_DATA = 1026;
        private const int WM_BRD_IMAGE = 1031;

        public IconForm()
        {
            try
            {
                Text = AppMain.PUE_sAPP_NAME;
                if (AppMain.PUB_oAppIcon != null)
                    Icon = AppMain.PUB_oAppIcon;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(-32000, -32000);
                Size = new Size(1, 1);
                Opacity = 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// 1026 applies BrdcastWatcher's update, 1031 its image, WM_MSGRECEIVER MarketModeWatcher's
        /// update; each watcher stores the message before sending.
        /// </summary>
        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                switch (oMsg.Msg)
                {
                    case WM_BRD_DATA:
                        BrdcastWatcher.HandleData();
                        return;
                    case WM_BRD_IMAGE:
                        BrdcastWatcher.HandleImg();
                        return;
                    case (int)WindowMessage.WM_MSGRECEIVER:
                        MarketModeWatcher.HandleData();
                        return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return;
            }
            base.WndProc(ref oMsg);
        }

        public static void SetIcon(Form oForm)
        {
            try
            {
                if (oForm != null && AppMain.PUB_oAppIcon != null)
                    oForm.Icon = AppMain.PUB_oAppIcon;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
