/*
 * Partial window class that handles toolbar and status-bar graphics, attaching a form to or
 * detaching it from the main MDI frame, grid font and color dialogs, CSV export, close prompts,
 * cloning, and saving. The order of icons loaded in LoadIcons fixes the ImageIndex values used
 * later, and the toolbar tooltip strings set during attach and release are the same strings
 * TbButtonClick dispatches on. CommonInit registers the window with AppMain and subscribes to a
 * static close-all event. FrmClosed and UnSubscribeOnClose undo that registration and the static
 * subscriptions. Every method catches its own exceptions and logs them through
 * AppMain.PUB_oCommonFuns.addToLog instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Printing;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;
using Xceed.Grid.Collections;



namespace com.welteno.gallero
{
	public partial class SavableForm : KeyForm, IAppWindow, IUpdateSettings
	{

		/// <summary>
		/// Fills the toolbar image list from embedded resources and sets the panel backgrounds. The
		/// order of the Add calls sets the image indexes: 0 is the release icon and 1 is the attach
		/// icon, which HandleAttachRelease, UpdateAttachRelease and ApplyWindowData select by
		/// number. Inserting or reordering an icon shifts those indexes.
		/// </summary>
		protected virtual void LoadIcons()
		{
			try
			{
				SuspendLayout();
                
				// The list is cleared first, so a second call rebuilds it instead of appending
				// icons after the old ones and moving every index.
				PRI_oImTbButtons.Images.Clear();
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.release_window.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.attach_window.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.save_settings.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.default_settings.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.clone_window.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.grid_props.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.export.ico")));
				PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.export_tm.ico")));
                PRI_oBmOmne = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Powered_by_Omne.png"));
                PRI_oBmWelteno = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Platform_by_Welteno.png"));

				// The list is attached only after it is filled, so the toolbar never sees a
				// partial set of images.
				PRI_oTbSettings.ImageList = PRI_oImTbButtons;

				PRI_oPnlToolbar.BackgroundImage =  (Image)new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Header_Tiled.png"));
                PRI_oPnlSearch.BackgroundImage = (Image)new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Header_Tiled.png"));
				PRI_oPnlEnd.BackgroundImage = (Image)new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.Header_End.png"));

				SetupTsIcons();

				// Runs after the background images are set because RefitAllBGs sizes the panels
				// from those images.
				RefitAllBGs();
				ResumeLayout(false);
			} 
			catch (System.Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Gives the five status items the same Tag value and one shared Bitmap instance, so all
		/// five start with the same image.
		/// </summary>
		private void SetupTsIcons()
		{
			try {
				PRI_oTsOrder.Tag = 4;
				PRI_oTsPrice.Tag = 4;
				PRI_oTsRMS.Tag = 4;
				PRI_oTsHistory.Tag = 4;
				PRI_oTsInd.Tag = 4;

				PRI_oTsOrder.Image = PRI_oTsPrice.Image = PRI_oTsRMS.Image = PRI_oTsHistory.Image = PRI_oTsInd.Image = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Statusbar.led_null.png"));
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the bitmap with the header data.
		/// </summary>
		/// <returns></returns>
		public Image GetHeaderBitmap()
		{
			// This is the header panel's background and may be null. RefitAllBGs checks for that
			// case.
			return PRI_oPnlHeader.BackgroundImage;
		}

		/// <summary>
		/// Returns the text shown on the tab.
		/// </summary>
		/// <returns></returns>
		public virtual string GetTabText()
		{
			// Subclasses override this to show something other than the window name on the tab.
			return GetWindowName();
		}

		/// <summary>
		/// Gets or sets the header visible or invisible.
		/// </summary>
		public bool Header 
		{
			// The top panel is the one whose height RefitAllBGs sets from the header image.
			get { return PRI_oPnlTop.Visible; }
			set { PRI_oPnlTop.Visible = value; }
		}

		/// <summary>
		/// IsThemeActive returning 0 means no visual theme is active. In that case the divider
		/// panel collapses to width 0; with a theme it is 4 pixels wide.
		/// </summary>
		private void ShowHideSbpDiv()
		{
			try 
			{
				if (User32Local.IsThemeActive() == 0)
					PRI_oSbpDiv.Width = 0;
				else
					PRI_oSbpDiv.Width = 4;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Inserts a thin sunken panel directly after oPanel. If oPanel is not in the status bar,
		/// IndexOf returns -1 and the divider is inserted at position 0. Only the most recently
		/// added divider is kept in PRI_oSbpDivAbs.
		/// </summary>
		protected void AddDividerToPanel(StatusBarPanel oPanel)
		{
			try 
			{
				StatusBarPanel oSbp = new StatusBarPanel();
				oSbp.Text = null;
				oSbp.MinWidth = 0;
				oSbp.Width = 4;
				oSbp.BorderStyle = StatusBarPanelBorderStyle.Sunken;
				PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(oPanel) + 1, oSbp);
				PRI_oSbpDivAbs = oSbp;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the data with the current settings.
		/// </summary>
		/// <param name="oSvData"></param>
		/// <param name="bIsUnclosedWindow">True if we're just reopening a window that was closed unexpectedly.</param>
		protected virtual void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try 
			{
				// For a window reopened after an unexpected close, each stored value is copied
				// only if its entry is non-null, so a missing entry leaves the field's current
				// value. The stored title is used only when there is no save key.
				if (bIsUnclosedWindow)
				{
					if (oSvData[SvWindowDataPos.Title] != null && string.IsNullOrEmpty(PRI_sSaveKey))
						PRI_sTitle = oSvData[SvWindowDataPos.Title] as string;
					if (oSvData[SvWindowDataPos.TitleUserDefined] != null)
						PRI_bTitleUserDefined = (bool)oSvData[SvWindowDataPos.TitleUserDefined];
					if (oSvData[SvWindowDataPos.AutoSaveFileName] != null)
						PRI_sCSVTmFileName = (string)oSvData[SvWindowDataPos.AutoSaveFileName];
					if (oSvData[SvWindowDataPos.AutoSaveAppend] != null)
						PRI_bCSVTmAppend = (bool)oSvData[SvWindowDataPos.AutoSaveAppend];
					if (oSvData[SvWindowDataPos.AutoSaveEnabled] != null)
						PRI_bCSVTmByTick = (bool)oSvData[SvWindowDataPos.AutoSaveEnabled];
					if (oSvData[SvWindowDataPos.AutoSavePeriod] != null)
						PRI_iCSVTmTickPeriod = (int)oSvData[SvWindowDataPos.AutoSavePeriod];
					if (oSvData[SvWindowDataPos.AutoSaveDaily] != null)
						PRI_bCSVTmDaily = (bool)oSvData[SvWindowDataPos.AutoSaveDaily];
					if (oSvData[SvWindowDataPos.AutoSaveTimeSpanSecs] != null)
						PRI_iCSVTmDailySpan = (int)oSvData[SvWindowDataPos.AutoSaveTimeSpanSecs];
					if (oSvData[SvWindowDataPos.AutoSaveDayToRun] != null)
						PRI_oCSVTmDays = (Days)oSvData[SvWindowDataPos.AutoSaveDayToRun];

					if (oSvData[SvWindowDataPos.RestoreRect] != null)
						PRI_oRestoreBounds = (Rectangle)oSvData[SvWindowDataPos.RestoreRect];
					if (oSvData[SvWindowDataPos.DpiRatio] != null)
						PRI_fSvRatio = (float)oSvData[SvWindowDataPos.DpiRatio];
					if (oSvData[SvWindowDataPos.DpiX] != null)
						PRI_fSvDpiX = (float)oSvData[SvWindowDataPos.DpiX];
					if (oSvData[SvWindowDataPos.DpiY] != null)
						PRI_fSvDpiY = (float)oSvData[SvWindowDataPos.DpiY];
					// The effective saved values and the window text are set after all fields are
					// copied, so both see the restored title and DPI data.
					SetSvEffective();
					SetWindowText();
				} else
				{
					// An explicit override wins over the stored setting. Null means follow the
					// stored Ownership entry, true forces attachment to the main frame, and false
					// leaves MdiParent unchanged.
					if (!PRI_bAttachDetach_Override.HasValue) // override first...
					{
						if ((WindowOwnership)oSvData[SvWindowDataPos.Ownership] == WindowOwnership.Attached)
						{
							MdiParent = AppMain.PUB_oMainFrame;
						}
					} else if (PRI_bAttachDetach_Override == true)
						MdiParent = AppMain.PUB_oMainFrame;
				}

				// This step runs for both branches. When there is no override and the stored
				// ownership is not Attached, the button is switched to its attach state. Because
				// TbButtonClick switches on ToolTipText, changing this text also changes what the
				// button does.
				if (!PRI_bAttachDetach_Override.HasValue && (WindowOwnership)oSvData[SvWindowDataPos.Ownership] != WindowOwnership.Attached)
				{
					PRI_oTbnRelease.ToolTipText = "Attach Window";
					PRI_oMnuReleaseWindow.Text = "Attach Window";
					PRI_oTbnRelease.ImageIndex = 1;
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shows the font dialog.
		/// </summary>
		protected virtual void ShowFontDialog()
		{
			// Previews fonts live. The dialog's Apply button routes through oFontDialogApply to
			// ApplyFont, and Cancel puts back the first grid's font if Apply had changed it.
			try 
			{
				FontDialog oDialog;
				List<GridEx> gridsInWindow = GetGrids();

				Font oFont = Font;
				Control oFG;
				oFG = null;

				// With no grids in the window, no dialog is shown at all.
				if (gridsInWindow.Count == 0)
					return;
                
				oDialog = new FontDialog();
				oDialog.Apply += oFontDialogApply;

				oDialog.ShowApply = true;
				oDialog.AllowScriptChange = false;
               
				if (gridsInWindow.Count > 0)
				{
					// The first grid's font seeds the dialog and is kept as the font to restore on
					// cancel.
					oFG = gridsInWindow[0];
					oFont = oFG.Font;
					oDialog.Font = oFont;
				}
                
				if (oDialog.ShowDialog() == DialogResult.OK)
					ApplyFont(oDialog.Font);
				else if (oFG != null && oFG.Font != oFont)
					ApplyFont(oFont);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the font.
		/// </summary>
		/// <param name="oFont"></param>
		protected virtual void ApplyFont(Font oFont)
		{
			try 
			{
				// Sets the font on every grid, then refits the column-header row. The row only
				// grows: it takes the fitted height when that is above MinHeight and within
				// MaxHeight, where -1 means no maximum. With MinHeight 18 and MaxHeight -1, a
				// fitted height of 22 sets Height to 22, while a fitted height of 16 leaves the
				// row as it was.
				List<GridEx> gridsInWindow = GetGrids();

				foreach (Control oControl in gridsInWindow)
				{
					GridEx oGrid = oControl as GridEx;
					if (oGrid != null)
					{
						oGrid.Font = oFont;

						// Checks that ManagerRowLocation is a valid index into the fixed header
						// rows before reading that row.
						if (oGrid.FixedHeaderRows.Count > oGrid.ManagerRowLocation)
						{
							Row oRow = oGrid.FixedHeaderRows[oGrid.ManagerRowLocation];

							if (oRow is ColumnManagerRow)
							{
								int iFittedHeight = oRow.GetFittedHeight(AutoHeightMode.AutoGrow);

								if (iFittedHeight > oRow.MinHeight && (oRow.MaxHeight == -1 || iFittedHeight <= oRow.MaxHeight))
									oRow.Height = iFittedHeight;
							}
						}
					} else
						oControl.Font = oFont;
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Shows the color dialog.
		/// </summary>
		/// <param name="oGridData"></param>
		public void ShowColorDialog(SvGridDataPos oGridData)
		{
			// Opens the color picker seeded from the first grid's fore or back color. On any
			// result other than Cancel, the chosen color goes to every grid through ApplyForeColor
			// or ApplyBackColor.
			try
			{
				List<GridEx> grids = GetGrids();
				if (grids.Count == 0)
					return;

				ColorPicker oColorPicker = new ColorPicker(false);
				oColorPicker.OnApply += oColorPickerApply;
            
				if (oGridData == SvGridDataPos.ForeColor)
					oColorPicker.Color = grids[0].ForeColor;
				else
					oColorPicker.Color = grids[0].BackColor;

				// Stored before ShowDialog because oColorPickerApply runs while the dialog is open
				// and reads this field to know which color to change.
				PRI_oGdData = oGridData;
				if (oColorPicker.ShowDialog() != DialogResult.Cancel)
				{
					foreach (Control oControl in grids)
					{
						switch (PRI_oGdData)
						{
							case SvGridDataPos.ForeColor:
								ApplyForeColor(oControl, oColorPicker.Color);
								break;
							case SvGridDataPos.BackColor:
								// A Transparent back color is skipped, so the grids keep their
								// previous background.
								if (oColorPicker.Color != Color.Transparent)
									ApplyBackColor(oControl, oColorPicker.Color);
								break;
						}
					}
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the picker's current color to all grids while the dialog stays open. It uses the
		/// same rules as the OK path, including skipping Transparent for back colors.
		/// </summary>
		private void oColorPickerApply(object oSender, EventArgs oArgs)
		{
			try 
			{
				List<GridEx> gridsInWindow = GetGrids();
				ColorPicker oColorPicker = oSender as ColorPicker;

				foreach (Control oControl in gridsInWindow)
				{
					switch (PRI_oGdData)
					{
						case SvGridDataPos.ForeColor:
							ApplyForeColor(oControl, oColorPicker.Color);
							break;
						case SvGridDataPos.BackColor:
							if (oColorPicker.Color != Color.Transparent)
								ApplyBackColor(oControl, oColorPicker.Color);
							break;
					}
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the fore color.
		/// </summary>
		/// <param name="oControl"></param>
		/// <param name="oColor"></param>
		protected virtual void ApplyForeColor(Control oControl, Color oColor)
		{
			try 
			{
				oControl.ForeColor = oColor;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Applies the back color.
		/// </summary>
		/// <param name="oControl"></param>
		/// <param name="oColor"></param>
		protected virtual void ApplyBackColor(Control oControl, Color oColor)
		{
			try 
			{
				oControl.BackColor = oColor;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Handles the font dialog's Apply button by applying the selected font without closing the
		/// dialog.
		/// </summary>
		private void oFontDialogApply(object oSender, EventArgs oArgs)
		{
			try 
			{
				FontDialog oFontDialog = (FontDialog)oSender;
				ApplyFont(oFontDialog.Font);
			}
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Finishes setup that shares state with the rest of the class. It rebinds the toolbar
		/// images, registers the window with AppMain unless it is contained, fixes grid tooltips
		/// and restores full screen.
		/// </summary>
		protected virtual void CommonInit()
		{
			try
			{
				List<GridEx> grids = GetGrids();

				PRI_oTbSettings.ImageList = null;
				PRI_oTbSettings.ImageList = PRI_oImTbButtons;

				if (!PRI_bContained)
					AppMain.AddWindow(this);

				foreach (GridEx grid in grids)	
					if (grid != null)
						grid.FixToolTip();

				if (PRI_bSvFullScreen)
					ToggleFullScreen(null, PRI_iSvFScreenIndex);

				// MainFrame.OnCloseAll is static, so this handler keeps a reference to the form
				// until UnSubscribeOnClose removes it.
				MainFrame.OnCloseAll += new MethodInvoker(MainFrameOnCloseAll);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sizes the panels to their images. The top panel takes the header image's height and the
		/// header panel its width minus 2; for a 600x50 image that gives 50 and 598. The end panel
		/// matches its image's width, and a null image leaves its panel size unchanged.
		/// </summary>
		public void RefitAllBGs()
		{
			try 
			{
				if (PRI_oPnlHeader.BackgroundImage != null)
				{
					PRI_oPnlTop.Height = PRI_oPnlHeader.BackgroundImage.Height;
					PRI_oPnlHeader.Width = PRI_oPnlHeader.BackgroundImage.Width - 2;
				}
				if (PRI_oPnlEnd.BackgroundImage != null)
				{
					PRI_oPnlEnd.Width = PRI_oPnlEnd.BackgroundImage.Width; 
				}

			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Hook called by HandleAttachRelease while the form is hidden, before its parent changes.
		/// </summary>
		protected virtual void OnBeforeAttachDetach()
		{}

		/// <summary>
		/// Hook called by HandleAttachRelease after the parent and toolbar state change, before
		/// visibility is restored.
		/// </summary>
		protected virtual void OnAfterAttachDetach()
		{}

		/// <summary>
		/// True detaches the form from the main frame and false attaches it. The form is hidden
		/// during the switch and returns to the visibility it had before. The toolbar tooltip,
		/// image index and menu text are flipped so the next click does the opposite action.
		/// </summary>
		protected void HandleAttachRelease(bool bRelase)
		{
			try 
			{
				bool vis = Visible;
				OnBeforeAttachDetach();

				// Clears the stored handle value because changing the MDI parent can recreate the
				// window handle.
				PRO_iHandle = IntPtr.Zero;
				Visible = false;
				if (bRelase)
				{
					// A maximized MDI child is restored to normal first, so it does not leave the
					// frame at maximized size.
					if (WindowState == FormWindowState.Maximized)
						WindowState = FormWindowState.Normal;

					TabContainer.LeaveMdiParent(this);
					
					Attached = false;
					CenterToScreen();
					PRI_oTbnRelease.ToolTipText = "Attach Window";
					PRI_oTbnRelease.ImageIndex = 1;
					PRI_oMnuReleaseWindow.Text = "Attach Window";
				}
				else
				{
					// A topmost form is switched off before it becomes an MDI child.
					if (TopMost)
						ToggleOnTop();
					MdiParent = AppMain.PUB_oMainFrame;

					Attached = true;
					SetLocationInMainWindow();
					PRI_oTbnRelease.ToolTipText = "Release Window";
					PRI_oTbnRelease.ImageIndex = 0;
					PRI_oMnuReleaseWindow.Text = "Release Window";
				}
				OnAfterAttachDetach();
				Visible = vis;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Centers the form in the main frame's MDI client area. For a client area 1000 wide and a
		/// form 400 wide, X becomes 300. If the form is wider or taller than the client area, that
		/// coordinate stays 0 so the top-left corner remains visible.
		/// </summary>
		private void SetLocationInMainWindow()
		{
            try
            {
               System.Drawing.Rectangle oDimensions;
               Point oLocation = new Point(0, 0);

               oDimensions = AppMain.PUB_oMainFrame.ClientRectangleMdi;
               int x = oDimensions.Width - this.Width;

               if (x > 0)
               {
                  oLocation.X += x / 2;
               }

               x = oDimensions.Height - this.Height;

               if (x > 0)
               {
                  oLocation.Y += x / 2;
               }

               Location = oLocation;
            }
            catch (System.Exception oException)
            {
               AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

		/// <summary>
		/// Moves the form right or down only when its left or top edge lies outside the working
		/// area of the screen that holds it. Location is assigned only if one of the edges was
		/// moved.
		/// </summary>
		private void SetLocationInScreen()
		{
			try
			{
				Point oLoc;
				Screen oScreen;
				bool bChanged = false;

				oScreen = Screen.FromControl(this);
				if (oScreen != null)
				{
					oLoc = Location;
					if (oLoc.X < oScreen.WorkingArea.X)
					{
						oLoc.X = oScreen.WorkingArea.X;
						bChanged = true;
					}
					if (oLoc.Y < oScreen.WorkingArea.Y)
					{
						oLoc.Y = oScreen.WorkingArea.Y;
						bChanged = true;
					}
					if (bChanged)
						Location = oLoc;
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}           
		}

		/// <summary>
		/// Sets the button and menu to match PRI_bAttached. This matters because TbButtonClick and
		/// MnuReleaseWindowClick choose their action from these strings.
		/// </summary>
		protected void UpdateAttachRelease()
		{
			try
			{
				if (!PRI_bAttached)
				{
					PRI_oTbnRelease.ToolTipText = "Attach Window";
					PRI_oTbnRelease.ImageIndex = 1;
					PRI_oMnuReleaseWindow.Text = "Attach Window";
				}
				else
				{
					PRI_oTbnRelease.ToolTipText = "Release Window";
					PRI_oTbnRelease.ImageIndex = 0;
					PRI_oMnuReleaseWindow.Text = "Release Window";
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Dispatches on the clicked button's ToolTipText rather than on the button object. The
		/// release button's text flips between "Release Window" and "Attach Window", and the three
		/// dropdown menus open just below their own buttons.
		/// </summary>
		protected virtual void TbButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				switch(oArgs.Button.ToolTipText)
				{
					case "Release Window":
						HandleAttachRelease(true);
						break;
					case "Attach Window":
						HandleAttachRelease(false);
						break;
					case "Save Window...":
						PRI_oMnuSave.Show(PRI_oTbSettings, new Point(PRI_oTbnSaveSettings.Rectangle.Left, PRI_oTbnSaveSettings.Rectangle.Bottom));
						break;
					case "Restore Original Template as Default":
						AppMain.ApplyDefaultModel(PRI_oSaveSettingsSolo, GetType());
						break;
					case "Clone Window":
						CloneWindow();
						break;
					case "Change Display...":
						PRI_oMnuGridProps.Show(PRI_oTbSettings, new Point(PRI_oTbnGridFont.Rectangle.Left, PRI_oTbnGridFont.Rectangle.Bottom));
						break;
					case "Export as CSV":
						PRI_oMnuExport.Show(PRI_oTbSettings, new Point(PRI_oTbnExport.Rectangle.Left, PRI_oTbnExport.Rectangle.Bottom));
						break;
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Exports the grid.
		/// </summary>
		private void ExportAsCSV()
		{
			// Does nothing if the file dialog is not confirmed or GetCSVData returns null.
			// Otherwise the chosen file is written, replacing any existing content.
			try 
			{
				Phoenix.PRI_oSaveFileDiag.Filter = "CSV (Comma delimited)|*.csv";
				Phoenix.PRI_oSaveFileDiag.FileName = MainFrame.GetFormattedFileName(Title);
			
				if (Phoenix.PRI_oSaveFileDiag.ShowDialog() != DialogResult.OK)
					return; // don't export at all
                
				StringBuilder sbAll = GetCSVData();
				string sAll;

				if (sbAll != null)
					sAll = sbAll.ToString();
				else
					return;
						
				// StreamWriter with only a path writes UTF-8 text.
				TextWriter oTw = new StreamWriter(Phoenix.PRI_oSaveFileDiag.FileName);
				oTw.Write(sAll);
				oTw.Flush();
				oTw.Close();
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Gets the CSV data.
		/// </summary>
		/// <returns></returns>
		public virtual StringBuilder GetCSVData()
		{
			try
			{
				StringBuilder sAll;
				GridEx oGrid;
				List<GridEx> grids = GetGrids();

				sAll = new StringBuilder();
				for (int i = 0; i < grids.Count; i++)
				{
					oGrid = grids[i];
		            
					if (oGrid != null)
					{
						if (oGrid.FriendlyName != null)
						{
							sAll.Append(oGrid.FriendlyName);
							sAll.Append('\n');
						}

						sAll.Append(oGrid.CopyAll());
						sAll.Append('\n');
						sAll.Append('\n');
					}
				}
				return sAll;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return null;
			}
		}

		/// <summary>
		/// Opens the font dialog from the grid properties menu.
		/// </summary>
		protected virtual void MnuGridFontClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				ShowFontDialog();
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Opens the color dialog for the grids' foreground.
		/// </summary>
		protected virtual void MnuGridColorClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				ShowColorDialog(SvGridDataPos.ForeColor);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Opens the color dialog for the grids' background.
		/// </summary>
		protected virtual void MnmGdBackColorClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				ShowColorDialog(SvGridDataPos.BackColor);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        
		/// <summary>
		/// Removes the before close handler.
		/// </summary>
		public void RemoveBeforeCloseHandler()
		{
			try
			{
				Closing -= new CancelEventHandler(FrmClosing);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Asks before closing only when the option is on, the window is not contained, and the
		/// main window is not closing too. Choosing Cancel keeps the window open.
		/// </summary>
		protected virtual void FrmClosing(object oSender, CancelEventArgs oArgs)
		{
			try 
			{
				if (MainFrame.PUB_bMainWindowClosing)
					return;


				if ( AppMain.PUB_oGlobalOptions.ConfirmCloseWindow && !Contained && AppMain.pMessage("Any data entered since you last saved settings will be lost when the window is closed.\n"+ "Are you sure want to close the " + GetWindowName() + "?", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					oArgs.Cancel = true;
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        
		/// <summary>
		/// Returns <c>true</c> if the form closing is cancelled.
		/// </summary>
		/// <returns></returns>
		public bool FormClosingCancelled()
		{
			try
			{
				if (AppMain.PUB_oGlobalOptions.ConfirmCloseWindow && AppMain.pMessage("Any data entered since you last saved settings will be lost when the window is closed.\n"+ "Are you sure want to close the " + GetWindowName() + "?", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					return true;
				}
				return false;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}
        
		/// <summary>
		/// On activation, re-registers the window with AppMain through a remove and add pair. This
		/// happens only when the window is removable, not contained, and already in
		/// AppMain.Windows.
		/// </summary>
		private void FrmActivated(object oSender, EventArgs oArgs)
		{
			try 
			{
				ArrayList oArrayList = AppMain.Windows;

				if ((PRI_bRemovable)&&(!PRI_bContained)&&(oArrayList.Contains(this)))
				{
					AppMain.RemoveWindow(this);
					AppMain.AddWindowWithoutCheck(this);
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Drops the grid list and the fixed grid reference. It unregisters from AppMain only if
		/// removable and not contained, a stricter test than the one CommonInit uses to register.
		/// </summary>
		private void FrmClosed(object oSender, EventArgs oArgs)
		{
			try 
			{
                PRI_oGrids?.Clear();
				PRI_oFxGrid = null;

				if (PRI_bRemovable && !PRI_bContained)
					AppMain.RemoveWindow(this);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sets the same flag that UnSubscribeOnClose sets when the main frame closes all windows.
		/// </summary>
		private void MainFrameOnCloseAll()
		{
			try 
			{
				PRI_bWatchRemoved = true;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Detaches this form from the static events it joined, so a closed form is not kept alive
		/// by them. The save and delete events are removed only if PRI_bSubscribedToSave shows they
		/// were added. The autosave timer is also stopped.
		/// </summary>
		protected virtual void UnSubscribeOnClose()
		{
			try 
			{
				PRI_iTotalCol = 0;

				if (PRI_bSubscribedToSave)
				{
					SaveSettingsRRStub.OnWindowSaved -= OnWindowSaved;
					SaveSettingsRRStub.OnWindowDeleted -= OnWindowDeleted;
				}
				PRI_oTs.ImageList = null;

				MainFrame.OnCloseAll -= new MethodInvoker(MainFrameOnCloseAll);
				OmneConnDetails.OnTime -= OnTime;
                AccountsResponse.OnInactiveAccountsFetched -= OnInactiveAccountsFetched;
				GridEx.OnPauseStreaming -= OnPauseStreaming;
				OmneConnDetails.OnStatusChange -= OnStatusChange;
				if (PRI_oSaveSettingsSolo != null)
					PRI_oSaveSettingsSolo.OnGetSettings -= OnGetSettings;

				PRI_oCSVTmTickTimer.Enabled = false;
				PRI_bWatchRemoved = true;
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Picks the action from the menu text, which HandleAttachRelease, UpdateAttachRelease and
		/// ApplyWindowData keep in step with the toolbar button.
		/// </summary>
		private void MnuReleaseWindowClick(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oMnuReleaseWindow.Text == "Release Window") 
					HandleAttachRelease(true);
				else
					HandleAttachRelease(false);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A single right click opens the tool menu at the cursor, placed relative to the clicked
		/// control.
		/// </summary>
		private void PnlHeaderMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try 
			{
				if (oArgs.Clicks == 1)
				{
					if (oArgs.Button == MouseButtons.Right)
					{
						PRI_oMnuTool.Show(oSender as Control, new Point(oArgs.X, oArgs.Y));
					}
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuCloneWindowClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				CloneWindow();
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// For a window that must not be saved (ActualOrders' link mode): the header toolbar and
		/// the save, template and clone entries of the tool menu go away.
		/// </summary>
		protected void DisableSavableFormFeatures()
		{
			try
			{
				PRI_oPnlToolbar.Visible = false;
				PRI_oMnuSaveSettings.Visible = false;
				PRI_oMnuSep2.Visible = false;
				PRI_oMnuResetToDefault.Visible = false;
				PRI_oMnuSep46.Visible = false;
				PRI_oMnuCloneWindow.Visible = false;
				PRI_oMnuSep5.Visible = false;
				RedoSysMenu();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Clones the window.
		/// </summary>
		protected virtual void CloneWindow()
		{
			try 
			{
				((Form)Activator.CreateInstance(GetType(), new object[] { MainFrame.GetSvWindowData(this) })).Show();
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Saves the current window
		/// </summary>
		public void SaveWindow()
		{
			try 
			{
				if (string.IsNullOrEmpty(PRI_sSaveKey) || !AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
				{
					SaveWindow oSaveWindow = new SaveWindow(this, Title, false);
					oSaveWindow.ShowDialog(this);
				}
				else
				{
					SaveSvWindow();
				}
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Saves the window for a special case, streaming.
		/// </summary>
		public void SaveWindowForStreaming()
		{
			try
			{
				SaveWindow oSaveWindow = new SaveWindow(this, GetStreamName(), false);
				oSaveWindow.ShowDialog(this);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The name offered when the window is saved for streaming.
		/// </summary>
		protected virtual string GetStreamName()
		{
			// A window whose cover name is "Quotes" is offered as "Quotes Stream".
			return GetWindowNameCover() + " Stream";
		}

		/// <summary>
		/// Stores the window's data (its current data when oSvData is null) in the user settings;
		/// OnGetSettings writes them back once they arrive.
		/// </summary>
		protected void SaveWindowToSettings(SvWindowData oSvData)
		{
			try
			{
				SoloContext oContext = new SoloContext();
				oContext.WhatToDo = WhatToDo.Save;
				// A null argument stores a new snapshot of the current window.
				oContext.WindowData = oSvData != null ? oSvData : MainFrame.GetSvWindowData(this);
				PRI_oSaveSettingsSolo.GetUserSettings(oContext);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Save the current window with the previous key.
		/// </summary>
		public void SaveSvWindow()
		{
			try 
			{
				// An unknown key returns without saving anything.
				if (!AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
					return;
				SavedWindow oWindow = (SavedWindow)AppMain.PUB_oSvWindows[PRI_sSaveKey];
				// Sends the window to the network under the stored name and type, then writes the
				// current snapshot to the user settings as well.
				SaveSettingsRRStub.SaveWindowToNetwork(
					PRI_sSaveKey,
					oWindow.SaveName, oWindow.SettingsType,
					this
				);
				SaveWindowToSettings(null);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Saves the window as.
		/// </summary>
		public void SaveWindowAs()
		{
			try 
			{
				// Always opens the save dialog, even when the window already has a save key.
				SaveWindow oSaveWindow = new SaveWindow(this, GetWindowNameCover(), false);
				oSaveWindow.ShowDialog(this);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Handles the settings.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		protected virtual void MnuResetToDefaultTemplateClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				// Same action as the toolbar's "Restore Original Template as Default" button.
				AppMain.ApplyDefaultModel(PRI_oSaveSettingsSolo, GetType());
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sets the window to save.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
		protected virtual void MnuSetAsDefaultTemplateClick(object oSender, EventArgs oArgs)
		{
			try 
			{
				// Saves a snapshot of the current window as the default model for this window's
				// runtime type.
				AppMain.SaveModel(PRI_oSaveSettingsSolo, MainFrame.GetSvWindowData(this), GetType(), false);
			} 
			catch (Exception oEx) 
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
	}
}
