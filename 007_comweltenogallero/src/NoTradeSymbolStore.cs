namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No-trade symbols at FCM, IB or account level, keyed by level key plus symbol token. AppMain holds one store per level; the message code (NotifyMsg.NTS_FCM/IB/ACC) picks the main frame message that reaches it.
    /// </summary>
    [Serializable]
    public class NoTradeSymbolStore : CommonStore<string, NoTradeSymbolRecord>
    {
        /// <summary>
        /// Record position (NoTradeSymbolDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 54013 }, { 1, 54014 }, { 2, 10100 }, { 3, 10101 }, { 4, 40019 } };
        /// <summary>
        /// The status part of PUB_iFieldMapRR; the update sets the key fields itself.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 4, 40019 } };

        /// <summary>
        /// Stores the record and tells the listeners with message iType, through the main frame's
        /// thread when called off it.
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

                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            (iType == NotifyMsg.NTS_FCM ? 1060 : (iType == NotifyMsg.NTS_IB ? 1061 : 1062)),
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
