using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Shows the cash on hand of one account and adds to it, subtracts from it or sets it through
    /// the cash on hand requests. SetCashIB and SetCashFCM do the same for an IB or an FCM, whose
    /// cash their stores hold.
    /// </summary>
    public class SetCash : KeyForm, RqCb, INotification
    {
        /// <summary>
        /// Sent with the amount, telling the server how to apply it (as SetTBill sends them).
        /// </summary>
        private const string ADD = "add";
        private const string SUBTRACT = "subtract";
        private const string SET = "set";
        private const string GET_CONTEXT = "gui_get_cash";

        private string PRI_sIBId;
        private string PRI_sAccKey;
        private Label PRI_oLblKey;
        private TextBox PRI_oTxtCashOnHand;
        private TextBox PRI_oTxtCash;
        private OMRequest PRI_oRequest;

        public SetCash(string sIBId, string sAccKey)
        {
            try
            {
                PRI_sIBId = sIBId;
                PRI_sAccKey = sAccKey;
                InitControls("Set Cash On Hand", "Account: " + AppMain.GetFormattedAccountId(sAccKey));
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                GetCashOnHand();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// For the levels whose cash a store holds (bStoreLevel only tells this from the account
        /// form's constructor): the subclass fills the box.
        /// </summary>
        protected SetCash(string sTitle, string sKeyText, bool bStoreLevel)
        {
            try
            {
                InitControls(sTitle, sKeyText);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitControls(string sTitle, string sKeyText)
        {
            SuspendLayout();
            Text = sTitle;
            PRI_oLblKey = new Label();
            PRI_oLblKey.Text = sKeyText;
            PRI_oLblKey.SetBounds(8, 8, 300, 18);
            Controls.Add(PRI_oLblKey);
            Label oLbl = new Label();
            oLbl.Text = "Cash On Hand";
            oLbl.SetBounds(8, 37, 110, 18);
            Controls.Add(oLbl);
            PRI_oTxtCashOnHand = new TextBox();
            PRI_oTxtCashOnHand.ReadOnly = true;
            PRI_oTxtCashOnHand.SetBounds(120, 34, 180, 20);
            Controls.Add(PRI_oTxtCashOnHand);
            oLbl = new Label();
            oLbl.Text = "Amount";
            oLbl.SetBounds(8, 63, 110, 18);
            Controls.Add(oLbl);
            PRI_oTxtCash = new TextBox();
            PRI_oTxtCash.SetBounds(120, 60, 180, 20);
            Controls.Add(PRI_oTxtCash);
            string[] sOps = { ADD, SUBTRACT, SET };
            string[] sTexts = { "Add", "Subtract", "Set" };
            for (int i = 0; i < sOps.Length; i++)
            {
                Button oBn = new Button();
                oBn.Text = sTexts[i];
                oBn.Tag = sOps[i];
                oBn.SetBounds(66 + 78 * i, 92, 75, 23);
                oBn.Click += new EventHandler(BnOperationClick);
                Controls.Add(oBn);
            }
            ClientSize = new Size(310, 124);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows the cash as the level holds it.
        /// </summary>
        protected void ShowCash(string sCash)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowCash), sCash);
                return;
            }
            PRI_oTxtCashOnHand.Text = sCash ?? string.Empty;
        }

        /// <summary>
        /// Adds the keys of the level the cash belongs to: the login's FCM, the account's IB, the
        /// user type and the account.
        /// </summary>
        protected virtual void AddKeys(OmneRequestInfo oInfo)
        {
            AddParam(oInfo, MnmIds.MNM_FCM_ID, AppMain.PUB_oLoginDetails.sFCMID);
            AddParam(oInfo, MnmIds.MNM_IB_ID, PRI_sIBId);
            AddParam(oInfo, MnmIds.MNM_USER_TYPE, AppMain.PUB_oLoginDetails.sUserType);
            AddParam(oInfo, MnmIds.MNM_ACCOUNT_ID, AppMain.GetAccountId(PRI_sAccKey));
        }

        protected static void AddParam(OmneRequestInfo oInfo, int iField, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iField;
            oParam.PUB_sValue = sValue;
            oInfo.PUB_oRequestParams.Add(oParam);
        }

        /// <summary>
        /// Asks for the account's cash on hand; the reply fills the box.
        /// </summary>
        protected virtual void GetCashOnHand()
        {
            ShowCash(string.Empty);
            OmneRequestInfo oInfo = new OmneRequestInfo();
            oInfo.PUB_sRequestName = ClientRequests.CLNT_GET_CASH_ON_HAND;
            AddKeys(oInfo);
            AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, GET_CONTEXT, out PRI_oRequest);
        }

        private void BnOperationClick(object oSender, EventArgs oArgs)
        {
            try
            {
                decimal mAmount;
                if (!decimal.TryParse(PRI_oTxtCash.Text.Trim(), out mAmount))
                {
                    AppMain.pMessage("Please enter an amount.", MessageBoxIcon.Error);
                    PRI_oTxtCash.Focus();
                    return;
                }
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.CLNT_SET_CASH_ON_HAND;
                AddKeys(oInfo);
                AddParam(oInfo, MnmIds.MNM_CASH_ON_HAND, PRI_oTxtCash.Text.Trim());
                AddParam(oInfo, MnmIds.MNM_GENERIC_PARAMETER, (string)((Button)oSender).Tag);
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out PRI_oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A refusal is shown; the cash of a get reply fills the box, and a finished set asks again
        /// for the account's cash.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sError;
                int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);
                if (iRet == 1)
                {
                    if (GET_CONTEXT.Equals(oContext) && oMnm.OMgetFieldCount(MnmIds.MNM_CASH_ON_HAND) > 0)
                        ShowCash(oMnm.OMgetDataString(MnmIds.MNM_CASH_ON_HAND, 0));
                    return;
                }
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                PRI_oRequest = null;
                if (iRet == 0 && !MainFrame.IsEmpty(sError))
                    AppMain.pMessage(sError, MessageBoxIcon.Error);
                else if (oContext == null && PRI_sAccKey != null)
                    BeginInvoke(new MethodInvoker(GetCashOnHand));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// A modified account shown here renames the label.
        /// </summary>
        public virtual void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                if (oMsg.iMessage == NotifyMsg.ACCOUNTMOD && oMsg.sKey == PRI_sAccKey)
                    PRI_oLblKey.Text = "Account: " + AppMain.GetFormattedAccountId(PRI_sAccKey);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (PRI_sAccKey != null)
                    AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
                if (Owner != null)
                    Owner.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            base.Dispose(bDisposing);
        }
    }
}
