// Stands in for the trading back end's searches: symbols by description, a symbol's reference
// data (with or without its exchange), an exchange's trading schedule, account ids by pattern and
// an account's record, answered from the data file and what the stand-in keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        /// <summary>
        /// The symbols (of the exchange 10101 when given) whose description or name holds the
        /// text 3, each with its reference data (Add Contract).
        /// </summary>
        private void SearchSymbols(Session s, OMNM rq)
        {
            string sText = rq.OMgetDataString(3, 0) ?? "", sExch = rq.OMgetDataString(10101, 0);
            List<Symbol> oFound;
            lock (PRI_oServer.Data.Symbols)
            {
                oFound = PRI_oServer.Data.Symbols.FindAll(o => (String.IsNullOrEmpty(sExch) || o.Exchange == sExch)
                    && (o.Description + " " + o.Name).IndexOf(sText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
            }
            Records(s, rq, oFound.ConvertAll(RefFields));
        }

        private OMNM RefFields(Symbol oSym)
        {
            lock (PRI_oServer.Market)
            {
                return PRI_oServer.Market.Fields(PRI_oServer.Market.Get(oSym));
            }
        }

        /// <summary>
        /// The reference data of the symbol 10100 on the exchange 10101, one message as an image is;
        /// asked without an exchange, that of the first exchange listing it with every exchange
        /// that does in 10101. An unknown symbol is answered with the no-data message type 32764
        /// "7", on which the client tries the symbol again in capitals.
        /// </summary>
        private void RefData(Session s, OMNM rq)
        {
            string sSym = rq.OMgetDataString(10100, 0), sExch = rq.OMgetDataString(10101, 0);
            List<Symbol> oFound;
            lock (PRI_oServer.Data.Symbols)
            {
                oFound = PRI_oServer.Data.Symbols.FindAll(o => o.Name == sSym && (String.IsNullOrEmpty(sExch) || o.Exchange == sExch));
            }
            OMNM oNm = Reply(rq);
            if (oFound.Count == 0)
            {
                oNm.OMaddData(OMFieldIds.MNM_REQUEST_HANDLER_RESPONSE_CODE, NODATA);
                oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, NODATA);
                oNm.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "No data");
            }
            else
            {
                OMNM oFields = RefFields(oFound[0]);
                for (OMField f = oFields.OMgetFirstField(); f != null; f = oFields.OMgetNextField())
                {
                    oNm.OMaddData(f);
                }
                for (int i = 1; i < oFound.Count; i++)
                {
                    oNm.OMaddData(10101, oFound[i].Exchange);
                }
            }
            s.Send(oNm);
        }

        /// <summary>
        /// The trading schedule of a session group 54050 (a symbol's exchange, as its image names
        /// it): for today's and the next weekday's trade date (16), each market mode (55127) of
        /// the exchange's schedule records and its time in seconds since 1970 (55126).
        /// </summary>
        private void TradingSchedule(Session s, OMNM rq)
        {
            List<OMNM> oRecs = new List<OMNM>();
            DateTime oNext = DateTime.UtcNow.Date.AddDays(1);
            while (oNext.DayOfWeek == DayOfWeek.Saturday || oNext.DayOfWeek == DayOfWeek.Sunday)
            {
                oNext = oNext.AddDays(1);
            }
            foreach (DateTime oDay in new[] { DateTime.UtcNow.Date, oNext })
            {
                foreach (string[] a in PRI_oServer.Data.Schedules.FindAll(x => x[0] == rq.OMgetDataString(54050, 0)))
                {
                    DateTime oAt = oDay + TimeSpan.ParseExact(a[1], "hh\\:mm", CultureInfo.InvariantCulture);
                    oRecs.Add(Record("54050", a[0], "16", oDay.ToString("yyyyMMdd"), "55127", a[2], "55126", Market.Seconds(oAt).ToString()));
                }
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The ids (54008) of the accounts the user sees, of the IB 54014 when given, that match the
        /// pattern 20008 ('*' any text): the page of at most 54020 from the offset 53002 in one
        /// message, 20031 "1" when more follow.
        /// </summary>
        private void AccountIds(Session s, OMNM rq)
        {
            Regex oPattern = new Regex("^" + Regex.Escape(rq.OMgetDataString(20008, 0) ?? "*").Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            List<Account> oFound = PRI_oServer.Data.AccountsOf(s.User).FindAll(a => oPattern.IsMatch(a.Id) && (String.IsNullOrEmpty(rq.OMgetDataString(54014, 0)) || a.IbId == rq.OMgetDataString(54014, 0)));
            int iFrom, iMax;
            Int32.TryParse(rq.OMgetDataString(53002, 0), out iFrom);
            if (!Int32.TryParse(rq.OMgetDataString(54020, 0), out iMax) || iMax <= 0)
            {
                iMax = oFound.Count;
            }
            List<OMNM> oRecs = new List<OMNM>();
            if (iFrom < oFound.Count)
            {
                OMNM oRec = Record("20031", iFrom + iMax < oFound.Count ? "1" : "0");
                foreach (Account a in oFound.GetRange(iFrom, Math.Min(iMax, oFound.Count - iFrom)))
                {
                    oRec.OMaddData(54008, a.Id);
                }
                oRecs.Add(oRec);
            }
            Records(s, rq, oRecs);
        }

        /// <summary>
        /// The record of the account 54008 (of the IB 54014 when given) as the account list gives
        /// it, with the balances and limits kept for it.
        /// </summary>
        private void AccountInfo(Session s, OMNM rq)
        {
            string sIb = rq.OMgetDataString(54014, 0);
            Account a = PRI_oServer.Data.AccountsOf(s.User).Find(x => x.Id == rq.OMgetDataString(54008, 0) && (String.IsNullOrEmpty(sIb) || x.IbId == sIb));
            if (a == null)
            {
                Refuse(s, rq, "Unknown account");
                return;
            }
            Records(s, rq, new[] { AccountFields(a) });
        }

        /// <summary>
        /// Account id 54008, name 54002, status 54003, FCM 54013, IB 54014, user 31003 and its risk fields.
        /// </summary>
        private static OMNM AccountFields(Account a)
        {
            return RiskFields(Record("54008", a.Id, "54002", a.Name, "54003", "active", "54013", a.FcmId, "54014", a.IbId, "31003", a.User), a);
        }
    }
}
