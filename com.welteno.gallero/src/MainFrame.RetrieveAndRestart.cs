/*
 * Restores saved settings and single windows from binary files, responds to files dropped on the
 * main frame, and handles restarts, several menu commands and status-bar updates. Each loader
 * opens its file, deserializes it with a BinaryFormatter set up by AddSurrogate and a
 * SettingsBinder, and passes the resulting SvAppData or SvWindowData to ApplySettings,
 * ApplyDefaultSettings or a window constructor found by reflection. ApplyDefaultSettings keeps the
 * default data in PRI_oSvDefAppData, and ApplyDefaultSettings2 later reads it back, so the first
 * must run before the second. Restart either hands off to SaveWindows or closes everything and
 * calls Restart2, which launches a new process through Updater and then exits this one. Most
 * methods catch exceptions themselves and log them instead of rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;

namespace com.welteno.gallero
{

    public partial class MainFrame : KeyForm, com.prideren.omne.ose.RqCb
    {
        #region Restoring in MainFrame by Retrieve

        #region Get Settings from File
        /// <summary>
        /// Loads a complete settings file given by path, as DoDragFileInto does for .rmc files, and
        /// applies it to the running application. The optional oAction, such as CloseAllWindows, is
        /// passed to ApplySettings along with HideLaunchBar. After that, ReopenWindows works on
        /// PRI_oSvAppData by reference and the frame is activated. Any failure is logged and leaves
        /// the method early, so a broken file never reaches ApplySettings.
        /// </summary>
        private void RetrieveFromFile(string sFile, Action oAction = null)
        {
            try
            {
                FileStream oFile;
                try
                {
                    // Opened read-only. If the open fails, the error is logged, PRI_oBuffer is
                    // cleared and nothing is applied.
                    oFile = new FileStream(sFile, FileMode.Open, FileAccess.Read);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    PRI_oBuffer = null;
                    return;
                }
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                // Every loader in this file sets up the formatter the same way, attaching the
                // surrogate and the SettingsBinder before Deserialize. Keeping these steps
                // identical means all loaders resolve stored types alike.
                AddSurrogate(oBinaryFormatter);
                oBinaryFormatter.Binder = new SettingsBinder();
                SvAppData oSv;
                try
                {
                    // The "as" cast gives null instead of throwing when the stream holds some
                    // other object, for example an SvWindowData saved under a .rmc name. The null
                    // check below handles that case.
                    oSv = oBinaryFormatter.Deserialize(oFile) as SvAppData;
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    // On a failed read the stream is closed before returning, because no using
                    // block covers it.
                    oFile.Close();
                    return;
                }
                oFile.Close();
                if (oSv == null)
                {
                    // A null result means the file deserialized to something other than SvAppData.
                    // The user is told, and the current settings stay untouched.
                    AppMain.pMessage("Invalid file");
                    return;
                }
                // Settings are applied first so that ReopenWindows, which runs next, works with
                // the newly applied data.
                ApplySettings(oSv, oAction, new Action(HideLaunchBar), false, true);
                ReopenWindows(ref PRI_oSvAppData, true);
                // Brings the main frame back to the front after the reopened windows have been
                // shown.
                Activate();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        /// <summary>
        /// Returns true only when the fixed settings file under UPDATEPATH\Settings exists,
        /// deserializes to an SvAppData and ApplySettings reports success. Every other outcome
        /// returns false. Errors go to addToLogSilent, so a caller can quietly fall back to other
        /// settings.
        /// </summary>
        private bool RetrieveFromVersionFile()
        {
            try
            {
                string sFile = StringTable.UPDATEPATH + @"\Settings\17.109.0.0.rmc";
                // A missing file is an ordinary case. It returns false without logging.
                if (!File.Exists(sFile))
                    return false;
                FileStream oFile;
                try
                {
                    oFile = new FileStream(sFile, FileMode.Open, FileAccess.Read);
                }
                catch (Exception oException)
                {
                    // Logged silently, unlike RetrieveFromFile, so no message appears while this
                    // optional file is being probed.
                    AppMain.PUB_oCommonFuns.addToLogSilent(oException, true);
                    return false;
                }
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                AddSurrogate(oBinaryFormatter);
                oBinaryFormatter.Binder = new SettingsBinder();
                SvAppData oSv;
                try
                {
                    oSv = oBinaryFormatter.Deserialize(oFile) as SvAppData;
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLogSilent(oException, true);
                    oFile.Close();
                    return false;
                }
                oFile.Close();
                // Unlike RetrieveFromFile, a wrong object type shows no message here. It only
                // makes the method return false.
                if (oSv == null)                
                    return false;
                // No pre-action or post-action is passed, and the fourth argument is true. The
                // method's result is whatever ApplySettings returns.
                return ApplySettings(oSv,
                                     null,
                                     null,
                                     true);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(Ex, true);
                return false;
            }
        }

        /// <summary>
        /// Reads default_templates.rmc from the application folder and stores its contents as the
        /// default settings through ApplyDefaultSettings. A missing file is skipped without
        /// logging, while open and read failures are logged. Nothing is applied to the live options
        /// here.
        /// </summary>
        private void RetrieveFromDefaultFile()
        {
            try
            {
                string sFile = Application.StartupPath + @"\default_templates.rmc";
                if (!File.Exists(sFile))
                    return;
                FileStream oFile;
                try
                {
                    oFile = new FileStream(sFile, FileMode.Open, FileAccess.Read);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    return;
                }
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                AddSurrogate(oBinaryFormatter);
                oBinaryFormatter.Binder = new SettingsBinder();
                SvAppData oSv;
                try
                {
                    oSv = oBinaryFormatter.Deserialize(oFile) as SvAppData;
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    oFile.Close();
                    return;
                }
                oFile.Close();
                // Only a real SvAppData is applied. A null result keeps whatever defaults were
                // loaded before.
                if (oSv != null)                
                    ApplyDefaultSettings(oSv);                
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Keeps the given data as the default settings and copies parts of it into AppMain's
        /// default holders: window models into PUB_oSavedDefWindowModels and preferences into
        /// PUB_oDefGlobalOptions. Custom colors and launch-bar visibility are applied directly.
        /// Window models and preferences each have their own try, so a bad cast in one section does
        /// not stop the other.
        /// </summary>
        private void ApplyDefaultSettings(SvAppData oSvAppData)
        {
            try
            {
                // Stored first, and stored even if a later section fails, so ApplyDefaultSettings2
                // can read it afterwards.
                PRI_oSvDefAppData = oSvAppData;

                #region Setting Window Models
                try
                {
                    // A null entry is skipped and leaves the earlier value in place. An entry that
                    // is not an ArrayList throws InvalidCastException, which only this section's
                    // catch handles.
                    if (PRI_oSvDefAppData[SvAppDataPos.WindowModels] != null)
                        AppMain.PUB_oSavedDefWindowModels = (ArrayList)PRI_oSvDefAppData[SvAppDataPos.WindowModels];
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
                #endregion Setting Window Models
                #region Setting Global Options

                try
                {
                    // Preferences go into the default options object, PUB_oDefGlobalOptions. The
                    // live PUB_oGlobalOptions is changed only by ApplyDefaultSettings2.
                    if (PRI_oSvDefAppData[SvAppDataPos.Preferences] != null)
                        AppMain.PUB_oDefGlobalOptions.InstillProps((ArrayList)PRI_oSvDefAppData[SvAppDataPos.Preferences]);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
                #endregion Setting Global Options
                #region Apply Other Properties
                // This section has no try of its own, so an exception here skips the launch-bar
                // step and is logged by the outer catch. The "as int[]" gives null for other
                // types, and ApplyCustomColors ignores null.
                if (PRI_oSvDefAppData[SvAppDataPos.CustomColors] != null)
                    ApplyCustomColors(PRI_oSvDefAppData[SvAppDataPos.CustomColors] as int[]);
                if (PRI_oSvDefAppData[SvAppDataPos.LaunchBarVisible] != null)
                    PRI_bLaunchBarVisible = (Boolean)PRI_oSvDefAppData[SvAppDataPos.LaunchBarVisible];
                #endregion Apply Other Properties                   
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Replaces the color palette's custom colors. A null array leaves the existing colors
        /// unchanged.
        /// </summary>
        private void ApplyCustomColors(int[] oColors)
        {
            try
            {
                if (oColors != null)
                    AppMain.PUB_oColor.CustomColors = oColors;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Returns the palette's current custom colors, or null if reading them throws.
        /// </summary>
        private int[] GetCustomColors()
        {
            try
            {
                return AppMain.PUB_oColor.CustomColors;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return null;
            }
        }

        /// <summary>
        /// Applies the stored defaults in PRI_oSvDefAppData to the live options, then restores the
        /// saved size and location. If ApplyDefaultSettings has not run, PRI_oSvDefAppData is null:
        /// the first indexer throws, the inner catch logs it, and the null check before
        /// ApplySizeAndLoc skips the size step. So calling this without defaults logs one error and
        /// changes nothing.
        /// </summary>
        private void ApplyDefaultSettings2()
        {
            try
            {
                try
                {
                    if (PRI_oSvDefAppData[SvAppDataPos.Preferences] != null)
                    {
                        // Preferences are applied first. Then TrySetThresholds runs only for user
                        // type "1", BRD polling is turned off, and the language is selected. All
                        // of these run only when preferences exist.
                        AppMain.PUB_oGlobalOptions.InstillProps((ArrayList)PRI_oSvDefAppData[SvAppDataPos.Preferences]);
                        if (AppMain.PUB_oLoginDetails.sUserType == "1")
                            TrySetThresholds();
                        AppMain.PUB_oOmneConn.SetBRDPoll(false);
                        #region Trigger Localized
                        Localized.SelectLanguage();
                        #endregion Trigger Localized
                    }

                    // Colors and launch-bar visibility come from the same defaults as in
                    // ApplyDefaultSettings, but here they run after the preferences step. A
                    // failure in preferences skips them.
                    if (PRI_oSvDefAppData[SvAppDataPos.CustomColors] != null)
                        ApplyCustomColors(PRI_oSvDefAppData[SvAppDataPos.CustomColors] as int[]);
                    if (PRI_oSvDefAppData[SvAppDataPos.LaunchBarVisible] != null)
                        PRI_bLaunchBarVisible = (Boolean)PRI_oSvDefAppData[SvAppDataPos.LaunchBarVisible];
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
                
                // Kept outside the inner try, so size and location are still restored after a
                // partial failure above, as long as defaults were loaded.
                if(PRI_oSvDefAppData != null)
                    ApplySizeAndLoc(PRI_oSvDefAppData);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Lets the user pick a single saved window file and restores it. Cancelling the dialog
        /// returns without doing anything.
        /// </summary>
        public void RetrieveWindowFromFile()
        {
            try
            {
                OpenFileDialog oDialog = new OpenFileDialog();
                // Limits the dialog to the .rmw extension, the same one DoDragFileInto routes to
                // the overload below.
                oDialog.Filter = "Welteno Window Files(*.rmw)|*.rmw";
                if (oDialog.ShowDialog() != DialogResult.OK)
                    return;
                RetrieveWindowFromFile(oDialog.FileName);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Restores one window from a saved SvWindowData. The file is deserialized, its version is
        /// checked when one is stored, and a Form of the stored type is created with the data. An
        /// invalid file shows a message. A failed version check or an unknown type returns
        /// silently.
        /// </summary>
        private void RetrieveWindowFromFile(string sFile)
        {
            try
            {
    
                FileStream oFile;
                try
                {
                    // FileMode.Open with no FileAccess argument asks for read and write access,
                    // unlike the read-only opens in the settings loaders.
                    oFile = new FileStream(sFile, FileMode.Open);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    PRI_oBuffer = null;
                    return;
                }
                BinaryFormatter oBinaryFormatter = new BinaryFormatter();
                AddSurrogate(oBinaryFormatter);
                oBinaryFormatter.Binder = new SettingsBinder();
                SvWindowData oSwd;
                try
                {
                    oSwd = oBinaryFormatter.Deserialize(oFile) as SvWindowData;
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                    oFile.Close();
                    return;
                }
                oFile.Close();
                if (oSwd == null)
                {
                    AppMain.pMessage("Invalid file");
                    return;
                }
                // Files with no stored version skip the check entirely. A stored version that
                // CheckVersion rejects stops the restore.
                if (oSwd[SvWindowDataPos.Version] != null)
                    if (!CheckVersion(oSwd[SvWindowDataPos.Version] as string, true, false, true))
                        return;


                // The WindowType entry must hold a type name that Type.GetType can resolve. That
                // type must derive from Form and have a public constructor taking the
                // SvWindowData, because Activator.CreateInstance passes oSwd as the only argument.
                Type oType = Type.GetType((String)oSwd[SvWindowDataPos.WindowType]);
                if (oType == null)
                    return;
                ((Form)Activator.CreateInstance(oType, oSwd)).Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Get From File
        #endregion Restoring in MainFrame by Retrieve

        #region Invoke Orders
        /// <summary>
        /// Opens a new AOOH window on each click. No existing instance is looked up or reused.
        /// </summary>
        private void MnuOrderHistoryClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AOOH oAoo = new AOOH();
                oAoo.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        #region EZPlaceOrder
        /// <summary>
        /// Opens a new EZPlaceOrder window on each click.
        /// </summary>
        private void MnuEZPlaceOrderClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EZPlaceOrder order = new EZPlaceOrder();
                order.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion

        /// <summary>
        /// Menu entry for restoring a window. It goes through the file-dialog overload.
        /// </summary>
        private void MnuRetrieveWindowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                RetrieveWindowFromFile();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Invoke Orders

        #region Drag Restore
        /// <summary>
        /// Shows the copy cursor only while logged in. Otherwise Effect stays at its default, so a
        /// drop is not accepted.
        /// </summary>
        private void FrmDragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (AppMain.PUB_bLoggedIn)
                    oArgs.Effect = DragDropEffects.Copy;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        /// <summary>
        /// Takes the list of dropped paths and loads them later through BeginInvoke. The drop event
        /// finishes before any file is read or any dialog appears. Drops that carry no file list
        /// are ignored.
        /// </summary>
        private void FrmDragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                Array oArray = oArgs.Data.GetData(DataFormats.FileDrop) as Array;
                if (oArray != null)
                {
                    BeginInvoke(new DoFileDrop(DoDragFileInto), new object[] { oArray });
                    Activate();
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Goes through the dropped paths in order. Only existing files are handled: directories,
        /// non-string entries and missing paths are skipped. The switch on Extension is
        /// case-sensitive, so "a.rmc" is loaded as settings, "b.rmw" as a window, and "C.RMC" or
        /// any other extension is ignored.
        /// </summary>
        public void DoDragFileInto(Array oArray)
        {
            try
            {
                bool bClosedAll = false;
                Action oAction = null;
                IEnumerator arrEnumerator = oArray.GetEnumerator();
                string sFile;
                while (arrEnumerator.MoveNext())
                {
                    sFile = arrEnumerator.Current as string;
                    if ((sFile != null) && (!Directory.Exists(sFile)) && (File.Exists(sFile)))
                    {
                        FileInfo fileInfo = new FileInfo(sFile);
                        if (fileInfo != null)
                        {
                            switch (fileInfo.Extension)
                            {
                                case ".rmc":
                                    // With CloseAllBefore set, CloseAllWindows is created as the
                                    // pre-action at the first .rmc file. bClosedAll stops it from
                                    // being created again for later files in the same drop.
                                    if (AppMain.PUB_oGlobalOptions.CloseAllBefore && !bClosedAll)
                                    {
                                        oAction = new Action(CloseAllWindows);
                                        bClosedAll = true;
                                    }
                                    RetrieveFromFile(fileInfo.FullName, oAction);
                                    break;

                                case ".rmw":
                                    RetrieveWindowFromFile(fileInfo.FullName);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Drag Restore

        #region Grid Functions
        /// <summary>
        /// Renames the title of the column found by name in a GridEx. Returns true when the column
        /// exists and was renamed. Returns false when the name is not found or an exception is
        /// logged.
        /// </summary>
        public static bool ChangeColumnName(GridEx oGrid, string sOldName, string sNewName)
        {
            try
            {
                int iIndex = oGrid.Columns.IndexOf(sOldName);
                if (iIndex != -1)
                {
                    oGrid.Columns[iIndex].Title = sNewName;
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// Same lookup and rename for a DetailGrid. A missing column returns false and leaves the
        /// grid unchanged.
        /// </summary>
        public static bool ChangeColumnName(Xceed.Grid.DetailGrid oGrid, string sOldName, string sNewName)
        {
            try
            {
                int iIndex = oGrid.Columns.IndexOf(sOldName);
                if (iIndex != -1)
                {
                    oGrid.Columns[iIndex].Title = sNewName;
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// Flags the named column as DoNotShow and hides it. A name not found in the grid does
        /// nothing.
        /// </summary>
        public static void MarkAsDoNotShow(GridEx oGrid, string sName)
        {
            try
            {
                int iIndex = oGrid.Columns.IndexOf(sName);
                if (iIndex != -1)
                {
                    ColumnEx oColumn = oGrid.Columns[iIndex] as ColumnEx;
                    oColumn.DoNotShow = true;
                    oColumn.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        /// <summary>
        /// Clears the DoNotShow flag only on columns that currently have it. With bShow true the
        /// column is also made visible. With bShow false it stays hidden but can be shown later. A
        /// column without the flag, or a missing name, is left alone.
        /// </summary>
        public static void UnMarkAsDoNotShow(GridEx oGrid, string sName, bool bShow = true)
        {
            try
            {
                int iIndex = oGrid.Columns.IndexOf(sName);
                if (iIndex != -1)
                {
                    ColumnEx oColumn = oGrid.Columns[iIndex] as ColumnEx;
                    if (oColumn.DoNotShow)
                    {
                        oColumn.DoNotShow = false;
                        if (bShow)
                            oColumn.Visible = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Grid Functions

        #region Tabs
        #region Tabs Options Board
        /// <summary>
        /// Opens a new OptionsBoard on each click.
        /// </summary>
        private void MnuOptionsBoardClick(object oSender, EventArgs oArgs)
        {
            try
            {
                OptionsBoard oTab = new OptionsBoard();
                oTab.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Tabs Options Board

        #region Tabs Strategy Board
        /// <summary>
        /// Opens a new StrategyBoard on each click.
        /// </summary>
        private void MnuStrategyBoardClick(object oSender, EventArgs oArgs)
        {
            try
            {
                StrategyBoard oTab = new StrategyBoard();
                oTab.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        #endregion Tabs Strategy Board

        #region Tabs Synthetic Board
        /// <summary>
        /// Opens a new SyntheticBoard on each click.
        /// </summary>
        private void MnuSyntheticBoardClick(object oSender, EventArgs oArgs)
        {
            try
            {
                SyntheticBoard oTab = new SyntheticBoard();
                oTab.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        #endregion Tabs Synthetic Board
        #endregion Tabs

        #region Bracket Watch And Trailing Stop
        /// <summary>
        /// Raises the static OnBracketAdded event when it has subscribers. If a handler throws, the
        /// exception is logged, and handlers later in the invocation list are not called for that
        /// bracket.
        /// </summary>
        public static void AddBracket(string sBracket)
        {
            try
            {
                if (OnBracketAdded != null)
                    OnBracketAdded(sBracket);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Bracket Watch And Trailing Stop

        #region Restart
        /// <summary>
        /// Starts a new process through Updater and then exits this one. The folder is the
        /// application folder, or UPDATEPATH\sUpdateVersion when that folder exists. For example,
        /// if the folder for sUpdateVersion "V" is missing, sUpdateVersion is reset to null,
        /// bExternal stays false, and the current build restarts itself. Login details are
        /// forwarded only when logged in.
        /// </summary>
        public static void Restart2(bool bLoggedIn = true, bool bStl = false, string sUpdateVersion = null, bool bPrevileged = false, bool bSyncOnce = false)
        {
            try
            {
                
                string sPath;
                bool bExternal = false;
                if (sUpdateVersion == null)
                {
                    sPath = Application.StartupPath;
                    OmneConnDetails.LogIfEnabled("Initiating restart...(self)");
                }
                else
                {
                    string sDir = StringTable.UPDATEPATH + @"\" + sUpdateVersion;
                    if (!Directory.Exists(sDir))
                    {
                        // Cleared so that Updater is never told about a version whose folder is
                        // missing.
                        sUpdateVersion = null;
                        sPath = Application.StartupPath;
                        OmneConnDetails.LogIfEnabled("Initiating restart...(self)");
                    }
                    else
                    {
                        // bExternal marks a launch from an update folder instead of the
                        // application folder.
                        bExternal = true;
                        sPath = sDir;
                        OmneConnDetails.LogIfEnabled("Initiating restart...(" + sUpdateVersion + ")");
                    }
                }
                
                // Credentials, gateway and remember flags are passed only when login details exist
                // and bLoggedIn is true. Otherwise the new process starts with all of them null or
                // false.
                if (AppMain.PUB_oLoginDetails != null & bLoggedIn)
                {
                    Updater.RunThisVersion(sPath,
                     AppMain.PUB_oLoginDetails.sUser,
                     AppMain.PUB_oLoginDetails.sPwduEnc,
                     AppMain.PUB_oLoginDetails.sSystem,
                     AppMain.PUB_oLoginDetails.sGateway,
                     AppMain.PUB_oLoginDetails.bAgg,
                     AppMain.PUB_oLoginDetails.bRemember,
                     AppMain.PUB_bSkipSettings, null, bExternal,
                     sUpdateVersion, false, null, null, null, null, false, false, false, false,bPrevileged,bSyncOnce,null);     
                }
                else
                    Updater.RunThisVersion(sPath,
                                           null,
                                           null,
                                           null,
                                           null,
                                           false,
                                           false,
                                           false,
                                           null, bExternal, sUpdateVersion, false, null, null, null, null, false, false, false, false, bPrevileged, bSyncOnce,null);
                // Runs only after RunThisVersion returns. If the launch throws, the catch logs the
                // error and this process keeps running.
                ApplicationExitNoOSE(false);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }          
        }

        /// <summary>
        /// True when either condition needs a restart. The second check is skipped when the first
        /// is already true.
        /// </summary>
        public static bool IsRestartRequired()
        {
            return IsRestartRequired1() || IsRestartRequired2();
        }

        /// <summary>
        /// Needs a restart only when selective loading is off, inactive accounts are not hidden,
        /// and the inactive-accounts request has not been sent yet. For example, if
        /// HideInactiveAccounts is false and AccountsResponse.RqInactiveSent is false, this returns
        /// true. If HideInactiveAccounts is true, it returns false whatever else holds.
        /// </summary>
        public static bool IsRestartRequired1()
        {
            try
            {
                if (AppMain.PUB_oLoginDetails.bSelLoadEffective)
                    return false;

                if (!AppMain.PUB_oGlobalOptions.HideInactiveAccounts)
                {
                    if (!AccountsResponse.RqInactiveSent)
                        return true;
                    return false;
                }
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// Needs a restart when the decimal-only flag AppMain is running with differs from the
        /// current DecimalPricesOnly option.
        /// </summary>
        public static bool IsRestartRequired2()
        {
            try
            {
                if (AppMain.PUB_bDecimalOnly != AppMain.PUB_oGlobalOptions.DecimalPricesOnly)
                    return true;
                return false;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return false;
            }
        }

        /// <summary>
        /// Entry point from any thread. It does nothing without a main frame. Off the UI thread it
        /// re-queues itself on that thread with BeginInvoke and returns, so Restart always runs on
        /// the UI thread.
        /// </summary>
        public static void TryRestart(bool bShowDefaultMsg = true)
        {
            try
            {
                if (AppMain.PUB_oMainFrame == null)
                    return;
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    // The Action<bool> delegate picks this overload, so the queued call comes back
                    // to the same bShowDefaultMsg path.
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<bool>(TryRestart), new object[] { bShowDefaultMsg });
                    return;
                }
                AppMain.PUB_oMainFrame.Restart(bShowDefaultMsg);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// Same thread handling as the other overload, but it passes bShowDefaultMsg as false so
        /// that sMessage is shown and sVersion reaches Restart2.
        /// </summary>
        public static void TryRestart(string sMessage, string sVersion = null)
        {
            try
            {
                if (AppMain.PUB_oMainFrame == null)
                    return;
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string>(TryRestart), new object[] { sMessage, sVersion });
                    return;
                }
                AppMain.PUB_oMainFrame.Restart(false, sMessage, sVersion);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        /// <summary>
        /// Asks the user and then restarts. When logged in with the logout item enabled, a
        /// CheckedDialog offers two answers. OK passes control to SaveWindows with a restart
        /// option. Ignore drops requests, closes every window and calls Restart2 right away. In all
        /// other cases a plain OK/Cancel box leads to Restart2 without credentials. Any other
        /// answer does nothing.
        /// </summary>
        private void Restart(bool bShowDefaultMsg = true, string sMessage = null, string sVersion = null, bool bPrevileged = false, bool bSyncOnce = false)
        {
            try
            {
                // The OK branch disables the logout item, so a later call in the same session
                // takes the plain message-box path.
                if (AppMain.PUB_bLoggedIn && PRI_oMnuLogout.Enabled)
                {
                    string sMsg;
                    // The default text wins whenever bShowDefaultMsg is true. For example,
                    // TryRestart("Reload now?") arrives with bShowDefaultMsg false, so sMsg
                    // becomes that text. If sMessage is also null, a generic confirmation is used.
                    if(bShowDefaultMsg)
                        sMsg = "Restart is required for some changes to apply.\nDo you want to restart now?";
                    else if(sMessage != null)
                        sMsg = sMessage;
                    else
                        sMsg = "Continue with the restart?";
                    // The chosen text is localized and GetAlertText is appended. The checkbox is
                    // labelled "Save current settings".
                    DialogResult oReply = (new CheckedDialog()).Show(Localized.GetValue(sMsg) + GetAlertText(), "Save current settings", true);
                    if (oReply == DialogResult.OK)
                    {
                        // Pending requests are removed first, and logout is disabled, before
                        // SaveWindows takes over. Restart2 is not called on this branch.
                        AppMain.PUB_oOmneConn.RemoveAllRequests();
                        #region temporarily disallow logout after this is clicked
                        PRI_oMnuLogout.Enabled = false;
                        #endregion temporarily disallow logout after this is clicked
                        SaveWindows(bPrevileged ? SaveOptions.SaveAndRestartAdmin : SaveOptions.SaveAndRestart, sVersion);
                    }
                    else if (oReply == DialogResult.Ignore)
                    {
                        // This branch restarts without saving. It drops requests, resets the OMNE
                        // environment, tells windows to close and closes them, then relaunches
                        // with credentials.
                        AppMain.PUB_oOmneConn.RemoveAllRequests();
                        AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);

                        SendCloseAll();
                        CloseAllWindows();
                        OmneConnDetails.LogIfEnabled("Do a final refresh...");
                        // Processes queued window messages once, so the close work can run before
                        // Restart2 exits the process.
                        Application.DoEvents();
                        Restart2(true, false, sVersion, bPrevileged, bSyncOnce);
                    }
                }
                else if (AppMain.pMessage("Restart is required for some changes to apply.\nDo you want to restart now?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    // This path is reached when not logged in, or when logout is disabled.
                    // Restart2 gets bLoggedIn false, so no credentials are passed on.
                    Restart2(false,false,sVersion,bPrevileged,bSyncOnce);
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Restart

        #region Bracket Watch And Trailing Stop
        /// <summary>
        /// Raises OnBracketRemoved when it has subscribers. Handler exceptions are logged the same
        /// way as in AddBracket.
        /// </summary>
        public static void RemoveBracket(string sBracket)
        {
            try
            {
                if (OnBracketRemoved != null)
                    OnBracketRemoved(sBracket);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Bracket Watch And Trailing Stop

        #region Account Template
        /// <summary>
        /// Raises OnAccTemplateAdded with the template name when it has subscribers.
        /// </summary>
        public static void AddTemplate(string sTemplate)
        {
            try
            {
                if (OnAccTemplateAdded != null)
                    OnAccTemplateAdded(sTemplate);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }


        /// <summary>
        /// Raises OnAccTemplateRemoved with the template name when it has subscribers.
        /// </summary>
        public static void RemoveTemplate(string sTemplate)
        {
            try
            {
                if (OnAccTemplateRemoved != null)
                    OnAccTemplateRemoved(sTemplate);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Account Template

        #region Guides

        #region Guides Trader's
        /// <summary>
        /// Opens the guide PDF from the application folder through the shell. If the file is
        /// missing, the click does nothing and nothing is logged.
        /// </summary>
        private void MnuGuideClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sGuideFileName = "R Trader Trader's Guide.pdf";
                string sFile;
                if (File.Exists((sFile = Application.StartupPath + "\\" + sGuideFileName)))                
                    OpenFileThruShell(sFile);                
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Guides Trader's

        #region Guides Trader's Pro
        /// <summary>
        /// Same as the other guide item, but for the Pro guide file name.
        /// </summary>
        private void MnuGuideProClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sGuideFileName = "R Trader Pro Trader's Guide.pdf";
                string sFile;
                if (File.Exists((sFile = Application.StartupPath + "\\" + sGuideFileName)))
                    OpenFileThruShell(sFile);            
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Guides Trader's Pro

        /// <summary>
        /// UseShellExecute makes the operating system open the file with its associated program. If
        /// no program is registered, or the start fails, the error is only logged.
        /// </summary>
        public void OpenFileThruShell(string sFullPathFile)
        {
            try
            {
                Process oProcess = new Process();
                oProcess.StartInfo.FileName = sFullPathFile;
                oProcess.StartInfo.UseShellExecute = true;
                oProcess.Start();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Guides

        #region Console

        /// <summary>
        /// When Console.Authored is false, a PEntry form for AuthoredObject.Console is shown
        /// instead of the console. Otherwise the console is shown directly.
        /// </summary>
        private void MnuConsoleClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!Console.Authored)
                {
                    PEntry oPEntry = new PEntry(AuthoredObject.Console);
                    oPEntry.Show();
                }
                else
                    Console.ShowConsole();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        #endregion Console

        #region Welteno Console
        /// <summary>
        /// Shows or hides the diagnostic menu items depending on the modifier keys held at the
        /// moment of the call. Labels are wrapped in parentheses when Console.Authored is false.
        /// The chart debug item appears only when the chart item itself is visible. The hide path
        /// also hides PRI_oMnuChartDev, which the show path never makes visible.
        /// </summary>
        private void EnDisWeltenoConsole()
        {
            try
            {
                // The comparisons use ==, so the key set must match exactly. Shift+Ctrl and
                // Shift+Ctrl+Alt show the items, while Ctrl alone, Shift+Alt or no keys hide them.
                if (((Control.ModifierKeys == (Keys.Shift | Keys.Control)) || (Control.ModifierKeys == (Keys.Shift | Keys.Control | Keys.Alt))))
                {
                    if (!Console.Authored)
                    {
                        PRI_oMnuConsole.Text = "(Welteno Console)";
                        PRI_oMnuConsole.Visible = true;

                        PRI_oMnuMktMaker.Text = "(Market Maker Dashboard)";
                        PRI_oMnuMktMaker.Visible = true;

                        PRI_oMnuSep39.Visible = true;

                        PRI_oMnuLog.Text = "(Request Response Log)";
                        PRI_oMnuLog.Visible = true;

                        PRI_oMnuChannelInfo.Text = "(Channel Info)";
                        PRI_oMnuChannelInfo.Visible = true;

                        // Skipped when the chart menu item is hidden, so the debug item never
                        // appears without the chart.
                        if(PRI_oMnuChart.Visible)
                        {
                            PRI_oMnuChartDebug.Text = "(Chart (Debug Mode))";
                            PRI_oMnuChartDebug.Visible = true;                           
                        }
                        PRI_oMnuConnectionStats.Text = "(Connection Stats)";
                        PRI_oMnuConnectionStats.Visible = true;
                    }
                    else
                    {
                        PRI_oMnuConsole.Text = "Welteno Console";
                        PRI_oMnuConsole.Visible = true;

                        PRI_oMnuMktMaker.Text = "Market Maker Dashboard";
                        PRI_oMnuMktMaker.Visible = true;

                        PRI_oMnuSep39.Visible = true;

                        PRI_oMnuLog.Text = "Request Response Log";
                        PRI_oMnuLog.Visible = true;

                        PRI_oMnuChannelInfo.Text = "Channel Info";
                        PRI_oMnuChannelInfo.Visible = true;

                        if (PRI_oMnuChart.Visible)
                        {
                            PRI_oMnuChartDebug.Text = "Chart (Debug Mode)";
                            PRI_oMnuChartDebug.Visible = true;                                                      
                        }
                        PRI_oMnuConnectionStats.Text = "Connection Stats";
                        PRI_oMnuConnectionStats.Visible = true;
                    }
                }
                else
                {
                    PRI_oMnuConsole.Visible = false;
                    PRI_oMnuLog.Visible = false;
                    PRI_oMnuChannelInfo.Visible = false;
                    PRI_oMnuMktMaker.Visible = false;
                    PRI_oMnuSep39.Visible = false;
                    PRI_oMnuChartDebug.Visible = false;
                    PRI_oMnuChartDev.Visible = false;
                    PRI_oMnuConnectionStats.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

       /// <summary>
       /// Opens the fill alert trap through its static entry point.
       /// </summary>
       private void MnuFillTrapClick(object oSender, EventArgs oArgs)
        {
            try
            {
                FillAlertTrap.ShowFillAlertTrap();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
       
        #endregion Welteno Console

        #region UpdateMemory
        /// <summary>
        /// Shows this process's private memory in megabytes on the status strip. For example,
        /// 157,286,400 bytes / 1024 / 1024 = 150.0, displayed as "150.0MB used". A negative value
        /// hides the item.
        /// </summary>
        private void UpdateMemory()
        {
            try
            {
                Double dMemUsed;
                Process oProcess = Process.GetCurrentProcess();
                // Refresh discards the Process object's cached values, so PrivateMemorySize64 is
                // read fresh.
                oProcess.Refresh();
                dMemUsed = oProcess.PrivateMemorySize64;
                dMemUsed /= 1024;
                dMemUsed /= 1024;
                if (dMemUsed >= 0)
                {
                    PRI_oTsMemory.Text = dMemUsed.ToString("0.0") + "MB used";
                    PRI_oTsMemory.Visible = true;
                }
                else
                    PRI_oTsMemory.Visible = false;                
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion UpdateMemory

        #region ChangeRateColor
        /// <summary>
        /// Updates one of three rate displays. The text goes to the status-bar panel and the same
        /// string to the strip item's Tag, followed by a repaint. Rate1 also refreshes the queue
        /// display when it is visible. The counter below grows only on those Rate1 updates and
        /// stops once it passes 1000. A usage line is logged on every tenth count (10, 20, … 1000),
        /// but only when a queue is shown and IsYellowLEDOn is set.
        /// </summary>
        private void OnDataRateChanged(DataRateType oRateType, string sDataRate)
        {
            try
            {
                switch (oRateType)
                {
                    case DataRateType.Rate1:
                        // In the chained assignment the panel text is set first and the same
                        // string becomes the Tag. Invalidate then repaints the item.
                        PRI_oTsRate1.Tag = PRI_oSbpRates1.Text = sDataRate;
                        PRI_oTsRate1.Invalidate();
                        if (PRI_oTsBuffer.Visible)
                        {
                            string sQueue = OmneConnDetails.GetBRDQueue();
                            PRI_oTsBuffer.Tag = sQueue;
                            // A queue of "0" is stored as a null Tag. That marks the buffer as
                            // empty and blocks the logging below.
                            if ((PRI_oTsBuffer.Tag as string) == "0")
                                PRI_oTsBuffer.Tag = null;
                            PRI_oTsBuffer.Invalidate();
                            if (PRI_iLogCt <= 1000)
                            {
                                PRI_iLogCt++;
                                if (PRI_iLogCt % 10 == 0)
                                    if (PRI_oTsBuffer.Tag != null)
                                        if (OmneConnDetails.IsYellowLEDOn)
                                            OmneConnDetails.LogIfEnabled(PRI_oTsRate1.ToolTipText+": " + sDataRate +" ("+sQueue+" in queue) " + OmneConnDetails.Counters.GetFormattedUsage());
                            }
                        }
                        break;
                    case DataRateType.Rate2:
                        // Rate2 only updates its text and Tag and repaints. It has no queue or
                        // logging step.
                        PRI_oTsRate2.Tag = PRI_oSbpRates2.Text = sDataRate;
                        PRI_oTsRate2.Invalidate();
                        break;

                    case DataRateType.Rate3:
                        // Rate3 is handled the same way as Rate2.
                        PRI_oTsRate3.Tag = PRI_oSbpRates3.Text = sDataRate;
                        PRI_oTsRate3.Invalidate();
                        break;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion ChangeRateColor

        #region Equity Options
        /// <summary>
        /// Opens a new EquityOptions window on each click.
        /// </summary>
        private void MnuEquityOptionsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EquityOptions oEquityOptions = new EquityOptions();
                oEquityOptions.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        /// <summary>
        /// True only for a new order whose duration is not FOK, IOC, null or empty, and whose price
        /// type is not Stop Limit, Stop Market, null or empty. For example, (true, "DAY", "Limit")
        /// gives true, (true, "IOC", "Limit") gives false, and bNewOrder false always gives false.
        /// Null is caught by the == test before Length is read. Unlike the other methods here,
        /// exceptions return false without logging.
        /// </summary>
        public static bool EnDisMaxShowQty(bool bNewOrder, string sDuration, string sPriceType)
        {
            try
            {
                if (!bNewOrder)
                    return false;
                if ((sDuration == "FOK") || (sDuration == "IOC") || (sDuration == null) || (sDuration.Length == 0))
                    return false;
                if ((sPriceType == "Stop Limit") || (sPriceType == "Stop Market") || (sPriceType == null) || (sPriceType.Length == 0))
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Equity Options

        #region Equity Strategies

        /// <summary>
        /// Opens a new EquityStrategies window on each click.
        /// </summary>
        private void MnuEquityStrategyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EquityStrategies oEquityStrategies = new EquityStrategies();
                oEquityStrategies.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }

        #endregion Equity Strategies

        #region Easy To Borrow List
        /// <summary>
        /// Opens a new EasyToBorrow window on each click.
        /// </summary>
        private void MnuEasyToBorrowClick(object oSender, EventArgs oArgs)
        {
            try
            {
                EasyToBorrow oEasyToBorrow = new EasyToBorrow();
                oEasyToBorrow.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Easy To Borrow List

        #region Instruments
        /// <summary>
        /// Opens AddContract in copy-only mode, with its close-all click set up before the form is
        /// shown.
        /// </summary>
        private void MnuAddSymbolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                AddContract oAddContract = new AddContract();
                oAddContract.CopyOnly = true;
                oAddContract.SetCloseAllClick();
                oAddContract.Show();
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }           
        }
        #endregion Instruments

        #region Status Bar Strip Msgs
        /// <summary>
        /// Does nothing until login is complete. On the first tick after that, the timer disables
        /// itself whether or not a status is pending. A pending PRI_sStatus is moved to the status
        /// panel, its flag and reset count are cleared, and PRI_oTm is started.
        /// </summary>
        private void TmStatusTick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!AppMain.PUB_bLoginComplete)
                    return;
                PRI_oTmStatus.Enabled = false;
                if (PRI_bStatus)
                {
                    PRI_iResetStatus = 0;
                    PRI_oSbpText.Text = PRI_sStatus;
                    PRI_bStatus = false;
                    PRI_oTsInfo.Invalidate();
                    PRI_oTm.Enabled = true;
                }
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Status Bar Strip Msgs

        #region Compression
        /// <summary>
        /// GZip-compresses the buffer and puts the original length in front as a 4-byte prefix in
        /// BitConverter's byte order. For example, a 1000-byte input that compresses to N bytes
        /// returns N + 4 bytes, the first four holding 1000. A null or failing input returns null
        /// after logging.
        /// </summary>
        public static byte[] Compress(byte[] buffer)
        {
            try
            {
                MemoryStream outDataStream = new MemoryStream();
                // leaveOpen is true, so closing the GZip stream, which flushes the compressed
                // data, keeps the MemoryStream readable.
                Stream gZipStream = new System.IO.Compression.GZipStream(outDataStream, System.IO.Compression.CompressionMode.Compress, true);
                gZipStream.Write(buffer, 0, buffer.Length);
                gZipStream.Close();

                // Rewinds to the start so the whole compressed output is read into the array.
                outDataStream.Position = 0;
                byte[] comprDataBytes = new byte[outDataStream.Length];
                outDataStream.Read(comprDataBytes, 0, comprDataBytes.Length);

                byte[] comprDataBytes2 = new byte[comprDataBytes.Length + 4];
                Buffer.BlockCopy(comprDataBytes, 0, comprDataBytes2, 4, comprDataBytes.Length);
                // The length prefix goes in the first four bytes, ahead of the compressed data
                // copied from offset 4.
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, comprDataBytes2, 0, 4);
                return comprDataBytes2;
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
                return null;
            }
        }
        #endregion Compression

        #region Debug Mode Time Bar
        /// <summary>
        /// Static entry point for showing the time bar in debug mode. It does nothing when no main
        /// frame exists.
        /// </summary>
        public static void ShowTimeBarInDebugMode()
        {
            try
            {
                if (AppMain.PUB_oMainFrame != null)
                    AppMain.PUB_oMainFrame.ShowTimeBar(null, null, false, true);
            }
            catch (Exception Ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(Ex);
            }
        }
        #endregion Debug Mode Time Bar
    }
}
