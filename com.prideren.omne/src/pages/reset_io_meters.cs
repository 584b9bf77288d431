using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Resets the stream meters of one IO device, or of every IO device when none is named.
    /// </summary>
    public class reset_io_meters : OMPage
    {
        public reset_io_meters()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            foreach (OMDeviceInfo oDvInfo in display_device_info.selectDevices(oVerse, oReadNM, this))
            {
                if (oDvInfo.OMgetType() == OMDeviceInfo.IO_DEVICE &&
                    ((OMIODeviceInfo)oDvInfo).OMgetStreamMeters() != null)
                {
                    ((OMIODeviceInfo)oDvInfo).OMgetStreamMeters().OMreset();
                }
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The io meters have been reset.\n");
            }
        }
    }
}
