/*
 * Page handler that enables every watch on the stream engine that getEngine resolves from the
 * request message.
 */
using System.Collections;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class enable_all_watches : OmneStreamEnginePage
	{
		//  ----< constructor >------------------------------------------------

		public enable_all_watches() : base()
		{
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			IList oWatchList = getEngine (oVerse, oReadNM).getWatchList();
			// Calls WatchInfo.enable on each watch directly, whereas enable_watch goes through the
			// engine's enableWatch method.
			for (int i=0; i<oWatchList.Count; i++)
			{
				((WatchInfo) oWatchList [i]).enable();
			}
		}
	}
}
