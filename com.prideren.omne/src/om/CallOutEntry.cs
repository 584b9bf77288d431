/*
 * Holds one scheduled callout as an immutable record: the absolute wake time in milliseconds since
 * the Unix epoch, the object to notify, an opaque context passed on to the handler, and whether
 * the handler runs on its own thread or on the scheduler thread.
 */
using System;

using com.prideren.omne;

namespace com.prideren.omne.om
{
    public class CallOutEntry
    {
        internal long WakeTime
        {
            get
            {
                return PRI_lWakeTime;
            }
        }

        internal object Object
        {
            get
            {
                return PRI_oObj;
            }
        }

        internal object Context
        {
            get
            {
                return PRI_oContext;
            }
        }

        internal CallOutEntry(long lWakeTime,
                              object       oObj,
                              object       oContext,
                              bool       bHandleAsync)
        {
            PRI_lWakeTime = lWakeTime;
            PRI_oObj = oObj;
            PRI_oContext = oContext;
            PRI_bHandleAsync = bHandleAsync;
        }

        /// <summary>
        /// OMCallOut.dispatch reads this flag to choose between starting an EventHandler thread and
        /// calling handle inline.
        /// </summary>
        internal bool handleAsync()
        {
            return PRI_bHandleAsync;
        }

        private long PRI_lWakeTime;

        private object PRI_oObj;

        private object PRI_oContext;

        private bool PRI_bHandleAsync;
    }
}
