/*
 * Page handler that turns on automatic resumption for the stream engine resolved from the request
 * message, by passing true to autoResumption.
 */
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class enable_auto_resumption : OmneStreamEnginePage
	{
		//  ----< constructor >------------------------------------------------

		public enable_auto_resumption() : base()
		{
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			getEngine (oVerse, oReadNM).autoResumption (true);
		}
	}
}
