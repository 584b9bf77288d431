namespace com.welteno.gallero
{
    /// <summary>
    /// How a saved window was held: free standing, as a child of the main window, or attached to
    /// a container window.
    /// </summary>
    public enum WindowOwnership
    {
        None,
        MdiChild,
        Attached
    }
}
