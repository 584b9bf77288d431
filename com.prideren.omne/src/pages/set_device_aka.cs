using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    public class set_device_aka : OMPage
    {
        public set_device_aka()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data] MNM_DEVICE_AKA 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            if (sDevice.Length == 0)
            {
                sDevice = sCurDevice;
            }

            string sValue = getParam(oReadNM, OMFieldIds.MNM_DEVICE_AKA);

            OMDeviceInfo oDevice = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDevice == null)
            {
                throw OMErrors.OMcreate(7, this, "set_device_aka");
            }

            oDevice.OMsetAka(sValue);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The aka for " + sDevice + " has been set to " +
                           sValue + ".\n");
            }
        }
    }
}
