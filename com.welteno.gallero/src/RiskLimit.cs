using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// The risk limits of one IB, FCM or clearing firm (RiskLimitIB, RiskLimitFCM, RiskLimitCF):
    /// shows the record's limits and exposures as its store holds them, follows the store's
    /// updates, and sends the limits changed as a risk setting request for the level's keys.
    /// </summary>
    public class RiskLimit : SavableForm, RqCb, INotification
    {
        /// <summary>
        /// Fields shown, with the message field the store's map fills each from; only the limits
        /// can be edited.
        /// </summary>
        private static readonly string[] PRI_sLabels = { "Buy Limit", "Sell Limit", "Max Order Qty", "Buying Power Factor",
            "Buying Power Threshold", "Buy Long Multiplier", "Sell Short Multiplier", "Total Buy Exposure", "Total Sell Exposure", "Cash On Hand" };
        private static readonly int[] PRI_iFields = { MnmIds.MNM_BUY_LIMIT, MnmIds.MNM_SELL_LIMIT, MnmIds.MNM_MAX_LIMIT_QUAN, MnmIds.MNM_BUYING_POWER_FACTOR,
            MnmIds.MNM_BUYING_POWER_THRESHOLD, MnmIds.MNM_BUY_LONG_MULTIPLIER, MnmIds.MNM_SELL_SHORT_MULTIPLIER, MnmIds.MNM_TOTAL_BUY_EXPOSURE, MnmIds.MNM_TOTAL_SELL_EXPOSURE, MnmIds.MNM_CASH_ON_HAND };
        private const int EDITABLE = 7;

        private readonly string PRI_sKey;
        private readonly string PRI_sLevel;
        private readonly int[,] PRI_iFieldMap;
        private readonly Func<string, BaseRecord> PRI_oGetRecord;
        private readonly Action<INotification, bool> PRI_oNotifyList;
        private readonly int[] PRI_iKeyFields;
        private readonly TextBox[] PRI_oTxtValues = new TextBox[PRI_sLabels.Length];
        private string[] PRI_sKeyValues;
        private Label PRI_oLblKey;
        private Button PRI_oBnSet;
        private Button PRI_oBnClose;
        private OMRequest PRI_oRequest;

        /// <summary>
        /// oGetRecord finds the record by key; oNotifyList joins (true) or leaves the store's
        /// notify list; iKeyFields are the message fields the level's keys go under, whose values
        /// GetKeyValues gives.
        /// </summary>
        protected RiskLimit(string sKey, bool bAttached, string sLevel, int[,] iFieldMap, Func<string, BaseRecord> oGetRecord,
            Action<INotification, bool> oNotifyList, int[] iKeyFields)
        {
            try
            {
                PRI_sKey = sKey;
                PRI_sLevel = sLevel;
                PRI_iFieldMap = iFieldMap;
                PRI_oGetRecord = oGetRecord;
                PRI_oNotifyList = oNotifyList;
                PRI_iKeyFields = iKeyFields;
                InitControls();
                PRI_oNotifyList(this, true);
                ShowRecord();
                Text = GetWindowName() + " - " + PRI_sKeyValues[PRI_sKeyValues.Length - 1];
                AttachOrDetach(bAttached);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public override string GetWindowName()
        {
            return PRI_sLevel + " Risk Limits";
        }

        /// <summary>
        /// The values of the level's key fields, in the order of iKeyFields, read from oRec.
        /// </summary>
        protected virtual string[] GetKeyValues(BaseRecord oRec)
        {
            return new string[0];
        }

        /// <summary>
        /// The fields fill the space between the window's toolbar and status bar.
        /// </summary>
        private void InitControls()
        {
            Panel oPnl = new Panel();
            oPnl.Dock = DockStyle.Fill;
            Controls.Add(oPnl);
            oPnl.BringToFront();
            // Only FCM users (type "1") set limits; the IB dashboard offers the others a view.
            bool bReadOnly = AppMain.PUB_oLoginDetails.sUserType != "1";
            int iTop = 8;
            PRI_oLblKey = new Label();
            PRI_oLblKey.SetBounds(8, iTop, 300, 18);
            oPnl.Controls.Add(PRI_oLblKey);
            for (int i = 0; i < PRI_sLabels.Length; i++)
            {
                iTop += 26;
                Label oLbl = new Label();
                oLbl.Text = PRI_sLabels[i];
                oLbl.SetBounds(8, iTop + 3, 150, 18);
                oPnl.Controls.Add(oLbl);
                PRI_oTxtValues[i] = new TextBox();
                PRI_oTxtValues[i].SetBounds(160, iTop, 140, 20);
                PRI_oTxtValues[i].ReadOnly = i >= EDITABLE || bReadOnly;
                oPnl.Controls.Add(PRI_oTxtValues[i]);
            }
            iTop += 32;
            PRI_oBnSet = new Button();
            PRI_oBnSet.Text = "Set";
            PRI_oBnSet.SetBounds(144, iTop, 75, 23);
            PRI_oBnSet.Visible = !bReadOnly;
            PRI_oBnSet.Click += new EventHandler(BnSetClick);
            oPnl.Controls.Add(PRI_oBnSet);
            PRI_oBnClose = new Button();
            PRI_oBnClose.Text = "Close";
            PRI_oBnClose.SetBounds(225, iTop, 75, 23);
            PRI_oBnClose.Click += delegate { Close(); };
            oPnl.Controls.Add(PRI_oBnClose);
            ClientSize = new Size(310, ClientSize.Height - oPnl.Height + iTop + 31);
            AcceptButton = PRI_oBnSet;
        }

        private int GetSlot(int iField)
        {
            for (int i = 0; i < PRI_iFieldMap.GetLength(0); i++)
                if (PRI_iFieldMap[i, 1] == iField)
                    return PRI_iFieldMap[i, 0];
            return -1;
        }

        /// <summary>
        /// Fills the boxes from the record; a record not yet in the store leaves them empty. A limit
        /// typed and not yet sent is kept.
        /// </summary>
        private void ShowRecord()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ShowRecord));
                return;
            }
            BaseRecord oRec = PRI_oGetRecord(PRI_sKey);
            PRI_sKeyValues = oRec == null ? new string[] { PRI_sKey } : GetKeyValues(oRec);
            PRI_oLblKey.Text = PRI_sLevel + ": " + PRI_sKeyValues[PRI_sKeyValues.Length - 1];
            PRI_oBnSet.Enabled = oRec != null;
            for (int i = 0; i < PRI_iFields.Length; i++)
            {
                if (PRI_oTxtValues[i].Modified)
                    continue;
                int iSlot = GetSlot(PRI_iFields[i]);
                PRI_oTxtValues[i].Text = (oRec == null || iSlot < 0) ? string.Empty : oRec.Get(iSlot);
            }
        }

        /// <summary>
        /// Sends the level's keys and every limit whose box is not empty; a value that is not a
        /// number stops the request with a message.
        /// </summary>
        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.CLNT_SET_ACC_RMS_SETTING;
                OmneRequestParams oParam;
                for (int i = 0; i < PRI_iKeyFields.Length && i < PRI_sKeyValues.Length; i++)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = PRI_iKeyFields[i];
                    oParam.PUB_sValue = PRI_sKeyValues[i];
                    oInfo.PUB_oRequestParams.Add(oParam);
                }
                double dValue;
                for (int i = 0; i < EDITABLE; i++)
                {
                    string sValue = PRI_oTxtValues[i].Text.Trim();
                    if (sValue.Length == 0)
                        continue;
                    if (!double.TryParse(sValue, out dValue))
                    {
                        AppMain.pMessage("Please enter a number for " + PRI_sLabels[i] + ".", MessageBoxIcon.Error);
                        PRI_oTxtValues[i].Focus();
                        return;
                    }
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = PRI_iFields[i];
                    oParam.PUB_sValue = sValue;
                    oInfo.PUB_oRequestParams.Add(oParam);
                }
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out PRI_oRequest);
                for (int i = 0; i < EDITABLE; i++)
                    PRI_oTxtValues[i].Modified = false;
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
                string sError;
                int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);
                if (iRet == 1)
                    return;
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                PRI_oRequest = null;
                if (iRet == 0 && !MainFrame.IsEmpty(sError))
                    AppMain.pMessage(sError, MessageBoxIcon.Error);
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

        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                if (oMsg.sKey == PRI_sKey)
                    ShowRecord();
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
                PRI_oNotifyList(this, false);
                if (PRI_oRequest != null)
                    AppMain.PUB_oOmneConn.removeINTRequest(PRI_oRequest);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            base.Dispose(bDisposing);
        }
    }
}
