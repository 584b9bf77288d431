using System;
using System.Text;

using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
    ////////////////////////////////////////////////////
    //
    //    MNM Page:
    //
    //        display_elnevo_device
    //

    //        page : <key> <device> [type]
    //
    // This page provides information about a device of the ElneVo.
    //        
    //
    public class display_elnevo_device : OMPage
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
        //                               detail wil be assumed.
        //
        //     1 <detail> -  detailed information
        //
        //     Values : detail | all
        //
        public display_elnevo_device()
        {
            OMsetHelp(
                "MNM_OBJECT_KEY 1 <key> [MNM_REPORT_TYPE 1 <detail|all>");
        }

        ////////////////////////////////////////////////////
        //
        // runPage - This routine implements the page.
        //           This page can be called from
        //           an MNM client using the object key
        //           with the ElneVo object followed
        //           by a call to the object, such as ...
        //
        //           OMcall OMfetchObject rpi display_elnevo_device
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
            // The reply is built as one text block and appended once, so partial output never
            // reaches the client.
            StringBuilder oBuf = new StringBuilder();
            OMNM oNm = new OMNM();

            String sRpId = OMPage.getParam(oReadNm, OMFieldIds.MNM_OBJECT_KEY);
            String sDvc = OMPage.getParam(oReadNm, 10000);  // MNM_DEVICE_NAME
            // The report type is optional; an empty value is replaced by "detail" below.
            String sRpt = OMPage.getOptParam(oReadNm, 20001);   // MNM_REPORT_TYPE

            ElneVo oRp = (ElneVo)oVerse.OMfetchObject(sRpId);
            // A missing ElneVo is answered with readable text instead of an exception, so an
            // admin query still gets a reply.
            if (oRp == null)
            {
                oBuf.Append("There is no ElneVo with key " + sRpId +
                            "\n");
                OMPage.appendText(oWriteMsg, oNm, oBuf.ToString());
                return;
            }

            // Only "detail" and "all" are accepted here; any other value fails the page rather
            // than producing an empty report.
            if (OMPage.empty(sRpt))
                sRpt = "detail";
            else if (!sRpt.Equals("detail") && !sRpt.Equals("all"))
                throw OMErrors.OMcreate(6,
                                        this, "OMcall");
            // findDevice searches only connectors that are up, so a device on a stopped connector
            // reports as absent.
            PluginDevice oPd = oRp.findDevice(sDvc);
            // "all" adds the pending requests and current watches after the counters.
            if (oPd != null)
                oBuf.Append(oPd.desc(sRpt) + "\n");
            else oBuf.Append("There is no PluginDevice " + sDvc + "\n");

            OMPage.appendText(oWriteMsg, oNm, oBuf.ToString());
        }
    }
}
