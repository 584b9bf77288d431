namespace com.welteno.gallero
{
    /// <summary>Slots of a strategy entry of the synthetic board.</summary>
    public enum StratDataPos
    {
        Legs
    }
}
