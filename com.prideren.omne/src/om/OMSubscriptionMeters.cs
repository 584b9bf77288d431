using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Counts of an OMSubscriptions: sets added and removed, messages matched, and of those the
    /// ones that found something and the ones that found nothing.
    /// </summary>
    public class OMSubscriptionMeters : OMPrimal
    {
        protected internal long PRO_lAdditions;
        protected internal long PRO_lRemovals;
        protected internal long PRO_lMatches;
        protected internal long PRO_lGoodMatches;
        protected internal long PRO_lBadMatches;

        public virtual long OMgetAdditions()
        {
            return PRO_lAdditions;
        }

        public virtual long OMgetRemovals()
        {
            return PRO_lRemovals;
        }

        public virtual long OMgetMatches()
        {
            return PRO_lMatches;
        }

        public virtual long OMgetGoodMatches()
        {
            return PRO_lGoodMatches;
        }

        public virtual long OMgetBadMatches()
        {
            return PRO_lBadMatches;
        }
    }
}
