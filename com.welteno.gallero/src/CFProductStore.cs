namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// Per-product risk limits of the clearing firms, keyed by the token of clearing firm id, exchange and product.
    /// </summary>
    [Serializable]
    public class CFProductStore : NotifyStore<CFProductRecord>
    {
        /// <summary>
        /// Record position (CFProductDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapRR = new int[,] { { 0, 53184 }, { 1, 28562 }, { 2, 54009 }, { 3, 54035 }, { 4, 53185 }, { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 }, { 11, 10105 } };
        /// <summary>
        /// The exposure part of PUB_iFieldMapRR, which the risk updates carry.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 5, 57007 }, { 6, 57008 }, { 7, 749 }, { 8, 10101 }, { 9, 54037 }, { 10, 54038 } };

        public override void Add(string sKey, CFProductRecord oValue)
        {
            Add(sKey, oValue, 120);
        }

        protected override int WindowMessage(int iType)
        {
            return 1040;
        }
    }
}
