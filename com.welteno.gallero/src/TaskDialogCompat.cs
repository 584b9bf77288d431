using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// A task dialog: a message with one button per option, each button labelled with its option.
    /// Show returns 100 plus the index of the button pressed, or 2 (cancel) when the dialog is
    /// closed without one.
    /// </summary>
    public static class TaskDialogCompat
    {
        private const int PRI_iFIRST_BUTTON_ID = 100;
        private const int PRI_iID_CANCEL = 2;

        /// <summary>
        /// A dialog can be shown only to a user who can answer it.
        /// </summary>
        public static bool IsTaskDialogAvailable()
        {
            return Environment.UserInteractive;
        }

        public static int Show(string title, string mainInstruction, string content, IntPtr mainIcon, IntPtr owner, List<string> buttons)
        {
            int iResult = PRI_iID_CANCEL;
            using (Form oForm = new Form())
            {
                oForm.Text = title;
                oForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                oForm.MinimizeBox = false;
                oForm.MaximizeBox = false;
                oForm.ShowInTaskbar = false;
                oForm.AutoSize = true;
                oForm.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                oForm.Padding = new Padding(10);

                FlowLayoutPanel oPanel = new FlowLayoutPanel();
                oPanel.FlowDirection = FlowDirection.TopDown;
                oPanel.AutoSize = true;
                oForm.Controls.Add(oPanel);

                FlowLayoutPanel oMessage = new FlowLayoutPanel();
                oMessage.AutoSize = true;
                oMessage.WrapContents = false;
                oPanel.Controls.Add(oMessage);
                if (mainIcon != IntPtr.Zero)
                {
                    PictureBox oIcon = new PictureBox();
                    oIcon.Image = Icon.FromHandle(mainIcon).ToBitmap();
                    oIcon.SizeMode = PictureBoxSizeMode.AutoSize;
                    oMessage.Controls.Add(oIcon);
                }
                FlowLayoutPanel oTexts = new FlowLayoutPanel();
                oTexts.FlowDirection = FlowDirection.TopDown;
                oTexts.AutoSize = true;
                oMessage.Controls.Add(oTexts);
                if (!string.IsNullOrEmpty(mainInstruction))
                {
                    Label oInstruction = new Label();
                    oInstruction.AutoSize = true;
                    oInstruction.Font = new Font(oForm.Font, FontStyle.Bold);
                    oInstruction.Text = mainInstruction;
                    oTexts.Controls.Add(oInstruction);
                }
                Label oContent = new Label();
                oContent.AutoSize = true;
                oContent.MaximumSize = new Size(420, 0);
                oContent.Text = content;
                oTexts.Controls.Add(oContent);

                FlowLayoutPanel oButtons = new FlowLayoutPanel();
                oButtons.AutoSize = true;
                oButtons.WrapContents = false;
                for (int i = 0; i < buttons.Count; i++)
                {
                    Button oButton = new Button();
                    oButton.AutoSize = true;
                    oButton.Text = buttons[i];
                    int iId = PRI_iFIRST_BUTTON_ID + i;
                    oButton.Click += delegate { iResult = iId; oForm.Close(); };
                    oButtons.Controls.Add(oButton);
                }
                oPanel.Controls.Add(oButtons);

                Control oOwner = owner != IntPtr.Zero ? Control.FromHandle(owner) : null;
                oForm.StartPosition = oOwner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                oForm.ShowDialog(oOwner);
            }
            return iResult;
        }
    }
}
