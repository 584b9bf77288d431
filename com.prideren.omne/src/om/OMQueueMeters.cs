using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Counts of messages and bytes put into a queue device and taken out of it; the difference
    /// is what is waiting.
    /// </summary>
    public class OMQueueMeters : OMMeters
    {
        protected internal long PRO_lQueued;
        protected internal long PRO_lConsumed;
        protected internal long PRO_lBytesQueued;
        protected internal long PRO_lBytesConsumed;

        public OMQueueMeters()
        {
        }

        public virtual long OMgetQueued()
        {
            return PRO_lQueued;
        }

        public virtual long OMgetConsumed()
        {
            return PRO_lConsumed;
        }

        public virtual long OMgetBytesQueued()
        {
            return PRO_lBytesQueued;
        }

        public virtual long OMgetBytesConsumed()
        {
            return PRO_lBytesConsumed;
        }

        protected internal virtual void incQueued(long lBytes)
        {
            lock (this)
            {
                PRO_lQueued++;
                PRO_lBytesQueued += lBytes;
            }
        }

        protected internal virtual void incConsumed(long lBytes)
        {
            lock (this)
            {
                PRO_lConsumed++;
                PRO_lBytesConsumed += lBytes;
            }
        }
    }
}
