// Stands in for the trading back end's account control: password changes, disabling and logging
// off users, the auto-liquidate user and the liquidate-only flags of an account, start-of-day
// positions and the day's P&L history of an account.
using System;
using System.Collections.Generic;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        // the user whose name an FCM's ("f:" id) or IB's ("i:" id) auto liquidations are placed in
        private readonly Dictionary<string, string> PRI_oLiquidators = new Dictionary<string, string>();

        /// <summary>
        /// The old password 54023 (the client's MD5 form) must be the user's; the new one 54022 is
        /// the one its next login takes.
        /// </summary>
        private void ChangePassword(Session s, OMNM rq)
        {
            string sOld = rq.OMgetDataString(54023, 0), sNew = rq.OMgetDataString(54022, 0);
            lock (s.User)
            {
                if (String.IsNullOrEmpty(sNew) || (s.User.Password != "*" && sOld != s.User.Password && sOld != Md5(s.User.Password)))
                {
                    Refuse(s, rq, "Invalid password");
                    return;
                }
                s.User.Password = sNew;
            }
            End(s, rq);
        }

        /// <summary>
        /// A user (54220) of the asking FCM, or of the asking IB, that it may control.
        /// </summary>
        private User Controlled(Session s, OMNM rq)
        {
            User u = PRI_oServer.Data.FindUser(rq.OMgetDataString(54220, 0));
            if (u == null || (s.User.Type != "1" && s.User.Type != "2") || u.FcmId != s.User.FcmId || (s.User.Type == "2" && u.IbId != s.User.IbId))
            {
                Refuse(s, rq, "permission denied");
                return null;
            }
            return u;
        }

        /// <summary>
        /// Keeps the user's status 56975; a "disabled" user's login is refused.
        /// </summary>
        private void SetUserStatus(Session s, OMNM rq)
        {
            User u = Controlled(s, rq);
            if (u != null)
            {
                u.Status = rq.OMgetDataString(56975, 0);
                End(s, rq);
            }
        }

        /// <summary>
        /// Logs the user off: its order link gets the logout message 54342 the program's broadcast
        /// watch logs out on, then each of its connections is closed.
        /// </summary>
        private void ForceLogOff(Session s, OMNM rq)
        {
            User u = Controlled(s, rq);
            if (u == null)
            {
                return;
            }
            End(s, rq);
            foreach (Session o in PRI_oServer.Sessions().FindAll(x => x.User == u))
            {
                if (o.Link == Server.ORDER)
                {
                    o.Send(Record("54342", "Logged off by " + s.User.Name));
                }
                o.Close();
            }
        }

        /// <summary>
        /// The asking user becomes the one its FCM's (set_fcm_autoliquidate_user) or IB's (54013,
        /// 54014) auto liquidations are placed in.
        /// </summary>
        private void SetAutoLiquidateUser(Session s, OMNM rq)
        {
            bool bFcm = rq.OMgetDataString(0, 0) == "set_fcm_autoliquidate_user";
            if (s.User.Type != (bFcm ? "1" : "2"))
            {
                Refuse(s, rq, "permission denied");
                return;
            }
            lock (PRI_oLiquidators)
            {
                PRI_oLiquidators[bFcm ? "f:" + s.User.FcmId : "i:" + s.User.IbId] = s.User.Name;
            }
            End(s, rq);
        }

        /// <summary>
        /// The user an account's auto liquidation is placed in: its IB's, else its FCM's, else the one asking.
        /// </summary>
        private User Liquidator(Account a, User oAsking)
        {
            string sName;
            lock (PRI_oLiquidators)
            {
                if (!PRI_oLiquidators.TryGetValue("i:" + a.IbId, out sName))
                {
                    PRI_oLiquidators.TryGetValue("f:" + a.FcmId, out sName);
                }
            }
            return sName == null ? oAsking : PRI_oServer.Data.FindUser(sName);
        }

        /// <summary>
        /// An account's (54008) liquidate-only flag at the FCM (53076), IB (53557) or trader (53536)
        /// level: kept with its settings, and published on the order link with the request's name
        /// (54288) and the user who set it (54247), as the program's account watch reads it.
        /// </summary>
        private void SetLiqOnly(Session s, OMNM rq, int iField)
        {
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0));
            string sValue = rq.OMgetDataString(iField, 0);
            if (a == null || (sValue != "enabled" && sValue != "disabled"))
            {
                Refuse(s, rq, "Unknown account or value");
                return;
            }
            lock (a.Risk)
            {
                a.Risk[iField] = sValue;
            }
            End(s, rq);
            PRI_oServer.SendToAccount(Server.ORDER, a, Record("54288", rq.OMgetDataString(0, 0), "54247", s.User.Name, "54008", a.Id, "54013", a.FcmId,
                "54014", a.IbId, iField.ToString(), sValue));
        }

        private void EditSod(Session s, OMNM rq)
        {
            string sError = PRI_oServer.Book.EditSod(s.User, rq);
            if (sError != null)
            {
                Refuse(s, rq, sError);
                return;
            }
            End(s, rq);
        }

        /// <summary>
        /// P&L History: the account's (54008) day P&L 57956 as the day's fills made it, at the
        /// window's start 53002 (when fills came before it) and after each fill up to its end 53003
        /// (seconds since 1970), each fill's price marking its symbol.
        /// </summary>
        private void ReadPnl(Session s, OMNM rq)
        {
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0));
            if (a == null)
            {
                Refuse(s, rq, "Unknown account");
                return;
            }
            DateTime oFrom = new DateTime(1970, 1, 1).AddSeconds(Market.Parse(rq.OMgetDataString(53002, 0)));
            DateTime oTo = new DateTime(1970, 1, 1).AddSeconds(Market.Parse(rq.OMgetDataString(53003, 0)) + 1);
            // by symbol: cash paid and received, net quantity, last fill price
            Dictionary<Symbol, double[]> oDay = new Dictionary<Symbol, double[]>();
            List<OMNM> oRecs = new List<OMNM>();
            foreach (Fill f in PRI_oServer.Book.Fills(s.User, rq).FindAll(x => x.Time.Date == oTo.Date && x.Time < oTo))
            {
                if (f.Time >= oFrom && oRecs.Count == 0 && oDay.Count > 0)
                {
                    oRecs.Add(DayPnl(a, oFrom, oDay));
                }
                double[] d;
                if (!oDay.TryGetValue(f.Order.Symbol, out d))
                {
                    oDay[f.Order.Symbol] = d = new double[3];
                }
                int iQty = f.Order.Buy ? f.Qty : -f.Qty;
                d[0] -= iQty * f.Price;
                d[1] += iQty;
                d[2] = f.Price;
                if (f.Time >= oFrom)
                {
                    OMNM oRec = DayPnl(a, f.Time, oDay);
                    foreach (string[] x in new[] { new[] { "10311", f.Id }, new[] { "10101", f.Order.Symbol.Exchange }, new[] { "10100", f.Order.Symbol.Name },
                        new[] { "12003", f.Order.Side }, new[] { "10308", f.Qty.ToString() }, new[] { "10307", Market.Price(f.Order.Symbol, f.Price) } })
                    {
                        oRec.OMaddData(Int32.Parse(x[0]), x[1]);
                    }
                    oRecs.Add(oRec);
                }
            }
            if (oRecs.Count == 0 && oDay.Count > 0)
            {
                oRecs.Add(DayPnl(a, oFrom, oDay));
            }
            Records(s, rq, oRecs);
        }

        private static OMNM DayPnl(Account a, DateTime oAt, Dictionary<Symbol, double[]> oDay)
        {
            double dPnl = 0;
            foreach (KeyValuePair<Symbol, double[]> o in oDay)
            {
                dPnl += (o.Value[0] + o.Value[1] * o.Value[2]) * o.Key.PointValue;
            }
            OMNM oRec = Record("54008", a.Id, "54013", a.FcmId, "54014", a.IbId, "57956", dPnl.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            Market.AddTime(oRec, oAt);
            return oRec;
        }
    }
}
