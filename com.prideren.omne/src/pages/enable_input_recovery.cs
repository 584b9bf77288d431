/*
 * Passes the required device name to OMenableInputRecovery on the verse. The page writes no reply
 * text and does no lookup of its own.
 */
namespace com.prideren.omne.pages
{
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMFieldIds = com.prideren.omne.om.OMFieldIds;
	using OMPage = com.prideren.omne.om.OMPage;

	public class enable_input_recovery : OMPage
	{
		public enable_input_recovery()
		{
			OMsetHelp("MNM_DEVICE_NAME 1 data\n");
		}


		public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			oVerse.OMenableInputRecovery(OMPage.getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME));
		}
	}
}
