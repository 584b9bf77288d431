using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Closes the log and starts a new logger under the verse's unique name, so the log file is
    /// opened again.
    /// </summary>
    public class reopen_log : OMPage
    {
        public reopen_log()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            OMMisc.OMcloseLog();
            OMMisc.OMsetLogger(new OMLogger(oVerse.OMgetUniqueName()));

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The log has been reopened.\n");
            }
        }
    }
}
