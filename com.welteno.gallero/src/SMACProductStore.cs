namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// Product settings (SMAC) at FCM, IB or account level, keyed by level key plus product token. AppMain holds one store per level; the message code (NotifyMsg.SMAC_FCM/IB/ACC) picks the main frame message that reaches it.
    /// </summary>
    [Serializable]
    public class SMACProductStore : NotifyStore<SMACProductRecord>
    {
        /// <summary>
        /// Record position (SMACProductDataPos), message field; positions 0-3 and 5 are set from the key.
        /// </summary>
        public static readonly int[,] PUB_iFieldMapBRD = new int[,] { { 4, 53389 }, { 6, 40026 }, { 7, 40020 }, { 8, 40022 }, { 9, 40021 }, { 10, 40023 }, { 11, 40025 }, { 12, 40024 }, { 13, 57460 }, { 14, 57461 }, { 15, 57462 } };

        protected override int WindowMessage(int iType)
        {
            return iType == NotifyMsg.SMAC_FCM ? 1054 : (iType == NotifyMsg.SMAC_IB ? 1055 : 1056);
        }
    }
}
