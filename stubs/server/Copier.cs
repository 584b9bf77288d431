// Stands in for the back end's order copy engine (007's Trade Copier): it keeps the leader
// accounts (58203) and their followers (58205) with status 58201, quantity multiplier 57126,
// rounding 24000 and market-after 57128, answers the window's requests and, when a fill of an
// enabled leader comes in, sends each enabled follower a market order for the fill's quantity
// times its multiplier, rounded down or up. Each change goes out on the order link with the
// leader's account (54008) and the request's name in 54288, as 007's IntBrdcastWatcher
// (HandleCopyTrades) reads it.
using System;
using System.Collections.Generic;
using com.prideren.omne.om;

namespace stubs.server
{
    public class CopyLink
    {
        public string FcmId, IbId, Leader, Follower, Status = "disabled", Mul = "1.00", Round = "round_down", MktAfter = "";
    }

    public class Copier
    {
        private readonly Server PRI_oServer;
        private readonly List<CopyLink> PRI_oLinks = new List<CopyLink>();

        public Copier(Server oServer)
        {
            PRI_oServer = oServer;
        }

        /// <summary>
        /// The leader record of an account and its followers' records.
        /// </summary>
        public List<OMNM> Links(string sLeader)
        {
            List<OMNM> oRecs = new List<OMNM>();
            lock (this)
            {
                foreach (CopyLink l in PRI_oLinks.FindAll(l => l.Leader == sLeader))
                {
                    oRecs.Add(Fields(l, null));
                }
            }
            return oRecs;
        }

        /// <summary>
        /// Sets, enables, disables or removes a leader (no 58205) or a follower; null with the reason
        /// when the accounts are not the user's.
        /// </summary>
        public CopyLink Change(User oUser, string sRq, OMNM oRq, out string sError)
        {
            string sLeader = oRq.OMgetDataString(58203, 0), sFollower = oRq.OMgetDataString(58205, 0);
            List<Account> oAccs = PRI_oServer.Data.AccountsOf(oUser);
            sError = null;
            if (!oAccs.Exists(a => a.Id == sLeader) || (sFollower != null && !oAccs.Exists(a => a.Id == sFollower)))
            {
                sError = "Unknown account";
                return null;
            }
            CopyLink l;
            lock (this)
            {
                l = PRI_oLinks.Find(x => x.Leader == sLeader && x.Follower == sFollower);
                if (l == null)
                {
                    PRI_oLinks.Add(l = new CopyLink { Leader = sLeader, Follower = sFollower, FcmId = oRq.OMgetDataString(54013, 0), IbId = oRq.OMgetDataString(54014, 0) });
                }
                if (sRq.StartsWith("omd_remove"))
                {
                    PRI_oLinks.RemoveAll(x => x.Leader == sLeader && (sFollower == null || x.Follower == sFollower));
                }
                else if (sRq.StartsWith("omd_enable") || sRq.StartsWith("omd_disable"))
                {
                    l.Status = sRq.StartsWith("omd_enable") ? "enabled" : "disabled";
                }
                else
                {
                    l.Status = oRq.OMgetDataString(58201, 0) ?? l.Status;
                    l.Mul = oRq.OMgetDataString(57126, 0) ?? l.Mul;
                    l.Round = oRq.OMgetDataString(24000, 0) ?? l.Round;
                    l.MktAfter = oRq.OMgetDataString(57128, 0) ?? l.MktAfter;
                }
            }
            PRI_oServer.SendToAccount(Server.ORDER, PRI_oServer.Data.FindAccount(sLeader), Fields(l, sRq));
            return l;
        }

        public OMNM Fields(CopyLink l, string sRq)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(54008, l.Leader);
            oNm.OMaddData(54013, l.FcmId);
            oNm.OMaddData(54014, l.IbId);
            oNm.OMaddData(58203, l.Leader);
            if (l.Follower != null)
            {
                oNm.OMaddData(58205, l.Follower);
                oNm.OMaddData(57126, l.Mul);
                oNm.OMaddData(24000, l.Round);
                oNm.OMaddData(57128, l.MktAfter);
            }
            oNm.OMaddData(58201, l.Status);
            if (sRq != null)
            {
                oNm.OMaddData(54288, sRq);
            }
            return oNm;
        }

        /// <summary>
        /// Copies a fill of an enabled leader to its enabled followers.
        /// </summary>
        public void Copy(Fill f)
        {
            List<CopyLink> oFollowers;
            lock (this)
            {
                if (!PRI_oLinks.Exists(l => l.Leader == f.Order.Account.Id && l.Follower == null && l.Status == "enabled"))
                {
                    return;
                }
                oFollowers = PRI_oLinks.FindAll(l => l.Leader == f.Order.Account.Id && l.Follower != null && l.Status == "enabled");
            }
            foreach (CopyLink l in oFollowers)
            {
                double dQty = f.Qty * Market.Parse(l.Mul);
                int iQty = (int)(l.Round == "round_up" ? Math.Ceiling(dQty) : Math.Floor(dQty));
                Account oAcc = PRI_oServer.Data.FindAccount(l.Follower);
                if (iQty <= 0 || oAcc == null)
                {
                    continue;
                }
                OMNM oRq = new OMNM();
                oRq.OMaddData(54008, oAcc.Id);
                oRq.OMaddData(10101, f.Order.Symbol.Exchange);
                oRq.OMaddData(10100, f.Order.Symbol.Name);
                oRq.OMaddData(12003, f.Order.Side);
                oRq.OMaddData(12004, iQty.ToString());
                oRq.OMaddData(12008, "M");
                string sError;
                PRI_oServer.Book.Place(PRI_oServer.Data.FindUser(oAcc.User), oRq, out sError);
            }
        }
    }
}
