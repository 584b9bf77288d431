
/*
 * Forwards a new order id either to an IOrderNotify callback along with a caller tag, or to an
 * EZPlaceOrder form. The constructor used decides which target is stored, and UpdateOrder picks
 * the route on each call.
 */
namespace com.welteno.gallero
{
    public class OrderNotify
    {
        private bool PRI_bNewOnly;
        private IOrderNotify PRI_oNotify;
        private EZPlaceOrder PRI_oPlaceOrder;
        private object PRI_oTag;

        public bool NewOnly => PRI_bNewOnly;

        /// <summary>
        /// Callback route: the tag is handed back unchanged with every id, and bNewOnly is only
        /// stored and exposed through NewOnly.
        /// </summary>
        public OrderNotify(IOrderNotify oNotify, bool bNewOnly, object oTag)
        {
            PRI_bNewOnly = bNewOnly;
            PRI_oNotify = oNotify;
            PRI_oTag = oTag;
        }

        /// <summary>
        /// Form route: NewOnly stays false and no tag is kept.
        /// </summary>
        public OrderNotify(EZPlaceOrder oPlaceOrder)
        {
            PRI_oPlaceOrder = oPlaceOrder;
        }

        /// <summary>
        /// The callback is used when it is set. Otherwise the form gets the id only while its
        /// handle exists and it is neither disposed nor disposing, so a closed form is skipped.
        /// Exceptions from either target are swallowed, so callers never see a failure.
        /// </summary>
        public void UpdateOrder(string sOrderId)
        {
            try
            {
                if (PRI_oNotify != null)
                {
                    PRI_oNotify.UpdateOrder(sOrderId, PRI_oTag);
                }
                else if (PRI_oPlaceOrder.IsHandleCreated && !PRI_oPlaceOrder.IsDisposed && !PRI_oPlaceOrder.Disposing)
                {
                    PRI_oPlaceOrder.SetOrderId(sOrderId);
                }
            }
            catch
            {
            }
        }
    }
}
