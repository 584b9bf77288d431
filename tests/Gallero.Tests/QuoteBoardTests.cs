using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// Quote Board, behind a test-granted licence against stubs/server.
    /// </summary>
    public class QuoteBoardTests : System.IDisposable
    {
        private readonly Server PRI_oServer;

        public QuoteBoardTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(QuoteBoardTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// The board opens from the main window's menu; a contract typed without the symbol
        /// separator is refused by the board's own check (the row is marked invalid, nothing is
        /// looked up) and a fresh row is added below it.
        /// </summary>
        [LauncherFact]
        public void QuoteBoardOpensAndRefusesAContractWithoutAnExchange()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe licensed quoteboard", 180);
            Assert.Equal("True", oResults["complete"].Split(' ')[3]);
            Assert.Equal("2 Invalid Symbol..", oResults["quoteboard"]);
        }
    }
}
