namespace com.welteno.gallero
{
    /// <summary>
    /// Slots of an account record (AccountRecord, filled through AccountsStore's field maps) that
    /// the windows name; the numbers the other windows read them by (IBDash, EditRiskParam,
    /// AccountsResponse).
    /// </summary>
    public static class AccountField
    {
        public const int Name = 1;
        public const int FcmId = 4;
        public const int AccountIb = 6;
        public const int PnL = 17;
        public const int AccountId = 24;
        public const int MaxLoss = 29;
        public const int AccountBalance = 38;
        public const int RiskMode = 41;
        public const int AvailableMargin = 50;
        public const int FormattedAccountId = 60;
        public const int EnableQuantityLimits = 104;
    }
}
