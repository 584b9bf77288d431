/*
 * Schedules objects to be notified after a delay. OMinsert adds entries to a list kept sorted by
 * absolute wake time. When the new entry is due earliest, it interrupts the scheduler thread so
 * that thread recomputes its sleep. The Scheduler thread started in initCallOut calls generate,
 * which, under the instance lock, removes every due entry and refreshes the earliest wake time,
 * then dispatches the entries outside the lock, either inline or on a fresh EventHandler thread.
 * OMdelete removes a pending entry by object, using a position index kept in a hashtable or, when
 * duplicates are allowed, in an OMList.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using com.prideren.omne;

namespace com.prideren.omne.om 
{
    /// <summary> This class implements a performance-oriented callout thread. A single,
    /// special-purpose, separate thread is launched that maintains a callout queue.
    /// Entries that do not request asynchronous handling are processed on that
    /// special thread (``Scheduler``). Entries that do request asynchronous
    /// handling spin a new thread.
    /// </summary>
	public class OMCallOut : OMPrimal
    {
        public OMCallOut() : this(false)
		{
		}

        /// <summary>
        /// With bAllowDups false, inserting an object that is already pending throws error 8. With
        /// it true, the same object can be pending several times.
        /// </summary>
        public OMCallOut(bool bAllowDups) 
        {
            initCallOut(bAllowDups);
        }

        /// <summary>
        /// Earliest pending wake time in milliseconds since the Unix epoch, or Scheduler.FOREVER
        /// (-1) when nothing is pending. Scheduler.process reads it to size its sleep.
        /// </summary>
        protected internal virtual long WakeTime
        {
            get
            {
                return PRI_lWakeTime;
            }
        }

        /// <summary>
        /// lDelta is a delay in milliseconds from now and must not be negative. A closed instance
        /// or a null object throws error 11.
        /// </summary>
        public virtual void OMinsert(object oObj,
                            object oContext,
                            bool bHandleAsync,
                            long lDelta)
        {
            lock(this)
            {
                if (!PRI_bRunning)
                {
                    throw OMErrors.OMcreate(11, this, "OMinsert");
                }
                if (oObj == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMinsert");
                }
                if (lDelta < 0)
                {
                    throw OMErrors.OMcreate(6, this, "OMinsert");
                }

                int iPos;
                int iSize;
                // .NET ticks since the Unix epoch divided by 10000 give milliseconds; the delay is
                // added to that to get the absolute wake time.
                long lWakeTime =
                    ((DateTime.UtcNow.Ticks - 621355968000000000L) / 10000) +
                    lDelta;

                // Finds the first entry due strictly later. For wake times [100, 200, 200, 300]
                // and a new 200, the loop stops at index 3, so entries with equal times keep their
                // insertion order.
                for (iPos = 0, iSize = PRI_oEntryList.Count;
                    iPos < iSize;
                    iPos++)
                {
                    if (((CallOutEntry)PRI_oEntryList[iPos]).WakeTime >
                        lWakeTime)
                    {
                        break;
                    }
                }

                CallOutEntry oEntry =
                    new CallOutEntry(lWakeTime,
                                               oObj,
                                               oContext,
                                               bHandleAsync);
                if (PRI_bAllowDups)
                {
                    PRI_oEntryHash.OMadd(oObj, iPos);
                }
                else
                {
                    if (PRI_oEntryMap.Contains(oObj))
                    {
                        throw OMErrors.OMcreate(8, this, "OMinsert");
                    }
                    PRI_oEntryMap[oObj] = iPos;
                }
                PRI_oEntryList.Insert(iPos, oEntry);
                PRI_oMeters.OMincInsertions();
                // The index recorded above is only a hint, because later inserts and activations
                // move entries. This net count of insertions minus activations is added to it in
                // OMdelete to pick where the search starts; deletions do not change it.
                ++PRI_lShift;

                // -1 means no wake time is set, so any new entry becomes the earliest. The
                // interrupt wakes Scheduler from its sleep so it recalculates.
                if ((lWakeTime < PRI_lWakeTime) || (PRI_lWakeTime == -1))
                {
                    PRI_lWakeTime = lWakeTime;
                    PRI_oScheduler.Interrupt();
                }
            }
        }

        public virtual bool OMdelete(object oObj)
        {
            lock(this)
            {
                if (!PRI_bRunning)
                {
                    throw OMErrors.OMcreate(11, this, "OMdelete");
                }
                if (oObj == null)
                {
                    throw OMErrors.OMcreate(11, this, "OMdelete");
                }

                int      iSize;
                object i;
                
                if (PRI_bAllowDups)
                {
                    i = PRI_oEntryHash.OMremove(oObj, 0);
                }
                else
                {
                    i = PRI_oEntryMap[oObj];
                    PRI_oEntryMap.Remove(oObj);
                }

                // A missing index entry means the object is not pending, so false is returned
                // without touching the list.
                if (i == null)
                {
                    return false;
                }

                // The scan starts at the stored index plus the shift, clamped to the last element,
                // and walks backwards. It removes the first entry holding the same object
                // reference, and throws error 1010 if none is found even though the index had it.
                int x = (int)i + (int)PRI_lShift;

                iSize = PRI_oEntryList.Count;
                if (x > (iSize - 1))
                {
                    x = iSize - 1;
                }

                for (int iPos = x; iPos >= 0; iPos--)
                {
                    if (((CallOutEntry)PRI_oEntryList[iPos]).Object == oObj)
                    {
                        PRI_oEntryList.RemoveAt(iPos);
                        PRI_oMeters.OMincDeletions();
                        return true;
                    }
                }

                throw OMErrors.OMcreate(1010, this, "OMdelete");
            }
        }

        public bool OMisRunning()
        {
            return PRI_bRunning;
        }

        /// <summary>
        /// The flag is cleared before the interrupt so that Scheduler, on waking, sees OMisRunning
        /// false and leaves its loop. After that, OMinsert and OMdelete throw error 11.
        /// </summary>
        public void OMclose()
        {
            PRI_bRunning = false;

            lock (this)
            {
                PRI_oScheduler.Interrupt();
            }
        }

        public virtual void OMdump()
        {
            StringBuilder oBuf = new StringBuilder();
            OMdump(oBuf);
            Console.Out.WriteLine(oBuf.ToString());
        }

        public virtual void OMresetMeters()
        {
            PRI_oMeters.OMreset();
        }

        public virtual void OMdump(StringBuilder oBuf)
        {
            lock(this)
            {
                long lCurrent =
                    (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;

                oBuf.Append("<OMCallout> (" + GetHashCode() + ")\n");
                oBuf.Append(" Insertions : " +
                           PRI_oMeters.OMgetInsertions() + "\n");
                oBuf.Append("  Deletions : " +
                           PRI_oMeters.OMgetDeletions() + "\n");
                oBuf.Append("Activations : " +
                           PRI_oMeters.OMgetActivations() + "\n");
                if (PRI_bAllowDups)
                {
                    oBuf.Append(" Duplicates : allowed.\n\n");
                }
                else
                {
                    oBuf.Append(" Duplicates : not allowed.\n\n");
                }

                float lTimeLeft;
                CallOutEntry oEntry;

                for (int iPos = 0; iPos < PRI_oEntryList.Count; iPos++)
                {
                    oEntry = (CallOutEntry)PRI_oEntryList[iPos];
                    // Seconds until the entry fires, negative when overdue. For example, a wake
                    // time 5500 ms ahead prints 5.5.
                    lTimeLeft = (oEntry.WakeTime - lCurrent) / 1000f;
                    oBuf.Append("  Event # : " + iPos + "\n");
                    oBuf.Append("   Object : " + oEntry.Object + "\n");
                    oBuf.Append("Time left : " + lTimeLeft + " seconds\n");
                    if (oEntry.handleAsync())
                    {
                        oBuf.Append("  Handled : asynchronously.\n");
                    }
                    else
                    {
                        oBuf.Append("  Handled : synchronously.\n");
                    }
                    oBuf.Append("\n");
                }
            }
        }

        /// <summary>
        /// Due entries are collected under the lock but dispatched after it is released, so the
        /// lock is not held while handlers run.
        /// </summary>
        protected internal virtual void generate()
        {
            CallOutEntry        oEntry;
            IList         oList;
            long         lCurTime;
            int         iSize;
            int         iPos;

            lock (this)
            {
                lCurTime =
                    (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;
                for (iPos = 0, iSize = PRI_oEntryList.Count,
                oList = new ArrayList();
                     iPos < iSize; iPos++)
                {
                    oEntry = (CallOutEntry)PRI_oEntryList[iPos];
                    // Every entry is tested, not just a prefix. After a removal, the index steps
                    // back and the size is reread so that the element that slid into this slot is
                    // not skipped.
                    if (oEntry.WakeTime <= lCurTime)
                    {
                        PRI_oEntryList.RemoveAt(iPos);
                        if (PRI_bAllowDups)
                        {
                            PRI_oEntryHash.OMremove(oEntry.Object, 0);
                        }
                        else
                        {
                            PRI_oEntryMap.Remove(oEntry.Object);
                        }
                        PRI_oMeters.OMincActivations();
                        --PRI_lShift;
                        --iPos;
                        oList.Add(oEntry);
                        iSize = PRI_oEntryList.Count;
                    }
                }

                // Refreshes the earliest wake time from the new head of the sorted list, or sets
                // FOREVER when the list is empty.
                if (PRI_oEntryList.Count == 0)
                {
                    PRI_lWakeTime = Scheduler.FOREVER;
                }
                else
                {
                    oEntry = (CallOutEntry)PRI_oEntryList[0];
                    PRI_lWakeTime = oEntry.WakeTime;
                }
            }

            for (int i = 0; i < oList.Count; i++)
            {
                dispatch((CallOutEntry)oList[i]);
            }
        }

        /// <summary>
        /// Async entries get a new background thread named with a static counter. Sync entries run
        /// on the calling scheduler thread, with every exception swallowed so one handler cannot
        /// stop the ones after it.
        /// </summary>
        protected internal virtual void dispatch(CallOutEntry oEntry)
        {
            if (oEntry.handleAsync())
            {
                Thread oThread = new Thread(new ThreadStart(new EventHandler(this, oEntry).Run));
                oThread.Name = "event_handler:" + PRI_iAsyncHandler++;
                OMMisc.OMaddToProcGroup(oThread);
                oThread.Priority = OMTags.DEFAULT_PRIORITY;
                oThread.IsBackground = true;
                oThread.Start();
            }
            else
            {
                try
                {
                    handle(oEntry.Object, oEntry.Context);
                }
                catch (Exception)
                {}
            }
        }

        /// <summary>
        /// The pending object is cast to Observable and its notifyObservers receives the stored
        /// context. A failed cast is logged rather than thrown.
        /// </summary>
        protected internal virtual void handle(object oObj, object oContext)
        {
            try
            {
                ((Observable)oObj).notifyObservers(oContext);
            }
            catch (InvalidCastException e)
            {
                OMMisc.OMlog("Casting error : " + e);
            }
        }

        /// <summary>
        /// The scheduler starts with a FOREVER wake time and sleeps until the first OMinsert
        /// interrupts it. PRI_bRunning is set only after the thread has started.
        /// </summary>
        protected internal virtual void initCallOut(bool bAllowDups)
        {
            PRI_oMeters      = new OMCallOutMeters();

            PRI_lShift       = 0;
            PRI_lWakeTime    = Scheduler.FOREVER;

            PRI_oEntryList   = new ArrayList();
            PRI_bAllowDups   = bAllowDups;

            if (bAllowDups)
            {
                PRI_oEntryHash   = new OMList();
            }
            else
            {
                PRI_oEntryMap    = new Hashtable();
            }
            PRI_oScheduler   =
                new Thread(
                    new ThreadStart(new Scheduler(this).Run));
            PRI_oScheduler.Name = "event_table:" + PRI_iInstance++;
            OMMisc.OMaddToProcGroup(PRI_oScheduler);
            PRI_oScheduler.Priority = OMTags.CALLOUT_PRIORITY;
            PRI_oScheduler.Start();
            PRI_bRunning     = true;
        }

        private OMCallOutMeters PRI_oMeters;

        private long PRI_lWakeTime;

        private long PRI_lShift;

        private IList PRI_oEntryList;

        private System.Collections.IDictionary
         PRI_oEntryMap;

        private OMList PRI_oEntryHash;

        private Thread PRI_oScheduler;

        private bool PRI_bAllowDups;

        private bool PRI_bRunning;

        /// <summary>
        /// Static counters used only to give threads distinct names; they are shared by every
        /// instance.
        /// </summary>
        private static int PRI_iInstance;

        private static int PRI_iAsyncHandler;
    }
}
