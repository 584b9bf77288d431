/*
 * Lets the strategy form take an underlying symbol, load its option chain, and act on clicks in
 * the grids. Text entered as symbol, separator and exchange is parsed by ProcessToken, which
 * clears all dependent state. The token is then found in the market store or requested from the
 * symbol finder, whose answer arrives in OnSymbolSearch. From there, picking an exchange loads
 * expiries, and picking an expiry tab subscribes for that expiry's strikes. ShowPlaceOrder adds a
 * leg to the order grid, opens an order dialog or places the order directly. Shortcut keys, the
 * market-mode status display with its timer-driven blinking, and custom painting fill out the
 * rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils;

namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region private functions
        /// <summary>
        /// Takes one of three routes. If the order panel PRI_oPnlO is visible, the click only adds
        /// a leg to the order grid and nothing is sent. Otherwise a dialog opens when confirmation
        /// is on or a limit price is missing, and in any other case the order is placed directly
        /// through AppMain.PUB_oConfirmOrder. bIsBid picks which quote supplies a limit price and
        /// is independent of IsBuy: a buy clicked on the bid field is priced at the bid.
        /// </summary>
        private void ShowPlaceOrder(string sToken, string sFieldName, bool bIsBid, bool IsBuy)
        {
            try
            {
                MarketRecord oL1Data = null;
                string sOrderType, sPrice = string.Empty;
                bool bPriceIsEmpty = false;
                EZPlaceOrder dlgPO;
                // The account is checked before the token, so a click with a null token still
                // prompts for an account when none is chosen.
                if (PRI_oCbAccounts.SelectedItem == null || PRI_sAccKey == null)
                {
                    AppMain.pMessage("Select an Account");
                    PRI_oCbAccounts.Select();
                    PRI_oCbAccounts.Focus();
                    return;
                }
                if (sToken == null)
                    return;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oL1Data))
                    return;

                // In strategy-building mode the price comes from GetSuitablePrice for the buy or
                // sell side, not from the clicked field. The size check here rejects only exactly
                // zero.
                if (PRI_oPnlO.Visible)
                {
                    if (!IsClickable(sFieldName))
                        return;

                    sPrice = GetSuitablePrice(oL1Data, IsBuy);

                    if (PRI_oNmQty.Value == 0)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        PRI_oNmQty.Select();
                        PRI_oNmQty.Focus();
                        return;
                    }

                    AddToOGrid(sToken, PRI_sExpiry, PRI_sUnderToken, (int)PRI_oNmQty.Value, sPrice , IsBuy);
                    return;
                }

                // A market order ("M") leaves sPrice empty, and it stays empty on the way to the
                // dialog or to direct placement.
                sOrderType = PRI_oRdLimit.Checked ? "L" : "M";
                if (sOrderType == "L")
                {
                    if (bIsBid)
                        sPrice = oL1Data.Get((int)MarketDataPositions.BID_PRICE);
                    else
                        sPrice = oL1Data.Get((int)MarketDataPositions.ASK_PRICE);

                    // bPriceIsEmpty is set only when confirmation is off, because with
                    // confirmation on the dialog opens regardless.
                    if (!PRI_oChkOrderConfirm.Checked && MainFrame.IsEmpty(sPrice))
                        bPriceIsEmpty = true;
                }
                // A limit order with no quoted price is sent to the dialog, where the price can be
                // typed in, instead of being placed directly.
                if (PRI_oChkOrderConfirm.Checked || (sOrderType == "L" && bPriceIsEmpty))
                {
                    dlgPO = new EZPlaceOrder();
                    dlgPO.Location = Control.MousePosition;
                    dlgPO.CloseAfter = true;
                    // The maximum show quantity is passed only when its checkbox is visible and
                    // checked; otherwise -1 is passed.
                    dlgPO.Initialize(PRI_sAccKey, sOrderType, sToken, PRI_oNmQty.Value,
                        PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1,
                        -1, false, sPrice, null, PRI_oCbDuration.Text, GetRoute(), IsBuy, false, false, 
                        null, null, null, null, null, null, 
                        GetVenueFromToken(sToken), GetWindowName(), TopMost);
                    // Limits the dialog to the account chosen on this form.
                    dlgPO.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);
                    dlgPO.SetupForUnpatendedOB();

                    if (PRI_oChkUserTag.Checked)
                        dlgPO.SetUserTag(PRI_oCbUserTag.Text);
                    dlgPO.Show();
                }
                else
                {
                    // The duration combo is filled by AssignDuration for the chosen option
                    // exchange and emptied by ClearUnderlyingRow. Direct placement refuses to go
                    // ahead while it is blank.
                    if (MainFrame.IsEmpty(PRI_oCbDuration.Text))
                    {
                        AppMain.pMessage("Exchange not available");
                        PRI_oCbDuration.Select();
                        PRI_oCbDuration.Focus();
                        return;
                    }

                    // In the direct path a size of zero or less is rejected.
                    if (PRI_oNmQty.Value <= 0)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        PRI_oNmQty.Select();
                        PRI_oNmQty.Focus();
                        return;
                    }

                    // When the user-tag option is on, an empty tag blocks direct placement. In the
                    // dialog path the tag is only passed along.
                    if (!PRI_oChkOrderConfirm.Checked && PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(PRI_oCbUserTag.Text))
                    {
                        AppMain.pMessage("Order Tag is empty");
                        return;
                    }
                    // The price is converted to the token's tick format before placement. For
                    // market orders the converted value comes from an empty price.
                    AppMain.PUB_oConfirmOrder.initialize(sOrderType, sToken, PRI_oNmQty.Value, PRI_oNmMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked ? PRI_oNmMaxShowQty.Value : -1, -1, false,
                        CalTick.GetInTickFormat(sToken, sPrice)
                        , PRI_sAccKey, PRI_oCbDuration.Text, IsBuy,
                        false, GetVenueFromToken(sToken), GetRoute(), false, null, 0, GetWindowName());
                    if (PRI_oChkUserTag.Checked)
                        AppMain.PUB_oConfirmOrder.SetUserTag(PRI_oCbUserTag.Text);
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                }
            }
            catch (Exception oEx)
            {
                // Any failure while building or sending the order is logged and not shown to the
                // user.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void CbSelectionCommitted(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// A change of expiry tab always reloads that expiry from the server, with bFromCache left
        /// false.
        /// </summary>
        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                GetOptionsForExpiry();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Cancels the broadcast request for the previous expiry, clears the option grid, and
        /// reloads it. With bFromCache false it subscribes for strikes of the selected expiry. With
        /// bFromCache true it calls PopulateData on data already held. Nothing happens while the
        /// expiry tabs are hidden.
        /// </summary>
        private void GetOptionsForExpiry(bool bFromCache = false)
        {
            try
            {
                // SelectedIndex is -1 when the tab control has no pages, for example after
                // ClearExpiries.
                if (PRI_oTbExpiry.SelectedIndex == -1)
                    return;

                // The old request is removed from the connection and also from the local PRI_oRqs
                // list before a new subscription is made.
                if(PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRqs.Remove(PRI_oRequest);
                }

                if (PRI_oTbExpiry.Visible)
                {
                    // PRI_oPnlHide is hidden only on the first expiry tab and shown on every other
                    // tab.
                    if (PRI_oTbExpiry.SelectedIndex == 0)
                    {
                        PRI_oPnlHide.Visible = false;
                    }
                    else
                    {
                        PRI_oPnlHide.Visible = true;
                    }
                    ClearOptGrid(bFromCache, false, !bFromCache);

                    // PRI_bSvEuropean is a one-shot flag: on the first load it checks the European
                    // radio and sets PRI_bEuropean, then clears itself.
                    if (PRI_bSvEuropean)
                    {
                        PRI_oRdEuropean.Checked = true;
                        PRI_bSvEuropean = false;
                        PRI_bEuropean = true;
                    }

                    if (!bFromCache)
                    {
                        // The expiry key is read from PRI_oExpiries at the tab's index, so the
                        // order of tab pages must match the order of keys in PRI_oExpiries.
                        if (!MainFrame.IsEmpty(PRI_sUnderToken))
                            GetStrikesInOneShot(PRI_oExpiries.GetKey(PRI_oTbExpiry.SelectedIndex) as string);
                    }
                    else
                    {
                        PopulateData();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Stores the expiry, shows it in the expiry label, and subscribes to a snapshot of every
        /// instrument matching the real symbol, option exchange and expiry. The rows go to
        /// PRI_oOptWatcher. The watch handle is kept only when the connection reports success; on
        /// failure PRI_oWatch keeps its previous value.
        /// </summary>
        private void GetStrikesInOneShot(string sExpiry)
        {
            try
            {
                PRI_sExpiry = sExpiry;
                PRI_oLblExpiry.Text = PRI_oDateFormater.GetFormatted(sExpiry, "dd MMMMM yyyy", "MMMMM yyyy");
                PRI_oPnlExpiry.Visible = true;
                com.prideren.omne.ose.WatchInfo oW;
                // The key-id array and the key-value array are paired by position. The requested
                // field list is written out twice: first as the fields to fetch, then only to size
                // an empty string array of the same length, 11 slots for the 11 field ids.
                if (AppMain.PUB_oOmneConn.SubscribeToBrd(new int[] { 1026, 10101, 67 },
                    new string[] { PRI_sRealSymbol, PRI_sOptExchange, PRI_sExpiry }, (int)MnmIds.MNM_SNAPSHOT_MSG,
                    (new int[] { (int)MnmIds.MNM_STRIKE_PRICE, (int)MnmIds.MNM_INSTRUMENT_TYPE, (int)MnmIds.MNM_PUT_CALL_INDICATOR,
                        (int)MnmIds.MNM_SYMBOL, (int)MnmIds.MNM_TICK_TYPE, (int)MnmIds.MNM_ASK_PRICE, 
                        (int)MnmIds.MNM_BID_PRICE, (int)MnmIds.MNM_EXPIRATION_DATE, (int)MnmIds.MNM_PRODUCT_TYPE, (int)MnmIds.MNM_SINGLE_POINT_VALUE,(int)MnmIds.MNM_FPRICE_TO_QPRICE }),
                    new string[(new int[] { (int)MnmIds.MNM_STRIKE_PRICE, (int)MnmIds.MNM_INSTRUMENT_TYPE, (int)MnmIds.MNM_PUT_CALL_INDICATOR,
                        (int)MnmIds.MNM_SYMBOL, (int)MnmIds.MNM_TICK_TYPE, (int)MnmIds.MNM_ASK_PRICE,
                        (int)MnmIds.MNM_BID_PRICE, (int)MnmIds.MNM_EXPIRATION_DATE, (int)MnmIds.MNM_PRODUCT_TYPE, (int)MnmIds.MNM_SINGLE_POINT_VALUE,(int)MnmIds.MNM_FPRICE_TO_QPRICE }).Length], new int[] { (int)MnmIds.MNM_SYMBOL },
                    PRI_oOptWatcher, ClientRequests.CLNT_OPT_RQ, null, out oW) == (int)ConnRetCode.SUCCESS)
                {
                    PRI_oWatch = oW;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resets the expiry part of the form. PRI_oExpiries and the tab pages are cleared together
        /// so the tab index and the key list stay aligned. PRI_sExpiry becomes null, and the
        /// binary-options layout is switched off.
        /// </summary>
        private void ClearExpiries()
        {
            try
            {
                PRI_oPnlOptStyle.Visible = false;
                PRI_oTbExpiry.Visible = false;
                PRI_oPnlExpiry.Visible = false;
                PRI_oExpiries.Clear();
                PRI_oTbExpiry.TabPages.Clear();
                PRI_sExpiry = null;
                PRI_oLblExpiry.Text = string.Empty;
                ForBinaryOptions(false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OnStatusOnOff(bool bBRDOnOff, bool bRMSOnOff)
        {
        }

        /// <summary>
        /// Ctrl+I, Ctrl+O, Ctrl+Q, Ctrl+P and Ctrl+B open the IB dashboard, actual orders, quote
        /// board, performance analysis and order book windows.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == (Keys.Control | Keys.I))
                    TryIBDash();
                else if (oKeyData == (Keys.Control | Keys.O))
                    TryAO();
                else if (oKeyData == (Keys.Control | Keys.Q))
                    TryQB();
                else if (oKeyData == (Keys.Control | Keys.P))
                    TryPA();
                else if (oKeyData == (Keys.Control | Keys.B))
                    TryOB();
                // After a shortcut has run, the key still goes to the base class, whose result
                // decides whether it counts as handled.
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                // On an exception the key is reported as processed, so no further handling
                // follows.
                return true;
            }
        }

        private void MnuIBDashClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryIBDash();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The IB id comes from the selected account's IB field, or from the login details when no
        /// account is selected. The method returns true even when an exception was logged.
        /// </summary>
        private bool TryIBDash()
        {
            try
            {
                IBDash oIBDash;
                string sIBID = null;
                if (PRI_sAccKey != null)
                    sIBID = MainFrame.getAccountField(PRI_sAccKey, (int)AccountField.AccountIb);
                else
                    sIBID = AppMain.PUB_oLoginDetails.sIBID;
                oIBDash = new IBDash(sIBID, Attached);
                if (PRI_sAccKey != null)
                    oIBDash.SetAccountSelection(PRI_sAccKey);
                oIBDash.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuPositionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryPA();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens performance analysis for the account. Returns false without opening anything when
        /// GetTokens fails.
        /// </summary>
        private bool TryPA()
        {

            try
            {
                PerformanceAnalysis oPerformanceAnalysis;
                ArrayList oTokens;
                string sSym;

                if (!GetTokens(out oTokens))
                    return false;

                oPerformanceAnalysis = new PerformanceAnalysis(PRI_sAccKey, Attached);
                if (PRI_sAccKey != null)
                {
                    // The preselected position key is the account key directly followed by the
                    // first token, with no separator between them.
                    if ((sSym = oTokens[0] as string) != null)
                        oPerformanceAnalysis.SetSelectablePosition(PRI_sAccKey + sSym);
                }
                oPerformanceAnalysis.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryAO();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the actual-orders window for the current account, which may be null. It always
        /// returns true.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                ActualOrders oActualOrders = new ActualOrders(PRI_sAccKey, Attached);
                oActualOrders.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryQB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens one quote board and adds every token from GetTokens to it, in list order.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                QuoteBoard oQuoteBoard;
                ArrayList oTokens;

                if (!GetTokens(out oTokens))
                    return false;

                oQuoteBoard = new QuoteBoard(PRI_sAccKey, Attached);

                for (int i = 0; i < oTokens.Count; i++)
                    oQuoteBoard.AddContractToGrid(oTokens[i] as string);
                oQuoteBoard.Show();
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                TryOB();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens a separate order book for each token found in the market store. Tokens not in the
        /// store are skipped silently, and the method still returns true.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                MarketRecord oMktData;
                NewNewOrderBook oOrderBook;
                ArrayList oTokens;

                if (!GetTokens(out oTokens))
                    return false;

                for (int i = 0; i < oTokens.Count; i++)
                {
                    if (AppMain.PUB_oMarketStore.Contains(oTokens[i] as string, out oMktData))
                    {
                        oOrderBook = new NewNewOrderBook(oMktData.Get((int)MarketDataPositions.SYMBOL),
                            oMktData.Get((int)MarketDataPositions.EXCHANGE), null,
                            oMktData.Get((int)MarketDataPositions.TOKEN),
                            PRI_sAccKey, Attached);
                        oOrderBook.ShowContained();
                    }
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        /// <summary>
        /// Parses text such as symbol, separator, exchange. MainFrame.Split must give exactly two
        /// non-empty parts; one part, three parts, or an empty side marks the input invalid. When
        /// the token changes, the row, option grid, expiries, duration and tag entry are all
        /// cleared before the new symbol is loaded, either from the market store or through a
        /// symbol-finder request.
        /// </summary>
        private void ProcessToken(string sTokenText)
        {
            try
            {
                string sSymbol = null, sExchange = null, sToken = null;
                bool bIsEmpty = false;

                if (!MainFrame.IsEmpty(sTokenText))
                {
                    string[] oSplits = MainFrame.Split(sTokenText);
                    if (oSplits.Length == 2)
                    {
                        sSymbol = oSplits[0];
                        sExchange = oSplits[1];
                        if (sSymbol.Length == 0 || sExchange.Length == 0)
                            bIsEmpty = true;
                    }
                    else
                        bIsEmpty = true;
                }
                if (!bIsEmpty && !MainFrame.IsEmpty(sTokenText))
                    sToken = AppMain.generateToken(sExchange, sSymbol);

                // Same token as the current underlying means nothing is cleared. This includes
                // invalid text while no underlying is set, because both sides are null.
                if (PRI_sUnderToken == sToken)
                    return;

                ClearUnderlyingRow(false);
                ClearOptGrid(false, true, true);
                ClearExpiries();
                AssignDuration(null);

                // The tag-list entry is removed using the previous PRI_sSymbol and PRI_sExchange,
                // before any new entry is added.
                if(PRI_oRow.Tag != null)
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);

                if (MainFrame.IsEmpty(sTokenText) || bIsEmpty || MainFrame.IsEmpty(sToken))
                {
                    // Clearing the Tag makes the key-down and validation handlers, which compare
                    // Tag with the text, process the same text again next time.
                    PRI_oTxtSymbol.Tag = null;
                    return;
                }

                if (AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    PopulateRow(sToken, PRI_oRow);
                    AddToTagList(sSymbol, sExchange, sToken);
                    UpdateUSymbol();
                    GetOptExchanges();
                }
                else if (!PRI_bSymRqSent)
                {
                    // Only one symbol request is outstanding at a time. While PRI_bSymRqSent is
                    // true, other unknown symbols send nothing. OnSymbolSearch resets the flag.
                    PRI_bSymRqSent = PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, null, true, false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// With bAll true, the symbol text box is also emptied. The description, both combos, the
        /// market mode and every cell of the underlying row are always cleared.
        /// </summary>
        private void ClearUnderlyingRow(bool bAll)
        {
            try
            {
                if (bAll)
                    PRI_oTxtSymbol.Clear();
                PRI_oLblDesc.Text = string.Empty;
                PRI_oCbExchange.Items.Clear();
                PRI_oCbDuration.Items.Clear();
                EnDisMaxShowQty();
                ClearMarketMode();
                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                    PRI_oRow.Cells[i].Value = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Callback for symbol-finder answers. The pending flag is reset first, so a new search is
        /// allowed even when the answer is ignored. A context array starting with CREATE_SYMBOL is
        /// an answer for a synthetic strategy symbol; any other answer is for the underlying.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                PRI_bSymRqSent = false;
                // Answers arriving after the form is disposed, or before the grid has a window
                // handle, are dropped.
                if (!PRI_oGrid.IsHandleCreated || IsDisposed || Disposing)
                    return;

                string[] sParam = oContext as string[];
                MarketRecord oMktData;
                string sSym, sExchg;
                if (sParam != null && sParam[0] == CREATE_SYMBOL)
                {
                    // A synthetic answer is stale, and is ignored, when the strategy label has
                    // changed since the request was made.
                    if (sParam[1] != PRI_oLblStrategySymbol.Text)
                        return;
                    if (sToken == null)
                    {
                        PopulateSynthetic(null, false);
                        // When no synthetic token was found, one retry is armed: the context is
                        // carried in the timer's Tag, and PRI_bSymRqOnceAgain is cleared so the
                        // retry is not armed again.
                        if (PRI_bSymRqOnceAgain)
                        {
                            PRI_oTmRq.Tag = sParam;
                            if (PRI_oTmRq.Enabled) PRI_oTmRq.Enabled = false;
                            PRI_oTmRq.Enabled = true;
                            PRI_bSymRqOnceAgain = false;
                        }
                    }
                    else
                        PopulateSynthetic(sToken, false);
                    return;
                }
                if (sToken == null)
                    return;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    return;
                sSym = oMktData.Get((int)MarketDataPositions.SYMBOL);
                sExchg = oMktData.Get((int)MarketDataPositions.EXCHANGE);
                PopulateRow(sToken, PRI_oRow);
                AddToTagList(sSym, sExchg, sToken);
                UpdateUSymbol();
                // Option exchanges are requested only once UpdateUSymbol has left an underlying
                // token set.
                if (!MainFrame.IsEmpty(PRI_sUnderToken))
                    GetOptExchanges();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Switching option exchange clears expiries, the option grid and strategy orders, and
        /// cancels the strike request. Then the new exchange is stored. An empty exchange stops
        /// there and leaves the form blank. Otherwise durations and expiries are loaded for the new
        /// exchange.
        /// </summary>
        private void CbExchangeCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_sOptExchange == PRI_oCbExchange.Text)
                    return;
                ClearExpiries();
                ClearOptGrid(false, true, true);
                ClearStrategyOrders(true);
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRqs.Remove(PRI_oRequest);
                }
                PRI_sOptExchange = PRI_oCbExchange.Text;
                if (MainFrame.IsEmpty(PRI_sOptExchange))
                    return;
                AssignDuration(PRI_sOptExchange);
                GetExpiries();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// "-1" selects the low color, "1" the high color, and any other value black. The label's
        /// Tag records the matching MarketPrice. Color and Tag are written only when the color
        /// actually changes, so repeated calls with the same value cost nothing.
        /// </summary>
        public void SetCellColor(string sField, Label oLabel)
        {
            try
            {
                Color oClr;
                MarketPrice oMP;
                if (sField == "-1")
                {
                    oClr = AppMain.PUB_oGlobalOptions.LowColor;
                    oMP = MarketPrice.Low;
                    if (oLabel.ForeColor != oClr)
                    {
                        oLabel.ForeColor = oClr;
                        oLabel.Tag = oMP;
                    }
                }
                else if (sField == "1")
                {
                    oClr = AppMain.PUB_oGlobalOptions.HighColor;
                    oMP = MarketPrice.High;
                    if (oLabel.ForeColor != oClr)
                    {
                        oLabel.ForeColor = oClr;
                        oLabel.Tag = oMP;
                    }
                }
                else if (oLabel.ForeColor != Color.Black)
                {
                    oLabel.ForeColor = Color.Black;
                    oLabel.Tag = MarketPrice.Static;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Updates are applied only for the current underlying token, and only once the underlying
        /// grid has a window handle.
        /// </summary>
        public void UpdateUnderlying(string sKey)
        {
            try
            {
                if (sKey != PRI_sUnderToken)
                    return;
                if (!PRI_oGdU.IsHandleCreated)
                    return;
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oMktData))
                    return;
                UpdateRow(PRI_sUnderToken, oMktData, PRI_oRow);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Enter processes the text only when it differs from the Tag.
                if (oArgs.KeyCode == Keys.Enter && PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
                    ProcessToken(PRI_oTxtSymbol.Text);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
                    ProcessToken(PRI_oTxtSymbol.Text);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtKeyPress(object oSender, KeyPressEventArgs oArgs)
        {
            // TxtKeyPress also reacts to Enter (character 13) but does no Tag comparison, so it
            // relies on ProcessToken's own comparison with PRI_sUnderToken.
            if (oArgs.KeyChar == Convert.ToChar(13))
                ProcessToken(PRI_oTxtSymbol.Text);
        }

        private void PnlSymbolCover_Paint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                // Draws the "Symbol.Exchange" hint in bold italic gray only while the symbol box
                // is empty.
                if (PRI_oTxtSymbol.Text.Length == 0)
                    oArgs.Graphics.DrawString("Symbol.Exchange", new Font(Font.Name, Phoenix.ProcessConstFontSize(10), FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.FromArgb(94, 94, 94)), 0, 0);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                    ShowAddContract();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens an add-contract window owned by this form. The chosen contract comes back through
        /// AddSymbol1.
        /// </summary>
        private void ShowAddContract()
        {
            try
            {
                AddContract oAC = new AddContract();
                oAC.Owner = this;
                oAC.OnSelectSymbol = AddSymbol1;
                oAC.Select();
                oAC.Focus();
                oAC.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void AddSymbol1(string sToken)
        {
            try
            {
                MarketRecord mktData;

                if (!AppMain.PUB_oMarketStore.Contains(sToken, out mktData))
                    return;
                // Builds symbol, separator and exchange from the market record and routes them
                // through ProcessSymbolDotExchange, so the same-symbol check applies.
                ProcessSymbolDotExchange(mktData.Get((int)MarketDataPositions.SYMBOL) + AppMain.PUB_oGlobalOptions.SymbolSeparator + mktData.Get((int)MarketDataPositions.EXCHANGE));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public override void ProcessSymbolDotExchange(string sSymDotExchange)
        {
            try
            {
                // Reselecting the current symbol and exchange is ignored. While PRI_sSymbol is
                // null, every input is processed.
                if (PRI_sSymbol != null)
                    if (sSymDotExchange == PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange)
                        return;
                ProcessToken(sSymDotExchange);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TxtSymbolTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                int iLen = PRI_oTxtSymbol.Text.Length;
                // A repaint is forced only at lengths 0 and 1, the points where the text box turns
                // empty or non-empty.
                if (iLen == 0 || iLen == 1)
                    PRI_oTxtSymbol.Invalidate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
        }

        protected override void SbDrawItem(object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                // Only the market-mode panel is custom drawn: bold text in the mode's brush,
                // shifted 4 pixels left and 3 down. All other panels use the base drawing.
                if (oArgs.Panel == PRI_oSbpMode)
                {
                    Brush oBrush = GetMarketModeBrush(oArgs.Panel.Text);
                    oArgs.Graphics.DrawString(oArgs.Panel.Text, new System.Drawing.Font(oArgs.Font, System.Drawing.FontStyle.Bold), oBrush, new System.Drawing.Rectangle(oArgs.Bounds.X - 4, 3, oArgs.Panel.Width, oArgs.Bounds.Height - 2), PRI_oTxtFormat);
                }
                else
                    base.SbDrawItem(oSender, oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Maps a mode name to a color without regard to case. Opening and transitional modes are
        /// orange, trading modes green, closed modes red, and everything else dark gray. A null
        /// name throws in ToUpper and falls to the dark gray in the catch.
        /// </summary>
        private Color GetMarketModeColor(string sText)
        {
            try
            {
                switch (sText.ToUpper())
                {
                    case "SOC":
                    case "PREOPEN":
                    case "PRE-OPEN":
                    case "TRANSIENT":
                    case "IBO":
                    case "IAO":
                    case "EOC":
                    case "PRICE_LMIT_ENABLED":
                    case "PRICE_LIMIT_ENABLED":
                    case "PRECLOSE":
                    case "RESTRICTED_OPEN":
                    case "QSM_MODE1":
                    case "QSM_MODE2":
                    case "QSM_MODE3":
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        return Color.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        return Color.Green;
                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Color.Red;
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "CROSS":
                    case "UNDEFINED":
                    case "SUSPENDED":
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN":
                    case "EXPIT_EXTENDED_OPEN":
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        return Color.FromArgb(64, 64, 64);
                    default:
                        return Color.FromArgb(64, 64, 64);
                }
            }
            catch
            {
                return Color.FromArgb(64, 64, 64);
            }
        }

        /// <summary>
        /// Uses the same grouping as the color mapping, but as a brush and with black for the last
        /// group and the default. For example "pre-open" becomes "PRE-OPEN" and gives orange.
        /// </summary>
        private Brush GetMarketModeBrush(string sText)
        {
            try
            {
                switch (sText.ToUpper())
                {
                    case "SOC":
                    case "PREOPEN":
                    case "PRE-OPEN":
                    case "TRANSIENT":
                    case "IBO":
                    case "IAO":
                    case "EOC":
                    case "PRICE_LMIT_ENABLED":
                    case "PRICE_LIMIT_ENABLED":
                    case "PRECLOSE":
                    case "RESTRICTED_OPEN":
                    case "QSM_MODE1":
                    case "QSM_MODE2":
                    case "QSM_MODE3":
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        return Brushes.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        return Brushes.Green;
                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Brushes.Red;
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "PRE CLOSE":
                    case "PRE-CLOSE":
                    case "CROSS":
                    case "UNDEFINED":
                    case "SUSPENDED":
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN":
                    case "EXPIT_EXTENDED_OPEN":
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        return Brushes.Black;
                    default:
                        return Brushes.Black;
                }
            }
            catch
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Reads the underlying's market mode and updates the status panel and tool strip only when
        /// the mode has changed. FORBIDDEN, INTRRUPTED, UNDEFINED and SUSPENDED start blinking.
        /// PRI_bBlinkOnOff starts true, so the first tick shows the text.
        /// </summary>
        private void SetMarketMode()
        {
            try
            {
                string sMode = string.Empty;
                if (string.IsNullOrEmpty(PRI_sUnderToken))
                    return;
                sMode = MainFrame.getMarketField(PRI_sUnderToken, (int)MarketDataPositions.MARKET_MODE);
                if (PRI_sMode == sMode)
                    return;
                PRI_sMode = sMode;
                PRI_oSbpMode.Text = sMode;
                PRI_oTsMode.Text = sMode;
                PRI_oTsMode.ForeColor = GetMarketModeColorColor(sMode);
                switch (sMode.ToUpper())
                {
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "UNDEFINED":
                    case "SUSPENDED":
                        PRI_bBlink = true;
                        PRI_bBlinkOnOff = true;
                        break;
                    default:
                        PRI_bBlink = false;
                        PRI_bBlinkOnOff = false;
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Does the same as the parameterless overload, but takes the mode from a market record
        /// already in hand instead of looking it up by token.
        /// </summary>
        private void SetMarketMode(MarketRecord oMktData)
        {
            try
            {
                if (PRI_sMode == oMktData.Get((int)MarketDataPositions.MARKET_MODE))
                    return;
                PRI_sMode = oMktData.Get((int)MarketDataPositions.MARKET_MODE);
                PRI_oSbpMode.Text = PRI_sMode;
                PRI_oTsMode.Text = PRI_sMode;
                PRI_oTsMode.ForeColor = GetMarketModeColorColor(PRI_sMode);
                switch (PRI_sMode.ToUpper())
                {
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "UNDEFINED":
                    case "SUSPENDED":
                        PRI_bBlink = true;
                        PRI_bBlinkOnOff = true;
                        break;
                    default:
                        PRI_bBlink = false;
                        PRI_bBlinkOnOff = false;
                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resets the stored mode to empty, so the next SetMarketMode call always counts as a
        /// change.
        /// </summary>
        private void ClearMarketMode()
        {
            try
            {
                PRI_sMode = string.Empty;
                PRI_oSbpMode.Text = string.Empty;
                PRI_oTsMode.Text = string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Called on each clock tick. When blinking, it alternates between showing the mode and
        /// showing nothing: a tick with PRI_bBlinkOnOff true shows the text, the next clears it.
        /// The base handler always runs first.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                if (!IsHandleCreated)
                    return;
                if (Disposing)
                    return;
                base.OnTime(sTime, iLastSecond);

                if (PRI_bBlink)
                {
                    if (PRI_bBlinkOnOff)
                    {
                        PRI_oSbpMode.Text = PRI_sMode;
                        PRI_oTsMode.Text = PRI_sMode;
                    }
                    else
                    {
                        PRI_oSbpMode.Text = string.Empty;
                        PRI_oTsMode.Text = string.Empty;
                    }
                    PRI_bBlinkOnOff = !PRI_bBlinkOnOff;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Marks the strike cell of the row at PRI_iLastIndex. Top or Bottom draws a 1-pixel line
        /// on that edge, and Full fills the whole cell. The gradient is horizontal, and
        /// SetSigmaBellShape(0.5f, 1.0f) puts the last-price color at full strength in the middle,
        /// fading to the cell's back color at both ends.
        /// </summary>
        private void oStrikePrice_Paint(object oSender, Xceed.Grid.GridPaintEventArgs oArgs)
        {
            try
            {
                Xceed.Grid.Cell oC = oSender as Xceed.Grid.Cell;
                DataRow oR = oC.ParentRow as DataRow;
                Color oClr = oC.BackColor;
                
                if (oR.Index == PRI_iLastIndex)
                {
                    LastLoc oLoc = PRI_oLastLoc;
                    Rectangle oRect;
                    LinearGradientBrush oGradBrush;
                    switch (oLoc)
                    {
                        case LastLoc.Top:
                            oRect = new Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
                            oGradBrush = new LinearGradientBrush(oRect, oClr, AppMain.PUB_oGlobalOptions.LastPriceColor, 0, false);
                            oGradBrush.SetSigmaBellShape(0.5f, 1.0f);
                            oArgs.Graphics.FillRectangle(oGradBrush, oRect);
                            break;

                        case LastLoc.Bottom:
                            oRect = new Rectangle(0, oArgs.DisplayRectangle.Height - 1, oArgs.DisplayRectangle.Width, 1);
                            oGradBrush = new LinearGradientBrush(oRect, oClr, AppMain.PUB_oGlobalOptions.LastPriceColor, 0, false);
                            oGradBrush.SetSigmaBellShape(0.5f, 1.0f);
                            oArgs.Graphics.FillRectangle(oGradBrush, oRect);
                            break;

                        case LastLoc.Full:
                            oRect = oArgs.DisplayRectangle;
                            oGradBrush = new LinearGradientBrush(oRect, oClr, AppMain.PUB_oGlobalOptions.LastPriceColor, 0, false);
                            oGradBrush.SetSigmaBellShape(0.5f, 1.0f);
                            oArgs.Graphics.FillRectangle(oGradBrush, oRect);
                            // The full fill covers the cell's own text, so the value is drawn
                            // again on top in the cell's font and fore color.
                            oArgs.Graphics.DrawString(oC.Value as string, oC.Font,
                                new SolidBrush(oC.ForeColor), oArgs.DisplayRectangle, PRI_oTxtFormat);
                            break;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
    }
}
