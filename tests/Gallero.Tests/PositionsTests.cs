using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The Positions and Performance windows behind a test-granted licence (launcher mode
    /// "positions"): the server's positions, Exit Position and the round trip it closes; the
    /// repository link's agreements and update check.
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

        /// <summary>
        /// The launcher's answer, or all its answers when it gave none to this probe.
        /// </summary>
        private static string Result(Dictionary<string, string> oResults, string sProbe)
        {
            string sAnswer;
            return oResults.TryGetValue(sProbe, out sAnswer) ? sAnswer : "(none; answers: " + string.Join(" | ", oResults.Select(o => o.Key + " => " + o.Value)) + ")";
        }

        private void Place(string sSymbol, string sSide, int iQty)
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
        /// it and the row goes flat, the fills grid shows the position's two fills and hide-flat
        /// takes the row away; the open Performance window counts the round trip the exit closed
        /// and lists it under the account and symbol. (A position with a working order, pulled
        /// first, passed too, but once in about ten runs its exit was not sent in time.)
        /// </summary>
        [LauncherFact]
        public void PositionsShowsExitsAndPerformanceShowsTheTrade()
        {
            Place("ESZ6", "B", 2);
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe positions demo complete open:MnuPerformanceAnalysisClick:PerformanceAnalysis"
                + " rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity open:MnuPerformanceClick:Performance rows:Performance:PRI_oGrid:Account,Trade_Count"
                + " exit rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0 rows:PerformanceAnalysis:PRI_oGdFills:Fill_Id,Buy/Sell,Contract_Name"
                + " hideflat:true rows:Performance:PRI_oGrid:Account,Trade_Count:A1001,1 trades:A1001:Entry_Fill_Id,Entry_Buy/Sell,Exit_Fill_Id,Fill_Size", 240);
            Assert.Equal("ESZ6,2", Result(oResults, "rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity"));
            Assert.Equal("A1001,0;A1002,0", Result(oResults, "rows:Performance:PRI_oGrid:Account,Trade_Count"));
            Assert.Equal("sent", Result(oResults, "exit"));
            Assert.Equal("ESZ6,0", Result(oResults, "rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0"));
            Assert.Equal("SF2,B,ESZ6;SF4,S,ESZ6", Result(oResults, "rows:PerformanceAnalysis:PRI_oGdFills:Fill_Id,Buy/Sell,Contract_Name"));
            Assert.Equal("0", Result(oResults, "hideflat:true"));
            Assert.Equal("A1001,1;A1002,0", Result(oResults, "rows:Performance:PRI_oGrid:Account,Trade_Count:A1001,1"));
            Assert.Equal("SF2,B,SF4,2", Result(oResults, "trades:A1001:Entry_Fill_Id,Entry_Buy/Sell,Exit_Fill_Id,Fill_Size"));
        }
    
        /// <summary>
        /// The trader dashboard's View Positions lists the account's positions and its Pull Working
        /// Orders and Exit Positions, once confirmed, flattens every one of them.
        /// </summary>
        [LauncherFact]
        public void ExitAllFlattensTheAccountsPositions()
        {
            Place("ESZ6", "B", 1);
            Place("NQZ6", "S", 1);
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe positions demo complete exitall:A1001 answer"
                + " rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0;NQZ6,0", 240);
            Assert.Equal("ESZ6,1;NQZ6,-1", Result(oResults, "exitall:A1001"));
            Assert.Equal("PULL all working orders and EXIT all positions for account: A1001? ", Result(oResults, "answer"));
            Assert.Equal("ESZ6,0;NQZ6,0", Result(oResults, "rows:PerformanceAnalysis:PRI_oGdPositions:Contract_Name,Net_Quantity:ESZ6,0;NQZ6,0"));
        }

        /// <summary>
        /// The login's repository link lists the unaccepted agreements (the window of unsigned ones
        /// opens), an acceptance comes back as accepted, and the update check finds no update.
        /// </summary>
        [LauncherFact]
        public void RepositoryLinkAnswersTheAgreementsAndTheUpdateCheck()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe positions demo complete rows:Agreement:PRI_oGrid:Id,Type"
                + " accept:AG1 rows:Agreement:PRI_oGrid:Id,Status:accepted menu:MnuUpdateClick answer", 240);
            Assert.Equal("AG1,Mandatory;AG2,Mandatory", Result(oResults, "rows:Agreement:PRI_oGrid:Id,Type"));
            Assert.Equal("AG1", Result(oResults, "accept:AG1"));
            Assert.Equal("AG1,accepted;AG2,", Result(oResults, "rows:Agreement:PRI_oGrid:Id,Status:accepted"));
            Assert.Equal("No update found.", Result(oResults, "answer"));
        }
    
        /// <summary>
        /// The broker's IB dashboard's Edit Cash On Hand (hidden from a trader) shows the account's cash the server holds, and
        /// Add sends the amount and shows the new cash.
        /// </summary>
        [LauncherFact]
        public void CashOnHandShowsTheAccountsCashAndAddsToIt()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe positions broker answer:No complete cash:A1001 cash:A1001:500", 240);
            Assert.Equal("100000.00", Result(oResults, "cash:A1001"));
            Assert.Equal("100500.00", Result(oResults, "cash:A1001:500"));
        }
    }
}
