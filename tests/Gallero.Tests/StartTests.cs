using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The start: the login window with the systems of omneconfig.tbl, its own checks, the licence
    /// refusal through stubs/server, and behind a test-granted licence the completed login. The
    /// program runs in a process of its own (each way out of it kills its process) and needs a
    /// display (tests/run.sh starts Xvfb when none is set); its settings name the server's fixed
    /// ports on 127.0.0.1, so the server runs here on its defaults.
    /// </summary>
    public class StartTests : IDisposable
    {
        private static readonly string PRI_sDir = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
        private readonly Server PRI_oServer;

        public StartTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(PRI_sDir, "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// False once a launcher run of the test ended before its last result (LauncherFact then
        /// runs the failed test once more); relogin's ends with the program's own exit.
        /// </summary>
        internal static bool PUB_bEnded = true;

        /// <summary>
        /// Runs the launcher or the program as RunOnce does and notes a launcher run that did not end.
        /// </summary>
        internal static Dictionary<string, string> Run(string sArgs, int iSeconds, Func<Dictionary<string, string>, bool> oDone = null)
        {
            Dictionary<string, string> oResults = RunOnce(sArgs, iSeconds, oDone);
            if (sArgs.StartsWith("GalleroLauncher.exe") && !sArgs.StartsWith("GalleroLauncher.exe relogin") && !oResults.ContainsKey("end"))
                PUB_bEnded = false;
            return oResults;
        }

        /// <summary>
        /// Runs mono on the arguments in the test output folder until it ends or the time is up,
        /// then kills it; returns the "RESULT what: answer" lines it printed.
        /// </summary>
        private static Dictionary<string, string> RunOnce(string sArgs, int iSeconds, Func<Dictionary<string, string>, bool> oDone = null)
        {
            Dictionary<string, string> oResults = new Dictionary<string, string>();
            ProcessStartInfo oInfo = new ProcessStartInfo("mono", sArgs);
            oInfo.WorkingDirectory = PRI_sDir;
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;
            oInfo.RedirectStandardError = true;
            oInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process oProcess = new Process { StartInfo = oInfo })
            {
                oProcess.OutputDataReceived += (o, e) =>
                {
                    if (e.Data != null && e.Data.StartsWith("RESULT "))
                    {
                        int i = e.Data.IndexOf(": ");
                        lock (oResults)
                            oResults[e.Data.Substring(7, i - 7)] = e.Data.Substring(i + 2);
                    }
                };
                oProcess.ErrorDataReceived += (o, e) => { };
                oProcess.Start();
                oProcess.BeginOutputReadLine();
                oProcess.BeginErrorReadLine();
                Stopwatch oWatch = Stopwatch.StartNew();
                while (!oProcess.WaitForExit(250) && oWatch.Elapsed.TotalSeconds < iSeconds)
                {
                    lock (oResults)
                        if (oDone != null && oDone(oResults))
                            break;
                }
                if (!oProcess.HasExited)
                    oProcess.Kill();
                // only the untimed wait waits for the output read to end too
                if (oProcess.WaitForExit(5000))
                    oProcess.WaitForExit();
            }
            return oResults;
        }

        private static string Result(Dictionary<string, string> oResults, string sWhat)
        {
            string sAnswer;
            return oResults.TryGetValue(sWhat, out sAnswer) ? sAnswer : "(no " + sWhat + " result)";
        }

        private static OMNM Request(string sSide, string sType, string sPrice)
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(54008, "A1001");
            oRq.OMaddData(10101, "CME");
            oRq.OMaddData(10100, "ESZ6");
            oRq.OMaddData(12004, "1");
            oRq.OMaddData(12003, sSide);
            oRq.OMaddData(12008, sType);
            if (sPrice != null)
                oRq.OMaddData(10306, sPrice);
            return oRq;
        }

        [LauncherFact]
        public void LoginShowsTheSystemsAndRefusesAnEmptyUserOrPassword()
        {
            Dictionary<string, string> oResults = Run("GalleroLauncher.exe checks", 120);
            Assert.Equal("Local", Result(oResults, "shown"));
            Assert.Equal("Please enter proper User ID", Result(oResults, "no user"));
            Assert.Equal("Password is empty", Result(oResults, "no password"));
        }

        /// <summary>
        /// A splash asked to close right after it is shown, before its thread has made the window,
        /// still fades out and closes.
        /// </summary>
        [LauncherFact]
        public void SplashClosedAsSoonAsItIsShownCloses()
        {
            Dictionary<string, string> oResults = Run("GalleroLauncher.exe splash", 90);
            Assert.Equal("Local", Result(oResults, "shown"));
            Assert.Equal("closed", Result(oResults, "splash"));
        }

        /// <summary>
        /// Started as a user starts it, with the login on the command line: the licence server
        /// refuses, the verse fails with 13 and the program says the connection failed (its trace
        /// tells why), then waits for the user.
        /// </summary>
        [LauncherFact]
        public void LoginEndsWithTheLicenceRefusal()
        {
            string sTrace = Path.Combine(Path.GetTempPath(), "gallero-test-" + Guid.NewGuid().ToString("N"));
            string sText = string.Empty;
            bool bExited = true;
            Run("\"Welteno Trader Pro.exe\" /usr=demo /pwd=demo /sys=Local /gwy=local-no-ssl /log=" + sTrace, 60, r =>
            {
                try
                {
                    using (FileStream oStream = new FileStream(sTrace + ".cur.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        sText = new StreamReader(oStream).ReadToEnd();
                }
                catch (IOException)
                {
                }
                if (!sText.Contains("Creation Error"))
                    return false;
                // the program stays up behind its "Connection Failed." message
                Thread.Sleep(1000);
                bExited = false;
                return true;
            });
            File.Delete(sTrace + ".cur.txt");
            Assert.Contains("Creation Error: com.prideren.omne.om.OMException: 13 (permission denied) OMNEVerse.initOMNEVerse", sText);
            Assert.Contains("OM First Error: 13", sText);
            Assert.False(bExited);
        }

        [LauncherFact]
        public void LicensedLoginCompletesAndOpensTheMainWindow()
        {
            // a working limit order and a filled market order for the login to load
            User oDemo = PRI_oServer.Data.FindUser("demo");
            string sError;
            Assert.NotNull(PRI_oServer.Book.Place(oDemo, Request("B", "L", "6000"), out sError));
            Assert.NotNull(PRI_oServer.Book.Place(oDemo, Request("S", "M", null), out sError));
            Dictionary<string, string> oResults = Run("GalleroLauncher.exe licensed", 180);
            Assert.Equal("Local", Result(oResults, "shown"));
            Assert.Equal(string.Empty, Result(oResults, "pressed"));
            string sComplete = Result(oResults, "complete");
            string[] sLoaded = sComplete.Split(' ');
            Assert.True(sLoaded.Length == 4, sComplete);
            Assert.True(int.Parse(sLoaded[0]) > 0, "accounts: " + sComplete);
            Assert.True(int.Parse(sLoaded[1]) > 0, "orders: " + sComplete);
            Assert.True(int.Parse(sLoaded[2]) > 0, "positions: " + sComplete);
            Assert.Equal("True", sLoaded[3]);
        }
    }
}
