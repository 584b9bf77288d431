using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Device, state, field and error names the display pages use, as the values of the classes
    /// that own them.
    /// </summary>
    public class OMDefines
    {
        // device types
        public const int OMT_IODEVICE = OMDeviceInfo.IO_DEVICE;
        public const int OMT_CONNECTOR = OMDeviceInfo.CONNECTOR_DEVICE;
        public const int OMT_EXT_DEVICE = OMDeviceInfo.EXT_DEVICE;

        // io types
        public const int IOD_CLIENT = OMIODeviceInfo.CLIENT_TYPE;
        public const int IOD_SERVER = OMIODeviceInfo.SERVER_TYPE;
        public const int IOD_READ_FILE = OMIODeviceInfo.INPUT_FILE_TYPE;
        public const int IOD_WRITE_FILE = OMIODeviceInfo.OUTPUT_FILE_TYPE;

        // states
        public const int IOD_UNDEF_STATE = 0;
        public const int IOD_STOP = OMStatus.DEVICE_CLOSED;
        public const int CND_STOP = OMStatus.DEVICE_CLOSED;

        // encyclopaedia type of pages
        public const int OEM_PAGES = OMEnc.PAGE_TYPE;

        // fields
        public const int MNM_DEVICE_NAME = OMFieldIds.MNM_DEVICE_NAME;
        public const int MNM_DEVICE_AKA = OMFieldIds.MNM_DEVICE_AKA;
        public const int MNM_DEVICE_CATEGORY = OMFieldIds.MNM_DEVICE_CATEGORY;
        public const int MNM_GROUP_NAME = OMFieldIds.MNM_GROUP_NAME;
        public const int MNM_ENC_NAME = OMFieldIds.MNM_ENC_NAME;
        public const int MNM_ENVIRONMENT_VARIABLE = OMFieldIds.MNM_ENVIRONMENT_VARIABLE;
        public const int MNM_GENERIC_PARAMETER = OMFieldIds.MNM_GENERIC_PARAMETER;
        public const int MNM_TEXT = OMFieldIds.MNM_TEXT;

        // errors
        public const int OME_INVALID_PARAMETER = OMErrors.OM_BAD_ARGUMENT;
        public const int OME_INTERNAL_ERROR = OMErrors.OM_INTERNAL_ERROR;

        // time format of OMMisc.OMgetFmtTime: DayName MonthName DD HH:MM:SS YYYY
        public const int OME_TIME_LONG = 8;
    }
}
