/*
 * Shows a dialog where the user enters a new auto-liquidate end-of-day threshold for one account
 * and sends it as a reset request at either FCM or IB level. The constructor fills the IB and
 * account labels and sets the title from the optional IB flag. Loading registers the form with the
 * account store, whose notifications refresh the account label. Clicking Reset validates the text
 * box and passes five keyed parameters to the shared connection with the form as callback. The
 * response arrives in notify, which either shows an error or closes the form; closing removes the
 * pending request and disposing unregisters the listener.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    [Serializable]
    public class SetAutoLiqValueEOD : KeyForm, com.prideren.omne.ose.RqCb, INotification, IUpdateSettings
    {
        #region Local Declarations
        private GroupBoxEx PRI_oGpFCM;
        private Button PRI_oBnSet;
        
        private Label PRI_oLblAccount;

        private TextBoxEx PRI_oTxtCash;
        private Label PRI_oLblCash;
        private Label PRI_oLblIBC;
        private Label PRI_oLblIB;
        private Label PRI_oLblAcc;

        /// <summary>
        /// Checked in FrmClosing: while false, any attempt to close the form is cancelled. It
        /// starts true and nothing in this class changes it.
        /// </summary>
        private bool PRI_bCloseButton = true;

        /// <summary>
        /// This is a required field to use visual designer
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Local variable for an OMRequest
        /// </summary>
        OMRequest PRI_oRequest;
        /// <summary>
        /// Key of the account being edited; it resolves the account id and account field sent in
        /// the request and filters notifications in OnGenNotify.
        /// </summary>
        string PRI_sAccKey;
        string PRI_sIBId;
        /// <summary>
        /// False unless the caller passes true; it picks both the FCM or IB title and the FCM or IB
        /// request name.
        /// </summary>
        bool PRI_bIBLevel;
        #endregion

        #region Default Constructor
        /// <summary>
        /// This sets PRI_bIBLevel
        /// </summary>
        public SetAutoLiqValueEOD(string sIBId, string sAccKey, bool bIBLevel=false)
        {
            try
            {
                // The controls must exist before the labels and button below are touched, so this
                // call comes first.
                InitializeComponent();
                this.PRI_sIBId = sIBId;
                this.PRI_sAccKey = sAccKey;
                this.PRI_oLblAcc.Text = AppMain.GetAccountId(sAccKey);
                IconForm.SetIcon(this);
                this.PRI_oLblIB.Text = this.PRI_sIBId;
                this.PRI_bIBLevel = bIBLevel;
                // Centers the Reset button: with client width 454 and button width 104 this gives
                // (int)(227 - 52) = 175.
                this.PRI_oBnSet.Left = (int)((this.ClientSize.Width / 2.0) - (this.PRI_oBnSet.Width / 2.0));
                // The title set by InitializeComponent is the FCM one; it is replaced here so an
                // IB-level form shows "(IB)" instead.
                if(!this.PRI_bIBLevel)
                {
                    this.Text = "Reset Auto Liquidate EOD Threshold Value (FCM)";
                }
                else
                {
                    this.Text = "Reset Auto Liquidate EOD Threshold Value (IB)";
                }
            }
            catch (Exception oEx)
            {
                // Errors during construction are logged rather than rethrown, so the form can
                // still be shown with its labels only partly filled.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes control
        /// </summary>
        /// <param name="bDisposing">True if disposing, false otherwise</param>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // Remove this control from the notify list.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                // Returns focus to the owning window before this form goes away.
                if (this.Owner != null)
                {
                    this.Owner.Focus();
                }
                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // base.Dispose is also reached when an earlier step throws, so the form's own
                // resources are still released.
                base.Dispose(bDisposing);
            }
        }
        #endregion

        #region Update Settings
        /// <summary>
        /// Required by IUpdateSettings; this form has nothing to refresh, so the body is empty.
        /// </summary>
        public void UpdateSettings()
        {

        }
        #endregion

        #region Windows Form Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PRI_oBnSet = new Button();
            PRI_oTxtCash = new TextBoxEx();
            PRI_oLblAccount = new Label();
            PRI_oGpFCM = new GroupBoxEx();
            PRI_oLblAcc = new Label();
            PRI_oLblIB = new Label();
            PRI_oLblIBC = new Label();
            PRI_oLblCash = new Label();
            PRI_oGpFCM.SuspendLayout();
            SuspendLayout();
            PRI_oBnSet.Anchor = AnchorStyles.Top;
            PRI_oBnSet.BackColor = Color.FromArgb(192, 64, 0);
            PRI_oBnSet.DialogResult = DialogResult.Cancel;
            PRI_oBnSet.FlatStyle = FlatStyle.Flat;
            PRI_oBnSet.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oBnSet.ForeColor = Color.White;
            PRI_oBnSet.Location = new Point(186, 121);
            PRI_oBnSet.Name = "PRI_oBnSet";
            PRI_oBnSet.Size = new Size(104, 33);
            PRI_oBnSet.TabIndex = 4;
            PRI_oBnSet.Text = "&Reset";
            PRI_oBnSet.UseVisualStyleBackColor = false;
            PRI_oBnSet.Click += new EventHandler(this.BnSetClick);
            PRI_oTxtCash.AntiAlias = false;
            PRI_oTxtCash.DoubleFormat = null;
            PRI_oTxtCash.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oTxtCash.Hint = null;
            PRI_oTxtCash.IsNegative = true;
            PRI_oTxtCash.IsNumber = true;
            PRI_oTxtCash.IsReal = true;
            PRI_oTxtCash.Location = new Point(240, 75);
            PRI_oTxtCash.Name = "PRI_oTxtCash";
            PRI_oTxtCash.SelectAllOnEnter = true;
            PRI_oTxtCash.Size = new Size(93, 20);
            PRI_oTxtCash.TabIndex = 0;
            PRI_oTxtCash.TextAlign = HorizontalAlignment.Right;
            PRI_oLblAccount.AutoSize = true;
            PRI_oLblAccount.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oLblAccount.Location = new Point(177, 49);
            PRI_oLblAccount.Name = "PRI_oLblAccount";
            PRI_oLblAccount.Size = new Size(49, 16);
            PRI_oLblAccount.TabIndex = 0;
            PRI_oLblAccount.Text = "Account";
            PRI_oGpFCM.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oGpFCM.Controls.Add(PRI_oLblAcc);
            PRI_oGpFCM.Controls.Add(PRI_oLblIB);
            PRI_oGpFCM.Controls.Add(PRI_oLblIBC);
            PRI_oGpFCM.Controls.Add(PRI_oLblCash);
            PRI_oGpFCM.Controls.Add(PRI_oTxtCash);
            PRI_oGpFCM.Controls.Add(PRI_oLblAccount);
            PRI_oGpFCM.FlatStyle = FlatStyle.System;
            PRI_oGpFCM.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oGpFCM.Location = new Point(6, -2);
            PRI_oGpFCM.Name = "PRI_oGpFCM";
            PRI_oGpFCM.Size = new Size(442, 115);
            PRI_oGpFCM.TabIndex = 3;
            PRI_oGpFCM.TabStop = false;
            PRI_oLblAcc.AutoSize = true;
            PRI_oLblAcc.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            PRI_oLblAcc.Location = new Point(240, 49);
            PRI_oLblAcc.Name = "PRI_oLblAcc";
            PRI_oLblAcc.Size = new Size(0, 16);
            PRI_oLblAcc.TabIndex = 32;

            PRI_oLblIB.AutoSize = true;
            PRI_oLblIB.Font = new Font("Trebuchet MS", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            PRI_oLblIB.Location = new Point(240, 23);
            PRI_oLblIB.Name = "PRI_oLblIB";
            PRI_oLblIB.Size = new Size(0, 16);
            PRI_oLblIB.TabIndex = 31;

            PRI_oLblIBC.AutoSize = true;
            PRI_oLblIBC.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oLblIBC.Location = new Point(208, 23);
            PRI_oLblIBC.Name = "PRI_oLblIBC";
            PRI_oLblIBC.Size = new Size(18, 16);
            PRI_oLblIBC.TabIndex = 30;
            PRI_oLblIBC.Text = "IB";

            PRI_oLblCash.AutoSize = true;
            PRI_oLblCash.Font = new Font("Trebuchet MS", 8.25f);
            PRI_oLblCash.Location = new Point(18, 79);
            PRI_oLblCash.Name = "PRI_oLblCash";
            PRI_oLblCash.Size = new Size(208, 16);
            PRI_oLblCash.TabIndex = 29;
            PRI_oLblCash.Text = "New Auto Liquidate EOD Threshold Value";
            BackColor = SystemColors.ControlLightLight;
            ClientSize = new Size(454, 161);
            Controls.Add(PRI_oBnSet);
            Controls.Add(PRI_oGpFCM);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetAutoLiqValueEOD";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Reset Auto Liquidate EOD Threshold Value (FCM)";
            Closing += new CancelEventHandler(this.FrmClosing);
            Load += new EventHandler(this.FrmLoad);
            PRI_oGpFCM.ResumeLayout(false);
            PRI_oGpFCM.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region Check validations
        /// <summary>
        /// Check whether all controls are valid and have proper value
        /// </summary>
        private int validateInput()
        {
            try
            {
                // Only emptiness is checked here; the text box's number options are set separately
                // in InitializeComponent.
                if (MainFrame.IsEmpty(this.PRI_oTxtCash.Text))
                {
                    AppMain.pMessage("Invalid Auto Liquidate EOD Threshold Value");
                    // Callers treat 0 as invalid and 1 as valid; an exception also yields 0, so no
                    // request is sent.
                    return 0;
                }
                return 1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 0;
            }
        }
        #endregion

        #region Response

        /// <summary>
        /// Process all response after request made
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                string sErrMsg;
                // A result of 0 leads to an error box showing sErrMsg and -1 leads to closing the
                // form, in both cases after the request is removed from the connection; any other
                // result does nothing here.
                int iInitCheck = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrMsg);
                if (iInitCheck == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sErrMsg, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                if (iInitCheck == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    this.CloseForm();
                    return;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }

        private void CloseForm()
        {
            try
            {
                // When called from a thread other than the form's own, the close is queued onto
                // the form's thread with BeginInvoke and this call returns at once.
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Action(CloseForm));
                    return;
                }
                this.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Set Values
        /// <summary>
        /// Builds and sends the reset request; it returns without sending when validateInput
        /// rejects the input.
        /// </summary>
        private void SetALTV()
        {
            try
            {
                if (validateInput() == 0)
                {
                    return;
                }
                OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                // With the default false the FCM-level request name is used; true selects the
                // IB-level name.
                oRequestInfo.PUB_sRequestName = (PRI_bIBLevel) ? "reset_ib_auto_liquidate_eod_threshold_value" : "reset_auto_liquidate_eod_threshold_value";
                OmneRequestParams oOmneRequestParams = new OmneRequestParams();
                // Each parameter pairs a numeric key with a string value; the five added here
                // carry the FCM id and user type from the login details, an account field and the
                // account id for PRI_sAccKey, and the raw text the user entered.
                oOmneRequestParams.PUB_iMnmIdKey = 54013;
                oOmneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54014;
                oOmneRequestParams.PUB_sValue = MainFrame.getAccountField(PRI_sAccKey, 6);
                oRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                OmneRequestParams oOmneRequestParams5 = new OmneRequestParams();
                oOmneRequestParams5.PUB_iMnmIdKey = 54036;
                oOmneRequestParams5.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams5);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54008;
                oOmneRequestParams.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
                oRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);
                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 24000;
                oOmneRequestParams.PUB_sValue = this.PRI_oTxtCash.Text;
                oRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                // The form is passed as the callback so the response reaches notify; the returned
                // request is kept in PRI_oRequest so FrmClosing can remove it.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, null, out PRI_oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Form Event Handlers

        #region Form Closing
        /// <summary>
        /// Handles close event
        /// </summary>
        private void FrmClosing(Object oSender, CancelEventArgs oArgs)
        {
            try
            {

                // If a request was sent, it is removed from the connection when the form closes.
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }
                if (!PRI_bCloseButton)
                {
                    oArgs.Cancel = true;
                }
                return;
            }

            catch (Exception oEx)
            {
                // Add the exception to the log file
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        private void FrmLoad(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Paired with RemoveFromNotifyList in Dispose; this registration is what routes
                // account-store messages to OnGenNotify.
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region BnSetClick
        /// <summary>
        /// Handles click of the reset button.
        /// </summary>
        private void BnSetClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                // Each click sends a new request, and PRI_oRequest then holds only the latest one.
                this.SetALTV();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #endregion

        #region INotification Members

        public string GetToken()
        {
            // This form supplies no token and returns null.
            return null;
        }

        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                int iMessage = oMsg.iMessage;
                switch (iMessage)
                {
                    // Only message 110 is handled, and only for this form's account key; it
                    // refreshes the account label with the formatted id, while other messages and
                    // keys are ignored.
                    case 110:
                        if (sKey == PRI_sAccKey)
                        {
                            this.PRI_oLblAcc.Text = AppMain.GetFormattedAccountId(PRI_sAccKey);
                        }
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion
    }
}
