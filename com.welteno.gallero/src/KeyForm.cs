using System;
using System.Text;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base of the application's forms: handles the application-wide hot keys (centre the last
    /// traded price in the order books) before the form's own keys, and keeps the window
    /// placement log written while windows reopen.
    /// </summary>
    public class KeyForm : com.welteno.Phoenix
    {
        /// <summary>
        /// Window placements noted while the login screen is up or windows reopen
        /// (PUB_bUseLogOut); the main frame writes them to the log once it can, and clears it.
        /// </summary>
        public static StringBuilder PUB_oLogOut;
        public static bool PUB_bUseLogOut;

        /// <summary>
        /// Raised by TryCenterLTP; the order books centre their price ladder on it.
        /// </summary>
        public static event Action OnCenterLTP;

        /// <summary>
        /// True when an order book took the request.
        /// </summary>
        public static bool TryCenterLTP()
        {
            try
            {
                Action oHandler = OnCenterLTP;
                if (oHandler == null)
                    return false;
                oHandler();
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (AppMain.PUB_oGlobalOptions != null && AppMain.PUB_oGlobalOptions.HotCenterLTPEnabled &&
                    oKeyData == AppMain.PUB_oGlobalOptions.HotCenterLTPKey && TryCenterLTP())
                    return true;
                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return true;
            }
        }
    }
}
