/*
 * Appends the text returned by OMMisc.OMgetVersion to the reply, unchanged; the request parameters
 * and language are ignored.
 */
namespace com.prideren.omne.pages
{
	using System.Text;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMMisc = com.prideren.omne.om.OMMisc;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMPage = com.prideren.omne.om.OMPage;

	public class display_version_info : OMPage
	{
		public display_version_info()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMNM oNM = new OMNM();
			StringBuilder sbDataBuff = new StringBuilder();

			sbDataBuff.Append(OMMisc.OMgetVersion());

			OMPage.appendText(oWriteMsg, oNM, sbDataBuff.ToString());
		}
	}
}
