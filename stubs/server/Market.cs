// Stands in for the trading back end's price feed: a quote per symbol of the data file, moved by a
// tick or two on a timer for the symbols some connection subscribed to. Each move goes out as an
// update on the price link and lets the order book fill the orders it makes marketable (the bars
// completed before it go out first, Dispatcher.PublishBars, then the indicators' values of the
// minute bars completed, Dispatcher.PublishIndicators). Images,
// updates and history bars carry the fields 007's BrdcastWatcher, MarketDataStore, TimeBars and Indexes read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using com.prideren.omne.om;

namespace stubs.server
{
    public class Quote
    {
        public Symbol Symbol;
        public double Last, Bid, Ask, Open, High, Low, Close;
        public int BidSize, AskSize, TradeSize;
        public long Volume;
        // trades so far by where they met the quote (fields 10050-10058: invalid bids, offers and
        // trades, then below the bid, at it, inside, at the offer, above it, undefined)
        public readonly int[] Counts = new int[9];
        // the trades made so far, as their updates went out (the last 1000)
        public readonly List<OMNM> Trades = new List<OMNM>();
    }

    public class Market
    {
        private readonly Server PRI_oServer;
        private readonly Dictionary<string, Quote> PRI_oQuotes = new Dictionary<string, Quote>();
        private readonly Random PRI_oRandom = new Random();
        private Timer PRI_oTimer;

        public Market(Server oServer)
        {
            PRI_oServer = oServer;
            foreach (Symbol oSym in oServer.Data.Symbols)
            {
                double dPrice = oServer.Data.Prices[oSym.Key];
                PRI_oQuotes[oSym.Key] = new Quote
                {
                    Symbol = oSym, Last = dPrice, Bid = dPrice - oSym.TickSize, Ask = dPrice + oSym.TickSize,
                    Open = dPrice, High = dPrice, Low = dPrice, Close = dPrice, BidSize = 10, AskSize = 10, TradeSize = 1
                };
            }
        }

        public void Start()
        {
            PRI_oTimer = new Timer(o => Tick(), null, PRI_oServer.Data.TickMs, PRI_oServer.Data.TickMs);
        }

        public void Stop()
        {
            if (PRI_oTimer != null)
            {
                PRI_oTimer.Dispose();
            }
        }

        public Quote Get(Symbol oSym)
        {
            lock (this)
            {
                return PRI_oQuotes[oSym.Key];
            }
        }

        /// <summary>
        /// Adds (or prices again) the quote of a strategy or synthetic from its legs.
        /// </summary>
        public void Add(Symbol oSym)
        {
            lock (this)
            {
                Quote q = new Quote { Symbol = oSym, BidSize = 10, AskSize = 10, TradeSize = 1 };
                Compose(q);
                q.Open = q.High = q.Low = q.Close = q.Last;
                PRI_oQuotes[oSym.Key] = q;
            }
        }

        /// <summary>
        /// Prices a quote from its legs' quotes: a leg bought (ratio times multiplier above 0) at its
        /// bid for the bid and its ask for the ask, a leg sold the other way round.
        /// </summary>
        private void Compose(Quote q)
        {
            q.Last = q.Bid = q.Ask = 0;
            foreach (string[] a in q.Symbol.Legs)
            {
                Quote l = PRI_oQuotes[a[0] + "|" + a[1]];
                double r = Parse(a[2]) * (a.Length > 3 && a[3].Length > 0 ? Parse(a[3]) : 1);
                q.Last += r * l.Last;
                q.Bid += r * (r > 0 ? l.Bid : l.Ask);
                q.Ask += r * (r > 0 ? l.Ask : l.Bid);
            }
        }

        /// <summary>
        /// Moves the subscribed symbols, sends their updates and fills what became marketable.
        /// </summary>
        public void Tick()
        {
            HashSet<string> oSubscribed = new HashSet<string>();
            foreach (Session oSession in PRI_oServer.Sessions())
            {
                lock (oSession.Subscriptions)
                {
                    oSubscribed.UnionWith(oSession.Subscriptions);
                }
            }

            foreach (string sKey in oSubscribed)
            {
                Quote q;
                if (!PRI_oQuotes.TryGetValue(sKey, out q))
                {
                    continue;
                }
                // the bars that completed before this trade go out first
                PRI_oServer.Dispatcher.PublishBars(q);
                PRI_oServer.Dispatcher.PublishIndicators(q);
                OMNM oNm, oLeft = null;
                lock (this)
                {
                    double dTick = q.Symbol.TickSize, dBid = q.Bid, dAsk = q.Ask;
                    if (q.Symbol.Legs != null)
                    {
                        Compose(q);
                    }
                    else
                    {
                        q.Last = Math.Max(dTick, Math.Round((q.Last + dTick * PRI_oRandom.Next(-2, 3)) / dTick) * dTick);
                        q.Counts[q.Last < dBid - dTick / 2 ? 3 : q.Last < dBid + dTick / 2 ? 4 : q.Last < dAsk - dTick / 2 ? 5 : q.Last < dAsk + dTick / 2 ? 6 : 7]++;
                        q.Bid = q.Last - dTick;
                        q.Ask = q.Last + dTick;
                    }
                    q.BidSize = PRI_oRandom.Next(1, 50);
                    q.AskSize = PRI_oRandom.Next(1, 50);
                    q.TradeSize = PRI_oRandom.Next(1, 10);
                    q.Volume += q.TradeSize;
                    q.High = Math.Max(q.High, q.Last);
                    q.Low = Math.Min(q.Low, q.Last);
                    oNm = Fields(q);
                    q.Trades.Add(oNm);
                    // the book's levels: the new bid (54282, size 54283) and ask (54284, 54285),
                    // and before them the levels the quote left, emptied
                    oNm.OMaddData(54282, Price(q.Symbol, q.Bid));
                    oNm.OMaddData(54283, q.BidSize.ToString());
                    oNm.OMaddData(54284, Price(q.Symbol, q.Ask));
                    oNm.OMaddData(54285, q.AskSize.ToString());
                    if (dBid != q.Bid)
                    {
                        oLeft = new OMNM();
                        oLeft.OMaddData(10100, q.Symbol.Name);
                        oLeft.OMaddData(10101, q.Symbol.Exchange);
                        oLeft.OMaddData(54282, Price(q.Symbol, dBid));
                        oLeft.OMaddData(54283, "0");
                        oLeft.OMaddData(54284, Price(q.Symbol, dAsk));
                        oLeft.OMaddData(54285, "0");
                    }
                    if (q.Trades.Count > 1000)
                    {
                        q.Trades.RemoveAt(0);
                    }
                }
                foreach (Session oSession in PRI_oServer.Sessions())
                {
                    bool bSub;
                    lock (oSession.Subscriptions)
                    {
                        bSub = oSession.Subscriptions.Contains(sKey);
                    }
                    if (bSub)
                    {
                        if (oLeft != null)
                        {
                            oSession.Send(oLeft);
                        }
                        oSession.Send(oNm);
                    }
                }
                PRI_oServer.Book.Match(q);
            }
        }

        /// <summary>
        /// The fields of a quote, as an image or an update carries them.
        /// </summary>
        public OMNM Fields(Quote q)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(10100, q.Symbol.Name);
            oNm.OMaddData(10101, q.Symbol.Exchange);
            oNm.OMaddData(3, q.Symbol.Description);
            oNm.OMaddData(749, q.Symbol.Product);
            oNm.OMaddData(10116, q.Symbol.Type);
            // its session group: the exchange, whose trading schedule it follows
            oNm.OMaddData(54050, q.Symbol.Exchange);
            oNm.OMaddData(22, Price(q.Symbol, q.Bid));
            oNm.OMaddData(30, q.BidSize.ToString());
            oNm.OMaddData(25, Price(q.Symbol, q.Ask));
            oNm.OMaddData(31, q.AskSize.ToString());
            oNm.OMaddData(6, Price(q.Symbol, q.Last));
            oNm.OMaddData(178, q.TradeSize.ToString());
            oNm.OMaddData(32, q.Volume.ToString());
            oNm.OMaddData(19, Price(q.Symbol, q.Open));
            oNm.OMaddData(12, Price(q.Symbol, q.High));
            oNm.OMaddData(13, Price(q.Symbol, q.Low));
            oNm.OMaddData(21, Price(q.Symbol, q.Close));
            oNm.OMaddData(11, Price(q.Symbol, q.Last - q.Close));
            for (int i = 0; i < q.Counts.Length; i++)
            {
                oNm.OMaddData(10050 + i, q.Counts[i].ToString());
            }
            // reference data: prices go out as shown (factors 1), the tick size and the point value
            oNm.OMaddData(54384, "1");
            oNm.OMaddData(54385, "1");
            // a symbol priced by a tick table names it (54167) and has no single tick size
            oNm.OMaddData(54386, q.Symbol.TickTable == null ? Price(q.Symbol, q.Symbol.TickSize) : "");
            oNm.OMaddData(54387, q.Symbol.TickTable == null ? Price(q.Symbol, q.Symbol.TickSize) : "");
            if (q.Symbol.TickTable != null)
            {
                oNm.OMaddData(54167, q.Symbol.TickTable);
            }
            oNm.OMaddData(54389, q.Symbol.PointValue.ToString(CultureInfo.InvariantCulture));
            // the queues of its prices are known (get_position_in_queue_info)
            oNm.OMaddData(53614, "yes");
            if (q.Symbol.Expiry != null)
            {
                // an option's expiry, strike, side and underlying
                oNm.OMaddData(67, q.Symbol.Expiry);
                oNm.OMaddData(66, q.Symbol.Strike);
                oNm.OMaddData(109, q.Symbol.PutCall);
                oNm.OMaddData(1026, q.Symbol.Underlying);
            }
            AddTime(oNm, DateTime.UtcNow);
            return oNm;
        }

        // the bars last served by symbol key and period ("exchange|symbol|seconds"), which the
        // indicators are computed from
        public readonly Dictionary<string, List<OMNM>> Served = new Dictionary<string, List<OMNM>>();

        /// <summary>
        /// Bars of the given period (seconds) back from now, ending at the current price; at most
        /// iMax, none before lStart (seconds since 1970) when it is given. A bar shorter than a day
        /// is served once complete: the chart takes its history's last bar as closed and opens the
        /// live bar of the current period from the trades.
        /// </summary>
        public List<OMNM> Bars(Symbol oSym, int iPeriod, long lStart, int iMax)
        {
            List<OMNM> oBars = new List<OMNM>();
            Quote q = Get(oSym);
            double dTick = oSym.TickSize;
            double dClose;
            Random oRandom = new Random(oSym.Key.GetHashCode() ^ iPeriod);
            long lNow = Seconds(DateTime.UtcNow);
            long lBar = iPeriod < 86400 ? BarStart(BarStart(lNow, iPeriod) - 1, iPeriod) : BarStart(lNow, iPeriod);

            lock (this)
            {
                dClose = q.Last;
            }
            for (int i = 0; i < iMax && (lStart <= 0 || lBar >= lStart); i++, lBar -= iPeriod)
            {
                double dOpen = Math.Max(dTick, dClose + dTick * oRandom.Next(-4, 5));
                double dHigh = Math.Max(dOpen, dClose) + dTick * oRandom.Next(0, 3);
                double dLow = Math.Max(dTick, Math.Min(dOpen, dClose) - dTick * oRandom.Next(0, 3));
                int iTrades = oRandom.Next(1, 40);

                OMNM oNm = new OMNM();
                oNm.OMaddData(10100, oSym.Name);
                oNm.OMaddData(10101, oSym.Exchange);
                oNm.OMaddData(19100, lBar.ToString());
                oNm.OMaddData(19101, Price(oSym, dOpen));
                oNm.OMaddData(19101, Price(oSym, dClose));
                oNm.OMaddData(19101, Price(oSym, dHigh));
                oNm.OMaddData(19101, Price(oSym, dLow));
                oNm.OMaddData(19109, iTrades.ToString());
                oNm.OMaddData(19110, (iTrades * oRandom.Next(1, 10)).ToString());
                oNm.OMaddData(19112, iPeriod.ToString());
                oBars.Insert(0, oNm);
                dClose = dOpen;
            }
            lock (Served)
            {
                Served[oSym.Key + "|" + iPeriod] = oBars;
            }
            return oBars;
        }

        /// <summary>
        /// The start of the bar of a period (seconds) that a time (seconds since 1970) falls in:
        /// bars shorter than a day count from midnight GMT, as the program closes second bars on
        /// boundaries counted from midnight (a 7-second bar starts at 00:00:00, 00:00:07 ...).
        /// </summary>
        public static long BarStart(long lTime, long lPeriod)
        {
            return lTime - (lPeriod < 86400 ? lTime % 86400 % lPeriod : lTime % lPeriod);
        }

        public static string Price(Symbol oSym, double dPrice)
        {
            int iDecimals = 0;
            for (double d = oSym.TickSize; Math.Abs(d - Math.Round(d)) > 1e-9 && iDecimals < 8; d *= 10)
            {
                iDecimals++;
            }
            return dPrice.ToString("F" + iDecimals, CultureInfo.InvariantCulture);
        }

        public static double Parse(string sValue)
        {
            double d;
            return Double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public static long Seconds(DateTime oUtc)
        {
            return (oUtc.Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// Seconds since 1970 (50100) and the microseconds past them (50101).
        /// </summary>
        public static void AddTime(OMNM oNm, DateTime oUtc)
        {
            long lMicros = (oUtc.Ticks - 621355968000000000L) / 10;
            oNm.OMaddData(50100, (lMicros / 1000000).ToString());
            oNm.OMaddData(50101, (lMicros % 1000000).ToString());
        }
    }
}
