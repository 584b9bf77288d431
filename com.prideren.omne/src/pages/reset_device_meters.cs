using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Resets the service meters of one device, or of every device when none is named.
    /// </summary>
    public class reset_device_meters : OMPage
    {
        public reset_device_meters()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            foreach (OMDeviceInfo oDvInfo in display_device_info.selectDevices(oVerse, oReadNM, this))
            {
                if (oDvInfo.OMgetDeviceMeters() != null)
                {
                    oDvInfo.OMgetDeviceMeters().OMreset();
                }
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The device meters have been reset.\n");
            }
        }
    }
}
