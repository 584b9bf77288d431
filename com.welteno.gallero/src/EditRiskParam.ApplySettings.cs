/*
 * Turns the edits in the risk parameter grids into requests and sends them on the shared
 * connection, and loads an account's data into the form. ApplySettings is the entry point for
 * saving: it refuses while error tags exist, then sends account-level, auto-liquidate and
 * product-level requests chosen by the selected tab, and finally resets the row tags. Each request
 * carries the same identity keys: the login's FCM ID, PRI_sIBID, the account id from PRI_sAccKey
 * and the login's user type. ProcessAccount loads the criteria controls, status, account level and
 * product level for the account. ApplyPrevilegebyAlgorithm sets PRI_oAlgorithm from the account
 * record before the privilege methods run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing.Printing;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Data;
using Xceed.Utils.Collections;

using com.prideren.omne.ose;

using com.prideren.omne;
using System.Threading;
using System.ComponentModel;

namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable 
	{
        /// <summary>
        /// Sends the account-level auto-liquidate settings from the first header row of the account
        /// grid as one CLNT_SET_AUTO_LIQ request. The Trader tab path of ApplySettings calls it.
        /// Every step sits in one try block, so an exception before putINTRequest, such as a failed
        /// cell lookup, is logged and no request goes out.
        /// </summary>
        private void SetAccountLevelAutoLiq()
        {
            try
            {
                // Three guards each end the method with no request: no header rows, a first header
                // row that is not a CellRow, or a row that IsModified(row, true) does not report
                // as changed.
                if (this.PRI_oGdAccount.HeaderRows.Count == 0)
                {
                    return;
                }

                CellRow oCellRow = this.PRI_oGdAccount.HeaderRows[0] as CellRow;

                if (oCellRow == null)
                {
                    return;
                }

                if (!IsModified(oCellRow, true))
                {
                    return;
                }

                // Each cell value is paired with a numeric key in its own OmneRequestParams, and
                // the pairs are added to the request in order.
                OmneRequestInfo oOmneRequestInfo = new OmneRequestInfo();

                oOmneRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_AUTO_LIQ;

                OmneRequestParams oOmneRequestParams;

                Cell oCell;

                // Cells are looked up by column caption, so these strings must match the grid's
                // column captions exactly.
                oCell = oCellRow.Cells["Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53530;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Criteria"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53531;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Threshold"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53532;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Max Min Account Balance"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53533;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Ignore Open P&L When Trailing"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53535;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"];

                // GetSSM converts the time cell, and a null result drops the time key from the
                // request while the other keys are still sent.
                string sSSM = GetSSM(oCell, false);

                if (sSSM != null)
                {
                    oOmneRequestParams = new OmneRequestParams();
                    oOmneRequestParams.PUB_iMnmIdKey = 31042;
                    oOmneRequestParams.PUB_sValue = sSSM;
                    oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);
                }

                oCell = oCellRow.Cells["Liquidate Only On Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53534;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Lock On Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53573;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                // These four identity keys end every request in this file; the values come from
                // the login details, PRI_sIBID and the account id resolved from PRI_sAccKey.
                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54013;
                oOmneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54014;
                oOmneRequestParams.PUB_sValue = PRI_sIBID;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54008;
                oOmneRequestParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54036;
                oOmneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                string rqid = "gui_set_account_ssm";

                // The form itself is passed as the RqCb callback, and the out parameter stores the
                // handle in PRI_oRequest, replacing any handle stored earlier.
                AppMain.PUB_oOmneConn.putINTRequest(oOmneRequestInfo, this, rqid, out this.PRI_oRequest);
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Builds the same request as SetAccountLevelAutoLiq from the same account grid cells, with
        /// the same guards and the same catch-and-log handling. It is used by ApplySettings when
        /// the IB Admin tab is selected.
        /// </summary>
        private void SetAccountLevelAutoLiqForIB()
        {
            try
            {
                if (this.PRI_oGdAccount.HeaderRows.Count == 0)
                {
                    return;
                }

                CellRow oCellRow = this.PRI_oGdAccount.HeaderRows[0] as CellRow;

                if (oCellRow == null)
                {
                    return;
                }

                if (!IsModified(oCellRow, true))
                {
                    return;
                }

                OmneRequestInfo oOmneRequestInfo = new OmneRequestInfo();

                // Only the request name and the keys of the auto-liquidate fields differ from the
                // Trader version; the four identity keys and the request id are the same.
                oOmneRequestInfo.PUB_sRequestName = ClientRequests.CLNT_SET_AUTO_LIQ_IB;

                OmneRequestParams oOmneRequestParams;

                Cell oCell;

                oCell = oCellRow.Cells["Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53540;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Criteria"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53541;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Threshold"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53542;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Max Min Account Balance"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53543;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Ignore Open P&L When Trailing"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53552;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"];

                // As in the Trader version, a null time result from GetSSM leaves the time key
                // out. Here it uses key 53544, which SetProductLevelAutoLiqIB also uses for its
                // time.
                string sSSM = GetSSM(oCell, false);

                if (sSSM != null)
                {
                    oOmneRequestParams = new OmneRequestParams();
                    oOmneRequestParams.PUB_iMnmIdKey = 53544;
                    oOmneRequestParams.PUB_sValue = sSSM;
                    oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);
                }

                oCell = oCellRow.Cells["Liquidate Only On Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53551;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oCell = oCellRow.Cells["Lock On Auto Liquidate"];

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 53572;
                oOmneRequestParams.PUB_sValue = GetValueOrEmpty(oCell.Value, true);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54013;
                oOmneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54014;
                oOmneRequestParams.PUB_sValue = PRI_sIBID;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54008;
                oOmneRequestParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                oOmneRequestParams = new OmneRequestParams();
                oOmneRequestParams.PUB_iMnmIdKey = 54036;
                oOmneRequestParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                oOmneRequestInfo.PUB_oRequestParams.Add(oOmneRequestParams);

                string rqid = "gui_set_account_ssm";

                // The request id and callback are the same as in the Trader version, so the reply
                // arrives at this form.
                AppMain.PUB_oOmneConn.putINTRequest(oOmneRequestInfo, this, rqid, out this.PRI_oRequest);
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Reads a numeric cell as text for a request and always returns a value, falling back to
        /// "0". Example: an editable cell holding "" whose editor is a Numeric with DefaultValue
        /// "5" returns "5", and a read-only cell returns "0" whatever it holds.
        /// </summary>
        private string GetData(Cell oCell)
        {
            try
            {
                // A read-only cell's content is never sent; the method returns "0" without reading
                // Value.
                if (oCell.ReadOnly)
                {
                    return "0";
                }
                else
                {
                    // The as cast turns a value that is not a string into null, which then goes to
                    // the editor fallback below.
                    string sData = oCell.Value as string;

                    if (!MainFrame.IsEmpty(sData))
                    {
                        return sData;
                    }
                    else
                    {
                        // When the text is empty, the editor's default stands in. Any other editor
                        // type gives "0".
                        Numeric txt_numeric = oCell.CellEditor.Control as Numeric;

                        if (txt_numeric != null)
                        {
                            return txt_numeric.DefaultValue;
                        }
                        else
                        {
                            return "0";
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                // Any exception is logged and also yields "0", so callers never receive null from
                // this method.
                AppMain.PUB_oCommonFuns.addToLog(excep);
                return "0";
            }
        }

        /// <summary>
        /// The same read as GetData, except that read-only, empty and failed reads return
        /// string.Empty rather than a fallback number. Callers can then test for empty and send a
        /// different key. It is static and touches no form state.
        /// </summary>
        private static string GetDataElseEmpty(Cell oCell)
        {
            try
            {
                if (oCell.ReadOnly)
                {
                    return string.Empty;
                }
                else
                {
                    string sData = oCell.Value as string;

                    if (!MainFrame.IsEmpty(sData))
                    {
                        return sData;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends one CLNT_SET_PDT_RMS_SETTING request for each changed row of the product grid. The
        /// Trader tab is handed to SetProductLevelUser, and the IB Admin tab sends nothing. Any
        /// other tab builds the full request, and the FCM Admin tab adds extra keys.
        /// </summary>
        private void SetProductLevel()
        {
            try
            {
                if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
                {
                    // The return after delegating keeps the full product request from also being
                    // built for the Trader tab.
                    SetProductLevelUser();
                    return;
                }
                else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                {
                    return;
                }
                
                string sRqId;
                CellRow oCellRow;
                Cell oCell;

                AccountRecord oAccRec;

                // An account missing from the account store stops the method. The record is needed
                // below to convert volumes.
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                OmneRequestInfo orInfo;
                OmneRequestParams orParams;

                string val;

                for (int i = 0; i < this.PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oCellRow = (CellRow)this.PRI_oGdProduct.HeaderRows[i];

                    oCell = oCellRow.Cells[0];

                    // Rows whose first cell is empty are skipped, so blank rows at the end of the
                    // grid produce no request.
                    if (MainFrame.IsEmpty(oCell.Value))
                    {
                        continue;
                    }

                    // A row is sent if IsModified reports a change for either flag value, so one
                    // changed row produces exactly one request.
                    if (IsModified(oCellRow, false) || IsModified(oCellRow, true))
                    {
                        orInfo = new OmneRequestInfo();
                        orInfo.PUB_sRequestName = ClientRequests.CLNT_SET_PDT_RMS_SETTING;

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54013;
                        orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54014;
                        orParams.PUB_sValue = PRI_sIBID;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54008;
                        orParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54036;
                        orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 749;
                        orParams.PUB_sValue = (string)oCellRow.Cells["Product"].Value;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // Buy Limit, Sell Limit and Max Order Qty go through
                        // AccountsStore.GetAPIVolume with the account record, while Loss Limit and
                        // Commission Fill Rate are sent as GetData returns them.
                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54009;
                        orParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccRec, GetData(oCellRow.Cells["Buy Limit"]));
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54035;
                        orParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccRec, GetData(oCellRow.Cells["Sell Limit"]));
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54019;
                        orParams.PUB_sValue = GetData(oCellRow.Cells["Loss Limit"]);
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 10105;
                        orParams.PUB_sValue = AccountsStore.GetAPIVolume(oAccRec, GetData(oCellRow.Cells["Max Order Qty"]));
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 56969;
                        orParams.PUB_sValue = GetData(oCellRow.Cells["Commission Fill Rate"]);
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // The margin percentage is read with GetDataElseEmpty so an empty cell can
                        // be detected. Example: an empty Buy Margin Percentage adds key 57003 with
                        // GetData of Buy Long Margin Rate, and key 53190 is then still added with
                        // the empty string. A filled percentage such as "25" sends only 53190 with
                        // "25".
                        val = GetDataElseEmpty(oCellRow.Cells["Buy Margin Percentage"]);

                        if (MainFrame.IsEmpty(val))
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 57003;
                            orParams.PUB_sValue = GetData(oCellRow.Cells["Buy Long Margin Rate"]);
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 53190;
                        orParams.PUB_sValue = val;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // The sell side follows the same rule with Sell Margin Percentage, Sell
                        // Short Margin Rate, key 57004 and key 53191.
                        val = GetDataElseEmpty(oCellRow.Cells["Sell Margin Percentage"]);

                        if (MainFrame.IsEmpty(val))
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 57004;
                            orParams.PUB_sValue = GetData(oCellRow.Cells["Sell Short Margin Rate"]);
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 53191;
                        orParams.PUB_sValue = val;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // Each No Trading time is added only when GetSSM returns non-null, so an
                        // unset From does not stop a set To from being sent.
                        val = GetSSM(oCellRow.Cells["No Trading From (HH:mm:ss)"], true);

                        if (val != null)
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 31043;
                            orParams.PUB_sValue = val;
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        val = GetSSM(oCellRow.Cells["No Trading To (HH:mm:ss)"], true);

                        if (val != null)
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 31044;
                            orParams.PUB_sValue = val;
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        // Only the FCM Admin tab adds the product auto-liquidate time and the
                        // total exposure. The exposure is sent only while its cell is editable,
                        // and it may be sent as an empty string.
                        if (PRI_oTbParams.SelectedTab == PRI_oTbpFCMAdmin)
                        {
                            val = GetSSM(oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"], false);

                            if (val != null)
                            {
                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 31041;
                                orParams.PUB_sValue = val;
                                orInfo.PUB_oRequestParams.Add(orParams);
                            }
                            if (!oCellRow.Cells["Total Product Exposure"].ReadOnly)
                            {
                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 57186;
                                orParams.PUB_sValue = GetDataElseEmpty(oCellRow.Cells["Total Product Exposure"]);
                                orInfo.PUB_oRequestParams.Add(orParams);
                            }
                        }

                        sRqId = "gui_set_rms_products_all";
                        // With PRI_bSingleAccount true, the reply goes to SilentRRStub.PRI_oRqcb
                        // rather than to this form. Every request in the loop reuses PRI_oRequest,
                        // which ends up holding the last one sent.
                        AppMain.PUB_oOmneConn.putINTRequest(orInfo, (PRI_bSingleAccount == true ? SilentRRStub.PRI_oRqcb : (RqCb)this), sRqId, out this.PRI_oRequest);
                    }
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// The Trader tab version of SetProductLevel. It uses the same row skipping and change
        /// test, but sends CLNT_SET_PDT_RMS_SETTING_USER with the identity keys, the product, two
        /// fixed flags and the user-level No Trading times.
        /// </summary>
        private void SetProductLevelUser()
        {
            try
            {
                string sRqId;
                CellRow oCellRow;
                Cell oCell;

                AccountRecord oAccRec;

                // The account record is fetched only as a guard here; an unknown account sends
                // nothing.
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                OmneRequestInfo orInfo;
                OmneRequestParams orParams;

                string val;

                for (int i = 0; i < this.PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oCellRow = (CellRow)this.PRI_oGdProduct.HeaderRows[i];

                    oCell = oCellRow.Cells[0];

                    if (MainFrame.IsEmpty(oCell.Value))
                    {
                        continue;
                    }

                    if (IsModified(oCellRow, false) || IsModified(oCellRow, true))
                    {
                        orInfo = new OmneRequestInfo();
                        orInfo.PUB_sRequestName = ClientRequests.CLNT_SET_PDT_RMS_SETTING_USER;

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54013;
                        orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54014;
                        orParams.PUB_sValue = PRI_sIBID;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54008;
                        orParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 54036;
                        orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 749;
                        orParams.PUB_sValue = (string)oCellRow.Cells["Product"].Value;
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // Keys 53520 and 53529 are set to the fixed text "enabled" on every user
                        // request rather than read from the row.
                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 53520;
                        orParams.PUB_sValue = "enabled";
                        orInfo.PUB_oRequestParams.Add(orParams);

                        orParams = new OmneRequestParams();
                        orParams.PUB_iMnmIdKey = 53529;
                        orParams.PUB_sValue = "enabled";
                        orInfo.PUB_oRequestParams.Add(orParams);

                        // The user-level time keys 31045 and 31046 are distinct from the 31043 and
                        // 31044 used by SetProductLevel, and each is added only when GetSSM
                        // returns non-null.
                        val = GetSSM(oCellRow.Cells["No Trading From (HH:mm:ss)"], true);

                        if (val != null)
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 31045;
                            orParams.PUB_sValue = val;
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        val = GetSSM(oCellRow.Cells["No Trading To (HH:mm:ss)"], true);

                        if (val != null)
                        {
                            orParams = new OmneRequestParams();
                            orParams.PUB_iMnmIdKey = 31046;
                            orParams.PUB_sValue = val;
                            orInfo.PUB_oRequestParams.Add(orParams);
                        }

                        sRqId = "gui_set_rms_products_all";
                        // The callback choice by PRI_bSingleAccount matches SetProductLevel.
                        AppMain.PUB_oOmneConn.putINTRequest(orInfo, (PRI_bSingleAccount == true ? SilentRRStub.PRI_oRqcb : (RqCb)this), sRqId, out this.PRI_oRequest);
                    }
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Sends a product-level auto-liquidate time for each product row, one
        /// CLNT_SET_AUTO_LIQ_PRODUCT request per qualifying row. ApplySettings calls it only when
        /// PRI_bALEnabled is set and the Trader tab is selected.
        /// </summary>
        private void SetProductLevelAutoLiq()
        {
            try
            {
                CellRow oCellRow;
                Cell oCell;
                Cell slCell;

                AccountRecord oAccRec;

                // The account record only gates the loop: a missing account sends nothing.
                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                OmneRequestInfo orInfo;
                OmneRequestParams orParams;

                for (int i = 0; i < this.PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oCellRow = (CellRow)this.PRI_oGdProduct.HeaderRows[i];

                    oCell = oCellRow.Cells[0];
                    slCell = oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"];

                    // A row qualifies only if IsModified(row, true) reports it and its first cell
                    // is not empty. The change test runs first, so an unmodified row is skipped
                    // before its value is read.
                    if (IsModified(oCellRow, true) && !MainFrame.IsEmpty(oCell.Value))
                    {
                        // A read-only first cell is accepted as is. An editable one must pass
                        // ValidateProduct on its text, and a value that is not a string is passed
                        // as null.
                        if (oCell.ReadOnly || ValidateProduct(oCell.Value as string))
                        {
                            // A null result from GetSSM means no request for this row, even though
                            // the row is modified.
                            string sSSM = GetSSM(slCell, false);

                            if (sSSM != null)
                            {
                                string rqid;

                                orInfo = new OmneRequestInfo();
                                orInfo.PUB_sRequestName = ClientRequests.CLNT_SET_AUTO_LIQ_PRODUCT;

                                // The time key comes first, followed by the identity keys and then
                                // the product name read from the Product column.
                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 31042;
                                orParams.PUB_sValue = sSSM;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54013;
                                orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54014;
                                orParams.PUB_sValue = PRI_sIBID;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54008;
                                orParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54036;
                                orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 749;
                                orParams.PUB_sValue = (string)oCellRow.Cells["Product"].Value;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                rqid = "gui_set_account_ssm";

                                // Replies go to this form under "gui_set_account_ssm", the same
                                // request id as the account-level auto-liquidate requests.
                                AppMain.PUB_oOmneConn.putINTRequest(orInfo, this, rqid, out this.PRI_oRequest);
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// The IB Admin version of SetProductLevelAutoLiq. It uses the same row test, product check
        /// and null-time skip, but sends CLNT_SET_AUTO_LIQ_PRODUCT_IB.
        /// </summary>
        private void SetProductLevelAutoLiqIB()
        {
            try
            {
                CellRow oCellRow;
                Cell oCell;
                Cell slCell;

                AccountRecord oAccRec;

                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                OmneRequestInfo orInfo;
                OmneRequestParams orParams;

                for (int i = 0; i < this.PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oCellRow = (CellRow)this.PRI_oGdProduct.HeaderRows[i];

                    oCell = oCellRow.Cells[0];
                    slCell = oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"];

                    if (IsModified(oCellRow, true) && !MainFrame.IsEmpty(oCell.Value))
                    {
                        if (oCell.ReadOnly || ValidateProduct(oCell.Value as string))
                        {
                            string sSSM = GetSSM(slCell, false);

                            if (sSSM != null)
                            {
                                string rqid;

                                orInfo = new OmneRequestInfo();
                                orInfo.PUB_sRequestName = ClientRequests.CLNT_SET_AUTO_LIQ_PRODUCT_IB;

                                orParams = new OmneRequestParams();
                                // The time key here is 53544, the same key
                                // SetAccountLevelAutoLiqForIB uses for the account-level time.
                                orParams.PUB_iMnmIdKey = 53544;
                                orParams.PUB_sValue = sSSM;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54013;
                                orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54014;
                                orParams.PUB_sValue = PRI_sIBID;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54008;
                                orParams.PUB_sValue = AppMain.GetAccountId(this.PRI_sAccKey);
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 54036;
                                orParams.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                orParams = new OmneRequestParams();
                                orParams.PUB_iMnmIdKey = 749;
                                orParams.PUB_sValue = (string)oCellRow.Cells["Product"].Value;
                                orInfo.PUB_oRequestParams.Add(orParams);

                                rqid = "gui_set_account_ssm";

                                AppMain.PUB_oOmneConn.putINTRequest(orInfo, this, rqid, out this.PRI_oRequest);
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Saves all edits and returns true once every request has been handed to the connection.
        /// It returns false when error tags block the save or when an exception is caught and
        /// logged. The send order is: account level, account auto-liquidate by tab, product level,
        /// then product auto-liquidate by tab when PRI_bALEnabled is set.
        /// </summary>
        private bool ApplySettings()
        {
            try
            {
                // Any entry in PRI_oErrorTags blocks the whole save before anything is sent.
                // Example: one tag shows the singular message and two or more show the plural one,
                // and both return false.
                if (PRI_oErrorTags.Count > 0)
                {
                    if (PRI_oErrorTags.Count == 1)
                    {
                        AppMain.pMessage("Fix the highlighted error to apply changes");
                    }
                    else
                    {
                        AppMain.pMessage("Fix the highlighted errors to apply changes");
                    }
                    return false;
                }

                // SetAccountLevel runs for every tab; only the auto-liquidate calls after it
                // depend on the selected tab.
                SetAccountLevel();

                // The Trader tab uses the user auto-liquidate request, and the IB Admin tab uses
                // the IB request. Any other tab sends no account auto-liquidate request.
                if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
                {
                    SetAccountLevelAutoLiq();
                }
                else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                {
                    SetAccountLevelAutoLiqForIB();
                }

                // SetProductLevel makes its own choice by tab, including no request at all on the
                // IB Admin tab.
                SetProductLevel();

                if (PRI_bALEnabled)
                {
                    if (PRI_oTbParams.SelectedTab == PRI_oTbpTrader)
                    {
                        SetProductLevelAutoLiq();
                    }
                    else if (PRI_oTbParams.SelectedTab == PRI_oTbpIBAdmin)
                    {
                        SetProductLevelAutoLiqIB();
                    }
                }

                // The tags are reset only after every request above has been built from the grid,
                // so the reads above still see the tags as they were before this save. Only the
                // first cell and the auto-liquidate time cell of each row are reset.
                CellRow oCellRow = (CellRow)this.PRI_oGdAccount.HeaderRows[0];
                oCellRow.Cells[0].Tag = false;
                oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;

                for (int i = 0; i < this.PRI_oGdProduct.HeaderRows.Count; i++)
                {
                    oCellRow = (CellRow)this.PRI_oGdProduct.HeaderRows[i];
                    oCellRow.Cells[0].Tag = false;
                    oCellRow.Cells["Auto Liquidate Time (HH:mm:ss)"].Tag = false;
                }

                // True means only that the requests were handed to the connection; replies come
                // later through the callbacks.
                return true;
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
                return false;
            }
        }

        /// <summary>
        /// Loads the form for the account in PRI_sAccKey. It hides the commissions label, sets the
        /// window text and decimals, and then, when the account id is not empty, reloads the three
        /// criteria controls and requests status, account level and product level.
        /// </summary>
        private void ProcessAccount()
        {
            try
            {
                string accId = AppMain.GetAccountId(this.PRI_sAccKey);

                this.PRI_oLblCommissions.Visible = false;

                SetWindowText();

                SetNmDecimals(this.PRI_sAccKey);

                // An empty account id ends the method after the window text and decimals are set,
                // and no data is requested.
                if (!MainFrame.IsEmpty(accId))
                {
                    // Each criteria control runs the same sequence: select, focus, close, set its
                    // level, then load the data for that level. The order FCM, IB, User is the
                    // same for every account.
                    this.PRI_oFCMCriteria.Select();
                    this.PRI_oFCMCriteria.Focus();
                    PRI_oFCMCriteria.Close();

                    this.PRI_oFCMCriteria.SetLevel(AutoLiqLevel.FCM);
                    this.PRI_oFCMCriteria.GetData(AutoLiqLevel.FCM, this.PRI_sAccKey);

                    this.PRI_oIBCriteria.Select();
                    this.PRI_oIBCriteria.Focus();
                    this.PRI_oIBCriteria.Close();

                    this.PRI_oIBCriteria.SetLevel(AutoLiqLevel.IB);
                    this.PRI_oIBCriteria.GetData(AutoLiqLevel.IB, this.PRI_sAccKey);

                    this.PRI_oUsrCriteria.Select();
                    this.PRI_oUsrCriteria.Focus();
                    this.PRI_oUsrCriteria.Close();

                    this.PRI_oUsrCriteria.SetLevel(AutoLiqLevel.User);
                    this.PRI_oUsrCriteria.GetData(AutoLiqLevel.User, this.PRI_sAccKey);

                    // Status, account level and product level are requested after the criteria
                    // controls, each with the resolved account id rather than the key.
                    GetAccountStatus(accId);

                    GetAccountLevel(accId);

                    GetProductLevel(accId);
                }
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Runs only the first part of ProcessAccount: it hides the commissions label and refreshes
        /// the window text and decimals, but loads no criteria or grid data.
        /// </summary>
        private void ProcessAccountOnModify()
        {
            try
            {
                string accId = AppMain.GetAccountId(this.PRI_sAccKey);

                this.PRI_oLblCommissions.Visible = false;

                SetWindowText();

                SetNmDecimals(this.PRI_sAccKey);
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }

        /// <summary>
        /// Sets PRI_oAlgorithm from the account record's text field 41, switches the template menu
        /// and toolbar items for users who are not traders, and then applies account and product
        /// privileges.
        /// </summary>
        private void ApplyPrevilegebyAlgorithm()
        {
            try
            {
                // A null account key or an account missing from the store returns before
                // PRI_oAlgorithm is touched, so it keeps its earlier value and the privilege
                // methods are not called.
                if (this.PRI_sAccKey == null)
                {
                    return;
                }

                AccountRecord oAccRec;

                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccRec))
                    return;

                // The match on the field text is exact and case-sensitive. Any text not listed
                // below, including null, falls to the default case.
                switch (oAccRec.Get(41))
                {
                    case "SPAN":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.SPAN;
                        break;
                    }
                    case "Max Loss":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                    }
                    case "SMAC":
                    {
                        // SMAC is split by field 104, compared with "enabled" ignoring case.
                        // Example: "Enabled" gives SMACQtyLimits, while "disabled" or an empty
                        // field gives SMAC.
                        if (string.Compare(oAccRec.Get(104), "enabled", true) == 0)
                        {
                            this.PRI_oAlgorithm = RiskAlgorithm.SMACQtyLimits;
                        }
                        else
                        {
                            this.PRI_oAlgorithm = RiskAlgorithm.SMAC;
                        }
                        break;
                    }
                    case "Minimum Account Balance":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.AccountBalance;
                        break;
                    }
                    case "Maximum Net Open Value":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.NetOpenValue;
                        break;
                    }
                    case "Maximum Available Margin":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.AvailableMargin;
                        break;
                    }
                    case "Allow All":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.AllowAll;
                        break;
                    }
                    case "Allow All - FX":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.AllowAllFX;
                        break;
                    }
                    case "Allow All - Equities":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.AllowAllEquity;
                        break;
                    }
                    case "Quantity Limits":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.QuantityLimits;
                        break;
                    }
                    case "Pattern Day Trader":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.PatternDayTrader;
                        break;
                    }
                    case "Margin and Quantity Limits":
                    {
                        this.PRI_oAlgorithm = RiskAlgorithm.MarginAndQuantityLimits;
                        break;
                    }
                    default:
                    {
                        // Unrecognised algorithm text is treated as MaxLoss.
                        this.PRI_oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                    }
                }

                // For users who are not traders, the retrieve template menu and toolbar items are
                // hidden under NetOpenValue or AllowAll and shown under every other algorithm. For
                // traders, their visibility is left unchanged.
                if (!this.PRI_bTrader)
                {
                    if (this.PRI_oAlgorithm == RiskAlgorithm.NetOpenValue || this.PRI_oAlgorithm == RiskAlgorithm.AllowAll)
                    {
                        this.PRI_oMnuRetrieveTemplate.Visible = false;
                        this.PRI_oTbnRetrieveTemplate.Visible = false;
                    }
                    else
                    {
                        this.PRI_oMnuRetrieveTemplate.Visible = true;
                        this.PRI_oTbnRetrieveTemplate.Visible = true;
                    }
                }

                // Both privilege methods run only after PRI_oAlgorithm has been assigned above.
                ApplyAccountPrivilege();
                ApplyProductPrivilege();
            }
            catch (Exception excep)
            {
                AppMain.PUB_oCommonFuns.addToLog(excep);
            }
        }
    }
}
