using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using com.prideren.omne.om;
using com.welteno.gallero;
using stubs.server;
using Xunit;

namespace Gallero.Tests
{
    /// <summary>
    /// The order entry windows behind a test-granted licence (launcher mode "entry"): each is
    /// opened from its menu item, filled in as a user does and sent; the window's own refusals
    /// show, and the orders reach the server and come back to the order store.
    /// </summary>
    public class OrderEntryTests : IDisposable
    {
        private readonly Server PRI_oServer;

        public OrderEntryTests()
        {
            ServerData oData = ServerData.Load(Path.Combine(Path.GetDirectoryName(typeof(OrderEntryTests).Assembly.Location), "server.tbl"));
            // the trader's account allocation template (the data file has the broker's)
            oData.Allocations.AddRange(oData.Allocations.FindAll(a => a[0] == "broker").ConvertAll(a => new[] { "demo", a[1], a[2], a[3] }));
            // an equity typed as the program reads the type (the data file's types are lower case)
            oData.Symbols.Add(new Symbol { Exchange = "NASDAQ", Name = "MSFT", Product = "MSFT", Description = "Microsoft Corp.", TickSize = 0.01, PointValue = 1, Type = "Equity" });
            oData.Prices["NASDAQ|MSFT"] = 415.20;
            PRI_oServer = new Server(oData);
            PRI_oServer.Quiet = true;
            PRI_oServer.Start();
        }

        public void Dispose()
        {
            PRI_oServer.Stop();
        }

        private List<Order> Orders()
        {
            return PRI_oServer.Book.Select(PRI_oServer.Data.FindUser("demo"), new OMNM(), false);
        }

        /// <summary>
        /// Launcher probes that open the window from its menu handler and pick the account and exchange.
        /// </summary>
        private static string Open(string sForm, string sMenu)
        {
            return "menu:" + sMenu + " open:" + sForm + " set:" + sForm + ":PRI_oCbAccounts:A1001 set:" + sForm + ":PRI_oCbExchange:CME";
        }

        /// <summary>
        /// EZ Place Order: an unknown symbol, a missing price (the price box cleared) and
        /// a zero quantity are refused in the window's message line; a limit buy below the market
        /// is sent and comes back working, and a market buy then comes back filled.
        /// </summary>
        [LauncherFact]
        public void EZPlaceOrderRefusesBadInputAndSendsOrdersThatComeBackWorkingAndFilled()
        {
            const string EZ = "set:EZPlaceOrder:", PLACE = " click:EZPlaceOrder:BnPlaceOrderClick", MESSAGE = " text:EZPlaceOrder:PRI_oLblMessage:";
            string sLookup = " " + EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract ";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " +
                Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + " " + EZ + "PRI_oCbContract:XXZ9 click:EZPlaceOrder:CbContractValidated" + MESSAGE + "symbol" + sLookup + "text:EZPlaceOrder:PRI_oLblDesc " +
                EZ + "PRI_oChkCloseAfter:False " + EZ + "PRI_oCbOrderType:Limit " + EZ + "PRI_oDuOrderPrice: " + EZ + "PRI_oNuOrderSize:2" + PLACE + MESSAGE + "price " +
                EZ + "PRI_oDuOrderPrice:6000.00 " + EZ + "PRI_oNuOrderSize:0" + PLACE + MESSAGE + "quantity " + EZ + "PRI_oNuOrderSize:2" + PLACE + " order:ESZ6:open " +
                EZ + "PRI_oCbOrderType:Market " + EZ + "PRI_oNuOrderSize:1" + PLACE + " order:ESZ6:F", 240);
            Assert.Equal("EZPlaceOrder errors 0", oResults["open:EZPlaceOrder"]);
            Assert.Equal("Invalid Symbol..", oResults["text:EZPlaceOrder:PRI_oLblMessage:symbol"]);
            Assert.Equal("E-mini S&P 500 Dec 2026", oResults["text:EZPlaceOrder:PRI_oLblDesc"]);
            Assert.Equal("Enter the Order Price", oResults["text:EZPlaceOrder:PRI_oLblMessage:price"]);
            Assert.Equal("Enter a non-zero quantity as Order Size", oResults["text:EZPlaceOrder:PRI_oLblMessage:quantity"]);
            List<Order> oOrders = Orders();
            Assert.Equal(2, oOrders.Count);
            Assert.Equal("A1001 ESZ6 B L 2 6000 open", string.Join(" ", oOrders[0].Account.Id, oOrders[0].Symbol.Name, oOrders[0].Side, oOrders[0].Type, oOrders[0].Qty, oOrders[0].Price, oOrders[0].Status));
            Assert.Equal("M 1 F", string.Join(" ", oOrders[1].Type, oOrders[1].Filled, oOrders[1].Completion));
            Assert.Equal("complete F,open ", oResults["order:ESZ6:F"]);
        }

        /// <summary>
        /// EZ Place Order with the account template SPLIT (A1001 1, A1002 2) sends a limit buy of 3
        /// as one order list: the server places one order per account of the template.
        /// </summary>
        [LauncherFact]
        public void EZPlaceOrderWithAnAccountTemplatePlacesAnOrderPerAccount()
        {
            const string EZ = " set:EZPlaceOrder:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " + Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract" +
                EZ + "PRI_oCbOrderType:Limit" + EZ + "PRI_oDuOrderPrice:6000.00" + EZ + "PRI_oNuOrderSize:3" + EZ + "PRI_oCbAccTemplate:SPLIT" + EZ + "PRI_oChkAccTemplates:True click:EZPlaceOrder:BnPlaceOrderClick order:ESZ6:open", 240);
            Assert.StartsWith("open", oResults["order:ESZ6:open"]);
            Assert.Equal("A1001 B L 1 6000 open|A1002 B L 2 6000 open", string.Join("|", Orders().Select(o => string.Join(" ", o.Account.Id, o.Side, o.Type, o.Qty, o.Price, o.Status))));
        }

        /// <summary>
        /// EZ Place Order with its limit price dynamic on the bid, switched from ESZ6 to an equity
        /// (whose sizes step by 100), prices the order at the equity's bid and follows it as it moves.
        /// </summary>
        [LauncherFact]
        public void EZPlaceOrderDynamicPriceFollowsAnEquityItSwitchesTo()
        {
            const string EZ = " set:EZPlaceOrder:", PRICE = " price:EZPlaceOrder:PRI_oDuOrderPrice:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " + Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract" +
                EZ + "PRI_oCbOrderType:Limit" + EZ + "PRI_oRdLimDynamic:True" + EZ + "PRI_oCbLimPriceField:Bid_Price" + PRICE + "ESZ6" +
                EZ + "PRI_oCbExchange:NASDAQ" + EZ + "PRI_oCbContract:MSFT click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract:MSFT" + PRICE + "MSFT" + PRICE + "moved", 240);
            Assert.Matches(@"^6\d{3}\.\d\d$", oResults["price:EZPlaceOrder:PRI_oDuOrderPrice:ESZ6"]);
            Assert.Matches(@"^4\d\d\.\d\d$", oResults["price:EZPlaceOrder:PRI_oDuOrderPrice:MSFT"]);
            Assert.Matches(@"^4\d\d\.\d\d$", oResults["price:EZPlaceOrder:PRI_oDuOrderPrice:moved"]);
        }

        /// <summary>
        /// With inactive accounts shown (Preferences), the server's notices that EZ Place Order's
        /// account went inactive and then active again leave it shown in the account box; a
        /// rename of the other account, noticed after them, marks when the window has taken both.
        /// </summary>
        [LauncherFact]
        public void EZPlaceOrderKeepsItsAccountShownWhenTheServerReactivatesIt()
        {
            bool bSent = false;
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry prefer:PRI_oChkHideInactiveAcc:False " + Open("EZPlaceOrder", "MnuEZPlaceOrderClick") +
                " items:EZPlaceOrder:PRI_oCbAccounts:A1002_-_Demo_Stocks text:EZPlaceOrder:PRI_oCbAccounts", 240, r =>
            {
                if (!bSent && r.ContainsKey("set:EZPlaceOrder:PRI_oCbExchange:CME"))
                {
                    bSent = true;
                    foreach (string[] sNotice in new[] { new[] { "A1001", "Demo Futures", "inactive" }, new[] { "A1001", "Demo Futures", "active" }, new[] { "A1002", "Demo Stocks", "active" } })
                    {
                        OMNM oNm = new OMNM();
                        oNm.OMaddData(54288, "modify_account");
                        oNm.OMaddData(54008, sNotice[0]);
                        oNm.OMaddData(54002, sNotice[1]);
                        oNm.OMaddData(54003, sNotice[2]);
                        oNm.OMaddData(54013, "FCM1");
                        oNm.OMaddData(54014, "IB1");
                        PRI_oServer.SendToAccount(Server.ORDER, PRI_oServer.Data.FindAccount(sNotice[0]), oNm);
                    }
                }
                return false;
            });
            Assert.Equal("A1001 - Demo Futures", oResults["set:EZPlaceOrder:PRI_oCbAccounts:A1001"]);
            Assert.Equal("A1001 - Demo Futures", oResults["text:EZPlaceOrder:PRI_oCbAccounts"]);
        }

        /// <summary>
        /// Fill alerts of three market buys from EZ Place Order (1, 2 and 3, so none repeats another):
        /// the first stays long in slot 1, the second stays briefly in slot 2 and leaves, and the
        /// third then takes slot 2 beside the first.
        /// </summary>
        [LauncherFact]
        public void FillAlertAfterOneHasLeftTakesTheSlotItFreed()
        {
            const string EZ = " set:EZPlaceOrder:", PLACE = " click:EZPlaceOrder:BnPlaceOrderClick", STAY = " stay:PRI_oNmFillAlert:", FILLS = " slots:FillAlert:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " + Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract" +
                EZ + "PRI_oChkCloseAfter:False" + EZ + "PRI_oCbOrderType:Market" + STAY + "10000" + EZ + "PRI_oNuOrderSize:1" + PLACE + FILLS + "1" + STAY + "5" + EZ + "PRI_oNuOrderSize:2" + PLACE +
                FILLS + "2" + FILLS + "1:left" + STAY + "10000" + EZ + "PRI_oNuOrderSize:3" + PLACE + FILLS + "2:third", 240);
            Assert.Equal("1", oResults["slots:FillAlert:1"]);
            Assert.Equal("1,2", oResults["slots:FillAlert:2"]);
            Assert.Equal("1", oResults["slots:FillAlert:1:left"]);
            Assert.Equal("1,2", oResults["slots:FillAlert:2:third"]);
        }

        /// <summary>
        /// Place Order lists the contracts the program has (here one EZ Place Order looked up):
        /// its own boxes refuse a missing account, an exchange without a known product, a zero
        /// quantity, a missing price and a missing trigger; a sell limit at the bid's side comes back
        /// filled and a buy stop above the market stays working.
        /// </summary>
        [LauncherFact]
        public void PlaceOrderRefusesBadInputAndSendsLimitAndStopOrders()
        {
            const string PO = "set:PlaceOrder:", PLACE = " click:PlaceOrder:BnPlaceOrderClick box:OK:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry menu:MnuPlaceOrderClick open:PlaceOrder" + PLACE + "account " +
                PO + "PRI_oCbExchange:CME " + PO + "PRI_oCbAccounts:A1001" + PLACE + "product " +
                Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + " set:EZPlaceOrder:PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract click:EZPlaceOrder:BnCancelClick " +
                PO + "PRI_oCbExchange:NYMEX " + PO + "PRI_oCbExchange:CME " + PO + "PRI_oCbProduct:ES " + PO + "PRI_oCbContract:ESZ6 " + PO + "PRI_oCbAccounts:A1001 " +
                PO + "PRI_oCbOrderType:Limit " + PO + "PRI_oDuOrderPrice:" + PLACE + "quantity " + PO + "PRI_oNuOrderSize:3" + PLACE + "price " +
                PO + "PRI_oDuOrderPrice:6000.00 " + PO + "PRI_oRdSell:True click:PlaceOrder:BnPlaceOrderClick order:ESZ6:F " +
                PO + "PRI_oCbOrderType:Stop_Market " + PO + "PRI_oRdBuy:True " + PO + "PRI_oDuStopPrice:" + PLACE + "trigger " + PO + "PRI_oDuStopPrice:6100.00 click:PlaceOrder:BnPlaceOrderClick order:ESZ6:open", 240);
            Assert.Equal("PlaceOrder errors 0", oResults["open:PlaceOrder"]);
            Assert.Equal("Select an Account", oResults["box:OK:account"]);
            Assert.Equal("Select a Product for the order ", oResults["box:OK:product"]);
            Assert.Equal("Enter a non-zero quantity as Order Size", oResults["box:OK:quantity"]);
            Assert.Equal("Enter the Order Price", oResults["box:OK:price"]);
            Assert.Equal("complete F", oResults["order:ESZ6:F"]);
            Assert.Equal("Enter the Trigger Price", oResults["box:OK:trigger"]);
            List<Order> oOrders = Orders();
            Assert.Equal(2, oOrders.Count);
            Assert.Equal("A1001 ESZ6 S L 3 6000 3", string.Join(" ", oOrders[0].Account.Id, oOrders[0].Symbol.Name, oOrders[0].Side, oOrders[0].Type, oOrders[0].Qty, oOrders[0].Price, oOrders[0].Filled));
            Assert.Equal("B STP 3 6100 open", string.Join(" ", oOrders[1].Side, oOrders[1].Type, oOrders[1].Qty, oOrders[1].Trigger, oOrders[1].Status));
        }

        /// <summary>
        /// Place Order refuses a stop market order whose stop price is off the contract's tick:
        /// nothing is sent and no order is left waiting for its acknowledgement.
        /// </summary>
        [LauncherFact]
        public void PlaceOrderRefusingAnOffTickStopPriceLeavesNoWaitingOrder()
        {
            const string PO = "set:PlaceOrder:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " +
                Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + " set:EZPlaceOrder:PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract click:EZPlaceOrder:BnCancelClick " +
                "menu:MnuPlaceOrderClick open:PlaceOrder " + PO + "PRI_oCbExchange:CME " + PO + "PRI_oCbProduct:ES " + PO + "PRI_oCbContract:ESZ6 " + PO + "PRI_oCbAccounts:A1001 " +
                PO + "PRI_oCbOrderType:Stop_Market " + PO + "PRI_oNuOrderSize:1 " + PO + "PRI_oDuStopPrice:6100.10 click:PlaceOrder:BnPlaceOrderClick box:OK:stop pending", 240);
            Assert.Equal("PlaceOrder errors 0", oResults["open:PlaceOrder"]);
            Assert.Equal("Invalid Stop Price", oResults["box:OK:stop"]);
            Assert.Equal("0", oResults["pending"]);
            Assert.Empty(Orders());
        }

        /// <summary>
        /// Place Manual Fills asks for confirmation: Cancel sends nothing, OK sends the fill, which
        /// the server books at its price.
        /// </summary>
        [LauncherFact]
        public void ManualFillIsSentOnlyOnceConfirmedAndComesBackFilled()
        {
            const string EZ = "set:EZPlaceOrder:", PLACE = " click:EZPlaceOrder:BnPlaceOrderClick box:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry " + Open("EZPlaceOrder", "MnuManualFillsClick") + " " +
                EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract items:EZPlaceOrder:PRI_oCbOrderType " + EZ + "PRI_oNuOrderSize:2 " +
                EZ + "PRI_oDuOrderPrice:6005.00" + PLACE + "Cancel" + PLACE + "OK order:ESZ6:F", 240);
            Assert.Equal("Manual Fill selected Manual Fill", oResults["items:EZPlaceOrder:PRI_oCbOrderType"]);
            Assert.StartsWith("Entering a manual fill will alter the current position.", oResults["box:Cancel"]);
            Assert.EndsWith("Buy 2 ESZ6  Account: A1001 - Demo Futures", oResults["box:OK"]);
            Assert.Equal("complete F", oResults["order:ESZ6:F"]);
            Order oOrder = Orders().Single();
            Assert.Equal("E manual 2 6005", string.Join(" ", oOrder.Type, oOrder.Route, oOrder.Filled, oOrder.AvgPrice));
        }

        /// <summary>
        /// Place Manual Fills with an account template and no account picked asks for
        /// confirmation naming the template.
        /// </summary>
        [LauncherFact]
        public void ManualFillWithAnAccountTemplateAsksForConfirmation()
        {
            const string EZ = "set:EZPlaceOrder:";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry menu:MnuManualFillsClick open:EZPlaceOrder " + EZ + "PRI_oCbExchange:CME " +
                EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract " + EZ + "PRI_oNuOrderSize:2 " + EZ + "PRI_oDuOrderPrice:6005.00 " +
                EZ + "PRI_oCbAccTemplate:SPLIT " + EZ + "PRI_oChkAccTemplates:True state:EZPlaceOrder:PRI_oCbAccounts click:EZPlaceOrder:BnPlaceOrderClick box:Cancel", 240);
            Assert.Equal(string.Empty, oResults["state:EZPlaceOrder:PRI_oCbAccounts"]);
            Assert.EndsWith("Buy 2 ESZ6  Account: SPLIT", oResults["box:Cancel"]);
        }

        /// <summary>
        /// Order Book: Order Defaults set in one book (duration, confirm, trailing) and saved as the
        /// default template (its container's menu) open the next book with them; picking its account
        /// shows the server's account balance (without an error), and a click on the label turns it
        /// off; its Buy Market then opens the order window with them, whose order reaches the server
        /// with that duration and fills. In that book price alerts a row above and below the last trade fire a pop-up once
        /// the market crosses one.
        /// </summary>
        [LauncherFact]
        public void OrderBookOpensWithTheDefaultsSavedAndItsPriceAlertFires()
        {
            const string OB = "NewNewOrderBook:", EZ = "EZPlaceOrder:";
            string[] sDefaults = { "CbDuration", "ChkOrderConfirm", "ChkTrBuy", "NmTrTicksBuy" };
            string sSymbol = " set:" + OB + "PRI_oTxtSymbol:ESZ6.CME click:" + OB + "TxtSym_Validated last:0";
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry menu:MnuOrderBookClick open:NewNewOrderBook" + sSymbol +
                string.Concat(sDefaults.Zip(new[] { "GTC", "True", "True", "7" }, (d, v) => " set:" + OB + "Def.PRI_o" + d + ":" + v)) +
                " click:TabContainer:MnuSetAsDefaultTemplateClick box:OK menu:MnuOrderBookClick open:NewNewOrderBook" + sSymbol +
                string.Concat(sDefaults.Select(d => " state:" + OB + "Def.PRI_o" + d)) + " errors:open set:" + OB + "PRI_oCbAccounts:A1001 text:" + OB + "PRI_oLblBuyingPower text:" + OB + "PRI_oLblBalance errors:account click:" + OB + "LblBalanceClick text:" + OB + "PRI_oLblBalance:off state:" + OB + "PRI_oLblBuyingPower set:" + OB + "PRI_oNuQty:2 " +
                "click:" + OB + "BnBuyMarketClick open:EZPlaceOrder state:" + EZ + "PRI_oCbOrderDuration state:" + EZ + "PRI_oCbOrderType click:" + EZ + "BnPlaceOrderClick order:ESZ6:F " +
                "last:-1 click:" + OB + "MnuSetPriceAlertClick last:1 click:" + OB + "MnuSetPriceAlertClick alert", 240);
            Assert.StartsWith("NewNewOrderBook errors", oResults["open:NewNewOrderBook"]);
            Assert.Equal("Saved as the default for new windows of this type.", oResults["box:OK"]);
            Assert.Equal("GTC True True 7", string.Join(" ", sDefaults.Select(d => oResults["state:" + OB + "Def.PRI_o" + d])));
            Assert.Equal("Account Balance 250000.00", oResults["text:" + OB + "PRI_oLblBalance"] + " " + oResults["text:" + OB + "PRI_oLblBuyingPower"]);
            Assert.Equal("0", oResults["errors:account"]);
            Assert.Equal("Account Balance (Off) ", oResults["text:" + OB + "PRI_oLblBalance:off"] + " " + oResults["state:" + OB + "PRI_oLblBuyingPower"]);
            Assert.Equal("GTC Market", oResults["state:" + EZ + "PRI_oCbOrderDuration"] + " " + oResults["state:" + EZ + "PRI_oCbOrderType"]);
            Order oOrder = Orders().Single();
            Assert.Equal("A1001 B M 2 GTC 2", string.Join(" ", oOrder.Account.Id, oOrder.Side, oOrder.Type, oOrder.Qty, oOrder.Duration, oOrder.Filled));
            Assert.Matches("^(High|Low) price [0-9.]+ reached for ESZ6\\.CME$", oResults["alert"]);
        }

        /// <summary>
        /// Trade Copier: a leader (Copy From) and its follower (Copy To) are set, both come back
        /// disabled; the follower's convert-to-market delay is set and comes back; both are enabled,
        /// and a leader's market order filled from EZ Place Order is copied to a follower's order,
        /// which fills too; the follower is then removed at the server and from the window.
        /// </summary>
        [LauncherFact]
        public void TradeCopierCopiesALeadersFillToItsFollowerUntilItIsRemoved()
        {
            const string TC = "TradeCopier:", EZ = "set:EZPlaceOrder:";
            string sMktAfter = null;
            Dictionary<string, string> oResults = StartTests.Run("GalleroLauncher.exe entry menu:MnuTradeCopierClick open:TradeCopier click:" + TC + "BnDisclaimerOkClick click:" + TC + "BnAddCopyFromClick " +
                "set:TradeCopyAdd2:PRI_oCbCopyFrom:A1001 click:TradeCopyAdd2:BnSetClick copies:A1001 click:" + TC + "MnuCopyToClick select:TradeCopyTo:PRI_oGrid:A1002 click:TradeCopyTo:BnSetClick copies:A1002 edit:A1002:Convert:5 copies:5:Convert " +
                "click:" + TC + "MnuEnAllClick copies:A1002_Enabled select:" + TC + "PRI_oGrid:A1001 click:" + TC + "LblEnableClick copies:A1001_Enabled " +
                Open("EZPlaceOrder", "MnuEZPlaceOrderClick") + " " + EZ + "PRI_oCbContract:ESZ6 click:EZPlaceOrder:CbContractValidated items:EZPlaceOrder:PRI_oCbContract " +
                EZ + "PRI_oCbOrderType:Market " + EZ + "PRI_oNuOrderSize:2 click:EZPlaceOrder:BnPlaceOrderClick order:ESZ6:F order:ESZ6 " +
                "select:" + TC + "PRI_oGrid:A1002 click:" + TC + "LblRemoveClick box:OK copies:=A1001_Enabled", 240, r =>
                {
                    // the server's follower link as it goes
                    OMNM oLink = PRI_oServer.Copier.Links("A1001").FirstOrDefault(n => n.OMgetDataString(58205, 0) != null);
                    sMktAfter = oLink == null ? sMktAfter : oLink.OMgetDataString(57128, 0);
                    return false;
                });
            Assert.StartsWith("TradeCopier", oResults["open:TradeCopier"]);
            Assert.Equal("A1001 Disabled A1002 Disabled", oResults["copies:A1002"]);
            Assert.Equal("A1001 Disabled A1002 Disabled 5", oResults["copies:5:Convert"]);
            Assert.Equal("5", sMktAfter);
            Assert.Equal("A1001 Enabled A1002 Enabled", oResults["copies:A1001_Enabled"]);
            List<Order> oOrders = Orders();
            Assert.Equal("A1001 M 2 F,A1002 M 2 F", string.Join(",", oOrders.Select(o => string.Join(" ", o.Account.Id, o.Type, o.Filled, o.Completion))));
            Assert.Equal("Remove Copy To Account A1002?", oResults["box:OK"]);
            Assert.Equal("A1001 Enabled", oResults["copies:=A1001_Enabled"]);
            Assert.Null(PRI_oServer.Copier.Links("A1001").Single().OMgetDataString(58205, 0));
        }
    }

    /// <summary>
    /// The order entry boxes and steppers on their own, without the program.
    /// </summary>
    public class OrderEntryBoxTests
    {
        private class NumberBox : TextBoxEx
        {
            public string Leave()
            {
                OnValidating(new CancelEventArgs());
                return Text;
            }
        }

        /// <summary>
        /// Under a culture whose decimal separator is a comma, a decimal box keeps a value typed
        /// with the dot its key filter takes, written back with a dot.
        /// </summary>
        [Fact]
        public void DecimalBoxKeepsADotValueUnderACommaCulture()
        {
            CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                NumberBox oBox = new NumberBox { IsNumber = true, IsReal = true, DoubleFormat = "0.00", Text = "1.5" };
                Assert.Equal("1.50", oBox.Leave());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oCulture;
            }
        }

        /// <summary>
        /// Trade Copier's convert-to-market delay stepped down from 0 seconds gives Never, not -1.
        /// </summary>
        [Fact]
        public void MarketAfterDelayStepsDownFromZeroToNever()
        {
            Assert.Equal(TradeCopier.NEVER, TradeCopier.GetDisplayTick("0", false));
        }
    }
}
