namespace com.welteno.gallero
{
    /// <summary>
    /// Cell value whose text is painted as is.
    /// </summary>
    public class DoubleValue
    {
        public string sValue;

        public override string ToString()
        {
            return sValue;
        }
    }
}
