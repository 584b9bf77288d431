using System;
using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
	////////////////////////////////////////////////////
	//
	//    MNM Page:
	//
	//        enable_elnevo_connector
	//

	//        page : <key> <connector>
	//
	// This page enables the specified connector.
	//        
	//
	public class enable_elnevo_connector : OMPage
	{
		////////////////////////////////////////////////////
		//
		//  MNM_OBJECT_KEY - (REQUIRED) Defines an MNM
		//                             object key. This object will be
		//                             stored and retrieved using the
		//                             key and this page will be routed
		//                             to the object with that key.
		//
		//        1 <key>
		//
		//  MNM_GENERIC_PARAMETER - Defines a generic parameter
		//                          that is mapped to a name.
		//                          This can be retrieved using
		//                          OMPage.getParam on the name.
		//
		//        1 <connector> - The connector.
		//
		public enable_elnevo_connector()
		{
			// Same parameter layout as disable_elnevo_connector; the connector is the session
			// name given to setEngine.
			OMsetHelp("MNM_OBJECT_KEY 1 <key> [MNM_GENERIC_PARAMETER 1 <connector>");
		}

		////////////////////////////////////////////////////
		//
		// runPage - This routine implements the page.
		//           This page can be called from
		//           an MNM client using the object key
		//           with the ElneVo object followed
		//           by a call to the object, such as ...
		//
		//           OMcall OMfetchObject rpi enable_elnevo_connector <connector>
		//
		// @param oVerse - the OMNEVerse
		// @param sDevice - the device
		// @param oReadNm - the message that was read from the engine
		// @param oWriteMsg - the message to return
		// @param sLang - the language that was encapsulated with the
		//                message (or blank if one was not present)
		//
		public override void OMrunPage(OMNEVerse oVerse, String sDevice, OMNM oReadNm, OMMessage oWriteMsg, String sLang)
		{
			String sRpId = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);
			String sCnnctr = OMPage.getParam(oReadNm, 24000); // MNM_GENERIC_PARAMETER

			ElneVo oRp = (ElneVo) oVerse.OMfetchObject(sRpId);
			if (oRp == null)
				throw OMErrors.OMcreate(7, this, "OMcall");

			// If the connector is already enabled this returns without calling the server.
			oRp.enableEngine(sCnnctr);
		}
	}
}
