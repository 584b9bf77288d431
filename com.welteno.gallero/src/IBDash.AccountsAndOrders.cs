/*
 * Runs the account grid of the IBDash form: choosing an IB from the combo, the account filter
 * combo and its filter dialog, right-click and keyboard context menus, and the order-pulling,
 * risk, cash and positions actions on the selected account. The single-account actions start from
 * GetAccKey, which reads the account key kept in the Tag of the first selected grid row and shows
 * a prompt when nothing is selected, so callers just return on null. The account filter is a
 * StringFilter in PRI_oFilter tagged with the account-ID field position; the combo handler, the
 * dialog callbacks and ApplyAccountFilterClear remove every such entry, rebuild one where needed
 * and call doPopulate. Two flags coordinate scrolling: GdFirstVisibleRowChanged records whether
 * the view sits at the top of the sorted rows, and HandleBringIntoView only snaps back to the top
 * while that holds. Handlers wrap their work in try/catch and log any exception rather than
 * letting it reach the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Utils.Collections;

using com.prideren.omne;        
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    public partial class IBDash: SavableForm, IUpdateSettings, INotification, ISavable
    {
        /// <summary>
        /// Field positions used to read values out of IB and account records through
        /// MainFrame.getIBField, MainFrame.getAccountField and AccountRecord.Get;
        /// ACCOUNT_FIELD_ACCOUNT_ID also serves as the position that marks a grid filter as the
        /// account filter.
        /// </summary>
        private const int IB_FIELD_IB_ID = 0;
        private const int ACCOUNT_FIELD_FCM_ID = 6;
        private const int ACCOUNT_FIELD_ACCOUNT_ID = 24;
        private const int ACCOUNT_FIELD_LIQUIDATE_ON_DAILY_LOSS_FLAG = 66;
        private const int ACCOUNT_FIELD_LIQUIDATE_ON_DAILY_LOSS_TYPE = 75;
        /// <summary>
        /// Compared as text against AppMain.PUB_oLoginDetails.sUserType in TryRowContextMenu to
        /// decide whether the multi-account menu is offered.
        /// </summary>
        private const int USER_TYPE_BROKER = 3;

        /// <summary>
        /// Scrolls the grid so the first visible row of the sorted list is at the top, but only
        /// while PRI_bCanBringIntoView says the user has not scrolled away from the top; the sorted
        /// list is fetched on each call so it follows the current sort and filters.
        /// </summary>
        private void HandleBringIntoView()
        {
            try
            {
                if (!PRI_bCanBringIntoView)
                {
                    return;
                }
                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);
                if (oRows.Count > 0 && PRI_oGrid.Visible)
                {
                    try
                    {
                        // Hidden rows are skipped; the method stops at the first visible row
                        // whether or not it had to scroll.
                        for (int i = 0; i < oRows.Count; i++)
                        {
                            if (oRows[i].Visible)
                            {
                                if (PRI_oGrid.FirstVisibleRow != oRows[i])
                                {
                                    // Raising PRI_bSupressBringView around BringIntoView makes
                                    // GdFirstVisibleRowChanged ignore the scroll this call causes,
                                    // so the method's own scrolling does not change
                                    // PRI_bCanBringIntoView.
                                    PRI_bSupressBringView = true;
                                    oRows[i].BringIntoView();
                                    PRI_bSupressBringView = false;
                                }
                                return;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Decides after every scroll whether the view is at the top, by checking whether the
        /// grid's first visible row is one of the first two visible rows of the sorted list; hidden
        /// rows do not count toward that limit. Example: rows [hidden, V1, V2, V3] with V2 at the
        /// top give true, with V3 at the top give false, and an empty grid gives false.
        /// </summary>
        private void GdFirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSupressBringView)
                {
                    return;
                }

                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);

                // Upper bound for the scan index, starting at two rows.
                int iMaxIdx = 2;

                for (int i = 0; i < oRows.Count && i < iMaxIdx; i++)
                {
                    if (oRows[i].Visible)
                    {
                        if (oRows[i] != PRI_oGrid.FirstVisibleRow)
                        {
                            continue;
                        }
                        else
                        {
                            PRI_bCanBringIntoView = true;
                            return;
                        }
                    }

                    // Each hidden row pushes the bound one further so hidden rows do not use up
                    // the two-row allowance; the bound stops growing at Count - 1.
                    if (iMaxIdx < oRows.Count - 1)
                    {
                        iMaxIdx++;
                    }
                }

                // Reached when none of the leading visible rows is at the top, or when there are
                // no rows, so later calls to HandleBringIntoView leave the scroll position alone.
                PRI_bCanBringIntoView = false;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void CbIBSelectionComitted(Object oSender, EventArgs oArgs)
        {
            try
            {
                OnIBSelectionComitted();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Switches the form to the IB picked in the combo. The combo holds display text, which
        /// MainFrame.GetKey maps back to a key through PRI_oComboIB; choosing the same IB again
        /// returns before anything is reset.
        /// </summary>
        private void OnIBSelectionComitted()
        {
            try
            {
                string sKey = MainFrame.GetKey(PRI_oComboIB, PRI_oCbIB.SelectedItem as string);

                if (sKey == PRI_sIBKey)
                {
                    return;
                }

                PRI_sIBKey = sKey;

                // The IB ID comes from field IB_FIELD_IB_ID of the IB record; GetIBId returns it
                // while PRI_bRMSActive is false, and ShowAccountFilter uses it to build account
                // keys.
                PRI_sIBID = MainFrame.getIBField(PRI_sIBKey, IB_FIELD_IB_ID);

                // A title the user set is kept; otherwise the stored title is cleared before
                // SetWindowText runs for the new IB.
                if (!PRI_bTitleUserDefined)
                {
                    PRI_sTitle = null;
                }

                SetWindowText();

                // After the filters are reinitialised the account combo goes back to " ALL" with
                // its filter button hidden; the leading space in " ALL" must match the text
                // ChangeAccount compares against.
                InitiateFilter();

                PRI_oCbAccounts.SelectedItem = " ALL"; // Default
                PRI_oBnAccountFilter.Visible = false;

                // Both grids are reloaded for the new IB, the IB grid first.
                doPopulateIB();
                doPopulate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        
        private void MnuViewPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandlePositions();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Opens a PerformanceAnalysis window for the account in the first selected row; GetAccKey
        /// has already prompted the user when nothing is selected.
        /// </summary>
        private void HandlePositions()
        {
            try
            {
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                {
                    return;
                }

                PerformanceAnalysis oPerformanceAnalysis = new PerformanceAnalysis(sAccKey, Attached);
                oPerformanceAnalysis.Show();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void MnuRiskParametersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandleEditRiskParam();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Returns the IB ID handed to per-account dialogs. While PRI_bRMSActive is true, or no IB
        /// ID is set, it reads the FCM-ID field of the given account, or of the first selected row
        /// when no key is passed; otherwise it returns PRI_sIBID. It returns null when no key is
        /// passed and no row is selected, or after a logged exception.
        /// </summary>
        private String GetIBId(string sAccKey = null)
        {
            try
            {
                if (PRI_bRMSActive || PRI_sIBID == null)
                {
                    if (sAccKey == null)
                    {
                        if (PRI_oGrid.SelectedRows.Count > 0)
                        {
                            return (MainFrame.getAccountField(PRI_oGrid.SelectedRows[0].Tag as string, ACCOUNT_FIELD_FCM_ID));
                        }
                    }
                    else
                    {
                        return (MainFrame.getAccountField(sAccKey, ACCOUNT_FIELD_FCM_ID));
                    }
                }
                else
                {
                    return PRI_sIBID;
                }

                return null;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Opens the risk-parameter editor for the selected account with the list from
        /// GetAllAccountsS; with PRI_bRMSActive set, that list holds only the accounts the account
        /// store returns for the selected account's FCM-ID value.
        /// </summary>
        private void HandleEditRiskParam()
        {
            try
            {
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                {
                    return;
                }

                SortedList<string, string> oAccs = GetAllAccountsS(PRI_oAccounts, sAccKey, PRI_bRMSActive);
                if (oAccs != null)
                {
                    EditRiskParam oEditRiskParam = new EditRiskParam(oAccs, sAccKey, GetIBId(sAccKey), Attached);
                    oEditRiskParam.Show();
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
        
        //this method gets accounts based on accounts attached to IB if getIBId is true
        public static KeyedCollectionEx<string, KV> GetAllAccounts(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
        {
            try
            {
                // Builds a new key-to-account-ID collection keyed by K. With bGetIBId set it lists
                // each account that AppMain.PUB_oAccountStore.GetAccountsIB returns for the FCM-ID
                // field of sAccKey, reading each one's account-ID field; otherwise it copies
                // oAccounts entry by entry, dropping accounts the store reports inactive when
                // MainFrame allows hiding them. A null sAccKey with bGetIBId set, or any
                // exception, yields an empty collection rather than null.
                KeyedCollectionEx<string, KV> oAccs_;

                if (bGetIBId)
                {
                    if (sAccKey == null)
                    {
                        // Without an account there is no FCM-ID to look up, so an empty collection
                        // is returned.
                        return new KeyedCollectionEx<string, KV>(delegate(KV oData) { return oData.K; });
                    }
                    String IB_ID = MainFrame.getAccountField(sAccKey, ACCOUNT_FIELD_FCM_ID);

                    String[] asAccountList = AppMain.PUB_oAccountStore.GetAccountsIB(IB_ID);

                    oAccs_ = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });
                    for (int i = 0; i < asAccountList.Length; i++)
                    {
                        oAccs_.Add(new KV(asAccountList[i], MainFrame.getAccountField(asAccountList[i], ACCOUNT_FIELD_ACCOUNT_ID)));
                    }

                    return oAccs_;
                }

                //we want a copy of the collection not out source of accounts
                oAccs_ = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

                // The two branches differ only in the IsInactive check.
                if (!AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                {//this method gets all accounts
                    oAccs_ = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

                    for (int i = 0; i < oAccounts.Count; i++)
                    {
                        oAccs_.Add(new KV(oAccounts[i].K, oAccounts[i].V));
                    }
                }
                else
                {
                    oAccs_ = new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });

                    for (int i = 0; i < oAccounts.Count; i++)
                    {
                        string sAcc = oAccounts[i].K;

                        if (!AppMain.PUB_oAccountStore.IsInactive(sAcc))
                        {
                            oAccs_.Add(new KV(sAcc, oAccounts[i].V));
                        }
                    }
                }

                return oAccs_;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return new KeyedCollectionEx<string, KV>(delegate(KV oKV) { return oKV.K; });
            }
        }

        //this method gets accounts based on accounts attached to IB if getIBId is true
        public static SortedList<string, string> GetAllAccountsS(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
        {
            try
            {
                // Same selection as GetAllAccounts but returned as a SortedList ordered by account
                // key, the type EditRiskParam and SymbolDash take here. SortedList.Add throws on a
                // duplicate or null key; the catch then logs and returns an empty list, so one
                // repeated key empties the whole result.
                SortedList<string, string> oAccs_;

                if (bGetIBId)
                {
                    if (sAccKey == null)
                    {
                        // A null account key with bGetIBId set gives an empty list.
                        return new SortedList<string, string>();
                    }
                    string IB_ID = MainFrame.getAccountField(sAccKey, ACCOUNT_FIELD_FCM_ID);

                    String[] asAccountList = AppMain.PUB_oAccountStore.GetAccountsIB(IB_ID);

                    oAccs_ = new SortedList<string, string>();

                    for (int i = 0; i < asAccountList.Length; i++)
                    {
                        // Each key maps to that account's account-ID field.
                        oAccs_.Add(asAccountList[i], MainFrame.getAccountField(asAccountList[i], ACCOUNT_FIELD_ACCOUNT_ID));
                    }

                    return oAccs_;
                }

                //we want a copy of the collection not out source of accounts
                oAccs_ = new SortedList<string, string>();

                if (!AppMain.PUB_oMainFrame.CanHideInactiveAccounts())
                {//this method gets all accounts
                    oAccs_ = new SortedList<string, string>();

                    for (int i = 0; i < oAccounts.Count; i++)
                    {
                        oAccs_.Add(oAccounts[i].K, oAccounts[i].V);
                    }
                }
                else
                {
                    oAccs_ = new SortedList<string, string>();

                    for (int i = 0; i < oAccounts.Count; i++)
                    {
                        string sAcc = oAccounts[i].K;

                        // Inactive accounts are left out only in this branch, when MainFrame says
                        // they may be hidden.
                        if (!AppMain.PUB_oAccountStore.IsInactive(sAcc))
                        {
                            oAccs_.Add(sAcc, oAccounts[i].V);
                        }
                    }
                }

                return oAccs_;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return new SortedList<string, string>();
            }
        }

        /// <summary>
        /// Handles mouse-down on grid cells. A single right-click while several rows are selected
        /// opens the multi-account menu and keeps the selection; any other right-click first
        /// reduces the selection to the clicked row and makes its cell current, so the
        /// single-account actions act on it. A single right-click then opens the account menu, a
        /// left double-click opens SymbolDash for the selected account, and a right double-click
        /// only reselects.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oArgs.Button == MouseButtons.Right)
                {
                    if (oArgs.Button== MouseButtons.Right && oArgs.Clicks == 1 && PRI_oGrid.SelectedRows.Count > 1)
                    {
                        PRI_oMnuAccMulti.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                        return;
                    }
                    else
                    {
                        PRI_oGrid.SelectedRows.Clear();
                        PRI_oGrid.SelectedRows.Add((Row)oCell.ParentRow);                        
                        PRI_oGrid.CurrentCell = oCell;
                        PRI_oGrid.CurrentRow = (Row)PRI_oGrid.CurrentCell.ParentRow;
                    }
                }

                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {                    
                    PRI_oMnuAccProps.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                } 
                else if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    string sAccKey = GetAccKey();

                    if (sAccKey == null)
                    {
                        return;
                    }

                    // Same account-list rule as HandleEditRiskParam: with PRI_bRMSActive set only
                    // the accounts returned for the selected account's FCM-ID are passed.
                    SortedList<string, string> oAccs = GetAllAccountsS(PRI_oAccounts, sAccKey, PRI_bRMSActive);
                    if (oAccs != null)
                    {
                        SymbolDash oSymbolDash = new SymbolDash(oAccs, sAccKey, GetIBId(sAccKey), Attached);
                        oSymbolDash.Show();
                    }
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// True when a row is selected and the account store holds a record for its key. GetAccKey
        /// shows the "Select an account" prompt when nothing is selected, so calling this with an
        /// empty selection also produces a message box.
        /// </summary>
        private bool IsALTVAvailable()
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                {
                    return false;
                }

                AccountRecord oAccountRecord;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountRecord))
                {
                    return false;
                }
                return true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return false;
            }           
        }

        /// <summary>
        /// Same test as IsALTVAvailable, with the same prompt on an empty selection.
        /// </summary>
        private bool IsALTVEODAvailable()
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                {
                    return false;
                }

                AccountRecord oAccountRecord;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountRecord))
                {
                    return false;
                }
                return true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the option can be offered, otherwise the message to show: no selected
        /// or unknown account, the ACCOUNT_FIELD_LIQUIDATE_ON_DAILY_LOSS_FLAG field not equal to
        /// "enabled", or a loss type other than the two trailing minimum balance types. A logged
        /// exception also yields null.
        /// </summary>
        private string IsALTVAvailableS()
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                {
                    return "Select an account";
                }

                AccountRecord oAccountRecord;
                if (!AppMain.PUB_oAccountStore.Contains(sAccKey, out oAccountRecord))
                {
                    return "Select an account";
                }

                string sALODEnabled = oAccountRecord.Get(ACCOUNT_FIELD_LIQUIDATE_ON_DAILY_LOSS_FLAG);
                // The checks use string ==, so they are exact and case-sensitive; a null field
                // value fails them.
                if (sALODEnabled != "enabled")
                {
                    return "Auto Liquidate not enabled for this account";
                }

                string sALOD = oAccountRecord.Get(ACCOUNT_FIELD_LIQUIDATE_ON_DAILY_LOSS_TYPE);
                if (sALOD != "Trailing Minimum Account Balance" && sALOD != "Limited Trailing Minimum Account Balance")
                {
                    return "Option only available for:\nTrailing Minimum Account Balance\nLimited Trailing Minimum Account Balance";
                }

                return null;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }        

        /// <summary>
        /// Pulls working orders for the selected account after an OK/Cancel confirmation whose
        /// default button is Cancel; the prompt shows the account-ID field, while the key goes to
        /// CommonRRStub.PullAllOrders together with this window's name.
        /// </summary>
        private void MnuPullAllOrdersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                {
                    return;
                }

                if (AppMain.pMessage("PULL all working orders for account: " + MainFrame.getAccountField(sAccKey, ACCOUNT_FIELD_ACCOUNT_ID) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    CommonRRStub.PullAllOrders(sAccKey, GetWindowName());
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        // When User clicks a single pull button in a row
        private void GdPullCellClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;
                if (oCell == null) { return; }

                // The clicked row must be selected and made current before PullAllAndExit, because
                // PullAllAndExit finds its account through GetAccKey, which reads the first
                // selected row.
                Row oRow = oCell.ParentRow;
                PRI_oGrid.SelectedRows.Clear();

                PRI_oGrid.SelectedRows.Add(oRow);
                PRI_oGrid.CurrentRow = oRow;

                PullAllAndExit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        // When User clicks on pull and exit in the menu
        private void MnuPullAllExitClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PullAllAndExit();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Confirms once with the number of selected rows, then calls PullAllOrders for the Tag key
        /// of each selected row; there is no per-account prompt. With no selection it returns
        /// without asking.
        /// </summary>
        private void MnuPullAllOrdersMultiClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGrid.SelectedRows.Count == 0)
                {
                    return;
                }

                if (AppMain.pMessage("PULL all working orders for selected (" + PRI_oGrid.SelectedRows.Count + ") accounts?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    return;
                }

                for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
                {
                    string sAccKey = (PRI_oGrid.SelectedRows[i].Tag as string);
                    CommonRRStub.PullAllOrders(sAccKey, GetWindowName());
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Same flow as MnuPullAllOrdersMultiClick, but each account goes to
        /// PullAllOrdersAndExitAllPosition, matching the confirmation text.
        /// </summary>
        private void MnuPullAllExitMultiClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oGrid.SelectedRows.Count == 0)
                {
                    return;
                }

                if (AppMain.pMessage("PULL all working orders and EXIT all positions for selected (" + PRI_oGrid.SelectedRows.Count + ") accounts?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    return;
                }


                for (int i = 0; i < PRI_oGrid.SelectedRows.Count; i++)
                {
                    string sAccKey = (PRI_oGrid.SelectedRows[i].Tag as string);
                    CommonRRStub.PullAllOrdersAndExitAllPosition(sAccKey, GetWindowName());
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Single-account pull-and-exit shared by the menu item and the row pull cell; the
        /// confirmation defaults to Cancel and nothing is sent unless the user presses OK.
        /// </summary>
        private void PullAllAndExit()
        {
            try
            {
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                {
                    return;
                }

                if (AppMain.pMessage("PULL all working orders and EXIT all positions for account: " + MainFrame.getAccountField(sAccKey, ACCOUNT_FIELD_ACCOUNT_ID) + "? ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    CommonRRStub.PullAllOrdersAndExitAllPosition(sAccKey, GetWindowName());
                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void CbAccountsSelectionComitted(Object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeAccount();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Reacts to a choice in the account combo. "Filtered" shows the filter button and opens
        /// the filter dialog; " ALL" hides the button and strips every account filter. The button's
        /// visibility records whether account filtering is in effect, so repeating the current
        /// choice does nothing.
        /// </summary>
        private void ChangeAccount()
        {
            try
            {
                bool bRefreshRequired = false;

                if (PRI_oGrid == null)
                {
                    return; // just being safe
                }

                if (PRI_oCbAccounts.SelectedIndex == -1)
                {
                    return;
                }

                if (PRI_oCbAccounts.SelectedItem.ToString() == "Filtered")
                {
                    if (PRI_oBnAccountFilter.Visible)
                    {
                        return;
                    }

                    PRI_oBnAccountFilter.Visible = true;
                    // BeginInvoke queues ShowAccountFilter on the form's message loop, so the
                    // dialog opens after the combo has finished committing its selection rather
                    // than inside the event.
                    BeginInvoke(new MethodInvoker(ShowAccountFilter));
                    return;
                }
                else if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL") // must be 'All', show all stuff
                {
                    if (!PRI_oBnAccountFilter.Visible)
                    {
                        return;
                    }

                    PRI_oBnAccountFilter.Visible = false;

                    for (int i = 0; i < PRI_oFilter.Count; i++)
                    {
                        if (((BaseFilter)PRI_oFilter[i]).getPosition() == ACCOUNT_FIELD_ACCOUNT_ID)
                        {
                            PRI_oFilter.RemoveAt(i);
                            // After RemoveAt the next filter shifts into slot i, so i is stepped
                            // back to examine it; without that, two adjacent account filters would
                            // leave one behind.
                            i--;
                            bRefreshRequired = true;
                        }
                    }

                    // only refresh if there was an account filter applied
                    if (bRefreshRequired)
                    {
                        doPopulate();
                    }


                }
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// True if any filter in PRI_oFilter sits at the account-ID position; OnAccountFilterClose
        /// uses it to decide whether the combo falls back to " ALL".
        /// </summary>
        public bool IsAccountFilterSet()
        {
            try
            {
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    int iPos = ((BaseFilter)PRI_oFilter[i]).getPosition();
                    if (iPos == ACCOUNT_FIELD_ACCOUNT_ID)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return false;
            }
        }

        /// <summary>
        /// Opens the account filter dialog, or focuses it if it is already showing with this form
        /// as owner. The dialog is seeded from the current account filter: partial-match values are
        /// passed as they are, while exact values, which hold account IDs, are turned back into
        /// account keys with GenerateAccKey and PRI_sIBID, matching ApplyAccountFilter, which
        /// receives keys and converts them to IDs.
        /// </summary>
        private void ShowAccountFilter()
        {
            try
            {
                StringFilter oFilter = new StringFilter();

                if (PRI_oAccountFilter != null && PRI_oAccountFilter.Visible && PRI_oAccountFilter.Owner == this)
                {
                    PRI_oAccountFilter.Select();
                    PRI_oAccountFilter.Focus();
                    return;
                }

                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    BaseFilter oTmpFilter = (BaseFilter)PRI_oFilter[i];

                    if (oTmpFilter.getPosition() == ACCOUNT_FIELD_ACCOUNT_ID)
                    {
                        ArrayList oParams = oTmpFilter.getCompareParams();
                        for (int j = 0; j < oParams.Count; j++)
                        {
                            CompareValues oVal = (CompareValues)oParams[j];

                            string sVal;
                            if (oVal.PUB_bPartialMatch)
                            {
                                sVal = oVal.PUB_oValue1.ToString();
                            }
                            else
                            {
                                sVal = AppMain.GenerateAccKey(PRI_sIBID, oVal.PUB_oValue1.ToString());
                            }
                            // Each seed entry is a new CompareValues with both bounds equal, the
                            // same shape ApplyAccountFilter builds.
                            CompareValues oCVal = new CompareValues();
                            oCVal.PUB_bPartialMatch = oVal.PUB_bPartialMatch;
                            oCVal.PUB_oValue1 = sVal;
                            oCVal.PUB_oValue2 = sVal;
                            oFilter.Add(oCVal);
                        }
                    }
                }

                PRI_oAccountFilter = AccountFilter.Instance(oFilter, PRI_sIBID, true);
                // The three callbacks tie the dialog back to this form: apply rebuilds the account
                // filter, cancel restores the saved filter lists, and closing resets the combo
                // when no account filter is left.
                PRI_oAccountFilter.OnApplyFilter = ApplyAccountFilter;
                PRI_oAccountFilter.OnCancelFilter = OnCancelAccountFilter;
                PRI_oAccountFilter.OnAccFilterClosing = OnAccountFilterClose;
                PRI_oAccountFilter.TopMost = this.TopMost;
                // The dialog opens at the account combo's screen position and copies the form's
                // TopMost setting so it does not fall behind a top-most form.
                PRI_oAccountFilter.Location = AppMain.GetScreenLoc(PRI_oCbAccounts);
                PRI_oAccountFilter.Show();    
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Runs when the filter dialog closes. If no account filter is left, the combo returns to "
        /// ALL" with the button hidden. The reference is dropped last so the next ShowAccountFilter
        /// creates a new dialog instead of focusing this one.
        /// </summary>
        private void OnAccountFilterClose()
        {
            try
            {
                if (!IsAccountFilterSet())
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    PRI_oBnAccountFilter.Visible = false;
                }

                PRI_oAccountFilter.TopMost = false;
                PRI_oAccountFilter = null;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// The filter button goes through the same ShowAccountFilter path as choosing "Filtered",
        /// so it either focuses the open dialog or builds a new one.
        /// </summary>
        private void BnAccountFilterClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                ShowAccountFilter();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Callback for the dialog's apply action. oAccList holds account keys, converted to
        /// account IDs with GetAccountId because the filter sits at the ID field; an optional
        /// keyword becomes a trailing partial-match entry. Every previous account filter is removed
        /// first, so this call leaves at most one, and the keyword filter is updated before the
        /// grid is repopulated.
        /// </summary>
        public void ApplyAccountFilter(List<string> oAccList, string sKw)
        {
            try
            {
                StringFilter oNewFilter = new StringFilter();

                // On the first apply of a dialog session the main and keyword filter lists are
                // handed to the dialog through SetOrgFilters; later applies see PRI_oOrgFilters
                // set and skip this. OnCancelAccountFilter expects the same two-list order back.
                if (PRI_oAccountFilter != null && PRI_oAccountFilter.PRI_oOrgFilters == null)
                {
                    PRI_oAccountFilter.SetOrgFilters(new ArrayList[] { PRI_oFilter, PRI_oFilterKw });//keep a copy of prenewfilter
                }
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    if (((BaseFilter)PRI_oFilter[i]).getPosition() == ACCOUNT_FIELD_ACCOUNT_ID) // Get the account filter
                    {
                        PRI_oFilter.RemoveAt(i);
                        i--;
                    }
                }

                // Example: keys whose IDs are A1 and A2 plus keyword "X" give one filter at
                // ACCOUNT_FIELD_ACCOUNT_ID with entries A1, A2 and a partial-match, ignored "X".
                oNewFilter.setPosition(ACCOUNT_FIELD_ACCOUNT_ID);

                for (int i = 0; i < oAccList.Count; i++)
                {
                    CompareValues oVal = new CompareValues();
                    string sVal = AppMain.GetAccountId(oAccList[i]);
                    oVal.PUB_oValue1 = sVal;
                    oVal.PUB_oValue2 = sVal;
                    oNewFilter.Add(oVal);
                }

                //This must the final entry in the filter
                if (sKw != null)
                {
                    CompareValues oVal = new CompareValues();
                    oVal.PUB_oValue1 = sKw;
                    oVal.PUB_oValue2 = sKw;
                    oVal.PUB_bPartialMatch = true;
                    oVal.PUB_bIgnore = true;//so DateTime and str Filter don't throw an exception
                    oNewFilter.Add(oVal);
                }

                if (oNewFilter.getCompareParams().Count > 0) //only add the new Filter if there are entries else a search through all the filters returns false and ListNoMatchDone does not get called
                {
                    PRI_oFilter.Add(oNewFilter);
                }

                // PRI_oFilterKw is passed by ref, so SetKwFilter can replace the list itself, not
                // only its contents.
                ActualOrders.SetKwFilter(sKw, ref PRI_oFilterKw);

                doPopulate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Cancel callback: receives the two lists saved with SetOrgFilters, main filter first and
        /// keyword filter second, and makes them the form's filters before repopulating; anything
        /// other than exactly two lists is ignored and the current filters stay.
        /// </summary>
        public void OnCancelAccountFilter(List<ArrayList> oFilters)
        {
            try
            {
                if (oFilters == null || oFilters.Count != 2)
                {
                    return;
                }

                PRI_oFilter = oFilters[0];

                PRI_oFilterKw = oFilters[1];

                doPopulate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Applies a set of account keys chosen through PRI_oAddAccount. With PUB_bClear false and
        /// the combo showing "Filtered", the chosen accounts are merged with the IDs already in the
        /// account filter; with PUB_bClear true they replace it; with PUB_bClear false and the
        /// combo not showing "Filtered", the account filter is removed, the combo goes back to "
        /// ALL" and the method returns without repopulating. Example: current filter {A1, A2} and
        /// chosen IDs {A2, A3} merge to {A1, A2, A3} or replace to {A2, A3}.
        /// </summary>
        public void ApplyAccountFilterClear(List<string> oAccList)
        {
            try
            {
                StringFilter oNewFilter;

                // Used as a set: the keys are account IDs and the values stay null, which drops
                // duplicates such as an ID found both in the old filter and in the new choice.
                Dictionary<string, string> oAccDict = new Dictionary<string, string>();

                // An empty choice leaves the filters and the combo untouched.
                if (oAccList.Count == 0)
                {
                    return;
                }

                if (PRI_oCbAccounts.Text == "Filtered")
                {
                    if (!PRI_oAddAccount.PUB_bClear) //User wants to have current items in the drop down box listed
                    {
                        for (int i = 0; i < PRI_oFilter.Count; i++)
                        {
                            // Get the account filter
                            if (((BaseFilter)PRI_oFilter[i]).getPosition() == ACCOUNT_FIELD_ACCOUNT_ID)
                            {
                                StringFilter oSFilter = ((StringFilter)PRI_oFilter[i]);
                                ArrayList oAccs = oSFilter.getCompareParams();

                                // Add existing account IDs to list
                                for (int j = 0; j < oAccs.Count; j++)
                                {
                                    // Entries that are not CompareValues, or whose first value is
                                    // not a string, are skipped by the null check.
                                    string sVal = (oAccs[j] as CompareValues)?.PUB_oValue1 as string;
                                    if (sVal != null)
                                    {
                                        oAccDict[sVal] = null;
                                    }
                                }
                            }
                        }
                    }
                }

                // Remove the current account filter
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    if (((BaseFilter)PRI_oFilter[i]).getPosition() == ACCOUNT_FIELD_ACCOUNT_ID) // Get the account filter
                    {
                        PRI_oFilter.RemoveAt(i);
                        i--;
                    }
                }

                AccountRecord oAccountRecord;

                if (!PRI_oAddAccount.PUB_bClear && !(PRI_oCbAccounts.Text == "Filtered"))
                {
                    PRI_oCbAccounts.SelectedItem = " ALL";
                    PRI_oBnAccountFilter.Visible = false;
                    return;
                }
                else
                {//when user is filtering using sets then combine
                    for (int i = 0; i < oAccList.Count; i++)
                    {
                        // Keys missing from PRI_oAddAccount.PUB_oAccountStoreRef are skipped;
                        // found ones add their account-ID field.
                        if (PRI_oAddAccount.PUB_oAccountStoreRef.Contains(oAccList[i], out oAccountRecord))
                        {
                            string sFCMaccountId = oAccountRecord.Get(ACCOUNT_FIELD_ACCOUNT_ID);

                            oAccDict[sFCMaccountId] = null;
                        }
                    }
                }
               

                // Add new account filter
                oNewFilter = new StringFilter();

                oNewFilter.setPosition(ACCOUNT_FIELD_ACCOUNT_ID);

                foreach (string oAccId in oAccDict.Keys)
                {
                    CompareValues oVal = new CompareValues();
                    oVal.PUB_oValue1 = oAccId;
                    oVal.PUB_oValue2 = oAccId;
                    oNewFilter.Add(oVal);
                }

                if (oNewFilter.getCompareParams().Count > 0) //only add the new Filter if there are entries else a search through all the filters returns false and ListNoMatchDone does not get called
                {
                    PRI_oFilter.Add(oNewFilter);

                    PRI_oCbAccounts.SelectedItem = "Filtered";
                    PRI_oBnAccountFilter.Visible = true;
                }

                // Reached in the merge and replace cases even when no filter was added; the old
                // account filter was already removed, so the grid is then populated without one.
                doPopulate();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        private void MnuEditCashOnHandClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandleCash();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Opens the T-bill balance dialog for the selected account, owned by this form, with the
        /// IB ID that GetIBId gives for that account.
        /// </summary>
        private void MnuSetTBillBalClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                {
                    return;
                }

                SetTBill oSetTBill = new SetTBill(GetIBId(sAccKey), sAccKey);
                oSetTBill.Owner = this;
                oSetTBill.Show();                                
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Opens the cash dialog for the selected account with the same owner and IB ID rules as
        /// the T-bill dialog.
        /// </summary>
        private void HandleCash()
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                {
                    return;
                }

                SetCash oSetCash = new SetCash(GetIBId(sAccKey), sAccKey);
                oSetCash.Owner = this;
                oSetCash.Show();
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the grids. The configurable row-menu key is checked first, so if
        /// it equals one of the Ctrl combinations below it takes precedence. Returning true marks a
        /// key as handled; Ctrl+E is consumed even when neither grid has focus, while Ctrl+H with
        /// neither grid focused falls through to the base class. A logged exception also counts as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey && AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    // The result of TryRowContextMenu is returned directly, without offering the
                    // key to base.ProcessCmdKey.
                    return TryRowContextMenu();
                }

                if (oKeyData == (Keys.P | Keys.Control))
                {
                    HandlePositions();
                    return true;
                }

                if (oKeyData == (Keys.E | Keys.Control))
                {
                    if (PRI_oGrid.Focused)
                    {
                        HandleEditRiskParam();
                    }
                    else if (PRI_oGdIB.Focused)
                    {
                        return TryIBRisk();
                    }
                    return true;
                }

                if (oKeyData == (Keys.H | Keys.Control))
                {
                    if (PRI_oGrid.Focused)
                    {
                        HandleCash();
                        return true;
                    }
                    else if (PRI_oGdIB.Focused)
                    {
                        return TryIBCash();
                    }
                }

                if (oKeyData == (Keys.B | Keys.Control))
                {
                    HandleOB();
                    return true;
                }

                if (oKeyData == (Keys.O | Keys.Control))
                {
                    HandleAO();
                    return true;
                }

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return true;
            }
        }

        /// <summary>
        /// Returns the account key stored in the Tag of the first selected row; with several rows
        /// selected the others are ignored. With no selection it shows the "Select an account"
        /// prompt and returns null, so callers simply return on null.
        /// </summary>
        private string GetAccKey()
        {
            try
            {
                if (PRI_oGrid.SelectedRows.Count == 0)
                {
                    AppMain.pMessage("Select an account");
                    return null;
                }

                string sAccKey = PRI_oGrid.SelectedRows[0].Tag as string;
                return sAccKey;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return null;
            }
        }

        /// <summary>
        /// Keyboard counterpart of the right-click menu. It needs the account grid focused with a
        /// current row and cell, else it returns false and the key is not consumed. Broker users
        /// with several rows selected get the multi-account menu; otherwise the selection is
        /// reduced to the current row and the single-account menu opens at the current cell's
        /// Bounds.
        /// </summary>
        private bool TryRowContextMenu()
        {
            try
            {
                if (!PRI_oGrid.Focused)
                {
                    return false;
                }

                Row oRow = PRI_oGrid.CurrentRow;
                if (oRow == null)
                {
                    return false;
                }

                Cell oCell = PRI_oGrid.CurrentCell;
                if (oCell == null)
                {
                    return false;
                }

                if (PRI_oGrid.SelectedRows.Count > 1)
                {
                    // The user type is compared as text with USER_TYPE_BROKER converted by
                    // ToString.
                    if (AppMain.PUB_oLoginDetails.sUserType == USER_TYPE_BROKER.ToString())
                    {
                        PRI_oMnuAccMulti.Show(PRI_oGrid, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                        return true;
                    }
                }

                PRI_oGrid.SelectedRows.Clear();
                PRI_oGrid.SelectedRows.Add(oRow);
                PRI_oGrid.CurrentRow = oRow;

                PRI_oMnuAccProps.Show(PRI_oGrid, new Point(oCell.Bounds.X, oCell.Bounds.Y));
                return true;
            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
                return true;
            }
        }

        private void RdThresholdCheckedChanged(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Sets the four colour counters to zero and resets their matching text boxes through
        /// ResetTextBox.
        /// </summary>
        private void ResetAllTextBoxes()
        {
            try
            {
                PRI_iRed = 0;
                PRI_iYellow = 0;
                PRI_iGray = 0;
                PRI_iGreen = 0;


                ResetTextBox(PRI_oTxtRed);
                ResetTextBox(PRI_oTxtYellow);
                ResetTextBox(PRI_oTxtGreen);
                ResetTextBox(PRI_oTxtGrey);

            }
            catch (Exception oE)
            {
                AppMain.PUB_oCommonFuns.addToLog(oE);
            }
        }
    }// class
}// namespace
