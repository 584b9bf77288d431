// Stands in for the trading back end's order handling: it keeps the orders it is sent, works,
// modifies and cancels them, fills them against the market's prices (a market order, or a limit
// or stop order made marketable, fills at the current bid or ask; a manual fill at its own price)
// and keeps the fills and the positions they make. Each change goes out as the updates 007's
// IntBrdcastWatcher (orders and fills, on the order link) and RmsWatcher (positions and account
// P&L, on the RMS link) read.
using System;
using System.Collections.Generic;
using System.Linq;
using com.prideren.omne.om;

namespace stubs.server
{
    public class Order
    {
        public string Id, OrigId, Window, User, Side, Type, Duration, Route, Tag, Oco, Reason;
        public Account Account;
        public Symbol Symbol;
        public double Price, Trigger, AvgPrice;
        public int Qty, Filled;
        public string Status = "open", Completion;
        public DateTime Created;
        // a bracket order's request: the target (54456 ticks, 54457 qty) and stop (54458, 54459)
        // exits it places once filled
        public OMNM Bracket;
        // the updates it went out with (its history)
        public readonly List<OMNM> Updates = new List<OMNM>();

        public bool Working
        {
            get { return Status != "complete"; }
        }

        public bool Buy
        {
            get { return Side.StartsWith("B"); }
        }
    }

    public class Fill
    {
        public string Id;
        public Order Order;
        public double Price;
        public int Qty;
        public DateTime Time;
    }

    public class Position
    {
        public Account Account;
        public Symbol Symbol;
        public int BuyQty, SellQty;
        public double BuyAmount, SellAmount;
        // the start-of-day position: signed quantity and price
        public int SodQty;
        public double SodPrice;
    }

    public class OrderBook
    {
        private readonly Server PRI_oServer;
        private readonly List<Order> PRI_oOrders = new List<Order>();
        private readonly List<Fill> PRI_oFills = new List<Fill>();
        private readonly Dictionary<string, Position> PRI_oPositions = new Dictionary<string, Position>();
        private int PRI_iNextId = 1;

        public OrderBook(Server oServer)
        {
            PRI_oServer = oServer;
            foreach (string[] a in oServer.Data.Sods)
            {
                Position p = PositionOf(oServer.Data.FindAccount(a[0]), oServer.Data.FindSymbol(a[1], a[2]));
                p.SodQty = (int)Market.Parse(a[3]);
                p.SodPrice = Market.Parse(a[4]);
            }
        }

        /// <summary>
        /// Sets the start-of-day position of the request's account (54008) and symbol (10101,
        /// 10100): side 12003, quantity 10308, price 10307; its fill and position go out again.
        /// </summary>
        public string EditSod(User oUser, OMNM oRq)
        {
            Account oAcc = PRI_oServer.Data.AccountsOf(oUser).Find(a => a.Id == oRq.OMgetDataString(54008, 0));
            Symbol oSym = PRI_oServer.Data.FindSymbol(oRq.OMgetDataString(10101, 0), oRq.OMgetDataString(10100, 0));
            if (oAcc == null || oSym == null)
            {
                return "Unknown account or symbol";
            }
            Position p;
            lock (this)
            {
                p = PositionOf(oAcc, oSym);
                p.SodQty = (int)Market.Parse(oRq.OMgetDataString(10308, 0)) * (oRq.OMgetDataString(12003, 0) == "S" ? -1 : 1);
                p.SodPrice = Market.Parse(oRq.OMgetDataString(10307, 0));
            }
            OMNM oFill = SodFields(p);
            oFill.OMaddData(20001, "sod_modify");
            PRI_oServer.SendToAccount(Server.ORDER, oAcc, oFill);
            PRI_oServer.SendToAccount(Server.RMS, oAcc, PositionFields(p));
            PRI_oServer.SendToAccount(Server.RMS, oAcc, AccountPnl(oAcc));
            return null;
        }

        /// <summary>
        /// A start-of-day position as the sod fill InsertSodFillDetails reads (no order id 10300).
        /// </summary>
        public OMNM SodFields(Position p)
        {
            OMNM oNm = new OMNM();
            lock (this)
            {
                oNm.OMaddData(10311, "SOD-" + p.Account.Id + "-" + p.Symbol.Name);
                AddAccount(oNm, p.Account);
                oNm.OMaddData(31003, p.Account.User);
                oNm.OMaddData(10101, p.Symbol.Exchange);
                oNm.OMaddData(10100, p.Symbol.Name);
                oNm.OMaddData(749, p.Symbol.Product);
                oNm.OMaddData(12003, p.SodQty < 0 ? "S" : "B");
                oNm.OMaddData(10308, Math.Abs(p.SodQty).ToString());
                oNm.OMaddData(10307, Market.Price(p.Symbol, p.SodPrice));
            }
            Market.AddTime(oNm, DateTime.UtcNow.Date);
            return oNm;
        }

        /// <summary>
        /// Takes a new order from a place_order request; null with the reason when it is refused.
        /// </summary>
        public Order Place(User oUser, OMNM oRq, out string sError)
        {
            Account oAcc = PRI_oServer.Data.FindAccount(oRq.OMgetDataString(54008, 0));
            Symbol oSym = PRI_oServer.Data.FindSymbol(oRq.OMgetDataString(10101, 0), oRq.OMgetDataString(10100, 0));

            sError = null;
            if (oAcc == null || !PRI_oServer.Data.AccountsOf(oUser).Contains(oAcc))
            {
                sError = "Unknown account";
                return null;
            }
            if (oSym == null)
            {
                sError = "Unknown symbol";
                return null;
            }
            int iQty = (int)Market.Parse(oRq.OMgetDataString(12004, 0));
            string sSide = oRq.OMgetDataString(12003, 0) ?? "";
            if (iQty <= 0 || (!sSide.StartsWith("B") && !sSide.StartsWith("S")))
            {
                sError = "Invalid quantity or side";
                return null;
            }
            string sMax;
            lock (oAcc.Risk)
            {
                oAcc.Risk.TryGetValue(10105, out sMax);
            }
            if (!String.IsNullOrEmpty(sMax) && iQty > Market.Parse(sMax))
            {
                // the account's max order qty (10105) is exceeded: refused, with an RMS warning
                // (54295) to the account's users
                sError = "Order quantity " + iQty + " exceeds the max order qty " + sMax + " of account " + oAcc.Id;
                OMNM oWarning = new OMNM();
                AddAccount(oWarning, oAcc);
                oWarning.OMaddData(54295, sError);
                PRI_oServer.SendToAccount(Server.ORDER, oAcc, oWarning);
                return null;
            }

            Order o = new Order
            {
                Account = oAcc, Symbol = oSym, User = oUser.Name, Side = sSide, Qty = iQty,
                Type = oRq.OMgetDataString(12008, 0) ?? "L", Duration = oRq.OMgetDataString(12005, 0) ?? "DAY",
                Route = oRq.OMgetDataString(12016, 0) ?? "electronic", Price = Market.Parse(oRq.OMgetDataString(10306, 0)),
                Trigger = Market.Parse(oRq.OMgetDataString(49247, 0)), OrigId = oRq.OMgetDataString(54120, 0),
                Window = oRq.OMgetDataString(54629, 0), Tag = oRq.OMgetDataString(54119, 0), Reason = oRq.OMgetDataString(54806, 0), Created = DateTime.UtcNow,
                Bracket = oRq.OMgetFieldCount(54456) + oRq.OMgetFieldCount(54458) > 0 ? oRq : null
            };
            if (o.Type != "M" && o.Type != "STP" && o.Type != "MIT" && o.Price <= 0)
            {
                sError = "Invalid price";
                return null;
            }
            lock (this)
            {
                o.Id = "SO" + (PRI_iNextId++);
                PRI_oOrders.Add(o);
            }
            Report(o, "Order received from client");
            Report(o, "open");
            ReportBrackets(o);
            Match(PRI_oServer.Market.Get(oSym));
            return o;
        }

        /// <summary>
        /// Changes price, trigger, quantity, type or duration of a working order.
        /// </summary>
        public Order Modify(User oUser, OMNM oRq, out string sError)
        {
            Order o = Find(oUser, oRq.OMgetDataString(10300, 0), out sError);
            if (o == null)
            {
                return null;
            }
            lock (this)
            {
                if (oRq.OMgetFieldCount(12004) > 0)
                {
                    int iQty = (int)Market.Parse(oRq.OMgetDataString(12004, 0));
                    if (iQty <= o.Filled)
                    {
                        sError = "Quantity below the filled quantity";
                        return null;
                    }
                    o.Qty = iQty;
                }
                string s;
                if (!String.IsNullOrEmpty(s = oRq.OMgetDataString(10306, 0)))
                {
                    o.Price = Market.Parse(s);
                }
                if (!String.IsNullOrEmpty(s = oRq.OMgetDataString(49247, 0)))
                {
                    o.Trigger = Market.Parse(s);
                }
                if (!String.IsNullOrEmpty(s = oRq.OMgetDataString(12008, 0)))
                {
                    o.Type = s;
                }
                if (!String.IsNullOrEmpty(s = oRq.OMgetDataString(12005, 0)))
                {
                    o.Duration = s;
                }
                if (oRq.OMgetFieldCount(54119) > 0)
                {
                    o.Tag = oRq.OMgetDataString(54119, 0);
                }
            }
            Report(o, "Modify received from client");
            Report(o, "open");
            Match(PRI_oServer.Market.Get(o.Symbol));
            return o;
        }

        public Order Cancel(User oUser, string sId, out string sError)
        {
            Order o = Find(oUser, sId, out sError);
            if (o == null)
            {
                return null;
            }
            lock (this)
            {
                o.Status = "complete";
                o.Completion = o.Filled > 0 ? "PFBC" : "C";
            }
            Report(o, "Cancel received from client");
            Report(o, "complete");
            ReportBrackets(o);
            return o;
        }

        /// <summary>
        /// Links the working orders of the request (10300 each) as one cancels other: the group
        /// is named after the first; none may be in a group already.
        /// </summary>
        public bool Link(User oUser, OMNM oRq, out string sError)
        {
            List<Order> oLinked = new List<Order>();
            for (int i = 0; i < oRq.OMgetFieldCount(10300); i++)
            {
                Order o = Find(oUser, oRq.OMgetDataString(10300, i), out sError);
                if (o == null || o.Oco != null)
                {
                    sError = sError ?? "Order " + o.Id + " is part of another OCO";
                    return false;
                }
                oLinked.Add(o);
            }
            sError = oLinked.Count < 2 ? "Select at least 2 orders" : null;
            foreach (Order o in sError == null ? oLinked : new List<Order>())
            {
                lock (this)
                {
                    o.Oco = oLinked[0].Id;
                }
                Report(o, "open");
            }
            return sError == null;
        }

        /// <summary>
        /// The working orders a user sees that the request's account, FCM, IB, symbol and side
        /// fields (those present) select.
        /// </summary>
        public List<Order> Select(User oUser, OMNM oRq, bool bWorkingOnly)
        {
            List<Account> oAccs = PRI_oServer.Data.AccountsOf(oUser);
            lock (this)
            {
                return PRI_oOrders.FindAll(o => oAccs.Contains(o.Account) && (!bWorkingOnly || o.Working)
                    && Is(oRq, 54008, o.Account.Id) && Is(oRq, 54013, o.Account.FcmId) && Is(oRq, 54014, o.Account.IbId)
                    && Is(oRq, 10101, o.Symbol.Exchange) && Is(oRq, 10100, o.Symbol.Name) && Is(oRq, 12003, o.Side));
            }
        }

        public List<Fill> Fills(User oUser, OMNM oRq)
        {
            List<Account> oAccs = PRI_oServer.Data.AccountsOf(oUser);
            lock (this)
            {
                return PRI_oFills.FindAll(f => oAccs.Contains(f.Order.Account) && Is(oRq, 54008, f.Order.Account.Id));
            }
        }

        public List<Position> Positions(User oUser, OMNM oRq)
        {
            List<Account> oAccs = PRI_oServer.Data.AccountsOf(oUser);
            lock (this)
            {
                return new List<Position>(PRI_oPositions.Values).FindAll(p => oAccs.Contains(p.Account) && Is(oRq, 54008, p.Account.Id));
            }
        }

        /// <summary>
        /// The round trips of the fills Fills selects, in fill order: a fill closes the oldest open
        /// fills of its account and symbol on the other side first (first in, first out), the rest
        /// of it stays open.
        /// </summary>
        public List<OMNM> Trades(User oUser, OMNM oRq)
        {
            return Trades(Fills(oUser, oRq));
        }

        private static List<OMNM> Trades(List<Fill> oFills)
        {
            List<OMNM> oTrades = new List<OMNM>();
            Dictionary<string, List<Fill>> oOpen = new Dictionary<string, List<Fill>>();
            Dictionary<Fill, int> oLeft = new Dictionary<Fill, int>();
            foreach (Fill f in oFills)
            {
                List<Fill> oLots;
                if (!oOpen.TryGetValue(f.Order.Account.Id + "|" + f.Order.Symbol.Key, out oLots))
                {
                    oOpen[f.Order.Account.Id + "|" + f.Order.Symbol.Key] = oLots = new List<Fill>();
                }
                int iQty = f.Qty;
                while (iQty > 0 && oLots.Count > 0 && oLots[0].Order.Buy != f.Order.Buy)
                {
                    int iClosed = Math.Min(iQty, oLeft[oLots[0]]);
                    oTrades.Add(TradeFields(oLots[0], f, iClosed));
                    iQty -= iClosed;
                    if ((oLeft[oLots[0]] -= iClosed) == 0)
                    {
                        oLots.RemoveAt(0);
                    }
                }
                if (iQty > 0)
                {
                    oLots.Add(f);
                    oLeft[f] = iQty;
                }
            }
            return oTrades;
        }

        /// <summary>
        /// A round trip as Performance reads it (TradeRecord.PUB_iFieldMapBRD): trade id 57405,
        /// entry and exit order ids, sides, prices, fill ids and fill times (57420-57437), quantity
        /// 10308, P&L 57406 at the point value, commission 57407, ticks made 54225, the exit's
        /// trading date 49175, users 57438/57439 and windows 57444/57445.
        /// </summary>
        private static OMNM TradeFields(Fill e, Fill x, int iQty)
        {
            Symbol oSym = e.Order.Symbol;
            double dMove = (x.Price - e.Price) * (e.Order.Buy ? 1 : -1);
            OMNM oNm = Dispatcher.Record("57405", e.Id + "/" + x.Id, "10101", oSym.Exchange, "10100", oSym.Name, "57420", e.Order.Id, "57421", x.Order.Id,
                "57422", e.Order.Side, "57423", x.Order.Side, "57424", Market.Price(oSym, e.Price), "57425", Market.Price(oSym, x.Price),
                "57426", e.Id, "57427", x.Id, "10308", iQty.ToString(), "57406", (dMove * iQty * oSym.PointValue).ToString("F2", System.Globalization.CultureInfo.InvariantCulture),
                "57407", "0.00", "54225", Math.Round(dMove / oSym.TickSize).ToString(), "49175", x.Time.ToString("yyyyMMdd"),
                "57438", e.Order.User, "57439", x.Order.User, "57444", e.Order.Window, "57445", x.Order.Window);
            AddAccount(oNm, e.Order.Account);
            foreach (Fill f in new[] { e, x })
            {
                OMNM oTime = new OMNM();
                Market.AddTime(oTime, f.Time);
                oNm.OMaddData(f == e ? 57434 : 57436, oTime.OMgetDataString(50100, 0));
                oNm.OMaddData(f == e ? 57435 : 57437, oTime.OMgetDataString(50101, 0));
            }
            return oNm;
        }

        /// <summary>
        /// The fills of a symbol made at the market's prices (manual fills left out).
        /// </summary>
        public List<Fill> Fills(Symbol oSym)
        {
            lock (this)
            {
                return PRI_oFills.FindAll(f => f.Order.Symbol == oSym && f.Order.Type != "E");
            }
        }

        /// <summary>
        /// The queue of a price: the working orders of the symbol whose limit or trigger is there,
        /// in the order they came.
        /// </summary>
        public List<Order> Queue(Symbol oSym, double dPrice)
        {
            lock (this)
            {
                return PRI_oOrders.FindAll(o => o.Working && o.Symbol == oSym && Math.Abs((o.Trigger > 0 && o.Type != "L" ? o.Trigger : o.Price) - dPrice) < 1e-9);
            }
        }

        /// <summary>
        /// A bracket order's target (54456 ticks, 54457 qty, 54460 released) or stop (54458, 54459,
        /// 54466) levels as the Order Book and chart read them: released once the order is done
        /// (its exits placed, or cancelled).
        /// </summary>
        public List<OMNM> BracketLevels(Order o, bool bStops)
        {
            List<OMNM> oLevels = new List<OMNM>();
            int iTicks = bStops ? 54458 : 54456;
            lock (this)
            {
                for (int i = 0; i < o.Bracket.OMgetFieldCount(iTicks); i++)
                {
                    string sQty = o.Bracket.OMgetDataString(iTicks + 1, i);
                    OMNM oNm = Dispatcher.Record("10300", o.Id, iTicks.ToString(), o.Bracket.OMgetDataString(iTicks, i), (iTicks + 1).ToString(), sQty,
                        bStops ? "54466" : "54460", o.Working ? "0" : sQty);
                    AddAccount(oNm, o.Account);
                    oLevels.Add(oNm);
                }
            }
            return oLevels;
        }

        private void ReportBrackets(Order o)
        {
            foreach (OMNM oNm in o.Bracket == null ? new List<OMNM>() : BracketLevels(o, false).Concat(BracketLevels(o, true)))
            {
                PRI_oServer.SendToAccount(Server.ORDER, o.Account, oNm);
            }
        }

        /// <summary>
        /// Moves a working bracket order's target (54456) or stop (54458) level from sOld ticks to
        /// sNew: the exit it places once filled takes the new level. The old level goes out
        /// released (gone from the ladder), then the levels as they are now.
        /// </summary>
        public bool MoveBracket(Order o, int iTicks, string sOld, string sNew)
        {
            OMNM oGone = null;
            lock (this)
            {
                for (int i = 0; i < o.Bracket.OMgetFieldCount(iTicks) && oGone == null && o.Working && Market.Parse(sNew) > 0; i++)
                {
                    if (o.Bracket.OMgetDataString(iTicks, i) == sOld)
                    {
                        oGone = BracketLevels(o, iTicks == 54458)[i];
                        oGone.OMreplaceData(iTicks == 54458 ? 54466 : 54460, 0, new OMField(iTicks == 54458 ? 54466 : 54460, oGone.OMgetDataString(iTicks + 1, 0)));
                        o.Bracket.OMreplaceData(iTicks, i, new OMField(iTicks, sNew));
                    }
                }
            }
            if (oGone != null)
            {
                PRI_oServer.SendToAccount(Server.ORDER, o.Account, oGone);
                ReportBrackets(o);
            }
            return oGone != null;
        }

        private static bool Is(OMNM oRq, int iField, string sValue)
        {
            string s = oRq.OMgetDataString(iField, 0);
            return String.IsNullOrEmpty(s) || s == sValue;
        }

        private Order Find(User oUser, string sId, out string sError)
        {
            List<Account> oAccs = PRI_oServer.Data.AccountsOf(oUser);
            Order o;
            lock (this)
            {
                o = PRI_oOrders.Find(x => x.Id == sId && oAccs.Contains(x.Account));
            }
            sError = o == null ? "Unknown order" : !o.Working ? "Order is complete" : null;
            return sError == null ? o : null;
        }

        /// <summary>
        /// Fills the working orders of the quote's symbol that its prices make marketable.
        /// </summary>
        public void Match(Quote q)
        {
            List<Order> oWorking;
            double dBid, dAsk, dLast;
            lock (PRI_oServer.Market)
            {
                dBid = q.Bid;
                dAsk = q.Ask;
                dLast = q.Last;
            }
            lock (this)
            {
                oWorking = PRI_oOrders.FindAll(o => o.Working && o.Symbol == q.Symbol);
            }
            foreach (Order o in oWorking)
            {
                double dAt = o.Buy ? dAsk : dBid;
                bool bFill;
                switch (o.Type)
                {
                    case "M":
                        bFill = true;
                        break;
                    case "E":
                        // a manual fill (route "manual") is a fill entered at its own price
                        bFill = true;
                        dAt = o.Price;
                        break;
                    case "STP":
                    case "MIT":
                        bFill = o.Buy == (o.Type == "STP") ? dLast >= o.Trigger : dLast <= o.Trigger;
                        break;
                    case "SLMT":
                    case "LIT":
                        bFill = (o.Buy == (o.Type == "SLMT") ? dLast >= o.Trigger : dLast <= o.Trigger)
                            && (o.Buy ? dAt <= o.Price : dAt >= o.Price);
                        break;
                    default:
                        bFill = o.Buy ? dAt <= o.Price : dAt >= o.Price;
                        break;
                }
                if (bFill)
                {
                    Execute(o, dAt);
                }
            }
        }

        private void Execute(Order o, double dPrice)
        {
            Fill f;
            Position p;
            lock (this)
            {
                if (!o.Working)
                {
                    return;
                }
                int iQty = o.Qty - o.Filled;
                f = new Fill { Id = "SF" + (PRI_iNextId++), Order = o, Price = dPrice, Qty = iQty, Time = DateTime.UtcNow };
                PRI_oFills.Add(f);
                o.AvgPrice = (o.AvgPrice * o.Filled + dPrice * iQty) / (o.Filled + iQty);
                o.Filled += iQty;
                o.Status = "complete";
                o.Completion = "F";

                p = PositionOf(o.Account, o.Symbol);
                if (o.Buy)
                {
                    p.BuyQty += iQty;
                    p.BuyAmount += dPrice * iQty;
                }
                else
                {
                    p.SellQty += iQty;
                    p.SellAmount += dPrice * iQty;
                }
            }
            Send(o, FillFields(f));
            Report(o, "complete");
            // the other orders of its one-cancels-other group are cancelled
            List<Order> oOthers;
            lock (this)
            {
                oOthers = o.Oco == null ? new List<Order>() : PRI_oOrders.FindAll(x => x.Oco == o.Oco && x.Working);
                oOthers.ForEach(x => { x.Status = "complete"; x.Completion = "C"; });
            }
            oOthers.ForEach(x => Report(x, "complete"));
            if (o.Bracket != null)
            {
                PlaceExits(o, dPrice);
                ReportBrackets(o);
            }
            PRI_oServer.SendToAccount(Server.RMS, o.Account, AccountPnl(o.Account));
            List<Fill> oFills;
            lock (this)
            {
                oFills = PRI_oFills.FindAll(x => x.Order.Account == o.Account);
            }
            // the round trips the fill closed
            foreach (OMNM t in Trades(oFills).FindAll(t => t.OMgetDataString(57427, 0) == f.Id))
            {
                PRI_oServer.SendToAccount(Server.RMS, o.Account, t);
            }
            PRI_oServer.Copier.Copy(f);
            PRI_oServer.SendToAccount(Server.RMS, o.Account, IbExposure(o.Account));
        }

        /// <summary>
        /// The exits of a filled bracket order, on the other side, one cancels other: limits the
        /// target ticks beyond the fill price, stops the stop ticks behind it.
        /// </summary>
        private void PlaceExits(Order o, double dPrice)
        {
            List<Order> oExits = new List<Order>();
            double dTicks = o.Buy ? o.Symbol.TickSize : -o.Symbol.TickSize;
            string sError;
            foreach (int iTicks in new[] { 54456, 54458 })
            {
                for (int i = 0; i < o.Bracket.OMgetFieldCount(iTicks); i++)
                {
                    bool bTarget = iTicks == 54456;
                    double dAt = dPrice + (bTarget ? 1 : -1) * dTicks * Market.Parse(o.Bracket.OMgetDataString(iTicks, i));
                    OMNM oRq = Dispatcher.Record("54008", o.Account.Id, "10101", o.Symbol.Exchange, "10100", o.Symbol.Name, "12003", o.Buy ? "S" : "B",
                        "12004", o.Bracket.OMgetDataString(iTicks + 1, i), "12008", bTarget ? "L" : "STP", bTarget ? "10306" : "49247", Market.Price(o.Symbol, dAt), "54629", o.Window);
                    Order x = Place(PRI_oServer.Data.FindUser(o.User), oRq, out sError);
                    if (x != null)
                    {
                        oExits.Add(x);
                    }
                }
            }
            OMNM oLink = new OMNM();
            oExits.ForEach(x => oLink.OMaddData(10300, x.Id));
            Link(PRI_oServer.Data.FindUser(o.User), oLink, out sError);
        }

        /// <summary>
        /// The order's update, then its position's (the working quantities change with it).
        /// </summary>
        private void Report(Order o, string sStatus)
        {
            Send(o, OrderFields(o, sStatus));
            Position p;
            lock (this)
            {
                p = PositionOf(o.Account, o.Symbol);
            }
            PRI_oServer.SendToAccount(Server.RMS, o.Account, PositionFields(p));
        }

        /// <summary>
        /// Sends an update of the order to its account's users and keeps it with the order.
        /// </summary>
        private void Send(Order o, OMNM oNm)
        {
            lock (this)
            {
                o.Updates.Add(oNm.OMcopy());
            }
            PRI_oServer.SendToAccount(Server.ORDER, o.Account, oNm);
        }

        public List<OMNM> Updates(Order o)
        {
            lock (this)
            {
                return o.Updates.ConvertAll(n => n.OMcopy());
            }
        }

        private Position PositionOf(Account oAcc, Symbol oSym)
        {
            Position p;
            if (!PRI_oPositions.TryGetValue(oAcc.Id + "|" + oSym.Key, out p))
            {
                PRI_oPositions[oAcc.Id + "|" + oSym.Key] = p = new Position { Account = oAcc, Symbol = oSym };
            }
            return p;
        }

        /// <summary>
        /// Exits the account's (54008) positions, of one symbol (10101, 10100) when given: a market
        /// order of the net quantity on the other side for each one that is not flat.
        /// </summary>
        public List<Order> Exit(User oUser, OMNM oRq, out string sError)
        {
            List<Order> oOrders = new List<Order>();
            sError = null;
            foreach (Position p in Positions(oUser, oRq))
            {
                int iNet = p.BuyQty - p.SellQty + p.SodQty;
                if (iNet == 0 || !Is(oRq, 10101, p.Symbol.Exchange) || !Is(oRq, 10100, p.Symbol.Name))
                {
                    continue;
                }
                OMNM oOrder = new OMNM();
                foreach (int iFld in new[] { 54008, 54629, 54806 })
                {
                    oRq.OMcopyField(oOrder, iFld);
                }
                oOrder.OMaddData(10101, p.Symbol.Exchange);
                oOrder.OMaddData(10100, p.Symbol.Name);
                oOrder.OMaddData(12003, iNet > 0 ? "S" : "B");
                oOrder.OMaddData(12004, Math.Abs(iNet).ToString());
                oOrder.OMaddData(12008, "M");
                Order o = Place(oUser, oOrder, out sError);
                if (o == null)
                {
                    return null;
                }
                oOrders.Add(o);
            }
            return oOrders;
        }

        private static void AddAccount(OMNM oNm, Account oAcc)
        {
            oNm.OMaddData(54008, oAcc.Id);
            oNm.OMaddData(54013, oAcc.FcmId);
            oNm.OMaddData(54014, oAcc.IbId);
        }

        /// <summary>
        /// An order as its update carries it (OrderStore.PUB_iFieldMap): status text 10303, the
        /// originating user 54494, and once complete the completion reason 49273.
        /// </summary>
        public OMNM OrderFields(Order o, string sStatus)
        {
            OMNM oNm = new OMNM();
            lock (this)
            {
                oNm.OMaddData(10300, o.Id);
                oNm.OMaddData(10303, sStatus ?? o.Status);
                // the exchange's order id, which its queue (get_position_in_queue_info) names
                oNm.OMaddData(49238, "E" + o.Id);
                AddAccount(oNm, o.Account);
                oNm.OMaddData(31003, o.User);
                oNm.OMaddData(54494, o.User);
                oNm.OMaddData(10101, o.Symbol.Exchange);
                oNm.OMaddData(10100, o.Symbol.Name);
                oNm.OMaddData(12003, o.Side);
                oNm.OMaddData(12008, o.Type);
                oNm.OMaddData(12005, o.Duration);
                oNm.OMaddData(12016, o.Route);
                oNm.OMaddData(12004, o.Qty.ToString());
                oNm.OMaddData(10308, o.Filled.ToString());
                oNm.OMaddData(10304, (o.Working ? o.Qty - o.Filled : 0).ToString());
                if (o.Price > 0)
                {
                    oNm.OMaddData(10306, Market.Price(o.Symbol, o.Price));
                }
                if (o.Trigger > 0)
                {
                    oNm.OMaddData(49247, Market.Price(o.Symbol, o.Trigger));
                }
                if (o.Filled > 0)
                {
                    oNm.OMaddData(10322, Market.Price(o.Symbol, o.AvgPrice));
                }
                if (o.Completion != null)
                {
                    oNm.OMaddData(49273, o.Completion);
                }
                if (o.OrigId != null)
                {
                    oNm.OMaddData(54120, o.OrigId);
                }
                if (o.Window != null)
                {
                    oNm.OMaddData(54629, o.Window);
                }
                if (o.Tag != null)
                {
                    oNm.OMaddData(54119, o.Tag);
                }
                if (o.Oco != null)
                {
                    oNm.OMaddData(10358, o.Oco);
                }
                if (o.Reason != null)
                {
                    oNm.OMaddData(54806, o.Reason);
                }
            }
            Market.AddTime(oNm, DateTime.UtcNow);
            return oNm;
        }

        /// <summary>
        /// A fill as its update carries it (FillStore.PUB_iFieldMapBRD): fill id 10311.
        /// </summary>
        public OMNM FillFields(Fill f)
        {
            Order o = f.Order;
            OMNM oNm = new OMNM();
            oNm.OMaddData(10300, o.Id);
            oNm.OMaddData(10311, f.Id);
            oNm.OMaddData(20001, "fill");
            AddAccount(oNm, o.Account);
            oNm.OMaddData(31003, o.User);
            oNm.OMaddData(10101, o.Symbol.Exchange);
            oNm.OMaddData(10100, o.Symbol.Name);
            oNm.OMaddData(749, o.Symbol.Product);
            oNm.OMaddData(12003, o.Side);
            oNm.OMaddData(12008, o.Type);
            oNm.OMaddData(12005, o.Duration);
            oNm.OMaddData(12016, o.Route);
            oNm.OMaddData(10307, Market.Price(o.Symbol, f.Price));
            oNm.OMaddData(10308, f.Qty.ToString());
            oNm.OMaddData(10304, "0");
            if (o.Price > 0)
            {
                oNm.OMaddData(10306, Market.Price(o.Symbol, o.Price));
            }
            Market.AddTime(oNm, f.Time);
            return oNm;
        }

        /// <summary>
        /// A position as RmsWatcher.UpdateSymbolPNL reads it (PositionStore.PUB_iFieldMap), its
        /// open P&L marked at the last price.
        /// </summary>
        public OMNM PositionFields(Position p)
        {
            OMNM oNm = new OMNM();
            double dLast;
            lock (PRI_oServer.Market)
            {
                dLast = PRI_oServer.Market.Get(p.Symbol).Last;
            }
            lock (this)
            {
                int iNet = p.BuyQty - p.SellQty + p.SodQty;
                double dPnl = p.SellAmount - p.BuyAmount + iNet * dLast - p.SodQty * p.SodPrice;
                AddAccount(oNm, p.Account);
                oNm.OMaddData(31003, p.Account.User);
                oNm.OMaddData(10101, p.Symbol.Exchange);
                oNm.OMaddData(10100, p.Symbol.Name);
                oNm.OMaddData(749, p.Symbol.Product);
                oNm.OMaddData(54260, p.BuyQty.ToString());
                oNm.OMaddData(54261, p.SellQty.ToString());
                oNm.OMaddData(54041, p.BuyQty.ToString());
                oNm.OMaddData(54042, p.SellQty.ToString());
                oNm.OMaddData(54043, Market.Price(p.Symbol, p.BuyAmount));
                oNm.OMaddData(54044, Market.Price(p.Symbol, p.SellAmount));
                if (p.BuyQty > 0)
                {
                    oNm.OMaddData(54374, Market.Price(p.Symbol, p.BuyAmount / p.BuyQty));
                }
                if (p.SellQty > 0)
                {
                    oNm.OMaddData(54375, Market.Price(p.Symbol, p.SellAmount / p.SellQty));
                }
                oNm.OMaddData(56967, iNet.ToString());
                // the working quantities and the implied net quantity (no spread legs here: the net)
                oNm.OMaddData(54037, PRI_oOrders.FindAll(o => o.Working && o.Buy && o.Account == p.Account && o.Symbol == p.Symbol).Sum(o => o.Qty - o.Filled).ToString());
                oNm.OMaddData(54038, PRI_oOrders.FindAll(o => o.Working && !o.Buy && o.Account == p.Account && o.Symbol == p.Symbol).Sum(o => o.Qty - o.Filled).ToString());
                oNm.OMaddData(53378, iNet.ToString());
                oNm.OMaddData(56962, Math.Abs(iNet).ToString());
                oNm.OMaddData(56961, Market.Price(p.Symbol, dPnl));
                oNm.OMaddData(54263, Market.Price(p.Symbol, dPnl));
            }
            Market.AddTime(oNm, DateTime.UtcNow);
            return oNm;
        }

        /// <summary>
        /// The buy (57007) and sell (57008) quantities the positions of an account's IB hold.
        /// </summary>
        public OMNM IbExposure(Account oAcc)
        {
            int iBuy = 0, iSell = 0;
            lock (this)
            {
                foreach (Position p in PRI_oPositions.Values)
                {
                    if (p.Account.FcmId == oAcc.FcmId && p.Account.IbId == oAcc.IbId)
                    {
                        iBuy += p.BuyQty;
                        iSell += p.SellQty;
                    }
                }
            }
            OMNM oNm = new OMNM();
            oNm.OMaddData(54013, oAcc.FcmId);
            oNm.OMaddData(54014, oAcc.IbId);
            oNm.OMaddData(57007, iBuy.ToString());
            oNm.OMaddData(57008, iSell.ToString());
            Market.AddTime(oNm, DateTime.UtcNow);
            return oNm;
        }

        /// <summary>
        /// An account's P&L (54262) and buy (54260) and sell (54261) quantities, the sums of its
        /// positions'.
        /// </summary>
        public OMNM AccountPnl(Account oAcc)
        {
            double dPnl = 0;
            int iBuy = 0, iSell = 0;
            List<Position> oPositions;
            lock (this)
            {
                oPositions = new List<Position>(PRI_oPositions.Values).FindAll(p => p.Account == oAcc);
            }
            foreach (Position p in oPositions)
            {
                dPnl += Market.Parse(PositionFields(p).OMgetDataString(54263, 0));
                iBuy += p.BuyQty;
                iSell += p.SellQty;
            }
            OMNM oNm = new OMNM();
            AddAccount(oNm, oAcc);
            oNm.OMaddData(54262, dPnl.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            oNm.OMaddData(54260, iBuy.ToString());
            oNm.OMaddData(54261, iSell.ToString());
            Market.AddTime(oNm, DateTime.UtcNow);
            return oNm;
        }
    }
}
