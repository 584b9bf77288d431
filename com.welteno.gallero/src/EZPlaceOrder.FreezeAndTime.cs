/*
 * Freeze handling for the order form: a check box, a time picker and a timer callback decide when
 * the form calls doFreezeAt or ToggleFrozen, and a drop-down panel under a label is opened or
 * closed by hand. PRI_bFreezeAt and PRI_iFreezeAt hold the armed state and the target time in
 * seconds since midnight, and they are set before any freeze call is made. Each handler logs and
 * swallows its own exceptions, so a failing step never reaches the caller. A plain data class,
 * Avalanche, follows.
 */
using com.prideren.omne;
using com.prideren.omne.om;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xceed.DockingWindows;
using Xceed.Grid;
using Xceed.UI;
using Xceed.Utils;

namespace com.welteno.gallero
{
	public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
	{
		private void ToggleFrozen()
		{
			try
			{
				if (!PRI_oFrozenDp.Visible)
				{
					// The anchor is 2 pixels in from the label's left edge and 1 pixel below its
					// bottom. It is turned into screen coordinates and then into this form's
					// client coordinates, so the drop-down opens just under the label.
					PRI_oFrozenDp.Show(this, base.PointToClient(PRI_oLblFrozen.PointToScreen(new Point(2, PRI_oLblFrozen.Height + 1))));
					PRI_oPnlFrozen.Visible = true;
				}
				else
				{
					PRI_oFrozenDp.Close();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		protected void OnTime(string sTime, int iLastSecond)
		{
			try
			{
				// This runs on each timer tick, so the guard keeps the call away from a form whose
				// handle is gone or that is being torn down. Nothing happens unless freeze-at is
				// armed, and the current frozen flag is passed through unchanged.
				if (IsHandleCreated && !Disposing && PRI_bFreezeAt)
				{
					doFreezeAt(PRI_bFrozen);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		protected override void WndProc(ref Message oMsg)
		{
			try
			{
				int msg = oMsg.Msg;
				// With message 528 and wParam 513, focus is cleared when the mouse is outside the
				// focused control's client area. The message is always handed on to the base
				// handler afterwards.
				if (msg == 528)
				{
					int iWParam = oMsg.WParam.ToInt32();
					Control activeControl;
					if (iWParam == 513 && (activeControl = base.ActiveControl) != null && !activeControl.ClientRectangle.Contains(activeControl.PointToClient(Control.MousePosition)))
					{
						base.ActiveControl = null;
					}
				}
				base.WndProc(ref oMsg);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void InitDtp(TimeControl oDtp, int iAddHours = 0)
		{
			try
			{
				oDtp.Dtp.Format = DateTimePickerFormat.Custom;
				oDtp.Dtp.CustomFormat = "HH:mm:ss";
				oDtp.Dtp.ValueChanged += DtpFrom_ValueChanged;
				oDtp.MouseWheel += DtMouseWheel;
				// Zero and negative offsets both fall to the plain current time.
				if (iAddHours > 0)
				{
					oDtp.Dtp.Value = DateAndTime.Now.AddHours(iAddHours);
				}
				else
				{
					oDtp.Dtp.Value = DateAndTime.Now;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void DtpFrom_ValueChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				RevalidateFreeze();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void RevalidateFreeze()
		{
			try
			{
				if (PRI_oChkFreezeAt.Checked)
				{
					PRI_bFreezeAt = true;
					PRI_iFreezeAt = GetFreezeAt();
					// Both sides are whole seconds since midnight, so 09:30:00 gives 34200. A
					// frozen state is requested only in the exact second that matches. The -1 that
					// GetFreezeAt returns on error can never match, because num is always between
					// 0 and 86399.
					int num = (int)DateTime.Now.TimeOfDay.TotalSeconds;
					if (num == PRI_iFreezeAt)
					{
						ToggleFrozen(true);
					}
					else
					{
						ToggleFrozen(false);
					}
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public int GetFreezeAt()
		{
			try
			{
				TimeSpan timeOfDay = PRI_oDtpDpFreeze.Dtp.Value.TimeOfDay;
				return (int)timeOfDay.TotalSeconds;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				return -1;
			}
		}

		private void ChkFreezeChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				if (PRI_oChkFreezeAt.Checked)
				{
					PRI_oDtpDpFreeze.Visible = true;
					if (PRI_oChkRelease.Checked)
					{
						// Arming freeze-at clears the release option, so the two options are never
						// checked together.
						PRI_oChkRelease.Checked = false;
					}
					PRI_bFreezeAt = true;
					PRI_iFreezeAt = GetFreezeAt();
					doFreezeAt(true);
				}
				else
				{
					PRI_oDtpDpFreeze.Visible = false;
					PRI_bFreezeAt = false;
					ToggleFrozen(false);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		public void SetDefTime()
		{
			try
			{
				if (!PRI_oChkFreezeAt.Checked)
				{
					// Rounds down to the start of the current hour, so 14:37:05 becomes 14:00:00.
					// It is skipped while freeze-at is checked, so an armed time is never
					// overwritten.
					PRI_oDtpDpFreeze.Dtp.Value = DateTime.Now.Date.AddHours(DateTime.Now.Hour);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void ChkOnTopChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				TopMost = PRI_oChkOnTop.Checked;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private delegate void OmnmWrapBool(OMNM oMnm, bool bArg);

		public delegate void OmnmWraps(string sOrder, string sText);
	}
	public class Avalanche
	{
		public int PUB_iTotalOrders;

		public int PUB_iGroup;

		public decimal PUB_mInterval;

		public string PUB_sReleaseSsboe;

		public string PUB_sReleaseUsecs;

		public string PUB_sMarketMode;

		public string PUB_sSessionGroup;

		public string PUB_sExchangeSymbol;

		public string PUB_sExchange;

		public string PUB_sSymbol;

		public bool PUB_bNews;

		public int PUB_iDisableAfter;

		public string PUB_sIndicator;

		/// <summary>
		/// Both lists start out empty when an instance is created.
		/// </summary>
		public SortedList PUB_oOrderList = new SortedList();

		public SortedList PUB_oActualOrders = new SortedList();
	}
}
