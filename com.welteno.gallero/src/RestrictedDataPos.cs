namespace com.welteno.gallero
{
    /// <summary>Slots of a restricted symbol entry.</summary>
    public enum RestrictedDataPos
    {
        Symbol,
        Restriction
    }
}
