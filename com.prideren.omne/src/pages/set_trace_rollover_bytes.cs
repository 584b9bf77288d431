/*
 * Reads OMNE_GENERIC_PARAMETER as an integer through getParamInt and hands it to
 * OMMisc.OMsetTraceMaxBytes. Per the help text, 0 means unlimited, and no range check is made
 * here.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_trace_rollover_bytes : OMPage
    {
        public set_trace_rollover_bytes() {
            OMsetHelp("MNM_GENERIC_PARAMETER 1 <max bytes(0 for unlimited)>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            OMMisc.OMsetTraceMaxBytes(getParamInt(oReadNM, OMField.OMNE_GENERIC_PARAMETER));
        }
    }
}
