using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Status label that never lays out narrower than MinWidth, also when it springs.
    /// </summary>
    public class ToolStripStatusLabelEx : ToolStripStatusLabel
    {
        private int PRI_iMinWidth;

        public int MinWidth
        {
            get { return PRI_iMinWidth; }
            set { PRI_iMinWidth = value; }
        }

        public override Size GetPreferredSize(Size oConstrainingSize)
        {
            Size oSize = base.GetPreferredSize(oConstrainingSize);

            if (oSize.Width < PRI_iMinWidth)
            {
                oSize.Width = PRI_iMinWidth;
            }

            return oSize;
        }
    }
}
