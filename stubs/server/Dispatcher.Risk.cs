// Stands in for the back end's auto-liquidation criteria and commission templates: the criteria
// of the FCM, IB and trader levels of an account that ALCriteria (Edit Risk Parameters) reads and
// sets, and the firm's commission templates of the Commission Structure window, from the data file.
using System;
using System.Collections.Generic;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        private readonly SortedDictionary<string, OMNM> PRI_oCriteria = new SortedDictionary<string, OMNM>();

        /// <summary>
        /// The level (fcm, ib or user) a criteria request names and the account (54008) it asks,
        /// the key its criteria are kept under; null when the user does not see the account.
        /// </summary>
        private string CriteriaKey(Session s, OMNM rq, out Account a)
        {
            string sAcc = rq.OMgetDataString(54008, 0);
            a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == sAcc);
            return a == null ? null : rq.OMgetDataString(0, 0).Split('_')[1] + "\n" + a.Id + "\n";
        }

        /// <summary>
        /// The criteria kept at the request's level for the account: a record each, with the
        /// account's keys, status 53553, name 53554, threshold 53555 and max/min balance 53556.
        /// </summary>
        private void GetCriteria(Session s, OMNM rq)
        {
            Account a;
            string sKey = CriteriaKey(s, rq, out a);
            List<OMNM> oRecs = new List<OMNM>();
            lock (PRI_oCriteria)
            {
                foreach (KeyValuePair<string, OMNM> o in PRI_oCriteria)
                {
                    if (sKey != null && o.Key.StartsWith(sKey))
                    {
                        oRecs.Add(o.Value.OMcopy());
                    }
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// Keeps a criterion (53554) of the level for the account; it goes out, with 54288 naming
        /// the request, to the account's users on the link, as ALCriteria and the dashboards watch.
        /// </summary>
        private void SetCriteria(Session s, OMNM rq)
        {
            Account a;
            string sKey = CriteriaKey(s, rq, out a), sName = rq.OMgetDataString(53554, 0);
            if (sKey == null || String.IsNullOrEmpty(sName))
            {
                Refuse(s, rq, "Unknown account or criteria");
                return;
            }
            OMNM oRec = Record("54013", a.FcmId, "54014", a.IbId, "54008", a.Id, "53553", rq.OMgetDataString(53553, 0), "53554", sName,
                "53555", rq.OMgetDataString(53555, 0), "53556", rq.OMgetDataString(53556, 0));
            lock (PRI_oCriteria)
            {
                PRI_oCriteria[sKey + sName] = oRec;
            }
            End(s, rq);
            OMNM oNm = oRec.OMcopy();
            oNm.OMaddData(54288, rq.OMgetDataString(0, 0));
            PRI_oServer.SendToAccount(s.Link, a, oNm);
        }

        /// <summary>
        /// The commission templates of the user's FCM: a record of its fees (name 57029, order fee
        /// 57030, min ticket fee 57034, max ticket fee 57115 and its type 57116, SEC fee 57035,
        /// NSCC fee 57036, extra commission per share 57037 and per order 57038) and one of each
        /// share level (number 54244, min shares 57032, max shares 57033, per share fee 57031).
        /// </summary>
        private void CommissionTemplates(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            Dictionary<string, int> oLevels = new Dictionary<string, int>();
            foreach (string[] c in PRI_oServer.Data.Commissions.FindAll(x => x[1] == s.User.FcmId))
            {
                if (c[0] == "commission")
                {
                    oRecs.Add(Record("57029", c[2], "57030", c[3], "57034", c[4], "57115", c[5], "57116", c[6], "57035", c[7], "57036", c[8], "57037", c[9], "57038", c[10]));
                    continue;
                }
                int iLevel;
                oLevels.TryGetValue(c[2], out iLevel);
                oLevels[c[2]] = iLevel + 1;
                oRecs.Add(Record("57029", c[2], "54244", iLevel.ToString(), "57032", c[3], "57033", c[4], "57031", c[5]));
            }
            Records(s, rq, oRecs);
        }
    }
}
