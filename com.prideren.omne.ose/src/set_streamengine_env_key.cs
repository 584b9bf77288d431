/*
 * Handles a page request that reads a required value from field 24000 and passes it to the
 * engine's setEnvKey, which the help text calls the env key.
 */
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;

namespace com.prideren.omne.ose
{
	public class set_streamengine_env_key : OmneStreamEnginePage
	{
		public set_streamengine_env_key() : base()
		{
			OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 <engine> MNM_GENERIC_PARAMETER 1 <env_key> + \n");
		}

		public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
			OMMessage oWriteMsg, string sLang)
		{
			OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
			string sEnvKey = OMPage.getParam(oReadNM, 24000);
			oSe.setEnvKey(sEnvKey);
		}
	}
}
