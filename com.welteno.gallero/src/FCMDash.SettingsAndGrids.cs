/*
 * Manages the risk dashboard's settings, saved state and grid columns. Committing an alert-by
 * choice stores a risk algorithm and, only when it changed, runs GetAccountData. That method
 * blanks the counted columns in the header row and in every data row, then refills them account by
 * account and allows bring-into-view. Settings updates and the inactive-accounts callback run the
 * same refresh before deferring to the base form. InitGrid builds the FCM and CF grids before the
 * main account grid, whose four blank-titled status columns carry the names ApplyCellColor
 * colours. GetExtendedData gathers grid layouts, panel heights and menu state for saving.
 */
using System;
using Xceed.Grid;

namespace com.welteno.gallero
{
	public partial class FCMDash : SavableForm, IUpdateSettings, INotification
	{
		#region field methods
		/// <summary>
		/// Stores the algorithm and returns true only if it differs from the current one. A repeat
		/// selection or an exception returns false, which tells the caller to skip the refresh.
		/// </summary>
		private bool SetAlg(RiskAlgorithmNew oAlg)
		{
			try
			{
				// Comparing before assigning keeps a re-commit of the same entry from reloading
				// every account.
				if (PRI_oRiskAlgorithm == oAlg)
					return false;
				else
				{
					PRI_oRiskAlgorithm = oAlg;
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Maps the committed combo text to an algorithm, matching the text exactly and
		/// case-sensitively. For example, committing "Sell Margin" while AvailableMargin is already
		/// active makes SetAlg return false, so the handler returns without reloading.
		/// </summary>
		private void CbAlertByCommitted(object oSender, EventArgs oArgs)
		{
			try
			{
				switch (PRI_oCbAlertBy.Text)
				{
					case "%Max Allowable Loss":
						if (!SetAlg(RiskAlgorithmNew.MaxLoss))
							return;
						break;
					case "Account Balance":
						if (!SetAlg(RiskAlgorithmNew.AccountBalance))
							return;
						break;
					case "Net Open Value":
						if (!SetAlg(RiskAlgorithmNew.NetOpenValue))
							return;
						break;
					// All three margin entries share one algorithm, so switching between them
					// never triggers a refresh.
					case "Buy Margin":
					case "Sell Margin":
					case "Available Margin":
						if (!SetAlg(RiskAlgorithmNew.AvailableMargin))
							return;
						break;
					case "Quantity Limits":
						if (!SetAlg(RiskAlgorithmNew.QuantityLimits))
							return;
						break;
					// Text that matches no entry leaves the algorithm unchanged and skips the
					// reload.
					default:
						return;
				}
				// Reached only when SetAlg reported a change.
				UpdateSettings2();
			}
			catch (System.Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		private void RdThresholdCheckedChanged(object oSender, EventArgs oArgs)
		{
		}
		#endregion

		#region interface methods
		/// <summary>
		/// Re-localizes the three menus and the RMS-active label before the base form handles its
		/// own controls.
		/// </summary>
		protected override void OnSelectLanguage()
		{
			try
			{
				Phoenix.LocalizeControl(PRI_oMnuFCM);
				Phoenix.LocalizeControl(PRI_oMnuCF);
				Phoenix.LocalizeControl(PRI_oMnuIB);
				Phoenix.LocalizeControl2(PRI_oLblRMSActive, true, false);
				base.OnSelectLanguage();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Reloads account data only when the account or alert-by preference changed, so other
		/// preference edits skip the full grid rebuild. The base update runs in either case, unless
		/// GetAccountData throws past its own handler.
		/// </summary>
		public override void UpdateSettings()
		{
			try
			{
				if (Preferences.AccountChanged || Preferences.AlertByChanged)
				{
					GetAccountData();
				}
				base.UpdateSettings();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Inactive accounts have just arrived, so the grid is rebuilt unconditionally before the
		/// base form is notified.
		/// </summary>
		protected override void OnInactiveAccountsFetched()
		{
			try
			{
				GetAccountData();
				base.OnInactiveAccountsFetched();
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}

		}
		/// <summary>
		/// Public entry that always reloads, with any exception logged instead of propagated.
		/// </summary>
		public void UpdateSettings2()
		{
			try
			{
				GetAccountData();
			}
			catch (System.Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Rebuilds the values in columns PRI_iCountStart through PRI_iCountEnd, both ends
		/// inclusive. Columns outside that range keep their contents. If anything throws, the
		/// remaining steps, including enabling bring-into-view, are skipped and the exception is
		/// logged.
		/// </summary>
		private void GetAccountData()
		{
			try
			{
				string[] asAccounts = AppMain.GetAllAccounts();
				// The first fixed header row is the column manager row that InitGrid adds. Its
				// cells in the counted range are cleared the same way as the data rows.
				Xceed.Grid.CellRow oCellRow = PRI_oGrid.FixedHeaderRows[0] as Xceed.Grid.CellRow;
				for (int i = PRI_iCountStart; i <= PRI_iCountEnd; i++)
				{
					// Value, Tag and back colour are all cleared, so no stale figure, attached
					// object or status colour survives into the refill.
					oCellRow.Cells[i].Value = null;
					oCellRow.Cells[i].Tag = null;
					oCellRow.Cells[i].ResetBackColor();
				}
				for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
				{
					oCellRow = PRI_oGrid.DataRows[i];
					for (int j = PRI_iCountStart; j <= PRI_iCountEnd; j++)
					{
						oCellRow.Cells[j].Value = null;
						oCellRow.Cells[j].Tag = null;
						oCellRow.Cells[j].ResetBackColor();
					}
				}
				// Each account is processed after the clearing pass, so the refill starts from
				// empty cells. With no accounts, the cells stay blank.
				for (int i = 0; i < asAccounts.Length; i++)
				{
					ProcessAccountData(asAccounts[i]);
				}
				// The flag is raised only after every account has been processed, then
				// HandleBringIntoView runs at once.
				PRI_bCanBringIntoView = true;
				HandleBringIntoView();
			}
			catch (System.Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Builds the state record the saved form keeps. The record holds the three grids' layouts,
		/// the FCM and CF panel heights, the risk algorithm stored as its integer value, the FCM
		/// and CF visibility flags and six menu checked states. Returns null if any read fails, so
		/// callers must allow for a missing record.
		/// </summary>
		public SvData GetExtendedData()
		{
			try
			{
				SvFCMDashData oData = new SvFCMDashData();
				oData[SvFCMDashDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
				oData[SvFCMDashDataPos.FCMGrid] = MainFrame.GetSvGridData(PRI_oGdFCM);
				oData[SvFCMDashDataPos.CFGrid] = MainFrame.GetSvGridData(PRI_oGdCF);
				oData[SvFCMDashDataPos.FCMHeight] = PRI_oPnlFCMGrid.Height;
				oData[SvFCMDashDataPos.CFHeight] = PRI_oPnlCFGrid.Height;
				// The enum is stored as an int, so renumbering RiskAlgorithmNew would change what
				// saved data restores to.
				oData[SvFCMDashDataPos.RiskAlgorithm] = (int)PRI_oRiskAlgorithm;
				oData[SvFCMDashDataPos.FCMVisible] = PRI_bFCM;
				oData[SvFCMDashDataPos.CFVisible] = PRI_bCF;
				oData[SvFCMDashDataPos.ALChecked] = PRI_oMnuAL.Checked;
				oData[SvFCMDashDataPos.ABChecked] = PRI_oMnuAB.Checked;
				oData[SvFCMDashDataPos.AMChecked] = PRI_oMnuAM.Checked;
				oData[SvFCMDashDataPos.QLChecked] = PRI_oMnuQL.Checked;
				oData[SvFCMDashDataPos.OPLChecked] = PRI_oMnuOPL.Checked;
				oData[SvFCMDashDataPos.PLChecked] = PRI_oMnuPL.Checked;
				return oData;
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return null;
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Paints a cell with a global option colour chosen by its column name. The four names
		/// match the status columns InitGrid adds last. Any other name leaves the cell's colour
		/// untouched. Being static, it relies only on its arguments and the global options.
		/// </summary>
		private static void ApplyCellColor(string sFieldName, Xceed.Grid.Cell oCell)
		{
			try
			{
				switch (sFieldName)
				{
					case "High Loss":
						oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertColor;
						break;
					case "Moderate":
						oCell.BackColor = AppMain.PUB_oGlobalOptions.WarningColor;
						break;
					case "Profit":
						oCell.BackColor = AppMain.PUB_oGlobalOptions.NormalColor;
						break;
					case "No Position":
						oCell.BackColor = AppMain.PUB_oGlobalOptions.AlertNoPositionColor;
						break;
				}
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Builds the FCM and CF grids first, then the main grid. The main grid gets a 30-pixel
		/// column manager header row and columns in display order. Each column's Tag is set on its
		/// own and does not follow that order; for example, Max Order Qty sits fourth but gets 18.
		/// Hidden Pull All and the four status columns use -1.
		/// </summary>
		private void InitGrid()
		{
			try
			{
				InitGridFCM();
				InitGridCF();
				ColumnEx oCol;
				Xceed.Grid.ColumnManagerRow oCMR = new MgrRow();
				PRI_oGrid.FixedHeaderRows.Add(oCMR);
				oCMR.Height = 30;
				oCol = new ColumnEx("Pull All");
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = -1;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("IB");
				oCol.Width = 150;
				oCol.Tag = 0;
				PRI_oGrid.Columns.Add(oCol);

				// Hidden by default, so it appears only if the user shows it.
				oCol = new ColumnEx("IB Name");
				oCol.Width = 150;
				oCol.Tag = 1;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Max Buy Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				// Numeric columns sort through CompareDecimal instead of the grid's default
				// comparison.
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 2;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Max Sell Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 3;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Max Order Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 18;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Exposure Status");
				oCol.HorizontalAlignment = HorizontalAlignment.Center;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 4;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Buy Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 5;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Sell Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 6;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Working Buy Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 8;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Working Sell Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 9;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Cash On Hand");
				oCol.Width = 72;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 10;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Buying Power Multiplier");
				oCol.Width = 75;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 11;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Pattern Day Trader Threshold");
				oCol.Width = 100;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 12;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Buy Long Factor");
				oCol.Width = 71;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 13;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Sell Short Factor");
				oCol.Width = 71;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 14;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Reserved Buying Power");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 75;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 15;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Used Buying Power");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 70;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 16;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Available Buying Power");
				oCol.Width = 75;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 17;
				PRI_oGrid.Columns.Add(oCol);

				// The name matches an ApplyCellColor case, while the blank Title keeps the header
				// caption empty. This pattern repeats for Moderate, Profit and No Position.
				oCol = new ColumnEx("High Loss");
				oCol.Title = string.Empty;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = -1;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Moderate");
				oCol.Title = string.Empty;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = -1;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Profit");
				oCol.Title = string.Empty;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = -1;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("No Position");
				oCol.Title = string.Empty;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = -1;
				PRI_oGrid.Columns.Add(oCol);
				 
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

		/// <summary>
		/// Builds the FCM grid like the main grid, but it has no IB Name column and a different Tag
		/// sequence. For example, Working Buy Qty has Tag 7 here and 8 in the main grid.
		/// </summary>
		private void InitGridFCM()
		{
			try
			{

				ColumnEx oCol;
				Xceed.Grid.ColumnManagerRow oCMR = new MgrRow();
				PRI_oGdFCM.FixedHeaderRows.Add(oCMR);
				oCMR.Height = 30;
				oCol = new ColumnEx("Pull All");
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.Tag = -1;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("FCM");
				oCol.Width = 150;
				oCol.Tag = 0;
				// Rows start sorted ascending by the FCM column.
				oCol.SortDirection = SortDirection.Ascending;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Max Buy Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 2;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Max Sell Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 3;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Max Order Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 17;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Exposure Status");
				oCol.HorizontalAlignment = HorizontalAlignment.Center;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 4;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Buy Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 5;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Sell Exposure");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 6;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Working Buy Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 7;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Working Sell Qty");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 80;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 8;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Cash On Hand");
				oCol.Width = 72;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 9;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Buying Power Multiplier");
				oCol.Width = 75;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 10;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Pattern Day Trader Threshold");
				oCol.Width = 100;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 11;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Buy Long Factor");
				oCol.Width = 71;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 12;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Sell Short Factor");
				oCol.Width = 71;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 13;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Reserved Buying Power");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 75;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 14;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Used Buying Power");
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 70;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 15;
				PRI_oGdFCM.Columns.Add(oCol);

				oCol = new ColumnEx("Available Buying Power");
				oCol.Width = 75;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Tag = 16;
				PRI_oGdFCM.Columns.Add(oCol);
			}
			catch (Exception e)
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		#endregion
	}
}
