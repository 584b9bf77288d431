namespace com.welteno.gallero
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using com.prideren.omne.ose;

    /// <summary>
    /// Market profile history request handler of the order book: each reply message goes with its
    /// request to the switch window (message 1033).
    /// </summary>
    public class MPHandler : RqCb
    {
        private Form PRI_oParent;

        public MPHandler(Form oParent)
        {
            PRI_oParent = oParent;
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                if (PRI_oParent.IsHandleCreated)
                {
                    User32Local.SendMessage(PRI_oParent.Handle, 1033, IntPtr.Zero, (IntPtr)GCHandle.Alloc(new object[] { oOMReq, oMnm }));
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
    }
}
