using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class log_msg : OMPage
    {
        public log_msg()
        {
            OMsetHelp("MNM_TEXT 1 <msg>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            OMMisc.OMlog(getParam(oReadNM, OMFieldIds.MNM_TEXT));
        }
    }
}
