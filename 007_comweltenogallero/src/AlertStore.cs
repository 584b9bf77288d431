namespace com.welteno.gallero
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Order alerts in the order they arrived; the alert history shows them by index. OnItemAdded
    /// is raised on the main window's thread with the new alert's index.
    /// </summary>
    public class AlertStore
    {
        /// <summary>
        /// Each row pairs an AlertRecord position with a feed field id: order number, user,
        /// account, status text and alert text. Position 0 holds the time, set by the caller.
        /// </summary>
        public static readonly int[,] PUB_iFieldMap = new int[,] {
            {2, 10300},
            {3, 31003},
            {4, 54008},
            {5, 10303},
            {6, 20008}
        };

        public event Action<int> OnItemAdded;

        private List<AlertRecord> PRI_oAlerts = new List<AlertRecord>();

        public int Count
        {
            get
            {
                lock (PRI_oAlerts)
                {
                    return PRI_oAlerts.Count;
                }
            }
        }

        public void Add(AlertRecord oAlert)
        {
            try
            {
                int iIndex;
                lock (PRI_oAlerts)
                {
                    PRI_oAlerts.Add(oAlert);
                    iIndex = PRI_oAlerts.Count - 1;
                }
                RaiseItemAdded(iIndex);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Null for an index not in the store.
        /// </summary>
        public AlertRecord Get(int iIndex)
        {
            lock (PRI_oAlerts)
            {
                if (iIndex < 0 || iIndex >= PRI_oAlerts.Count)
                {
                    return null;
                }
                return PRI_oAlerts[iIndex];
            }
        }

        public void Clear()
        {
            lock (PRI_oAlerts)
            {
                PRI_oAlerts.Clear();
            }
        }

        private void RaiseItemAdded(int iIndex)
        {
            try
            {
                if (OnItemAdded == null)
                {
                    return;
                }
                if (AppMain.PUB_oMainFrame != null && AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<int>(RaiseItemAdded), iIndex);
                    return;
                }
                Action<int> oHandler = OnItemAdded;
                if (oHandler != null)
                {
                    oHandler(iIndex);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
