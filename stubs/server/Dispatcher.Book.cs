// Stands in for the trading back end's reads behind 007's Order Book columns (and the chart's
// brackets): the target and stop levels of the bracket orders it keeps and their moves, the volume
// traded at each price, the volume profile by interval, and the queue of working orders at a price.
// Its prints are the trades the market made and the fills the order book made at its prices.
using System;
using System.Collections.Generic;
using System.Linq;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        /// <summary>
        /// The target (show_brackets) or stop (show_bracket_stops) levels of the bracket orders of
        /// the request's FCM 54013, IB 54014 and account 54008.
        /// </summary>
        private void BracketLevels(Session s, OMNM rq, bool bStops)
        {
            Records(s, rq, PRI_oServer.Book.Select(s.User, rq, false).FindAll(o => o.Bracket != null).SelectMany(o => PRI_oServer.Book.BracketLevels(o, bStops)));
        }

        /// <summary>
        /// Moves the level of 54244 ticks of the working bracket order 10300 to the ticks in
        /// iTicks (54456 a target, 54458 a stop).
        /// </summary>
        private void MoveBracket(Session s, OMNM rq, int iTicks)
        {
            Order o = PRI_oServer.Book.Select(s.User, rq, true).Find(x => x.Id == rq.OMgetDataString(10300, 0) && x.Bracket != null);
            if (o == null || !PRI_oServer.Book.MoveBracket(o, iTicks, rq.OMgetDataString(54244, 0), rq.OMgetDataString(iTicks, 0)))
            {
                Refuse(s, rq, o == null ? "Unknown bracket order" : "Unknown bracket level");
                return;
            }
            End(s, rq);
        }

        /// <summary>
        /// The symbol of the request (10101, 10100); null, the request refused, when it is unknown.
        /// </summary>
        private Symbol SymbolOf(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            if (oSym == null)
            {
                Refuse(s, rq, "Unknown symbol");
            }
            return oSym;
        }

        /// <summary>
        /// The prints of a symbol: seconds since 1970, price and quantity of each.
        /// </summary>
        private List<Tuple<long, double, int>> Prints(Symbol oSym)
        {
            List<Tuple<long, double, int>> oPrints = new List<Tuple<long, double, int>>();
            Quote q = PRI_oServer.Market.Get(oSym);
            lock (PRI_oServer.Market)
            {
                foreach (OMNM t in q.Trades)
                {
                    oPrints.Add(Tuple.Create((long)Market.Parse(t.OMgetDataString(50100, 0)), Market.Parse(t.OMgetDataString(6, 0)), (int)Market.Parse(t.OMgetDataString(178, 0))));
                }
            }
            oPrints.AddRange(PRI_oServer.Book.Fills(oSym).ConvertAll(f => Tuple.Create(Market.Seconds(f.Time), f.Price, f.Qty)));
            return oPrints.OrderBy(p => p.Item1).ToList();
        }

        /// <summary>
        /// The volume traded at each price (6, volume 56980 beside it) of a symbol so far.
        /// </summary>
        private void VolumeAtPrice(Session s, OMNM rq)
        {
            Symbol oSym = SymbolOf(s, rq);
            if (oSym == null)
            {
                return;
            }
            OMNM oRec = Record("10100", oSym.Name, "10101", oSym.Exchange);
            foreach (var v in Prints(oSym).GroupBy(p => Market.Price(oSym, p.Item2)).OrderBy(g => g.Key))
            {
                oRec.OMaddData(6, v.Key);
                oRec.OMaddData(56980, v.Sum(p => p.Item3).ToString());
            }
            Records(s, rq, new[] { oRec });
        }

        /// <summary>
        /// The volume profile of a symbol from the first to the second 50100 (seconds since 1970):
        /// a record an interval of 19215 seconds (a minute when 0) with prints (at most 54020), its start 19202, first
        /// price 19201 and each price's volume (19216 price, 19217 volume; 19218 and 19219, the
        /// volumes at the bid and ask, are not told apart: 0).
        /// </summary>
        private void MinBars(Session s, OMNM rq)
        {
            Symbol oSym = SymbolOf(s, rq);
            if (oSym == null)
            {
                return;
            }
            long lFrom = (long)Market.Parse(rq.OMgetDataString(50100, 0)), lTo = (long)Market.Parse(rq.OMgetDataString(50100, 1));
            long lPeriod = (long)Market.Parse(rq.OMgetDataString(19215, 0));
            lPeriod = lPeriod > 0 ? lPeriod : 60;
            int iMax = rq.OMgetFieldCount(54020) > 0 ? (int)Market.Parse(rq.OMgetDataString(54020, 0)) : Int32.MaxValue;
            List<OMNM> oRecs = new List<OMNM>();
            foreach (var b in Prints(oSym).Where(p => p.Item1 >= lFrom && (lTo <= 0 || p.Item1 <= lTo)).GroupBy(p => p.Item1 - p.Item1 % lPeriod).Take(iMax))
            {
                OMNM oRec = Record("10100", oSym.Name, "10101", oSym.Exchange, "19202", b.Key.ToString(), "19201", Market.Price(oSym, b.First().Item2));
                foreach (var v in b.GroupBy(p => Market.Price(oSym, p.Item2)))
                {
                    oRec.OMaddData(19216, v.Key);
                    oRec.OMaddData(19217, v.Sum(p => p.Item3).ToString());
                    oRec.OMaddData(19218, "0");
                    oRec.OMaddData(19219, "0");
                }
                oRecs.Add(oRec);
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The queue at price 54405 (as sent) of a symbol: its side 53612 and, in queue order,
        /// each working order's exchange order id 49238, position 53613 and open quantity 54406.
        /// </summary>
        private void QueueInfo(Session s, OMNM rq)
        {
            Symbol oSym = SymbolOf(s, rq);
            if (oSym == null)
            {
                return;
            }
            string sPrice = rq.OMgetDataString(54405, 0);
            List<Order> oQueue = PRI_oServer.Book.Queue(oSym, Market.Parse(sPrice));
            OMNM oRec = Record("10100", oSym.Name, "10101", oSym.Exchange, "54405", sPrice);
            oQueue = oQueue.FindAll(o => oQueue[0].Buy == o.Buy);
            if (oQueue.Count > 0)
            {
                oRec.OMaddData(53612, oQueue[0].Buy ? "B" : "S");
            }
            for (int i = 0; i < oQueue.Count; i++)
            {
                oRec.OMaddData(49238, "E" + oQueue[i].Id);
                oRec.OMaddData(53613, (i + 1).ToString());
                oRec.OMaddData(54406, (oQueue[i].Qty - oQueue[i].Filled).ToString());
            }
            Records(s, rq, new[] { oRec });
        }
    }
}
