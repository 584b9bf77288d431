/*
 * Pairs one record's bytes with its record number, as the store's first and next record fetches
 * return them.
 */
namespace com.prideren.omne.om
{
	public class OMMsgStoreEntry:OMPrimal
	{
		private OMByteBuffer    PRI_oBuf;
		private long            PRI_lRec;
		protected internal OMMsgStoreEntry(OMByteBuffer oBuf, long lRec)
		{
			// Held by reference, so the store's next fetch, which reuses this buffer, overwrites
			// these bytes.
			PRI_oBuf = oBuf;
			PRI_lRec = lRec;
		}
		
		public OMByteBuffer OMgetBuf()
		{
			return (PRI_oBuf);
		}
		
		public long OMgetRecNum()
		{
			return (PRI_lRec);
		}
	}
}
