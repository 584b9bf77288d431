using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Administration > Send Message: an FCM or IB administrator sends a text to one user, or to
    /// all the firm's users when the user is left empty. The users receive it as an admin alert.
    /// </summary>
    public class SendMessage : Phoenix, RqCb
    {
        private Label PRI_oLblUser;
        private TextBox PRI_oTxtUser;
        private Label PRI_oLblMessage;
        private TextBox PRI_oTxtMessage;
        private Button PRI_oBnSend;
        private Button PRI_oBnClose;

        public SendMessage()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnSendClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sText = PRI_oTxtMessage.Text.Trim();
                if (sText.Length == 0)
                {
                    AppMain.pMessage("Please enter a message.");
                    return;
                }

                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = ClientRequests.CLNT_ADMIN_BRDCAST;
                AddParam(oRi, MnmIds.MNM_TEXT, sText);
                AddParam(oRi, MnmIds.MNM_SOURCE_USER_ID, AppMain.PUB_oLoginDetails.sUser);
                if (PRI_oTxtUser.Text.Trim().Length > 0)
                    AddParam(oRi, MnmIds.MNM_USER, PRI_oTxtUser.Text.Trim());
                if (!string.IsNullOrEmpty(AppMain.PUB_oLoginDetails.sFCMID))
                    AddParam(oRi, MnmIds.MNM_FCM_ID, AppMain.PUB_oLoginDetails.sFCMID);
                if (AppMain.PUB_oLoginDetails.sUserType == "2" && !string.IsNullOrEmpty(AppMain.PUB_oLoginDetails.sIBID))
                    AddParam(oRi, MnmIds.MNM_IB_ID, AppMain.PUB_oLoginDetails.sIBID);

                if (AppMain.PUB_oOmneConn.putINTRequest(oRi, this, null) == 1)
                {
                    PRI_oBnSend.Enabled = false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private static void AddParam(OmneRequestInfo oRi, int iMnmId, string sValue)
        {
            OmneRequestParams oRp = new OmneRequestParams();
            oRp.PUB_iMnmIdKey = iMnmId;
            oRp.PUB_sValue = sValue;
            oRi.PUB_oRequestParams.Add(oRp);
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);

                // Any reply other than an error means the message went out.
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                BeginInvoke(new Action<bool, string>(OnSent), iStatus != 0, sMsg);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void OnSent(bool bSent, string sMsg)
        {
            try
            {
                PRI_oBnSend.Enabled = true;
                if (bSent)
                {
                    AppMain.PUB_oMainFrame.UpdateStatus("Message sent.", null, false);
                    PRI_oTxtMessage.Clear();
                }
                else
                {
                    AppMain.pMessage(sMsg, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void InitializeComponent()
        {
            PRI_oLblUser = new Label();
            PRI_oTxtUser = new TextBox();
            PRI_oLblMessage = new Label();
            PRI_oTxtMessage = new TextBox();
            PRI_oBnSend = new Button();
            PRI_oBnClose = new Button();
            SuspendLayout();

            PRI_oLblUser.AutoSize = true;
            PRI_oLblUser.Location = new Point(12, 15);
            PRI_oLblUser.Text = "User (empty for all):";

            PRI_oTxtUser.Location = new Point(130, 12);
            PRI_oTxtUser.Size = new Size(200, 20);

            PRI_oLblMessage.AutoSize = true;
            PRI_oLblMessage.Location = new Point(12, 42);
            PRI_oLblMessage.Text = "Message:";

            PRI_oTxtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            PRI_oTxtMessage.Location = new Point(12, 60);
            PRI_oTxtMessage.Multiline = true;
            PRI_oTxtMessage.ScrollBars = ScrollBars.Vertical;
            PRI_oTxtMessage.Size = new Size(396, 120);

            PRI_oBnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnSend.Location = new Point(252, 190);
            PRI_oBnSend.Size = new Size(75, 23);
            PRI_oBnSend.Text = "&Send";
            PRI_oBnSend.Click += BnSendClick;

            PRI_oBnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnClose.DialogResult = DialogResult.Cancel;
            PRI_oBnClose.Location = new Point(333, 190);
            PRI_oBnClose.Size = new Size(75, 23);
            PRI_oBnClose.Text = "Close";
            PRI_oBnClose.Click += (oSender, oArgs) => Close();

            CancelButton = PRI_oBnClose;
            ClientSize = new Size(420, 222);
            Controls.Add(PRI_oLblUser);
            Controls.Add(PRI_oTxtUser);
            Controls.Add(PRI_oLblMessage);
            Controls.Add(PRI_oTxtMessage);
            Controls.Add(PRI_oBnSend);
            Controls.Add(PRI_oBnClose);
            Name = "SendMessage";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send Message";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
