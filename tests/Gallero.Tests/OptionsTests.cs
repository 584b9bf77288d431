using System;
using System.Collections.Generic;
using System.IO;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The options and strategy windows behind a test-granted licence, against the stand-in server
    /// (launcher mode "options", OptionProbes).
    /// </summary>
    public class OptionsTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public OptionsTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(OptionsTests).Assembly.Location), "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private const string EQ = "EquityOptions:";
        private const string ROWS = "rows:" + EQ + "PRI_oGrid:Strike,Symbol,Symbol_,Bid,Ask";
        private const string ORDER = "cellcall:" + EQ + "PRI_oGrid:0:Symbol:ShowPlaceOrder:False:True";

        /// <summary>
        /// Options Board opened for AAPL lists its option exchange's expiries and, for the first,
        /// a row a strike with the call and put the server lists and their quotes; an order from
        /// a row's call is refused while the size is zero, then reaches the server.
        /// </summary>
        [Fact]
        public void OptionsBoardListsAnUnderlyingsSeriesAndPlacesAnOrderFromARow()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuEquityOptionsClick:EquityOptions " +
                "set:" + EQ + "PRI_oTxtSymbol:Text:AAPL.NASDAQ call:" + EQ + "ProcessToken:AAPL.NASDAQ:True tabs:" + EQ + "PRI_oTbExpiry:0 " + ROWS +
                " set:" + EQ + "PRI_oCbAccounts:SelectedIndex:0 call:" + EQ + "CbAccountCommitted set:" + EQ + "PRI_oChkOrderConfirm:Checked:False " +
                "set:" + EQ + "PRI_oNmQty:Value:0 " + ORDER + " answer set:" + EQ + "PRI_oNmQty:Value:2 " + ORDER + " orders", 300);
            Assert.Equal("18-Dec-26,15-Jan-27", oResults["tabs:" + EQ + "PRI_oTbExpiry:0"]);
            Assert.Matches(@"^225\.00,AAPL261218C225,AAPL261218P225,\d+\.\d\d,\d+\.\d\d;235\.00,AAPL261218C235,AAPL261218P235,\d+\.\d\d,\d+\.\d\d$", oResults[ROWS]);
            Assert.Equal("Ensure that the Order Size is greater than zero", oResults["answer"]);
            Assert.Equal("1", oResults["orders"]);
            List<Order> oOrders = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false);
            Assert.Single(oOrders);
            Assert.Equal("A1001 AAPL261218C225 B 2", string.Join(" ", oOrders[0].Account.Id, oOrders[0].Symbol.Name, oOrders[0].Side, oOrders[0].Qty));
        }

        /// <summary>
        /// User Defined Strategies loads the underlying AAPL (its expiries and route from the
        /// server) and refuses to create a strategy without legs.
        /// </summary>
        [Fact]
        public void StrategiesRefusesAStrategyWithoutLegs()
        {
            const string ST = "Strategies:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuCustomStrategiesClick:Strategies " +
                "set:" + ST + "PRI_oCbAccounts:SelectedIndex:0 call:" + ST + "CbAccountCommitted set:" + ST + "PRI_oTxtSymbol:Text:AAPL.NASDAQ call:" + ST + "ProcessToken:AAPL.NASDAQ " +
                "tabs:" + ST + "PRI_oTbExpiry post:" + ST + "CreateCustomStrategy answer", 300);
            Assert.StartsWith("18-Dec-26", oResults["tabs:" + ST + "PRI_oTbExpiry"]);
            Assert.Equal("No legs configured", oResults["answer"]);
        }
    }
}
