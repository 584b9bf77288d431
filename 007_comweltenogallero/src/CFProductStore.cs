namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Per-product risk limits of the clearing firms, keyed by the token of clearing firm id, exchange and product.
    /// </summary>
    [Serializable]
    public class CFProductStore : CommonStore<string, CFProductRecord>
    {
        /// <summary>
        /// Record position (CFProductDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 53184 }, { 1, 28562 }, { 2, 54009 }, { 3, 54035 }, { 4, 53185 }, { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 }, { 11, 10105 } };
        /// <summary>
        /// The exposure part of PUB_iFieldMapRR, which the risk updates carry.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 } };

        public override void Add(string sKey, CFProductRecord oValue)
        {
            Add(sKey, oValue, 120);
        }

        /// <summary>
        /// Stores the record and tells the listeners with message iType, through the main frame's
        /// thread when called off it.
        /// </summary>
        public void Add(string sKey, CFProductRecord oValue, int iType)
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
                            1040,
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
