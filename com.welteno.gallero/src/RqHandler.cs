namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Order book request watcher: when a subscribed request (image, order book, tick table,
    /// volume at price) has its reply, the watch goes to the switch window (message 1028), which
    /// reads the reply from it.
    /// </summary>
    public class RqHandler : WatchCb
    {
        private Form PRI_oParent;

        public RqHandler(Form oParent)
        {
            PRI_oParent = oParent;
        }

        public void notify(OMNM oMnm, int iType, WatchInfo oWatch, Object oContext)
        {
            try
            {
                if (iType != OMConstants.OM_NOTIFY_IMAGE || oWatch == null)
                {
                    return;
                }
                if (PRI_oParent.IsHandleCreated)
                {
                    User32Local.SendMessage(PRI_oParent.Handle, 1028, IntPtr.Zero, (IntPtr)GCHandle.Alloc(oWatch));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
