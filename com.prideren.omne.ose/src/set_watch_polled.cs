/*
 * Handles a page request that puts one watch into polled mode, chosen by its position in the
 * engine's watch list.
 */
using System;

using OMErrors = com.prideren.omne.om.OMErrors;
using OMField = com.prideren.omne.om.OMField;
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;
using System.Collections;

namespace com.prideren.omne.ose
{
	public class set_watch_polled : OmneStreamEnginePage
	{

		public set_watch_polled() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data + \n");
		}

		public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
			
			int i = OMPage.getParamInt(oReadNM, 53005);
			
			IList oList = oSe.getWatchList();
			// The index from field 53005 is checked against the list fetched just above. With
			// three watches, only 0 to 2 are accepted, and -1 or 3 raises error 6.
			if (i < 0 || i >= oList.Count)
				throw OMErrors.OMcreate(6, this, "set_watch_polled");

			// Goes through the engine rather than calling setPolled on the watch directly.
			oSe.setPolled((WatchInfo) oList[i]);
		}
	}
}
