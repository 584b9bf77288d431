/*
 * Runs one resolver request against several servers at once and keeps the first success.
 * LbiCtxt.runTask starts one background thread per address in oInput. Each thread runs an LbTask
 * (location broker resolve, update or delete) or a DsTask (domain server lookup), and runTask then
 * blocks on the rendezvous oRvd, with or without a time limit. Each worker locks the shared
 * LbiCtxt, lets only the first success store its result and set iState to complete, counts itself
 * in iCounter, and signals oRvd once readyToSignal holds. A TaskState shared by the workers of one
 * call records skipped blacklisted hosts and how many servers were actually tried.
 */
using System;
using System.Collections;
using System;
using System.Text;
using System.Threading;
namespace com.prideren.omne.om
{
  using System;
  using com.prideren.omne;

  /// <summary>
  /// Shared context for one fan-out. Workers read their inputs from it and write oDvAddr, oLbList,
  /// iState and iCounter while holding a lock on this instance, and runTask takes the same lock to
  /// read the outcome.
  /// </summary>
  class LbiCtxt
  {
    /// <summary>
    /// Task codes passed to runTask. The three-argument overload starts workers only for LB_RES,
    /// LB_DEL and DS, and the four-argument overload only for LB_UPD.
    /// </summary>
    public const int LBI_TASK_NONE = 1;
    public const int LBI_TASK_LB_RES = 2;
    public const int LBI_TASK_LB_UPD = 3;
    public const int LBI_TASK_LB_DEL = 4;
    public const int LBI_TASK_DS = 5;

    /// <summary>
    /// Values of iState. The first successful worker sets COMPLETE, and any later worker that sees
    /// it leaves the stored result alone.
    /// </summary>
    public const int LBI_STATE_CREATED = 1;
    public const int LBI_STATE_RUNNING = 2;
    public const int LBI_STATE_COMPLETE = 3;

    internal OMResolver oResolver;
    internal OMRendezvous oRvd;
    /// <summary>
    /// Address stored by the winning resolve worker. A winning update or delete worker writes null
    /// here, because those modes never assign their local address.
    /// </summary>
    internal OMAddress oDvAddr;
    // Location brokers in a domain list
    internal IList oLbList;
    /// <summary>
    /// Server addresses to contact, one worker thread per entry; each worker reads only the entry
    /// at its own index.
    /// </summary>
    internal IList oInput;
    /// <summary>
    /// A value above zero is passed to the timed rendezvous wait; zero or less makes runTask wait
    /// with no limit.
    /// </summary>
    internal long lTimeOut;
    internal int iTask;
    internal string sProxy;
    /// <summary>
    /// Read and written only under a lock on this object.
    /// </summary>
    internal int iState;
    /// <summary>
    /// Every LbTask parses sInput1 as an address before choosing its mode, so it must parse in
    /// update and delete mode too. It is also the first argument of the update, delete and domain
    /// requests; sInput2 is the second argument of the update request.
    /// </summary>
    internal string sInput1;
    internal string sInput2;
    /// <summary>
    /// Number of workers that have finished, successful or not, incremented under the lock in each
    /// worker's finally block.
    /// </summary>
    internal int iCounter;
    internal bool bTimedOut;

    /// <summary>
    /// Proxy host and port handed unchanged to every OMClientStream the workers open.
    /// </summary>
    internal int iProxyPort;

    // constructor

    internal LbiCtxt(OMResolver oResolver, long lTimeOut, IList oInput, string sProxyAddr, int iProxyPort) {
      this.oResolver = oResolver;
      this.lTimeOut = lTimeOut;
      this.oInput = oInput;
      this.sProxy = sProxyAddr;
      this.iProxyPort = iProxyPort;
      iState = LBI_STATE_CREATED;
      oRvd = new OMRendezvous();
      oLbList = new ArrayList();
      bTimedOut = false;
    }


    // methods

    internal bool timedOut() {
      return bTimedOut; // this is set in runTask iff oRvd timed out
    }



    /// <summary>
    /// Example: with three addresses and LB_RES, three threads start. If the second replies first,
    /// it stores its address, sets COMPLETE and signals, and runTask returns true while the other
    /// two may keep running and only raise iCounter. If all three fail, iCounter reaches 3, the
    /// rendezvous is signalled, and runTask returns false because iState never became COMPLETE.
    /// </summary>
    internal bool runTask(int iTask, string sInput, TaskState oState) {
      // if oInput is empty, we are done
      if (oInput.Count == 0) return false;

      // start the appropriate number of threads;
      // set number of threads to complete;
      // return result.
      this.iTask = iTask;
      // Stored before any thread starts, because workers read sInput1 from the context rather than
      // receiving it.
      sInput1 = sInput;

      int i;

      // Each worker gets its own index into oInput. Background threads do not keep the process
      // alive if they are still running after a timeout.
      if (iTask == LBI_TASK_LB_RES) {
          for (i = 0; i < oInput.Count; i++) {
          Thread oProc = new Thread(new ThreadStart(new LbTask(this, LbTask.LB_TASK_MODE_RES, i, oState).Run)) {
            Name = "lb task"
          };
          // Registered in the process group here; each worker removes itself at the end of its
          // finally block.
          OMMisc.OMaddToProcGroup(oProc);
          oProc.Priority = OMTags.DEFAULT_PRIORITY;
          oProc.IsBackground = true;
          oProc.Start();
        }
      }
      else if (iTask == LBI_TASK_LB_DEL) {
        for (i = 0; i < oInput.Count; i++) {
          Thread oProc = new Thread(new ThreadStart(new LbTask(this, LbTask.LB_TASK_MODE_DEL, i, oState).Run)) {
            Name = "lb task"
          };
          OMMisc.OMaddToProcGroup(oProc);
          oProc.Priority = OMTags.DEFAULT_PRIORITY;
          oProc.IsBackground = true;
          oProc.Start();
        }
      }

      else if (iTask == LBI_TASK_DS) {
        for (i = 0; i < oInput.Count; i++) {
          Thread oProc = new Thread(new ThreadStart(new DsTask(this, i, oState).Run)) {
            Name = "ds task"
          };
          OMMisc.OMaddToProcGroup(oProc);
          oProc.Priority = OMTags.DEFAULT_PRIORITY;
          oProc.IsBackground = true;
          oProc.Start();
        }
      }

      // A timed wait that returns false sets bTimedOut, but the locked check below still returns
      // true if a worker completed meanwhile.
      if (lTimeOut > 0) {
        if (!oRvd.OMsignalTimed(OMTags.OM_LESS_THAN, 0, false, lTimeOut)) {
          bTimedOut = true;
        }
      } else {
        oRvd.OMsignal(OMTags.OM_LESS_THAN, 0, false);
      }

      // Read under the lock the workers use, so a result a worker stored is seen together with its
      // COMPLETE state.
      lock (this) {
        if (iState == LBI_STATE_COMPLETE) return true;
        else return false;
      } // sync
    } // method run



    /// <summary>
    /// Update variant: same fan-out and wait as the other overload, but it starts only LB_UPD
    /// workers, which send sInput1 and sInput2 in an update request.
    /// </summary>
    internal bool runTask(int iTask, string sInput1, string sInput2, TaskState oState) {
      // if oInput is empty, we are done
      if (oInput.Count == 0) return false;

      // start the appropriate number of threads;
      // set number of threads to complete;
      // return result.

      this.iTask = iTask;
      this.sInput1 = sInput1;
      this.sInput2 = sInput2;

      int i;

      if (iTask == LBI_TASK_LB_UPD) {
        for (i = 0; i < oInput.Count; i++) {
          Thread oProc = new Thread(new ThreadStart(new LbTask(this, LbTask.LB_TASK_MODE_UPD, i, oState).Run)) {
            Name = "lb task"
          };
          OMMisc.OMaddToProcGroup(oProc);
          oProc.Priority = OMTags.DEFAULT_PRIORITY;
          oProc.IsBackground = true;
          oProc.Start();
        }
      }

      if (lTimeOut > 0) {
        if (!oRvd.OMsignalTimed(OMTags.OM_LESS_THAN, 0, false, lTimeOut)) {
          bTimedOut = true;
        }
      } else {
        oRvd.OMsignal(OMTags.OM_LESS_THAN, 0, false);
      }

      lock (this) {
        if (iState == LBI_STATE_COMPLETE) return true;
        else return false;
      } // sync
    } // method run



    /// <summary>
    /// Called by workers while holding the lock on this context. It is true once every worker has
    /// reported or any one has succeeded, and that is when the waiter in runTask may be released.
    /// </summary>
    internal bool readyToSignal() {
      return (iCounter == oInput.Count || iState == LBI_STATE_COMPLETE);
    }
  } // class LbiCtxt

  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------

  class LbTask
  {
    /// <summary>
    /// Mode fixed per worker by runTask; it selects which broker request Run sends.
    /// </summary>
    public const int LB_TASK_MODE_RES = 1;
    public const int LB_TASK_MODE_UPD = 2;
    public const int LB_TASK_MODE_DEL = 3;

    LbiCtxt PRI_oCtxt;
    int PRI_iMode;
    int PRI_iIndex;
    TaskState PRI_oState;


    // constructor

    internal LbTask(LbiCtxt oCtxt, int iMode, int iIndex, TaskState oState) {
      PRI_oCtxt = oCtxt;
      PRI_iMode = iMode;
      PRI_iIndex = iIndex;
      PRI_oState = oState;
    }


    // methods
    internal void Run() {

      OMClientStream oStream = null;
      OMAddress oLbAddr = null, oResource = null, oDvAddr;
      OMResolver oResolver;
      bool resolved = false;
      bool bTrace = false;
      oResolver = PRI_oCtxt.oResolver;

      oDvAddr = null;
      oStream = null;
      oLbAddr = null;

      resolved = false;
      bTrace = oResolver.isTraced();

      if (bTrace) {
        OMMisc.OMtrace("running lb task " + PRI_iIndex.ToString());
      }

      try {
        // Parsed in every mode, so an unparsable sInput1 makes the worker fail before it contacts
        // its server.
        oResource = OMResolver.parseAddr(PRI_oCtxt.sInput1);
        oLbAddr = (OMAddress)PRI_oCtxt.oInput[PRI_iIndex];

        // A blacklisted host is recorded in TaskState, and the throw jumps to the finally block,
        // so the worker still counts toward iCounter and the waiter still gets every report.
        if (OMMisc.OMisInHostsBlackList(oLbAddr.OMgetMachine())) {
          PRI_oState.add(oLbAddr.OMgetMachine());

          if (bTrace) {
            OMMisc.OMtrace("lb task ignoring blacklisted " + oLbAddr.OMgetMachine() + ":" + oLbAddr.OMgetPort().ToString());
          }

          throw OMErrors.OMcreate(OMStat.OM_INV_ARG, this, "OMResolver");
        }

        // Counted only for servers that pass the blacklist check, which is what
        // TaskState.unreachable tests.
        PRI_oState.incLb();

        if (bTrace) {
          OMMisc.OMtrace("lb task " + PRI_iIndex.ToString() + " connecting to "
            + oLbAddr.OMgetMachine() + ":" + oLbAddr.OMgetPort().ToString());
        }

        oStream = new OMClientStream(oLbAddr.OMgetMachine(), oLbAddr.OMgetPort(),
            PRI_oCtxt.sProxy, PRI_oCtxt.iProxyPort, "location broker", (string)null, OMTags.OM_AUTH_NONE, OMTags.OM_ENCODED_BIN);

        // Only a server that answers the ping gets a request; otherwise resolved stays false.
        if (oResolver.ping(oStream)) {
          if (PRI_iMode == LB_TASK_MODE_RES) {
                // resolved becomes true whenever resolveWithBroker returns without throwing,
                // whatever address it gives back.
                oDvAddr = oResolver.resolveWithBroker(oStream, oResource);
                resolved = true;
            } else if (PRI_iMode == LB_TASK_MODE_UPD) {
                oResolver.sendUpdateReq(oStream, PRI_oCtxt.sInput1, PRI_oCtxt.sInput2);
                // Update and delete count as success only when the broker's response parses as
                // positive.
                if (oResolver.parseResp(oResolver.recvMLBResponse(oStream))) {
                    resolved = true;
                }
            } else if (PRI_iMode == LB_TASK_MODE_DEL) {
                oResolver.sendDeleteReq(oStream, PRI_oCtxt.sInput1);
                if (oResolver.parseResp(oResolver.recvMLBResponse(oStream))) {
                    resolved = true;
                }
            }
        }
      } catch (Exception) {
      } finally {
        // Every outcome reaches this block, including exceptions dropped by the empty catch above.
        lock (PRI_oCtxt) {

          if (PRI_oCtxt.iState != LbiCtxt.LBI_STATE_COMPLETE) {
            // In update and delete mode the local oDvAddr is still null here, so the context's
            // address is cleared.
            if (resolved) {

              //-- decide whether it was successful.
              //-- if yes, record the winning address.

              PRI_oCtxt.oDvAddr = oDvAddr;
              PRI_oCtxt.iState = LbiCtxt.LBI_STATE_COMPLETE;

              if (bTrace) {
                OMMisc.OMtrace("lb task to " + oLbAddr.OMgetMachine() + ":" + oLbAddr.OMgetPort().ToString()
                  + " completed by " + PRI_iIndex.ToString());
              }
            }
          }

          // Counted in the same locked step as the result check, so readyToSignal sees both the
          // new count and any COMPLETE state.
          PRI_oCtxt.iCounter++;

          if (PRI_oCtxt.readyToSignal()) {
            PRI_oCtxt.oRvd.OMsignal(OMTags.OM_EQUAL_TO, 1, true);
          }

        } // synchr

        // The stream is released after the lock is left, so closing it does not delay other
        // workers.
        oResolver.extinguish(oStream);
        if (bTrace) {
          OMMisc.OMtrace("finished lb task " + PRI_iIndex.ToString());
        }
        OMMisc.OMremoveFromProcGroup(System.Threading.Thread.CurrentThread);
      } // finally
    } // method run


  } // class LbTask

  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------

  class DsTask
  {

    LbiCtxt PRI_oCtxt;
    int PRI_iIndex;
    TaskState PRI_oState;


    // constructor

    internal DsTask(LbiCtxt oCtxt, int iIndex, TaskState oState) {
      PRI_oCtxt = oCtxt;
      PRI_iIndex = iIndex;
      PRI_oState = oState;
    }


    // methods
    internal void Run() {

      OMClientStream oStream = null;
      OMAddress oDsAddr = null;
      OMResolver oResolver;
      // Each worker fills its own list, so a failing worker's partial entries never reach the
      // context; only the winner's list replaces oLbList.
      IList oList = new ArrayList();
      bool resolved = false;
      bool bTrace = false;

      oResolver = PRI_oCtxt.oResolver;

      oStream = null;
      oDsAddr = null;

      resolved = false;
      bTrace = oResolver.isTraced();

      if (bTrace) {
        OMMisc.OMtrace("running ds task " + PRI_iIndex.ToString());
      }

      try {
        oDsAddr = (OMAddress)PRI_oCtxt.oInput[PRI_iIndex];

        // Same skip as in LbTask: record the host, then throw straight into the finally block so
        // the worker is still counted.
        if (OMMisc.OMisInHostsBlackList(oDsAddr.OMgetMachine())) {
          PRI_oState.add(oDsAddr.OMgetMachine());

          if (bTrace) {
            OMMisc.OMtrace("ds task ignoring blacklisted " + oDsAddr.OMgetMachine() + ":" + oDsAddr.OMgetPort().ToString());
          }

          throw OMErrors.OMcreate(OMStat.OM_INV_ARG, this, "OMResolver");
        }

        // Counts a domain server actually tried, for TaskState.unreachable.
        PRI_oState.incDs();

        if (bTrace) {
          OMMisc.OMtrace("ds task " + PRI_iIndex.ToString() + " connecting to "
            + oDsAddr.OMgetMachine() + ":" + oDsAddr.OMgetPort().ToString());
        }
                oStream = new OMClientStream(oDsAddr.OMgetMachine(), oDsAddr.OMgetPort(),
                    PRI_oCtxt.sProxy, PRI_oCtxt.iProxyPort, "domain server", (string)null, OMTags.OM_AUTH_NONE, OMTags.OM_ENCODED_BIN);
        if (oResolver.ping(oStream)) {
          oResolver.sendDomainReq(oStream, PRI_oCtxt.sInput1);
          oResolver.parseDomainResp(oResolver.recvDMNResponse(oStream), oList);
          // Set once the domain response has been parsed into oList without throwing.
          resolved = true;
        }
      } catch (Exception) {
      } finally {
        lock (PRI_oCtxt) {

          if (PRI_oCtxt.iState != LbiCtxt.LBI_STATE_COMPLETE) {

            if (resolved) {

              //-- decide whether it was successful.
              //-- if yes, record the winning address.

              PRI_oCtxt.oLbList = oList;
              // Only the first successful worker reaches this; later ones find COMPLETE and keep
              // the first list.
              PRI_oCtxt.iState = LbiCtxt.LBI_STATE_COMPLETE;

              if (bTrace) {
                OMMisc.OMtrace("ds task to " + oDsAddr.OMgetMachine() + ":" + oDsAddr.OMgetPort().ToString()
                  + " completed by " + PRI_iIndex.ToString());
              }
            }
          }

          PRI_oCtxt.iCounter++;

          if (PRI_oCtxt.readyToSignal()) {
            PRI_oCtxt.oRvd.OMsignal(OMTags.OM_EQUAL_TO, 1, true);
          }

        } // synchr

        oResolver.extinguish(oStream);

        if (bTrace) {
          OMMisc.OMtrace("finished ds task " + PRI_iIndex.ToString());
        }
        
        OMMisc.OMremoveFromProcGroup(System.Threading.Thread.CurrentThread);
      } // finally
    } // method run


  } // class DsTask


  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------
  //-----------------------------------------------------------------------

  class TaskState
  {

    // instance variables
    int iTask;
    /// <summary>
    /// Hosts skipped as blacklisted during one call, in the order workers hit them; duplicates are
    /// kept.
    /// </summary>
    IList oBlackedHosts;
    /// <summary>
    /// Servers tried after passing the blacklist check; the lock in each method keeps concurrent
    /// worker updates from being lost.
    /// </summary>
    int iLbCount;
    int iDsCount;


    // constructor
    internal TaskState(int iTask) {
      this.iTask = iTask;
      oBlackedHosts = new ArrayList();
    }


    // methods

    // increment counters

    public void incLb() {
      lock (this) {
        iLbCount++;
      } // sync
    } // method incLb


    public void incDs() {
      lock (this) {
        iDsCount++;
      } // sync
    } // method incDs

    // add to list of blacked out hosts

    public void add(string sHost) {
      lock (this) {
        oBlackedHosts.Add(sHost);
      } // sync
    } // method add

    // check whether any server could be contacted

    public bool unreachable() {
      // Example: two brokers that are both blacklisted leave both counts at 0, so this returns
      // true.
      lock (this) {
        if (iLbCount == 0 && iDsCount == 0) {
          return true;
        } else {
          return false;
        }
      } // sync
    } // method unreachable

    // if reached unreachable, prune black list

    public void prune() {
      lock (this) {

        // When the MML_TRACE_RESOLVER environment setting is on, the full state is traced before
        // pruning.
        if (OMMisc.OMisEnvYes("MML_TRACE_RESOLVER")) {
          OMMisc.OMtrace(this.ToString() + ", pruning...\n");
        }

        // Takes every host recorded in this call off the hosts blacklist.
        for (int i = 0; i < oBlackedHosts.Count; i++) {
          // true = after "CACHE_TIMEOUT" no longer black holed,
          // false = free immediately
          OMMisc.OMdeleteFromHostsBlackList((string)oBlackedHosts[i], false);
        }
      } // sync
    } // method prune

    // override objects printout

   
    public override string ToString() {
      // Lists the task code, both counters and each blacklisted host on its own line.
      StringBuilder oBuf;
      oBuf = new StringBuilder();
      oBuf.Append("\n");
      oBuf.Append("                  Task : " + iTask.ToString() + "\n");
      oBuf.Append("Location brokers tried : " + iLbCount.ToString() + "\n");
      oBuf.Append("  Domain servers tried : " + iDsCount.ToString() + "\n");
      for (int i = 0; i < oBlackedHosts.Count; i++) {
        oBuf.Append("     Black listed host : " + oBlackedHosts[i] + "\n");
      }
      return oBuf.ToString();
    } // method toString

  } // class TaskState
} // namespace
