namespace com.welteno.gallero
{
    /// <summary>Slots of an easy-to-borrow row.</summary>
    public enum EtoBDataPos
    {
        Symbol,
        Token,
        Description,
        QtyAvailable,
        QtyUsed,
        Borrowable
    }
}
