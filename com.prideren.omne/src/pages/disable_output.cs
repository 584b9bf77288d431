using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class disable_output : OMPage
    {
        public disable_output()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMdisableOutput(sDevice);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Output of " + sDevice + " has been disabled.\n");
            }
        }
    }
}
