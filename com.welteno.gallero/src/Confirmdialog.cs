/*
 * Modal confirmation box with a question icon, a message label and four buttons returning Yes (Yes
 * To All), No (No To All), OK and Cancel. Callers pass the message, and optionally a caption, to
 * Show and read the returned DialogResult. Each button handler sets that result, closes the form
 * and gives focus back to the main frame.
 */
using System;
using System.Drawing;
using Xceed.UI;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable()]
    public class ConfirmDialog : Popup
    {
        private Button PRI_oBnCancel;
        private Button PRI_oBnOk;
        private Label PRI_oLblMessage;
        private Bitmap PRI_oQuestion;
        private Button PRI_oBnYesToAll;
        private Button PRI_oBnNoToAll;
        private System.ComponentModel.IComponent components;

        public ConfirmDialog()
        {
            try
            {
                InitializeComponent();
                // Replaces the designer caption; Show(sCaption, sMessage) overrides it again, and
                // that caption then stays for later calls on the same instance.
                Text = "Welteno Trader Pro";
                // May be null, in which case OnPaint falls back to the system question icon.
                PRI_oQuestion = AppMain.GetQuestionIcon();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shows the dialog modally with the current caption and returns the result set by the
        /// clicked button. Escape also gives Cancel, because PRI_oBnCancel is the form's
        /// CancelButton.
        /// </summary>
        public DialogResult Show(string sMessage)
        {
            try
            {
                PRI_oLblMessage.Text = sMessage;
                return ShowDialog();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // A failure is reported as Cancel, so it reads the same as a user cancelling.
                return DialogResult.Cancel;
            }
        }

        public DialogResult Show(string sCaption, string sMessage)
        {
            try
            {
                Text = sCaption;
                PRI_oLblMessage.Text = sMessage;
                return ShowDialog();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return DialogResult.Cancel;
            }
        }

		/// <summary>
		/// base.Dispose runs whether or not components is set.
		/// </summary>
		protected override void Dispose( bool bDisposing )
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
            }
        }
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oBnOk = new System.Windows.Forms.Button();
			this.PRI_oLblMessage = new System.Windows.Forms.Label();
			this.PRI_oBnNoToAll = new System.Windows.Forms.Button();
			this.PRI_oBnYesToAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnCancel.Location = new System.Drawing.Point(232, 60);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnCancel.TabIndex = 4;
			this.PRI_oBnCancel.Text = "&Cancel";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
			// 
			// PRI_oBnOk
			// 
			this.PRI_oBnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnOk.Location = new System.Drawing.Point(158, 60);
			this.PRI_oBnOk.Name = "PRI_oBnOk";
			this.PRI_oBnOk.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnOk.TabIndex = 3;
			this.PRI_oBnOk.Text = "&OK";
			this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
			// 
			// PRI_oLblMessage
			// 
			this.PRI_oLblMessage.Location = new System.Drawing.Point(62, 22);
			this.PRI_oLblMessage.Name = "PRI_oLblMessage";
			this.PRI_oLblMessage.Size = new System.Drawing.Size(242, 22);
			this.PRI_oLblMessage.TabIndex = 7;
			this.PRI_oLblMessage.Text = "Overite the settings for LIFFF?";
			// 
			// PRI_oBnNoToAll
			// 
			this.PRI_oBnNoToAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnNoToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnNoToAll.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnNoToAll.Location = new System.Drawing.Point(84, 60);
			this.PRI_oBnNoToAll.Name = "PRI_oBnNoToAll";
			this.PRI_oBnNoToAll.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnNoToAll.TabIndex = 8;
			this.PRI_oBnNoToAll.Text = "&No To All";
			this.PRI_oBnNoToAll.Click += new System.EventHandler(this.BnNoToAllClick);
			// 
			// PRI_oBnYesToAll
			// 
			this.PRI_oBnYesToAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnYesToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnYesToAll.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oBnYesToAll.Location = new System.Drawing.Point(10, 60);
			this.PRI_oBnYesToAll.Name = "PRI_oBnYesToAll";
			this.PRI_oBnYesToAll.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnYesToAll.TabIndex = 9;
			this.PRI_oBnYesToAll.Text = "&Yes To All";
			this.PRI_oBnYesToAll.Click += new System.EventHandler(this.BnYesToAllClick);
			// 
			// ConfirmDialog
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(314, 92);
			this.Controls.Add(this.PRI_oBnYesToAll);
			this.Controls.Add(this.PRI_oBnNoToAll);
			this.Controls.Add(this.PRI_oLblMessage);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oBnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welteno";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion

        #region GUI events

        /// <summary>
        /// Draws the 32 x 32 icon at 16,14, to the left of the message label at x 62; drawing
        /// errors are ignored so that base painting still runs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {
                oArgs.Graphics.DrawImage(PRI_oQuestion == null
                    ? SystemIcons.Question.ToBitmap()
                    : PRI_oQuestion, new Rectangle(16, 14, 32, 32));
            }
            catch
            {
            }
            base.OnPaint(oArgs);
        }

        /// <summary>
        /// Every button's designer DialogResult is Cancel, so each handler assigns its own result
        /// before closing.
        /// </summary>
        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
                AppMain.PUB_oMainFrame.Select();
                AppMain.PUB_oMainFrame.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnOkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DialogResult = DialogResult.OK;
                AppMain.PUB_oMainFrame.Select();
                AppMain.PUB_oMainFrame.Focus();
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Yes To All returns DialogResult.Yes and No To All returns DialogResult.No, which lets
        /// callers tell them apart from OK and Cancel.
        /// </summary>
        private void BnYesToAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DialogResult = DialogResult.Yes;
                Close();
                AppMain.PUB_oMainFrame.Select();
                AppMain.PUB_oMainFrame.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnNoToAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DialogResult = DialogResult.No;
                Close();
                AppMain.PUB_oMainFrame.Select();
                AppMain.PUB_oMainFrame.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion
    }
}
