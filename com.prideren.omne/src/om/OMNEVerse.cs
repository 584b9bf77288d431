/*
 * Keeps a name-keyed registry of devices (timers, IO clients, servers and files, connectors,
 * queues and external devices) and of encyclopaedias, and moves each device through add, open,
 * enable, disable, close and remove by checking numeric type and state codes at every step. The
 * device methods find a device through OMgetDeviceInState, which can also take the device's state
 * lock; the method then releases that lock in a finally block. The add and remove methods also
 * hold lock(this), so the device map and its list change together. Construction runs
 * initOMNEVerse, and both a failed construction and OMshutdown end in uninit, which tears devices
 * down by kind and then removes encyclopaedias and call-out tables. Callbacks are loaded by name
 * from a callbacks encyclopaedia in createCB, and the page encyclopaedia references taken at add
 * time are handed back at remove time.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Reflection;
using OmneExceptions;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.om
{
    
/// <summary>
/// Central registry and lifecycle controller for every device in the process. Devices are keyed by
/// name in PRO_oDeviceMap and mirrored in PRO_oDeviceList, and every add and remove path updates
/// both. Broadcast membership is kept the same way in PRO_oBroadcastDvMap and PRO_oBroadcastDvList.
/// </summary>
public class OMNEVerse : OMPrimal, OMNotifier
{
    /// <summary>
    /// Default recovery frequency for clients added through the short OMaddClient overload: 4000
    /// ms.
    /// </summary>
    public const long RECOVER_FREQUENCY = 4000L; // 4 secs
    /// <summary>
    /// Used both as the log timer period and as the recovery frequency of the admin client.
    /// </summary>
    public const long LOG_TIMER_FREQUENCY = 1800000L; // 30 minutes
    /// <summary>
    /// Period in milliseconds of the process timer that addProcTimer creates. OMaddTimer rejects
    /// zero or any negative value with error 6, so this constant must stay above zero or init will
    /// abort while adding the timer.
    /// </summary>
    public const long PROC_TIMER_FREQUENCY = 60000L; // 1 minute

    /// <summary>
    /// Registry key of the default page encyclopaedia built in initOMNEVerse. The short add
    /// overloads, the alias methods, addAdminClnt and OMrunPage all look it up by this name, so
    /// after it is removed those calls fail with error 7 from OMgetEnc.
    /// </summary>
    public const string PAGES_ENC_NAME = "pages_encyclopaedia";
    /// <summary>
    /// Registry key of the default callbacks encyclopaedia (type 1). createCB resolves callback
    /// names from it whenever a short overload or an init helper supplies this name, and
    /// setCallBackList fills it with the built-in names.
    /// </summary>
    public const string CALLBACKS_ENC_NAME = "callbacks_encyclopaedia";
    /// <summary>
    /// STD_PAGE_OBJ and STD_CBK_OBJ hold the same strings as the two names above, so they address
    /// the same registered encyclopaedias.
    /// </summary>
    public const string STD_PAGE_OBJ = PAGES_ENC_NAME;
    public const string STD_CBK_OBJ = CALLBACKS_ENC_NAME;

    /// <summary>
    /// The callback names below are loaded by createCB from the callbacks encyclopaedia, and
    /// setCallBackList registers each of them there. This one is what OMgetSalvager returns and
    /// what addAdminClnt passes as the admin client's salvager.
    /// </summary>
    public const string SALVAGER_CALLBACK = "salvager_callback";
    /// <summary>
    /// Stream callback used by the admin connector (passed as its admin callback) and by the admin
    /// client built in addAdminClnt.
    /// </summary>
    public const string ADMIN_CALLBACK = "standard_admin_callback";
    /// <summary>
    /// Stream callback that addOutputCnnctr names for the connections its broadcast connector
    /// accepts.
    /// </summary>
    public const string BROADCAST_CALLBACK = "silent_stream_callback";
    /// <summary>
    /// Connector callback used by the short OMaddConnector overload, addAdminCnnctr and
    /// addOutputCnnctr; initAddConnector casts what createCB returns for it to OMStdCnnctrCB.
    /// </summary>
    public const string CONNECTOR_CALLBACK = "connector_callback";
    /// <summary>
    /// Timer callbacks for the log timer and the process timer made during init; createCB loads
    /// them with type 2 and OMaddTimer casts the result to OMStdTimerCB.
    /// </summary>
    public const string LOG_TIMER_CALLBACK = "log_timer_callback";
    public const string PROC_TIMER_CALLBACK = "process_timer_callback";

    public const string ADMIN_CLNT_NAME = "admin_connection";
    /// <summary>
    /// Finish-open callback attached to the admin client in addAdminClnt, for both the plain and
    /// the Ssl variant.
    /// </summary>
    public const string ADMIN_FINISH_OPEN_CALLBACK = "admin_client_finish_open_callback";

    /// <summary>
    /// Codes kept in PRO_iLogAction. logAction writes to the log for 1 and 3 and to the trace for 1
    /// and 2, so only 1 reaches both outputs.
    /// </summary>
    public const int LOG_ACTION_TRACE_AND_LOG = 1;
    public const int LOG_ACTION_TRACE_ONLY = 2;
    public const int LOG_ACTION_LOG_ONLY = 3;

    // package members for access by device callbacks
        
    internal OMReaper PRO_oReaper;
    /// <summary>
    /// Keyed by device name and holding the device info object. It is the single source of truth
    /// for "does this name exist". Every add method rejects a duplicate name with error 8.
    /// </summary>
    protected internal IDictionary PRO_oDeviceMap;
    /// <summary>
    /// Maps a name to the same name and acts only as a membership set. The matching device info
    /// objects live in PRO_oBroadcastDvList.
    /// </summary>
    protected internal IDictionary PRO_oBroadcastDvMap;
    /// <summary>
    /// Encyclopaedias keyed by name, holding OMEnc, OMPageEnc or OMLexedEnc objects. The wrapper
    /// returned by Hashtable.Synchronized is itself a Hashtable, which is what lets OMputEncRef
    /// cast it and call ContainsValue.
    /// </summary>
    protected internal IDictionary PRO_oEncMap;
    /// <summary>
    /// Insertion-ordered copy of the device infos in PRO_oDeviceMap. Shutdown walks a snapshot of
    /// this list, not the map.
    /// </summary>
    protected internal IList PRO_oDeviceList;
    /// <summary>
    /// Device infos in the broadcast set, in insertion order. OMsendBroadcastMessage walks a copy
    /// of it, while OMgetBroadcastDvList hands out this live list.
    /// </summary>
    protected internal IList PRO_oBroadcastDvList;
    /// <summary>
    /// Encyclopaedias in registration order; uninit copies this list and removes each entry by name
    /// through OMremoveEnc.
    /// </summary>
    protected internal IList PRO_oEncList;
    /// <summary>
    /// Alias names kept for the admin client. OMaddAlias and OMremoveAlias keep it free of
    /// duplicates, while addAdminClnt adds the unique name directly without that check.
    /// </summary>
    protected internal IList PRO_oAliases;

    /// <summary>
    /// Shared event table behind OMinsertEvent, OMdeleteEvent and OMdisplayEvents. initOMNEVerse
    /// creates it only after the two timers, and uninit closes it; while it is null those three
    /// methods raise NullReferenceException.
    /// </summary>
    protected internal OMCallOut PRO_oCallOut;
    /// <summary>
    /// Unique process name, changed only through OMsetUniqueName, which rejects null and empty
    /// strings. initOMNEVerse sets it to MML_UNIQUE_NAME when present, otherwise to the admin name,
    /// '@' and the domain.
    /// </summary>
    protected internal String PRO_sUniqueName;
    /// <summary>
    /// Also the device name of the admin connector built by addAdminCnnctr, the process name handed
    /// to OMMisc.OMsetProcName, and the stem of PRO_sOutputCnnctrName.
    /// </summary>
    protected internal String PRO_sAdminName; // name of command port
    /// <summary>
    /// Output connector name derived from the admin name in init; OMgetOutputCnnctrName returns it.
    /// </summary>
    protected internal String PRO_sOutputCnnctrName; // name of output connector
    /// <summary>
    /// Device names of the two timers added during init, 'log_timer' and 'process_log_timer', set
    /// before any device is added.
    /// </summary>
    protected internal String PRO_sLogTimer;
    protected internal String PRO_sProcTimer;
    /// <summary>
    /// Device name of the admin client as given to the constructor. While it is null, OMaddAlias
    /// and OMremoveAlias refuse to run and raise error 11.
    /// </summary>
    protected internal String PRO_sAdminClnt;

    /// <summary>
    /// Copied from bRecoverable in init. It decides whether a reaper is built there and whether
    /// uninit stops one.
    /// </summary>
    protected internal bool PRO_bRecoverable; // true if in recovery mode
    /// <summary>
    /// Copied from bOpenCnnctrs in init; OMenableAdminCnnctr returns false at once when it is
    /// false, because no admin connector exists then.
    /// </summary>
    protected internal bool PRO_bOpenCnnctrs;
    /// <summary>
    /// Opaque object handed in by the host. It is only stored and returned.
    /// </summary>
    protected internal Object PRO_oCaller;
    /// <summary>
    /// Local time at which initOMNEVerse ran, taken from DateTime.Now and returned unchanged by
    /// OMgetStartTime.
    /// </summary>
    protected internal DateTime PRO_oStartTime; // start time
    /// <summary>
    /// Set to true during init. OMsendMessage, OMaddToQueue and OMqueueMessage raise "not found"
    /// for a missing device only while this is true; otherwise they return silently.
    /// </summary>
    protected internal bool PRO_bOkToRun; // if false, OMNEVerse cannot be used anylonger
    /// <summary>
    /// Master switch for logAction, set from bDeviceLogging in init and flipped by OMenableLogging
    /// and OMdisableLogging; while it is false no device action is logged or traced.
    /// </summary>
    protected internal bool PRO_bLogAction;
    /// <summary>
    /// One of LOG_ACTION_TRACE_AND_LOG (1), LOG_ACTION_TRACE_ONLY (2) or LOG_ACTION_LOG_ONLY (3).
    /// It is consulted only while PRO_bLogAction is true.
    /// </summary>
    protected internal int PRO_iLogAction;
    /// <summary>
    /// Page logging flag. This class only sets it to false in init, flips it on request and reports
    /// it through OMpageLoggingEnabled.
    /// </summary>
    protected internal bool PRO_bLogPage;
    /// <summary>
    /// Guards only the lookup inside OMgetDeviceInState. It is separate from lock(this) so that
    /// lookups never wait on add and remove operations that hold the instance lock.
    /// </summary>
    protected internal Object PRO_oDeviceLock;

    /// <summary>
    /// Free-form key-to-object store for callers. OMfetchObject returns null for a missing key, and
    /// OMgetObjectStore returns a shallow copy rather than the store itself.
    /// </summary>
    protected internal IDictionary PRO_oObjectStore;
    /// <summary>
    /// Call-out tables handed out by OMgetCallOut and not yet returned through OMputCallOut. uninit
    /// empties it by putting each table back, which closes it.
    /// </summary>
    protected internal IList PRO_oCallOutStore;

    // public methods

    public OMNEVerse(String sAdminName) // recoverable
        : this(sAdminName,
               OMMisc.OMgetEnv("MML_DMN_SRVR_ADDR"),
               OMMisc.OMgetEnv("MML_LOC_BROK_ADDR"),
               OMMisc.OMgetEnv("MML_LOGGER_ADDR"),
               OMMisc.OMgetEnv("MML_DOMAIN_NAME"),
               OMMisc.OMgetEnv("MML_LOG_TYPE"),
               OMMisc.OMgetEnv("MML_LOG_FILE"),
               OMMisc.OMgetEnv("MML_LOG_FILE_DIR"),
               null,
               null,
               null,
               null,
               true,
               true,
               false,
               false,
               false,
               false,
               false)
    {
        
    }

    /// <summary>
    /// Public constructor. It forwards to initOMNEVerse with device logging off and connector
    /// enabling not delayed. bStartReaper is passed as the bRecoverable argument.
    /// </summary>
    public OMNEVerse(String sAdminName,
                     String sDmnSrvrAddr,
                     String sLocBrokAddr,
                     String sLoggerAddr,
                     String sDomainName,
                     String sLogType,
                     String sLogFile,
                     String sLogDir,
                     String sAdminClnt,
                     String sAdminCertFile,
                     String sAdminCertName,
                     Object oCaller,
                     bool bStartReaper,
                     bool bOpenCnnctrs,
                     bool bOpenAdminClnt,
                     bool bEncryptedAdminClnt,
                     bool bUseLexedEnc)
    {
        // Any failure during init is routed to uninit. uninit tears down whatever was already
        // built and then rethrows the same exception, so a caller never gets a half-built instance
        // without an exception.
        try
        {
            initOMNEVerse(sAdminName,
                          sDmnSrvrAddr,
                          sLocBrokAddr,
                          sLoggerAddr,
                          sDomainName,
                          sLogType,
                          sLogFile,
                          sLogDir,
                          sAdminClnt,
                          sAdminCertFile,
                          sAdminCertName,
                          oCaller,
                          bStartReaper,
                          bOpenCnnctrs,
                          bOpenAdminClnt,
                          bEncryptedAdminClnt,
                          bUseLexedEnc,
                          false,
                          false);
        }
        catch (Exception oE)
        {
            // Because an exception is being passed on, the per-device errors met during this
            // cleanup are not logged; only OMshutdown's path, which calls uninit with null, logs
            // them.
            uninit(oE);
        }
    }

    /// <summary>
    /// Called by devices before they report a problem. For an IO client (IO type 1) it marks the
    /// device for recovery through notifyClient.
    /// </summary>
    public virtual void OMpreNotify(String sDeviceName)
    {
        // precondition: lock is off
        try
        {
            // The arguments 8 and 6 mean "any state" and "any type", and false means the
            // per-device state lock is not taken.
            OMDeviceInfo oDevInfo = OMgetDeviceInState(sDeviceName, 
                                                       8, 
                                                       6, 
                                                       false); //OK_STATE, ANY_TYPE, false);
            // Both filters are wildcards here, so null only means the name is no longer
            // registered, and a device removed before this call is simply ignored.
            if (oDevInfo != null)
            {
                // Only IO devices (type 2) are handled; the cast to OMIODeviceInfo on the next
                // line relies on this check.
                if (oDevInfo.OMgetType() == 2)
                {
                    OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDevInfo;

                    // Among IO devices only clients (IO type 1) are passed on; servers, input
                    // files and output files are left unmarked.
                    if (oIODevInfo.OMgetIOType() == 1)
                    {
                        // notifyClient sets the device's close flag and records in the info which
                        // directions were enabled, so the later recovery knows what to restore.
                        notifyClient(oIODevInfo);
                    }
                }
            }
        }
        catch (OMException oE)
        {
            // Lookup errors, such as error 11 for a null name, are logged instead of thrown, so
            // the device that is reporting gets no exception back.
            OMMisc.OMlog(this + " : " + oE);
        }
    }

    /// <summary>
    /// Called after a device reports an error. It logs the error, clears the device info, runs the
    /// end notifier and wakes the reaper so that recovery starts without waiting for the next
    /// reaper cycle.
    /// </summary>
    public virtual void OMpostNotify(String sDeviceName)
    {
        // precondition: lock is off
        try
        {
            // The state lock is not taken, so the clear and the end notifier below run while other
            // threads may still use the device through unlocked calls such as OMsendMessage.
            OMDeviceInfo oDevInfo = OMgetDeviceInState(sDeviceName, 
                                                       8, 
                                                       6, 
                                                       false); //OK_STATE, ANY_TYPE, false);

            // device might have been removed
            if(oDevInfo == null)
            {
                // A device removed since it reported gets no logging, no clearing and no reaper
                // trigger.
                return;
            }
            
            // log error
            int iType;
            // For IO devices only, clients (1) and output files (4) are logged here. Other IO
            // types are not logged at this point.
            if(oDevInfo.OMgetType() == 2)
            {
                iType = ((OMIODeviceInfo)oDevInfo).OMgetIOType();
                // exact logging info is provided in notifyClient
                if(iType == 1 || 
                   iType == 4)
                {
                    OMMisc.OMlog("Device " + 
                                 sDeviceName + 
                                 " has notified an error.");
                }
            }
            else
            {
                // Timers, connectors, queues and external devices are logged whatever their kind
                // of failure.
                OMMisc.OMlog("Device " + 
                             sDeviceName + 
                             " has notified an error.");
            }

            // The device info is cleared before the end notifier runs, so the notifier sees the
            // cleared state.
            oDevInfo.OMclear();
                
            // The end notifier is fetched and called while holding the info object's monitor, so
            // two threads posting for the same device run its notifier one after the other.
            lock(oDevInfo)
            {
                if(oDevInfo.OMgetEndNotifier() != null)
                {
                    // Exceptions from a user end notifier are swallowed so they cannot stop the
                    // reaper trigger below.
                    try
                    {
                        // The notifier receives the device name and the context object given when
                        // the device was added.
                        oDevInfo.OMgetEndNotifier().OMcall(oDevInfo.OMgetDeviceName(),
                                                           oDevInfo.OMgetContext());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            
            // trigger reaper right away
            if(PRO_oReaper != null)
            {
                // The reaper exists only when init ran with bRecoverable true; otherwise nothing
                // is woken here.
                PRO_oReaper.OMtrigger();
            }
        }
        catch (OMException oE)
        {
            // Same policy as OMpreNotify: lookup errors are logged, never thrown to the reporting
            // device.
            OMMisc.OMlog(this + " : " + oE);
        }
    }

    /// <summary>
    /// Adds an existing IO device (type 2) or connector (type 3) to the broadcast set. The device's
    /// own broadcast flag is the duplicate guard, and a second insert raises error 8.
    /// </summary>
    public virtual void OMinsertIntoBroadcastList(String sName)
    {
        // true here takes the device state lock. The finally block below releases it on every path
        // after a successful lookup.
        OMDeviceInfo oDevInfo = OMgetDeviceInState(sName, 
                                                   8, 
                                                   6, 
                                                   true); //OK_STATE, ANY_TYPE, true);

        // A missing device is reported as error 11 here, where the open and close methods use 7
        // for the same case; no lock was taken, so there is nothing to release.
        if (oDevInfo == null)
        {
            throw OMErrors.OMcreate(11, this, "OMinsertIntoBroadcastList");
        }

        try
        {
            // check if not io client or connector
            if (oDevInfo.OMgetType() != 2 &&
                oDevInfo.OMgetType() != 3)
            {
                // Timers (1), queues (4) and external devices (5) cannot become broadcast targets
                // and raise error 6.
                throw OMErrors.OMcreate(6, this, "OMinsertIntoBroadcastList");
            }

            // check if already in broadcast list and insert
            if(oDevInfo.OMgetType() == 2)
            {
                OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDevInfo;
                // The flag on the device info is the membership test; the map and list are updated
                // only after the flag is set.
                if (oIODevInfo.OMgetBroadcastFlag())
                {
                    throw OMErrors.OMcreate(8, this, "OMinsertIntoBroadcastList");
                }

                oIODevInfo.OMsetBroadcastFlag();
                // The map stores the name as its own value and acts as a name set; the list holds
                // the info objects that broadcasting actually walks.
                PRO_oBroadcastDvMap[sName] = sName;
                PRO_oBroadcastDvList.Add(oDevInfo);
            }
            else if(oDevInfo.OMgetType() == 3)
            {
                OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDevInfo;
                // Connectors take the same path, although OMsendBroadcastMessage passes over them
                // when sending.
                if (oCnnctrInfo.OMgetBroadcastFlag())
                {
                    throw OMErrors.OMcreate(8, this, "OMinsertIntoBroadcastList");
                }

                oCnnctrInfo.OMsetBroadcastFlag();
                PRO_oBroadcastDvMap[sName] = sName;
                PRO_oBroadcastDvList.Add(oDevInfo);
            }
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDevInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Reverse of OMinsertIntoBroadcastList. A device that is not currently flagged as broadcast
    /// raises error 8.
    /// </summary>
    public virtual void OMremoveFromBroadcastList(String sName)
    {
        OMDeviceInfo oDevInfo = OMgetDeviceInState(sName,
                                                   8,
                                                   6,
                                                   true); //OK_STATE, ANY_TYPE, true);
        if (oDevInfo == null)
        {
            // As with insertion, an unknown name raises error 11 and no lock needs releasing.
            throw OMErrors.OMcreate(11, this, "OMremoveFromBroadcastList");
        }

        try
        {
            // check if not io client or connector
            if (oDevInfo.OMgetType() != 2 &&
                oDevInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveFromBroadcastList");
            }

            // check if already in broadcast list and remove
            if(oDevInfo.OMgetType() == 2)
            {
                OMIODeviceInfo oIODevInfo = (OMIODeviceInfo)oDevInfo;

                // check if in broadcast list
                if (!oIODevInfo.OMgetBroadcastFlag())
                {
                    // Removing a device that is not flagged as broadcast is an error, not a silent
                    // no-op.
                    throw OMErrors.OMcreate(8, this, "OMremoveFromBroadcastList");
                }

                // The flag is cleared first; the following map and list removals do nothing if the
                // entries are already gone.
                oIODevInfo.OMclearBroadcastFlag();
                PRO_oBroadcastDvMap.Remove(sName);
                PRO_oBroadcastDvList.Remove(oDevInfo);
            }
            // This second test is a plain if, but an info of type 2 cannot also be type 3, so at
            // most one branch runs.
            if(oDevInfo.OMgetType() == 3)
            {
                OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDevInfo;

                // check if in broadcast list
                if (!oCnnctrInfo.OMgetBroadcastFlag())
                {
                    throw OMErrors.OMcreate(8, this, "OMremoveFromBroadcastList");
                }

                oCnnctrInfo.OMclearBroadcastFlag();
                PRO_oBroadcastDvMap.Remove(sName);
                PRO_oBroadcastDvList.Remove(oDevInfo);
            }
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDevInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Sends through an IO client, IO server or output file (IO types 1, 2 and 4) in any of the
    /// active states 3 to 7. The device's own send runs without any lock held here, so several
    /// threads can write concurrently.
    /// </summary>
    public virtual void OMsendMessage(String sName, OMMessage oMsg)
    {
        // preconditions: no locks are held at entry
        if (sName == null || oMsg == null)
        {
            throw OMErrors.OMcreate(11, this, "OMsendMessage");
        }

        // No state lock is taken, so the type and state read below can change before the device's
        // own send runs.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false); //OK_STATE, ANY_TYPE, false);
        // A null lookup result can mean the device was removed concurrently. After shutdown this
        // is ignored, not reported.
        if (oDvInfo == null) 
        {
            // it is possible the device got removed
            if(PRO_bOkToRun)
            {
                // Error 7 for an unknown name while PRO_bOkToRun is set; a caller racing with
                // removal can therefore see 7 even for a name it added earlier.
                throw OMErrors.OMcreate(7, this, "OMsendMessage");
            }
            return;
        }

        try
        {
            // check if not io client nor io server nor connector nor io file
            if (oDvInfo.OMgetType() != 2)
            {
                // Only IO devices can be written to here; queues are fed through OMaddToQueue
                // instead.
                throw OMErrors.OMcreate(6, this, "OMsendMessage");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMIODevice oDevice = oIODvInfo.OMgetIODevice();
            int iIOType = oIODvInfo.OMgetIOType();
            int iState = oIODvInfo.OMgetState();

            // Input files (IO type 3) are rejected with error 6, leaving clients (1), servers (2)
            // and output files (4).
            if(iIOType != 1 &&
               iIOType != 2 &&
               iIOType != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMsendMessage");
            }

            // check state of device
            if(iState != 3 &&
               iState != 4 &&
               iState != 6 &&
               iState != 7 &&
               iState != 5)
            {
                // Example: a client in state 2 (closed) fails here with error 11, while the same
                // client in state 5 (opened) passes; any state from 3 to 7 is accepted.
                throw OMErrors.OMcreate(11, this, "OMsendMessage");
            }

            // no lock is held during call to permit concurrent writes
            oDevice.OMsendMessage(oMsg);
        }
        catch (NullReferenceException)
        {
            // A NullReferenceException raised during the checks or the send, for instance when the
            // info holds no device object, is reported as error 11 instead of escaping.
            throw OMErrors.OMcreate(11, this, "OMsendMessage");
        }
        catch (OMException oE)
        {
            throw oE;
        }
    }

    /// <summary>
    /// Replaces the opaque caller object without any locking; OMgetCaller returns whatever was
    /// stored last.
    /// </summary>
    public void OMsetCaller(Object oCaller)
    {
        PRO_oCaller = oCaller;
    }

    /// <summary>
    /// Forwards to the shared call-out table; oObj, oContext, bHandleAsync and lDelta are passed
    /// through unchanged and interpreted by OMCallOut.
    /// </summary>
    public virtual void OMinsertEvent(Object oObj, 
                                      Object oContext, 
                                      bool bHandleAsync, 
                                      long lDelta)
    {
        PRO_oCallOut.OMinsert(oObj, oContext, bHandleAsync, lDelta);
    }

    /// <summary>
    /// Removes oObj from the shared call-out table; the outcome for an object not present is
    /// decided by OMCallOut.
    /// </summary>
    public virtual void OMdeleteEvent(Object oObj)
    {
        PRO_oCallOut.OMdelete(oObj);
    }

    /// <summary>
    /// Appends a dump of the shared call-out table to oBuf.
    /// </summary>
    public virtual void OMdisplayEvents(StringBuilder oBuf)
    {
        PRO_oCallOut.OMdump(oBuf);
    }

    /// <summary>
    /// Sends with a timeout of 0.
    /// </summary>
    public virtual void OMsendRequest(String sDevice, 
                                      OMRequest oRq)
    {
        OMsendRequest(sDevice, 0L, oRq);
    }

    /// <summary>
    /// The device's callback must be a request_handler_callback. The request is registered with
    /// that callback before the message goes out, so a reply that arrives fast can still be
    /// matched.
    /// </summary>
    public virtual void OMsendRequest(String sDevice,
                                      long lTimeOut,
                                      OMRequest oRq)
    {
        // Both arguments are required; null raises error 11 before any lookup or registration
        // happens.
        if(sDevice == null || oRq == null)
        {
            throw OMErrors.OMcreate(11, this, "OMsendRequest");
        }

        request_handler_callback oCB;
        try
        {
            // OMgetCallback raises error 7 for an unknown device, and a callback of any other
            // class fails this cast and is reported as error 6.
            oCB = (request_handler_callback)OMgetCallback(sDevice);
        }
        catch(InvalidCastException)
        {
            throw OMErrors.OMcreate(6, this, "OMsendRequest");
        }

        if(oCB == null)
        {
            // A device that has no stream callback, such as an output file (added with a null
            // callback), ends here with error 11.
            throw OMErrors.OMcreate(11, this, "OMsendRequest");
        }

        // The clock is started before the send, so the timeout also counts the time spent sending.
        oRq.OMstartClock();
        oRq.OMsetTimeOut(lTimeOut);
        oCB.OMaddRequest(oRq);
        // The message sent is the one carried by the request; OMsendMessage then applies its usual
        // type and state checks, so for example a closed device raises error 11 at this point.
        OMsendMessage(sDevice, oRq.OMgetRqMsg());
    }

    /// <summary>
    /// Needs an admin client name (set at construction). The alias is recorded locally and mapped
    /// to run_page. A register message is sent only if the admin client is currently in state 5 and
    /// of IO type, in which case this is done under lock(this).
    /// </summary>
    public virtual void OMaddAlias(String sAlias)
    {
        lock(this)
        {
            // Null arguments, or an instance built without an admin client name, raise error 11;
            // the whole method runs under lock(this), so concurrent alias changes are applied one
            // at a time.
            if(PRO_sAdminClnt == null ||
               sAlias == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddAlias");
            }

            // Error 8 is raised if the alias already exists.
            if(PRO_oAliases.Contains(sAlias))
            {
                // Duplicates are detected by string equality in the alias list.
                throw OMErrors.OMcreate(8, this, "OMaddAlias");
            }

            PRO_oAliases.Add(sAlias);
            // Registers the alias as a page reference that resolves to run_page in the pages
            // encyclopaedia; OMgetEnc raises error 7 if that encyclopaedia has been removed.
            OMgetEnc(PAGES_ENC_NAME).OMaddPageRef(sAlias, "run_page");

            // Non-null only when the admin client exists, is in state 5 (opened) and is an IO
            // device (type 2); in any other state the alias is recorded locally and no message is
            // sent.
            if(OMgetDeviceInState(PRO_sAdminClnt,
                                  5,
                                  2,
                                  false) != null)
            {
                // The message carries two data fields under id 0: the word 'register' followed by
                // the alias.
                OMNM oRegMsg = new OMNM();
                oRegMsg.OMaddData(0, "register");
                oRegMsg.OMaddData(0, sAlias); // ignored for now
                // OMsendMessage runs while lock(this) is held, so add and remove calls on other
                // threads wait until this send returns.
                OMsendMessage(PRO_sAdminClnt, oRegMsg.OMwriteMsg());
            }
        }
    }
    
    /// <summary>
    /// Error 7 is raised if the alias is not present. Otherwise this mirrors OMaddAlias, sending
    /// "unregister" only when the admin client is in state 5.
    /// </summary>
    public virtual void OMremoveAlias(String sAlias)
    {
        lock(this)
        {
            // Same preconditions as OMaddAlias, also checked under lock(this).
            if(PRO_sAdminClnt == null ||
               sAlias == null)
            {
                throw OMErrors.OMcreate(11, this, "OMremoveAlias");
            }

            if(!PRO_oAliases.Contains(sAlias))
            {
                throw OMErrors.OMcreate(7, this, "OMremoveAlias");
            }
            
            PRO_oAliases.Remove(sAlias);
            // Removes the page reference that OMaddAlias created, keeping the pages encyclopaedia
            // in step with the alias list.
            OMgetEnc(PAGES_ENC_NAME).OMremovePageRef(sAlias);
            
            if(OMgetDeviceInState(PRO_sAdminClnt,
                                  5,
                                  2,
                                  false) != null)
            {
                // Same two-field layout as the register message, with 'unregister' as the first
                // field.
                OMNM oRegMsg = new OMNM();
                oRegMsg.OMaddData(0, "unregister");
                oRegMsg.OMaddData(0, sAlias);   // ignored for now
                OMsendMessage(PRO_sAdminClnt, oRegMsg.OMwriteMsg());
            }
        }
    }

    /// <summary>
    /// Queue counterpart of OMsendMessage. It only accepts devices of type 4 in an active state (3
    /// to 7), and it does not take the device state lock.
    /// </summary>
    public virtual void OMaddToQueue(String sName,
                                   OMMessage oMsg)
    {
        // preconditions: no locks are held at entry
        if(sName == null ||
           oMsg == null)
        {
            throw OMErrors.OMcreate(11, this, "OMaddToQueue");
        }

        // No state lock, as in OMsendMessage; the type and state may change before the queue's own
        // add runs.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                  8,
                                  6,
                                  false); //OK_STATE, ANY_TYPE, false);
        if(oDvInfo == null)
        {
            // it is possible the device got removed
            if(PRO_bOkToRun)
            {
                // Error 7 for an unknown name while PRO_bOkToRun is set, otherwise a silent
                // return.
                throw OMErrors.OMcreate(7, this, "OMaddToQueue");
            }
            return;
        }

        try
        {
            // check if not a queue
            if (oDvInfo.OMgetType() != 4)
            {
                // IO devices, timers, connectors and external devices are rejected with error 6;
                // only queues (type 4) accept messages here.
                throw OMErrors.OMcreate(6, this, "OMaddToQueue");
            }

            OMQueueDeviceInfo oQDvInfo = (OMQueueDeviceInfo)oDvInfo;
            OMQueueDevice oDevice = (OMQueueDevice)oQDvInfo.OMgetDevice();
            int iState = oQDvInfo.OMgetState();

            // check state of device
            if(iState != 3 &&
               iState != 4 &&
               iState != 6 &&
               iState != 7 &&
               iState != 5)
            {
                // States 3 to 7 pass; a queue that is closed (2) or in any other state raises
                // error 11.
                throw OMErrors.OMcreate(11, this, "OMaddToQueue");
            }

            // no lock is held during call to permit concurrent writes
            oDevice.OMaddToQueue(oMsg);
        }
        catch (NullReferenceException)
        {
            // A null device object or any other null reference during the add is reported as error
            // 11.
            throw OMErrors.OMcreate(11, this, "OMaddToQueue");
        }
        catch (OMException oE)
        {
            throw oE;
        }
    }

    /// <summary>
    /// Same checks as OMsendMessage, but it calls the device's queueing path instead of the direct
    /// send.
    /// </summary>
    public virtual void OMqueueMessage(String sName,
                                       OMMessage oMsg)
    {
        // A null name or message raises error 11 before any lookup.
        if (sName == null || oMsg == null)
        {
            throw OMErrors.OMcreate(11, this, "OMqueueMessage");
        }

        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false); //OK_STATE, ANY_TYPE, false);
        if (oDvInfo == null) 
        {
            // it is possible the device got removed
            if(PRO_bOkToRun)
            {
                // Error 7 only while PRO_bOkToRun is set, the same rule as OMsendMessage.
                throw OMErrors.OMcreate(7, this, "OMqueueMessage");
            }
            return;
        }

        try
        {
            // check if not io client nor io server nor io file
            if (oDvInfo.OMgetType() != 2)
            {
                // Only IO devices (type 2) have a queueing path here; queues use OMaddToQueue
                // instead.
                throw OMErrors.OMcreate(6, this, "OMqueueMessage");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
            OMIODevice oDevice = oIODvInfo.OMgetIODevice();
            int iIOType = oIODvInfo.OMgetIOType();
            int iState = oIODvInfo.OMgetState();

            // Input files (IO type 3) are rejected, matching OMsendMessage.
            if(iIOType != 1 &&
               iIOType != 2 &&
               iIOType != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMqueueMessage");
            }

            // check state of device
            if(iState != 3 &&
               iState != 4 &&
               iState != 6 &&
               iState != 7 && 
               iState != 5)
            {
                // Example: an output file in state 5 passes, while the same file in state 2 raises
                // error 11.
                throw OMErrors.OMcreate(11, this, "OMqueueMessage");
            }

            // no lock is held during call to permit concurrent writes
            oDevice.OMqueueMessage(oMsg);
        }
        catch (NullReferenceException)
        {
            // Null references, such as a missing device object, are reported as error 11.
            throw OMErrors.OMcreate(11, this, "OMqueueMessage");
        }
        catch (OMException oE)
        {
            throw oE;
        }
    }

    /// <summary>
    /// Sends to every broadcast device. It iterates over a copy of the list so that concurrent
    /// inserts and removes cannot break the enumeration.
    /// </summary>
    public virtual void OMsendBroadcastMessage(OMMessage oMsg)
    {
        // A null message is refused with error 11 before any device is touched; with an empty
        // broadcast set nothing is sent and no error arises.
        if (oMsg == null)
        {
            throw OMErrors.OMcreate(11, this, "OMsendBroadcastMessage");
        }

        OMDeviceInfo oDvInfo;
        
        IEnumerator oIter = (new ArrayList(PRO_oBroadcastDvList)).GetEnumerator();
        while(oIter.MoveNext())
        {
            // Only the name is taken from the info, because OMsendMessage looks the device up
            // again by name.
            oDvInfo = (OMDeviceInfo)oIter.Current;

            // a broadcast connector is not written to: the servers it accepts are on the list
            if (oDvInfo.OMgetType() == OMDeviceInfo.CONNECTOR_DEVICE)
            {
                continue;
            }

            // device can be removed/closed at any time (i.e. remote connection 
            // received) so no point checking, just send it where we can
            try
            {
                // Each send repeats the full lookup, type and state checks for that one device.
                OMsendMessage(oDvInfo.OMgetDeviceName(), 
                              oMsg);
            }
            catch (OMException oE)
            {
                // a device that is closed (11) or not enabled for writing (12) is passed over
                if (oE.OMgetLastError() != 11 && oE.OMgetLastError() != 12)
                {
                    // Any other error code ends the loop: it is appended to with 1011 and thrown,
                    // so devices later in the copy receive nothing. For example, a closed client
                    // gives 11 and is passed over, while error 6 from an IO type that
                    // OMsendMessage does not write to stops the broadcast.
                    throw OMErrors.OMappend(oE,
                                            1011,
                                            this,
                                            "OMsendBroadcastMessage");
                }
            }
        }
    }

    /// <summary>
    /// Registers an external device whose class is loaded by name when it is opened. The callback
    /// encyclopaedia and the class name are required. Empty open and close callback names mean
    /// "none".
    /// </summary>
    public virtual void OMaddExt(string sName,
                                string sRelatedDevice,
                                string sCBEnc,
                                string sFinishOpen,
                                string sStartClose,
                                string sExtObject,
                                string sExtParam,
                                Object oContext)
    {
        // preconditions: no locks are held at entry
        lock (this)
        {
            // The related device, open and close callback names, parameter and context may be
            // null; only the name, the callbacks encyclopaedia and the class name are required.
            if (sName == null ||
               sCBEnc == null ||
               sExtObject == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddExt");
            }

            // Checked under lock(this), so two threads adding the same name cannot both get past
            // this test.
            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "OMaddExt");
            }

            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null; 
            OMExtDeviceInfo oDvInfo;

            try 
            {
                // createCB is called only for non-empty names; both of these are open/close
                // callbacks, which createCB loads with type 5.
                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // The info keeps the class name and parameter for OMopenExt, which does the
                // loading; no class is loaded at add time.
                oDvInfo = new OMExtDeviceInfo(sName,
                                              sRelatedDevice,
                                              oFinishOpen,
                                              oStartClose,
                                              sExtObject,
                                              sExtParam,
                                              oContext,
                                              this);
            }
            catch (OMException oE)
            {
                // Failures from callback or info creation are passed to OMappend with code 1004
                // and rethrown.
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "OMaddExt");
            }

            try
            {
                // The map insert comes first and the list insert second; both run inside
                // lock(this), which keeps the pair consistent for the other add and remove calls.
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);
            }
            catch (Exception)
            {
                // Any exception from the two insertions is replaced by a fresh error 1011; the
                // original exception is not kept.
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMaddExt");
            }

            // Logged only when device logging is switched on; see logAction.
            logAction("added ext " + sName);
        }
    }

    /// <summary>
    /// Creates the external device object by type name and waits on a rendezvous for it to report
    /// the result of its open.
    /// </summary>
    public virtual void OMopenExt(String sName)
    {
        OMDeviceInfo oDvInfo = null;
        OMExtDeviceInfo oExtDvInfo = null;
        OMExtDevice oExtDevice = null;
        OMRendezvous oRdv = null;
        Type externalType = null;
        Assembly assembly = null;
        bool bException = false;

        // Taken with the state lock, which the finally block releases on every path once this
        // lookup has succeeded.
        oDvInfo = OMgetDeviceInState(sName, 
                                     8, //OK_STATE, 
                                     6, //ANY_TYPE, 
                                     true);
        if (oDvInfo == null)
        {
            // Unknown name: error 7, and nothing to unlock since no lock was taken.
            throw OMErrors.OMcreate(7, this, "OMopenExt");
        }

        try
        {
            // check if device is of proper type
            if (oDvInfo.OMgetType() != 5)
            {
                // Only external devices (type 5) are opened here.
                throw OMErrors.OMcreate(6, this, "OMopenExt");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5) //STATE_OPENED)
            {
                // Already opened (5) is error 8, and any other state apart from closed (2) is
                // error 10; the order lets callers tell the two cases apart.
                throw OMErrors.OMcreate(8, this, "OMopenExt");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2) //STATE_CLOSED)
            {
                throw OMErrors.OMcreate(10, this, "OMopenExt");
            }

            // do it
            bException = true;

            // From here on bException is true, so a failure resets the info to state 2 in the
            // catch block; failures of the checks above leave the state untouched.
            oRdv = new OMRendezvous();
            oExtDvInfo = (OMExtDeviceInfo)oDvInfo;

            // automatically grab assembly of the caller 
            assembly = Assembly.GetCallingAssembly();

            // first, try only the calling assembly
            try {
                // GetType with throwOnError true raises TypeLoadException when the calling
                // assembly does not define the type, and that exception is what starts the
                // fallback search.
                externalType = assembly.GetType(oExtDvInfo.OMgetExtObject(), 
                                                true,    // throw on failure
                                                false);  // case sensitive
            } catch (TypeLoadException) {

                // try all loaded assemblies
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

                // Fallback search: every assembly loaded in the AppDomain, in order. The first one
                // that defines the type wins, and it is the one used later by CreateInstance.
                int i = 0;
                // Example: with loaded assemblies [A, B, C] and the type defined only in B, A
                // throws and i becomes 1, B succeeds, assembly is set to B and the loop stops.
                while(assemblies.Length > i) {
                    try {
                        // ok this looks wasteful, but all we need is the name
                        // so reload the class from a different assembly
                        externalType = assemblies[i].GetType(oExtDvInfo.OMgetExtObject(), 
                                                             true,    // throw on failure
                                                             false);  // case sensitive

                        // so store the successful assembly here
                        assembly = assemblies[i];
                        break;

                    } catch (TypeLoadException) {
                        ++i;
                    }
                }

                // all fails, die here if null
                if (externalType == null) {
                    // Reached when every loaded assembly threw TypeLoadException, which leaves
                    // externalType null.
                    throw OMErrors.OMcreate(
                        1004, 
                        this, 
                        "OMopenExt");
                }
            }

            // create instance of this type
            // note: default local constructor must be available    
            try {
                // CreateInstance needs a public parameterless constructor. A missing type or
                // constructor gives a null result or ArgumentException, both reported as error
                // 1004, and a wrong base type gives error 6.
                oExtDevice = (OMExtDevice)assembly.CreateInstance(
                                                    oExtDvInfo.OMgetExtObject());

            } catch (InvalidCastException) {

                // The created object does not derive from OMExtDevice.
                throw OMErrors.OMcreate(
                    6,
                    this,
                    "OMopenExt");

            } catch(ArgumentException) {

                throw OMErrors.OMcreate(
                    1004, 
                    this, 
                    "OMopenExt");

            }

            // if null, die here
            if (oExtDevice == null) {
                throw OMErrors.OMcreate(
                    1004, 
                    this, 
                    "OMopenExt");
            }

            // init external device
            oExtDevice.setDeviceName(sName);
            // Name, info, controller and context are all set on the device before initExtDevice is
            // called.
            oExtDevice.setDeviceInfo(oExtDvInfo);
            oExtDevice.setController(oExtDvInfo.OMgetController());
            oExtDevice.setContext(oExtDvInfo.OMgetContext());

            // initExtDevice receives the rendezvous that the next statement waits on, together
            // with OMTags.SERVER_PRIORITY.
            oExtDevice.initExtDevice(sName, oRdv, OMTags.SERVER_PRIORITY);

            // Blocks until the device signals the rendezvous. The open result is then read from
            // the device info state and the device's PRO_oEx.
            oRdv.OMsignal(1, 0, false);

            // The stored exception is rethrown only when the open did not reach state 5. An
            // exception recorded on a successful open is ignored.
            if(oDvInfo.OMgetState() != 5) //STATE_OPENED)
            {
                if(oExtDevice.PRO_oEx != null)
                {
                    throw oExtDevice.PRO_oEx;
                }
            }
        }
        catch(OMException oE)
        {
            // Only failures after the checks reset the state, so a rejected call such as a second
            // open leaves the device's state as it was.
            if (bException) {
                oDvInfo.OMsetState(2); //STATE_CLOSED);
            }
            // Every OMException leaving this method, including errors 6, 8 and 10 from the checks,
            // is passed to OMappend with 1004 before being thrown.
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenExt");
        }
        finally
        {
            // Releases the state lock taken by the lookup, on success and on failure alike.
            oDvInfo.OMunlockState();
        }

        // Logged after the lock is released, and only when no exception left the try block.
        logAction("opened external " + sName);
    }

    /// <summary>
    /// Enabling is allowed only from the opened state (5). Enabling twice raises error 8.
    /// </summary>
    public virtual void OMenableExt(String sName)
    {
        // Taken with the state lock, so the type, state and enabled checks and the change itself
        // happen as one step with respect to other holders of that lock.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                            8, // OK_STATE,
                                            6, // ANY_TYPE,
                                            true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableExt");
        }

        try
        {
            // check if external
            if (oDvInfo.OMgetType() != 5)
            {
                throw OMErrors.OMcreate(6, this, "OMenableExt");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5) //STATE_OPENED)
            {
                // A device that is not opened raises error 11 here, not the 10 that the open and
                // close methods use for a wrong state.
                throw OMErrors.OMcreate(11, this, "OMenableExt");
            }

            // check if not already enabled
            if (oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableExt");
            }

            oDvInfo.OMenableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled external " + sName);
    }

    /// <summary>
    /// Mirror of OMenableExt: the device must be external (6), opened (11) and currently enabled
    /// (8), in that order of checks.
    /// </summary>
    public virtual void OMdisableExt(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8, 
                                                  6, 
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableExt");
        }

        try
        {
            // check if external
            if (oDvInfo.OMgetType() != 5)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableExt");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5) //STATE_OPENED)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableExt");
            }

            // check if not already disabled
            if (!oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableExt");
            }

            oDvInfo.OMdisableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled external " + sName);
    }

    /// <summary>
    /// Closing requires state 5 and a device that has already been disabled. A device that is still
    /// enabled raises error 9.
    /// </summary>
    public virtual void OMcloseExt(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseExt");
        }

        try
        {
            // check if external
            if (oDvInfo.OMgetType() != 5)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseExt");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2) //STATE_CLOSED)
            {
                // Closing an already closed device is error 8; any other state except opened
                // raises error 10.
                throw OMErrors.OMcreate(8, this, "OMcloseExt");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5) //STATE_OPENED)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseExt");
            }

            // check if device still enabled
            if (((OMExtDeviceInfo)oDvInfo).OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(9, this, "OMcloseExt");
            }

            ((OMExtDeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed external " + sName);
    }

    /// <summary>
    /// Removal is done under lock(this) without the device state lock. The device must already be
    /// closed (state 2).
    /// </summary>
    public virtual void OMremoveExt(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName, 
                                                      8, //OK_STATE,
                                                      6, //ANY_TYPE, 
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMremoveExt");
            }

            if (oDvInfo.OMgetType() != 5)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveExt");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2) //STATE_CLOSED)
            {
                // Error 9 when the device is not closed; extinguishExt closes it first during
                // shutdown so that this check passes.
                throw OMErrors.OMcreate(9, this, "OMremoveExt");
            }

            OMExtDeviceInfo dvInfo = (OMExtDeviceInfo)oDvInfo;

            try
            {
                // Removed from map then list; both removals do nothing for missing entries, and
                // external devices never join the broadcast set because OMinsertIntoBroadcastList
                // refuses type 5.
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMremoveExt");
            }

            logAction("removed external " + sName);
        }
    }

    /// <summary>
    /// Short form: no related device, the default callbacks encyclopaedia, no open or close
    /// callbacks and a null context.
    /// </summary>
    public virtual void OMaddQueue(String sName,
                                   String sCallback)
    {
        OMaddQueue(sName,
                   null,
                   CALLBACKS_ENC_NAME,
                   sCallback,
                   null,
                   null,
                   null);
    }

    /// <summary>
    /// Adds a queue device. The stream callback is mandatory. Callbacks are resolved from sCBEnc
    /// when the queue is added, not when it is opened.
    /// </summary>
    public virtual void OMaddQueue(String sName,
                                   String sRelatedDevice,
                                   String sCBEnc,
                                   String sCallback,
                                   String sFinishOpen,
                                   String sStartClose,
                                   Object oContext)
    {
        // preconditions: no locks are held at entry
        lock (this)
        {
            // The stream callback name is required for a queue, unlike the open and close callback
            // names.
            if (sName == null ||
                sCBEnc == null ||
                sCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddQueue");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "OMaddQueue");
            }

            OMStdStreamCB oCallbackCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMQueueDeviceInfo oDvInfo;
            
            try 
            {
                // createCB type 3 is the stream-callback type, matching the OMStdStreamCB cast. No
                // page encyclopaedia is attached here, unlike the IO add methods.
                oCallbackCB = (OMStdStreamCB)createCB(
                                            sCBEnc,
                                            sCallback,
                                            3);

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // The info holds the callback objects; OMopenQueue later builds the device from
                // them.
                oDvInfo = new OMQueueDeviceInfo(
                                                    sName,
                                                    sRelatedDevice,
                                                    oCallbackCB,
                                                    oFinishOpen,
                                                    oStartClose,
                                                    oContext,
                                                    this);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "OMaddQueue");
            }

            try
            {
                // Queues join only the device map and list; OMinsertIntoBroadcastList accepts only
                // types 2 and 3, so they never become broadcast targets.
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMaddQueue");
            }

            logAction("added queue " + sName);
        }
    }

    /// <summary>
    /// Same rendezvous pattern as OMopenExt. The device's constructor does the open and signals
    /// when done.
    /// </summary>
    public virtual void OMopenQueue(String sName)
    {
        OMDeviceInfo oDvInfo = null;
        OMQueueDeviceInfo oQDvInfo = null;
        OMQueueDevice oQueueDevice = null;
        OMRendezvous oRdv = null;
        bool bException = false;

        // The state lock stays held for the whole open, including the wait on the rendezvous, so
        // other calls that lock this queue wait until the open has finished.
        oDvInfo = OMgetDeviceInState(sName,
                                     8,
                                     6,
                                     true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenQueue");
        }

        try
        {
            // check if device is of proper type
            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMopenQueue");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenQueue");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenQueue");
            }

            // do it
            bException = true;

            // A new rendezvous for each open; the device receives it, and the wait below depends
            // on the device signalling it.
            oRdv = new OMRendezvous();
            oQDvInfo = (OMQueueDeviceInfo)oDvInfo;
            // The stored stream callback is cast to OMStreamCallback, and the device gets the
            // name, callback, controller, info, rendezvous and context.
            oQueueDevice = new OMQueueDevice(oQDvInfo.OMgetDeviceName(),
                                             (OMStreamCallback)oQDvInfo.OMgetCallback(),
                                             oQDvInfo.OMgetController(),
                                             oQDvInfo,
                                             oRdv,
                                             oQDvInfo.OMgetContext());
            oRdv.OMsignal(1, 0, false);

            if(oDvInfo.OMgetState() != 5)
            {
                if(oQueueDevice.PRO_oEx != null)
                {
                    // Rethrows the exception the device recorded during a failed open; the catch
                    // below then resets state 2 and appends 1004.
                    throw oQueueDevice.PRO_oEx;
                }
            }
        }
        catch(OMException oE)
        {
            if (bException) {
                oDvInfo.OMsetState(2);
            }
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenQueue");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened queue " + sName);
    }

    /// <summary>
    /// Enabling needs an opened queue (state 5) that is not yet enabled; errors come as 7, 6, 11
    /// and 8 in the order the checks run.
    /// </summary>
    public virtual void OMenableQueue(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableQueue");
        }

        try
        {
            // check if queue
            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMenableQueue");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMenableQueue");
            }

            // check if not already enabled
            if (oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableQueue");
            }

            oDvInfo.OMenableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled queue " + sName);
    }

    /// <summary>
    /// Reverse of OMenableQueue: the queue must be opened and currently enabled.
    /// </summary>
    public virtual void OMdisableQueue(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableQueue");
        }

        try
        {
            // check if queue
            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableQueue");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableQueue");
            }

            // check if not already disabled
            if (!oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableQueue");
            }

            oDvInfo.OMdisableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled queue " + sName);
    }

    /// <summary>
    /// Flushes an active queue's contents. The queue stays registered and open.
    /// </summary>
    public void OMdropQueue(String sName)
    {
        // preconditions: no locks are held at entry

        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        // Unlike OMaddToQueue, this lookup takes the state lock, so a drop waits for, and holds
        // off, other locked operations on the same queue until the finally block releases it.
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdropQueue");
        }

        try
        {
            // check if not a queue
            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMdropQueue");
            }

            OMQueueDeviceInfo oQDvInfo = (OMQueueDeviceInfo)oDvInfo;
            OMQueueDevice oDevice = (OMQueueDevice)oQDvInfo.OMgetDevice();
            int iState = oQDvInfo.OMgetState();

            // check state of device
            if(iState != 3 &&
               iState != 4 &&
               iState != 6 &&
               iState != 7 &&
               iState != 5)
            {
                // Same active-state range as OMaddToQueue: states 3 to 7.
                throw OMErrors.OMcreate(11, this, "OMdropQueue");
            }

            // no lock is held during call to permit concurrent writes
            oDevice.OMdropQueue();
        }
        catch (NullReferenceException)
        {
            throw OMErrors.OMcreate(11, this, "OMdropQueue");
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }
        logAction("dropped queue " + sName);
    }

    /// <summary>
    /// Closes an opened, disabled queue: already closed is error 8, not opened is 10, and still
    /// enabled is 9.
    /// </summary>
    public virtual void OMcloseQueue(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseQueue");
        }

        try
        {
            // check if queue
            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseQueue");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseQueue");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseQueue");
            }

            // check if device still enabled
            if (((OMQueueDeviceInfo)oDvInfo).OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(9, this, "OMcloseQueue");
            }

            ((OMQueueDeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed queue " + sName);
    }

    /// <summary>
    /// Releases the page encyclopaedia reference held by the queue callback before removal, keeping
    /// the encyclopaedia reference count balanced.
    /// </summary>
    public virtual void OMremoveQueue(String sName)
    {
        lock (this)
        {
            // No state lock here; under lock(this) the queue must be closed (state 2) before it
            // can leave the maps.
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveQueue");
            }

            if (oDvInfo.OMgetType() != 4)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveQueue");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveQueue");
            }

            OMStdCB oQueueCB;

            // The stream callback is read back from the info; when there is none, there is no
            // reference to hand back.
            if ((oQueueCB = (OMStdCB)((OMQueueDeviceInfo)oDvInfo).OMgetCallback()) !=
                null)
            {
                // OMputEncRef returns at once for a null or no longer registered encyclopaedia,
                // and raises 1010 if the count drops below zero, which aborts the removal before
                // the maps change.
                OMputEncRef((OMEnc)oQueueCB.OMgetPageEnc());
            }

            try
            {
                // Queues are never in the broadcast set, so only the device map and list are
                // updated.
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveQueue");
            }

            logAction("removed queue " + sName);
        }
    }

    /// <summary>
    /// Short form: no related device, the default callbacks encyclopaedia, no open or close
    /// callbacks and a null context.
    /// </summary>
    public virtual void OMaddTimer(String sName,
                                   string sCallback,
                                   long lFrequency)
    {
        OMaddTimer(sName,
                   null,
                   lFrequency,
                   CALLBACKS_ENC_NAME,
                   sCallback,
                   null,
                   null,
                   null);
    }

    /// <summary>
    /// Adds a timer. lFrequency must be positive, and 0 or a negative value raises error 6.
    /// </summary>
    public virtual void OMaddTimer(String sName,
                                   String sRelatedDevice,
                                   long lFrequency,
                                   String sCBEnc,
                                   String sCallback,
                                   String sFinishOpen,
                                   String sStartClose,
                                   Object oContext)
    {
        lock (this)
        {
            if (sName == null ||
                sCBEnc == null ||
                sCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddTimer");
            }

            // Checked before the duplicate test, so a zero frequency for a name that already
            // exists reports 6, not 8.
            if(lFrequency <= 0L)
            {
                throw OMErrors.OMcreate(6, this, "OMaddTimer");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "OMaddTimer");
            }

            OMStdTimerCB oTimerCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMTimerDeviceInfo oDvInfo;

            // grab callbacks
            try 
            {
                // createCB type 2 is the timer-callback type, matching the OMStdTimerCB cast.
                oTimerCB = (OMStdTimerCB)createCB(sCBEnc,
                                                  sCallback,
                                                  2);

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // The frequency is kept in the info and handed to OMTimerDevice when OMopenTimer
                // builds the device.
                oDvInfo = new OMTimerDeviceInfo(
                                                    sName,
                                                    sRelatedDevice,
                                                    lFrequency,
                                                    oTimerCB,
                                                    oFinishOpen,
                                                    oStartClose,
                                                    oContext,
                                                    this);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "OMaddTimer");
            }

            try
            {
                // Timers join the device map and list but never the broadcast set.
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMaddTimer");
            }

            logAction("added timer " + sName);
        }
    }

    /// <summary>
    /// Short form: the logical name doubles as the physical name, with the default page and
    /// callbacks encyclopaedias and no open, close or end-notify callbacks.
    /// </summary>
    public virtual void OMaddInputFile(String sName,
                                       String sCallback) 
    {
        OMaddInputFile(sName,
                       sName,
                       null,
                       PAGES_ENC_NAME,
                       CALLBACKS_ENC_NAME,
                       sCallback,
                       null,
                       null,
                       null,
                       null);
    } 

    /// <summary>
    /// Adds an input file device (IO type 3) with no recovery frequency. A page encyclopaedia, when
    /// given, is referenced here and released again in OMremoveInputFile.
    /// </summary>
    public virtual void OMaddInputFile(String sName,
                                       String sPhysicalName,
                                       String sRelatedDevice,
                                       String sPageEnc,
                                       String sCBEnc,
                                       String sCallback,
                                       String sFinishOpen,
                                       String sStartClose,
                                       String sEndNotify,
                                       Object oContext)
    {
        // preconditions: no locks are held at entry 
        lock (this)
        {
            // A missing name, callbacks encyclopaedia or stream callback name raises error 11
            // before anything is created.
            if (sName == null ||
                sCBEnc == null ||
                sCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddInputFile");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "OMaddInputFile");
            }

            OMStdStreamCB oCallbackCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose= null;
            OMStdOpenCloseCB oEndNotify = null;
            OMIODeviceInfo oDvInfo;

            // create and init stream callback
            try
            {
                oCallbackCB = (OMStdStreamCB)createCB(
                                                sCBEnc,
                                                sCallback,
                                                3);

                // OMgetPageEncRef raises error 7 if the name is unknown or is not a page
                // encyclopaedia (type 2); that error is then appended with 1004 below.
                if (sPageEnc != null)
                {
                    oCallbackCB.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                }

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // The end notifier is the callback that OMpostNotify runs after clearing the info.
                if (sEndNotify != null && sEndNotify.Length != 0)
                {
                    oEndNotify = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sEndNotify,
                                                    5);
                }

                // The info records a null proxy and salvager, access key 'system' and the default
                // priority; 17 and 1 fill the protocol and encoding slots, as in initAddClient.
                oDvInfo = new OMIODeviceInfo(
                                            sName,
                                            sPhysicalName,
                                            null,
                                            sRelatedDevice,
                                            false,
                                            oCallbackCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oEndNotify,
                                            null,
                                            "system",
                                            oContext,
                                            3, // io type
                                            0L, // frequency
                                            sName,
                                            this,
                                            OMTags.DEFAULT_PRIORITY, // doesn't matter
                                            17,
                                            1);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "OMaddInputFile");
            }

            try
            {
                // Input files are not broadcast; false was passed to the info above, so only the
                // map and list change.
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMaddInputFile");
            }

            logAction("added input file " + sName);
        }
    }

    /// <summary>
    /// Short form routed through the twelve-argument overload: the logical name as physical name,
    /// default encyclopaedias, no open or close callbacks or salvager, and a null context.
    /// </summary>
    public virtual void OMaddClient(String sName,
                                    String sCallback,
                                    int iEncoding)
    {
        OMaddClient(sName,
                    sName,
                    null,
                    PAGES_ENC_NAME,
                    CALLBACKS_ENC_NAME,
                    sCallback,
                    null,
                    null,
                    null,
                    RECOVER_FREQUENCY,
                    null,
                    iEncoding);
    }

    /// <summary>
    /// Full client overload. sEnvKey must not be null, and lFrequency (the recovery period) must be
    /// positive.
    /// </summary>
    public virtual void OMaddClient(String sName,
                                    String sPhysicalName,
                                    String sProxyAddr,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sEndNotify,
                                    String sSalvager,
                                    String sEnvKey,
                                    long lFrequency,
                                    Object oContext,
                                    int iEncoding)
    {
        // A plain, non-broadcast client with protocol 17; all checking happens in initAddClient.
        initAddClient(sName,
                      sPhysicalName,
                      sProxyAddr,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      sEndNotify,
                      sSalvager,
                      sEnvKey,
                      lFrequency,
                      oContext,
                      false,
                      17,
                      iEncoding);
    }

    /// <summary>
    /// Variant without proxy or end notifier that uses the 'system' access key; protocol 17 and not
    /// broadcast.
    /// </summary>
    public virtual void OMaddClient(String sName,
                                    String sPhysicalName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sSalvager,
                                    long lFrequency,
                                    Object oContext,
                                    int iEncoding)
    {
        initAddClient(sName,
                      sPhysicalName,
                      null,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      sSalvager,
                      "system",
                      lFrequency,
                      oContext,
                      false,
                      17,
                      iEncoding);
    }

    /// <summary>
    /// TLS variant of initAddClient. It validates the same arguments, but the device info also
    /// carries the certificate file, certificate name and access key.
    /// </summary>
    public virtual void OMaddSslClient(String sName,
                                    String sPhysicalName,
                                    String sProxyAddr,
                                    String sRelatedDevice,
                                    String sCertFile,
                                    String sCertName,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sEndNotify,
                                    String sSalvager,
                                    String sEnvKey,
                                    long lFrequency,
                                    Object oContext,
                                    int iEncoding)
    {
        // The checks run in the order null arguments (11), frequency (6), duplicate (8), all under
        // lock(this), so a call with several faults reports only the first.
        lock (this)
        {
            if (sName == null ||
                sCallbackEnc == null ||
                sCallback == null ||
                sEnvKey == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddSslClient");
            }

            if(lFrequency <= 0L)
            {
                throw OMErrors.OMcreate(6, this, "OMaddSslClient");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "OMaddSslClient");
            }

            OMStdStreamCB oClientCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMStdOpenCloseCB oEndNotify = null;
            OMSslDeviceInfo oDvInfo;

            // create and init stream callback
            try 
            {
                // Stream callback of type 3; the page encyclopaedia reference taken next is handed
                // back when OMremoveClient removes this client.
                oClientCB = (OMStdStreamCB)createCB(sCallbackEnc,
                                                sCallback,
                                                3);

                if (sPageEnc != null)
                {
                    oClientCB.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                }

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCallbackEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCallbackEnc,
                                                    sStartClose,
                                                    5);
                }

                if (sEndNotify != null && sEndNotify.Length != 0)
                {
                    oEndNotify = (OMStdOpenCloseCB)createCB(
                                                    sCallbackEnc,
                                                    sEndNotify,
                                                    5);
                }

                // Same layout as the plain client info, with the certificate file, certificate
                // name and access key appended; this method passes false for broadcast.
                oDvInfo = new OMSslDeviceInfo(
                                            sName,
                                            sPhysicalName,
                                            sProxyAddr,
                                            sRelatedDevice,
                                            false,
                                            oClientCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oEndNotify,
                                            sSalvager,
                                            oContext,
                                            1, // io type
                                            lFrequency, // recovery frequency
                                            sName,
                                            this, // controller
                                            OMTags.DEFAULT_PRIORITY, // recovery mech priority
                                            17, // protocol property
                                            iEncoding, // encoding property
                                            sCertFile,
                                            sCertName,
                                            sEnvKey);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "OMaddSslClient");
            }

            try
            {
                // Only the device map and list are updated, since broadcast is off.
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "OMaddSslClient");
            }

            logAction("added ssl client " + sName);
        }
    }

    /// <summary>
    /// Tunnel client: protocol 18 with encoding fixed at 1.
    /// </summary>
    public virtual void OMaddTnlClient(String sName,
                                    String sPhysicalName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sSalvager,
                                    long lFrequency,
                                    Object oContext)
    {
        // Tnl client with no proxy, no end notifier and the 'system' access key, and not
        // broadcast.
        initAddClient(sName,
                      sPhysicalName,
                      null,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      sSalvager,
                      "system",
                      lFrequency,
                      oContext,
                      false,
                      18,
                      1);
    }

    /// <summary>
    /// Broadcast client: like the full plain client but passes true, so initAddClient also puts it
    /// in both broadcast collections at add time.
    /// </summary>
    public virtual void OMaddBroadcastClient(String sName,
                                             String sPhysicalName,
                                             String sRelatedDevice,
                                             String sPageEnc,
                                             String sCallbackEnc,
                                             String sCallback,
                                             String sFinishOpen,
                                             String sStartClose,
                                             String sEndNotify,
                                             String sSalvager,
                                             long lFrequency,
                                             Object oContext,
                                             int iEncoding)
    {
        initAddClient(sName,
                      sPhysicalName,
                      null,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      sEndNotify,
                      sSalvager,
                      "system",
                      lFrequency,
                      oContext,
                      true,
                      17,
                      iEncoding);
    }

    /// <summary>
    /// Same as the previous overload without an end notifier.
    /// </summary>
    public virtual void OMaddBroadcastClient(String sName,
                                             String sPhysicalName,
                                             String sRelatedDevice,
                                             String sPageEnc,
                                             String sCallbackEnc,
                                             String sCallback,
                                             String sFinishOpen,
                                             String sStartClose,
                                             String sSalvager,
                                             long lFrequency,
                                             Object oContext,
                                             int iEncoding)
    {
        initAddClient(sName,
                      sPhysicalName,
                      null,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      sSalvager,
                      "system",
                      lFrequency,
                      oContext,
                      true,
                      17,
                      iEncoding);
    }

    /// <summary>
    /// Broadcast Tnl client: protocol 18 and encoding 1, with no proxy or end notifier.
    /// </summary>
    public virtual void OMaddBroadcastTnlClient(String sName,
                                                String sPhysicalName,
                                                String sRelatedDevice,
                                                String sPageEnc,
                                                String sCallbackEnc,
                                                String sCallback,
                                                String sFinishOpen,
                                                String sStartClose,
                                                String sSalvager,
                                                long lFrequency,
                                                Object oContext)
    {
        initAddClient(sName,
                      sPhysicalName,
                      null,
                      sRelatedDevice,
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      sSalvager,
                      "system",
                      lFrequency,
                      oContext,
                      true,
                      18,
                      1);
    }

    /// <summary>
    /// Note that OMgetEndNotifier reports its error under the name "OMgetStartClose".
    /// </summary>
    public virtual OMCallback OMgetCallback(String sName)
    {
        // Unlocked lookup returning the info's stream callback, which is null for devices added
        // without one, such as output files.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMgetCallback");
        }

        return oDvInfo.OMgetCallback();
    }

    /// <summary>
    /// Returns the finish-open callback stored at add time, or null when none was named.
    /// </summary>
    public virtual OMCallback OMgetFinishOpen(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMgetFinishOpen");
        }

        return oDvInfo.OMgetFinishOpen();
    }


    /// <summary>
    /// Returns the start-close callback stored at add time, or null when none was named.
    /// </summary>
    public virtual OMCallback OMgetStartClose(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMgetStartClose");
        }

        return oDvInfo.OMgetStartClose();
    }

    /// <summary>
    /// Returns the end notifier that OMpostNotify calls, or null when none was named.
    /// </summary>
    public virtual OMCallback OMgetEndNotifier(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  false);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMgetStartClose");
        }

        return oDvInfo.OMgetEndNotifier();
    }

    /// <summary>
    /// Server overloads all go through initAddServer with no certificate file and the "system"
    /// access key.
    /// </summary>
    public virtual void OMaddServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sEndNotify,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        // Full server form: open, close and end-notify callbacks and an explicit thread priority,
        // not broadcast.
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      sEndNotify,
                      oContext,
                      iPriority,
                      false);
    }

    /// <summary>
    /// As above without an end notifier.
    /// </summary>
    public virtual void OMaddServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      oContext,
                      iPriority,
                      false);
    }

    /// <summary>
    /// Stream callback only, with an explicit priority.
    /// </summary>
    public virtual void OMaddServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      null,
                      null,
                      null,
                      oContext,
                      iPriority,
                      false);
    }

    /// <summary>
    /// Stream callback only, at OMTags.DEFAULT_PRIORITY.
    /// </summary>
    public virtual void OMaddServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    Object oContext)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      null,
                      null,
                      null,
                      oContext,
                      OMTags.DEFAULT_PRIORITY,
                      false);
    }

    /// <summary>
    /// Broadcast counterpart of the full server form; passing true makes initAddServer also add the
    /// server to the broadcast collections.
    /// </summary>
    public virtual void OMaddBroadcastServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    String sEndNotify,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      sEndNotify,
                      oContext,
                      iPriority,
                      true);
    }

    /// <summary>
    /// Broadcast server without an end notifier.
    /// </summary>
    public virtual void OMaddBroadcastServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      sFinishOpen,
                      sStartClose,
                      null,
                      oContext,
                      iPriority,
                      true);
    }

    /// <summary>
    /// Broadcast server with only a stream callback and an explicit priority.
    /// </summary>
    public virtual void OMaddBroadcastServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    Object oContext,
                                    System.Threading.ThreadPriority iPriority)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      null,
                      null,
                      null,
                      oContext,
                      iPriority,
                      true);
    }

    /// <summary>
    /// Broadcast server with only a stream callback at the default priority.
    /// </summary>
    public virtual void OMaddBroadcastServer(String sName,
                                    String sRelatedDevice,
                                    String sPageEnc,
                                    String sCallbackEnc,
                                    String sCallback,
                                    Object oContext)
    {
        initAddServer(sName,
                      sRelatedDevice,
                      null,
                      "system",
                      sPageEnc,
                      sCallbackEnc,
                      sCallback,
                      null,
                      null,
                      null,
                      oContext,
                      OMTags.DEFAULT_PRIORITY,
                      true);
    }

    /// <summary>
    /// Short form: it uses the default encyclopaedias and connector callback, passes sCallback as
    /// the admin stream callback and uses encoding 1.
    /// </summary>
    public virtual void OMaddConnector(String sName,
                                      String sCallback)
    {
        // The empty strings for the open and close names count as none, since initAddConnector
        // creates callbacks only for non-empty names; the logical name doubles as the physical
        // device.
        OMaddConnector(sName,
                       sName,
                       null,
                       CALLBACKS_ENC_NAME,
                       PAGES_ENC_NAME,
                       CONNECTOR_CALLBACK,
                       sCallback,
                       "",
                       "",
                       1,
                       null);
    }

    /// <summary>
    /// Full plain connector: protocol 17, no certificate file, not broadcast, with the encoding
    /// chosen by the caller.
    /// </summary>
    public virtual void OMaddConnector(String sName,
                                      String sPhysicalDevice,
                                      String sRelatedDevice,
                                      String sCallbackEnc,
                                      String sPageEnc,
                                      String sCnnctrCallback,
                                      String sAdminCallback,
                                      String sFinishOpen,
                                      String sStartClose,
                                      int iEncoding,
                                      Object oContext)
    {
        initAddConnector(sName,
                         sPhysicalDevice,
                         sRelatedDevice,
                         sCallbackEnc,
                         sPageEnc,
                         sCnnctrCallback,
                         sAdminCallback,
                         sFinishOpen,
                         sStartClose,
                         oContext,
                         false,
                         17,
                         null,
                         iEncoding);
    }

    /// <summary>
    /// Tnl connector: protocol 18 with encoding 1, not broadcast.
    /// </summary>
    public virtual void OMaddTnlConnector(String sName,
                                      String sPhysicalDevice,
                                      String sRelatedDevice,
                                      String sCallbackEnc,
                                      String sPageEnc,
                                      String sCnnctrCallback,
                                      String sAdminCallback,
                                      String sFinishOpen,
                                      String sStartClose,
                                      Object oContext)
    {
        initAddConnector(sName,
                         sPhysicalDevice,
                         sRelatedDevice,
                         sCallbackEnc,
                         sPageEnc,
                         sCnnctrCallback,
                         sAdminCallback,
                         sFinishOpen,
                         sStartClose,
                         oContext,
                         false,
                         18,
                         null,
                         1);
    }

    /// <summary>
    /// Broadcast connector with protocol 17 and encoding 1; initAddConnector adds it to the
    /// broadcast collections.
    /// </summary>
    public virtual void OMaddBroadcastConnector(String sName,
                                      String sPhysicalDevice,
                                      String sRelatedDevice,
                                      String sCallbackEnc,
                                      String sPageEnc,
                                      String sCnnctrCallback,
                                      String sAdminCallback,
                                      String sFinishOpen,
                                      String sStartClose,
                                      Object oContext)
    {
        initAddConnector(sName,
                         sPhysicalDevice,
                         sRelatedDevice,
                         sCallbackEnc,
                         sPageEnc,
                         sCnnctrCallback,
                         sAdminCallback,
                         sFinishOpen,
                         sStartClose,
                         oContext,
                         true,
                         17,
                         null,
                         1);
    }

    /// <summary>
    /// Broadcast Tnl connector: protocol 18 and encoding 1.
    /// </summary>
    public virtual void OMaddBroadcastTnlConnector(String sName,
                                      String sPhysicalDevice,
                                      String sRelatedDevice,
                                      String sCallbackEnc,
                                      String sPageEnc,
                                      String sCnnctrCallback,
                                      String sAdminCallback,
                                      String sFinishOpen,
                                      String sStartClose,
                                      Object oContext)
    {
        initAddConnector(sName,
                         sPhysicalDevice,
                         sRelatedDevice,
                         sCallbackEnc,
                         sPageEnc,
                         sCnnctrCallback,
                         sAdminCallback,
                         sFinishOpen,
                         sStartClose,
                         oContext,
                         true,
                         18,
                         null,
                         1);
    }

    /// <summary>
    /// Ssl connector: protocol 17 with a certificate file, which OMopenConnector later hands to
    /// OMConnectorDevice; not broadcast.
    /// </summary>
    public virtual void OMaddSslConnector(String sName,
                                      String sPhysicalDevice,
                                      String sRelatedDevice,
                                      String sCallbackEnc,
                                      String sPageEnc,
                                      String sCnnctrCallback,
                                      String sAdminCallback,
                                      String sFinishOpen,
                                      String sStartClose,
                                      String sCertFile,
                                      int iEncoding,
                                      Object oContext)
    {
        initAddConnector(sName,
                         sPhysicalDevice,
                         sRelatedDevice,
                         sCallbackEnc,
                         sPageEnc,
                         sCnnctrCallback,
                         sAdminCallback,
                         sFinishOpen,
                         sStartClose,
                         oContext,
                         false,
                         17,
                         sCertFile,
                         iEncoding);
    }

    /// <summary>
    /// Short form: the physical name equals the logical name, with the default callbacks
    /// encyclopaedia and no open or close callbacks.
    /// </summary>
    public virtual void OMaddOutputFile(String sName)
    {
        OMaddOutputFile(sName,
                        sName,
                        null,
                        CALLBACKS_ENC_NAME,
                        null,
                        null);
    }

    /// <summary>
    /// Non-broadcast output file.
    /// </summary>
    public virtual void OMaddOutputFile(String sName,
                                        String sPhysicalName,
                                        String sRelatedDevice,
                                        String sCallbackEnc,
                                        String sFinishOpen,
                                        String sStartClose)
    {
        initAddOutputFile(sName, 
                          sPhysicalName,
                          sRelatedDevice,
                          sCallbackEnc,
                          sFinishOpen,
                          sStartClose,
                          false);
    }

    /// <summary>
    /// Output file that joins the broadcast set when it is added.
    /// </summary>
    public virtual void OMaddBroadcastOutputFile(String sName,
                                                 String sPhysicalName,
                                                 String sRelatedDevice,
                                                 String sCallbackEnc,
                                                 String sFinishOpen,
                                                 String sStartClose)
    {
        initAddOutputFile(sName,
                          sPhysicalName,
                          sRelatedDevice,
                          sCallbackEnc,
                          sFinishOpen,
                          sStartClose,
                          true);
    }

    /// <summary>
    /// Opens a timer using the same rendezvous and error-propagation pattern as OMopenQueue.
    /// </summary>
    public virtual void OMopenTimer(String sName)
    {
        OMDeviceInfo oDvInfo = null;
        OMTimerDeviceInfo oTDvInfo = null;
        OMTimerDevice oTimerDevice;
        OMRendezvous oRdv;
        bool bException = false;

        // Locked lookup; the state lock stays held until the device has signalled the rendezvous
        // and the result has been checked.
        oDvInfo = OMgetDeviceInState(sName,
                                     8,
                                     6,
                                     true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenTimer");
        }

        try
        {
            // check if device is of proper type
            if (oDvInfo.OMgetType() != 1)
            {
                // Only timers (type 1) are opened here.
                throw OMErrors.OMcreate(6, this, "OMopenTimer");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenTimer");
            }

            // check if device is in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenTimer");
            }

            // do it
            bException = true;

            oRdv = new OMRendezvous();
            oTDvInfo = (OMTimerDeviceInfo)oDvInfo;
            // The timer device gets the stored frequency and callback (cast to OMTimerCallback),
            // the context, controller, info and the rendezvous.
            oTimerDevice = new OMTimerDevice(oTDvInfo.OMgetDeviceName(),
                                             oTDvInfo.OMgetFrequency(),
                                             (OMTimerCallback)oTDvInfo.OMgetCallback(),
                                             oTDvInfo.OMgetContext(),
                                             oTDvInfo.OMgetController(),
                                             oTDvInfo,
                                             oRdv);
            
            oRdv.OMsignal(1, 0, false);

            if(oDvInfo.OMgetState() != 5)
            {
                if(oTimerDevice.PRO_oEx != null)
                {
                    // The device's recorded exception, thrown when the open did not reach state 5;
                    // the catch then resets state 2 and appends 1004.
                    throw oTimerDevice.PRO_oEx;
                }
            }
        }
        catch (OMException oE)
        {
            if (bException)
            {
                oDvInfo.OMsetState(2);
            }
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenTimer");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened timer " + sName);
    }

    public virtual void OMremoveTimer(String sName)
    {
        lock (this)
        {
            // Unlocked lookup under lock(this); the timer must be closed (state 2), or error 9 is
            // raised.
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveTimer");
            }

            if (oDvInfo.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveTimer");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveTimer");
            }

            OMStdCB oTimerCB;
            // Hands back the page encyclopaedia reference held by the timer callback, if there is
            // one; OMputEncRef ignores null.
            if ((oTimerCB = (OMStdCB)((OMTimerDeviceInfo)oDvInfo).OMgetCallback()) !=
                null)
            {
                OMputEncRef((OMEnc)oTimerCB.OMgetPageEnc());
            }

            try
            {
                // Timers are never broadcast, so only the map and the list are changed.
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveTimer");
            }


            logAction("removed timer " + sName);
        }
    }

    /// <summary>
    /// For connectors the callback encyclopaedia reference is released, and the stream
    /// encyclopaedia unset, before the device leaves the maps.
    /// </summary>
    public virtual void OMremoveConnector(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveConnector");
            }

            if (oDvInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveConnector");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveConnector");
            }

            OMConnectorInfo oCnnctrDvInfo = (OMConnectorInfo)oDvInfo;
            OMStdCnnctrCB oConnectCB;

            // The connector callback was created by initAddConnector, which gave it a counted
            // reference to the callbacks encyclopaedia.
            if ((oConnectCB = (OMStdCnnctrCB)oCnnctrDvInfo.OMgetCallback()) !=
                null)
            {
                // OMputEncRef(OMEnc) decrements that count; a count below zero raises 1010 and
                // aborts the removal before the maps change.
                OMputEncRef(oConnectCB.OMgetCallbackEnc());
                // Clears the stream encyclopaedia that initAddConnector set from sPageEnc.
                oConnectCB.OMunsetStreamEnc();
            }

            try
            {
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);

                // remove from broadcast map if also needed
                if(oCnnctrDvInfo.OMgetBroadcastFlag())
                {
                    // The info's broadcast flag decides whether the broadcast collections also
                    // need cleaning; both removals do nothing if the entries are already absent.
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveConnector");
            }

            logAction("removed connector " + sName);
        }
    }

    /// <summary>
    /// Clients also drop their recovery flags, so the reaper no longer tries to reconnect a device
    /// that has been removed.
    /// </summary>
    public virtual void OMremoveClient(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveClient");
            }

            // The kind is checked before the state, and the IO type only after both, so a closed
            // server passed here reports error 6 at the IO type check.
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveClient");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveClient");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if client type
            if (oIODvInfo.OMgetIOType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveClient");
            }

            OMStdCB oClientCB;

            if ((oClientCB = (OMStdCB)oIODvInfo.OMgetCallback()) != null)
            {
                // Hands back the page encyclopaedia reference taken in initAddClient or
                // OMaddSslClient.
                OMputEncRef((OMEnc)oClientCB.OMgetPageEnc());
            }

            try
            {
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);

                // remove from broadcast map if also needed
                if(oIODvInfo.OMgetBroadcastFlag())
                {
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }

                // remove from recovery map before closing
                oDvInfo.OMclearEnableRecovery();
                oDvInfo.OMclearRecoveryFlag();
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveClient");
            }

            logAction("removed client " + sName);
        }
    }

    public virtual void OMremoveInputFile(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveInputFile");
            }

            // Input files are IO devices (type 2) with IO type 3; both codes are checked, along
            // with state 2.
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveInputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveInputFile");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if input file type
            if (oIODvInfo.OMgetIOType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveInputFile");
            }

            OMStdCB oClientCB;

            if ((oClientCB = (OMStdCB)oIODvInfo.OMgetCallback()) != null)
            {
                // Balances the OMgetPageEncRef taken in OMaddInputFile when a page encyclopaedia
                // was named.
                OMputEncRef((OMEnc)oClientCB.OMgetPageEnc());
            }

            try
            {
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);

                // remove from broadcast map if also needed
                if(oIODvInfo.OMgetBroadcastFlag())
                {
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveInputFile");
            }

            logAction("removed input file " + sName);
        }
    }

    public virtual void OMremoveOutputFile(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(
                                                7,
                                                this,
                                                "OMremoveOutputFile");
            }

            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(
                                                6,
                                                this,
                                                "OMremoveOutputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(
                                                9,
                                                this,
                                                "OMremoveOutputFile");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if output file type
            if (oIODvInfo.OMgetIOType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveOutputFile");
            }

            // Output files have no stream callback and took no encyclopaedia reference, so nothing
            // is handed back before the maps are updated.
            try
            {
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);

                // remove from broadcast map if also needed
                if(oIODvInfo.OMgetBroadcastFlag())
                {
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveOutputFile");
            }

            logAction("removed output file " + sName);
        }
    }

    public virtual void OMremoveServer(String sName)
    {
        lock (this)
        {
            OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                      8,
                                                      6,
                                                      false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "OMremoveServer");
            }

            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveServer");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(9, this, "OMremoveServer");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if server type
            if (oIODvInfo.OMgetIOType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMremoveServer");
            }

            OMStdCB oServerCB;

            if ((oServerCB = (OMStdCB)oIODvInfo.OMgetCallback()) != null)
            {
                // Balances the page encyclopaedia reference taken in initAddServer.
                OMputEncRef((OMEnc)oServerCB.OMgetPageEnc());
            }

            try
            {
                PRO_oDeviceMap.Remove(sName);
                PRO_oDeviceList.Remove(oDvInfo);

                // remove from broadcast map if also needed
                if(oIODvInfo.OMgetBroadcastFlag())
                {
                    PRO_oBroadcastDvMap.Remove(sName);
                    PRO_oBroadcastDvList.Remove(oDvInfo);
                }

                // remove from recovery map before closing
                oDvInfo.OMclearEnableRecovery();
                oDvInfo.OMclearRecoveryFlag();
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                                this,
                                                "OMremoveServer");
            }

            logAction("removed server " + sName);
        }
    }

    /// <summary>
    /// Enables an opened (5), currently disabled timer; otherwise error 7, 6, 11 or 8.
    /// </summary>
    public virtual void OMenableTimer(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableTimer");
        }

        try
        {
            // check if timer
            if (oDvInfo.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMenableTimer");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMenableTimer");
            }

            // check if not already enabled
            if (oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableTimer");
            }

            oDvInfo.OMenableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled timer " + sName);
    }

    /// <summary>
    /// The frequency is changed on the live timer first and then recorded in the info. A timer that
    /// has never been opened has no device and raises error 11. A non-positive frequency is not
    /// rejected here, unlike in OMaddTimer.
    /// </summary>
    public virtual void OMsetTimerFreq(string sName,
                                       long lFreq)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMsetTimerFreq");
        }

        try
        {
            if (oDvInfo.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMsetTimerFreq");
            }
            
            OMTimerDevice oTimerDevice = (OMTimerDevice)oDvInfo.OMgetDevice();
            if(oTimerDevice == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsetTimerFreq");
            }

            // Example: calling with 5000 on an open timer first retunes the running device to 5000
            // and then records 5000 in the info; if the device call throws, the info keeps its old
            // value.
            oTimerDevice.OMsetTimerFreq(lFreq);
            ((OMTimerDeviceInfo)oDvInfo).OMsetFrequency(lFreq);
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("set timer freq of " + sName + " to " + lFreq);
    }

    /// <summary>
    /// Enabling input applies to clients, servers and input files (IO types 1, 2 and 3), and only
    /// when the device is opened.
    /// </summary>
    public virtual void OMenableInput(String sName)
    {
        // The type, IO type, state and input flag are all checked while the state lock is held,
        // then released in the finally block.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableInput");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMenableInput");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                oIODvInfo.OMgetIOType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMenableInput");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMenableInput");
            }

            // check if not already enabled
            if (oIODvInfo.OMisInputEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableInput");
            }

            // Switches only the input direction; output is handled separately by OMenableOutput
            // and OMdisableOutput.
            oIODvInfo.OMenableInput();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled input for " + sName);
    }

    /// <summary>
    /// Connectors keep a state-recovery flag, while IO devices with IO type 1, 2 or 3 keep an
    /// input-recovery flag. Setting a flag that is already set raises error 8. Unlike enable and
    /// disable, these calls do not check the open state.
    /// </summary>
    public virtual void OMenableInputRecovery(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableInputRecovery");
        }

        try
        {
            int iType = oDvInfo.OMgetType();

            // Connectors (type 3) use the state-recovery flag; a connector whose flag is already
            // true raises error 8.
            if (iType == 3)
            {
                OMConnectorInfo oCnDvInfo = (OMConnectorInfo)oDvInfo;
                if (oCnDvInfo.OMgetEnableStateRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableInputRecovery");
                }

                oCnDvInfo.OMsetEnableStateRcvry(true);
            }
            else if (iType == 2)
            {
                // IO devices other than output files (IO type 4) keep an input-recovery flag.
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 &&
                    iIOType != 2 &&
                    iIOType != 3) 
                {
                    throw OMErrors.OMcreate(6, this, "OMenableInputRecovery");
                }

                if (oIODvInfo.OMgetInputRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMenableInputRecovery");
                }

                oIODvInfo.OMsetInputRcvry(true);
            }
            else
            {
                // Timers, queues and external devices have no recovery flags and raise error 6.
                throw OMErrors.OMcreate(6, this, "OMenableInputRecovery");
            }
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Output recovery applies only to IO types 1, 2 and 4. State is not checked.
    /// </summary>
    public virtual void OMenableOutputRecovery(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableOutputRecovery");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMenableOutputRecovery");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                oIODvInfo.OMgetIOType() != 4)
            {
                // Input files (IO type 3) have no output direction and are rejected.
                throw OMErrors.OMcreate(6, this, "OMenableOutputRecovery");
            }

            if (oIODvInfo.OMgetOutputRcvry())
            {
                throw OMErrors.OMcreate(8, this, "OMenableOutputRecovery");
            }

            oIODvInfo.OMsetOutputRcvry(true);
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Clears the flag set by OMenableInputRecovery; clearing one that is not set is error 8.
    /// </summary>
    public virtual void OMdisableInputRecovery(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableInputRecovery");
        }

        try
        {
            int iType = oDvInfo.OMgetType();
            // IO devices are tested first and connectors second, the reverse of the enable method;
            // the results are the same.
            if(iType == 2)
            {
                OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

                // check if io client or server
                int iIOType = oIODvInfo.OMgetIOType();
                if (iIOType != 1 &&
                    iIOType != 2 &&
                    iIOType != 3) 
                {
                    throw OMErrors.OMcreate(6, this, "OMdisableInputRecovery");
                }

                if (!oIODvInfo.OMgetInputRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableInputRecovery");
                }

                oIODvInfo.OMsetInputRcvry(false);
            }
            else if(iType == 3)
            {
                OMConnectorInfo oCnnctrInfo = (OMConnectorInfo)oDvInfo;
                if (!oCnnctrInfo.OMgetEnableStateRcvry())
                {
                    throw OMErrors.OMcreate(8, this, "OMdisableInputRecovery");
                }

                oCnnctrInfo.OMsetEnableStateRcvry(false);
            }
            else
            {
                throw OMErrors.OMcreate(6, this, "OMdisableInputRecovery");
            }
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Clears the output-recovery flag of a client, server or output file; error 8 if it is not
    /// set.
    /// </summary>
    public virtual void OMdisableOutputRecovery(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableOutputRecovery");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableOutputRecovery");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                oIODvInfo.OMgetIOType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableOutputRecovery");
            }

            if (!oIODvInfo.OMgetOutputRcvry())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableOutputRecovery");
            }

            oIODvInfo.OMsetOutputRcvry(false);
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }
    }

    /// <summary>
    /// Enables output on an opened client, server or output file (IO types 1, 2 and 4); input files
    /// are rejected with error 6.
    /// </summary>
    public virtual void OMenableOutput(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableOutput");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMenableOutput");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                oIODvInfo.OMgetIOType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMenableOutput");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMenableOutput");
            }

            // check if not already enabled
            if (oIODvInfo.OMisOutputEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableOutput");
            }

            oIODvInfo.OMenableOutput();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled output for " + sName);
    }

    /// <summary>
    /// Reverse of OMenableOutput; extinguishClient, extinguishServer and extinguishOutputFile call
    /// it during teardown when output is still enabled.
    /// </summary>
    public virtual void OMdisableOutput(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableOutput");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableOutput");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                oIODvInfo.OMgetIOType() != 4)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableOutput");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableOutput");
            }

            // check if not already disabled
            if (!oIODvInfo.OMisOutputEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableOutput");
            }

            oIODvInfo.OMdisableOutput();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled output for " + sName);
    }

    /// <summary>
    /// Enables an opened connector; OMenableAdminCnnctr relies on its error 8 to spot an admin
    /// connector that is already enabled.
    /// </summary>
    public virtual void OMenableConnector(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMenableConnector");
        }

        try
        {
            // check if connector
            if (oDvInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMenableConnector");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMenableConnector");
            }

            // check if already enabled
            if (oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMenableConnector");
            }

            oDvInfo.OMenableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("enabled connector " + sName);
    }
    
    /// <summary>
    /// Disables an opened, enabled connector; OMcloseConnector refuses with error 9 until this has
    /// been done.
    /// </summary>
    public virtual void OMdisableConnector(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableConnector");
        }

        try
        {
            // check if connector
            if (oDvInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableConnector");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableConnector");
            }

            // check if not already disabled
            if (!oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableConnector");
            }

            oDvInfo.OMdisableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled connector " + sName);
    }

    /// <summary>
    /// Reverse of OMenableInput for clients, servers and input files.
    /// </summary>
    public virtual void OMdisableInput(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableInput");
        }

        try
        {
            // check if io client or server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableInput");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check if io client or server
            if (oIODvInfo.OMgetIOType() != 1 &&
                oIODvInfo.OMgetIOType() != 2 &&
                    oIODvInfo.OMgetIOType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableInput");
            }

            // check if in opened state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableInput");
            }

            // check if not already disabled
            if (!oIODvInfo.OMisInputEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableInput");
            }

            oIODvInfo.OMdisableInput();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled input for " + sName);
    }

    /// <summary>
    /// Disables an opened, enabled timer; OMcloseTimer refuses an enabled timer with error 9.
    /// </summary>
    public virtual void OMdisableTimer(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMdisableTimer");
        }

        try
        {
            // check if timer
            if (oDvInfo.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMdisableTimer");
            }

            // check if in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(11, this, "OMdisableTimer");
            }

            // check if not already disabled
            if (!oDvInfo.OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(8, this, "OMdisableTimer");
            }

            oDvInfo.OMdisableDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("disabled timer " + sName);
    }

    /// <summary>
    /// Closes an opened, disabled timer through its info; OMremoveTimer requires the resulting
    /// state 2.
    /// </summary>
    public virtual void OMcloseTimer(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseTimer");
        }

        try
        {
            // check if timer
            if (oDvInfo.OMgetType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseTimer");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseTimer");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseTimer");
            }

            // check if device still enabled
            if (((OMTimerDeviceInfo)oDvInfo).OMisDeviceEnabled())
            {
                throw OMErrors.OMcreate(9, this, "OMcloseTimer");
            }

            ((OMTimerDeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed timer " + sName);
    }

    /// <summary>
    /// A connector's enabled status is read from OMgetStatus instead of OMisDeviceEnabled as with
    /// other devices.
    /// </summary>
    public virtual void OMcloseConnector(String sName)
    {
        // Locked lookup; the checks run in the order type (6), already closed (8), not opened
        // (10), still enabled (9).
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseConnector");
        }

        try
        {
            // check if connector
            if (oDvInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseConnector");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseConnector");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseConnector");
            }

            // check if device still enabled
            if (((OMConnectorInfo)oDvInfo).OMgetStatus().OMisEnabled())
            {
                throw OMErrors.OMcreate(9, this, "OMcloseConnector");
            }

            ((OMConnectorInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed connector " + sName);
    }

    /// <summary>
    /// Unlike the queue, timer and connector close methods, IO closes do not check whether input or
    /// output is still enabled.
    /// </summary>
    public virtual void OMcloseClient(String sName)
    {
        // Only the device kind (2) is checked, not the IO type, so any IO device passes the checks
        // below; the log line still says client.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseClient");
        }

        try
        {
            // check if client
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseClient");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseClient");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseClient");
            }

            ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed client " + sName);
    }

    /// <summary>
    /// Same checks as OMcloseClient; the IO type is not tested, and input that is still enabled
    /// does not block the close.
    /// </summary>
    public virtual void OMcloseInputFile(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseInputFile");
        }

        try
        {
            // check if io device
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseInputFile");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseInputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseInputFile");
            }

            ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed input file " + sName);
    }

    /// <summary>
    /// Same checks as OMcloseClient; an output file whose output is still enabled can be closed.
    /// </summary>
    public virtual void OMcloseOutputFile(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseOutputFile");
        }

        try
        {
            // check if io device
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseOutputFile");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseOutputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseOutputFile");
            }

            ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed output file " + sName);
    }

    /// <summary>
    /// Same checks as OMcloseClient, logged as a server.
    /// </summary>
    public virtual void OMcloseServer(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMcloseServer");
        }

        try
        {
            // check if server
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMcloseServer");
            }

            // check if device already closed
            if (oDvInfo.OMgetState() == 2)
            {
                throw OMErrors.OMcreate(8, this, "OMcloseServer");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 5)
            {
                throw OMErrors.OMcreate(10, this, "OMcloseServer");
            }

            ((OMIODeviceInfo)oDvInfo).OMcloseDevice();
        }
        catch (OMException oE)
        {
            throw oE;
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("closed server " + sName);
    }

    /// <summary>
    /// Blocking open of a plain client: initOpenClient passes mode 10 to OMIOClientDevice.
    /// </summary>
    public virtual void OMopenClient(String sName)
    {
        initOpenClient(sName,
                       10);
    }

    /// <summary>
    /// Asynchronous open: initOpenClient passes mode 11.
    /// </summary>
    public virtual void OMopenClientAsync(String sName)
    {
        initOpenClient(sName,
                       11);
    }

    /// <summary>
    /// The device constructor performs the open. Its result is not checked here, unlike the
    /// rendezvous-based opens.
    /// </summary>
    public virtual void OMopenSslClient(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenSslClient");
        }

        try
        {
            // check if device is of io type
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMopenSslClient");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenSslClient");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenSslClient");
            }

            // The info must be an OMSslDeviceInfo, as created by OMaddSslClient; a plain client
            // info fails this cast with InvalidCastException.
            OMSslDeviceInfo oIODvInfo = (OMSslDeviceInfo)oDvInfo;

            // check that client is of proper io type
            if (oIODvInfo.OMgetIOType() != 1)
            {
                throw OMErrors.OMcreate(6, this, "OMopenSslClient");
            }

            // The device is built from the info's name, physical name, proxy, callback,
            // finish-open callback, context, controller and encoding; unlike initOpenClient, no
            // blocking mode or protocol is passed.
            OMSslClientDevice oIOClDevice = new OMSslClientDevice(
                                                oIODvInfo.OMgetDeviceName(),
                                                oIODvInfo.OMgetPhysicalName(),
                                                oIODvInfo.OMgetProxy(),
                                                (OMStreamCallback)oIODvInfo.OMgetCallback(),
                                                oIODvInfo.OMgetFinishOpen(),
                                                oIODvInfo.OMgetContext(),
                                                oIODvInfo.OMgetController(),
                                                oIODvInfo,
                                                oIODvInfo.OMgetEncoding());
        }
        catch (OMException oE)
        {
            // OMExceptions from the checks or the constructor are appended with 1004; the state is
            // not reset here.
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenSslClient");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened ssl client " + sName);
    }

    public virtual void OMopenInputFile(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenInputFile");
        }

        try
        {
            // check if device is of io type
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMopenInputFile");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenInputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenInputFile");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check that device is of proper io type
            if (oIODvInfo.OMgetIOType() != 3) 
            {
                // Input files are IO type 3; anything else raises error 6.
                throw OMErrors.OMcreate(6, this, "OMopenInputFile");
            }

            // The first argument is 1 here and 2 in OMopenOutputFile, which is what tells
            // OMIOFileDevice the two file kinds apart.
            OMIOFileDevice oFileDevice = new OMIOFileDevice(1,
                                            oIODvInfo.OMgetDeviceName(),
                                            oIODvInfo.OMgetPhysicalName(),
                                            (OMStreamCallback)oIODvInfo.OMgetCallback(),
                                            oIODvInfo.OMgetFinishOpen(),
                                            oIODvInfo.OMgetStartClose(),
                                            oIODvInfo.OMgetContext(),
                                            oIODvInfo.OMgetController(),
                                            oIODvInfo);
        }
        catch (OMException oE)
        {
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenInputFile");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened input file " + sName);
    }

    public virtual void OMopenOutputFile(String sName)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenOutputFile");
        }

        try
        {
            // check if device is of io type
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMopenOutputFile");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenOutputFile");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenOutputFile");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check that device is of proper io type
            if (oIODvInfo.OMgetIOType() != 4) 
            {
                throw OMErrors.OMcreate(6, this, "OMopenOutputFile");
            }

            // Output files pass null for the stream callback and the context, since they were
            // added without them.
            OMIOFileDevice oFileDevice = new OMIOFileDevice(2,
                                            oIODvInfo.OMgetDeviceName(),
                                            oIODvInfo.OMgetPhysicalName(),
                                            null,
                                            oIODvInfo.OMgetFinishOpen(),
                                            oIODvInfo.OMgetStartClose(),
                                            null,
                                            oIODvInfo.OMgetController(),
                                            oIODvInfo);
        }
        catch (OMException oE)
        {
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenOutputFile");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened output file " + sName);
    }

    /// <summary>
    /// oSrvrStream is supplied by the caller at open time, not stored at add time.
    /// </summary>
    public virtual void OMopenServer(String sName,
                                     OMServerStream oSrvrStream)
    {
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenServer");
        }

        try
        {
            // check if device is of io type
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMopenServer");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenServer");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenServer");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check that server is of proper io type
            if (oIODvInfo.OMgetIOType() != 2) 
            {
                throw OMErrors.OMcreate(6, this, "OMopenServer");
            }

            // The server device gets the stream supplied by the caller, the stored callback and
            // finish-open callback, context, controller, info and the thread priority stored at
            // add time.
            OMIOServerDevice oIOSrvDevice = new OMIOServerDevice(oIODvInfo.OMgetDeviceName(),
                                                oSrvrStream,
                                                (OMStreamCallback)oIODvInfo.OMgetCallback(),
                                                oIODvInfo.OMgetFinishOpen(),
                                                oIODvInfo.OMgetContext(),
                                                oIODvInfo.OMgetController(),
                                                oIODvInfo,
                                                oIODvInfo.OMgetPriority());
        }
        catch (OMException oE)
        {
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenServer");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened server " + sName);
    }

    public virtual void OMopenConnector(String sName)
    {
        OMDeviceInfo oDvInfo = null;
        OMConnectorInfo oCnDvInfo = null;
        OMConnectorDevice oCnDevice;
        OMRendezvous oRdv;
        bool bException = false;

        // Locked lookup; as in OMopenTimer, the lock also covers the rendezvous wait.
        oDvInfo = OMgetDeviceInState(sName,
                                     8,
                                     6,
                                     true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenConnector");
        }

        try
        {
            // check if device is of proper type
            if (oDvInfo.OMgetType() != 3)
            {
                throw OMErrors.OMcreate(6, this, "OMopenConnector");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenConnector");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenConnector");
            }

            // do it
            bException = true;

            oRdv = new OMRendezvous();
            oCnDvInfo = (OMConnectorInfo)oDvInfo;
            // Protocol, certificate file and encoding all come from the info, so Tnl and Ssl
            // connectors differ only in what was recorded at add time.
            oCnDevice = new OMConnectorDevice(oCnDvInfo.OMgetDeviceName(),
                                              oCnDvInfo.OMgetPhysicalName(),
                                              (OMConnectorCallback)oCnDvInfo.OMgetCallback(),
                                              oCnDvInfo.OMgetContext(),
                                              oCnDvInfo.OMgetController(),
                                              oCnDvInfo,
                                              oRdv,
                                              oCnDvInfo.OMgetProtocol(),
                                              oCnDvInfo.OMgetCertFile(),
                                              oCnDvInfo.OMgetEncoding());
            oRdv.OMsignal(1, 0, false);

            if(oDvInfo.OMgetState() != 5)
            {
                if(oCnDevice.PRO_oEx != null)
                {
                    // The recorded open failure is thrown only when the state did not reach 5.
                    throw oCnDevice.PRO_oEx;
                }
            }
        }
        catch (OMException oE)
        {
            if (bException)
            {
                oDvInfo.OMsetState(2);
            }

            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenConnector");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened connector " + sName);
    }

    /// <summary>
    /// True when init was asked to be recoverable; uninit also checks it before stopping the
    /// reaper.
    /// </summary>
    public virtual bool OMgetRecoverableFlag()
    {
        return PRO_bRecoverable;
    }

    /// <summary>
    /// Returns a snapshot so that callers can iterate while devices are added or removed.
    /// </summary>
    public virtual IList OMgetDeviceList()
    {
        lock(this)
        {
            return new ArrayList(PRO_oDeviceList);
        }
    }

    /// <summary>
    /// Copy of the alias list; later alias changes do not affect the returned list.
    /// </summary>
    public virtual IList OMgetAliases()
    {
        return new ArrayList(PRO_oAliases);
    }

    /// <summary>
    /// Copy of the encyclopaedia list; uninit walks such a copy while removing entries.
    /// </summary>
    public virtual IList OMgetEncList()
    {
        return new ArrayList(PRO_oEncList);
    }

    /// <summary>
    /// Returns the live synchronized list, not a copy. Enumerating it while it changes can throw,
    /// so callers should copy it first (as OMsendBroadcastMessage does).
    /// </summary>
    public virtual IList OMgetBroadcastDvList()
    {
        // careful about multithreaded access
        return PRO_oBroadcastDvList;
    }

    /// <summary>
    /// Returns the constant name; nothing is stored per device.
    /// </summary>
    public virtual String OMgetSalvager()
    {
        return SALVAGER_CALLBACK;
    }

    public virtual OMEnc OMgetEnc(String sEnc)
    {
        // A null name raises 11 and an unknown one 7; the registered instance is returned with its
        // reference count unchanged.
        if (sEnc == null)
        {
            throw OMErrors.OMcreate(11, this, "OMgetEnc");
        }

        if (!PRO_oEncMap.Contains(sEnc))
        {
            throw OMErrors.OMcreate(7, this, "OMgetEnc");
        }

        return (OMEnc)PRO_oEncMap[sEnc];
    }

    /// <summary>
    /// Every Ref getter increments the reference count, and each one must be paired with an
    /// OMputEncRef.
    /// </summary>
    public virtual OMEnc OMgetEncRef(String sEnc)
    {
        OMEnc oEnc = OMgetEnc(sEnc);
        oEnc.OMincRefCount();

        return oEnc;
    }

    /// <summary>
    /// Silently ignores an encyclopaedia that is not registered. Error 1010 means the count went
    /// below zero because of an unmatched put.
    /// </summary>
    public virtual void OMputEncRef(OMEnc oEnc)
    {
        // ContainsValue scans every registered encyclopaedia; an object removed through
        // OMremoveEnc is no longer found, so its count is left alone.
        if (oEnc == null || !((Hashtable)PRO_oEncMap).ContainsValue(oEnc))
        {
            return;
        }

        // Example: a count of 1 becomes 0 and nothing is thrown; a count of 0 becomes -1, error
        // 1010 is raised, and the count stays at -1.
        oEnc.OMdecRefCount();
        if (oEnc.OMgetRefCount() < 0)
        {
            throw OMErrors.OMcreate(1010,
                                    this,
                                    "OMputEncRef");
        }
    }

    /// <summary>
    /// Name-based variant: null or unregistered names return quietly, otherwise the count is
    /// decremented with the same below-zero check.
    /// </summary>
    public virtual void OMputEncRef(String sEnc)
    {
        if (sEnc == null || !PRO_oEncMap.Contains(sEnc))
        {
            return;
        }

        OMEnc oEnc = (OMEnc)PRO_oEncMap[sEnc];

        oEnc.OMdecRefCount();
        if (oEnc.OMgetRefCount() < 0)
        {
            throw OMErrors.OMcreate(1010,
                                    this,
                                    "OMputEncRef");
        }
    }

    public virtual OMPageEnc OMgetPageEnc(String sEnc)
    {
        OMEnc oEnc = OMgetEnc(sEnc);
        // Type 2 marks a page encyclopaedia; a callbacks encyclopaedia (type 1) under this name
        // raises error 7, not 6.
        if (oEnc.OMgetType() != 2)
        {
            throw OMErrors.OMcreate(7, this, "OMgetPageEnc");
        }

        return (OMPageEnc)oEnc;
    }

    /// <summary>
    /// Counted form of OMgetPageEnc; the IO add methods store the result on a stream callback, and
    /// the remove methods hand it back.
    /// </summary>
    public virtual OMPageEnc OMgetPageEncRef(String sEnc)
    {
        OMPageEnc oPageEnc = OMgetPageEnc(sEnc);
        oPageEnc.OMincRefCount();

        return oPageEnc;
    }
    
    /// <summary>
    /// Runs an admin request string against the pages encyclopaedia and appends every non-empty
    /// reply field (tag 20008) to oBuf. It takes a reference with OMgetPageEncRef and never puts it
    /// back.
    /// </summary>
    public virtual void OMrunPage(String sAdminRq, StringBuilder oBuf)
    {
        OMPageEnc oEnc = OMgetPageEncRef(PAGES_ENC_NAME);
        OMMessage oReq = new OMMessage();
        OMNM oNm = new OMNM();

        // The admin request string is parsed into the container, and its first data field is then
        // read as the page to run.
        oNm.OMaddAll(sAdminRq);

        String sPage = oNm.OMgetDataString(0, 0); //NM_ALL_USER, NM_ALL_TIME);
        // addTextHeader receives the page, the parsed request, the reply message, the language
        // 'english' and the admin name.
        com.prideren.omne.callbacks.standard_admin_callback.addTextHeader(sPage,
                                                oNm,
                                                oReq,
                                                "english",
                                                OMgetAdminName());

        // Runs the page with 'no_device' as the device name; the reply is then read back from
        // oReq.
        oEnc.OMrunPage("no_device", sPage, oNm, oReq, "english");

        OMNM oRetNm = new OMNM(oReq);

        // Walks every entry of the reply; entries whose text field is empty are skipped, so oBuf
        // may end up unchanged.
        bool b = oRetNm.OMfirst();
        while (b)
        {
            String sText = oRetNm.OMgetDataString(OMFieldIds.MNM_TEXT, 0);
            if (!OMPage.empty(sText))
            {
                oBuf.Append(sText);
            }
            b = oRetNm.OMnext();
        }
    }

    /// <summary>
    /// Type 2 is required first; a page encyclopaedia that is not lexed then fails the cast and
    /// raises error 6.
    /// </summary>
    public virtual OMLexedEnc OMgetLexedPageEnc(String sEnc)
    {
        OMEnc oEnc = OMgetEnc(sEnc);
        if (oEnc.OMgetType() != 2)
        {
            throw OMErrors.OMcreate(7, this, "OMgetLexedPageEnc");
        }

        try
        {
            return (OMLexedEnc)oEnc;
        }
        catch (InvalidCastException)
        {
            throw OMErrors.OMcreate(6, this, "OMgetLexedPageEnc");
        }
    }

    public virtual OMLexedEnc OMgetLexedPageEncRef(String sEnc)
    {
        OMLexedEnc oLexEnc = OMgetLexedPageEnc(sEnc);
        oLexEnc.OMincRefCount();

        return oLexEnc;
    }

    /// <summary>
    /// Type 1 marks a callbacks encyclopaedia; createCB relies on this check to refuse page
    /// encyclopaedias.
    /// </summary>
    public virtual OMEnc OMgetCallbackEnc(String sEnc)
    {
        OMEnc oEnc = OMgetEnc(sEnc);
        if (oEnc.OMgetType() != 1)
        {
            throw OMErrors.OMcreate(7, this, "OMgetCallbackEnc");

        }

        return oEnc;
    }

    /// <summary>
    /// Counted form used by initAddConnector; OMremoveConnector hands it back.
    /// </summary>
    public virtual OMEnc OMgetCallbackEncRef(String sEnc)
    {
        OMEnc oCallEnc = OMgetCallbackEnc(sEnc);
        oCallEnc.OMincRefCount();

        return oCallEnc;
    }

    /// <summary>
    /// Read under lock(this), so the count is consistent with any add or remove in progress.
    /// </summary>
    public virtual int OMgetDeviceCount()
    {
        lock(this)
        {
            return PRO_oDeviceMap.Count;
        }
    }

    public virtual int OMgetEncCount()
    {
        lock(this)
        {
            return PRO_oEncMap.Count;
        }
    }

    /// <summary>
    /// The central lookup. 8 means any state and 6 means any type; a state or type mismatch returns
    /// null instead of throwing. With bLock the per-device state lock is taken after
    /// PRO_oDeviceLock is released, and the caller must call OMunlockState.
    /// </summary>
    public virtual OMDeviceInfo OMgetDeviceInState(string sName,
                                                int iState,
                                                int iType,
                                                bool bLock)
    {
        OMDeviceInfo oDvInfo = null;

        // Null names are refused with error 11 rather than returning null, so callers can treat
        // null as not found.
        if (sName == null)
        {
            throw OMErrors.OMcreate(11, this, "OMgetDeviceInState");
        }

        lock (PRO_oDeviceLock)
        {
            if (!PRO_oDeviceMap.Contains(sName))
            {
                return null;
            }

            oDvInfo = (OMDeviceInfo)PRO_oDeviceMap[sName];
            // Example: iState 5 with iType 2 returns an info only for an opened IO device; a
            // closed one, or an opened connector, yields null.
            if(iState != 8 &&
               oDvInfo.OMgetState() != iState)
            {
                return null;
            }

            if(iType != 6 &&
               oDvInfo.OMgetType() != iType)
            {
                return null;
            }
        }

        // The state lock is taken outside the map lock, so the device can be removed from the map
        // between the lookup and the lock.
        if (bLock)
        {
            oDvInfo.OMlockState();
        }

        return oDvInfo;
    }

    public virtual void OMsetUniqueName(String sUniqueName)
    {
        // Null or empty names are rejected with error 11, and the old name is kept.
        if (sUniqueName == null || sUniqueName.Length == 0)
        {
            throw OMErrors.OMcreate(11, this, "OMsetUniqueName");
        }

        PRO_sUniqueName = sUniqueName;
    }

    public virtual String OMgetUniqueName()
    {
        return PRO_sUniqueName;
    }

    public virtual String OMgetAdminName()
    {
        return PRO_sAdminName;
    }

    public virtual Object OMgetCaller()
    {
        return PRO_oCaller;
    }

    public virtual String OMgetOutputCnnctrName()
    {
        return PRO_sOutputCnnctrName;
    }

    public virtual DateTime OMgetStartTime()
    {
        return PRO_oStartTime;
    }

    // page encyclopaedia methods

    public virtual void OMaddPageEnc(String sEnc)
    {
        lock (this)
        {
            if (sEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddPageEnc");
            }

            // The encyclopaedia is built before the duplicate check, so a duplicate name still
            // constructs one that is then dropped.
            OMPageEnc oEnc = new OMPageEnc(this, sEnc);

            if (PRO_oEncMap.Contains(sEnc))
            {
                throw OMErrors.OMcreate(8, this, "OMaddPageEnc");
            }

            PRO_oEncMap[sEnc] = oEnc;
            PRO_oEncList.Add(oEnc);
        }
    }

    /// <summary>
    /// The three front-end pages are registered before the duplicate-name check, so a rejected name
    /// still builds (and then discards) a fully populated encyclopaedia.
    /// </summary>
    public virtual void OMaddLexedPageEnc(String sEnc)
    {
        lock (this)
        {
            if (sEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddLexedPageEnc");
            }

            OMLexedEnc oEnc = new OMLexedEnc(this, sEnc);

            // The pages package is added first and then the three front-end page references; the
            // plain OMaddPageEnc adds neither.
            oEnc.OMaddPackage("com.prideren.omne.pages");

            // also add front end stuff
            oEnc.OMaddPageRef("add_page_ref",
                              "add_page_ref",
                              "no help for now",
                              0,
                              false);
            oEnc.OMaddPageRef("add_page_tbl",
                              "add_page_tbl",
                              "no help for now",
                              0,
                              false);
            oEnc.OMaddPageRef("add_package_to_enc",
                              "add_package_to_enc",
                              "no help for now",
                              0,
                              false);

            if (PRO_oEncMap.Contains(sEnc))
            {
                throw OMErrors.OMcreate(8, this, "OMaddLexedPageEnc");
            }

            PRO_oEncMap[sEnc] = oEnc;
            PRO_oEncList.Add(oEnc);
        }
    }

    /// <summary>
    /// Registers a page encyclopaedia built by the caller under its own name; init uses this
    /// overload for the default one.
    /// </summary>
    public virtual void OMaddPageEnc(OMPageEnc oEnc)
    {
        lock (this)
        {
            if (oEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddPageEnc");
            }

            if (PRO_oEncMap.Contains(oEnc.OMgetName()))
            {
                throw OMErrors.OMcreate(8, this, "OMaddPageEnc");
            }

            PRO_oEncMap[oEnc.OMgetName()] = oEnc;
            PRO_oEncList.Add(oEnc);
        }
    }

    public virtual void OMaddCallbackEnc(String sEnc)
    {
        lock (this)
        {
            if (sEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddCallbackEnc");
            }

            // Type 1 marks it as a callbacks encyclopaedia; as above, it is built before the
            // duplicate check.
            OMEnc oEnc = new OMEnc(sEnc, 1);

            if (PRO_oEncMap.Contains(sEnc))
            {
                throw OMErrors.OMcreate(8, this, "OMaddCallbackEnc");
            }

            PRO_oEncMap[sEnc] = oEnc;
            PRO_oEncList.Add(oEnc);
        }
    }

    /// <summary>
    /// Callbacks encyclopaedia built by the caller; init registers the default one through this
    /// overload.
    /// </summary>
    public virtual void OMaddCallbackEnc(OMEnc oEnc)
    {
        lock (this)
        {
            if (oEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMaddCallbackEnc");
            }

            if (PRO_oEncMap.Contains(oEnc.OMgetName()))
            {
                throw OMErrors.OMcreate(8, this, "OMaddCallbackEnc");
            }

            PRO_oEncMap[oEnc.OMgetName()] = oEnc;
            PRO_oEncList.Add(oEnc);
        }
    }

    /// <summary>
    /// Removes the encyclopaedia without checking its reference count. Devices may still hold it.
    /// </summary>
    public virtual OMEnc OMremoveEnc(String sEnc)
    {
        lock (this)
        {
            OMEnc oEnc = null;

            if (sEnc == null)
            {
                throw OMErrors.OMcreate(11, this, "OMremoveEnc");
            }

            if (!PRO_oEncMap.Contains(sEnc))
            {
                throw OMErrors.OMcreate(7, this, "OMremoveEnc");
            }

            oEnc = (OMEnc)PRO_oEncMap[sEnc];
            // Map and list both drop it. Devices that took a reference keep the object, and later
            // OMputEncRef calls on it return quietly because it is no longer registered.
            PRO_oEncMap.Remove(sEnc);
            PRO_oEncList.Remove(oEnc);

            return oEnc;
        }
    }

    /// <summary>
    /// Does nothing unless the process is licensed. Otherwise it runs the same teardown as a failed
    /// construction, without rethrowing.
    /// </summary>
    public virtual void OMshutdown()
    {
        lock (this)
        {
            // An unlicensed process returns here without tearing anything down.
            if (!OMPrimal.PRO_bLicensed)
            {
                return;
            }

            // uninit runs under lock(this); the remove methods it calls take the same lock again,
            // which the monitor allows because it is reentrant on the same thread.
            uninit(null);
        }
    }

    public virtual bool OMloggingEnabled()
    {
        return PRO_bLogAction;
    }

    /// <summary>
    /// Only the flag changes; PRO_iLogAction keeps its last value.
    /// </summary>
    public virtual void OMenableLogging()
    {
        PRO_bLogAction = true;
    }

    public virtual void OMdisableLogging()
    {
        PRO_bLogAction = false;
    }

    /// <summary>
    /// Accepts only "log_and_trace", "log_only" or "trace_only" (case-sensitive). Any other value
    /// raises error 6, and a null value throws NullReferenceException.
    /// </summary>
    public virtual void OMsetLogAction(String sAction)
    {
        // Example: 'log_only' sets 3, so logAction logs but does not trace; 'LOG_ONLY' matches
        // none of the three and raises error 6.
        if(sAction.CompareTo("log_and_trace") == 0)
        {
            PRO_iLogAction = 1;
        }
        else if(sAction.CompareTo("log_only") == 0)
        {
            PRO_iLogAction = 3;
        }
        else if(sAction.CompareTo("trace_only") == 0)
        {
            PRO_iLogAction = 2;
        }
        else
        {
            throw OMErrors.OMcreate(6, this, "OMsetLogAction");
        }
    }

    public virtual bool OMpageLoggingEnabled()
    {
        return PRO_bLogPage;
    }

    public virtual void OMenablePageLogging()
    {
        PRO_bLogPage = true;
    }

    public virtual void OMdisablePageLogging()
    {
        PRO_bLogPage = false;
    }

    /// <summary>
    /// The call-out table is tracked in PRO_oCallOutStore, so uninit closes it if the owner never
    /// calls OMputCallOut.
    /// </summary>
    public virtual OMCallOut OMgetCallOut(bool bAllowDups)
    {
        // bAllowDups is handed to the new table; each call creates a separate table that must be
        // returned through OMputCallOut.
        OMCallOut oCallOut = new OMCallOut(bAllowDups);
        PRO_oCallOutStore.Add(oCallOut);

        return oCallOut;
    }

    public virtual void OMputCallOut(OMCallOut oCallOut)
    {
        if (oCallOut == null)
        {
            throw OMErrors.OMcreate(11, this, "OMputCallOut");
        }

        // Only tables handed out by OMgetCallOut and not yet returned are accepted; a second put
        // of the same table raises error 7.
        if (!PRO_oCallOutStore.Contains(oCallOut))
        {
            throw OMErrors.OMcreate(7, this, "OMputCallOut");
        }

        // Removed from the store before it is closed.
        PRO_oCallOutStore.Remove(oCallOut);
        oCallOut.OMclose();
    }

    /// <summary>
    /// Returns false if connectors were not opened at construction or the admin connector was
    /// already enabled (error 8). Other errors propagate.
    /// </summary>
    public bool OMenableAdminCnnctr()
    {
        if(!PRO_bOpenCnnctrs)
        {
            return false;
        }
        
        try
        {
            // The admin connector carries the admin name; OMenableConnector raises 7 if it was
            // removed and 11 if it is not opened, and those errors are thrown on.
            OMenableConnector(PRO_sAdminName);
        }
        catch(OMException oE)
        {
            if(oE.OMgetLastError() == 8)
            {
                return false;
            }
            
            throw oE;
        }
        
        return true;
    }

    public virtual void OMstoreObject(String sKey,
                                      Object oObj)
    {
        // Hashtable indexer: an existing key is overwritten, and a null key throws
        // ArgumentNullException.
        PRO_oObjectStore[sKey] = oObj;
    }

    public virtual Object OMfetchObject(String sKey)
    {
        // A missing key yields null, which cannot be told apart from a stored null.
        return PRO_oObjectStore[sKey];
    }

    /// <summary>
    /// Removes by key. The parameter is typed Object but must be the string key used in
    /// OMstoreObject.
    /// </summary>
    public virtual void OMremoveObject(Object oObj)
    {
        // Removing a key that is not present does nothing.
        PRO_oObjectStore.Remove(oObj);
    }

    public virtual IDictionary OMgetObjectStore()
    {
        // Shallow copy: the values are the same objects as in the store, but adding or removing
        // keys in the copy does not affect it.
        return new Hashtable(PRO_oObjectStore);
    }

    // protected and package methods

    protected internal virtual void logAction(String sLogMsg)
    {
        // Example: with logging on and PRO_iLogAction 1 the text goes to both OMMisc.OMlog and
        // OMMisc.OMtrace, and with 2 only to the trace. PRO_iLogAction stays 0 unless
        // OMsetLogAction or MML_LOG_ACTION set it, and 0 matches neither branch.
        if(PRO_bLogAction)
        {
            if(PRO_iLogAction == 3 || PRO_iLogAction == 1)
            {
                OMMisc.OMlog(sLogMsg);
            }

            if(PRO_iLogAction == 2 || PRO_iLogAction == 1)
            {
                OMMisc.OMtrace(sLogMsg);
            }
        }
    }

    /// <summary>
    /// Shared body of the client add overloads. Validation, callback creation and both map
    /// insertions all happen under lock(this), so a name is either fully registered or not
    /// registered at all. The exception is that a page encyclopaedia reference taken before a later
    /// failure is not released.
    /// </summary>
    protected void initAddClient(String sName,
                                 String sPhysicalName,
                                 String sProxyAddr,
                                 String sRelatedDevice,
                                 String sPageEnc,
                                 String sCBEnc,
                                 String sCallback,
                                 String sFinishOpen,
                                 String sStartClose,
                                 String sEndNotify,
                                 String sSalvager,
                                 String sEnvKey,
                                 long lFrequency,
                                 Object oContext,
                                 bool bBroadcast,
                                 int iProtocol,
                                 int iEncoding)
    {
        lock (this)
        {
            // The proxy, related device, page encyclopaedia, open, close and end callbacks,
            // salvager and context may be null; the four names tested here may not.
            if (sName == null ||
                sCBEnc == null ||
                sCallback == null ||
                sEnvKey == null)
            {
                throw OMErrors.OMcreate(11, this, "initAddClient");
            }

            // The recovery frequency must be positive; 0 raises error 6 even for a new name,
            // because this check comes before the duplicate test.
            if(lFrequency <= 0L)
            {
                throw OMErrors.OMcreate(6, this, "initAddClient");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "initAddClient");
            }

            OMStdStreamCB oClientCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMStdOpenCloseCB oEndNotify = null;
            OMIODeviceInfo oDvInfo;

            // create and init stream callback
            try 
            {
                // Stream callback (type 3) from the callbacks encyclopaedia; createCB sets this
                // instance as its controller.
                oClientCB = (OMStdStreamCB)createCB(sCBEnc,
                                                sCallback,
                                                3);

                if (sPageEnc != null)
                {
                    // Counted page encyclopaedia reference, handed back by OMremoveClient through
                    // the callback's OMgetPageEnc.
                    oClientCB.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                }

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                if (sEndNotify != null && sEndNotify.Length != 0)
                {
                    oEndNotify = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sEndNotify,
                                                    5);
                }

                oDvInfo = new OMIODeviceInfo(
                                            sName,
                                            sPhysicalName,
                                            sProxyAddr,
                                            sRelatedDevice,
                                            bBroadcast,
                                            oClientCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oEndNotify,
                                            sSalvager,
                                            sEnvKey,
                                            oContext,
                                            1, // io type
                                            lFrequency, // recovery frequency
                                            sName,
                                            this, // controller
                                            OMTags.DEFAULT_PRIORITY, // recovery mech priority
                                            iProtocol, // protocol property
                                            iEncoding); // encoding property
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "initAddClient");
            }

            try
            {
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);

                // check if client needs to be added to broadcast list
                if(bBroadcast)
                {
                    // Broadcast clients join the broadcast collections here instead of through
                    // OMinsertIntoBroadcastList.
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "initAddClient");
            }

            logAction("added client " + sName);
        }
    }

    /// <summary>
    /// iBlockingMode is 10 for a blocking open and 11 for an asynchronous open.
    /// </summary>
    protected internal virtual void initOpenClient(String sName,
                                                   int iBlockingMode)
    {
        // Errors raised here name OMopenClient, the public entry point, for both blocking and
        // asynchronous opens.
        OMDeviceInfo oDvInfo = OMgetDeviceInState(sName,
                                                  8,
                                                  6,
                                                  true);
        if (oDvInfo == null)
        {
            throw OMErrors.OMcreate(7, this, "OMopenClient");
        }

        try
        {
            // check if device is of io type
            if (oDvInfo.OMgetType() != 2)
            {
                throw OMErrors.OMcreate(6, this, "OMopenClient");
            }

            // check if device already opened
            if (oDvInfo.OMgetState() == 5)
            {
                throw OMErrors.OMcreate(8, this, "OMopenClient");
            }

            // check if device in proper state
            if (oDvInfo.OMgetState() != 2)
            {
                throw OMErrors.OMcreate(10, this, "OMopenClient");
            }

            OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;

            // check that client is of proper io type
            if (oIODvInfo.OMgetIOType() != 1)
            {
                // Servers and files have their own open methods; only IO type 1 is opened here.
                throw OMErrors.OMcreate(6, this, "OMopenClient");
            }

            // The client device takes name, physical name, proxy, callback, finish-open callback,
            // context, controller, info, the blocking mode, and the stored protocol and encoding.
            OMIOClientDevice oIOClDevice = new OMIOClientDevice(
                                                oIODvInfo.OMgetDeviceName(),
                                                oIODvInfo.OMgetPhysicalName(),
                                                oIODvInfo.OMgetProxy(),
                                                (OMStreamCallback)oIODvInfo.OMgetCallback(),
                                                oIODvInfo.OMgetFinishOpen(),
                                                oIODvInfo.OMgetContext(),
                                                oIODvInfo.OMgetController(),
                                                oIODvInfo,
                                                iBlockingMode,
                                                oIODvInfo.OMgetProtocol(),
                                                oIODvInfo.OMgetEncoding());
        }
        catch (OMException oE)
        {
            // Failures are appended with 1004; the state is not reset here.
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "OMopenClient");
        }
        finally
        {
            oDvInfo.OMunlockState();
        }

        logAction("opened client " + sName);
    }

    protected void initAddServer(String sName,
                                 String sRelatedDevice,
                                 String sCertFile,
                                 String sEnvKey,
                                 String sPageEnc,
                                 String sCBEnc,
                                 String sCallback,
                                 String sFinishOpen,
                                 String sStartClose,
                                 String sEndNotify,
                                 Object oContext,
                                 ThreadPriority iPriority,
                                 bool bBroadcast) 
    {
        lock (this)
        {
            // No environment-key check, unlike initAddClient; every server overload passes
            // 'system'.
            if (sName == null ||
                sCBEnc == null ||
                sCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "initAddServer");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "initAddServer");
            }

            OMStdStreamCB oServerCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMStdOpenCloseCB oEndNotify = null;
            OMIODeviceInfo oDvInfo;

            // create and init stream callback
            try 
            {
               oServerCB = (OMStdStreamCB)createCB(sCBEnc,
                                                sCallback,
                                                3);

                if (sPageEnc != null)
                {
                    oServerCB.OMsetPageEnc(OMgetPageEncRef(sPageEnc));
                }

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                if (sEndNotify != null && sEndNotify.Length != 0)
                {
                    oEndNotify = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sEndNotify,
                                                    5);
                }

                // A non-null sCertFile builds a plain OMIODeviceInfo, and a null one builds an
                // OMSslDeviceInfo. Every shown server overload passes null.
                if(sCertFile != null)
                {
                    oDvInfo = new OMIODeviceInfo(
                                            sName,
                                            sName,
                                            null,
                                            sRelatedDevice,
                                            bBroadcast,
                                            oServerCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oEndNotify,
                                            null,
                                            sEnvKey,
                                            oContext,
                                            2, // server
                                            0L, // no recovery frequency
                                            null,
                                            this, // controller
                                            iPriority, // recovery mech priority
                                            17, // protocol property
                                            1); // encoding property

                }
                else
                {
                // The cast to OMIODeviceInfo lets both branches share the broadcast and map code
                // below.
                oDvInfo = (OMIODeviceInfo)(new OMSslDeviceInfo(
                                            sName,
                                            sName,
                                            null,
                                            sRelatedDevice,
                                            bBroadcast,
                                            oServerCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oEndNotify,
                                            null,
                                            oContext,
                                            2, // server
                                            0L, // no recovery frequency
                                            null,
                                            this, // controller
                                            iPriority, // recovery mech priority
                                            17, // protocol property
                                            1, // encoding property
                                            sCertFile,
                                            null,
                                            sEnvKey));
                }
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "initAddServer");
            }

            try
            {
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);

                // check if server needs to be added to broadcast list
                if(bBroadcast)
                {
                    // Broadcast servers join both broadcast collections when they are added.
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "initAddServer");
            }

            logAction("added server " + sName);
        }
    }

    /// <summary>
    /// The connector callback keeps a reference to its callback encyclopaedia, and
    /// OMremoveConnector releases it. sAdminCallback names the stream callback for accepted
    /// connections, resolved through sPageEnc.
    /// </summary>
    protected void initAddConnector(String sName,
                                    String sPhysicalDevice,
                                    String sRelatedDevice,
                                    String sCBEnc,
                                    String sPageEnc,
                                    String sCnnctrCallback,
                                    String sAdminCallback,
                                    String sFinishOpen,
                                    String sStartClose,
                                    Object oContext,
                                    bool bBroadcast,
                                    int iProtocol,
                                    String sCertFile,
                                    int iEncoding)
    {
        lock (this)
        {
            // A connector needs both callback names: the connector callback itself and the admin
            // callback for accepted connections.
            if (sName == null ||
                sCBEnc == null ||
                sCnnctrCallback == null ||
                sAdminCallback == null)
            {
                throw OMErrors.OMcreate(11, this, "initAddConnector");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "initAddConnector");
            }

            OMStdCnnctrCB oConnectCB = null;
            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMConnectorInfo oDvInfo;

            try
            {
                // createCB type 1 is the connector-callback type, matching the OMStdCnnctrCB cast.
                oConnectCB = (OMStdCnnctrCB)createCB(sCBEnc,
                                                     sCnnctrCallback,
                                                     1);
                // OMgetCallbackEncRef raises error 7 unless sCBEnc names a type 1 encyclopaedia,
                // and increments its count; OMremoveConnector hands this reference back.
                oConnectCB.OMsetCallbackEnc(OMgetCallbackEncRef(sCBEnc));
                // Only the admin callback's name is stored on the connector callback; it is not
                // loaded here.
                oConnectCB.OMsetStreamCB(sAdminCallback);

                if (sPageEnc != null)
                {
                    // Only the page encyclopaedia's name is stored; addOutputCnnctr passes null,
                    // which leaves it unset.
                    oConnectCB.OMsetStreamEnc(sPageEnc);
                }

                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // only internal names are broadcast names, so always use sName         
                oDvInfo = new OMConnectorInfo(
                                            sName,
                                            sPhysicalDevice,
                                            sRelatedDevice,
                                            bBroadcast,
                                            oConnectCB,
                                            oFinishOpen,
                                            oStartClose,
                                            oContext,
                                            this,
                                            iProtocol,
                                            sCertFile,
                                            iEncoding);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "initAddConnector");
            }

            try
            {
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);

                // check if connector needs to be added to broadcast list
                if(bBroadcast)
                {
                    // Broadcast connectors are listed here, but OMsendBroadcastMessage passes over
                    // them when sending.
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "initAddConnector");
            }

            logAction("added connector " + sName);
        }
    }

    /// <summary>
    /// Output files have no stream callback, context or recovery frequency. sCBEnc is used only
    /// when open or close callback names are given.
    /// </summary>
    protected void initAddOutputFile(String sName,
                                     String sPhysicalName,
                                     String sRelatedDevice,
                                     String sCBEnc,
                                     String sFinishOpen,
                                     String sStartClose,
                                     bool bBroadcast)
    {
        lock (this)
        {
            // Only the name is required. sCBEnc matters only when an open or close callback name
            // is given; a null one then fails inside createCB with error 11 from OMgetEnc,
            // appended with 1004.
            if (sName == null)
            {
                throw OMErrors.OMcreate(11, this, "initAddOutputFile");
            }

            if (PRO_oDeviceMap.Contains(sName))
            {
                throw OMErrors.OMcreate(8, this, "initAddOutputFile");
            }

            OMStdOpenCloseCB oFinishOpen = null;
            OMStdOpenCloseCB oStartClose = null;
            OMIODeviceInfo oDvInfo;

            // create open/close callbacks
            try 
            {
                if (sFinishOpen != null && sFinishOpen.Length != 0)
                {
                    oFinishOpen = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sFinishOpen,
                                                    5);
                }

                if (sStartClose != null && sStartClose.Length != 0)
                {
                    oStartClose = (OMStdOpenCloseCB)createCB(
                                                    sCBEnc,
                                                    sStartClose,
                                                    5);
                }

                // No stream callback, end notifier, salvager or context; IO type 4 with frequency
                // 0 and the 'system' access key.
                oDvInfo = new OMIODeviceInfo(
                                            sName,
                                            sPhysicalName,
                                            null,
                                            sRelatedDevice,
                                            bBroadcast,
                                            null,
                                            oFinishOpen,
                                            oStartClose,
                                            null,
                                            null,
                                            "system",
                                            null,
                                            4, // Io type
                                            0L, // no recovery frequency
                                            sName,
                                            this, // controller
                                            OMTags.DEFAULT_PRIORITY, // recovery mech priority,doesn't matter
                                            17,
                                            1);
            }
            catch (OMException oE)
            {
                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "initAddOutputFile");
            }

            try
            {
                PRO_oDeviceMap[sName] = oDvInfo;
                PRO_oDeviceList.Add(oDvInfo);

                // check if file needs to be added to broadcast list
                if(bBroadcast)
                {
                    PRO_oBroadcastDvMap[sName] = sName;
                    PRO_oBroadcastDvList.Add(oDvInfo);
                }
            }
            catch (Exception)
            {
                throw OMErrors.OMcreate(1011,
                                        this,
                                        "initAddOutputFile");
            }

            logAction("added output file " + sName);
        }
    }

    /// <summary>
    /// Full constructor. The single-argument public constructor reaches it with addresses from the
    /// environment, reaper and connectors on, and admin client, encryption, lexed pages, device
    /// logging and delayed enabling off.
    /// </summary>
    protected internal OMNEVerse(String sAdminName,
                                 String sDmnSrvrAddr,
                                 String sLocBrokAddr,
                                 String sLoggerAddr,
                                 String sDomainName,
                                 String sLogType,
                                 String sLogFile,
                                 String sLogDir,
                                 String sAdminClnt,
                                 String sAdminCertFile,
                                 String sAdminCertName,
                                 Object oCaller,
                                 bool bStartReaper,
                                 bool bOpenCnnctrs,
                                 bool bOpenAdminClnt,
                                 bool bEncryptedAdminClnt,
                                 bool bUseLexedEnc,
                                 bool bDeviceLogging,
                                 bool bDelayEnablingCnnctr)
    {
        try
        {
            initOMNEVerse(sAdminName,
                          sDmnSrvrAddr,
                          sLocBrokAddr,
                          sLoggerAddr,
                          sDomainName,
                          sLogType,
                          sLogFile,
                          sLogDir,
                          sAdminClnt,
                          sAdminCertFile,
                          sAdminCertName,
                          oCaller,
                          bStartReaper,
                          bOpenCnnctrs,
                          bOpenAdminClnt,
                          bEncryptedAdminClnt,
                          bUseLexedEnc,
                          bDeviceLogging,
                          bDelayEnablingCnnctr);
        }
        catch (Exception oE)
        {
            // Same clean-up-and-rethrow path as the public constructor.
            uninit(oE);
        }
    }

    /// <summary>
    /// Order matters here: the licence check, then the data structures, then environment and
    /// logger, then the reaper, then the encyclopaedias. Connectors, timers and the admin client
    /// all need the encyclopaedias to resolve callbacks, and OMopenTimer needs the reaper for
    /// recovery.
    /// </summary>
    protected internal virtual void initOMNEVerse(String sAdminName,
                                               String sDmnSrvrAddr,
                                               String sLocBrokAddr,
                                               String sLoggerAddr,
                                               String sDomainName,
                                               String sLogType,
                                               String sLogFile,
                                               String sLogDir,
                                               String sAdminClnt,
                                               String sAdminCertFile,
                                               String sAdminCertName,
                                               Object oCaller,
                                               bool bRecoverable,
                                               bool bOpenCnnctrs,
                                               bool bOpenAdminClnt,
                                               bool bEncryptedAdminClnt,
                                               bool bUseLexedEnc,
                                               bool bDeviceLogging,
                                               bool bDelayEnablingCnnctr)
    {
        OMPageEnc oPageEnc = null;
        OMEnc oCallbackEnc = null;
        String sUniqueName;
        String sLogActionMode;
        bool bTrace = false;

        // MML_TRACE_OMV_CONSTRUCTOR switches on the step-by-step trace lines below.
        if(OMMisc.OMisEnvYes("MML_TRACE_OMV_CONSTRUCTOR"))
        {
            bTrace = true;
        }
        else
        {
            bTrace = false;
        }

        if(bTrace)
        {
            // Called only when tracing; its return value is not used here.
            OMMisc.OMgetHostsBlackList();
        }

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : in");
        }

        // An unlicensed process fails with error 13 before any state is set. Because the
        // constructor then calls uninit, uninit must cope with null collections.
        if (!OMPrimal.PRO_bLicensed)
        {
            throw OMErrors.OMcreate(13, this, "initOMNEVerse");
        }

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : permission granted");
        }

        // purely lexical
        if (sAdminName == null || sDmnSrvrAddr == null ||
            sLoggerAddr == null || sDomainName == null ||
            sLocBrokAddr == null) 
        {
            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : null parameter");
            }

            throw OMErrors.OMcreate(11, this, "initOMNEVerse");
        }

        if(bOpenAdminClnt)
        {
            // When an admin client is requested, its name and certificate name are required even
            // for an unencrypted client; the certificate file may be null.
            if (sAdminClnt == null || sAdminCertName == null)
            {
                if(bTrace)
                {
                    OMMisc.OMtrace("initOmneVerse : bad admin client parameters");
                }

                throw OMErrors.OMcreate(11, this, "initOMNEVerse");
            }
        }

        // initialize timer names
        PRO_sLogTimer = "log_timer";
        PRO_sProcTimer = "process_log_timer";

        // initialize data members
        PRO_sAdminName = sAdminName;
        PRO_sAdminClnt = sAdminClnt;
        // Example: admin name 'gw1' gives output connector name 'gw1oc'.
        PRO_sOutputCnnctrName = PRO_sAdminName + "oc";
        // All maps and lists are synchronized wrappers, so single operations are atomic. Compound
        // check-then-act sequences still rely on lock(this).
        PRO_oDeviceMap = Hashtable.Synchronized(new Hashtable());
        PRO_oBroadcastDvMap = Hashtable.Synchronized(new Hashtable());
        PRO_oEncMap = Hashtable.Synchronized(new Hashtable());
        PRO_oDeviceList = ArrayList.Synchronized(new ArrayList());
        PRO_oBroadcastDvList = ArrayList.Synchronized(new ArrayList());
        PRO_oEncList = ArrayList.Synchronized(new ArrayList());
        PRO_oAliases = ArrayList.Synchronized(new ArrayList());
        PRO_oCallOutStore = ArrayList.Synchronized(new ArrayList());
        PRO_oObjectStore = Hashtable.Synchronized(new Hashtable());
        PRO_oStartTime = DateTime.Now;
        PRO_bRecoverable = bRecoverable;
        PRO_oCaller = oCaller;
        PRO_bOkToRun = true;
        PRO_bLogAction = bDeviceLogging;
        PRO_bLogPage = false;
        // The lock object for OMgetDeviceInState; it has to exist before any device is added,
        // because the device methods look devices up through it.
        PRO_oDeviceLock = new Object();
        PRO_bOpenCnnctrs = bOpenCnnctrs;

        // set environment

        OMMisc.OMsetProcName(PRO_sAdminName);
        // Stored with OMMisc.OMsetEnv under the same variable names the single-argument
        // constructor reads them from.
        OMMisc.OMsetEnv("MML_DMN_SRVR_ADDR", sDmnSrvrAddr);
        OMMisc.OMsetEnv("MML_LOC_BROK_ADDR", sLocBrokAddr);
        OMMisc.OMsetEnv("MML_LOGGER_ADDR", sLoggerAddr);
        OMMisc.OMsetEnv("MML_DOMAIN_NAME", sDomainName);
        OMMisc.OMsetEnv("MML_LOG_TYPE", sLogType);

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : initialized structures");
        }

        if (sLogFile != null)
        {
            // Log file and directory are set only when given.
            OMMisc.OMsetEnv("MML_LOG_FILE", sLogFile);
        }

        if (sLogDir != null)
        {
            OMMisc.OMsetEnv("MML_LOG_FILE_DIR", sLogDir);
        }

        // MML_UNIQUE_NAME overrides the default. Example: admin name "gw1" in domain "prod" gives
        // "gw1@prod".
        if ((sUniqueName = OMMisc.OMgetEnv("MML_UNIQUE_NAME")) == null)
        {
            sUniqueName = PRO_sAdminName + "@" + sDomainName;
        }
        // OMsetUniqueName rejects an empty value with error 11, which aborts init.
        OMsetUniqueName(sUniqueName);

        OMMisc.OMappendVersion("OmneExceptions", "19.12.0.0 (.NET)");
        OMMisc.OMappendVersion("OmneVerse", "19.12.0.0 (.NET)");
        // The logger is named after the unique name, so that name has to be settled before this
        // line.
        OMMisc.OMsetLogger(new OMLogger(sUniqueName));

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : started logger");
        }

        // MML_LOG_ACTION is applied only when set. An invalid value aborts init with error 6.
        if((sLogActionMode = OMMisc.OMgetEnv("MML_LOG_ACTION")) != null)
        {
           OMsetLogAction(sLogActionMode); 
        }

        // create reaper
        if (bRecoverable)
        {
            try
            {
                // Built only when bRecoverable is true; a construction failure aborts init with
                // 1004 appended.
                PRO_oReaper = new OMReaper(this);
            }
            catch (OMException oE)
            {
                if(bTrace)
                {
                    OMMisc.OMtrace("initOmneVerse : exception " + oE);
                }

                throw OMErrors.OMappend(oE,
                                        1004,
                                        this,
                                        "initOMNEVerse");
            }
        }

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : created reaper");
        }

        // create and add encyclopaedia with help
        try
        {
            if (bUseLexedEnc)
            {
                // Lexed or plain page encyclopaedia under PAGES_ENC_NAME, chosen by bUseLexedEnc.
                oPageEnc = new OMLexedEnc(this, PAGES_ENC_NAME);
            }
            else
            {
                oPageEnc = new OMPageEnc(this, PAGES_ENC_NAME);
            }

            // Type 1 callbacks encyclopaedia under CALLBACKS_ENC_NAME.
            oCallbackEnc = new OMEnc(CALLBACKS_ENC_NAME,
                                     1);

            // add page packages
            oPageEnc.OMaddPackage("com.prideren.omne.pages");

            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : added page package");
            }

            oCallbackEnc.OMaddPackage("com.prideren.omne.callbacks");

            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : added callback package");
            }

            // Both encyclopaedias must be registered before setHelpList and setCallBackList, and
            // before any device is added, because createCB looks them up by name.
            OMaddPageEnc(oPageEnc);
            OMaddCallbackEnc(oCallbackEnc);

            // setHelpList registers the admin page names and setCallBackList the callback names
            // that the devices below are built from.
            setHelpList(oPageEnc);
            setCallBackList(oCallbackEnc);

            if(bOpenCnnctrs)
            {
                // The admin connector is opened here and enabled unless bDelayEnablingCnnctr is
                // set; OMenableAdminCnnctr can enable it later.
                addAdminCnnctr(PRO_sAdminName, bDelayEnablingCnnctr);

                if(bTrace)
                {
                    OMMisc.OMtrace("initOmneVerse : added admin connector");
                }
            }

            // Each timer is added, opened and enabled in turn; a failure in either aborts init
            // through the catch below.
            addLogTimer(PRO_sLogTimer);
            addProcTimer(PRO_sProcTimer);

            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : started timers");
            }

            // The call-out table is created after the timers, so OMinsertEvent cannot be used from
            // timer setup.
            PRO_oCallOut = new OMCallOut(true);

            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : added callout table");
            }

            if(bOpenAdminClnt)
            {
                // The admin client comes last, after the call-out table exists; a failed first
                // open does not abort init (see addAdminClnt).
                addAdminClnt(PRO_sAdminClnt,
                             bEncryptedAdminClnt,
                             sAdminCertFile,
                             sAdminCertName);

                if(bTrace)
                {
                    OMMisc.OMtrace("initOmneVerse : added admin client");
                }
            }
        }
        catch (OMException oE)
        {
            if(bTrace)
            {
                OMMisc.OMtrace("initOmneVerse : exception " + oE);
            }

            // Only OMExceptions are appended with 1004 here; other exception types reach the
            // constructor unchanged, and uninit rethrows them.
            throw OMErrors.OMappend(oE,
                                    1004,
                                    this,
                                    "initOMNEVerse");
        }

        if(bTrace)
        {
            OMMisc.OMtrace("initOmneVerse : out");
        }
    }

    /// <summary>
    /// Disables, closes and removes every device by kind, then removes the encyclopaedias, stops
    /// the reaper and closes all call-out tables. Per-item failures are logged only on a normal
    /// shutdown (oToThrow null). Any original exception is rethrown at the end.
    /// </summary>
    protected internal virtual void uninit(Exception oToThrow)
    {
        OMDeviceInfo oDvInfo = null;
        IList oDevices = null;
        String sEnc = null;

        // An init that failed before the lists existed (no licence, a null parameter) has built
        // nothing, and its error is rethrown as it stands.
        if (PRO_oDeviceList == null && oToThrow != null)
        {
            throw oToThrow;
        }

        // work on a copy of the device list, since extinguishing a device
        // removes it from the device list
        oDevices = new ArrayList(OMgetDeviceList());
        if (oDevices != null)
        {
            // Example: after a default init the copy holds the admin connector, 'log_timer' and
            // 'process_log_timer', then any admin client, and they are torn down in that order.
            for(int i = 0;
                i < oDevices.Count;
                ++i)
            {
                // The switch picks the teardown path from the device kind and, for IO devices,
                // from the IO type.
                oDvInfo = (OMDeviceInfo)oDevices[i];

                try
                {
                    switch (oDvInfo.OMgetType())
                    {
                        case 3:
                            extinguishConnector(oDvInfo);
                            break;

                        case 1:
                            extinguishTimer(oDvInfo);
                            break;

                        case 4:
                            extinguishQueue(oDvInfo);
                            break;

                        case 5:
                            extinguishExt(oDvInfo);
                            break;

                        case 2:
                            int iIOType = ((OMIODeviceInfo)oDvInfo).OMgetIOType();

                            switch (iIOType)
                            {
                                case 1:
                                    extinguishClient(oDvInfo);
                                    break;
                                case 2:
                                    extinguishServer(oDvInfo);
                                    break;
                                case 3:
                                    extinguishInputFile(oDvInfo);
                                    break;
                                case 4:
                                    extinguishOutputFile(oDvInfo);
                                    break;
                                default:
                                    // An unknown IO type is left registered.
                                    break;
                            }
                            break;
                        default:
                            // An unknown device kind is left registered.
                            break;
                    }
                }
                catch (Exception oE)
                {
                    if(oToThrow == null)
                    {
                        OMMisc.OMlog(this + "(" + 
                                     Thread.CurrentThread + 
                                     ") in shutdown of device " +
                                     oDvInfo.OMgetDeviceName() +
                                     " : " + oE);
                    }
                }
            }

            // Written through logAction, so only when device logging is on.
            logAction("removed all devices");
        }

        // clean up encyclopaedias 
        oDevices = new ArrayList(OMgetEncList());
        if (oDevices != null)
        {
            for(int i = 0;
                i < oDevices.Count;
                ++i)
            {
                try
                {
                    // The name is read before removal so that a failure can be logged with it.
                    sEnc = ((OMEnc)oDevices[i]).OMgetName();
                    // OMremoveEnc ignores reference counts, so encyclopaedias still referenced by
                    // surviving devices are removed as well.
                    OMremoveEnc(sEnc);
                }
                catch (Exception oE)
                {
                    if(oToThrow == null)
                    {
                        OMMisc.OMlog(this + 
                                     "(" + 
                                     Thread.CurrentThread + 
                                     ") while removing encyclopedia " +
                                     sEnc +
                                     " : " + oE);
                    }
                }
            }

            logAction("removed all encyclopaedias.");
        }

        // stop reaper
        if (OMgetRecoverableFlag() && PRO_oReaper != null)
        {
            // OMstop is called only for a recoverable instance that actually built a reaper.
            PRO_oReaper.OMstop();
            logAction("stopped reaper");
        }

        // close event table
        if (PRO_oCallOut != null)
        {
            // PRO_oCallOut is still null when init failed before creating it.
            PRO_oCallOut.OMclose();
            logAction("closed event table");
        }

        // OMputCallOut removes the head of the list, so this loop always shrinks it and ends.
        while (PRO_oCallOutStore.Count > 0)
        {
            OMputCallOut((OMCallOut)PRO_oCallOutStore[0]);
        }

        logAction("closed all other event tables");

        // Runs even when an exception is about to be rethrown below.
        OMMisc.OMunsetTraceFile();

        // throw exception if requested
        if(oToThrow != null)
        {
            throw oToThrow;
        }
    }

    /// <summary>
    /// Add, open and enable must run in this order: opening needs a closed timer (2), and enabling
    /// needs an opened one (5).
    /// </summary>
    protected internal virtual void addLogTimer(string sName)
    {
        OMaddTimer(sName, 
                   null, 
                   LOG_TIMER_FREQUENCY, 
                   CALLBACKS_ENC_NAME, 
                   LOG_TIMER_CALLBACK,
                   null,
                   null,
                   null);
        OMopenTimer(sName);
        OMenableTimer(sName);
    }

    /// <summary>
    /// Same sequence for the process timer at PROC_TIMER_FREQUENCY.
    /// </summary>
    protected internal virtual void addProcTimer(string sName)
    {
        OMaddTimer(sName, 
                   null, 
                   PROC_TIMER_FREQUENCY, 
                   CALLBACKS_ENC_NAME, 
                   PROC_TIMER_CALLBACK,
                   null,
                   null,
                   null);
        OMopenTimer(sName);
        OMenableTimer(sName);
    }

    /// <summary>
    /// Registers the unique name as the first alias, then adds and opens the admin client with
    /// recovery on both directions.
    /// </summary>
    protected internal virtual void addAdminClnt(string sName, 
                                                 bool bEncrypted,
                                                 string sCertFile,
                                                 string sCertName)
    {
        // Added directly rather than through OMaddAlias, so no duplicate check runs and no
        // register message is sent.
        PRO_oAliases.Add(OMgetUniqueName());
        // Like an alias, the unique name resolves to run_page.
        OMgetEnc(PAGES_ENC_NAME).OMaddPageRef(OMgetUniqueName(), "run_page");

        if(bEncrypted)
        {
            // Ssl variant with the certificate file and name; the proxy address comes from
            // MML_REP_PROXY_ADDR.
            OMaddSslClient(PRO_sAdminClnt,
                           sName,
                           OMMisc.OMgetEnv("MML_REP_PROXY_ADDR"),
                           null,
                           sCertFile,
                           sCertName,
                           PAGES_ENC_NAME,
                           CALLBACKS_ENC_NAME, 
                           ADMIN_CALLBACK, 
                           ADMIN_FINISH_OPEN_CALLBACK,
                           null, 
                           null,
                           SALVAGER_CALLBACK, 
                           "system", // default access key
                           LOG_TIMER_FREQUENCY,
                           null,
                           1);
        }
        else
        {
            // Plain variant with the same callbacks, salvager and proxy; initAddClient records
            // protocol 17, and encoding 1 is passed here.
            OMaddClient(PRO_sAdminClnt,
                        sName,
                        OMMisc.OMgetEnv("MML_REP_PROXY_ADDR"),
                        null,
                        PAGES_ENC_NAME,
                        CALLBACKS_ENC_NAME, 
                        ADMIN_CALLBACK, 
                        ADMIN_FINISH_OPEN_CALLBACK,
                        null, 
                        null,
                        SALVAGER_CALLBACK, 
                        "system", // default access key
                        LOG_TIMER_FREQUENCY,
                        null,
                        1);
        }

        // enable recovery for connection
        OMenableInputRecovery(PRO_sAdminClnt);
        // Both recovery flags are set before the open, so a failed open still leaves the client
        // marked for recovery in both directions.
        OMenableOutputRecovery(PRO_sAdminClnt);
        try
        {
            if(bEncrypted)
            {
                OMopenSslClient(PRO_sAdminClnt);
            }
            else
            {
                OMopenClient(PRO_sAdminClnt);
            }
        }
        catch(OMException)
        {
            // If the first open fails, the client is flagged for recovery and posted as failed.
            // The reaper then keeps reconnecting instead of failing init.
            OMgetDeviceInState(PRO_sAdminClnt, 
                               8, // any state 
                               2, // io type
                               false).OMsetRecoveryFlag();
            // OMpostNotify logs the failure, clears the info and wakes the reaper if one exists.
            OMpostNotify(PRO_sAdminClnt);
        }
    }

    protected internal virtual void addAdminCnnctr(String sName,
                                                   bool bDelayEnablingCnnctr)
    {
        // only internal names are broadcast names, so always use sName
        OMaddConnector(sName,
                       sName, // physical device
                       null, // related device
                       CALLBACKS_ENC_NAME,
                       PAGES_ENC_NAME,
                       CONNECTOR_CALLBACK, 
                       ADMIN_CALLBACK, 
                       "", "", 
                       1, // encoding
                       null);
        // Opened at once; enabling can be put off and done later through OMenableAdminCnnctr.
        OMopenConnector(sName);
        if(!bDelayEnablingCnnctr)
        {
            OMenableConnector(sName);
        }
    }

    /// <summary>
    /// Builds a broadcast connector named sName whose accepted connections use BROADCAST_CALLBACK;
    /// no page encyclopaedia is attached.
    /// </summary>
    protected internal virtual void addOutputCnnctr(String sName)
    {
        // only internal names are broadcast names, so always use sName
        OMaddBroadcastConnector(sName,
                                sName, // physical device
                                null, // related device
                                CALLBACKS_ENC_NAME,
                                null,
                                CONNECTOR_CALLBACK, 
                                BROADCAST_CALLBACK, 
                                "", "", 
                                null);
        // Opened and enabled at once, with no option to delay.
        OMopenConnector(sName);
        OMenableConnector(sName);
    }

    /// <summary>
    /// Loads a callback object from the named callback encyclopaedia and sets this instance as its
    /// controller. The encyclopaedia keeps success and failure counts for every attempt.
    /// </summary>
    protected OMStdCB createCB(String sEnc,
                               String sCallback,
                               int iType)
    {
        OMStdCB oCallback = null;
        OMEnc oEnc;
        long lStart = DateTime.Now.Ticks;
        double dTime;
        bool bSuccess = false;

        // Looked up outside the try block: an unknown or non-callback encyclopaedia raises error 7
        // here and records neither a success nor a failure.
        oEnc = OMgetCallbackEnc(sEnc);

        // check if enc contains method already 
        // (either through recursion or cloning devices). 
        // In this case immediately set the new controller
        // On any exception in that case, display different error
        try
        {
            // The encyclopaedia supplies the object for sCallback; a result that is not an OMStdCB
            // throws InvalidCastException, which the catch below does not handle, and the finally
            // then records a failure.
            oCallback = (OMStdCB)oEnc.OMgetObject(sCallback); 
            // bSuccess is set as soon as the object is obtained, so a failure in OMsetController
            // still counts as a success in the statistics.
            bSuccess = true;    

            // Each callback obtained here gets this instance as its controller.
            oCallback.OMsetController(this);
        }
        catch(OMException oE)
        {
            // exception means incompatible callbacks being loaded!
            if(oCallback != null && oCallback.OMgetType() != iType)
            {
                // The type check runs only on this error path; on success no type is compared, and
                // the caller's cast is what catches a mismatch.
                throw OMErrors.OMcreate(6, this, "createCallback");
            }
            else
            {
                throw oE; // unable to load callback or set controller
            }
        }
        finally // will always control incs, even on other exceptions
        {
            // Elapsed time in microseconds: one tick is 100 ns, so 25,000 ticks / 10 = 2,500 µs.
            dTime = (DateTime.Now.Ticks - lStart) / 10.0;
            if(bSuccess)
            {
                oEnc.OMincSuccess(sCallback, dTime);
            }
            else
            {
                oEnc.OMincFailure(sCallback, dTime);
            }
        }

        return oCallback;
    }

    /// <summary>
    /// Best-effort teardown: disable, then close, then remove. Each step is attempted even if an
    /// earlier one failed, and all errors are collected into one log entry.
    /// </summary>
    protected internal virtual void extinguishTimer(OMDeviceInfo oDvInfo)
    {
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        // The flag is read from the info without the state lock; each OM call below takes that
        // lock itself.
        if (oDvInfo.OMisDeviceEnabled())
        {
            try
            {
                OMdisableTimer(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                // Each failed step is recorded as error 1009 with the original text; only the
                // collected text is kept.
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        // Any state other than closed leads to a close attempt; OMcloseTimer itself refuses states
        // other than 5 with error 10, which is then recorded.
        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseTimer(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");

            }
        }

        try
        {
            // Removal is attempted whatever happened above, and raises 9 if the timer was not left
            // closed.
            OMremoveTimer(oDvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            // All recorded step errors go out as one log entry, separated by blank lines.
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Same disable, close and remove sequence for queues, with errors collected into one log
    /// entry.
    /// </summary>
    protected void extinguishQueue(OMDeviceInfo oDvInfo)
    {
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oDvInfo.OMisDeviceEnabled())
        {
            try
            {
                OMdisableQueue(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");

            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseQueue(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");

            }
        }

        try
        {
            OMremoveQueue(oDvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");

        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Same sequence for external devices; OMremoveExt also requires state 2.
    /// </summary>
    protected void extinguishExt(OMDeviceInfo oDvInfo)
    {
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oDvInfo.OMisDeviceEnabled())
        {
            try
            {
                OMdisableExt(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");

            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseExt(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            OMremoveExt(oDvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");

        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Same sequence for connectors; OMremoveConnector also hands back the callbacks encyclopaedia
    /// reference and clears broadcast membership.
    /// </summary>
    protected internal virtual void extinguishConnector(OMDeviceInfo oDvInfo)
    {
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oDvInfo.OMisDeviceEnabled())
        {
            try
            {
                OMdisableConnector(oDvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseConnector(oDvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            OMremoveConnector(oDvInfo.OMgetDeviceName());

        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Clients disable input and output separately before closing, since IO devices have no single
    /// enable flag.
    /// </summary>
    protected internal virtual void extinguishClient(OMDeviceInfo oDvInfo)
    {
        OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oIODvInfo.OMisInputEnabled())
        {
            try
            {
                OMdisableInput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        // Output is checked separately from input, so a client with only one direction enabled
        // disables just that one.
        if (oIODvInfo.OMisOutputEnabled())
        {
            try
            {
                OMdisableOutput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseClient(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            // OMremoveClient hands back the page encyclopaedia reference and clears broadcast
            // membership and both recovery flags.
            OMremoveClient(oIODvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Same steps as extinguishClient, ending in OMremoveServer.
    /// </summary>
    protected internal virtual void extinguishServer(OMDeviceInfo oDvInfo)
    {
        OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oIODvInfo.OMisInputEnabled())
        {
            try
            {
                OMdisableInput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oIODvInfo.OMisOutputEnabled())
        {
            try
            {
                OMdisableOutput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseServer(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            OMremoveServer(oIODvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Input files have only an input direction to disable before closing.
    /// </summary>
    protected internal virtual void extinguishInputFile(OMDeviceInfo oDvInfo)
    {
        OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oIODvInfo.OMisInputEnabled())
        {
            try
            {
                OMdisableInput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseInputFile(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            OMremoveInputFile(oIODvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }

    /// <summary>
    /// Output files have only an output direction to disable before closing.
    /// </summary>
    protected internal virtual void extinguishOutputFile(OMDeviceInfo oDvInfo)
    {
        OMIODeviceInfo oIODvInfo = (OMIODeviceInfo)oDvInfo;
        OMException oE = null;
        StringBuilder oExBuf = new StringBuilder();
        bool bError = false;

        if (oIODvInfo.OMisOutputEnabled())
        {
            try
            {
                OMdisableOutput(oIODvInfo.OMgetDeviceName());

            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        if (oDvInfo.OMgetState() != 2)
        {
            try
            {
                OMcloseOutputFile(oIODvInfo.OMgetDeviceName());
            }
            catch (Exception oEx)
            {
                bError = true;
                oE = new OMException(1009, oEx.ToString());
                oExBuf.Append(oE.OMgetErrorText() + "\n\n");
            }
        }

        try
        {
            OMremoveOutputFile(oIODvInfo.OMgetDeviceName());
        }
        catch (Exception oEx)
        {
            bError = true;
            oE = new OMException(1009, oEx.ToString());
            oExBuf.Append(oE.OMgetErrorText() + "\n\n");
        }

        if (bError)
        {
            OMMisc.OMlog(oExBuf.ToString());
        }
    }
    
    // could throw OMException, but caller is in timer thread 
    protected internal virtual void notifyClient(OMIODeviceInfo oIODvInfo)
    {
        OMIODevice oIODevice = null;

        try
        {
            oIODevice = oIODvInfo.OMgetIODevice();

            // device may lose this flag when asking for its
            // own recovery
            if(!oIODevice.getCloseFlag())
            {
                // Only a device acting as an input or output handler is marked; otherwise its
                // close flag stays clear.
                if(oIODvInfo.OMisInputHandler() || 
                   oIODvInfo.OMisOutputHandler())
                {
                    // notify all fp's that recovery should begin
                    // 1) no one should close fp's before 2)
                    // 2) one should notify the client to ask for recovery
                    oIODevice.setCloseFlag();
                    
                    // client case
                     if(oIODevice.OMgetInputStatus().OMisEnabled())
                        {
                            // Example: input enabled and output disabled leaves input recovery
                            // true and output recovery false.
                            oIODvInfo.OMsetInputRcvry(true);
                        }
                        else
                        {
                            oIODvInfo.OMsetInputRcvry(false);
                        }
                        
                        if(oIODevice.OMgetOutputStatus().OMisEnabled())
                        {
                            oIODvInfo.OMsetOutputRcvry(true);
                        }
                        else
                        {
                            oIODvInfo.OMsetOutputRcvry(false);
                        }
                }
            }
        }
        catch(OMException)
        {
        }
    }

    /// <summary>
    /// Registers every built-in admin page name with the pages encyclopaedia. A name has to be
    /// listed here to be reachable by remote admin requests.
    /// </summary>
    protected internal virtual void setHelpList(OMEnc oEnc)
    {
        // The single-argument OMaddPageRef registers each page under its own name; aliases use the
        // two-argument form that maps a name onto run_page.
        oEnc.OMaddPageRef("add_callback_enc");
        oEnc.OMaddPageRef("add_device");
        oEnc.OMaddPageRef("add_enc");
        oEnc.OMaddPageRef("add_lexed_page_enc");
        oEnc.OMaddPageRef("add_package_to_enc");
        oEnc.OMaddPageRef("add_page_enc");
        oEnc.OMaddPageRef("add_page_ref");
        oEnc.OMaddPageRef("add_page_tbl");
        oEnc.OMaddPageRef("change_timer_frequency");
        oEnc.OMaddPageRef("close_device");
        oEnc.OMaddPageRef("collect");
        oEnc.OMaddPageRef("delete_request");
        oEnc.OMaddPageRef("destroy_device");
        oEnc.OMaddPageRef("disable_connector");
        oEnc.OMaddPageRef("disable_external");
        oEnc.OMaddPageRef("disable_input");
        oEnc.OMaddPageRef("disable_input_recovery");
        oEnc.OMaddPageRef("disable_output");
        oEnc.OMaddPageRef("disable_output_recovery");
        oEnc.OMaddPageRef("disable_queue");
        oEnc.OMaddPageRef("disable_timer");
        oEnc.OMaddPageRef("display_buffer_info");
        oEnc.OMaddPageRef("display_callback_list");
        oEnc.OMaddPageRef("display_device_callbacks");
        oEnc.OMaddPageRef("display_device_counts");
        oEnc.OMaddPageRef("display_device_info");
        oEnc.OMaddPageRef("display_device_meters");
        oEnc.OMaddPageRef("display_enc_page_info");
        oEnc.OMaddPageRef("display_enc_page_meters");
        oEnc.OMaddPageRef("display_env");
        oEnc.OMaddPageRef("list_envs");
        oEnc.OMaddPageRef("display_events");
        oEnc.OMaddPageRef("display_expiration_date");
        oEnc.OMaddPageRef("display_external_info");
        oEnc.OMaddPageRef("display_log_info");
        oEnc.OMaddPageRef("display_io_info");
        oEnc.OMaddPageRef("display_io_meters");
        oEnc.OMaddPageRef("display_object_store");
        oEnc.OMaddPageRef("display_memory_info");
        oEnc.OMaddPageRef("display_peer_info");
        oEnc.OMaddPageRef("display_process_info");
        oEnc.OMaddPageRef("display_uptime");
        oEnc.OMaddPageRef("display_queue_info");
        oEnc.OMaddPageRef("display_requests");
        oEnc.OMaddPageRef("display_timer_info");
        oEnc.OMaddPageRef("display_version_info");
        oEnc.OMaddPageRef("drop_queue");
        oEnc.OMaddPageRef("enable_connector");
        oEnc.OMaddPageRef("enable_external");
        oEnc.OMaddPageRef("enable_input");
        oEnc.OMaddPageRef("enable_input_recovery");
        oEnc.OMaddPageRef("enable_output");
        oEnc.OMaddPageRef("enable_output_recovery");
        oEnc.OMaddPageRef("enable_queue");
        oEnc.OMaddPageRef("enable_timer");
        oEnc.OMaddPageRef("finalize");
        oEnc.OMaddPageRef("flush_cache");
        oEnc.OMaddPageRef("help");
        oEnc.OMaddPageRef("insert_into_broadcast_list");
        oEnc.OMaddPageRef("list_broadcast_devices");
        oEnc.OMaddPageRef("list_devices");
        oEnc.OMaddPageRef("list_enc");
        oEnc.OMaddPageRef("list_threads");
        oEnc.OMaddPageRef("open_async_client");
        oEnc.OMaddPageRef("open_device");
        oEnc.OMaddPageRef("remove_device");
        oEnc.OMaddPageRef("remove_enc");
        oEnc.OMaddPageRef("remove_from_broadcast_list");
        oEnc.OMaddPageRef("remove_package_from_enc");
        oEnc.OMaddPageRef("remove_page_ref");
        oEnc.OMaddPageRef("reopen_log");
        oEnc.OMaddPageRef("reset_device_meters");
        oEnc.OMaddPageRef("reset_io_meters");
        // run_page is also the target onto which OMaddAlias and addAdminClnt map alias names.
        oEnc.OMaddPageRef("run_page");
        oEnc.OMaddPageRef("send_broadcast_data");
        oEnc.OMaddPageRef("send_device_data");
        oEnc.OMaddPageRef("queue_data");
        oEnc.OMaddPageRef("set_device_aka");
        oEnc.OMaddPageRef("set_device_category");
        oEnc.OMaddPageRef("set_device_enc");
        oEnc.OMaddPageRef("set_device_related_name");
        oEnc.OMaddPageRef("set_env");
        oEnc.OMaddPageRef("set_group_name");
        oEnc.OMaddPageRef("set_unique_name");
        oEnc.OMaddPageRef("set_synch_timeout");
        oEnc.OMaddPageRef("shutdown");
        oEnc.OMaddPageRef("toggle_cacheable");
        oEnc.OMaddPageRef("toggle_logging");
        oEnc.OMaddPageRef("toggle_recovery");
        oEnc.OMaddPageRef("unset_device_aka");
        oEnc.OMaddPageRef("unset_device_category");
        oEnc.OMaddPageRef("unset_device_enc");
        oEnc.OMaddPageRef("unset_device_related_name");
        oEnc.OMaddPageRef("unset_env");
        oEnc.OMaddPageRef("unset_group_name");
        oEnc.OMaddPageRef("add_alias");
        oEnc.OMaddPageRef("remove_alias");
        oEnc.OMaddPageRef("list_aliases");
        oEnc.OMaddPageRef("set_io_device_remote_info");
        oEnc.OMaddPageRef("display_hosts_black_list");
        oEnc.OMaddPageRef("delete_from_hosts_black_list");
        oEnc.OMaddPageRef("clear_hosts_black_list");
        oEnc.OMaddPageRef("set_trace_rollover_bytes");
        oEnc.OMaddPageRef("set_trace_rollover_lines");
        oEnc.OMaddPageRef("set_trace_file");
        oEnc.OMaddPageRef("unset_trace_file");
        oEnc.OMaddPageRef("log_msg");
        oEnc.OMaddPageRef("trace_msg");
        oEnc.OMaddPageRef("toggle_tracing_logging");
    }

    /// <summary>
    /// Registers the built-in callback names that createCB can resolve from the callbacks
    /// encyclopaedia.
    /// </summary>
    protected void setCallBackList(OMEnc oEnc)
    {
        // The names registered here include the constants above, so the callbacks that init names
        // (connector, timers, admin, salvager, broadcast) can be loaded before any device is
        // added.
        oEnc.OMaddPageRef(ADMIN_FINISH_OPEN_CALLBACK);
        oEnc.OMaddPageRef("broadcast_stream_callback");
        oEnc.OMaddPageRef("call_collector_callback");
        oEnc.OMaddPageRef(CONNECTOR_CALLBACK);
        oEnc.OMaddPageRef("delay_callback");
        oEnc.OMaddPageRef("busy_callback");
        oEnc.OMaddPageRef("dump_stream_callback");
        oEnc.OMaddPageRef("dump_nm_callback");
        oEnc.OMaddPageRef("finish_open_client_callback");
        oEnc.OMaddPageRef("open_close_error_callback");
        oEnc.OMaddPageRef("finish_open_fail_callback");
        oEnc.OMaddPageRef(LOG_TIMER_CALLBACK);
        oEnc.OMaddPageRef(PROC_TIMER_CALLBACK);
        oEnc.OMaddPageRef("null_pointer_callback");
        oEnc.OMaddPageRef("null_stream_callback");
        oEnc.OMaddPageRef("parse_and_redirect_callback");
        oEnc.OMaddPageRef("print_timer_callback");
        oEnc.OMaddPageRef("redirect_queue_callback");
        oEnc.OMaddPageRef("redirect_stream_callback");
        // request_handler_callback is the class to which OMsendRequest casts a device's callback.
        oEnc.OMaddPageRef("request_handler_callback");
        oEnc.OMaddPageRef(SALVAGER_CALLBACK);
        oEnc.OMaddPageRef(BROADCAST_CALLBACK);
        oEnc.OMaddPageRef("silent_nm_callback");
        oEnc.OMaddPageRef(ADMIN_CALLBACK);
        oEnc.OMaddPageRef("standard_admin_nm_callback");
        oEnc.OMaddPageRef("start_close_client_callback");
        oEnc.OMaddPageRef("tell_tale_callback");
        oEnc.OMaddPageRef("exception_timer_callback");
        oEnc.OMaddPageRef("exception_stream_callback");
        oEnc.OMaddPageRef("exception_nm_callback");
        oEnc.OMaddPageRef("status_callback");
    }
}


}
