namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Clearing firm limits keyed by clearing firm id (field 53184), laid out like the FCM limits.
    /// </summary>
    [Serializable]
    public class CFStore : CommonStore<string, CFRecord>
    {
        #region Public static
        public static readonly int[,] PUB_iFieldMapRR;
        static CFStore()
        {
            // Each row pairs a CFRecord position with a feed field id.
            PUB_iFieldMapRR = new int[17, 2] { { 0, 53184 }, { 2, 54009 }, { 3, 54035 }, { 17, 10105 }, { 4, 57006 }, { 5, 57007 }, { 6, 57008 }, { 7, 54037 }, { 8, 54038 }, { 9, 56971 }, { 10, 57016 }, { 11, 57017 }, { 12, 57018 }, { 13, 57019 }, { 14, 57013 }, { 15, 57014 }, { 16, 57015 } };
        }
        #endregion

        /// <summary>
        /// False once the server has answered that it does not support these limits.
        /// </summary>
        public bool PUB_bSupported = true;

        /// <summary>
        /// Adds the entry and tells subscribers with message 118.
        /// </summary>
        public override void Add(string sKey, CFRecord oValue)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = 118;

                    // Off the main window's thread the message goes through window message 1039,
                    // whose handler calls NotifyAll; the call blocks until it is handled.
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1039,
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
        public void Add(string sKey, CFRecord oValue, int iType)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = iType;

                    // Off the main window's thread the message goes through window message 1039,
                    // whose handler calls NotifyAll; the call blocks until it is handled.
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1039,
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
