using System;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// The login windows of the indicator sources, one per source.
    /// </summary>
    public static class LoginInd
    {
        private static readonly Dictionary<string, Login> PRI_oWindows = new Dictionary<string, Login>();

        /// <summary>
        /// Shows the login window of sSource with sMessage (e.g. why the last login failed).
        /// </summary>
        public static Login ShowLoginSource(string sSource, string sMessage)
        {
            try
            {
                Login oLogin;
                if (!PRI_oWindows.TryGetValue(sSource, out oLogin) || oLogin.IsDisposed || oLogin.Disposing)
                {
                    oLogin = new Login(sSource);
                    PRI_oWindows[sSource] = oLogin;
                }
                oLogin.Show();
                oLogin.Opacity = 1;
                oLogin.EnableControls();
                oLogin.SetMessage("Login_Indicator", sMessage);
                oLogin.BringToFront();
                return oLogin;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        public static void CloseLoginSource(string sSource)
        {
            try
            {
                Login oLogin;
                if (sSource == null || !PRI_oWindows.TryGetValue(sSource, out oLogin))
                    return;
                PRI_oWindows.Remove(sSource);
                if (!oLogin.IsDisposed)
                    oLogin.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
