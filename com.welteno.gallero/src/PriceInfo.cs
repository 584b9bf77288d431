/*
 * Shows a title and key/value lines as text in one auto-sizing label on a borderless, 80%-opaque
 * window. Each Show call rebuilds the whole text, and any exception is logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace com.welteno.gallero
{
    
    public class PriceInfo : Phoenix
    {
        private IContainer components;
        public Label PRI_oLabel;

        public PriceInfo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// oListVal pairs with oListKeys by index and needs at least as many items; otherwise the
        /// fault is logged and the label keeps its old text.
        /// </summary>
        public void Show(string sTitle, List<String> oListKeys, List<String> oListVal)
        {
            try
            {
                StringBuilder oTTInfo = new StringBuilder();
                oTTInfo.Append(sTitle);
                oTTInfo.Append("\n");

                for (int i = 0; i < oListKeys.Count; i++)
                {
                    oTTInfo.Append(oListKeys[i]);
                    // Right-aligns the value in 12 characters, so "9.50" gets eight leading
                    // spaces.
                    oTTInfo.Append(String.Format("{0, 12}", oListVal[i]));
                    oTTInfo.Append("\n");

                }
                this.PRI_oLabel.Text = oTTInfo.ToString();
              
            }
            catch (Exception er)
            {
                AppMain.PUB_oCommonFuns.addToLog(er);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Manual start position leaves the window's placement to the caller.
        /// </summary>
        private void InitializeComponent()
        {
            PRI_oLabel = new Label();
            SuspendLayout();
            // 
            // PRI_oLabel
            // 
            PRI_oLabel.AutoSize = true;
            PRI_oLabel.BackColor = Color.Black;
            PRI_oLabel.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            PRI_oLabel.ForeColor = Color.Gainsboro;
            PRI_oLabel.Location = new Point(1, 1);
            PRI_oLabel.Margin = new Padding(1);
            PRI_oLabel.Name = "PRI_oLabel";
            PRI_oLabel.Size = new Size(0, 16);
            PRI_oLabel.TabIndex = 0;
            PRI_oLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // PriceInfo
            // 
            AutoScaleDimensions = new SizeF(6F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.Gray;
            ClientSize = new Size(47, 50);
            ControlBox = false;
            Controls.Add(PRI_oLabel);
            Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PriceInfo";
            Opacity = 0.8D;
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Text = "PriceInfo";
            ResumeLayout(false);
            PerformLayout();
        }

      
    }
}
