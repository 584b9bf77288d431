using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class clear_hosts_black_list : OMPage
    {
        public clear_hosts_black_list()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            OMMisc.OMclearHostsBlackList();

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The hosts black list has been cleared.\n");
            }
        }
    }
}
