/*
 * Appends the verse's start date and time, and the time elapsed since the start, to the reply. The
 * request parameters and language are ignored.
 */
namespace com.prideren.omne.pages
{
	using System;
	using System.Text;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMMisc = com.prideren.omne.om.OMMisc;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMPage = com.prideren.omne.om.OMPage;

	public class display_uptime : OMPage
	{
		public display_uptime()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMNM oNM = new OMNM();
			StringBuilder sbDataBuff = new StringBuilder();

			DateTime timeNow = DateTime.Now;
			TimeSpan timeDiff = timeNow.Subtract(oVerse.OMgetStartTime());
			// The cast drops the fractional seconds, so 90.7 seconds becomes 90 before
			// OMMisc.OMelapsed formats it.
			long lElapsed = (long) timeDiff.TotalSeconds;

			// The date and the time are two separate calls on the same start time, made with
			// different OMMisc flags.
			sbDataBuff.Append("      Start Date : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.OM_DATE_ONLY) + "\n");
			sbDataBuff.Append("      Start Time : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.OM_TIME_ONLY) + "\n");
			sbDataBuff.Append("\n");

			sbDataBuff.Append("         Elapsed : " + OMMisc.OMelapsed(lElapsed));
			sbDataBuff.Append("\n");

			OMPage.appendText(oWriteMsg, oNM, sbDataBuff.ToString());
		}
	}
}
