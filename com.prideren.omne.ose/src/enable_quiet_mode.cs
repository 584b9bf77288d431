/*
 * Page handler that puts the stream engine into quiet mode, then notifies the engine's command
 * callback if one is registered.
 */
using com.prideren.omne.om;

namespace com.prideren.omne.ose
{
	public class enable_quiet_mode : OseStdPage
	{
		//  ----< constructor >------------------------------------------------

		public enable_quiet_mode() : base()
		{
		}

		//  ----< methods >----------------------------------------------------

		public override void OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oOse = getEngine();
			oOse.PRO_bQuietMode = true;
			if (oOse.PRO_oCmdCb != null)
			{
				try
				{
					// Exceptions from the callback are swallowed, and the quiet-mode flag is set
					// before this call, so it stays set if notification fails.
					oOse.PRO_oCmdCb.notify (1, null);
				}
				catch (System.Exception)
				{
				}
			}
		}
	}
}
