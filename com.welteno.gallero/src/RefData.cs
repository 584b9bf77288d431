using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Reference data of one contract: every field of the MRV_REFDATA reply for the token, by
    /// field id. Authored is set once the PEntry prompt for it has been passed.
    /// </summary>
    public class RefData : Phoenix, RqCb
    {
        public static bool Authored;

        private string PRI_sToken;
        private OMRequest PRI_oRequest;
        private TextBox PRI_oTxtSymbol;
        private ListView PRI_oLv;

        public RefData(string sToken)
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                PRI_sToken = sToken;
                string[] sParts = AppMain.getTextFromToken(sToken);
                if (sParts != null && sParts.Length > 1)
                    PRI_oTxtSymbol.Text = sParts[1] + AppMain.PUB_oGlobalOptions.SymbolSeparator + sParts[0];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Request()
        {
            try
            {
                string sText = PRI_oTxtSymbol.Text.Trim().ToUpper();
                int iSep = sText.LastIndexOf(AppMain.PUB_oGlobalOptions.SymbolSeparator);
                if (iSep <= 0 || iSep == sText.Length - 1)
                    return;

                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }
                PRI_oLv.Items.Clear();
                PRI_sToken = AppMain.generateToken(sText.Substring(iSep + 1), sText.Substring(0, iSep));

                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = ClientRequests.MRV_REFDATA;
                OmneRequestParams oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = MnmIds.MNM_SYMBOL;
                oRp.PUB_sValue = sText.Substring(0, iSep);
                oRi.PUB_oRequestParams.Add(oRp);
                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = MnmIds.MNM_EXCHANGE;
                oRp.PUB_sValue = sText.Substring(iSep + 1);
                oRi.PUB_oRequestParams.Add(oRp);
                AppMain.PUB_oOmneConn.putBRDRequest(oRi, this, null, out PRI_oRequest);
                Text = "Reference Data - " + sText;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int iStatus = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                if (iStatus == 1 && oMnm.OMgetFieldCount(MnmIds.MNM_SYMBOL) > 0)
                {
                    BeginInvoke(new Action<OMNM>(ShowFields), oMnm);
                    return;
                }
                AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                if (iStatus == 0)
                    BeginInvoke(new Action<string>(s => AppMain.pMessage(s, MessageBoxIcon.Error)), sMsg);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ShowFields(OMNM oMnm)
        {
            try
            {
                PRI_oLv.BeginUpdate();
                ArrayList oIds = new ArrayList(oMnm.OMgetFieldList());
                oIds.Sort();
                foreach (object oId in oIds)
                {
                    int iField = Convert.ToInt32(oId);
                    for (int i = 0, j = oMnm.OMgetFieldCount(iField); i < j; i++)
                    {
                        PRI_oLv.Items.Add(new ListViewItem(new string[] { iField.ToString(), oMnm.OMgetDataString(iField, i) }));
                    }
                }
                PRI_oLv.EndUpdate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            if (PRI_oTxtSymbol.Text.Length > 0)
                Request();
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            PRI_oTxtSymbol = new TextBox();
            PRI_oLv = new ListView();
            SuspendLayout();

            PRI_oTxtSymbol.Dock = DockStyle.Top;
            PRI_oTxtSymbol.KeyDown += (oSender, oArgs) => { if (oArgs.KeyCode == Keys.Enter) { oArgs.SuppressKeyPress = true; Request(); } };

            PRI_oLv.Columns.Add("Field", 80);
            PRI_oLv.Columns.Add("Value", 260);
            PRI_oLv.Dock = DockStyle.Fill;
            PRI_oLv.FullRowSelect = true;
            PRI_oLv.View = View.Details;

            ClientSize = new Size(360, 420);
            Controls.Add(PRI_oLv);
            Controls.Add(PRI_oTxtSymbol);
            Name = "RefData";
            Text = "Reference Data";
            Load += FrmLoad;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
