/*
 * Checks order sizes and opens order-entry windows for a chart form. It also reverses positions,
 * pulls working orders, positions the crosshair panels and header bars, and refreshes the
 * underlying row. Buy and sell clicks from buttons or the chart's context menu carry a
 * ChartOrderType in their Tag. The touch, limit and stop paths each look up the token's market
 * record and build an EZPlaceOrder from the current account, quantity and Def settings. Each then
 * resets the quantity box to its default and defers showing the window through BeginInvoke to
 * ShowPO. Most methods catch and log exceptions, so a failure is recorded and the form keeps
 * running.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO.IsolatedStorage;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    using com.prideren.omne;
    using com.prideren.omne.ose;


    using Xceed.Grid;

    using AxSTOCKCHARTXLib;
    using System.Collections.Generic;


    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        #region Workspace Validation

            #region ValidateBracket

            /// <summary>
            /// ValidateBracket
            /// </summary>
            /// <returns>int</returns>
            private int ValidateBracket()
            {
                // Sums the target and stop quantities across every entry of the bracket template
                // named in the bracket combo box, then refuses the order quantity if it exceeds
                // the chosen total. Returns 1 to allow the order and 0 to block it. An unknown
                // template name also returns 0. So does any failure while reading the template,
                // such as non-numeric quantity text or a template stored as something other than a
                // SortedList, which the catch logs.
                try
                {
                    int iTargetQty = 0;
                    int iStopQty = 0;
                    string sQty;

                    // The template must exist under the exact combo text; otherwise validation
                    // fails without any message to the user.
                    if (!AppMain.PUB_oBracketTemplates.ContainsKey(PRI_oCbBracket.Text))
                        return 0;

                    // Entries are read by index, so the SortedList's key order decides which entry
                    // counts as the first one.
                    SortedList oColl = AppMain.PUB_oBracketTemplates[PRI_oCbBracket.Text] as SortedList;
                    // Holds the type of the first entry, which decides below how the two totals
                    // are combined.
                    string sKeepType = string.Empty;

                    // Each entry adds its target and stop quantities to the running totals.
                    for (int i = 0; i < oColl.Count; i++)
                    {
                        BracketData oTemplateBracket = oColl.GetByIndex(i) as BracketData;

                        sQty = oTemplateBracket[BracketPos.TargetQty];
                        if (i == 0)
                            sKeepType = oTemplateBracket[BracketPos.Type];

                        // Blank quantities, as judged by MainFrame.IsOriginallyEmpty, are skipped,
                        // so Convert.ToInt32 never sees them. Text that is not an integer makes
                        // Convert.ToInt32 throw, and that ends in the catch.
                        if (!MainFrame.IsOriginallyEmpty(sQty))
                            iTargetQty += Convert.ToInt32(sQty);


                        sQty = oTemplateBracket[BracketPos.StopQty];

                        if (!MainFrame.IsOriginallyEmpty(sQty))
                            iStopQty += Convert.ToInt32(sQty);
                    }

                    //keep the stop total for stop only, the target total for target only, else the smaller one
                    if (sKeepType != "stop only")
                    {
                        // Example: two entries with target quantities 2 and 3 and stop quantities
                        // 5 and 5 give iTargetQty 5 and iStopQty 10. A first type of "target
                        // only", or any type other than the two named ones, makes the limit 5.
                        // "stop only" keeps 10.
                        if (sKeepType == "target only")
                            iStopQty = iTargetQty;
                        else if (iTargetQty < iStopQty)
                            iStopQty = iTargetQty;
                    }


                    // Compares the quantity box value with the limit. With a limit of 5, a
                    // quantity of 6 is refused and focus moves back to the box, while 5 passes. If
                    // every quantity in the template is blank, the limit is 0 and any positive
                    // quantity is refused.
                    if (PRI_oNuQty.Value > iStopQty)
                    {
                        AppMain.pMessage("Quantity exceeds the bracket total of " + iStopQty);
                        PRI_oNuQty.Focus();
                        return 0;
                    }

                    // Reaching here means the quantity is within the bracket total.
                    return 1;
                }
                catch (Exception eError)
                {
                    // A failure while reading the template is logged and blocks the order.
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                    return 0;
                }
            }

            #endregion ValidateBracket

        #endregion Workspace Validation

        #region Order Entry Events and Procedures

            #region BnBuyTradeClick

            /// <summary>
            /// BnBuyTradeClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void BnBuyTradeClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The clicked control's Tag must hold a ChartOrderType; the true flag marks
                    // the buy side, and the two strings label the side and the source. Any
                    // exception, including a sender that is not a Control (the as-cast then gives
                    // null), is dropped here without logging.
                    HandleOrders((ChartOrderType)(oSender as System.Windows.Forms.Control).Tag, true, "Buy ", "Button");

                }
                catch
                {
                   
                }
            }

            #endregion BnBuyTradeClick

            #region BnSellTradeClick

            /// <summary>
            /// BnSellTradeClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void BnSellTradeClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // Mirrors the buy button with the side flag false and a sell label.
                    HandleOrders((ChartOrderType)(oSender as System.Windows.Forms.Control).Tag, false, "Sell ", "Button");

                }
                catch
                {

                }
            }

            #endregion BnSellTradeClick

            #region MnuBuyTradeClick

            /// <summary>
            /// MnuBuyTradeClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void MnuBuyTradeClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The menu version also passes the price stored from the last right-click,
                    // turning null into an empty string so the callee always receives a non-null
                    // price. The sender is cast to ToolStripItem because menu items are not
                    // Controls.
                    HandleOrders((ChartOrderType)(oSender as System.Windows.Forms.ToolStripItem).Tag, true, "Buy ", "Menu", PRI_sRightClickPrice == null ? string.Empty : PRI_sRightClickPrice);

                }
                catch
                {

                }
            }

            #endregion MnuBuyTradeClick

            #region MnuSellTradeClick

            /// <summary>
            /// MnuSellTradeClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void MnuSellTradeClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // Mirrors the buy menu item with the side flag false, using the same stored
                    // right-click price.
                    HandleOrders((ChartOrderType)(oSender as System.Windows.Forms.ToolStripItem).Tag, false, "Sell ", "Menu", PRI_sRightClickPrice == null ? string.Empty : PRI_sRightClickPrice);

                }
                catch
                {

                }
            }

            #endregion MnuSellTradeClick

            #region ShowTouchOrder

            /// <summary>
            /// Show Touch Order
            /// </summary>
            /// <param name="sPrice">string</param>
            /// <param name="bIsBuy">bool</param>
            /// <param name="sMethod">string</param>
            private void ShowTouchOrder(string sPrice, bool bIsBuy, string sMethod)
            {
                // Builds a limit-if-touched or market-if-touched order at the given price. The
                // checks run in a fixed order and stop at the first failure with a message: the
                // symbol is known to the market store, an account is selected, a price is
                // supplied, the duration text is present, the quantity is nonzero, and finally the
                // bracket limit is met when brackets are on.
                try
                {
                    if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
                    {
                        AppMain.pMessage("Enter a valid Symbol");
                        return;
                    }
                    // No order is built without an account; after the message the user is sent to
                    // SelectAccount.
                    if (PRI_oCbAccounts.SelectedItem == null)
                    {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return;
                    }
                    if (MainFrame.IsEmpty(sPrice))
                    {
                        AppMain.pMessage("Price is not set");
                        return;
                    }
                    // An empty duration combo is reported as the exchange being unavailable, and
                    // the combo is selected and focused so the user can fill it in.
                    if (MainFrame.IsEmpty(Def.PRI_oCbDuration.Text))
                    {
                        AppMain.pMessage("Exchange not available");
                        Def.PRI_oCbDuration.Select();
                        Def.PRI_oCbDuration.Focus();
                        return;
                    }

                    // The quantity is read here, before ResetToDefault further down can overwrite
                    // the box, so the order keeps the size the user had entered.
                    decimal mQty = PRI_oNuQty.Value;


                    // ToggleQty runs only on this zero-quantity path.
                    if (mQty == decimal.Zero)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        ToggleQty();
                        return;
                    }
                    // The bracket limit applies only while PRI_bBracket is set. ValidateBracket
                    // shows its own message, so none is added here.
                    if (PRI_bBracket && ValidateBracket() == 0)
                       return;

                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sRealToken, out oMktData))
                        return;



                    // Pegged pricing is turned away for touch orders. Because this check comes
                    // after the quantity and bracket checks, their messages take precedence.
                    if (Def.PRI_oChkPeg.Checked)
                    {
                        AppMain.pMessage("Pegged if Touched orders not supported");
                        return;
                    }

                    string sType;

                    // The limit-touch radio button picks "LIT"; any other state, including neither
                    // radio button checked, gives "MIT".
                    if (Def.PRI_oRdTouchLimit.Checked == true)
                        sType = "LIT";
                    else
                        sType = "MIT";


                    // The window opens at the mouse position, closes after use and takes a
                    // manually set price.
                    EZPlaceOrder oPlaceOrder = new EZPlaceOrder();
                    oPlaceOrder.Owner = this;
                    oPlaceOrder.Location = MousePosition;
                    oPlaceOrder.CloseAfter = true;
                    oPlaceOrder.ManualPrice = true;

                    // The suggested size is copied from the box before ResetToDefault changes it.
                    oPlaceOrder.SuggestedSize = PRI_oNuQty.Value;

                    // Puts the quantity box back to its default straight away, so the next click
                    // starts from the default whatever this window later does.
                    ResetToDefault();

                    // sPrice fills both price slots, whereas the limit path passes null for the
                    // second. The venue comes from the real exchange, and the source label
                    // appended to the window name records which control started the order.
                    oPlaceOrder.Initialize(PRI_sAccKey, sType, PRI_sRealToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(),
                                            Def.GetMktOnReject(), sPrice, sPrice, Def.PRI_oCbDuration.Text, Def.GetRoute(), bIsBuy,
                                            PRI_bOCO, Def.GetTrChecked(bIsBuy), Def.GetTrFieldAPI(bIsBuy), Def.GetTrTicks(bIsBuy).ToString(), null,
                                            null, null, null, Def.GetVenue(PRI_sRealExchange), GetWindowName() + ", " + sMethod, TopMost);
                    // Restricts the window to the current account key and the account text shown
                    // in the combo.
                    oPlaceOrder.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);
                    // Called with the same touch price after Initialize has run.
                    oPlaceOrder.SetIfTouchedSymbol(sPrice);

                    // Bracket and OCO settings are applied only after Initialize. The OCO handler
                    // is subscribed on this new window instance, so each window built here carries
                    // its own single subscription.
                    if (PRI_bBracket)
                        oPlaceOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);

                    if (PRI_bOCO)
                        oPlaceOrder.OnOCOConfirm += new OCOHandler(OnOCOConfirm);

                    // The user tag is attached only while its check box is ticked, using the
                    // combo's current text.
                    if (Def.PRI_oChkUserTag.Checked)
                        oPlaceOrder.SetUserTag(Def.PRI_oCbUserTag.Text);

                    // BeginInvoke queues ShowPO on this form's message loop, so the window appears
                    // after the current click or menu event has finished rather than inside it.
                    BeginInvoke(new Action<EZPlaceOrder>(ShowPO), oPlaceOrder);

                }
                catch (Exception eError)
                {
                    // Any failure while validating or building the window is logged, and no window
                    // is shown.
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion ShowTouchOrder

            #region ShowPlaceOrder

            /// <summary>
            /// Show Place Order
            /// </summary>
            /// <param name="sPrice">string</param>
            /// <param name="mQty">decimal</param>
            /// <param name="IsBuy">bool</param>
            /// <param name="sVenue">string</param>
            private void ShowPlaceOrder(string sPrice, decimal mQty, bool IsBuy, string sVenue)
            {
                // Builds a limit-style order at the given price and quantity for the caller's
                // venue. Unlike the touch path, it runs no symbol, account or quantity checks; the
                // only guard is that the token is present in the market store.
                try
                {
                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sRealToken, out oMktData))
                        return;

                    EZPlaceOrder oPlaceOrder = new EZPlaceOrder();
                    oPlaceOrder.Owner = this;
                    oPlaceOrder.Location = MousePosition;
                    oPlaceOrder.CloseAfter = true;
                    oPlaceOrder.ManualPrice = true;

                    //show the current qty as suggested size 
                    oPlaceOrder.SuggestedSize = PRI_oNuQty.Value;

                    ResetToDefault();

                    string sType;

                    // Def.GetOrderType("L") supplies the order type. A null result returns here,
                    // after the quantity box has already been reset and a window object created
                    // that is never shown.
                    if ((sType = Def.GetOrderType("L")) == null)
                        return;

                    // Only the first price slot is filled (the second is null), and the venue is
                    // the one passed in rather than one derived from the exchange.
                    oPlaceOrder.Initialize(PRI_sAccKey, sType, PRI_sRealToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(),
                                            Def.GetMktOnReject(), sPrice, null, Def.PRI_oCbDuration.Text, Def.GetRoute(), IsBuy,
                                            PRI_bOCO, Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null,
                                            null, null, null, sVenue, GetWindowName(), TopMost);
                    oPlaceOrder.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);
                    // Both ShowPlaceOrder overloads call SetupForUnpatendedOB; the touch and stop
                    // paths do not.
                    oPlaceOrder.SetupForUnpatendedOB();
                    if (PRI_bBracket)
                        oPlaceOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);

                    if (PRI_bOCO)
                        oPlaceOrder.OnOCOConfirm += new OCOHandler(OnOCOConfirm);

                    if (Def.PRI_oChkUserTag.Checked)
                        oPlaceOrder.SetUserTag(Def.PRI_oCbUserTag.Text);

                    BeginInvoke(new Action<EZPlaceOrder>(ShowPO), oPlaceOrder);

                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            /// <summary>
            /// Same as the overload above, except that the caller names the order type, so there is
            /// no GetOrderType lookup and no early return for a null type.
            /// </summary>
            private void ShowPlaceOrder(string sOrderType, string sPrice, decimal mQty, bool IsBuy, string sVenue)
            {
                try
                {
                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sRealToken, out oMktData))
                        return;

                    EZPlaceOrder oPlaceOrder = new EZPlaceOrder();
                    oPlaceOrder.Owner = this;
                    oPlaceOrder.Location = MousePosition;
                    oPlaceOrder.CloseAfter = true;
                    oPlaceOrder.ManualPrice = true;

                    //show the current qty as suggested size 
                    oPlaceOrder.SuggestedSize = PRI_oNuQty.Value;

                    // The suggested size was captured just above, so resetting the box here does
                    // not change what the window shows.
                    ResetToDefault();

                    oPlaceOrder.Initialize(PRI_sAccKey, sOrderType, PRI_sRealToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(),
                                            Def.GetMktOnReject(), sPrice, null, Def.PRI_oCbDuration.Text, Def.GetRoute(), IsBuy,
                                            PRI_bOCO, Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null,
                                            null, null, null, sVenue, GetWindowName(), TopMost);
                    oPlaceOrder.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);
                    oPlaceOrder.SetupForUnpatendedOB();
                    if (PRI_bBracket)
                        oPlaceOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);

                    if (PRI_bOCO)
                        oPlaceOrder.OnOCOConfirm += new OCOHandler(OnOCOConfirm);

                    if (Def.PRI_oChkUserTag.Checked)
                        oPlaceOrder.SetUserTag(Def.PRI_oCbUserTag.Text);

                    BeginInvoke(new Action<EZPlaceOrder>(ShowPO), oPlaceOrder);

                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            /// <summary>
            /// Sets the quantity box back to the default size kept in the default button's Tag and
            /// logs the change with the "Default" source. Nothing happens while the box is
            /// disabled, so a locked quantity is kept. The Tag must hold a boxed decimal; any other
            /// type makes the cast throw, and that is logged.
            /// </summary>
            private void ResetToDefault()
            {
                try
                {
                    if (PRI_oNuQty.Enabled)
                    {
                        PRI_oNuQty.Value = (decimal)PRI_oBnDefault.Tag;
                        LogQtyChange("Default");
                    }
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }


            #endregion ShowPlaceOrder

            #region ShowStopOrder

            /// <summary>
            /// Show Stop Order
            /// </summary>
            /// <param name="sPrice">string</param>
            /// <param name="sPriceType">string</param>
            /// <param name="mQty">decimal</param>
            /// <param name="IsBuy">bool</param>
            /// <param name="sDur">string</param>
            private void ShowStopOrder(string sPrice, string sPriceType, decimal mQty, bool IsBuy, string sDur)
            {
                // Builds a stop-style order. The caller supplies the order type in sPriceType and
                // the duration in sDur, in place of the duration combo text the other paths use.
                // As in the touch path, the price fills both price slots and the venue is derived
                // from the real exchange.
                try
                {
                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sRealToken, out oMktData))
                        return;

                    EZPlaceOrder oPlaceOrder = new EZPlaceOrder();
                    oPlaceOrder.Owner = this;
                    oPlaceOrder.Location = MousePosition;
                    oPlaceOrder.CloseAfter = true;
                    oPlaceOrder.ManualPrice = true;

                    // As in the other builders, the suggested size is captured before the reset
                    // below.
                    oPlaceOrder.SuggestedSize = PRI_oNuQty.Value;

                    ResetToDefault();

                    oPlaceOrder.Initialize(PRI_sAccKey, sPriceType, PRI_sRealToken, mQty, Def.GetMaxQty(), Def.GetMarketAfter(),
                                            Def.GetMktOnReject(), sPrice, sPrice, sDur, Def.GetRoute(), IsBuy,
                                            PRI_bOCO, Def.GetTrChecked(IsBuy), Def.GetTrFieldAPI(IsBuy), Def.GetTrTicks(IsBuy).ToString(), null,
                                            null, null, null, Def.GetVenue(PRI_sRealExchange), GetWindowName(), TopMost);
                    oPlaceOrder.SetOneAccountOnly(PRI_sAccKey, PRI_oCbAccounts.SelectedItem as string, true);

                    if (PRI_bBracket)
                        oPlaceOrder.SetBracket(PRI_oCbBracket.Text, Def.PRI_oRdBracketDynamic.Checked);

                    if (PRI_bOCO)
                        oPlaceOrder.OnOCOConfirm += new OCOHandler(OnOCOConfirm);

                    if (Def.PRI_oChkUserTag.Checked)
                        oPlaceOrder.SetUserTag(Def.PRI_oCbUserTag.Text);

                    BeginInvoke(new Action<EZPlaceOrder>(ShowPO), oPlaceOrder);

                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }


            /// <summary>
            /// Show the Place Order window
            /// </summary>
            /// <param name="oPlaceOrder">EZPlaceOrder</param>
            private void ShowPO(EZPlaceOrder oPlaceOrder)
            {
                // Runs through BeginInvoke from each builder above. Show opens the window without
                // blocking, and Select and Focus then move input to it.
                try
                {
                    oPlaceOrder.Show();
                    oPlaceOrder.Select();
                    oPlaceOrder.Focus();
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }


            #endregion ShowStopOrder

        #endregion Order Entry Events and Procedures

        #region Misc Events and procedures

            #region CbDurationCommitted

            /// <summary>
            /// CbDurationCommitted
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void CbDurationCommitted(object oSender, EventArgs oArgs)
            {
                // Def re-evaluates the max show quantity field each time a duration is committed.
                try
                {
                    Def.EnDisMaxShowQty();
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion CbDurationCommitted

            #region SetNmDecimals

            /// <summary>
            /// SetNmDecimals
            /// </summary>
            /// <param name="sToken">string</param>
            private void SetNmDecimals(string sToken)
            {
                // Sets the precision and step of the quantity box and the max show box, plus the
                // default number pad, from the token's market record.
                try
                {
                    // With no token, both boxes use whole numbers in steps of 1 and the pad uses
                    // 1.
                    if (MainFrame.IsEmpty(sToken))
                    {
                        PRI_oNuQty.SetDecimals(0, 1);
                        Def.PRI_oNmMaxShowQty.SetDecimals(0, 1);
                        SetDefaultNumPad(1);
                        return;
                    }

                    MarketRecord oMktData;

                    // An unknown token changes only the number pad and leaves both boxes' settings
                    // as they were.
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    {
                        SetDefaultNumPad(1);
                        return;
                    }

                    // Equities with a volume increment of 1 step by 100 instead. Example: an
                    // equity record with VolPrecision 0 and VolIncrement 1 gets 0 decimals and 100
                    // on both boxes and a pad of 100. A non-equity with VolIncrement 5 keeps 5 and
                    // gets a pad of 1.
                    if (oMktData.VolIncrement == 1 && oMktData.Get(MarketDataPositions.INSTRUMENT_TYPE) == "Equity")
                    {
                        PRI_oNuQty.SetDecimals(oMktData.VolPrecision, 100);
                        Def.PRI_oNmMaxShowQty.SetDecimals(oMktData.VolPrecision, 100);
                        SetDefaultNumPad(100);
                    }
                    else
                    {
                        SetDefaultNumPad(1);
                        PRI_oNuQty.SetDecimals(oMktData.VolPrecision, oMktData.VolIncrement);
                        Def.PRI_oNmMaxShowQty.SetDecimals(oMktData.VolPrecision, oMktData.VolIncrement);
                    }


                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion SetNmDecimals

            #region ReversePosition

            private bool ReversePosition(string sMethod)
            {
                // Sends one market order for twice the current position on the opposite side, so a
                // long of 3 becomes a short of 3. Returns false when any check stops it and true
                // once the order is handed over. The symbol, account and duration checks match
                // those of the order paths.
                try
                {
                    decimal mPosition;
                    bool IsBuy;

                    // While PRI_oTmRevPos is enabled, another reversal is refused without a
                    // message. The timer is switched on just after each order is sent, so repeated
                    // clicks in that window send nothing.
                    if (PRI_oTmRevPos.Enabled)
                        return false;

                    if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
                    {
                        AppMain.pMessage("Enter a valid Symbol");
                        return false;
                    }
                    if (PRI_oCbAccounts.SelectedItem == null)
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

                    // A flat position has nothing to reverse.
                    if (PRI_dCurrPosition == 0)
                    {
                        AppMain.pMessage("No position to reverse");
                        return false;
                    }

                    // Example: a PRI_dCurrPosition of -4 gives 8 and a buy, and 4 gives 8 and a
                    // sell. The position is cast to int before Abs, so any fractional part is
                    // dropped: 2.5 gives 4.
                    mPosition = Math.Abs((int)PRI_dCurrPosition) * 2;

                    if (PRI_dCurrPosition > 0)
                        IsBuy = false;
                    else
                        IsBuy = true;

                    // Catches a position whose magnitude is below one, which the int cast turns
                    // into 0 even though the flat check above passed; for example, 0.5 gives 0.
                    if (mPosition == decimal.Zero)
                    {
                        AppMain.pMessage("Ensure that the Order Size is greater than zero");
                        return false;
                    }


                    // With order confirmation on, the user must press OK; any other answer returns
                    // false without sending.
                    if (Def.PRI_oChkOrderConfirm.Checked)
                    {
                        if (AppMain.pMessage("Reverse the current Position?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                            return false;
                    }

                    // The account template on the application-wide PUB_oConfirmOrder is set to
                    // null first. initialize then receives "M", the doubled quantity, the account,
                    // duration, side, venue, route, the Def Tr settings for that side, and a
                    // source label ending in the calling method.
                    AppMain.PUB_oConfirmOrder.SetAccountTemplate(null);
                    AppMain.PUB_oConfirmOrder.initialize("M", PRI_sRealToken, mPosition, Def.GetMaxQty(), decimal.MinusOne, false, string.Empty,
                                                PRI_sAccKey, Def.PRI_oCbDuration.Text, IsBuy, false, Def.GetVenue(PRI_sRealExchange),
                                                Def.GetRoute(), Def.GetTrChecked(IsBuy), Def.GetTrField(IsBuy), Def.GetTrTicks(IsBuy), GetWindowName() + ", Reverse Position, " + sMethod);

                    // The order goes out here, and the reversal timer is switched on right after
                    // it.
                    AppMain.PUB_oConfirmOrder.PlaceOrder(null);
                    PRI_oTmRevPos.Enabled = true;

                    return true;
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                    return true;
                }
            }

            #endregion ReversePosition

            #region BnReversePosClick

            /// <summary>
            /// BnReversePosClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void BnReversePosClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The return value is not used by the button; ReversePosition shows its own
                    // messages.
                    ReversePosition("Button");
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion BnReversePosClick

            #region BnCancelAllClick

            /// <summary>
            /// Pull Orders
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void BnCancelAllClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The return value is not used; TryCancelAll reports problems itself.
                    TryCancelAll("Button");
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }




            /// <summary>
            /// Pull all working orders for the given symbol
            /// </summary>
            /// <returns>bool</returns>
            private bool TryCancelAll(string sMethod)
            {
                // Pulls every working order for the current account and symbol; CommonRRStub
                // receives the account key joined directly to the token. With confirmation on, the
                // request goes to ExitPosConfirm with its exit flag false, so only a pull is
                // offered and nothing is sent from here.
                try
                {
                    if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
                    {
                        AppMain.pMessage("Enter a valid Symbol");
                        return false;
                    }
                    if (PRI_oCbAccounts.SelectedItem == null)
                    {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return false;
                    }

                    // The prompt shows the real symbol, the global separator and the exchange; for
                    // example, symbol ABC on exchange X with separator '.' reads ABC.X.
                    if (Def.PRI_oChkOrderConfirm.Checked)
                        ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sRealToken, PRI_sRealSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sRealExchange,
                                                GetWindowName(), false, "PULL all working orders for account: " + MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountId) +
                                                                        " and Symbol: " + PRI_sRealSymbol + "? ");
                    else
                        CommonRRStub.PullOrders(PRI_sAccKey + PRI_sRealToken, GetWindowName() + ", Cancel All, " + sMethod);

                    return true;
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                    return true;
                }
            }


            #endregion BnCancelAllClick

            #region BnPullAndExitClick

            /// <summary>
            /// BnPullAndExitClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void BnPullAndExitClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    TryPullAndExit("Button");
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }



            /// <summary>
            /// Pull all working orders for the given symbol and exit the position
            /// </summary>
            private bool TryPullAndExit(string sMethod)
            {
                // Pulls working orders and, unless the pull-exit button's Tag is set, also exits
                // the position. The symbol and account checks match TryCancelAll and are followed
                // by a refusal for spread tokens.
                try
                {
                    if (MainFrame.IsEmpty(PRI_sRealToken) || !AppMain.PUB_oMarketStore.Contains(PRI_sRealToken))
                    {
                        AppMain.pMessage("Enter a valid Symbol");
                        return false;
                    }
                    if (PRI_oCbAccounts.SelectedItem == null)
                    {
                        AppMain.pMessage("Select an Account");
                        SelectAccount();
                        return false;
                    }

                    // Spreads can be exited only for accounts that NewNewOrderBook.IsSPANOrSMAC
                    // accepts; for other accounts the user is told to exit the component legs.
                    if (MainFrame.IsSpreadToken(PRI_sToken) && !NewNewOrderBook.IsSPANOrSMAC(PRI_sAccKey))
                    {
                        AppMain.pMessage("Exit position is not valid for spreads.\nExit the components instead.");
                        return false;
                    }

                    // A null Tag on the pull-exit button selects the full pull-and-exit. Any
                    // non-null Tag makes the button pull orders only, with the same source label.
                    if (PRI_oBnPullExit.Tag == null)
                    {
                        if (Def.PRI_oChkOrderConfirm.Checked)
                            ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sRealToken, PRI_sRealSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sRealExchange, GetWindowName(),
                                                    true, "PULL all working orders and EXIT position for account: " + MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountId) +
                                                                                                                        " and Symbol: " + PRI_sRealSymbol + "? ");
                        else
                        {
                            // EnDisExitPos(false) is called before the request is sent. The
                            // confirmed path above leaves that call out.
                            EnDisExitPos(false);
                            CommonRRStub.PullOrdersAndExitPosition(PRI_sAccKey + PRI_sRealToken, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
                        }
                    }
                    else
                    {
                        if (Def.PRI_oChkOrderConfirm.Checked)
                            ExitPosConfirm.Show(this, PRI_sAccKey, PRI_sRealToken, PRI_sRealSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sRealExchange, GetWindowName(),
                                                false, "PULL all working orders for account: " + MainFrame.getAccountField(PRI_sAccKey, AccountField.AccountId) +
                                                                        " and Symbol: " + PRI_sRealSymbol + "? ");
                        else
                            CommonRRStub.PullOrders(PRI_sAccKey + PRI_sRealToken, GetWindowName() + ", Cncl All & Fltn, " + sMethod);
                    }

                    return true;
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                    return true;
                }
            }


            #endregion BnPullAndExitClick

        #endregion  Misc Events and procedures

        #region Chart CrossHairs Procedures

            #region PnlCrossMouseDown

            /// <summary>
            /// Hide CrossHairs
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">MouseEventArgs</param>
            private void PnlCrossMouseDown(object oSender, MouseEventArgs oArgs)
            {
                try
                {
                    // Any mouse press on a crosshair panel hides the crosshairs.
                    ShowCrossHairs(false);
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion PnlCrossMouseDown

                #region Move and Set CrossHairs

                #region SetCrossV

                /// <summary>
                /// SetCrossVt
                /// </summary>
                /// <param name="iPos">int</param>
                /// <param name="sText">string</param>
                private void SetCrossVt(int iPos, string sText = null)
                {
                    try
                    {
                        // A negative position or an empty text skips the whole update. A null
                        // sText, the default, moves the panels but keeps the label text.
                        if (iPos >= 0 && sText != string.Empty)  // if text becomes "" because of date change within the panel, skip
                        {
                            // Puts the right edge of the vertical crosshair panel at iPos, clamped
                            // at 0. Example: iPos 50 with a width of 4 gives 46, and iPos 3 gives
                            // 0.
                            int iPos1 = iPos - PRI_oPnlCrossVt.Width;

                            if (iPos1 < 0)
                                PRI_oPnlCrossVt.Left = 0;
                            else
                                PRI_oPnlCrossVt.Left = iPos1;

                            // Centres the price label panel on iPos. Example: width 60 with iPos
                            // 50 gives 50-30-1 = 19, and iPos 10 gives -21, clamped to 0.
                            iPos1 = iPos - (int)(PRI_oPnlPriceVt.Width / 2) - 1;
                            if (iPos1 < 0)
                                PRI_oPnlPriceVt.Left = 0;
                            else
                                PRI_oPnlPriceVt.Left = iPos1;

                            if (sText != null)
                                PRI_oLblPriceVt.Text = sText;
                        }
                    }
                    catch (Exception eError)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(eError);
                    }
                }

                #endregion SetCrossV

                #region SetScaleAlignment

                /// <summary>
                /// SetScaleAlignment
                /// </summary>
                private void SetScaleAlignment()
                {
                    try
                    {
                        // Lays out the crosshair, price label, menu and header labels for
                        // whichever side the chart's price scale is on. With a left scale, the
                        // horizontal crosshair panel goes to the right edge and the price label to
                        // the left, anchored left; otherwise the placement is reversed and
                        // anchored right.
                        if (PRI_oChart.Alignment == ScaleAlignments.oscScaleLeft)
                        {
                            PRI_oPnlCrossHz.Left = PRI_oChart.Width - PRI_oPnlCrossHz.Width;
                            PRI_oPnlPriceHz.Left = 0;
                            PRI_oPnlPriceHz.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                            // The chart menu is aligned with the chart's WorkspaceLeft on both
                            // sides.
                            PRI_oMnuChartTool.Left = PRI_oChart.WorkspaceLeft;
                            // With a left scale, the volume and net change labels are pinned at 0.
                            // For a right scale, PositionVolAndNetChange places them instead.
                            PRI_oLblVol.Left = 0;
                            PRI_oLblNetChange.Left = 0;
                            PRI_oLblVol.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                            PRI_oLblNetChange.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                            // SizeChartHeader reads PRI_oLblRightEdge and the menu's Left, so it
                            // runs after the menu is moved and after PositionRightWall.
                            PositionRightWall();
                            SizeChartHeader();
                            // PRI_oPriceInfo is moved between 0 and 64 only when it sits exactly
                            // at the other value, so a position set elsewhere is left alone.
                            // PositionPriceInfo then runs for both sides.
                            if(PRI_oPriceInfo.Left == 0)
                                PRI_oPriceInfo.Left = 64;
                       }
                        else
                        {
                            PRI_oPnlCrossHz.Left = 0;
                            PRI_oPnlPriceHz.Left = PRI_oChart.Width - PRI_oPnlPriceHz.Width;
                            PRI_oPnlPriceHz.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                            
                            PRI_oMnuChartTool.Left = PRI_oChart.WorkspaceLeft;
                            PRI_oLblVol.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                            PRI_oLblNetChange.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                            PositionVolAndNetChange();
                            PositionRightWall();
                            SizeChartHeader();
                            if (PRI_oPriceInfo.Left == 64)
                                PRI_oPriceInfo.Left = 0;
                        }
                        PositionPriceInfo();
                    }
                    catch (Exception eError)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(eError);
                    }
                }

                #endregion SetScaleAlignment

                #region SetCrossH

                /// <summary>
                /// SetCrossH
                /// </summary>
                /// <param name="iPos">int</param>
                /// <param name="sText">string</param>
                private void SetCrossHz(int iPos, string sText = null)
                {
                    try
                    {
                        // The same skip rule as SetCrossVt: a negative position or an empty text
                        // leaves both panels where they are.
                        if (iPos >= 0 && sText != string.Empty)  // if text becomes "" because of date change within the panel, skip
                        {
                            // Works like SetCrossVt on the vertical axis, using Height and Top:
                            // the bottom edge of the horizontal crosshair panel goes to iPos,
                            // clamped at 0.
                            int iPos1 = iPos - PRI_oPnlCrossHz.Height;

                            if (iPos1 < 0)
                                PRI_oPnlCrossHz.Top = 0;
                            else
                                PRI_oPnlCrossHz.Top = iPos1;

                            // Centres the price label panel on iPos. Example: a height of 20 with
                            // iPos 5 gives 5-10-1 = -6, clamped to 0; iPos 40 gives 29.
                            iPos1 = iPos - (int)(PRI_oPnlPriceHz.Height / 2) - 1;
                            if (iPos1 < 0)
                                PRI_oPnlPriceHz.Top = 0;
                            else
                                PRI_oPnlPriceHz.Top = iPos1;

                            if (sText != null)
                                PRI_oLblPriceHz.Text = sText;
                        }
                    }
                    catch (Exception eError)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(eError);
                    }
                }

                #endregion SetCrossH

                #region PnlCrossMouseMove

                /// <summary>
                /// PnlCrossMouseMove
                /// </summary>
                /// <param name="oSender">object</param>
                /// <param name="oArgs">MouseEventArgs</param>
                private void PnlCrossMouseMove(object oSender, MouseEventArgs oArgs)
                {
                    try
                    {
                        // While the crosshair tool is stuck, mouse movement leaves the lines where
                        // they are.
                        if (PRI_bCrossHairsToolStuck)
                            return;

                        Point oP = new Point();

                        // Control.MousePosition is in screen coordinates, so it is converted to
                        // the chart panel's client coordinates. Both setters are called without
                        // text, so the labels keep their text.
                        oP = PRI_oPnlChart.PointToClient(Control.MousePosition);

                        SetCrossVt(oP.X);
                        SetCrossHz(oP.Y);

                    }
                    catch (Exception eError)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(eError);
                    }
                }

                #endregion PnlCrossMouseMove

                #endregion Move and Set CrossHairs


        #endregion Chart CrossHairs Procedures

        #region Chart Top bar Position and Size methods

            #region RepositionColumns

            /// <summary>
            /// RepositionColumns
            /// </summary>
            public override void RepositionColumns()
            {
                try
                {
                    // Rebuilds the grid bitmap and then repaints the second tool panel.
                    SetGridBitmap();
                    PRI_oPnlChartTool2.Invalidate();
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion RepositionColumns

            #region SizeFlowLayoutBar

            /// <summary>
            /// SizeFlowLayoutBar
            /// </summary>
            private void SizeFlowLayoutBar()
            {
                try
                {
                    // Keeps the flow layout bar from running under the volume label. Example: a
                    // preferred width of 300 with the label at 250 fixes the width at 248 with
                    // AutoSize off. A preferred width of 200 sets 202 and turns AutoSize back on.
                    if (PRI_oFlowLayoutPanel.PreferredSize.Width > PRI_oLblVol.Left)
                    {
                        PRI_oFlowLayoutPanel.AutoSize = false;
                        PRI_oFlowLayoutPanel.Width = PRI_oLblVol.Left - 2;  //2 to counter the tabstop color
                    }
                    else
                    {
                        PRI_oFlowLayoutPanel.Width = PRI_oFlowLayoutPanel.PreferredSize.Width + 2; //2 to counter the scrollbar
                        PRI_oFlowLayoutPanel.AutoSize = true;
                        PRI_oFlowLayoutPanel.Invalidate(true);
                    }
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion SizeFlowLayoutBar

            #region SizeChartHeader

            /// <summary>
            /// SizeChartHeader
            /// </summary>
            private void SizeChartHeader()
            {
                try
                {
                    int iScaleWidth;

                    // The width available to the chart menu depends on PRI_iScaleAlign. At 2 it is
                    // PRI_oLblRightEdge.Left; otherwise it is the span from the menu's Left to the
                    // label's Right, so a label Right of 800 with a menu Left of 100 gives 700.
                    if (PRI_iScaleAlign == 2)
                        iScaleWidth = PRI_oLblRightEdge.Left;
                    else
                        iScaleWidth = PRI_oLblRightEdge.Right - PRI_oMnuChartTool.Left;

                    // A menu wider than the available width is clipped to it with AutoSize off. A
                    // narrower one gets its preferred width plus 2, with AutoSize turned back on.
                    if (PRI_oMnuChartTool.PreferredSize.Width > iScaleWidth)
                    {
                        PRI_oMnuChartTool.AutoSize = false;
                        PRI_oMnuChartTool.Width = iScaleWidth;
                    }
                    else
                    {
                        PRI_oMnuChartTool.Width = PRI_oMnuChartTool.PreferredSize.Width + 2; //2 to counter the scrollbar
                        PRI_oMnuChartTool.AutoSize = true;
                        PRI_oMnuChartTool.Invalidate(true);
                    }
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }


            #endregion SizeChartHeader

        #endregion Chart Top bar Position and Size methods

        #region Toolbar Button ToolTip

            #region MnuVolumeChartClick

            /// <summary>
            /// MnuVolumeChartClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void MnuVolumeChartClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The menu's check mark is the only state kept; it is flipped first and then
                    // drives whether the volume chart is shown.
                    PRI_oMnuVolumeChart.Checked = !PRI_oMnuVolumeChart.Checked;
                    ShowVolumeChart(PRI_oMnuVolumeChart.Checked);
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion MnuVolumeClick

            #region mnuPrintclick

            /// <summary>
            /// mnuPrintclick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void mnuPrintclick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // Prints this form through Phoenix.Print with a null second argument.
                    Phoenix.Print(this, null);
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion mnuPrintclick

        #endregion OrderDisplay Setting events and procedures


        #region Tool Bar events and procedures

            #region HeaderTopClick

            /// <summary>
            /// HeaderTopClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void HeaderTopClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // The chosen color becomes the first gradient color and the border of the
                    // chart tool panel, and the second gradient color of the controls panel.
                    // Background images on both panels are cleared before the colors are applied,
                    // and cancelling the dialog changes nothing.
                    if (PUB_oColor.ShowDialog() == DialogResult.OK)
                    {
                        PRI_oPnlChartTool2.BackgroundImage = null;
                        PRI_oPnlChartTool2.GradientColor1 = PUB_oColor.Color;
                        PRI_oPnlChartTool2.BorderColor = PUB_oColor.Color;
                        PRI_oPnlChartTool2.Invalidate();

                        PRI_oPnlControls.BackgroundImage = null;
                        PRI_oPnlControls.GradientColor2 = PUB_oColor.Color;
                        PRI_oPnlControls.Invalidate();

                        SetGridBitmap();
                    }
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion HeaderTopClick

            #region HeaderBottomClick

            /// <summary>
            /// HeaderBottomClick
            /// </summary>
            /// <param name="oSender">object</param>
            /// <param name="oArgs">EventArgs</param>
            private void HeaderBottomClick(object oSender, EventArgs oArgs)
            {
                try
                {
                    // Uses the reverse pairing of HeaderTopClick: the chosen color becomes the
                    // second gradient color of the chart tool panel and the first of the controls
                    // panel. It also rebuilds the grid header bitmap, which the top handler does
                    // not.
                    if (PUB_oColor.ShowDialog() == DialogResult.OK)
                    {
                        PRI_oPnlChartTool2.BackgroundImage = null;
                        PRI_oPnlChartTool2.GradientColor2 = PUB_oColor.Color;
                        PRI_oPnlChartTool2.Invalidate();

                        PRI_oPnlControls.BackgroundImage = null;
                        PRI_oPnlControls.GradientColor1 = PUB_oColor.Color;
                        PRI_oPnlControls.Invalidate();

                        SetGridBitmap();
                        SetGridHeaderBitmap();
                    }
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion HeaderBottomClick

        #endregion Tool Bar events and procedures

        #region Realtime update events and procedures

            #region UpdateUnderlying

            /// <summary>
            /// UpdateUnderlying
            /// </summary>
            public void UpdateUnderlying()
            {
                // Refreshes the underlying row PRI_oRow from the market record of PRI_sToken.
                // Unlike the two overloads below, it runs even if the grid has no window handle
                // yet.
                try
                {
                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMktData))
                        return;

                    UpdateRow(PRI_sToken, oMktData, PRI_oRow);
                }
                catch(Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            /// <summary>
            /// UpdateUnderlying
            /// </summary>
            /// <param name="sKey">string</param>
            public void UpdateUnderlying(string sKey)
            {
                try
                {
                    // Ignores updates for any other key and does nothing while the grid PRI_oGdU
                    // has no window handle yet.
                    if (sKey != PRI_sToken)
                        return;
                    if (!PRI_oGdU.IsHandleCreated)
                        return;

                    MarketRecord oMktData;

                    if (!AppMain.PUB_oMarketStore.Contains(sKey, out oMktData))
                        return;

                    UpdateRow(PRI_sToken, oMktData, PRI_oRow);
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            public void UpdateUnderlying(string sKey, MarketRecord oMktData)
            {
                try
                {
                    // Uses the record passed in when there is one and looks up sKey only when it
                    // is null. The row is always updated for PRI_sToken, whatever sKey is, because
                    // no key filter applies here.
                    if (!PRI_oGdU.IsHandleCreated)
                        return;

                    if (oMktData == null && !AppMain.PUB_oMarketStore.Contains(sKey, out oMktData))
                        return;

                    UpdateRow(PRI_sToken, oMktData, PRI_oRow);
                }
                catch (Exception eError)
                {
                    AppMain.PUB_oCommonFuns.addToLog(eError);
                }
            }

            #endregion UpdateUnderlying

        #endregion Realtime update events and procedures

    }
}
