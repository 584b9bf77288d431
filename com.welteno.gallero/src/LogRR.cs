using System;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// The request/reply log: requests and replies are written to the Log window while it is
    /// open (PUB_bIsOn).
    /// </summary>
    public static class LogRR
    {
        public static bool PUB_bIsOn
        {
            get { return Log.PUB_bIsOn; }
        }

        public static void ShowLog()
        {
            try
            {
                Log oLog = Log.Instance();
                if (oLog == null)
                    return;
                oLog.Show();
                oLog.BringToFront();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static void UpdateLog(OMNM oMnm, bool bRequest)
        {
            Log.UpdateLog(oMnm, bRequest);
        }

        public static void CloseForm()
        {
            Log.CloseForm();
        }
    }
}
