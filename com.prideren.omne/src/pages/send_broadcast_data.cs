using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Sends the request's other fields, as one message, to every broadcast device.
    /// </summary>
    public class send_broadcast_data : OMPage
    {
        public send_broadcast_data()
        {
            OMsetHelp("<fields to send>\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            oVerse.OMsendBroadcastMessage(send_device_data.getData(oReadNM, false, this));

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The data has been broadcast.\n");
            }
        }
    }
}
