namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Bracket order watcher of the order book and chart: passes each bracket target or stop update to the window's switch (message 1051), which tells them apart by field 54466.
    /// </summary>
    public class BrHandler : WatchCb
    {
        private Form PRI_oParent;
        private long PRI_iSeqNo = -1;

        public BrHandler(Form oParent)
        {
            PRI_oParent = oParent;
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                if (oMnm == null || (iType != OMConstants.OM_NOTIFY_UPDATE && iType != OMConstants.OM_NOTIFY_IMAGE))
                {
                    return;
                }
                // One stream message can match several of this watcher's watches; it is passed
                // on once.
                if (iType == OMConstants.OM_NOTIFY_UPDATE)
                {
                    long iSeqNo = AppMain.PUB_oOmneConn.GetIntStreamSequenceNo();
                    if (PRI_iSeqNo == iSeqNo)
                    {
                        return;
                    }
                    PRI_iSeqNo = iSeqNo;
                }
                if (PRI_oParent.IsHandleCreated)
                {
                    // SendMessage blocks until the window has handled the message; its handler
                    // frees the handle.
                    User32Local.SendMessage(PRI_oParent.Handle, 1051, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
