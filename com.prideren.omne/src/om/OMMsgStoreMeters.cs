/*
 * Extends the store meters with a count of deleted records, which OMreset clears along with the
 * inherited counters.
 */
namespace com.prideren.omne.om
{
	public class OMMsgStoreMeters:OMStoreMeters
	{
		protected internal long    PRO_lDeletions;
		public OMMsgStoreMeters()
		{
			initMsgStoreMeters();
		}
		/// <summary>
		/// Raised once for each record that OMdelRec actually invalidates.
		/// </summary>
		public virtual void OMincDeletions()
		{
			PRO_lDeletions++;
		}
		
		public virtual long OMgetDeletions()
		{
			return (PRO_lDeletions);
		}
		
		public override void  OMreset()
		{
			PRO_lDeletions = 0;
			base.OMreset();
		}
		
		protected internal virtual void  initMsgStoreMeters()
		{
			PRO_lDeletions = 0;
		}
	}
}
