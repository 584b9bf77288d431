using System;
using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
    ////////////////////////////////////////////////////
    //
    //    MNM Page:
    //
    //        drop_elnevo_device
    //

    //        page : <key> <device>
    //
    // This page will drop ths specfied device from the ElneVo.
    //        
    //
    public class drop_elnevo_device : OMPage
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
        //  MNM_DEVICE_NAME - Defines the device name for this page (device
        //                    is the reply to address for request/reply
        //                    messages).
        //
        //        1 <device> - The device.
        //
        public drop_elnevo_device()
        {
            // The help string shows the device as optional, but getParam requires it.
            OMsetHelp("MNM_OBJECT_KEY 1 <key> [MNM_DEVICE_NAME 1 <device>");
        }

        ////////////////////////////////////////////////////
        //
        // runPage - This routine implements the page.
        //           This page can be called from
        //           an MNM client using the object key
        //           with the ElneVo object followed
        //           by a call to the object, such as ...
        //
        //           OMcall OMfetchObject rpi drop_elnevo_device <device>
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
            String sDvc = OMPage.getParam(oReadNm, 10000);   // MNM_DEVICE_NAME

            ElneVo oRp = (ElneVo) oVerse.OMfetchObject(sRpId);
            // Error 7 is raised when no ElneVo is stored under the key.
            if (oRp == null)
                throw OMErrors.OMcreate(7, this, "OMcall");
            // An unknown device name does nothing here, since ElneVo.stopDevice ignores a null
            // lookup.
            oRp.stopDevice(sDvc);
        }
    }
}
