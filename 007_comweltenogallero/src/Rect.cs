using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Win32 RECT: edges in pixels, as user32 reads and writes them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
