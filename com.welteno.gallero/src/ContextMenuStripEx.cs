/*
 * Subclasses the context menu strip, passing an optional container to the base and adding nothing
 * else.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace com.welteno.gallero
{
    public class ContextMenuStripEx : ContextMenuStrip
    {

        public ContextMenuStripEx(IContainer oIC) : base(oIC)
        {
        }

        public ContextMenuStripEx() : base()
        {
        }

    }

}
