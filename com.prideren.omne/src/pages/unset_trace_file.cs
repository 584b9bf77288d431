/*
 * Page command with no parameters that calls OMMisc.OMunsetTraceFile and writes no reply.
 */
using System;
using com.prideren.omne;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class unset_trace_file : OMPage
    {
        public unset_trace_file() {
        }
        
        public override void OMrunPage(OMNEVerse oVerse,
                                       String sDeviceName, OMNM oReadNM,
                                       OMMessage oWriteMsg, String sLang)
        {
            OMMisc.OMunsetTraceFile();
        }
    }
}
