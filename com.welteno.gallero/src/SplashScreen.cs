using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The login progress window shown while the links log in. It runs on its own STA thread with
    /// its own message loop; the static members may be called from any thread.
    /// </summary>
    public static class SplashScreen
    {
        private class StatusForm : Form
        {
            public Label PUB_oLblStatus;
            public Label PUB_oLblWorking;

            public StatusForm(string sSource)
            {
                Text = AppMain.PUE_sAPP_NAME + " " + AppMain.PUE_sFRD_TITLE_REVISION_NUMBER + (sSource != null ? "  " + sSource : "");
                if (AppMain.PUB_oAppIcon != null)
                    Icon = AppMain.PUB_oAppIcon;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new Size(380, 80);
                ControlBox = false;
                BackColor = Color.White;

                Label oLblApp = new Label();
                oLblApp.Text = AppMain.PUE_sAPP_NAME;
                oLblApp.Font = new Font("Trebuchet MS", 11F, FontStyle.Bold);
                oLblApp.SetBounds(10, 8, 360, 22);

                PUB_oLblStatus = new Label();
                PUB_oLblStatus.Font = new Font("Trebuchet MS", 8.25F);
                PUB_oLblStatus.SetBounds(10, 34, 360, 18);

                PUB_oLblWorking = new Label();
                PUB_oLblWorking.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Italic);
                PUB_oLblWorking.ForeColor = Color.Gray;
                PUB_oLblWorking.Text = "Still working, please wait...";
                PUB_oLblWorking.Visible = false;
                PUB_oLblWorking.SetBounds(10, 56, 360, 18);

                Controls.Add(oLblApp);
                Controls.Add(PUB_oLblStatus);
                Controls.Add(PUB_oLblWorking);
            }
        }

        private static StatusForm PRI_oForm;
        private static string PRI_sStatus = string.Empty;
        private static readonly object PRI_oLock = new object();

        /// <summary>
        /// Shows the window unless it is up; oData names a source login.
        /// </summary>
        public static void ShowSplashScreen(LoginDetails oData)
        {
            try
            {
                lock (PRI_oLock)
                {
                    if (PRI_oForm != null)
                        return;
                    string sSource = oData != null ? oData.sSource : null;
                    ManualResetEvent oReady = new ManualResetEvent(false);
                    Thread oThread = new Thread(delegate ()
                    {
                        try
                        {
                            PRI_oForm = new StatusForm(sSource);
                            PRI_oForm.PUB_oLblStatus.Text = PRI_sStatus;
                            PRI_oForm.Show();
                            oReady.Set();
                            Application.Run(PRI_oForm);
                        }
                        catch (Exception oEx)
                        {
                            AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
                        }
                        finally
                        {
                            PRI_oForm = null;
                            oReady.Set();
                        }
                    });
                    oThread.IsBackground = true;
                    oThread.SetApartmentState(ApartmentState.STA);
                    oThread.Start();
                    oReady.WaitOne(5000);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static void SetStatus(string sStatus)
        {
            PRI_sStatus = sStatus ?? string.Empty;
            Post(delegate (StatusForm oForm) { oForm.PUB_oLblStatus.Text = PRI_sStatus; });
        }

        public static void SetStatusAndBringToFront(string sStatus)
        {
            PRI_sStatus = sStatus ?? string.Empty;
            Post(delegate (StatusForm oForm)
            {
                oForm.PUB_oLblStatus.Text = PRI_sStatus;
                oForm.TopMost = true;
                oForm.BringToFront();
                oForm.Activate();
            });
        }

        /// <summary>
        /// Shows or hides the "still working" note of a login that takes long.
        /// </summary>
        public static void EnDisStillWorking(bool bShow)
        {
            Post(delegate (StatusForm oForm) { oForm.PUB_oLblWorking.Visible = bShow; });
        }

        public static void CloseForm()
        {
            Post(delegate (StatusForm oForm) { oForm.Close(); });
        }

        private static void Post(Action<StatusForm> oAction)
        {
            try
            {
                StatusForm oForm = PRI_oForm;
                if (oForm == null || oForm.IsDisposed || !oForm.IsHandleCreated)
                    return;
                oForm.BeginInvoke(oAction, oForm);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(oEx, true);
            }
        }
    }
}
