/*
 * Builds a time entry box from a time-only picker with a six-digit counter laid over its right
 * end. Both sit in a clipped white panel over a background text box, with a scroll bar docked at
 * the right. The wheel and the scroll bar arrows both become UP or DOWN keystrokes sent to
 * whichever inner control has focus. CtlEnter records the last entered inner control so that
 * scrolling keeps acting on it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	/// <summary>
	/// A time picker showing "HH:mm:ss:" with a six-digit counter, 0 to 999999, placed at its right
	/// end for the sub-second part.
	/// </summary>
	public class MsTime : UserControl
	{
		/// <summary>
		/// Stays null until the picker or counter is entered; until then scrolling targets the
		/// picker.
		/// </summary>
		private System.Windows.Forms.Control oActiveControl;     
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel PRI_oPnlDtp;
		private com.welteno.gallero.DateTimePickerEx PRI_oDtp;
		private System.Windows.Forms.VScrollBar PRI_oScUpDown;
		private System.Windows.Forms.ContextMenu PRI_oMnmHide;
		private System.Windows.Forms.TextBox PRI_oTxtBG;
		/// <summary>
		/// Counts 0 to 999999 and starts at 1.
		/// </summary>
		public com.welteno.gallero.NumericUpDownEx Nm;
	
		public MsTime()
		{
			InitializeComponent();
			// Wheel turns are sent as arrow keys, so the picker takes focus first.
			PRI_oDtp.MouseWheel+=new MouseEventHandler(PRI_oDtp_MouseWheel);
			// Sets the date to today with its time at 00:00:00.
			PRI_oDtp.Value=DateTime.Today;
			// Windows versions 5.x and older place the counter 3 pixels down.
			if(Environment.OSVersion.Version.Major<=5)
				this.Nm.Top=3;
		}

		void PRI_oDtp_MouseWheel(object sender, MouseEventArgs e)
		{
			PRI_oDtp.Focus();
			// A zero delta also sends DOWN.
			if (e.Delta>0)
			{
				SendKeys.Send("{UP}");
			}
			else
			{
				SendKeys.Send("{DOWN}");
			}
		}
	

		public DateTimePicker Dtp
		{
			get
			{ 
				return PRI_oDtp;
			}
		}

		/// <summary>
		/// The getter reads only the picker, while the setter also switches the text box, the
		/// scroll bar and tab stopping.
		/// </summary>
		public bool Enabled
		{
			get 
			{
				return PRI_oDtp.Enabled; 
			}
			
			set 
			{
				PRI_oTxtBG.Enabled=value;
				PRI_oDtp.Enabled=value; 
				PRI_oScUpDown.Enabled=value;
				this.TabStop=value;
			}
		}

		/// <summary>
		/// The setter hides the inner controls as well as the user control itself.
		/// </summary>
		public new bool Visible
		{
			get 
			{
				return PRI_oDtp.Visible;
			}
			
			set 
			{
				PRI_oTxtBG.Visible=value;
				PRI_oDtp.Visible=value; 
				base.Visible=value;
			}
		}

		/// <summary>
		/// The background box hands focus straight to the picker.
		/// </summary>
		private void TxtBGEnter(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oDtp.Focus();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		/// <summary>
		/// Focus moves first to the last entered inner control (the picker by default), because
		/// SendKeys goes to the focused control. The scroll bar's upper arrow sends UP.
		/// </summary>
		private void UpDownScroll(object oSender, ScrollEventArgs oArgs)
		{
			try
			{
				Control oControl=PRI_oDtp;
				// While the picker is disabled, a scroll changes nothing.
				if (!PRI_oDtp.Enabled)
				{
					return;
				}

				if (oActiveControl !=null)
				{
					oControl=oActiveControl;
				}

				oControl.Focus();
				// Only arrow clicks send a key; other scroll types just move focus.
				if (oArgs.Type == ScrollEventType.SmallDecrement)
				{
					SendKeys.Send("{UP}");
				}
				else if (oArgs.Type == ScrollEventType.SmallIncrement)
				{
					SendKeys.Send("{DOWN}");
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void SelectAllNmText()
		{
			TextBox oBox;
			foreach (Control oCtl in Nm.Controls)
			{
				oBox=oCtl as TextBox; 
				if (oBox!=null)
				{
					oBox.SelectAll();
				}
			}
		}

		private void CtlEnter(object oSender, EventArgs oArgs)
		{
			oActiveControl=oSender as Control;
		}

		#region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// The panel is 112 pixels wide, so the 124-pixel picker at x -2 is cut off on the right;
		/// the counter at x 66 covers that end.
		/// </summary>
		private void InitializeComponent()
		{
			this.PRI_oPnlDtp = new System.Windows.Forms.Panel();
			this.PRI_oScUpDown = new System.Windows.Forms.VScrollBar();
			this.PRI_oMnmHide = new System.Windows.Forms.ContextMenu();
			this.PRI_oTxtBG = new System.Windows.Forms.TextBox();
			this.Nm = new com.welteno.gallero.NumericUpDownEx();
			this.PRI_oDtp = new com.welteno.gallero.DateTimePickerEx();
			this.PRI_oPnlDtp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Nm)).BeginInit();
			this.SuspendLayout();
			// 
			// PRI_oPnlDtp
			// 
			this.PRI_oPnlDtp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.PRI_oPnlDtp.BackColor = System.Drawing.Color.White;
			this.PRI_oPnlDtp.Controls.Add(this.Nm);
			this.PRI_oPnlDtp.Controls.Add(this.PRI_oDtp);
			this.PRI_oPnlDtp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oPnlDtp.Location = new System.Drawing.Point(3, 2);
			this.PRI_oPnlDtp.Name = "PRI_oPnlDtp";
			this.PRI_oPnlDtp.Size = new System.Drawing.Size(112, 15);
			this.PRI_oPnlDtp.TabIndex = 0;
			// 
			// PRI_oScUpDown
			// 
			this.PRI_oScUpDown.ContextMenu = this.PRI_oMnmHide;
			this.PRI_oScUpDown.Dock = System.Windows.Forms.DockStyle.Right;
			this.PRI_oScUpDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oScUpDown.Location = new System.Drawing.Point(106, 0);
			this.PRI_oScUpDown.Name = "PRI_oScUpDown";
			this.PRI_oScUpDown.Size = new System.Drawing.Size(19, 22);
			this.PRI_oScUpDown.TabIndex = 3;
			this.PRI_oScUpDown.Scroll += new System.Windows.Forms.ScrollEventHandler(this.UpDownScroll);
			// 
			// PRI_oTxtBG
			// 
			this.PRI_oTxtBG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oTxtBG.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PRI_oTxtBG.Location = new System.Drawing.Point(0, 0);
			this.PRI_oTxtBG.Multiline = true;
			this.PRI_oTxtBG.Name = "PRI_oTxtBG";
			this.PRI_oTxtBG.Size = new System.Drawing.Size(125, 22);
			this.PRI_oTxtBG.TabIndex = 2;
			this.PRI_oTxtBG.TabStop = false;
			this.PRI_oTxtBG.Enter += new System.EventHandler(this.TxtBGEnter);
			// 
			// Nm
			// 
			this.Nm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Nm.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Nm.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Nm.FormatString = "000000";
			this.Nm.FormatText = true;
			this.Nm.Location = new System.Drawing.Point(66, 1);
			this.Nm.MapPlusMinus = false;
			this.Nm.Maximum = new System.Decimal(new int[] {
																  999999,
																  0,
																  0,
																  0});
			this.Nm.Name = "Nm";
			this.Nm.Size = new System.Drawing.Size(54, 16);
			this.Nm.TabIndex = 1;
			this.Nm.Value = new System.Decimal(new int[] {
															  1,
															  0,
															  0,
															  0});
			this.Nm.Enter += new System.EventHandler(this.CtlEnter);
			// 
			// PRI_oDtp
			// 
			this.PRI_oDtp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.PRI_oDtp.CalendarFont = new System.Drawing.Font("Trebuchet MS", 8.5F);
			this.PRI_oDtp.CustomFormat = "HH:mm:ss:";
			this.PRI_oDtp.Font = new System.Drawing.Font("Trebuchet MS", 8.5F);
			this.PRI_oDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.PRI_oDtp.Location = new System.Drawing.Point(-2, -1);
			this.PRI_oDtp.Name = "PRI_oDtp";
			this.PRI_oDtp.ShowUpDown = true;
			this.PRI_oDtp.Size = new System.Drawing.Size(124, 21);
			this.PRI_oDtp.TabIndex = 0;
			this.PRI_oDtp.Enter += new System.EventHandler(this.CtlEnter);
			// 
			// MsTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.PRI_oScUpDown);
			this.Controls.Add(this.PRI_oPnlDtp);
			this.Controls.Add(this.PRI_oTxtBG);
			this.Name = "MsTime";
			this.Size = new System.Drawing.Size(125, 22);
			this.PRI_oPnlDtp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Nm)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
