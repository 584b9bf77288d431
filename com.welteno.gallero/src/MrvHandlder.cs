/*
 * Forwards watch notifications to a parent form's window. Type 1 takes the first reply message
 * from the watched request's response, then continues as type 2. Type 2 skips unchanged broadcast
 * sequence numbers on non-polled watches and sends the message to the form. Errors are logged.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    public class MrvHandlder : WatchCb
    {
        /// <summary>
        /// Static, so shared by all instances.
        /// </summary>
        private static OMResponse oNmRsp;
        private static IList oRpList;
        private Form PRI_oParent;
        /// <summary>
        /// Last sequence number this instance forwarded; -1 lets the first notification through.
        /// </summary>
        public long PRI_iSeqNo = -1L;
        private static long iSeqNo;

        public MrvHandlder(Form oParent)
        {
            this.PRI_oParent = oParent;
        }

        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, object oContext)
        {
            IntPtr handle;
            try
            {
                switch (iType)
                {
                    case 1:
                        oNmRsp = oWatch.getRqObj().OMgetRp(0);
                        oRpList = oNmRsp.OMgetRpMsgs();
                        if (oRpList.Count > 0)
                        {
                            oMnmMain = (OMNM) oRpList[0];
                            oNmRsp = null;
                            oRpList = null;
                            goto case 2;
                        }
                        // With no reply messages, nothing is sent.
                        break;

                    case 2:
                        // With no window handle yet, the notification is dropped.
                        if (!this.PRI_oParent.IsHandleCreated)
                        {
                            return;
                        }
                        if (!oWatch.isPolled())
                        {
                            iSeqNo = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
                            if (this.PRI_iSeqNo == iSeqNo)
                            {
                                return;
                            }
                            this.PRI_iSeqNo = iSeqNo;
                        }
                        handle = this.PRI_oParent.Handle;
                        // SendMessage blocks until the form's window procedure handles message
                        // 0x402, which receives the object through a GCHandle in lParam.
                        User32Local.SendMessage(handle, 0x402, IntPtr.Zero, (IntPtr) GCHandle.Alloc(oMnmMain));
                        break;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }
    }
}
