namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Passes each update or image of its watches to a window (a book's or chart's switch) as
    /// window message iMessage; AggWatcher, BrdWatcher, BrHandler and CurrWatcher are its kinds.
    /// bIntStream: the updates come on the internal stream rather than the broadcast stream.
    /// </summary>
    public class SwitchWatcher : WatchCb
    {
        private Form PRI_oParent;
        private int PRI_iMessage;
        private bool PRI_bIntStream;
        private long PRI_iSeqNo = -1;

        public SwitchWatcher(Form oParent, int iMessage, bool bIntStream)
        {
            PRI_oParent = oParent;
            PRI_iMessage = iMessage;
            PRI_bIntStream = bIntStream;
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
                    long iSeqNo = PRI_bIntStream ? AppMain.PUB_oOmneConn.GetIntStreamSequenceNo() : AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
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
                    User32Local.SendMessage(PRI_oParent.Handle, PRI_iMessage, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
