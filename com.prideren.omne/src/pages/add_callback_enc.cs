using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class add_callback_enc : OMPage
    {
        public add_callback_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data [MNM_PACKAGE n data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            oVerse.OMaddCallbackEnc(sEnc);
            for (int i = 0; i < oReadNM.OMgetFieldCount(OMFieldIds.MNM_PACKAGE); i++)
            {
                oVerse.OMgetEnc(sEnc).OMaddPackage(getParam(oReadNM, OMFieldIds.MNM_PACKAGE, i));
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The callback encyclopaedia " + sEnc + " has been added.\n");
            }
        }
    }
}
