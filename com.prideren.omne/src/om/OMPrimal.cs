using System;
using System.Collections;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Base of the OMNE classes. Holds the process licence: a verse refuses to start until
    /// checkLicense has been granted by one of the licence servers named in the settings.
    /// </summary>
    public class OMPrimal
    {
        public const string OMENC_ENCYCLOPAEDIA = "encyclopaedia";
        public const string OMCLASS_OMNESTREAMENGINE = "OmneStreamEngine";

        public const string LIC_SRVR_NAME = "license_server";
        public const string LIC_RQ = "license_request";

        protected static bool PRO_bLicensed = false;
        protected static DateTime PRO_oExpDate = DateTime.MinValue;

        public OMPrimal()
        {
        }

        /// <summary>
        /// Asks each licence server ("host:port") in turn, for up to iCycles rounds with dCycDelay
        /// seconds between rounds, each read bounded by dReadTimeOut seconds (0 waits). The licence
        /// is granted only by a reply of code 0; its expiry fields give the expiration date. A
        /// refusal or no answer leaves the process unlicensed, and the verse then fails with 13.
        /// </summary>
        public static void checkLicense(IList oSrvrs, string sProxyAddr, int iCycles,
                                        double dCycDelay, double dReadTimeOut)
        {
            if (oSrvrs == null)
            {
                throw OMErrors.OMcreate(11, "OMPrimal", "checkLicense");
            }

            if (iCycles <= 0)
            {
                iCycles = 1;
            }

            for (int iCycle = 0; iCycle < iCycles; iCycle++)
            {
                if (iCycle > 0 && dCycDelay > 0)
                {
                    Thread.Sleep((int)(dCycDelay * 1000));
                }

                for (int i = 0; i < oSrvrs.Count; i++)
                {
                    try
                    {
                        if (askLicense((string)oSrvrs[i], sProxyAddr, dReadTimeOut))
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // an unreachable server: go on with the next one
                    }
                }
            }
        }

        protected static bool askLicense(string sSrvr, string sProxyAddr, double dReadTimeOut)
        {
            OMAddress oAddr = OMResolver.OMresolveAddrType(sSrvr);
            string sProxyHost = null;
            int iProxyPort = 0;

            if (sProxyAddr != null)
            {
                OMAddress oProxy = OMResolver.OMresolveAddrType(sProxyAddr);
                sProxyHost = oProxy.OMgetAddress() == null ? oProxy.OMgetHost() : oProxy.OMgetAddress();
                iProxyPort = oProxy.OMgetPort();
            }

            OMClientStream oStream = new OMClientStream(
                oAddr.OMgetAddress() == null ? oAddr.OMgetHost() : oAddr.OMgetAddress(),
                oAddr.OMgetPort(), sProxyHost, iProxyPort, LIC_SRVR_NAME, null, 9, 1);

            try
            {
                if (dReadTimeOut > 0)
                {
                    oStream.PRO_oSocket.ReceiveTimeout = (int)(dReadTimeOut * 1000);
                }

                OMNM oRqNm = new OMNM();
                oRqNm.OMaddData(0, LIC_RQ);
                oRqNm.OMaddData(OMFieldIds.MNM_APPLICATION_NAME, OMMisc.OMgetProcName());
                oRqNm.OMaddData(OMFieldIds.MNM_OS_HOST_NAME, OMMisc.OMgetHostName());
                oRqNm.OMaddData(OMFieldIds.MNM_PROCESS_ID, OMMisc.OMgetProcId());
                oStream.OMputMessage(oRqNm.OMwriteMsg());

                OMRequest oRq = new OMRequest(oRqNm, false, true, false, null);
                OMMessage oMsg;

                while (!oRq.OMisDone() && (oMsg = oStream.OMgetMessage()) != null)
                {
                    oRq.OMconsume(new OMNM(oMsg));
                }

                if (!oRq.OMisDone() || oRq.OMgetRp(0).OMgetRpCode() != 0)
                {
                    return false;
                }

                OMNM oRpNm = (OMNM)oRq.OMgetRp(0).OMgetRpMsgs()[0];
                DateTime oExpDate = DateTime.MaxValue;

                if (oRpNm.OMgetFieldCount(OMFieldIds.MNM_EXPIRY_YEAR) > 0)
                {
                    oExpDate = new DateTime(
                        Convert.ToInt32(oRpNm.OMgetDataString(OMFieldIds.MNM_EXPIRY_YEAR, 0)),
                        Convert.ToInt32(oRpNm.OMgetDataString(OMFieldIds.MNM_EXPIRY_MONTH, 0)),
                        Convert.ToInt32(oRpNm.OMgetDataString(OMFieldIds.MNM_EXPIRY_DATE, 0)));
                }

                PRO_oExpDate = oExpDate;
                PRO_bLicensed = true;
                return true;
            }
            finally
            {
                oStream.OMcloseStream();
            }
        }

        public static DateTime OMgetExpDate()
        {
            return PRO_oExpDate;
        }
    }
}
