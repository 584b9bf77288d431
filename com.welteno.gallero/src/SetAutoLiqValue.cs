/*
 * Lets the user reset the auto liquidate threshold of one account, at the FCM or IB level chosen
 * in the constructor. A click on the button runs validateInput and then SetALTV. SetALTV builds a
 * five-parameter request and registers the form as its callback through putINTRequest. The
 * server's reply comes back to notify, which unregisters the request and either shows the
 * rejection text or closes the form through CloseForm. The form joins the account store's notify
 * list on Load and leaves it in Dispose, and uses message 110 to refresh the account label.
 * PRI_oRequest links the send and the close, because FrmClosing removes it if the form closes
 * before a reply.
 */
using com.prideren.omne.om;
using com.prideren.omne;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace com.welteno.gallero
{
    /// <summary>
    /// Dialog that resets the auto liquidate threshold for one account at either level, chosen once
    /// by bIBLevel. It closes when the server acknowledges the request and shows the message on
    /// rejection.
    /// </summary>
    [Serializable]
    public class SetAutoLiqValue : KeyForm,
                             com.prideren.omne.ose.RqCb,
                              INotification,
                              IUpdateSettings
    {
        #region private fields

        /// <summary>
        /// Holds every label and the input box, while the Reset button sits directly on the form
        /// below it.
        /// </summary>
        private GroupBoxEx PRI_oGpFCM;
        private Button PRI_oBnSet;
        private Label PRI_oLblAccount;
        /// <summary>
        /// Input box whose text, once non-empty, is sent unchanged as the threshold under key
        /// 24000.
        /// </summary>
        private TextBoxEx PRI_oTxtCash;
        private Label PRI_oLblCash;
        private Label PRI_oLblIBC;
        private Label PRI_oLblIB;
        private Label PRI_oLblAcc;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Filled by putINTRequest in SetALTV and read by FrmClosing. It stays null until the first
        /// request is sent.
        /// </summary>
        private OMRequest PRI_oRequest;
        /// <summary>
        /// Account key used to read the account fields sent in the request and to match message 110
        /// in OnGenNotify.
        /// </summary>
        string PRI_sAccKey;
        string PRI_sIBId;
        bool PRI_bIBLevel;
        /// <summary>
        /// When false, FrmClosing cancels every close, including the one CloseForm makes after an
        /// acknowledgement.
        /// </summary>
        bool PRI_bCloseButton = true;
        #endregion


        #region Public methods
        /// <summary>
        /// bIBLevel defaults to false, which gives the FCM variant. It fixes both the window title
        /// and the request name for the dialog's lifetime.
        /// </summary>
        public SetAutoLiqValue(string sIBId, string sAccKey, bool bIBLevel = false)
        {
            try
            {
                // Runs first so the labels and the button exist before the lines below write to
                // them.
                InitializeComponent();

                PRI_sIBId = sIBId;
                PRI_sAccKey = sAccKey;
                PRI_oLblAcc.Text = AppMain.GetAccountId(sAccKey);
                IconForm.SetIcon(this);

                PRI_oLblIB.Text = PRI_sIBId;
				PRI_bIBLevel = bIBLevel;
                // Centres the button horizontally. With a 417-wide client area and a 104-wide
                // button, 208.5 - 52 = 156.5, which truncates to 156.
                PRI_oBnSet.Left = (int)((ClientSize.Width / 2.0) - (PRI_oBnSet.Width / 2.0));

                // Replaces the generic title set in InitializeComponent with one that names the
                // level.
                if(!PRI_bIBLevel)
                {
                     
                    Text = "Reset Auto Liquidate Threshold Value (FCM)";
                }
                else
                {
                    Text = "Reset Auto Liquidate Threshold Value (IB)";
                }
                
            }
            catch (Exception oEx)
            {
                // Errors are only logged, so a failure part-way leaves the form with whatever was
                // set before it.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void
            Dispose(bool bDisposing)
        {
            try
            {
                // Pairs with AddToNotifyList in FrmLoad, so OnGenNotify is not called on a
                // disposed form.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                // Hands focus back to the owning window, if there is one, as this dialog goes
                // away.
                if (Owner != null)
                    Owner.Focus();
                if (bDisposing && components != null)
                    components.Dispose();
                base.Dispose(bDisposing);

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // Repeats base.Dispose so the base form is still released when the earlier steps
                // throw.
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Has an empty body, so a settings update leaves this dialog unchanged.
        /// </summary>
        public void UpdateSettings()
        {
        }

        #endregion

        #region InitializeComponent
        /// <summary>
        /// Creates the controls and gives them fixed positions in a 417 by 161 client area. It also
        /// wires Click, Closing and Load, and suspends layout until every property is set.
        /// </summary>
        private void
            InitializeComponent()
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
            // 
            // PRI_oBnSet
            // 
            PRI_oBnSet.Anchor = AnchorStyles.Top;
            PRI_oBnSet.BackColor = Color.FromArgb(192, 64, 0);
            PRI_oBnSet.DialogResult = DialogResult.Cancel;
            PRI_oBnSet.FlatStyle = FlatStyle.Flat;
            PRI_oBnSet.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oBnSet.ForeColor = Color.White;
            PRI_oBnSet.Location = new Point(167, 121);
            PRI_oBnSet.Name = "PRI_oBnSet";
            PRI_oBnSet.Size = new Size(104, 33);
            PRI_oBnSet.TabIndex = 4;
            PRI_oBnSet.Text = "&Reset";
            PRI_oBnSet.UseVisualStyleBackColor = false;
            PRI_oBnSet.Click += new EventHandler(BnSetClick);
            // 
            // PRI_oTxtCash
            // 
            PRI_oTxtCash.AntiAlias = false;
            PRI_oTxtCash.DoubleFormat = null;
            PRI_oTxtCash.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oTxtCash.Hint = null;
            PRI_oTxtCash.IsNegative = true;
            PRI_oTxtCash.IsNumber = true;
            PRI_oTxtCash.IsReal = true;
            PRI_oTxtCash.Location = new Point(226, 75);
            PRI_oTxtCash.Name = "PRI_oTxtCash";
            PRI_oTxtCash.SelectAllOnEnter = true;
            PRI_oTxtCash.Size = new Size(93, 20);
            PRI_oTxtCash.TabIndex = 0;
            PRI_oTxtCash.TextAlign = HorizontalAlignment.Right;
            // 
            // PRI_oLblAccount
            // 
            PRI_oLblAccount.AutoSize = true;
            PRI_oLblAccount.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oLblAccount.Location = new Point(153, 49);
            PRI_oLblAccount.Name = "PRI_oLblAccount";
            PRI_oLblAccount.Size = new Size(49, 16);
            PRI_oLblAccount.TabIndex = 0;
            PRI_oLblAccount.Text = "Account";
            // 
            // PRI_oGpFCM
            // 
            PRI_oGpFCM.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PRI_oGpFCM.Controls.Add(PRI_oLblAcc);
            PRI_oGpFCM.Controls.Add(PRI_oLblIB);
            PRI_oGpFCM.Controls.Add(PRI_oLblIBC);
            PRI_oGpFCM.Controls.Add(PRI_oLblCash);
            PRI_oGpFCM.Controls.Add(PRI_oTxtCash);
            PRI_oGpFCM.Controls.Add(PRI_oLblAccount);
            PRI_oGpFCM.FlatStyle = FlatStyle.System;
            PRI_oGpFCM.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oGpFCM.Location = new Point(6, -2);
            PRI_oGpFCM.Name = "PRI_oGpFCM";
            PRI_oGpFCM.Size = new Size(405, 115);
            PRI_oGpFCM.TabIndex = 3;
            PRI_oGpFCM.TabStop = false;
            // 
            // PRI_oLblAcc
            // 
            PRI_oLblAcc.AutoSize = true;
            PRI_oLblAcc.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            PRI_oLblAcc.Location = new Point(225, 49);
            PRI_oLblAcc.Name = "PRI_oLblAcc";
            PRI_oLblAcc.Size = new Size(0, 16);
            PRI_oLblAcc.TabIndex = 32;
            // 
            // PRI_oLblIB
            // 
            PRI_oLblIB.AutoSize = true;
            PRI_oLblIB.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            PRI_oLblIB.Location = new Point(224, 23);
            PRI_oLblIB.Name = "PRI_oLblIB";
            PRI_oLblIB.Size = new Size(0, 16);
            PRI_oLblIB.TabIndex = 31;
            // 
            // PRI_oLblIBC
            // 
            PRI_oLblIBC.AutoSize = true;
            PRI_oLblIBC.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oLblIBC.Location = new Point(184, 23);
            PRI_oLblIBC.Name = "PRI_oLblIBC";
            PRI_oLblIBC.Size = new Size(18, 16);
            PRI_oLblIBC.TabIndex = 30;
            PRI_oLblIBC.Text = "IB";
            // 
            // PRI_oLblCash
            // 
            PRI_oLblCash.AutoSize = true;
            PRI_oLblCash.Font = new Font("Trebuchet MS", 8.25F);
            PRI_oLblCash.Location = new Point(18, 79);
            PRI_oLblCash.Name = "PRI_oLblCash";
            PRI_oLblCash.Size = new Size(184, 16);
            PRI_oLblCash.TabIndex = 29;
            PRI_oLblCash.Text = "New Auto Liquidate Threshold Value";
            // 
            // SetAutoLiqValue
            // 
            BackColor = SystemColors.ControlLightLight;
            ClientSize = new Size(417, 161);
            Controls.Add(PRI_oBnSet);
            Controls.Add(PRI_oGpFCM);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetAutoLiqValue";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Reset Auto Liquidate Threshold Value";
            Closing += new CancelEventHandler(FrmClosing);
            Load += new EventHandler(FrmLoad);
            PRI_oGpFCM.ResumeLayout(false);
            PRI_oGpFCM.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns 1 when the box holds text, and 0 when it is empty or the check throws. Unlike
        /// the peak balance box, this box has IsNegative set, and the text is passed on unchanged.
        /// </summary>
        private int validateInput()
        {
            try
            {
                if (MainFrame.IsEmpty(PRI_oTxtCash.Text))
                {
                    // The user is told here, so the caller simply stops without a message of its
                    // own.
                    AppMain.pMessage("Invalid Auto Liquidate Threshold Value");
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

        /// <summary>
        /// Reply handler for requests sent by SetALTV with this form as the callback.
        /// </summary>
        public void
        notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sRejectMsg;
                // A result of 0 means rejected, with sRejectMsg set, and -1 means acknowledged.
                // Any other value changes nothing, so the request stays registered.
                int iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sRejectMsg);
                if (iRetVal == 0)
                {
                    // The request is finished on this path, so it is unregistered before the
                    // message box opens.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sRejectMsg, MessageBoxIcon.Error);
                    return;
                }
                if (iRetVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    CloseForm();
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
                // notify may arrive off the UI thread. BeginInvoke re-enters CloseForm on the
                // form's thread without waiting.
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Action(CloseForm));
                    return;
                }
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void SetALTV()
        {
            try
            {
                int iRetVal = 0;

                // On empty input nothing is sent, and PRI_oRequest keeps its previous value.
                iRetVal = validateInput();
                if (iRetVal == 0)
                {
                    return;
                }

                var oReqInfo = new OmneRequestInfo();
				// Only the request name differs between the levels. Both send the same five
				// parameters in the same order.
				if(!PRI_bIBLevel)
				{
                    oReqInfo.PUB_sRequestName = "reset_auto_liquidate_threshold_value";
				}
				else
				{
				    oReqInfo.PUB_sRequestName = "reset_ib_auto_liquidate_threshold_value";

				}
                var oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54013;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54014;
                // Reads field index 6 of the account record through MainFrame, while key 54008
                // below sends the account id itself.
                oParams.PUB_sValue = MainFrame.getAccountField(PRI_sAccKey, 6);
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54036;
                oParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oReqInfo.PUB_oRequestParams.Add(oParams);
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 54008;
                oParams.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
                oReqInfo.PUB_oRequestParams.Add(oParams);
                // Key 24000 carries the typed threshold. The preceding keys come from the login
                // details and the account key.
                oParams = new OmneRequestParams();
                oParams.PUB_iMnmIdKey = 24000;
                oParams.PUB_sValue = PRI_oTxtCash.Text;
                oReqInfo.PUB_oRequestParams.Add(oParams);

                // Keeps PRI_oRequest so FrmClosing can remove it if the dialog closes before a
                // reply.
                AppMain.PUB_oOmneConn.putINTRequest(oReqInfo, this, null, out PRI_oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Form Controls methods

        /// <summary>
        /// Runs on every close. After an acknowledgement, notify has already removed the request
        /// before CloseForm triggers this.
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                // Removing the request on close keeps replies from being handed to this form after
                // it is gone.
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);

                if (!PRI_bCloseButton)
                    oArgs.Cancel = true;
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
                // Registers for account store messages, which then arrive in OnGenNotify.
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Each click sends a new request even if an earlier one is unanswered, and
                // PRI_oRequest then holds only the latest.
                SetALTV();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion


        #region INotification Members

        public String GetToken()
        {
            return null;
        }

        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = oMsg.sKey;
                int iMsg = oMsg.iMessage;

                // Only message 110 is handled, and every other message falls through to the empty
                // default.
                switch (iMsg)
                {
                    case 110:
                        // Message 110 for this account key replaces the plain id set in the
                        // constructor with the formatted id.
                        if (sKey == PRI_sAccKey)
                            PRI_oLblAcc.Text = AppMain.GetFormattedAccountId(PRI_sAccKey);
                        break;

                    default:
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
