/*
 * Drives the main window's login sequence and also raises alert sounds and popups, refreshes
 * status-bar panels and handles disconnects. Each Complete* method handles one stage of the login.
 * It updates the status bar and splash text, then issues the request for the next stage. Most
 * stages first compare the status-bar text with their own stage text and the window title with a
 * fixed literal. A repeated call, or one made once the title has changed, therefore does nothing.
 * On disconnect, the code either starts a wait timer and later re-requests accounts, or tears down
 * the connection and logs in again.
 */
namespace com.welteno.gallero
{
    using System;
    using System.IO.Compression;
    using System.Windows.Forms;
    using System.Management;
    using System.Configuration.Install;

    public partial class MainFrame : KeyForm, com.prideren.omne.ose.RqCb
    {
        /// <summary>
        /// Maps an alert name to its configured sound option and plays the sound only if that
        /// option is non-null. The switch matches exact, case-sensitive literals, so a name with
        /// any other spelling plays nothing. For example, ShowAdminAlert passes "Admin Message",
        /// which selects AdminAlertSound.
        /// </summary>
        public static void doPlaySound(string sAlert)
        {
            try
            {
                switch (sAlert)
                {
                    case "Order filled":
                        if (AppMain.PUB_oGlobalOptions.FillAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.FillAlertSound);
                        }
                        break;
                    case "Modify or cancel failed":
                        if (AppMain.PUB_oGlobalOptions.OrderAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.OrderAlertSound);
                        }
                        break;
                    case "Order canceled":
                        if (AppMain.PUB_oGlobalOptions.CancelOrderAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.CancelOrderAlertSound);
                        }
                        break;
                    case "New order placed":
                        if (AppMain.PUB_oGlobalOptions.PlaceOrderAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.PlaceOrderAlertSound);
                        }
                        break;
                    case "New order failed before sending to exchange":
                        if (AppMain.PUB_oGlobalOptions.RejRMSAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.RejRMSAlertSound);
                        }
                        break;
                    case "New order rejected by exchange":
                        if (AppMain.PUB_oGlobalOptions.RejExchangeAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.RejExchangeAlertSound);
                        }
                        break;
                    case "Admin Message":
                        if (AppMain.PUB_oGlobalOptions.AdminAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.AdminAlertSound);
                        }
                        break;
                    case "RMS Warning":
                        if (AppMain.PUB_oGlobalOptions.RMSWarningSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.RMSWarningSound);
                        }
                        break;
                    case "Account auto liquidated":
                        if (AppMain.PUB_oGlobalOptions.AutoLiqAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.AutoLiqAlertSound);
                        }
                        break;
                    case "High price reached":
                        if (AppMain.PUB_oGlobalOptions.PriceUpAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.PriceUpAlertSound);
                        }
                        break;
                    case "Low price reached":
                        if (AppMain.PUB_oGlobalOptions.PriceDownAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.PriceDownAlertSound);
                        }
                        break;
                    case "Red accounts in RMS alert threshold":
                        if (AppMain.PUB_oGlobalOptions.RMSThBrAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.RMSThBrAlertSound);
                        }
                        break;
                    case "Yellow accounts in RMS warning threshold":
                        if (AppMain.PUB_oGlobalOptions.RMSThBrWarningSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.RMSThBrWarningSound);
                        }
                        break;
                    case "Yellow LED indicating slow computer":
                        if (AppMain.PUB_oGlobalOptions.LEDYellowAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.LEDYellowAlertSound);
                        }
                        break;
                    case "High Sentiment Alert":
                        if (AppMain.PUB_oGlobalOptions.SentimentAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.SentimentAlertSound);
                        }
                        break;
                    case "Negative Sentiment Alert":
                        if (AppMain.PUB_oGlobalOptions.NegativeSentimentAlertSound != null)
                        {
                            MainFrame.PlaySound(AppMain.PUB_oGlobalOptions.NegativeSentimentAlertSound);
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged instead of thrown, so a sound failure never interrupts
                // the caller's alert. This includes a null PUB_oGlobalOptions, which raises
                // NullReferenceException.
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Splits a value at the last occurrence of the configured symbol separator, giving at most
        /// two parts. With a separator of "-", "AB-CD-EF" gives ["AB-CD", "EF"] and "ABC" gives
        /// ["ABC"]. A trailing separator gives an empty second element. Callers must check Length
        /// before reading element 1.
        /// </summary>
        public static string[] Split(string sValue)
        {
            try
            {
                if (sValue == null)
                {
                    // A null input gives a single empty string instead of null, so callers can
                    // always index element 0.
                    return new string[] { "" };
                }
                int index = sValue.LastIndexOf(AppMain.PUB_oGlobalOptions.SymbolSeparator);
                string[] strArray;
                if (index != -1)
                {
                    strArray = new string[] { sValue.Substring(0, index), sValue.Substring(index + 1) };
                }
                else
                {
                    strArray = new string[] { sValue };
                }
                return strArray;
            }
            catch
            {
                // Any failure gives the same one-element result as a null input.
                return new string[] { "" };
            }
        }

        /// <summary>
        /// Stores the current local time in the auto-liquidate menu item's Tag and rebuilds its
        /// caption. UpdateLastLiqUsrTimeLabel later reads that Tag, so the Tag must only ever hold
        /// a DateTime.
        /// </summary>
        public void UpdateLastLiqUsrTime()
        {
            try
            {
                // A new DateTimeFormatInfo is culture-independent, so "MMM" gives English month
                // abbreviations. The lowercase designators make "tt" print "am" or "pm". For
                // example, 15:05:09 renders as "03:05:09pm", with no space before the designator.
                System.Globalization.DateTimeFormatInfo info = new System.Globalization.DateTimeFormatInfo
                {
                    AMDesignator = "am",
                    PMDesignator = "pm"
                };
                DateTime lastLiqCall = DateTime.Now;
                this.PRI_oMnuSetAutoLiq.Tag = lastLiqCall;
                this.PRI_oMnuSetAutoLiq.Text = Localized.GetValue("Set Me As Auto-Liquidate User") + " (" + Localized.GetValue("Last done") + " " + lastLiqCall.ToString("MMM dd, hh:mm:sstt", info) + ")";
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Rebuilds the menu caption from the stored Tag. It shows the plain caption when no time
        /// has been stored yet.
        /// </summary>
        public void UpdateLastLiqUsrTimeLabel()
        {
            try
            {
                if (this.PRI_oMnuSetAutoLiq.Tag == null)
                {
                    this.PRI_oMnuSetAutoLiq.Text = Localized.GetValue("Set Me As Auto-Liquidate User");
                }
                else
                {
                    // This cast requires Tag to be a DateTime. Any other type throws
                    // InvalidCastException, which is logged, and the caption is left unchanged.
                    DateTime lastLiqCall = (DateTime)this.PRI_oMnuSetAutoLiq.Tag;
                    System.Globalization.DateTimeFormatInfo info = new System.Globalization.DateTimeFormatInfo
                    {
                        AMDesignator = "am",
                        PMDesignator = "pm"
                    };
                    this.PRI_oMnuSetAutoLiq.Text = Localized.GetValue("Set Me As Auto-Liquidate User") + " (" + Localized.GetValue("Last done") + " " + lastLiqCall.ToString("MMM dd, hh:mm:sstt", info) + ")";
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shows an admin message popup and plays the admin sound. It can be called from any
        /// thread.
        /// </summary>
        public void ShowAdminAlert(string sText, string sUser, string sAltText = null, int iAltHeight = 120)
        {
            try
            {
                if (base.InvokeRequired)
                {
                    // BeginInvoke re-enters this method on the UI thread and returns at once, so a
                    // network thread never blocks on the popup. The optional arguments are passed
                    // through explicitly because the delegate has no defaults.
                    base.BeginInvoke(new Action<string, string, string, int>(ShowAdminAlert), new object[] { sText, sUser, sAltText, iAltHeight });
                }
                else
                {
                    doPlaySound("Admin Message");
                    // The second argument joins sUser and sAltText. A null sAltText joins as
                    // empty, giving just the user name.
                    AdminAlertHome.ShowAlert(sText, sUser + sAltText, sUser, sAltText, iAltHeight);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Applies display options to the title bar and the three message-rate panels in both the
        /// status bar and the tool strip. The title is assigned only when it differs, which avoids
        /// a needless repaint.
        /// </summary>
        public void UpdateSettings()
        {
            try
            {
                int num;
                bool flag = false;
                string str = GenerateAppText();
                if (base.Text != str)
                {
                    base.Text = str;
                }
                // The panel width is 55 pixels scaled for DPI. Convert.ToInt32 rounds halves to
                // even, so a scale of 1.5 gives 82.5, which becomes 82.
                num = Convert.ToInt32((double)(55.0 * AppMain.PUB_dScaleDPI));
                // A disabled period collapses its status panel to width 0 and hides its tool-strip
                // item. An enabled one restores the width and sets flag.
                if (AppMain.PUB_oGlobalOptions.DisplayRatePeriod1)
                {
                    this.PRI_oSbpRates1.Width = num;
                    flag = true;
                    this.PRI_oTsRate1.Visible = true;
                }
                else
                {
                    this.PRI_oSbpRates1.Width = 0;
                    this.PRI_oTsRate1.Visible = false;
                }
                if (AppMain.PUB_oGlobalOptions.DisplayRatePeriod2)
                {
                    this.PRI_oSbpRates2.Width = num;
                    flag = true;
                    this.PRI_oTsRate2.Visible = true;
                }
                else
                {
                    this.PRI_oSbpRates2.Width = 0;
                    this.PRI_oTsRate2.Visible = false;
                }
                if (AppMain.PUB_oGlobalOptions.DisplayRatePeriod3)
                {
                    this.PRI_oSbpRates3.Width = num;
                    flag = true;
                    this.PRI_oTsRate3.Visible = true;
                }
                else
                {
                    this.PRI_oSbpRates3.Width = 0;
                    this.PRI_oTsRate3.Visible = false;
                }
                // The 4-pixel divider appears only if at least one rate panel is shown. With all
                // three disabled it also collapses to 0.
                if (flag)
                {
                    this.PRI_oSbpDiv2.Width = 4;
                }
                else
                {
                    this.PRI_oSbpDiv2.Width = 0;
                }
                // Tooltips are refreshed even for hidden panels, so they are already correct if a
                // panel is enabled later.
                this.PRI_oSbpRates1.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod1);
                this.PRI_oSbpRates2.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod2);
                this.PRI_oSbpRates3.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod3);
                this.PRI_oTsRate1.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod1);
                this.PRI_oTsRate2.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod2);
                this.PRI_oTsRate3.ToolTipText = "Price msgs/sec for the last " + TrailingToolTip(AppMain.PUB_oGlobalOptions.RatePeriod3);
                this.PRI_oTsBuffer.ToolTipText = "Messages queued";
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Formats a period in seconds for tooltips. Values below 2 use the singular, so 1 gives "1
        /// second", and 0 or negatives also give "0 second" or "-3 second". A value of 5 gives "5
        /// seconds".
        /// </summary>
        public static string TrailingToolTip(int iSec)
        {
            try
            {
                if (iSec < 2)
                {
                    return (iSec.ToString() + " second");
                }
                return (iSec.ToString() + " seconds");
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Handles a failed modify or cancel. The sound plays even when SuppressOrderAlert hides
        /// the popup.
        /// </summary>
        public void ShowOrderAlert(string sOrderId, string sStatus, string sText)
        {
            try
            {
                doPlaySound("Modify or cancel failed");
                if (!AppMain.PUB_oGlobalOptions.SuppressOrderAlert)
                {
                    // The popup text is the status, a newline, and then the failure reason, for
                    // example "Rejected\nFailure Reason: Price out of range".
                    string sMessage = sStatus + "\nFailure Reason: " + sText;
                    AlertHomeOrder.ShowAlert(sMessage, sOrderId, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Handles an auto-liquidation notice. The sound plays even when SuppressAutoLiqAlert is
        /// set.
        /// </summary>
        public void ShowAutoLiqAlert(string sAccount, string sText)
        {
            try
            {
                doPlaySound("Account auto liquidated");
                if (!AppMain.PUB_oGlobalOptions.SuppressAutoLiqAlert)
                {
                    // The literal "Part of an Auto Liquidation." is removed and the rest trimmed
                    // before the account prefix is added. For account A1, "Part of an Auto
                    // Liquidation. Margin exceeded" becomes "Auto liquidating account A1.\nMargin
                    // exceeded". A null sText throws here after the sound has already played.
                    sText = "Auto liquidating account " + sAccount + ".\n" + sText.Replace("Part of an Auto Liquidation.", "").Trim();
                    AutoLiqAlertHome.ShowAlert(sText, sAccount, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// bUp selects the high or low sound, the message wording, and the flag passed on to
        /// PriceAlertHome. The sound plays even when SuppressPriceAlert hides the popup.
        /// </summary>
        public void ShowPriceAlert(string sSymbol, string sPrice, bool bUp)
        {
            try
            {
                if (bUp)
                {
                    doPlaySound("High price reached");
                }
                else
                {
                    doPlaySound("Low price reached");
                }
                if (!AppMain.PUB_oGlobalOptions.SuppressPriceAlert)
                {
                    string str;
                    if (bUp)
                    {
                        str = "High price " + sPrice + " reached for " + sSymbol;
                    }
                    else
                    {
                        str = "Low price " + sPrice + " reached for " + sSymbol;
                    }
                    PriceAlertHome.ShowAlert(str, sSymbol, bUp);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Only queues the account and warning pair in PRI_oRMSWList and makes sure
        /// PRI_oTmRMSWarning is running. No window is shown from this method.
        /// </summary>
        public void ShowRMSWarning(string sAccount, string sWarning)
        {
            try
            {
                PRI_oRMSWList.Add(new KV(sAccount, sWarning));
                // Enabled is set only when the timer is off, so a burst of warnings does not reset
                // a timer that is already running.
                if (!PRI_oTmRMSWarning.Enabled)
                {
                    PRI_oTmRMSWarning.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shows one RMS warning window at a position given by a slot number and a layer. The slot
        /// counts from 1 up to RMSWarningStack. Past that, it returns to 1 and the layer advances,
        /// so windows stack in layers.
        /// </summary>
        public void ShowRMSWarning2(string sAccount, string sWarning)
        {
            try
            {
                this.PRI_iRMSAlertSlNo++;
                // With RMSWarningStack = 3, successive calls give slots 1, 2, 3, then slot 1 again
                // with the layer one higher. If RMSWarningStack is 0 or less, every call resets
                // the slot to 1 and advances the layer.
                if (this.PRI_iRMSAlertSlNo > AppMain.PUB_oGlobalOptions.RMSWarningStack)
                {
                    this.PRI_iRMSAlertSlNo = 1;
                    this.PRI_iRMSAlertLayers++;
                    // The layer wraps to 0 when it reaches 1000 (0x3e8), so the counter stays
                    // bounded over a long session.
                    if (this.PRI_iRMSAlertLayers == 0x3e8)
                    {
                        this.PRI_iRMSAlertLayers = 0;
                    }
                }
                RMSWarning warning = new RMSWarning(this.PRI_iRMSAlertSlNo, this.PRI_iRMSAlertLayers, sAccount, sWarning);
                // Win32 ShowWindow command 4 (SW_SHOWNOACTIVATE) displays the window without
                // taking focus from the trader's current window. If the wrapper type cannot be
                // loaded, the window's own Show is used instead.
                try { User32Local.ShowWindow(warning.Handle, 4); } catch (TypeLoadException) { warning.Show(); }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Login-completion stage that skips the password check. It marks the session logged in,
        /// disables the login menu and requests user login information.
        /// </summary>
        public void CompleteLoginBRD()
        {
            try
            {
                // Returns without doing anything if this stage's status text is already showing or
                // the title is not the expected literal. This makes repeated callbacks harmless.
                if ((this.PRI_oSbpText.Text == "Login successful. Getting User Information...") || (base.Text != "Welteno Trader Pro")) return;
                AppMain.PUB_bLoggedIn = true;
                this.PRI_oMnuLogin.Enabled = false;
                this.UpdateStatusLogin("Login successful. Getting User Information...", "", false, false);
                SplashScreen.SetStatus("Login successful. Getting User Information...");
                AppMain.PUB_oLoginInfoHandler.RqGetLoginInfo(true);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Same stage as CompleteLoginBRD, but by default it proceeds only while a password is
        /// still held.
        /// </summary>
        public void CompleteLogins(bool bCheckPwd = true)
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Login successful. Getting User Information...") || (base.Text != "Welteno Trader Pro"))
                {
                    return;
                }
                // With bCheckPwd true, the first call clears the stored password and continues.
                // Any later call finds it null and returns. This makes the call one-shot even
                // before the status text changes.
                if (bCheckPwd)
                {
                    if (AppMain.PUB_oLoginDetails.sPassword != null)
                    {
                        AppMain.PUB_oLoginDetails.sPassword = null;
                    }
                    else
                    {
                        return;
                    }
                }
                AppMain.PUB_bLoggedIn = true;
                this.PRI_oMnuLogin.Enabled = false;
                
                this.UpdateStatusLogin("Login successful. Getting User Information...", "", false, false);
                
                SplashScreen.SetStatus("Login successful. Getting User Information...");
                
                AppMain.PUB_oLoginInfoHandler.RqGetLoginInfo(true);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Order-channel login finished. The next channel is the event-trade channel if
        /// CONNECTPOINTEVT is configured, otherwise the history channel.
        /// </summary>
        public void CompleteLoginINT()
        {
            try
            {
                // The guard is inverted compared with the early-return style: the body runs only
                // when this stage's text is not yet shown and the title matches.
                if ((this.PRI_oSbpText.Text != "Login successful in order channel. Preparing to login to event trade channel...") && (base.Text == "Welteno Trader Pro"))
                {
                    if (ConfiguationSettings.ORD.CONNECTPOINTEVT != null)
                    {
                        this.UpdateStatusLogin("Login successful in order channel. Preparing to login to event trade channel...", "", false, false);
                        SplashScreen.SetStatus("Login successful in order channel. Preparing to login to event trade channel...");
                        AppMain.PUB_oOmneConn.doLogin("Login_EventTrade");
                    }
                    else
                    {
                        this.UpdateStatusLogin("Login successful in order channel. Preparing to login to history channel...", "", false, false);
                        SplashScreen.SetStatus("Login successful in order channel. Preparing to login to history channel...");
                        AppMain.PUB_oOmneConn.doLogin("Login_History");
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Event-trade channel finished. The next login is the history channel, the same target as
        /// the no-event-trade branch above.
        /// </summary>
        public void CompleteLoginEVT()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Login successful in event trade channel. Preparing to login to history channel...") && (base.Text == "Welteno Trader Pro"))
                {
                    this.UpdateStatusLogin("Login successful in event trade channel. Preparing to login to history channel...", "", false, false);
                    SplashScreen.SetStatus("Login successful in event trade channel. Preparing to login to history channel...");
                    AppMain.PUB_oOmneConn.doLogin("Login_History");
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// History channel finished. The next login is the RMS channel.
        /// </summary>
        public void CompleteLoginHIS()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Login successful in history channel. Preparing to login to RMS channel...") && (base.Text == "Welteno Trader Pro"))
                {
                    this.UpdateStatusLogin("Login successful in history channel. Preparing to login to RMS channel...", "", false, false);
                    SplashScreen.SetStatus("Login successful in history channel. Preparing to login to RMS channel...");
                    AppMain.PUB_oOmneConn.doLogin("Login_RMS");
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// RMS channel finished. The next login is the price channel. The guard compares against
        /// the same text it sets, which differs from CompleteLoginHIS's text, so the two stages do
        /// not block each other.
        /// </summary>
        public void CompleteLoginRMS()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Login successful in history channel. Preparing to login to price channel...") && (base.Text == "Welteno Trader Pro"))
                {
                    this.UpdateStatusLogin("Login successful in history channel. Preparing to login to price channel...", "", false, false);
                    SplashScreen.SetStatus("Login successful in history channel. Preparing to login to price channel...");
                    AppMain.PUB_oOmneConn.doLogin("Login_Price");
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// User information received. User type "0" finishes the login here. Every other type
        /// continues to the aggregator-information stage.
        /// </summary>
        public void CompleteUserInfo()
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Getting Aggregator Information...") || (base.Text != "Welteno Trader Pro"))
                {
                    return;
                }
                // SetDefault runs before the user-type branch, so it applies on both paths.
                AppMain.PUB_oOmneConn.SetDefault();
                if (AppMain.PUB_oLoginDetails.sUserType == "0")
                {
                    SplashScreen.SetStatus("Login successful. Getting User Information...");
                    // The short path stops the login timer, closes the splash and marks login
                    // complete. It also turns off the disconnect timer, so no pending reconnect
                    // wait fires after this.
                    AppMain.PUB_oOmneConn.EnableLoginTimer(false);
                    SplashScreen.CloseForm();
                    AppMain.PUB_bLoginComplete = true;
                    this.DisconnectTimer = false;
                    // BeginInvoke queues the usage log to run after the current UI message. The
                    // counters are formatted now, at queue time.
                    base.BeginInvoke(new Action<string>(LogWindowData), new object[] { OmneConnDetails.Counters.GetFormattedUsage() });
                    this.UpdateStatusLogin("Login Complete.", "", false, false);
                    this.MakeVisibleMenuItems();
                    this.Text = GenerateAppText();
                }
                else
                {
                    // PUB_bTCAvailable is computed before the aggregator request is sent, so it is
                    // already set when that request completes.
                    PUB_bTCAvailable = IsTCAvailable();
                    AppMain.PUB_oAggInfoHandler.RqGetAggregatorInfo();
                    SplashScreen.SetStatus("Getting Aggregator Information...");
                    this.UpdateStatusLogin("Getting Aggregator Information...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Aggregator information received. It enables BRD polling, fetches saved windows from the
        /// network, then loads user settings or skips them.
        /// </summary>
        public void CompleteAggInfo()
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Getting User Settings...") || (base.Text != "Welteno Trader Pro"))
                {
                    return;
                }
                AppMain.PUB_oOmneConn.SetBRDPoll(true);
                SaveSettingsRRStub.GetSavedWindowsFromNetwork();
                // Settings are skipped if PUB_bSkipSettings is set or exactly Shift+Ctrl is held
                // at this moment. The check is an equality, so Shift+Ctrl+Alt does not match.
                if ((AppMain.PUB_bSkipSettings) || (System.Windows.Forms.Control.ModifierKeys == (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control)))
                {
                    // Skipping settings jumps straight to CompleteUserSettings, without the
                    // "Getting User Settings..." status. That method's guard then checks only for
                    // the FCM stage text.
                    this.CompleteUserSettings();
                }
                else
                {
                    this.GetUserSettings(RetrieveOptions.RetrieveAndLogin);
                    SplashScreen.SetStatus("Getting User Settings...");
                    this.UpdateStatusLogin("Getting User Settings...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Forwards to CompleteUserSettings inside its own logging wrapper.
        /// </summary>
        public void CompleteUserSettingsInterim()
        {
            try
            {
                this.CompleteUserSettings();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// If a settings buffer is held, it is first written to the server and then login
        /// continues. Login continues whether or not the write is queued.
        /// </summary>
        public void CompleteUserSettingsFromMrvUser()
        {
            try
            {
                if (PRI_oBuffer != null)
                {
                    // PRI_oBuffer is passed by ref, so the call may replace or change it. A return
                    // of 1 is treated as the request being sent.
                    if (AppMain.PUB_oOmneConn.SetUserSettingsNoDestroy(AppMain.PUB_oLoginDetails.sFCMID, AppMain.PUB_oLoginDetails.sIBID, ref PRI_oBuffer, AppMain.PUB_oLoginDetails.sUserType, this, "None") == 1)
                    {
                        this.UpdateStatusLogin("Saving settings to new location...", "", false, false);
                    }
                }
                this.CompleteUserSettings();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// User settings are available. This loads defaults and the Windows login, applies default
        /// settings when needed, may prompt for selective load, records the recent login, starts
        /// rate tracking and then requests FCM information.
        /// </summary>
        public void CompleteUserSettings()
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Getting FCM Information...") || (base.Text != "Welteno Trader Pro")) return;
                this.RetrieveFromDefaultFile();
                this.RetrieveWindowsLogin();
                // Default settings are applied only when no application data was loaded but
                // default data exists.
                if ((this.PRI_oSvAppData == null) && (this.PRI_oSvDefAppData != null))
                {
                    this.ApplyDefaultSettings2();
                }
                // The selective-load prompt is skipped for user type "3", when selective load is
                // already on, when options are null, or when the prompt is suppressed.
                if (((AppMain.PUB_oLoginDetails.sUserType != ("3")) && !AppMain.PUB_oLoginDetails.bSelLoad) && ((AppMain.PUB_oGlobalOptions != null) && !AppMain.PUB_oGlobalOptions.SuppressSelLoadAlert))
                {
                    // This modal question blocks this login step until it is answered. Only Yes
                    // changes anything; No leaves all accounts to be fetched.
                    if (AppMain.pMessage("Enable selective load?\n\nPressing No may impact system performance by fetching all accounts.", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        AppMain.PUB_oLoginDetails.EnableSelLoad();
                    }
                }
                // The market value is passed only when advanced mode is enabled; otherwise null is
                // passed.
                OmneConnDetails.SetRecentLogin(false, AppMain.PUB_oLoginDetails, AppMain.PUB_oLoginDetails.bRemember, AppMain.PUB_oOmneConn.IsAdvancedEnabled ? AppMain.PUB_oLoginDetails.MKT : null, true);
                DataRates.Start();
                // Rate periods are read from the options at this point, after the settings
                // retrieval above. UpdateSettings then labels the same three periods in its
                // tooltips.
                DataRates.SetPeriods(AppMain.PUB_oGlobalOptions.RatePeriod1, AppMain.PUB_oGlobalOptions.RatePeriod2, AppMain.PUB_oGlobalOptions.RatePeriod3);
                this.SetDecimalOnly();
                AppMain.PUB_oLoginFcmHandler.RqGetFcmInfo();
                SplashScreen.SetStatus("Getting FCM Information...");
                this.UpdateStatusLogin("Getting FCM Information...", "", false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Copies the decimal-only price option into the global flag. If options are null, the
        /// previous flag value is kept.
        /// </summary>
        void SetDecimalOnly()
        {
            try
            {
                if (AppMain.PUB_oGlobalOptions != null)
                {
                    AppMain.PUB_bDecimalOnly = AppMain.PUB_oGlobalOptions.DecimalPricesOnly;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// FCM information received. User type "1" goes through two extra stages, FCM limits and
        /// then clearing-firm limits, before IB information. Other types request IB information
        /// directly.
        /// </summary>
        public void CompleteFCMInfo()
        {
            try
            {
                // Unlike most stages, this method and the two that follow have no status-text
                // guard, so each call reissues its request.
                if (AppMain.PUB_oLoginDetails.sUserType != "1")
                {
                    AppMain.PUB_oLoginIbHandler.RqGetIBInfo();
                    SplashScreen.SetStatus("Getting IB Information...");
                    this.UpdateStatusLogin("Getting IB Information...", "", false, false);
                }
                else
                {
                    AppMain.PUB_oFCMLimHandler.RqGetFCMLimits();
                    SplashScreen.SetStatus("Getting FCM Limits...");
                    this.UpdateStatusLogin("Getting FCM Limits...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// FCM limits received. The next request is for clearing-firm limits.
        /// </summary>
        public void CompleteFCMLimits()
        {
            try
            {
                AppMain.PUB_oCFLimHandler.RqGetFCMLimits();
                SplashScreen.SetStatus("Getting Clearing Firm Limits...");
                this.UpdateStatusLogin("Getting Clearing Firm Limits...", "", false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Clearing-firm limits received. This joins the non-type-"1" path by requesting IB
        /// information.
        /// </summary>
        public void CompleteCFLimits()
        {
            try
            {
                AppMain.PUB_oLoginIbHandler.RqGetIBInfo();
                SplashScreen.SetStatus("Getting IB Information...");
                this.UpdateStatusLogin("Getting IB Information...", "", false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// IB information received. The next request is for entitlement status.
        /// </summary>
        public void CompleteIBInfo()
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Getting Entitlement Status...") || (base.Text != "Welteno Trader Pro"))
                {
                    return;
                }
                // 3.ToString() is "3", so GetIBInfo runs for every user type except "3".
                if (AppMain.PUB_oLoginDetails.sUserType != 3.ToString())
                {
                    AppMain.PUB_oLoginIbHandler.GetIBInfo();
                }
                AppMain.PUB_oEntitlementStatusInfo.RqGetEntitlementStatus();
                SplashScreen.SetStatus("Getting Entitlement Status...");
                this.UpdateStatusLogin("Getting Entitlement Status...", "", false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Entitlement status received. The next request is for exchange entitlements.
        /// </summary>
        public void CompleteEntitlementStatusInfo()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Getting Exchange Entitlements...") && (base.Text == "Welteno Trader Pro"))
                {
                    AppMain.PUB_oEntitlementInfo.RqGetEntitlements();
                    SplashScreen.SetStatus("Getting Exchange Entitlements...");
                    this.UpdateStatusLogin("Getting Exchange Entitlements...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Forwards to CompleteEntitlementsAdmin, so exchange entitlements are followed by the
        /// firm-entitlements request.
        /// </summary>
        public void CompleteEntitlements()
        {
            try
            {
                this.CompleteEntitlementsAdmin();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Requests the exchange list, guarded by its own stage text.
        /// </summary>
        public void CompleteEntitlements2()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Getting Exchanges...") && (base.Text == "Welteno Trader Pro"))
                {
                    AppMain.PUB_oExchangeResponse.RqGetExchange();
                    SplashScreen.SetStatus("Getting Exchanges...");
                    this.UpdateStatusLogin("Getting Exchanges...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Requests firm entitlements, guarded by its own stage text.
        /// </summary>
        private void CompleteEntitlementsAdmin()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Getting Firm Entitlements...") && (base.Text == "Welteno Trader Pro"))
                {
                    AppMain.PUB_oFirmEntitlementInfo.RqGetFirmEntitlements();
                    SplashScreen.SetStatus("Getting Firm Entitlements...");
                    this.UpdateStatusLogin("Getting Firm Entitlements...", "", false, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Exchange list received. This stops the login timer and requests accounts with a null
        /// tag, unlike the "reconnected" tag used by Reconnect.
        /// </summary>
        public void CompleteExchangeInfo()
        {
            try
            {
                if ((this.PRI_oSbpText.Text == "Getting Accounts...") || (base.Text != "Welteno Trader Pro"))
                {
                    return;
                }
                AppMain.PUB_oOmneConn.EnableLoginTimer(false);
                AppMain.PUB_oAccountResponse.RqGetAccounts(null);
                SplashScreen.SetStatus("Getting Accounts...");
                this.UpdateStatusLogin("Getting Accounts...", "", false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Account reply after a reconnect. It skips the subscription and status work in
        /// CompleteAccounts and goes straight to CompleteLoginGetWOPos.
        /// </summary>
        public void CompleteAccountsReconnect()
        {
            try
            {
                CompleteLoginGetWOPos();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Accounts received. This subscribes account handlers and then runs CompleteLoginProcess.
        /// </summary>
        public void CompleteAccounts()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Requesting current market info...") && (base.Text == "Welteno Trader Pro"))
                {
                    // With selective load in effect, only the account-reference handler is
                    // subscribed. A full load subscribes both the account and RMS handlers.
                    if (!AppMain.PUB_oLoginDetails.bSelLoadEffective)
                    {
                        AccountsResponse.SubscribeToHandleAccount();
                        AccountsResponse.SubscribeToHandleRMS();
                    }
                    else
                    {
                        AccountsResponse.SubscribeToHandleAccountRef();
                    }
                    SplashScreen.SetStatus("Requesting current market info...");
                    this.UpdateStatusLogin("Requesting current market info...", "", false, false);
                    // The status text is set before CompleteLoginProcess runs. CompleteDripOrders
                    // shares this text, so whichever of the two runs first blocks the other.
                    this.CompleteLoginProcess();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Alternative route to CompleteLoginProcess. It uses the same guard text as
        /// CompleteAccounts, so the process runs at most once through either route.
        /// </summary>
        public void CompleteDripOrders()
        {
            try
            {
                if ((this.PRI_oSbpText.Text != "Requesting current market info...") && (base.Text == "Welteno Trader Pro"))
                {
                    SplashScreen.SetStatus("Requesting current market info...");
                    this.UpdateStatusLogin("Requesting current market info...", "", false, false);
                    this.CompleteLoginProcess();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Logs out after settings are saved. It sets the logout flag, resets the connection
        /// environment and the application, sends a logout request, then closes the connection and
        /// starts a login.
        /// </summary>
        public void CompleteSetUserSettings()
        {
            try
            {
                OmneRequestInfo info = new OmneRequestInfo
                {
                    PUB_sRequestName = ClientRequests.CLIENT_LOGOUT
                };
                AppMain.PUB_bLogout = true;
                AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
                this.ResetApplication();
                // A return of 1 adds the "Logout sent." status. "Closing connection..." follows
                // either way, and the connection is closed even if the logout request was not
                // queued.
                if (AppMain.PUB_oOmneConn.putINTRequest(info, AppMain.PUB_oLoginInfoHandler, "Logout") == 1)
                {
                    this.UpdateStatusLogin("Logout sent.", "", false, false);
                }
                this.UpdateStatusLogin("Closing connection...", "", false, false);
                AppMain.PUB_oOmneConn.CloseConnectionAndLogin();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Starts localization once its data has arrived.
        /// </summary>
        public void CompleteLocInfo()
        {
            try
            {
                Localized.Initiate();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Checks the Help menu item whose string Tag equals sLang and unchecks the others, like a
        /// radio group. Items with a null Tag are left alone, and only direct children of the Help
        /// menu are visited.
        /// </summary>
        private void CheckLanguage(string sLang)
        {
            try
            {
                foreach (MenuItem item in this.PRI_oMnuHelp.MenuItems)
                {
                    if (item.Tag != null)
                    {
                        // A Tag that is not a string becomes null here. It is unchecked unless
                        // sLang is also null, in which case it is checked.
                        if ((item.Tag as string) != sLang)
                        {
                            item.Checked = false;
                        }
                        else
                        {
                            item.Checked = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }


        /// <summary>
        /// Language menu handler. The clicked item's Tag is the language key, used both to update
        /// the check marks and to select the language.
        /// </summary>
        private void MnuLocClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // If the sender is not a MenuItem, item is null and the next line throws. The
                // exception is logged and no language changes.
                MenuItem item = oSender as MenuItem;
                string sLang = item.Tag as string;
                this.CheckLanguage(sLang);
                Localized.SelectLanguage(sLang, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Clears the stored encoded password, if login details exist, before restarting the
        /// application.
        /// </summary>
        public void OnDisconnection_New()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails != null)
                {
                    AppMain.PUB_oLoginDetails.sPwduEnc = null;
                }
                Restart2(true, false, null, false, false);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// True while the disconnect wait timer is running. OnDisconnectionWithWait starts it, and
        /// Reconnect and CompleteUserInfo stop it.
        /// </summary>
        public bool DisconnectTimer
        {
            get { return PRI_oTmDisconn.Enabled; }
            set { PRI_oTmDisconn.Enabled = value; }
        }

        /// <summary>
        /// Reconnects only when all channels report connected. Otherwise it only logs and leaves
        /// DisconnectTimer as it is, so the wait goes on.
        /// </summary>
        public void ReconnectWithWaitOn()
        {
            try
            {
                if (AppMain.PUB_oOmneConn.IsAllConnected())
                {
                    OmneConnDetails.LogIfEnabled("Recovering connection...");
                    Reconnect();
                }
                else
                {
                    OmneConnDetails.LogIfEnabled("Not all connected...");
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Stops the wait timer and marks the connection as reconnected. It then re-requests
        /// accounts with the "reconnected" tag, which differs from the null tag used during the
        /// first login.
        /// </summary>
        private void Reconnect()
        {
            try
            {
                DisconnectTimer = false;
                OmneConnDetails.Reconnected = true;
                this.UpdateStatusLogin("Getting accounts, positions and orders...", "", false, false);
                AppMain.PUB_oAccountResponse.RqGetAccounts("reconnected");
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Starts the reconnect wait once. Further disconnects while the timer is running return
        /// early, so the wait is not restarted or logged again.
        /// </summary>
        public void OnDisconnectionWithWait()
        {
            try
            {
                if (DisconnectTimer) return;
                OmneConnDetails.LogIfEnabled("Orders disconnected. Waiting to reconnect (<1 minute)...");
                DisconnectTimer = true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Full teardown with no wait. It resets the connection environment, drops pending
        /// requests, flags logout, closes the splash and resets the application, then closes the
        /// connection and starts a login.
        /// </summary>
        public void OnDisconnection()
        {
            try
            {
                // Without login details there is no session, so nothing is torn down.
                if (AppMain.PUB_oLoginDetails == null) return;
                AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
                AppMain.PUB_oOmneConn.RemoveAllRequests();
                AppMain.PUB_bLogout = true;
                SplashScreen.CloseForm();
                this.ResetApplication();
                this.UpdateStatusLogin("Closing connection...", "", false, false);
                AppMain.PUB_oOmneConn.CloseConnectionAndLogin();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }
    }
}
