using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.prideren.omne.om;
using com.welteno.gallero;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only: grants the licence in the program's domain, as a licence server that grants would.
    /// </summary>
    class TestLicence : OMPrimal
    {
        internal static void Grant()
        {
            PRO_bLicensed = true;
        }
    }

    /// <summary>
    /// Test-only launcher: starts the program beside it (so it finds its data files) in a domain of
    /// its own, optionally behind a test-granted licence, works its login window on its UI thread and
    /// prints what it sees as "RESULT ..." lines. Every way out of the program kills the process, so
    /// the tests run this in a process of its own.
    ///   GalleroLauncher.exe checks      - the login's own checks on an empty user, then password
    ///   GalleroLauncher.exe licensed    - demo/demo behind the licence, up to the completed login
    ///   GalleroLauncher.exe risk USER PROBE... - USER/USER behind the licence, then each RiskProbes probe
    /// </summary>
    public static class Launcher
    {
        private static AppDomain PRI_oDomain;

        public static int Main(string[] sArgs)
        {
            string sDir = Path.GetDirectoryName(typeof(Launcher).Assembly.Location);
            PRI_oDomain = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = sDir });
            if (sArgs[0] != "checks")
                PRI_oDomain.DoCallBack(TestLicence.Grant);
            Thread oThread = new Thread(() => PRI_oDomain.ExecuteAssembly(Path.Combine(sDir, "Welteno Trader Pro.exe")));
            oThread.IsBackground = true;
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Start();

            Result("shown", Wait(LoginShown, 60));
            if (sArgs[0] == "checks")
            {
                Result("no user", Wait(PressLogin, 10, "", "demo"));
                Result("no password", Wait(PressLogin, 10, "demo", ""));
            }
            else if (sArgs[0] == "risk")
            {
                Result("pressed", Wait(PressLogin, 10, sArgs[1], sArgs[1]));
                for (int i = 2; i < sArgs.Length; i++)
                    Result(sArgs[i], Wait(RiskProbes.Probe, 90, sArgs[i]));
            }
            else
            {
                Result("pressed", Wait(PressLogin, 10, "demo", "demo"));
                Result("complete", Wait(LoginComplete, 90));
            }
            System.Console.Out.Flush();
            Process.GetCurrentProcess().Kill();
            return 0;
        }

        private static void Result(string sWhat, string sAnswer)
        {
            System.Console.WriteLine("RESULT " + sWhat + ": " + sAnswer);
            System.Console.Out.Flush();
        }

        /// <summary>
        /// Runs a probe in the program's domain until it answers (non-null) or the time is up.
        /// </summary>
        private static string Wait(CrossAppDomainDelegate oProbe, int iSeconds, params string[] sArgs)
        {
            PRI_oDomain.SetData("args", sArgs);
            Stopwatch oWatch = Stopwatch.StartNew();
            while (oWatch.Elapsed.TotalSeconds < iSeconds)
            {
                PRI_oDomain.SetData("answer", null);
                try
                {
                    PRI_oDomain.DoCallBack(oProbe);
                }
                catch (Exception oEx)
                {
                    return oEx.GetType().Name + " " + oEx.Message;
                }
                string sAnswer = (string)PRI_oDomain.GetData("answer");
                if (sAnswer != null)
                    return sAnswer;
                Thread.Sleep(250);
            }
            return "timed out";
        }

        // ---- run inside the program's domain ----

        private static void Answer(string sAnswer)
        {
            AppDomain.CurrentDomain.SetData("answer", sAnswer);
        }

        private static object Field(object oObj, string sName)
        {
            return typeof(Login).GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oObj);
        }

        /// <summary>
        /// Answers the systems the login window offers once it is up.
        /// </summary>
        private static void LoginShown()
        {
            Login oLogin = AppMain.PUB_oLoginWindow;
            if (oLogin == null || !oLogin.IsHandleCreated)
                return;
            Answer((string)oLogin.Invoke(new Func<string>(() =>
            {
                if (!oLogin.Visible)
                    return null;
                ComboBox oSystems = (ComboBox)Field(oLogin, "PRI_oCbSystem");
                if (oSystems.Items.Count == 0)
                    return null;
                object[] oItems = new object[oSystems.Items.Count];
                oSystems.Items.CopyTo(oItems, 0);
                return string.Join(",", oItems);
            })));
        }

        /// <summary>
        /// Types the user and password of args into the login's panes (the market data pane too when
        /// it is open), presses Login and answers the message the login shows.
        /// </summary>
        private static void PressLogin()
        {
            string[] sArgs = (string[])AppDomain.CurrentDomain.GetData("args");
            Login oLogin = AppMain.PUB_oLoginWindow;
            Answer((string)oLogin.Invoke(new Func<string>(() =>
            {
                ((TextBox)Field(oLogin, "PRI_oTxtUserId")).Text = sArgs[0];
                ((TextBox)Field(oLogin, "PRI_oTxtPassword")).Text = sArgs[1];
                Login oMkt = (Login)Field(oLogin, "PRI_oMktLogin");
                if (oMkt != null && oMkt.Visible)
                {
                    ((TextBox)Field(oMkt, "PRI_oTxtUserId")).Text = sArgs[0];
                    ((TextBox)Field(oMkt, "PRI_oTxtPassword")).Text = sArgs[1];
                }
                typeof(Login).GetMethod("doLogin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oLogin, null);
                Label oFailed = (Label)Field(oLogin, "PRI_oLblFailed");
                return oFailed.Visible ? oFailed.Text : string.Empty;
            })));
        }

        /// <summary>
        /// Once the login is complete, answers what it loaded: accounts, orders, positions and
        /// whether the main window is up.
        /// </summary>
        private static void LoginComplete()
        {
            if (!AppMain.PUB_bLoginComplete)
                return;
            MainFrame oMain = AppMain.PUB_oMainFrame;
            bool bVisible = (bool)oMain.Invoke(new Func<bool>(() => oMain.Visible));
            Answer(AppMain.PUB_oAccountStore.GetCount() + " " + AppMain.PUB_oOrderStore.GetCount() + " " +
                   AppMain.PUB_oPositionStore.GetCount() + " " + bVisible);
        }
    }
}
