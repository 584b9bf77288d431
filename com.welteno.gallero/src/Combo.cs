/*
 * Hosts one ComboBoxEx, configured from embedded resources, inside a user control and exposes it
 * through CControl; resizing keeps the two in step.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public class Combo: UserControl
	{
		public ComboBoxEx CControl
		{
			get { return C; }
		}

		private ComboBoxEx C;

		private System.ComponentModel.Container components = null;

		public Combo()
		{
			try
			{
				InitializeComponent();
				AccessibleDefaultActionDescription = "";
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		protected override void Dispose(bool bDisposing)
		{
			try
			{
				if(bDisposing && (components != null))
					components.Dispose();
				
				base.Dispose(bDisposing);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				base.Dispose(bDisposing);
			}
		}
		
		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Combo));
			this.C = new ComboBoxEx();
			this.SuspendLayout();
			// 
			// C
			// 
			this.C.AccessibleDescription = resources.GetString("C.AccessibleDescription");
			this.C.AccessibleName = resources.GetString("C.AccessibleName");
			this.C.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("C.Anchor")));
			this.C.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("C.BackgroundImage")));
			this.C.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("C.Dock")));
			this.C.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.C.Enabled = ((bool)(resources.GetObject("C.Enabled")));
			this.C.Font = ((System.Drawing.Font)(resources.GetObject("C.Font")));
			this.C.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("C.ImeMode")));
			this.C.IntegralHeight = ((bool)(resources.GetObject("C.IntegralHeight")));
			this.C.ItemHeight = ((int)(resources.GetObject("C.ItemHeight")));
			this.C.Location = ((System.Drawing.Point)(resources.GetObject("C.Location")));
			this.C.MaxDropDownItems = ((int)(resources.GetObject("C.MaxDropDownItems")));
			this.C.MaxLength = ((int)(resources.GetObject("C.MaxLength")));
			this.C.Name = "C";
			this.C.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("C.RightToLeft")));
			this.C.Size = ((System.Drawing.Size)(resources.GetObject("C.Size")));
			this.C.TabIndex = ((int)(resources.GetObject("C.TabIndex")));
			this.C.Text = resources.GetString("C.Text");
			this.C.Visible = ((bool)(resources.GetObject("C.Visible")));
			// 
			// Combo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.C);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Combo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize += new EventHandler(NumericResize);
			this.ResumeLayout(false);
		}
		#endregion
		private void NumericResize(object oSender, EventArgs oArgs)
		{
			try
			{
				// Height is copied from the inner box first, so the wrapper always takes the combo
				// box's height; only the width is passed down.
				Height = C.Height;
				C.Width = Width;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}	
		}
	}
}
