// Stands in for the trading back end's bar service on the history link: range, tick and volume
// bars (and their custom, session-filtered forms) built from the trades the market made, and the
// live bars it publishes while a chart is open: completed range, tick and volume bars after
// publish_*, completed time bars of a period after subscribe_aggregated_*_bars or while a history
// connection watches them, and the end-of-bar markers it watches. The records carry the fields
// 007's TimeBars reads (ProcessRRRData for range/tick/volume bars, ProcessData for time bars).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        // the field a bar request keys its bars by: range size 19206, trades 19211, volume 19212, time period 19112
        private static readonly int[] BAR_FIELDS = { 19206, 19211, 19212, 19112 };
        private readonly List<BarFeed> PRI_oFeeds = new List<BarFeed>();
        // the end-of-bar watches of history connections: each connection's increments (19112, seconds)
        private readonly List<KeyValuePair<Session, string>> PRI_oMarks = new List<KeyValuePair<Session, string>>();
        private Timer PRI_oMarkTimer;
        private long PRI_lMarked;

        /// <summary>
        /// A live bar publication of a history connection: the publish or subscribe request and the
        /// last trade of the last bar it sent (null before the first).
        /// </summary>
        private class BarFeed
        {
            public Session Session;
            public Symbol Symbol;
            public OMNM Rq;
            public int Field;
            public OMNM Last;
        }

        private void AddBarHandlers()
        {
            Add(RangeBars, "get_range_bars", "get_custom_range_bars", "get_tick_bars", "get_custom_tick_bars", "get_volume_bars", "get_custom_volume_bars");
            Add((s, rq) => Publish(s, rq, true), "publish_range_bars", "publish_custom_range_bars", "publish_tick_bars", "publish_custom_tick_bars",
                "publish_volume_bars", "publish_custom_volume_bars", "subscribe_aggregated_time_bars", "subscribe_aggregated_sec_bars");
            Add((s, rq) => Publish(s, rq, false), "unpublish_range_bars", "unpublish_custom_range_bars", "unpublish_tick_bars", "unpublish_custom_tick_bars",
                "unpublish_volume_bars", "unpublish_custom_volume_bars");
        }

        /// <summary>
        /// The completed range, tick or volume bars of a symbol's trades made from the first to the
        /// second 50100 (seconds since 1970, each optional) within the custom session 19209-19210;
        /// the last 54020 of them when it is given.
        /// </summary>
        private void RangeBars(Session s, OMNM rq)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            int iField = Array.Find(BAR_FIELDS, f => rq.OMgetFieldCount(f) > 0);
            if (oSym == null || iField == 0)
            {
                Refuse(s, rq, oSym == null ? "Unknown symbol" : "No bar size");
                return;
            }
            double dFrom = Market.Parse(rq.OMgetDataString(50100, 0)), dTo = Market.Parse(rq.OMgetDataString(50100, 1));
            List<OMNM> oRecs = new List<OMNM>();
            Quote q = PRI_oServer.Market.Get(oSym);
            lock (PRI_oServer.Market)
            {
                List<OMNM> oTrades = q.Trades.FindAll(t => InSession(t, rq) && (dFrom <= 0 || Market.Parse(t.OMgetDataString(50100, 0)) >= dFrom)
                    && (dTo <= 0 || Market.Parse(t.OMgetDataString(50100, 0)) <= dTo));
                foreach (List<OMNM> oBar in Group(oTrades, rq, iField))
                {
                    oRecs.Add(BarRecord(oSym, rq, iField, oBar));
                }
            }
            int iLast = (int)Market.Parse(rq.OMgetDataString(54020, 0));
            Records(s, rq, iLast > 0 && iLast < oRecs.Count ? oRecs.GetRange(oRecs.Count - iLast, iLast) : oRecs);
        }

        /// <summary>
        /// Starts (or with bStart false stops) the connection's live bars of the request's symbol,
        /// bar field and value and custom session.
        /// </summary>
        private void Publish(Session s, OMNM rq, bool bStart)
        {
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            int iField = Array.Find(BAR_FIELDS, f => rq.OMgetFieldCount(f) > 0);
            if (oSym == null || iField == 0)
            {
                Refuse(s, rq, oSym == null ? "Unknown symbol" : "No bar size");
                return;
            }
            Feed(s, oSym, rq, iField, bStart);
            End(s, rq);
        }

        /// <summary>
        /// Starts (or stops) a live bar feed of the connection, one a symbol and key: its bars start
        /// after the last bar complete now.
        /// </summary>
        private void Feed(Session s, Symbol oSym, OMNM rq, int iField, bool bStart)
        {
            BarFeed oFeed = new BarFeed { Session = s, Symbol = oSym, Rq = rq, Field = iField };
            Quote q = PRI_oServer.Market.Get(oSym);
            lock (PRI_oFeeds)
            {
                PRI_oFeeds.RemoveAll(f => f.Session == s && f.Symbol == oSym && FeedKey(f.Rq, f.Field) == FeedKey(rq, iField));
                if (bStart)
                {
                    lock (PRI_oServer.Market)
                    {
                        List<List<OMNM>> oBars = Group(q.Trades.FindAll(t => InSession(t, rq)), rq, iField);
                        oFeed.Last = oBars.Count > 0 ? oBars[oBars.Count - 1][oBars[oBars.Count - 1].Count - 1] : null;
                    }
                    PRI_oFeeds.Add(oFeed);
                }
            }
        }

        /// <summary>
        /// A history connection's watch (subscribe, or with bOn false unsubscribe; 32762 names the
        /// keys of any value): symbol 10100, exchange 10101 and period 19112 (seconds) with any 19100
        /// watch the completed time bars, a feed like the aggregated one of the same period (one
        /// feed serves both); increment 19112 with any 19100 and 19111 watches the end-of-bar markers.
        /// </summary>
        private void Watch(Session s, OMNM rq, bool bOn)
        {
            List<string> oAny = Enumerable.Range(0, rq.OMgetFieldCount(32762)).Select(i => rq.OMgetDataString(32762, i)).ToList();
            string sPeriod = rq.OMgetDataString(19112, 0);
            Symbol oSym = PRI_oServer.Data.FindSymbol(rq.OMgetDataString(10101, 0), rq.OMgetDataString(10100, 0));
            if (Market.Parse(sPeriod) < 1 || !oAny.Contains("19100"))
            {
                return;
            }
            if (oAny.Contains("19111"))
            {
                lock (PRI_oFeeds)
                {
                    PRI_oMarks.RemoveAll(m => m.Key == s && m.Value == sPeriod);
                    if (bOn)
                    {
                        PRI_oMarks.Add(new KeyValuePair<Session, string>(s, sPeriod));
                    }
                }
            }
            else if (oSym != null)
            {
                Feed(s, oSym, rq, 19112, bOn);
            }
        }

        public void Start()
        {
            lock (PRI_oFeeds)
            {
                PRI_lMarked = Market.Seconds(DateTime.UtcNow);
                PRI_oMarkTimer = new Timer(o => PublishMarkers(), null, 1000 - DateTime.UtcNow.Millisecond, Timeout.Infinite);
            }
        }

        public void Stop()
        {
            lock (PRI_oFeeds)
            {
                if (PRI_oMarkTimer != null)
                {
                    PRI_oMarkTimer.Dispose();
                }
                PRI_oMarkTimer = null;
                PRI_oMarks.Clear();
            }
        }

        /// <summary>
        /// Each second: the end-of-bar marker of each watched increment that ended, its start 19100
        /// and end 19111 (seconds since 1970) with the increment 19112; drops the feeds and watches
        /// of closed connections.
        /// </summary>
        private void PublishMarkers()
        {
            List<KeyValuePair<Session, OMNM>> oOut = new List<KeyValuePair<Session, OMNM>>();
            List<Session> oSessions = PRI_oServer.Sessions();
            long lNow = Market.Seconds(DateTime.UtcNow);
            lock (PRI_oFeeds)
            {
                PRI_oFeeds.RemoveAll(f => !oSessions.Contains(f.Session));
                PRI_oMarks.RemoveAll(m => !oSessions.Contains(m.Key));
                for (long lEnd = PRI_lMarked + 1; lEnd <= lNow; lEnd++)
                {
                    foreach (KeyValuePair<Session, string> m in PRI_oMarks.FindAll(x => Market.BarStart(lEnd, (long)Market.Parse(x.Value)) == lEnd))
                    {
                        oOut.Add(new KeyValuePair<Session, OMNM>(m.Key, Record("19112", m.Value, "19100", Market.BarStart(lEnd - 1, (long)Market.Parse(m.Value)).ToString(), "19111", lEnd.ToString())));
                    }
                }
                PRI_lMarked = Math.Max(PRI_lMarked, lNow);
                if (PRI_oMarkTimer != null)
                {
                    PRI_oMarkTimer.Change(1000 - DateTime.UtcNow.Millisecond, Timeout.Infinite);
                }
            }
            foreach (KeyValuePair<Session, OMNM> o in oOut)
            {
                o.Key.Send(o.Value);
            }
        }

        private static string FeedKey(OMNM rq, int iField)
        {
            return iField + "|" + rq.OMgetDataString(iField, 0) + "|" + rq.OMgetDataString(19209, 0) + "|" + rq.OMgetDataString(19210, 0);
        }

        /// <summary>
        /// Sends the bars of the symbol's trades completed since each live feed's last bar (the
        /// market calls it before each new trade); drops the feeds of closed connections.
        /// </summary>
        public void PublishBars(Quote q)
        {
            List<KeyValuePair<Session, OMNM>> oOut = new List<KeyValuePair<Session, OMNM>>();
            List<Session> oSessions = PRI_oServer.Sessions();
            lock (PRI_oFeeds)
            {
                PRI_oFeeds.RemoveAll(f => !oSessions.Contains(f.Session));
                lock (PRI_oServer.Market)
                {
                    foreach (BarFeed f in PRI_oFeeds.FindAll(x => x.Symbol == q.Symbol))
                    {
                        int i = f.Last == null ? 0 : q.Trades.IndexOf(f.Last) + 1;
                        foreach (List<OMNM> oBar in Group(q.Trades.GetRange(i, q.Trades.Count - i).FindAll(t => InSession(t, f.Rq)), f.Rq, f.Field))
                        {
                            oOut.Add(new KeyValuePair<Session, OMNM>(f.Session, BarRecord(q.Symbol, f.Rq, f.Field, oBar)));
                            f.Last = oBar[oBar.Count - 1];
                        }
                    }
                }
            }
            foreach (KeyValuePair<Session, OMNM> o in oOut)
            {
                o.Key.Send(o.Value);
            }
        }

        /// <summary>
        /// Whether a trade falls in the request's custom session: seconds past midnight GMT from
        /// 19209 to 19210 (past midnight when 19210 is the smaller); any trade without them.
        /// </summary>
        private static bool InSession(OMNM oTrade, OMNM rq)
        {
            if (rq.OMgetFieldCount(19209) == 0 || rq.OMgetFieldCount(19210) == 0)
            {
                return true;
            }
            long lFrom = (long)Market.Parse(rq.OMgetDataString(19209, 0)), lTo = (long)Market.Parse(rq.OMgetDataString(19210, 0));
            long lSsm = (long)Market.Parse(oTrade.OMgetDataString(50100, 0)) % 86400;
            return lFrom <= lTo ? lSsm >= lFrom && lSsm <= lTo : lSsm >= lFrom || lSsm <= lTo;
        }

        /// <summary>
        /// The trades, in the order made, as complete bars: 19211 trades a bar, trades until their
        /// sizes reach 19212, until their high and low are 19206 apart, or by period 19112 (seconds)
        /// of their time (Market.BarStart), a period complete once it has passed. The open rest is left out.
        /// </summary>
        private static List<List<OMNM>> Group(List<OMNM> oTrades, OMNM rq, int iField)
        {
            double dSize = Market.Parse(rq.OMgetDataString(iField, 0));
            long lPeriod = Math.Max(1, (long)dSize);
            Func<OMNM, long> Period = t => Market.BarStart((long)Market.Parse(t.OMgetDataString(50100, 0)), lPeriod);
            Func<List<OMNM>, bool> Full = b => iField == 19211 ? b.Count >= dSize : iField == 19212 ? b.Sum(t => Value(t, 178)) >= dSize
                : iField == 19206 && b.Max(t => Value(t, 6)) - b.Min(t => Value(t, 6)) >= dSize - 1e-9;
            List<List<OMNM>> oBars = new List<List<OMNM>>();
            List<OMNM> oBar = null;
            foreach (OMNM t in oTrades)
            {
                if (oBar == null || Full(oBar) || (iField == 19112 && Period(t) != Period(oBar[0])))
                {
                    oBars.Add(oBar = new List<OMNM>());
                }
                oBar.Add(t);
            }
            if (oBar != null && !(iField == 19112 ? Period(oBar[0]) != Market.BarStart(Market.Seconds(DateTime.UtcNow), lPeriod) : Full(oBar)))
            {
                oBars.Remove(oBar);
            }
            return oBars;
        }

        private static double Value(OMNM oNm, int iField)
        {
            return Market.Parse(oNm.OMgetDataString(iField, 0));
        }

        /// <summary>
        /// A bar of trades as the chart reads it: a time bar its period's start 19100, open, close,
        /// high and low 19101, trades 19109, volume 19110 and period 19112; a range, tick or volume
        /// bar its first and last trade's time 19202 (microseconds 19203), prices 19201, trades
        /// 19204, volume 19205, its bar field and custom session as requested.
        /// </summary>
        private static OMNM BarRecord(Symbol oSym, OMNM rq, int iField, List<OMNM> oBar)
        {
            OMNM f = oBar[0], l = oBar[oBar.Count - 1];
            string[] asPrices = { Market.Price(oSym, Value(f, 6)), Market.Price(oSym, Value(l, 6)),
                Market.Price(oSym, oBar.Max(t => Value(t, 6))), Market.Price(oSym, oBar.Min(t => Value(t, 6))) };
            string sTrades = oBar.Count.ToString(), sVolume = oBar.Sum(t => Value(t, 178)).ToString();
            if (iField == 19112)
            {
                long lPeriod = Math.Max(1, (long)Value(rq, 19112));
                return Record("10100", oSym.Name, "10101", oSym.Exchange, "19100", Market.BarStart((long)Value(f, 50100), lPeriod).ToString(),
                    "19101", asPrices[0], "19101", asPrices[1], "19101", asPrices[2], "19101", asPrices[3],
                    "19109", sTrades, "19110", sVolume, "19112", rq.OMgetDataString(19112, 0));
            }
            return Record("10100", oSym.Name, "10101", oSym.Exchange, iField.ToString(), rq.OMgetDataString(iField, 0),
                "19202", f.OMgetDataString(50100, 0), "19202", l.OMgetDataString(50100, 0), "19203", f.OMgetDataString(50101, 0), "19203", l.OMgetDataString(50101, 0),
                "19201", asPrices[0], "19201", asPrices[1], "19201", asPrices[2], "19201", asPrices[3], "19204", sTrades, "19205", sVolume,
                "19209", rq.OMgetDataString(19209, 0), "19210", rq.OMgetDataString(19210, 0));
        }
    }
}
