using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// The SMAC product settings of the FCM, of one IB or of one account (as NoTradeSymbols does
    /// for no-trade symbols): lists the products of the level's SMAC store, follows its updates
    /// and, for users who may edit the level, sends the rows changed or added.
    /// </summary>
    public class SMACProducts : SavableForm, RqCb, INotification
    {
        private static readonly string[] PRI_sSettings = { "Default Commission", "Margin %", "Option Margin %", "Spread Margin %",
            "Overnight Margin %", "Overnight Option Margin %", "Overnight Spread Margin %", "Product Expiry Limit",
            "Back Month Expiry Limit", "First Notice Expiry Limit" };
        private const int FIRST_SETTING = 3;

        private SMACLevel PRI_oLevel;
        private string PRI_sIBId;
        private string PRI_sAccKey;
        private bool PRI_bReadOnly;
        private SMACProductStore PRI_oStore;
        private DataGridView PRI_oGrid;
        private Button PRI_oBnSet;
        private readonly Dictionary<string, DataGridViewRow> PRI_oRows = new Dictionary<string, DataGridViewRow>();
        private readonly HashSet<DataGridViewRow> PRI_oChanged = new HashSet<DataGridViewRow>();
        private bool PRI_bFilling;

        /// <summary>
        /// The account key takes precedence over the IB id; with neither the window is at FCM
        /// level.
        /// </summary>
        public SMACProducts(string sIBId, string sAccKey, bool bAttached)
        {
            try
            {
                PRI_sIBId = sIBId;
                PRI_sAccKey = sAccKey;
                if (!string.IsNullOrEmpty(sAccKey))
                {
                    PRI_oLevel = SMACLevel.Account;
                    PRI_oStore = AppMain.PUB_oSMACProductStoreAcc;
                }
                else if (!string.IsNullOrEmpty(sIBId))
                {
                    PRI_oLevel = SMACLevel.IB;
                    PRI_oStore = AppMain.PUB_oSMACProductStoreIB;
                }
                else
                {
                    PRI_oLevel = SMACLevel.FCM;
                    PRI_oStore = AppMain.PUB_oSMACProductStoreFCM;
                }
                PRI_bReadOnly = IsReadOnly(PRI_oLevel);
                InitControls();
                Text = GetWindowName() + " - " + GetDisplayKey();
                PRI_oStore.AddToNotifyList(this);
                foreach (string sKey in PRI_oStore.GetKeys())
                    ShowRecord(sKey);
                AttachOrDetach(bAttached);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public override string GetWindowName()
        {
            return GetWindowName(PRI_oLevel, true);
        }

        /// <summary>
        /// "View" or "Edit" by the user's rights at the level; with bDetailed the level is named.
        /// </summary>
        public static string GetWindowName(SMACLevel oLevel, bool bDetailed = true)
        {
            try
            {
                string sLevel = string.Empty;
                if (bDetailed)
                    sLevel = oLevel == SMACLevel.FCM ? "FCM " : (oLevel == SMACLevel.IB ? "IB " : "Account ");
                return (IsReadOnly(oLevel) ? "View " : "Edit ") + sLevel + "SMAC Products";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            return "SMAC Products";
        }

        /// <summary>
        /// User type "1" edits every level and "2" the account level; others only view.
        /// </summary>
        public static bool IsReadOnly(SMACLevel oLevel)
        {
            switch (AppMain.PUB_oLoginDetails.sUserType)
            {
                case "1":
                    return false;
                case "2":
                    return oLevel != SMACLevel.Account;
                default:
                    return true;
            }
        }

        private string GetDisplayKey()
        {
            switch (PRI_oLevel)
            {
                case SMACLevel.IB:
                    return PRI_sIBId;
                case SMACLevel.Account:
                    return MainFrame.getAccountField(PRI_sAccKey, 24);
                default:
                    return AppMain.PUB_oLoginDetails.sFCMID;
            }
        }

        /// <summary>
        /// The start of the store keys of this level (the stores key a record by level key and
        /// product token).
        /// </summary>
        private string GetLevelKey()
        {
            switch (PRI_oLevel)
            {
                case SMACLevel.IB:
                    return AppMain.PUB_oLoginDetails.sFCMID + PRI_sIBId;
                case SMACLevel.Account:
                    return PRI_sAccKey;
                default:
                    return AppMain.PUB_oLoginDetails.sFCMID;
            }
        }

        private void InitControls()
        {
            SuspendLayout();
            PRI_oGrid = new DataGridView();
            PRI_oGrid.Dock = DockStyle.Fill;
            PRI_oGrid.AllowUserToAddRows = !PRI_bReadOnly;
            PRI_oGrid.AllowUserToDeleteRows = false;
            PRI_oGrid.ReadOnly = PRI_bReadOnly;
            PRI_oGrid.RowHeadersVisible = false;
            PRI_oGrid.Columns.Add("Product", "Product");
            PRI_oGrid.Columns.Add("Exchange", "Exchange");
            PRI_oGrid.Columns.Add("Status", "Status");
            foreach (string sName in PRI_sSettings)
                PRI_oGrid.Columns.Add(sName, sName);
            PRI_oGrid.CellValueChanged += new DataGridViewCellEventHandler(GridCellValueChanged);
            PRI_oGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(GridCellBeginEdit);
            Controls.Add(PRI_oGrid);
            PRI_oGrid.BringToFront();
            PRI_oBnSet = new Button();
            PRI_oBnSet.Text = "Set";
            PRI_oBnSet.Dock = DockStyle.Bottom;
            PRI_oBnSet.Visible = !PRI_bReadOnly;
            PRI_oBnSet.Click += new EventHandler(BnSetClick);
            Controls.Add(PRI_oBnSet);
            ClientSize = new Size(900, 300);
            ResumeLayout(false);
        }

        /// <summary>
        /// The product and exchange of a row already sent stay as they are.
        /// </summary>
        private void GridCellBeginEdit(object oSender, DataGridViewCellCancelEventArgs oArgs)
        {
            if (oArgs.ColumnIndex < 2 && PRI_oGrid.Rows[oArgs.RowIndex].Tag != null)
                oArgs.Cancel = true;
        }

        private void GridCellValueChanged(object oSender, DataGridViewCellEventArgs oArgs)
        {
            if (oArgs.RowIndex >= 0 && !PRI_bFilling)
                PRI_oChanged.Add(PRI_oGrid.Rows[oArgs.RowIndex]);
        }

        /// <summary>
        /// Adds or refreshes the row of one store record when it belongs to this level; a row
        /// changed and not yet sent is kept as the user left it.
        /// </summary>
        private void ShowRecord(string sKey)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowRecord), sKey);
                return;
            }
            SMACProductRecord oRec;
            if (sKey == null || !sKey.StartsWith(GetLevelKey()) || !PRI_oStore.Contains(sKey, out oRec))
                return;
            DataGridViewRow oRow;
            if (!PRI_oRows.TryGetValue(sKey, out oRow))
            {
                oRow = FindAddedRow(oRec.Get(SMACProductDataPos.PRODUCT_CODE), oRec.Get(SMACProductDataPos.EXCHANGE));
                if (oRow == null)
                    oRow = PRI_oGrid.Rows[PRI_oGrid.Rows.Add()];
                PRI_oChanged.Remove(oRow);
                oRow.Tag = sKey;
                PRI_oRows.Add(sKey, oRow);
            }
            else if (PRI_oChanged.Contains(oRow))
                return;
            PRI_bFilling = true;
            oRow.Cells[0].Value = oRec.Get(SMACProductDataPos.PRODUCT_CODE);
            oRow.Cells[1].Value = oRec.Get(SMACProductDataPos.EXCHANGE);
            oRow.Cells[2].Value = oRec.Get(SMACProductDataPos.STATUS);
            for (int i = 0; i < PRI_sSettings.Length; i++)
                oRow.Cells[FIRST_SETTING + i].Value = oRec.Get(SMACProductDataPos.DEFAULT_COMMISSION + i);
            PRI_bFilling = false;
        }

        /// <summary>
        /// The row the user added for a product, which the store now holds.
        /// </summary>
        private DataGridViewRow FindAddedRow(string sProduct, string sExchange)
        {
            foreach (DataGridViewRow oRow in PRI_oGrid.Rows)
            {
                if (oRow.Tag == null && !oRow.IsNewRow && sProduct == oRow.Cells[0].Value as string && sExchange == oRow.Cells[1].Value as string)
                    return oRow;
            }
            return null;
        }

        /// <summary>
        /// The message field a record slot is filled from.
        /// </summary>
        private static int GetField(int iSlot)
        {
            int[,] iMap = SMACProductStore.PUB_iFieldMapBRD;
            for (int i = 0; i < iMap.GetLength(0); i++)
                if (iMap[i, 0] == iSlot)
                    return iMap[i, 1];
            return -1;
        }

        /// <summary>
        /// One set request for each row changed or added, with the level's keys, the product and
        /// exchange, and every setting the row holds.
        /// </summary>
        private void BnSetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oGrid.EndEdit();
                foreach (DataGridViewRow oRow in PRI_oChanged)
                {
                    if (oRow.IsNewRow || MainFrame.IsEmpty(oRow.Cells[0].Value) || MainFrame.IsEmpty(oRow.Cells[1].Value))
                        continue;
                    OmneRequestInfo oInfo = new OmneRequestInfo();
                    AddParam(oInfo, MnmIds.MNM_FCM_ID, AppMain.PUB_oLoginDetails.sFCMID);
                    switch (PRI_oLevel)
                    {
                        case SMACLevel.Account:
                            oInfo.PUB_sRequestName = ClientRequests.SET_SMAC_ACC;
                            AddParam(oInfo, MnmIds.MNM_IB_ID, MainFrame.getAccountField(PRI_sAccKey, 6));
                            AddParam(oInfo, MnmIds.MNM_ACCOUNT_ID, MainFrame.getAccountField(PRI_sAccKey, 24));
                            break;
                        case SMACLevel.IB:
                            oInfo.PUB_sRequestName = ClientRequests.SET_SMAC_IB;
                            AddParam(oInfo, MnmIds.MNM_IB_ID, PRI_sIBId);
                            break;
                        default:
                            oInfo.PUB_sRequestName = ClientRequests.SET_SMAC_FCM;
                            break;
                    }
                    AddParam(oInfo, MnmIds.MNM_PRODUCT_CODE, oRow.Cells[0].Value.ToString());
                    AddParam(oInfo, MnmIds.MNM_EXCHANGE, oRow.Cells[1].Value.ToString());
                    for (int i = 2; i < oRow.Cells.Count; i++)
                    {
                        int iField = GetField(i == 2 ? SMACProductDataPos.STATUS : SMACProductDataPos.DEFAULT_COMMISSION + i - FIRST_SETTING);
                        if (iField > 0 && !MainFrame.IsEmpty(oRow.Cells[i].Value))
                            AddParam(oInfo, iField, oRow.Cells[i].Value.ToString());
                    }
                    AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null);
                }
                PRI_oChanged.Clear();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static void AddParam(OmneRequestInfo oInfo, int iField, string sValue)
        {
            OmneRequestParams oParam = new OmneRequestParams();
            oParam.PUB_iMnmIdKey = iField;
            oParam.PUB_sValue = sValue;
            oInfo.PUB_oRequestParams.Add(oParam);
        }

        /// <summary>
        /// The settings come back on the SMAC watches; a refusal is shown.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sError;
                int iRet = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);
                if (iRet == 1)
                    return;
                AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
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
                ShowRecord(oMsg.sKey);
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
                if (PRI_oStore != null)
                    PRI_oStore.RemoveFromNotifyList(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            base.Dispose(bDisposing);
        }
    }
}
