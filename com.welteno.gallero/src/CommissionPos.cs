namespace com.welteno.gallero
{
    /// <summary>
    /// The slots of a CommissionData: a template's fees and its share levels, and a level's share
    /// range and per-share fee.
    /// </summary>
    public enum CommissionPos
    {
        OrderFee,
        MinTicketFee,
        MaxTicketFee,
        MaxTicketType,
        SECFee,
        NSCCFee,
        ExtraCommPerShare,
        ExtraCommPerOrder,
        Levels,
        MinShares,
        MaxShares,
        PerShareFee
    }
}
