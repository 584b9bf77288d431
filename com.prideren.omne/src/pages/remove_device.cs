using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Removes a device from the verse, picking the verse call that matches its type.
    /// </summary>
    public class remove_device : OMPage
    {
        public remove_device()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            removeDevice(oVerse, sDevice, this);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Device " + sDevice + " has been removed.\n");
            }
        }

        internal static void removeDevice(OMNEVerse oVerse, string sDevice, object oSrc)
        {
            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, oSrc, "remove_device");
            }

            switch (oDvInfo.OMgetType())
            {
                case OMDeviceInfo.TIMER_DEVICE:
                    oVerse.OMremoveTimer(sDevice);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    oVerse.OMremoveConnector(sDevice);
                    break;
                case OMDeviceInfo.QUEUE_DEVICE:
                    oVerse.OMremoveQueue(sDevice);
                    break;
                case OMDeviceInfo.EXT_DEVICE:
                    oVerse.OMremoveExt(sDevice);
                    break;
                case OMDeviceInfo.IO_DEVICE:
                    switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                    {
                        case OMIODeviceInfo.CLIENT_TYPE:
                            oVerse.OMremoveClient(sDevice);
                            break;
                        case OMIODeviceInfo.SERVER_TYPE:
                            oVerse.OMremoveServer(sDevice);
                            break;
                        case OMIODeviceInfo.INPUT_FILE_TYPE:
                            oVerse.OMremoveInputFile(sDevice);
                            break;
                        case OMIODeviceInfo.OUTPUT_FILE_TYPE:
                            oVerse.OMremoveOutputFile(sDevice);
                            break;
                        default:
                            throw OMErrors.OMcreate(6, oSrc, "remove_device");
                    }
                    break;
                default:
                    throw OMErrors.OMcreate(6, oSrc, "remove_device");
            }
        }
    }
}
