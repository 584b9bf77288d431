/*
 * Keeps the working-order and completed-order grids in step with their filter lists and with live
 * order notifications. Filters are BaseFilter objects held in two ArrayLists, PRI_oFilterWO and
 * PRI_oFilterCO, and each filter carries a position number; the Apply methods drop the filters at
 * the positions they manage, add new StringFilters, and then rebuild both grids through
 * doPopulateWO and doPopulateCO. A rebuild asks the order store for matching keys, fills one row
 * per key through PopulateRowWO or PopulateRowCO, and records each row by order key in
 * PRI_oTagListWO or PRI_oTagListCO. OnGenNotify then updates single rows as orders change, using
 * those tag lists to find, re-key, add or drop rows, and it caps the completed grid at MAX_ROWS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;
using System.Collections;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.omne;

namespace com.welteno.gallero
{
    public partial class ActualOrders : SavableForm, RqCb, INotification, IMissNotification, ISavable,
        IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region Updating Settings
        /// <summary>
        /// Builds a fresh keyword filter list in place of whatever oFilter held. The list has two
        /// StringFilters, at positions 24 and 1, and both match sKw partially. A null keyword sets
        /// oFilter to null instead of an empty list, so callers must accept a null filter. Because
        /// oFilter is passed by ref, the caller's variable is replaced, not the list it pointed to.
        /// </summary>
        public static void SetKwFilter(string sKw, ref ArrayList oFilter)
        {
            try
            {
                if (sKw != null)
                {
                    oFilter = new ArrayList();
                    CompareValues oVal;
                    StringFilter oFilt;

                    oFilt = new StringFilter();
                    oVal = new CompareValues();
                    // Both compare values are set to the same keyword, so the filter tests one
                    // value rather than a range.
                    oVal.PUB_oValue1 = sKw;
                    oVal.PUB_oValue2 = sKw;
                    oVal.PUB_bPartialMatch = true;
                    oFilt.setPosition(24);
                    oFilt.Add(oVal);
                    oFilter.Add(oFilt);

                    // This is a second, separate StringFilter and CompareValues, so the filter at
                    // position 1 shares no state with the one at position 24.
                    oFilt = new StringFilter();
                    oVal = new CompareValues();
                    oVal.PUB_oValue1 = sKw;
                    oVal.PUB_oValue2 = sKw;
                    oVal.PUB_bPartialMatch = true;
                    oFilt.setPosition(1);
                    oFilt.Add(oVal);
                    oFilter.Add(oFilt);
                }
                else
                {
                    oFilter = null;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion Updating Settings

        #region Filtering

        /// <summary>
        /// Returns true as soon as any working-order filter sits at position 69 or position 0. Only
        /// PRI_oFilterWO is searched, never the completed list. An exception while reading the list
        /// is logged and reported as false.
        /// </summary>
        public bool IsAccountFilterSet()
        {
            try
            {
                int iCurVal;
                for (int i = 0; i < PRI_oFilterWO.Count; ++i)
                {
                    // Each entry is read as a BaseFilter. An entry of any other type becomes null
                    // here, and the resulting exception ends the search with false.
                    iCurVal = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    if (iCurVal == 69 || iCurVal == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
            
        }

        /// <summary>
        /// Returns true if the working-order list holds a filter at position 45, which is the
        /// position ApplyUserFilter writes. The completed-order list is not checked.
        /// </summary>
        public bool IsUserFilterSet()
        {
            try
            {
                int iCurVal;
                for (int i = 0; i < PRI_oFilterWO.Count; ++i)
                {
                    iCurVal = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    if (iCurVal == 45)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;                
            }            
        }

        /// <summary>
        /// Replaces any user filter, meaning the filters at position 45, in both lists with one new
        /// StringFilter built from oUserList, and then reloads both grids. On first use, the
        /// current pair of filter lists is handed to AppMain.PUB_oUsrFilter in the order working
        /// then completed. That is the same order OnCancelUserFilter expects when it receives the
        /// lists back.
        /// </summary>
        public void ApplyUserFilter(ArrayList oUserList)
        {
            try
            {
                CompareValues oVal;
                StringFilter oFilt = new StringFilter();
                // SetOrgFilters runs only while PRI_oOrgFilters is still null, so later calls keep
                // the first pair they were given.
                if (AppMain.PUB_oUsrFilter.PRI_oOrgFilters == null)
                {
                    AppMain.PUB_oUsrFilter.SetOrgFilters(new ArrayList[2] { this.PRI_oFilterWO, this.PRI_oFilterCO });
                }
                int iPos;

                // remove existing filters //
                for (int i = 0; i < PRI_oFilterWO.Count; ++i)
                {
                    // After RemoveAt, the index is stepped back so the entry that slid into slot i
                    // is checked next. For example, with positions [45, 45, 7], i=0 removes the
                    // first 45 and i returns to 0, the second 45 is then removed the same way, and
                    // only 7 is left.
                    iPos = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    if (iPos == 45)
                    {
                        PRI_oFilterWO.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < PRI_oFilterCO.Count; ++i)
                {
                    iPos = (PRI_oFilterCO[i] as BaseFilter).getPosition();
                    if (iPos == 45)
                    {
                        PRI_oFilterCO.RemoveAt(i);
                        i--;
                    }
                }

                // apply filter //
                oFilt.setPosition(45);
                // Each user name becomes one CompareValues with equal lower and upper values
                // inside a single filter. An empty oUserList still adds a position-45 filter that
                // holds no values.
                for (int i = 0; i < oUserList.Count; ++i)
                {
                    oVal = new CompareValues();
                    oVal.PUB_oValue1 = (string)oUserList[i];
                    oVal.PUB_oValue2 = (string)oUserList[i];
                    oFilt.Add(oVal);
                }
                // The same StringFilter instance goes into both lists, so any later change to it
                // shows in the working and completed filters alike.
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                // InfoText is set before the two rebuilds and cleared after them. If a rebuild
                // throws, the catch below logs it and the text stays set.
                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            
        }

        /// <summary>
        /// Restores the filter lists from a two-element list, with the working-order list first and
        /// the completed-order list second, and then reloads both grids. A null list, or one whose
        /// count is not exactly two, is ignored and leaves the current filters and rows as they
        /// are.
        /// </summary>
        public void OnCancelUserFilter(List<ArrayList> oFilters)
        {
            try
            {
                if (oFilters == null || oFilters.Count != 2)
                {
                    return;
                }

                // The lists are taken by reference, not rebuilt, so the fields now point at the
                // caller's ArrayList objects.
                PRI_oFilterWO = oFilters[0];
                PRI_oFilterCO = oFilters[1];

                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the working-order filter window on the live PRI_oFilterWO list, with this form as
        /// the third argument. The window matches this form's TopMost setting so it is not hidden
        /// behind it, and it is placed at the screen location of the filter button.
        /// </summary>
        private void BnWOFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                OrderFilter oF = OrderFilter.Instance(FilterTypes.WorkingOrder, PRI_oFilterWO, this);
                oF.TopMost = this.TopMost;
                oF.Location = AppMain.GetScreenLoc(PRI_oBnWOFilter);
                oF.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as BnWOFilterClick, but for completed orders: it passes PRI_oFilterCO and places
        /// the window at the completed-order filter button.
        /// </summary>
        private void BnCompletedOFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                OrderFilter oF = OrderFilter.Instance(FilterTypes.CompletedOrder, PRI_oFilterCO, this);
                oF.TopMost = this.TopMost;
                oF.Location = AppMain.GetScreenLoc(PRI_oBnCOFilter);
                oF.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Drops every tree-driven filter, at positions 7, 32, 155 and 63, and reloads both grids.
        /// If clearing fails, a message is shown and the grids keep their current rows.
        /// </summary>
        private void RemoveAllTreeFilter()
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    AppMain.pMessage("Error in clearing filters");
                    return;
                }

                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Selects a single exchange. Any earlier tree filters are cleared first, so choosing a new
        /// node replaces the previous selection rather than narrowing it further. Then one
        /// exact-match StringFilter at position 7 is added to both lists, and both grids are
        /// rebuilt.
        /// </summary>
        private void ApplyExchangeFilter(string sExchange)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    AppMain.pMessage("Error in clearing filters");
                    return;
                }

                CompareValues oExchangeVal = new CompareValues();
                oExchangeVal.PUB_oValue1 = sExchange;
                oExchangeVal.PUB_oValue2 = sExchange;
                StringFilter oFilt = new StringFilter();
                oFilt.Add(oExchangeVal);
                // Position 7 is one of the positions ClearTreeFilters removes, so the next tree
                // selection will take this filter out again.
                oFilt.setPosition(7);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Like ApplyExchangeFilter, but it adds two filters to both lists: the exchange at
        /// position 7 and the product at position 32. A row has to pass both filters, if the lists
        /// are applied together.
        /// </summary>
        private void ApplyProductFilter(string sExchange, string sProduct)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    AppMain.pMessage("Error in clearing filters");
                    return;
                }

                CompareValues oExchangeVal = new CompareValues();
                oExchangeVal.PUB_oValue1 = sExchange;
                oExchangeVal.PUB_oValue2 = sExchange;
                StringFilter oFilt = new StringFilter();
                oFilt.Add(oExchangeVal);
                oFilt.setPosition(7);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                CompareValues oProductVal = new CompareValues();
                oProductVal.PUB_oValue1 = sProduct;
                oProductVal.PUB_oValue2 = sProduct;
                // A new StringFilter is created for the product; reusing the exchange filter would
                // put both values into one filter at one position.
                oFilt = new StringFilter();
                oFilt.Add(oProductVal);
                oFilt.setPosition(32);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds exchange (7), product (32) and symbol (63) filters to both lists after clearing the
        /// previous tree filters, then rebuilds both grids. This is the only clear-failure path
        /// here that shows its message with an error icon.
        /// </summary>
        private void ApplyContractFilter(string sExchange, string sProduct, string sSymbol)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    AppMain.pMessage("Error in clearing filters", MessageBoxIcon.Error);
                    return;
                }                

                CompareValues oExchangeVal = new CompareValues();
                oExchangeVal.PUB_oValue1 = sExchange;
                oExchangeVal.PUB_oValue2 = sExchange;
                StringFilter oFilt = new StringFilter();
                oFilt.Add(oExchangeVal);
                oFilt.setPosition(7);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                CompareValues oProductVal = new CompareValues();
                oProductVal.PUB_oValue1 = sProduct;
                oProductVal.PUB_oValue2 = sProduct;
                oFilt = new StringFilter();
                oFilt.Add(oProductVal);
                oFilt.setPosition(32);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                CompareValues oSymbolVal = new CompareValues();
                oSymbolVal.PUB_oValue1 = sSymbol;
                oSymbolVal.PUB_oValue2 = sSymbol;
                oFilt = new StringFilter();
                oFilt.Add(oSymbolVal);
                // Position 63 is also in ClearTreeFilters' case list, so all three filters added
                // here are removed by the next tree selection.
                oFilt.setPosition(63);
                PRI_oFilterWO.Add(oFilt);
                PRI_oFilterCO.Add(oFilt);

                InfoText = "Loading orders...";
                doPopulateWO();
                doPopulateCO(MAX_ROWS);
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes filters at positions 7, 32, 155 and 63 from both lists and returns true. It
        /// returns false only when an exception was logged. In that case the lists may already be
        /// partly cleared, and callers stop without reloading.
        /// </summary>
        private bool ClearTreeFilters()
        {
            try
            {
                int iPos;

                // working //
                for (int iInd = 0; iInd < PRI_oFilterWO.Count; ++iInd)
                {
                    iPos = (PRI_oFilterWO[iInd] as BaseFilter).getPosition();
                    switch (iPos)
                    {
                        case 7:
                        case 32:
                        case 155:
                        case 63:
                            // The index is moved back after removal for the same reason as in
                            // ApplyUserFilter: without it, the entry shifted into iInd would be
                            // skipped.
                            PRI_oFilterWO.RemoveAt(iInd);
                            iInd--;
                            break;
                    }
                }

                // completed //
                for (int iInd = 0; iInd < PRI_oFilterCO.Count; ++iInd)
                {
                    iPos = (PRI_oFilterCO[iInd] as BaseFilter).getPosition();
                    switch (iPos)
                    {
                        case 7:
                        case 32:
                        case 155:
                        case 63:
                            PRI_oFilterCO.RemoveAt(iInd);
                            iInd--;
                            break;
                    }
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Removes every filter at position 27 from both lists and returns true. It returns false
        /// after logging an exception. It does not reload the grids, so a caller that wants the
        /// change shown must populate them itself.
        /// </summary>
        private bool ClearStatusFilters()
        {
            try
            {
                int iPos;

                // working //
                for (int iInd = 0; iInd < PRI_oFilterWO.Count; ++iInd)
                {
                    iPos = (PRI_oFilterWO[iInd] as BaseFilter).getPosition();
                    if (iPos == 27)
                    {
                        PRI_oFilterWO.RemoveAt(iInd);
                        iInd--;
                    }
                }

                // completed //
                for (int iInd = 0; iInd < PRI_oFilterCO.Count; ++iInd)
                {
                    iPos = (PRI_oFilterCO[iInd] as BaseFilter).getPosition();
                    if (iPos == 27)
                    {
                        PRI_oFilterCO.RemoveAt(iInd);
                        iInd--;
                    }
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion Filtering


#region Others
        /// <summary>
        /// Collects the form's current state into an SvAOData for saving: the instance count, the
        /// selected account and user, the layout of both grids, both filter lists, the keyword
        /// filter, panel visibility and heights, tab mode, the selected tab, and the two grid
        /// height percentages. An exception is logged and null is returned, so callers must handle
        /// a null result.
        /// </summary>
        public SvData GetExtendedData()
        {
            SvAOData oData;
            try
            {
                oData = new SvAOData();
                oData[SvAODataPos.InstanceCount] = ActualOrders.PUB_iInstanceCount;
                oData[SvAODataPos.Account] = this.PRI_oCbAccounts.SelectedItem;
                oData[SvAODataPos.User] = this.PRI_oCbUsers.SelectedItem;
                oData[SvAODataPos.WOGrid] = MainFrame.GetSvGridData(this.PRI_oGdWO);
                oData[SvAODataPos.COGrid] = MainFrame.GetSvGridData(this.PRI_oGdCO);
                // The filter fields are handed over as the ArrayList objects the form itself keeps
                // using.
                oData[SvAODataPos.WOFilter] = this.PRI_oFilterWO;
                oData[SvAODataPos.COFilter] = this.PRI_oFilterCO;
                oData[SvAODataPos.FilterKw] = this.PRI_oFilterKw;
                oData[SvAODataPos.WOVisible] = this.PRI_oPnlWOC.Visible;
                oData[SvAODataPos.WOHeight] = this.PRI_oPnlWOC.Height;
                oData[SvAODataPos.COHeight] = this.PRI_oPnlCOC.Height;
                oData[SvAODataPos.Tabbed] = this.PRI_bTabbed;
                oData[SvAODataPos.SelectedIndex] = this.PRI_oTbOrders.SelectedIndex;
                oData[SvAODataPos.Grid1Pc] = this.PRI_fGrid1HeightPc;
                oData[SvAODataPos.Grid2Pc] = this.PRI_fGrid2HeightPc;
                return oData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        /// <summary>
        /// Returns true only for a row whose Status cell reads exactly "Order received from client"
        /// and whose TagValue has not yet been marked PUB_bToFront. Once
        /// HandleBringIntoViewWO(oRow) sets that flag, this returns false for the row, so each row
        /// triggers the scroll timer at most once.
        /// </summary>
        private bool CanBeScrolledToFront(DataRow oRow)
        {
            try
            {
                string sStatus = (oRow as CellRow).Cells["Status"].Value as string;
                if (sStatus != "Order received from client")
                {
                    return false;
                }
                // A row without a TagValue never qualifies.
                TagValue oTag = oRow.Tag as TagValue;
                if (oTag == null)
                {
                    return false;
                }
                if (!oTag.PUB_bToFront)
                {
                    return true;
                }
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string GetToken()
        {
            return null;
        }

        /// <summary>
        /// Handles order notifications; message types other than NotifyMsg.ORDER are ignored. For
        /// an ORDER message, the working grid is updated first and its count is refreshed, and then
        /// the completed grid is updated the same way. In each grid the order's row is added,
        /// refreshed or removed depending on whether the order still passes that grid's filters and
        /// keyword. Every exception is logged and ends the handling of that message.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sOrderId = oMsg.sKey;
                DataRow oRow = null;

                // Notifications can arrive while the form is closing. Touching the grids of a
                // disposed form would throw, so the message is dropped.
                if (this.Disposing || this.IsDisposed)
                {
                    return;
                }
                
                OrderRecord oOrder;

                switch (oMsg.iMessage)
                {
                    case NotifyMsg.ORDER:                        

                        // manage working orders //
                        if (AppMain.PUB_oOrderStore.QualifyWO(sOrderId, PRI_oFilterWO, PRI_oFilterKw))
                        {                            
                            // The order is fetched only after the order store says it qualifies.
                            // The Contains result is not checked, so a key missing from the store
                            // leaves oOrder unusable for the calls below.
                            AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrder);

                            // The row is already known under its order id, so it is refreshed in
                            // place (bNew false). It is scrolled to the front only while
                            // CanBeScrolledToFront still allows it.
                            if (PRI_oTagListWO.ContainsKey(sOrderId))
                            {
                                oRow = PRI_oTagListWO[sOrderId];
                                PopulateRowWO(sOrderId, oOrder, oRow, false);
                                if (CanBeScrolledToFront(oRow))
                                {
                                    HandleBringIntoViewWO(oRow);
                                }
                            }
                            else
                            {
                                // A row may be listed under the order's USER_TAG value instead of
                                // its order id. In that case the row is repopulated, its key in
                                // PRI_oTagListWO is moved from the user tag to sOrderId, and it
                                // keeps its place in the grid.
                                if (PRI_oTagListWO.ContainsKey(oOrder.Get(OrderDataPositions.USER_TAG)))
                                {
                                    oRow = PRI_oTagListWO[oOrder.Get(OrderDataPositions.USER_TAG)];
                                    PopulateRowWO(sOrderId, oOrder, oRow, true);
                                    PRI_oTagListWO.Remove(oOrder.Get(OrderDataPositions.USER_TAG));
                                    (oRow as CellRow).EndEdit();
                                    PRI_oTagListWO.Add(sOrderId, oRow);
                                }
                                else
                                {
                                    // This is a new row for an unseen order. If PopulateRowWO
                                    // fails, the blank row is removed and the method returns,
                                    // which skips the completed-grid update for this message.
                                    oRow = PRI_oGdWO.DataRows.AddNew();
                                    if (!PopulateRowWO(sOrderId, oOrder, oRow, true))
                                    {
                                        PRI_oGdWO.DataRows.Remove(oRow);
                                        return;
                                    }
                                    (oRow as CellRow).EndEdit();
                                    PRI_oTagListWO.Add(sOrderId, oRow);
                                    HandleBringIntoViewWO(oRow);
                                }
                            }
                        }
                        else
                        {                            
                            // The order no longer qualifies, so its row is dropped, whether it is
                            // listed under the order id or under its USER_TAG. Rows are removed by
                            // their current Index, which is why the tag list must always map to
                            // rows still in the grid.
                            if (PRI_oTagListWO.ContainsKey(sOrderId))
                            {
                                PRI_oGdWO.DataRows.RemoveAt(PRI_oTagListWO[sOrderId].Index);
                                PRI_oTagListWO.Remove(sOrderId);
                            }
                            else
                            {      
                                AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrder);                          
                                if (PRI_oTagListWO.ContainsKey(oOrder.Get(OrderDataPositions.USER_TAG)))
                                {
                                    PRI_oGdWO.DataRows.RemoveAt(PRI_oTagListWO[oOrder.Get(OrderDataPositions.USER_TAG)].Index);
                                    PRI_oTagListWO.Remove(oOrder.Get(OrderDataPositions.USER_TAG));
                                }                                
                            }                            
                        }
                        this.UpdateCount(PRI_oGdWO.DataRows.Count, CountType.WorkingOrders);

                        // manage completed orders //
                        if (!PRI_oGdCO.IsHandleCreated)
                        {
                            return;
                        }

                        if (AppMain.PUB_oOrderStore.QualifyCO(sOrderId, PRI_oFilterCO, PRI_oFilterKw))
                        {

                            AppMain.PUB_oOrderStore.Contains(sOrderId, out oOrder);
                            if (PRI_oTagListCO.ContainsKey(sOrderId))
                            {
                                oRow = PRI_oTagListCO[sOrderId];
                                PopulateRowCO(sOrderId, oOrder, oRow, false);
                            }
                            else
                            {
                                // The completed grid holds at most MAX_ROWS rows. When it is full,
                                // the row at index 0 is removed, along with its key taken from
                                // that row's TagValue, before the new row is added. So a grid at
                                // MAX_ROWS rows stays at MAX_ROWS after an insert.
                                if (PRI_oTagListCO.Count >= MAX_ROWS)
                                {
                                    PRI_oTagListCO.Remove(((PRI_oGdCO.DataRows[0] as GridElement).Tag as TagValue).PUB_oKey as string);
                                    PRI_oGdCO.DataRows.RemoveAt(0);
                                }
                                oRow = PRI_oGdCO.DataRows.AddNew();
                                if (!PopulateRowCO(sOrderId, oOrder, oRow, true))
                                {
                                    PRI_oGdCO.DataRows.Remove(oRow);
                                    return;
                                }
                                (oRow as CellRow).EndEdit();
                                PRI_oTagListCO.Add(sOrderId, oRow);
                                // The completed-grid scroll brings the first sorted row into view
                                // rather than the new row.
                                HandleBringIntoViewCO();
                            }
                        }
                        else
                        {                            
                            if (PRI_oTagListCO.ContainsKey(sOrderId))
                            {
                                PRI_oGdCO.DataRows.RemoveAt(PRI_oTagListCO[sOrderId].Index);
                                PRI_oTagListCO.Remove(sOrderId);
                            }
                        }
                        this.UpdateCount(PRI_oGdCO.DataRows.Count, CountType.CompletedOrders);
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Brings the first row in the completed grid's current sort order into view, but only
        /// while PRI_bCanBringIntoViewCO is set and the grid is visible. Exceptions from
        /// BringIntoView are swallowed in the inner catch, so they are not even logged.
        /// </summary>
        private void HandleBringIntoViewCO()
        {
            try
            {
                if (!PRI_bCanBringIntoViewCO)
                {
                    return;
                }

                ReadOnlyDataRowList oRows = PRI_oGdCO.GetSortedDataRows(true);
                if (oRows.Count > 0 && PRI_oGdCO.Visible)
                {
                    try
                    {
                        oRows[0].BringIntoView();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The working-grid version of HandleBringIntoViewCO, except that here a BringIntoView
        /// exception reaches the outer catch and is logged.
        /// </summary>
        private void HandleBringIntoViewWO()
        {
            try
            {
                if (!PRI_bCanBringIntoViewWO)
                {
                    return;
                }

                ReadOnlyDataRowList oRows = PRI_oGdWO.GetSortedDataRows(true);
                if (oRows.Count > 0 && PRI_oGdWO.Visible)
                {
                    oRows[0].BringIntoView();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// It does not scroll directly. If oRow is first in the working grid's sorted order, it
        /// marks the row's TagValue with PUB_bToFront and starts PRI_oTmScroll if that timer is
        /// stopped. For any other row, or when bringing rows into view is off, nothing happens.
        /// </summary>
        private void HandleBringIntoViewWO(DataRow oRow)
        {
            try
            {
                if (!PRI_bCanBringIntoViewWO)
                {
                    return;
                }

                ReadOnlyDataRowList oRows = PRI_oGdWO.GetSortedDataRows(true);
                if (oRows.Count > 0 && PRI_oGdWO.Visible)
                {
                    if (oRows[0] == oRow)
                    {
                        ((oRow.Tag as TagValue).PUB_bToFront) = true;
                        if (!PRI_oTmScroll.Enabled)
                        {
                            PRI_oTmScroll.Enabled = true;
                        }
                    } 
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Pressing Return in a cell opens the order history for that row, passing the key and
        /// completed flag stored in the row's TagValue. Other keys are ignored.
        /// </summary>
        private void oCell_KeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                switch (oArgs.KeyCode)
                {
                    case Keys.Return:
                        TagValue oTag = (oCell.ParentRow as GridElement).Tag as TagValue;
                        this.ShowOrderHistory(oTag.PUB_oKey as string, oTag.PUB_bCompleted, false);
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }      

        /// <summary>
        /// A left double-click opens the order history for the row. A single right-click opens a
        /// context menu. A single left click on the "Contract Name" cell records the click point in
        /// PRI_oMouseLocation. Other click combinations do nothing.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;

                if (oArgs.Clicks == 2)
                {
                    TagValue oTag = (oCell.ParentRow as GridElement).Tag as TagValue;

                    if (oArgs.Button == MouseButtons.Left)
                    {
                        ShowOrderHistory(oTag.PUB_oKey as string, oTag.PUB_bCompleted, false);
                    }
                }

                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Right)
                {
                    GridControl oG = (oCell as GridElement).GridControl;                    
                    // With several rows selected, the multi-row menu PRI_oMnuOrder2 is shown, and
                    // its working-order items are visible only when the click came from the
                    // working grid.
                    if (oG.SelectedRows.Count > 1)
                    {
                        this.SetVisibleWOMenuItems2(oG == PRI_oGdWO);
                        this.PRI_oMnuOrder2.Show(oG, oG.PointToClient(Control.MousePosition));
                    }
                    else
                    {
                        if (oG == PRI_oGdWO)
                        {
                            // With at most one row selected, the selection is replaced by the
                            // clicked row and that row becomes current, so the single-order menu
                            // acts on the row under the mouse.
                            SetVisibleWOMenuItems(true);
                            SetUserTagText(oCell);
                            PRI_oGdWO.SelectedRows.Clear();
                            PRI_oGdWO.SelectedRows.Add(oCell.ParentRow);
                            PRI_oGdWO.CurrentRow = oCell.ParentRow;
                            this.PRI_oMnuOrder.Show((PRI_oGdWO as GridEx), (PRI_oGdWO as GridEx).PointToClient(Control.MousePosition));
                        }
                        else
                        {
                            SetVisibleWOMenuItems(false);
                            PRI_oGdCO.SelectedRows.Clear();
                            PRI_oGdCO.SelectedRows.Add(oCell.ParentRow);
                            PRI_oGdCO.CurrentRow = oCell.ParentRow;
                            this.PRI_oMnuOrder.Show((PRI_oGdCO as GridEx), (PRI_oGdCO as GridEx).PointToClient(Control.MousePosition));
                        }
                    }                    
                }

                else if (oArgs.Clicks == 1 && oArgs.Button == MouseButtons.Left)
                {
                    if (oCell.FieldName == "Contract Name")
                    {
                        PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shows or hides the working-order items of the multi-row menu. For a user whose sUserType
        /// equals the SALES_REP value, PRI_oMnuManCancel2 is left as it was, so whatever visibility
        /// it already had stays in place.
        /// </summary>
        private void SetVisibleWOMenuItems2(bool bVisible)
        {
            try
            {
                PRI_oMnuSep21.Visible = bVisible;
                PRI_oMnuCancelOrder2.Visible = bVisible;
                this.PRI_oMnuCreateOCO.Visible = bVisible;
                this.PRI_oMnuSep25.Visible = bVisible;                
                if(AppMain.PUB_oLoginDetails.sUserType != ((int) LoginDetails.UserType.SALES_REP).ToString())
                {
                    PRI_oMnuManCancel2.Visible = bVisible;
                }                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Single-row counterpart of SetVisibleWOMenuItems2: it toggles the modify, cancel,
        /// extra-modify and separator items, and it leaves PRI_oMnuManualCancel untouched for
        /// SALES_REP users.
        /// </summary>
        private void SetVisibleWOMenuItems(bool bVisible)
        {
            try
            {
                this.PRI_oMnuModifyOrder.Visible = bVisible;
                this.PRI_oMnuSep12.Visible = bVisible;
                this.PRI_oMnuSep5.Visible = bVisible;
                this.PRI_oMnuCancelOrder.Visible = bVisible;
                this.PRI_oMnuModifyExtra.Visible = bVisible;
                if (AppMain.PUB_oLoginDetails.sUserType != ((int)LoginDetails.UserType.SALES_REP).ToString())
                {
                    PRI_oMnuManualCancel.Visible = bVisible;
                }                
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns a new, empty list on each call, so the starting working-order filter lets every
        /// order through unless other filters are added.
        /// </summary>
        public static ArrayList getInitialFilterWO()
        {
            try
            {
                ArrayList oFilters = new ArrayList();

                return oFilters;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }

        /// <summary>
        /// Same as getInitialFilterWO: each call returns a new empty list for the completed orders.
        /// </summary>
        public static ArrayList getInitialFilterCO()
        {
            try
            {
                ArrayList oFilters = new ArrayList();

                return oFilters;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }

        /// <summary>
        /// Replaces PRI_oFilterWO with a new empty list. Any dialog or saved state still holding
        /// the old list keeps its filters, because that old list itself is not cleared.
        /// </summary>
        public void InitiateFilterWO()
        {
            try
            {
                PRI_oFilterWO = getInitialFilterWO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void InitiateFilterCO()
        {
            try
            {
                PRI_oFilterCO = getInitialFilterCO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds the working grid from scratch. It asks the order store for the keys that pass
        /// PRI_oFilterWO and the keyword filter, clears rows and the tag list, and adds one row per
        /// key. If the grid has no window handle yet, it returns at once and leaves the grid and
        /// tag list as they were.
        /// </summary>
        public void doPopulateWO()
        {
            try
            {
                if (!PRI_oGdWO.IsHandleCreated)
                {
                    return;
                }

                List<String> oKeys;
                AppMain.PUB_oOrderStore.FilterDataWO(
                    PRI_oFilterWO, out oKeys, PRI_oFilterKw);
                // The tag list and the grid rows are cleared together, because OnGenNotify removes
                // rows by the Index of the row stored in the tag list.
                PRI_oTagListWO.Clear();

                PRI_oGdWO.DataRows.Clear();
                this.UpdateCount(0, CountType.WorkingOrders);
                DataRow oRow;
                OrderRecord oOrder = null;
                for (int i = 0; i < oKeys.Count; ++i)
                {
                    AppMain.PUB_oOrderStore.Contains(oKeys[i], out oOrder);
                    oRow = PRI_oGdWO.DataRows.AddNew();
                    // A row whose population fails is removed and left out of the tag list, so
                    // later notifications treat that order as new.
                    if (!PopulateRowWO(oKeys[i], oOrder, oRow, true))
                    {
                        PRI_oGdWO.DataRows.Remove(oRow);
                    }
                    else
                    {
                        (oRow as CellRow).EndEdit();
                        PRI_oTagListWO.Add(oKeys[i], oRow);
                    }
                }

                HandleBringIntoViewWO();
                PRI_oGdWO.SelectedRows.Clear();
                // The final count shown is the number of keys FilterDataWO returned.
                this.UpdateCount(oKeys.Count, CountType.WorkingOrders);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds the completed grid with at most iMax rows taken in the order FilterDataCO
        /// returns the keys. Column sorting is taken off during the fill and put back afterwards,
        /// inside BeginInit/EndInit, so rows are added without being re-sorted one by one. The
        /// "max" label is updated only when iMax is not above MAX_ROWS.
        /// </summary>
        public void doPopulateCO(int iMax = MAX_ROWS)
        {
            try
            {
                List<string> oKeys;
                DataRow oRow;
                OrderRecord oOrder = null;
                ArrayList oSortedHdrs = new ArrayList();
                ArrayList oSortTypes = new ArrayList();

                if (!PRI_oGdCO.IsHandleCreated)
                {
                    return;
                }

                AppMain.PUB_oOrderStore.FilterDataCO(PRI_oFilterCO,
                    out oKeys, PRI_oFilterKw);

                PRI_oGdCO.BeginInit();
                PRI_oTagListCO.Clear();

                PRI_oGdCO.DataRows.Clear();
                this.UpdateCount(0, CountType.CompletedOrders);
                // The sort column and its direction (true for ascending) are saved in two parallel
                // lists whose indexes match, so they can be added back in the same order below.
                for (int i = 0; i < PRI_oGdCO.SortedColumns.Count; ++i)
                {
                    oSortedHdrs.Add(PRI_oGdCO.SortedColumns[i]);
                    oSortTypes.Add(PRI_oGdCO.SortedColumns[i].SortDirection == SortDirection.Ascending);
                }
                PRI_oGdCO.SortedColumns.Clear();

                // The loop stops at whichever limit comes first. For example, with iMax equal to
                // MAX_ROWS and three more keys than that, only the first MAX_ROWS keys get rows.
                for (int i = 0; i < oKeys.Count && i < iMax; ++i)
                {
                    AppMain.PUB_oOrderStore.Contains(oKeys[i], out oOrder);
                    oRow = PRI_oGdCO.DataRows.AddNew();
                    if (!PopulateRowCO(oKeys[i], oOrder, oRow, true))
                    {
                        PRI_oGdCO.DataRows.Remove(oRow);
                    }
                    else
                    {
                        (oRow as CellRow).EndEdit();
                        PRI_oTagListCO.Add(oKeys[i], oRow);
                    }
                }

                // The saved sort columns are added back in their original order, so the first
                // saved column remains the primary sort.
                for (int i = 0; i < oSortedHdrs.Count; ++i)
                {
                    PRI_oGdCO.SortedColumns.Add(
                        oSortedHdrs[i] as Xceed.Grid.Column, (bool)oSortTypes[i]);
                }
                oSortTypes.Clear();
                oSortedHdrs.Clear();

                PRI_oGdCO.EndInit();
                HandleBringIntoViewCO();
                PRI_oGdCO.SelectedRows.Clear();
                this.UpdateCount(PRI_oGdCO.DataRows.Count, CountType.CompletedOrders);

                // With iMax at or below MAX_ROWS, the label shows whenever more keys matched than
                // MAX_ROWS. For example, with MAX_ROWS + 3 matches, the label is shown and the
                // extra rows are not loaded. A larger iMax leaves the label's visibility
                // unchanged.
                if (iMax <= MAX_ROWS)
                {
                    if (oKeys.Count > MAX_ROWS)
                    {
                        this.PRI_oLblMax.Visible = true;
                    }
                    else
                    {
                        this.PRI_oLblMax.Visible = false;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Writes each working-grid column's value for the order into the row and sets the row's
        /// colour and TagValue. It returns false if the grid is disposed or an exception is logged;
        /// callers then remove a new row or skip the update. The value for a column is looked up by
        /// the cell's field name together with the int stored in the column's Tag.
        /// </summary>
        private bool PopulateRowWO(String sKey, OrderRecord oOrder, CellRow oRow, bool bNew)
        {
            try
            {
                if (this.PRI_oGdWO.IsDisposed)  // race condition
                {
                    return false;
                }

                String sData;
                // The FPRICE_TO_QPRICE value is read once per row and passed to every column
                // lookup.
                String sPrec = oOrder.Get(OrderDataPositions.FPRICE_TO_QPRICE);
                String sColChaName;
                int iId;
                OrderType oOrdType;

                for (int iCol = 0; iCol < PRI_oGdWO.Columns.Count; ++iCol)
                {
                    // Every working-grid column must carry an int in its Tag; any other Tag makes
                    // this cast throw, and the row is then reported as failed.
                    iId = (int)PRI_oGdWO.Columns[iCol].Tag;
                    Cell oC = oRow.Cells[iCol];
                    sColChaName = oC.FieldName;

                    sData = GetColumnDataWO(oOrder, sColChaName, sPrec, iId);
                    // The cell is written only when its value changes, so repeated notifications
                    // for an unchanged order leave the cells as they are.
                    if (sData != (string)oC.Value)
                    {
                        oC.Value = sData;
                    }
                }

                // A new row gets a TagValue marked not completed. An existing TagValue keeps its
                // other fields, such as PUB_bToFront, and only its order type and key are updated.
                // This is how a row re-keyed from its USER_TAG in OnGenNotify ends up carrying the
                // real order id.
                if (oRow.Tag == null)
                {
                    oOrdType = ApplyRowColorWO(oRow);
                    oRow.Tag = new TagValue(sKey, oOrdType, false);
                }
                else
                {
                    oOrdType = ((TagValue)oRow.Tag).PUB_oOrderType = ApplyRowColorWO(oRow);
                    ((TagValue)oRow.Tag).PUB_oKey = sKey;
                }

                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Completed-grid counterpart of PopulateRowWO. It fills the cells that have changed,
        /// applies the row colour, and then either updates the TagValue passed in or, when none is
        /// given, sets a new TagValue marked completed. With no TagValue passed in, the row's
        /// existing tag is replaced.
        /// </summary>
        private bool PopulateRowCO(String sKey, OrderRecord oOrder, CellRow oRow, bool bNew, TagValue oTag = null)
        {
            try
            {
                if (this.PRI_oGdCO.IsDisposed)  // race condition
                {
                    return false;
                }

                String sData;
                String sPrec = oOrder.Get(OrderDataPositions.FPRICE_TO_QPRICE);
                int iId;
                OrderType oOrdType;
                String sColChaName;
                Cell oC;

                for (int iCol = 0; iCol < PRI_oGdCO.Columns.Count; ++iCol)
                {
                    iId = (int)PRI_oGdCO.Columns[iCol].Tag;
                    oC = oRow.Cells[iCol];
                    sColChaName = oC.FieldName;

                    sData = GetColumnDataCO(oOrder, sColChaName, sPrec, iId);
                    if (sData != (string)oC.Value)
                    {
                        oC.Value = sData;
                    }
                }

                // The colour is applied after the cells are written, so ApplyRowColorCO sees the
                // row's new values.
                oOrdType = ApplyRowColorCO(oRow);
                if (oTag != null)
                {
                    oTag.PUB_oKey = sKey;
                    oTag.PUB_oOrderType = oOrdType;
                    oTag.PUB_bCompleted = true;
                }
                else
                {
                    // The callers shown here never pass oTag, so every completed row they populate
                    // gets a fresh TagValue with PUB_bCompleted set to true.
                    oRow.Tag = new TagValue(sKey, oOrdType, true);
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion Others
    }
}
