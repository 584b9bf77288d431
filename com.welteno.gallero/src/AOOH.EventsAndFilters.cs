/*
 * Handles the commands, filters and live updates of an order window with a working-order grid (WO)
 * and a completed-order grid (CO). Each grid has a filter list of BaseFilter objects, keyed by
 * getPosition(). The account, keyword and tree methods remove entries at certain positions, append
 * new StringFilters built from CompareValues, and then call doPopulateWO/doPopulateCO to redraw
 * the grids. Grid rows are tracked in PRI_oTagListWO/PRI_oTagListCO by order key, so a later
 * population or notification updates a row that already exists. Pull commands check privileges
 * first, then send requests through AppMain.PUB_oOmneConn and report the outcome in the status bar
 * or a log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne.ose;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    public partial class AOOH : SavableForm, RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        #region UTILS
        /// <summary>
        /// Returns false, after showing a message, when the logged-in user type equals the literal
        /// below; every other user type gets true.
        /// </summary>
        private static Boolean CheckPrivilege()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.sUserType == "Welteno Admin")
                {
                    AppMain.pMessage("You do not have enough privileges to perform this operation");
                    return false;
                }
                else return true;
            }
            catch (Exception oEx)
            {
                // Any exception counts as a refusal, so a caller never goes ahead after a failed
                // check.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
        #endregion
        #region EVENTS
        private void PullClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // CheckPrivilege has already told the user why, so this handler just returns.
                if (!CheckPrivilege())
                {
                    return;
                }
                Point p = new Point(0, 0);
                p.X += 14;
                p.Y -= 59;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Button handler for pulling buy-side orders; the real work is in PullBids.
        /// </summary>
        private void PullBidsClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                PullBids();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Sends a buy-side pull request for each account listed in the position-69 entry of the
        /// working-order filter. When the account combo is on the " ALL" entry, it refuses and asks
        /// the user to pick an account.
        /// </summary>
        private void PullBids()
        {
            try
            {
                if (!CheckPrivilege())
                {
                    return;
                }
                // The match needs the leading space in " ALL", because that is the text of the
                // combo entry.
                if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                AccountRecord oAccount;
                // An empty list comes back when no position-69 filter exists, and then the loop
                // sends nothing.
                ArrayList oAccounts = GetAccounts();
                for (int i = 0; i < oAccounts.Count; i++)
                {
                    // PUB_oValue1 of each CompareValues holds an account key; keys the account
                    // store does not know are skipped without a message.
                    if (AppMain.PUB_oAccountStore.Contains((oAccounts[i] as CompareValues).PUB_oValue1 as string, out oAccount))
                    {
                        // A return value of 1 means the request was sent. Any other value ends the
                        // whole loop, so later accounts in the list get no request.
                        if (AppMain.PUB_oOmneConn.pullOrders
                            (oAccount.Get(24), // Account
                            null, // Contract Id
                            null, // Contract Number
                            "B", // Buy/Sell
                            AppMain.PUB_oLoginDetails.sUserType,
                            AppMain.PUB_oLoginDetails.sFCMID,
                            oAccount.Get(6), // Login Name
                            GetWindowName(),
                            null, // Fill Object
                            this,
                            "Pull Bids") == 1)
                        {
                            AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + oAccount.Get(24), null, false);
                        }
                        else return;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Returns the compare parameters of the first working-order filter at position 69, the one
        /// ApplyAccountFilter fills with account keys. On no match or an exception it returns an
        /// empty list.
        /// </summary>
        private ArrayList GetAccounts()
        {
            try // iterate through WO filters
            {
                for (int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    if ((PRI_oFilterWO[i] as BaseFilter).getPosition() == 69)
                    {
                        // Only the first position-69 filter is used; any later ones at the same
                        // position are ignored.
                        return (PRI_oFilterWO[i] as BaseFilter).getCompareParams();
                    }
                }
                return new ArrayList();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }

        /// <summary>
        /// Button handler for pulling sell-side orders; the real work is in PullOffers.
        /// </summary>
        private void PullOffersClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                PullOffers();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Does the same as PullBids, with side "S" and the request label "Pull Offers": same
        /// account checks, same early stop when a send does not return 1.
        /// </summary>
        private void PullOffers()
        {
            try
            {
                if (!CheckPrivilege())
                {
                    return;
                }
                if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
                {
                    AppMain.pMessage("Select an account");
                    return;
                }
                AccountRecord oAccount;
                ArrayList oAccounts = GetAccounts();
                for (int i = 0; i < oAccounts.Count; i++)
                {
                    if (AppMain.PUB_oAccountStore.Contains((oAccounts[i] as CompareValues).PUB_oValue1 as string, out oAccount))
                    {
                        if (AppMain.PUB_oOmneConn.pullOrders
                            (oAccount.Get(24), // Account
                            null, // Contract Id
                            null, // Contract Number
                            "S", // Buy/Sell
                            AppMain.PUB_oLoginDetails.sUserType,
                            AppMain.PUB_oLoginDetails.sFCMID,
                            oAccount.Get(6), // Login Name
                            GetWindowName(),
                            null, // Fill Object
                            this,
                            "Pull Offers") == 1)
                        {
                            AppMain.PUB_oMainFrame.UpdateStatus("Pull Order sent. " + oAccount.Get(24), null, false);
                        }
                        else return;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void CloseClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Opens an OrderHistory dialog for the order stored under sKey. An empty key shows a
        /// message, and a key missing from the order store does nothing.
        /// </summary>
        public void ShowOrderHistory(String sKey, Boolean bCompleted, Boolean bActualMessage)
        {
            try
            {
                if (MainFrame.IsEmpty(sKey)) { AppMain.pMessage("Key is null"); return; }
                OrderRecord oOrder;
                if (!PRI_oOrderStore.Contains(sKey, out oOrder)) return;
                OrderHistory oDlg = new OrderHistory(bCompleted, true);
                oDlg.Owner = this;
                oDlg.ShowActualMessage = bActualMessage;
                // Lets the dialog step to the next or previous order through GetNewKey, following
                // the grid's current sort order.
                oDlg.OnRequestOrderedKeysH = GetNewKey;
                // Field 31 of the order goes in as the dialog's date argument; GetNewKey returns
                // the same field for the order it steps to.
                oDlg.Update(oOrder, oOrder.Get(31));
                oDlg.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Finds the row whose tag key equals field 15 of the given order in the sorted CO or WO
        /// grid. It returns the order in the next row when bPositive is true, or the one in the
        /// previous row otherwise, along with that order's field 31.
        /// </summary>
        void GetNewKey(Boolean bCompleted, OrderRecord oOrder, out OrderRecord oNewOrder, String sDate, 
            out string sNewDate, bool bPositive)
        {
            // Both outputs start as null, so the caller gets nulls when the order is not in the
            // grid, at either end of the list, or on an exception.
            oNewOrder = null;
            sNewDate = null;
            try
            {
                int index;
                string sKey = oOrder.Get(15);

                Xceed.Grid.Collections.ReadOnlyDataRowList gridTagsSorted;
                // bCompleted picks the completed-order grid; otherwise the working-order grid is
                // searched.
                if (bCompleted) gridTagsSorted = PRI_oGdCO.GetSortedDataRows(false);
                else gridTagsSorted = PRI_oGdWO.GetSortedDataRows(false);

                for (int i = 0; i < gridTagsSorted.Count; i++)
                {
                    TagValue oValue = ((gridTagsSorted[i] as Xceed.Grid.DataRow).Tag as TagValue);
                    if (oValue.PUB_oKey as string == sKey)
                    {
                        if (bPositive)
                        {
                            index = i + 1;
                            // For example, with 3 sorted rows and the current order at i = 2,
                            // stepping forward gives index 3, which is not less than Count, so the
                            // method returns nulls.
                            if (index >= gridTagsSorted.Count) return;
                            else
                            {
                                string sKeyBelow = ((gridTagsSorted[index] as Xceed.Grid.DataRow).Tag as TagValue)
                                    .PUB_oKey.ToString();
                                PRI_oOrderStore.Contains(sKeyBelow, out oNewOrder);
                                sNewDate = oNewOrder.Get(31);
                                return;
                            }
                        }
                        else
                        {
                            index = i - 1;
                            // Stepping back from the first row (i = 0) gives -1, which also
                            // returns nulls.
                            if (index <= -1) return;
                            else
                            {
                                string sKeyBelow = ((gridTagsSorted[index] as Xceed.Grid.DataRow).Tag as TagValue)
                                    .PUB_oKey.ToString();
                                PRI_oOrderStore.Contains(sKeyBelow, out oNewOrder);
                                sNewDate = oNewOrder.Get(31);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #region grid events

        /// <summary>
        /// Click handler for the image cell of a grid row. It pulls that row's order, first asking
        /// for confirmation when the global PullOrderConfirmation option is on.
        /// </summary>
        public void GdImageCellClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                // A row with an empty "Order Number" cell is ignored. The column index comes from
                // the WO grid's column layout.
                if(MainFrame.IsEmpty(oCell.ParentRow.Cells[PRI_oGdWO
                    .Columns["Order Number"].Index].Value)) return;
                string sKey = (oCell.ParentRow.Tag as TagValue).PUB_oKey as string;
                // Field 15 of the order is only used for the text of the confirmation prompt; the
                // pull itself uses the tag key.
                string sKeyText = MainFrame.getOrderField(sKey, 15);
                if (AppMain.PUB_oGlobalOptions.PullOrderConfirmation)
                {
                    // confirm before pulling
                    if (AppMain.pMessage("Pull order " + sKeyText + "?",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                        == DialogResult.OK)
                    {
                        PullSingleOrder(sKey);
                    }
                }
                else
                {
                    PullSingleOrder(sKey);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public static void ShowModifyOrder(Object oKey)
        {
        }

        /// <summary>
        /// Sends a pull for one order. It looks up the order by key and its account by the order's
        /// field 69, then logs the pull through CommonRRStub when the send returns 1.
        /// </summary>
        void PullSingleOrder(String sKey)
        {
            try
            {
                string sOrigKey = sKey;
                OrderRecord oOrder;
                if (PRI_oOrderStore.Contains(sKey, out oOrder))
                {
                    AccountRecord oTempAcc;
                    // An order whose account is not in the account store is not pulled, and no
                    // message is shown.
                    if (!AppMain.PUB_oAccountStore.Contains(oOrder.Get(69), out oTempAcc)) return;
                    if (AppMain.PUB_oOmneConn.pullSingleOrder(oOrder.Get(2)
                        , AppMain.PUB_oLoginDetails.sFCMID
                        , oTempAcc.Get(6)
                        , AppMain.PUB_oLoginDetails.sUserType
                        , sOrigKey
                        , GetWindowName(), this, "None") == 1)
                    {
                        CommonRRStub.PullOrderLog(oOrder, sOrigKey, GetWindowName());
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        /// <summary>
        /// Drops every position-69 (account) entry from the given filter list and also clears the
        /// keyword filter reference.
        /// </summary>
        private void RemoveAccFilter(ArrayList oFilter)
        {
            try
            {
                PRI_oFilterKw = null;
                for (int i = 0; i < oFilter.Count; i++)
                {
                    if ((oFilter[i] as BaseFilter).getPosition() == 69)
                    {
                        // Decrementing i after RemoveAt makes the next pass look at the same index
                        // again. For example, in [69, 69, 7], removing index 0 moves the second 69
                        // to index 0, and that is checked next.
                        oFilter.RemoveAt(i); i--;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the filter button image for the WO or CO grid. Image 3 is used when any filter sits
        /// at one of the positions listed in the switch, unless it is one of the exempt cases
        /// below; image 2 is used otherwise.
        /// </summary>
        private void CheckFilter(ArrayList oFilter, FilterTypes oType)
        {
            try
            {
                int pos;

                Button oBtn = null;
                if (oType == FilterTypes.WorkingOrder)
                {
                    // The shared PRI_oBnFilter button gets the same image only while the
                    // working-orders tab is selected.
                    if (PRI_oTbOrders.SelectedTab == PRI_oTbnWorking)
                        oBtn = PRI_oBnFilter;
                    for(int i = 0; i < oFilter.Count; i++)
                    {
                        pos = (oFilter[i] as BaseFilter).getPosition();
                        // Filters at positions outside this list never change the image, whatever
                        // they contain.
                        switch(pos)
                        {
                            case 15:
                            case 19:
                            case 25:
                            case 30:
                            case 63:
                            case 155: break;
                            default: continue;
                        }
                        // A position-30 filter with exactly 5 compare parameters is passed over;
                        // any other listed filter sets image 3 and ends the method.
                        if(pos == 30 
                            && (oFilter[i] as BaseFilter).getCompareParams().Count == 5) continue;

                        else
                        {
                            PRI_oBnWOFilter.ImageIndex = 3;
                            if (oBtn != null) oBtn.ImageIndex = 3;
                            return;
                        }
                    }
                    // Reached only when no listed filter counted, so both buttons go back to image
                    // 2.
                    if (oBtn != null) oBtn.ImageIndex = 2;
                    PRI_oBnWOFilter.ImageIndex = 2;
                }
                else if (oType == FilterTypes.CompletedOrder)
                {
                    // The CO branch is the same, with position 67 added to the list and the shared
                    // button only updated while the completed tab is selected.
                    if (PRI_oTbOrders.SelectedTab == PRI_oTbnCompleted)
                        oBtn = PRI_oBnFilter;
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        pos = (oFilter[i] as BaseFilter).getPosition();
                        switch (pos)
                        {
                            case 15:
                            case 19:
                            case 25:
                            case 30:
                            case 63:
                            case 67:
                            case 155: break;
                            default: continue;
                        }
                        if (pos == 30 &&
                            (oFilter[i] as BaseFilter).getCompareParams().Count == 5) continue;
                        // A position-67 filter with exactly 8 compare parameters is also passed
                        // over.
                        if (pos == 67 &&
                            (oFilter[i] as BaseFilter).getCompareParams().Count == 8) continue;

                        else
                        {
                            PRI_oBnCOFilter.ImageIndex = 3;
                            if (oBtn != null) oBtn.ImageIndex = 3;
                            return;
                        }
                    }
                    if (oBtn != null) oBtn.ImageIndex = 2;
                    PRI_oBnCOFilter.ImageIndex = 2;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void CheckFilterInd(ArrayList oFilter, FilterTypes oType)
        {
            try
            {
                int pos;
                if (oType == FilterTypes.WorkingOrder)
                {
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        pos = (oFilter[i] as BaseFilter).getPosition();
                        switch (pos)
                        {
                            case 15:
                            case 19:
                            case 25:
                            case 30:
                            case 63:
                            case 155: break;
                            default: continue;
                        }
                        if (pos == 30 
                            && (oFilter[i] as BaseFilter).getCompareParams().Count == 5) continue;

                        else
                        {
                            return;
                        }
                    }
                }
                else if (oType == FilterTypes.CompletedOrder)
                {
                    for (int i = 0; i < oFilter.Count; i++)
                    {
                        pos = (oFilter[i] as BaseFilter).getPosition();
                        switch (pos)
                        {
                            case 15:
                            case 19:
                            case 25:
                            case 30:
                            case 63:
                            case 67:
                            case 155: break;
                            default: continue;
                        }
                        if (pos == 30 &&
                            (oFilter[i] as BaseFilter).getCompareParams().Count == 5) continue;
                        if (pos == 67 &&
                            (oFilter[i] as BaseFilter).getCompareParams().Count == 8) continue;

                        else
                        {
                            return;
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
        /// IFilter callback that OrderFilter calls after an edit. It refreshes the button image,
        /// then repopulates only the grid named by oType.
        /// </summary>
        public void ApplyFilter(ArrayList oFilter, FilterTypes oType, bool bCancel = false)
        {
            try
            {
                if (oType == FilterTypes.WorkingOrder)
                {
                    CheckFilter(oFilter, oType);
                    doPopulateWO();
                }
                else if (oType == FilterTypes.CompletedOrder)
                {
                    CheckFilter(oFilter, oType);
                    doPopulateCO();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        private void CbAccountsIndexChanged(Object oSender, System.EventArgs oArgs)
        {
        }
        /// <summary>
        /// Replaces the account filter in both lists with one StringFilter at position 69 that
        /// holds an exact CompareValues for each account in oAccList, then rebuilds the keyword
        /// filter and repopulates both grids.
        /// </summary>
        public void ApplyAccountFilter(List<string> oAccList, String sKw)
        {
            try
            {
                StringFilter oFilter = new StringFilter();
                // The current WO, CO and keyword lists go to the shared account filter only while
                // its PRI_oOrgFilters is still null, so only the first call stores them.
                if (AppMain.PUB_oAccFilter != null && AppMain.PUB_oAccFilter.PRI_oOrgFilters == null)
                {
                    AppMain.PUB_oAccFilter.SetOrgFilters(new ArrayList[] {PRI_oFilterWO, PRI_oFilterCO, PRI_oFilterKw });
                }
                for (int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    int iPos = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    // Entries at position 0 are removed together with the old account entries; the
                    // i-- keeps adjacent matches from being skipped.
                    if (iPos == 69 || iPos == 0)
                    {
                        PRI_oFilterWO.RemoveAt(i); i--;
                    }
                }
                for (int i = 0; i < PRI_oFilterCO.Count; i++)
                {
                    int iPos = (PRI_oFilterCO[i] as BaseFilter).getPosition();
                    if (iPos == 69 || iPos == 0)
                    {
                        PRI_oFilterCO.RemoveAt(i); i--;
                    }
                }
                // Position 69 is what GetAccounts, RemoveAccFilter and PullSingleOrder (through
                // field 69) use to mean the account.
                oFilter.setPosition(69);
                for (int i = 0; i < oAccList.Count; i++)
                {
                    CompareValues oCompare = new CompareValues();
                    oCompare.PUB_oValue1 = oAccList[i];
                    oCompare.PUB_oValue2 = oAccList[i];
                    oFilter.Add(oCompare);
                }
                // The same StringFilter instance goes into both lists, so a change made to it
                // through one list is also seen through the other.
                PRI_oFilterWO.Add(oFilter);
                PRI_oFilterCO.Add(oFilter);
                // A null sKw sets PRI_oFilterKw to null and so removes the keyword filter.
                AOOH.SetKwFilter(sKw, ref PRI_oFilterKw);
                doPopulateWO();
                doPopulateCO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Replaces the caller's keyword filter list. A non-null keyword gives a new list of two
        /// partial-match StringFilters, at positions 24 and 1; a null keyword sets the reference to
        /// null.
        /// </summary>
        public static void SetKwFilter(String sKw, ref ArrayList oFilter)
        {
            try
            {
                // An empty string is not null, so it still builds the two filters.
                if (sKw != null)
                {
                    oFilter = new ArrayList();
                    StringFilter oTempFilter = new StringFilter();

                    CompareValues oCompare = new CompareValues();
                    oCompare.PUB_oValue1 = sKw;
                    oCompare.PUB_oValue2 = sKw;
                    oCompare.PUB_bPartialMatch = true;
                    // Both filters use the same keyword with PUB_bPartialMatch set, and differ
                    // only in their position.
                    oTempFilter.setPosition(24);
                    oTempFilter.Add(oCompare);
                    oFilter.Add(oTempFilter);

                    oTempFilter = new StringFilter();
                    oCompare = new CompareValues();
                    oCompare.PUB_oValue1 = sKw;
                    oCompare.PUB_oValue2 = sKw;
                    oCompare.PUB_bPartialMatch = true;
                    oTempFilter.setPosition(1);
                    oTempFilter.Add(oCompare);
                    oFilter.Add(oTempFilter);
                }
                else oFilter = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Opens the filter dialog for working orders on the live PRI_oFilterWO list, with this
        /// form as the IFilter that gets ApplyFilter. It appears at the mouse position and copies
        /// this form's TopMost setting.
        /// </summary>
        private void BnWOFilterClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                OrderFilter oDlg = OrderFilter.Instance(FilterTypes.WorkingOrder, PRI_oFilterWO, this);
                oDlg.TopMost = this.TopMost;
                oDlg.Location = Control.MousePosition;
                oDlg.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// The completed-order counterpart of BnWOFilterClick, using PRI_oFilterCO.
        /// </summary>
        private void BnCompletedOFilterClick(Object oSender, System.EventArgs oArgs)
        {
            try
            {
                OrderFilter oDlg = OrderFilter.Instance(FilterTypes.CompletedOrder, PRI_oFilterCO, this);
                oDlg.TopMost = this.TopMost;
                oDlg.Location = Control.MousePosition;
                oDlg.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #region TREE_RelatedFUNCTIONS

        /// <summary>
        /// Removes the tree filters (positions 7, 32, 155 and 63) from both lists and repopulates
        /// both grids.
        /// </summary>
        void RemoveAllTreeFilter()
        {
            try
            {
                // When clearing fails, a message is shown and the grids are left as they are.
                if (!ClearTreeFilters()) { AppMain.pMessage("Error in clearing filters"); return; }
                doPopulateWO();
                doPopulateCO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Clears the tree filters, then filters both grids to one exchange at position 7.
        /// </summary>
        void ApplyExchangeFilter(String sExchange)
        {
            try
            {
                if (!ClearTreeFilters()) { AppMain.pMessage("Error in clearing filters"); return; }
                CompareValues oCompare = new CompareValues();
                oCompare.PUB_oValue1 = sExchange;
                oCompare.PUB_oValue2 = sExchange;
                StringFilter oFilter = new StringFilter();
                oFilter.Add(oCompare); // exchange
                oFilter.setPosition(7);
                // One filter instance is shared by the WO and CO lists, as in ApplyAccountFilter.
                PRI_oFilterWO.Add(oFilter);
                PRI_oFilterCO.Add(oFilter);

                doPopulateWO();
                doPopulateCO();
            } 
            catch(Exception oEx) 
            { 
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Clears the tree filters, then narrows both grids by exchange (position 7) and product
        /// (position 32). Each filter instance is shared by both lists.
        /// </summary>
        void ApplyProductFilter(String sExchange, String sProduct)
        {
            try
            {
                if (!ClearTreeFilters()) { AppMain.pMessage("Error in clearing filters"); return; }
                CompareValues oCompare = new CompareValues();
                oCompare.PUB_oValue1 = sExchange;
                oCompare.PUB_oValue2 = sExchange;
                StringFilter oFilter = new StringFilter();
                oFilter.Add(oCompare); // exchange
                oFilter.setPosition(7);
                PRI_oFilterWO.Add(oFilter);
                PRI_oFilterCO.Add(oFilter);

                CompareValues oComparePrd = new CompareValues();
                oComparePrd.PUB_oValue1 = sProduct;
                oComparePrd.PUB_oValue2 = sProduct;
                StringFilter oFilterPrd = new StringFilter();
                oFilterPrd.Add(oComparePrd);
                oFilterPrd.setPosition(32);
                PRI_oFilterWO.Add(oFilterPrd);
                PRI_oFilterCO.Add(oFilterPrd);

                doPopulateWO();
                doPopulateCO();
            } catch(Exception oEx) 
            { 
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Like ApplyProductFilter, plus a symbol filter at position 63. All three positions are
        /// among those ClearTreeFilters removes, so the next tree selection replaces them.
        /// </summary>
        void ApplyContractFilter(String sExchange, String sProduct, String sSymbol)
        {
            try
            {
                if (!ClearTreeFilters()) 
                { AppMain.pMessage("Error in clearing filters",MessageBoxIcon.Error); return; }
                CompareValues oCompare = new CompareValues();
                oCompare.PUB_oValue1 = sExchange;
                oCompare.PUB_oValue2 = sExchange;
                StringFilter oFilter = new StringFilter();
                oFilter.Add(oCompare); // exchange
                oFilter.setPosition(7);
                PRI_oFilterWO.Add(oFilter);
                PRI_oFilterCO.Add(oFilter);

                CompareValues oComparePrd = new CompareValues();
                oComparePrd.PUB_oValue1 = sProduct;
                oComparePrd.PUB_oValue2 = sProduct;
                StringFilter oFilterPrd = new StringFilter();
                oFilterPrd.Add(oComparePrd);
                oFilterPrd.setPosition(32);
                PRI_oFilterWO.Add(oFilterPrd);
                PRI_oFilterCO.Add(oFilterPrd);

                CompareValues oCompareSymbol = new CompareValues();
                oCompareSymbol.PUB_oValue1 = sSymbol;
                oCompareSymbol.PUB_oValue2 = sSymbol;
                StringFilter oFilterSymbol = new StringFilter();
                oFilterSymbol.Add(oCompareSymbol);
                oFilterSymbol.setPosition(63);
                PRI_oFilterWO.Add(oFilterSymbol);
                PRI_oFilterCO.Add(oFilterSymbol);

                doPopulateWO();
                doPopulateCO();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        /// <summary>
        /// Removes every position-27 entry from both lists. It returns false only if an exception
        /// was logged.
        /// </summary>
        bool ClearStatusFilters()
        {
            try
            {
                int iPos;
                for (int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    iPos = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    if (iPos == 27)
                    {
                        PRI_oFilterWO.RemoveAt(i); i--;
                    }
                }
                for (int i = 0; i < PRI_oFilterCO.Count; i++)
                {
                    iPos = (PRI_oFilterCO[i] as BaseFilter).getPosition();
                    if (iPos == 27)
                    {
                        PRI_oFilterCO.RemoveAt(i); i--;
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
        /// Removes entries at positions 7, 32, 155 and 63 from both lists, using the same
        /// RemoveAt/i-- step as the other removal loops. It returns false only on an exception,
        /// which the tree methods turn into a message.
        /// </summary>
        bool ClearTreeFilters()
        {
            try
            {
                int iPos;
                for (int i = 0; i < PRI_oFilterWO.Count; i++)
                {
                    iPos = (PRI_oFilterWO[i] as BaseFilter).getPosition();
                    switch (iPos)
                    {
                        case 7:
                        case 32:
                        case 155:
                        case 63:
                            PRI_oFilterWO.RemoveAt(i); i--; break;
                    }
                }
                for (int i = 0; i < PRI_oFilterCO.Count; i++)
                {
                    iPos = (PRI_oFilterCO[i] as BaseFilter).getPosition();
                    switch (iPos)
                    {
                        case 7:
                        case 32:
                        case 155:
                        case 63:
                            PRI_oFilterCO.RemoveAt(i); i--; break;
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
        #endregion

        #region SaveWorkSpace
        /// <summary>
        /// Packs the window state for saving the workspace into an SvAOData: combo selections, grid
        /// layouts, filter lists, panel visibility and heights, tab mode, selected tab and date
        /// range. It returns null on an exception.
        /// </summary>
        public SvData GetExtendedData()
        {
            try
            {
                SvAOData oData = new SvAOData();
                oData[SvAODataPos.InstanceCount] = ActualOrders.PUB_iInstanceCount;
                oData[SvAODataPos.Account] = PRI_oCbAccounts.SelectedItem;
                oData[SvAODataPos.Date] = PRI_oCbDate.SelectedItem;
                oData[SvAODataPos.Date] = PRI_oCbDate.SelectedItem;
  
                oData[SvAODataPos.WOGrid] = MainFrame.GetSvGridData(PRI_oGdWO);
                oData[SvAODataPos.COGrid] = MainFrame.GetSvGridData(PRI_oGdCO);
                
                // The filter lists are stored by reference, so later edits to PRI_oFilterWO/CO are
                // seen through this object while it is kept.
                oData[SvAODataPos.WOFilter] = PRI_oFilterWO;
                oData[SvAODataPos.COFilter] = PRI_oFilterCO;
                oData[SvAODataPos.WOVisible] = PRI_oPnlWOC.Visible;
                oData[SvAODataPos.WOHeight] = PRI_oPnlWOC.Height;
                oData[SvAODataPos.COHeight] = PRI_oPnlCOC.Height;
                oData[SvAODataPos.Tabbed] = PRI_bTabbed;
                oData[SvAODataPos.SelectedIndex] = PRI_oTbOrders.SelectedIndex;
                oData[SvAODataPos.DateFrom] = PRI_sDateFrom;
                oData[SvAODataPos.DateTo] = PRI_sDateTo;
                return oData;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); return null; }
        }
        #endregion
        #region INTERFACE_METHODS

        /// <summary>
        /// Passes the token to the order store, which handles the orders it reports as missing.
        /// </summary>
        public void OnMissToOtherStore(string sToken)
        {
            try
            {
                PRI_oOrderStore.HandleSymMissingOrders(sToken);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Redraws the row of each reported key in place. The completed grid is checked first, and
        /// keys shown in neither grid are skipped.
        /// </summary>
        public void OnMissNotify(List<String> sKeys)
        {
            try
            {
                for (int i = 0; i < sKeys.Count; i++)
                {
                    string sKey = sKeys[i];
                    OrderRecord oOrder;
                    // The result of Contains is not checked; oOrder is passed on as the store
                    // returned it.
                    PRI_oOrderStore.Contains(sKey, out oOrder);
                    if (PRI_oTagListCO.ContainsKey(sKey))
                    {
                        Xceed.Grid.CellRow oCRORow = PRI_oTagListCO[sKey] as Xceed.Grid.CellRow;
                        PopulateRowCO(sKey, oOrder, oCRORow, false);
                    }
                    else if (PRI_oTagListWO.ContainsKey(sKey))
                    {
                        Xceed.Grid.CellRow oCRORow = PRI_oTagListWO[sKey] as Xceed.Grid.CellRow;
                        PopulateRowWO(sKey, oOrder, oCRORow, false);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public String GetToken()
        {
            return null;
        }

        /// <summary>
        /// Handles store notifications. Message 100 adds a row to each grid whose filter the key
        /// passes, and 109 and 110 add or change an entry in the account combo.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                String sKey = oMsg.sKey;
                OrderRecord oOrder;
                Xceed.Grid.CellRow oNewRow = null;
                // Notifications can arrive while or after the form is closing; returning here
                // keeps them away from disposed grids.
                if (Disposing || IsDisposed) return;
                switch (oMsg.iMessage)
                {
                    case 100:
                        // QualifyWO checks the key against the current WO filter list before any
                        // row is made.
                        if (PRI_oOrderStore.QualifyWO(sKey, PRI_oFilterWO, null))
                        {
                            PRI_oOrderStore.Contains(sKey, out oOrder);
                            // A row is only added when the order's field 68 equals this window's
                            // PRI_iID as text. The count is updated either way.
                            if (oOrder.Get(68) == PRI_iID.ToString())
                            {
                                oNewRow = PRI_oGdWO.DataRows.AddNew();
                                PopulateRowWO(sKey, oOrder, oNewRow, true);
                                oNewRow.EndEdit();
                                PRI_oTagListWO.Add(sKey, oNewRow);
                                HandleBringIntoViewWO();
                            }
                            UpdateCount(PRI_oGdWO.DataRows.Count, CountType.WorkingOrders);
                        }
                        if (PRI_oOrderStore.QualifyCO(sKey, PRI_oFilterCO, null))
                        {
                            // When the CO grid has no handle yet, the method returns; the WO
                            // handling above has already run.
                            if (!PRI_oGdCO.IsHandleCreated) return;
                            PRI_oOrderStore.Contains(sKey, out oOrder);
                            if(oOrder.Get(68) == PRI_iID.ToString()) {

                                oNewRow = PRI_oGdCO.DataRows.AddNew();
                                PopulateRowCO(sKey, oOrder, oNewRow, true);
                                oNewRow.EndEdit();
                                PRI_oTagListCO.Add(sKey, oNewRow);
                                HandleBringIntoViewCO();
                            }
                            
                            UpdateCount(PRI_oGdCO.DataRows.Count, CountType.CompletedOrders);
                        }
                        break;
                    case 109:
                        PRI_oComboAcc.AddAccount(sKey, PRI_sAccKey, false, null);
                        break;
                    case 110:
                        PRI_oComboAcc.ModifyAccount(sKey, PRI_sAccKey, oMsg);
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #region PUBLIC_FUNCTIONS
        /// <summary>
        /// Runs when all working orders have been fetched. It repopulates both grids, restores any
        /// saved scroll positions once, and marks the store's working orders as complete.
        /// </summary>
        void OnWOComplete()
        {
            try
            {
                InfoText = "All orders fetched. Loading...";
                doPopulateWO();
                doPopulateCO();
                // A value of -1 means no restore is pending; it is set back to -1 after one use,
                // so later populations do not scroll again.
                if (PRI_iSvScrollPosWO != -1)
                {
                    BestEffortScrollWO();
                    PRI_iSvScrollPosWO = -1;
                }
                if (PRI_iSvScrollPosCO != -1)
                {
                    BestEffortScrollCO();
                    PRI_iSvScrollPosCO = -1;
                }
                PRI_oOrderStore.PUB_bWOCompleted = true;
                InfoText = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Scrolls the CO grid to the first row in sorted order, but only when
        /// PRI_bCanBringIntoViewCO allows it and the CO group is visible.
        /// </summary>
        void HandleBringIntoViewCO()
        {
            try
            {
                if (!PRI_bCanBringIntoViewCO) return;
                Xceed.Grid.Collections.ReadOnlyDataRowList gridTagsSorted = PRI_oGdCO.GetSortedDataRows(true);
                if (gridTagsSorted.Count > 0 && PRI_oGpCO.Visible)
                {
                    try
                    {
                        // An exception from BringIntoView is swallowed here, so it neither reaches
                        // the log nor stops the caller.
                        gridTagsSorted[0].BringIntoView();
                    }
                    catch { }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// WO counterpart of HandleBringIntoViewCO; here a BringIntoView exception goes to the
        /// outer catch and is logged.
        /// </summary>
        void HandleBringIntoViewWO()
        {
            try
            {
                if (!PRI_bCanBringIntoViewWO) return;
                Xceed.Grid.Collections.ReadOnlyDataRowList gridTagsSorted = PRI_oGdWO.GetSortedDataRows(true);
                if (gridTagsSorted.Count > 0 && PRI_oGpWO.Visible)
                {
                   
                    gridTagsSorted[0].BringIntoView();
                   
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Enter on a cell opens the order history of the cell's row, using the row tag's completed
        /// flag and without the actual message.
        /// </summary>
        private void oCell_KeyDown(object oSender, System.Windows.Forms.KeyEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oCell = oSender as Xceed.Grid.Cell;

                if (oArgs.KeyCode == Keys.Return)
                {
                    TagValue oKey = (oCell.ParentRow.Tag as TagValue);
                    ShowOrderHistory(oKey.PUB_oKey as String, oKey.PUB_bCompleted, false);
                }
             }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #region STATIC_PUBLIC_FUNCTIONS
        /// <summary>
        /// Both initial filter builders return a new empty list, so a new window starts unfiltered.
        /// </summary>
        public static ArrayList getInitialFilterWO()
        {
            try
            {
                ArrayList oFilter = new ArrayList();
                return oFilter;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }
        public static ArrayList getInitialFilterCO()
        {
            try
            {
                ArrayList oFilter = new ArrayList();
                return oFilter;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return new ArrayList();
            }
        }
        #endregion
        #region FILTER

        /// <summary>
        /// Gives the working-order filter a new initial list, replacing the old reference rather
        /// than clearing it.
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
        #endregion

        /// <summary>
        /// Gives the completed-order filter a new initial list, replacing the old reference.
        /// </summary>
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
        /// Rebuilds the WO grid from the keys the order store returns for PRI_oFilterWO. Rows
        /// already tracked in PRI_oTagListWO are updated in place and new keys get new rows; the
        /// count is then set to the number of filtered keys.
        /// </summary>
        public void doPopulateWO()
        {
            try
            {
                List<string> oFilteredKeys;
                PRI_oOrderStore.FilterDataWO(PRI_oFilterWO, out oFilteredKeys, null);

                #region if clear checkbox is ticked..
                // Only when the clear box is ticked are all rows and tags dropped first. Otherwise
                // rows whose keys no longer pass the filter stay in the grid.
                if (PRI_oChkClear.Checked)
                {
                    PRI_oTagListWO.Clear();
                    PRI_oGdWO.DataRows.Clear();
                    UpdateCount(0, CountType.WorkingOrders);
                }
                #endregion

                for (int i = 0; i < oFilteredKeys.Count; i++)
                {
                    Xceed.Grid.CellRow oNewRow;
                    bool bNewTag;
                    // An existing row is reused with bNewTag false, so PopulateRowWO can tell an
                    // update from a first fill.
                    if (PRI_oTagListWO.ContainsKey(oFilteredKeys[i]))
                    {
                        oNewRow = PRI_oTagListWO[oFilteredKeys[i]] as Xceed.Grid.DataRow;
                        bNewTag = false;
                    }
                    else
                    {
                        oNewRow = PRI_oGdWO.DataRows.AddNew();
                        PRI_oTagListWO.Add(oFilteredKeys[i], oNewRow);
                        bNewTag = true;
                    }
                    OrderRecord oOrder;
                    PRI_oOrderStore.Contains(oFilteredKeys[i], out oOrder);
                    PopulateRowWO(oFilteredKeys[i], oOrder, oNewRow, bNewTag);
                    // EndEdit commits the row after PopulateRowWO, whether the row was new or
                    // reused.
                    oNewRow.EndEdit();
                }

                HandleBringIntoViewWO();
                PRI_oGdWO.SelectedRows.Clear();
                // The count is the number of filtered keys, not the number of rows in the grid.
                UpdateCount(oFilteredKeys.Count, CountType.WorkingOrders);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
