/*
 * Shows a small password-change window and sends the old and new passwords to the server through
 * the shared AppMain connection. Clicking Save runs validateInput, builds a "change_password"
 * request and hands it to putINDRequest, registering this form as the callback. The connection
 * later calls notify, which passes the outcome to HandleSuccess or HandleFailure on the UI thread.
 * On success a one-second timer closes the form. Each visible field is a cover text box with a
 * small borderless box laid over it by SetTextBox, and the typed text is read from that inner box.
 */
namespace com.welteno.gallero {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Threading;

    using prideren.omne.om;
    using prideren.omne.ose;


    /// <summary>
    /// Implements RqCb so the connection can report the request's outcome back to notify.
    /// </summary>
    [Serializable]
    public class ChangeIndPassword : Phoenix, RqCb {

        /// <summary>
        /// This method is used to create an instance of the Change Password form
        /// </summary>
        public static ChangeIndPassword Instance() {
            // Builds the shared form lazily with a null source, so its title reads "Change
            // Password []". The catch logs the error and returns null.
            try {
                if (PRI_oInstance == null) {
                    PRI_oInstance = new ChangeIndPassword(null);
                }

                return PRI_oInstance;
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        private Label PRI_oLblConfirmPassword;
        private Label PRI_oLblNewPassword;
        private Label PRI_oLblOldPassword;

        private Button PRI_oBnClose;
        private Button PRI_oBnSave;
        private PanelWithBorder PRI_oGpPassword;

        private TextBoxEx PRI_oTxtConfirmPasswordCover;
        private TextBoxEx PRI_oTxtNewPasswordCover;
        private TextBoxEx PRI_oTxtOldPasswordCover;
        private TextBoxEx PRI_oTxtOldPassword;
        private TextBoxEx PRI_oTxtNewPassword;
        private TextBoxEx PRI_oTxtConfirmPassword;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer PRI_oTmTimer;
        private Label PRI_oLblMessage;
        private PanelWithBorder panelWithBorder1;

        /// <summary>
        /// Dispose clears this, so the next Instance call builds a new form.
        /// </summary>
        private static ChangeIndPassword PRI_oInstance;

        /// <summary>
        /// Filled by putINDRequest on each Save and overwritten by the next one.
        /// </summary>
        private OMRequest PRI_oRequest;
        /// <summary>
        /// Appears in the window title and is sent as a request parameter.
        /// </summary>
        private string PRI_sSource;

        public ChangeIndPassword(string sSource) {
            try {
                InitializeComponent();

                // Must run after InitializeComponent, because the cover and inner boxes are
                // created there.
                SetTextBox(PRI_oTxtOldPasswordCover, PRI_oTxtOldPassword);
                SetTextBox(PRI_oTxtNewPasswordCover, PRI_oTxtNewPassword);
                SetTextBox(PRI_oTxtConfirmPasswordCover, PRI_oTxtConfirmPassword);

                PRI_sSource = sSource;
                // Replaces the "Change Password" title set in InitializeComponent.
                this.Text = "Change Password [" + PRI_sSource + "]";

                IconForm.SetIcon(this);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void Dispose(bool bDisposing) {
            try {

                // Withdraws the last request sent by Save, if there is one, from the connection
                // before the form goes away.
                if (PRI_oRequest != null) {
                    AppMain.PUB_oOmneConn.removeINDRequest(PRI_oRequest);
                }

                if (bDisposing && components != null) {
                    components.Dispose();
                }

                PRI_oInstance = null;

                base.Dispose(bDisposing);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // The base cleanup still runs when the custom cleanup throws.
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// This method is used to initialize form components
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePassword));
            this.PRI_oBnClose = new System.Windows.Forms.Button();
            this.PRI_oBnSave = new System.Windows.Forms.Button();
            this.PRI_oGpPassword = new PanelWithBorder();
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
            this.panelWithBorder1 = new PanelWithBorder();
            this.PRI_oGpPassword.SuspendLayout();
            this.panelWithBorder1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnClose
            // 
            this.PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnClose.Location = new System.Drawing.Point(242, 98);
            this.PRI_oBnClose.Name = "PRI_oBnClose";
            this.PRI_oBnClose.Size = new System.Drawing.Size(64, 26);
            this.PRI_oBnClose.TabIndex = 20;
            this.PRI_oBnClose.Text = "&Close";
            this.PRI_oBnClose.Click += new System.EventHandler(this.BnCloseClick);
            // 
            // PRI_oBnSave
            // 
            this.PRI_oBnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnSave.Location = new System.Drawing.Point(171, 98);
            this.PRI_oBnSave.Name = "PRI_oBnSave";
            this.PRI_oBnSave.Size = new System.Drawing.Size(69, 26);
            this.PRI_oBnSave.TabIndex = 19;
            this.PRI_oBnSave.Text = "&Save";
            this.PRI_oBnSave.Click += new System.EventHandler(this.BnSaveClick);
            // 
            // PRI_oGpPassword
            // 
            this.PRI_oGpPassword.Angle = 90;
            this.PRI_oGpPassword.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oGpPassword.BellShape = false;
            this.PRI_oGpPassword.BorderColor = System.Drawing.Color.Gray;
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
            this.PRI_oGpPassword.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oGpPassword.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oGpPassword.Location = new System.Drawing.Point(15, 10);
            this.PRI_oGpPassword.ManualRepaint = false;
            this.PRI_oGpPassword.Name = "PRI_oGpPassword";
            this.PRI_oGpPassword.Size = new System.Drawing.Size(288, 83);
            this.PRI_oGpPassword.TabIndex = 18;
            // 
            // PRI_oTxtConfirmPasswordCover
            // 
            this.PRI_oTxtConfirmPasswordCover.AntiAlias = false;
            this.PRI_oTxtConfirmPasswordCover.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtConfirmPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtConfirmPasswordCover.IsNegative = false;
            this.PRI_oTxtConfirmPasswordCover.IsNumber = false;
            this.PRI_oTxtConfirmPasswordCover.IsReal = false;
            this.PRI_oTxtConfirmPasswordCover.Location = new System.Drawing.Point(138, 54);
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
            this.PRI_oTxtNewPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtNewPasswordCover.IsNegative = false;
            this.PRI_oTxtNewPasswordCover.IsNumber = false;
            this.PRI_oTxtNewPasswordCover.IsReal = false;
            this.PRI_oTxtNewPasswordCover.Location = new System.Drawing.Point(138, 32);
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
            this.PRI_oLblConfirmPassword.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblConfirmPassword.Location = new System.Drawing.Point(8, 58);
            this.PRI_oLblConfirmPassword.Name = "PRI_oLblConfirmPassword";
            this.PRI_oLblConfirmPassword.Size = new System.Drawing.Size(121, 16);
            this.PRI_oLblConfirmPassword.TabIndex = 14;
            this.PRI_oLblConfirmPassword.Text = "Confirm New Password";
            // 
            // PRI_oLblNewPassword
            // 
            this.PRI_oLblNewPassword.AutoSize = true;
            this.PRI_oLblNewPassword.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblNewPassword.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblNewPassword.Location = new System.Drawing.Point(50, 36);
            this.PRI_oLblNewPassword.Name = "PRI_oLblNewPassword";
            this.PRI_oLblNewPassword.Size = new System.Drawing.Size(79, 16);
            this.PRI_oLblNewPassword.TabIndex = 4;
            this.PRI_oLblNewPassword.Text = "New Password";
            // 
            // PRI_oTxtOldPasswordCover
            // 
            this.PRI_oTxtOldPasswordCover.AntiAlias = false;
            this.PRI_oTxtOldPasswordCover.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtOldPasswordCover.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtOldPasswordCover.IsNegative = false;
            this.PRI_oTxtOldPasswordCover.IsNumber = false;
            this.PRI_oTxtOldPasswordCover.IsReal = false;
            this.PRI_oTxtOldPasswordCover.Location = new System.Drawing.Point(138, 10);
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
            this.PRI_oLblOldPassword.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblOldPassword.Location = new System.Drawing.Point(55, 14);
            this.PRI_oLblOldPassword.Name = "PRI_oLblOldPassword";
            this.PRI_oLblOldPassword.Size = new System.Drawing.Size(74, 16);
            this.PRI_oLblOldPassword.TabIndex = 0;
            this.PRI_oLblOldPassword.Text = "Old Password";
            // 
            // PRI_oTxtOldPassword
            // 
            this.PRI_oTxtOldPassword.AntiAlias = false;
            this.PRI_oTxtOldPassword.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtOldPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtOldPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtOldPassword.IsNegative = false;
            this.PRI_oTxtOldPassword.IsNumber = false;
            this.PRI_oTxtOldPassword.IsReal = false;
            this.PRI_oTxtOldPassword.Location = new System.Drawing.Point(116, 12);
            this.PRI_oTxtOldPassword.Name = "PRI_oTxtOldPassword";
            this.PRI_oTxtOldPassword.PasswordChar = '*';
            this.PRI_oTxtOldPassword.SelectAllOnEnter = true;
            this.PRI_oTxtOldPassword.Size = new System.Drawing.Size(14, 14);
            this.PRI_oTxtOldPassword.TabIndex = 21;
            // 
            // PRI_oTxtNewPassword
            // 
            this.PRI_oTxtNewPassword.AntiAlias = false;
            this.PRI_oTxtNewPassword.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtNewPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtNewPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtNewPassword.IsNegative = false;
            this.PRI_oTxtNewPassword.IsNumber = false;
            this.PRI_oTxtNewPassword.IsReal = false;
            this.PRI_oTxtNewPassword.Location = new System.Drawing.Point(116, 34);
            this.PRI_oTxtNewPassword.Name = "PRI_oTxtNewPassword";
            this.PRI_oTxtNewPassword.PasswordChar = '*';
            this.PRI_oTxtNewPassword.SelectAllOnEnter = true;
            this.PRI_oTxtNewPassword.Size = new System.Drawing.Size(14, 14);
            this.PRI_oTxtNewPassword.TabIndex = 22;
            // 
            // PRI_oTxtConfirmPassword
            // 
            this.PRI_oTxtConfirmPassword.AntiAlias = false;
            this.PRI_oTxtConfirmPassword.BackColor = System.Drawing.Color.White;
            this.PRI_oTxtConfirmPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PRI_oTxtConfirmPassword.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTxtConfirmPassword.IsNegative = false;
            this.PRI_oTxtConfirmPassword.IsNumber = false;
            this.PRI_oTxtConfirmPassword.IsReal = false;
            this.PRI_oTxtConfirmPassword.Location = new System.Drawing.Point(118, 54);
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
            this.PRI_oLblMessage.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblMessage.Location = new System.Drawing.Point(13, 97);
            this.PRI_oLblMessage.Name = "PRI_oLblMessage";
            this.PRI_oLblMessage.Size = new System.Drawing.Size(146, 28);
            this.PRI_oLblMessage.TabIndex = 24;
            this.PRI_oLblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelWithBorder1
            // 
            this.panelWithBorder1.Angle = 90;
            this.panelWithBorder1.BackColor = System.Drawing.Color.Transparent;
            this.panelWithBorder1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelWithBorder1.BackgroundImage")));
            this.panelWithBorder1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelWithBorder1.BellShape = false;
            this.panelWithBorder1.BorderColor = System.Drawing.Color.Empty;
            this.panelWithBorder1.Controls.Add(this.PRI_oLblMessage);
            this.panelWithBorder1.Controls.Add(this.PRI_oBnClose);
            this.panelWithBorder1.Controls.Add(this.PRI_oGpPassword);
            this.panelWithBorder1.Controls.Add(this.PRI_oBnSave);
            this.panelWithBorder1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWithBorder1.GradientColor1 = System.Drawing.Color.Black;
            this.panelWithBorder1.GradientColor2 = System.Drawing.Color.Gray;
            this.panelWithBorder1.Location = new System.Drawing.Point(0, 0);
            this.panelWithBorder1.ManualRepaint = false;
            this.panelWithBorder1.Name = "panelWithBorder1";
            this.panelWithBorder1.Size = new System.Drawing.Size(317, 131);
            this.panelWithBorder1.TabIndex = 25;
            // 
            // ChangePassword
            // 
            this.AcceptButton = this.PRI_oBnSave;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnClose;
            this.ClientSize = new System.Drawing.Size(317, 131);
            this.Controls.Add(this.panelWithBorder1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpPassword.ResumeLayout(false);
            this.PRI_oGpPassword.PerformLayout();
            this.panelWithBorder1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns 1 when input passes and 0 otherwise, including when an exception is thrown. The
        /// checks run in order, and only the first failure is shown in red. For example, "abc12" as
        /// the new password fails the six-character check before the match check runs.
        /// </summary>
        private int validateInput() {
            try {
                if (PRI_oTxtOldPassword.Text.Length == 0) {
                    UpdateMessage("Old password is empty.", false);
                    return 0;
                }

                if (PRI_oTxtNewPassword.Text.Length < 6) {
                    UpdateMessage("Password should be at least six characters long.", false);
                    PRI_oTxtNewPassword.SelectAll();
                    return 0;
                }

                if (PRI_oTxtNewPassword.Text != PRI_oTxtConfirmPassword.Text) {
                    UpdateMessage("Passwords are not matching.", false);
                    PRI_oTxtConfirmPassword.Focus();
                    return 0;
                }

                // An empty message turns the label white, so an earlier error disappears.
                UpdateMessage("", true);

                return 1;
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// May be called off the UI thread, so both handlers marshal themselves. doInitialCheck
        /// returning 0 means failure and -1 means success. Any other value leaves the form
        /// unchanged.
        /// </summary>
        public void notify(OMRequest oOMReq, prideren.omne.om.OMNM oMnm, object oContext) {
            try {

                string sErrorTitle;

                int iResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrorTitle);

                if (iResult == 0) {
                    HandleFailure();
                } else if (iResult == -1) {
                    HandleSuccess();
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void HandleSuccess() {
            try {
                // Posts this same method to the UI thread and returns. The posted call then finds
                // InvokeRequired false and runs the body.
                if (this.InvokeRequired) {
                    this.BeginInvoke((MethodInvoker)new MethodInvoker(HandleSuccess));
                    return;
                }

                UpdateMessage("Password changed.", true);
                // The timer interval is 1000 ms, so the form closes about one second after this
                // message appears.
                PRI_oTmTimer.Start();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void HandleFailure() {
            try {
                if (this.InvokeRequired) {
                    this.BeginInvoke((MethodInvoker)new MethodInvoker(HandleFailure));
                    return;
                }

                UpdateMessage("Password not changed.", false);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// This method is used to update error message status
        /// </summary>
        /// <param name="sMessage">message to be displayed</param>
        /// <param name="bGood">display in green color if true else red</param>
        private void UpdateMessage(string sMessage, bool bGood) {
            try {
                PRI_oLblMessage.Text = sMessage;

                // Checks the label text after assignment, so empty text is always white whatever
                // bGood is.
                if (PRI_oLblMessage.Text.Length == 0) {
                    PRI_oLblMessage.ForeColor = Color.White;
                }
                else if (bGood) {
                    PRI_oLblMessage.ForeColor = Color.PaleGreen;
                } else
                {
                    PRI_oLblMessage.ForeColor = Color.Tomato;
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Also fires on Enter, because this button is the form's AcceptButton.
        /// </summary>
        private void BnSaveClick(object oSender, EventArgs oArgs) {
            try {
                if (validateInput() == 0)
                    return;

                OmneRequestInfo oOMRequestInfo = new OmneRequestInfo();
                oOMRequestInfo.PUB_sRequestName = "change_password";

                //54023 current_password
                OmneRequestParams oOMRequestParams = new OmneRequestParams();
                oOMRequestParams.PUB_iMnmIdKey = 54023;
                // Both passwords go through AppMain.EncryptDatatoMd5HashAndFormat, so the typed
                // text itself is not placed in the request.
                oOMRequestParams.PUB_sValue = AppMain.EncryptDatatoMd5HashAndFormat(PRI_oTxtOldPassword.Text);
                oOMRequestInfo.PUB_oRequestParams.Add(oOMRequestParams);

                //54022 password
                oOMRequestParams = new OmneRequestParams();
                oOMRequestParams.PUB_iMnmIdKey = 54022;
                oOMRequestParams.PUB_sValue = AppMain.EncryptDatatoMd5HashAndFormat(PRI_oTxtNewPassword.Text);
                oOMRequestInfo.PUB_oRequestParams.Add(oOMRequestParams);

                //10999 source
                oOMRequestParams = new OmneRequestParams();
                oOMRequestParams.PUB_iMnmIdKey = 10999;
                oOMRequestParams.PUB_sValue = PRI_sSource;
                oOMRequestInfo.PUB_oRequestParams.Add(oOMRequestParams);

                object oContext;
                oContext = "None";

                // Passing this form as RqCb makes it the target of notify. The "None" context
                // comes back there as oContext.
                AppMain.PUB_oOmneConn.putINDRequest(oOMRequestInfo, (RqCb)this, oContext , out PRI_oRequest);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnCloseClick(object oSender, EventArgs oArgs) {
            try {
                // Hides the window before it closes. This button is also the CancelButton, so
                // Escape takes this path too.
                this.Opacity = 0;
                this.Close();
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void SetTextBox(TextBox oOuter, TextBox oInner) {
            try {
                int iHeight = 0;

                // The inner box takes the cover's tab index, so tab order follows the covers (1,
                // 15, 16) instead of the designer's 21–23. The cover leaves the tab order.
                oInner.TabIndex = oOuter.TabIndex;
                oOuter.TabStop = false;

                oOuter.Enter += new EventHandler(oOuter_Enter);
                // An empty menu replaces the cover's default right-click menu.
                oOuter.ContextMenu = new ContextMenu();

                // The Tag link is what oOuter_Enter uses to find the inner box.
                oOuter.Tag = oInner;

                // A 142x20 cover gives a 139x20 inner box, since iHeight is 0. A cover at (138,10)
                // puts the inner box at (140,13).
                oInner.Size = oOuter.Size;
                oInner.Height += iHeight;
                oInner.Width -= 3;
                oInner.BackColor = oOuter.BackColor;
                oInner.Font = new System.Drawing.Font(oInner.Font.Name, 8.25f, System.Drawing.FontStyle.Bold);

                oInner.Location = new Point(oOuter.Left + 2, oOuter.Top + 3);
                oInner.BringToFront();

                try {
                    // A failure here is swallowed without logging, which leaves the designer's '*'
                    // in place.
                    oInner.PasswordChar = '●';
                } catch {
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Sends focus that lands on a cover into its paired inner box. Anything without a TextBox
        /// in its Tag is ignored.
        /// </summary>
        private void oOuter_Enter(object oSender, EventArgs oArgs) {
            try {
                TextBox oTxtParent = (oSender as TextBox);

                TextBox oTxtChild = oTxtParent.Tag as TextBox;

                if (oTxtChild != null) {
                    oTxtChild.Focus();
                }
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void TmTick(object oSender, EventArgs oArgs) {
            try {
                // Stops the timer first so the tick fires only once before the form closes.
                PRI_oTmTimer.Stop();
                this.Close();
            }catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs) {
            try {
                // Clears any leftover message each time the form loads.
                UpdateMessage("", true);
            } catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
