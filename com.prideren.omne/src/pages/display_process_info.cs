/*
 * Appends a fixed report about the running process to the reply. It gives the process identity,
 * start date and time, process id, the verse's recoverable and logging flags, and then the
 * trace-file settings and counters, followed by the current working directory. Every value is read
 * at call time, and the request's parameters and language are ignored.
 */
namespace com.prideren.omne.pages
{
	using System;
	using System.Text;
	using System.Diagnostics;
	using System.IO;
	using OMMisc = com.prideren.omne.om.OMMisc;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMPage = com.prideren.omne.om.OMPage;

	public class display_process_info : OMPage
	{
		public display_process_info()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OMNM oNM = new OMNM();
			StringBuilder sbDataBuff = new StringBuilder();

			sbDataBuff.Append("    Process Name : " + OMMisc.OMgetProcName() + "\n");
			// The unique name comes from the verse, while the process name, category and host name
			// come from OMMisc.
			sbDataBuff.Append("     Unique Name : " + oVerse.OMgetUniqueName() + "\n");
			sbDataBuff.Append("        Category : " + OMMisc.OMgetProcCategory() + "\n");
			sbDataBuff.Append("    Machine Name : " + OMMisc.OMgetHostName() + "\n");
			sbDataBuff.Append("      Start Date : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.OM_DATE_ONLY) + "\n");
			sbDataBuff.Append("      Start Time : " + OMMisc.OMgetFmtTime(oVerse.OMgetStartTime(), OMMisc.OM_TIME_ONLY) + "\n");
			sbDataBuff.Append("      Process ID : " + Process.GetCurrentProcess().Id + "\n");
			// The "Reaper Enabled" label shows the verse's recoverable flag.
			sbDataBuff.Append("  Reaper Enabled : " + oVerse.OMgetRecoverableFlag() + "\n");
			sbDataBuff.Append(" Logging Enabled : " + oVerse.OMloggingEnabled() + "\n");
			sbDataBuff.Append("\n");

			sbDataBuff.Append("            Trace file : " + OMMisc.OMtraceFile() + "\n");
			// A maximum of zero is printed as "unlimited" rather than 0; the same rule applies to
			// the byte limit on the next line.
			sbDataBuff.Append("       Trace max lines : " + (OMMisc.OMtraceMaxLines() == 0 ? "unlimited" : Convert.ToString(OMMisc.OMtraceMaxLines())) + "\n");
			sbDataBuff.Append("       Trace max bytes : " + (OMMisc.OMtraceMaxBytes() == 0 ? "unlimited" : Convert.ToString(OMMisc.OMtraceMaxBytes())) + "\n");
			sbDataBuff.Append("   Trace lines written : " + OMMisc.OMtraceLines() + "\n");
			sbDataBuff.Append("   Trace bytes written : " + OMMisc.OMtraceBytes() + "\n");
			sbDataBuff.Append("       Trace rollovers : " + OMMisc.OMtraceRollOvers() + "\n");
			sbDataBuff.Append("         Log is traced : " + OMMisc.OMisLogTraced() + "\n");
			// Directory.GetCurrentDirectory reports the working directory of the whole process at
			// the moment of the call.
			sbDataBuff.Append("     Current directory : " + Directory.GetCurrentDirectory() + "\n");

			OMPage.appendText(oWriteMsg, oNM, sbDataBuff.ToString());
		}
	}
}
