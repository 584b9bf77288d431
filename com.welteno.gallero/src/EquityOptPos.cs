namespace com.welteno.gallero
{
    /// <summary>Slots of an EquityOptData row: the strike and the put and call symbols and tokens (E: the equity-style ones).</summary>
    public enum EquityOptPos
    {
        StrikeAPI,
        StrikeQ,
        Put,
        PutToken,
        Call,
        CallToken,
        PutE,
        PutTokenE,
        CallE,
        CallTokenE
    }
}
