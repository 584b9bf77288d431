using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class remove_page_ref : OMPage
    {
        public remove_page_ref()
        {
            OMsetHelp("MNM_ENC_NAME 1 data MNM_LEX_REF 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            string sLexRef = getParam(oReadNM, OMFieldIds.MNM_LEX_REF);
            oVerse.OMgetEnc(sEnc).OMremovePageRef(sLexRef);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The page " + sLexRef + " has been removed from " + sEnc + ".\n");
            }
        }
    }
}
