using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class add_enc : OMPage
    {
        public add_enc()
        {
            OMsetHelp("MNM_ENC_NAME 1 data [MNM_GENERIC_PARAMETER 1 page|lexed|callback]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sEnc = getParam(oReadNM, OMFieldIds.MNM_ENC_NAME);

            string sKind = getOptParam(oReadNM, OMFieldIds.MNM_GENERIC_PARAMETER);
            if (sKind.Length == 0 || sKind.CompareTo("page") == 0)
            {
                oVerse.OMaddPageEnc(sEnc);
            }
            else if (sKind.CompareTo("lexed") == 0)
            {
                oVerse.OMaddLexedPageEnc(sEnc);
            }
            else if (sKind.CompareTo("callback") == 0)
            {
                oVerse.OMaddCallbackEnc(sEnc);
            }
            else
            {
                throw OMErrors.OMcreate(6, this, "add_enc");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The encyclopaedia " + sEnc + " has been added.\n");
            }
        }
    }
}
