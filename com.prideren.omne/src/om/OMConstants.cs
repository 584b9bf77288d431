using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// IO device options, encodings, the field ids the stream engine writes its requests and saved
    /// watches with, the watch notification kinds, and field ids named by their number.
    /// </summary>
    public class OMConstants
    {
        // IO devices
        public const int IO_CLIENT = OMIODeviceInfo.CLIENT_TYPE;
        public const int IO_BLOCK = 11;
        public const int IO_NONBLOCK = 10;
        public const int IO_PROT_NORMAL = 17;
        public const int IO_PROT_TNL = 18;
        public const int ALL_STREAM_ACCESS = OMTags.OM_PASS_NORMAL;
        public const int ENCODING_BINARY = OMTags.OM_ENCODED_BIN;
        public const int ENCODING_TEXT = OMTags.OM_ENCODED_UNI;

        // fields of requests and saved watches
        public const int OM_MAX_ID = OMFieldIds.MNM_MAX_FIELD_ID;
        public const int OM_FID_CONTROL = OMFieldIds.MNM_REQUEST;
        public const int OM_FID_NDF_SUBREQ_CODE = OMFieldIds.MNM_FIELD_LIST;
        public const int OM_FID_APPLICATION = OMFieldIds.MNM_GENERIC_PARAMETER;
        public const int OM_FID_ROUTING_MSG_TYPE = OMFieldIds.MNM_DATA_TYPE;
        public const int OM_FID_QUEUED_MSG_TYPE = OMFieldIds.MNM_REPORT_TYPE;

        // watch notifications
        public const int OM_NOTIFY_IMAGE = 1;
        public const int OM_NOTIFY_UPDATE = 2;
        public const int OM_NOTIFY_FLASH_ON = 3;
        public const int OM_NOTIFY_FLASH_OFF = 4;
        public const int OM_NOTIFY_TIMEOUT = 5;

        // field ids by number
        public const int MNM_OM_ID_749 = 749;
        public const int MNM_OM_ID_10100 = 10100;
        public const int MNM_OM_ID_10101 = 10101;
        public const int MNM_OM_ID_10300 = 10300;
        public const int MNM_OM_ID_32766 = 32766;
        public const int MNM_OM_ID_40019 = 40019;
        public const int MNM_OM_ID_40020 = 40020;
        public const int MNM_OM_ID_40021 = 40021;
        public const int MNM_OM_ID_40022 = 40022;
        public const int MNM_OM_ID_40023 = 40023;
        public const int MNM_OM_ID_40024 = 40024;
        public const int MNM_OM_ID_40025 = 40025;
        public const int MNM_OM_ID_40026 = 40026;
        public const int MNM_OM_ID_53076 = 53076;
        public const int MNM_OM_ID_53389 = 53389;
        public const int MNM_OM_ID_53536 = 53536;
        public const int MNM_OM_ID_53557 = 53557;
        public const int MNM_OM_ID_54008 = 54008;
        public const int MNM_OM_ID_54013 = 54013;
        public const int MNM_OM_ID_54014 = 54014;
        public const int MNM_OM_ID_54036 = 54036;
        public const int MNM_OM_ID_54629 = 54629;
        public const int MNM_OM_ID_54710 = 54710;
        public const int MNM_OM_ID_57460 = 57460;
        public const int MNM_OM_ID_57461 = 57461;
        public const int MNM_OM_ID_57462 = 57462;
    }
}
