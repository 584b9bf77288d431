using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Help > About: the program name and version and the connection details the scrolling splash
    /// shows, one per line, which the user can select and copy.
    /// </summary>
    public class About : Phoenix
    {
        private PanelWithBorder PRI_oPnlTop;
        private Label PRI_oLblAppName;
        private Label PRI_oLblVersion;
        private TextBox PRI_oTxtDetails;
        private Button PRI_oBnOK;

        public About()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void ShowForm()
        {
            try
            {
                PRI_oLblVersion.Text = "Version " + AppMain.APP_VERSION;
                PRI_oTxtDetails.Text = SplashScroll.GetSomeData(true).ToString();
                PRI_oTxtDetails.Select(0, 0);

                Form oOwner = AppMain.PUB_oMainFrame;
                if (oOwner != null && oOwner.Visible)
                    StartPosition = FormStartPosition.CenterParent;
                else
                {
                    oOwner = null;
                    StartPosition = FormStartPosition.CenterScreen;
                }
                ShowDialog(oOwner);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            PRI_oPnlTop = new PanelWithBorder();
            PRI_oLblAppName = new Label();
            PRI_oLblVersion = new Label();
            PRI_oTxtDetails = new TextBox();
            PRI_oBnOK = new Button();
            PRI_oPnlTop.SuspendLayout();
            SuspendLayout();

            PRI_oPnlTop.Dock = DockStyle.Top;
            PRI_oPnlTop.Height = 64;
            PRI_oPnlTop.GradientColor1 = SystemColors.ControlLightLight;
            PRI_oPnlTop.GradientColor2 = Color.LightGray;
            PRI_oPnlTop.Controls.Add(PRI_oLblAppName);
            PRI_oPnlTop.Controls.Add(PRI_oLblVersion);

            PRI_oLblAppName.AutoSize = true;
            PRI_oLblAppName.BackColor = Color.Transparent;
            PRI_oLblAppName.Font = new Font("Trebuchet MS", 14F, FontStyle.Bold);
            PRI_oLblAppName.Location = new Point(12, 8);
            PRI_oLblAppName.Text = "Welteno Trader Pro";

            PRI_oLblVersion.AutoSize = true;
            PRI_oLblVersion.BackColor = Color.Transparent;
            PRI_oLblVersion.Location = new Point(14, 40);

            PRI_oTxtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            PRI_oTxtDetails.Location = new Point(12, 76);
            PRI_oTxtDetails.Multiline = true;
            PRI_oTxtDetails.ReadOnly = true;
            PRI_oTxtDetails.ScrollBars = ScrollBars.Both;
            PRI_oTxtDetails.WordWrap = false;
            PRI_oTxtDetails.Size = new Size(436, 200);

            PRI_oBnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnOK.DialogResult = DialogResult.OK;
            PRI_oBnOK.Location = new Point(373, 286);
            PRI_oBnOK.Size = new Size(75, 23);
            PRI_oBnOK.Text = "OK";

            AcceptButton = PRI_oBnOK;
            CancelButton = PRI_oBnOK;
            ClientSize = new Size(460, 320);
            Controls.Add(PRI_oTxtDetails);
            Controls.Add(PRI_oBnOK);
            Controls.Add(PRI_oPnlTop);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            ShowInTaskbar = false;
            Text = "About Welteno Trader Pro";
            PRI_oPnlTop.ResumeLayout(false);
            PRI_oPnlTop.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
