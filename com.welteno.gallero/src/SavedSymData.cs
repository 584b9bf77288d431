using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// A quote board row saved with the window: its row index, symbol, exchange and token.
    /// </summary>
    [Serializable]
    public class SavedSymData
    {
        public int Index;
        public string Symbol;
        public string Exchange;
        public string Token;
    }
}
