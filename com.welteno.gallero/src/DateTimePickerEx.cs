/*
 * The first time the picker is hidden, it feeds itself a synthetic left-button press and release
 * near its lower right corner and then activates its form. Both messages go straight into WndProc,
 * so they are handled before OnVisibleChanged returns. PRI_bDone limits this to at most once per
 * instance.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace com.welteno.gallero
{
    public class DateTimePickerEx : DateTimePicker
    {
        private const int WM_LBUTTON_UP = 0x202;
        private const int WM_LBUTTON_DOWN = 0x201;

        private bool PRI_bDone = false;

        [DllImport("USER32.DLL")]
        public static extern int PostMessage(IntPtr hwnd, int msg, int key, int lParam);

        /// <summary>
        /// Keeps the low 16 bits and sign-extends bit 15, so 0x8005 gives -32763 and 90 stays 90.
        /// </summary>
        private static short LOWORD(int dw)
        {
            short wResult = 0;

            ushort usLow = (ushort)(dw & 0x7FFF);
            ushort usHi = 0x8000;

            if ((dw & 0x8000) != 0)
            {
                wResult = (short)(usHi | usLow);
            }
            else
            {
                wResult = (short)usLow;
            }

            return wResult;
        }

        /// <summary>
        /// Packs x into the low word and y into the high word, as mouse messages expect: x 90 and y
        /// 14 give 0x000E005A.
        /// </summary>
        private static int MAKELONG(int wLow, int wHigh)
        {
            int intLow = LOWORD(wLow);
            short intHigh = LOWORD(wHigh);
            int dwValue = 0x10000 * intHigh;
            int iResult = intLow | dwValue;
            return iResult;
        }

        protected override void OnVisibleChanged(EventArgs oArgs)
        {
            try
            {
                base.OnVisibleChanged(oArgs);

                if (this.Visible == true)
                {
                    return;
                }

                if (PRI_bDone == true)
                {
                    return;
                }

                Form oF;
                Message oMsg;

                PRI_bDone = true;

                // A width of 100 and a height of 20 put the click at (90, 14) in client
                // coordinates.
                int iWidth = this.Width - 10;
                int iHeight = this.Height - 6;

                oMsg = Message.Create((IntPtr)this.Handle, WM_LBUTTON_DOWN, (IntPtr)0, (IntPtr)MAKELONG(iWidth, iHeight));
                this.WndProc(ref oMsg);

                oMsg = Message.Create((IntPtr)this.Handle, WM_LBUTTON_UP, (IntPtr)0, (IntPtr)MAKELONG(iWidth, iHeight));
                this.WndProc(ref oMsg);

                if ((oF = this.FindForm()) != null)
                {
                    oF.Activate();
                }

            }
            catch
            {
            }

        }


    }
}
