using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class add_package_to_enc : OMPage
    {
        public add_package_to_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data MNM_PACKAGE 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            string sPackage = getParam(oReadNM, OMFieldIds.MNM_PACKAGE);
            oVerse.OMgetEnc(sEnc).OMaddPackage(sPackage);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The package " + sPackage + " has been added to " + sEnc + ".\n");
            }
        }
    }
}
