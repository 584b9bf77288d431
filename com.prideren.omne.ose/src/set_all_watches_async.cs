/*
 * Handles a page request that switches every watch the engine currently lists to async mode, one
 * WatchInfo at a time from getWatchList.
 */
using System.Collections;

using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.ose
{
	public class set_all_watches_async : OmneStreamEnginePage
	{
		public set_all_watches_async() : base()
		{
		}

		public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
			IList oList = oSe.getWatchList();
			
			for (int x = 0; x < oList.Count; x++)
			{
				WatchInfo oInfo = (WatchInfo) oList[x];
				// Called on the watch itself rather than through the engine's setAsync, which
				// set_watch_async uses.
				oInfo.setAsync();
			}
		}
	}
}
