using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Sizable window whose grid columns follow its width: OnColumnResize is raised each time the
    /// window's size changes, so the window can reposition its columns.
    /// </summary>
    [Serializable]
    public class ResizableForm : com.welteno.Phoenix
    {
        public event MethodInvoker OnColumnResize;

        protected override void OnSizeChanged(EventArgs oArgs)
        {
            base.OnSizeChanged(oArgs);
            try
            {
                if (OnColumnResize != null)
                {
                    OnColumnResize();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
