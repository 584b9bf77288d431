using System;
using System.Globalization;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// NumericUpDown with a display format (FormatText with FormatString, e.g. "000000" shows 5 as
    /// 000005), optional '+'/'-' keys that step the value (MapPlusMinus), Up/Down steps that tell
    /// whether the value moved, an Enter event, and the outside scroll bar the hosting Numeric uses
    /// as its arrows (UpDown).
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        private bool PRI_bFormatText;
        private string PRI_sFormatString;
        private bool PRI_bFormatWhenNonEmpty;
        private bool PRI_bMapPlusMinus;
        private ScrollBar PRI_oUpDown;

        public event EventHandler OnEnterPressed;

        /// <summary>
        /// Takes negative values too (the loss limits of Preferences); callers that need a floor set
        /// Minimum themselves (e.g. to 0 or 1).
        /// </summary>
        public NumericUpDownEx()
        {
            Minimum = -1000000000;
        }

        public bool FormatText
        {
            get { return PRI_bFormatText; }
            set { PRI_bFormatText = value; UpdateEditText(); }
        }

        public string FormatString
        {
            get { return PRI_sFormatString; }
            set { PRI_sFormatString = value; UpdateEditText(); }
        }

        /// <summary>
        /// With this set an empty box stays empty; only a value that is shown gets the format.
        /// </summary>
        public bool FormatWhenNonEmpty
        {
            get { return PRI_bFormatWhenNonEmpty; }
            set { PRI_bFormatWhenNonEmpty = value; }
        }

        public bool MapPlusMinus
        {
            get { return PRI_bMapPlusMinus; }
            set { PRI_bMapPlusMinus = value; }
        }

        public ScrollBar UpDown
        {
            get { return PRI_oUpDown; }
            set { PRI_oUpDown = value; }
        }

        /// <summary>
        /// Steps the value up by Increment; true when the value changed.
        /// </summary>
        public bool Up()
        {
            decimal mOld = Value;
            UpButton();
            return Value != mOld;
        }

        /// <summary>
        /// Steps the value down by Increment; true when the value changed.
        /// </summary>
        public bool Down()
        {
            decimal mOld = Value;
            DownButton();
            return Value != mOld;
        }

        /// <summary>
        /// The control's own text; ChangingText is cleared after it, as Windows' UpDownBase does
        /// (Mono's is cleared only by a TextChanged, so an unchanged text left it set and the user's
        /// next edit counted as the control's, which Value then never parsed).
        /// </summary>
        protected override void UpdateEditText()
        {
            if (PRI_bFormatText && !string.IsNullOrEmpty(PRI_sFormatString))
            {
                if (PRI_bFormatWhenNonEmpty && string.IsNullOrEmpty(Text))
                {
                    return;
                }
                ChangingText = true;
                Text = Value.ToString(PRI_sFormatString, CultureInfo.CurrentCulture);
                ChangingText = false;
                return;
            }
            base.UpdateEditText();
            ChangingText = false;
        }

        protected override void OnKeyPress(KeyPressEventArgs oArgs)
        {
            if (PRI_bMapPlusMinus && !ReadOnly && (oArgs.KeyChar == '+' || oArgs.KeyChar == '-'))
            {
                if (oArgs.KeyChar == '+')
                {
                    Up();
                }
                else
                {
                    Down();
                }
                oArgs.Handled = true;
                return;
            }
            base.OnKeyPress(oArgs);
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            if (oKeyData == Keys.Return && OnEnterPressed != null)
            {
                OnEnterPressed(this, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref oMsg, oKeyData);
        }
    }
}
