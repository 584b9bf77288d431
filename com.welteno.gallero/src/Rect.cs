using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Win32 RECT: left, top, right and bottom edges in pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
