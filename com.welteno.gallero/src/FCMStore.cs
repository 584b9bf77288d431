namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// Risk limits and buying power of the FCMs, keyed by FCM id.
    /// </summary>
    [Serializable]
    public class FCMStore : NotifyStore<FCMRecord>
    {
        /// <summary>
        /// Record position (FCMDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 54013 }, { 1, 28562 }, { 2, 54009 }, { 3, 54035 }, { 4, 53185 }, { 5, 57007 }, { 6, 57008 }, { 7, 54037 }, { 8, 54038 }, { 9, 56971 }, { 10, 57016 }, { 11, 57017 }, { 12, 57018 }, { 13, 57019 }, { 14, 57013 }, { 15, 57014 }, { 16, 57015 }, { 17, 10105 } };
        /// <summary>
        /// False when the server does not keep these limits.
        /// </summary>
        public bool PUB_bSupported = true;

        public override void Add(string sKey, FCMRecord oValue)
        {
            Add(sKey, oValue, 117);
        }

        protected override int WindowMessage(int iType)
        {
            return 1038;
        }
    }
}
