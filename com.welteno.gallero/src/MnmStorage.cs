using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// Receives the order message placeOrder builds instead of sending it, so that two orders can
    /// be sent together in one buffer.
    /// </summary>
    public class MnmStorage
    {
        public OMNM oMnm;
    }
}
