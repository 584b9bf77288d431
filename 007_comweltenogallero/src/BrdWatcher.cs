namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Order book market data watcher: passes each broadcast update for the book's symbol to the book's switch window (message 1026).
    /// </summary>
    public class BrdWatcher : WatchCb
    {
        private Form PRI_oParent;
        private long PRI_iSeqNo = -1;

        public BrdWatcher(Form oParent)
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
                    long iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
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
                    User32Local.SendMessage(PRI_oParent.Handle, 1026, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
