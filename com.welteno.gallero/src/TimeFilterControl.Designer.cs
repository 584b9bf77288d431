using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class TimeFilterControl : UserControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PRI_oLblTo = new System.Windows.Forms.Label();
            this.PRI_oChkFilter = new System.Windows.Forms.CheckBox();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oLblMap = new com.welteno.gallero.LinkLabelEx();
            this.PRI_oDtpTo = new com.welteno.gallero.TimeControl();
            this.PRI_oDtpFrom = new com.welteno.gallero.TimeControl();
            this.PRI_oLblShowTime = new com.welteno.gallero.LinkLabelEx();
            this.SuspendLayout();

            this.PRI_oLblTo.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.PRI_oLblTo.AutoSize = true;
            this.PRI_oLblTo.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblTo.ForeColor = System.Drawing.Color.White;
            this.PRI_oLblTo.Location = new System.Drawing.Point(111, 7);
            this.PRI_oLblTo.Name = "PRI_oLblTo";
            this.PRI_oLblTo.Size = new System.Drawing.Size(14, 13);
            this.PRI_oLblTo.TabIndex = 3;
            this.PRI_oLblTo.Text = "~";
            this.PRI_oLblTo.Visible = false;

            this.PRI_oChkFilter.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.PRI_oChkFilter.AutoSize = true;
            this.PRI_oChkFilter.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oChkFilter.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.PRI_oChkFilter.ForeColor = System.Drawing.Color.White;
            this.PRI_oChkFilter.Location = new System.Drawing.Point(6, 2);
            this.PRI_oChkFilter.Name = "PRI_oChkFilter";
            this.PRI_oChkFilter.Size = new System.Drawing.Size(52, 20);
            this.PRI_oChkFilter.TabIndex = 0;
            this.PRI_oChkFilter.Text = "From";
            this.PRI_oChkFilter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.PRI_oChkFilter.UseVisualStyleBackColor = false;
            this.PRI_oChkFilter.SizeChanged += new EventHandler(ChkSizeChanged);

            this.PRI_oBnApply.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)));
            this.PRI_oBnApply.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnApply.Location = new System.Drawing.Point(184, 0);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(47, 23);
            this.PRI_oBnApply.TabIndex = 114;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.UseVisualStyleBackColor = true;
            this.PRI_oBnApply.Visible = false;

            this.PRI_oLblMap.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)));
            this.PRI_oLblMap.AutoSize = true;
            this.PRI_oLblMap.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblMap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblMap.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.PRI_oLblMap.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblMap.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblMap.Location = new System.Drawing.Point(30, 3);
            this.PRI_oLblMap.Name = "PRI_oLblMap";
            this.PRI_oLblMap.ShowFocusRect = true;
            this.PRI_oLblMap.Size = new System.Drawing.Size(0, 16);
            this.PRI_oLblMap.TabIndex = 1;
            this.PRI_oLblMap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PRI_oLblMap.Visible = false;
            this.PRI_oLblMap.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));

            this.PRI_oDtpTo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)));
            this.PRI_oDtpTo.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oDtpTo.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oDtpTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oDtpTo.Location = new System.Drawing.Point(126, 1);
            this.PRI_oDtpTo.Name = "PRI_oDtpTo";
            this.PRI_oDtpTo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oDtpTo.Size = new System.Drawing.Size(55, 21);
            this.PRI_oDtpTo.TabIndex = 5;

            this.PRI_oDtpFrom.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)));
            this.PRI_oDtpFrom.BackColor = System.Drawing.SystemColors.Window;
            this.PRI_oDtpFrom.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oDtpFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oDtpFrom.Location = new System.Drawing.Point(54, 1);
            this.PRI_oDtpFrom.Name = "PRI_oDtpFrom";
            this.PRI_oDtpFrom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oDtpFrom.Size = new System.Drawing.Size(54, 21);
            this.PRI_oDtpFrom.TabIndex = 2;

            this.PRI_oLblShowTime.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.PRI_oLblShowTime.AutoSize = true;
            this.PRI_oLblShowTime.BackColor = System.Drawing.Color.Transparent;
            this.PRI_oLblShowTime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PRI_oLblShowTime.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            this.PRI_oLblShowTime.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.PRI_oLblShowTime.LinkColor = System.Drawing.Color.White;
            this.PRI_oLblShowTime.Location = new System.Drawing.Point(54, 3);
            this.PRI_oLblShowTime.Name = "PRI_oLblShowTime";
            this.PRI_oLblShowTime.ShowFocusRect = true;
            this.PRI_oLblShowTime.Size = new System.Drawing.Size(0, 16);
            this.PRI_oLblShowTime.TabIndex = 113;
            this.PRI_oLblShowTime.Visible = false;
            this.PRI_oLblShowTime.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.PRI_oLblShowTime.OnEnterPressed += new MethodInvoker(LblEnterPressed);
            this.PRI_oLblShowTime.MouseUp += new MouseEventHandler(LblMouseUp);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.PRI_oBnApply);
            this.Controls.Add(this.PRI_oLblMap);
            this.Controls.Add(this.PRI_oDtpTo);
            this.Controls.Add(this.PRI_oDtpFrom);
            this.Controls.Add(this.PRI_oLblTo);
            this.Controls.Add(this.PRI_oLblShowTime);
            this.Controls.Add(this.PRI_oChkFilter);
            this.Name = "TimeFilterControl";
            this.Size = new System.Drawing.Size(232, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label PRI_oLblTo;
        public System.Windows.Forms.CheckBox PRI_oChkFilter;
        public System.Windows.Forms.Button PRI_oBnApply;
        public LinkLabelEx PRI_oLblMap;
        public TimeControl PRI_oDtpTo;
        public TimeControl PRI_oDtpFrom;
        public LinkLabelEx PRI_oLblShowTime;
    }
}
