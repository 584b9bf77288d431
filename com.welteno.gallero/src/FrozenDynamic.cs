using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Freeze choices of the order ticket's price, laid out on a panel that the ticket hosts in a
    /// drop-down: follow the market (auto), freeze now, or freeze at a time of day.
    /// </summary>
    public class FrozenDynamic : Form
    {
        public Panel PRI_oPnlFrozen;
        public RadioButton PRI_oRdAuto;
        public RadioButton PRI_oRdFreeze;
        public RadioButton PRI_oRdFreezeAt;
        public TimeControl PRI_oDtpDpFreeze;

        public FrozenDynamic()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The chosen freeze time as whole seconds since midnight, e.g. 14:30:05 gives 52205.
        /// </summary>
        public int GetFreezeAt()
        {
            return (int)PRI_oDtpDpFreeze.Dtp.Value.TimeOfDay.TotalSeconds;
        }

        private void RdFreezeAtCheckedChanged(object oSender, EventArgs oArgs)
        {
            PRI_oDtpDpFreeze.Enabled = PRI_oRdFreezeAt.Checked;
        }

        private void InitializeComponent()
        {
            this.PRI_oPnlFrozen = new Panel();
            this.PRI_oRdAuto = new RadioButton();
            this.PRI_oRdFreeze = new RadioButton();
            this.PRI_oRdFreezeAt = new RadioButton();
            this.PRI_oDtpDpFreeze = new TimeControl();
            this.PRI_oPnlFrozen.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oRdAuto
            // 
            this.PRI_oRdAuto.Checked = true;
            this.PRI_oRdAuto.Location = new Point(6, 4);
            this.PRI_oRdAuto.Name = "PRI_oRdAuto";
            this.PRI_oRdAuto.Size = new Size(150, 20);
            this.PRI_oRdAuto.TabIndex = 0;
            this.PRI_oRdAuto.TabStop = true;
            this.PRI_oRdAuto.Text = "Auto";
            // 
            // PRI_oRdFreeze
            // 
            this.PRI_oRdFreeze.Location = new Point(6, 26);
            this.PRI_oRdFreeze.Name = "PRI_oRdFreeze";
            this.PRI_oRdFreeze.Size = new Size(150, 20);
            this.PRI_oRdFreeze.TabIndex = 1;
            this.PRI_oRdFreeze.Text = "Freeze";
            // 
            // PRI_oRdFreezeAt
            // 
            this.PRI_oRdFreezeAt.Location = new Point(6, 48);
            this.PRI_oRdFreezeAt.Name = "PRI_oRdFreezeAt";
            this.PRI_oRdFreezeAt.Size = new Size(80, 20);
            this.PRI_oRdFreezeAt.TabIndex = 2;
            this.PRI_oRdFreezeAt.Text = "Freeze At";
            this.PRI_oRdFreezeAt.CheckedChanged += new EventHandler(this.RdFreezeAtCheckedChanged);
            // 
            // PRI_oDtpDpFreeze
            // 
            this.PRI_oDtpDpFreeze.BackColor = SystemColors.Window;
            this.PRI_oDtpDpFreeze.Enabled = false;
            this.PRI_oDtpDpFreeze.Location = new Point(88, 46);
            this.PRI_oDtpDpFreeze.Name = "PRI_oDtpDpFreeze";
            this.PRI_oDtpDpFreeze.Size = new Size(71, 24);
            this.PRI_oDtpDpFreeze.TabIndex = 3;
            // 
            // PRI_oPnlFrozen
            // 
            this.PRI_oPnlFrozen.BackColor = SystemColors.Window;
            this.PRI_oPnlFrozen.BorderStyle = BorderStyle.FixedSingle;
            this.PRI_oPnlFrozen.Controls.Add(this.PRI_oRdAuto);
            this.PRI_oPnlFrozen.Controls.Add(this.PRI_oRdFreeze);
            this.PRI_oPnlFrozen.Controls.Add(this.PRI_oRdFreezeAt);
            this.PRI_oPnlFrozen.Controls.Add(this.PRI_oDtpDpFreeze);
            this.PRI_oPnlFrozen.Location = new Point(0, 0);
            this.PRI_oPnlFrozen.Name = "PRI_oPnlFrozen";
            this.PRI_oPnlFrozen.Size = new Size(166, 76);
            this.PRI_oPnlFrozen.TabIndex = 0;
            // 
            // FrozenDynamic
            // 
            this.ClientSize = new Size(166, 76);
            this.Controls.Add(this.PRI_oPnlFrozen);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrozenDynamic";
            this.ShowInTaskbar = false;
            this.Text = "Freeze";
            this.PRI_oPnlFrozen.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
