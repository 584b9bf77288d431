/*
 * Shows a modal, always-on-top message dialog with an OK button and an optional Cancel button, and
 * reports which one closed it as a DialogResult. The constructor fills in the text, alignment and
 * icon choice; the static Show builds one and runs ShowDialog. The stored icon is drawn on every
 * repaint of a label, and a system sound is queued when the form loads. Failures are written to
 * the application log instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace com.welteno.gallero
{
    [Serializable]
    public class MessageOKCancel : Phoenix
    {
        /// <summary>
        /// Read-only, borderless rich text box that holds the message, so long text scrolls inside
        /// the dialog instead of growing it.
        /// </summary>
        private System.Windows.Forms.RichTextBox PRI_oTxtMessage;
        private System.Windows.Forms.Button PRI_oBnClose;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IComponent components;
        private System.Windows.Forms.Label PRI_oLblInfoIcon;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private bool PRI_bFirst = true;

        /// <summary>
        /// Read by the icon label's Paint handler, so it must be set before the form is first
        /// painted.
        /// </summary>
        private MessageBoxIcon PRI_oIcon = MessageBoxIcon.Exclamation ;
        /// <summary>
        /// Exceptions here are logged and swallowed, so a failed setup still returns a form that
        /// can be shown.
        /// </summary>
        public MessageOKCancel(string sMessage, MessageBoxIcon oIcon = MessageBoxIcon.Exclamation, bool bCancelAvailable = true,
            bool bAlignLeft = false)
        {
            try
            {
                //
                // Erforderlich für die Windows Form-Designerunterstützung
                //
                InitializeComponent();
                Text = "Welteno Trader Pro"; ShowInTaskbar = false;
                IconForm.SetIcon(this);
                if (!bAlignLeft)
                    PRI_oTxtMessage.SelectionAlignment=HorizontalAlignment.Center;
                else
                    PRI_oTxtMessage.SelectionAlignment = HorizontalAlignment.Left;
                PRI_oTxtMessage.TabStop = false;
                PRI_oIcon = oIcon;
                PRI_oTxtMessage.Text = sMessage;
                // With Cancel hidden, OK is centred on the form's outer Width with integer
                // division: a form 491 wide gives Left = 245 - 35 = 210.
                if(!bCancelAvailable)
                {
                    PRI_oBnCancel.Visible = false;
                    PRI_oBnClose.Left = Width / 2 - PRI_oBnClose.Width / 2;

                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns Cancel when building or showing the dialog throws, so callers can't tell a
        /// failure from a user cancel.
        /// </summary>
        public static DialogResult Show(string sMsg)
        {
            try
            {
                MessageOKCancel oMessage = new MessageOKCancel(sMsg);
                return oMessage.ShowDialog();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
            return DialogResult.Cancel;
        }
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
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
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oTxtMessage = new System.Windows.Forms.RichTextBox();
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oLblInfoIcon = new System.Windows.Forms.Label();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PRI_oTxtMessage
            // 
            this.PRI_oTxtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oTxtMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PRI_oTxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtMessage.Location = new System.Drawing.Point(65, 24);
            this.PRI_oTxtMessage.Name = "PRI_oTxtMessage";
            this.PRI_oTxtMessage.ReadOnly = true;
            this.PRI_oTxtMessage.Size = new System.Drawing.Size(400, 100);
            this.PRI_oTxtMessage.TabIndex = 4;
            this.PRI_oTxtMessage.Text = "";
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(168, 131);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(70, 22);
            this.PRI_oBnClose.TabIndex = 5;
            this.PRI_oBnClose.Text = "&OK";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oLblInfoIcon
            // 
            this.PRI_oLblInfoIcon.Location = new System.Drawing.Point(15, 43);
            this.PRI_oLblInfoIcon.Name = "PRI_oLblInfoIcon";
            this.PRI_oLblInfoIcon.Size = new System.Drawing.Size(32, 32);
            this.PRI_oLblInfoIcon.TabIndex = 12;
            this.PRI_oLblInfoIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.LblInfoIcon_Paint);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(251, 131);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(70, 22);
            this.PRI_oBnCancel.TabIndex = 13;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // MessageOKCancel
            // 
            this.AcceptButton = this.PRI_oBnClose;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(475, 162);
            this.Controls.Add(this.PRI_oBnCancel);
            this.Controls.Add(this.PRI_oBnClose);
            this.Controls.Add(this.PRI_oLblInfoIcon);
            this.Controls.Add(this.PRI_oTxtMessage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(272, 150);
            this.Name = "MessageOKCancel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmLoad);
            this.ResumeLayout(false);

        }
        #endregion

        private void BnCloseClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
                // The OK button's designer DialogResult is Cancel, so this assignment is what
                // makes ShowDialog return OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The MessageBoxIcon aliases Error and Stop equal Hand, Warning equals Exclamation and
        /// Information equals Asterisk, so they match these cases too.
        /// </summary>
        public static Icon GetIcon(MessageBoxIcon oIcon)
        {
            switch (oIcon)
            {
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
            }
            // Values without a case, such as MessageBoxIcon.None, fall back to the error icon.
            return SystemIcons.Error;
        }

        private void LblInfoIcon_Paint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                // The icon is scaled into the label's 32 by 32 client area.
                Control oControl = (oSender as Control);
                oArgs.Graphics.DrawImage(GetIcon(PRI_oIcon).ToBitmap(), oControl.ClientRectangle);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Close();
                DialogResult = DialogResult.Cancel;
            }
            catch
            {
  
            }

        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // BeginInvoke queues the sound on the message loop, so it plays after the Load
                // handler returns rather than inside it.
                BeginInvoke(new Action(System.Media.SystemSounds.Exclamation.Play));
            }
            catch
            {
            }
        }

    }
}
