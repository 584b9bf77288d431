using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// Market data behind a test-granted licence against stubs/server's price and
    /// history links (launcher mode "market" with MarketProbes).
    /// </summary>
    public class MarketDataTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public MarketDataTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(MarketDataTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private Dictionary<string, string> Run(params string[] sProbes)
        {
            PRI_oServer.Start();
            return StartTests.Run("GalleroLauncher.exe market complete \"" + string.Join("\" \"", sProbes) + "\"", 180);
        }

        /// <summary>
        /// A contract typed into the Quote Board is looked up, shows the server's image and then its
        /// ticks; a contract the server does not know is marked invalid; clearing the row drops the
        /// symbol's watches.
        /// </summary>
        [LauncherFact]
        public void QuoteBoardShowsAndUpdatesASymbolRefusesAnUnknownOneAndRemovesIt()
        {
            const string FIELDS = "Bid Price,Offer Price,Last Price,Last Volume";
            Dictionary<string, string> oResults = Run("qb:0:ESZ6.CME", "row:0:" + FIELDS, "moved:0:" + FIELDS, "qb:1:XYZ.CME", "tag:1", "qb:0:", "subs");
            // the server's prices move on its timer, so the image may already have ticked
            Assert.Matches(@"^CME/ESZ6 \d+\.\d\d \d+\.\d\d \d+\.\d\d \d+$", oResults["row:0:" + FIELDS]);
            Assert.StartsWith("CME/ESZ6 ", oResults["moved:0:" + FIELDS]);
            Assert.Equal("Invalid Symbol..", oResults["tag:1"]);
            Assert.Equal(string.Empty, oResults["subs"]);
        }

        /// <summary>
        /// A Quote Board cloned with Clone Window (built from the data the board saves, as the next
        /// login reopens it) shows its contracts again once the board is closed.
        /// </summary>
        [LauncherFact]
        public void QuoteBoardReopensWithItsContracts()
        {
            Dictionary<string, string> oResults = Run("qb:0:ESZ6.CME", "qb:1:CLF7.NYMEX", "row:1:Contract Description", "reopen", "tag:0", "tag:1", "row:1:Contract Description");
            Assert.Equal("CME/ESZ6", oResults["tag:0"]);
            Assert.Equal("NYMEX/CLF7", oResults["tag:1"]);
            Assert.Equal("NYMEX/CLF7 Crude Oil Jan 2027", oResults["row:1:Contract Description"]);
        }

        /// <summary>
        /// Trade History asks the history link for the day's trades of a symbol the Quote Board
        /// has been ticking, shows them, and with Live ticked adds the trades that follow.
        /// </summary>
        [LauncherFact]
        public void TradeHistoryShowsTheDaysTradesThenLiveOnes()
        {
            Dictionary<string, string> oResults = Run("qb:0:ESZ6.CME", "row:0:Last Price", "moved:0:Last Price", "th:ESZ6.CME", "trades:1", "live", "trades:3");
            // rows, then the first trade's price in the symbol's tick format and its size
            Assert.Matches(@"^\d+ \d+\.\d\d \d+$", oResults["trades:1"]);
            Assert.Matches(@"^\d+ \d+\.\d\d \d+$", oResults["trades:3"]);
        }

        /// <summary>
        /// Future Options lists the exchanges, products and expiries that have options, then the
        /// chain of the expiry picked: a row a strike with its call and put and their quotes.
        /// </summary>
        [LauncherFact]
        public void FutureOptionsShowsTheChainOfAnExpiry()
        {
            const string FIELDS = "chain:Symbol,Symbol ,Bid,Bid ";
            Dictionary<string, string> oResults = Run("opt:CME", "optprod:ES", "optexp", FIELDS);
            Assert.Equal("CME", oResults["opt:CME"]);
            Assert.Equal("18-Dec-37", oResults["optexp"]);
            Assert.Matches(@"^ESZ6C6000 ESZ6P6000 \d+\.\d\d \d+\.\d\d / ESZ6C6050 ESZ6P6050 \d+\.\d\d \d+\.\d\d$", oResults[FIELDS]);
        }

        /// <summary>
        /// The login records the server's aggregator answer and loads the contract of a working
        /// order into the market data store; SymbolFinder reports the token of a symbol the
        /// server knows and null for one it refuses.
        /// </summary>
        [LauncherFact]
        public void LoginLoadsTheAggregatorAndOrderContractsAndSymbolSearchFindsSymbols()
        {
            OMNM oRq = new OMNM();
            foreach (string[] a in new[] { new[] { "54008", "A1001" }, new[] { "10101", "CME" }, new[] { "10100", "NQZ6" }, new[] { "12004", "1" }, new[] { "12003", "B" }, new[] { "12008", "L" }, new[] { "10306", "21000" } })
                oRq.OMaddData(int.Parse(a[0]), a[1]);
            string sError;
            Assert.NotNull(PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError));
            PRI_oServer.Data.Aggregator = true;
            Dictionary<string, string> oResults = Run("agg", "store", "find:ESZ6:CME", "find:XYZ:CME");
            Assert.Equal("True", oResults["agg"]);
            Assert.Equal("CME/NQZ6", oResults["store"]);
            Assert.Equal("CME/ESZ6", oResults["find:ESZ6:CME"]);
            Assert.Equal("null", oResults["find:XYZ:CME"]);
        }

        /// <summary>
        /// A contract typed with the exchange '*' is looked up without its exchange (the reference
        /// data names the exchanges listing it) and fills the Quote Board row; the row's Trading
        /// Schedule lists its exchange's market modes for today and the next trade date; Search
        /// Symbol lists the symbols whose description holds the text typed, in any case.
        /// </summary>
        [LauncherFact]
        public void QuoteBoardFindsASymbolOnAnyExchangeShowsItsTradingScheduleAndSearchSymbolFindsByDescription()
        {
            Dictionary<string, string> oResults = Run("qb:0:ESZ6.*", "tag:0", "sched", "search:dec 2037 call");
            Assert.Equal("CME/ESZ6", oResults["tag:0"]);
            Assert.Matches(@"^Trading Schedule for CME\|(\d{8} Open,\d{8} Pre-Open,\d{8} Closed,?){2}$", oResults["sched"]);
            Assert.Equal("2 contract(s) found.|ESZ6C6000 CME E-mini S&P 500 Dec 2037 Call 6000,ESZ6C6050 CME E-mini S&P 500 Dec 2037 Call 6050", oResults["search:dec 2037 call"]);
        }

        /// <summary>
        /// Indexes shows the index and tradable contracts the user enters, the index's trades at
        /// the bid, inside and at the offer as the server counted them, and the arbitrage bars
        /// from their prices (index ask and bid less its last, tradable less index last); Symbol
        /// Dash, opened by a double click on an account of the IB dashboard, lists its positions. A
        /// contract priced by a tick table (54167) shows its prices in the format of their band once the table has arrived.
        /// Compare Market Data, opened in the first process, starts its zombo hub on port 3114; a
        /// second process's client joining it is listed and sent the symbol the hub compares.
        /// </summary>
        [LauncherFact]
        public void IndexesSymbolDashTickTablePricesAndTheCompareMarketDataHub()
        {
            OMNM oRq = new OMNM();
            foreach (string[] a in new[] { new[] { "54008", "A1001" }, new[] { "10101", "CME" }, new[] { "10100", "ESZ6" }, new[] { "12004", "2" }, new[] { "12003", "B" }, new[] { "12008", "M" } })
                oRq.OMaddData(int.Parse(a[0]), a[1]);
            string sError;
            Assert.NotNull(PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError));
            Dictionary<string, string> oResults = Run("idx:ESZ6.CME:NQZ6.CME", "dash:A1001:Symbol,Net Position,Fill Buy Qty", "qb:0:SIRI.NASDAQ", "row:0:Last Price", "fmt:SIRI.NASDAQ:0.98,1.5", "cmd", "join");
            string[] sIdx = oResults["idx:ESZ6.CME:NQZ6.CME"].Split('|');
            Assert.Equal("E-mini S&P 500 Dec 2026|E-mini Nasdaq-100 Dec 2026", sIdx[0] + "|" + sIdx[1]);
            Assert.True(sIdx[2].Split(' ').Sum(int.Parse) > 0, sIdx[2]);
            string[] sBars = sIdx[3].Split(' ');
            Assert.Equal("0.25 -0.25", sBars[0] + " " + sBars[2]);
            Assert.InRange(double.Parse(sBars[1], System.Globalization.CultureInfo.InvariantCulture), 15000, 16000);
            Assert.Equal("ESZ6 2 2", oResults["dash:A1001:Symbol,Net Position,Fill Buy Qty"]);
            Assert.Matches(@"^NASDAQ/SIRI 0\.\d{4}$", oResults["row:0:Last Price"]);
            Assert.Equal("0.9800 1.50", oResults["fmt:SIRI.NASDAQ:0.98,1.5"]);
            Assert.Equal("True True", oResults["cmd"]);
            Assert.Equal("add_symbol ES CME True True", oResults["join"]);
        }

        /// <summary>
        /// A Bookmap option list holding a number among its texts is read (BMClient's option dialog):
        /// the texts are kept and the number is passed over, instead of the read never ending.
        /// </summary>
        [Fact]
        public void BookmapOptionListWithANumberIsRead()
        {
            System.Threading.Tasks.Task<List<string>> oRead = System.Threading.Tasks.Task.Run(() => com.welteno.gallero.SimpleJsonParser.ParseArray("[\"Yes\", 1, \"No\"]"));
            Assert.True(oRead.Wait(10000));
            Assert.Equal(new List<string> { "Yes", "No" }, oRead.Result);
        }

        /// <summary>
        /// Order Flow on a Quote Board row: without Bookmap's key its window reports the key refusal. With the
        /// test's key file where BMClient looks for it first, the test's vendor key and stubs/Bookmap where BMClient
        /// finds its finished download, the window reaches its ready state: the stand-in logged in, its adapter
        /// logged in to the plug-in host and watching the row's symbol there; closing the window drops that watch.
        /// </summary>
        [LauncherFact]
        public void OrderFlowRefusesWithoutBookmapsKeyAndRunsOnTheBookmapStandIn()
        {
            string sRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Welteno");
            string sKey = Path.Combine(sRoot, "Bookmap/0.0.6/WeltenoData/Keys/welteno_ssl_cert_auth_params");
            string sJava = Path.Combine(sRoot, "Java/0.0.2/jre-temurin-17/bin"), sJar = Path.Combine(sRoot, "Bookmap/0.0.6/bookmap-files");
            string sHere = Path.GetDirectoryName(typeof(MarketDataTests).Assembly.Location);
            File.Delete(sKey);
            // the error box and the window's status
            Assert.Equal("refused Key file not found / Key file not found", Run("qb:0:ESZ6.CME", "tag:0", "of:0")["of:0"]);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sKey));
                File.WriteAllText(sKey, "test key");
                Directory.CreateDirectory(sJava);
                Directory.CreateDirectory(sJar);
                File.Copy(Path.Combine(sHere, "Bookmap.exe"), Path.Combine(sJava, "java.exe"), true);
                File.Copy(Path.Combine(sHere, "OmneVerse.dll"), Path.Combine(sJava, "OmneVerse.dll"), true);
                File.Copy(Path.Combine(sHere, "Bookmap.exe"), Path.Combine(sJar, "Bookmap.jar"), true);
                Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe market complete bmkey qb:0:ESZ6.CME tag:0 of:0 ofclose", 180);
                Assert.Equal("ready True watching ESZ6 CME", oResults["of:0"]);
                Assert.Equal("watching ", oResults["ofclose"]);
            }
            finally
            {
                File.Delete(sKey);
                Directory.Delete(sJava, true);
                Directory.Delete(sJar, true);
            }
        }
    }
}
