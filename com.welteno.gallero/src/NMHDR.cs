using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Win32 NMHDR, the header of a WM_NOTIFY message: the sending control's window, its id and
    /// the notification code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NMHDR
    {
        public IntPtr hwndFrom;
        public IntPtr idFrom;
        public uint code;
    }
}
