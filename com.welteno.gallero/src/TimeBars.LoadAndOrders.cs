/*
 * Draws and removes a trading chart window's working orders and bracket-group lines, and sets up
 * the window when it loads. FrmLoad sets up the window: inputs, event hooks, store notifications,
 * and the first chart load. FilterAndPopulateOrders asks the order store for the account's live
 * orders on the current token and passes each one to PaintOrder. PaintOrder renders a label bitmap
 * to a temporary file, places it on the chart with a price line, and records the line in
 * PRI_oTrendLines and PRI_oTrendLinesW. The doRemoveOrder overloads delete the same objects by the
 * key suffixes PaintOrder uses ("-1", "-2" and the bare key). Orders that share a group key are
 * tied together by an LO entry in PRI_oOCOLinks, drawn as one vertical line spanning the group's
 * prices.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using Xceed.Grid;
    using Xceed.Grid.Editors;
    using Xceed.Grid.Printing;
    using Xceed.Grid.Serialization;
    using Regex = System.Text.RegularExpressions.Regex;
    using Point = System.Drawing.Point;
    using Thread = System.Threading.Thread;
    using com.prideren.omne.ose;
    using System.Linq;
    using AxSTOCKCHARTXLib;
    using STOCKCHARTXLib;

    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
    {
        /// <summary>
        /// Opens the style context menu right under the Options item. It does this by adding up the
        /// widths of the visible items to the Options item's left. For example, with a 40-wide
        /// visible item, a hidden one and a 25-wide visible one before it, the menu opens at x =
        /// 65.
        /// </summary>
        private void MnuOptionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                int iX = 0;
                ToolStrip oToolStrip;
                oToolStrip = PRI_oMnuOptions.GetCurrentParent();
                // The item may not be hosted on a strip yet, and then there is nothing to measure
                // against.
                if (oToolStrip == null)
                {
                    return;
                }
                for (int iC = 0; iC < oToolStrip.Items.Count; iC++)
                {
                    if (oToolStrip.Items[iC] == PRI_oMnuOptions)
                    {
                        break;
                    }
                    else if (oToolStrip.Items[iC].Visible)
                    {
                        iX += oToolStrip.Items[iC].Width;
                    }
                }
                // Y is the item's height, so the menu sits just below the strip row.
                PRI_oStyleCxt.Show(oToolStrip, new Point(iX, PRI_oMnuOptions.Height));
            }
            catch (Exception oEX)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEX);
            }
        }

        /// <summary>
        /// Reapplies translated text to the menus and the info label, then rebuilds every label
        /// whose text depends on the language.
        /// </summary>
        protected override void OnSelectLanguage()
        {
            try
            {
                Phoenix.LocalizeControl(PRI_oMnuCxtChart);
                Phoenix.LocalizeControl(PRI_oMnuGrid);
                Phoenix.LocalizeControl(PRI_oMnuColorTool);
                Phoenix.LocalizeControl(PRI_oCxtChart2);

                Phoenix.LocalizeControl2(PRI_oLblMoreInfo, true, false);

                // Label widths change with the language, so alignment and the balance/PNL displays
                // are redone before the count and interval labels are refreshed.
                AlignLabels();
                SetBalDisplay(false);
                SetPNLDisplay(false);

                base.OnSelectLanguage();

                UpdateWholeCount(false);
                UpdateMaxText();
                UpdateWeekLabel();
                UpdateHourLabel();
                UpdateMinuteLabel();
                UpdateSecondLabel();
                UpdateRangeTickLabel();
                UpdateTickLabel();
                UpdateVolumeLabel();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs once per form. The PRI_bLoaded guard makes later calls return at once, so handlers
        /// are never attached twice by this method.
        /// </summary>
        public override void FrmLoad()
        {
            try
            {
                if (PRI_bLoaded)
                {
                    return;
                }
                PRI_bLoaded = true;

                PRI_oMnuChartTool.Renderer = new ToolStripOverride();

                CommonInit();

                PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
                // The symbol box suggests entries from the market data store's suggestion list.
                PRI_oTxtSymbol.AutoCompleteCustomSource = MarketDataStore.GetSuggestions();

                PRI_oSymbolFinder = new SymbolFinder(true);
                PRI_oSymbolFinder.OnSymbolSearch += OnSymbolSearch;

                PRI_oBrHandler = new BrHandler(PRI_oTSwitch);

                // The max-bars input steps by 60 and cannot go below 1. Each interval input below
                // gets the same pattern: its stored value, an Enter handler, a change handler and
                // a minimum of 1.
                PRI_oNmMax.Nm.KeyPress += NmKeyPress;
                PRI_oNmMax.OnEnterPressed += NmMaxKeyDown;
                PRI_oNmMax.Nm.ValueChanged += NmTxtChanged;
                PRI_oNmMax.Nm.Increment = 60;
                PRI_oNmMax.Nm.Minimum = 1;

                PRI_oNmRange.Nm.Value = PRI_iRangeTicks;
                PRI_oNmRange.OnEnterPressed += NmRangeKeyDown;
                PRI_oNmRange.Nm.ValueChanged += NmRangeTxtChanged;
                PRI_oNmRange.Nm.Increment = 1;
                PRI_oNmRange.Nm.Minimum = 1;
                PRI_oNmTicks.Nm.Value = PRI_iTicks;
                PRI_oNmTicks.OnEnterPressed += NmTicksKeyDown;
                PRI_oNmTicks.Nm.ValueChanged += NmTickTxtChanged;
                PRI_oNmTicks.Nm.Increment = 1;
                PRI_oNmTicks.Nm.Minimum = 1;
                PRI_oNmVolume.Nm.Value = PRI_iVolume;
                PRI_oNmVolume.OnEnterPressed += NmVolumeKeyDown;
                PRI_oNmVolume.Nm.ValueChanged += NmVolumeTxtChanged;
                PRI_oNmVolume.Nm.Increment = 1;
                PRI_oNmVolume.Nm.Minimum = 1;
                PRI_oNmMinute.Nm.Value = PRI_iMinute;
                PRI_oNmMinute.OnEnterPressed += NmMinuteKeyDown;
                PRI_oNmMinute.Nm.ValueChanged += NmMinuteTxtChanged;
                // Only the minute, hour, second and week inputs also react to losing focus.
                PRI_oNmMinute.Leave += NmMinuteLeave;
                PRI_oNmMinute.Nm.Increment = 1;
                PRI_oNmMinute.Nm.Minimum = 1;
                PRI_oNmHour.Nm.Value = PRI_iHour;
                PRI_oNmHour.OnEnterPressed += NmHourKeyDown;
                PRI_oNmHour.Nm.ValueChanged += NmHourTxtChanged;
                PRI_oNmHour.Leave += NmHourLeave;
                PRI_oNmHour.Nm.Increment = 1;
                PRI_oNmHour.Nm.Minimum = 1;
                PRI_oNmSecond.Nm.Value = PRI_iSecond;
                PRI_oNmSecond.OnEnterPressed += NmSecondKeyDown;
                PRI_oNmSecond.Nm.ValueChanged += NmSecondTxtChanged;
                PRI_oNmSecond.Leave += NmSecondLeave;
                PRI_oNmSecond.Nm.Increment = 1;
                PRI_oNmSecond.Nm.Minimum = 1;
                PRI_oNmWeek.Nm.Value = PRI_iWeek;
                PRI_oNmWeek.OnEnterPressed += NmWeekKeyDown;
                PRI_oNmWeek.Nm.ValueChanged += NmWeekTxtChanged;
                PRI_oNmWeek.Leave += NmWeekLeave;
                PRI_oNmWeek.Nm.Increment = 1;
                PRI_oNmWeek.Nm.Minimum = 1;

                PRI_oNuQty.OnEnterPressed += NmQtyOnEnterPressed;

                PRI_oTmFilter.MouseWheel += DtMouseWheel;

                // A token takes priority over a saved symbol. If neither is set, no chart is
                // loaded here, and the symbol box gets focus at the end.
                if (PRI_sToken != null)
                {
                    LoadChart(PRI_sToken);
                }
                else if (PRI_sSvSymbol != null)
                {
                    HandleSavedSymbol();
                }
                
                Populate3rdPartyIndicators();

                PRI_oTmFilter.PRI_oChkFilter.Click += OnTimeFilterApply;
                // These subscriptions keep the window in step with bracket, position,
                // indicator-source, login and polling changes made elsewhere in the application.
                MainFrame.OnBracketAdded += OnBracketAdded;
                MainFrame.OnBracketRemoved += OnBracketRemoved;
                AppMain.PUB_oPositionStore.OnPosComplete += OnPosComplete;
                AppMain.PUB_oIndInfoHandler.OnGotSources += OnGotSources;
                SourceHandler.OnLoginSuccess += OnLoginSuccess;
                OmneConnDetails.OnPolledChanged += UpdateUpdateFrequency;

                // Registers this form for notifications from the position, fill, order, account,
                // market and exchange stores.
                AppMain.PUB_oPositionStore.AddToNotifyList(this);
                AppMain.PUB_oFillStore.AddToNotifyList(this);
                AppMain.PUB_oOrderStore.AddToNotifyList(this);
                AppMain.PUB_oAccountStore.AddToNotifyList(this);
                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                AppMain.PUB_oExchangeStore.AddToNotifyList(this);
                AppMain.PUB_oOrderStore.OnWOComplete += OnWOComplete;
                AppMain.PUB_oPositionStore.OnPosComplete += OnPosComplete;

                // The base load runs only after the stores and handlers are wired up.
                base.FrmLoad();

                SetGridBitmap();

                // The order-flow menu items and their separator are always hidden here.
                PRI_oMnuOrderFlow.Visible = false;
                PRI_oMnuOrderFlow2.Visible = false;
                PRI_oMnuSep157.Visible = false;

                // Broker admins see a different caption on the dashboard menu item.
                if (AppMain.PUB_oLoginDetails.sUserType == ((int)UserTypes.ROLE_BROKER_ADMIN).ToString())
                {
                    PRI_oMnuIBDash.Text = "Trader Dashboard";
                }

                MarkAccess();

                // With no symbol or exchange chosen, the quantity is reset to a default and the
                // user is sent to the symbol box.
                if (PRI_sSymbol == null || PRI_sExchange == null)
                {
                    SetDefaultQty(0, true, false, "", true);
                    PRI_oTxtSymbol.Select();
                    PRI_oTxtSymbol.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Caches the positions of the price, size, change and volume columns in the grid, so later
        /// updates can reach those cells by index instead of by name.
        /// </summary>
        private void MarkAccess()
        {
            try
            {
                GDHLASTPRICE = PRI_oGdU.Columns.IndexOf("Last Price");
                GDHLASTSIZE = PRI_oGdU.Columns.IndexOf("Last Volume");
                GDHNETCHANGE = PRI_oGdU.Columns.IndexOf("Net Change");
                GDHPCCHANGE = PRI_oGdU.Columns.IndexOf("Percent Change");
                GDHTICKCHANGE = PRI_oGdU.Columns.IndexOf("Net Tick Change");
                GDHTOTALVOL = PRI_oGdU.Columns.IndexOf(C_VOLUME);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Writes a log line naming the quantity, the account id and the symbol. This overload
        /// takes the quantity as an argument.
        /// </summary>
        private void LogQtyChange(decimal mVal, string sExt)
        {
            try
            {
                CommonImpls.SendLogMessage("Chart Qty set: " + mVal + " [" + AppMain.GetAccountId(PRI_sAccKey) + "/" + PRI_sSymbol + "] " + sExt, true, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same as the overload above, but logs the value currently in the quantity input.
        /// </summary>
        private void LogQtyChange(string sExt)
        {
            try
            {
                CommonImpls.SendLogMessage("Chart Qty set: " + PRI_oNuQty.Value + " [" + AppMain.GetAccountId(PRI_sAccKey) + "/" + PRI_sSymbol + "] " + sExt, true, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself and clears PRI_bActivateAdded so it can be
        /// attached again later.
        /// </summary>
        private void OnActivated(object oSender, EventArgs oArgs)
        {
            try
            {
                Activated -= OnActivated;
                PRI_bActivateAdded = false;

                // BeginInvoke defers label alignment until the activation message has been
                // handled.
                BeginInvoke(new Action(AlignLabelsOnce));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmQtyOnEnterPressed(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Enter only toggles the quantity panel when that panel is currently visible.
                if (PRI_oQtyDp.Visible)
                {
                    ToggleQty();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds the saved default third-party indicator with four data series. It then clears the
        /// saved symbol, source and indicator, so a later call passes nulls.
        /// </summary>
        private void TryAddDefaultTrind()
        {
            try
            {
                Add3rdPartyIndicator2(PRI_sSvDefSymbol, PRI_sSvDefSource, PRI_sSvDefInd, false, new List<IndDataPos> { IndDataPos.SentLevel, IndDataPos.Sentiment, IndDataPos.Volatility, IndDataPos.Volume });
                PRI_sSvDefSymbol = null;
                PRI_sSvDefSource = null;
                PRI_sSvDefInd = null;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// On a source login, refills that source's third-party menu entry. Unless the source is a
        /// leader/follower type, it also re-requests data for the chart's indicators from that
        /// source.
        /// </summary>
        private void OnLoginSuccess(string sSource)
        {
            try
            {
                IndicatorLED = true;
                for (int iC = 0; iC < PRI_oMnuThirdParty.DropDownItems.Count; iC++)
                {
                    // Menu items are matched to the source through their Tag string. Every
                    // matching item is refreshed, not just the first.
                    if (PRI_oMnuThirdParty.DropDownItems[iC].Tag as string == sSource)
                    {
                        PopulateIndicators(sSource, PRI_oMnuThirdParty.DropDownItems[iC] as ToolStripMenuItem);
                        if (!SourceHandler.PUB_oSources[sSource].IsLeaderFollower)
                        {
                            FindAndGetIndicatorsForSource(sSource);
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
        /// Subscribes once per symbol for all indicators from the given source. A lazily created
        /// Hashtable records the symbols already handled. For example, indicators from that source
        /// on symbols X, X and Y lead to two GetIndicatorAndSubscribe calls: the first X indicator
        /// and the Y indicator.
        /// </summary>
        private void FindAndGetIndicatorsForSource(string sSource)
        {
            try
            {
                Indicator3 oIndc;
                Hashtable oHt = null;
                for (int iC = 0; iC < PRI_oIndBySymbol.Count; iC++)
                {
                    oIndc = PRI_oIndBySymbol.Values[iC];
                    if (oIndc.Source == sSource)
                    {
                        if (oHt == null)
                        {
                            oHt = new Hashtable();
                        }
                        if (!oHt.ContainsKey(oIndc.Symbol))
                        {
                            oHt.Add(oIndc.Symbol, null);
                            GetIndicatorAndSubscribe(oIndc);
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
        /// Rebuilds the third-party indicator menu when the list of sources arrives.
        /// </summary>
        private void OnGotSources()
        {
            try
            {
                Populate3rdPartyIndicators();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void GiveTxtFocus()
        {
            try
            {
                PRI_oTxtSymbol.Select();
                PRI_oTxtSymbol.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Passes the clock tick on to the price info panel, but only while one exists.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                base.OnTime(sTime, iLastSecond);
                if (PRI_oPriceInfo != null)
                {
                    PRI_oPriceInfo.OnTime(sTime);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns wheel movement over the time filter into Up or Down keystrokes, so the focused
        /// control steps its value. Errors are ignored.
        /// </summary>
        private void DtMouseWheel(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oArgs.Delta > 0)
                {
                    SendKeys.Send("{UP}");
                }
                else
                {
                    SendKeys.Send("{DOWN}");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames grid column titles to trade-oriented wording. The columns are looked up by name,
        /// so if one is missing the exception is logged and the titles after it are left as they
        /// were.
        /// </summary>
        private void ChangeDefaults()
        {
            try
            {
                PRI_oGdU.Columns["Bid Volume"].Title = "Bid Size";
                PRI_oGdU.Columns["Last Price"].Title = "Last Trade Price";
                PRI_oGdU.Columns["Last Volume"].Title = "Last Trade Size";
                PRI_oGdU.Columns["Offer Volume"].Title = "Ask Size";
                PRI_oGdU.Columns["Offer Price"].Title = ASK_CLOSE;
                PRI_oGdU.Columns["Close Price"].Title = "Close Trade Price";
                PRI_oGdU.Columns[C_VOLUME].Title = "Trade Volume";
                PRI_oGdU.Columns["Percent Change"].Title = "% Change";
                PRI_oGdU.Columns["Previous Day's Adjusted Close Price"].Title = "Previous Day's Adjusted Close Trade Price";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes every fill marker from the main chart, then clears the orders through
        /// ClearOrders.
        /// </summary>
        private void doRemoveOrdersAndFills()
        {
            try
            {
                for (int iC = 0; iC < PRI_oFills.Count; iC++)
                {
                    doRemoveFill(PRI_oFills.Keys[iC], PRI_oChart);
                }
                ClearOrders();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes fills and orders from the given chart using the three-argument doRemoveOrder.
        /// That overload deletes chart objects only and leaves PRI_oOrders, PRI_oOCOLinks and
        /// PRI_oTrendLines as they are.
        /// </summary>
        private void doRemoveOrdersAndFills(AxStockChartX oChart)
        {
            try
            {
                for (int iC = 0; iC < PRI_oFills.Count; iC++)
                {
                    doRemoveFill(PRI_oFills.Keys[iC], oChart);
                }
                for (int iC = 0; iC < PRI_oOrders.Count; iC++)
                {
                    doRemoveOrder(PRI_oOrders.Keys[iC], PRI_oOrders.Values[iC], oChart);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Removes the bid, ask, trade and AOFP lines from the chart, defaulting to the main chart.
        /// Only lines whose show flag is set are removed.
        /// </summary>
        private void RemoveAskBid(AxStockChartX oChart = null)
        {
            try
            {
                if (oChart == null)
                    oChart = PRI_oChart;
                if (PRI_bShowBid)
                    oChart.RemoveObject(ObjectType.OBJ_TREND, BID_TREND);
                if (PRI_bShowAsk)
                    oChart.RemoveObject(ObjectType.OBJ_TREND, ASK_TREND);
                if (PRI_bShowTrd)
                    oChart.RemoveObject(ObjectType.OBJ_TREND, TRD_TREND);
                if (PRI_bShowAOFP)
                    oChart.RemoveObject(ObjectType.OBJ_TREND, AOFP_TREND);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Rebuilds PRI_oOrders from the order store and paints each order. If orders are hidden,
        /// it returns before clearing, so the previous entries stay.
        /// </summary>
        private void FilterAndPopulateOrders()
        {
            try
            {
                if (PRI_bHideOrders)
                {
                    return;
                }
                PRI_oOrders.Clear();
                // Orders can only be matched once an account key and a real token are known.
                // Without them, the order list stays empty.
                if (string.IsNullOrEmpty(PRI_sAccKey) || string.IsNullOrEmpty(PRI_sRealToken))
                {
                    return;
                }
                ArrayList oFlFltrs = new ArrayList();
                CompareValues oCv;
                StringFilter oSf;

                // The first filter matches the field at position 69 against the account key. Its
                // CompareValues has both values set to the same string.
                oCv = new CompareValues();
                oCv.PUB_oValue1 = PRI_sAccKey;
                oCv.PUB_oValue2 = PRI_sAccKey;
                oSf = new StringFilter();
                oSf.Add(oCv);
                oSf.setPosition(69);
                oFlFltrs.Add(oSf);

                // The second filter matches the field at position 40 against the real token.
                oCv = new CompareValues();
                oCv.PUB_oValue1 = PRI_sRealToken;
                oCv.PUB_oValue2 = PRI_sRealToken;
                oSf = new StringFilter();
                oSf.Add(oCv);
                oSf.setPosition(40);
                oFlFltrs.Add(oSf);

                // The third filter holds seven state strings in one StringFilter for position 27.
                // An order passes if that field equals any of them, so finished orders are left
                // out.
                oSf = new StringFilter();

                oCv = new CompareValues();
                oCv.PUB_oValue1 = "open";
                oCv.PUB_oValue2 = "open";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "modified";
                oCv.PUB_oValue2 = "modified";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "partial";
                oCv.PUB_oValue2 = "partial";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "release pending";
                oCv.PUB_oValue2 = "release pending";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "modified, release pending";
                oCv.PUB_oValue2 = "modified, release pending";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "trigger pending";
                oCv.PUB_oValue2 = "trigger pending";
                oSf.Add(oCv);
                oCv = new CompareValues();
                oCv.PUB_oValue1 = "modified, trigger pending";
                oCv.PUB_oValue2 = "modified, trigger pending";
                oSf.Add(oCv);

                oSf.setPosition(27);
                oFlFltrs.Add(oSf);

                string sKey;
                List<string> oTmKeys;
                // The store returns the keys of the orders that pass all three filters. A null
                // list means nothing is painted.
                AppMain.PUB_oOrderStore.FilterDataWO(oFlFltrs, out oTmKeys, null);
                if (oTmKeys == null)
                {
                    return;
                }
                for (int iC = 0; iC < oTmKeys.Count; iC++)
                {
                    // PaintOrder returns the group key it linked the order to, or null. It is
                    // stored as the order's value so removal can find the group line later.
                    PaintOrder(oTmKeys[iC], out sKey);
                    PRI_oOrders.Add(oTmKeys[iC], sKey);
                }

                // Bracket legs are not in the store. They are painted from their own records and
                // stored with a null group key. If a key is already present, Add throws, and the
                // catch ends the rebuild for the remaining legs.
                for (int iC = 0; iC < PRI_oBracketLegs.Count; iC++)
                {
                    PRI_oOrders.Add(PRI_oBracketLegs.Keys[iC], null);
                    PaintOrder(PRI_oBracketLegs.Keys[iC], out sKey, true, PRI_oBracketLegs.Values[iC]);
                }

                // Starts the trend timer once any group links exist.
                if (PRI_oOCOLinks.Count > 0 && !PRI_oTmTrend.Enabled)
                {
                    PRI_oTmTrend.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Deletes an order's label image, star marker and price line from a given chart, plus its
        /// group line when sGpKey has a link. It leaves all dictionaries untouched. A null chart
        /// returns false.
        /// </summary>
        private bool doRemoveOrder(string sKey, string sGpKey, AxStockChartX oChart)
        {
            try
            {
                if (oChart == null)
                {
                    return false;
                }
                oChart.RemoveSymbolObject(sKey + "-1");
                oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_SYMBOL, sKey + "-2");
                oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_TREND, sKey);

                LO oLo;
                if (sGpKey != null && PRI_oOCOLinks.TryGetValue(sGpKey, out oLo))
                {
                    oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_TREND, oLo.sKey);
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
        /// Deletes an order's chart objects and updates the bookkeeping, defaulting to the main
        /// chart. For a bracket leg (unless bClearAll is set), the leg is dropped from its group
        /// and the group line is resized. Otherwise, a known group key has its line and link
        /// removed entirely.
        /// </summary>
        private bool doRemoveOrder(string sKey, string sGpKey, AxStockChartX oChart = null,
            bool bRemoveTrendLine = true, bool bClearAll = false)
        {
            try
            {
                if (oChart == null)
                {
                    oChart = PRI_oChart;
                }
                oChart.RemoveSymbolObject(sKey + "-1");
                oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_SYMBOL, sKey + "-2");
                oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_TREND, sKey);

                LO oLo;
                OrderRecord oRec;
                if (!bClearAll && PRI_oBracketLegs.TryGetValue(sKey, out oRec))
                {
                    // For a leg, the group key is read from the leg's own record at position 147,
                    // replacing the sGpKey argument.
                    sGpKey = oRec.Get(147);
                    if (PRI_oOCOLinks.TryGetValue(sGpKey, out oLo))
                    {
                        oLo.oOrders.Remove(sKey);
                        // High and low are reset to the opposite extremes, so the scan below picks
                        // up the remaining legs' prices. For example, legs at 101.5 and 99.0 give
                        // high 101.5 and low 99.0.
                        oLo.dHightPrice = double.MinValue;
                        oLo.dLowPrice = double.MaxValue;
                        foreach (double dPr in oLo.oOrders.Values)
                        {
                            if (dPr < oLo.dLowPrice)
                            {
                                oLo.dLowPrice = dPr;
                            }
                            if (dPr > oLo.dHightPrice)
                            {
                                oLo.dHightPrice = dPr;
                            }
                        }
                        // The group line stays at its record and is redrawn to span the new high
                        // and low.
                        PRI_oChart.SetObjectPosition((ObjectType)OBJ_TYPE.TYPE_TREND, oLo.sKey, oLo.iRec, oLo.dHightPrice, oLo.iRec, oLo.dLowPrice);
                    }
                }
                else if (sGpKey != null && PRI_oOCOLinks.TryGetValue(sGpKey, out oLo))
                {
                    oChart.RemoveObject((ObjectType)OBJ_TYPE.TYPE_TREND, oLo.sKey);
                    PRI_oOCOLinks.Remove(sGpKey);
                }

                // Callers can keep the price in PRI_oTrendLines by passing false.
                if (bRemoveTrendLine)
                {
                    PRI_oTrendLines.Remove(sKey);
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
        /// Draws one order on the main chart. Returns false only if the order is past the visible
        /// area when bForce is false, or if an exception occurs. Every skipped case returns true.
        /// sGpKey is set when the order joins a group line.
        /// </summary>
        private bool PaintOrder(string sKey, out string sGpKey, bool bForce = true, OrderRecord oBo = null)
        {
            sGpKey = null;
            try
            {
                bool bOCO = false;
                bool bBo = false;
                LO oLo = null;

                // If no record is passed in, it is looked up in the order store first, then in
                // PRI_oOCO. An unknown key is skipped.
                if (oBo == null)
                {
                    if (!AppMain.PUB_oOrderStore.Contains(sKey, out oBo))
                    {
                        if (!PRI_oOCO.TryGetValue(sKey, out oBo))
                        {
                            return true;
                        }
                    }
                }

                DateTime oDt;
                // When the field at position 27 reads "oco pending", the order is placed at the
                // current time. Otherwise the time comes from the field at position 128, and if
                // that cannot be parsed to a time, the order is skipped.
                if (oBo.Get(27) == "oco pending")
                {
                    oDt = DateTime.Now;
                    bOCO = true;
                }
                else
                {
                    oDt = AppMain.GetPureDateTimeFromBOE(oBo.Get(128));
                    if (oDt == DateTime.MinValue)
                    {
                        return true;
                    }
                    if (oBo.Get(27) == "bracket pending")
                    {
                        bBo = true;
                    }
                }

                // Scans bars from newest to oldest for the last bar at or before the order time.
                // Data index iC maps to chart record iC + 2. For example, with five bars and an
                // order between bar 2 and bar 3, the scan stops at iC = 2, giving record 4.
                int iRec = -1;
                for (int iC = PRI_oData.Count - 1; iC >= 0; iC--)
                {
                    if (oDt >= PRI_oData[iC].Dt)
                    {
                        iRec = iC + 2;
                        break;
                    }
                }

                // An order older than every loaded bar is not drawn.
                if (iRec < 0)
                {
                    return true;
                }
                // Without bForce, an order beyond one record past the last visible record is left
                // for later and reported with false.
                if (!bForce && iRec > PRI_oChart.LastVisibleRecord + 1)
                {
                    return false;
                }
                // Records past the end are clamped to the last record. If the order is newer than
                // the last bar and no proposal bar exists, one is added so the order sits on it.
                // If adding fails, the order is skipped.
                if (iRec > PRI_oChart.RecordCount)
                {
                    iRec = PRI_oChart.RecordCount;
                    if (!PRI_bPropAdded)
                    {
                        if (oDt > PRI_oData[PRI_oData.Count - 1].Dt)
                        {
                            if (!AddFakePropBar())
                            {
                                return true;
                            }
                            iRec = PRI_oChart.RecordCount;
                        }
                    }
                }

                string sOfPr;
                // The price comes from position 29 for "oco pending" orders and position 64
                // otherwise. It falls back to position 23 when empty, and the order is skipped if
                // both are empty.
                if (bOCO)
                {
                    sOfPr = oBo.Get(29);
                }
                else
                {
                    sOfPr = oBo.Get(64);
                }
                if (sOfPr.Length == 0)
                {
                    sOfPr = oBo.Get(23);
                }
                if (sOfPr.Length == 0)
                {
                    return true;
                }
                double dOfPr;
                // Only a numeric price is scaled by PRI_dF2Q. If the text does not parse, TryParse
                // leaves dOfPr at 0.
                if (double.TryParse(sOfPr, out dOfPr))
                {
                    dOfPr *= PRI_dF2Q;
                }
                string sQty = oBo.Get(56);

                string sKw;
                Color oColor;
                SolidBrush oBr;
                // Side is matched case-insensitively against "B". Anything else is drawn as a
                // sell. The keyword gets a "*" prefix for "oco pending" orders.
                if (string.Compare(oBo.Get(19), "B", true) == 0)
                {
                    oColor = PRI_oBuyColor;
                    sKw = "b";
                    oBr = new SolidBrush(PRI_oBuyColor);
                }
                else
                {
                    oColor = PRI_oSellColor;
                    sKw = "s";
                    oBr = new SolidBrush(PRI_oSellColor);
                }
                if (bOCO)
                {
                    sKw = "*" + sKw;
                }

                // Chooses the label style. Brackets use parentheses. An order with position 150
                // set but position 147 empty is marked with square brackets. An "o" prefix is
                // added when position 94 is set alongside both 150 and 147, or when, without 150,
                // it holds one of the three listed values.
                string sStpOco = "";
                string sOcoTp = oBo.Get(94);
                bool bSlOco = false;
                if (bBo)
                {
                    bSlOco = false;
                }
                else if (!string.IsNullOrEmpty(oBo.Get(150)))
                {
                    if (!string.IsNullOrEmpty(oBo.Get(147)))
                    {
                        if (!string.IsNullOrEmpty(sOcoTp))
                        {
                            sStpOco = "o";
                        }
                        bSlOco = false;
                    }
                    else
                    {
                        bSlOco = true;
                    }
                }
                else
                {
                    bSlOco = false;
                    if (sOcoTp == "FOCCA" || sOcoTp == "CCA" || sOcoTp == "FCA")
                    {
                        sStpOco = "o";
                    }
                }

                string sMess;
                // The label is rendered into a 156x38 bitmap. Text starts at x = 78, y = 22, and
                // any touch or stop icon is drawn just to its left.
                using (Bitmap oMap = new Bitmap(156, 38))
                {
                    using (Graphics g1 = Graphics.FromImage(oMap))
                    {
                        if (bSlOco)
                        {
                            // Examples for a buy of 5: square-bracket style gives "b[5]", bracket
                            // style gives "(b5)", and plain gives "b5". The tick-formatted price
                            // is appended unless order prices are hidden.
                            sMess = sStpOco + sKw + "[" + sQty + "]";
                        }
                        else if (bBo)
                        {
                            sMess = "(" + sStpOco + sKw + sQty + ")";
                        }
                        else
                        {
                            sMess = sStpOco + sKw + sQty;
                        }

                        if (!PRI_bHideOrderPrices)
                        {
                            sMess += " " + CalTick.GetInTickFormat(PRI_sToken, sOfPr);
                        }
                        g1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                        g1.DrawString(sMess, new System.Drawing.Font(PRI_oChartX.Font, System.Drawing.FontStyle.Bold),
                            oBr, new System.Drawing.Point(78, 22));
                        // The field at position 30 selects the icon: "LIT" and "MIT" get the touch
                        // image, "SLMT" and "STP" get the stop image, and other values get no
                        // icon.
                        switch (oBo.Get(30))
                        {
                            case "LIT":
                            case "MIT":
                                {
                                    g1.DrawImage(PRI_oTouch, new Rectangle(60, 22, 16, 16));
                                    break;
                                }
                            case "SLMT":
                            case "STP":
                                {
                                    g1.DrawImage(PRI_oStop, new Rectangle(58, 22, 16, 16));
                                    break;
                                }
                        }
                    }
                    // The chart loads symbol images from a file, so the bitmap is saved to the
                    // shared temporary file. The order is skipped if no file name can be set.
                    if (PRI_sTempFileName == null)
                    {
                        if (!SetTempFileName())
                        {
                            return true;
                        }
                    }
                    try
                    {
                        oMap.Save(PRI_sTempFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    catch (Exception oEx)
                    {
                        // On a failed save, a new file name is tried once. If that save also
                        // fails, PRI_bTempFileNameNotSupported is set, and drawing continues with
                        // whatever the file holds.
                        AppMain.PUB_oCommonFuns.addToLog(oEx);
                        if (!SetTempFileName())
                        {
                            return true;
                        }
                        try
                        {
                            oMap.Save(PRI_sTempFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        }
                        catch (Exception oX)
                        {
                            AppMain.PUB_oCommonFuns.addToLog(oX);
                            PRI_bTempFileNameNotSupported = true;
                        }
                    }
                }

                // Grouped orders use position 162 as the group key when the "o" prefix applies,
                // and position 147 otherwise. GetLO adds the order's price and colour to the
                // group's LO entry.
                if (sStpOco.Length > 0 || bBo || bSlOco)
                {
                    string sOCL;
                    if (sStpOco.Length > 0)
                    {
                        sOCL = oBo.Get(162);
                    }
                    else
                    {
                        sOCL = oBo.Get(147);
                    }
                    if (sOCL.Length > 0 && GetLO(sOCL, sKey, dOfPr, oColor, out oLo))
                    {
                        // The first order in a group creates a vertical line at its record,
                        // spanning the group's low to high. It is drawn unselectable and behind
                        // the other objects.
                        if (oLo.sKey == null)
                        {
                            oLo.sKey = sOCL + "-lo";
                            oLo.iRec = iRec;
                            PRI_oChart.DrawTrendLine(0, oLo.dLowPrice, iRec, oLo.dHightPrice, iRec, oLo.sKey);
                            PRI_oChart.set_ObjectColor(ObjectType.OBJ_TREND, oLo.sKey, (uint)ColorTranslator.ToOle(oLo.oColor));
                            PRI_oChart.set_ObjectSelectable(ObjectType.OBJ_TREND, oLo.sKey, false);
                            PRI_oChart.set_ObjectZOrder(oLo.sKey, ObjectType.OBJ_TREND, ZOrder.Z_ORDER_BEHIND);
                        }
                        else
                        {
                            // Later orders move the group line to the newest record seen, then
                            // stretch it to the updated price range.
                            if (iRec > oLo.iRec)
                            {
                                oLo.iRec = iRec;
                            }
                            PRI_oChart.SetObjectPosition(ObjectType.OBJ_TREND, oLo.sKey, oLo.iRec, oLo.dLowPrice, oLo.iRec, oLo.dHightPrice);
                            PRI_oChart.set_ObjectColor(ObjectType.OBJ_TREND, oLo.sKey, (uint)ColorTranslator.ToOle(oLo.oColor));
                        }
                        sGpKey = sOCL;
                    }
                }

                // The price line runs from the order's record to the record given by
                // CalculateDeltaRec. The image symbol and the star share the order key with
                // suffixes "-1" and "-2", which the doRemoveOrder overloads rely on.
                PRI_oChart.DrawTrendLine(0, dOfPr, iRec, dOfPr, CalculateDeltaRec(), sKey);
                PRI_oChart.AddSymbolObjectFromFile(0, dOfPr, iRec, PRI_sTempFileName, sKey
                    + "-1", sKw + sQty);
                PRI_oChart.set_ObjectSelectable(ObjectType.OBJ_SYMBOL, sKey + "-1", false);
                PRI_oChart.AddSymbolObject(0, dOfPr, iRec, SymbolType.SYMBOL_STAR3, sKey
                    + "-2", sKw + sQty);
                PRI_oChart.set_ObjectSelectable((ObjectType)OBJ_TYPE.TYPE_SYMBOL, sKey + "-2", false);
                PRI_oChart.set_ObjectColor(ObjectType.OBJ_TREND, sKey, (uint)ColorTranslator.ToOle(oColor));
                PRI_oChart.set_ObjectStyle(ObjectType.OBJ_TREND, sKey, (int)PRI_oOrderStyle);
                // The price and the record/price pair are stored under the order key, and the
                // chart is refreshed.
                PRI_oTrendLines[sKey] = dOfPr;
                PRI_oTrendLinesW[sKey] = new TrendVals(iRec, dOfPr);
                doUpdateChart(true);
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }
    }
}
