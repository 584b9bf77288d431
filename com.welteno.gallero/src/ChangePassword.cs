/*
 * Runs a single-instance password-change dialog: three masked inputs are checked locally, then the
 * old and new passwords are hashed and packed with the user type and ID values into one
 * change-password request. The form passes itself as the callback, so notify receives the reply,
 * moves to the UI thread and shows success or failure; after a success a one-second timer closes
 * the form. The request handle and a channel flag are kept so Dispose can withdraw the request
 * from the channel it was sent on. Dispose also clears the shared instance, so the next Instance
 * call builds a new form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	[Serializable]
	public class ChangePassword : KeyForm ,RqCb
	{
		private System.Windows.Forms.Label PRI_oLblConfirmPassword;
		private System.Windows.Forms.Label PRI_oLblNewPassword;
		private System.Windows.Forms.Label PRI_oLblOldPassword;
        private System.Windows.Forms.Button PRI_oBnClose;
        private System.Windows.Forms.Button PRI_oBnSave;
		private GroupBoxEx PRI_oGpPassword;
		/// <summary>
		/// The three cover boxes are the bordered boxes placed by the designer. After SetTextBox
		/// runs, the smaller inner boxes on top of them hold the text that validateInput and
		/// BnSaveClick read.
		/// </summary>
		private TextBoxEx PRI_oTxtConfirmPasswordCover;
		private TextBoxEx PRI_oTxtNewPasswordCover;
		private TextBoxEx PRI_oTxtOldPasswordCover;
		private TextBoxEx PRI_oTxtOldPassword;
		private TextBoxEx PRI_oTxtNewPassword;
		private TextBoxEx PRI_oTxtConfirmPassword;
        /// <summary>
        /// Both radio buttons are hidden in the constructor and never shown here; only their
        /// Checked state is used, to choose the channel in BnSaveClick.
        /// </summary>
        private RadioButton PRI_oRdMkt;
        private RadioButton PRI_oRdOrd;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by Instance and cleared by Dispose, so at most one form exists between those calls.
        /// </summary>
        private static ChangePassword PRI_oInstance = null;
        private System.Windows.Forms.Timer PRI_oTmTimer;
        private Label PRI_oLblMessage;
        /// <summary>
        /// Handle of the last request sent, which Dispose uses to remove it from its connection.
        /// </summary>
        private OMRequest PRI_oRequest;
        /// <summary>
        /// True when PRI_oRequest went out through putINTRequest and false for putBRDRequest; it
        /// selects the matching removal call in Dispose.
        /// </summary>
        private bool PRI_bOrd;

        /// <summary>
        /// Protected so that callers go through Instance.
        /// </summary>
        protected ChangePassword()
        {
          try
          {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run after InitializeComponent, because it resizes and repositions controls that
            // method creates.
            SetTextBox( PRI_oTxtOldPasswordCover, PRI_oTxtOldPassword );
            SetTextBox( PRI_oTxtNewPasswordCover, PRI_oTxtNewPassword );
            SetTextBox( PRI_oTxtConfirmPasswordCover, PRI_oTxtConfirmPassword );

            IconForm.SetIcon(this); //Set the RTL icon.

            PRI_oRdMkt.Visible = false;
            PRI_oRdOrd.Visible = false;

            // Takes the hidden radio row out of the height. For example, a 20-pixel radio button
            // makes the form 18 pixels shorter.
            Height = Height - (PRI_oRdOrd.Height - 2);
          }
          catch (Exception oEx)
          {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
        }

        public void SetConnectionType(ConnectionType oType)
        {
            try
            {
              // When the user is not a different user, the title and radio buttons keep their
              // designer defaults, with Orders checked.
              if (!AppMain.PUB_oOmneConn.IsDifferentUser())
              {
                return; // nothing to do here
              }

              if (oType == ConnectionType.Order)
              {
                // Both radio buttons sit in the form's own control collection, so checking one
                // clears the other. Any other connection type leaves the current choice unchanged.
                PRI_oRdOrd.Checked = true;
                Text = "Change Password [Order]";
              }
              else if (oType == ConnectionType.Price)
              {
                PRI_oRdMkt.Checked = true;
                Text = "Change Password [Market Data]";
              }
            }
            catch (Exception oEx)
            {
              AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool bDisposing )
		{
           try
            {
                // The request is withdrawn before disposal, so the connection holds no reference
                // to a disposed callback.
                if (PRI_oRequest != null)
                {
                    if (PRI_bOrd)
                    {
                        AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                    }
                    else
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    }
                }

                if (bDisposing && components != null)
                {
                    components.Dispose();
                }

                // Lets Instance create a fresh form after this one closes.
                PRI_oInstance = null;

                base.Dispose(bDisposing);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                base.Dispose(bDisposing);
            }
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the form on first use. It returns null if creation throws, so callers should
		/// check the result.
		/// </summary>
		public static ChangePassword Instance()
        {
          try
          {
            if ( PRI_oInstance == null )
              PRI_oInstance = new ChangePassword();
            return PRI_oInstance;
          }
          catch ( Exception oEx )
          {
            AppMain.PUB_oCommonFuns.addToLog( oEx );
            return null;
          }
        }


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oBnSave = new System.Windows.Forms.Button();
            this.PRI_oGpPassword = new GroupBoxEx();
            this.PRI_oTxtConfirmPasswordCover = new TextBoxEx();
            this.PRI_oTxtNewPasswordCover = new TextBoxEx();
            this.PRI_oLblConfirmPassword = new System.Windows.Forms.Label();
            this.PRI_oLblNewPassword = new System.Windows.Forms.Label();
            this.PRI_oTxtOldPasswordCover = new TextBoxEx();
            this.PRI_oLblOldPassword = new System.Windows.Forms.Label();
            this.PRI_oTxtOldPassword = new TextBoxEx();
            this.PRI_oTxtNewPassword = new TextBoxEx();
            this.PRI_oTxtConfirmPassword = new TextBoxEx();
            this.PRI_oTmTimer = new System.Windows.Forms.Timer(this.components);
            this.PRI_oLblMessage = new System.Windows.Forms.Label();
            this.PRI_oRdMkt = new System.Windows.Forms.RadioButton();
            this.PRI_oRdOrd = new System.Windows.Forms.RadioButton();
            this.PRI_oGpPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(232, 111);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(64, 26);
            this.PRI_oBnClose.TabIndex = 20;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oBnSave
            // 
            this.PRI_oBnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnSave.Location = new System.Drawing.Point(166, 111);
            this.PRI_oBnSave.Name = "PRI_oBnSave";
            this.PRI_oBnSave.Size = new System.Drawing.Size(64, 26);
            this.PRI_oBnSave.TabIndex = 19;
            this.PRI_oBnSave.Text = "&Save";
            this.PRI_oBnSave.Click += new System.EventHandler(this.BnSaveClick);
            // 
            // PRI_oGpPassword
            // 
            this.PRI_oGpPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oGpPassword.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtConfirmPasswordCover);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtNewPasswordCover);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oLblConfirmPassword);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oLblNewPassword);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtOldPasswordCover);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oLblOldPassword);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtOldPassword);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtNewPassword);
            this.PRI_oGpPassword.Controls.Add(this.PRI_oTxtConfirmPassword);
            this.PRI_oGpPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGpPassword.Location = new System.Drawing.Point(6, 23);
            this.PRI_oGpPassword.Name = "PRI_oGpPassword";
            this.PRI_oGpPassword.Size = new System.Drawing.Size(288, 84);
            this.PRI_oGpPassword.TabIndex = 18;
            this.PRI_oGpPassword.TabStop = false;
            // 
            // PRI_oTxtConfirmPasswordCover
            // 
            this.PRI_oTxtConfirmPasswordCover.AntiAlias = false;
            this.PRI_oTxtConfirmPasswordCover.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtConfirmPasswordCover.DoubleFormat = null;
            this.PRI_oTxtConfirmPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtConfirmPasswordCover.IsNegative = false;
            this.PRI_oTxtConfirmPasswordCover.IsNumber = false;
            this.PRI_oTxtConfirmPasswordCover.IsReal = false;
            this.PRI_oTxtConfirmPasswordCover.Location = new System.Drawing.Point(138, 58);
            this.PRI_oTxtConfirmPasswordCover.Name = "PRI_oTxtConfirmPasswordCover";
            this.PRI_oTxtConfirmPasswordCover.PasswordChar = '*';
            this.PRI_oTxtConfirmPasswordCover.SelectAllOnEnter = true;
            this.PRI_oTxtConfirmPasswordCover.Size = new System.Drawing.Size(142, 20);
            this.PRI_oTxtConfirmPasswordCover.TabIndex = 16;
            // 
            // PRI_oTxtNewPasswordCover
            // 
            this.PRI_oTxtNewPasswordCover.AntiAlias = false;
            this.PRI_oTxtNewPasswordCover.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtNewPasswordCover.DoubleFormat = null;
            this.PRI_oTxtNewPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtNewPasswordCover.IsNegative = false;
            this.PRI_oTxtNewPasswordCover.IsNumber = false;
            this.PRI_oTxtNewPasswordCover.IsReal = false;
            this.PRI_oTxtNewPasswordCover.Location = new System.Drawing.Point(138, 36);
            this.PRI_oTxtNewPasswordCover.Name = "PRI_oTxtNewPasswordCover";
            this.PRI_oTxtNewPasswordCover.PasswordChar = '*';
            this.PRI_oTxtNewPasswordCover.SelectAllOnEnter = true;
            this.PRI_oTxtNewPasswordCover.Size = new System.Drawing.Size(142, 20);
            this.PRI_oTxtNewPasswordCover.TabIndex = 15;
            // 
            // PRI_oLblConfirmPassword
            // 
            this.PRI_oLblConfirmPassword.AutoSize = true;
            this.PRI_oLblConfirmPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblConfirmPassword.Location = new System.Drawing.Point(8, 62);
            this.PRI_oLblConfirmPassword.Name = "PRI_oLblConfirmPassword";
            this.PRI_oLblConfirmPassword.Size = new System.Drawing.Size(120, 16);
            this.PRI_oLblConfirmPassword.TabIndex = 14;
            this.PRI_oLblConfirmPassword.Text = "Confirm New Password";
            // 
            // PRI_oLblNewPassword
            // 
            this.PRI_oLblNewPassword.AutoSize = true;
            this.PRI_oLblNewPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblNewPassword.Location = new System.Drawing.Point(52, 40);
            this.PRI_oLblNewPassword.Name = "PRI_oLblNewPassword";
            this.PRI_oLblNewPassword.Size = new System.Drawing.Size(78, 16);
            this.PRI_oLblNewPassword.TabIndex = 4;
            this.PRI_oLblNewPassword.Text = "New Password";
            // 
            // PRI_oTxtOldPasswordCover
            // 
            this.PRI_oTxtOldPasswordCover.AntiAlias = false;
            this.PRI_oTxtOldPasswordCover.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtOldPasswordCover.DoubleFormat = null;
            this.PRI_oTxtOldPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOldPasswordCover.IsNegative = false;
            this.PRI_oTxtOldPasswordCover.IsNumber = false;
            this.PRI_oTxtOldPasswordCover.IsReal = false;
            this.PRI_oTxtOldPasswordCover.Location = new System.Drawing.Point(138, 14);
            this.PRI_oTxtOldPasswordCover.Name = "PRI_oTxtOldPasswordCover";
            this.PRI_oTxtOldPasswordCover.PasswordChar = '*';
            this.PRI_oTxtOldPasswordCover.SelectAllOnEnter = true;
            this.PRI_oTxtOldPasswordCover.Size = new System.Drawing.Size(142, 20);
            this.PRI_oTxtOldPasswordCover.TabIndex = 1;
            // 
            // PRI_oLblOldPassword
            // 
            this.PRI_oLblOldPassword.AutoSize = true;
            this.PRI_oLblOldPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblOldPassword.Location = new System.Drawing.Point(56, 18);
            this.PRI_oLblOldPassword.Name = "PRI_oLblOldPassword";
            this.PRI_oLblOldPassword.Size = new System.Drawing.Size(73, 16);
            this.PRI_oLblOldPassword.TabIndex = 0;
            this.PRI_oLblOldPassword.Text = "Old Password";
            // 
            // PRI_oTxtOldPassword
            // 
            this.PRI_oTxtOldPassword.AntiAlias = false;
            this.PRI_oTxtOldPassword.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oTxtOldPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOldPassword.DoubleFormat = null;
            this.PRI_oTxtOldPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtOldPassword.IsNegative = false;
            this.PRI_oTxtOldPassword.IsNumber = false;
            this.PRI_oTxtOldPassword.IsReal = false;
            this.PRI_oTxtOldPassword.Location = new System.Drawing.Point(116, 16);
            this.PRI_oTxtOldPassword.Name = "PRI_oTxtOldPassword";
            this.PRI_oTxtOldPassword.PasswordChar = '*';
            this.PRI_oTxtOldPassword.SelectAllOnEnter = true;
            this.PRI_oTxtOldPassword.Size = new System.Drawing.Size(14, 14);
            this.PRI_oTxtOldPassword.TabIndex = 21;
            // 
            // PRI_oTxtNewPassword
            // 
            this.PRI_oTxtNewPassword.AntiAlias = false;
            this.PRI_oTxtNewPassword.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oTxtNewPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtNewPassword.DoubleFormat = null;
            this.PRI_oTxtNewPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtNewPassword.IsNegative = false;
            this.PRI_oTxtNewPassword.IsNumber = false;
            this.PRI_oTxtNewPassword.IsReal = false;
            this.PRI_oTxtNewPassword.Location = new System.Drawing.Point(116, 38);
            this.PRI_oTxtNewPassword.Name = "PRI_oTxtNewPassword";
            this.PRI_oTxtNewPassword.PasswordChar = '*';
            this.PRI_oTxtNewPassword.SelectAllOnEnter = true;
            this.PRI_oTxtNewPassword.Size = new System.Drawing.Size(14, 14);
            this.PRI_oTxtNewPassword.TabIndex = 22;
            // 
            // PRI_oTxtConfirmPassword
            // 
            this.PRI_oTxtConfirmPassword.AntiAlias = false;
            this.PRI_oTxtConfirmPassword.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PRI_oTxtConfirmPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtConfirmPassword.DoubleFormat = null;
            this.PRI_oTxtConfirmPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtConfirmPassword.IsNegative = false;
            this.PRI_oTxtConfirmPassword.IsNumber = false;
            this.PRI_oTxtConfirmPassword.IsReal = false;
            this.PRI_oTxtConfirmPassword.Location = new System.Drawing.Point(118, 58);
            this.PRI_oTxtConfirmPassword.Name = "PRI_oTxtConfirmPassword";
            this.PRI_oTxtConfirmPassword.PasswordChar = '*';
            this.PRI_oTxtConfirmPassword.SelectAllOnEnter = true;
            this.PRI_oTxtConfirmPassword.Size = new System.Drawing.Size(14, 14);
            this.PRI_oTxtConfirmPassword.TabIndex = 23;
            // 
            // PRI_oTmTimer
            // 
            this.PRI_oTmTimer.Interval = 1000;
            this.PRI_oTmTimer.Tick += new System.EventHandler(this.TmTick);
            // 
            // PRI_oLblMessage
            // 
            this.PRI_oLblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oLblMessage.Location = new System.Drawing.Point(6, 108);
            this.PRI_oLblMessage.Name = "PRI_oLblMessage";
            this.PRI_oLblMessage.Size = new System.Drawing.Size(154, 33);
            this.PRI_oLblMessage.TabIndex = 24;
            this.PRI_oLblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PRI_oRdMkt
            // 
            this.PRI_oRdMkt.AutoSize = true;
            this.PRI_oRdMkt.Location = new System.Drawing.Point(57, 5);
            this.PRI_oRdMkt.Name = "PRI_oRdMkt";
            this.PRI_oRdMkt.Size = new System.Drawing.Size(89, 20);
            this.PRI_oRdMkt.TabIndex = 25;
            this.PRI_oRdMkt.Text = "Market Data";
            this.PRI_oRdMkt.UseVisualStyleBackColor = true;
            // 
            // PRI_oRdOrd
            // 
            this.PRI_oRdOrd.AutoSize = true;
            this.PRI_oRdOrd.Checked = true;
            this.PRI_oRdOrd.Location = new System.Drawing.Point(167, 5);
            this.PRI_oRdOrd.Name = "PRI_oRdOrd";
            this.PRI_oRdOrd.Size = new System.Drawing.Size(61, 20);
            this.PRI_oRdOrd.TabIndex = 26;
            this.PRI_oRdOrd.TabStop = true;
            this.PRI_oRdOrd.Text = "Orders";
            this.PRI_oRdOrd.UseVisualStyleBackColor = true;
            // 
            // ChangePassword
            // 
            this.AcceptButton = this.PRI_oBnSave;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnClose;
            this.ClientSize = new System.Drawing.Size(300, 142);
            this.Controls.Add(this.PRI_oRdOrd);
            this.Controls.Add(this.PRI_oRdMkt);
            this.Controls.Add(this.PRI_oLblMessage);
            this.Controls.Add(this.PRI_oBnClose);
            this.Controls.Add(this.PRI_oBnSave);
            this.Controls.Add(this.PRI_oGpPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpPassword.ResumeLayout(false);
            this.PRI_oGpPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		/// <summary>
		/// Returns 1 when all checks pass and 0 on the first failure, after showing a red message.
		/// The checks run in a fixed order: an empty old password, then a new password shorter than
		/// six characters (for example "abc"), then a leading or trailing space (for example "
		/// abcdef"), then a confirmation that does not match.
		/// </summary>
		private int validateInput()
		{
			try
			{
				if(PRI_oTxtOldPassword.Text.Length == 0)
				{
					UpdateMessage("Old password is empty.",false);
					return 0;
				}
				
				if(PRI_oTxtNewPassword.Text.Length < 6)
				{
					UpdateMessage("Password should be at least six characters long.",false);
					PRI_oTxtNewPassword.SelectAll();
					return 0;
				}
				
				if (PRI_oTxtNewPassword.Text.StartsWith(" ") || PRI_oTxtNewPassword.Text.EndsWith(" "))
				{
					UpdateMessage("Password should not begin or end with a space.", false) ;
					PRI_oTxtNewPassword.SelectAll() ;
					return 0 ;
				}
					

				if(PRI_oTxtNewPassword.Text != PRI_oTxtConfirmPassword.Text)
				{
					UpdateMessage("Passwords are not matching.",false);
					PRI_oTxtConfirmPassword.Focus();
					return 0;
				}

				// Clears any earlier error message before the request is sent.
				UpdateMessage("",true);
				return 1;
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return 0;
			}
		}

        /// <summary>
        /// Called with the reply to the request sent in BnSaveClick, possibly off the UI thread. A
        /// status of 0 counts as failure and -1 as success; any other status leaves the form
        /// unchanged.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
          try
          {
            string sErrorText;
            int iSts = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorText);
            

            if (iSts == 0)
              HandleFailure();
            else if (iSts == -1)
              HandleSuccess();
          }
          catch (Exception oEx)
          {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
        }

        private void HandleSuccess()
        {
          try
          {
            // Requeues this same method on the UI thread and returns, so the label and timer are
            // only touched from that thread.
            if (InvokeRequired)
            {
              BeginInvoke(new MethodInvoker(HandleSuccess), null);
              return;
            }

            UpdateMessage("Password changed.",true);
            // After 1000 ms TmTick fires and closes the form.
            PRI_oTmTimer.Start();
          }
          catch (Exception oEx)
          {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
        }

        private void HandleFailure()
        {
          try
          {
            if (InvokeRequired)
            {
              BeginInvoke(new MethodInvoker(HandleFailure), null);
              return;
            }

            UpdateMessage("Password not changed.", false);
          }
          catch (Exception oEx)
          {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
          }
        }

		private void UpdateMessage(string sMessage,bool bGood)
		{
			try
			{
				PRI_oLblMessage.Text = sMessage;
				
				// An empty message is shown in black, a good message in green and a bad one in
				// red.
				if(PRI_oLblMessage.Text.Length == 0)
					PRI_oLblMessage.ForeColor = Color.Black;
				else if(bGood)
					PRI_oLblMessage.ForeColor = Color.Green;
				else
					PRI_oLblMessage.ForeColor = Color.Red;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnSaveClick(object oSender,System.EventArgs oArgs)
		{
			try
			{
				// Nothing is sent unless validation passes.
				if(validateInput() == 0)
					return;

                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                oRequestInfo.PUB_sRequestName = ClientRequests.CLNT_CHANGE_PWD;

                OmneRequestParams oOldPWDParam = new OmneRequestParams();
                oOldPWDParam.PUB_iMnmIdKey = 54023;
                // Both passwords go into the request as the output of
                // EncryptDatatoMd5HashAndFormat, not as the text typed.
                oOldPWDParam.PUB_sValue = AppMain.EncryptDatatoMd5HashAndFormat(PRI_oTxtOldPassword.Text);

                oRequestInfo.PUB_oRequestParams.Add(oOldPWDParam);

                OmneRequestParams oNewPWDParam = new OmneRequestParams();
                oNewPWDParam.PUB_iMnmIdKey = 54022;
                oNewPWDParam.PUB_sValue = AppMain.EncryptDatatoMd5HashAndFormat(PRI_oTxtNewPassword.Text);

                oRequestInfo.PUB_oRequestParams.Add(oNewPWDParam);

                OmneRequestParams oUserTypeParam = new OmneRequestParams();
                oUserTypeParam.PUB_iMnmIdKey = 54036;
                oUserTypeParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;

                oRequestInfo.PUB_oRequestParams.Add(oUserTypeParam);

                // User type "1" adds the FCM ID; types "2" and "3" add both the FCM ID and the IB
                // ID. Any other type sends only the three parameters above.
                if (AppMain.PUB_oLoginDetails.sUserType == "1") //sUserType = LOGIN_AS_TRADER = 1
                {
                    OmneRequestParams oFcmIdParam = new OmneRequestParams();
                    oFcmIdParam.PUB_iMnmIdKey = 54013;
                    oFcmIdParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;

                    oRequestInfo.PUB_oRequestParams.Add(oFcmIdParam);

                }
                else if (AppMain.PUB_oLoginDetails.sUserType == "2") //sUserType = LOGIN_AS_IB = 2
                {
                    OmneRequestParams oFcmIdParam = new OmneRequestParams();
                    oFcmIdParam.PUB_iMnmIdKey = 54013;
                    oFcmIdParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;

                    oRequestInfo.PUB_oRequestParams.Add(oFcmIdParam);

                    OmneRequestParams oIbIdParam = new OmneRequestParams();
                    oIbIdParam.PUB_iMnmIdKey = 54014;
                    oIbIdParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;

                    oRequestInfo.PUB_oRequestParams.Add(oIbIdParam);
                }
                else if (AppMain.PUB_oLoginDetails.sUserType == "3") //sUserType = LOGIN_AS_IBANDTRADER = 3
                {
                    OmneRequestParams oFcmIdParam = new OmneRequestParams();
                    oFcmIdParam.PUB_iMnmIdKey = 54013;
                    oFcmIdParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;

                    oRequestInfo.PUB_oRequestParams.Add(oFcmIdParam);

                    OmneRequestParams oIbIdParam = new OmneRequestParams();
                    oIbIdParam.PUB_iMnmIdKey = 54014;
                    oIbIdParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;

                    oRequestInfo.PUB_oRequestParams.Add(oIbIdParam);
                }

                object sThreadId = "None";

                // The INT channel is used unless the user is a different user and the Market Data
                // option is checked. PRI_bOrd records which channel was used, for Dispose.
                if (!AppMain.PUB_oOmneConn.IsDifferentUser() || PRI_oRdOrd.Checked)
                {
                  AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, sThreadId, out PRI_oRequest);
                  PRI_bOrd = true;
                }
                else
                {
                    AppMain.PUB_oOmneConn.putBRDRequest(oRequestInfo, this, sThreadId, out PRI_oRequest);
                    PRI_bOrd = false;
                }
            }
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void BnCloseClick(object oSender,System.EventArgs oArgs)
		{
			try
			{
				// Makes the form invisible at once, before the close completes.
				Opacity = 0;
				Close();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Turns the outer box into a frame for the inner box. The inner box takes the outer box's
		/// tab order, and the outer box stops taking tab focus and forwards focus through its Tag.
		/// The inner box is sized to the outer box minus 5 pixels of width and offset by 2 and 3
		/// pixels. For example, an outer box at (138,14) sized 142x20 gives an inner box at
		/// (140,17) sized 137x20.
		/// </summary>
		private void SetTextBox(TextBox oOuter,TextBox oInner)
		{
			try
			{
                int inputOffset = 0;

                oInner.TabIndex = oOuter.TabIndex;
				oOuter.TabStop = false;
				oOuter.Enter += new EventHandler(oOuter_Enter);
				// An empty context menu means right-clicking the cover box shows no menu.
				oOuter.ContextMenu = new ContextMenu();

				oOuter.Tag = oInner;
				oInner.Size = oOuter.Size;
				oInner.Height += inputOffset;
				oInner.Width -= 5;
				oInner.BackColor = oOuter.BackColor;

				oInner.Font = new Font(oInner.Font.Name, Phoenix.ProcessConstFontSize( 8.25f), FontStyle.Bold);

				oInner.Location = new Point( oOuter.Left + 2 , oOuter.Top + 3 );
				oInner.BringToFront();

				try
				{
					// Replaces the asterisk mask; if setting this character throws, the error is
					// ignored and the existing mask stays.
					oInner.PasswordChar = '\x25CF';
				}
				catch
				{
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void oOuter_Enter(object oSender,EventArgs oArgs)
		{
			try
			{
				TextBox oOuter = oSender as TextBox;
				TextBox oInner;

				// If a click or other route reaches a cover box, focus passes to the inner box
				// that holds the text.
				if ( ( oInner = oOuter.Tag as TextBox ) != null )
					oInner.Focus();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void TmTick(object oSender,EventArgs oArgs)
		{
           try
           {
             // The timer is stopped first so that it fires only once.
             PRI_oTmTimer.Stop();
             Close();
           }
           catch (Exception oEx)
           {
             AppMain.PUB_oCommonFuns.addToLog(oEx);
           }
		}

		private void FrmLoad(object oSender, EventArgs oArgs)
		{
            try
            {
             // Starts with an empty, black message label.
             UpdateMessage("", true);
            }
            catch (Exception oEx)
            {
              AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
