using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// An indicator of a source: its id, name and display text, whether the source offers it for
    /// leader/follower ("enabled"), the accounts leading or following it (PRI_oEnabled, account
    /// key to SourceIndAccData) and the contracts its symbols are drawn on.
    /// </summary>
    public class SourceIndData
    {
        public string IndicatorId;
        public string IndicatorName;
        public string SourceLF;
        public SortedList PRI_oEnabled = new SortedList();
        public Dictionary<string, LinkedSymbol> PRI_oSymbols = new Dictionary<string, LinkedSymbol>();

        public string IndicatorDisplay
        {
            get { return string.IsNullOrEmpty(IndicatorName) ? IndicatorId : IndicatorId + " - " + IndicatorName; }
        }
    }
}
