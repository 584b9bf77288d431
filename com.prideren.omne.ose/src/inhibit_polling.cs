/*
 * Page handler that inhibits polling on the stream engine resolved from the request message, by
 * calling its inhibitPolling method.
 */
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class inhibit_polling : OmneStreamEnginePage
	{
		//  ----< constructor >------------------------------------------------

		public inhibit_polling() : base()
		{
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			getEngine (oVerse, oReadNM).inhibitPolling();
		}
	}
}
