// Stands in for the back end's third-party indicator sources (007's Third Party menu, source
// login, Manage Indicators and chart indicators): the source catalog on the order link, and on
// the indicator link (TLS) the login to a source, its password, an indicator's series computed
// from the bars the history link served, and the accounts that follow or lead an indicator, kept
// and sent back as account updates on the order link.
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
        /// a minute bar the history link served, its time (50100) the minute before the bar's, 57700
        /// the value the indicator record names (change: the close less the one before; average N:
        /// the mean of the last N closes), 57701 the bar's volume and 57702 its high less its low.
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
            List<OMNM> oBars;
            lock (PRI_oServer.Market.Served)
                PRI_oServer.Market.Served.TryGetValue(oSym.Key + "|60", out oBars);
            long lStart = (long)Market.Parse(rq.OMgetDataString(53002, 0));
            oBars = oBars ?? PRI_oServer.Market.Bars(oSym, 60, lStart, 500);
            string[] asWay = oInd[7].Split(' ');
            int iSpan = asWay.Length > 1 ? Int32.Parse(asWay[1]) : 1;
            List<OMNM> oRecs = new List<OMNM>();
            for (int i = 1; i < oBars.Count; i++)
            {
                long lTime = (long)Market.Parse(oBars[i].OMgetDataString(19100, 0));
                double dClose = Market.Parse(oBars[i].OMgetDataString(19101, 1));
                if (lTime < lStart || i + 1 < iSpan)
                    continue;
                double dValue = asWay[0] == "change" ? dClose - Market.Parse(oBars[i - 1].OMgetDataString(19101, 1))
                    : Enumerable.Range(i + 1 - iSpan, iSpan).Average(j => Market.Parse(oBars[j].OMgetDataString(19101, 1)));
                oRecs.Add(Record("10100", oSym.Name, "10999", oInd[0], "57703", oInd[1], "50100", (lTime - 60).ToString(),
                    "57700", Market.Price(oSym, dValue), "57701", oBars[i].OMgetDataString(19110, 0),
                    "57702", Market.Price(oSym, Market.Parse(oBars[i].OMgetDataString(19101, 2)) - Market.Parse(oBars[i].OMgetDataString(19101, 3)))));
            }
            Records(s, rq, oRecs);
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
