/*
 * Stores IBRecord values by string key and tells registered listeners about each key added. Each
 * Add stores through the base store first. Only when a listener is registered does it send a
 * NotifyMsg with the key and a message code. Calls from other threads reach the main frame's
 * window as message 1042, unlike the 1043 of IBProductStore; UI-thread calls go straight to
 * NotifyAll.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable]
    public class IBStore : CommonStore<string, IBRecord>
    {
        #region Public static
        /// <summary>
        /// Eighteen rows of pairs. The first value of row 4 is 18, so rows are not ordered by that
        /// value and the map must be scanned. Values such as 056971 are decimal in C#, equal to
        /// 56971.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR;
        /// <summary>
        /// Its seven rows are a subset of PUB_iFieldMapRR.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD;
        /// <summary>
        /// Runs once before the type is first used, so both maps are filled before any read.
        /// </summary>
        static IBStore()
        {
            PUB_iFieldMapRR = new int[18, 2] { { 0, 54014 }, { 1, 054275 }, { 2, 054009 }, { 3, 054035 }, { 18, 10105 }
                                                 , { 4, 057006 }, { 5, 57007 }, { 6, 57008 }
                                                 , { 8, 054037 }, { 9, 54038 }
                                                 , { 10, 056971 }, { 11, 57016 }, { 12, 57017 }, { 13, 57018 }
                                                 , { 14, 57019 }, { 15, 57013 }, { 16, 57014 }, { 17, 57015 }
                                             };
            PUB_iFieldMapBRD = new int[7, 2] { { 5, 57007 }, { 6, 57008 }
                                                , { 8, 054037 }, { 9, 54038 }
                                                , { 15, 57013 }, { 16, 57014 }, { 17, 57015 }
                                            };
        }
        #endregion

        /// <summary>
        /// Fixed message code 115 here. A failing base.Add skips notification, because the
        /// exception goes straight to the log.
        /// </summary>
        public override void Add(string sKey, IBRecord oValue)
        {
            try
            {
                base.Add(sKey, oValue);

                if (PRO_oGenNotList.Count > 0)
                {
                    // 1. Create our message structure.
                    NotifyMsg oMsg = new NotifyMsg();
                    oMsg.sKey = sKey;
                    oMsg.iMessage = 115;

                    // 2. Post the message to the main frame when called off the UI thread
                    if (AppMain.PUB_oMainFrame.InvokeRequired)
                    {
                        // oMsg crosses to the UI thread as a GCHandle cast to IntPtr, which keeps
                        // the object from being collected until the handle is freed.
                        User32Local.SendMessage(
                            AppMain.PUB_oMainFrame.Handle,
                            1042,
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
        /// The caller chooses the message code while the window message stays 1042, so listeners
        /// can tell kinds of insertion apart by iMessage.
        /// </summary>
        public void Add(string sKey, IBRecord oValue, int iType)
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
                            1042,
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

        public void NotifyAll(NotifyMsg oMsg)
        {
            try
            {
                // Count is read on each pass, so the loop follows the list's current size. An
                // exception from any listener stops delivery to the rest.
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
