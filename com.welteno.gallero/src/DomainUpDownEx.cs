using System;
using System.Reflection;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// DomainUpDown whose '+' and '-' keys step through the list when MapPlusMinus is set, and
    /// whose Up and Down steps tell whether the selection moved.
    /// </summary>
    public class DomainUpDownEx : DomainUpDown
    {
        private bool PRI_bMapPlusMinus;

        public bool MapPlusMinus
        {
            get { return PRI_bMapPlusMinus; }
            set { PRI_bMapPlusMinus = value; }
        }

        /// <summary>
        /// Items.Clear() for the price lists: Mono's DomainUpDown keeps its selected index through
        /// Clear (and shifts it on the next Adds), so the next selection reads past the list; the
        /// index is dropped as Windows drops it.
        /// </summary>
        public static void ClearItems(DomainUpDown oUpDown)
        {
            oUpDown.Items.Clear();
            FieldInfo oIndex = typeof(DomainUpDown).GetField("selected_index", BindingFlags.Instance | BindingFlags.NonPublic);
            if (oIndex != null)
                oIndex.SetValue(oUpDown, -1);
        }

        /// <summary>
        /// Text changed other than to the selected item's (as UpdateEditText puts it) is the user's
        /// edit: as Windows' DomainUpDown does, the selected index is dropped and SelectedItemChanged
        /// raised, so the windows' handlers take the typed text. Mono's raises nothing, keeps the old
        /// item selected, and marks its own keys' text as the control's change (ChangingText).
        /// </summary>
        protected override void OnTextBoxTextChanged(object oSource, EventArgs oArgs)
        {
            base.OnTextBoxTextChanged(oSource, oArgs);
            if (SelectedItem == null)
                OnSelectedItemChanged(this, oArgs);
            else if (Text != SelectedItem.ToString())
                SelectedIndex = -1;
        }

        public bool Up()
        {
            object oOld = SelectedItem;
            UpButton();
            return SelectedItem != oOld;
        }

        public bool Down()
        {
            object oOld = SelectedItem;
            DownButton();
            return SelectedItem != oOld;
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
    }
}
