/*
 * Page handler that enables tracing on the stream engine resolved from the request message, using
 * an integer parameter from that message.
 */
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class enable_streamengine_tracing : OmneStreamEnginePage
	{
		//  ----< constructor >------------------------------------------------

		public enable_streamengine_tracing() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data MNM_GENERIC_PARAMETER 1 data + \n");
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oOse = getEngine (oVerse, oReadNM);
			// Reads the integer in field 24000 and passes it unchanged to enableTracing.
			int iPson = OMPage.getParamInt (oReadNM, 24000);
			oOse.enableTracing (iPson);
		}
	}
}
