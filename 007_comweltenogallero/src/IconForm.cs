using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// An invisible form carrying the application icon. It owns the splash windows and, as
    /// AppMain.PUB_oIconForm, is the UI-thread target of Invoke calls. SetIcon gives a form the
    /// application icon.
    /// </summary>
    public class IconForm : Form
    {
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
