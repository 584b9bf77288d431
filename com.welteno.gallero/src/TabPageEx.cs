/*
 * A tab page with double buffering on in both constructors; the second also passes its text to the
 * base.
 */
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class TabPageEx : TabPage
    {
        public TabPageEx()
        {
            this.DoubleBuffered = true;
        }

        public TabPageEx(string sText) : base(sText)
        {
            this.DoubleBuffered = true;
        }
    }
}
