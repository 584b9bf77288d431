namespace com.welteno.gallero
{
    /// <summary>
    /// An account's leading or following of an indicator: the role name (sLF) and, for a
    /// follower, the quantity multiplier, the fractional quantity rounding and the seconds after
    /// which a follower order turns to market ("" for never).
    /// </summary>
    public class SourceIndAccData
    {
        public string sAccKey;
        public string sLF;
        public string sQtyMul;
        public string sQtyRnd;
        public string sMarketAfter;
    }
}
