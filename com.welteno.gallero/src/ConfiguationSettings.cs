/*
 * Keeps process-wide settings in static fields, and two shared connection setups, MKT and ORD, as
 * instances of the same class. The constructor is private, so only this class creates instances,
 * and the shown code creates just these two. Clean() clears most statics and then resets both
 * instances through Clean(oCfg), and CopyTo copies one setup onto another field by field.
 * Clean(oCfg) and CopyTo each touch all 22 instance fields, so a new field must be added to both
 * or it is skipped on reset and on copy.
 */
namespace com.welteno.gallero
{
    public class ConfiguationSettings
    {
        /// <summary>
        /// Both instances are created at type initialization with every field at its language
        /// default, so IS_SSL is false until Clean runs.
        /// </summary>
        public static ConfiguationSettings MKT = new ConfiguationSettings();
        public static ConfiguationSettings ORD = new ConfiguationSettings();

        public static string PROC_ID;
        public static string AUTO_LOG_FILE;
        public static string ADMIN_SOCKET;
        public static string USER_MSG;
        public static string HOST_NAME;
        public static bool IS_AGGREGATED_RR;
        public static bool IS_AGGREGATED;
        public static bool IS_RMS_SHARED;
        public static string RMS_FREQUENCY;
        public static string USER;
        public static bool IS_AUTO_LOG_SET;
        public static string LOG_EXCEPTION;

        private ConfiguationSettings()
        {
        }

        /// <summary>
        /// PROC_ID and IS_AUTO_LOG_SET are not reset here, so they keep their values across a
        /// Clean.
        /// </summary>
        public static void Clean()
        {
            AUTO_LOG_FILE = null;
            ADMIN_SOCKET = null;
            USER_MSG = null;
            HOST_NAME = null;
            IS_AGGREGATED = false;
            IS_AGGREGATED_RR = false;
            IS_RMS_SHARED = false;
            RMS_FREQUENCY = null;
            USER = null;
            LOG_EXCEPTION = null;
            Clean(MKT);
            Clean(ORD);
        }

        public static void Clean(ConfiguationSettings oCfg)
        {
            oCfg.SYSTEM_INDEX = 0;
            oCfg.SYSTEM = null;
            oCfg.GATEWAY = null;
            // A reset sets IS_SSL to true rather than to the bool default, so a cleaned setup
            // differs from a freshly constructed one.
            oCfg.IS_SSL = true;
            oCfg.MML_DOMAIN_NAME = null;
            oCfg.MML_LIC_SRVR_ADDR = null;
            oCfg.MML_LOC_BROK_ADDR = null;
            oCfg.MML_DMN_SRVR_ADDR = null;
            oCfg.MML_LOGGER_ADDR = null;
            oCfg.MML_LOG_TYPE = null;
            oCfg.ADMIN_CLIENT = null;
            oCfg.CONNECTPOINTORDERS = null;
            oCfg.CONNECTPOINTHISTORY = null;
            oCfg.CONNECTPOINTMARKETDATA = null;
            oCfg.CONNECTPOINTMARKETDATA_ALT = null;
            oCfg.CONNECTPOINTINDICATOR = null;
            oCfg.CONNECTPOINTRMS = null;
            oCfg.CONNECTPOINTEVT = null;
            oCfg.CONNECTPOINTREP = null;
            oCfg.MML_DV_OPEN_TIMEOUT = null;
            oCfg.MML_LBI_TIMEOUT = null;
            oCfg.CERT_NAME = null;
        }

        /// <summary>
        /// Overwrites every instance field of oCfg with this instance's value; for example,
        /// MKT.CopyTo(ORD) makes ORD match MKT. Each assignment replaces a reference, so later
        /// changes to one instance do not show in the other.
        /// </summary>
        public void CopyTo(ConfiguationSettings oCfg)
        {
            oCfg.SYSTEM_INDEX = this.SYSTEM_INDEX;
            oCfg.SYSTEM = this.SYSTEM;
            oCfg.GATEWAY = this.GATEWAY;
            oCfg.IS_SSL = this.IS_SSL;
            oCfg.MML_DOMAIN_NAME = this.MML_DOMAIN_NAME;
            oCfg.MML_LIC_SRVR_ADDR = this.MML_LIC_SRVR_ADDR;
            oCfg.MML_LOC_BROK_ADDR = this.MML_LOC_BROK_ADDR;
            oCfg.MML_DMN_SRVR_ADDR = this.MML_DMN_SRVR_ADDR;
            oCfg.MML_LOGGER_ADDR = this.MML_LOGGER_ADDR;
            oCfg.MML_LOG_TYPE = this.MML_LOG_TYPE;
            oCfg.ADMIN_CLIENT = this.ADMIN_CLIENT;
            oCfg.CONNECTPOINTORDERS = this.CONNECTPOINTORDERS;
            oCfg.CONNECTPOINTHISTORY = this.CONNECTPOINTHISTORY;
            oCfg.CONNECTPOINTMARKETDATA = this.CONNECTPOINTMARKETDATA;
            oCfg.CONNECTPOINTMARKETDATA_ALT = this.CONNECTPOINTMARKETDATA_ALT;
            oCfg.CONNECTPOINTINDICATOR = this.CONNECTPOINTINDICATOR;
            oCfg.CONNECTPOINTRMS = this.CONNECTPOINTRMS;
            oCfg.CONNECTPOINTEVT = this.CONNECTPOINTEVT;
            oCfg.CONNECTPOINTREP = this.CONNECTPOINTREP;
            oCfg.MML_DV_OPEN_TIMEOUT = this.MML_DV_OPEN_TIMEOUT;
            oCfg.MML_LBI_TIMEOUT = this.MML_LBI_TIMEOUT;
            oCfg.CERT_NAME = this.CERT_NAME;
        }

        public int SYSTEM_INDEX;

        public string SYSTEM;

        public string GATEWAY;

        public bool IS_SSL;

        public string MML_DOMAIN_NAME;

        public string MML_LIC_SRVR_ADDR;

        public string MML_LOC_BROK_ADDR;

        public string MML_DMN_SRVR_ADDR;

        public string MML_LOGGER_ADDR;

        public string MML_LOG_TYPE;

        public string MML_DV_OPEN_TIMEOUT;

        public string MML_LBI_TIMEOUT;

        public string ADMIN_CLIENT;

        public string CONNECTPOINTORDERS;

        public string CONNECTPOINTHISTORY;

        public string CONNECTPOINTMARKETDATA;

        public string CONNECTPOINTMARKETDATA_ALT;

        public string CONNECTPOINTINDICATOR;

        public string CONNECTPOINTRMS;

        public string CONNECTPOINTEVT;

        public string CONNECTPOINTREP;

        public string CERT_NAME;
    }
}
