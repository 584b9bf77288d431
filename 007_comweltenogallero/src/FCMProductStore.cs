namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Per-product FCM limits keyed by FCM id, exchange and product, laid out like the IB product limits.
    /// </summary>
    [Serializable]
    public class FCMProductStore : CommonStore<string, FCMProductRecord>
    {
        #region Public static
        public static readonly int[,] PUB_iFieldMapRR;
        public static readonly int[,] PUB_iFieldMapBRD;
        static FCMProductStore()
        {
            // Each row pairs a record position with a feed field id; the broadcast map is the subset updates carry.
            PUB_iFieldMapRR = new int[11, 2] { { 0, 54013 }, { 2, 54009 }, { 3, 54035 }, { 12, 10105 }, { 4, 57006 }, { 5, 57007 }, { 6, 57008 }, { 8, 749 }, { 9, 10101 }, { 10, 54037 }, { 11, 54038 } };
            PUB_iFieldMapBRD = new int[6, 2] { { 5, 57007 }, { 6, 57008 }, { 8, 749 }, { 9, 10101 }, { 10, 54037 }, { 11, 54038 } };
        }
        #endregion

        /// <summary>
        /// Adds the entry and tells subscribers with message 119.
        /// </summary>
        public override void Add(string sKey, FCMProductRecord oValue)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = 119;

                    // Off the main window's thread the message goes through window message 1041,
                    // whose handler calls NotifyAll; the call blocks until it is handled.
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1041,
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
        /// Same as Add, but the caller chooses the message id subscribers receive.
        /// </summary>
        public void Add(string sKey, FCMProductRecord oValue, int iType)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = iType;

                    // Off the main window's thread the message goes through window message 1041,
                    // whose handler calls NotifyAll; the call blocks until it is handled.
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1041,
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
