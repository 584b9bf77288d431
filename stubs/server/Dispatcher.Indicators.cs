// Stands in for the back end's third-party indicator sources (007's Third Party menu, source
// login, Manage Indicators and chart indicators): the source catalog on the order link, and on
// the indicator link (TLS) the login to a source, its password, an indicator's series computed
// from the bars the history link served, its watches with their live values as each minute bar
// completes, and the accounts that follow or lead an indicator, kept and sent back as account
// updates on the order link.
using System;
using System.Collections.Generic;
using System.Linq;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        // source passwords changed by change_password: "source\nuser" -> password (MD5 form)
        private readonly Dictionary<string, string> PRI_oSourcePasswords = new Dictionary<string, string>();
        // the sources each indicator link connection logged in to
        private readonly HashSet<Tuple<Session, string>> PRI_oSourceLogins = new HashSet<Tuple<Session, string>>();
        // the accounts' following and leading: "source\nindicator\naccount" -> their update
        private readonly SortedDictionary<string, OMNM> PRI_oIndAccounts = new SortedDictionary<string, OMNM>();
        // the indicator watches of each indicator link connection: source, indicator and symbol (null: any)
        private readonly HashSet<Tuple<Session, string, string, string>> PRI_oIndWatches = new HashSet<Tuple<Session, string, string, string>>();
        // by symbol key, the last trade of the last minute bar taken into the symbol's minute bars
        private readonly Dictionary<string, OMNM> PRI_oIndLast = new Dictionary<string, OMNM>();
        // the days of the sentiments 57707-57712
        private static readonly int[] IND_DAYS = { 1, 7, 14, 30, 60, 90 };

        private void AddIndicators()
        {
            Add(SourceCatalog, "mrv_sources_catalog_show_tree_all");
            Add((s, rq) => { if (s.Link == Server.INDICATOR) SourceLogin(s, rq); else Login(s, rq); }, "client_login");
            Add((s, rq) => { if (s.Link == Server.INDICATOR) SourcePassword(s, rq); else ChangePassword(s, rq); }, "change_password");
            Add(GetIndicator, "get_indicator");
            Add((s, rq) => IndicatorAccount(s, rq, "follower", "enabled"), "enable_indicator_following");
            Add((s, rq) => IndicatorAccount(s, rq, "follower", "disabled"), "disable_indicator_following");
            Add((s, rq) => IndicatorAccount(s, rq, "leader", "enabled"), "enable_indicator_leading");
            Add((s, rq) => IndicatorAccount(s, rq, "leader", "disabled"), "disable_indicator_leading");
        }

        /// <summary>
        /// A record a source (10999, name 49500, leader-follower 53211 and type 53212), then a record
        /// an indicator of it (57703, name 49500, leader-follower as its source's 53211, symbol 57713
        /// on 10100/10101, period 19112 and look-back 19113).
        /// </summary>
        private void SourceCatalog(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            foreach (string[] a in PRI_oServer.Data.Sources)
            {
                oRecs.Add(Record("10999", a[0], "49500", a[1], "53211", a[2], "53212", a[3]));
                foreach (string[] i in PRI_oServer.Data.Indicators.Where(i => i[0] == a[0]))
                {
                    oRecs.Add(Record("10999", i[0], "57703", i[1], "49500", i[2], "53211", a[2], "57713", i[3], "10100", i[3], "10101", i[4], "19112", i[5], "19113", i[6]));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The login to a source (10999) of a server.tbl user with its password, or the one
        /// change_password set; then the accounts' following and leading of the source are sent again.
        /// </summary>
        private void SourceLogin(Session s, OMNM rq)
        {
            string sSource = rq.OMgetDataString(10999, 0), sPwd = rq.OMgetDataString(30004, 0), sKept;
            User oUser = PRI_oServer.Data.FindUser(rq.OMgetDataString(31003, 0));
            if (!PRI_oServer.Data.Sources.Any(a => a[0] == sSource))
            {
                Refuse(s, rq, "Unknown source " + sSource);
                return;
            }
            lock (PRI_oSourcePasswords)
            {
                if (oUser == null || !PRI_oSourcePasswords.TryGetValue(sSource + "\n" + oUser.Name, out sKept))
                    sKept = oUser == null ? null : oUser.Password;
            }
            if (oUser == null || (sKept != "*" && sPwd != sKept && sPwd != Md5(sKept)))
            {
                Refuse(s, rq, "Invalid user or password for source " + sSource);
                return;
            }
            s.User = oUser;
            lock (PRI_oSourceLogins)
                PRI_oSourceLogins.Add(Tuple.Create(s, sSource));
            OMNM oNm = Reply(rq);
            oNm.OMaddData(31003, oUser.Name);
            oNm.OMaddData(10999, sSource);
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, END);
            s.Send(oNm);
            lock (PRI_oIndAccounts)
            {
                foreach (OMNM oAcc in PRI_oIndAccounts.Values.Where(n => n.OMgetDataString(10999, 0) == sSource))
                    PRI_oServer.SendToAccount(Server.ORDER, PRI_oServer.Data.FindAccount(oAcc.OMgetDataString(54008, 0)), oAcc);
            }
        }

        private bool LoggedIn(Session s, OMNM rq)
        {
            lock (PRI_oSourceLogins)
            {
                if (PRI_oSourceLogins.Contains(Tuple.Create(s, rq.OMgetDataString(10999, 0))))
                    return true;
            }
            Refuse(s, rq, "Not logged in to source " + rq.OMgetDataString(10999, 0));
            return false;
        }

        /// <summary>
        /// Changes the user's password of a source (10999) from the old (54023) to the new (54022).
        /// </summary>
        private void SourcePassword(Session s, OMNM rq)
        {
            string sKey = rq.OMgetDataString(10999, 0) + "\n" + s.User.Name, sOld = rq.OMgetDataString(54023, 0), sKept;
            if (!LoggedIn(s, rq))
                return;
            lock (PRI_oSourcePasswords)
            {
                if (!PRI_oSourcePasswords.TryGetValue(sKey, out sKept))
                    sKept = s.User.Password;
                if (sOld != sKept && sOld != Md5(sKept))
                {
                    Refuse(s, rq, "Old password is incorrect");
                    return;
                }
                PRI_oSourcePasswords[sKey] = rq.OMgetDataString(54022, 0);
            }
            End(s, rq);
        }

        /// <summary>
        /// An indicator's (57703 of source 10999) series for a symbol (10100) from 53002 on: a record
        /// a minute bar the history link served (IndRecord).
        /// </summary>
        private void GetIndicator(Session s, OMNM rq)
        {
            string[] oInd = PRI_oServer.Data.Indicators.Find(i => i[0] == rq.OMgetDataString(10999, 0) && i[1] == rq.OMgetDataString(57703, 0));
            Symbol oSym = PRI_oServer.Data.Symbols.Find(o => o.Name == rq.OMgetDataString(10100, 0));
            if (!LoggedIn(s, rq))
                return;
            if (oInd == null || oSym == null)
            {
                Refuse(s, rq, oInd == null ? "Unknown indicator" : "Unknown symbol");
                return;
            }
            long lStart = (long)Market.Parse(rq.OMgetDataString(53002, 0));
            List<OMNM> oBars = SymbolBars(oSym, 60, lStart);
            List<double> oCloses = Closes(oBars);
            List<OMNM> oRecs = new List<OMNM>();
            for (int i = 1; i < oBars.Count; i++)
            {
                if ((long)Market.Parse(oBars[i].OMgetDataString(19100, 0)) >= lStart)
                    oRecs.Add(IndRecord(oInd, oSym, oBars, oCloses, i));
            }
            Records(s, rq, oRecs.Where(r => r != null));
        }

        /// <summary>
        /// The indicator's record of the i-th minute bar (null before the bars it needs): its time
        /// (50100) the minute before the bar's, 57700 the value the indicator record names (Rule), 57701
        /// the bar's volume and 57702 its high less its low.
        /// </summary>
        private static OMNM IndRecord(string[] oInd, Symbol oSym, List<OMNM> oBars, List<double> oCloses, int i)
        {
            double dValue = Rule(oInd, oCloses, i);
            if (Double.IsNaN(dValue))
                return null;
            return Record("10100", oSym.Name, "10999", oInd[0], "57703", oInd[1], "50100", ((long)Market.Parse(oBars[i].OMgetDataString(19100, 0)) - 60).ToString(),
                "57700", Market.Price(oSym, dValue), "57701", oBars[i].OMgetDataString(19110, 0),
                "57702", Market.Price(oSym, Market.Parse(oBars[i].OMgetDataString(19101, 2)) - Market.Parse(oBars[i].OMgetDataString(19101, 3))));
        }

        /// <summary>
        /// The indicator's value at the i-th of the closes (change: the close less the one before;
        /// average N: the mean of the last N closes); NaN at the first or before N closes.
        /// </summary>
        private static double Rule(string[] oInd, List<double> oCloses, int i)
        {
            string[] asWay = oInd[7].Split(' ');
            int iSpan = asWay.Length > 1 ? Int32.Parse(asWay[1]) : 1;
            if (i < 1 || i + 1 < iSpan)
                return Double.NaN;
            return asWay[0] == "change" ? oCloses[i] - oCloses[i - 1] : Enumerable.Range(i + 1 - iSpan, iSpan).Average(j => oCloses[j]);
        }

        private static List<double> Closes(List<OMNM> oBars)
        {
            return oBars.ConvertAll(b => Market.Parse(b.OMgetDataString(19101, 1)));
        }

        /// <summary>
        /// A watch's record of the i-th minute bar: the indicator's record (IndRecord) and 57707-57712
        /// its rule over the symbol's daily bars of the last 1, 7, 14, 30, 60 and 90 days, as N-day bars
        /// (every N-th daily close back from the last); null before the minute bars it needs.
        /// </summary>
        private OMNM WatchRecord(string[] oInd, Symbol oSym, List<OMNM> oBars, int i)
        {
            OMNM oRec = IndRecord(oInd, oSym, oBars, Closes(oBars), i);
            List<double> oDaily = Closes(SymbolBars(oSym, 86400));
            for (int d = 0; oRec != null && d < IND_DAYS.Length; d++)
            {
                List<double> oCloses = oDaily.Where((c, j) => (oDaily.Count - 1 - j) % IND_DAYS[d] == 0).ToList();
                double dValue = Rule(oInd, oCloses, oCloses.Count - 1);
                if (!Double.IsNaN(dValue))
                    oRec.OMaddData(57707 + d, Market.Price(oSym, dValue));
            }
            return oRec;
        }

        /// <summary>
        /// The symbol's bars of a period (seconds) as the history link last served them, else as it
        /// serves them now (none before lStart when it is given).
        /// </summary>
        private List<OMNM> SymbolBars(Symbol oSym, int iPeriod, long lStart = 0)
        {
            List<OMNM> oBars;
            lock (PRI_oServer.Market.Served)
                PRI_oServer.Market.Served.TryGetValue(oSym.Key + "|" + iPeriod, out oBars);
            return oBars ?? PRI_oServer.Market.Bars(oSym, iPeriod, lStart, 500);
        }

        /// <summary>
        /// A watch (subscribe, no answer) of an indicator (57703 of source 10999) for a symbol (10100;
        /// any when the watch names none, which covers every symbol): kept while the connection is
        /// logged in to the source, each matching symbol's values of its last minute bar (WatchRecord)
        /// sent at once. unsubscribe drops it.
        /// </summary>
        private void IndicatorWatch(Session s, OMNM rq, bool bOn)
        {
            Tuple<Session, string, string, string> oWatch = Tuple.Create(s, rq.OMgetDataString(10999, 0), rq.OMgetDataString(57703, 0), rq.OMgetDataString(10100, 0));
            string[] oInd = PRI_oServer.Data.Indicators.Find(i => i[0] == oWatch.Item2 && i[1] == oWatch.Item3);
            List<Session> oSessions = PRI_oServer.Sessions();
            lock (PRI_oSourceLogins)
            {
                if (bOn && (oInd == null || !PRI_oSourceLogins.Contains(Tuple.Create(s, oWatch.Item2))))
                    return;
            }
            lock (PRI_oIndWatches)
            {
                PRI_oIndWatches.RemoveWhere(w => !oSessions.Contains(w.Item1) || w.Equals(oWatch));
                if (bOn)
                    PRI_oIndWatches.Add(oWatch);
            }
            List<Symbol> oSyms;
            lock (PRI_oServer.Data.Symbols)
                oSyms = PRI_oServer.Data.Symbols.FindAll(o => bOn && (oWatch.Item4 == null || o.Name == oWatch.Item4));
            foreach (Symbol oSym in oSyms)
            {
                List<OMNM> oBars = SymbolBars(oSym, 60);
                OMNM oRec = WatchRecord(oInd, oSym, oBars, oBars.Count - 1);
                if (oRec != null)
                    s.Send(oRec);
            }
        }

        /// <summary>
        /// Takes the minute bars of the symbol's trades completed since the last call (none before its
        /// first) into its served minute bars, in place of a served bar of the same minute, and sends
        /// each watch of the symbol (or any) its record of each; drops the watches of closed connections.
        /// The market calls it before each new trade, after PublishBars.
        /// </summary>
        public void PublishIndicators(Quote q)
        {
            List<OMNM> oDone = new List<OMNM>();
            OMNM oMinute = Record("19112", "60");
            lock (PRI_oIndLast)
            {
                lock (PRI_oServer.Market)
                {
                    OMNM oLast;
                    bool bKnown = PRI_oIndLast.TryGetValue(q.Symbol.Key, out oLast);
                    int i = oLast == null ? 0 : q.Trades.IndexOf(oLast) + 1;
                    foreach (List<OMNM> oBar in Group(q.Trades.GetRange(i, q.Trades.Count - i), oMinute, 19112))
                    {
                        if (bKnown)
                            oDone.Add(BarRecord(q.Symbol, oMinute, 19112, oBar));
                        oLast = oBar[oBar.Count - 1];
                    }
                    PRI_oIndLast[q.Symbol.Key] = oLast;
                }
            }
            List<Session> oSessions = PRI_oServer.Sessions();
            foreach (OMNM oBar in oDone)
            {
                List<OMNM> oBars;
                int i;
                lock (PRI_oServer.Market.Served)
                {
                    if (!PRI_oServer.Market.Served.TryGetValue(q.Symbol.Key + "|60", out oBars))
                        continue;
                    oBars = new List<OMNM>(oBars);
                    i = oBars.FindIndex(b => Value(b, 19100) >= Value(oBar, 19100));
                    if (i >= 0 && Value(oBars[i], 19100) == Value(oBar, 19100))
                        oBars[i] = oBar;
                    else
                        oBars.Insert(i = i < 0 ? oBars.Count : i, oBar);
                    PRI_oServer.Market.Served[q.Symbol.Key + "|60"] = oBars;
                }
                List<Tuple<Session, string, string>> oWatches;
                lock (PRI_oIndWatches)
                {
                    PRI_oIndWatches.RemoveWhere(w => !oSessions.Contains(w.Item1));
                    oWatches = PRI_oIndWatches.Where(w => w.Item4 == null || w.Item4 == q.Symbol.Name).Select(w => Tuple.Create(w.Item1, w.Item2, w.Item3)).Distinct().ToList();
                }
                foreach (Tuple<Session, string, string> w in oWatches)
                {
                    OMNM oRec = WatchRecord(PRI_oServer.Data.Indicators.Find(a => a[0] == w.Item2 && a[1] == w.Item3), q.Symbol, oBars, i);
                    if (oRec != null)
                        w.Item1.Send(oRec);
                }
            }
        }

        /// <summary>
        /// An account (54008 of IB 54014) starts or stops following or leading an indicator (57703
        /// of source 10999), with the follower's quantity multiplier 57126, rounding 57125 and
        /// market-after seconds 57128: kept, and sent as the account's update (type 53212, status 53213).
        /// </summary>
        private void IndicatorAccount(Session s, OMNM rq, string sType, string sStatus)
        {
            Account oAcc = PRI_oServer.Data.FindAccount(rq.OMgetDataString(54008, 0));
            if (!LoggedIn(s, rq))
                return;
            if (oAcc == null || !PRI_oServer.Data.AccountsOf(s.User).Contains(oAcc))
            {
                Refuse(s, rq, "Unknown account");
                return;
            }
            OMNM oNm = Record("10999", rq.OMgetDataString(10999, 0), "57703", rq.OMgetDataString(57703, 0), "54013", oAcc.FcmId, "54014", oAcc.IbId,
                "54008", oAcc.Id, "53212", sType, "53213", sStatus);
            foreach (int iField in new[] { 57126, 57125, 57128 })
                rq.OMcopyField(oNm, iField);
            lock (PRI_oIndAccounts)
            {
                string sKey = rq.OMgetDataString(10999, 0) + "\n" + rq.OMgetDataString(57703, 0) + "\n" + oAcc.Id;
                if (sStatus == "enabled")
                    PRI_oIndAccounts[sKey] = oNm;
                else
                    PRI_oIndAccounts.Remove(sKey);
            }
            End(s, rq);
            PRI_oServer.SendToAccount(Server.ORDER, oAcc, oNm);
        }
    }
}
