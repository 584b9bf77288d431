using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Linq;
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
    /// Test-only: grants Bookmap's vendor key in the program's domain (BMClient signs its login with a key resource
    /// that is not supplied): serves that missing resource as a test key in the program's own encrypted form.
    /// </summary>
    class TestBookmapKey : Assembly
    {
        internal static void Grant()
        {
            AppDomain.CurrentDomain.ResourceResolve += (s, e) => e.Name.EndsWith(".bookmap_welteno_key.bin") ? new TestBookmapKey() : null;
        }

        public override Stream GetManifestResourceStream(string sName)
        {
            string sFile = Path.GetTempFileName();
            Utilities.EncryptToFile("{\"bm-key\":\"test key\"}", sFile);
            MemoryStream oKey = new MemoryStream(File.ReadAllBytes(sFile));
            File.Delete(sFile);
            return oKey;
        }
    }

    /// <summary>
    /// Test-only launcher: starts the program beside it (so it finds its data files) in a domain of
    /// its own, optionally behind a test-granted licence, works its login window on its UI thread and
    /// prints what it sees as "RESULT ..." lines. Every way out of the program kills the process, so
    /// the tests run this in a process of its own.
    ///   GalleroLauncher.exe checks      - the login's own checks on an empty user, then password
    ///   GalleroLauncher.exe splash      - once the start's splash is gone, shows a splash and closes it at once
    ///   GalleroLauncher.exe licensed    - demo/demo behind the licence, up to the completed login
    ///   GalleroLauncher.exe windows ITEM... - then clicks each main window menu item (L:name a launch
    ///                                     bar label) and answers the forms it opened and the errors logged
    ///   GalleroLauncher.exe relogin ITEM... - then opens the items, logs out saving the settings, logs
    ///                                     in again (answering the windows reopened) and exits
    ///   GalleroLauncher.exe licensed quoteboard - then opens a Quote Board and enters a contract
    ///   GalleroLauncher.exe orders|cancel - then opens Recent Orders and answers its working and
    ///                                     completed orders (cancel: after cancelling the working one)
    ///   GalleroLauncher.exe AREA [USER[/PASSWORD]] PROBE... - USER/USER or USER/PASSWORD (demo/demo, up to the completed login, unless AREA
    ///                                     is risk, settings, grid or positions) behind the licence, then each
    ///                                     probe of AREA's class (PRI_oProbes)
    /// </summary>
    public static class Launcher
    {
        private static AppDomain PRI_oDomain;
        private static readonly Dictionary<string, CrossAppDomainDelegate> PRI_oProbes = new Dictionary<string, CrossAppDomainDelegate>
        {
            { "risk", RiskProbes.Probe }, { "settings", SettingsProbes.Probe }, { "market", MarketProbes.Probe },
            { "positions", PositionProbes.Probe }, { "order", OrderProbes.Probe }, { "entry", EntryProbes.Probe },
            { "grid", GridProbes.Probe }, { "options", OptionProbes.Probe },
            { "indicators", IndicatorProbes.Probe },
        };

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
            if (sArgs[0] == "splash")
                Result("splash", Wait(SplashCloses, 30));
            else if (sArgs[0] == "checks")
            {
                Result("no user", Wait(PressLogin, 10, "", "demo"));
                Result("no password", Wait(PressLogin, 10, "demo", ""));
            }
            else if (PRI_oProbes.ContainsKey(sArgs[0]))
            {
                bool bUser = sArgs[0] == "risk" || sArgs[0] == "settings" || sArgs[0] == "grid" || sArgs[0] == "positions";
                string[] sLogin = (bUser ? sArgs[1] : "demo").Split('/');
                Result("pressed", Wait(PressLogin, 10, sLogin[0], sLogin[sLogin.Length - 1]));
                if (!bUser)
                    Result("complete", Wait(LoginComplete, 90));
                for (int i = bUser ? 2 : 1; i < sArgs.Length; i++)
                    Result(sArgs[i], Wait(PRI_oProbes[sArgs[0]], 90, sArgs[i]));
            }
            else
            {
                Result("pressed", Wait(PressLogin, 10, "demo", "demo"));
                Result("complete", Wait(LoginComplete, 90));
                if (sArgs[0] == "orders" || sArgs[0] == "cancel")
                    Result(sArgs[0], Wait(RecentOrders, 60, sArgs[0]));
                for (int i = 1; i < sArgs.Length && sArgs[0] != "licensed"; i++)
                {
                    Wait(Click, 10, sArgs[i]);
                    Thread.Sleep(1500);
                    Result("item " + sArgs[i], Wait(Opened, 10, (sArgs[0] == "windows").ToString()));
                }
                if (sArgs[0] == "relogin")
                {
                    Wait(Click, 10, "PRI_oMnuLogout");
                    Result("logout", Wait(Dialog, 10, "True"));
                    Result("login again", Wait(LoginShown, 60));
                    Result("pressed again", Wait(PressLogin, 10, "demo", "demo"));
                    Result("complete again", Wait(LoginComplete, 90));
                    Result("reopened", Wait(Children, 10));
                    Wait(Click, 10, "PRI_oMnuExit");
                    Result("exit", Wait(Dialog, 10, "False"));
                    Thread.Sleep(30000);
                    Result("still", "up");
                }
                if (sArgs.Length > 1 && sArgs[1] == "quoteboard")
                    Result("quoteboard", Wait(QuoteBoardEntry, 30, "ESZ6"));
            }
            Result("end", "yes");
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

        private static List<Form> PRI_oBefore;
        private static int PRI_iErrors;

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

        private static int PRI_iSplash;

        /// <summary>
        /// Once the start's splash is gone, shows the splash and asks it to close straight away, as
        /// a start whose omneconfig.tbl check ends at once does; answers once it has come and gone.
        /// </summary>
        private static void SplashCloses()
        {
            if (PRI_iSplash == 0 && Splash.SplashForm == null)
            {
                Splash.ShowSplash();
                Splash.CloseForm();
                PRI_iSplash = 1;
            }
            else if (PRI_iSplash == 1 && Splash.SplashForm != null)
                PRI_iSplash = 2;
            else if (PRI_iSplash == 2 && Splash.SplashForm == null)
                Answer("closed");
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
        /// Opens Recent Orders from its menu item, then answers the order numbers and states of its
        /// working and completed grids once both show an order. With args "cancel" it first cancels
        /// the working order through the window's Cancel Order item (its confirmation turned off in Preferences).
        /// </summary>
        private static void RecentOrders()
        {
            MainFrame oMain = AppMain.PUB_oMainFrame;
            Answer((string)oMain.Invoke(new Func<string>(() =>
            {
                ActualOrders oWnd = Application.OpenForms.OfType<ActualOrders>().FirstOrDefault();
                if (oWnd == null)
                {
                    typeof(MainFrame).GetMethod("MnuActualOrdersClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oMain, new object[] { null, EventArgs.Empty });
                    return null;
                }
                Xceed.Grid.GridControl oWO = (Xceed.Grid.GridControl)typeof(ActualOrders).GetField("PRI_oGdWO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oWnd);
                bool bCancel = ((string[])AppDomain.CurrentDomain.GetData("args"))[0] == "cancel";
                if (bCancel && oWO.DataRows.Count > 0)
                {
                    SettingsProbes.Prefer(oMain, "PRI_oChkPullOrder", false);
                    oWO.CurrentRow = oWO.DataRows[0];
                    typeof(ActualOrders).GetMethod("MnuCancelOrderClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oWnd, new object[] { null, EventArgs.Empty });
                }
                string[] sGrids = new string[2];
                for (int i = 0; i < 2; i++)
                {
                    Xceed.Grid.GridControl oGrid = (Xceed.Grid.GridControl)typeof(ActualOrders).GetField(i == 0 ? "PRI_oGdWO" : "PRI_oGdCO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oWnd);
                    sGrids[i] = string.Join(",", oGrid.DataRows.Cast<Xceed.Grid.DataRow>().Select(r => r.Cells["Order Number"].Value + " " + r.Cells["Status"].Value));
                }
                return (sGrids[0] == string.Empty && !bCancel) || sGrids[1] == string.Empty ? null : sGrids[0] + "|" + sGrids[1];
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

        private static object Member(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oObj);
        }

        /// <summary>
        /// Notes the open forms and the errors logged so far, then clicks the main window's menu
        /// item of args (L:name: the launch bar's label) on the UI thread, without waiting for it.
        /// </summary>
        private static void Click()
        {
            string sName = ((string[])AppDomain.CurrentDomain.GetData("args"))[0];
            MainFrame oMain = AppMain.PUB_oMainFrame;
            object oItem = sName.StartsWith("L:") ? Member(Member(oMain, "PRI_oToolWindow"), sName.Substring(2)) : Member(oMain, sName);
            oMain.Invoke(new Action(() =>
            {
                PRI_oBefore = Application.OpenForms.Cast<Form>().ToList();
                PRI_iErrors = CommonImpls.PUB_iErrorCount;
            }));
            oMain.BeginInvoke(new Action(() =>
            {
                if (oItem is MenuItem)
                    ((MenuItem)oItem).PerformClick();
                else
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oItem, new object[] { EventArgs.Empty });
            }));
            Answer(string.Empty);
        }

        /// <summary>
        /// Answers the types of the forms opened since the click and the errors logged meanwhile;
        /// closes them when args say so.
        /// </summary>
        private static void Opened()
        {
            bool bClose = bool.Parse(((string[])AppDomain.CurrentDomain.GetData("args"))[0]);
            MainFrame oMain = AppMain.PUB_oMainFrame;
            Answer((string)oMain.Invoke(new Func<string>(() =>
            {
                List<Form> oNew = Application.OpenForms.Cast<Form>().Where(f => !PRI_oBefore.Contains(f)).ToList();
                string sAnswer = string.Join(",", oNew.Select(f => f.GetType().Name == "MessageBoxForm" ? "MessageBox " + ((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Replace("\n", " / ") : f.GetType().Name)) + " errors " + (CommonImpls.PUB_iErrorCount - PRI_iErrors);
                if (bClose)
                    foreach (Form oForm in oNew)
                        oForm.Close();
                return sAnswer;
            })));
        }

        /// <summary>
        /// Answers Yes to the open CheckedDialog, its "Save current settings" box as args say.
        /// </summary>
        private static void Dialog()
        {
            bool bSave = bool.Parse(((string[])AppDomain.CurrentDomain.GetData("args"))[0]);
            MainFrame oMain = AppMain.PUB_oMainFrame;
            Answer((string)oMain.Invoke(new Func<string>(() =>
            {
                CheckedDialog oDialog = Application.OpenForms.OfType<CheckedDialog>().FirstOrDefault();
                if (oDialog == null)
                    return null;
                ((CheckBox)Member(oDialog, "PRI_oChkOption")).Checked = bSave;
                ((Button)Member(oDialog, "PRI_oBnYes")).PerformClick();
                return ((Label)Member(oDialog, "PRI_oLblMessage")).Text;
            })));
        }

        /// <summary>
        /// Answers the types of the main window's MDI children.
        /// </summary>
        private static void Children()
        {
            MainFrame oMain = AppMain.PUB_oMainFrame;
            Answer((string)oMain.Invoke(new Func<string>(() => string.Join(",", oMain.MdiChildren.Select(f => f.GetType().Name).OrderBy(s => s)))));
        }

        /// <summary>
        /// Opens a Quote Board from the main window's menu, adds a row as its Insert Row menu does
        /// and ends an edit of the row's contract with args[0]; answers the row's tag.
        /// </summary>
        private static void QuoteBoardEntry()
        {
            string[] sArgs = (string[])AppDomain.CurrentDomain.GetData("args");
            MainFrame oMain = AppMain.PUB_oMainFrame;
            Answer((string)oMain.Invoke(new Func<string>(() =>
            {
                const BindingFlags NP = BindingFlags.Instance | BindingFlags.NonPublic;
                typeof(MainFrame).GetMethod("MnuQuoteBoardClick", NP).Invoke(oMain, new object[] { null, EventArgs.Empty });
                QuoteBoard oBoard = null;
                foreach (Form oForm in Application.OpenForms)
                    oBoard = oForm as QuoteBoard ?? oBoard;
                Xceed.Grid.GridControl oGrid = (Xceed.Grid.GridControl)typeof(QuoteBoard).GetField("PRI_oGrid", NP).GetValue(oBoard);
                oGrid.Focus();
                typeof(QuoteBoard).GetMethod("MnuInsertRowClick", NP).Invoke(oBoard, new object[] { null, EventArgs.Empty });
                Xceed.Grid.Cell oCell = ((Xceed.Grid.CellRow)oGrid.HeaderRows[0]).Cells["Contract Name"];
                Xceed.Grid.LeavingEditEventArgs oArgs = new Xceed.Grid.LeavingEditEventArgs(null, sArgs[0]);
                typeof(QuoteBoard).GetMethod("oCell_LeavingEdit", NP).Invoke(oBoard, new object[] { oCell, oArgs });
                return oGrid.HeaderRows.Count + " " + oCell.ParentRow.Tag;
            })));
        }
    }
}
