/*
 * Handles order placement for the strategy window. It checks the account, quantity and max-show
 * settings, then either opens an EZPlaceOrder ticket for the synthetic strategy token (PlaceOrder)
 * or builds one multi-order OMNM message leg by leg from the grid's header rows (PlaceOrder_Org
 * with ApplySymboltoOMNM and AddToOrderStore). Leg bookkeeping lives in the shared PRI_oLegs
 * collection keyed by market-store token. RemoveRow, ClearRow and ChangeSymbol keep it in step
 * with each grid row's Tag and with market-data subscriptions through ChangeOSubCount. Grid and
 * DomainUpDown event handlers step prices by tick, show the row context menu and call TryOB. Most
 * methods wrap their body in try/catch and log exceptions through addToLog instead of letting them
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;


namespace com.welteno.gallero
{
    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {

        #region Update

        /// <summary>
        /// Looks up the exchange/symbol pair in the market store. When it is already known, the
        /// synthetic is populated straight away. Otherwise, unless bDoNotSearch is set, a symbol
        /// search is requested with a context array headed by CREATE_SYMBOL and followed by the
        /// symbol and exchange. With bDoNotSearch true and the token absent, the method does
        /// nothing.
        /// </summary>
        private void DecideAlreadyExists(string sSymbol, string sExchange, bool bDoNotSearch = false)
        {
            try
            {
                // The token is built from exchange then symbol, and the market store is keyed on
                // this same token.
                string sKey = AppMain.generateToken(sExchange, sSymbol);
                if (AppMain.PUB_oMarketStore.Contains(sKey))
                {
                    // The early return means a symbol that is already in the store never triggers
                    // a search.
                    PopulateSynthetic(sKey, false);
                    return;
                }
                if (!bDoNotSearch)
                {
                    PRI_oSymbolFinder.FindSymbol(
                        sSymbol,
                        sExchange,
                        new string[] { CREATE_SYMBOL, sSymbol, sExchange },
                        false,
                        false
                    );
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        private void UpdateCreateButton(string sText)
        {
        }

        /// <summary>
        /// In Custom mode the header row itself is deleted and its leg released. In any other
        /// strategy mode the row stays in the grid and is only cleared, and only when it is
        /// populated, so the row count of those strategy types never changes here.
        /// </summary>
        private void RemoveRow(CellRow oRow)
        {
            try
            {
                // The row Tag holds the leg's market-store token, or null when the row has no leg.
                string sKey = oRow.Tag as string;

                if (PRI_oStrategyType == StrategyType.Custom)
                {
                    PRI_oGdO.HeaderRows.Remove(oRow);
                }
                else 
                {
                    // A background image on the first cell marks a populated row. ClearRow with
                    // bClearAll releases the leg itself, so non-Custom modes always return before
                    // the leg handling below.
                    if (oRow.Cells[0].BackgroundImage != null)
                    {
                        ClearRow(oRow, true);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }

                // A Custom row without a token is already gone from the grid and has no leg or
                // subscription to release.
                if (sKey == null)
                {
                    return;
                }

                PRI_oLegs.Remove(sKey);
                // The strike highlight for the removed token is reset by passing null.
                UpdateStrikeHighlight(sKey, null);

                int iCount = PRI_oLegs.Count;

                // UpdateOrders runs only after the key has left PRI_oLegs, so it sees the reduced
                // leg set.
                UpdateOrders();

                MarketRecord oMktRec;
                if (AppMain.PUB_oMarketStore.Contains(sKey, out oMktRec))
                {
                    // The unsubscription uses fields 1 and 0 of the market record, while ClearRow
                    // unsubscribes through the token overload.
                    ChangeOSubCount(oMktRec.Get(1), oMktRec.Get(0), WatchNature.UnSubscribe);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Returns 1 when the form may send and 0 otherwise, showing a message first. Checks run in
        /// this order: account, quantity, max show, then (only when bSynthetic) strategy existence,
        /// so only the first failure is reported. An exception also yields 0.
        /// </summary>
        private int ValidateOrder(bool bSynthetic = false)
        {
            try
            {
                // With no account chosen, the account combo is selected, focused and made visible
                // so the user can pick one.
                if (MainFrame.IsEmpty(PRI_sAccKey))
                {
                    AppMain.pMessage("Select an account");
                    PRI_oCbAccounts.Select();
                    PRI_oCbAccounts.Focus();
                    PRI_oCbAccounts.Visible = true;
                    return 0;
                }

                // Only an exact zero quantity is rejected here.
                if ((decimal)PRI_oNmQty.Value == 0)
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNmQty.Select();
                    PRI_oNmQty.Focus();

                    return 0;
                }

                // Max-show rules apply only while the checkbox is ticked. With order size 100, a
                // max show of 150 fails, 100 passes and 0 fails.
                if (PRI_oChkMaxShowQty.Checked)
                {
                    if (PRI_oNmMaxShowQty.Value <= new decimal(0))
                    {
                        AppMain.pMessage("Enter a non-zero quantity as Max Show Qty");
                        return 0;
                    }

                    if (PRI_oNmMaxShowQty.Value > PRI_oNmQty.Value)
                    {
                        AppMain.pMessage("Max Show Qty cannot be greater than Order Size");
                        return 0;
                    }
                }

                if (bSynthetic)
                {
                    // A synthetic order needs at least one leg and the token produced when the
                    // strategy was created.
                    if ((PRI_oLegs.Count == 0) || (PRI_sSynToken == null))
                    {
                        AppMain.pMessage("Create the strategy first");
                        return 0;
                    }

                    // A lone leg that is the underlying does not count as a strategy, while a lone
                    // option leg passes.
                    if (PRI_oLegs.Count == 1)
                    {
                        if (PRI_sUnderToken != null && PRI_oLegs.ContainsKey(PRI_sUnderToken))
                        {
                            AppMain.pMessage("Create the strategy first");
                            return 0;
                        }
                    }                  
                }

                return 1;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return 0;
            }
        }

        /// <summary>
        /// Does not send anything itself. It validates with the synthetic checks, prefills an
        /// EZPlaceOrder ticket for PRI_sSynToken with account, side, quantity, price type,
        /// duration, route and venue, and shows that window at the mouse position.
        /// </summary>
        private void PlaceOrder()
        {
            try
            {
                // Read-only users are stopped before any validation or dialog.
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }

                // Passing true adds the synthetic checks, so PRI_sSynToken is non-null from here
                // on.
                if (ValidateOrder(true) == 0)
                {
                    return;
                }

                int iMaxShowQty = -1;
                if (PRI_oChkMaxShowQty.Checked)
                {
                    iMaxShowQty = (int)PRI_oNmMaxShowQty.Value;
                }

                string sPriceType;
                string sPrice = null;
                if (PRI_oRdLimit.Checked)
                {
                    sPriceType = "L";
                    // The limit price is the selected item of the limit-price spinner, converted
                    // to API format for the synthetic token. An empty result means the text could
                    // not be converted.
                    sPrice = MainFrame.GetInAPIFormat(PRI_sSynToken, PRI_oDuLimPrice.Dm.SelectedItem.ToString());
                    if (sPrice.Length == 0)
                    {
                        AppMain.pMessage("Invalid Order Price");
                        PRI_oDuLimPrice.Select();
                        PRI_oDuLimPrice.Focus();
                        return;
                    }
                }
                else
                {
                    // Market orders leave sPrice null.
                    sPriceType = "M";
                }
                int iOrderQty = (int)PRI_oNmQty.Value;

                // Only an exact "Buy" selection makes a buy. Any other text, or no selection (as
                // yields null), is treated as a sell.
                bool bBuy = ((PRI_oCbTxnType.SelectedItem as string) == "Buy");

                EZPlaceOrder oEZO = new EZPlaceOrder();
                oEZO.Location = Control.MousePosition;
                oEZO.CloseAfter = true;

                // Max show is passed only when the checkbox is both visible and checked; otherwise
                // -1 is passed. ValidateOrder checks only Checked, so a hidden ticked box is
                // validated but not sent.
                oEZO.Initialize(
                PRI_sAccKey,
                sPriceType,
                PRI_sSynToken,
                PRI_oNmQty.Value,
                (PRI_oChkMaxShowQty.Visible && PRI_oChkMaxShowQty.Checked) ? PRI_oNmMaxShowQty.Value : -1,
                -1,
                false,
                sPrice,
                null,
                PRI_oCbDuration.Text,
                GetRoute(),
                bBuy,
                false,
                false,
                null,
                null,
                null,
                null,
                null,
                null,
                GetVenueFromToken(PRI_sSynToken),
                GetWindowName(),
                TopMost
            );

                // Locks the ticket to the account selected on this form.
                oEZO.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);
                oEZO.SetupForUnpatendedOB();

                oEZO.Show();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Builds a single OMNM message holding one order per grid leg. SetupOCOOrder1 opens it for
        /// the account. ApplySymboltoOMNM then appends each row's order and collects confirmation
        /// lines and a strategy symbol string. Order-store entries are created and the message sent
        /// only when the user confirms, or at once when confirmation is off.
        /// </summary>
        private void PlaceOrder_Org()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bReadOnlyUser)
                {
                    AppMain.pMessage("Read Only User");
                    return;
                }

                if (ValidateOrder(false) == 0)
                {
                    return;
                }

                // Each appended leg adds its token and GUI id here in append order. That position
                // is the index AddToOrderStore later uses to read the leg's own fields back out of
                // the message.
                List<ToAdd> oToAddList = new List<ToAdd>();
                com.prideren.omne.om.OMNM oMnm;

                AppMain.PUB_oOmneConn.SetupOCOOrder1(PRI_sAccKey, "CCA", out oMnm);

                int iMaxShowQty = -1;
                if (PRI_oChkMaxShowQty.Checked)
                {
                    iMaxShowQty = (int)PRI_oNmMaxShowQty.Value;
                }

                string sPriceType;
                if (PRI_oRdLimit.Checked)
                {
                    sPriceType = "L";
                }
                else
                {
                    sPriceType = "M";
                }
                int iOrderQty = (int)PRI_oNmQty.Value;

                List<MsgText> oStrategyText = new List<MsgText>();

                StringBuilder oStrategySymbol = new StringBuilder();
                // The symbol text starts as the real symbol plus a colon. A buy of 1 call and a
                // sell of 2 underlying give "SYM:+1 <date>C<strike> -2 SYM ".
                oStrategySymbol.Append(PRI_sRealSymbol + ":");

                // One failing row returns at once. The legs already appended stay in oMnm, but the
                // message is never sent.
                for (int i = 0; i < PRI_oGdO.HeaderRows.Count; i++)
                {
                    if (!ApplySymboltoOMNM(i, iOrderQty, (object)PRI_oGdO.HeaderRows[i] as CellRow, oMnm, sPriceType, iMaxShowQty, ref oStrategyText, ref oStrategySymbol, ref oToAddList))
                    {
                        return;
                    }
                }

                // Sending is deferred into this delegate so that store entries and the request
                // happen only on OK. The closure captures oMnm and oToAddList.
                System.Action oHandleOK = new System.Action(delegate ()
                {
                    for (int i = 0; i < oToAddList.Count; i++)
                    {
                        // i matches the leg's position in the message, so each record picks up its
                        // own repeated fields.
                        AddToOrderStore(oMnm, oToAddList[i].sToken, oToAddList[i].sTrigToken, oToAddList[i].sGUIOrderId, i);
                    }

                    // The complete message goes out in one request, with OrderRRStub.RqCB as the
                    // response callback.
                    AppMain.PUB_oOmneConn.putINTRequest(oMnm, OrderRRStub.RqCB, (object)null);
                });

                // The send action is handed to the confirmation dialog; with the confirmation
                // box unchecked, oHandleOK is invoked directly.
                if (PRI_oChkOrderConfirm.Checked)
                {
                    // The dialog shows the strategy symbol, side, size, price type, account id and
                    // one coloured line per leg before sending.
                    StrategyDialog oDialog = new StrategyDialog();

                    oDialog.Show(
                        this,
                        "Welteno Trader Pro",
                        oStrategySymbol.ToString(),
                        PRI_oCbTxnType.Text,
                        iOrderQty.ToString(),
                        PRI_oCbPriceType.Text,
                        MainFrame.getAccountField(PRI_sAccKey, (int)AccountField.AccountId),
                        oStrategyText,
                        this.PRI_oBnPlaceOrder.BackColor,
                        oHandleOK
                    );
                }
                else
                {
                    oHandleOK();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Appends one row's leg to the strategy symbol text in the same format ApplySymboltoOMNM
        /// uses, without building an order. Rows with no token or a zero ratio are skipped and
        /// still return true. It returns false when the market record or the put/call indicator is
        /// missing, or when parsing throws.
        /// </summary>
        private bool CreateStrategySymbol(int iQty, CellRow oRow, ref StringBuilder oStrategySymbol)
        {
            try
            {
                string sKey = oRow.Tag as string;
                if (sKey == null)
                {
                    return true;
                }

                // The Ratio cell text must parse as an int. Non-numeric text throws and ends up as
                // false through the catch.
                decimal dRatio = (decimal)int.Parse(oRow.Cells["Ratio"].Value as string);
                if (dRatio == 0)
                {
                    return true;
                }

                MarketRecord oRec;
                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oRec))
                {
                    return false;
                }

                string sSym = oRec.Get(0);

                // A sell strategy flips every ratio, so ratio 2 becomes -2, and with quantity 10
                // the leg quantity is -20.
                if (PRI_oCbTxnType.Text == "Sell")
                {
                    dRatio = -dRatio;
                }

                decimal dOrdQty = dRatio * iQty;

                string sPutCallIndicator = (oRow.Cells["Put Call Indicator"] as Cell).Value as string;
                if (string.IsNullOrEmpty(sPutCallIndicator))
                {
                    return false;
                }

                // An underlying leg is written as the signed ratio and real symbol, for example
                // "+1 SYM ".
                if (sPutCallIndicator == U)
                {
                    if (dRatio > 0)
                    {
                        // Positive ratios get an explicit plus. Negative ones already carry their
                        // minus from decimal formatting, giving "-2 ".
                        oStrategySymbol.Append("+");
                    }

                    oStrategySymbol.Append(dRatio + " ");
                    oStrategySymbol.Append(PRI_sRealSymbol + " ");
                }
                else
                {
                    if (dRatio > 0)
                    {
                        oStrategySymbol.Append("+");
                    }

                    oStrategySymbol.Append(dRatio + " ");
                    // The formatter is fed the Expiry cell's Tag, not its displayed Value.
                    string sDate = ((oRow.Cells["Expiry"]) as Cell).Tag as string;

                    sDate = PRI_oDateFormater.GetFormatted(sDate, "yyMMdd", "yyMM01");

                    // Only the first character of the put/call indicator follows the formatted
                    // date, and the strike text comes after it.
                    oStrategySymbol.Append(sDate + sPutCallIndicator[0]);
                    sDate = oRow.Cells["Strike"].Value as string;

                    oStrategySymbol.Append(sDate + " ");
                }

                return true;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return false;
            }
        }

        /// <summary>
        /// Handles one grid row for PlaceOrder_Org. It validates the leg, adds a coloured
        /// confirmation line, extends the strategy symbol, appends one order to oMnm through
        /// SetupOCOOrder2 and records a ToAdd entry. Rows with no token or a zero ratio return true
        /// without touching anything. Any other false comes after a message to the user.
        /// </summary>
        private bool ApplySymboltoOMNM(int iIndex, int iQty, CellRow oRow, com.prideren.omne.om.OMNM oMnm, string sPriceType, int iMaxShowQty, ref List<MsgText> oStrategyText, ref StringBuilder oStrategySymbol, ref List<ToAdd> oToAddList)
        {
            try
            {
                MsgText oText = new MsgText();
                StringBuilder oStrategy = new StringBuilder();

                string sKey = oRow.Tag as string;
                if (sKey == null)
                {
                    return true;
                }
                decimal dRatio = (decimal)int.Parse(oRow.Cells["Ratio"].Value as string);
                if (dRatio == 0)
                {
                    return true;
                }

                MarketRecord oRec;
                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oRec))
                {
                    AppMain.pMessage("Select a token");
                    return false;
                }

                string sSym = oRec.Get(0);

                // The restricted-list check uses field 1 of the market record.
                if (RestrictionInfo.IsOnRestrictedList(oRec.Get(1)))
                {
                    AppMain.pMessage("Restricted symbol: " + oRec.Get(1));
                    return false;
                }

                // The exchange key comes from field 0. A null key means no exchange is configured
                // for it.
                string sExchKey = GetExchKey(sSym);

                if (sExchKey == null)
                {
                    AppMain.pMessage("Exchange not available");
                    return false;
                }
                // The default route is derived from the exchange key and the form's route. An
                // empty string means no route exists.
                string sDefRoute = EZPlaceOrder.GetDefRoute(sExchKey, GetRoute());
                if (sDefRoute == string.Empty)
                    {
                        AppMain.pMessage("Exchange not available");
                        return false;
                    }

                    if (MainFrame.IsEmpty(PRI_oCbDuration.Text))
                    {
                        AppMain.pMessage("Invalid order duration");
                        return false;
                    }

                    string sPrice;
                    if (sPriceType == "L")
                    {
                        // Each leg is priced from its own Price cell and converted for the leg
                        // token, unlike PlaceOrder, which prices the synthetic.
                        sPrice = oRow.Cells["Price"].Value as string;
                        sPrice = MainFrame.GetInAPIFormat(sKey, sPrice);
                        if (string.IsNullOrEmpty(sPrice))
                        {
                            AppMain.pMessage("Invalid Order Price");
                            return false;
                        }
                    }
                    else
                    {
                        sPrice = null;
                    }

                    // A fresh unique id per leg serves as the order id in the message and as the
                    // order-store key later.
                    string sGUIOrderId = MainFrame.GetUniqueID();

                    if (PRI_oCbTxnType.Text == "Sell")
                    {
                        dRatio = -dRatio;
                    }

                    // Max show is scaled by the signed ratio and made absolute when sent. For
                    // example, ratio -2 with max show 5 gives -10, sent as "10". When iMaxShowQty
                    // is below 1 the field is sent empty, so the initial 1 never reaches the
                    // message.
                    decimal dMaxShowQty = new decimal(1);
                    if (iMaxShowQty > 0)
                    {
                        dMaxShowQty = dRatio * iMaxShowQty;
                    }

                    // Quantity 10 and ratio 3 on a buy gives 30. The same row on a sell gives -30,
                    // which becomes side "S" with quantity "30".
                    decimal dOrdQty = dRatio * iQty;

                    string sSide;

                    // Side follows the ratio sign after the sell flip. Ratio 2 in a sell strategy
                    // becomes a sell leg, and ratio -1 in a sell strategy becomes a buy leg.
                    if (dRatio < 0)
                    {
                        sSide = "S";

                        // Sell lines use the ask colour and buy lines the bid colour in the
                        // confirmation dialog.
                        oText.oColor = AppMain.PUB_oGlobalOptions.AskColor;
                        oStrategy.Append("SELL ");
                    }
                    else
                    {
                        sSide = "B";
                        oText.oColor = AppMain.PUB_oGlobalOptions.BidColor;
                        oStrategy.Append("BUY ");
                    }

                    oStrategy.Append(Math.Abs(dOrdQty) + " ");

                    string sPutCallIndicator = (oRow.Cells["Put Call Indicator"] as Cell).Value as string;
                    // An underlying leg's confirmation line reads like "BUY 30 SYM ".
                    if (sPutCallIndicator == U)
                    {
                        oStrategy.Append(PRI_sRealSymbol + " ");

                        if (dRatio > 0)
                        {
                            oStrategySymbol.Append("+");
                        }

                        oStrategySymbol.Append(dRatio + " ");
                        oStrategySymbol.Append(PRI_sRealSymbol + " ");
                    }
                    else
                    {
                        // The confirmation line shows the Expiry cell's displayed Value, while the
                        // symbol string below uses its Tag formatted as a date.
                        string sDate = (oRow.Cells["Expiry"] as Cell).Value as string;
                        oStrategy.Append(PRI_sSymbol + " ");
                        oStrategy.Append(sDate + " ");

                        if (dRatio > 0)
                        {
                            oStrategySymbol.Append("+");
                        }

                        oStrategySymbol.Append(dRatio + " ");

                        sDate = ((oRow.Cells["Expiry"] as Cell) as GridElement).Tag as string;
                        sDate = PRI_oDateFormater.GetFormatted(sDate, "yyMMdd", "yyMM01");

                        oStrategySymbol.Append(sDate + sPutCallIndicator[0]);
                        sDate = oRow.Cells["Strike"].Value as string;

                        oStrategySymbol.Append(sDate + " ");

                        oStrategy.Append(sDate + " ");
                        // An option line ends with the strike followed by the first character of
                        // the put/call indicator.
                        oStrategy.Append(sPutCallIndicator[0]);
                    }

                    oText.sText = oStrategy.ToString();
                    oStrategyText.Add(oText);

                    // For fake records, RealSymbol is sent in place of field 1. Quantities are
                    // cast to int before Abs, so any fractional part is dropped.
                    AppMain.PUB_oOmneConn.SetupOCOOrder2(
                        sGUIOrderId,
                        sKey,
                        oRec.IsFake() ? oRec.RealSymbol : oRec.Get(1),
                        sSym,
                        sPriceType,
                        sDefRoute,
                        PRI_oCbDuration.Text,
                        sSide,
                        Math.Abs((int)dOrdQty).ToString(),
                        iMaxShowQty < 1 ? string.Empty : Math.Abs((int)dMaxShowQty).ToString(),
                        null,
                        null,
                        sPrice,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        GetWindowName(),
                        oMnm
                    );

                    // sTrigToken stays null, so AddToOrderStore receives null as its sSynToken.
                    ToAdd oToAdd = new ToAdd();
                    oToAdd.sToken = sKey;
                    oToAdd.sTrigToken = null;
                    oToAdd.sGUIOrderId = sGUIOrderId;
                    oToAddList.Add(oToAdd);

                    return true;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return false;
            }
        }

        /// <summary>
        /// Creates the order-store record for leg iIndex of oMnm. It copies each mapped field
        /// present at that index, overwrites several fields with message header values read at
        /// index 0 and with local values (user, GUI id, account, token), and stores the record
        /// under the GUI id with a status text and a start mark.
        /// </summary>
        private void AddToOrderStore(com.prideren.omne.om.OMNM oMnm, string sToken, string sSynToken, string sGUIOrderId, int iIndex)
        {
            try
            {
                OrderRecord oRec;
                // Row i of PUB_iFieldMap pairs a record field index at [i,0] with a message field
                // id at [i,1].
                int[,] iFld2Ind = OrderStore.PUB_iFieldMap;

                {
                    oRec = new OrderRecord();
                    int iCnt = iFld2Ind.GetLength(0);
                    for (int i = 0; i < iCnt; ++i)
                    {
                        // A field is copied only when the message holds more than iIndex
                        // occurrences of it, so a leg with no value keeps the record's default.
                        if (oMnm.OMgetFieldCount(iFld2Ind[i, 1]) > iIndex)
                            oRec.Set(iFld2Ind[i, 0], oMnm.OMgetDataString(iFld2Ind[i, 1], iIndex));
                    }

                    // sSynToken is written only when field 54452 has a value at this index. From
                    // PlaceOrder_Org it is always null.
                    if (oMnm.OMgetFieldCount(54452) > iIndex)
                    {
                        oRec.Set(91, sSynToken);
                    }

                    // These three fields are read at occurrence 0, so every leg gets the same
                    // values.
                    oRec.Set(2, oMnm.OMgetDataString(54008, 0));
                    oRec.Set(9, oMnm.OMgetDataString(54013, 0));
                    oRec.Set(12, oMnm.OMgetDataString(54014, 0));

                    oRec.Set(45, AppMain.PUB_oLoginDetails.sUser);
                    oRec.Set(68, sGUIOrderId);
                    // The GUI id is written to both fields 68 and 97, and it is also the store key
                    // below.
                    oRec.Set(97, sGUIOrderId);
                    oRec.Set(69, PRI_sAccKey);
                    oRec.Set(40, sToken);

                    // This is the initial status text the record carries once added.
                    oRec.Set(27, "waiting for infrastructure acknowledgement");
                    oRec.Set(71, oMnm.OMgetDataString(54307, 0));
                    oRec.Set(72, oMnm.OMgetDataString(54308, 0));
                    oRec.Set(73, oMnm.OMgetDataString(54309, 0));

                    // The start mark is taken just before the record is added to the store.
                    oRec.SetStartTime(StopWatch.MarkStart());

                    AppMain.PUB_oOrderStore.Add(sGUIOrderId, oRec);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        #endregion

        #region Derived Callback

        /// <summary>
        /// The place-order button uses the synthetic EZPlaceOrder path, not PlaceOrder_Org.
        /// </summary>
        private void BnPlaceOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PlaceOrder();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// A change to the order size re-runs UpdateQty on every header row.
        /// </summary>
        private void NmQty_ValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                for (int i = 0; i < PRI_oGdO.HeaderRows.Count; i++)
                {
                    // The cast goes through object with as, so a header row that is not a CellRow
                    // reaches UpdateQty as null.
                    UpdateQty((object)PRI_oGdO.HeaderRows[i] as CellRow);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// A single click puts editable cells straight into edit mode. Read-only cells are left
        /// alone.
        /// </summary>
        void oCell_Click(System.Object oSender, System.EventArgs oArgs)
        {
            try
            {
                // A sender that is not a Cell makes oCell null, and the resulting exception is
                // logged.
                Cell oCell = oSender as Cell;

                if (!oCell.ReadOnly)
                {
                    oCell.EnterEdit();
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Refreshes one leg from market data. It returns silently when the token is not a leg, the
        /// grid has no window handle yet, or the market store has no record.
        /// </summary>
        public void UpdateStrategyLeg(string sKey)
        {
            try
            {
                if (!PRI_oLegs.ContainsKey(sKey))
                {
                    return;
                }
                if (!this.PRI_oGdO.IsHandleCreated)
                {
                    return;
                }

                MarketRecord oRec;
                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oRec))
                {
                    return;
                }

                // Delegates to the overload with the market record and the PRI_oLegs entry for
                // this token.
                UpdateStrategyLeg(sKey, oRec, PRI_oLegs[sKey]);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// The spinner's items act as commands. FIRST and LAST step the price in item 1 one tick up
        /// or down for the current row's token, ZERO sets "0", and EMPTY resets the list to a
        /// single blank item. Typed text with no selection is written into slot 1 and selected,
        /// which raises this handler again with a selection.
        /// </summary>
        private void DuSelectedItemChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                DomainUpDown oDu = (DomainUpDown)oSender;

                string sSelectedItem;

                if (oDu.SelectedItem != null)
                {
                    sSelectedItem = oDu.SelectedItem.ToString();
                }
                else
                {
                    if (oDu.Text.Trim().Length != 0)
                    {
                        // Slot 1 holds the price, so the list needs at least two items before
                        // typed text can be stored.
                        if (oDu.Items.Count <= 1)
                            return;

                        oDu.Items[1] = oDu.Text;
                        oDu.SelectedItem = oDu.Text;
                    }

                    return;
                }

                string sToken = string.Empty;

                // With no current row, or a row without a Tag, the token stays empty and
                // GetDisplayTick returns an empty string.
                if (PRI_oGdO.CurrentRow != null)
                {
                    if (((PRI_oGdO.CurrentRow as GridElement).Tag) != null)
                    {
                        sToken = (PRI_oGdO.CurrentRow as GridElement).Tag as string;
                    }
                }

                if (sSelectedItem == FIRST)
                {
                    if (oDu.Items.Count > 1)
                    {
                        string sPrice = oDu.Items[1].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, true));
                    }

                    return;
                }
                if (sSelectedItem == LAST)
                {
                    if (oDu.Items.Count > 1)
                    {
                        string sPrice = oDu.Items[1].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, false));
                    }

                    return;
                }
                if (sSelectedItem == ZERO)
                {
                    PopulatePrice(oDu, "0");
                    return;
                }
                if (sSelectedItem == EMPTY)
                {
                    DomainUpDownEx.ClearItems(oDu);
                    oDu.Items.Add(string.Empty);
                    oDu.SelectedIndex = 0;
                    return;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Same command handling as DuSelectedItemChanged, except the tick steps always use the
        /// synthetic token PRI_sSynToken instead of the current row's token.
        /// </summary>
        private void DuSynSelectedItemChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                DomainUpDown oDu = (DomainUpDown)oSender;

                string sSelectedItem;

                if (oDu.SelectedItem != null)
                {
                    sSelectedItem = oDu.SelectedItem.ToString();
                }
                else
                {
                    if (oDu.Text.Trim().Length != 0)
                    {
                        if (oDu.Items.Count <= 1)
                            return;

                        oDu.Items[1] = oDu.Text;
                        oDu.SelectedItem = oDu.Text;
                    }

                    return;
                }

                string sToken = string.Empty;
                sToken = PRI_sSynToken;

                if (sSelectedItem == FIRST)
                {
                    if (oDu.Items.Count > 1)
                    {
                        string sPrice = oDu.Items[1].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, true));
                    }

                    return;
                }
                if (sSelectedItem == LAST)
                {
                    if (oDu.Items.Count > 1)
                    {
                        string sPrice = oDu.Items[1].ToString();
                        PopulatePrice(oDu, GetDisplayTick(sToken, sPrice, false));
                    }

                    return;
                }
                if (sSelectedItem == ZERO)
                {
                    PopulatePrice(oDu, "0");
                    return;
                }
                if (sSelectedItem == EMPTY)
                {
                    DomainUpDownEx.ClearItems(oDu);
                    oDu.Items.Add(string.Empty);
                    oDu.SelectedIndex = 0;
                    return;
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Asks CalTick for the price one tick away from sPrice, upward when bPositive and downward
        /// otherwise, and returns the first price in the list. An empty price or token, a null
        /// list, or a list shorter than one item gives an empty string. An exception returns the
        /// input price unchanged, or empty if it was empty.
        /// </summary>
        public static string GetDisplayTick(string sToken, string sPrice, bool bPositive)
        {
            try
            {
                int iNumTicks = 1;
                List<string> oPrList;

                if (sPrice.Length == 0 || MainFrame.IsEmpty(sToken))
                    return string.Empty;

                CalTick.GetTicksFromTick(sToken, iNumTicks, sPrice, bPositive, out oPrList, null);
                if (oPrList == null)
                    return string.Empty;
                if (oPrList.Count < iNumTicks)
                    return string.Empty;

                return oPrList[0];
            }
            catch
            {
                if (!MainFrame.IsEmpty(sPrice))
                    return sPrice;
                else
                    return string.Empty;
            }
        }
          

        /// <summary>
        /// Right click makes the cell and row current and shows the grid menu at the cursor with
        /// two items hidden. A left double-click outside the Image column calls TryOB. A single
        /// left click records the mouse position in PRI_oMouseLocation.
        /// </summary>
        private void oOrderCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                CellRow oRow = oCell.ParentRow;

                if (oArgs.Button == MouseButtons.Right)
                {
                    // Only cells that allow it become the current cell, but the row is made
                    // current in either case.
                    if (oCell.CanBeCurrent)
                    {
                        PRI_oGdO.CurrentCell = oCell;
                    }

                    PRI_oGdO.CurrentRow = oRow;

                    // PRI_oGdSel is pointed at this grid before the menu or TryOB runs.
                    PRI_oGdSel = PRI_oGdO;

                    PRI_oMnuSep51.Visible = false;
                    PRI_oMnuShowSepVol.Visible = false;

                    PRI_oMnuGrid.Show(PRI_oGdO, PRI_oGdO.PointToClient(MousePosition));

                    return;
                }

                if (oCell.FieldName != "Image" && oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    PRI_oGdSel = PRI_oGdO;
                    TryOB();

                    return;
                }

                // Any other button, or a left click with more than two clicks, ends here without
                // effect.
                if (oArgs.Button != MouseButtons.Left || oArgs.Clicks > 1)
                {
                    return;
                }

                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                {
                    PRI_oMouseLocation = new System.Drawing.Point(oArgs.X, oArgs.Y);
                }
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// When the current cell belongs to sFieldName and is being edited, it commits the edit
        /// through LeaveEdit(true). It returns false on every path, including a null sNewValue.
        /// </summary>
        private bool IsTheCorrectCell(string sFieldName, string sNewValue)
        {
            try
            {
                if (sNewValue == null)
                {
                    return false;
                }

                if (this.PRI_oGdO.CurrentCell == null || PRI_oGdO.CurrentCell.FieldName != sFieldName || !PRI_oGdO.CurrentCell.IsBeingEdited)
                {
                    return false;
                }

                PRI_oGdO.CurrentCell.LeaveEdit(true);

                return false;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return false;
            }
        }

        private void CbExpiryCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        private void CbStrikeCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        private void CbPutCallCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Releases a row's leg (unsubscribing if the token is still a leg, removing it and
        /// resetting the strike highlight), then blanks every cell to the right of the Put Call
        /// Indicator column. bClearAll also blanks Strike, Expiry and Price and resets the Strike
        /// colour.
        /// </summary>
        private void ClearRow(CellRow oRow, bool bClearAll = false)
        {
            try
            {
                string sKey = oRow.Tag as string;
                if (sKey != null)
                {
                    if (PRI_oLegs.ContainsKey(sKey))
                    {
                        // The unsubscription happens only while the token is still in PRI_oLegs,
                        // so clearing the same row twice does not unsubscribe twice.
                        ChangeOSubCount(sKey, WatchNature.UnSubscribe);
                    }

                    PRI_oLegs.Remove(sKey);

                    UpdateStrikeHighlight(sKey, null);

                    int iCount = PRI_oLegs.Count;
                }

                // Columns up to and including Put Call Indicator, such as Ratio, keep their
                // values.
                int iStartFrom = PRI_oGdO.Columns.IndexOf("Put Call Indicator") + 1;

                if (bClearAll)
                {
                    oRow.Cells["Strike"].Value = string.Empty;
                    (oRow.Cells["Strike"] as GridElement).Tag = null;
                    (oRow.Cells["Strike"] as GridElement).ResetBackColor();

                    oRow.Cells["Expiry"].Value = string.Empty;
                    (oRow.Cells["Expiry"] as GridElement).Tag = null;

                    oRow.Cells["Price"].Value = string.Empty;
                }

                for (int i = iStartFrom; i < PRI_oGdO.Columns.Count; i++)
                {
                    oRow.Cells[i].Value = string.Empty;
                    (oRow.Cells[i] as GridElement).Tag = null;
                }

                // UpdateOrders runs while the row Tag still holds the old token. The Tag is
                // cleared only afterwards.
                UpdateOrders();

                (oRow as GridElement).Tag = null;
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Re-resolves a row's leg from its Put Call Indicator, Expiry and Strike. It clears the
        /// row, finds the token for the underlying or for the put/call at that strike in
        /// PRI_oOptByProduct, marks Strike dark red for an unknown or duplicate leg, and otherwise
        /// adds the leg through AddToOGrid2.
        /// </summary>
        private void ChangeSymbol(CellRow oRow)
        {
            try
            {
                string sExpiry, sSymbol;

                double dStrike = 0;

                EquityOptData oOpt = null;

                bool bU = false;

                sSymbol = (oRow.Cells["Put Call Indicator"] as Cell).Value as string;
                if (sSymbol == U)
                {
                    bU = true;
                }

                // Underlying rows are fully cleared. Option rows keep their expiry and strike,
                // because those are the lookup keys below.
                ClearRow(oRow, bU);

                string sToken;
                MarketRecord oRec;

                int iRatio;
                string sSym;
                string sExch;

                if (!bU)
                {
                    sExpiry = (oRow.Cells["Expiry"] as Cell).Tag as string;
                    if ((oRow.Cells["Strike"] as GridElement).Tag != null)
                    {
                        dStrike = (double)(oRow.Cells["Strike"] as GridElement).Tag;
                    }

                    sExch = PRI_sOptExchange;
                    (oRow.Cells["Expiry"] as GridElement).ReadOnly = false;
                    (oRow.Cells["Strike"] as GridElement).ReadOnly = false;

                    // When the row's expiry differs from the loaded PRI_sExpiry, the row is saved
                    // in PRI_oLastRow and resolution stops here.
                    if (sExpiry != PRI_sExpiry)
                    {
                        PRI_oLastRow = oRow;
                        return;
                    }

                    if (string.IsNullOrEmpty(PRI_sSelProduct))
                    {
                        return;
                    }

                    OptData oOpts;
                    if (!PRI_oOptByProduct.TryGetValue(PRI_sSelProduct, out oOpts))
                    {
                        return;
                    }

                    // Strikes are looked up by their double value from the Strike cell Tag. A
                    // strike missing from the chain is marked dark red and the row is saved in
                    // PRI_oLastRow.
                    if (!oOpts.PRI_oOptions.ContainsKey(dStrike))
                    {
                        (oRow.Cells["Strike"] as GridElement).BackColor = Color.DarkRed;
                        PRI_oLastRow = oRow;
                        return;
                    }

                    oOpt = oOpts.PRI_oOptions[dStrike];
                }
                else
                {
                    sExch = PRI_sExchange;
                    (oRow.Cells["Expiry"] as GridElement).ReadOnly = true;
                    (oRow.Cells["Strike"] as GridElement).ReadOnly = true;
                }

                // A put uses its primary token and symbol, falling back to the E-suffixed fields
                // when the primary token is empty. The call branch below follows the same rule.
                if (sSymbol == PUT)
                {
                    sToken = oOpt[EquityOptPos.PutToken] as string;
                    sSym = oOpt[EquityOptPos.Put] as string;

                    if (string.IsNullOrEmpty(sToken))
                    {
                        sToken = oOpt[EquityOptPos.PutTokenE] as string;
                        sSym = oOpt[EquityOptPos.PutE] as string;
                    }
                }
                else if (sSymbol == CALL)
                {
                    sToken = oOpt[EquityOptPos.CallToken] as string;
                    sSym = oOpt[EquityOptPos.Call] as string;

                    if (string.IsNullOrEmpty(sToken))
                    {
                        sToken = oOpt[EquityOptPos.CallTokenE] as string;
                        sSym = oOpt[EquityOptPos.CallE] as string;
                    }
                }
                else
                {
                    // Any indicator other than PUT or CALL, including U, resolves to the
                    // underlying token and symbol.
                    sToken = PRI_sUnderToken;
                    sSym = PRI_sSymbol;
                }

                // A token not found in the market store marks Strike dark red and adds no leg.
                if (sToken == null || !AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
                {
                    (oRow.Cells["Strike"] as GridElement).BackColor = Color.DarkRed;
                    return;
                }

                // Each token can be a leg only once per strategy.
                if (PRI_oLegs.ContainsKey(sToken))
                {
                    (oRow.Cells["Strike"] as GridElement).BackColor = Color.DarkRed;
                    AppMain.pMessage("Leg already added");
                    return;
                }

                (oRow.Cells["Strike"] as GridElement).ResetBackColor();

                iRatio = int.Parse(oRow.Cells["Ratio"].Value as string);

                // A positive ratio passes true to GetSuitablePrice, and zero or negative passes
                // false.
                AddToOGrid2(oRow, sToken, sSym, sExch, oRec, GetSuitablePrice(oRec, (iRatio > 0) ? true : false));

            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Clearing returns the form to Custom mode, then clears the orders and refreshes the
        /// clickable colours in that order.
        /// </summary>
        private void BnClearClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SetStrategy(StrategyType.Custom);
                ClearOrders(false);
                UpdateClickableColors();
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        /// <summary>
        /// Each strategy button carries its StrategyType in Tag. A button with another Tag type
        /// throws here, and the exception is logged.
        /// </summary>
        private void BnStrategyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                StrategyType oType = (StrategyType)(oSender as CustomButton).Tag;
                ChangeStrategy(oType, false);
            }
            catch (Exception ee)
            {
                AppMain.PUB_oCommonFuns.addToLog(ee);
                return;
            }
        }

        #endregion
    }
}
