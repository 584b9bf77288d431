/*
 * Relays watch notifications to a parent window as message 1046, passing a GCHandle to an OMNM in
 * lParam. Type 1 forwards the first message of the watch's first response, and type 2 forwards the
 * main object. For non-polled watches, type 2 is skipped when the broadcast stream sequence number
 * equals the last one forwarded. Other types do nothing, and any exception is logged rather than
 * rethrown.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class SubWatcher : WatchCb
    {
        private Form PRI_oParent;
        /// <summary>
        /// Starts at -1, so the first non-polled type-2 notification is sent unless the stream
        /// reports -1.
        /// </summary>
        private long PRI_iSeqNo = -1;

        public SubWatcher(Form oParent)
        {
            PRI_oParent = oParent;
        }

        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                switch (iType)
                {
                    case 1:
                        {
                            OMNM oMnm;
                            OMResponse oRpObj = oWatch.getRqObj().OMgetRp(0);
                            System.Collections.IList oMsgs = oRpObj.OMgetRpMsgs();
                            // An empty message list sends nothing.
                            if (oMsgs.Count > 0)
                            {
                                oMnm = (OMNM)oMsgs[0];
                                oRpObj = null;
                                oMsgs = null;
                                // This method never frees the handle; the window handling 1046
                                // receives it.
                                User32Local.SendMessage(PRI_oParent.Handle, 1046, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));
                            }
                            break;
                        }

                    case 2:
                        {
                            if (!oWatch.isPolled())
                            {
                                long iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                                if (PRI_iSeqNo == iSeqNo)
                                {
                                    return;
                                }
                                PRI_iSeqNo = iSeqNo;
                            }
                            User32Local.SendMessage(PRI_oParent.Handle, 1046, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnmMain));
                            break;
                        }
                }

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
