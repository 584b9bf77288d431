/*
 * Builds a fixed-size tool window titled Network that holds an Order group box with three text
 * labels, plus a separate empty label placed over the group's caption. It does nothing beyond
 * creating these controls. Errors during construction or disposal are written to the application
 * log instead of being thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Summary description for NetWork.
    /// </summary>
    [Serializable()]
    public class NetWork : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox PRI_oGpOrder;
        private System.Windows.Forms.Label PRI_oLblOrder;
        private System.Windows.Forms.Label PRI_oLblBufferC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        public NetWork()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
            catch (Exception oAnyException)
            {
                // A failure during control setup is logged and swallowed, so the constructor still
                // returns a form, possibly with some controls not created.
                AppMain.PUB_oCommonFuns.addToLog(oAnyException);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                base.Dispose(bDisposing);
            }
            catch (Exception oAnyException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oAnyException);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oGpOrder = new GroupBoxEx();
            this.PRI_oLblBufferC = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.PRI_oLblOrder = new Label();
            this.PRI_oGpOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oGpOrder
            // 
            // 
            this.PRI_oGpOrder.Controls.Add(this.PRI_oLblBufferC);
            this.PRI_oGpOrder.Controls.Add(this.label1);
            this.PRI_oGpOrder.Controls.Add(this.label2);
            this.PRI_oGpOrder.FlatStyle = FlatStyle.System;
            this.PRI_oGpOrder.Location = new System.Drawing.Point(12, 6);
            this.PRI_oGpOrder.Name = "PRI_oGpOrder";
            this.PRI_oGpOrder.Size = new System.Drawing.Size(220, 78);
            this.PRI_oGpOrder.TabIndex = 0;
            this.PRI_oGpOrder.TabStop = false;
            this.PRI_oGpOrder.Text = "Order    ";
            // 
            // PRI_oLblBufferC
            // 
            this.PRI_oLblBufferC.Location = new System.Drawing.Point(16, 26);
            this.PRI_oLblBufferC.Name = "PRI_oLblBufferC";
            this.PRI_oLblBufferC.Size = new System.Drawing.Size(38, 14);
            this.PRI_oLblBufferC.TabIndex = 2;
            this.PRI_oLblBufferC.Text = "Buffer ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(60, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "2001";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(96, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 14);
            this.label2.TabIndex = 3;
            this.label2.Text = "Messages.";
             // 
            // PRI_oLblOrder
            // 
            this.PRI_oLblOrder.Location = new System.Drawing.Point(60, 4);
            this.PRI_oLblOrder.Name = "PRI_oLblOrder";
            this.PRI_oLblOrder.Size = new System.Drawing.Size(18, 18);
            this.PRI_oLblOrder.TabIndex = 1;            
            // 
            // NetWork
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(264, 274);
            this.Controls.Add(this.PRI_oLblOrder);            
            this.Controls.Add(this.PRI_oGpOrder);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetWork";        
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Network";
            this.PRI_oGpOrder.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
