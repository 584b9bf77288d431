namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// SMAC product settings at FCM, IB or account level, keyed by level key and product token. Positions 0-3 and 5 (FCM, IB, product, exchange, account) are set by the caller.
    /// </summary>
    [Serializable]
    public class SMACProductStore : CommonStore<string, SMACProductRecord>
    {
        #region Public static
        public static readonly int[,] PUB_iFieldMapBRD;
        static SMACProductStore()
        {
            // Each row pairs a record position with a feed field id, in the order set requests send them.
            PUB_iFieldMapBRD = new int[11, 2] { { 4, 53389 }, { 6, 40026 }, { 7, 40020 }, { 8, 40022 }, { 9, 40021 }, { 10, 40023 }, { 11, 40025 }, { 12, 40024 }, { 13, 57460 }, { 14, 57461 }, { 15, 57462 } };
        }
        #endregion

        /// <summary>
        /// The FCM, IB and account stores are instances of this one class; the main window
        /// tells them apart by the window message.
        /// </summary>
        private int WindowMessage
        {
            get
            {
                if (this == AppMain.PUB_oSMACProductStoreFCM) return 1054;
                if (this == AppMain.PUB_oSMACProductStoreIB) return 1055;
                return 1056;
            }
        }

        /// <summary>
        /// Same as Add, but the caller chooses the message id subscribers receive.
        /// </summary>
        public void Add(string sKey, SMACProductRecord oValue, int iType)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = iType;

                    // Off the main window's thread the message goes through the store's window message,
                    // whose handler calls NotifyAll; the call blocks until it is handled.
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            WindowMessage,
                            IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
                    }
                    else
                    {
                        NotifyAll(oMsg);
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Calls every subscriber in list order; an exception is logged and ends the loop.
        /// </summary>
        public void NotifyAll(NotifyMsg oMsg)
        {
            try
            {
                for (int iIdx = 0; iIdx < PRO_oGenNotList.Count; iIdx++)
                {
                    PRO_oGenNotList[iIdx].OnGenNotify(oMsg);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
