/*
 * Handles the main MDI window's menu commands, its exit and close prompts, the enabling and
 * disabling of input controls, and the restoring of saved user settings. Each handler catches
 * exceptions and logs them through AppMain.PUB_oCommonFuns, so they do not reach the message loop.
 * Saved settings arrive as a byte buffer in PRI_oBuffer. RetrieveWindows deserializes that buffer
 * into an SvAppData, using a BinaryFormatter set up by AddSurrogate and a SettingsBinder, and
 * passes the result to ApplySettings. CheckVersion and CompareRetrievedVersion decide whether
 * settings from another build are applied, skipped or end the application. ApplySettings keeps the
 * data in PRI_oSvAppData and pushes window models, preferences, colors, launch bar visibility,
 * size and location into shared state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using com.prideren.omne.ose;
using Xceed.Grid;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
	public partial class MainFrame : KeyForm, RqCb
	{
		/// <summary>
		/// Toggles the launch bar and then flips the menu check mark, so the check follows the
		/// bar's state. Localization is applied again to PRI_oToolWindow only when the bar is
		/// shown.
		/// </summary>
		private void mnuLaunchBarClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oMnuLaunchBar.Checked)
				{
					HideLaunchBar();
					PRI_oMnuLaunchBar.Checked = false;
				}
				else
				{
					ShowLaunchBar();
					PRI_oMnuLaunchBar.Checked = true;
					Phoenix.LocalizeControl(PRI_oToolWindow);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Lets other code set the launch bar menu check without hiding or showing the bar itself.
		/// </summary>
		public void UpdateMenuItems(Boolean bChecked)
		{
			try
			{
				PRI_oMnuLaunchBar.Checked = bChecked;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Opens the login through Login.ShowLogin, passing null for both actions and false as the
		/// third argument.
		/// </summary>
		public void ShowLogin()
		{
			try
			{
				Login.ShowLogin(null, null, false);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void mnuLoginClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				ShowLogin();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Runs after an MDI layout change. Each child that implements ISplitterResizable or
		/// IGridColumnResizable recomputes its splitter or its columns. A child that implements
		/// both gets both calls, and other children are left as they are.
		/// </summary>
		private void ResizeChildren()
		{
			try
			{
				foreach (Form oForm in MdiChildren)
				{
					var oNeedResize = oForm as ISplitterResizable;
					if (oNeedResize != null)
					{
						oNeedResize.RepositionSplitter();
					}
					var oNeedResize1 = oForm as IGridColumnResizable;
					if (oNeedResize1 != null)
					{
						oNeedResize1.RepositionColumns();
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}


		/// <summary>
		/// Each tile and cascade handler lays out the MDI children first and then calls
		/// ResizeChildren, so splitters and columns fit the new child sizes.
		/// </summary>
		private void mnuTileVerticalClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				LayoutMdi(MdiLayout.TileVertical);
				ResizeChildren();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuCascadeClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				LayoutMdi(MdiLayout.Cascade);
				ResizeChildren();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Brings a minimized form back to normal so a window just shown is visible. Maximized and
		/// normal states are left unchanged.
		/// </summary>
		public static void RestoreWindow(Form oForm)
		{
			try
			{
				if (oForm.WindowState == FormWindowState.Minimized)
				{
					oForm.WindowState = FormWindowState.Normal;
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		private void MnuTileHorizontalClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				LayoutMdi(MdiLayout.TileHorizontal);
				ResizeChildren();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

		/// <summary>
		/// Opens a new message window owned by the main frame, then restores and focuses it.
		/// </summary>
		private void MnuSendMessage(Object oSender, EventArgs oArgs)
		{
			try
			{
				SendMessage oSendMessage = new SendMessage();
				oSendMessage.Owner = (Form)AppMain.PUB_oMainFrame;
				oSendMessage.Show();
				RestoreWindow(oSendMessage);
				oSendMessage.Focus();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		/// <summary>
		/// Takes the form from ChangePassword.Instance() instead of constructing one. RestoreWindow
		/// handles the case where that form is minimized.
		/// </summary>
		private void MnuChangePasswordClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				ChangePassword oChangePassword = ChangePassword.Instance();
				oChangePassword.Owner = (Form)AppMain.PUB_oMainFrame;
				oChangePassword.Show();
				RestoreWindow(oChangePassword);
				oChangePassword.Focus();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

		/// <summary>
		/// Opens a new, unowned window on each click. The performance and quote board handlers
		/// below follow the same pattern.
		/// </summary>
		private void MnuActualOrdersClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				ActualOrders oActualOrders = new ActualOrders();
				oActualOrders.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		private void MnuPerformanceAnalysisClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				PerformanceAnalysis oPerfAnalysis = new PerformanceAnalysis();
				oPerfAnalysis.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		private void MnuPerformanceClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				Performance oPerformance = new Performance();
				oPerformance.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		private void MnuPerformanceHistoryClick(Object oSender, EventArgs oArgs)
		{
		}

		private void MnuQuoteBoardClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				QuoteBoard oQuoteBoard = new QuoteBoard();
				oQuoteBoard.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		/// <summary>
		/// Menu exit. With a logged-in session and logout still enabled, a CheckedDialog shows the
		/// exit prompt plus the text from GetAlertText; any result other than OK or Ignore leaves
		/// the application running. Otherwise a plain OK/Cancel prompt guards ApplicationExitNoOSE.
		/// </summary>
		private void MnuExitClick(Object oSender, EventArgs oArgs)
		{
			try
			{
				if (AppMain.PUB_bLoggedIn && PRI_oMnuLogout.Enabled)
				{

					DialogResult result;
					CheckedDialog dlg = new CheckedDialog();
					result = dlg.Show(Localized.GetValue("Do you want to exit the application?") + GetAlertText(), "Save current settings", false);

					if (result == DialogResult.OK)
					{
						// The OK path drops pending requests and disables logout, then hands the
						// exit to SaveWindows with SaveAndExit. Because logout is now disabled, a
						// later FrmClosing takes its non-dialog branch.
						AppMain.PUB_oOmneConn.RemoveAllRequests();
						PRI_oMnuLogout.Enabled = false;
						SaveWindows(SaveOptions.SaveAndExit, null);
					}
					else if (result == DialogResult.Ignore)
					{
						// The Ignore path exits without saving. It drops requests, resets the OMNE
						// environment, sends close to all windows and closes them. DoEvents then
						// lets queued messages run before ApplicationExitNoOSE.
						AppMain.PUB_oOmneConn.RemoveAllRequests();
						AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
						SendCloseAll();
						CloseAllWindows();
						OmneConnDetails.LogIfEnabled("Do a final refresh...");
						Application.DoEvents();	
						ApplicationExitNoOSE(false);
					}
				}
				else
				{
					if (AppMain.pMessage("Do you want to exit the application?", MessageBoxButtons.OKCancel,
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
					{
						ApplicationExitNoOSE(false);
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		/// <summary>
		/// Builds an English summary from the working-order and open-position counts, using the
		/// singular form when a count is exactly 1. For example, 2 orders and 1 position give a
		/// newline followed by "You have 2 open orders and 1 open position.". With no orders and no
		/// positions it returns an empty string.
		/// </summary>
		private String GetAlertText0()
		{
			try
			{
				String sPendingString = "";
				int iValue = AppMain.PUB_oOrderStore.Working;
				if (iValue == 1)
				{
					sPendingString = "1 open order";
				}
				else if (iValue > 1)
				{
					sPendingString = iValue + " open orders";
				}

				iValue = AppMain.PUB_oPositionStore.GetOpenPositions();

				if (iValue > 0)
				{
					if (sPendingString.Length > 0)
					{
						sPendingString += " and ";
					}
					if (iValue == 1)
					{
						sPendingString += "1 open position";
					}
					else
					{
						sPendingString += iValue + " open positions";
					}
				}

				if (sPendingString.Length > 0)
				{
					sPendingString = "\nYou have " + sPendingString + ".";
				}

				return sPendingString;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return String.Empty;
			}
		}

		/// <summary>
		/// Returns text to append to the exit prompt. The text appears only for user type "3", with
		/// WarnIfOrdersOrPositions on, and with at least one working order or open position. For
		/// example, 2 orders and 0 positions give a newline followed by the localized "Working
		/// Orders: 2, Positions: 0"; both counts appear whenever either one is nonzero.
		/// </summary>
		private String GetAlertText()
		{
			try
			{
				String sPendingString = "";

				if (AppMain.PUB_oLoginDetails.sUserType != "3") return sPendingString;
				if (!AppMain.PUB_oGlobalOptions.WarnIfOrdersOrPositions) return sPendingString;

				int working = AppMain.PUB_oOrderStore.Working;
				int position = AppMain.PUB_oPositionStore.GetOpenPositions();

				if (working == 0 && position == 0) return sPendingString;

				sPendingString = Localized.GetValue("Working Orders") + ": " + working;

				if (sPendingString.Length > 0)
				{
					sPendingString += ", ";
				}

				sPendingString += Localized.GetValue("Positions") + ": " + position;

				if (sPendingString.Length > 0)
				{
					sPendingString = "\n" + sPendingString;
				}

				return sPendingString;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return String.Empty;
			}
		}

		/// <summary>
		/// Window-closing handler that mirrors MnuExitClick. On the save path it cancels this close
		/// and hands the exit to SaveWindows. On a refused exit it clears PUB_bMainWindowClosing
		/// and cancels, so the window stays open.
		/// </summary>
		private void FrmClosing(Object oSender, CancelEventArgs oArgs)
		{
			try
			{
				if (AppMain.PUB_bLoggedIn && PRI_oMnuLogout.Enabled)
				{

					DialogResult result;
					CheckedDialog dlg = new CheckedDialog();
					result = dlg.Show(Localized.GetValue("Do you want to exit the application?") + GetAlertText(), "Save current settings", false);

					if (result == DialogResult.OK)
					{
						AppMain.PUB_oOmneConn.RemoveAllRequests();
						oArgs.Cancel = true;
						PRI_oMnuLogout.Enabled = false;
						SaveWindows(SaveOptions.SaveAndExit, null);
					}
					else if (result == DialogResult.Ignore)
					{
						AppMain.PUB_oOmneConn.RemoveAllRequests();
						AppMain.PUB_oOmneConn.ResetOMNEEnvironment(true);
						SendCloseAll();
						CloseAllWindows();
						OmneConnDetails.LogIfEnabled("Do a final refresh...");
						Application.DoEvents();	
						ApplicationExitNoOSE(false);
					}
					else
					{
						PUB_bMainWindowClosing = false;
						oArgs.Cancel = true;
					}

				}
				else
				{
					// With ExitAppConfirmation off, the application exits with no prompt. A null
					// options object falls through to the prompt.
					if (AppMain.PUB_oGlobalOptions != null && !AppMain.PUB_oGlobalOptions.ExitAppConfirmation)
					{
						ApplicationExitNoOSE(false);
						return;
					}

					if (AppMain.pMessage("Do you want to exit the application?", MessageBoxButtons.OKCancel,
										MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
					{
						PUB_bMainWindowClosing = false;
						oArgs.Cancel = true;
					}
					else
					{
						ApplicationExitNoOSE(false);
					}
				}
			}
			catch (Exception oEx)
			{
				// An exception also clears the closing flag, but the close itself is not cancelled
				// here.
				PUB_bMainWindowClosing = false;
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


		/// <summary>
		/// Restores the default cursor and re-enables the controls that DisableControls1 turned
		/// off. A null form does nothing, and the result is always true.
		/// </summary>
		public Boolean EnableControls1(Form oForm)
		{
			try
			{
				if (oForm == null) return true;
				oForm.Cursor = Cursors.Default;
				IterateControls(oForm, true);

				return true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return true;
			}
		}

		/// <summary>
		/// Walks the control tree recursively and acts only on buttons, combo boxes, toolbars,
		/// up-down controls, radio buttons and tab controls. Disabling marks each enabled control
		/// by setting its Tag to true, so enabling later turns back on only the controls this code
		/// turned off. Controls that were already disabled get no mark and stay disabled.
		/// </summary>
		private void IterateControls(Control oParentControl, Boolean bEnabled)
		{
			try
			{
				foreach (Control oControl in oParentControl.Controls)
				{
					if (oControl is Button || oControl is ComboBox || oControl is ToolBar || oControl is NumericUpDown || oControl is DomainUpDown || oControl is RadioButton || oControl is TabControl)
					{
						if (bEnabled == false)
						{
							if (oControl.Enabled)
							{
								// A Tag that already holds a non-Boolean value is not overwritten.
								// That control stays enabled, and a message names it.
								if ((oControl.Tag != null) && !(oControl.Tag is Boolean))
								{
									AppMain.pMessage("Cannot set the DISABLED_GLOBALLY flag for " + oControl.Name);
								}
								else
								{
									oControl.Tag = true;
									oControl.Enabled = bEnabled;
								}
							}
						}
						else
						{
							// Only a Tag of true counts here. The Tag is then cleared, so the mark
							// does not carry into the next disable cycle.
							if ((bEnabled) && (oControl.Tag is Boolean) && (bool)oControl.Tag)
							{
								oControl.Enabled = bEnabled;
								oControl.Tag = null;
							}
						}
					}
					// Recursion reaches controls nested in any container, including a matched
					// TabControl.
					if (oControl.Controls.Count > 0)
					{
						IterateControls(oControl, bEnabled);
					}
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


		/// <summary>
		/// Sets the wait cursor and disables the form's input controls through IterateControls;
		/// EnableControls1 undoes this. It returns false only when an exception reaches this
		/// method's own handler.
		/// </summary>
		public Boolean DisableControls1(Form oForm)
		{
			try
			{
				if (oForm == null) return true;
				oForm.Cursor = Cursors.WaitCursor;
				IterateControls(oForm, false);
				return true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		/// <summary>
		/// Runs at login. If a saved version is recorded and a quiet CheckVersion rejects it,
		/// RetrieveFromVersionFile is tried first. On success PRI_sSavedVersion is cleared; on
		/// failure the buffered settings still go to RetrieveWindows, which checks the version
		/// again without quiet mode.
		/// </summary>
		public void RetrieveWindowsLogin()
		{
			try
			{
				if (PRI_sSavedVersion != null && !CheckVersion(PRI_sSavedVersion, false, true))
				{
					if (!RetrieveFromVersionFile())
					{
						RetrieveWindows(null, null, false);
					}
					else
					{
						PRI_sSavedVersion = null;
					}
					return;
				}
				RetrieveWindows(null, null, false);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Consumes PRI_oBuffer once: the field is cleared as soon as the bytes are wrapped in a
		/// stream, so a repeat call without new data returns at once.
		/// </summary>
		public void RetrieveWindows(Action oAction = null, Action oPrevAction = null, bool bDoNotKill = false)
		{
			try
			{
				if (PRI_oBuffer == null) return;

				MemoryStream oMemoryStream;

				try
				{
					oMemoryStream = new MemoryStream(PRI_oBuffer);
					PRI_oBuffer = null;
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
					PRI_oBuffer = null;
					return;
				}

				BinaryFormatter oFormatter = new BinaryFormatter();

				// The version check runs before deserializing, so settings from a rejected version
				// are never parsed. A rejection also clears PRI_sSavedVersion. With bDoNotKill
				// set, a Cancel answer does not end the application.
				if (PRI_sSavedVersion != null && !CheckVersion(PRI_sSavedVersion, false, false, bDoNotKill))
				{
					PRI_sSavedVersion = null;
					return;
				}

				// Surrogates for HorizontalAlignment and SortDirection, plus the SettingsBinder,
				// must be attached before Deserialize reads the stream as an SvAppData.
				AddSurrogate(oFormatter);
				oFormatter.Binder = new SettingsBinder();

				SvAppData oSvAppData;

				try
				{
					oSvAppData = (SvAppData)oFormatter.Deserialize(oMemoryStream);
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
					oMemoryStream.Close();
					return;//This file is corrupted, do not handle it.
				}

				oMemoryStream.Close();
				oMemoryStream.Flush();

				// Once the separately recorded version has passed its check, the version stored
				// inside the data is set to null. ApplySettings then does not check or prompt a
				// second time.
				if (PRI_sSavedVersion != null)
				{
					if (oSvAppData != null) oSvAppData[SvAppDataPos.Version] = null;
					PRI_sSavedVersion = null;
				}

				ApplySettings(oSvAppData, oAction, oPrevAction, bDoNotKill);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
		}

		/// <summary>
		/// Registers HzAlignSurrogate and SortDirSurrogate for the grid's HorizontalAlignment and
		/// SortDirection across all streaming contexts. The new selector replaces any selector the
		/// formatter already had.
		/// </summary>
		public static void AddSurrogate(BinaryFormatter oFormatter)
		{
			try
			{
				SurrogateSelector oSelector = new SurrogateSelector();
				oSelector.AddSurrogate(typeof(HorizontalAlignment), new StreamingContext(StreamingContextStates.All), new HzAlignSurrogate());
				oSelector.AddSurrogate(typeof(SortDirection), new StreamingContext(StreamingContextStates.All), new SortDirSurrogate());
				oFormatter.SurrogateSelector = oSelector;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Returns false when the embedded version fails CheckVersion; in that case neither action
		/// runs and nothing is applied. Otherwise oPrevAction runs, then oAction, before any
		/// setting is stored. Each later step reads one SvAppDataPos slot and skips it when null,
		/// so partial data applies whatever it has.
		/// </summary>
		private bool ApplySettings(SvAppData oSvAppData, Action oAction = null, Action oPrevAction = null, bool bQuietMode = false, bool bDoNotKill = false)
		{
			try
			{
				if (oSvAppData[SvAppDataPos.Version] != null &&
				    !CheckVersion(oSvAppData[SvAppDataPos.Version] as String, false, bQuietMode, bDoNotKill))
				{
					return false;
				}

				if (oPrevAction != null) oPrevAction();
				if (oAction != null) oAction();

				PRI_oSvAppData = oSvAppData;

				// Window models and preferences each have their own try block, so a bad cast in
				// one still lets the colors, launch bar, size and location steps run.
				try
				{
					if (PRI_oSvAppData[SvAppDataPos.WindowModels] != null)
						AppMain.PUB_oSavedWindowModels = (ArrayList)PRI_oSvAppData[SvAppDataPos.WindowModels];
				}
				catch(Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}

				try
				{
					if (PRI_oSvAppData[SvAppDataPos.Preferences] != null)
					{
						AppMain.PUB_oGlobalOptions.InstillProps((ArrayList)PRI_oSvAppData[SvAppDataPos.Preferences]);
						// Thresholds are set only for client-class users, matched against the
						// string form of the FCM_CLASS_CLIENT value.
						if (AppMain.PUB_oLoginDetails.sUserType == ((int) eFcmType.FCM_CLASS_CLIENT).ToString())
						{
							TrySetThresholds();
						}
						// CheckVersion sets PUB_bForcePolling when older, missing or unparsable
						// settings are accepted outside window mode. The flag is cleared after
						// use, so polling is forced only for this load.
						if (PUB_bForcePolling)
						{
							ForcePolling();
							PUB_bForcePolling = false;
						}
						AppMain.PUB_oOmneConn.SetBRDPoll(false);
						// A hot toolbar key of plain F5 is rewritten to Ctrl+F5.
						if (AppMain.PUB_oGlobalOptions.HotToolbarMenuKey == Keys.F5)
						{
							AppMain.PUB_oGlobalOptions.HotToolbarMenuKey = Keys.F5 | Keys.Control;
						}
						// The language is selected again after the preferences are installed.
						Localized.SelectLanguage();
					}
				}
				catch (Exception oEx)
				{
					AppMain.PUB_oCommonFuns.addToLog(oEx);
				}

				// Custom Colors
				if (PRI_oSvAppData[SvAppDataPos.CustomColors] != null)
				{
					ApplyCustomColors(PRI_oSvAppData[SvAppDataPos.CustomColors] as int[]);
				}

				// Launch Bar
				if (PRI_oSvAppData[SvAppDataPos.LaunchBarVisible] != null)
				{
					PRI_bLaunchBarVisible = (bool)PRI_oSvAppData[SvAppDataPos.LaunchBarVisible];
				}

				if (PRI_oSvAppData != null)
				{
					ApplySizeAndLoc(PRI_oSvAppData);
				}

				return true;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return true;
			}
		}

		/// <summary>
		/// Turns on polling for three option groups with fixed values: frequency 100 and max
		/// updates 10 for the main and OB groups, and 250 and 4 for the CH group.
		/// </summary>
		private void ForcePolling()
		{
			try
			{
				AppMain.PUB_oGlobalOptions.Polled = true;
				AppMain.PUB_oGlobalOptions.PollFrequency = 100;
				AppMain.PUB_oGlobalOptions.MaxUpdates = 10;

				AppMain.PUB_oGlobalOptions.PolledOB = true;
				AppMain.PUB_oGlobalOptions.PollFrequencyOB = 100;
				AppMain.PUB_oGlobalOptions.MaxUpdatesOB = 10;

				AppMain.PUB_oGlobalOptions.PolledCH = true;
				AppMain.PUB_oGlobalOptions.PollFrequencyCH = 250;
				AppMain.PUB_oGlobalOptions.MaxUpdatesCH = 4;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		/// <summary>
		/// Builds an MRV_GET_SETTINGS request and queues it with this frame as the callback. Each
		/// parameter goes under a numeric key: the application name, sFCMID and sIBID when not
		/// null, and the user type. RetrieveAndLogin uses a different register key, so the two
		/// kinds of reply can be told apart.
		/// </summary>
		private void GetUserSettings(RetrieveOptions oOption)
		{
			try
			{
				OmneRequestInfo oOmneRequestInfo = new OmneRequestInfo();
				oOmneRequestInfo.PUB_sRequestName = ClientRequests.MRV_GET_SETTINGS;

				OmneRequestParams oParam = new OmneRequestParams();

				oParam.PUB_iMnmIdKey = 30002;
				oParam.PUB_sValue = "Welteno Trader Pro";
				oOmneRequestInfo.PUB_oRequestParams.Add(oParam);

				if (AppMain.PUB_oLoginDetails.sFCMID != null)
				{
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 54013;
					oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sFCMID;
					oOmneRequestInfo.PUB_oRequestParams.Add(oParam);
				}

				if (AppMain.PUB_oLoginDetails.sIBID != null)
				{
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 54014;
					oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sIBID;
					oOmneRequestInfo.PUB_oRequestParams.Add(oParam);
				}

				oParam = new OmneRequestParams();
				oParam.PUB_iMnmIdKey = 54036;
				oParam.PUB_sValue = AppMain.PUB_oLoginDetails.sUserType;
				oOmneRequestInfo.PUB_oRequestParams.Add(oParam);

				object oRegisterKey;

				if (oOption == RetrieveOptions.RetrieveAndLogin)
				{
					oRegisterKey = "gui_get_user_settings_login";
				}
				else
				{
					oRegisterKey = "gui_get_user_settings";
				}
				AppMain.PUB_oOmneConn.putINTRequest(oOmneRequestInfo, this, oRegisterKey);
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

		private static String FormatVersion(String sVersion)
		{
			try
			{
				return sVersion.Split('-', ' ', ':')[0];
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return String.Empty;
			}
		}

		/// <summary>
		/// Returns true when the saved settings may be used, and records them in
		/// CommonImpls.LastRetrievedVersion. Older, missing, unparsable or equal versions are
		/// accepted, and an older one outside window mode also sets PUB_bForcePolling. A newer
		/// version is refused silently in quiet mode. Otherwise the user chooses: Yes accepts,
		/// Cancel refuses and exits unless bDoNotKill is set, and No refuses and sets
		/// PUB_bIsLowerSettingsLoaded.
		/// </summary>
		private bool CheckVersion(String sSavedVersion, bool bWindow, bool bQuietMode = false, bool bDoNotKill = false)
		{
			try
			{
				int iCompareResult = CompareRetrievedVersion(sSavedVersion);

				if (iCompareResult > 0)
				{
					// retrieved a smaller version
					CommonImpls.LastRetrievedVersion = sSavedVersion;
					if (!bWindow)
					{
						PUB_bForcePolling = true;
					}
					return true;
				}

				if (iCompareResult == 0)
				{
					// retrieved same version
					CommonImpls.LastRetrievedVersion = sSavedVersion;
					return true;
				}

				if (bQuietMode)
				{
					// retrieved a greater version, but quiet mode
					// not retrieving
					return false;
				}

				DialogResult dr = AppMain.pMessage("Try load settings from a greater version: " + sSavedVersion + " to 17.109.0.0? \nPress Cancel to exit.",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				
				if (dr == DialogResult.Yes)
				{
					// retrieved a greater version, but user wants to retrieve
					CommonImpls.LastRetrievedVersion = sSavedVersion;
					return true;
				}

				if (dr == DialogResult.Cancel)
				{
					// retrieved a greater version, but user wants to exit
					if (!bDoNotKill)
					{
						ApplicationExitNoOSE(false);
					}
					return false;
				}

				// retrieved a greater version, but user does not want to retrieve
				AppMain.PUB_bIsLowerSettingsLoaded = true;
				return false;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				return false;
			}
		}

		public static int CompareRetrievedVersion(String sSavedVersion)
		{
			try
			{
				// no version, attention: empty string "", not null
				if (IsEmpty(sSavedVersion)) return 1;

				Version oAppVersion = new Version(FormatVersion("17.109.0.0"));
				Version oSavedVersion;

				try
				{
					oSavedVersion = new Version(FormatVersion(sSavedVersion));
				}
				catch
				{
					return 1;
				}

				return oAppVersion.CompareTo(oSavedVersion);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Follows the same rules against a caller-supplied version. An unparsable sVersion falls
		/// into the outer catch and returns 0.
		/// </summary>
		public static int CompareRetrievedVersion(String sSavedVersion, String sVersion)
		{
			try
			{
				// no version, attention: empty string "", not null
				if (IsEmpty(sSavedVersion)) return 1;

				Version oAppVersion = new Version(FormatVersion(sVersion));
				Version oSavedVersion;

				try
				{
					oSavedVersion = new Version(FormatVersion(sSavedVersion));
				}
				catch
				{
					return 1;
				}

				return oAppVersion.CompareTo(oSavedVersion);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Restores the window state unless it is Minimized, then size and location. The size is
		/// clamped to SystemInformation.MaxWindowTrackSize, and PRI_bResUnMatched records any
		/// clamping. PRI_oPrevSize keeps the saved ClientRectangle value when present, otherwise
		/// the unclamped size.
		/// </summary>
		private void ApplySizeAndLoc(SvAppData oSvAppData)
		{
			try
			{
				PRI_bResUnMatched = false;
				PRI_bMinimized = false;

				if (oSvAppData[SvAppDataPos.WindowState] != null && (FormWindowState)oSvAppData[SvAppDataPos.WindowState] != FormWindowState.Minimized)
				{
					WindowState = (FormWindowState)oSvAppData[SvAppDataPos.WindowState];
				}

				if (oSvAppData[SvAppDataPos.Size] != null)
				{
					Size oSize = (Size)oSvAppData[SvAppDataPos.Size];
					PRI_oPrevSize = oSize;

					if (oSvAppData[SvAppDataPos.ClientRectangle] != null)
					{
						PRI_oPrevSize = (Size) oSvAppData[SvAppDataPos.ClientRectangle];
					}

					if (oSize.Height > SystemInformation.MaxWindowTrackSize.Height)
					{
						PRI_bResUnMatched = true;
						oSize.Height = SystemInformation.MaxWindowTrackSize.Height;
					}

					if (oSize.Width > SystemInformation.MaxWindowTrackSize.Width)
					{
						PRI_bResUnMatched = true;
						oSize.Width = SystemInformation.MaxWindowTrackSize.Width;
					}

					Size = oSize;

					if (PRI_bMinimized)
					{
						PRI_oWndPlacement.rcNormalPosition.left = Left;
						PRI_oWndPlacement.rcNormalPosition.top = Top;
						PRI_oWndPlacement.rcNormalPosition.right = Left + Width;
						PRI_oWndPlacement.rcNormalPosition.bottom = Top + Height;
					}
				}

				// Location is restored only for a normal window. The point must leave 36 pixels
				// inside the track size on the right and bottom, keep Y above -12, and keep X
				// above minus the width less the minimum window width and 24. For example, a width
				// of 800 with a minimum width of 136 needs X above -640.
				if (WindowState == FormWindowState.Normal && oSvAppData[SvAppDataPos.Location] != null)
				{
					Point oLoc = (Point)oSvAppData[SvAppDataPos.Location];
					if (oLoc.X <= SystemInformation.MaxWindowTrackSize.Width - 36 &&
						oLoc.Y <= SystemInformation.MaxWindowTrackSize.Height - 36 &&
						oLoc.Y > -12 && oLoc.X > -(Width - (SystemInformation.MinimumWindowSize.Width + 24)))
					{
						// A point inside those bounds that IsOutScreen reports as off screen
						// centers the form instead.
						if (!IsOutScreen(oLoc))
						{
							Location = oLoc;
							return;
						}

						CenterForm(this);
						return;
					}

					CenterForm(this);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
    }
}
