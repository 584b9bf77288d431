using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Win32 message sending and the message numbers the windows test for.
    /// </summary>
    public static class Win32
    {
        public enum WM
        {
            WM_LBUTTONDOWN = 0x0201,
            WM_PARENTNOTIFY = 0x0210
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
    }
}
