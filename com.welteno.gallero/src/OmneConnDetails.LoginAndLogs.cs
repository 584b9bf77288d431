/*
 * Builds and sends login requests for the order and market-data channels, assembles the diagnostic
 * text that opens the trace log, and manages the quote refresh timer, all as part of
 * OmneConnDetails. doLogin picks credentials by context, fills an OmneRequestInfo with keyed
 * parameters and hands it to AppMain.PUB_oOmneConn.LoginRequest, whose result UpdateLoginStatus
 * turns into a status line or a fatal message. SetLog picks a free log file name through
 * GetNextLogFile, points tracing at it, then writes the environment summary built by WriteSomeLog
 * and its helpers. The timer methods keep PRI_oTmQuotes in line with the polling or adaptive
 * options and report changes to AppMain.PUB_oMarketStore. Nearly every method catches its own
 * exceptions, so a failing step returns a fallback value instead of stopping the caller.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System.Management;
using com.prideren.omne.omnechannel;
using System.Windows.Forms;
using com.prideren.zenderix;
using com.prideren.omne.cache;
using com.prideren.omne.priceformat;
using com.prideren.welteno.plugin;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace com.welteno.gallero
{
    public partial class OmneConnDetails : Phoenix, WatchCb, RqCb, IUpdateSettings
    {
        #region Login

        /// <summary>
        /// Builds one login request for the channel named by sContext and sends it. The same
        /// request layout is used for every channel; only the credentials and the context string
        /// passed to LoginRequest differ. Any exception is logged and no status update is made.
        /// </summary>
        public void doLogin(string sContext)
        {
            try
            {
                OmneRequestInfo oRequest = new OmneRequestInfo();

                oRequest.PUB_sRequestName = ClientRequests.CLIENT_LOGIN;
                string sUser = null;
                string sPassword = null;

                // IsOrder decides the credential set: when it accepts the context, the order user
                // and password are used, otherwise the MKT user and password.
                if (IsOrder(sContext))
                {
                    sUser = AppMain.PUB_oLoginDetails.sUser;
                    sPassword = AppMain.PUB_oLoginDetails.sPassword;
                }
                else
                {
                    sUser = AppMain.PUB_oLoginDetails.MKT.sUser;
                    sPassword = AppMain.PUB_oLoginDetails.MKT.sPassword;
                }

                // Each OmneRequestParams pairs a numeric key with a string value and is appended
                // to the request in this order; a fresh object is created for every parameter
                // because each one is added to the list.
                OmneRequestParams oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 31003;
                oParam.PUB_sValue = sUser;
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 30004;
                oParam.PUB_sValue = sPassword;
                oRequest.PUB_oRequestParams.Add(oParam);

                // The check reads the order password whatever the context, and it runs after the
                // user and password parameters were added, so a null here drops the half-built
                // request without sending it or updating status.
                if (AppMain.PUB_oLoginDetails.sPassword == null) // no valid password provided...
                    return;

                // After a Login_Price request is built the order password is cleared, so any later
                // doLogin call, in any context, returns at the check above until the password is
                // set again.
                if (sContext == "Login_Price")
                    AppMain.PUB_oLoginDetails.sPassword = null;

                // This parameter and the next carry fixed strings, unlike the following ones,
                // which are read from the machine at call time.
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 31804;
                oParam.PUB_sValue = "17.109.0.0"; // never intend to change this...
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 30002;
                oParam.PUB_sValue = "Welteno Trader Pro";
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 44021;
                // Uses OSInfo.GetVersionString, not the private GetVersionString in this class,
                // which builds a different text from the registry.
                oParam.PUB_sValue = OSInfo.GetVersionString();
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 44020;
                oParam.PUB_sValue = OSInfo.GetOSFullNameWithReleaseId(null);
                oRequest.PUB_oRequestParams.Add(oParam);

                // Two parameters are sent with empty values; they still take up their slots in the
                // request.
                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 30007;
                oParam.PUB_sValue = string.Empty;
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 31805;
                oParam.PUB_sValue = string.Empty;
                oRequest.PUB_oRequestParams.Add(oParam);

                oParam = new OmneRequestParams();
                oParam.PUB_iMnmIdKey = 20013;
                oParam.PUB_sValue = AppMain.PUB_sHostName;
                oRequest.PUB_oRequestParams.Add(oParam);

                // Adds one parameter per MAC address, all under the same key, so the request's
                // parameter count grows with the number of addresses; an empty list adds none.
                for (int i = 0; i < AppMain.PUB_oMacAddress.Count; i++)
                {
                    oParam = new OmneRequestParams();
                    oParam.PUB_iMnmIdKey = 44108;
                    oParam.PUB_sValue = AppMain.PUB_oMacAddress[i];
                    oRequest.PUB_oRequestParams.Add(oParam);
                }

                // Set before the request goes out, so it is already true even when LoginRequest
                // fails or throws.
                AppMain.PUB_bLoginButtonPressed = true;

                // Only a return of exactly 1 counts as success; any other value is reported as a
                // failed connection, which ends the application.
                if (AppMain.PUB_oOmneConn.LoginRequest(oRequest, this, sContext) == 1)
                    UpdateLoginStatus(sContext, true);
                else
                    UpdateLoginStatus(sContext, false);
            }
            catch (Exception rx)
            {
                // Exceptions from building or sending go to the normal log, and UpdateLoginStatus
                // is skipped, so no splash or exit happens on this path.
                AppMain.PUB_oCommonFuns.addToLog(rx);
            }
        }

        /// <summary>
        /// Maps a login context and outcome to user feedback. Success updates the splash screen and
        /// the main frame's login status with a "Login sent" text, meaning the request was sent and
        /// not yet answered. Failure shows an error message and exits the application. A context
        /// that matches no case does nothing.
        /// </summary>
        private void UpdateLoginStatus(string sLoginType, bool bSuccess)
        {
            try
            {
                string sFailure = null;

                // Each case differs only in its text; adding a channel needs a new case here, or
                // its result is ignored.
                switch (sLoginType)
                {
                    case "Login_Repository":
                        if (!bSuccess)
                            sFailure = "Repository connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to repository channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to repository channel...", string.Empty, false, false);
                        }
                        break;

                    case "Login_Order":
                        if (!bSuccess)
                            sFailure = "Order connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to order channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to order channel...", string.Empty, false, false);
                        }
                        break;

                    case "Login_EventTrade":
                        if (!bSuccess)
                            sFailure = "EventTrade connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to event trade channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to event trade channel...", string.Empty, false, false);
                        }
                        break;

                    case "Login_History":
                        if (!bSuccess)
                            sFailure = "History connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to history channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to history channel...", string.Empty, false, false);
                        }
                        break;

                    case "Login_Price":
                        if (!bSuccess)
                            sFailure = "Price connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to price channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to price channel...", string.Empty, false, false);
                        }
                        break;

                    case "Login_RMS":
                        if (!bSuccess)
                            sFailure = "RMS connection failed.";
                        else
                        {
                            SplashScreen.SetStatus("Login sent to RMS channel...");
                            AppMain.PUB_oMainFrame.UpdateStatusLogin("Login sent to RMS channel...", string.Empty, false, false);
                        }
                        break;
                }

                // sFailure is set only on failure, so success never reaches the exit; the shown
                // message blames either the network or an expired SSL certificate.
                if (sFailure != null)
                {
                    AppMain.pMessage(sFailure + "\nPossible reason is either network failure\nor SSL Certificate expired.", MessageBoxIcon.Error);
                    MainFrame.ApplicationExitNoOSE(true);
                }
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
            }
        }

        #endregion

        #region Logs

        /// <summary>
        /// get the time since boot
        /// </summary>
        /// <returns></returns>
        private string GetSysOnTime()
        {
            try
            {
                string sWhen = string.Empty;

                // GetTickCount64 gives milliseconds since boot; TimeSpan splits them into days,
                // hours, minutes and seconds.
                TimeSpan oTimeSpan = TimeSpan.FromMilliseconds(User32Local.GetTickCount64());

                // The day part is added only when at least one day has passed, with "day" singular
                // for exactly one.
                if (oTimeSpan.Days == 1)
                    sWhen = "1 day ";
                else if (oTimeSpan.Days > 1)
                    sWhen = oTimeSpan.Days + " days ";

                // E.g. 90,061,000 ms is 1 day, 1 h, 1 min, 1 s, giving "1 day 01:01:01"; under a
                // day, such as 3,723,000 ms, gives "01:02:03".
                sWhen += oTimeSpan.Hours.ToString("00") + ":" + oTimeSpan.Minutes.ToString("00") + ":" + oTimeSpan.Seconds.ToString("00");

                return sWhen;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                return string.Empty;
            }
        }

        /// <summary>
        /// get CPU type
        /// </summary>
        /// <returns></returns>
        public static string GetProcessorName()
        {
            try
            {
                string sProcessor;

                // Reads the name of the first processor entry under HKLM; every failure along the
                // way lands in the catch and returns an empty string.
                RegistryKey oKey = Registry.LocalMachine;
                string sKey = "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
                oKey = oKey.OpenSubKey(sKey);
                    sProcessor = oKey.GetValue("ProcessorNameString").ToString();
                    // Collapses runs of whitespace to single spaces, e.g. "Intel(R)   Core"
                    // becomes "Intel(R) Core".
                    sProcessor = System.Text.RegularExpressions.Regex.Replace(sProcessor, @"\s+", " ");

                return sProcessor;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                return string.Empty;
            }
        }

        /// <summary>
        /// get disk type
        /// </summary>
        /// <returns></returns>
        public static string GetDiskModel()
        {
            try
            {
                // The WMI query filters on disk index 0, so only one drive's model is read.
                ManagementObjectSearcher oManagement = new ManagementObjectSearcher("SELECT Model FROM Win32_DiskDrive where Index=0");
                // Returns from inside the loop on the first result; if the query returns nothing,
                // the empty string below is used.
                foreach (ManagementObject oManage in oManagement.Get())
                    return oManage["Model"] as string;
                return string.Empty;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                // On error this returns null while an empty result returns an empty string; when
                // concatenated into the log line both add no text.
                return null;
            }
        }

        /// <summary>
        /// return available free space on disk
        /// </summary>
        /// <returns></returns>
        public static string GetFreeSpace()
        {
            try
            {
                // DriveInfo is built from the system directory path, so the figures are for the
                // drive holding it.
                DriveInfo oDriveInfo = new DriveInfo(Environment.SystemDirectory);
                    // Side effect: stores the free space in megabytes (bytes / 1024²) in
                    // PUB_dFreeSpaceMB each time the text is requested.
                    PUB_dFreeSpaceMB = oDriveInfo.AvailableFreeSpace / 1048576.0;
                    // Bytes / 1024³ rounded to two places, e.g. 53,687,091,200 bytes gives 51,200
                    // MB and "50.00 GB".
                    double dGb = Math.Round(oDriveInfo.AvailableFreeSpace / 1073741824.0, 2);
                    return dGb.ToString("0.00 GB");
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                return null;
            }
        }

        /// <summary>
        /// Get system time zone
        /// </summary>
        /// <returns></returns>
        public static string GetTimeZone()
        {
            try
            {
                string sTimeZone;

                // The name follows whether daylight saving is in effect right now, so the same
                // machine logs different names across the year.
                if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now))
                    sTimeZone = TimeZone.CurrentTimeZone.DaylightName;
                else
                    sTimeZone = TimeZone.CurrentTimeZone.StandardName;

                // The offset is written as decimal hours, not hours and minutes: +5:30 gives
                // "UTC+05.50", −5:00 gives "UTC-05.00" because the minus sign comes from the
                // number, and zero gives "UTC00.00".
                TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

                if (ts.TotalHours > 0)
                    return sTimeZone + " UTC+" + ts.TotalHours.ToString("00.00");
                else
                    return sTimeZone + " UTC" + ts.TotalHours.ToString("00.00");
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                return string.Empty;
            }
        }

        /// <summary>
        /// write initial entries in the log file related to the supporting software and configuation...
        /// </summary>
        /// <returns></returns>
        private string WriteSomeLog()
        {
            try
            {
                // Builds the block written first into a new log: executable path, program and
                // library versions, OS details, uptime, local time and culture, time zone, CPU,
                // disk, MAC and IP addresses, and RAM. Each line comes from a helper or call that
                // reports its own errors, so one failing probe usually leaves the rest in place;
                // an exception outside the inner try blocks returns an empty string instead.
                StringBuilder oSb = new StringBuilder();

                oSb.Append(Application.ExecutablePath);
                oSb.Append(Environment.NewLine);
                oSb.Append(Environment.NewLine);

                oSb.Append("Welteno Trader Pro 17.109.0.0");
                // The program's bitness comes from OSInfo; the OS bitness is appended separately
                // further down.
                oSb.Append(", " + OSInfo.GetValue(OSInfo.ProgramBits) + "-bit");
                oSb.Append(Environment.NewLine);

                oSb.Append(".NET CLR " + Environment.Version.ToString());
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneVerse ");
                // Each library version is read from the assembly that defines the named type, so
                // the log shows the assembly actually loaded, not a configured value.
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OMNEVerse)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneExceptions ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OMException)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneChannel ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OmneChannel)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneStreamEngine ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OmneStreamEngine)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneCache ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OmneCache)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmneBook ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(OmneBookKeeper)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("OmnePriceFormatLib ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(PriceFormat)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append("ElneVo ");
                oSb.Append(System.Reflection.Assembly.GetAssembly(typeof(ElneVo)).GetName().Version);
                oSb.Append(Environment.NewLine);

                oSb.Append(Environment.NewLine);

                // One ComputerInfo instance feeds the OS name here and the culture and memory
                // figures below.
                ComputerInfo oComputerInfo = new ComputerInfo();
                    oSb.Append(OSInfo.GetOSFullName(oComputerInfo));
                    string sOSServicePack = OSInfo.GetServicePack();
                    // The service pack is appended only when it is present and not the literal
                    // "None".
                    if (!string.IsNullOrEmpty(sOSServicePack) && sOSServicePack != "None")
                        oSb.Append(", " + sOSServicePack);
                    oSb.Append(", " + OSInfo.VersionString);
                    // The private GetVersionString returns either an empty string or text that
                    // starts with ", ", so nothing else is needed here to separate it.
                    oSb.Append(GetVersionString());
                    oSb.Append(", " + OSInfo.GetValue(OSInfo.OSBits) + "-bit");
                    oSb.Append(Environment.NewLine);

                    // A custom format info sets lowercase am/pm for the "tt" part of the time
                    // stamp below; the other patterns come from the invariant defaults of a new
                    // DateTimeFormatInfo.
                    DateTimeFormatInfo oDTFI; oDTFI = new DateTimeFormatInfo(); oDTFI.AMDesignator = "am"; oDTFI.PMDesignator = "pm";

                    oSb.Append("Machine (" + Environment.MachineName + ") has been on for " + GetSysOnTime());
                    oSb.Append(Environment.NewLine);

                    // Six fraction digits are requested, even though system clock resolution may
                    // be coarser.
                    oSb.Append("Current Time is " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss.ffffff tt", oDTFI));

                // A failure here is logged silently and the line continues with the time zone, so
                // only the culture part is lost.
                try
                {
                    oSb.Append(", " + oComputerInfo.InstalledUICulture.Name);
                    // Both literals are parsed and printed with the current culture, so this part
                    // records how that culture handles them.
                    oSb.Append(" (pi=" + Convert.ToDouble("3.14159").ToString() + ", c=" + Convert.ToInt32("299792458").ToString() + ")");
                }
                catch (Exception rx)
                {
                    AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                }

                    oSb.Append(", " + GetTimeZone());
                    oSb.Append(Environment.NewLine);

                    oSb.Append(Environment.NewLine);

                    // The processor name and its separating comma are added only when
                    // GetProcessorName returned text.
                    string sProcessor = GetProcessorName();

                    if (!string.IsNullOrEmpty(sProcessor))
                        oSb.Append(sProcessor + ", ");

                    // SystemInfo supplies the physical core count as a string; it is compared as
                    // text with Environment.ProcessorCount, which counts logical processors.
                    string cpus = SystemInfo.GetNumberOfCPUs();

                    if (!string.IsNullOrEmpty(cpus))
                    {
                        oSb.Append(cpus + "-core");
                        // E.g. cores "4" and ProcessorCount 8 gives "4-core (8-logical)"; equal
                        // counts give just "4-core".
                        if (Environment.ProcessorCount.ToString() != cpus)
                            // c# env returns hyper threads...
                            oSb.Append(" (" + Environment.ProcessorCount + "-logical)");
                    }
                    else
                        oSb.Append(Environment.ProcessorCount + "-cpu");

                    oSb.Append(Environment.NewLine);

                    // The model comes from WMI disk 0, while the free space comes from the drive
                    // holding the system directory.
                    oSb.Append("System Disk: " + GetDiskModel());
                    oSb.Append(" (" + GetFreeSpace() + " available on system drive)");
                    oSb.Append(Environment.NewLine);

                    oSb.Append("MAC Addresses: ");
                    // Comma-separated, with no comma after the last address; an empty list leaves
                    // the label alone.
                    for (int i = 0; i < AppMain.PUB_oMacAddress.Count; i++)
                    {
                        oSb.Append(AppMain.PUB_oMacAddress[i]);

                        if (i < AppMain.PUB_oMacAddress.Count - 1)
                            oSb.Append(", ");
                    }
                    oSb.Append(Environment.NewLine);

                    // A failure reading the host address drops the whole IP line, newline
                    // included, without logging.
                    try
                    {
                        oSb.Append("IP Address: " + OMMisc.OMgetHostAddress());
                        oSb.Append(Environment.NewLine);
                    }
                    catch
                    {
                    }

                    try
                    {
                        oSb.Append("RAM: ");
                        double dRAM = oComputerInfo.TotalPhysicalMemory;
                        double dRam_Avail = oComputerInfo.AvailablePhysicalMemory;
                        oSb.Append(Math.Round(dRAM / Math.Pow(1024, 3), 2).ToString("0.00") + " GB");
                        // Used share = (total − available) / total × 100, truncated: 16 GiB total
                        // with 4 GiB available gives "16.00 GB, 75% used".
                        oSb.Append(", " + (int)((dRAM - dRam_Avail) / dRAM * 100) + "% used");
                    }
                    catch (Exception rx)
                    {
                    AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                    }

                    oSb.Append(Environment.NewLine);

                return oSb.ToString();
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return string.Empty;
            }
        }

        /// <summary>
        /// better implementation of GetVersionString to address version numbering issues with windows 20H2 update and latest releases of .NET OS...
        /// </summary>
        /// <returns></returns>
        private string GetVersionString()
        {
            try
            {
                // Builds an OS release text from HKLM\SOFTWARE\Microsoft\Windows
                // NT\CurrentVersion, e.g. ", Version 20H2 (OS Build 19042.633)". Any exception
                // returns an empty string.
                string sVer;
                string sVer1 = string.Empty;

                // a sample version string with this method...
                // "Version 20H2 (OS Build 19042.633)"

                using (RegistryKey oKey = Registry.LocalMachine)
                using (RegistryKey oRegKey = oKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    // If the key cannot be opened, sVer1 stays empty and the method returns "".
                    if (oRegKey != null)
                    {
                        //version number
                        sVer = oRegKey.GetValue("DisplayVersion") as string;
                        // DisplayVersion is preferred; ReleaseId is read only when DisplayVersion
                        // is absent. Either value is also passed to OSInfo.SetReleaseID.
                        if (sVer != null)
                        {
                            sVer1 += "Version " + sVer;
                            OSInfo.SetReleaseID(sVer);
                        }
                        else
                        {
                            sVer = oRegKey.GetValue("ReleaseId") as string;
                            if (sVer != null)
                            {
                                sVer1 += "Version " + sVer;
                                OSInfo.SetReleaseID(sVer);
                            }
                        }

                        //build number
                        sVer = oRegKey.GetValue("CurrentBuild") as string;
                        // Opens the parenthesis only when CurrentBuild exists; the UBR step below
                        // adds the closing parenthesis in every branch.
                        if (sVer != null)
                            sVer1 += " (OS Build " + sVer;

                        //minor build number
                        object oMVer = oRegKey.GetValue("UBR");
                        // UBR is converted to an integer, so a value that cannot be converted ends
                        // the text with ")" and no minor build.
                        try
                        {
                            if (oMVer != null)
                                sVer1 += "." + Convert.ToInt32(oMVer).ToString() + ")";
                            else
                                sVer1 += ")";
                        }
                        catch
                        {
                            sVer1 += ")";
                        }
                    }
                }

                // The ", " prefix is added only to non-empty text, so callers can append the
                // result directly.
                if (sVer1.Length > 0)
                    return ", " + sVer1;

                return sVer1;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns only the ReleaseId in parentheses with a leading space, e.g. " (2004)", or an
        /// empty string when the key or value is missing or reading fails.
        /// </summary>
        public static string GetVersionStringWin10()
        {
            try
            {
                string sVer;

                // a sample version string with this method...
                // " (2004)"

                using (RegistryKey oKey = Registry.LocalMachine)
                using (RegistryKey oRegKey = oKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    if (oRegKey != null)
                    {
                        //version number
                        sVer = oRegKey.GetValue("ReleaseId") as string;
                        if (sVer != null)
                            return " (" + sVer + ")";
                    }
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// write login details of the order and market data connections along with key environment details
        /// </summary>
        /// <returns></returns>
        private string WriteSomeLoginLog()
        {
            try
            {
                // Describes the order and market-data connections as configured for this session,
                // followed by text from SplashScroll.GetSomeData(true). When login details are
                // missing, only that trailing text and its blank lines are returned.
                StringBuilder oSb = new StringBuilder();

                // A null PUB_oLoginDetails skips both connection sections entirely rather than
                // showing them as disabled.
                if (AppMain.PUB_oLoginDetails != null)
                {
                    oSb.Append(Environment.NewLine);

                    // A denied order channel is still listed, marked "disabled", with no
                    // credentials shown.
                    if (!PRI_bDenyOrder)
                    {
                        oSb.Append(Environment.NewLine);
                        oSb.AppendLine("[Orders]");
                        oSb.Append("User: ");
                        oSb.Append(AppMain.PUB_oLoginDetails.sUser);
                        oSb.Append(Environment.NewLine);
                        oSb.Append("System: ");
                        oSb.Append(AppMain.PUB_oLoginDetails.sSystem);
                        oSb.Append(Environment.NewLine);
                        oSb.Append("Gateway: ");
                        oSb.Append(AppMain.PUB_oLoginDetails.sGateway);
                        oSb.Append(Environment.NewLine);
                        if (AppMain.PUB_oLoginDetails.bSelLoad)
                        {
                            oSb.Append("Selective Load [On]");
                            oSb.Append(Environment.NewLine);
                        }
                    }
                    else
                    {
                        oSb.Append(Environment.NewLine);
                        oSb.AppendLine("[Orders] - disabled");
                        oSb.Append(Environment.NewLine);
                    }

                    // Market data takes its user from the login details but its system and gateway
                    // from ConfiguationSettings.MKT.
                    if (!PRI_bDenyData)
                    {
                        oSb.Append(Environment.NewLine);
                        oSb.AppendLine("[Market Data]");
                        oSb.Append("User: ");
                        oSb.Append(AppMain.PUB_oLoginDetails.MKT.sUser);
                        oSb.Append(Environment.NewLine);
                        oSb.Append("System: ");
                        oSb.Append(ConfiguationSettings.MKT.SYSTEM);
                        oSb.Append(Environment.NewLine);
                        oSb.Append("Gateway: ");
                        // With PRI_bClient set, the gateway line names this machine and the
                        // configured MKT gateway is shown as the repository gateway on an extra
                        // line.
                        if (PRI_bClient)
                        {
                            oSb.Append("R | Trader Pro (on this machine)");
                            oSb.Append(Environment.NewLine);
                            oSb.Append("Gateway (Repository): " + ConfiguationSettings.MKT.GATEWAY);
                            oSb.Append(Environment.NewLine);
                        }
                        else
                        {
                            oSb.Append(ConfiguationSettings.MKT.GATEWAY);
                            oSb.Append(Environment.NewLine);
                        }

                        if (PRI_bHost)
                        {
                            oSb.Append("Allow Plug-ins [On]");
                            oSb.Append(Environment.NewLine);
                        }
                    }
                    else
                    {
                        oSb.Append(Environment.NewLine);
                        oSb.AppendLine("[Market Data] - disabled");
                        oSb.Append(Environment.NewLine);
                    }
                }

                // This trailing part is written even when the login details are null.
                oSb.Append(Environment.NewLine);
                oSb.Append(SplashScroll.GetSomeData(true)).ToString();
                oSb.Append(Environment.NewLine);
                oSb.Append(Environment.NewLine);

                return oSb.ToString();
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists the variables in the set named by sEnv, one "key = value" line each.
        /// </summary>
        private string WriteEnvLog(string sEnv)
        {
            try
            {
                StringBuilder oSb = new StringBuilder();

                oSb.Append("Environment Variables:");
                oSb.Append(Environment.NewLine);
                // The fetch sits inside this try, so a failing OMgetEnvSet call, or a failure
                // part-way through the loop, keeps any lines already written and adds an error
                // line instead of losing the block.
                try
                {
                    IDictionary v = OMMisc.OMgetEnvSet(sEnv);
                    foreach (DictionaryEntry dicEntry in v)
                    {
                        oSb.Append(dicEntry.Key.ToString() + " = " + dicEntry.Value.ToString());
                        oSb.Append(Environment.NewLine);
                    }
                }
                catch
                {
                    oSb.Append("Error reading variables...");
                    oSb.Append(Environment.NewLine);
                }

                return oSb.ToString();
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return string.Empty;
            }
        }

        /// <summary>
        /// write version numbers of the supporting software and configuation immediately after ECU
        /// </summary>
        /// <returns></returns>
        private string WriteSomeLoginLog2()
        {
            try
            {
                // Returns the same SplashScroll text as WriteSomeLoginLog, with a single newline
                // before it and two after, and no connection details.
                return "\n" + SplashScroll.GetSomeData(true).ToString() + "\n\n";
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return string.Empty;
            }
        }

        /// <summary>
        /// Get environment variables...
        /// </summary>
        /// <returns></returns>
        private string GetEnvLog()
        {
            try
            {
                StringBuilder oSb = new StringBuilder();

                oSb.Append(Environment.NewLine);
                oSb.Append(Environment.NewLine);
                oSb.Append("Environment Variables:");
                oSb.Append(Environment.NewLine);

                // Unlike WriteEnvLog, the set is fetched outside the inner try, so a failure here
                // goes to the outer catch and the method returns an empty string.
                IDictionary v = OMMisc.OMgetEnvSet();
                // An error while listing keeps the lines already written and adds the error text;
                // the two closing newlines are added in both cases.
                try
                {
                    foreach (DictionaryEntry dicEntry in v)
                    {
                        oSb.Append(dicEntry.Key.ToString() + " = " + dicEntry.Value.ToString());
                        oSb.Append(Environment.NewLine);
                    }
                }
                catch
                {
                    oSb.Append("Error reading variables...");
                }
                oSb.Append(Environment.NewLine);
                oSb.Append(Environment.NewLine);

                return oSb.ToString();
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return string.Empty;
            }
        }

        /// <summary>
        /// normal log...
        /// </summary>
        /// <param name="sLog"></param>
        public static void Log(string sLog)
        {
            try
            {
                // Writes unconditionally, ignoring PUB_bEnableLogging; each line is prefixed with
                // the process id tag set in SetLog and a local time stamp in " <MM/dd
                // HH:mm:ss.fff> " form. Errors are swallowed.
                OMMisc.OMtrace(ConfiguationSettings.PROC_ID + DateTime.Now.ToString(" <MM/dd HH:mm:ss.fff> ") + sLog);
            }
            catch
            {
            }
        }

        /// <summary>
        /// log only if the flag to log is enabled...
        /// </summary>
        /// <param name="sLog"></param>
        public static void LogIfEnabled(string sLog)
        {
            try
            {
                // Same prefix as Log, but nothing is written unless PUB_bEnableLogging is set.
                if (AppMain.PUB_bEnableLogging)
                    OMMisc.OMtrace(ConfiguationSettings.PROC_ID + DateTime.Now.ToString(" <MM/dd HH:mm:ss.fff> ") + sLog);
            }
            catch
            {
            }
        }

        /// <summary>
        /// log only if flag is enabled with dump of the given OMNM...
        /// </summary>
        /// <param name="oMnm"></param>
        public static void LogIfEnabled(OMNM oMnm)
        {
            try
            {
                // Checked before OMdump runs, so the dump is built only when it will be written.
                if (!AppMain.PUB_bEnableLogging)
                    return;

                StringBuilder sb = new StringBuilder();
                // The message's dump is written after two blank lines so it starts on its own line
                // under the time stamp.
                oMnm.OMdump(sb);

                OMMisc.OMtrace(ConfiguationSettings.PROC_ID + DateTime.Now.ToString(" <MM/dd HH:mm:ss.fff> ")
                    + Environment.NewLine + Environment.NewLine + sb.ToString() + Environment.NewLine);
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// this method internally delegates "fire market data on timer" requests...
        /// </summary>
        /// <returns>true indicates that this methods actually woudl have started a new timer request</returns>
        public bool StartTmQuotes()
        {
            try
            {
                // With IS_AGGREGATED set the timer is never touched here and false is returned.
                if (ConfiguationSettings.IS_AGGREGATED)
                    return false;

                // Adaptive mode takes priority over the polling options: the interval is forced to
                // 1000 ms on every call, and the store is notified only when the timer actually
                // goes from off to on.
                if (PRI_bAdaptiveOn)
                {
                    PRI_oTmQuotes.Interval = 1000;
                    if (!PRI_oTmQuotes.Enabled)
                    {
                        PRI_oTmQuotes.Enabled = true;
                        AppMain.PUB_oMarketStore.OnQuoteTimerChanged(true);
                        return true;
                    }
                    return false;
                }

                // Polled mode starts the timer at PollFrequency only if it is off; a running timer
                // keeps its current interval and the method returns false.
                if (AppMain.PUB_oGlobalOptions.Polled && !PRI_oTmQuotes.Enabled)
                {
                    PRI_oTmQuotes.Interval = AppMain.PUB_oGlobalOptions.PollFrequency;
                    PRI_oTmQuotes.Enabled = true;
                    AppMain.PUB_oMarketStore.OnQuoteTimerChanged(true);
                    return true;
                }
                return false;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return false;
            }
        }

        /// <summary>
        /// this method is internally invoked to disable timered frame display...
        /// </summary>
        /// <returns></returns>
        private bool StopTmQuotes()
        {
            try
            {
                // Returns true only when the timer was running and is now stopped, so callers
                // notify the store just on a real change.
                if (!(PRI_oTmQuotes.Enabled)) return false;
                PRI_oTmQuotes.Enabled = false;
                return true;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
                return false;
            }
        }

        /// <summary>
        /// this method is publicly available to manage timered frame display...
        /// </summary>
        public void UpdateTmQuotes()
        {
            try
            {
                // Acts only when the Polled option and the timer state disagree; otherwise only
                // the interval is brought in line.
                if (AppMain.PUB_oGlobalOptions.Polled != PRI_oTmQuotes.Enabled)
                {
                    if (AppMain.PUB_oGlobalOptions.Polled)
                    {
                        // A true result means StartTmQuotes has already sent
                        // OnQuoteTimerChanged(true); this line sends it once more.
                        if (StartTmQuotes())
                            AppMain.PUB_oMarketStore.OnQuoteTimerChanged(true);
                    }
                    else
                    {
                        if (StopTmQuotes())
                            AppMain.PUB_oMarketStore.OnQuoteTimerChanged(false);
                    }
                }
                else
                {
                    // Runs whenever option and timer state agree, including while adaptive mode
                    // has set 1000 ms, in which case the interval is replaced by PollFrequency.
                    if (AppMain.PUB_oGlobalOptions.PollFrequency != PRI_oTmQuotes.Interval)
                        PRI_oTmQuotes.Interval = AppMain.PUB_oGlobalOptions.PollFrequency;
                }
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
            }
        }

        /// <summary>
        /// Switches between adaptive refresh and the option-driven timer. Unlike StartTmQuotes, the
        /// adaptive branch does not check IS_AGGREGATED.
        /// </summary>
        private void UpdateTmQuotes(bool bAdaptiveOn)
        {
            try
            {
                // Enables before setting the interval, notifying the store only on the off-to-on
                // change; turning adaptive off hands control to the polling options, which may
                // leave the timer running.
                if (bAdaptiveOn)
                {
                    if (!PRI_oTmQuotes.Enabled)
                    {
                        PRI_oTmQuotes.Enabled = true;
                        AppMain.PUB_oMarketStore.OnQuoteTimerChanged(true);
                    }
                    PRI_oTmQuotes.Interval = 1000;
                }
                else
                {
                    UpdateTmQuotes();
                }
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLog(rx);
            }
        }

        #region others

        /// <summary>
        /// this method resets all important classwide flags while closing the application
        /// </summary>
        private void ResetClosure()
        {
            try
            {
                // Returns the class's connection state to its initial values when the application
                // closes.
                PRI_iCount = 0;
                // The timers are disabled in their own try so that a failure there does not skip
                // the flag resets below.
                try
                {
                    PRI_oTimer.Enabled = false;
                    PRI_oLoginTimer.Enabled = false;
                }
                catch { }

                PRI_iRMSStatus = 0;
                PRI_iINTStatus = 0;
                PRI_iHisStatus = 0;
                PRI_iMarketStatus = 0;
                PRI_iIndStatus = 0;
                PRI_iRepStatus = 0;
                PRI_bRMSReCxt = false;

                PRI_bYellowLED = false;
                PRI_iBuffered = 0L;

                PRI_iBRDQueuedSecs = 0;
                PRI_iA_BRDQueuedSecs2 = 0;
                PRI_iA_BRDQueuedSecs = 0;
                PRI_iRMSQueuedSecs = 0;

                // The show flags go back to true and the polling flags to false, the opposite
                // defaults from the counters above.
                PRI_bINTShow = true;
                PRI_bBRDShow = true;
                PRI_bRMSShow = true;
                PRI_bHISShow = true;

                PRI_bBRDPolled = false;
                PRI_bOBPolled = false;
                PRI_bCHPolled = false;
                PRI_bChannelInfo = false;

            }
            catch
            {
            }
        }


        /// <summary>
        /// show login in progress status in splash as well as login status in form, both comes in two line format open to so much of freedom
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="sLogPfx"></param>
        /// <param name="bAlsoMainWindow"></param>
        public static void UpdateSplashStatus(string sMessage, string sLogPfx = "", bool bAlsoMainWindow = false)
        {
            try
            {
                // The splash screen is always updated; the message then goes either to the log or
                // to the main window, never both.
                SplashScreen.SetStatus(sMessage);
                // The log path depends on PUB_bEnableLogging, so with logging off a message not
                // sent to the main window is only shown on the splash.
                if (!bAlsoMainWindow)
                {
                    LogIfEnabled(sLogPfx + sMessage);
                }
                else
                {
                    AppMain.PUB_oMainFrame.UpdateStatusLogin(sMessage, sLogPfx, false, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// function to identify the log file and give it an increment of number if the prior one exists already...
        /// </summary>
        /// <returns></returns>
        private static string GetNextLogFile()
        {
            try
            {
                // At most 100 names are tried: the base name, then the base name with 2 up to 100
                // appended.
                const int MAX = 100;

                string sNextName = "Welteno Trader Pro";

                Stream s;
                // A name counts as free when its ".cur.txt" file can be opened for writing;
                // OpenWrite creates the file if it is missing, so the probe leaves that file in
                // place.
                for (int i = 1; i <= MAX; i++)
                {
                    s = null;
                    try
                    {
                        // Returns the name without the ".cur.txt" suffix; callers add the log path
                        // themselves.
                        s = File.OpenWrite(StringTable.LOGPATH + sNextName + ".cur.txt");
                        if (s != null)
                            s.Close();
                        return sNextName;
                    }
                    catch (Exception rx)
                    {
                        if (s != null)
                            s.Close();
                        
                        // Only the failure on the last attempt is logged and kept in
                        // LOG_EXCEPTION, which SetLog then shows to the user.
                        if (i == MAX)
                        {
                            AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                            ConfiguationSettings.LOG_EXCEPTION = rx.Message;
                        }
                        
                        // E.g. if the first two names are in use, i=1 moves to suffix 2, i=2 to
                        // suffix 3, and i=3 returns the name ending in 3.
                        sNextName = "Welteno Trader Pro" + (i + 1).ToString();
                    }
                }

                // Reached only after all 100 names failed.
                return null;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                return null;
            }
        }

        /// <summary>
        /// function to turn on automatic logging into the next available log file in the logs path...
        /// </summary>
        public void SetLog()
        {
            try
            {
                try
                {
                    // The process id tag is set first, so Log and LogIfEnabled carry it even when
                    // automatic logging is skipped or fails below.
                    ConfiguationSettings.PROC_ID = "[" + Process.GetCurrentProcess().Id.ToString() + "]";
                }
                catch
                {
                }

                //for debugging purposes...
                if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
                    return;

                // A folder that cannot be created ends automatic logging with a message telling
                // the user to create a log manually.
                try
                {
                    if (!Directory.Exists(StringTable.LOGPATH))
                        Directory.CreateDirectory(StringTable.LOGPATH);
                }
                catch (Exception rx)
                {
                    AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                    ConfiguationSettings.LOG_EXCEPTION = rx.Message;
                    AppMain.pMessage("Automatic log file creation failed." + "\n\n" + rx.Message + "\n\n" + "Click on 'Log' in the login screen to create log if needed");
                    return;
                }

                // The chosen name is stored in AUTO_LOG_FILE even when null, and a null result
                // shows the last probe error saved by GetNextLogFile.
                if ((ConfiguationSettings.AUTO_LOG_FILE = GetNextLogFile()) == null)
                {
                    AppMain.pMessage("Automatic log file creation failed." + "\n\n" + ConfiguationSettings.LOG_EXCEPTION + "\n\n" + "Click on 'Log' in the login screen to create log if needed");
                    return;
                }

                try
                {
                    // The trace file is set before tracing is enabled, and it is given the base
                    // name without the ".cur.txt" suffix that GetNextLogFile probed.
                    OMMisc.OMsetTraceFile(StringTable.LOGPATH + ConfiguationSettings.AUTO_LOG_FILE);
                    OMMisc.OMenableTracingLog();
                }
                catch (Exception rx)
                {
                    AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
                    ConfiguationSettings.LOG_EXCEPTION = rx.Message;
                    AppMain.pMessage("Auto log failed." + "\n\n" + rx.Message + "\n\n" + "Click ECL during login to create manually");
                    return;
                }

                // These flags are set only after tracing is successfully enabled, so LogIfEnabled
                // stays silent whenever any earlier step returned.
                AppMain.PUB_bEnableLogging = true;
                ConfiguationSettings.IS_AUTO_LOG_SET = true;
                // Sets the trace line limit to 18,000 lines before the first entry is written.
                OMMisc.OMsetTraceMaxLines(18000L);
                // The environment block from WriteSomeLog becomes the first entry of the new log.
                Log(WriteSomeLog());
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
            }
        }

        /// <summary>
        /// this function resets time based stat for buffer and turns the green...
        /// </summary>
        public static void ResetYellowLED()
        {
            try
            {
                // Clears the same two values that ResetClosure resets, without touching the
                // channel statuses or timers.
                PRI_bYellowLED = false;
                PRI_iBuffered = 0L;
            }
            catch (Exception rx)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(rx, true);
            }
        }

        #endregion
    }

}
