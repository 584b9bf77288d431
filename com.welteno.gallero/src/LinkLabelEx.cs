using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Link label that can take the focus, optionally without the focus rectangle, and reports the
    /// Enter key (OnEnterPressed, OnEnterKey). Tag2 holds a second tag, such as a paired control.
    /// </summary>
    public class LinkLabelEx : LinkLabel
    {
        private bool PRI_bShowFocusRect = true;
        private object PRI_oTag2;

        public event MethodInvoker OnEnterPressed;
        public event EventHandler OnEnterKey;

        public bool ShowFocusRect
        {
            get { return PRI_bShowFocusRect; }
            set
            {
                PRI_bShowFocusRect = value;
                Invalidate();
            }
        }

        public object Tag2
        {
            get { return PRI_oTag2; }
            set { PRI_oTag2 = value; }
        }

        protected override bool ShowFocusCues
        {
            get { return PRI_bShowFocusRect && base.ShowFocusCues; }
        }

        // Mono's LinkLabel invalidates its links' regions when the focus comes or goes, and they
        // are null until its text is laid out: the focus then moves without the repaint.
        protected override void Select(bool directed, bool forward)
        {
            try { base.Select(directed, forward); } catch (NullReferenceException) { }
        }

        protected override void OnGotFocus(EventArgs oArgs)
        {
            try { base.OnGotFocus(oArgs); } catch (NullReferenceException) { }
        }

        protected override void OnLostFocus(EventArgs oArgs)
        {
            try { base.OnLostFocus(oArgs); } catch (NullReferenceException) { }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Enter)
                {
                    oArgs.Handled = true;
                    if (OnEnterPressed != null)
                        OnEnterPressed();
                    if (OnEnterKey != null)
                        OnEnterKey(this, EventArgs.Empty);
                    return;
                }
                base.OnKeyDown(oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            PRI_oTag2 = null;
            base.Dispose(bDisposing);
        }
    }
}
