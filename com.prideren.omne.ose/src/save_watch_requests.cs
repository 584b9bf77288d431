/*
 * Handles a page request that saves the engine's watches to a file, limited to one kind of watch.
 * The optional type parameter picks image, updates or both, and the chosen code goes with the file
 * name to the engine's saveWatches.
 */
using System;

using OMErrors = com.prideren.omne.om.OMErrors;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;

namespace com.prideren.omne.ose
{
	public class save_watch_requests : OmneStreamEnginePage
	{

		public save_watch_requests() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 <stream_engine> MNM_FILE_NAME 1 <file> [MNM_GENERIC_PARAMETER 1 <image|updates|both>] + \n");
		}

		public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
			string sFile = OMPage.getParam(oReadNM, 30000);
			string sType = OMPage.getOptParam(oReadNM, 24000);
			
			int iType;
			// A missing or empty type defaults to 3, the same as "both". Any text other than the
			// three names raises error 6 before anything is saved.
			if (OMPage.empty(sType))
				iType = 3;
			else if (sType.CompareTo("image") == 0)
				iType = 1;
			else if (sType.CompareTo("updates") == 0)
				iType = 2;
			else if (sType.CompareTo("both") == 0)
				iType = 3;
			else
				throw OMErrors.OMcreate(6, this, "save_watch_requests");

			oSe.saveWatches(sFile, iType);
		}
	}
}
