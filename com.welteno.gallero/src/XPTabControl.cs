using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Tab control drawn with the system's visual styles (XP themed tabs), double buffered so the
    /// tab strip does not flicker while the launch bar and tab containers resize.
    /// </summary>
    public class XPTabControl : TabControl
    {
        public XPTabControl()
        {
            DoubleBuffered = true;
        }
    }
}
