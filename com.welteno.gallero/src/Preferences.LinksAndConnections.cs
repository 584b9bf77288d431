/*
 * Backs the Preferences form and the live network connections. On the form it applies settings
 * fetched from the network, keeps the language list current and runs a connection ping whose
 * button stays disabled until a timer ticks. It also deletes saved logins and installed update
 * versions, and its links jump to other tabs. ConnectionListener turns each connection event into
 * a status change and, for the Order and Price channels, into login-screen updates driven by
 * shared AppMain flags. HeartBeatHandler logs any channel that has been silent for over a minute.
 */
namespace com.welteno.gallero {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public partial class Preferences : KeyForm
    {
        /// <summary>
        /// Delegate type for a method that takes GlobalOptions and returns a Preferences instance.
        /// </summary>
        private delegate Preferences InstanceDel(GlobalOptions oGOptions);
        private enum Tree { Application, Sound, NoSound };
        private enum Sounds { FillAlert, RMSWarning, OrderAlert, AdminAlert };
        private enum PlayButton { Play, Stop };

        /// <summary>
        /// Callback run when stored settings arrive from the network. A null context does nothing.
        /// A null buffer means nothing is stored, so the current windows are saved instead.
        /// Settings are pushed back only for a SavePreferences request whose merge succeeds.
        /// </summary>
        private void OnGetSettings(byte[] oBuffer, SoloContext oContext)
        {
            try
            {
                if (oContext == null)
                {
                    return;
                }
                if (oBuffer == null)
                {
                    // With no stored data to read, the current window layout is written to the
                    // network so there is something to load next time.
                    MainFrame.SaveWindowsToNetwork();
                    return;
                }
                SvAppData oAppData = SaveSettingsSolo.RetrieveWindows(oBuffer);
                // A null result means the buffer could not be turned into application data, so the
                // user chooses whether to overwrite it with the current settings.
                if (oAppData == null)
                {
                    DialogResult oResult = AppMain.pMessage("Getting settings from network failed.\nDo you want to save current settings instead?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (oResult == DialogResult.OK)
                    {
                        MainFrame.SaveWindowsToNetwork();
                    }

                    return;
                }
                WhatToDo eTodo = oContext.WhatToDo;
                // The check short-circuits, so SavePreferences runs only for a SavePreferences
                // request. It receives oAppData by ref, so the object sent below may be one that
                // SavePreferences has replaced.
                if (eTodo != WhatToDo.SavePreferences || !SaveSettingsSolo.SavePreferences(ref oAppData, oContext.PreferencesData))
                {
                    return;
                }
                // The second argument is the tag "gui_set_user_settings_restart" when MainFrame
                // reports that a restart is needed, and null otherwise.
                PRI_oSaveSettingsSolo.SetUserSettings(oAppData, MainFrame.IsRestartRequired() ? "gui_set_user_settings_restart" : null);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Static entry point that acts on the form instance held in PRI_oInstance and does nothing
        /// when that is null. A null language rebuilds the whole list, and any other value is
        /// appended as one entry.
        /// </summary>
        public static void OnLanguageAdded(string sLanguage)
        {
            try
            {
                if (PRI_oInstance != null)
                {
                    if (sLanguage == null)
                    {
                        PRI_oInstance.PopulateLanguages();
                    }
                    else
                    {
                        PRI_oInstance.ProcessNewLanguage(sLanguage);
                    }
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        private void ProcessNewLanguage(string sLanguage)
        {
            try
            {
                // Appends the name as given. A WinForms combo box accepts a repeated string as a
                // separate item.
                PRI_oCbLanguages.Items.Add(sLanguage);
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }

        /// <summary>
        /// Disables the button and starts PRI_oTmPing, whose tick turns the button back on, so
        /// pings cannot be fired faster than the timer interval. Only the exact texts "Order",
        /// "RMS" and "Price" send a ping. Any other text still disables the button until the tick.
        /// </summary>
        private void BnPingClick(object sender, EventArgs e)
        {
            try
            {
                PRI_oBnPing.Enabled = false;
                PRI_oTmPing.Enabled = true;
                switch (PRI_oCbConnection.Text)
                {
                    case "Order":
                        Pinger.Ping(ConnectionType.Order);
                        break;

                    case "RMS":
                        Pinger.Ping(ConnectionType.RMS);
                        break;

                    case "Price":
                        Pinger.Ping(ConnectionType.Price);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Turns its own timer off first, so each ping click gives exactly one tick that re-enables
        /// the button.
        /// </summary>
        private void TmPingTick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oTmPing.Enabled = false;
                PRI_oBnPing.Enabled = true;
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblUpdRefreshClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                PopulateAvailableVersions();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblDeleteSavedLoginsClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                // Builds the path by joining two StringTable constants with a backslash.
                string sLoginFile = StringTable.SAVEDUSRPATH + "\\" + StringTable.RECENT_LOGINS;
                // A missing file gets an information message rather than a delete prompt.
                if (!File.Exists(sLoginFile))
                {
                    AppMain.pMessage("No saved logins found", MessageBoxIcon.Information);
                    return;
                }
                DialogResult dr = AppMain.pMessage("Delete saved login data?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                {
                    File.Delete(sLoginFile);
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void BnUpdDeleteClick(object oSender, EventArgs oArgs)
        {
            try
            {
                DeleteVersion();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Removes the selected update version after several checks and a confirmation. It returns
        /// quietly when nothing is selected, when the combo's Tag is not a List&lt;string&gt;, or
        /// when the index is past the list's end. For example, SelectedIndex 2 with a Tag of 2
        /// entries stops at the third check.
        /// </summary>
        private void DeleteVersion()
        {
            try
            {
                if (PRI_oCbUpdAvailable.SelectedIndex == -1)
                {
                    return;
                }

                // Tag holds a list that runs parallel to the combo items: entry i of the list
                // belongs to item i of the combo.
                List<string> oVersions = PRI_oCbUpdAvailable.Tag as List<string>;
                if (oVersions == null)
                {
                    return;
                }

                if (PRI_oCbUpdAvailable.SelectedIndex >= oVersions.Count)
                {
                    return;
                }
                string sError;

                // Passes the version named in the run file as the last argument, so Updater can
                // reject the deletion with a reason. That reason is then shown as a warning.
                if (!Updater.CanBeDeleted(PRI_oCbUpdAvailable.SelectedItem as string, oVersions[PRI_oCbUpdAvailable.SelectedIndex], out sError, Updater.GetVersionToRunFromFile()))
                {
                    AppMain.pMessage(sError, MessageBoxIcon.Warning);
                    return;
                }

                if (AppMain.pMessage("Delete the selected update?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }

                // sError is reused. If the delete fails, Updater's message is shown and the list
                // is left unchanged.
                if (!Updater.DeleteVersion(PRI_oCbUpdAvailable.SelectedItem as string, oVersions[PRI_oCbUpdAvailable.SelectedIndex], out sError, null))
                {
                    AppMain.pMessage(sError, MessageBoxIcon.Warning);
                    return;
                }

                // Reloads the combo and its Tag list so both reflect the removed version.
                PopulateAvailableVersions();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// A new language choice only takes effect through Apply, so committing one enables that
        /// button.
        /// </summary>
        private void CbLanguageCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// The delete button is disabled first, so every early return below leaves it off. It is
        /// turned back on only when Updater says the selected version can be deleted. Here the last
        /// argument of CanBeDeleted is null.
        /// </summary>
        private void CbUpdAvailableCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oBnUpdDelete.Enabled = false;
                if (PRI_oCbUpdAvailable.SelectedIndex == -1)
                {
                    return;
                }

                List<string> oVersions = PRI_oCbUpdAvailable.Tag as List<string>;
                if (oVersions == null)
                {
                    return;
                }

                if (PRI_oCbUpdAvailable.SelectedIndex >= oVersions.Count)
                {
                    return;
                }
                string sError;

                if (Updater.CanBeDeleted(PRI_oCbUpdAvailable.SelectedItem as string, oVersions[PRI_oCbUpdAvailable.SelectedIndex], out sError, null))
                {
                    PRI_oBnUpdDelete.Enabled = true;
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Opens a translations window for the selected language. Setting Owner keeps it above this
        /// form and closes it together with this form.
        /// </summary>
        private void BnKeyRefClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Translations oTranslations = new Translations(PRI_oCbLanguages.SelectedItem as string);
                oTranslations.Owner = this;
                oTranslations.Show();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Mouse click and Enter key both call TryRestart(false), so the two paths behave the same.
        /// </summary>
        private void LblRestartClick(object oSender, EventArgs oArgs)
        {
            try
            {
                MainFrame.TryRestart(false);
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblRestartEnterPress()
        {
            try
            {
                MainFrame.TryRestart(false);
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Forwards to the Enter-key handler so that a click and a key press share one path.
        /// </summary>
        private void LblThSoundClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                LblThSoundEnterPressed();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblThSoundEnterPressed()
        {
            try
            {
                // The tab is switched before the node lookup, so it stays switched even if the
                // lookup fails.
                PRI_oTbPreferences.SelectedTab = PRI_oTbpSounds;
                try
                {
                    // The string indexer of TreeNodeCollection returns null for a missing key. If
                    // "General" is missing, the second lookup throws, and the inner catch swallows
                    // it so the outer log is not reached.
                    PRI_oTvEvents.SelectedNode = PRI_oTvEvents.Nodes["General"].Nodes["Red accounts in RMS alert threshold"];
                }
                catch
                { }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblThColorClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                LblThColorEnterPressed();
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblThColorEnterPressed()
        {
            try
            {
                // The Colors tab is shown first. A failure in SelectColors is swallowed so the tab
                // switch still stands.
                PRI_oTbPreferences.SelectedTab = PRI_oTbpColors;
                try
                {
                    SelectColors("AlertColor");
                }
                catch
                { }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void LblHideColumnsClick(object oSender, EventArgs oArgs)
        {
        }
        private void LblHideColumnsEnterPressed()
        {
        }
    }

    /// <summary>
    /// Object of this class handles connection state changes.
    /// </summary>
    [System.Serializable()]
    public class ConnectionListener : com.prideren.omne.om.OMConnectionListener
    {
        /// <summary>
        /// Connection type codes. They are passed to the constructor and GetConnName and decide
        /// which branch statusChange takes.
        /// </summary>
        public const int BRD = 0;
        public const int INT = 1;
        public const int RMS = 2;
        public const int ADMIN = 3;
        public const int HIS = 4;
        public const int ECO = 5;
        public const int IND = 6;
        public const int REP = 7;

        /// <summary>
        /// Event type codes compared against the value of getType() on each connection event.
        /// </summary>
        private const int CONNECTION_OPENED = 2;
        private const int CONNECTION_CLOSED = 3;
        private const int CONNECTION_BROKEN = 4;

        /// <summary>
        /// Set once in the constructor. Only INT and BRD get extra handling in statusChange.
        /// </summary>
        private int PRI_iConType;

        /// <summary>
        /// Get quick name for this connection
        /// </summary>
        /// <param name="iType">Type of connection</param>
        /// <returns>Connection name</returns>
        public static string GetConnName(int iType)
        {
            // Maps a type code to a short label, and any unknown code to "none". For example,
            // GetConnName(2) returns "RMS". BRD maps to "Price" and INT to "Order", the same texts
            // the Preferences ping combo uses.
            switch (iType)
            {
                case BRD:
                    return "Price";

                case INT:
                    return "Order";

                case RMS:
                    return "RMS";

                case ADMIN:
                    return "Admin";

                case HIS:
                    return "History";

                case ECO:
                    return "ECO";

                case IND:
                    return "Indicator";

                case REP:
                    return "Repository";

                default:
                    return "none";
            }
        }

        /// <summary>
        /// Create listener for a connection
        /// </summary>
        /// <param name="iConnectionType">Type of connection</param>
        public ConnectionListener(int iConnectionType)
        {
            PRI_iConType = iConnectionType;
        }

        /// <summary>
        /// Called from statusChange only when logging is enabled. Its empty catch keeps a logging
        /// failure from stopping the status handling that follows.
        /// </summary>
        private void ReportStatusChange(com.prideren.omne.om.OMConnectionEvent oEvent, int iType)
        {
            try
            {
                object oSource = oEvent.getSource();

                switch (iType)
                {
                    case CONNECTION_OPENED:
                        OmneConnDetails.Log("Connection OPENED on " + oSource);
                        break;

                    case CONNECTION_BROKEN:
                        OmneConnDetails.Log("Connection BROKEN on " + oSource);
                        break;

                    case CONNECTION_CLOSED:
                        OmneConnDetails.Log("connection CLOSED on " + oSource);
                        break;

                    default:
                        OmneConnDetails.Log("Unknown Event " + iType + " " + oSource);
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// React to status change
        /// </summary>
        /// <param name="oEvent">Event object</param>
        public void statusChange(com.prideren.omne.om.OMConnectionEvent oEvent)
        {
            try
            {
                // Every event first turns off certificate logging for this listener's type.
                // Channel info is logged for all events except an open.
                int iType = oEvent.getType();
                AppMain.PUB_oOmneConn.TurnOffCertLog(PRI_iConType);
                if (iType != CONNECTION_OPENED)
                {
                    AppMain.PUB_oOmneConn.LogChannelInfo();
                }
                if (AppMain.PUB_bEnableLogging)
                {
                    ReportStatusChange(oEvent, iType);
                }
                // Only the Order (INT) and Price (BRD) listeners react beyond a status change.
                // Every other type just forwards the event to ChangeStatus.
                if (PRI_iConType == INT || PRI_iConType == BRD)
                {
                    switch (iType)
                    {
                        case CONNECTION_BROKEN:
                        case CONNECTION_CLOSED:
                            // On a close or break, Price sends the text "Broken" and clears the
                            // market queue only on a break. Order sends null text and then runs
                            // the login-side handling in ConnBroken.
                            if (PRI_iConType == BRD)
                            {
                                AppMain.PUB_oOmneConn.ChangeStatus(iType, PRI_iConType, "Broken");
                                if (iType == CONNECTION_BROKEN)
                                {
                                    OmneConnDetails.ClearMktQueue();
                                }
                            }
                            else
                            {
                                AppMain.PUB_oOmneConn.ChangeStatus(iType, PRI_iConType, null);
                                ConnBroken();
                            }
                            break;

                        // An open always updates the status, but only the Price listener goes on
                        // to ConnOpen.
                        case CONNECTION_OPENED:
                            AppMain.PUB_oOmneConn.ChangeStatus(iType, PRI_iConType, null);
                            if (PRI_iConType == BRD)
                            {
                                ConnOpen();
                            }
                            break;

                        default:
                            AppMain.PUB_oOmneConn.ChangeStatus(iType, PRI_iConType, null);
                            break;
                    }
                }
                else
                {
                    AppMain.PUB_oOmneConn.ChangeStatus(iType, PRI_iConType, null);
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        private void ConnOpenAll()
        {
        }
        /// <summary>
        /// On an open, a pending logout flag is used up (reset to false) and the status is left
        /// alone. Otherwise any pending login-button flag is cleared and the main frame shows
        /// "Connected.".
        /// </summary>
        private void ConnOpen()
        {
            try
            {
                if (AppMain.PUB_bLogout)
                {
                    AppMain.PUB_bLogout = false;
                    return;
                }
                if (!AppMain.PUB_bLogout)
                {
                    if (AppMain.PUB_bLoginButtonPressed)
                    {
                        AppMain.PUB_bLoginButtonPressed = false;
                    }
                    AppMain.PUB_oMainFrame.UpdateStatusLogin("Connected.", "", false, true);
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
        /// <summary>
        /// Decides what a lost Order connection means from the shared AppMain flags. Not logged in
        /// with the login button pressed: a login attempt is under way, so nothing is done. Logout
        /// without force: shows "Reconnecting...". Logged in with neither flag set: starts
        /// disconnection handling. A forced logout matches none of these and does nothing.
        /// </summary>
        private void ConnBroken()
        {
            try
            {
                if (!AppMain.PUB_bLoggedIn && AppMain.PUB_bLoginButtonPressed)
                {
                    return;
                }
                if (!AppMain.PUB_bForceLogout && AppMain.PUB_bLogout)
                {
                    AppMain.PUB_oMainFrame.UpdateStatusLogin("Reconnecting...", "", false, true);
                }
                else
                {
                    if (!AppMain.PUB_bForceLogout && !AppMain.PUB_bLogout && AppMain.PUB_bLoggedIn)
                    {
                        // BeginInvoke queues the call on the main frame's UI thread and returns at
                        // once, so the connection event thread is not blocked.
                        AppMain.PUB_oMainFrame.BeginInvoke(new MethodInvoker(AppMain.PUB_oMainFrame.OnDisconnectionWithWait));
                    }
                }
            }
            catch (Exception oError)
            {
                AppMain.PUB_oCommonFuns.addToLog(oError);
            }
        }
    }

    /// <summary>
    /// Object of this class handles heartbeat on all channels.
    /// </summary>
    [System.Serializable()]
    public class HeartBeatHandler : com.prideren.omne.omnechannel.HeartbeatListener
    {
        /// <summary>
        /// Heartbeat interval constants for each channel type. REP is the shortest at 1000, INT and
        /// BRD are 50000, and the rest are 120000.
        /// </summary>
        public const int HBEAT_INTERVAL_INT = 50000;
        public const int HBEAT_INTERVAL_BRD = 50000;
        public const int HBEAT_INTERVAL_RMS = 120000;
        public const int HBEAT_INTERVAL_ADMIN = 120000;
        public const int HBEAT_INTERVAL_HIS = 120000;
        public const int HBEAT_INTERVAL_EVT = 120000;
        public const int HBEAT_INTERVAL_REP = 1000;
        public const int HBEAT_INTERVAL_IND = 120000;

        /// <summary>
        /// Logs a channel that has been quiet for more than a minute.
        /// </summary>
        /// <param name="lLastMsgRcvd">Number of ms since the last message</param>
        /// <param name="oChannel">Quiet channel</param>
        /// <param name="oContext">Context of listening</param>
        public void quietChannel(long lLastMsgRcvd, com.prideren.omne.omnechannel.OmneChannel oChannel, object oContext)
        {
            try
            {
                // Converts milliseconds to seconds. For example, 75000 gives 75.0, which is
                // logged, while 60000 gives 60.0, which is not above 60 and is skipped.
                double dSecsSinceLastMsg = lLastMsgRcvd / 1000.0;
                if (dSecsSinceLastMsg > 60.0)
                {
                    // The method group is cast to Action<string> because BeginInvoke takes a plain
                    // Delegate. The message is logged asynchronously through PUB_oOmneConn, and
                    // any exception is swallowed by the empty catch.
                    AppMain.PUB_oOmneConn.BeginInvoke((System.Action<string>)OmneConnDetails.LogIfEnabled, oChannel + " is quiet for " + dSecsSinceLastMsg + " seconds.");
                }
            }
            catch
            { }
        }
    }
}
