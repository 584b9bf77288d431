using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Opens a device, picking the verse call that matches its type. Servers are opened by their
    /// connector, not here.
    /// </summary>
    public class open_device : OMPage
    {
        public open_device()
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
                throw OMErrors.OMcreate(7, this, "open_device");
            }

            switch (oDvInfo.OMgetType())
            {
                case OMDeviceInfo.TIMER_DEVICE:
                    oVerse.OMopenTimer(sDevice);
                    break;
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    oVerse.OMopenConnector(sDevice);
                    break;
                case OMDeviceInfo.QUEUE_DEVICE:
                    oVerse.OMopenQueue(sDevice);
                    break;
                case OMDeviceInfo.EXT_DEVICE:
                    oVerse.OMopenExt(sDevice);
                    break;
                case OMDeviceInfo.IO_DEVICE:
                    switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                    {
                        case OMIODeviceInfo.CLIENT_TYPE:
                            if (oDvInfo is OMSslDeviceInfo)
                            {
                                oVerse.OMopenSslClient(sDevice);
                            }
                            else
                            {
                                oVerse.OMopenClient(sDevice);
                            }
                            break;
                        case OMIODeviceInfo.INPUT_FILE_TYPE:
                            oVerse.OMopenInputFile(sDevice);
                            break;
                        case OMIODeviceInfo.OUTPUT_FILE_TYPE:
                            oVerse.OMopenOutputFile(sDevice);
                            break;
                        default:
                            throw OMErrors.OMcreate(6, this, "open_device");
                    }
                    break;
                default:
                    throw OMErrors.OMcreate(6, this, "open_device");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Device " + sDevice + " has been opened.\n");
            }
        }
    }
}
