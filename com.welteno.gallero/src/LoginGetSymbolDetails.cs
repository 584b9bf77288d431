/*
 * Registers symbols for lookup and builds or refreshes market records from OMNM messages.
 * RqCheckAndGetSymbolDetails records a token in the shared symbol hash and starts a SymbolFinder
 * search; when the finder raises its event, OnSymbolSearch passes the token to the order store.
 * The three AddContractToStore variants differ only in how they treat the exchange field:
 * required, optional or ignored. Each builds a token, reuses or creates the stored record, updates
 * it from the message and adds it to the shared market store. SetFormat derives display masks from
 * a record's decimal places, and every method logs exceptions instead of throwing them.
 */
namespace com.welteno.gallero
{
    using com.prideren.omne.om;
    using Microsoft.VisualBasic;
    using System;

    [Serializable]
    public class LoginGetSymbolDetails
    {
        /// <summary>
        /// Created once per instance in the constructor, with its result event already wired.
        /// </summary>
        private SymbolFinder PRI_oSymbolFinder;

        public LoginGetSymbolDetails()
        {
            this.PRI_oSymbolFinder = new SymbolFinder(true);
            // The subscription is made before any FindSymbol call, so search results reach
            // OnSymbolSearch.
            this.PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(this.OnSymbolSearch);
        }

        /// <summary>
        /// Returns 1 when the search was started or the token was already known, and 0 when an
        /// exception was logged.
        /// </summary>
        public int RqCheckAndGetSymbolDetails(string sToken, string sExchange, string sSymbol, Object oContext)
        {
            int returnval = 1;
            try
            {

                // While the token's entry stays in the hash, repeat requests return 1 without
                // starting another search.
                if (AppMain.PUB_oSymbolHash.ContainsKey(sToken))
                    return 1;
                SymbolHashData oSymbolHashData = new SymbolHashData();
                oSymbolHashData.PUB_sExchange = sExchange;
                oSymbolHashData.PUB_sSymbol = sSymbol;
                // The entry is added before the search starts, so a second call made while the
                // first search is pending counts as a duplicate; if FindSymbol throws, the entry
                // stays and 0 is returned.
                AppMain.PUB_oSymbolHash.Add(sToken, oSymbolHashData);

                // Look for symbol.
                this.PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, oContext, false, false);

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                returnval = 0;
            }

            return returnval;
        }

        /// <summary>
        /// Both message fields must be present; otherwise "" is returned with nothing stored.
        /// </summary>
        public static string AddContractToStore(OMNM oMnm)
        {
            try
            {
                MarketRecord oMktData;
                string sToken;

                if ((oMnm.OMgetFieldCount(10100) > 0) && (oMnm.OMgetFieldCount(10101) > 0))
                {
                    string sSymbol = oMnm.OMgetDataString(10100, 0);
                    string sExchange = oMnm.OMgetDataString(10101, 0);
                    sToken = AppMain.generateToken(sExchange, sSymbol);

                    // An existing record is reused. Only a new record adds a suggestion, built as
                    // symbol, separator and exchange.
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    {
                        oMktData = new MarketRecord();
                        MarketDataStore.AddSuggestion(sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + sExchange);
                    }
                }
                else
                     return "";

                // The token is passed by ref, so the store check and Add below use whatever token
                // UpdateMarketRecordRR leaves behind.
                MarketDataStore.UpdateMarketRecordRR(ref oMktData, ref sToken, oMnm);

                // Adds the record only when the token is absent, so a record that is already
                // stored is updated in place rather than added again.
                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    AppMain.PUB_oMarketStore.Add(sToken, oMktData);
                }
                return sToken;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Only the symbol field is required; a missing exchange becomes an empty string, and the
        /// suggestion is then the bare symbol.
        /// </summary>
        public static string AddContractToStoreGen(OMNM oMnm)
        {
            try
            {
                MarketRecord oMktData;
                string sToken;

                if (oMnm.OMgetFieldCount(10100) > 0)
                {
                    string sSymbol = oMnm.OMgetDataString(10100, 0);
                    string sExchange = string.Empty;
                    if (oMnm.OMgetFieldCount(10101) > 0)
                        sExchange = oMnm.OMgetDataString(10101, 0);
                    else
                        sExchange = string.Empty;

                    sToken = AppMain.generateToken(sExchange, sSymbol);

                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    {
                        oMktData = new MarketRecord();
                        if (sExchange.Length > 0)
                            MarketDataStore.AddSuggestion(sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + sExchange);
                        else
                            MarketDataStore.AddSuggestion(sSymbol);
                    }
                }
                else
                    return "";

                MarketDataStore.UpdateMarketRecordRR(ref oMktData, ref sToken, oMnm);

                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    AppMain.PUB_oMarketStore.Add(sToken, oMktData);
                }
                return sToken;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The exchange field is never read, so the token is always built with an empty exchange.
        /// This is the same token AddContractToStoreGen builds for a message that has no exchange.
        /// </summary>
        public static string AddContractToStoreNoExchange(OMNM oMnm)
        {
            try
            {
                MarketRecord oMktData;
                string sToken;

                if (oMnm.OMgetFieldCount(10100) > 0)
                {
                    string sSymbol = oMnm.OMgetDataString(10100, 0);
                    string sExchange = string.Empty;
                    sToken = AppMain.generateToken(sExchange, sSymbol);

                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                    {
                        oMktData = new MarketRecord();

                        MarketDataStore.AddSuggestion(sSymbol);
                    }
                }
                else
                    return "";

                MarketDataStore.UpdateMarketRecordRR(ref oMktData, ref sToken, oMnm);

                if (!AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    AppMain.PUB_oMarketStore.Add(sToken, oMktData);
                }
                return sToken;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Clears both collections before the formats are rebuilt.
        /// </summary>
        public static void SetFormat(MarketRecord oMktData)
        {
            try
            {
                string sValue;
                string[] splitNum;
                int QDigits;
                System.Text.StringBuilder sbMaskFormat;
                String sNetChangeFmt = String.Empty;

                oMktData.PUB_oNetChange.Clear();
                oMktData.PUB_oPrices.Clear();

                sValue = oMktData.Get(55);

                if (sValue.Length > 0)
                {
                    // The "0" prefix keeps a value like ".5" parseable. Example: "0.25" becomes
                    // "00.25", so QDigits is 2, field 58 gets "#0.00####" and field 111 gets
                    // "#0.0000".
                    sValue = "0" + sValue;

                    splitNum = sValue.Split('.');
                    QDigits = splitNum.Length > 1 ? splitNum[1].Length : 0;
                    sbMaskFormat = new System.Text.StringBuilder();

                    if (QDigits > 0)
                    {
                        sbMaskFormat.Append("#0.");

                        for (int i = 0; i < QDigits; i++)
                        {
                            sbMaskFormat.Append("0");
                        }
                        sNetChangeFmt = sbMaskFormat.ToString() + "00";
                        sbMaskFormat.Append("####");
                    }
                    else
                    {
                        // With no decimal part, the mask is "##0", the net change format is "0.00"
                        // and QDigits is set to 0.
                        sbMaskFormat.Append("##0");
                        sNetChangeFmt = "0.00";
                    }

                    oMktData.Set(58, sbMaskFormat.ToString());
                    oMktData.Set(111, sNetChangeFmt);
                    oMktData.SetQDigits(QDigits);
                }
                else
                {
                    // An empty value sets only field 111, leaving field 58 and the QDigits setting
                    // as they were.
                    oMktData.Set(111, "0.00");
                }

                // The second value uses the same mask rule but gets no "0" prefix, no net change
                // format and no QDigits; for example, "10" gives "##0".
                sValue = oMktData.Get(54);

                if (sValue.Length > 0)
                {
                    splitNum = sValue.Split('.');
                    QDigits = splitNum.Length > 1 ? splitNum[1].Length : 0;
                    sbMaskFormat = new System.Text.StringBuilder();

                    if (QDigits > 0)
                    {
                        sbMaskFormat.Append("#0.");

                        for (int i = 0; i < QDigits; i++)
                        {
                            sbMaskFormat.Append("0");
                        }

                        sbMaskFormat.Append("####");
                    }
                    else
                    {
                        sbMaskFormat.Append("##0");
                    }

                    oMktData.Set(59, sbMaskFormat.ToString());
                }
            }
            catch (Exception exe)
            {
                AppMain.PUB_oCommonFuns.addToLog(exe);
            }
        }

        /// <summary>
        /// Raised by SymbolFinder when a search finishes. A null token is ignored; any other token
        /// is passed to the order store's handler.
        /// </summary>
        private void OnSymbolSearch(string sToken, Object oContext)
        {
            try
            {
                if (sToken != null)
                {
                    AppMain.PUB_oOrderStore.HandleSymMissingOrders(sToken);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
