using System;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Measures the round trip of a probe on the Order, RMS or Price connection (sent by
    /// OmneConnDetails.Ping) and reports it in microseconds to OnPing.
    /// </summary>
    public class Pinger : RqCb
    {
        public delegate void PingHandler(string sResult);

        public static event PingHandler OnPing;

        private static readonly Pinger PRI_oInstance = new Pinger();

        private Pinger()
        {
        }

        public static void Ping(ConnectionType oConnection)
        {
            OmneConnDetails.Ping(PRI_oInstance, oConnection);
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sResult = ((long)(StopWatch.MarkIntervalInSecondsInDouble(OmneConnDetails.PUB_iMark) * 1000000)).ToString();
                PingHandler oHandler = OnPing;
                if (oHandler != null)
                    oHandler(sResult);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
