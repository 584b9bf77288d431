/*
 * Hosts a control in a tool strip, passing it to the base unchanged.
 */
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public class ToolStripControlHostEx : ToolStripControlHost
    {
        public ToolStripControlHostEx(Control oC) : base(oC)
        {
        }
    }
}
