namespace com.welteno.gallero
{
    /// <summary>
    /// Window messages the watchers send to AppMain.PUB_oIconForm to have an update applied on the
    /// UI thread (besides BrdcastWatcher's 1026 and 1031).
    /// </summary>
    public enum WindowMessage
    {
        WM_USER = 0x400,
        WM_MSGRECEIVER = WM_USER + 10
    }
}
