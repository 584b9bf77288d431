/*
 * Flushes the cache of the encyclopaedia whose name is given in the required MNM_ENC_NAME field.
 * No help string is set and no reply text is written.
 */
namespace com.prideren.omne.pages
{
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;

	public class flush_cache : OMPage
	{
		public flush_cache()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			string sEncName = OMPage.getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);
			oVerse.OMgetEnc(sEncName).OMflushCache();
		}
	}
}
