using System;
using System.Threading;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Disables, closes and removes a device (by default the one the request came through, as a
    /// peer asks with OMMisc.OMcreateDestroyRequest). The work is done on a thread of its own,
    /// since the device may be the one running this page.
    /// </summary>
    public class destroy_device : OMPage
    {
        public destroy_device()
        {
            OMsetHelp("[MNM_DEVICE_NAME 1 data]\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            if (sDevice.Length == 0)
            {
                sDevice = sCurDevice;
            }

            OMDeviceInfo oDvInfo = oVerse.OMgetDeviceInState(sDevice, OMStatus.DEVICE_STATE_ANY,
                                                             OMDeviceInfo.ANY_DEVICE, false);
            if (oDvInfo == null)
            {
                throw OMErrors.OMcreate(7, this, "destroy_device");
            }

            new Thread(new ThreadStart(delegate() { destroy(oVerse, oDvInfo); })).Start();

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "Device " + sDevice + " is being destroyed.\n");
            }
        }

        private static void destroy(OMNEVerse oVerse, OMDeviceInfo oDvInfo)
        {
            string sDevice = oDvInfo.OMgetDeviceName();

            try
            {
                switch (oDvInfo.OMgetType())
                {
                    case OMDeviceInfo.TIMER_DEVICE:
                        oVerse.extinguishTimer(oDvInfo);
                        break;
                    case OMDeviceInfo.CONNECTOR_DEVICE:
                        oVerse.extinguishConnector(oDvInfo);
                        break;
                    case OMDeviceInfo.IO_DEVICE:
                        switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                        {
                            case OMIODeviceInfo.CLIENT_TYPE:
                                oVerse.extinguishClient(oDvInfo);
                                break;
                            case OMIODeviceInfo.SERVER_TYPE:
                                oVerse.extinguishServer(oDvInfo);
                                break;
                            case OMIODeviceInfo.INPUT_FILE_TYPE:
                                oVerse.extinguishInputFile(oDvInfo);
                                break;
                            default:
                                oVerse.extinguishOutputFile(oDvInfo);
                                break;
                        }
                        break;
                    default:
                        if (oDvInfo.OMisDeviceEnabled())
                        {
                            if (oDvInfo.OMgetType() == OMDeviceInfo.QUEUE_DEVICE)
                            {
                                oVerse.OMdisableQueue(sDevice);
                            }
                            else
                            {
                                oVerse.OMdisableExt(sDevice);
                            }
                        }
                        if (oDvInfo.OMgetState() != OMStatus.DEVICE_CLOSED)
                        {
                            close_device.closeDevice(oVerse, sDevice, "destroy_device");
                        }
                        remove_device.removeDevice(oVerse, sDevice, "destroy_device");
                        break;
                }
            }
            catch (OMException oE)
            {
                OMMisc.OMlog("destroy_device " + sDevice + " : " + oE.OMgetErrorText());
            }
        }
    }
}
