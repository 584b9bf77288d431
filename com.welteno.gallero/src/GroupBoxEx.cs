/*
 * A group box that turns on double buffering to reduce flicker when painting.
 */
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class GroupBoxEx : GroupBox
    {
        public GroupBoxEx()
        {
            this.DoubleBuffered = true;
        }
    }
}
