using System;
using System.Threading;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The messages AppMain.pMessage shows: IsAlive while one is open. An exit asked with
    /// MainFrame.ApplicationExitNoOSE(true) meanwhile waits until the last one is closed.
    /// </summary>
    public static class ErrorMessage
    {
        private static int PRI_iOpen;

        public static bool IsAlive
        {
            get { return PRI_iOpen > 0; }
        }

        public static DialogResult Show(Func<DialogResult> oShow)
        {
            Interlocked.Increment(ref PRI_iOpen);
            try
            {
                return oShow();
            }
            finally
            {
                if (Interlocked.Decrement(ref PRI_iOpen) == 0 && AppMain.PUB_bExitAppNoLoop)
                    MainFrame.ApplicationExitNoOSE(false);
            }
        }
    }
}
