/*
 * Runs one reusable dialog for choosing an account, either a leader to copy from or, for a given
 * leader, a follower to copy to. SetLF sets the mode, passes the leader key to the copier's
 * PopulateAccount and recentres the form. BnSetClick checks the typed text with the copier's
 * ValidateAccount and, on success, hands it to SetCopyTrade and closes. Every close passes through
 * FrmClosing, which cancels it and hides the form unless PRI_bClosable is set. In the shown code
 * only CloseConfirm sets that flag, after it clears the copier and owner references, so the same
 * instance is kept between uses until then.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
    /// <summary>
    /// Dialog that is hidden instead of closed, unless CloseConfirm was called. It is reused for
    /// both copy-from and copy-to picking.
    /// </summary>
    public class TradeCopyAdd2 : KeyForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button PRI_oBnCancel;
        private CustomButton PRI_oBnSave;
        private System.Windows.Forms.Label PRI_oLbl;
        private System.Windows.Forms.Label PRI_oLblMsg;
        /// <summary>
        /// Only one of the two combo boxes is shown after SetLF: this one when a leader account is
        /// given, PRI_oCbCopyFrom when it is null.
        /// </summary>
        public ComboBoxSearchable PRI_oCbCopyTo;
        public ComboBoxSearchable PRI_oCbCopyFrom;

        /// <summary>
        /// A null value selects copy-from mode for the title, label and visible combo box in SetLF.
        /// </summary>
        private string PRI_sLeaderAcc;
        /// <summary>
        /// Passed to PopulateAccount and ValidateAccount; whether it is null decides which branch
        /// BnSetClick saves through.
        /// </summary>
        private string PRI_sLeaderKey;
        /// <summary>
        /// Read by FrmClosing; while false, every close request is cancelled and turned into Hide.
        /// </summary>
        public bool PRI_bClosable;
        /// <summary>
        /// Used to fill, check and store account choices; set to null by CloseConfirm and Dispose.
        /// </summary>
        public TradeCopier PRI_oTC;
        private List<string> PRI_oFollowers;

        /// <summary>
        /// Returns the leader key given to SetLF.
        /// </summary>
        public string LeaderLey
        {
            get { return PRI_sLeaderKey; }
        }

        public TradeCopyAdd2(TradeCopier oTC)
        {
            try
            {
                InitializeComponent();
                PRI_oTC = oTC;
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        public void RemoveAccountId(string sAccountId)
        {
            try
            {
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Losing activation hides the dialog.
        /// </summary>
        protected override void OnDeactivate(EventArgs oArgs)
        {
            base.OnDeactivate(oArgs);

            // Hide only changes visibility and does not raise FormClosing, so clicking outside the
            // dialog leaves PRI_bClosable and the instance as they are.
            Hide();
        }

        /// <summary>
        /// Display mode follows sLeaderAcc, while saving in BnSetClick follows sLeaderKey, so both
        /// should be null or both set.
        /// </summary>
        public void SetLF(string sLeaderAcc, string sLeaderKey)
        {
            try
            {
                PRI_sLeaderAcc = sLeaderAcc;
                PRI_sLeaderKey = sLeaderKey;

                // This runs before the mode branches below, and in copy-from mode the key passed
                // is null.
                PRI_oTC.PopulateAccount(sLeaderKey);

                // Clear any validation message left from the previous use of this reused instance.
                PRI_oLblMsg.Visible = false;
                if (PRI_sLeaderAcc == null)
                {
                    Text = "";
                    PRI_oBnSave.Text = "&Add Copy From";
                    PRI_oBnSave.BackColor = Color.HotPink;
                    PRI_oLbl.ForeColor = Color.HotPink;
                    PRI_oLbl.Text = "Copy From Account";
                    PRI_oCbCopyFrom.Visible = true;
                    PRI_oCbCopyTo.Visible = false;
                    // Focus goes to whichever combo box was just made visible, so typing starts
                    // there when the dialog is shown again.
                    PRI_oCbCopyFrom.Select();
                    PRI_oCbCopyFrom.Focus();
                }
                else
                {
                    // In copy-to mode the title names the leader, e.g. leader account "A1" gives
                    // "Copy From - A1".
                    Text = "Copy From - " + PRI_sLeaderAcc;
                    PRI_oBnSave.BackColor = Color.DeepSkyBlue;
                    PRI_oLbl.ForeColor = Color.DeepSkyBlue;
                    PRI_oLbl.Text = "Copy To Account";
                    PRI_oCbCopyFrom.Visible = false;
                    PRI_oCbCopyTo.Visible = true;
                    PRI_oCbCopyTo.Select();
                    PRI_oCbCopyTo.Focus();
                }

                // Recentre on every call because the same hidden instance is shown again.
                CenterToScreen();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void RemoveFollowers()
        {
            try
            {

            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                PRI_oCbCopyTo.EndUpdate();
            }
        }

        public void RemoveFollower(string sFollowerAccId)
        {
            try
            {
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void AddBackFollowers()
        {
            try
            {
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
                PRI_oCbCopyTo.EndUpdate();
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                // References are cleared before the base dispose so the copier and owner are not
                // held by this form.
                PRI_oTC = null;
                this.Owner = null;

                // Child components are disposed only on the explicit path where bDisposing is
                // true, following the standard dispose pattern.
                if (bDisposing)
                    if (components != null)
                        components.Dispose();

                base.Dispose(bDisposing);
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Save is the AcceptButton, so Enter runs validation. Close is the CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            PRI_oBnCancel = new System.Windows.Forms.Button();
            PRI_oBnSave = new CustomButton();
            PRI_oCbCopyTo = new ComboBoxSearchable();
            PRI_oLbl = new System.Windows.Forms.Label();
            PRI_oLblMsg = new System.Windows.Forms.Label();
            PRI_oCbCopyFrom = new ComboBoxSearchable();
            this.SuspendLayout();

            //
            // PRI_oBnCancel
            //
            PRI_oBnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                        | System.Windows.Forms.AnchorStyles.Right;
            PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oBnCancel.Location = new System.Drawing.Point(468, 55);
            PRI_oBnCancel.Name = "PRI_oBnCancel";
            PRI_oBnCancel.Size = new System.Drawing.Size(74, 24);
            PRI_oBnCancel.TabIndex = 3;
            PRI_oBnCancel.Text = "&Close";
            PRI_oBnCancel.Click += new System.EventHandler(BnCancelClick);
            //
            // PRI_oBnSave
            //
            PRI_oBnSave.BackColor = Color.DeepSkyBlue;
            PRI_oBnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PRI_oBnSave.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oBnSave.ForeColor = Color.White;
            PRI_oBnSave.Location = new System.Drawing.Point(308, 35);
            PRI_oBnSave.Operation = null;
            PRI_oBnSave.Name = "PRI_oBnSave";
            PRI_oBnSave.Size = new System.Drawing.Size(107, 25);
            PRI_oBnSave.TabIndex = 2;
            PRI_oBnSave.Text = "&Add";
            PRI_oBnSave.Click += new System.EventHandler(BnSetClick);
            // 
            // PRI_oCbCopyTo
            // 
            PRI_oCbCopyTo.AutoDropDown = false;
            PRI_oCbCopyTo.FormattingEnabled = true;
            PRI_oCbCopyTo.IsNullable = false;
            PRI_oCbCopyTo.Location = new System.Drawing.Point(33, 36);
            PRI_oCbCopyTo.MaxDropDownItems = 12;
            PRI_oCbCopyTo.Name = "PRI_oCbCopyTo";
            PRI_oCbCopyTo.Size = new System.Drawing.Size(265, 24);
            PRI_oCbCopyTo.TabIndex = 0;
            // 
            // PRI_oLbl
            // 
            PRI_oLbl.AutoSize = true;
            PRI_oLbl.BackColor = System.Drawing.Color.Transparent;
            PRI_oLbl.ForeColor = System.Drawing.Color.DeepSkyBlue;
            PRI_oLbl.Location = new System.Drawing.Point(31, 17);
            PRI_oLbl.Name = "PRI_oLbl";
            PRI_oLbl.Size = new System.Drawing.Size(90, 16);
            PRI_oLbl.TabIndex = 7;
            PRI_oLbl.Text = "Copy To Account";
            // 
            // PRI_oLblMsg
            // 
            PRI_oLblMsg.AutoSize = true;
            PRI_oLblMsg.BackColor = System.Drawing.Color.Transparent;
            PRI_oLblMsg.ForeColor = System.Drawing.Color.Red;
            PRI_oLblMsg.Location = new System.Drawing.Point(10, 73);
            PRI_oLblMsg.Name = "PRI_oLblMsg";
            PRI_oLblMsg.Size = new System.Drawing.Size(97, 16);
            PRI_oLblMsg.TabIndex = 8;
            PRI_oLblMsg.Text = "Select an account";
            PRI_oLblMsg.Visible = false;
            // 
            // PRI_oCbCopyFrom
            // 
            PRI_oCbCopyFrom.AutoDropDown = false;
            PRI_oCbCopyFrom.FormattingEnabled = true;
            PRI_oCbCopyFrom.IsNullable = false;
            PRI_oCbCopyFrom.Location = new System.Drawing.Point(32, 35);
            PRI_oCbCopyFrom.MaxDropDownItems = 12;
            PRI_oCbCopyFrom.Name = "PRI_oCbCopyFrom";
            PRI_oCbCopyFrom.Size = new System.Drawing.Size(265, 24);
            PRI_oCbCopyFrom.TabIndex = 1;
            // 
            // TradeCopyAdd2
            // 
            AcceptButton = PRI_oBnSave;
            BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            CancelButton = PRI_oBnCancel;
            ClientSize = new System.Drawing.Size(454, 94);
            Controls.Add(PRI_oCbCopyFrom);
            Controls.Add(PRI_oLblMsg);
            Controls.Add(PRI_oLbl);
            Controls.Add(PRI_oCbCopyTo);
            Controls.Add(PRI_oBnSave);
            Controls.Add(PRI_oBnCancel);
            DoubleBuffered = true;
            ForeColor = System.Drawing.Color.White;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TradeCopyAdd2";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Copy From ";
            FormClosing += FrmClosing;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // This Close also passes through FrmClosing, so the Close button only hides the
                // form unless CloseConfirm has run.
                Close();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// ValidateAccount returns null when the entry is acceptable, otherwise a message. On a
        /// message, the dialog stays open with focus back on the combo box.
        /// </summary>
        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sMsg;

                // The branch follows the key rather than the account name, so SetLF must have been
                // given a key for copy-to saving.
                if (PRI_sLeaderKey != null)
                {
                    // Copy-to entries are validated against the leader key; copy-from entries are
                    // validated with null.
                    if ((sMsg = PRI_oTC.ValidateAccount(PRI_oCbCopyTo.Text, PRI_sLeaderKey)) != null)
                    {
                        PRI_oLblMsg.Text = sMsg;
                        PRI_oLblMsg.Visible = true;
                        PRI_oCbCopyTo.Select();
                        PRI_oCbCopyTo.Focus();
                        // Returning here skips Close, so the dialog stays open showing the
                        // message.
                        return;
                    }
                    PRI_oLblMsg.Visible = false;
                    // The leader is passed by account name, not by key, together with the follower
                    // text typed or picked in the combo box.
                    PRI_oTC.SetCopyTrade(PRI_sLeaderAcc, PRI_oCbCopyTo.Text);
                }
                else
                {
                    if ((sMsg = PRI_oTC.ValidateAccount(PRI_oCbCopyFrom.Text, null)) != null)
                    {
                        PRI_oLblMsg.Text = sMsg;
                        PRI_oLblMsg.Visible = true;
                        PRI_oCbCopyFrom.Select();
                        PRI_oCbCopyFrom.Focus();
                        return;
                    }
                    PRI_oLblMsg.Visible = false;
                    // In copy-from mode no follower is given, only the new leader account.
                    PRI_oTC.SetCopyTrade(PRI_oCbCopyFrom.Text, null);
                }

                // FrmClosing turns this Close into a Hide unless PRI_bClosable is set.
                Close();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        /// <summary>
        /// Makes the form actually close and be disposed by WinForms, instead of hiding it for
        /// reuse.
        /// </summary>
        public void CloseConfirm()
        {
            try
            {
                PRI_oTC = null;
                Owner = null;
                // Setting the flag lets FrmClosing allow a real close.
                PRI_bClosable = true;

                // With the flag set, FrmClosing does not cancel, so this close goes through.
                Close();
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }

        private void FrmClosing(object oSender, FormClosingEventArgs oArgs)
        {
            try
            {
                // Cancelling and hiding keeps the instance alive for the next SetLF call.
                if (!PRI_bClosable)
                {
                    // Cancelling stops the close, and Hide then removes the form from view without
                    // disposing it.
                    oArgs.Cancel = true;
                    Hide();
                }
            }
            catch (Exception oExc)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExc);
            }
        }
    }
}
