using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Builds a verse from settings made beforehand. Settings not made come from the environment
    /// at create time, as for OMNEVerse(sAdminName). Every setter changes shared static state; a
    /// verse already created keeps the settings it was built with.
    /// </summary>
    public class OMNEVerseGenerator
    {
        internal static string _sAdminClnt = null;
        internal static string _sAdminCertName = null;
        internal static string _sDmnSrvrAddr = null;
        internal static string _sLocBrokAddr = null;
        internal static string _sLogType = null;
        internal static string _sLoggerAddr = null;
        internal static bool _bOpenAdminClnt = false;
        internal static bool _bEncryptAdminClnt = false;
        internal static bool _bOpenConnectors = true;
        internal static bool _bDelayEnablingAdminCnnctr = false;

        public static void setAdminClnt(string sAdminClnt)
        {
            _sAdminClnt = sAdminClnt;
        }

        public static void setAdminCertName(string sAdminCertName)
        {
            _sAdminCertName = sAdminCertName;
        }

        public static void openAdminClnt(bool bOpen)
        {
            _bOpenAdminClnt = bOpen;
        }

        public static void encryptAdminClnt(bool bEncrypt)
        {
            _bEncryptAdminClnt = bEncrypt;
        }

        public static void openConnectors(bool bOpen)
        {
            _bOpenConnectors = bOpen;
        }

        public static void delayEnablingAdmninCnnctr(bool bDelay)
        {
            _bDelayEnablingAdminCnnctr = bDelay;
        }

        public static void setDmnSrvrAddr(string sDmnSrvrAddr)
        {
            _sDmnSrvrAddr = sDmnSrvrAddr;
        }

        public static void setLocBrokAddr(string sLocBrokAddr)
        {
            _sLocBrokAddr = sLocBrokAddr;
        }

        public static void setLogType(string sLogType)
        {
            _sLogType = sLogType;
        }

        public static void setLoggerAddr(string sLoggerAddr)
        {
            _sLoggerAddr = sLoggerAddr;
        }

        public static OMNEVerse create(string sAdminName)
        {
            return new OMNEVerse(sAdminName,
                                 orEnv(_sDmnSrvrAddr, "MML_DMN_SRVR_ADDR"),
                                 orEnv(_sLocBrokAddr, "MML_LOC_BROK_ADDR"),
                                 orEnv(_sLoggerAddr, "MML_LOGGER_ADDR"),
                                 OMMisc.OMgetEnv("MML_DOMAIN_NAME"),
                                 orEnv(_sLogType, "MML_LOG_TYPE"),
                                 OMMisc.OMgetEnv("MML_LOG_FILE"),
                                 OMMisc.OMgetEnv("MML_LOG_FILE_DIR"),
                                 _sAdminClnt,
                                 OMMisc.OMgetEnv("MML_SSL_CERT_FILE"),
                                 _sAdminCertName,
                                 null,
                                 true,
                                 _bOpenConnectors,
                                 _bOpenAdminClnt,
                                 _bEncryptAdminClnt,
                                 false,
                                 false,
                                 _bDelayEnablingAdminCnnctr);
        }

        private static string orEnv(string sValue, string sEnvName)
        {
            return sValue != null ? sValue : OMMisc.OMgetEnv(sEnvName);
        }
    }
}
