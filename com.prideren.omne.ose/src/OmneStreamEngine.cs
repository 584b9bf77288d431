/*
 * Runs a streaming client engine that talks to a router through an OmneChannel and keeps its state
 * in an OMNEVerse database. Every constructor funnels into initOmneStreamEngine. It checks the
 * arguments, builds the collections, uses or creates the database, registers pages and callbacks,
 * opens a channel object and stores the engine under its name; start then opens the channel, and
 * stop, clean and Finalizer tear it down. Watches, one-off requests, service registrations and
 * hot-spare membership are recorded locally. Watches are also indexed in PRO_oSubs, a tree from
 * field arrays to lists of watches, so only the first watch on a field set sends a subscription
 * and only the last to leave sends a cancel. Sends happen only while the channel is OPEN, and
 * OMERR_ENGINE_NOT_STARTED from a send is tolerated, so recorded state can later be re-sent by
 * sendLogin, sendWatches and sendRegistrations. Most mutations lock PRO_oChannel or this, while
 * the lifecycle flags use their own PRO_oStateLock.
 */
namespace com.prideren.omne.ose
{
using System.Collections;
using System.Text;
using prideren.omne.om;
using prideren.omne.omnechannel;

/// <summary>
/// The engine registers itself in its database under the key name + ":" + the engine class
/// constant, and init refuses a second engine with the same name in the same database with
/// OMERR_DUP_OBJ. Its lifecycle is constructed, then start, then stop. A stopped engine cannot be
/// started again, because start rejects the stopped flag, which is never reset.
/// </summary>
public class OmneStreamEngine : OMPrimal
{
 /// <summary>
 /// Appended to the OMMisc version registry as the last step of initOmneStreamEngine.
 /// </summary>
 public const string OMNESTREAMENGINE_VERSION = "19.12.0.0";

 //CALLBACK IDS
 public const int IMAGE_CB = 1;
 public const int UPDATE_CB = 2;
 public const int TIMEOUT_CB = 3;
 public const int FLASH_ON_CB = 4;
 public const int FLASH_OFF_CB = 5;

 //FILTER RULES
 public const int FORWARD_ALL = 1;
 /// <summary>
 /// Rule values, FORWARD_ALL included, are stored in RegInfo and sent to the router as decimal text
 /// by buildRegRq, so FORWARD_BEST_ROUTE goes out as "4". FORWARD_ALL is the rule the one-argument
 /// registerSrvc overload uses.
 /// </summary>
 public const int FORWARD_ROUND_ROBIN = 2;
 public const int FORWARD_ALL_AND_CASCADE = 3;
 public const int FORWARD_BEST_ROUTE = 4;
 public const int FORWARD_JOURNAL = 5;

 //QUIET MODE SETTINGS
 public const int ENABLE_QUIET_MODE = 1;
 public const int DISABLE_QUIET_MODE = 2;

 //CONNECTION STATUS (getConnectionStatus)
 public const int CONNECTED = OmneChannel.OPEN;

 /// <summary>
 /// Starting value of PRO_lSeqNum. getCurSeqNum returns -1 until something assigns a real sequence
 /// number.
 /// </summary>
 public const int INITIAL_SEQ_NUM = -1;
 /// <summary>
 /// Default poll and compaction period in milliseconds. It seeds PRO_lPollFreq, which init passes
 /// to addTimer when it creates the poll timer.
 /// </summary>
 public const long COMPACTION_FREQ = 100;

 /// <summary>
 /// Sentinel for the certificate file and name arguments. When an argument equals this exact
 /// string, init leaves the channel generator's setting untouched, whereas null explicitly clears
 /// it and any other string replaces it.
 /// </summary>
 public const string DEFAULT = "<default>";

 /// <summary>
 /// Besides being the router connection, this object is the lock for watch, registration, hot-spare
 /// and subscription-tree changes. Simpler list and flag operations lock this instead.
 /// </summary>
 protected internal OmneChannel PRO_oChannel = null; //CONNECTION BETWEEN ENGINE AND ROUTER
 /// <summary>
 /// Either supplied by the caller or created in init; PRO_bOwn records which.
 /// </summary>
 protected internal OMNEVerse PRO_oVerse = null; //DATABASE
 /// <summary>
 /// Shared callout obtained from the database in init. Timed requests and watches are inserted with
 /// their timeout and must be deleted when removed or re-armed, so that a stale entry does not
 /// fire.
 /// </summary>
 protected internal OMCallOut PRO_oCallOut = null; //TIME OUT HANDLER
 /// <summary>
 /// Keys are OMField arrays (record keys or update fields) and values are ILists of the WatchInfo
 /// objects sharing that array. A list's first member triggers the router subscription, and an
 /// empty list has its entry removed.
 /// </summary>
 protected internal OMSubscriptions PRO_oSubs = null; //UPDATE SUBSCRIPTIONS MAP
 /// <summary>
 /// Handed to every FilterInfo created by addFilter, so all filters share one subscription map
 /// separate from the watch tree.
 /// </summary>
 protected internal OMSubscriptions PRO_oFilterSubs = null; //FILTER SUBSCRIPTIONS MAP
 /// <summary>
 /// Holds this engine's page references, such as registered service names and the quiet-mode pages,
 /// and is added to the database under name + "_" + the encyclopaedia constant.
 /// </summary>
 protected internal OseEnc PRO_oEnc = null; //ENGINE ENCYCLOPAEDIA; CONTAINS ENGINE- AND ROUTER-ORIGINATED PAGE REFERENCES
 protected internal TimeOutHandler PRO_oTimeOutHandler = null; //DATABASE TIME OUT HANDLER
 protected internal RqTimeOutHandler PRO_oRqTimeOutHandler = null; //GENERIC TIME OUT HANDLER
 protected internal FlashHandler PRO_oFlashHandler = null;

 /// <summary>
 /// Default image timeout used only by the seven-argument addWatch. setTimeOut changes it for
 /// watches created afterwards, and existing watches keep the value they were built with.
 /// </summary>
 protected internal long PRO_lTimeOut = 4000; //DEFAULT TIME OUT SETTING IN MILLISECONDS
 /// <summary>
 /// Default flash interval passed to watches created by the seven-argument addWatch.
 /// setFlashInterval requires a positive value.
 /// </summary>
 protected internal long PRO_lFlashInterval = 2000; //FLASH INTERVAL SETTING IN MILLISECONDS
 /// <summary>
 /// Default timeout switch for the seven-argument addWatch only. Other overloads and configureRq
 /// take their own timeout settings.
 /// </summary>
 protected internal bool PRO_bTimeOut = true; //INDICATOR WHETHER TO TIME OUT REQUESTS/WATCHES
 /// <summary>
 /// Request formats, each an RqInfo of key field ids plus a request name. Duplicates are allowed;
 /// findRqInfo can return several, and getWatchFinder takes the first.
 /// </summary>
 protected internal IList PRO_oRqKeys = null; //LIST OF RqInfo OBJECTS - AVAILABLE RQ FORMATS
 /// <summary>
 /// Every watch known to the engine, tacit ones included. Membership here is what containsWatch and
 /// the enable, activate, poll and remove methods check first.
 /// </summary>
 protected internal IList PRO_oWatches = null; //LIST OF WatchInfo OBJECTS - ACTIVE DATABASE UPDATE WATCHES
 /// <summary>
 /// Subscribe-all watches, also present in PRO_oWatches. Their router subscription is shared and
 /// counted separately in PRO_iSubAlls.
 /// </summary>
 protected internal IList PRO_oSubAll = null; //LIST OF WatchInfo OBJECTS - ACTIVE SUBSCRIBE ALL WATCHES
 protected internal IList PRO_oFilters = null; //LIST OF FilterInfo OBJECTS - ACTIVE UPDATE FILTERS
 /// <summary>
 /// Registered services keyed by service name. A second registration with the same name replaces
 /// the map entry, and sendRegistrations re-sends one message per entry.
 /// </summary>
 protected internal IDictionary PRO_oRegistrations = null; //MAP OF ENGINE RegInfo OBJECTS
 /// <summary>
 /// Image requests of watches, keyed by request id. The two request maps are the only synchronized
 /// collections the engine creates.
 /// </summary>
 protected internal IDictionary PRO_oWatchRqs = null; //MAP OF PENDING WATCH REQUESTS
 /// <summary>
 /// One-off requests from configureRq, keyed by request id. containsRq, getRqList and removeAllRqs
 /// use this map, so watch image requests are never listed there.
 /// </summary>
 protected internal IDictionary PRO_oOtherRqs = null; //MAP OF PENDING NON-WATCH REQUESTS
 protected internal long PRO_lSeqNum = INITIAL_SEQ_NUM; //CURRENT SEQ NUM OF NET MSG (zeroth MESSAGE)
 protected internal string PRO_sDevice = null;
 protected internal string PRO_sName = null;
 protected internal string PRO_sUpdateRq = "subscribe";
 protected internal string PRO_sUpdateCancelRq = "unsubscribe";
 protected internal string PRO_sUpdateAllRq = "subscribe_all";
 protected internal string PRO_sUpdateCancelAllRq = "unsubscribe_all";
 /// <summary>
 /// Set by start before the channel opens. Together with PRO_bStopped it drives the state text in
 /// ToString and the guards in switchTransport and the device methods.
 /// </summary>
 protected internal bool PRO_bStarted = false; //INDICATOR IF ENGINE started
 protected internal bool PRO_bStopped = false; //INDICATOR IF ENGINE stopped
 /// <summary>
 /// True only when init created the database itself. Only then do stop and Finalizer call
 /// OMshutdown, so a database shared with other code stays up.
 /// </summary>
 protected internal bool PRO_bOwn = false; //INDICATOR IF DATABASE APPARTAINS TO THIS INSTANCE
 /// <summary>
 /// Once true, clean returns at once and the destructor skips Finalizer. stop, clean and uninit all
 /// set it.
 /// </summary>
 protected internal bool PRO_bCleaned = false; //INDICATOR IF ENGINE cleaned SUCCESSFULLY
 protected internal object PRO_oStateLock = new object(); //SYNCHRONIZING OBJECT
 /// <summary>
 /// Opaque user object kept for getCaller; the engine never reads it.
 /// </summary>
 protected internal object PRO_oCaller = null; //USER CONTEXT
 protected internal long PRO_lWatchesAdded = 0; //WATCH SESSION SUMMARY
 protected internal long PRO_lWatchesRemoved = 0;
 protected internal long PRO_lRequestsAdded = 0;
 protected internal long PRO_lRequestsRemoved = 0;
 protected internal long PRO_lFiltersAdded = 0;
 protected internal long PRO_lFiltersRemoved = 0;
 protected internal long PRO_lSvcsRegistered = 0;
 protected internal long PRO_lSvcsUnregistered = 0;
 /// <summary>
 /// Read by inQuietMode. The quiet-mode page references are added to the encyclopaedia in
 /// addClientPages.
 /// </summary>
 protected internal bool PRO_bQuietMode = false;
 protected internal CmdCb PRO_oCmdCb = null;
 /// <summary>
 /// Written by autoResumption under lock(this).
 /// </summary>
 protected internal bool PRO_bAutoResume = true;
 /// <summary>
 /// Null means the engine is not a hot spare. registerHotSpare refuses while it is set, and
 /// unregisterHotSpare refuses while it is null.
 /// </summary>
 protected internal string PRO_sHotSpareGrp = null;
 protected internal string PRO_sEnvKey = "system";
 /// <summary>
 /// Timer id returned by addTimer in init. The timer is created stopped, started when the first
 /// watch becomes polled and stopped again when the last one goes back to async.
 /// </summary>
 protected internal string PRO_sPollTimer = null; //TIMED SCAN FOR POLLED WATCH UPDATES TO NOTIFY
 protected internal OMTimerCallback PRO_oCompactCB = null; //COMPACTION CALLBACK
 /// <summary>
 /// Kept equal to PRO_oPolledWatches.Count by setPolled and setAsync. Its transitions 0→1 and 1→0
 /// start and stop the poll timer.
 /// </summary>
 protected internal int PRO_iPolledWatchCount = 0; //NUM OF POLLED WATCHES; USE TO DETERMINE IF TIMER NEEDED
 protected internal long PRO_lPollFreq = COMPACTION_FREQ; //MSEC INTERVAL FOR TIMED COMPACTION
 protected internal IList PRO_oPolledWatches = null; //LIST OF POLLED WATCHES
 protected internal IList PRO_oElseCounters = null;
 protected internal ElseCounterCb PRO_oCounterCB = null;
 protected internal IDictionary PRO_oResumableRqs = null; //MAP OF REQUESTS TO BE AUTO-RESUMED ON RECONNECT
 protected internal bool PRO_bUnpackBlock = true;
 /// <summary>
 /// Number of activated subscribe-all watches. The shared subscribe-all request is sent only when
 /// this is zero before an activation, and the cancel only when a removal brings it back to zero.
 /// </summary>
 protected internal int PRO_iSubAlls = 0;
 protected internal bool PRO_bInhibitPolling = false;
 /// <summary>
 /// When set, the login watch is element 0 of PRO_oWatches, because addLoginWatch refuses unless
 /// the list is empty. sendWatches relies on this position and skips index 0.
 /// </summary>
 protected internal WatchInfo PRO_oLoginWatch = null;
 /// <summary>
 /// trace prints only when the level passed is at least this value, so nothing prints until
 /// enableTracing lowers it.
 /// </summary>
 protected internal int PRO_iTraceLevel = 1000; //ABOVE ALL TRACE LEVELS USED; TRACING OFF UNTIL ENABLED

 protected internal const string PACKAGE_PREFIX = "com.prideren.omne"; //PREFIX FOR PACKAGE NAME; USED IN CLASS INITIALIZATION
 /// <summary>
 /// Added as a package to the engine encyclopaedia and to the database's standard page and callback
 /// encyclopaedias in init.
 /// </summary>
 protected internal const string OSE_PREFIX = "com.prideren.omne.ose"; //PREFIX FOR EXCEPTION HANDLING PACKAGE
 /// <summary>
 /// Help text attached to the service page reference by the registerSrvc overloads that take no
 /// help argument.
 /// </summary>
 protected internal const string DEFAULT_HELP = "No help specified."; //DEFAULT HELP TEXT

 /*
 * CONSTRUCTORS
 */
 public OmneStreamEngine(string sAdmin, string sDevice)
 {
   // The public constructors differ only in which arguments are fixed. This one uses engine name
   // "ose_channel", no supplied database, no encryption, env key "system", queued delivery, no
   // flow control, OMN encoding, a zero memory threshold and the admin connector enabled.
   try
   {
     initOmneStreamEngine(sAdmin, "ose_channel", null, false, false, null, DEFAULT, DEFAULT,
                       null, sDevice, "system", true, OmneChannel.NO_FLOW_CONTROL, OmneChannel.OMN_ENCODING,
                       0, true);
   }
   catch (System.Exception e)
   {
     // uninit marks the engine cleaned, runs Finalizer to release whatever init built, and
     // rethrows. The constructor therefore fails with the original error, and the destructor will
     // not tear down a second time.
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sDevice)
 {
   // With a supplied database, sAdmin is passed as null, because init rejects having both.
   // PRO_bOwn ends up false, so stopping this engine never shuts the database down.
   try
   {
     initOmneStreamEngine(null, "ose_channel", oVerse, false, false, null, DEFAULT, DEFAULT, null,
                       sDevice, "system", true, OmneChannel.NO_FLOW_CONTROL, OmneChannel.OMN_ENCODING, 0, true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(string sAdmin, string sName, string sDevice)
 {
   // Same as the two-argument admin form, but with a caller-chosen engine name that must be unused
   // in the created database.
   try
   {
     initOmneStreamEngine(sAdmin, sName, null, false, false, null, DEFAULT, DEFAULT, null, sDevice,
                       "system", true, OmneChannel.NO_FLOW_CONTROL, OmneChannel.OMN_ENCODING, 0, true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sName, string sDevice, bool bEnableAdminCnnctr)
 {
   // When bEnableAdminCnnctr is false, init never calls OMenableAdminCnnctr on the supplied
   // database.
   try
   {
     initOmneStreamEngine(null, sName, oVerse, false, false, null, DEFAULT, DEFAULT, null, sDevice,
                       "system", true, OmneChannel.NO_FLOW_CONTROL, OmneChannel.OMN_ENCODING, 0, bEnableAdminCnnctr);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(string sAdmin, string sName, bool bSecure, bool bSecureAdmin,
                      string sAdminSrvr, string sDevice, int iEncoding, bool bQueued)
 {
   // A non-null sAdminSrvr makes init configure the generator's admin client, with bSecureAdmin
   // selecting encryption, before it creates the database. The certificate file and name stay
   // DEFAULT, so their generator settings are not touched.
   try
   {
     initOmneStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, DEFAULT,
                       DEFAULT, null, sDevice, "system", bQueued, OmneChannel.NO_FLOW_CONTROL, iEncoding, 0,
                       true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sName, bool bSecure, string sDevice,
		 						 string sEnvKey, int iEncoding, bool bQueued)
 {
   // Lets the caller choose the environment key, which init stores and also passes when creating
   // the channel.
   try
   {
     initOmneStreamEngine(null, sName, oVerse, bSecure, false, null, DEFAULT, DEFAULT, null,
                       sDevice, sEnvKey, bQueued, OmneChannel.NO_FLOW_CONTROL, iEncoding, 0, true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(string sAdmin, string sName, bool bSecure, bool bSecureAdmin,
                      string sAdminSrvr, string sCertFile, string sCertName,
                      string sProxyAddr, string sDevice, int iEncoding, bool bQueued)
 {
   try
   {
     // Explicit certificate file and name arguments: null clears the generator setting, DEFAULT
     // keeps it, and any other value is applied.
     initOmneStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, sCertFile,
                       sCertName, sProxyAddr, sDevice, "system", bQueued, OmneChannel.NO_FLOW_CONTROL,
                       iEncoding, 0, true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sName, bool bSecure, bool bSecureAdmin,
                      string sAdminSrvr, string sCertFile, string sCertName, string sProxyAddr,
                      string sDevice, int iEncoding, bool bQueued)
 {
   try
   {
     // sAdminSrvr and bSecureAdmin are passed along, but init reads them only in the branch where
     // it creates its own database, so with a supplied database they have no effect.
     initOmneStreamEngine(null, sName, oVerse, bSecure, bSecureAdmin, sAdminSrvr, sCertFile,
                       sCertName, sProxyAddr, sDevice, "system", bQueued, OmneChannel.NO_FLOW_CONTROL,
                       iEncoding, 0, true);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sName, bool bSecure, string sCertFile,
                      string sCertName, string sProxyAddr, string sDevice, string sEnvKey,
                      int iEncoding, bool bQueued)
 {
   try
   {
     // Supplied-database form with certificates, proxy and environment key. Admin encryption is
     // off and no admin server is set.
     initOmneStreamEngine(null, sName, oVerse, bSecure, false, null, sCertFile, sCertName,
                       sProxyAddr, sDevice, sEnvKey, bQueued, OmneChannel.NO_FLOW_CONTROL, iEncoding, 0, true );
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(string sAdmin, string sName, bool bSecure, bool bSecureAdmin,
                      string sAdminSrvr, string sCertFile, string sCertName,
                      string sProxyAddr, string sDevice, string sEnvKey, bool bQueued,
                      int iFlowControlType, int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr)
 {
   // Full form. iFlowControlType must be THROTTLED_FLOW_CONTROL with a positive lMemThreshold, or
   // NO_FLOW_CONTROL; any other combination fails with OMERR_BAD_ARG.
   try
   {
     initOmneStreamEngine(sAdmin, sName, null, bSecure, bSecureAdmin, sAdminSrvr, sCertFile,
                       sCertName, sProxyAddr, sDevice, sEnvKey, bQueued, iFlowControlType,
		       iEncoding, lMemThreshold, bEnableAdminCnnctr);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 public OmneStreamEngine(OMNEVerse oVerse, string sName, bool bSecure, bool bSecureAdmin,
                      string sCertFile,
                      string sCertName, string sProxyAddr, string sDevice, string sEnvKey, bool bQueued,
                      int iFlowControlType, int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr)
 {
   try
   {
     // Supplied-database full form; the admin server argument is fixed to null.
     initOmneStreamEngine(null, sName, oVerse, bSecure, bSecureAdmin, null, sCertFile, sCertName, sProxyAddr,
                       sDevice, sEnvKey, bQueued, iFlowControlType, iEncoding, lMemThreshold, bEnableAdminCnnctr);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 /*
 * EXTENDING/WRAPPING CONSTRUCTORS; NOT FOR PUBLIC USE
 */
 protected internal OmneStreamEngine( string sAdmin, string sName, OMNEVerse oVerse, bool bSecure,
		 				 bool bSecureAdmin, string sAdminSrvr, string sCertFile,
                                   string sCertName, string sProxyAddr,
                                   string sDevice, string sEnvKey, bool bQueued,
                                   int iFlowControlType, int iEncoding, long lMemThreshold, bool bEnableAdminCnnctr)
 {
   // The only constructor that passes sAdmin and oVerse together. init accepts exactly one of
   // them: a non-empty sAdmin with a null oVerse, or a non-null oVerse with an empty or null
   // sAdmin.
   try
   {
     initOmneStreamEngine(sAdmin, sName, oVerse, bSecure, bSecureAdmin, sAdminSrvr, sCertFile, sCertName,
       sProxyAddr, sDevice, sEnvKey, bQueued, iFlowControlType, iEncoding, lMemThreshold, bEnableAdminCnnctr);
   }
   catch (System.Exception e)
   {
     uninit(e);
   }
 }

 /*
 * ENGINE METHODS
 */

 /*
 * start
 *
 * ENGINE MUST BE STARTED BEFORE USE
 */
 public virtual void start()
 {
   lock(PRO_oChannel)
   {
     // Checked before started, so a stopped engine reports OMERR_ENGINE_STOPPING even though it
     // was once started.
     if (stopped())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_STOPPING, this, "start");

     if (started())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_STARTED, this, "start");

     // The flag is set before openChannel while the channel lock is held, so a concurrent start
     // under the same lock sees it and fails with OMERR_ENGINE_STARTED.
     setStarted(true);
     PRO_oChannel.openChannel();
   }
 }

 /*
 * stop
 *
 * STOP ENGINE
 */
 public virtual void stop()
 {
   // Locks this rather than the channel. It throws OMERR_ENGINE_STARTED both when the engine was
   // never started and when it is already stopped.
   lock(this)
   {
     if (stopped() || !started())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_STARTED, this, "stop");

     setStopped(true); //ENSURE ENGINE LOCKS ITSELF OUT
     setCleaned(true); //ENSURE ENGINE WON'T CLEAN ITSELF

     //REMOVE ENGINE OBJECT AND PAGE ENC FROM IN-MEM DB
     PRO_oVerse.OMremoveObject(PRO_sName + ":" + OMPrimal.OMCLASS_OMNESTREAMENGINE);
     // Removes the same two database entries init created: the engine object and its
     // encyclopaedia.
     PRO_oVerse.OMremoveEnc(PRO_sName + "_" + OMPrimal.OMENC_ENCYCLOPAEDIA);
     // Passes the callout obtained from OMgetCallOut in init back to the database. Finalizer, used
     // when stop was never called, closes it with OMclose instead.
     PRO_oVerse.OMputCallOut(PRO_oCallOut);
   }

   try
   {
     // Runs outside the lock. ENGINE_STARTED and ENGINE_STOPPING errors from the channel are
     // swallowed; any other error propagates before the database shutdown below is reached.
     PRO_oChannel.clean();
   }
   catch (OMException e)
   {
     if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_STARTED &&
         e.OMgetLastError() != OMErrors.OMERR_ENGINE_STOPPING)
     {
       throw e;
     }
   }

   //SHUTDOWN DB ONLY IF ENGINE CREATED IT
   if (PRO_bOwn)
     PRO_oVerse.OMshutdown();
 }

 /*
 * clean
 *
 * CLEAN ENGINE RESOURCES
 */
 public virtual void clean()
 {
   lock(this)
   {
     // Idempotent: a second call, or a call after stop or a failed constructor, returns without
     // doing anything.
     if (cleaned())
       return;

     setCleaned(true); //ENSURE ENGINE WON'T TRY TO CLEAN ITSELF

     try
     {
       // Finalizer does nothing when the engine is already stopped. Any exception escaping it is
       // replaced by OMERR_ENGINE_CLEANING.
       Finalizer();
     }
     catch (System.Exception)
     {
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_CLEANING, this, "clean");
     }
   }
 }

 /*
 * FILTER METHODS
 */

 /*
 * addFilter
 *
 * ADD AN UPDATE FILTER TO ENGINE
 */
 public FilterInfo addFilter()
 {
   lock(this)
   {
     // Each filter is built over the shared PRO_oFilterSubs map and returned as the caller's
     // handle for removeFilter.
     FilterInfo oFilter = new FilterInfo(PRO_oFilterSubs);

     PRO_oFilters.Add (oFilter); //ADD FILTER TO ACTIVE FILTER LIST
     PRO_lFiltersAdded++;

     return (oFilter); //RETURN HANDLE TO CALLER
   }
 }

 /*
 * removeFilter
 *
 * REMOVE UPDATE FILTER FROM ENGINE
 */
 public void removeFilter(FilterInfo oFilter)
 {
   lock(this)
   {
     // Checks run in order: null argument, then membership, then attached watches. A filter still
     // used by a watch (PRO_iAssocWatches > 0) stays in place and the call fails with
     // OMERR_OBJ_BUSY.
     if (oFilter == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "removeFilter");

     if (!PRO_oFilters.Contains(oFilter))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "removeFilter");

     if (oFilter.PRO_iAssocWatches > 0) //CANNOT REMOVE FILTER WITH WATCHES ATTACHED
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_BUSY, this, "removeFilter");

     // The filter is deleted before it leaves the list, and the removal counter is bumped only
     // when both steps complete.
     oFilter.delete();
     PRO_oFilters.Remove(oFilter);
     PRO_lFiltersRemoved++;
   }
 }

 /*
 * RqInfo METHODS
 */

 /*
 * addRqInfo
 *
 * CREATE AND STORE NEW REQUEST FORMAT IN ENGINE
 */
 public virtual RqInfo addRqInfo(int[] aiKeys, string sRqName)
 {
   lock(this)
   {
     // No duplicate check: adding the same keys and name twice stores two RqInfo objects.
     RqInfo oInfo = new RqInfo(aiKeys, sRqName);

     PRO_oRqKeys.Add(oInfo);

     return (oInfo);
   }
 }

 /*
 * findRqInfo
 *
 * SEARCH FOR AND RETURN LIST OF REQUEST FORMATS MATCHING SPEC
 */
 public virtual IList findRqInfo(int[] aiKeysIn, string sRq, bool bAll)
 {
   lock(this)
   {
     // Returns an empty list, not null, when nothing matches.
     IList oFoundInfos = new ArrayList();
     for (int i = 0, iSize = PRO_oRqKeys.Count; i < iSize; i++)
     {
       RqInfo oInfo = (RqInfo)PRO_oRqKeys[i];
       int[] iKeys = oInfo.getKeys();

       if (iKeys.Length == aiKeysIn.Length)
       {
         // A match needs the same key count, a name equal under string CompareTo and the same key
         // ids in any order.
         if (sRq.CompareTo(oInfo.getRqName()) == 0)
         {
           if (matchIntSeqs(aiKeysIn, iKeys))
           {
             oFoundInfos.Add(oInfo);
             // With bAll false the list holds at most the first match in insertion order.
             if (!bAll)
               return (oFoundInfos);
           }
         }
       }
     }

     return (oFoundInfos);
   }
 }

 /*
 * matchIntSeqs
 *
 * DETERMINE IF INT SEQS MATCH
 */
 private bool matchIntSeqs(int[] aiKeysOne, int[] aiKeysTwo)
 {
   // Compares the arrays as multisets of ids. Copies are sorted so the caller's arrays keep their
   // order: {3,1,2} matches {1,2,3}, while {1,1,2} and {1,2,2} become equal-length sorted arrays
   // that differ at index 1 and fail.
   if (aiKeysOne.Length != aiKeysTwo.Length)
     return (false);

   int[] iKeysOne = new int[aiKeysOne.Length];
   int[] iKeysTwo = new int[aiKeysTwo.Length];
   for (int i = 0; i < aiKeysTwo.Length; i++)
   {
     iKeysOne[i] = aiKeysOne[i];
     iKeysTwo[i] = aiKeysTwo[i];
   }

   System.Array.Sort(iKeysOne);
   System.Array.Sort(iKeysTwo);

   for (int i = 0; i < aiKeysTwo.Length; i++)
     if (iKeysOne[i] != iKeysTwo[i])
       return (false);

   return (true);
 }

 /*
 * MESSAGING METHODS
 */

 /*
 * getConnectionStatus
 *
 * RETRIEVE CONNECTION STATUS BETWEEN ENGINE AND ROUTER
 */
 public virtual int getConnectionStatus()
 {
   // Compared against OmneChannel.OPEN before every send in this class.
   return (PRO_oChannel.getStatus());
 }

 /*
 * addRq
 *
 * CREATE AND SEND REQUEST FOR DATA
 */
 public virtual OMRequest addRq(OMNM oRqMsg, RqCb oNotify, object oContext)
 {
   // A zero timeout means the request gets no timeout observer and no callout entry. The
   // stored-messages flag is on.
   return (configureRq(oRqMsg, oNotify, 0, true, oContext));
 }

 /*
 * addRqDontStore
 *
 * CREATE AND SEND UNSTORED REQUEST FOR DATA
 */
 public virtual OMRequest addRqDontStore(OMNM oRqMsg, RqCb oNotify, object oContext)
 {
   // Same as addRq but creates the OMRequest with its stored-messages flag off.
   return (configureRq(oRqMsg, oNotify, 0, false, oContext));
 }

 /*
 * addRq
 *
 * ADD NEW REQUEST WITH TIME OUT SETTING
 */
 public virtual OMRequest addRq(OMNM oRqMsg, RqCb oNotify, long lTimeOut, object oContext)
 {
   // A positive lTimeOut arms a callout entry and the request timeout handler; 0 behaves like the
   // untimed overload, and a negative value is rejected in configureRq.
   return (configureRq(oRqMsg, oNotify, lTimeOut, true, oContext));
 }

 /*
 * addRqDontStore
 *
 * ADD NEW UNSTORED REQUEST WITH TIME OUT SETTING
 */
 public virtual OMRequest addRqDontStore(OMNM oRqMsg, RqCb oNotify, long lTimeOut, object oContext)
 {
   return (configureRq(oRqMsg, oNotify, lTimeOut, false, oContext));
 }

 /*
 * removeRq
 *
 * REMOVES AN INDIVIDUAL REQUEST'S TIME OUT AND PREVENTS DUPLICATE RESPONSES
 */
 public virtual void removeRq(OMRequest oRq)
 {
   // Works on any request object, not only those in PRO_oOtherRqs, and the removal counter
   // increases even when the id was not in the map.
   lock(this)
   {
     if (oRq == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "removeRq");

     // Zeroing the timeout first stops the request from being treated as timed while its callout
     // entry is being deleted.
     oRq.OMsetTimeOut(0);
     PRO_oOtherRqs.Remove(oRq.OMgetId());

     try
     {
       // Requests created without a timeout never entered the callout, so OMERR_NOT_FOUND is
       // expected here and ignored.
       PRO_oCallOut.OMdelete(oRq);
     }
     catch (OMException e)
     {
       if (e.OMgetLastError() != OMErrors.OMERR_NOT_FOUND)
         throw e;
     }

     PRO_lRequestsRemoved++;
   }
 }

 /*
 * registerSrvc
 *
 * REGISTER SERVICE
 */
 public virtual void registerSrvc(string sSrvc)
 {
   // Uses the service name as the page name, the default help text and FORWARD_ALL.
   registerSrvc(sSrvc, sSrvc, DEFAULT_HELP, FORWARD_ALL);
 }

 public virtual void registerSrvc(string sSrvc, int iRule)
 {
   registerSrvc(sSrvc, sSrvc, DEFAULT_HELP, iRule);
 }

 public virtual void registerSrvc(string sSrvc, string sPage, int iRule)
 {
   registerSrvc(sSrvc, sPage, DEFAULT_HELP, iRule);
 }

 public virtual void registerSrvc(string sSrvc, string sPage, string sHelp, int iRule)
 {
   // Order: validate through RegInfo, add the page reference, record the registration, then send
   // only if connected. When the channel is not open, the registration stays recorded for
   // sendRegistrations.
   lock(PRO_oChannel)
   {
     RegInfo oRegInfo;

     try
     {
       oRegInfo = new RegInfo(sSrvc, sPage, iRule);
     }
     catch (OMException e)
     {
       // RegInfo construction failures are reported as OMERR_BAD_VALUE appended to the original
       // error, before anything is recorded.
       throw OMErrors.OMappend(e, OMErrors.OMERR_BAD_VALUE, this, "registerSrvc");
     }

     //ADD PAGE REF
     try
     {
       PRO_oEnc.OMaddPageRef(sSrvc, sPage, sHelp, OseEnc.OMPAGE_INFO_IS_TEXT, false);
     }
     catch (OMException e)
     {
       throw OMErrors.OMappend(e, OMErrors.OMERR_ADD_FAILED, this, "registerSrvc");
     }

     // Uses the indexer, so re-registering a service name replaces its RegInfo.
     PRO_oRegistrations[sSrvc] = oRegInfo;
     if (getConnectionStatus() == OmneChannel.OPEN)
     {
       try
       {
         PRO_oChannel.sendMsg(buildRegRq(oRegInfo));
       }
       catch (OMException e)
       {
         // OMERR_ENGINE_NOT_STARTED keeps the registration for a later re-send. Any other send
         // failure undoes both the map entry and the page reference before rethrowing.
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
         {
           PRO_oRegistrations.Remove(sSrvc);
           ((OMEnc)PRO_oEnc).OMremovePageRef(sSrvc);
           throw e;
         }
       }
     }

     // Counts registrations recorded, whether or not a message went out.
     PRO_lSvcsRegistered++;
   }
 }

 /*
 * unregisterSrvc
 *
 * UNREGISTER SERVICE
 */
 public virtual void unregisterSrvc(string sSrvc)
 {
   lock(PRO_oChannel)
   {
     // A null name fails with OMERR_BAD_ARG, and an unknown name fails with OMERR_OBJ_NOT_FOUND
     // before anything changes.
     if (sSrvc == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "unregisterSrvc");

     RegInfo oRegInfo = (RegInfo)PRO_oRegistrations[sSrvc];
     if (oRegInfo == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "unregisterSrvc");

     //REMOVE SERVICE AND ASSOC PAGE REF
     PRO_oRegistrations.Remove(sSrvc);

     // By this point the map entry is already removed. A page-reference failure is rethrown as
     // OMERR_REMOVE_FAILED without restoring the entry.
     try
     {
       ((OMEnc)PRO_oEnc).OMremovePageRef(sSrvc);
     }
     catch (OMException e)
     {
       throw OMErrors.OMappend(e, OMErrors.OMERR_REMOVE_FAILED, this, "unregisterSrvc");
     }

     if (getConnectionStatus() == OmneChannel.OPEN)
     {
       try
       {
         // The unregister message carries only the service name. When not connected, nothing is
         // sent and the service is simply no longer among those re-sent.
         PRO_oChannel.sendMsg(buildUnregRq(oRegInfo));
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           throw e;
       }
     }

     PRO_lSvcsUnregistered++;
   }
 }

 /*
 * registerHotSpare
 *
 * REGISTER AS HOT SPARE IN GROUP
 */
 public virtual void registerHotSpare(string sGroup)
 {
   lock(PRO_oChannel)
   {
     // Only one hot-spare group at a time; a second registration needs unregisterHotSpare first.
     if (PRO_sHotSpareGrp != null)
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_BUSY, this, "registerHotSpare");

     if (getConnectionStatus() == OmneChannel.OPEN)
     {
       try
       {
         PRO_oChannel.sendMsg(buildAddHotSpareRq(sGroup));
       }
       catch (OMException e)
       {
         // The group is recorded only after the send succeeds or fails with
         // OMERR_ENGINE_NOT_STARTED; any other send error leaves the engine unregistered.
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           throw e;
       }
     }

     PRO_sHotSpareGrp = sGroup;
   }
 }

 /*
 * unregisterHotSpare
 *
 * UNREGISTER AS HOT SPARE IN GROUP
 */
 public virtual void unregisterHotSpare()
 {
   lock(PRO_oChannel)
   {
     if (PRO_sHotSpareGrp == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NOT_ENABLED, this, "unregisterHotSpare");

     if (getConnectionStatus() == OmneChannel.OPEN)
     {
       try
       {
         // Sends the removal for the recorded group. Clearing the group follows the same rule as
         // registration: it happens unless the send fails with an error other than not started.
         PRO_oChannel.sendMsg(buildRmvHotSpareRq(PRO_sHotSpareGrp));
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           throw e;
       }
     }

     PRO_sHotSpareGrp = null;
   }
 }

 /*
 * getHotSpareGroup
 *
 * RETRIEVE CURRENT HOT SPARE GROUP REGISTERED
 */
 public string getHotSpareGroup()
 {
   return (PRO_sHotSpareGrp);
 }

 /*
 * getEnvKey
 *
 * RETRIEVE KEY OF NETWORK ENVIRONMENT
 */
 public string getEnvKey()
 {
   return (PRO_sEnvKey);
 }

 /*
 * setEnvKey
 *
 * SPECIFY NEW KEY OF NETWORK ENVIRONMENT - REQUIRED IF SWITCHING ENVIRONMENTS SUCCESSFULLY
 */
 public void setEnvKey(string sEnvKey)
 {
   PRO_sEnvKey = sEnvKey;
   // Keeps the engine's copy and the channel's copy of the environment key the same.
   PRO_oChannel.setEnvKey(sEnvKey);
 }

 /*
 * SUBCRIPTION METHODS
 */

 /*
 * addWatch
 *
 * CREATE AND SEND WATCH FOR UPDATES
 */
 public virtual WatchInfo addWatch(RqInfo oRqInfo, string[] asKeysIn, int iType, WatchCb oNotify, object oContext,
                               bool bFlash, bool bEnabled)
 {
   // Uses the engine defaults for flash interval, timeout switch and timeout. The watch is not
   // polled and is activated, so when connected its requests are sent at once.
   return (configureWatch(oRqInfo, asKeysIn, iType, oNotify, oContext, bFlash, PRO_lFlashInterval, PRO_bTimeOut, PRO_lTimeOut,
     bEnabled, false, true));
 }

 public virtual WatchInfo addLoginWatch(RqInfo oRqInfo, string[] asKeysIn, WatchCb oNotify, object oContext)
 {
   // The login watch must be the first watch, which puts it at index 0 of PRO_oWatches.
   if (PRO_oWatches.Count > 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_BUSY, this, "addLoginWatch");
   // Built as an image watch with no flash, no timeout, enabled and not yet activated, so
   // configureWatchInfo sends nothing. The caller's callback is wrapped in LoginTrap.
   PRO_oLoginWatch = configureWatch(oRqInfo, asKeysIn, WatchInfo.WATCH_IMAGE, new LoginTrap(this, oNotify), oContext, false, 0, false, 0, true, false, false);
   // Activation is what actually sends the login image request, if connected.
   activateWatch(PRO_oLoginWatch);
   return PRO_oLoginWatch;
 }

 /*
 * addWatch
 *
 * CREATE AND SEND WATCH WITH TIMEOUT SETTING
 */
 public virtual WatchInfo addWatch(RqInfo oRqInfo, string[] asKeysIn, int iType, WatchCb oNotify, object oContext,
                               bool bFlash, long lFlashInterval, bool bTimeOut, long lTimeOut, bool bEnabled, bool bPolled, bool bActivated)
 {
   return (configureWatch(oRqInfo, asKeysIn, iType, oNotify, oContext, bFlash, lFlashInterval, bTimeOut, lTimeOut, bEnabled, bPolled, bActivated));
 }

 /*
 * SUBSCRIPTION METHODS
 */

 /*
 * addWatch
 *
 * ADD UPDATES SUBSCRIPTION WITH REQUEST FLDS AND DATA
 */
 public virtual WatchInfo addWatch(int[] aiFlds, string[] asData, WatchCb oNotify, object oContext, bool bTacit)
 {
   // Field-based updates watch with no flash, enabled, not polled and activated. bTacit decides
   // whether the router is told.
   return (addWatch(aiFlds, asData, oNotify, oContext, false, 0, true, false, true, bTacit));
 }

 /*
 * addWatch
 *
 * ADD UPDATES SUBSCRIPTION WITH REQUEST FLDS AND DATA, AND FULL SETTING OF PARAMETERS
 */
 public virtual WatchInfo addWatch(int[] aiFlds, string[] asData, WatchCb oNotify, object oContext,
                               bool bFlash, long lFlashInterval, bool bEnabled, bool bPolled, bool bActivated, bool bTacit)
 {
   // aiFlds and asData are parallel arrays; a null data entry becomes an id-only field in
   // initAddWatch.
   WatchInfo oWatch = new WatchInfo(this, aiFlds, asData, oNotify, PRO_sUpdateRq, PRO_sUpdateCancelRq,
                                 oContext, bFlash, lFlashInterval, bEnabled, bActivated, bPolled);

   //CONFIGURE WATCH
   initAddWatch(oWatch, aiFlds, asData, bTacit);
   return (oWatch);
 }

 /*
 * addWatch
 *
 * ADD "SUBSCRIBE ALL" WATCH
 */
 public virtual WatchInfo addWatch(WatchCb oNotify, object oContext, bool bFlash,
		 long lFlashInterval, bool bEnabled, bool bPolled, bool bActivated, bool bTacit)
 {
   // Subscribe-all watch built with the engine's current subscribe-all request names.
   WatchInfo oWatch = new WatchInfo(this, oNotify, PRO_sUpdateAllRq, PRO_sUpdateCancelAllRq,
                                 oContext, bFlash, lFlashInterval, bEnabled, bActivated, bPolled);

   initAddWatch(oWatch, bTacit);

   // Incremented after initAddWatch, so initAddWatch sees the previous count. For the first
   // activated subscribe-all the count is 0, so the request is sent and the count becomes 1; for
   // the second it is 1, so nothing is sent and it becomes 2.
   if (bActivated) //COUNT EVERY ACTIVATED SUBSCRIBE ALL SO REMOVALS KEEP THE COUNTER BALANCED
     PRO_iSubAlls++;

   return (oWatch);
 }

 /*
 * initAddWatch
 *
 * CONFIGURE (UPDATES) WATCH FOR TRANSMISSION
 */
 private void initAddWatch(WatchInfo oWatch, int[] aiFlds, string[] asData, bool bTacit)
 {
   OMField[] oUpdates = null;
   IList oWatchList = null;

   // Tacit mode is set before the watch enters any list, so the send check below and later code
   // see the final mode.
   lock(PRO_oChannel)
   {
     //set tacit mode before adding to watch list.
     if ( bTacit == true ) oWatch.PRO_bTacit=true;

     //CREATE FIELD ARRAY TO SEND
     oUpdates = new OMField[aiFlds.Length];
     // Builds the subscription key from the parallel arrays; asData must be at least as long as
     // aiFlds.
     for (int i = 0; i < oUpdates.Length; i++)
     {
       if (asData[i] != null)
         oUpdates[i] = new OMField(aiFlds[i], asData[i]);
       else
         oUpdates[i] = new OMField(aiFlds[i]);
     }

     //BUILD SUBSCRIPTION FILTER
     if ((oWatchList = (IList)PRO_oSubs.OMfind(oUpdates)) == null)
     {
       // The first watch on this exact field array creates the list that the tree entry maps to.
       oWatchList = new ArrayList();
       PRO_oSubs.OMadd((OMField[])oUpdates, oWatchList);
     }

     oWatchList.Add(oWatch);
     PRO_oWatches.Add(oWatch);

     // The flag is cleared first because setPolled rejects an already-polled watch. setPolled also
     // adds it to the polled list, counts it and starts the poll timer for the first one, and it
     // requires the watch to be in PRO_oWatches already.
     if (oWatch.PRO_bPolled == true)
     {
	//set polled indirectly, since it needs to also start the polling timer if this is the first polled watch.
	oWatch.PRO_bPolled = false;
	setPolled(oWatch);
     }

     // Flashing watches report to the engine's FlashHandler; every failure path and removeWatch
     // detach it again.
     if (oWatch.PRO_bNotifyFlash)
       oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);

     //SEND UPDATE NEGOTIATION MSG
     if (oWatchList.Count == 1 && oWatch.PRO_bTacit == false && oWatch.PRO_bActivated)
     {
       // Only the first watch on a field array sends the updates request. Later watches sharing
       // the array rely on the existing subscription, and tacit or inactive watches send nothing.
       if (getConnectionStatus() == OmneChannel.OPEN)
       {
         try
         {
           PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
         }
         catch (OMException e)
         {
           // OMERR_ENGINE_NOT_STARTED keeps the watch recorded. Any other failure removes the tree
           // entry, the list memberships and the flash observer before rethrowing; the list held
           // only this watch, because the send happens only when the count was 1.
           if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           {
             //revert to initial state ...
             PRO_oSubs.OMremove(oUpdates);
             PRO_oWatches.Remove(oWatch);
             oWatchList.Remove(oWatch);
             if (oWatch.PRO_bNotifyFlash)
               oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
             throw (e);
           }
         }
       }
     }

     // Counts watches recorded, including those whose request was deferred.
     PRO_lWatchesAdded++;
   }
 }

 /*
 * initAddWatch
 *
 * CONFIGURE (SUBSCRIBE ALL) WATCH FOR TRANSMISSION
 */
 private void initAddWatch(WatchInfo oWatch, bool bTacit)
 {
   lock(PRO_oChannel)
   {
     //set tacit mode before adding to watch list.
     if ( bTacit == true ) oWatch.PRO_bTacit=true;

     //IN A SUBSCRIBE ALL, WATCH IS ADDED TO A LIST
     PRO_oSubAll.Add(oWatch);
     // Subscribe-all watches share no field array, so they skip the tree and are kept in
     // PRO_oSubAll and the main list.
     PRO_oWatches.Add(oWatch);

     if (oWatch.PRO_bPolled == true)
     {
	//set polled indirectly, since it needs to also start the polling timer if this is the first polled watch.
	oWatch.PRO_bPolled = false;
	setPolled(oWatch);
     }

     if (oWatch.PRO_bNotifyFlash)
       oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);

     // The caller increments PRO_iSubAlls afterwards, so zero here means no activated
     // subscribe-all exists yet and this watch sends the shared request.
     if (PRO_iSubAlls == 0 && oWatch.PRO_bTacit == false && oWatch.PRO_bActivated)
     {
       if (getConnectionStatus() == OmneChannel.OPEN)
       {
         try
         {
           PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
         }
         catch (OMException e)
         {
           // On a failure other than not started, the list memberships and flash observer are
           // undone. PRO_iSubAlls has not been changed yet at this point.
           if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           {
             //UNDO CHANGES
             PRO_oSubAll.Remove(oWatch);
             PRO_oWatches.Remove(oWatch);
             if (oWatch.PRO_bNotifyFlash)
               oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
             throw (e);
           }
         }
       }
     }

     PRO_lWatchesAdded++;
   }
 }

 /*
 * expandWatch
 *
 * EXPAND WATCH TO MODIFY NEXT LEVEL OF REC EXTENSION
 */
 public virtual void expandWatch(WatchInfo oWatch, string[] asKeyData)
 {
   // Expects one string per key id of the watch's RqInfo.
   expandWatchInt(oWatch, asKeyData, false);
 }

 public virtual void expandWatchLoad(WatchInfo oWatch, string[] asKeyData)
 {
   // Used when loading; expects key count plus selector count strings. Only the first key-count
   // strings are read, and selector values still come from the RqInfo.
   expandWatchInt(oWatch, asKeyData, true);
 }

 /*
 * expandWatchInt
 *
 * EXPAND WATCH, OPTION TO INCLUDE SELECTORS
 */
 public virtual void expandWatchInt(WatchInfo oWatch, string[] asKeyData, bool bOnLoad)
 {
   if (oWatch == null || asKeyData == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "expandWatch");

   lock(PRO_oChannel)
   {
     if (!containsWatch(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "expandWatch");

     // Only image-type watches have record keys to expand, so updates-only watches fail with
     // OMERR_BAD_MODE.
     if (oWatch.getType() != WatchInfo.WATCH_IMAGE && oWatch.getType() != WatchInfo.WATCH_IMAGE_AND_UPDATES)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_MODE, this, "expandWatch");

     RqInfo oRqInfo = oWatch.getRqInfo();
     OMRequest oRq = oWatch.getRqObj();

     // The pending image request's callout entry is removed before re-keying; it is re-armed with
     // a fresh clock further down for non-tacit activated watches. A missing entry is ignored.
     if (oWatch.PRO_bTimeOut)
     {
       try
       {
         PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_NOT_FOUND)
           throw e;
       }
     }

     //CREATE FIELD ARRAY FROM RECEIVED FORM
     int[] iIds = oRqInfo.getKeys();
     // Selectors may be null, in which case the key array holds only the key fields.
     OMField[] oFlds = oRqInfo.getSelectors();
     OMField[] oKeys;
     if (oFlds != null)
       oKeys = new OMField[iIds.Length + oFlds.Length];
     else
       oKeys = new OMField[iIds.Length];

     int iKeyDataLen;
     // With RqInfo keys {1,2} and one selector, expandWatch needs 2 strings and expandWatchLoad
     // needs 3; any other count fails with OMERR_BAD_VALUE.
     if (bOnLoad)
       iKeyDataLen = oKeys.Length;
     else
       iKeyDataLen = iIds.Length;

     //VERIFY NUMBER OF KEYS IN REC EXTENSION
     if (iKeyDataLen != asKeyData.Length)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "expandWatch");

     //EXTRACT KEYS FROM COMPLETE FORM
     for (int i = 0; i < iIds.Length; i++)
     {
       // Every key must have a value; a null entry fails with OMERR_BAD_VALUE, because expansion
       // targets one concrete record.
       if (asKeyData[i] != null)
         oKeys[i] = new OMField(iIds[i], asKeyData[i]);
       else
         throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "expandWatch");
     }

     //SET ANY IMAGE SELECTORS
     if (oFlds != null)
       for (int i = 0; i < oFlds.Length; i++)
       {
         // Selectors carrying data keep it, and empty ones become id-only fields, after the keys
         // in the array.
         if (oFlds[i].OMgetCurLen() > 0)
           oKeys[iIds.Length + i] = new OMField(oFlds[i].OMgetFieldId(), oFlds[i].OMgetDataString());
         else
           oKeys[iIds.Length + i] = new OMField(oFlds[i].OMgetFieldId());
       }

     //ADD TO WATCH LIST OF NEW HIERARCHY AND SUBSCRIPTION TREE
     if (!oWatch.expandKeys(oKeys, PRO_oSubs))
       throw OMErrors.OMcreate(OMErrors.OMERR_DUP_ENTRY, this, "expandWatch");

     // expandKeys returning false is reported as OMERR_DUP_ENTRY before the tree is touched.
     // Afterwards the watch joins, or starts, the list for the new key array.
     IList oWatchList;
     if ((oWatchList = (IList)PRO_oSubs.OMfind(oKeys)) == null)
     {
       oWatchList = new ArrayList();
       PRO_oSubs.OMadd(oKeys, oWatchList);
     }
     oWatchList.Add(oWatch);

     // Records the new keys in the watch's image state before anything is sent.
     oWatch.expandImage(oKeys);

     // Tacit watches keep the local expansion but send nothing and do not re-arm a timeout.
     if (oWatch.PRO_bTacit == false)
     {
       if (oWatch.PRO_bTimeOut)
       {
         // The clock restarts for any timed watch, but the callout entry is inserted only for
         // activated ones.
         oWatch.PRO_oRequest.OMstartClock();
         if (oWatch.PRO_bActivated)
           PRO_oCallOut.OMinsert(oRq, oWatch, false, oRq.OMgetTimeOut());
       }

       if (oWatch.PRO_bActivated)
       {
         if (getConnectionStatus() == OmneChannel.OPEN)
         {
           try
           {
             // Sends the image request for the new keys. An updates request follows only when this
             // watch is alone on the key array and its type includes updates.
             PRO_oChannel.sendMsg(oRq.OMcreateRqNM(oKeys));

             if (oWatchList.Count == 1) //EXPANSION STATE IS ALWAYS PARENT, SINCE ORPHANS DON'T GET EXPANDED
             {
               if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
                 PRO_oChannel.sendRawMsg(oWatch.buildExpandedUpdateRq(oKeys));
             }
           }
           catch (OMException e)
           {
             // OMERR_ENGINE_NOT_STARTED leaves the expansion recorded. Other failures remove the
             // tree entry for the new keys and rethrow.
             if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
             {
               PRO_oSubs.OMremove(oKeys);
               throw (e);
             }
           }
         }
       }
     }
   }
 }

 /*
 * expandWatch
 *
 * EXPAND WATCH, SPECIFYING NEXT LEVEL OF WATCH FLDS (AND DATA) ONLY
 */
 public virtual void expandWatch(WatchInfo oWatch, int[] aiFlds, string[] asData)
 {
   if (oWatch == null || aiFlds == null || asData == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "expandWatch");

   // Field ids and data must pair one to one; the check runs before locking.
   if (aiFlds.Length != asData.Length)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "expandWatch");

   lock(PRO_oChannel)
   {
     if (!containsWatch(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "expandWatch");

     // Only watch types that carry updates can gain update fields.
     if (oWatch.getType() != WatchInfo.WATCH_UPDATES && oWatch.getType() != WatchInfo.WATCH_IMAGE_AND_UPDATES)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_MODE, this, "expandWatch");

     //CREATE NEW UPDATE PORTION FOR ADDITION TO FILTERS
     OMField[] oUpdates = new OMField[aiFlds.Length];
     for (int i = 0; i < aiFlds.Length; i++)
     {
       // A null data entry means any value of that field.
       if (asData[i] == null)
         oUpdates[i] = new OMField(aiFlds[i]);
       else
         oUpdates[i] = new OMField(aiFlds[i], asData[i]);
     }

     //ADD TO WATCH LIST OF NEW HIERARCHY AND SUBSCRIPTION TREE
     if (!oWatch.expandSub(oUpdates, PRO_oSubs))
       throw OMErrors.OMcreate(OMErrors.OMERR_DUP_ENTRY, this, "expandWatch");

     // expandSub returning false means the field array is already part of the watch and is
     // reported as OMERR_DUP_ENTRY; otherwise the watch joins the tree list for the array.
     IList oWatchList;
     if ((oWatchList = (IList)PRO_oSubs.OMfind(oUpdates)) == null)
     {
       oWatchList = new ArrayList();
       PRO_oSubs.OMadd(oUpdates, oWatchList);
     }

     oWatchList.Add(oWatch);

     //SEND UPDATE REQUEST
     if (oWatchList.Count == 1)
     {
       // Only the first watch on the array, if activated and not tacit, sends the expanded updates
       // request; the others share it.
       if (oWatch.isActivated() && oWatch.PRO_bTacit == false)
       {
         if (getConnectionStatus() == OmneChannel.OPEN)
         {
           try
           {
             PRO_oChannel.sendRawMsg(oWatch.buildExpandedUpdateRq(oUpdates));
           }
           catch (OMException e)
           {
             if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
             {
               PRO_oSubs.OMremove(oUpdates);
               throw (e);
             }
           }
         }
       }
     }
   }
 }

 /*
 * contractWatch
 *
 * CONTRACT WATCH TO MODIFY NEXT LEVEL OF REC EXTENSION
 */
 public virtual void contractWatch(WatchInfo oWatch, string[] asKeyData)
 {
   if (oWatch == null || asKeyData == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "contractWatch");

   lock(PRO_oChannel)
   {
     if (!containsWatch(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "contractWatch");

     if (oWatch.getType() != WatchInfo.WATCH_IMAGE && oWatch.getType() != WatchInfo.WATCH_IMAGE_AND_UPDATES)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_MODE, this, "contractWatch");

     RqInfo oRqInfo = oWatch.getRqInfo();
     OMRequest oRq = oWatch.getRqObj();

     //CREATE FIELD ARRAY FROM RECEIVED FORM
     int[] iIds = oRqInfo.getKeys();
     // Unlike expansion, this array holds only key fields, with no selectors.
     OMField[] oKeys = new OMField[iIds.Length];

     //VERIFY NUMBER OF KEYS IN REC EXTENSION
     if (iIds.Length != asKeyData.Length)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "contractWatch");

     //EXTRACT KEYS FROM COMPLETE FORM
     for (int i = 0; i < iIds.Length; i++)
     {
       if (asKeyData[i] != null)
         oKeys[i] = new OMField(iIds[i], asKeyData[i]);
       else
         throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "contractWatch");
     }

     //CONTRACT
     if (!oWatch.contractKeys(oKeys))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "contractWatch");

     // contractKeys succeeded, so the watch's key entry is looked up to take it off the shared
     // list and out of its image state.
     IList oFiltList = (IList)PRO_oSubs.OMfind(oKeys);
     oFiltList.Remove(oWatch);
     oWatch.contractImage(oKeys);

     if (oFiltList.Count == 0)
     {
       // The last watch on these keys drops the tree entry, and only then is a contracted updates
       // request sent, for activated non-tacit watches. No image request is sent on contraction.
       PRO_oSubs.OMremove(oKeys);

       if (oWatch.isActivated() && oWatch.PRO_bTacit == false)
       {
         if (getConnectionStatus() == OmneChannel.OPEN)
         {
           try
           {
             PRO_oChannel.sendRawMsg(oWatch.buildContractedUpdateRq(oKeys));
           }
           catch (OMException e)
           {
             if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
               throw (e);
           }
         }
       }
     }
   }
 }

 /*
 * contractWatch
 *
 * CONTRACT WATCH, SPECIFYING NEXT LEVEL OF WATCH FLDS (AND DATA) ONLY
 */
 public virtual void contractWatch(WatchInfo oWatch, int[] aiFlds, string[] asData)
 {
   if (oWatch == null || aiFlds == null || asData == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "contractWatch");

   if (aiFlds.Length != asData.Length)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_VALUE, this, "contractWatch");

   lock(PRO_oChannel)
   {
     if (!containsWatch(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "contractWatch");

     //CREATE NEW UPDATE PORTION FOR REMOVAL FROM FILTER
     OMField[] oUpdates = new OMField[aiFlds.Length];
     for (int i = 0; i < aiFlds.Length; i++)
     {
       if (asData[i] == null)
         oUpdates[i] = new OMField(aiFlds[i]);
       else
         oUpdates[i] = new OMField(aiFlds[i], asData[i]);
     }

     //CONTRACT WATCH HIERARCHY, AND SUBSCRIPTION TREE
     if (!oWatch.contractSub(oUpdates))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "contractWatch");

     // After contractSub succeeds, the watch leaves the list for this field array.
     IList oWatchList = (IList)PRO_oSubs.OMfind(oUpdates);
     oWatchList.Remove(oWatch);

     if (oWatchList.Count == 0)
     {
       // Same last-one-out rule as key contraction: the entry goes, and a contraction message is
       // sent only for an activated non-tacit watch while connected.
       PRO_oSubs.OMremove(oUpdates);

       if (oWatch.isActivated() && oWatch.PRO_bTacit == false)
       {
         if (getConnectionStatus() == OmneChannel.OPEN)
         {
           try
           {
             PRO_oChannel.sendRawMsg(oWatch.buildContractedUpdateRq(oUpdates));
           }
           catch (OMException e)
           {
             if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
               throw (e);
           }
         }
       }
     }
   }
 }

 /*
 * getWatchFinder
 *
 * PUBLIC METHOD TO RETRIEVE PRE-CONFIGURED WF (only by request format and watch type so far...)
 */
 public WatchFinder getWatchFinder(RqInfo oRqInfo, int iType)
 {
   // The type must be one of the three watch types.
   if (iType != WatchInfo.WATCH_IMAGE &&
       iType != WatchInfo.WATCH_UPDATES &&
       iType != WatchInfo.WATCH_IMAGE_AND_UPDATES)
   {
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "getWatchFinder");
   }

   // A null RqInfo is allowed. A non-null one must be registered with this engine, and an
   // unregistered one is reported as OMERR_NULL_ARG.
   if (oRqInfo != null)
   {
     if (!PRO_oRqKeys.Contains(oRqInfo))
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "getWatchFinder");
   }

   return (new WatchFinder(iType, oRqInfo));
 }

 /*
 * getWatchFinder
 *
 * RETRIEVES PRE-CONFIGURED WF FROM RQ NAME ALONE.
 */
 public WatchFinder getWatchFinder(int iType, string sRq, int[] aiKeys)
 {
   RqInfo oInfo = null;

   if (iType != WatchInfo.WATCH_IMAGE &&
       iType != WatchInfo.WATCH_UPDATES &&
       iType != WatchInfo.WATCH_IMAGE_AND_UPDATES)
   {
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "getWatchFinder");
   }

   bool bFound = false;
   // Unlike findRqInfo, key ids are compared position by position: keys {1,2} do not match a
   // stored {2,1}. The first match in list order is used.
   for (int i = 0, iSize = PRO_oRqKeys.Count; i < iSize; i++)
   {
     oInfo = (RqInfo)PRO_oRqKeys[i];
     if (oInfo.PRO_sRqName.CompareTo(sRq) == 0 
         && aiKeys.Length == oInfo.PRO_aiKeys.Length)
     {
       bool bMatch = true;
       for (int j = 0; j < aiKeys.Length; j++)
       {
         if (aiKeys[j] != oInfo.PRO_aiKeys[j])
         {
           bMatch = false;
           break;
         }
       }
       if (bMatch == true)
       {
         bFound = true;
         break;
       }
     }
   }
   // No matching format is reported as OMERR_NULL_ARG.
   if (bFound == false)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "getWatchFinder");

   return (new WatchFinder(iType, oInfo));
 }

 /*
 * removeWatch
 *
 * REMOVE WATCH FROM REAL-TIME UPDATES
 */
 public virtual void removeWatch(WatchInfo oWatch)
 {
   // Checked before locking; a watch not in PRO_oWatches fails with OMERR_OBJ_NOT_FOUND.
   if (oWatch == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "removeWatch");

   // Decided inside the lock from the watch's state after its tree entries are removed.
   bool bSendCancel = false;
   lock(PRO_oChannel)
   {
     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "removeWatch");

     // Must run while the watch is still in PRO_oWatches, because setAsync requires membership. It
     // keeps the polled count right and stops the poll timer when this was the last polled watch.
     if (PRO_oPolledWatches.Contains(oWatch))
       setAsync(oWatch);

     if (PRO_oLoginWatch == oWatch)
       PRO_oLoginWatch = null;

     //DELETE SUBJECT FROM WATCH LIST OF ACTIVE WATCHES
     PRO_oWatches.Remove(oWatch);

     //DETACH WATCH FROM ANY FILTERS
     detachFilters(oWatch);

     //REMOVE FLASHER BIT-BUCKET, MARK WATCH AS DELETED
     if (oWatch.PRO_bNotifyFlash)
       oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);

     // Only image-type watches have a request. Its callout entry exists only if the watch was
     // activated and timed, mirroring the insertion rules, and the request-id map entry is dropped
     // in either case.
     if (oWatch.PRO_oRequest != null)
     {
       //REMOVE FROM CALLOUT
       if (oWatch.isActivated() && oWatch.PRO_bTimeOut)
       {
         try
         {
           PRO_oCallOut.OMdelete(oWatch.PRO_oRequest);
         }
         catch (OMException e)
         {
           if (e.OMgetLastError() != OMErrors.OMERR_NOT_FOUND)
             throw e;
         }
       }

       //REMOVE FROM MAP
       PRO_oWatchRqs.Remove(oWatch.PRO_oRequest.OMgetId());
     }

     //DELETE FROM SUBSCRIPTION TREE (SINGLE MEMBERSHIP MODEL)
     //OWN HIERARCHY
     if (oWatch.PRO_oKeysList != null)
     {
       // Each key array the watch holds is looked up, the watch is removed from its list, and the
       // tree entry is deleted when the list becomes empty. The scan stops at the first match,
       // because a watch joins each list once.
       for (int i = 0, iSize = oWatch.PRO_oKeysList.Count; i < iSize; i++)
       {
         OMField[] oKeys = (OMField[])oWatch.PRO_oKeysList[i];
         IList oFiltList = (ArrayList)PRO_oSubs.OMfind(oKeys);
         if (oFiltList != null)
         {
           for (int j = 0, iOfSize = oFiltList.Count; j < iOfSize; j++)
           {
             if ((WatchInfo)oFiltList[j] == oWatch)
             {
               oFiltList.RemoveAt(j);
               if (oFiltList.Count > 0)
                 break;

               PRO_oSubs.OMremove(oKeys);
               break;
             }
           }
         }
       }
     }

     //OWN UPDATES
     if (oWatch.PRO_oFldsList != null)
     {
       // Same cleanup for the watch's update field arrays.
       for (int i = 0, iSize = oWatch.PRO_oFldsList.Count; i < iSize; i++)
       {
         OMField[] oFlds = (OMField[])oWatch.PRO_oFldsList[i];
         IList oWatchList = (IList)PRO_oSubs.OMfind(oFlds);
         if (oWatchList != null)
         {
           for (int j = 0, iOfSize = oWatchList.Count; j < iOfSize; j++)
           {
             if (((WatchInfo)oWatchList[j]) == oWatch)
             {
               oWatchList.RemoveAt(j);
               if (oWatchList.Count > 0)
                 break;

               PRO_oSubs.OMremove(oFlds);
               break;
             }
           }
         }
       }
     }

     //SEND CANCEL UPDATE
     PRO_lWatchesRemoved++;
     // Flags are set after the tree cleanup, so the watch object is marked deleted, disabled and
     // without flash even if the caller still holds it.
     oWatch.PRO_bDeleted = true;
     oWatch.PRO_bEnabled = false;
     oWatch.PRO_bNotifyFlash = false;

     // Subscribe-all: the counter is decremented only for activated watches, matching where
     // addWatch and activateWatch increment it. The cancel goes out only when the count reaches
     // zero.
     if (oWatch.PRO_bSubAll)
     {
       PRO_oSubAll.Remove(oWatch);

       if (oWatch.isActivated())
         PRO_iSubAlls--;

       if (PRO_iSubAlls == 0 && oWatch.isActivated() && oWatch.PRO_bTacit == false)
       {
         if (getConnectionStatus() == OmneChannel.OPEN)
           bSendCancel = true;
       }
     }
     else
     {
       // A regular watch sends a cancel only if it carries updates; image-only watches hold no
       // standing subscription.
       if (oWatch.isActivated() && oWatch.PRO_bTacit == false)
       {
         if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
         {
           if (getConnectionStatus() == OmneChannel.OPEN)
             bSendCancel = true;
         }
       }
     }

     if (bSendCancel == true)
     {
       OMMessage oCancelRq;

       try
       {
         // The cancel is built against the tree after this watch's entries were removed. A
         // zero-length message means there is nothing to cancel, and nothing is sent.
         oCancelRq = oWatch.buildCancelUpdatesRq(PRO_oSubs);
         if (oCancelRq.OMgetMsgLen() > 0)
           PRO_oChannel.sendRawMsg(oCancelRq);
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           throw (e);
       }
     }
   }
 }

 /*
 * enableWatch
 *
 * ENABLE WATCH FOR UPDATES
 */
 public virtual void enableWatch(WatchInfo oWatch)
 {
   // Locks this rather than the channel. Enabling an enabled watch fails with
   // OMERR_ALREADY_ENABLED, which is why enableAllWatches checks first.
   lock(this)
   {
     if (oWatch == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "enableWatch");

     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "enableWatch");

     if (oWatch.isEnabled())
       throw OMErrors.OMcreate(OMErrors.OMERR_ALREADY_ENABLED, this, "enableWatch");

     //ONLY ENABLE IS BIT-BUCKET; WILL DISCARD INCOMING UPDATES
     oWatch.enable();
   }
 }

 /// <summary>
 /// Sends the requests of a watch that was added without activation, or records activation to be
 /// sent later when not connected.
 /// </summary>
 public virtual void activateWatch(WatchInfo oWatch)
 {
   OMRequest oRq = null;
   long lTimeOut;
   bool bActivateImage = true;

   if (oWatch == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "activateWatch");

   lock(PRO_oChannel)
   {
     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "activateWatch");

     if (oWatch.isActivated())
       throw OMErrors.OMcreate(OMErrors.OMERR_ALREADY_ACTIVE, this, "activateWatch");

     // For subscribe-all watches the counter is raised whatever happens next. Only the first
     // activated one sends the shared request (count 0 → 1); later ones skip the send (for example
     // 1 → 2).
     if (oWatch.PRO_bSubAll)
     {
       if (PRO_iSubAlls > 0)
         bActivateImage = false;

       PRO_iSubAlls++;
     }

     // Tacit watches, later subscribe-alls, or a closed channel skip all sending and arming, but
     // the watch is still marked activated below.
     if (oWatch.PRO_bTacit == false && bActivateImage == true &&
         getConnectionStatus() == OmneChannel.OPEN)
     {
       // The timeout is armed before the send so the request is timed from dispatch. It is removed
       // again if the send fails with anything but not started.
       if (oWatch.PRO_bTimeOut)
       {
         oRq = oWatch.getRqObj();
         lTimeOut = oRq.OMgetTimeOut();
         oRq.OMstartClock();
         PRO_oCallOut.OMinsert(oRq, oWatch, false, lTimeOut);
       }

       try
       {
         // A combined watch sends both requests, updates first and then the image request.
         if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
           PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());

         if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
           PRO_oChannel.sendMsg(oWatch.PRO_oRequest.OMgetRqNM());
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
         {
           if (oWatch.PRO_bTimeOut)
             PRO_oCallOut.OMdelete(oRq);

           throw e;
         }
       }
     }

     // Marked activated even when nothing was sent, so sendWatches includes it in the re-send.
     oWatch.activate();
   }
 }

 /*
 * disableWatch
 *
 * SUSPEND WATCH FROM UPDATING DATA
 */
 public virtual void disableWatch(WatchInfo oWatch)
 {
   lock(this)
   {
     if (oWatch == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "disableWatch");

     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "disableWatch");

     if (!oWatch.isEnabled())
       throw OMErrors.OMcreate(OMErrors.OMERR_NOT_ENABLED, this, "disableWatch");

     // Disabling a disabled watch fails with OMERR_NOT_ENABLED, which disableAllWatches avoids by
     // checking first.
     oWatch.disable();
   }
 }

 public void setPolled(WatchInfo oWatch)
 {
   // Locks this. It is also called from initAddWatch and configureWatchInfo while they hold the
   // channel lock, so the watch is already listed when the membership check runs.
   lock(this)
   {
     if (oWatch == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "setPolled");

     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "setPolled");

     if (oWatch.PRO_bPolled)
       throw OMErrors.OMcreate(OMErrors.OMERR_ALREADY_POLLED, this, "setPolled");

     // Counting goes 0→1 for the first polled watch, which starts the poll timer; later ones only
     // raise the count.
     oWatch.setPolled();
     PRO_oPolledWatches.Add(oWatch);
     ++PRO_iPolledWatchCount;

     //IF FIRST POLLED WATCH, START TIMED COMPACTION
     if (PRO_iPolledWatchCount == 1)
       startTimer(PRO_sPollTimer);
   }
 }

 public void setAsync(WatchInfo oWatch)
 {
   lock(this)
   {
     if (oWatch == null)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "setAsync");

     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "setAsync");

     if (!oWatch.PRO_bPolled)
       throw OMErrors.OMcreate(OMErrors.OMERR_ALREADY_ASYNC, this, "setAsync");

     // The reverse of setPolled: the count dropping to 0 stops the poll timer, which stays
     // registered with the channel.
     oWatch.setAsync();
     PRO_oPolledWatches.Remove(oWatch);
     --PRO_iPolledWatchCount;

     //IF LAST POLLED WATCH, UN-START TIMED COMPACTION
     if (PRO_iPolledWatchCount == 0)
       stopTimer(PRO_sPollTimer);
   }
 }

 /*
 * removeAllWatches
 *
 * REMOVE ALL ACTIVE IMAGE WATCHES FROM ENGINE
 */
 public virtual void removeAllWatches()
 {
   lock(PRO_oChannel)
   {
     // A copy, because removeWatch changes PRO_oWatches.
     IList oWatches = new ArrayList(PRO_oWatches);

     for (int i = 0, iSize = oWatches.Count; i < iSize; i++)
     {
       WatchInfo oWatch = (WatchInfo)oWatches[i];
       // Tacit watches, such as those behind else counters, are kept.
       if (oWatch.PRO_bTacit == false)
         removeWatch(oWatch);
     }
     // The login reference is cleared even if the login watch was not removed in the loop.
     PRO_oLoginWatch = null;
   }
 }

 /*
 * enableAllWatches
 *
 * ENABLE ALL WATCHES TO ACTIVELY UPDATE
 */
 public virtual void enableAllWatches()
 {
   lock(this)
   {
     // Iterates the live list, which is safe because enableWatch changes only the watch, not the
     // list.
     for (int i = 0, iSize = PRO_oWatches.Count; i < iSize; i++)
       if (!((WatchInfo)PRO_oWatches[i]).isEnabled())
         enableWatch((WatchInfo)PRO_oWatches[i]);
   }
 }

 /*
 * disableAllWatches
 *
 * DISABLE ALL WATCHES FROM UPDATING
 */
 public virtual void disableAllWatches()
 {
   lock(this)
   {
     for (int i = 0, iSize = PRO_oWatches.Count; i < iSize; i++)
       if (((WatchInfo)PRO_oWatches[i]).isEnabled())
         disableWatch((WatchInfo)PRO_oWatches[i]);
   }
 }

 /*
 * setAllWatchesPolled
 *
 * SET ALL WATCHES TO BE POLLED FOR UPDATES
 */
 public virtual void setAllWatchesPolled()
 {
   lock(this)
   {
     // Each watch that is not yet polled goes through setPolled, so the count and timer are
     // maintained.
     for (int i = 0, iSize = PRO_oWatches.Count; i < iSize; i++)
     {
       WatchInfo oWatch = (WatchInfo)PRO_oWatches[i];
       if (!oWatch.isPolled())
       {
	  setPolled(oWatch);
       }
     }
   }
 }

 /*
 * setAllWatchesAsync
 *
 * SET ALL WATCHES TO BE ACTIVELY NOTIFIED OF UPDATES
 */
 public virtual void setAllWatchesAsync()
 {
   lock(this)
   {
     for (int i = 0, iSize = PRO_oWatches.Count; i < iSize; i++)
     {
       WatchInfo oWatch = (WatchInfo)PRO_oWatches[i];
       if (oWatch.isPolled())
       {
	  setAsync(oWatch);
       }
     }
   }
 }

 /*
 * removeAllRqs
 *
 * REMOVE ALL ACTIVE DATABASE REQUESTS FROM ENGINE
 */
 public virtual void removeAllRqs()
 {
   lock(this)
   {
     // A snapshot of the values, because removeRq removes entries from the map.
     IList oRqs = new ArrayList(PRO_oOtherRqs.Values);

     for (int i = 0, iSize = oRqs.Count; i < iSize; i++)
       removeRq((OMRequest)oRqs[i]);
   }
 }

 /*
 * refreshImage
 *
 * RESENDS A NEW IMAGE REQUEST AND RETRANSMIT.
 */
 public virtual void refreshImage(WatchInfo oWatch, bool bFlash)
 {
   OMRequest oRq = null;

   if (oWatch == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "refreshImage");

   if (oWatch.PRO_bTacit)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_MODE, this, "refreshImage");

   // The watch is checked under the lock for membership, activation, an open channel and an image
   // type, in that order.
   lock(PRO_oChannel)
   {
     if (!PRO_oWatches.Contains(oWatch))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "refreshImage");

     if (!oWatch.isActivated())
       throw OMErrors.OMcreate(OMErrors.OMERR_NOT_ACTIVE, this, "refreshImage");

     if (getConnectionStatus() != OmneChannel.OPEN)
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "refreshImage");

     if (oWatch.getType() != WatchInfo.WATCH_IMAGE && oWatch.getType() != WatchInfo.WATCH_IMAGE_AND_UPDATES)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_MODE, this, "refreshImage");

     //SET THE BIT-BUCKET FUNCTION
     oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);
     if (bFlash)
     {
       oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);
       oWatch.enableFlash();
     }
     else
     {
       oWatch.disableFlash();
     }

     //RESEND REQUEST BASED ON WATCH FILTER
     oRq = oWatch.getRqObj();
     // The timeout is read before OMreset, because resendRq shows reset clears it.
     long lTimeOut = oRq.OMgetTimeOut();

     oRq.OMreset();

     // A new image request is built from the watch's current state, so expansions made since
     // creation are included.
     oRq.OMsetRqNM(oWatch.buildImageRq());

     if (oWatch.PRO_bTimeOut)
     {
       oRq.OMsetTimeOut(lTimeOut);
       oRq.OMstartClock();

       try
       {
         // If the request is still in the callout, OMERR_ALREADY_FOUND is handled by deleting and
         // re-inserting the entry with the new clock.
         PRO_oCallOut.OMinsert(oRq, oWatch, false, lTimeOut);
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ALREADY_FOUND)
           throw e;

         PRO_oCallOut.OMdelete(oRq);
         PRO_oCallOut.OMinsert(oRq, oWatch, false, lTimeOut);
       }
     }

     PRO_oChannel.sendMsg(oRq.OMgetRqNM());
   }
 }

 /*
 * resendRq
 *
 * RESETS AN ALREADY SENT RQ AND RETRANSMITS.
 */
 public virtual void resendRq(OMRequest oRq)
 {
   if (oRq == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "resendRq");

   // Only requests that carry an RqCb callback object, as configureRq sets, can be resent.
   RqCb oCB = (RqCb)oRq.OMgetCbObj();
   if (oCB == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "resendRq");

   lock(PRO_oChannel)
   {
     if (getConnectionStatus() != OmneChannel.OPEN)
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "resendRq");

     //RESEND REQUEST BASED ON WATCH FILTER
     long lTimeOut = oRq.OMgetTimeOut();

     oRq.OMreset(); //THIS CLEARS TIME OUT SETTING

     // A request whose timeout is 0 is resent untimed, with no callout entry.
     if (lTimeOut != 0)
     {
       oRq.OMstartClock();
       oRq.OMsetTimeOut(lTimeOut);

       try
       {
         PRO_oCallOut.OMinsert(oRq, oCB, false, lTimeOut);
       }
       catch (OMException e)
       {
         if (e.OMgetLastError() != OMErrors.OMERR_ALREADY_FOUND)
           throw e;

         PRO_oCallOut.OMdelete(oRq);
         PRO_oCallOut.OMinsert(oRq, oCB, false, lTimeOut);
       }
     }

     PRO_oChannel.sendMsg(oRq.OMgetRqNM());
   }
 }

 /*
 * sendMsg
 *
 * ENGINE TRANSMITS MSG TO ROUTER
 */
 public void sendMsg(OMNM oMsg)
 {
   // These three send helpers throw OMERR_ENGINE_NOT_STARTED when the channel is not OPEN, rather
   // than deferring the message.
   if (getConnectionStatus() == OmneChannel.OPEN)
   {
     PRO_oChannel.sendMsg(oMsg);
     return;
   }

   throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "sendMsg");
 }

 /*
 * sendRawMsg
 *
 * ENGINE TRANSMITS MSG WITHOUT REQUEST WRAPPER
 */
 public void sendRawMsg(OMMessage oMsg)
 {
   if (getConnectionStatus() == OmneChannel.OPEN)
   {
     PRO_oChannel.sendRawMsg(oMsg);
     return;
   }

   throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "sendRawMsg");
 }

 /*
 * sendSelf
 *
 * ENGINE PUTS MSG ON ITS OWN QUEUE.
 */
 public void sendSelf(OMMessage oMsg)
 {
   if (getConnectionStatus() == OmneChannel.OPEN)
   {
     PRO_oChannel.sendSelf(oMsg);
     return;
   }

   throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "sendSelf");
 }

 /*
 * dropQueue
 *
 * CLEAR ENGINE QUEUE
 */
 public void dropQueue()
 {
   PRO_oChannel.dropQueue();
 }

 /*
 * addTimer
 *
 * ADD A TIMER TO ENGINE TIMER QUEUE
 */
 public string addTimer(OMTimerCallback oCallback, long lFreq, object oContext)
 {
   // Timers belong to the channel; the returned id is the handle for start, stop, frequency and
   // removal.
   return (PRO_oChannel.addTimer(oCallback, lFreq, oContext));
 }

 /*
 * startTimer
 *
 * START ENGINE TIMER
 */
 public void startTimer(string sTimer)
 {
   PRO_oChannel.startTimer(sTimer);
 }

 /*
 * setTimerFreq
 *
 * SET FREQUENCY OF ENGINE TIMER
 */
 public void setTimerFreq(string sTimer, long lFreq)
 {
   PRO_oChannel.setTimerFreq(sTimer, lFreq);
 }

 /*
 * stopTimer
 *
 * STOP ENGINE TIMER
 */
 public void stopTimer(string sTimer)
 {
   PRO_oChannel.stopTimer(sTimer);
 }

 /*
 * removeTimer
 *
 * REMOVE ENGINE TIMER FROM TIMER QUEUE
 */
 public void removeTimer(string sTimer)
 {
   PRO_oChannel.removeTimer(sTimer);
 }

 /*
 * postEvent
 *
 * POST AN EVENT FROM ENGINE
 */
 public string postEvent(OMTimerCallback oCallback, long lDelay, object oContext)
 {
   return (PRO_oChannel.postEvent(oCallback, lDelay, oContext));
 }

 /*
 * postEvent
 *
 * POST AN EVENT TO BE OPTIONALLY PLACED ON A SEPARATE QUEUE
 */
 public string postEvent(OMTimerCallback oCallback, long lDelay, bool bAsync,
                         object oContext)
 {
   return (PRO_oChannel.postEvent(oCallback, lDelay, bAsync, oContext));
 }

 /*
 * cancelEvent
 *
 * CANCEL AN EVENT
 */
 public void cancelEvent(string sEvent)
 {
   PRO_oChannel.cancelEvent(sEvent);
 }

 /*
 * getCurTransport
 *
 * RETRIEVE CURRENT NAME OF CONNECTION TRANSPORT
 */
 public string getCurTransport()
 {
   return (PRO_oChannel.getCurTransport());
 }

 /*
 * getFilterList
 *
 * GET LIST OF FILTERS
 */
 public IList getFilterList()
 {
   lock(this)
   {
     // These getters return copies taken under the lock, so callers can iterate without racing
     // engine changes.
     return (new ArrayList(PRO_oFilters));
   }
 }

 /*
 * getRqInfoList
 *
 * GET LIST OF AVAILABLE RQ KEY FORMAT
 */
 public virtual IList getRqInfoList()
 {
   lock(this)
   {
     return (new ArrayList(PRO_oRqKeys));
   }
 }

 /*
 * getWatchList
 *
 * GET LIST OF ACTIVE WATCHES
 */
 public virtual IList getWatchList()
 {
   lock(this)
   {
     return (new ArrayList(PRO_oWatches));
   }
 }

 /*
 * getElseCounters
 *
 * GET LIST OF ACTIVE ELSE COUNTERS
 */
 public virtual IList getElseCounters()
 {
   lock(this)
   {
     return (new ArrayList(PRO_oElseCounters));
   }
 }

 /*
 * getRqList
 *
 * GET LIST OF ACTIVE DATABASE REQUESTS
 */
 public virtual IList getRqList()
 {
   lock(this)
   {
     return (new ArrayList(PRO_oOtherRqs.Values));
   }
 }

 /*
 * getSuspRqs
 *
 * GET LIST OF SUSPENDED REQUESTS
 */
 public virtual IList getSuspRqs()
 {
   lock(this)
   {
     return (new ArrayList(PRO_oResumableRqs.Values));
   }
 }

 /// <summary>
 /// The inhibit flag is only stored and read through these three methods; pollNow does not consult
 /// it.
 /// </summary>
 public bool pollingInhibited()
 {
   lock (this)
   {
     return(PRO_bInhibitPolling);
   }
 }

 public void inhibitPolling()
 {
   lock (this)
   {
     PRO_bInhibitPolling = true;
   }
 }

 public void disinhibitPolling()
 {
   lock (this)
   {
     PRO_bInhibitPolling = false;
   }
 }

 public void pollNow()
 {
   IList oPolledWatches;
   int iSize;
   // The polled list is copied under the lock, and callbacks run outside it, so a callback can
   // call back into the engine.
   lock (this)
   {
     oPolledWatches = new ArrayList(PRO_oPolledWatches);
     iSize = oPolledWatches.Count;
   }
   for(int i = 0;i < iSize; i++)
   {
     WatchInfo oWatch = (WatchInfo)oPolledWatches[i];
     // Pending images are delivered in order and cleared before the watch's polled notification,
     // which runs for every polled watch whether or not it had images.
     if (oWatch.images().Count > 0)
     {
       for (int j = 0; j < oWatch.PRO_oPendingImages.Count; j++)
       {
         oWatch.notifyImage((OMByteBuffer)oWatch.PRO_oPendingImages[j]);
       }
       oWatch.clearImages();
     }
     oWatch.notifyPolled();
   }
 }

 /*
 * resumeSuspRq
 *
 * RESUME A SUSPENDED REQUEST
 */
 public virtual bool resumeSuspRq(string sKey)
 {
   OMNM oRqMsg;

   // The suspended entry is removed before its resume message is sent. It returns true whenever
   // the key existed, even if there was no resume message; sendMsg throws if the channel is
   // closed.
   lock(PRO_oChannel)
   {
     if (!PRO_oResumableRqs.Contains(sKey))
       return (false);

     OMRequest oSuspRq = (OMRequest)PRO_oResumableRqs[sKey];
     PRO_oResumableRqs.Remove(sKey);

     if ((oRqMsg = oSuspRq.OMgetResumeRq()) != null)
       sendMsg(oRqMsg);

     return (true);
   }
 }

 /*
 * abortSuspRq
 *
 * ABORT A SUSPENDED REQUEST
 */
 public bool abortSuspRq(string sKey)
 {
   OMNM oRqMsg;

   // Returns true only when the key existed and an abort message was sent. The entry is removed in
   // every case where the key existed.
   lock(PRO_oChannel)
   {
     if (!PRO_oResumableRqs.Contains(sKey))
       return (false);

     OMRequest oSuspRq = (OMRequest)PRO_oResumableRqs[sKey];
     PRO_oResumableRqs.Remove(sKey);

     if ((oRqMsg = oSuspRq.OMgetAbortRq()) != null)
     {
       sendMsg(oRqMsg);
       return (true);
     }

     return (false);
   }
 }

 /*
 * unsuspendRq
 *
 * RESUME SUSPENDED REQUEST
 */
 public void unsuspendRq(OMRequest oRq)
 {
   lock(this)
   {
     // Removes by the request's own suspension key, under lock(this) rather than the channel lock
     // used by resume and abort.
     PRO_oResumableRqs.Remove(oRq.OMgetSuspKey());
   }
 }

 /*
 * containsWatch
 *
 * RETURN TRUE IF ENGINE HAS REGISTERED A WATCH OBJECT
 */
 public virtual bool containsWatch(WatchInfo oWatch)
 {
   // Reads PRO_oWatches without taking a lock; callers here hold the channel lock.
   if (oWatch == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "containsWatch");

   return (PRO_oWatches.Contains(oWatch));
 }

 /*
 * addElseCounter
 *
 * CONFIGURE COUNTERS
 */
 public ElseCounter addElseCounter(int[] aiFlds, string[] asData)
 {
   lock(PRO_oChannel)
   {
     // The counter rides on a tacit updates watch with the shared counter callback. Being tacit,
     // it joins the local tree without sending anything to the router.
     WatchInfo oWatch = addWatch(aiFlds, asData, PRO_oCounterCB, null, true);
     ElseCounter oCounter = new ElseCounter(oWatch);
     // The counter becomes the watch's context object, linking the callback back to it.
     oWatch.PRO_oContext = oCounter;

     PRO_oElseCounters.Add(oCounter);

     return (oCounter);
   }
 }

 public ElseCounter addElseCounter()
 {
   lock(PRO_oChannel)
   {
     // Subscribe-all counter: no flash, interval 0, enabled, not polled, activated and tacit.
     // Because it is activated, PRO_iSubAlls is incremented, and because it is tacit, no request
     // is sent.
     WatchInfo oWatch = addWatch((WatchCb)PRO_oCounterCB, null,
                                 false, 0, true, false, true, true); 
     ElseCounter oCounter = new ElseCounter(oWatch);
     oWatch.PRO_oContext = oCounter;

     PRO_oElseCounters.Add(oCounter);

     return (oCounter);
   }
 }

 /*
 * removeElseCounter
 *
 * REMOVE COUNTERS FROM ENGINE
 */
 public void removeElseCounter(ElseCounter oCounter)
 {
   lock(PRO_oChannel)
   {
     if (!PRO_oElseCounters.Contains(oCounter))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "removeElseCounter");

     PRO_oElseCounters.Remove(oCounter);
     // Removing the counter also removes its watch, including its tree entries.
     removeWatch(oCounter.PRO_oWatch);
   }
 }

 /*
 * resetElseCounter
 *
 * RESET COUNTER
 */
 public void resetElseCounter(ElseCounter oCounter)
 {
   lock(this)
   {
     if (!PRO_oElseCounters.Contains(oCounter))
       throw OMErrors.OMcreate(OMErrors.OMERR_OBJ_NOT_FOUND, this, "resetElseCounter");

     oCounter.reset();
   }
 }

 /*
 * containsRq
 *
 * RETURN TRUE IF ENGINE HAS REGISTERED A REQUEST OBJECT
 */
 public virtual bool containsRq(OMRequest oRq)
 {
   if (oRq == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "containsRq");

   // Only one-off requests are found here; watch image requests live in PRO_oWatchRqs.
   return (PRO_oOtherRqs.Contains(oRq.OMgetId()));
 }

 /*
 * dumpFilterSubscriptions
 *
 * DUMPS FILTER SUBSCRIPTION HISTORY
 */
 public virtual void dumpFilterSubscriptions()
 {
   PRO_oSubs.OMdump();
 }

 public virtual void dumpFilterSubscriptions(StringBuilder oBuf)
 {
   PRO_oSubs.OMdump(oBuf);
 }

 /*
 * dumpSubscriptions
 *
 * DUMPS SUBSCRIPTION HISTORY
 */
 public virtual void dumpSubscriptions()
 {
   PRO_oSubs.OMdump();
 }

 public virtual void dumpSubscriptions(StringBuilder oBuf)
 {
   PRO_oSubs.OMdump(oBuf);
 }

 /*
 * dumpSubscriptionMeters
 *
 * DUMPS SUBSCRIPTION METERS
 */
 public virtual void dumpSubscriptionMeters()
 {
   // Prints the subscription tree's counters to the console.
   OMSubscriptionMeters oMeters = PRO_oSubs.OMgetMeters();
   System.Console.Out.WriteLine("   additions : " + oMeters.OMgetAdditions());
   System.Console.Out.WriteLine("    removals : " + oMeters.OMgetRemovals());
   System.Console.Out.WriteLine("     matches : " + oMeters.OMgetMatches());
   System.Console.Out.WriteLine("good matches : " + oMeters.OMgetGoodMatches());
   System.Console.Out.WriteLine(" bad matches : " + oMeters.OMgetBadMatches());
 }

 /*
 * dumpCallOut
 *
 * DUMPS CALLOUT ENTRIES
 */
 public virtual void dumpCallOut()
 {
   if(PRO_oCallOut != null)
   {
     PRO_oCallOut.OMdump();
   }
 }

 /*
 * setConnectionListener
 *
 * SET ASYNCHRONOUS CONNECTION STATUS NOTIFICATION
 */
 public virtual void setConnectionListener(OMConnectionListener oListener)
 {
   PRO_oChannel.setConnectionListener(oListener);
 }

 /*
 * setCmdListener
 *
 * SET CMD NOTIFICATION
 */
 public virtual void setCmdListener(CmdCb oListener)
 {
   PRO_oCmdCb = oListener;
 }

 /*
 * enableHeartbeat
 *
 * ENABLE HEARTBEAT ON REGISTRATION SO ENGINE WILL
 * INFORM LISTENER WHEN INACTIVITY ON NETWORK.
 */
 public virtual void enableHeartbeat(HeartbeatListener oListener, long lInterval)
 {
   lock(PRO_oChannel)
   {
     PRO_oChannel.setHeartbeatListener(oListener);
     PRO_oChannel.enableHeartbeat(lInterval);
   }
 }

 /*
 * disableHeartbeat
 *
 * TURN OFF HEARTBEAT
 */
 public virtual void disableHeartbeat()
 {
   lock(PRO_oChannel)
   {
     PRO_oChannel.disableHeartbeat();
   }
 }

 /*
 * setTimeOut
 *
 * SET DEFAULT TIME OUT
 */
 public virtual void setTimeOut(long lTimeOut)
 {
   // Zero or negative values are rejected; the new default applies only to watches created
   // afterwards.
   if (lTimeOut <= 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "setTimeOut");

   PRO_lTimeOut = lTimeOut;
 }

 /*
 * setFlashInterval
 *
 * SET INTERVAL TO RESET FLASH BITS TO ZERO
 */
 public virtual void setFlashInterval(long lFlashInterval)
 {
   if (lFlashInterval <= 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "setFlashInterval");

   PRO_lFlashInterval = lFlashInterval;
 }

 /*
 * getFlashInterval
 *
 * GET FLASH INTERVAL SETTING
 */
 public virtual long getFlashInterval()
 {
   return (PRO_lFlashInterval);
 }

 /*
 * inQuietMode
 *
 * RETURN ENGINE'S QUIET MODE STATUS
 */
 public virtual bool inQuietMode()
 {
   return (PRO_bQuietMode);
 }

 /*
 * timeoutEnabled
 *
 * RETURN ENGINE TIME OUT STATUS
 */
 public virtual bool timeoutEnabled()
 {
   return (PRO_bTimeOut);
 }

 /*
 * enableTimeOut
 *
 * TURN ON TIME OUT
 */
 public virtual void enableTimeOut()
 {
   // Changes only the default for the seven-argument addWatch; existing watches keep their own
   // setting.
   PRO_bTimeOut = true;
 }

 /*
 * disableTimeOut
 *
 * TURN OFF TIME OUT
 */
 public virtual void disableTimeOut()
 {
   PRO_bTimeOut = false;
 }

 /*
 * getOmneVerse
 *
 * RETURN DATABASE FOR ENGINE
 */
 public virtual OMNEVerse getOmneVerse()
 {
   return (PRO_oVerse);
 }

 public virtual OmneChannel getOmneChannel()
 {
   return PRO_oChannel;
 }

 /*
 * setCaller
 *
 * set caller object
 */
 public virtual void setCaller(object oCaller)
 {
   PRO_oCaller = oCaller;
 }

 /*
 * getCaller
 *
 * get caller object
 */
 public virtual object getCaller()
 {
   return (PRO_oCaller);
 }

 /*
 * switchTransport
 *
 * SWITCH TO A NEW DEVICE WHILE RUNNING
 */
 public void switchTransport(string sDevice)
 {
   lock(PRO_oChannel)
   {
     // Device changes need a running engine; the new device is also stored in PRO_sDevice.
     if (stopped() || !started())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "switchTransport");

     PRO_sDevice = sDevice;
     PRO_oChannel.switchTransport(sDevice);
   }
 }

 /*
 * addDevice
 *
 * ADD A NEW DEVICE TO THE CURRENT DEVICE STRING
 */
 public virtual void addDevice(string sDevice)
 {
   lock(PRO_oChannel)
   {
     if (stopped() || !started())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "addDevice");

     PRO_oChannel.addDevice(sDevice);
   }
 }

 /*
 * removeDevice
 *
 * REMOVE A NEW DEVICE TO THE CURRENT DEVICE STRING
 */
 public virtual void removeDevice(string sDevice)
 {
   lock(PRO_oChannel)
   {
     if (stopped() || !started())
       throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "removeDevice");

     PRO_oChannel.removeDevice(sDevice);
   }
 }

 public void setCertName(string sName)
 {
   PRO_oChannel.setCertName(sName);
 }

 public string getCertName()
 {
   return PRO_oChannel.getCertName();
 }

 /*
 * getEnc
 *
 * RETRIEVE THE ENGINE ENCYCLOPAEDIA
 */
 public virtual OseEnc getEnc()
 {
   return (PRO_oEnc);
 }

 /*
 * getCurSeqNum
 *
 * RETURN THE CURRENT SEQ NUM FROM CONNECTION TO ROUTER (If RECONNECTED )
 */
 public virtual long getCurSeqNum()
 {
   return (PRO_lSeqNum);
 }

 public void setUpdateRq(string sRq)
 {
   // The request names are passed into each WatchInfo when it is constructed, so a change affects
   // only watches created afterwards. Null is rejected.
   if (sRq == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "setUpdateRq");
   PRO_sUpdateRq = sRq;
 }

 public void setUpdateCancelRq(string sRq)
 {
   if (sRq == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "setUpdateCancelRq");
   PRO_sUpdateCancelRq = sRq;
 }

 public string getUpdateRq()
 {
   return PRO_sUpdateRq;
 }

 public string getUpdateCancelRq()
 {
   return PRO_sUpdateCancelRq;
 }

 /*
 * addAdminPage
 *
 * ADD AN ADDITIONAL ADMIN PAGE TO ACCOMPANY REGISTRATION OF SERVICES
 */
 public void addAdminPage(string sPage)
 {
   PRO_oChannel.addAdminPage(sPage);
 }

 /*
 * replaceAdminPage
 *
 * REPLACE AN ADMIN PAGE WITH ANOTHER
 */
 public void replaceAdminPage( string sOrigPage, string sNewPage)
 {
   PRO_oChannel.replaceAdminPage( sOrigPage, sNewPage);
 }

 /*
 * loadWatches
 *
 * CREATE WATCHES FROM FILE, IMPORTING THEM INTO ENGINE
 */
 public IList loadWatches(string sFile, WatchCb oNotify, object oContext)
 {
   // Reads records in file order. RqInfo records are kept in a local table by watch key, and a
   // later WatchInfo record finds its format through that key, so formats must precede their
   // watches, as saveWatches writes them.
   lock(this)
   {
     IList oWatches = new ArrayList();
     OMFileStream oStream = null;

     try
     {
       WatchInfo oWatch;
       OMMessage oMsg;
       OMNM oNm;
       string sDataType;
       string sWatchKey;
       IDictionary oRqInfos = new Hashtable();
       RqInfo oRqInfo;
       int iKeys, iFlds;

       oStream = new OMFileStream(OMStream.OMSTREAM_INFILE, sFile, "infile");

       while ((oMsg = oStream.OMgetMessage()) != null)
       {
         oNm = new OMNM(oMsg);
         sDataType = oNm.OMgetDataString(OseEnc.PG_TYPE_ID, 0);
         // Records without a type are skipped; unknown types are traced and ignored.
         if (OMPage.empty(sDataType))
           continue;

         sWatchKey = oNm.OMgetDataString(OseEnc.PG_WATCH_KEY_ID, 0);

         if (sDataType.CompareTo("RqInfo") == 0)
         {
           if ((oRqInfo = loadRqInfo(oNm)) != null)
             oRqInfos[sWatchKey] = oRqInfo;
         }
         else if (sDataType.CompareTo("WatchInfo") == 0)
         {
           // Type-info parameter 0 is the number of key sets and parameter 1 the number of field
           // sets that loadWatch reads from the following entries.
           iKeys = OMPage.getParamInt(oNm, OseEnc.PG_TYPE_INFO, 0);
           iFlds = OMPage.getParamInt(oNm, OseEnc.PG_TYPE_INFO, 1);

           // An empty watch key means the watch has no request format, as for an updates-only
           // watch.
           if (!OMPage.empty(sWatchKey))
             oRqInfo = (RqInfo)oRqInfos[sWatchKey];
           else
             oRqInfo = null;

           if ((oWatch = loadWatch(oNm, oRqInfo, oNotify, iKeys, iFlds, oContext)) != null)
             oWatches.Add(oWatch);
         }
         else
         {
           trace(OMMisc.LOG_INFO, "loadWatches : unknown data type " + sDataType + ", ignoring");
         }
       }

       return (oWatches);
     }
     catch (OMException e)
     {
       // OM errors pass through unchanged; other exceptions become OMERR_FILE_ERROR, and the
       // stream is closed in every case.
       throw e;
     }
     catch (System.Exception)
     {
       throw OMErrors.OMcreate(OMErrors.OMERR_FILE_ERROR, this, "loadWatches");
     }
     finally
     {
       if (oStream != null)
         oStream.OMcloseStream();
     }
   }
 }

 /*
 * loadRqInfo
 *
 * CREATE REQUEST FORMAT FROM A LOADED MESSAGE AND ADD IT TO ENGINE
 */
 protected RqInfo loadRqInfo(OMNM oNm)
 {
   RqInfo oRqInfo;

   // A successfully read format is also added to the engine's list, not only to the load table.
   if ((oRqInfo = new RqInfo(oNm)) != null)
   {
     PRO_oRqKeys.Add(oRqInfo);
     trace(OMMisc.LOG_INFO, "loadRqInfo : loading rqinfo from [" + oNm + "]");
     return (oRqInfo);
   }

   trace(OMMisc.LOG_INFO, "loadRqInfo : could not create RqInfo from [" + oNm + "]");

   return (null);
 }

 /*
 * loadWatch
 *
 * CREATE WATCH FROM A LOADED MESSAGE AND ADD IT TO ENGINE
 */
 protected WatchInfo loadWatch(OMNM oNm, RqInfo oRqInfo, WatchCb oNotify, int iKeys, int iFlds, object oContext)
 {
   WatchInfo oWatch = null;
   OMField[] oKeys = null;
   string[] sKeys = null;
   int[] iFlds2 = null;

   trace(OMMisc.LOG_INFO, "loadWatch : creating watch from [" + oNm + "]");

   if ((oWatch = new WatchInfo(this, oNm, oRqInfo, oNotify, oContext)) != null)
   {
     // Image watches: the first key set registers the watch through configureWatchInfo in load
     // mode, the next iKeys−1 entries expand its keys, and then iFlds entries expand its update
     // fields. For iKeys 3 and iFlds 2 that means 4 OMnext calls.
     if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
     {
       trace(OMMisc.LOG_INFO, "creating image watch");

       oKeys = oWatch.getKeys();
       sKeys = new string[oKeys.Length];
       for (int i = 0; i < sKeys.Length; i++)
         sKeys[i] = oKeys[i].OMgetDataString();

       configureWatchInfo(oWatch, oRqInfo, sKeys, true);

       for (int i = 1; i < iKeys; i++)
       {
         if (!oNm.OMnext())
           throw OMErrors.OMcreate(OMErrors.OMERR_NOT_FOUND, this, "loadWatch");

         // Later key sets are read using the field ids of the first key set, instance 0 of each.
         for (int j = 0; j < sKeys.Length; j++)
           sKeys[j] = oNm.OMgetDataString(oKeys[j].OMgetFieldId(), 0);

         expandWatchLoad(oWatch, sKeys);

         trace(OMMisc.LOG_INFO, "expanded image watch");
       }

       for (int i = 0; i < iFlds; i++)
       {
         if (!oNm.OMnext())
           throw OMErrors.OMcreate(OMErrors.OMERR_NOT_FOUND, this, "loadWatch");

         // Each field-set entry is copied whole, so its field count sets the array sizes.
         iFlds2 = new int[oNm.OMgetNumberOfFields()];
         sKeys = new string[iFlds2.Length];

         int j = 0;
         for (OMField oFld = oNm.OMgetFirstField();
              oFld != null;
              oFld = oNm.OMgetNextField())
         {
           iFlds2[j] = oFld.OMgetFieldId();
           sKeys[j] = oFld.OMgetDataString();
           j++;
         }

         expandWatch(oWatch, iFlds2, sKeys);

         trace(OMMisc.LOG_INFO, "expanded updates watch");
       }
     }
     else if (oWatch.getType() == WatchInfo.WATCH_UPDATES)
     {
       // Updates watches: the first field set registers the watch through initAddWatch and iFlds−1
       // further entries expand it. Running out of entries fails with OMERR_NOT_FOUND.
       trace(OMMisc.LOG_INFO, "creating updates watch");

       oKeys = oWatch.getSubFlds();
       iFlds2 = new int[oKeys.Length];
       sKeys = new string[oKeys.Length];
       for (int i = 0; i < sKeys.Length; i++)
       {
         iFlds2[i] = oKeys[i].OMgetFieldId();
         sKeys[i] = oKeys[i].OMgetDataString();
       }

       initAddWatch(oWatch, iFlds2, sKeys, oWatch.PRO_bTacit);

       for (int i = 1; i < iFlds; i++)
       {
         if (!oNm.OMnext())
           throw OMErrors.OMcreate(OMErrors.OMERR_NOT_FOUND, this, "loadWatch");

         iFlds2 = new int[oNm.OMgetNumberOfFields()];
         sKeys = new string[iFlds2.Length];

         int j = 0;
         for (OMField oFld = oNm.OMgetFirstField();
              oFld != null;
              oFld = oNm.OMgetNextField())
         {
           iFlds2[j] = oFld.OMgetFieldId();
           sKeys[j] = oFld.OMgetDataString();
           j++;
         }

         expandWatch(oWatch, iFlds2, sKeys);

         trace(OMMisc.LOG_INFO, "expanded updates watch");
       }
     }
   }
   else
   {
     trace(OMMisc.LOG_INFO, "loadWatch : could not create WatchInfo from [" + oNm + "]");
   }

   return (oWatch);
 }

 /*
 * saveWatches
 *
 * EXPORT DATA TO A FILE
 */
 public void saveWatches(string sFile)
 {
   lock(this)
   {
     OMFileStream oStream = null;

     try
     {
       //ATTEMPT OVERWRITE
       oStream = new OMFileStream(OMStream.OMSTREAM_OUTFILE, sFile, "outfile");

       // Formats are written before watches, which is the order loadWatches depends on.
       if (PRO_oRqKeys.Count > 0)
       {
         for (int i = 0; i < PRO_oRqKeys.Count; i++)
           oStream.OMputBuf(((RqInfo)PRO_oRqKeys[i]).save());
       }

       if (PRO_oWatches.Count > 0)
       {
         for (int i = 0; i < PRO_oWatches.Count; i++)
           oStream.OMputBuf(((WatchInfo)PRO_oWatches[i]).save());
       }
     }
     catch (OMException e)
     {
       throw e;
     }
     catch (System.Exception)
     {
       throw OMErrors.OMcreate(OMErrors.OMERR_FILE_ERROR, this, "saveWatches");
     }
     finally
     {
       if (oStream != null)
         oStream.OMcloseStream();
     }
   }
 }

 /*
 * saveWatches
 *
 * EXPORT ACTIVE WATCH REQUESTS TO A FILE
 */
 public void saveWatches(string sFile, int Type)
 {
   lock(this)
   {
     OMFileStream oStream = null;

     try
     {
       //ATTEMPT OVERWRITE
       oStream = new OMFileStream(OMStream.OMSTREAM_OUTFILE, sFile, "outfile");

       // Writes the messages activateWatch would send, updates request then image request, for
       // each activated non-tacit watch.
       for (int i = 0; i < PRO_oWatches.Count; i++)
       {
         WatchInfo oWatch = (WatchInfo)PRO_oWatches[i];
         if (oWatch.isActivated() && oWatch.PRO_bTacit == false)
         {
           if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
             oStream.OMputMessage(oWatch.buildUpdatesRq());

           if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
             oStream.OMputMessage(oWatch.PRO_oRequest.OMgetRqNM().OMwriteMsg());
         }
       }
     }
     catch (OMException e)
     {
       throw e;
     }
     catch (System.Exception)
     {
       throw OMErrors.OMcreate(OMErrors.OMERR_FILE_ERROR, this, "saveWatches");
     }
     finally
     {
       if (oStream != null)
         oStream.OMcloseStream();
     }
   }
 }

 public void setPollFreq(long lFreq)
 {
   // The period must be positive; it is stored and applied to the running poll timer.
   if (lFreq <= 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "setPollFreq");

   PRO_lPollFreq = lFreq;

   setTimerFreq(PRO_sPollTimer, lFreq);
 }

 /*
 * name
 *
 * RETRIEVE THE NAME OF THE ENGINE
 */
 public string name()
 {
   return (PRO_sName);
 }

 public override string ToString()
 {
   StringBuilder oBuf = new StringBuilder();
   string sState = null;
   int iWatches = 0;

   // Derived from the two flags: neither set means initialized, started alone means running, and
   // stopped wins over started.
   if (!started() && !stopped())
     sState = "initialized";
   else if (started() && !stopped())
     sState = "running";
   else if (stopped())
     sState = "stopped";
   else
     sState = "unknown";

   // PRO_oWatches can still be null if init failed before creating the collections.
   if (PRO_oWatches != null)
     iWatches = PRO_oWatches.Count;

   oBuf.Append("OmneStreamEngine[" + PRO_sName + "] (" + iWatches + " watches) <" + sState + ">");
   return (oBuf.ToString());
 }

 ~OmneStreamEngine()
 {
   // The destructor runs the same teardown. It is a no-op after stop, clean or a failed
   // constructor because each of those sets the cleaned flag.
   if (!cleaned())
     Finalizer();
 }

  /*
 * buildRegRq
 *
 * CONSTRUCT REGISTRATION REQUEST
 */
 protected internal OMNM buildRegRq(RegInfo oRegInfo)
 {
   OMNM oMsg = new OMNM();

   oMsg.OMaddData(OseEnc.PG_SERVICE_REQ,   "register");
   oMsg.OMaddData(OseEnc.PG_SERVICE_ID,    oRegInfo.getSrvc());
   // The rule goes out as decimal text, for example FORWARD_ROUND_ROBIN as "2".
   oMsg.OMaddData(OseEnc.PG_RULE_TYPE,     System.Convert.ToString(oRegInfo.getRule()));

   return (oMsg);
 }

 /*
 * buildUnregRq
 *
 * CONSTRUCT UNREGISTRATION REQUEST
 */
 protected internal OMNM buildUnregRq(RegInfo oRegInfo)
 {
   OMNM oMsg = new OMNM();

   // Unregistration identifies the service by name only.
   oMsg.OMaddData(OseEnc.PG_SERVICE_REQ,   "unregister");
   oMsg.OMaddData(OseEnc.PG_SERVICE_ID,    oRegInfo.getSrvc());

   return (oMsg);
 }

 /*
 * buildAddHotSpareRq
 *
 * CONSTRUCT ADD_HOT_SPARE REQUEST
 */
 protected internal OMNM buildAddHotSpareRq(string sGroup)
 {
   OMNM oMsg = new OMNM();

   oMsg.OMaddData(OseEnc.PG_SERVICE_REQ, "add_hot_spare");
   oMsg.OMaddData(OseEnc.PG_GROUP_ID, sGroup);

   return (oMsg);
 }

 /*
 * buildRmvHotSpareRq
 *
 * CONSTRUCT REMOVE_HOT_SPARE REQUEST
 */
 protected internal OMNM buildRmvHotSpareRq(string sGroup)
 {
   OMNM oMsg = new OMNM();

   oMsg.OMaddData(OseEnc.PG_SERVICE_REQ, "remove_hot_spare");
   oMsg.OMaddData(OseEnc.PG_GROUP_ID, sGroup);

   return (oMsg);
 }

 /*
 * uniqueId
 *
 * MULTI-PURPOSE CLIENT ID GENERATOR
 */
 protected internal string uniqueId()
 {
   // Request ids join the engine's hash code and a sequence number from OMMisc with "_", for
   // example "12345_7" for hash 12345 and sequence 7.
   StringBuilder oBuf = new StringBuilder();

   //ENGINE/CLIENT HASHCODE
   oBuf.Append(System.Convert.ToString(this.GetHashCode()));
   oBuf.Append("_");

   //SEQ NUM
   oBuf.Append(System.Convert.ToString(OMMisc.OMnextSeqNum()));

   return (oBuf.ToString());
 }

 /*
 * Finalizer
 *
 * FINALIZE ENGINE
 */
 protected internal virtual void Finalizer()
 {
   // Does nothing after stop, which already tore down. Each step has its own try so one failure
   // does not skip the rest, which matters when uninit runs it on a half-built engine with null
   // fields.
   if (!stopped())
   {
     try
     {
       // The object is removed only if it is this engine. When init failed because another engine
       // already had the name, that engine's entry stays.
       if ((object)PRO_oVerse.OMfetchObject(PRO_sName + ":" + OMPrimal.OMCLASS_OMNESTREAMENGINE) == (object)this)
         PRO_oVerse.OMremoveObject(PRO_sName + ":" + OMPrimal.OMCLASS_OMNESTREAMENGINE);
     }
     catch (System.Exception ) {}

     try
     {
       // A null encyclopaedia means init failed before creating it, so there is nothing of this
       // engine's to remove.
       if (PRO_oEnc != null)
         PRO_oVerse.OMremoveEnc(PRO_sName + "_" + OMPrimal.OMENC_ENCYCLOPAEDIA);
     }
     catch (System.Exception ) {}

     try
     {
       PRO_oCallOut.OMclose();
     }
     catch (System.Exception ) {}

     try
     {
       PRO_oChannel.clean();
     }
     catch (System.Exception ) {}

     if (PRO_bOwn)
     {
       try
       {
         PRO_oVerse.OMshutdown();
       }
       catch (System.Exception ) {}
     }
   }
 }

 /*
 * initOmneStreamEngine
 *
 * COMMON INITIALIZATION METHOD
 */
 protected internal virtual void initOmneStreamEngine(string sAdmin, string sName, OMNEVerse oVerse, bool bSecure, bool bSecureAdmin,
                                                   string sAdminSrvr, string sCertFile, string sCertName,
                                                   string sProxyAddr, string sDevice, string sEnvKey,
                                                   bool bQueued, int iFlowControlType, int iEncoding,
                                                   long lMemThreshold, bool bEnableAdminCnnctr)
 {
   OMEnc oOMEnc = null;
   OMEnc oCbOMEnc = null;
   string sDbId;   //ENGINE DB ID

   //VERIFY MANDATORY ARGUMENTS
   if (oVerse == null)
   {
     // Exactly one of admin name and database is required: neither fails with OMERR_NULL_ARG, and
     // both fail with OMERR_BAD_ARG.
     if (sAdmin == null || sAdmin.Length == 0)
       throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "initOmneStreamEngine");
   }

   if (oVerse != null)
   {
     if (sAdmin != null && sAdmin.Length > 0)
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "initOmneStreamEngine");
   }

   if (sDevice == null || sDevice.Length == 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "initOmneStreamEngine");

   if (sName == null || sName.Length == 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "initOmneStreamEngine");

   // Throttling needs a positive memory threshold; no flow control ignores the threshold; any
   // other type is rejected.
   switch (iFlowControlType)
   {
     case OmneChannel.THROTTLED_FLOW_CONTROL:
       if (lMemThreshold <= 0)
	 throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "initOmneStreamEngine");
       break;
     case OmneChannel.NO_FLOW_CONTROL:
       break;
     default:
       throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "initOmneStreamEngine");
   }

   PRO_sEnvKey = sEnvKey;

   PRO_sDevice = sDevice;
   PRO_sName = sName;

   /* INSTANTIATE PROPERTIES */
   PRO_oSubs = new OMSubscriptions();
   // All collections exist before the database work starts, so later failures leave ToString and
   // Finalizer with valid lists.
   PRO_oFilterSubs = new OMSubscriptions();
   PRO_oTimeOutHandler = new TimeOutHandler();
   PRO_oRqTimeOutHandler = new RqTimeOutHandler();
   PRO_oFlashHandler = new FlashHandler(this);

   PRO_oRqKeys = new ArrayList();
   PRO_oWatches = new ArrayList();
   PRO_oSubAll = new ArrayList();
   PRO_oFilters = new ArrayList();
   PRO_oRegistrations = new Hashtable();
   PRO_oResumableRqs = new Hashtable();
   // The two request maps are wrapped with Hashtable.Synchronized, unlike the other collections.
   PRO_oOtherRqs = Hashtable.Synchronized(new Hashtable());
   PRO_oWatchRqs = Hashtable.Synchronized(new Hashtable());
   PRO_oElseCounters = new ArrayList();
   PRO_oCounterCB = new ElseCounterCb();

   //USE OMNE VERSE PROVIDED OR CREATE A NEW ONE
   if (oVerse == null)
   {
     // Admin-client settings are applied to the generator only when the engine creates its own
     // database.
     if (sAdminSrvr != null)
     {
       OMNEVerseGenerator.setAdminClnt(sAdminSrvr);
       OMNEVerseGenerator.setAdminCertName(sCertName);
       OMNEVerseGenerator.openAdminClnt(true);
       OMNEVerseGenerator.encryptAdminClnt(bSecureAdmin);
     }

     // Enabling the admin connector is deferred; it is enabled near the end of init only when
     // bEnableAdminCnnctr is true, for created and supplied databases alike.
     OMNEVerseGenerator.delayEnablingAdmninCnnctr(true);
     PRO_oVerse = OMNEVerseGenerator.create(sAdmin);
     PRO_bOwn = true;
   }
   else
   {
     PRO_oVerse = oVerse;
     PRO_bOwn = false;
   }

   // The duplicate check and the final OMstoreObject happen under the same database lock, so two
   // engines initialising the same name on one database cannot both pass.
   lock(PRO_oVerse)
   {
     /* INITIALIZE OMNE ENGINE OBJECT */
     /* GOLD RELEASE MUST USE sName FOR CLASS INSTANCE NAME */
     sDbId = PRO_sName + ":" + OMPrimal.OMCLASS_OMNESTREAMENGINE;

     // A name already taken in this database fails with OMERR_DUP_OBJ before anything is added to
     // it.
     if (PRO_oVerse.OMfetchObject(sDbId) != null)
       throw OMErrors.OMcreate(OMErrors.OMERR_DUP_OBJ, this, "initOmneStreamEngine");

     /* INITIALIZE ENGINE ENCYCLOPAEDIA */
     PRO_oEnc = new OseEnc(PRO_oVerse, PRO_sName + "_" + OMPrimal.OMENC_ENCYCLOPAEDIA);
     // The callout comes from the database; stop passes it back, and Finalizer closes it.
     PRO_oCallOut = PRO_oVerse.OMgetCallOut(false);

     //ADD OSE PACKAGE
     ((OMEnc)PRO_oEnc).OMaddPackage(OSE_PREFIX);

     //ADD CLIENT PAGES TO ENCYCLOPAEDIA
     addClientPages(PRO_oEnc);

     // The engine encyclopaedia is registered only after the package and client pages are added.
     PRO_oVerse.OMaddPageEnc(PRO_oEnc);

     PRO_oVerse.OMsetCaller(this);

     oOMEnc = PRO_oVerse.OMgetPageEnc(OMNEVerse.STD_PAGE_OBJ);
     // The standard page and callback encyclopaedias are shared by all engines on the database, so
     // a second engine finds the package already present, and OMERR_DUP_ENTRY is ignored.
     try
     {
       //ADD OSE PACKAGE TO PAGE OBJECT
       oOMEnc.OMaddPackage(OSE_PREFIX);
     }
     catch (OMException e)
     {
       if (e.OMgetLastError() != OMErrors.OMERR_DUP_ENTRY)
         throw e;
     }

     oCbOMEnc = PRO_oVerse.OMgetCallbackEnc(OMNEVerse.STD_CBK_OBJ);
     try
     {
       //ADD OSE PACKAGE TO CALLBACK OBJECT
       oCbOMEnc.OMaddPackage(OSE_PREFIX);
     }
     catch (OMException e)
     {
       if (e.OMgetLastError() != OMErrors.OMERR_DUP_ENTRY)
         throw e;
     }

     /* ADD STD FUNCTIONALITY TO OMNE VERSE */
     addCallbacks(oCbOMEnc);

     /* ADD PAGES FOR ANY (NON-CALLBACK) EXTENSIONS TO OseEnc */
     addPages(oOMEnc);

     /* INITIALIZE CONNECTION TO OMNE */
     OmneChannelGenerator.setSecure(bSecure);

     // The generator settings apply to the channel created just below; its callbacks are the three
     // names addCallbacks registered.
     OmneChannelGenerator.setOmneVerse(PRO_oVerse);
     OmneChannelGenerator.setContext(this);

     OmneChannelGenerator.setQueued(bQueued);
     OmneChannelGenerator.setServiceCB("ose_stream_callback");
     OmneChannelGenerator.setFinishOpenCB("ose_finish_open_callback");
     OmneChannelGenerator.setStartCloseCB("ose_start_close_callback");

     OmneChannelGenerator.setProxyAddr(sProxyAddr);

     // Flow control and the queue threshold are set only for throttling.
     if (iFlowControlType == OmneChannel.THROTTLED_FLOW_CONTROL)
     {
       OmneChannelGenerator.setFlowControl(iFlowControlType);
       OmneChannelGenerator.setQueueThreshold(lMemThreshold);
     }

     OmneChannelGenerator.setEncoding(iEncoding);

     // null clears the generator's certificate file, DEFAULT leaves it as it is, and any other
     // value sets it; the name below follows the same rule.
     if (sCertFile == null)
     {
       OmneChannelGenerator.setCertFile(null);
     }
     else if (sCertFile.CompareTo(DEFAULT) != 0)
     {
       OmneChannelGenerator.setCertFile(sCertFile);
     }

     if (sCertName == null)
     {
       OmneChannelGenerator.setCertName(null);
     }
     else if (sCertName.CompareTo(DEFAULT) != 0)
     {
       OmneChannelGenerator.setCertName(sCertName);
     }

     try
     {
       // A duplicate channel is reported as the engine's own OMERR_DUP_OBJ; other errors pass
       // through.
       PRO_oChannel = OmneChannelGenerator.createOmneChannel(PRO_sName, PRO_sDevice, PRO_sEnvKey);
     }
     catch (OMException e)
     {
       if (e.OMgetLastError() == OMErrors.OMERR_DUP_OBJ)
         throw OMErrors.OMcreate(OMErrors.OMERR_DUP_OBJ, this, "initOmneStreamEngine");

       throw e;
     }

     // The encyclopaedia and channel are linked both ways, and the channel learns the
     // encyclopaedia's database name.
     PRO_oEnc.setChannel(PRO_oChannel);
     PRO_oEnc.setEngine(this);
     PRO_oChannel.setEnc(PRO_sName + "_" + OMPrimal.OMENC_ENCYCLOPAEDIA);

     // The poll timer is created here but stays stopped until setPolled counts the first polled
     // watch.
     PRO_oPolledWatches = new ArrayList();
     PRO_oCompactCB = new CompactTimerCB();
     PRO_sPollTimer = addTimer(PRO_oCompactCB, PRO_lPollFreq, this);

     if (bEnableAdminCnnctr)
       PRO_oVerse.OMenableAdminCnnctr();

     // Stored last, so only a fully built engine is visible in the database.
     PRO_oVerse.OMstoreObject(sDbId, this);

     OMMisc.OMappendVersion("OmneStreamEngine", OMNESTREAMENGINE_VERSION);
   }
 }

 /*
 * sendLogin
 *
 * INDIVIDUALLY TRANSMIT THE LOGIN REQUEST
 */
 protected internal void sendLogin()
 {
   trace(OMMisc.LOG_INFO, "sending login...");

   // Requires a login watch to exist. The request is reset before resending, and a tacit or
   // inactive login watch is skipped.
   if (PRO_oLoginWatch.isActivated() && !PRO_oLoginWatch.isTacit())
   {
     PRO_oLoginWatch.PRO_oRequest.OMreset();
     PRO_oChannel.sendMsg(PRO_oLoginWatch.PRO_oRequest.OMgetRqNM());
   }
 }

 /*
 * sendWatches
 *
 * RE-TRANSMIT ALL ACTIVE WATCHES
 */
 protected internal void sendWatches()
 {
   // The login watch occupies index 0 when present, so the loop starts at 1 and leaves login to
   // sendLogin.
   int iSkip;
   if ((object)PRO_oLoginWatch == null)
     iSkip = 0;
   else
     iSkip = 1;

   trace(OMMisc.LOG_INFO, "sending " + (PRO_oWatches.Count - iSkip) + " watches...");
   for (int i = iSkip; i < PRO_oWatches.Count; i++)
   {
     WatchInfo oWatch = (WatchInfo)PRO_oWatches[i];
     if (oWatch.isActivated() && !oWatch.isTacit())
     {
       // Same sending rule as activateWatch, with image requests reset first, but without checking
       // subscribe-all counts or shared tree lists.
       if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
 	      PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
       if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
       {
 	       oWatch.PRO_oRequest.OMreset();
 	       PRO_oChannel.sendMsg(oWatch.PRO_oRequest.OMgetRqNM());
       }
     }
   }
 }

 /*
 * sendRegistrations
 *
 * RE-TRANSMIT ALL ACTIVE SERVICE REGISTRATIONS
 */
 protected internal void sendRegistrations()
 {
   // Re-sends every recorded registration with its rule, using a copy of the values.
   IList oRegs = new ArrayList(PRO_oRegistrations.Values);

   trace(OMMisc.LOG_INFO, "sending " + oRegs.Count + " registrations...");
   for (int i = 0, iSize = oRegs.Count; i < iSize; i++)
     PRO_oChannel.sendMsg(buildRegRq((RegInfo)oRegs[i]));
 }

 /*
 * uninit
 *
 * METHOD TO UNDO ANY INITIALIZATION DONE BEFORE THROWING EXCEPTION
 */
 protected internal virtual void uninit(System.Exception oEx)
 {
   // Cleaned is set before teardown, so the destructor does not repeat it; the original exception
   // is then rethrown.
   setCleaned(true);
   Finalizer();

   if (oEx != null)
     throw oEx;
 }

 /*
 * detachFilters
 *
 * DETACH A WATCH FROM ALL FILTERS
 */
 protected internal virtual void detachFilters(WatchInfo oWatch)
 {
   //IF NO FILTERS, THEN bail
   if (oWatch.PRO_iFilters == 0)
     return;

   // Tries each filter in turn, treating OMERR_NOT_FOUND as not attached, and stops once the
   // watch's filter count reaches zero.
   for (int i = 0, iSize = PRO_oFilters.Count; i < iSize; i++)
   {
     FilterInfo oFilter = (FilterInfo)PRO_oFilters[i];

     try
     {
       oWatch.detachFilter(oFilter);
     }
     catch (OMException e)
     {
       if (e.OMgetLastError() != OMErrors.OMERR_NOT_FOUND)
         throw e;
     }

     if (oWatch.PRO_iFilters == 0)
       break;
   }
 }

 /*
 * configureWatch
 *
 * PREPARE WATCH, CREATE NOW AND PUSH TO ENGINE
 */
 protected internal virtual WatchInfo configureWatch(RqInfo oRqInfo, string[] asKeysIn, int iType,
                                                   WatchCb oNotify, object oContext, bool bFlash,
                                                   long lFlashInterval,
                                                   bool bTimeOut, long lTimeOut, bool bEnabled, bool bPolled, bool bActivated)
 {
   //CREATE WATCH, STORE WATCH DATA
   WatchInfo oWatch = new WatchInfo(this, oRqInfo, asKeysIn, iType, oNotify, PRO_sUpdateRq, PRO_sUpdateCancelRq, oContext,
                                 bTimeOut, lTimeOut, bFlash, lFlashInterval, bEnabled,
                                 bActivated, bPolled);

   //CONFIGURE WATCH
   configureWatchInfo(oWatch, oRqInfo, asKeysIn, false);

   // The watch is returned already listed and, if activated and connected, with its requests sent.
   return (oWatch);
 }

 /*
 * configureWatchInfo
 *
 * NOT FOR PUBLIC USE HERE; CONFIGURE WATCH INFO FOR ADDITION TO ENGINE
 */
 private void configureWatchInfo(WatchInfo oWatch, RqInfo oRqInfo, string[] asKeysIn, bool bOnLoad)
 {
   OMRequest oRq = null;
   OMField[] oKeys = null;
   IList oTreeList = null;

   lock(PRO_oChannel)
   {
     // Update-type watches join the tree under their first key array, which the WatchInfo
     // constructor prepares.
     if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
     {
       //SUBSCRIPTION FILTER SETTING
       oKeys = (OMField[])oWatch.PRO_oKeysList[0];
       if ((oTreeList = (ArrayList)PRO_oSubs.OMfind(oKeys)) == null)
       {
         oTreeList = new ArrayList();
         PRO_oSubs.OMadd(oKeys, oTreeList);
       }
       oTreeList.Add(oWatch);
     }

     if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
     {
       //BUILD IMAGE REQUEST
       //ONLY STORE IMAGE REQUEST BASED UPON ORIGINAL SELECTORS
       oRq = new OMRequest(oWatch.buildImageRq(oRqInfo, asKeysIn, bOnLoad), true, true, true, uniqueId(), oWatch);
       // A maximum reply count of 0 makes invalid reply tags be disregarded, as in configureRq.
       oRq.OMsetMaxRpCount(0); //INVALID RP TAGS DISREGARDED
       if (oWatch.PRO_bTimeOut)
       {
         oRq.addObserver(PRO_oTimeOutHandler);
         oRq.OMsetTimeOut(oWatch.PRO_lTimeOut);
         oRq.OMstartClock();

         //ONLY SET CALLOUT IF WATCH IS ACTIVE; OTHERWISE REQUEST WILL TIME OUT
         //BEFORE WATCH IS ACTIVATED
         if (oWatch.PRO_bActivated)
           PRO_oCallOut.OMinsert(oRq, oWatch, false, oWatch.PRO_lTimeOut);
       }

       //LOADED WATCHES SHOULD BE REQUESTED BULK LATER ON
       oWatch.PRO_oRequest = oRq;
     }

     //MAP THE RQ AND WATCH
     PRO_oWatches.Add(oWatch);

     // Added to the main list before setPolled, which requires membership.
     if (oWatch.PRO_bPolled == true)
     {
	//set polled indirectly, since it needs to also start the polling timer if this is the first polled watch.
	oWatch.PRO_bPolled = false;
	setPolled(oWatch);
     }

     // The image request is mapped by id so removeWatch can drop it later.
     if (oRq != null)
       PRO_oWatchRqs[oRq.OMgetId()] = oRq;

     if (oWatch.PRO_bNotifyFlash)
       oWatch.PRO_oFlasher.addObserver(PRO_oFlashHandler);

     if (oWatch.PRO_bActivated)
     {
       //SEND UPDATE REQUEST
       if (getConnectionStatus() == OmneChannel.OPEN)
       {
         try
         {
           if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
           {
             // The updates request goes out only when this watch is alone on its key array.
             if (oTreeList.Count == 1)
               PRO_oChannel.sendRawMsg(oWatch.buildUpdatesRq());
           }

           if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
             PRO_oChannel.sendMsg(oRq.OMgetRqNM());
         }
         catch (OMException e)
         {
           // On a failure other than not started, each recorded step is undone in turn before
           // rethrowing.
           if (e.OMgetLastError() != OMErrors.OMERR_ENGINE_NOT_STARTED)
           {
             //UNDO PREVIOUS STUFF
             PRO_oWatches.Remove(oWatch);

             if (oWatch.getType() == WatchInfo.WATCH_UPDATES || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
             {
               // The watch was appended to this list earlier under the same lock, so it is the
               // last element.
               oTreeList.RemoveAt(oTreeList.Count - 1);
               if (oTreeList.Count == 0)
                 PRO_oSubs.OMremove(oKeys);
             }

             if (oWatch.getType() == WatchInfo.WATCH_IMAGE || oWatch.getType() == WatchInfo.WATCH_IMAGE_AND_UPDATES)
             {
               PRO_oWatchRqs.Remove(oRq.OMgetId());
               if (oWatch.PRO_bActivated && oWatch.PRO_bTimeOut)
                 PRO_oCallOut.OMdelete(oRq);
             }

             if (oWatch.PRO_bNotifyFlash)
               oWatch.PRO_oFlasher.deleteObserver(PRO_oFlashHandler);

             throw (e);
           }
         }
       }
     }

     PRO_lWatchesAdded++;
   }
 }

 /*
 * configureRq
 *
 * PREPARE REQUEST, CREATE NOW AND PUSH TO ENGINE
 */
 protected internal virtual OMRequest configureRq(OMNM oRqMsg, RqCb oNotify, long lTimeOut, bool bStoreMsgs, object oContext)
 {
   // Validation order: null message or callback, negative timeout, then connection. Unlike
   // watches, one-off requests are never deferred; a closed channel fails with
   // OMERR_ENGINE_NOT_STARTED.
   if (oRqMsg == null || oNotify == null)
     throw OMErrors.OMcreate(OMErrors.OMERR_NULL_ARG, this, "configureRq");

   if (lTimeOut < 0)
     throw OMErrors.OMcreate(OMErrors.OMERR_BAD_ARG, this, "configureRq");

   if (getConnectionStatus() != OmneChannel.OPEN)
     throw OMErrors.OMcreate(OMErrors.OMERR_ENGINE_NOT_STARTED, this, "configureRq");

   OMRequest oRq;

   // Only the stored-messages flag differs between the two forms.
   if (bStoreMsgs)
     oRq = new OMRequest(oRqMsg, true, true, true, uniqueId(), oContext);
   else
     oRq = new OMRequest(oRqMsg, true, false, true, uniqueId(), oContext);

   // resendRq later relies on the callback stored here.
   oRq.OMsetCbObj(oNotify);
   oRq.OMsetMaxRpCount(0); //INVALID RP TAGS DISREGARDED
   // A positive timeout adds the request timeout handler and a callout entry with the callback as
   // context; 0 adds neither.
   if (lTimeOut > 0)
   {
     oRq.addObserver(PRO_oRqTimeOutHandler);
     oRq.OMsetTimeOut(lTimeOut);
     oRq.OMstartClock();
     PRO_oCallOut.OMinsert(oRq, oNotify, false, lTimeOut);
   }

   // Recorded before sending; any send failure, not-started included, removes the entry and the
   // callout entry and rethrows.
   PRO_oOtherRqs[oRq.OMgetId()] = oRq;
   try
   {
     PRO_oChannel.sendMsg(oRq.OMgetRqNM());
   }
   catch (OMException e)
   {
     PRO_oOtherRqs.Remove(oRq.OMgetId());

     if (lTimeOut > 0)
       PRO_oCallOut.OMdelete(oRq);

     throw e;
   }

   PRO_lRequestsAdded++;

   return (oRq);
 }

 /*
 * addCallbacks
 *
 * ADD CALLBACKS TO CALLBACK ENCYCLOPAEDIA
 */
 protected internal virtual void addCallbacks(OMEnc oCallbackEnc)
 {
   // These names match the service, open and close callbacks given to the channel generator in
   // init; duplicates are ignored because the callback encyclopaedia is shared.
   addIfAbsent(oCallbackEnc, "ose_finish_open_callback");
   addIfAbsent(oCallbackEnc, "ose_start_close_callback");
   addIfAbsent(oCallbackEnc, "ose_stream_callback");
 }

 /*
 * addClientPages
 *
 * STANDARD CLIENT PAGES
 */
 protected internal virtual void addClientPages(OseEnc oEnc)
 {
   try
   {
     // Added to this engine's own encyclopaedia. Failures are not tolerated here and are rethrown
     // as OMERR_ADD_FAILED.
     oEnc.OMaddPageRef("enable_quiet_mode", "enable_quiet_mode", "Input is not required",
                       OseEnc.OMPAGE_INFO_IS_TEXT, false);
   }
   catch (OMException e)
   {
     throw OMErrors.OMappend(e, OMErrors.OMERR_ADD_FAILED, this, "addClientPages");
   }

   try
   {
     oEnc.OMaddPageRef("disable_quiet_mode", "disable_quiet_mode", "Input is not required",
                       OseEnc.OMPAGE_INFO_IS_TEXT, false);
   }
   catch (OMException e)
   {
     throw OMErrors.OMappend(e, OMErrors.OMERR_ADD_FAILED, this, "addClientPages");
   }
 }

 /*
 * addPages
 *
 * ADD PAGES TO EXTENDIBLE PAGE OBJECT
 */
 protected internal virtual void addPages(OMEnc oPageEnc)
 {
   // Admin page names added to the shared page encyclopaedia; pages already present from another
   // engine are skipped.
   addIfAbsent(oPageEnc, "display_streamengine_info");
   addIfAbsent(oPageEnc, "display_request_key_info");
   addIfAbsent(oPageEnc, "display_filter_info");
   addIfAbsent(oPageEnc, "display_watch_info");
   addIfAbsent(oPageEnc, "display_watch_meters");
   addIfAbsent(oPageEnc, "display_else_counters");
   addIfAbsent(oPageEnc, "reset_else_counters");
   addIfAbsent(oPageEnc, "reset_watch_meters");
   addIfAbsent(oPageEnc, "set_watch_polled");
   addIfAbsent(oPageEnc, "set_watch_async");
   addIfAbsent(oPageEnc, "set_all_watches_polled");
   addIfAbsent(oPageEnc, "set_all_watches_async");
   addIfAbsent(oPageEnc, "display_request_info");
   addIfAbsent(oPageEnc, "display_callout_info");
   addIfAbsent(oPageEnc, "enable_watch");
   addIfAbsent(oPageEnc, "disable_watch");
   addIfAbsent(oPageEnc, "enable_all_watches");
   addIfAbsent(oPageEnc, "disable_all_watches");
   addIfAbsent(oPageEnc, "activate_watch");
   addIfAbsent(oPageEnc, "activate_all_watches");
   addIfAbsent(oPageEnc, "enable_streamengine_tracing");
   addIfAbsent(oPageEnc, "enable_auto_resumption");
   addIfAbsent(oPageEnc, "disable_auto_resumption");
   addIfAbsent(oPageEnc, "display_requests_pending_resumption");
   addIfAbsent(oPageEnc, "resume_suspended_request");
   addIfAbsent(oPageEnc, "abort_suspended_request");
   addIfAbsent(oPageEnc, "save_watch_requests");
   addIfAbsent(oPageEnc, "display_subscriptions");
   addIfAbsent(oPageEnc, "display_filter_subscriptions");
   addIfAbsent(oPageEnc, "save_watches");
   addIfAbsent(oPageEnc, "inhibit_polling");
   addIfAbsent(oPageEnc, "disinhibit_polling");
   addIfAbsent(oPageEnc, "poll_now");
   addIfAbsent(oPageEnc, "register_service");
   addIfAbsent(oPageEnc, "unregister_service");
   addIfAbsent(oPageEnc, "set_streamengine_env_key");
 }

 /*
 * autoResumption
 *
 * ENABLE AUTO RESUMPTION OF REQUESTS UPON RECONNECT
 */
 protected internal void autoResumption(bool bAuto)
 {
   lock(this)
   {
     PRO_bAutoResume = bAuto;
   }
 }

 /*
 * addIfAbsent
 *
 * ADD PAGE REF TO ENCYCLOPAEDIA
 */
 protected internal void addIfAbsent(OMEnc oEnc, string sLexRef)
 {
   // Only OMERR_DUP_ENTRY is ignored; any other error propagates.
   try
   {
     oEnc.OMaddPageRef(sLexRef);
   }
   catch (OMException e)
   {
     if (e.OMgetLastError() != OMErrors.OMERR_DUP_ENTRY)
       throw e;
   }
 }

 /*
 * started
 *
 * RETURN THE CURRENT RUNNING STATUS OF THE ENGINE
 */
 public bool started()
 {
   // The lifecycle flags use a dedicated lock, so they can be read while another thread holds this
   // or the channel lock.
   lock(PRO_oStateLock)
   {
     return (PRO_bStarted);
   }
 }

 /*
 * stopped
 *
 * RETURN THE CURRENT STOPPED STATUS OF THE ENGINE
 */
 public bool stopped()
 {
   lock(PRO_oStateLock)
   {
     return (PRO_bStopped);
   }
 }

 /*
 * cleaned
 *
 * RETURN THE CURRENT CLEANED STATUS OF THE ENGINE
 */
 public bool cleaned()
 {
   lock(PRO_oStateLock)
   {
     return (PRO_bCleaned);
   }
 }

 /*
 * setStarted
 *
 * SET THE RUNNING STATE OF THE ENGINE
 */
 protected internal void setStarted(bool bState)
 {
   lock(PRO_oStateLock)
   {
     PRO_bStarted = bState;
   }
 }

 /*
 * setStopped
 *
 * SET THE STOPPED STATE OF THE ENGINE
 */
 protected internal void setStopped(bool bState)
 {
   lock(PRO_oStateLock)
   {
     PRO_bStopped = bState;
   }
 }

 /*
 * setCleaned
 *
 * SET THE CLEANED STATE OF THE ENGINE
 */
 protected internal void setCleaned(bool bState)
 {
   lock(PRO_oStateLock)
   {
     PRO_bCleaned = bState;
   }
 }

 /*
 * enableTracing
 *
 * TURN ON OUTPUT OF INTERNAL ENGINE TRACE
 */
 protected internal void enableTracing(int iLevel)
 {
   PRO_iTraceLevel = iLevel;
 }

 /*
 * trace
 *
 * TRACE PRIVATE DATA TO STD OUT (VERBOSE)
 */
 protected internal void trace(int iLevel, string sText)
 {
   // The default threshold of 1000 blocks every trace until enableTracing lowers it. After
   // enableTracing(OMMisc.LOG_INFO), calls at LOG_INFO print with the engine name and hash code.
   if (iLevel >= PRO_iTraceLevel)
      OMMisc.OMtrace("OmneStreamEngine " + PRO_sName + " <" + this.GetHashCode() + "> : " + sText);
 }

 /// <summary>
 /// The same test as trace, so callers can skip building costly trace text.
 /// </summary>
 protected internal bool shouldTrace(int iLevel) {
   if (iLevel >= PRO_iTraceLevel)
     return true;
   return false;
 }
}
}
