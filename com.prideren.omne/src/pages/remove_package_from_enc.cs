using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class remove_package_from_enc : OMPage
    {
        public remove_package_from_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data MNM_PACKAGE 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            string sPackage = getParam(oReadNM, OMFieldIds.MNM_PACKAGE);
            oVerse.OMgetEnc(sEnc).OMremovePackage(sPackage);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The package " + sPackage + " has been removed from " + sEnc + ".\n");
            }
        }
    }
}
