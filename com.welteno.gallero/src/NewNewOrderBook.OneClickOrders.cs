/*
 * Handles one-click trading from the order book form. It validates the form, prices orders from
 * the live book and passes them to the shared AppMain.PUB_oConfirmOrder object, or to a
 * confirmation dialog when Def.PRI_oChkOrderConfirm is checked. Position reversal sends a market
 * order for twice the current quantity on the opposite side, for one account or for each account
 * of a template. It records the returned ids in PRI_sLastRevPosId and enables PRI_oTmRevPos, which
 * ReversePosition checks before starting another reversal. Operation buttons are laid out on
 * PRI_oPnlDown in a grid, and grid mouse clicks on order, price, stop, touch and volume columns
 * lead to pull, modify and place actions. The GetMBO overloads all lead into one method that
 * tracks working orders by price and subscribes to market-by-order updates once per new price, and
 * GetBrackets requests and watches the bracket targets and stops of the selected account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using com.prideren.omne.om;
using com.prideren.omne.ose;
using com.prideren.omne;
using com.prideren.zenderix;

namespace com.welteno.gallero
{
    public partial class NewNewOrderBook : SavableForm, INotification, RqCb, WatchCb, ISavable, IUpdateSettings, IPopulateContract, IOBNotify
    {
        // Message field ids (MnmIds) under the names the market-by-order and bracket watches below
        // use: symbol, exchange and exchange order id of a level; FCM, IB and account of a bracket,
        // whose target and stop updates carry their released quantities
        private enum Field
        {
            TS_SYMBOL = MnmIds.MNM_SYMBOL,
            TS_EXCH = MnmIds.MNM_EXCHANGE,
            TS_TR_ID = MnmIds.MNM_EXCHANGE_ORDER_ID,
            USER_MSG = MnmIds.MNM_FCM_ID,
            ALIAS = MnmIds.MNM_IB_ID,
            ACCT_NO = MnmIds.MNM_ACCOUNT_ID,
            ORIG_SENDER = MnmIds.MNM_TARGET_QUANTITY_RELEASED,
            ORIG_SENDER_FCM_ID = MnmIds.MNM_STOP_QUANTITY_RELEASED
        }

        /// <summary>
        /// Place order
        /// </summary>
        /// <param name="sOrderType">MKT, LMT, etc</param>
        /// <param name="sMethod">Trading with one-click</param>
        /// <returns>true if order placed, false if validation failed</returns>
        private bool PlaceOneClickOrder(string sOrderType, TradeType oTradeType, BasePrice oBasePrice, string sMethod, int iTicks = 0, MnmStorage oStore = null)
        {
            try
            {
                decimal mShares;
                string sPriceTF = string.Empty;
                string sPriceAPI = string.Empty;
                // Only TradeType.Buy counts as buying; any other trade type is sent as a sell.
                bool bIsBuy = (oTradeType == TradeType.Buy);

                // The checks run in a fixed order and stop at the first failure, each returning
                // false before the order object is touched; a null order type is rejected without
                // a message, and several later checks show a message and move focus to the control
                // at fault.
                if (sOrderType == null)
                {
                    return false;
                }

                if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken))
                {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return false;
                }

                // With an account template active, ValidateAccTemplate must return exactly 1;
                // without one, an account must be selected in PRI_oCbAccounts.
                if (PRI_bAccTemplate)
                {
                    if (ValidateAccTemplate() != 1)
                    {
                        return false;
                    }
                }
                else if (PRI_oCbAccounts.SelectedItem == null)
                {
                    AppMain.pMessage("Select an Account");
                    SelectAccount();
                    return false;
                }
                if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
                {
                    AppMain.pMessage("Exchange not available");
                    Def.PRI_oCbDuration.Select();
                    Def.PRI_oCbDuration.Focus();
                    return false;
                }
                // Only zero is rejected here; the size is taken as it stands from the quantity
                // spinner.
                mShares = PRI_oNuQty.Value;
                if (mShares == Decimal.Zero)
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    PRI_oNuQty.Select();
                    PRI_oNuQty.Focus();
                    return false;
                }

                // ValidateBracket is consulted only in bracket mode, and a result of 0 rejects the
                // order.
                if (PRI_bBracket && (ValidateBracket() == 0))
                {
                    return false;
                }

                // The tag text is required only while the user-tag checkbox is ticked.
                if (Def.PRI_oChkUserTag.Checked && MainFrame.IsOriginallyEmpty(Def.PRI_oCbUserTag.Text))
                {
                    AppMain.pMessage("Order Tag is empty");
                    return false;
                }
                // ResetToDefault runs only after every check has passed, so a rejected click
                // leaves the form as it was.
                ResetToDefault();

                // With BasePrice.NA no price is looked up and both price strings stay empty.
                // Otherwise a missing book price ends the call with false. Example: BasePrice.Bid
                // with iTicks 2 prices the order at the row two past the best bid row.
                if((oBasePrice != BasePrice.NA) && !GetCalculatedPrice(oBasePrice, iTicks, ref sPriceTF, ref sPriceAPI ))
                {
                    return false;
                }
                
                // With confirmation on, only the dialog is opened, with the API-format price, and
                // true is returned although nothing is placed here.
                if(Def.PRI_oChkOrderConfirm.Checked)
                {
                    ShowPlaceOrder(sOrderType, sPriceAPI, mShares, bIsBuy, Def.GetVenue(PRI_sExchange));
                    return true;
                }
                
                // PUB_oConfirmOrder is one shared object, so it is initialized again on every
                // click and the optional settings below are applied after initialize. The
                // tick-format price sPriceTF goes in here, and the window name joined with sMethod
                // is the last text argument.
                AppMain.PUB_oConfirmOrder.initialize(sOrderType, PRI_sToken, mShares, Def.GetMaxQty(), Def.GetMarketAfter(),
                                                     Def.GetMktOnReject(), sPriceTF, PRI_sAccKey, Def.PRI_oCbDuration.Text, bIsBuy, PRI_bOCO,
                                                     Def.GetVenue(PRI_sExchange), Def.GetRoute(), Def.GetTrChecked(bIsBuy), Def.GetTrField(bIsBuy), Def.GetTrTicks(bIsBuy),
                                                     GetWindowName() + ", " + sMethod);
                if (PRI_bBracket)
                {
                    AppMain.PUB_oConfirmOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);
                }
                if (Def.PRI_oChkUserTag.Checked)
                {
                    AppMain.PUB_oConfirmOrder.SetUserTag(Def.PRI_oCbUserTag.Text);
                }
                if (PRI_bOCO)
                {
                    // The OCO confirmation is routed back to this form's OnOCOConfirm handler.
                    AppMain.PUB_oConfirmOrder.OnOCOConfirm += new OCOHandler(OnOCOConfirm);
                }

                // The template is set in both branches, including an explicit null, so a template
                // left on the shared object by an earlier order does not carry over to this one.
                if (PRI_bAccTemplate)
                {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(PRI_oCbAccTemp.SelectedItem as string);
                }
                else
                {
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                }

                if (!Def.PRI_oChkOrderConfirm.Checked)
                {
                    // oStore is passed unchanged to PlaceOrder.
                    AppMain.PUB_oConfirmOrder.PlaceOrder(oStore);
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
        /// Fills sPriceAPI with the book price iTicks rows from the best ask, the best bid or the
        /// last-trade row, and fills sPrice with the same value in the symbol's tick format.
        /// Returns false with an error message when the book is not ready or no price can be found.
        /// </summary>
        private bool GetCalculatedPrice(BasePrice oPrice, int iTicks, ref string sPrice, ref string sPriceAPI)
        {
            try
            {
                int row;
                RackEntry oEntry;
                
                if (!PRI_oBookKeeper.ready())
                {
                    AppMain.pMessage("Price not available", MessageBoxIcon.Error);
                    return false;
                }
                // The book stays locked while depth, row and price are read, so all three come
                // from one book state.
                lock (PRI_oBookKeeper)
                {
                    if (AppMain.PUB_oMarketStore.Contains(PRI_sToken))
                    {
                        switch (oPrice)
                        {
                            case BasePrice.Ask:
                                if (PRI_oBookKeeper.askDepth() != 0)
                                {
                                    // Example: a best ask row of 10 and iTicks of 3 read the price
                                    // at row 13.
                                    row = PRI_oBookKeeper.bestAskRow() + iTicks;
                                    sPriceAPI = PRI_oBookKeeper.price(row).ToString(FLOAT);
                                }
                                break;

                            case BasePrice.Bid:
                                if (PRI_oBookKeeper.bidDepth() != 0)
                                {
                                    row = PRI_oBookKeeper.bestBidRow() + iTicks;
                                    sPriceAPI = PRI_oBookKeeper.price(row).ToString(FLOAT);
                                }
                                break;

                            case BasePrice.Last:
                                // The last trade counts only when its entry exists and PRO_bSet is
                                // on; its row is the base for the tick offset.
                                oEntry = PRI_oBookKeeper.lastTradeEqv();
                                if ((oEntry != null) && oEntry.PRO_bSet)
                                {
                                    row = PRI_oBookKeeper.lastTradeEqv().PRO_iRow + iTicks;
                                    sPriceAPI = PRI_oBookKeeper.price(row).ToString(FLOAT);
                                }
                                break;
                        }
                    }
                }
                
                // sPriceAPI stays empty when the symbol is not in the market store, the chosen
                // side has no depth or no last trade is set, and all three cases give the same
                // message.
                if (MainFrame.IsEmpty(sPriceAPI))
                {
                    AppMain.pMessage("Price not available", MessageBoxIcon.Error);                
                    return false;
                }
                
                // The tick-format text is derived from the API string, so both outputs hold the
                // same price.
                sPrice = CalTick.GetInTickFormat(PRI_sToken, sPriceAPI);
                return true;
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
                return false;
            }
        }
        
        /// <summary>
        /// The comparison is order-sensitive: the lengths must match and each position must hold an
        /// equal string, so the same ids in a different order count as different and make
        /// AddButtons rebuild the panel.
        /// </summary>
        private bool AreSame(List<string> oOperations)
        {
            try
            {
                if (oOperations.Count != PRI_oBnOperations.Count)
                {
                    return false;
                }

                for (int i = 0; i < oOperations.Count; i++)
                {
                    if (oOperations[i] != PRI_oBnOperations[i])
                    {
                        return false;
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
        
        /// <summary>
        /// BnButtonClick is detached from each Button before the controls are removed, and
        /// PRI_oBnOperations is emptied, so the next AreSame call compares against an empty list.
        /// </summary>
        private void ClearAllButtons()
        {
            try
            {
                foreach(Control oBn in PRI_oPnlDown.Controls)
                {
                    if (oBn is Button)
                    {
                        oBn.Click -= new EventHandler(BnButtonClick);
                    }
                }
                
                PRI_oPnlDown.Controls.Clear();
                PRI_oBnOperations.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Add buttons to order book for selected operations
        /// Order book sent from server
        /// </summary>
        /// <param name="oOperationsSv"></param>
        public void AddSvButtons(System.Collections.ArrayList oOperationsSv, int iMaxCol = 5)
        {
            try
            {
                List<string> oOperations = new List<string>();
                for (int i = 0; i < oOperationsSv.Count; i++)
                {
                    oOperations.Add((string)oOperationsSv[i]);
                }

                AddButtons(oOperations, iMaxCol);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
        /// <summary>
        /// Add buttons to order book for selected operations
        /// </summary>
        /// <param name="oOperations"></param>
        public void AddButtons(List<string> oOperations, int iMaxCol = 5)
        {
            try
            {
                string sId;
                ButtonInfo CurrInfo;
                CustomButton oBn;
                int iRow = 0, iCol = 0;

                if (AreSame(oOperations))
                {
                    return;
                }
                ClearAllButtons();
                for (int i = 0; i < oOperations.Count; i++)
                {
                    sId = oOperations[i];
                    PRI_oBnOperations.Add(sId);
                    // Example with iMaxCol 5: indices 0 to 4 fill row 0, index 5 starts row 1 at
                    // column 0, and index 7 lands in row 1, column 2.
                    if ((i > 0) && ((i % iMaxCol) == 0))
                    {
                        iRow++;
                        iCol = 0;
                    }
                    // An id that is null or missing from TradebarNew.PUB_oButtons still uses up
                    // its column and leaves a gap. It was already added to PRI_oBnOperations, so
                    // AreSame keeps matching the full list that was requested.
                    if ((sId == null) || (!TradebarNew.PUB_oButtons.TryGetValue(sId, out CurrInfo)))
                    {
                        iCol++;
                        continue;
                    }
                    oBn = new CustomButton();
                    oBn.Operation = CurrInfo.ButtonId;
                    oBn.BackColor = CurrInfo.EnabledColor;
                    oBn.ForeColor = Color.White;
                    oBn.Text = Localized.GetValue(CurrInfo.Text);
                    oBn.Size = PRI_oBnSize;
                    // Columns step by the button width plus PRI_iBnDelta. Rows step by the button
                    // height plus twice the top offset, which leaves that offset as a margin above
                    // and below each row.
                    oBn.Location = new Point(PRI_oBnOffset.X + iCol * (PRI_iBnDelta + PRI_oBnSize.Width), PRI_oBnOffset.Y + iRow * (2 * PRI_oBnOffset.Y + PRI_oBnSize.Height));
                    // TabIndex follows the list index, skipped entries included.
                    oBn.TabIndex = i;
                    oBn.Click += new EventHandler(BnButtonClick);
                    PRI_oPnlDown.Controls.Add(oBn);
                    iCol++;
                }
                // The panel height covers every row used: 7 operations with iMaxCol 5 give two
                // rows of 2 * PRI_oBnOffset.Y + button height each, and an empty list still leaves
                // one row.
                PRI_oPnlBottom.Height = (iRow + 1) * (2 * PRI_oBnOffset.Y + PRI_oBnSize.Height);
                PRI_oPnlDown.Height = PRI_oPnlBottom.Height;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Get calculated price based on button info
        /// </summary>
        /// <param name="oInfo"></param>
        public bool GetCalculatedPrice(ref ButtonInfo oInfo)
        {
            try
            {
                int Row = 0;
                double dPrice;
                RackEntry oEntry;

                if (PRI_sToken == null)
                {
                    return oInfo.ClearPrice();
                }
                
                lock (PRI_oBookKeeper)                
                {
                    if (AppMain.PUB_oMarketStore.Contains(PRI_sToken))
                    {
                        switch (oInfo.Field)
                        {
                            case "Ask":
                                if (PRI_oBookKeeper.askDepth() == 0)
                                {
                                    return oInfo.ClearPrice();
                                }
                                Row = PRI_oBookKeeper.bestAskRow() + oInfo.Ticks;
                                break;

                            case "Bid":
                                if (PRI_oBookKeeper.bidDepth() == 0)
                                {
                                    return oInfo.ClearPrice();
                                }                                
                                Row = PRI_oBookKeeper.bestBidRow() + oInfo.Ticks;
                                break;

                            case "Last":
                                oEntry = PRI_oBookKeeper.lastTradeEqv();
                                if ((oEntry == null) || (!oEntry.PRO_bSet))
                                {
                                    return oInfo.ClearPrice();
                                }

                                Row = PRI_oBookKeeper.lastTradeEqv().PRO_iRow + oInfo.Ticks;
                                break;

                            default:
                                return false;
                        }                        
                    }
                    else
                    {
                        return false;
                    }
                }

                // The row fixed in the branch above picks the price; an identical price returns
                // false without touching sPrice.
                dPrice = PRI_oBookKeeper.price(Row);
                if (dPrice == oInfo.dPrice)
                {
                    return false;
                }
                
                oInfo.dPrice = dPrice;
                // sPrice holds the tick-format text of the same value now in dPrice.
                oInfo.sPrice = CalTick.GetInTickFormat(PRI_sToken, dPrice.ToString(FLOAT));
                return true;
            }
            catch (Exception error)
            {
                AppMain.PUB_oCommonFuns.addToLog(error);
                return false;
            }
        }

        /// <summary>
        /// Reverses position for each account of the template
        /// </summary>
        public bool ReversePositionTemplate(string sMethod)
        {
            try
            {
                SortedList oAccounts;
                AccountTemplateData oData;
                string sAccKey;

                if (Def.PRI_oChkOrderConfirm.Checked && (AppMain.pMessage("Reverse the current Position for template: " + PRI_sAccTemplate + " ?", MessageBoxButtons.OKCancel,
                                                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK))
                {
                    return false;
                }

                // The template is looked up by PRI_sAccTemplate in PUB_oAccountTemplates, and an
                // empty template returns false.
                oAccounts = AppMain.PUB_oAccountTemplates[PRI_sAccTemplate] as SortedList;
                if (oAccounts.Count == 0)
                {
                    return false;
                }

                for (int i = 0; i < oAccounts.Count; i++)
                {
                    oData = oAccounts.GetByIndex(i) as AccountTemplateData;
                    sAccKey = oData[AccountTemplatePos.AccountKey];
                    // Accounts with no position, an unreadable quantity or a failed placement are
                    // passed over inside ReversePositionTemplate2, and the loop goes on to the
                    // next account.
                    ReversePositionTemplate2(sAccKey, sMethod);
                }

                // The timer starts if any id is held in PRI_sLastRevPosId, ids kept from earlier
                // reversals included.
                if (PRI_sLastRevPosId.Count > 0)
                {
                    PRI_oTmRevPos.Enabled = true;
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
        /// Reverses one account of a template without asking; the single confirmation belongs to
        /// ReversePositionTemplate.
        /// </summary>
        public void ReversePositionTemplate2(string sAccKey, string sMethod)
        {
            try
            {
                decimal mPositionQty;
                string sPositionQty;
                decimal mShares;
                bool bIsBuy;

                // The position is looked up by the account key followed by the token, and its
                // field 9 is parsed as a decimal; a missing, unparsable or zero value leaves this
                // account untouched.
                sPositionQty = MainFrame.getPositionField(sAccKey + PRI_sToken, 9);
                if (string.IsNullOrEmpty(sPositionQty))
                {
                    return;
                }

                if (!decimal.TryParse(sPositionQty, out mPositionQty))
                {
                    return;
                }

                if (mPositionQty == Decimal.Zero)
                {
                    return;
                }
                
                // The size is twice the whole-number part of the position, on the opposite side.
                // Example: a position of -3 gives a buy of 6, and a position of 5 gives a sell of
                // 10. A position such as 0.4 truncates to 0 and is dropped by the check below.
                mShares = Math.Abs((int)mPositionQty) * 2;
                if (mPositionQty > Decimal.Zero)
                {
                    bIsBuy = false;
                }
                else
                {
                    bIsBuy = true;
                }
                
                if (mShares == Decimal.Zero)
                {
                    return;
                }

                // The template is cleared on the shared order object first, because each of these
                // orders names one account key directly.
                AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                // Order type "M", an empty price and OCO off, with the account key from the
                // template entry; the text argument marks the order as a position reversal from
                // this window.
                AppMain.PUB_oConfirmOrder.initialize("M", PRI_sToken, mShares, Def.GetMaxQty(), Def.GetMarketAfter(),
                                     Def.GetMktOnReject(), string.Empty, sAccKey, Def.PRI_oCbDuration.Text, bIsBuy, false,
                                     Def.GetVenue(PRI_sExchange), Def.GetRoute(), Def.GetTrChecked(bIsBuy), Def.GetTrField(bIsBuy), Def.GetTrTicks(bIsBuy),
                                     GetWindowName() + ", Reverse Position, " + sMethod);

                // PlaceOrder's return value goes into PRI_sLastRevPosId as a key with a null
                // value; the caller checks this collection before it enables PRI_oTmRevPos.
                PRI_sLastRevPosId.Add(AppMain.PUB_oConfirmOrder.PlaceOrder(null), null);
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reverses the position using a Market order
        /// </summary>
        public bool ReversePosition(string sMethod)
        {
            try
            {
                decimal mShares;
                bool bIsBuy;
                string sPriceAPI = string.Empty;

                // While PRI_oTmRevPos is enabled, further reversals from this method are refused
                // without a message.
                if (PRI_oTmRevPos.Enabled)
                {
                    return false;
                }

                if (MainFrame.IsEmpty(PRI_sToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sToken))
                {
                    AppMain.pMessage("Enter a valid Symbol");
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                    return false;
                }
                if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
                {
                    AppMain.pMessage("Exchange not available");
                    Def.PRI_oCbDuration.Select();
                    Def.PRI_oCbDuration.Focus();
                    return false;
                }

                if (PRI_bAccTemplate)
                {
                    return ReversePositionTemplate(sMethod);
                }

                if (PRI_oCbAccounts.SelectedItem == null)
                {
                    AppMain.pMessage("Select an Account");
                    SelectAccount();
                    return false;
                }                
                
                // A zero position gets its own message; a position below one in absolute size
                // passes here and is caught by the size check below with a different message.
                if (PRI_mCurrPosition == Decimal.Zero)
                {
                    AppMain.pMessage("No position to reverse");
                    return false;
                }
                // This uses the same rule as ReversePositionTemplate2, twice the truncated
                // absolute position on the opposite side: for example, a position of 4 gives a
                // sell of 8.
                mShares = Math.Abs((int)PRI_mCurrPosition) * 2;
                if (PRI_mCurrPosition > Decimal.Zero)
                {
                    bIsBuy = false;
                }
                else
                {
                    bIsBuy = true;
                }                
                if (mShares == Decimal.Zero)
                {
                    AppMain.pMessage("Ensure that the Order Size is greater than zero");
                    return false;
                }

                // The prompt comes after all checks, so the user is asked only when an order can
                // be built.
                if (Def.PRI_oChkOrderConfirm.Checked && (AppMain.pMessage("Reverse the current Position?", MessageBoxButtons.OKCancel, 
                                                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK))
                {
                    return false;
                }

                AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                AppMain.PUB_oConfirmOrder.initialize("M", PRI_sToken, mShares, Def.GetMaxQty(), Def.GetMarketAfter(),
                                                     Def.GetMktOnReject(), string.Empty, PRI_sAccKey, Def.PRI_oCbDuration.Text, bIsBuy, false,
                                                     Def.GetVenue(PRI_sExchange), Def.GetRoute(), Def.GetTrChecked(bIsBuy), Def.GetTrField(bIsBuy), Def.GetTrTicks(bIsBuy),
                                                     GetWindowName() + ", Reverse Position, " + sMethod);

                PRI_sLastRevPosId.Add(AppMain.PUB_oConfirmOrder.PlaceOrder(null), null);

                // The timer is enabled once the new order id has been recorded.
                if (PRI_sLastRevPosId.Count > 0)
                {
                    PRI_oTmRevPos.Enabled = true;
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
        /// For combination cells, find the correct subcell
        /// </summary>
        private Xceed.Grid.Cell ConvertCell(Xceed.Grid.CellRow oRow, CustomDataCell oCell, int iX, int iY)
        {
            try
            {
                if (oCell.PUB_oCellList == null)          // not a combination cell
                {
                    return oCell;
                }

                for (int i = 0; i < oCell.PUB_oCellList.Count; i++)
                {
                    if (oCell.PUB_oCellList[i].oRect.Contains(iX, iY))
                    {
                        return oCell.PUB_oCellList[i].oCell;
                    }
                }
                return oCell;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return oCell;
            }
        }

        /// <summary>
        /// Cell mouse down, show context menu
        /// </summary>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                string sFieldName;
                if (oArgs.Button == MouseButtons.Right)
                {                    
                    Xceed.Grid.Cell oCell0 = (Xceed.Grid.Cell)oSender;
                    sFieldName = oCell0.FieldName;
                    if ((sFieldName == "Orders") || (sFieldName == "Stops") || (sFieldName == "If Touched"))
                    {
                        OrderCount oCount;
                        SortedList<string, OBOrderType> oOrders;
                        Xceed.Grid.Cell oCellX = oCell0;
                        Xceed.Grid.CellRow oRow = oCell0.ParentRow;
                        // oCellX keeps the outer cell, so the modify popup is placed at its bottom
                        // edge, while oCell0 becomes the sub-cell that carries the order data.
                        oCell0 = ConvertCell(oRow, oCell0 as CustomDataCell, oArgs.X, oArgs.Y);

                        if (oCell0.Tag != null)
                        {
                            if ((oCount = oCell0.Tag as OrderCount) != null)
                            {
                                if ((oOrders = oCount.oOrders).Count > 0)
                                {
                                    // When ToggleOrderModify reports that it handled the click,
                                    // the context menu is not shown.
                                    if (ToggleOrderModify(oOrders, oCellX.Bounds.Bottom))
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        PRI_oGrid.CurrentRow = oCell0.ParentRow;
                        PRI_oMnuGrid.Show(PRI_oGrid, PRI_oGrid.PointToClient(MousePosition));
                        return;
                    }

                    PRI_oGrid.CurrentRow = oCell0.ParentRow;
                    PRI_oMnuGrid.Show(PRI_oGrid, PRI_oGrid.PointToClient(MousePosition));
                    return;
                }

                Xceed.Grid.Cell oCurrCell = (Xceed.Grid.Cell)oSender;
                sFieldName = ((Xceed.Grid.Cell)oSender).FieldName;
                switch (sFieldName)
                {
                    case "Orders":
                    case "Stops":
                    case "If Touched":
                        {
                            OrderCount oCount;
                            SortedList<string, OBOrderType> oOrders;
                            Xceed.Grid.CellRow oRow = ((Xceed.Grid.Cell)oSender).ParentRow;

                            // A single left click stores the point inside the cell in PRI_oCellXY.
                            if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 1))
                            {
                                PRI_oCellXY = new Point(oArgs.X, oArgs.Y);
                            }
                            Xceed.Grid.Cell oCell = ConvertCell(oRow, oSender as CustomDataCell, oArgs.X, oArgs.Y);
                            oCurrCell = oCell;

                            // Cells without an OrderCount tag or without orders return here, which
                            // also skips the highlight check at the end.
                            if (oCell.Tag == null)
                            {
                                return;
                            }
                            if ((oCount = oCell.Tag as OrderCount) == null)
                            {
                                return;
                            }
                            if ((oOrders = oCount.oOrders).Count == 0)
                            {
                                return;
                            }
                            // On a double-click with confirmation on, the pull dialog lists the
                            // orders. Otherwise each order is handled by type: unconfirmed OCO
                            // entries go through RemoveOCOOrder and regular orders are pulled by
                            // key. Bracket exit keys are first mapped back to their basket, with
                            // different flags for target and stop, and that basket is pulled.
                            if (oArgs.Clicks == 2)
                            {
                                if (Def.PRI_oChkOrderConfirm.Checked)
                                {
                                    ShowPullOrderDialog(oOrders);
                                    // This break leaves the column switch, so the highlight check
                                    // below still runs.
                                    break;
                                }

                                for (int i = 0; i < oOrders.Count; i++)
                                {
                                    string sBasketKey;
                                    string sBasketKeyOrig;
                                    string sBasketKeyTemp;

                                    sBasketKey = oOrders.Keys[i];
                                    switch (oOrders[sBasketKey])
                                    {
                                        case OBOrderType.UnConfirmedOCO:
                                            RemoveOCOOrder(sBasketKey, true);
                                            break;
                                        case OBOrderType.Regular:
                                            PullOrder(sBasketKey);
                                            break;
                                        case OBOrderType.BracketExitStopBuy:
                                        case OBOrderType.BracketExitStopSell:
                                            if (ExtractBasketFromBrExit(sBasketKey, false, out sBasketKeyOrig, out sBasketKeyTemp))
                                            {
                                                PullOrder(sBasketKeyOrig);
                                            }
                                            break;
                                        case OBOrderType.BracketExitTargetBuy:
                                        case OBOrderType.BracketExitTargetSell:
                                            if (ExtractBasketFromBrExit(sBasketKey, true, out sBasketKeyOrig, out sBasketKeyTemp))
                                            {
                                                PullOrder(sBasketKeyOrig);
                                            }
                                            break;
                                    }
                                }
                            }
                            else if (oArgs.Clicks == 1 && IsShiftDown())
                            {
                                ShowPullOrderDialog(oOrders);
                            }
                        }
                        break;

                    case "Price":
                        // Only a double-click on the price column acts, through DoPositionLTP.
                        if (oArgs.Clicks == 2)
                        {
                            DoPositionLTP();
                        }
                        break;

                    case "S":
                        // Both stop columns pass the mouse button, the row's Price cell text and
                        // the row Tag; "S" asks for STP and "SL" for SLMT.
                        ShowStopOrder(oArgs.Button, "STP", ((Xceed.Grid.Cell)oSender).ParentRow.Cells["Price"].Value as string, ((Xceed.Grid.GridElement)(((Xceed.Grid.Cell)oSender).ParentRow)).Tag as string);
                        break;

                    case "SL":
                        ShowStopOrder(oArgs.Button, "SLMT", ((Xceed.Grid.Cell)oSender).ParentRow.Cells["Price"].Value as string, ((Xceed.Grid.GridElement)(((Xceed.Grid.Cell)oSender).ParentRow)).Tag as string);
                        break;

                    case "T":
                        // The touch column acts on a single click only.
                        if (oArgs.Clicks != 1)
                        {
                            break;
                        }
                        ShowTouchOrder(oArgs.Button, ((Xceed.Grid.GridElement)(((Xceed.Grid.Cell)oSender).ParentRow)).Tag as string);
                        break;

                    case "Ask Volume":
                        // Ask Volume passes false and Bid Volume true as the buy flag, with the
                        // row Tag and the venue of the current exchange.
                        ShowPlaceOrder(oArgs.Button, ((Xceed.Grid.GridElement)(((Xceed.Grid.Cell)oSender).ParentRow)).Tag as string, false, Def.GetVenue(PRI_sExchange));
                        break;

                    case "Bid Volume":
                        ShowPlaceOrder(oArgs.Button, ((Xceed.Grid.GridElement)(((Xceed.Grid.Cell)oSender).ParentRow)).Tag as string, true, Def.GetVenue(PRI_sExchange));
                        break;
                }

                // oCurrCell is the sub-cell for the order columns and the clicked cell otherwise;
                // its column Tag must be an MP for any highlight.
                if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 2) && (oCurrCell.ParentColumn.Index >= GDHMP))
                {
                    MP oMPInfo = ((Xceed.Grid.GridElement)(oCurrCell.ParentColumn)).Tag as MP;
                    if (oMPInfo != null)
                    {
                        HighlightMPCell(oMPInfo);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void HideTradeBar_ForNewVersion()
        {
            try
            {
                PRI_oTbnHide.Visible = false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Reads the static Control.ModifierKeys, which gives the keyboard state at the time of the
        /// call, not at the event that led to it.
        /// </summary>
        public static bool IsControlDown()
        {
            try
            {
                return (ModifierKeys & Keys.Control) != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads Shift the same way as IsControlDown; oCell_MouseDown uses it to make a single
        /// click on an order cell open the pull dialog.
        /// </summary>
        public static bool IsShiftDown()
        {
            try
            {
                return (ModifierKeys & Keys.Shift) != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Acts only when the key taken from the combo text differs from PRI_sAccKey, so choosing
        /// the same account again does nothing.
        /// </summary>
        private void doPopulateOnAccChange()
        {
            try
            {
                string sAccKeyNew;

                // An empty selection gives a null key; otherwise PRI_oComboAcc turns the display
                // text into the account key.
                sAccKeyNew = MainFrame.IsEmpty(PRI_oCbAccounts.SelectedItem as string) ? null : PRI_oComboAcc.GetKey(PRI_oCbAccounts.SelectedItem as string);

                if (sAccKeyNew == PRI_sAccKey)
                {
                    return;
                }

                PRI_sAccKey = sAccKeyNew;
                
                // Market-by-order watches and reversal state belong to the old account, so they
                // are dropped before anything for the new one is loaded.
                ClearMBOWatches(true);
                ResetRevPos();
                // With no account, the account id, the on-screen account data and the exchange key
                // are cleared, and exchange settings are filled with nulls.
                if (MainFrame.IsEmpty(PRI_sAccKey))
                {
                    PRI_sAccId = null;
                    ClearAccountData();     //clears all acc related data on screen
                    PRI_sExchKey = null;
                    Def.PopulateExchangeLevel(null, null, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, false, Decimal.Zero, false);
                    return;
                }

                PRI_sAccId = AppMain.GetAccountId(PRI_sAccKey);
                SetAccountCurrency();
                SetBalDisplay(false);

                // Without a symbol, account currency and balance are set, but exchange settings,
                // P&L and orders are left as they are.
                if (MainFrame.IsEmpty(PRI_sSymbol))
                {
                    return;
                }

                // Exchange settings are filled only when SetExchKey accepts the current exchange.
                if (SetExchKey(PRI_sExchange))
                {
                    Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, false);
                }

                // P&L and the top panel are refreshed only once the position store reports it has
                // finished loading.
                if (AppMain.PUB_oPositionStore.PUB_bPosCompleted)
                {
                    doUpdatePNL();
                    UpdateTopPart(true);
                }

                // Orders are synced for the new account only when PRI_bFilled is set.
                if (PRI_bFilled)
                {
                    PopulateOrders();   //sync orders on acc change
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Looks up the order by basket id only to read its buy or sell side, then calls the
        /// four-argument GetMBO; an unknown basket does nothing.
        /// </summary>
        void GetMBO(string sPrice, string sBasketId, string sExchOrderId)
        {
            try
            {
                OrderRecord oOrder;
                if (AppMain.PUB_oOrderStore.Contains(sBasketId, out oOrder))
                {
                    GetMBO(sPrice, sBasketId, sExchOrderId, oOrder.Get((int)OrderDataPositions.ORDER_BUY_SELL));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Takes the price from field iPricePos of the stored order and the exchange order id from
        /// GetExchOrderId; orders on the "simulator" route are skipped.
        /// </summary>
        void GetMBO(string sKey, int iPricePos)
        {
            try
            {
                OrderRecord oOrder;
                if (AppMain.PUB_oOrderStore.Contains(sKey, out oOrder))
                {
                    if (oOrder.Get((int)OrderDataPositions.ROUTE) == "simulator")
                    {
                        return;
                    }
                    GetMBO(oOrder.Get(iPricePos), sKey, GetExchOrderId(oOrder), oOrder.Get((int)OrderDataPositions.ORDER_BUY_SELL));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Same as the key-based overload, for a caller that already holds the record.
        /// </summary>
        void GetMBO(string sKey, OrderRecord oOrder, int iPricePos)
        {
            try
            {
                if (oOrder.Get((int)OrderDataPositions.ROUTE) == "simulator")
                {
                    return;
                }
                GetMBO(oOrder.Get(iPricePos), sKey, GetExchOrderId(oOrder), oOrder.Get((int)OrderDataPositions.ORDER_BUY_SELL));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
        /// <summary>
        /// Tracks working orders by price. PRI_oOrderPrices maps basket id to price, and each
        /// MBOPrice in PRI_oMBOPrices maps the exchange order ids at one price to basket ids. Only
        /// the first order at a new price opens subscriptions; later orders at that price are only
        /// added to its map.
        /// </summary>
        void GetMBO(string sPriceAPI, string sBasketId, string sExchOrderId, string sSide)
        {
            try
            {
                WatchInfo oWatch;
                MBOPrice oMBOPrice;

                if (!PRI_bMBOAvailable)
                {
                    return;
                }

                // An empty price or exchange order id returns before any state changes.
                if (sPriceAPI.Length == 0)
                {
                    return;
                }
                if (sExchOrderId.Length == 0)
                {
                    return;
                }
                // The basket's price is recorded before the lookup, so it is kept even when the
                // price already has an MBOPrice.
                PRI_oOrderPrices[sBasketId] = sPriceAPI;

                if ((oMBOPrice = GetMBOPrice(sPriceAPI)) != null)
                {
                    // An exchange order id already present at this price keeps the basket id it
                    // was first mapped to.
                    if (!oMBOPrice.oExchOrderIds.ContainsKey(sExchOrderId))
                    {
                        oMBOPrice.oExchOrderIds[sExchOrderId] = sBasketId;
                        OmneConnDetails.LogIfEnabled(sPriceAPI + " MBO known price, new order: " + sBasketId);
                    }
                    return;
                }

                oMBOPrice = new MBOPrice();
                OmneConnDetails.LogIfEnabled(sPriceAPI + " MBO new price, new order: " + sBasketId);
                oMBOPrice.sPriceAPI = sPriceAPI;
                oMBOPrice.dPriceAPI = Convert.ToDouble(sPriceAPI);
                oMBOPrice.oExchOrderIds[sExchOrderId] = sBasketId;
                oMBOPrice.oRqTime = DateTime.Now;
                // Any side other than "B" is stored as "S".
                if (sSide == "B")
                {
                    oMBOPrice.sSide = "B";
                }
                else
                {
                    oMBOPrice.sSide = "S";
                }
                // The first watch is keyed by symbol, exchange and price, with Field.TS_TR_ID as
                // its extra field id and ClientRequests.GET_MBO. The second uses the same keys
                // plus a null exchange order id. Both report to PRI_oMBOHandler with the price as
                // tag and are stored on the MBOPrice.
                AppMain.PUB_oOmneConn.SubscribeToBrdU(new int[] { (int)Field.TS_SYMBOL, (int)Field.TS_EXCH, 54405},
                                                     new string[] { PRI_sSymbol, PRI_sExchange, sPriceAPI },
                                                     (int)Field.TS_TR_ID, PRI_oMBOHandler, ClientRequests.GET_MBO, sPriceAPI, out oWatch);
                oMBOPrice.oWatch1 = oWatch;

                AppMain.PUB_oOmneConn.SubscribeToBrdU(new int[] { (int)Field.TS_SYMBOL, (int)Field.TS_EXCH, 54906, (int)Field.TS_TR_ID },
                                                      new string[] { PRI_sSymbol, PRI_sExchange, sPriceAPI, null },
                                                      PRI_oMBOHandler, sPriceAPI, out oWatch);
                oMBOPrice.oWatch2 = oWatch;
                // The MBOPrice is added only after both subscriptions are made, so GetMBOPrice
                // finds it for the next order at this price.
                PRI_oMBOPrices.Add(oMBOPrice);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Requires a selected account that exists in the account store. Sends two requests keyed
        /// by the login's FCM id and the account's IB and account id, then subscribes to updates of
        /// target and stop released quantities for the same keys.
        /// </summary>
        void GetBrackets()
        {
            try
            {
                OmneRequestInfo oInfo;
                OmneRequestParams oParam;
                string sBK = null;

                if (string.IsNullOrEmpty(PRI_sAccKey))
                {
                    return;
                }
                // Targets and stops are cleared before the account lookup, so an unknown account
                // leaves both empty.
                PRI_oTargets.Clear();
                PRI_oStops.Clear();

                AccountRecord oAccount;
                string sOrigSender;
                WatchInfo oInfoWatch;

                if (!AppMain.PUB_oAccountStore.Contains(PRI_sAccKey, out oAccount))
                {
                    return;
                }
                
                //show_brackets
                oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = ClientRequests.GET_BRACKET;                
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)Field.USER_MSG;
                oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)Field.ALIAS;                
                sBK = oAccount.Get(AccountField.AccountIb);
                oParam.PUB_sValue = sBK;                
                oInfo.PUB_oRequestParams.Add(oParam);
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = (int)Field.ACCT_NO;
                sOrigSender = oAccount.Get(AccountField.AccountId);
                oParam.PUB_sValue = sOrigSender;
                oInfo.PUB_oRequestParams.Add(oParam);
                // The first send is GET_BRACKET, with this form as the callback and PRI_oRq1 as
                // its handle.
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out PRI_oRq1);

                //show_bracket_stops
                oInfo.PUB_sRequestName = ClientRequests.GET_BRKT_STP;
                // The same request object is sent again with only its name changed to
                // GET_BRKT_STP, so both requests carry identical parameters; the rename has to
                // follow the first send.
                AppMain.PUB_oOmneConn.putINTRequest(oInfo, this, null, out PRI_oRq2);
                
                // Both watches use the same three key values plus one field left null,
                // Field.ORIG_SENDER for the first and Field.ORIG_SENDER_FCM_ID for the second;
                // both report to PRI_oBrHandler and are kept in PRI_oIntWatches.
                AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { (int)Field.USER_MSG, (int)Field.ALIAS, (int)Field.ACCT_NO, (int)Field.ORIG_SENDER },
                                                                                new string[] { AppMain.PUB_oLoginDetails.sFCMID, sBK, sOrigSender, null },
                                                                                PRI_oBrHandler, null, out oInfoWatch);
                PRI_oIntWatches.Add(oInfoWatch);
                AppMain.PUB_oOmneConn.SubscribeToInt(new int[] { (int)Field.USER_MSG, (int)Field.ALIAS, (int)Field.ACCT_NO, (int)Field.ORIG_SENDER_FCM_ID },
                                                                                new string[] { AppMain.PUB_oLoginDetails.sFCMID, sBK, sOrigSender, null },
                                                                                 PRI_oBrHandler, null, out oInfoWatch);
                PRI_oIntWatches.Add(oInfoWatch);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Refreshes exchange settings only when an exchange key is set and equals sExchKey, so
        /// notices for other exchanges are ignored; unlike the account-change path, it passes true
        /// as the last argument.
        /// </summary>
        void UpdateExchange (string sExchKey)
        {
            try
            {
                if (MainFrame.IsEmpty(PRI_sExchKey))
                {
                    return;
                }
                if (PRI_sExchKey != sExchKey)
                {
                    return;
                }

                Def.PopulateExchangeLevel(PRI_sExchKey, PRI_sExchange, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, PRI_bSvUseMaxShow, PRI_mSvUseMaxShow, true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
