/*
 * Counts insertions, deletions and activations for an OMCallOut. The counters are plain longs with
 * no locking of their own; OMCallOut increments them only while holding its instance lock. OMreset
 * zeroes all three and then runs the base reset.
 */
namespace com.prideren.omne.om
{
    public class OMCallOutMeters : OMMeters
    {
        public OMCallOutMeters()
        {
            PRI_lInsertions = 0;
            PRI_lDeletions = 0;
            PRI_lActivations = 0;
        }

		public virtual void OMincInsertions()
        {
            ++PRI_lInsertions;
        }

        public virtual void OMincDeletions()
        {
            ++PRI_lDeletions;
        }

        public virtual void OMincActivations()
        {
            ++PRI_lActivations;
        }

        public virtual long OMgetInsertions()
        {
            return PRI_lInsertions;
        }

        public virtual long OMgetDeletions()
        {
            return PRI_lDeletions;
        }

        public virtual long OMgetActivations()
        {
            return PRI_lActivations;
        }

        /// <summary>
        /// Zeroes these counters before delegating, so the base class's own reset still runs.
        /// </summary>
        public override void OMreset()
        {
            PRI_lInsertions = 0;
            PRI_lDeletions = 0;
            PRI_lActivations = 0;

            base.OMreset();
		}

		private long PRI_lInsertions;

		private long PRI_lDeletions;

		private long PRI_lActivations;
    }
}
