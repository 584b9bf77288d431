/*
 * Flips tracing of the log through OMMisc: when OMisLogTraced is true it disables it, otherwise it
 * enables it. The state lives in OMMisc rather than in the verse or a device, and no reply is
 * written.
 */
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class toggle_tracing_logging : OMPage
    {
        public toggle_tracing_logging()
        {
        }
        
        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice,
                                       OMNM oReadNM, OMMessage oWriteMsg,
                                       string sLang)
        {
            if (OMMisc.OMisLogTraced())
            {
                OMMisc.OMdisableTracingLog();
            }
            else
            {
                OMMisc.OMenableTracingLog();
            }
        }
    }
}
