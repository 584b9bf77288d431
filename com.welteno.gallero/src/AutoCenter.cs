using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Holder of the order book's frozen/auto-center popup panel; the form itself is never shown,
    /// only PRI_oPnlAutoCenter is hosted. The auto-center choices themselves live on the Analytics
    /// panel.
    /// </summary>
    public class AutoCenter : Form
    {
        public Panel PRI_oPnlAutoCenter;

        public AutoCenter()
        {
            this.PRI_oPnlAutoCenter = new Panel();
            this.SuspendLayout();
            this.PRI_oPnlAutoCenter.BackColor = SystemColors.Window;
            this.PRI_oPnlAutoCenter.BorderStyle = BorderStyle.FixedSingle;
            this.PRI_oPnlAutoCenter.Location = new Point(0, 0);
            this.PRI_oPnlAutoCenter.Name = "PRI_oPnlAutoCenter";
            this.PRI_oPnlAutoCenter.Size = new Size(160, 60);
            this.ClientSize = new Size(160, 60);
            this.Controls.Add(this.PRI_oPnlAutoCenter);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "AutoCenter";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
