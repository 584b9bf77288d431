namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Per-product risk limits of the FCMs, keyed by the token of FCM id, exchange and product.
    /// </summary>
    [Serializable]
    public class FCMProductStore : CommonStore<string, FCMProductRecord>
    {
        /// <summary>
        /// Record position (FCMProductDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 54013 }, { 1, 28562 }, { 2, 54009 }, { 3, 54035 }, { 4, 53185 }, { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 }, { 11, 10105 } };
        /// <summary>
        /// The exposure part of PUB_iFieldMapRR, which the risk updates carry.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 } };

        public override void Add(string sKey, FCMProductRecord oValue)
        {
            Add(sKey, oValue, 119);
        }

        /// <summary>
        /// Stores the record and tells the listeners with message iType, through the main frame's
        /// thread when called off it.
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
