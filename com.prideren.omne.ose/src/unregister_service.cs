/*
 * Handles a page request that reads a required reference string from field 10016 and passes it to
 * the engine's unregisterSrvc.
 */
using OMMessage = com.prideren.omne.om.OMMessage;
using OMNEVerse = com.prideren.omne.om.OMNEVerse;
using OMNM = com.prideren.omne.om.OMNM;
using OMPage = com.prideren.omne.om.OMPage;

namespace com.prideren.omne.ose
{
public class unregister_service : OmneStreamEnginePage
{

	public unregister_service() : base()
	{
		OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 <engine> MNM_LEXICAL_REFERENCE 1 <ref>\n");
	}

	public override void  OMrunPage(OMNEVerse oVerse, string sDeviceName, OMNM oReadNM,
		OMMessage oWriteMsg, string sLang)
	{
		OmneStreamEngine oSe = getEngine(oVerse, oReadNM);
		string sRef = OMPage.getParam(oReadNM, 10016);
		oSe.unregisterSrvc(sRef);
	}
}
}
