/*
 * Displays fill (trade) rows in a grid, handles the account filter, and runs the per-account
 * actions on the fills window. Incoming FILL notifications pass through OnGenNotify to
 * HandleTrade, and PopulateRowFill writes a record into a row, storing the record's keys in cell
 * and row tags. Later, GetFillRecord and GetAccKey read those tags back to find the account for
 * the current row. Every context-menu action and shortcut in ProcessCmdKey depends on that lookup,
 * so the current row must be set before those actions run. The account filter is kept in
 * PRI_oFilter and PRI_oFilterKw, and the filter window swaps these lists and then repopulates
 * through doPopulate and GetData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using com.prideren.omne;
using com.prideren.omne.ose;
using System.Reflection;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using Xceed.Editors;
using Xceed.Utils.Collections;


namespace com.welteno.gallero
{
    public partial class FillHistory : SavableForm, RqCb, IUpdateSettings, INotification, ISavable
    {
        #region Fill Rows

        /// <summary>
        /// Reverses one row's share of the alert tallies by reading the alert state stored in the
        /// "Alert State" cell's tag. It then decrements the matching counter and its text box
        /// through UpdateTextBoxMinusOne. A null tag, or an alert value other than the four listed,
        /// leaves every counter unchanged.
        /// </summary>
        private void RemoveRowMinusOne(DataRow oRow)
        {
            try
            {
                // The tag is cast to RMSAlertType, so any other non-null type throws
                // InvalidCastException, which the catch below logs.
                object oAlert = oRow.Cells["Alert State"].Tag;
                if (oAlert == null) return;

                switch ((RMSAlertType)oAlert)
                {
                    case RMSAlertType.Green:
                        UpdateTextBoxMinusOne(ref PRI_iGreen, PRI_oTxtGreen);
                        break;

                    case RMSAlertType.Gray:
                        UpdateTextBoxMinusOne(ref PRI_iGray, PRI_oTxtGrey);
                        break;

                    case RMSAlertType.Yellow:
                        UpdateTextBoxMinusOne(ref PRI_iYellow, PRI_oTxtYellow);
                        break;

                    case RMSAlertType.Red:
                        UpdateTextBoxMinusOne(ref PRI_iRed, PRI_oTxtRed);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Tells GetColumnDataFill which record positions hold prices that must be shown in tick
        /// format. The six price positions return true; every other position, including -1, returns
        /// false.
        /// </summary>
        private static bool IsPriceFieldFill(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case (int)FillDataPositions.PRICE_TO_FILL:
                    case (int)FillDataPositions.FILL_PRICE:
                    case (int)FillDataPositions.TRIGGER_PRICE:
                    case (int)FillDataPositions.AVG_FILL_PRICE:
                    case (int)FillDataPositions.ORIG_PRICE_TO_FILL:
                    case (int)FillDataPositions.ORIG_TRIGGER_PRICE:
                        return true;
                    default:
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the display text for one grid cell from a fill record. Position -1 means the
        /// column is not bound to a record field and gives an empty string, and so does an empty
        /// raw value. FILL_SIZE is formatted through MarketDataStore.GetDisplayVolume, price
        /// positions through CalTick.GetInTickFormat, and anything else is returned unchanged. Any
        /// exception is logged and gives an empty string.
        /// </summary>
        private string GetColumnDataFill(FillRecord oTrade, string sFieldName, string sToken, int iPosition)
        {
            try
            {
                string sValue = string.Empty;
                string sData = string.Empty;

                if (iPosition != -1)
                {
                    sValue = oTrade.Get(iPosition);
                    if (sValue.Length != 0)
                    {
                        if (iPosition == (int)FillDataPositions.FILL_SIZE)
                        {
                            // Both formatters take the token, so their output depends on the
                            // symbol details known for that token. This is why PopulateRowFill
                            // requests those details first.
                            sData = MarketDataStore.GetDisplayVolume(sToken, sValue, false);
                        }
                        else if (IsPriceFieldFill(iPosition))
                        {
                            sData = CalTick.GetInTickFormat(sToken, sValue);
                        }
                        else
                        {
                            sData = sValue;
                        }
                    }
                }
                return sData;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Colours a profit-and-loss cell from its text: a leading "-" makes it red and anything
        /// else makes it lime, so "-12.50" is red and "0" is lime. A value that is not a string, or
        /// is null, leaves the colour unchanged.
        /// </summary>
        private void SetPNLCellColor(Cell oCell)
        {
            try
            {
                string sValue = oCell.Value as string;
                if (sValue == null) return;

                if (sValue.StartsWith("-"))
                {
                    // The colour is only assigned when it differs, which skips a repaint when the
                    // cell is refreshed with the same sign.
                    if (oCell.ForeColor != Color.Red)
                        oCell.ForeColor = Color.Red;
                }
                else if (oCell.ForeColor != Color.Lime)
                {
                    oCell.ForeColor = Color.Lime;
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Copies one fill record into every column of a grid row and returns false if the grid is
        /// disposed or anything throws. Each column's Tag must be an int record position (or -1),
        /// because it is cast directly. Afterwards the method stores the raw prices, the account
        /// key, the token and the fill key in tags. GetFillRecord depends on the Cells[0] tag and
        /// the row tag to find this record again.
        /// </summary>
        private bool PopulateRowFill(string sKey, FillRecord oTrade, CellRow oRow, bool bNew)
        {
            try
            {
                if (PRI_oGrid.IsDisposed) return false;

                string sData;
                string sToken = oTrade.Get(FillDataPositions.TOKEN);

                // Request symbol details if not yet known
                if (!string.IsNullOrEmpty(sToken) && !AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    // Asks for the symbol's details when the token is not yet in the market store.
                    // Until they arrive, the price fallback below is used.
                    RqCheckAndGetSymbolDetails(sToken, oTrade.Get(FillDataPositions.EXCHANGE), oTrade.Get(FillDataPositions.SYMBOL), null);
                }

                string sFieldName;
                int iPosition;
                Cell oCell;
                Color oColor;

                // The side comparison ignores case, so "b" counts as a buy. Any other value,
                // including an empty one, gets the sell colour.
                if (string.Compare(oTrade.Get(FillDataPositions.TRANSACTION_TYPE), "B", true) == 0)
                {
                    oColor = AppMain.PUB_oGlobalOptions.BuyColor;
                }
                else
                {
                    oColor = AppMain.PUB_oGlobalOptions.SellColor;
                }

                for (int i = 0; i < PRI_oGrid.Columns.Count; i++)
                {
                    iPosition = (int)PRI_oGrid.Columns[i].Tag;
                    oCell = oRow.Cells[i];
                    sFieldName = oCell.FieldName;
                    oCell.ForeColor = oColor;

                    sData = GetColumnDataFill(oTrade, sFieldName, sToken, iPosition);
                    // The value is written only when it changed, which avoids extra cell updates
                    // on repeated refreshes of the same fill.
                    if (sData != (string)oCell.Value)
                    {
                        oCell.Value = sData;
                    }
                }

                // The unformatted price strings are kept in the tags, so the cells can be
                // reformatted later without going back to the record.
                oRow.Cells["Fill Price"].Tag = oTrade.Get(FillDataPositions.FILL_PRICE);
                oRow.Cells["Limit Price"].Tag = oTrade.Get(FillDataPositions.PRICE_TO_FILL);
                oRow.Cells["Stop/Trigger Price"].Tag = oTrade.Get(FillDataPositions.TRIGGER_PRICE);

                // When the symbol details are still missing, the three price cells are updated
                // with the record's FPRICE_TO_QPRICE value through UpdatePrice.
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    UpdatePrice(oRow.Cells["Fill Price"], oTrade.Get(FillDataPositions.FPRICE_TO_QPRICE), sToken);
                    UpdatePrice(oRow.Cells["Limit Price"], oTrade.Get(FillDataPositions.FPRICE_TO_QPRICE), sToken);
                    UpdatePrice(oRow.Cells["Stop/Trigger Price"], oTrade.Get(FillDataPositions.FPRICE_TO_QPRICE), sToken);
                }

                // Cells[0].Tag receives the account key and the row tag receives sKey.
                // GetFillRecord uses this pair as its two-level lookup key.
                oRow.Cells[0].Tag = oTrade.Get(FillDataPositions.ACCOUNT_KEY);
                oRow.Cells[1].Tag = oTrade.Get(FillDataPositions.TOKEN);
                oRow.Tag = sKey;
                return true;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets a row's background from the text in its "Buy/Sell" column and returns the matching
        /// OrderType. "B" or "S" in any case gives the buy or sell colour. Any other non-null text
        /// gives PaleGoldenrod and None. A null value changes nothing and returns None.
        /// </summary>
        private OrderType ApplyRowColorFill(CellRow oRow)
        {
            try
            {
                string sSide = (string)oRow.Cells[PRI_oGrid.Columns["Buy/Sell"].Index].Value;
                if (sSide != null)
                {
                    if (string.Compare(sSide, "B", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                        return OrderType.Buy;
                    }
                    if (string.Compare(sSide, "S", true) == 0)
                    {
                        oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                        return OrderType.Sell;
                    }
                    oRow.BackColor = Color.PaleGoldenrod;
                }
                return OrderType.None;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return OrderType.None;
            }
        }

        #endregion
        #region Public Methods

        #region Generic Notify

        /// <summary>
        /// Get filter token
        /// </summary>
        public String GetToken()
        {
            // Every call returns null.
            return null;
        }


        /// <summary>
        /// This functing is called when there is change in subscribed data
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg)
        {
            try
            {
                string sKey = (string)oMsg.sKey;

                // Possible race condition, Form is closing
                if (Disposing || IsDisposed) return;


                // When RMS is not active and no IB has been selected, there is no scope to show
                // fills for, so the message is dropped.
                if (!PRI_oChkRMSActive.Checked && PRI_sIBID == null)
                {
                    return;
                }

                switch (oMsg.iMessage)
                {
                    case NotifyMsg.FILL:
                        // A record that is not a FillRecord reaches HandleTrade as null.
                        HandleTrade(sKey, oMsg.oRec as FillRecord);
                        break;

                    case NotifyMsg.ACCOUNTPNL:
                        break;

                    case NotifyMsg.POSITION:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        
        #region Limits Handling (Update, etc)
        /// <summary>
        /// Refreshes the IB grid's first row from the IB store record for the selected IB key, and
        /// does nothing when the store has no record for that key. The IB grid must already have a
        /// row, or indexing DataRows[0] throws and the exception is logged.
        /// </summary>
        private void UpdateIBLimits()
        {
            try
            {
                DataRow oRow;
                IBRecord oRec;
                if (!AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oRec))
                {
                    return;
                }

                oRow = PRI_oGdIB.DataRows[0];
                PopulateRowIB(PRI_sIBKey, oRec, oRow, true);
                // EndEdit commits the cell changes that PopulateRowIB made to the row.
                oRow.EndEdit();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion
        #region Bring Into View
        /// <summary>
        /// Scrolls the grid to the first visible row in sort order, but only while
        /// PRI_bCanBringIntoView is set. GdFirstVisibleRowChanged sets that flag when the user has
        /// stayed at the top of the list.
        /// </summary>
        private void HandleBringIntoView()
        {
            try
            {
                if (!PRI_bCanBringIntoView) 
                    return;

                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);
                if (oRows.Count > 0 && PRI_oGrid.Visible)
                {
                    try
                    {
                        for (int i = 0; i < oRows.Count; i++)
                        {
                            if (oRows[i].Visible)
                            {
                                // The suppression flag is raised around BringIntoView, so
                                // GdFirstVisibleRowChanged ignores the scroll this call causes and
                                // does not reset PRI_bCanBringIntoView.
                                PRI_bSupressBringView = true;
                                oRows[i].BringIntoView();
                                PRI_bSupressBringView = false;
                                return;
                            }
                        }
                    }
                    catch { }
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Works out whether the view is at the top of the sorted list, so that HandleBringIntoView
        /// may keep scrolling there. The loop looks at the first iMaxCount sorted rows. Each hidden
        /// row widens the window by one, up to Count - 1. The flag is set to true only when one of
        /// the visible rows in that window is the grid's FirstVisibleRow. For example, with sorted
        /// rows [hidden, A, B, C], the window grows to 3, so the flag is true when the first
        /// visible row is A or B.
        /// </summary>
        private void GdFirstVisibleRowChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bSupressBringView) return;

                ReadOnlyDataRowList oRows = PRI_oGrid.GetSortedDataRows(true);
                int iMaxCount = 2;

                for (int i = 0; i < oRows.Count && i < iMaxCount; i++)
                {
                    if (oRows[i].Visible)
                    {
                        if (!ReferenceEquals(oRows[i], PRI_oGrid.FirstVisibleRow)) continue;
                        PRI_bCanBringIntoView = true;
                        return;
                    }
                    else
                    {
                        if (iMaxCount < oRows.Count - 1)
                        {
                            iMaxCount++;
                        }
                    }
                }

                PRI_bCanBringIntoView = false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        

        #endregion

        /// <summary>
        /// Handles the IB combo's committed selection by calling OnIBSelectionComitted, and logs
        /// any exception.
        /// </summary>
        private void CbIBSelectionComitted(object oSender, EventArgs oArgs)
        {
            try
            {
                OnIBSelectionComitted();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

	    /// <summary>
	    /// Switches the window to a different IB. It does nothing when the chosen key matches the
	    /// current key. Otherwise it updates the key and IB id before the title, filter and both
	    /// grids are rebuilt in that order.
	    /// </summary>
	    private void OnIBSelectionComitted()
	    {
		    try
		    {
			    // The combo shows display text, so MainFrame.GetKey converts the selected text
			    // into the IB key.
			    String sKey = MainFrame.GetKey(PRI_oComboIB, PRI_oCbIB.SelectedItem as string);

			    if (sKey == PRI_sIBKey) return;

			    PRI_sIBKey = sKey;
			    PRI_sIBID = MainFrame.getIBField(PRI_sIBKey, IBDataPos.IBID);

			    // A title the user did not set is cleared, so SetWindowText can build one that
			    // includes the new IB.
			    if (!PRI_bTitleUserDefined) PRI_sTitle = null;
			    SetWindowText();

			    InitiateFilter();

			    // The account filter button is hidden because account filters belong to the
			    // previous IB.
			    PRI_oBnAccountFilter.Visible = false;

			    doPopulateIB();

			    doPopulate();
		    }
		    catch (Exception ex)
		    {
			    AppMain.PUB_oCommonFuns.addToLog(ex);
		    }
	    }

        #region Context Menu

        private void MnuViewPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandlePositions();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens the PerformanceAnalysis window for the account of the current fill row. Nothing
        /// opens when GetAccKey finds no account.
        /// </summary>
        private void HandlePositions()
        {
            try
            {
                PerformanceAnalysis oForm;
                string sRowKey = GetAccKey();
                if (sRowKey == null) return;

                oForm = new PerformanceAnalysis(sRowKey,Attached);
                oForm.Show();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuRiskParametersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandleEditRiskParam();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the IB id that risk and cash dialogs should use. When RMS is active or no IB is
        /// selected, the id is read from an account's AccountIb field. That account is either the
        /// given key or the tag of the first selected row. With no key and no selected row, the
        /// result is null. Otherwise the window's selected IB id is returned unchanged.
        /// </summary>
        private string GetIBId(string sAccKey = null)
        {
            try
            {
                if (PRI_bRMSActive || PRI_sIBID == null)
                {
                    if (sAccKey == null)
                    {
                        if (PRI_oGrid.SelectedRows.Count > 0)
                        {
                            return MainFrame.getAccountField(PRI_oGrid.SelectedRows[0].Tag as string, (int)AccountField.AccountIb);
                        }
                    }
                    else
                    {
                        return MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
                    }
                }
                else
                {
                    return PRI_sIBID;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

      
        /// <summary>
        /// Opens EditRiskParam for the current row's account. When RMS is active, the list offered
        /// covers all accounts of that account's IB. Otherwise it is the window's own account list,
        /// passed through GetAllAccountsS.
        /// </summary>
        private void HandleEditRiskParam()
        {
            try
            {
                EditRiskParam oForm;
                SortedList<string, string> sAccountSort;
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                    return;

                sAccountSort = GetAllAccountsS(PRI_oAccounts, sAccKey, PRI_bRMSActive);

                if (sAccountSort != null)
                {
                    oForm = new EditRiskParam(sAccountSort, sAccKey, GetIBId(sAccKey), Attached);
                    oForm.Show();
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        
        /// <summary>
        /// Builds a new keyed collection of accounts. With bGetIBId set, it holds every account of
        /// the IB that owns sAccKey, each paired with its AccountId; with no key, it is empty.
        /// Without the flag, it copies oAccounts, skipping accounts the store marks inactive when
        /// HideInactiveAccounts is on. For example, with [A1, A2] where A2 is inactive, only A1 is
        /// kept. Any exception is logged and gives an empty collection.
        /// </summary>
        public static KeyedCollectionEx<string, KV> GetAllAccounts(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
        {
            try
            {
				KeyedCollectionEx<string, KV> oDstAccs;

				if (bGetIBId)
				{
					if (sAccKey == null)
					{
						return new KeyedCollectionEx<string, KV>(oData => oData.K);
					}

					string sAccIB = MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
					string[] sAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(sAccIB);
					oDstAccs = new KeyedCollectionEx<string, KV>(oKV => oKV.K);
					for (int k = 0; k < sAccounts.Length; k++)
					{
						// Each entry pairs the account key with its AccountId field, read from
						// MainFrame.
						oDstAccs.Add(new KV(sAccounts[k], MainFrame.getAccountField(sAccounts[k], (int)AccountField.AccountId)));
					}
					return oDstAccs;
				}

				oDstAccs = new KeyedCollectionEx<string, KV>(oKV => oKV.K);
				if (!AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
				{
					oDstAccs = new KeyedCollectionEx<string, KV>(oKV => oKV.K);
					for (int k = 0; k < oAccounts.Count; k++)
					{
						oDstAccs.Add(new KV(oAccounts[k].K, oAccounts[k].V));
					}
				}
				else
				{
					oDstAccs = new KeyedCollectionEx<string, KV>(oKV => oKV.K);
					for (int i = 0; i < oAccounts.Count; i++)
					{
						string key = oAccounts[i].K;
						if (!AppMain.PUB_oAccountStore.IsInactive(key))
						{
							oDstAccs.Add(new KV(key, oAccounts[i].V));
						}
					}
				}
				return oDstAccs;
			}
			catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return new KeyedCollectionEx<string, KV>(oKV => oKV.K);
            }
        }
        
        /// <summary>
        /// Does the same as GetAllAccounts but returns a SortedList, so entries come back ordered
        /// by account key. SortedList.Add throws on a duplicate key, and the catch then returns an
        /// empty list rather than a partial one.
        /// </summary>
        public static SortedList<string, string> GetAllAccountsS(KeyedCollectionEx<string, KV> oAccounts, string sAccKey = null, bool bGetIBId = false)
        {
            try
            {
                var oDstAccs = new SortedList<string, string>();
                
                if (bGetIBId)
                {
                    if (sAccKey == null)
                    {
                        return new SortedList<string, string>();
                    }

                    String sAccIB = MainFrame.getAccountField(sAccKey, (int)AccountField.AccountIb);
                    String[] sAccounts = AppMain.PUB_oAccountStore.GetAccountsIB(sAccIB);
                    oDstAccs = new SortedList<string, string>();
                    for (int k = 0; k < sAccounts.Length; k++)
                    {
                        oDstAccs.Add(sAccounts[k], MainFrame.getAccountField(sAccounts[k], (int)AccountField.AccountId));
                    }
                    return oDstAccs;
                }

                oDstAccs = new SortedList<string, string>();
                if (!AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                {
                    oDstAccs = new SortedList<string, string>();
                    for (int k = 0; k < oAccounts.Count; k++)
                    {
                        oDstAccs.Add(oAccounts[k].K, oAccounts[k].V);
                    }
                }
                else
                {
                    oDstAccs = new SortedList<string, string>();
                    for (int i = 0; i < oAccounts.Count; i++)
                    {
                        string key = oAccounts[i].K;
                        if (!AppMain.PUB_oAccountStore.IsInactive(key))
                        {
                            oDstAccs.Add(key, oAccounts[i].V);
                        }
                    }
                }
                return oDstAccs;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return new SortedList<string, string>();
            }
        }
       
        /// <summary>
        /// Handles a mouse press on a grid cell. A right-click makes the clicked row the only
        /// selected row, when it can be selected, and moves the current cell and row to it. Because
        /// GetAccKey reads CurrentRow, the context menu then acts on the clicked account.
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Xceed.Grid.Cell;
                if (oArgs.Button == MouseButtons.Right)
                {
                    if (oCell.ParentRow.CanBeSelected)
                    {
                        PRI_oGrid.SelectedRows.Clear();
                        PRI_oGrid.SelectedRows.Add((Row)oCell.ParentRow);
                    }
                    PRI_oGrid.CurrentCell = oCell;
                    PRI_oGrid.CurrentRow = (Row)PRI_oGrid.CurrentCell.ParentRow;
                }
                // Only a single right-click opens the menu, placed at the mouse position converted
                // to grid coordinates. A double right-click changes the selection but shows no
                // menu.
                if (oArgs.Button == MouseButtons.Right && oArgs.Clicks == 1)
                {
                    PRI_oMnuAccProps.Show(PRI_oGrid, PRI_oGrid.PointToClient(Control.MousePosition));
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation naming the account's AccountId, then pulls all working orders for
        /// the current row's account. Button2 (Cancel) is the default, so pressing Enter without
        /// choosing does nothing.
        /// </summary>
        private void MnuPullAllOrdersClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sAccKey = GetAccKey();
                if (sAccKey == null)
                    return;

                const string strCaption = "PULL all working orders for account: ";
                if (AppMain.pMessage((strCaption + MainFrame.getAccountField(sAccKey, (int)AccountField.AccountId)) +
                                     "? ", MessageBoxButtons.OKCancel,
                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    CommonRRStub.PullAllOrders(sAccKey, GetWindowName());
                }
			}
			catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Makes the clicked cell's row the only selected row and the current row before calling
        /// PullAllAndExit. That method finds its account through the current row.
        /// </summary>
        private void GdPullCellClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Xceed.Grid.Cell;
                if (oCell == null)
                    return;

                Row oRow = oCell.ParentRow;
                PRI_oGrid.SelectedRows.Clear();
                PRI_oGrid.SelectedRows.Add(oRow);
                PRI_oGrid.CurrentRow = oRow;
                PullAllAndExit();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuPullAllExitClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PullAllAndExit();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Asks for confirmation, with Cancel as the default, then pulls all working orders and
        /// exits all positions for the current row's account. The window name is passed with the
        /// request.
        /// </summary>
        private void PullAllAndExit()
        {
            try
            {
                string sAccKey = GetAccKey();

                if (sAccKey == null)
                    return;

                const string strCaption = "PULL all working orders and EXIT all positions for account: ";
                if (AppMain.pMessage((strCaption + MainFrame.getAccountField(sAccKey, (int)AccountField.AccountId)) +
                                     "? ", MessageBoxButtons.OKCancel,
                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    CommonRRStub.PullAllOrdersAndExitAllPosition(sAccKey, GetWindowName());
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region Accounts

        private void CbAccountsSelectionComitted(object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeAccount();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reacts to the account combo's choice. "Filtered" shows the filter button and opens the
        /// filter window. " ALL", with its leading space, removes every account filter and
        /// repopulates only if one was removed. Both branches return early when the button already
        /// shows the requested state, so choosing the same mode again has no effect. Calls made
        /// before the grid exists, or with no selection, are ignored.
        /// </summary>
        private void ChangeAccount()
        {
            try
            {
                bool bRowsDeleted = false;

                // Form not loaded yet
                if (PRI_oGrid == null)
                {
                    return;
                }

                if (PRI_oCbAccounts.SelectedIndex == -1)
                    return;

                if (PRI_oCbAccounts.SelectedItem.ToString() == "Filtered")
                {
                    if (PRI_oBnAccountFilter.Visible) return;
                    PRI_oBnAccountFilter.Visible = true;
                    // BeginInvoke defers opening the filter window until the combo's current event
                    // handling has finished.
                    this.BeginInvoke(new MethodInvoker(ShowAccountFilter));
                }
                else if (PRI_oCbAccounts.SelectedItem.ToString() == " ALL")
                {
                    if (!PRI_oBnAccountFilter.Visible) return;
                    PRI_oBnAccountFilter.Visible = false;
                    for (int iCount = 0; iCount < PRI_oFilter.Count; iCount++)
                    {
                        if (((BaseFilter)PRI_oFilter[iCount]).getPosition() == (int)AccountField.AccountId)
                        {
                            PRI_oFilter.RemoveAt(iCount);
                            // The index is stepped back after RemoveAt, because the next filter
                            // shifts into the slot that was just removed.
                            iCount--;
                            bRowsDeleted = true;
                        }
                    }

                    if (bRowsDeleted)
                    {
                        doPopulate();
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Reports whether an account filter is in effect. For a non-trader, any filter on the
        /// AccountId position counts. For a trader, the filter must also hold at least one compare
        /// value.
        /// </summary>
        public bool IsAccountFilterSet()
        {
            try
            {
                BaseFilter oFilter;
                int iPosition;
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    oFilter = (BaseFilter)PRI_oFilter[i];
                    iPosition = oFilter.getPosition();
                    if (iPosition == (int)AccountField.AccountId)
                    {
                        if (!PRI_bTrader || oFilter.getCompareParams().Count != 0)
                            return true;
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Opens the account filter window, or just focuses it when this form already owns a
        /// visible one. The current AccountId filters are copied into a new StringFilter.
        /// Partial-match values are copied as they are, and exact values are turned into account
        /// keys with the selected IB id. Callbacks for apply, cancel and close are wired to this
        /// form before the window is shown.
        /// </summary>
        private void ShowAccountFilter()
        {
            try
            {
                var oAccFilter = new StringFilter();

                if (PRI_oAccountFilter != null && PRI_oAccountFilter.Visible && ReferenceEquals(PRI_oAccountFilter.Owner, this))
                {
                    PRI_oAccountFilter.Select();
                    PRI_oAccountFilter.Focus();
                    return;
                }

                CompareValues oVal, oTemp;
                BaseFilter oFilter;
                

                for (int j = 0; j < PRI_oFilter.Count; j++)
                {
                    oFilter = (BaseFilter)PRI_oFilter[j];
                    if (oFilter.getPosition() == (int)AccountField.AccountId)
                    {
                        ArrayList oFilterVals = oFilter.getCompareParams();
                        for (int l = 0; l < oFilterVals.Count; l++)
                        {
                            oVal = (CompareValues)oFilterVals[l];
                            String sAcc;
                            if (oVal.PUB_bPartialMatch)
                            {
                                sAcc = oVal.PUB_oValue1.ToString();
                            }
                            else
                            {
                                sAcc = AppMain.GenerateAccKey(PRI_sIBID, oVal.PUB_oValue1.ToString());
                            }
                            oTemp = new CompareValues();
                            oTemp.PUB_bPartialMatch = oVal.PUB_bPartialMatch;
                            oTemp.PUB_oValue1 = sAcc;
                            oTemp.PUB_oValue2 = sAcc;

                            oAccFilter.Add(oTemp);
                        }
                    }
                }
                // Starting with select-all off means only the accounts in the copied filter start
                // out checked.
                PRI_oAccountFilter = AccountFilter.Instance(oAccFilter, PRI_sIBID, true);
                PRI_oAccountFilter.OnApplyFilter = ApplyAccountFilter;
                PRI_oAccountFilter.SetSelectAll(false);
                PRI_oAccountFilter.OnCancelFilter = OnCancelAccountFilter;
                PRI_oAccountFilter.OnAccFilterClosing = OnAccountFilterClose;
                PRI_oAccountFilter.TopMost = TopMost;
                Screen oScreen = Screen.FromControl(this);
                // The position is half the working area's right and bottom edges minus half the
                // window size. For a working area 1920 by 1040 and a 400 by 300 window, that gives
                // (760, 370).
                PRI_oAccountFilter.Location = new Point(oScreen.WorkingArea.Right / 2 - PRI_oAccountFilter.Width / 2,
                    oScreen.WorkingArea.Bottom / 2 - PRI_oAccountFilter.Height / 2);
                PRI_oAccountFilter.Show();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Runs when the filter window closes. If no account filter is left, the combo returns to "
        /// ALL" and the button is hidden. The reference is then cleared, so the next
        /// ShowAccountFilter creates a new window instead of focusing this one.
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
                PRI_oAccountFilter.SetSelectAll(true);
                PRI_oAccountFilter = null;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void BnAccountFilterClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ShowAccountFilter();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Replaces the account filter with one built from the accounts chosen in the filter
        /// window. Each account key becomes an exact AccountId match, and a non-null keyword is
        /// added as a partial match with PUB_bIgnore set. The keyword filter is then updated, and
        /// the window repopulates and fetches data.
        /// </summary>
        public void ApplyAccountFilter(List<string> oAccList, string sKw)
        {
            try
            {
                var oAccFilter = new StringFilter();

                // The filter lists in use before the first apply are saved once in the filter
                // window. OnCancelAccountFilter receives them back in the same order: the main
                // filter first, then the keyword filter.
                if (PRI_oAccountFilter != null && PRI_oAccountFilter.PRI_oOrgFilters == null)
                    PRI_oAccountFilter.SetOrgFilters(new[] { PRI_oFilter, PRI_oFilterKw });

                CompareValues oVal;
                String sAcc;

                // All earlier AccountId filters are removed so only the new one applies. The i--
                // keeps the loop from skipping the element that shifts down after RemoveAt.
                for (int i = 0; i < PRI_oFilter.Count; i++)
                {
                    if (((BaseFilter)PRI_oFilter[i]).getPosition() == (int)AccountField.AccountId)
                    {
                        PRI_oFilter.RemoveAt(i);
                        i--;
                    }
                }

                oAccFilter.setPosition((int)AccountField.AccountId);

                for (int i = 0; i < oAccList.Count; i++)
                {
                    oVal = new CompareValues();
                    sAcc = AppMain.GetAccountId(oAccList[i]);
                    oVal.PUB_oValue1 = sAcc;
                    oVal.PUB_oValue2 = sAcc;
                    oAccFilter.Add(oVal);
                }

                if (sKw != null)
                {
                    oVal = new CompareValues();
                    oVal.PUB_oValue1 = sKw;
                    oVal.PUB_oValue2 = sKw;
                    oVal.PUB_bPartialMatch = true;
                    oVal.PUB_bIgnore = true;
                    oAccFilter.Add(oVal);
                }

                PRI_oFilter.Add(oAccFilter);

                // SetKwFilter receives the field by reference, so it can replace PRI_oFilterKw
                // itself.
                ActualOrders.SetKwFilter(sKw, ref PRI_oFilterKw);

                doPopulate();

                GetData();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Restores the filter lists saved before the account filter was applied, then repopulates.
        /// Anything other than exactly two lists, main filter then keyword filter, is ignored.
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

                GetData();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void MnuEditCashOnHandClick(object oSender, EventArgs oArgs)
        {
            try
            {
                HandleCash();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Opens SetCash for the current row's account and IB, owned by this form. Nothing opens
        /// when no account is found.
        /// </summary>
        private void HandleCash()
        {
            try
            {
                SetCash oCash;
                var sRowKey = GetAccKey();
                if (sRowKey == null)
                {
                    return;
                }

                oCash = new SetCash(GetIBId(sRowKey), sRowKey);
                oCash.Owner = this;
                oCash.Show();
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        #region Shortcuts

        /// <summary>
        /// Keyboard shortcuts for the row actions. The configurable hot-row key is checked first,
        /// so it wins over the Ctrl combinations below even when it equals one of them. Any
        /// exception is logged and the key is reported as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == AppMain.PUB_oGlobalOptions.HotRowContextMenuKey &&
                    AppMain.PUB_oGlobalOptions.HotRowContextMenuEnabled)
                {
                    return TryRowContextMenu();
                }

                if (oKeyData == (Keys.P | Keys.Control))
                {
                    HandlePositions();
                    return true;
                }

                // Ctrl+E opens risk parameters for whichever grid has focus. It is consumed even
                // when neither grid has focus.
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

                // Ctrl+H with neither grid focused falls through the chain to base.ProcessCmdKey,
                // because the later branches belong to the same else-if chain.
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
                else if (oKeyData == (Keys.B | Keys.Control))
                {
                    HandleOB();
                    return true;
                }
                else if (oKeyData == (Keys.O | Keys.Control))
                {
                    HandleAO();
                    return true;
                }
                else if (oKeyData == (Keys.I | Keys.Control))
                {

                    HandleIBDash();
                    return true;
                }
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }
        #endregion

        

        /// <summary>
        /// Resolves an account from the current row's tag. A tag in PRI_oTagList is returned as it
        /// is. Otherwise the tag is looked up in the position store and that position's ACCOUNT_ID
        /// is returned, or null if it is not found. With no current row, the user is shown "Select
        /// an account".
        /// </summary>
        private string GetAccKey_old()
        {
            try
            {
                DataRow oRow = PRI_oGrid.CurrentRow as DataRow;

                if (oRow == null)
                {
                    AppMain.pMessage("Select an account");
                    return null;
                }

                string sTag = oRow.Tag as string;
                if (sTag == null) return null;

                if (!PRI_oTagList.ContainsKey(sTag))
                {
                    PositionRecord oPosition;
                    if (AppMain.PUB_oPositionStore.Contains(sTag, out oPosition))
                    {
                        return oPosition.Get(PositionRecord.IConstants.ACCOUNT_ID);
                    }
                    return null;
                }

                return sTag;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Finds the fill record behind the current row in two steps. The account key in
        /// Cells[0].Tag selects the account's data in PRI_oAccFillData, then the row tag selects
        /// the fill in oFills. Null is returned when there is no current data row, either tag is
        /// missing, or either lookup fails.
        /// </summary>
        private FillRecord GetFillRecord()
        {
            try
            {
                DataRow oRow = PRI_oGrid.CurrentRow as DataRow;

                if (oRow == null || oRow.Cells[0].Tag==null || oRow.Tag==null)
                {
                    return null;
                }



                AccFillData oData;
                FillRecord rec;

                if (PRI_oAccFillData.TryGetValue((oRow.Cells[0].Tag as string ), out oData) && oData.oFills.TryGetValue((oRow.Tag as string), out rec)) 
                {
                    return rec;
                }

                return null;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the account key stored in the current row's fill record, or null. Every action
        /// in this window that reads it stops when it is null.
        /// </summary>
        private string GetAccKey()
        {
            try
            {
                FillRecord oFill = GetFillRecord();
                if(oFill!=null)  return oFill.Get(FillDataPositions.ACCOUNT_KEY);
                return null;
            }
            catch (System.Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return null;
            }
        }
        #endregion
    }
}
