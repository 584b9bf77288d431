namespace com.welteno.gallero
{
    using System;

    /// <summary>
    /// Order alerts (failed requests) in the order they came, keyed by that index.
    /// </summary>
    [Serializable]
    public class AlertStore : CommonStore<int, AlertRecord>
    {
        /// <summary>
        /// Record position (AlertDataPos), message field.
        /// </summary>
        public static readonly int[,] PUB_iFieldMap = new int[,] { { 1, 50100 }, { 2, 10300 }, { 3, 31003 }, { 4, 54008 }, { 5, 10303 } };

        public delegate void ItemAddedHandler(int iIndex);
        /// <summary>
        /// Raised with the index of each alert added.
        /// </summary>
        public event ItemAddedHandler OnItemAdded;

        public int Count
        {
            get { return GetCount(); }
        }

        public void Add(AlertRecord oValue)
        {
            try
            {
                int iIndex = GetCount();
                base.Add(iIndex, oValue);
                if (OnItemAdded != null)
                    OnItemAdded(iIndex);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public AlertRecord Get(int iIndex)
        {
            AlertRecord oValue;
            Contains(iIndex, out oValue);
            return oValue;
        }
    }
}
