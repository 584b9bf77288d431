using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Keeps the mouse wheel away from a window while it is trapped (the chart traps itself while
    /// an indicator is added and its dialog is open): wheel messages for the window or any of its
    /// controls are dropped until it is released.
    /// </summary>
    public static class InterceptMouse
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        private static List<Form> PRI_oTrapped = new List<Form>();
        private static WheelFilter PRI_oFilter;

        public static void TrapMouse(Form oForm)
        {
            if (PRI_oTrapped.Contains(oForm))
            {
                return;
            }
            PRI_oTrapped.Add(oForm);
            if (PRI_oFilter == null)
            {
                PRI_oFilter = new WheelFilter();
                Application.AddMessageFilter(PRI_oFilter);
            }
        }

        public static void UnTrapMouse(Form oForm)
        {
            PRI_oTrapped.Remove(oForm);
            if (PRI_oTrapped.Count == 0 && PRI_oFilter != null)
            {
                Application.RemoveMessageFilter(PRI_oFilter);
                PRI_oFilter = null;
            }
        }

        private class WheelFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message oMsg)
            {
                if (oMsg.Msg != WM_MOUSEWHEEL)
                {
                    return false;
                }
                Control oTarget = Control.FromHandle(oMsg.HWnd);
                Form oForm = oTarget == null ? null : oTarget.FindForm();
                return oForm != null && PRI_oTrapped.Contains(oForm);
            }
        }
    }
}
