using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for TradeCopier.
    /// </summary>
    public partial class TradeCopier : SavableForm, com.prideren.omne.ose.RqCb, IUpdateSettings, INotification, ISavable
	{
        void RemoveAccount()
        {
            try
            {
                if (!ValidateAccess())
                    return;
                if(PRI_oGrid.SelectedRows.Count > 1)
                {
                    RemoveAccounts();
                    return;
                }

                DataRow oRow = PRI_oGrid.CurrentRow as DataRow;
                if(oRow == null)
                {
                    AppMain.pMessage("Select an account to remove");
                    return;
                }
                if (oRow.Tag == null)
                {
                    AppMain.pMessage("Account not added");
                    return;
                }

                if(!IsLeader(oRow))
                {
                    if(AppMain.pMessage("Remove Copy To Account " + oRow.Cells["Account"].Value + "?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                        return;

                    OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                    oRequestInfo.PUB_sRequestName = "omd_remove_order_copy_follower_account";

                    OmneRequestParams oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 54013;
                    oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 54014;
                    oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 58203;
                    oReqParam.PUB_sValue = oRow.ParentGrid.ParentDataRow.Cells["Account"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 58205;
                    oReqParam.PUB_sValue = oRow.Cells["Account"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 53628;
                    oReqParam.PUB_sValue = PRI_sSystem;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, FOLLOWER, out PRI_oRequest);
                }
                else
                {
                    if (AppMain.pMessage("Remove Copy From Account " + oRow.Cells["Account"].Value + "?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                        return;

                    OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                    oRequestInfo.PUB_sRequestName = "omd_remove_order_copy_leader_account";

                    OmneRequestParams oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 54013;
                    oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 54014;
                    oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 58203;
                    oReqParam.PUB_sValue = oRow.Cells["Account"].Value as string;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    oReqParam = new OmneRequestParams();
                    oReqParam.PUB_iMnmIdKey = 53628;
                    oReqParam.PUB_sValue = PRI_sSystem;
                    oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                    AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, LEADER, out PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        
        void RemoveAccounts()
        {
            try
            {
                if (AppMain.pMessage("Remove selected accounts?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;

                foreach (DataRow oRow in PRI_oGrid.SelectedRows)
                {
                    if(oRow.Tag != null)
                    {
                        if (!IsLeader(oRow))
                        {
                            OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                            oRequestInfo.PUB_sRequestName = "omd_remove_order_copy_follower_account";

                            OmneRequestParams oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 54013;
                            oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 54014;
                            oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 58203;
                            oReqParam.PUB_sValue = oRow.ParentGrid.ParentDataRow.Cells["Account"].Value as string;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 58205;
                            oReqParam.PUB_sValue = oRow.Cells["Account"].Value as string;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 53628;
                            oReqParam.PUB_sValue = PRI_sSystem;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, FOLLOWER, out PRI_oRequest);
                        }
                        else
                        {
                            OmneRequestInfo oRequestInfo = new OmneRequestInfo();
                            oRequestInfo.PUB_sRequestName = "omd_remove_order_copy_leader_account";

                            OmneRequestParams oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 54013;
                            oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 54014;
                            oReqParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 58203;
                            oReqParam.PUB_sValue = oRow.Cells["Account"].Value as string;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            oReqParam = new OmneRequestParams();
                            oReqParam.PUB_iMnmIdKey = 53628;
                            oReqParam.PUB_sValue = PRI_sSystem;
                            oRequestInfo.PUB_oRequestParams.Add(oReqParam);

                            AppMain.PUB_oOmneConn.putINTRequest(oRequestInfo, this, LEADER, out PRI_oRequest);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuEnDisAccClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if(PRI_oMnuEnDisAcc.Text.StartsWith("Disable"))
                    EnDisCopyTrade(PRI_oGrid.CurrentRow as DataRow, false);
                else
                    EnDisCopyTrade(PRI_oGrid.CurrentRow as DataRow, true);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblEnDisAccClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oLblEnDisAcc.Text.StartsWith("Disable"))
                    EnDisCopyTrade(PRI_oGrid.CurrentRow as DataRow, false);
                else
                    EnDisCopyTrade(PRI_oGrid.CurrentRow as DataRow, true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblEnableClick(object oSender, EventArgs oArgs)
        {
            try
            {
                foreach (DataRow oRow in PRI_oGrid.SelectedRows)
                {
                    EnDisCopyTrade(oRow, true);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LblDisableClick(object oSender, EventArgs oArgs)
        {
            try
            {
                foreach (DataRow oRow in PRI_oGrid.SelectedRows)
                {
                    EnDisCopyTrade(oRow, false);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuEnAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAll(PRI_oGrid.CurrentRow as DataRow, true);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuDisAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisAll(PRI_oGrid.CurrentRow as DataRow, false);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuGdOpening(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                DataRow oRow = PRI_oGrid.CurrentRow as DataRow;
                if (oRow == null || IsLeader(oRow))
                {
                    PRI_oMnuEnDisAcc.Visible = false;
                    PRI_oMnuSep32.Visible = false;
                    return;
                }

                PRI_oMnuEnDisAcc.Visible = true;
                PRI_oMnuSep32.Visible = true;

                if (oRow.Cells["Status"].Value as string == "Enabled")
                    PRI_oMnuEnDisAcc.Text = "Disable";
                else
                    PRI_oMnuEnDisAcc.Text = "Enable";

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuCopyToClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AddCopyTo();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuCopyFromClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if(PRI_oAdd != null)
                {
                    PRI_oAdd.SetLF(null, null);
                    PRI_oAdd.Show();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void BnStopClick(object oSender, EventArgs oArgs)
        {
            try
            {
                for (int i = 0; i < PRI_oGrid.DataRows.Count; ++i)
                {
                    EnDisCopyTrade(PRI_oGrid.DataRows[i], false);
                }

                foreach (KeyValuePair<string, DataRow> oKeyVal in PRI_oTagListF)
                {
                    EnDisCopyTrade(oKeyVal.Value, false);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        bool IsAllDisabled()
        {
            try
            {
                for (int i = 0; i < PRI_oGrid.DataRows.Count; ++i)
                {
                    if (PRI_oGrid.DataRows[i].Cells["Status"].Value as string == "Enabled")
                        return false;
                }

                foreach (KeyValuePair<string, DataRow> oKeyVal in PRI_oTagListF)
                {
                    if (oKeyVal.Value.Cells["Status"].Value as string == "Enabled")
                        return false;
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        private void BnDisclaimerOkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlDisclaimer.Visible = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ChkDoNotShowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_bDoNotShowDisclaimer = PRI_oChkDoNotShow.Checked;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

	}
}
