using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class remove_enc : OMPage
    {
        public remove_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            oVerse.OMremoveEnc(sEnc);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The encyclopaedia " + sEnc + " has been removed.\n");
            }
        }
    }
}
