/*
 * Builds the lists of order types, transaction types, routes and trading venues on the order-entry
 * form. It also translates between the venue text shown in the combo boxes and the venue code sent
 * to the API, and shows or hides panels to suit the chosen order type. When the order type is
 * committed, OnOrderTypeCommitted runs its steps in order: suggested size, PopulateWindowPrices
 * (which sets the lower group, trailing and price panels for each type), then the venue and
 * price-type updates. Venue text entered by PopulateVenue and SetVenuePeg only maps to an API code
 * if GetAPITradingVenue has a case for it or it starts with an exchange prefix. Every method logs
 * any exception through AppMain.PUB_oCommonFuns and returns normally instead of passing it on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using com.prideren.omne;


namespace com.welteno.gallero
{
	public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
	{
        /// <summary>
        /// Fills the peg combo with two choices for the given exchange, the plain name and its ",
        /// post only" form, which GetAPITradingVenue maps to codes such as "BATS_POST". The combo
        /// is cleared first, so any PostExchange value without a case leaves it empty. Unlike
        /// PopulateVenue, this also covers CBOE and CBSX and takes an enum instead of an exchange
        /// string.
        /// </summary>
        public static void SetVenuePeg(PostExchange oExch, ComboBox oComboPeg)
        {
            try
            {
                oComboPeg.Items.Clear();
                switch (oExch)
                {
                    case PostExchange.BATS:
                        oComboPeg.Items.Add("BATS");
                        oComboPeg.Items.Add("BATS, post only");
                        break;
                    case PostExchange.EDGX:
                        oComboPeg.Items.Add("EDGX");
                        oComboPeg.Items.Add("EDGX, post only");
                        break;
                    case PostExchange.BYX:
                        oComboPeg.Items.Add("BYX");
                        oComboPeg.Items.Add("BYX, post only");
                        break;
                    case PostExchange.CBOE:
                        oComboPeg.Items.Add("CBOE");
                        oComboPeg.Items.Add("CBOE, post only");
                        break;
                    case PostExchange.CBSX:
                        oComboPeg.Items.Add("CBSX");
                        oComboPeg.Items.Add("CBSX, post only");
                        break;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Event-handler wrapper with the standard EventHandler signature; it ignores sender and
        /// args and hands off to OnOrderTypeCommitted, which can also be called directly.
        /// </summary>
        protected void CbOrderTypeCommitted(Object oSender, EventArgs oArgs)
        {
            try
            {
                OnOrderTypeCommitted();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Re-applies every setting that depends on the order type in PRI_oCbOrderType; it is meant
        /// to run each time the type changes.
        /// </summary>
        protected void OnOrderTypeCommitted()
        {
            try
            {
                // The trigger token is cleared first, so a touched type below goes through
                // ProcessTrigContract with no token carried over from the previous selection.
                PRI_sTrigToken = null;

                // A pending suggested size is applied before the panels are rebuilt, and
                // SetSuggestedSize consumes it once.
                SetSuggestedSize();
                // Runs before the show-quantity, venue and price-type updates, so that the panel
                // visibility for the new type is already set.
                PopulateWindowPrices();
                EnDisMaxShowQty();
                EnDisVenue(null);
                EnDisBasedOnPriceType();
                String sOrderType = PRI_oCbOrderType.Text;
                // Only the two touched types need a trigger contract; the other four types skip
                // it.
                if (sOrderType == "Limit if Touched" || sOrderType == "Market if Touched")
                {
                    ProcessTrigContract(null, false);
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Hides PRI_oPnlConMkt for "Market" and "Market if Touched" and shows it for every other
        /// text, including an empty or unlisted one.
        /// </summary>
        private void EnDisBasedOnPriceType()
        {
            try
            {
                String sType = PRI_oCbOrderType.Text;
                if (sType == "Market" || sType == "Market if Touched")
                {
                    PRI_oPnlConMkt.Visible = false;
                }
                else
                {
                    PRI_oPnlConMkt.Visible = true;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// The drip limit panel shows only when both conditions hold: order type "Limit" and the
        /// drip box checked. Every other type hides it, even when drip is checked.
        /// </summary>
        private void EnDisDripLimitPrice()
        {
            try
            {
                if (PRI_oCbOrderType.Text == "Limit" && PRI_oChkDrip.Checked)
                {
                    PRI_oPnlDpLimit.Visible = true;
                }
                else
                {
                    PRI_oPnlDpLimit.Visible = false;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Shows or hides the trailing checkbox and its panel. When bVisible is true, the panel
        /// opens only if the box is already checked.
        /// </summary>
        private void EnDisTrailing(bool bVisible)
        {
            try
            {
                // On an existing order whose trailing box is unchecked, the trailing controls are
                // left exactly as they are, whatever bVisible asks for.
                if (!PRI_bNewOrder && !PRI_oChkTr.Checked)
                {
                    return;
                }
                PRI_oChkTr.Visible = bVisible;
                // Hiding closes the panel but leaves the checkbox state alone, so showing it again
                // later restores the panel if the box is still checked.
                if (!bVisible)
                {
                    PRI_oPnlTr.Visible = false;
                }
                else
                {
                    if (PRI_oChkTr.Checked)
                    {
                        PRI_oPnlTr.Visible = true;
                    }
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// PUB_bLowerVisible records whether PRI_oGpTouch is shown, so visibility changes only on a
        /// real transition. AdjustHeight runs on every call, even when nothing changed.
        /// </summary>
        private void EnDisLowerPart(bool bVisible, String sText)
        {
            try
            {
                if (bVisible)
                {
                    if (!PUB_bLowerVisible)
                    {
                        PUB_bLowerVisible = true;
                        PRI_oGpTouch.Visible = true;
                    }
                }
                else
                {
                    if (PUB_bLowerVisible)
                    {
                        PUB_bLowerVisible = false;
                        PRI_oGpTouch.Visible = false;
                    }
                }
                AdjustHeight();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// PRI_mSuggestedSize uses -1 to mean no pending size. A pending value is copied into
        /// PRI_oNuOrderSize once and then reset, so later order-type changes keep whatever the user
        /// typed.
        /// </summary>
        private void SetSuggestedSize()
        {
            try
            {
                if (PRI_mSuggestedSize != -1)
                {
                    // If this assignment throws, the reset on the next line is skipped, and the
                    // size stays pending for the next call.
                    PRI_oNuOrderSize.Value = PRI_mSuggestedSize;
                    PRI_mSuggestedSize = -1;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Sets up the price area for the current order type. The lower touch group shows only for
        /// the two touched types, and the trailing controls only for "Stop Limit" and "Stop
        /// Market". Each type then calls its own enable routine.
        /// </summary>
        private void PopulateWindowPrices()
        {
            try
            {
                // Text that matches no case runs no branch, so the lower part, trailing controls
                // and price routines keep their previous state. The drip, price-fill and label
                // steps after the switch still run.
                switch (PRI_oCbOrderType.Text)
                {
                    // Only "Limit" also fills the right-side prices.
                    case "Limit":
                        EnDisLowerPart(false, null);
                        EnDisTrailing(false);
                        LimitEnDis();
                        PopulateRightSidePrices();
                        break;
                    case "Stop Limit":
                        EnDisLowerPart(false, null);
                        EnDisTrailing(true);
                        StopEnDis();
                        break;
                    case "Limit if Touched":
                        EnDisLowerPart(true, PRI_oCbOrderType.Text);
                        EnDisTrailing(false);
                        TouchLimitEnDis();
                        break;
                    case "Stop Market":
                        EnDisLowerPart(false, null);
                        EnDisTrailing(true);
                        StopMarketEnDis();
                        break;
                    case "Market if Touched":
                        EnDisLowerPart(true, PRI_oCbOrderType.Text);
                        EnDisTrailing(false);
                        TouchMarketEnDis();
                        break;
                    // "Market to Limit" shares every setting with "Market".
                    case "Market":
                    case "Market to Limit":
                        EnDisLowerPart(false, null);
                        EnDisTrailing(false);
                        MarketEnDis();
                        break;
                }
                // This sits after the switch so that the drip panel is re-evaluated for every
                // order type. Without it, switching away from "Limit" could leave the panel
                // visible.
                EnDisDripLimitPrice();		// so that is by default in all cases

                // populate previous value to ctrls, formatting wrt series
                if (!PRI_bManualPrice && PRI_bNewOrder)
                {
                    PopulatePriceToControls();
                }

                // The same label reads as a trigger price for the touched types and as a stop
                // price for all other types.
                if (PRI_oCbOrderType.Text == "Market if Touched" || PRI_oCbOrderType.Text == "Limit if Touched")
                {
                    PRI_oLblStopPrice.Text = TRIGGERPRICE_C;
                }
                else
                {
                    PRI_oLblStopPrice.Text = STOPPRICE_C;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Clears the list first, so that repeated calls do not add duplicates. The order of the
        /// six entries below is the order shown, and the string cases in PopulateWindowPrices and
        /// EnDisBasedOnPriceType must match this text exactly.
        /// </summary>
        private void PopulateOrderType()
        {
            try
            {
                PRI_oCbOrderType.Items.Clear();
                PRI_oCbOrderType.Items.Add("Limit");
                PRI_oCbOrderType.Items.Add("Market");
                PRI_oCbOrderType.Items.Add("Stop Limit");
                PRI_oCbOrderType.Items.Add("Stop Market");
                PRI_oCbOrderType.Items.Add("Limit if Touched");
                PRI_oCbOrderType.Items.Add("Market if Touched");
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Clears the list and then adds the four transaction types in display order. Calling it
        /// again does not add duplicates.
        /// </summary>
        private void PopulateTxnType()
        {
            try
            {
                PRI_oCbTxnType.Items.Clear();
                PRI_oCbTxnType.Items.Add("Buy");
                PRI_oCbTxnType.Items.Add("Sell");
                PRI_oCbTxnType.Items.Add("Sell Short");
                PRI_oCbTxnType.Items.Add("Sell Short Exempt");
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Rebuilds the route combo from the exchange record's route keys. The combo and its cover
        /// controls are shown only when there is a real choice of two or more routes. With zero or
        /// one route they stay hidden and the combo is disabled, but a single route is still
        /// selected.
        /// </summary>
        public static void PopulateRoutes(String sExchangeKey, ComboBox oCombo, Control oCover, Control oCover2 = null, bool bKeepSelection = false)
        {
            try
            {
                String sRoute = null;

                if (bKeepSelection)
                {
                    // Read before Items.Clear, because clearing the items drops the current
                    // selection.
                    sRoute = oCombo.SelectedItem as String;
                }

                oCover.Visible = false;
                oCombo.Visible = false;
                if (oCover2 != null)
                {
                    oCover2.Visible = false;
                }
                oCombo.Items.Clear();

                // A null key or an exchange missing from PUB_oExchangeStore leaves the combo empty
                // and hidden, with its Enabled state unchanged.
                if (sExchangeKey == null)
                {
                    return;
                }

                ExchangeRecord oRecord;
                if (!AppMain.PUB_oExchangeStore.Contains(sExchangeKey, out oRecord))
                {
                    return;
                }

                String sRouteKey;
                bool bElectronic = false;

                // With Sorted off, the items keep the key order of PUB_oRoutes.
                oCombo.Sorted = false;
                for (int i = 0; i < oRecord.PUB_oRoutes.Count; ++i)
                {
                    sRouteKey = oRecord.PUB_oRoutes.Keys[i];
                    // "electronic" is skipped here and comes back only as a fallback. For example,
                    // keys {"electronic","x"} give just "x", while keys {"electronic"} alone give
                    // "electronic".
                    if (sRouteKey == "electronic")
                    {
                        bElectronic = true;
                        continue;
                    }
                    oCombo.Items.Add(sRouteKey);
                }
                if (bElectronic && oCombo.Items.Count == 0)
                {
                    oCombo.Items.Add("electronic");
                }
                // One item or none gives no choice to make, so the combo is disabled and it and
                // the covers stay hidden from the earlier step.
                if (oCombo.Items.Count <= 1)
                {
                    oCombo.Enabled = false;
                }
                else
                {
                    oCombo.Enabled = true;
                    oCombo.Visible = true;
                    oCover.Visible = true;
                    if (oCover2 != null)
                    {
                        oCover2.Visible = true;
                    }
                }

                // Restoring a value that is no longer in the list leaves SelectedItem null, which
                // makes the fallbacks below run.
                if (bKeepSelection)
                {
                    oCombo.SelectedItem = sRoute;
                }
                // Fallback order: the record's PUB_sDefault if it is in the list, then the first
                // item. An empty list ends with no selection.
                if (oCombo.SelectedItem == null)
                {
                    if (!String.IsNullOrEmpty(oRecord.PUB_sDefault))
                    {
                        oCombo.SelectedItem = oRecord.PUB_sDefault;
                    }
                    if (oCombo.SelectedItem == null && oCombo.Items.Count > 0)
                    {
                        oCombo.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Computes the route PopulateRoutes would list, without any controls, and picks one. It
        /// returns sDefault if that route exists, otherwise the first route, otherwise an empty
        /// string. Unlike PopulateRoutes, the default comes from the caller and not from the
        /// record's PUB_sDefault.
        /// </summary>
        public static String GetDefRoute(String sExchangeKey, String sDefault)
        {
            try
            {
                ExchangeRecord oRecord;
                String sRouteKey;
                bool bElectronic = false;

                List<String> oRoutes = new List<String>();

                // Returns String.Empty when the key is null, the exchange is unknown, no routes
                // remain or an exception is caught, so callers must test for empty instead of
                // null.
                if (sExchangeKey == null)
                {
                    return String.Empty;
                }
                if (!AppMain.PUB_oExchangeStore.Contains(sExchangeKey, out oRecord))
                {
                    return String.Empty;
                }

                bElectronic = false;
                // Uses the same filter as PopulateRoutes: "electronic" counts only when it is the
                // sole route. For keys {"electronic","a","b"} and sDefault "b", the list is
                // {"a","b"} and "b" is returned. For sDefault "z", the result is "a".
                for (int i = 0; i < oRecord.PUB_oRoutes.Count; ++i)
                {
                    sRouteKey = oRecord.PUB_oRoutes.Keys[i];
                    if (sRouteKey == "electronic")
                    {
                        bElectronic = true;
                        continue;
                    }
                    oRoutes.Add(sRouteKey);
                }
                if (bElectronic && oRoutes.Count == 0)
                {
                    oRoutes.Add("electronic");
                }

                if (oRoutes.Count > 0)
                {
                    if (oRoutes.Contains(sDefault))
                    {
                        return sDefault;
                    }
                    else
                    {
                        return oRoutes[0];
                    }
                }
                return String.Empty;
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
                return String.Empty;
            }
        }

        /// <summary>
        /// Converts the venue text chosen in the combo into the code sent to the API. Explicit text
        /// cases are checked first, whatever the exchange. After that comes an ARCA special case
        /// for routes "ften" and "gs", and last a generic rule that strips the "EXCHANGE, then "
        /// prefix. GetDisplayTradingVenue performs the reverse mapping.
        /// </summary>
        public static String GetAPITradingVenue(String sExchange, String sRoute, String sDisplayValue)
        {
            try
            {
                // Several display texts map to the same code: "BATS, then ARCA", "BYX, then ARCA"
                // and "Route to ARCA" all give "ARCA". The exchange has to be known to turn a code
                // back into text.
                switch (sDisplayValue)
                {
                    case "BATS, then ARCA":
                        return "ARCA";
                    case "BATS":
                        return "BATS";
                    case "BATS, then NSX":
                        return "NSX";
                    case "BATS, then EDGA":
                        return "EDGA";
                    case "BATS, then BYX":
                        return "BYX";
                    case "BATS, then EDGX":
                        return "EDGX";
                    case "BATS, then Boston":
                        return "Boston";
                    case "BATS, then LavaFlow":
                        return "LavaFlow";
                    case "BATS, then Chicago":
                        return "Chicago";
                    case "BATS, then NASDAQ":
                        return "NASDAQ";
                    case "BATS, post only":
                        return "BATS_POST";
                    case "BATS, then All":
                        return "ALL";
                    case "BATS, then All and Recycle":
                        return "RECYCLE";
                    case "BATS, then TRAC":
                        return "TRAC";
                    case "BATS, then AMEX":
                        return "AMEX";
                    case "BATS, then DATA":
                        return "DATA";
                    case "BATS, then CBOE":
                        return "CBOE";
                    case "BATS, then Philadelphia":
                        return "Philadelphia";
                    case "BATS, then NYSE":
                        return "NYSE";
                    case "BYX, then ARCA":
                        return "ARCA";
                    case "BYX":
                        return "BYX";
                    case "BYX, then NSX":
                        return "NSX";
                    case "BYX, then EDGA":
                        return "EDGA";
                    case "BYX, then BATS":
                        return "BATS";
                    case "BYX, then EDGX":
                        return "EDGX";
                    case "BYX, then Boston":
                        return "Boston";
                    case "BYX, then LavaFlow":
                        return "LavaFlow";
                    case "BYX, then Chicago":
                        return "Chicago";
                    case "BYX, then NASDAQ":
                        return "NASDAQ";
                    case "BYX, post only":
                        return "BYX_POST";
                    case "BYX, then All":
                        return "ALL";
                    case "BYX, then All and Recycle":
                        return "RECYCLE";
                    case "BYX, then TRAC":
                        return "TRAC";
                    case "BYX, then AMEX":
                        return "AMEX";
                    case "BYX, then DATA":
                        return "DATA";
                    case "BYX, then CBOE":
                        return "CBOE";
                    case "BYX, then Philadelphia":
                        return "Philadelphia";
                    case "BYX, then NYSE":
                        return "NYSE";
                    case "CBSX":
                        return "CBSX";
                    case "CBSX, post only":
                        return "CBSX_POST";
                    case "CBOE":
                        return "CBOE";
                    case "CBOE, post only":
                        return "CBOE_POST";
                    // Plain "EDGX" is the one bare name whose code differs from its text,
                    // "EDGX_BOOK", so a plain "EDGX" code coming back is read as EDGX routing
                    // onward.
                    case "EDGX":
                        return "EDGX_BOOK";
                    case "EDGX, post only":
                        return "EDGX_POST";
                    case "EDGX, then All":
                        return "ALL";
                    case "Route to EDGA":
                        return "EDGA";
                    case "Route to ARCA":
                        return "ARCA";
                    case "Route to NYSE":
                        return "NYSE";
                    case "Route to NASDAQ":
                        return "NASDAQ";
                    case "Route to NASDAQ-OMX-BX":
                        return "NASDAQ_OMX_BX";
                    case "Route to NASDAQ-OMX-PSX":
                        return "NASDAQ_OMX_PSX";
                    // The misspelled text must match the items PopulateVenue adds and the reverse
                    // mapping in GetDisplayTradingVenue exactly.
                    case "EDGX, agressive":
                        return "EDGX_AGGRESSIVE";
                    case "EDGX, super agressive":
                        return "EDGX_SUPER_AGGRESSIVE";
                    case "Route to CHX":
                        return "CHX";
                    case "Route to NYSE-ARCA":
                        return "NYSE_ARCA";
                    case "Route to NYSE-MKT":
                        return "NYSE_MKT";
                    case "Route to NASDAQ-BX":
                        return "NASDAQ_BX";
                    case "Route to NASDAQ-PSX":
                        return "NASDAQ_PSX";
                    case "Route to BATS-BYX":
                        return "BATS_BYX";
                    case "Route to BATS-BZX":
                        return "BATS_BZX";
                    case "Route to LavaFlow":
                        return "LavaFlow";
                    case "Route to CBSX":
                        return "CBSX";
                    case "Route to AMEX":
                        return "AMEX";
                    case "Route to NSX":
                        return "NSX";
                    // Reached by text with no explicit case, such as the "GS, then ..." items
                    // PopulateVenue adds for the ARCA "gs" route, or text from an exchange without
                    // a list.
                    default:
                        String sPrefix;
                        if (sExchange == "ARCA")
                        {
                            // On the ARCA "ften" route, the display text itself is the API value,
                            // with no prefix removed.
                            if (sRoute == "ften")
                            {
                                return sDisplayValue;
                            }
                            // On the ARCA "gs" route, the prefix is "GS, then ", so "GS, then
                            // BRUT" becomes "BRUT". Text without that prefix is passed through
                            // unchanged.
                            if (sRoute == "gs")
                            {
                                sPrefix = sRoute.ToUpper() + ", then ";
                                if (sDisplayValue.StartsWith(sPrefix))
                                {
                                    return sDisplayValue.Replace(sPrefix, "");
                                }
                                return sDisplayValue;
                            }
                        }
                        // Generic rule: with exchange "NYSE", "NYSE, then X" becomes "X". Text
                        // without the prefix is returned as it is. A null sExchange throws here
                        // and ends in the catch, which returns the display text.
                        sPrefix = sExchange.ToUpper() + ", then ";
                        if (sDisplayValue.StartsWith(sPrefix))
                        {
                            return sDisplayValue.Replace(sPrefix, "");
                        }
                        return sDisplayValue;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
                // On any failure the display text is returned unchanged, so the caller always gets
                // a string.
                return sDisplayValue;
            }
        }

        /// <summary>
        /// Reverse of GetAPITradingVenue: it picks the display text for an API code, keyed first on
        /// the exchange because the same code shows differently per exchange. For example, "EDGA"
        /// becomes "BATS, then EDGA" under BATS but "Route to EDGA" under EDGX. Any pair with no
        /// case returns the API value unchanged.
        /// </summary>
        public static String GetDisplayTradingVenue(String sExchange, String sRoute, String sAPIValue)
        {
            try
            {
                switch (sExchange)
                {
                    case "ARCA":
                        // Only the "gs" route adds a prefix. For example, "BRUT" becomes "GS, then
                        // BRUT", the same text GetAPITradingVenue strips back to "BRUT". Other
                        // ARCA routes, including "ften", fall through and show the API value as it
                        // is.
                        if (sRoute == "gs")
                        {
                            return "gs".ToUpper() + ", then " + sAPIValue;
                        }
                        break;
                    case "BATS":
                        switch (sAPIValue)
                        {
                            case "ARCA":
                                return "BATS, then ARCA";
                            case "BATS":
                                return "BATS";
                            case "NSX":
                                return "BATS, then NSX";
                            case "EDGA":
                                return "BATS, then EDGA";
                            case "BYX":
                                return "BATS, then BYX";
                            case "EDGX":
                                return "BATS, then EDGX";
                            case "Boston":
                                return "BATS, then Boston";
                            case "LavaFlow":
                                return "BATS, then LavaFlow";
                            case "Chicago":
                                return "BATS, then Chicago";
                            case "NASDAQ":
                                return "BATS, then NASDAQ";
                            case "BATS_POST":
                                return "BATS, post only";
                            case "ALL":
                                return "BATS, then All";
                            case "RECYCLE":
                                return "BATS, then All and Recycle";
                            case "TRAC":
                                return "BATS, then TRAC";
                            case "AMEX":
                                return "BATS, then AMEX";
                            case "DATA":
                                return "BATS, then DATA";
                            case "CBOE":
                                return "BATS, then CBOE";
                            case "Philadelphia":
                                return "BATS, then Philadelphia";
                            case "NYSE":
                                return "BATS, then NYSE";
                        }
                        break;
                    case "CBSX":
                        switch (sAPIValue)
                        {
                            case "CBSX":
                                return "CBSX";
                            case "CBSX_POST":
                                return "CBSX, post only";
                        }
                        break;
                    case "CBOE":
                        switch (sAPIValue)
                        {
                            case "CBOE":
                                return "CBOE";
                            case "CBOE_POST":
                                return "CBOE, post only";
                        }
                        break;
                    // EDGX uses "Route to ..." wording for its onward venues, and "EDGX_BOOK"
                    // becomes plain "EDGX". This mirrors the EDGX items in PopulateVenue.
                    case "EDGX":
                        switch (sAPIValue)
                        {
                            case "EDGX_BOOK":
                                return "EDGX";
                            case "EDGX_POST":
                                return "EDGX, post only";
                            case "ALL":
                                return "EDGX, then All";
                            case "EDGA":
                                return "Route to EDGA";
                            case "ARCA":
                                return "Route to ARCA";
                            case "NYSE":
                                return "Route to NYSE";
                            case "NASDAQ":
                                return "Route to NASDAQ";
                            case "NASDAQ_OMX_BX":
                                return "Route to NASDAQ-OMX-BX";
                            case "NASDAQ_OMX_PSX":
                                return "Route to NASDAQ-OMX-PSX";
                            case "EDGX_AGGRESSIVE":
                                return "EDGX, agressive";
                            case "EDGX_SUPER_AGGRESSIVE":
                                return "EDGX, super agressive";
                            case "CHX":
                                return "Route to CHX";
                            case "NYSE_ARCA":
                                return "Route to NYSE-ARCA";
                            case "NYSE_MKT":
                                return "Route to NYSE-MKT";
                            case "NASDAQ_BX":
                                return "Route to NASDAQ-BX";
                            case "NASDAQ_PSX":
                                return "Route to NASDAQ-PSX";
                            case "BATS_BYX":
                                return "Route to BATS-BYX";
                            case "BATS_BZX":
                                return "Route to BATS-BZX";
                            case "LavaFlow":
                                return "Route to LavaFlow";
                            case "CBSX":
                                return "Route to CBSX";
                            case "AMEX":
                                return "Route to AMEX";
                            case "NSX":
                                return "Route to NSX";
                        }
                        break;
                    case "BYX":
                        switch (sAPIValue)
                        {
                            case "ARCA":
                                return "BYX, then ARCA";
                            case "BYX":
                                return "BYX";
                            case "NSX":
                                return "BYX, then NSX";
                            case "EDGA":
                                return "BYX, then EDGA";
                            case "BATS":
                                return "BYX, then BATS";
                            case "EDGX":
                                return "BYX, then EDGX";
                            case "Boston":
                                return "BYX, then Boston";
                            case "LavaFlow":
                                return "BYX, then LavaFlow";
                            case "Chicago":
                                return "BYX, then Chicago";
                            case "NASDAQ":
                                return "BYX, then NASDAQ";
                            case "BYX_POST":
                                return "BYX, post only";
                            case "ALL":
                                return "BYX, then All";
                            case "RECYCLE":
                                return "BYX, then All and Recycle";
                            case "TRAC":
                                return "BYX, then TRAC";
                            case "AMEX":
                                return "BYX, then AMEX";
                            case "DATA":
                                return "BYX, then DATA";
                            case "CBOE":
                                return "BYX, then CBOE";
                            case "Philadelphia":
                                return "BYX, then Philadelphia";
                            case "NYSE":
                                return "BYX, then NYSE";
                        }
                        break;
                }
                // Reached for unknown exchanges, unknown codes within a known exchange, and ARCA
                // routes other than "gs".
                return sAPIValue;
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
                return sAPIValue;
            }
        }

        /// <summary>
        /// Fills the venue combo and, when oComboPeg is given, the peg combo for the exchange. It
        /// can then reselect what was chosen before. ARCA lists venues only for the "gs" route and
        /// clears the peg list. An exchange with no case leaves both combos untouched, neither
        /// cleared nor refilled.
        /// </summary>
        public static void PopulateVenue(String sExchange, String sRoute, ComboBox oCombo, ComboBox oComboPeg, bool bKeepSelection = false)
        {
            try
            {
                String sVenue = null;
                String sVenuePeg = null;
                if (bKeepSelection)
                {
                    // Uses Text instead of SelectedItem, so the saved value is whatever the combo
                    // shows before the items are replaced.
                    sVenue = oCombo.Text;
                    sVenuePeg = oComboPeg.Text;
                }

                switch (sExchange)
                {
                    case "ARCA":
                        if (oComboPeg != null)
                        {
                            oComboPeg.Items.Clear();
                        }
                        oCombo.Items.Clear();
                        // Every ARCA item here has the "GS, then " prefix that GetAPITradingVenue
                        // strips off for the "gs" route. Any other ARCA route leaves the venue
                        // list empty.
                        if (sRoute == "gs")
                        {
                            oCombo.Items.Add("GS, then BRUT");
                            oCombo.Items.Add("GS, then BTRADE");
                            oCombo.Items.Add("GS, then NYSE");
                            oCombo.Items.Add("GS, then AMEX");
                            oCombo.Items.Add("GS, then ARCA");
                            oCombo.Items.Add("GS, then GS AMERICAS");
                            oCombo.Items.Add("GS, then GSEC SIGMA");
                            oCombo.Items.Add("GS, then GSEC SIGMA-X");
                            oCombo.Items.Add("GS, then Boston");
                            oCombo.Items.Add("GS, then Chicago");
                            oCombo.Items.Add("GS, then Philadelphia");
                            oCombo.Items.Add("GS, then NSX");
                            oCombo.Items.Add("GS, then TRAC");
                            oCombo.Items.Add("GS, then DATA");
                            oCombo.Items.Add("GS, then LavaFlow");
                            oCombo.Items.Add("GS, then BATS");
                            oCombo.Items.Add("GS, then EDGA");
                            oCombo.Items.Add("GS, then EDGX");
                            oCombo.Items.Add("GS, then INET/NASDAQ");
                        }
                        break;
                    case "BATS":
                        if (oComboPeg != null)
                        {
                            oComboPeg.Items.Clear();
                            oComboPeg.Items.Add("BATS");
                            oComboPeg.Items.Add("BATS, post only");
                        }
                        oCombo.Items.Clear();
                        // The order matches the cases in GetAPITradingVenue and
                        // GetDisplayTradingVenue, so each text here converts to a code and back to
                        // the same text.
                        oCombo.Items.Add("BATS, then ARCA");
                        oCombo.Items.Add("BATS");
                        oCombo.Items.Add("BATS, then NSX");
                        oCombo.Items.Add("BATS, then EDGA");
                        oCombo.Items.Add("BATS, then BYX");
                        oCombo.Items.Add("BATS, then EDGX");
                        oCombo.Items.Add("BATS, then Boston");
                        oCombo.Items.Add("BATS, then LavaFlow");
                        oCombo.Items.Add("BATS, then Chicago");
                        oCombo.Items.Add("BATS, then NASDAQ");
                        oCombo.Items.Add("BATS, post only");
                        oCombo.Items.Add("BATS, then All");
                        oCombo.Items.Add("BATS, then All and Recycle");
                        oCombo.Items.Add("BATS, then TRAC");
                        oCombo.Items.Add("BATS, then AMEX");
                        oCombo.Items.Add("BATS, then DATA");
                        oCombo.Items.Add("BATS, then CBOE");
                        oCombo.Items.Add("BATS, then Philadelphia");
                        oCombo.Items.Add("BATS, then NYSE");
                        break;
                    case "BYX":
                        if (oComboPeg != null)
                        {
                            oComboPeg.Items.Clear();
                            oComboPeg.Items.Add("BYX");
                            oComboPeg.Items.Add("BYX, post only");
                        }
                        oCombo.Items.Clear();
                        oCombo.Items.Add("BYX, then ARCA");
                        oCombo.Items.Add("BYX");
                        oCombo.Items.Add("BYX, then NSX");
                        oCombo.Items.Add("BYX, then EDGA");
                        oCombo.Items.Add("BYX, then BATS");
                        oCombo.Items.Add("BYX, then EDGX");
                        oCombo.Items.Add("BYX, then Boston");
                        oCombo.Items.Add("BYX, then LavaFlow");
                        oCombo.Items.Add("BYX, then Chicago");
                        oCombo.Items.Add("BYX, then NASDAQ");
                        oCombo.Items.Add("BYX, post only");
                        oCombo.Items.Add("BYX, then All");
                        oCombo.Items.Add("BYX, then All and Recycle");
                        oCombo.Items.Add("BYX, then TRAC");
                        oCombo.Items.Add("BYX, then AMEX");
                        oCombo.Items.Add("BYX, then DATA");
                        oCombo.Items.Add("BYX, then CBOE");
                        oCombo.Items.Add("BYX, then Philadelphia");
                        oCombo.Items.Add("BYX, then NYSE");
                        break;
                    case "EDGX":
                        if (oComboPeg != null)
                        {
                            oComboPeg.Items.Clear();
                            oComboPeg.Items.Add("EDGX");
                            oComboPeg.Items.Add("EDGX, post only");
                        }
                        oCombo.Items.Clear();
                        // Every text listed here has a case in GetAPITradingVenue and a reverse
                        // case under EDGX in GetDisplayTradingVenue.
                        oCombo.Items.Add("EDGX");
                        oCombo.Items.Add("EDGX, post only");
                        oCombo.Items.Add("EDGX, then All");
                        oCombo.Items.Add("EDGX, agressive");
                        oCombo.Items.Add("EDGX, super agressive");
                        oCombo.Items.Add("Route to EDGA");
                        oCombo.Items.Add("Route to CHX");
                        oCombo.Items.Add("Route to NYSE");
                        oCombo.Items.Add("Route to NYSE-ARCA");
                        oCombo.Items.Add("Route to NYSE-MKT");
                        oCombo.Items.Add("Route to NASDAQ");
                        oCombo.Items.Add("Route to NASDAQ-BX");
                        oCombo.Items.Add("Route to NASDAQ-PSX");
                        oCombo.Items.Add("Route to BATS-BYX");
                        oCombo.Items.Add("Route to BATS-BZX");
                        break;
                }
                // A saved text that is no longer in the new list leaves the selection null, and
                // the first item is chosen instead. An empty list, such as ARCA on a route other
                // than "gs", ends with no selection.
                if (bKeepSelection)
                {
                    oCombo.SelectedItem = sVenue;
                    oComboPeg.SelectedItem = sVenuePeg;
                    if (oCombo.SelectedItem == null && oCombo.Items.Count > 0)
                    {
                        oCombo.SelectedIndex = 0;
                    }
                    if (oComboPeg.SelectedItem == null && oComboPeg.Items.Count > 0)
                    {
                        oComboPeg.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
	}
}
