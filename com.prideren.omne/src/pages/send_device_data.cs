using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Sends the request's other fields, as one message, to the named device.
    /// </summary>
    public class send_device_data : OMPage
    {
        public send_device_data()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data <fields to send>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMsendMessage(sDevice, getData(oReadNM, true, this));

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The data has been sent to " + sDevice + ".\n");
            }
        }

        /// <summary>
        /// The request without its page name (the first item of field 0) and, for a device, without
        /// the device name: error 7 when nothing is left.
        /// </summary>
        internal static OMMessage getData(OMNM oReadNM, bool bDropDevice, object oSrc)
        {
            OMNM oData = oReadNM.OMcopy();

            oData.OMdeleteData(OMFieldIds.MNM_REQUEST, 0);
            if (bDropDevice)
            {
                oData.OMdeleteField(OMFieldIds.MNM_DEVICE_NAME);
            }
            if (oData.OMgetFieldList().Count == 0)
            {
                throw OMErrors.OMcreate(7, oSrc, "getData");
            }

            return oData.OMwriteMsg();
        }
    }
}
