/*
 * Handles a page request that saves the engine's watches to the file named in the request. It
 * calls the one-argument saveWatches, so unlike save_watch_requests it passes no type code.
 */
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;

namespace com.prideren.omne.ose
{
	public class save_watches : OmneStreamEnginePage
	{

		public save_watches() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 <stream_engine> MNM_FILE_NAME 1 <file>\n");
		}

		public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
			string sFile = OMPage.getParam(oReadNM, 30000);
			oSe.saveWatches(sFile);
		}

	}
}
