using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class add_lexed_page_enc : OMPage
    {
        public add_lexed_page_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data [MNM_TBL_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            oVerse.OMaddLexedPageEnc(sEnc);
            if (oReadNM.OMgetFieldCount(OMFieldIds.MNM_TBL_NAME) > 0)
            {
                oVerse.OMgetLexedPageEnc(sEnc).OMaddPageTbl(getParam(oReadNM, OMFieldIds.MNM_TBL_NAME));
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The lexed page encyclopaedia " + sEnc + " has been added.\n");
            }
        }
    }
}
