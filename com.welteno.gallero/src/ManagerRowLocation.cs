namespace com.welteno.gallero
{
    /// <summary>
    /// Index of the column manager row among a grid's fixed header rows (GridEx.ManagerRowLocation):
    /// Inside when it is the first header row, Outside when one row (a summary or a custom header)
    /// is inserted above it, as IBDash and the option boards insert theirs.
    /// </summary>
    public static class ManagerRowLocation
    {
        public const int Inside = 0;
        public const int Outside = 1;
        public const int HeadersPanel = 1;
    }
}
