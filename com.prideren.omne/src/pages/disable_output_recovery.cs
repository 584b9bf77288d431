using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class disable_output_recovery : OMPage
    {
        public disable_output_recovery()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMdisableOutputRecovery(sDevice);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Output recovery of " + sDevice + " has been disabled.\n");
            }
        }
    }
}
