using System.Collections.Generic;
using System.IO;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The third-party indicator sources, behind a test-granted licence against
    /// stubs/server, whose indicator link speaks TLS with the certificate tests/run.sh makes for
    /// the run (stubs/server/makecert.sh).
    /// </summary>
    public class IndicatorTests : System.IDisposable
    {
        private readonly Server PRI_oServer;

        public IndicatorTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(IndicatorTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// The Third Party menu lists the server's sources; a source login with a wrong password is
        /// refused and with the right one lists the source's indicators; the indicator opened on a
        /// chart from its Third Party menu gives each bar its close less the one before; an account
        /// set to follow a leader-follower source's indicator shows as following in Manage Indicators.
        /// </summary>
        [LauncherFact]
        public void SourcesLogInIndicatorFollowsTheBarsAndAnAccountFollows()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe indicators third login:MRN:demo:wrong login:MRN:demo:demo " +
                "chart:ESZ6:CME indicator:MRN:TRIND errors", 240);
            Assert.Equal("True Demo Leader-Follower,Demo News Indicators", oResults["third"]);
            Assert.Equal("Login Failed. Please contact Administrator", oResults["login:MRN:demo:wrong"]);
            Assert.Equal("News Average,News Trend,-,Sentiment Scanner,-,Change Password", oResults["login:MRN:demo:demo"]);
            string[] sMatched = oResults["indicator:MRN:TRIND"].Split(' ');
            Assert.InRange(int.Parse(sMatched[0]), System.Math.Max(1, int.Parse(sMatched[2]) - 1), int.Parse(sMatched[2]));
            Assert.Equal(string.Empty, oResults["errors"]);
            // a second source login on the open indicator link is refused by 005's addLoginWatch: a run of its own
            oResults = StartTests.Run("GalleroLauncher.exe indicators login:LFX:demo:demo follow:LF1:A1001 " +
                "\"value:ManageIndicators:PRI_oGrid:A1001 - Demo Futures:Status\" errors", 180);
            Assert.Equal("Follower Indicators,-,Change Password", oResults["login:LFX:demo:demo"]);
            Assert.Equal("sent", oResults["follow:LF1:A1001"]);
            Assert.Equal("enabled", oResults["value:ManageIndicators:PRI_oGrid:A1001 - Demo Futures:Status"]);
            Assert.Equal(string.Empty, oResults["errors"]);
        }

        /// <summary>
        /// After the source login, Sentiment Scanner opened from the main window's Third Party menu
        /// lists the symbols, each with its News Sentiment: the close of its last minute bar less the
        /// one before, from the bars the server keeps for it.
        /// </summary>
        [LauncherFact]
        public void SentimentScannerListsEachSymbolsNewsSentiment()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe indicators login:MRN:demo:demo scanner:MRN errors", 180);
            string[] sScanner = oResults["scanner:MRN"].Split(new[] { ": " }, 2, System.StringSplitOptions.None);
            Assert.Equal("Sentiment Scanner - MRN", sScanner[0]);
            string[] sRows = sScanner[1].Split(',');
            Assert.True(sRows.Length >= 2, oResults["scanner:MRN"]);
            foreach (string[] sRow in System.Array.ConvertAll(sRows, r => r.Split('=')))
            {
                List<com.prideren.omne.om.OMNM> oBars = PRI_oServer.Market.Served[PRI_oServer.Data.Symbols.Find(o => o.Name == sRow[0]).Key + "|60"];
                double[] dCloses = oBars.GetRange(oBars.Count - 2, 2).ConvertAll(b => Market.Parse(b.OMgetDataString(19101, 1))).ToArray();
                Assert.Equal(dCloses[1] - dCloses[0], Market.Parse(sRow[1]), 6);
            }
            Assert.Equal(string.Empty, oResults["errors"]);
        }
    }
}
