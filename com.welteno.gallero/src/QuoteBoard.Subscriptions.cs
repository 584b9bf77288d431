/*
 * Keeps the quote board's grid rows tied to market-data subscriptions. AddToTagList registers a
 * row under its token in PUB_oTagList and PRI_sTokens and raises the subscription counts.
 * UnSubscribeOnClose walks the header rows and lowers those counts again. OnTime runs once a
 * second: on its first run it loads the saved symbols held in PRI_oSavedSymbols, and on every run
 * it refreshes each token's messages-per-second figure. notify receives symbol-detail replies from
 * the server and passes them to PopulateRowFromMRV. That method moves onto the grid's UI thread,
 * then fills and registers the row at the index carried in the request context.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using com.prideren.omne.om;

using Xceed.Grid;

using com.prideren.omne.ose;


namespace com.welteno.gallero
{
    public partial class QuoteBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region overloaded methods

        /// <summary>
        /// Tears down what the board set up: it detaches event handlers, stops the timer, closes
        /// the tick-price object and releases one subscription per populated header row. Any
        /// exception is logged, and the steps after it do not run.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                PRI_oSymbolFinder.OnSymbolSearch -= new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);

                EntitlementInfo.OnEntitlementAdded -= new EntitlementInfo.EntitlementHandler(OnEntitlementAdded);
                PRI_oGrid.OnCustomColumnAdded -= new Action<string>(OnCustomColumnAdded);
                PRI_oGrid.OnCustomColumnBeforeRemoved -= OnCustomColumnBeforeRemoved;
                PRI_oGrid.OnCustomColumnAfterRemoved -= OnCustomColumnAfterRemoved;
                PRI_oGrid.FirstVisibleColumnChanged -= Gd_FirstVisibleColumnChanged;
                PRI_oGoodTimer.Enabled = false;
                PUB_oTickPrice.Close();
                PUB_oTickPrice.Dispose();

                // Each CellRow header row that holds a token was subscribed once in AddToTagList,
                // so this loop lowers the count once per row to keep the counts balanced.
                for (int iPos = 0; iPos < PRI_oGrid.HeaderRows.Count; iPos++)
                {
                    if (PRI_oGrid.HeaderRows[iPos] is TextRow)
                        continue;

                    string sToken = (string)PRI_oGrid.HeaderRows[iPos].Tag;

                    // PopulateRowFromMRV writes "Invalid Symbol.." into a row's tag when the
                    // lookup failed; such rows never reached AddToTagList, so they have nothing to
                    // release.
                    if (MainFrame.IsEmpty(sToken) || sToken == "Invalid Symbol..")
                        continue;

                    ChangeSubCount(sToken, WatchNature.UnSubscribe);
                }

                // Removing the board from the three stores' notify lists stops callbacks into a
                // form that is closing.
                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);

                // The base class's own cleanup runs only after this board has released its own
                // subscriptions.
                base.UnSubscribeOnClose();

                PRI_oGrid.CurrentRowChanged -= new EventHandler(GdCurrentRowChanged);
                PRI_oGrid.FontChanged -= new EventHandler(Gd_FontChanged);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// If components.Dispose throws, the catch logs the error and still calls base.Dispose, so
        /// base disposal is attempted in either case.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                base.Dispose(bDisposing);
            }
        }

        /// <summary>
        /// Saved symbols are loaded on the first timer tick rather than at construction. Setting
        /// the field to null afterwards means they are loaded only once.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                if (PRI_oSavedSymbols != null)
                {
                    ProcessSavedSymbols(PRI_oSavedSymbols);
                    PRI_oSavedSymbols = null;
                }
                UpdateMsgsPerSec(iLastSecond);
                base.OnTime(sTime, iLastSecond);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs on every timer tick. For each token in PRI_sTokens that has rows in PUB_oTagList
        /// and an entry in Latency.PUB_oElseCounter, it takes a snapshot of the counter when the
        /// second changes and writes that snapshot to the token's rows. Example: the stored second
        /// is 10 and 11 arrives, so messages() and latency() are stored and the counter is reset.
        /// Later calls within second 11 only redisplay the stored values.
        /// </summary>
        private void UpdateMsgsPerSec(int iLastSecond)
        {
            try
            {
                string token;
                List<CellRow> lcRows;
                Cell cell;
                string sTemp;
                for (int iToken = 0; iToken < PRI_sTokens.Count; ++iToken)
                {
                    token = PRI_sTokens[iToken];

                    if (!PUB_oTagList.ContainsKey(token))
                        continue;

                    ElseCountWatcher msg;
                    if (!Latency.PUB_oElseCounter.TryGetValue(token, out msg))
                        continue;

                    ElseCounter ec = msg.ElseCounter;

                    if (msg.PUB_iLastSec != iLastSecond)
                    {
                        // A stored second of -1 means the counter was never sampled. That first
                        // call only records the second, so the partial first second is never shown
                        // as a rate.
                        if (msg.PUB_iLastSec == -1)
                        {
                            msg.PUB_iLastSec = iLastSecond;
                            continue;
                        }

                        msg.PUB_iLastSec = iLastSecond;
                        msg.PUB_iMessages = ec.messages();
                        msg.PUB_dLatency = ec.latency();
                        ec.reset();
                    }

                    lcRows = PUB_oTagList[token];

                    // A count of zero is shown as a blank cell rather than "0".
                    if (msg.PUB_iMessages > 0)
                        sTemp = msg.PUB_iMessages.ToString();
                    else
                        sTemp = string.Empty;

                    for (int i = 0; i < lcRows.Count; ++i)
                    {
                        cell = lcRows[i].Cells[GDHMSGPERSEC];
                        // The cell is written only when its text differs, so unchanged cells are
                        // not reassigned on every tick.
                        if (cell.Value as string != sTemp)
                            cell.Value = sTemp;

                        cell = lcRows[i].Cells[GDHUIDELTA];

                        // The delta average is computed only when its column is visible.
                        if (cell.Visible)
                            UpdateDeltaAvg(cell, msg);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Single-row variant: it shows the last stored snapshot for the token without resetting
        /// the counter, and finds the column by its caption rather than by the GDHMSGPERSEC key. It
        /// returns silently when the token has no rows or no counter.
        /// </summary>
        private void UpdateMsgsPerSec(string sToken, CellRow oRow)
        {
            try
            {
                if (!PUB_oTagList.ContainsKey(sToken))
                    return;

                if (!Latency.PUB_oElseCounter.ContainsKey(sToken))
                    return;

                ElseCountWatcher msg = Latency.PUB_oElseCounter[sToken];
                ElseCounter ec = msg.ElseCounter;

                string sTemp;

                if (msg.PUB_iMessages > 0)
                    sTemp = msg.PUB_iMessages.ToString();
                else
                    sTemp = string.Empty;
                oRow.Cells["Msgs/Sec"].Value = sTemp;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Restores the saved scroll position only when PRI_iSvScrollPos is within the header-row
        /// count and that row is visible; otherwise the grid keeps its current position.
        /// </summary>
        private void BestEffortScroll()
        {
            try
            {
                // Added Post condition
                if ((PRI_oGrid.HeaderRows.Count > PRI_iSvScrollPos) && (PRI_oGrid.HeaderRows[PRI_iSvScrollPos].Visible))
                {
                    PRI_oGrid.FirstVisibleRow = PRI_oGrid.HeaderRows[PRI_iSvScrollPos];
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Each saved entry records a token, symbol, exchange and row index. If the market store
        /// already knows the token, the row at that index is filled and registered at once.
        /// Otherwise an asynchronous symbol lookup is started for that index, and its result comes
        /// back through OnSymbolSearch. An index past the current row count, or a row that is not a
        /// CellRow, is skipped.
        /// </summary>
        private void ProcessSavedSymbols(ArrayList oSavedSymbols)
        {
            try
            {
                if (PRI_oGrid.IsDisposed)
                    return;

                for (int iCount = 0; iCount < oSavedSymbols.Count; ++iCount)
                {
                    SavedSymData sdata = oSavedSymbols[iCount] as SavedSymData;
                    if (AppMain.PUB_oMarketStore.Contains(sdata.Token))
                    {
                        CellRow aRow = null;

                        if (PRI_oGrid.HeaderRows.Count > sdata.Index)
                            aRow = PRI_oGrid.HeaderRows[sdata.Index] as CellRow;
                        if (aRow != null)
                        {
                            PopulateRow(sdata.Token, aRow);
                            AddToTagList(sdata.Token, aRow);
                        }
                    }
                    else
                    {
                        PRI_oSymbolFinder.FindSymbol(sdata.Symbol, sdata.Exchange, sdata.Index, false, false);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Refilling the combo clears the user's choice, so the selected text is read first and set
        /// again afterwards.
        /// </summary>
        private void PopulateAccount()
        {
            try
            {
                string sAccountToFind = PRI_oCbAccounts.SelectedItem as string;
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);

                if (sAccountToFind != null)
                    PRI_oCbAccounts.SelectedItem = sAccountToFind;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A MarketPrice value in a cell's Tag records which colour state the cell was last painted
        /// in. This loop repaints such cells with the current option colours, so changed colour
        /// settings take effect without waiting for new ticks. Cells with other tags are not
        /// touched.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                //Re- Assign the Last Color's cos of NickName Based Final Symbol Changes Only Affects 
                CellRow oCellRow;
                Cell cell;

                for (int iPos = 0; iPos < PRI_oGrid.HeaderRows.Count; iPos++)
                {
                    oCellRow = PRI_oGrid.HeaderRows[iPos] as CellRow;
                    if (oCellRow != null)
                    {
                        for (int j = 0; j < oCellRow.Cells.Count; j++)
                        {
                            cell = oCellRow.Cells[j];
                            if (cell.Tag != null && cell.Tag is MarketPrice)
                                switch ((MarketPrice)cell.Tag)
                                {
                                    case MarketPrice.TickUp:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.TickPositiveColor;
                                        break;
                                    case MarketPrice.TickDown:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.TickNegativeColor;
                                        break;
                                    case MarketPrice.High:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.HighColor;
                                        break;
                                    case MarketPrice.Low:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.LowColor;
                                        break;
                                    case MarketPrice.NetChangeUp:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                                        break;
                                    case MarketPrice.NetChangeDown:
                                        cell.ForeColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                                        break;
                                }
                        }
                    }
                }
                // Accounts are reloaded only when the preferences report an account change.
                if (Preferences.AccountChanged)
                {
                    PopulateAccount();
                }
                SetMenuItemShortcuts();
                base.UpdateSettings();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Refreshes the account combo once the inactive accounts have arrived, keeping the current
        /// selection.
        /// </summary>
        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                PopulateAccount();
                base.OnInactiveAccountsFetched();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region utility methods

        /// <summary>
        /// Subscribe and unsubscribe pass through the same list of field ids, so every increment
        /// made by AddToTagList is matched by a decrement on close. The latency counter is adjusted
        /// first, then one general count, then one count per listed field. The market record is
        /// looked up first and passed along with every call.
        /// </summary>
        private void ChangeSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                string sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oMktRecord;

                AppMain.PUB_oMarketStore.Contains(sToken, out oMktRecord);

                Latency.ChangeElseCount(sSymbol, sExchange, oWatch);

                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 22, false, oWatch);//Best Ask
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 25,false,oWatch);//Best Ask Size
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 12,false,oWatch);//Least Ask,
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 13,false,oWatch);//Least Ask Size,
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 64, false, oWatch );//Last Trade
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 1379, false, oWatch);//KCT Last Trade Price
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 32, false, oWatch);//Last Trade Size
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 19, false, oWatch);//Best Bid
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 11, false, oWatch);//Best Bid Size
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 21, false, oWatch);//Highest Bid
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 70, false, oWatch);//Open
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 55005, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54527, false, oWatch); // Tick/Last ??
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54522,false,oWatch);//Net Change
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54064,false,oWatch);//% Net Change
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54776,false,oWatch);//Total Volume Filtered
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54823, false, oWatch);//Tick/Tpo Indicator
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54824, false, oWatch);//52 Week High
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54825, false, oWatch);//52 Week Low
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54826, false, oWatch);//Contract OHLC Flag
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54079, false, oWatch);//Bid/Ask Indicator
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 54101, false, oWatch);//Largest Trade Size
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktRecord, 67, false, oWatch);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resolves a token to its symbol and exchange through the market store; Get(1) is passed
        /// as the symbol and Get(0) as the exchange. A token the store does not contain changes no
        /// counts.
        /// </summary>
        private void ChangeSubCount(string sToken, WatchNature oWatch)
        {
            try
            {
                MarketRecord oMktRecord;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktRecord))
                {
                    ChangeSubCount(oMktRecord.Get(1), oMktRecord.Get(0), oWatch);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region INotification Members

        /// <summary>
        /// The context is an object array: element 0 is the request name and element 1 is the grid
        /// row index. When doInitialCheck returns 0, the request is dropped; a failed symbol-detail
        /// request marks its row invalid, and any other request shows the error text. When it
        /// returns -1, the request is dropped silently. Any other value falls through to the normal
        /// reply handling.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrDesc;
                int iRetVal;

                string sError = null;

                iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sErrDesc);
                if (iRetVal == 0)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);

                    object[] contexts = oContext as object[];

                    if (contexts[0].ToString() == "gui_get_symbol_details")
                    {
                        PopulateRowFromMRV(null, contexts[1]);
                    }
                    else
                        AppMain.pMessage(sErrDesc, MessageBoxIcon.Error);

                    return;
                }
                else if (iRetVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                    return;
                }

                object[] context = oContext as object[];
                string sRequest = context[0].ToString();

                if (sRequest == "gui_get_symbol_details")
                {
                    // Field 32764 carries an error text. The row is filled from the reply only
                    // when that text is missing or empty; otherwise it is marked invalid.
                    if (oMnm.OMgetFieldCount(32764) > 0)
                        sError = oMnm.OMgetDataString(32764, 0);

                    if (MainFrame.IsEmpty(sError))
                        PopulateRowFromMRV(oMnm, context[1]);
                    else
                        PopulateRowFromMRV(null, context[1]);
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// May be called from a non-UI thread, so it re-invokes itself on the grid's thread with
        /// the same arguments. A null message tags the row "Invalid Symbol..", which
        /// UnSubscribeOnClose then skips. A valid message adds the contract to the store to get its
        /// token before the row is filled and registered.
        /// </summary>
        private void PopulateRowFromMRV(object ooMnm, object oIndex)
        {
            try
            {
                if (PRI_oGrid.InvokeRequired)
                {
                    PRI_oGrid.Invoke(new FunctionWrapArgs(PopulateRowFromMRV), new object[] { ooMnm, oIndex });
                    return;
                }

                // Nothing is done before the grid's handle exists.
                if (PRI_oGrid.IsHandleCreated == false)
                    return;
                int iIndex = (int)oIndex;
                CellRow oRow = null;
                if (PRI_oGrid.HeaderRows.Count > iIndex)
                    oRow = PRI_oGrid.HeaderRows[iIndex] as CellRow;
                if (oRow == null)
                    return;

                if (ooMnm == null)
                {
                    oRow.Tag = "Invalid Symbol..";
                    return;
                }

                string sToken = LoginGetSymbolDetails.AddContractToStore((OMNM)ooMnm);

                // The contract stays in the store even when the row is not filled. A row whose
                // Contract Name is empty by MainFrame.IsOriginallyEmpty, or that already has a
                // tag, is left as it is.
                if (MainFrame.IsOriginallyEmpty(oRow.Cells["Contract Name"].Value as string) || oRow.Tag != null)
                    return;
                PopulateRow(sToken, oRow);

                AddToTagList(sToken, oRow);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the first reply's description when there are no replies or the first reply's
        /// code is not zero, and null when that code is zero. Any exception while reading the reply
        /// also yields null.
        /// </summary>
        public static string CheckError(OMRequest oOMReq)
        {
            try
            {
                if ((oOMReq.OMgetRpCount() < 1) || (oOMReq.OMgetRp(0).OMgetRpCode() != 0))
                    return oOMReq.OMgetRp(0).OMgetRpCodeDesc();
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region IQBNotify Members

        /// <summary>
        /// Finds the exchange (Get(0)) and symbol (Get(1)) for the token and registers the row. A
        /// token missing from the market store leaves the row unregistered and unsubscribed.
        /// </summary>
        private void AddToTagList(string sToken, CellRow oRow)
        {
            try
            {
                MarketRecord oMktRec;

                if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktRec))
                {
                    AddToTagList(oMktRec.Get(0), oMktRec.Get(1), sToken, oRow);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// When the store holds the token but not the token returned by GetRealToken, it starts a
        /// lookup of the record's RealSymbol and RealExchange. The symbol finder is created on
        /// first need, and OnSymbolSearch is attached to it at that moment only.
        /// </summary>
        private void PreProcessRealSymbol(string sToken)
        {
            try
            {
                MarketRecord oMktRec;
                if (!AppMain.PUB_oMarketStore.Contains(GetRealToken(sToken, null)))
                {
                    if (AppMain.PUB_oMarketStore.Contains(sToken, out oMktRec))
                    {
                        if (PRI_oSymbolFinder == null)
                        {
                            PRI_oSymbolFinder = new SymbolFinder(true);
                            PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                        }
                        PRI_oSymbolFinder.FindSymbol(oMktRec.RealSymbol, oMktRec.RealExchange, null, false, false, true);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The first row for a token creates its list, adds the token to PRI_sTokens so the timer
        /// visits it, requests its reference data and records the contract. Later rows for the same
        /// token are appended to the existing list. An existing but empty list puts the token back
        /// into PRI_sTokens.
        /// </summary>
        private void AddToTagList(string sExchange, string sSymbol, string sToken, CellRow oRow)
        {
            try
            {
                PreProcessRealSymbol(sToken);

                List<CellRow> oContentList;

                if (!PUB_oTagList.ContainsKey(sToken))
                {
                    oContentList = new List<CellRow>();
                    oContentList.Add(oRow);
                    PUB_oTagList.Add(sToken, oContentList);
                    PRI_sTokens.Add(sToken);
                    AppMain.PUB_oOmneConn.RqLoadRefData(sToken);
                    AppMain.AddToContracts(sExchange, sSymbol, sToken);
                }
                else
                {
                    oContentList = PUB_oTagList[sToken];
                    if (oContentList.Count == 0)
                        PRI_sTokens.Add(sToken);
                    oContentList.Add(oRow);
                }

                // One subscription increment is made per registered row, matching the one
                // decrement per header row in UnSubscribeOnClose.
                ChangeSubCount(sSymbol, sExchange, WatchNature.Subscribe);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
    }
}
