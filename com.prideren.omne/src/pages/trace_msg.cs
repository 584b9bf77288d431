/*
 * Passes the required MNM_TEXT parameter to OMMisc.OMtrace and writes no reply.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class trace_msg : OMPage
    {
        public trace_msg() {
            OMsetHelp("MNM_TEXT 1 <msg>\n");
        }
        
        public override void OMrunPage(OMNEVerse oVerse,
                                       string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            OMMisc.OMtrace(getParam(oReadNM, OMField.MNM_TEXT));
        }
    }
}
