using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Disables input on a device, picking the verse call that matches the device type.
    /// </summary>
    public class disable_input : OMPage
    {
        public disable_input()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "disable_input");
            }

            switch (oDvInfo.OMgetType())
            {
                case OMDeviceInfo.IO_DEVICE:
                    oVerse.OMdisableInput(sDevice);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    oVerse.OMdisableConnector(sDevice);
                    break;
                default:
                    throw OMErrors.OMcreate(6, this, "disable_input");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Input of " + sDevice + " has been disabled.\n");
            }
        }
    }
}
