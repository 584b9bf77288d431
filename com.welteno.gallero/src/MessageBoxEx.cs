/*
 * A fixed-size, always-on-top modal dialog that shows a message beside a question icon, with two
 * buttons. The constructor builds the controls, replaces the caption and loads the icon; Show puts
 * the message into the borderless text box and blocks in ShowDialog until a button closes the
 * form. Both buttons carry DialogResult.Cancel, and each click handler hands focus back to the
 * main frame. Exceptions are written to the shared log instead of being rethrown.
 */
namespace com.welteno.gallero
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// This Dialog from sender will be displayed as a parented (popup using style window) and as a dialog
	/// which is analogue to Message box.
	/// </summary>
	[System.Serializable]
	public class MessageBoxEx : Phoenix
	{
        Button			PRI_oBnCancel;
		Button			PRI_oBnOk;
		TextBox     	textBox1;
		private System.ComponentModel.IComponent components ;
		private System.Drawing.Bitmap			PRI_oQuestion;
		#region constructor section
		public MessageBoxEx()
		{
			try
			{
				InitializeComponent();
				// Replaces the "Welteno" caption set in InitializeComponent.
				Text = "Welteno Trader Pro";
				// If this stays null, OnPaint falls back to the system question icon.
				PRI_oQuestion = AppMain.GetQuestionIcon();
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		#endregion


		/// <summary>
		/// This method will be called for displaying message box.
		/// </summary>
		/// <param name="sMessage">Message to be displayed.</param>
		/// <param name="oIcon">Message box icon.</param>

		public DialogResult Show(string sMessage, MessageBoxIcon oIcon)
		{
			try
			{
				textBox1.Text =sMessage;
				// Show modal dialog
				return ShowDialog();
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				// Callers get Cancel on failure, the same result both buttons produce.
				return DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Dispose unmanaged resources.
		/// </summary>
		/// <param name="bDisposing"></param>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// The components container is released only on an explicit Dispose, not on the
				// finalizer path.
				if (bDisposing && (components != null))
					components.Dispose();

				base.Dispose(bDisposing);
			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		#region Form Designer generated code
		
		/// <summary>
		/// Primary method which will Loads form and initialize controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oBnCancel = new System.Windows.Forms.Button();
			this.PRI_oBnOk = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// PRI_oBnCancel
			// 
			this.PRI_oBnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oBnCancel.Location = new System.Drawing.Point(134, 70);
			this.PRI_oBnCancel.Name = "PRI_oBnCancel";
			this.PRI_oBnCancel.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnCancel.TabIndex = 4;
			this.PRI_oBnCancel.Text = "&Details";
			this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCloseClick);
			// 
			// PRI_oBnOk
			// 
			this.PRI_oBnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oBnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PRI_oBnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oBnOk.Location = new System.Drawing.Point(58, 70);
			this.PRI_oBnOk.Name = "PRI_oBnOk";
			this.PRI_oBnOk.Size = new System.Drawing.Size(70, 22);
			this.PRI_oBnOk.TabIndex = 3;
			this.PRI_oBnOk.Text = "&OK";
			this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(66, 22);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(174, 34);
			this.textBox1.TabIndex = 5;
			this.textBox1.Text = "Order History Summary Not Available";
			// 
			// MessageBoxEx
			// 
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.PRI_oBnCancel;
			this.ClientSize = new System.Drawing.Size(246, 98);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.PRI_oBnCancel);
			this.Controls.Add(this.PRI_oBnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageBoxEx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welteno";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region button event handlers
		/// <summary>
		/// Button event handler which handles closing of form.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void BnCloseClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				Close();
				
				// Focus goes back to the main frame after this form has been closed.
				AppMain.PUB_oMainFrame.Select();
				AppMain.PUB_oMainFrame.Focus();

			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		protected override void OnPaint(PaintEventArgs oArgs)
		{
			try
			{
				// The icon fills a 32x32 box at (10,12), left of the text box, which starts at
				// x=66.
				oArgs.Graphics.DrawImage(PRI_oQuestion != null ? PRI_oQuestion : 
					System.Drawing.SystemIcons.Question.ToBitmap(), 
					new Rectangle(10, 12, 32, 32));
			}
			catch 
			{
			}

			// Runs after the icon is drawn, so Paint subscribers draw over it.
			base.OnPaint(oArgs);
		}
		/// <summary>
		/// Button event handler which handles closing of form.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		private void BnOkClick(object oSender, System.EventArgs oArgs)
		{
			try
			{				
				// Unlike BnCloseClick, the main frame is focused before the form closes.
				AppMain.PUB_oMainFrame.Select();
				AppMain.PUB_oMainFrame.Focus();
				Close();

			}
			catch(Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		#endregion
	}
}
