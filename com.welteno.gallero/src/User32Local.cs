using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Holds Win32 imports only; the private constructor blocks instances.
    /// </summary>
    [Serializable]
    public class User32Local
    {
        /// <summary>
        /// Returns milliseconds since system start. The 64-bit count does not wrap after about 49.7
        /// days.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern ulong GetTickCount64();

        /// <summary>
        /// Compares runs of digits as numbers, so "item2" sorts before "item10".
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, [In] ref PAINTSTRUCT lpPaint);

        /// <summary>
        /// Each BeginPaint must be matched by an EndPaint with the same PAINTSTRUCT.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hwnd, out PAINTSTRUCT lpPaint);

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int IsThemeActive();

        public const int SND_ASYNC = 0x0001;
        public const int SND_FILENAME = 0x00020000;

        [DllImport("winmm.dll")]
        public static extern IntPtr PlaySound(string sName, int hmod, uint flags);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageW32(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Mono's user32 on Linux only prints a sent message: there the program's own messages
        /// (WM_USER and up) go to the window's WndProc on its thread, as Windows sends them.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            System.Windows.Forms.Control oCtl;
            if (Msg < 0x400 || Environment.OSVersion.Platform != PlatformID.Unix || (oCtl = System.Windows.Forms.Control.FromHandle(hWnd)) == null)
                return SendMessageW32(hWnd, Msg, wParam, lParam);
            object[] oArgs = { System.Windows.Forms.Message.Create(hWnd, Msg, wParam, lParam) };
            Action oSend = () => typeof(System.Windows.Forms.Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(oCtl, oArgs);
            if (!oCtl.InvokeRequired)
                oSend();
            else
            {
                // Windows handles a message sent to a thread that waits for a lock inside that wait;
                // Mono does not, so a sender holding the lock (a watch's notify) would wait forever:
                // after a second the message is left queued for the window's thread.
                IAsyncResult oResult = oCtl.BeginInvoke(oSend);
                if (!oResult.AsyncWaitHandle.WaitOne(1000))
                    return IntPtr.Zero;
                oCtl.EndInvoke(oResult);
            }
            return ((System.Windows.Forms.Message)oArgs[0]).Result;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll")]
        public static extern IntPtr ShowWindow(IntPtr hWnd, short cmdShow);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(int hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, ref Rect lpRect, bool bErase);

        [DllImport("user32.dll")]
        public static extern IntPtr ShowScrollBar(IntPtr hWnd, int wBar, int bShow);

        public const int SW_SHOWNOACTIVATE = 4;
        public const int HWND_TOPMOST = -1;
        public const int WM_HSCROLL = 0x0114;
        public const int WM_VSCROLL = 0x0115;

        public enum ShowWindowCommand
        {
            SHOWNOACTIVATE = 4
        }

        [Flags]
        public enum SetWindowPosFlags
        {
            DoNotActivate = 0x0010
        }

        private User32Local()
        {
        }
    }
}
