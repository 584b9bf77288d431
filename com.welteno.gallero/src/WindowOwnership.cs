namespace com.welteno.gallero
{
    /// <summary>
    /// Whether a saved window was inside the main window. The main window saves MdiChild and the
    /// windows test for Attached on reopening, so the two are one value.
    /// </summary>
    public enum WindowOwnership
    {
        None,
        MdiChild,
        Attached = MdiChild
    }
}
