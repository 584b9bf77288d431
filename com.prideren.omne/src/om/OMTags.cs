using System;
using System.Threading;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Tags shared by the OMNE classes: thread priorities, error codes of the message classes, the
    /// authentication handshake and stream options, and the reply field ids.
    /// </summary>
    public class OMTags
    {
        // thread priorities
        public const ThreadPriority DEFAULT_PRIORITY = ThreadPriority.Normal;
        public const ThreadPriority ADMIN_PRIORITY = ThreadPriority.Normal;
        public const ThreadPriority SERVER_PRIORITY = ThreadPriority.Normal;
        public const ThreadPriority CALLOUT_PRIORITY = ThreadPriority.AboveNormal;
        public const ThreadPriority REAPER_PRIORITY = ThreadPriority.BelowNormal;

        // error codes of the message classes
        public const int BAD_PARAMETER = OMErrors.OM_BAD_ARGUMENT;
        public const int NULL_POINTER = OMErrors.OM_NULL_VALUE;
        public const int EMPTY_OBJECT = OMErrors.OM_NULL_VALUE;
        public const int BAD_FIELD = OMErrors.OM_BAD_VALUE;
        public const int BAD_BYTE_BUFFER = OMErrors.OM_BAD_VALUE;
        public const int BUFFER_OVERFLOW = OMErrors.OM_MSG_TOO_LONG;

        // message type of an OMNM written to an OMMessage
        public const int OMNE_MSGTYPE = 1;

        // type of an SSL client device
        public const int OM_SSL_CLIENT_DEVICE = OMIODeviceInfo.CLIENT_TYPE;

        // authentication handshake: 2 tag bytes open each message
        public static readonly byte[] AUTH_REQUEST = { (byte)'A', (byte)'Q' };
        public static readonly byte[] AUTH_REPLY_YES = { (byte)'A', (byte)'Y' };
        public static readonly byte[] AUTH_REPLY_NO = { (byte)'A', (byte)'N' };
        public const string DEFAULT_USER_NAME = "omne";

        // client authentication flags (plain and SSL streams)
        public const int OM_PASS_NORMAL = 6;
        public const int OM_PASS_STRONG = 7;
        public const int OM_PASS_STRONG_COMPATIBILITY = 8;
        public const int OM_PASS_NONE = 9;
        public const int OM_AUTH_DFLT = OM_PASS_NORMAL;

        // server authentication flags
        public const int OM_AUTH_ADD = 7;
        public const int OM_AUTH_MERGE = 8;
        public const int OM_AUTH_NONE = 9;

        // encodings
        public const int OM_ENCODED_BIN = 1;
        public const int OM_ENCODED_UNI = 2;
        public const int OM_ENCODED_VER = 3;
        public const int OM_ENCODE_FASTBIN = 1;
        public const int OM_ENCODE_PLAIN = 2;
        public const int OM_ENCODE_COMPRSD = 3;

        // rendezvous conditions: wait for at least one answer, answer without waiting
        public const int OM_EQUAL_TO = 0;
        public const int OM_LESS_THAN = 1;

        // reply fields
        public const int OM_RP = OMFieldIds.MNM_RESPONSE;
        public const int OM_ERRNUM = OMFieldIds.MNM_RESPONSE_CODE;
        public const int OM_RPLANG = OMFieldIds.MNM_RESPONSE_LANG;
        public const int OM_USER = OMFieldIds.MNM_USER_MSG;
        public const int OM_SYSTEM = OMFieldIds.MNM_SYSTEM_MSG;
        public const int OM_TIMESTAMP = OMFieldIds.MNM_TIMESTAMP;
        public const int OM_RQTIME = OMFieldIds.MNM_REQUEST_TIME;
        public const int OM_NODEINFO = OMFieldIds.MNM_REQUEST_NODE_INFO;
        public const int OM_FNGRPRNT = OMFieldIds.MNM_FINGERPRINT;
        public const int OM_TRCKEY = OMFieldIds.MNM_TRACE;

        // field ids the plug-in host names here
        public const int MNM_OBJECT_KEY = OMFieldIds.MNM_OBJECT_KEY;
        public const int MNM_GENERIC_PARAMETER = OMFieldIds.MNM_GENERIC_PARAMETER;
        public const int MNM_RESERVED_MIN = OMFieldIds.MNM_RSVD_MNM_MIN;
        public const int MNM_RESERVED_MAX = OMFieldIds.MNM_RSVD_MNM_MAX;
        public const int MNM_CUSTOM_WATCH_FIELD_ID = OMFieldIds.MNM_FIELD_LIST;
    }
}
