using System;
using System.Collections.Generic;
using System.IO;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The Positions and Performance windows behind a test-granted licence (launcher mode
    /// "positions"): the server's positions, Exit Position and the round trip it closes.
    /// </summary>
    public class PositionsTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public PositionsTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(PositionsTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private void Fill(string sSymbol, string sSide, int iQty)
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(54008, "A1001");
            oRq.OMaddData(10101, "CME");
            oRq.OMaddData(10100, sSymbol);
            oRq.OMaddData(12003, sSide);
            oRq.OMaddData(12004, iQty.ToString());
            oRq.OMaddData(12008, "M");
            string sError;
            Assert.True(PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError) != null, sError);
        }

        /// <summary>
        /// Positions lists the account's position; Exit Position sends the exit, the server fills
        /// it and the row goes flat; Performance then shows the round trip it closed.
        /// </summary>
        [Fact]
        public void PositionsShowsExitsAndPerformanceShowsTheTrade()
        {
            Fill("ESZ6", "B", 2);
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe positions complete open:MnuPerformanceAnalysisClick:PerformanceAnalysis"
                + " rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity exit rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0"
                + " open:MnuPerformanceClick:Performance rows:Performance:PRI_oGrid:Account,Trade_Count", 240);
            Assert.Equal("ESZ6,2", oResults["rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity"]);
            Assert.Equal("sent", oResults["exit"]);
            Assert.Equal("ESZ6,0", oResults["rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0"]);
            Assert.Contains("A1001,1", oResults["rows:Performance:PRI_oGrid:Account,Trade_Count"]);
        }
    }
}
