/*
 * Sets how the form is placed and reacts to Win32 messages. At setup it decides whether the form
 * becomes an MDI child of the main frame. Its window procedure shows a custom caption context
 * menu, tracks which resize flags a drag sets, forwards system commands to registered menu items
 * and remembers restore bounds across maximize and restore. Flags set during WM_SIZING are cleared
 * at WM_EXITSIZEMOVE, and exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
	public partial class SavableForm : KeyForm, IAppWindow, IUpdateSettings
	{		
		public void SetDefaultParent()
		{
			try
			{
				// With no override, the global MakeAsChild option decides, but holding Shift at
				// call time keeps the window detached even when the option is on.
				if (!PRI_bAttachDetach_Override.HasValue)
				{
					if(AppMain.PUB_oGlobalOptions.MakeAsChild==true && ((Control.ModifierKeys&Keys.Shift)!=Keys.Shift))
					{ 
						this.MdiParent = AppMain.PUB_oMainFrame;
						this.Attached = true;
					}
					else
					{
						// In the detached case the release button and menu item are relabelled to
						// offer attaching, and the button takes image index 1.
						PRI_oTbnRelease.ToolTipText = "Attach Window";
						PRI_oMnuReleaseWindow.Text = "Attach Window";
						PRI_oTbnRelease.ImageIndex = 1;
					}
				} 
				else //Override is present.
				{
					// An override of true always attaches and false always detaches, ignoring both
					// the option and Shift.
					if (PRI_bAttachDetach_Override==true)
					{
						this.MdiParent = AppMain.PUB_oMainFrame;
						this.Attached = true;
					}
					else
					{
						PRI_oTbnRelease.ToolTipText = "Attach Window";
						PRI_oMnuReleaseWindow.Text = "Attach Window";
						PRI_oTbnRelease.ImageIndex = 1;
					}
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		#region "Compatibility methods"
		private void OnMaximizeClick(object oSender, EventArgs oArgs)
		{
			try
			{
				WindowState = FormWindowState.Maximized;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void OnMinimizeClick(object oSender, EventArgs oArgs)
		{
			try
			{
				WindowState = FormWindowState.Minimized;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void OnCloseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		#endregion
		#region Windows Message Proc override

		protected override void WndProc(ref Message oMsg)
		{
			try
			{
				const int WM_SIZING = 0x0214;
				const int WM_EXITSIZEMOVE = 0x0232;
				const int WM_SYSCOMMAND = 0x0112;
				const int WM_NCRBUTTONDOWN = 0x00A4;
				const int WM_MOUSEACTIVATE = 0x0021;
				const int HTCAPTION = 2;
				const int WMSZ_LEFT = 1;
				const int WMSZ_RIGHT = 2;
				const int WMSZ_TOP = 3;
				const int WMSZ_BOTTOM = 6;
				switch (oMsg.Msg)
				{
					case WM_NCRBUTTONDOWN: 
						// Reacts only to a right-click on the caption while attached; if
						// GetMenuItemsOld yields null, the method returns at once.
						if (oMsg.WParam.ToInt32() == HTCAPTION && PRI_bAttached == true)
						{
							ContextMenu oCntxMenu;
							ContextMenu oMenu;
							if ((oCntxMenu = GetMenuItemsOld()) == null) return;

							oMenu = new ContextMenu();
							MenuItemEx oGSItem;
							MenuItemEx oMnuWindow;
							oMnuWindow = new MenuItemEx("Maximize", new EventHandler(OnMaximizeClick));
							oMenu.MenuItems.Add(oMnuWindow);

							oMnuWindow = new MenuItemEx("-");
							oMenu.MenuItems.Add(oMnuWindow);

							oMnuWindow = new MenuItemEx("Header"); oGSItem = oMnuWindow;
							oMenu.MenuItems.Add(oMnuWindow);

							oMnuWindow = new MenuItemEx("-");
							oMenu.MenuItems.Add(oMnuWindow);

							oMnuWindow = new MenuItemEx("Close", new EventHandler(OnCloseClick));
							oMenu.MenuItems.Add(oMnuWindow);
							Phoenix.LocalizeMenu(oMenu);
						

							// The form's own items are merged under Header, so the menu reads
							// Maximize, separator, Header submenu, separator, Close, shown at the
							// cursor in client coordinates.
							oGSItem.MergeMenu(oCntxMenu);
							oMenu.Show(this, PointToClient(Control.MousePosition));
						}
						break;

					case WM_SIZING:
							// WParam names the dragged edge. Any edge other than pure left or
							// right sets PRI_bCanResize, and any other than pure top or bottom
							// sets PRI_bCanColResize; a bottom-right corner drag (8) sets both.
							if (oMsg.WParam.ToInt32() != WMSZ_LEFT
								&& oMsg.WParam.ToInt32() != WMSZ_RIGHT)
							{
								PRI_bCanResize = true;
							}
						
							if (oMsg.WParam.ToInt32() != WMSZ_TOP
								&& oMsg.WParam.ToInt32() != WMSZ_BOTTOM)
							{
								PRI_bCanColResize = true;
							}
						break;

					case WM_EXITSIZEMOVE:
						if (PRI_bCanResize == true)
						{
							PRI_bCanResize = false;
						}
						if (PRI_bCanColResize == true)
						{
							PRI_bCanColResize = false;
						}
						break;

					case WM_SYSCOMMAND:
					{
						// The state is saved before the base handler runs so the later switch can
						// compare it with the state afterwards.
						PRI_oWindowState = this.WindowState;

						int iMsgID = oMsg.WParam.ToInt32();
						// Command ids found in PRI_oMenuItems click the matching item, and the
						// message still reaches the base handler.
						if(PRI_oMenuItems.ContainsKey(iMsgID) == true)
						{
							((MenuItem)PRI_oMenuItems[iMsgID]).PerformClick();
						}
						break;
					}
					case WM_MOUSEACTIVATE:
						Activate();
						break;
					default:
						break;
				}

				base.WndProc(ref oMsg);

				switch (oMsg.Msg)
				{
					case WM_SYSCOMMAND:
					{
						// On Normal to Maximized, an MDI child stores its RestoreBounds and a
						// top-level form stores Empty; on Maximized to Normal, stored bounds are
						// reapplied to an MDI child and then cleared.
						if (PRI_oWindowState == FormWindowState.Normal
							&& this.WindowState == FormWindowState.Maximized)
						{
							if (MdiParent != null)
							{
								PRI_oRestoreBounds = this.RestoreBounds;
							}
							else
							{
								PRI_oRestoreBounds = Rectangle.Empty;
							}
						}
						else if (PRI_oWindowState == FormWindowState.Maximized
							&& this.WindowState == FormWindowState.Normal
							&& PRI_oRestoreBounds != Rectangle.Empty)
						{
							if (MdiParent != null)
							{
								this.Bounds = PRI_oRestoreBounds;
							}
					
							PRI_oRestoreBounds = Rectangle.Empty;
						}
						break;
					}
				}
			}
			catch(Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				base.WndProc(ref oMsg);
			}
		}

		#endregion

		/// <summary>
		/// Calls RepositionColumns on each non-null grid from GetGrids; a null list does nothing.
		/// </summary>
		public virtual void RepositionColumns()
		{
			try
			{
				List<GridEx> oGrids = GetGrids();
				if (oGrids == null) return;

				foreach (GridEx oGrid in oGrids)
				{
                    if (oGrid == null)
                        continue;
					oGrid.RepositionColumns();
                }
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
	}
}
