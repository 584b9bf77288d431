using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Registers a page under a lexical reference in an encyclopaedia; a lexed encyclopaedia also
    /// takes the help text, permission level and qualification flag.
    /// </summary>
    public class add_page_ref : OMPage
    {
        public add_page_ref()
        {
            OMsetHelp("MNM_ENC_NAME 1 data MNM_LEX_REF 1 data [MNM_PAGE_ROUTINE_NAME 1 data]\n" +
                      "[MNM_HELP_FMT 1 data] [MNM_PERMISSION_LEVEL 1 0-16] [MNM_IS_FULLY_QUALIFIED 1 yes|no]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);
            string sLexRef = getParam(oReadNM, OMFieldIds.MNM_LEX_REF);
            string sPage = getOptParam(oReadNM, OMFieldIds.MNM_PAGE_ROUTINE_NAME);
            bool bAdded;

            if (sPage.Length == 0)
            {
                sPage = sLexRef;
            }

            OMEnc oEnc = oVerse.OMgetEnc(sEnc);
            if (oEnc is OMLexedEnc)
            {
                string sHelp = getOptAbsentParam(oReadNM, OMFieldIds.MNM_HELP_FMT);
                int iLevel = 0;
                if (oReadNM.OMgetFieldCount(OMFieldIds.MNM_PERMISSION_LEVEL) > 0)
                {
                    iLevel = getParamInt(oReadNM, OMFieldIds.MNM_PERMISSION_LEVEL);
                }
                bool bQualified =
                    getOptParam(oReadNM, OMFieldIds.MNM_IS_FULLY_QUALIFIED).CompareTo("yes") == 0;
                bAdded = ((OMLexedEnc)oEnc).OMaddPageRef(sLexRef, sPage, sHelp, iLevel, bQualified);
            }
            else
            {
                bAdded = oEnc.OMaddPageRef(sLexRef, sPage);
            }

            if (!bAdded)
            {
                throw OMErrors.OMcreate(8, this, "add_page_ref");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The page " + sLexRef + " has been added to " +
                           sEnc + ".\n");
            }
        }
    }
}
