using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Win32 PAINTSTRUCT, filled by BeginPaint and handed back to EndPaint.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public bool fErase;
        public Rect rcPaint;
        public bool fRestore;
        public bool fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }
}
