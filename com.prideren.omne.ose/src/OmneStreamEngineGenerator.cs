namespace com.prideren.omne.ose;


using OMException = com.prideren.omne.om.OMException;
using OMMisc      = com.prideren.omne.om.OMMisc;
using OMNEVerse   = com.prideren.omne.om.OMNEVerse;


/// <summary> Object generator for the OSE Engine
/// </summary>
public class OmneStreamEngineGenerator
{
    /// <summary>
    /// Certificate settings are read from the environment once, using the default environment key.
    /// </summary>
    static OmneStreamEngineGenerator()
    {
        getCertInfo();
    }
    
    /// <summary>  Set the admin channel (null to disable)</summary>
    public static void  setAdmin(string sAdmin)
    {
        _sAdmin = sAdmin;
    }
    /// <summary>  Set the site name</summary>
    public static void  setName(string sName)
    {
        _sName = sName;
    }

    /// <summary>  Set the OmneStream Verse</summary>
    public static void  setOmneVerse(OMNEVerse oVerse)
    {
        _oVerse = oVerse;
    }

    /// <summary>  Set the main channel's secure mode</summary>
    public static void  setSecure(bool bSecure)
    {
        _bSecure = bSecure;
    }

    /// <summary>  Set the admin channel's secure mode</summary>
    public static void  setSecureAdmin(bool bSecureAdmin)
    {
        _bSecureAdmin = bSecureAdmin;
    }

    /// <summary>  Set the admin server portion of the channel name</summary>
    public static void  setAdminSrvr(string sAdminSrvr)
    {
        _sAdminSrvr = sAdminSrvr;
    }

    /// <summary>  Set the ssl certificate file </summary>
    public static void  setCertFile(string sCertFile)
    {
        _sCertFile = sCertFile;
    }

    /// <summary>  Set the ssl key file </summary>
    public static void  setKeyFile(string sKeyFile)
    {
        _sKeyFile = sKeyFile;
    }

    /// <summary>  Set the ssl client authentication file </summary>
    public static void  setAuthFile(string sAuthFile)
    {
        _sAuthFile = sAuthFile;
    }

    /// <summary>  Set the server certificate name </summary>
    public static void  setCertName(string sCertName)
    {
        _sCertName = sCertName;
    }

    /// <summary>  Set the network proxy http address </summary>
    public static void  setProxy(string sProxyAddr)
    {
        _sProxyAddr = sProxyAddr;
    }

    /// <summary>  Set the name of the device to be used </summary>
    public static void  setDevice(string sDevice)
    {
        _sDevice = sDevice;
    }

    /// <summary>
    /// Changing the key reloads certificate settings, so a call here overwrites values set earlier
    /// through setCertName.
    /// </summary>
    public static void  setEnvKey(string sEnvKey)
    {
        _sEnvKey = sEnvKey;
        getCertInfo();
    }
    /// <summary>  Enable/disable queued communications here</summary>
    public static void  setQueued(bool bQueued)
    {
        _bQueued = bQueued;
    }
    public static void  setFlowControl(int iType)
    {
        _iFlowControlType = iType;
    }
    public static void  setEncoding(int iEncoding)
    {
        _iEncoding = iEncoding;
    }
    public static void  setMemThreshold(long lMem)
    {
        _lMemThreshold = lMem;
    }
    public static void  setEnableAdminCnnctr(bool bEnableAdminCnnctr)
    {
        _bEnableAdminCnnctr = bEnableAdminCnnctr;
    }
    
    /// <summary> Create OmneStreamEngine from the instance variables.
    /// 
    /// </summary>
    /// <returns>  instance of the OmneStreamEngine
    /// </returns>
    ////////////////////////////////////////
    public static OmneStreamEngine createStreamEngine()
    {

        // Every setter only changes shared static state; the engine is built from whatever values
        // are set when this runs, and later setter calls do not affect engines already created.
        return new OmneStreamEngine(_sAdmin, _sName, _oVerse, _bSecure, _bSecureAdmin, _sAdminSrvr, _sCertFile, _sCertName, _sProxyAddr, _sDevice, _sEnvKey, _bQueued, _iFlowControlType, _iEncoding, _lMemThreshold, _bEnableAdminCnnctr);
    }

    internal static string _sAdmin = null;
    internal static string _sName = "ose";
    internal static OMNEVerse _oVerse = null;
    internal static bool _bSecure = false;
    internal static bool _bSecureAdmin = false;
    internal static string _sAdminSrvr = "admin_server";
    internal static string _sCertFile;
    internal static string _sKeyFile;
    internal static string _sAuthFile;
    internal static string _sCertName = "streamhost.example";
    internal static string _sProxyAddr = null;
    internal static string _sDevice = null;
    internal static string _sEnvKey = "system";
    internal static bool _bQueued = true;
    internal static int  _iFlowControlType = 2;
    internal static int _iEncoding = 1;
    internal static long _lMemThreshold = 0;
    internal static bool _bEnableAdminCnnctr = true;

    /// <summary>
    /// Overwrites the authentication file and certificate name from the environment.
    /// </summary>
    private static void getCertInfo()
    {
        try
        {
            _sAuthFile = OMMisc.OMgetEnv(_sEnvKey, "MML_SSL_CLNT_AUTH_FILE");
            _sCertName = OMMisc.OMgetEnv(_sEnvKey, "MML_SSL_CERT_NAME");
        }
        catch (OMException oExc)
        {
            // Ignore this, it's not set
            _sCertFile = null;
            _sKeyFile = null;
            _sAuthFile = null;
            _sCertName = null;
        }
    }
}
