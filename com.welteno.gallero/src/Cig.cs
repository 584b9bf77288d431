using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	/// <summary>
	/// Summary description for CIG.
	/// </summary>
	public class Cig : UserControl
	{
		private int PRI_iWedge1 = 0;
		private int PRI_iWedge2 = 0;
		//Wedge1 value. Setter accepts values between 0 and 1.
		private double PRI_dWedge1 = 0.3333d;
		//Green wedge value. Setter accepts values between 0 and 100.
		private double PRI_dWedge2 = 66.66d;
		//To hold the text to be printed at centre of wedge1
		public string PRI_s1 = null;
		//To hold the text to be printed at centre of wedge2
		public string PRI_s2 = null;
		//To hold the text to be printed at centre of wedge3
		public string PRI_s3 = null;
		//Object to hold the string format and its properties
		public static StringFormat PRI_oStringFormat = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// One StringFormat is shared by every bar. Labels are centred both ways on one line, and
		/// text that does not fit is cut at a character boundary instead of wrapping.
		/// </summary>
		static Cig()
		{
			try
			{
				PRI_oStringFormat = new StringFormat();
				PRI_oStringFormat.FormatFlags = StringFormatFlags.NoWrap;
				PRI_oStringFormat.Trimming = StringTrimming.Character;
				PRI_oStringFormat.LineAlignment = StringAlignment.Center;
            PRI_oStringFormat.Alignment = StringAlignment.Center;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

        /// <summary>
		/// Constructor for default initialization
		/// </summary>
		public Cig()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();

			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Sets the wedge percentage only if it is between 0 and 1;
		/// other values are ignored.
		/// </summary>
		public double Wedge1
		{
			get
			{
				return PRI_dWedge1;
			}
			set
			{
				// Out-of-range values leave the previous fraction in place.
				if(value <=1 && value >=0)
					PRI_dWedge1 = value;
			}
		}

		/// <summary>
		/// Sets the wedge percentage only if it is between 0 and 100;
		/// other values are ignored.
		/// </summary>
		public double Wedge2
		{
			get
			{
				return PRI_dWedge2;
			}
			set
			{
				if(value <=100 && value >=0)
					PRI_dWedge2 = value;
			}
		}

        /// <summary>
        /// Turns a fraction of the bar into a pixel width. For example, 0.25 on a 165 px bar is
        /// 41.25, which rounds to 41.
        /// </summary>
        private int GetConvertedWedge(double dWedgePc)
		{
			try
			{
				return (int)Math.Round((dWedgePc * Width));
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				// On failure the raw value, truncated, is used as the pixel width.
				return (int)dWedgePc;
			}
			
		}

		private void PaintSlice(Graphics oG, Rectangle oRect, String sText)
		{
		}

		/// <summary>
		/// Paint the CIG with the appropriate wedge widths.
		/// Stores the current Wedge1 and Wedge2 sizes in the Wedge1 and Wedge2 member variables.
		/// </summary>
		/// <param name="oArgs"> Parameter with the graphics details. </param>
		protected override void OnPaint(PaintEventArgs oArgs)
		{
			try
			{
				Rectangle lRrect;
				int iHeight = Height;
				int iWedge1 = GetConvertedWedge(this.PRI_dWedge1);
				int iWedge2 = GetConvertedWedge(this.PRI_dWedge2 / 100d);
				PRI_iWedge1 = iWedge1;
				// PRI_iWedge2 is where the second segment ends, not its width. Width 165,
				// fractions 0.2 and 0.5 give 33 and 82 (82.5 rounds to even), so the end is 115
				// and the third segment is 50 px.
				PRI_iWedge2= iWedge1 + iWedge2;
				// If the first two segments reach or pass Width, this is zero or negative and the
				// third segment is not drawn.
				int iWedge3 = Width - PRI_iWedge2;
				LinearGradientBrush oLgBrush;

                // A zero-width segment is skipped, so its label is not drawn either.
                if (iWedge1 > 0)
				{
					lRrect = new Rectangle(0, 0, iWedge1, iHeight);
					oLgBrush = new LinearGradientBrush(lRrect, Color.CornflowerBlue,
						Color.DarkBlue, 90f);
					// The gradient runs top to bottom (90 degrees). The bell shape puts the dark
					// colour in the middle and fades back to the light colour at both edges.
					oLgBrush.SetSigmaBellShape(0.5f);
					oArgs.Graphics.FillRectangle(oLgBrush, lRrect);
					if(PRI_s1 !=null)
						oArgs.Graphics.DrawString(PRI_s1, Font, new SolidBrush(ForeColor), lRrect, PRI_oStringFormat);
				}
				if (iWedge2 > 0)
				{
					lRrect = new Rectangle(PRI_iWedge1, 0, iWedge2, iHeight);
					oLgBrush = new LinearGradientBrush(lRrect, Color.LightGreen,
						Color.DarkGreen, 90f);
					oLgBrush.SetSigmaBellShape(0.5f);
					oArgs.Graphics.FillRectangle(oLgBrush, lRrect);
					if(PRI_s2 !=null)
						oArgs.Graphics.DrawString(PRI_s2, Font, new SolidBrush(ForeColor), lRrect, PRI_oStringFormat);
				}
				if (iWedge3 > 0)
				{
					lRrect = new Rectangle(PRI_iWedge2, 0, iWedge3, iHeight);
					oLgBrush = new LinearGradientBrush(lRrect, Color.Red,
						Color.DarkRed, 90f);
					oLgBrush.SetSigmaBellShape(0.5f);
					oArgs.Graphics.FillRectangle(oLgBrush, lRrect);
					if(PRI_s3 !=null)
						oArgs.Graphics.DrawString(PRI_s3, Font, new SolidBrush(ForeColor), lRrect, PRI_oStringFormat);
				}
			}catch{}
		}

		// Clean up any resources being used.
		/// <summary>
		/// Dispose objects used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Cig
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.Name = "Cig";
			this.Size = new System.Drawing.Size(165, 25);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
