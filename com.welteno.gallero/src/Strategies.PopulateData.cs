/*
 * Builds the option chain for one underlying on a trading form and handles replies to strategy
 * creation. Request methods ask for option exchanges, expiries and strikes. Reply handlers fill
 * the exchange combo, the expiry tabs and a store of put and call symbols kept per root symbol and
 * per strike. The handlers re-enter themselves on the UI thread before they touch controls or
 * shared collections. PopulateData turns the stored options for the chosen root into grid rows and
 * records each row by token and by strike so later market updates can find it. It then switches
 * the grid header between a calls/puts layout and a binary layout.
 */
namespace com.welteno.gallero {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    using Xceed.Grid;
    using Xceed.Editors;

    public partial class Strategies : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        #region CreateStrategy
        /// <summary>
        /// Sends a follow-up lookup for a strategy symbol whose creation came back with an error.
        /// The request asks for that symbol on the current option exchange, and the error text is
        /// handed to putBRDRequest with it. The pending leg ratios are cleared first, so none from
        /// the failed attempt stay behind. The request is kept in PRI_oRqs only when putBRDRequest
        /// returns 1.
        /// </summary>
        private void ValidateSymbolCreationError(string sSymbol, string sError)
        {
            try
            {
                PRI_oLegRatios.Clear();
                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = ClientRequests.MRV_STRATEGY_KOI;

                OmneRequestParams oRp = new OmneRequestParams();
                // The exchange is the option exchange chosen in the exchange combo, not the
                // underlying's exchange.
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.EXCHANGE;
                oRp.PUB_sValue = PRI_sOptExchange;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.SYMBOL;
                oRp.PUB_sValue = sSymbol;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.SEARCH_CONDITION;
                // The search condition is sent as the decimal text of this literal.
                oRp.PUB_sValue = (54326).ToString();
                oRi.PUB_oRequestParams.Add(oRp);
                
                if (1 == AppMain.PUB_oOmneConn.putBRDRequest(
                    oRi, this as RqCb, sError, out PRI_oRequest
                    )) {
                    PRI_oRqs.Add(PRI_oRequest);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Shows the first ERROR_INFO entry of a failed reply. A reply with no ERROR_INFO field
        /// shows nothing.
        /// </summary>
        private void CreateFailed(OMNM oMnm)
        {
            try
            {
                // BeginInvoke queues the call on the UI thread and returns without waiting. The
                // re-entered call then finds InvokeRequired false and goes on to the message box.
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<OMNM>(CreateFailed), new object[] { oMnm });
                    return;
                }

                if (0 < oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ERROR_INFO))
                {
                    AppMain.pMessage(oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ERROR_INFO, 0));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region PopulateEquityOptions - Handler
        /// <summary>
        /// Takes one option-contract reply and files it under its root symbol and strike in
        /// PRI_oOptByProduct. Each strike entry has separate put and call slots for American and
        /// European style. A put and a call at the same strike and root share one entry, so a later
        /// reply fills the other slot of an entry that already exists. Replies for another expiry,
        /// another underlying or another option exchange are dropped, which is why PRI_sExpiry,
        /// PRI_sRealSymbol and PRI_sOptExchange must be set before the request goes out.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    try
                    {
                        // Invoke blocks the calling thread until the UI thread has run the
                        // handler. Any exception thrown while marshalling is discarded here, and
                        // the method returns either way.
                        Invoke(new OmnmWrap(HandleData), new object[] { oMnm });
                    }
                    catch { }
                    return;
                }
                // The expiry filter also drops replies that arrive for an earlier expiry after the
                // user has moved on to another one.
                if (oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.EXPIRATION_DATE, 0) != PRI_sExpiry)
                {
                    return;
                }
                if (0 < oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.OPRA_EXT_SETTLEMENT))
                {
                    if (EVT_OPTIONS ==
                        oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.OPRA_EXT_SETTLEMENT, 0))
                    {
                        // we are not allowing binary options
                        return;
                    }
                }               
                string sStrike = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.STRIKE_PRICE, 0);
                string sPutCall = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.PUT_CALL_INDICATOR, 0);
                // The strike text is parsed with the current culture. If it does not parse, the
                // exception is logged by the outer catch and the contract is skipped.
                double dStrike = Convert.ToDouble(sStrike);

                string sSymbol = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.SYMBOL, 0);
                string sExch = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.EXCHANGE, 0);
                string sRootSym = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.SHC_SR_ROOT_SYMBOL, 0);

                if (PRI_sRealSymbol != oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.UNDERLYING, 0) ||
                    PRI_sOptExchange != sExch) return;

                EquityOptData oEqOpt;
                OptData oOpt;
                // Root symbols are created on first sight. For example, two roots under one
                // underlying produce two OptData entries, and each entry gets its own product menu
                // item later.
                if(!PRI_oOptByProduct.TryGetValue(sRootSym, out oOpt)){
                    oOpt = new OptData();
                    PRI_oOptByProduct.Add(sRootSym, oOpt);
                }
                if (!oOpt.PRI_oOptions.ContainsKey(dStrike))
                {
                    oEqOpt = new EquityOptData();
                    oOpt.PRI_oOptions[dStrike] = oEqOpt;

                    // The strike is kept twice: in the text form the API sent, and converted to
                    // the underlying's tick format for display.
                    oEqOpt[EquityOptPos.StrikeAPI] = sStrike;
                    oEqOpt[EquityOptPos.StrikeQ] = CalTick.GetInTickFormat(PRI_sUnderToken, sStrike);
                }
                else{
                    oEqOpt = oOpt.PRI_oOptions[dStrike]; 
                }
                // A contract counts as European only when EXERCISE_STYLE is present and equals
                // "European". A missing or different value falls to the American slots.
                if (0 < oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.EXERCISE_STYLE) &&
                    oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.EXERCISE_STYLE, 0) == "European")
                {
                    // These flags record which styles exist across everything received so far.
                    // PopulateData uses them to decide whether to show the style radio buttons.
                    PRI_bEuropeanExists = true;                    
                    switch (sPutCall)
                    {
                        case PUT:
                            {
                                oEqOpt[EquityOptPos.PutE] = sSymbol;
                                // Each token is built from the exchange and symbol. PopulateData
                                // later uses it as the key for market-store lookups and for the
                                // row maps.
                                oEqOpt[EquityOptPos.PutTokenE] = AppMain.generateToken(
                                    sExch, sSymbol
                                    );
                                break;
                            }
                        case CALL:
                        // Any indicator that is not PUT, including an empty or unknown one, is
                        // stored in the call slot.
                        default:
                            {
                                oEqOpt[EquityOptPos.CallE] = sSymbol;
                                oEqOpt[EquityOptPos.CallTokenE] = AppMain.generateToken(
                                    sExch, sSymbol
                                    );
                                break;
                            }
                    }
                }
                else{
                    PRI_bAmericanExists = true;

                    switch (sPutCall)
                    {
                        case PUT:
                            {
                                oEqOpt[EquityOptPos.Put] = sSymbol;
                                oEqOpt[EquityOptPos.PutToken] = AppMain.generateToken(
                                    sExch, sSymbol
                                    );
                                break;
                            }
                        case CALL:
                        default:
                            {
                                oEqOpt[EquityOptPos.Call] = sSymbol;
                                oEqOpt[EquityOptPos.CallToken] = AppMain.generateToken(
                                    sExch, sSymbol
                                    );
                                break;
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
        /// Handles two kinds of lookup reply. A reply that carries expiration dates rebuilds the
        /// expiry tabs. Otherwise, a reply that carries exchanges fills the option-exchange combo
        /// and can trigger the expiry request. A reply with neither field does nothing. Replies
        /// that arrive before the grid has a window handle are ignored.
        /// </summary>
        private void HandleDataKeys(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    try
                    {
                        Invoke(new OmnmWrap(HandleDataKeys), new object[] { oMnm });
                    }
                    catch { }
                    return;
                }                
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }
                int iKeys;
                string sValue;
                string sInner;
                // The reference date for expiry formatting is the current UTC time shifted back
                // nine hours, keeping only the date. At 05:00 UTC on a given day this gives the
                // previous day, and from 09:00 UTC it gives the same day.
                DateTime oTN = DateTime.Now;
                oTN = oTN.ToUniversalTime();
                oTN = oTN.AddHours(-9);
                DateTime oNY = oTN.Date;

                if(0 < (iKeys = oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.EXPIRATION_DATE)))
                {
                    // Only the first UNDERLYING entry is checked. If it differs from the current
                    // symbol, the whole reply is ignored.
                    if (oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.UNDERLYING, 0) != PRI_sRealSymbol)
                    {
                        return;
                    }

                    for (int i = 0; i < iKeys; i++)
                    {
                        sValue = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.EXPIRATION_DATE, i);

                        // Expiries already known are skipped, so repeated replies add only new
                        // dates. A date whose formatted text comes back empty is never added, so
                        // it gets no tab.
                        if (!PRI_oExpiries.ContainsKey(sValue))
                        {
                            sInner = PRI_oDateFormater.GetFormatted(
                                sValue, "dd-MMM-yy",
                                "MMM-yy", oNY
                                );
                            if (!string.IsNullOrEmpty(sInner))
                            {
                                PRI_oExpiries.Add(sValue, sInner);
                            }
                        }
                    }
                    // The tab strip is hidden while every tab is removed and re-added from
                    // PRI_oExpiries. The tabs therefore follow the collection's index order rather
                    // than the order of this reply.
                    PRI_oTbExpiry.Visible = false;
                    if (0 < PRI_oTbExpiry.TabPages.Count)
                    {
                        PRI_oTbExpiry.TabPages.Clear();
                    }
                    for (int i = 0; i < PRI_oExpiries.Count; i++)
                    {
                        PRI_oTbExpiry.TabPages.Add(
                            new TabPage(PRI_oExpiries.GetByIndex(i) as string)
                            );
                    }
                    // No tab is selected by default. A saved expiry, for example one restored from
                    // settings, selects its tab only if that expiry is present. It is then cleared
                    // so the restore happens only once.
                    PRI_oTbExpiry.SelectedIndex = -1;
                    PRI_oTbExpiry.Visible = true;
                    if (!MainFrame.IsEmpty(PRI_sSvExpiry) &&
                        PRI_oExpiries.ContainsKey(PRI_sSvExpiry))
                    {
                        PRI_oTbExpiry.SelectedIndex =
                            PRI_oExpiries.IndexOfKey(PRI_sSvExpiry);
                        PRI_sSvExpiry = null;
                    }
                }
                else if(0 < (iKeys = oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.EXCHANGE)))
                {
                    PRI_oCbExchange.Items.Clear();
                    for (int i = 0; i < iKeys; i++)
                    {
                        sValue = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.EXCHANGE, i);
                        // Exchanges that fail the entitlement check never reach the combo.
                        if (EntitlementInfo.ValidateExchange(sValue))
                        {
                            PRI_oCbExchange.Items.Add(sValue);
                        }
                    }
                    // A saved exchange wins when it is in the filtered list. The saved value is
                    // cleared even when it is missing, and in that case no exchange is selected
                    // and no expiries are requested.
                    if (!MainFrame.IsEmpty(PRI_sSvUExchange))
                    {
                        if (PRI_oCbExchange.FindStringExact(PRI_sSvUExchange) != -1)
                        {
                            PRI_oCbExchange.SelectedItem = PRI_sSvUExchange;
                            PRI_sOptExchange = PRI_sSvUExchange;
                            AssignDuration(PRI_oCbExchange.Text); 
                            GetExpiries();
                        }
                        PRI_sSvUExchange = null;
                        // The exchange combo and its label are hidden when there is one exchange
                        // or none. This visibility is set only on the saved-exchange path.
                        if (1 >= PRI_oCbExchange.Items.Count)
                        {
                            PRI_oCbExchange.Visible = false;
                            PRI_oLblOptExchange.Visible = false;
                        }
                        else
                        {
                            PRI_oCbExchange.Visible = true;
                            PRI_oLblOptExchange.Visible = true;
                        }
                    }
                    else if(0 < PRI_oCbExchange.Items.Count)
                    {
                        PRI_oCbExchange.SelectedIndex = 0;
                        PRI_sOptExchange = PRI_oCbExchange.Items[0] as string;
                        AssignDuration(PRI_oCbExchange.Text);
                        GetExpiries();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Underlying Symbol
        /// <summary>
        /// Shows the underlying as symbol, separator and exchange, for example "ABC" + "." + "XYZ",
        /// and keeps the same text in Tag. The box is then resized to fit it.
        /// </summary>
        private void UpdateUSymbol()
        {
            try
            {
                PRI_oTxtSymbol.Text = PRI_sSymbol +
                    AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() +
                    PRI_sExchange;
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
                SetTextBox();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Sizes the symbol panel to the measured text width, with a minimum of 120 pixels, and
        /// places the description label after it. A text 150 wide gives a 150 panel and an 8-pixel
        /// gap. A text 90 wide gives a 120 panel and a 4-pixel gap.
        /// </summary>
        private void SetTextBox()
        {
            try
            {
                int iWidth;
                using (Graphics oG = PRI_oTxtSymbol.CreateGraphics())
                {
                    iWidth = (int)oG.MeasureString(
                        PRI_oTxtSymbol.Text, PRI_oTxtSymbol.Font
                        ).Width;
                    if (120 < iWidth)
                    {
                        PRI_oPnlSymbol.Width = iWidth;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 8;
                    }
                    else
                    {
                        PRI_oPnlSymbol.Width = 120;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Right + 4;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region CreateStrategy - Handler
        /// <summary>
        /// Handles the reply to a strategy-creation request. A reply with no symbol is ignored. A
        /// reply with an error starts a follow-up lookup of that symbol instead of updating the
        /// labels. On success the new symbol is written to the row and labels, and
        /// DecideAlreadyExists checks it against the current option exchange.
        /// </summary>
        private void OnCreateStrategy(OMNM oMnm)
        {
            try
            {
                if (InvokeRequired)
                {
                    try
                    {
                        // Unlike HandleData, this queues the call with BeginInvoke, so the reply
                        // thread does not wait for the UI to process it.
                        BeginInvoke(new Action<OMNM>(OnCreateStrategy), new object[] { oMnm });
                    }
                    catch { }
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }
                if (0 == oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.SYMBOL))
                {
                    return;
                }
                string sSymbol = oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.SYMBOL, 0);
                if (0 < oMnm.OMgetFieldCount((int)OmneFieldDictionary.FIELD.ERROR_INFO))
                {
                    ValidateSymbolCreationError(
                        sSymbol,
                        oMnm.OMgetDataString((int)OmneFieldDictionary.FIELD.ERROR_INFO, 0) +
                        "\n\nPress OK to see " + sSymbol + " in the Strategies"
                        );
                    return;
                }
                PRI_oTRow.Text = sSymbol;
                PRI_oLblSynthetic.Text = sSymbol;
                PRI_oLblStrategySymbol.Text = sSymbol;
                DecideAlreadyExists(PRI_oLblStrategySymbol.Text, PRI_sOptExchange, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region PopulateInitialData
        /// <summary>
        /// Requests reference data for every header row whose Tag holds a token string, and then
        /// for the synthetic token if one is set. Rows with no token string are skipped.
        /// </summary>
        private void LoadRefData()
        {
            try
            {
                foreach (Row oRow in PRI_oGdO.HeaderRows)
                {
                    string sToken = oRow.Tag as string;
                    if (null == sToken) continue;

                    AppMain.PUB_oOmneConn.RqLoadRefData(sToken);
                }
                if (null != PRI_sSynToken)
                {
                    AppMain.PUB_oOmneConn.RqLoadRefData(PRI_sSynToken);
                }       
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Builds the product menu from every root symbol collected by HandleData and shows the
        /// options of one root in the grid. That root is the saved product if it is still present,
        /// and otherwise the first one. For roots [A, B, C], a saved "B" gives index 1. A saved
        /// "Z", or none, gives index 0. The saved product is cleared after one use. Nothing happens
        /// when no roots have been received.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                if (InvokeRequired)
                {
                    try
                    {
                        Invoke(new MethodInvoker(PopulateData));
                    }
                    catch { }
                    return;
                }
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }                
                string sValue;
                int iSvProduct = -1;
                if (0 == PRI_oOptByProduct.Count)
                {
                    return;
                }
                if (null != PRI_sSvProduct)
                {
                    iSvProduct = PRI_oOptByProduct.IndexOfKey(PRI_sSvProduct);
                    PRI_sSvProduct = null;
                }
                if (-1 == iSvProduct)
                {
                    iSvProduct = 0;
                }
                // Menu items follow the index order of PRI_oOptByProduct, so the position found by
                // IndexOfKey matches the item checked here.
                for(int i = 0; i < PRI_oOptByProduct.Count; i++)
                {
                    sValue = PRI_oOptByProduct.Keys[i];
                    ToolStripMenuItem oTsmi = new ToolStripMenuItem(
                        GetPDesc(sValue), null, 
                        new EventHandler(oMnuProduct_Click)
                        );
                    oTsmi.Tag = sValue;
                    PRI_oMnuProduct.Items.Add(oTsmi);

                    if (i == iSvProduct)
                    {
                        SelectProduct(oTsmi);
                    }
                }
                PRI_oLblProductList.Visible = true;
                // PRI_sSelProduct must match the populated root, because the menu click handler
                // compares against it to skip a re-click on the current product.
                PRI_sSelProduct = PRI_oOptByProduct.Keys[iSvProduct];
                PopulateData(PRI_oOptByProduct.Values[iSvProduct]);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Returns the product with its description appended as "product - description" when the
        /// product store has a record for the option-exchange token. The description is the
        /// record's field at position 2. It returns the bare product when there is no record, the
        /// description is empty, or the lookup throws.
        /// </summary>
        private string GetPDesc(string sProduct)
        {
            try
            {
                string sToken = AppMain.generateToken(
                    PRI_sOptExchange, sProduct
                    );
                ProductRecord oPR;
                if (AppMain.PUB_oProductStore.Contains(sToken, out oPR))
                {
                    string sDesc = oPR.Get(2);
                    if (!string.IsNullOrEmpty(sDesc))
                    {
                        return sProduct + " - " + sDesc;
                    }
                }
                return sProduct;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return sProduct;
            }
        }
        /// <summary>
        /// Switches the grid to another root symbol. A click on the root already shown does
        /// nothing. Otherwise the clicked item is checked and all others are unchecked. If the root
        /// is in the store, the option grid is cleared and then rebuilt from that root's data.
        /// </summary>
        private void oMnuProduct_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripMenuItem oTsmi = oSender as ToolStripMenuItem;
                if (oTsmi.Tag as string == PRI_sSelProduct)
                {
                    return;
                }

                PRI_sSelProduct = oTsmi.Tag as string;
                OptData oOd;
                foreach (ToolStripMenuItem oInnerTsmi in PRI_oMnuProduct.Items)
                {
                    if (oInnerTsmi == oTsmi)
                    {
                        SelectProduct(oTsmi);
                    }
                    else
                    {
                        oInnerTsmi.Checked = false;
                    }
                }
                // ClearOptGrid runs before the rebuild so rows from the previous root do not stay
                // next to the new ones.
                if (PRI_oOptByProduct.TryGetValue(PRI_sSelProduct, out oOd))
                {
                    ClearOptGrid(true, true, false);
                    PopulateData(oOd);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Marks a menu item as selected and shows its text in the product label. The label is
        /// centred on the form: a form 800 wide with a label 200 wide puts the label at left 300.
        /// </summary>
        private void SelectProduct(ToolStripMenuItem oItem)
        {
            try
            {
                PRI_oLblProductList.Text = oItem.Text;
                oItem.Checked = true;
                PRI_oLblProductList.Left =(int)(this.Width / 2.0 - this.PRI_oLblProductList.Width / 2.0);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Adds one grid row per strike that has a put or a call in the chosen exercise style. Each
        /// row is recorded by strike in PRI_oTags, and by token in PRI_oPutTags or PRI_oCallTags,
        /// and cached market data is applied at once. PRI_dStrikes is then replaced with the
        /// strikes shown, in display order. Finally the binary layout, the last selected row, the
        /// trade-price location, colours and leg highlights are refreshed.
        /// </summary>
        private void PopulateData(OptData oOptData)
        {
            try
            {
                if (!this.PRI_oGrid.IsHandleCreated)
                {
                    return;
                }
                DataRow oDr;
                double dStrike;
                EquityOptData oEqOpt;
                string sSymbol;
                string sToken = null;

                // The style radio buttons are shown only when both styles exist. The panel itself
                // is always shown. When only one style exists, its button is checked here, so the
                // slot choice below follows the data.
                if (PRI_bAmericanExists && PRI_bEuropeanExists)
                {
                    PRI_oRdAmerican.Visible = PRI_bAmericanExists;
                    PRI_oRdEuropean.Visible = PRI_bEuropeanExists;
                }
                else
                {
                    PRI_oRdAmerican.Visible = false;
                    PRI_oRdEuropean.Visible = false;
                }
                PRI_oPnlOptStyle.Visible = true;
                if(PRI_bAmericanExists && !PRI_bEuropeanExists)
                {
                    PRI_oRdAmerican.Checked = true;
                }
                else if(!PRI_bAmericanExists && PRI_bEuropeanExists)
                {
                    PRI_oRdEuropean.Checked = true;
                }
                Cell oC;
                EquityOptPos oPut;
                EquityOptPos oCall;
                EquityOptPos oPutT;
                EquityOptPos oCallT;
                // The checked radio button chooses which set of slots is read: the American put,
                // call and token slots, or the European ones. PRI_bEuropean records that choice
                // for other code.
                if (PRI_oRdAmerican.Checked)
                {
                    oPut = EquityOptPos.Put;
                    oCall = EquityOptPos.Call;
                    oPutT = EquityOptPos.PutToken;
                    oCallT = EquityOptPos.CallToken;
                    PRI_bEuropean = false;
                }
                else
                {
                    oPut = EquityOptPos.PutE;
                    oCall = EquityOptPos.CallE;
                    oPutT = EquityOptPos.PutTokenE;
                    oCallT = EquityOptPos.CallTokenE;
                    PRI_bEuropean = true;
                }
                int j;
                Strikes oStrikes;
                List<double> oDSs = new List<double>();

                // PRI_dStrikes still holds the previous run's strikes when it is passed here. It
                // is reassigned only after the loop.
                AddToGlobalStrikes(
                    PRI_sUnderToken, PRI_sExpiry, PRI_dStrikes,
                    oOptData.PRI_oOptions, out oStrikes);

                int iEnd = oOptData.PRI_oOptions.Count - 1;
                // Rows are added in index order, or in reverse when PRI_bDescending is set. With
                // strikes [10, 20, 30] this gives 10, 20, 30 or 30, 20, 10.
                for (int i = 0; i <= iEnd; i++)
                {
                    if(!PRI_bDescending){
                        j = i;
                    }
                    else{
                        j = iEnd - i;
                    }
                    dStrike = oOptData.PRI_oOptions.Keys[j];
                    oEqOpt = oOptData.PRI_oOptions[dStrike];
                    // A strike whose only contracts are in the other exercise style gets no row,
                    // and it is left out of PRI_dStrikes.
                    if (null != oEqOpt[oPut] || 
                        null != oEqOpt[oCall])
                    {
                        oDSs.Add(dStrike);
                        oDr = PRI_oGrid.DataRows.AddNew();
                        oDr.Tag = dStrike;

                        // A border-paint handler is attached to the strike cell of each new row.
                        foreach (Cell oInnerC in oDr.Cells)
                        {
                            if (oInnerC.FieldName == "Strike")
                            {
                                (oInnerC as CustomDataCell).OnBorderPaint +=new CustomDataCell.BorderPaintEventHandler(oStrikPrice_OnBorderPaint);
                            }
                        }
                        oDr.Cells["Strike"].Value = dStrike.ToString();
                        // Columns whose names end in a space ("Symbol ", "Bid ", "Ask ") are the
                        // put side. The same names without the space are the call side. A side
                        // with no contract gets the inactive colour on its bid and ask cells.
                        if (null != (sSymbol = oEqOpt[oPut] as string))
                        {
                            sToken = oEqOpt[oPutT] as string;
                            oC = oDr.Cells["Symbol "];
                            oC.Value = sSymbol;
                            oC.Tag = sToken;

                            oDr.Cells["Bid "].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                            oDr.Cells["Ask "].BackColor = AppMain.PUB_oGlobalOptions.AskColor;
                            // Each row is recorded under its token, so a later market update for
                            // that token can find the row. A token seen again points to the newest
                            // row.
                            PRI_oPutTags[sToken] = oDr;

                            MarketRecord oMr;
                            if (AppMain.PUB_oMarketStore.Contains(sToken, out oMr))
                            {
                                UpdatePutRow(sToken, oMr, oDr);
                            }
                        }
                        else
                        {
                            oDr.Cells["Bid "].BackColor = 
                                AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                            oDr.Cells["Ask "].BackColor =
                                AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        }
                        if (null != (sSymbol = oEqOpt[oCall] as string))
                        {
                            sToken = oEqOpt[oCallT] as string;
                            oC = oDr.Cells["Symbol"];
                            oC.Value = sSymbol;
                            oC.Tag = sToken;

                            oDr.Cells["Bid"].BackColor = AppMain.PUB_oGlobalOptions.BidColor;
                            oDr.Cells["Ask"].BackColor = AppMain.PUB_oGlobalOptions.AskColor;

                            PRI_oCallTags[sToken] = oDr;

                            MarketRecord oMr;
                            if (AppMain.PUB_oMarketStore.Contains(sToken, out oMr))
                            {
                                UpdateCallRow(sToken, oMr, oDr);
                            }                        
                        }
                        else
                        {
                            oDr.Cells["Bid"].BackColor =
                                AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                            oDr.Cells["Ask"].BackColor =
                                AppMain.PUB_oGlobalOptions.InactiveAreaColor;
                        }
                        // EndEdit commits the row before it is recorded by strike.
                        oDr.EndEdit();
                        PRI_oTags[dStrike] = oDr;
                    }
                }
                PRI_dStrikes = new double[oDSs.Count];
                oDSs.CopyTo(PRI_dStrikes);

                // The binary layout is chosen when PRI_oPutTags holds no entries at this point.
                ForBinaryOptions(0 == PRI_oPutTags.Count);
       
                // A row remembered before the rebuild is reselected once and then forgotten.
                if (null != PRI_oLastRow)
                {
                    ChangeSymbol(PRI_oLastRow);
                    PRI_oLastRow = null;
                }
                UpdateTradeLoc();
                UpdateClickableColors();
                UpdateStrikeHighlight();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Reapplies the strike highlight for every leg in PRI_oLegs, in index order, after the
        /// rows have been rebuilt.
        /// </summary>
        private void UpdateStrikeHighlight()
        {
            try
            {
                string sKey;
                for (int i = 0; i < PRI_oLegs.Count; i++)
                {
                    sKey = PRI_oLegs.Keys[i];
                    UpdateStrikeHighlight(sKey, PRI_oLegs[sKey]);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region For Binary Options
        /// <summary>
        /// Switches the header and the put-side columns between the binary layout and the
        /// calls/puts layout. If the call caption already matches the requested layout, it returns
        /// before touching the columns. Columns are therefore only changed when the layout actually
        /// switches.
        /// </summary>
        private void ForBinaryOptions(bool bBinary)
        {
            try
            {
                ColumnEx oCe;
                CustomColumnManagerRow oCmr =
                    PRI_oGrid.FixedHeaderRows[0] as CustomColumnManagerRow;
                if (bBinary)
                {
                    if(oCmr.CallCaption == "Binary Options")
                    {
                        return;
                    }
                    oCmr.CallCaption = "Binary Options";
                    oCmr.PutCaption = "";
                    oCmr.Invalidate();
                }
                else
                {
                    if (oCmr.CallCaption == "Calls")
                    {
                        return;
                    }
                    oCmr.CallCaption = "Calls";
                    oCmr.PutCaption = "Puts";
                    oCmr.Invalidate();
                }

                // Every column from PRI_iPutStart to the end is hidden and marked DoNotShow in
                // binary mode. When switching back, each column returns to its default visibility
                // rather than to any state a user chose.
                for (int i = this.PRI_iPutStart; i < PRI_oGrid.Columns.Count; i++)
                {
                    oCe = PRI_oGrid.Columns[i] as ColumnEx;
                    if (bBinary)
                    {
                        oCe.DoNotShow = true;
                        oCe.Visible = false;
                    }
                    else
                    {
                        oCe.DoNotShow = false;
                        oCe.Visible = oCe.DefaultVisibility;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion

        #region Marketdata - Event Handlers
        /// <summary>
        /// Refreshes the underlying trade price marker once strikes are shown and an underlying
        /// token exists. SetUTradePrice is called only when the last trade price is non-empty and
        /// differs from PRI_sLastPrice, so repeated ticks at the same price do nothing.
        /// </summary>
        private void UpdateTradeLoc()
        {
            try
            {            
                if (null == PRI_dStrikes)
                {
                    return;
                }
                if (0 == PRI_dStrikes.Length)
                {
                    return;
                }
                if (null == PRI_sUnderToken)
                {
                    return;
                }

                string sNum = MainFrame.getMarketField(PRI_sUnderToken, MarketDataPositions.LAST_TRADE_PRICE);
                if (0 < sNum.Length && sNum != PRI_sLastPrice)
                {
                    SetUTradePrice(sNum);
                }                  
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #region New Subscription Methods
        private void AddToCallRTagList(string sExchange,
            string sSymbol, string sToken, Row oRow)
        {
        }
        /// <summary>
        /// Changes the underlying's subscription counts: first the overall count, then a count for
        /// each of the listed quote fields. Every call gets the same oWatch and the same market
        /// record. The record is looked up first, and the result of that lookup is not checked.
        /// </summary>
        private void ChangeUSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try{
                string sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oUMr;

                AppMain.PUB_oMarketStore.Contains(sToken, out oUMr);
                MainFrame.ChangeSubCount(sSymbol, sExchange, oUMr, oWatch);
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.HIGH,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.LOW,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.BID, false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.ASK, false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.TOTALTRADEVOLUME,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.CHANGE,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.PERCENT_CHANGE,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.NETCHANGE,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.OPENPRICE,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.OPENINTEREST,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.CLOSEPRICE,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.CAP,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.TRADING_SESSION_STATUS,
                    false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.ASK_SIZE, false, oWatch
                    );
                MainFrame.ChangeSubCount(
                    sSymbol, sExchange, oUMr, (int)OmneFieldDictionary.FIELD.BID_SIZE, false, oWatch
                    );
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Changes the subscription count for option data filtered by the current underlying and
        /// expiry. Because it reads PRI_sRealSymbol and PRI_sExpiry when called, calling it after
        /// GetStrikes has changed the expiry targets the new expiry.
        /// </summary>
        private void ChangeOptSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                MainFrame.ChangeSubCount(sSymbol, sExchange, new int[]{
                    (int)OmneFieldDictionary.FIELD.UNDERLYING, (int)OmneFieldDictionary.FIELD.EXPIRATION_DATE
                },
                new string[]{
                    PRI_sRealSymbol, PRI_sExpiry
                }, true, oWatch
                );
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        private void AddToPutRTagList(string sExchange,
            string sSymbol, string sToken, Row oRow)
        {
        }
        #endregion

        #region Validation Methods
        #region Getters
        /// <summary>
        /// Requests the option exchanges for the current underlying. The reply is handled by the
        /// exchange branch of HandleDataKeys. PRI_oRequest is overwritten on each request, while
        /// PRI_oRqs keeps every non-null request.
        /// </summary>
        private void GetOptExchanges()
        {
            try
            {
                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = MRV_UNDERLYING;

                OmneRequestParams oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.UNDERLYING;
                oRp.PUB_sValue = PRI_sRealSymbol;
                oRi.PUB_oRequestParams.Add(oRp);

                AppMain.PUB_oOmneConn.putBRDRequest(oRi, this as RqCb, null, out PRI_oRequest);
                if (null != PRI_oRequest)
                {
                    PRI_oRqs.Add(PRI_oRequest);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Sends the same request type as GetOptExchanges but adds the chosen option exchange. The
        /// exchange must be set first, which is why HandleDataKeys assigns PRI_sOptExchange before
        /// calling it.
        /// </summary>
        private void GetExpiries()
        {
            try
            {
                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = MRV_UNDERLYING;

                OmneRequestParams oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.UNDERLYING;
                oRp.PUB_sValue = PRI_sRealSymbol;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.EXCHANGE;
                oRp.PUB_sValue = PRI_sOptExchange;
                oRi.PUB_oRequestParams.Add(oRp);

                AppMain.PUB_oOmneConn.putBRDRequest(oRi, this as RqCb, null, out PRI_oRequest);
                if (null != PRI_oRequest)
                {
                    PRI_oRqs.Add(PRI_oRequest);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Asks the symbol finder for the exchanges on which the current underlying trades.
        /// </summary>
        private void GetUnderlyingExchanges()
        {
            try
            {
                PRI_oSymbolFinder.FindExchanges(
                    PRI_sRealSymbol, null, true, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        /// <summary>
        /// Returns the display text stored for a raw expiry, or an empty string when the expiry is
        /// unknown or the lookup throws.
        /// </summary>
        private string GetQExpiry(string sExpiry)
        {
            try
            {
                if (PRI_oExpiries.ContainsKey(sExpiry))
                {
                    return PRI_oExpiries[sExpiry] as string;
                }
                return string.Empty;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
            return string.Empty;
        }
        /// <summary>
        /// Starts loading strikes for one expiry. It sets PRI_sExpiry first because HandleData
        /// drops any contract whose expiry differs from it. It also shows the expiry in the long
        /// date format and sends a request filtered by underlying, option exchange and expiry.
        /// </summary>
        private void GetStrikes(string sExpiry)
        {
            try
            {
                PRI_sExpiry = sExpiry;
                PRI_oLblExpiry.Text = PRI_oDateFormater.GetFormatted(
                    sExpiry, "dd MMMMM yyyy", "MMMMM yyyy");
                PRI_oPnlExpiry.Visible = true;

                OmneRequestInfo oRi = new OmneRequestInfo();
                oRi.PUB_sRequestName = MRV_UNDERLYING_KOI;

                OmneRequestParams oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.UNDERLYING;
                oRp.PUB_sValue = PRI_sRealSymbol;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.EXCHANGE;
                oRp.PUB_sValue = PRI_sOptExchange;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.EXPIRATION_DATE;
                oRp.PUB_sValue = PRI_sExpiry;
                oRi.PUB_oRequestParams.Add(oRp);

                oRp = new OmneRequestParams();
                oRp.PUB_iMnmIdKey = (int)OmneFieldDictionary.FIELD.SEARCH_CONDITION;
                // The search condition is sent as the decimal text of this literal.
                oRp.PUB_sValue = (10100).ToString();
                oRi.PUB_oRequestParams.Add(oRp);

                AppMain.PUB_oOmneConn.putBRDRequest(oRi, this as RqCb, null, out PRI_oRequest);
                if (null != PRI_oRequest)
                {
                    PRI_oRqs.Add(PRI_oRequest);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
        #endregion
    }
}
