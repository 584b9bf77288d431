using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class remove_from_broadcast_list : OMPage
    {
        public remove_from_broadcast_list()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMremoveFromBroadcastList(sDevice);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Device " + sDevice + " has been removed from the broadcast list.\n");
            }
        }
    }
}
