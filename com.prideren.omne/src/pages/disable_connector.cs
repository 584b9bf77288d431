using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class disable_connector : OMPage
    {
        public disable_connector()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMdisableConnector(sDevice);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Connector " + sDevice + " has been disabled.\n");
            }
        }
    }
}
