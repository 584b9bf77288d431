/*
 * Page handler that enables one watch, chosen by its zero-based position in the engine's watch
 * list, with the position read from the request message.
 */
using System.Collections;
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class enable_watch : OmneStreamEnginePage
	{
		//  ----< constructor >------------------------------------------------

		public enable_watch() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_INDEX_FIELD 1 data + \n");
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oOse = getEngine (oVerse, oReadNM);
			int iIdx = OMPage.getParamInt (oReadNM, 53005);

			IList oWatchList = oOse.getWatchList();
			// An index outside 0 to Count-1 fails with error 6 before the lookup. For example,
			// with three watches, index 3 is rejected.
			if (iIdx<0 || iIdx >= oWatchList.Count)
			{
				throw OMErrors.OMcreate (6, this, "enable_watch");
			}
			oOse.enableWatch ((WatchInfo) oWatchList [iIdx]);
		}
	}
}
