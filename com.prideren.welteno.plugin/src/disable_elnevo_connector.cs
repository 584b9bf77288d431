using System;
using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
	////////////////////////////////////////////////////
	//
	//    MNM Page:
	//
	//        disable_elnevo_connector
	//

	//        page : <key> <connector>
	//
	// This page disables the specified connector.
	//        
	//
	public class disable_elnevo_connector : OMPage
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
		public disable_elnevo_connector()
		{
			// The help string lists the connector as optional, but OMrunPage reads it with
			// getParam rather than getOptParam.
			OMsetHelp("MNM_OBJECT_KEY 1 <key> [MNM_GENERIC_PARAMETER 1 <connector>]");
		}

		////////////////////////////////////////////////////
		//
		// runPage - This routine implements the page.
		//           This page can be called from
		//           an MNM client using the object key
		//           with the ElneVo object followed
		//           by a call to the object, such as ...
		//
		//           OMcall OMfetchObject rpi disable_elnevo_connector <connector>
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
			// The numbers passed to getParam are the MNM field ids named in the trailing comments;
			// they must match the ids the client sends.
			String sRpId = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);
			String sCnnctr = OMPage.getParam(oReadNm, 24000); // MNM_GENERIC_PARAMETER

			// The key selects which ElneVo instance is addressed, since several may be stored
			// under different keys.
			ElneVo oRp = (ElneVo) oVerse.OMfetchObject(sRpId);
			// Unlike the display pages, a missing object is reported as an error to the caller,
			// not as text.
			if (oRp == null)
				throw OMErrors.OMcreate(7, this, "OMcall");

			// disableEngine leaves the connector open, so existing sessions keep running and only
			// new ones are refused.
			oRp.disableEngine(sCnnctr);
		}
	}
}
