/*
 * Turns the replies to a chain of binary-contract requests into the selection combos, the expiry
 * tabs and the options grid. GetExchanges, GetProducts, GetTypes, GetPeriods and GetExpiries each
 * send a CLNT_MRV_BINARY_CONTRACT request that carries one more filter value than the one before
 * it. HandleDataKeys fills the control that matches the key the reply carries, and drops replies
 * whose filters no longer match the current selections. GetOptions fixes PRI_sExpiry and asks for
 * that expiry's contracts. HandleData gathers their strikes into the put, call and strike maps,
 * and PopulateData then builds one grid row per strike. The handlers may be called off the UI
 * thread, so each one first marshals itself onto the form's thread.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Xceed.Grid;
using Xceed.Utils.Collections;

using com.prideren.omne.om;

namespace com.welteno.gallero
{
    #region BinaryOptionsContracts
    public partial class BinaryContracts : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region Data Methods

        /// <summary>
        /// Takes one contract record for the expiry chosen in GetOptions and files its strike under
        /// puts or calls. It also registers the strike in PRI_oStrikes with a null row, which
        /// PopulateData later replaces with the grid row.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                // When called off the UI thread, the method re-enters itself on the form's thread
                // through Invoke and returns. Any exception from Invoke is ignored, so that record
                // is dropped.
                if (InvokeRequired)
                {
                    try
                    {
                        Invoke(new OmnmWrap(HandleData), oMnm);
                    }
                    catch
                    {
                    }
                    return;
                }

                // GetOptions sends the expiry under key 54373 and stores it in PRI_sExpiry first.
                // Records carrying any other value there are left over from an earlier expiry and
                // are skipped.
                if (oMnm.OMgetDataString(54373, 0) != PRI_sExpiry)
                {
                    return;
                }

                string sStrike = oMnm.OMgetDataString(66, 0);
                string sOptyp = oMnm.OMgetDataString(109, 0);
                double dStrike = Convert.ToDouble(sStrike);
                // The values under keys 10100 and 10101 are stored with the strike, so each put or
                // call entry holds a pair of strings.
                string[] sArr = new string[2];
                sArr[0] = oMnm.OMgetDataString(10100, 0);
                sArr[1] = oMnm.OMgetDataString(10101, 0);
                // The underlying token is processed only once, from the first record that carries
                // both keys 1026 and 54080. After that, PRI_sUnderToken is no longer null.
                if (PRI_sUnderToken == null && oMnm.OMgetFieldCount(1026) > 0 && oMnm.OMgetFieldCount(54080) > 0)
                {
                    ProcessToken(oMnm.OMgetDataString(1026, 0), oMnm.OMgetDataString(54080, 0), false);
                }
                // If a strike is repeated for the same option type, the first record wins, because
                // the ContainsKey checks keep later pairs out.
                if(sOptyp == BinaryContracts.PUT)
                {
                  if (!PRI_oPutOptions.ContainsKey(dStrike))
                  {
                      PRI_oPutOptions.Add(dStrike, sArr);
                  }
                }
                else if(sOptyp == BinaryContracts.CALL)
                {
                  if (!PRI_oCallOptions.ContainsKey(dStrike))
                  {
                      PRI_oCallOptions.Add(dStrike, sArr);
                  }
                }
                else
                {
                  // Any option type other than PUT or CALL is stored among the calls, the same as
                  // CALL.
                  if (!PRI_oCallOptions.ContainsKey(dStrike))
                  {
                      PRI_oCallOptions.Add(dStrike, sArr);
                  }
                }
                // PRI_oStrikes collects every strike from both puts and calls, so a strike that
                // has both gets only one grid row.
                if (!PRI_oStrikes.ContainsKey(dStrike))
                {
                    PRI_oStrikes.Add(dStrike, null);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reply handler for the selection chain. The first key present with a non-zero count,
        /// checked in the order 54373, 54813, 54827, 749, 10101, decides which control is filled. A
        /// reply that has several of these keys is treated as belonging to the deepest level.
        /// </summary>
        private void HandleDataKeys(OMNM oMnm)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.Invoke(new OmnmWrap(HandleDataKeys), oMnm);
                    }
                    catch
                    {
                    }
                    return;
                }

                // Replies that arrive before the options grid has a window handle are dropped.
                if (!this.PRI_oGdOptions.IsHandleCreated)
                {
                    return;
                }

                string sData;
                int count;
                if ((count = oMnm.OMgetFieldCount(54373)) > 0)
                {
                    // Expiry lists are accepted only while the exchange, product, type and period
                    // sent back in the reply still equal the current combo selections. This
                    // discards answers to requests made for an earlier selection.
                    if (oMnm.OMgetDataString(10101, 0) != this.PRI_oCbExchange.Text)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(749, 0) != this.PRI_oCbProduct.SelectedKey)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(54827, 0) != this.PRI_oCbType.Text)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(54813, 0) != this.PRI_oCbPeriod.Text)
                    {
                        return;
                    }
                    for (int iIndex = 0; iIndex < count; iIndex++)
                    {
                        sData = oMnm.OMgetDataString(54373, iIndex);
                        // PRI_oExpiries is keyed by the raw expiry string, and each key maps to
                        // its text formatted with TIMEFORMAT. An expiry already known keeps its
                        // first formatted value.
                        if (!PRI_oExpiries.ContainsKey(sData))
                        {
                            String dExt;
                            dExt = AppMain.GetDateTimeFromBOE(sData, TIMEFORMAT);
                            PRI_oExpiries.Add(sData, dExt);
                        }
                    }
                    // The tabs are rebuilt from the whole of PRI_oExpiries, not only from this
                    // reply, so a tab's index matches the index of its key in that map. The
                    // restore step below depends on this.
                    if (PRI_oTbExpiry.TabPages.Count > 0)
                    {
                        PRI_oTbExpiry.TabPages.Clear();
                    }
                    for (int i = 0; i < PRI_oExpiries.Count; i++)
                    {
                        PRI_oTbExpiry.TabPages.Add(new TabPage(PRI_oExpiries.GetByIndex(i) as String));
                    }
                    // No tab is selected by default. The only automatic selection is restoring
                    // PRI_sSvExpiry, and that value is cleared once used, so it is applied a
                    // single time.
                    PRI_oTbExpiry.SelectedIndex = -1;
                    PRI_oTbExpiry.Visible = true;
                    if (!MainFrame.IsEmpty(PRI_sSvExpiry))
                    {
                        if (PRI_oExpiries.ContainsKey(PRI_sSvExpiry))
                        {
                            PRI_oTbExpiry.SelectedIndex = PRI_oExpiries.IndexOfKey(PRI_sSvExpiry);
                            PRI_sSvExpiry = null;
                        }
                    }
                }
                else if ((count = oMnm.OMgetFieldCount(54813)) > 0)
                {
                    // Period lists are checked against exchange, product and type only, because
                    // the period is what this reply supplies.
                    if (oMnm.OMgetDataString(10101, 0) != this.PRI_oCbExchange.Text)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(749, 0) != this.PRI_oCbProduct.SelectedKey)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(54827, 0) != this.PRI_oCbType.Text)
                    {
                        return;
                    }
                    // Sorting is switched off while the items are added and switched back on
                    // afterwards.
                    this.PRI_oCbPeriod.Sorted = false;
                    for (int iIndex = 0; iIndex < count; iIndex++)
                    {
                        sData = oMnm.OMgetDataString(54813, iIndex);
                        this.PRI_oCbPeriod.Add(sData, sData);
                    }
                    this.PRI_oCbPeriod.Sorted = true;
                    // A saved period is applied once, then cleared, and passed on through
                    // GetInformation. If there is no saved value and the list has exactly one
                    // entry with nothing shown, that entry is chosen automatically.
                    if (!MainFrame.IsEmpty(PRI_sSvPeriod))
                    {
                        this.PRI_oCbPeriod.SelectItem(PRI_sSvPeriod);
                        PRI_sSvPeriod = null;
                        GetInformation(PRI_oCbPeriod);
                    }
                    // This also runs after a saved value was restored. In that case Text is
                    // usually no longer empty, so GetInformation is not called a second time.
                    if(this.PRI_oCbPeriod.Items.Count == 1 && this.PRI_oCbPeriod.Text.Length == 0)
                    {
                      this.PRI_oCbPeriod.SelectedIndex = 0;
                      GetInformation(PRI_oCbPeriod);
                    }

                }
                else if ((count = oMnm.OMgetFieldCount(54827)) > 0)
                {
                    // Type lists are accepted only for the current exchange and product.
                    if (oMnm.OMgetDataString(10101, 0) != this.PRI_oCbExchange.Text)
                    {
                        return;
                    }
                    if (oMnm.OMgetDataString(749, 0) != this.PRI_oCbProduct.SelectedKey)
                    {
                        return;
                    }
                    this.PRI_oCbType.Sorted = false;
                    for (int iIndex = 0; iIndex < count; iIndex++)
                    {
                        sData = oMnm.OMgetDataString(54827, iIndex);
                        this.PRI_oCbType.Add(sData, sData);
                    }
                    this.PRI_oCbType.Sorted = true;
                    if (!MainFrame.IsEmpty(PRI_sSvType))
                    {
                        this.PRI_oCbType.SelectItem(PRI_sSvType);
                        PRI_sSvType = null;
                        GetInformation(PRI_oCbType);
                    }
                    // When the only type offered is not yet shown, it is picked and passed on, so
                    // a single-choice level does not wait for the user.
                    if(this.PRI_oCbType.Items.Count == 1 && this.PRI_oCbType.Text.Length == 0)
                    {
                      this.PRI_oCbType.SelectedIndex = 0;
                      GetInformation(PRI_oCbType);
                    }

                }
                else if ((count = oMnm.OMgetFieldCount(749)) > 0)
                {
                    // Product lists are accepted only while the reply's exchange is still the one
                    // selected.
                    if (oMnm.OMgetDataString(10101, 0) != this.PRI_oCbExchange.Text)
                    {
                        return;
                    }
                    this.PRI_oCbProduct.Sorted = false;
                    ProductRecord oRd;
                    for (int iIndex = 0; iIndex < count; iIndex++)
                    {
                        sData = oMnm.OMgetDataString(749, iIndex);
                        // Each product code is paired with the current exchange to look up its
                        // ProductRecord. When one is found, the displayed text becomes the code, "
                        // - ", and the record's field 2, for example "XYZ - " plus that text.
                        // Otherwise the code is shown on its own.
                        string sToken = AppMain.generateToken(this.PRI_oCbExchange.Text, sData);
                        if (AppMain.PUB_oProductStore.Contains(sToken, out oRd))
                            this.PRI_oCbProduct.Add(sData, sData + " - " + oRd.Get(2));
                        else
                            this.PRI_oCbProduct.Add(sData, sData);
                    }
                    this.PRI_oCbProduct.Sorted = true;
                    // Unlike the other levels, products are never auto-selected when only one is
                    // listed. Only a saved product is restored.
                    if (!MainFrame.IsEmpty(PRI_sSvProduct))
                    {
                        this.PRI_oCbProduct.SelectItem(PRI_sSvProduct);
                        PRI_sSvProduct = null;
                        GetInformation(PRI_oCbProduct);
                    }
                    
                    
                }
                else if ((count = oMnm.OMgetFieldCount(10101)) > 0)
                {
                    // Exchanges come without any filter check. Only those that pass
                    // EntitlementInfo.ValidateExchange and are not already in the list, by exact
                    // text, are added.
                    this.PRI_oCbExchange.Sorted = false;
                    for (int iIndex = 0; iIndex < count; iIndex++)
                    {
                        sData = oMnm.OMgetDataString(10101, iIndex);
                        if (EntitlementInfo.ValidateExchange(sData))
                        {
                            if (this.PRI_oCbExchange.FindStringExact(sData) == -1)
                            {
                                this.PRI_oCbExchange.Items.Add(sData);
                            }
                        }
                    }
                    this.PRI_oCbExchange.Sorted = true;
                    // The saved exchange is applied to SelectedItem and then cleared. If the list
                    // holds exactly one exchange and none is shown, index 0 is selected instead.
                    // Either way the combo is handed to GetInformation.
                    if (!MainFrame.IsEmpty(PRI_sSvExchange))
                    {
                        this.PRI_oCbExchange.SelectedItem = PRI_sSvExchange;
                        PRI_sSvExchange = null;
                        GetInformation(PRI_oCbExchange);
                    }
                    if(this.PRI_oCbExchange.Items.Count == 1 && this.PRI_oCbExchange.Text.Length == 0)
                    {
                      this.PRI_oCbExchange.SelectedIndex = 0;
                      GetInformation(PRI_oCbExchange);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Builds the options grid from PRI_oStrikes. It must run after HandleData has collected
        /// the strikes for the current expiry. Like the handlers, it marshals itself to the UI
        /// thread and gives up if the grid has no handle yet.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                if (InvokeRequired)
                {
                    try
                    {
                        Invoke(new MethodInvoker(PopulateData));
                    }
                    catch
                    {
                    }
                    return;
                }

                if (!PRI_oGdOptions.IsHandleCreated)
                {
                    return;
                }

                // PRI_dStrikes is rebuilt in the same order as PRI_oStrikes, so index idx in the
                // array and key idx in the map refer to the same strike.
                PRI_dStrikes = new double[PRI_oStrikes.Count];
                for (int idx = CONSTANTS.VALUE_ZERO; idx < PRI_oStrikes.Count; idx++)
                {
                    Xceed.Grid.DataRow p = PRI_oGdOptions.DataRows.AddNew();
                    double dVal = (double)PRI_oStrikes.GetKey(idx);
                    p.Tag = dVal;
                    // Only the Strike cell gets the custom border-paint handler.
                    foreach (Xceed.Grid.Cell cCell in p.Cells)
                    {
                        if (cCell.FieldName == "Strike")
                        {
                            (cCell as CustomDataCell).OnBorderPaint += new CustomDataCell.BorderPaintEventHandler(oStrikPrice_OnBorderPaint);
                        }
                    }
                    // With no PRI_dSF2Q value, the stored strike is used as it is. Otherwise it is
                    // multiplied by that factor, so a strike of 250 with a factor of 0.01 is
                    // stored as 2.5. The grid cell still shows the raw 250.
                    if (!this.PRI_dSF2Q.HasValue)
                    {
                        PRI_dStrikes[idx] = dVal;
                    }
                    else
                    {
                        PRI_dStrikes[idx] = dVal * this.PRI_dSF2Q.GetValueOrDefault();
                    }
                    // This replaces the null placeholder from HandleData with the row, so later
                    // lookups by strike find the grid row.
                    PRI_oStrikes[dVal] = p;
                    p.Cells["Strike"].Value = dVal.ToString();
                    AddContractToOptionsGrid(dVal, p);
                }
                // A last price already received is applied now that the rows exist.
                if (PRI_sLastPrice != null)
                {
                    SetUTradePrice(PRI_sLastPrice);
                }
                // When no puts were received, the grid is switched to the binary layout, where the
                // put columns are hidden and the header reads "Binary Options".
                ForBinaryOptions(PRI_oPutOptions.Count == 0);
                UpdateTradeLoc();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Switches the grid between the binary layout and the calls-and-puts layout. Every column
        /// from PRI_iPutStart to the end is treated as a put column.
        /// </summary>
        private void ForBinaryOptions(bool bBinary)
        {
            try
            {
                for (int i = PRI_iPutStart; i < PRI_oGdOptions.Columns.Count; i++)
                {
                    ColumnEx c = PRI_oGdOptions.Columns[i] as ColumnEx;
                    if (bBinary)
                    {
                        // In binary mode the put columns are hidden and also flagged DoNotShow.
                        // Leaving binary mode only clears the flag and does not make the columns
                        // visible again.
                        c.DoNotShow = true;
                        c.Visible = false;
                    }
                    else
                    {
                        c.DoNotShow = false;
                    }
                }
                CustomColumnManagerRow fRow = PRI_oGdOptions.FixedHeaderRows[0] as CustomColumnManagerRow;
                // The Symbol column and the Strike position are changed only when
                // PRI_bIsSvSDataExists is false, so a saved column layout is not overridden.
                if(!PRI_bIsSvSDataExists)
                {
                  if (bBinary)
                  {
                    PRI_oGdOptions.Columns["Symbol"].Visible = true;
                    PRI_oGdOptions.Columns["Strike"].VisibleIndex = 2;
                  }
                }
                if (bBinary)
                {
                    // In binary mode the fixed header row is hidden, although its captions are
                    // still set.
                    fRow.Visible = false;
                    fRow.CallCaption = "Binary Options";
                    fRow.PutCaption = "";
                    fRow.Invalidate();
                }
                else
                {
                    fRow.Visible = true;
                    fRow.CallCaption = "Calls";
                    fRow.PutCaption = "Puts";
                    fRow.Invalidate();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Maps a call token to its grid row and raises the option subscription. The subscription
        /// count goes up on every call, even when the token was already mapped, so repeated calls
        /// for one symbol subscribe repeatedly.
        /// </summary>
        private void AddToCallRTagList(string sExchange, string sSymbol, string sToken, Xceed.Grid.Row oRow)
        {
            try
            {
                if (!PRI_oCallOptionsR.Contains(sToken))
                {
                    this.PRI_oCallOptionsR.Add(sToken, oRow);
                }
                ChangeOptSubCount(sSymbol, sExchange, WatchNature.Subscribe);
                // PRI_oSubs keeps the first exchange recorded for each symbol.
                if (!PRI_oSubs.ContainsKey(sSymbol))
                {
                    PRI_oSubs.Add(sSymbol, sExchange);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Raises or lowers the subscription count for an underlying symbol. It makes one call
        /// without a field id, then one for each listed field id, all with the MarketRecord found
        /// by the exchange-and-symbol token.
        /// </summary>
        private void ChangeUSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                string innerToken = AppMain.generateToken(sExchange, sSymbol);

                MarketRecord mRd;
                // The bool result of Contains is not checked, so the calls below go ahead whether
                // or not a record was found.
                AppMain.PUB_oMarketStore.Contains(innerToken, out mRd);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 22, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 25, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 12, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 13, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 64, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 1379, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 32, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 19, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 11, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, mRd, 70, false, oWatch);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void ChangeOptSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                // The subscription is filtered by PRI_sSymbol under key 1026 and PRI_sExpiryDate
                // under key 67. GetOptions must have set PRI_sExpiryDate before this runs.
                MainFrame.ChangeSubCount(sSymbol, sExchange, new int[] { 1026, 67 }, new string[] { PRI_sSymbol, PRI_sExpiryDate }, true, oWatch);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Put counterpart of AddToCallRTagList, storing the row in PRI_oPutOptionsR. The count is
        /// raised on every call in the same way.
        /// </summary>
        private void AddToPutRTagList(string sExchange, string sSymbol, string sToken, Xceed.Grid.Row oRow)
        {
            try
            {
                if (!PRI_oPutOptionsR.Contains(sToken))
                {
                    this.PRI_oPutOptionsR.Add(sToken, oRow);
                }
                ChangeOptSubCount(sSymbol, sExchange, WatchNature.Subscribe);
                if (!PRI_oSubs.ContainsKey(sSymbol))
                {
                    PRI_oSubs.Add(sSymbol, sExchange);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Requests the contracts for one expiry. It sends all five selection values, plus key
        /// 20103 set to the text "10100".
        /// </summary>
        private void GetOptions(String sExchange, String sProduct, String sType, String sPeriod, String sExpiry)
        {
            try
            {
                // PRI_sExpiry is set before the request goes out so that HandleData accepts the
                // replies. PRI_sExpiryDate, in yyyyMMdd form, is what ChangeOptSubCount filters
                // on.
                DateTime dtEx=AppMain.GetPureDateTimeFromBOE(sExpiry);
                PRI_sExpiry = sExpiry;
                PRI_sExpiryDate = dtEx.ToString("yyyyMMdd");
                PRI_oTxtExpiry.Text = dtEx.ToString(TIMEFORMAT);
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT_SHOW_TREE_KOI;
                OmneRequestParams oRqParams = new OmneRequestParams();

                oRqParams.PUB_iMnmIdKey = 10101;
                oRqParams.PUB_sValue = sExchange;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 749;
                oRqParams.PUB_sValue = sProduct;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54827;
                oRqParams.PUB_sValue = sType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54813;
                oRqParams.PUB_sValue = sPeriod;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54373;
                oRqParams.PUB_sValue = sExpiry;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 20103;
                oRqParams.PUB_sValue = 10100.ToString();
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                // putBRDRequest writes the new request into PRI_oRequest, replacing the previous
                // one. It is kept in PRI_oRqs only when the call returns CONSTANTS.VALUE_ONE.
                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Starts the chain with no parameters. The reply fills the exchange combo through
        /// HandleDataKeys.
        /// </summary>
        private void GetExchanges()
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT;
                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Asks for the products of one exchange. HandleDataKeys keeps the reply only if that
        /// exchange is still selected when it arrives.
        /// </summary>
        private void GetProducts(string sExchange)
        {
            try
            {
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT;
                OmneRequestParams oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 10101;
                oRqParams.PUB_sValue = sExchange;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);
                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Asks for the types of an exchange and product. It records the product in
        /// PRI_sLastProduct before sending.
        /// </summary>
        private void GetTypes(String sExchange, String sProduct)
        {
            try
            {
                PRI_sLastProduct = sProduct;
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT;
                OmneRequestParams oRqParams = new OmneRequestParams();

                oRqParams.PUB_iMnmIdKey = 10101;
                oRqParams.PUB_sValue = sExchange;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 749;
                oRqParams.PUB_sValue = sProduct;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Asks for the periods of an exchange, product and type. It also updates PRI_sLastProduct.
        /// </summary>
        private void GetPeriods(String sExchange, String sProduct, String sType)
        {
            try
            {
                PRI_sLastProduct = sProduct;
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT;
                OmneRequestParams oRqParams = new OmneRequestParams();

                oRqParams.PUB_iMnmIdKey = 10101;
                oRqParams.PUB_sValue = sExchange;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 749;
                oRqParams.PUB_sValue = sProduct;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54827;
                oRqParams.PUB_sValue = sType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Asks for the expiries of a full exchange, product, type and period selection. The reply
        /// becomes the expiry tabs in HandleDataKeys.
        /// </summary>
        private void GetExpiries(String sExchange, String sProduct, String sType, String sPeriod)
        {
            try
            {
                PRI_sLastProduct = sProduct;
                OmneRequestInfo oRqInfo = new OmneRequestInfo();
                oRqInfo.PUB_sRequestName = CLNT_MRV_BINARY_CONTRACT;
                OmneRequestParams oRqParams = new OmneRequestParams();

                oRqParams.PUB_iMnmIdKey = 10101;
                oRqParams.PUB_sValue = sExchange;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 749;
                oRqParams.PUB_sValue = sProduct;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54827;
                oRqParams.PUB_sValue = sType;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);

                oRqParams = new OmneRequestParams();
                oRqParams.PUB_iMnmIdKey = 54813;
                oRqParams.PUB_sValue = sPeriod;
                oRqInfo.PUB_oRequestParams.Add(oRqParams);


                if (AppMain.PUB_oOmneConn.putBRDRequest(oRqInfo, this, null, out PRI_oRequest) == CONSTANTS.VALUE_ONE)
                {
                    PRI_oRqs.Add(this.PRI_oRequest);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        #endregion
    }
    #endregion

}
