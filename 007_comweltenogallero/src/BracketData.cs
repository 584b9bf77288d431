namespace com.welteno.gallero
{
    /// <summary>
    /// One level of a bracket template, by BracketPos slot, as the server sent it.
    /// </summary>
    public class BracketData : Data<string, BracketPos>
    {
    }
}
