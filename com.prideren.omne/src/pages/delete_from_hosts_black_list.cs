using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class delete_from_hosts_black_list : OMPage
    {
        public delete_from_hosts_black_list()
        {
            OMsetHelp("MNM_HOST_ADDRESS 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sHost = getParam(oReadNM, OMFieldIds.MNM_HOST_ADDRESS);

            OMMisc.OMdeleteFromHostsBlackList(sHost, false);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), sHost + " has been deleted from the hosts black list.\n");
            }
        }
    }
}
