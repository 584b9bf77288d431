/*
 * Menu handlers of the main frame open the trade-copier, market-depth comparison and fill-history
 * windows and a PDF guide, decide when the trade-copier menu item shows, and set the Windows clock
 * from the server time. SyncTime (manual, static) and SyncTimeAuto (periodic) both read the server
 * time through OmneConnDetails.GetSrvrTime, copy it into a SYSTEMTIME and pass it to
 * SetSystemTime. On failure they log the Win32 error, and when IsAdmin reports no admin rights
 * they either offer a restart or mark the auto-sync menu item. Each handler logs exceptions
 * instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Configuration.Install;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Runtime.InteropServices;

using com.prideren.omne;

namespace com.welteno.gallero
{
	public partial class MainFrame : KeyForm, com.prideren.omne.ose.RqCb
	{
		private void MnuTradeCopierClick(object oSender, EventArgs oArgs)
		{
			try
			{
				TradeCopier oTradeCopier = new TradeCopier();
				oTradeCopier.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		/// <summary>
		/// Runs as the File menu opens, so the item's visibility is decided afresh each time.
		/// </summary>
		private void MnuFilePopup(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PUB_bTCAvailable)
				{
					PRI_oMnuTradeCopier.Visible = true;
				}
				else
				{
					if (AppMain.PUB_oLoginDetails.sUserType == "3")
					{
						// This is an equality test, not a flag test: the item shows only when
						// exactly Ctrl and Shift are held as the menu opens, so also holding Alt
						// hides it.
						if (ModifierKeys == (Keys.Control | Keys.Shift))
						{
							PRI_oMnuTradeCopier.Visible = true;
						}
						else
						{
							PRI_oMnuTradeCopier.Visible = false;
						}
					}
					else
					{
						PRI_oMnuTradeCopier.Visible = false;
					}
				}

			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		private void MnuCompareMDClick(object oSender, EventArgs oArgs)
		{
			try
			{
				// Instance can return null, and then nothing is shown.
				CompareMD oMktDepth = CompareMD.Instance();
				if (oMktDepth == null)
				{
					return;
				}

                // Owning the window keeps it above the main frame and minimizes it along with it.
                oMktDepth.Owner = this;
				oMktDepth.Show();
				oMktDepth.Select();
				oMktDepth.Focus();
			}	
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        private void MnuOrderFlowClick(object oSender, EventArgs oArgs) { }
		#region Sync Time

		/// <summary>
		/// Sequential layout keeps the eight 16-bit fields in declaration order, which the native
		/// call receiving this struct depends on.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]		
		public struct SYSTEMTIME	
		{				
			public short wYear;				
			public short wMonth;				
			public short wDayOfWeek;				
			public short wDay;				
			public short wHour;				
			public short wMinute;				
			public short wSecond;				
			public short wMilliseconds;			
		}

		public static void SyncTime(bool bSyncOnce = false)
		{
			try
			{
				DateTime oDateServer;
				// Without a server time the clock is left unchanged and the user is asked to try
				// again.
				if (!OmneConnDetails.GetSrvrTime(out oDateServer))
				{
					AppMain.pMessage("Calculating time offset. Try again...");
					return;
				}

				// wDayOfWeek is never set here and stays 0.
				MainFrame.SYSTEMTIME st = new MainFrame.SYSTEMTIME();
				st.wYear = (short)oDateServer.Year;
				st.wMonth = (short)oDateServer.Month;
				st.wDay = (short)oDateServer.Day;
				st.wHour = (short)oDateServer.Hour;
				st.wMinute = (short)oDateServer.Minute;
				st.wSecond = (short)oDateServer.Second; ;
				st.wMilliseconds = (short)oDateServer.Millisecond;

				bool bIsSuccess = MainFrame.SetSystemTime(ref st);

				if (!bIsSuccess)
				{
					OmneConnDetails.LogIfEnabled("Sync clock failed: " + oDateServer.ToString("dd-MMM-yyyy hh:mm:ss.ffffff tt")
						+ ", error: " + Marshal.GetLastWin32Error().ToString());
					// A restart is offered only when the failure comes without admin rights;
					// otherwise the failure is only logged.
					if (!IsAdmin())
					{
						// bSyncOnce is passed through to Restart unchanged.
						AppMain.PUB_oMainFrame.Restart(false, "Admin privileges needed to sync clock.\nRestart as administrator?", null, true, bSyncOnce);
					}
				}
				else
				{
					OmneConnDetails.LogIfEnabled("Sync clock success: " + oDateServer.ToString("dd-MMM-yyyy hh:mm:ss.ffffff tt"));
                }
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public void SyncTimeAuto()
		{
			try
			{
				DateTime oDateServer;
				if (!OmneConnDetails.GetSrvrTime(out oDateServer))
				{
					// Resets PRI_iSyncCt to 120 and returns without touching the clock.
					PRI_iSyncCt = 120;
					return;
				}

				// Cleared as soon as a server time is obtained, even if setting the clock then
				// fails.
				AppMain.PUB_bSyncOnce = false;

				MainFrame.SYSTEMTIME st = new MainFrame.SYSTEMTIME();
				st.wYear = (short)oDateServer.Year;
				st.wMonth = (short)oDateServer.Month;
				st.wDay = (short)oDateServer.Day;
				st.wHour = (short)oDateServer.Hour;
				st.wMinute = (short)oDateServer.Minute;
				st.wSecond = (short)oDateServer.Second; ;
				st.wMilliseconds = (short)oDateServer.Millisecond;

				bool bIsSuccess = MainFrame.SetSystemTime(ref st);

				if (!bIsSuccess)
				{
					OmneConnDetails.LogIfEnabled("Sync clock failed: " + oDateServer.ToString("dd-MMM-yyyy hh:mm:ss.ffffff tt") 
						+ ", error: " + Marshal.GetLastWin32Error().ToString());
					if (!IsAdmin())
					{
						PRI_oMnuSyncTimeAuto.Text = "Automatically every 2 minutes (restart as admin)";
						// A non-null Tag marks that the menu text carries the restart hint, so a
						// later success restores the plain text only once.
						PRI_oMnuSyncTimeAuto.Tag = true;
					}
				}
				else
				{
					if (PRI_oMnuSyncTimeAuto.Tag != null)
					{
						PRI_oMnuSyncTimeAuto.Text = "Automatically every 2 minutes";
						PRI_oMnuSyncTimeAuto.Tag = null;
					}
					OmneConnDetails.LogIfEnabled("Sync clock success: " + oDateServer.ToString("dd-MMM-yyyy hh:mm:ss.ffffff tt"));
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}

		public static bool IsAdmin()
		{
			try
			{
				bool isAdmin;
				using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
				{
					WindowsPrincipal principal = new WindowsPrincipal(identity);
					isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
				}

				return isAdmin;

            }
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				// Any failure in the role check counts as not admin.
				return false;
			}
		}
		#endregion
		#region Order Book

		/// <summary>
		/// The tick only disables PRI_oTmBM, so each enable yields at most one tick.
		/// </summary>
		private void TmBMTick(object oSender, System.EventArgs oArgs) 
		{
			try
			{
				PRI_oTmBM.Enabled = false;
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
        #endregion
		#region Docs Excel
		private void MnuGuideExcelClick(object oSender, System.EventArgs oArgs) 
		{
			try
			{
				string pstrFilePathFull = @"R Trader Pro Excel Trading Guide.pdf";
				// The assignment inside the test turns the bare file name into a path under the
				// startup folder; if that file is absent, nothing happens.
				if (File.Exists(pstrFilePathFull = Application.StartupPath + @"\" + pstrFilePathFull))
				{
					OpenFileThruShell(pstrFilePathFull);
				}
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		private void MnuFillHistoryClick(object oSender, System.EventArgs oArgs)
		{
			try
			{
				FillHistory oFillHistory = new FillHistory();
				oFillHistory.Show();
			}
			catch (Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		public enum SaveOptions
		{
			Save,
			SaveAndLogout,
			SaveAndExit,
			SaveAndRestart,
			SaveAndRestartAdmin
		}

		public enum RetrieveOptions
		{
			Retrieve,
			RetrieveAndLogin
		}
		public delegate void AccTemplateHandler(string sTemplate);
		public delegate void BracketHandler(string sBracket);
		public delegate void DoFileDrop(System.Array oArray);
		private delegate void UpdateStatusDel(string sText);
		public delegate void PopUpDown(int iLayer);
		public delegate void PopUpNumberChange(int iLayer);
	}
}
