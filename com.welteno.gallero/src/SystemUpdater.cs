/*
 * Picks a client entry from configuration tables and keeps a local copy of omneconfig.tbl in step
 * with a version published on remote URLs. GetTblVersion reads weltenoconfig.tbl through
 * ReadWeltenoEnv to fill the static client name and URL lists, fetches a version string on the
 * calling thread, and hands it to RaiseOnTblVersion. RaiseOnTblVersion moves onto the icon form's
 * UI thread, checks the version against a marker file through CreateRunThisTblVersionFile, and
 * either calls AppMain.AppMainEntryOnTbl at once or queues GetTblFileInside on the thread pool,
 * which downloads the table and ends through RaiseOnTblFile. The static completion flags make each
 * raise method act once per attempt. ProcessWeltenoConfigFile separately rewrites a table's
 * enabled column to match the chosen client.
 */
using System;
using System.Collections.Generic;
using com.prideren.omne.om;
using System.IO;
using System.Net;

namespace com.welteno.gallero
{
    [Serializable()]
    public class SystemUpdater
    {
        /// <summary>
        /// Name of the marker file under UPDATEPATH that holds the last server version recorded;
        /// CreateRunThisTblVersionFile compares against it and EmptyTblVersionToRun deletes it.
        /// </summary>
        public const string RUN_THIS_TBL_VER = "omneconfig.version";
        /// <summary>
        /// Client key used as the fallback row in ReadWeltenoEnv and as the key that
        /// FindAlternateClientName maps "Welteno 01" to.
        /// </summary>
        public const string CL_OP01 = "op01";
        /// <summary>
        /// Set by ReadWeltenoEnv or FindAlternateClientName; ProcessWeltenoConfigFile compares it
        /// with column 0 of each row.
        /// </summary>
        private static string PRI_sClient;
        /// <summary>
        /// True when ReadWeltenoEnv found a row marked "true"; false when it fell back to the op01
        /// row, which lets ProcessWeltenoConfigFile look for a client in the installed table.
        /// </summary>
        private static bool PRI_bDefaultDefinedClient;
        /// <summary>
        /// Once set, RaiseOnTblVersion returns immediately; GetTblVersionInside clears it at the
        /// start of each attempt.
        /// </summary>
        private static bool PRI_bTblVersionComplete;
        /// <summary>
        /// Same role for RaiseOnTblFile; GetTblFileInside clears it before downloading.
        /// </summary>
        private static bool PRI_bTblFileComplete;
        /// <summary>
        /// Both lists are created on first use and only appended to by ReadWeltenoEnv; entries are
        /// tried in order.
        /// </summary>
        private static List<string> PRI_oTblUrl;
        private static List<string> PRI_oTblVerUrl;

        /// <summary>
        /// Gets the install folder from the registry and returns the path of omneconfig.tbl inside
        /// it when that file exists; returns false when the lookup fails, the file is missing or an
        /// exception is logged.
        /// </summary>
        public static bool GetBaseInstalledTbl(out string sTblFile)
        {
            sTblFile = null;
            try
            {
                string sSwitcherFile;
                string sClient;
                if (RegistryAccess.GetInstalledVersion(out sClient, out sSwitcherFile))
                {
                    // All trailing backslashes are removed so the join adds exactly one, e.g.
                    // "C:\Prog\\" becomes "C:\Prog\omneconfig.tbl".
                    sSwitcherFile = sSwitcherFile.TrimEnd(new char[] { '\\' });
                    string sTBLFile = sSwitcherFile + "\\omneconfig.tbl";
                    if (File.Exists(sTBLFile))
                    {
                        sTblFile = sTBLFile;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// Reads the installed table, takes the first row whose column 1 is "true", and maps its
        /// column 0 name to a client key; only the two names handled below succeed, anything else
        /// returns false.
        /// </summary>
        private static bool FindAlternateClientName(out string sClient)
        {
            sClient = null;
            try
            {
                string sTBLFile;
                if (!GetBaseInstalledTbl(out sTBLFile))
                {
                    return false;
                }
                OMTbl oTbl;
                try
                {
                    oTbl = new OMTbl();
                    oTbl.OMloadTbl(sTBLFile);
                }
                catch
                {
                    // A table that cannot be loaded gives false without logging.
                    return false;
                }
                int iRows = oTbl.OMgetNumRows();
                if (iRows == 0)
                {
                    return false;
                }
                string sFound = null;
                int iFindRow = -1;
                for (int i = 0; i < iRows; i++)
                {
                    if (oTbl.OMisDefined(i, 1))
                    {
                        // The comparison ignores case, so "TRUE" and "True" also select the row.
                        if (String.Compare(oTbl.OMgetItem(i, 1), "true", true) == 0)
                        {
                            iFindRow = i;
                            break;
                        }
                    }
                }
                if(iFindRow == -1)
                {
                    return false;
                }
                if (oTbl.OMisDefined(iFindRow, 0))
                {
                    sFound = oTbl.OMgetItem(iFindRow, 0);
                }
                if(String.IsNullOrEmpty(sFound))
                {
                    return false;
                }
                // Both matches are exact and case-sensitive; "Welteno 01" maps to CL_OP01 while
                // "Apex" is passed through unchanged.
                if(sFound == "Welteno 01")
                {
                    sClient = CL_OP01;
                }
                else if (sFound == "Apex")
                {
                    sClient = "Apex";
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }

        /// <summary>
        /// Sets column 1 of the given table to "true" for rows whose column 0 equals PRI_sClient
        /// and "false" for every other named row, then saves the table over the same file.
        /// </summary>
        public static void ProcessWeltenoConfigFile(string sFileName)
        {
            try
            {
                string sClient;
                if(!PRI_bDefaultDefinedClient || String.IsNullOrEmpty(PRI_sClient))
                {
                    // When this lookup fails PRI_sClient keeps its previous value, which may be
                    // null and lead to the all-false branch below.
                    if(FindAlternateClientName(out sClient))
                    {
                        PRI_sClient = sClient;
                    }
                }
                OMTbl oTbl;
                try
                {
                    oTbl = new OMTbl();
                    oTbl.OMloadTbl(sFileName);
                }
                catch
                {
                    // A file that cannot be loaded is left untouched and nothing is logged.
                    return;
                }
                int iRows = oTbl.OMgetNumRows();
                if (String.IsNullOrEmpty(PRI_sClient))
                {
                    // With no client known every named row is disabled; rows with no value in
                    // column 0 are skipped in both branches.
                    for (int i = 0; i < iRows; i++)
                    {
                        if (oTbl.OMisDefined(i, 0))//just create enabled column
                        {
                            oTbl.OMupdateItem(i, 1, "false");
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < iRows; i++)
                    {
                        if (oTbl.OMisDefined(i, 0))
                        {
                            // The == comparison is case-sensitive, and every matching row becomes
                            // "true", not just the first.
                            if (oTbl.OMgetItem(i, 0) == PRI_sClient)
                            {
                                oTbl.OMupdateItem(i, 1, "true");
                            }
                            else
                            {
                                oTbl.OMupdateItem(i, 1, "false");
                            }
                        }
                    }
                }
                oTbl.OMwriteTbl(sFileName);
            }
            catch (Exception e)
            {
                OmneConnDetails.LogIfEnabled("Updater: " + sFileName + " processing failed.");
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// Loads weltenoconfig.tbl, selects the first named row whose column 1 is "true" or else
        /// the op01 row, and reads columns 2 and 3 as '~'-separated URL lists for the table and its
        /// version. Returns true only when the client name is present and both lists end up with at
        /// least one entry.
        /// </summary>
        private static bool ReadWeltenoEnv()
        {
            try
            {
                if(!File.Exists(StringTable.OMNECONFIGPATH + "weltenoconfig.tbl"))
                {
                    return false;
                }

                OMTbl oTbl;
                try
                {
                    oTbl = new OMTbl();
                    oTbl.OMloadTbl(StringTable.OMNECONFIGPATH + "weltenoconfig.tbl");
                }
                catch
                {
                    return false;
                }
                int iRows = oTbl.OMgetNumRows();
                if (iRows == 0)
                {
                    return false;
                }
                string sClient = null;
                string sTblUrl = null;
                string sTblVerUrl = null;
                int iFindRow = - 1;
                int iOp01Row = -1;
                bool bDefaultDefined = false;
                for (int i = 0; i < iRows; i++)
                {
                    if(oTbl.OMisDefined(i, 0))
                    {
                        // The op01 row is remembered while scanning; it is used only when no row
                        // is marked "true", in which case the whole table has been scanned.
                        if(oTbl.OMgetItem(i, 0) == CL_OP01)
                        {
                            iOp01Row = i;
                        }
                        if (oTbl.OMisDefined(i, 1))
                        {
                            if (String.Compare(oTbl.OMgetItem(i, 1), "true", true) == 0)
                            {
                                bDefaultDefined = true;
                                iFindRow = i;
                                break;
                            }
                        }
                    }
                }
                // Example: rows ("Apex","false") and ("op01", empty) give no marked row, so row 1
                // is used and bDefaultDefined stays false.
                if (iFindRow == -1)
                {
                    if (iOp01Row != -1)
                    {
                        iFindRow = iOp01Row;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (oTbl.OMisDefined(iFindRow, 0))
                {
                   sClient = oTbl.OMgetItem(iFindRow, 0);
                }
                if (oTbl.OMisDefined(iFindRow, 2))
                {
                    sTblUrl = oTbl.OMgetItem(iFindRow, 2);
                }
                if (oTbl.OMisDefined(iFindRow, 3))
                {
                    sTblVerUrl = oTbl.OMgetItem(iFindRow, 3);
                }
                if(String.IsNullOrEmpty(sClient) || String.IsNullOrEmpty(sTblUrl) || String.IsNullOrEmpty(sTblVerUrl))
                {
                    return false;
                }
                // These are stored before the URL lists are checked, so a later false return still
                // leaves the client and flag updated.
                PRI_sClient = sClient;
                PRI_bDefaultDefinedClient = bDefaultDefined;
                // Each piece is trimmed and empty pieces are dropped, e.g. "a ~ b ~" yields "a"
                // and "b".
                string[] sUrl = sTblUrl.Split(new char[] { '~' });
                string sUrlTrim;
                foreach (string sUrlName in sUrl)
                {
                    sUrlTrim = sUrlName.Trim();
                    if(!String.IsNullOrEmpty(sUrlTrim))
                    {
                        if (PRI_oTblUrl == null)
                        {
                            PRI_oTblUrl = new List<string>();
                        }
                        PRI_oTblUrl.Add(sUrlTrim);
                    }
                }
                sUrl = sTblVerUrl.Split(new char[] { '~' });
                foreach (string sUrlName in sUrl)
                {
                    sUrlTrim = sUrlName.Trim();
                    if (!String.IsNullOrEmpty(sUrlTrim))
                    {
                        if (PRI_oTblVerUrl == null)
                        {
                            PRI_oTblVerUrl = new List<string>();
                        }
                        PRI_oTblVerUrl.Add(sUrlTrim);
                    }
                }
                // A column holding only separators or spaces produces no list, which counts as
                // failure.
                if (PRI_oTblUrl == null || PRI_oTblVerUrl == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }

        /// <summary>
        /// Every path ends in RaiseOnTblVersion; null is passed when the configuration cannot be
        /// read.
        /// </summary>
        public static void GetTblVersion() // Version of tbl file on server. This function must be called from non UI thread
        {
            try
            {
                if (!ReadWeltenoEnv())
                {
                    // Null passes IsValidVersion, so processing continues into
                    // CreateRunThisTblVersionFile with an empty version.
                    RaiseOnTblVersion(null);
                    return;
                }
                GetTblVersionInside();
            }
            catch
            {
                RaiseOnTblVersion(null);
            }
        }

        /// <summary>
        /// Tries each version URL in order with 5-second timeouts and stops at the first non-empty
        /// body, which is used as-is; failures are logged per URL.
        /// </summary>
        private static void GetTblVersionInside() // This function must be called from non UI thread
        {
            string sVersion = null;
            PRI_bTblVersionComplete = false;
            try
            {
                // Sets TLS 1.2 process-wide for later HttpWebRequest connections.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                foreach (string url in PRI_oTblVerUrl)
                {
                    try
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                        request.Timeout = 5000;
                        request.ReadWriteTimeout = 5000;
                        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            sVersion = reader.ReadToEnd();
                        }
                        if (!String.IsNullOrEmpty(sVersion))
                        {
                            break;
                        }
                    }
                    catch(Exception e)
                    {
                        OmneConnDetails.LogIfEnabled(url + ": " + e.Message);
                        // Cleared so that a failure on the last URL reports null rather than an
                        // earlier value.
                        sVersion = null;
                    }
                }
            }
            catch (Exception)
            {
                sVersion = null;
            }
            RaiseOnTblVersion(sVersion);
        }

        /// <summary>
        /// Re-posts itself onto the icon form's UI thread, then runs once per attempt: an invalid
        /// version or an already-applied version goes straight to AppMainEntryOnTbl, otherwise the
        /// table download is queued on the thread pool.
        /// </summary>
        public static void RaiseOnTblVersion(string sVersion)
        {
            try
            {
                if (PRI_bTblVersionComplete)
                {
                    return;
                }

                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.BeginInvoke(new Action<string>(RaiseOnTblVersion), new object[] { sVersion });
                    return;
                }
                PRI_bTblVersionComplete = true;
                // Null or empty counts as valid here; "1.2.3" is valid, "abc" is not.
                if (!IsValidVersion(sVersion))
                {
                    AppMain.AppMainEntryOnTbl();
                    return;
                }
                // Records the version in the marker file and reports whether the download can be
                // skipped.
                CreateRunThisTblVersionFile(sVersion, out bool bIgnoreTBLFile);
                if (bIgnoreTBLFile)
                {
                    AppMain.AppMainEntryOnTbl();
                    return;
                }
                System.Threading.ThreadPool.QueueUserWorkItem(delegate { GetTblFileInside(); });
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Accepts an empty string or any text System.Version can parse; "1.2" passes, while "1"
        /// throws and returns false.
        /// </summary>
        private static bool IsValidVersion(string sVersion)
        {
            if(String.IsNullOrEmpty(sVersion))
            {
                return true;
            }
            try
            {
                Version oVersion = new Version(sVersion);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves onto the UI thread and calls AppMainEntryOnTbl once for the current download
        /// attempt.
        /// </summary>
        public static void RaiseOnTblFile()
        {
            try
            {
                if (PRI_bTblFileComplete)
                {
                    return;
                }

                if (AppMain.PUB_oIconForm.InvokeRequired)
                {
                    AppMain.PUB_oIconForm.BeginInvoke(new Action(RaiseOnTblFile));
                    return;
                }
                PRI_bTblFileComplete = true;
                AppMain.AppMainEntryOnTbl();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Downloads the table from each URL in turn into omneconfig.tbl.tmp under UPDATEPATH,
        /// keeps the first that completes and renames it over omneconfig.tbl. On no success or any
        /// error it deletes the marker file and still signals completion.
        /// </summary>
        private static void GetTblFileInside()
        {
            PRI_bTblFileComplete = false;
            string targetPath = StringTable.UPDATEPATH + "\\omneconfig.tbl";
            string tempPath = targetPath + ".tmp";
            try
            {
                if (!Directory.Exists(StringTable.UPDATEPATH))
                {
                    Directory.CreateDirectory(StringTable.UPDATEPATH);
                    // Only a folder created here gets its access changed; an existing folder is
                    // left as it is.
                    Updater.MarkAsFullAccess(StringTable.UPDATEPATH, true);
                }
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                bool bFoundAny = false;
                foreach (string url in PRI_oTblUrl)
                {
                    try
                    {
                        // Removes any partial file left by the previous URL before retrying.
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                        request.Timeout = 5000;
                        // Each read may wait up to 10 seconds, longer than for the short version
                        // request.
                        request.ReadWriteTimeout = 10000;
                        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                        using (Stream responseStream = response.GetResponseStream())
                        using (FileStream fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            byte[] buffer = new byte[8192];
                            int bytesRead;
                            while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fileStream.Write(buffer, 0, bytesRead);
                            }
                            fileStream.Flush();
                        }
                        // Any response read to the end counts as success; the content is not
                        // checked here.
                        bFoundAny = true;
                        break;
                    }
                    catch
                    {
                        try
                        {
                            if (File.Exists(tempPath))
                            {
                                File.Delete(tempPath);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (!bFoundAny)
                {
                    // Without the marker, the next CreateRunThisTblVersionFile call finds no
                    // matching version and the download is attempted again.
                    EmptyTblVersionToRun();
                    RaiseOnTblFile();
                    return;
                }
                // The target is deleted first because File.Move fails when the destination exists.
                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }
                File.Move(tempPath, targetPath);
                OmneConnDetails.PUB_bUpdatedTbl = true;
                RaiseOnTblFile();
            }
            catch
            {
                try
                {
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                }
                catch
                {
                }
                EmptyTblVersionToRun();
                RaiseOnTblFile();
            }
        }

        /// <summary>
        /// Decides whether the download can be skipped. If the marker holds the same version, or
        /// the server version is empty and the marker is not, and the downloaded table exists, it
        /// sets bIgnoreTBLFile; otherwise it writes the new version. Example: marker "2.1", server
        /// "2.1" gives skip; server "2.2" rewrites the marker and the download proceeds.
        /// </summary>
        public static void CreateRunThisTblVersionFile(string sVersion, out bool bIgnoreTBLFile)
        {
            bIgnoreTBLFile = false;
            try
            {
                if (!Directory.Exists(StringTable.UPDATEPATH))
                {
                    Directory.CreateDirectory(StringTable.UPDATEPATH);
                    Updater.MarkAsFullAccess(StringTable.UPDATEPATH, true);
                }
                string sRunThisVersionFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_TBL_VER;
                //Check if previous.
                bool bPreviousExist = File.Exists(sRunThisVersionFile);
                if(bPreviousExist)
                {
                    using (StreamReader sr = new StreamReader(sRunThisVersionFile, false))
                    {
                        // Only the first line is compared; the version is written with Write and
                        // no newline.
                        string sRunThisVersion = sr.ReadLine();
                        sr.Close();
                        if ((sRunThisVersion == sVersion) || (String.IsNullOrEmpty(sVersion) && !String.IsNullOrEmpty(sRunThisVersion)))
                        {
                            if (!File.Exists(StringTable.UPDATEPATH + "\\omneconfig.tbl"))
                            {
                                // Marker matches but the table is missing: return without
                                // skipping, so the download proceeds and the marker is left
                                // unchanged.
                                return;
                            }
                            bIgnoreTBLFile = true;
                            OmneConnDetails.PUB_bUpdatedTbl = true;
                            return;
                        }
                    }
                }
                using (StreamWriter sw = new StreamWriter(sRunThisVersionFile, false))
                {
                    // A null version writes nothing, leaving an empty marker file.
                    sw.Write(sVersion);
                    sw.Close();
                }
                // If access cannot be granted on a newly created marker, the marker is removed and
                // the download skipped; for an existing marker the failure is ignored.
                if (!Updater.MarkAsFullAccess(sRunThisVersionFile, false) && !bPreviousExist)
                {
                    EmptyTblVersionToRun();
                    bIgnoreTBLFile = true;
                }
            }
            catch (Exception e)
            {
                // After an exception bIgnoreTBLFile stays false, so the caller goes on to
                // download.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Deletes the marker file so the next version check cannot match; errors are logged.
        /// </summary>
        public static void EmptyTblVersionToRun()
        {
            try
            {
                string sRunThisVersionFile = StringTable.UPDATEPATH + "\\" + RUN_THIS_TBL_VER;
                if(File.Exists(sRunThisVersionFile))
                {
                    File.Delete(sRunThisVersionFile);
                }
            }
            catch(Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }

}
