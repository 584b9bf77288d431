using System;
using System.Collections;
using System.Text;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Lists every device of the verse with its type and state.
    /// </summary>
    public class list_devices : OMPage
    {
        public list_devices()
        {
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            if (sLang.CompareTo("english") != 0)
            {
                return;
            }

            appendText(oWriteMsg, new OMNM(), listDevices(oVerse.OMgetDeviceList()));
        }

        internal static string listDevices(IList oDevices)
        {
            StringBuilder oData = new StringBuilder();

            oData.Append("Device".PadRight(30) + " " +
                         "Type".PadRight(12) + " " +
                         "State".PadRight(20) + "\n");
            foreach (OMDeviceInfo oDvInfo in oDevices)
            {
                oData.Append(oDvInfo.OMgetDeviceName().PadRight(30) + " " +
                             typeName(oDvInfo).PadRight(12) + " " +
                             stateName(oDvInfo.OMgetState()).PadRight(20) + "\n");
            }
            oData.Append("\n" + oDevices.Count + " device(s)\n");

            return oData.ToString();
        }

        internal static string typeName(OMDeviceInfo oDvInfo)
        {
            switch (oDvInfo.OMgetType())
            {
                case OMDeviceInfo.TIMER_DEVICE:
                    return "timer";
                case OMDeviceInfo.CONNECTOR_DEVICE:
                    return "connector";
                case OMDeviceInfo.QUEUE_DEVICE:
                    return "queue";
                case OMDeviceInfo.EXT_DEVICE:
                    return "external";
                case OMDeviceInfo.IO_DEVICE:
                    switch (((OMIODeviceInfo)oDvInfo).OMgetIOType())
                    {
                        case OMIODeviceInfo.CLIENT_TYPE:
                            return "client";
                        case OMIODeviceInfo.SERVER_TYPE:
                            return "server";
                        case OMIODeviceInfo.INPUT_FILE_TYPE:
                            return "input_file";
                        case OMIODeviceInfo.OUTPUT_FILE_TYPE:
                            return "output_file";
                    }
                    return "io";
            }
            return "unknown";
        }

        internal static string stateName(int iState)
        {
            switch (iState)
            {
                case OMStatus.DEVICE_CLOSED:
                    return "closed";
                case OMStatus.DEVICE_OPEN_IN_PROGRESS:
                    return "opening";
                case OMStatus.DEVICE_FINISH_OPEN_IN_PROGRESS:
                    return "finishing open";
                case OMStatus.DEVICE_OPEN:
                    return "open";
                case OMStatus.DEVICE_START_CLOSE_IN_PROGRESS:
                    return "starting close";
                case OMStatus.DEVICE_CLOSE_IN_PROGRESS:
                    return "closing";
            }
            return "unknown (" + iState + ")";
        }
    }
}
