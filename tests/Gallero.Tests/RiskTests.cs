using System;
using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// Risk and account windows behind a test-granted licence (launcher mode "risk"): the
    /// dashboard for the user's type and Change Password with its own checks.
    /// </summary>
    public class RiskTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public RiskTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(RiskTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        [Fact]
        public void TraderDashboardOpensWithTheTradersAccounts()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk demo complete menu:MnuRMSClick cells:IBDash:PRI_oGrid:Account", 180);
            Assert.Contains("IBDash", oResults["menu:MnuRMSClick"]);
            Assert.Equal("A1001,A1002", oResults["cells:IBDash:PRI_oGrid:Account"]);
        }

        [Fact]
        public void IBDashboardOpensWithTheBrokersAccountsAfterTheSelectiveLoadQuestion()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuRMSClick cells:IBDash:PRI_oGrid:Account", 180);
            Assert.StartsWith("Enable selective load?", oResults["answer:No"]);
            Assert.Contains("IBDash", oResults["menu:MnuRMSClick"]);
            Assert.Equal("A1001,A1002", oResults["cells:IBDash:PRI_oGrid:Account"]);
        }

        [Fact]
        public void FCMDashboardOpensWithTheFirmsIBs()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk clearing answer:No complete menu:MnuRMSClick cells:FCMDash:PRI_oGrid:IB", 180);
            Assert.Contains("FCMDash", oResults["menu:MnuRMSClick"]);
            Assert.Equal("IB1", oResults["cells:FCMDash:PRI_oGrid:IB"]);
        }

        [Fact]
        public void ChangePasswordRefusesBadInputAndSendsAGoodOne()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe risk demo complete pwd::secret1:secret1 pwd:demo:: pwd:demo:secret1:secret2 pwd:demo:secret1:secret1 pwd", 180);
            Assert.Equal("Old password is empty.", oResults["pwd::secret1:secret1"]);
            Assert.Equal("Password should be at least six characters long.", oResults["pwd:demo::"]);
            Assert.Equal("Passwords are not matching.", oResults["pwd:demo:secret1:secret2"]);
            Assert.Equal(string.Empty, oResults["pwd:demo:secret1:secret1"]);
            Assert.Equal("Password changed.", oResults["pwd"]);
        }
    }
}
