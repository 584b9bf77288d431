using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// The keyboard shortcuts the linked windows share for opening the account orders (Ctrl+O),
    /// quote board (Ctrl+Q), performance analysis (Ctrl+P) and order book (Ctrl+B) windows.
    /// </summary>
    public static class Shrct
    {
        public const Keys AO = Keys.Control | Keys.O;
        public const Keys QB = Keys.Control | Keys.Q;
        public const Keys PA = Keys.Control | Keys.P;
        public const Keys OB = Keys.Control | Keys.B;
    }
}
