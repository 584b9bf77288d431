namespace com.welteno.gallero
{
    /// <summary>
    /// The contract an indicator symbol of a source is drawn on, with the chart settings the
    /// source gives for it (null when not given).
    /// </summary>
    public class LinkedSymbol
    {
        public string sSymbol;
        public string sExchange;
        public int? iPeriod;
        public int? iLookBack;
        public int? iMaxRecords;
    }
}
