using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.prideren.omne.om;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The order windows behind a test-granted licence: orders the server takes once the program
    /// is logged in reach its stores and the windows that list them.
    /// </summary>
    public class OrderWindowsTests : IDisposable
    {
        private static readonly string PRI_sDir = Path.GetDirectoryName(typeof(OrderWindowsTests).Assembly.Location);
        private readonly Server PRI_oServer;

        public OrderWindowsTests()
        {
            PRI_oServer = new Server(ServerData.Load(Path.Combine(PRI_sDir, "server.tbl")));
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        /// <summary>
        /// Runs the launcher's Recent Orders probe of the mode, the server taking the orders of the
        /// types given (limit 5000.00 or market) once the program's order link is logged in.
        /// </summary>
        private Dictionary<string, string> RunWithOrders(string sMode, List<Order> oOrders, params string[] asTypes)
        {
            return RunWithOrders(sMode, oOrders, r => false, asTypes);
        }

        private Dictionary<string, string> RunWithOrders(string sMode, List<Order> oOrders, Func<Dictionary<string, string>, bool> oDone, params string[] asTypes)
        {
            // the orders are placed once the program's login is complete, its orders loaded
            ManualResetEvent oComplete = new ManualResetEvent(false);
            Thread oPlacer = new Thread(() =>
            {
                oComplete.WaitOne(120000);
                foreach (string sType in asTypes)
                    oOrders.Add(Place("A1001", "ESZ6", sType, sType == "L" ? "5000.00" : null));
            });
            oPlacer.IsBackground = true;
            oPlacer.Start();
            return StartTests.Run("GalleroLauncher.exe " + sMode, 240, r => (r.ContainsKey("complete") && oComplete.Set() && false) || oDone(r));
        }

        private Order Place(string sAccount, string sSymbol, string sType, string sPrice)
        {
            OMNM oRq = new OMNM();
            oRq.OMaddData(54008, sAccount);
            oRq.OMaddData(10101, "CME");
            oRq.OMaddData(10100, sSymbol);
            oRq.OMaddData(12003, "B");
            oRq.OMaddData(12004, "2");
            oRq.OMaddData(12008, sType);
            if (sPrice != null)
                oRq.OMaddData(10306, sPrice);
            string sError;
            Order o = PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError);
            Assert.True(o != null, sError);
            return o;
        }

        /// <summary>
        /// A limit order below the market stays working and a market order fills: Recent Orders
        /// shows the first among the working orders and the second among the completed ones.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersShowsTheOrdersTheServerWorksAndFills()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("orders", oOrders, "L", "M");
            Assert.Equal(2, oOrders.Count);
            Assert.Equal(oOrders[0].Id + " open|" + oOrders[1].Id + " Filled", oResults["orders"]);
        }

        /// <summary>
        /// Modify Order on a working order opens the modify window with the order's price; a price
        /// step up and its button send modify_order, and the new price comes back to Recent Orders.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersModifiesTheSelectedOrder()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:1 open:MnuActualOrdersClick modify modify:up rows:ActualOrders:PRI_oGdWO:Limit_Price:5000.25", oOrders, "L");
            Assert.Equal("Modify Order " + oOrders[0].Id + "|5000.00|", oResults["modify:up"]);
            Assert.Equal("5000.25", oResults["rows:ActualOrders:PRI_oGdWO:Limit_Price:5000.25"]);
            Assert.Equal(5000.25, oOrders[0].Price);
        }

        /// <summary>
        /// Cancel Order on a working order sends pull_order: the server completes the order and the
        /// window moves it to the completed orders as cancelled.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersCancelsTheSelectedOrder()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("cancel", oOrders, "L");
            Assert.Single(oOrders);
            Assert.False(oOrders[0].Working);
            Assert.Equal("C", oOrders[0].Completion);
            Assert.Equal("|" + oOrders[0].Id + " Cancelled", oResults["cancel"]);
        }
    
        /// <summary>
        /// Set User Tag on a working order opens the user tag window; its OK sends modify_order
        /// with the tag, which comes back to Recent Orders. Create OCO links the two working
        /// orders at the server (om_process_link_orders); once one fills, the server cancels the
        /// other and both leave the working orders.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersSetsAUserTagAndLinksOrdersAsOco()
        {
            List<Order> oOrders = new List<Order>();
            OMNM oFill = new OMNM();
            oFill.OMaddData(10300, "SO2");
            oFill.OMaddData(10306, "7000.00");
            string sError;
            bool bFilled = false;
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 open:MnuActualOrdersClick rows:ActualOrders:PRI_oGdWO:Order_Number usertag usertag:T1 rows:ActualOrders:PRI_oGdWO:Order_Tag:T1, oco "
                + "rows:ActualOrders:PRI_oGdWO:Linked_OCO_Orders:SO1,SO1 rows:ActualOrders:PRI_oGdCO:Order_Number:SO2,SO1", oOrders,
                r =>
                {
                    // once linked, SO2 is moved above the market and fills
                    if (!bFilled && r.ContainsKey("rows:ActualOrders:PRI_oGdWO:Linked_OCO_Orders:SO1,SO1"))
                        bFilled = PRI_oServer.Book.Modify(PRI_oServer.Data.FindUser("demo"), oFill, out sError) != null;
                    return false;
                }, "L", "L");
            Assert.Equal("SO1,SO2", oResults["rows:ActualOrders:PRI_oGdWO:Order_Number"]);
            Assert.Equal("", oResults["usertag:T1"]);
            Assert.Equal("T1,", oResults["rows:ActualOrders:PRI_oGdWO:Order_Tag:T1,"]);
            Assert.Equal("SO1,SO1", oResults["rows:ActualOrders:PRI_oGdWO:Linked_OCO_Orders:SO1,SO1"]);
            Assert.Equal("SO2,SO1", oResults["rows:ActualOrders:PRI_oGdCO:Order_Number:SO2,SO1"]);
            Assert.Equal("T1 C F", oOrders[0].Tag + " " + oOrders[0].Completion + " " + oOrders[1].Completion);
        }

        /// <summary>
        /// A column hidden through the column settings of Recent Orders' working grid and of the
        /// Order Book's ladder stays hidden in the window's clone (made from the data it saves).
        /// </summary>
        [LauncherFact]
        public void OrderWindowsKeepAHiddenColumnWhenReopened()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order open:MnuActualOrdersClick hide:ActualOrders:PRI_oGdWO:Status open:MnuOrderBookClick book hide:NewNewOrderBook:PRI_oGrid:Orders", 120);
            Assert.Equal("True False False", oResults["hide:ActualOrders:PRI_oGdWO:Status"]);
            Assert.Equal("True False False", oResults["hide:NewNewOrderBook:PRI_oGrid:Orders"]);
        }

        /// <summary>
        /// Fill History lists the fill of the market order the server filled.
        /// </summary>
        [LauncherFact]
        public void FillHistoryListsTheServersFills()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 open:MnuFillHistoryClick rows:FillHistory:PRI_oGrid:Order_Number", oOrders, "L", "M");
            Assert.Equal(oOrders[1].Id, oResults["rows:FillHistory:PRI_oGrid:Order_Number"]);
        }

        /// <summary>
        /// Recent Orders' account box set to Filtered shows only the orders of the accounts ticked
        /// in the account filter; set back to ALL it shows every order again.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersAccountFilterNarrowsTheRows()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 open:MnuActualOrdersClick rows:ActualOrders:PRI_oGdCO:Order_Number accounts:A1002 accounts:A1001 accounts", oOrders, "L", "M");
            string sAll = oOrders[0].Id + "|" + oOrders[1].Id;
            Assert.Equal("1 |", oResults["accounts:A1002"]);
            Assert.Equal("1 " + sAll, oResults["accounts:A1001"]);
            Assert.Equal("0 " + sAll, oResults["accounts"]);
        }

        /// <summary>
        /// Order History asks the server for the days with orders; a search of today over every
        /// account (show_order_history_summary) lists the working and the filled order; the filled
        /// order's history (show_order_history_detail) shows its updates, the last first.
        /// </summary>
        [LauncherFact]
        public void OrderHistorySearchListsTheOrdersOfTheDay()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 open:MnuOrderHistoryClick history rows:AOOH:PRI_oGdWO:Order_Number rows:AOOH:PRI_oGdCO:Order_Number detail rows:OrderHistory:PRI_oGdOH:Status", oOrders, "L", "M");
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + " 2", oResults["history"]);
            Assert.Equal(oOrders[0].Id, oResults["rows:AOOH:PRI_oGdWO:Order_Number"]);
            Assert.Equal(oOrders[1].Id, oResults["rows:AOOH:PRI_oGdCO:Order_Number"]);
            Assert.Equal("History for Order " + oOrders[1].Id + " on " + DateTime.Now.ToString("yyyy-MM-dd"), oResults["detail"]);
            Assert.Equal("complete,fill,open,Order received from client", oResults["rows:OrderHistory:PRI_oGdOH:Status"]);
        }

        /// <summary>
        /// A double click on Recent Orders' working order opens its history (show_order_history):
        /// the updates of that order only, the first first.
        /// </summary>
        [LauncherFact]
        public void RecentOrdersShowsTheHistoryOfAWorkingOrder()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 open:MnuActualOrdersClick rows:ActualOrders:PRI_oGdWO:Order_Number detail:ActualOrders:PRI_oGdWO rows:OrderHistory:PRI_oGdOH:Status", oOrders, "L", "M");
            Assert.Equal("History for Order " + oOrders[0].Id, oResults["detail:ActualOrders:PRI_oGdWO"]);
            Assert.Equal("Order received from client,open", oResults["rows:OrderHistory:PRI_oGdOH:Status"]);
        }

        /// <summary>
        /// The Order Book opens inside a tab container: it leaves the main window's MDI area for
        /// the container's panel without an error box. Its ladder shows the server's order book,
        /// then the levels a move of the market brings (the old ones emptied); a click on the bid
        /// size places a limit buy at that price, which the server works and the ladder shows.
        /// Drip Orders refuses a drip without a symbol.
        /// </summary>
        [LauncherFact]
        public void OrderBookShowsTheServersDepthAndPlacesAnOrderByAClickOnAPrice()
        {
            PRI_oServer.Market.Stop();
            Symbol oSym = PRI_oServer.Data.FindSymbol("CME", "ESZ6");
            Quote q = PRI_oServer.Market.Get(oSym);
            Func<string> oLevels = () => Market.Price(oSym, q.Ask) + " /" + q.AskSize + "|" + Market.Price(oSym, q.Bid) + " " + q.BidSize + "/";
            string sImage = oLevels(), sMoved = null;
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order open:MnuOrderBookClick book dom:ESZ6.CME domnew domclick:Bid_Volume:2 domorders drip", 240, r =>
            {
                if (sMoved == null && r.ContainsKey("dom:ESZ6.CME"))
                {
                    PRI_oServer.Market.Tick();
                    sMoved = oLevels();
                }
                return false;
            });
            Assert.Equal("TabContainer True False False", oResults["book"]);
            Assert.Equal(sImage, oResults["dom:ESZ6.CME"]);
            Assert.Equal(sMoved, oResults["domnew"]);
            string sBid = Market.Price(oSym, q.Bid);
            Assert.Equal(sBid, oResults["domclick:Bid_Volume:2"]);
            Assert.Equal(sBid + " b2", oResults["domorders"]);
            Order o = Assert.Single(PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false));
            Assert.Equal("L B 2 " + sBid + " True", o.Type + " " + o.Side + " " + o.Qty + " " + Market.Price(oSym, o.Price) + " " + o.Working);
            Assert.Equal("Invalid Symbol..", oResults["drip"]);
        }

        /// <summary>
        /// The bracket templates window refuses a template without levels; a saved template goes
        /// to the server, which hands it back at the next login.
        /// </summary>
        [LauncherFact]
        public void BracketTemplateIsRefusedWithoutLevelsAndRestoredAtTheNextLogin()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order bracket:B1 forms bracket:B2:8 brackets", 120);
            Assert.EndsWith("box Target is empty", oResults["forms"]);
            Assert.Equal("B2 8-8", oResults["brackets"]);
            oResults = StartTests.Run("GalleroLauncher.exe order brackets", 120);
            Assert.Equal("B2 8-8", oResults["brackets"]);
        }

        /// <summary>
        /// With a saved bracket template enabled in the Order Book, a click on the ask size sends
        /// submit_bracket_order (a sell at the ask) with the template's levels; once it fills, the
        /// server works its target (a buy limit 8 ticks down) and its stop (8 ticks up), one
        /// cancelling the other, and the ladder shows the target.
        /// </summary>
        [LauncherFact]
        public void OrderBookPlacesABracketOrder()
        {
            PRI_oServer.Market.Stop();
            OMNM oFill = new OMNM();
            oFill.OMaddData(10300, "SO1");
            oFill.OMaddData(10306, "5000.00");
            string sError;
            bool bFilled = false;
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order bracket:B2:8 brackets open:MnuOrderBookClick book dom:ESZ6.CME dombracket:B2 domclick:Ask_Volume:1 orders:3 domorders", 240, r =>
            {
                // once placed, the sell is moved below the market and fills at the bid
                if (!bFilled && r.ContainsKey("domclick:Ask_Volume:1"))
                    bFilled = PRI_oServer.Book.Modify(PRI_oServer.Data.FindUser("demo"), oFill, out sError) != null;
                return false;
            });
            Assert.Equal("True", oResults["dombracket:B2"]);
            Assert.Equal("6012.50", oResults["domclick:Ask_Volume:1"]);
            Assert.Equal("6010.00 b1", oResults["domorders"]);
            List<Order> oOrders = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false);
            Assert.Equal("SO1 L S 1 6012 F|SO3 L B 1 6010 SO3|SO4 STP B 1 6014 SO3", string.Join("|", oOrders.Select(o => o.Id + " " + o.Type + " " + o.Side + " " + o.Qty + " "
                + (o.Completion == "F" ? o.AvgPrice + " F" : (o.Type == "L" ? o.Price : o.Trigger) + " " + o.Oco))));
        }

        /// <summary>
        /// The Order Book's columns read what the server keeps: Trade Volume and the market profile
        /// the volume filled at each price, QP the quantity queued ahead of the book's working sell at the ask (another
        /// account's 3), and Orders the target of that sell, a bracket order, 8 ticks down; dragged
        /// 4 ticks further the target moves on the server (update_target_bracket_level) and on the ladder.
        /// </summary>
        [LauncherFact]
        public void OrderBookShowsVolumeQueuePositionAndAMovedBracketTarget()
        {
            PRI_oServer.Market.Stop();
            string sError;
            foreach (string[] a in new[] { new[] { "B", "M", "2" }, new[] { "S", "M", "5" }, new[] { "S", "L", "3" } })
            {
                OMNM oRq = new OMNM();
                foreach (var f in new Dictionary<int, string> { { 54008, "A1002" }, { 10101, "CME" }, { 10100, "ESZ6" }, { 12003, a[0] }, { 12008, a[1] }, { 12004, a[2] }, { 10306, "6012.50" } })
                    oRq.OMaddData(f.Key, f.Value);
                Assert.True(PRI_oServer.Book.Place(PRI_oServer.Data.FindUser("demo"), oRq, out sError) != null, sError);
            }
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order bracket:B2:8 brackets open:MnuOrderBookClick book dom:ESZ6.CME dombracket:B2 domclick:Ask_Volume:1 " +
                "domcol:Total_Volume domprofile domcol:QP domorders:6012.50_s1|6010.50_(b1) domdrag:6010.50:6009.50 domorders:6012.50_s1|6009.50_(b1)", 240);
            Assert.Equal("6012.50 2|6012.00 5", oResults["domcol:Total_Volume"]);
            Assert.Equal("6012.50 2|6012.00 5", oResults["domprofile"]);
            Assert.Equal("6012.50 3", oResults["domcol:QP"]);
            Assert.Equal("6012.50 s1|6010.50 (b1)", oResults["domorders:6012.50_s1|6010.50_(b1)"]);
            Order o = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), true).Single(x => x.Bracket != null);
            Assert.Equal(o.Id + "t8", oResults["domdrag:6010.50:6009.50"]);
            Assert.Equal("6012.50 s1|6009.50 (b1)", oResults["domorders:6012.50_s1|6009.50_(b1)"]);
            Assert.Equal("A1001 12", o.Account.Id + " " + o.Bracket.OMgetDataString(54456, 0));
        }

        /// <summary>
        /// With OCO enabled in the Order Book, clicks on the bid and the ask sizes collect a buy and
        /// a sell; Submit OCO sends them in one submit_oco_order, and the server works both linked.
        /// </summary>
        [LauncherFact]
        public void OrderBookSubmitsAnOcoOrder()
        {
            PRI_oServer.Market.Stop();
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order open:MnuOrderBookClick book dom:ESZ6.CME domoco domclick:Bid_Volume:1 domclick:Ask_Volume:1 domsubmit domorders:6012.50_s1|6012.00_b1", 240);
            Assert.Equal("True", oResults["domoco"]);
            Assert.Equal("6012.50 s1|6012.00 b1", oResults["domorders:6012.50_s1|6012.00_b1"]);
            List<Order> oOrders = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false);
            Assert.Equal("L B 1 6012.00 SO1 True|L S 1 6012.50 SO1 True", string.Join("|", oOrders.Select(o => o.Type + " " + o.Side + " " + o.Qty + " " + Market.Price(o.Symbol, o.Price) + " " + o.Oco + " " + o.Working)));
        }

        /// <summary>
        /// A drip order sent from Drip Orders (omd_submit_drip_order) is enabled by the program once
        /// the server answers its id; the server then places its market orders of 1 each second
        /// up to the total, and the drip order comes back complete.
        /// </summary>
        [LauncherFact]
        public void DripOrderPlacesItsOrdersUpToTheTotal()
        {
            List<Order> oOrders = new List<Order>();
            Dictionary<string, string> oResults = RunWithOrders("order orders:2 drip dripsend:ESZ6.CME:3 drips:complete orders:5", oOrders, "L", "M");
            Assert.Equal("", oResults["dripsend:ESZ6.CME:3"]);
            Assert.Equal("complete", oResults["drips:complete"]);
            List<Order> oDripped = PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false).FindAll(o => !oOrders.Contains(o));
            Assert.Equal(3, oDripped.Count);
            Assert.All(oDripped, o => Assert.Equal("ESZ6 M B 1 F", o.Symbol.Name + " " + o.Type + " " + o.Side + " " + o.Qty + " " + o.Completion));
        }

        /// <summary>
        /// A trader's running drip order is listed in the broker's Drip Orders (get_drip_orders_ib
        /// at login); the broker's edit of its End At Qty (omd_modify_drip_order) reaches the running
        /// drip, which, past the new total, completes.
        /// </summary>
        [LauncherFact]
        public void BrokerSeesAndModifiesTheTradersDripOrder()
        {
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe order drip dripsend:ESZ6.CME:1000 drips:enabled", 120);
            Assert.Equal("enabled", oResults["drips:enabled"]);
            oResults = StartTests.Run("GalleroLauncher.exe risk broker answer:No complete menu:MnuDripOrdersClick value:DripOrders:PRI_oGrid:SD1:Status"
                + " \"edit:DripOrders:PRI_oGrid:SD1:End At Qty:2\" value:DripOrders:PRI_oGrid:SD1:Status:Enabled", 120);
            Assert.Equal("Enabled", oResults["value:DripOrders:PRI_oGrid:SD1:Status"]);
            Assert.Equal("complete", oResults["value:DripOrders:PRI_oGrid:SD1:Status:Enabled"]);
        }
    }
}
