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
            // prices stay put, so a strategy's price is its legs' as they were
            PRI_oServer.Data.TickMs = 3600000;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// The demo user's orders in the server's book once it holds iCount (the server may still be
        /// placing them when the program is done), or after 5 s.
        /// </summary>
        private List<Order> Orders(int iCount)
        {
            List<Order> oOrders;
            for (int i = 0; (oOrders = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false)).Count < iCount && i < 50; i++)
                System.Threading.Thread.Sleep(100);
            return oOrders;
        }

        private const string EQ = "EquityOptions:";
        private const string ROWS = "rows:" + EQ + "PRI_oGrid:Strike,Symbol,Symbol_,Bid,Ask";
        private const string ORDER = "cellclick:" + EQ + "PRI_oGrid:0:Ask:oOptCell_MouseDown";

        /// <summary>
        /// Options Board opened for AAPL lists its option exchange's expiries and, for the first,
        /// a row a strike with the call and put the server lists and their quotes; an order from
        /// a click on a row's call Ask is refused while the size is zero, then reaches the server.
        /// </summary>
        [LauncherFact]
        public void OptionsBoardListsAnUnderlyingsSeriesAndPlacesAnOrderFromARow()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuEquityOptionsClick:EquityOptions " +
                "set:" + EQ + "PRI_oTxtSymbol:Text:AAPL.NASDAQ key:" + EQ + "PRI_oTxtSymbol:Return tabs:" + EQ + "PRI_oTbExpiry:0 " + ROWS +
                " pick:" + EQ + "PRI_oCbAccounts:0 set:" + EQ + "PRI_oChkOrderConfirm:Checked:False " +
                "set:" + EQ + "PRI_oNmQty:Value:0 " + ORDER + " answer set:" + EQ + "PRI_oNmQty:Value:2 " + ORDER + " orders", 300);
            Assert.Equal("18-Dec-37,15-Jan-38", oResults["tabs:" + EQ + "PRI_oTbExpiry:0"]);
            Assert.Matches(@"^225\.00,AAPL371218C225,AAPL371218P225,\d+\.\d\d,\d+\.\d\d;235\.00,AAPL371218C235,AAPL371218P235,\d+\.\d\d,\d+\.\d\d$", oResults[ROWS]);
            Assert.Equal("Ensure that the Order Size is greater than zero", oResults["answer"]);
            Assert.Equal("1", oResults["orders"]);
            List<Order> oOrders = Orders(1);
            Assert.Single(oOrders);
            Assert.Equal("A1001 AAPL371218C225 B 2", string.Join(" ", oOrders[0].Account.Id, oOrders[0].Symbol.Name, oOrders[0].Side, oOrders[0].Qty));
        }

        /// <summary>
        /// User Defined Strategies loads the underlying AAPL (its expiries and route from the
        /// server) and refuses to create a strategy without legs.
        /// </summary>
        [LauncherFact]
        public void StrategiesRefusesAStrategyWithoutLegs()
        {
            const string ST = "Strategies:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuCustomStrategiesClick:Strategies " +
                "pick:" + ST + "PRI_oCbAccounts:0 set:" + ST + "PRI_oTxtSymbol:Text:AAPL.NASDAQ key:" + ST + "PRI_oTxtSymbol:Return " +
                "tabs:" + ST + "PRI_oTbExpiry click:" + ST + "PRI_oBnCreate answer", 300);
            Assert.StartsWith("18-Dec-37", oResults["tabs:" + ST + "PRI_oTbExpiry"]);
            Assert.Equal("No legs configured", oResults["answer"]);
        }

        /// <summary>
        /// User Defined Strategies builds a call spread from clicks on two rows of AAPL's chain (buy the
        /// 225 call at its ask, sell the 235 at its bid); a leg's ratio cell refuses a typed zero ratio,
        /// keeping its own; created, the server keeps it and prices it from its legs; its link opens it in
        /// Future Strategies and Equity Option Strategies opens it by name, each with its legs (a double
        /// click on one opens the order ticket for it); it is
        /// bought at market through the order ticket; the same legs with the sides the other way
        /// round are found as the kept spread, whose sides the user takes.
        /// </summary>
        [LauncherFact]
        public void StrategiesBuildsPricesAndSavesASpreadWhichTheStrategyBoardsOpen()
        {
            const string ST = "Strategies:", EQS = "EquityStrategies:", LEGS = "lrows:" + ST + "PRI_oGdO:Strike,Ratio,Qty,Bid,Ask", SIDES = "lrows:" + ST + "PRI_oGdO:Strike,Ratio,Bid,Ask";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuCustomStrategiesClick:Strategies " +
                "pick:" + ST + "PRI_oCbAccounts:0 set:" + ST + "PRI_oTxtSymbol:Text:AAPL.NASDAQ key:" + ST + "PRI_oTxtSymbol:Return " +
                "tabs:" + ST + "PRI_oTbExpiry:0 rows:" + ST + "PRI_oGrid:Symbol,Symbol_ cellclick:" + ST + "PRI_oGrid:0:Ask:oOptCell_MouseDown cellclick:" + ST + "PRI_oGrid:1:Bid:oOptCell_MouseDown " +
                LEGS + ":235 lset:" + ST + "PRI_oGdO:1:Ratio:0 lset:" + ST + "PRI_oGdO:1:Ratio:-1 click:" + ST + "PRI_oBnCreate " +
                LEGS + ":5.60 click:" + ST + "PRI_oLblStrategySymbol rows:StrategyBoard:PRI_oGrid:Symbol,Ratio,Bid,Ask:C235 " +
                "open:MnuEquityStrategyClick:EquityStrategies type:" + EQS + "PRI_oTxtSymbol:AAPL-UDS1.NASDAQ rows:" + EQS + "PRI_oGrid:Symbol,Ratio:C235 " +
                "set:" + ST + "PRI_oRdMarket:Checked:True click:" + ST + "PRI_oBnPlaceOrder click:EZPlaceOrder:PRI_oBnPlaceOrder orders click:" + ST + "PRI_oLblClear " +
                "cellclick:" + ST + "PRI_oGrid:0:Bid:oOptCell_MouseDown cellclick:" + ST + "PRI_oGrid:1:Ask:oOptCell_MouseDown " + SIDES + ":-1 click:" + ST + "PRI_oBnCreate answer " + SIDES + ":5.60 rowclick:StrategyBoard:PRI_oGrid:2 field:EZPlaceOrder:PRI_sToken", 300);
            Assert.Equal("225.00,1,1,9.75,9.85;235.00,-1,1,4.05,4.15;,,,,", oResults[LEGS + ":235"]);
            Assert.Equal("refused -1", oResults["lset:" + ST + "PRI_oGdO:1:Ratio:0"]);
            Assert.Equal("225.00,1,1,9.75,9.85;235.00,-1,1,4.05,4.15;,,,5.60,5.80", oResults[LEGS + ":5.60"]);
            Assert.Equal("AAPL-UDS1,,5.60,5.80;AAPL371218C225,1,9.75,9.85;AAPL371218C235,-1,4.05,4.15", oResults["rows:StrategyBoard:PRI_oGrid:Symbol,Ratio,Bid,Ask:C235"]);
            Assert.Equal("AAPL-UDS1,;AAPL371218C225,1;AAPL371218C235,-1", oResults["rows:" + EQS + "PRI_oGrid:Symbol,Ratio:C235"]);
            Assert.Equal("NASDAQ\u001EAAPL371218C235", oResults["field:EZPlaceOrder:PRI_sToken"]);
            Assert.Equal("1", oResults["orders"]);
            Assert.Equal("225.00,-1,9.75,9.85;235.00,1,4.05,4.15;,,,", oResults[SIDES + ":-1"]);
            Assert.Equal("A spread already exists with opposite sides.", oResults["answer"]);
            Assert.Equal("225.00,1,9.75,9.85;235.00,-1,4.05,4.15;,,5.60,5.80", oResults[SIDES + ":5.60"]);
            List<Order> oOrders = Orders(1);
            Assert.Equal("AAPL-UDS1 B 1", string.Join(";", oOrders.ConvertAll(o => string.Join(" ", o.Symbol.Name, o.Side, o.Qty))));
            Symbol oSpread = PRI_oServer.Data.Symbols.Find(o => o.Legs != null);
            Assert.Equal("AAPL-UDS1 EQUITY STRATEGY NASDAQ AAPL371218C225 1 NASDAQ AAPL371218C235 -1", string.Join(" ", oSpread.Name, oSpread.Type, string.Join(" ", oSpread.Legs.ConvertAll(a => string.Join(" ", a)))));
            Assert.Single(PRI_oServer.Data.Symbols.FindAll(o => o.Legs != null));
        }

        /// <summary>
        /// Synthetic Board: a synthetic made in its Create Synthetic Symbol window (4 ESZ6 less 1 NQZ6)
        /// is kept by the server, which prices it from its legs; found with the board's Search and added,
        /// the board shows it with its legs; Buy Market is refused while the order size is zero, then places each leg's order.
        /// </summary>
        [LauncherFact]
        public void SyntheticBoardShowsASyntheticItCreatedWithItsLegsAndBuysItsLegs()
        {
            const string SB = "SyntheticBoard:", CS = "CreateSymbol:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuSyntheticBoardClick:SyntheticBoard click:" + SB + "PRI_oLblCreateSymbol " +
                "set:" + CS + "PRI_oTxtSymbol:Text:ESNQ set:" + CS + "PRI_oTxtExchange:Text:CME set:" + CS + "PRI_oTxtDesc:Text:ESvsNQ addrow:" + CS + "PRI_oGdLegs:ESZ6,CME,4,1 " +
                "addrow:" + CS + "PRI_oGdLegs:NQZ6,CME,-1,1 click:" + CS + "PRI_oBnCreate tbclick:" + SB + "PRI_oTbSearch:0 set:AddContract:PRI_oTxtSearch:Text:ESNQ " +
                "key:AddContract:PRI_oTxtSearch:Return lvpick:AddContract:PRI_oLvResults:ESNQ click:AddContract:PRI_oBnAdd " +
                "rows:" + SB + "PRI_oGrid:Symbol,Description,Bid,Ask:2569.75 rows:" + SB + "PRI_oGrid/0:Symbol,Exchange,Weight,Price_Multiplier,Bid,Ask:21480.75 " +
                "pick:" + SB + "PRI_oCbAccounts:0 set:" + SB + "PRI_oChkOrderConfirm:Checked:False " +
                "rowclick:" + SB + "PRI_oGrid:0:PRI_oBnBuyMarket answer set:" + SB + "PRI_oNmQty:Value:2 click:" + SB + "PRI_oBnBuyMarket orders", 300);
            Assert.Equal("ESNQ,ESvsNQ,2567.25,2569.75", oResults["rows:" + SB + "PRI_oGrid:Symbol,Description,Bid,Ask:2569.75"]);
            Assert.Equal("ESZ6,CME,4,1,6012.00,6012.50;NQZ6,CME,-1,1,21480.25,21480.75", oResults["rows:" + SB + "PRI_oGrid/0:Symbol,Exchange,Weight,Price_Multiplier,Bid,Ask:21480.75"]);
            Assert.Equal("Ensure that the Order Size is greater than zero", oResults["answer"]);
            Assert.Equal("2", oResults["orders"]);
            List<Order> oOrders = Orders(2);
            Assert.Equal("ESZ6 B 8;NQZ6 S 2", string.Join(";", oOrders.ConvertAll(o => string.Join(" ", o.Symbol.Name, o.Side, o.Qty))));
        }

        /// <summary>
        /// Binary Contracts walks the server's binary contracts (CME, its one product picked, the one
        /// type and period taken by the code) to the expiries and lists the first's contracts with their
        /// quotes; a click on a row's Ask is refused while the order size is zero, then buys it.
        /// </summary>
        [LauncherFact]
        public void BinaryContractsListsAnExpirysContractsAndBuysOneFromARow()
        {
            const string BC = "BinaryContracts:", CLICK = "cellclick:" + BC + "PRI_oGdOptions:0:Ask:oOptCell_MouseDown";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe options open:MnuBinaryContractsClick:BinaryContracts " +
                "pick:" + BC + "PRI_oCbProduct:0 tabs:" + BC + "PRI_oTbExpiry:0 rows:" + BC + "PRI_oGdOptions:Strike,Symbol,Bid,Ask:55.25 " +
                "pick:" + BC + "PRI_oCbAccounts:0 set:" + BC + "PRI_oChkOrderConfirm:Checked:False " +
                "set:" + BC + "PRI_oNmQty:Value:0 " + CLICK + " answer set:" + BC + "PRI_oNmQty:Value:3 " + CLICK + " orders", 300);
            Assert.StartsWith("18-Dec-37", oResults["tabs:" + BC + "PRI_oTbExpiry:0"]);
            Assert.Equal("6050.00,ESB1218A6050,29.75,30.25;6000.00,ESB1218A6000,54.75,55.25", oResults["rows:" + BC + "PRI_oGdOptions:Strike,Symbol,Bid,Ask:55.25"]);
            Assert.Equal("Ensure that the Order Size is greater than zero", oResults["answer"]);
            Assert.Equal("1", oResults["orders"]);
            List<Order> oOrders = Orders(1);
            Assert.Equal("ESB1218A6050 B 3", string.Join(";", oOrders.ConvertAll(o => string.Join(" ", o.Symbol.Name, o.Side, o.Qty))));
        }
    }
}
