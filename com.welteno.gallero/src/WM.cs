namespace com.welteno.gallero
{
    /// <summary>
    /// Window messages the index window handles: the parent-notify mouse-down (with the
    /// left-button code in wParam) and its two private data messages (the tradable symbol's comes
    /// from SubWatcher, which sends 1046).
    /// </summary>
    public enum WM
    {
        NCCLIENTHIT = 0x0201,
        LBUTTONDOWNNC = 0x0210,
        WORLD_WTC_DATA = 0x0402,
        ISLD_DATA_SELECTOR = 0x0416
    }
}
