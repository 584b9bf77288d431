using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.IO;
using System.Globalization;
using System.Security;
using System.Diagnostics;

namespace com.prideren.omne.om {

/** 
<b>OMMisc</b> - This class contains miscellaneous utilities to support 
OmneVerse .NET.

<br>
<p class="hang">Integer Representation is read/written bytes last 
(i.e. big endian)
*/

public class OMMisc {
    //
    // configuration constants
    //
    public const char CFG_ENTRY_SEPARATOR = '=';

    // formats of OMgetFmtTime and the trace level of information
    public const int OM_DATE_ONLY = 1;
    public const int OM_TIME_ONLY = 3;
    public const int LOG_INFO = 10;

    public const String CFG_ENTRY_LIC_SRVR      = "license_server";
    public const String CFG_ENTRY_CFG_SRVR      = "configuration_server";
    public const String CFG_READ_TIMEOUT        = "read_timeout";
    public const String CFG_CONNECT_CYCLES      = "connect_cycles";
    public const String CFG_CYCLE_DELAY         = "cycle_delay";
    public const String CFG_PROXY_ADDRESS       = "proxy_address";
    public const String CFG_ENCODING            = "encoding";
    public const String CFG_ENCRYPTED           = "encrypted";
    public const String CFG_UNENCRYPTED         = "unencrypted";
    public const String CFG_ENTRY_APP_NAME      = "application_name";

    /// <summary>
    /// Same text as CFG_ENTRY_CFG_SRVR. Both name the configuration server entry, and it is also
    /// passed as the service name when connecting.
    /// </summary>
    public const String CFG_SRVR_NAME           = "configuration_server";
    public const String CFG_RQ                  = "configuration_request";

    public const String CFG_CERT_FILE           = "configuration_certificate_file";
    public const String CFG_KEY_FILE            = "configuration_private_key_file";
    public const String CFG_CERT_NAME           = "configuration_certificate_name";
    public const String CFG_AUTH_FILE           = "configuration_certificate_authority_file";

    public const String CFG_RQ_COPY_LCL_ENV     = "copy_local_environment";
    public const String CFG_RQ_CLR_ENV          = "clear_environment";
    public const String CFG_RQ_SET_ENV          = "set_environment";
    public const String CFG_RQ_UNSET_ENV        = "unset_environment";
    public const String CFG_RQ_OVERRIDE_LCL     = "override_local_env";
    public const String CFG_RQ_OVERRIDE_RMT     = "override_remote_env";
    public const String DEF_ENV_KEY             = "system";

    //
    // black host timeout in milliseconds
    //
    public const long DEF_BLACK_HOST_TIMEOUT = 1800000;

    //
    // sequence number
    //
    internal static long PRI_lSeqNum;

    //
    // request/response number
    //
    internal static long PRI_lRpNum;

    //
    // flag for loaded environment
    //
    internal static bool PRI_bEnvLoaded;

    //
    // environment variable to environment variable value map
    //
    internal static IDictionary PRI_oEnvMap;

    //
    // object to synchronize process variables
    //
    internal static object PRI_oLockObj;

    //
    // process group information which is the list of threads
    //
    internal static ArrayList PRI_oProcGroup;

    //
    // name of this OmneVerse process
    //
    internal static string PRI_sProcName;

    //
    // category identification string for this OmneVerse process
    //
    internal static string PRI_sCategory;

    //
    // name of user owning this OmneVerse process
    //
    internal static string PRI_sUserName;

    //
    // unique system identification string for this process
    //
    internal static string PRI_sProcId;

    //
    // OmneVerse internal symbol to indicate environment value is set as empty
    //
    internal static string PRI_sUnsetEnvVal;

    //
    // current log object for this OmneVerse process
    //
    internal static OMLogger PRI_oLogger;

    //
    // compoenent list on .NET
    //
    internal static ArrayList PRI_sComponentList;

    //
    // version list on .NET
    //
    internal static ArrayList PRI_sVersionList;

    //
    // timeout for a response to a synchronous request to be returned in milliseconds
    //
    internal static long PRI_lSynchTimeOut = 30000;

    //
    // host entry information for this host
    //
    internal static IPHostEntry PRI_oHostEntry;

    //
    // configuration file
    //
    internal static string PRI_sCfgFile;

    //
    // character encoding object
    //
    internal static System.Text.Encoding PRI_oEncoding;

    //
    // black hosts list. Contains host names that are not OK to talk to.
    //
    internal static ArrayList PRI_oHostsBlackList;

    //
    // trace writer
    //
    internal static TextWriter PRI_oTraceWriter;

    //
    // file name for trace writer
    //
    internal static string PRI_sTraceFile;

    //
    // file name prefix for trace writer
    //
    internal static string PRI_sTraceFilePfx;

    //
    // size limit in lines for trace writer
    //
    internal static long PRI_iTraceMaxLines = 0;

    //
    // size limit in bytes for trace writer
    //
    internal static long PRI_iTraceMaxBytes = 0;

    //
    // current size in lines for trace writer
    //
    internal static long PRI_iTraceLines = 0;

    //
    // current size in bytes for trace writer
    //
    internal static long PRI_iTraceBytes = 0;

    //
    // count of trace writer roll-over
    //
    internal static int PRI_iTraceRollOvers = 0;

    //
    // trace lock
    //
    internal static object PRI_oTraceLock;

    //
    // flag to indicate whether to log to trace sink
    //
    internal static bool PRI_bLogIsTraced = false;

    //
    // initialize global for this OVNM
    //
    static OMMisc() {

        string    stage     = "unset";
        string    trace;
        string    env;
        int       iProcess;

        try {

            stage             = "init";

            PRI_lSeqNum       = 0;
            PRI_lRpNum        = 0;

            iProcess          = Process.GetCurrentProcess().Id;
            PRI_sProcId       = Convert.ToString(iProcess);
            PRI_oLogger       = null;

            PRI_oLockObj      = new object();
            PRI_oProcGroup    = new ArrayList();
            PRI_sComponentList = new ArrayList();
            PRI_sVersionList  = new ArrayList();
            PRI_oHostsBlackList = new ArrayList();
            PRI_oEnvMap       = new Hashtable();
            PRI_bLogIsTraced  = false;

            stage             = "got lists and env hash";

            PRI_oEncoding     = new UTF8Encoding();

            stage             = "got encoding";

            PRI_sCfgFile      = "omne_config_file";
            PRI_sUnsetEnvVal  = "This represents an empty environment variable value.";
            env               = Environment.GetEnvironmentVariable("MML_SYNCH_TIMEOUT");

            stage               = "got MML_SYNCH_TIMEOUT";

            if (env != null) {

                // The variable is given in seconds and may be fractional. Example: "2.5" gives
                // 2500 ms.
                PRI_lSynchTimeOut = (long)(float.Parse(env) * 1000);
                if (PRI_lSynchTimeOut <= 0) {
                    Console.Out.WriteLine("The MML_SYNCH_TIMEOUT " +
                        "property was set to the invalid value " +
                        env + ".\nPlease contact appropriate personnel " +
                        "or contact Prideren Technologies Inc., " +
                        "at www.prideren.example.");
                    throw new Exception("invalid MML_SYNCH_TIMEOUT value " + env);
                }

            } else {

                // With no variable set, the timeout is 30000 ms. OMsetSynchTimeOut can change it
                // later.
                PRI_lSynchTimeOut = 30000;

            }

            PRI_sProcName     = Environment.GetCommandLineArgs()[0];
            
            stage             = "got command line";

            PRI_sCategory     = Environment.GetEnvironmentVariable("MML_PROCESS_CATEGORY");

            stage             = "got MML_PROCESS_CATEGORY";

            if (PRI_sCategory == null || PRI_sCategory == "") {
                PRI_sCategory = "OmneVerse.NET";
            }

            PRI_sUserName     = Environment.GetEnvironmentVariable("USER");

            stage             = "got USER";

            // Falls back in order: USER, then Environment.UserName, then the library default name.
            if (PRI_sUserName == null || PRI_sUserName == "") {
                PRI_sUserName = Environment.UserName;
                if (PRI_sUserName == null || PRI_sUserName == "") {
                    PRI_sUserName = OMTags.DEFAULT_USER_NAME;
                }
            }

            // This runs before loadEnv. At this point the "system" map does not exist, so the
            // MML_TRACE_HOSTNAME and MML_TRACE_DNS lookups inside it read as not set.
            try {
                PRI_oHostEntry = OMgetHostEntry(OMgetHostName());
            } catch (SocketException) {
                throw;
            }
            
            stage         = "got entry for hostname";

            if (!PRI_bEnvLoaded) {
                loadEnv();
            }

            stage = "loaded env";

            //
            // setting trace
            //
            trace = OMgetEnv("MML_STDOUT_FILE");
            
            stage = "got MML_STDOUT_FILE";

            if (trace != null) {
                OMsetTraceFile(trace);
            }

            env = OMgetEnv("MML_MAX_TRACE_LINES");
            if (env != null) {
                // Convert.ToInt64 throws on non-numeric text. That lands in the outer catch with
                // the last stage reached.
                PRI_iTraceMaxLines = Convert.ToInt64(env);
            }

            if (PRI_iTraceMaxLines < 0) {
                throw new Exception("invalid MML_MAX_TRACE_LINES value " + PRI_iTraceMaxLines);
            }

            env = OMgetEnv("MML_MAX_TRACE_BYTES");
            if (env != null) {
                PRI_iTraceMaxBytes = Convert.ToInt64(env);
            }

            if (PRI_iTraceMaxBytes < 0) {
                throw new Exception("invalid MML_MAX_TRACE_BYTES value " + PRI_iTraceMaxBytes);
            }

            // Created only at the end of set-up. OMtrace locks on this object.
            PRI_oTraceLock = new object();

            stage = "done";

        } catch (Exception e) {

            // Every set-up failure is rethrown as a plain Exception whose message names the last
            // stage reached.
            throw new Exception("state = " + stage + ", exception = " + e.Message);

        }
    }

    /** 
     <b>OMsetTraceFile</b> - Open or create given file to use for trace message.
     */	
    public static void OMsetTraceFile(string sFilePfx) {

        string sFile;

        // The live trace file is always "<prefix>.cur.txt". Roll-over renames it to
        // "<prefix>.old.txt".
        sFile = sFilePfx + ".cur.txt";

        if (PRI_oTraceWriter != null) {
            OMunsetTraceFile();
        }

        // Sizes must be read before AppendText opens or creates the file.
        setTraceFileCurSize(sFile);

        PRI_oTraceWriter  = File.AppendText(sFile);
        PRI_sTraceFile    = sFile;
        PRI_sTraceFilePfx = sFilePfx;

        PRI_oTraceWriter.WriteLine(formatTrace("trace started."));
        PRI_oTraceWriter.Flush();

    }

    
    /** 
     <b>OMunsetTraceFile</b> - Closes trace message. Previous to calling the 
     method, there must have been a call to <b>OMsetTraceFile</b>. This 
     method will close the trace writer. Future call to <b>OMtrace</b> will 
     result in<tt>System.Console.Out</tt> for standard output.
    
     @see OMMisc.OMsetTraceFile
    */	
    public static void OMunsetTraceFile() {
        
        if (PRI_oTraceWriter != null) {
            PRI_oTraceWriter.WriteLine(formatTrace("trace finished."));
            PRI_oTraceWriter.Flush();
            PRI_oTraceWriter.Close();
        }

        PRI_sTraceFile    = null;
        PRI_sTraceFilePfx = null;
        PRI_oTraceWriter  = null;
    }

    /** 
     <b>OMtraceFile</b> - Returns the file name used for trace. A value of
     <b>null</b> returned indicates that trace is to <tt>
     System.Console.Out</tt>.
     
     @see OMMisc.OMsetTraceFile
     */	
    public static string OMtraceFile() {

        return PRI_sTraceFile;

    }

    public static void OMsetTraceMaxBytes(long iBytes) {
        PRI_iTraceMaxBytes = iBytes;
    }

    public static long OMtraceMaxBytes() {
        return PRI_iTraceMaxBytes;
    }

    public static void OMsetTraceMaxLines(long iLines) {
        PRI_iTraceMaxLines = iLines;
    }

    public static long OMtraceMaxLines() {
        return PRI_iTraceMaxLines;
    }

    public static long OMtraceBytes() {
        return PRI_iTraceBytes;
    }

    public static long OMtraceLines() {
        return PRI_iTraceLines;
    }

    public static int OMtraceRollOvers() {
        return PRI_iTraceRollOvers;
    }

    /// <summary>
    /// Rolls when either limit is positive and reached. A limit of 0 turns that check off.
    /// </summary>
    private static void rollOver() {

        string  sFile;
        string  sPfx;

        bool    bRoll = false;

        if (!bRoll && PRI_iTraceMaxBytes > 0 && 
                PRI_iTraceBytes >= PRI_iTraceMaxBytes) {
            bRoll = true;
        }

        if (!bRoll && PRI_iTraceMaxLines > 0 &&
                PRI_iTraceLines >= PRI_iTraceMaxLines) {
            bRoll = true;
        }

        if (bRoll) {

            sFile = PRI_sTraceFile;
            sPfx = PRI_sTraceFilePfx;

            // The writer must be closed before the move, or the file would still be held open.
            // Closing also writes "trace finished." into the file being retired.
            OMunsetTraceFile();

            try {

                string sTarget = sPfx + ".old.txt";

                // Only one old generation is kept. The previous ".old.txt" is deleted first
                // because File.Move does not overwrite an existing target.
                File.Delete(sTarget);
                File.Move(sFile, sTarget);

            } catch (IOException) {

                throw OMErrors.OMcreate(1001, "OMMisc", "rollOver");

            } catch (UnauthorizedAccessException) {

                throw OMErrors.OMcreate(13, "OMMisc", "rollOver");
            }

            PRI_iTraceRollOvers++;

            // Reopening with the same prefix creates a fresh ".cur.txt". Its size counters are
            // reset from the new file.
            OMsetTraceFile(sPfx);
        }
    }

    /// <summary>
    /// Seeds the counters from what is already in the file, because File.AppendText appends. Limits
    /// then cover text written by earlier runs. A missing file leaves both at zero.
    /// </summary>
    private static void setTraceFileCurSize(string sFile) {

        Stream          ioStream;
        StreamReader    reader;

        string          sLine;

        PRI_iTraceBytes = 0;
        PRI_iTraceLines = 0;

        try {
            // FileShare.ReadWrite lets the count run while another writer may still have the file
            // open.
            ioStream = new FileStream(sFile, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite);
        } catch (FileNotFoundException) {
            return;
        }

        reader = new StreamReader(ioStream);

        PRI_iTraceBytes = ioStream.Length;

        while ((sLine = reader.ReadLine()) != null) {
            PRI_iTraceLines++;
        }

        reader.Close();
        ioStream.Close();

    }

    private static void loadEnv() {
        loadEnv(DEF_ENV_KEY);
    }

    private static void loadEnv(string sEnvKey) {

        IDictionary           oMap;
        IDictionaryEnumerator mapLooper;

        oMap = (IDictionary)PRI_oEnvMap[sEnvKey];

        if (oMap == null) {
            oMap = new Hashtable();
            PRI_oEnvMap[sEnvKey] = oMap;
        }

        // Copies the process environment into the map under the given key. Hashtable.Add throws on
        // a key already present, so this only runs while the loaded flag is false.
        mapLooper = Environment.GetEnvironmentVariables().GetEnumerator();

        while (mapLooper.MoveNext()) {
            oMap.Add(mapLooper.Key, mapLooper.Value);
        }

        PRI_bEnvLoaded = true;
    }

    /**
     * <b>OMisLogTraced</b> - Returns true if logging events are
     * also written to trace sink.
     *
     * @see OMMisc.OMenableTracingLog
     * @see OMLogger
    */
    public static bool OMisLogTraced() {
        return PRI_bLogIsTraced;
    }

    /**
     * <b>OMenableTracingLog</b> - Turns on logging to trace sink.
     *
     * @see OMLogger
    */
    public static void OMenableTracingLog() {
        PRI_bLogIsTraced = true;
    }

    /**
     * <b>OMdisableTracingLog</b> - turns off logging to trace sink.
     *
     * @see OMLogger
    */
    public static void OMdisableTracingLog() {
        PRI_bLogIsTraced = false;
    }

    /** 
     <b>OMinitRemote</b> - This method is only called once at global 
     initialization at the very beginning of a OmneVerse process.<br>
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">asTags</td>
     <td>
     Configuration tags corresponding to the values.
     </td>
     </tr>
     <tr>
     <td valign="top">asValues</td>
     <td>
     Values corresponding to the configuration tags.
     </td>
     </tr>
     </table>
     
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when one or more of the 
     following are met.

    <pre>
     Code   Condition
     ----   ---------
    1      cannot locate or access the configuration file
    6      when the tag and value counts differ
    11     no valid configuration server found
    1001   unexpected input/output error reading configuration file
    </pre>         
     @see OMMisc.OMinitEnv
     */
    public static void OMinitRemote(string[] asTags, string[] asValues) {
        OMinitRemote(asTags, asValues, PRI_sCfgFile);
    }

    /** 
     <b>OMinitRemote</b> - This method is only called once at global 
     initialization at the very beginning of a OmneVerse process.<br>
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">asTags</td>
     <td>
     Configuration tags corresponding to the values.
     </td>
     </tr>
     <tr>
     <td valign="top">asValues</td>
     <td>
     Values corresponding to the configuration tags.
     </td>
     </tr>
     <tr>
     <td valign="top">sCfgFile</td>
     <td>
     Configuration file.
     </td>
     </tr>
     </table>
     
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when one or more of the 
     following are met.

    <pre>
     Code   Condition
     ----   ---------
    1      cannot locate or access the configuration file
    6      when the tag and value counts differ
    11     no valid configuration server found
    1001   unexpected input/output error reading configuration file
    </pre>         
     @see OMMisc.OMinitEnv
     */
    public static void OMinitRemote(string[] asTags, string[] asValues, string sCfgFile) {

        TextReader    reader;

        string        sLine;
        string        sCfgName;
        string        sCfgVal;

        string        sProxyAddr  = null;
        string        sCfgCertFile  = null;
        string        sCfgCertName  = null;
        int           iCyclesToTry = 0;
        double        dCycDelay    = 0;
        double        dReadTimeOut = 0;
        bool          bEncrypted   = true;
        int           iChar;
        int           iLineLen;

        IList         oLicenseSrvrs = new ArrayList();
        IList         oCfgSrvrs     = new ArrayList();

        if (asTags == null || asValues == null || sCfgFile == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMinitRemote");
        }

        if (asTags.Length != asValues.Length) {
            throw OMErrors.OMcreate(6, "OMMisc", "OMinitRemote");
        }

        try {
            reader = new StreamReader(sCfgFile);
        } catch (FileNotFoundException) {
            throw OMErrors.OMcreate(1, "OMMisc", "OMinitRemote");
        }

        try {
            //
            // read configure file content and parse config info out
            //
            while ((sLine = reader.ReadLine()) != null) {

                if (sLine.Length == 0) {
                    continue;
                }
    
                iLineLen = sLine.Length;
                iChar = sLine.IndexOf(CFG_ENTRY_SEPARATOR);

                sCfgName = null;
                sCfgVal = null;

                if (iChar != -1) {

                    if (iChar > 0) {
                        sCfgName = sLine.Substring(0, iChar);
                    }

                    if (sCfgName != null) {

                        // extract value configuration value 
                        // which may 
                        // be "" if line ends in '='

                        if (iChar < iLineLen - 1) {
                            sCfgVal = sLine.Substring(iChar + 1, 
                                iLineLen - iChar - 1);
                        } else {
                            sCfgVal = "";
                        }
                        
                        if (sCfgName.CompareTo(CFG_ENTRY_LIC_SRVR) == 0) {

                            // license_server and configuration_server lines add up in file order.
                            // The servers are tried in that order.
                            oLicenseSrvrs.Add(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_SRVR_NAME) == 0) {

                            oCfgSrvrs.Add(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_ENTRY_APP_NAME) == 0) {

                            OMsetProcName(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_PROXY_ADDRESS) == 0) {

                            sProxyAddr = sCfgVal;
    
                        } else if (sCfgName.CompareTo(CFG_CONNECT_CYCLES) == 0) {
    
                            // Convert throws FormatException on bad numbers. Only IOException is
                            // mapped below, so a bad number surfaces as is.
                            iCyclesToTry = Convert.ToInt32(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_CYCLE_DELAY) == 0) {

                            dCycDelay = Convert.ToDouble(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_READ_TIMEOUT) == 0) {
    
                            dReadTimeOut = Convert.ToDouble(sCfgVal);

                        } else if (sCfgName.CompareTo(CFG_ENCODING) == 0) {

                            // Any encoding value other than the two known words leaves the
                            // default, which is encrypted.
                            if (sCfgVal.CompareTo(CFG_ENCRYPTED) == 0) {

                                bEncrypted = true;

                            } else if (sCfgVal.CompareTo(CFG_UNENCRYPTED) == 0) {

                                bEncrypted = false;
                            }

                        } else if (sCfgName.CompareTo(CFG_CERT_FILE) == 0) {

                            sCfgCertFile = sCfgVal;

                        } else if (sCfgName.CompareTo(CFG_CERT_NAME) == 0) {

                            sCfgCertName = sCfgVal;
                        }
                    }
                }
            }
        
        } catch (IOException) {

            throw OMErrors.OMcreate(1001, "OMMisc", "OMinitRemote");
        }

        // get license from license server
        OMPrimal.checkLicense(oLicenseSrvrs, sProxyAddr, 
            iCyclesToTry, dCycDelay, dReadTimeOut);

        converseRemote(connectRemote(oCfgSrvrs, sProxyAddr,
            bEncrypted, sCfgCertFile, sCfgCertName), asTags, asValues);

    }

    /** 
     <b>OMconvertIntToBytes</b> - For converting from <tt>int</tt>
     to <tt>byte[]</tt>. Big endian representation.
     
     @see OMMisc.OMconvertBytesToInt
     @see OMMisc.OMconvertBytesToUShort
     */
    public static byte[] OMconvertIntToBytes(int iIn) {

        // Big-endian: the last byte holds the low 8 bits. The right shift is arithmetic, so
        // negatives keep their sign bits. Example: -2 gives FF FF FF FE, and 300 gives 00 00 01
        // 2C.
        byte[] ayBytes = new byte[4] {

            0, 0, 0, (byte) (iIn & (0xFF))
        };

        iIn = iIn >> 8;
        ayBytes[2] = (byte) (iIn & (0xFF));

        iIn = iIn >> 8;
        ayBytes[1] = (byte) (iIn & (0xFF));

        iIn = iIn >> 8;
        ayBytes[0] = (byte) (iIn & (0xFF));

        return ayBytes;
    }

    /** 
     <b>OMconvertUIntToBytes</b> - For converting <tt>unsigned int</tt> value
     to <tt>byte[]</tt>. Big endian representation. 
     
     @see OMMisc.OMconvertBytesToInt
     @see OMMisc.OMconvertBytesToUInt
     */
    public static byte[] OMconvertUIntToBytes(long lIn) {
    
        // Only the low 32 bits of the long are written. Example: 4294967295 gives FF FF FF FF.
        byte[] ayBytes = new byte[4] {

            0, 0, 0, (byte) (0xFFL & lIn)
        };

        lIn = lIn >> 8;
        ayBytes[2] = (byte) (0xFFL & lIn);

        lIn = lIn >> 8;
        ayBytes[1] = (byte) (0xFFL & lIn);

        lIn = lIn >> 8;
        ayBytes[0] = (byte) (0xFFL & lIn);

        return ayBytes;
    }

    /** 
     <b>OMconvertUIntToChars</b> - For converting <tt>unsigned int</tt> value
     to <tt>char[]</tt>. Big endian representation. 
     
     @see OMMisc.OMconvertBytesToInt
     @see OMMisc.OMconvertBytesToUInt
     */
    public static char[] OMconvertUIntToChars(long lIn) {
    
        // Each char holds one byte value, 0 to 255, not a Unicode code unit of the text.
        char[] acChars = new char[4] {

            '\0', '\0', '\0', (char) (0xFFL & lIn)
        };

        lIn = lIn >> 8;
        acChars[2] = (char) (0xFFL & lIn);

        lIn = lIn >> 8;
        acChars[1] = (char) (0xFFL & lIn);

        lIn = lIn >> 8;
        acChars[0] = (char) (0xFFL & lIn);

        return acChars;
    }

    /** 
     <b>OMconvertUIntToBytes</b> - For converting <tt>unsigned int</tt> value
     to <tt>byte[]</tt>. Big endian representation. 
     
     @see OMMisc.OMconvertBytesToInt
     @see OMMisc.OMconvertBytesToUInt
     */
    public static void OMconvertUIntToBytes(byte[] ayRack, int iOffSet, 
            long lIn) {

        // Writes 4 bytes at iOffSet to iOffSet+3, so the array needs at least iOffSet+4 bytes.
        ayRack[iOffSet + 3] = (byte) (0xFFL & lIn);

        lIn = lIn >> 8;
        ayRack[iOffSet + 2] = (byte) (0xFFL & lIn);

        lIn = lIn >> 8;
        ayRack[iOffSet + 1] = (byte) (0xFFL & lIn);

        lIn = lIn >> 8;
        ayRack[iOffSet] = (byte) (0xFFL & lIn);

    }

    /** 
     <b>OMconvertUIntToChars</b> - For converting <tt>unsigned int</tt> value
     to <tt>char[]</tt>. Big endian representation. 
     
     @see OMMisc.OMconvertBytesToInt
     @see OMMisc.OMconvertBytesToUInt
     */
    public static void OMconvertUIntToChars(char[] acRack, int iOffSet, 
            long lIn) {
    
        acRack[iOffSet + 3] = (char) (0xFFL & lIn);

        lIn = lIn >> 8;
        acRack[iOffSet + 2] = (char) (0xFFL & lIn);

        lIn = lIn >> 8;
        acRack[iOffSet + 1] = (char) (0xFFL & lIn);

        lIn = lIn >> 8;
        acRack[iOffSet] = (char) (0xFFL & lIn);

    }

    /** 
     <b>OMconvertShortToBytes</b> - For converting <tt>short</tt> 
     to <tt>byte[]</tt>. Big endian representation.
     
     @see OMMisc.OMconvertBytesToUShort
     @see OMMisc.OMconvertBytesToShort     
     */
    public static byte[] OMconvertShortToBytes(short hIn) {

        byte[] ayBytes = new byte[2] {

            0, (byte) (hIn & (0xFF))
        };

        // Widening to int before the shift keeps the sign. Example: -2 gives FF FE.
        hIn = (short)(((int)hIn) >> 8);

        ayBytes[0] = (byte) (hIn & (0xFF));

        return ayBytes;
    }

    /** 
     <b>OMconvertShortToBytes</b> - For converting <tt>short</tt> 
     to <tt>byte[]</tt>. Big endian representation.
     
     @see OMMisc.OMconvertBytesToUShort
     @see OMMisc.OMconvertBytesToShort     
     */
    public static void OMconvertShortToBytes(byte[] ayRack, int iOffSet, 
            short hIn) {

        ayRack[iOffSet + 1] = (byte) (hIn & (0xFF));

        hIn = (short)(((int)hIn) >> 8);

        ayRack[iOffSet] = (byte) (hIn & (0xFF));

    }

    /** 
     <b>OMconvertUShortToBytes</b> - For converting <tt>unsigned short</tt> 
     to <tt>byte[]</tt>. Big endian representation.
     
     @see OMMisc.OMconvertBytesToUShort
     @see OMMisc.OMconvertBytesToShort       
     */
    public static byte[] OMconvertUShortToBytes(int iIn) {

        byte[] ayBytes = new byte[2] {

            0, (byte) (iIn & (0xFF))
        };

        // Only the low 8 bits of the shifted value are kept, so the short cast does not change the
        // result. Example: 65535 gives FF FF.
        iIn = (short)(iIn >> 8);

        ayBytes[0] = (byte) (iIn & (0xFF));

        return ayBytes;

    }

    /** 
     <b>OMconvertUShortToBytes</b> - For converting <tt>unsigned short</tt> 
     to <tt>byte[]</tt>. Big endian representation.
     
     @see OMMisc.OMconvertBytesToUShort
     @see OMMisc.OMconvertBytesToShort       
     */
    public static void OMconvertUShortToBytes(byte[] ayRack, int iOffSet, 
            int iIn) {

        ayRack[iOffSet + 1] = (byte) (iIn & (0xFF));

        iIn = (short)(iIn >> 8);

        ayRack[iOffSet] = (byte) (iIn & (0xFF));
    }

    /** 
     <b>OMconvertBytesToInt</b> - For converting from <tt>byte[]</tt> to 
     <tt>int</tt>. The byte representation is big endian. 

     @see OMMisc.OMconvertIntToBytes     
     */
    public static int OMconvertBytesToInt(byte[] ayIn) {

        return OMconvertBytesToInt(ayIn, 0);

    }

    /** 
     <b>OMconvertBytesToUInt</b> - For converting from <tt>byte[]</tt> to 
     <tt>unsigned int</tt>. The byte representation is big endian. 

     @see OMMisc.OMconvertIntToBytes     
     */
    public static long OMconvertBytesToUInt(byte[] ayIn) {

        return OMconvertBytesToUInt(ayIn, 0);
    }

    /** 
     <b>OMconvertBytesToUInt</b> - For converting from <tt>byte[]</tt> to 
     <tt>unsigned int</tt>. The byte representation is big endian. 

     @see OMMisc.OMconvertIntToBytes     
     */
    public static long OMconvertBytesToUInt(byte[] ayIn, int iOffset) {

        long lOut = 0;

        if (ayIn.Length < 4 + iOffset) {
            throw OMErrors.OMcreate(6, null, "OMconvertBytesToUInt");
        }

        // A C# byte is already 0 to 255, so (b+256)%256 leaves it unchanged. The masks keep each
        // byte in its own position. Example: 00 00 01 2C gives 300, and FF FF FF FF gives
        // 4294967295.
        lOut += ((((ayIn[iOffset] + 256) % 256) << 24) & 0xFF000000L);
        lOut += ((((ayIn[1 + iOffset] + 256) % 256) << 16) & 0x00FF0000L);
        lOut += ((((ayIn[2 + iOffset] + 256) % 256) << 8) & 0x0000FF00L);
        lOut += (((ayIn[3 + iOffset] + 256) % 256) & 0x000000FFL);

        return lOut;

    }

    /** 
     <b>OMconvertBytesToInt</b> - For converting from <tt>byte[]</tt> to 
     <tt>int</tt>. The byte representation is big endian. 

     @see OMMisc.OMconvertIntToBytes     
     */
    public static int OMconvertBytesToInt(byte[] ayIn, int iOffset) {

        int iRetVal = 0;

        if (ayIn.Length < 4 + iOffset) {
            throw OMErrors.OMcreate(6, null, "OMconvertBytesToInt");
        }

        // The top byte lands in the sign bit. Example: FF FF FF FE gives -2.
        iRetVal = iRetVal + ((((ayIn[iOffset] + 256) % 256) << 24)
            & unchecked((int)0xFF000000));

        iRetVal = iRetVal + ((((ayIn[1 + iOffset] + 256) % 256) << 16)
            & 0x00FF0000);

        iRetVal = iRetVal + ((((ayIn[2 + iOffset] + 256) % 256) << 8)
            & 0x0000FF00);

        iRetVal = iRetVal + ((((ayIn[3 + iOffset] + 256) % 256)) 
            & 0x000000FF);

        return iRetVal;
    }

    /** 
     <b>OMconvertBytesToShort</b> - For converting <tt>byte[]</tt> to 
     <tt>short</tt>. Big endian representation.
     
     @see OMMisc.OMconvertShortToBytes     
     */
    public static short OMconvertBytesToShort(byte[] ayIn) {

        return OMconvertBytesToShort(ayIn, 0);
    }

    /** 
     <b>OMconvertBytesToUShort</b> - For converting <tt>byte[]</tt> to 
     <tt>unsigned short</tt>. Big endian representation.
     
     @see OMMisc.OMconvertShortToBytes     
     */
    public static int OMconvertBytesToUShort(byte[] ayIn) {

        return OMconvertBytesToUShort(ayIn, 0);
    }

    /** 
     <b>OMconvertBytesToShort</b> - For converting <tt>byte[]</tt> to 
     <tt>short</tt>. Big endian representation.
     
     @see OMMisc.OMconvertShortToBytes     
     */
    public static short OMconvertBytesToShort(byte[] ayIn, int iOffset) {

        int    iRetVal = 0;

        if (ayIn.Length < 2) {
            throw OMErrors.OMcreate(6, null, "OMconvertBytesToShort");
        }

        // The final short cast restores the sign. Example: FF FE gives -2.
        iRetVal = (short)(iRetVal + (short)((((ayIn[iOffset] + 256) % 256) << 8 ) &
            (0xFF00)));

        iRetVal = iRetVal + (short)((((ayIn[1 + iOffset] + 256) % 256)) & 0x00FF);

        return (short) iRetVal;
    }

    /** 
     <b>OMconvertBytesToUShort</b> - For converting <tt>byte[]</tt> to 
     <tt>unsigned short</tt>. Big endian representation.
     
     @see OMMisc.OMconvertShortToBytes     
     */
    public static int OMconvertBytesToUShort(byte[] ayIn, int iOffset) {

        int iRetVal = 0;

        if (ayIn.Length < 2) {
            throw OMErrors.OMcreate(6, null, "OMconvertBytesToUShort");
        }

        // No sign is kept. Example: FF FE gives 65534.
        iRetVal = iRetVal + ((((ayIn[iOffset] + 256) % 256) << 8) &
            (0xFF00));

        iRetVal = iRetVal + (((ayIn[1 + iOffset] + 256) % 256) & 0x00FF);

        return iRetVal;
    }

    /** 
     <b>OMisReservedField</b> - Determines if the field of an OmneVerse message
     is reserved by the system.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">iField</td>
     <td>
     Field identification number within a message object.
     </td>
     </tr>
     </table>
     
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.
     <pre>
    Code     Condition
    ----     ---------
    6        when iField not in range
     </pre>
     @see OMMessage
     */
    public static bool OMisReservedField(int iField) {

        if (iField < 0 || iField > 65535) {
            throw OMErrors.OMcreate(6, null, "OMisReservedField");
        }

        // Field 0 and fields 32000 to 32767 are reserved. Anything outside 0 to 65535 is an error,
        // not simply "not reserved".
        if (iField == 0) {
            return true;
        }
    
        if (iField >= 32000 && 
                iField <= 32767) {
            return true;
        } 

        return false;
    }

    /** 
     <b>OMsetSynchTimeOut</b> - Sets the timeout interval in milliseconds between
     a call and its return by the <b>OMrequest</b> method. Default is 30000
     milliseconds. The time out period cannot be less than 0.  Whatever value set 
     through this function is used even if set to a higher or lower value through 
     the MML_SYNCH_TIMEOUT environment variable.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">lTimeOut</td>
     <td>
     The number of milliseconds to wait until considering a message synchronous
     request to have failed.  Default value is 30000 milliseconds.
     </td>
     </tr>
     </table>
     
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.
     <pre>
     Code   Condition
     ----   ---------
     6      when lTimeOut less than 0
     </pre>
     @see OMMisc.OMgetSynchTimeOut
     */
    public static void OMsetSynchTimeOut(long lTimeOut) {

        if (lTimeOut < 0) {
            throw OMErrors.OMcreate(6, "OMMisc", "OMsetSynchTimeOut");
        }

        PRI_lSynchTimeOut = lTimeOut;
    }

    /** 
     <b>OMaddNodeInfo</b> - Appends this node device information in a NM object.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oVerse</td>
     <td>
     Reference to this OVNM instance as an OV NODE device.
     </td>
     </tr>
     <tr>
     <td valign="top">sDevice</td>
     <td>
     Name of the node device.
     </td>
     </tr>
     <tr>
     <td valign="top">oNm</td>
     <td>
     Network message object to append device information to.
     </td>
     </tr>
     </table>
     
     @see OMMisc.OMaddFingerPrint
     */
    public static void OMaddNodeInfo(OMNEVerse oVerse, string sDevice, OMNM oNm) {

        OMDeviceInfo    info;
        OMDeviceInfo    transport = null;
        string          transportName;

        DateTime        jan1970        = new DateTime(1970, 1, 1, 0, 0, 0);
        int             iUtcStartTime;
        DateTime        loginDate      = oVerse.OMgetStartTime();

        // The start time is sent as whole seconds since 1970-01-01 UTC, truncated to an int.
        loginDate = loginDate.ToUniversalTime();
        
        iUtcStartTime = (int)(loginDate.Subtract(jan1970).TotalSeconds);

        info          = oVerse.OMgetDeviceInState(sDevice, 8, 6, false);

        oNm.OMaddField(32746);
        oNm.OMaddData(30003, oVerse.OMgetUniqueName());
        oNm.OMaddData(10123, OMMisc.OMgetProcCategory());
        oNm.OMaddData(10045, OMMisc.OMgetEnv("MML_DOMAIN_NAME"));
        oNm.OMaddData(25008, OMMisc.OMgetHostName());
        oNm.OMaddData(20014, OMMisc.OMgetHostAddress());
        oNm.OMaddData(30006, oVerse.OMgetAdminName());
        oNm.OMaddData(10000, sDevice);
        if (info.OMgetRelatedDevice() != null) {
            oNm.OMaddData(10003, info.OMgetRelatedDevice());
        }
        if (info.OMgetCategory() != null) {
            oNm.OMaddData(10122, info.OMgetCategory());
        }
        if (info.OMgetAka() != null) {
            oNm.OMaddData(10002, info.OMgetAka());
        }
        oNm.OMaddData(31204, iUtcStartTime.ToString());
        
        // Component and version lists run in parallel. Each pair goes out as a 31808/31809 field
        // pair in list order.
        for (int i = 0; i < PRI_sVersionList.Count; i++) {
            oNm.OMaddData(31808, (string) PRI_sComponentList[i]);
            oNm.OMaddData(31809, (string) PRI_sVersionList[i]);
        }

        // A type-2 device reports its own addresses, and a type-4 device reports those of its
        // related device. Anything else gets empty address fields.
        if (info.OMgetType() == 2) {

            addTptAddress(info, oNm);

        } else if (info.OMgetType() == 4) {

            if ((transportName = info.OMgetRelatedDevice()) != null) {
                transport = oVerse.OMgetDeviceInState(transportName, 8, 2, false);
            }

            addTptAddress(transport, oNm);

        } else {

            addTptAddress(null, oNm);
        }
    }

    /** 
     <b>addTptAddress</b> - Add transport addresses to network message object.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oInfo</td>
     <td>
     Device information of the transport which may be <b>null</b>.
     </td>
     </tr>
     <tr>
	 <td valign="top">oNm</td>
     <td>
     Network message object to append the transport addresses to.
     </td>
     </tr>
     </table>
     */
    public static void addTptAddress(OMDeviceInfo oInfo, OMNM oNm) {

        if (oInfo != null && oInfo.OMgetType() == 2) {

            OMIODeviceInfo   bio = (OMIODeviceInfo) oInfo;

            // Only IO type 1 adds addresses. Other IO types add no address fields at all.
            if (bio.OMgetIOType() == 1) {

                OMAddress   local = bio.OMgetStreamMeters().OMgetLocalAddress();
                OMAddress   peer  = bio.OMgetStreamMeters().OMgetPeerAddress();

                oNm.OMaddData(31406, local.OMgetAddress());
                oNm.OMaddData(20029, Convert.ToString(local.OMgetPort()));
                oNm.OMaddData(31405, peer.OMgetAddress());
                oNm.OMaddData(20030, Convert.ToString(peer.OMgetPort()));
            }

        } else {

            // When there is no transport, empty fields are still added so the four address fields
            // are always present.
            oNm.OMaddField(31406);
            oNm.OMaddField(31405);
            oNm.OMaddField(20029);
            oNm.OMaddField(20030);
        }
    }


    /* --------------------------------------------------------
     *
     *    Supporting connections utilities
     *
     * --------------------------------------------------------
     */

    /** 
     <b>OMaddFingerPrint</b> - Appends this message with the unique node name
     and the next request/response number.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oVerse</td>
     <td>
     Reference to this OVNM instance as an OV NODE device.
     </td>
     </tr>
     <tr>
     <td valign="top">oNm</td>
     <td>
     Network message object to append the information to.
     </td>
     </tr>
     </table>

     @see OMMisc.OMaddNodeInfo
     */
    public static void OMaddFingerPrint(OMNEVerse oVerse, OMNM oNm) {

        // Both values go under the same field 32747. The receiver relies on their order: unique
        // name first, then the request/response number.
        oNm.OMaddData(32747, oVerse.OMgetUniqueName());
        oNm.OMaddData(32747, Convert.ToString(OMnextRpNum()));

    }

    /** 
     <b>OMcreateDeviceInfoRequest</b> - This creates a message to be sent
     out in preparation for device initialization.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oVerse</td>
     <td>
     Reference to this OVNM instance that was created as an OV NODE device.
     </td>
     </tr>
     <tr>
     <td valign="top">sDevice</td>
     <td>
     Name of the device on this process to do a query for its information 
     for this message.
     </td>
     </tr>
     </table> 
     
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.
     <pre>
     Code    Condition
     ----    ---------
     6       when the device is not an active io device
     7       when the device has no local or peer address
     11      when oVerse or sDevice is null or sDevice is empty
     24      when MML_ENABLE_PACKING or MML_ENABLE_FLOW_CONTROL is not yes or no
     </pre>
     */
    public static OMMessage OMcreateDeviceInfoRequest(OMNEVerse oVerse, string sDevice) {

        OMNM              reqMsg_1 = null;
        OMMessage         message = null;
        
        string            sAka    = null;
        string            env;

        OMIODeviceInfo    ioInfo;
        OMAddress         local, peer;
        DateTime          jan1970;
        int               iStartTime;

        bool              bEnablePacking       = true;
        bool              bEnableFlowControl   = true;

        if (oVerse == null || sDevice == null || sDevice.Length == 0) {
            throw OMErrors.OMcreate(11, "OMMisc","OMcreateDeviceInfoRequest");
        }

        ioInfo = (OMIODeviceInfo) oVerse.OMgetDeviceInState(sDevice, 8, 2, false);

        if (ioInfo == null) {
            throw OMErrors.OMcreate(6, "OMMisc", "OMcreateDeviceInfoRequest");
        }

        jan1970     = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime startTime = oVerse.OMgetStartTime();
        startTime  = startTime.ToUniversalTime();
        iStartTime     = (int)(startTime.Subtract(jan1970).TotalSeconds);

        local = ioInfo.OMgetStreamMeters().OMgetLocalAddress();
        peer = ioInfo.OMgetStreamMeters().OMgetPeerAddress();

        if (local == null || peer == null) {
            throw OMErrors.OMcreate(7, "OMMisc", "OMcreateDeviceInfoRequest");
        }

        // tell ovincd our aka

        reqMsg_1 = new OMNM();

        sAka        = oVerse.OMgetAdminName() + 
                      "@" + OMMisc.OMgetEnv("MML_DOMAIN_NAME");

        reqMsg_1.OMaddData(0, "set_device_aka");

        reqMsg_1.OMaddData(10002, sAka);

        // The sub-messages are chained in a fixed order: aka, category, optional capability, then
        // remote IO info.
        message = reqMsg_1.OMwriteMsg();

        // tell ovincd our category for process grouping
        reqMsg_1 = new OMNM();
    
        reqMsg_1.OMaddData(0, "set_device_category");

        reqMsg_1.OMaddData(10122, 
            OMMisc.OMgetProcCategory());

        message.OMappendMsg(reqMsg_1.OMwriteMsg());

        // Packing and flow control both default to on. Only the exact words "yes" and "no" are
        // accepted, and anything else is error 24.
        if ((env = OMMisc.OMgetEnv("MML_ENABLE_PACKING")) != null) {

            if (env.CompareTo("yes") == 0) {

                bEnablePacking = true;

            } else if (env.CompareTo("no") == 0) {

                bEnablePacking = false;

            } else {
              
                throw OMErrors.OMcreate(24, "OMMisc", "OMcreateDeviceInfoRequest");
            }
        }

        if ((env = OMMisc.OMgetEnv("MML_ENABLE_FLOW_CONTROL")) != null) {
         
            if (env.CompareTo("yes") == 0) {

                bEnableFlowControl = true;

            } else if (env.CompareTo("no") == 0) {

                bEnableFlowControl = false;

            } else {
             
                throw OMErrors.OMcreate(24, "OMMisc", "OMcreateDeviceInfoRequest");
            }
        }

        // The capability message is left out entirely when both options are off.
        if (bEnableFlowControl || bEnablePacking) {

            reqMsg_1 = new OMNM();
    
            reqMsg_1.OMaddData(0, "set_device_capability");

            if (bEnablePacking) {
                reqMsg_1.OMaddData(32733, "packing");
            }

            if (bEnableFlowControl) {
                reqMsg_1.OMaddData(32733, "flow control");
            }

            message.OMappendMsg(reqMsg_1.OMwriteMsg());
        }

        // set this devices remote info in ovincd
        reqMsg_1 = new OMNM();

        reqMsg_1.OMaddData(0, "set_io_device_remote_info");

        reqMsg_1.OMaddData(30100,
            oVerse.OMgetUniqueName());

        reqMsg_1.OMaddData(30103, 
            OMgetProcName());

        reqMsg_1.OMaddData(30110, sDevice);

        reqMsg_1.OMaddData(30101, 
            OMgetHostName());

        reqMsg_1.OMaddData(30102,
            OMgetHostAddress());

        reqMsg_1.OMaddData(30108, 
            Process.GetCurrentProcess().Id.ToString());

        reqMsg_1.OMaddData(30109,
            iStartTime.ToString());

        reqMsg_1.OMaddData(30104, 
            local.OMgetAddress());

        reqMsg_1.OMaddData(30105, 
            peer.OMgetAddress());

        reqMsg_1.OMaddData(30106, 
            local.OMgetPort().ToString());

        reqMsg_1.OMaddData(30107, 
            peer.OMgetPort().ToString());

        message.OMappendMsg(reqMsg_1.OMwriteMsg());

        return message;
    }

    public static OMMessage OMcreateDestroyRequest() {

        OMNM        object_destroy_device = new OMNM();

        object_destroy_device.OMaddData(0, "destroy_device");

        return object_destroy_device.OMwriteMsg();
    }

    /* --------------------------------------------------------
     *
     *    Accessing utilities
     *
     * --------------------------------------------------------
     */

    /** 
     * <b>OMgetSynchTimeOut</b> - Returns the timeout interval in milliseconds between
     * a call and its return. Default is 30 seconds.
     *
     * @see OMMisc.OMsetSynchTimeOut
     * @see OMNEVerse.OMrequest
     */
    public static long OMgetSynchTimeOut() {
        return PRI_lSynchTimeOut;
    }

    /** 
     * <b>OMgetProcName</b> - Returns the current name of the
     * OmneVerse process.
     *
     */
    public static string OMgetProcName() {
        return PRI_sProcName;
    }

    /** 
     * <b>OMgetProcCategory</b> - Returns the category string.
     *
     */
    public static string OMgetProcCategory() {
        return PRI_sCategory;
    }

    /** 
     * <b>OMgetUserName</b> - Returns the user name string.
     *
     */
    public static string OMgetUserName() {
        return PRI_sUserName;
    }

    /** 
     * <b>OMgetProcId</b> - Returns the process identification string.
     *
     */
    public static string OMgetProcId() {
        return PRI_sProcId;
    }

    /** 
     * <b>OMgetProcGroup</b> - Returns list of all threads in this 
     * OmneVerse process.
     *
     */
    public static IList OMgetProcGroup() {

        // Returns a copy taken under the lock, so callers can iterate it while threads are added
        // or removed.
        lock (PRI_oLockObj) {
            return new ArrayList(PRI_oProcGroup);
        }
    }

    /**
     * <b>OMgetMacAddrList</b> - Retrieves list of MAC addresses on local host
     * where each MAC address is a string in the format "AA:BB:CC:DD:EE:FF" as
     * described by the IEEE 802 standard for MAC-48 (48-bit) and EUI-48 
     * (40-bit) node addresses.  Each AA, BB, CC, DD, EE, FF represents a
     * single byte of the MAC address in its hexadecimal format.
     *
     * <br>
     * <br><b><u>Exceptions</u></b><br>
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code   Condition
     * ----   ---------
     * 1009   unexpected error in obtaining local machine MAC addresses
     * </pre>
     */
    public static IList OMgetMacAddrList() {

        IList            addrList = new ArrayList();

        try {

            //
            // For each network interface, get the first valid MAC address.
            //

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces()) {

                IPInterfaceProperties    props;
                PhysicalAddress          paddr;
                string                   smac;

                props    = ni.GetIPProperties();
                paddr    = ni.GetPhysicalAddress();

                if (paddr != null) {

                    smac = paddr.ToString();

                    // Only addresses of exactly 12 hex digits (6 bytes) are listed. Interfaces
                    // with an empty or other-length address are skipped.
                    if (smac != null && smac.Length == 12) {

                        addrList.Add(convertMac(smac));
                    }
                }
            }

        } catch (Exception) {

            throw OMErrors.OMcreate(1009, "OMMisc", "OMgetMacAddrList");

        }

        return addrList;
    }

    /**
     * <b>OMgetMacAddress</b> - Retrieves the first valid MAC address for a
     * network interface on this machine whose IP address matches a valid
     * IP address for this machine.  The MAC address is returned as a string
     * in the format "AA:BB:CC:DD:EE:FF" as described by the IEEE 802 standard
     * for MAC-48 (48-bit) and EUI-48 (40-bit) node addresses.  Each AA, BB, CC,
     * DD, EE, FF represents a single byte of the MAC address in its hexadecimal
     * format.
     *
     * <br>
     * <br><b><u>Parameters</u></b><br>
     * <table border=1 cellpadding=5>
     * <tr bgcolor="lightblue">
     * <td align="center"><b>Name</td>
     * <td align="center"><b>Description</td>
     * </tr>
     * <tr>
     * <td valign="top">sMachine</td>
     * <td>
     * A valid IP address on this machine for which to obtain the corresponding
     * valid MAC address.
     * </td>
     * </tr>
     * </table>
     * 
     * <br><b><u>Exceptions</u></b><br>
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code   Condition
     * ----   ---------
     * 11     when either of sMachine is null or length of string is 0
     * 1009   unexpected error in obtaining local machine MAC addresses
     * </pre>
     */
    public static string OMgetMacAddress(string sMachine) {

        string            mac = null;

        if (sMachine == null || sMachine.Length == 0) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMgetMacAddress");
        }

        try {

            //
            // For each network interface, get the first valid address.
            //

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces()) {

                IPInterfaceProperties    props;
                PhysicalAddress          paddr;

                props    = ni.GetIPProperties();
                paddr    = ni.GetPhysicalAddress();

                foreach(UnicastIPAddressInformation addr in props.UnicastAddresses) {

                    // Matches the text form of the address exactly. The first interface with a
                    // match wins, and no match returns null.
                    if (addr.Address.ToString().CompareTo(sMachine) == 0) {

                        return convertMac(paddr.ToString());
                    }
                }
            }

        } catch (Exception) {

            throw OMErrors.OMcreate(1009, "OMMisc", "OMgetMacAddress");

        }

        return null;
    }

    /* return smac as string in format "AA:BB:CC:DD:EE:FF" as described by
     * the IEEE 802 standard for MAC-48 (48-bit) and EUI-48 (40-bit) node
     * addresses.  Each AA, BB, CC, DD, EE, FF represents a single byte in
     * its hexadecimal format.  So if the MAC address is "0014A50E5500" as
     * a string and not in the format described above, convert it to
     *
     *     "00:14:A5:0E:55:00" (without double ")
     */
    private static string convertMac(string sMac) {

        if (sMac.Length != 12) {
            return sMac;
        }

        char[]    source;
        string    mac;

        source    = sMac.ToUpper().ToCharArray();
        mac       = new string(source, 0, 2) + ":" + new string(source, 2, 2) + 
                    ":" + new string(source, 4, 2) + ":" + new string(source, 6, 2) + 
                    ":" + new string(source, 8, 2) + ":" + new string(source, 10, 2);
        return mac;
    }

    /** OMgetVersion ()
     *
     *      Returns the version of this OVNM.
     *
     */
    public static string OMgetVersion() {

        StringBuilder    version = new StringBuilder();
        int        maxTabs = 0;

        for (int i = 0; i < PRI_sComponentList.Count; i++) {

            string    comp = (string) PRI_sComponentList[i];

            if (comp.Length > maxTabs) {

                maxTabs = comp.Length;
            }
        }

        // Every name is left-padded to the longest name plus two spaces, so the colons line up.
        maxTabs += 2;

        for (int i = 0; i < PRI_sComponentList.Count; i++) {

            string    comp = (string) PRI_sComponentList[i];

            if (comp.Length < maxTabs) {

                for (int j = 0; j < maxTabs-comp.Length; j++) {

                    version.Append(" ");
                }
            }

            version.Append(comp);
            version.Append(" : ");
            version.Append((string) PRI_sVersionList[i]);
            version.Append("\n");
        }

        return version.ToString();
    }

    /** OMappendVersion (string component, string version)
     *
     *      Appends the version of sComponent.
     *
     */
    public static void OMappendVersion(string sComponent, string sVersion) {

        if (sComponent == null || sComponent.Length == 0 ||
            sVersion == null || sVersion.Length == 0) {

                throw OMErrors.OMcreate(6, null, "OMappendVersion");
        }

        // A known component has its version replaced in place, keeping both lists the same length
        // and order.
        for (int i = 0; i < PRI_sComponentList.Count; i++) {

            if (((string) PRI_sComponentList[i]).CompareTo(sComponent) == 0) {
                
                PRI_sVersionList.RemoveAt(i);
                PRI_sVersionList.Insert(i, sVersion);

                return;
            }
        }

        PRI_sComponentList.Add(sComponent);
        PRI_sVersionList.Add(sVersion);
    }

    /** 
     <b>OMgetFmtTime</b> - Returns a <tt>string</tt> value representing the 
     date and or time for a time object given in a specified format.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oDate</td>
     <td>
     Time object to convert from.
     </td>
     </tr>
     <tr>
     <td valign="top">iFmt</td>
     <td>
     Code to indicate the format of the string returned. 
     Possibilities are:
     - 1 (YYYY-MM-DD)
     - 2 (YYYYMMDD)
     - 3 (HH:MM:SS)
     - 4 (HHMMSS)
     - 5 as 2 but UTC time
     - 6 as 4 but UTC time
     - 7 Seconds since January 1, 1970 UTC
     - 8 DayName MonthName DD HH:MM:SS YYYY
     - 9 as 8 but UTC time
     Any other code returns an empty string.
     </td>
     </tr>
     </table>
     */
    public static string OMgetFmtTime(DateTime oDate, int iFmt) {

        DateTime          utcDate;
        StringBuilder     utcTime = new StringBuilder();

        GregorianCalendar gCalendar = null;
        string            strDay = null;
        string            strMonth = null;
        string            strDate = null;
        string            strHour = null;
        string            strMin = null;
        string            strSec = null;
    
        int               eDays;
        int               eMonths;

        int               iValue = 0;
        long              lEpoch = 0;

        switch (iFmt) {

        case 1:

            iValue = oDate.Year;
            utcTime.Append(iValue);
            utcTime.Append("-");

            iValue = oDate.Month;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);
            utcTime.Append("-");

            iValue = oDate.Day;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 2:

            iValue = oDate.Year;
            utcTime.Append(iValue);

            iValue = oDate.Month;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            iValue = oDate.Day;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 3:

            iValue = oDate.Hour;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);
            utcTime.Append(":");

            iValue = oDate.Minute;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);
            utcTime.Append(":");

            iValue = oDate.Second;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 4:

            iValue = oDate.Hour;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            iValue = oDate.Minute;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            iValue = oDate.Second;
            if (iValue < 10) {
                    utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 5:

            utcDate = oDate.ToUniversalTime();

            iValue = utcDate.Year;
            utcTime.Append(iValue);

            iValue = utcDate.Month;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);
    
            iValue = utcDate.Day;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 6:

            utcDate = oDate.ToUniversalTime();

            iValue = utcDate.Hour;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            iValue = utcDate.Minute;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            iValue = utcDate.Second;
            if (iValue < 10) {
                utcTime.Append("0");
            }
            utcTime.Append(iValue);

            break;

        case 7:

            // Format 7: whole seconds since 1970-01-01 UTC, truncated.
            lEpoch = oDate.ToUniversalTime().Ticks;
            // Ticks count 100 ns units from 0001-01-01; 621355968000000000 ticks is 1970-01-01
            // UTC, and dividing by 10,000,000 gives whole seconds since then. Example:
            // 621355968000000000 + 15,000,000 ticks gives "1".
            lEpoch -= 621355968000000000L;
            lEpoch /= 10000000L;

            utcTime.Append(Convert.ToString(lEpoch));

            break;

        case 8:

            gCalendar = new GregorianCalendar();
            gCalendar.CalendarType = GregorianCalendarTypes.USEnglish;

            // DayOfWeek numbers Sunday as 0, so case 0 maps to "Sun".
            eDays   = (int)gCalendar.GetDayOfWeek(oDate);
            switch (eDays) {

            case 1:
                strDay = "Mon";
                break;

            case 2:
                strDay = "Tue";
                break;

            case 3:
                strDay = "Wed";
                break;

            case 4:
                strDay = "Thu";
                break;

            case 5:
                strDay = "Fri";
                break;

            case 6:
                strDay = "Sat";
                break;

            case 0:
                strDay = "Sun";
                break;

            default:
                break;
            }

            eMonths = gCalendar.GetMonth(oDate);
            switch (eMonths) {

            case 1:
                strMonth = "Jan";
                break;

            case 2:
                strMonth = "Feb";
                break;

            case 3:
                strMonth = "Mar";
                break;

            case 4:
                strMonth = "Apr";
                break;

            case 5:
                strMonth = "May";
                break;

            case 6:
                strMonth = "Jun";
                break;

            case 7:
                strMonth = "Jul";
                break;

            case 8:
                strMonth = "Aug";
                break;

            case 9:
                strMonth = "Sep";
                break;

            case 10:
                strMonth = "Oct";
                break;

            case 11:
                strMonth = "Nov";
                break;

            case 12:
                strMonth = "Dec";
                break;

            default:
                break;
            }

            strDate = Convert.ToString(gCalendar.GetDayOfMonth(oDate));
            if (strDate.Length == 1) {
                strDate = "0" + strDate;
            }

            strHour = Convert.ToString(gCalendar.GetHour(oDate));
            if (strHour.Length == 1) {
                strHour = "0" + strHour;
            }

            strMin = Convert.ToString(gCalendar.GetMinute(oDate));
            if (strMin.Length == 1) {
                strMin = "0" + strMin;
            }

            strSec = Convert.ToString(gCalendar.GetSecond(oDate));
            if (strSec.Length == 1) {
                strSec = "0" + strSec;
            }

            utcTime.Append(strDay + " " + strMonth + " " +
                strDate + " " + strHour + ":" + strMin + 
                ":" + strSec + " " + 
                gCalendar.GetYear(oDate).ToString());

            break;

        case 9:

            utcDate = oDate.ToUniversalTime();

            gCalendar = new GregorianCalendar();
            gCalendar.CalendarType = GregorianCalendarTypes.USEnglish;

            eDays   = (int)gCalendar.GetDayOfWeek(utcDate);
            switch (eDays) {

            case 1:
                strDay = "Mon";
                break;

            case 2:
                strDay = "Tue";
                break;

            case 3:
                strDay = "Wed";
                break;

            case 4:
                strDay = "Thu";
                break;

            case 5:
                strDay = "Fri";
                break;

            case 6:
                strDay = "Sat";
                break;

            case 0:
                strDay = "Sun";
                break;

            default:
                break;
            }

            eMonths = gCalendar.GetMonth(utcDate);
            switch (eMonths) {

            case 1:
                strMonth = "Jan";
                break;

            case 2:
                strMonth = "Feb";
                break;

            case 3:
                strMonth = "Mar";
                break;

            case 4:
                strMonth = "Apr";
                break;

            case 5:
                strMonth = "May";
                break;

            case 6:
                strMonth = "Jun";
                break;

            case 7:
                strMonth = "Jul";
                break;

            case 8:
                strMonth = "Aug";
                break;

            case 9:
                strMonth = "Sep";
                break;

            case 10:
                strMonth = "Oct";
                break;

            case 11:
                strMonth = "Nov";
                break;

            case 12:
                strMonth = "Dec";
                break;

            default:
                break;
            }

            strDate = Convert.ToString(gCalendar.GetDayOfMonth(utcDate));
            if (strDate.Length == 1) {
                strDate = "0" + strDate;
            }

            strHour = Convert.ToString(gCalendar.GetHour(utcDate));
            if (strHour.Length == 1) {
                strHour = "0" + strHour;
            }

            strMin = Convert.ToString(gCalendar.GetMinute(utcDate));
            if (strMin.Length == 1) {
                strMin = "0" + strMin;
            }

            strSec = Convert.ToString(gCalendar.GetSecond(utcDate));
            if (strSec.Length == 1) {
                strSec = "0" + strSec;
            }

            utcTime.Append(strDay + " " + strMonth + " " +
                strDate + " " + strHour + ":" + strMin + 
                ":" + strSec + " " + 
                gCalendar.GetYear(utcDate).ToString());

            break;

        default:

            break;
        }

        return utcTime.ToString();
    }

    /* --------------------------------------------------------
     *
     *    Modifying utilities
     *
     * --------------------------------------------------------
     */      
    /** 
     * <b>OMsetProcName</b> - Sets the internal name of this 
     * OmneVerse process.
     *
     * <br><b><u>Exceptions</u></b><br>
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 11      when sProcName is null
     * </pre>
     */
    public static void OMsetProcName(string sProcName) {

        if (sProcName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMsetProcName");
        }

        PRI_sProcName = sProcName;
    }

    /** 
     * <b>OMsetProcCategory</b> - Sets the category string for this 
     * OmneVerse process.  The value given in sCategory may not
     * necessarily be honored by the OVNS if it is restricted by
     * some configuration file. See OVNS Administrator's Guide for more
     * information.
     *
     * <br><b><u>Exceptions</u></b><br>
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 11      when sCategory is null
     * </pre>
     */
    public static void OMsetProcCategory(string sCategory) {

        if (sCategory == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMsetProcCategory");
        }

        PRI_sCategory = sCategory;
    }

    /** 
     * <b>OMsetUserName</b> - Sets the user name string.
     *
     * <br><b><u>Exceptions</u></b><br>
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 11      when sUserName is null
     * </pre>
     */
    public static void OMsetUserName(string sUserName) {

        if (sUserName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMsetUserName");
        }

        PRI_sUserName = sUserName;
    }

    /** 
     * <b>OMsetProcId</b> - Set the process id for this OmneVerse process.
     *
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 7       when sProcId is null
     * </pre>
     * @see OMMisc#OMgetProcId
     */
    public static void OMsetProcId(string sProcId) {

        if (sProcId == null) {
            throw OMErrors.OMcreate(7, "OMMisc", "OMsetProcId");
        }

        PRI_sProcId = sProcId;
    }

    /** 
     * <b>OMsetProcGroup</b> - Set the process group, a collection of <tt>
     * Thread(s)</tt>, for this OmneVerse process.
     *
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 11      when oProcGroup is null
     * </pre>
     */
    public static void OMsetProcGroup(ArrayList oProcGroup) {

        if (oProcGroup == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMsetProcGroup");
        }

        lock (PRI_oLockObj) {
            PRI_oProcGroup = oProcGroup;
        }
    }

    /** 
     * <b>OMaddToProcGroup</b> - Add a thread to the process group of this 
     * OmneVerse process.
     *
     * @see OMMisc.OMremoveFromProcGroup
     * @see OMMisc.OMgetProcGroup
     * @see OMMisc.OMsetProcGroup
     */
    public static void OMaddToProcGroup(Thread oThread) {

        lock (PRI_oLockObj) {
            PRI_oProcGroup.Add(oThread);
        }
    }
 
    /** 
     * <b>OMremoveFromProcGroup</b> - Remove the reference to this thread from 
     * the process group of this OmneVerse process.
     *
     * @see OMMisc.OMaddToProcGroup
     * @see OMMisc.OMgetProcGroup
     * @see OMMisc.OMsetProcGroup
     */
    public static void OMremoveFromProcGroup(Thread oThread) {

        lock (PRI_oLockObj) {
            PRI_oProcGroup.Remove(oThread);
        }
    }

    /** 
     <b>OMsetEnv</b> - This method sets internal map of environment 
     key value(s).  Modifies value if given environment key previously existed.
     
    
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">sEnvName</td>
     <td>
     Environment variable key to be set.
     </td>
     </tr>
     <tr>
     <td valign="top">sEnvValue</td>
     <td>
     Environment value for given environment variable key.
     </td>
     </tr>
     </table>

     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.

    <pre>
     Code   Condition
     ----   ---------
     11     when sEnvName or sEnvValue is null
     </pre>

     @see OMMisc.OMunsetEnv
     @see OMMisc.OMgetEnv
     */
    public static void OMsetEnv(string sEnvName, string sEnvValue) {

        OMsetEnv(DEF_ENV_KEY, sEnvName, sEnvValue);
    }

    /** 
     * <b>OMsetEnv</b> - This method sets an environment variable and its 
     * associated value in the environment map kept under the given
     * environment key.  Modifies the value if the variable existed.
     *
     * <br>
     * <br><b><u>Parameters</u></b><br>
     * <table border=1 cellpadding=5>
     * <tr bgcolor="lightblue">
     * <td align="center"><b>Name</td>
     * <td align="center"><b>Description</td>
     * </tr>
     * <tr>
     * <td valign="top">sEnvKey</td>
     * <td>
     * Environment key for this environment variable.
     * </td>
     * </tr>
     * <tr>
     * <td valign="top">sEnvName</td>
     * <td>
     * The name of the environment variable to set.
     * </td>
     * </tr>
     * <tr>
     * <td valign="top">sEnvValue</td>
     * <td>
     * The value of the environment variable.
     * </td>
     * </tr>
     * </table>
     */
    public static void OMsetEnv(string sEnvKey, string sEnvName, string sEnvValue) {

        IDictionary            oMap;

        if (sEnvKey == null || sEnvName == null || sEnvValue == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMsetEnv");
        }

        lock (PRI_oEnvMap) {

            oMap = (IDictionary)PRI_oEnvMap[sEnvKey];

            if (oMap == null) {
                oMap = new Hashtable();
                PRI_oEnvMap[sEnvKey] = oMap;
            }

            // The process environment is copied in before the first write to the "system" map, so
            // a later lazy load cannot overwrite or collide with this value.
            if (!PRI_bEnvLoaded && sEnvKey.CompareTo(DEF_ENV_KEY) == 0) {
                loadEnv(sEnvKey);
            }

            // Removing first makes the Add a replace rather than a duplicate-key error.
            if (oMap.Contains(sEnvName)) {
                oMap.Remove(sEnvName);
            }

            oMap.Add(sEnvName, sEnvValue);
        }
    }

    /** 
     <b>OMunsetEnv</b> - This method removes an environment variable using
     the system key.
         
     @see OMMisc#OMsetEnv
     */
    public static void OMunsetEnv(string sEnvName) {

        OMunsetEnv(DEF_ENV_KEY, sEnvName);
    }

    /** 
     <b>OMunsetEnv</b> - This method removes an environment variable
     using the given environment key.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">sEnvKey</td>
     <td>
     The key that the environment map is keyed under.
     </td>
     </tr>
     <tr>
     <td valign="top">sEnvName</td>
     <td>
     Environment variable name to be removed.
     </td>
     </tr>
     </table>
     */
    public static void OMunsetEnv(string sEnvKey, string sEnvName) {

        IDictionary    oMap;

        if (sEnvKey == null || sEnvName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMunsetEnv");
        }

        lock (PRI_oEnvMap) {

            oMap = (IDictionary)PRI_oEnvMap[sEnvKey];

            if (oMap == null) {
                throw OMErrors.OMcreate(11, "OMMisc", "OMunsetEnv");
            }

            if (oMap[sEnvName] != null) {

                oMap.Remove(sEnvName);
        
                // An emptied map under another key is dropped. The "system" map stays even when
                // empty.
                if (oMap.Count == 0 && sEnvKey.CompareTo(DEF_ENV_KEY) != 0) {

                    PRI_oEnvMap.Remove(sEnvKey);
                }

            } else {
    
                // Removing a name that is not set is error 7, not a silent no-op.
                throw OMErrors.OMcreate(7, "OMMisc", "OMunsetEnv");
            }
        }
    }

    /** 
     * <b>OMgetEnvList</b> - Returns environment keys found
     */
    public static IList OMgetEnvList() {
        return new ArrayList(PRI_oEnvMap.Keys);
    }
    
    /** 
     * <b>OMgetEnv</b> - Retrieves value of given environment variable using
     * the system environment key.
     * 
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 1003    when the user does not have permissions to obtain the parent
     *         processes environment
     * 11      when sEnvName is null
     * </pre>
     * @see OMMisc#OMsetEnv
     * @see OMMisc#OMunsetEnv
     */
    public static string OMgetEnv(string sEnvName) {

        return OMgetEnv(DEF_ENV_KEY, sEnvName);
    }

    /** 
     * <b>OMgetEnv</b> - Retrieves value of given environment variable from
     * the environment map kept under the given environment key.
     *
     * <tt>OMException</tt> is thrown when the following conditions are met.
     * <pre>
     * Code    Condition
     * ----    ---------
     * 1003    when the user does not have permissions to obtain the parent
     *         processes environment
     * 11      when any arguments are null
     * </pre>
     * @see OMMisc#OMsetEnv
     * @see OMMisc#OMunsetEnv
     */
    public static string OMgetEnv(string sEnvKey, string sEnvName) {

        IDictionary    oMap;
        string         value;

        if (sEnvKey == null || sEnvName == null) {
            throw OMErrors.OMcreate(11, "OMMisc", "OMgetEnv");
        }

        lock (PRI_oEnvMap) {

            oMap = (IDictionary)PRI_oEnvMap[sEnvKey];

            // An unknown key returns null instead of failing.
            if (oMap == null) {
                return null;
            }

            if (!PRI_bEnvLoaded && sEnvKey.CompareTo(DEF_ENV_KEY) == 0) {
                loadEnv(sEnvKey);
            }

            try {
                value    = (string)oMap[sEnvName];
                // The internal "unset" marker text reads back as null, so a variable can be
                // present yet report no value.
                if (value != null && value.CompareTo(PRI_sUnsetEnvVal) == 0) {
                    return null;
                }
                return value;
            } catch (SecurityException) {
                throw OMErrors.OMcreate(1003, "OMMisc", "OMgetEnv");
            } 
            catch (ArgumentException) {
                throw OMErrors.OMcreate(11, "OMMisc", "OMgetEnv");
            }

        }
    }

    /** 
     * <b>OMgetHostName</b> - Retrieves the machine name of where this 
     * OmneVerse process is running.
     *
     * @see OMMisc#OMgetHostAddress
     */
    public static string OMgetHostName() {
        string    host = null;

        if (OMMisc.OMisEnvYes("MML_TRACE_HOSTNAME")) {
            OMMisc.OMtrace("DNS GetHostName -> ");
        }

        host = Dns.GetHostName();

        if (OMMisc.OMisEnvYes("MML_TRACE_HOSTNAME")) {
            OMMisc.OMtrace("DNS GetHostName <- " + host);
        }

        return host;
    }

    /** 
     * <b>OMgetHostAddress</b> - Retrieves the first IPv4 address
     * of this machine in dot notation.
     *
     * @see OMMisc#OMgetHostName
     */
    public static string OMgetHostAddress() {

        // Resolves the host again on every call and keeps the result. Only the first IPv4 address
        // is returned, or null if there is none.
        PRI_oHostEntry = OMgetHostEntry(OMgetHostName());

        for (int i = 0; i < PRI_oHostEntry.AddressList.Length; i++) {
            if (PRI_oHostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork) {
                return PRI_oHostEntry.AddressList[i].ToString();
            }
        }

        return null;

    }

    /* --------------------------------------------------------
     *
     *    Logging utilities
     *
     * --------------------------------------------------------
     */      
    /** 
     <b>OMlog</b> - Passes the message to the log object if any.  The
     message is also traced when logging to trace sink is enabled.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">sLogMessage</td>
     <td>
     The message to write to log.
     </td>
     </tr>
     </table>
     */
    public static void OMlog(string sLogMessage) {

        // Logger failures never reach the caller. Tracing of the message still happens afterwards.
        if (PRI_oLogger != null) {

            try {
                PRI_oLogger.OMlog(sLogMessage);
            } catch (Exception) {

                // ignore all exceptions per logging contract as error in
                // logging invovkation should not throw exception back
                // to caller.  Logging is invisible to caller.

            }
        }

        if (PRI_bLogIsTraced) {
            OMtrace(sLogMessage);
        }
    }

    /** 
     <b>OMcloseLog</b> - Closes the log object and removes it as the designated
     logger for messages.
     
     @see OMMisc#OMsetLogger
     */
    public static void OMcloseLog() {

        if (PRI_oLogger != null) {

            try {
                PRI_oLogger.OMclose();
            } catch (OMException) {
            }
        }

        PRI_oLogger = null;
    }

    /** 
     <b>OMlogNet</b> - Requests log object if any to log network activity.  
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oLogNM</td>
     <td>
     The network message to record.
     </td>
     </tr>
     @see OMLogger
     </table>
     */
    public static void OMlogNet(OMNM oLogNM) {

        if (PRI_oLogger != null) {

            try {
                PRI_oLogger.OMlogNet(oLogNM);
            } catch (OMException) {

                // ignore all exceptions per logging contract as error in
                // logging invovkation should not throw exception back
                // to caller.  Logging is invisible to caller.
            }
        }
    }

    /** 
     <b>OMsetLogger</b> - Requests given log object to be the designated logger
     for this OmneVerse process.  Logging event messages are passed to logger
     through the <tt>OMMisc.OMlog(string logMessage)</tt> and 
     <tt>OMMisc.OMlogNet(OMNM logNM)</tt>.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oLogger</td>
     <td>
     Log object to use for logging events, or null for no log object.
     </td>
     </tr>
     
     @see OMMisc.OMlog
     @see OMMisc.OMlogNet
     @see OMLogger
     </table>
     */
    public static void OMsetLogger(OMLogger oLogger) {

        PRI_oLogger = oLogger;
    }

    /** 
     <b>OMgetLogger</b> - Returns the current object that receives logging 
     events messages.  Can be null if <tt>OMMisc.OMsetLogger</tt> was never 
     called with a non-null object.

     @see OMMisc.OMsetLogger
     @see OMMisc.OMlog    
     */
    public static OMLogger OMgetLogger() {

        return PRI_oLogger;
    }

    /** 
     <b>OMcreateAuthRequest</b> - For creating an authentication request
     message.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">sAuthName </td>
     <td>
     Name of service that the request is to be authenticated with.
     </td>
     </tr>
     </table>
     */
    public static OMMessage OMcreateAuthRequest(string sAuthName) {

        byte[]    ayLen, ayData;
        int       iData;
        OMAddress oAddr;

        oAddr = OMResolver.OMresolveAddrType(sAuthName);

        sAuthName = oAddr.OMgetName();

        // Layout: 2 tag bytes, a 2-byte big-endian length, then one byte per char. Example: "ab"
        // gives tag, 00 02, 61 62. Chars above 255 keep only their low byte.
        ayLen     = OMconvertUShortToBytes(sAuthName.Length);

        // 2 bytes tag + 2 bytes length + payload
        ayData    = new byte[4 + sAuthName.Length];

        ayData[0] = OMTags.AUTH_REQUEST[0];
        ayData[1] = OMTags.AUTH_REQUEST[1];
        ayData[2] = ayLen[0];
        ayData[3] = ayLen[1];

        for (iData = 0; iData < sAuthName.Length; iData++) {
            ayData[4 + iData] = (byte)sAuthName[iData];
        }

        return new OMMessage(ayData);
    }

    /** 
     <b>OMverifyAuthResponse</b> - For verifying an authentication response 
     message.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oMsg</td>
     <td>
     Message to be received as an authentication response.
     </td>
     </tr>
     </table>
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.
     <pre>
     Code    Condition
     ----    ---------
     1001    when oMsg is null  
     </pre>
     */
    public static bool OMverifyAuthResponse(OMMessage oMsg) {

        byte[]    ayData;

        if (oMsg == null) {
            throw OMErrors.OMcreate(1001, "OMMisc", "OMverifyAuthResponse");
        }

        ayData = oMsg.OMgetData();

        // Accepted only when the message is exactly the 2-byte "yes" reply.
        if (oMsg.OMgetMsgLen() == 2 && 
            ayData[0] == OMTags.AUTH_REPLY_YES[0] &&
            ayData[1] == OMTags.AUTH_REPLY_YES[1]) {

            return true;
        }

        return false;
    }

    /** 
     <b>OMverifyAuthRequest</b> - For verifying an authentication request 
     message.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">oMsg</td>
     <td>
     Message to be received as an authentication request.
     </td>
     </tr>
     <td valign="top">asAuthNames</td>
     <td>
     List of names of services that authentication messages can be accepted 
     with.
     </td>
     </tr>
     </table>
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following conditions are met.
     <pre>
     Code    Condition
     ----    ---------
     1001    when oMsg is null   
     </pre>
     */
    public static bool OMverifyAuthRequest(OMMessage oMsg, string[] asAuthNames) {

        byte[]    ayData;
        int       iName, iLen;

        if (oMsg == null) {
            throw OMErrors.OMcreate(1001, "OMMisc", "OMverifyAuthRequest");
        }

        ayData = oMsg.OMgetData();

        if (ayData[0] != OMTags.AUTH_REQUEST[0] || 
            ayData[1] != OMTags.AUTH_REQUEST[1]) {

            return false;
        }

        // The length comes from bytes 2 and 3. A name matches only when both its length and its
        // decoded text are equal.
        iLen = OMconvertBytesToUShort(ayData, 2);

        // 2 bytes tag + 2 bytes length
        for (iName = 0; iName < asAuthNames.Length; iName++) {
            if (iLen == asAuthNames[iName].Length && 
                OMtoString(ayData, 4, iLen).CompareTo(asAuthNames[iName]) == 0) {

                return true;
            }
        }

        return false;
    }

    /** 
     <b>OMcreateAuthResponse</b> - For creating an authentication response 
     message.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">bVerified</td>
     <td>
     Designates authentication success status.
     </td>
     </tr>
     </table>     
     */
    public static OMMessage OMcreateAuthResponse(bool bVerified) {

        byte[]    ayData = new byte[2];

        if (bVerified) {

            ayData[0] = OMTags.AUTH_REPLY_YES[0];
            ayData[1] = OMTags.AUTH_REPLY_YES[1];

        } else {

            ayData[0] = OMTags.AUTH_REPLY_NO[0];
            ayData[1] = OMTags.AUTH_REPLY_NO[1];
        }

        return new OMMessage(ayData);
    }

    /**
     * <b>OMaddToHostsBlackList</b> - Adds a host to the black list if it is not
     * already there.  A black list is a list of host names that are not OK
     * to talk to.
     *
     * Use <code>OMMisc.OMclearHostsBlackList</code> to reset all the hosts
     * to white.
     *
     * @see OMMisc#OMclearHostsBlackList
     * @see OMMisc#OMdeleteFromHostsBlackList
     * @see OMMisc#OMgetHostsBlackList
     * @see OMMisc#OMisInHostsBlackList
     */
    public static void OMaddToHostsBlackList(string sHost) {

        // The list reference is captured once and used as the lock object for every black-list
        // operation.
        ArrayList      hostsBlackList = PRI_oHostsBlackList;

        lock (hostsBlackList) {

            // Host names match exactly and case-sensitively. A host already listed keeps its
            // original add time.
            for (int i = 0, end = PRI_oHostsBlackList.Count; i < end; i++) {

                if (((OMBlackHost)PRI_oHostsBlackList[i]).OMgetHost().
                    CompareTo(sHost) == 0) {

                    return;
                }
            }

            if (OMMisc.OMisEnvYes("MML_TRACE_BLACK_LISTING")) {
                OMMisc.OMtrace("adding " + sHost + " to black list");
            }

            PRI_oHostsBlackList.Add(new OMBlackHost(sHost));
        }
    }

    /**
     * <b>OMdeleteFromHostBlackList</b> - Deletes host from black list.
     *
     * @see OMMisc#OMclearHostsBlackList
     * @see OMMisc#OMaddToHostsBlackList
     * @see OMMisc#OMgetHostsBlackList
     * @see OMMisc#OMisInHostsBlackList
     */
    public static void OMdeleteFromHostsBlackList(string sHost, bool bPurge) {

        OMBlackHost    host;
        ArrayList      hostsBlackList = PRI_oHostsBlackList;

        lock (hostsBlackList) {

            for (int i = 0, end = PRI_oHostsBlackList.Count; i < end; i++) {

                host = (OMBlackHost)PRI_oHostsBlackList[i];

                if (host.OMgetHost().CompareTo(sHost) == 0) {

                    if (OMMisc.OMisEnvYes("MML_TRACE_BLACK_LISTING")) {

                        if (bPurge) {

                            OMMisc.OMtrace("purging " + sHost + " from black list");

                        } else {

                            OMMisc.OMtrace("deleting " + sHost + " from black list");
                        }
                    }

                    PRI_oHostsBlackList.Remove(host);

                    break;
                }
            }
        }
    }

    /**
     * <b>OMisInHostsBlackList</b> - Determines if a host is in the black list.
     *
     * @see OMMisc#OMclearHostsBlackList
     * @see OMMisc#OMaddToHostsBlackList
     * @see OMMisc#OMdeleteFromHostsBlackList
     * @see OMMisc#OMgetHostsBlackList
     */
    public static bool OMisInHostsBlackList(string sHost) {

        OMBlackHost    host;
        long           curTime, checkTime;
        ArrayList      hostsBlackList = PRI_oHostsBlackList;

        lock (hostsBlackList) {

            for (int i = 0, end = PRI_oHostsBlackList.Count; i < end; i++) {

                host = (OMBlackHost)PRI_oHostsBlackList[i];

                if (host.OMgetHost().CompareTo(sHost) == 0) {

                    curTime = DateTime.Now.ToUniversalTime().Ticks;
                    // Converts now to milliseconds since 1970-01-01 UTC (ticks minus the epoch
                    // offset, then divided by 10,000 ticks per millisecond), the same unit the
                    // entry's add time is compared in.
                    curTime -= 621355968000000000L;
                    curTime /= 10000L;
                    checkTime = getBlackListTimeOut();

                    // An entry stays blocked while its age is under the timeout. Once that much
                    // time has passed, the first lookup removes it and reports the host as not
                    // blocked.
                    if ((curTime - host.OMgetAddMillis()) < checkTime) {

                        // increment counter for statistical purposes
                        host.OMinc();
                        return true;

                    } else {

                        // host is out of black list time
                        OMdeleteFromHostsBlackList(sHost, true);
                        return false;
                    }
                }
            }
        }

        return false;
    }

    private static long getBlackListTimeOut() {

        string        env;
        long          checkTime;

        if ((env = OMMisc.OMgetEnv("MML_BLACK_LIST_TIMEOUT")) != null) {

            // The value is in milliseconds. A negative value falls back to the default of 1800000
            // (30 minutes). Zero makes every entry expire on its next lookup.
            checkTime = Convert.ToInt32(env);

            if (checkTime < 0) {

                checkTime = OMMisc.DEF_BLACK_HOST_TIMEOUT;
            }

        } else {

            checkTime = OMMisc.DEF_BLACK_HOST_TIMEOUT;
        }

        return checkTime;
    }

    /**
     * <b>OMclearHostsBlackList</b> - Clear hosts in black list.
     *
     * @see OMMisc#OMaddToHostsBlackList
     * @see OMMisc#OMdeleteFromHostsBlackList
     * @see OMMisc#OMisInHostsBlackList
     * @see OMMisc#OMgetHostsBlackList
     */
    public static void OMclearHostsBlackList() {

        ArrayList      hostsBlackList = PRI_oHostsBlackList;

        lock (hostsBlackList) {

            PRI_oHostsBlackList.Clear();
        }
    }

    /**
     * <b>OMgetHostsBlackList</b> - Gets list of hosts in black list.  It is
     * a copy to the list and so changes to the returned list do not affect
     * the black list use by this OmneVerse process.
     *
     * @see OMMisc#OMaddToHostsBlackList
     * @see OMMisc#OMdeleteFromHostsBlackList
     * @see OMMisc#OMisInHostsBlackList
     * @see OMMisc#OMclearHostsBlackList
     */
    public static IList OMgetHostsBlackList() {

        ArrayList      hostsBlackList = PRI_oHostsBlackList;

        lock (hostsBlackList) {

            return new ArrayList(PRI_oHostsBlackList);
        }
    }

    /** 
     <b>OMpause</b> - Causes thread to sleep a number of milliseconds.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">lMillis</td>
     <td>
     The time in milliseconds to sleep.
     </td>
     </tr>
     </table>
     */
    public static void OMpause(long lMillis) {

        try {
            // TimeSpan takes 100 ns ticks, so 10000 ticks make one millisecond.
            Thread.Sleep(new TimeSpan(10000 * lMillis));

        } catch (ThreadInterruptedException e) {

            // nothing we can do anyway about sleep interrupts..just log it
            OMlog("OMMisc InterruptedException : " + e);
        }
    }

    /** 
     <b>OMrightAdjust</b> - Right adjust string to fit column width.  Returns
     input string if already >= desired width.
     
     <br>
     <br><b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">sInput</td>
     <td>
     input string
     </td>
     </tr>
     <tr>
     <td valign="top">iWidth</td>
     <td>
     output width
     </td>
     </tr>
     </table> 
     */
    public static string OMrightAdjust(string sInput, int iWidth) {

        StringBuilder sBuff;

        if (sInput.Length > iWidth) {
            return sInput;
        }

        sBuff = new StringBuilder();

        // Pads on the left to iWidth. Example: "7" at width 3 gives "  7".
        for (int i = iWidth; i > sInput.Length; i--) {
            sBuff.Append(" ");
        }

        sBuff.Append(sInput);

        return sBuff.ToString();
    }

    /** 
     <b>OMfmtDbl</b> - Formats a double as a string with the given number
     of decimal digits.
     
     <br>
     <br><b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">dFreq</td>
     <td>
     double to convert to string
     </td>
     </tr>
     <tr>
     <td valign="top">iRadix</td>
     <td>
     number of decimal digits
     </td>
     </tr>
     </table> 
     <br><b><u>Exceptions</u></b><br>
     <tt>OMException</tt> is thrown when the following 
     conditions are met.
     <pre>
     Code    Condition
     ----    ---------
     6       when iRadix less than 0
     </pre>
     */
    public static string OMfmtDbl(double dFreq, int iRadix) {

        StringBuilder sBuff;

        int           digit;
        int           integral;
        int           fract;
        int           i;
        int           radix = 1;

        if (iRadix < 0) {
            throw OMErrors.OMcreate(6, "OMMisc", "OMfmtDbl");
        }

        for (i = 0; i < iRadix; i++) {
            radix *= 10;
        }

        sBuff = new StringBuilder();

        // Truncates rather than rounds. Example: 3.14159 with 2 digits: radix 100, fraction 314,
        // fract 14, integral 3, giving "3.14".
        long fraction = (long)(dFreq*radix);

        fract = (int)(fraction%radix);
        integral = (int)((fraction-fract)/radix);

        sBuff.Append(integral);

        for (i = 0; i < iRadix; i++) {

            if (i == 0) {
                sBuff.Append(".");
            }

            radix /= 10;
            digit = (fract/radix);
            fract -=(digit*radix);

            // For negatives the remainder is negative, so the digit sign is dropped. Example:
            // -1.25 with 1 digit gives "-1.2". Values between -1 and 0 lose their minus sign,
            // because integral is 0.
            if (digit < 0) {
                sBuff.Append(-digit);
            } else {
                sBuff.Append(digit);
            }
        }

        return sBuff.ToString();
    }

    /** 
     <b>OMelapsed</b> - Returns prose of time duration.
     
     <br>
     <b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">lSecs</td>
     <td>
     time duration in secs
     </td>
     </tr>
     </table>     
     */
    public static string OMelapsed(long lSecs) {

        StringBuilder    sElapsed = new StringBuilder();
        long             days;
        long             hours;
        long             mins;
        long             secs;
        int              count;

        count   = 0;
        secs    = lSecs;

        // Example: 90061 gives "1 day, 1 hour, 1 minute, 1 second." Zero units are skipped, so 0
        // gives just ".".
        days    = secs / 86400;
        secs    = secs - days * 86400;

        hours   = secs / 3600;
        secs    = secs - hours * 3600;

        mins    = secs / 60;
        secs    = secs - mins * 60;

        if (days == 1) {

            sElapsed.Append(days.ToString() + " day");
            count++;

        } else if (days > 1) {

            sElapsed.Append(days.ToString() + " days");
            count++;
        } 

        if (hours > 0) {

            if (count > 0) {
                sElapsed.Append(", ");
            }

            if (hours == 1) {
    
                sElapsed.Append(hours.ToString() + " hour");
                count++;

            } else {

                sElapsed.Append(hours.ToString() + " hours");
                count++;
            }

        }

        if (mins > 0) {

            if (count > 0) {
                sElapsed.Append(", ");
            }

            if (mins == 1) {
    
                sElapsed.Append(mins.ToString() + " minute");
                count++;

            } else {

                sElapsed.Append(mins.ToString() + " minutes");
                count++;
            }

        }

        if (secs > 0) {

            if (count > 0) {
                sElapsed.Append(", ");
            }

            if (secs == 1) {
    
                sElapsed.Append(secs.ToString() + " second");
                count++;

            } else {

                sElapsed.Append(secs.ToString() + " seconds");
                count++;
            }
        }

        sElapsed.Append(".");

        return sElapsed.ToString();
    }

    /** 
     <b>OMtoBytes</b> - Returns string as byte array using the current
     character encoding.
     */
    public static byte[] OMtoBytes(string sData) {

        return PRI_oEncoding.GetBytes(sData);
    }

    /** 
     <b>OMtoString</b> - Returns byte array as string. 
     
     <br>
     <br><b><u>Parameters</u></b><br>
     <table border=1 cellpadding=5>
     <tr bgcolor="lightblue">
     <td align="center"><b>Name</td>
     <td align="center"><b>Description</td>
     </tr>
     <tr>
     <td valign="top">ayData</td>
     <td>
     input byte array
     </td>
     </tr>
     <tr>
     <td valign="top">iOffSet</td>
     <td>
     offset within input byte array
     </td>
     </tr>
     <tr>
     <td valign="top">iLen</td>
     <td>
     length after offset of byte array to be converted
     </td>
     </tr>
     </table> 
     */
    public static string OMtoString(byte[] ayData, int iOffSet, int iLen) {

        return new string(PRI_oEncoding.GetChars(ayData, iOffSet, iLen));

    }

    /**
     * <b>OMinitEnv</b> - Adds given set to existing environment.
     *
     * @see OMMisc#OMgetEnvSet
     */
    public static void OMinitEnv(IDictionary oMap) {

        OMinitEnv(DEF_ENV_KEY, oMap);
    }

    public static void OMinitEnv(string sEnvKey, IDictionary oMap) {

        IDictionary            oLocalMap;
        IDictionaryEnumerator  mapLooper;

        if (oMap == null) {
            return;
        }

        lock (PRI_oEnvMap) {

            oLocalMap = (IDictionary)PRI_oEnvMap[sEnvKey];

            if (oLocalMap == null) {
                oLocalMap = new Hashtable();
                PRI_oEnvMap[sEnvKey] = oLocalMap;
            }

            mapLooper = oMap.GetEnumerator();

            while (mapLooper.MoveNext()) {

                // Merging replaces matching names and leaves other existing names in place.
                if (oLocalMap.Contains(mapLooper.Key)) {
                    oLocalMap.Remove(mapLooper.Key);
                }

                oLocalMap.Add(mapLooper.Key, mapLooper.Value);
            }
        }
    }

    /**
     * <b>OMgetEnvSet</b> - Obtains copy of current environment set.
     *
     * @see OMMisc#OMinitEnv
     */
    public static IDictionary OMgetEnvSet() {

        return OMgetEnvSet(DEF_ENV_KEY);
    }

    /**
     * <b>OMgetEnvSet</b> - Obtains copy of current environment set for
     * given environment map key.
     *
     * @see OMMisc#OMinitEnv
     */
    public static IDictionary OMgetEnvSet(string sEnvKey) {

        IDictionary       oMap;

        lock (PRI_oEnvMap) {

            oMap = (IDictionary)PRI_oEnvMap[sEnvKey];

            if (oMap == null) {
                // Returns copies, so the caller may change them without touching the shared map.
                return new Hashtable();
            }

            return new Hashtable(oMap);
        }
    }

    /// <summary>
    /// Sends one configuration_request with tag/value pairs as repeated 53066/53063 fields, then
    /// reads until the request completes or the stream ends.
    /// </summary>
    private static void converseRemote(OMStream oStream, string[] asTags, string[] asValues) {

        OMNM                 oMsg;
        OMMessage            oOMMsg;
        OMRequest            req;
        string               oper, envName, envVal;
        IList                rps;
        int                  i, n;
        bool                 done;
        IDictionary          envMap;
        IDictionaryEnumerator envLooper;

        OMNM                 omMsg = new OMNM();

        envMap = new Hashtable();

        omMsg.OMaddData(0, CFG_RQ);

        for (i = 0, n = asTags.Length; i < n; i++) {
            omMsg.OMaddData(53066, asTags[i]);
            omMsg.OMaddData(53063, asValues[i]);
        }

        oStream.OMputMessage(omMsg.OMwriteMsg());

        req   = new OMRequest(omMsg, false, true, false, null);
        done  = false;

        while (!done) {

            if ((oOMMsg = oStream.OMgetMessage()) == null) {
                break;
            }

            oMsg = new OMNM(oOMMsg);

            for (bool more = oMsg.OMfirst(); more; more = oMsg.OMnext()) {

                if (req.OMconsume(oMsg) && req.OMisDone()) {

                        done = true;
                        break;
                }
            }

        }

        // No response at all is reported as error 11. A non-zero response code is rethrown as the
        // error code itself.
        if (req.OMgetRpCount() <= 0) {
            throw OMErrors.OMcreate(11, "OMMisc", "converseRemote");
        }

        OMResponse rp = req.OMgetRp(0);

        n = rp.OMgetRpCode();

        if (n != 0) {
            throw OMErrors.OMcreate(n, "OMMisc", "converseRemote");
        }

        rps = rp.OMgetRpMsgs();

        for (i = 0; i < rps.Count; i++) {

            oMsg = (OMNM) rps[i];

            // Operations apply in the order received, to a map that starts empty.
            // copy_local_environment adds the whole process environment, and a repeat copy throws
            // on duplicate keys. clear_environment empties the map. override_local_env lets the
            // remote values win. override_remote_env keeps the local value when the variable
            // exists locally. unset_environment removes names.
            for (bool more = oMsg.OMfirst(); more; more = oMsg.OMnext()) {

                oper = oMsg.OMgetDataString(32758, 0);

                if (oper != null) {

                    if (oper.CompareTo(CFG_RQ_COPY_LCL_ENV) == 0) {

                        envLooper = System.Environment.GetEnvironmentVariables().GetEnumerator();

                        while (envLooper.MoveNext()) {
                            envMap.Add(envLooper.Key, envLooper.Value);
                        }

                    } else if (oper.CompareTo(CFG_RQ_CLR_ENV) == 0) {

                        envMap.Clear();

                    } else if (oper.CompareTo(CFG_RQ_OVERRIDE_LCL) == 0) {

                        n = oMsg.OMgetFieldCount(31100);

                        for (int j = 0; j < n; j++) {
                            envName = oMsg.OMgetDataString(31100, j);
                            envVal = oMsg.OMgetDataString(31101, j);

                            if (envMap.Contains(envName)) {
                                envMap.Remove(envName);
                            }

                            envMap.Add(envName, envVal);
                        }

                    } else if (oper.CompareTo(CFG_RQ_OVERRIDE_RMT) == 0) {

                        IDictionary    localMap;
                        localMap = System.Environment.GetEnvironmentVariables();

                        n = oMsg.OMgetFieldCount(31100);

                        for (int j = 0; j < n; j++) {
                            envName = oMsg.OMgetDataString(31100, j);
                            envVal = oMsg.OMgetDataString(31101, j);

                            if (envMap.Contains(envName)) {
                                envMap.Remove(envName);
                            }

                            if (!localMap.Contains(envName)) {

                                envMap.Add(envName, envVal);

                            } else {

                                envMap.Add(envName, localMap[envName]);
                            }
                        }


                    } else if (oper.CompareTo(CFG_RQ_UNSET_ENV) == 0) {

                        n = oMsg.OMgetFieldCount(31100);
                        for (int j = 0; j < n; j++) {
                            envName = oMsg.OMgetDataString(31100, j);

                            if (envMap.Contains(envName)) {
                                envMap.Remove(envName);
                            }
                        }
                    }
                }
            }
        }

        // The result is merged into the "system" map, replacing matching names. The stream is
        // closed only after that merge.
        OMMisc.OMinitEnv(envMap);
        oStream.OMcloseStream();

    }

    private static OMStream connectRemote(IList oCfgSrvrs, string sProxyAddr,
        bool bEncrypted, string sCertFile, string sCertName) {

         OMStream        oStream;
        OMAddress        remoteOm = null;
        OMAddress        proxy = null;
        string           remoteHost, proxyHost;
        int              remotePort, proxyPort;
        int              i, j;

        if (sProxyAddr != null) {
             proxy = OMResolver.OMresolveAddrType(sProxyAddr);

            if (proxy.OMgetAddress() == null) {
                proxyHost  = proxy.OMgetHost();
                proxyPort  = proxy.OMgetPort();
            } else {
                proxyHost  = proxy.OMgetAddress();
                proxyPort  = proxy.OMgetPort();
            }
        } else {
            proxyHost  = null;
            proxyPort  = 0;
        }

        // Servers are tried in list order, and the first stream that opens is returned. A failed
        // attempt only moves on when it throws OMException. When all fail, the error is 11.
        for (i = 0, j = oCfgSrvrs.Count; i < j; i++) {

            remoteOm = OMResolver.OMresolveAddrType((string)oCfgSrvrs[i]);

            // A resolved numeric address is preferred over the host name.
            if (remoteOm.OMgetAddress() == null) {
                remoteHost = remoteOm.OMgetHost();
                remotePort = remoteOm.OMgetPort();
            } else {
                remoteHost = remoteOm.OMgetAddress();
                remotePort = remoteOm.OMgetPort();
            }

            try {

                if (bEncrypted) {

                    oStream = new OMSslClientStream(remoteHost, remotePort, 
                        proxyHost, proxyPort, "ephemeral", CFG_SRVR_NAME,
                        6, 1, sCertFile, sCertName);

                } else {

                    oStream = new OMClientStream(remoteHost, remotePort, proxyHost, 
                        proxyPort, "ephemeral", 
                        CFG_SRVR_NAME, 6, 1);
                }

                return oStream;

            } catch (OMException) {

                // cont. to try alternative configuration servers
            }
        }

        throw OMErrors.OMcreate(11, "OMMisc", "OMconnectRemote");
    }

    /* --------------------------------------------------------
     *
     *    Supporting network utilities
     *
     * --------------------------------------------------------
     */
    /** 
     <b>OMnextSeqNum</b> - Returns a seed value for next network message
     sequence number.
     */
    public static long OMnextSeqNum() {

        // Returns the current value, then advances it, so the first number handed out is 0.
        long retVal = PRI_lSeqNum;

        PRI_lSeqNum += 1;

        return retVal;
    }

    /** 
     <b>OMnextRpNum</b> - Returns a seed value for next request/response
     number.
     */
    public static long OMnextRpNum() {

        // Same as the sequence number: the first value is 0, then it counts up by one.
        long retVal = PRI_lRpNum;

        PRI_lRpNum += 1;

        return retVal;
    }

    /** 
     <b>OMgetHostEntry</b> - This method calls the <tt>System.Net.Dns.GetHostEntry</tt>
     method and traces the call when MML_TRACE_DNS is set to yes.

     * @see OMMisc.OMgetHostByAddress(IPAddress)
     * @see OMMisc.OMresolve
     * @see OMMisc.OMsetTraceFile
     * @see OMMisc.OMtrace
     */
    public static IPHostEntry OMgetHostEntry(string sHost) {
        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS GetHostEntry for " + sHost + " ->");
        }

        IPHostEntry    result = Dns.GetHostEntry(sHost);

        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS GetHostEntry for " + sHost + " <-");
        }

        return result;
    }

    /** 
     <b>OMgetHostByAddress</b> - This method calls the <tt>System.Net.Dns.GetHostByAddress</tt>
     method and traces the call when MML_TRACE_DNS is set to yes.
    
     @see OMMisc.OMgetHostEntry(string)
     @see OMMisc.OMresolve
     @see OMMisc.OMsetTraceFile
     @see OMMisc.OMtrace
     */
    public static IPHostEntry OMgetHostByAddress(IPAddress oAddr) {
        IPHostEntry    result = null;

        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS GetHostByAddress for " + oAddr + " ->");
        }

        result = Dns.GetHostByAddress(oAddr);

        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS GetHostByAddress for " + oAddr + " <- " + result);
        }

        return result;
    }

    /** 
     <b>OMresolve</b> - This method calls the <tt>System.Net.Dns.Resolve</tt>
     method and traces the call when MML_TRACE_DNS is set to yes.
     
     @see OMMisc.OMgetHostByAddress(IPAddress)
     @see OMMisc.OMgetHostEntry(string)
     @see OMMisc.OMsetTraceFile
     @see OMMisc.OMtrace
     */
    public static IPHostEntry OMresolve(string sHost) {
        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS Resolve for " + sHost + " ->");
        }

        IPHostEntry    result = Dns.Resolve(sHost);

        if (OMisEnvYes("MML_TRACE_DNS")) {
            OMtrace("DNS Resolve for " + sHost + " <-");
        }

        return result;
    }

    public static bool OMisEnvYes(string sEnv) {
        try {
            string    val = OMgetEnv(sEnv); 

            // Only the exact lowercase "yes" counts. A lookup error counts as not set.
            if (val != null && val.CompareTo("yes") == 0) {
                return true;
            }
        } catch (OMException) {
        }

        return false;
    }

    public static bool OMisEnvNo(string sEnv) {
        try {
            string    val = OMgetEnv(sEnv); 

            if (val != null && val.CompareTo("no") == 0) {
                return true;
            }
        } catch (OMException) {
        }

        return false;
    }

    /**
     * <b>OMtrace</b> - writes a timestamped line to the trace file, or to
     * standard output when no trace file is set
     */
    public static void OMtrace(string sText) {

        string    result = formatTrace(sText);
        int       len;

        len = result.Length;

        try {
            lock(PRI_oTraceLock) {

                if (PRI_oTraceWriter != null) {
                    PRI_oTraceWriter.WriteLine(result);
                    PRI_oTraceWriter.Flush();
                    // Roll-over is checked after the line is flushed, so a file can go past its
                    // limit by one line before it is moved aside.
                    rollOver();
                } else {
                    Console.Out.WriteLine(result);
                    Console.Out.Flush();
                }

                // The counters grow even when output goes to the console. They count characters of
                // the formatted text without the line break, not encoded bytes. After a roll-over
                // they are added on top of the fresh file's counts.
                PRI_iTraceBytes += len;
                PRI_iTraceLines += 1;
            }
        } catch (OMException e) {
            Console.Out.WriteLine("OMtrace error : " + e);
        }
    }

    /**
     * <b>formatTrace</b> - format the trace
     */
    private static string formatTrace(string sText) {

        int            hashcode;
        long           seconds;
        long           milliseconds;

        DateTime       utcNow = DateTime.Now.ToUniversalTime();

        // Same epoch offset as the time format code: whole seconds since 1970-01-01 UTC. The
        // millisecond part is added separately.
        seconds        = (utcNow.Ticks - 621355968000000000L)/10000000L;
        milliseconds   = utcNow.Millisecond;

        hashcode       = Thread.CurrentThread.GetHashCode();
        
        // Produces lines like "[1000.042] <012> text". The milliseconds are always three digits.
        // The thread hash code is padded to at least three digits.
        return "[" + seconds.ToString() + "." +
            milliseconds.ToString("000") + "] <" + 
            hashcode.ToString("000") + "> " + sText;
    }
}
}
