namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Product settings (SMAC) at FCM, IB or account level, keyed by level key plus product token. AppMain holds one store per level; the message code (NotifyMsg.SMAC_FCM/IB/ACC) picks the main frame message that reaches it.
    /// </summary>
    [Serializable]
    public class SMACProductStore : CommonStore<string, SMACProductRecord>
    {
        /// <summary>
        /// Record position (SMACProductDataPos), message field; positions 0-3 and 5 are set from the key.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 4, 53389 }, { 6, 40026 }, { 7, 40020 }, { 8, 40022 }, { 9, 40021 }, { 10, 40023 }, { 11, 40025 }, { 12, 40024 }, { 13, 57460 }, { 14, 57461 }, { 15, 57462 } };

        /// <summary>
        /// Stores the record and tells the listeners with message iType, through the main frame's
        /// thread when called off it.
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

                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            (iType == NotifyMsg.SMAC_FCM ? 1054 : (iType == NotifyMsg.SMAC_IB ? 1055 : 1056)),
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
