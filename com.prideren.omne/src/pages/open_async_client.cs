using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class open_async_client : OMPage
    {
        public open_async_client()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            oVerse.OMopenClientAsync(sDevice);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Client " + sDevice + " is being opened.\n");
            }
        }
    }
}
