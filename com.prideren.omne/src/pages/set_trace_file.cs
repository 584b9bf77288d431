/*
 * Passes the required MNM_FILE_NAME parameter unchanged to OMMisc.OMsetTraceFile and writes no
 * reply.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_trace_file : OMPage
    {
        public set_trace_file() {
            OMsetHelp("set_trace_file MNM_FILE_NAME 1 <file>");
        }

        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            OMMisc.OMsetTraceFile(getParam(oReadNM, OMField.MNM_FILE_NAME));
        }
    }
}
