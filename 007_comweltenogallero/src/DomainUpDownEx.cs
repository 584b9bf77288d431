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
