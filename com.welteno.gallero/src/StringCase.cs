namespace com.welteno.gallero
{
    /// <summary>Letter case a symbol search is tried in.</summary>
    public enum StringCase
    {
        Camel,
        Caps,
        Small
    }
}
