/*
 * Closes this window as soon as it loses activation, unless AutoClose has been set to false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.welteno.gallero;

namespace com.welteno
{
	public class Popup : Phoenix
	{
		private bool PRI_bAutoClose = true;
		public bool AutoClose
		{
			get
			{
				return this.PRI_bAutoClose;
			}
			set
			{
				this.PRI_bAutoClose = value;
			}
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "Popup";
		}

		protected override void OnDeactivate(EventArgs oArgs)
		{
				try
				{
				  base.OnDeactivate(oArgs);
	 				if(this.PRI_bAutoClose)
					{
						Close();
					}
				}
				catch(Exception e)
				{
		            // Any exception from deactivation or closing is logged here instead of
		            // escaping the event handler.
		            AppMain.PUB_oCommonFuns.addToLog(e); 
				}
		}
	}
}
