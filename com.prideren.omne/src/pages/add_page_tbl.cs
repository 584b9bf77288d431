using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class add_page_tbl : OMPage
    {
        public add_page_tbl()
        {
            OMsetHelp("MNM_ENC_NAME 1 data MNM_TBL_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            string sTbl = getParam(oReadNM, OMFieldIds.MNM_TBL_NAME);
            oVerse.OMgetLexedPageEnc(sEnc).OMaddPageTbl(sTbl);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The table " + sTbl + " has been added to " + sEnc + ".\n");
            }
        }
    }
}
