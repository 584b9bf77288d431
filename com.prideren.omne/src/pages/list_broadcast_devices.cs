using System;
using System.Collections;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class list_broadcast_devices : OMPage
    {
        public list_broadcast_devices()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            appendText(oWriteMsg, new OMNM(),
                       list_devices.listDevices(new ArrayList(oVerse.OMgetBroadcastDvList())));
        }
    }
}
