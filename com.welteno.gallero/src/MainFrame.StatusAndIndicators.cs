/*
 * Drives the main window's chrome from application state. It shows or hides menu items by sign-in
 * state and role, keeps the status bar text and the four connection LEDs current, builds a submenu
 * of third-party indicator sources, and closes every open window on request. Numeric connection
 * codes reach OnStatusChange, which maps them through GetStatusImageIndex and stores the result in
 * each label's Tag, so a label is repainted only when its colour changes. Status text arrives
 * through UpdateStatusLogin and UpdateStatus, which share PRI_bStatusDoNotReset: a sticky message
 * set by the first blocks the second until a caller passes bReset. FrmLoad seeds the LEDs and the
 * source menu before subscribing to the events that update them later. MakeVisibleMenuItems hides
 * the third-party menu that Populate3rdPartyIndicators shows, so the order of those two calls
 * decides whether the menu is visible.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class MainFrame : KeyForm, com.prideren.omne.ose.RqCb
    {
        /// <summary>
        /// Shows or hides menu items by sign-in state and role. It turns items on for the role in
        /// question, and the signed-out branch hides them again. A role string outside the four
        /// known cases leaves the role-specific items as they were.
        /// </summary>
        public void MakeVisibleMenuItems()
        {
            // Any exception, including a user type string that Convert.ToInt32 cannot parse, is
            // logged and skips everything after the throw, among them the third-party and guide
            // items set at the end of this method.
            try
            {
                if (AppMain.PUB_bLoggedIn == true)
                {
                    // When signed in, Login is swapped for Logout and the items common to every
                    // role are shown before the role switch adds its own.
                    PRI_oMnuLogin.Visible = false;
                    PRI_oMnuLogout.Enabled = true;
                    PRI_oMnuLogout.Visible = true;
                    PRI_oMnuWindow.Visible = true;
                    PRI_oMnuProfile.Visible = true;
                    PRI_oMnuEntitlements.Visible = true;
                    // SetPrevilegedItems runs before the role switch, so for any item that both
                    // set, the switch's value is the one that remains.
                    SetPrevilegedItems();
                    PRI_oMnuTASOrder.Visible = true;
                    PRI_oMnuSep75.Visible = true;

                    // The stored user type is a numeric string. It is parsed to an int, cast to
                    // UserTypes and turned back into a display name by GetUserType, whose strings
                    // must match the case labels below exactly. A value outside the four enum
                    // cases yields null, which matches no case, so only the common items above
                    // change.
                    string r = GetUserType(
                        (UserTypes)Convert.ToInt32(AppMain.PUB_oLoginDetails.sUserType));
                    switch (r)
                    {
                        // This admin role adds only Administration and Send Message. Every other
                        // role-specific item keeps whatever visibility it had before, for example
                        // from an earlier sign-in as another role in the same session.
                        case "Welteno Admin":
                            //Admin capabilities
                            PRI_oMnuAdministration.Visible = true;
                            PRI_oMnuSendMessage.Visible = true;
                            break;
                        // The two broader admin roles show the same set of items. MarginRates,
                        // Sep25 and TradeCopier are not touched in either case, so they keep their
                        // previous state.
                        case "FCM Admin":
                            PRI_oMnuAdministration.Visible = true;
                            PRI_oMnuTrade.Visible = true;
                            PRI_oMnuManualFills.Visible = true;
                            PRI_oMnuManualCancel.Visible = true;
                            PRI_oMnuSetAutoLiq.Visible = true;
                            PRI_oMnuSep40.Visible = true;
                            PRI_oMnuMktMaker.Visible = true;
                            PRI_oMnuSep39.Visible = true;
                            PRI_oMnuRMSMain.Visible = true;
                            PRI_oMnuSendMessage.Visible = true;
                            PRI_oMnuActualOrders.Visible = true;
                            PRI_oMnuPerformanceAnalysis.Visible = true;
                            PRI_oMnuPerformance.Visible = true;
                            PRI_oMnuFillHistory.Visible = true;
                            PRI_oMnuQuoteBoard.Visible = true;
                            PRI_oMnuOrderBook.Visible = true;
                            PRI_oMnuDripOrders2.Visible = true;
                            PRI_oMnuSeparator0.Visible = true;
                            PRI_oMnuOptions.Visible = true;
                            PRI_oMnuAlertHistory.Visible = true;
                            PRI_oMnuFillTrap.Visible = true;
                            PRI_oMnuSaveSettings.Visible = true;
                            PRI_oMnuRetrieveSettings.Visible = true;
                            PRI_oMnuRetrieveWindow.Visible = true;
                            PRI_oMnuSep2.Visible = true;
                            PRI_oMnuOrderHistory.Visible = true;
                            PRI_oMnuOptionsBoard.Visible = true;
                            PRI_oMnuEquityOptions.Visible = true;
                            PRI_oMnuBinaryContracts.Visible = true;
                            PRI_oMnuCustomStrategies.Visible = true;
                            PRI_oMnuEquityStrategy.Visible = true;
                            PRI_oMnuStrategyBoard.Visible = true;
                            PRI_oMnuSyntheticBoard.Visible = true;
                            PRI_oMnuAddSymbol.Visible = true;
                            PRI_oMnuSep24.Visible = true;
                            PRI_oMnuCommSt.Visible = true;
                            PRI_oMnuTradeHis.Visible = true;
                            PRI_oMnuIndexes.Visible = true;
                            PRI_oMnuAgreements.Visible = true;
                            PRI_oMnuUpdate.Visible = true;
                            PRI_oMnuSep35.Visible = true;
                            PRI_oMnuChart.Visible = true;
                            PRI_oMnuChartDebug.Visible = true;
                            PRI_oMnuWidgets.Visible = false; //Hide until fully developed
                            PRI_oMnuAllowPlugins.Visible = true;
                            PRI_oMnuSepPlugins.Visible = true;
                            break;
                        // The item list here matches the previous case line for line, so keeping
                        // the two roles identical means editing both cases.
                        case "IB Admin":
                            PRI_oMnuAdministration.Visible = true;
                            PRI_oMnuTrade.Visible = true;
                            PRI_oMnuManualFills.Visible = true;
                            PRI_oMnuManualCancel.Visible = true;
                            PRI_oMnuSetAutoLiq.Visible = true;
                            PRI_oMnuSep40.Visible = true;
                            PRI_oMnuMktMaker.Visible = true;
                            PRI_oMnuSep39.Visible = true;
                            PRI_oMnuRMSMain.Visible = true;
                            PRI_oMnuSendMessage.Visible = true;
                            PRI_oMnuActualOrders.Visible = true;
                            PRI_oMnuPerformanceAnalysis.Visible = true;
                            PRI_oMnuPerformance.Visible = true;
                            PRI_oMnuFillHistory.Visible = true;
                            PRI_oMnuQuoteBoard.Visible = true;
                            PRI_oMnuOrderBook.Visible = true;
                            PRI_oMnuDripOrders2.Visible = true;
                            PRI_oMnuSeparator0.Visible = true;
                            PRI_oMnuOptions.Visible = true;
                            PRI_oMnuAlertHistory.Visible = true;
                            PRI_oMnuFillTrap.Visible = true;
                            PRI_oMnuSaveSettings.Visible = true;
                            PRI_oMnuRetrieveSettings.Visible = true;
                            PRI_oMnuRetrieveWindow.Visible = true;
                            PRI_oMnuSep2.Visible = true;
                            PRI_oMnuOrderHistory.Visible = true;
                            PRI_oMnuOptionsBoard.Visible = true;
                            PRI_oMnuEquityOptions.Visible = true;
                            PRI_oMnuBinaryContracts.Visible = true;
                            PRI_oMnuCustomStrategies.Visible = true;
                            PRI_oMnuEquityStrategy.Visible = true;
                            PRI_oMnuStrategyBoard.Visible = true;
                            PRI_oMnuSyntheticBoard.Visible = true;
                            PRI_oMnuAddSymbol.Visible = true;
                            PRI_oMnuSep24.Visible = true;
                            PRI_oMnuCommSt.Visible = true;
                            PRI_oMnuTradeHis.Visible = true;
                            PRI_oMnuIndexes.Visible = true;
                            PRI_oMnuAgreements.Visible = true;
                            PRI_oMnuUpdate.Visible = true;
                            PRI_oMnuSep35.Visible = true;
                            PRI_oMnuChart.Visible = true;
                            PRI_oMnuChartDebug.Visible = true;
                            PRI_oMnuWidgets.Visible = false; //Hide until fully developed
                            PRI_oMnuAllowPlugins.Visible = true;
                            PRI_oMnuSepPlugins.Visible = true;
                            break;
                        // Unlike the admin cases, the trader case hides the admin-only items
                        // explicitly. Switching from an admin sign-in to a trader one therefore
                        // does not leave them showing.
                        case "Trader":
                            //trader capabilities
                            PRI_oMnuAdministration.Visible = false;
                            PRI_oMnuSendMessage.Visible = false;
                            PRI_oMnuTrade.Visible = true;
                            PRI_oMnuManualFills.Visible = false;
                            PRI_oMnuManualCancel.Visible = false;
                            PRI_oMnuSetAutoLiq.Visible = false;
                            PRI_oMnuSep40.Visible = false;
                            PRI_oMnuMktMaker.Visible = true;
                            PRI_oMnuSep39.Visible = true;
                            PRI_oMnuMarginRates.Visible = false; //Feature implemented in Admin
                            PRI_oMnuSep25.Visible = false; //Feature implemented in Admin
                            PRI_oMnuRMSMain.Visible = true;
                            PRI_oMnuActualOrders.Visible = true;
                            PRI_oMnuPerformanceAnalysis.Visible = true;
                            PRI_oMnuPerformance.Visible = true;
                            PRI_oMnuFillHistory.Visible = true;
                            PRI_oMnuQuoteBoard.Visible = true;
                            PRI_oMnuOrderBook.Visible = true;
                            PRI_oMnuDripOrders2.Visible = true;
                            PRI_oMnuSeparator0.Visible = true;
                            PRI_oMnuOptions.Visible = true;
                            PRI_oMnuAlertHistory.Visible = true;
                            PRI_oMnuFillTrap.Visible = true;
                            PRI_oMnuSaveSettings.Visible = true;
                            PRI_oMnuRetrieveSettings.Visible = true;
                            PRI_oMnuRetrieveWindow.Visible = true;
                            PRI_oMnuSep2.Visible = true;
                            PRI_oMnuOrderHistory.Visible = true;
                            PRI_oMnuOptionsBoard.Visible = true;
                            PRI_oMnuEquityOptions.Visible = true;
                            PRI_oMnuBinaryContracts.Visible = true;
                            PRI_oMnuCustomStrategies.Visible = true;


                            // Trade Copier is only ever turned on here. When PUB_bTCAvailable is
                            // false the item keeps its previous visibility, and only the
                            // signed-out branch hides it.
                            if (PUB_bTCAvailable)
                            {
                                PRI_oMnuTradeCopier.Visible = true;

                            }

                            PRI_oMnuEquityStrategy.Visible = true;
                            PRI_oMnuStrategyBoard.Visible = true;
                            PRI_oMnuSyntheticBoard.Visible = true;

                            PRI_oMnuAddSymbol.Visible = true;
                            PRI_oMnuSep24.Visible = false; //Feature implemented in Admin
                            PRI_oMnuCommSt.Visible = false; //Feature implemented in Admin
                            PRI_oMnuTradeHis.Visible = true;
                            PRI_oMnuIndexes.Visible = true;
                            PRI_oMnuAgreements.Visible = true;
                            PRI_oMnuUpdate.Visible = true;
                            PRI_oMnuSep35.Visible = true;
                            PRI_oMnuChart.Visible = true;
                            PRI_oMnuChartDebug.Visible = true;
                            PRI_oMnuWidgets.Visible = false; //Hide until fully developed
                            PRI_oMnuAllowPlugins.Visible = true;
                            PRI_oMnuSepPlugins.Visible = true;
                            break;
                    }
                }
                else
                {
                    // Logout is hidden here and shown again by the signed-in branch.
                    PRI_oMnuLogin.Visible = true;
                    // The signed-out branch hides every role item set in the cases above, plus
                    // MarginRates, Sep25 and TradeCopier. Widgets is left as it is, and Logout's
                    // Enabled flag is not reset.
                    PRI_oMnuLogout.Visible = false;
                    PRI_oMnuWindow.Visible = false;
                    PRI_oMnuProfile.Visible = false;
                    PRI_oMnuEntitlements.Visible = false;
                    PRI_oMnuTASOrder.Visible = false;
                    PRI_oMnuSep75.Visible = false;
                    PRI_oMnuAdministration.Visible = false;
                    PRI_oMnuSendMessage.Visible = false;
                    PRI_oMnuTrade.Visible = false;
                    PRI_oMnuManualFills.Visible = false;
                    PRI_oMnuManualCancel.Visible = false;
                    PRI_oMnuSetAutoLiq.Visible = false;
                    PRI_oMnuSep40.Visible = false;
                    PRI_oMnuMktMaker.Visible = false;
                    PRI_oMnuSep39.Visible = false;
                    PRI_oMnuMarginRates.Visible = false;
                    PRI_oMnuSep25.Visible = false;
                    PRI_oMnuRMSMain.Visible = false;
                    PRI_oMnuActualOrders.Visible = false;
                    PRI_oMnuPerformanceAnalysis.Visible = false;
                    PRI_oMnuPerformance.Visible = false;
                    PRI_oMnuFillHistory.Visible = false;
                    PRI_oMnuQuoteBoard.Visible = false;
                    PRI_oMnuOrderBook.Visible = false;
                    PRI_oMnuDripOrders2.Visible = false;
                    PRI_oMnuSeparator0.Visible = false;
                    PRI_oMnuOptions.Visible = false;
                    PRI_oMnuAlertHistory.Visible = false;
                    PRI_oMnuFillTrap.Visible = false;
                    PRI_oMnuSaveSettings.Visible = false;
                    PRI_oMnuRetrieveSettings.Visible = false;
                    PRI_oMnuRetrieveWindow.Visible = false;
                    PRI_oMnuSep2.Visible = false;
                    PRI_oMnuOrderHistory.Visible = false;
                    PRI_oMnuOptionsBoard.Visible = false;
                    PRI_oMnuEquityOptions.Visible = false;
                    PRI_oMnuBinaryContracts.Visible = false;
                    PRI_oMnuCustomStrategies.Visible = false;
                    PRI_oMnuTradeCopier.Visible = false;
                    PRI_oMnuEquityStrategy.Visible = false;
                    PRI_oMnuStrategyBoard.Visible = false;
                    PRI_oMnuSyntheticBoard.Visible = false;
                    PRI_oMnuAddSymbol.Visible = false;
                    PRI_oMnuSep24.Visible = false;
                    PRI_oMnuCommSt.Visible = false;
                    PRI_oMnuTradeHis.Visible = false;
                    PRI_oMnuIndexes.Visible = false;
                    PRI_oMnuAgreements.Visible = false;
                    PRI_oMnuUpdate.Visible = false;
                    PRI_oMnuSep35.Visible = false;
                    PRI_oMnuChart.Visible = false;
                    PRI_oMnuChartDebug.Visible = false;
                    PRI_oMnuAllowPlugins.Visible = false;
                    PRI_oMnuSepPlugins.Visible = false;
                }

                // These lines run for both branches. Sep33 and ThirdParty are hidden on every
                // call, even when sources are already loaded. They reappear only when
                // Populate3rdPartyIndicators runs again, so calling this method after the sources
                // menu is built hides that menu.
                PRI_oMnuSep33.Visible = false; //Separator only
                PRI_oMnuThirdParty.Visible = false; //Is shown when
                // 3rd party sources are read
                PRI_oMnuGuidePro.Visible = true;
                PRI_oMnuGuideExcel.Visible = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void MnuPlaceOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Show, Select and Focus together display the instance returned by
                // PlaceOrder.Instance and give it keyboard focus, whether or not it was already
                // open.
                PlaceOrder oRefPlcOrd = PlaceOrder.Instance(true);
                oRefPlcOrd.Show();
                oRefPlcOrd.Select();
                oRefPlcOrd.Focus();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Calls from other threads are posted to the UI thread with BeginInvoke, which returns
        /// before the update runs, so a caller cannot rely on the text being set when this method
        /// returns. sLogPfx is prepended only to the logged text, never to the displayed one.
        /// </summary>
        public void UpdateStatusLogin(string sText, string sLogPfx = "", bool bDoNotReset = false, bool bDoNotLog = false)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => UpdateStatusLogin(sText, sLogPfx, bDoNotReset, bDoNotLog)));
                    return;
                }

                if (!bDoNotLog)
                {
                    // bDoNotLog suppresses only the logging; the display update below still runs.
                    OmneConnDetails.LogIfEnabled(sLogPfx + sText);
                }

                // Nothing changes when the text equals what is already shown. Repeating a message
                // neither restarts PRI_oTm nor changes the sticky flag, so calling with the same
                // text and bDoNotReset true after a non-sticky call leaves the message resettable.
                if (PRI_oSbpText.Text.CompareTo(sText) != 0)
                {
                    PRI_oSbpText.Text = sText;
                    PRI_sStatusNew = sText;
                    // The counter restarts from zero for each new message, and the flag records
                    // whether this message may be reset. UpdateStatus reads the same flag.
                    PRI_iResetStatus = 0;
                    PRI_bStatusDoNotReset = bDoNotReset;
                    PRI_oTsInfo.Invalidate();
                    // PRI_oTm is started only for resettable messages and only after login has
                    // completed. It is not stopped here, so a timer that is already running keeps
                    // running.
                    if (bDoNotReset == false && true == AppMain.PUB_bLoginComplete)
                    {
                        PRI_oTm.Enabled = true;
                    }
                }

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Unlike UpdateStatusLogin, this method does not write PRI_oSbpText directly. It stores
        /// the text in PRI_sStatus and PRI_sStatusNew and starts PRI_oTmStatus. The text is always
        /// logged, even when the sticky flag then drops the display update.
        /// </summary>
        public void UpdateStatus(string sText, string sLogText = null , bool bReset = false)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => UpdateStatus(sText, sLogText, bReset)));
                    return;
                }

                // sLogText is appended to sText with no separator, so callers supply their own
                // spacing; for example "Connecting" and " now" are logged as "Connecting now".
                if (sLogText != null)
                {
                    OmneConnDetails.LogIfEnabled(sText + sLogText);
                }
                else
                {
                    OmneConnDetails.LogIfEnabled(sText);
                }

                // bReset clears a sticky message set by UpdateStatusLogin with bDoNotReset true.
                // Without it, every UpdateStatus call returns early while that message is shown.
                if (bReset)
                {
                    PRI_bStatusDoNotReset = false;
                }

                if (PRI_bStatusDoNotReset)
                {
                    return;
                }

                PRI_sStatus = sText;
                PRI_sStatusNew = sText;
                PRI_bStatus = true;
                PRI_oTmStatus.Enabled = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Maps the four UserTypes values to the role names that MakeVisibleMenuItems switches on.
        /// Any other value returns null.
        /// </summary>
        public static String GetUserType(UserTypes oType)
        {
            try
            {
                switch (oType)
                {
                    case UserTypes.WELTENOADMIN:
                        return "Welteno Admin";
                    case UserTypes.FCMADMIN:
                        return "FCM Admin";
                    case UserTypes.IBADMIN:
                        return "IB Admin";
                    case UserTypes.TRADER:
                        return "Trader";
                }
                return null;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        /// <summary>
        /// This string overload recognises only the exact strings "0" to "3". For example, "2"
        /// gives the third role name, while " 2", "02" or null give null.
        /// </summary>
        public static String GetUserType(String sType)
        {
            try
            {
                switch (sType)
                {
                    case "0":
                        return "Welteno Admin";
                    case "1":
                        return "FCM Admin";
                    case "2":
                        return "IB Admin";
                    case "3":
                        return "Trader";
                }
                return null;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return null;
            }
        }

        #region Form and Control Events
        
            /// <summary>
            /// Handles the Load event of the FrmLoad control.
            /// </summary>
            /// <param name="oSender">The source of the event.</param>
            /// <param name="oArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // Hides the background panel and applies the system control colour before the
                // status icons and tool windows are arranged.
                PRI_oPnlBackGround.Visible = false;
                BackColor = Color.FromKnownColor(KnownColor.Control);

                // The LEDs are seeded from the connection's current states before OnStatusChange
                // is subscribed below, so they are correct even if no status event arrives
                // afterwards.
                SetStatusIcons();
                PRI_oToolWindow.AutoArrange();

                // Builds the source menu from any sources that have already arrived; the
                // OnGotSources subscription covers sources that arrive later. If
                // PUB_oIndInfoHandler is null here, the first check inside
                // Populate3rdPartyIndicators throws and is logged there, so loading continues.
                Populate3rdPartyIndicators();
                SourceHandler.OnLoginSuccess += OnLoginSuccess;
                if (AppMain.PUB_oIndInfoHandler != null)
                {
                    AppMain.PUB_oIndInfoHandler.OnGotSources += OnGotSources;
                }

                // After the seeding above, status events keep the four LEDs current, and order
                // status and data rate changes are routed to their handlers.
                OmneConnDetails.OnStatusChange += OnStatusChange;
                IntBrdcastWatcher.OnOrderStatusChanged +=
                    OnOrderStatusChanged;
                UpdateSettings();

                DataRates.OnDataRateChanged += OnDataRateChanged;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #region Source/Indicator methods

        /// <summary>
        /// Each sources event rebuilds the whole third-party menu, discarding any submenus built
        /// earlier.
        /// </summary>
        private void OnGotSources()
        {
            try
            {
                Populate3rdPartyIndicators();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Builds one top-level item per source and tags it with the source key, so the click
        /// handlers and OnLoginSuccess can find the source again. The menu is left unchanged, and
        /// stays hidden if MakeVisibleMenuItems has run, until sources have arrived and at least
        /// one exists.
        /// </summary>
        private void Populate3rdPartyIndicators()
        {
            try
            {
                if (AppMain.PUB_oIndInfoHandler.PUB_bGotSources == false)
                {
                    return;
                }

                if (SourceHandler.PUB_oSources.Count == 0)
                {
                    return;
                }

                if (SourceHandler.PUB_oSources.Count > 0)
                {
                    PRI_oMnuSep33.Visible = true;
                    PRI_oMnuThirdParty.Visible = true;
                }
                // Clearing first lets repeated calls rebuild the menu rather than append to it.
                // Items follow the order of PUB_oSources.Keys.
                PRI_oMnuThirdParty.MenuItems.Clear();
                for (int i = 0; i < SourceHandler.PUB_oSources.Count; i++)
                {
                    String sKey = SourceHandler.PUB_oSources.Keys[i];
                    SourceData oInfo = SourceHandler.PUB_oSources[sKey];
                    MenuItemEx oItem = new MenuItemEx(oInfo.SourceName, OnSourceClick);
                    oItem.Tag = sKey;
                    PRI_oMnuThirdParty.MenuItems.Add(oItem);
                    // Only validated sources get a submenu at this point. An unvalidated source
                    // shows as a plain item until OnLoginSuccess fills its submenu for that key.
                    if (oInfo.IsValidated == true)
                    {
                        PopulateIndicators(sKey, oItem);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Fills the submenu of every top-level item whose Tag equals the source key and leaves
        /// other items unchanged. A key with no matching item, such as one that arrived after the
        /// last rebuild, does nothing.
        /// </summary>
        private void OnLoginSuccess(String sSource)
        {
            try
            {
                for (int i = 0; i < PRI_oMnuThirdParty.MenuItems.Count; i++)
                {
                    if ((PRI_oMnuThirdParty.MenuItems[i].Tag as String) == sSource)
                    {
                        PopulateIndicators(sSource,
                            PRI_oMnuThirdParty.MenuItems[i]);
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Clicking a source only starts validation for an unvalidated one. Items without a string
        /// Tag, keys no longer in PUB_oSources, and sources that are already validated are ignored.
        /// </summary>
        private void OnSourceClick(object oSender, EventArgs oArgs)
        {
            try
            {
                MenuItem oItem = oSender as MenuItem;
                String sId = oItem.Tag as String;
                if (sId == null)
                {
                    return;
                }
                if (SourceHandler.PUB_oSources.ContainsKey(sId) == false)
                {
                    return;
                }
                SourceData oData = SourceHandler.PUB_oSources[sId];
                if (oData.IsValidated)
                {
                    return;
                }
                SourceHandler.ValidateSource(sId, false);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Sets the label from the source's LF value: Leader and Follower each get their own text,
        /// and any other value gets the combined label. An unknown source key leaves the item text
        /// unchanged.
        /// </summary>
        private void UpdateBasedOnUserType(MenuItem oItem, String sSource)
        {
            try
            {
                if (SourceHandler.PUB_oSources.ContainsKey(sSource) == false)
                {
                    return;
                }
                SourceData oData = SourceHandler.PUB_oSources[sSource];
                if (oData.LF == LFType.Leader)
                {
                    oItem.Text = "Leader Indicators";
                }
                else if (oData.LF == LFType.Follower)
                {
                    oItem.Text = "Follower Indicators";
                }
                else
                {
                    oItem.Text = "Leader-Follower Indicators";
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        /// <summary>
        /// Rebuilds one source's submenu. Clearing first means the call from
        /// Populate3rdPartyIndicators and a later call from OnLoginSuccess do not duplicate
        /// entries.
        /// </summary>
        private void PopulateIndicators(String sSource, MenuItem oItem)
        {
            try
            {
                SourceData oInfo =
                    SourceHandler.PUB_oSources[sSource];
                oItem.MenuItems.Clear();
                // Leader-follower sources get a short menu: the indicators item, a separator and
                // Change Password. The return below means they never get the per-indicator list or
                // the Sentiment Scanner entry.
                if (oInfo.IsLeaderFollower == true)
                {
                    MenuItemEx oSubItem2 = new MenuItemEx("Leader-Follower Indicators", OnLFIndicatorsClick);
                    oSubItem2.Tag = sSource;
                    oItem.MenuItems.Add(oSubItem2);
                    UpdateBasedOnUserType(oSubItem2, sSource);
                    oItem.MenuItems.Add("-");
                    MenuItemEx oSubItem3 = new MenuItemEx("Change Password", OnChangePwdClick);
                    oSubItem3.Tag = sSource;
                    oItem.MenuItems.Add(oSubItem3);

                    // Building this menu also opens the source's ManageIndicators window when it
                    // is not visible, so each rebuild for a leader-follower source reopens that
                    // window if it was closed.
                    ManageIndicators oForm = ManageIndicators.Instance(sSource);
                    if (!oForm.Visible)
                    {
                        oForm.Show();
                    }
                    return;
                }
                // Each indicator item is tagged with the indicator key, not the source key; the
                // source key lives on the parent item. For example, two indicators give six
                // entries: two indicators, a separator, Sentiment Scanner, a separator and Change
                // Password. No indicators give three entries, because the first separator is
                // skipped.
                for (int i = 0; i < oInfo.Indicators.Count; i++)
                {
                    String sKey = oInfo.Indicators.Keys[i];
                    MenuItemEx oSubItem = new MenuItemEx(oInfo.Indicators[sKey].IndicatorName, OnIndicatorClick);
                    oSubItem.Tag = sKey;
                    oItem.MenuItems.Add(oSubItem);
                }
                if (oInfo.Indicators.Count > 0)
                {
                    oItem.MenuItems.Add("-");
                }
                // The scanner item has no Tag, so OnNewsScannerClick reads the source key from its
                // parent item instead.
                MenuItemEx oSubItem1 = new MenuItemEx("Sentiment Scanner", OnNewsScannerClick);
                oItem.MenuItems.Add(oSubItem1);
                oItem.MenuItems.Add("-");
                MenuItemEx oSubItem4 = new MenuItemEx("Change Password", OnChangePwdClick);
                oSubItem4.Tag = sSource;
                oItem.MenuItems.Add(oSubItem4);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Change Password items carry the source key directly in their Tag. The form is shown
        /// modeless with the main frame as its owner, so it stays in front of the main frame while
        /// open.
        /// </summary>
        private void OnChangePwdClick(object oSender, EventArgs oArgs)
        {
            try
            {
                String sSource = (oSender as MenuItem).Tag as String;
                ChangeIndPassword oForm = new ChangeIndPassword(sSource);
                oForm.Owner = AppMain.PUB_oMainFrame;
                oForm.Show();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void OnNewsScannerClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The scanner entry is created without a Tag, so the source key comes from the
                // parent source item. A new NewsScanner is opened on every click.
                String sSource = ((oSender as MenuItem).Parent as MenuItem).Tag as String;
                new NewsScanner(sSource, "TRIND", null, false).Show();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void OnIndicatorClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ToolStripItem oSourceItem = (oSender as ToolStripItem).OwnerItem;
                String sSource;
                String sInd = (oSender as ToolStripItem).Tag as String;
                sSource = oSourceItem.Tag as String;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        private void OnLFIndicatorsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // The tag can be missing, or its key can have left PUB_oSources since the menu was
                // built. In either case the user sees "Invalid source"; otherwise the returned
                // instance is shown and brought to the front.
                String sSource = (oSender as MenuItem).Tag as String;
                if ((sSource == null) ||
                    (SourceHandler.PUB_oSources.ContainsKey(sSource) == false))
                {
                    AppMain.pMessage("Invalid source");
                    return;
                }
                ManageIndicators oForm = ManageIndicators.Instance(
                    sSource);
                oForm.Show();
                oForm.Select();
                oForm.Focus();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #endregion

        private void SetStatusIcons()
        {
            try
            {

                // When orders or data are denied, that side's pair of LEDs is forced to code 106,
                // which GetStatusImageIndex maps to Black, whatever the connection reports.
                // Otherwise INTStatus drives the Order LED, RMSStatus the RMS LED, MarketStatus
                // the price LED and HISStatus the History LED. The null message means the Market
                // call also hides the buffer label.
                if (AppMain.PUB_oOmneConn.DenyOrder == false)
                {
                    OnStatusChange(AppMain.PUB_oOmneConn.INTStatus,
                        (int)eStatusType.Order,
                        null);
                    OnStatusChange(AppMain.PUB_oOmneConn.RMSStatus,
                        (int)eStatusType.RMS,
                        null);
                }
                else
                {
                    OnStatusChange(106,
                        (int)eStatusType.Order,
                        null);
                    OnStatusChange(106,
                        (int)eStatusType.RMS,
                        null);

                }

                if (AppMain.PUB_oOmneConn.DenyData == false)
                {
                    OnStatusChange(AppMain.PUB_oOmneConn.MarketStatus,
                        (int)eStatusType.Market,
                        null);
                    OnStatusChange(AppMain.PUB_oOmneConn.HISStatus,
                        (int)eStatusType.History,
                        null);
                }
                else
                {
                    OnStatusChange(106,
                        (int)eStatusType.Market,
                        null);
                    OnStatusChange(106,
                        (int)eStatusType.History,
                        null);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Pushes the same code to all four LEDs. For example, 104 turns each one Yellow and,
        /// because no message is passed, hides the buffer label.
        /// </summary>
        private void SetStatusIcons(int iStatus)
        {
            try
            {
                OnStatusChange(iStatus,
                    (int)eStatusType.Order,
                    null);
                OnStatusChange(iStatus,
                    (int)eStatusType.RMS,
                    null);
                OnStatusChange(iStatus,
                    (int)eStatusType.Market,
                    null);
                OnStatusChange(iStatus,
                    (int)eStatusType.History,
                    null);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The label's Tag holds the last StatusImageIndex shown, as an int. It serves as a change
        /// check, so a label is invalidated only when its colour changes. Unknown iType values
        /// return before any label is touched.
        /// </summary>
        private void OnStatusChange(int iStatus, int iType, string sMessage)
        {
            try
            {
                ToolStripStatusLabel oLabel = null;
                int iImageIndex =
                    (int)GetStatusImageIndex(iStatus);
                switch (iType)
                {
                    case (int)eStatusType.Order:
                        oLabel = PRI_oTsOrder;
                        break;
                    case (int)eStatusType.Market:
                        oLabel = PRI_oTsPrice;
                        // The buffer label appears only while the price LED is Yellow and a
                        // message is supplied. On each such call the message is stored in the
                        // label's Tag and the label is repainted, even when the colour has not
                        // changed. Any other price update hides the label.
                        if ((iImageIndex == (int)StatusImageIndex.Yellow) &&
                            (sMessage != null))
                        {
                            if (!PRI_oTsBuffer.Visible)
                            {
                                // PRI_iLogCt is reset to -1 only when the buffer label goes from
                                // hidden to shown, not for each message.
                                PRI_iLogCt = -1;
                                PRI_oTsBuffer.Visible = true;
                            }
                            PRI_oTsBuffer.Tag = sMessage;
                            PRI_oTsBuffer.Invalidate();
                        }
                        else
                        {
                            if (PRI_oTsBuffer.Visible)
                            {
                                PRI_oTsBuffer.Visible = false;
                            }
                        }
                        break;
                    case (int)eStatusType.RMS:
                        oLabel = PRI_oTsRMS;
                        break;
                    case (int)eStatusType.History:
                        oLabel = PRI_oTsHistory;
                        break;
                    default:
                        return;
                }

                // A null Tag, as before a label's first update, always counts as a change. After
                // that, the unboxing cast relies on Tag only ever holding the int written just
                // below.
                if (oLabel.Tag == null || (int)oLabel.Tag != iImageIndex)
                {
                    oLabel.Tag = iImageIndex;
                    oLabel.Invalidate();
                    // Only a change to Green on the price LED logs the message and resets the
                    // yellow state in OmneConnDetails. A Green that repeats while the LED is
                    // already Green does neither, because this block runs only on a change.
                    if (iType == (int)eStatusType.Market && oLabel.Tag != null &&
                        iImageIndex == (int)StatusImageIndex.Green)
                    {
                        CommonImpls.SendLogMessage("Green LED: Price", true, false);
                        OmneConnDetails.ResetYellowLED();
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Creates a new Icon from an embedded resource on every call, so each caller gets its own
        /// instance. Any exception while loading returns null. Unlisted codes, including 100 and
        /// 106, get the orange icon.
        /// </summary>
        public static Icon GetStatusIcon(int iLedType)
        {
            try
            {
                switch (iLedType)
                {
                    case 105:    // Circuit Break
                        return new Icon(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Resources.led_red_small3.ico"));
                    case 3:      // Connected
                    case 101:    // Circuit Break1 connection restablished. This case may not be required
                        return new Icon(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Resources.led_white.ico"));
                    case 4:      // No ticks received 
                        return new Icon(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Resources.led_red.ico"));
                    case 2:      // Normal
                        return new Icon(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Resources.led_green.ico"));
                    case -1:      // Init
                    case 104:        // Connection lost
                    default:     // Unknown
                        return new Icon(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Resources.led_orange.ico"));
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Bitmap counterpart that groups codes like GetStatusImageIndex, except that 106 falls to
        /// the default yellow image here instead of Black. Each call loads a new Bitmap.
        /// </summary>
        public static Bitmap GetStatusImage(int iLedType)
        {
            try
            {
                switch (iLedType)
                {
                    case 3:      // Connected
                    case 101:    // Circuit Break1 connection restablished. This case may not be required
                        return new Bitmap(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Images.Statusbar.led_white.png"));
                    case 4:      // No ticks received 
                        return new Bitmap(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Images.Statusbar.led_red.png"));
                    case 2:      // Normal
                        return new Bitmap(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Images.Statusbar.led_green.png"));
                    case 105:    // Circuit Break
                        return new Bitmap(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Images.Statusbar.led_red_small.png"));
                    case 104:    // Connection lost
                    case 100:    // Restablished
                    case -1:      // Init                        
                    default:     // Unknown
                        return new Bitmap(typeof(MainFrame).Assembly.GetManifestResourceStream(
                            "gallero.src.com.welteno.gallero.Images.Statusbar.led_yellow.png"));
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same grouping again but returns entries of AppMain.PUB_oLEDs by position:
        /// element 0 for codes 3 and 101, 2 for 4, 4 for 2, 3 for 105, and 1 for everything else.
        /// The returned image is the array element itself, so every caller shares the same object.
        /// An exception falls back to element 0.
        /// </summary>
        public static Image GetStatusImageImage(int iLedType)
        {
            try
            {
                switch (iLedType)
                {
                    case 3:      // Connected
                    case 101:    // Circuit Break1 connection restablished. This case may not be required
                        return AppMain.PUB_oLEDs[0];
                    case 4:      // No ticks received 
                        return AppMain.PUB_oLEDs[2];
                    case 2:      // Normal
                        return AppMain.PUB_oLEDs[4];
                    case 105:    // Circuit Break
                        return AppMain.PUB_oLEDs[3];
                    case 104:    // Connection lost
                    case 100:    // Restablished
                    case -1:      // Init
                    default:     // Unknown
                        return AppMain.PUB_oLEDs[1];

                }
            }
            catch
            {
                return AppMain.PUB_oLEDs[0]; ;
            }
        }

        /// <summary>
        /// This is the only mapping in this class that gives code 106 its own colour, Black. Every
        /// unlisted code is Yellow, and an exception returns White. OnStatusChange compares these
        /// values as ints against the label Tags.
        /// </summary>
        public static StatusImageIndex GetStatusImageIndex(int iLedType)
        {
            try
            {
                switch (iLedType)
                {
                    case 3:      // Connected
                    case 101:    // Circuit Break1 connection restablished. This case may not be required
                        return StatusImageIndex.White;
                    case 4:      // No ticks received 
                        return StatusImageIndex.Red;
                    case 2:      // Normal
                        return StatusImageIndex.Green;
                    case 105:    // Circuit Break
                        return StatusImageIndex.RedSmall;
                    case 104:    // Connection lost
                    case 100:    // Restablished
                    case -1:      // Init
                        return StatusImageIndex.Yellow;
                    case 106:    // Unknown
                        return StatusImageIndex.Black;
                    default:     // Unknown
                        return StatusImageIndex.Yellow;

                }
            }
            catch
            {
                return StatusImageIndex.White;
            }
        }

        private void OnStatusOnOff(bool bBRDOnOff, bool bRMSOnOff)
        {
        }

        private void MnuCloseAllClick(object oSender, EventArgs oArgs)
        {
            try
            {
                CloseAllWindows();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Raises the static OnCloseAll event; nothing happens when no handler is attached.
        /// </summary>
        public static void SendCloseAll()
        {
            try
            {
                if (OnCloseAll != null)
                {
                    OnCloseAll();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Calls RefreshChart on every open TimeBars window in AppMain.Windows and skips other
        /// window types. The loop casts each entry to Form, so an entry of another type throws, and
        /// after the exception is logged the remaining charts are not refreshed.
        /// </summary>
        public static void RefreshCharts()
        {
            try
            {
                OmneConnDetails.LogIfEnabled("Refreshing charts...");
                ArrayList oForms = AppMain.Windows;
                foreach (Form oWindow in oForms)
                {
                    TimeBars oChart = oWindow as TimeBars;
                    if (oChart != null)
                    {
                        oChart.RefreshChart();
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Closes every tracked window, every form owned by this frame and a fixed set of
        /// single-instance forms, then raises OnCloseAllClick.
        /// </summary>
        private void CloseAllWindows()
        {
            try
            {
                OmneConnDetails.LogIfEnabled("Closing all windows...");
                ArrayList oForms = AppMain.Windows;
                // The user is asked to confirm only when at least one tracked window is open, and
                // a cancel returns before anything closes. With no tracked windows, the owned and
                // single-instance forms below are still closed without a prompt.
                if ((oForms.Count > 0) && (FormClosingCancelled()))
                {
                    return;
                }
                // Every IAppWindow is marked non-removable and loses its before-close handler
                // before any window is closed. The list is then emptied by a single
                // ClearAllWindows call rather than window by window.
                foreach (Form oWindow in oForms)
                {
                    IAppWindow oIAppWnd = oWindow as IAppWindow;
                    if (oIAppWnd != null)
                    {
                        oIAppWnd.Removable = false;
                        oIAppWnd.RemoveBeforeCloseHandler();
                    }
                }
                foreach (Form oWindow in oForms)
                {
                    oWindow.Close();
                }
                AppMain.ClearAllWindows();
                foreach (Form oWindow in OwnedForms)
                {
                    oWindow.Close();
                }
                // Single-instance forms are closed through their own static CloseForm helpers, or
                // directly when AppMain holds them. PUB_oBracket and PUB_oCommissions are checked
                // for null, PUB_oExceptionWatch uses the null-conditional operator, and
                // PUB_oAlertHistory is closed without a check.
                LogRR.CloseForm();
                ChannelInfo.CloseForm();
                FillAlertTrap.CloseForm();
                AppMain.PUB_oAlertHistory.Close();
                AppMain.PUB_oExceptionWatch?.Close();
                if (AppMain.PUB_oBracket != null)
                {
                    AppMain.PUB_oBracket.Close();
                }
                AccountTemplate.CloseForm();
                if (AppMain.PUB_oCommissions != null)
                {
                    AppMain.PUB_oCommissions.Close();
                }
                // The log file is closed only when logging is enabled.
                if (AppMain.PUB_bEnableLogging)
                {
                    OmneConnDetails.CloseLogFile();
                }
                LogRR.CloseForm();
                Profile.CloseForm();
                Entitlements.CloseForm();
                Widgets.CloseForm();

                // OnCloseAllClick is raised last, after all windows have been asked to close.
                if (OnCloseAllClick != null)
                {
                    OnCloseAllClick();
                }
                OmneConnDetails.LogIfEnabled("Close all windows succeeded.");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Clears ThisKey on every ISavable window in AppMain.Windows and leaves the windows open.
        /// </summary>
        private void UnmarkAllWindows()
        {
            try
            {
                ArrayList oForms = AppMain.Windows;
                foreach (Form oWindow in oForms)
                {
                    ISavable oSaveWindow = oWindow as ISavable;
                    if (oSaveWindow != null)
                    {
                        oSaveWindow.ThisKey = null;
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when the user presses Cancel on the confirmation. The prompt is
        /// skipped and false is returned while the main window itself is closing or when
        /// ConfirmCloseWindow is off. An exception also returns false, so closing goes ahead.
        /// </summary>
        public bool FormClosingCancelled()
        {
            try
            {
                if (PUB_bMainWindowClosing == true)
                {
                    return false;
                }
                if ((AppMain.PUB_oGlobalOptions.ConfirmCloseWindow == true) &&
                    (AppMain.pMessage("Any data entered since you last saved settings " +
                                      "will be lost when the windows are closed.\nAre you sure want to close all windows?",
                        MessageBoxButtons.OKCancel) == DialogResult.Cancel))
                {
                    return true;
                }
                return false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the input matches the pattern or the user chooses Yes on the warning;
        /// No, or an exception such as a null argument reaching Regex.IsMatch, returns false. The
        /// pattern takes a local part of word characters, hyphens and dots, then an @ sign. After
        /// that comes either a bracketed start of three dot-separated groups of one to three
        /// digits, or one or more labels that each end in a dot. It ends with two to four letters
        /// or one to three digits and an optional closing bracket.
        /// </summary>
        public static bool IsValidEmail(string strIn)
        {
            try
            {
                // Return true if strIn is in valid e-mail format.
                const String sPattern =
                    @"^([\w-\.]+)@((\[[0-9]{1,3}" +
                    @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))" +
                    @"([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

                bool bRes = Regex.IsMatch(strIn,sPattern );

                bool bWarn;
                if (bRes == false)
                {
                    // Yes is the default button, so pressing Enter accepts the address anyway.
                    bWarn = (AppMain.pMessage(
                        "The specified e-mail address does not appear to be valid, do you want to use it anyway?",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        ? true
                        : false;
                }
                else
                {
                    bWarn = true;
                }
                return bWarn;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return false;
            }
        }

        #region Implementation of com.prideren.omne.ose.RqCb

        /// <summary>
        /// Sends an AmIShared request through AppMain.PUB_oOmneConn with this form as the RqCb
        /// callback and a fixed string argument. This method neither waits for nor reads the reply.
        /// </summary>
        public void TrySetThresholds()
        {
            try
            {
                AppMain.PUB_oOmneConn.AmIShared(this,
                    "gui_am_i_shared");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Marshals to the UI thread, then reads ConfiguationSettings.IS_RMS_SHARED at that moment.
        /// When the flag is set, thresholds are fetched; otherwise they are sent. Both calls pass
        /// this form as the callback, so the flag must already be set by the time this method runs.
        /// </summary>
        public void TrySetThresholds2()
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(
                        new MethodInvoker(TrySetThresholds2));
                    return;
                }
                if (ConfiguationSettings.IS_RMS_SHARED)
                {
                    AppMain.PUB_oOmneConn.GetThresholds(this,
                        "gui_get_thresholds");
                }
                else
                {
                    AppMain.PUB_oOmneConn.SetThresholds(this,
                        "gui_set_thresholds");
                }

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }

        }

        #endregion
    }

}
