/*
 * Handles the Performance form's risk-template loading, alert-menu toggling, syncing the main
 * grid's columns to its detail grids, and fetching performance history. Risk settings are read
 * from an XML file that the user picks. RetrieveAndApplyTemplate turns them into account-level and
 * product-level requests, filling each with UpdateCell, and sends them. A history fetch runs from
 * BnGetClick to GetData, which resets each row's PRF tally and calls GetPerfHistory once per
 * account. Each call increases PRI_iRqCount, and notify increases PRI_iRpCount as replies finish,
 * so the end-of-data work runs only when the two counts match. CalculatePRF adds trades into a
 * PRF, and SetPRF writes a PRF into grid cells.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Xceed.Grid;
using Xceed.UI;

namespace com.welteno.gallero
{
    public partial class Performance: SavableForm, RqCb, IUpdateSettings
    {
        #region Set-Risk template

        //Only parameters with values will be added to OmneRequest
        private void UpdateCell(AccountRecord oAcc, ref OmneRequestInfo oRq, string sXmlField, string sValue)
        {
            // A field is added only if every gate passes: a non-empty name and value, the field is
            // in the node map for this request kind, it has a key, and the value parses as a
            // number unless the field is "Name". For example, BuyLimit "abc" is dropped, while
            // Name "abc" passes. Failing any gate returns quietly, so a bad column never stops the
            // rest of the template.
            try
            {
                if (String.IsNullOrEmpty(sXmlField)) return;
                if (String.IsNullOrEmpty(sValue)) return;

                // Account-level requests use the account node map, and every other request name
                // uses the product map. A field valid only for one kind is therefore skipped for
                // the other.
                OrderedDictionary oOdNodeMap = ((oRq.PUB_sRequestName == ClientRequests.CLNT_SET_ACC_RMS_SETTING)
                    ? EditRiskParam.PRI_oNodeMapAcc : EditRiskParam.PRI_oNodeMapProd);
                if (!oOdNodeMap.Contains(sXmlField)) return;

                if (!EditRiskParam.PRI_oNodeMapField.ContainsKey(sXmlField)) return;
                int iMnmIdKey = (int)EditRiskParam.PRI_oNodeMapField[sXmlField];
                double dVal;
                // dVal is only a parse check. The value sent is still the original string, or its
                // scaled form below.
                if (sXmlField != "Name" && !Double.TryParse(sValue, out dVal)) return;

                //RMS settings file contains limits in "contract"
                //Scale it to "number of underlying quantities" in API order submission
                //This is done to normalize behavior of compute/sod orders/ net pos
                // ask these functions to calculate limits in underlying terms.
                if (sXmlField == "BuyLimit" || sXmlField == "SellLimit" || sXmlField == "MaxQty")
                    sValue = AccountsStore.GetAPIVolume(oAcc, sValue);

                // A key of -1 in the field map marks a field that is checked but never sent.
                if (iMnmIdKey != -1)
                {
                    OmneRequestParams oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = iMnmIdKey;
                    oParam.PUB_sValue = sValue;
                    oRq.PUB_oRequestParams.Add(oParam);
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Works in two modes, chosen by oRqs. A non-null list is taken as requests already built:
        /// each is re-initialised for the account and sent again, with no dialog and no file read.
        /// A null list gets a new list, which is filled from a chosen XML file and then sent. The
        /// caller gets that list back through the ref.
        /// </summary>
        public void RetrieveAndApplyTemplate(string sAccKey, ref List<OmneRequestInfo> oRqs)
        {
            try
            {
                // Nothing is sent when the key is empty or is not in the account store. A null
                // oRqs then also stays null.
                if (String.IsNullOrEmpty(sAccKey)) return;
                AccountRecord oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) return;

                if (oRqs == null)
                    oRqs = new List<OmneRequestInfo>();
                else
                {
                    for (int iIdx = 0; iIdx < oRqs.Count; iIdx++)
                    {
                        OmneRequestInfo oRqAcc = oRqs[iIdx];
                        InitExistingRequest(oAcc, ref oRqAcc);
                        // PRI_oRequest is overwritten on each send, so after the loop it holds
                        // only the last request's handle.
                        AppMain.PUB_oOmneConn.putINTRequest(oRqAcc, SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);
                    }
                    return;
                }

                if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK) return;

                /**
                 * Read values from the XML
                 */
                XmlTextReader oReader = new XmlTextReader(EditRiskParam.PRI_oOpenFileDiag.FileName);
                // A null resolver stops the reader from fetching external resources named in the
                // file.
                oReader.XmlResolver = null;
                oReader.ResetState();

                string sValue;
                // sXmlCol is the most recent element name, iCol counts the leaf values seen in the
                // current Account/Product record, and bIsAccountRq tells which kind of record is
                // open. oRq is the request that text values are written into.
                string sXmlCol = null;
                OmneRequestInfo oRq = null;
                int iCol = 0;
                bool bIsAccountRq = false;
                while (oReader.Read())
                {
                    switch (oReader.NodeType)
                    {
                        // An Account or Product element starts a new record by resetting iCol to
                        // 0. A self-closing leaf element has no text node, so it is counted here
                        // to keep iCol moving.
                        case XmlNodeType.Element:
                            sXmlCol = oReader.Name;
                            if (oReader.Name == "Account")
                            {
                                iCol = 0;
                                bIsAccountRq = true;
                            }
                            else if (oReader.Name == "Product")
                            {
                                iCol = 0;
                                bIsAccountRq = false;
                            }
                            else if (oReader.IsEmptyElement)
                                ++iCol;
                            break;
                        // The first text node of a record (iCol 0) creates that record's request.
                        // Account records always get one. Product records get one only if the
                        // first value is not blank.
                        case XmlNodeType.Text:
                            if (iCol == 0 && bIsAccountRq)
                            {
                                // For an account record, the first text value goes into the new
                                // request's fields below like any other value. iCol is bumped here
                                // and again below, so it rises by two.
                                InitNewRequest(oAcc, out oRq, ClientRequests.CLNT_SET_ACC_RMS_SETTING);
                                if (oRq != null) oRqs.Add(oRq);
                                ++iCol;
                            }
                            else if (iCol == 0)
                            {
                                // For a product, the first value must not be empty. If it is, oRq
                                // becomes null and every later value of that product is ignored,
                                // because UpdateCell runs only while oRq is set.
                                sValue = oReader.Value;
                                if (MainFrame.IsEmpty(sValue)) //Null/Blank product field is not allowed
                                {
                                    oRq = null;
                                    ++iCol;
                                    break;
                                }

                                // A product request's iCol is not raised here. The shared ++iCol
                                // below does it after the first value is written.
                                InitNewRequest(oAcc, out oRq, ClientRequests.CLNT_SET_PDT_RMS_SETTING);
                                if (oRq != null) oRqs.Add(oRq);
                            }
                            if (oRq != null)
                                UpdateCell(oAcc, ref oRq, sXmlCol, oReader.Value);

                            ++iCol;
                            break;
                    }
                }

                oReader.Close();

                // Requests are sent only after the whole file has been read, so a file that fails
                // halfway sends nothing.
                for (int iIdx = 0; iIdx < oRqs.Count; iIdx++)
                    AppMain.PUB_oOmneConn.putINTRequest(oRqs[iIdx], SilentRRStub.PRI_oRqcb, null, out PRI_oRequest);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Maps the account's text at Get(41) to a RiskAlgorithm. Any text not listed, a null value
        /// (which falls to default in a C# string switch), or an exception gives MaxLoss. The out
        /// value is therefore always assigned.
        /// </summary>
        private void GetPrevilegeAlgorithm(AccountRecord oAcc, out RiskAlgorithm oAlgorithm)
        {
            try
            {
                switch (oAcc.Get(41))
                {
                    case "Max Loss":
                        oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                    case "Minimum Account Balance":
                        oAlgorithm = RiskAlgorithm.AccountBalance;
                        break;
                    case "Maximum Net Open Value":
                        oAlgorithm = RiskAlgorithm.NetOpenValue;
                        break;
                    case "Maximum Available Margin":
                        oAlgorithm = RiskAlgorithm.AvailableMargin;
                        break;
                    case "Allow All":
                        oAlgorithm = RiskAlgorithm.AllowAll;
                        break;
                    case "Quantity Limits":
                        oAlgorithm = RiskAlgorithm.QuantityLimits;
                        break;
                    case "Pattern Day Trader":
                        oAlgorithm = RiskAlgorithm.PatternDayTrader;
                        break;
                    case "Margin and Quantity Limits":
                        oAlgorithm = RiskAlgorithm.MarginAndQuantityLimits;
                        break;
                    default:
                        oAlgorithm = RiskAlgorithm.MaxLoss;
                        break;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                oAlgorithm = RiskAlgorithm.MaxLoss;
            }

        }

        private void MnuSetRiskTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveTemplate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Needs at least one selected row and a non-null key from GetAccKey(false), which is used
        /// only as a gate. The template is applied to every selected row, using the account key
        /// that each row keeps in its Tag.
        /// </summary>
        private void RetrieveTemplate()
        {
            try
            {
                if (PRI_oGrid.SelectedRows.Count == 0) return;
                string sAccKey;
                if ((sAccKey = GetAccKey(false)) == null) return;
                // This sorted account-key list is passed to the EditRiskParam form created below.
                SortedList<string, string> oSortAccKeys = GetAllAccountsS(PRI_oAccounts, null, PRI_bRMSActive);

                if (EditRiskParam.PRI_oOpenFileDiag.ShowDialog() != DialogResult.OK) return;

                // Sanity check for each bod settings in template
                List<string> oInvalidProd = null;
                // A failed check with an empty invalid-product list means the file itself is
                // rejected. A failed check with named products lets the user skip those products
                // and go on.
                if (!EditRiskParam.ValidateTemplateFile(EditRiskParam.PRI_oOpenFileDiag.FileName, out oInvalidProd))
                {
                    if (oInvalidProd.Count == 0)
                    {
                        AppMain.pMessage("Invalid template file");
                        return;
                    }
                    if (AppMain.pMessage("Invalid product(s) found will be ignored: \n"
               + string.Join(", ", oInvalidProd.ToArray()) + "\n\nPress OK to continue", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                        return;
                }

                // The form is never shown. It is used only to run SetRiskTemplate and is then
                // closed.
                EditRiskParam oERPForm = new EditRiskParam(oSortAccKeys, (string)null, (string)null, false);

                for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
                    oERPForm.SetRiskTemplate(PRI_oGrid.SelectedRows[i].Tag as string, EditRiskParam.PRI_oOpenFileDiag.FileName);

                //close EditRiskParam
                oERPForm.Close();

                AppMain.pMessage("Risk template loaded", MessageBoxIcon.Information);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Toolbar buttons are told apart by tooltip text. Only "Retrieve Template" is handled
        /// here, and every other button goes to the base form.
        /// </summary>
        protected override void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
        {
            try
            {
                string sToolTipText = oArgs.Button.ToolTipText;
                if (sToolTipText == "Retrieve Template")
                {
                    RetrieveTemplate();
                    return;
                }
                base.TbButtonClick(oSender, oArgs);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion
        protected void MnuRetrieveTemplateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveTemplate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #region Contextmenu
        private void MnuRefreshPLClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // GetAccKey(false) is passed straight through, so a missing selection reaches
                // RefreshPL as whatever that call returns.
                SilentRRStub.RefreshPL(GetAccKey(false));
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion
        #region Alerts
        private void BnAlertByClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Drops the alert menu down directly below the button, at x 0 and y equal to the
                // button height.
                PRI_oMnuAlertSettings.Show(PRI_oBnAlertSettings, 0, PRI_oBnAlertSettings.Height);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        //pick event for selected tool strip
        private void MnuAlertByClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripMenuItem oInput = oSender as ToolStripMenuItem;
                if (oInput == PRI_oMnuAll)
                {
                    // All and None change every item except the last three in the menu. This loop
                    // assumes each of those earlier items is a ToolStripMenuItem.
                    for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 3; i++)
                        (PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = true;
                }
                else if (oInput == PRI_oMnuNone)
                {
                    for (int i = 0; i < PRI_oMnuAlertSettings.Items.Count - 3; i++)
                        (PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = false;
                }
                else
                    oInput.Checked = !oInput.Checked;

                // The alert list is rebuilt after every change, including a single toggle.
                doPopulateAlerts();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        // Prevent from closing 
        private void MnuClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                // Clicking an item keeps the menu open so several alerts can be ticked in one go.
                // Any other close reason, such as clicking outside, still closes it.
                if (oArgs.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                    oArgs.Cancel = true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion

        #region Grid and Detail grid coulumns synchronization
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SetDetailColumnWidth();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        // Grid ==> Detailed grid
        private void SetDetailColumnWidth()
        {
            try
            {
                int iWidth;
                // 17 is for indicating a column containing detail (Display for Accounts only)
                int iGridDetailIndent = 17;

                // The first data row's detail grid is the one adjusted. With no rows or no detail
                // grid, nothing changes.
                if (PRI_oGrid.DataRows.Count == 0) return;
                DataRow oRow = PRI_oGrid.DataRows[0];
                DetailGrid oDetailGrid;
                if (oRow.DetailGrids.Count > 0)
                    oDetailGrid = oRow.DetailGrids[0];
                else return;

                // Each detail column copies the width of the main column with the same FieldName.
                // The column that is first visible in the main grid loses 17 pixels, so 120 in the
                // main grid becomes 103 in the detail grid.
                foreach (Column oDetailColumn in oDetailGrid.Columns)
                {
                    //update visible index of the detailed grid to as same as main grid
                    iWidth = PRI_oGrid.Columns[oDetailColumn.FieldName].Width;
                    if (oDetailColumn.FieldName == PRI_oGrid.FirstVisibleColumn.FieldName)
                        iWidth -= iGridDetailIndent;
                    oDetailColumn.Width = iWidth;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Like SetDetailColumnWidth, but it also copies visible index, visibility and sort
        /// direction. Every visible-index, visibility, sort or first-column change in the main grid
        /// runs this method.
        /// </summary>
        private void SyncDetailColumns()
        {
            try
            {
                int iWidth;
                int iGridDetailIndent = 17;

                if (PRI_oGrid.DataRows.Count == 0) return;

                DataRow oRow = PRI_oGrid.DataRows[0];
                DetailGrid oDetailGrid;
                if (oRow.DetailGrids.Count > 0)
                    oDetailGrid = oRow.DetailGrids[0];
                else return;

                Column oGridColumn;
                // The first visible column is read once before the loop. That way the 17-pixel
                // indent goes to the same column even while visible indexes are being changed
                // inside the loop.
                string sFirstVisibleCol = PRI_oGrid.FirstVisibleColumn.FieldName;
                foreach (Xceed.Grid.Column oCol in oDetailGrid.Columns)
                {
                    oGridColumn = PRI_oGrid.Columns[oCol.FieldName];

                    //update visible index of the detailed grid to as same as main grid
                    oCol.VisibleIndex = oGridColumn.VisibleIndex;
                    oCol.Visible = oGridColumn.Visible;
                    oCol.SortDirection = oGridColumn.SortDirection;

                    iWidth = oGridColumn.Width;
                    if (oCol.FieldName == sFirstVisibleCol)
                        iWidth -= iGridDetailIndent;
                    oCol.Width = iWidth;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void GdFirstVisibleColumnChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
                // Detail columns are synced before the event is passed on, so that handler sees
                // the updated layout.
                Gd_FirstVisibleColumnChanged(oSender, oArgs);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void oColumn_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void oColumn_SortDirectionChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncDetailColumns();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }

        }

        /**
		 * Timer tick event occurs only once. It finds the first and the last
		 * visible columns of the detail grid.
		 **/
        private void TmOnceTick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Disabling the timer first makes the tick run once per enable. Clearing Tag
                // afterwards means a second tick with no new grid returns at once.
                PRI_oTmOnce.Enabled = false;
                DetailGrid oDetailGrid;
                if (PRI_oTmOnce.Tag != null)
                    oDetailGrid = (DetailGrid)PRI_oTmOnce.Tag;
                else return;
                PRI_oTmOnce.Tag = null;

                PRI_sFirstCol = null;
                Column oColumn;
                int iCol = 0, iCount = oDetailGrid.Columns.Count;
                // Columns are walked by visible index from 0 upward. Every visible one overwrites
                // PRI_sLastCol, so it ends on the rightmost, and PRI_sFirstCol keeps the first. If
                // no column is visible, PRI_sFirstCol stays null and PRI_sLastCol keeps its
                // earlier value.
                while (iCol < iCount)
                {
                    oColumn = oDetailGrid.Columns.GetColumnAtVisibleIndex(iCol++);
                    if (!oColumn.Visible) continue;

                    if (PRI_sFirstCol == null)
                        PRI_sFirstCol = oColumn.FieldName;

                    PRI_sLastCol = oColumn.FieldName;
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion

        #region Search / show data
        //**** Data handling part starts here ****//
        private void BnGetClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Valid date range
                if (PRI_oChkFrom.Checked && PRI_oChkTo.Checked)
                {
                    // The range rules apply only when both dates are ticked. A single open-ended
                    // bound is never checked.
                    if (PRI_oDtpFrom.Dtp.Value > PRI_oDtpTo.Dtp.Value)
                    {
                        AppMain.pMessage("From date is greater than To date");
                        return;
                    }
                    // TimeSpan.Days counts whole days, so 1 to 1 of the next 31-day month (31
                    // days) passes, while one more day (32) is rejected.
                    if ((PRI_oDtpTo.Dtp.Value - PRI_oDtpFrom.Dtp.Value).Days > 31)
                    {
                        AppMain.pMessage("Date range exceeds one month");
                        return;
                    }
                }
                // The expanded state is saved before GetData clears and collapses the detail
                // grids.
                PRI_oSvExpandedList = GetExpandedData();
                GetData();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void GetData()
        {
            try
            {
                DataRow oAccRow;
				string sDtFrom = null, sDtTo = null;

                // Valid date check (additional to UI validation)
                if (PRI_oChkFrom.Checked && PRI_oChkTo.Checked)
                    if (PRI_oDtpFrom.Dtp.Value > PRI_oDtpTo.Dtp.Value) return;

                //Clear existing data (account level)
                ShowMsg("Fetching data...");
                // Old detail rows are cleared and collapsed so that replies for the new range do
                // not mix with the old ones.
                for (int iAccIndex = 0; iAccIndex < PRI_oGrid.DataRows.Count; iAccIndex++)
                    if (PRI_oGrid.DataRows[iAccIndex].DetailGrids.Count > 0)
                    {
                        PRI_oGrid.DataRows[iAccIndex].DetailGrids[0].DataRows.Clear();
                        PRI_oGrid.DataRows[iAccIndex].DetailGrids[0].Collapse();
                    }

                PRI_oTagListPos.Clear();
                PRI_oTagListFill.Clear();
                PRI_oTrades.Clear();
                PRI_oAccsPRF.Clear();

				// Both counters must start at 0. notify compares them for equality to find the
				// last reply.
				PRI_iRqCount =PRI_iRpCount = 0;
				// The summary row is reset only when at least one account row exists.
				if (PRI_oRowSummary != null && PRI_oGrid.DataRows.Count != 0) 
					InitPRFRow(PRI_oRowSummary);
					
                for (int iAccIndex = 0; iAccIndex < PRI_oGrid.DataRows.Count; iAccIndex++)
                {
                    oAccRow = PRI_oGrid.DataRows[iAccIndex];
                    // InitPRFRow puts a fresh PRF in the row's first cell Tag. That PRF is the
                    // tally that later trades for that account add into.
                    InitPRFRow(oAccRow);
                    if (oAccRow.DetailGrids.Count > 0)
                        oAccRow.DetailGrids[0].DataRows.Clear();
                }
                PRI_oSummPRF = new PRF();

                //save option values in case user change/untick/reopen the date picker
                PRI_bFrom = PRI_oChkFrom.Checked;
                PRI_oFrom = PRI_oDtpFrom.Dtp.Value.Date;
                PRI_bTo = PRI_oChkTo.Checked;
                PRI_oTo = PRI_oDtpTo.Dtp.Value.Date;
                if (PRI_bFrom) sDtFrom = PRI_oFrom.ToString("yyyyMMdd");
                if (PRI_bTo) sDtTo = PRI_oTo.ToString("yyyyMMdd");

                // Each account gets one request tagged "batch", starting at record 0.
                for (int i = 0; i < PRI_oAccounts.Count; i++)
                    GetPerfHistory(PRI_oAccounts[i].K, "batch", sDtFrom, sDtTo);

				// When no account was found, no reply will ever arrive to clear the message, so it
				// is cleared here.
				if (PRI_iRqCount == 0) //Handle control when no account
					ShowMsg(null);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// PRI_iRqCount rises only for an account that is found, so it counts exactly the replies
        /// that notify will receive. sAccKey is passed as the request context and comes back to
        /// notify as oContext.
        /// </summary>
        private void GetPerfHistory(string sAccKey, string sUsrMsg, string sDtFrom, string sDtTo, int iStartIndex = 0)
        {
            try
            {
                OmneRequestParams oParam;

                AccountRecord oAcc;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc)) return;

                PRI_iRqCount++;
                OmneRequestInfo oRq = new OmneRequestInfo();
                oRq.PUB_sRequestName = "show_performance_history";

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54013;
                oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oRq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54014;
                oParam.PUB_sValue = oAcc.Get(6);
                oRq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54008;
                oParam.PUB_sValue = oAcc.Get(24);
                oRq.PUB_oRequestParams.Add(oParam);

                // A date bound is sent only when it was ticked. Both values use the yyyyMMdd text
                // built in GetData.
                if (sDtFrom != null)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 53002;
                    oParam.PUB_sValue = sDtFrom;
                    oRq.PUB_oRequestParams.Add(oParam);
                }
                if (sDtTo != null)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 53003;
                    oParam.PUB_sValue = sDtTo;
                    oRq.PUB_oRequestParams.Add(oParam);
                }

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 20001;
                oParam.PUB_sValue = "trade_date"; //RP sorts history request by trade date
                oRq.PUB_oRequestParams.Add(oParam);

                // The user message goes in field 32760. notify reads that field from the reply and
                // hands it to HandleDataEnd.
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 32760;
                oParam.PUB_sValue = sUsrMsg;
                oRq.PUB_oRequestParams.Add(oParam);

                // The start index goes in field 10112. notify reads it back from the original
                // request when the data ends.
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 10112;
                oParam.PUB_sValue = iStartIndex.ToString();
                oRq.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 54020;
                // The count sent is PRI_iMAX_REC plus one.
                oParam.PUB_sValue = (PRI_iMAX_REC + 1).ToString();
                oRq.PUB_oRequestParams.Add(oParam);

                AppMain.PUB_oOmneConn.putRMSRequest(oRq, this, sAccKey, out PRI_oRequest);

            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// doInitialCheck sorts each reply: 0 is a server error, -1 is no data, and any other value
        /// is data. Error and end replies both count toward PRI_iRpCount and remove their request.
        /// Only the reply that makes the two counters equal hides the message or calls
        /// HandleDataEnd.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sRPError;

                //Filter some known errors
                int iRes = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sRPError);
                if (iRes == 0)
                {
                    //unknown error from rp
                    ++PRI_iRpCount;
                    AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);
                    if (PRI_iRpCount == PRI_iRqCount)
                        ShowMsg(null);
                    return;
                }
                else if (iRes == -1 || sRPError == StringTable.NODATA)
                //Check if it is the end of the datastream. iRes values: 1 => valid/data, -1 => no data, 0 => server error
                {
                    ++PRI_iRpCount;
                    AppMain.PUB_oOmneConn.removeRMSRequest(oOMReq);
                    if (PRI_iRpCount == PRI_iRqCount)
                        HandleDataEnd(oContext as string, oMnm.OMgetDataString(32760, 0),
                            oOMReq.OMgetRqNM().OMgetDataString(10112, 0));
                    return;
                }

                // A data reply does not change the counters, so one request may deliver many data
                // replies before its end reply arrives.
                HandleData(oMnm);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion

        #region Calculate performance

        /// <summary>
        /// Takes commission off trade P&amp;L. A trade P&amp;L of 150 with commission 10 gives 140.
        /// A zero commission returns dPNL unchanged.
        /// </summary>
        private double GetNetPNL(double dPNL, double dComm)
        {
            try
            {
                return dComm == 0 ? dPNL : dPNL - dComm;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return dPNL;
            }
        }

        /// <summary>
        /// Updates the tally and the row cells one trade at a time. Unlike CalculatePRF, it does
        /// not add ticks. The percentages divide safely because the trade count was just raised to
        /// at least 1.
        /// </summary>
        private void CalculatePRFOld(TradeRecord oTrade, PRF oPRF, CellRow oRow)
        {
            try
            {
                if (oPRF == null) return;

                double dComm;
                // A value that does not parse leaves 0, so a missing commission counts as none.
                // dGrossPNL holds this commission, and dComm is then reused for the trade P&L.
                double.TryParse(oTrade.Get(24), out dComm);
                double dGrossPNL = dComm;
                oPRF.PRI_dCommission +=  dComm;
                oRow.Cells["Commission & Fees"].Value = oPRF.PRI_dCommission.ToString("0.00");
                
                double.TryParse(oTrade.Get(21), out dComm);
                oPRF.PRI_dTradePNL += dComm;
                oRow.Cells["Trade P&L"].Value = oPRF.PRI_dTradePNL.ToString("0.00");
                double dNetPNL = GetNetPNL(dComm, dGrossPNL);
                oPRF.PRI_dNetPNL += dNetPNL;

                oRow.Cells["Net P&L"].Value = oPRF.PRI_dNetPNL.ToString("0.00");
                SetPNLCellColor(oRow.Cells["Trade P&L"]);
                SetPNLCellColor(oRow.Cells["Net P&L"]);

                //Trade count
                ++oPRF.PRI_iTotTrades;
                // Trades are sorted by net P&L: above zero is a win, below zero a loss, and
                // exactly zero a scratch.
                if (dNetPNL > 0)
                    ++oPRF.PRI_iWinTrades;
                else if (dNetPNL < 0)
                    ++oPRF.PRI_iLossTrades;
                else
                    ++oPRF.PRI_iScrapTrades;
                oRow.Cells["Trade Count"].Value = oPRF.PRI_iTotTrades.ToString();
                oRow.Cells["Winning Trades"].Value = oPRF.PRI_iWinTrades.ToString();
                oRow.Cells["Win %"].Value = ((double)oPRF.PRI_iWinTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00");
                oRow.Cells["Losing Trades"].Value = oPRF.PRI_iLossTrades.ToString();
                oRow.Cells["Lose %"].Value = ((double)oPRF.PRI_iLossTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00");
                oRow.Cells["Scratched Trades"].Value = oPRF.PRI_iScrapTrades.ToString();
                oRow.Cells["Scratched %"].Value = ((double)oPRF.PRI_iScrapTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00");

                oRow.EndEdit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        //Starting 8.1
        private void SetPRF(PRF oPRF, CellRow oRow)
        {
            try
            {
                if (oPRF == null) return;

                oRow.Cells["Commission & Fees"].Value = oPRF.PRI_dCommission.ToString("0.00");
                oRow.Cells["Trade P&L"].Value = oPRF.PRI_dTradePNL.ToString("0.00");
                oRow.Cells["Net P&L"].Value = oPRF.PRI_dNetPNL.ToString("0.00");
                SetPNLCellColor(oRow.Cells["Trade P&L"]);
                SetPNLCellColor(oRow.Cells["Net P&L"]);

                //Trade count
                oRow.Cells["Trade Count"].Value = oPRF.PRI_iTotTrades.ToString();
                oRow.Cells["Ticks Made"].Value = oPRF.PRI_iTicksMade.ToString();
                oRow.Cells["Winning Trades"].Value = oPRF.PRI_iWinTrades.ToString();
                oRow.Cells["Win %"].Value = oPRF.PRI_iTotTrades == 0 ? "0.00" :
                    ((double)oPRF.PRI_iWinTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00");
                oRow.Cells["Losing Trades"].Value = oPRF.PRI_iLossTrades.ToString();
                oRow.Cells["Lose %"].Value = oPRF.PRI_iTotTrades == 0 ? "0.00" :
                    ((double)oPRF.PRI_iLossTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00"); ;
                oRow.Cells["Scratched Trades"].Value = oPRF.PRI_iScrapTrades.ToString();
                oRow.Cells["Scratched %"].Value = oPRF.PRI_iTotTrades == 0 ? "0.00" :
                    ((double)oPRF.PRI_iScrapTrades / (double)oPRF.PRI_iTotTrades * 100).ToString("0.00");

                oRow.EndEdit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        //Starting 8.1
        private void CalculatePRF(TradeRecord oTrade, PRF oPRF)
        {
            try
            {
                if (oPRF == null) return;

                double dComm;
                double.TryParse(oTrade.Get(24), out dComm);
                
                // dGrossPNL holds the commission, and dComm is reused below for the trade P&L.
                double dGrossPNL = dComm;  
			
                oPRF.PRI_dCommission += dComm;
				
                double.TryParse(oTrade.Get(21), out dComm);
                oPRF.PRI_dTradePNL += dComm;

                // Net P&L is trade P&L minus commission. Trade P&L 10 with commission 2.50 gives
                // 7.50, a win. Trade P&L 2.50 with the same commission gives 0, a scratch.
                double dNetPNL = GetNetPNL(dComm, dGrossPNL);
                oPRF.PRI_dNetPNL += dNetPNL;

                // The ticks value is cast to int, so 3.7 adds 3. A value that does not parse adds
                // 0.
                double.TryParse(oTrade.Get(37), out dComm);
                oPRF.PRI_iTicksMade += (int)dComm;

                ++oPRF.PRI_iTotTrades;
                if (dNetPNL > 0)
                    ++oPRF.PRI_iWinTrades;
                else if (dNetPNL < 0)
                    ++oPRF.PRI_iLossTrades;
                else
                    ++oPRF.PRI_iScrapTrades;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        #endregion

        #region UI update
        /// <summary>
        /// Resets a row to zero and attaches a new, empty PRF to its first cell's Tag. That PRF is
        /// the tally that later trades for the row add into. Each P&amp;L colour is reset so an old
        /// sign colour does not remain.
        /// </summary>
        private void InitPRFRow(CellRow oRow)
        {
            try
            {
                oRow.Cells[0].Tag = new PRF();

                oRow.Cells["Commission & Fees"].Value = "0.00";
                oRow.Cells["Net P&L"].Value = "0.00";
                oRow.Cells["Trade P&L"].Value = "0.00";
                oRow.Cells["Net P&L"].ResetForeColor();
                oRow.Cells["Trade P&L"].ResetForeColor();
                oRow.Cells["Trade Count"].Value = "0";
                oRow.Cells["Winning Trades"].Value = "0";
                oRow.Cells["Losing Trades"].Value = "0";
                oRow.Cells["Scratched Trades"].Value = "0";
                oRow.Cells["Win %"].Value = "0.00";
                oRow.Cells["Lose %"].Value = "0.00";
                oRow.Cells["Scratched %"].Value = "0.00";
                oRow.Cells["Ticks Made"].Value = "0";
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        #endregion
    }
}
