/*
 * Attaches to the MDI client area of a form. When the form's handle is created it finds the form's
 * MdiClient, hooks that client's paint, resize and mouse events, and subclasses its window so
 * WndProc sees its messages. It paints a diagonal gradient background, opens the main frame's
 * context menu on right click, and can hide the scroll bars. The forwarding members use the found
 * client, so they work only after OnHandleCreated has found one and before the handle is
 * destroyed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace com.welteno.gallero
{
	public class MdiClientControl : NativeWindow
	{
		public bool enable
		{
			get
			{
				return benable;
			}
			set
			{
				benable = value;
				// Repaints at once; this throws if no client has been found yet.
				PRI_oMdiClient.Refresh();
			}
		}
		
		//Color gradient
		private Color PRI_oGradientColor1 = Color.FromArgb(230, 242, 255);
		/// <summary>
		/// End colour of the 45-degree gradient in MdiClient_Paint; the start colour is on the line
		/// above.
		/// </summary>
		private Color PRI_oGradientColor2 = Color.FromArgb(0, 52, 130);

		/// <summary>
		/// Win32 ShowScrollBar code acting on the horizontal and vertical bars together.
		/// </summary>
		private const int SB_BOTH = 3;

		private bool benable;

		private MdiClient PRI_oMdiClient;

		
		/// <summary>
		/// Only subscribes here; no client exists until the parent's handle is created. With a null
		/// parent nothing is hooked.
		/// </summary>
		public MdiClientControl( Form oParent ) 
		{
			try
			{
				if( oParent != null )
				{
					oParent.HandleCreated += new EventHandler( OnHandleCreated );
					oParent.HandleDestroyed += new EventHandler( OnHandleDestroyed );				
				}
			}
			catch( Exception oException )
			{
				AppMain.PUB_oCommonFuns.addToLog( oException );
			}
		}

		public Point PointToScreen( Point oPoint )
		{
			return PRI_oMdiClient.PointToScreen( oPoint );
		}

		public Point PointToClient( Point oPoint )
		{
			return PRI_oMdiClient.PointToClient( oPoint ); 
		}

		public Rectangle ClientRectangle 
		{
			get
			{ 
				return PRI_oMdiClient.ClientRectangle;
			}
		}

		
		public Size ClientSize
		{ 
			get
			{
				return PRI_oMdiClient.ClientSize;
			}
		}
		
		public IntPtr HandleMdi 
		{
			get
			{
				return PRI_oMdiClient.Handle;
			}
		}
		
		private void OnHandleCreated( Object oSender, EventArgs oArgs )
		{
            try
            {
                Form oForm
                = oSender as Form;
                MdiClient oClient;

                int iIndex;
                // Every control is checked, so if a form held more than one MdiClient the last one
                // would be kept.
                for (iIndex = 0; iIndex < oForm.Controls.Count; iIndex++)
                {
                    if ((oClient = oForm.Controls[iIndex] as MdiClient) != null)
                    {
                        //We can now get ahold of the MDI client, 
                        //let's assign it to our local reference.
                        PRI_oMdiClient = oClient;

                        //Hook into some events of our client. 
                        //Such as paint, to give it a fresh look.
                        this.WireEvents(PRI_oMdiClient);

                        // A NativeWindow holds one handle at a time, so any earlier client handle
                        // is dropped before the new one is taken.
                        ReleaseHandle();
                        // Subclasses the client window; from now on its messages pass through
                        // WndProc below.
                        AssignHandle(oForm.Controls[iIndex].Handle);

                        
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        

		private void WireEvents( MdiClient oClient )
		{
			try
			{
				oClient.BackColor = Color.FromArgb(151, 183, 225);
				oClient.Paint += new PaintEventHandler(this.MdiClient_Paint);
				oClient.Resize += new System.EventHandler(MdiClient_Resize);
				oClient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oClient_MouseDown);
        
				//Using reflection, enable double buffering on the MDIClient.. 
				//This prevents the gradient background from flickering when we resize.
				Type type = PRI_oMdiClient.GetType();
				MethodInfo method;
				
				
				// SetStyle is protected on Control, so it is reached by reflection; if it is not
				// found, double buffering is simply skipped.
				method = type.GetMethod( "SetStyle" , BindingFlags.Instance | BindingFlags.NonPublic );
				if( method != null )
				{
					method.Invoke( oClient , new Object[] { ControlStyles.OptimizedDoubleBuffer , true } );
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void oClient_MouseDown(Object oSender , MouseEventArgs oArgs)
		{
			try
			{
				if (oArgs.Button == MouseButtons.Right)
				{
                    ContextMenuStripEx oContentMenuStrip = AppMain.PUB_oMainFrame.GetContextMenuStrip();
					// The cursor is converted to main frame coordinates because the menu is shown
					// relative to that frame; a null menu is skipped.
					oContentMenuStrip?.Show(AppMain.PUB_oMainFrame, AppMain.PUB_oMainFrame.PointToClient(Control.MousePosition));
				}
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void MdiClient_Resize(Object oSender , EventArgs oArgs)
		{
			try
			{
				// The gradient spans the whole client, so any resize must redraw all of it, not
				// just the newly exposed strip.
				PRI_oMdiClient.Invalidate();
			}
			catch
			{}
		}

		private void MdiClient_Paint(Object oSender , PaintEventArgs oArgs)
		{
			try
			{
				//OnPaint
				Rectangle oRectangle = new Rectangle(new Point(0 , 0) , PRI_oMdiClient.Size);
				// A zero width or height, as when minimised, makes this constructor throw; the
				// empty catch then skips painting.
				LinearGradientBrush oLinearGradientBrush = new LinearGradientBrush(oRectangle , PRI_oGradientColor1 , PRI_oGradientColor2 , 45);
				oArgs.Graphics.FillRectangle(oLinearGradientBrush, (Rectangle) oRectangle);
			}
			catch
			{}
		}

		private void OnHandleDestroyed( Object sender, EventArgs e )
		{
			try
			{
				// Drops the reference and the subclassing so nothing points at the destroyed
				// window.
				PRI_oMdiClient = null;
				ReleaseHandle();
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		protected override void WndProc(ref Message oMsg)
		{
			try
			{
				switch (oMsg.Msg)
				{
					// WM_NCCALCSIZE = 0x83;
					case 0x83:
						// Run on each non-client size recalculation, so the bars stay hidden
						// whenever the layout would show them.
						if (AppMain.PUB_oGlobalOptions.SuppressScrollBars)
						{
							// user32 is missing under Mono on Linux: the scroll bars then stay as they are.
							try { User32Local.ShowScrollBar(oMsg.HWnd, SB_BOTH, 0); } catch (TypeLoadException) { }
						}
						break;
					
					case User32Local.WM_VSCROLL:case User32Local.WM_HSCROLL:
						// Redraws everything so the gradient is not shifted along with the
						// scrolled pixels.
						PRI_oMdiClient.Invalidate();
						break;
				}

				// Every message, handled above or not, still gets default processing.
				base.WndProc(ref oMsg);
			}
			catch (Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				// Passing the message on after a failure keeps the window responding.
				base.WndProc(ref oMsg);
			}
			
		}
	}
}
