/*
 * Shows a dialog where the user picks an account under one IB, sees its TBill balance and adds,
 * subtracts or sets an amount on it. Opening the dialog or picking another account clears both
 * boxes, refreshes the auto-liquidate warning and sends a balance query tagged "gui_get_cash" over
 * the OMne connection. Replies come back through notify, which screens them with doInitialCheck
 * and passes balance replies to UpdateCashOnHand on the UI thread. The Add, Subtract and Set
 * buttons send a set_tbill_balance request with the typed amount and an operation string.
 * PRI_sAccKey is the state that every request and reply check reads, and PRI_oRequest tracks the
 * latest request so that closing can withdraw it. From Load until Dispose the form listens to the
 * account store, whose messages keep the account list, the warning and the balance current.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace com.welteno.gallero
{
    /// <summary>
    /// A dialog that queries and changes an account's TBill balance through the OMne connection and
    /// follows account changes from the account store.
    /// </summary>
    [Serializable]
    public class SetTBill : KeyForm, RqCb, INotification, IUpdateSettings
    {
        private Button PRI_oBnAdd;
        private GroupBoxEx PRI_oGpFCM;
        private Button PRI_oBnSet;
        private Label PRI_oLblAccount;
        private Button PRI_oBnSubtract;
        private Label PRI_oLblCashOnHand;
        private TextBoxEx PRI_oTxtCash;
        private TextBoxEx PRI_oTxtCashOnHand;
        /// <summary>
        /// Holds formatted account ids rather than raw keys, so CbAccCommitted turns a chosen item
        /// back into a key through PRI_oComboAcc.GetKey.
        /// </summary>
        private ComboBoxSearchable PRI_oCbAccounts;
        private Label PRI_oLblCash;
        private Label PRI_oLblIBC;
        private Label PRI_oLblIB;
        private IContainer components;
        private Label PRI_oLblWarnMsg1;
        private Label PRI_oLblWarnMsg2;
        /// <summary>
        /// Holds only the latest outstanding request, either the query or the update.
        /// </summary>
        private OMRequest PRI_oRequest;
        private string PRI_sAccKey; // The current account key
        /// <summary>
        /// Fixed at construction: it limits which accounts PopulateAccount loads into the combo and
        /// is shown in the bold label next to "IB".
        /// </summary>
        private string PRI_sIBId;
        /// <summary>
        /// While true, FrmClosing lets the form close. When false, every close attempt is
        /// cancelled, although the outstanding request is still removed first.
        /// </summary>
        private bool PRI_bCloseButton = true;
        /// <summary>
        /// Fills the accounts combo, applies add and modify messages to it, and maps a displayed
        /// item back to its account key.
        /// </summary>
        protected AccountCombo PRI_oComboAcc = new AccountCombo();
        /// <summary>
        /// These strings are sent as RICode_Param with the requested amount.
        /// </summary>
        private const string ADD = "add";
        private const string SUBTRACT = "subtract";
        private const string SET = "set";

        /// <summary>
        /// PopulateAccount runs before the key is stored because it re-selects only an item that
        /// was already chosen, and the combo is still empty here. The key must be set before
        /// GetCashOnHand, which builds its request from PRI_sAccKey.
        /// </summary>
        public SetTBill(string sIBId, string sAccKey)
        {
            // Any exception during setup is logged and the constructor still returns, so the
            // caller gets a form that may be only partly set up.
            try
            {
                InitializeComponent();
                PRI_sIBId = sIBId;
                PopulateAccount();
                PRI_sAccKey = sAccKey;
                // The combo lists formatted ids, so the raw key is converted before it is
                // selected.
                PRI_oCbAccounts.SelectedItem = AppMain.GetFormattedAccountId(sAccKey);
                GetCashOnHand();
                IconForm.SetIcon(this);
                PRI_oLblIB.Text = PRI_sIBId; 
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// This leaves the account store's notify list before base disposal, so no account message
        /// reaches a disposed form. Focus goes back to the owner window.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {

                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                if (Owner != null)
                {
                    Owner.Focus();
                }
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                // Base disposal runs here on the normal path. The catch below calls it as well, so
                // the form is still disposed when leaving the notify list or refocusing the owner
                // throws.
                base.Dispose(bDisposing);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Rebuilds the account list only when the preferences report an account change. The
        /// current selection is kept by PopulateAccount.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                if (Preferences.AccountChanged)
                {
                    PopulateAccount();
                }
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// Rebuilds the list after inactive accounts arrive, so they can appear in the combo
        /// without losing the user's selection.
        /// </summary>
        protected void OnInactiveAccountsFetched()
        {
            try
            {
                PopulateAccount();
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// Repopulating keeps the user's current selection when there was one. PRI_sAccKey is not
        /// changed here.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                // The "as" cast yields null when nothing is selected, and then no item is
                // re-selected after repopulating.
                string szSelectedItem = PRI_oCbAccounts.SelectedItem as string;

                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, PRI_sIBId, null, null);
                if (szSelectedItem != null)
                {
                    PRI_oCbAccounts.SelectedItem = szSelectedItem;
                }
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// Lays out the dialog and wires the button, combo, Load and Closing handlers.
        /// EnDisAutoLiqWarning sizes the form from the bottoms of PRI_oBnSet and PRI_oLblWarnMsg2,
        /// so moving either control changes the height the dialog takes.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oBnSet = new System.Windows.Forms.Button();
            this.PRI_oBnAdd = new System.Windows.Forms.Button();
            this.PRI_oLblCashOnHand = new System.Windows.Forms.Label();
            this.PRI_oTxtCash = new TextBoxEx();
            this.PRI_oLblAccount = new System.Windows.Forms.Label();
            this.PRI_oGpFCM = new GroupBoxEx();
            this.PRI_oLblIB = new System.Windows.Forms.Label();
            this.PRI_oLblIBC = new System.Windows.Forms.Label();
            this.PRI_oLblCash = new System.Windows.Forms.Label();
            this.PRI_oCbAccounts = new ComboBoxSearchable();
            this.PRI_oTxtCashOnHand = new TextBoxEx();
            this.PRI_oBnSubtract = new System.Windows.Forms.Button();
            this.PRI_oLblWarnMsg1 = new System.Windows.Forms.Label();
            this.PRI_oLblWarnMsg2 = new System.Windows.Forms.Label();
            this.PRI_oGpFCM.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oBnSet
            // 
            this.PRI_oBnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSet.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnSet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSet.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnSet.Location = new System.Drawing.Point(228, 116);
            this.PRI_oBnSet.Name = "PRI_oBnSet";
            this.PRI_oBnSet.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnSet.TabIndex = 1;
            this.PRI_oBnSet.Text = "&Set";
            this.PRI_oBnSet.Click += new System.EventHandler(this.BnSetClick);
            // 
            // PRI_oBnAdd
            // 
            this.PRI_oBnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnAdd.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnAdd.Location = new System.Drawing.Point(116, 116);
            this.PRI_oBnAdd.Name = "PRI_oBnAdd";
            this.PRI_oBnAdd.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnAdd.TabIndex = 3;
            this.PRI_oBnAdd.Text = "&Add";
            this.PRI_oBnAdd.Click += new System.EventHandler(this.BnAddClick);
            // 
            // PRI_oLblCashOnHand
            // 
            this.PRI_oLblCashOnHand.AutoSize = true;
            this.PRI_oLblCashOnHand.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCashOnHand.Location = new System.Drawing.Point(14, 66);
            this.PRI_oLblCashOnHand.Name = "PRI_oLblCashOnHand";
            this.PRI_oLblCashOnHand.Size = new System.Drawing.Size(68, 16);
            this.PRI_oLblCashOnHand.TabIndex = 27;
            this.PRI_oLblCashOnHand.Text = "TBill Balance";
            // 
            // PRI_oTxtCash
            // 
            this.PRI_oTxtCash.AntiAlias = false;
            this.PRI_oTxtCash.DoubleFormat = null;
            this.PRI_oTxtCash.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtCash.Hint = null;
            this.PRI_oTxtCash.IsNegative = true;
            this.PRI_oTxtCash.IsNumber = true;
            this.PRI_oTxtCash.IsReal = true;
            this.PRI_oTxtCash.Location = new System.Drawing.Point(91, 86);
            this.PRI_oTxtCash.Name = "PRI_oTxtCash";
            this.PRI_oTxtCash.SelectAllOnEnter = true;
            this.PRI_oTxtCash.Size = new System.Drawing.Size(177, 20);
            this.PRI_oTxtCash.TabIndex = 2;
            this.PRI_oTxtCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PRI_oLblAccount
            // 
            this.PRI_oLblAccount.AutoSize = true;
            this.PRI_oLblAccount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblAccount.Location = new System.Drawing.Point(37, 42);
            this.PRI_oLblAccount.Name = "PRI_oLblAccount";
            this.PRI_oLblAccount.Size = new System.Drawing.Size(49, 16);
            this.PRI_oLblAccount.TabIndex = 0;
            this.PRI_oLblAccount.Text = "Account";
            // 
            // PRI_oGpFCM
            // 
            this.PRI_oGpFCM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oGpFCM.Controls.Add(this.PRI_oLblIB);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oLblIBC);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oLblCash);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oCbAccounts);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oTxtCashOnHand);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oLblCashOnHand);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oTxtCash);
            this.PRI_oGpFCM.Controls.Add(this.PRI_oLblAccount);
            this.PRI_oGpFCM.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpFCM.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oGpFCM.Location = new System.Drawing.Point(4, -3);
            this.PRI_oGpFCM.Name = "PRI_oGpFCM";
            this.PRI_oGpFCM.Size = new System.Drawing.Size(277, 115);
            this.PRI_oGpFCM.TabIndex = 0;
            this.PRI_oGpFCM.TabStop = false;
            // 
            // PRI_oLblIB
            // 
            this.PRI_oLblIB.AutoSize = true;
            this.PRI_oLblIB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblIB.Location = new System.Drawing.Point(89, 16);
            this.PRI_oLblIB.Name = "PRI_oLblIB";
            this.PRI_oLblIB.Size = new System.Drawing.Size(0, 16);
            this.PRI_oLblIB.TabIndex = 31;
            // 
            // PRI_oLblIBC
            // 
            this.PRI_oLblIBC.AutoSize = true;
            this.PRI_oLblIBC.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblIBC.Location = new System.Drawing.Point(67, 16);
            this.PRI_oLblIBC.Name = "PRI_oLblIBC";
            this.PRI_oLblIBC.Size = new System.Drawing.Size(18, 16);
            this.PRI_oLblIBC.TabIndex = 30;
            this.PRI_oLblIBC.Text = "IB";
            // 
            // PRI_oLblCash
            // 
            this.PRI_oLblCash.AutoSize = true;
            this.PRI_oLblCash.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblCash.Location = new System.Drawing.Point(55, 90);
            this.PRI_oLblCash.Name = "PRI_oLblCash";
            this.PRI_oLblCash.Size = new System.Drawing.Size(27, 16);
            this.PRI_oLblCash.TabIndex = 29;
            this.PRI_oLblCash.Text = "TBill";
            // 
            // PRI_oCbAccounts
            // 
            this.PRI_oCbAccounts.AutoDropDown = true;
            this.PRI_oCbAccounts.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbAccounts.IsNullable = false;
            this.PRI_oCbAccounts.ItemHeight = 16;
            this.PRI_oCbAccounts.Location = new System.Drawing.Point(91, 38);
            this.PRI_oCbAccounts.MaxDropDownItems = 16;
            this.PRI_oCbAccounts.Name = "PRI_oCbAccounts";
            this.PRI_oCbAccounts.Size = new System.Drawing.Size(177, 24);
            this.PRI_oCbAccounts.Sorted = true;
            this.PRI_oCbAccounts.TabIndex = 0;
            this.PRI_oCbAccounts.SelectionChangeCommitted += new System.EventHandler(this.CbAccCommitted);
            // 
            // PRI_oTxtCashOnHand
            // 
            this.PRI_oTxtCashOnHand.AntiAlias = false;
            this.PRI_oTxtCashOnHand.DoubleFormat = null;
            this.PRI_oTxtCashOnHand.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtCashOnHand.Hint = null;
            this.PRI_oTxtCashOnHand.IsNegative = false;
            this.PRI_oTxtCashOnHand.IsNumber = false;
            this.PRI_oTxtCashOnHand.IsReal = false;
            this.PRI_oTxtCashOnHand.Location = new System.Drawing.Point(91, 64);
            this.PRI_oTxtCashOnHand.Name = "PRI_oTxtCashOnHand";
            this.PRI_oTxtCashOnHand.ReadOnly = true;
            this.PRI_oTxtCashOnHand.SelectAllOnEnter = true;
            this.PRI_oTxtCashOnHand.Size = new System.Drawing.Size(177, 20);
            this.PRI_oTxtCashOnHand.TabIndex = 1;
            this.PRI_oTxtCashOnHand.TabStop = false;
            this.PRI_oTxtCashOnHand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PRI_oBnSubtract
            // 
            this.PRI_oBnSubtract.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnSubtract.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnSubtract.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnSubtract.Location = new System.Drawing.Point(172, 116);
            this.PRI_oBnSubtract.Name = "PRI_oBnSubtract";
            this.PRI_oBnSubtract.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnSubtract.TabIndex = 2;
            this.PRI_oBnSubtract.Text = "&Subtract";
            this.PRI_oBnSubtract.Click += new System.EventHandler(this.BnSubtractClick);
            // 
            // PRI_oLblWarnMsg1
            // 
            this.PRI_oLblWarnMsg1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblWarnMsg1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblWarnMsg1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oLblWarnMsg1.Location = new System.Drawing.Point(3, 142);
            this.PRI_oLblWarnMsg1.Name = "PRI_oLblWarnMsg1";
            this.PRI_oLblWarnMsg1.Size = new System.Drawing.Size(275, 16);
            this.PRI_oLblWarnMsg1.TabIndex = 32;
            this.PRI_oLblWarnMsg1.Text = "Auto Liquidate is enabled for this account";
            this.PRI_oLblWarnMsg1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PRI_oLblWarnMsg2
            // 
            this.PRI_oLblWarnMsg2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oLblWarnMsg2.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oLblWarnMsg2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.PRI_oLblWarnMsg2.Location = new System.Drawing.Point(3, 158);
            this.PRI_oLblWarnMsg2.Name = "PRI_oLblWarnMsg2";
            this.PRI_oLblWarnMsg2.Size = new System.Drawing.Size(275, 16);
            this.PRI_oLblWarnMsg2.TabIndex = 34;
            this.PRI_oLblWarnMsg2.Text = "Adjusting balance may trigger orders";
            this.PRI_oLblWarnMsg2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SetTBill
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(285, 180);
            this.Controls.Add(this.PRI_oLblWarnMsg2);
            this.Controls.Add(this.PRI_oBnSubtract);
            this.Controls.Add(this.PRI_oLblWarnMsg1);
            this.Controls.Add(this.PRI_oBnSet);
            this.Controls.Add(this.PRI_oBnAdd);
            this.Controls.Add(this.PRI_oGpFCM);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTBill";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set TBill Balance";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpFCM.ResumeLayout(false);
            this.PRI_oGpFCM.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns 1 when an amount has been typed. It returns 0 after showing "Cash is empty", and
        /// also returns 0, with no message, if the check itself throws. Only emptiness is checked.
        /// </summary>
        private int validateInput()
        {
            try
            {
                if (MainFrame.IsEmpty(PRI_oTxtCash.Text))
                {
                    AppMain.pMessage("Cash is empty");
                    return 0;
                }

                return 1;
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
                return 0;
            }
        }

        public int doInitialCheck(OMNM oMnm, out string sError)
        {
            sError = string.Empty;
            try
            {
                // Each reply is passed to LogRR before it is inspected, but only while that log is
                // switched on.
                if (LogRR.PUB_bIsOn)
                {
                    LogRR.UpdateLog(oMnm, false);
                }

                // Returns 1 when the reply has no error reason and 0 with a message when it has a
                // non-empty one. It returns -1 when an error field is present but its first value
                // is empty, and the caller then drops the request without a message.
                if (oMnm.OMgetFieldCount((int)RICodes.RICode_ErrorReason) > 0)
                {
                    sError = oMnm.OMgetDataString((int)RICodes.RICode_ErrorReason, 0);
                    // With two reason values the message becomes "first (second)". For example,
                    // "Denied" and "Limit" give "Denied (Limit)".
                    if (oMnm.OMgetFieldCount((int)RICodes.RICode_ErrorReason) > 1)
                    {
                        sError = sError + " (" + oMnm.OMgetDataString((int)RICodes.RICode_ErrorReason, 1) + ")";
                    }
                    if (sError != string.Empty)
                    {
                        // Only the thread name before the first colon is shown, so a thread named
                        // "A:B" is reported as channel "A".
                        sError = "Channel : " + (Thread.CurrentThread.Name ?? string.Empty).Split(':')[0] +
                                      "\nRequest : " + oMnm.OMgetDataString((int)RICodes.RICode_MessageType, 0) +
                                      "\nError : " + sError;
                        return 0;
                    }
                    return -1;
                }
                return 1;
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
                // An exception here returns 0 with sError still empty, which notify handles like a
                // reported error.
                return 0;
            }
        }

        /// <summary>
        /// Callback for every reply to a request this form queued, both queries and updates. The
        /// context value is the object that was passed to putINTRequest.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {

                string sError;
                int iFlag = doInitialCheck(oMnm, out sError);

                if (iFlag == 0)
                {
                    // A reply with an error withdraws its request from the connection before the
                    // message box is shown.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sError, MessageBoxIcon.Error);
                    return;
                }

                else if (iFlag == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }

                // Only replies to the balance query are read. Replies to set_tbill_balance carry
                // the context "None" and are not processed past the error check.
                if (((string)oContext) == "gui_get_cash")
                {
                    // A reply is forwarded only if it carries a cash-on-hand field.
                    // UpdateCashOnHand then reads the TBill balance field from the same reply.
                    if (oMnm.OMgetFieldCount((int)RICodes.RICode_CashOnHand) > 0)
                    {
                        UpdateCashOnHand(oMnm);
                    }
                }
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        private void UpdateCashOnHand(OMNM oMnm)
        {
            try
            {
                // Replies arrive through notify on a connection thread, so this hops to the UI
                // thread with a blocking Invoke before touching controls.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<OMNM>(UpdateCashOnHand), new object[] { oMnm });
                    return;
                }
                // A reply for an account the user has since left is dropped, so a late response
                // can't overwrite the balance of the account now selected.
                if (!MainFrame.IsEmpty(PRI_sAccKey) && AppMain.GenerateAccKey(oMnm) == PRI_sAccKey)
                {
                    if (oMnm.OMgetFieldCount((int)RICodes.RICode_TBillBalance) > 0)
                    {
                        PRI_oTxtCashOnHand.Text = oMnm.OMgetDataString((int)RICodes.RICode_TBillBalance, 0);
                    }
                }

            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// Both boxes are cleared first so the previous account's figures aren't shown while the
        /// reply is pending. If the reply has no balance field, the balance box stays empty.
        /// </summary>
        private void GetCashOnHand()
        {
            try
            {
                PRI_oTxtCash.Text = string.Empty;
                PRI_oTxtCashOnHand.Text = string.Empty;
                // The warning is refreshed from the local account store as soon as the account
                // changes, before any reply arrives.
                EnDisAutoLiqWarning(PRI_sAccKey);


                // The query identifies the account by four values: the login's FCM id, the
                // account's IB field sent as the user account key, the login's user type, and the
                // account id taken from PRI_sAccKey. SetCashOnHand sends the same four values, so
                // changes to them should be made in both places.
                OmneRequestInfo oRequestParam = new OmneRequestInfo();
                oRequestParam.PUB_sRequestName = ClientRequests.CLNT_GET_CASH_ON_HAND;
                OmneRequestParams oParamsCash0 = new OmneRequestParams();
                oParamsCash0.PUB_iMnmIdKey = (int)RICodes.RICode_FCMID;
                oParamsCash0.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash0);
                OmneRequestParams oParamsCash1 = new OmneRequestParams();
                oParamsCash1.PUB_iMnmIdKey = (int)RICodes.RICode_UserAccKey;
                oParamsCash1.PUB_sValue = MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountIb);
                oRequestParam.PUB_oRequestParams.Add(oParamsCash1);
                OmneRequestParams oParamsCash2 = new OmneRequestParams();
                oParamsCash2.PUB_iMnmIdKey = (int)RICodes.RICode_UserType;
                oParamsCash2.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash2);
                OmneRequestParams oParamsCash3 = new OmneRequestParams();
                oParamsCash3.PUB_iMnmIdKey = (int)RICodes.RICode_AccountID;
                oParamsCash3.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
                oRequestParam.PUB_oRequestParams.Add(oParamsCash3);

                // notify compares this exact string to decide whether a reply is a balance reply.
                object oContext = "gui_get_cash";
                // PRI_oRequest is overwritten by every request, so FrmClosing can remove only the
                // most recent one.
                AppMain.PUB_oOmneConn.putINTRequest(oRequestParam, this, oContext, out PRI_oRequest);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// sParameter is one of ADD, SUBTRACT or SET, and the server applies the amount that way.
        /// The amount is sent as the text typed, and validateInput rejects only an empty box.
        /// </summary>
        private void SetCashOnHand(string sParameter)
        {
            try
            {
                if (validateInput() == 0)
                {
                    return;
                }

                // Builds the same identifying parameters as GetCashOnHand, then adds the amount
                // under the TBill balance code and the operation under RICode_Param.
                OmneRequestInfo oRequestParam = new OmneRequestInfo();
                oRequestParam.PUB_sRequestName = "set_tbill_balance";
                OmneRequestParams oParamsCash0 = new OmneRequestParams();
                oParamsCash0.PUB_iMnmIdKey = (int)RICodes.RICode_FCMID;
                oParamsCash0.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash0);
                OmneRequestParams oParamsCash1 = new OmneRequestParams();
                oParamsCash1.PUB_iMnmIdKey = (int)RICodes.RICode_UserAccKey;
                oParamsCash1.PUB_sValue = MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountIb);
                oRequestParam.PUB_oRequestParams.Add(oParamsCash1);
                OmneRequestParams oParamsCash2 = new OmneRequestParams();
                oParamsCash2.PUB_iMnmIdKey = (int)RICodes.RICode_UserType;
                oParamsCash2.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash2);
                OmneRequestParams oParamsCash3 = new OmneRequestParams();
                oParamsCash3.PUB_iMnmIdKey = (int)RICodes.RICode_AccountID;
                oParamsCash3.PUB_sValue = AppMain.GetAccountId(PRI_sAccKey);
                oRequestParam.PUB_oRequestParams.Add(oParamsCash3);
                OmneRequestParams oParamsCash4 = new OmneRequestParams();
                oParamsCash4.PUB_iMnmIdKey = (int)RICodes.RICode_TBillBalance;
                oParamsCash4.PUB_sValue = PRI_oTxtCash.Text;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash4);
                OmneRequestParams oParamsCash5 = new OmneRequestParams();
                oParamsCash5.PUB_iMnmIdKey = (int)RICodes.RICode_Param;
                oParamsCash5.PUB_sValue = sParameter;
                oRequestParam.PUB_oRequestParams.Add(oParamsCash5);

                // With the context "None", notify checks the reply for errors only. The balance
                // box changes only when a later ACCOUNTPNL message or a new query updates it.
                object oContext = "None";
                AppMain.PUB_oOmneConn.putINTRequest(oRequestParam, this, oContext, out PRI_oRequest);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    // Withdrawing the latest request stops its reply from reaching notify after
                    // the form has closed.
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                }
                if (!PRI_bCloseButton)
                    oArgs.Cancel = true;
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }

        /// <summary>
        /// Registration happens on Load and is undone in Dispose, so notifications begin only once
        /// the form is shown.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// Sends the typed amount with the "add" operation. The Subtract and Set handlers differ
        /// only in the operation string they pass.
        /// </summary>
        private void BnAddClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetCashOnHand(ADD);

            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        private void BnSubtractClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetCashOnHand(SUBTRACT);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so a modally shown dialog closes
        /// after Set, while Add and Subtract leave it open.
        /// </summary>
        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetCashOnHand(SET);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// The height is set from the last visible control plus an 8 px margin. With the warnings
        /// shown it is 158 + 16 + 8 = 182, and without them 116 + 22 + 8 = 146.
        /// </summary>
        private void EnDisAutoLiqWarning(string sAccKey)
        {
            try
            {

                // The status is read from the account store for the given key, not from a server
                // reply.
                string szAutoLiqStatus = MainFrame.getAccountField(sAccKey, AccountRecord.IConstants.AUTO_LIQ_STATUS);
                // If the field value is null, ToLower throws and the catch below logs it, leaving
                // the labels and form size as they were.
                if (szAutoLiqStatus == "enabled" || szAutoLiqStatus.ToLower() == "enabled")
                {
                    PRI_oLblWarnMsg1.Visible = true;
                    PRI_oLblWarnMsg2.Visible = true;
                    // Grows the client area to uncover the warning labels, which lie below the
                    // buttons. The else branch shrinks it to hide them.
                    ClientSize = new System.Drawing.Size(ClientSize.Width, PRI_oLblWarnMsg2.Bottom + 8);
                }
                else
                {
                    PRI_oLblWarnMsg1.Visible = false;
                    PRI_oLblWarnMsg2.Visible = false;
                    this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, PRI_oBnSet.Bottom + 8);
                }
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// Returns null as this form's token for the account store's notification interface.
        /// </summary>
        public string GetToken()
        {
            return null;
        }
        /// <summary>
        /// Handles messages from the account store after FrmLoad has registered the form. Any
        /// message type other than new, modified or PnL is ignored.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string szKey = oMsg.sKey;
                int iMessage = oMsg.iMessage;
                switch (iMessage)
                {
                    case NotifyMsg.ACCOUNTNEW:
                        // A new account is only added to the combo. The shown account, its balance
                        // and its warning stay unchanged.
                        PRI_oComboAcc.AddAccount(szKey, PRI_sAccKey, false, null);
                        break;
                    // The combo is updated for any modified account, but the warning is refreshed
                    // only when the modified account is the one shown.
                    case NotifyMsg.ACCOUNTMOD:
                        PRI_oComboAcc.ModifyAccount(szKey, PRI_sAccKey, oMsg);

                        if (szKey == PRI_sAccKey)
                        {
                            EnDisAutoLiqWarning(PRI_sAccKey);
                        }
                        break;
                    // Updates pushed for the shown account replace the balance box with the
                    // record's T-bill balance, without a server round trip.
                    case NotifyMsg.ACCOUNTPNL:
                        if (szKey == PRI_sAccKey)
                        {
                            ProcessAccountData(szKey);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// Reads the balance from the stored account record instead of querying the server. Any
        /// exception while reading is logged, and the balance box keeps its previous text.
        /// </summary>
        private void ProcessAccountData(string sAccKey)
        {
            try
            {
                AccountRecord oRecord;
                AppMain.PUB_oAccountStore.Contains(sAccKey, out oRecord);
                PRI_oTxtCashOnHand.Text = oRecord.Get(AccountRecord.IConstants.TBILL_BALANCE);
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
        /// <summary>
        /// SelectionChangeCommitted fires only for user changes, so setting SelectedItem in code
        /// never sends a request from here.
        /// </summary>
        private void CbAccCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // An empty or non-string selection becomes a null key, which leads to the clearing
                // branch below.
                string szAccKey = MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as string)
                      ? null : PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);

                // Re-committing the same account sends no new query.
                if (szAccKey == PRI_sAccKey)
                {
                    return;
                }
                // The key is stored before the query is built, because GetCashOnHand and later
                // replies are checked against PRI_sAccKey.
                PRI_sAccKey = szAccKey;
                // With no account selected, the boxes are cleared and no request is sent.
                if (MainFrame.IsEmpty(PRI_sAccKey))
                {
                    PRI_oTxtCash.Text = string.Empty;
                    PRI_oTxtCashOnHand.Text = string.Empty;
                    EnDisAutoLiqWarning(null);
                    return;
                }

                // Clears the old figures and sends a new balance query for the chosen account. A
                // reply that is still pending for the previous account is then dropped by
                // UpdateCashOnHand's key check.
                GetCashOnHand();
            }
            catch (Exception eException)
            {
                AppMain.PUB_oCommonFuns.addToLog(eException);
            }
        }
    }
}
