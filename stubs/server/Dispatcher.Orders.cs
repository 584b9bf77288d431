// Stands in for the trading back end's drip order, order list and order history detail requests
// (a piece of the Dispatcher): a drip order's modify, the orders of a list placed together (one
// cancels other or one per account of an allocation template) and the updates an order went
// through.
using System.Collections.Generic;
using com.prideren.omne.om;

namespace stubs.server
{
    public partial class Dispatcher
    {
        /// <summary>
        /// Gives a drip order (57077) the interval 57075, start and end 57070/57072, total quantity
        /// 57074, number of orders 57083 and price field and ticks 57078/57076 the request holds (an
        /// empty limit: none); a running drip goes on at the new interval. The drip goes out again to
        /// its account.
        /// </summary>
        private void ModifyDrip(Session s, OMNM rq)
        {
            Drip d;
            lock (PRI_oDrips)
            {
                if (!PRI_oDrips.TryGetValue(rq.OMgetDataString(57077, 0) ?? "", out d) || !PRI_oServer.Data.AccountsOf(s.User).Contains(d.Account))
                {
                    Refuse(s, rq, "Unknown drip order");
                    return;
                }
                foreach (int iFld in new[] { 57075, 57070, 57072, 57074, 57083, 57078, 57076 })
                {
                    if (rq.OMgetFieldCount(iFld) > 0)
                    {
                        d.Fields.OMdeleteField(iFld);
                        rq.OMcopyField(d.Fields, iFld);
                    }
                }
                if (d.Timer != null)
                {
                    int iMs = (int)(Market.Parse(d.Fields.OMgetDataString(57075, 0)) * 1000);
                    d.Timer.Change(iMs, iMs);
                }
            }
            End(s, rq);
            PRI_oServer.SendToAccount(Server.ORDER, d.Account, d.Fields.OMcopy());
        }

        /// <summary>
        /// Orders sent together (submit_oco_order, om_process_submit_order_list): the orders' fields
        /// hold a value for each order (10100 counts them), the others one for all. Each is placed as
        /// place_order places one; a one-cancels-other's are then linked. The answer holds each
        /// order's id 10300, client id 54120 and account 54008.
        /// </summary>
        private void SubmitList(Session s, OMNM rq, bool bLink)
        {
            List<Order> oOrders = new List<Order>();
            int iOrders = rq.OMgetFieldCount(10100);
            string sError;
            for (int i = 0; i < iOrders; i++)
            {
                OMNM g = new OMNM();
                HashSet<int> oIds = new HashSet<int> { OMFieldIds.MNM_USER_MSG };
                for (OMField f = rq.OMgetFirstField(); f != null; f = rq.OMgetNextField())
                {
                    if (oIds.Add(f.OMgetFieldId()))
                    {
                        g.OMaddData(f.OMgetFieldId(), rq.OMgetDataString(f.OMgetFieldId(), rq.OMgetFieldCount(f.OMgetFieldId()) == iOrders ? i : 0));
                    }
                }
                Order o = PRI_oServer.Book.Place(s.User, g, out sError);
                if (o == null)
                {
                    Refuse(s, rq, sError);
                    return;
                }
                oOrders.Add(o);
            }
            if (bLink)
            {
                OMNM oLink = new OMNM();
                oOrders.ForEach(o => oLink.OMaddData(10300, o.Id));
                PRI_oServer.Book.Link(s.User, oLink, out sError);
            }
            Records(s, rq, oOrders.ConvertAll(o => Record("10300", o.Id, "54120", o.OrigId, "54008", o.Account.Id)));
        }

        /// <summary>
        /// The updates the order 10300 of the account 54008 went out with, as they went out (a live
        /// order's history window and a historical one's both ask this).
        /// </summary>
        private void OrderHistoryDetail(Session s, OMNM rq)
        {
            Order o = PRI_oServer.Book.Select(s.User, Record("54008", rq.OMgetDataString(54008, 0)), false).Find(x => x.Id == rq.OMgetDataString(10300, 0));
            Records(s, rq, o == null ? new List<OMNM>() : PRI_oServer.Book.Updates(o));
        }
    }
}
