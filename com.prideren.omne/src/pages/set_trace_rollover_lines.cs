/*
 * Reads OMNE_GENERIC_PARAMETER as an integer through getParamInt and hands it to
 * OMMisc.OMsetTraceMaxLines. Per the help text, 0 means unlimited, and no range check is made
 * here.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_trace_rollover_lines : OMPage
    {
        public set_trace_rollover_lines() {
            OMsetHelp("MNM_GENERIC_PARAMETER 1 <max lines(0 for unlimited)>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            OMMisc.OMsetTraceMaxLines(getParamInt(oReadNM, OMField.OMNE_GENERIC_PARAMETER));
        }
    }
}
