using System;
using System.Text;
using System.Threading;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Lists the threads of the process group with their state and priority.
    /// </summary>
    public class list_threads : OMPage
    {
        public list_threads()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder();
            int iCount = 0;

            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            foreach (Thread oThread in OMMisc.OMgetProcGroup())
            {
                oData.Append((oThread.Name == null ? "(unnamed)" : oThread.Name).PadRight(40) + " " +
                             oThread.ManagedThreadId.ToString().PadRight(6) + " " +
                             oThread.ThreadState.ToString().PadRight(20) + " " +
                             (oThread.IsAlive ? oThread.Priority.ToString() : "") + "\n");
                iCount++;
            }
            oData.Append("\n" + iCount + " thread(s)\n");

            appendText(oWriteMsg, new OMNM(), oData.ToString());
        }
    }
}
