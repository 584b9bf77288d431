/*
 * Serializable notification that pairs a string key and an int message code with a record. The
 * code constants run from 100 to 146 and skip 103 and 105, so each name maps to a distinct value a
 * receiver can compare against. NotifyMsgAcc derives from this class to add account-change flags.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class NotifyMsg
    {
        public string sKey;
        public int iMessage;
        public BaseRecord oRec;
        /// <summary>
        /// The codes are plain ints, not an enum, so iMessage can hold any int. A new code needs a
        /// value that no other constant here uses, such as 147 or one of the gaps.
        /// </summary>
        public const int ORDER = 100;
        public const int FILL = 101;
        public const int POSITION = 102;
        public const int MRKT_INFO = 104;
        public const int NONE = 106;
        public const int ACCOUNTPNL = 107;
        public const int ACCOUNTRMS = 108;
        public const int ACCOUNTNEW = 109;
        public const int ACCOUNTMOD = 110;
        public const int ACCOUNTCASH = 111;
        public const int ACCOUNTMINBAL = 112;
        public const int MRKT_IMG = 113;
        public const int PRODUCTRMS = 114;
        public const int IB = 115;
        public const int IB_ADD = 116;
        public const int FCM = 117;
        public const int CF = 118;
        public const int FCMPRODUCT = 119;
        public const int CFPRODUCT = 120;
        public const int IBPRODUCT = 121;
        public const int FCMPRODUCTRMS = 122;
        public const int CFPRODUCTRMS = 123;
        public const int IBPRODUCTRMS = 124;
        public const int FCMRMS = 125;
        public const int CFRMS = 126;
        public const int IBRMS = 127;
        public const int EXCHNEW = 128;
        public const int ROUTENEW = 129;
        public const int ROUTEMOD = 130;
        public const int OPT_POLL = 131;
        public const int ACCAUTOLIQTHLD = 132;
        public const int ACCOUNTPRF = 133;
        public const int POSITIONPRF = 134;
        public const int FILLPRF = 135;
        public const int FILLPRF_ACC = 136;
        public const int SMAC_FCM = 137;
        public const int SMAC_IB = 138;
        public const int SMAC_ACC = 139;
        public const int ACCLASTTRADETM = 140;
        public const int NTS_FCM = 141;
        public const int NTS_IB = 142;
        public const int NTS_ACC = 143;
        public const int ACCOUNTTBILL = 144;
        public const int ACCAUTOLIQTRIG = 145;
        public const int ACC_TRD_TIME = 146;
    }
}
