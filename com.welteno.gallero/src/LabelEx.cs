/*
 * A label that reacts to four arrow-like text values by switching to the matching pan cursor. The
 * vertical markers also change the text alignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
	[Serializable]
	public class LabelEx : Label
	{
		enum ChangeMode
		{
			Up,
			Down,
			LeftOrRight
		}

		private System.ComponentModel.IContainer components = null;

		public LabelEx()
		{
		}

		protected override void Dispose( bool bDisposing )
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
			this.components = new System.ComponentModel.Container();
		}
	

		protected override void OnTextChanged(EventArgs oArgs)
		{
			try
			{
				// The base handler runs first, so TextChanged subscribers see the text before the
				// cursor is changed.
				base.OnTextChanged (oArgs);
				// Any other text leaves the cursor and alignment as they were last set, and the
				// horizontal markers change only the cursor.
				switch (this.Text)
				{
					case "^ ^ ^":
						this.Cursor = Cursors.PanNorth;
						this.TextAlign = ContentAlignment.MiddleCenter;
						break;
					case "v v v":
						this.Cursor = Cursors.PanSouth;
						this.TextAlign = ContentAlignment.BottomCenter;
						break;
					case "<<<":
						this.Cursor = Cursors.PanWest;
						break;
					case ">>>":
						this.Cursor = Cursors.PanEast;
						break;
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
	}
}
