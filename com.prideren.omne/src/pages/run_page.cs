using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Page the verse's unique name and aliases are mapped to: a request addressed to the verse
    /// by name carries the page to run as the second item of field 0.
    /// </summary>
    public class run_page : OMPage
    {
        public run_page()
        {
            OMsetHelp("MNM_REQUEST 2 <alias> <page> <fields of the page>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sPage = getParam(oReadNM, OMFieldIds.MNM_REQUEST, 1);

            oVerse.OMgetPageEnc(OMNEVerse.PAGES_ENC_NAME).OMrunPage(sCurDevice, sPage, oReadNM,
                                                                    oWriteMsg, sLang);
        }
    }
}
