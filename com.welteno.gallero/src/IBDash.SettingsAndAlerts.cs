/*
 * Keeps the IB dashboard in step with option changes, alert state, saved state and the IB
 * selection. UpdateSettings runs only one of three paths: a full repopulate, alert re-evaluation
 * through doPopulateAlerts, or a recolor. doPopulateAlerts runs the enabled checks on each grid
 * row and uses ProcessAlert to stop at the first red result. doPopulateIBs and AddIB fill two
 * parallel lists, PRI_oComboIB records and the combo's display strings, which SelectIB matches
 * against PRI_sIBKey. SetWindowText builds the title from the selected IB or RMS mode.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
	public partial class IBDash : SavableForm, IUpdateSettings, INotification, ISavable
	{
		/// <summary>
		/// Localizes the menus and the IB exposure label before the base class handles its own
		/// controls; an exception is logged, not rethrown.
		/// </summary>
		protected override void OnSelectLanguage()
		{
			try
			{
				Phoenix.LocalizeControl(PRI_oMnuAccProps);
				Phoenix.LocalizeControl(PRI_oMnuAccMulti);
				Phoenix.LocalizeControl(PRI_oMnuIB);
				Phoenix.LocalizeControl2(PRI_oLblIBExposure, true, false);
				base.OnSelectLanguage();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Only one branch runs. An account change repopulates the grid. Otherwise an alert-basis
		/// change re-evaluates alerts. Otherwise rows are recolored, but only if a box color or the
		/// negative color changed.
		/// </summary>
		public override void UpdateSettings()
		{
			try
			{
				bool bAlert;
				bool bAlert2 = false;

				base.UpdateSettings();

				InitLegend(false);
				bAlert = UpdateRMSBoxColors();
				// The stored negative color follows the global option whenever they differ, but a
				// recolor is requested only while negative coloring (PRI_bNegColor) is on.
				if (PRI_oNegColor != AppMain.PUB_oGlobalOptions.NegativeNumberColor)
				{
					PRI_oNegColor = AppMain.PUB_oGlobalOptions.NegativeNumberColor;
					if (PRI_bNegColor)
					{
						bAlert2 = true;
					}
				}

				if (Preferences.AccountChanged)
				{
					doPopulate();
					if (PRI_oAddAccount != null)
					{
						// After the account set changes, the add-account helper, if one exists,
						// has its AccountsLoaded flag cleared.
						PRI_oAddAccount.AccountsLoaded = false;
					}
				}
				else if (Preferences.AlertByChanged)
				{
					doPopulateAlerts();
				}
				else if (bAlert || bAlert2)
				{
					UpdateRMSColors(bAlert, bAlert2);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Besides the base recoloring, the four legend text boxes (red, yellow, green, grey) take
		/// the same fore color.
		/// </summary>
		protected override void ApplyForeColor(Control oControl, Color oColor)
		{
			try
			{
				base.ApplyForeColor(oControl, oColor);

				PRI_oTxtRed.ForeColor = oColor;
				PRI_oTxtYellow.ForeColor = oColor;
				PRI_oTxtGreen.ForeColor = oColor;
				PRI_oTxtGrey.ForeColor = oColor;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Rebuilds the grid once inactive accounts arrive, then lets the base handler run.
		/// </summary>
		protected override void OnInactiveAccountsFetched()
		{
			try
			{
				doPopulate();
				base.OnInactiveAccountsFetched();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The text boxes are reset before the null check, so a grid without rows leaves them
		/// empty. The row tag holds the account key.
		/// </summary>
		public void doPopulateAlerts()
		{
			try
			{
				ResetAllTextBoxes();
				if (PRI_oGrid.DataRows == null)
				{
					return;
				}

				for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
				{
					CellRow oRow = PRI_oGrid.DataRows[i];

					// The alert-state cell tag is cleared so each row is classified again from
					// scratch.
					oRow.Cells[GDHALERTSTATE].Tag = null;

					doPopulateAlerts(oRow, oRow.Tag as string);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Enabled checks run in fixed order AL, AB, AM, QL, OPL, PL, and the first Red result
		/// marks the row red and returns. Yellow and Gray results only set flags, and yellow
		/// outranks gray at the end. Example: AL yellow, AB gray, the rest green gives a yellow
		/// row. bElapsed is shared by ref across the checks and passed to UpdateNumbers.
		/// </summary>
		public void doPopulateAlerts(CellRow oRow, string sAccKey, AccountRecord oAcc = null)
		{
			try
			{
				bool bYellow = false;
				bool bGray = false;
				bool bElapsed = false;

				// A caller holding the record can pass it and skip the store lookup.
				if (oAcc == null)
				{
					AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
				}

				// && short-circuits, so a check whose menu item is unchecked is not evaluated at
				// all.
				if (PRI_oMnuAL.Checked && ProcessAlert(ProcessAL(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (PRI_oMnuAB.Checked && ProcessAlert(ProcessAB(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (PRI_oMnuAM.Checked && ProcessAlert(ProcessAMNew(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (PRI_oMnuQL.Checked && ProcessAlert(ProcessQLNew(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (PRI_oMnuOPL.Checked && ProcessAlert(ProcessOPL(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (PRI_oMnuPL.Checked && ProcessAlert(ProcessPL(oAcc, ref bElapsed), ref bYellow, ref bGray))
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Red);
					return;
				}

				if (bYellow)
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Yellow);
				}
				else if (bGray)
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Gray);
				}
				else
				{
					UpdateNumbers(oRow, oAcc, bElapsed, RMSAlertType.Green);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Passes the red legend text box and the global alert color to UpdateCell for this row.
		/// </summary>
		private void MarkRedAlert(CellRow oRow, string sAccKey)
		{
			try
			{
				UpdateCell(oRow, PRI_oTxtRed, sAccKey, AppMain.PUB_oGlobalOptions.AlertColor);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Returns true only for Red. Yellow and Gray set their flag and return false, and any
		/// other value changes nothing. Flags are only set, never cleared, so they build up across
		/// calls for one account.
		/// </summary>
		public static bool ProcessAlert(RMSAlertType oType, ref bool bYellow, ref bool bGray)
		{
			try
			{
				switch (oType)
				{
					case RMSAlertType.Red:
						return true;
					case RMSAlertType.Yellow:
						bYellow = true;
						break;
					case RMSAlertType.Gray:
						bGray = true;
						break;
				}

				return false;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return false;
			}
		}

		/// <summary>
		/// Re-evaluates every row by the single basis chosen in PRI_oCbAlertBy and records the
		/// matching risk algorithm. Net Open Value shares the max-loss path, and the three margin
		/// entries share one path. Unmatched text leaves the rows reset and the algorithm
		/// unchanged.
		/// </summary>
		public void UpdateSettings2()
		{
			try
			{

				ResetAllTextBoxes();
				if (PRI_oGrid.DataRows == null)
				{
					return;
				}

				AccountRecord oAcc;
				CellRow oRow;
				string sAccKey;

				switch (PRI_oCbAlertBy.Text)
				{
					case "%Max Allowable Loss":
					case "Net Open Value":
						for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
						{
							oRow = PRI_oGrid.DataRows[i];
							sAccKey = oRow.Tag as string;
							AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
							ProcessPcLoss(oRow, sAccKey, oAcc, oAcc.Get(17), oAcc.Get(29));
							// Assigned inside the loop, so with zero rows PRI_oRiskAlgorithm keeps
							// its previous value.
							PRI_oRiskAlgorithm = RiskAlgorithmNew.MaxLoss;
						}
						break;
					case "Account Balance":
						for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
						{
							oRow = PRI_oGrid.DataRows[i];
							sAccKey = oRow.Tag as string;
							AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
							ProcessAccBal(oRow, sAccKey, oAcc, oAcc.Get(38));
							PRI_oRiskAlgorithm = RiskAlgorithmNew.AccountBalance;
						}
						break;
					case "Buy Margin":
					case "Sell Margin":
					case "Available Margin":
						for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
						{
							oRow = PRI_oGrid.DataRows[i];
							sAccKey = oRow.Tag as string;
							AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
							ProcessAM(oRow, sAccKey, oAcc, oAcc.Get(50));
							PRI_oRiskAlgorithm = RiskAlgorithmNew.AvailableMargin;
						}
						break;
					case "Quantity Limits":
						for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
						{
							oRow = PRI_oGrid.DataRows[i];
							sAccKey = oRow.Tag as string;
							AppMain.PUB_oAccountStore.Contains(sAccKey, out oAcc);
							ProcessQL(oRow, sAccKey, oAcc);
							PRI_oRiskAlgorithm = RiskAlgorithmNew.QuantityLimits;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Maps the same combo text to the RiskAlgorithm enum. Margin entries give PatternDayTrader
		/// and Quantity Limits gives AllowAll; unmatched text or an exception gives null.
		/// </summary>
		private RiskAlgorithm? GetAlgorithm()
		{
			try
			{
				switch (PRI_oCbAlertBy.Text)
				{
					case "%Max Allowable Loss":
						return RiskAlgorithm.MaxLoss;
					case "Account Balance":
						return RiskAlgorithm.AccountBalance;
					case "Net Open Value":
						return RiskAlgorithm.MaxLoss;
					case "Buy Margin":
					case "Sell Margin":
					case "Available Margin":
						return RiskAlgorithm.PatternDayTrader;
					case "Quantity Limits":
						return RiskAlgorithm.AllowAll;
					default:
						return null;
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Snapshots form state into slots keyed by SvIBDashDataPos, including both grids, the
		/// selected IB and account, filters, the six alert check states and display toggles.
		/// Returns null when anything throws.
		/// </summary>
		public SvData GetExtendedData()
		{
			try
			{
				SvIBDashData oData = new SvIBDashData();

				oData[SvIBDashDataPos.InstanceCount] = PUB_iInstanceCount;

				oData[SvIBDashDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
				oData[SvIBDashDataPos.IBGrid] = MainFrame.GetSvGridData(PRI_oGdIB);

				oData[SvIBDashDataPos.IB] = PRI_sIBID;
				oData[SvIBDashDataPos.Account] = PRI_oCbAccounts.SelectedItem;

				oData[SvIBDashDataPos.Filter] = PRI_oFilter;
				oData[SvIBDashDataPos.FilterKw] = PRI_oFilterKw;
				// Stored as int, so restoring needs a cast back to RiskAlgorithmNew.
				oData[SvIBDashDataPos.RiskAlgorithm] = (int)PRI_oRiskAlgorithm;

				oData[SvIBDashDataPos.IBExposureVisible] = PRI_bIBExposure;
				oData[SvIBDashDataPos.RMSActiveEnabled] = PRI_bRMSActive;

				oData[SvIBDashDataPos.ALChecked] = PRI_oMnuAL.Checked;
				oData[SvIBDashDataPos.ABChecked] = PRI_oMnuAB.Checked;
				oData[SvIBDashDataPos.AMChecked] = PRI_oMnuAM.Checked;
				oData[SvIBDashDataPos.QLChecked] = PRI_oMnuQL.Checked;
				oData[SvIBDashDataPos.OPLChecked] = PRI_oMnuOPL.Checked;
				oData[SvIBDashDataPos.PLChecked] = PRI_oMnuPL.Checked;

				oData[SvIBDashDataPos.ShowSummary] = PRI_bSummary;

				oData[SvIBDashDataPos.ShowSeparators] = PRI_oMnuSeparators.Checked;
				oData[SvIBDashDataPos.WholeNumbers] = PRI_oMnuWholeNumbers.Checked;

				oData[SvIBDashDataPos.NegColor] = PRI_bNegColor;

				// A new Hashtable copies the entries, so later additions to PRI_oUserData do not
				// reach the snapshot.
				oData[SvIBDashDataPos.UserData] = new Hashtable(PRI_oUserData);
				// UserData2 is written only when it has entries, so a restore may find that slot
				// unset.
				if (PRI_oUserData2 != null && PRI_oUserData2.Count > 0)
				{
					oData[SvIBDashDataPos.UserData2] = PRI_oGrid.CloneUserData(PRI_oUserData2);
				}

				return oData;
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);

				return null;
			}
		}

		/// <summary>
		/// Returns early until the grid's window handle exists. Each IB shows field 0, or "field0
		/// (field1)" when field 1 is set; for example "A1" and "East" give "A1 (East)".
		/// </summary>
		private void doPopulateIBs()
		{
			try
			{
				if (!PRI_oGrid.IsHandleCreated)
				{
					return;
				}

				// Both the combo items and PRI_oComboIB are cleared, so each repopulate starts
				// from empty lists that stay in step.
				PRI_oCbIB.Items.Clear();
				PRI_oComboIB.Clear();

				string[] array = AppMain.PUB_oIBStore.GetKeys();
				IBRecord oIB;
				string sAcc;
				SingleRecord oRecord;
				for (int i = 0; i < array.Length; i++)
				{
					AppMain.PUB_oIBStore.Contains(array[i], out oIB);
					sAcc = oIB.Get(0);
					oRecord = new SingleRecord();

					if (string.IsNullOrEmpty(oIB.Get(1)))
					{
						oRecord.Value = sAcc;
					}
					else
					{
						oRecord.Value = sAcc + " (" + oIB.Get(1) + ")";
					}

					oRecord.Key = array[i];
					PRI_oComboIB.Add(oRecord);
					PRI_oCbIB.Items.Add(oRecord.Value);
				}

				// A previously chosen IB is reselected after the rebuild.
				if (PRI_sIBKey != null)
				{
					SelectIB();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Builds the same display text as doPopulateIBs and appends it to both lists only when no
		/// combo item matches. FindStringExact ignores case, so items differing only in case count
		/// as duplicates.
		/// </summary>
		private void AddIB(string sKey)
		{
			try
			{
				if (!PRI_oGrid.IsHandleCreated)
				{
					return;
				}

				IBRecord oIB;
				AppMain.PUB_oIBStore.Contains(sKey, out oIB);
				string sAcc = oIB.Get(0);
				SingleRecord oRecord = new SingleRecord();
				if (string.IsNullOrEmpty(oIB.Get(1)))
				{
					oRecord.Value = sAcc;
				}
				else
				{
					oRecord.Value = sAcc + " (" + oIB.Get(1) + ")";
				}

				oRecord.Key = sKey;

				if (PRI_oCbIB.FindStringExact(oRecord.Value) == -1)
				{
					PRI_oComboIB.Add(oRecord);
					PRI_oCbIB.Items.Add(oRecord.Value);
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		private void SelectIB()
		{
			try
			{
				IBRecord oIB;

				if (AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIB))
				{
					// Builds the display text as ID plus the bracketed field 1. An IB whose field
					// 1 is empty was listed with its bare ID, so that is looked up instead.
					string sKey = string.IsNullOrEmpty(oIB.Get(1)) ? PRI_sIBID : PRI_sIBID + " (" + oIB.Get(1) + ")";

					if (PRI_oCbIB.FindStringExact(sKey) != -1)
					{
						PRI_oCbIB.SelectedItem = sKey;
						SetWindowText();

						return;
					}
				}

				// Reached when the key is gone from the store or its text is not listed. The
				// selection and any title that is not user-defined are then dropped.
				PRI_sIBID = null;
				PRI_sIBKey = null;

				if (!PRI_bTitleUserDefined)
				{
					PRI_sTitle = null;
				}

				SetWindowText();

				// With exactly one IB listed, it is selected and committed automatically.
				if (PRI_oCbIB.Items.Count == 1)
				{
					PRI_oCbIB.SelectedIndex = 0;
					OnIBSelectionComitted();
				}
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// Does nothing for FCM administrators, with no selected IB, or when the key is not in the
		/// store. Otherwise IB fields 2–6, 8 and 9 fill the limit and exposure labels, with field 4
		/// going through GetDisplayLimitsFlag.
		/// </summary>
		private void UpdateIBLimits_old()
		{
			try
			{
				if (AppMain.PUB_oLoginDetails.sUserType == ((int)UserType.FCMAdministrator).ToString())
				{
					return;
				}

				if (PRI_sIBKey == null)
				{
					return;
				}

				IBRecord oIB;
				if (!AppMain.PUB_oIBStore.Contains(PRI_sIBKey, out oIB))
				{
					return;
				}

				PRI_oLblBuyLimit.Text = oIB.Get(2);
				PRI_oLblSellLimit.Text = oIB.Get(3);
				PRI_oLblLimitStatus.Text = GetDisplayLimitsFlag(oIB.Get(4));
				PRI_oLblBuyExp.Text = oIB.Get(5);
				PRI_oLblSellExp.Text = oIB.Get(6);
				PRI_oLblWBuyQty.Text = oIB.Get(8);
				PRI_oLblWSellQty.Text = oIB.Get(9);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}

		/// <summary>
		/// The suffix is "RMS Active Accounts" in RMS mode, else the IB ID. A null title becomes
		/// cover name + " - " + suffix, and a title equal to the bare cover name gets the suffix
		/// appended; other titles are kept. Example: cover "N" and ID "X" give "N - X".
		/// </summary>
		public override void SetWindowText()
		{
			try
			{
				string sKey;

				if (PRI_bRMSActive)
				{
					sKey = "RMS Active Accounts";
				}
				else
				{
					sKey = PRI_sIBID;
				}

				if (!MainFrame.IsEmpty(sKey))
				{
					if (PRI_sTitle == null)
					{
						PRI_sTitle = GetWindowNameCover() + " - " + sKey;
					}
					else if (PRI_sTitle == GetWindowNameCover())
					{
						PRI_sTitle = PRI_sTitle + " - " + sKey;
					}
				}
				else if (PRI_sTitle != null && string.IsNullOrEmpty(PRI_sSaveKey) && !PRI_bTitleUserDefined && !PRI_sTitle.StartsWith(GetWindowName()))
				{
					PRI_sTitle = null;
				}

				base.SetWindowText();
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
	}
}
