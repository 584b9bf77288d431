namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// Per-product risk limits of the FCMs, keyed by the token of FCM id, exchange and product.
    /// </summary>
    [Serializable]
    public class FCMProductStore : NotifyStore<FCMProductRecord>
    {
        /// <summary>
        /// Record position (FCMProductDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 54013 }, { 1, 28562 }, { 2, 54009 }, { 3, 54035 }, { 4, 53185 }, { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 }, { 11, 10105 } };
        /// <summary>
        /// The exposure part of PUB_iFieldMapRR, which the risk updates carry.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 } };

        public override void Add(string sKey, FCMProductRecord oValue)
        {
            Add(sKey, oValue, 119);
        }

        protected override int WindowMessage(int iType)
        {
            return 1041;
        }
    }
}
