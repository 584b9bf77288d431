using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Closes a device, picking the verse call that matches its type.
    /// </summary>
    public class close_device : OMPage
    {
        public close_device()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);

            closeDevice(oVerse, sDevice, this);

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Device " + sDevice + " has been closed.\n");
            }
        }

        internal static void closeDevice(OMNEVerse oVerse, string sDevice, object oSrc)
        {
            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, oSrc, "close_device");
            }

            switch (oDvInfo.OMgetType())
            {
                case OMDeviceInfo.TIMER_DEVICE:
                    oVerse.OMcloseTimer(sDevice);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    oVerse.OMcloseConnector(sDevice);
                    break;
                case OMDeviceInfo.QUEUE_DEVICE:
                    oVerse.OMcloseQueue(sDevice);
                    break;
                case OMDeviceInfo.EXT_DEVICE:
                    oVerse.OMcloseExt(sDevice);
                    break;
                case OMDeviceInfo.IO_DEVICE:
                    switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                    {
                        case OMIODeviceInfo.CLIENT_TYPE:
                            oVerse.OMcloseClient(sDevice);
                            break;
                        case OMIODeviceInfo.SERVER_TYPE:
                            oVerse.OMcloseServer(sDevice);
                            break;
                        case OMIODeviceInfo.INPUT_FILE_TYPE:
                            oVerse.OMcloseInputFile(sDevice);
                            break;
                        case OMIODeviceInfo.OUTPUT_FILE_TYPE:
                            oVerse.OMcloseOutputFile(sDevice);
                            break;
                        default:
                            throw OMErrors.OMcreate(6, oSrc, "close_device");
                    }
                    break;
                default:
                    throw OMErrors.OMcreate(6, oSrc, "close_device");
            }
        }
    }
}
