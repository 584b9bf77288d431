using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Yes/No question with a check box (e.g. "Save current settings"). Show returns OK for Yes
    /// with the box checked, Ignore for Yes without it, and Cancel for No.
    /// </summary>
    public class CheckedDialog : Phoenix
    {
        private Label PRI_oLblMessage;
        private CheckBox PRI_oChkOption;
        private Button PRI_oBnYes;
        private Button PRI_oBnNo;
        private PictureBox PRI_oPicIcon;

        public CheckedDialog()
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

        public DialogResult Show(string sMessage, string sCheckText, bool bChecked)
        {
            try
            {
                PRI_oLblMessage.Text = sMessage;
                PRI_oChkOption.Text = Localized.GetValue(sCheckText);
                PRI_oChkOption.Checked = bChecked;

                Size oSize = TextRenderer.MeasureText(sMessage, PRI_oLblMessage.Font, new Size(360, 0), TextFormatFlags.WordBreak);
                ClientSize = new Size(Math.Max(300, oSize.Width + 80), oSize.Height + 100);

                Form oOwner = AppMain.PUB_oMainFrame;
                if (oOwner != null && oOwner.Visible)
                    StartPosition = FormStartPosition.CenterParent;
                else
                {
                    oOwner = null;
                    StartPosition = FormStartPosition.CenterScreen;
                }

                if (ShowDialog(oOwner) != DialogResult.Yes)
                    return DialogResult.Cancel;

                return PRI_oChkOption.Checked ? DialogResult.OK : DialogResult.Ignore;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return DialogResult.Cancel;
            }
        }

        private void InitializeComponent()
        {
            PRI_oPicIcon = new PictureBox();
            PRI_oLblMessage = new Label();
            PRI_oChkOption = new CheckBox();
            PRI_oBnYes = new Button();
            PRI_oBnNo = new Button();
            SuspendLayout();

            PRI_oPicIcon.Image = SystemIcons.Question.ToBitmap();
            PRI_oPicIcon.Location = new Point(12, 12);
            PRI_oPicIcon.Size = new Size(32, 32);

            PRI_oLblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            PRI_oLblMessage.Location = new Point(56, 12);
            PRI_oLblMessage.Size = new Size(230, 40);

            PRI_oChkOption.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PRI_oChkOption.AutoSize = true;
            PRI_oChkOption.Location = new Point(56, 62);

            PRI_oBnYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnYes.DialogResult = DialogResult.Yes;
            PRI_oBnYes.Location = new Point(130, 66);
            PRI_oBnYes.Size = new Size(75, 23);
            PRI_oBnYes.Text = "&Yes";

            PRI_oBnNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnNo.DialogResult = DialogResult.No;
            PRI_oBnNo.Location = new Point(211, 66);
            PRI_oBnNo.Size = new Size(75, 23);
            PRI_oBnNo.Text = "&No";

            AcceptButton = PRI_oBnYes;
            CancelButton = PRI_oBnNo;
            ClientSize = new Size(300, 100);
            Controls.Add(PRI_oPicIcon);
            Controls.Add(PRI_oLblMessage);
            Controls.Add(PRI_oChkOption);
            Controls.Add(PRI_oBnYes);
            Controls.Add(PRI_oBnNo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CheckedDialog";
            ShowInTaskbar = false;
            Text = "Welteno Trader Pro";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
