/*
 * Handles the replies to the main window's settings, sharing and threshold requests, and uses them
 * to drive logout, exit and restart. Each request carries a context string such as
 * "gui_set_user_settings_exit". notify classifies each reply with doInitialCheck and then switches
 * on that string, so one call picks both the status text and the follow-up action. Follow-ups that
 * touch forms are queued onto the window's thread with BeginInvoke, and the restart helpers
 * re-post themselves the same way when called from another thread. The saved-settings buffer and
 * version in PRI_oBuffer and PRI_sSavedVersion are written both by the public setters and by
 * replies to the get-settings requests, while the remaining members handle Window, About, logout
 * and exception-watch menu items and look up the position and fill stores.
 */
using com.prideren.omne.ose;
using com.prideren.omne.om;
using System;
using System.Windows.Forms;
using Xceed.Grid;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using System.IO.Compression;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace com.welteno.gallero
{
    public partial class MainFrame : KeyForm, RqCb
    {
        /// <summary>
        /// Sends the threshold request only when the session is not marked shared. Its reply comes
        /// back to notify under "gui_set_thresholds", which has no action in any branch. Exceptions
        /// from the connection call are logged and not rethrown.
        /// </summary>
        public void SetThresholds()
        {
            try
            {
                if (!ConfiguationSettings.IS_RMS_SHARED)
                    AppMain.PUB_oOmneConn.SetThresholds(this, "gui_set_thresholds");
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Stores the saved-settings buffer, treating an array shorter than two bytes as no buffer.
        /// For example, a one-byte array becomes null while a two-byte array is kept. notify
        /// applies the same rule to buffers read from a settings reply.
        /// </summary>
        public void SetSvBuffer(byte[] oBuffer)
        {
            try
            {
                PRI_oBuffer = oBuffer;
                if (PRI_oBuffer != null && PRI_oBuffer.Length < 2)
                    PRI_oBuffer = null;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Stores the saved version as given; a null argument overwrites any version read earlier
        /// from a settings reply.
        /// </summary>
        public void SetSvVersion(string sVersion)
        {
            try
            {
                PRI_sSavedVersion = sVersion;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Callback for finished requests. Only the ToString value of oContext is used, so a null
        /// context throws and is logged. Any context not named in the chosen branch's switch is
        /// ignored.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sError;

                // The return value splits replies three ways: 0 and -1 each remove the request and
                // run their own actions, and every other value leaves the request registered and
                // reads data out of oMnm.
                int iRetVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sError);
                string sRequest = oOMReq.OMgetRequest();

                if (iRetVal == 0)
                {
                    // In this branch every settings-save context reports "Settings not saved." but
                    // still goes on with its logout, exit or restart step.
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    switch (oContext.ToString())
                    {
                        case "gui_am_i_shared":
                            {
                                // The session is marked shared before TrySetThresholds2 runs,
                                // whereas the -1 branch calls TrySetThresholds2 without touching
                                // the flag.
                                ConfiguationSettings.IS_RMS_SHARED = true;
                                TrySetThresholds2();
                                break;
                            }
                        case "gui_get_user_settings_login":
                            {
                                // The login completion is queued on the form's thread and the
                                // method returns at once, since nothing follows the switch.
                                this.BeginInvoke(new MethodInvoker(CompleteUserSettings));
                                return;
                            }
                        case "gui_set_user_settings":
                            {
                                UpdateStatusLogin("Settings not saved.", "", false, false);
                                break;
                            }
                        case "gui_set_user_settings_logout":
                            {
                                UpdateStatusLogin("Settings not saved.", "", false, false);
                                this.BeginInvoke(new MethodInvoker(CompleteSetUserSettings));
                                break;
                            }
                        case "gui_set_user_settings_exit":
                            {
                                UpdateStatusLogin("Settings not saved.", "", false, false);
                                // bWait is false, so ApplicationExitNoOSE ends the process even
                                // while an error message is alive.
                                this.BeginInvoke(new FunctionWrapBoolArg(ApplicationExitNoOSE), new object[] { false });
                                break;
                            }
                        case "gui_set_user_settings_restart":
                            {
                                UpdateStatusLogin("Settings not saved.", "", false, false);
                                // The restart version comes from field 32760 of the reply when it
                                // is present; see RestartAsyncCover.
                                RestartAsyncCover(oMnm);
                                break;
                            }
                        case "gui_set_user_settings_restart_admin":
                            {
                                UpdateStatusLogin("Settings not saved.", "", false, false);
                                // The two true values reach Restart2 as bAdmin and bSyncOnce.
                                RestartAsyncCover(oMnm, true, true);
                                break;
                            }
                        case "gui_set_thresholds":
                            break;

                        case "gui_get_thresholds":
                            break;
                    }
                }
                else if (iRetVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);

                    switch (oContext.ToString())
                    {
                        case "gui_set_thresholds":
                        case "gui_get_thresholds":
                            break;
                        case "gui_am_i_shared":
                            {
                                TrySetThresholds2();
                                break;
                            }
                        case "gui_get_user_settings_login":
                            {
                                // Login goes through the interim completion here instead of
                                // CompleteUserSettings as in the 0 branch.
                                this.BeginInvoke(new MethodInvoker(CompleteUserSettingsInterim));
                                break;
                            }
                        case "gui_get_user_settings":
                            {
                                // Action<bool> lets BeginInvoke pass true as the single argument
                                // to RetrieveFromNetworkInterim on the form's thread.
                                this.BeginInvoke(new Action<bool>(RetrieveFromNetworkInterim), new object[] { true });
                                break;
                            }
                        case "gui_set_user_settings":
                            {
                                UpdateStatusLogin("Settings saved.", "", false, false);
                                break;
                            }
                        case "gui_set_user_settings_logout":
                            {
                                UpdateStatusLogin("Settings saved.", "", false, false);

                                this.BeginInvoke(new MethodInvoker(CompleteSetUserSettings));
                                break;
                            }
                        case "gui_set_user_settings_exit":
                            {
                                // Unlike the 0 branch, exit goes through ApplicationExit, which
                                // resets the environment and closes windows before ending the
                                // process.
                                this.BeginInvoke(new MethodInvoker(ApplicationExit));
                                break;
                            }
                        case "gui_set_user_settings_restart":
                            {
                                // Restarts through the full shutdown sequence of
                                // ApplicationExitAndRestartAsync, while the 0 branch restarts
                                // through RestartAsyncCover without it.
                                ApplicationExitAndRestartCover(oMnm);
                                break;
                            }
                        case "gui_set_user_settings_restart_admin":
                            {
                                ApplicationExitAndRestartCover(oMnm, true, true);
                                break;
                            }
                    }
                }
                else
                {
                    // For any other return value the request stays registered and data is copied
                    // from the reply; none of these cases queue a follow-up.
                    switch (oContext.ToString())
                    {
                        case "gui_am_i_shared":
                            {
                                if (oMnm.OMgetFieldCount(53005) > 0)
                                {
                                    // Marks the session shared only when the first value of field
                                    // 53005 equals "yes" ignoring case, such as "YES". Any other
                                    // value, or a missing field, leaves the flag as it was, since
                                    // this code never clears it.
                                    if (string.Compare(oMnm.OMgetDataString(53005, 0), "yes", true) == 0)
                                        ConfiguationSettings.IS_RMS_SHARED = true;

                                }
                                break;
                            }
                        case "gui_get_user_settings":
                        case "gui_get_user_settings_login":
                            {
                                if (oMnm.OMgetFieldCount(54346) > 0)
                                {
                                    // Both get-settings contexts fill the buffer from field 54346,
                                    // and a buffer under two bytes is stored as null, matching
                                    // SetSvBuffer.
                                    PRI_oBuffer = oMnm.OMgetDataItem(54346, 0).OMgetData();
                                    if (PRI_oBuffer != null && PRI_oBuffer.Length < 2)
                                        PRI_oBuffer = null;
                                }

                                if (oMnm.OMgetFieldCount(31804) > 0)
                                {
                                    // Left unchanged when field 31804 is absent, so an earlier
                                    // version survives a reply without it.
                                    PRI_sSavedVersion = oMnm.OMgetDataString(31804, 0);
                                }

                                break;
                            }
                        case "gui_set_user_settings":
                            {
                                UpdateStatusLogin("Settings saved.", "", false, false);
                                break;
                            }
                        case "gui_set_user_settings_logout":
                            {
                                UpdateStatusLogin("Settings saved.", "", false, false);
                                break;
                            }
                        case "gui_set_thresholds":
                            break;

                        case "gui_get_thresholds":
                            break;

                        case "Logout":
                            break;
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Takes the version from the first value of field 32760, or null when oMnm is null or
        /// lacks that field, and passes the flags unchanged to RestartAsync.
        /// </summary>
        void RestartAsyncCover(OMNM oMnm, bool bAdmin = false, bool bSyncOnce = false)
        {
            try
            {
                if (oMnm != null && oMnm.OMgetFieldCount(32760) > 0)
                    RestartAsync(oMnm.OMgetDataString(32760, 0), bAdmin, bSyncOnce);
                else
                    RestartAsync(null, bAdmin, bSyncOnce);

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Restart2 runs on the form's thread. From another thread the method posts itself back
        /// with the same three arguments and returns without waiting; on the form's thread it calls
        /// Restart2 with true and false as its first two arguments.
        /// </summary>
        void RestartAsync(string sVersion = null, bool bAdmin = false, bool bSyncOnce = false)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<string, bool, bool>(RestartAsync), new object[] { sVersion, bAdmin, bSyncOnce });
                    return;
                }

                Restart2(true, false, sVersion, bAdmin, bSyncOnce);

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Ends the process. With bWait true and an error message still alive it only sets
        /// PUB_bExitAppNoLoop and returns, so the process keeps running. With bWait false it always
        /// goes on to terminate.
        /// </summary>
        public static void ApplicationExitNoOSE(bool bWait)
        {
            try
            {
                if (bWait && ErrorMessage.IsAlive)
                {
                    AppMain.PUB_bExitAppNoLoop = true;
                    return;
                }

                try
                {
                    // Trace-file errors are swallowed by their own catch, so clients are still
                    // told to close and the process is still killed.
                    OmneConnDetails.LogIfEnabled("Finis!");
                    try
                    {

                        if (ConfiguationSettings.IS_AUTO_LOG_SET)
                            OMMisc.OMunsetTraceFile();
                    }
                    catch { }
                    CompareMD.SendCloseAllToClients();
                    // If anything in this block throws, Environment.Exit with the current exit
                    // code ends the process instead.
                    Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    System.Environment.Exit(System.Environment.ExitCode);
                }

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }//end of ApplicationExitNoOSE()

        /// <summary>
        /// Exit path with status "Settings saved.". It resets the connection environment, tells
        /// clients to close, closes all windows, pumps pending messages, and then calls
        /// ApplicationExitNoOSE(false) so an open error message cannot hold up the exit.
        /// </summary>
        public void ApplicationExit()
        {
            try
            {
                UpdateStatusLogin("Settings saved.", "", false, false);

                AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
                SendCloseAll();

                CloseAllWindows();

                OmneConnDetails.LogIfEnabled("Do a final refresh...");
                //to make sure the query gets a chance to return
                System.Windows.Forms.Application.DoEvents();

                ApplicationExitNoOSE(false);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Same version lookup as RestartAsyncCover, but it leads into the shutdown-then-restart
        /// path.
        /// </summary>
        public void ApplicationExitAndRestartCover(OMNM oMnm, bool bAdmin = false, bool bSyncOnce = false)
        {
            try
            {
                if (oMnm != null && oMnm.OMgetFieldCount(32760) > 0)
                    ApplicationExitAndRestartAsync(oMnm.OMgetDataString(32760, 0), bAdmin, bSyncOnce);
                else
                    ApplicationExitAndRestartAsync(null, bAdmin, bSyncOnce);

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Re-posts itself to the form's thread like RestartAsync. It then runs the same shutdown
        /// steps as ApplicationExit in the same order, but ends in Restart2 instead of killing the
        /// process.
        /// </summary>
        public void ApplicationExitAndRestartAsync(string sVersion = null, bool bAdmin = false, bool bSyncOnce = false)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<string, bool, bool>(ApplicationExitAndRestartAsync), new object[] { sVersion, bAdmin, bSyncOnce });
                    return;
                }

                UpdateStatusLogin("Settings saved.", "", false, false);
                AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
                SendCloseAll();
                CloseAllWindows();
                OmneConnDetails.LogIfEnabled("Do a final refresh...");
                //to make sure the query gets a chance to return
                System.Windows.Forms.Application.DoEvents();

                Restart2(true, false, sVersion, bAdmin, bSyncOnce);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void MnuLogoutClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // OK saves the windows and logs out. Ignore logs out at once through
                // CompleteSetUserSettings without saving. Any other result keeps the session as it
                // is.
                DialogResult oDlgResp = new CheckedDialog().Show("Do you want to logout?", "Save current settings", false);

                if (oDlgResp == DialogResult.OK)
                {
                    // Pending requests are dropped before either logout path starts.
                    AppMain.PUB_oOmneConn.RemoveAllRequests();

                    // The logout item stays disabled while SaveWindows runs, so a second logout
                    // cannot be started from the menu.
                    PRI_oMnuLogout.Enabled = false;
                    SaveWindows(SaveOptions.SaveAndLogout); ;
                }
                else if (oDlgResp == DialogResult.Ignore)
                {
                    AppMain.PUB_oOmneConn.RemoveAllRequests();
                    CompleteSetUserSettings();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the field at iLocation from the position record for sKey. The result is null
        /// when sKey is null or not in the store, and string.Empty after a logged exception, so
        /// callers can get two kinds of empty result.
        /// </summary>
        public static string getPositionField(string sKey, int iLocation)
        {
            try
            {
                string sRetVal = null;
                PositionRecord oPositionRecord;
                if (sKey != null && AppMain.PUB_oPositionStore.Contains(sKey, out oPositionRecord))
                {
                    sRetVal = oPositionRecord.Get(iLocation);
                }
                return sRetVal;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup against the fill store, with the same null and string.Empty results.
        /// </summary>
        public static string getFillField(string sKey, int iLocation)
        {
            try
            {
                string sRetVal = null;
                FillRecord oFillRecord;
                if (sKey != null && AppMain.PUB_oFillStore.Contains(sKey, out oFillRecord))
                {
                    sRetVal = oFillRecord.Get(iLocation);
                }
                return sRetVal;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs each time the Window menu opens, updating item visibility and enabled state from a
        /// count of open tool windows and from the MDI children.
        /// </summary>
        void MnuWindowPopup(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisWeltenoConsole();

                // AppMain.Windows does not include the main window; the checks below add the other
                // windows on top.
                int iWindowCount = AppMain.Windows.Count;//not counting main

                if (AppMain.PUB_oCommissions != null && AppMain.PUB_oCommissions.Visible)
                    iWindowCount++;

                // Login and PlaceOrder count only while visible. Any other owned form counts
                // whenever its type is public, visible or not, and forms of non-public types are
                // never counted.
                foreach (Form oForm in OwnedForms)
                {
                    if (oForm is Login)
                    {
                        if (oForm.Visible)
                            iWindowCount++;
                    }
                    else if (oForm is PlaceOrder)
                    {
                        if (oForm.Visible)
                            iWindowCount++;
                    }
                    else if (oForm.GetType().IsPublic)
                    {
                        iWindowCount++;
                    }
                }

                if (LogRR.PUB_bIsOn)
                    iWindowCount++;

                if (ChannelInfo.PUB_bIsOn)
                    iWindowCount++;

                if (Profile.IsOn())
                    iWindowCount++;

                if (Entitlements.IsOn())
                    iWindowCount++;

                if (Widgets.IsOn())
                    iWindowCount++;


                // Not visible by default - show in case of Shift + Ctrl

                if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
                {
                    // Shown only when exactly Shift and Ctrl are held as the menu opens; adding
                    // Alt fails the equality and hides the item.
                    PRI_oMnuCompareMD.Visible = true;
                }
                else
                {
                    PRI_oMnuCompareMD.Visible = false;
                }

                // The arrange, minimize, maximize and restore items depend only on whether any MDI
                // child exists.
                if (MdiChildren.Length < 1)
                {
                    PRI_oMniMinimizeAll.Enabled = false;
                    PRI_oMniMaximizeAll.Enabled = false;
                    PRI_oMniRestoreAll.Enabled = false;
                    PRI_oMnuCascade.Enabled = false;
                    PRI_oMnuTileHorizontal.Enabled = false;
                    PRI_oMnuTileVertical.Enabled = false;
                }
                else
                {
                    PRI_oMniMinimizeAll.Enabled = true;
                    PRI_oMniMaximizeAll.Enabled = true;
                    PRI_oMniRestoreAll.Enabled = true;
                    PRI_oMnuCascade.Enabled = true;
                    PRI_oMnuTileHorizontal.Enabled = true;
                    PRI_oMnuTileVertical.Enabled = true;
                }

                // Restore-all and close-all depend on the wider count. For example, with
                // AppMain.Windows empty, no MDI children and only a visible Login, the count is 1,
                // so these two items stay enabled while the arrange items are disabled.
                if (iWindowCount < 1)
                {
                    PRI_oMnuRestoreAllWindows.Enabled = false;
                    PRI_oMnuCloseAll.Enabled = false;
                }
                else
                {
                    PRI_oMnuRestoreAllWindows.Enabled = true;
                    PRI_oMnuCloseAll.Enabled = true;
                }

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the converted value of field 50100 when any of five field pairs is present,
        /// checked in order. Every pair leads to the same field, so the pairs only decide whether a
        /// value is returned, and bReceiptTime only enables the first pair. With no matching pair,
        /// or a null oMnm whose access throws, the result is string.Empty.
        /// </summary>
        public static string GetExchangeTimestamp(OMNM oMnm, bool bReceiptTime)
        {
            try
            {
                if (bReceiptTime && oMnm.OMgetFieldCount(12031) > 0 && oMnm.OMgetFieldCount(12010) > 0)
                    return AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                if (oMnm.OMgetFieldCount(10327) > 0 && oMnm.OMgetFieldCount(10326) > 0)
                    return AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                if (oMnm.OMgetFieldCount(49269) > 0 && oMnm.OMgetFieldCount(49268) > 0)
                    return AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                if (oMnm.OMgetFieldCount(10320) > 0 && oMnm.OMgetFieldCount(10319) > 0)
                    return AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));
                if (oMnm.OMgetFieldCount(10310) > 0 && oMnm.OMgetFieldCount(10309) > 0)
                    return AppMain.GetDateTimeFromBOE(oMnm.OMgetDataString(50100, 0));

                return string.Empty;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
                return string.Empty;
            }
        }

        void MniExceptionWatchClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Keeps one ExceptionWatch window. A new one is created only when none exists or
                // the old one is disposed or being disposed.
                if (AppMain.PUB_oExceptionWatch == null || AppMain.PUB_oExceptionWatch.IsDisposed || AppMain.PUB_oExceptionWatch.Disposing)
                    AppMain.PUB_oExceptionWatch = new ExceptionWatch();

                AppMain.PUB_oExceptionWatch.Show();
                AppMain.PUB_oExceptionWatch.Select();
                AppMain.PUB_oExceptionWatch.Focus();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Has an empty body, so calls have no effect.
        /// </summary>
        public static void LoginMenu(bool bEnabled)
        {
        }

        void MnuAboutClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Exactly Ctrl shows the scrolling splash; any other key state, including Ctrl
                // with Shift, shows About.
                if (Control.ModifierKeys == Keys.Control)
                {
                    SplashScroll oSplash = new SplashScroll();
                    oSplash.SetData();
                    oSplash.ShowForm();
                }
                else
                {
                    About oAbout = new About();
                    oAbout.ShowForm();
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void MniMaximizeAllClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Children already maximized are left alone.
                foreach (Form oChildForm in MdiChildren)
                {
                    if (oChildForm.WindowState != FormWindowState.Maximized)
                        oChildForm.WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void MniMinimizeAllClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                foreach (Form oChildForm in MdiChildren)
                {
                    // A child not yet minimized is first maximized and then minimized, so it
                    // passes through the maximized state; minimized children are skipped.
                    if (oChildForm.WindowState != FormWindowState.Minimized)
                    {
                        oChildForm.WindowState = FormWindowState.Maximized;
                        oChildForm.WindowState = FormWindowState.Minimized;
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void MniRestoreAllClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                foreach (Form oChildForm in MdiChildren)
                {
                    // Same two-step pattern ending in Normal, and ResizeChildren runs once after
                    // every child has been restored.
                    if (oChildForm.WindowState != FormWindowState.Normal)
                    {
                        oChildForm.WindowState = FormWindowState.Maximized;
                        oChildForm.WindowState = FormWindowState.Normal;
                    }
                }
                ResizeChildren();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Empty handler, so resizing the main frame runs no code here.
        /// </summary>
        void MainFrameResize(object oSender, EventArgs oArgs)
        {
        }
    }
}
