/*
 * Reads and writes a window's placement through user32 GetWindowPlacement and SetWindowPlacement.
 * Each call is wrapped so that a missing entry point is ignored and any other exception is logged
 * instead of thrown. A placement read here can be handed back to SetWindowPlacement, or to
 * SetMinWindowPlacement, to restore the window.
 */
using System;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    [Serializable]
    public class WndPlacement
    {
        /// <summary>
        /// These private externs share their names with the public methods. Calls that pass the
        /// placement by ref resolve to the externs, while the public overloads take it by value, so
        /// the wrappers never call themselves.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WindowPlacement wndP);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, ref WindowPlacement wndP);

        private WndPlacement()
        {
        }

        public static WindowPlacement GetWindowPlacement(IntPtr Handle)
        {
            WindowPlacement wndP;
            try
            {
                // Win32 requires length to hold the structure's size before GetWindowPlacement is
                // called.
                wndP = new WindowPlacement
                {
                    length = Marshal.SizeOf(typeof(WindowPlacement))
                };
                GetWindowPlacement(Handle, ref wndP);

                return wndP;
            }
            catch (EntryPointNotFoundException)
            {
                // Where user32 has no window placements (Mono on Linux) the saved size and
                // position stand alone.
                return default(WindowPlacement);
            }
            catch (Exception ex)
            {
                // After logging, the caller gets a default placement instead of an exception.
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return default(WindowPlacement);
            }
        }

        public static void SetWindowPlacement(IntPtr Handle, WindowPlacement wndP)
        {
            try
            {
                SetWindowPlacement(Handle, ref wndP);
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void SetMinWindowPlacement(IntPtr Handle, WindowPlacement wndP)
        {
            try
            {
                // Flag 1 is WPF_SETMINPOSITION, which makes Win32 also apply the minimized
                // position stored in the placement. It is or-ed in, so any flags already set are
                // kept.
                wndP.flags |= 1;
                SetWindowPlacement(Handle, ref wndP);
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
