using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Runs a full garbage collection and reports the memory allocated before and after.
    /// </summary>
    public class collect : OMPage
    {
        public collect()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            long lBefore = GC.GetTotalMemory(false);

            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Allocated memory before collection : " +
                           lBefore + "\n Allocated memory after collection : " +
                           GC.GetTotalMemory(false) + "\n");
            }
        }
    }
}
