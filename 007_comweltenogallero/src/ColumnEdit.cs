namespace com.welteno.gallero
{
    /// <summary>Which column settings the column editor offers for a column.</summary>
    public enum ColumnEdit
    {
        FontOnly,
        ColorOnly,
        BackColorOnly
    }
}
