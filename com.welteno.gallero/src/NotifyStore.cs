namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A store that tells its listeners of every record added with a message type, through the main
    /// frame's window message for that type when called off the main frame's thread (as IBStore does).
    /// </summary>
    [Serializable]
    public abstract class NotifyStore<V> : CommonStore<string, V> where V : BaseRecord
    {
        /// <summary>
        /// The main frame's window message that carries message iType to this store's NotifyAll.
        /// </summary>
        protected abstract int WindowMessage(int iType);

        /// <summary>
        /// Stores the record and tells the listeners with message iType, through the main frame's
        /// thread when called off it.
        /// </summary>
        public void Add(string sKey, V oValue, int iType)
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
                            WindowMessage(iType),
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
