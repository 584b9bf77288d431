using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The main window behind a test-granted licence: each menu and launch bar item opens its
    /// window, and the windows open at logout reopen at the next login, then the program exits.
    /// </summary>
    public class MainWindowTests : System.IDisposable
    {
        private readonly Server PRI_oServer;

        public MainWindowTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(StartTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private static readonly string[] PRI_sItems =
        {
            "PRI_oMnuActualOrders", "PRI_oMnuPerformanceAnalysis", "PRI_oMnuPerformance", "PRI_oMnuFillHistory",
            "PRI_oMnuQuoteBoard", "PRI_oMnuDripOrders", "PRI_oMnuRMSMain", "PRI_oMnuOrderHistory",
            "PRI_oMnuEquityOptions", "PRI_oMnuOptionsBoard", "PRI_oMnuBinaryContracts", "PRI_oMnuCustomStrategies",
            "PRI_oMnuStrategyBoard", "PRI_oMnuEquityStrategy", "PRI_oMnuSyntheticBoard", "PRI_oMnuTradeHis",
            "PRI_oMnuChart", "PRI_oMnuIndexes", "PRI_oMnuWidgets", "PRI_oMnuTradeCopier", "PRI_oMnuProfile",
            "PRI_oMnuEntitlements", "PRI_oMnuAgreements", "PRI_oMnuChangePassword", "PRI_oMnuManualCancel",
            "PRI_oMnuSendMessage", "PRI_oMnuMktMaker", "PRI_oMnuAddSymbol", "PRI_oMnuEasyToBorrow", "PRI_oMnuRestricted",
            "PRI_oMnuCommSt", "PRI_oMnuMarginRates", "PRI_oMnuConsole", "PRI_oMnuLog", "PRI_oMnuChannelInfo",
            "PRI_oMnuChartDebug", "PRI_oMnuConnectionStats", "PRI_oMnuCompareMD", "PRI_oMnuAlertHistory",
            "PRI_oMnuFillTrap", "PRI_oMnuTimeConvertor", "PRI_oMnuAbout",
            "L:PRI_oLblTradeCopier", "L:PRI_oLblWidgets", "L:PRI_oLblPerformance", "L:PRI_oLblDripOrders",
            "L:PRI_oLblCustomStrategies", "L:PRI_oLblBinaryContracts", "L:PRI_oLblIndexes", "L:PRI_oLblSyntheticBoard",
            "L:PRI_oLblActualOrders", "L:PRI_oLblCharts", "L:PRI_oLblTradeHistory", "L:PRI_oLblEquityStrategy",
            "L:PRI_oLblOrderHistory", "L:PRI_oLblEquityOptions", "L:PRI_oLblStrategyBoard", "L:PRI_oLblFutureOptions",
            "L:PRI_oLblRMS", "L:PRI_oLblPerformanceAnalysis", "L:PRI_oLblQuoteBoard", "L:PRI_oLblFillHistory",
        };

        [LauncherFact]
        public void EveryMenuAndLaunchItemOpensItsWindow()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe windows " + string.Join(" ", PRI_sItems), 600);
            Assert.True(oResults["complete"].EndsWith(" True"), oResults["complete"]);
            List<string> oFailed = new List<string>();
            foreach (string sItem in PRI_sItems)
            {
                string sOpened;
                if (!oResults.TryGetValue("item " + sItem, out sOpened) || sOpened.StartsWith(" ") || !sOpened.Contains(" errors ") || sOpened.Contains("MessageBox"))
                    oFailed.Add(sItem + ": " + sOpened);
            }
            Assert.True(oFailed.Count == 0, string.Join("\n", oFailed));
        }

        [LauncherFact]
        public void WindowsOpenAtLogoutReopenAtTheNextLoginAndExitEndsTheProgram()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe relogin PRI_oMnuActualOrders PRI_oMnuQuoteBoard", 400);
            Assert.Equal("Do you want to logout?", oResults["logout"]);
            Assert.Equal("Local", oResults["login again"]);
            Assert.Equal("True", oResults["complete again"].Split(' ')[3]);
            Assert.Equal("ActualOrders,QuoteBoard", oResults["reopened"]);
            Assert.StartsWith("Do you want to exit the application?", oResults["exit"]);
            Assert.False(oResults.ContainsKey("still"));
        }

        /// <summary>
        /// Once logged in, the File menu offers Logout in place of Login.
        /// </summary>
        [LauncherFact]
        public void FileMenuOffersLogoutOnceLoggedIn()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe settings demo complete shown:PRI_oMnuLogout shown:PRI_oMnuLogin", 180);
            Assert.Equal("True", oResults["shown:PRI_oMnuLogout"]);
            Assert.Equal("False", oResults["shown:PRI_oMnuLogin"]);
        }
    }
}
