/*
 * Maintains the filters and rows of a window that shows a positions grid above a fills grid. The
 * filter lists PRI_oFilterPos and PRI_oFilterFill are shared state. Tree, account and
 * row-selection handlers add or remove BaseFilter entries by position number, then call
 * doPopulatePos or doPopulateFill to rebuild the grids. After ApplyFilter repopulates, CheckFilter
 * sets the filter buttons' images. Selecting a position row rewrites the fill filter to that row's
 * account, symbol and exchange, so the fills grid follows the selection. The row methods turn
 * position and market records into cell text, colour rows by net quantity and track token rows and
 * spread visibility.
 */
using com.prideren.omne;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Xceed.Grid;
using Xceed.Grid.Editors;
using com.prideren.omne.ose;
using Xceed.DockingWindows;
using static com.welteno.gallero.AppMain;
using static com.welteno.gallero.AppMain;
using System.Linq;

namespace com.welteno.gallero
{
    public partial class PerformanceAnalysis : SavableForm, RqCb, INotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable
    {
        #region Filters

        /// <summary>
        /// Sets the image of the per-type filter button, and of the shared PRI_oBnFilter, from the
        /// contents of a filter list. Image 3 is used when at least one filter at a listed position
        /// is present, and image 2 otherwise. For example, a positions list holding one filter at
        /// position 10 gives image 3, while an empty list gives image 2.
        /// </summary>
        void CheckFilter(ArrayList oFilter, FilterTypes oType)
        {
            try
            {
                System.Windows.Forms.Button oBnFilter = null;
                // Only Positions and Fills are handled. Any other FilterTypes value leaves every
                // button unchanged.
                if (oType == FilterTypes.Positions)
                {
                    // PRI_oBnFilter is only updated while the tab matching this filter type is
                    // showing. Otherwise oBnFilter stays null and only the per-type button
                    // changes.
                    if (PRI_oTbPos.SelectedTab == PRI_oTbnPositions)
                        oBnFilter = PRI_oBnFilter;

                    // With hide-flat on, the buttons show image 3 whatever the list holds, so the
                    // list is not scanned at all.
                    if (PRI_bHideFlat)
                    {
                        PRI_oBnPositionsFilter.ImageIndex = 3;
                        if (oBnFilter != null)
                            oBnFilter.ImageIndex = 3;
                    }
                    else
                    {
                        // The first filter at position 0, 9, 10, 11 or 12 sets image 3 and returns
                        // at once. Filters at any other position are skipped.
                        for (int i = 0; i < oFilter.Count; i++)
                        {
                            switch (((BaseFilter)oFilter[i]).getPosition())
                            {
                                case 0:
                                case 9:
                                case 10:
                                case 11:
                                case 12:

                                    PRI_oBnPositionsFilter.ImageIndex = 3;
                                    if (oBnFilter != null)
                                        oBnFilter.ImageIndex = 3;
                                    return;
                                default:
                                    continue;
                            }
                        }

                        // Reached only when no filter in the list matched, which includes an empty
                        // list.
                        if (oBnFilter != null)
                            oBnFilter.ImageIndex = 2;
                        PRI_oBnPositionsFilter.ImageIndex = 2;
                    }
                }
                else if (oType == FilterTypes.Fills)
                {
                    if (PRI_oTbPos.SelectedTab == PRI_oTbnFills)
                        oBnFilter = PRI_oBnFilter;

                    BaseFilter oFilter1;
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        // The as cast gives null for an entry that is not a BaseFilter. Then
                        // getPosition throws, the exception is logged below, and the images keep
                        // their previous values.
                        oFilter1 = oFilter[i] as BaseFilter;
                        var fPos = oFilter1.getPosition();
                        // A filter at position 31 is enough on its own to set image 3, whatever
                        // its compare values are.
                        if (fPos == 31)
                        {
                            PRI_oBnFillsFilter.ImageIndex = 3;
                            if (oBnFilter != null)
                                oBnFilter.ImageIndex = 3;
                            return;
                        }

                        // A fill-size filter only counts if its first compare value differs from
                        // the default range. Any further entries in oParams are not checked.
                        if (fPos == FillDataPositions.FILL_SIZE)
                        {
                            var oParams = oFilter1.getCompareParams();
                            if (oParams.Count > 0 && !IsDefaultFillQtyFilter(oParams[0] as CompareValues))
                            {
                                PRI_oBnFillsFilter.ImageIndex = 3;
                                if (oBnFilter != null)
                                    oBnFilter.ImageIndex = 3;
                                return;
                            }
                        }
                    }

                    if (oBnFilter != null)
                        oBnFilter.ImageIndex = 2;
                    PRI_oBnFillsFilter.ImageIndex = 2;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed. Button images keep whatever was last
                // assigned before the throw.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns true when the fill quantity filter still holds its default: the first value is
        /// "1" and the second is infinity or not a number. CheckFilter and CheckFilterInd use this
        /// so that a default filter does not change the button image.
        /// </summary>
        private bool IsDefaultFillQtyFilter(CompareValues oCv)
        {
            try
            {
                var f1 = oCv.PUB_oValue1.ToString();
                var val = oCv.PUB_oValue2.ToString();

                // Worked cases: ("1", "Infinity") gives true, because the comparison is
                // case-insensitive. ("1", "") gives true, because TryParse fails. ("1", "500")
                // parses, so it gives false. ("2", "Infinity") gives false, because the first
                // value must be exactly "1".
                if (f1 == "1" && (val.ToLower() == "infinity" || val == float.PositiveInfinity.ToString() || !float.TryParse(val, out _)))
                    return true;

                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // On an exception, such as a null oCv or a null value, the filter is treated as
                // default, so it does not set image 3.
                return true;
            }
        }

        /// <summary>
        /// Same test as CheckFilter, but it updates only PRI_oBnFilter and ignores hide-flat and
        /// the selected tab. Fill quantity is matched by the literal 12 here, not by
        /// FillDataPositions.FILL_SIZE.
        /// </summary>
        void CheckFilterInd(ArrayList oFilter, FilterTypes oType)
        {
            try
            {
                // Unlike CheckFilter, hide-flat is not consulted here. So with only hide-flat set,
                // the image still becomes 2.
                if (oType == FilterTypes.Positions)
                {
                    int iPos;
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        // This is a direct cast, so a non-BaseFilter entry throws
                        // InvalidCastException. It is logged below and the image is left
                        // unchanged.
                        iPos = ((BaseFilter)oFilter[i]).getPosition();
                        if (iPos == 9 || iPos == 0 || iPos == 10 || iPos == 11 || iPos == 12)
                        {
                            PRI_oBnFilter.ImageIndex = 3;
                            return;
                        }
                    }
                    // Also reached for an empty list.
                    PRI_oBnFilter.ImageIndex = 2;
                }
                else if (oType == FilterTypes.Fills)
                {
                    ArrayList oParams;
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        if (((BaseFilter)oFilter[i]).getPosition() == 31)
                        {
                            PRI_oBnFilter.ImageIndex = 3;
                            return;
                        }

                        // Each entry at position 12 is checked through its first compare value
                        // only, in the same way as the FILL_SIZE test in CheckFilter.
                        if (((BaseFilter)oFilter[i]).getPosition() == 12)
                        {
                            oParams = ((BaseFilter)oFilter[i]).getCompareParams();
                            if (oParams.Count > 0 && !IsDefaultFillQtyFilter(oParams[0] as CompareValues))
                            {
                                PRI_oBnFilter.ImageIndex = 3;
                                return;
                            }
                        }
                    }

                    PRI_oBnFilter.ImageIndex = 2;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Applies a filter result to one grid. It stores the list only when bCancel is true,
        /// repopulates the grid, then updates the button images from oFilter. When bCancel is
        /// false, the stored list is not reassigned, and oFilter is only used for the button
        /// images.
        /// </summary>
        public void ApplyFilter(ArrayList oFilter, FilterTypes oType, bool bHideFlat = false, bool bCancel = false)
        {
            try
            {
                if (oType == FilterTypes.Positions)
                {
                    // Restores the given list as the stored positions filter.
                    if (bCancel)
                        PRI_oFilterPos = oFilter;
                    // Hide-flat is overwritten on every positions call, and it defaults to false
                    // when the argument is omitted.
                    PRI_bHideFlat = bHideFlat;

                    InfoText = "Loading positions...";
                    doPopulatePos();
                    // This runs after doPopulatePos. So the images reflect the new filter even if
                    // repopulation leaves no rows.
                    CheckFilter(oFilter, oType);                    
                    InfoText = null;

                    // When the new position filter leaves no row selected, the fills grid, its tag
                    // list and its count are all cleared. This matches
                    // GdPositionsSelectedRowChanged, which narrows fills to the selected position.
                    if (PRI_oGdPositions.SelectedRows.Count == 0)
                    {
                        PRI_oTagListFill.Clear();
                        PRI_oGdFills.DataRows.Clear();
                        UpdateCount(0, CountType.Fills);
                    }
                }
                else if (oType == FilterTypes.Fills)
                {
                    // The fills list is stored only when bCancel is true, the same as in the
                    // positions branch. No hide-flat flag applies to fills.
                    if (bCancel)
                        PRI_oFilterFill = oFilter;

                    InfoText = "Loading fills...";
                    doPopulateFill();
                    CheckFilter(oFilter, oType);
                    InfoText = null;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Reacts to a committed choice in the accounts combo box. Choosing "Filtered" reveals the
        /// account filter button and opens the filter. Choosing " ALL" hides it and drops every
        /// account-related filter from both lists.
        /// </summary>
        void CbAccountsSelectionCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                // A commit with no item selected is ignored.
                if (PRI_oCbAccounts.SelectedIndex == -1) return;

                bool bFilterChanged = false;
                int iFPos;

                if (PRI_oCbAccounts.SelectedItem.ToString() == "Filtered")
                {
                    if (!PRI_oBnAccountFilter.Visible)
                    {
                        PRI_oBnAccountFilter.Visible = true;
                        // BeginInvoke defers ShowAccountFilter until this event handler has
                        // returned.
                        BeginInvoke(new MethodInvoker(ShowAccountFilter));
                    }
                }
                else if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
                {
                    // Cleanup only happens when the button is visible, which means the previous
                    // choice was "Filtered". Selecting " ALL" twice does nothing the second time.
                    if (PRI_oBnAccountFilter.Visible)
                    {
                        PRI_oBnAccountFilter.Visible = false;
                        // The account filter form is shared through AppMain. It is closed only if
                        // it is showing and this window owns it.
                        if (AppMain.PUB_oAccFilter.Visible && AppMain.PUB_oAccFilter.Owner == this)
                            AppMain.PUB_oAccFilter.Close();

                        // Removes position filters on account or account type. The i-- after
                        // RemoveAt makes sure the entry that slides into slot i is also checked.
                        for (int i = 0; i < PRI_oFilterPos.Count; i++)
                        {
                            iFPos = ((BaseFilter)PRI_oFilterPos[i]).getPosition();
                            if (iFPos == PositionAttributes.pdAccount || iFPos == PositionAttributes.pdAccountType)
                            {
                                PRI_oFilterPos.RemoveAt(i);
                                i--;
                                bFilterChanged = true;
                            }
                        }

                        // Removes fill filters at positions 0, 8, 44 and 51, which include the
                        // account, symbol and exchange filters added on row selection. The same
                        // i-- step keeps neighbouring entries from being skipped.
                        for (int i = 0; i < PRI_oFilterFill.Count; i++)
                        {
                            iFPos = ((BaseFilter)PRI_oFilterFill[i]).getPosition();
                            switch (iFPos)
                            {
                                case 0:
                                case 8:
                                case 44:
                                case 51:
                                    PRI_oFilterFill.RemoveAt(i);
                                    i--;
                                    bFilterChanged = true;
                                    break;
                            }
                        }

                        // Both grids are repopulated only when a filter was actually removed.
                        if (bFilterChanged)
                        {
                            InfoText = "Loading positions and fills...";
                            doPopulatePos();
                            doPopulateFill();
                            InfoText = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens the positions filter form on the live positions filter list and the current
        /// hide-flat flag. The form takes this window's TopMost setting and is placed at the
        /// button's screen location.
        /// </summary>
        void BnPositionsFilterClick(object oSender, EventArgs oArgs)
        {
            try {
                PositionFilter oForm = PositionFilter.Instance(PRI_oFilterPos, PRI_bHideFlat, this);
                oForm.TopMost = this.TopMost;
                oForm.Location = AppMain.GetScreenLoc(PRI_oBnPositionsFilter);
                oForm.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Opens the fills filter form on the live fills filter list, placed at the fills filter
        /// button.
        /// </summary>
        void BnFillsFilterClick(object oSender, EventArgs oArgs)
        {
            try {
                FillsFilter oForm = FillsFilter.Instance(PRI_oFilterFill, this);
                oForm.TopMost = this.TopMost;
                oForm.Location = AppMain.GetScreenLoc(PRI_oBnFillsFilter);
                oForm.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        void ExitAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ExitAll();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// Sends an exit-position request for each account named in the position filter at position
        /// 36. It needs the privilege check to pass and a specific account selection in place of "
        /// ALL".
        /// </summary>
        void ExitAll()
        {
            try
            {
                if (!CheckPrivilege())
                    return;

                if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
                {
                    pMessage("Select an account");
                    return;
                }

                // The compare values of the account filter are read as account names through
                // PUB_oValue1. An empty list sends nothing.
                ArrayList oAccounts = GetAccounts();
                string sAcc;

                AccountRecord oAccData;
                for (int i = 0; i < oAccounts.Count; i++)
                {
                    sAcc = ((CompareValues)oAccounts[i]).PUB_oValue1 as string;
                    // Accounts missing from the account store are skipped without a message.
                    if (AppMain.PUB_oAccountStore.Contains(sAcc, out oAccData))
                    {
                        // Fields 24 and 6 of the account record are passed with the login details.
                        // A result other than 1 stops the loop, so the accounts after it get no
                        // request.
                        if (AppMain.PUB_oOmneConn.ExitAllPosition(oAccData.Get(24), AppMain.PUB_oLoginDetails.sFCMID, oAccData.Get(6), AppMain.PUB_oLoginDetails.sUserType, GetWindowName(), this, "Exit Position") == 1)
                            AppMain.PUB_oMainFrame.UpdateStatus("Exit Position sent. " + oAccData.Get(24), null, false);
                        else
                            return;
                    }
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the compare parameters of the first positions filter at position 36. It returns
        /// a new empty list when there is no such filter or on error.
        /// </summary>
        ArrayList GetAccounts()
        {
            try
            {
                var oFilter = PRI_oFilterPos;
                int iLen = oFilter.Count;
                for (int i = 0; i < iLen; i++)
                {
                    // Only the first match is used. The list returned is the filter's own
                    // parameter list, not a copy.
                    if (((BaseFilter)oFilter[i]).getPosition() == 36)
                        return ((BaseFilter)oFilter[i]).getCompareParams();
                }

                return new ArrayList();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return new ArrayList();
            }
        }

        /// <summary>
        /// Narrows the fills grid to the first selected position. It removes the earlier selection
        /// filters and adds exact account, symbol and exchange filters, then repopulates fills.
        /// </summary>
        void GdPositionsSelectedRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                var oSelCells = PRI_oGdPositions.SelectedRows;
                if (oSelCells.Count == 0)
                    return;

                var oRow = oSelCells[0];
                // Each position row's tag is expected to be a TagValue keyed by the position store
                // key. A row without one throws here, and the exception is logged.
                string sKey = (oRow.Tag as TagValue).PUB_oKey as string;

                // Removes fill filters at positions 0, 8, 44 and 51. The i-- step re-checks the
                // slot that the next entry shifts into.
                for (int i = 0; i < PRI_oFilterFill.Count; i++)
                {
                    switch (((BaseFilter)PRI_oFilterFill[i]).getPosition())
                    {
                        case 0:
                        case 8:
                        case 44:
                        case 51:
                            PRI_oFilterFill.RemoveAt(i);
                            i--;
                            break;
                        default:
                            continue;
                    }
                }

                PositionRecord oPos;
                // If the key is no longer in the store, the old filters are still removed, but
                // fills are not repopulated.
                if (AppMain.PUB_oPositionStore.Contains(sKey, out oPos))
                {
                    // Both compare values are set to the same account string. Symbol and exchange
                    // are set the same way below.
                    CompareValues oValue = new CompareValues();
                    oValue.PUB_oValue1 = oPos.Get(PositionAttributes.pdAccount);
                    oValue.PUB_oValue2 = oValue.PUB_oValue1;

                    StringFilter oData = new StringFilter();
                    oData.Add(oValue);
                    // Position 51 carries the account, 44 the symbol and 8 the exchange. These are
                    // the same positions that the removal loop above clears.
                    oData.setPosition(51);
                    PRI_oFilterFill.Add(oData);

                    oValue = new CompareValues();
                    oValue.PUB_oValue1 = oPos.Get(PositionAttributes.pdSymbol);
                    oValue.PUB_oValue2 = oValue.PUB_oValue1;

                    oData = new StringFilter();
                    oData.Add(oValue);
                    oData.setPosition(44);
                    PRI_oFilterFill.Add(oData);

                    oValue = new CompareValues();
                    oValue.PUB_oValue1 = oPos.Get(PositionAttributes.pdExchange);
                    oValue.PUB_oValue2 = oValue.PUB_oValue1;

                    oData = new StringFilter();
                    oData.Add(oValue);
                    oData.setPosition(8);
                    PRI_oFilterFill.Add(oData);

                    // Runs once, after all three filters have been added.
                    doPopulateFill();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Changes the market data subscription for one instrument. The token is built from
        /// exchange and symbol.
        /// </summary>
        private void ChangeSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                var sToken = AppMain.generateToken(sExchange, sSymbol);
                // The found flag is ignored, so oMktRec can be null when the token is not in the
                // market store, and it is passed on as it is.
                AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oMktRec);

                // Three calls are made: a general one, then one each with 22 and 25. All of them
                // use the same WatchNature.
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRec, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRec, 22, false, oWatch, null);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRec, 25, false, oWatch, null);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Resolves a position key to its symbol and exchange and forwards them. An unknown key
        /// does nothing.
        /// </summary>
        private void ChangeSubCount(string sPosKey, WatchNature oWatch)
        {
            try
            {
                PositionRecord oPosData;
                if (AppMain.PUB_oPositionStore.Contains(sPosKey, out oPosData))
                {
                    var sSymbol = oPosData.Get(PositionAttributes.pdSymbol);
                    var sExchange = oPosData.Get(PositionAttributes.pdExchange);
                    ChangeSubCount(sSymbol, sExchange, oWatch);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Clears the exchange, product and symbol filters and repopulates positions. Other
        /// position filters, such as account filters, stay in place.
        /// </summary>
        private void RemoveAllTreeFilter()
        {
            try
            {
                // If clearing fails, the grid is not repopulated and the user is told.
                if (!ClearTreeFilters())
                {
                    pMessage("Error in clearing filters");
                    return;
                }

                doPopulatePos();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces any tree selection with a single exchange filter. Clearing first means tree
        /// filters never stack with earlier ones.
        /// </summary>
        private void ApplyExchangeFilter(string sExchange)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    pMessage("Error in clearing filters");
                    return;
                }

                CompareValues oValue = new CompareValues();
                oValue.PUB_oValue1 = sExchange;
                oValue.PUB_oValue2 = sExchange;

                StringFilter oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdExchange);
                PRI_oFilterPos.Add(oData);

                doPopulatePos();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces any tree selection with exchange and product filters, in that order.
        /// </summary>
        private void ApplyProductFilter(string sExchange, string sProduct)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    pMessage("Error in clearing filters");
                    return;
                }
                CompareValues oValue = new CompareValues();
                oValue.PUB_oValue1 = sExchange;
                oValue.PUB_oValue2 = sExchange;

                StringFilter oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdExchange);
                PRI_oFilterPos.Add(oData);

                oValue = new CompareValues();
                oValue.PUB_oValue1 = sProduct;
                oValue.PUB_oValue2 = sProduct;

                oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdProductCode);
                PRI_oFilterPos.Add(oData);

                doPopulatePos();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Replaces any tree selection with exchange, product and symbol filters. A failure to
        /// clear is shown here with an error icon.
        /// </summary>
        private void ApplyContractFilter(string sExchange, string sProduct, string sSymbol)
        {
            try
            {
                if (!ClearTreeFilters())
                {
                    pMessage("Error in clearing filters", MessageBoxIcon.Error);
                    return;
                }
                CompareValues oValue = new CompareValues();
                oValue.PUB_oValue1 = sExchange;
                oValue.PUB_oValue2 = sExchange;

                StringFilter oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdExchange);
                PRI_oFilterPos.Add(oData);

                oValue = new CompareValues();
                oValue.PUB_oValue1 = sProduct;
                oValue.PUB_oValue2 = sProduct;

                oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdProductCode);
                PRI_oFilterPos.Add(oData);

                oValue = new CompareValues();
                oValue.PUB_oValue1 = sSymbol;
                oValue.PUB_oValue2 = sSymbol;

                oData = new StringFilter();
                oData.Add(oValue);
                oData.setPosition(PositionAttributes.pdSymbol);
                PRI_oFilterPos.Add(oData);

                doPopulatePos();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Removes every positions filter on exchange, product code or symbol. It returns false
        /// only when an exception interrupts it, and by then some entries may already be removed.
        /// </summary>
        private bool ClearTreeFilters()
        {
            try
            {
                int iFPos;
                for (int i = 0; i < PRI_oFilterPos.Count; i++)
                {
                    iFPos = ((BaseFilter)PRI_oFilterPos[i]).getPosition();
                    switch (iFPos)
                    {
                        case PositionAttributes.pdExchange:
                        case PositionAttributes.pdProductCode:
                        case PositionAttributes.pdSymbol:
                            PRI_oFilterPos.RemoveAt(i);
                            i--;
                            // Inside the switch, continue moves on to the next loop step. The i--
                            // decrement means the shifted entry is checked next.
                            continue;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Detaches this window from the account, position, fill and market stores when it closes.
        /// It then releases the market subscription of each position row, calls the base class, and
        /// removes the grid event handlers.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oPositionStore.OnPosComplete -= OnPosComplete;
                AppMain.PUB_oPositionStore.RemoveFromNotifyList(this);
                AppMain.PUB_oFillStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);

                // Each row's tag key is used to find its symbol and exchange before unsubscribing.
                // A row whose key has left the store is skipped.
                for (int i = 0; i < PRI_oGdPositions.DataRows.Count; i++)
                    ChangeSubCount((PRI_oGdPositions.DataRows[i].Tag as TagValue).PUB_oKey as string, WatchNature.UnSubscribe);

                // Any exception before this point skips the remaining steps, including the base
                // call. The exception is logged.
                base.UnSubscribeOnClose();

                PRI_oGdPositions.FirstVisibleRowChanged -= GdPosFirstVisibleRowChanged;
                PRI_oGdPositions.SelectedRowsChanged -= GdPositionsSelectedRowChanged;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Captures the window state for saving: account choice, grid layouts, filters, panel
        /// sizes, hide-flat flag and user data. It returns null if any step throws.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvPAData oData = new SvPAData();

                oData[SvPADataPos.InstanceCount] = PUB_iInstanceCount;
                oData[SvPADataPos.Account] = PRI_oCbAccounts.SelectedItem;
                oData[SvPADataPos.PosGrid] = MainFrame.GetSvGridData(PRI_oGdPositions);
                oData[SvPADataPos.FillGrid] = MainFrame.GetSvGridData(PRI_oGdFills);
                // ArrayList.Clone makes a shallow copy. Later adds and removes on the live lists
                // do not change the saved list, but the filter objects themselves are shared.
                oData[SvPADataPos.PosFilter] = PRI_oFilterPos.Clone();
                oData[SvPADataPos.FillFilter] = PRI_oFilterFill.Clone();
                oData[SvPADataPos.FilterKw] = PRI_oFilterKw;
                oData[SvPADataPos.PosHeight] = PRI_oPnlPositionsC.Height;
                oData[SvPADataPos.FillVisible] = PRI_oPnlFillsC.Visible;
                oData[SvPADataPos.FillHeight] = PRI_oPnlFillsC.Height;
                oData[SvPADataPos.Grid1Pc] = PRI_fGrid1HeightPc;
                oData[SvPADataPos.Grid2Pc] = PRI_fGrid2HeightPc;
                oData[SvPADataPos.HideFlat] = PRI_bHideFlat;
                // Copied into a new Hashtable, so the saved table is separate from PRI_oUserData.
                oData[SvPADataPos.UserData] = new Hashtable(PRI_oUserData);
                // UserData2 is saved only when it exists and holds entries.
                if (PRI_oUserData2 != null && PRI_oUserData2.Count != 0)
                    oData[SvPADataPos.UserData2] = PRI_oGdPositions.CloneUserData(PRI_oUserData2);

                return oData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }

        /// <summary>
        /// Removes from oList, in place, the keys of positions that should not be shown. Keys not
        /// found in the store are kept.
        /// </summary>
        private void FormatKeys(ref List<string> oList, bool bIgnoreFilter = false)
        {
            try
            {
                string sExcp;
                PositionRecord oPos;
                for (int i = 0; i < oList.Count; i++)
                {
                    if (AppMain.PUB_oPositionStore.Contains(oList[i], out oPos))
                    {
                        // Flat positions are removed first when hide-flat is on. Passing
                        // bIgnoreFilter skips this check but keeps the code check below.
                        if (!bIgnoreFilter && PRI_bHideFlat && oPos.Get(PositionAttributes.pdNetQty) == "0")
                        {
                            oList.RemoveAt(i);
                            i--;
                            continue;
                        }

                        // A position stays only if its pending code or its implied active code is
                        // non-empty and not "0". For example, pending "0" with implied "2" is
                        // kept, while pending "" with implied "0" is removed.
                        sExcp = oPos.Get(PositionAttributes.pdPendingCode);
                        if (sExcp.Length == 0 || sExcp == "0")
                        {
                            sExcp = oPos.Get(PositionAttributes.pdImpActiveCode);
                            if (sExcp.Length == 0 || sExcp == "0")
                            {
                                oList.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Single-key form of FormatKeys. It returns true to show the key. bRemove is true only for
        /// a flat position hidden by hide-flat, which separates it from a position rejected by its
        /// codes.
        /// </summary>
        private bool FormatKey(string sKey, out bool bRemove)
        {
            bRemove = false;
            try
            {
                string sExcp;
                PositionRecord oPos;

                if (AppMain.PUB_oPositionStore.Contains(sKey, out oPos))
                {
                    // No bIgnoreFilter exists here, so hide-flat always applies.
                    if (PRI_bHideFlat && oPos.Get(PositionAttributes.pdNetQty) == "0")
                    {
                        bRemove = true;
                        return false;
                    }
                    sExcp = oPos.Get(PositionAttributes.pdPendingCode);
                    if (sExcp.Length == 0 || sExcp == "0")
                    {
                        sExcp = oPos.Get(PositionAttributes.pdImpActiveCode);
                        if (sExcp.Length == 0 || sExcp == "0")
                        {
                            return false;
                        }
                    }
                }

                // Also returned for a key not found in the store. The key is then shown.
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// True for the average open fill price, accumulated open fill price and open position
        /// profit columns.
        /// </summary>
        private static bool IsPriceFieldPos(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case PositionAttributes.pdAvgOpenFillPrice:
                    case PositionAttributes.pdAccOpenFillPrice:
                    case PositionAttributes.pdOpenPositionProfit:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// True for position numbers 9, 21 and 23.
        /// </summary>
        private static bool IsVolumeFieldPos(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 9:
                    case 21:
                    case 23:
                        return true;
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// True for the fill, ask, bid and trade price positions.
        /// </summary>
        private static bool IsPriceFieldFill(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case FillDataPositions.FILL_PRICE:
                    case FillDataPositions.ASK_PRICE:
                    case FillDataPositions.BID_PRICE:
                    case FillDataPositions.TRADE_PRICE:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// Only the fill-size position counts as a volume field.
        /// </summary>
        private static bool IsVolumeFieldFill(int iPosition)
        {
            try
            {
                if (iPosition == FillDataPositions.FILL_SIZE)
                    return true;
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// Exchange, symbol, symbol name and local symbol are fixed. Every other position returns
        /// true.
        /// </summary>
        private static bool IsUpdatableFieldPos(int iPosition)
        {
            try
            {
                if (iPosition == PositionAttributes.pdExchange
                || iPosition == PositionAttributes.pdSymbol
                || iPosition == PositionAttributes.pdSymbolName
                || iPosition == PositionAttributes.pdLocalSymbol)
                    return false;

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }
        /// <summary>
        /// Positions 8, 44, 28, 9 and 2 return false. All others return true.
        /// </summary>
        private static bool IsUpdatableFieldFill(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 8:
                    case 44:
                    case 28:
                    case 9:
                    case 2:
                        return false;
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        #region Update Grid

        /// <summary>
        /// Writes one position record into a grid row and returns false if the grid is disposed or
        /// an error occurs. A new row (bNew) fills every column, including user-defined ones. An
        /// existing row skips user-defined columns and the static and market columns listed below,
        /// which UpdateRowPos refreshes instead.
        /// </summary>
        bool PopulateRowPos(string sKey, PositionRecord oPos, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGdPositions.IsDisposed)
                    return false;
                string sData;
                string sFieldName;
                int iPos;
                Cell oCell;
                PositionType ePosType;
                // Field 27 of the position record is used as the market store token. Here and in
                // UpdateRowPos it also serves as the spread test and the key for user data and
                // token rows.
                string sToken = oPos.Get(27);
                AppMain.PUB_oMarketStore.Contains(sToken, out MarketRecord oMktData);
                var columnCount = PRI_oGdPositions.Columns.Count;

                for (int i = 0; i < columnCount; i++)
                {
                    sFieldName = PRI_oGdPositions.Columns[i].FieldName;
                    // User-defined column values come from GetUserData and are only written when
                    // the row is new.
                    if ((PRI_oGdPositions.Columns[i] as ColumnEx).UserDefined)
                    {
                        if (bNew)
                            oRow.Cells[i].Value = GetUserData(sFieldName, sToken);

                        continue;
                    }
                    else if (!bNew)
                    {
                        // On an update these columns are left alone. Their values come from market
                        // data or never change for a position.
                        switch (sFieldName)
                        {
                            case "Bid Price":
                            case "Offer Price":
                            case "Last Price":
                            case "Margin Rate":
                            case "Net Change":
                            case "Percent Change":
                            case "Net Tick Change":
                            case "Exchange":
                            case "Symbol":
                            case "Account":
                            case "Expiry":
                            case "Description":
                            case "Product":
                            case "Instrument Type":
                                continue;
                        }
                    }

                    // Each non-user column's Tag holds the record position that GetColumnDataPos
                    // reads.
                    iPos = (int)PRI_oGdPositions.Columns[i].Tag;
                    oCell = oRow.Cells[i];
                    sData = GetColumnDataPos(oPos, oMktData, sFieldName, sToken, iPos);
                    // Writing only changed text avoids needless cell updates on every refresh.
                    if (sData != (string)oCell.Value)
                        oCell.Value = sData;
                }

                if (MainFrame.IsSpreadToken(sToken))
                {
                    oRow.Cells["Contract Name"].Tag = "Spread";
                }

                ePosType = ApplyRowColorPos(oRow);
                // Token row bookkeeping only changes for an existing row whose position type
                // differs from the one stored in its tag.
                if (!bNew)
                {
                    var oTag = oRow.Tag as TagValue;
                    if (oTag != null && oTag.PUB_oPosType != ePosType)
                    {
                        // A position that becomes flat leaves the token rows, and its market
                        // columns are blanked. Any other change, including positive to negative,
                        // calls AddToTokenRows.
                        if (ePosType == PositionType.Zero)
                        {
                            RemoveFromTokenRows(sToken, oRow as DataRow, oPos);
                            oRow.Cells[GDHBIDPRICE].Value = string.Empty;
                            oRow.Cells[GDHOFFERPRICE].Value = string.Empty;
                            oRow.Cells[GDHLASTPRICE].Value = string.Empty;
                            oRow.Cells[GDHNETCHANGE].Value = string.Empty;
                            oRow.Cells[GDHPERCHANGE].Value = string.Empty;
                            oRow.Cells[GDHTICKCHANGE].Value = string.Empty;
                            oRow.Cells[GDHMARGINRATE].Value = string.Empty;
                        }
                        else
                            AddToTokenRows(sToken, oRow as DataRow, oPos);
                    }
                }
                // The tag is replaced on every call, so the next update compares against this
                // type, token and account.
                oRow.Tag = new TagValue(sKey, ePosType, sToken, oPos.Get(PositionAttributes.pdAccount));
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        // update all fields
        private void UpdateRowPos(string sKey, PositionRecord oPos, CellRow oRow, MarketRecord oMktData)
        {
            // Unlike PopulateRowPos, this rewrites every non-user column, including the market and
            // static ones.
            try
            {
                if (PRI_oGdPositions.IsDisposed)
                    return;
                var columnCount = PRI_oGdPositions.Columns.Count;
                string sData;
                string sToken = oPos.Get(27);

                // The market record is looked up only when the caller did not pass one. It stays
                // null if the token is unknown.
                if (oMktData == null) AppMain.PUB_oMarketStore.Contains(sToken, out oMktData);

                string sFieldName;
                int iPos;
                Cell oCell;

                for (int i = 0; i < columnCount; i++)
                {
                    sFieldName = PRI_oGdPositions.Columns[i].FieldName;
                    if ((PRI_oGdPositions.Columns[i] as ColumnEx).UserDefined)
                        continue;

                    iPos = (int)PRI_oGdPositions.Columns[i].Tag;
                    oCell = oRow.Cells[i];
                    sData = GetColumnDataPos(oPos, oMktData, sFieldName, sToken, iPos);
                    if (sData != (string)oCell.Value)
                        oCell.Value = sData;
                }
                // For spread tokens, visibility is checked again after the cells are refreshed.
                if (MainFrame.IsSpreadToken(sToken))
                {
                    oRow.Cells["Contract Name"].Tag = "Spread";
                    // The positions count is recomputed only when the row ends up hidden.
                    if (!DecideIfVisible(sToken, oRow.Tag as TagValue, oRow))
                        UpdateCount(GetVisiblePositions(), CountType.Positions);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Shows or hides a row according to the hide-spread option. It returns false only when a
        /// spread row is hidden. Rows that are not spreads are never touched and return true.
        /// </summary>
        private bool DecideIfVisible(string sToken, TagValue oTag, CellRow oRow)
        {
            try
            {
                if (MainFrame.IsSpreadToken(sToken))
                {
                    // A spread row is hidden only when the option is on and the row has a tag.
                    // Without a tag, it is shown.
                    if (AppMain.PUB_oGlobalOptions.HideSpreadPos && oTag != null)
                    {
                        // The hidden row's key is recorded in PRI_oTagListPosInv with a null
                        // value.
                        PRI_oTagListPosInv[oTag.PUB_oKey as string] = null;
                        oRow.Visible = false;
                        return false;
                    }
                    else
                    {
                        oRow.Visible = true;
                        return true;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        /// <summary>
        /// Colours a row and sets its first cell's image from its quantity, then returns the
        /// resulting position type.
        /// </summary>
        private PositionType ApplyRowColorPos(CellRow oRow)
        {
            try
            {
                // The implied net quantity is preferred. If it is empty or "0", the net quantity
                // is used. For example, implied "0" with net "-5" gives Negative and the negative
                // colour.
                var sQty = (string)oRow.Cells["Implied Net Qty"].Value;
                if (string.IsNullOrEmpty(sQty) || sQty == "0")
                    sQty = (string)oRow.Cells["Net Quantity"].Value;

                if (!string.IsNullOrEmpty(sQty))
                {
                    // A non-numeric quantity throws here. It is logged and treated as Zero, and
                    // the row colour is left as it was.
                    double iQty = Convert.ToDouble(sQty);
                    if (iQty > 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityPositiveColor;
                        ((VisualGridElement)oRow.Cells[0]).BackgroundImage = PRI_oIm.Images[0];

                        return PositionType.Positive;
                    }
                    else if (iQty < 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityNegativeColor;
                        ((VisualGridElement)oRow.Cells[0]).BackgroundImage = PRI_oIm.Images[0];

                        return PositionType.Negative;
                    }
                    else if (iQty == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.NetQuantityZeroColor;
                        ((VisualGridElement)oRow.Cells[0]).BackgroundImage = PRI_oIm.Images[1];

                        return PositionType.Zero;
                    }
                }
                // Reached when both quantity cells are empty, or the quantity is NaN. The type is
                // Zero, but the colour and image are not changed.
                return PositionType.Zero;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return PositionType.Zero;
            }
        }

        /// <summary>
        /// Reads one field from a market record, or returns an empty string when there is no record
        /// or the read throws.
        /// </summary>
        string getMarketField(MarketRecord oMktData, int iPos)
        {
            try
            {
                if (oMktData == null)
                    return string.Empty;

                return oMktData.Get(iPos);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        #endregion


    }
}
