namespace com.welteno.gallero
{
    /// <summary>
    /// Which settings the column editor offers for a column. A column without one (null) offers
    /// them all.
    /// </summary>
    public sealed class ColumnEdit
    {
        public static readonly ColumnEdit FontOnly = new ColumnEdit();
        public static readonly ColumnEdit ColorOnly = new ColumnEdit();
        public static readonly ColumnEdit BackColorOnly = new ColumnEdit();

        private ColumnEdit()
        {
        }
    }
}
