namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No-trade symbol settings at FCM, IB or account level, keyed by level key and symbol token.
    /// </summary>
    [Serializable]
    public class NoTradeSymbolStore : CommonStore<string, NoTradeSymbolRecord>
    {
        #region Public static
        public static readonly int[,] PUB_iFieldMapRR;
        public static readonly int[,] PUB_iFieldMapBRD;
        static NoTradeSymbolStore()
        {
            // Each row pairs a record position with a feed field id: FCM, IB, symbol, exchange and the status ("enabled"/"disabled"). Broadcasts carry the status; the caller sets the rest.
            PUB_iFieldMapRR = new int[5, 2] { { 0, 54013 }, { 1, 54014 }, { 2, 10100 }, { 3, 10101 }, { 4, 40019 } };
            PUB_iFieldMapBRD = new int[1, 2] { { 4, 40019 } };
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
                if (this == AppMain.PUB_oNTSStoreFCM) return 1060;
                if (this == AppMain.PUB_oNTSStoreIB) return 1061;
                return 1062;
            }
        }

        /// <summary>
        /// Same as Add, but the caller chooses the message id subscribers receive.
        /// </summary>
        public void Add(string sKey, NoTradeSymbolRecord oValue, int iType)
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
