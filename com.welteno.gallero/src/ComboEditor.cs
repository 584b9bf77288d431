/*
 * Wraps a ComboBoxEx in a transparent, double-buffered user control for use as a cell editor;
 * ComboBoxEx.GetCellEditor creates one per box. The box fills the editor and stretches with it,
 * and Up and Down keys become ComboBoxEx.ChangeSelection steps, which commit the new selection.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid.Editors;
using Xceed.Grid;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace com.welteno.gallero
{
    /// <summary>
	/// To Create a new Combo box Editor
	/// </summary>
	public class ComboEditor : UserControl
	{
		private System.ComponentModel.Container components = null;
		public ComboBoxEx Cb;

		public ComboEditor(ComboBoxEx oCb)
		{
			try
			{
				AutoScaleMode=AutoScaleMode.None;
				DoubleBuffered=true;
				
				BackColor=Color.Transparent;
				// With a null box, construction stops here and Cb stays null, which the key
				// handling checks for.
				if(oCb==null)
					return;
				Controls.Add(oCb);
				this.Cb=oCb;
				oCb.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
				oCb.Location=new Point(0,0);
				oCb.Visible=true;
				oCb.Size=Size;
				// Keeps the editor at least 4 pixels taller than the box.
				this.MinimumSize=new Size(0,Cb.Height+4);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
		{

			try
			{
				// Arrow keys are taken before the box sees them, so they step and commit instead
				// of the box's own handling.
				if(oKeyData == Keys.Up)
				{
					if(Cb!=null)
					{
						Cb.ChangeSelection(true);
						return true;
					}
				}

				else if(oKeyData == Keys.Down)
				{
					if(Cb!=null)
					{
						Cb.ChangeSelection(false);
						return true;
					}
				}
				return base.ProcessCmdKey(ref oMsg, oKeyData);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return true;
			}
		}
		/// <summary>
		/// Get/Set the text
		/// </summary>
		public new string Text
		{
			get
			{
				return Cb.Text;
			}
			set
			{
				Cb.Text=value;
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
	

	}
}
