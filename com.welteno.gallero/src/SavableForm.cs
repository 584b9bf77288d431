/*
 * Base window class that restores a form's saved placement, runs its status strip and keeps its
 * save-related menu items and title in step with the saved workspace. The constructor builds the
 * status strip. Derived windows call CommonConstructorItems, and SetWindowParams when saved data
 * exists, before the form loads. FrmLoad then subscribes to connection, time, account and
 * streaming events and applies the stored location. OnStatusChange maps each connection channel to
 * a strip label whose Tag holds the image index, while OnTime drives the clock, the clearing of
 * InfoText and the daily CSV export. Save and delete events from SaveSettingsRRStub switch the
 * menus and title between their saved and unsaved forms, matched by the save key.
 */
#region usings
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using zombo;
using System.Text;
using System.Collections.Generic;
#endregion
namespace com.welteno.gallero
{
	public partial class SavableForm : KeyForm, IAppWindow, IUpdateSettings
	{
		#region Constructor
		/// <summary>
		/// Builds the status strip in a fixed order. AdjustStatusBar inserts the info panel after
		/// DivAbs, InitTs sizes the time label and shows the tool strip instead of the old status
		/// bar, and CalcStatusBarLEDWidth sums the LED panel widths. Any exception is logged rather
		/// than thrown, so construction still completes.
		/// </summary>
		public SavableForm()
		{
			try
			{
				InitializeComponent();
				AdjustStatusBar();
				InitTs();
				CalcStatusBarLEDWidth();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Setup every window's constructors run right after their own InitializeComponent.
		/// </summary>
		protected virtual void CommonConstructorItems(bool? bAttached = null)
		{
			try
			{
				// Storing the override here means a later SetWindowParams call reads it when
				// choosing the parent.
				SetAttachedDetachedOverride(bAttached);
				LoadIcons();
				RefitAllBGs();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// A null bAttached leaves the choice to the saved data and the global options.
		/// </summary>
		protected void SetAttachedDetachedOverride(bool? bAttached)
		{
			// True forces attach and false forces detach; SetWindowParams then ignores the saved
			// ownership for the parent choice and adjusts the saved location to fit.
			PRI_bAttachDetach_Override = bAttached;
		}

		/// <summary>
		/// Load handler: runs the overridable load logic, then rebuilds the system menu through
		/// RedoSysMenu once loading is done.
		/// </summary>
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			FrmLoad();
			RedoSysMenu();
		}

		/// <summary>
		/// Returns the value given to SetAttachedDetachedOverride; null means no override.
		/// </summary>
		public bool? GetAttachedDetachedOverride()
		{
			return PRI_bAttachDetach_Override;
		}
		#endregion
		#region Properties
		public event EventHandler OnFullScreenChanged;

		/// <summary>
		/// Set by SetWindowParams when the saved ownership makes the window an MDI child of the
		/// main frame; LogLoc writes it out.
		/// </summary>
		public bool Attached
		{
			get { return PRI_bAttached; }
			set { PRI_bAttached = value; }
		}

		/// <summary>
		/// True while the window is hosted in a tab of a TabContainer.
		/// </summary>
		public bool Contained
		{
			get { return PRI_bContained; }
			set { PRI_bContained = value; }
		}

		public TabContainer ContainerForm
		{
			get { return PRI_oContainerForm; }
			set { PRI_oContainerForm = value; }
		}

		/// <summary>
		/// The bounds the window returns to from maximized; Rectangle.Empty when none.
		/// </summary>
		public Rectangle RestoreRect
		{
			get { return PRI_oRestoreBounds; }
			set { PRI_oRestoreBounds = value; }
		}

		public bool Removable
		{
			get { return PRI_bRemovable; }
			set { PRI_bRemovable = value; }
		}

		public virtual string Title
		{
			get { return PRI_sTitle; }
		}

		public bool TitleUserDefined
		{
			get { return PRI_bTitleUserDefined; }
		}

		public bool FullScreen
		{
			get { return PRI_bFullScreen; }
		}

		public int FullScreenIndex
		{
			get { return PRI_iFScreenIndex; }
		}

		public string ThisKey
		{
			get { return PRI_sThisKey; }
			set { PRI_sThisKey = value; }
		}

		/// <summary>
		/// Windows that must not be written to the saved workspace return true.
		/// </summary>
		public virtual bool DoNotSave()
		{
			return false;
		}

		/// <summary>
		/// Grids registered through AddToGrids; derived windows may return their own list.
		/// </summary>
		public virtual List<GridEx> GetGrids()
		{
			return PRI_oGrids;
		}

		/// <summary>
		/// The grid that has the focus, else the first grid, else null.
		/// </summary>
		public virtual GridEx GetActiveGrid()
		{
			return GetFocusedGrid();
		}

		protected void SetFxGrid(GridEx oGrid)
		{
			PRI_oFxGrid = oGrid;
		}

		/// <summary>
		/// Only the tool strip is toggled; the older status bar stays hidden as InitTs left it.
		/// </summary>
		public virtual void StatusBar(bool bVisible)
		{
			try
			{
				PRI_oTs.Visible = bVisible;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		protected StatusBarPanel DivAbs
		{
			// Returns PRI_oSbpDivAbs when set, else PRI_oSbpDiv; AdjustStatusBar inserts the info
			// panel right after the returned panel.
			get { return PRI_oSbpDivAbs != null ? PRI_oSbpDivAbs : PRI_oSbpDiv; }
		}

		/// <summary>
		/// Text shown in the status strip's info label in place of the logos. It clears after
		/// about three seconds (OnTime) unless DoNotResetInfo is set after it.
		/// </summary>
		public string InfoText
		{
			get { return PRI_sInfo; }
			set
			{
				// Null is stored as an empty string so OnTime can test Length without a null
				// check.
				PRI_sInfo = value == null ? string.Empty : value;
				// Clearing the keep flag and zeroing the counter restarts the countdown for the
				// new text, so DoNotResetInfo must be set after InfoText, not before. The fourth
				// OnTime call after the set sees the counter at 3 and clears the text.
				PRI_bInfo = false;
				PRI_iInfo = 0;
				PRI_oTsInfo.Invalidate();
			}
		}

		protected void ClearInfoText()
		{
			// Goes through the setter, so the countdown and keep flag are reset too.
			InfoText = null;
		}

		/// <summary>
		/// The indicator connection's LED, shown by the windows that use indicator sources.
		/// </summary>
		public bool IndicatorLED
		{
			// Available, unlike Visible, also takes the label out of the strip's layout when
			// false.
			get { return PRI_oTsInd.Available; }
			set { PRI_oTsInd.Available = value; }
		}

		/// <summary>
		/// Attaches the window to the main window, or releases it.
		/// </summary>
		protected void AttachOrDetach(bool bAttach)
		{
			// HandleAttachRelease takes the opposite sense: true releases and false attaches, as
			// the calls in HandleInheritedParent also show.
			HandleAttachRelease(!bAttach);
		}

		/// <summary>
		/// Keeps the current InfoText until the next one is set.
		/// </summary>
		public bool DoNotResetInfo
		{
			get { return PRI_bInfo; }
			set { PRI_bInfo = value; }
		}

		/// <summary>
		/// The windows that report progress in the status strip show its info label.
		/// </summary>
		protected void SetInfoPanel()
		{
			PRI_oTsInfo.Visible = true;
		}

		protected Color GetMarketModeColorColor(string sMode)
		{
			return EquityOptions.GetMarketModeColor(sMode);
		}

		/// <summary>
		/// Draws a 1-pixel line along the label's right edge in the strip's divider colour.
		/// </summary>
		protected void DividerPaint(ToolStripStatusLabel oLabel, Graphics oG)
		{
			try
			{
				// An empty divider colour means no divider is drawn, and zero-sized labels are
				// skipped. The rectangle starts at Width - 1 in label coordinates, so for a 60x20
				// label it covers x=59, y=0 to 19.
				if (PRI_oTs.DividerColor == Color.Empty) return;
				if (oLabel.Width == 0 || oLabel.Height == 0) return;
				oG.FillRectangle(new SolidBrush(PRI_oTs.DividerColor), new Rectangle(oLabel.Width - 1, 0, 1, oLabel.Height));
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
		#region virtual calls overriden
		public virtual void FrmLoad()
		{
			try
			{
				// In the designer nothing is subscribed or started.
				if (DesignMode)
				{
					return;
				}
				//subscribe for connection status change
				OmneConnDetails.OnStatusChange += OnStatusChange;
				//subscribe for time updates
				OmneConnDetails.OnTime += OnTime;
				AccountsResponse.OnInactiveAccountsFetched += OnInactiveAccountsFetched;
				GridEx.OnPauseStreaming += OnPauseStreaming;
				//call this for the first time
				OnPauseStreaming();
				//create the object, subscribe for callbacks
				PRI_oSaveSettingsSolo = new SaveSettingsSolo();
				PRI_oSaveSettingsSolo.OnGetSettings += OnGetSettings;
				// The timer starts and the status icons are set from the connection's current
				// state, so the strip is correct before the first status event arrives.
				PRI_oTmTime.Start();
				SetStatusIcons();

				//properly position the window from the values in the part file
				if (PRI_bIsSvSDataExists)
				{
					// SetWindowParams raises PRI_bSupressWinParams when it had to move or resize
					// the window itself; in that case the stored placement is not reapplied here,
					// since that would undo the correction.
					if (!PRI_bSupressWinParams)
					{
						StartPosition = FormStartPosition.Manual;
						WndPlacement.SetWindowPlacement(Handle, PRI_oWndPlacement);
					}
					if (PRI_bContained)
					{
						// With an 800x600 container, for example, the window is parked at
						// (-800,-600).
						Size = PRI_oSvSize;
						//move the form away so it doesn't appear on the screen
						StartPosition = FormStartPosition.Manual;
						if (ContainerForm != null)
						{
							Location = new Point(-ContainerForm.Width, -ContainerForm.Height);
						}
						else
						{
							//just in case.
							Location = PRI_oSvLocation;
						}
					}
					else if (PRI_bSnapped)
					{
						//if it's not contained, set everything properly.
						StartPosition = FormStartPosition.Manual;
						// PRI_bSnapped is set by SetWindowParams when the saved placement
						// rectangle differs from the saved location and size; those saved values
						// are then applied again on top of the placement.
						Location = PRI_oSvLocation;
						Size = PRI_oSvSize;
					}
					if (ContainerForm == null)
					{
						//ContainerForm implies hidden windows, so don't bother
						LogLoc();
						// LogLoc records where the window landed before CheckLoc may move it back
						// onto a screen.
						CheckLoc();
					}
				}

				// Timed CSV export is kept only if the saved file path passes
				// CSVTimely.IsValidPath, where a null result is taken as valid; otherwise both
				// modes are switched off. When the path is valid, the export button switches to
				// image 7. Only the by-tick mode uses the tick timer, and daily mode is driven
				// from OnTime.
				if (PRI_bCSVTmByTick || PRI_bCSVTmDaily)
				{
					if (CSVTimely.IsValidPath(PRI_sCSVTmFileName) == null)
					{
						PRI_oTbnExport.ImageIndex = 7;
						if (PRI_bCSVTmByTick)
						{
							PRI_oCSVTmTickTimer.Enabled = true;
						}
					}
					else
					{
						PRI_bCSVTmByTick = false;
						PRI_bCSVTmDaily = false;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves a window in the normal state back onto its screen only when it fails the bounds
		/// test for that screen and for every other screen as well, so a window that passes another
		/// screen's test is left where it is. The new point comes from the first test, with each
		/// offending axis snapped to that screen's working-area left or top. Maximized and
		/// minimized windows are untouched.
		/// </summary>
		private void CheckLoc()
		{
			try
			{
				Screen oScreen = Screen.FromControl(this);
				if (oScreen == null)
				{
					return;
				}
				if (WindowState == FormWindowState.Normal)
				{
					Point oPoint;
					bool bIsOutSide = false;

					if (IsWindowOutofScreen(oScreen, out oPoint))
					{
						bIsOutSide = true;
						Screen[] oScreens = Screen.AllScreens;

						foreach (Screen oScr in oScreens)
						{
							if (oScr != oScreen && !IsWindowOutofScreen(oScr, out _))
							{
								bIsOutSide = false;
								break;
							}
						}
					}
					if (bIsOutSide)
					{
						StartPosition = FormStartPosition.Manual;

						Location = oPoint;

						OmneConnDetails.LogIfEnabled("Repositioned " + GetWindowName() + " to " + oPoint + " on screen " + oScreen.Bounds);
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Tests the form's top-left corner against the working area with some slack. X is out when
		/// fewer than the minimum window width plus one caption height of the window would remain
		/// visible on the left, or when it is beyond Right minus one caption height. Y is out above
		/// Top or below Bottom by half a caption height. With caption 22, minimum width 136, width
		/// 400 and an area of 0..1920 by 0..1040, X is out below -242 or above 1898, and Y is out
		/// below -11 or above 1029. An exception counts as inside.
		/// </summary>
		private bool IsWindowOutofScreen(Screen oScreen, out Point oPoint)
		{
			oPoint = Location;

			try
			{
				bool bIsOutSide = false;
				int iDelta = SystemInformation.CaptionHeight / 2;
				int iSpread = SystemInformation.CaptionHeight;

				if (oPoint.X < (oScreen.WorkingArea.Left - (Width - (SystemInformation.MinimumWindowSize.Width + iSpread))) ||
					oPoint.X > oScreen.WorkingArea.Right - iSpread)
				{
					oPoint.X = oScreen.WorkingArea.Left;
					bIsOutSide = true;
				}

				if (oPoint.Y < (oScreen.WorkingArea.Top - iDelta) ||
					oPoint.Y > oScreen.WorkingArea.Bottom - (iDelta))
				{
					oPoint.Y = oScreen.WorkingArea.Top;
					bIsOutSide = true;
				}
				return bIsOutSide;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// Until login completes, or while PUB_bUseLogOut is set, the entry goes into the shared
		/// PUB_oLogOut buffer, which is created on first use with a leading newline, instead of
		/// being written. Otherwise a fresh builder is filled and passed to LogIfEnabled.
		/// </summary>
		private void LogLoc()
		{
			try
			{
				StringBuilder oLog;
				if (PUB_bUseLogOut || !AppMain.PUB_bLoginComplete)
				{
					if (PUB_oLogOut == null)
					{
						PUB_oLogOut = new StringBuilder();
						PUB_oLogOut.Append(Environment.NewLine);
					}
					// while login screen is active, we cannot write anything to the log. Keep it in memory until log can be written
					oLog = PUB_oLogOut;
				}
				else
				{
					oLog = new StringBuilder();
				}
				oLog.Append(GetWindowName());
				oLog.Append(" (");
				oLog.Append(WindowState);
				oLog.Append(") attached (");
				oLog.Append(PRI_bAttached);
				oLog.Append(") loc ");
				oLog.Append(Location);
				oLog.Append(") bounds ");
				oLog.Append(RestoreBounds);
				oLog.Append(" on screen ");
				oLog.Append(Screen.FromControl(this).Bounds);
				oLog.Append(" supress param (");
				oLog.Append(PRI_bSupressWinParams);
				oLog.Append(") params ");
				oLog.Append(new Point(PRI_oWndPlacement.rcNormalPosition.left, PRI_oWndPlacement.rcNormalPosition.top));
				oLog.Append(" saved loc ");
				oLog.Append(PRI_oSvLocation);

				// Only buffered entries get a line break, which keeps successive entries in the
				// shared buffer apart.
				if (oLog == PUB_oLogOut)
				{
					oLog.Append(Environment.NewLine);
				}

				if (!PUB_bUseLogOut && AppMain.PUB_bLoginComplete)
				{
					OmneConnDetails.LogIfEnabled(oLog.ToString());
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Unsubscribes itself at once, so only the first location change is handled, and only
		/// saved detached windows log it. BeginInvoke posts the log call, so Location is read when
		/// the posted call runs rather than inside the event.
		/// </summary>
		private void Frm_LocationChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				System.Windows.Forms.Form oForm = oSender as System.Windows.Forms.Form;
				oForm.LocationChanged -= Frm_LocationChanged;
				if (PRI_bIsSvSDataExists && !Attached)
				{
					BeginInvoke(new Action(() =>
					{
						OmneConnDetails.LogIfEnabled(GetWindowName() + " " + Location + " at " + Screen.FromControl(this).Bounds + " Supress Params: " + PRI_bSupressWinParams + " Params: " + new Point(PRI_oWndPlacement.rcNormalPosition.left, PRI_oWndPlacement.rcNormalPosition.top) + " Saved Loc: " + PRI_oSvLocation);
					}));
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raised through AccountsResponse.OnInactiveAccountsFetched; it is empty here so that
		/// derived windows can override it.
		/// </summary>
		protected virtual void OnInactiveAccountsFetched()
		{ }
		#endregion
		#region SaveSettings Stub
		/// <summary>
		/// Null until FrmLoad creates the instance.
		/// </summary>
		public SaveSettingsSolo GetSaveSettingsSolo()
		{
			return PRI_oSaveSettingsSolo;
		}
		#endregion
		#region Status Bar
		/// <summary>
		/// Status used for the order, RMS, market and history channels when the session denies
		/// them; MainFrame.GetStatusImageIndex decides the image it shows.
		/// </summary>
		private const int PRI_iChannelDisabledStatus = 106;

		/// <summary>
		/// Mirrors the shared GridEx.PauseStreaming flag into both menu items and the system-menu
		/// item. A PRI_iPauseStreamId of -1 means there is no system-menu item, so the native menu
		/// is not fetched.
		/// </summary>
		private void OnPauseStreaming()
		{
			try
			{
				PRI_oMnuPauseStreaming.Checked = GridEx.PauseStreaming;
				PRI_oMnuPauseStreaming2.Checked = GridEx.PauseStreaming;
				IntPtr hMenu = PRI_iPauseStreamId != -1 ? SysMenu.GetSystemMenu(Handle, false) : IntPtr.Zero;
				if (hMenu != IntPtr.Zero)
				{
					SysMenu.CheckMenuItem(hMenu, PRI_iPauseStreamId, GridEx.PauseStreaming ? (int)SysMenu.eMenuItemState.Checked : (int)SysMenu.eMenuItemState.Unchecked);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Builds an owner-drawn info panel that springs to fill the spare width and places it
		/// right after the panel DivAbs returns. It then shows the current time as text in the text
		/// panel and gives the new panel a divider through AddDividerToPanel.
		/// </summary>
		private void AdjustStatusBar()
		{
			try
			{
				PRI_oSbpInfo = new StatusBarPanel();

				PRI_oSbpInfo.AutoSize = StatusBarPanelAutoSize.Spring;
				PRI_oSbpInfo.Alignment = HorizontalAlignment.Left;
				PRI_oSbpInfo.MinWidth = 10;
				PRI_oSbpInfo.BorderStyle = StatusBarPanelBorderStyle.None;
				PRI_oSbpInfo.Style = StatusBarPanelStyle.OwnerDraw;
				PRI_oSbMain.Panels.Insert(PRI_oSbMain.Panels.IndexOf(DivAbs) + 1, PRI_oSbpInfo);

				PRI_oSbpText.Text = AppMain.PUB_oOmneConn.GetTime();
				PRI_oSbpText.AutoSize = StatusBarPanelAutoSize.Contents;

				AddDividerToPanel(PRI_oSbpInfo);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Sizes the time label to the measured width of the current time string plus two pixels,
		/// then shows the tool strip and hides the older status bar. OnTime measures again only
		/// when the length of the string changes.
		/// </summary>
		private void InitTs()
		{
			try
			{
				PRI_sTime = AppMain.PUB_oOmneConn.GetTime();
				using (Graphics oGfx = PRI_oTs.CreateGraphics())
				{
					PRI_oTsTime.Width = (int)oGfx.MeasureString(PRI_sTime, PRI_oTs.Font).Width + 2;
				}
				PRI_oTs.Visible = true;
				PRI_oSbMain.Visible = !true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Adds the BRD, INT, RMS and divider widths plus half the INT width again, and the HIS
		/// width when that panel exists. For BRD 20, INT 20, RMS 20 and divider 4 this gives
		/// 20+20+20+4+10 = 74. The result is also kept in PRI_iLEDWidthOrg.
		/// </summary>
		private void CalcStatusBarLEDWidth()
		{
			try
			{
				PRI_iLEDWidth = PRI_oSbpBRD.Width + PRI_oSbpINT.Width + PRI_oSbpRMS.Width + PRI_oSbpDiv.Width + (int)(PRI_oSbpINT.Width / 2D);
				if (PRI_oSbpHIS != null)
				{
					PRI_iLEDWidth += PRI_oSbpHIS.Width;
				}
				PRI_iLEDWidthOrg = PRI_iLEDWidth;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Pushes the connection's current status for each channel through OnStatusChange, with no
		/// tooltip. Order and RMS use PRI_iChannelDisabledStatus when DenyOrder is set, and market
		/// and history use it when DenyData is set; the indicator channel always gets its live
		/// status.
		/// </summary>
		protected virtual void SetStatusIcons()
		{
			try
			{
				if (!AppMain.PUB_oOmneConn.DenyOrder)
				{
					OnStatusChange(AppMain.PUB_oOmneConn.INTStatus, (int)eStatusType.Order, null);
					OnStatusChange(AppMain.PUB_oOmneConn.RMSStatus, (int)eStatusType.RMS, null);
				}
				else
				{ //fake logon
					OnStatusChange(PRI_iChannelDisabledStatus, (int)eStatusType.Order, null);
					OnStatusChange(PRI_iChannelDisabledStatus, (int)eStatusType.RMS, null);
				}

				if (!AppMain.PUB_oOmneConn.DenyData)
				{
					OnStatusChange(AppMain.PUB_oOmneConn.MarketStatus, (int)eStatusType.Market, null);
					OnStatusChange(AppMain.PUB_oOmneConn.HISStatus, (int)eStatusType.History, null);
				}
				else
				{//fake logon
					OnStatusChange(PRI_iChannelDisabledStatus, (int)eStatusType.Market, null);
					OnStatusChange(PRI_iChannelDisabledStatus, (int)eStatusType.History, null);
				}
				OnStatusChange(AppMain.PUB_oOmneConn.INDStatus, (int)eStatusType.INDORD, null);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Picks the strip label for the channel type and ignores unknown types. The label's Tag
		/// caches the image index from MainFrame.GetStatusImageIndex, and the label is invalidated
		/// only when that index changes, so repeated identical statuses do not repaint. The tooltip
		/// is replaced on every call, so a null message leaves the label without one.
		/// </summary>
		protected virtual void OnStatusChange(int iStatus, int iType, string sMessage)
		{
			try
			{
				ToolStripStatusLabel oBox;
				switch (iType)
				{
					case (int)eStatusType.Order:
						oBox = PRI_oTsOrder;
						break;
					case (int)eStatusType.Market:
						oBox = PRI_oTsPrice;
						break;
					case (int)eStatusType.RMS:
						oBox = PRI_oTsRMS;
						break;
					case (int)eStatusType.History:
						oBox = PRI_oTsHistory;
						break;
					case (int)eStatusType.INDORD:
						oBox = PRI_oTsInd;
						break;
					default:
						return;
				}
				int iNewImage = (int)MainFrame.GetStatusImageIndex(iStatus);
				if (oBox.Tag == null || (int)oBox.Tag != iNewImage)
				{
					oBox.Tag = iNewImage;
					oBox.Invalidate();
				}
				oBox.ToolTipText = sMessage;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}			
		}

		/// <summary>
		/// Runs on each time update from OmneConnDetails. The label is measured again only when the
		/// length of the time string changes, as from 9:59:59 to 10:00:00. The info countdown is
		/// skipped while DoNotResetInfo holds. The daily CSV check runs on every tick.
		/// </summary>
		protected virtual void OnTime(string sTime, int iLastSecond)
		{
			try
			{
				if (!IsHandleCreated)
				{
					return;
				}
				if (PRI_oTs.IsHandleCreated && PRI_sTime.Length != sTime.Length)
				{
					using (Graphics oGfx = PRI_oTs.CreateGraphics())
					{
						PRI_oTsTime.Width = (int)oGfx.MeasureString(sTime, PRI_oTs.Font).Width + 2;
					}
				}
				PRI_sTime = sTime;
				if (!PRI_bInfo)
				{
					if (PRI_iInfo++ >= 3)
					{
						PRI_iInfo = 0;
						if (PRI_sInfo.Length > 0)
						{
							PRI_sInfo = string.Empty;
							PRI_oTsInfo.Invalidate();
						}
					}
				}
				if (PRI_oTs.IsHandleCreated)
				{
					PRI_oTsTime.Invalidate();
				}

				if (PRI_bCSVTmDaily)
				{
					SaveCSVDaily();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Seconds since midnight seen by the previous daily check; -1 before the first check.
		/// </summary>
		private int PRI_iCSVTmLastSecond = -1;

		/// <summary>
		/// Exports once when the clock crosses PRI_iCSVTmDailySpan, counted in seconds since
		/// midnight. The current second must be at or past the span, and the previous check must be
		/// before it or greater than now, as when the time moves backwards over midnight. On the
		/// first call the previous second counts as now minus one, so a form loaded exactly at the
		/// span still exports but one loaded later does not. With span 61200, checks at 61199 then
		/// 61200 export, while checks at 61200 then 61201 do not.
		/// </summary>
		private void SaveCSVDaily()
		{
			try
			{
				int iNow = (int)DateTime.Now.TimeOfDay.TotalSeconds;
				int iPrev = PRI_iCSVTmLastSecond == -1 ? iNow - 1 : PRI_iCSVTmLastSecond;
				PRI_iCSVTmLastSecond = iNow;
				if (iNow >= PRI_iCSVTmDailySpan && (iPrev < PRI_iCSVTmDailySpan || iPrev > iNow) && ValidateDay())
				{
					ExportAsCSVTm();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Checks today's weekday against the PRI_oCSVTmDays flags, one flag per day. The result is
		/// false when today's flag is missing or on an exception.
		/// </summary>
		private bool ValidateDay()
		{
			try
			{
				DateTime oToday = DateTime.Now;
				switch (oToday.DayOfWeek)
				{
					case DayOfWeek.Monday:
						return (PRI_oCSVTmDays & Days.Monday) == Days.Monday;
					case DayOfWeek.Tuesday:
						return (PRI_oCSVTmDays & Days.Tuesday) == Days.Tuesday;
					case DayOfWeek.Wednesday:
						return (PRI_oCSVTmDays & Days.Wednesday) == Days.Wednesday;
					case DayOfWeek.Thursday:
						return (PRI_oCSVTmDays & Days.Thursday) == Days.Thursday;
					case DayOfWeek.Friday:
						return (PRI_oCSVTmDays & Days.Friday) == Days.Friday;
					case DayOfWeek.Saturday:
						return (PRI_oCSVTmDays & Days.Saturday) == Days.Saturday;
					case DayOfWeek.Sunday:
						return (PRI_oCSVTmDays & Days.Sunday) == Days.Sunday;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
			return false;
		}
		#endregion
		#region Security & GridEx
		/// <summary>
		/// Size changes arm PRI_oTmResize instead of laying out at once, and only after login
		/// completes for a window that is not minimized; TmResizeTick or FrmResizeEnd then does the
		/// layout.
		/// </summary>
		private void FrmSizeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (WindowState != FormWindowState.Minimized && AppMain.PUB_bLoginComplete)
				{
					if (!PRI_oTmResize.Enabled)
					{
						PRI_oTmResize.Enabled = true;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Same arming as FrmSizeChanged, done when the user starts a drag.
		/// </summary>
		private void FrmResizeBegin(object oSender, EventArgs oArgs)
		{
			try
			{
				if (WindowState != FormWindowState.Minimized && AppMain.PUB_bLoginComplete)
				{
					if (!PRI_oTmResize.Enabled)
					{
						PRI_oTmResize.Enabled = true;
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Disarms the timer so the tick does not lay out a second time, then repositions directly.
		/// </summary>
		private void FrmResizeEnd(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oTmResize.Enabled)
				{
					PRI_oTmResize.Enabled = false;
				}
				if (WindowState != FormWindowState.Minimized && AppMain.PUB_bLoggedIn)
				{
					RepositionSplitter();
					RepositionColumns();

				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// The timer disables itself before laying out, so each arming yields one layout however
		/// many size events came in.
		/// </summary>
		private void TmResizeTick(object oSender, EventArgs oArgs)
		{
			try
			{
				PRI_oTmResize.Enabled = false;
				RepositionSplitter();
				RepositionColumns();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
		#region Part File
		/// <summary>
		/// Applies a saved window record and sets PRI_bIsSvSDataExists, which FrmLoad and
		/// HandleInheritedParent read. Without an override, a saved Attached ownership makes the
		/// form an MDI child of the main frame unless Ctrl is held at that moment. A missing
		/// ownership or a held Ctrl falls back to SetDefaultParent, and a saved non-attached
		/// ownership sets no parent here. Any override uses SetDefaultParent.
		/// </summary>
		public void SetWindowParams(SvWindowData oSvData)
		{
			try
			{
				PRI_bIsSvSDataExists = true;
				//restore the my-position and parent whatsunot
				if (PRI_bAttachDetach_Override == null)
				{
					// no override, restore saved preference
					if (oSvData[SvWindowDataPos.Ownership] != null
						&& Control.ModifierKeys != Keys.Control)
					{
						if ((WindowOwnership)oSvData[SvWindowDataPos.Ownership] == WindowOwnership.Attached)
						{
							MdiParent = AppMain.PUB_oMainFrame;
							Attached = true;
						}
					}
					else
					{
						SetDefaultParent();
					}
				}
				else
				{
					SetDefaultParent();
				}

				// These casts expect the record to hold position, size, placement and state; a
				// missing entry throws, and the catch then logs it and skips the rest of the
				// restore.
				PRI_oSvLocation = (Point)oSvData[SvWindowDataPos.Position];
				PRI_oSvSize = (Size)oSvData[SvWindowDataPos.Size];
				PRI_oWndPlacement = (WindowPlacement)oSvData[SvWindowDataPos.WndP];
				FormWindowState eState = (FormWindowState)oSvData[SvWindowDataPos.WindowState];
				if (MdiParent != null)
				{
					//this is an MDI Client
					if (eState == FormWindowState.Normal)
					{
						//restore the other MDI clients to normal so this window opens in its normal state
						foreach (Form oFrm1 in AppMain.PUB_oMainFrame.MdiChildren)
						{
							oFrm1.WindowState = FormWindowState.Normal;
						}
					}
					if (eState == FormWindowState.Minimized)
					{
						//on startup, our windows can't be minimized
						eState = FormWindowState.Normal;
						// Raising PRI_bSupressWinParams keeps FrmLoad from reapplying the saved
						// placement over this explicit location and size.
						PRI_bSupressWinParams = true;
						StartPosition = FormStartPosition.Manual;
						Location = PRI_oSvLocation;
						Size = PRI_oSvSize;
					}
					WindowState = eState;
					// Bounds check against the main frame's MDI client area with a 24-pixel
					// margin. With width 400, minimum width 136 and a client area 1200 wide, an X
					// below -240 or above 1176 is reset to 0. Y is reset when it is below -12 or
					// lower than the client height minus the bottom of the top panel.
					if (eState == FormWindowState.Normal)
					{
						// Check if out bounds of MDI container
						if (PRI_oSvLocation.X < -(Width - (SystemInformation.MinimumWindowSize.Width + 24)) || PRI_oSvLocation.X > AppMain.PUB_oMainFrame.ClientRectangleMdi.Width - 24)
						{
							StartPosition = FormStartPosition.Manual;
							PRI_oSvLocation.X = 0;
							PRI_bSupressWinParams = true;
							Size = PRI_oSvSize;
							Location = PRI_oSvLocation;
						}

						if (PRI_oSvLocation.Y < -12 || PRI_oSvLocation.Y > AppMain.PUB_oMainFrame.ClientRectangleMdi.Height - PRI_oPnlTop.Bottom)
						{
							StartPosition = FormStartPosition.Manual;
							PRI_oSvLocation.Y = 0;
							PRI_bSupressWinParams = true;
							Size = PRI_oSvSize;
							Location = PRI_oSvLocation;
						}
					}
				}
				else
				{ // This is not an MDI Client
					// A detached window saved as minimized opens normal. A maximized one takes the
					// saved location before the state is set.
					if (eState == FormWindowState.Minimized)
					{
						//this is a parentless window, honour max and normal
						//minimized when opening can send the window behind everything, so change to normal
						WindowState = FormWindowState.Normal;
					}
					else
					{
						if (eState == FormWindowState.Maximized)
						{
							Location = PRI_oSvLocation;
						}
						WindowState = eState;
					}
				}

				// Honour the override if specified
				if (PRI_bAttachDetach_Override == false && (WindowOwnership)oSvData[SvWindowDataPos.Ownership] == WindowOwnership.Attached)
				{
					// if detaching, preserve size and position, but convert coordinates form parent-window relative to screen relative
					PRI_bSupressWinParams = true;
					PRI_oSvLocation = AppMain.PUB_oMainFrame.PointToScreenMdi(PRI_oSvLocation);
				}
				else if (PRI_bAttachDetach_Override == true && (WindowOwnership)oSvData[SvWindowDataPos.Ownership] != WindowOwnership.Attached)
				{
					// if attaching, preserve size, but reset position to top-left corner
					PRI_bSupressWinParams = true;
					PRI_oSvLocation = new Point(0, 0);
					Size = PRI_oSvSize;
				}

				// A normal detached window gets the saved location and size now. If the stored
				// placement rectangle does not match them exactly, for example placement left 100
				// against a saved X of 120, PRI_bSnapped makes FrmLoad apply them again after the
				// placement.
				if (WindowState == FormWindowState.Normal && !PRI_bAttached)
				{
					StartPosition = FormStartPosition.Manual;
					Location = PRI_oSvLocation;
					Size = PRI_oSvSize;

					if (PRI_oWndPlacement.rcNormalPosition.left != PRI_oSvLocation.X
						|| PRI_oWndPlacement.rcNormalPosition.top != PRI_oSvLocation.Y
						|| PRI_oWndPlacement.rcNormalPosition.right != (PRI_oSvLocation.X + PRI_oSvSize.Width)
						|| PRI_oWndPlacement.rcNormalPosition.bottom != (PRI_oSvLocation.Y + PRI_oSvSize.Height))
					{
						PRI_bSnapped = true;
					}
				}

				// These entries are optional. A missing full-screen value leaves the field
				// unchanged, and the on-top and banner toggles run only for a saved true.
				if (oSvData[SvWindowDataPos.FullScreen] != null)
				{
					PRI_bSvFullScreen = (bool)oSvData[SvWindowDataPos.FullScreen];
				}
				if (oSvData[SvWindowDataPos.FullScreenIndex] != null)
				{
					PRI_iSvFScreenIndex = (int)oSvData[SvWindowDataPos.FullScreenIndex];
				}
				if (oSvData[SvWindowDataPos.AlwaysOnTop] != null && (bool)oSvData[SvWindowDataPos.AlwaysOnTop])
				{
					ToggleOnTop();
				}
				if (oSvData[SvWindowDataPos.HideBanner] != null && (bool)oSvData[SvWindowDataPos.HideBanner])
				{
					ToggleBanner();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void SavableForm_LocationChanged(object sender, EventArgs e)
		{

		}

		#endregion
		#region Attach/Detach
		/// <summary>
		/// Same as HandleAttachRelease, but checks if window is not the result of SetWindowParams
		/// </summary>
		/// <param name="bAttach"></param>
		protected void HandleInheritedParent(bool bAttach)
		{
			try
			{
				// When SetWindowParams has already run, the saved data and the override decide the
				// parent, so nothing is done. Otherwise the window attaches unless Shift is held;
				// bAttach true with Shift held detaches.
				if (PRI_bIsSvSDataExists)
				{
					//restore
					//this is overriden by PRI_bAttachDetach_Override during SetWindowParams
				}
				else
				{
					if (bAttach && (ModifierKeys & Keys.Shift) != Keys.Shift)
					{
						HandleAttachRelease(false); // attach/dock
					}
					else
					{
						HandleAttachRelease(true); // detach/undock
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		} 
		#endregion
		#region Window Count
		/// <summary>
		/// Stores the WindowCount extracted from the window title. Subscribed to CustomNameRcv.SetWindowCount
		/// </summary>
		/// <param name="oCount"></param>
		protected void SetWindowCount(object oCount)
		{
			try
			{
				// A non-string argument stores null rather than throwing.
				PRI_sWindowCount = oCount as string;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		} 
		#endregion
		#region Saved Window Title
		/// <summary>
		/// The name that would have been shown when the window was saved
		/// If the window isn't saved yet, it would return its own name
		/// </summary>
		/// <returns></returns>
		public virtual string GetWindowName()
		{
			// The base returns an empty name, so logging and the default title use empty text
			// unless a derived window overrides this.
			return string.Empty; //UI Developer - return the window name appropriately
		}
		/// <summary>
		/// The name that should be shown on the window title
		/// </summary>
		/// <returns></returns>
		public string GetWindowNameCover()
		{
			// A contained window gets an empty title, a saved window shows its saved name from
			// PUB_oSvWindows, and any other window uses GetWindowName. An exception gives an empty
			// string.
			try
			{
				if (PRI_bContained)
				{
					return string.Empty;
				}
				if (!string.IsNullOrEmpty(PRI_sSaveKey) && AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
				{
					return AppMain.PUB_oSvWindows[PRI_sSaveKey].SaveName;
				}
				return GetWindowName();
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the saved window's attached name.
		/// If the window is not saved, or the attached item is saved with no/empty customname, returns string.empty
		/// </summary>
		/// <returns></returns>
		public string GetSaveName()
		{
			try
			{
				if (!string.IsNullOrEmpty(PRI_sSaveKey) && AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
				{
					return AppMain.PUB_oSvWindows[PRI_sSaveKey].SaveName;
				}
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the unique key that identifies your window on the workspace
		/// </summary>
		/// <returns></returns>
		public string GetSaveKey()
		{
			return PRI_sSaveKey;
		}
		/// <summary>
		/// Marks this form as a savedform on the workspace. Saved windows will have saving related menu items
		/// </summary>
		/// <param name="sSaveKey"></param>
		/// <param name="bSetWindowText"></param>
		public void SetAsASavedWindow(string sSaveKey, bool bSetWindowText = true)
		{
			// Empty keys are ignored. Save and delete events are subscribed once per form, guarded
			// by PRI_bSubscribedToSave. The key is stored even when PUB_oSvWindows has no entry
			// for it yet, so a later OnWindowSaved for that key still matches. Only a key that is
			// listed updates the menus and, when asked, clears the title so SetWindowText rebuilds
			// it from the saved name.
			try
			{
				if (string.IsNullOrEmpty(sSaveKey))
				{
					return;
				}
				if (!PRI_bSubscribedToSave)
				{
					SaveSettingsRRStub.OnWindowSaved += OnWindowSaved;
					SaveSettingsRRStub.OnWindowDeleted += OnWindowDeleted;
					PRI_bSubscribedToSave = true;
				}
				PRI_sSaveKey = sSaveKey;
				if (!AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
				{
					return;
				}
				EnDisSaveMenuItems();
				if (bSetWindowText)
				{
					PRI_sTitle = null;
					PRI_bTitleUserDefined = false;
					SetWindowText();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Returns the text of the first DescriptionAttribute on the enum member, or the member's
		/// name when it has none.
		/// </summary>
		public static string GetValue(Enum oValue)
		{
			var oField = oValue.GetType().GetField(oValue.ToString());
			var oAttributes = (DescriptionAttribute[])oField.GetCustomAttributes(typeof(DescriptionAttribute), false);
			if (oAttributes.Length == 0) return oValue.ToString(); else return oAttributes[0].Description;
		}
		/// <summary>
		/// Switches the save menus to their saved-window form: the named-window save items show
		/// only where LaunchBar allows updating this settings type, the save-as items are shown,
		/// and the template and save-this items are hidden. PRI_oMnuSaveThis1 is removed and
		/// inserted again at index 0, so it ends up first even if it was absent before. The system
		/// menu is rebuilt only for a visible form.
		/// </summary>
		private void EnDisSaveMenuItems()
		{
			try
			{
				if (!AppMain.PUB_oSvWindows.ContainsKey(PRI_sSaveKey))
				{
					return;
				}
				SavedWindow oSvWnd = AppMain.PUB_oSvWindows[PRI_sSaveKey];
				PRI_oMnuSaveNamedWindow.Visible = PRI_oMnuSaveNamedWindow1.Visible = LaunchBar.CanUpdateSvWindow(oSvWnd.SettingsType);
				PRI_oMnuSaveWindowAs.Visible = true;
				PRI_oMnuSaveWindowAs1.Visible = true;
				PRI_oMnuSaveSettings.MenuItems.Remove(PRI_oMnuSaveThis1);
				if (!PRI_oMnuSaveSettings.MenuItems.Contains(PRI_oMnuSaveThis1))
				{
					PRI_oMnuSaveSettings.MenuItems.Add(0, PRI_oMnuSaveThis1);
				}
				PRI_oMnuSaveTemplate.Visible = false;
				PRI_oMnuSaveTemplate1.Visible = false;
				PRI_oMnuSaveThis.Visible = false;
				PRI_oMnuSaveThis1.Visible = false;

				if (Visible)
				{
					RedoSysMenu();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Ignores the keys of other windows. For this window it clears the save key and restores
		/// the unsaved menu set, the mirror of EnDisSaveMenuItems. It recomputes the title unless
		/// the user set it; a user-defined title is kept, with only the system-name prefix
		/// regenerated.
		/// </summary>
		private void OnWindowDeleted(string sSaveKey)
		{
			try
			{
				if (sSaveKey != PRI_sSaveKey)
				{
					return;
				}
				PRI_sSaveKey = string.Empty;
				PRI_oMnuSaveNamedWindow.Visible = false;
				PRI_oMnuSaveNamedWindow1.Visible = false;
				PRI_oMnuSaveWindowAs.Visible = false;
				PRI_oMnuSaveWindowAs1.Visible = false;
				PRI_oMnuSaveTemplate.Visible = true;
				PRI_oMnuSaveTemplate1.Visible = true;
				PRI_oMnuSaveThis.Visible = true;
				PRI_oMnuSaveThis1.Visible = true;

				PRI_oMnuSaveSettings.MenuItems.Remove(PRI_oMnuSaveThis1);
				if (!PRI_oMnuSaveSettings.MenuItems.Contains(PRI_oMnuSaveThis1))
				{
					PRI_oMnuSaveSettings.MenuItems.Add(0, PRI_oMnuSaveThis1);
				}
				if (!PRI_bTitleUserDefined)
				{
					PRI_sTitle = null;
				}
				SetWindowText();
				RedoSysMenu();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Refreshes the menus when the saved key is this window's. Unless the title was
		/// user-defined, it also rebuilds the title so the new saved name shows.
		/// </summary>
		private void OnWindowSaved(string sSaveKey)
		{
			try
			{
				if (sSaveKey != PRI_sSaveKey)
				{
					return;
				}
				EnDisSaveMenuItems();
				if (!PRI_bTitleUserDefined)
				{
					PRI_sTitle = null;
					SetWindowText();
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
		#region Window Title
		/// <summary>
		/// Creates the complete title to be shown on the window, from Title
		/// </summary>
		/// <returns></returns>
		protected string GenerateWindowText()
		{
			// With ShowSystemName on, the title is prefixed with the order system, plus the
			// gateway when it is set and is not "default" in any letter case. System ABC, gateway
			// G1 and title Orders give "ABC-G1 : Orders"; gateway "Default" gives "ABC : Orders".
			try
			{
				if (AppMain.PUB_oGlobalOptions.ShowSystemName)
				{
					if (!MainFrame.IsEmpty(ConfiguationSettings.ORD.GATEWAY) && ConfiguationSettings.ORD.GATEWAY.ToLower() != "default")
					{
						return ConfiguationSettings.ORD.SYSTEM + "-" + ConfiguationSettings.ORD.GATEWAY + " : " + Title;
					}
					else
					{
						return ConfiguationSettings.ORD.SYSTEM + " : " + Title;
					}
				}
				else
				{
					return Title;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns GetWindowName(), or an empty string on an exception.
		/// </summary>
		public string GetTextForVer86orOlder()
		{
			try
			{
				string sWindowCountCover = MainFrame.IsEmpty(PRI_sWindowCount) ? PRI_sWindowCount : string.Empty;
				return GetWindowName();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return string.Empty;
			}
		}

		/// <summary>
		/// Sets the window title displayed on the form
		/// </summary>
		public virtual void SetWindowText()
		{
			try
			{
				// A null PRI_sTitle is filled from GetWindowNameCover once and then reused, so
				// callers set it to null to force a refresh.
				if (PRI_sTitle == null)
				{
					PRI_sTitle = GetWindowNameCover();
				}
				Text = GenerateWindowText();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns the text between the first '[' and the next ']' after it: "Quotes [3]" gives
		/// "3", and "[]" gives an empty string. Null, or text without both brackets, also gives an
		/// empty string.
		/// </summary>
		protected virtual string ExtractWindowCountFromText(string sText)
		{
			try
			{
				if (sText == null)
				{
					return string.Empty;
				}
				int iStart;
				int iEnd;
				if ((iStart = sText.IndexOf("[")) != -1)
				{
					if ((iEnd = sText.IndexOf("]", iStart)) != -1)
					{
						return sText.Substring(iStart + 1, iEnd - (iStart + 1));
					}
				}
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}
		#endregion
		#region Disposal
		/// <summary>
		/// Drops the container reference and unsubscribes unless PRI_bWatchRemoved shows that was
		/// already done. The resize timer is stopped in its own guarded block so that a failure
		/// there does not skip the rest. If an earlier step throws, base.Dispose is still called
		/// from the catch.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				PRI_oContainerForm = null;
				if (!PRI_bWatchRemoved)
				{
					UnSubscribeOnClose();
				}
				try
				{
					if (PRI_oTmResize.Enabled)
					{
						PRI_oTmResize.Enabled = false;
					}
				}
				catch
				{ }
				if (bDisposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(bDisposing);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				base.Dispose(bDisposing);
			}
		}

		/// <summary>
		/// Registers a grid for GetGrids; nothing happens when no list exists.
		/// </summary>
		protected virtual void AddToGrids(GridEx oGrid)
		{
			try
			{
				if (PRI_oGrids != null)
				{
					PRI_oGrids.Add(oGrid);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
		/// <summary>
		/// Empty in the base; TmResizeTick and FrmResizeEnd call it after resizes, for derived
		/// windows to override.
		/// </summary>
		public virtual void RepositionSplitter()
		{
			return;
		}

		/// <summary>
		/// Returns the count stored by SetWindowCount; null when none was set or when a non-string
		/// was passed.
		/// </summary>
		public string GetWindowCount()
		{
			return PRI_sWindowCount;
		}
	}
}
