/*
 * Requests a full garbage collection of the process through System.GC.Collect, and appends nothing
 * to the reply.
 */
namespace com.prideren.omne.pages
{
	using System.Diagnostics;
	using OMMessage = com.prideren.omne.om.OMMessage;
	using OMNEVerse = com.prideren.omne.om.OMNEVerse;
	using OMNM = com.prideren.omne.om.OMNM;
	using OMPage = com.prideren.omne.om.OMPage;

	public class finalize : OMPage
	{
		public finalize()
		{
		}


		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			Process thisProcess = Process.GetCurrentProcess();

			System.GC.Collect();
		}
	}
}
