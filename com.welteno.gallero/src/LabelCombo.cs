/*
 * A user control that stacks two transparent labels: the bottom one docks to the lower edge at 24
 * pixels high and the top one fills the rest. Both are exposed read-only so callers set their text
 * and style directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public class LabelCombo : UserControl
	{
		private System.Windows.Forms.Label PRI_oLblTop;
		private System.Windows.Forms.Label PRI_oLblBottom;
		private System.ComponentModel.Container components = null;

		public LabelCombo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public System.Windows.Forms.Label LabelTop
		{
			get
			{
				return this.PRI_oLblTop;
			}
		}

		public System.Windows.Forms.Label LabelBottom
		{
			get
			{
				return this.PRI_oLblBottom;
			}
		}

		/// <summary>
		/// If disposal throws, the exception is logged and the base disposal is run once more.
		/// </summary>
		protected override void Dispose(bool bDisposing )
		{
			try
			{
			 	if(bDisposing)
				{
		    		if(components != null)
					{ 
						components.Dispose();
					}
				}
				base.Dispose( bDisposing );
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				base.Dispose( bDisposing );
			}
		}

		private void InitializeComponent()
		{
			this.PRI_oLblTop = new System.Windows.Forms.Label();
			this.PRI_oLblBottom = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// PRI_oLblTop
			// 
			this.PRI_oLblTop.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oLblTop.Location = new System.Drawing.Point(0, 0);
			this.PRI_oLblTop.Name = "PRI_oLblTop";
			this.PRI_oLblTop.Size = new System.Drawing.Size(88, 54);
			this.PRI_oLblTop.TabIndex = 0;
			// 
			// PRI_oLblBottom
			// 
			this.PRI_oLblBottom.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLblBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oLblBottom.Location = new System.Drawing.Point(0, 54);
			this.PRI_oLblBottom.Name = "PRI_oLblBottom";
			this.PRI_oLblBottom.Size = new System.Drawing.Size(88, 24);
			this.PRI_oLblBottom.TabIndex = 1;
			// 
			// LabelCombo
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.PRI_oLblTop);
			this.Controls.Add(this.PRI_oLblBottom);
			this.Name = "LabelCombo";
			this.Size = new System.Drawing.Size(88, 78);
			this.ResumeLayout(false);

		}
	
	}
}
