/*
 * Event handlers for a dashboard form with an IB grid (PRI_oGrid) and an FCM grid (PRI_oGdFCM).
 * Most handlers read the current row's Tag string, take an ID from it with MainFrame.getIBField or
 * getFCMField, ask for confirmation through AppMain.pMessage, and then call SilentRRStub or
 * CommonRRStub. Other handlers open child windows (IBDash, SMACProducts, NoTradeSymbols), passing
 * along this form's Attached value. The alert settings drop-down changes its check marks and then
 * reloads data through GetAccountData. Exceptions are logged with AppMain.PUB_oCommonFuns.addToLog
 * and not rethrown.
 */
using System;
using System.Windows.Forms;  
using System.Resources;

using Xceed.Grid;

namespace com.welteno.gallero
{
	public partial class FCMDash : SavableForm,IUpdateSettings,INotification,ISavable
	{
		#region defaults
		/// <summary>
		/// Returns false when nothing was attempted, either because no row is selected or because
		/// the user did not confirm; otherwise it returns true after the toggle request.
		/// </summary>
		private bool TryIBEnforce()
		{
			try
			{
				CellRow oRow = PRI_oGrid.CurrentRow as CellRow;
				if (oRow == null)
					return false;

				string sIB = MainFrame.getIBField(oRow.Tag as string,IBDataPos.IBID);

				// The prompt depends on the "Exposure Status" text. Only an exact match with
				// DISABLED offers enabling, and any other value, null included, offers disabling.
				// Button2 is the default, so pressing Enter cancels.
				if (oRow.Cells["Exposure Status"].Value as string == DISABLED)
				{
					if (AppMain.pMessage("ENABLE risk limit enforcement for this IB: " + sIB + "?\n(Products that do not have limits set cannot be traded.)"
						,MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.OK)
						return false;
				}
				else
				{
					if (AppMain.pMessage("DISABLE risk limit enforcement for this IB: " + sIB + "?"
						,MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.OK)
						return false;
				}

				// The whole row is passed here, not the extracted sIB.
				SilentRRStub.ToggleIBLimits(oRow);
				return true;
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}
		/// <summary>
		/// Context menu entry point for the FCM enforcement toggle; the bool result of
		/// TryFCMEnforce is ignored.
		/// </summary>
		private void MnuEnforceFCMClick(object oSender,EventArgs oArgs)
		{
			try
			{
				this.TryFCMEnforce();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// Same flow as TryIBEnforce, but against the FCM grid and its FCMID field.
		/// </summary>
		private bool TryFCMEnforce()
		{
			try
			{
				CellRow oRow = PRI_oGdFCM.CurrentRow as CellRow;
				if (oRow == null)
					return false;

				string sFCM = MainFrame.getFCMField(oRow.Tag as string,FCMDataPos.FCMID);

				if (oRow.Cells["Exposure Status"].Value as string == DISABLED)
				{
					if (AppMain.pMessage("ENABLE risk limit enforcement for this FCM: " + sFCM + "?\n(Products that do not have limits set cannot be traded.)"
						,MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.OK)
						return false;
				}
				else
				{
					if (AppMain.pMessage("DISABLE risk limit enforcement for this FCM: " + sFCM + "?"
						,MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.OK)
						return false;
				}

				SilentRRStub.ToggleFCMLimits(oRow);
				return true;
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
				return true;
			}
		}
		/// <summary>
		/// Shared click handler for pull cells in both grids. The sender is the clicked cell, not
		/// the grid.
		/// </summary>
		private void GdPullCellClick(object oSender,EventArgs oArgs)
		{
			try
			{
				Cell oCell = oSender as Cell;
				if (oCell == null)
					return;

				Row oRow = oCell.ParentRow;
				GridEx oGrid = oRow.GridControl as GridEx;
				// The clicked row becomes current first, so menu handlers that read CurrentRow
				// later act on the same row.
				oGrid.CurrentRow = oRow;

				// The grid is identified by reference, which decides whether the ID is read as an
				// FCM or an IB field.
				if (oGrid == this.PRI_oGdFCM)
					PullAllFCM(MainFrame.getFCMField(oRow.Tag as string,FCMDataPos.FCMID));
				else if (oGrid == PRI_oGrid)
					PullAllIB(MainFrame.getIBField(oRow.Tag as string,IBDataPos.IBID));
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void PullAllFCM(string sFCM)
		{
			try
			{
				// An empty ID returns silently without a prompt.
				if (MainFrame.IsEmpty(sFCM))
					return;

				if (AppMain.pMessage("PULL all working orders for FCM: " + sFCM + "? ",MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.OK)
					CommonRRStub.PullAllOrdersFCM(sFCM,GetWindowName());
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void PullAllIB(string sIB)
		{
			try
			{
				if (MainFrame.IsEmpty(sIB))
					return;

				if (AppMain.pMessage("PULL all working orders for IB: " + sIB + "? ",MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.OK)
					CommonRRStub.PullAllOrdersIB(AppMain.PUB_oLoginDetails.sFCMID,sIB,GetWindowName());
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuPullAllIBClick(object oSender,EventArgs oArgs)
		{
			try
			{
				// The menu path uses the grid's current row instead of a clicked cell; with no
				// current row nothing happens.
				if (PRI_oGrid.CurrentRow != null)
					this.PullAllIB(MainFrame.getIBField(PRI_oGrid.CurrentRow.Tag as string,IBDataPos.IBID));
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuPullAllFCMClick(object oSender,EventArgs oArgs)
		{
			try
			{
				if (PRI_oGdFCM.CurrentRow != null)
					this.PullAllFCM(MainFrame.getFCMField(PRI_oGdFCM.CurrentRow.Tag as string,FCMDataPos.FCMID));
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuCashOnHandClick(object oSender,EventArgs oArgs)
		{
			try
			{
				this.TryIBCash();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuEditCashCFClick(object oSender,EventArgs oArgs)
		{
			try
			{
				this.TryFCMCash();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void BnSFCMClick(object oSender,EventArgs oArgs)
		{
			try
			{
				this.SHFCM();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void BnSCFClick(object oSender,EventArgs oArgs)
		{
			try
			{
				this.SHCF();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void LblRMSActiveMouseUp(object oSender,System.Windows.Forms.MouseEventArgs oArgs)
		{
			try
			{
				this.ShowRMSActive();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		/// <summary>
		/// Keyboard path. It has no try/catch of its own because ShowRMSActive logs its own
		/// exceptions.
		/// </summary>
		private void LblRMSActiveEnterPressed()
		{
			this.ShowRMSActive();
		}
		private void ShowRMSActive()
		{
			try
			{
				string sIBId = null;
				// sIBId stays null when no row is selected or the row has no Tag, and that null is
				// passed to IBDash.
				if (PRI_oGrid.CurrentRow != null && PRI_oGrid.CurrentRow.Tag != null)
					sIBId = MainFrame.getIBField(PRI_oGrid.CurrentRow.Tag as string,IBDataPos.IBID);

				// The risk algorithm is passed as an int, followed by the Checked state of six
				// menu items.
				IBDash oIBDashboard = new IBDash(sIBId,(int)(this.PRI_oRiskAlgorithm),PRI_oMnuAL.Checked,PRI_oMnuAB.Checked,PRI_oMnuAM.Checked,PRI_oMnuQL.Checked,PRI_oMnuOPL.Checked,PRI_oMnuPL.Checked,Attached);
				// The RMS-active-only mode is set before Show, so the window opens already in that
				// mode.
				oIBDashboard.SetRMSActiveOnly();
				oIBDashboard.Show();

			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}

		private void BnAlertByClick(object oSender,EventArgs oArgs)
		{
			try
			{
				// The drop-down opens just below the button: x offset 0, y offset equal to the
				// button's height.
				this.PRI_oMnuAlertSettings.Show(this.PRI_oBnAlertSettings,0,this.PRI_oBnAlertSettings.Height);
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuAlertByClick(object oSender,EventArgs oArgs)
		{
			try
			{
				ToolStripMenuItem oMenuItem = oSender as ToolStripMenuItem;
				if (oMenuItem == PRI_oMnuAll)
				{
					// The last three items are left out of the loop. With 10 items, indices 0 to 6
					// are checked. Each item in that range is cast to ToolStripMenuItem.
					for (int i=0;i<this.PRI_oMnuAlertSettings.Items.Count - 3;i++)
						(this.PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = true;
				}
				else if (oMenuItem == PRI_oMnuNone)
				{
					for (int i=0;i<this.PRI_oMnuAlertSettings.Items.Count - 3;i++)
						(this.PRI_oMnuAlertSettings.Items[i] as ToolStripMenuItem).Checked = false;
				}
				else
				{
					// Any other item flips only its own check mark.
					oMenuItem.Checked = !oMenuItem.Checked;
				}
				// Data is reloaded after every change, including All and None.
				this.GetAccountData();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuClosing(object oSender,ToolStripDropDownClosingEventArgs oArgs)
		{
			try
			{
				// Cancelling only for ItemClicked keeps the menu open so several items can be
				// toggled. Clicking elsewhere or other close reasons still close it.
				if (oArgs.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
					oArgs.Cancel = true;
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		#endregion
		#region IB row click

		private void MnuSMACProductsIBClick(object oSender,EventArgs oArgs)
		{
			try
			{
				if (PRI_oGrid.CurrentRow == null)
					return;

				if (PRI_oGrid.CurrentRow.Tag == null)
					return;

				string sIBId = MainFrame.getIBField(PRI_oGrid.CurrentRow.Tag as string,IBDataPos.IBID);
				// Opens the products window for the selected IB; the second argument is null.
				SMACProducts oSMACProducts = new SMACProducts(sIBId,null,this.Attached) ;
				oSMACProducts.Show();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuNTSIBClick(object oSender,EventArgs oArgs)
		{
			try
			{
				if (PRI_oGrid.CurrentRow == null)
					return;

				if (PRI_oGrid.CurrentRow.Tag == null)
					return;

				string sIBId = MainFrame.getIBField(PRI_oGrid.CurrentRow.Tag as string,IBDataPos.IBID);
				// Same pattern as the products window, opening the no-trade symbols window for the
				// selected IB.
				NoTradeSymbols oNoTradeSymbols = new NoTradeSymbols(sIBId,null,this.Attached);
				oNoTradeSymbols.Show();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		#endregion
		#region FCM row click

		private void MnuSMACProductsFCMClick(object oSender,EventArgs oArgs)
		{
			try
			{
				// The FCM version passes null instead of an IB ID.
				SMACProducts oSMACProd = new SMACProducts(null,null,this.Attached) ;
				oSMACProd.Show();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuNTSFCMClick(object oSender,EventArgs oArgs)
		{
			try
			{
				NoTradeSymbols oNoTradeSymbols = new NoTradeSymbols(null,null,this.Attached);
				oNoTradeSymbols.Show();
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		private void MnuFCMOpening(object oSender,System.ComponentModel.CancelEventArgs oArgs)
		{
			try
			{
				// Runs as the FCM menu opens, so the item's state follows whichever row is current
				// at that moment.
				if (PRI_oGdFCM.CurrentRow == null || PRI_oGdFCM.CurrentRow.Tag == null)
				{
					PRI_oMnuSMACProductsFCM.Enabled = false;
				}
				else if (PRI_oGdFCM.CurrentRow.Tag as string == AppMain.PUB_oLoginDetails.sFCMID)
				{
					PRI_oMnuSMACProductsFCM.Enabled = true;
				}
				else
					PRI_oMnuSMACProductsFCM.Enabled = false;
			}
			catch(Exception oException)
			{
				AppMain.PUB_oCommonFuns.addToLog(oException);
			}
		}
		#endregion
	}
}
