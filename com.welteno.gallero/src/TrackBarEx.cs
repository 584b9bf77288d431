using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace com.welteno.gallero
{
    /// <summary>
    /// TrackBar whose background always comes from its parent's BackColor.
    /// </summary>
    public class TrackBarEx : TrackBar
    {
        private const int WM_DWMCOMPOSITIONCHANGED = 0x31A;
        private const int WM_THEMECHANGED = 0x31E;


        protected override void WndProc(ref Message oMsg)
        {
            try
            {
                int iMsg = oMsg.Msg;

                // After a theme or desktop composition change, the parent colour is applied again.
                if ((iMsg == WM_DWMCOMPOSITIONCHANGED) | (iMsg == WM_THEMECHANGED))
                {
                    OnCreateControl2();
                }

                base.WndProc(ref oMsg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hidden from the designer, and assignments are ignored. The colour is set only through
        /// base.BackColor from the parent.
        /// </summary>
        [Browsable(false)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { }
        }

        /// <summary>
        /// Same as OnCreateControl but without the base call, so it can run again after creation.
        /// </summary>
        protected void OnCreateControl2()
        {
            try
            {
                // Permit the control to display a transparent background
                // without this style, the control will have a white background
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                // Without a parent, the current colour is kept.
                if (this.Parent != null)
                {
                    base.BackColor = this.Parent.BackColor;
                }

            }
            catch
            {
            }

        }

        protected override void OnCreateControl()
        {
            try
            {
                // Permit the control to display a transparent background
                // without this style, the control will have a white background
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                if (this.Parent != null)
                {
                    base.BackColor = this.Parent.BackColor;
                }

                base.OnCreateControl();

            }
            catch
            {
            }

        }

    }
}
