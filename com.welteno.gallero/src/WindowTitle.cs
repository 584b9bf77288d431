using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Dialog that renames a window: OK (or Enter) raises OnTitleChanged with the text entered,
    /// empty to go back to the generated name.
    /// </summary>
    public class WindowTitle : com.welteno.Phoenix
    {
        public event Action<string> OnTitleChanged;

        private TextBox PRI_oTxtTitle;
        private Button PRI_oBnOK;
        private Button PRI_oBnCancel;

        public WindowTitle(string sTitle)
        {
            try
            {
                InitializeComponent();
                PRI_oTxtTitle.Text = sTitle;
                PRI_oTxtTitle.SelectAll();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (OnTitleChanged != null)
                {
                    OnTitleChanged(PRI_oTxtTitle.Text.Trim());
                }
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.PRI_oTxtTitle = new TextBox();
            this.PRI_oBnOK = new Button();
            this.PRI_oBnCancel = new Button();
            this.SuspendLayout();
            // 
            // PRI_oTxtTitle
            // 
            this.PRI_oTxtTitle.Location = new Point(12, 12);
            this.PRI_oTxtTitle.MaxLength = 100;
            this.PRI_oTxtTitle.Name = "PRI_oTxtTitle";
            this.PRI_oTxtTitle.Size = new Size(260, 20);
            this.PRI_oTxtTitle.TabIndex = 0;
            // 
            // PRI_oBnOK
            // 
            this.PRI_oBnOK.Location = new Point(116, 42);
            this.PRI_oBnOK.Name = "PRI_oBnOK";
            this.PRI_oBnOK.Size = new Size(75, 23);
            this.PRI_oBnOK.TabIndex = 1;
            this.PRI_oBnOK.Text = "OK";
            this.PRI_oBnOK.Click += new EventHandler(this.BnOKClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Location = new Point(197, 42);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new Size(75, 23);
            this.PRI_oBnCancel.TabIndex = 2;
            this.PRI_oBnCancel.Text = "Cancel";
            this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
            // 
            // WindowTitle
            // 
            this.AcceptButton = this.PRI_oBnOK;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new Size(284, 76);
            this.Controls.Add(this.PRI_oTxtTitle);
            this.Controls.Add(this.PRI_oBnOK);
            this.Controls.Add(this.PRI_oBnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindowTitle";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Window Title";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
