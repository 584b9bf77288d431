/*
 * Stores IBProductRecord values by string key and tells registered listeners about each key added.
 * Each Add stores through the base store first. Then, only if a listener is registered, it wraps
 * the key and a message code in a NotifyMsg. Off the main frame's UI thread that message is sent
 * to the main frame's window as message 1043; on the UI thread NotifyAll delivers it directly.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable]
    public class IBProductStore : CommonStore<string, IBProductRecord>
    {
        #region Public static
        /// <summary>
        /// Rows are pairs [n,0] and [n,1], not sorted by the first value (row 4 holds 12), so
        /// lookups must scan the rows. Leading zeros as in 054275 are plain decimal in C#, so
        /// 054275 equals 54275.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR;
        /// <summary>
        /// Each of its six rows also appears in PUB_iFieldMapRR.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD;
        static IBProductStore()
        {
            PUB_iFieldMapRR = new int[12, 2] { { 0, 54014 }, { 1, 054275 }, { 2, 054009 }, { 3, 054035 }, { 12, 10105 }
                                                 , { 4, 057006 }, { 5, 57007 }, { 6, 57008 }
                                                 , { 8, 749 }, { 9, 10101 }
                                                 , { 10, 54037 }, { 11, 54038 }
                                             };
            PUB_iFieldMapBRD = new int[6, 2] { { 5, 57007 }, { 6, 57008 }
                                                , { 8, 749 }, { 9, 10101 }
                                                , { 10, 54037 }, { 11, 54038 }
                                            };
        }
        #endregion


        /// <summary>
        /// Uses message code 121. Any exception from storing or notifying is logged and not passed
        /// on to the caller; if base.Add throws, no notification is sent.
        /// </summary>
        public override void Add(string sKey, IBProductRecord oValue)
        {
            try
            {
                base.Add(sKey, oValue);

                // With no listeners, the record is stored but no message or handle is created.
                if (PRO_oGenNotList.Count > 0)
                {
                    // 1. Create our message structure.
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = 121;

                    // 2. Post the message to the main frame when called off the UI thread
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        // The GCHandle keeps oMsg from being collected while it travels as an
                        // IntPtr, so the window side can turn it back into the NotifyMsg.
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1043,
                            IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
                    }
                    else
                    {
                        // Direct invocation required because processing may be faster
                        // than the overhead of a windows message!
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
        /// Same steps as the two-argument Add, but the caller picks the message code; the window
        /// message stays 1043.
        /// </summary>
        public void Add(string sKey, IBProductRecord oValue, int iType)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    // 1. Create our message structure.
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = iType;

                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1043,
                            IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMsg));
                    }
                    else
                    {
                        // Direct invocation required because processing may be faster
                        // than the overhead of a windows message!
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
        /// An exception from one listener ends the loop, so later listeners miss this message; the
        /// exception is logged.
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
