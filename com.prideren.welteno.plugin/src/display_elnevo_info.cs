using System;
using System.Text;

using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
	////////////////////////////////////////////////////
	//
	//    MNM Page:
	//
	//        display_elnevo_info
	//

	//        page : <key> [type]
	//
	// This page provide information about the ElneVo.
	//        
	//
	public class display_elnevo_info : OMPage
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
		//  MNM_REPORT_TYPE - (OPTIONAL) Defines the type 
		//                               of report for this
		//                               query.  If one is not present,
		//                               line wil be assumed.
		//
		//     1 <terse> -  terse information only
		//
		//     Values : terse | detail
		//
		public display_elnevo_info()
		{
			// The help string offers "terse", but the code below accepts only "line" and "detail".
			OMsetHelp(
				"MNM_OBJECT_KEY 1 <key> [MNM_REPORT_TYPE 1 <terse|detail>");
		}

		////////////////////////////////////////////////////
		//
		// runPage - This routine implements the page.
		//           This page can be called from
		//           an MNM client using the object key
		//           with the ElneVo object followed
		//           by a call to the object, such as ...
		//
		//           OMcall OMfetchObject rpi display_elnevo_info
		//
		// @param oVerse - the OMNEVerse
		// @param sDevice - the device
		// @param oReadNm - the message that was read from the engine
		// @param oWriteMsg - the message to return
		// @param sLang - the language that was encapsulated with the
		//                message (or blank if one was not present)
		//
		public override void OMrunPage(OMNEVerse oVerse, String sDevice,
		                               OMNM oReadNm, OMMessage oWriteMsg, String sLang)
		{
			StringBuilder oBuf = new StringBuilder();
			OMNM oNm = new OMNM();

			String sRpId = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);
			// When the report type is absent, "line" is used, which gives one row per connector.
			String sRpt = OMPage.getOptParam(oReadNm, 20001);    // MNM_REPORT_TYPE

			ElneVo oRp = (ElneVo) oVerse.OMfetchObject(sRpId);
			if (oRp == null)
			{
				oBuf.Append("There is no ElneVo with key " + sRpId +
				            "\n");
				OMPage.appendText(oWriteMsg, oNm, oBuf.ToString());
				return;
			}

			// Any value other than "line" or "detail" fails the page with error 6.
			if (OMPage.empty(sRpt))
				sRpt = "line";
			else if (!sRpt.Equals("line") && !sRpt.Equals("detail"))
				throw OMErrors.OMcreate(6,
				                        this, "OMcall");
			// "detail" adds the device counters and a blank line after each connector.
			oBuf.Append(oRp.desc(sRpt) + "\n");

			OMPage.appendText(oWriteMsg, oNm, oBuf.ToString());
		}
	}
}
