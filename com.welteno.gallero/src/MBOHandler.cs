namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Market-by-order watcher of the order book. A price level's snapshot reply goes to the
    /// switch window as its watch (message 1029); later order updates go as messages (1032),
    /// each stream message once although two watches per price can match it.
    /// </summary>
    public class MBOHandler : WatchCb
    {
        private Form PRI_oParent;
        private long PRI_iSeqNo = -1;

        public MBOHandler(Form oParent)
        {
            PRI_oParent = oParent;
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                if (!PRI_oParent.IsHandleCreated)
                {
                    return;
                }
                if (iType == OMConstants.OM_NOTIFY_IMAGE)
                {
                    // Only the watch made with the queue-position request carries a reply.
                    if (oWatch != null && oWatch.getRqObj() != null)
                    {
                        User32Local.SendMessage(PRI_oParent.Handle, 1029, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oWatch));
                    }
                    return;
                }
                if (iType != OMConstants.OM_NOTIFY_UPDATE || oMnm == null)
                {
                    return;
                }
                long iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                if (PRI_iSeqNo == iSeqNo)
                {
                    return;
                }
                PRI_iSeqNo = iSeqNo;
                User32Local.SendMessage(PRI_oParent.Handle, 1032, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
